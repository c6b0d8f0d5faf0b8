/*
 * Renders a small bold "+" button that adds an IAddable object to the character when clicked. A
 * click calls AddToCharacter, hides the hover container once the object can no longer be added,
 * and then runs the parent's stateHasChanged callback so the parent redraws too. rawHtml builds an
 * XP-cost heading from the same object.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    [Route("/addToCharacterButton")]
    public class AddToCharacterButton : ComponentBase
    {
        /// <summary>
        /// Must be set before a click or a rawHtml call, since both use it without a null check.
        /// </summary>
        [Parameter] public IAddable obj { get; set; }
        /// <summary>
        /// Optional; the null-conditional call in clicked skips it when unset.
        /// </summary>
        [Parameter] public System.Action  stateHasChanged { get; set; }
        /// <summary>
        /// Used only when a click leaves the object unable to be added again.
        /// </summary>
        [Parameter] public HoverContainer hc { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, @"<style>
    .addToCharacter-button {
        background-color: var(--accent-color);
        color: var(--text-color);
        width: 20px;
        height: 20px;
        text-align: center;
        vertical-align: middle;
        line-height: 20px;
        border-radius: 4px;
        font-size: 20px;
        margin: auto;
        vertical-align: middle;
        -webkit-touch-callout: none; /* iOS Safari */
        -webkit-user-select: none; /* Safari */
        -khtml-user-select: none; /* Konqueror HTML */
        -moz-user-select: none; /* Old versions of Firefox */
        -ms-user-select: none; /* Internet Explorer/Edge */
        user-select: none; /* Non-prefixed version, currently
                                  supported by Chrome, Edge, Opera and Firefox */
    }
</style>");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "addToCharacter-button vertical-center");
            // Because the callback is created with this component as receiver, Blazor also redraws
            // this component after clicked returns.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, clicked));
            builder.AddMarkupContent(4, "<b>+</b>");
            builder.CloseElement();
        }

        public string rawHtml()
        {
            // CostToAddToCharacter is formatted into the heading as is, e.g. 100 gives "100 XP".
            return $"<h3 style=\"margin-bottom: 0px;\">{this.obj.CostToAddToCharacter} XP</h3>";
        }

        public void clicked()
        {
            this.obj.AddToCharacter();
            // CanAddToCharacter is read after AddToCharacter, so it reflects the state the add has
            // just produced.
            if (!this.obj.CanAddToCharacter)
            {
                this.hc.HideHover();
            }
            this.stateHasChanged?.Invoke();
        }
    }
}
