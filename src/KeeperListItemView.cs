using UnityEngine;

/// <summary>
/// A building that can take a keeper, with its current keeper (null when none);
/// KeeperSettingMenuView.SettingView opens the keeper choice for it.
/// </summary>
public class KeeperListItemView : MonoBehaviour
{
    public int BuildingTableIndex;
    public int BuildingBaseIndex;
    public WD_Struct.HeroInfo KeeperInfo = null;
}
