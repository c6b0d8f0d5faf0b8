using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Shared.Previews
{
    /// <summary> A collapsible section with a clickable header. </summary>
    public partial class Drawer : ComponentBase
    {
        [Parameter]
        public string Header { get; set; }

        [Parameter]
        public string Style { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Drawers start expanded. The state belongs to each instance and is not a parameter.
        /// </summary>
        private bool open = true;
    }
}
