using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stage maker (a developer tool for laying out stage and bot towns): the placed buildings,
/// the selected one, the building picked in the palette, level changes and the checks the setting
/// panel asks for. The user level shown is the level of the city hall placed.
/// </summary>
public class NewStageMaker : MonoBehaviour
{
    public GameObject BuildingParent;
    public UICheckbox BotEditModeFlag;                  // bot towns must follow the tech tree
    public StageMakerDisplayController Ctrl_Display;

    public GameObject Obj_WarnningMsg;
    public UILabel Label_WarnningMsg;
    public UILabel Label_UserLV;

    [System.NonSerialized]
    public List<DefaultBuilding> List_BuildBuilding = new List<DefaultBuilding>();
    [System.NonSerialized]
    public DefaultBuilding SelectDefaultBuilding;
    [System.NonSerialized]
    public DefaultBuilding SelectStageBuildingItem;

    public void ClearTouch()
    {
        SelectDefaultBuilding = null;
        SelectStageBuildingItem = null;
    }

    public void OpenWarnningMsg(string szMessage)
    {
        if (Label_WarnningMsg != null)
            Label_WarnningMsg.text = szMessage;
        if (Obj_WarnningMsg != null)
            Obj_WarnningMsg.SetActive(true);
        else
            Debug.LogWarning("[StageMaker] " + szMessage);
    }

    public void CloseWarnningMsg()
    {
        if (Obj_WarnningMsg != null)
            Obj_WarnningMsg.SetActive(false);
    }

    public void UpdateDisplay()
    {
        if (Ctrl_Display == null)
            return;
        Ctrl_Display.UpdateDisplay();
        Ctrl_Display.UpdateBuildingData();
    }

    /// <summary>
    /// The level of the city hall placed, 0 without one.
    /// </summary>
    public int GetUserLV()
    {
        int iLevel = 0;
        foreach (DefaultBuilding kBuilding in List_BuildBuilding)
        {
            if (kBuilding != null && kBuilding.Type == WD_Define.BUILDING_TYPE.BT_CITYHALL)
                iLevel = Mathf.Max(iLevel, TableManager.GetBuildingLevel(kBuilding.TableIndex));
        }

        if (Label_UserLV != null)
            Label_UserLV.text = iLevel.ToString();
        return iLevel;
    }

    /// <summary>
    /// Whether at least iNeedCount placed buildings are of the same kind as the table index and at
    /// least its level (-1 or a count of 0 asks for nothing), like BuildingUpgradeUI checks a
    /// player's town.
    /// </summary>
    public bool IsBuildingHave(int iBuildingIndex, int iNeedCount)
    {
        if (iBuildingIndex == -1 || iNeedCount == 0)
            return true;

        int iNeedBase = TableManager.GetBuildingBaseByTableIndex(iBuildingIndex).BaseBuildingIndex;
        int iNeedLevel = TableManager.GetBuildingLevel(iBuildingIndex);
        int iCount = 0;
        foreach (DefaultBuilding kBuilding in List_BuildBuilding)
        {
            if (kBuilding == null)
                continue;
            if (TableManager.GetBuildingBaseByTableIndex(kBuilding.TableIndex).BaseBuildingIndex == iNeedBase
                && TableManager.GetBuildingLevel(kBuilding.TableIndex) >= iNeedLevel)
                ++iCount;
        }
        return iCount >= iNeedCount;
    }

    /// <summary>
    /// Places the same kind of building at the given level where kBuilding stands. True means the
    /// new one is placed and the caller removes the old one.
    /// </summary>
    public bool ChangeBuildingObj(DefaultBuilding kBuilding, int iLevel)
    {
        if (kBuilding == null)
            return false;

        int iBaseIndex = TableManager.GetBuildingBaseByTableIndex(kBuilding.TableIndex).BaseBuildingIndex;
        int iTableIndex = TableManager.GetBuildingTableIndex(iBaseIndex, iLevel);
        if (iTableIndex == -1 || iTableIndex == kBuilding.TableIndex)
            return false;

        DefaultBuilding kNew = BuildingManager.Instance.InstantiateBuilding(iTableIndex, kBuilding.DBKey, false);
        if (kNew == null)
        {
            OpenWarnningMsg("No building for level " + iLevel);
            return false;
        }

        if (BuildingParent != null)
            kNew.transform.parent = BuildingParent.transform;
        kNew.SetPosition(kBuilding.GetPosition());
        List_BuildBuilding.Add(kNew);
        return true;
    }
}
