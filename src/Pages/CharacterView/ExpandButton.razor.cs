/*
 * Holds an expand flag and a clicked callback taking a bool, both given by the parent.
 */
using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class ExpandButton : ComponentBase
    {
        [Parameter]
        public bool expand { get; set; }

        [Parameter]
        public Action<bool> clicked { get; set; }
    }
}
