/*
 * Builds the Dwarf species. DwarfNames turns a Random into a three-part name. Dwarf passes fixed
 * dwarf numbers to the shared Species constructor, along with a d100 career table, starting skill
 * and talent names, and eye and hair tables. The returned Species keeps DwarfNames as its Names
 * delegate, so names come from that delegate later rather than being drawn here.
 */
using System.Net.Http.Headers;


namespace WFRP_Character_Sheet
{
    public partial class Species//Dwarf
    {
        /// <summary>
        /// Flips a coin for gender, then draws a first name from that gender's list. The last name
        /// is built from a second drawn name plus a gender suffix, and a clan title is drawn last;
        /// the three parts are joined by single spaces.
        /// </summary>
        private static string DwarfNames(System.Random rnd)
        {
            bool isMale = rnd.Next(2) == 1;
            string[] MaleFirstNameList = new string[]
            {
                "Alrik","Dimzad","Gottri","Snorri","Bardin",
"Bronn","Cranneg","Enlag","Drong",
"Fimbur","Haakon","Helgar","Josef","Kazrik",
"Kurgan","Lunn","Norgrim","Okri","Rorek",
"Skalf","Skalli","Thingrim","Thyk","Ulfar",
"Vragni","Yorri","Zamni","Gotrek",
            };
            string[] FemaleFirstNameList = new string[]
            {
                "Bronda","Fenna","Gudrun","Astrid","Berta",
"Dorbi","Drong","Freda","Gomrund","Gottra",
"Karelia","Lenka","Lunn","Mendri",
"Menni","Solveig","Thindra","Ulla","Vala",
"Vanyra","Yanni","Yorri","Zamni","Zylra",
            };

            string FirstName = isMale ? MaleFirstNameList[rnd.Next(MaleFirstNameList.Length)] : FemaleFirstNameList[rnd.Next(FemaleFirstNameList.Length)];
            string[] MaleLastNameSuffix = new string[]
            {
                "snev",
                "sson"
            };
            string[] FemaleLastNameSuffix = new string[]
            {
                "sdottir",
                "sniz"
            };

            string OtherParentName;
            // The parent name may come from either list, whatever the character's gender, and is
            // redrawn until it differs from FirstName. Names such as Lunn, Yorri and Zamni appear
            // in both lists, so a Lunn cannot draw Lunn from either list. The loop ends because
            // each list holds other names.
            do
            {OtherParentName = rnd.Next(2) == 1 ? MaleFirstNameList[rnd.Next(MaleFirstNameList.Length)] : FemaleFirstNameList[rnd.Next(FemaleFirstNameList.Length)];
            }while (OtherParentName == FirstName);


            // The suffix follows the character's gender, not the parent's. For example, a male
            // Bardin whose drawn parent is Helgar gets Helgarsnev or Helgarsson.
            string LastName = OtherParentName + (isMale ? MaleLastNameSuffix[rnd.Next(MaleLastNameSuffix.Length)] : FemaleLastNameSuffix[rnd.Next(FemaleLastNameSuffix.Length)]);

            string[] TitleList = new string[]
            {
                "Ardrungan","Bryntok","Gazani","Gromheld","Harrazlings",
            "Unboki","Dokkintroll","Ganvalgger","Kvitang","Thrungtak",
            "Wyrgrinti","Zankonk","Angrund","Barruk","Cragbrow",
            "Dunrakin","Flintbeard","Grimhelm","Guttrik","Hammerback",
            "Ironarm","Kaznagar","Magrest","Norgrimling","Redbeard",
            "Silverscar","Svengeln","Thunderstone","Varnskan","Yinlinsson",
            };
            string Title = TitleList[rnd.Next(TitleList.Length)];

            // Continuing the example, a possible result is "Bardin Helgarsson Flintbeard".
            return $"{FirstName} {LastName} {Title}";
        }
        /// <summary>
        /// Each call creates a new Species; parent is stored on it, but the character's species is
        /// not set here.
        /// </summary>
        public static Species Dwarf(Character parent)
        {
            Character Parent = parent;
            string SpeciesName = "Dwarf";
            string Description = "TODO";

            // The order is WS, BS, S, T, I, Ag, Dex, Int, WP, Fel, matching the ten StartingValue
            // effects the constructor builds from indexes 0 to 9. Dwarves get 40 in WP.
            int[] CharacteristicValue = new int[10] { 30, 20, 20, 30, 20, 10, 30, 20, 40, 10 };
            int Movement = 3; int Fate = 0; int Resilience = 2;
            int WoundsStrengthMultiplier = 1, WoundsToughnessMultiplier = 2, WoundsWillpowerMultiplier = 1;

            int ExtraPoints = 2;

            (string, int)[] AvailableCareers = new (string, int)[]
            {
            ("Apothecary",1),("Engineer",4),("Lawyer",6),("Physician",7),("Scholar",9),
            ("Agitator",11),("Artisan",17),("Beggar",18),("Investigator",20),("Merchant",24),("Rat Catcher",25),
            ("Townsman",31),("Watchman",34),("Advisor",36),("Artist",37),("Duellist",38),("Envoy",40),("Noble",41),
            ("Servant",42),("Spy",43),("Warden",45),("Bailiff",47),("Hunter",49),("Miner",54),("Scout",55),
            ("Villager",56),("Bounty Hunter",60),("Coachman",61),("Entertainer",63),("Messenger",65),
            ("Pedlar",67),("Boatman",69),("Huffer",70),("Riverwoman",72),("Seaman",73),("Smuggler",75),("Stevedore",77),
            ("Wrecker",78),("Fence",79),("Outlaw",82),("Racketeer",83),("Thief",84),("Guard",87),("Pit Fighter",90),
            ("Protagonist",93),("Soldier",96),("Slayer",100),
            };

            string[] StartingSkills = new string[] {
            "Consume Alcohol","Cool",
"Endurance","Entertain(Storytelling)",
"Evaluate","Intimidate","Language(Khazalid)",
"Lore(Dwarfs)","Lore(Geology)","Lore(Metallurgy)","Melee(Basic)","Trade(Any)"
            };

            // Each line adds one talent group. The Read/Write–Relentless and
            // Resolute–Strong-minded lines each hold two names in one group, and StartingTalents
            // resolves every group separately through Talent.Lookup.
            IndirectArray<IndirectArray<string>> StartingTalents = new IndirectArray<IndirectArray<string>> {
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Magic Resistance" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Night Vision" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Read/Write" }, new string[] { "Relentless" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Resolute" }, new string[] { "Strong-minded" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Sturdy" } } },
                };

            // After the talents come RandomTalentCount 0, the name generator, BaseAge 15,
            // AgeDiceAmount 10, BaseHeight 51 and HeightDiceAmount 1. The career table holds
            // cumulative upper bounds that GetCareer reads as "first bound at or above the roll",
            // so 50 gives Miner (Hunter ends at 49).
            return new Species(Parent, SpeciesName, Description, CharacteristicValue, Movement, Fate, Resilience,
                WoundsStrengthMultiplier, WoundsToughnessMultiplier, WoundsWillpowerMultiplier, ExtraPoints,
                AvailableCareers, StartingSkills, StartingTalents, 0,
                DwarfNames, 15, 10, 51, 1,
                EyeColor: new (int, string)[]
                {
                    (2, "Coal"), (3, "Lead"), (4, "Steel"), (7,"Blue"),(11,"Earth Brown"),
                    (14,"Dark Brown"),(17,"Hazel"),(18,"Green"),(19,"Copper"),(20,"Gold"),
                },
                HairColor: new (int, string)[]
                {
                    (2, "White"), (3, "Grey"), (4, "Pale Blond"), (7, "Golden"), (11,"Copper"),
                    (14,"Bronze"),(17,"Brown"),(18,"Dark Brown"),(19,"Reddish Brown"),(20,"Black"),
                });
        }
    }
}
