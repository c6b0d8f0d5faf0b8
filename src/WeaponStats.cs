/*
 * Holds a weapon's type, reach, handedness, damage and test bonus for a character, and works out
 * from these whether the weapon is ranged and what its total damage is. Damage and the test bonus
 * are Property<string> values named from the owning trapping's name and id, the range kind and the
 * type. Parent is skipped by Newtonsoft.Json, so AddParent has to run before DamageCalculated,
 * which reads characteristic bonuses through Parent.
 */
using Newtonsoft.Json;

namespace WFRP_Character_Sheet
{
    public class WeaponStats : ICharacterElement
    {
        [JsonIgnore] public Character Parent { get; set; }
        public WeaponType Type { get; set; }
        public string Reach { get; set; }
        [JsonIgnore]
        public bool IsRanged
        {
            get
            {
                int r;
                // A reach that parses as a whole number, such as "30", counts as ranged; any other
                // reach counts as melee.
                return int.TryParse(Reach, out r);
            }
        }
        public bool TwoHanded { get; set; }
        public Property<string> Damage { get; init; }
        public Property<string> BonusToWeaponTest { get; init; }
        [JsonIgnore]
        public int DamageCalculated
        {
            get
            {
                // Each numeric part is added as it is, and empty parts such as the one in "+4" are
                // skipped. Any other part loses its last character and the rest goes to
                // GetCharacteristicBonus, so "4+SB" gives 4 plus the bonus for "S".
                string[] letters = Damage.Value.Split("+");
                int num = 0;
                foreach(string s in letters)
                {
                    if(!string.IsNullOrEmpty(s))
                    {
                        int n;
                        if(int.TryParse(s, out n))
                        {
                            num += n;
                        }
                        else
                        {
                            num += Parent.GetCharacteristicBonus(s.Substring(0, s.Length - 1));
                        }
                    }
                }
                return num;
            }
        }

        public WeaponStats()
        {
        }

        public WeaponStats(Character parent, Trapping parentTrapping, WeaponType type, string reach, bool twoHanded, string dmg)
        {
            Parent = parent;
            Type = type;
            Reach = reach;
            TwoHanded = twoHanded;
            // IsRanged reads Reach, so Reach must already be set at this point.
            string rM = IsRanged ? "Ranged" : "Melee";
            Damage = new Property<string>($"{parentTrapping.Name} {parentTrapping.Id} {rM} {Type} Damage", parent, dmg);
            BonusToWeaponTest = new Property<string>($"{parentTrapping.Name} {parentTrapping.Id} {rM} {Type} BonusToWeaponTest", parent, "");
        }

        /// <summary>
        /// Sets the character on this object and on both properties, because each of them holds its
        /// own Parent reference.
        /// </summary>
        public void AddParent(Character Parent)
        {
            this.Parent = Parent;
            Damage.Parent = Parent;
            BonusToWeaponTest.Parent = Parent;
        }
    }
}
