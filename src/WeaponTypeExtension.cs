/*
 * Gives a display name for a WeaponType, turning "TwoHanded" in the enum name into "Two-Handed".
 */
namespace WFRP_Character_Sheet
{
    public static class WeaponTypeExtension
    {
        public static string GetName(this WeaponType value)
            => value.ToString().Replace("TwoHanded", "Two-Handed");
    }
}
