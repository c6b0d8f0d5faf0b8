/*
 * Splits the lores into two fixed arrays; Petty is in neither, so code that loops over both never
 * sees it.
 */
namespace WFRP_Character_Sheet;

public static class SpellLoreExtensions
{
    /// <summary>
    /// Kept in the enum's declaration order.
    /// </summary>
    public static readonly SpellLore[] SpellLores = { SpellLore.Hysh, SpellLore.Chamon, SpellLore.Ghyran, SpellLore.Azyr, SpellLore.Ulgu, SpellLore.Shyish, SpellLore.Aqshy, SpellLore.Ghur, SpellLore.Hedgecraft, SpellLore.Witchery, SpellLore.Dhar };
    public static readonly SpellLore[] ChaosLores = { SpellLore.Nurgle, SpellLore.Slaanesh, SpellLore.Tzeentch };
}
