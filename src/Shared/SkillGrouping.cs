namespace WFRP_Character_Sheet;

/// <summary>
/// Basic skills of one name and value, shown together on the Skills card.
/// </summary>
public class SkillGrouping
{
    public List<Skill> ChildSkills { get; } = new List<Skill>();

    public SkillGrouping(Skill skill)
    {
        ChildSkills.Add(skill);
    }

    public string HeaderName => ChildSkills[0].Name;

    public int TotalValue => ChildSkills[0].CurrentValue;

    public override string ToString()
    {
        return ChildSkills.Count == 1 ? ChildSkills[0].ToString() : HeaderName;
    }
}
