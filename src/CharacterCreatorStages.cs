/*
 * Describes the character-creation wizard as a chain of interfaces, one per step. Methods that
 * hand data back through out parameters return their own stage, so a caller can look before
 * choosing. Methods that make the choice return the next stage's interface. Nearly every step
 * offers both a player-made choice and a random one, so manual and rolled steps can be mixed
 * freely on the way to a finished Character.
 */
namespace WFRP_Character_Sheet
{
    // The stages of CharacterCreator, in order: each method returns the stage that follows.

    public interface ISelectSpeciesStage
    {
        /// <summary>
        /// Returns this same stage, so the species table can be read before any species is picked.
        /// </summary>
        ISelectSpeciesStage SpeciesTable(out (int, string)[] speciesTable);
        /// <summary>
        /// Rolls a species, reports its name and moves on; the parameterless overload below also
        /// moves on, but without reporting the name.
        /// </summary>
        ISelectCareerStage RandomSpecies(out string RolledSpecies);
        ISelectCareerStage RandomSpecies();
        ISelectCareerStage SelectSpecies(string speciesName);
    }

    public interface ISelectCareerStage
    {
        ISelectCareerStage GetCareerTable(out (Career, int)[] table);
        /// <summary>
        /// The out overload stays on this stage and yields an array of rolled names, so a caller
        /// can roll and still pick by name; the SelectCareer page preselects the first one. The
        /// parameterless RandomCareer moves straight on.
        /// </summary>
        ISelectCareerStage RandomCareer(out string[] rolledCareer);
        ISelectCharacteristicsStage Career(string CareerName);
        ISelectCharacteristicsStage RandomCareer();
    }

    public interface ISelectCharacteristicsStage
    {
        ISelectCharacteristicsStage BaseCharacteristics(out Characteristic[] baseCharacteristics);
        /// <summary>
        /// The out overload only yields rolls and stays here; the overload taking int[] consumes an
        /// arrangement and moves on, which is how the SelectCharacteristics page submits its
        /// reordered copy.
        /// </summary>
        ISelectCharacteristicsStage RolledCharacteristics(out int[] Rolls);
        ISelectExtraPointsStage RolledCharacteristics(int[] Rolls);
        ISelectExtraPointsStage RandomCharacteristics();
    }

    public interface ISelectExtraPointsStage
    {
        ISelectExtraPointsStage FateAndResilience(out int Fate, out int Resilience);
        ISelectExtraPointsStage ExtraPoints(out int AvailableExtraPoints);
        /// <summary>
        /// ExtraPointsAllocate takes only an extra fate count; FateAndResilience and ExtraPoints
        /// above only read values.
        /// </summary>
        ISelectSpeciesSkillsStageOne ExtraPointsAllocate(int ExtraFate);
        ISelectSpeciesSkillsStageOne RandomExtraPointsAllocation();
    }

    public interface ISelectSpeciesSkillsStageOne
    {
        ISelectSpeciesSkillsStageOne AvailableSkills(out Skill[] AvailableSkill);
        ISelectSpeciesSkillsStageTwo SelectSkills(string[] Skills);
        ISelectSpeciesSkillsStageTwo RandomSkillAllocation();
    }

    /// <summary>
    /// Has the same members as stage one but leads on to talents: species skills are chosen in two
    /// passes, and the SelectSpeciesSkills page runs both passes on one screen.
    /// </summary>
    public interface ISelectSpeciesSkillsStageTwo
    {
        ISelectSpeciesSkillsStageTwo AvailableSkills(out Skill[] AvailableSkill);
        ISelectSpeciesTalentsStage SelectSkills(string[] Skills);
        ISelectSpeciesTalentsStage RandomSkillAllocation();
    }

    public interface ISelectSpeciesTalentsStage
    {
        /// <summary>
        /// Talents come in groups, one inner array per group; the SelectSpeciesTalents page submits
        /// one name per group.
        /// </summary>
        ISelectSpeciesTalentsStage AvailableTalents(out Talent[][] AvailableTalents);
        ISelectRandomTalentsStage SelectTalents(string[] Talents);
        ISelectRandomTalentsStage RandomTalents();
    }

    public interface ISelectRandomTalentsStage
    {
        ISelectRandomTalentsStage AvailableTalents(out Talent[][] RandomTalents);
        ISelectSkillAllocationStage Choose(bool[][] choices);
        ISelectSkillAllocationStage RandomRandomTalents();
    }

    public interface ISelectSkillAllocationStage
    {
        ISelectSkillAllocationStage AvailableSkills(out string[][] AvailableSkills);
        ISelectTalentStage AllocateSkills((string Name, int Value)[] SkillsAllocation);
        ISelectTalentStage RandomSkillAllocation();
    }

    public interface ISelectTalentStage
    {
        ISelectTalentStage AvailableTalents(out string[] Talent);
        ISelectCharacteristicsAllocationStage SelectTalent(string Tal);
        ISelectCharacteristicsAllocationStage RandomTalent();
    }

    public interface ISelectCharacteristicsAllocationStage
    {
        ISelectCharacteristicsAllocationStage AvailableCharacteristic(out string[] cha);
        ISelectStartingWealthStage SelectCharacteristics((string, int)[] choices);
        ISelectStartingWealthStage RandomCharacteristics();
    }

    public interface ISelectStartingWealthStage
    {
        /// <summary>
        /// There is no manual option here: RandomWealth is the only way forward.
        /// </summary>
        ISelectNameStage RandomWealth();
    }

    public interface ISelectNameStage
    {
        ISelectAgeStage RandomName();
        ISelectNameStage GetRandomName(out string RandomName);
        ISelectAgeStage SetName(string Name);
        /// <summary>
        /// Taking this exit skips the one-at-a-time age, height, hair and eye stages below and goes
        /// to ISelectCosmeticStage, which leaves by GoToFinal.
        /// </summary>
        ISelectCosmeticStage EnterCosmeticSimultainusly();
    }

    public interface ISelectAgeStage
    {
        ISelectHeightStage RandomAge();
    }

    public interface ISelectHeightStage
    {
        ISelectHairColorStage RandomHeight();
    }

    public interface ISelectHairColorStage
    {
        ISelectEyeColorStage RandomHairColor();
    }

    public interface ISelectEyeColorStage
    {
        IFinalStage RandomEyeColor();
    }

    /// <summary> All the cosmetic choices on one screen, then the final stage. </summary>
    public interface ISelectCosmeticStage : ISelectNameStage, ISelectAgeStage, ISelectHeightStage, ISelectHairColorStage, ISelectEyeColorStage
    {
        IFinalStage GoToFinal();
    }

    public interface IFinalStage
    {
        /// <summary>
        /// Returns the same stage, so several XP grants can be chained before Create.
        /// </summary>
        IFinalStage AddXP(int XP);
        Character Create();
    }
}
