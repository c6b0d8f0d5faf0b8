/*
 * Renders PreviewComponent with bUnit for a seeded character with 3000 XP and presses its buttons.
 * The tests check that advancing, learning, buying, memorizing, manifesting and editing notes
 * change the character, its XP or its money by the expected amounts. Show gives the element both
 * to a HoverContainer and to the component. List previews are opened through Open, which clicks a
 * row and then renders again with whatever element the container now holds. Press matches a button
 * by its exact label, so renaming a label breaks these tests.
 */
using Bunit;
using WFRP_Character_Sheet.Shared.Previews;
using Xunit;

namespace WFRP_Character_Sheet.Tests;

public class PreviewTests : BunitContext
{
    /// <summary>
    /// Shared by Show and Open: clicking a row puts the item into this container, and Open reads it
    /// back.
    /// </summary>
    readonly HoverContainer hc = new();

    /// <summary>
    /// Loose mode makes JS calls from the previews that have no setup return defaults instead of
    /// throwing.
    /// </summary>
    public PreviewTests() => JSInterop.Mode = JSRuntimeMode.Loose;

    static Character NewCharacter() => Characters.Create(7, xp: 3000);

    IRenderedComponent<PreviewComponent> Show(Character c, object element)
    {
        // The hover is shown before rendering, so the container already holds the element when the
        // component first draws.
        hc.ShowHover(element);
        return Render<PreviewComponent>(p => p.Add(x => x.element, element).Add(x => x.character, c)
            .Add(x => x.hc, hc).Add(x => x.stateHasChanged, () => { }));
    }

    /// <summary> Clicks the row named <paramref name="name"/> of a list and shows what it pushed. </summary>
    void Open(IRenderedComponent<PreviewComponent> cut, string name)
    {
        // Last takes the innermost of the matching divs, whose parent is the clickable row; if no
        // div matches, Last throws.
        cut.FindAll("div").Last(d => d.TextContent.Trim() == name).ParentElement!.Click();
        // Rendering again with hc.Element shows the clicked item's own preview, for example a
        // skill with its Learn button.
        cut.Render(p => p.Add(x => x.element, hc.Element));
    }

    static void Press(IRenderedComponent<PreviewComponent> cut, string label) =>
        cut.FindAll("button").Single(b => b.TextContent == label).Click();

    [Fact]
    public void AdvancingASkillFromItsPreviewSpendsXpAndRaisesIt()
    {
        var c = NewCharacter();
        var sk = c.Skills.First(s => s.CanAdvance);
        var (xp, cost, value) = (c.XpCurrent, sk.CostToAdvance, sk.CurrentValue);

        // XP must fall by exactly the cost read before the click: 3000 XP and a cost of 10 leave
        // 2990.
        Press(Show(c, sk), "Advance");

        Assert.Equal(xp - cost, c.XpCurrent);
        Assert.Equal(value + 1, sk.CurrentValue);
    }

    [Fact]
    public void ASkillAdvancesOnlyInTheCareerAndWithEnoughXp()
    {
        var c = NewCharacter();
        // A skill outside the current career cannot advance, even with 3000 XP.
        Assert.False(c.Skills.First(s => !c.Career.SkillIsAvailable(s.Name, s.Specialisation)).CanAdvance);
        var sk = c.Skills.First(s => c.Career.SkillIsAvailable(s.Name, s.Specialisation));
        Assert.True(sk.CanAdvance);
        // Spending all but cost - 1 leaves one XP too few: with 3000 XP and cost 10, 2991 is spent
        // and 9 remain.
        c.SpendXP(c.XpCurrent - sk.CostToAdvance + 1);
        Assert.False(sk.CanAdvance);
    }

    [Fact]
    public void LearningASkillFromTheAddSkillsListSpendsXp()
    {
        var c = NewCharacter();
        // Switches without payment to a career other than the current one (Guard if already
        // Soldier), so its unlearned skills become the list to learn from.
        Career.Lookup(c, c.Career.MainName == "Soldier" ? "Guard" : "Soldier").ForceAddToCharacter();
        var sk = c.Career.UnlearnedAvailableSkills.First(s => s.CanAddToCharacter);
        var (xp, cost) = (c.XpCurrent, sk.CostToAddToCharacter);

        var cut = Show(c, new PreviewAddSkillsDummy());
        Open(cut, sk.ToString());
        Press(cut, "Learn");

        Assert.True(c.HasSkill(sk.Name, sk.Specialisation));
        Assert.Equal(xp - cost, c.XpCurrent);
    }

    [Fact]
    public void TakingANewCareerFromItsPreviewCostsXp()
    {
        var c = NewCharacter();
        var career = Career.Lookup(c, c.Career.MainName == "Soldier" ? "Guard" : "Soldier");
        var (xp, cost) = (c.XpCurrent, career.CostToAddToCharacter);

        Show(c, career).Find(".addToCharacter-button").Click();

        Assert.Equal(career.MainName, c.Career.MainName);
        Assert.Equal(xp - cost, c.XpCurrent);
    }

    [Fact]
    public void AFinishedCareerLevelAdvancesFromItsPreview()
    {
        var c = NewCharacter();
        var career = c.Career;
        // Sets up a finished level: five advances in each career characteristic and in eight
        // career skills, plus a career talent already held.
        career.AvailableCharacteristic.ForEach(s => c.GetCharacteristic(s).Advancements.Value = 5);
        foreach (var sk in career.AvailableSkills.Take(8))
        {
            // A skill must be on the character before its Advancements can be set through
            // c.Skills.
            if (!c.HasSkill(sk.Name, sk.Specialisation)) sk.ForceAddToCharacter();
            c.Skills.First(x => x.Name == sk.Name && x.Specialisation == sk.Specialisation).Advancements.Value = 5;
        }
        // The level setup relies on the seeded character already holding one of the career's
        // talents; this checks it.
        Assert.Contains(c.Talents, t => career.TalentIsAvailable(t.Name));
        var xp = c.XpCurrent;

        Show(c, career).Find(".advance-button").Click();

        // Advancing a level costs 100 XP here and moves CurrentName to the second level's name.
        Assert.Equal(xp - 100, c.XpCurrent);
        Assert.Equal(career.Names[1], c.Career.CurrentName);
    }

    [Fact]
    public void LearningATalentFromTheAddTalentsList()
    {
        var c = NewCharacter();
        var tl = c.Career.UnlearnedAvailableTalents.First(t => t.CanAddToCharacter);
        var (xp, cost) = (c.XpCurrent, tl.CostToAddToCharacter);

        var cut = Show(c, new PreviewAddTalentsDummy());
        Open(cut, tl.Name);
        Press(cut, "Learn");

        Assert.True(c.HasTalent(tl.Name));
        Assert.Equal(xp - cost, c.XpCurrent);
    }

    [Fact]
    public void BuyingFromTheShopLowersMoney()
    {
        var c = NewCharacter();
        var trap = Trapping.GetAllMiscLocal(c).First(t => t.CopperCost > 0 && t.CanAddToCharacter);
        var money = c.Money;

        var cut = Show(c, new PreviewShopDummy());
        Open(cut, trap.Name);
        Press(cut, "Buy");

        // Money and CopperCost share one unit, so the purchase lowers Money by exactly the price.
        Assert.Equal(money - trap.CopperCost, c.Money);
        Assert.Contains(c.Trappings, t => t.Name == trap.Name);
    }

    [Fact]
    public void MemorizingASpellFromTheMemorizeableList()
    {
        var c = NewCharacter();
        Talent.Lookup(c, "Arcane Magic(Hysh)")[0].ForceAddToCharacter();
        // First needs the Hysh talent just taken to make at least one spell memorizable.
        var sp = c.AvailableMemorizeableSpells.First();
        var (xp, cost) = (c.XpCurrent, sp.CostToAddToCharacter);

        var cut = Show(c, new PreviewMemorizeableSpellsDummy());
        Open(cut, sp.ToString());
        Press(cut, "Memorize");

        Assert.Contains(c.MemorizedSpells, s => s.Name == sp.Name && s.Lore == sp.Lore);
        Assert.Equal(xp - cost, c.XpCurrent);
    }

    [Fact]
    public void AChaosSpellIsFreeAndEachTakesATakingOfItsChaosMagicTalent()
    {
        var c = NewCharacter();
        Talent.Lookup(c, "Chaos Magic(Tzeentch)")[0].ForceAddToCharacter();
        var xp = c.XpCurrent;

        var cut = Show(c, new PreviewMemorizeableSpellsDummy());
        Open(cut, "Bolt of Change(Tzeentch)");
        Press(cut, "Memorize");

        Assert.Equal(xp, c.XpCurrent);
        Assert.Single(Spell.Lookup(c, c.MemorizedSpells.Single().ToString()));
        // No XP is spent, the spell's text resolves to exactly one spell, and no further Tzeentch
        // spell can be added, because each needs its own taking of the talent and it was taken
        // once.
        Assert.False(c.AvailableMemorizeableSpells.First(s => s.Lore == SpellLore.Tzeentch).CanAddToCharacter);
    }

    [Fact]
    public void EveryMiracleOfAGodCanBeManifested()
    {
        var c = NewCharacter();
        Talent.Lookup(c, "Invoke(Myrmidia)")[0].ForceAddToCharacter();
        // The loop ends only because each manifest removes that prayer from the available list.
        while (c.AvailableManifestablePrayers.Count > 0)
            c.AvailableManifestablePrayers[0].ForceAddToCharacter();
        // Myrmidia's miracles are counted by distinct names and must number six.
        Assert.Equal(6, c.ManifestedPrayers.Select(p => p.Name).Distinct().Count());
    }

    [Fact]
    public void ManifestingAPrayerFromTheManifestableList()
    {
        var c = NewCharacter();
        Talent.Lookup(c, "Invoke(Sigmar)")[0].ForceAddToCharacter();
        // The first prayer is taken free, so the one bought next is a second prayer, which costs
        // 100 XP here.
        c.AvailableManifestablePrayers.First().ForceAddToCharacter();
        var pr = c.AvailableManifestablePrayers.First();
        var xp = c.XpCurrent;

        var cut = Show(c, new PreviewManifestablePrayersDummy());
        Open(cut, pr.Name);
        cut.Find(".addToCharacter-button").Click();

        Assert.Contains(c.ManifestedPrayers, p => p.Name == pr.Name);
        Assert.Equal(xp - 100, c.XpCurrent);
    }

    [Fact]
    public void TheWizardsCareersPreviewWithoutAdvanceOrTake()
    {
        // A career from the creation table and a fresh Lookup with a null character must both show
        // the title but neither the advance nor the take button.
        CharacterCreator.CharacterBuilder("uid", 7).RandomSpecies().GetCareerTable(out var table);
        var career = table[0].Item1;

        foreach (var shown in new[] { career, Career.Lookup(null!, career.MainName) })
        {
            var cut = Show(null!, shown);
            Assert.Equal(career.CurrentName, cut.Find("h1").TextContent);
            Assert.Empty(cut.FindAll(".advance-button, .addToCharacter-button"));
        }
    }

    [Fact]
    public void TheNotesPreviewEditsTheCharacter()
    {
        var c = NewCharacter();
        var cut = Show(c, new PreviewNotesDummy());

        // The first input is the name; the last textarea holds the notes.
        cut.Find("input").Change("Greta");
        cut.FindAll("textarea").Last().Change("Owes Hans 3s");

        Assert.Equal("Greta", c.Name);
        Assert.Equal("Owes Hans 3s", c.Notes);
    }

    [Fact]
    public void TheSpeciesPreviewShowsEachCareersRollRange()
    {
        // Each row is reduced to its first word (the roll range) and its last line (the career
        // name), e.g. '4-5 Nun'.
        var rows = Show(null!, Species.Lookup(null, "Human(Reiklander)")).FindAll("tr").Select(r => r.TextContent.Split().First() + " " + r.TextContent.Trim().Split('\n').Last().Trim()).ToList();
        Assert.Contains("1-1 Apothecary", rows);
        Assert.Contains("4-5 Nun", rows);
    }
}
