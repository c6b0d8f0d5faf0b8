/*
 * Models a prayer that a character can manifest, and holds the built-in catalogue of blessings and
 * miracles. Each Prayer keeps raw Range, Target and Duration text. The processed properties
 * rewrite that text through CharacteristicsProcess, swapping characteristic names for the parent
 * character's numbers, so every such read needs Parent set. The static catalogue methods build
 * fresh Prayer objects bound to a given character on every call: GetAllPrayersLocal joins the
 * blessings with GetAllMiraclesLocal, and Lookup filters that combined list by name. Adding a
 * prayer checks CanAddToCharacter, charges XP that grows with the number already manifested, then
 * records it through ForceAddToCharacter.
 */
namespace WFRP_Character_Sheet
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using System.Linq;
    using System.Net.Http.Headers;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using Newtonsoft.Json;

    /// <summary>
    /// The cost, eligibility, processing and add members all dereference Parent, so a Prayer
    /// without a Parent can hold its text but cannot be priced, processed or added.
    /// </summary>
    public class Prayer : ICharacterElement, IAddable
    {
        /// <summary>
        /// Contains the name of the prayer
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Contains the description of the prayer
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Contains the target of the prayer
        /// </summary>
        public string Target { get; set; }

        /// <summary>
        /// Contains the processed target of the prayer
        /// </summary>
        [JsonIgnore]
        public string TargetProcessed
        {
            // Recomputed on every read rather than stored, so it follows the parent's
            // characteristics as they change. JsonIgnore keeps this derived text out of the
            // serialized form, while the raw Target is saved.
            get { return this.CharacteristicsProcess(this.Target); }
        }

        /// <summary>
        /// Contains the range of the prayer
        /// </summary>
        public string Range { get; set; }

        /// <summary>
        /// Contains the processed range of the prayer
        /// </summary>
        [JsonIgnore]
        public string RangeProcessed
        {
            // For a Range such as "Fellowship yards", the result is the parent's current
            // Fellowship value followed by " yards", for example "35 yards" for a value of 35,
            // provided Fellowship is one of Characteristic.CharacteristicNames.
            get { return this.CharacteristicsProcess(this.Range); }
        }

        /// <summary>
        /// Contains the duration of the prayer
        /// </summary>
        public string Duration { get; set; }

        /// <summary>
        /// Contains the processed duration of the prayer
        /// </summary>
        [JsonIgnore]
        public string DurationProcessed
        {
            // For "Fellowship Bonus Rounds" and a Fellowship bonus of 3, this yields "3 Rounds".
            // The bonus pass inside CharacteristicsProcess runs first, so the word Bonus is
            // consumed together with the name.
            get { return this.CharacteristicsProcess(this.Duration); }
        }

        /// <summary>
        /// Rewrites text by plain, case-sensitive string replacement in two passes over
        /// Characteristic.CharacteristicNames. Each long name is converted through
        /// Characteristic.LongToShort before Parent is asked for the number. str must not be null
        /// and Parent must be set, or the first Replace or Parent call throws a
        /// NullReferenceException. Text containing none of the names comes back unchanged.
        /// </summary>
        private string CharacteristicsProcess(string str)
        {
            // The Bonus pass must come first. If the bare-name pass ran first, "Fellowship Bonus
            // Rounds" would turn into the value followed by " Bonus Rounds", and the bonus phrase
            // could never match afterwards.
            foreach (string characteristicString in Characteristic.CharacteristicNames)
            {
                // Matches the whole phrase, name plus " Bonus", and inserts
                // GetCharacteristicBonus's result as text. For example, "Intelligence Bonus
                // allies" with a bonus of 4 becomes "4 allies". Every occurrence in the string is
                // replaced, not only the first.
                str = str.Replace(characteristicString + " Bonus", this.Parent.GetCharacteristicBonus(Characteristic.LongToShort(characteristicString)).ToString());
            }

            // The second pass sees only the names still left after the Bonus phrases have been
            // removed, such as the bare mention in "Fellowship yards".
            foreach (string characteristicString in Characteristic.CharacteristicNames)
            {
                // Inserts the CurrentValue of the characteristic object that GetCharacteristic
                // returns for the short name, formatted with ToString.
                str = str.Replace(characteristicString ?? "", this.Parent.GetCharacteristic(Characteristic.LongToShort(characteristicString)).CurrentValue.ToString());
            }

            // The caller's string is not modified. str is a local that is reassigned with each new
            // string Replace returns.
            return str;
        }

        /// <summary>
        /// Contains the associated character
        /// </summary>
        [JsonIgnore]
        public Character Parent { get; set; }

        /// <summary>
        /// Gets the cost of adding the prayer to the character
        /// </summary>
        [JsonIgnore]
        public int CostToAddToCharacter
        {
            // The cost scales with the prayers already manifested: the first costs 0 XP, the
            // second 100 and the third 200. Because it reads the list's current Count, it must be
            // read before the prayer is added, as AddToCharacter does.
            get { return this.Parent.ManifestedPrayers.Count * 100; }
        }

        /// <summary>
        /// Gets a bool representing whether the prayer can be added to the character at this time
        /// </summary>
        [JsonIgnore]
        public bool CanAddToCharacter
        {
            get
            {
                // An unaffordable prayer returns false here before either list is scanned. A cost
                // exactly equal to XpCurrent passes, for example 200 against 200.
                if (CostToAddToCharacter > this.Parent.XpCurrent)
                { 
                    return false;
                }

                // Both checks compare by Name, not by object identity, so a freshly built
                // catalogue instance still matches an entry held in either list. The prayer must
                // appear in AvailableManifestablePrayers and must not already be in
                // ManifestedPrayers, so a second prayer with the same name is refused.
                return this.Parent.AvailableManifestablePrayers.Any(x => x.Name == this.Name) && (!this.Parent.ManifestedPrayers.Any(x => x.Name == this.Name));
            }
        }

        /// <summary>
        /// Sets the associated character
        /// </summary>
        /// <param name="Parent">The character</param>
        public void AddParent(Character Parent)
        {
            // Parent is JsonIgnore, so a Prayer restored from JSON has no Parent until this is
            // called. The processed, cost and add members all dereference it.
            this.Parent = Parent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Prayer"/> class
        /// </summary>
        /// <param name="parent">The parent character</param>
        /// <param name="name">The name</param>
        /// <param name="range">The range</param>
        /// <param name="target">The target</param>
        /// <param name="duration">The duration</param>
        /// <param name="desc">The description</param>
        public Prayer(Character parent, string name, string range, string target, string duration, string desc)
        {
            // Stores the arguments exactly as given; nothing is validated or processed here. Range
            // comes before target in the parameter list, and every catalogue entry below follows
            // that order; swapping them would silently put each value in the wrong property.
            this.Parent = parent;
            this.Name = name;
            this.Range = range;
            this.Target = target;
            this.Duration = duration;
            this.Description = desc;
        }

        /// <summary>
        /// Looks up the named prayer among all known prayers
        /// </summary>
        /// <param name="parent">The character</param>
        /// <param name="name">The name of the prayer</param>
        /// <returns>The matching prayers</returns>
        public static List<Prayer> Lookup(Character parent, string name)
        {
            // Scans a freshly built catalogue with an exact, case-sensitive Name comparison and
            // returns every match, or an empty list when none match. The results are new instances
            // bound to parent, not the character's own manifested objects.
            return GetAllPrayersLocal(parent).FindAll(x => x.Name == name);
        }

        /// <summary>
        /// Gets all prayers for all gods locally
        /// </summary>
        /// <param name="parent">The character</param>
        /// <returns>All prayers for all gods</returns>
        public static List<Prayer> GetAllPrayersLocal(Character parent)
        {
            // Builds a new list of 79 prayers on each call: the 19 blessings first, then the 60
            // miracles of all ten gods in GetAllMiraclesLocal's combined order.
            List<Prayer> output = new List<Prayer>();
            output.AddRange(GetAllBlessingsLocal(parent));
            // No god is passed, so the default null argument makes GetAllMiraclesLocal return
            // every god's miracles.
            output.AddRange(GetAllMiraclesLocal(parent));
            // Every call allocates all 79 Prayer objects again, so each Lookup repeats that work.
            return output;
        }

        /// <summary>
        /// Gets all blessings for all gods locally
        /// </summary>
        /// <param name="parent">The character</param>
        /// <returns>All blessings for all gods</returns>
        public static List<Prayer> GetAllBlessingsLocal(Character parent)
        {
            // Every blessing is constructed with the same parent, so its processed fields and cost
            // read that character.
            List<Prayer> output = new List<Prayer>();
            // Most blessings share the fixed literal range "6 yards", target "1" and duration "6
            // rounds".
            output.Add(new Prayer(parent, "Blessing of Battle", "6 yards", "1", "6 rounds", "Your target gains +10 WS."));
            output.Add(new Prayer(parent, "Blessing of Breath", "6 yards", "1", "6 rounds", "Your target does not need to breathe and ignores rules for suffocation."));
            output.Add(new Prayer(parent, "Blessing of Charisma", "6 yards", "1", "6 rounds", "Your target gains +10 Fellowship."));
            output.Add(new Prayer(parent, "Blessing of Conscience", "6 yards", "1", "6 rounds", "Your target must pass a Routine (+20) Willpower Test to break any of the Strictures of your deity.If they fail, they are overcome with Shame and do not take the action."));
            output.Add(new Prayer(parent, "Blessing of Courage", "6 yards", "1", "6 rounds", "Your target gains +10 Willpower."));
            output.Add(new Prayer(parent, "Blessing of Finesse", "6 yards", "1", "6 rounds", "Your target gains +10 Dexterity."));
            output.Add(new Prayer(parent, "Blessing of Fortune", "6 yards", "1", "6 rounds", "Your target’s next failed test may be rerolled.The reroll must stand."));
            output.Add(new Prayer(parent, "Blessing of Grace", "6 yards", "1", "6 rounds", "Your target gains +10 Agility."));
            output.Add(new Prayer(parent, "Blessing of Hardiness", "6 yards", "1", "6 rounds", "Your target gains +10 Toughness."));
            output.Add(new Prayer(parent, "Blessing of Healing", "6 yards", "1", "6 rounds", "Your target heals +1 Wound."));
            output.Add(new Prayer(parent, "Blessing of The Hunt", "6 yards", "1", "6 rounds", "Your target gains +10 Ballistic Skill."));
            output.Add(new Prayer(parent, "Blessing of Might", "6 yards", "1", "6 rounds", "Your target gains +10 Strength."));
            output.Add(new Prayer(parent, "Blessing of Protection", "6 yards", "1", "6 rounds", "Enemies must make a Average (+20) Willpower Test to attack your target as shame wells within for considering violence. If they fail, they must choose a different target, or a different Action."));
            // Recuperation uses Touch and Instant instead of the shared values. Tenacity, further
            // down, keeps "6 yards" but is Instant.
            output.Add(new Prayer(parent, "Blessing of Recuperation", "Touch", "1", "Instant", "Your target may reduce the duration of 1 disease with which they are afflicted by 1 day.This prayer may only be attempted once per instance of a disease per person."));
            output.Add(new Prayer(parent, "Blessing of Righteousness", "6 yards", "1", "6 rounds", "Your target’s weapon counts as Magical."));
            output.Add(new Prayer(parent, "Blessing of Savagery", "6 yards", "1", "6 rounds", "When your target next inflicts a Critical Wound, roll twice and choose the best result."));
            output.Add(new Prayer(parent, "Blessing of Tenacity", "6 yards", "1", "Instant", "Your target may remove 1 condition."));
            output.Add(new Prayer(parent, "Blessing of Wisdom", "6 yards", "1", "6 rounds", "Your target gains +10 Intelligence."));
            output.Add(new Prayer(parent, "Blessing of Wit", "6 yards", "1", "6 rounds", "Your target gains +10 Initiative."));

            // The caller receives a new mutable list. Changes to it do not affect later calls,
            // which rebuild every blessing.
            return output;
        }

        /// <summary>
        /// Gets all miracles for specified or all gods locally
        /// </summary>
        /// <param name="parent">The character</param>
        /// <param name="god">The god (optional)</param>
        /// <returns>All miracles</returns>
        public static List<Prayer> GetAllMiraclesLocal(Character parent, Gods? god = null)
        {
            // A null god skips the switch and falls through to the combined list below.
            if (god != null)
            {
                // The nullable is compared by value against each Gods constant, and each matching
                // case returns only that god's six miracles.
                switch (god)
                {
                    case Gods.Sigmar:
                        return GetAllSigmarPrayersLocal(parent);
                    case Gods.Manann:
                        return GetAllManannPrayersLocal(parent);
                    case Gods.Taal:
                        return GetAllTaalPrayersLocal(parent);
                    case Gods.Rhya:
                        return GetAllRhyaPrayersLocal(parent);
                    case Gods.Ranald:
                        return GetAllRanaldPrayersLocal(parent);
                    case Gods.Ulric:
                        return GetAllUlricPrayersLocal(parent);
                    case Gods.Verena:
                        return GetAllVerenaPrayersLocal(parent);
                    case Gods.Morr:
                        return GetAllMorrPrayersLocal(parent);
                    case Gods.Myrmidia:
                        return GetAllMyrmidiaPrayersLocal(parent);
                    case Gods.Shallya:
                        return GetAllShallyaPrayersLocal(parent);
                    // A Gods value with no case here breaks out of the switch. Like null, it
                    // receives the combined miracles of all ten gods rather than an empty list.
                    default:
                        break;
                }
            }

            // Joins the ten god lists in a fixed order, starting with Manann and then Sigmar,
            // which differs from the order of the switch cases. Callers that show this list see
            // miracles in this order.
            List<Prayer> output = new List<Prayer>();
            output.AddRange(GetAllManannPrayersLocal(parent));
            output.AddRange(GetAllSigmarPrayersLocal(parent));
            output.AddRange(GetAllTaalPrayersLocal(parent));
            output.AddRange(GetAllRhyaPrayersLocal(parent));
            output.AddRange(GetAllRanaldPrayersLocal(parent));
            output.AddRange(GetAllUlricPrayersLocal(parent));
            output.AddRange(GetAllVerenaPrayersLocal(parent));
            output.AddRange(GetAllMorrPrayersLocal(parent));
            output.AddRange(GetAllMyrmidiaPrayersLocal(parent));
            output.AddRange(GetAllShallyaPrayersLocal(parent));
            // The result holds 60 miracles, six from each god.
            return output;
        }

        /// <summary>
        /// Each of the ten private god builders returns six new miracles bound to parent. Several
        /// texts, such as "Initiative Bonus Miles", rely on CharacteristicsProcess turning the
        /// Bonus phrase into a number; with a bonus of 4 this gives "4 Miles".
        /// </summary>
        private static List<Prayer> GetAllManannPrayersLocal(Character parent)
        {
            List<Prayer> output = new List<Prayer>();
            // The capital M in "Miles" survives processing because only the matched phrase is
            // replaced. The "Initiative yards" inside the description is never rewritten, since
            // only Range, Target and Duration have processed forms.
            output.Add(new Prayer(parent, "Becalm", "Initiative Bonus Miles", "1 sailing vessel within Line of Sight", "1 Hour", "You steal the wind from the sails of a ship or boat. It is completely becalmed. Even in stormy weather an area of eerie calm and smooth waters surrounds the vessel while gales, lashing rains and towering crests surge and crash around it. This area of calm extends for Initiative yards from the vessel, and if the ship is propelled by some other method, such as oars, the area of calm travels with it."));
            output.Add(new Prayer(parent, "Drowned Man’s Face", "Fellowship yards", "1", "Fellowship Bonus Rounds", "You implore Manann to drown your foes. Your targets’ lungs continuously fill with saltwater while the Miracle is active, and their hair floats around their head as if submerged. Your targets gains a Fatigued Condition, and are subject to the rules for Drowning and Suffocation (page 181) while the Miracle is in effect. When the Miracle ends, your targets must attempt a Challenging (–20) Endurance Test. If a Failure is scored, also inflict a Prone Condition."));
            output.Add(new Prayer(parent, "Fair Winds", "Initiative Bonus Miles", "1 sailing vessel within Line of Sight", "1 Hour", "The target vessels’ sails fill with favourable winds, speeding them safely towards their destination. While this Miracle is active, the sailing vessel moves at top speed, no matter the prevailing wind, tide, or current, and all Tests made to steer the vessel gain a bonus of +10."));
            output.Add(new Prayer(parent, "Manann’s Bounty", "Touch", "1", "Instant", "You implore Manann to provide you with sustenance. Reaching into a body of water you catch enough fish to feed 1 person; if you reach into the sea, you provide enough fish for 2 people. For every +2 SL, you may feed another person."));
            output.Add(new Prayer(parent, "Sea Legs", "Fellowship yards", "1", "Fellowship Bonus Rounds", "Your targets are immediately drenched in saltwater, and reel as if on the rolling deck of a tempest-tossed vessel. Their hair is whipped by spectral winds, and a torrent of spray lashes their skin. They gain one each of the Blinded, Deafened, and Fatigued Conditions, and must attempt an Average (+20) Agility Test to use their Move. If they fail, they also gain a Prone Condition."));
            // The lower-case "minutes" in this duration survives processing unchanged, because
            // replacement only touches the Fellowship Bonus phrase in front of it.
            output.Add(new Prayer(parent, "Waterwalk", "You", "You", "Fellowship Bonus minutes", "You call on Manann to allow you to cross a stretch of open water as if it were solid ground. This only works on larger bodies of water that are at least 10 yards wide. Anything smaller is too far removed from Manann’s domain for it to be noticed."));
            return output;
        }

        /// <summary>
        /// Morr's miracles mix literal ranges such as Touch and "1 yard" with Fellowship-based
        /// durations.
        /// </summary>
        private static List<Prayer> GetAllMorrPrayersLocal(Character parent)
        {
            List<Prayer> output = new List<Prayer>();
            output.Add(new Prayer(parent, "Death Mask", "You", "You", "Fellowship Bonus Rounds", "Morr works through you, piercing the Portal to make his presence known to your foes. Your visage takes on a cadaverous mien, and you gain Fear 1."));
            // The "Fellowship Bonus yards" area in this description stays as words when shown.
            // Only the Range "You", Target "AoE" and Duration "Instant" pass through processing.
            output.Add(new Prayer(parent, "Destroy Undead", "You", "AoE", "Instant", "You call the power of Morr to smite all Undead. A black fire ripples forth from your body in a perfect circle for Fellowship Bonus yards. All potential targets with the Undead Creature Trait lose 1d10 Wounds, ignoring Toughness Bonus and AP. Any Undead destroyed by this Miracle can never be raised with Necromancy again under normal conditions. For every +2 SL, you may increase the area of effect by +Fellowship Bonus yards."));
            output.Add(new Prayer(parent, "Dooming", "Touch", "1", "Instant", "Gazing deeply into your target’s eyes while muttering a threnody to Morr, you are granted a vision of the target’s Doom, a glimpse of what the future holds. This is almost always related to the target’s death. This Miracle may only be performed on a character once, after which the Doomed Talent may be purchased with XP as if it were in the target’s Career."));
            output.Add(new Prayer(parent, "Last Rites", "1 yard", "1", "Instant", "You chant a solemn requiem over a corpse. This miracle ensures that the soul is sent through the portal to Morr’s realm, and guarantees the cadaver may not be targeted by any Necromantic spells. If the Miracle targets a foe with the Undead and Construct Creature Traits, it will be destroyed."));
            output.Add(new Prayer(parent, "Portal’s Threshold", "Touch", "AoE", "Special", "You draw a line up to 8 yards long on the ground while incanting a dirge to Morr. Upon enacting the Miracle, an indistinct, shadowy portal seems to manifest to the hoarse croaking of ravens. Creatures with the Undead Creature Trait must pass a Challenging (+0) Willpower Test to cross the line. Creatures with both Undead and Construct simply cannot cross the line. The Miracle remains in effect until dawn."));
            // After the bonus is substituted, this duration keeps its trailing " Hours (Special)",
            // for example "3 Hours (Special)".
            output.Add(new Prayer(parent, "Stay Morr’s Hand", "You", "1", "Fellowship Bonus Hours (Special)", "You touch the eyes of someone close to death and request Morr guide the soul within, but not take it. The target must have 0 Wounds and be willing. For the duration of the Miracle, the target gains the Unconscious Condition and will not deteriorate until the Miracle ends, staving off disease, ignoring critical wounds and poisons, and similar. This miracle comes to an end should appropriate healing be provided, or should you perform the last rights. If you do this, which takes about a minute, the target’s soul will pass through Morr’s portal upon death, and the resulting corpse may never be targeted by Necromancy."));
            return output;
        }

        /// <summary>
        /// Myrmidia's list includes the three entries whose Target is "Intelligence Bonus allies".
        /// </summary>
        private static List<Prayer> GetAllMyrmidiaPrayersLocal(Character parent)
        {
            List<Prayer> output = new List<Prayer>();
            output.Add(new Prayer(parent, "Blazing Sun", "You", "AoE", "Instant", "You call on Myrmidia to scour the battlefield of dishonourable foes, and a blinding flash of golden light bursts forth. All non-Myrmidians looking in your direction receive 1 Blinded Condition. For every +2 SL, they receive +1 Blinded Condition."));
            output.Add(new Prayer(parent, "Eagle’s Eye", "Fellowship yards", "You", "Fellowship Bonus Rounds", "You call on Myrmidia to send a Divine Servant to grant you knowledge of your enemies. A spectral Eagle manifests, soaring into the sky above. The eagle looks like and has the capabilities of a normal eagle, but cannot physically affect the world, or be harmed in any way. While the Miracle is in effect, you can see through the eagle’s eyes and control its flight, surveying the battlefield and spying upon your enemies. Your vision is acute, but you do not have access to any of your own sense-enhancing Talents such as Night Vision. While looking through the eagle’s eyes, you cannot see through your own eyes, leaving you potentially vulnerable."));
            // This Target becomes a count such as "3 allies" when Intelligence is among the
            // processed names. Range and Duration come from Fellowship instead.
            output.Add(new Prayer(parent, "Fury’s Call", "Fellowship yards", "Intelligence Bonus allies", "Fellowship Bonus Rounds", "Your passionate prayers instil your allies with a furious disdain for their foes. All allies affected receive the Hatred Psychology towards any engaging them in combat."));
            output.Add(new Prayer(parent, "Inspiring", "Fellowship yards", "Intelligence Bonus allies", "Fellowship Bonus Rounds", "Your rousing prayers inspire discipline and coordination within the ranks. Affected targets gain the +1 Drilled Talent."));
            output.Add(new Prayer(parent, "Shield of Myrmidia", "Fellowship yards", "Intelligence Bonus allies", "Fellowship Bonus Rounds", "Your stalwart prayers incite Myrmidia to shield your allies in glittering, gossamer strands of light, warding enemy blows. All those affected gain +1 AP on all locations."));
            output.Add(new Prayer(parent, "Spear of Myrmidia", "You", "You", "Fellowship Bonus Rounds", "If wielding a spear, it gains the Impact Quality, and counts as Magical."));
            return output;
        }

        /// <summary>
        /// Ranald's miracles mostly scale with Fellowship; one entry uses Agility instead.
        /// </summary>
        private static List<Prayer> GetAllRanaldPrayersLocal(Character parent)
        {
            List<Prayer> output = new List<Prayer>();
            output.Add(new Prayer(parent, "An Invitation", "1 yard", "1", "Instant", "You spin one of Ranald’s riddles concerning portals, and whether they exist if closed. A door, window, or hatch you target has one method of securing it undone — a lock unlocks, a latch unlatches, a rope unties. For every +2 SL you may target another method of securing the door, window, or hatch."));
            output.Add(new Prayer(parent, "Cat’s Eyes", "Fellowship yards", "You", "Fellowship Bonus Rounds", "Does anything exist that cannot be seen? You riddle with Ranald, who sends a Divine Servant in the form of a cat as an answer. The cat looks like and has the capabilities of a normal cat, but cannot be harmed in any way. While the Miracle is in effect, you perceive everything the cat perceives — sight, sound, touch — and control its movement. Your senses are as sharp as a cat’s, but you do not have access to any of your own sense-enhancing Talents such as Night Vision. While the Miracle is in effect, you cannot perceive anything through your own senses, leaving you vulnerable."));
            // The duration "Agility Bonus Rounds" is the only Ranald entry driven by Agility
            // rather than Fellowship.
            output.Add(new Prayer(parent, "Ranald’s Grace", "Touch", "1", "Agility Bonus Rounds", "You call on Ranald to let your target negotiate the riddles of reality. Your target gains +10 Agility, +10 Stealth, and +1 Catfall Talent for the duration of the Miracle."));
            // The description embeds \n and \t escapes to lay out its bullet options, so the
            // stored string contains real newline and tab characters.
            output.Add(new Prayer(parent, "Rich Man, Poor Man, Beggar Man, Thief", "1 yard", "1", "Fellowship Bonus Minutes", "You smile at Ranald as you cheekily ask others what, exactly, is wealth? For each target affected, choose one option:\n\t• the target’s purse appears empty\n\t• the target’s purse appears full\n\t• the target’s attire appears cheap and unremarkable\n\t• the target’s attire appears rich and finely crafted\n\t• a single valuable item is impossible to perceive\nFor every +2 SL you may select an additional effect for one of your targets."));
            output.Add(new Prayer(parent, "Stay Lucky", "You", "You", "Special", "Crossing your fingers, you pose Ranald’s enigma and ask what, exactly, is luck? Gain +1 Fortune point. For every +2 SL you may gain an extra +1 Fortune point, which may take you beyond your normal maximum. You may not invoke this Miracle again until you reach 0 Fortune points."));
            output.Add(new Prayer(parent, "You Ain’t Seen Me, Right?", "Fellowship yards", "1", "Fellowship Bonus Rounds", "You spin a complex conundrum concerning the reality of that which is unperceived. Targets affected by this Miracle may pass unnoticed and remarked, providing they do nothing to draw attention to themselves, such as touching, attacking, calling out to someone, casting a spell, or making a loud noise. You may only invoke this Miracle if no-one is looking directly at you."));
            return output;
        }

        /// <summary>
        /// Rhya's list mixes You, Touch and Fellowship ranges. Some durations are the literal
        /// "Special" or "1 Round".
        /// </summary>
        private static List<Prayer> GetAllRhyaPrayersLocal(Character parent)
        {
            List<Prayer> output = new List<Prayer>();
            output.Add(new Prayer(parent, "Rhya’s Children", "You", "AoE", "Fellowship Bonus Rounds", "Laying hands on the earth, you chant a prayer to Rhya appealing for her aid in understanding her Realm. This Miracle may only be invoked outdoors, outside settlements. You sense the presence and passing of all sentient creatures within Fellowship yards. Each +2 SL extents the area of effect by +Fellowship yards."));
            output.Add(new Prayer(parent, "Rhya’s Harvest", "Touch", "You", "1 Round", "You chant to Rhya, and life springs forth. Edible fruit, vegetables, and fungi grow at the point where you touch. For each round in which the Miracle is in effect, you cause enough food to feed 1 person to grow. The type of food depends on your location: in a cavern you may grow mushrooms, while outdoors you may cause many different fruits and vegetables to spring forth."));
            output.Add(new Prayer(parent, "Rhya’s Shelter", "You", "You", "Special", "You sing one of Rhya’s hymns concerning shelter and safety. You may only invoke this Miracle outdoors and outside settlements. You discover a perfect natural shelter. Some combination of earth, and trees has formed a perfect location to camp for the night. The spot is protected from all naturally occurring wind and rain, and lasts as long as you remain camped there. The shelter is large enough for 1 person. For every +2 SL it fits another individual. When you break camp, the shelter cannot be rediscovered, as though it only existed through your goddess’s will."));
            // The Target "Fellowship Bonus allies" processes to a count, for example "2 allies"
            // for a bonus of 2.
            output.Add(new Prayer(parent, "Rhya’s Succour", "Fellowship yards", "Fellowship Bonus allies", "Instant", "You chant Rhya’s song of revitalisation. All affected targets have 1 Condition removed. If this removes all suffered Conditions, the targets feel as refreshed as if they had just awoken from a good night’s sleep, and gain a bonus of +10 to any tests on their next Turn."));
            // Like the Ranald entry above, this description uses \n and \t escapes for its list of
            // choices.
            output.Add(new Prayer(parent, "Rhya’s Touch", "Touch", "1", "Special", "You lay hands upon an injured or diseased target as you sing your prayers. Choose one of the following effects:\n\t• Heal Fellowship Bonus wounds\n\t• Cure 1 naturally occurring disease\nFor every + 2 SL, you may choose another effect, and may choose the same effect repeatedly. This Miracle is slow, with the effects taking at least 10 minutes to manifest. If interrupted, the Miracle will need to be attempted again."));
            output.Add(new Prayer(parent, "Rhya’s Union", "Touch", "Special", "Fellowship Bonus Hours", "You bless and consecrate the union between two souls. While the Miracle is in effect, if biologically possible, the couple will conceive a child."));
            return output;
        }

        /// <summary>
        /// Every Shallya range is either Touch or "Fellowship yards".
        /// </summary>
        private static List<Prayer> GetAllShallyaPrayersLocal(Character parent)
        {
            List<Prayer> output = new List<Prayer>();
            output.Add(new Prayer(parent, "Anchorite’s Endurance", "Fellowship yards", "1", "Fellowship Bonus Rounds", "Your earnest prayers appeal to Shallya to grant the target the strength to endure. The target feels no pain, and suffers no penalties caused by Conditions."));
            output.Add(new Prayer(parent, "Balm to a Wounded Mind", "Touch", "1", "Fellowship Bonus Minutes", "You call on Shallya to calm the troubled mind of your targets. All Psychology traits are removed for the duration, and afterwards the targets enter deep and restful slumbers that last until next sunrise, assuming they are not disturbed. Unwilling targets may make a Challenging (+0) Cool Test to resist sleeping."));
            output.Add(new Prayer(parent, "Bitter Catharsis", "Touch", "1", "Instant", "In answer to your heartfelt prayers, Shallya draws a poison or disease into you and purges it, completely removing it from your target’s system. For every +2 SL you may purge another disease or poison. For each poison removed or disease cured in this manner, you suffer Wounds equal to 1d10 – your Fellowship Bonus, not modified for Toughness Bonus or Armour Points."));
            output.Add(new Prayer(parent, "Martyr", "Fellowship yards", "1", "Fellowship Bonus Rounds", "You intone prayers concerning Shallya’s need to take on the world’s pain. Any Damage taken by your targets are instead suffered by you. If you suffer any Damage because of this Miracle, your Toughness Bonus is doubled for the purposes of calculating the Wounds suffered from that Damage."));
            // The Duration "Special" holds no characteristic name, so it is shown as given.
            output.Add(new Prayer(parent, "Shallya’s Tears", "Touch", "1", "Special", "You passionately appeal to Shallya to spare a poor, wounded soul as tears flow freely down your cheeks. You pray for 10 – your Fellowship Bonus Rounds, at which point you heal the target of 1 Critical Wound. For every +2 SL you may heal another Critical Wound. If your prayer is interrupted, the target receives no benefit. This Miracle cannot reattach amputated body parts."));
            output.Add(new Prayer(parent, "Unblemished Innocence", "Touch", "1", "Instant", "Laying hands on the afflicted, you beg Shallya to rid them of recently acquired corruption. The target loses 1 Corruption point, and can lose another per +2 SL scored. However, the Chaos Gods do not like to be so directly opposed. Should an attempt to invoke the Miracle Fumble, you and the target both gain 1d10 Corruption points on top of any other effects. This Miracle must be enacted within an hour of the target gaining a Corruption point."));
            return output;
        }

        /// <summary>
        /// Sigmar's list pairs literal AoE targets with Fellowship-based durations.
        /// </summary>
        private static List<Prayer> GetAllSigmarPrayersLocal(Character parent)
        {
            List<Prayer> output = new List<Prayer>();
            output.Add(new Prayer(parent, "Beacon of Righteous Virtue", "You", "AoE", "Fellowship Bonus Rounds", "As you bellow prayers in Sigmar’s name, you become infused with holy fire of righteousness. All allies with Line of Sight to you instantaneously remove all Broken Conditions, and gain the Fearless Talent while the Miracle is in effect and they remain in your Line of Sight. Any Greenskins with Line of Sight to you are subject to Fear 1."));
            output.Add(new Prayer(parent, "Heed Not the Witch", "You", "AoE", "Fellowship Bonus Rounds", "You call on Sigmar to protect those close to you from the fell influence of Chaos. Any spells that target anyone or anywhere within Fellowship Bonus yards suffer a penalty of –20 to Language (Magick) Tests, in addition to any other penalties. For every +2 SL, you may increase the area of effect by your Fellowship Bonus in yards."));
            output.Add(new Prayer(parent, "Sigmar’s Fiery Hammer", "You", "You", "Fellowship Bonus Rounds", "You chant benedictions of Sigmar’s might. If wielding a warhammer, it counts as Magical, deals +Fellowship Bonus Damage, and any target struck receives the Ablaze and Prone Conditions."));
            output.Add(new Prayer(parent, "Soulfire", "You", "AoE", "Instant", "You call the power of Sigmar to smite the enemies of the Empire. A holy fire explodes from your body blasting outwards for Fellowship Bonus yards. All targets within range take 1d10 Wounds ignoring Toughness Bonus and APs. Targets with the Undead and Daemon Creature Traits also gain the Ablaze Condition. For every +2 SL, you may increase the area of effect by +Fellowship Bonus yards, or cause an extra +2 Damage to any Greenskins, Undead, or servants of the Ruinous Powers affected."));
            // This entry combines a Fellowship range, which processes to the full value in yards,
            // with a literal AoE target and an Instant duration.
            output.Add(new Prayer(parent, "Twin-tailed Comet", "Fellowship yards", "AoE", "Instant", "You invoke litanies to Sigmar, calling on him to smite his foes. A twin-tailed comet, blazing a trail of fire in its wake, plummets from the heavens to strike a point within Line of Sight and range. Everything within Fellowship Bonus yards of the point of impact suffers 1d10 + SL Damage, ignoring Toughness Bonus and Armour Points, and gains the Ablaze condition. The target location must be outdoors, and may only target those Sigmar would deem an enemy."));
            output.Add(new Prayer(parent, "Vanquish the Unrighteous", "Fellowship yards", "Fellowship Bonus allies", "Fellowship Bonus Rounds", "Your prayers instil your chosen allies with a furious disdain for the enemies of Sigmar. All allies affected receive the Hatred Psychology towards Greenskins, Undead, and any associated with Chaos."));
            return output;
        }

        /// <summary>
        /// Taal's durations are counted in Fellowship Bonus Hours or Rounds, apart from the Instant
        /// Tanglefoot.
        /// </summary>
        private static List<Prayer> GetAllTaalPrayersLocal(Character parent)
        {
            List<Prayer> output = new List<Prayer>();
            output.Add(new Prayer(parent, "Animal Instincts", "Touch", "1", "Fellowship Bonus Hours", "You intone chants describing Taal’s extraordinary senses, and calling upon him for aid. While the Miracle is in effect, you gain +1 Acute Sense (choose one) Talent and, if you rest, you will automatically awaken should any threats come within Initiative yards."));
            output.Add(new Prayer(parent, "King of the Wild", "Fellowship yards", "1", "Fellowship Bonus Rounds", "You chant a low prayer, and Taal answers with a wild animal appropriate for the surrounding area, which will act according to your wishes for the duration of the Miracle. See The Beasts of the Reikland on page 314 for sample animals that may be summoned."));
            output.Add(new Prayer(parent, "Leaping Stag", "You", "You", "Fellowship Bonus Rounds", "You chant to Father Taal, and he grants you his favour, imbuing you with speed and agility. You gain +1 Movement and +1 Strong Legs Talent. Further, you automatically pass all Athletics Tests to jump with at least +0 SL; should you score lower, increase the SL to 0."));
            output.Add(new Prayer(parent, "Lord of the Hunt", "You", "You", "Fellowship Bonus Hours", "You call on Taal to guide you in the hunt for your quarry, which must be an animal you have seen, or an individual you know (as limited by the GM). While the Miracle is in effect, you cannot lose your quarry’s trail save by supernatural means. Should your quarry enter a settlement, the trail ends there. You also receive +10 bonus to all Tests regarding your quarry while under the influence of the Miracle."));
            // The "Strength Bonus+3" and "Strength Bonus+4" figures sit in the description, so
            // they are never replaced by numbers.
            output.Add(new Prayer(parent, "Tooth and Claw", "You", "You", "Fellowship Bonus Rounds", "You call on Taal to grant you the ferocious might of his kingdom. Gain the Bite (Strength Bonus+3) and Weapon (Strength Bonus+4) Creature Traits. These attacks are Magical."));
            output.Add(new Prayer(parent, "Tanglefoot", "Fellowship yards", "AoE", "Instant", "You call on Taal, chanting prayers to protect his wild places. Roots, vines, and creepers wrap themselves around your foes. All targets within Fellowship Bonus yards of the target point gain an Entangled Condition. For every +2 SL you may increase the area of effect by your Fellowship Bonus in yards, or inflict an extra Entangled Condition. Tanglefoot has a Strength equal to your Willpower for the purposes of breaking free."));
            return output;
        }

        /// <summary>
        /// Ulric's list uses Fellowship-based ranges and durations, plus one literal Special
        /// target.
        /// </summary>
        private static List<Prayer> GetAllUlricPrayersLocal(Character parent)
        {
            List<Prayer> output = new List<Prayer>();
            // The Fellowship Bonus Rounds duration is processed, but the "Fellowship yards"
            // mentioned in the description is not.
            output.Add(new Prayer(parent, "Hoarfrost’s Chill", "You", "AoE", "Fellowship Bonus Rounds", "You scream angry prayers, and cold Ulric answers. Your eyes gain a steely blue glint and the air around you grows unnaturally cold. You cause Fear (1) (see page 190) in all enemies, and all within your Fellowship yards range lose –1 Advantage at the start of each Round, as they are chilled to the bone."));
            output.Add(new Prayer(parent, "Howl of the Wolf", "Fellowship yards", "Special", "Fellowship Bonus Rounds", "You howl for Ulric’s aid, and he sends a minor Divine Servant in the form of a White Wolf. The wolf fights your enemies for the duration of the Miracle, before vanishing to Ulric’s Hunting Grounds with a spectral, blood-chilling howl. The White Wolves have the statistics of a Wolf (see page 317) with the Frenzy, Magical, and Size (Large) Creature Traits."));
            output.Add(new Prayer(parent, "Ulric’s Fury", "Fellowship yards", "1", "Fellowship Bonus Rounds", "You chant furious prayers, and Ulric’s ferocity spreads. Targets gain the Frenzy psychology."));
            output.Add(new Prayer(parent, "Pelt of the Winter Wolf", "Touch", "1", "Fellowship Bonus Hours", "Your bellowed prayers bring Ulric’s attention, allowing your targets to survive the bite of his realm. While targets still feel the pain and discomfort caused by cold and wintry weather, they suffer no mechanical penalties."));
            output.Add(new Prayer(parent, "The Snow King’s Judgement", "Fellowship yards", "1", "Instant", "You call on Ulric to make manifest his disdain for the weak, the cowardly and the deceitful. The target suffers 1d10 wounds ignoring Toughness Bonus and Armour Points. If the GM rules that the target is neither weak, cowardly, or deceitful, you suffer the effects instead."));
            output.Add(new Prayer(parent, "Winter’s Bite", "You", "You", "Fellowship Bonus Rounds", "You roar prayers concerning Blitzbeil, Ulric’s ever-thirsty axe. If wielding an axe, it counts as Magical, causes an additional + SL Damage, and any living targets struck must make a Challenging (+0) Endurance Test or gain a Stunned Condition. Further, struck targets lose any Bleeding Conditions as their blood freezes; similarly, attacks from your axe cannot cause any Bleeding Conditions."));
            return output;
        }

        /// <summary>
        /// Verena's list includes a Fellowship Bonus range, unlike the full-value Fellowship ranges
        /// elsewhere in the list.
        /// </summary>
        private static List<Prayer> GetAllVerenaPrayersLocal(Character parent)
        {
            List<Prayer> output = new List<Prayer>();
            output.Add(new Prayer(parent, "As Verena Is My Witness", "You", "You", "Fellowship Bonus Rounds", "By calling Verena as your witness, the truth of your words shines out for all to see. For the duration of the Miracle, providing you speak only the truth, all listeners will believe you speak truly. This does not necessarily mean they will agree with your conclusions, of course."));
            output.Add(new Prayer(parent, "Blind Justice", "You", "You", "Fellowship Bonus Rounds", "You articulate prayers concerning Verena’s acute perceptions, able pierce through to the truth of all things. You may make a Simple Challenging (+0) Perception Test to see through spells and Miracles of involving illusion or misdirection. You may also make a Average (+20) Intuition Test to tell whether a character speaking to you is lying. Note: this will only tell you if the character believes they speak the truth, it will not alert you if they are mistaken."));
            output.Add(new Prayer(parent, "Shackles of Truth", "Fellowship yards", "1", "Fellowship Bonus Rounds", "Your appeal to Verena, requesting her judgement concerning a suspected criminal. If your target committed a crime and claims they did not, while affected by this miracle they gain an Entangled Condition that cannot be removed for the duration. If you have falsely accused the target, Verena is displeased with your lack of wisdom: you gain +1 Sin point and must immediately roll on The Wrath of the Gods table."));
            output.Add(new Prayer(parent, "Sword of Justice", "You", "You", "Fellowship Bonus Rounds", "You pray to Verena to guide your blade to strike down the unjust. If wielding a sword, it ignores APs, and counts as Magical. Further, if struck opponents are criminals (as determined by the GM), they must make an Average (+20) Endurance or suffer an Unconscious Condition that lasts for at least Fellowship Bonus Rounds. If any crime is perpetrated on the unconscious opponents, you suffer +1 Sin point per crime."));
            // This Range is "Fellowship Bonus yards", so it processes to the bonus, such as "3
            // yards". The other Fellowship range in this list, "Fellowship yards", processes to
            // the full value.
            output.Add(new Prayer(parent, "Truth Will Out", "Fellowship Bonus yards", "1", "Instant", "You intone prayers of Verena’s ability to find any truth. You may ask the targets a single question. It will be immediately answered truthfully and fully. If desired, targets may attempt to resist, by contesting your SL with a Average (+20) Cool Test. If successful, they may stubbornly refuse to answer. If they achieve +2 SL they may withhold minor information. +4 SL allows them to withhold significant information while +6 SL allows them to lie outright. You will know if they resist successfully, though you will lack specific knowledge about their deceit, or proof of their dishonesty."));
            output.Add(new Prayer(parent, "Wisdom of the Owl", "You", "You", "Fellowship Bonus Rounds", "You call on Verena to instil you with her wisdom and knowledge. You gain a bonus of +20 on all Intelligence Tests while this Miracle is in effect. Further, your pupils dilate widely, and your gaze becomes piercing and unsettling: gain +1 Menacing and Acute Sense (Sight) Talent."));
            return output;
        }

        /// <summary>
        /// Charges XP and adds the prayer only when CanAddToCharacter holds. Otherwise it returns
        /// without any change or signal, so a caller that needs to know must check
        /// CanAddToCharacter itself.
        /// </summary>
        public void AddToCharacter()
        {
            if (this.CanAddToCharacter)
            {
                // XP is spent before ForceAddToCharacter grows ManifestedPrayers. In the reverse
                // order, CostToAddToCharacter would read the larger count and charge 100 more:
                // with two prayers already manifested, 300 instead of 200.
                this.Parent.SpendXP(this.CostToAddToCharacter);
                this.ForceAddToCharacter();
            }
        }

        /// <summary>
        /// Skips every eligibility and XP check, so it adds the prayer even when it is
        /// unaffordable, unavailable or a duplicate. AddToCharacter calls it only after charging.
        /// </summary>
        public void ForceAddToCharacter()
        {
            // Passes the parent's Id and this instance to FirebaseHandler.AddManifestedPrayers
            // before the local list changes. If that call throws, the in-memory list stays without
            // the prayer.
            FirebaseHandler.AddManifestedPrayers(this.Parent?.Id, this);
            // Adds this very instance, so later edits to it show through ManifestedPrayers. The
            // larger count also raises the next CostToAddToCharacter by 100.
            this.Parent.ManifestedPrayers.Add(this);
        }
    }
}
