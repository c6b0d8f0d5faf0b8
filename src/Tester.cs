/*
 * Builds a character, applies the Reiklander human species to it, prints the character as indented
 * JSON with fields included, and then reads that JSON back into a new Character.
 */
using WFRP_Character_Sheet;

namespace WFRP_Character_Sheet
{
    public static class Tester
    {
        public static void Test()
        {
            Character character = new Character();
            Species.HumanReiklander(character).AddToCharacter();

            string jsonString = System.Text.Json.JsonSerializer.Serialize(character, new System.Text.Json.JsonSerializerOptions() { IncludeFields = true, WriteIndented = true });
            Console.WriteLine(jsonString);
            // The deserialized Character is discarded, so this line only shows whether the printed
            // JSON can be read back without an exception.
            System.Text.Json.JsonSerializer.Deserialize<Character>(jsonString, new System.Text.Json.JsonSerializerOptions() { IncludeFields = true, WriteIndented = true });
        }
    }
}
