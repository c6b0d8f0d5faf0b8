/*
 * Builds a full character from one seed by walking every stage of the creation builder in the
 * order its interfaces allow. A species or career name picks that stage instead of the random
 * roll, and xp is added just before Create. Repeated calls such as RandomSkillAllocation are
 * separate stages of the chain, each taking the next step.
 */
namespace WFRP_Character_Sheet.Tests;

/// <summary> Characters made by the one-click chain of the character list (SelectCharacter), seeded. </summary>
static class Characters
{
    public static Character Create(int seed, string species = null, string career = null, int xp = 0)
    {
        var builder = CharacterCreator.CharacterBuilder("uid", seed);
        var speciesDone = species == null ? builder.RandomSpecies() : builder.SelectSpecies(species);
        var careerDone = career == null ? speciesDone.RandomCareer() : speciesDone.Career(career);
        return careerDone.RandomCharacteristics().RandomExtraPointsAllocation().RandomSkillAllocation().RandomSkillAllocation()
            .RandomTalents().RandomRandomTalents().RandomSkillAllocation().RandomTalent().RandomCharacteristics()
            .RandomWealth().RandomName().RandomAge().RandomHeight().RandomHairColor().RandomEyeColor().AddXP(xp).Create();
    }
}
