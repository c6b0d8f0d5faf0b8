/*
 * Preview of one characteristic; it takes the characteristic, a stateHasChanged callback and the
 * hover container.
 */
using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Shared.Previews
{
    public partial class PreviewCharacteristic : ComponentBase
    {
        [Parameter]
        public Characteristic ch { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }
    }
}
