using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Shared.Previews
{
    public partial class PreviewCareer : ComponentBase
    {
        [Parameter]
        public Career career { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        /// <summary> One choice of a level: its options, or "Name(Any)" when a whole group is open. </summary>
        static string Compact(IEnumerable<string> options)
        {
            var list = options.ToList();
            // Up to three options are joined with "or". More collapse to the text before "(" plus
            // "(Any)". An empty list gives "".
            return list.Count <= 3 ? string.Join(" or ", list) : list[0].Split('(')[0] + "(Any)";
        }
    }
}
