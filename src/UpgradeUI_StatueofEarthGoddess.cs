/*
 * Fills the level-up panel for a soul-producing building. SettingUI runs the inherited
 * SettingUIBase, then the HP and DP helpers, then the MakeSoul and SaveSoul helpers. Each helper
 * gets its now/next label pair by ref. UpdateUI forwards only to UpdateUIBase.
 */
using UnityEngine;
using NGUI_;
using TBL;
using WD_Define;

[System.Serializable]
public class UpgradeUI_StatueofEarthGoddess : BuildingUpgradeUI{

    public UILabel Label_BuildingLevelUp_Now_HP;
    public UILabel Label_BuildingLevelUp_Next_HP;

    public UILabel Label_BuildingLevelUp_Now_DP;
    public UILabel Label_BuildingLevelUp_Next_DP;

    public UILabel Label_BuildingLevelUp_Now_MakeSoul;
    public UILabel Label_BuildingLevelUp_Next_MakeSoul;

    public UILabel Label_BuildingLevelUp_Now_SaveSoul;
    public UILabel Label_BuildingLevelUp_Next_SaveSoul;

    #region <Override>
    public void SettingUI ( DefaultBuilding thisDefaultBuilding ) {

        SettingUIBase( thisDefaultBuilding );

        SettingUI_HP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP );
        SettingUI_DP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP );

        // Soul production and storage follow HP and DP, each filled by its own inherited helper.
        SettingUI_MakeSoul( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_MakeSoul, ref Label_BuildingLevelUp_Next_MakeSoul );
        SettingUI_SaveSoul( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_SaveSoul, ref Label_BuildingLevelUp_Next_SaveSoul );
    }

    public void UpdateUI ( DefaultBuilding thisDefaultBuilding ) {
        UpdateUIBase( thisDefaultBuilding );
    }
    #endregion
}
