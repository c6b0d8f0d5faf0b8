/*
 * Registration page at "/register" that collects an email, a password and a confirmation. Two
 * computed hint properties check the password on every render. Because the password fields bind on
 * oninput and redraw on keyup, the hints update while the user types. Register calls the
 * JavaScript "firebaseEmailSignup" function only when both hints are empty and reads the new
 * account's "uid" from the result. A non-empty id makes the panel animate for one second before
 * navigating to SelectCharacter/{id}; otherwise the page stays as it is.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WFRP_Character_Sheet.Pages.Register
{
    [Route("/register")]
    public class Index : ComponentBase
    {
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        /// <summary>
        /// Either "" or "animate"; "animate" widens and fades the panel just before navigation.
        /// </summary>
        private string animate { get; set; } = "";

        /// <summary>
        /// True while Register runs, which adds the spinner class to the button.
        /// </summary>
        private bool registering { get; set; } = false;

        /// <summary>
        /// The fields start as "" rather than null, so the first render shows empty inputs and
        /// empty hints.
        /// </summary>
        private string usernm { get; set; } = "";

        private string passwrd { get; set; } = "";

        private string passwrdC { get; set; } = "";

        /// <summary>
        /// Returns "" while the confirmation is empty, even if the password is not. Example:
        /// password "abc123" with confirmation "abc12" gives the mismatch message, and with
        /// "abc123" it gives "".
        /// </summary>
        private string passwrdCHint
        {
            get
            {
                if (string.IsNullOrEmpty(this.passwrdC))
                {
                    return "";
                }
                if (this.passwrd != this.passwrdC)
                {
                    return "Must be same as password";
                }

                return "";
            }
        }

        /// <summary>
        /// Checks run in order and only the first failure is reported. "ab!" gets the
        /// letters-and-numbers message rather than the length message, "abc12" gets the length
        /// message, and "abc123" returns "". An empty password also returns "".
        /// </summary>
        private string passwrdHint
        {
            get
            {
                if (string.IsNullOrEmpty(this.passwrd))
                {
                    return "";
                }
                // Char.IsLetterOrDigit accepts Unicode letters and digits, so characters such as
                // "é" pass this check.
                if (this.passwrd.Any(c => !Char.IsLetterOrDigit(c)))
                {
                    return "Password can only contain letters and numbers";
                }
                if (this.passwrd.Length < 6)
                {
                    return "Password must be 6 characters or more";
                }

                return "";
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // .animate widens the panel to 200% and shifts it left while its contents fade. The 1s
            // transitions are what the Task.Delay(1000) in Register waits for.
            builder.AddMarkupContent(0, @"<style>
    .slanted {
        background-color: var(--background);
        width: 100%;
        height: 100%;
        clip-path: polygon(25% 0, 100% 0%, 75% 100%, 0% 100%);
        transition: all linear 1s;
    }

        .slanted div{
            transition: all ease 1s;
        }

    .animate{
        width:200%;
        transform: translateX(-25%);
    }

        .animate div{
            opacity:0;
        }

    .fade-in {
        animation: 1s ease 0s 1 fadein;
    }
</style>");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "style", "background-image:url(/SVGs/altdorf.png); width:100%; height:100vh; background-size:cover; background-repeat:no-repeat; position:absolute; top:0; left:0; overflow:hidden");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "slanted " + this.animate);

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "fade-in");
            builder.AddAttribute(7, "style", "width: 100%; height:100%; display: flex; justify-content: center; align-items: center; flex-direction: row");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "display:flex; flex-direction:column; justify-content:center; align-items:center; width:20rem");
            builder.AddMarkupContent(10, "<h1 style=\"margin:0; padding:0; width:90vw; text-align:center\">WFRP Digital Character Sheet</h1>");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "style", "display: flex; width: 20rem; flex-direction: column; margin: 2rem 0 2rem 0");
            builder.AddMarkupContent(13, "<h1 style=\"margin:0; padding:0;\">Register</h1>");

            builder.AddMarkupContent(14, "<label>Email</label>");
            builder.OpenElement(15, "input");
            builder.AddAttribute(16, "id", "field1");
            builder.AddAttribute(17, "type", "email");
            builder.AddAttribute(18, "placeholder", "your.email@here.now");
            builder.AddAttribute(19, "value", BindConverter.FormatValue(this.usernm));
            // The email binds on onchange, so usernm updates when the field commits, not on each
            // keystroke.
            builder.AddAttribute(20, "onchange", EventCallback.Factory.CreateBinder(this, value => this.usernm = value, this.usernm));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();

            builder.AddMarkupContent(21, "<label>Password</label>");
            builder.OpenElement(22, "input");
            builder.AddAttribute(23, "id", "field2");
            builder.AddAttribute(24, "type", "password");
            // Redraws on each key release so passwrdHint is recomputed and shown below the field.
            builder.AddAttribute(25, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, StateHasChanged));
            builder.AddAttribute(26, "placeholder", "*******");
            builder.AddAttribute(27, "value", BindConverter.FormatValue(this.passwrd));
            // Binding on oninput keeps passwrd current with every keystroke, which the live hint
            // needs.
            builder.AddAttribute(28, "oninput", EventCallback.Factory.CreateBinder(this, value => this.passwrd = value, this.passwrd));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();

            builder.OpenElement(29, "p");
            builder.AddAttribute(30, "style", "color: var(--fill); padding: 0; margin: 0; font-size: 12px;");
            builder.AddContent(31, this.passwrdHint);
            builder.CloseElement();

            builder.AddMarkupContent(32, "<label>Confirm Password</label>");
            builder.OpenElement(33, "input");
            builder.AddAttribute(34, "id", "field3");
            builder.AddAttribute(35, "type", "password");
            builder.AddAttribute(36, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, StateHasChanged));
            builder.AddAttribute(37, "placeholder", "*******");
            builder.AddAttribute(38, "value", BindConverter.FormatValue(this.passwrdC));
            builder.AddAttribute(39, "oninput", EventCallback.Factory.CreateBinder(this, value => this.passwrdC = value, this.passwrdC));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();

            builder.OpenElement(40, "p");
            builder.AddAttribute(41, "style", "color: var(--fill); padding: 0; margin: 0; font-size: 12px;");
            // Shows the mismatch message, or nothing while the confirmation is empty or matches.
            builder.AddContent(42, this.passwrdCHint);
            builder.CloseElement();

            builder.OpenElement(43, "button");
            builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Register));
            builder.AddAttribute(45, "style", "background-color:var(--accent); border-radius:5px; border: none; padding:1rem; min-width:10rem; color:var(--darkaccent); margin-inline:auto");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "style", "display:flex; flex-direction:row; width:100%; justify-content:center; align-items:center;");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "style", "height: 2rem; width: 2rem; padding: 0; margin: 0; transition: none 0s; display:none");
            builder.AddAttribute(50, "class", this.registering ? "spinner" : "");
            builder.CloseElement();
            builder.AddMarkupContent(51, "<h2 style=\"font-size:2rem; margin:0; padding:0; height:2rem; line-height:2rem; margin-inline:5px;\">Register</h2>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private async Task Enter()
        {

        }

        private async Task Register()
        {
            this.registering = true;
            // Redraws before the JavaScript call so the spinner class shows while it runs.
            StateHasChanged();


            string id = null;
            // The signup call is made only when both hints are empty. Otherwise id stays null and
            // the method ends without navigating.
            if (this.passwrdCHint == "" && this.passwrdHint == "")
            {
                var ret = await this.JsRuntime.InvokeAsync<System.Collections.Generic.Dictionary<string, object>>("firebaseEmailSignup", this.usernm, this.passwrd);
                System.Console.WriteLine("ret" + ret);
                if (ret != null)
                {
                    // Takes the "uid" entry of the result and converts it to a string for the
                    // route.
                    id = ret.GetValueOrDefault("uid").ToString();
                }
            }

            // Cleared before the check, so a failed attempt also drops the spinner when Blazor
            // redraws after the handler.
            this.registering = false;
            System.Console.WriteLine("id" + id);
            // Only a non-empty id leads to navigation. A failed signup leaves the form and its
            // values in place.
            if (!string.IsNullOrEmpty(id))
            {
                this.animate = "animate";
                StateHasChanged();
                await Task.Delay(1000);
                NavigationManager.NavigateTo("SelectCharacter/" + id);
            }
        }
    }
}
