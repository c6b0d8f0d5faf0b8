/*
 * Test page that builds a random character during initialisation and renders a PreviewComponent
 * for one of its trappings, inside a column 20% of the screen wide on the right. The preview
 * receives this page's StateHasChanged and a new HoverContainer as parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WFRP_Character_Sheet.Shared.Previews;
using System.Threading.Tasks;

namespace WFRP_Character_Sheet.Pages.Testing
{
    public class Index : ComponentBase
    {
        /// <summary>
        /// Assigned in OnInitializedAsync before its first await, so it is already set when
        /// BuildRenderTree first reads it.
        /// </summary>
        private Character c;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", "width:20%; margin-left:auto; height:100vh;");
            builder.OpenComponent<PreviewComponent>(2);
            // This argument is evaluated again on every render, so the element passed to the
            // preview is chosen anew each time the page redraws.
            builder.AddAttribute(3, "element", (object)ListExtension.Random(c.Trappings));
            builder.AddAttribute(4, "stateHasChanged", new System.Action(StateHasChanged));
            // A new HoverContainer is created on each render, so no hover state carries over
            // between renders.
            builder.AddAttribute(5, "hc", new HoverContainer());
            builder.CloseComponent();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // The builder steps run in the order written: RandomSkillAllocation is called three
            // times, RandomCharacteristics twice, and AddXP(3000) is applied before Create
            // produces the character.
            c = CharacterCreator
                .CharacterBuilder(null)
                .RandomSpecies()
                .RandomCareer()
                .RandomCharacteristics()
                .RandomExtraPointsAllocation()
                .RandomSkillAllocation()
                .RandomSkillAllocation()
                .RandomTalents()
                .RandomRandomTalents()
                .RandomSkillAllocation()
                .RandomTalent()
                .RandomCharacteristics()
                .RandomWealth()
                .RandomName()
                .RandomAge()
                .RandomHeight()
                .RandomHairColor()
                .RandomEyeColor()
                .AddXP(3000)
                .Create();


            await base.OnInitializedAsync();
        }
    }
}
