/*
 * Species-talents step: each entry of tals is a group of talents, and choices holds one talent
 * name per group for SelectTalents.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Linq;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectSpeciesTalents : ComponentBase
    {
        [Parameter]
        public ISelectSpeciesTalentsStage Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        Talent[][] tals;
        string[] choices;

        protected override void OnParametersSet()
        {
            Stage.AvailableTalents(out tals);
            // Groups with a single talent are prefilled; larger groups start as null until the
            // player picks one.
            choices = tals.Select(x => x.Length == 1 ? x[0].Name : null).ToArray();
            base.OnParametersSet();
        }

        private void confirm()
        {
            Stage.SelectTalents(choices);
            Next?.Invoke();
        }
    }
}
