/*
 * Shows groups of talents from the stage and records which talents the player ticks, passing the
 * flag grid back to the stage on Confirm. choices has the same shape as tals, one flag per talent,
 * so [i][j] in both refer to the same talent.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectRandomTalents : ComponentBase
    {
        [Parameter]
        public ISelectRandomTalentsStage Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        Talent[][] tals;
        bool[][] choices;

        /// <summary>
        /// Confirm stays disabled until every group has at least one talent ticked.
        /// </summary>
        bool disabled() => !choices.All(x => x.Any(xx => xx));

        protected override Task OnParametersSetAsync()
        {
            // Loaded only the first time, so later parameter updates keep the player's ticks.
            if (tals == null)
            {
                this.Stage.AvailableTalents(out tals);

                this.choices = new bool[tals.Length][];

                for (int i = 0; i < choices.Length; i++)
                {
                    this.choices[i] = new bool[tals[i].Length];
                    // A group holding a single talent starts ticked; larger groups start with
                    // nothing ticked.
                    this.choices[i][0] = this.choices[i].Length == 1;
                }

            }
            return base.OnParametersSetAsync();
        }

        private void Confirm()
        {
            this.Stage.Choose(choices);
            this.Next?.Invoke();
        }

        private void ShowFirstTalentGroup()
        {
            hc.ShowHover(tals[0]);
        }
    }
}
