/*
 * Weapon groups as bit flags, so one value can combine several groups.
 */
namespace WFRP_Character_Sheet
{
    [Flags]
    public enum WeaponType
    {
        Basic = 1, Brawling = 2, Cavalry = 4, Fencing = 8, Flail = 16, Parry = 32, Polearm = 64, TwoHanded = 128
    }
}
