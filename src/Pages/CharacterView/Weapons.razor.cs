/*
 * Weapons panel of the character view; it takes the character, the hover container and a
 * stateHasChanged callback from its parent.
 */
using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class Weapons : ComponentBase
    {
        [Parameter]
        public Character character { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }
    }
}
