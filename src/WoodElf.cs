/*
 * Builds the Wood Elf species. WoodElfNames assembles a syllable first name and adds a family
 * name. WoodElf passes fixed values to the Species constructor, along with a shorter d100 career
 * table, skill and talent names, and eye and hair tables, keeping WoodElfNames as the Names
 * delegate.
 */
using System.Net.Http.Headers;


namespace WFRP_Character_Sheet
{
    public partial class Species//Wood Elf
    {
        /// <summary>
        /// The first two syllable lists match the High Elf's, and only the endings differ; for
        /// example Far + en + wyth gives Farenwyth. One of 22 family names follows after a space.
        /// </summary>
        private static string WoodElfNames(System.Random rnd)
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
            "arha","anhu","dda","han","loc","noc","oth","ryn","stra","wyth"
            };
            string FirstName = FirstNameP1[rnd.Next(FirstNameP1.Length)] + FirstNameP2[rnd.Next(FirstNameP2.Length)] + FirstNameP3[rnd.Next(FirstNameP3.Length)];


            string[] LastNameList = new string[]
            {
            "Fleetriver","Shadowstalker","Treeshaper","Weavewatcher",
            "Willowlimb","Windrunner","Auroraworn","Birchsand","Claycaller",
            "Darkcreeper","Elkrunner","Fishspeaker",
            "Greyleaf","Heeljaw","Mossborn","Plumecrest",
            "Runningstream","Starglaive","Trillsong","Vinehair","Wingbreeze",
            "Yewmane",
            };

            return $"{FirstName} {LastNameList[rnd.Next(LastNameList.Length)]}";
        }
        public static Species WoodElf(Character parent)
        {
            Character Parent = parent;
            string SpeciesName = "Wood Elf";
            string Description = "TODO";

            // These are the same characteristic, movement, fate and wound values as the High Elf;
            // the two species differ only in lists and tables.
            int[] CharacteristicValue = new int[10] { 30, 30, 20, 20, 40, 30, 30, 30, 30, 20 };
            int Movement = 5; int Fate = 0; int Resilience = 0;
            int WoundsStrengthMultiplier = 1, WoundsToughnessMultiplier = 2, WoundsWillpowerMultiplier = 1;

            int ExtraPoints = 2;

            (string, int)[] AvailableCareers = new (string, int)[]
            {
            ("Scholar",1),("Wizard",5),("Artisan",10),("Advisor",14),("Artist",18),
            ("Envoy",25),("Noble",31),("Spy",35),("Herbalist",42),
            ("Hunter",52),("Mystic",57),("Scout",68),("Bounty Hunter",70),("Entertainer",75),
            ("Messenger",78),("Wrecker",79),("Outlaw",85),("Cavalryman",90),("Guard",92),
            ("Knight",94),("Pit Fighter",96),("Soldier",100),
            };

            // Twelve skill names, resolved later through Skill.Lookup with "Wood Elf" passed
            // along.
            string[] StartingSkills = new string[] {
            "Athletics","Climb","Endurance",
"Entertain(Singing)","Intimidate",
"Language(Eltharin)","Melee(Basic)",
"Outdoor Survival","Perception","Ranged(Bow)",
"Stealth(Rural)","Track"
            };

            // Two of the five groups pair names, Hardy with Second Sight and Read/Write with Very
            // Resilient.
            IndirectArray<IndirectArray<string>> StartingTalents = new IndirectArray<IndirectArray<string>> {
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Acute Sense(Sight)" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Hardy" }, new string[] { "Second Sight" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Night Vision" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Read/Write" }, new string[] { "Very Resilient" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Rover" } } },

            };

            // The arguments after the talents are RandomTalentCount 0, WoodElfNames, BaseAge 30,
            // AgeDiceAmount 10, BaseHeight 71 and HeightDiceAmount 1. Only a roll of 1 gives
            // Scholar, and 60 gives Scout, because Mystic ends at 57.
            return new Species(Parent, SpeciesName, Description, CharacteristicValue, Movement, Fate, Resilience,
                WoundsStrengthMultiplier, WoundsToughnessMultiplier, WoundsWillpowerMultiplier, ExtraPoints,
                AvailableCareers, StartingSkills, StartingTalents, 0,
                WoodElfNames, 30, 10, 71, 1,
                EyeColor: new (int, string)[]
                {
                    (2, "Ivory"), (3, "Charcoal"), (4, "Ivy Green"), (7,"Mossy Green"),(11,"Chestnut"),
                    (14,"Chestnut"),(17,"Dark Brown"),(18,"Tan"),(19,"Sandy Brown"),(20,"Violet"),
                },
                HairColor: new (int, string)[]
                {
                    (2, "Birch Silver"), (3, "Ash Blond"), (4, "Rose Gold"), (7, "Honey Blond"), (11,"Brown"),
                    (14,"Mahogany Brown"),(17,"Dark brown"),(18,"Sienna"),(19,"Ebony"),(20,"Blue-Black"),
                });
        }
    }
}
