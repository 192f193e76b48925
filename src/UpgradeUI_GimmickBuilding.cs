/*
 * Fills the level-up panel for a building with a special description. SettingUI runs the inherited
 * SettingUIBase, then the HP and DP helpers, then SettingUI_SpecialDesc. UpdateUI forwards only to
 * UpdateUIBase.
 */
using UnityEngine;
using NGUI_;
using TBL;
using WD_Define;

[System.Serializable]
public class UpgradeUI_GimmickBuilding : BuildingUpgradeUI{

    public UILabel Label_BuildingLevelUp_Now_HP;
    public UILabel Label_BuildingLevelUp_Next_HP;

    public UILabel Label_BuildingLevelUp_Now_DP;
    public UILabel Label_BuildingLevelUp_Next_DP;

    public GameObject Obj_NotNext;
    public GameObject Obj_ExistNext;

    public UILabel Label_BuildingLevelU_Desc;
    public UILabel Label_BuildingLevelU_DescNext;

    #region <Override>
    public void SettingUI ( DefaultBuilding thisDefaultBuilding ) {

        SettingUIBase( thisDefaultBuilding );

        SettingUI_HP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP );
        SettingUI_DP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP );
        
        // SettingUI_SpecialDesc receives the Obj_NotNext/Obj_ExistNext pair and both description
        // labels by ref, so any choice between them is made inside that helper.
        SettingUI_SpecialDesc( thisDefaultBuilding, ref Obj_NotNext, ref Obj_ExistNext, ref Label_BuildingLevelU_Desc, ref Label_BuildingLevelU_DescNext );
    }

    public void UpdateUI ( DefaultBuilding thisDefaultBuilding ) {
        UpdateUIBase( thisDefaultBuilding );
    }

    #endregion

}
