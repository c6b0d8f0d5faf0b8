/*
 * bUnit tests for the login, register and character-list pages, with every Firebase JavaScript
 * call faked through bUnit's JSInterop. Each test sets up the JS results it needs, renders a page,
 * drives its inputs and clicks, and then checks the markup, the recorded JS invocations or the
 * NavigationManager URI.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Xunit;
using Login = WFRP_Character_Sheet.Pages.Login.Index;
using Register = WFRP_Character_Sheet.Pages.Register.Index;
using SelectCharacter = WFRP_Character_Sheet.Pages.SelectCharacter.Index;

namespace WFRP_Character_Sheet.Tests;

public class AccountPagesTests : BunitContext
{
    public AccountPagesTests()
    {
        // bUnit's JSInterop is strict by default, so unplanned calls throw; this match-anything
        // setup lets every test render pages that register a helper.
        JSInterop.SetupVoid("firebaseSetDotNetHelper", _ => true).SetVoidResult();
    }

    private IRenderedComponent<Login> LogIn(Dictionary<string, object> answer)
    {
        // The answer is returned only for these exact arguments; LogIn(null) stands for a refused
        // sign-in.
        JSInterop.Setup<Dictionary<string, object>>("firebaseEmailSignIn", "me@here.now", "secret1").SetResult(answer);
        var page = Render<Login>();
        page.FindAll("input")[0].Change("me@here.now");
        page.FindAll("input")[1].Change("secret1");
        page.Find("button").Click();
        return page;
    }

    [Fact]
    public void LoginPageShowsItsForm()
    {
        var page = Render<Login>();
        Assert.Equal(2, page.FindAll("input").Count);
        Assert.Contains("Login", page.Find("button").TextContent);
        Assert.Contains("Create a new account", page.Markup);
    }

    [Fact]
    public void AcceptedLoginOpensTheCharacterList()
    {
        var page = LogIn(new Dictionary<string, object> { ["uid"] = "u1" });
        var nav = Services.GetRequiredService<NavigationManager>();
        // Navigation follows the asynchronous JS call, so the assertion is retried for up to three
        // seconds.
        page.WaitForAssertion(() => Assert.EndsWith("/SelectCharacter/u1", nav.Uri), TimeSpan.FromSeconds(3));
    }

    [Fact]
    public async Task RefusedLoginStaysOnTheLoginPage()
    {
        LogIn(null);
        // The fixed wait gives the page time to navigate if it were going to; the URI must still
        // be the root.
        await Task.Delay(1200);
        Assert.Equal("http://localhost/", Services.GetRequiredService<NavigationManager>().Uri);
    }

    [Fact]
    public void RegisterHintsAtABadPasswordAndSignsUpAValidForm()
    {
        JSInterop.Setup<Dictionary<string, object>>("firebaseEmailSignup", "me@here.now", "secret1").SetResult(new() { ["uid"] = "u2" });
        var page = Render<Register>();
        var inputs = page.FindAll("input");
        inputs[0].Change("me@here.now");
        // Input fires oninput, which updates the hints. Inputs are found again after each event
        // because a re-render can replace the elements found earlier.
        page.FindAll("input")[1].Input("a-b");
        Assert.Contains("only contain letters and numbers", page.Markup);
        page.FindAll("input")[1].Input("abc");
        Assert.Contains("6 characters or more", page.Markup);
        page.FindAll("input")[1].Input("secret1");
        page.FindAll("input")[2].Input("secret2");
        Assert.Contains("Must be same as password", page.Markup);
        page.FindAll("input")[2].Input("secret1");
        page.Find("button").Click();
        // Exactly one sign-up call must be recorded.
        Assert.Single(JSInterop.Invocations["firebaseEmailSignup"]);
        var nav = Services.GetRequiredService<NavigationManager>();
        page.WaitForAssertion(() => Assert.EndsWith("/SelectCharacter/u2", nav.Uri), TimeSpan.FromSeconds(3));
    }

    private IRenderedComponent<SelectCharacter> CharacterList()
    {
        JSInterop.Setup<string>("firebaseGetUid").SetResult("u1");
        // One character preview with id c1 and the name Anna.
        JSInterop.Setup<string[][]>("firebaseGetCharacterPreviews").SetResult(new[] { new[] { "c1", "Anna" } });
        return Render<SelectCharacter>(p => p.Add(x => x.uid, "u1"));
    }

    [Fact]
    public async Task LogOutSignsOutAndGoesToLogin()
    {
        JSInterop.SetupVoid("firebaseLogout").SetVoidResult();
        var page = CharacterList();
        page.FindAll("button").Single(b => b.TextContent == "Log out").Click();
        Assert.Single(JSInterop.Invocations["firebaseLogout"]);
        // the sign-out is answered through the helper the page handed to firebaseSetDotNetHelper
        var helper = (DotNetObjectReference<SelectCharacter>)JSInterop.Invocations["firebaseSetDotNetHelper"].Single().Arguments[0];
        // Runs Logout on the renderer's dispatcher, as a real JS callback would.
        await page.InvokeAsync(helper.Value.Logout);
        Assert.Equal("http://localhost/Login", Services.GetRequiredService<NavigationManager>().Uri);
    }

    [Fact]
    public void TheNewCharacterCardSavesARandomCharacterAndShowsItsCard()
    {
        // Any arguments match, and the new character gets id c2.
        JSInterop.Setup<string>("firebasePushNewCharacter", _ => true).SetResult("c2");
        var page = CharacterList();
        Assert.Contains("Anna", page.Markup);
        // The test treats the last .character-card as the one that creates a character.
        page.FindAll(".character-card").Last().Click();
        page.WaitForAssertion(() => Assert.Single(JSInterop.Invocations["firebasePushNewCharacter"]), TimeSpan.FromSeconds(10));
        // Deserialises the JSON the page pushed, so that its FullName can be compared with the new
        // card.
        var saved = JsonConvert.DeserializeObject<Character>((string)JSInterop.Invocations["firebasePushNewCharacter"][0].Arguments[0]);
        // Three cards are expected once the saved character is listed, with its name in the second
        // card's h1.
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll(".character-card").Count));
        Assert.Contains(saved.FullName, page.FindAll(".character-card h1")[1].TextContent);
    }
}
