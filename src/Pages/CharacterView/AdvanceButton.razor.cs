/*
 * Renders a "+" button that advances an IAdvanceable object, shown only while the object reports
 * that it can advance. A click calls Advance, hides the hover container when no further advance is
 * possible, and then runs the parent's stateHasChanged callback. rawHtml builds an XP-cost heading
 * from CostToAdvance.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public class AdvanceButton : ComponentBase
    {
        [Parameter]
        public IAdvanceable obj { get; set; }

        [Parameter]
        public System.Action stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, @"<style>
    .advance-button {
        position: relative;
        z-index: 100;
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
            // When CanAdvance is false, only the style block is emitted and no clickable element
            // exists.
            if (this.obj.CanAdvance)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "advance-button vertical-center");
                // The receiver is this component, so Blazor redraws it after the click, and the
                // button disappears if the advance used up CanAdvance.
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, clicked));
                builder.AddMarkupContent(4, "<b>+</b>");
                builder.CloseElement();
            }
        }

        public string rawHtml()
        {
            return $"<h3 style=\"margin-bottom: 0px;\">{this.obj.CostToAdvance} XP</h3>";
        }

        public void clicked()
        {
            this.obj.Advance();
            // Checked after Advance, because Advance is what can turn CanAdvance false.
            if (!this.obj.CanAdvance)
            {
                this.hc.HideHover();
            }
            // The null-conditional call makes the parent callback optional.
            this.stateHasChanged?.Invoke();
        }
    }
}
