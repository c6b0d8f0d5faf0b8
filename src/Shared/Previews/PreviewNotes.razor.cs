/*
 * Notes preview; it takes the character and a stateHasChanged callback from its parent.
 */
using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Shared.Previews
{
    public partial class PreviewNotes : ComponentBase
    {
        [Parameter]
        public Character character { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }
    }
}
