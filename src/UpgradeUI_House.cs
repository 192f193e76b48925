/*
 * Fills the level-up panel for a house. SettingUI runs the inherited SettingUIBase, then the HP
 * and DP helpers, then SettingUI_SoldierPop with the population label pair. UpdateUI forwards only
 * to UpdateUIBase.
 */
using UnityEngine;
using NGUI_;
using TBL;
using WD_Define;

[System.Serializable]
public class UpgradeUI_House : BuildingUpgradeUI{

    public UILabel Label_BuildingLevelUp_Now_HP;
    public UILabel Label_BuildingLevelUp_Next_HP;

    public UILabel Label_BuildingLevelUp_Now_DP;
    public UILabel Label_BuildingLevelUp_Next_DP;

    public UILabel Label_BuildingLevelUp_Now_Pop;
    public UILabel Label_BuildingLevelUp_Next_Pop;


    #region <Override>
    public void SettingUI ( DefaultBuilding thisDefaultBuilding ) {

        SettingUIBase( thisDefaultBuilding );

        SettingUI_HP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP );
        SettingUI_DP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP );
        // Population has a now/next pair only, with no separate increase label.
        SettingUI_SoldierPop( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_Pop, ref Label_BuildingLevelUp_Next_Pop );

    }

    public void UpdateUI ( DefaultBuilding thisDefaultBuilding ) {

        UpdateUIBase( thisDefaultBuilding );

    }
    #endregion
}
