/*
 * Holds one species' base numbers and lists for a character. The constructor copies the numbers
 * into fields and turns them into Effect records grouped as characteristics, movement,
 * fate/resilience and wound multipliers. Career, skill and talent data stay as names, serialized
 * through private fields. The public getters resolve those names against Parent on demand and
 * cache the result under a string id built from the names. ForceAddToCharacter sets the
 * character's Species and pushes every effect group onto it. Parent is excluded from JSON, so it
 * must be set again through AddParent before the getters are used.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace WFRP_Character_Sheet
{
    public partial class Species : IAddable, ICharacterElement, IRemovable
    {
        /// <summary>
        /// Ten base values in WS, BS, S, T, I, Ag, Dex, Int, WP, Fel order. The constructor copies
        /// each int into an effect, so later changes to this array do not alter those effects.
        /// </summary>
        public int[] CharacteristicValue;

        public int Movement;

        public int Fate;

        public int Resilience;

        public int ExtraPoints;

        public int WoundsStrengthMultiplier;

        public int WoundsToughnessMultiplier;

        public int WoundsWillpowerMultiplier;

        /// <summary>
        /// Five effect groups, all handed to the character in ForceAddToCharacter. The constructor
        /// fills four of them; FlavorEffects is left empty there.
        /// </summary>
        public Effects CharacteristicValueEffects = new Effects();

        public Effects MovementEffects = new Effects();

        public Effects FateResilienceEffects = new Effects();

        public Effects WoundMultiplierEffects = new Effects();

        public Effects FlavorEffects = new Effects();


        /// <summary>
        /// The getters below resolve names with whatever Parent holds at the time of the call.
        /// </summary>
        [JsonIgnore]
        public Character Parent { get; set; }

        /// <summary>
        /// Sets Parent first, because the three getters read Parent when they have to resolve
        /// names. If a cache is still valid, its existing objects are returned instead, which is
        /// why each resolved skill, talent and career is also given the new parent here.
        /// </summary>
        public void AddParent(Character parent)
        {
            Parent = parent;
            foreach (Skill skill in StartingSkills)
                skill.AddParent(parent);
            foreach (var talenti in StartingTalents)
                foreach (Talent talent in talenti)
                    talent.AddParent(parent);
            foreach (var tuple in AvailableCareers)
                tuple.Item1.AddParent(parent);
        }

        /// <summary>
        /// Career names paired with ascending cumulative upper bounds for a 1–100 roll. They are
        /// serialized, while the resolved list is not.
        /// </summary>
        [JsonProperty]
        private (string, int)[] _AvailableCareers;

        /// <summary>
        /// This species flavor name (Human or Halfling)
        /// </summary>
        public string SpeciesName { get; init; }

        public string Description { get; init; }

        /// <summary>
        /// Takes the first entry whose bound is at or above roll. With the Dwarf table, roll 10
        /// skips Scholar (9) and returns Agitator (11). A roll above MaxRoll matches nothing, so
        /// First throws. The career is looked up fresh on every call and not cached.
        /// </summary>
        public Career GetCareer(int roll)
        {
            string careerName = _AvailableCareers.First(x => roll <= x.Item2).Item1;
            return Career.Lookup(Parent, careerName);
        }

        [JsonProperty]
        private string[] _StartingSkills;

        [JsonProperty]
        private IndirectArray<IndirectArray<string>> _StartingTalents;


        /// <summary>
        /// Each factory passes its own value: 0 for dwarves and elves, 2 for halflings, 3 for
        /// humans.
        /// </summary>
        public int RandomTalentCount;


        /// <summary>
        /// The name generator delegate; it is not serialized.
        /// </summary>
        [JsonIgnore]
        public System.Func<System.Random, string> Names;

        /// <summary>
        /// Each factory passes a base and a dice count for age, and another pair for height; for a
        /// Dwarf these are 15 and 10, then 51 and 1.
        /// </summary>
        public int BaseAge;
        public int AgeDiceAmount;

        public int BaseHeight;
        public int HeightDiceAmount;

        /// <summary>
        /// Ascending (bound, colour) tables; every table the factories pass ends at bound 20.
        /// </summary>
        public (int, string)[] EyeColor,
            HairColor;


        /// <summary>
        /// Id of the names the cached career list was built from.
        /// </summary>
        [JsonIgnore]
        private string _LastAvailableCareersId;

        /// <summary>
        /// The last, and therefore largest, bound; it is 100 for every table the factories here
        /// pass.
        /// </summary>
        [JsonIgnore]
        public int MaxRoll => _AvailableCareers.Last().Item2;
        [JsonIgnore]
        private System.Collections.Generic.List<(Career, int)> _LastAvailableCareers;
        [JsonIgnore]
        public System.Collections.Generic.List<(Career, int)> AvailableCareers
        {
            get
            {
                // The id concatenates each name with its bound, such as
                // "Apothecary1,Engineer4,...", so a change to either a name or a bound forces a
                // rebuild.
                string thisId = string.Join(',', _AvailableCareers.Select(c => c.Item1 + c.Item2.ToString()));
                if (_LastAvailableCareers != null && thisId == _LastAvailableCareersId)
                    return _LastAvailableCareers;


                // Each name is resolved through Career.Lookup with the current Parent. The same
                // List instance is returned until the id changes, so callers share it.
                _LastAvailableCareers = _AvailableCareers.Select(c => (Career.Lookup(Parent, c.Item1), c.Item2)).ToList();

                _LastAvailableCareersId = thisId;
                return _LastAvailableCareers;
            }
        }//Takes the job names and replaces them with actual jobs


        [JsonIgnore]
        private string _LastStartingSkillsId;
        [JsonIgnore]
        private Skill[] _LastStartingSkills;
        [JsonIgnore]
        public Skill[] StartingSkills
        {
            get
            {
                // The id is the skill names joined by commas.
                string thisid = string.Join(',', _StartingSkills);

                if (_LastStartingSkills != null && thisid == _LastStartingSkillsId)
                    return _LastStartingSkills;
                // Resolves all names in one call, with SpeciesName passed along.
                _LastStartingSkills = Skill.Lookup(Parent, _StartingSkills, SpeciesName);
                _LastStartingSkillsId = thisid;
                return _LastStartingSkills;
            }
        }//Takes the skills specified and converts them to real skills


        [JsonIgnore]
        private string _LastStartingTalentsId;
        [JsonIgnore]
        private System.Collections.Generic.List<System.Collections.Generic.List<Talent>> _LastStartingTalents;
        [JsonIgnore]
        public System.Collections.Generic.List<System.Collections.Generic.List<Talent>> StartingTalents
        {//Converts the talent names to actual talents
            get
            {
                // Each group's names are joined by ';' and the groups by ',', so moving a name
                // between groups also changes the id.
                string thisid = string.Join(',', _StartingTalents.Select(x => string.Join(';', x)));

                if (_LastStartingTalents != null && thisid == _LastStartingTalentsId)
                    return _LastStartingTalents;

                // One Talent.Lookup call per group, producing one inner List per group in the same
                // order.
                _LastStartingTalents = _StartingTalents.Select(x => Talent.Lookup(Parent, x, SpeciesName)).ToList();

                _LastStartingTalentsId = thisid;
                return _LastStartingTalents;
            }
        }

        /// <summary>
        /// Stores the raw values and derives effects whose Source is SpeciesName. Careers, skills
        /// and talents stay as names until their getters resolve them.
        /// </summary>
        public Species(Character Parent, string SpeciesName, string Description,
            int[] CharacteristicValue, int Movement, int Fate, int Resilience, int WoundsStrengthMultiplier, int WoundsToughnessMultiplier, int WoundsWillpowerMultiplier,
            int ExtraPoints,
            (string, int)[] AvailableCareers,
            string[] StartingSkills,
            IndirectArray<IndirectArray<string>> StartingTalents,
            int RandomTalentCount,
            Func<Random, string> Names,
            int BaseAge, int AgeDiceAmount,
            int BaseHeight, int HeightDiceAmount,
            (int, string)[] EyeColor, (int, string)[] HairColor
            )
        {

            this.Parent = Parent;



            this.SpeciesName = SpeciesName;
            this.Description = Description;


            this.CharacteristicValue = CharacteristicValue;
            // One StartingValue effect per characteristic, read from indexes 0 to 9, so the array
            // needs at least ten entries. Dwarf example: index 0 is 30, which gives "WS
            // StartingValue" +30.
            CharacteristicValueEffects.Add(new Effect
            {
                Affects = "WS StartingValue",
                Modifier = this.CharacteristicValue[0],
                Source = SpeciesName,
            });
            CharacteristicValueEffects.Add(new Effect
            {
                Affects = "BS StartingValue",
                Modifier = this.CharacteristicValue[1],
                Source = SpeciesName,
            });
            CharacteristicValueEffects.Add(new Effect
            {
                Affects = "S StartingValue",
                Modifier = this.CharacteristicValue[2],
                Source = SpeciesName,
            });
            CharacteristicValueEffects.Add(new Effect
            {
                Affects = "T StartingValue",
                Modifier = this.CharacteristicValue[3],
                Source = SpeciesName,
            });
            CharacteristicValueEffects.Add(new Effect
            {
                Affects = "I StartingValue",
                Modifier = this.CharacteristicValue[4],
                Source = SpeciesName,
            });
            CharacteristicValueEffects.Add(new Effect
            {
                Affects = "Ag StartingValue",
                Modifier = this.CharacteristicValue[5],
                Source = SpeciesName,
            });
            CharacteristicValueEffects.Add(new Effect
            {
                Affects = "Dex StartingValue",
                Modifier = this.CharacteristicValue[6],
                Source = SpeciesName,
            });
            CharacteristicValueEffects.Add(new Effect
            {
                Affects = "Int StartingValue",
                Modifier = this.CharacteristicValue[7],
                Source = SpeciesName,
            });
            CharacteristicValueEffects.Add(new Effect
            {
                Affects = "WP StartingValue",
                Modifier = this.CharacteristicValue[8],
                Source = SpeciesName,
            });
            CharacteristicValueEffects.Add(new Effect
            {
                Affects = "Fel StartingValue",
                Modifier = this.CharacteristicValue[9],
                Source = SpeciesName,
            });


            this.Movement = Movement;
            MovementEffects.Add(new Effect
            {
                Affects = "Movement",
                Modifier = Movement,
                Source = SpeciesName,
            });
            // Walk is twice Movement and Run is four times Movement, so Movement 3 gives Walk 6
            // and Run 12.
            MovementEffects.Add(new Effect
            {
                Affects = "Walk",
                Modifier = Movement * 2,
                Source = SpeciesName,
            });
            MovementEffects.Add(new Effect
            {
                Affects = "Run",
                Modifier = Movement * 4,
                Source = SpeciesName,
            });


            // ExtraPoints is only stored and gets no effect.
            this.Fate = Fate; this.Resilience = Resilience; this.ExtraPoints = ExtraPoints;
            FateResilienceEffects.Add(new Effect
            {
                Affects = "Fate",
                Modifier = Fate,
                Source = SpeciesName,
            });
            FateResilienceEffects.Add(new Effect
            {
                Affects = "Resilience",
                Modifier = Resilience,
                Source = SpeciesName,
            });


            // The three multipliers are stored both as fields and as effects with the same names;
            // a multiplier of 0 still yields an effect.
            this.WoundsStrengthMultiplier = WoundsStrengthMultiplier;
            this.WoundsToughnessMultiplier = WoundsToughnessMultiplier;
            this.WoundsWillpowerMultiplier = WoundsWillpowerMultiplier;
            WoundMultiplierEffects.Add(new Effect
            {
                Affects = "WoundsStrengthMultiplier",
                Modifier = WoundsStrengthMultiplier,
                Source = SpeciesName,
            });
            WoundMultiplierEffects.Add(new Effect
            {
                Affects = "WoundsToughnessMultiplier",
                Modifier = WoundsToughnessMultiplier,
                Source = SpeciesName,
            });
            WoundMultiplierEffects.Add(new Effect
            {
                Affects = "WoundsWillpowerMultiplier",
                Modifier = WoundsWillpowerMultiplier,
                Source = SpeciesName,
            });


            // The three lists are kept as given; nothing is looked up until a getter runs.
            _AvailableCareers = AvailableCareers;


            _StartingSkills = StartingSkills;


            _StartingTalents = StartingTalents;

            this.RandomTalentCount = RandomTalentCount;

            this.Names = Names;

            this.BaseAge = BaseAge; this.AgeDiceAmount = AgeDiceAmount;
            this.BaseHeight = BaseHeight; this.HeightDiceAmount = HeightDiceAmount;

            this.EyeColor = EyeColor; this.HairColor = HairColor;
        }

        /// <summary>
        /// Reading this property always throws NotSupportedException.
        /// </summary>
        [JsonIgnore]
        public int CostToAddToCharacter => throw new System.NotSupportedException();
        /// <summary>
        /// True only while the character has no species.
        /// </summary>
        [JsonIgnore]
        public bool CanAddToCharacter => Parent.Species == null;
        /// <summary>
        /// Does nothing when the character already has a species, so the throwing removal path in
        /// ForceAddToCharacter is never reached from here.
        /// </summary>
        public void AddToCharacter()
        {
            if (!CanAddToCharacter)
                return;

            ForceAddToCharacter();
        }
        public void ForceAddToCharacter()
        {
            // If the existing species is a Species, its RemoveFromCharacter throws, so the call
            // stops before anything is changed.
            if (Parent.Species != null)
                Parent.Species.RemoveFromCharacter();

            // Species is assigned before any effects are added, so a later CanAddToCharacter check
            // returns false.
            Parent.Species = this;

            Parent.AddEffectRange(FlavorEffects);

            Parent.AddEffectRange(CharacteristicValueEffects);
            Parent.AddEffectRange(FateResilienceEffects);
            Parent.AddEffectRange(MovementEffects);
            Parent.AddEffectRange(WoundMultiplierEffects);
        }
        /// <summary>
        /// Always throws, so a species cannot be removed once set.
        /// </summary>
        public void RemoveFromCharacter()
        {
            throw new System.Exception("You cant change who you are");
        }
    }
}
