/*
 * Armour window of the character view: it lists armour points and worn trappings per hit location.
 */
using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class ArmorWindow : ComponentBase
    {
        [Parameter]
        public Character character { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action stateHasChanged { get; set; }

        /// <summary>
        /// Rebuilt on every read, so rows always show current values. Shown names such as "Left
        /// Arm" differ from the lookup keys such as "LeftArm". The Shield row keeps only Hand
        /// trappings that have an equipped effect affecting exactly "Shield".
        /// </summary>
        private (string Name, int AP, List<Trapping> Trappings)[] Locations => new[]
        {
            ("Head", character.HeadAP, character.GetTrappingsAtLocation("Head")),
            ("Left Arm", character.LeftArmAP, character.GetTrappingsAtLocation("LeftArm")),
            ("Right Arm", character.RightArmAP, character.GetTrappingsAtLocation("RightArm")),
            ("Body", character.BodyAP, character.GetTrappingsAtLocation("Body")),
            ("Left Leg", character.LeftLegAP, character.GetTrappingsAtLocation("LeftLeg")),
            ("Right Leg", character.RightLegAP, character.GetTrappingsAtLocation("RightLeg")),
            ("Shield", character.Shield, character.GetTrappingsAtLocation("Hand").Where(x => x.EquipedEffects.Any(e => e.Affects == "Shield")).ToList()),
        };
    }
}
