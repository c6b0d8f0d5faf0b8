/*
 * Toggles a trapping: it de-equips when it can, otherwise equips when it can, and then calls the
 * parent's stateHasChanged.
 */
using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class EquipButton : ComponentBase
    {
        [Parameter]
        public Trapping trapping { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        private void Toggle()
        {
            if (trapping.CanDeEquip)
                trapping.DeEquip();
            else if (trapping.CanEquip)
                trapping.Equip();
            stateHasChanged?.Invoke();
        }
    }
}
