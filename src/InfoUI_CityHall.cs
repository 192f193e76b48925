using UnityEngine;

/// <summary>
/// Info panel for the city hall and the other buildings without a category panel of their own
/// (library, wholesale shop, storehouse, blacksmith, hero school, exchange, associations, statue):
/// durability and defence.
/// </summary>
[System.Serializable]
public class InfoUI_CityHall : BuildingInfoUI
{
    public UILabel                  BuildingInfo_BuildingHP;
    public UILabel                  BuildingInfo_BuildingDP;

    public void SettingUI(DefaultBuilding thisDefaultBuilding)
    {
        SettingUIBase(thisDefaultBuilding);
        OnSubDesc();

        SettingUI_HP(ref BuildingInfo_BuildingHP, thisDefaultBuilding.TableIndex);
        SettingUI_DP(ref BuildingInfo_BuildingDP, thisDefaultBuilding.TableIndex);
    }

    public void SettingUI(int BuildingIndex)
    {
        SettingUIBase(BuildingIndex);

        SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex);
        SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex);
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
