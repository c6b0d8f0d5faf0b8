/*
 * Characteristics step. It shows the base characteristics, rolls a set of values, and lets the
 * player swap two rolls by clicking one and then the other before confirming the arrangement.
 */
using Microsoft.AspNetCore.Components;
using System;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectCharacteristics : ComponentBase
    {
        [Parameter]
        public ISelectCharacteristicsStage Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        Characteristic[] characteristics;
        int[] rolls;
        int? picked;

        protected override void OnParametersSet()
        {
            Stage.BaseCharacteristics(out characteristics);
            base.OnParametersSet();
        }

        private void Roll()
        {
            Stage.RolledCharacteristics(out var rolled);
            // The clone keeps the swaps local instead of changing the array the stage handed out.
            rolls = (int[])rolled.Clone();
        }

        private void Pick(int i)
        {
            if (picked == null)
            {
                // The first click only remembers an index; the second swaps the two values and
                // clears it. Clicking the same one twice swaps a value with itself, which changes
                // nothing.
                picked = i;
                return;
            }
            (rolls[i], rolls[picked.Value]) = (rolls[picked.Value], rolls[i]);
            picked = null;
        }

        private void confirm()
        {
            Stage.RolledCharacteristics(rolls);
            Next?.Invoke();
        }
    }
}
