/*
 * Fills the defence building info panel from either a placed building or a bare table index. The
 * building overload also turns on the sub-description and looks up the player's record by the
 * building's DB key; the index overload passes no record. Both hand off to SettingStats, which
 * fills each stat label through the base class helpers. UpdateUI refreshes only the base part.
 */
using UnityEngine;
using WD_Struct;

/// <summary>
/// Info panel for the defence towers: durability, defence, attack, range and attack speed. A
/// placed building counts the gems set in it (GemBuildingSettingPanelView refreshes this panel
/// after a gem is set).
/// </summary>
[System.Serializable]
public class InfoUI_Defence : BuildingInfoUI
{
    public UILabel                  BuildingInfo_BuildingHP;
    public UILabel                  BuildingInfo_BuildingDP;
    public UILabel                  BuildingInfo_BuildingAP;
    public UILabel                  BuildingInfo_BuildingARange;
    public UILabel                  BuildingInfo_BuildingASpeed;

    public void SettingUI(DefaultBuilding thisDefaultBuilding)
    {
        SettingUIBase(thisDefaultBuilding);
        OnSubDesc();

        BuildingInfo MyBuildingInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(thisDefaultBuilding.DBKey);
        SettingStats(thisDefaultBuilding.TableIndex, MyBuildingInfo);
    }

    public void SettingUI(int BuildingIndex)
    {
        SettingUIBase(BuildingIndex);
        SettingStats(BuildingIndex, null);
    }

    void SettingStats(int BuildingIndex, BuildingInfo MyBuildingInfo)
    {
        SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex, MyBuildingInfo);
        SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex, MyBuildingInfo);
        // The HP and DP labels are always filled. The attack, range and speed labels are optional
        // and skipped when unassigned.
        if (BuildingInfo_BuildingAP != null)
            SettingUI_AP(ref BuildingInfo_BuildingAP, BuildingIndex, MyBuildingInfo);
        if (BuildingInfo_BuildingARange != null)
            SettingUI_ARange(ref BuildingInfo_BuildingARange, BuildingIndex, MyBuildingInfo);
        if (BuildingInfo_BuildingASpeed != null)
            SettingUI_ASpeed(ref BuildingInfo_BuildingASpeed, BuildingIndex, MyBuildingInfo);
    }

    public void UpdateUI(DefaultBuilding thisDefaultBuilding)
    {
        UpdateUIBase(thisDefaultBuilding);
    }

    public void UpdateUI(int BuildingIndex)
    {
        UpdateUIBase(BuildingIndex);
    }
}
