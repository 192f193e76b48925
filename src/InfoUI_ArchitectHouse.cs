/*
 * Shows the architect house in the building info window, adding HP and DP labels to the shared
 * fields. Both overloads run the shared setup first and then fill HP and DP from table values,
 * without gem or hero bonuses. Only the DefaultBuilding overload also shows the sub-description
 * panel.
 */
using UnityEngine;

[System.Serializable]
public class InfoUI_ArchitectHouse : BuildingInfoUI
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
