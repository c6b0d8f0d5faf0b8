using WFRP_Character_Sheet;
using Xunit;

namespace WFRP_Character_Sheet.Tests;

public class CoreRulesTests
{
    [Fact]
    public void EffectsApplyToPropertiesWhoseNameHoldsAllTheirWords()
    {
        var c = new Character("uid");
        c.AddEffectRange(new Effects { new Effect(true, false, "Fate", 2, "Human") });
        Assert.Equal(2, c.Fate);
        c.Fate += 1;
        Assert.Equal(3, c.Fate);
    }
}
