/*
 * Holds a social standing and a numeric tier as one value, and prints them as the standing's name
 * followed by the tier.
 */
using System;

namespace WFRP_Character_Sheet
{
    public struct Status
    {
        public Standing Stand;
        public int Tier;

        public Status(Standing s, int tier)
        {
            this.Stand = s;
            this.Tier = tier;
        }
        public override string ToString()
        {
            // For example, Standing.Silver with tier 3 gives "Silver 3".
            return Enum.GetName(Stand) + " " + Tier;
        }
        public enum Standing
        { Brass, Silver, Gold }
    }
}
