/*
 * Orders characteristics by the position of their lower-cased short name in a fixed list; names
 * missing from the list get -1 and sort first.
 */
using System.Collections.Generic;

namespace WFRP_Character_Sheet
{
    public class CharacteristicComparer : IComparer<Characteristic>
    {
        private static readonly List<string> order = new()
            {"ws", "bs", "s", "t", "i", "ag", "dex", "int", "wp", "fel"};

        public int Compare(Characteristic x, Characteristic y)
        {
            var a = order.IndexOf(x!.ShortName.ToLower());
            var b = order.IndexOf(y!.ShortName.ToLower());
            return a - b;
        }
    }
}
