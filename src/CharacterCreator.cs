/*
 * Builds a Character one step at a time through a fluent chain. The static factory returns the
 * creator as the first stage interface. Each step changes the shared character and returns this,
 * typed as the interface that limits which step can come next. All random steps draw from one
 * Random instance, seeded when a seed is given, so a seeded run repeats its rolls. Some rolls are
 * remembered in fields (species, careers, characteristic values, random talent groups) so later
 * selection steps can award bonus XP for accepting a roll, or apply the player's picks. Create
 * fills current wounds and hands out the character.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WFRP_Character_Sheet
{
    public class CharacterCreator : ISelectSpeciesStage, ISelectCareerStage, ISelectCharacteristicsStage,
        ISelectExtraPointsStage, ISelectSpeciesSkillsStageOne, ISelectSpeciesSkillsStageTwo,
        ISelectSpeciesTalentsStage, ISelectRandomTalentsStage, ISelectSkillAllocationStage,
        ISelectTalentStage, ISelectCharacteristicsAllocationStage, ISelectStartingWealthStage, ISelectNameStage,
        ISelectAgeStage,
        ISelectHeightStage, ISelectHairColorStage, ISelectEyeColorStage, IFinalStage, ISelectCosmeticStage

    {
        #region internal managment

        /// <summary>
        /// The character being assembled. Steps write into it, and Create returns this same
        /// instance.
        /// </summary>
        private readonly Character _char;

        /// <summary>
        /// The single random source behind every roll in the chain. Because it is built from Seed
        /// when one is supplied, equal seeds give equal roll sequences.
        /// </summary>
        private readonly Random _rnd;

        /// <summary>
        /// Set only by RandomSpecies(out); SelectSpecies compares against it to grant the 20 XP
        /// bonus. It stays null when no species was rolled.
        /// </summary>
        private string RolledSpecies;
        /// <summary>
        /// Null until RandomCareer(out) is first called. After the first call it holds one career
        /// name, and after the second call it holds three distinct names.
        /// </summary>
        private List<string> rolledCareer;
        /// <summary>
        /// Rolls produced by RolledCharacteristics(out) and kept so RolledCharacteristics(int[])
        /// can check whether the player kept them.
        /// </summary>
        private int[] RolledCharacteristicsValues;

        /// <summary>
        /// Private so that construction goes through CharacterBuilder, which exposes only the
        /// species stage.
        /// </summary>
        private CharacterCreator(string uid, int? Seed = null)
        {
            _char = new Character(uid);
            _rnd = Seed != null ? new Random(Seed.Value) : new Random();
        }

        /// <summary>
        /// Entry point of the chain. The result is typed as ISelectSpeciesStage so species is
        /// chosen before anything that reads _char.Species.
        /// </summary>
        public static ISelectSpeciesStage CharacterBuilder(string uid, int? Seed = null)
        {
            return new CharacterCreator(uid, Seed);
        }

        #endregion

        #region Guarunteed Steps

        #region species

        #region random

        /// <summary>
        /// Rolls 1 to 100 and takes the first table row whose bound is at least the roll, so the
        /// table is read as ascending cumulative bounds. For example, with rows (90, A) and (94,
        /// B), a roll of 92 gives B. Only the name is recorded and returned; SelectSpecies must
        /// still be called to add a species. First throws if no bound reaches the roll.
        /// </summary>
        public ISelectCareerStage RandomSpecies(out string RolledSpecies)
        {
            int roll = _rnd.Next(1, 101);
            var species =
                Species.Lookup(_char,
                    Species.RandomSpeciesTable.First(x => x.Item1 >= roll).Item2);
            RolledSpecies = species.SpeciesName;
            // The out parameter shadows the field, so this. is needed to store the roll for
            // SelectSpecies.
            this.RolledSpecies = RolledSpecies;
            return this;
        }

        #endregion

        #region selected

        /// <summary>
        /// Adds the named species. It grants 20 XP only when that name equals the one rolled
        /// earlier, which rewards keeping the random result.
        /// </summary>
        public ISelectCareerStage SelectSpecies(string speciesName)
        {
            Species species = Species.Lookup(_char, speciesName);
            species.ForceAddToCharacter();
            if (species.SpeciesName == RolledSpecies)
                _char.AddXP(20);
            return this;
        }

        #endregion

        #endregion

        #region career

        #region random

        /// <summary>
        /// The result depends on how many times this has been called. The first call rolls one
        /// career. The second call keeps it and adds two more, for three choices. Later calls only
        /// return the same list. A roll runs from 1 to the last cumulative bound in
        /// AvailableCareers. For example, with a last bound of 100, a roll of 37 takes the first
        /// career whose bound is 37 or more.
        /// </summary>
        public ISelectCareerStage RandomCareer(out string[] rolledCareer)
        {
            if (this.rolledCareer == null)
            {
                int max = _char.Species.AvailableCareers.Last().Item2;
                int roll = _rnd.Next(1, max + 1);
                this.rolledCareer = new List<string>()
                {
                    _char.Species.AvailableCareers.First(x => x.Item2 >= roll).Item1.MainName
                };
                rolledCareer = this.rolledCareer.ToArray();
                return this;
            }

            // Duplicates are rerolled by stepping i back. The loop therefore needs at least three
            // distinct careers to be reachable in the table before it can finish.
            if (this.rolledCareer.Count == 1)
            {
                for (int i = 0; i < 2; i++)
                {
                    int max = _char.Species.AvailableCareers.Last().Item2;
                    int roll = _rnd.Next(1, max + 1);
                    var Career = _char.Species.AvailableCareers.First(x => x.Item2 >= roll).Item1.MainName;
                    if(this.rolledCareer.Contains(Career))
                        i--;
                    else
                        this.rolledCareer.Add(Career);
                }
                rolledCareer = this.rolledCareer.ToArray();
                return this;
            }

            rolledCareer = this.rolledCareer.ToArray();
            return this;
        }

        #endregion

        #region selected

        /// <summary>
        /// Adds the career and pays the bonus for a rolled pick: 50 XP when only the first roll
        /// existed, or 25 XP when it was one of the three. A name that was not rolled earns
        /// nothing.
        /// </summary>
        public ISelectCharacteristicsStage Career(string CareerName)
        {
            // Written with the namespace because the method name Career hides the Career type
            // inside this class.
            WFRP_Character_Sheet.Career.Lookup(_char, CareerName).ForceAddToCharacter();
            if (rolledCareer != null && rolledCareer.Contains(CareerName))
            {
                if (rolledCareer.Count == 1)
                {
                    _char.AddXP(50);
                }
                else
                {
                    _char.AddXP(25);
                }
                
            }
            
            return this;
        }

        #endregion

        #endregion

        #region Characteristics

        #region one

        /// <summary>
        /// Returns a new array over the character's characteristic objects so the caller can show
        /// starting values before rolling.
        /// </summary>
        public ISelectCharacteristicsStage BaseCharacteristics(out Characteristic[] baseCharacteristics)
        {
            baseCharacteristics = _char.Characteristics.ToArray();
            return this;
        }

        #endregion

        #region roll

        /// <summary>
        /// Produces one roll per characteristic by calling Dice.RollD10 with 2, and stores the
        /// rolls without applying them. RolledCharacteristics(int[]) applies whatever the player
        /// submits.
        /// </summary>
        public ISelectCharacteristicsStage RolledCharacteristics(out int[] Rolls)
        {
            Rolls = new int[_char.Characteristics.Count];
            for (int i = 0; i < Rolls.Length; i++)
            {
                Rolls[i] = Dice.RollD10(2,_rnd);
            }

            RolledCharacteristicsValues = Rolls;

            return this;
        }

        #endregion

        #region extra points

        /// <summary>
        /// Reports fate and resilience as they stand before extra points are spent.
        /// </summary>
        public ISelectExtraPointsStage FateAndResilience(out int Fate, out int Resilience)
        {
            Fate = _char.Fate;
            Resilience = _char.Resilience;
            return this;
        }

        #endregion

        #endregion

        #region extrapoints

        #region add

        /// <summary>
        /// Splits the species' extra points: ExtraFate goes to fate and the rest to resilience. For
        /// example, with ExtraPoints 3 and ExtraFate 1, fate gains 1 and resilience gains 2.
        /// </summary>
        public ISelectSpeciesSkillsStageOne ExtraPointsAllocate(int ExtraFate)
        {
            _char.Fate += ExtraFate;
            _char.Resilience += _char.Species.ExtraPoints - ExtraFate;
            return this;
        }

        #endregion

        #endregion

        #region skills

        #region fixed skills

        #region gets avalible skills

        #region lvl1

        /// <summary>
        /// Stage one offers the species' whole starting skill list.
        /// </summary>
        ISelectSpeciesSkillsStageOne ISelectSpeciesSkillsStageOne.AvailableSkills(out Skill[] AvailableSkill)
        {
            AvailableSkill = _char.Species.StartingSkills;
            return this;
        }

        #endregion

        #region lvl2

        /// <summary>
        /// Stage two drops skills that HasAdvancedSkill already reports, so the skills picked in
        /// stage one cannot be picked again.
        /// </summary>
        ISelectSpeciesSkillsStageTwo ISelectSpeciesSkillsStageTwo.AvailableSkills(out Skill[] AvailableSkill)
        {
            AvailableSkill = _char.Species.StartingSkills.Where(x => !_char.HasAdvancedSkill(x.Name, x.Specialisation))
                .ToArray();
            return this;
        }
        #endregion

        #endregion

        #region inputs

        #region lvl1

        /// <summary>
        /// Each name resolves to its first lookup match, which is added three times. SourceName is
        /// blanked during those adds and restored afterwards, so the looked-up skill keeps its
        /// original value. First throws for a name with no match.
        /// </summary>
        ISelectSpeciesSkillsStageTwo ISelectSpeciesSkillsStageOne.SelectSkills(string[] Skills)
        {
            foreach (var Skill in Skills)
            {
                WFRP_Character_Sheet.Skill skill = WFRP_Character_Sheet.Skill.Lookup(_char, Skill).First();
                string t = skill.SourceName;
                skill.SourceName = "";
                skill.ForceAddToCharacter();
                skill.ForceAddToCharacter();
                skill.ForceAddToCharacter();
                skill.SourceName = t;
            }
            return this;
        }
        #endregion

        #region lvl2

        /// <summary>
        /// Stage two adds each chosen skill five times, and its SourceName is left as it is.
        /// </summary>
        public ISelectSpeciesTalentsStage SelectSkills(string[] Skills)
        {
            foreach (var Skill in Skills)
            {
                WFRP_Character_Sheet.Skill skill = WFRP_Character_Sheet.Skill.Lookup(_char, Skill).First();
                skill.ForceAddToCharacter();
                skill.ForceAddToCharacter();
                skill.ForceAddToCharacter();
                skill.ForceAddToCharacter();
                skill.ForceAddToCharacter();
            }

            return this;
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #region talents

        #region get

        /// <summary>
        /// Converts the species' starting talent groups to a jagged array; each inner array is one
        /// group.
        /// </summary>
        public ISelectSpeciesTalentsStage AvailableTalents(out Talent[][] AvailableTalents)
        {
            AvailableTalents = _char.Species.StartingTalents.Select(x => x.ToArray()).ToArray();
            return this;
        }

        #endregion

        #region gets avalible talents

        /// <summary>
        /// Lists the names of career talents the character does not hold yet.
        /// </summary>
        public ISelectTalentStage AvailableTalents(out string[] Talent)
        {
            Talent = _char.Career.AvailableTalents.FindAll(x => !_char.HasTalent(x.Name)).Select(x => x.Name).ToArray();
            return this;
        }

        #endregion

        #region id

        /// <summary>
        /// Adds the first lookup match for each given name.
        /// </summary>
        public ISelectRandomTalentsStage SelectTalents(string[] Talents)
        {
            foreach (var Talent in Talents)
            {
                WFRP_Character_Sheet.Talent.Lookup(_char, Talent).First().ForceAddToCharacter();
            }

            return this;
        }

        #endregion

        #endregion

        #region physical

        #region age

        #region random

        /// <summary>
        /// Age is the species base age plus the sum returned for AgeDiceAmount d10 rolls.
        /// </summary>
        public ISelectHeightStage RandomAge()
        {
            _char.Age = _char.Species.BaseAge + Dice.RollD10(_char.Species.AgeDiceAmount,_rnd);
            return this;
        }

        #endregion

        #endregion

        #region cosmetic

        #region random

        #region height

        /// <summary>
        /// The dice total is scaled by 2.54 and truncated by the int cast. For example, a total of
        /// 7 gives 17.78, so 17 is added to BaseHeight.
        /// </summary>
        public ISelectHairColorStage RandomHeight()
        {
            _char.Height = _char.Species.BaseHeight +
                           (int)(2.54f * Dice.RollD10(_char.Species.HeightDiceAmount,_rnd));
            return this;
        }

        #endregion

        #region hair

        /// <summary>
        /// Rolls with 2 passed to Dice.RollD10 and takes the first hair entry whose bound is at
        /// least the roll, the same cumulative lookup as species.
        /// </summary>
        public ISelectEyeColorStage RandomHairColor()
        {
            int roll = Dice.RollD10(2,_rnd);
            _char.Hair = _char.Species.HairColor.First(x => x.Item1 >= roll).Item2;
            return this;
        }

        #endregion

        #region eye

        /// <summary>
        /// Same cumulative lookup as hair, applied to eye colour. It returns the final stage, which
        /// closes the cosmetic chain.
        /// </summary>
        public IFinalStage RandomEyeColor()
        {
            int roll = Dice.RollD10(2,_rnd);
            _char.Eyes = _char.Species.EyeColor.First(x => x.Item1 >= roll).Item2;
            return this;
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #endregion

        #region Unique Steps

        #region Wealth

        #region random

        /// <summary>
        /// Wealth depends on the current career status. Brass adds the sum of 2×tier d10 in copper;
        /// for example, tier 3 rolls six dice. Silver adds tier d10 in silver. Gold adds one gold.
        /// Any other standing falls through the switch and adds nothing.
        /// </summary>
        public ISelectNameStage RandomWealth()
        {
            switch (_char.Career.CurrentStatus.Stand)

            {
                case Status.Standing.Brass:
                    _char.Copper += Dice.RollD10(2 * _char.Career.CurrentStatus.Tier,_rnd);
                    break;
                case Status.Standing.Silver:
                    _char.Silver += Dice.RollD10(_char.Career.CurrentStatus.Tier,_rnd);
                    break;
                case Status.Standing.Gold:
                    _char.Gold += 1;
                    break;
            }

            return this;
        }

        #endregion

        #endregion

        #region name

        #region random

        /// <summary>
        /// Generates a name from the species using the shared random source and stores it on the
        /// character.
        /// </summary>
        public ISelectAgeStage RandomName()
        {
            _char.Name = _char.Species.Names(_rnd);
            return this;
        }

        #endregion

        #endregion

        #endregion

        #region OptionalSteps

        #region character changes

        #region add talent

        #region random

        #region giveback

        #region species

        /// <summary>
        /// Hands out the static species table itself, with rows of cumulative bound and name, so
        /// callers can show the odds.
        /// </summary>
        public ISelectSpeciesStage SpeciesTable(out (int, string)[] speciesTable)
        {
            speciesTable = Species.RandomSpeciesTable;
            return this;
        }

        #endregion

        #region career

        /// <summary>
        /// Copies the current species' career table into a new array of career and cumulative bound
        /// pairs.
        /// </summary>
        public ISelectCareerStage GetCareerTable(out (Career, int)[] table)
        {
            table = _char.Species.AvailableCareers.ToArray();
            return this;
        }

        #endregion

        #region talent

        /// <summary>
        /// Fills one slot per RandomTalentCount. Each slot rolls 1 to 100, takes the matching
        /// talents and removes those already held. An empty group or a group already rolled is
        /// rerolled by stepping i back, so the table must be able to yield that many distinct
        /// non-empty groups before the loop can end. The groups are kept in rolledTalents for
        /// Choose.
        /// </summary>
        ISelectRandomTalentsStage ISelectRandomTalentsStage.AvailableTalents(out Talent[][] RandomTalents)
        {
            Talent[][] rolledTalents = new Talent[_char.Species.RandomTalentCount][];
            List<string> talList = new List<string>();

            for (int i = 0; i < rolledTalents.Length; i++)
            {
                int roll = _rnd.Next(1, 101);
                Talent[] tals = Talent.RandomTalent(_char, roll).Where(x => !_char.HasTalent(x.Name)).ToArray();
                // The names are joined with '#' into one key, such as "A#B", so the same group
                // rolled twice compares equal as a string.
                string tal = string.Join('#', tals.Select(x => x.Name));
                if (tals.Length == 0 || talList.Contains(tal))
                {
                    i--;
                }
                else
                {
                    talList.Add(tal);
                    rolledTalents[i] = tals.ToArray();
                }
            }

            RandomTalents = rolledTalents;
            this.rolledTalents = rolledTalents;
            return this;
        }

        #endregion

        #endregion

        #region set rolled talent

        /// <summary>
        /// For each rolled group, adds only the first talent whose flag is true, and break stops
        /// after that one. A group with no true flag adds nothing. This needs the random-talent
        /// AvailableTalents call first, and choices must match the shape of the rolled groups.
        /// </summary>
        public ISelectSkillAllocationStage Choose(bool[][] choices)
        {
            for (int i = 0; i < rolledTalents.Length; i++)
            {
                for (int k = 0; k < rolledTalents[i].Length; k++)
                {
                    if (choices[i][k])
                    {
                        rolledTalents[i][k].ForceAddToCharacter();
                        break;
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Set only by the random-talent AvailableTalents; Choose reads it.
        /// </summary>
        private Talent[][] rolledTalents = null;

        #endregion

        #endregion

        #endregion

        #region remove talent

        #region input

        /// <summary>
        /// Adds the first lookup match for the chosen career talent.
        /// </summary>
        ISelectCharacteristicsAllocationStage ISelectTalentStage.SelectTalent(string Tal)
        {
            Talent.Lookup(_char, Tal)[0].ForceAddToCharacter();
            return this;
        }

        #endregion

        #endregion

        #endregion

        #region extra changes

        #region skill allocation

        #region random

        /// <summary>
        /// Spends 40 advances on randomly drawn career skills, with at most 10 per skill, keyed by
        /// ToString. A draw of a capped skill is repeated by stepping i back, so the career needs
        /// at least four skills (40 / 10) for the loop to finish.
        /// </summary>
        public ISelectTalentStage RandomSkillAllocation()
        {
            Dictionary<string, int> added = new Dictionary<string, int>();
            for (int i = 0; i < 40; i++)
            {
                List<Skill> skills = _char.Career.AvailableSkills;
                Skill s = skills[_rnd.Next(skills.Count)];
                if (added.TryGetValue(s.ToString(), out var val) && val >= 10)
                {
                    i--;
                }
                else
                {
                    s.ForceAddToCharacter();
                    // When the key is missing, TryGetValue leaves val at 0, so the first add
                    // stores 1.
                    added[s.ToString()] = val + 1;
                }
            }

            return this;
        }
        #endregion

        #region set

        /// <summary>
        /// Builds the groups the player may allocate into. Any skill listed in AvailableExtraSkills
        /// is taken out of the Skills[0] groups, groups left empty are dropped, and each extra
        /// skill is then appended as its own group. For example, groups [[A,B],[C]] with extras [C]
        /// become [[A,B],[C]], where the last group is the extra.
        /// </summary>
        public ISelectSkillAllocationStage AvailableSkills(out string[][] AvailableSkills)
        {
            var matrix = _char.Career.Skills[0]
                .Select(x => x.Select(xx => xx.ToString()).ToList()).ToList();
            var extraSkillList = _char.Career.AvailableExtraSkills.Select(x => x.ToString()).ToList();

            // List.Remove takes out only the first occurrence of the name in each group.
            extraSkillList.ForEach(x => { matrix.ForEach(xx => { xx.Remove(x); }); });

            var list = new List<List<string>>();
            list.AddRange(matrix.Where(x => x.Count > 0));
            list.AddRange(extraSkillList.Select(x => new List<string>() { x }));

            AvailableSkills = list.Select(x => x.ToArray()).ToArray();
            return this;
        }

        #endregion

        #endregion

        #region characteristics allocation

        #region choose available

        /// <summary>
        /// Returns the characteristic names the career allows to be advanced.
        /// </summary>
        public ISelectCharacteristicsAllocationStage AvailableCharacteristic(
            out string[] cha)
        {
            cha = _char.Career.AvailableCharacteristic.ToArray();
            return this;
        }

        #endregion

        #endregion

        #region extrapoints

        #region random

        /// <summary>
        /// Draws three species skills without replacement, skipping those already advanced, and
        /// gives each three adds with SourceName blanked as in the manual stage one. A rejected
        /// skill is still removed from the pool. With fewer than three eligible skills the pool
        /// empties, and skills[0] then throws.
        /// </summary>
        ISelectSpeciesSkillsStageTwo ISelectSpeciesSkillsStageOne.RandomSkillAllocation()
        {
            List<Skill> skills = _char.Species.StartingSkills.ToList();
            for (int i = 0; i < 3; i++)
            {
                int rollIndex = _rnd.Next(skills.Count);
                Skill skill = skills[rollIndex];
                skills.RemoveAt(rollIndex);
                if (_char.HasAdvancedSkill(skill.Name, skill.Specialisation))
                {
                    i--;
                }
                else
                {
                    var source = skill.SourceName;
                    skill.SourceName = "";
                    skill.ForceAddToCharacter();
                    skill.ForceAddToCharacter();
                    skill.ForceAddToCharacter();
                    skill.SourceName = source;
                }
            }

            return this;
        }
        #endregion

        #region input

        /// <summary>
        /// Reports how many extra points the species grants, for ExtraPointsAllocate to split.
        /// </summary>
        public ISelectExtraPointsStage ExtraPoints(out int AvailableExtraPoints)
        {
            AvailableExtraPoints = _char.Species.ExtraPoints;
            return this;
        }

        #endregion

        #endregion

        #region species skills

        #region random

        /// <summary>
        /// Stage-two counterpart: it draws three more species skills without replacement, skips
        /// those advanced in stage one, and adds each five times.
        /// </summary>
        ISelectSpeciesTalentsStage ISelectSpeciesSkillsStageTwo.RandomSkillAllocation()
        {
            List<Skill> skills = _char.Species.StartingSkills.ToList();
            for (int i = 0; i < 3; i++)
            {
                int rollIndex = _rnd.Next(skills.Count);
                Skill skill = skills[rollIndex];
                skills.RemoveAt(rollIndex);
                if (_char.HasAdvancedSkill(skill.Name, skill.Specialisation))
                {
                    i--;
                }
                else
                {
                    var source = skill.SourceName;
                    skill.SourceName = source;
                    skill.ForceAddToCharacter();
                    skill.ForceAddToCharacter();
                    skill.ForceAddToCharacter();
                    skill.ForceAddToCharacter();
                    skill.ForceAddToCharacter();
                    skill.SourceName = source;
                }
            }

            return this;
        }

        #endregion

        #endregion

        #region Cosmetic

        /// <summary>
        /// Changes nothing; it only switches the chain to the cosmetic stage interface.
        /// </summary>
        public ISelectCosmeticStage EnterCosmeticSimultainusly()
        {
            return this;
        }

        #endregion

        #region name

        /// <summary>
        /// Returns a generated name without storing it; SetName stores whichever name is chosen.
        /// </summary>
        public ISelectNameStage GetRandomName(out string RandomName)
        {
            RandomName = _char.Species.Names(_rnd);
            return this;
        }

        public ISelectAgeStage SetName(string Name)
        {
            _char.Name = Name;
            return this;
        }

        #endregion

        #region Species

        #region default

        /// <summary>
        /// The fixed species shortcuts add a species directly without a roll, so no species XP
        /// bonus applies. Human uses the Reiklander variant.
        /// </summary>
        public ISelectCareerStage Human()
        {
            Species.HumanReiklander(_char).ForceAddToCharacter();
            return this;
        }

        public ISelectCareerStage Dwarf()
        {
            Species.Dwarf(_char).ForceAddToCharacter();
            return this;
        }

        public ISelectCareerStage HighElf()
        {
            Species.HighElf(_char).ForceAddToCharacter();
            return this;
        }

        public ISelectCareerStage WoodElf()
        {
            Species.WoodElf(_char).ForceAddToCharacter();
            return this;
        }

        public ISelectCareerStage Halfling()
        {
            Species.Halfling(_char).ForceAddToCharacter();
            return this;
        }

        #endregion

        #endregion

        #region XP

        /// <summary>
        /// Adds XP and writes how long the call took to the console.
        /// </summary>
        public IFinalStage AddXP(int XP)
        {
            DateTime d = DateTime.UtcNow;
            _char.AddXP(XP);
            Console.WriteLine("AddXP:" + (DateTime.UtcNow - d).TotalMilliseconds + "ms");
            return this;
        }

        /// <summary>
        /// Each entry is matched by ToString against the career's skills and added Value times, so
        /// zero or a negative value adds nothing. An unknown name throws ArgumentException, and
        /// entries before it stay applied.
        /// </summary>
        public ISelectTalentStage AllocateSkills((string Name, int Value)[] SkillsAllocation)
        {
            foreach ((string name, int value) in SkillsAllocation)
            {
                Skill skill = _char.Career.AvailableSkills.Find(x => x.ToString() == name);
                if (skill == null)
                {
                    throw new ArgumentException(name + " is not learnable like this");
                }

                for (int i = 0; i < value; i++)
                {
                    skill.ForceAddToCharacter();
                }
            }

            return this;
        }

        /// <summary>
        /// Gives five advances at random among the characteristics the career allows; the same one
        /// can be picked more than once. It needs at least one allowed characteristic.
        /// </summary>
        ISelectStartingWealthStage ISelectCharacteristicsAllocationStage.RandomCharacteristics()
        {
            List<Characteristic> choices = _char.Characteristics.ToList().FindAll(x => _char.Career.CharacteristicIsAvailable(x.ShortName));

            for (int i = 0; i < 5; i++)
            {
                choices[_rnd.Next(choices.Count)].ForceAdvance();
            }

            return this;
        }

        /// <summary>
        /// Rolls and adds a species in one step. No roll is recorded in the field, so no XP bonus
        /// follows.
        /// </summary>
        public ISelectCareerStage RandomSpecies()
        {
            int roll = _rnd.Next(1, 101);
            Species.Lookup(_char, Species.RandomSpeciesTable.First(x => x.Item1 >= roll).Item2)
                .ForceAddToCharacter();
            return this;
        }

        /// <summary>
        /// Tries random career talents until it finds one taken fewer than its Max times and adds
        /// it. Talents that are full are removed from the list being searched. If every talent is
        /// full, it throws.
        /// </summary>
        public ISelectCharacteristicsAllocationStage RandomTalent()
        {
            List<Talent> tempTalents = _char.Career.AvailableTalents;
            while (tempTalents.Count>0)
            {
                var tal = tempTalents[_rnd.Next(0,tempTalents.Count)];
                if (tal.Max > (int) tal.TimesTaken)
                {
                    tal.ForceAddToCharacter();
                    return this;
                }
                else
                {
                    tempTalents.Remove(tal);
                }
            }

            throw new Exception("Could not add any");
        }

        /// <summary>
        /// Each pair names a characteristic and how many times to advance it.
        /// </summary>
        public ISelectStartingWealthStage SelectCharacteristics((string, int)[] choices)
        {
            foreach (var (x, y) in choices)
            {
                Characteristic cur = _char.GetCharacteristic(x);
                for (int i = 0; i < y; i++)
                {
                    cur.ForceAdvance();
                }
            }

            return this;
        }

        #endregion

        #region TalentRandomization

        /// <summary>
        /// Gives one talent per RandomTalentCount slot. Each slot rolls 1 to 100, removes talents
        /// already held and picks one of the rest at random, rerolling when nothing is left. Unlike
        /// the choice path, a repeated group is not rejected. The elapsed time is logged.
        /// </summary>
        public ISelectSkillAllocationStage RandomRandomTalents()
        {
            DateTime d = DateTime.Now;
            for (int i = 0; i < _char.Species.RandomTalentCount; i++)
            {
                int roll = _rnd.Next(1, 101);
                List<Talent> tals = Talent.RandomTalent(_char, roll);
                tals.RemoveAll(x => _char.HasTalent(x.Name));
                if (tals.Count == 0)
                {
                    i--;
                }
                else
                {
                    tals[_rnd.Next(0, tals.Count)].ForceAddToCharacter();
                }
            }

            Console.WriteLine("rnd:" + (DateTime.Now - d).TotalMilliseconds + "ms");
            return this;
        }

        #endregion

        #region TalentSelection

        /// <summary>
        /// From each species starting group, takes the only talent in the group or a random one
        /// from it.
        /// </summary>
        public ISelectRandomTalentsStage RandomTalents()
        {
            foreach (var s in _char.Species.StartingTalents)
            {
                if (s.Count == 1)
                {
                    s[0].ForceAddToCharacter();
                }
                else
                {
                    s[_rnd.Next(s.Count)].ForceAddToCharacter();
                }
            }

            return this;
        }


        #endregion

        #region extraPointsRandomization

        #region extra random thing

        /// <summary>
        /// Fate gets a uniform share from 0 to ExtraPoints inclusive and resilience gets the rest.
        /// For example, with ExtraPoints 3, a fate of 1 gives resilience 2.
        /// </summary>
        public ISelectSpeciesSkillsStageOne RandomExtraPointsAllocation()
        {
            int fate = _rnd.Next(_char.Species.ExtraPoints + 1);
            int resilience = _char.Species.ExtraPoints - fate;
            _char.Fate += fate;
            _char.Resilience += resilience;
            return this;
        }

        #endregion

        #endregion

        #region StatRandomization

        /// <summary>
        /// Adds a fresh roll to every starting value. Nothing is recorded, so no XP bonus applies.
        /// </summary>
        public ISelectExtraPointsStage RandomCharacteristics()
        {
            foreach (var characteristic in _char.Characteristics)
            {
                characteristic.StartingValue.UnmodifiedValue += Dice.RollD10(2,_rnd);
            }
            return this;
        }
        /// <summary>
        /// Awards 25 XP when the submitted values are the stored rolls in any order, and a further
        /// 25 when they are also in the same order. For example, stored [5,12] submitted as [5,12]
        /// gives 50 and as [12,5] gives 25. Rolls[i] is then added to characteristic i, so Rolls
        /// needs one value per characteristic.
        /// </summary>
        public ISelectExtraPointsStage RolledCharacteristics(int[] Rolls)
        {
            // Starts true only when rolls were stored; any position that differs clears it.
            bool same = RolledCharacteristicsValues != null;
            if (RolledCharacteristicsValues != null)
            {
                for (int i = 0; i < Rolls.Length; i++)
                {
                    if (Rolls[i] != RolledCharacteristicsValues[i])
                    {
                        same = false;
                        break;
                    }
                }
            }
            if (RolledCharacteristicsValues != null && Rolls.OrderBy(x => x).SequenceEqual(RolledCharacteristicsValues.OrderBy(x => x)))
                _char.AddXP(25);
            if (same)
            {
                _char.AddXP(25);
            }
            for (int i = 0; i < _char.Characteristics.Count; i++)
            {
                _char.Characteristics[i].StartingValue.UnmodifiedValue += Rolls[i];
            }
            return this;
        }

        #endregion

        #region Trappings

        /// <summary>
        /// Rolls 1 to MaxRoll, adds that career, adds its first trappings entry and its class's
        /// starting trappings, and always grants 50 XP.
        /// </summary>
        public ISelectCharacteristicsStage RandomCareer()
        {
            int maxRoll = _char.Species.MaxRoll;
            int roll = _rnd.Next(1, maxRoll + 1);

            Career career = _char.Species.GetCareer(roll);
            career.ForceAddToCharacter();

            _char.AddTrapping(career.Trappings[0].ToArray());
            _char.AddTrapping(Trapping.GetStartingTrappings(_char, career.Class).ToArray());
            _char.AddXP(50);

            return this;
        }

        #endregion

        /// <summary>
        /// Changes nothing; it only moves the chain to the final stage.
        /// </summary>
        public IFinalStage GoToFinal()
        {
            return this;
        }

        #region create

        /// <summary>
        /// Sets current wounds to the maximum before returning. The creator keeps its reference, so
        /// later steps on it still change the returned character.
        /// </summary>
        public Character Create()
        {
            _char.Wounds = _char.MaxWounds;
            return _char;
        }

        #endregion

        #endregion

        #endregion
    }
}
