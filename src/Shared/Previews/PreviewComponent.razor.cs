using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Shared.Previews
{
    /// <summary> The side panel: shows the preview of the element on top of the hover container. </summary>
    public partial class PreviewComponent : ComponentBase
    {
        /// <summary>
        /// Typed as object because it can be any previewable item, including the dummy markers.
        /// </summary>
        [Parameter]
        public object element { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Character character { get; set; }
    }
}
