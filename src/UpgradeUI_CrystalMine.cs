/*
 * Fills the level-up panel for a mana-stone building. SettingUI runs the inherited SettingUIBase,
 * then the HP and DP helpers, then the MakeManaStone and SaveManaStone helpers. Each helper is
 * given its now/next label pair by ref. UpdateUI forwards only to UpdateUIBase.
 */
using UnityEngine;
using NGUI_;
using TBL;
using WD_Define;

[System.Serializable]
public class UpgradeUI_CrystalMine : BuildingUpgradeUI{

    public UILabel Label_BuildingLevelUp_Now_HP;
    public UILabel Label_BuildingLevelUp_Next_HP;

    public UILabel Label_BuildingLevelUp_Now_DP;
    public UILabel Label_BuildingLevelUp_Next_DP;

    public UILabel Label_BuildingLevelUp_Now_MakeManaStone;
    public UILabel Label_BuildingLevelUp_Next_MakeManaStone;

    public UILabel Label_BuildingLevelUp_Now_SaveManaStone;
    public UILabel Label_BuildingLevelUp_Next_SaveManaStone;

    #region <Override>
    public void SettingUI ( DefaultBuilding thisDefaultBuilding ) {

        SettingUIBase( thisDefaultBuilding );

        SettingUI_HP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP );
        SettingUI_DP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP );

        SettingUI_MakeManaStone( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_MakeManaStone, ref Label_BuildingLevelUp_Next_MakeManaStone );
        SettingUI_SaveManaStone( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_SaveManaStone, ref Label_BuildingLevelUp_Next_SaveManaStone );
    }

    /// <summary>
    /// UpdateUI does not touch the four label pairs that SettingUI fills; it forwards only to
    /// UpdateUIBase.
    /// </summary>
    public void UpdateUI ( DefaultBuilding thisDefaultBuilding ) {
        UpdateUIBase( thisDefaultBuilding );
    }
    #endregion
}
