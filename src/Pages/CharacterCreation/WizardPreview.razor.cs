using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    /// <summary> The wizard's side panel: re-renders alone on hover, so the steps keep their inputs. </summary>
    public partial class WizardPreview : ComponentBase
    {
        [Parameter]
        public HoverContainer hc { get; set; }

        /// <summary>
        /// Public so the hover callback can re-render just this panel.
        /// </summary>
        public void Refresh() => StateHasChanged();
    }
}
