/*
 * Holds the talents view's parameters and builds the HTML hover text for one talent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.ComponentModel;
using System.Reflection.Metadata;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class Talents : ComponentBase
    {

        [Parameter]
        public Character? character { get; set; }
        [Parameter]
        public HoverContainer hc { get; set; }
        [Parameter]
        public Action? stateHasChanged { get; set; }

        /// <summary>
        /// The returned function reads the talent when it is called, so later changes to TimesTaken
        /// show up. For example, 1 of 2 gives "1/2". MaxText appears only if it is longer than two
        /// characters, and the Tests line is left out when Test is empty.
        /// </summary>
        public Func<string> GetTalentNameHover(Talent talent)
        {
            return () => $"<h1>{talent.Name}</h1>{talent.TimesTaken.Value}/{talent.Max} {(talent.MaxText.Length > 2 ? "(" + talent.MaxText +")" : "")}<br>" 
                + (string.IsNullOrEmpty(talent.Test) ? "" : "<b>Tests:</b>" + talent.Test + "<br>")
                + talent.Description;
        }
    }
}
