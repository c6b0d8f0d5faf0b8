/*
 * Shows the signed-in user's characters for the uid in the route and can add random new ones.
 * OnInitializedAsync sets up FirebaseHandler with a reference to this component. Only when
 * FirebaseHandler.GetUid() equals the route uid does it load the previews and clear the Loading
 * flag; otherwise the spinner stays. BuildRenderTree reads CharacterPreviews, whose entries are
 * [id, name] arrays, to draw one card per character plus a New Character card. Clicking a card
 * fades the page out before navigating, and NewCharacter appends a newly pushed character to the
 * same list so it shows without reloading.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WFRP_Character_Sheet;

namespace WFRP_Character_Sheet.Pages.SelectCharacter
{
    /// <summary>
    /// The uid segment binds to the uid parameter, which OnInitializedAsync then checks against the
    /// signed-in uid from FirebaseHandler.
    /// </summary>
    [Route("/SelectCharacter/{uid}")]
    public class Index : ComponentBase, IDisposable
    {
        /// <summary>
        /// Stays true, which keeps BuildRenderTree on the spinner, until GetUserCharacterPreviews
        /// runs; if the uid check in OnInitializedAsync fails it never changes.
        /// </summary>
        bool Loading = true;
        /// <summary>
        /// Each entry is {character id, display name}: index 0 feeds navigation and index 1 the
        /// card title.
        /// </summary>
        List<string[]> CharacterPreviews { get; set; } = new List<string[]>();
        [Inject]
        IJSRuntime JsRuntime { get; set; }
        [Inject] 
        NavigationManager NavigationManager { get; set; }
        [Parameter]
        public string uid { get; set; }

        /// <summary>
        /// Created once in OnInitializedAsync and handed to FirebaseHandler.Initialize so script
        /// can call JSInvokable members such as Logout; released in Dispose.
        /// </summary>
        DotNetObjectReference<Index> objRef;
        /// <summary>
        /// Empty until ViewCharacter sets it to fade-away, which becomes the class of the page
        /// wrapper div.
        /// </summary>
        string animateAway { get; set; } = "";

        /// <summary>
        /// Emitted as raw markup on every render; the grid has three columns, two at 1024px wide or
        /// less, and one at 740px or less.
        /// </summary>
        const string Styles =
            "<style>\r\n" +
            "    .character-card {\r\n" +
            "        background-color: var(--textinput);\r\n" +
            "        width: 100%;\r\n" +
            "        display: flex;\r\n" +
            "        justify-content:start;\r\n" +
            "        align-items:center;\r\n" +
            "        padding-bottom:1rem;\r\n" +
            "        padding-top:1rem;\r\n" +
            "        transition: all ease 300ms;\r\n" +
            "    }\r\n" +
            "\r\n" +
            "        .character-card img {\r\n" +
            "            width: 30%;\r\n" +
            "            margin-inline: 1rem;\r\n" +
            "            background-color: red;\r\n" +
            "            transition: all ease 300ms;\r\n" +
            "            padding:1px;\r\n" +
            "        }\r\n" +
            "\r\n" +
            "    .character-card:hover{\r\n" +
            "        transform:translateY(-0.5rem);\r\n" +
            "    }\r\n" +
            "\r\n" +
            "        .character-card:hover img{\r\n" +
            "            transform:rotate(5deg);\r\n" +
            "        }\r\n" +
            "\r\n" +
            "    #select-character-view {\r\n" +
            "        display: grid;\r\n" +
            "        width: calc(100% - 4rem);\r\n" +
            "        grid-gap: 50px;\r\n" +
            "        grid-template-columns: 1fr 1fr 1fr;\r\n" +
            "        margin-inline: auto;\r\n" +
            "        padding-top: 2rem;\r\n" +
            "        animation: 1s ease 0s 1 slideInFromLeft;\r\n" +
            "    }\r\n" +
            "\r\n" +
            "    @media only screen and (max-width: 1024px){\r\n" +
            "        #select-character-view{\r\n" +
            "            grid-template-columns: 1fr 1fr;\r\n" +
            "        }\r\n" +
            "    }\r\n" +
            "\r\n" +
            "    @media only screen and (max-width: 740px) {\r\n" +
            "        #select-character-view {\r\n" +
            "            grid-template-columns: 1fr;\r\n" +
            "        }\r\n" +
            "    } \r\n" +
            "    \r\n" +
            "    #select-character-header {\r\n" +
            "        background-color: var(--textinput);\r\n" +
            "        width: 100%;\r\n" +
            "        padding-top: 1rem;\r\n" +
            "        padding-bottom: 1rem;\r\n" +
            "        animation: 1s ease 0s 1 slideInFromTop;\r\n" +
            "    }\r\n" +
            "\r\n" +
            "    .fade-away {\r\n" +
            "        animation: 1s ease 0s 1 fadeaway;\r\n" +
            "    }\r\n" +
            "\r\n" +
            "</style>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, Styles);
            // While loading, only the styles and a full-screen spinner are emitted, and the early
            // return skips the rest of the tree.
            if (Loading)
            {
                builder.AddMarkupContent(1, "<div style=\"width:100%; height:100vh; background-color:var(--background); display:flex; justify-content:center; align-items:center;\"><div style=\"width:50px; height:50px;\" class=\"spinner\"></div></div>");
                return;
            }

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "style", "background-image: url(/SVGs/middenheim.png); width: 100vw; height: 100vh; background-size: cover; background-repeat: no-repeat; position: fixed; top: 0; left: 0; overflow:hidden");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "style", "width: 100%; min-height: 100vh; background-color: var(--background);");
            builder.AddAttribute(7, "class", animateAway);

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "id", "select-character-header");
            builder.AddMarkupContent(12, "<h1 style=\"padding:0; margin-left:1rem;\">Your characters:</h1>");
            builder.OpenElement(13, "button");
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NewNewCharacter));
            builder.AddContent(16, "New");
            builder.CloseElement();
            builder.OpenElement(17, "button");
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, FirebaseHandler.Logout));
            builder.AddContent(17, "Log out");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "id", "select-character-view");
            // Distinct compares the string arrays by reference, so it only drops repeats of the
            // same array instance, not two previews with equal contents.
            foreach (var charInfo in CharacterPreviews.Distinct())
            {
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "character-card");
                // Each loop iteration has its own charInfo, so every card's handler navigates with
                // that card's id.
                builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => ViewCharacter(charInfo[0]))));
                builder.AddMarkupContent(25, "<img src=\"/SVGs/BlankAvatar.svg\">");

                builder.OpenElement(26, "div");
                builder.OpenElement(28, "h1");
                builder.AddAttribute(29, "style", "margin:0; padding:0;");
                builder.AddContent(31, charInfo[1]);
                builder.CloseElement();
                builder.AddMarkupContent(33, "<h3 style=\"margin:0; padding:0; opacity:0.7;\">The Apothecary</h3>");
                builder.CloseElement();

                builder.CloseElement();
            }

            // Always rendered after the character cards, so it sits at the end of the grid even
            // when there are no characters.
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "character-card");
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NewCharacter));
            builder.AddMarkupContent(38, "<h1 class=\"text-white text-xl\">New Character</h1>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            objRef = DotNetObjectReference.Create(this);
            await FirebaseHandler.Initialize(JsRuntime, objRef);
            // The route uid must match the signed-in user; on a mismatch nothing is loaded and the
            // page stays on the spinner.
            if (await FirebaseHandler.GetUid() == uid)
            {
                if (Loading)
                {
                    await GetUserCharacterPreviews();
                }
                StateHasChanged();
            }
            await base.OnInitializedAsync();
        }

        async Task ViewCharacter(string cid)
        {
            // The class change is rendered first, then the one-second wait matches the 1s fadeaway
            // animation in Styles so the fade finishes before the page changes.
            animateAway = "fade-away";
            StateHasChanged();
            await Task.Delay(1000);
            // The path is relative, so it resolves against the app's base URI; for example, uid
            // abc and cid 42 give abc/Character/42.
            NavigationManager.NavigateTo($"{uid}/Character/{cid}");
        }

        async Task GetUserCharacterPreviews()
        {
            // Loading is cleared before the await, so a render during the fetch would show the
            // grid with the list still empty.
            Loading = false;
            // Clearing first keeps repeated calls from stacking duplicate entries.
            CharacterPreviews.Clear();
            CharacterPreviews.AddRange(await FirebaseHandler.GetCharacterPreviews());
        }

        void NewNewCharacter()
        {
            NavigationManager.NavigateTo("NewCharacter/" + this.uid);
        }

        async Task NewCharacter()
        {
            var timser = DateTime.Now;
            // The builder chain fills in every part of the character at random and adds 3000 XP
            // before Create returns it.
            var car = CharacterCreator.CharacterBuilder(this.uid)
                .RandomSpecies()
                .RandomCareer()
                .RandomCharacteristics()
                .RandomExtraPointsAllocation()
                .RandomSkillAllocation()
                .RandomSkillAllocation()
                .RandomTalents()
                .RandomRandomTalents()
                .RandomSkillAllocation()
                .RandomTalent()
                .RandomCharacteristics()
                .RandomWealth()
                .RandomName()
                .RandomAge()
                .RandomHeight()
                .RandomHairColor()
                .RandomEyeColor()
                .AddXP(3000)
                .Create();
            // Elapsed times for both the generation and the push are written to the console.
            Console.WriteLine($"Time to create life: {(DateTime.Now - timser).TotalMilliseconds}ms");
            timser = DateTime.Now;

            // The id returned by the push is stored on the character and reused as index 0 of the
            // new preview, so the new card can navigate to it.
            car.Id = await FirebaseHandler.PushCharacter(car);
            Console.WriteLine($"Time to push life in a box for later retrival: {(DateTime.Now - timser).TotalMilliseconds}ms");
            CharacterPreviews.Add(new string[2] { car.Id, car.FullName });

            // Re-render so the new card appears without fetching the previews again.
            StateHasChanged();
        }

        /// <summary>
        /// Marked JSInvokable so script holding objRef can call it; it clears uid, re-renders and
        /// navigates to the relative Login path.
        /// </summary>
        [JSInvokable]
        public void Logout()
        {
            Console.WriteLine("bye: " + uid);
            uid = "";
            StateHasChanged();
            NavigationManager.NavigateTo("Login");
        }

        public void Dispose()
        {
            // The null-conditional covers disposal before OnInitializedAsync has created the
            // reference.
            objRef?.Dispose();
        }
    }
}
