namespace WFRP_Character_Sheet
{
    public static class Dice
    {
        /// <summary> The sum of amount rolls of a d10. </summary>
        public static int RollD10(int amount, Random rnd)
        {
            int sum = 0;
            // Next's upper bound is exclusive, so each roll is 1 to 10. An amount of 0 or less
            // gives 0.
            for (int i = 0; i < amount; i++)
                sum += rnd.Next(1, 11);
            return sum;
        }
    }
}
