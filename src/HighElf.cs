/*
 * Builds the High Elf species. HighElfNames assembles a first name from three syllable lists and
 * adds a family name. HighElf passes fixed elf values, a d100 career table, skill and talent
 * names, and eye and hair tables to the Species constructor, keeping HighElfNames as the Names
 * delegate.
 */
using System.Net.Http.Headers;


namespace WFRP_Character_Sheet
{
    public partial class Species//High Elf
    {
        /// <summary>
        /// Glues one syllable from each of three ten-entry lists, giving 1,000 possible first
        /// names; for example Gal + lor + fin gives Gallorfin. One of 24 family names follows after
        /// a space.
        /// </summary>
        private static string HighElfNames(System.Random rnd)
        {
            string[] FirstNameP1 = new string[]
            {
"Aes","Ath","Dor","Far","Gal","Im","Lin","Mal","Mor","Ullia"
            };
            string[] FirstNameP2 = new string[]
            {
"a","ath","dia","en","for","lor","mar","ol","sor","than"
            };
            string[] FirstNameP3 = new string[]
            {
"andril","anel","ellion","fin","il","irian","mor","nil","ric","wing"
            };
            string FirstName = FirstNameP1[rnd.Next(FirstNameP1.Length)] + FirstNameP2[rnd.Next(FirstNameP2.Length)] + FirstNameP3[rnd.Next(FirstNameP3.Length)];


            string[] LastNameList = new string[]
            {
"Emberfell","Fireborn","Foamheart","Goldenhair",
"Silverspray","Spellsign","Brightheart","Clearmind",
"Dreamborn","Eastwalker","Farsight","Glorysoul",
"Highbringer","Icecall","Lightfinder","Morningstar",
"Noonchaser","Opaleye","Pyrehand","Ritewise",
"Stormblade","Towerback","Underfoot","Windcall",
            };

            return $"{FirstName} {LastNameList[rnd.Next(LastNameList.Length)]}";
        }
        public static Species HighElf(Character parent)
        {
            Character Parent = parent;
            string SpeciesName = "High Elf";
            string Description = "TODO";

            int[] CharacteristicValue = new int[10] { 30, 30, 20, 20, 40, 30, 30, 30, 30, 20 };
            // The constructor turns Movement 5 into Walk 10 and Run 20. Fate and Resilience of 0
            // still produce Fate and Resilience effects, with modifier 0.
            int Movement = 5; int Fate = 0; int Resilience = 0;
            int WoundsStrengthMultiplier = 1, WoundsToughnessMultiplier = 2, WoundsWillpowerMultiplier = 1;

            int ExtraPoints = 2;

            (string, int)[] AvailableCareers = new (string, int)[]
            {
                ("Apothecary",2),("Lawyer",6),("Physician",8),("Scholar",12),("Wizard",16),
                ("Artisan",19),("Investigator",21),("Merchant",26),("Townsman",28),("Watchman",29),("Advisor",31),
                ("Artist",32),("Duellist",34),("Envoy",37),("Noble",40),("Spy",43),("Warden",45),("Herbalist",47),("Hunter",50),("Scout",56),
                ("Bounty Hunter",59),("Entertainer",62),("Messenger",63),("Boatman",64),("Seaman",79),("Smuggler",80),("Bawd",82),("Charlatan",85),("Outlaw",88),
                ("Cavalryman",92),("Guard",94),("Knight",95),("Pit Fighter",97),("Protagonist",98),("Soldier",100),
            };

            // Swim and Sail(Any) are kept as names here until the StartingSkills getter resolves
            // them.
            string[] StartingSkills = new string[] {
"Cool",
"Entertain(Singing)","Evaluate",
"Language(Eltharin)","Leadership",
"Melee(Basic)","Navigation",
"Perception","Play(Any)","Ranged(Bow)",
"Sail(Any)","Swim"
            };

            // Two of the five groups pair names, Coolheaded with Savvy and Second Sight with Sixth
            // Sense; each group is resolved on its own.
            IndirectArray<IndirectArray<string>> StartingTalents = new IndirectArray<IndirectArray<string>> {
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Acute Sense(Sight)" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Coolheaded" }, new string[] { "Savvy" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Night Vision" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Second Sight" }, new string[] { "Sixth Sense" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Read/Write" } } },

            };

            // The arguments after the talents are RandomTalentCount 0, HighElfNames, BaseAge 30,
            // AgeDiceAmount 10, BaseHeight 71 and HeightDiceAmount 1. A career roll of 70 gives
            // Seaman, because Boatman ends at 64 and Seaman covers 65 to 79.
            return new Species(Parent, SpeciesName, Description, CharacteristicValue, Movement, Fate, Resilience,
                WoundsStrengthMultiplier, WoundsToughnessMultiplier, WoundsWillpowerMultiplier, ExtraPoints,
                AvailableCareers, StartingSkills, StartingTalents, 0,
                HighElfNames, 30, 10, 71, 1,
                EyeColor: new (int, string)[]
                {
                    (2, "Jet"), (3, "Amethyst"), (4, "Aquamarine"), (7,"Sapphire"),(11,"Turquoise"),
                    (14,"Emerald"),(17,"Amber"),(18,"Copper"),(19,"Citrine"),(20,"Gold"),
                },
                HairColor: new (int, string)[]
                {
                    (2, "Silver"), (3, "White"), (4, "Pale Blond"), (7, "Blond"), (11,"Yellow Blond"),
                    (14,"Copper Blond"),(17,"Red Blond"),(18,"Auburn"),(19,"Red"),(20,"Black"),
                });
        }
    }
}
