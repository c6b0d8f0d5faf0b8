/*
 * Renders a shop list of trappings, with toggle buttons that choose which categories appear. Four
 * flags start as true and are flipped by the buttons. Each render calls GetFilteredShop, which
 * reads those flags, gathers the enabled categories for the current Character from Trapping, and
 * sorts them by name. Clicking a row passes that trapping to the HoverContainer so it can show the
 * details.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace WFRP_Character_Sheet.Shared.Previews
{
    public class PreviewShop : ComponentBase
    {
        [Parameter]
        public Character c { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        /// <summary>
        /// These category filters are read by GetFilteredShop. True means the category is listed,
        /// so a new component shows every category.
        /// </summary>
        private bool misc { get; set; } = true;
        private bool weapons { get; set; } = true;
        private bool armors { get; set; } = true;

        private bool draughts { get; set; } = true;
        private bool containers { get; set; } = true;
        private bool food { get; set; } = true;
        private bool colthing { get; set; } = true;
        private bool tools { get; set; } = true;
        private bool books { get; set; } = true;
        private bool animalsAndVehicles { get; set; } = true;

        /// <summary>
        /// Sequence numbers are fixed for each position in the source. The rows emitted inside the
        /// loop reuse 19 to 27 on every pass, and Blazor's diff matches them by order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddMarkupContent(1, "<h1>Shop</h1>\r\n    ");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "style", "display:grid; grid-template-columns: repeat(5, 1fr)");

            builder.OpenElement(4, "button");
            // An EventCallback created with this as the receiver makes the component re-render
            // after the toggle, which rebuilds the filtered list.
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => misc = !misc));
            builder.AddContent(6, "Misc");
            builder.CloseElement();
            builder.AddMarkupContent(7, "\r\n        ");

            builder.OpenElement(8, "button");
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => weapons = !weapons));
            builder.AddContent(10, "Weapons");
            builder.CloseElement();
            builder.AddMarkupContent(11, "\r\n        ");

            builder.OpenElement(12, "button");
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => armors = !armors));
            builder.AddContent(14, "Armor");
            builder.CloseElement();
            builder.AddMarkupContent(15, "\r\n        ");

            builder.OpenElement(16, "button");
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => containers = !containers));
            builder.AddContent(18, "Containers");
            builder.CloseElement();

            builder.CloseElement();

            foreach (var item in GetFilteredShop())
            {
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "style", "display:flex; width:100%;");
                // item is the foreach variable, so each row's lambda captures its own trapping.
                builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => hc.ShowHover(item)));

                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "style", "display:flex; flex-grow:1;");
                builder.AddContent(24, item.Name);
                builder.CloseElement();
                builder.AddMarkupContent(25, "\r\n            ");

                builder.OpenElement(26, "div");
                // The price text comes from Trapping.CostString applied to the copper amount, not
                // from this component.
                builder.AddContent(27, Trapping.CostString(item.CopperCost));
                builder.CloseElement();

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Builds a new list on each call. Categories are appended in the fixed order misc,
        /// weapons, armor, containers, then sorted by Name with the culture-sensitive
        /// string.CompareTo. With every flag off the result is empty, so only the header and
        /// buttons show. List.Sort is not stable, so items with equal names may appear in either
        /// order.
        /// </summary>
        private List<Trapping> GetFilteredShop()
        {
            var tl = new List<Trapping>();
            if (misc)
                tl.AddRange(Trapping.GetAllMiscLocal(c));
            if (weapons)
                tl.AddRange(Trapping.GetAllWeaponsLocal(c));
            if (armors)
                tl.AddRange(Trapping.GetAllArmorLocal(c));
            if (containers)
                tl.AddRange(Trapping.GetAllContainerLocal(c));

            tl.Sort((x, y) => x.Name.CompareTo(y.Name));
            return tl;
        }
    }
}
