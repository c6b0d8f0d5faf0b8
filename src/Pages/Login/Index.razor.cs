/*
 * Login page served at "/" and "/Login" that offers email/password sign-in, a Google popup sign-in
 * and a link to registration. Both sign-in paths call JavaScript functions through IJSRuntime. A
 * returned dictionary holding a "uid" key counts as success. The component then sets the animate
 * class, redraws, waits one second to match the CSS transitions and navigates to
 * SelectCharacter/{uid}. A DotNetObjectReference to this component is passed to
 * FirebaseHandler.Initialize so that JavaScript can call the JSInvokable Login and Logout methods.
 * That reference is replaced on each login attempt and released in Dispose.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WFRP_Character_Sheet.Pages.Login
{
    [Route("/Login")]
    [Route("/")]
    public class Index : ComponentBase, System.IDisposable
    {
        /// <summary>
        /// Reference handed to JavaScript. It is created in OnInitializedAsync, replaced in login
        /// and disposed in Dispose.
        /// </summary>
        private DotNetObjectReference<Index> objRef;
        /// <summary>
        /// Extra CSS class on the slanted panel. "" is the resting state, "slantedAnimate" is set
        /// before navigating after sign-in, and "slantedAnimateToMiddle" is set before going to
        /// Register.
        /// </summary>
        private string animate { get; set; } = "";
        private string usernm { get; set; }
        private string passwrd { get; set; }
        /// <summary>
        /// Static, so all instances share this value; only the JavaScript callbacks set it.
        /// </summary>
        public static bool LoggedIn { get; set; }
        private string uid { get; set; }

        /// <summary>
        /// Blocks a second login while one is running and adds the spinner class while true.
        /// </summary>
        private bool loggingIn { get; set; }

        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The panel is a parallelogram clip shifted left by 25%, and screens up to 1024px wide
            // drop both the clip and the shift. The animate classes widen or recentre the panel
            // and fade its contents over 1s, which the Task.Delay(1000) calls wait out.
            builder.AddMarkupContent(0, @"<style>
    .slanted {
        background-color: var(--background);
        width: 100%;
        height: 100%;
        clip-path: polygon(25% 0, 100% 0%, 75% 100%, 0% 100%);
        transition: ease all 1s;
        transform: translateX(-25%);
    }

        .slanted div {
            transition: ease all 1s;
        }

    @media only screen and (max-width: 1024px){
        .slanted{
            clip-path:none;
            transform:translateX(0);
        }
    }

    .slantedAnimateToMiddle {
        transform: translateX(0);
    }

    .slantedAnimateToMiddle div{
        opacity: 0;
    }

    .slantedAnimate {
        width:200%;
    }

        .slantedAnimate div{
            opacity:0;
        }
</style>");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "style", "background-image:url(/SVGs/altdorf.png); width:100%; height:100vh; background-size:cover; background-repeat:no-repeat; position:absolute; top:0; left:0; overflow:hidden");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "slanted " + this.animate);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "width: 100%; height:100%; display: flex; justify-content: center; align-items: center; flex-direction: row");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "style", "display:flex; flex-direction:column; justify-content:center; align-items:center; width:20rem");
            builder.AddMarkupContent(9, "<h1 style=\"margin:0; padding:0; width:90vw; text-align:center\">WFRP Digital Character Sheet</h1>");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "display: flex; width: 20rem; flex-direction: column; margin: 2rem 0 2rem 0");
            builder.AddMarkupContent(12, "<h1 style=\"margin:0; padding:0;\">Login</h1>");

            builder.AddMarkupContent(13, "<label>Email</label>");
            builder.OpenElement(14, "input");
            builder.AddAttribute(15, "type", "email");
            builder.AddAttribute(16, "placeholder", "your.email@here.now");
            // Two-way binding: the value is formatted into the input, and onchange writes it back
            // when the field commits, not on each keystroke.
            builder.AddAttribute(17, "value", BindConverter.FormatValue(this.usernm));
            builder.AddAttribute(18, "onchange", EventCallback.Factory.CreateBinder(this, value => this.usernm = value, this.usernm));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();

            builder.AddMarkupContent(19, "<label>Password</label>");
            builder.OpenElement(20, "input");
            builder.AddAttribute(21, "type", "password");
            // Enter in the password field starts the same login as the button.
            builder.AddAttribute(22, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, Enter));
            builder.AddAttribute(23, "placeholder", "*******");
            builder.AddAttribute(24, "value", BindConverter.FormatValue(this.passwrd));
            builder.AddAttribute(25, "onchange", EventCallback.Factory.CreateBinder(this, value => this.passwrd = value, this.passwrd));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();

            builder.OpenElement(26, "button");
            builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, login));
            builder.AddAttribute(28, "style", "background-color:var(--accent); border-radius:5px; border: none; padding:1rem; width:10rem; color:var(--darkaccent); margin-inline:auto");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "style", "display:flex; flex-direction:row; width:100%; justify-content:center; align-items:center;");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "style", "height: 2rem; width: 2rem; padding: 0; margin: 0; transition: none 0s; display:none");
            // The spinner class is applied only while loggingIn is true.
            builder.AddAttribute(33, "class", this.loggingIn ? "spinner" : "");
            builder.CloseElement();
            builder.AddMarkupContent(34, "<h2 style=\"font-size:2rem; margin:0; padding:0; height:2rem; line-height:2rem; margin-inline:5px;\">Login</h2>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(35, "img");
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoogleLogin));
            builder.AddAttribute(37, "src", "SVGs/google_dark_normal.png");
            builder.AddAttribute(38, "style", "width:10rem; margin-inline:auto");
            builder.CloseElement();

            builder.OpenElement(39, "a");
            builder.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Register));
            builder.AddAttribute(41, "style", "width:100%; text-align:center; text-decoration:underline");
            builder.AddContent(42, "Create a new account.");
            builder.CloseElement();

            builder.CloseElement();

            builder.AddMarkupContent(43, "<div style=\"display: flex;\"><p style=\"margin:0;padding:0;\">"
                + "Hi! I feel I should mention that I'm a stranger on the internet, thus don't use your usual password and stuff. "
                + "I'm using Firebase for authentication and for the database so it should be \"safe\" but don't take any risks."
                + "<br>"
                + "This is a digital character sheet for WFRP 4e that I've been making in my spare time(when im not to lazy). "
                + "(Think DnDBeyond but worse)"
                + "</p></div>");

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private async Task GoogleLogin()
        {
            // The JavaScript popup result may be null or lack "uid"; both cases are treated as
            // failed sign-in.
            var ret = await this.JsRuntime.InvokeAsync<Dictionary<string, object>>("firebaseGooglePopupLogin");
            System.Console.WriteLine(ret);
            if (ret == null || !ret.TryGetValue("uid", out var rv))
            {
                IncorrectDetails();
                return;
            }

            this.uid = rv.ToString();
            this.animate = "slantedAnimate";
            // The redraw is needed before the delay so the browser applies the new class and the
            // 1s transition plays before navigation.
            StateHasChanged();
            await Task.Delay(1000);
            System.Console.WriteLine(rv);
            this.NavigationManager.NavigateTo("SelectCharacter/" + this.uid);
        }

        public async Task Enter(KeyboardEventArgs e)
        {
            // Compares physical key codes, so both the main Enter key and the keypad Enter trigger
            // login; any other key is ignored.
            if (e.Code is "Enter" or "NumpadEnter")
            {
                await login();
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Registers this component with FirebaseHandler on first load, so JavaScript can call
            // Login or Logout before any button is pressed.
            this.objRef = DotNetObjectReference.Create(this);
            await FirebaseHandler.Initialize(JsRuntime, this.objRef);
            await base.OnInitializedAsync();
        }

        private async Task login()
        {
            // A click or Enter press during a running attempt returns at once instead of starting
            // a parallel sign-in.
            if (loggingIn)
            {
                return;
            }
            this.loggingIn = true;
            // Redraws now so the spinner class shows while the awaits below run.
            StateHasChanged();
            // The old reference is disposed before it is replaced, so JavaScript is not left
            // holding it; the null-conditional covers the case where none exists.
            this.objRef?.Dispose();
            this.objRef = DotNetObjectReference.Create(this);
            await FirebaseHandler.Initialize(JsRuntime, this.objRef);

        

            var ret = await this.AttemptLogin(this.usernm, this.passwrd);
            // Cleared before the result check so both the success and failure paths leave it
            // false. On failure, the redraw Blazor runs after the handler completes removes the
            // spinner.
            this.loggingIn = false;
            if (ret == null || !ret.TryGetValue("uid", out var rv))
            {
                IncorrectDetails();
                return;
            }

            this.uid = rv.ToString();
            this.animate = "slantedAnimate";
            StateHasChanged();
            await Task.Delay(1000);
            System.Console.WriteLine(rv);
            this.NavigationManager.NavigateTo("SelectCharacter/" + this.uid);
        }

        private void IncorrectDetails()
        {
            System.Console.WriteLine("incorrect details");
        }

        private async Task Register()
        {
            // Toggles the class: from "" it becomes "slantedAnimateToMiddle", and any non-empty
            // value goes back to "". The 1s delay lets that transition run before leaving for
            // Register.
            this.animate = this.animate != "" ? "" : "slantedAnimateToMiddle";
            StateHasChanged(); 
            await Task.Delay(1000);
            NavigationManager.NavigateTo("Register");
        }

        async public Task<Dictionary<string, object>> AttemptLogin(string username, string password)
        {
            // Passes the raw username and password to the JavaScript "firebaseEmailSignIn"
            // function and returns its dictionary unchanged; login handles a null result.
            return await this.JsRuntime.InvokeAsync<Dictionary<string, object>>("firebaseEmailSignIn", username, password);
        }


        /// <summary>
        /// Called from JavaScript when a sign-in is reported. It sets the shared flag and navigates
        /// immediately, with no panel animation.
        /// </summary>
        [JSInvokable]
        public void Login(string uid)
        {
            // Logged in to firebase.
            LoggedIn = true;
            System.Console.WriteLine("hello: " + uid);
            this.uid = uid;
            this.NavigationManager.NavigateTo("SelectCharacter/" + uid);
        }
        [JSInvokable]
        public void Logout()
        {
            // Logged out of firebase.
            LoggedIn = false;
            System.Console.WriteLine("bye: " + uid);
            uid = "";
            StateHasChanged();
        }

        public void Dispose()
        {
            // Releases the interop reference when the component is removed; the null-conditional
            // allows disposal before initialisation ran.
            objRef?.Dispose();
        }
    }
}
