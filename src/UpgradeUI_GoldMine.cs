/*
 * Fills the level-up panel for a gold-producing building. SettingUI runs the inherited
 * SettingUIBase, then the HP and DP helpers, then the MakeGold and SaveGold helpers. Each helper
 * gets its now/next label pair by ref. UpdateUI forwards only to UpdateUIBase.
 */
using UnityEngine;
using NGUI_;
using TBL;
using WD_Define;

[System.Serializable]
public class UpgradeUI_GoldMine : BuildingUpgradeUI{

    public UILabel Label_BuildingLevelUp_Now_HP;
    public UILabel Label_BuildingLevelUp_Next_HP;

    public UILabel Label_BuildingLevelUp_Now_DP;
    public UILabel Label_BuildingLevelUp_Next_DP;

    public UILabel Label_BuildingLevelUp_Now_MakeGold;
    public UILabel Label_BuildingLevelUp_Next_MakeGold;

    public UILabel Label_BuildingLevelUp_Now_SaveGold;
    public UILabel Label_BuildingLevelUp_Next_SaveGold;

    #region <Override>
    public void SettingUI ( DefaultBuilding thisDefaultBuilding ) {

        SettingUIBase( thisDefaultBuilding );

        SettingUI_HP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP );
        SettingUI_DP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP );

        // Production and storage labels are filled after HP and DP, each pair through its own
        // inherited helper.
        SettingUI_MakeGold( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_MakeGold, ref Label_BuildingLevelUp_Next_MakeGold );
        SettingUI_SaveGold( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_SaveGold, ref Label_BuildingLevelUp_Next_SaveGold );

    }

    public void UpdateUI ( DefaultBuilding thisDefaultBuilding ) {
        UpdateUIBase( thisDefaultBuilding );
    }
    #endregion
}
