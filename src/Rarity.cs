/*
 * Defines three rarity levels, numbered in order: Common 0, Scarce 1, Rare 2.
 */
namespace WFRP_Character_Sheet
{
    public enum Rarity
    {
        Common, Scarce, Rare
    }
}
