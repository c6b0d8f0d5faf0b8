using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Shared.Previews
{
    /// <summary> A list of skills, talents, spells or prayers; each opens its own preview. </summary>
    public partial class PreviewList : ComponentBase
    {
        [Parameter]
        public string Header { get; set; }

        [Parameter]
        public IEnumerable<object> Items { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        /// <summary>
        /// Talents and prayers show their Name. Anything else uses ToString, so a null item throws.
        /// </summary>
        static string Label(object item) => item switch
        {
            Talent t => t.Name,
            Prayer p => p.Name,
            _ => item.ToString()
        };
    }
}
