/*
 * Species-skills step, which runs both skill-choice stages on one component. The first confirm
 * submits the picks to stage one, loads stage two's skill list and clears the picks. The second
 * confirm submits to stage two and calls Next.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;

namespace WFRP_Character_Sheet.Pages.CharacterCreation
{
    public partial class SelectSpeciesSkills : ComponentBase
    {
        [Parameter]
        public ISelectSpeciesSkillsStageOne Stage { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        [Parameter]
        public Action Next { get; set; }

        Skill[] skills;
        /// <summary>
        /// Null until the first confirm; whether it is set decides which pass confirm runs.
        /// </summary>
        ISelectSpeciesSkillsStageTwo two;
        List<string> chosen = new List<string>();

        protected override void OnParametersSet()
        {
            Stage.AvailableSkills(out skills);
            base.OnParametersSet();
        }

        private void Toggle(string name, bool on)
        {
            // Remove drops only the first matching name, so a name added twice stays once.
            if (on)
                chosen.Add(name);
            else
                chosen.Remove(name);
        }

        private void confirm()
        {
            if (two == null)
            {
                two = Stage.SelectSkills(chosen.ToArray());
                two.AvailableSkills(out skills);
                chosen.Clear();
                return;
            }
            two.SelectSkills(chosen.ToArray());
            Next?.Invoke();
        }
    }
}
