/*
 * Lets the player add bonus points to fate and resilience above the minimums the stage reports,
 * with both values starting at those minimums; Confirm passes the fate increase to the stage and
 * calls Next if set.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Threading.Tasks;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectExtraPoints : ComponentBase
    {
        [Parameter]
        public ISelectExtraPointsStage Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        /// <summary>
        /// Spent points are the increases over both minimums; e.g. bonus 3, fate raised by 1 and
        /// resilience by 1 leaves 3 - (1 + 1) = 1.
        /// </summary>
        private int remain => this.bonus - (this.fate - minFate + (this.resilience - minResilience));

        private int minFate;
        private int minResilience;

        private int bonus;
        private int fate;
        private int resilience;

        protected override Task OnParametersSetAsync()
        {
            this.Stage.FateAndResilience(out minFate, out minResilience);
            fate = minFate;
            resilience = minResilience;


            this.Stage.ExtraPoints(out bonus);

            return base.OnParametersSetAsync();
        }

        void Confirm()
        {
            this.Stage.ExtraPointsAllocate(fate - minFate);
            this.Next?.Invoke();
        }
    }
}
