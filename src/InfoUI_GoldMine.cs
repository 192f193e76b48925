using UnityEngine;

/// <summary>
/// Info panel for the gold mine: durability, defence, gold made per hour and gold it can hold.
/// </summary>
[System.Serializable]
public class InfoUI_GoldMine : BuildingInfoUI
{
    public UILabel                  BuildingInfo_BuildingHP;
    public UILabel                  BuildingInfo_BuildingDP;
    public UILabel                  BuildingInfo_MakeGold;      // 시간당 골드 생산
    public UILabel                  BuildingInfo_SaveGold;      // 비축 가능 골드

    public void SettingUI(DefaultBuilding thisDefaultBuilding)
    {
        SettingUIBase(thisDefaultBuilding);
        OnSubDesc();
        SettingStats(thisDefaultBuilding.TableIndex);
    }

    public void SettingUI(int BuildingIndex)
    {
        SettingUIBase(BuildingIndex);
        SettingStats(BuildingIndex);
    }

    void SettingStats(int BuildingIndex)
    {
        SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex);
        SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex);

        // Per tick seconds times 3600, as the upgrade panel shows it.
        if (BuildingInfo_MakeGold != null)
            BuildingInfo_MakeGold.text = ((int)Mathf.Round(TableManager.GetBuildingFunctionInfo(BuildingIndex).GoldTickSec * 3600.0f)).ToString();
        if (BuildingInfo_SaveGold != null)
            BuildingInfo_SaveGold.text = TableManager.GetBuildingFunctionInfo(BuildingIndex).MaxGold.ToString();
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
