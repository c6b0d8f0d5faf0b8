/*
 * The human species
 * Reiklander is the most general one (reiklanders are extremely nondescript, they represent the common person)
 */


namespace WFRP_Character_Sheet
{ 
    public partial class Species//Reiklander Human
    {
        /// <summary>
        /// Builds the Reiklander human. Its SpeciesName, "Human(Reiklander)", is the exact string
        /// Lookup and RandomSpeciesTable use for humans.
        /// </summary>
        public static Species HumanReiklander(Character parent)
        {
            Character Parent = parent;
            string SpeciesName = "Human(Reiklander)";
            string Description = "TODO";

            // Every characteristic is a flat 20, so each StartingValue effect carries 20.
            int[] CharacteristicValue = new int[10] { 20, 20, 20, 20, 20, 20, 20, 20, 20, 20 };
            // Movement 4 becomes Walk 8 and Run 16 in the constructor. Fate 2 and Resilience 1 are
            // the highest Fate and Resilience among the species shown.
            int Movement = 4; int Fate = 2; int Resilience = 1;
            int WoundsStrengthMultiplier = 1, WoundsToughnessMultiplier = 2, WoundsWillpowerMultiplier = 1;

            // Three extra points, the same as halflings.
            int ExtraPoints = 3;

            (string, int)[] AvailableCareers = new (string, int)[]
            {
            ("Apothecary",1),("Engineer",2),("Lawyer",3),("Nun",5),("Physician",6),("Priest",11),("Scholar",13),("Wizard",14),
            ("Agitator",15),("Artisan",17),("Beggar",19),("Investigator",20),("Merchant",21),("Rat Catcher",23),("Townsman",26),("Watchman",27),
            ("Advisor",28),("Artist",29),("Duellist",30),("Envoy",31),("Noble",32),("Servant",35),("Spy",36),("Warden",37),
            ("Bailiff",38),("Hedge Witch",39),("Herbalist",40),("Hunter",42),("Miner",43),("Mystic",44),("Scout",45),("Villager",50),
            ("Bounty Hunter",51),("Coachman",52),("Entertainer",54),("Flagellant",56),("Messenger",57),("Pedlar",58),("Road Warden",59),("Witch Hunter",60),
            ("Boatman",62),("Huffer",63),("Riverwarden",65),("Riverwoman",68),("Seaman",70),("Smuggler",71),("Stevedore",73),("Wrecker",74),
            ("Bawd",76),("Charlatan",77),("Fence",78),("Grave Robber",79),("Outlaw",83),("Racketeer",84),("Thief",87),("Witch",88),
            ("Cavalryman",90),("Guard",92),("Knight",93),("Pit Fighter",94),("Protagonist",95),("Soldier",99),("Warrior Priest",100),
            };

            // Twelve skill names, resolved later by the StartingSkills getter with
            // "Human(Reiklander)" passed along.
            string[] StartingSkills = new string[] {
            "Animal Care","Charm","Cool","Evaluate","Gossip",
            "Haggle","Language(Bretonnian)","Language(Wastelander)","Leadership","Lore(Reikland)",
            "Melee(Basic)","Ranged(Bow)"
            };

            // Only two groups: Doomed alone, then Savvy and Suave together in one group.
            IndirectArray<IndirectArray<string>> StartingTalents = new IndirectArray<IndirectArray<string>> {
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Doomed" } } },
                new IndirectArray<string>[1] { new IndirectArray<string>() { new string[] { "Savvy" }, new string[] { "Suave" } } },
                };



            // The arguments after the talents are RandomTalentCount 3, HumanNames, BaseAge 15,
            // AgeDiceAmount 1, BaseHeight 57 and HeightDiceAmount 2. In the career table 99 gives
            // Soldier and 100 gives Warrior Priest. The eye table's first bound is 3, while the
            // hair table starts at 2.
            return new Species(Parent, SpeciesName, Description, CharacteristicValue, Movement, Fate, Resilience,
                WoundsStrengthMultiplier, WoundsToughnessMultiplier, WoundsWillpowerMultiplier, ExtraPoints,
                AvailableCareers, StartingSkills, StartingTalents, 3, HumanNames, 15, 1, 57, 2,
                EyeColor: new (int, string)[]
                {
                    (3,"Green"),(4,"Pale Blue"),(7,"Blue"),(11,"Pale Grey"),(14,"Grey"),
                    (17,"Brown"),(18,"Hazel"),(19,"Dark Brown"),(20,"Black"),
                },
                HairColor: new (int, string)[]
                {
                    (2, "White Blond"), (3, "Golden Blond"), (4, "Red Blond"), (7, "Golden Brown"),
                    (11,"Light Brown"),(14,"Dark Brown"),(17,"Black"),(18,"Auburn"),(19,"Red"),(20,"Grey"),
                });
        }

        /// <summary>
        /// Two independent draws from 30 first and 30 last names give 900 combinations with no
        /// gender split, for example "Karl Schmidt".
        /// </summary>
        private static string HumanNames(System.Random rnd)
        {
            string[] FirstNameList = new string[]
            {
                "Adhemar","Anders","Artur","Beatrijs","Clementia",
                "Detlev","Erika","Frauke","Frederich","Gerner",
                "Gertaud","Haletha","Heinrich","Helga","Henryk",
                "Irmina","Jehanne","Karl","Kruger","Lorelay",
                "Marieke","Sebastien","Sigfreda","Talther","Talunda",
                "Ulrich","Ulrika","Werther","Willelma","Wilryn"
            };
            string[] LastnameList = new string[]
            {
                "Bauer","Fleischer","Schmidt","Schuster","Lang",
                "Augenlos","Dunn","Laut","Stark","Aukruger",
                "Bach","Carromann","Dietrich","Eigenhof","Franz",
                "Gerber","Harke","Immel","Jutzenbach","Knopf",
                "Leiber","Meierstadt","Naumann","Ohrstenfurter","Pfaffbacher",
                "Reif","Schubert","Talecht","Unterbaum","Zimmermann"
            };
            return FirstNameList[rnd.Next(FirstNameList.Length)] + ' ' + LastnameList[rnd.Next(LastnameList.Length)];
        }
    }
}
