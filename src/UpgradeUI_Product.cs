/*
 * Fills a production building's upgrade panel with HP and DP and, if the next level unlocks an
 * item, shows that item's icon.
 */
using UnityEngine;
using System;

[Serializable]
public class UpgradeUI_Product : BuildingUpgradeUI
{
	public UILabel Label_BuildingLevelUp_Now_HP;
	public UILabel Label_BuildingLevelUp_Next_HP;
	public UILabel Label_BuildingLevelUp_Now_DP;
	public UILabel Label_BuildingLevelUp_Next_DP;

	public GameObject Obj_NewItem;
	public UISprite Spr_NewItemImg;

	public void SettingUI(DefaultBuilding thisDefaultBuilding)
	{
		SettingUIBase(thisDefaultBuilding);

		SettingUI_HP(thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP);
		SettingUI_DP(thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP);
		CheckAddProductItem(thisDefaultBuilding);
	}

	/// <summary>
	/// Hidden at the top level; otherwise scans the next level's producible item indexes and shows
	/// only the first whose required building level equals that next level, hiding the slot when
	/// none does.
	/// </summary>
	public void CheckAddProductItem(DefaultBuilding thisDefaultBuilding)
	{
		int NextLevelBuildingIndex = (int)TableManager.GetBuildingInfo(thisDefaultBuilding.TableIndex).NextBuilding_Index;
		
		if (NextLevelBuildingIndex == -1)
		{
			if(Obj_NewItem != null)
			{
				Obj_NewItem.SetActive(false);
			}
		}
		else
		{
			int NextBuildingLevel = (int)TableManager.GetBuildingInfo(NextLevelBuildingIndex).BuildingLevel;
			
			foreach(var ItemIndex in TableManager.GetBuildingMaxProduce(NextLevelBuildingIndex).ItemProduceIndexs)
			{
				if(ItemIndex == -1)
					continue;
				
				// An item whose required level is lower was already producible before this
				// upgrade, so it does not count as new.
				if(TableManager.GetProduceBuildingLevel(NextLevelBuildingIndex, ItemIndex) == NextBuildingLevel)
				{
					TownMaster.Instance.SetSpriteImage(ref Spr_NewItemImg, TableManager.GetItemBase(ItemIndex).SpriteName, TableManager.GetItemBase(ItemIndex).AtlasName);
					Obj_NewItem.SetActive(true);
					
					return;
				}
			}
			
			Obj_NewItem.SetActive(false);
		}
	}
}
