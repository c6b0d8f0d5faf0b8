/*
 * Defines eight class values, numbered in order from Academics at 0 to Warriors at 7.
 */
namespace WFRP_Character_Sheet
{
    public enum Class
    {
        Academics, Burghers, Courtiers, Peasants, Rangers, Riverfolk, Rogues, Warriors
    }
}
