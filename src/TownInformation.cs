/*
 * Builds the town building-info panels, one class per building kind, each derived from
 * BuildingInfoUI. Each class has two SettingUI entry points: one for a placed DefaultBuilding and
 * one for a bare building table index. Both call the base setup, fill the HP and DP labels through
 * base helpers, then add the kind-specific content. The list-style panels clear a UIGrid, create
 * one prefab per matching table row, lock rows whose required level is above this building's
 * level, send item events to TownMainView, then reposition the grid. UpdateUI only forwards to the
 * base UpdateUIBase.
 */
using System.Text;
using System;

using UnityEngine;

using WD_Define;
using AssetInfo;
#region Product_Soldier
/// <summary>
/// Panel for the soldier production building; it lists the first-level soldier production rows and
/// locks those that need a higher building level.
/// </summary>
[System.Serializable]
public class InfoUI_ProductSoldier : BuildingInfoUI
{
	public UILabel BuildingInfo_BuildingHP;		//건물 내구도
	public UILabel BuildingInfo_BuildingDP;		//방어도
	public UIGrid AddSoldierList;				//추가 생산 가능한 병종 리스트
	/// <summary>
	/// Instantiated once per listed row; it must carry an AddSoldierListItemView, whose image,
	/// lock, tooltip and message fields are all set below.
	/// </summary>
	public GameObject AddSoldierListPrefab;		//추가 생산 가능한 병종 리스트 프리팹

	/// <summary>
	/// Reads thisDefaultBuilding.TableIndex before its null check, so a null building throws at the
	/// HP call; with index -1 the soldier list is not rebuilt and keeps any items it already held.
	/// </summary>
	public void SettingUI(DefaultBuilding thisDefaultBuilding)
	{
		SettingUIBase(thisDefaultBuilding);

		OffSubDesc();
		SettingUI_HP(ref BuildingInfo_BuildingHP, thisDefaultBuilding.TableIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, thisDefaultBuilding.TableIndex);
		SettingUI_Soldier(thisDefaultBuilding);

		if (thisDefaultBuilding != null && thisDefaultBuilding.TableIndex != -1)
		{
			SettingAddSoldierList(thisDefaultBuilding.TableIndex);
		}

		// Setting repositionNow asks the grid to lay out again on its next update, in addition to
		// the immediate Reposition call.
		AddSoldierList.repositionNow = true;
		AddSoldierList.Reposition();
	}

	/// <summary>
	/// Unlike the DefaultBuilding overload, this one does not call OffSubDesc, so the
	/// sub-description keeps whatever state it had.
	/// </summary>
	public void SettingUI(int BuildingIndex)
	{
		SettingUIBase(BuildingIndex);

		SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex);
		SettingUI_Soldier(BuildingIndex);

		if (BuildingIndex != -1)
		{
			SettingAddSoldierList(BuildingIndex);
		}

		AddSoldierList.repositionNow = true;
		AddSoldierList.Reposition();
	}

	/// <summary>
	/// Rebuilds the grid from the soldier production table in table order, comparing each row's
	/// BuildingLevel with the level of the building at BuildingIndex; if the grid reference is null
	/// nothing is cleared or added.
	/// </summary>
	public void SettingAddSoldierList(int BuildingIndex)
	{
		if (AddSoldierList != null)
		{
			GameObject TempObj;
			ClearAddSoldierList();

			foreach (TBL.WD_Soldier.SoldierProduction.Values Temp in TBL.WD_Soldier.SoldierProduction.list)
			{
				// Keeps only rows that need a building level of at least 1, have an OrderNum of 0
				// or more, and are soldier level 1 or below.
				if (Temp.BuildingLevel <= 0) continue;
				if (Temp.OrderNum <= -1) continue;
				if (Temp.Level > 1) continue;
				// When the configuration flag soldierguardian_yn is off, soldier index 20000901 is
				// left out of the list.
				if (!SolriTroSDKManager.Instance.Conf.soldierguardian_yn && Temp.SoldierIndex == 20000901)
					continue;

				TempObj = GameObject.Instantiate(AddSoldierListPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

				AddSoldierListItemView View_Data = TempObj.GetComponent<AddSoldierListItemView>();
				// The image always comes from the soldier's level-1 resource row, whatever row is
				// being listed.
				TownMaster.Instance.SetSpriteImage(ref View_Data.SoldierImage, TableManager.GetSoldierResource(Temp.SoldierIndex, 1).SpriteName1,
					TableManager.GetSoldierResource(Temp.SoldierIndex, 1).AtlasName);

				View_Data.NewObj.SetActive(false);

				// Example: a row needing building level 5 on a level-3 building is locked, with
				// "%1" in ETC string 350001572 replaced by "5"; on a level-5 building it is
				// unlocked.
				if (Temp.BuildingLevel > TableManager.GetBuildingInfo(BuildingIndex).BuildingLevel)
				{
					string tempString = TableManager.GetETCString(350001572);
					tempString = tempString.Replace("%1", (Temp.BuildingLevel).ToString());
					View_Data.OnLock(tempString);
				}
				else
				{
					View_Data.OffLock();
				}

				View_Data.View_ToolTipData.SettingSoldierIndex(Temp.SoldierIndex);
				// Long-touch and select messages go to the town main view object, which handles
				// tooltips and selection for the item.
				View_Data.Msg_LongTouchDelegator.EventReceiver = TownMaster.Instance.TownMainView.gameObject;
				View_Data.Msg_SelectBtn.target = TownMaster.Instance.TownMainView.gameObject;

				// Pads single-digit order numbers with a leading zero, so text comparison of names
				// matches numeric order below 100: OrderNum 5 becomes "05", which sorts before
				// "12".
				if (Temp.OrderNum < 10)
				{
					StringBuilder TempSB = new StringBuilder();
					TempSB.Append("0");
					TempSB.Append(Temp.OrderNum.ToString());

					TempObj.transform.name = TempSB.ToString();
				}
				else
				{
					TempObj.transform.name = Temp.OrderNum.ToString();
				}

				// Assigning transform.parent keeps the world transform, so local position and
				// scale are reset to put the item at the grid origin at unit size before
				// Reposition places it.
				TempObj.transform.parent = AddSoldierList.transform;
				TempObj.transform.localPosition = new Vector3(0, 0, 0);
				TempObj.transform.localScale = new Vector3(1, 1, 1);

				// Removes a UIPanel that came with the prefab, so the item's widgets are drawn by
				// the panel above the grid rather than a panel of their own.
				if (TempObj.GetComponent<UIPanel>() != null)
				{
					GameObject.Destroy(TempObj.GetComponent<UIPanel>());
				}
			}

			AddSoldierList.repositionNow = true;
			AddSoldierList.Reposition();
		}
	}

	/// <summary>
	/// GameObject.Destroy takes effect at the end of the frame, so childCount does not shrink
	/// inside the loop and every child is visited; the repositionNow flag lets the grid lay out
	/// again once they are gone.
	/// </summary>
	public void ClearAddSoldierList()
	{
		Transform[] childList = new Transform[AddSoldierList.transform.childCount];
		for (int count = 0; count < AddSoldierList.transform.childCount; count++)
		{
			childList[count] = AddSoldierList.transform.GetChild(count);
			GameObject.Destroy(childList[count].gameObject);
		}
		AddSoldierList.repositionNow = true;
		AddSoldierList.Reposition();
	}

	public void SettingUI_Soldier(DefaultBuilding thisDefaultBuilding)
	{
		int count = 0;
		foreach (TBL.WD_Soldier.SoldierProduction.Values Temp in TBL.WD_Soldier.SoldierProduction.list)
		{
			if (Temp.BuildingLevel <= thisDefaultBuilding.GetBuildingInfo().BuildingLevel)
			{
				count++;
			}
		}
	}

	public void SettingUI_Soldier(int BuildingIndex)
	{
		int count = 0;
		foreach (TBL.WD_Soldier.SoldierProduction.Values Temp in TBL.WD_Soldier.SoldierProduction.list)
		{
			if (Temp.BuildingLevel <= 0)
			{
				count++;
			}
		}
	}

	public void UpdateUI(DefaultBuilding thisDefaultBuilding)
	{
		UpdateUIBase(thisDefaultBuilding);
	}

	public void UpdateUI(int BuildingIndex)
	{
		UpdateUIBase(BuildingIndex);
	}
}
#endregion

#region CrystalTemple
/// <summary>
/// Panel for the temple building; it lists temple-usable timed buffs and locks those whose
/// production row needs a higher building level.
/// </summary>
[System.Serializable]
public class InfoUI_CrystalTemple : BuildingInfoUI
{
	public UILabel BuildingInfo_BuildingHP;		// 건물 내구도
	public UILabel BuildingInfo_BuildingDP;		// 방어도

	public UIGrid InfoProductItemListGrid;
	/// <summary>
	/// Instantiated per listed buff; it must carry an UpgradeProductListItemView.
	/// </summary>
	public GameObject InfoProductItemListPrefab;

	public void SettingUI(DefaultBuilding thisDefaultBuilding)
	{
		SettingUIBase(thisDefaultBuilding);
		OnSubDesc();

		SettingUI_HP(ref BuildingInfo_BuildingHP, thisDefaultBuilding.TableIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, thisDefaultBuilding.TableIndex);
		SettingList(thisDefaultBuilding.TableIndex);
	}

	public void SettingUI(int BuildingIndex)
	{
		SettingUIBase(BuildingIndex);

		SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex);
		SettingList(BuildingIndex);
	}

	public void ClearList()
	{
		Transform[] childList = new Transform[InfoProductItemListGrid.transform.childCount];
		for (int count = 0; count < InfoProductItemListGrid.transform.childCount; count++)
		{
			childList[count] = InfoProductItemListGrid.transform.GetChild(count);
			GameObject.Destroy(childList[count].gameObject);
		}
		InfoProductItemListGrid.repositionNow = true;
		InfoProductItemListGrid.Reposition();
	}

	/// <summary>
	/// Rebuilds the buff grid from the buff base table, reading the building level once and looking
	/// up each buff's production row by its BuffIndex.
	/// </summary>
	public void SettingList(int BuildingIndex)
	{
		if (InfoProductItemListGrid != null)
		{
			ClearList();
			int TempLevel = TableManager.GetBuildingInfo(BuildingIndex).BuildingLevel;

			foreach (TBL.WD_Buff.BuffBase.Values Temp in TBL.WD_Buff.BuffBase.list)
			{
				if (Temp.BuffTime == -1) continue;										// 영구버프 제외
				if (Temp.BuffUseType != WD_Define.BUFF_USE_TYPE.BUT_TEMPLE.ToString()) continue;		// 성전 사용 버프만

				string category = TBL.WD_Buff.BuffBase.map[Temp.BuffIndex].BuffCategory;

				GameObject TempObj = GameObject.Instantiate(InfoProductItemListPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

				UpgradeProductListItemView View_Data = TempObj.GetComponent<UpgradeProductListItemView>();

				TownMaster.Instance.SetSpriteImage(ref View_Data.ItemImage, TableManager.GetBuffBase(Temp.BuffIndex).SpriteName,
					TableManager.GetBuffBase(Temp.BuffIndex).AtlasName);
				View_Data.ItemName.text = TableManager.GetBuffName(Temp.BuffIndex);

				// Example: a buff whose production row needs level 4 on a level-2 temple is
				// locked, and its warning label shows ETC string 350001572 with "%1" replaced by
				// "4"; unlocked rows get an empty warning.
				if (TableManager.GetBuffProduction(Temp.BuffIndex).BuildingLevel > TempLevel)
				{
					View_Data.OnLock();

					string tempString = TableManager.GetETCString(350001572);
					tempString = tempString.Replace("%1", (TableManager.GetBuffProduction(Temp.BuffIndex).BuildingLevel).ToString());
					View_Data.ProductWanning.text = tempString;
				}
				else
				{
					View_Data.OffLock();
					View_Data.ProductWanning.text = string.Empty;
				}

				View_Data.View_SkillData.SettingBuffIndex(Temp.BuffIndex);
				View_Data.Msg_LongTouchDelegator.EventReceiver = TownMaster.Instance.TownMainView.gameObject;
				View_Data.Msg_SelectBtn.target = TownMaster.Instance.TownMainView.gameObject;

				// Items are named by the required building level rather than an order number,
				// zero-padded below 10: level 7 becomes "07", level 12 stays "12".
				if (TableManager.GetBuffProduction(Temp.BuffIndex).BuildingLevel > 9)
				{
					TempObj.transform.name = (TableManager.GetBuffProduction(Temp.BuffIndex).BuildingLevel).ToString();
				}
				else
				{
					StringBuilder TempSB = new StringBuilder();
					TempSB.Append("0");
					TempSB.Append((TableManager.GetBuffProduction(Temp.BuffIndex).BuildingLevel).ToString());

					TempObj.transform.name = TempSB.ToString();
				}

				TempObj.transform.parent = InfoProductItemListGrid.transform;
				TempObj.transform.localPosition = new Vector3(0, 0, 0);
				TempObj.transform.localScale = new Vector3(1, 1, 1);

				if (TempObj.GetComponent<UIPanel>() != null)
				{
					GameObject.Destroy(TempObj.GetComponent<UIPanel>());
				}
			}
			InfoProductItemListGrid.repositionNow = true;
			InfoProductItemListGrid.Reposition();
		}
	}

	public void UpdateUI(DefaultBuilding thisDefaultBuilding)
	{
		UpdateUIBase(thisDefaultBuilding);
	}

	public void UpdateUI(int BuildingIndex)
	{
		UpdateUIBase(BuildingIndex);
	}
}
#endregion

#region BlackSmith
/// <summary>
/// Panel for the blacksmith building; it lists level-2 soldiers and shows, for each, the highest
/// soldier level the blacksmith's level unlocks.
/// </summary>
[System.Serializable]
public class InfoUI_BlackSmith : BuildingInfoUI
{
	public UILabel BuildingInfo_BuildingHP;		//건물 내구도
	public UILabel BuildingInfo_BuildingDP;		//방어도
	public UIGrid AddSoldierList;				//추가 생산 가능한 병종 리스트
	public GameObject AddSoldierListPrefab;		//추가 생산 가능한 병종 리스트 프리팹

	public void SettingUI(DefaultBuilding thisDefaultBuilding)
	{
		SettingUIBase(thisDefaultBuilding);

		OffSubDesc();
		SettingUI_HP(ref BuildingInfo_BuildingHP, thisDefaultBuilding.TableIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, thisDefaultBuilding.TableIndex);
		SettingUI_Soldier(thisDefaultBuilding);

		if (thisDefaultBuilding != null && thisDefaultBuilding.TableIndex != -1)
		{
			SettingAddSoldierList(thisDefaultBuilding.TableIndex);
		}

		AddSoldierList.repositionNow = true;
		AddSoldierList.Reposition();
	}

	public void SettingUI(int BuildingIndex)
	{
		SettingUIBase(BuildingIndex);

		SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex);
		SettingUI_Soldier(BuildingIndex);

		if (BuildingIndex != -1)
		{
			SettingAddSoldierList(BuildingIndex);
		}

		AddSoldierList.repositionNow = true;
		AddSoldierList.Reposition();
	}

	/// <summary>
	/// Walks the soldier base table and lists only level-2 rows that have a level-2 production row
	/// with an OrderNum other than -1.
	/// </summary>
	public void SettingAddSoldierList(int BuildingIndex)
	{
		if (AddSoldierList != null)
		{
			GameObject TempObj;
			ClearAddSoldierList();

			foreach (TBL.WD_Soldier.SoldierBase.Values Temp in TBL.WD_Soldier.SoldierBase.list)
			{
				if (Temp.Level != 2) continue;		// 진화병이 아니면 패스
				if (!SolriTroSDKManager.Instance.Conf.soldierguardian_yn && Temp.SoldierIndex == 20000901)
					continue;
				// GetSoldierProduction may return null for a soldier with no level-2 production
				// row; that row is skipped before its OrderNum is read.
				if (TableManager.GetSoldierProduction(Temp.SoldierIndex, Temp.Level) == null) continue;
				if (TableManager.GetSoldierProduction(Temp.SoldierIndex, Temp.Level).OrderNum == -1) continue;

				TempObj = GameObject.Instantiate(AddSoldierListPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

				AddSoldierListItemView View_Data = TempObj.GetComponent<AddSoldierListItemView>();
				TownMaster.Instance.SetSpriteImage(ref View_Data.SoldierImage, TableManager.GetSoldierResource(Temp.SoldierIndex, 1).SpriteName1,
					TableManager.GetSoldierResource(Temp.SoldierIndex, 1).AtlasName);
				View_Data.NewObj.SetActive(false);

				// 병사 레벨 체크
				int pSoldierLevel = UserDataManager.Instance.GetSoldierRefinementLevel(Temp.SoldierIndex);

				// 병사 레벨 꺼내오기
				bool isHave = false;
				int nMySoldier = 0;
				int nLevelupNeed = 0;

				// Scans every non-level-1 row of the same soldier in list order and stops at the
				// first one needing a higher blacksmith level. Example: levels 2, 3 and 4 needing
				// blacksmith levels 1, 3 and 6, on a level-4 blacksmith, give isHave true and
				// nMySoldier 3. If level 2 needed 5, nLevelupNeed would be 5 and isHave false.
				foreach (TBL.WD_Soldier.SoldierBase.Values values in TBL.WD_Soldier.SoldierBase.list)
				{
					if (values.Level == 1) continue;

					if (values.SoldierIndex == Temp.SoldierIndex)
					{
						if (values.SoldierLevelUp_NeedBlackSmithLevel > TableManager.GetBuildingInfo(BuildingIndex).BuildingLevel)
						{
							// 해금 조건 체크
							nLevelupNeed = values.SoldierLevelUp_NeedBlackSmithLevel;
							break;
						}
						isHave = true;
						nMySoldier = values.Level;
					}
				}

				// Locked rows hide the level icon and label; if no matching row was found at all,
				// nLevelupNeed stays 0 and "%1" is replaced by "0".
				if (!isHave)
				{
					string tempString = TableManager.GetETCString(350001572);
					tempString = tempString.Replace("%1", nLevelupNeed.ToString());

					View_Data.Spr_LvIcon.gameObject.SetActive(false);
					View_Data.Label_Level.gameObject.SetActive(false);
					View_Data.OnLock(tempString);
				}
				else
				{
					View_Data.Spr_LvIcon.gameObject.SetActive(true);
					View_Data.Label_Level.gameObject.SetActive(true);
					View_Data.Label_Level.text = nMySoldier.ToString();
					View_Data.OffLock();
				}

				View_Data.View_ToolTipData.SettingSoldierIndex(Temp.SoldierIndex);
				View_Data.Msg_LongTouchDelegator.EventReceiver = TownMaster.Instance.TownMainView.gameObject;
				View_Data.Msg_SelectBtn.target = TownMaster.Instance.TownMainView.gameObject;

				// The name comes from the soldier's level-1 production OrderNum, not from the
				// level-2 row checked above.
				if (TableManager.GetSoldierProduction(Temp.SoldierIndex, 1).OrderNum < 10)
				{
					StringBuilder TempSB = new StringBuilder();
					TempSB.Append("0");
					TempSB.Append(TableManager.GetSoldierProduction(Temp.SoldierIndex, 1).OrderNum.ToString());

					TempObj.transform.name = TempSB.ToString();
				}
				else
				{
					TempObj.transform.name = TableManager.GetSoldierProduction(Temp.SoldierIndex, 1).OrderNum.ToString();
				}

				TempObj.transform.parent = AddSoldierList.transform;
				TempObj.transform.localPosition = new Vector3(0, 0, 0);
				TempObj.transform.localScale = new Vector3(1, 1, 1);

				if (TempObj.GetComponent<UIPanel>() != null)
				{
					GameObject.Destroy(TempObj.GetComponent<UIPanel>());
				}
			}

			AddSoldierList.repositionNow = true;
			AddSoldierList.Reposition();
		}
	}

	public void ClearAddSoldierList()
	{
		Transform[] childList = new Transform[AddSoldierList.transform.childCount];
		for (int count = 0; count < AddSoldierList.transform.childCount; count++)
		{
			childList[count] = AddSoldierList.transform.GetChild(count);
			GameObject.Destroy(childList[count].gameObject);
		}
		AddSoldierList.repositionNow = true;
		AddSoldierList.Reposition();
	}

	public void SettingUI_Soldier(DefaultBuilding thisDefaultBuilding)
	{
		int count = 0;
		foreach (TBL.WD_Soldier.SoldierProduction.Values Temp in TBL.WD_Soldier.SoldierProduction.list)
		{
			if (Temp.BuildingLevel <= thisDefaultBuilding.GetBuildingInfo().BuildingLevel)
			{
				count++;
			}
		}
	}

	public void SettingUI_Soldier(int BuildingIndex)
	{
		int count = 0;
		foreach (TBL.WD_Soldier.SoldierProduction.Values Temp in TBL.WD_Soldier.SoldierProduction.list)
		{
			if (Temp.BuildingLevel <= 0)
			{
				count++;
			}
		}
	}

	public void UpdateUI(DefaultBuilding thisDefaultBuilding)
	{
		UpdateUIBase(thisDefaultBuilding);
	}

	public void UpdateUI(int BuildingIndex)
	{
		UpdateUIBase(BuildingIndex);
	}
}
#endregion

#region House
/// <summary>
/// Panel for a housing building; besides HP and DP it shows the resident capacity from the building
/// function table.
/// </summary>
[System.Serializable]
public class InfoUI_House : BuildingInfoUI
{
	public UILabel BuildingInfo_BuildingHP;			// 건물 내구도
	public UILabel BuildingInfo_BuildingDP;			// 방어도
	public UILabel BuildingInfo_BuildingHouse;		// 건물 주거가능인구


	public void SettingUI(DefaultBuilding thisDefaultBuilding)
	{
		SettingUIBase(thisDefaultBuilding);
		OnSubDesc();

		SettingUI_HP(ref BuildingInfo_BuildingHP, thisDefaultBuilding.TableIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, thisDefaultBuilding.TableIndex);
		SettingUI_House(thisDefaultBuilding);
	}

	public void SettingUI(int BuildingIndex)
	{
		SettingUIBase(BuildingIndex);

		SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex);
		SettingUI_House(BuildingIndex);
	}

	public void UpdateUI(DefaultBuilding thisDefaultBuilding)
	{
		UpdateUIBase(thisDefaultBuilding);
	}

	public void UpdateUI(int BuildingIndex)
	{
		UpdateUIBase(BuildingIndex);
	}


	/// <summary>
	/// Shows MaxResident rounded to the nearest integer plus addValue, which is 0 here; a
	/// MaxResident of 12 gives "12".
	/// </summary>
	public void SettingUI_House(DefaultBuilding thisDefaultBuilding)
	{
		int maxValue = (int)Mathf.Round((float)TableManager.GetBuildingFunctionInfo(thisDefaultBuilding.TableIndex).MaxResident);
		int addValue = 0;

		int Result = maxValue + addValue;
		BuildingInfo_BuildingHouse.text = Result.ToString();
	}

	public void SettingUI_House(int BuildingIndex)
	{
		int maxValue = (int)Mathf.Round((float)TableManager.GetBuildingFunctionInfo(BuildingIndex).MaxResident);
		int addValue = 0;

		int Result = maxValue + addValue;
		BuildingInfo_BuildingHouse.text = Result.ToString();
	}


}
#endregion

#region GemMix
/// <summary>
/// Panel for the gem mixing building; besides HP and DP it shows the mix level that the building's
/// level reaches.
/// </summary>
[System.Serializable]
public class InfoUI_GemMix : BuildingInfoUI
{
	public UILabel BuildingInfo_BuildingHP;			// 건물 내구도
	public UILabel BuildingInfo_BuildingDP;			// 방어도
	public UILabel BuildingInfo_MixLV;				// 제련 수준

	public void SettingUI(DefaultBuilding thisDefaultBuilding)
	{
		SettingUIBase(thisDefaultBuilding);
		OnSubDesc();

		SettingUI_HP(ref BuildingInfo_BuildingHP, thisDefaultBuilding.TableIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, thisDefaultBuilding.TableIndex);
		SettingUI_MixLV(thisDefaultBuilding.TableIndex);
	}

	public void SettingUI(int BuildingIndex)
	{
		SettingUIBase(BuildingIndex);

		SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex);
		SettingUI_MixLV(BuildingIndex);
	}

	public void UpdateUI(DefaultBuilding thisDefaultBuilding)
	{
		UpdateUIBase(thisDefaultBuilding);
	}

	public void UpdateUI(int BuildingIndex)
	{
		UpdateUIBase(BuildingIndex);
	}


	public void SettingUI_MixLV(int BuildingIndex)
	{
		if (BuildingInfo_MixLV != null)
		{
			int TempLevel = TableManager.GetBuildingInfo(BuildingIndex).BuildingLevel;

			// Every gem item with a nonzero MixNeedBuildingLevel at or below the building level
			// overwrites the label, so the last such item in list order wins. Example: gems
			// needing levels 1, 3 and 5 with ItemMinValue 1, 2 and 3 give "Lv2" on a level-4
			// building; if none qualify, the label keeps its old text.
			for (int count = 0; count < TBL.WD_Item.ItemInfo.list.Count; count++)
			{
				if (TBL.WD_Item.ItemInfo.list[count].ItemType != WD_Define.ITEM_TYPE.IDT_GEM.ToString()) continue;
				if (TBL.WD_Item.ItemInfo.list[count].MixNeedBuildingLevel == 0) continue;

				if (TBL.WD_Item.ItemInfo.list[count].MixNeedBuildingLevel <= TempLevel)
				{
					BuildingInfo_MixLV.text = "Lv" + TBL.WD_Item.ItemInfo.list[count].ItemMinValue.ToString();
				}

			}
		}

	}
}
#endregion

#region Guardian
/// <summary>
/// Panel for the guardian building; besides HP and DP it shows the building's own and guild
/// defending soldier counts.
/// </summary>
[System.Serializable]
public class InfoUI_Guardian : BuildingInfoUI
{
	public UILabel BuildingInfo_BuildingHP;				// 건물 내구도
	public UILabel BuildingInfo_BuildingDP;				// 방어도
	public UILabel BuildingInfo_HaveSoldierPop;				// 방어 병력
	public UILabel BuildingInfo_HaveSoldierGuildPop;			// 길드 방어 병력

	public void SettingUI(DefaultBuilding thisDefaultBuilding)
	{
		SettingUIBase(thisDefaultBuilding);
		OnSubDesc();

		SettingUI_HP(ref BuildingInfo_BuildingHP, thisDefaultBuilding.TableIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, thisDefaultBuilding.TableIndex);
		SettingSoldierPop(thisDefaultBuilding.TableIndex);
	}

	public void SettingUI(int BuildingIndex)
	{
		SettingUIBase(BuildingIndex);

		SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex);
		SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex);
		SettingSoldierPop(BuildingIndex);
	}

	/// <summary>
	/// Returns without changing the labels if the building has no function table row or TownMaster
	/// has no instance; the buff amount comes from the town menu view.
	/// </summary>
	public void SettingSoldierPop(int BuildingIndex)
	{
		if (TableManager.GetBuildingFunctionInfo(BuildingIndex) == null)
		{
			return;
		}
		if (TownMaster.Instance == null)
			return;

		int NowSoldierPop = 0;
		int BaseSoldier = TableManager.GetBuildingFunctionInfo(BuildingIndex).DefenseMySoldierAmount;		// 기본 방어 병력
		int BuffSoldier = TownMaster.Instance.TownMenuView.NowBuff_GetGuardian_AddDefenceUnitAmount();      // 버프로 방어병력 추가
		int BaseGuildSoldier = TableManager.GetBuildingFunctionInfo(BuildingIndex).DefenseGuildSoldierAmount;	// 기본 길드 방어 병력
		NowSoldierPop = BaseSoldier + BuffSoldier + BaseGuildSoldier;

		

		// The labels show the table's base counts, DefenseMySoldierAmount and
		// DefenseGuildSoldierAmount; either label may be unassigned and is then skipped.
		if (BuildingInfo_HaveSoldierPop != null)
		{
			BuildingInfo_HaveSoldierPop.text = BaseSoldier.ToString();
		}
		if (BuildingInfo_HaveSoldierGuildPop != null)
		{
			BuildingInfo_HaveSoldierGuildPop.text = BaseGuildSoldier.ToString();
		}
	}


	public void UpdateUI(DefaultBuilding thisDefaultBuilding)
	{
		UpdateUIBase(thisDefaultBuilding);
	}

	public void UpdateUI(int BuildingIndex)
	{
		UpdateUIBase(BuildingIndex);
	}
}
#endregion
