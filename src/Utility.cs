/*
 * Declares an empty static class Utility in the app's namespace.
 */
namespace WFRP_Character_Sheet
{
    public static class Utility
    {
    }
}
