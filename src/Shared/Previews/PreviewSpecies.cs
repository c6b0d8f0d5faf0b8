/*
 * Renders a species summary as a title followed by five collapsible Drawer sections: career roll
 * table, starting attributes, starting skills, starting talents and description. Each section body
 * is a RenderFragment lambda that runs when its Drawer renders it, writing into that Drawer's
 * builder. Career, characteristic, skill and talent entries are clickable and pass the clicked
 * object to the HoverContainer for display.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WFRP_Character_Sheet.Shared.Previews
{
    public class PreviewSpecies : ComponentBase
    {
        [Parameter]
        public Species sp { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "h1");
            builder.AddContent(2, sp.SpeciesName);
            builder.CloseElement();
            builder.AddMarkupContent(3, "\r\n    <div class=\"divider\"></div>\r\n\r\n    ");

            // Header and Style are passed to Drawer as component parameters by name. ChildContent
            // carries the table built below.
            builder.OpenComponent<Drawer>(4);
            builder.AddAttribute(5, "Header", "Available Careers");
            builder.AddAttribute(6, "Style", "margin-bottom:0;");
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(8, "table");
                content.AddAttribute(9, "border", "1");
                content.AddAttribute(10, "frame", "void");
                content.AddAttribute(11, "rules", "rows");
                content.AddAttribute(12, "style", "width:100%;");
                // AvailableCareers holds (career, range) pairs, where range is the upper bound of
                // a roll band and min tracks the lower bound. For ranges 10 then 25, the rows read
                // 1-10 and 11-25. The bands only line up if the pairs are in ascending order.
                int min = 1;
                foreach (var (career, range) in sp.AvailableCareers)
                {
                    content.OpenElement(13, "tr");
                    content.OpenElement(14, "td");
                    content.AddContent(15, min);
                    content.AddContent(16, "-");
                    content.AddContent(17, range);
                    content.CloseElement();
                    content.AddMarkupContent(18, "\r\n                    ");
                    content.OpenElement(19, "td");
                    // career comes from the deconstructed foreach variable, so each cell's click
                    // shows its own career.
                    content.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => hc.ShowHover(career)));
                    content.AddContent(21, career.MainName);
                    content.CloseElement();
                    content.CloseElement();
                    min = range + 1;
                }
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(22, "\r\n\r\n    ");

            builder.OpenComponent<Drawer>(23);
            builder.AddAttribute(24, "Header", "Starting Attributes");
            builder.AddAttribute(25, "Style", "margin-bottom:0;");
            builder.AddAttribute(26, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(27, "table");
                content.AddAttribute(28, "style", "width:100%;");
                // Names and values are read at the same index, so CharacteristicValue must follow
                // the order of Characteristic.CharacteristicNames and have at least as many
                // entries.
                for (var statIndex = 0; statIndex < Characteristic.CharacteristicNames.Length; statIndex++)
                {
                    // The name is copied into a variable declared inside the loop, so each click
                    // lambda captures its own name rather than the shared counter, whose final
                    // value equals the array length.
                    var statName = Characteristic.CharacteristicNames[statIndex];
                    content.OpenElement(29, "tr");
                    content.OpenElement(30, "td");
                    content.AddAttribute(31, "style", "margin:0;");
                    // The long name is converted back to its short form to look up the
                    // characteristic on the Species' Parent. Parent must be set by the time the
                    // cell is clicked.
                    content.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => hc.ShowHover(sp.Parent.GetCharacteristic(Characteristic.LongToShort(statName)))));
                    content.AddContent(33, statName);
                    content.CloseElement();
                    content.AddMarkupContent(34, "\r\n                    ");
                    content.OpenElement(35, "td");
                    content.AddAttribute(36, "style", "margin:0;");
                    content.AddContent(37, "2d10 + ");
                    // Shows the roll formula: two ten-sided dice plus the species' base value for
                    // this characteristic.
                    content.AddContent(38, sp.CharacteristicValue[statIndex]);
                    content.CloseElement();
                    content.CloseElement();
                }

                // Fate, Resilience, Extra Points and Movement are fixed rows after the
                // characteristic loop, shown as plain values.
                content.OpenElement(39, "tr");
                content.AddMarkupContent(40, "<td>Fate</td>\r\n                ");
                content.OpenElement(41, "td");
                content.AddContent(42, sp.Fate);
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(43, "\r\n\r\n            ");

                content.OpenElement(44, "tr");
                content.AddMarkupContent(45, "<td>Resilience</td>\r\n                ");
                content.OpenElement(46, "td");
                content.AddContent(47, sp.Resilience);
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(48, "\r\n\r\n            ");

                content.OpenElement(49, "tr");
                content.AddMarkupContent(50, "<td>Extra Points</td>\r\n                ");
                content.OpenElement(51, "td");
                content.AddContent(52, sp.ExtraPoints);
                content.CloseElement();
                content.CloseElement();
                content.AddMarkupContent(53, "\r\n\r\n            ");

                content.OpenElement(54, "tr");
                content.AddMarkupContent(55, "<td>Movement</td>\r\n                ");
                content.OpenElement(56, "td");
                content.AddContent(57, sp.Movement);
                content.CloseElement();
                content.CloseElement();

                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(58, "\r\n\r\n    ");

            builder.OpenComponent<Drawer>(59);
            builder.AddAttribute(60, "Header", "Starting Skills");
            builder.AddAttribute(61, "Style", "margin-bottom:0;");
            builder.AddAttribute(62, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(63, "p");
                foreach (var sk in sp.StartingSkills)
                {
                    content.OpenElement(64, "span");
                    content.AddAttribute(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => hc.ShowHover(sk)));
                    content.AddContent(66, sk.ToString());
                    content.CloseElement();
                    // A comma follows every skill except one that equals the last element. Last()
                    // is evaluated again for each skill.
                    content.AddContent(67, sp.StartingSkills.Last() == sk ? "" : ", ");
                }
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(68, "\r\n\r\n    ");

            builder.OpenComponent<Drawer>(69);
            builder.AddAttribute(70, "Header", "Starting Talents");
            builder.AddAttribute(71, "Style", "margin-bottom:0;");
            builder.AddAttribute(72, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(73, "p");
                // Each entry is a list of alternatives. A single talent is shown alone; otherwise
                // the first two are joined by " or ", and any beyond the second are not displayed.
                foreach (var tl in sp.StartingTalents)
                {
                    if (tl.Count == 1)
                    {
                        content.OpenElement(74, "span");
                        content.AddAttribute(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => hc.ShowHover(tl[0])));
                        content.AddContent(76, tl[0].Name);
                        content.CloseElement();
                    }
                    else
                    {
                        content.OpenElement(77, "span");
                        content.AddAttribute(78, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => hc.ShowHover(tl[0])));
                        content.AddContent(79, tl[0].Name);
                        content.CloseElement();
                        content.AddMarkupContent(80, "\r\n                    ");
                        content.AddMarkupContent(81, "<span> or </span>\r\n                    ");
                        content.OpenElement(82, "span");
                        content.AddAttribute(83, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => hc.ShowHover(tl[1])));
                        content.AddContent(84, tl[1].Name);
                        content.CloseElement();
                    }
                    // Every entry, including the last, is followed by a comma, because the random
                    // talent count always closes the list, as in "A, B or C, 3 Random Talents".
                    content.AddContent(85, ", ");
                }
                content.AddContent(86, sp.RandomTalentCount);
                content.AddMarkupContent(87, " Random Talents\r\n        ");
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(88, "\r\n\r\n    ");

            builder.OpenComponent<Drawer>(89);
            builder.AddAttribute(90, "Header", "Description");
            builder.AddAttribute(91, "Style", "margin-bottom:0;");
            builder.AddAttribute(92, "ChildContent", (RenderFragment)(content =>
            {
                // Added as content rather than MarkupString, so any HTML in Description is shown
                // encoded.
                content.AddContent(93, sp.Description);
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }
    }
}
