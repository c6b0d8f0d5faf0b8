namespace WFRP_Character_Sheet.Shared.Previews
{
    // Markers handed to HoverContainer.ShowHover: each opens its list in the preview panel.
    public class PreviewShopDummy { }
    /// <summary>
    /// Empty types: only the type is used, so instances carry no data.
    /// </summary>
    public class PreviewAddSkillsDummy { }
    public class PreviewAddTalentsDummy { }
    public class PreviewNotesDummy { }
    public class PreviewMemorizeableSpellsDummy { }
    public class PreviewManifestablePrayersDummy { }
}
