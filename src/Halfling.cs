/*
 * Defines the Halfling species the same way as the other species files. HalflingNames returns a
 * random first and last name. Halfling passes fixed halfling values, a d100 career table, starting
 * skill and talent names, and eye and hair tables to the Species constructor, keeping
 * HalflingNames as the Names delegate.
 */
namespace WFRP_Character_Sheet
{
    public partial class Species//Halfling
    {
        /// <summary>
        /// Makes two independent draws, 26 first names by 25 last names, with no gender split. The
        /// char ' ' concatenates between them, giving for example "Barnaby Hayfoot".
        /// </summary>
        private static string HalflingNames(System.Random rnd)
        {
            string[] FirstNameList = new string[]
            {
                "Antoniella","Esmerelda","Ferdinand","Heironymus","Maximilian","Theodosius","Thomasina","Alasdair",
"Anastasia","Barnaby","Cassandra","Eleanor","Fidelius","Frederica","Gwendolyn","Hyacinth",
"Ignatious","Josias","Lawrence","Lilliana","Montgomery",
"Odette","Oskar","Phineas","Seraphina","Tobias"
            };
            string[] LastnameList = new string[]
            {
                "Ashfield","Brandysnap","Hayfoot","Rumster",
"Shortbottom","Thorncobble","Applebag","Cloverhill","Crumpot",
"Bumbleberry","Dibbly","Fatside","Firken","Fudge","Furrows","Greenthistle",
"Honeyheld","Huppernitzle","Kettlebrew","Meadowfoot","Rounderbend",
"Scrumper","Tippingtree","Udderbucket","Yellowbutter",
            };
            return FirstNameList[rnd.Next(FirstNameList.Length)] + ' ' + LastnameList[rnd.Next(LastnameList.Length)];
        }

        public static Species Halfling(Character parent)
        {
            Character Parent = parent;
            string SpeciesName = "Halfling";
            string Description = "TODO";

            // WS comes first and Fel last, as in every species. Halflings get 30 in BS, Dex, WP
            // and Fel and 10 in WS and S.
            int[] CharacteristicValue = new int[10] { 10, 30, 10, 20, 20, 20, 30, 20, 30, 30 };
            int Movement = 3; int Fate = 0; int Resilience = 2;
            // With a strength multiplier of 0, the constructor still adds a
            // WoundsStrengthMultiplier effect, but its modifier is 0.
            int WoundsStrengthMultiplier = 0, WoundsToughnessMultiplier = 2, WoundsWillpowerMultiplier = 1;

            // Three extra points, the same as humans and one more than dwarves and elves.
            int ExtraPoints = 3;

            (string, int)[] AvailableCareers = new (string, int)[]
            {
            ("Apothecary",1),("Engineer",2),("Lawyer",4),("Physician",6),("Scholar",8),
            ("Agitator",10),("Artisan",15),("Beggar",19),("Investigator",21),("Merchant",25),("Rat Catcher",28),
            ("Townsman",31),("Watchman",33),("Advisor",34),("Artist",36),("Envoy",37),("Servant",43),("Spy",44),
            ("Warden",46),("Bailiff",47),("Herbalist",50),("Hunter",52),("Miner",53),("Scout",54),
            ("Villager",57),("Bounty Hunter",58),("Coachman",60),("Entertainer",63),("Messenger",65),
            ("Pedlar",67),("Road Warden",68),("Boatman",69),("Huffer",70),("Riverwarden",71),
            ("Riverwoman",74),("Seaman",75),("Smuggler",79),("Stevedore",82),
            ("Bawd",85),("Charlatan",86),("Fence",87),("Grave Robber",88),("Outlaw",89),
            ("Racketeer",90),("Thief",94),("Guard",96),("Pit Fighter",97),("Soldier",100),
            };

            // These are plain names; the StartingSkills getter turns them into Skill objects
            // through Skill.Lookup.
            string[] StartingSkills = new string[] {
            "Charm","Consume Alcohol","Dodge","Gamble","Haggle",
            "Intuition","Language(Mootish)","Lore(Reikland)","Perception","Sleight of Hand",
            "Stealth(Any)","Trade(Cook)"
            };

            // Four single-name talent groups; none of them holds two names.
            IndirectArray<IndirectArray<string>> StartingTalents = new IndirectArray<IndirectArray<string>> {
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Acute Sense(Taste)" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Night Vision" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Resistance(Chaos)" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Small" } } },
                };

            // RandomTalentCount is 2 here. It is followed by HalflingNames, BaseAge 15,
            // AgeDiceAmount 5, BaseHeight 37 and HeightDiceAmount 1. In the career table a roll of
            // 95 lands on Guard, because Thief ends at 94 and Guard at 96.
            return new Species(Parent, SpeciesName, Description, CharacteristicValue, Movement, Fate, Resilience,
                WoundsStrengthMultiplier, WoundsToughnessMultiplier, WoundsWillpowerMultiplier, ExtraPoints,
                AvailableCareers, StartingSkills, StartingTalents, 2, HalflingNames, 15, 5, 37, 1,
                EyeColor: new (int, string)[]
                {
                    (2,"Light Grey"),(3,"Grey"),(4,"Pale Blue"),(7,"Blue"),(11,"Green"),
                    (14,"Hazel"),(17,"Brown"),(18,"Copper"),(20,"Dark Brown"),
                },
                HairColor: new (int, string)[]
                {
                    (2, "Grey"), (3, "Flaxen"), (4, "Russet"), (7, "Honey"), (11,"Chestnut"),
                    (14,"Ginger"),(17,"Mustard"),(18,"Almond"),(19,"Chocolate"),(20,"Liquorice"),
                });
        }
    }
}
