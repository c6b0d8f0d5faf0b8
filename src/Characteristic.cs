/*
 * Models one of the ten characteristics. Its value is a stored starting value plus bought
 * advances, both held as Property<int> so that the character's effects apply to them. Advance
 * checks career availability and XP, charges the price from the cost table, and then ForceAdvance
 * raises the count and writes it to Firebase. Parent is not serialised, so objects built by the
 * parameterless constructor need AddParent before use.
 */
using Newtonsoft.Json;

namespace WFRP_Character_Sheet
{
    public class Characteristic : ICharacterElement, IAdvanceable
    {
        public static readonly string[] CharacteristicNames = { "Weapon Skill", "Ballistic Skill", "Strength", "Toughness", "Initiative", "Agility", "Dexterity", "Intelligence", "Willpower", "Fellowship" };
        private static readonly string[] ShortNames = { "WS", "BS", "S", "T", "I", "Ag", "Dex", "Int", "WP", "Fel" };

        /// <summary>
        /// The two name arrays must stay in the same order. An unknown name gives IndexOf -1, which
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static string LongToShort(string longName) => ShortNames[Array.IndexOf(CharacteristicNames, longName)];
        public static string ShortToLong(string shortName) => CharacteristicNames[Array.IndexOf(ShortNames, shortName)];

        public static List<Characteristic> GetBaseCharacteristics(Character parent) => ShortNames.Select(x => new Characteristic(parent, x)).ToList();

        /// <summary> Advances below ai cost that much XP each (rulebook table). </summary>
        private static readonly (int ai, int cost)[] CostArray = {
            (5, 25), (10, 30), (15, 40), (20, 50), (25, 70), (30, 90), (35, 120), (40, 150),
            (45, 190), (50, 230), (55, 280), (60, 330), (65, 390), (70, 450), (int.MaxValue, 520) };

        public string ShortName { get; set; }
        public Property<int> StartingValue { get; set; }
        public Property<int> Advancements { get; set; }

        [JsonIgnore]
        public Character Parent { get; set; }

        public Characteristic() { }

        public Characteristic(Character parent, string shortName)
        {
            Parent = parent;
            ShortName = shortName;
            StartingValue = new Property<int>(shortName + " StartingValue", parent, 0);
            Advancements = new Property<int>(shortName + " Advancements", parent, 0);
        }

        public void AddParent(Character parent)
        {
            Parent = parent;
            StartingValue.Parent = parent;
            Advancements.Parent = parent;
        }

        [JsonIgnore]
        public string LongName => ShortToLong(ShortName);

        [JsonIgnore]
        public int CurrentValue => StartingValue + Advancements;

        /// <summary>
        /// With 7 advances, the first entry where 7 &lt; ai is (10, 30), so the next advance costs
        /// 30 XP. The int.MaxValue entry means the search always finds an entry.
        /// </summary>
        [JsonIgnore]
        public int CostToAdvance => CostArray.First(x => Advancements < x.ai).cost;

        [JsonIgnore]
        public bool CanAdvance => Parent?.Career != null && Parent.Career.CharacteristicIsAvailable(ShortName) && Parent.XpCurrent >= CostToAdvance;

        public void Advance()
        {
            if (!CanAdvance) return;
            // XP is spent before ForceAdvance raises the count; in the other order, the price
            // would come from the next tier.
            Parent.SpendXP(CostToAdvance);
            ForceAdvance();
        }

        public void ForceAdvance()
        {
            Advancements.Value += 1;
            FirebaseHandler.UpdateCharacteristicField(Parent.Id, ShortName, "{\"Advancements\":<FirebaseReplace>}", Advancements);
        }
    }
}
