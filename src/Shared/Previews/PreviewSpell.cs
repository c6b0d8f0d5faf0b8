/*
 * Displays one Spell: name and lore, casting number, range, target and duration, a memorize action
 * when the spell can be added, then its description. Range, target and duration each show the
 * processed value, with the raw value in parentheses only when the two differ. The Memorize button
 * calls into the Spell and then the optional stateHasChanged callback so the caller can refresh.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WFRP_Character_Sheet.Shared.Previews
{
    public class PreviewSpell : ComponentBase
    {
        [Parameter]
        public Spell sp { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<style></style>\r\n\r\n");
            builder.OpenElement(1, "div");

            builder.OpenElement(2, "h1");
            builder.AddAttribute(3, "style", "margin-bottom:0");
            builder.AddContent(4, sp.Name);
            builder.CloseElement();
            builder.AddMarkupContent(5, "\r\n    ");
            builder.OpenElement(6, "h3");
            builder.AddAttribute(7, "style", "margin-top:0");
            // Enum.GetName returns the enum member's name for Lore, or null when no member
            // matches, which renders as nothing.
            builder.AddContent(8, Enum.GetName(typeof(SpellLore), sp.Lore));
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n    <div class=\"divider\"></div>\r\n    ");

            builder.OpenElement(10, "div");
            builder.OpenElement(11, "h6");
            builder.AddAttribute(12, "style", "margin:0.5rem;");
            builder.AddContent(13, "CN: ");
            builder.AddContent(14, sp.CN);
            builder.CloseElement();
            builder.AddMarkupContent(15, "\r\n        ");
            builder.OpenElement(16, "h6");
            builder.AddAttribute(17, "style", "margin:0.5rem;");
            builder.AddContent(18, "Range: ");
            builder.AddContent(19, sp.RangeProcessed);
            builder.AddContent(20, " ");
            // String equality decides the suffix. With RangeProcessed "X" and Range "Y", the line
            // reads "Range: X (Y)"; when they are equal it reads "Range: X" followed by a space.
            // Target and Duration below follow the same rule.
            builder.AddContent(21, sp.Range == sp.RangeProcessed ? "" : "(" + sp.Range + ")");
            builder.CloseElement();
            builder.AddMarkupContent(22, "\r\n        ");
            builder.OpenElement(23, "h6");
            builder.AddAttribute(24, "style", "margin:0.5rem;");
            builder.AddContent(25, "Target: ");
            builder.AddContent(26, sp.TargetProcessed);
            builder.AddContent(27, " ");
            builder.AddContent(28, sp.Target == sp.TargetProcessed ? "" : "(" + sp.Target + ")");
            builder.CloseElement();
            builder.AddMarkupContent(29, "\r\n        ");
            builder.OpenElement(30, "h6");
            builder.AddAttribute(31, "style", "margin:0.5rem;");
            builder.AddContent(32, "Duration: ");
            builder.AddContent(33, sp.DurationProcessed);
            builder.AddContent(34, " ");
            builder.AddContent(35, sp.Duration == sp.DurationProcessed ? "" : "(" + sp.Duration + ")");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(36, "\r\n    <div class=\"divider\"></div>");

            // Spells have no advance branch. When CanAddToCharacter is false, no action row or
            // extra divider appears.
            if (sp.CanAddToCharacter)
            {
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "style", "display:flex; flex-direction:row; justify-content:space-around");
                builder.OpenElement(39, "h5");
                builder.AddAttribute(40, "style", "margin-top: auto; margin-bottom: auto");
                builder.AddContent(41, "Cost to Memorize: ");
                builder.AddContent(42, sp.CostToAddToCharacter);
                builder.AddContent(43, "XP");
                builder.CloseElement();
                builder.AddMarkupContent(44, "\r\n            ");
                builder.OpenElement(45, "button");
                builder.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, adds));
                builder.AddContent(47, "Memorize");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(48, "<div class=\"divider\"></div>");
            }

            builder.OpenElement(49, "p");
            // The cast to MarkupString inserts Description as raw HTML, so its markup is rendered
            // rather than shown as text.
            builder.AddContent(50, (MarkupString)sp.Description);
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Adds the spell through the model, then notifies the parent if a callback was supplied.
        /// </summary>
        private void adds()
        {
            sp.AddToCharacter();
            stateHasChanged?.Invoke();
        }
    }
}
