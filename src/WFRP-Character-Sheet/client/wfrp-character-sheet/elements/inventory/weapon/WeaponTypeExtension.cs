namespace WFRP_Character_Sheet
{
    public static class WeaponTypeExtension
    {
        public static string GetName(this WeaponType value)
            => Enum.GetName(typeof(WeaponType), value).Replace("TwoHanded", "Two-Handed");
    }
}
