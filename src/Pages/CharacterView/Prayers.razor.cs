/*
 * Code-behind for the prayers section, receiving the character, the page's shared hover container
 * and a re-render callback.
 */
using Microsoft.AspNetCore.Components;
using System;
using WFRP_Character_Sheet.Shared.Previews;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class Prayers: ComponentBase
    {
        [Parameter]
        public Character character { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }
    }
}
