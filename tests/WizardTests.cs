/*
 * Tests the character creation page and the builder behind it. The first test clicks through every
 * stage of the rendered page, answers the firebase push with an id, and checks that the page opens
 * the new character's sheet and that the pushed JSON holds the name and XP. The others drive
 * CharacterCreator's builder stages directly with fixed seeds and read the created character. They
 * check the XP awards for rolled or chosen careers and characteristics, the 3 then 5 advances of
 * species skills, and talent choices.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Wizard = WFRP_Character_Sheet.Pages.CharacterCreation.Index;
using Xunit;

namespace WFRP_Character_Sheet.Tests;

public class WizardTests : BunitContext
{
    /// <summary>
    /// Any stage that implements IFinalStage can finish early; Xp creates the character at that
    /// point and reads its XP.
    /// </summary>
    static int Xp(object stage) => ((IFinalStage)stage).Create().XpCurrent;

    static ISelectCareerStage Human(int seed) => CharacterCreator.CharacterBuilder("u", seed).SelectSpecies("Human(Reiklander)");

    [Fact]
    public void WizardWalksEveryStepSavesTheCharacterAndOpensItsSheet()
    {
        JSInterop.SetupVoid("firebaseSetDotNetHelper", _ => true);
        JSInterop.Setup<string>("firebasePushNewCharacter", _ => true).SetResult("new-id");
        var cut = Render<Wizard>(ps => ps.Add(p => p.uid, "u1"));
        void Click(string text) => cut.FindAll("button").First(b => b.TextContent.Trim() == text).Click();

        cut.Find("select").Change("Human(Reiklander)");
        Click("Confirm");
        Click("Random");
        Click("Confirm");
        Click("Roll");
        // After Roll, clicking the first cell and then one holding a different value swaps those
        // two rolls; this needs two different rolls.
        var rolls = cut.FindAll("td[style*=pointer]").Select(x => x.TextContent).ToList();
        int other = rolls.FindIndex(x => x != rolls[0]);
        cut.FindAll("td[style*=pointer]")[0].Click();
        cut.FindAll("td[style*=pointer]")[other].Click();
        Click("Confirm");
        // The extra points stage takes 5 in its first input.
        cut.FindAll("input")[0].Change("5");
        Click("Confirm");
        // Each of the two species skill stages gets three ticked skills.
        for (int stage = 0; stage < 2; stage++)
        {
            for (int i = 0; i < 3; i++)
                cut.FindAll("input[type=checkbox]:not([checked])")[0].Change(true);
            Click("Confirm");
        }
        cut.Find("input[type=radio]").Change(true);
        Click("Confirm");
        // Ticks enabled boxes one at a time, querying again on each pass because every change
        // renders the list again.
        while (cut.FindAll("input[type=checkbox]:not([checked]):not([disabled])").Count > 0)
            cut.FindAll("input[type=checkbox]:not([checked]):not([disabled])")[0].Change(true);
        Click("Confirm");
        // Sets four career skill inputs that are still 0 to 10 each.
        for (int i = 0; i < 4; i++)
            cut.FindAll("input[type=number]").First(x => x.GetAttribute("value") == "0").Change("10");
        // Opening a hover from the list must leave the four values of 10 in place.
        cut.FindAll("li span")[0].Click();
        Assert.Single(cut.FindAll("#newHover.hovering"));
        Assert.Equal(4, cut.FindAll("input[type=number]").Count(x => x.GetAttribute("value") == "10"));
        Click("Confirm");
        cut.Find("input[type=radio]").Change(true);
        Click("Confirm");
        cut.FindAll("input[type=number]")[0].Change("5");
        Click("Confirm");
        cut.Find("input[type=text]").Change("Hans");
        Click("Finish");

        var nav = Services.GetRequiredService<NavigationManager>();
        cut.WaitForAssertion(() => Assert.EndsWith("/Character/new-id", nav.Uri));
        var saved = JsonConvert.DeserializeObject<Character>((string)JSInterop.Invocations["firebasePushNewCharacter"].Single().Arguments[0]);
        saved.PropagateMyself();
        Assert.Equal("Hans", saved.Name);
        // 75 XP matches the random career (50) plus rearranged characteristics (25), the awards
        // the tests below pin.
        Assert.Equal(75, saved.XpCurrent);
    }

    [Fact]
    public void RolledCareerGivesFiftyXpAloneAndTwentyFiveAsOneOfThree()
    {
        // Keeping the single rolled career gives 50 XP; rolling again offers three distinct
        // careers, and choosing one gives 25.
        var single = Human(1).RandomCareer(out var one);
        Assert.Single(one);
        Assert.Equal(50, Xp(single.Career(one[0])));
        var triple = Human(1).RandomCareer(out _).RandomCareer(out var three);
        Assert.Equal(3, three.Distinct().Count());
        Assert.Equal(25, Xp(triple.Career(three[0])));
    }

    [Fact]
    public void RolledCharacteristicsGiveFiftyXpInOrderTwentyFiveRearrangedAndNoneUnrolled()
    {
        var kept = Human(2).Career("Apothecary").RolledCharacteristics(out var rolls);
        var c = ((IFinalStage)kept.RolledCharacteristics(rolls)).Create();
        Assert.Equal(50, c.XpCurrent);
        // Kept in order, WS starts at 20 plus the first roll, e.g. 20 + 12 = 32.
        Assert.Equal(20 + rolls[0], c.GetCharacteristic("WS").StartingValue.Value);

        var changed = Human(2).Career("Apothecary").RolledCharacteristics(out var r);
        var swapped = (int[])r.Clone();
        // Swaps the first roll with the first one that differs, so the same numbers in a new order
        // give 25.
        int j = Array.FindIndex(r, x => x != r[0]);
        (swapped[0], swapped[j]) = (swapped[j], swapped[0]);
        Assert.Equal(25, Xp(changed.RolledCharacteristics(swapped)));

        var raised = Human(2).Career("Apothecary").RolledCharacteristics(out var r2);
        // Values that do not match the rolls, and an array of all zeros, give 0 XP.
        Assert.Equal(0, Xp(raised.RolledCharacteristics(r2.Select(x => x + 1).ToArray())));
        Assert.Equal(0, Xp(Human(2).Career("Apothecary").RolledCharacteristics(new int[10])));
    }

    [Fact]
    public void SpeciesSkillsGetThreeThenFiveAdvances()
    {
        var one = Human(3).Career("Apothecary").RandomCharacteristics().RandomExtraPointsAllocation().AvailableSkills(out var skills);
        var two = one.SelectSkills(skills.Take(3).Select(x => x.ToString()).ToArray()).AvailableSkills(out var rest);
        Assert.Equal(skills.Length - 3, rest.Length);
        var c = ((IFinalStage)two.SelectSkills(rest.Take(3).Select(x => x.ToString()).ToArray())).Create();
        // The first three skills chosen get 3 advances and the next three get 5.
        Assert.Equal(new[] { 3, 3, 3, 5, 5, 5 }, skills.Take(3).Concat(rest.Take(3)).Select(x => (int)c.GetSkill(x.Name, x.Specialisation).Advancements));
    }

    [Fact]
    public void TalentChoicesAddOnlyTheChosenTalents()
    {
        var species = Human(4).Career("Apothecary").RandomCharacteristics().RandomExtraPointsAllocation().RandomSkillAllocation().RandomSkillAllocation()
            .SelectTalents(new[] { "Doomed", "Suave" });
        var c = ((IFinalStage)species).Create();
        Assert.True(c.HasTalent("Suave"));
        Assert.False(c.HasTalent("Savvy"));

        var career = species.RandomRandomTalents().RandomSkillAllocation().AvailableTalents(out var talents);
        career.SelectTalent(talents[1]);
        career.AvailableTalents(out var left);
        Assert.True(c.HasTalent(talents[1]));
        // The talents left after picking talents[1] are the others, in their original order.
        Assert.Equal(talents.Where(x => x != talents[1]), left);
    }
}
