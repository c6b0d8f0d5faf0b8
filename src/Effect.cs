namespace WFRP_Character_Sheet
{
    /// <summary>
    /// A change to every property whose name holds all the words of Affects.
    /// </summary>
    public class Effect
    {
        /// <summary>
        /// A fresh Guid per instance. Effects.RemoveEffect and the cloud removal find the effect by
        /// this id.
        /// </summary>
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public bool Flag { get; set; }
        /// <summary> The modifier replaces the value instead of adding to it. </summary>
        public bool Replace { get; set; }
        public string Affects { get; set; }
        public object Modifier { get; set; }
        public string Source { get; set; }
        public Evaluate Evaluate { get; set; }

        public Effect() { }

        public Effect(bool flag, bool replace, string affects, object modifier, string source, Evaluate evaluate = null)
        {
            Flag = flag;
            Replace = replace;
            Affects = affects;
            Modifier = modifier;
            Source = source;
            Evaluate = evaluate;
        }

        /// <summary>
        /// Every word of Affects must appear among the property's words, in any order. For example,
        /// "WS" matches "WS StartingValue". A blank Affects matches nothing.
        /// </summary>
        public bool AppliesTo(string[] propertyWords)
        {
            if (string.IsNullOrWhiteSpace(Affects)) return false;
            return Affects.Split(' ', StringSplitOptions.RemoveEmptyEntries).All(propertyWords.Contains);
        }
    }
}
