/*
 * Career-talent step: it fetches the talent names the stage offers, and on confirm hands the
 * chosen name to SelectTalent and moves on through Next.
 */
using Microsoft.AspNetCore.Components;
using System;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectCareerTalent : ComponentBase
    {
        [Parameter]
        public ISelectTalentStage Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        string[] talents;
        /// <summary>
        /// Starts as null, so confirming before a pick passes null to SelectTalent.
        /// </summary>
        string choice;

        protected override void OnParametersSet()
        {
            Stage.AvailableTalents(out talents);
            base.OnParametersSet();
        }

        private void confirm()
        {
            Stage.SelectTalent(choice);
            Next?.Invoke();
        }
    }
}
