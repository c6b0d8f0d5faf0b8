/*
 * Renders single cards of the character sheet with bUnit for a seeded Human Apothecary with 1000
 * XP, each card with a fresh HoverContainer. The tests check that equipping from the trappings
 * card shows up in the weapons card and the armour window after those are rendered again, and that
 * characteristic advances obey career and XP. They also pin the advance cost table and check that
 * header inputs and name capitals work. SheetPageTests renders the whole sheet from JSON returned
 * by the firebaseGetCharacter setup and checks its card headings.
 */
using Bunit;
using WFRP_Character_Sheet.Pages.CharacterView;
using Xunit;

namespace WFRP_Character_Sheet.Tests;

public class SheetCardsTests
{
    static Character NewApothecary() => Characters.Create(1, "Human(Reiklander)", "Apothecary", 1000);

    static IRenderedComponent<Trappings> TrappingsCard(BunitContext ctx, Character c) =>
        ctx.Render<Trappings>(p => p.Add(x => x.character, c).Add(x => x.hc, new HoverContainer()));

    [Fact]
    public void EquipButtonPutsAWeaponInTheWeaponsCard()
    {
        var c = NewApothecary();
        Trapping.Lookup(c, "Dagger").ForceAddToCharacter();
        using var ctx = new BunitContext();
        var weapons = ctx.Render<Weapons>(p => p.Add(x => x.character, c).Add(x => x.hc, new HoverContainer()));
        // Skip(1) drops the header row, so an unequipped dagger leaves the card with no rows.
        Assert.Empty(weapons.FindAll("tr").Skip(1));

        // The dagger is the only trapping, so the first checkbox equips it; the weapons card is
        // rendered again so its markup shows the change.
        TrappingsCard(ctx, c).Find("input[type=checkbox]").Click();
        weapons.Render();

        var cells = weapons.FindAll("tr")[1].QuerySelectorAll("td").Select(x => x.TextContent).ToArray();
        // The damage cell is the S bonus plus 2: an S bonus of 3 reads '5'.
        Assert.Equal(new[] { "Dagger", "Basic", "Very Short", (c.GetCharacteristicBonus("S") + 2).ToString(), "" }, cells);
    }

    [Fact]
    public void EquipButtonPutsArmourPointsInTheArmorWindow()
    {
        var c = NewApothecary();
        Trapping.Lookup(c, "Leather Jerkin").ForceAddToCharacter();
        using var ctx = new BunitContext();
        var window = ctx.Render<ArmorWindow>(p => p.Add(x => x.character, c).Add(x => x.hc, new HoverContainer()));
        var trappings = TrappingsCard(ctx, c);

        trappings.Find("input[type=checkbox]").Click();
        window.Render();
        // The value sits in the div after the 'Body' label: 1 with the jerkin on, 0 once it is
        // taken off again.
        Assert.Equal("1", window.FindAll("div").First(x => x.TextContent == "Body").NextElementSibling.TextContent);
        Assert.Contains("Leather Jerkin", window.Markup);

        trappings.Find("input[type=checkbox]").Click();
        window.Render();
        Assert.Equal("0", window.FindAll("div").First(x => x.TextContent == "Body").NextElementSibling.TextContent);
    }

    [Fact]
    public void AdvancingAHighlightedCharacteristicSpendsXpAndRaisesIt()
    {
        var c = NewApothecary();
        var hc = new HoverContainer();
        using var ctx = new BunitContext();
        var cut = ctx.Render<Characteristics>(p => p.Add(x => x.character, c).Add(x => x.hc, hc));

        // Clicks the first characteristic whose style uses var(--fill), and that click puts its
        // Characteristic into hc.Element.
        cut.FindAll("div[title]").First(x => x.GetAttribute("style").Contains("var(--fill)")).Click();
        var ch = Assert.IsType<Characteristic>(hc.Element);
        int xp = c.XpCurrent, cost = ch.CostToAdvance, value = ch.CurrentValue;
        ch.Advance();
        cut.Render();

        Assert.Equal(xp - cost, c.XpCurrent);
        // The fourth child of the characteristic's div shows the current value.
        Assert.Equal((value + 1).ToString(), cut.Find($"div[title='{ch.LongName}']").Children[3].TextContent);
    }

    [Fact]
    public void CharacteristicCanAdvanceOnlyInCareerWithEnoughXp()
    {
        var c = NewApothecary();
        // WS lies outside the Apothecary career and cannot advance; T can.
        Assert.False(c.GetCharacteristic("WS").CanAdvance);
        var t = c.GetCharacteristic("T");
        Assert.True(t.CanAdvance);
        c.XpCurrent = t.CostToAdvance - 1;
        Assert.False(t.CanAdvance);
        // With one XP too few, Advance must change nothing, so XP stays at cost - 1.
        t.Advance();
        Assert.Equal(t.CostToAdvance - 1, c.XpCurrent);
    }

    [Fact]
    public void CharacteristicAdvanceCostStepsEveryFiveAdvances()
    {
        var ch = new Character("uid").GetCharacteristic("WS");
        var costs = new List<int>();
        for (int i = 0; i < 15; i++)
        {
            costs.Add(ch.CostToAdvance);
            for (int j = 0; j < 5; j++) ch.ForceAdvance();
        }
        // Cost is read before each block of five advances, so the list gives the cost at 0, 5, 10
        // up to 70 advances: 25 for the first five, 30 from 5 to 9, up to 520 from 70.
        Assert.Equal(new[] { 25, 30, 40, 50, 70, 90, 120, 150, 190, 230, 280, 330, 390, 450, 520 }, costs);
    }

    [Fact]
    public void HeaderInputsEditFateFortuneResilienceResolve()
    {
        var c = NewApothecary();
        using var ctx = new BunitContext();
        var cut = ctx.Render<Header>(p => p.Add(x => x.character, c).Add(x => x.hc, new HoverContainer()));
        // Header inputs run Fate, Fortune, Resilience, Resolve: index 0 gets 4, 2 gets 3, 1 gets 2
        // and 3 gets 1, giving (4, 2, 3, 1).
        foreach (var (i, v) in new[] { (0, 4), (2, 3), (1, 2), (3, 1) })
            cut.FindAll("input")[i].Change(v);
        Assert.Equal((4, 2, 3, 1), (c.Fate, c.Fortune, c.Resilience, c.Resolve));
    }

    [Fact]
    public void HeaderNameCapitalsShowMarkupAsTextAndKeepDoubleSpaces() =>
        Assert.Equal("<span class=\"caps\">&lt;</span>b&gt;  <span class=\"caps\">A</span>nna", new Header().nameCapit("<b>  Anna").Value);

    [Fact]
    public void SkillsCardKeepsAGroupWhenALaterBasicSkillOfItsNameIsHigher()
    {
        var c = NewApothecary();
        var arts = c.Skills.Where(s => s.Name == "Art").ToList();
        // All Art skills go to 0 and only the last gets 5; the card must still show one 'Art'
        // group row and that last skill's row once each.
        arts.ForEach(s => s.Advancements.Value = 0);
        arts.Last().Advancements.Value = 5;
        using var ctx = new BunitContext();
        var rows = ctx.Render<Skills>(p => p.Add(x => x.character, c).Add(x => x.hc, new HoverContainer()))
            .FindAll("div[style*='flex-grow:1']").Select(d => d.TextContent.Trim()).ToList();
        Assert.Single(rows, "Art");
        Assert.Single(rows, arts.Last().ToString());
    }
}

public class SheetPageTests : BunitContext
{
    [Fact]
    public void TheSheetLoadsTheStoredCharacterAndShowsEveryCard()
    {
        var c = Characters.Create(85, "Human(Reiklander)");
        // The arcane and Invoke talents are taken before serializing, so the loaded character
        // carries them.
        Talent.Lookup(c, "Arcane Magic(Azyr)")[0].ForceAddToCharacter();
        Talent.Lookup(c, "Invoke(Sigmar)")[0].ForceAddToCharacter();
        c.AddXP(3000);
        JSInterop.SetupVoid("firebaseSetDotNetHelper", _ => true).SetVoidResult();
        JSInterop.Setup<string>("firebaseGetCharacter", "cid").SetResult(Newtonsoft.Json.JsonConvert.SerializeObject(c));

        var page = Render<Pages.CharacterView.Index>(p => p.Add(x => x.uid, "uid").Add(x => x.CharacterId, "cid"));

        // The character loads asynchronously, so the test retries until the full name appears in
        // the markup.
        page.WaitForAssertion(() => Assert.Contains(c.FullName, page.Markup));
        // Headings are listed in page order, with blank h3 elements ignored.
        Assert.Equal(new[] { "Weapons", "Armour", "Skills", "Trappings", "Armour Points", "Talents", "Spells", "Prayers" },
            page.FindAll("h3").Select(x => x.TextContent.Trim()).Where(x => x != "").ToArray());
        Assert.Contains(page.FindAll("th, b"), x => x.TextContent == "WS");
    }
}
