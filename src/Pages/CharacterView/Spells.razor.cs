/*
 * Holds the spells view's parameters: the character, the shared hover container and a callback
 * that asks the parent to re-render.
 */
using Microsoft.AspNetCore.Components;
using static System.Collections.Specialized.BitVector32;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class Spells
    {
        [Parameter]
        public Character? character { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action? stateHasChanged { get; set; }

    }
}
