/*
 * Lets the player spend a pool of Points (40) over groups of skill names supplied by the stage.
 * Allocations is a jagged array shaped like Choices and rebuilt with zeros on every parameter set,
 * so [i][j] in both name the same skill. On confirm, positive allocations become name and amount
 * pairs that go to the stage before Next is called.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Linq;
using System.Threading.Tasks;
namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectSkillAllocation : ComponentBase
    {
        private const int Points = 40;
        private const int Max = 10;

        [Parameter]
        public ISelectSkillAllocationStage Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        private string[][] Choices;
        private int[][] Allocations;

        /// <summary>
        /// Totals every group; e.g. 10 and 5 in one group plus 8 in another gives 23, so remaining
        /// is 40 - 23 = 17.
        /// </summary>
        private int sum => Allocations.Sum(x => x.Sum());
        private int remaining => Points - sum;

        protected override Task OnParametersSetAsync()
        {
            Stage.AvailableSkills(out Choices);

            Allocations = new int[Choices.Length][];
            for (int i = 0; i < Allocations.Length; i++)
            {
                Allocations[i] = new int[Choices[i].Length];
            }

            return base.OnParametersSetAsync();
        }

        private void confirm()
        {
            var arr = new System.Collections.Generic.List<(string a, int b)>();

            for (int i = 0; i < Choices.Length; i++)
            {
                for (int j = 0; j < Choices[i].Length; j++)
                {
                    if (Allocations[i][j] > 0)
                    {
                        arr.Add((Choices[i][j], Allocations[i][j]));
                        break;
                    }
                }
            }

            Stage.AllocateSkills(arr.ToArray());
            this.Next?.Invoke();
        }
    }
}
