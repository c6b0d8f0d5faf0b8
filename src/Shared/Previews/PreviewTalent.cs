/*
 * Displays one Talent: its name, maximum and test, an action row for learning or advancing it, and
 * its description. The button handlers are inline lambdas that change the Talent and then call
 * stateHasChanged so the caller can refresh.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WFRP_Character_Sheet.Shared.Previews
{
    public class PreviewTalent : ComponentBase
    {
        [Parameter]
        public Talent tl { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            builder.OpenElement(1, "h1");
            builder.AddContent(2, tl.Name);
            builder.CloseElement();
            builder.AddMarkupContent(3, "\r\n    <div class=\"divider\"></div>\r\n    ");

            builder.OpenElement(4, "div");
            builder.OpenElement(5, "h6");
            builder.AddAttribute(6, "style", "margin:0.5rem;");
            builder.AddContent(7, "Max: ");
            // MaxDisplay is shown exactly as Talent provides it; this component does no
            // calculation of its own.
            builder.AddContent(8, tl.MaxDisplay);
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n        ");
            builder.OpenElement(10, "h6");
            builder.AddAttribute(11, "style", "margin:0.5rem;");
            builder.AddContent(12, "Test: ");
            builder.AddContent(13, tl.Test);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(14, "\r\n    <div class=\"divider\"></div>");

            // Learning wins over advancing. The advance row appears only when the talent can't be
            // added but can advance, and no row appears when both are false.
            if (tl.CanAddToCharacter)
            {
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "style", "display:flex; flex-direction:row; justify-content:space-around");
                builder.OpenElement(17, "h5");
                builder.AddAttribute(18, "style", "margin-top: auto; margin-bottom: auto");
                builder.AddContent(19, "Cost to Learn: ");
                builder.AddContent(20, tl.CostToAddToCharacter);
                builder.AddContent(21, "XP");
                builder.CloseElement();
                builder.AddMarkupContent(22, "\r\n            ");
                builder.OpenElement(23, "button");
                // stateHasChanged is invoked without a null check, so this button requires the
                // parameter to be set. If the callback is missing, a NullReferenceException is
                // thrown after AddToCharacter has already run.
                builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { tl.AddToCharacter(); stateHasChanged.Invoke(); }));
                builder.AddContent(25, "Learn");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(26, "<div class=\"divider\"></div>");
            }
            else if (tl.CanAdvance)
            {
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "style", "display:flex; flex-direction:row; justify-content:space-around");
                builder.OpenElement(29, "h5");
                builder.AddAttribute(30, "style", "margin-top: auto; margin-bottom: auto");
                builder.AddContent(31, "Cost to Advance: ");
                builder.AddContent(32, tl.CostToAdvance);
                builder.AddContent(33, "XP");
                builder.CloseElement();
                builder.AddMarkupContent(34, "\r\n            ");
                builder.OpenElement(35, "button");
                // The same requirement as the Learn button applies: Advance runs first, then the
                // callback, which must be non-null.
                builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { tl.Advance(); stateHasChanged.Invoke(); }));
                builder.AddContent(37, "Advance");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(38, "<div class=\"divider\"></div>");
            }

            builder.OpenElement(39, "p");
            // Added as plain content, so HTML in the description is encoded, unlike in the skill
            // and spell previews.
            builder.AddContent(40, tl.Description);
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
