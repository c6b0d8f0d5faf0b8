/*
 * Unit tests of the effect system and the Evaluate expression. Numeric effects stack under a set
 * value, text effects are matched by the words of their key, numbers append to text, and removal
 * works on equal but separate Effect objects and changes the effect ID. The assembly attribute
 * below turns off parallel runs for the whole test assembly, not only this class.
 */
using Newtonsoft.Json;
using Xunit;

// FirebaseHandler is static: tests that reach it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WFRP_Character_Sheet.Tests;

public class CoreRulesTests
{
    [Fact]
    public void NumberEffectsAddAndSettingKeepsThemOnTop()
    {
        var c = new Character("uid");
        c.AddEffectRange(new Effects { new Effect(true, false, "Fate", 2, "Human") });
        Assert.Equal(2, c.Fate);
        // Setting Fate keeps the effect on top: the read gives 2, 3 is written, and the getter
        // still reports 3, so the stored base became 1 under the +2.
        c.Fate += 1;
        Assert.Equal(3, c.Fate);
    }

    [Fact]
    public void EffectsMatchByWordsReplaceOrAppendText()
    {
        var c = new Character("uid");
        var perception = c.GetSkill("Perception", "");
        c.AddEffectRange(new Effects {
            new Effect(false, false, "Perception SpecialConditionsForBonusSL", "+0 SL on success\n", "Test"),
            new Effect(true, true, "WoundsStrengthMultiplier", 0, "Small"),
            new Effect(true, false, "WoundsStrengthMultiplier", 5, "Other"),
            new Effect(false, false, "Perception Advancements", "text", "Ignored on numbers"),
        });
        // The key 'Perception SpecialConditionsForBonusSL' reaches only the Perception skill, so
        // Charm's same property stays null.
        Assert.Equal("+0 SL on success\n", perception.SpecialConditionsForBonusSL.Value);
        Assert.Null(c.GetSkill("Charm", "").SpecialConditionsForBonusSL.Value);
        Assert.Equal(5, c.WoundsStrengthMultiplier);
        // The text effect aimed at the numeric Advancements property leaves it at 0.
        Assert.Equal(0, (int)perception.Advancements);
        var damage = new Property<string>("Dagger 1 Melee Basic Damage", c, "+SB+2");
        c.AddEffectRange(new Effects { new Effect(false, false, "Melee Damage", 1, "Talent"), new Effect(false, false, "Melee Damage", -2, "Flaw") });
        // Numeric effects keyed 'Melee Damage' are appended with their sign to a text property
        // whose key holds those words: '+SB+2' with 1 and -2 gives '+SB+2+1-2'.
        Assert.Equal("+SB+2+1-2", damage.Value);
    }

    [Fact]
    public void RemovingEffectsWorksOnCopiesAndChangesTheState()
    {
        var c = new Character("uid");
        var effects = new Effects { new Effect(true, false, "HeadAP", 2, "Helmet") };
        c.AddEffectRange(effects);
        uint state = c.GetEffectID();
        Assert.Equal(2, c.HeadAP);
        // The JSON round trip yields new Effect objects, so removal has to match by content, not
        // by reference.
        c.RemoveEffects(JsonConvert.DeserializeObject<Effects>(JsonConvert.SerializeObject(effects)));
        Assert.Equal(0, c.HeadAP);
        Assert.NotEqual(state, c.GetEffectID());
    }

    [Fact]
    public void EvaluateReadsTheCharacter()
    {
        var c = Characters.Create(1, "Human(Reiklander)", "Apothecary");
        // Evaluate splits its text on '$' into a condition, a value when true and a value when
        // false; the Apothecary can learn Trade(Apothecary) and gets -5, while Trade(Artist) gives
        // 0.
        Assert.Equal(-5, new Evaluate("CanLearnSkill Trade(Apothecary) $ -5 $ 0").Calculate(c));
        Assert.Equal(0, new Evaluate("CanLearnSkill Trade(Artist) $ -5 $ 0").Calculate(c));
        Assert.Equal(2, new Evaluate("CareerLevelIs 1 $ 2 $ 0").Calculate(c));
        Assert.Equal(0, new Evaluate("CareerLevelIs 2 $ 2 $ 0").Calculate(c));
        // With Truth as the condition, the middle part is itself evaluated, here as the T
        // characteristic bonus.
        Assert.Equal(c.GetCharacteristicBonus("T"), new Evaluate("Truth $ GetCharacteristicBonus T $ 0").Calculate(c));
    }
}
