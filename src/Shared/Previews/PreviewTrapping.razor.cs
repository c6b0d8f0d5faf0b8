/*
 * Renders a detail panel for one Trapping: its name, total value, encumbrance, capacity when it is
 * a container, action rows, description and, for containers, the items inside. Which action rows
 * appear depends on flags read from trap on each render. Each action changes trap and then calls
 * the stateHasChanged callback supplied by the parent, so the parent re-renders too. AddActionRow
 * builds every row inside its own render region, which lets the rows share inner sequence numbers.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WFRP_Character_Sheet;

namespace WFRP_Character_Sheet.Shared.Previews
{
    public class PreviewTrapping : ComponentBase
    {
        [Parameter]
        public Trapping trap { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }
        [Parameter]
        public HoverContainer hc { get; set; }

        const string StatStyle = "margin:0.5rem;";
        const string RowStyle = "display:flex; flex-direction:row; justify-content:space-around";
        const string Divider = "<div class=\"divider\"></div>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");

            builder.OpenElement(1, "h1");
            builder.AddContent(2, trap.Name);
            builder.CloseElement();

            builder.OpenElement(4, "div");

            builder.OpenElement(5, "h6");
            builder.AddAttribute(6, "style", StatStyle);
            builder.AddContent(7, "Value: ");
            // Value covers the whole stack: CopperCost 12 with Amount 3 passes 36 copper to
            // CostString, while the Buy row shows the single-item CostString(CopperCost).
            builder.AddContent(8, Trapping.CostString(trap.CopperCost * trap.Amount));
            builder.CloseElement();

            builder.OpenElement(10, "h6");
            builder.AddAttribute(11, "style", StatStyle);
            builder.AddContent(12, "Encumbrance: ");
            builder.AddContent(13, trap.GetEncumbrance);
            builder.CloseElement();

            // Containers also show their load as CurrentCarry/Carries, for example 3/10.
            if (trap.IsContainer)
            {
                builder.OpenElement(14, "h6");
                builder.AddAttribute(15, "style", StatStyle);
                builder.AddContent(16, "Capacity: ");
                builder.AddContent(17, trap.CurrentCarry);
                builder.AddContent(18, "/");
                builder.AddContent(19, trap.Carries);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(20, Divider);

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "style", "display:flex; flex-direction:column; gap:5px;");

            // Equip and Unequip are exclusive; if both flags were true, only Equip would show.
            if (trap.CanEquip)
            {
                AddActionRow(builder, 23, "Equip", "Equip", () =>
                {
                    trap.Equip();
                    stateHasChanged.Invoke();
                });
            }
            else if (trap.CanDeEquip)
            {
                AddActionRow(builder, 29, "Unequip", "Unequip", () =>
                {
                    trap.DeEquip();
                    stateHasChanged.Invoke();
                });
            }

            if (trap.CanAddToCharacter)
            {
                AddActionRow(builder, 35, "Buy for " + Trapping.CostString(trap.CopperCost), "Buy", () =>
                {
                    trap.AddToCharacter();
                    stateHasChanged.Invoke();
                });
            }

            // Find appears when the trapping has a Parent that does not list it among its
            // Trappings; ForceAddToCharacter then adds it there.
            if (trap.Parent != null && !trap.Parent.Trappings.Contains(trap))
            {
                AddActionRow(builder, 45, "Find", "Find", () =>
                {
                    trap.ForceAddToCharacter();
                    stateHasChanged.Invoke();
                });
            }

            if (trap.CanRemove)
            {
                AddActionRow(builder, 51, "Remove", "Remove", () =>
                {
                    trap.RemoveFromCharacter();
                    stateHasChanged.Invoke();
                });
            }

            // Only offered for stacks of more than one; the removal runs before hc.Pop and the
            // parent re-render.
            if (trap.Amount > 1)
            {
                AddActionRow(builder, 57, "Remove All", "Remove All", () =>
                {
                    trap.RemoveAllFromCharacter();
                    hc.Pop();
                    stateHasChanged.Invoke();
                });
            }
            builder.CloseElement();

            builder.AddMarkupContent(63, Divider);

            builder.OpenElement(64, "p");
            builder.AddContent(65, trap.Description);
            builder.CloseElement();

            if (trap.IsContainer)
            {
                builder.AddMarkupContent(66, Divider);
                // Container contents come from trap.Parent, so a container trapping must have a
                // Parent or this line throws a NullReferenceException.
                foreach (var item in trap.Parent.TrappingsInContainer(trap.Id))
                {
                    builder.OpenElement(67, "div");
                    builder.AddAttribute(68, "style", "width:100%; display:flex;");
                    // Each iteration captures its own item, so a click passes that row's trapping
                    // to hc.ShowHover.
                    builder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                    {
                        hc.ShowHover(item);
                    }));

                    builder.OpenElement(70, "div");
                    builder.AddAttribute(71, "style", "flex-grow:1; display:flex;");
                    builder.AddContent(72, item.Name);
                    builder.CloseElement();

                    builder.OpenElement(74, "div");
                    builder.AddContent(75, item.GetEncumbrance);
                    builder.CloseElement();

                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps the row in OpenRegion so its inner sequence numbers 0 to 7 start fresh; the
        /// caller's sequence (23, 29, 35, 45, 51 or 57) keeps the rows distinct when Blazor diffs
        /// the tree.
        /// </summary>
        void AddActionRow(RenderTreeBuilder builder, int sequence, string title, string label, Action onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "style", RowStyle);

            builder.OpenElement(2, "h5");
            builder.AddAttribute(3, "style", "margin-top: auto; margin-bottom: auto");
            builder.AddContent(4, title);
            builder.CloseElement();

            builder.OpenElement(5, "button");
            // Creating the callback with this as receiver also re-renders this component after
            // onClick runs.
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddContent(7, label);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
