/*
 * Fills the level-up panel for a combat building. SettingUI first hands the building to the
 * inherited SettingUIBase, then to five inherited stat helpers. Each helper gets the now/next
 * label pair for one of HP, AP, DP, attack range and attack speed. UpdateUI forwards only to
 * UpdateUIBase, and CloseUI hides the window object.
 */
using UnityEngine;
using NGUI_;
using TBL;
using WD_Define;

[System.Serializable]
public class UpgradeUI_Battle : BuildingUpgradeUI{

    public UILabel Label_BuildingLevelUp_Now_HP;
    public UILabel Label_BuildingLevelUp_Next_HP;

    public UILabel Label_BuildingLevelUp_Now_AP;
    public UILabel Label_BuildingLevelUp_Next_AP;

    public UILabel Label_BuildingLevelUp_Now_DP;
    public UILabel Label_BuildingLevelUp_Next_DP;

    public UILabel Label_BuildingLevelUp_Now_ARange;
    public UILabel Label_BuildingLevelUp_Next_ARange;
    
    public UILabel Label_BuildingLevelUp_Now_ASpeed;
    public UILabel Label_BuildingLevelUp_Next_ASpeed;

    /// <summary>
    /// Does nothing when no window object has been assigned, so it can be called before setup.
    /// </summary>
    public void CloseUI() {
        if ( BuildingUpgradeWindowObj != null ) {
            BuildingUpgradeWindowObj.SetActive( false );
        }
    }
    #region <Override>

    public void SettingUI ( DefaultBuilding thisDefaultBuilding ) {

        SettingUIBase( thisDefaultBuilding );

        // The label fields are passed by ref, so a helper may replace the field's reference as
        // well as write to the label it holds.
        SettingUI_HP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP );
        SettingUI_AP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_AP, ref Label_BuildingLevelUp_Next_AP );
        SettingUI_DP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP );
        SettingUI_ARange( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_ARange, ref Label_BuildingLevelUp_Next_ARange );
        SettingUI_ASpeed( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_ASpeed, ref Label_BuildingLevelUp_Next_ASpeed );

    }

    public void UpdateUI ( DefaultBuilding thisDefaultBuilding ) {
        UpdateUIBase( thisDefaultBuilding );
    }

    #endregion
}
