using UnityEngine;
using WD_Define;

/// <summary>
/// The button bar over a selected town building: its items follow the building (FollowTarget)
/// and the enter button opens the building's view (ChangeViewParameter). It shows the building's
/// name, whether it can be upgraded, whether a mine has something to collect, and for an obstacle
/// what removing it costs.
/// </summary>
public class BuildingMenuView : MonoBehaviour
{
    public UILabel Label_BuildingName;
    public UIImageButton Btn_Upgrade;
    public UIImageButton Btn_GetResource;
    public ChangeViewParameter Param_EnterView;

    public GameObject Obj_NeedGold;
    public UILabel Label_NeedGold;
    public GameObject Obj_NeedMana;
    public UILabel Label_NeedMana;

    public DefaultBuilding MenuBuilding;

    public void Init()
    {
        MenuBuilding = null;
    }

    public void SettingBuildingMenu(DefaultBuilding Building, Transform BuildingTransform, TownMainViewController.ViewType _ViewType)
    {
        MenuBuilding = Building;

        foreach (FollowTarget kFollow in GetComponentsInChildren<FollowTarget>(true))
            kFollow.TargetTransform = BuildingTransform;

        if (Param_EnterView != null && _ViewType != TownMainViewController.ViewType.MAX)
            Param_EnterView.ViewType = _ViewType;

        if (Label_BuildingName != null)
        {
            TBL.WD_Building.BuildingInfo.Values kInfo = TableManager.GetBuildingInfo(Building.TableIndex);
            Label_BuildingName.text = TableManager.GetBuildingNameForTableIndex(Building.TableIndex)
                + (kInfo != null ? " Lv." + kInfo.BuildingLevel : string.Empty);
        }
    }

    public void CanUpgrade()
    {
        if (Btn_Upgrade != null) Btn_Upgrade.isEnabled = true;
    }

    public void CanNotUpgrade()
    {
        if (Btn_Upgrade != null) Btn_Upgrade.isEnabled = false;
    }

    /// <summary>
    /// The collect button works only when the mine holds at least one (rounded) unit of its
    /// resource, as TownMainViewController.InvokeGetResourceNow requires.
    /// </summary>
    public void SettingGetResourceBuilding(CollectBuilding kCollectBuilding)
    {
        if (Btn_GetResource == null || kCollectBuilding == null)
            return;

        float Have = 0f;
        switch (kCollectBuilding.Type)
        {
            case BUILDING_TYPE.BT_GOLDMINE: Have = kCollectBuilding.HaveResourceGold; break;
            case BUILDING_TYPE.BT_CRYSTALMINE: Have = kCollectBuilding.HaveResourceManaStone; break;
            case BUILDING_TYPE.BT_STATUEOFEARTHGODDESS: Have = kCollectBuilding.HaveResourceSoul; break;
        }
        Btn_GetResource.isEnabled = Mathf.Round(Have) >= 1;
    }

    /// <summary>
    /// Shows what removing the obstacle costs, gold before mana stone (-1: no cost in it), red
    /// when the player can't pay.
    /// </summary>
    public void OnTownObstacleMode(DefaultBuilding Building)
    {
        TBL.WD_Building.BuildingInfo.Values kInfo = TableManager.GetBuildingInfo(Building.TableIndex);
        if (kInfo == null)
            return;

        bool bGold = kInfo.Elimination_Gold != -1;
        bool bMana = !bGold && kInfo.Elimination_ManaStone != -1;
        if (Obj_NeedGold != null) Obj_NeedGold.SetActive(bGold);
        if (Obj_NeedMana != null) Obj_NeedMana.SetActive(bMana);

        if (bGold && Label_NeedGold != null)
            SetCost(Label_NeedGold, kInfo.Elimination_Gold, UserDataManager.Instance.GetGold());
        if (bMana && Label_NeedMana != null)
            SetCost(Label_NeedMana, kInfo.Elimination_ManaStone, UserDataManager.Instance.GetManaStone());
    }

    private static void SetCost(UILabel Label, int Cost, int Have)
    {
        Label.text = Cost > 0 ? "-" + TownMaster.Instance.NumberFormatConverter(Cost) : "0";
        Label.color = Have >= Cost ? (Color)new Color32(246, 191, 40, 255) : Color.red;
    }
}
