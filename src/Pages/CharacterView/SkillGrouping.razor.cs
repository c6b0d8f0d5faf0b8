/*
 * Collapsible group of skills: it sizes itself from the group's child count, sets its expanded
 * state on click and re-renders, and builds hover HTML from the group name.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using static WFRP_Character_Sheet.Skill;
using WFRP_Character_Sheet.Shared.Previews;
using System;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    // Describes a group of skills, en masse.
    public partial class SkillGrouping : ComponentBase
    {
        private bool expanded;
        private int height;
        [Inject]
        private IJSRuntime JsRuntime { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public WFRP_Character_Sheet.SkillGrouping SG { get; set; }

        protected override void OnParametersSet()
        {
            // Each child skill adds 18, so a group of 5 children gets a height of 90.
            height = SG.ChildSkills.Count * 18;
            base.OnParametersSet();
        }
        private void clicked(bool x)
        {
            expanded = x;
            StateHasChanged();
        }


        private string GetSkillNameHover()
        {
            // Assumes at least one child skill, since the hover shows the first child's
            // description under the group name.
            return "<h3>" + SG.ToString() + "</h3>" + SG.ChildSkills[0].Description;
        }
    }
}
