using UnityEngine;

/// <summary>
/// Info panel for the crystal mine: durability, defence, mana stone made per hour and mana stone it can hold.
/// </summary>
[System.Serializable]
public class InfoUI_CrystalMine : BuildingInfoUI
{
    public UILabel                  BuildingInfo_BuildingHP;
    public UILabel                  BuildingInfo_BuildingDP;
    public UILabel                  BuildingInfo_MakeManaStone; // 시간당 영기석 생산
    public UILabel                  BuildingInfo_SaveManaStone; // 비축 가능 영기석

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
        if (BuildingInfo_MakeManaStone != null)
            BuildingInfo_MakeManaStone.text = ((int)Mathf.Round(TableManager.GetBuildingFunctionInfo(BuildingIndex).ManaStoneTicSec * 3600.0f)).ToString();
        if (BuildingInfo_SaveManaStone != null)
            BuildingInfo_SaveManaStone.text = TableManager.GetBuildingFunctionInfo(BuildingIndex).MaxManaStone.ToString();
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
