/*
 * Final creation step that rolls random age, height, eye colour and hair colour on the stage each
 * time parameters are set. Finish applies the typed name, builds the character from the stage,
 * stores it through FirebaseHandler and navigates to that character's page under the user id.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Net.Http;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectCosmetics : ComponentBase
    {
        private string Name;

        [Parameter]
        public ISelectCosmeticStage Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        [Parameter]
        public string uid { get; set; }

        protected override void OnParametersSet()
        {
            Stage.RandomAge();
            Stage.RandomHeight();
            Stage.RandomEyeColor();
            Stage.RandomHairColor();
            base.OnParametersSet();
        }

        private async void Finish()
        {
            Stage.SetName(Name);
            var c = this.Stage.GoToFinal().Create();
            // The id returned by the push goes onto the character and also forms the route below.
            c.Id = await FirebaseHandler.PushCharacter(c);

            NavigationManager.NavigateTo($"{uid}/Character/{c.Id}", false, false);
        }

        [Inject]
        NavigationManager NavigationManager { get; set; }
    }
}
