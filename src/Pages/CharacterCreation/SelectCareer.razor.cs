/*
 * Career step of the wizard. It loads the career table when parameters arrive, lets the player
 * roll careers, and on confirm passes the chosen name to the stage and calls Next.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Linq;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectCareer : ComponentBase
    {
        [Parameter]
        public ISelectCareerStage Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        (Career, int)[] table;
        string[] rolled;
        string choice = "";

        protected override void OnParametersSet()
        {
            Stage.GetCareerTable(out table);
            base.OnParametersSet();
        }

        private void Roll()
        {
            Stage.RandomCareer(out rolled);
            // The first roll preselects the first rolled career only if nothing is chosen yet;
            // later rolls keep the player's choice.
            if (choice == "")
                choice = rolled[0];
        }

        private void confirm()
        {
            Stage.Career(choice);
            Next?.Invoke();
        }
    }
}
