/*
 * Picks a list element uniformly through one shared Random; an empty list throws.
 */
namespace WFRP_Character_Sheet
{
    public static class ListExtension
    {
        private static readonly Random rnd = new Random();

        public static T Random<T>(this List<T> list)
        {
            return list[rnd.Next(list.Count)];
        }
    }
}
