/*
 * Models a four-level career and resolves its per-level skill, talent and trapping strings into
 * objects for the owning character. The strings are kept per level in slots and turned into
 * `Skill`, `Talent` and `Trapping` objects through their `Lookup` methods against `Parent`.
 * Results are cached, keyed on the joined slot text or on level plus the character's effect ID.
 * The "available" lists gather levels 1 to `CareerLevel` plus free-text extras, and `Finished`
 * measures the character against them. Advancing, adding and picking options spend XP through
 * `Parent` and persist through `FirebaseHandler`, so `Parent` must be attached, by constructor or
 * `AddParent`, before these members are used.
 */
using System;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;

namespace WFRP_Character_Sheet;

public partial class Career : IAddable, ICharacterElement, IAdvanceable
{

    #region Normal properties

    /// <summary>
    /// Indexed by level minus one; each inner array holds the characteristic short names that level
    /// opens up.
    /// </summary>
    public IndirectArray<IndirectArray<string>> CharacteristicScheme { get; init; }
    [JsonIgnore]
    public List<string> AvailableCharacteristic
    {
        // Concatenates the schemes of levels 1 to `CareerLevel` without removing duplicates, so at
        // level 2 it returns the entries of indexes 0 and 1.
        get
        {
            var res = new List<string>();
            for (int i = 0; i < CareerLevel; i++)
            {
                res.AddRange(CharacteristicScheme[i]);
            }
            return res;
        }
    }

    private int _CareerLevel = 1;
    public int CareerLevel
    {
        get { return _CareerLevel; }
        // Clamped to 1 to 4: assigning 0 stores 1 and assigning 7 stores 4, so incrementing at
        // level 4 leaves the level at 4.
        set { _CareerLevel = Math.Clamp(value, 1, 4); }
    }
    public Class Class;
    public string[] Names { get; init; }
    /// <summary>
    /// Reads `Names[1]`, so `Names` needs at least two entries; this name is the key used to
    /// compare careers and to name the extra-skill and extra-talent properties.
    /// </summary>
    public string MainName { get { return Names[1]; } }
    public string CurrentName { get { return Names[CareerLevel - 1]; } }
    public string Description { get; set; }

    /// <summary>
    /// Per level, a list of slot strings; `Skill.Lookup` turns each slot into a list of `Skill`,
    /// and `PickSkill` rewrites a slot in place.
    /// </summary>
    [JsonProperty]
    private IndirectArray<IndirectArray<string>> _Skills;
    [JsonIgnore]
    private string _LastSkillId = null;
    [JsonIgnore]
    private List<List<List<Skill>>> _LastSkills = null;
    public Property<string> ExtraSkills;
    public string MainSkillName { get; init; }

    [JsonProperty]
    private IndirectArray<IndirectArray<string>> _Talents;
    [JsonIgnore]
    private string _LastTalentId = null;
    [JsonIgnore]
    private List<List<List<Talent>>> _LastTalents = null;
    public Property<string> ExtraTalents;

    [JsonProperty]
    private IndirectArray<IndirectArray<string>> _Trappings;
    [JsonIgnore]
    private List<List<Trapping>> _LastTrappings = null;
    [JsonIgnore]
    private string _LastTrappingsId = null;

    [JsonIgnore]
    private static Dictionary<string, Career> _CareerDictonary;

    public Status[] Statuses { get; set; }
    [JsonIgnore]
    public Status CurrentStatus { get { return Statuses[CareerLevel - 1]; } }
    [JsonIgnore]
    public List<List<List<Skill>>> Skills
    {
        get
        {
            // Cache key: slots are joined with ';' within a level and levels with ','. For
            // example, [["A","B"],["C"]] gives "A;B,C", so any slot edit forces a fresh lookup.
            string id = string.Join(',', _Skills.Select(x => string.Join(';', x)));
            if (_LastSkills != null && _LastSkillId == id)
            {
                return _LastSkills;
            }
            // Each slot is resolved with `MainName` as the career name, giving levels, then slots,
            // then the skill options of each slot.
            _LastSkills = _Skills.Select(x => x.Select(y => Skill.Lookup(Parent, y, MainName)).ToList()).ToList();
            _LastSkillId = id;
            return _LastSkills;
        }
    }
    [JsonIgnore]
    public List<Skill> UnlearnedAvailableSkills
    {
        get
        {
            if (Parent == null)
            {
                return new List<Skill>();
            }
            // Drops skills the character already has, matching on both name and specialisation.
            return AvailableSkills.FindAll(x => { return !Parent.HasSkill(x.Name, x.Specialisation); });
        }
    }
    [JsonIgnore]
    public List<Skill> AvailableSkills
    {
        get
        {
            if (Parent == null)
            {
                return new List<Skill>();
            }
            // Reuses the list while the level and `Parent.GetEffectID()` are unchanged;
            // `PickSkill` resets the key to (-1, 0), which never matches because the level is at
            // least 1.
            if (_LastAvailableSkills != null && (_LastAvailableSkillsID.Item1, _LastAvailableSkillsID.Item2) == (CareerLevel, Parent.GetEffectID()))
            {
                return _LastAvailableSkills;
            }
            var list = new List<Skill>();
            list.AddRange(UnModifiedAvailableSkills);
            list.AddRange(AvailableExtraSkills);
            _LastAvailableSkills = list;
            _LastAvailableSkillsID = (CareerLevel, Parent.GetEffectID());
            return list;
        }
    }
    List<Skill> _LastAvailableSkills = null;
    (int, uint) _LastAvailableSkillsID = (-1, 0);
    [JsonIgnore]
    public List<Skill> AvailableExtraSkills
    {
        get
        {
            if (Parent == null)
            {
                return new List<Skill>();
            }
            // `ExtraSkills` holds newline-separated skill names; blank lines are skipped and each
            // name is looked up with an empty career name.
            if (ExtraSkills == null || string.IsNullOrWhiteSpace(ExtraSkills.Value))
            {
                return new List<Skill>();
            }
            var extraSkills = ExtraSkills.Value.Split('\n');
            var l = new List<Skill>();
            foreach (var skill in extraSkills)
            {
                if (!string.IsNullOrWhiteSpace(skill))
                {
                    l.AddRange(Skill.Lookup(Parent, skill, ""));
                }
            }
            return l;
        }
    }
    [JsonIgnore]
    public List<Skill> UnModifiedAvailableSkills
    {
        get
        {
            var list = new List<Skill>();
            // Walks levels up to the current one, so `_Skills` must hold at least `CareerLevel`
            // levels or indexing throws.
            for (int i = 0; i < CareerLevel; i++)
            {
                for (int j = 0; j < Skills[i].Count; j++)
                {
                    list.AddRange(Skills[i][j]);
                }
            }
            return list;
        }
    }
    [JsonIgnore]
    public List<List<List<Talent>>> Talents
    {
        get
        {
            string id = string.Join(',', _Talents.Select(x => string.Join(';', x)));
            if (_LastTalents != null && _LastTalentId == id)
            {
                return _LastTalents;
            }
            _LastTalents = _Talents.Select(x => x.Select(y => Talent.Lookup(Parent, y, MainName)).ToList()).ToList();
            _LastTalentId = id;
            return _LastTalents;
        }
    }
    [JsonIgnore]
    public List<Talent> UnlearnedAvailableTalents
    {
        get
        {
            if (Parent == null)
            {
                return new List<Talent>();
            }
            // Talents are matched by name only, unlike skills.
            return AvailableTalents.FindAll(x => { return !Parent.HasTalent(x.Name); });
        }
    }
    [JsonIgnore]
    public List<Talent> AvailableTalents
    {
        // Not cached, unlike `AvailableSkills`; it is rebuilt on every read.
        get
        {
            if (Parent == null)
            {
                return new List<Talent>();
            }
            List<Talent> list = new List<Talent>();
            list.AddRange(UnModifiedAvailableTalents);
            list.AddRange(AvailableExtraTalents);
            return list;
        }
    }
    [JsonIgnore]
    public List<Talent> AvailableExtraTalents
    {
        get
        {
            if (Parent == null)
            {
                return new List<Talent>();
            }
            // Only the empty string returns early; whitespace-only lines are filtered out below.
            if (ExtraTalents == null || ExtraTalents.Value == "")
            {
                return new List<Talent>();
            }
            string[] extraTalents = ExtraTalents.Value.Split('\n');
            List<Talent> l = new List<Talent>();
            foreach (string talent in extraTalents.Where(x => !string.IsNullOrWhiteSpace(x)))
            {
                l.AddRange(Talent.Lookup(Parent, talent, ""));
            }
            return l;
        }
    }
    [JsonIgnore]
    public List<Talent> UnModifiedAvailableTalents
    {
        get
        {
            var list = new List<Talent>();
            for (int i = 0; i < CareerLevel; i++)
            {
                for (int j = 0; j < Talents[i].Count; j++)
                {
                    list.AddRange(Talents[i][j]);
                }
            }
            return list;
        }
    }
    [JsonIgnore]
    public List<List<Trapping>> Trappings
    {
        get
        {

            // Unlike skills, each level's whole string array goes to `Trapping.Lookup` at once,
            // giving one list per level, and all levels are returned whatever `CareerLevel` is.
            string id = string.Join(',', _Trappings.Select(x => string.Join(';', x)));
            if (_LastTrappings != null && _LastTrappingsId == id)
            {
                return _LastTrappings;
            }
            _LastTrappings = _Trappings.Select(x => Trapping.Lookup(Parent, x.ToArray())).ToList();
            _LastTrappingsId = id;
            return _LastTrappings;
        }
    }

    /// <summary>
    /// Position of this career in `Parent.CareerPath`; it stays -1 until `ForceAddToCharacter` sets
    /// it.
    /// </summary>
    public int index { get; set; } = -1;

    #endregion

    # region ICharacterElement
    [JsonIgnore]
    public Character Parent { get; set; }
    /// <summary>
    /// Leaves `Parent`, `ExtraSkills` and `ExtraTalents` unset; `AddParent` must follow before the
    /// character-dependent members are read.
    /// </summary>
    public Career() { }
    public Career(Character parent, Class clss, string[] names, string description, Status[] statuses, IndirectArray<IndirectArray<string>> characteristicScheme, IndirectArray<IndirectArray<string>> skills, IndirectArray<IndirectArray<string>> talents, IndirectArray<IndirectArray<string>> trappings, string mainSkillName)
    {
        Class = clss;
        Parent = parent;
        Names = names;
        Description = description;
        Statuses = statuses;
        _Skills = skills;
        _Talents = talents;
        _Trappings = trappings;
        CharacteristicScheme = characteristicScheme;
        MainSkillName = mainSkillName;
        // Property keys are built from `MainName`, e.g. a main name "X" gives "X ExtraSkills".
        ExtraSkills = new Property<string>(MainName + " ExtraSkills", parent, "");
        ExtraTalents = new Property<string>(MainName + " ExtraTalents", parent, "");
    }
    public void AddParent(Character parent)
    {
        // `Parent` is set first so the `Trappings` getter below looks up against the new character
        // if its cache is empty.
        Parent = parent;
        ExtraSkills.Parent = parent;
        ExtraTalents.Parent = parent;
        foreach (var list in Trappings)
        {
            foreach (var trap in list)
            {
                trap.AddParent(parent);
            }
        }
    }
    #endregion

    /// <summary>
    /// Finished means three things hold at the current level `L`. Every available characteristic
    /// has at least `5*L` advancements, e.g. 10 at level 2. At least 8 available skill entries are
    /// owned with `5*L` advancements. At least one talent slot of level `L` is owned.
    /// </summary>
    [JsonIgnore]
    public bool Finished
    {
        get
        {
            foreach (var charachteristic in AvailableCharacteristic)
            {
                // Assumes `Parent` is non-null and that every scheme name resolves through
                // `GetCharacteristic`.
                if (Parent.GetCharacteristic(charachteristic).Advancements < 5 * CareerLevel)
                {
                    return false;
                }
            }
            var amount = 0;
            foreach (var skill in AvailableSkills)
            {
                foreach (var charSkill in Parent.Skills)
                {
                    // The break counts each entry of `AvailableSkills` at most once, but a skill
                    // listed twice in that list is counted twice.
                    if (skill.Name.Equals(charSkill.Name) && skill.Specialisation.Equals(charSkill.Specialisation) && charSkill.Advancements >= 5 * CareerLevel)
                    {
                        amount++;
                        break;
                    }
                }
            }
            if (amount < 8)
            {
                return false;
            }
            amount = 0;
            // Looks only at the current level's slots; a slot counts when any of its options
            // shares a name with an owned talent.
            foreach (var talent in Talents[CareerLevel - 1])
            {
                foreach (var charTalent in Parent.Talents)
                {
                    if (talent.Any(x => x.Name.Equals(charTalent.Name)))
                    {
                        amount++;
                    }
                }
            }
            if (amount == 0)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Finds the first option, across levels up to the current one, whose text equals the argument.
    /// It then writes that choice over the slot's string, so the slot now resolves to the chosen
    /// skill. Nothing happens if nothing matches or if the slot already holds the choice.
    /// </summary>
    public void PickSkill(string nameSpecialisation)
    {
        for (int i = 0; i < CareerLevel; i++)
        {
            for (int j = 0; j < Skills[i].Count; j++)
            {
                for (int m = 0; m < Skills[i][j].Count; m++)
                {
                    if (Skills[i][j][m].ToString() == nameSpecialisation)
                    {
                        if (_Skills[i][j] == nameSpecialisation)
                        {
                            return;
                        }
                        _Skills[i][j] = nameSpecialisation;
                        FirebaseHandler.UpdateCareerField(Parent.Id, this, "{\"_Skills\":<FirebaseReplace>}", _Skills);
                        // Clears the `AvailableSkills` cache; the `Skills` cache refreshes by
                        // itself because its key text changed.
                        _LastAvailableSkillsID = (-1, 0);
                        return;
                    }
                }
            }
        }
    }
    public void PickTalent(string name)
    {
        // Text before the first '(' is the base name, e.g. "Etiquette (Nobles)" gives "Etiquette "
        // including the space.
        string basename = name.Split('(')[0];
        for (int i = 0; i < CareerLevel; i++)
        {
            for (int j = 0; j < Talents[i].Count; j++)
            {
                for (int m = 0; m < Talents[i][j].Count; m++)
                {
                    // Matches an option that shares the base name but is not already the requested
                    // name, then stores the requested name in that slot and persists all talent
                    // slots.
                    if (!(Talents[i][j][m].Name == name) && Talents[i][j][m].Name.StartsWith(basename))
                    {
                        if (_Talents[i][j] == name)
                        {
                            return;
                        }
                        _Talents[i][j] = name;
                        FirebaseHandler.UpdateCareerField(Parent.Id, this, "{\"_Talents\":<FirebaseReplace>}", _Talents);
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reads the scheme directly, so it works even without a `Parent`.
    /// </summary>
    public bool CharacteristicIsAvailable(string ShortName)
    {
        for (int i = 0; i < CareerLevel; i++)
        {
            foreach (var charS in CharacteristicScheme[i])
            {
                if (charS == ShortName)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Includes extra skills, and returns false when `Parent` is null because `AvailableSkills` is
    /// then empty.
    /// </summary>
    public bool SkillIsAvailable(string name, string specialisation)
    {
        foreach (var skill in AvailableSkills)
        {
            if (skill.Name.Equals(name) && skill.Specialisation.Equals(specialisation))
            {
                return true;
            }
        }
        return false;
    }
    public bool TalentIsAvailable(string name)
    {
        foreach (var talent in AvailableTalents)
        {
            if (talent.Name.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    [JsonIgnore]
    public int CostToAdvance
    {
        get
        {
            // `int.MaxValue` for an unfinished career makes the XP comparison in `CanAdvance`
            // fail.
            if (Finished)
            {
                return 100;
            }
            else
            {
                return int.MaxValue;
            }

        }
    }
    [JsonIgnore]
    public bool CanAdvance
    {
        get
        {
            if (Parent == null)
            {
                return false;
            }
            // Requires this to be the character's current career, matched by `MainName`;
            // `Parent.Career` must be non-null here.
            return Parent.Career.MainName == MainName && Finished && Parent.XpCurrent >= CostToAdvance && CareerLevel < 4;
        }
    }
    public void Advance()
    {
        if (!CanAdvance)
        {
            return;
        }
        // XP is spent before the level rises. After `ForceAdvance`, `Finished` would be judged at
        // the higher level and the cost would likely turn into `int.MaxValue`.
        Parent.SpendXP(CostToAdvance);
        ForceAdvance();
        // Runs after the level change so skills and talents of the new level are included.
        SetNewSourceNames();
    }
    /// <summary>
    /// Skips every check and XP cost; at level 4 the clamp keeps the level but the value is still
    /// written.
    /// </summary>
    public void ForceAdvance()
    {
        CareerLevel++;
        FirebaseHandler.UpdateCareerField(Parent.Id, this, "{\"CareerLevel\":<FirebaseReplace>}", CareerLevel);
    }

    [JsonIgnore]
    public bool CanAddToCharacter
    {
        get
        {
            if (Parent == null)
            {
                return false;
            }
            if (Parent.Career == null)
            {
                return true;
            }
            // A career with the same `MainName` as the current one cannot be added again.
            if (Parent.Career.MainName == MainName)
            {
                return false;
            }
            // Threshold is 100 if the current career is finished, otherwise 200, plus 100 for a
            // different class. An unfinished career of another class needs 300, matching
            // `CostToAddToCharacter`.
            var x = Parent.Career.Finished ? 100 : 200;
            x += Parent.Career.Class == Class ? 0 : 100;
            return Parent.XpCurrent >= x;
        }
    }
    [JsonIgnore]
    public int CostToAddToCharacter
    {
        get
        {
            // Reads `Parent.Career` without a null check on `Parent`; it is free for a character
            // with no career.
            if (Parent.Career == null)
            {
                return 0;
            }
            var x = Parent.Career.Class == Class ? 0 : 100; // Same class
            var y = Parent.Career.Finished ? 0 : 100; // Finished
            return 100 + x + y;
        }
    }
    public void AddToCharacter()
    {
        if (!CanAddToCharacter)
        {
            return;
        }
        // The cost is computed before `ForceAddToCharacter` runs.
        Parent.SpendXP(CostToAddToCharacter);
        ForceAddToCharacter();
    }
    public void ForceAddToCharacter()
    {
        // Read before the add, so `index` equals the position this career takes in `CareerPath`.
        index = Parent.CareerPath.Count;
        SetNewSourceNames();
        Parent.CareerPath.Add(this);
        FirebaseHandler.AddCareer(Parent.Id, this);
    }
    /// <summary>
    /// For each career skill not listed as a line in `ExtraSkills`, copies the lookup's
    /// `SourceName` onto the character's matching skill; talents do the same against `ExtraTalents`
    /// lines, matched by name. Needs both properties to be non-null.
    /// </summary>
    void SetNewSourceNames()
    {
        foreach (var skill in UnModifiedAvailableSkills.FindAll(x => { return ExtraSkills.Value.Split('\n').All(y => x.ToString() != y); }))
        {
            var charSkill = Parent.GetSkill(skill.Name, skill.Specialisation);
            if (charSkill != null)
            {
                charSkill.SourceName = skill.SourceName;
            }
        }
        foreach (var talent in UnModifiedAvailableTalents.FindAll(x => { return ExtraTalents.Value.Split('\n').All(y => x.Name != y); }))
        {
            var charTalent = Parent.GetTalent(talent.Name);
            if (charTalent != null)
            {
                charTalent.Source = talent.Source;
            }
        }
    }
}
