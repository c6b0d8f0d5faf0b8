/*
 * Code-behind for one skill, with the shared hover container and a parent re-render callback
 * passed in as parameters.
 */
using Microsoft.AspNetCore.Components;
using System;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    //Describes a single skill.
    public partial class SkillComponent : ComponentBase
    {
        [Parameter]
        public Skill sk { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }
    }
}
