/*
 * Shows a detail panel for one Skill: name and current value, characteristic, type and advancement
 * count, then a learn or advance action, any bonus-SL conditions and the description. The Learn
 * and Advance buttons call into the Skill and then the optional stateHasChanged callback so the
 * surrounding view can refresh. Bonus-SL text goes through CollapseSpecialConditionsAndFormat
 * first, which merges every "+n SL" line into one total shown first.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WFRP_Character_Sheet.Shared.Previews
{
    public class PreviewSkill : ComponentBase
    {
        [Parameter]
        public Skill sk { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            builder.OpenElement(1, "div");
            builder.OpenElement(2, "h1");
            builder.AddContent(3, sk.ToString());
            builder.AddContent(4, " ");
            builder.AddContent(5, sk.CurrentValue);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(6, "\r\n    <div class=\"divider\"></div>\r\n    ");

            builder.OpenElement(7, "div");
            builder.OpenElement(8, "h6");
            builder.AddAttribute(9, "style", "margin:0.5rem;");
            builder.AddContent(10, "Characteristic: ");
            builder.AddContent(11, Characteristic.ShortToLong(sk.CharacteristicShortName));
            builder.CloseElement();
            // The row with the characteristic's value appears only when the skill has a Parent.
            // Without one, only the characteristic name is listed.
            if (sk.Parent != null)
            {
                builder.OpenElement(12, "h6");
                builder.AddAttribute(13, "style", "margin:0.5rem;");
                builder.AddContent(14, Characteristic.ShortToLong(sk.CharacteristicShortName));
                builder.AddContent(15, ": ");
                builder.AddContent(16, sk.CharacteriticValue);
                builder.CloseElement();
            }
            builder.OpenElement(17, "h6");
            builder.AddAttribute(18, "style", "margin:0.5rem;");
            builder.AddContent(19, "Type: ");
            builder.AddContent(20, sk.Basic ? "Basic" : "Advanced");
            builder.CloseElement();
            builder.AddMarkupContent(21, "\r\n        ");
            builder.OpenElement(22, "h6");
            builder.AddAttribute(23, "style", "margin:0.5rem;");
            builder.AddContent(24, "Advancements: ");
            builder.AddContent(25, sk.Advancements.Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(26, "\r\n    <div class=\"divider\"></div>");

            // Learning takes precedence. A skill that can be added shows only the learn cost and
            // button. The advance row appears only when the skill cannot be added but can advance,
            // and if neither holds, no action row or extra divider is drawn.
            if (sk.CanAddToCharacter)
            {
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "style", "display:flex; flex-direction:row; justify-content:space-around");
                builder.OpenElement(29, "h5");
                builder.AddAttribute(30, "style", "margin-top: auto; margin-bottom: auto");
                builder.AddContent(31, "Cost to Learn: ");
                builder.AddContent(32, sk.CostToAddToCharacter);
                builder.AddContent(33, "XP");
                builder.CloseElement();
                builder.AddMarkupContent(34, "\r\n            ");
                builder.OpenElement(35, "button");
                builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, adds));
                builder.AddContent(37, "Learn");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(38, "<div class=\"divider\"></div>");
            }
            else if (sk.CanAdvance)
            {
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "style", "display:flex; flex-direction:row; justify-content:space-around");
                builder.OpenElement(41, "h5");
                builder.AddAttribute(42, "style", "margin-top: auto; margin-bottom: auto");
                builder.AddContent(43, "Cost to Advance: ");
                builder.AddContent(44, sk.CostToAdvance);
                builder.AddContent(45, "XP");
                builder.CloseElement();
                builder.AddMarkupContent(46, "\r\n            ");
                builder.OpenElement(47, "button");
                builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, advns));
                builder.AddContent(49, "Advance");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(50, "<div class=\"divider\"></div>");
            }

            // The whole section, including its trailing divider, is skipped when the condition
            // text is null or empty.
            if (!string.IsNullOrEmpty(sk.SpecialConditionsForBonusSL.Value))
            {
                foreach (var special in CollapseSpecialConditionsAndFormat(sk.SpecialConditionsForBonusSL))
                {
                    builder.OpenElement(51, "div");
                    builder.AddContent(52, special);
                    builder.CloseElement();
                }
                builder.AddMarkupContent(53, "<div class=\"divider\"></div>");
            }

            builder.OpenElement(54, "p");
            // The cast to MarkupString inserts Description as raw HTML rather than encoded text.
            builder.AddContent(55, (MarkupString)sk.Description);
            builder.CloseElement();

            // Specialisations must be non-null. An empty array hides the section; otherwise the
            // names are listed separated by commas.
            if (sk.Specialisations.Length != 0)
            {
                builder.AddMarkupContent(56, "<div class=\"divider\" style=\"margin-top:auto\"></div>\r\n        ");
                builder.OpenElement(57, "p");
                builder.AddMarkupContent(58, "\r\n            Specialisations: ");
                builder.AddContent(59, String.Join(", ", sk.Specialisations));
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Advances the skill, then asks the parent to re-render. The callback is optional and is
        /// skipped when null.
        /// </summary>
        private void advns()
        {
            sk.Advance();
            stateHasChanged?.Invoke();
        }

        /// <summary>
        /// Follows the same pattern as advns, but adds the skill to the character instead of
        /// advancing it.
        /// </summary>
        private void adds()
        {
            sk.AddToCharacter();
            stateHasChanged?.Invoke();
        }

        /// <summary>
        /// Splits the text on newlines and trims each line, which also drops the '\r' of CRLF text.
        /// Lines that start with '+' and end with " SL" are summed rather than kept. The part
        /// before the first space goes to int.Parse, which accepts the leading plus and throws
        /// FormatException if the part is not an integer. Other lines, blank ones included, are
        /// kept in order. For "+1 SL\nIn darkness\n+2 SL" the result is ["+3 SL", "In darkness"]. A
        /// total of zero adds no line.
        /// </summary>
        private List<string> CollapseSpecialConditionsAndFormat(string str)
        {
            if (string.IsNullOrEmpty(str))
                return new List<string>();

            var strings = str.Split('\n');
            List<string> list = new List<string>();
            int boost = 0;

            foreach (var line in strings)
            {
                var trimmed = line.Trim();
                if (trimmed.StartsWith('+') && trimmed.EndsWith(" SL"))
                {
                    boost += int.Parse(trimmed.Substring(0, trimmed.IndexOf(' ')));
                }
                else
                    list.Add(trimmed);
            }
            if (boost > 0)
                list.Insert(0, $"+{boost} SL");
            return list;
        }
    }
}
