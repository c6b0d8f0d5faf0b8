/*
 * Maps species names to their factory methods and holds a d100 table for picking a species at
 * random.
 */
using System;

namespace WFRP_Character_Sheet
{ 
    public partial class Species
    {
        /// <summary>
        /// Cumulative upper bounds: 1–90 Human(Reiklander), 91–94 Halfling, 95–98 Dwarf, 99 High
        /// Elf, 100 Wood Elf.
        /// </summary>
        public static readonly (int, string)[] RandomSpeciesTable = new (int,string)[] {
        (90,"Human(Reiklander)"),
        (94,"Halfling"),
        (98,"Dwarf"),
        (99,"High Elf"),
        (100,"Wood Elf"),
        };
        /// <summary>
        /// Creates a species of the given name but doesn't attach it to the character
        /// </summary>
        public static Species Lookup(Character parent, string name)
        {
            // Exact, case-sensitive match on the names; any other name throws ArgumentException.
            return name switch
            {
                "Human(Reiklander)" => HumanReiklander(parent),
                "Halfling" => Halfling(parent),
                "Dwarf" => Dwarf(parent),
                "High Elf" => HighElf(parent),
                "Wood Elf" => WoodElf(parent),

                _ => throw new ArgumentException($"{name} is not a species"),
            };
        }
    }
}
