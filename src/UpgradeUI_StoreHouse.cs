/*
 * Fills the storehouse's level-up panel. SettingUI runs the inherited SettingUIBase and the HP and
 * DP helpers, then CheckAddResource. CheckAddResource shows a current value, a next value and an
 * increase for gold, mana stone and soul. Current values come from UserDataManager, and next
 * values come from the next building's row in the function table.
 */
using UnityEngine;
using NGUI_;
using TBL;
using WD_Define;

[System.Serializable]
public class UpgradeUI_StoreHouse : BuildingUpgradeUI{

    public UILabel Label_BuildingLevelUp_Now_HP;
    public UILabel Label_BuildingLevelUp_Next_HP;

    public UILabel Label_BuildingLevelUp_Now_DP;
    public UILabel Label_BuildingLevelUp_Next_DP;

    public UILabel Label_BuildingLevelUp_Now_Gold;
    public UILabel Label_BuildingLevelUp_Next_Gold;
    public UILabel Label_BuildingLevelUp_Add_Gold;

    public UILabel Label_BuildingLevelUp_Now_ManaStone;
    public UILabel Label_BuildingLevelUp_Next_ManaStone;
    public UILabel Label_BuildingLevelUp_Add_ManaStone;

    public UILabel Label_BuildingLevelUp_Now_Soul;
    public UILabel Label_BuildingLevelUp_Next_Soul;
    public UILabel Label_BuildingLevelUp_Add_Soul;

    #region <Override>

    public void SettingUI ( DefaultBuilding thisDefaultBuilding ) {

        SettingUIBase( thisDefaultBuilding );

        SettingUI_HP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP );
        SettingUI_DP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP );

        CheckAddResource( thisDefaultBuilding );

    }

    public void UpdateUI ( DefaultBuilding thisDefaultBuilding ) {

        UpdateUIBase( thisDefaultBuilding );
    }
    #endregion

    public void CheckAddResource( DefaultBuilding thisDefaultBuilding ) {

        // A NextBuilding_Index of -1 means the storehouse is at its last level.
        int nextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;

        if ( nextBuildingIndex == -1 ) {

            // At the last level, the now and next labels show the same value from UserDataManager.
            Label_BuildingLevelUp_Now_Gold.text = TownMaster.Instance.NumberFormatConverter( UserDataManager.Instance.GetMaxGold() );
            Label_BuildingLevelUp_Next_Gold.text = TownMaster.Instance.NumberFormatConverter( UserDataManager.Instance.GetMaxGold() );
            // Emptying the increase label clears any text left from an earlier call.
            Label_BuildingLevelUp_Add_Gold.text = string.Empty;

            Label_BuildingLevelUp_Now_ManaStone.text = TownMaster.Instance.NumberFormatConverter( UserDataManager.Instance.GetManaStone( false ) );
            Label_BuildingLevelUp_Next_ManaStone.text = TownMaster.Instance.NumberFormatConverter( UserDataManager.Instance.GetManaStone( false ) );
            Label_BuildingLevelUp_Add_ManaStone.text = string.Empty;

            Label_BuildingLevelUp_Now_Soul.text = TownMaster.Instance.NumberFormatConverter( UserDataManager.Instance.GetMaxSoul() );
            Label_BuildingLevelUp_Next_Soul.text = TownMaster.Instance.NumberFormatConverter( UserDataManager.Instance.GetMaxSoul() );
            Label_BuildingLevelUp_Add_Soul.text = string.Empty;

        } else {

            // The now value is the player's current capacity from UserDataManager rather than this
            // building's own table row.
            Label_BuildingLevelUp_Now_Gold.text = TownMaster.Instance.NumberFormatConverter( UserDataManager.Instance.GetMaxGold() );
            Label_BuildingLevelUp_Next_Gold.text = TownMaster.Instance.NumberFormatConverter( TableManager.GetBuildingFunctionInfo( nextBuildingIndex ).MaxGold);
            // The increase is the next row's MaxGold minus the current maximum. With 50000 now and
            // 80000 next, diff is 30000, and the label reads "(+" followed by the formatted 30000
            // and ")".
            int diff = TableManager.GetBuildingFunctionInfo( nextBuildingIndex ).MaxGold - UserDataManager.Instance.GetMaxGold();
            Label_BuildingLevelUp_Add_Gold.text = "(+" + TownMaster.Instance.NumberFormatConverter( diff ) + ")";
            
            // Mana stone and soul follow the same pattern, using MaxManaStone and MaxSoul.
            Label_BuildingLevelUp_Now_ManaStone.text = TownMaster.Instance.NumberFormatConverter( UserDataManager.Instance.GetMaxManaStone() );
            Label_BuildingLevelUp_Next_ManaStone.text = TownMaster.Instance.NumberFormatConverter( TableManager.GetBuildingFunctionInfo( nextBuildingIndex ).MaxManaStone );
            int diff2 = TableManager.GetBuildingFunctionInfo( nextBuildingIndex ).MaxManaStone - UserDataManager.Instance.GetMaxManaStone();
            Label_BuildingLevelUp_Add_ManaStone.text = "(+" + TownMaster.Instance.NumberFormatConverter( diff2 ) + ")";

            Label_BuildingLevelUp_Now_Soul.text = TownMaster.Instance.NumberFormatConverter( UserDataManager.Instance.GetMaxSoul() );
            Label_BuildingLevelUp_Next_Soul.text = TownMaster.Instance.NumberFormatConverter( TableManager.GetBuildingFunctionInfo( nextBuildingIndex ).MaxSoul );
            int diff3 = TableManager.GetBuildingFunctionInfo( nextBuildingIndex ).MaxSoul - UserDataManager.Instance.GetMaxSoul();
            Label_BuildingLevelUp_Add_Soul.text = "(+" + TownMaster.Instance.NumberFormatConverter( diff3 ) + ")";

        }

        
    }
}
