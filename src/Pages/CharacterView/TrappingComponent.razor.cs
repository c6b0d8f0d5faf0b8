/*
 * Handles expanding and drag-and-drop for a single trapping. dragStart records this trapping in
 * the shared TrappingContainer. A drop on another component then moves that recorded trapping next
 * to the drop target through its Parent, and a re-render is requested.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class TrappingComponent
    {
        [Parameter]
        public TrappingContainer tc { get; set; }
        [Parameter]
        public Trapping trapping { get; set; }
        [Parameter]
        public Action stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        public void expa(bool a) {
            trapping.Expanded = a;
            stateHasChanged?.Invoke();
        }

        public void dragStart(DragEventArgs e ) {
            tc.trapping = trapping;
        }

        /// <summary>
        /// This relies on an earlier dragStart having set tc.trapping; otherwise it reads whatever
        /// was stored last, or null.
        /// </summary>
        public void dragDrop(DragEventArgs e ) {
            Console.WriteLine("dropping");
            Console.WriteLine(tc.trapping.Name);
            placeTrappingAt(tc.trapping, trapping);
            stateHasChanged?.Invoke();
        }

        public void placeTrappingAt(Trapping trap, Trapping target) {
            trap.Parent.MoveTrapping(trap, target);
        }


    }
}
