/*
 * Holds one character sheet as a Character object: scalar fields are each wrapped in a named
 * Property, and lists hold careers, skills, talents, trappings, characteristics, spells and
 * prayers. Most public properties read through to their backing Property. Their setters store the
 * new value, apply any clamp, and, when the requested value differs from the old one, send that
 * single field to Firebase through FirebaseSet under the character's Id. Derived values such as
 * coin splits, maximum wounds and encumbrance are recomputed on every read from other fields and
 * characteristic bonuses. Spell and prayer lists are parsed from newline-separated text and cached
 * against a key that includes the effects state ID. After deserialization PropagateMyself must run
 * to relink children to this character; trapping moves and effect changes update local state first
 * and then push the changed items to Firebase.
 */
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.JSInterop;

namespace WFRP_Character_Sheet
{
	/// <summary>
	/// The parameterless JSON constructor sets nothing, so after deserialization every field holds
	/// whatever the serializer wrote and parent links come only from PropagateMyself; the owner
	/// constructor builds each Property with its default.
	/// </summary>
	public class Character
	{
		#region Basic Information
		/// <summary>
		/// Sorted by each career's index in PropagateMyself; the last entry is what Career returns.
		/// </summary>
		public List<Career> CareerPath;
		public Species Species;

		[JsonProperty]
		private string _Name;

		[JsonProperty]
		private Property<string> _NameSuffix;

		[JsonProperty]
		private Property<int> _Age;

		[JsonProperty]
		private Property<int> _Height;

		[JsonProperty]
		private Property<string> _Hair;

		[JsonProperty]
		private Property<string> _Eyes;

		[JsonProperty]
		private string _Notes;

		[JsonProperty]
		private Property<int> _BonusCopperIncomeD10;

		[JsonProperty]
		private Property<int> _BonusSilverIncomeD10;

		[JsonProperty]
		private Property<int> _BonusGoldIncome;

		[JsonProperty]
		private Property<string> _AmbitionShort;

		[JsonProperty]
		private Property<string> _AmbitionLong;

		[JsonProperty]
		private Property<string> _PartyName;

		[JsonProperty]
		private Property<string> _PartyAmbitionShort;

		[JsonProperty]
		private Property<string> _PartyAmbitionLong;

		[JsonProperty]
		private Property<string> _PartyMembers;

		[JsonProperty]
		private Property<int> _Fate;

		[JsonProperty]
		private Property<int> _MaxFortuneModifier;

		[JsonProperty]
		private Property<int> _Fortune;

		[JsonProperty]
		private Property<int> _Resilience;

		[JsonProperty]
		private Property<int> _Resolve;

		[JsonProperty]
		private Property<int> _MaxResolveModifier;

		[JsonProperty]
		private Property<string> _Motivation;

		[JsonProperty]
		private Property<int> _XpCurrent;

		[JsonProperty]
		private Property<int> _XpSpent;
		#endregion

		#region Status
		[JsonProperty]
		private Property<int> _Movement;

		[JsonProperty]
		private Property<int> _Walk;

		[JsonProperty]
		private Property<int> _Run;

		[JsonProperty]
		private Property<int> _Wounds;

		[JsonProperty]
		private Property<int> _MaxWoundsModifier;

		[JsonProperty]
		private Property<int> _WoundsStrengthMultiplier;

		[JsonProperty]
		private Property<int> _WoundsToughnessMultiplier;

		[JsonProperty]
		private Property<int> _WoundsWillpowerMultiplier;

		[JsonProperty]
		private Property<int> _MaxEncumbranceModifier;
		#endregion

		#region Stats
		public List<Characteristic> Characteristics;
		public List<Skill> Skills;
		public List<Talent> Talents;
		public List<Trapping> Trappings;


		#endregion

		[JsonProperty]
		#region Armor
		private Property<int> _HeadAP;

		[JsonProperty]
		public Property<int> _LeftArmAP;

		[JsonProperty]
		private Property<int> _RightArmAP;

		[JsonProperty]
		private Property<int> _BodyAP;

		[JsonProperty]
		private Property<int> _LeftLegAP;

		[JsonProperty]
		private Property<int> _RightLegAP;

        [JsonProperty]
        private Property<int> _Shield;
        #endregion

        #region Spell stuff
        [JsonProperty]
		private Property<int> _CorruptionPoints;

		[JsonProperty]
		private Property<int> _MaxCorruptionPointsModifier;

		public List<Spell> MemorizedSpells;

		/// <summary>
		/// Cache key for AvailableMemorizeableSpells: memorized spell count, effects state ID and
		/// the unmodified MemorizeableSpells text. The null list below forces the first build,
		/// whatever the starting key holds.
		/// </summary>
		private (int, uint, string) _LastMemorizeableSpellsID = (0, 0, null);
		private List<Spell> _LastMemorizeableSpells = null;
        /// <summary>
        /// Newline-separated entries; each line goes to Spell.Lookup, which may return several
        /// spells for one line.
        /// </summary>
        public Property<string> MemorizeableSpells;

        /// <summary>
        /// Spells parsed from this text get their CN unmodified value doubled in
        /// AvailableExtraSpells.
        /// </summary>
        public Property<string> ExtraSpells;

        /// <summary>
        /// Cache key for AvailableSpells; it includes the ExtraSpells text instead of the
        /// MemorizeableSpells text.
        /// </summary>
        private (int, uint, string) _LastAvailableSpellsID = (0, 0, null);
        private List<Spell> _LastAvailableSpells = null;

        #endregion

        #region prayer stuff
        [JsonProperty]
        private Property<int> _Sin;

        public List<Prayer> ManifestedPrayers;

        /// <summary>
        /// Prayer cache keys hold only the manifested prayer count and the effects state ID, not
        /// the prayer list text.
        /// </summary>
        private (int, uint) _LastManifestablePrayersID = (0, 0);
        private List<Prayer> _LastManifestablePrayers = null;
        public Property<string> ManifestablePrayers;

        public Property<string> ExtraPrayers;

        private (int, uint) _LastAvailablePrayersID = (0, 0);
        private List<Prayer> _LastAvailablePrayers = null;

        #endregion

        public string Owner { get; set; }

        /// <summary>
        /// Every Firebase write in this class is addressed by Id; neither constructor assigns it.
        /// </summary>
        public string Id { get; set; }

        [JsonConstructor]
        public Character()
        {
        }

		/// <summary>
		/// GetEffectID exposes its stateID, which acts as the version number in every spell and
		/// prayer cache key.
		/// </summary>
		[JsonProperty]
		private readonly Effects Effects;

		

		/// <summary>
		/// Each Property gets a name, this character as parent and a default; Motivation starts as
		/// "Money" and the rest as 0 or an empty string.
		/// </summary>
		public Character(string owner)
		{
			Owner = owner;
			Effects = new Effects();
			_NameSuffix = new Property<string>("NameSuffix", this, "");
			_Age = new Property<int>("Age", this, 0);
			_Height = new Property<int>("Height", this, 0);
			_Hair = new Property<string>("Hair", this, "");
			_Eyes = new Property<string>("Eyes", this, "");
			_Money = new Property<int>("Money", this, 0);
			_BonusCopperIncomeD10 = new Property<int>("BonusCopperIncomeD10", this, 0);
			_BonusSilverIncomeD10 = new Property<int>("BonusSilverIncomeD10", this, 0);
			_BonusGoldIncome = new Property<int>("BonusGoldIncome", this, 0);
			_AmbitionShort = new Property<string>("AmbitionShort", this, "");
			_AmbitionLong = new Property<string>("AmbitionLong", this, "");
			_PartyName = new Property<string>("PartyName", this, "");
			_PartyAmbitionShort = new Property<string>("PartyAmbitionShort", this, "");
			_PartyAmbitionLong = new Property<string>("PartyAmbitionLong", this, "");
			_PartyMembers = new Property<string>("PartyMembers", this, "");
			_Fate = new Property<int>("Fate", this, 0);
			_MaxFortuneModifier = new Property<int>("MaxFortuneModifier", this, 0);
			_Fortune = new Property<int>("Fortune", this, 0);
			_Resilience = new Property<int>("Resilience", this, 0);
			_Resolve = new Property<int>("Resolve", this, 0);
			_MaxResolveModifier = new Property<int>("MaxResolveModifier", this, 0);
			_Motivation = new Property<string>("Motivation", this, "Money");
			_XpCurrent = new Property<int>("XpCurrent", this, 0);
			_XpSpent = new Property<int>("XpSpent", this, 0);

			_Movement = new Property<int>("Movement", this, 0);
			_Walk = new Property<int>("Walk", this, 0);
			_Run = new Property<int>("Run", this, 0);
			_Wounds = new Property<int>("Wounds", this, 0);
			_MaxWoundsModifier = new Property<int>("MaxWoundsModifier", this, 0);
			_WoundsStrengthMultiplier = new Property<int>("WoundsStrengthMultiplier", this, 0);
			_WoundsToughnessMultiplier = new Property<int>("WoundsToughnessMultiplier", this, 0);
			_WoundsWillpowerMultiplier = new Property<int>("WoundsWillpowerMultiplier", this, 0);
			_MaxEncumbranceModifier = new Property<int>("MaxEncumbranceModifier", this, 0);

			_HeadAP = new Property<int>("HeadAP", this, 0);
			_LeftArmAP = new Property<int>("LeftArmAP", this, 0);
			_RightArmAP = new Property<int>("RightArmAP", this, 0);
			_BodyAP = new Property<int>("BodyAP", this, 0);
			_LeftLegAP = new Property<int>("LeftLegAP", this, 0);
			_RightLegAP = new Property<int>("RightLegAP", this, 0);
            _Shield = new Property<int>("Shield", this, 0);

            MemorizeableSpells = new Property<string>("MemorizeableSpells", this, "");
			ExtraSpells = new Property<string>("ExtraSpells", this, "");
			_CorruptionPoints = new Property<int>("CorruptionPoints", this, 0);
			_MaxCorruptionPointsModifier = new Property<int>("MaxCorruptionPointsModifier", this, 0);

			_Sin = new Property<int>("Sin", this, 0);
			ManifestablePrayers = new Property<string>("ManifestablePrayers", this, "");
			ExtraPrayers = new Property<string>("ExtraPrayers", this, "");

			// Skills and Characteristics come prefilled with this character as parent, while the
			// other lists start empty.
			Skills = Skill.GetAllBasicSkillsLocal(this);
			Talents = new List<Talent>();
			CareerPath = new List<Career>();
			Trappings = new List<Trapping>();
			Characteristics = Characteristic.GetBaseCharacteristics(this);

			MemorizedSpells = new();
			ManifestedPrayers = new();

			SetupListners();

		}

        public void SetupListners()
		{
        }

        /// <summary>
        /// Sends the whole list as one value under fieldName, using the same one-key placeholder
        /// template as FirebaseSet.
        /// </summary>
        public void PushListFirebaseChanges<T>(string fieldName, List<T> arr)
        {
			FirebaseHandler.UpdateField(Id, $"{{\"{fieldName}\":<FirebaseReplace>}}", arr);
        }

		/// <summary>
		/// Run after deserialization: the JSON constructor does nothing, so this links career,
		/// species, every list element and every Property back to this character. Species must be
		/// non-null here, since only Career gets a null-conditional call.
		/// </summary>
		public void PropagateMyself()
		{
			Career?.AddParent(this);
			CareerPath.ForEach(p => p.AddParent(this));
			Species.AddParent(this);
			Skills.ForEach(p => p.AddParent(this));
			Talents.ForEach(p => p.AddParent(this));
			Trappings.ForEach(p => p.AddParent(this));
			Characteristics.ForEach(p => p.AddParent(this));
			MemorizedSpells.ForEach(p => p.AddParent(this));
			ManifestedPrayers.ForEach(p => p.AddParent(this));
			CareerPath.ForEach(p => p.AddParent(this));
			
			_NameSuffix.Parent = this;
			_Age.Parent = this;
			_Height.Parent = this;
			_Hair.Parent = this;
			_Eyes.Parent = this;
			_Money.Parent = this;
			_BonusCopperIncomeD10.Parent = this;
			_BonusSilverIncomeD10.Parent = this;
			_BonusGoldIncome.Parent = this;
			_AmbitionShort.Parent = this;
			_AmbitionLong.Parent = this;
			_PartyName.Parent = this;
			_PartyAmbitionShort.Parent = this;
			_PartyAmbitionLong.Parent = this;
			_PartyMembers.Parent = this;
			_Fate.Parent = this;
			_MaxFortuneModifier.Parent = this;
			_Fortune.Parent = this;
			_Resilience.Parent = this;
			_Resolve.Parent = this;
			_MaxResolveModifier.Parent = this;
			_Motivation.Parent = this;
			_XpCurrent.Parent = this;
			_XpSpent.Parent = this;

			_Movement.Parent = this;
			_Walk.Parent = this;
			_Run.Parent = this;
			_Wounds.Parent = this;
			_MaxWoundsModifier.Parent = this;
			_WoundsStrengthMultiplier.Parent = this;
			_WoundsToughnessMultiplier.Parent = this;
			_WoundsWillpowerMultiplier.Parent = this;
			_MaxEncumbranceModifier.Parent = this;

			_HeadAP.Parent = this;
			_LeftArmAP.Parent = this;
			_RightArmAP.Parent = this;
			_BodyAP.Parent = this;
			_LeftLegAP.Parent = this;
			_RightLegAP.Parent = this;
			_Shield.Parent = this;

			MemorizeableSpells.Parent = this;
			ExtraSpells.Parent = this;
			_Sin.Parent = this;
			ManifestablePrayers.Parent = this;
			ExtraPrayers.Parent = this;
			_CorruptionPoints.Parent = this;
			_MaxCorruptionPointsModifier.Parent = this;

			Characteristics.Sort(new CharacteristicComparer());
			// Career returns the last entry, so sorting ascending by index makes the highest-index
			// career the current one.
			CareerPath.Sort((x, y) => x.index - y.index);
		}

		/// <summary>
		/// Builds a one-key JSON template such as {"_Age": &lt;FirebaseReplace&gt;} (doubled braces
		/// in the interpolated string are literal braces) and passes the value separately to
		/// FirebaseHandler.UpdateField for this character's Id.
		/// </summary>
		private void FirebaseSet(object field, string name)
        {
			FirebaseHandler.UpdateField(Id, $"{{\"{name}\": <FirebaseReplace>}}", field);
        }

		#region Basic Information
		[JsonIgnore]
		public Career Career { get { return CareerPath.LastOrDefault(); } }

		/// <summary>
		/// The setter discards its input; FullName always reads as Name followed by NameSuffix.
		/// </summary>
		public string FullName { get { return Name + NameSuffix; } set { } }

		[JsonIgnore]
		public string Name
		{
			get { return _Name; }
			// Sends both _Name and FullName, because FullName is derived from Name; an unchanged
			// name sends nothing.
			set 
			{
				var cur = _Name;
				_Name = value;
				if (cur != value)
                {
					FirebaseSet(_Name, "_Name");
					FirebaseSet(FullName, "FullName");
				}
			}

		}

		[JsonIgnore]
		public string NameSuffix
		{
			// Returning a Property where a string is expected relies on Property's implicit
			// conversion to its value type; every other read-through getter here works the same
			// way.
			get { return _NameSuffix; }
			set 
			{
				var cur = _NameSuffix.Value;
				_NameSuffix.Value = value;
				if (cur != value)
				{
					FirebaseSet(_NameSuffix, "_NameSuffix");
					FirebaseSet(FullName, "FullName");
				}
			}
		}

		[JsonIgnore]
		public int Age
		{
			get { return _Age; }
			set { 
				int cur = _Age.Value;
				// Negative input is stored as 0. The change check compares the old stored value
				// with the requested value, so setting -5 while Age is already 0 still sends a
				// write.
				_Age.Value = Math.Max(value, 0);
				if (cur != value)
					FirebaseSet(_Age, "_Age");
			}
		}

		[JsonIgnore]
		public int Height
		{
			get { return _Height; }
			set {
				int cur = _Height.Value;
				_Height.Value = Math.Max(value, 0);
				if (cur != value)
					FirebaseSet(_Height, "_Height");
			}
		}

		[JsonIgnore]
		public string GetHeight
		{
			get
			{
				// Height is in inches: 70 gives feet 5 and inches 10, rendered as 5'10".
				var feet = Height / 12;
				var inches = Height - feet * 12;
				return $"{feet}'{inches}\"";
			}
		}

		[JsonIgnore]
		public string Hair
		{
			get { return _Hair; }
			set {
				var cur = _Hair.Value;
				_Hair.Value = value;
				if (cur != value)
					FirebaseSet(_Hair, "_Hair");
			}
		}

		[JsonIgnore]
		public string Eyes
		{
			get { return _Eyes; }
			set {
				var cur = _Eyes.Value;
				_Eyes.Value = value;
				if (cur != value)
					FirebaseSet(_Eyes, "_Eyes");
			}
		}

		[JsonIgnore]
		public string Notes
		{
			get { return _Notes; }
			set {
				var cur = _Notes;
				_Notes = value;
				if (cur != value)
					FirebaseSet(_Notes, "_Notes");
			}
		}

		[JsonIgnore]
		public int Money
		{
			get { return _Money; }
			set {
				int cur = _Money.Value;
				// Money holds the whole purse in coppers, the unit Gold, Silver and Copper are
				// derived from. It is floored at 0, so a coin setter that would go below zero
				// leaves 0.
				_Money.Value = Math.Max(value, 0);
				if (cur != value)
					FirebaseSet(_Money, "_Money");
			}
		}
		[JsonProperty]
		private Property<int> _Money { get; set; }

		[JsonIgnore]
		public int Gold
		{
			// 240 coppers per gold: Money 500 gives Gold 2.
			get { return Money / 240; }
			set
			{
				// Moves Money by whole 240-copper steps, leaving the silver and copper remainder
				// unchanged: raising Gold from 2 to 3 adds 240.
				int diff = value - Gold;
				Money += diff * 240;
			}
		}

		[JsonIgnore]
		public int Silver
		{
			// 12 coppers per silver, counted after whole gold: Money 500 leaves 20 after 480,
			// giving Silver 1.
			get { return (Money - (Gold * 240)) / 12; }
			set
			{
				int diff = value - Silver;
				Money += diff * 12;
			}
		}

		[JsonIgnore]
		public int Copper
		{
			// Money 500 gives 500 % 12 = 8, so 2 gold, 1 silver and 8 copper add back up to 500.
			get { return Money % 12; }
			set
			{
				// Values of 12 or more carry into Silver: Copper 8 set to 14 adds 6, making Money
				// 506, which reads as 2 silver and 2 copper.
				int diff = value - Copper;
				Money += diff;
			}
		}

		[JsonIgnore]
		public int BonusCopperIncomeD10
		{
			get { return _BonusCopperIncomeD10; }
			set {
				int cur = _BonusCopperIncomeD10.Value;
				_BonusCopperIncomeD10.Value = value;
				if (cur != value)
					FirebaseSet(_BonusCopperIncomeD10, "_BonusCopperIncomeD10");
			}
		}

		[JsonIgnore]
		public int BonusSilverIncomeD10
		{
			get { return _BonusSilverIncomeD10; }
			set {
				int cur = _BonusSilverIncomeD10.Value;
				_BonusSilverIncomeD10.Value = value;
				if (cur != value)
					FirebaseSet(_BonusSilverIncomeD10, "_BonusSilverIncomeD10");
			}
		}

		[JsonIgnore]
		public int BonusGoldIncome
		{
			get { return _BonusGoldIncome; }
			set {
				int cur = _BonusGoldIncome.Value;
				_BonusGoldIncome.Value = value;
				if (cur != value)
					FirebaseSet(_BonusGoldIncome, "_BonusGoldIncome");
			}
		}

		[JsonIgnore]
		public string AmbitionShort
		{
			get { return _AmbitionShort; }
			set
			{
				var cur = _AmbitionShort.Value;
				_AmbitionShort.Value = value;
				if (cur != value)
					FirebaseSet(_AmbitionShort, "_AmbitionShort");
			}
		}

		[JsonIgnore]
		public string AmbitionLong
		{
			get { return _AmbitionLong; }
			set {
				var cur = _AmbitionLong.Value;
				_AmbitionLong.Value = value;
				if (cur != value)
					FirebaseSet(_AmbitionLong, "_AmbitionLong");
			}
		}

		[JsonIgnore]
		public string PartyName
		{
			get { return _PartyName; }
			set {
				var cur = _PartyName.Value;
				_PartyName.Value = value;
				if (cur != value)
					FirebaseSet(_PartyName, "_PartyName");
			}
		}

		[JsonIgnore]
		public string PartyAmbitionShort
		{
			get { return _PartyAmbitionShort; }
			set {
				var cur = _PartyAmbitionShort.Value;
				_PartyAmbitionShort.Value = value;
				if (cur != value)
					FirebaseSet(_PartyAmbitionShort, "_PartyAmbitionShort");
			}
		}

		[JsonIgnore]
		public string PartyAmbitionLong
		{
			get { return _PartyAmbitionLong; }
			set
			{
				var cur = _PartyAmbitionLong.Value;
				_PartyAmbitionLong.Value = value;
				if (cur != value)
					FirebaseSet(_PartyAmbitionLong, "_PartyAmbitionLong");
			}
		}

		[JsonIgnore]
		public string PartyMembers
		{
			get { return _PartyMembers; }
			set {
				var cur = _PartyMembers.Value;
				_PartyMembers.Value = value;
				if (cur != value)
					FirebaseSet(_PartyMembers, "_PartyMembers");
			}
		}

		[JsonIgnore]
		public int Fate
		{
			get { return _Fate; }
			set {
				int cur = _Fate.Value;
				_Fate.Value = value;
				if (cur != value)
					FirebaseSet(_Fate, "_Fate");
			}
		}

		[JsonIgnore]
		public int MaxFortuneModifier
		{
			get { return _MaxFortuneModifier; }
			set {
				int cur = _MaxFortuneModifier.Value;
				_MaxFortuneModifier.Value = value;
				if (cur != value)
					FirebaseSet(_MaxFortuneModifier, "_MaxFortuneModifier");
			}
		}

		[JsonIgnore]
		public int Fortune
		{
			get { return _Fortune; }
			set {
				int cur = _Fortune.Value;
				// Fate 3 and MaxFortuneModifier 1 cap Fortune at 4, so setting 7 stores 4. If the
				// cap is negative, Math.Clamp throws ArgumentException because min exceeds max.
				_Fortune.Value = Math.Clamp(value, 0, Fate + MaxFortuneModifier);
				if(cur != value)
					FirebaseSet(_Fortune, "_Fortune");
			}
		}

		[JsonIgnore]
		public int Resilience
		{
			get { return _Resilience; }
			set {
				int cur = _Resilience.Value;
				_Resilience.Value = value;
				if (cur != value)
					FirebaseSet(_Resilience, "_Resilience");
			}
		}

		[JsonIgnore]
		public int Resolve
		{
			get { return _Resolve; }
			set {
				int cur = _Resolve.Value;
				// Same rule as Fortune, with the cap at Resilience plus MaxResolveModifier:
				// Resilience 2 and modifier 0 turn a request of 5 into 2.
				_Resolve.Value = Math.Clamp(value, 0, Resilience + MaxResolveModifier);
				if(cur != value)
					FirebaseSet(_Resolve, "_Resolve");
			}
		}

		[JsonIgnore]
		public int MaxResolveModifier
		{
			get { return _MaxResolveModifier; }
			set {
				int cur = _MaxResolveModifier.Value;
				_MaxResolveModifier.Value = value;
				if (cur != value)
					FirebaseSet(_MaxResolveModifier, "_MaxResolveModifier");
			}
		}

		[JsonIgnore]
		public string Motivation
		{
			get { return _Motivation; }
			set {
				var cur = _Motivation.Value;
				_Motivation.Value = value;
				if (cur != value)
					FirebaseSet(_Motivation, "_Motivation");
			}
		}

		[JsonIgnore]
		public int XpCurrent
		{
			get { return _XpCurrent; }
			set {
				int cur = _XpCurrent.Value;
				_XpCurrent.Value = value;
				if (cur != value)
					FirebaseSet(_XpCurrent, "_XpCurrent");
			}
		}

		[JsonIgnore]
		public int XpSpent
		{
			get { return _XpSpent; }
			set {
				int cur = _XpSpent.Value;
				_XpSpent.Value = value;
				if (cur != value)
					FirebaseSet(_XpSpent, "_XpSpent");
			}
		}

		[JsonIgnore]
		public int XpTotal
		{
			// SpendXP leaves this total unchanged, because it only moves points from current to
			// spent.
			get { return this.XpCurrent + this.XpSpent; }
		}

		public void SpendXP(int costToAdvance)
		{
			// Nothing here keeps XpCurrent at or above zero; the cost is subtracted as given.
			this.XpCurrent -= costToAdvance;
			this.XpSpent += costToAdvance;
		}

		public void AddXP(int XP)
		{
			XpCurrent += XP;
		}
		#endregion


        #region Status
        [JsonIgnore]
		public int Movement
		{
			get { return _Movement; }
			set {
				int cur = _Movement.Value;
				_Movement.Value = value;
				if (cur != value)
					FirebaseSet(_Movement, "_Movement");
			}
		}

		[JsonIgnore]
		public int Walk
		{
			get { return _Walk; }
			set {
				int cur = _Walk.Value;
				_Walk.Value = value;
				if (cur != value)
					FirebaseSet(_Walk, "_Walk");
			}
		}

		[JsonIgnore]
		public int Run
		{
			get { return _Run; }
			set {
				int cur = _Run.Value;
				_Run.Value = value;
				if (cur != value)
					FirebaseSet(_Run, "_Run");
			}
		}

		[JsonIgnore]
		public int Wounds
		{
			get { return _Wounds; }
			set {
				int cur = _Wounds.Value;
				// The upper bound is MaxWounds, recomputed from characteristic bonuses on every
				// set, so lowering Strength or Toughness only affects stored Wounds at the next
				// assignment.
				_Wounds.Value = Math.Clamp(value, 0, MaxWounds);
				if (cur != value)
					FirebaseSet(_Wounds, "_Wounds");
			}
		}

		[JsonIgnore]
		public int MaxWoundsModifier
		{
			get { return _MaxWoundsModifier; }
			set {
				int cur = _MaxWoundsModifier.Value;
				_MaxWoundsModifier.Value = value;
				if (cur != value)
					FirebaseSet(_MaxWoundsModifier, "_MaxWoundsModifier");
			}
		}

		[JsonIgnore]
		public int WoundsStrengthMultiplier
		{
			get { return _WoundsStrengthMultiplier; }
			set {
				int cur = _WoundsStrengthMultiplier.Value;
				_WoundsStrengthMultiplier.Value = value;
				if (cur != value)
					FirebaseSet(_WoundsStrengthMultiplier, "_WoundsStrengthMultiplier");
			}
		}

		[JsonIgnore]
		public int WoundsToughnessMultiplier
		{
			get { return _WoundsToughnessMultiplier; }
			set {
				int cur = _WoundsToughnessMultiplier.Value;
				_WoundsToughnessMultiplier.Value = value;
				if (cur != value)
					FirebaseSet(_WoundsToughnessMultiplier, "_WoundsToughnessMultiplier");
			}
		}

		[JsonIgnore]
		public int WoundsWillpowerMultiplier
		{
			get { return _WoundsWillpowerMultiplier; }
			set {
				int cur = _WoundsWillpowerMultiplier.Value;
				_WoundsWillpowerMultiplier.Value = value;
				if (cur != value)
					FirebaseSet(_WoundsWillpowerMultiplier, "_WoundsWillpowerMultiplier");
			}
		}

		[JsonIgnore]
		public int MaxWounds
		{
			get 
			{ 
				// Each bonus is the characteristic's CurrentValue / 10. For S 35, T 42, WP 28 with
				// multipliers 1, 2, 1 and modifier 0, the result is 3 + 8 + 2 = 13.
				return 0 
					+ WoundsStrengthMultiplier * GetCharacteristicBonus("S")  
					+ WoundsToughnessMultiplier * GetCharacteristicBonus("T")
					+ WoundsWillpowerMultiplier * GetCharacteristicBonus("WP")
					+ MaxWoundsModifier;
			}
			set
			{
				// Changes only the modifier so that the getter returns the requested value:
				// MaxWounds 13 set to 15 adds 2 to MaxWoundsModifier.
				MaxWoundsModifier += value - MaxWounds;
			}
		}

		[JsonIgnore]
		public int Encumbrance
		{
			// Counts only trappings whose ContainedIn is empty, meaning they sit at the top level
			// and not inside a container.
			get { return this.TrappingsInContainer("").Sum(x => x.GetEncumbrance); }
		}

		[JsonIgnore]
		public int MaxEncumbrance
		{
			// S 35 and T 42 give bonuses 3 and 4, so MaxEncumbrance is 7 plus the modifier.
			get { return this.GetCharacteristicBonus("S") + this.GetCharacteristicBonus("T") + this.MaxEncumbranceModifier; }
		}

		[JsonIgnore]
		public int MaxEncumbranceModifier
		{
			get { return _MaxEncumbranceModifier; }
			set {
				int cur = _MaxEncumbranceModifier.Value;
				_MaxEncumbranceModifier.Value = value;
				if (cur != value)
					FirebaseSet(_MaxEncumbranceModifier, "_MaxEncumbranceModifier");
			}
		}
		#endregion

		#region Stats

		/// <summary>
		/// Linear scan with an exact, case-sensitive ShortName match; an unknown name throws
		/// instead of returning null.
		/// </summary>
		public Characteristic GetCharacteristic(string ShortName)
		{
			foreach (var characteristic in this.Characteristics)
			{
				if (characteristic.ShortName.Equals(ShortName)) return characteristic;
			}
			throw new Exception("" + ShortName + " could not be found in the characters Characteristics");
		}

		public int GetCharacteristicBonus(string ShortName)
		{
			foreach (var characteristic in this.Characteristics)
			{
				// The bonus is the tens digit by integer division: 42 gives 4 and 9 gives 0. It
				// throws like GetCharacteristic when the name is absent.
				if (characteristic.ShortName.Equals(ShortName)) return characteristic.CurrentValue / 10;
			}
			throw new Exception("" + ShortName + " could not be found in the characters Characteristics");
		}

		public bool HasSkill(string name, string specialisation)
		{
			foreach (Skill skill in Skills)
			{
				// Both name and specialisation must match exactly, so a null specialisation
				// matches only skills whose Specialisation is also null.
				if (skill.Name == name && skill.Specialisation == specialisation)
				{
					return true;
				}
			}
			return false;
		}

		public bool HasAdvancedSkill(string name, string specialisation)
		{
			foreach (Skill skill in Skills)
			{
				// Also requires at least one advancement, so a listed but untrained skill returns
				// false.
				if (skill.Name == name && skill.Specialisation == specialisation && skill.Advancements.Value > 0)
				{
					return true;
				}
			}
			return false;
		}

		public Skill GetSkill(string name, string specialisation)
		{
			foreach (Skill skill in Skills)
			{
				// Returns the first match, or null when none match.
				if (skill.Name == name && skill.Specialisation == specialisation)
				{
					return skill;
				}
			}
			return null;
		}

		public Talent GetTalent(string name)
		{
			foreach (Talent talent in Talents)
			{
				// Returns the first talent with this name, or null.
				if (talent.Name == name)
				{
					return talent;
				}
			}
			return null;
		}

		public bool HasTalent(string talent)
		{
			foreach (Talent _talent in Talents)
			{
				if (_talent.Name == talent) return true;
			}
			return false;
		}

        #endregion

        #region Trappings

		[JsonIgnore]
		public List<Trapping> EquipedWeapons
        {
            get 
			{ 
				// A fresh list on every read: a trapping qualifies only if it is equipped and has
				// WeaponStats.
				var w = new List<Trapping>();
				foreach (var thing in Trappings)
                {
					if (thing.Equiped && thing.WeaponStats != null)
					{
						w.Add(thing);
					}
                }
				return w;
			}
        }
		[JsonIgnore]
		public List<Trapping> EquipedArmor
		{
			get
			{
				var ret = new List<Trapping>();
				foreach (var thing in Trappings.Where(x => x.Equiped))
				{
					// An equipped trapping counts as armor when any of its EquipedLocations is one
					// of the six body locations below.
					if (thing.EquipedLocations.Any(x => armorLocations.Contains(x)))
						ret.Add(thing);
				}
				return ret;
			}
		}

		[JsonIgnore]
		private static string[] armorLocations = new string[] { "Head", "Body", "LeftArm", "RightArm", "RightLeg", "LeftLeg" };

        public List<Trapping> GetTrappingsAtLocation(string location)
        {
			var ret = new List<Trapping>();
			foreach (var trapping in Trappings)
			{
				if (trapping.Equiped)
				{
					// Only equipped trappings are considered; location names must match exactly.
					if (trapping.EquipedLocations.Any(x => x == location)) ret.Add(trapping); 
				}
			}
			return ret;
        }

		[JsonIgnore]
		public int HeadAP
		{
			get { return _HeadAP; }
			set {
				int cur = _HeadAP.Value;
				_HeadAP.Value = value;
				if (cur != value)
					FirebaseSet(_HeadAP, "_HeadAP");
			}
		}

		[JsonIgnore]
		public int LeftArmAP
		{
			get { return _LeftArmAP; }
			set {
				int cur = _LeftArmAP.Value;
				_LeftArmAP.Value = value;
				if (cur != value)
					FirebaseSet(_LeftArmAP, "_LeftArmAP");
			}
		}

		[JsonIgnore]
		public int RightArmAP
		{
			get { return _RightArmAP; }
			set {
				int cur = _RightArmAP.Value;
				_RightArmAP.Value = value;
				if (cur != value)
					FirebaseSet(_RightArmAP, "_RightArmAP");
			}
		}

		[JsonIgnore]
		public int BodyAP
		{
			get { return _BodyAP; }
			set {
				int cur = _BodyAP.Value;
				_BodyAP.Value = value;
				if (cur != value)
					FirebaseSet(_BodyAP, "_BodyAP");
			}
		}

		[JsonIgnore]
		public int LeftLegAP
		{
			get { return _LeftLegAP; }
			set {
				int cur = _LeftLegAP.Value;
				_LeftLegAP.Value = value;
				if (cur != value)
					FirebaseSet(_LeftLegAP, "_LeftLegAP");
			}
		}

		[JsonIgnore]
		public int RightLegAP
		{
			get { return _RightLegAP; }
			set {
				int cur = _RightLegAP.Value;
				_RightLegAP.Value = value;
				if (cur != value)
					FirebaseSet(_RightLegAP, "_RightLegAP");
			}
		}

		[JsonIgnore]
		public int Shield
		{
			get { return _Shield; }
			set {
				int cur = _Shield.Value;
				_Shield.Value = value;
				if (cur != value)
					FirebaseSet(_Shield, "_Shield");
			}
		}

		#endregion

		#region spell stuff

		[JsonIgnore]
		public int CorruptionPoints
		{
			get { return _CorruptionPoints; }
			set {
				int cur = _CorruptionPoints.Value;
				_CorruptionPoints.Value = value;
				if (cur != value)
					FirebaseSet(_CorruptionPoints, "_CorruptionPoints");
			}
		}

		[JsonIgnore]
		public int MaxCorruptionPointsModifier
		{
			get { return _MaxCorruptionPointsModifier; }
			set {
				int cur = _MaxCorruptionPointsModifier.Value;
				_MaxCorruptionPointsModifier.Value = value;
				if (cur != value)
					FirebaseSet(_MaxCorruptionPointsModifier, "_MaxCorruptionPointsModifier");
			}
		}

		[JsonIgnore]
		public List<Spell> AvailableMemorizeableSpells
        {
			get {
				// Cache hit: nothing that forms the key has changed since the last build, so the
				// stored list object is returned as is.
				if (_LastMemorizeableSpells != null && (MemorizedSpells.Count, GetEffectID(), MemorizeableSpells.UnmodifiedValue) == _LastMemorizeableSpellsID)
                {
					return _LastMemorizeableSpells;
                }
				// An empty or null list returns a new empty list and leaves the cache untouched,
				// so the next call checks again.
				if (MemorizeableSpells == null || MemorizeableSpells.Value == "")
				{
					return new List<Spell>();
				}
				var ret = new List<Spell>();

				foreach (var spellString in MemorizeableSpells.Value.Split('\n'))
				{
					Spell.Lookup(this, spellString).ForEach(spell =>
						{
							// Skips spells already memorized, judged by the Name and Lore pair, so
							// a spell with the same name in another lore still appears.
							if (!MemorizedSpells.Any(x => x.Name == spell.Name && x.Lore == spell.Lore))
							{
								ret.Add(spell);
							}
						});
				}
				_LastMemorizeableSpells = ret;
				// The key is taken after the build, so the next call with the same count, effects
				// state and text hits the cache.
				_LastMemorizeableSpellsID = (MemorizedSpells.Count, GetEffectID(), MemorizeableSpells.UnmodifiedValue);
                return ret;
			}
        }

		[JsonIgnore]
		private List<Spell> AvailableExtraSpells
        {
			get {
				// Not cached: each read runs Spell.Lookup again for every line of ExtraSpells.
				if (ExtraSpells == null || ExtraSpells.Value == "")
				{
					return new List<Spell>();
				}
				List<Spell> ret = new List<Spell>();
				
				foreach (var spellString in ExtraSpells.Value.Split('\n'))
				{
					ret.AddRange(Spell.Lookup(this, spellString));
				}

				// Doubles each looked-up spell's CN unmodified value, so a spell with CN 4 is
				// offered at CN 8.
				ret.ForEach(x => x.CN.UnmodifiedValue *= 2);

				return ret;
			}
        }

		[JsonIgnore]
		public List<Spell> AvailableSpells
        {
			get
            {
				// Reuses the last result only when memorized count, effects state ID and
				// ExtraSpells text all match the stored key.
				if (_LastAvailableSpells != null && (MemorizedSpells.Count, GetEffectID(), ExtraSpells.UnmodifiedValue) == _LastAvailableSpellsID)
				{
					return _LastAvailableSpells;
				}
				var ret = new List<Spell>();
				// Memorized spells go in first, so when an extra spell has the same Name and Lore,
				// the memorized copy is kept and the doubled-CN extra is dropped.
				ret.AddRange(MemorizedSpells);
				AvailableExtraSpells.ForEach(x =>
				{
					if (!ret.Any(y => y.Name == x.Name && y.Lore == x.Lore))
					{
						ret.Add(x);
					}
				});
				_LastAvailableSpells = ret;
				_LastAvailableSpellsID = (MemorizedSpells.Count, GetEffectID(), ExtraSpells.UnmodifiedValue);
                return ret;
			}
        }
        #endregion

        #region prayer stuff
        [JsonIgnore]
        public int Sin
        {
            get { return _Sin; }
            set
            {
                int cur = _Sin.Value;
                _Sin.Value = value;
                if (cur != value)
                    FirebaseSet(_Sin, "_Sin");
            }
        }

        [JsonIgnore]
        public List<Prayer> AvailableManifestablePrayers
        {
            get
            {
                // Same caching as spells, but the key has no text part, so only the manifested
                // count or the effects state can make it rebuild.
                if (_LastManifestablePrayers != null && ((ManifestedPrayers.Count, GetEffectID())) == _LastManifestablePrayersID)
                {
                    return _LastManifestablePrayers;
                }
                // Empty text returns a fresh empty list without touching the cache.
                if (ManifestablePrayers == null || ManifestablePrayers.Value == "")
                {
                    return new List<Prayer>();
                }
                var ret = new List<Prayer>();

                foreach (var prayerString in ManifestablePrayers.Value.Split('\n'))
                {
                    Prayer.Lookup(this, prayerString).ForEach(prayer =>
                    {
                        // Prayers are matched by Name alone, since they carry no lore.
                        if (!ManifestedPrayers.Any(x => x.Name == prayer.Name))
                        {
                            ret.Add(prayer);
                        }
                    });
                }
                _LastManifestablePrayers = ret;
                _LastManifestablePrayersID = (ManifestedPrayers.Count, GetEffectID());
                return ret;
            }
        }

        [JsonIgnore]
        private List<Prayer> AvailableExtraPrayers
        {
            get
            {
                if (ExtraPrayers == null || ExtraPrayers.Value == "")
                {
                    return new List<Prayer>();
                }

                var ret = new List<Prayer>();

                foreach (var prayerString in ExtraPrayers.Value.Split('\n'))
                {
                    // Not cached; every line of ExtraPrayers is looked up again on each read.
                    ret.AddRange(Prayer.Lookup(this, prayerString));
                }

                return ret;

            }
        }

        [JsonIgnore]
        public List<Prayer> AvailablePrayers
        {
            get
            {
                // Reuses the cached list when manifested count and effects state ID match the
                // stored key.
                if (_LastAvailablePrayers != null && (ManifestedPrayers.Count, GetEffectID()) == _LastAvailablePrayersID)
                {
                    return _LastAvailablePrayers;
                }
                var ret = new List<Prayer>();
                // Manifested prayers come first, so a same-named extra prayer is dropped in favour
                // of the manifested one.
                ret.AddRange(ManifestedPrayers);
                AvailableExtraPrayers.ForEach(x =>
                {
                    if (!ret.Any(y => y.Name == x.Name))
                    {
                        ret.Add(x);
                    }
                });
                _LastAvailablePrayers = ret;
                _LastAvailablePrayersID = (ManifestedPrayers.Count, GetEffectID());
                return ret;
            }
        }
        #endregion

        #region Effects

        /// <summary>
        /// Used as the version number in every spell and prayer cache key.
        /// </summary>
        public uint GetEffectID() { return Effects.stateID; }

		public T GetEffectModifiers<T>(string name, T val)
		{
			// Delegates to Effects.AddModifiers with this character, returning val adjusted by
			// whatever effects apply to the given name.
			return Effects.AddModifiers(name, val, this);
		}

		public void AddEffectRange(IEnumerable<Effect> effects)
        {
			// The sequence is walked twice, once by AddRangeEffect and once by the loop, so a
			// lazily built sequence runs twice.
			this.Effects.AddRangeEffect(effects); 
			foreach (var effect in effects) { FirebaseHandler.AddEffect(Id, effect); }
		}

		/// <summary>
		/// func receives the effect collection and one effect and returns true if it changed that
		/// effect; only the effects it reports are sent to Firebase, after the whole scan ends.
		/// </summary>
		public void ModifyEffects(Func<Effects, Effect, bool> func)
		{
			var modified = new List<Effect>();
			foreach (var effect in this.Effects)
			{
				if (func(this.Effects, effect))
				{
					modified.Add(effect);
				}
			}
			foreach (var mod in modified)
			{
				FirebaseHandler.UpdateEffect(Id, mod);
			}
		}


		public void RemoveEffects(Effects effects)
        {
			// Removes locally first, then sends one Firebase removal per effect in the given set.
			this.Effects.RemoveEffect(effects);
			foreach (var effect in effects) { FirebaseHandler.RemoveEffect(Id, effect); }
		}
        #endregion

        #region trapping ordering
        /// <summary>
        /// Reorders or re-parents ToMove relative to Target. Moves involving an equipped item are
        /// ignored, and only trappings whose container or index changed are sent to Firebase.
        /// </summary>
        public void MoveTrapping(Trapping ToMove, Trapping Target)
        {
			if (ToMove.Equiped || Target.Equiped) return;

			// Snapshot of every trapping's container and index, keyed by Id, so that
			// updateFirebasePositions can tell which trappings moved.
			Dictionary<string, (string, int)> prevPositions = new();
            foreach (var tr in Trappings)
            {
				prevPositions[tr.Id] = (tr.ContainedIn, tr.IndexInContainer);
            }
			void updateFirebasePositions(Dictionary<string, (string, int)> prevPositions)
			{
				
                foreach (var current in this.Trappings)
                {
					var (location, index) = prevPositions[current.Id];
					if (location != current.ContainedIn || index != current.IndexInContainer)
					{
						FirebaseHandler.UpdateTrappingPosition(Id, current);
					}
                }
			}
			// Finds a top-level trapping (ContainedIn empty) by Id. A -1 result makes the caller's
			// Trappings[...] indexer throw ArgumentOutOfRangeException.
			int indexOf(string indexOfThing)
			{
				for (int i = 0; i < Trappings.Count; i++)
				{
					if (Trappings[i].ContainedIn == "" && Trappings[i].Id == indexOfThing)
					{
						return i;
					}
				}
				return -1;
			}
			// Closes the gap left by a removed item: every item in inContainer at or above the
			// given index moves down one, including ToMove itself, whose index is overwritten
			// afterwards.
			void decrementTrappingIndexes(string inContainer, int decrementAbove)
			{
				Trappings.ForEach(x =>
				{
					if (x.ContainedIn == inContainer && x.IndexInContainer >= decrementAbove)
					{
						x.IndexInContainer--;
					}
				});
			}
			// Opens a gap at the given index by moving every item in inContainer at or above it up
			// one.
			void incrementTrappingIndexes(string inContainer, int decrementAbove)
			{
				Trappings.ForEach(x =>
				{
					if (x.ContainedIn == inContainer && x.IndexInContainer >= decrementAbove)
					{
						x.IndexInContainer++;
					}
				});
			}


			// A container is never placed inside another container, so a target inside a container
			// is replaced by that container.
			if (ToMove.IsContainer && Target.ContainedIn != "")
			{
				Target = Trappings[indexOf(Target.ContainedIn)];
			}
			// Dropping onto an item in another container counts as dropping onto that container
			// itself.
			if (Target.ContainedIn != "" && Target.ContainedIn != ToMove.ContainedIn)
			{
				Target = Trappings[indexOf(Target.ContainedIn)];
			}
			

			// if a trapping is moved onto a container that has room for it
			if (Target.IsContainer && !ToMove.IsContainer && Target.CurrentCarry + ToMove.GetEncumbrance <= Target.Carries)
			{
				// Closes ToMove's old slot before it leaves, so its former container has no gap in
				// its indexes.
				decrementTrappingIndexes(ToMove.ContainedIn, ToMove.IndexInContainer);

				ToMove.ContainedIn = "Nothing";
				// ToMove is detached before Target.Count is read, then appended at that index
				// inside Target.
				ToMove.IndexInContainer = Target.Count;
				ToMove.ContainedIn = Target.Id;

                updateFirebasePositions(prevPositions);
				return; // mechanical ordering fin
			}
			else if (Target.ContainedIn != "" && Trappings[indexOf(Target.ContainedIn)].CurrentCarry + ToMove.GetEncumbrance > Target.Carries && ToMove.ContainedIn != Target.ContainedIn) return;
			


			// Reached when Target is not a container with room. The else-if above returns without
			// change or sync when Target's container is too full for ToMove. The old index is read
			// before the decrement, which can shift Target. Example: A0 B1 C2 D3 in one container,
			// move A onto C: old index 2, decrement gives B0 C1 D2, increment gives D3, A takes 2,
			// giving B C A D.
			int targetOldIndex = Target.IndexInContainer;
			decrementTrappingIndexes(ToMove.ContainedIn, ToMove.IndexInContainer);
			incrementTrappingIndexes(Target.ContainedIn, targetOldIndex);

			ToMove.ContainedIn = Target.ContainedIn;
			ToMove.IndexInContainer = targetOldIndex;

            updateFirebasePositions(prevPositions);

        }

		/// <summary>
		/// Lazy iterator over the live list, so adding or removing trappings while enumerating
		/// throws; pass an empty string for top-level items.
		/// </summary>
		public IEnumerable<Trapping> TrappingsInContainer(string id)
		{
			foreach (var trapping in Trappings)
			{
				if (trapping.ContainedIn == id)
					yield return trapping;
			}
		}

		public void AddTrapping(params Trapping[] trapping)
        {
			foreach (var item in trapping)
			{
				// The index is the total number of trappings in the list, not the count within the
				// item's container; each item is sent to Firebase separately.
				item.IndexInContainer = Trappings.Count;
				Trappings.Add(item);
				FirebaseHandler.AddTrapping(Id, item);
			}
		}

        #endregion
    }
}
