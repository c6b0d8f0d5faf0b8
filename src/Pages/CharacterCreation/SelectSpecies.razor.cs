/*
 * Loads the species table from the stage and keeps its names as the selectable choices; confirm
 * sends the chosen name back to the stage and calls Next if set.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Linq;
using System.Threading.Tasks;
namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectSpecies : ComponentBase
    {
        [Parameter]
        public ISelectSpeciesStage Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        (int, string)[] table;
        string randomChoice;
        string[] choices;
        string choice = "";

        protected override Task OnParametersSetAsync()
        {
            this.Stage.SpeciesTable(out this.table);

            // Only the name half of each entry becomes a choice; the number half remains in table.
            this.choices = this.table.Select(x => x.Item2).ToArray();
            return base.OnParametersSetAsync();
        }

        private void confirm()
        {
            this.Stage.SelectSpecies(choice);
            this.Next?.Invoke();
        }
    }
}
