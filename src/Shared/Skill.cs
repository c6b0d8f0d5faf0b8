/*
 * Models a character's skill: its name, specialisation, governing characteristic and an
 * advancement count kept in Property wrappers, with derived values such as the current score and
 * the XP price of the next advance taken from a fixed cost table. Advance and AddToCharacter check
 * the career and XP, spend XP through the Character, then call their Force counterparts, which
 * raise the count, mark career picks and send the change through FirebaseHandler. A static
 * catalogue builds one skill per specialisation from inline data, and a lazily built two-level
 * dictionary backs Lookup, which parses text such as "Lore (Law or Sigmar)" and returns parented
 * JSON round-trip copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace WFRP_Character_Sheet;

/// <summary>
/// a skill a character may have, along with its current advancment
/// </summary>
public class Skill : IAddable, ICharacterElement, IAdvanceable
{
    /// <summary>
    /// Private but marked JsonProperty, so the source is serialized while the public SourceName
    /// wrapper is ignored; it therefore survives the JSON round trip Lookup uses to copy skills.
    /// The constructor writes this field directly, so building a skill does not reach the
    /// FirebaseHandler update in the setter.
    /// </summary>
    [JsonProperty]
    private string _SourceName;

    /// <summary>
    /// Kept in a Property&lt;bool&gt; so the flag carries its own name and parent;
    /// GetAllBasicSkillsLocal filters on it. It stays null after the parameterless constructor
    /// unless JSON supplies it.
    /// </summary>
    public Property<bool> Basic = null;
    /// <summary>
    /// Number of advances bought or granted; it starts at 0 in the full constructor and rises by
    /// one in ForceAdvance and ForceAddToCharacter. CostToAdvance and CurrentValue both read it as
    /// a number.
    /// </summary>
    public Property<int> Advancements = null;
    /// <summary>
    /// Starts with a null string value in the full constructor and, like the other wrappers, is
    /// re-pointed at a character by AddParent.
    /// </summary>
    public Property<string> SpecialConditionsForBonusSL = null;

    /// <summary>
    /// A modifier added to the xp cost of every advance of this skill.
    /// </summary>
    public Property<int> XpCostModifier = null;

    /// <summary>
    /// Excluded from JSON, so a deserialized or copied skill has no parent until AddParent or this
    /// setter supplies one. Members that test Parent for null then give false or 0, while those
    /// that do not test it throw.
    /// </summary>
    [JsonIgnore]
    public Character Parent { get; set; } = null;

    /// <summary>
    /// Points the skill and all four Property members at the character. Each member must already
    /// exist, which holds after the full constructor or after deserialization from JSON that
    /// contained them; Lookup calls this on every copy it returns.
    /// </summary>
    public void AddParent(Character parent)
    {
        Parent = parent;
        Basic.Parent = parent;
        Advancements.Parent = parent;
        SpecialConditionsForBonusSL.Parent = parent;
        XpCostModifier.Parent = parent;
    }
    /// <summary>
    /// Builds a fully wired skill: texts and specialisation are stored as given, the source goes
    /// straight into the backing field, and the four wrappers are created with the parent, the
    /// basic flag, zero advancements, a null condition text and a zero cost modifier.
    /// </summary>
    public Skill(Character parent, string name, string description, string characteristicShortName, string[] specialisations, string specialisation, bool basic, string sourceName = "")
    {
        Parent = parent;
        Name = name;
        Description = description;
        CharacteristicShortName = characteristicShortName;
        Specialisations = specialisations;
        Specialisation = specialisation;
        _SourceName = sourceName;
        // Property names follow "{name} {specialisation} {characteristic} {suffix}"; for an
        // ungrouped skill the empty specialisation leaves two spaces that Replace collapses, e.g.
        // "Athletics", "" and "Ag" give "Athletics Ag Basic", while "Melee", "Basic" and "WS" give
        // "Melee Basic WS Basic".
        Basic = new Property<bool>($"{name} {specialisation} {characteristicShortName} Basic".Replace("  ", " "), parent, basic);
        Advancements = new Property<int>($"{name} {specialisation} {characteristicShortName} Advancements".Replace("  ", " "), parent, 0);
        SpecialConditionsForBonusSL = new Property<string>($"{name} {specialisation} {characteristicShortName} SpecialConditionsForBonusSL".Replace("  ", " "), parent, null);
        XpCostModifier = new Property<int>($"{name} {specialisation} {characteristicShortName} XpCostModifier".Replace("  ", " "), parent, 0);
    }

    /// <summary>
    /// Used by Newtonsoft.Json when Copy deserializes a skill; every field stays at its default, so
    /// the Property members are null unless the JSON supplies them, and AddParent must not run
    /// before that.
    /// </summary>
    public Skill()
    {

    }

  
    /// <summary>
    /// The name of the skill
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// The text explanation of the skill eg. "Animal care allows you to better take care of animals their health and mood"
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// The shortName of the Characteristic that goes with this skill- eg. "S" for Strength
    /// </summary>
    public string CharacteristicShortName { get; set; }

    /// <summary>
    /// the list of allowed Specialisations  - if empty or null the skill is ungroup and has no specialisation
    /// </summary>
    public string[] Specialisations { get; set; }

    /// <summary>
    /// the specific specialisation : eg. "Movement (Classical)" where Specialisation might be (Classical)
    /// </summary>
    public string Specialisation { get; set; }

    /// <summary>
    /// Holds the name of the effect or who it comes from.
    /// </summary>
    [JsonIgnore]
    public string SourceName
    {
        // Returns the stored source with no side effects.
        get
        {
            return _SourceName;
        }
        set
        {
            // Keeps the previous value so the change test below can compare old and new after the
            // field has been overwritten.
            string temp = _SourceName;
            _SourceName = value;

            // Only a real change on a parented skill is sent through FirebaseHandler, with a
            // template naming the serialized field and the new value. Lookup sets the source on
            // copies before AddParent, while Parent is still null, so those assignments make no
            // write.
            if (temp != value && Parent is not null)
                FirebaseHandler.UpdateSkillField(Parent.Id, this, "{\"_SourceName\":<FirebaseReplace>}", _SourceName);
        }
    }
    /// <summary>
    /// this just returns Name say Skill name for HTML and enforce the conver from skill object to skill testing string!
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // Produces the text used for career comparisons and picks, with no space before the
        // parenthesis: Name "Melee" with Specialisation "Basic" gives "Melee(Basic)", and an
        // ungrouped skill with "" gives just "Athletics".
        return Specialisation == "" ? Name : Name + "(" + Specialisation + ")";
    }

    /// <summary>
    /// Returns true if the skill is part of the account/source's career
    /// </summary>
    [JsonIgnore]
    public bool IsCareerMainSkill => (Parent is null || Parent.Career is null)
        ? false
        : Parent.Career.MainSkillName == this.ToString();

    /// <summary>
    /// the current value for the skill by character
    /// </summary>
    [JsonIgnore]
    public int CurrentValue =>
        Parent is null
        ? 0
        : Parent.GetCharacteristic(CharacteristicShortName).CurrentValue + Advancements;

    /// <summary>
    /// returns the cost for the next advancment
    /// </summary>
    [JsonIgnore]
    public int CostToAdvance
    {
        // Walks the cost table in order, takes the first row whose threshold is greater than the
        // current advancement count, and adds the per-skill modifier. For 12 advances the rows
        // with thresholds 5 and 10 are passed over and (15, 20) matches, so the price is 20, or 25
        // with an XpCostModifier of 5.
        get
        {
            // Holds the Property itself; the loop compares it with the int thresholds as a number.
            var i = Advancements;
            // Rows rise by threshold, so the first hit is the band holding the count: 0–4 advances
            // cost 10, 5–9 cost 15, 10–14 cost 20, and 70 or more cost 440.
            for (int ind = 0; ind < CostArray.Length; ind++)
            {
                // Strictly less than, so a count equal to a threshold belongs to the next band: 5
                // advances fail the 5 row and match (10, 15).
                if (i < CostArray[ind].ai)
                {
                    // The sum is returned as it is, so a negative modifier lowers the price below
                    // the table value.
                    return CostArray[ind].cost + XpCostModifier;
                }
            }
            // Reached only when the count equals int.MaxValue, since every smaller value is below
            // the last threshold.
            throw new Exception("This should be impossible");
        }
    }
    /// <summary>
    /// this is for a credit purchase of the skill, ie your increasing your chacterisitc value and you 
    /// need the skill to advance
    /// </summary>
    [JsonIgnore]
    public bool CanAdvance =>
        Parent is null || Parent.Career is null
        ? false
        : Parent.XpCurrent >= CostToAdvance && Parent.Career.SkillIsAvailable(Name, Specialisation);

    /// <summary>
    /// Gives the raw characteristic score without this skill's advancements; unlike CurrentValue it
    /// does not test Parent, so reading it on an unparented skill throws a NullReferenceException.
    /// </summary>
    [JsonIgnore]
    public int CharacteriticValue => Parent.GetCharacteristic(this.CharacteristicShortName).CurrentValue;

    /// <summary>
    /// A skill advance based on Points, This removes the cost of the advance from total and also calls ForcedAdvance
    /// </summary>
    public void Advance()
    {
        // Returns without effect when there is no parent or career, the character's XP is below
        // CostToAdvance, or the career does not offer this name and specialisation.
        if (!CanAdvance) return;
    
        // The price is read before ForceAdvance raises the count, so the XP spent is the price of
        // the advance being bought; going from 4 to 5 advances costs 10, whereas reading it
        // afterwards would give 15.
        Parent.SpendXP(CostToAdvance);

        // Paid and free advances share one path for the count change, career pick and persistence.
        ForceAdvance();
    }
    /// <summary>
    /// A forced advance bypasses the credit costs - IE no points are Removed and it does not check for perms
    /// </summary>
    public void ForceAdvance()
    {
        // Requires a parent. An advance on a skill whose source equals the career's main name is
        // also recorded as a career pick under the ToString text, e.g. "Melee(Basic)".
        if (Parent.Career != null) 
            if (this.SourceName == Parent.Career.MainName) // if the skill can be advanced equals the skill can be picked!
                Parent.Career.PickSkill(this.ToString());

        // Raised before the FirebaseHandler call so the value written is the new count.
        Advancements.Value += 1;

        // Passes the Property itself with a template naming the serialized Advancements field,
        // together with the character's id and this skill.
        FirebaseHandler.UpdateSkillField(Parent.Id, this, "{\"Advancements\":<FirebaseReplace>}", Advancements);
    }

    /// <summary>
    /// if you do not have the selected skill, and you you can advance it (e.g. you have a perm for it and enough credits)
    /// then this will be true and calling AddToCharacter or ForceAddToCharacter will be valid
    /// </summary>
    [JsonIgnore]
    public bool CanAddToCharacter => Parent is null
        ? false
        : CanAdvance && !Parent.HasSkill(this.Name, this.Specialisation); // this is a new skill that the characthe doesn't have

    /// <summary>
    /// For a skill the character does not yet hold, Advancements is normally 0, so this is the
    /// first band's 10 plus XpCostModifier.
    /// </summary>
    [JsonIgnore]
    public int CostToAddToCharacter => CostToAdvance;

    /// <summary>
    /// This is a credit using action, will attempt to add the skill to the character,
    /// this assumes you haven't gotten it from another place and will fail because you
    /// can only have one of a skill
    /// </summary>
    public void AddToCharacter()
    {
        // CanAddToCharacter combines every CanAdvance check with a test that the character has no
        // skill of this name and specialisation, so any failure returns before XP is spent.
        if (!CanAddToCharacter) return; // redundant but safe

        // Charged before the add so the price is taken at zero advancements; ForceAddToCharacter
        // then raises the count to 1.
        Parent.SpendXP(CostToAddToCharacter);
        ForceAddToCharacter();
    }

    /// <summary>
    /// This is a forceful skill add to character the fails if the characted has the skill but does not
    /// have the credit cost - this is an override for the skill add that allows the assigning of skills 
    /// for free based on other things (occoupations, races, etc)
    /// If the character has already a skill the skill is advanced ForceAdvance
    /// </summary>
    public void ForceAddToCharacter()
    {
        // When the character already holds a skill with this name and specialisation, the advance
        // goes to that existing instance and this object is neither counted nor added to
        // Parent.Skills.
        if (Parent.HasSkill(this.Name, this.Specialisation)) // if the character has the skill already, just advance it 
        {
            Parent.GetSkill(this.Name, this.Specialisation).ForceAdvance();
            return;
        }
        // Same career-pick rule as ForceAdvance: a source equal to the career's main name marks
        // the skill as picked.
        if (Parent.Career != null) // if you add a skill that your career supports - pick it!
            if (this.SourceName == Parent.Career.MainName) // if its avail on your specific career then mark it off as a pick!
                Parent.Career.PickSkill(this.ToString());

        Advancements.Value += 1; // the first advancment is anyhow free - so if we got it now - it can start off at 1

        // Added to the in-memory list first; FirebaseHandler.AddSkill then stores the whole skill,
        // which by then carries its advancement of 1 and its source.
        Parent.Skills.Add(this);
        FirebaseHandler.AddSkill(Parent.Id, this);
    }

    #region static elements
    /// <summary>
    /// Creates all the Skills from a given list of map data
    /// </summary>
    /// <param name="characteristicShortName"></param>
    /// <param name="specs"></param>
    /// <returns></returns>
    public static List<Skill> CreateSkills(Character parent, string name, string Description, string characteristicShortName, string[] specilications, bool basic, string source = "")
    {
        // An empty specialisation array yields one ungrouped skill whose specialisation is "", the
        // form ToString and the lookup keys expect for ungrouped skills; a null array throws here
        // on Length.
        if (specilications.Length == 0)
        {
            Skill s = new Skill(parent, name, Description, characteristicShortName, specilications, "", basic, source);
            return new List<Skill>() { s };
        }
        else
        {
            // One skill per entry, each keeping the whole array as its Specialisations, so "Ride"
            // with five entries gives five skills that differ only in Specialisation and in their
            // Property names.
            List<Skill> skills = new List<Skill>();
            foreach (var spec in specilications)
            {
                Skill s = new Skill(parent, name, Description, characteristicShortName, specilications, spec, basic, source);
                skills.Add(s);
            }
            return skills;
        }
    }

    /// <summary>
    /// Returns a List of all the skills for a character
    /// </summary>
    /// <returns></returns>
    public static List<Skill> GetAllSkillsLocal(Character parent, string source = "")
    {
        // Builds brand-new instances on every call and caches nothing, so callers may change and
        // parent the results. Each call passes name, description text with <br> breaks,
        // characteristic short name, specialisation list, the basic flag and the source.
        List<Skill> skills = new List<Skill>();

        // A regular string literal, so its \t escapes become tab characters, whereas the other
        // descriptions are verbatim strings. Animal Care has no specialisations and is not basic,
        // giving one skill.
        skills.AddRange(Skill.CreateSkills(parent, "Animal Care",
"The Animal Care Skill lets you tend and care for animals, and heal them should they fall sick or become wounded. <br>Having a single Advance in Animal Care means you can keep animals healthy without needing to Test. You can also enact an Animal Care Test to identify and resolve problems with animals, such as:<br>\t• Spotting an illness.<br>\t• Understanding reasons for fractiousness or discomfort.<br>\t• Determining the quality of the animal.<br>\t• Heal Intelligence Bonus + SL Wounds (Note: an animal can only benefit from one healing roll after each encounter).<br>\t• Staunching a Bleeding condition.<br>\t• Preparing the animal for display.<br>In combat, you may appraise an enemy animal with an Animal Care Test. If successful, you and all you inform gain +10 to hit IV 118 when attacking that animal — or anyone using it as a mount — until the end of your next turn, as you point out loose tack, a limp from a niggling wound, or highlight some other weakness or vulnerability. Animal Care may only provide a maximum of +10 to hit per animal, no matter how many Tests are made to spot weaknesses.", "Int", new string[] { }, false,source));

        // Five specialisations and not basic, so five separate Animal Training skills are added.
        skills.AddRange(Skill.CreateSkills(parent, "Animal Training", @"Animal Training represents your understanding of a particular type of animal, and your ability to train them.A successful use of the Skill allows you to identify the Trained abilities possessed by an animal belonging to your Specialisation(see page 118).The Animal Training Skill also allows you to undertake the Animal Training Endeavour between adventures(see page 196).<br>In combat, a successful Opposed Animal Training/Willpower Test allows you to intimidate a single animal belonging to your Specialisation; you cause Fear in the animal targeted until the end of your next turn(see page 190). When causing Fear in this way, you may subsequently use your Animal Training Skill instead of Melee when defending against your target; with your GM’s approval you may also use Animal Training to attack your target, issuing specific commands.",
             "Int", new string[] { "Demigryph", "Dog", "Horse", "Pegasus", "Pigeon" }, false,source));
        // Takes its specialisations from the shared Arts array and is basic, so every Art
        // specialisation carries the basic flag.
        skills.AddRange(Skill.CreateSkills(parent, "Art",
@"Create works of art in your chosen medium.<br>Not having access to appropriate Trade Tools will incur a penalty to your Test.The SL achieved determines the quality of the final piece.For complicated or large works of art, an Extended Test may be required.The Art Skill has little use in combat, but marble busts make marvellous improvised weapons.", "Dex", Arts, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Athletics",
@"Your ability to run, jump and move with speed or grace, and to perform any general physical activity.Refer to Moving(see page 164) for details on using Athletics in combat movement."
             , "Ag", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Bribery",
@"Your ability to judge how likely a person is to accept a bribe, and how best to offer the bribe so they will accept it.<br>A successful Bribery Test tells you if a target may be bribed. If so, your GM will secretly determine the price of their cooperation using the target’s Earnings(see page 52), increasing the amount according to their usual honesty and the risk involved in taking the bribe.You then guess that target amount and the GM will tell you if the price is higher, lower, or equal. Each SL from your initial Bribery Test gives you another guess.At the end of this process, you determine how much money to offer, based on what you have gleaned."
                        , "Fel", new string[] { }, true,source));

        // Ten specialisations give ten Channelling skills; no ungrouped Channelling entry is made
        // here, because CreateSkills builds one only when the array is empty.
        skills.AddRange(Skill.CreateSkills(parent, "Channelling",
@"The Channelling Skill measures your ability to call upon and control the various Winds of Magic, and is solely used by the magic rules.Channelling is a special skill in that it is both Grouped, allowing for Specialisations, and also ungrouped, for those not properly trained to channel magic.See Chapter 8: Magic for details concerning this."
                        , "WP", new string[] { "Aqshy", "Azyr", "Chamon", "Dhar", "Ghur", "Ghyran", "Hysh", "Shyish", "Ulgu", "Hedgecraft" }, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Charm", @"Charm makes people think favourably of you, your opinions, and proposed actions.Passing an Opposed Charm / Cool Test allows you to influence the behaviour of one or more targets, up to a maximum number equal to your Fellowship Bonus + SL, affecting those with the lowest Willpower first.If a target is amenable to your Charm, the Test will be uncontested.<br>Your GM may permit you to use Charm in Combat if they think your foes might be susceptible to you pleading for your life or making persuasive arguments to stop the violence(although good luck charming a Goblin)!<br>If you use Charm as your Action, calculate the number of targets affected as normal.If you use it to defend, you only affect your attacker.If you succeed, any affected targets will not attack you this round and you gain + 1 Advantage as normal.You may do this in successive rounds until you choose to stop or fail a Charm Test, after which your words carry no more weight."
                        , "Fel", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Charm Animal",
@"Your aptitude for befriending, quickly calming, or subjugating animals.<br>Passing a Charm Animal Test allows you to influence the behaviour of one or more animals, to a maximum of Willpower Bonus + SL.If the target animals are naturally docile, this Test may be uncontested, but it will generally be Opposed by the target’s Willpower.<br>In combat, you may use Charm Animal when facing animals. If you succeed, any affected targets will not attack you this Round and you gain + 1 Advantage.You may do this in successive rounds until you choose to stop or fail a Charm Test, after which the creature’s instincts take over and you have no further influence."
                        , "WP", new string[] { }, true, source));
        skills.AddRange(Skill.CreateSkills(parent, "Climb",
@"The ability to ascend steep or vertical surfaces.<br>If time isn’t an issue, and a climb is relatively easy, anyone with Climb Skill is automatically assumed to be able to climb any reasonably small height.<br>For any other climbing, refer to page 165, which also handles Climbing during combat.You may even find yourself climbing large opponents, though whether that is prudent is debatable."
                        , "S", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Consume Alcohol", @"Your ability to handle alcohol without letting it cloud your judgment or render you senseless.<br>After each alcoholic drink make a Consume Alcohol Test, modified by the strength of the drink.For each Test you fail, you suffer a –10 penalty to WS, BS, Ag, Dex, and Int, to a maximum of –30 per Characteristic.After you fail a number of Tests equal to your Toughness Bonus, you are Stinking Drunk.Roll on the following table to see what happens: <br> 1-2 ‘Marienburgher’s Courage!’: Gain a bonus of + 20 to your Cool Skill.<br>3-4 ‘You’re My Besht Mate!’: Ignore all your existing Prejudices and Animosities(see page 190).<br>5-6 ‘Why’s Everything Wobbling!’: On your Turn, you can either Move or take an Action, but not both(see page 157).<br>7-8 ‘I’ll Take Yer All On!’: Gain Animosity (Everybody!)(see page 190).<br>9-10 ‘How Did I Get here?’: You wake up the next day, massively hungover, with little memory of what transpired.The GM and other players with you will fill in the embarrassing gaps if you investigate. Pass a Consume Alcohol Test or also gain a Poisoned Condition(see page 169).<br>After not drinking for an hour, enact a Challenging (+0) Consume Alcohol Test.The effects of being drunk will wear off after 10–SL hours, with any Characteristic modifiers for being drunk lost over that time.After all effects wear off, enact another Challenging(+0) Consume Alcohol Test.You now gain a hangover, which is an Fatigued Condition that cannot be removed for 5–SL hours.<br>You may expend 1 Resolve point to ignore the negative modifiers of being drunk until the end of the next round(see page 171).",
                         "T", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Cool",
@"Cool allows you to remain calm under stress, resist fear when faced with horror, and stick to your convictions.<br>Cool is generally used to resist other Skills — Charm, Intimidate, and similar — but you may also be required to make a Cool Test when faced with anything forcing you to do something you would rather not. Cool is also the primary Skill used to limit Psychology(see page 190)."
            , "WP", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Dodge",
@"Dodge is your ability to avoid things, through ducking, diving, and moving quickly, and is used extensively to sidestep falling rocks, incoming weapons, unexpected traps, and the like.<br>In combat, Dodge is generally used to resist attacks or avoid damage.Refer to Chapter 5: Rules for more on this."
            , "Ag", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Drive",
@"Drive lets you guide vehicles — most commonly simple carts and lumbering coaches, not to mention the more ‘experimental’ creations of the Imperial Engineers — along the roads of the Empire with as little incident as possible.<br>Under normal circumstances, if you possess the Drive Skill, there is no need to Test.If conditions are less than ideal — perhaps the road is in poor condition, or the weather is terrible — a Drive Test will be required.If you do not possess the Drive Skill, you may be required to make a Test to carry out even basic manoeuvres. An Astounding Failure(-6) on a Drive Test means something bad has happened.Roll on the following table: <br>1-2 Snapped Harness: One horse (or equivalent) breaks free; reduce speed accordingly.<br>3-5 Jolted Carriage: Passengers suffer 1 Wound and fragile cargos might be damaged.<br>6-8 Broken Wheel: Pass a Drive Test every round to avoid Crashing.Two - wheeled vehicles with a Broken Wheel Crash automatically.<br>9-10 Broken Axle: The vehicle goes out of control and Crashes.<br>Crashing: Occupants of Crashing vehicles usually suffer 2d10 Wounds modified by Toughness Bonus and Armour Points unless the vehicle was moving slowly(as determined by the GM).Crashed vehicles must be repaired by someone with an appropriate Trade Skill, such as Trade (Carpenter) or Trade (Cartwright).Spare wheels can be installed by anyone with a Drive Test or with an appropriate Trade Test.<br>In combat, Drive may be used if circumstances allow — for instance, if the party is in a coach being raided by outlaws, and you wish to ram an enemy, or outrun them(see page 165).", "Ag", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Endurance",
@"The Endurance Skill is called upon when you must endure hardship, withstand deprivation, sit without moving for long periods of time, or survive harsh environments.In particular, Endurance is Tested to resist or recover from various Conditions (see page 167) and helps you recover lost Wounds. Refer to Chapter 5: Rules for more on this."
            , "T", new string[] { }, true,source));
        // Draws on the Entertainment array and is basic, so each Entertain specialisation is
        // included by GetAllBasicSkillsLocal.
        skills.AddRange(Skill.CreateSkills(parent, "Entertain",
            @"Allows you to delight crowds with the spoken word, perhaps by singing, acting, or attempting a few jokes.A successful use of the Entertain Skill means you have entertained patrons near enough to hear you; the SL indicates how well you have done.<br>In combat, it is unlikely that Entertain will be of much use, although you may come up with an interesting way to use Entertain(Acting) to confuse or mislead your opponents."
                        , "Fel", Entertainment, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Evaluate",
@"Lets you determine the value of rare artefacts, unusual trade goods, and works of art.Everybody is assumed to know the relative worth of general items, but a successful use of the Evaluate allows you to identify the value of curious and unique items.A successful Evaluate Test may also alert you if the goods (or coins) you are studying are counterfeit — this Test will usually be Opposed by the forger’s SL on their Art or Trade Test.Your GM may apply modifiers based on just how rare or obscure the item is, or on your character’s particular expertise or background."
                        , "Int", new string[] { }, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Gamble",
            @"Allows you to measure the likelihood that a bet will pay off, as well as successfully engage in various games of chance.<br>To represent a gambling match, all players make a Gamble Test — applying any appropriate modifiers for familiarity with the game — and the player with the highest SL wins.On a tie, any lower scoring players drop out, and those remaining enact another Gamble Test, repeating this process until you have a winner.<br>If you wish to influence the game through less honest mechanics, see Sleight of Hand.",
            "Int", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Gossip",
            @"You can quickly ferret out interesting and useful news, and spread rumours of your own.A successful Gossip Test means you have found out one useful piece of information, which your GM can impart to you, about the local area.Each SL either offers you an additional piece of information, or the chance to spread a rumour to a number of individuals equal to your Fellowship Bonus.The time required for a Gossip Test depends on how circumspect the players are being, and how busy the area is, as determined by the GM.<br>It is unlikely that Gossip will be much use in combat, but if your attacker happens to be local, and you happen to know something really juicy…"
                        , "Fel", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Haggle",
        @"Haggle allows you to secure better deals when negotiating with others.In general, Haggle is used to see whether you do, or do not, make a good deal, most commonly with an Opposed Haggle Test.Specifically, it can be used when shopping to secure better prices.For information on this, refer to Chapter 11: Consumers’ Guide."
                        , "Fel", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Heal", @"You’ve been trained to deal with injuries and diseases. A successful Heal Test allows you to do one of the following: <br>• Diagnose an illness, infection, or disease.<br>• Treat a disease(see page 188).<br>• Heal wounds equal to your Intelligence Bonus + SL(Note: a patient can only benefit from one Heal roll after each encounter).If sterile liquids or appropriate poultices and dressings are used, no Infection will develop from the injury (see page 181).<br>• Staunch a Bleeding Condition, with each SL removing an extra Bleeding Condition.<br>A Failed Heal Test can potentially cause Wounds if your Intelligence Bonus + SL totals less than 0.On an Astounding Failure, your patient will also contract a Minor Infection(see page 187).<br>If administering to someone who has a disease, a successful Heal Test ensures that you do not contract the disease for that day. Each SL also prevents one other character encountering the patient that day from catching the disease.For each full day the patient spends resting under your care, the duration of the disease is reduced by one, to a minimum of one.For more information see Disease and Infection in Chapter 5: Rules.<br>Certain injuries require Surgery; see the Surgery Talent for details.For more information on healing wounds, refer to Injury in Chapter 5: Rules.<br>Your GM may apply modifiers to Heal Tests to reflect the virulence of the disease, the suitability of conditions and materials, or the stress of your circumstances.If healing during combat, Tests will likely be Challenging(+0) at the very least.", "Int", new string[] { }, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Intimidate",
@"Allows you to coerce or frighten sentient creatures. The precise manner of initiating an Intimidate Test depends on context: while it is generally accompanied by an overt threat, sometimes a subtle implication or even a look is enough.Intimidate is almost always Opposed by your target’s Cool Skill; if successful, you can intimidate a number of targets up to your Strength Bonus +SL.Each will react to Intimidate based on their individual personalities and how successful you were in menacing them, but in all cases, they will back down or move out of the way and will not speak out against you, or they will alternatively accept combat is the only way forward and prepare their weapons.<br>In combat, you cause Fear (see page 190) in all Intimidated targets. You may also use your Intimidate Skill instead of Melee when defending against those afraid of you, causing the Intimidated parties to back away from the fight with your will and posture alone.Further, with your GM’s approval, you may use Intimidate to ‘attack’ such targets, issuing specific commands, such as ‘drop your weapons’ or ‘get out of here!’. However, if you fail any of these subsequent Intimidate Tests, you no longer Intimidate(or cause Fear) in affected opponents. With your GM’s permission you may try to Intimidate them again in a later Round, but this will incur a negative modifier, as they are less likely to fear you having seen through your bravado once already."
                        , "S", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Intuition",
@"The Intuition Skill allows you to get a feel for your surroundings, leading you to notice when something is wrong, and gives you a sense of when people may be hiding something from you. A successful use of the Intuition Skill gives you subtle or implicit intelligence relating to your environment, determined by your GM. This may be information such as whether someone believes what they are saying, what the general attitude is towards the local noble, or if the helpful local’s motives are as pure as they seem. If someone is actively trying to hide their intent, they may resist your Intuition with Cool or Entertain (Acting).<br>In combat, a successful Intuition Test may be used to give you +1 Advantage as you weigh the environment and your opponents. You may continue building Advantage in subsequent turns providing you are able to observe your targets and are not interrupted(such as being attacked); you may gain a maximum Advantage equal to your Intelligence Bonus in this manner."
                        , "I", new string[] { }, true,source));
        // Language, Lore, Perform, Play, Secret Signs and Trade take their specialisations from
        // the static arrays below, so an entry added there becomes a skill here and a lookup key
        // in the dictionary.
        skills.AddRange(Skill.CreateSkills(parent, "Language",
@"The Language Skill grants you access to extra languages beyond your native tongue.All characters are automatically assumed to be able to speak ‘Reikspiel’ — the language of the Empire — and their native language(if your character has one different to Reikspiel), without ever having to Test.If your game is not set in the Empire, replace Reikspiel with the local language.<br>If you possess a Language Skill, you are generally able to make yourself understood in that language, or to understand simple concepts.You will be asked to Test your Language Skill when a particularly difficult concept must be conveyed, or an obscure dialect or vocabulary is employed.<br>Note: Language (Magick) is used to cast spells and may occasionally be Tested, with… unpleasant consequences if failed. Refer to Chapter 8: Magic, for more on this."
                        , "Int", Languages, false, source));
        skills.AddRange(Skill.CreateSkills(parent, "Leadership",
@"A measure of your ability to lead others and command their respect.While most often associated with martial situations, a resolute leader can quickly direct a fast response to a fire or other such calamity, and nobles use the Skill frequently to command their lessers.<br>A successful Leadership Test allows you to issue orders to a number of targets equal to your Fellowship Bonus + SL. If the targets are your natural subordinates — a noble commanding serfs, or a sergeant commanding his troops — commands are usually unopposed.If there is no natural hierarchy in place, or the order is particularly challenging — such as ordering your soldiers to charge a Hydra head on — the Test is Opposed by your targets’ Cool.<br>In combat, you may use Leadership to encourage your subordinates.A successful Leadership Test confers a bonus of + 10 to all Psychology Tests until the end of the next round(see page 190).<br>Further, Leadership can be used to transfer Advantage to allies able to hear you; following a successful Leadership Test, you may transfer an Advantage to one ally of your choice, plus a further + 1 Advantage per SL scored, which can again go to any allies of your choice within earshot."
                        , "Fel", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Lore",
@"Having a Lore Skill means you’ve been formally taught, or have somehow otherwise learned, a branch of specialist knowledge. Possessing a Lore Skill means you are broadly knowledgeable in the specialisation and don’t need to make a Test in order for the GM to supply you with relevant facts.If you are seeking specific, less well - known information, you will be required to make a Lore Test, modified by how obscure the information is, with the SL indicating how much detail you recall.<br>In combat, successful Lore Tests may afford you +1 Advantage if appropriate(with your GM’s approval).For instance, Lore (Geology) may give you an edge if fighting in a rocky cavern, or Lore(Engineering) may help you if fighting a foe armed with a complex mechanical device. You may continue building Advantage in subsequent turns providing the circumstances are correct(as determined by the GM) and you are not interrupted; you may gain a maximum Advantage equal to your Intelligence Bonus in this manner."
                        , "Int", Lores, false, source));
        // Melee is split: the Basic specialisation is built alone with the basic flag set, while
        // all eight specialisations are built again below as non-basic.
        skills.Add(new Skill(parent, "Melee",
@"The Melee Skill represents specific training with a single type of close combat weaponry.Each Melee Specialisation indicates training in using a specific class of weapon.If you don’t have the correct Specialisation for a weapon you wish to use, refer to Chapter 11: Consumers’ Guide for the correct weapon entry, and what penalties you will suffer.See Chapter 5: Rules for more detail about combat and using the Melee Skill."
            , "WS", new string[] { "Basic", "Brawling", "Cavalry", "Fencing", "Flail", "Parry", "Polearm", "Two-Handed" }, "Basic", true, source));
        var melee = Skill.CreateSkills(parent, "Melee",
            @"The Melee Skill represents specific training with a single type of close combat weaponry.Each Melee Specialisation indicates training in using a specific class of weapon.If you don’t have the correct Specialisation for a weapon you wish to use, refer to Chapter 11: Consumers’ Guide for the correct weapon entry, and what penalties you will suffer.See Chapter 5: Rules for more detail about combat and using the Melee Skill."
            , "WS", new string[] { "Basic", "Brawling", "Cavalry", "Fencing", "Flail", "Parry", "Polearm", "Two-Handed" }, false, source);
        // Drops the non-basic Basic copy so only the basic one built above remains; without it the
        // dictionary would keep the later non-basic skill under "melee"/"basic", because a later
        // skill with the same keys replaces the earlier one.
        melee.RemoveAll(x => x.Specialisation == "Basic");
        skills.AddRange(melee);
        skills.AddRange(Skill.CreateSkills(parent, "Navigation",
@"Navigation (I) basic Navigation allows you to find your way in the wilderness using landmarks, stellar bodies or maps.Possessing the Navigation Skill means you know roughly where you are, and can find your way between well - known landmarks without a Test. A Test is only   required if you are disoriented or travelling far from the beaten path, with success showing you the correct direction, or allowing you to avoid mishap.<br>If you are navigating a long journey, your GM may ask for an extended Navigation Test, modified by conditions, visible landmarks, and access to reliable geographical information. The SL required to succeed depends on how far the destination is, with each Test representing between an hour and a day’s travel, depending on the nature of the journey."
                        , "I", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Outdoor Survival",
@"The Outdoor Survival Skill is used to survive in the wild, including the ability to fish, hunt, forage, and build fires and shelters.Experienced travellers are skilled at reading the signs of incoming inclement weather and finding the spoor of various dangerous beasts.<br>When camping, make an Outdoor Survival Test, modified by the harshness of conditions — for instance, a Test is Challenging(+0) if it is raining, Hard(–20) in a storm. A successful Test indicates IV 126 you can provide yourself sustenance and shelter for the night. Each SL allows you to provide for one more character. If the Test is failed, you must make a Challenging(+0) Endurance Test or receive the Fatigued Condition.If you suffer an Astounding Failure, something untoward has happened, as determined by the GM; perhaps your camp is attacked in the night?<br>When fighting in the wilderness, you may make an Outdoor Survival Test to receive + 1 Advantage, in the same way as Intuition, to a maximum number of Advantage equal to your Intelligence Bonus, as you spy out treacherous and advantageous terrain that you can best use to your advantage."
                        , "Int", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Perception",
@"Your ability to notice things with your senses — sight, smell, hearing, touch, and taste, and any other senses you may possess, such as magical or non - Human senses.Your GM may ask for a  Perception Test to detect something, like movement behind the  treeline, the presence of a trap, or someone following you, modified  by how easy it is to notice. Perception is also used to resist attempts  to hide things through Skills such as Sleight of Hand or Stealth.<br>Perception has multiple uses in combat, most commonly to notice important details beyond the immediately obvious about the surrounding environment and your opponents, as determined by the GM."
                        , "I", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Perform",
@"You’ve learned a physically demanding art, perhaps as a way of making a living, maybe as a street entertainer or as part of a travelling carnival.A successful use of the Perform Skill allows you to entertain all patrons close enough to see and hear you; the SL indicate how well you have done.<br>In combat, certain physical Perform specialisations may give you an edge.With your GM’s permission, Perform(Acrobatics) may be used in lieu of Dodge.Other Perform Skills may be useful in distracting foes, perhaps gaining you an Advantage if you can come up with a creative way to do so.And some Perform skills can be directly used as a weapon if you have the correct trappings, such as Perform (Firebreathing)!"
                        , "Ag", Performs, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Pick Lock",
@"You know the mechanisms of locks and how to open them without their proper keys.Picking a lock is often an Extended Test, with the number of SL required to open the lock dependent on the complexity of the lock."
                        , "Dex", new string[] { }, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Play",
@"Your ability to make music with an instrument, hopefully well enough to impress others.A successful Play Test lets you entertain those near enough to see and hear you; the SL indicates the quality of the piece played."
                        , "Dex", Instruments, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Pray",
@"Your ability to invoke, or otherwise commune with, a deity. For more information on using the Pray Skill to seek divine intervention, see Chapter 7: Religion & Belief.<br>In combat, if your GM deems it appropriate considering your circumstances and faith, you may use Pray to meditate and focus your mind.Each round you spend praying in combat — and making a successful Pray Test — gives you + 1 Advantage.You can gain additional Advantage this way, up to a maximum of your Fellowship Bonus.<br>Further, if your enemies understand your language and recognise (and fear) your deity, the GM may allow you to use Pray in lieu of the Intimidate Skill."
                        , "Fel", new string[] { }, false,source));
        // Ranged has eight specialisations, all non-basic.
        skills.AddRange(Skill.CreateSkills(parent, "Ranged",
@"Whilst anyone can throw a rock simply using their Ballistic Skill, it takes training and practice to use weapons like bows and pistols. Each Ranged Specialisation is specific to a group of ranged weapons.If you don’t have the Ranged Specialisation for a weapon you wish to use, refer to Chapter 11: Consumers’ Guide to see what penalties you will suffer when using the weapon. See Chapter 5: Rules for full detail about ranged combat."
                        , "BS", new string[] { "Blackpowder", "Bow", "Crossbow", "Engineering", "Entangling", "Explosives", "Sling", "Throwing" }, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Research",
@"How adept you are at pulling useful and frequently obscure knowledge from libraries and other such storehouses of information.Research requires you have the Read / Write Talent (see page142).<br>Simply possessing the Research Skill indicates you can find straightforward information from a clearly indexed library without a Test given enough time.If you are seeking specific, IV less well - known information, or you are in a rush, you will be required to make an Extended Research Test, with the Difficulty modified by the library size, and the target SL depending upon the obscurity of the topic.<br>Research has no use in combat beyond perhaps finding you a useful manual on sword - fighting techniques."
            , "Int", new string[] { }, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Ride",
@"How proficient you are at riding a particular group of animals; Ride(Horse), for example, will let you ride Horses, Mules, Donkeys, and similar.You’ll only need to make a Test when doing something out of the ordinary, such as racing, dressage, traversing dangerous terrain, or charging into combat.Otherwise, if you have at least one Advance in the Skill, you are presumed to be able to ride around without need of a Test.<br>If mounted on a steed, you move using the steed’s Movement statistic; if you wish to run, jump, or leap, you use your Ride Skill, not Athletics.An extended Ride Test may be needed if you are racing somewhere, the target SL depending on the length of the journey, the number of Tests indicating how long you take to arrive.A Ride Test may be modified by environmental conditions, and the temperament of your mount. For more information on mounts, see Chapter 12: Bestiary.<br>The Ride skill can be used extensively in combat. See Chapter 5: Rules, for more on mounted combat."
            , "Ag", new string[] { "Demigryph", "Great Wolf", "Griffon", "Horse", "Pegasus" }, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Row",
@"Your prowess at pulling an oar and moving a boat through the water.The Row Skill is typically only used when racing, navigating rapids, desperately avoiding Bog Octopuses, or similar unusual or dangerous feats.Anyone with the Skill is automatically presumed to be able to scull about a pond, or over a gentle river, without a Test.Those without the skill may have to make a Test for anything but the most basic manoeuvres."
            , "S", new string[] { }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Sail",
@"Your ability to operate and manoeuvre a sailing vessel — including knotwork, steering, gauging the wind, and more. Assuming you have enough trained crew for your vessel, you only use the Sail Skill when you must push your vessel to perform, either by racing, navigating particularly dangerous shoals, struggling against bad weather, or similar difficulties.Simply sailing with a gentle wind, or guiding a ship downriver, doesn’t require a Test for those with Sail.The skill can also be used for sailing - related activities like tying knots, or tying others up in knots.<br>As sailing one ship is not so different to sailing another, having any Sail Speciality makes all other Sail Specialities Basic Skills for you."
            , "Ag", new string[] { "Barge", "Caravel", "Cog", "Frigate", "Wolfship" }, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Secret Signs",
@"You’ve been taught how to use clandestine markings only intelligible to members of a select group.There are all manner of reasons why someone may want to leave a secret message: vagabonds might indicate which homeowners are likely to offer alms, thieves may want to indicate weaknesses, or likely marks, while scouts may want to warn one another about a dangerous monster’s lair nearby.<br>This Skill does not usually need to be Tested — you can decipher any appropriate signs you can see if you have this Skill. But if the signs have been disturbed, worn away, or if you are pressed for time, then a Test will likely be required.Most messages are very simple, no more than three words."
                        , "Int", SecretSigns, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Set Trap",
@"From a simple snare, or bear-trap, to more spectacular devices like Von Grizzel’s Thief - Render, players are unlikely to venture far in the Old World without encountering traps. The Set Trap Skill measures your ability to set and disarm traps of all varieties.Anyone with the skill is automatically assumed to be able to activate and disarm traps given enough time. A Test is normally only required if attempting to use the Skill swiftly or if otherwise under pressure, or if the trap is especially complex. A selection of simple traps can be found in Chapter 11: Consumers’ Guide.<br>Setting or disarming most traps requires an Average (+20%) Set Trap Test, but more complex devices may require an extended Test, needing several SL over multiple rounds to set."
            , "Dex", new string[] { }, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Sleight of Hand",
@"Lets you pick pockets, palm objects, and perform minor tricks of prestidigitation, as well as cheating with games of chance. This Skill is typically Opposed by the Perception Skill of your target; success means you have palmed the object, picked the pocket, or swapped the cards, while a Marginal Success(+0 to +1) may suggest that your nefarious misdeeds have left your opponent suspicious.<br>You can also use Sleight of Hand to ‘help’ your Gamble Skill when playing appropriate games of chance.Before any round(or similar, depending upon the game at hand) you can attempt a Sleight of Hand Test(which will be opposed if others suspect). If successful, you may reverse your Gamble Test for the round if this will score a Success. If failed, your opponents may not be best pleased…<br>Sleight of Hand and combat rarely mix, though inventive players may be able to conjure an impressive distraction with GM approval, perhaps even gaining Advantage by making a Dagger seemingly appear from nowhere, surprising a superstitious foe."
                        , "Dex", new string[] { }, false,source));
        // Stealth is basic in each of its three specialisations.
        skills.AddRange(Skill.CreateSkills(parent, "Stealth",
@"Allows you to creep quietly and conceal yourself in shadows more readily than most.Stealth is generally Opposed by an opponent’s Perception Skill, and Tests will be modified by how dark or well concealed your route is, as well as how circumspectly you are dressed.An Impressive or Astounding Failure on a Stealth Test will likely draw the immediate attention of the enemies you were trying to avoid in the first place.<br>Stealth has many potential applications in combat, most usefully to hide oneself in preparation for an Ambush, or to creep around an opponent in order to attack from behind.See Chapter 5: Rules for the implications of this.Of course, you can also use the Skill to escape a conflict unseen…"
                        , "Ag", new string[] { "Rural", "Underground", "Urban" }, true,source));
        skills.AddRange(Skill.CreateSkills(parent, "Swim",
@"Your ability to swim in water without drowning. If you have the Swim Skill, you are automatically presumed to be able to swim freely without a Test.But if you find yourself in difficult currents, racing, or fleeing from an oversized shark sent by Stromfels, the God of Drowning, a Test will be required.This may be modified by the condition of the water, or how encumbered you are by clothes, armour, and other trappings.<br>Swim is only used in combat if you happen to be fighting in the water, where it replaces Skills like Athletics to govern Movement. If exact speeds are required, you swim at half your Movement rate, using the normal rules for moving found on page 164."
                        , "S", new string[] { }, false,source));
        skills.AddRange(Skill.CreateSkills(parent, "Track",
@"Your ability to follow subtle trails left by others. Track is used to follow difficult trails across the wilderness.This is not a skill for following a set of footprints in the snow — a simple Perception test covers that — Track involves deeper knowledge and awareness used to recognise the subtle signs of a quarry’s passage.You can also attempt to hide your trail, in which case use your Track skill to oppose your pursuer’s Track Test.<br>Often an Extended Track Test is required to follow a trail, with the Difficulty modified by how fresh the tracks are, and how suitable the ground is: damp earth betrays passage better than stony ground.The GM may also use the Pursuit rules to determine if you manage to track down a fleeing quarry(see page 166)."
                        , "I", new string[] { }, false,source));
        // The last entry; the order of these calls is the order of the returned list and the order
        // in which the dictionary is filled.
        skills.AddRange(Skill.CreateSkills(parent, "Trade",
@"Most folk of the Reikland follow a trade; even adventurers often have a more reliable, or respectable career to fall back on, between bouts of hair - raising, bowel - loosening excitement.<br>The Trade Skill represents your ability to create something or provide a service, as well as your knowledge of the relevant lore surrounding your trade.<br>associated with your trade, assuming you have the correct resources and tools.You need only Test your Trade Skill if you are seeking to create something quickly, conditions are adverse, or you are seeking to invent or create a high - quality item.<br>Often Trade Tests of this type are extended Test, with the SL and time required depending upon the scope or scale of what is being produced; a quick meal with Trade(Cook) to impress a local lord will take far less time than constructing a warship with Trade (Shipwright).<br>You may also make a Trade Test as a Lore Skill, to determine information relevant to the trade in question.In such circumstances, the GM may prefer to use Int over Dex as the base Characteristic, though often this is ignored to keep play simple.<br>While most Trade Skills have little function in combat, there are as many Trade Skills as there are trades, and some may be of use depending upon the circumstances.For example, a successful Trade(Apothecary) Test may be useful if fighting in an Apothecary’s shop as you identify some astringent chemicals to hurl at your foes.<br>The Trade Skill is also used for enacting a Crafting Endeavour (see page 197)."
                        , "Dex", Trades, false,source));

        // With a null parent, as SkillDictonary passes, every skill in the list is unparented.
        return skills;
    }


    /// <summary>
    /// This creates a local list of skills but it also removes non basic skills. that list is then returned as a new list
    /// making the local List garbage for Garbage collection.
    /// </summary>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static List<Skill> GetAllBasicSkillsLocal(Character parent)
    {
        // Builds the whole catalogue for the parent and then discards each skill whose Basic flag
        // is false, which removes the non-basic Melee specialisations but keeps Melee(Basic).
        var local = GetAllSkillsLocal(parent);
        // Basic is a Property<bool> used as a bool in the predicate.
        local.RemoveAll(_=>!_.Basic);
        // Returns a separate list holding the same skill objects.
        return new List<Skill>(local);
    }

    /// <summary>
    /// Backing cache for SkillDictonary; null until first use and then kept for the rest of the
    /// process.
    /// </summary>
    [JsonIgnore]
    private static Dictionary<string, Dictionary<string, Skill>> _SkillDictonary = null;

    [JsonIgnore]
    private static Dictionary<string, Dictionary<string, Skill>> SkillDictonary
    {
        get
        {
            // Built once on first access from GetAllSkillsLocal(null), so the cached templates
            // have no parent and an empty source.
            if (_SkillDictonary == null)
            {
                _SkillDictonary = new Dictionary<string, Dictionary<string, Skill>>();
                var skills = GetAllSkillsLocal(null);
                foreach (var sk in skills)
                {
                    Dictionary<string, Skill> dic;
                    // The outer key is the lowercased, trimmed name, e.g. "animal training"; the
                    // inner key is the lowercased, trimmed specialisation, "" for an ungrouped
                    // skill.
                    if (_SkillDictonary.TryGetValue(sk.Name.ToLower().Trim(), out dic))
                    {
                        // A repeated name and specialisation replaces the earlier skill instead of
                        // throwing.
                        dic[sk.Specialisation.ToLower().Trim()] = sk;
                    }
                    else
                        _SkillDictonary[sk.Name.ToLower().Trim()] = new Dictionary<string, Skill>() { { sk.Specialisation.ToLower().Trim(), sk } };
                }
            }
            return _SkillDictonary;
        }
    }
    /// <summary>
    /// Resolves each entry in turn and flattens the results in input order; an entry that fails to
    /// resolve throws, so no partial array is returned.
    /// </summary>
    public static Skill[] Lookup(Character parent, IEnumerable<string> NamesAndSpecialisation, string source = "")
    {
        List<Skill> temp = new List<Skill>();
        foreach (var n in NamesAndSpecialisation)
        {
            // One entry may yield several skills, e.g. "Lore (Law or Sigmar)" yields two.
            temp.AddRange(Lookup(parent, n, source));
        }
        return temp.ToArray();
    }
    /// <summary>
    /// Parses "Name (Spec)" text and returns parented copies from the cache. "Melee (Basic)" splits
    /// on '(' into "Melee " and "Basic)"; the name becomes "melee", and the second part loses its
    /// last character, giving "basic".
    /// </summary>
    public static List<Skill> Lookup(Character parent, string nameSpecialisation, string source = "")
    {
        // Only the first two pieces are read, so text after a second '(' is ignored.
        var spl = nameSpecialisation.Trim().Split('(');
        var name = spl[0].Trim().ToLower();
        string specString;


        // Without a '(' the specialisation is "", which matches the key of an ungrouped skill such
        // as "athletics".
        if (spl.Length > 1)
        {
            var l = spl[1].Trim();
            // Drops the last character, so the closing parenthesis must end the text; spaces
            // before it are trimmed first.
            specString = l.Substring(0, l.Length - 1).ToLower();
        }
        else
            specString = "";

        // "(Any)" in any letter case returns one copy of every specialisation stored under the
        // name, e.g. all eight Melee skills.
        if (specString == "any")
        {
            // Copies the cached templates so later changes to the returned skills leave the cache
            // unchanged; an unknown name throws KeyNotFoundException from the indexer.
            var skills = SkillDictonary[name].Values.ToList().Select(x => Copy(x)).ToList();
            // The source is assigned before AddParent, while Parent is still null, so the
            // SourceName setter makes no FirebaseHandler write for these copies.
            skills.ForEach(x => { x.SourceName = source; x.AddParent(parent); });
            return skills;
        }
        string[] specalisations;

        // Splits a list such as "law, sigmar or theology" into three keys; the text is already
        // lowercased, so an "Or" in the input splits too, while other separators, such as a comma
        // with no space after it, stay inside one key.
        specalisations = reg.Split(specString);

        var list = new List<Skill>();

        foreach (var spc in specalisations)
        {
            // Each part is trimmed and must exist under the name; a missing name or specialisation
            // throws KeyNotFoundException from the dictionary indexer.
            var sk = SkillDictonary[name][spc.Trim()];
            // Copy round-trips the template through JSON, creating a new Skill through the
            // parameterless constructor; Parent is not serialized, so the copy starts unparented.
            sk = Copy(sk);
            sk.SourceName = source;
            // Re-points the copy and its Property members at the requested character, which may be
            // null.
            sk.AddParent(parent);
            list.Add(sk);
        }

        return list;
    }


    #endregion
    #region static data
    /// <summary>
    /// Trade specialisations; each string becomes a specialisation and, lowercased, a lookup key,
    /// so "Trade (Art Supplies)" finds the "art supplies" entry.
    /// </summary>
    [JsonIgnore]
    public static readonly string[] Trades = new string[]
    {
        "Apothecary", "Calligrapher", "Chandler", "Carpenter",
        "Cook", "Embalmer", "Smith", "Tanner", "Engineering", "Brewer",
        "Herbalist", "Vinter", "Barber", "Printing", "Art Supplies", "Gunsmith",
        "Poisons", "Explosives", "Charms", "Tinker", "Boatbuilding", "Engraver",
        "Farrier", "Artist", "Cartographer"
    };
    /// <summary>
    /// Lore specialisations; entries such as "Engineering" or "Apothecary" also appear under Trade,
    /// but they stay apart because the outer dictionary key is the skill name.
    /// </summary>
    [JsonIgnore]
    public static readonly string[] Lores = new string[] {
                "Geology", "Engineering", "Herbs", "Law", "Theology",
                "Warfare", "Chaos", "Dragons", "Giants", "Trolls", "Anatomy",
                "Heraldry", "Etiquette", "Magic", "Dark Magic", "Daemonology",
                "Local", "Politics", "Empire", "History", "Medicine", "Art",
                "Genealogy", "Riverways", "Taxes", "Folklore", "Wrecks",
                "Witches", "Torture", "Geography", "Sigmar", "Routes",
                "Prophecy", "Astrology", "Beasts",
        "Spirits", "Poison", "Science", "Plants", "Chemistry", "Apothecary",
        "Reikland", "Metallurgy", "Noble", "Dwarfs"
    };
    /// <summary>
    /// Art specialisations; Art is created basic, so each of these counts as a basic skill.
    /// </summary>
    [JsonIgnore]
    public static readonly string[] Arts = new string[]
        {
                "Writing", "Calligraphy", "Icons", "Cartography", "Engraving",
                "Mosaics", "Painting", "Sculpture", "Tattoo", "Weaving"
        };
    /// <summary>
    /// Entertain specialisations; "Prophecy" also appears among the lores, separated by skill name.
    /// </summary>
    [JsonIgnore]
    public static readonly string[] Entertainment = new string[]
        {
                "Acting"  , "Comedy" , "Singing" , "Storytelling" ,
                "Speeches" , "Taunt" , "Prophecy" , "Fortune Telling" ,
                "Lecture" , "Rhetoric"
        };
    /// <summary>
    /// Secret Signs specialisations, all non-basic.
    /// </summary>
    [JsonIgnore]
    public static readonly string[] SecretSigns = new string[]
    {
                "Guilder" , "Vagabond" , "Hunter" , "Miner" , "Smuggler" , "Thief" ,
                "Knightly Order" , "Grey Order" , "Ranger" , "Scout"
    };
    /// <summary>
    /// Language specialisations, all non-basic; each name is matched case-insensitively by Lookup.
    /// </summary>
    [JsonIgnore]
    public static readonly string[] Languages = new string[]
    {
                "Wastelander" , "Thief" , "Tilean" , "Queekish" , "Norse" ,
                "Mootish" , "Magick" , "Khazalid" , "Grumbarth" , "Gospodarinyi" ,
                "Estalian" , "Eltharin" , "Classical" , "Battle" , "Albion" ,
                "Guilder" , "Bretonnian"
    };
    /// <summary>
    /// Perform specialisations, all non-basic.
    /// </summary>
    [JsonIgnore]
    public static readonly string[] Performs = new string[]
    {
            "Acrobatics" , "Clowning" , "Dancing" , "Firebreathing" , "Juggling" , "Miming" , "Rope Walking" , "Fight"
    };
    /// <summary>
    /// Play specialisations, all non-basic.
    /// </summary>
    [JsonIgnore]
    public static readonly string[] Instruments = new string[]
    {
                "Bagpipe" , "Lute" , "Harpsichord" , "Horn" , "Violin" , "Drum" , "Fife"
    };

    /// <summary>
    /// Rows of (threshold, cost) read in order by CostToAdvance; they must stay in rising threshold
    /// order and end with int.MaxValue so that every count below it finds a price.
    /// </summary>
    [JsonIgnore]
    private static readonly (int ai, int cost)[] CostArray = new (int ai, int cost)[] { (int.MinValue, -1),
        (5, 10),    (10, 15),   (15, 20) ,  (20, 30),   (25, 40),   (30, 60) ,  (35, 80),   (40, 110) ,
        (45, 140),  (50, 180),  (55, 220) , (60, 270),  (65, 320),  (70, 380) , (int.MaxValue ,440) };
    #endregion



    /// <summary>
    /// Separators for specialisation lists in Lookup: ", " or " or ". The spaces belong to the
    /// separators, and Lookup trims each part afterwards.
    /// </summary>
    private static System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(", | or ");

    /// <summary>
    /// just a helper for the lookup function
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    internal static Skill Copy(Skill s) =>
        Newtonsoft.Json.JsonConvert
        .DeserializeObject<Skill>(Newtonsoft.Json.JsonConvert
        .SerializeObject(s));
}
