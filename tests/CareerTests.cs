/*
 * Checks the career data and how careers reach a character. Every career that any species can roll
 * must resolve through Career.Lookup into four levels of the expected shape. A seeded random
 * character of each species must hold its career's first-level trappings. A last test checks that
 * an ExtraTalents effect's text becomes talent names. The career list is read by reflection from
 * each species' private _AvailableCareers array, so these tests depend on that field's name and
 * its (string, int)[] type.
 */
using System.Reflection;
using WFRP_Character_Sheet;
using Xunit;

namespace WFRP_Character_Sheet.Tests;

public class CareerTests
{
    /// <summary>
    /// Every characteristic named in a career's scheme must be one of these ten abbreviations.
    /// </summary>
    static readonly string[] ShortNames = { "WS", "BS", "S", "T", "I", "Ag", "Dex", "Int", "WP", "Fel" };

    /// <summary>
    /// Looks up each RandomSpeciesTable row's species (Item2) with no character, reads its private
    /// careers array by reflection and keeps each career name once; if the field is renamed or
    /// retyped, the reflection call or the cast throws.
    /// </summary>
    static IEnumerable<string> CareerNames => Species.RandomSpeciesTable
        .SelectMany(s => ((string, int)[])typeof(Species).GetField("_AvailableCareers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Species.Lookup(null, s.Item2)))
        .Select(c => c.Item1).Distinct();

    [Fact]
    public void EveryCareerOfEverySpeciesResolvesAtAllFourLevels()
    {
        // Pins the distinct career count, so adding or removing a career in any species table
        // means changing 64.
        Assert.Equal(64, CareerNames.Count());
        foreach (var name in CareerNames)
            CheckCareer(name);
    }

    static void CheckCareer(string name)
    {
        var career = Career.Lookup(null, name);

        Assert.Equal(name, career.MainName);
        Assert.Equal(4, career.Names.Length);
        Assert.Equal(4, career.Statuses.Length);
        // The first level names three characteristics and each of the three later levels exactly
        // one.
        Assert.Equal(new[] { 3, 1, 1, 1 }, career.CharacteristicScheme.Select(l => l.Count));
        Assert.All(career.CharacteristicScheme.SelectMany(l => l), c => Assert.Contains(c, ShortNames));
        Assert.Equal(4, career.Skills.Count);
        Assert.Equal(4, career.Talents.Count);
        Assert.Equal(4, career.Trappings.Count);
        Assert.All(career.Trappings.SelectMany(l => l), Assert.NotNull);
        // Skills nest as levels of groups of skills; flattening both layers and comparing ToString
        // text requires the main skill to appear at some level.
        Assert.Contains(career.MainSkillName, career.Skills.SelectMany(l => l.SelectMany(g => g)).Select(s => s.ToString()));
    }

    [Fact]
    public void RandomCharacterOfEachSpeciesHoldsItsCareersFirstLevelTrappings()
    {
        foreach (var (_, species) in Species.RandomSpeciesTable)
            CheckRandomCharacter(species);
    }

    static void CheckRandomCharacter(string species)
    {
        // seed 85 rolls, for each species, a career whose level-1 trappings are not empty
        var c = Characters.Create(85, species, xp: 3000);

        Assert.Equal(species, c.Species.SpeciesName);
        Assert.All(c.Career.Trappings[0], t => Assert.Contains(t.Name, c.Trappings.Select(x => x.Name)));
    }

    [Fact]
    public void ExtraTalentsWrittenByTheFlagellantEffectSkipTheTrailingBlankLine()
    {
        var c = new Character("uid");
        var career = Career.Lookup(c, "Wizard");
        c.AddEffectRange(new Effects { new Effect(false, false, "ExtraTalents", "Frenzy\n", "Flagellant") });
        Assert.Equal(new[] { "Frenzy" }, career.AvailableExtraTalents.Select(t => t.Name));
    }
}
