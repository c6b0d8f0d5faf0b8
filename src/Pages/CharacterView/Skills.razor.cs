/*
 * Builds the list the skills view shows. Each time parameters are set, the character's skills are
 * merged into SkillGrouping entries, with basic skills of the same name and value grouped
 * together. The entries are then copied, sorted by their text form and kept in skls for rendering.
 */
using Microsoft.AspNetCore.Components;

namespace WFRP_Character_Sheet.Pages.CharacterView
{
    public partial class Skills
    {
        [Parameter]
        public Character character { get; set; }
        [Parameter]
        public Action? stateHasChanged { get; set; }

        [Parameter]
        public HoverContainer hc { get; set; }

        List<WFRP_Character_Sheet.SkillGrouping> skls {get; set;}

        protected override void OnParametersSet()
        {
            // This runs on every parameter update, so skls is rebuilt from character.Skills each
            // time; a null character or skill list throws here.
            skls = SortSkillGroupings(ConvertToSkillGrouping(character.Skills), new SkillGroupingsNameComparer());
            base.OnParametersSet();
        }

        /// <summary>
        /// Non-basic skills get their own entry keyed by ToString(), and Add throws if two of them
        /// give the same key. Basic skills are keyed by Name, and the entry under that name keeps
        /// the lowest value seen so far.
        /// </summary>
        private List<WFRP_Character_Sheet.SkillGrouping> ConvertToSkillGrouping(List<Skill> sks) {
            Dictionary<string, WFRP_Character_Sheet.SkillGrouping> sgs = new Dictionary<string, WFRP_Character_Sheet.SkillGrouping>();
            foreach (var skill in sks)
            {
                if(!skill.Basic) { sgs.Add(skill.ToString(), new WFRP_Character_Sheet.SkillGrouping(skill)); continue; }
                else
                {
                    WFRP_Character_Sheet.SkillGrouping oldSG;
                    if (sgs.TryGetValue(skill.Name, out oldSG))
                    {
                        // Example: if the group under the name totals 30, a new skill at 25 takes
                        // the name key and each old child moves to its own ToString() key. A skill
                        // at 30 joins the group, and one at 35 becomes a separate entry.
                        if (oldSG.TotalValue > skill.CurrentValue)
                        {
                            sgs[skill.Name] = new WFRP_Character_Sheet.SkillGrouping(skill);
                            foreach (var sk in oldSG.ChildSkills)
                            {
                                sgs[sk.ToString()] = new WFRP_Character_Sheet.SkillGrouping(sk);
                            }
                            continue;
                        }
                        else if (oldSG.TotalValue == skill.CurrentValue)
                        {
                            oldSG.ChildSkills.Add(skill);
                            continue;
                        }
                        else
                        {
                            sgs[skill.ToString()] = new WFRP_Character_Sheet.SkillGrouping(skill);
                        }
                    }
                    else { sgs[skill.Name] = new WFRP_Character_Sheet.SkillGrouping(skill); }
                }

            }
            // The dictionary's order does not matter here because the caller sorts the result.
            return sgs.Select(x => x.Value).ToList();
        }

        /// <summary>
        /// Sorts a copy, so the list passed in keeps its original order.
        /// </summary>
        private List<WFRP_Character_Sheet.SkillGrouping> SortSkillGroupings(List<WFRP_Character_Sheet.SkillGrouping> sks, IComparer<WFRP_Character_Sheet.SkillGrouping> comp) {
            List<WFRP_Character_Sheet.SkillGrouping> skillGroupings = new List<WFRP_Character_Sheet.SkillGrouping>(sks);
            skillGroupings.Sort(comp);
            return skillGroupings;
        }

        private class SkillGroupingsNameComparer : IComparer<WFRP_Character_Sheet.SkillGrouping>
        {
            public int Compare(WFRP_Character_Sheet.SkillGrouping? a, WFRP_Character_Sheet.SkillGrouping? b)
            {
                // Orders groupings by their ToString() text, using culture-sensitive string
                // comparison.
                return a.ToString().CompareTo(b.ToString());
            }
        }

    }
}
