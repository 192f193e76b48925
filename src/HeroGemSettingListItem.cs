/// <summary>
/// A gem in the hero gem setting list: the gem list row, holding the storehouse entry as GemInfo.
/// </summary>
public class HeroGemSettingListItem : GemSettingListItemView
{
    public WD_Struct.ItemInfo GemInfo;
}
