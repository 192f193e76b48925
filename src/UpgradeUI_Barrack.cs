/*
 * Fills the barrack's upgrade panel: the base panel, current and next HP and DP, and a grid of
 * soldiers that become available at the next building level. SettingUI does the full setup and
 * rebuilds the grid through CheckAddSoldier, which clears it and then adds one prefab item per
 * qualifying soldier. UpdateUI refreshes only the base part.
 */
using UnityEngine;
using System;

[Serializable]
public class UpgradeUI_Barrack : BuildingUpgradeUI
{
	public UILabel Label_BuildingLevelUp_Now_HP;
	public UILabel Label_BuildingLevelUp_Next_HP;
	public UILabel Label_BuildingLevelUp_Now_DP;
	public UILabel Label_BuildingLevelUp_Next_DP;

	public GameObject Obj_NewSoldier;
	public UISprite Spr_NewSoldierImg;

	public UIGrid AddSoldierList;
	public GameObject AddSoldierListPrefab;

	public void SettingUI(DefaultBuilding thisDefaultBuilding)
	{
		SettingUIBase(thisDefaultBuilding);

		SettingUI_HP(thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP);
		SettingUI_DP(thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP);
		CheckAddSoldier(thisDefaultBuilding);
	}

	public void UpdateUI(DefaultBuilding thisDefaultBuilding)
	{
		UpdateUIBase(thisDefaultBuilding);
	}

	public void ClearAddSoldierList()
	{
		Transform[] _tempArray = new Transform[AddSoldierList.transform.childCount];
		for (int i = 0; i < AddSoldierList.transform.childCount; ++i)
		{
			_tempArray[i] = AddSoldierList.transform.GetChild(i);
			// Object.Destroy is deferred to the end of the frame, so childCount stays the same
			// during the loop and every child is visited.
			UnityEngine.Object.Destroy(_tempArray[i].gameObject);
		}
		AddSoldierList.repositionNow = true;
		AddSoldierList.Reposition();
	}

	public void AddNewSoldier(TBL.WD_Soldier.SoldierProduction.Values _Soldier)
	{
		GameObject _ProductSlotView = UnityEngine.Object.Instantiate(AddSoldierListPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		AddSoldierListItemView _ProductSlotViewScript = _ProductSlotView.GetComponent<AddSoldierListItemView>();
		
		// The icon always uses the soldier's level 1 resource.
		TownMaster.Instance.SetSpriteImage(ref _ProductSlotViewScript.SoldierImage, TableManager.GetSoldierResource((int)_Soldier.SoldierIndex, 1).SpriteName1, TableManager.GetSoldierResource((int)_Soldier.SoldierIndex, 1).AtlasName);
		_ProductSlotViewScript.OffLock();
		_ProductSlotViewScript.NewObj.SetActive(false);
		
		// Setting the parent keeps world values, so local position and scale are reset afterwards
		// to place the item inside the grid.
		_ProductSlotView.transform.parent = AddSoldierList.transform;
		_ProductSlotView.transform.localPosition = new Vector3(0, 0, 0.0f);
		_ProductSlotView.transform.localScale = new Vector3(1, 1, 1);

		if(_ProductSlotView.GetComponent<UIPanel>() != null)
		{
			UnityEngine.Object.Destroy(_ProductSlotView.GetComponent<UIPanel>());
		}

	}

	public void CheckAddSoldier(DefaultBuilding thisDefaultBuilding)
	{
		ClearAddSoldierList();
		
		int NextLevelBuildingIndex = (int)TableManager.GetBuildingInfo(thisDefaultBuilding.TableIndex).NextBuilding_Index;
		// -1 means there is no next level, so no new soldier can be shown.
		if (NextLevelBuildingIndex == -1) {
			if(Obj_NewSoldier != null)
			{
				Obj_NewSoldier.SetActive(false);
			}
		}
		else {
			TBL.WD_Building.BuildingInfo.Values _nextBuilding = TableManager.GetBuildingInfo(NextLevelBuildingIndex);
			
			if(_nextBuilding == null)
			{
				// A missing next-level row returns early and leaves Obj_NewSoldier as it was.
				return;
			}
			
			Obj_NewSoldier.SetActive(true);
			
			bool HaveNewSoldier = false;
			foreach(var SoldierInfo in TBL.WD_Soldier.SoldierProduction.list)
			{	
				// A soldier counts only with a positive building level, production level 2, a
				// production row whose OrderNum isn't -1, and a building level equal to the next
				// building's. One soldier index is also dropped while the config flag
				// soldierguardian_yn is off.
				if (SoldierInfo.BuildingLevel <= 0)
					continue;

				if (SoldierInfo.Level != 2)
					continue;

				if (!SolriTroSDKManager.Instance.Conf.soldierguardian_yn)
				{
					if (SoldierInfo.SoldierIndex == 20000901)
						continue;

				}
				
				var soldierProd = TableManager.GetSoldierProduction(SoldierInfo.SoldierIndex, SoldierInfo.Level);

				if (soldierProd == null || soldierProd.OrderNum == -1)
					continue;

				if(SoldierInfo.BuildingLevel == _nextBuilding.BuildingLevel)
				{
					HaveNewSoldier = true;
					AddNewSoldier(SoldierInfo);
				}
			}
			
			if(HaveNewSoldier == false)
			{
				Obj_NewSoldier.SetActive(false);
			}
		}
	}
}
