/*
 * Holds ten Gods values in a fixed order in one shared array, for code that needs every listed
 * god.
 */
namespace WFRP_Character_Sheet
{
    public static class GodsExtension
    {
        public static readonly Gods[] AllGods = new Gods[] {
            Gods.Sigmar,
            Gods.Shallya,
            Gods.Morr,
            Gods.Rhya,
            Gods.Myrmidia,
            Gods.Ulric,
            Gods.Ranald,
            Gods.Verena,
            Gods.Manann,
            Gods.Taal };
    }
}
