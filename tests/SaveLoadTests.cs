/*
 * Round-trips characters through FirebaseHandler with bUnit's JS interop answering for the
 * browser. Push sets up the calls the handler makes, saves the character and returns the JSON
 * passed to firebasePushNewCharacter. Reload answers firebaseGetCharacter with given JSON and
 * loads it. Saved replays every firebaseUpdateField call onto the pushed JSON, so edits made after
 * the push reach the reloaded character only through those field updates. Reloaded characters are
 * compared with the live one by serialized JSON and field by field.
 */
using Bunit;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WFRP_Character_Sheet.Shared.Previews;
using Xunit;

namespace WFRP_Character_Sheet.Tests;

public class SaveLoadTests : BunitContext
{
    [Fact]
    public async Task ACreatedCharacterComesBackWholeFromStorage()
    {
        var c = Characters.Create(85, "Human(Reiklander)", xp: 3000);
        // Equipment, two talents, two prayers and a memorized spell add state beyond creation, so
        // the comparison also covers those.
        c.Trappings.First(x => x.CanEquip).Equip();
        Talent.Lookup(c, "Invoke(Sigmar)")[0].ForceAddToCharacter();
        Talent.Lookup(c, "Strong-minded")[0].ForceAddToCharacter();
        c.AvailableManifestablePrayers.Take(2).ToList().ForEach(p => p.ForceAddToCharacter());
        Talent.Lookup(c, "Arcane Magic(Hysh)")[0].ForceAddToCharacter();
        c.AvailableMemorizeableSpells[0].ForceAddToCharacter();
        var loaded = await Reload(await Push(c));

        // Equal JSON covers the stored fields; the asserts after it cover values computed after
        // loading, such as MaxWounds and current characteristic values.
        Assert.Equal(JsonConvert.SerializeObject(c), JsonConvert.SerializeObject(loaded));
        Assert.Equal((c.MaxWounds, c.MaxResolveModifier), (loaded.MaxWounds, loaded.MaxResolveModifier));
        Assert.Equal(c.Characteristics.Select(x => x.CurrentValue), loaded.Characteristics.Select(x => x.CurrentValue));
        Assert.Equal(c.Skills.Select(x => x.CurrentValue), loaded.Skills.Select(x => x.CurrentValue));
        Assert.Equal((c.Money, c.XpCurrent, c.Fate, c.Career.MainName, c.Species.SpeciesName), (loaded.Money, loaded.XpCurrent, loaded.Fate, loaded.Career.MainName, loaded.Species.SpeciesName));
    }

    /// <summary> Saves a new character as the character list does, and returns the JSON the stand-in stores. </summary>
    async Task<string> Push(Character c)
    {
        // Initialize calls firebaseSetDotNetHelper, which needs a setup because this context is
        // not in loose mode.
        JSInterop.SetupVoid("firebaseSetDotNetHelper", _ => true).SetVoidResult();
        JSInterop.Setup<string>("firebasePushNewCharacter", _ => true).SetResult("cid");
        await FirebaseHandler.Initialize(JSInterop.JSRuntime, DotNetObjectReference.Create(this));
        c.Id = await FirebaseHandler.PushCharacter(c);
        // The single push call's first argument is the serialized character; Single fails if the
        // handler pushed more than once.
        return (string)JSInterop.Invocations["firebasePushNewCharacter"].Single().Arguments[0];
    }

    async Task<Character> Reload(string json)
    {
        JSInterop.Setup<string>("firebaseGetCharacter", "cid").SetResult(json);
        return await FirebaseHandler.GetUserCharacter("uid", "cid");
    }

    [Fact]
    public async Task RemovingATrappingWholeIsSavedAndStaysGoneAfterAReload()
    {
        // Loose mode lets the remove actions call firebaseUpdateField, which has no setup, while
        // still recording those calls for Saved.
        JSInterop.Mode = JSRuntimeMode.Loose;
        var c = Characters.Create(7);
        var (bag, dagger) = (Trapping.Lookup(c, "Sling Bag"), Trapping.Lookup(c, "Dagger"));
        bag.ForceAddToCharacter();
        // Three draughts added one at a time form a single stack, as Single below requires.
        Enumerable.Range(0, 3).ToList().ForEach(_ => Trapping.Lookup(c, "Healing Draught").ForceAddToCharacter());
        dagger.ForceAddToCharacter();
        var draught = c.Trappings.Single(t => t.Name == "Healing Draught");
        c.MoveTrapping(draught, bag);
        c.MoveTrapping(dagger, bag);
        var stored = JObject.Parse(await Push(c));
        IRenderedComponent<PreviewComponent> Preview(Trapping t)
        {
            var hc = new HoverContainer();
            hc.ShowHover(t);
            return Render<PreviewComponent>(p => p.Add(x => x.element, t).Add(x => x.character, c)
                .Add(x => x.hc, hc).Add(x => x.stateHasChanged, () => { }));
        }
        var preview = Preview(draught);
        preview.FindAll("button").Single(b => b.TextContent == "Remove").Click();
        // Remove All takes out the whole stack, so the saved character must hold no draught at
        // all.
        preview.FindAll("button").Single(b => b.TextContent == "Remove All").Click();
        var loaded = await Saved(stored);

        Assert.DoesNotContain(loaded.Trappings, t => t.Name == "Healing Draught");
        // The dagger stays in the bag and moves up to index 0, the slot the draught stack left.
        Assert.Equal((bag.Id, 0), (dagger.ContainedIn, dagger.IndexInContainer));
        // Id, container and index of every remaining trapping must match after reloading, in the
        // same order.
        Assert.Equal(c.Trappings.Select(t => (t.Id, t.ContainedIn, t.IndexInContainer)), loaded.Trappings.Select(t => (t.Id, t.ContainedIn, t.IndexInContainer)));

        // a container removed while it still holds the Dagger and a stack of draughts takes them with it
        Enumerable.Range(0, 2).ToList().ForEach(_ => Trapping.Lookup(c, "Healing Draught").ForceAddToCharacter());
        // The two new draughts form one stack, which goes into the bag beside the dagger.
        c.MoveTrapping(c.Trappings.Single(t => t.Name == "Healing Draught"), bag);
        Preview(bag).FindAll("button").Single(b => b.TextContent == "Remove").Click();
        // Replaying all recorded updates again onto the same stored object still ends with the
        // latest value of each field, since updates apply in call order.
        Assert.DoesNotContain((await Saved(stored)).Trappings, t => t.Id == bag.Id || t.Id == dagger.Id || t.ContainedIn == bag.Id);
    }

    /// <summary> Applies the sent fields onto the stored character, as the stand-in's firebaseUpdateField does, and reloads it. </summary>
    async Task<Character> Saved(JObject stored)
    {
        // Updates are applied in call order, so a later write to the same field wins.
        foreach (var call in JSInterop.Invocations["firebaseUpdateField"])
            foreach (var field in JObject.Parse((string)call.Arguments[1]).Properties())
                stored[field.Name] = field.Value;
        return await Reload(stored.ToString());
    }

    [Fact]
    public async Task SettingMaxWoundsIsSaved()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        var c = Characters.Create(7);
        var stored = JObject.Parse(await Push(c));
        // Raising MaxWounds must send a field update, or the reload would show the pushed value.
        c.MaxWounds += 3;
        Assert.Equal(c.MaxWounds, (await Saved(stored)).MaxWounds);
    }
}
