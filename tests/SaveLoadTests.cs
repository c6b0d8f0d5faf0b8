using Bunit;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Xunit;

namespace WFRP_Character_Sheet.Tests;

public class SaveLoadTests : BunitContext
{
    [Fact]
    public async Task ACreatedCharacterComesBackWholeFromStorage()
    {
        var c = Characters.Create(85, "Human(Reiklander)", xp: 3000);
        c.Trappings.First(x => x.CanEquip).Equip();
        Talent.Lookup(c, "Invoke(Sigmar)")[0].ForceAddToCharacter();
        c.AvailableManifestablePrayers.Take(2).ToList().ForEach(p => p.ForceAddToCharacter());
        Talent.Lookup(c, "Arcane Magic(Hysh)")[0].ForceAddToCharacter();
        c.AvailableMemorizeableSpells[0].ForceAddToCharacter();
        JSInterop.SetupVoid("firebaseSetDotNetHelper", _ => true).SetVoidResult();
        var push = JSInterop.Setup<string>("firebasePushNewCharacter", _ => true).SetResult("cid");
        await FirebaseHandler.Initialize(JSInterop.JSRuntime, DotNetObjectReference.Create(this));
        c.Id = await FirebaseHandler.PushCharacter(c);
        var json = (string)JSInterop.Invocations["firebasePushNewCharacter"].Single().Arguments[0];
        JSInterop.Setup<string>("firebaseGetCharacter", "cid").SetResult(json);

        var loaded = await FirebaseHandler.GetUserCharacter("uid", "cid");

        Assert.Equal(JsonConvert.SerializeObject(c), JsonConvert.SerializeObject(loaded));
        Assert.Equal(c.MaxWounds, loaded.MaxWounds);
        Assert.Equal(c.Characteristics.Select(x => x.CurrentValue), loaded.Characteristics.Select(x => x.CurrentValue));
        Assert.Equal(c.Skills.Select(x => x.CurrentValue), loaded.Skills.Select(x => x.CurrentValue));
        Assert.Equal((c.Money, c.XpCurrent, c.Fate, c.Career.MainName, c.Species.SpeciesName), (loaded.Money, loaded.XpCurrent, loaded.Fate, loaded.Career.MainName, loaded.Species.SpeciesName));
    }
}
