namespace WFRP_Character_Sheet
{
    /// <summary>
    /// A modifier computed from the character when it is applied: "condition $ value if true $ value if false".
    /// Conditions: "CanLearnSkill Name(Spec)", "CareerLevelIs n", "Truth". Values: a number or "GetCharacteristicBonus ShortName".
    /// </summary>
    public class Evaluate
    {
        public string Expression { get; set; }

        public Evaluate() { }

        public Evaluate(string expression)
        {
            Expression = expression;
        }

        /// <summary>
        /// Example: "CareerLevelIs 2 $ GetCharacteristicBonus T $ 0". A false condition reads the
        /// third part. Unknown conditions throw FormatException, and non-numeric values make
        /// int.Parse throw.
        /// </summary>
        public object Calculate(Character character)
        {
            var parts = Expression.Split('$').Select(x => x.Trim()).ToArray();
            var condition = parts[0].Split(' ', 2);
            // For CanLearnSkill, "Melee(Basic)" splits into the name "Melee" and the
            // specialisation "Basic". Without parentheses the specialisation is "".
            bool truth = condition[0] switch
            {
                "Truth" => true,
                "CareerLevelIs" => character?.Career?.CareerLevel == int.Parse(condition[1]),
                "CanLearnSkill" => character?.Career != null && character.Career.SkillIsAvailable(condition[1].Split('(')[0], condition[1].Contains('(') ? condition[1].Split('(')[1].TrimEnd(')') : ""),
                _ => throw new FormatException("Unknown condition: " + condition[0])
            };
            var value = (truth ? parts[1] : parts[2]).Split(' ');
            return value[0] == "GetCharacteristicBonus" ? character.GetCharacteristicBonus(value[1]) : int.Parse(value[0]);
        }
    }
}
