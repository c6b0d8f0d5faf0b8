/*
 * Page that loads one stored character for a user and holds the hover state shared by its child
 * components. On initialisation it builds a hover container wired to this page's re-render,
 * registers a .NET object reference through the Firebase handler via JS interop, then fetches the
 * character by uid and CharacterId. When no character comes back, it sends the user to Login.
 * Dispose releases the interop reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Threading.Tasks;
using WFRP_Character_Sheet.Shared.Previews;
using System;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class Index : ComponentBase, IDisposable
    {
        [Parameter]
        public string uid { get; set; }

        [Parameter]
        public string CharacterId { get; set; }= "what?";
        private Character c;
        DotNetObjectReference<Index> objRef;
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }
        
        private HoverContainer hc;

        private async void GetUserCharacter(string cid)
        {
            c = await FirebaseHandler.GetUserCharacter(uid, cid);
            StateHasChanged();
        }

        protected override async Task OnInitializedAsync()
        {
            hc = new HoverContainer() { stateHasChanged = StateHasChanged };
            objRef = DotNetObjectReference.Create(this);
            await FirebaseHandler.Initialize<CharacterView.Index>(JsRuntime, objRef);
            StateHasChanged();
            c = await FirebaseHandler.GetUserCharacter(uid, CharacterId);
            Console.WriteLine(c);
            Console.WriteLine(CharacterId);
            Console.WriteLine(uid);
            if (c == null)
            {
                // Navigates without forcing a full page load and without replacing the current
                // history entry.
                NavigationManager.NavigateTo("Login",false,false);
            }
            StateHasChanged();
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Gives the CSS class "hovering" while the shared container reports a hover, otherwise an
        /// empty string.
        /// </summary>
        private string hoverClass
        {
            get
            {
                if (!hc.Hovering)
                    return "";
                return "hovering";
            }
        }

        public void Test()
        {
        }

        public void Dispose()
        {
            objRef?.Dispose();
        }
    }
}
