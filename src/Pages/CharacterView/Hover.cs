/*
 * Wraps a render fragment from its parent as its displayed content.
 */
using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class Hover : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildComponent { get; set; }
    }
}
