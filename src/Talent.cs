/*
 * Models a character's talents: catalog entries bought with XP, raised level by level, and pushing
 * rule effects onto an owning Character. GetAllTalentsLocal builds the full catalog,
 * TalentDictonary indexes it once by base name and specialisation, and Lookup hands out JSON-made
 * copies of those entries. A caller attaches each copy with AddParent (or Lookup does it) before
 * calling AddToCharacter, Advance or their Force variants. A purchase first registers the talent's
 * general and test effects on the Character, then UpdateTestEffects rewrites the number in each
 * test effect to the current level and resubmits the repeating effects. The static index, the
 * regex and the static random-talent table are filled during class initialisation and depend on
 * one another's initialisation order.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

namespace WFRP_Character_Sheet
{
    /// <summary>
    /// A talent is either a detached catalog template or copy (Parent null) or one attached to a
    /// character. Most members that price, check or apply effects dereference Parent, so they work
    /// only after AddParent or the constructor that takes a parent.
    /// </summary>
    public class Talent : IAddable, ICharacterElement, IRemovable, IAdvanceable
    {
        /// <summary>
        /// Serialised backing store for Source. Source itself is JsonIgnore, so deserialising
        /// (including Copy) writes this field directly and never runs Source's setter, which means
        /// restoring a talent never reaches the UpdateTalentField call in that setter.
        /// </summary>
        [JsonProperty]
        private string _Source;
        /// <summary>
        /// Excluded from JSON, so every copy made by Copy, RandomTalents or RandomTalent comes back
        /// with Parent null and must be reattached through AddParent before any parent-dependent
        /// member is used.
        /// </summary>
        [JsonIgnore]
        public Character Parent { get; set; }
        /// <summary>
        /// Level counter: the number of times the talent has been taken. The full constructor
        /// creates it at 0, the add and advance methods raise it through UnmodifiedValue,
        /// CanAdvance compares its Value with Max, and CostToAdvance uses it in arithmetic. It is
        /// serialised, so copies keep their level, and AddParent keeps its Parent in step with the
        /// talent's.
        /// </summary>
        public Property<int> TimesTaken;
        /// <summary>
        /// Cache behind TalentDictonary. The outer key is the lower-cased base name and the inner
        /// key the lower-cased specialisation, or "" when the name has no parentheses. It has no
        /// initialiser, so it starts null and is filled on first access.
        /// </summary>
        [JsonIgnore]
        static Dictionary<string, Dictionary<string, Talent>> _TalentDictonary;

        /// <summary>
        /// Attaches a detached talent to a character by setting both this talent's Parent and the
        /// Parent of its TimesTaken counter, so the two never point at different characters.
        /// TimesTaken must already be non-null, which holds for talents built by the full
        /// constructor or copied from one through JSON.
        /// </summary>
        public void AddParent(Character parent)
        {
            Parent = parent;
            TimesTaken.Parent = parent;
        }
        /// <summary>
        /// Display name and lookup key. Specialised talents use the "Base(Spec)" form, e.g. "Acute
        /// Sense(Sight)". TalentDictonary splits on the first '(', and UpdateTestEffects finds
        /// effects whose Source is Name + " Test", so renaming a catalog talent also requires
        /// renaming the Source of its test effects.
        /// </summary>
        public string Name { get; init; }

        /// <summary>
        /// Numeric cap on TimesTaken, resolved from MaxText on every read. It is JsonIgnore because
        /// JSON serialisation evaluates public getters, and for bonus-based caps that evaluation
        /// would read Parent, which is null on catalog templates and fresh copies.
        /// </summary>
        [JsonIgnore]
        public int Max
        {
            get
            {
                int ret;
                // Plain numbers are taken as they stand: MaxText "2" (Ambidextrous) gives a cap of
                // 2, "1" allows a single purchase and "4" (Sniper) allows four.
                if (Int32.TryParse(MaxText, out ret))
                    return ret;
                switch (MaxText)
                {
                    // "Infinity" and "None" both mean no practical cap, Int32.MaxValue. They
                    // differ only in CostToAdvance, where the exact text "Infinity" gets the flat
                    // 100 XP price and "None" keeps the rising price.
                    case "Infinity":
                        return Int32.MaxValue;
                    case "None":
                        return Int32.MaxValue;
                    // Characteristic-bonus caps ask the parent for the bonus of the matching
                    // abbreviation, so the cap moves as the character improves. For example, with
                    // a Weapon Skill Bonus of 4 a talent capped by "Weapon Skill Bonus" can be
                    // taken 4 times. These cases require Parent to be set.
                    case "Weapon Skill Bonus":
                        return Parent.GetCharacteristicBonus("WS");
                    case "Ballistic Skill Bonus":
                        return Parent.GetCharacteristicBonus("BS");
                    case "Strength Bonus":
                        return Parent.GetCharacteristicBonus("S");
                    case "Toughness Bonus":
                        return Parent.GetCharacteristicBonus("T");
                    case "Initiative Bonus":
                        return Parent.GetCharacteristicBonus("I");
                    case "Agility Bonus":
                        return Parent.GetCharacteristicBonus("Ag");
                    case "Dexterity Bonus":
                        return Parent.GetCharacteristicBonus("Dex");
                    case "Intelligence Bonus":
                        return Parent.GetCharacteristicBonus("Int");
                    case "Willpower Bonus":
                        return Parent.GetCharacteristicBonus("WP");
                    case "Fellowship Bonus":
                        return Parent.GetCharacteristicBonus("Fel");
                    // Any other MaxText throws. Every catalog entry's MaxText must therefore be a
                    // number, "Infinity", "None" or one of the bonus names above. The throw
                    // happens only when Max is read, for example from CanAdvance, not when the
                    // talent is built.
                    default:
                        throw new Exception("Could not parse talent max: " + MaxText);
                }
            }
        }

        /// <summary>
        /// Display text for the cap that also works on detached talents. With no parent it returns
        /// the raw MaxText (e.g. "Initiative Bonus") instead of evaluating Max, which would need
        /// Parent for bonus caps; with a parent it shows the resolved number.
        /// </summary>
        [JsonIgnore]
        public string MaxDisplay
        {
            get
            {
                if (Parent == null) return MaxText;
                else
                    return Max.ToString();
            }
        }

        /// <summary>
        /// Cap rule exactly as written in the catalog; Max, MaxDisplay and CostToAdvance each
        /// interpret it.
        /// </summary>
        public string MaxText { get; init; }

        /// <summary>
        /// Free text naming the tests the talent helps with, empty for talents with no test. It is
        /// only stored and serialised here; test effects carry their targets separately.
        /// </summary>
        public string Test { get; init; }

        public string Description { get; init; }

        /// <summary>
        /// Where the talent came from, compared by AddToCharacter and ForceAddToCharacter with
        /// Parent.Career.MainName to decide whether to mark the talent as picked from the career.
        /// </summary>
        [JsonIgnore]
        public string Source
        {
            get => _Source;
            set
            {
                // The old value is kept so the setter can tell a real change from a repeated
                // assignment.
                string old = _Source;
                _Source = value;
                // Reports only real changes on attached talents. Assigning the same value, or any
                // value while Parent is null, just updates the field. Lookup sets Source before
                // AddParent, so its assignment takes this silent path.
                if (old != value && Parent != null)
                {
                    // The new value is passed with a JSON fragment naming the _Source field and
                    // holding a <FirebaseReplace> token, together with the parent's Id and this
                    // talent.
                    FirebaseHandler.UpdateTalentField(Parent.Id, this, "{\"_Source\":<FirebaseReplace>}", value);
                }
            }
        }

        /// <summary>
        /// Effects applied once, when the talent is first added by AddToCharacter or
        /// ForceAddToCharacter: starting-characteristic bonuses, extra skills, spell or prayer
        /// lists and similar. Private but JsonProperty, so copies keep them; init-only, so they are
        /// fixed after construction.
        /// </summary>
        [JsonProperty]
        Effects Effects { get; init; }

        /// <summary>
        /// Test effects are added once on first purchase and afterwards edited in place by
        /// UpdateTestEffects. Each has Source Name + " Test" and a modifier string such as "+0 SL
        /// on success\n", whose number is rewritten to the current level.
        /// </summary>
        [JsonProperty]
        Effects TestEffects { get; init; }

        /// <summary>
        /// Repeating effects are passed to Parent.AddEffectRange on every UpdateTestEffects call:
        /// once on first purchase and again on each advance. Examples are Accurate Shot's +1
        /// "Ranged Damage" and Luck's +1 "MaxFortuneModifier".
        /// </summary>
        [JsonProperty]
        Effects RepeatingEffects { get; init; }

        /// <summary>
        /// Parameterless constructor used by JSON deserialisation in Copy, RandomTalents and
        /// RandomTalent. It leaves TimesTaken and the effect groups null until the JSON fills them.
        /// </summary>
        public Talent() { }

        /// <summary>
        /// Builds a catalog entry. The order is parent, name, test text, cap text, description,
        /// then the general, test and repeating effect groups, then source. GetAllTalentsLocal
        /// passes all of them by position, so reordering these parameters would silently shuffle
        /// every catalog entry.
        /// </summary>
        public Talent(Character parent, string Name, string Test, string MaxText, string Description, Effects GeneralEffects, Effects TestEffects, Effects RepeatingEffects, string source = "")
        {
            Parent = parent;
            this.Name = Name;
            this.Test = Test;
            this.MaxText = MaxText;
            this.Description = Description;
            // The counter is named after the talent plus " TimesTaken", tied to the same parent,
            // and starts at 0, so a freshly built talent costs 100 XP to add.
            this.TimesTaken = new Property<int>(Name + " TimesTaken", parent, 0);
            this.Effects = GeneralEffects;
            this.TestEffects = TestEffects;
            this.RepeatingEffects = RepeatingEffects;
            // Source is assigned last and through the property, after Parent. With a non-null
            // parent the first assignment always differs from the null backing field, even for the
            // default "", so it goes through the setter's reporting branch. With a null parent, as
            // in the catalog build, nothing is reported.
            this.Source = source;
        }

        /// <summary>
        /// XP price of the next level, also used as the price of the first purchase. It scales with
        /// level: (TimesTaken + 1) × 100, so a talent taken twice costs 300 for its third level.
        /// JsonIgnore keeps serialisation from evaluating it.
        /// </summary>
        [JsonIgnore]
        public int CostToAdvance
        {
            get
            {
                // Only the exact text "Infinity" gets the flat price, which applies to the Chaos
                // Magic entries. "None" caps (Criminal, Magnum Opus, Wealthy) still pay 100, 200,
                // 300 and so on.
                if (MaxText == "Infinity") return 100;
                else return (TimesTaken + 1) * 100;
            }
        }

        /// <summary>
        /// Whether the next level may be bought. It needs an attached parent, the talent available
        /// in the parent's career, enough current XP for CostToAdvance, and a level below Max.
        /// JsonIgnore for the same reason as Max.
        /// </summary>
        [JsonIgnore]
        public bool CanAdvance
        {
            get
            {
                if (Parent == null) return false;
                // && evaluates left to right and stops at the first false. Max, the only part that
                // can throw on an unknown MaxText, is therefore read only when the career and XP
                // checks already pass.
                return Parent.Career.TalentIsAvailable(Name) &&
                    Parent.XpCurrent >= CostToAdvance &&
                    TimesTaken.Value < Max;
            }
        }

        /// <summary>
        /// Paid advance. When CanAdvance is false it returns without any change; otherwise it
        /// charges CostToAdvance and raises the level.
        /// </summary>
        public void Advance()
        {
            if (!CanAdvance) return;
            // XP is charged before ForceAdvance increments TimesTaken, so the price is that of the
            // level being bought. With the lines swapped, buying level 2 would cost 300 instead of
            // 200.
            Parent.SpendXP(CostToAdvance);
            ForceAdvance();
        }

        /// <summary>
        /// Unchecked advance: raises the level with no availability, XP or cap check and spends no
        /// XP. It dereferences Parent for the update call and for the effects, so the talent must
        /// be attached.
        /// </summary>
        public void ForceAdvance()
        {
            // Every method here that changes the level writes UnmodifiedValue, while CanAdvance
            // compares Value with Max.
            TimesTaken.UnmodifiedValue ++ ;
            // The updated counter is passed with a JSON fragment naming the TimesTaken field,
            // keyed by the parent's Id.
            FirebaseHandler.UpdateTalentField(Parent.Id, this, "{\"TimesTaken\":<FirebaseReplace>}", TimesTaken);
            // Effects are refreshed after the increment so the rewritten number in each test
            // effect reflects the new level.
            UpdateTestEffects();
        }

        /// <summary>
        /// Brings the parent's effects up to the current level. It resubmits RepeatingEffects, then
        /// rewrites the number in every effect whose Source is this talent's name plus " Test".
        /// Callers run it only after incrementing TimesTaken, so the number written is the new
        /// level.
        /// </summary>
        void UpdateTestEffects()
        {
            // Because this runs on first purchase and on each advance, RepeatingEffects reach
            // AddEffectRange once per level bought.
            Parent.AddEffectRange(RepeatingEffects);
            // The callback receives the effect collection and one effect. It edits matching
            // effects in place, bumps the collection's stateID for each edit, and returns true for
            // edited effects and false for all others.
            Parent.ModifyEffects((effects, e) =>
            {
                // Matching is by exact Source text, so only this talent's test effects are
                // touched. For Cardsharp both effects with Source "Cardsharp Test" are rewritten,
                // while its general effects with Source "Cardsharp" are left alone.
                if (e.Source == Name + " Test")
                {
                    // The modifier is cast to string, which holds for every test effect in the
                    // catalog. The text must contain a '+' followed later by a space; otherwise
                    // IndexOf returns -1 and Remove throws ArgumentOutOfRangeException.
                    string modifierString = (string)e.Modifier;
                    // Replaces the characters between the first '+' and the next space with the
                    // level. For "+0 SL on success\n" at TimesTaken 2: valueStart is 1, valueEnd
                    // is 2, Remove(1, 1) drops "0", and the insert gives "+2 SL on success\n". At
                    // level 3 "+2" becomes "+3": the number is replaced, not added to.
                    int valueStart = modifierString.IndexOf('+') + 1;
                    int valueEnd = modifierString.IndexOf(' ', valueStart);
                    modifierString = modifierString.Remove(valueStart, valueEnd - valueStart);
                    // The inserted text comes from formatting TimesTaken through string
                    // interpolation.
                    modifierString = modifierString.Insert(valueStart, $"{TimesTaken}");
                    e.Modifier = modifierString;
                    // stateID rises once for each rewritten effect, so a talent with two test
                    // effects raises it by two per call.
                    effects.stateID++;
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Adding is allowed only when an advance would be allowed and the parent does not already
        /// own a talent with this name. An owned talent has to be raised through Advance instead.
        /// </summary>
        [JsonIgnore]
        public bool CanAddToCharacter
        {
            get
            {
                if (Parent == null) return false;
                return CanAdvance && !Parent.HasTalent(Name);
            }
        }

        /// <summary>
        /// The first purchase is priced like an advance, so a fresh talent with TimesTaken 0 costs
        /// 100 XP.
        /// </summary>
        [JsonIgnore]
        public int CostToAddToCharacter => CostToAdvance;

        /// <summary>
        /// Paid first purchase. Unless CanAddToCharacter is false, it records a career pick when
        /// applicable, adds this instance to the parent's list, charges XP, sets the level to 1,
        /// registers test and general effects, passes the talent to FirebaseHandler.AddTalent and
        /// finally applies the level-based updates.
        /// </summary>
        public void AddToCharacter()
        {
            if (!CanAddToCharacter) return;
            // When the talent's Source equals the current career's MainName, the career is told
            // this talent was picked. The null check lets characters without a career skip this
            // step.
            if (Parent.Career != null && Source == Parent.Career.MainName)
                Parent.Career.PickTalent(Name);
            Parent.Talents.Add(this);
            // Charged before the increment on the next line, so the price is computed at
            // TimesTaken 0, i.e. 100 XP.
            Parent.SpendXP(CostToAddToCharacter);
            TimesTaken.UnmodifiedValue += 1;
            // Test effects must be registered before UpdateTestEffects runs, so that its rewrite
            // finds them and turns their "+0" into "+1".
            Parent.AddEffectRange(TestEffects);
            Parent.AddEffectRange(this.Effects);
            // The talent is passed on after its level has reached 1.
            FirebaseHandler.AddTalent(Parent.Id, this);
            UpdateTestEffects();
        }

        /// <summary>
        /// Unchecked first purchase: no XP is charged and CanAddToCharacter is not consulted. If
        /// the parent already owns a talent with this name, the owned instance is advanced and this
        /// object is not added, so repeated force-adds raise one talent's level instead of listing
        /// it twice.
        /// </summary>
        public void ForceAddToCharacter()
        {
            if (Parent.HasTalent(Name))
            {
                Parent.GetTalent(Name).ForceAdvance();
                return;
            }
            // Same career-pick rule as in AddToCharacter.
            if (Parent.Career != null && Source == Parent.Career.MainName)
                Parent.Career.PickTalent(Name);
            Parent.Talents.Add(this);
            TimesTaken.UnmodifiedValue += 1;
            // Here the talent is passed to AddTalent before its effects are registered; the level
            // is already 1 at that point.
            FirebaseHandler.AddTalent(Parent.Id, this);
            Parent.AddEffectRange(TestEffects);
            Parent.AddEffectRange(this.Effects);
            // Rewrites the freshly registered test effects to "+1" and submits the repeating
            // effects for the first level.
            UpdateTestEffects();
        }

        public void RemoveFromCharacter()
        {

        }

        /// <summary>
        /// Builds the whole talent catalog from scratch on every call. It adds one entry per fixed
        /// talent, plus generated entries for each arcane lore, chaos lore, trade, enemy group,
        /// god, lore and terrain. Every entry gets the given parent and source. TalentDictonary
        /// calls this with a null parent, and Lookup hands out copies of those templates.
        /// </summary>
        public static List<Talent> GetAllTalentsLocal(Character parent, string source = "")
        {
            List<Talent> talentList = new List<Talent>();
            // Accurate Shot is capped by Ballistic Skill Bonus, has no test, and carries a
            // repeating +1 "Ranged Damage" effect, which is submitted again with each level
            // bought.
            talentList.Add(new Talent(parent, "Accurate Shot", "", "Ballistic Skill Bonus", "You are an exceptional shot and know where to shoot an enemy in order to inflict maximum damage." +
                "You deal your Accurate Shot level in extra Damage with all ranged weapons.", new Effects(), new Effects(), new Effects() { new Effect(false, false, "Ranged Damage", 1, "Accurate Shot") }, source));
            // The five Acute Sense entries share cap and description and differ only by sense.
            // Each has one test effect with Source "<Name> Test" and a "+0 SL …" modifier for
            // UpdateTestEffects to rewrite. Lookup("Acute Sense(any)") returns all five.
            talentList.Add(new Talent(parent, "Acute Sense(Sight)", "Perception(Sight)", "Initiative Bonus", "One of your primary five senses is highly developed, allowing you to spot what others miss." +
                "You may take Perception Tests to detect normally imperceptible details with the associated sense, as dictated by the GM. " +
                "This could include: seeing an eagle beyond everyone else’s eyeshot, smelling an almost odourless poison, hearing the breath of an unmoving mouse within a wall, feeling a worn away letter in a carving, or tasting that two beers from the same brewer have been drawn from two different barrels.",
                new Effects(), new Effects() { new Effect(false, false, "Perception SpecialConditionsForBonusSL", "+0 SL if the check uses sight on success\n", "Acute Sense(Sight) Test") }, new Effects(), source));
            talentList.Add(new Talent(parent, "Acute Sense(Hearing)", "Perception(Hearing)", "Initiative Bonus", "One of your primary five senses is highly developed, allowing you to spot what others miss." +
                "You may take Perception Tests to detect normally imperceptible details with the associated sense, as dictated by the GM. " +
                "This could include: seeing an eagle beyond everyone else’s eyeshot, smelling an almost odourless poison, hearing the breath of an unmoving mouse within a wall, feeling a worn away letter in a carving, or tasting that two beers from the same brewer have been drawn from two different barrels.",
                new Effects(), new Effects() { new Effect(false, false, "Perception SpecialConditionsForBonusSL", "+0 SL if the check uses hearing on success\n", "Acute Sense(Hearing) Test") }, new Effects(), source));
            talentList.Add(new Talent(parent, "Acute Sense(Touch)", "Perception(Touch)", "Initiative Bonus", "One of your primary five senses is highly developed, allowing you to spot what others miss." +
                "You may take Perception Tests to detect normally imperceptible details with the associated sense, as dictated by the GM. " +
                "This could include: seeing an eagle beyond everyone else’s eyeshot, smelling an almost odourless poison, hearing the breath of an unmoving mouse within a wall, feeling a worn away letter in a carving, or tasting that two beers from the same brewer have been drawn from two different barrels.",
                new Effects(), new Effects() { new Effect(false, false, "Perception SpecialConditionsForBonusSL", "+0 SL if the check uses touch on success\n", "Acute Sense(Touch) Test") }, new Effects(), source));
            talentList.Add(new Talent(parent, "Acute Sense(Taste)", "Perception(Taste)", "Initiative Bonus", "One of your primary five senses is highly developed, allowing you to spot what others miss." +
                "You may take Perception Tests to detect normally imperceptible details with the associated sense, as dictated by the GM. " +
                "This could include: seeing an eagle beyond everyone else’s eyeshot, smelling an almost odourless poison, hearing the breath of an unmoving mouse within a wall, feeling a worn away letter in a carving, or tasting that two beers from the same brewer have been drawn from two different barrels.",
                new Effects(), new Effects() { new Effect(false, false, "Perception SpecialConditionsForBonusSL", "+0 SL if the check uses taste on success\n", "Acute Sense(Taste) Test") }, new Effects(), source));
            talentList.Add(new Talent(parent, "Acute Sense(Smell)", "Perception(Smell)", "Initiative Bonus", "One of your primary five senses is highly developed, allowing you to spot what others miss." +
                "You may take Perception Tests to detect normally imperceptible details with the associated sense, as dictated by the GM. " +
                "This could include: seeing an eagle beyond everyone else’s eyeshot, smelling an almost odourless poison, hearing the breath of an unmoving mouse within a wall, feeling a worn away letter in a carving, or tasting that two beers from the same brewer have been drawn from two different barrels.",
                new Effects(), new Effects() { new Effect(false, false, "Perception SpecialConditionsForBonusSL", "+0 SL if the check uses smell on success\n", "Acute Sense(Smell) Test") }, new Effects(), source));
            // Aethyric Attunement has both a general effect (Source "Aethyric Attunement", fixed
            // text, never rewritten) and a test effect (Source "Aethyric Attunement Test",
            // rewritten to the level), both aimed at the same Channeling key.
            talentList.Add(new Talent(parent, "Aethyric Attunement", "Channeling", "Initiative Bonus", "Your experience, talent or training lets you more safely manipulate the Winds of Magic." +
                "You do not suffer a Miscast if you roll a double on a successful Channel Test.", new Effects() { new Effect(false, false, "Channeling SpecialConditionsForBonusSL", "You do not suffer a Miscast if you roll a double on a successful Channel Test.", "Aethyric Attunement") },
                new Effects() { new Effect(false, false, "Channeling SpecialConditionsForBonusSL", "+0 SL on success\n", "Aethyric Attunement Test") }, new Effects(), source));
            // Alley Cat's target key uses the space-separated form "Stealth Urban", the same form
            // used in its Test text.
            talentList.Add(new Talent(parent, "Alley Cat", "Stealth Urban", "Initiative Bonus", "You are at home in shadowy backstreets. When using Stealth (Urban), you may reverse the dice of any failed Test if this will score a Success.",
                new Effects() { new Effect(true, false, "Stealth Urban SpecialConditionsForBonusSL", "When using Stealth (Urban), you may reverse the dice of any failed Test if this will score a Success.", "Alley Cat") },
                new Effects() { new Effect(true, false, "Stealth Urban SpecialConditionsForBonusSL", "+0 SL on success\n", "Alley Cat Test") }, new Effects(), source));
            // Ambidextrous has the numeric cap "2" and no effects, so buying it only records the
            // level.
            talentList.Add(new Talent(parent, "Ambidextrous", "", "2", "You can use your off-hand far better than most folk, either by training or innate talent." +
                "You only suffer a penalty of –10 to Tests relying solely on your secondary hand, not –20." +
                "If you have this Talent twice, you suffer no penalty at all.", new Effects(), new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Animal Affinity", "Charm Animal", "Willpower Bonus", "Wild animals feel comfortable in your presence, and often follow your lead." +
                "All creatures with the Bestial Trait not trained to be belligerent will automatically be calm in your presence unless they have a reason not to be, such as pain, an attack, being naturally hyper - aggressive, or having nearby young.", new Effects(), new Effects() { new Effect(true, false, "Charm Animal SpecialConditionsForBonusSL", "+0 SL on success\n", "Animal Affinity Test") }, new Effects(), source));
            // One Arcane Magic talent per lore in SpellLoreExtensions.SpellLores, each with a
            // general effect listing that lore's spells for memorisation.
            foreach (SpellLore lore in SpellLoreExtensions.SpellLores)
            {
                List<Spell> spellList = Spell.GetAllArcaneSpellsLocal(parent, lore);
                string loreName = Enum.GetName(typeof(SpellLore), lore);
                // Spell list text: each spell name followed by the lore in parentheses, one per
                // line, with a trailing newline. A lore L with spells A and B gives
                // "A(L)\nB(L)\n".
                string spellString = String.Join('\n', (from x in spellList
                 select $"{x.Name}({loreName})")) + '\n';
                // The name takes the form "Arcane Magic(<lore>)", so TalentDictonary files it
                // under "arcane magic" with the lower-cased lore as specialisation. The cap is
                // "1".
                talentList.Add(new Talent(parent, "Arcane Magic(" + loreName + ")", "", "1", "You either study one of the 8 Arcane Lores of Magic — Beasts, Death, Fire, Heavens, Metal, Shadow, Light, or Life — or practice a lesser known Lore,"
                    + " such as Hedgecraft or Necromancy. You may now memorise spells from your chosen Lore for the following cost in XP.\n"
                    + " Number of Spells Currently Known \t XP Cost for a new spell\n"
                    + "Intelligence Bonus × 1 \t 100 XP\n"
                    + "Intelligence Bonus × 2 \t 200 XP\n"
                    + "Intelligence Bonus × 3 \t 300 XP\n"
                    + "Intelligence Bonus × 4 \t 400 XP"
                    + "...and so on.", new Effects() { new Effect(true, false, "MemorizeableSpells", spellString, "Arcane Magic(" + loreName + ")") }, new Effects(), new Effects(), source));
            }
            talentList.Add(new Talent(parent, "Argumentative", "Charm when arguing and debating", "Fellowship Bonus", "You are used to arguing your points and winning. If you roll a successful Charm Test to debate with an opponent, you can choose to either use your rolled SL, or the number rolled on your units die." +
                "So, a successful roll of 24 could be used for +4 SL.", new Effects(), new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "+0 SL on success\n", "Argumentative Test") }, new Effects(), source));

            // Artistic's general effects add the skill and a -5 XP cost modifier guarded by an
            // Evaluate condition. Both arrive once, on first purchase, because they sit in the
            // general group.
            talentList.Add(new Talent(parent, "Artistic", "Trade(Artist)", "Dexterity Bonus", "You have a natural talent for art, able to produce precise sketches with nothing but time and appropriate media." +
                "This ability has several in-game uses, ranging from creating Wanted Posters to sketching accurate journals, and has spot benefits as determined by the GM." +
                "Further to this, add Trade(Artist) to any Career you enter; if it is already in Career, you may instead purchase the Skill for 5 XP fewer per Advance.",
                new Effects() { new Effect(false, false, "ExtraSkills", "Trade(Artist)\n", "Artistic"),
                    new Effect(true, false, "Trade Artist XpCostModifier", -5, "Artistic", new Evaluate("CanLearnSkill Trade(Artist) $ -5 $ 0"))},
                new Effects() { new Effect(true, false, "Trade Artist SpecialConditionsForBonusSL", "+0 SL on success\n", "Artistic Test") }, new Effects(), source));

            // Attractive's general and test effects target the same Charm key but carry different
            // Sources, so only the one with Source "Attractive Test" is rewritten per level.
            talentList.Add(new Talent(parent, "Attractive", "Charm Tests to influence those attracted to you", "Fellowship Bonus", "Whether it’s your piercing eyes, your strong frame, or maybe the way you flash your perfect teeth, you know how to make the best use of what the gods gave you." +
                "When you successfully use Charm to influence those attracted to you, you can choose to either use your rolled SL, or the number rolled on your units die." +
                "So, a successful roll of 38 could be used for +8 SL.",
                new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "When you successfully use Charm to influence those attracted to you, you can choose to either use your rolled SL, or the number rolled on your units die.\n", "Attractive") },
                new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "+0 SL to influence those attracted to you on success\n", "Attractive Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Battle Rage", "Melee Tests when Frenzied", "Willpower Bonus", "You are better able to control your Frenzy in combat. You can end your Frenzy with a successful Cool Test at the end of the round.",
                new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL when Frenzied on success\n", "Battle Rage Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Beat Blade", "Melee for a Beat Blade", "Weapon Skill Bonus", "You are trained to make sharp controlled blows to your opponent’s weapon, creating an opening for an attack or simply impeding an incoming attack. " +
                "For your Action, you can choose to Beat Blade before rolling. Perform a Melee Test; if successful, your opponent loses –1 Advantage, and loses a further –1 per SL you score. This Test is not Opposed. " +
                "This Talent is of no use if your opponent has no weapon, or has a larger Size than you (see page 341).",
                new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL for a Beat Blade on success\n", "Beat Blade Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Beneath Notice", "Stealth when in plain sight", "Fellowship Bonus", "The high and mighty pay no attention to your presence, knowing you are well beneath their notice." +
                "Assuming you are properly attired and not in an incongruous position, those of a higher Status Tier will normally ignore you unless your presence becomes inappropriate, which can make it very easy to listen into conversations you perhaps shouldn’t." +
                "Further, characters with a higher Status Tier than you gain no Advantage for striking or wounding you in combat, as there is nothing to be gained for defeating such a lowly cur.",
                new Effects(), new Effects() { new Effect(false, false, "Stealth SpecialConditionsForBonusSL", "+0 SL when in plain sight on success\n", "Beneath Notice Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Beserk Charge", "Melee on a Round when you Charge", "Strength Bonus", "You hurl yourself at your enemies with reckless abandon, using the force of your charge to add weight to your strikes." +
                "When you Charge, you gain + 1 Damage to all Melee attacks per level in this Talent.",
                new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL on a Round when you Charge on success\n", "Beserk Charge Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Blather", "Charm to Blather", "Fellowship Bonus", "Called ‘opening your mouth and letting your belly rumble’ in Nordland, or simply ‘bullshitting’ in Ostland, blathering involves talking rapidly and incessantly, or talking volubly and at-length, about inconsequential or nonsense matters, and is used to verbally confuse and confound a target. " +
                "You use your Charm Skill to Blather. Attempt an Opposed Charm/Intelligence Test. Success gives your opponent a Stunned Condition. Further, for each level you have in Blather, your opponent gains another Stunned Condition. Targets Stunned by Blather may do nothing other than stare at you dumbfounded as they try to catch-up with or understand what you are saying. " +
                "Once the last Stunned Condition comes to an end, the target finally gets a word in, and may not be best pleased with you — after all, you have been talking about nothing or nonsense for some time. Should you stop talking, your opponent immediately loses all Stunned Conditions caused by your Blather. Generally, you can only attempt to Blather at a character once per scene, or perhaps longer as determined by the GM, as the target soon wises up to your antics.",
                new Effects(), new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "+0 SL to Blather on success\n", "Blather Test") }, new Effects(), source));

            // Each Bless entry has cap "1" and a single general "ExtraPrayers" effect whose text
            // lists that deity's six blessings, one per line.
            talentList.Add(new Talent(parent, "Bless(Manann)", "", "1", "You are watched over by one of the Gods and can empower simple prayers." +
                "You can now deploy the Blessings of your deity as listed in Chapter 7: Religion and Belief." +
                "Under normal circumstances, you may only ever know one Divine Lore for the Bless Talent..",
                new Effects() { new Effect(true, false, "ExtraPrayers", "Blessing of Battle\nBlessing of Breath\nBlessing of Courage\nBlessing of Hardiness\nBlessing of Savagery\nBlessing of Tenacity", "Bless(Manann)") },
                new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Bless(Morr)", "", "1", "You are watched over by one of the Gods and can empower simple prayers." +
                "You can now deploy the Blessings of your deity as listed in Chapter 7: Religion and Belief." +
                "Under normal circumstances, you may only ever know one Divine Lore for the Bless Talent..",
                new Effects() { new Effect(true, false, "ExtraPrayers", "Blessing of Breath\nBlessing of Courage\nBlessing of Fortune\nBlessing of Righteousness\nBlessing of Tenacity\nBlessing of Wisdom", "Bless(Morr)") },
                new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Bless(Myrmidia)", "", "1", "You are watched over by one of the Gods and can empower simple prayers." +
                "You can now deploy the Blessings of your deity as listed in Chapter 7: Religion and Belief." +
                "Under normal circumstances, you may only ever know one Divine Lore for the Bless Talent..",
                new Effects() { new Effect(true, false, "ExtraPrayers", "Blessing of Battle\nBlessing of Conscience\nBlessing of Courage\nBlessing of Fortune\nBlessing of Protection\nBlessing of Righteousness", "Bless(Myrmidia)") },
                new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Bless(Ranald)", "", "1", "You are watched over by one of the Gods and can empower simple prayers." +
                "You can now deploy the Blessings of your deity as listed in Chapter 7: Religion and Belief." +
                "Under normal circumstances, you may only ever know one Divine Lore for the Bless Talent..",
                new Effects() { new Effect(true, false, "ExtraPrayers", "Blessing of Charisma\nBlessing of Conscience\nBlessing of Finesse\nBlessing of Fortune\nBlessing of Protection\nBlessing of Wit", "Bless(Ranald)") },
                new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Bless(Rhya)", "", "1", "You are watched over by one of the Gods and can empower simple prayers." +
                "You can now deploy the Blessings of your deity as listed in Chapter 7: Religion and Belief." +
                "Under normal circumstances, you may only ever know one Divine Lore for the Bless Talent..",
                new Effects() { new Effect(true, false, "ExtraPrayers", "Blessing of Breath\nBlessing of Conscience\nBlessing of Grace\nBlessing of Healing\nBlessing of Protection\nBlessing of Recuperation", "Bless(Rhya)") },
                new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Bless(Shallya)", "", "1", "You are watched over by one of the Gods and can empower simple prayers." +
                "You can now deploy the Blessings of your deity as listed in Chapter 7: Religion and Belief." +
                "Under normal circumstances, you may only ever know one Divine Lore for the Bless Talent..",
                new Effects() { new Effect(true, false, "ExtraPrayers", "Blessing of Breath\nBlessing of Conscience\nBlessing of Healing\nBlessing of Protection\nBlessing of Recuperation\nBlessing of Tenacity", "Bless(Shallya)") },
                new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Bless(Sigmar)", "", "1", "You are watched over by one of the Gods and can empower simple prayers." +
                "You can now deploy the Blessings of your deity as listed in Chapter 7: Religion and Belief." +
                "Under normal circumstances, you may only ever know one Divine Lore for the Bless Talent..",
                new Effects() { new Effect(true, false, "ExtraPrayers", "Blessing of Battle\nBlessing of Courage\nBlessing of Hardiness\nBlessing of Might\nBlessing of Protection\nBlessing of Righteousness", "Bless(Sigmar)") },
                new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Bless(Taal)", "", "1", "You are watched over by one of the Gods and can empower simple prayers." +
                "You can now deploy the Blessings of your deity as listed in Chapter 7: Religion and Belief." +
                "Under normal circumstances, you may only ever know one Divine Lore for the Bless Talent..",
                new Effects() { new Effect(true, false, "ExtraPrayers", "Blessing of Battle\nBlessing of Breath\nBlessing of Conscience\nBlessing of Hardiness\nBlessing of The Hunt\nBlessing of Savagery", "Bless(Taal)") },
                new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Bless(Ulric)", "", "1", "You are watched over by one of the Gods and can empower simple prayers." +
                "You can now deploy the Blessings of your deity as listed in Chapter 7: Religion and Belief." +
                "Under normal circumstances, you may only ever know one Divine Lore for the Bless Talent..",
                new Effects() { new Effect(true, false, "ExtraPrayers", "Blessing of Battle\nBlessing of Courage\nBlessing of Hardiness\nBlessing of Might\nBlessing of Savagery\nBlessing of Tenacity", "Bless(Ulric)") },
                new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Bless(Verena)", "", "1", "You are watched over by one of the Gods and can empower simple prayers." +
                "You can now deploy the Blessings of your deity as listed in Chapter 7: Religion and Belief." +
                "Under normal circumstances, you may only ever know one Divine Lore for the Bless Talent..",
                new Effects() { new Effect(true, false, "ExtraPrayers", "Blessing of Conscience\nBlessing of Courage\nBlessing of Fortune\nBlessing of Righteousness\nBlessing of Wisdom\nBlessing of Wit", "Bless(Verena)") },
                new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Bookish", "Research", "Intelligence Bonus", "You are as at home in a library as a seaman at sea or a farmer a - farming." +
                "When using Research, you may reverse the dice of any failed Test if this will score a success.", new Effects(), new Effects() { new Effect(true, false, "Research SpecialConditionsForBonusSL", "+0 SL on success\n", "Bookish Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Break and Enter", "Melee when forcing or breaking inanimate objects", "Strength Bonus", "You are an expert at quickly breaking down doors and forcing entry. You may add +1 Damage for each level in this Talent when determining damage against inanimate objects such as windows, chests, doors, and similar.",
                new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL when forcing or breaking inanimate objects on success\n", "Break and Enter Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Briber", "Bribery", "Fellowship Bonus", "You are an exceedingly skilled briber. The GM should reduce the base cost of any required bribe by 10% per level you have in Briber, to a minimum of 10% of the original amount.",
                new Effects(), new Effects() { new Effect(false, false, "Bribery SpecialConditionsForBonusSL", "+0 SL\n", "Briber Test") }, new Effects(), source));

            // Cardsharp has two general effects (Gamble and Sleight of Hand) and two test effects
            // that share the Source "Cardsharp Test", so both test effects are rewritten together.
            talentList.Add(new Talent(parent, "Cardsharp", "Gamble and Sleight of Hand when playing card games", "Intelligence Bonus", "You are used to playing, and winning, at cards, although your methods may involve a little cheating. When you successfully use Gamble or Sleight of Hand when playing cards, you can choose to either use your rolled SL, or the number rolled on your units die. " +
                "So, a successful roll of 28 could be used for +8 SL. " +
                "If you play a real card game to represent what is happening in-game, you may receive an extra number of cards per deal equal to your level in Cardsharp, then discard down to the appropriate hand-size before each round of play.",
                new Effects() { new Effect(false, false, "Gamble SpecialConditionsForBonusSL", "When you successfully use Sleight of Hand when playing cards, you can choose to either use your rolled SL, or the number rolled on your units die.\n", "Cardsharp"),
                    new Effect(false, false, "Sleight of Hand SpecialConditionsForBonusSL", "When you successfully use Sleight of Hand when playing cards, you can choose to either use your rolled SL, or the number rolled on your units die.\n", "Cardsharp")},
                new Effects() { new Effect(false, false, "Gamble SpecialConditionsForBonusSL", "+0 SL when playing card games on success\n", "Cardsharp Test"),
                    new Effect(false, false, "Sleight of Hand SpecialConditionsForBonusSL", "+0 SL when playing card games on success\n", "Cardsharp Test")},
                new Effects(), source));

            // Careful Strike has empty effect groups; its levels exist only in TimesTaken.
            talentList.Add(new Talent(parent, "Careful Strike", "", "Initiative Bonus", "You are skilled at hitting your enemy exactly where you want to, either at range or in melee. You may modify your Hit Location result by up to +/–10 per time you have this Talent. So, if you had this Talent twice and hit location 34, the Right Arm, you could modify this down to 14, the Left Arm, or up to 54, the Body (see page 159).",
                new Effects(), new Effects(), new Effects(), source));

            // Carouser's Consume Alcohol test modifier is "+0 SL\n". It still has a space after
            // the number, so the rewrite gives "+1 SL\n" at level 1.
            talentList.Add(new Talent(parent, "Carouser", "Charm at Parties, Gossip at Parties, Consume Alcohol", "Toughness Bonus", "You are a seasoned drinker and know how to party hard. You may reverse the dice of any failed Consume Alcohol Test if this will score a Success.",
                new Effects() { new Effect(false, false, "Consume Alcohol SpecialConditionsForBonusSL", "You may reverse the dice of any failed Consume Alcohol Test if this will score a Success.\n", "Carouser") },
                new Effects() { new Effect(false, false, "Charm SpecialConditionsForBonusSL", "+0 SL at Parties on success\n", "Carouser Test"),
                    new Effect(false, false, "Gossip SpecialConditionsForBonusSL", "+0 SL at Parties on success\n", "Carouser Test"),
                    new Effect(false, false, "Consume Alcohol SpecialConditionsForBonusSL", "+0 SL\n", "Carouser Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Catfall", "Athletics when falling", "Agility Bonus", "You are nimble and balanced like a cat, and are able to fall much greater distances unharmed than others might. Whenever you fall, you attempt an Athletics Test. If successful, reduce the distance fallen by 1 yard, +1 extra yard per +1 SL scored, for the purposes of calculating Damage.",
                new Effects(), new Effects() { new Effect(false, false, "Athletics SpecialConditionsForBonusSL", "+0 SL when falling on success\n", "Catfall Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Cat-tongued", "Charm when lying", "Fellowship Bonus", "Like Ranald the Trickster God, you blend truth and lies as if there were no difference. When using Charm to lie, listeners do not get to oppose your Charm with their Intuition to detect if there is something fishy in what you say.",
                new Effects(), new Effects() { new Effect(false, false, "Charm SpecialConditionsForBonusSL", "+0 SL when lying on success\n", "Cat-tongued Test") }, new Effects(), source));

            // One Chaos Magic talent per lore in SpellLoreExtensions.ChaosLores. Its cap text
            // "Infinity" makes Max Int32.MaxValue and CostToAdvance a flat 100 for every level.
            foreach (SpellLore lore in SpellLoreExtensions.ChaosLores)
            {
                List<Spell> spellList = Spell.GetAllArcaneSpellsLocal(parent, lore);
                string loreName = Enum.GetName(typeof(SpellLore), lore);
                // Same "Name(lore)" spell format as the arcane loop, joined with newline
                // separators.
                string spellString = String.Join('\n', (from x in spellList
                                                        select $"{x.Name}({loreName})"));
                talentList.Add(new Talent(parent, "Chaos Magic(" + loreName + ")", "", "Infinity", "By accident or design you have lost a portion of your soul to one of the Dark Gods," +
                    " and can now practice the foul magics of Chaos. Your ruinous patron immediately grants you access to a single spell from the chosen Lore" +
                    " (most commonly the Nurgle, Slaanesh, or Tzeentch Lores) and you gain a Corruption point as the spell infiltrates your mind, " +
                    "never to be forgotten. Each time you take this Talent, which always costs 100 XP per time instead of the normal cost, you learn another" +
                    " spell from your chosen Lore and gain a Corruption point. For more about the available spells, see Chapter 8: Magic. Under normal circumstances," +
                    " you may only ever know one Lore of Chaos Magic.",
                    new Effects() { new Effect(true, false, "MemorizeableSpells", spellString, "Chaos Magic(" + loreName + ")") }, new Effects(), new Effects(), source));
            }
            // Combat Master and Combat Reflexes below carry no effects; their level is kept only
            // in TimesTaken.
            talentList.Add(new Talent(parent, "Combat Aware", "Perception during melee", "Initiative Bonus", "You are used to scanning the battlefield to make snap decisions informed by the shifting tides of war. You may take a Challenging (+0) Perception Test to ignore Surprise, which is modified by circumstance as normal.",
                new Effects(), new Effects() { new Effect(false, false, "Perception SpecialConditionsForBonusSL", "+0 SL during melee on success\n", "Combat Aware Test") }, new Effects(), source));
            talentList.Add(new Talent(parent, "Combat Master", "", "Agility Bonus", "Your accumulated years of combat experience allow you to keep lesser fighters at bay. For each level in this Talent, you count as one more person for the purposes of determining if one side out-numbers the other. This Talent only comes into play when you are out-numbered. See page 162 for the rules for out-numbering.",
                new Effects(), new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Combat Reflexes", "", "Initiative Bonus", "You react like a flash of lightning. Add 10 to your Initiative for each level in this Talent when determining Combat Initiative.",
                new Effects(), new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Commanding Presence", "Leadership", "Fellowship Bonus", "Your presence fills others with hushed awe and admiration. Such is your aura of authority, those with a lower Status may not resist your Leadership tests with their Willpower. Of course, enemies are still no more likely to respect or obey you, but the common folk rarely stand against you.",
                new Effects(), new Effects() { new Effect(false, false, "Leadership SpecialConditionsForBonusSL", "+0 SL on success\n", "Commanding Presence Test") }, new Effects(), source));

            // Concoct's test key is "Lore Apothecary", and its Source "Concoct Test" follows the
            // Name + " Test" rule.
            talentList.Add(new Talent(parent, "Concoct", "Lore(Apothecary)", "Intelligence Bonus", "You are skilled at making potions, philtres, and draughts on the go.You may take one free Crafting Endeavour to use Trade (Apothecary) without need of a Workshop.Other Crafting Endeavours use the normal rules.",
                new Effects(), new Effects() { new Effect(true, false, "Lore Apothecary SpecialConditionsForBonusSL", "+0 SL on success\n", "Concoct Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Contortionist", "Perform and Agility Tests when contorting helps", "Agility Bonus", "You can bend and manipulate your body in a myriad of seemingly unnatural ways. This allows you to squeeze through unlikely gaps and bend your body in crazy ways, giving benefits determined by the GM, possibly with a successful Agility test.",
                new Effects(), new Effects() { new Effect(false, false, "Perform SpecialConditionsForBonusSL", "+0 SL when contorting helps on success\n", "Contortionist Test"),
                    new Effect(false, false, "Agility SpecialConditionsForBonusSL", "+0 SL when contorting helps on success\n", "Contortionist Test")}, new Effects(), source));
            // Coolheaded adds 5 to "WP StartingValue" through a general effect, applied once; the
            // cap "1" prevents a second purchase.
            talentList.Add(new Talent(parent, "Coolheaded", "", "1", "You gain a permanent +5 bous to your starting Willpower Characteristic this does not count towards your Advances.",
                new Effects() { new Effect(true, false, "WP StartingValue", 5, "Coolheaded") }, new Effects(), new Effects(), source));

            // Crack the Whip has two test effects sharing one Source, one for Drive and one for
            // Ride; both follow the level.
            talentList.Add(new Talent(parent, "Crack the Whip", "Drive or Ride Tests when Fleeing or Running", "Dexterity Bonus", "You know how to get the most out of your animals. When an animal you control is Fleeing or Running, it gains +1 Movement if you are using a whip.",
                new Effects(), new Effects() { new Effect(false, false, "Drive SpecialConditionsForBonusSL", "+0 SL when Fleeing or Running on success\n", "Crack the Whip Test"),
                    new Effect(false, false, "Ride SpecialConditionsForBonusSL", "+0 SL when Fleeing or Running on success\n", "Crack the Whip Test")}, new Effects(), source));

            // One Craftsman talent per entry in Skill.Trades, named "Craftsman(<trade>)". Effect
            // targets and Sources are built from the same trade text, so each entry affects only
            // its own Trade skill, and Lookup("Craftsman(any)") returns them all.
            foreach (string skill in Skill.Trades)
            {
                talentList.Add(new Talent(parent, "Craftsman(" + skill + ")", "Trade(" + skill + ")", "Dexterity Bonus", "You have true creative talent. Add the associated Trade Skill to any " +
                    "Career you enter.If the Trade Skill is already in your Career, you may instead purchase the Skill for 5 XP fewer per Advance.",
                    new Effects() { new Effect(false, false, "ExtraSkills", "Trade(" + skill + ")\n", "Craftsman(" + skill + ")"),
                new Effect(true, false, "Trade " + skill + " XpCostModifier", -5, "Craftsman(" + skill + ")", new Evaluate("CanLearnSkill Trade(" + skill + ") $ -5 $ 0"))}
                    , new Effects() { new Effect(true, false, "Trade " + skill + " SpecialConditionsForBonusSL", "+0 SL on success\n", "Craftsman(" + skill + ") Test") }, new Effects(), source));
            }
            // Criminal has cap "None", so its levels are unlimited but still priced 100, 200, 300
            // and so on. Its repeating income effects have null modifiers with Evaluate conditions
            // and are resubmitted on each level.
            talentList.Add(new Talent(parent, "Criminal", "", "None", "You are an active criminal making money from illegal sources, and you’re not always quiet about it. " +
                "Because of your obvious criminal nature, others consider you lower Status than them unless they also have the Criminal Talent, where Status is compared as normal — perhaps you have gang tattoos, " +
                "look shifty, or are just rough around the edges, it’s your choice." +
                "Because of this, local law enforcers are always suspicious of you and suspect your motivations, which only gets worse the more times you have this Talent, with the exact implications determined by the GM." +
                "Lawbreakers without the Criminal Talent earn significantly less coin but are not obviously the sort to be breaking the law, so maintain their Status.With GM consent, you may spend XP to remove levels of the Criminal Talent for the same XP it cost to buy.",
                new Effects(), new Effects(), new Effects() {new Effect(true, false, "BonusCopperIncomeD10", null, "Criminal", new Evaluate("CareerLevelIs 1 $ 2 $ 0")),
                new Effect(true, false, "BonusSilverIncomeD10", null, "Criminal", new Evaluate("CareerLevelIs 1 $ 1 $ 0")),
                new Effect(true, false, "BonusSilverIncomeD10", null, "Criminal", new Evaluate("CareerLevelIs 1 $ 2 $ 0")),
                new Effect(true, false, "BonusGoldIncome", null, "Criminal", new Evaluate("CareerLevelIs 1 $ 1 $ 0"))}, source));

            talentList.Add(new Talent(parent, "Deadeye Shot", "", "1", "You always hit an opponent right between the eyes… or wherever else you intended to hit. Instead of reversing the dice to determine which Hit Location is struck with your ranged weapons, you may pick a location.", new Effects(),
                new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Dealmaker", "Haggle", "Fellowship Bonus", "You are a skilled businessman who knows how to close a deal. When using the Haggle skill, you reduce or increase the price of the products by an extra 10 %. Note: The GM may put a lower limit on prices here to show a seller refusing to sell below cost.",
                new Effects(), new Effects() { new Effect(true, false, "Haggle SpecialConditionsForBonusSL", "+0 SL on success\n", "Dealmaker Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Detect Artefact", "Intuition tests to detect magical artefacts", "Initiative Bonus", "You are able to sense when magic lies within an artefact. You may attempt an Intuition Test for any magical artefact touched. If successful, you sense the item is magical; further, each SL also provides a specific special rule the item uses, if it has any. Normally, you may only attempt this Test once per artefact touched.",
                new Effects(), new Effects() { new Effect(false, false, "Intuition SpecialConditionsForBonusSL", "+0 SL to detect magical artefacts on success\n", "Detect Artefact Test") }, new Effects(), source));

            // Diceman mirrors Cardsharp: two general effects and two test effects sharing the
            // Source "Diceman Test".
            talentList.Add(new Talent(parent, "Diceman", "Gamble and Sleight of Hand when playing dice games", "Intelligence Bonus", "You are a dicing master, and all claims you cheat are clearly wrong. When you successfully use Gamble or Sleight of Hand when playing with dice, you can choose to either use your rolled SL, or the number rolled on your units die. So, a successful roll of 06 could be used for +6 SL. If you play any real-life dice games to represent in-game dice games, always roll extra dice equal to your Diceman level and choose the best results.",
                new Effects() { new Effect(false, false, "Gamble SpecialConditionsForBonusSL", "When you successfully use Gamble when playing with dice, you can choose to either use your rolled SL, or the number rolled on your units die.\n", "Diceman"),
                    new Effect(false, false, "Sleight of Hand SpecialConditionsForBonusSL", "When you successfully use Sleight of Hand when playing with dice, you can choose to either use your rolled SL, or the number rolled on your units die.\n", "Diceman")},
                new Effects() { new Effect(false, false, "Gamble SpecialConditionsForBonusSL", "+0 SL when playing dice games on success\n", "Diceman Test"),
                    new Effect(false, false, "Sleight of Hand SpecialConditionsForBonusSL", "+0 SL when playing dice games on success\n", "Diceman Test")}, new Effects(), source));

            // Dirty Fighting pairs a rewritable test effect with a repeating +1 "Brawling Damage"
            // effect that is submitted once per level.
            talentList.Add(new Talent(parent, "Dirty Fighting", "Melee(Brawling)", "Weapon Skill Bonus", "You have been taught all the dirty tricks of unarmed combat. You may choose to cause an extra +1 Damage for each level in Dirty Fighting with any successful Melee (Brawling) hit.\n\nNote: using this Talent will be seen as cheating in any formal bout.",
                new Effects(), new Effects() { new Effect(false, false, "Melee Brawling SpecialConditionsForBonusSL", "+0 SL on success\n", "Dirty Fighting Test") }, new Effects() { new Effect(false, false, "Brawling Damage", 1, "Dirty Fighting") }, source));

            talentList.Add(new Talent(parent, "Disarm", "Melee Tests concerning this Talent", "Initiative Bonus", "You are able to disarm an opponent with a careful flick of the wrist or a well-aimed blow to the hand. For your Action, you may attempt an Opposed Melee/Melee test. If you win, your opponent loses a held weapon, which flies 1d10 feet in a random direction (with further effects as determined by the GM). If you win by 2 SL, you can determine how far the weapon is flung instead of rolling randomly; if you win by 4 SL, you can also choose the direction the weapon goes in; if you win by 6 SL or more, you can take your opponent’s weapon if you have a free hand, plucking it from the air with a flourish. This Talent is of no use if your opponent has no weapon, or is a larger Size than you (see page 341).", new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL when Disarming on success\n", "Disarm Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Distract", "Athletics to Distract", "Agility Bonus", "You are trained in simple movements to distract or startle your opponent, drawing eyes from your true intent. You may use your Move to perform a Distraction. This is resolved by an Opposed Athletics/Cool Test. If you win, your opponent can gain no Advantage until the end of the next Round.",
                new Effects(), new Effects() { new Effect(false, false, "Athletics SpecialConditionsForBonusSL", "+0 SL when Distracting on success\n", "Distract Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Doomed", "", "1", "At the age of 10, a Priest of Morr called a Doomsayer took you aside to foretell your death in an incense - laden, coming - of - age ritual called the Dooming." +
                "In conjunction with your GM, come up with a suitable Dooming." +
                "Should your character die in a fashion that matches your Dooming, your next character gains a bonus of half the total XP your dead character accrued during play.",
                new Effects(), new Effects(), new Effects(), source));
                
            talentList.Add(new Talent(parent, "Drilled", "Melee Tests when beside an ally with Drilled", "Weapon Skill Bonus", "You have been trained to fight shoulder-to-shoulder with other soldiers. If an enemy causes you to lose Advantage when standing beside an active ally with the Drilled Talent, you may keep 1 lost Advantage for each time you’ve taken the Drilled Talent.",
                new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL when beside an ally with Drilled on success\n", "Drilled Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Dual Wielder", "Melee or Ranged when attacking with two weapons", "Agility Bonus", "When armed with two weapons, you may attack with both for your Action. Roll to hit with the weapon held in your primary hand. If you hit, determine Damage as normal, but remember to keep your dice roll, as you will use it again. If the first strike hits, once it is resolved, the weapon in your secondary hand can then target an available opponent of your choice using the same dice roll for the first strike, but reversed. So, if you rolled 34 to hit with the first weapon, you use 43 to hit with the second. Remember to modify this second roll by your off-hand penalty (–20 unless you have the Ambidextrous Talent). This second attack is Opposed with a new defending roll, and damage for this second strike is calculated as normal. The only exception to this is if you roll a Critical for your first strike. If this happens, use the roll on the Critical Table to also act as the roll for the second attack. So, if you scored a critical to the head and rolled 56 on the Critical table for a Major Eye Wound, your second attack would then strike out with a to-hit value of 56. If you choose to attack with both weapons, all your defensive rolls until the start of your next Turn suffer a penalty of –10. You do not gain an Advantage when you successfully strike or Wound an opponent when Dual Wielding unless both attacks hit.",
                new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL when attacking with two weapons on success\n", "Dual Wielder Test"),
                    new Effect(false, false, "Ranged SpecialConditionsForBonusSL", "+0 SL when attacking with two weapons on success\n", "Dual Wielder Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Embezzle", "Intelligence (Embezzling)", "Intelligence Bonus", "You are skilled at skimming money from your employers without being detected. Whenever you secure money when Earning (during play or performing an Income Endeavour), you may attempt an Opposed Intelligence Test with your employer (assuming you have one). If you win, you skim 2d10 + SL brass pennies, 1d10 + SL silver shillings, or 1 + SL gold crowns (depending upon the size of the business in question, as determined by the GM) without being detected. If your employer wins by 6+ SL, you gain the money, but your embezzling is detected; what then happens is left to the GM. Any other result means you have failed to embezzle any money.",
                new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Enclosed Fighter", "Dodge in enclosed environments", "Agility Bonus", "You have learned to make the most benefit out of fighting in enclosed spaces. You ignore penalties to Melee caused by confined spaces such as tunnels, the frontline, small fighting pits, and similar, and can use the Dodge Skill, even if it would normally be disallowed due to lack of space.",
                new Effects(), new Effects() { new Effect(false, false, "Dodge SpecialConditionsForBonusSL", "+0 SL in enclosed environments on success\n", "Enclosed Fighter Test") }, new Effects(), source));

            // The six Etiquette entries differ only in group name. Each has Charm and Gossip test
            // effects sharing the Source "Etiquette(<group>) Test", so both follow the level, and
            // Lookup("Etiquette(any)") returns all six.
            talentList.Add(new Talent(parent, "Etiquette(Scholars)", "Charm and Gossip (Scholars)", "Fellowship Bonus", "You can blend in socially with the chosen group so long as you are dressed and acting appropriately." +
                "Example social groups for this Talent are: Criminals, Cultists, Guilders, Nobles, Scholars, Servants, and Soldiers." +
                "If you do not have the Talent, those with it will note your discomfort in the unfamiliar environment." +
                "This is primarily a matter for roleplaying, but may confer a bonus to Fellowship Tests at the GM’s discretion.",
                new Effects(), new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "+0 SL if directed at Scholars on success\n", "Etiquette(Scholars) Test"),
                    new Effect(true, false, "Gossip SpecialConditionsForBonusSL", "+0 SL if directed at Scholars\n", "Etiquette(Scholars) Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Etiquette(Cultists)", "Charm and Gossip (Cultists)", "Fellowship Bonus", "You can blend in socially with the chosen group so long as you are dressed and acting appropriately." +
                "Example social groups for this Talent are: Criminals, Cultists, Guilders, Nobles, Cultists, Servants, and Soldiers." +
                "If you do not have the Talent, those with it will note your discomfort in the unfamiliar environment." +
                "This is primarily a matter for roleplaying, but may confer a bonus to Fellowship Tests at the GM’s discretion.",
                new Effects(), new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "+0 SL if directed at Cultists on success\n", "Etiquette(Cultists) Test"),
                    new Effect(true, false, "Gossip SpecialConditionsForBonusSL", "+0 SL if directed at Cultists\n", "Etiquette(Cultists) Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Etiquette(Soldiers)", "Charm and Gossip (Soldiers)", "Fellowship Bonus", "You can blend in socially with the chosen group so long as you are dressed and acting appropriately." +
                "Example social groups for this Talent are: Criminals, Cultists, Guilders, Nobles, Soldiers, Servants, and Soldiers." +
                "If you do not have the Talent, those with it will note your discomfort in the unfamiliar environment." +
                "This is primarily a matter for roleplaying, but may confer a bonus to Fellowship Tests at the GM’s discretion.",
                new Effects(), new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "+0 SL if directed at Soldiers on success\n", "Etiquette(Soldiers) Test"),
                    new Effect(true, false, "Gossip SpecialConditionsForBonusSL", "+0 SL if directed at Soldiers\n", "Etiquette(Soldiers) Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Etiquette(Servants)", "Charm and Gossip (Servants)", "Fellowship Bonus", "You can blend in socially with the chosen group so long as you are dressed and acting appropriately." +
                "Example social groups for this Talent are: Criminals, Cultists, Guilders, Nobles, Servants, Servants, and Soldiers." +
                "If you do not have the Talent, those with it will note your discomfort in the unfamiliar environment." +
                "This is primarily a matter for roleplaying, but may confer a bonus to Fellowship Tests at the GM’s discretion.",
                new Effects(), new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "+0 SL if directed at Servants on success\n", "Etiquette(Servants) Test"),
                    new Effect(true, false, "Gossip SpecialConditionsForBonusSL", "+0 SL if directed at Servants\n", "Etiquette(Servants) Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Etiquette(Criminals)", "Charm and Gossip (Criminals)", "Fellowship Bonus", "You can blend in socially with the chosen group so long as you are dressed and acting appropriately." +
                "Example social groups for this Talent are: Criminals, Cultists, Guilders, Nobles, Criminals, Servants, and Soldiers." +
                "If you do not have the Talent, those with it will note your discomfort in the unfamiliar environment." +
                "This is primarily a matter for roleplaying, but may confer a bonus to Fellowship Tests at the GM’s discretion.",
                new Effects(), new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "+0 SL if directed at Criminals on success\n", "Etiquette(Criminals) Test"),
                    new Effect(true, false, "Gossip SpecialConditionsForBonusSL", "+0 SL if directed at Criminals\n", "Etiquette(Criminals) Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Etiquette(Guilders)", "Charm and Gossip (Guilders)", "Fellowship Bonus", "You can blend in socially with the chosen group so long as you are dressed and acting appropriately." +
                "Example social groups for this Talent are: Criminals, Cultists, Guilders, Nobles, Guilders, Servants, and Soldiers." +
                "If you do not have the Talent, those with it will note your discomfort in the unfamiliar environment." +
                "This is primarily a matter for roleplaying, but may confer a bonus to Fellowship Tests at the GM’s discretion.",
                new Effects(), new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "+0 SL if directed at Guilders on success\n", "Etiquette(Guilders) Test"),
                    new Effect(true, false, "Gossip SpecialConditionsForBonusSL", "+0 SL if directed at Guilders\n", "Etiquette(Guilders) Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Etiquette(Nobles)", "Charm and Gossip (Nobles)", "Fellowship Bonus", "You can blend in socially with the chosen group so long as you are dressed and acting appropriately." +
                "Example social groups for this Talent are: Criminals, Cultists, Guilders, Nobles, Nobles, Servants, and Soldiers." +
                "If you do not have the Talent, those with it will note your discomfort in the unfamiliar environment." +
                "This is primarily a matter for roleplaying, but may confer a bonus to Fellowship Tests at the GM’s discretion.",
                new Effects(), new Effects() { new Effect(true, false, "Charm SpecialConditionsForBonusSL", "+0 SL if directed at Nobles on success\n", "Etiquette(Nobles) Test"),
                    new Effect(true, false, "Gossip SpecialConditionsForBonusSL", "+0 SL if directed at Nobles\n", "Etiquette(Nobles) Test")}, new Effects(), source));

            // Fast Hands' second test modifier is "+0 SL\n" without further text; the rewrite
            // still works because a space follows the number.
            talentList.Add(new Talent(parent, "Fast Hands", "Sleight of Hand, Melee (Brawling) to touch an opponent", "Dexterity Bonus", "You can move your hands with surprising dexterity. Bystanders get no passive Perception Tests to spot your use of the Sleight of Hand Skill, instead they only get to Oppose your Sleight of Hand Tests if they actively suspect and are looking for your movements. Further, attempts to use Melee (Brawling) to simply touch an opponent gain a bonus of +10 × your level in Fast Hands.",
                new Effects(), new Effects() { new Effect(false, false, "Sleight of Hand SpecialConditionsForBonusSL", "+0 SL on success\n", "Fast Hands Test"),
                    new Effect(false, false, "Melee Brawling SpecialConditionsForBonusSL", "+0 SL\n", "Fast Hands Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Fast Shot", "Ranged when making a Fast Shot", "Agility Bonus", "If you have a loaded ranged weapon, you can fire it outside the normal Initiative Order before any other combatant reacts in the following Round. You roll to hit using all the normal modifiers. Employing Fast Shot requires both your Action and Move for your upcoming turn, and these will count as having been spent when your next turn arrives. If two or more characters use Fast Shot, the character who has taken this Talent most goes first. If any characters have taken Fast Shot an equal number of times, both shots are fired simultaneously, and should both be handled at the same time.",
                new Effects(), new Effects() { new Effect(false, false, "Ranged SpecialConditionsForBonusSL", "+0 SL when making a Fast Shot on success\n", "Fast Shot Test") }, new Effects(), source));
            // Enemy group names shared by the Fearless and Hatred loops, so each group yields one
            // talent of each kind.
            var Enemies = new string[]
            {"Sigmarites",
            "Greenskins",
            "Vampires",
            "Watchmen",
            "Skaven",
            "Rats",
            "Criminals",
            "Monsters",
            "Animals",
            "Bounties",
            "Beastmen",
            "Outlaws",
            "Heretics",
            "Witches",
            "Wreckers",
            "Riverwardens",
            "Undead",
            "Road Wardens",
            "Intruders",
            "Everything"};
            // Fearless(<enemy>) entries. The enemy name appears in the test text, the modifier and
            // the Source "Fearless(<enemy>) Test", which keeps the Name + " Test" match intact.
            foreach(string Enemy in Enemies)
            {
                talentList.Add(new Talent(parent, "Fearless(" + Enemy + ")", "Cool to oppose your "+Enemy +"’s Intimidate, Fear, and Terror", "Willpower Bonus", "You are either brave enough or crazy enough that fear of certain enemies has become a distant memory. With a single Average (+20%) Cool Test, you may ignore any Intimidate, Fear, or Terror effects from the specified enemy when encountered. Typical enemies include Beastmen, Greenskins, Outlaws, Vampires, Watchmen, and Witches.",
                new Effects(), new Effects() { new Effect(false, false, "Cool SpecialConditionsForBonusSL", "+0 SL to oppose your "+Enemy +"’s Intimidate, Fear, and Terror on success\n", "Fearless(" + Enemy + ") Test") }, new Effects(), source));
            }
            talentList.Add(new Talent(parent, "Feint", "Melee(Fencing) for Feints", "Weapon Skill Bonus", "You have trained how to make false attacks in close combat to fool your opponent. You may now make a Feint for your Action against any opponent using a weapon. This is resolved with an Opposed Melee (Fencing)/Melee Test. If you win, and you attack the same opponent before the end of the next Round, you may add the SL of your Feint to your attack roll.",
                new Effects(), new Effects() { new Effect(false, false, "Melee Fencing SpecialConditionsForBonusSL", "+0 SL for Feints on success\n", "Feint Test") }, new Effects(), source));
            talentList.Add(new Talent(parent, "Field Dressing", "Heal during combat Rounds", "Intelligence Bonus", "You are used to treating wounds quickly. If you fail a Heal Test when using Bandages, you may reverse the result if this will score a success; however, if you do so, you may not score more than +1 SL as you focus on speed over accuracy.",
                new Effects(), new Effects() { new Effect(false, false, "Heal SpecialConditionsForBonusSL", "+0 SL during combat on success\n", "Field Dressing Test") }, new Effects(), source));
            talentList.Add(new Talent(parent, "Fisherman", "Any Test involving fishing", "Initiative Bonus", "You are a very capable fisherman and know all the best ways to land fish. Assuming a large enough body of water is available, you are automatically assumed to be able to fish enough to feed yourself and a number of others equal to your level in Fisherman, assuming you choose to spend at least an hour or so with a line and bait. You may secure more fish in addition to this using the normal rules for foraging (see page 127).",
                new Effects(), new Effects() { new Effect(false, false, "Outdoor Survival SpecialConditionsForBonusSL", "+0 SL involving fishing on success\n", "Fisherman Test")}, new Effects(), source));

            // Flagellant's general "ExtraTalents" effect names Frenzy and is added once on first
            // purchase.
            talentList.Add(new Talent(parent, "Flagellant", "Any for resisting the Ruinous Powers", "Toughness Bonus", "You have dedicated your pain to the service of your God. Each day, you must spend half a bell (half an hour) praying as you maintain a number of Wounds suffered equal to your level in Flagellent. Until you next sleep, if you have the Frenzy Talent you may enter Frenzy immediately without testing.\n\n The Frenzy Talent is added to the Talent list of any career you are in. Should you fail to flagellate yourself on any given day, or allow your castigated flesh to be healed, you may not spend any Resilience or Resolve until you flagellate yourself again.",
                new Effects() { new Effect(false, false, "ExtraTalents", "Frenzy\n", "Flagellant") }, new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Flee!", "Athletics when Fleeing", "Agility Bonus", "When your life is on the line you are capable of impressive bursts of speed.Your Movement Attribute counts as 1 higher when Fleeing(see page 165).",
                new Effects(), new Effects() { new Effect(true, false, "Athletics SpecialConditionsForBonusSL", "+0 SL when Fleeing on success\n", "Flee! Test")}, new Effects(), source));

            // Fleet Footed applies three general effects once: +1 Movement, +2 Walk and +4 Run.
            talentList.Add(new Talent(parent, "Fleet Footed", "", "1", "You gain +1 to your Movement Attribute.",
                new Effects() { new Effect(true, false, "Movement", 1, "Fleet Footed"), new Effect(true, false, "Walk", 2, "Fleet Footed"), new Effect(true, false, "Run", 4, "Fleet Footed") }
                , new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Frenzy", "", "1", "You can Frenzy as described on page 190(or below).\n\nWith a Willpower Test, you can work yourself into a state of frenzy by psyching yourself up, howling, biting your shield, or similar. If you succeed, you become subject to Frenzy.\n\n While subject to Frenzy you are immune to all other psychology, and will not flee or retreat for any reason; indeed you must always move at full rate towards the closest enemy you can see in order to attack. Generally, the only Action you may take is a Weapon Skill Test or an Athletics Test to reach an enemy more quickly. Further, you may take a Free Action Melee Test each Round as you are throwing everything you have into your attacks. Lastly, you gain a bonus of +1 Strength Bonus, such is your ferocity. You remain in Frenzy until all enemies in your line of sight are pacified, or you receive the Stunned or Unconscious condition. After your Frenzy is over you immediately receive a Fatigued condition.",
                new Effects(), new Effects(), new Effects(),source));

            talentList.Add(new Talent(parent, "Frightening", "", "Strength Bonus", "Anyone sane thinks twice before approaching you. If you wish, you have a Fear Rating of 1 (see page 190). Add +1 to this number per extra time you have this Talent.",
                new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Furious Assault", "Melee when making extra attacks", "Agility Bonus", "Your blows follow one another in quick succession, raining down on your opponents with the fury of Ulric. Once per Round, if you hit an opponent in close combat, you may immediately spend an Advantage or your Move to make an extra attack (assuming you have your Move remaining).",
                new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL when making extra attack on success\n", "Furious Assault Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Gregarious", "Gossip Tests with travellers", "Fellowship Bonus", "You just like talking to other folk and it seems they like talking to you. You may reverse any failed Gossip Test if this allows the Test to succeed.",
                new Effects() { new Effect(false, false, "Gossip SpecialConditionsForBonusSL", "You may reverse any failed Gossip Test if this allows the Test to succeed.\n", "Gregarious") },
                new Effects() { new Effect(false, false, "Gossip SpecialConditionsForBonusSL", "+0 SL with travellers on success\n", "Gregarious Test") }, new Effects(), source));

            // Gunner's test modifier has no "on success" wording but keeps the "+0 " form the
            // rewrite needs.
            talentList.Add(new Talent(parent, "Gunner", "", "Dexterity Bonus", "You can reload blackpowder weapons with practiced ease. Add SL equal to your level in Gunner to any Extended Test to reload a Blackpowder weapon.",
                new Effects(), new Effects() { new Effect(false, false, "Ranged SpecialConditionsForBonusSL", "+0 SL to any Extended test to reload a Blackpowder Weapon\n", "Gunner Test") }, new Effects(), source));

            // Hardy has a repeating MaxWoundsModifier with modifier 0 and an Evaluate condition,
            // resubmitted with each level.
            talentList.Add(new Talent(parent, "Hardy", "", "Toughness Bonus", "You gain a permanent addition to your Wounds, equal to your Toughness Bonus.If your Toughness Bonus should increase, then the number of Wounds Hardy provides also increases.",
                new Effects(), new Effects(), new Effects() { new Effect(true, false, "MaxWoundsModifier", 0, "Hardy", new Evaluate("Truth $ GetCharacteristicBonus T $ 0")) }, source));

            // Hatred(<enemy>) entries reuse the Enemies array and carry no effects.
            foreach (string Hatred in Enemies)
            {
                talentList.Add(new Talent(parent, "Hatred(" + Hatred + ")", "Willpower (Resist " + Hatred + ")", "Willpower Bonus", "You are consumed with hatred for something in the Old World, as described on page 190. Each time you take this Talent you develop hatred for a new group(This could not be implemented with the current system, i recomend adding a note for every hated group). Examples you could take include: Beastmen, Greenskins, Monsters, Outlaws, Sigmarites, Undead, Witches.",
                new Effects(), new Effects(), new Effects(), source));
            }

            talentList.Add(new Talent(parent, "Holy Hatred", "", "Fellowship Bonus", "Your prayers drip with the hatred you feel for your blasphemous enemies. You deal +1 Damage with Miracles for each level in this Talent.",
                new Effects(), new Effects(), new Effects() { }, source));

            talentList.Add(new Talent(parent, "Holy Visions", "Intuition Tests when on holy ground", "Initiative Bonus", "You clearly see the great works of the Gods all around you. You automatically know when you enter Holy Ground, and may take an Intuition Test to receive visions (often obscure, and seen through the paradigm of your cult or individual belief-system) regarding the local area if significant events have occurred there in the past.",
                new Effects(), new Effects() { new Effect(false, false, "Intuition SpecialConditionsForBonusSL", "+0 SL when on holy ground on success\n", "Holy Visions Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Hunter's Eye", "Any Test to trail or capture game", "Initiative Bonus", "You are a skilled hunter and know all the best techniques to find game. When travelling through well-stocked lands, you are automatically assumed to be able to hunt down enough game to feed yourself and a number of others equal to your level in Hunter’s Eye, so long as you have time and the correct equipment. You may secure more food in addition to this using the normal rules for foraging (see page 127).",
                new Effects(), new Effects() { new Effect(false, false, "Outdoor Survival SpecialConditionsForBonusSL", "+0 SL to trail or capture game on success\n", "Hunter's Eye Test") }, new Effects(), source));
            talentList.Add(new Talent(parent, "Impassioned Zeal", "Charm when speaking about your cause", "Fellowship Bonus", "When you talk about your cause, case, or religion, your words fill with passion and fervent zeal. You may double your Fellowship for the purposes of determining the number of people influenced by your Public Speaking (see page 142) when talking about your cause.",
                new Effects(), new Effects() { new Effect(false, false, "Charm SpecialConditionsForBonusSL", "+0 SL when speaking about your cause on success\n", "Impassioned Zeal Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Implacable", "", "Toughness Bonus", "It takes a lot to finish you off. You can ignore the Wound loss from a Bleeding Condition. Each level in this Talent lets you ignore the Wound loss from an extra Bleeding Condition.",
                new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "In-fighter", "Melee when in-fighting, or to enter in-fighting", "Dexterity Bonus", "You are skilled at drawing in close to an opponent. You suffer no penalties for fighting against an opponent with a longer weapon than you. Further, if you use the optional rules for In-fighting (see page 297), gain a bonus of +10 to hit your opponent.",
                new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL when in-fighting, or to enter in-fighting on success\n", "In-fighter Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Inspiring", "Leadership during war", "Fellowship Bonus", "Your rousing words and pleas can turn the tide of a battle. Refer to the following table to see how many people you can now influence with your Leadership Skill (see page 126) when at war. Talent Taken: Number of soldiers influenced\n1: As normal × 5\n2: As normal × 10\n3: As normal × 20\n4: As normal × 50\n5: As normal × 100\n6: As normal × 200\n7: As normal × 500\n8: As normal × 1000\n9: All who can hear your inspiring voice",
                new Effects(), new Effects() { new Effect(false, false, "Leadership SpecialConditionsForBonusSL", "+0 SL when at war on success\n", "Inspiring Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Instinctive Diction", "Language (Magick) when casting", "Initiative Bonus", "You instinctively understand the language of Magick, and are capable of articulating the most complex phrases rapidly without error. You do not suffer a Miscast if you roll a double on a successful Language (Magick) Test.",
                new Effects(), new Effects() { new Effect(false, false, "Language Magick SpecialConditionsForBonusSL", "+0 SL when casting on success\n", "Instinctive Diction Test") }, new Effects(), source));

            // One Invoke talent per god in GodsExtension.AllGods, whose general effect lists that
            // god's miracles under "ManifestablePrayers".
            foreach (Gods god in GodsExtension.AllGods)
            {
                // (char)10 is the line-feed character, so miracle names are joined one per line
                // with no trailing separator.
                char sep = (char)10;
                List<Prayer> miracleList = Prayer.GetAllMiraclesLocal(parent, god);
                string miracleString = string.Join(sep, from x in miracleList select x.Name);
                string godName = Enum.GetName(typeof(Gods), god);
                talentList.Add(new Talent(parent, "Invoke(" + Enum.GetName(typeof(Gods), god) + ")", "", "1", "You are blessed by one of the Gods and can empower one of your Cult’s Miracles. " +
                    "Further, you may purchase extra miracles for 100 XP per miracle you currently know. So, if you already know 3 miracles, your next miracle costs 300 XP to purchase. Full rules for learning new miracles are provided in Chapter 7: Religion and Belief. " +
                    "Under normal circumstances, you may not learn more than one Invoke (Divine Lore) Talent. Further, you may not learn the " +
                    "Petty Magic or Arcane Magic Talents when you have the Invoke Talent. You can unlearn this Talent for 100 XP, but will lose all of your miracles if you do so, " +
                    "and will also garner the extreme disfavour of your God, with effects determined by your GM.",
                    new Effects() { new Effect(true, false, "ManifestablePrayers", miracleString, "Invoke("+ godName +")") }, new Effects(), new Effects(), source));
            }

            // Iron Jaw's test effect targets Endurance with Source "Iron Jaw Test".
            talentList.Add(new Talent(parent, "Iron Jaw", "Endurance tests to resist Stunned", "Toughness Bonus", "You are made of sturdy stuff and can weather even the strongest blows. Whenever you gain one or more Stunned Conditions, you may make an immediate Challenging (+0) Endurance Test to not take one of them, with each SL removing an extra Stunned Condition.",
                new Effects(), new Effects() {new Effect(false, false, "Endurance SpecialConditionsForBonusSL", "+0 SL when resisting Stunned on success\n", "Iron Jaw Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Iron Will", "Cool Tests to oppose Intimid", "Willpower Bonus", "You have an indomitable will of iron, and will never willingly bow down before another. Use of the Intimidate skill does not cause Fear in you, and will not stop you speaking out against the intimidating party.",
                new Effects(), new Effects() { new Effect(false, false, "Cool SpecialConditionsForBonusSL", "+0 SL to oppose Intimidate on success\n", "Iron Will Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Jump Up", "", "1", "You are hard to keep down. You may perform a Challenging (+0) Athletics Test to immediately regain your feet whenever you gain a Prone Condition. This Athletics Test is often modified by the Strength behind the blow that knocks you down: for every +10 Strength the blow has over your Toughness, you suffer a penalty of –10 to the Athletics Test, and vice versa .",
                new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Kingpin", "", "1", "You have earned an air of respectability despite your nefarious ways. You may ignore the Status loss of the Criminal Talent.",
                new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Lightning Reflexes", "", "1", "You gain a permanent +5 bonus to your starting Agility Characteristic(this does not count towards your Advances).",
                new Effects() { new Effect(true, false, "Ag StartingValue", 5, "Lightning Reflexes") }, new Effects(), new Effects(), source));

            // Linguistics' test effect targets the bare key "Language" rather than a "…
            // SpecialConditionsForBonusSL" key; its Source still matches the rewrite rule.
            talentList.Add(new Talent(parent, "Linguistics", "Language(All)", "Intelligence Bonus", "You have a natural affinity for languages. Given a month’s exposure to any Language, you count the associated Language Skill as a Basic Skill with a successful Intelligence Test(which can be attempted once per month).Note: Linguistics only works for languages used to frequently communicate with others, so does not work with Language(Magick).",
                new Effects() , new Effects() {new Effect(false, false, "Language", "+0 SL on success\n", "Linguistics Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Lip Reading", "Perception Tests concerning this Talent", "Initiative Bonus", "You can tell what people are saying by simply watching their lips; you do not need to hear what they are saying. If you have an unobstructed view of the speaker’s lower face, you can attempt a Perception Test to understand what they are saying.",
                new Effects(), new Effects() { new Effect(false, false, "Perception SpecialConditionsForBonusSL", "+0 SL when Lip Reading on success\n", "Lip Reading Test") }, new Effects(), source));

            // Luck carries a repeating +1 MaxFortuneModifier, submitted once for each level
            // bought.
            talentList.Add(new Talent(parent, "Luck", "", "Fellowship Bonus", "They say when you were born, Ranald smiled. Your maximum Fortune Points now equal your current Fate points plus the number of times you’ve taken Luck.",
                new Effects(), new Effects(), new Effects() {new Effect(true, false, "MaxFortuneModifier", 1, "Luck") }, source));

            talentList.Add(new Talent(parent, "Magical Sense", "Intuition Tests to detect Wizards", "Initiative Bonus", "You are able to sense the Winds of Magic in others. You may attempt an Average (+20) Intuition Test whenever you encounter a spellcaster. If you pass, you sense the target is a witch. Further if you score an Astounding Success (+6), can also determine the target’s highest Channelling Specialisation.",
                new Effects(), new Effects() { new Effect(false, false, "Intuition SpecialConditionsForBonusSL", "+0 SL to detect Wizards on success\n", "Magical Sense Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Magic Resistance", "", "Toughness Bonus", "You are resistant to magic. The SL of any spell affecting you is reduced by 2 per point you have in this Talent. The SL of a spell is only modified by the highest Magic Resistance Talent within its target area. Further, you may never learn the Arcane Magic, Bless, Invoke, Petty Magic, or Witch! Talents.",
                new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Magnum Opus", "", "None", "You are an undisputed master in your field, able to create work of such incredible complexity others can but sit back and marvel at your genius.Each time you take this Talent you may create a single, extraordinary work of art with one of your Art or Trade Skills.This work is unrivalled in your field, a unique piece that will always impress, giving bonuses as determined by the GM, most commonly to Fellowship Tests from those who have witnessed your astounding work.Selling the piece will net you at least ten times its normal value, and sometimes significantly more than this.",
                new Effects(), new Effects(), new Effects(), source));

            // Marksman, like the other "StartingValue" talents below, adds 5 once to one
            // characteristic's starting value and is capped at "1".
            talentList.Add(new Talent(parent, "Marksman", "", "1", "You gain a permanent +5 bonus to your starting Ballistic Skill (this does not count towards your Advances).",
                new Effects() { new Effect(true, false, "BS StartingValue", 5, "Marksman") }, new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Master of Disguise", "Entertain (Acting) when being someone else", "Fellowship Bonus", "You are an expert at taking on the appearance and mannerisms of others. With nothing but posture changes, face twisting, and careful use of appropriate clothing, you no longer look like yourself without having to use a Disguise Kit.",
                new Effects(), new Effects() { new Effect(false, false, "Entertain Acting SpecialConditionsForBonusSL", "+0 SL when being someone else on success\n", "Master of Disguise Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Master Orator", "", "Fellowship Bonus", "You are skilled at firing up crowds. You gain a gain a SL bonus equal to your levels of Master Orator to any Charm Test when Public Speaking before a crowd.",
                new Effects(), new Effects() { new Effect(false, false, "Charm SpecialConditionsForBonusSL", "+0 SL when Public Speaking before a crowd\n", "Master Orator Test") }, new Effects(), source));

            // Master Tradesman per trade; the general group is empty, so only the test effect is
            // registered.
            foreach (string skill in Skill.Trades)
            {
                talentList.Add(new Talent(parent, "Master Tradesman(" + skill + ")", "Any appropriate Extended Trade Tests", "Dexterity Bonus", "You are exceptionally skilled at your specified Trade skill. You reduce the required SL of any Extended Test using your Trade Skill by the level of your Master Tradesman Talent.",
                    new Effects() { }, new Effects() { new Effect(true, false, "Trade " + skill + " SpecialConditionsForBonusSL", "+0 SL for appropriate Extended Tests on success\n", "Master Tradesman(" + skill + ") Test") }, new Effects(), source));
            }
            // Menacing has two test effects with the same target and Source "Menacing Test"; both
            // are rewritten to the level.
            talentList.Add(new Talent(parent, "Menacing", "Intimidate", "Strength Bonus", "You have an imposing presence. When using the Intimidate Skill, gain a SL bonus equal to your levels of Menacing.",
                new Effects(), new Effects() { new Effect(false, false, "Intimidate", "+0 SL on success\n", "Menacing Test"),
                    new Effect(false, false, "Intimidate", "+0 SL\n", "Menacing Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Mimic", "Entertain (Acting) Tests where accents are important", "Initiative Bonus", "You have a good ear for accents and dialects, and can reproduce them accurately.You may replicate any accent you are exposed to for at least a day with an Initiative Test; this Test may be attempted once per day.Once passed, you may always mimic the accent, and locals will believe you to be one of their own.",
                new Effects(), new Effects() { new Effect(true, false, "Entertain Acting SpecialConditionsForBonusSL", "+0 SL when accents are important on success\n", "Mimic Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Night Vision", "Perception tests in low-light conditions", "Initiative Bonus", "You can see very well in natural darkness. Assuming you have at least a faint source of light(such as starlight, moonlight, or bioluminescence) you can see clearly for 20 yards per level of Night Vision.Further, you can extend the effective illumination distance of any light sources by 20 yards per level of Night Vision.",
                new Effects(), new Effects() { new Effect(true, false, "Perception SpecialConditionsForBonusSL", "+0 SL in low-light conditions on success\n", "Night Vision Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Nimble Fingered", "", "1", "You gain a permanent +5 bonus to your starting Dexterity (this does not count towards your Advances).",
                new Effects() { new Effect(true, false, "Dex StartingValue", 5, "Nimble Fingered") }, new Effects(), new Effects(), source));

             // Noble Blood and Nose for Trouble carry no effects.
             talentList.Add(new Talent(parent, "Noble Blood", "", "1", "You are either born into the nobility, or otherwise elevated to it by in -game events.Assuming you are dressed appropriately, you are always considered of higher Status than others unless they also have the Noble Blood Talent, where Status is compared as normal.",
                new Effects(), new Effects(), new Effects(), source));

             talentList.Add(new Talent(parent, "Nose for Trouble", "Any Test to spot Troublemakers", "Initiative Bonus", "You are used to getting into, and preferably out of, trouble. You may attempt an Intuition Test to spot those seeking to cause trouble or seeking to cause you harm, even if normally you would not be allowed a Test (because of Talents or a Spell, for example). This Test will likely be Opposed if others are hiding, and the GM may prefer to take this Test on your behalf in secret so you do not know the results should you fail. If any troublemakers you spot start combat, you may ignore any Surprised Condition they would normally inflict.",
                new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Numismatics", "Evaluate to establish the worth of coins", "Initiative Bonus", "You are well versed with the different coinage of the Old World, and are adept at determining their value. You can judge the true value of a coin by experience alone, not even requiring a Test. Further, you can identify forged coins with a Simple Evaluate Test; it is never Opposed by the SL of the Forger.",
                new Effects(), new Effects() { new Effect(false, false, "Evaluation SpecialConditionsForBonusSL", "+0 SL to establish the worth of coins on success\n", "Numismatics Test")}, new Effects(), source));

            talentList.Add(new Talent(parent, "Old Salt", "Sail (any Sea-worthy Vessels)", "Agility Bonus", "You are an experienced seaman, and are very used to sea life. You can ignore all negative modifiers to Tests at sea derived from poor weather, rolling ships, and similar. Further, you count as two seamen towards the minimum number of crew to pilot a sea-going vessel.",
                new Effects(), new Effects() { new Effect(false, false, "Sail SpecialConditionsForBonusSL", "+0 SL with any sea-worthy Vessels on success\n", "Old Salt Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Orientation", "Navigation", "Initiative Bonus", "You have an instinctual feel for direction. You automatically know which direction is north with a glimpse at the stars, trees, or whatever other signs you are familiar with.",
                new Effects(), new Effects() { new Effect(true, false, "Navigation SpecialConditionsForBonusSL", "+0 SL on success\n", "Orientation Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Panhandler", "Charm (Begging)", "Fellowship Bonus", "You are a skilled beggar, able to get even the most jaded individual to contribute to your cause. You can perform a Charm Test every half hour when Begging, not every hour (see page 120).",
                new Effects(), new Effects() { new Effect(false, false, "Charm SpecialConditionsForBonusSL", "+0 SL when begging on success\n", "Panhandler Test") }, new Effects(), source));

            // Perfect Pitch puts its -5 XP cost modifier in the repeating group, while Artistic
            // and Craftsman put theirs in the general group, so this one is resubmitted on every
            // level.
            talentList.Add(new Talent(parent, "Perfect Pitch", "Entertain(Singing), Language(Tonal Languages, such as Elthárin, Cathayan, and Magick)", "Initiative Bonus", "You have perfect pitch, able to replicate notes perfectly and identify them without even making a Test.Further, add Entertain (Singing) to any Career you enter; if it is already in your Career, you may instead purchase the Skill for 5 XP fewer per Advance.",
                new Effects() { new Effect(false, false, "ExtraSkills", "Entertain(Singing)\n", "Perfect Pitch")},
                new Effects() { new Effect(true, false, "Entertain Singing SpecialConditionsForBonusSL", "+0 SL on success\n", "Perfect Pitch Test"),
                new Effect(true, false, "Language Magick SpecialConditionsForBonusSL", "+0 SL on success\n", "Perfect Pitch Test"),
                    new Effect(true, false, "Language Elthárin SpecialConditionsForBonusSL", "+0 SL on success\n", "Perfect Pitch Test"),
                    new Effect(true, false, "Language Cathayan SpecialConditionsForBonusSL", "+0 SL on success\n", "Perfect Pitch Test")}, new Effects() { new Effect(true, false, "Entertain Singing XpCostModifier", -5, "Perfect Pitch", new Evaluate("CanLearnSkill Entertain(Singing) $ -5 $ 0")) }, source));

            var PettySpells = Spell.GetAllPettySpellsLocal(parent);
            // Every petty spell name, with null names replaced by "", one per line, followed by a
            // trailing newline.
            string PettySpellName = String.Join((char)10, from x in PettySpells select x.Name ?? "")+"\n";
            talentList.Add(new Talent(parent, "Petty Magic", "", "1", "You have the spark to cast magic within you and have mastered techniques to control it at a basic level." +
                "When you take this Talent, you manifest, and permanently memorise, a number of spells equal to your Willpower Bonus." +
                "You can learn extra Petty spells for the following cost in XP.\nNo. of Petty Spells Currently Known \t XP Cost for a new spell\nWillpower Bonus × 1 \t 50 XP\nWillpower Bonus × 2 \t 100 XP\nWillpower Bonus × 3 \t 150 XP\nWillpower Bonus × 4 200 XP",
                
                new Effects() { new Effect(true, false, "MemorizeableSpells", PettySpellName, "Petty Magic") },
                new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Pharmacist", "Trade(Apothecary)", "Intelligence Bonus", "You are highly skilled at pharmacy, better able than most to make pills, ointments, unguents, oils, creams, and more.You may reverse any failed Trade(Apothecary) test if this allows the Test to succeed.",
                new Effects(), new Effects() { new Effect(true, false, "Trade Apothecary SpecialConditionsForBonusSL", "+0 SL on success\n", "Pharmacist Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Pilot", "Row or Sail Tests while navigating unsure waters", "Initiative Bonus", "You are skilled at leading vessels through dangerous waters. If you fail a Test to pass through dangerous waters, you may reverse the result if it will score a success; however, if you do so, you may not score more than +1 SL as you catch the incoming danger at the last moment.",
                new Effects(), new Effects() { new Effect(false, false, "Row SpecialConditionsForBonusSL", "+0 SL while navigating unsure waters on success\n", "Pilot Test"),
                    new Effect(false, false, "Sail SpecialConditionsForBonusSL", "+0 SL while navigating unsure waters on success\n", "Pilot Test") }, new Effects() , source));

            // Public Speaker has no effects; its description's table is text only.
            talentList.Add(new Talent(parent, "Public Speaker", "", "Fellowship Bonus", "You are a skilled orator and know how to work large groups of people. Refer to the following table to see how many people you can now influence with your Charm Skill (see page 120) when Public Speaking. Talent Taken: Number influenced\n1: As normal × 5\n2: As normal × 10\n3: As normal × 20\n4: As normal × 50\n5: As normal × 100\n6: As normal × 200\n7: As normal × 500\n8: As normal × 1000\n9: All who can hear your golden voice", new Effects(), new Effects(), new Effects(), source));

            // Pure Soul carries a repeating +1 MaxCorruptionPointsModifier, submitted once per
            // level.
            talentList.Add(new Talent(parent, "Pure Soul", "", "Willpower Bonus", "Your soul is pure, quite resistant to the depredations of Chaos. You may gain extra Corruption points equal to your level of Pure Soul before having to Test to see if you become corrupt.",
                new Effects(), new Effects(), new Effects() { new Effect(true, false, "MaxCorruptionPointsModifier", 1, "Pure Soul") }, source));

            talentList.Add(new Talent(parent, "Rapid Reload", "", "Dexterity Bonus", "You can reload ranged weapons with practiced ease. You add SL equal to your level in Rapid Reload to any Test to reload a ranged weapon.", new Effects(),
                new Effects() { new Effect(false, false, "Ranged SpecialConditionsForBonusSL", "+0 SL to any Extended test to reload a weapon\n", "Rapid Reload Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Reaction Strike", "Initiative Tests concerning this Talent", "Initiative Bonus", "Your fast reactions have allowed you to fell many opponents before they have even swung their blades. When you are Charged, you may attempt a Challenging (+0) Initiative Test to gain an immediate Free Attack outside the normal turn sequence. This attack is resolved with whatever weapon you are carrying in your primary hand. You may make as many Reaction Strikes in a Round as you have levels in this Talent, but can only attack each individual charger once each.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Read/Write", "", "1", "You are one of the rare literate individuals in the Old World. You are assumed to be able to read and write(if appropriate) all of the Languages you can speak.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Relentless", "", "Agility Bonus", "When you have your mind set on a target, there is nothing anyone can do to stop you reaching them. If you use Advantage when Disengaging, you may keep a number of Advantage equal to your level of Relentless. Further, you may use Advantage to Disengage even if you have lower Advantage than your opponents.", new Effects(), new Effects(), new Effects(), source));

            // Five Resistance entries (Magic, Poison, Disease, Mutation, Chaos) with no effects;
            // Lookup("Resistance(any)") returns all five.
            talentList.Add(new Talent(parent, "Resistance(Magic)", "All those to resist the associated Threat", "Toughness Bonus", "Your strong constitution allows you to more readily survive a specific threat.You may automatically pass the first Test to resist the specified threat, such as Magic, Poison, Disease, Mutation, every session.If SL is important, use your Toughness Bonus as SL for the Test.", new Effects(), new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Resistance(Poison)", "All those to resist the associated Threat", "Toughness Bonus", "Your strong constitution allows you to more readily survive a specific threat.You may automatically pass the first Test to resist the specified threat, such as Magic, Poison, Disease, Mutation, every session.If SL is important, use your Toughness Bonus as SL for the Test.", new Effects(), new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Resistance(Disease)", "All those to resist the associated Threat", "Toughness Bonus", "Your strong constitution allows you to more readily survive a specific threat.You may automatically pass the first Test to resist the specified threat, such as Magic, Poison, Disease, Mutation, every session.If SL is important, use your Toughness Bonus as SL for the Test.", new Effects(), new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Resistance(Mutation)", "All those to resist the associated Threat", "Toughness Bonus", "Your strong constitution allows you to more readily survive a specific threat.You may automatically pass the first Test to resist the specified threat, such as Magic, Poison, Disease, Mutation, every session.If SL is important, use your Toughness Bonus as SL for the Test.", new Effects(), new Effects(), new Effects(), source));
            talentList.Add(new Talent(parent, "Resistance(Chaos)", "All those to resist the associated Threat", "Toughness Bonus", "Your strong constitution allows you to more readily survive a specific threat.You may automatically pass the first Test to resist the specified threat, such as Magic, Poison, Disease, Mutation, every session.If SL is important, use your Toughness Bonus as SL for the Test.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Resolute", "", "Strength Bonus", "You launch into attacks with grim determination. Add your level of Resolute to your Strength Bonus when you Charge.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Reversal", "Melee when defending", "Weapon Skill Bonus", "You are used to desperate combats, able to turn even the direst circumstances to your Advantage. If you win an Opposed Melee Test, instead of gaining +1 Advantage, you may take all your opponent’s Current Advantage. If you do this, you do not cause any Damage, even if it is your Turn in the Round.", new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL when defending on success\n", "Reversal Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Riposte", "Melee when defending", "Agility Bonus", "Conforming to ‘the best defence is offence’, you respond to an incoming attack with a lightning-fast counterstrike of your own. If your weapon has the Fast quality, you may cause Damage when you are attacked, just as if it was your Action. You can Riposte a number of attacks per round equal to your Riposte level.", new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL when defending on success\n", "Riposte Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "River Guide", "Any Lore Test concerning river matters", "Initiative Bonus", "You know all the tricks for navigating dangerous rivers. You don’t need to Test for passing through dangerous stretches of water until the Difficulty for doing so is –10 or lower — you automatically pass all Tests easier than this. Further, if you have the appropriate Lore (Local) Skill, you need never Test for navigating dangerous waters — you are assumed to know the route through.", new Effects(), new Effects() { new Effect(false, false, "Lore SpecialConditionsForBonusSL", "+0 SL concerning river matters on success\n", "River Guide Test") }, new Effects(), source));

            // Robust carries six repeating +1 AP effects, one per hit location, all resubmitted
            // with each level.
            talentList.Add(new Talent(parent, "Robust", "", "Toughness Bonus", "You are as tough as old boots and just soak up damage. You reduce all incoming Damage by an extra + 1 per time you have taken the Robust Talent, even if the Damage cannot normally be reduced, but still suffer a minimum of 1 Wound from any Damage source.", new Effects(), new Effects(), new Effects { new Effect(true, false, "HeadAP", 1, "Robust"), new Effect(true, false, "BodyAP", 1, "Robust"),
            new Effect(true, false, "LeftArmAP", 1, "Robust"),new Effect(true, false, "RightArmAP", 1, "Robust"),
            new Effect(true, false, "LeftLegAP", 1, "Robust"),new Effect(true, false, "RightLegAP", 1, "Robust")}, source));

            talentList.Add(new Talent(parent, "Roughrider", "Ride (Horse) when in combat", "Agility Bonus", "You are at home in the saddle in even the most difficult of circumstances, and know how to get the best out of your mount during conflict. Assuming you have the Ride skill, you can direct your mount to take an Action, not just a Move, without a Ride test.", new Effects(), new Effects() { new Effect(false, false, "Ride SpecialConditionsForBonusSL", "+0 SL when in combet on success\n", "Roughrider Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Rover", "Stealth Tests in a Rural environment", "Agility Bonus", "You are at home roaming the wild places. When using Stealth in a rural environment, bystanders do not get passive Perception Tests to detect you; they can only spot you if they are specifically on look-out, or watching for hidden spies.", new Effects(), new Effects() { new Effect(false, false, "Stealth SpecialConditionsForBonusSL", "+0 SL in a Rural environment on success\n", "Rover Test") }, new Effects(), source));
            // One Savant(<lore>) entry per name in Skill.Lores, each with a test effect on "Lore
            // <lore>".
            foreach (string Lore in Skill.Lores)
            {
                talentList.Add(new Talent(parent, "Savant(" + Lore + ")", "Lore(" + Lore + ")", "Intelligence Bonus", "You are exceptionally learned, and have a significant degree of specialised knowledge in a single field of study." +
                "You automatically know a number of pieces of correct information equal to you Savant(Lore) level about a relevant issue without having to test your Lore Skill." +
                "Testing, as always, will provide yet more information as normal as determined by the GM.", new Effects(), new Effects() { new Effect(true, false, "Lore " + Lore + " SpecialConditionsForBonusSL", "+0 SL on success\n", "Savant(" + Lore + ") Test") }, new Effects(), source));
            }
            talentList.Add(new Talent(parent, "Savvy", "", "1", "You gain a permanent +5 bonus to your starting Intelligence Characteristic(this does not count towards your Advances).",
                new Effects() { new Effect(true, false, "Int StartingValue", 5, "Savvy") }, new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Scale Sheer Surface", "Climb", "Strength Bonus", "You are an exceptional climber. You can attempt to climb even seemingly impossible surfaces such as sheer fortifications, ice shelves, plastered walls, and similar, and you ignore any penalties to Climb Tests derived from the difficulty of the surface climbed.", new Effects(), new Effects() { new Effect(false, false, "Climb SpecialConditionsForBonusSL", "+0 SL on success\n", "Scale Sheer Surface Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Schemer", "Intelligence Tests concerning this Talent", "Intelligence Bonus", "You are a master of politics and see conspiracy around every corner. Once per session, you may ask the GM one question regarding a political situation or entangled web of social connections; the GM will perform a secret Intelligence Test and provide you some observations regarding the situation based upon your SL.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Sea Legs", "All those taken to resist Sea Sickness", "Toughness Bonus", "You are used to the rolling motion of the oceans, and are very unlikely to get sea sick, even in the worst storms. Under normal conditions at sea, you need never Test to see if you become Sea Sick. At other times (such as a storm, or a magically induced bout of Sea Sickness), you can ignore any penalties to Tests to avoid Sea Sickness.", new Effects(), new Effects(), new Effects(), source));

            // Seasoned Traveller's -5 XP modifier on "Lore Local" is a general effect without an
            // Evaluate condition, applied once.
            talentList.Add(new Talent(parent, "Seasoned Traveller", "Any Lore Test concerning local detail", "Intelligence Bonus", "You are an inquisitive soul who has travelled far and wide, learning all manner of local information. Add Lore (Local) to any Career you enter; if it is already in Career, you may purchase the Skill, both times — a different Speciality each time, such as Altdorf, Vorbergland, or Ubersreik — for 5 XP fewer per Advance.", new Effects() { new Effect(false, false, "ExtraSkills", "Lore(Local)\n", "Seasoned Traveller"), new Effect(false, false, "Lore Local XpCostModifier", -5, "Seasoned Traveller") },
                new Effects() { new Effect(false, false, "Lore SpecialConditionsForBonusSL", "+0 SL concerning local detail on success\n", "Seasoned Traveller Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Second Sight", "Any Test to detect the Winds of Magic", "Initiative Bonus", "You can perceive the shifting Winds of Magic that course from the Chaos Gates at the poles of the world. You now have the Sight (see page 233).", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Secret Identity", "Entertain (Acting) Tests to support your secret identities", "Intelligence Bonus", "You maintain a secret identity that allows you to appear richer, or perhaps poorer, than you actually are. With GM permission, choose any one Career. As long as you are dressed appropriately, you may use the Social Status of the chosen Career you masquerade as rather than your own for modifying Fellowship Tests, and can even ignore the Criminal Talent. However, maintaining this identity will require Entertain (Acting) rolls when you encounter those who may recognise your falsehood. You may create a new Secret Identity for each level you have in this Talent.",
                new Effects(), new Effects() { new Effect(false, false, "Entertain Acting SpecialConditionsForBonusSL", "+0 SL to support your secret identities on success\n", "Secret Identity Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Shadow", "Any Test involving Shadowing", "Agility Bonus", "You are skilled at following people without being spotted. You may use the Shadowing rules on page 130 without doing a Combined Test. Instead you test against just your Perception or your Stealth Skill, whichever is higher.", new Effects(), new Effects() { new Effect(false, false, "Stealth SpecialConditionsForBonusSL", "+0 SL involving Shadowing on success\n", "Shadow Test"), new Effect(false, false, "Perception SpecialConditionsForBonusSL", "+0 SL involving Shadowing on success\n", "Shadow Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Sharp", "", "1", "You gain a permanent +5 bonus to your starting Initiative Characteristic(this does not count towards your Advances).",
                new Effects() { new Effect(true, false, "I StartingValue", 5, "Sharp") }, new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Sharpshooter", "", "1", "You can make aimed shots of exceptional accuracy. You ignore any negative Difficulty modifiers to Ranged Tests due to the size of your target.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Shieldsman", "Any Test to defend with a shield", "Strength Bonus", "You are skilled at using your shield to manoeuvre others in combat so you can take advantage of a desperate situation. When using a Shield to defend, you gain Advantage equal to the number of levels you have in Shieldsman if you lose the Opposed Test.", new Effects(), new Effects() { new Effect(false, false, "Melee Basic SpecialConditionsForBonusSL", "+0 SL to defend with a shield on success\n", "Shieldsman Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Sixth Sense", "Intuition Tests involving your Sixth Sense", "Initiative Bonus", "You get a strange feeling when you are threatened, and can react accordingly.The GM may warn you if you are walking into danger; this will normally come after a secret Intuition Test on your behalf.Further, you may ignore Surprise if you pass an Intuition Test.", new Effects(), new Effects() { new Effect(true, false, "Intuition SpecialConditionsForBonusSL", "+0 SL involving your Sixth Sense on success\n", "Sixth Sense Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Slayer", "", "1", "When determining Damage use your opponent’s Toughness Bonus as your Strength Bonus if it is higher; always determine this before any other rules modify your Strength or Strength Bonus. Further, if your target is larger than you, and your score a Critical (see page 159), multiply all melee Damage you cause by the number of steps larger your target is (so, 2 steps = ×2, 3 steps = ×3, and so on); this multiplication is calculated after all modifiers are applied. See page 341 for more about Size .", new Effects(), new Effects(), new Effects(), source));

            // Small applies three wound-multiplier effects once, as general effects.
            talentList.Add(new Talent(parent, "Small", "", "1", "You are much shorter than most folk in the Old World. The full rules for different Sizes are found in Chapter 12: Bestiary on page 341.",
                new Effects() { new Effect(true, true, "WoundsStrengthMultiplier", 0, "Small"), new Effect(true, true, "WoundsToughnessMultiplier", 2, "Small"), new Effect(true, true, "WoundsWillpowerMultiplier", 1, "Small") }, new Effects(), new Effects(), source));

            // Sniper uses the numeric cap "4".
            talentList.Add(new Talent(parent, "Sniper", "Ranged (Long-Extreme Range)", "4", "Distance is of no import to your shooting skills, and you are just as adept at picking off far away targets as those nearby.You suffer no penalties for shooting at Long range, and half the penalties for Extreme range.", new Effects(), new Effects() { new Effect(false, false, "Ranged SpecialConditionsForBonusSL", "+0 SL for Long-Extreme Range on success\n", "Sniper Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Speedreader", "Research and Language Tests where speed of reading is important", "Intelligence Bonus", "You read books at a voracious pace. You may reverse a failed Research Test (make singular if previous suggestion is taken) if this will grant success. If the speed at which you read is important during combat, a successful Language Test lets you read and fully comprehend a number of pages per Round equal to your SL plus Speedreader level (minimum of 1, even if you fail the Test).", new Effects(), new Effects() { new Effect(false, false, "Research SpecialConditionsForBonusSL", "+0 SL where speed of reading is important on success\n", "Speedreader Test"), new Effect(false, false, "Language SpecialConditionsForBonusSL", "+0 SL where speed of reading is important on success\n", "Speedreader Test") }, new Effects(), source));

            // Sprinter applies +2 Run once through its general group and a rewritable Athletics
            // test effect.
            talentList.Add(new Talent(parent, "Sprinter", "Athletics Tests concerning Running", "Strength Bonus", "You are a swift runner. Your Movement Attribute counts as 1 higher when Running.", new Effects() { new Effect(true, false, "Run", 2, "Sprinter") }, new Effects() { new Effect(false, false, "Athletics SpecialConditionsForBonusSL", "+0 SL concerning Running on success\n", "Sprinter Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Step Aside", "Dodge Tests to activate this Talent", "Agility Bonus", "You are skilled at being where enemy weapons are not. If you use Dodge to defend against an incoming attack and win the Opposed Test, you may move up to 2 yards as you dive away, and no longer count as Engaged. None of your opponents will gain a Free Attack when you do this.", new Effects(), new Effects() { new Effect(false, false, "Dodge SpecialConditionsForBonusSL", "+0 SL to Step Aside on success\n", "Step Aside Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Stone Soup", "Endurance Tests to resist hunger", "Toughness Bonus", "You are used to getting by with less, and know how to survive lean times. You can subsist on half the amount of food required without any negative penalties (bar feeling really hungry), and need only test for Starvation every 3 days, not 2 (see page 181).", new Effects(), new Effects() { new Effect(false, false, "Endurance SpecialConditionsForBonusSL", "+0 SL to resist hunger on success\n", "Stone Soup Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Stout-hearted", "Cool Tests to remove Broken Conditions", "Willpower Bonus", "No matter how bad things get, you always seem to come back for more. You may attempt a Cool Test to remove a Broken Condition at the end of each of your Turns as well as at the end of the Round (see page 168 for more on this).", new Effects(), new Effects() { new Effect(false, false, "Cool SpecialConditionsForBonusSL", "+0 SL to remove Broken Conditions on success\n", "Stout-hearted Test") }, new Effects(), source));

            // Terrain names for the Strider(<terrain>) entries built in the loop below.
            var terains = new string[] { "Coastal", "Deserts", "Marshes", "Rocky", "Tundra", "Woodlands" };
            foreach (string terrain in terains)
            {
                talentList.Add(new Talent(parent, "Strider(" + terrain + ")", "Athletics Tests to traverse " + terrain, "Agility Bonus", "You are experienced in traversing difficult ground. You ignore all movement penalties when crossing over or through a specified terrain. Typical specialities include: Coastal, Deserts, Marshes, Rocky, Tundra, Woodlands.", new Effects(), new Effects() { new Effect(false, false, "Athletics SpecialConditionsForBonusSL", "+0 SL to travers " + terrain + " on success\n", "Strider(" + terrain + ") Test") }, new Effects(), source));
            }
            // Strike Mighty Blow carries a repeating +1 "Melee Damage" effect per level.
            talentList.Add(new Talent(parent, "Strike Mighty Blow", "", "Strength Bonus", "You know how to hit hard! You deal your level of Strike Mighty Blow in extra Damage with melee weapons.", new Effects(), new Effects(), new Effects() { new Effect(false, false, "Melee Damage", 1, "Strike Mighty Blow") }, source));

            talentList.Add(new Talent(parent, "Strike to Injure", "", "Initiative Bonus", "You are an expert at striking your enemies most vulnerable areas. You inflict your level of Strike to Injure in additional Wounds when you cause a Critical Wound.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Strike to Stun", "Melee Tests when Striking to Stun", "Weapon Skill Bonus", "You know where to hit an opponent to bring him down fast. You ignore the ‘Called Shot’ penalty to strike the Head Hit Location when using a melee weapon with the Pummel Quality (see page 298). Further, you count all improvised weapons as having the Pummel Quality.", new Effects(), new Effects() { new Effect(false, false, "Melee SpecialConditionsForBonusSL", "+0 SL when Striking to Stun on success\n", "Strike to Stun Test") }, new Effects(), source));

            // Strong Back has Row and Swim test effects that follow the level, plus a repeating +1
            // MaxEncumbranceModifier per level.
            talentList.Add(new Talent(parent, "Strong Back", "Row and Swim", "Strength Bonus", "You have a strong back that is used to hard work. You may add your levels in Strong Back to your SL in any Opposed Strength Tests, and can carry additional Encumbrance points of trappings (see page 293) equal to your level of Strong Back.", new Effects(), new Effects() { new Effect(false, false, "Row SpecialConditionsForBonusSL", "+0 SL on success\n", "Strong Back Test"), new Effect(false, false, "Swim SpecialConditionsForBonusSL", "+0 SL on success\n", "Strong Back Test") }, new Effects() { new Effect(true, false, "MaxEncumbranceModifier", 1, "Strong Back") }, source));

            talentList.Add(new Talent(parent, "Strong Legs", "", "Strength Bonus", "You have strong legs able to carry you great distances when you jump.Add your Strong Legs level to your SL in any Athletics Tests involving Leaping(see page 166).", new Effects(), new Effects(), new Effects(), source));

            // Strong-minded carries a repeating +1 MaxResolveModifier per level.
            talentList.Add(new Talent(parent, "Strong-minded", "", "Willpower Bonus", "You are the epitome of determination and resolve. Add your level in Strong Minded to your maximum Resolve pool.", new Effects(), new Effects(), new Effects() { new Effect(true, false, "MaxResolveModifier", 1, "Strong-minded") }, source));

            talentList.Add(new Talent(parent, "Strong Swimmer", "Swim", "Strength Bonus", "You are an especially strong swimmer and used to holding your breath for a long time underwater. Gain a bonus of your level in Strong Swimmer to your Toughness Bonus for the purposes of holding your breath.", new Effects(), new Effects() { new Effect(false, false, "Swim SpecialConditionsForBonusSL", "+0 SL on success\n", "Strong Swimmer Test") }, new Effects(), source));

            // Sturdy's repeating MaxEncumbranceModifier is 2, so each level submits another +2.
            talentList.Add(new Talent(parent, "Sturdy", "Strength Tests when lifting", "Strength Bonus", "You have a brawny physique, or are very used to carrying things. Increase the number of Encumbrance Points you can carry by your Sturdy level x 2.", new Effects(), new Effects(), new Effects() { new Effect(true, false, "MaxEncumbranceModifier", 2, "Sturdy") }, source));

            talentList.Add(new Talent(parent, "Suave", "", "1", "You gain a permanent +5 bonus to your starting Fellowship Characteristic(this does not count towards your Advances).",
                new Effects() { new Effect(true, false, "Fel StartingValue", 5, "Suave") }, new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Super Numerate", "Evaluate, Gamble", "Intelligence Bonus", "You have a gift for calculation and can work out the solution to most mathematical problems with ease.You may use a simple calculator to represent what your PC is capable of mentally computing.", new Effects(), new Effects() { new Effect(true, false, "Evaluate SpecialConditionsForBonusSL", "+0 SL on success\n", "Super Numerate Test"), new Effect(true, false, "Gamble SpecialConditionsForBonusSL", "+0 SL on success\n", "Super Numerate Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Supportive", "Social Tests to influence a superior", "Fellowship Bonus", "You know what to say and when to make the most impact upon your superiors. When you successfully use a social Skill to influence those with a higher Status tier, you can choose to either use your rolled SL, or the number rolled on your units die. So, a successful roll of 46 could be used for +6 SL.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Sure Shot", "", "Initiative Bonus", "You know how to find the weak spots in a target’s armour. When you hit a target with a Ranged weapon, you may ignore Armour Points equal to your Sure Shot level.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Surgery", "Heal Tests outside combat rounds; i.e. when you have time to do it ‘properly’", "Intelligence Bonus", "You are a surgeon, able to open and close the flesh in order to heal others. You can treat any Critical Wound marked as needing Surgery. You can also perform surgery to resolve internal issues with an Extended Challenging (+0) Heal Test with a target SL determined by the GM (usually 5–10) depending upon the difficulty of the procedure at hand. This will cause 1d10 Wounds and 1 Bleeding Condition per Test, meaning surgery has a high chance of killing a patient if the surgeon is not careful. After surgery, the patient must pass an Average (+20) Endurance Test or gain a Minor Infection (see page 187).", new Effects(), new Effects() { new Effect(false, false, "Heal SpecialConditionsForBonusSL", "+0 SL outside combat on success\n", "Surgery Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Tenacious", "Endurance Tests for enduring hardships", "Toughness Bonus", "You never give up, no matter how impossible your travails appear. You can double the length of time successful Endurance Tests allow you to endure a hardship. This includes enduring prolonged riding, exposure, rituals, and similar adversities.", new Effects(), new Effects() { new Effect(false, false, "Endurance SpecialconditionsForBonusSL", "+0 SL for enduring hardship on success\n", "Tenacious Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Tinker", "Trade Tests to repair broken items", "Dexterity Bonus", "You are somewhat of a Johann-of-all-trades, able to repair almost anything.You count all non - magical Trade Skills as Basic when repairing broken items.", new Effects(), new Effects() { new Effect(false, false, "Trade SpecialConditionsForBonusSL", "+0 SL to repair broken items on success\n", "Tinker Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Tower of Memories", "", "Intelligence Bonus", "A recollection technique first instigated by the Cult of Verena, reputedly from Elven practices taught by the Loremasters of Hoeth, Tower of Memories allows you to perfectly recall a sequence of facts by storing them in an imaginary spire. You can recall a sequence as long as your Intelligence without having to make a Test. For every 10 more items you attempt to memorise, you must make an increasingly difficult Intelligence Test to recall the list correctly, starting at Very Easy (+60) for +10, Easy (+40) for +20, Average (+0) for +30, and so on. Beyond it’s obvious utility for Gamble Tests, where having this Talent adds a bonus of +20 to +60 depending upon how useful recalling sequences is to the game at hand, the GM can apply bonuses to other Tests as appropriate. Each time you take this Talent you may recall an extra sequence without having to forget a previously stored one.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Trapper", "Perception Tests to spot traps, Set Trap", "Initiative Bonus", "You are skilled at spotting and using traps. You may take a Perception Test to spot traps automatically without having to tell the GM of your intention; the GM may prefer to make some of these Tests on your behalf in private.", new Effects(), new Effects() { new Effect(false, false, "Perception SpecialConditionsForBonusSL", "+0 SL to spot traps on success\n", "Trapper Test"), new Effect(false, false, "Set Trap SpecialConditionsForBonusSL", "+0 SL on success\n", "Trapper Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Trick Riding", "Dodge Tests on Horseback, Ride (Horse)", "Agility Bonus", "You are capable of amazing feats of agility on horseback. You can use any of your Performer Skills and unmodified Dodge skill when on horseback. Further, when mounted, you can make your Move at the start of the Round instead of on your Turn.", new Effects(), new Effects() { new Effect(false, false, "Dodge SpecialConditionsForBonusSL", "+0 SL on Horseback on success\n", "Trick Riding Test"), new Effect(false, false, "Ride Horse SpecialConditionsForBonusSL", "+0 SL on success\n", "Trick Riding Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Tunnel Rat", "Stealth Tests when underground", "Agility Bonus", "You are at home in tunnels, sewers, and other underground environments. When using Stealth in an underground environment, bystanders do not get passive Perception Tests to detect you; they can only spot you if they are specifically on look-out, or watching for hidden others.", new Effects(), new Effects() { new Effect(false, false, "Stealth SpecialConditionsForBonusSL", "+0 SL when underground on success\n", "Tunnel Rat Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Unshakeable", "Cool Tests to resist Blackpowder panic", "Willpower Bonus", "You are a jaded veteran who has survived more than one hail of shots from Blackpowder weapons.You need only take a Cool Test to resist a Broken Condition if you are successfully wounded by a Blackpowder weapon, not just if you are shot at.", new Effects(), new Effects() { new Effect(true, false, "Cool SpecialConditionsForBonusSL", "+0 SL to resist Blackpowder panic on success\n", "Unshakeable Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Very Resilient", "", "1", "You gain a permanent +5 bonus to your starting Toughness Characteristic(this does not count towards your Advances).",
                new Effects() { new Effect(true, false, "T StartingValue", 5, "Very Resilient") }, new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Very Strong", "", "1", "You gain a permanent +5 bonus to your starting Strength Characteristic(this does not count towards your Advances).",
                new Effects() { new Effect(true, false, "S StartingValue", 5, "Very Strong") }, new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "War Leader", "Leadership Tests during War", "Fellowship Bonus", "Your stern gaze and inspiring words motivate your soldiers to fight on to the end. All subordinates able to see you may add your level in War Leader to their SL in one Willpower Test per Round. This bonus does not stack.", new Effects(), new Effects() { new Effect(false, false, "Leadership SpecialConditionsForBonusSL", "+0 SL during war on success\n", "War Leader Test") }, new Effects(), source));

            // War Wizard has cap "1" and no effects.
            talentList.Add(new Talent(parent, "War Wizard", "", "1", "You are trained to cast magic while in the thick of combat. On your Turn, you may cast one Spell with a Casting Number of 5 or less for free without using your Action. However, if you do this, you may not cast another spell this Turn.", new Effects(), new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Warrior Born", "", "1", "You gain a permanent +5 bonus to your starting Weapon Skill Characteristic(doesn’t count as Advances).",
                new Effects() { new Effect(true, false, "WS StartingValue", 5, "Warrior Born") }, new Effects(), new Effects(), source));

            talentList.Add(new Talent(parent, "Waterman", "Sail Tests for river-going vessels", "Agility Bonus", "You are an experienced freshwater sailor and are well-versed with river vessels. You can ignore all negatives to your Tests when onboard a barge derived from rolling waters, swaying vessels, unsure footing, and similar. Further, you count as two boatmen towards the minimum number of crew to pilot a river vessel.", new Effects(), new Effects() { new Effect(false, false, "Sail SpecialConditionsForBonusSL", "+0 SL for river-going vessels on success\n", "Waterman Test") }, new Effects(), source));

            talentList.Add(new Talent(parent, "Wealthy", "", "None", "You are fabulously wealthy, and are rarely ever short of coin. When Earning (including Income Endeavours) you secure +1 GC per time you have this Talent.", new Effects(), new Effects(), new Effects { new Effect(true, false, "BonusGoldIncome", 1, "Wealthy") }, source));

            talentList.Add(new Talent(parent, "Well-prepared", "", "Initiative Bonus", "You are used to anticipating the needs of others, and yourself. A number of times per session equal to your level of Well-Prepared, you may pull the trapping required for the current situation from your backpack (or similar) as long as it is Encumbrance 0, could feasibly been bought recently, and doesn’t stretch credibility too far. This could be anything from a flask of spirits to fortify a wounded comrade to a pfennig-whistle needed by a passing entertainer. Whenever you do this, you must deduct the cost for the prepared item from your purse, representing the coin you spent earlier.", new Effects(), new Effects(), new Effects(), source));

            // Witch! gives Language(Magick) as an extra skill and a -5 XP modifier with an
            // Evaluate condition, both in the general group and applied once.
            talentList.Add(new Talent(parent, "Witch!", "", "Willpower Bonus", "You are a self-taught spellcaster who has figured out how to cast magic through trial and error. Add Language (Magick) to any Career you enter; if it is already in your Career, you may instead purchase the Skill for 5 XP fewer per Advance. Further, for the cost of a Resilience point, you may manifest (and permanently memorise) a spell from any Arcane Lore. You can do this a number of times equal to your level in this Talent.",
                new Effects() { new Effect(false, false, "ExtraSkills", "Language(Magick)\n", "Witch!"),
                    new Effect(true, false, "Language Magick XpCostModifier", -5, "Witch!", new Evaluate("CanLearnSkill Language(Magick) $ -5 $ 0"))}, new Effects(), new Effects(), source));
            // Entries appear in insertion order. TalentDictonary overwrites on a repeated full
            // name, so for duplicates the later entry wins in lookups.
            return talentList;
        }

        /// <summary>
        /// Two-level index over a null-parent catalog, built on first read and reused afterwards.
        /// Its templates are shared, and Lookup only hands out copies of them.
        /// </summary>
        [JsonIgnore]
        static Dictionary<string, Dictionary<string, Talent>> TalentDictonary
        {
            get {
                // The catalog is built only while the cache is still null; every later read
                // returns the same dictionaries.
                if (_TalentDictonary == null)
                {
                    _TalentDictonary = new Dictionary<string, Dictionary<string, Talent>>();
                    // A null parent keeps every template detached and keeps the Source setter
                    // silent during the build.
                    var TalentList = GetAllTalentsLocal(null);
                    foreach (Talent talent in TalentList)
                    {
                        // Splits at the first '('; for "Acute Sense(Sight)" split is 11, and for
                        // "Hardy" it is -1.
                        int split = talent.Name.Trim().IndexOf('(');
                        string name;
                        string spec;
                        if (split == -1)
                        {
                            name = talent.Name;
                            spec = "";
                        }
                        else
                        {
                            name = talent.Name.Substring(0, split);
                            // Takes the text between '(' and the last character, which must be
                            // ')'. For "Acute Sense(Sight)" (length 18), Substring(0, 11) is
                            // "Acute Sense" and Substring(12, 18 - 1 - 12 = 5) is "Sight", giving
                            // keys "acute sense" and "sight".
                            spec = talent.Name.Substring(split+1, talent.Name.Length-1 - (split + 1));
                        }
                        // Both keys are lower-cased and trimmed, the same form Lookup produces. A
                        // repeated base name adds a specialisation to the existing inner
                        // dictionary, and a repeated full name replaces the earlier template.
                        if (_TalentDictonary.TryGetValue(name.ToLower().Trim(), out var specDict))
                        {
                            specDict[spec.ToLower().Trim()] = talent;
                        }
                        else
                        {
                            _TalentDictonary[name.ToLower().Trim()] = new Dictionary<string, Talent>() { { spec.ToLower().Trim(), talent } };
                        }
                    }
                }
                return _TalentDictonary;
            }
        }
        /// <summary>
        /// Resolves several names and concatenates the results in input order. Each name can
        /// contribute several talents, as with "(any)" or a listed set, and an empty sequence gives
        /// an empty list.
        /// </summary>
        public static List<Talent> Lookup(Character parent, IEnumerable<string> names, string source="")
        {
            List<Talent> returnList = new List<Talent>();
            foreach (string x in names)
            {
                returnList.AddRange(Lookup(parent, x, source));
            }
            return new List<Talent>(returnList);
        }
        /// <summary>
        /// Separators for names listing several specialisations: ", " or " or ". This field must
        /// stay declared above _RandomTalents, because static initialisers run in textual order and
        /// _RandomTalents calls Lookup, which splits with it.
        /// </summary>
        static Regex reg = new Regex(", | or ");
        /// <summary>
        /// Resolves one name to fresh copies of catalog talents. "Base" gives the unspecialised
        /// entry, "Base(Spec)" one entry, "Base(any)" every specialisation, and "Base(A, B)" or
        /// "Base(A or B)" one per listed spec. Each copy gets the given source and parent. An
        /// unknown base or spec makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public static List<Talent> Lookup(Character parent, string talentName, string source="")
        {
            // Splits on '('; with more than one '(' any parts after the second are ignored.
            string[] talentSpeciality = talentName.Trim().Split('(');
            string attributeString = talentSpeciality[0].Trim().ToLower();
            string secondaryString;
            if (talentSpeciality.Length <= 1)
            {
                    secondaryString = "";
            }
            else
            {
                string temp3 = talentSpeciality[1].Trim();
                // Drops the last character, the closing ')', and lower-cases, so "Acute
                // Sense(Sight)" gives "acute sense" and "sight". Without parentheses the spec
                // stays "", which is the key of unspecialised entries.
                secondaryString = temp3.Substring(0, temp3.Length - 1).ToLower();
            }
            // "any" is compared after lower-casing, so "Any" also expands to every specialisation
            // under the base. For example, Resistance(any) yields Magic, Poison, Disease, Mutation
            // and Chaos copies.
            if (secondaryString == "any")
            {
                // Copy is applied to each template so callers never modify the shared catalog
                // objects.
                var returnList = TalentDictonary[attributeString].Values.ToList().Select(x => Copy(x)).ToList();
                // Source is set before AddParent, while the copy's Parent is still null because
                // Parent is not serialised, so the setter skips its update call.
                returnList.ForEach(x => { x.Source = source; x.AddParent(parent); });
                return returnList;
            }
            else
            {
                // "Etiquette(Nobles, Soldiers)" gives "nobles, soldiers" and splits to ["nobles",
                // "soldiers"]. The empty spec splits to [""], so "Hardy" resolves to the Hardy
                // template.
                var subSkillList = reg.Split(secondaryString);
                List<Talent> returnList = new List<Talent>();
                foreach (string x in subSkillList)
                {
                    // Each piece is trimmed before lookup, so "nobles ,soldiers"-style spacing
                    // around the separators does not break matching.
                    var temp = TalentDictonary[attributeString][x.Trim()];
                    temp = Copy(temp);
                    temp.Source = source;
                    temp.AddParent(parent);
                    returnList.Add(temp);
                }
                return returnList;
            }
        }

        /// <summary>
        /// Random-talent table: ascending upper thresholds, each paired with the talents it yields.
        /// It is filled during class initialisation through Lookup with a null parent, so the
        /// stored talents are detached copies. Entries with "(any)" yield several talents.
        /// </summary>
        [JsonIgnore]
        static List<(int,List<Talent>)> _RandomTalents = new List<(int, List<Talent>)>
        {
            (3, Lookup(null, "Acute Sense(any)")),
            (6, Lookup(null, "Ambidextrous")),
            (9, Lookup(null, "Animal Affinity")),
            (12, Lookup(null, "Artistic")),
            (15, Lookup(null, "Attractive")),
            (18, Lookup(null, "Coolheaded")),
            (21, Lookup(null, "Craftsman(any)")),
            (24, Lookup(null, "Flee!")),
            (28, Lookup(null, "Hardy")),
            (31, Lookup(null, "Lightning Reflexes")),
            (34, Lookup(null, "Linguistics")),
            (38, Lookup(null, "Luck")),
            (41, Lookup(null, "Marksman")),
            (44, Lookup(null, "Mimic")),
            (47, Lookup(null, "Night Vision")),
            (50, Lookup(null, "Nimble Fingered")),
            (52, Lookup(null, "Noble Blood")),
            (55, Lookup(null, "Orientation")),
            (58, Lookup(null, "Perfect Pitch")),
            (62, Lookup(null, "Pure Soul")),
            (65, Lookup(null, "Read/Write")),
            (68, Lookup(null, "Resistance(any)")),
            (71, Lookup(null, "Savvy")),
            (74, Lookup(null, "Sharp")),
            (78, Lookup(null, "Sixth Sense")),
            (81, Lookup(null, "Strong Legs")),
            (84, Lookup(null, "Sturdy")),
            (87, Lookup(null, "Suave")),
            (91, Lookup(null, "Super Numerate")),
            (94, Lookup(null, "Very Resilient")),
            (97, Lookup(null, "Very Strong")),
            (100, Lookup(null, "Warrior Born"))
        };

        /// <summary>
        /// Deep copy by JSON round trip. It keeps _Source, Name, Test, MaxText, Description,
        /// TimesTaken and the three effect groups, and drops Parent and every JsonIgnore member, so
        /// the copy is detached. No Source setter runs during it.
        /// </summary>
        internal static Talent Copy(Talent s)
        {
            return JsonConvert.DeserializeObject<Talent>(JsonConvert.SerializeObject(s));
        }

        /// <summary>
        /// Returns a separate deep copy of the whole table with every talent attached to parent, so
        /// callers can change the talents without touching the static table.
        /// </summary>
        public static List<(int, List<Talent>)> RandomTalents(Character parent)
        {
            var ret = JsonConvert.DeserializeObject<List<(int, List<Talent>)>>(JsonConvert.SerializeObject(_RandomTalents));
            // The tuples are values, but Item2 is a list reference, so AddParent reaches the
            // talents stored in ret.
            ret.ForEach(x => x.Item2.ForEach(pp => pp.AddParent(parent)));
            return ret;
        }

        /// <summary>
        /// Returns copies of the talents for the first table entry whose threshold is at least
        /// roll. Roll 7 gives threshold 9, Animal Affinity; roll 52 gives Noble Blood; roll 53
        /// gives Orientation; roll 20 gives Craftsman(any), one talent per trade.
        /// </summary>
        public static List<Talent> RandomTalent(Character parent, int roll)
        {
            // Entries are scanned in ascending threshold order. A roll above 100 matches nothing,
            // and First then throws InvalidOperationException.
            List<Talent> ret = JsonConvert.DeserializeObject<List<Talent>>(JsonConvert.SerializeObject(_RandomTalents.First(x => x.Item1 >= roll).Item2));
            ret.ForEach(p => p.AddParent(parent));
            return ret;
        }
    }
}
