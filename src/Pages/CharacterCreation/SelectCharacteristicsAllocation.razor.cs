/*
 * Lets the player spread a fixed pool of Points (5) over the characteristics the stage offers.
 * OnParametersSet fetches the names and rebuilds one zeroed counter per name, so Allocations stays
 * index-aligned with chars and earlier entries are dropped; confirm pairs each name with its
 * counter, passes the pairs through the stage chain, then calls Next.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Linq;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectCharacteristicsAllocation : ComponentBase
    {
        private string[] chars;
        private int[] Allocations;

        [Parameter]
        public ISelectCharacteristicsAllocationStage Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        /// <summary>
        /// Points still unspent; e.g. allocations 2, 1, 0 give 5 - 3 = 2.
        /// </summary>
        private int remaining => Points - Allocations.Sum();
        private const int Points = 5;
        private const int Max = 5;

        protected override void OnParametersSet()
        {
            Stage.AvailableCharacteristic(out chars);

            Allocations = new int[chars.Length];

            base.OnParametersSet();
        }

        private void confirm()
        {
            var res = new (string a, int b)[chars.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                res[i] = (chars[i], Allocations[i]);
            }
            this.Stage.SelectCharacteristics(res).RandomWealth().EnterCosmeticSimultainusly();
            this.Next();
        }
    }
}
