/*
 * Code-behind for the character header, receiving the character, the shared hover container and a
 * parent re-render callback, and rendering a name with a styled first letter on each word.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Net;
using WFRP_Character_Sheet.Shared.Previews;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class Header : ComponentBase
    {
        [Parameter]
        public Character character { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        public MarkupString nameCapit(string str)
        {
            var a = str.Split(' ');
            string b = "";
            for (int i = 0; i < a.Length; i++)
            {
                // Each space-separated word has its first letter wrapped in a caps span, with both
                // parts HTML-encoded; for example "ab cd" becomes a caps "a" plus "b", a space,
                // then a caps "c" plus "d".
                if (a[i].Length > 0)
                    b += "<span class=\"caps\">" + WebUtility.HtmlEncode(a[i][0].ToString()) + "</span>" + WebUtility.HtmlEncode(a[i].Substring(1, a[i].Length - 1));
                if (i < a.Length - 1)
                    b += " ";
            }
            return (MarkupString)b;
        }
    }
}
