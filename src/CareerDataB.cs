namespace WFRP_Character_Sheet;

public partial class Career
{
    private static List<Career> CareersB(Character parent)
    {
        return new List<Career>
        {
            // Rangers
        };
    }
}
