/*
 * Lists the spell lores a character can use, including the Petty and chaos lores.
 */
namespace WFRP_Character_Sheet;

public enum SpellLore
{
    Petty, Hysh, Chamon, Ghyran, Azyr, Ulgu, Shyish, Aqshy, Ghur, Hedgecraft, Witchery, Dhar, Nurgle, Slaanesh, Tzeentch
}
