/*
 * Preview of one prayer; it takes the prayer, a stateHasChanged callback and the hover container.
 */
using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Shared.Previews
{
    public partial class PreviewPrayer : ComponentBase
    {
        [Parameter]
        public Prayer pr { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }
    }
}
