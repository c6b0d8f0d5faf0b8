/*
 * Models one item of equipment on a character (a weapon, armour, container or miscellaneous item)
 * and holds the rules for buying, equipping, packing it into containers and removing it. Items are
 * built by the static Create* factories, usually reached through Lookup, which matches names such
 * as "10 Parchment" against catalogue lists that are rebuilt on each call. Adding an item takes
 * money and then either raises the Amount of an existing stacking entry or appends this instance
 * and applies its quality effects; equipping and removing add or withdraw effect collections on
 * the shared Parent character. Changes to Amount and Equiped are reported through
 * FirebaseHandler.UpdateTrappingField, and removals push the whole trappings list through the
 * parent. Parent must be set, by a constructor or AddParent, before most members are used, because
 * they read Parent.Trappings directly.
 */
using Microsoft.AspNetCore.Components;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using static WFRP_Character_Sheet.Effect;

namespace WFRP_Character_Sheet
{
    /// <summary>
    /// One owned or catalogue item; the same class covers weapons (WeaponStats set), armour
    /// (EquipedEffects and AP), containers (IsContainer and Carries) and plain goods.
    /// </summary>
    public class Trapping : IAddable, ICharacterElement, IRemovable
    {
        /// <summary>
        /// Backing field for Equiped; it is read and written without triggering the Firebase update
        /// that the Equiped setter sends.
        /// </summary>
        bool _Equiped = false;
        /// <summary>
        /// Buying uses the effective cost, so quality multipliers in CopperCost are already
        /// included in the price charged.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int CostToAddToCharacter => CopperCost;

        [Newtonsoft.Json.JsonIgnore]
        public bool CanAddToCharacter
        {
            get
            {
                // A catalogue item with no owner can never be bought.
                if (Parent == null) return false;

                // Stacking items only need enough money, because a second purchase raises the
                // existing entry's Amount. Other items are also refused when this same entry is
                // already in Parent.Trappings (as judged by Contains).
                if (Stacking)
                    return Parent.Money >= CopperCost;
                else
                    return Parent.Money >= CopperCost && !Parent.Trappings.Contains(this);
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public Character Parent { get; set; }
        /// <summary>
        /// Passes the owner down to the item's Property objects and weapon stats. Encumbrance,
        /// Carries and DurabilityBuffer are dereferenced without a null check, so they must already
        /// exist. WeaponStats is optional.
        /// </summary>
        public void AddParent(Character Parent)
        {
            this.Parent = Parent;
            Encumbrance.Parent = Parent;
            Carries.Parent = Parent;
            DurabilityBuffer.Parent = Parent;
            WeaponStats?.AddParent(Parent);
        }
        public void AddToCharacter()
        {
            if (!CanAddToCharacter)
                return;

            // Money is taken before the add; ForceAddToCharacter itself charges nothing, so
            // callers that use it directly get the item for free.
            Parent.Money -= CopperCost;
            ForceAddToCharacter();
        }

        public void ForceAddToCharacter()
        {
            // For a stacking item that already has an entry with the same Name, only the first
            // match's Amount goes up by one and this instance is discarded. Its setter sends the
            // change, and no quality effects are applied again.
            if (Parent.Trappings.Any(x => x.Name == Name) && Stacking)
            {
                Parent.Trappings.First(x => x.Name == Name).Amount += 1;
            }
            else
            {
                // A new entry: this instance joins the list, and every quality's effects are
                // applied to the character once.
                Parent.AddTrapping(this);

                foreach (var item in Qualities.Select(x => x.Effects))
                    Parent.AddEffectRange(item);
            }
        }

        public string Name { get; init; }
        public string Description { get; init; } = "";
        public bool Stacking { get; set; } = false;

        /// <summary>
        /// Count of units this entry represents. It starts at 1 and is changed by stacking adds,
        /// RemoveFromCharacter and Lookup counts.
        /// </summary>
        int _Amount = 1;
        public int Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                var oldValue = _Amount;
                _Amount = value;
                // Only a real change is reported, so setting the same value twice sends nothing;
                // Parent?.Id passes null when the item has no owner.
                if (oldValue != value)
                {
                    FirebaseHandler.UpdateTrappingField(Parent?.Id, Id, "{\"Amount\":<FirebaseReplace>}", value);
                }
            }
        }
        /// <summary>
        /// Carried weight: Amount times unit encumbrance, truncated toward zero, minus one when
        /// equipped, never below zero. Example: 3 units at 0.5 give 1.5, which truncates to 1; if
        /// equipped this becomes 0.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int GetEncumbrance => Math.Max(0, (int)(Amount * Encumbrance.Value) + (Equiped ? -1 : 0));

        public Property<double> Encumbrance { get; init; }
        public Property<int> DurabilityBuffer { get; init; }
        /// <summary>
        /// Simple counter that no code shown here reads or changes.
        /// </summary>
        public int DurabilityDamage { get; set; } = 0;

        /// <summary>
        /// The private base price is what gets serialized; the public CopperCost is ignored by
        /// JSON, so quality multipliers are applied again after loading instead of being stored
        /// twice.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        int _CopperCost { get; set; }
        /// <summary>
        /// Effective price: the base price times the product of every nonzero quality
        /// CostMultiplier, rounded with Math.Round's default banker's rounding. Example: base 240
        /// with multipliers 1.5 and 2 gives 240 × 3.0 = 720. A multiplier of 0 is skipped rather
        /// than making the item free.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int CopperCost { get => (int)Math.Round(_CopperCost * Qualities.Where(x => x.CostMultiplier != 0).Aggregate(1.0, (acc, i) => i.CostMultiplier * acc)); set => _CopperCost = value; }
        /// <summary>
        /// Formats a copper amount using 240 copper per gold crown and 12 per silver. Example: 270
        /// gives 1 gold with 30 left, which is 2 silver and 6 copper, so "1 GC 2/6"; 192 gives
        /// "16/-"; 240 gives "1 GC"; 4 gives "4p".
        /// </summary>
        public static string CostString(int copperCost)
        {
            var goldCost = copperCost / 240;
            var silverCost = (copperCost - (goldCost * 240)) / 12;
            var copperrCost = copperCost % 12;

            if (goldCost > 0)
            {
                var Ans = "";
                Ans += goldCost + " GC";

                // The silver/copper suffix only appears when something is left over after the
                // gold; a "-" stands in for zero copper.
                if (silverCost > 0 || copperrCost > 0)
                    Ans += " " + silverCost + "/" + (copperrCost > 0 ? copperrCost : "-");

                return Ans;
            }
            else if (silverCost > 0)
            {
                return silverCost + "/" + (copperrCost > 0 ? copperrCost : "-");
            }

            return copperrCost + "p";
        }


        public Rarity Rarity { get; init; }

        //Equiped <-> Equippable
        [Newtonsoft.Json.JsonIgnore]
        public bool CanDeEquip
        {
            get
            {
                // De-equipping is offered only for an item that has at least one equip location
                // and is currently equipped.
                if (EquipedLocations == null || EquipedLocations.Length == 0) return false;//If no Equip Location, can't Equip. ERROR
                if (Equiped)
                    return true;
                return false;
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        public bool CanEquip
        {
            get
            {
                // The checks that follow run from cheapest to most costly and stop at the first
                // failure; the item must be owned, unequipped, loose (not inside a container) and
                // have non-blank locations.
                if (Parent == null) return false;
                if (Equiped) return false; //Can't Equip if Already Equiped.
                if (EquipedLocations == null) return false; //If no Equip Location, can't Equip. ERROR
                if (EquipedLocations.Any(x => string.IsNullOrWhiteSpace(x))) return false;//Empty String is not a valid Equip Location. ERROR
                if (EquipedLocations.Length == 0) return false; //If Equip Location is empty, can't Equip. ERROR
                if (ContainedIn != "") return false; //Can't Equip if its in a container.
                if (!Parent.Trappings.Contains(this)) return false; //If not the character's Trapping, can't Equip. ERROR

                // Hands are a shared pool of two slots rather than one slot per location. Example:
                // holding a two-handed weapon (anti-tags "One Hand", "Two Hand") blocks any
                // weapon. Holding one one-handed weapon (anti-tag "Two Hand") still allows a
                // second one-hander but blocks a two-hander. Two held items block everything.
                if (EquipedLocations.Length == 1 && EquipedLocations[0] == "Hand")
                {
                    var HandTrappings = Parent.GetTrappingsAtLocation("Hand");
                    return HandTrappings.Count < 2 && !HandTrappings.Any(x => x.EquipAntiTag.Any(y => y == EquipTag));
                }
                else
                {
                    // Every other location is exclusive by tag: each listed location must hold
                    // nothing with the same EquipTag and nothing whose anti-tags name this item's
                    // tag. For example, a second "Light Armor" on "Body" is refused.
                    foreach (var Location in EquipedLocations)
                    {
                        var trappingsAtLocation = Parent.GetTrappingsAtLocation(Location);

                        if (trappingsAtLocation.Any(x => x.EquipTag == EquipTag || x.EquipAntiTag.Any(y => y == EquipTag)))
                            return false;
                    }
                    return true;
                }

            }
        }

        /// <summary>
        /// Equipping flips the flag (which sends the Firebase update) and applies EquipedEffects,
        /// such as armour AP or shield bonuses, to the character.
        /// </summary>
        public void Equip()
        {
            if (!CanEquip) return;

            Equiped = true;
            Parent.AddEffectRange(EquipedEffects);
        }
        /// <summary>
        /// Checks only Equiped, not CanDeEquip, and withdraws the same EquipedEffects collection
        /// that Equip added.
        /// </summary>
        public void DeEquip()
        {
            if (!Equiped) return;

            Equiped = false;
            Parent.RemoveEffects(EquipedEffects);

        }

        //Properties
        public string EquipTag { get; set; } = "";
        /// <summary>
        /// Tags of items that may not share a location with this one; CanEquip checks them on the
        /// items already equipped.
        /// </summary>
        public string[] EquipAntiTag { get; set; } = Array.Empty<string>();
        public string[] EquipedLocations { get; set; } = Array.Empty<string>();
        /// <summary>
        /// Effects applied only while equipped, unlike quality effects, which apply for as long as
        /// the item is owned.
        /// </summary>
        public Effects EquipedEffects { get; set; } = new Effects();
        public string PenaltyText { get; set; } = "";
        public int AP { get; set; } = 0;
        /// <summary>
        /// Unlike Amount, every assignment is reported, even one that leaves the value unchanged.
        /// </summary>
        public bool Equiped
        {
            get
            {
                return _Equiped;
            }
            set
            {
                _Equiped = value;
                FirebaseHandler.UpdateTrappingField(Parent?.Id, Id, "{\"Equiped\":<FirebaseReplace>}", value);
            }
        }
        public WeaponStats WeaponStats { get; set; }


        /// <summary>
        /// Each instance gets a fresh GUID. It identifies the item to FirebaseHandler, becomes the
        /// ContainedIn value of anything packed inside it, and is appended to quality effect names.
        /// </summary>
        public string Id { get; set; } = Guid.NewGuid().ToString();
        /// <summary>
        /// Id of the holding container, or "" when the item is loose; CanEquip refuses anything not
        /// loose.
        /// </summary>
        public string ContainedIn { get; set; } = "";
        /// <summary>
        /// Position within its container, used by Sort and kept contiguous by
        /// decrementTrappingIndexes; -1 until something assigns it.
        /// </summary>
        public int IndexInContainer { get; set; } = -1;

        public bool IsContainer { get; set; } = false;
        public Property<int> Carries { get; set; }
        public bool Expanded { get; set; } = false;


        /// <summary>
        /// Load inside this container: the sum of Amount × raw encumbrance of the items whose
        /// ContainedIn is this Id, truncated once at the end. Equipped status is not applied here.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int CurrentCarry { get => (int)Parent.Trappings.Sum(x => x.ContainedIn == Id ? x.Amount * (double)x.Encumbrance : 0); }
        /// <summary>
        /// Counts entries, not units: a stack of 10 parchment adds 1.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Count { get => Parent.Trappings.Sum(x => x.ContainedIn == Id ? 1 : 0); }

        /// <summary>
        /// Containers cannot hold other containers, and non-containers hold nothing. Otherwise the
        /// item fits if its GetEncumbrance plus the current load is no more than Carries. Example:
        /// a Pouch carries 1, so after one item of encumbrance 1 nothing more with weight fits,
        /// though weightless items still do.
        /// </summary>
        public bool CanCarry(Trapping trapping)
        {
            if (trapping == null) return false;
            if (trapping.IsContainer) return false;
            if (!IsContainer) return false;
            return trapping.GetEncumbrance + CurrentCarry <= Carries;
        }

        private Quality[] _Qualities = Array.Empty<Quality>();
        public Quality[] Qualities
        {
            get
            {
                return _Qualities;
            }
            set
            {
                // The check uses Stacking as it is at assignment time, so an empty array is always
                // accepted.
                if (Stacking && value.Length != 0)
                    throw new Exception("Stacking stuff should not have qualities");

                _Qualities = value;

                // Each assignment appends " " plus this item's Id to the Affects and Source of
                // every effect of the given qualities, tying them to this instance.
                foreach (var item in _Qualities)
                {
                    item.Effects.ForEach(x =>
                    {
                        x.Affects += " " + Id;
                        x.Source += " " + Id;
                    });
                }
            }
        }
        /// <summary>
        /// Fluent form of the Qualities setter for use when building catalogue entries.
        /// </summary>
        public Trapping AddQualities(IEnumerable<Quality> c)
        {
            Qualities = c.ToArray();
            return this;
        }
        /// <summary>
        /// Leaves Encumbrance, Carries, DurabilityBuffer and Parent unset; they must be filled
        /// before AddParent or the weight and capacity members are used.
        /// </summary>
        public Trapping()
        {

        }
        public Trapping(Character parent, string Name, Rarity rarity, int CopperCost, double Enc)
        {
            Parent = parent;
            this.Name = Name;
            Rarity = rarity;
            // Sets the base price; the Qualities array is still empty at this point, so no
            // multipliers apply yet.
            this.CopperCost = CopperCost;
            // Starts every item with zero capacity; CreateContainer replaces this Property with
            // the real one.
            Carries = new Property<int>(Name + " " + Id + " Carris", parent, 0);
            Encumbrance = new Property<double>(Name + " " + Id + " Encumbrance", parent, Enc);
            DurabilityBuffer = new Property<int>(Name + " " + Id + " DurabilityBuffer", parent, 0);
        }

        /// <summary>
        /// Every weapon equips into the shared "Hand" pool. A two-hander carries the tag "Two Hand"
        /// and excludes both hand tags; a one-hander excludes only "Two Hand", so two one-handers
        /// can be held together.
        /// </summary>
        public static Trapping CreateWeapon(Character parent, string Name, Rarity Rarity, string Description, int Enc, int CopperCost, WeaponType WeaponType, string WeaponRange, bool TwoHanded, string Damage, params Quality[] WeaponQualities)
        {
            var weapon = new Trapping(parent, Name, Rarity, CopperCost, Enc)
            {
                Description = Description,
                EquipTag = TwoHanded ? "Two Hand" : "One Hand",
                EquipAntiTag = TwoHanded ? new[] { "One Hand", "Two Hand" } : new[] { "Two Hand" },
                EquipedLocations = new[] { "Hand" }
            };
            weapon.WeaponStats = new WeaponStats(parent, weapon, WeaponType, WeaponRange, TwoHanded, Damage);
            // Qualities are assigned after construction, while Stacking is still false, so the
            // stacking check cannot throw here.
            weapon.Qualities = WeaponQualities;

            return weapon;
        }

        public static Trapping CreateArmor(Character parent, string Name, Rarity rarity, string Description, int Enc, int CopperCost, int AP, string[] covers, Quality[] Qualities, Effects penalties, string penaltiesText, string equipTag)
        {
            // Adds one effect per covered location, named location + "AP" with the AP value, to
            // the caller's penalties collection, which becomes EquipedEffects. Example: Leather
            // Jerkin covers "Body" with AP 1, giving "BodyAP" 1.
            foreach (var cover in covers)
                penalties.Add(new Effect(true, false, cover + "AP", AP, Name, null));

            return new Trapping(parent, Name, rarity, CopperCost, Enc)
            {
                Description = Description,
                PenaltyText = penaltiesText,
                EquipedEffects = penalties,
                Qualities = Qualities,
                EquipTag = equipTag,
                EquipedLocations = covers,
                AP = AP
            };
        }
        public static Trapping CreateMisc(Character parent, string Name, Rarity rarity, string Description, double Enc, int CopperCost, bool stacking)
        {
            return new Trapping(parent, Name, rarity, CopperCost, Enc)
            {
                Description = Description,
                Stacking = stacking,
            };
        }
        /// <summary>
        /// Marks the item as a container and gives it the requested capacity in place of the zero
        /// capacity from the constructor.
        /// </summary>
        public static Trapping CreateContainer(Character parent, string Name, Rarity rarity, string Description, int Enc, int CopperCost, int Carries)
        {
            return new Trapping(parent, Name, rarity, CopperCost, Enc)
            {
                Description = Description,
                Carries = new Property<int>(Name + " Carries", parent, Carries),
                IsContainer = true
            };
        }

        /// <summary>
        /// Builds a new set of weapon instances, each with its own Id, on every call; Lookup relies
        /// on this to hand out distinct objects.
        /// </summary>
        public static List<Trapping> GetAllWeaponsLocal(Character parent)
        {
            var Ans = new List<Trapping>();

            Ans.Add(CreateWeapon(parent, "Hand Weapon", Rarity.Common, "", 1, 240, WeaponType.Basic, "Average", false, "+SB+4"));
            Ans.Add(CreateWeapon(parent, "Dagger", Rarity.Common, "A simple dagger.", 0, 192, WeaponType.Basic, "Very Short", false, "+SB+2"));
            Ans.Add(CreateWeapon(parent, "Improvised Weapon", Rarity.Common, "", 0, 0, WeaponType.Basic, "Personal", false, "+SB+2", Quality.Undamaging));
            Ans.Add(CreateWeapon(parent, "Improvised Weapon", Rarity.Common, "", 0, 0, WeaponType.Basic, "Very Short", false, "+SB+2", Quality.Undamaging));
            Ans.Add(CreateWeapon(parent, "Improvised Weapon", Rarity.Common, "", 0, 0, WeaponType.Basic, "Short", false, "+SB+2", Quality.Undamaging));
            Ans.Add(CreateWeapon(parent, "Improvised Weapon", Rarity.Common, "", 0, 0, WeaponType.Basic, "Average", false, "+SB+2", Quality.Undamaging));
            Ans.Add(CreateWeapon(parent, "Improvised Weapon", Rarity.Common, "", 0, 0, WeaponType.Basic, "Long", false, "+SB+2", Quality.Undamaging));
            Ans.Add(CreateWeapon(parent, "Improvised Weapon", Rarity.Common, "", 0, 0, WeaponType.Basic, "Very Long", false, "+SB+2", Quality.Undamaging));


            Ans.Add(CreateWeapon(parent, "Knife", Rarity.Common, "", 0, 96, WeaponType.Basic, "Very Short", false, "+SB+1", Quality.Undamaging));
            var Buckler = CreateWeapon(parent, "Shield(Buckler)", Rarity.Common, "", 0, 218, WeaponType.Basic | WeaponType.Parry, "Personal", false, "+SB+1", Quality.Shield(1), Quality.Defensive, Quality.Undamaging);
            // Shields replace their empty EquipedEffects with a "Shield" effect whose value
            // matches the Shield quality level, so the bonus applies only while held.
            Buckler.EquipedEffects = new Effects()
            {
                new Effect(true, false, "Shield", 1, "Shield(Buckler) " + Buckler.Id, null)
            };
            Ans.Add(Buckler);
            var Shield = CreateWeapon(parent, "Shield", Rarity.Common, "", 0, 480, WeaponType.Basic | WeaponType.Parry, "Very Short", false, "+SB+2", Quality.Shield(2), Quality.Defensive, Quality.Undamaging);
            Shield.EquipedEffects = new Effects()
            {
                new Effect(true, false, "Shield", 2, "Shield " + Shield.Id, null)
            };
            Ans.Add(Shield);
            var LargeShield = CreateWeapon(parent, "Shield(Large)", Rarity.Common, "", 0, 720, WeaponType.Basic | WeaponType.Parry, "Very Short", false, "+SB+3", Quality.Shield(3), Quality.Defensive, Quality.Undamaging);
            LargeShield.EquipedEffects = new Effects()
            {
                new Effect(true, false, "Shield", 3, "Shield(Large) " + LargeShield.Id, null)
            };
            Ans.Add(LargeShield);

            Ans.Add(CreateWeapon(parent, "Cavalry Hammer", Rarity.Scarce, "", 3, 720, WeaponType.Cavalry | WeaponType.TwoHanded, "Long", true, "+SB+5", Quality.Pummel));
            Ans.Add(CreateWeapon(parent, "Lance", Rarity.Rare, "Lances count as Improvised Weapons if used on a round where you have not Charged.", 3, 240, WeaponType.Cavalry, "Very Long", false, "+SB+6", Quality.Impact, Quality.Impale));
            Ans.Add(CreateWeapon(parent, "Foil", Rarity.Scarce, "", 1, 1200, WeaponType.Fencing, "Average", false, "+SB+3", Quality.Fast, Quality.Impale, Quality.Precise, Quality.Undamaging));
            Ans.Add(CreateWeapon(parent, "Rapier", Rarity.Scarce, "", 1, 1200, WeaponType.Fencing, "Long", false, "+SB+4", Quality.Fast, Quality.Impale));
            Ans.Add(CreateWeapon(parent, "Unarmed", Rarity.Common, "", 0, 0, WeaponType.Brawling, "Personal", false, "+SB+0", Quality.Undamaging));
            Ans.Add(CreateWeapon(parent, "Knuckledusters", Rarity.Common, "", 0, 30, WeaponType.Brawling, "Personal", false, "+SB+2"));
            Ans.Add(CreateWeapon(parent, "Grain Flail", Rarity.Common, "Unskilled characters add the Dangerous Weapon Flaw to their Flails, and the other listed Weapon Qualities are not used.", 1, 120, WeaponType.Flail, "Average", false, "+SB+3", Quality.Distract, Quality.Imprecise, Quality.Wrap));
            Ans.Add(CreateWeapon(parent, "Flail", Rarity.Scarce, "Unskilled characters add the Dangerous Weapon Flaw to their Flails, and the other listed Weapon Qualities are not used.", 1, 480, WeaponType.Flail, "Average", false, "+SB+5", Quality.Distract, Quality.Wrap));
            Ans.Add(CreateWeapon(parent, "Military Flail", Rarity.Rare, "Unskilled characters add the Dangerous Weapon Flaw to their Flails, and the other listed Weapon Qualities are not used.", 2, 720, WeaponType.Flail, "Long", true, "+SB+6", Quality.Distract, Quality.Impact, Quality.Tiring, Quality.Wrap));
            Ans.Add(CreateWeapon(parent, "Main Gauche", Rarity.Rare, "", 0, 240, WeaponType.Parry, "Very Short", false, "+SB+2", Quality.Defensive));
            Ans.Add(CreateWeapon(parent, "Swordbreaker", Rarity.Scarce, "", 0, 270, WeaponType.Parry, "Short", false, "+SB+3", Quality.Defensive, Quality.TrapBlade));
            Ans.Add(CreateWeapon(parent, "Halberd", Rarity.Common, "", 3, 480, WeaponType.Polearm, "Long", true, "+SB+4", Quality.Defensive, Quality.Hack, Quality.Impale));
            Ans.Add(CreateWeapon(parent, "Spear", Rarity.Common, "", 2, 180, WeaponType.Polearm, "Very Long", true, "+SB+4", Quality.Impale));
            Ans.Add(CreateWeapon(parent, "Pike", Rarity.Scarce, "", 4, 216, WeaponType.Polearm, "Massive", true, "+SB+4", Quality.Impale));
            Ans.Add(CreateWeapon(parent, "Quater Staff", Rarity.Common, "", 2, 36, WeaponType.Polearm, "Long", true, "+SB+4", Quality.Defensive, Quality.Pummel));
            Ans.Add(CreateWeapon(parent, "Bastard Sword", Rarity.Scarce, "", 3, 1920, WeaponType.TwoHanded, "Long", true, "+SB+5", Quality.Damaging, Quality.Defensive));
            Ans.Add(CreateWeapon(parent, "Great Axe", Rarity.Scarce, "", 3, 960, WeaponType.TwoHanded, "Long", true, "+SB+6", Quality.Hack, Quality.Impact, Quality.Tiring));
            Ans.Add(CreateWeapon(parent, "Pick", Rarity.Common, "", 3, 108, WeaponType.TwoHanded, "Average", true, "+SB+5", Quality.Damaging, Quality.Impale));
            Ans.Add(CreateWeapon(parent, "Warhammer", Rarity.Common, "", 3, 720, WeaponType.TwoHanded, "Average", true, "+SB+6", Quality.Damaging, Quality.Pummel));
            Ans.Add(CreateWeapon(parent, "Zweihänder", Rarity.Scarce, "", 3, 2400, WeaponType.TwoHanded, "Long", true, "+SB+5", Quality.Damaging, Quality.Hack));
            return Ans;
        }
        /// <summary>
        /// Armour catalogue; "Clothing" is also built with CreateArmor but is listed under
        /// miscellaneous goods.
        /// </summary>
        public static List<Trapping> GetAllArmorLocal(Character parent)
        {
            var Ans = new List<Trapping>();
            Ans.Add(CreateArmor(parent, "Leather Jerkin", Rarity.Common, "", 1, 120, 1, new string[] { "Body" }, Array.Empty<Quality>(), new Effects(), "", "Light Armor"));

            return Ans;
        }
        public static List<Trapping> GetAllMiscLocal(Character parent)
        {
            var Ans = new List<Trapping>();
            Ans.Add(CreateMisc(parent, "Book(Blank)", Rarity.Common, "A blank book", 1, 120, false));
            Ans.Add(CreateMisc(parent, "Healing Draught", Rarity.Scarce, "If you have more than 0 Wounds, recover Toughness Bonus Wounds immediately. Dose: 1 per encounter.", 0, 120, true));
            Ans.Add(CreateMisc(parent, "Pestle & Mortar", Rarity.Common, "", 0, 168, true));
            Ans.Add(CreateMisc(parent, "Parchment", Rarity.Common, "", 0, 12, true));
            Ans.Add(CreateMisc(parent, "Writing Kit", Rarity.Scarce, "Contains a quill pen, inkpot and ink blotter", 0, 480, false));
            Ans.Add(CreateArmor(parent, "Clothing", Rarity.Common, "", 1, 72, 0, new string[] { "Clothing" }, Array.Empty<Quality>(), new Effects(), "", "Clothing"));

            return Ans;
        }
        public static List<Trapping> GetAllContainerLocal(Character parent)
        {
            return new List<Trapping>()
            {
            CreateContainer(parent, "Pouch", Rarity.Common, "", 0, 4, 1),
            CreateContainer(parent, "Sling Bag", Rarity.Common, "Counts as ‘worn’ when slung over your shoulder", 1, 12, 2)
            };
        }
        /// <summary>
        /// Resolves one catalogue name, with an optional leading count. Example: "10 Parchment"
        /// splits at the first space into 10 and "Parchment". "Dagger" keeps amount 1 because no
        /// integer prefix parses.
        /// </summary>
        public static Trapping Lookup(Character parent, string name)
        {
            name = name.Trim();
            var nextSpace = name.IndexOf(' ');
            var amount = 1;

            if (nextSpace > 0 && int.TryParse(name[..nextSpace], out var e))
            {
                name = name[(nextSpace + 1)..];
                amount = e;
            }



            // Searches weapons, then armour, containers and miscellaneous goods, returning the
            // first case-sensitive Name match. Several entries share the name "Improvised Weapon",
            // so only the "Personal" range one can be returned.
            foreach (var item in GetAllWeaponsLocal(parent))
                if (item.Name.Equals(name))
                {
                    // The count is applied only to stacking items; "3 Dagger" still yields a
                    // single Dagger. Setting Amount here goes through its setter, with no Parent
                    // Id if the parent has none.
                    if (item.Stacking)
                        item.Amount = amount;
                    return item;
                }

            foreach (var item in GetAllArmorLocal(parent))
                if (item.Name.Equals(name))
                {
                    if (item.Stacking)
                        item.Amount = amount;
                    return item;
                }

            foreach (var item in GetAllContainerLocal(parent))
                if (item.Name.Equals(name))
                {
                    if (item.Stacking)
                        item.Amount = amount;
                    return item;
                }

            foreach (var item in GetAllMiscLocal(parent))
                if (item.Name.Equals(name))
                {
                    if (item.Stacking)
                        item.Amount = amount;
                    return item;
                }


            // Returns null when no catalogue entry has the name.
            return null;
        }
        /// <summary>
        /// Looks up each name in order; unmatched names leave null entries in the returned list
        /// rather than being dropped.
        /// </summary>
        public static List<Trapping> Lookup(Character parent, params string[] names)
        {
            if (names == null || names.Length == 0) return new List<Trapping>();

            var Ans = new Trapping[names.Length];
            var i = 0;
            foreach (var item in names)
            {
                Ans[i] = Lookup(parent, item);
                i++;
            }
            return new List<Trapping>(Ans);
        }
        /// <summary>
        /// Only Academics currently receive starting gear; the other listed classes get nothing,
        /// and any unlisted value throws NotImplementedException.
        /// </summary>
        public static IEnumerable<Trapping> GetStartingTrappings(Character parent, Class cls)
        {
            return cls switch
            {
                Class.Academics => Lookup(parent, "Clothing", "Dagger", "Pouch", "Sling Bag", "Writing Kit", "10 Parchment"),
                Class.Burghers => Enumerable.Empty<Trapping>(),
                Class.Courtiers => Enumerable.Empty<Trapping>(),
                Class.Peasants => Enumerable.Empty<Trapping>(),
                Class.Rangers => Enumerable.Empty<Trapping>(),
                Class.Riverfolk => Enumerable.Empty<Trapping>(),
                Class.Rogues => Enumerable.Empty<Trapping>(),
                Class.Warriors => Enumerable.Empty<Trapping>(),
                _ => throw new NotImplementedException(),
            };
        }

        /// <summary>
        /// Sorts the given list in place by IndexInContainer and returns that same list. List.Sort
        /// is not stable, so items with equal indexes may swap.
        /// </summary>
        public static List<Trapping> Sort(List<Trapping> l)
        {
            l.Sort(new TrappingSorter());
            return l;
        }

        /// <summary>
        /// Per-unit price split into gold, silver and copper using the same 240/12 rule as
        /// CostString.
        /// </summary>
        public int GoldSubCost => CopperCost / 240;
        public int SilverSubCost => (CopperCost - GoldSubCost * 240) / 12;
        public int CopperSubCost => CopperCost % 12;


        /// <summary>
        /// The same split for the whole stack. Example: 10 Parchment at 12 copper is 120 copper,
        /// which is 0 gold, 10 silver and 0 copper.
        /// </summary>
        public int TotalGoldSubCost => CopperCost * Amount / 240;
        public int TotalSilverSubCost => (CopperCost * Amount - TotalGoldSubCost * 240) / 12;
        public int TotalCopperSubCost => (CopperCost * Amount) % 12;

        private class TrappingSorter : IComparer<Trapping>
        {
            public int Compare(Trapping x, Trapping y)
            {
                // Plain subtraction of the two indexes orders them ascending.
                return x.IndexInContainer - y.IndexInContainer;
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool CanRemove
        {
            get
            {
                if (Parent == null) return false;
                return Parent.Trappings.Contains(this);
            }
        }
        public void RemoveFromCharacter()
        {
            // A stack loses one unit instead of the whole entry; quality effects stay because the
            // entry remains.
            if (Amount > 1)
            {
                Amount--;
                return;
            }
            // The last unit removes the entry, and only then are the quality effects withdrawn,
            // matching the single application in ForceAddToCharacter.
            RemoveAllFromCharacter();
            foreach (var item in Qualities.Select(x => x.Effects))
                Parent.RemoveEffects(item);
        }
        /// <summary>
        /// Closes the gap left by a removed item: siblings in the same container at or above its
        /// index move down one. Example: indexes 0, 1 and 2, after removing 1, become 0 and 1.
        /// Loose items share the "" container, so the rule applies to them too.
        /// </summary>
        void decrementTrappingIndexes(string inContainer, int decrementAbove)
        {
            Parent.Trappings.ForEach(x =>
            {
                if (x.ContainedIn == inContainer && x.IndexInContainer >= decrementAbove)
                    x.IndexInContainer--;
            });
        }

        public void RemoveAllFromCharacter()
        {
            // Equipped effects are withdrawn first so they do not stay on the character after the
            // item is gone.
            if (Equiped)
                DeEquip();

            // Contents are removed with the container, not left loose. The snapshot from ToList is
            // needed because each recursive call removes entries from Parent.Trappings.
            if (IsContainer)
                foreach (var item in Parent.TrappingsInContainer(Id).ToList())
                    item.RemoveAllFromCharacter();

            Parent.Trappings.Remove(this);
            // Runs after this item has left the list, so only its remaining siblings are shifted;
            // the whole list is then pushed through the parent.
            decrementTrappingIndexes(ContainedIn, IndexInContainer);
            Parent.PushListFirebaseChanges("Trappings", Parent.Trappings);
        }
    }
}
