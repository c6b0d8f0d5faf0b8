using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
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
                b += "<span class=\"caps\">" + a[i][0] + "</span>" + a[i].Substring(1, a[i].Length - 1);
                if (i < a.Length - 1)
                    b += " ";
            }
            return (MarkupString)b;
        }
    }
}
