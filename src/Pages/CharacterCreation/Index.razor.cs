/*
 * Code-behind of the character-creation page. It builds a CharacterCreator for the uid from the
 * route, tracks which wizard step is shown, and wires the hover container so that hovering
 * refreshes only the preview panel. The Firebase JavaScript side is given a .NET reference to this
 * page, and Dispose releases it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Threading.Tasks;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class Index : ComponentBase, System.IDisposable
    {
        /// <summary>
        /// Eleven headings for the wizard's steps.
        /// </summary>
        private static readonly string[] Titles =
        {
            "Species", "Career", "Characteristics", "Fate and Resilience", "Species Skills", "Species Talents",
            "Random Talents", "Career Skills", "Career Talent", "Characteristic Advances", "Name"
        };

        [Parameter]
        public string uid { get; set; }

        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        private CharacterCreator creator;
        private HoverContainer hc;
        private WizardPreview panel;
        private int step;
        DotNetObjectReference<Index> objRef;

        protected override async Task OnInitializedAsync()
        {
            creator = (CharacterCreator)CharacterCreator.CharacterBuilder(uid);
            // panel is read only when a hover fires, not here, so it only needs to be set by that
            // time.
            hc = new HoverContainer() { stateHasChanged = () => panel.Refresh() };
            objRef = DotNetObjectReference.Create(this);
            await FirebaseHandler.Initialize(JsRuntime, objRef);
            await base.OnInitializedAsync();
        }

        private void NextStep()
        {
            // Each call moves one step forward; nothing here caps step at the number of titles.
            step++;
            StateHasChanged();
        }

        public void Dispose()
        {
            objRef?.Dispose();
        }
    }
}
