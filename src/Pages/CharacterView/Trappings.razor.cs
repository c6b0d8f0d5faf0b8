/*
 * Holds the trappings view's parameters and creates one TrappingContainer with the component, the
 * type whose trapping field carries drag state.
 */
using Microsoft.AspNetCore.Components;
using System;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class Trappings
    {
        [Parameter]
        public Character? character { get; set; } = null;

        [Parameter]public Action? stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        public TrappingContainer tc { get; set; } = new TrappingContainer();
    }
}
