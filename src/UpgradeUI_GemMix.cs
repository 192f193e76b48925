/*
 * Fills the gem-mix building's level-up panel. SettingUI runs the inherited SettingUIBase and the
 * HP and DP helpers, then Setting_MixLv. Setting_MixLv scans the gem rows of the item table for
 * the mix level reached at the current building level and, when a next level exists, at the next
 * one, and writes both to the MixLV labels. UpdateUI forwards only to UpdateUIBase.
 */
using UnityEngine;
using NGUI_;
using TBL;
using WD_Define;

[System.Serializable]
public class UpgradeUI_GemMix : BuildingUpgradeUI{

    public UILabel Label_BuildingLevelUp_Now_HP;
    public UILabel Label_BuildingLevelUp_Next_HP;

    public UILabel Label_BuildingLevelUp_Now_DP;
    public UILabel Label_BuildingLevelUp_Next_DP;
	
    public UILabel BuildingInfo_Now_MixLV;
    public UILabel BuildingInfo_Next_MixLV;
    #region <Override>

    public void SettingUI ( DefaultBuilding thisDefaultBuilding ) {

        SettingUIBase( thisDefaultBuilding );

        SettingUI_HP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP );
        SettingUI_DP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP );
		
		Setting_MixLv(thisDefaultBuilding);
    }

    public void UpdateUI ( DefaultBuilding thisDefaultBuilding ) {

        UpdateUIBase( thisDefaultBuilding );
    }
    #endregion
	
	public void Setting_MixLv(DefaultBuilding thisDefaultBuilding)
	{
		
			int nextBuildingIndex = TableManager.GetBuildingInfo(thisDefaultBuilding.TableIndex).NextBuilding_Index;

            // At the last level (-1), both labels get the same value and no increase is shown.
            if (nextBuildingIndex == -1)
            {
                int level =  TableManager.GetBuildingInfo(thisDefaultBuilding.TableIndex).BuildingLevel;
                for(int i=0; i<TBL.WD_Item.ItemInfo.list.Count; i++)
	            {
		            if(TBL.WD_Item.ItemInfo.list[i].ItemType != ITEM_TYPE.IDT_GEM.ToString())
		                continue;
		            // Only gem items with a nonzero MixNeedBuildingLevel count. Every row whose
		            // requirement is at or below the level overwrites the text, so the last such
		            // row in table order wins. If no row matches, the labels keep their old text.
		            if(TBL.WD_Item.ItemInfo.list[i].MixNeedBuildingLevel == 0)
		                continue;
		
	                if(TBL.WD_Item.ItemInfo.list[i].MixNeedBuildingLevel <= level)
	                {
						BuildingInfo_Now_MixLV.text = "Lv" + TBL.WD_Item.ItemInfo.list[i].ItemMinValue.ToString();
	                    BuildingInfo_Next_MixLV.text = "Lv" + TBL.WD_Item.ItemInfo.list[i].ItemMinValue.ToString();
	                }
	            }
            } else
            {
                int level =  TableManager.GetBuildingInfo(thisDefaultBuilding.TableIndex).BuildingLevel;

				// now_miximum starts at 1 and stays 1 if no gem row matches the current level, so
				// the increase is then measured from 1.
				int now_miximum = 1;
                for(int i=0; i<TBL.WD_Item.ItemInfo.list.Count; i++)
	            {
		            if(TBL.WD_Item.ItemInfo.list[i].ItemType != ITEM_TYPE.IDT_GEM.ToString())
		                continue;
		            if(TBL.WD_Item.ItemInfo.list[i].MixNeedBuildingLevel == 0)
		                continue;
		
	                if(TBL.WD_Item.ItemInfo.list[i].MixNeedBuildingLevel <= level)
	                {
						now_miximum = TBL.WD_Item.ItemInfo.list[i].ItemMinValue;
						BuildingInfo_Now_MixLV.text = "Lv" + TBL.WD_Item.ItemInfo.list[i].ItemMinValue.ToString();
	                }
	            }

                int nextLevel =  TableManager.GetBuildingInfo(nextBuildingIndex).BuildingLevel;

				int next_miximum = 1;
                for(int i=0; i<TBL.WD_Item.ItemInfo.list.Count; i++)
	            {
		            if(TBL.WD_Item.ItemInfo.list[i].ItemType != ITEM_TYPE.IDT_GEM.ToString())
		                continue;
		            if(TBL.WD_Item.ItemInfo.list[i].MixNeedBuildingLevel == 0)
		                continue;
		
	                if(TBL.WD_Item.ItemInfo.list[i].MixNeedBuildingLevel <= nextLevel)
	                {
						next_miximum = TBL.WD_Item.ItemInfo.list[i].ItemMinValue;
	                    // Example: current level 3, next level 4, row A (need 2, ItemMinValue 2)
	                    // and row B (need 4, ItemMinValue 3). Then now_miximum is 2 and the next
	                    // label reads "[FFFFFF]Lv3[-][DB5A14](+1)". The bracket tags are NGUI
	                    // color codes, and [-] ends the first color.
	                    BuildingInfo_Next_MixLV.text = "[FFFFFF]Lv" + TBL.WD_Item.ItemInfo.list[i].ItemMinValue.ToString() + "[-][DB5A14](+"+(next_miximum - now_miximum).ToString()+")";
	                }
	            }
            }
	}
}
