/*
 * Shows one building's battle stats and 3D model, lists the gem items in the player's storehouse,
 * and sends gem slot unlock and gem equip requests to the server. SettingGemBuildingView must run
 * first, because it stores the building's DB key and info, and the notice windows and both
 * requests read them later. Picking a list item stores SelectItemIndex. A slot button then stores
 * SelectSlot and opens a confirmation window, and DoSettingGem sends both values. An equip ACK
 * removes one gem from the storehouse, rebuilds the list and recomputes the stat labels.
 */
using UnityEngine;
using System.Collections.Generic;
using Tapjoy;

public class GemBuildingSettingPanelView : MonoBehaviour
{
	public GemSettingViewController _GemSettingViewController;
	/// <summary>
	/// SettingGemBuildingView looks this up by DB key, and OpenSettingGemNotice and the equip reply
	/// read it again; it stays null if the lookup found nothing.
	/// </summary>
	private WD_Struct.BuildingInfo _SelectBuildingInfo;
	
	public int BuildingIndex;
	/// <summary>
	/// Sent as the building identity in both the unlock and the equip request.
	/// </summary>
	public long BuildingDBKey;
	
	/// <summary>
	/// Taken from the pressed slot button's BtnIndex. Both requests cast it to byte, so only values
	/// from 0 to 255 reach the server unchanged.
	/// </summary>
	public int SelectSlot;
	/// <summary>
	/// Item index of the highlighted gem, where 0 means none; OnGemList clears it, and
	/// OpenSettingGemNotice refuses to open while it is 0.
	/// </summary>
	public int SelectItemIndex;
	
	public UILabel Label_BuildingName;
	public UILabel Label_BuildingLv;
	
	public UILabel Label_HP;
	public UILabel Label_AP;
	public UILabel Label_DP;
	public UILabel Label_ASpeed;
	public UILabel Label_Range;
	
	public GemSettingSlotView _GemSettingSlotView;
	
	public GameObject Window_GemList;
	
	public UIGrid Grid_MyGemList;
	public GameObject MyGemListPrefab;
	
	public GameObject Window_ReleaseGemSlotNotice;
	public UILabel Label_ReleasePrice;
	public UISprite Spr_ReleasePriceGold;
	public UISprite Spr_ReleasePriceCash;
	
	public UIImageButton Btn_Release;
	
	public GameObject Window_SettingGemNotice;
	public UIImageButton Btn_GemSetting;
	public UILabel Label_GemSettingPrice;
	
	public UISprite Spr_NowSettingGemImg;
	public UILabel LabelNowSettingGemEffect;
	public UISprite Spr_NextSettingGemImg;
	public UILabel LabelNextSettingGemEffect;
	
	public GameObject Obj_GemListEmpty;
	
	/// <summary>
	/// Set by Open and Close; LateUpdate repositions the gem grid only while it is true.
	/// </summary>
	public bool IsViewing;
	
	public UICheckbox Tap_SortKind;
	public UICheckbox Tap_SortLevel;
	
	public GameObject Obj_GemGuideWindow;
	
	/// <summary>
	/// Holds one entry per list item built by AddListGem and is cleared in SettingGemList;
	/// selection highlighting and both sort methods walk it.
	/// </summary>
	private List<GemSettingListItemView> MyGemViewList = new List<GemSettingListItemView>();
	
	public void OpenGemGuide()
	{
		if(Obj_GemGuideWindow!=null)
		{
			Obj_GemGuideWindow.SetActive(true);	
			// Registering CloseGemGuide lets the device back button close the guide window.
			BackButtonManager.Instance.AddBackMessage(gameObject,"CloseGemGuide");
		}
	}
	public void CloseGemGuide()
	{
		if(Obj_GemGuideWindow!=null)
		{
			Obj_GemGuideWindow.SetActive(false);
		}
	}
	
	public void Open()
	{
		gameObject.SetActive(true);
		// Resets the sort tab to kind ordering every time the panel opens.
		InitTap();
		IsViewing = true;
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
		IsViewing = false;
	}
	
	void LateUpdate()
	{
		if(IsViewing == false)
		{
			return;
		}
		
		// Unity's Destroy takes effect only at the end of the frame, so a Reposition made in the
		// same frame still counts removed items. Repositioning every frame while visible lets the
		// grid settle after rebuilds and renames.
		Grid_MyGemList.Reposition();
	}
	public void InitTap()
	{
		if(Tap_SortKind!=null)
		{
			Tap_SortKind.isChecked = true;	
		}
		
		SortKind();
	}
	/// <summary>
	/// If UserDataManager has no building for the DB key, this stops after storing the index and
	/// key, and the labels and model of the previous building stay on screen.
	/// </summary>
	public void SettingGemBuildingView(DefaultBuilding BuildingScript)
	{
		BuildingIndex = BuildingScript.TableIndex;
		BuildingDBKey = BuildingScript.DBKey;
		
		_SelectBuildingInfo = UserDataManager.Instance.FIndBuildingByDBKey(BuildingScript.DBKey);
		
		if(_SelectBuildingInfo == null)
		{
			return;
		}
		
		Label_BuildingName.text = TableManager.GetBuildingNameForTableIndex( _SelectBuildingInfo.m_nBuildingIndex, GlobalData.Instance.mRegionCode);
		Label_BuildingLv.text = TableManager.GetBuildingInfo(_SelectBuildingInfo.m_nBuildingIndex).BuildingLevel.ToString();
		
		if(_GemSettingViewController.Obj_3DInst != null)
		{
			// Destroys the previous preview model so that switching buildings does not stack
			// models.
			Destroy(_GemSettingViewController.Obj_3DInst);
		}
		
		_GemSettingViewController.Obj_3DInst = BuildingManager.Instance.InstantiateBuildingForUI(_SelectBuildingInfo.m_nBuildingIndex);
		
		// The scale is saved before reparenting because assigning transform.parent keeps the world
		// scale, which would change localScale under the new parent; it is restored below.
		Vector3 LocalScale = _GemSettingViewController.Obj_3DInst.transform.localScale;
	
		// Puts the model and its children on the GUI layer so it is drawn with the interface.
		NGUITools.SetLayer(_GemSettingViewController.Obj_3DInst, LayerMask.NameToLayer("GUI"));
		
		_GemSettingViewController.Obj_3DInst.transform.parent = _GemSettingViewController.Obj_3DParent;
	
		_GemSettingViewController.Obj_3DInst.transform.localPosition = new Vector3(0f,0f,0f);
		_GemSettingViewController.Obj_3DInst.transform.localEulerAngles = new Vector3(14f,228f,15f);
		_GemSettingViewController.Obj_3DInst.transform.localScale = LocalScale;
		
		SettingBuildingState(_SelectBuildingInfo);

		SettingBuildingGemSlot(_SelectBuildingInfo);		
		
	}
	
	public void SettingBuildingGemSlot(WD_Struct.BuildingInfo _SelectBuildingInfo)
	{
	}
	
	public void CallUnLockSlot(GameObject Btn)
	{
		ButtonObjectController Controller = Btn.gameObject.GetComponent<ButtonObjectController>();
		
		if(Controller == null)
		{
			return;
		}
		
		SelectSlot = Controller.BtnIndex;

		OpenReleaseGemSlotNotice();
	}
	
	public void SettingBuildingState(WD_Struct.BuildingInfo _SelectBuildingInfo)
	{
		// All five calls pass the building info, but only the HP, AP and DP methods read its gem
		// slots.
		SettingUI_HP(ref Label_HP, _SelectBuildingInfo.m_nBuildingIndex , _SelectBuildingInfo);
		SettingUI_AP(ref Label_AP, _SelectBuildingInfo.m_nBuildingIndex , _SelectBuildingInfo);
		SettingUI_DP(ref Label_DP, _SelectBuildingInfo.m_nBuildingIndex , _SelectBuildingInfo);
		SettingUI_ARange(ref Label_Range, 	_SelectBuildingInfo.m_nBuildingIndex, _SelectBuildingInfo);
		SettingUI_ASpeed(ref Label_ASpeed, 		_SelectBuildingInfo.m_nBuildingIndex, _SelectBuildingInfo);
	}
	
	/// <summary>
	/// The base value comes from the upgrade table, rounded to int. Bonuses are added only when the
	/// loaded scene is Town. Each active buff gives Stat_AddHP plus Stat_MulHP percent of the base,
	/// and each gem with a positive HP value adds that value. Example: base 1000 and one buff with
	/// 50 flat and 10 percent add 50 + 100; a 30 HP gem then makes the label 1180 (+180).
	/// </summary>
	public void SettingUI_HP(ref UILabel BuildingInfo_BuildingHP, int BuildingIndex, WD_Struct.BuildingInfo BuildingInfo = null)
	{
		if(BuildingInfo_BuildingHP == null)
		{
			return;
		}
				
		int BaseStat = (int)Mathf.Round(TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).HitPoint);
		int AddStat = 0;
		
		if(Application.loadedLevelName == "Town")
		{
			foreach(OnBuffInfo Buff in TownMaster.Instance.TownMenuView._NowOnBuffList)
			{
				AddStat += (int)TableManager.GetBuffBattle(Buff.m_nBuffIndex).Stat_AddHP;
				float PercentStat = TableManager.GetBuffBattle(Buff.m_nBuffIndex).Stat_MulHP;
				
				// This percentage is added to AddStat along with the flat Stat_AddHP. The AP, DP,
				// range and speed methods add their percentage the same way.
				int AddPercentStat = (int)Mathf.Round(BaseStat * PercentStat * 0.01f);
				
				AddStat += AddPercentStat;
			}
			
			if(BuildingInfo != null)
			{
				// Gems whose HP value is zero or negative are skipped, so a gem can only raise HP
				// here.
				foreach(WD_Struct.GemSlotInfo Gem in BuildingInfo.m_kGemSlotList.elementVector)
				{
					if(TableManager.GetGemHP(Gem.m_nGemIndex) > 0)
					{
						AddStat += TableManager.GetGemHP(Gem.m_nGemIndex);
					}
				}
			}
		}
		
		int BattelStat = BaseStat + AddStat;
		
		// NGUI color tags print the total in white and the bonus in yellow. The suffix appears
		// only for a positive bonus, so a negative bonus lowers the total and shows no suffix.
		if(AddStat > 0)
		{
			BuildingInfo_BuildingHP.text = "[ffffff]" + BattelStat.ToString() + "[ffff00](+" + AddStat.ToString() + ")";
		}
		else
		{
			BuildingInfo_BuildingHP.text = "[ffffff]" + BattelStat.ToString();
		}
	}
	
	/// <summary>
	/// Same scheme as SettingUI_HP, but buffs give only their Stat_DP percentage with no flat part,
	/// and gems add their positive defence value.
	/// </summary>
	public void SettingUI_DP(ref UILabel BuildingInfo_BuildingDP, int BuildingIndex, WD_Struct.BuildingInfo BuildingInfo = null)
	{
		if(BuildingInfo_BuildingDP == null)
		{
			return;
		}
		
		int BaseStat = (int)Mathf.Round(TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).DefPoint);
		int AddStat = 0;
		
		if(Application.loadedLevelName == "Town")
		{
			foreach(OnBuffInfo Buff in TownMaster.Instance.TownMenuView._NowOnBuffList)
			{
				float PercentStat = TableManager.GetBuffBattle(Buff.m_nBuffIndex).Stat_DP;
				
				int AddPercentStat = (int)Mathf.Round(BaseStat * PercentStat * 0.01f);
				
				AddStat += AddPercentStat;
			}
			
			if(BuildingInfo != null)
			{
				foreach(WD_Struct.GemSlotInfo Gem in BuildingInfo.m_kGemSlotList.elementVector)
				{
					if(TableManager.GetGemDefPoint(Gem.m_nGemIndex) > 0)
					{
						AddStat += TableManager.GetGemDefPoint(Gem.m_nGemIndex);
					}
				}
			}
		}
		
		int BattelStat = BaseStat + AddStat;
		
		if(AddStat > 0)
		{
			BuildingInfo_BuildingDP.text = "[ffffff]" + BattelStat.ToString() + "[ffff00](+" + AddStat.ToString() + ")";
		}
		else
		{
			BuildingInfo_BuildingDP.text = "[ffffff]" + BattelStat.ToString();
		}
	}
	
	/// <summary>
	/// Same scheme as SettingUI_DP, using AtkPoint, the buffs' Stat_AP percentage and each gem's
	/// positive attack value.
	/// </summary>
	public void SettingUI_AP(ref UILabel BuildingInfo_BuildingAP, int BuildingIndex, WD_Struct.BuildingInfo BuildingInfo = null)
	{
		if(BuildingInfo_BuildingAP == null)
		{
			return;
		}
		
		int BaseStat = (int)Mathf.Round(TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).AtkPoint);
		int AddStat = 0;
		
		if(Application.loadedLevelName == "Town")
		{
			foreach(OnBuffInfo Buff in TownMaster.Instance.TownMenuView._NowOnBuffList)
			{
				float PercentStat = TableManager.GetBuffBattle(Buff.m_nBuffIndex).Stat_AP;
				
				int AddPercentStat = (int)Mathf.Round(BaseStat * PercentStat * 0.01f);
				
				AddStat += AddPercentStat;
			}
			
			if(BuildingInfo != null)
			{
				foreach(WD_Struct.GemSlotInfo Gem in BuildingInfo.m_kGemSlotList.elementVector)
				{
					if(TableManager.GetGemAtkPoint(Gem.m_nGemIndex) > 0)
					{
						AddStat += TableManager.GetGemAtkPoint(Gem.m_nGemIndex);
					}
				}
			}
		}
		
		int BattelStat = BaseStat + AddStat;
		
		if(AddStat > 0)
		{
			BuildingInfo_BuildingAP.text = "[ffffff]" + BattelStat.ToString() + "[ffff00](+" + AddStat.ToString() + ")";
		}
		else
		{
			BuildingInfo_BuildingAP.text = "[ffffff]" + BattelStat.ToString();
		}
	}
	

	/// <summary>
	/// The building info argument is not read, so gems do not change the range shown. DetectRange
	/// is rounded with Mathf.Round, which sends halves to the even integer, so 7.5 shows as 8 and
	/// 6.5 as 6.
	/// </summary>
	public void SettingUI_ARange(ref UILabel BuildingInfo_BuildingARange, int BuildingIndex, WD_Struct.BuildingInfo BuildingInfo = null)
	{
		if(BuildingInfo_BuildingARange == null)
		{
			return;
		}
		
		int BaseStat = (int)Mathf.Round(TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).DetectRange);
		int AddStat = 0;
		
		if(Application.loadedLevelName == "Town")
		{
			foreach(OnBuffInfo Buff in TownMaster.Instance.TownMenuView._NowOnBuffList)
			{
				float PercentStat = TableManager.GetBuffBattle(Buff.m_nBuffIndex).Stat_AtkRange;
				
				int AddPercentStat = (int)Mathf.Round(BaseStat * PercentStat * 0.01f);
				
				AddStat += AddPercentStat;
			}
		}
		
		int BattelStat = BaseStat + AddStat;
		
		if(AddStat > 0)
		{
			BuildingInfo_BuildingARange.text = "[ffffff]" + BattelStat.ToString() + "[ffff00](+" + AddStat.ToString() + ")";
		}
		else
		{
			BuildingInfo_BuildingARange.text = "[ffffff]" + BattelStat.ToString();
		}
	}
	
	/// <summary>
	/// As in SettingUI_ARange, gems are not counted. The buff percentage comes from
	/// ADD_APRate_Building and is applied to the rounded AtkRate.
	/// </summary>
	public void SettingUI_ASpeed(ref UILabel BuildingInfo_BuildingASpeed, int BuildingIndex, WD_Struct.BuildingInfo BuildingInfo = null)
	{
		if(BuildingInfo_BuildingASpeed == null)
		{
			return;
		}
		
		int BaseStat = (int)Mathf.Round(TableManager.GetBuildingUpgradeStateInfo(BuildingIndex).AtkRate);
		int AddStat = 0;
		
		if(Application.loadedLevelName == "Town")
		{
			foreach(OnBuffInfo Buff in TownMaster.Instance.TownMenuView._NowOnBuffList)
			{
				float PercentStat = TableManager.GetBuffBattle(Buff.m_nBuffIndex).ADD_APRate_Building;
				
				int AddPercent = (int)Mathf.Round(BaseStat * PercentStat * 0.01f);
				
				AddStat += AddPercent;				
			}
		}
		
		int BattelStat = BaseStat + AddStat;
		
		if(AddStat > 0)
		{
			BuildingInfo_BuildingASpeed.text = "[ffffff]" + BattelStat.ToString() + "[ffff00](+" + AddStat.ToString() + ")";
		}
		else
		{
			BuildingInfo_BuildingASpeed.text = "[ffffff]" + BattelStat.ToString();
		}
	}
	
	public void OffGemList()
	{
		Window_GemList.gameObject.SetActive(false);	
	}
	
	public void OnGemList()
	{
		// Clearing the selection means a gem must be picked again before a slot can be set.
		SelectItemIndex = 0;
		
		SettingGemList(UserDataManager.Instance.MyStoreHouseItemList);

		Window_GemList.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// A null list leaves the current items in place. Otherwise every grid child is destroyed and
	/// MyGemViewList is emptied. One item is then added per storehouse entry whose item base
	/// exists, whose ItemType string equals the IDT_GEM enum name and whose gem group has a gem
	/// base. An entry with a count above one still gives a single item, which shows the count. New
	/// items keep their instantiated names, so SortKind or SortLevel ordering is not reapplied
	/// here.
	/// </summary>
	public void SettingGemList(WD_Struct.ItemInfoList ItemList)
	{
		if(ItemList == null)
		{
			return;
		}
		
		// Destroy is deferred, so childCount and the child indexes stay stable while this loop
		// runs.
		for(int i = 0;i < Grid_MyGemList.transform.childCount;i++)
		{
			Destroy(Grid_MyGemList.transform.GetChild(i).gameObject);
		}
		
		MyGemViewList.Clear();
		
		int nGemCount = 0;
		
		foreach(WD_Struct.ItemInfo _Item in ItemList.elementVector)
		{
			if(TableManager.GetItemBase(_Item.m_nIndex) == null)
			{
				continue;
			}
			
			if(TableManager.GetItemBase(_Item.m_nIndex).ItemType.Equals(WD_Define.ITEM_TYPE.IDT_GEM.ToString()) == false)
			{
				continue;				
			}
			
			int GemGroupIndex = TableManager.GetItemBase(_Item.m_nIndex).GemIndex;
			
			if(TableManager.GetGemBaseByGemGroup(GemGroupIndex) == null)
			{
				continue;
			}			
			
			AddListGem(_Item, _Item.m_nIndex, GemGroupIndex, _Item.m_nCount, Grid_MyGemList);
		
			nGemCount+=1;
		
		}
		
		if(Obj_GemListEmpty != null)
		{
			// The empty-list placeholder shows when no entry passed the filters.
			if(nGemCount <= 0)
			{
				Obj_GemListEmpty.SetActive(true);
			}
			else
			{
				Obj_GemListEmpty.SetActive(false);
			}
		}
		
		Grid_MyGemList.Reposition();
		
		
	}
	
	/// <summary>
	/// Fills a new instance of the list prefab from the item and gem tables, parents it under the
	/// grid and records it in MyGemViewList. The view's GemGroupIndex is looked up again from the
	/// item base, the same source SettingGemList used for the argument, so the two agree for that
	/// caller.
	/// </summary>
	public void AddListGem(WD_Struct.ItemInfo ItemInfo, int ItemIndex, int GemGroupIndex, int ItemCount, UIGrid Grid)
	{
		GameObject Obj_Gem = Instantiate(MyGemListPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		GemSettingListItemView GemView = Obj_Gem.GetComponent<GemSettingListItemView>();
	
		GemView.ItemInfo = ItemInfo;
		GemView.ItemIndex = ItemIndex;
		
		GemView.GemGroupIndex = TableManager.GetItemBase(ItemIndex).GemIndex;
		
		GemView.GemClass = TableManager.GetGemBaseByGemGroup(GemGroupIndex).Level;
		GemView.GemColor = TableManager.GetGemBaseByGemGroup(GemGroupIndex).Gem_Kind;
		
		GemView.Count = ItemCount;

		GemView.Label_GemCount.text = "*" + ItemCount.ToString();
		
		// New items start unhighlighted, so the selection sprite shows only on a gem that is
		// clicked later.
		GemView.OffSelect();
		
		GemView.Label_GemName.text = TableManager.GetItemName(ItemIndex);
		GemView.Label_GemDesc.text = TableManager.GetItemDesc(ItemIndex);
		GemView.Label_GemSettingPrice.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetItemInfoByIndex(ItemIndex).BuildingEquipNeedGold);
		
		TownMaster.Instance.SetSpriteImage(ref GemView.Spr_GemImg, TableManager.GetItemBase(ItemIndex).SpriteName, TableManager.GetItemBase(ItemIndex).AtlasName);
		
		// Routes the item's button message to this panel's GameObject, so the click reaches a
		// method on this component.
		GemView.Msg_SelectGem.target = gameObject;
		
		Obj_Gem.transform.parent = Grid.gameObject.transform;
		// Parenting keeps world values, so position and scale are reset to place the item on the
		// grid at unit size.
		Obj_Gem.transform.localPosition = new Vector3(0, 0, 0);
		Obj_Gem.transform.localScale = new Vector3(1f,1f,1f);
		
		MyGemViewList.Add(GemView);
		
		// Removes any UIPanel the prefab carries, so the item's widgets are handled by the grid's
		// enclosing panel.
		if(Obj_Gem.GetComponent<UIPanel>() != null)
		{
			Destroy(Obj_Gem.GetComponent<UIPanel>());
		}
		
		Grid.Reposition();
	}
	
	public void SettingReleaseGemSlotNotice()
	{
	}
	
	public void OpenReleaseGemSlotNotice()
	{
		SettingReleaseGemSlotNotice();
		
		Window_ReleaseGemSlotNotice.SetActive(true);
		
		// Lets the back button call CloseReleaseGemSlotNotice.
		BackButtonManager.Instance.AddBackMessage(gameObject,"CloseReleaseGemSlotNotice");	
	}
	
	public void CloseReleaseGemSlotNotice()
	{
		Window_ReleaseGemSlotNotice.SetActive(false);	
	}
	
	public void DoReleaseGenSlot()
	{
		// The slot chosen by CallUnLockSlot is truncated to a byte for the packet.
		ReqBuildingGemSlotUnLock(BuildingDBKey, (byte)SelectSlot);
	}
	
	/// <summary>
	/// The clicked button is a child of the list item, so the view is found on its parent. Every
	/// item with the same ItemIndex is highlighted and the rest are cleared. The three slots are
	/// then marked selectable.
	/// </summary>
	public void SelectSettingGem(GameObject Btn)
	{
		GemSettingListItemView Controller = Btn.transform.parent.gameObject.GetComponent<GemSettingListItemView>();
		
		if(Controller != null)
		{
			SelectItemIndex = Controller.ItemIndex;
		
			foreach(GemSettingListItemView _GemSettingListItemView in MyGemViewList)
			{
				if(Controller.ItemIndex == _GemSettingListItemView.ItemIndex)
				{
					_GemSettingListItemView.OnSelect();
					continue;
				}
						
				_GemSettingListItemView.OffSelect();
			}
			
			OnGemSettingGuide();
		}
		
	}	
	
	public void OnGemSettingGuide()
	{
		if(_GemSettingSlotView != null)
		{
			_GemSettingSlotView.CanSelectSlot1();
			_GemSettingSlotView.CanSelectSlot2();
			_GemSettingSlotView.CanSelectSlot3();
		}
	}
	
	/// <summary>
	/// Finds the gem currently in the target slot. If several slots match, the last one wins, and 0
	/// means the slot is empty, which hides the current gem's image and effect. The chosen gem's
	/// image, description and gold cost fill the other half.
	/// </summary>
	public void SettingGemSetNoticeWindow(WD_Struct.BuildingInfo BuildingInfo, int SelectItemIndex, int SelectSlotNumber)
	{
		int ItemIndex = 0;
		
		foreach(WD_Struct.GemSlotInfo Gem in BuildingInfo.m_kGemSlotList.elementVector)
		{
			if(Gem.m_nSlotIndex == SelectSlotNumber)
			{
				ItemIndex = Gem.m_nItemIndex;
			}
		}
		
		if(ItemIndex == 0)
		{
			Spr_NowSettingGemImg.gameObject.SetActive(false);
			
			LabelNowSettingGemEffect.gameObject.SetActive(false);
		}
		else
		{
			Spr_NowSettingGemImg.gameObject.SetActive(true);
			
			TownMaster.Instance.SetSpriteImage(ref Spr_NowSettingGemImg, TableManager.GetItemBase(ItemIndex).SpriteName, TableManager.GetItemBase(ItemIndex).AtlasName);
			
			LabelNowSettingGemEffect.gameObject.SetActive(true);
			
			LabelNowSettingGemEffect.text = TableManager.GetItemDesc(ItemIndex);
		}
		
		TownMaster.Instance.SetSpriteImage(ref Spr_NextSettingGemImg, TableManager.GetItemBase(SelectItemIndex).SpriteName, TableManager.GetItemBase(SelectItemIndex).AtlasName);
		
		LabelNextSettingGemEffect.text = TableManager.GetItemDesc(SelectItemIndex);
		
		Label_GemSettingPrice.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetItemBase(SelectItemIndex).BuildingEquipNeedGold);
	
		// When the cost exceeds the player's gold, the price turns red and the confirm button is
		// disabled; gold equal to the cost is enough.
		if(TableManager.GetItemBase(SelectItemIndex).BuildingEquipNeedGold > UserDataManager.Instance.GetGold(false))
		{
			Label_GemSettingPrice.color = Color.red;
			Btn_GemSetting.isEnabled = false;
		}
		else
		{
			Label_GemSettingPrice.color = new Color32(246,191,40,255);
			Btn_GemSetting.isEnabled = true;
		}
	}
	
	/// <summary>
	/// Requires SettingGemBuildingView to have stored _SelectBuildingInfo. The slot comes from the
	/// pressed button. With no gem selected, an ETC-table notice is shown and the window stays
	/// closed.
	/// </summary>
	public void OpenSettingGemNotice(GameObject Btn)
	{
		ButtonObjectController Controller = Btn.GetComponent<ButtonObjectController>();
		
		if(Controller == null)
		{
			return;
		}
		
		SelectSlot = Controller.BtnIndex;
		
		if(SelectItemIndex == 0)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001360,eRegionCode.NONE));
			return;
		}

		SettingGemSetNoticeWindow(_SelectBuildingInfo, SelectItemIndex, SelectSlot);
		
		Window_SettingGemNotice.gameObject.SetActive(true);
		
		BackButtonManager.Instance.AddBackMessage(gameObject,"CloseSettingGemNotice");	
	}
	
	public void CloseSettingGemNotice()
	{
		Window_SettingGemNotice.gameObject.SetActive(false);	
	}
	
	/// <summary>
	/// Blocks the request with a notice while UserDataManager.Existed equals 1;
	/// ReqBuildingGemSlotSetting repeats the check for callers that reach it directly.
	/// </summary>
	public void DoSettingGem()
	{
		if(UserDataManager.Instance.Existed.Equals(1))
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939,eRegionCode.NONE));
			return;
		}
		
		ReqBuildingGemSlotSetting(BuildingDBKey, (byte)SelectSlot, SelectItemIndex);
		
		
	}
	
	public void OpenBuildingMenuHelp()
	{
		TownMaster.Instance._MenuHelpView.OnMenuHelp(TableManager.GetETCString(350001359,eRegionCode.NONE),
			TableManager.GetETCString(350001672,eRegionCode.NONE));	
	}
	
	
	/// <summary>
	/// Gives each item a name of the form color_class_privateClass, then repositions the grid.
	/// GEM_MINE and GEM_CYCLE swap numbers, so those two colors trade places. Classes are stored as
	/// 99 minus the value, so higher classes get smaller keys and come first in name order. For
	/// example, color 2, class 5 and private class 0 give "2_94_99". Keys stay two digits only for
	/// classes 0 to 89.
	/// </summary>
	public void SortKind()
	{
		foreach(GemSettingListItemView GemView in MyGemViewList)
		{
			GemView.transform.name = string.Empty;
			
			int GemColor = System.Convert.ToInt32(GemView.GemColor);
			
			if(GemColor == (int)WD_Define.GEM_COLOR.GEM_MINE)
			{
				GemColor = (int)WD_Define.GEM_COLOR.GEM_CYCLE;				
			}
			else if(GemColor == (int)WD_Define.GEM_COLOR.GEM_CYCLE)
			{
				GemColor = (int)WD_Define.GEM_COLOR.GEM_MINE;			
			}
			
			GemView.transform.name += GemColor.ToString();
			
			int GemClass = 99 - GemView.GemClass;
			
			GemView.transform.name += "_" + GemClass.ToString();
			
			int GemPrivateClass = 99 - GemView.GemPrivateClass;
			
			GemView.transform.name += "_" + GemPrivateClass.ToString();
		}
		
		Grid_MyGemList.Reposition();
	}
	
	/// <summary>
	/// Uses the same keys as SortKind, but with class and private class first and the swapped color
	/// last, for example "94_99_2".
	/// </summary>
	public void SortLevel()
	{
		foreach(GemSettingListItemView GemView in MyGemViewList)
		{
			GemView.transform.name = string.Empty;
			
			int GemClass = 99 - GemView.GemClass;
			
			GemView.transform.name += GemClass.ToString();
			
			int GemPrivateClass = 99 - GemView.GemPrivateClass;
			
			GemView.transform.name += "_" + GemPrivateClass.ToString();
			
			int GemColor = System.Convert.ToInt32(GemView.GemColor);
			
			if(GemColor == (int)WD_Define.GEM_COLOR.GEM_MINE)
			{
				GemColor = (int)WD_Define.GEM_COLOR.GEM_CYCLE;				
			}
			else if(GemColor == (int)WD_Define.GEM_COLOR.GEM_CYCLE)
			{
				GemColor = (int)WD_Define.GEM_COLOR.GEM_MINE;			
			}
			
			GemView.transform.name += "_" + GemColor.ToString();
		}
		
		Grid_MyGemList.Reposition();
	}
	
	/// <summary>
	/// Builds send, receive and error callbacks and hands them to AsyncSocket.AsyncProcess. The
	/// send callback passes the receive callback on with the packet, so the reply arrives in
	/// _Recv_Proc, where the protocol name string tells an ACK from a NAK. An ACK marks the slot
	/// returned by the server, not the argument, as open in user data, clears every list highlight
	/// and closes the notice. A NAK's error code goes to TownMaster.DetectTownError.
	/// </summary>
	public void ReqBuildingGemSlotUnLock(long BuildingDBKey, byte SlotIndex)
	{
		AsyncSocketBase.Send_Process _Send_Proc = null;
		AsyncSocketBase.Recv_Process _Recv_Proc = null;
		AsyncSocketBase.Error_Process _Error_Proc = null;
		
		_Send_Proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{		
			WD_ProtocolTown.CGS_BUILDING_UNLOCK_GEM_REQ kPacket = WD_ProtocolTown.CGS_BUILDING_UNLOCK_GEM_REQ.CreateInstance();
		
			kPacket.m_nBDIdentity = BuildingDBKey;
			kPacket.m_bySlotIndex = SlotIndex;

			AsyncSocket.Instance.Send(kPacket, recv_proc);
		};
			
		
		_Recv_Proc = delegate(System.Object protocol)
		{
			ReaL.Protocol kPacket = (ReaL.Protocol)protocol;
		
			if(kPacket.repository_id() == "WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_ACK")
			{
				WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_ACK packet = kPacket as WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_ACK;
			
				TownMaster.Instance.TownMainView.UserDataSetting();
				
				UserDataManager.Instance.OpenMyBuildingGemSlot(BuildingDBKey, packet.m_bySlotIndex);

				
				WD_Struct.BuildingInfo BuildingInfo = UserDataManager.Instance.FIndBuildingByDBKey(BuildingDBKey);
				
				SettingBuildingGemSlot(BuildingInfo);
				
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001361,eRegionCode.NONE));
				
				foreach(GemSettingListItemView _GemSettingListItemView in MyGemViewList)
				{
					_GemSettingListItemView.OffSelect();
				}
				
				CloseReleaseGemSlotNotice();
			}	
			
			if(kPacket.repository_id() == "WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_NAK")
			{
				WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_NAK packet = kPacket as WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_NAK;
				
				if(TownMaster.Instance != null)
				{
					TownMaster.Instance.DetectTownError(packet.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		};		
		
		_Error_Proc = delegate(System.Exception error)
		{
		
		};
		
		AsyncSocket.Instance.AsyncProcess(_Send_Proc, _Recv_Proc, _Error_Proc);
	}
	
	/// <summary>
	/// Uses the same callback pattern as ReqBuildingGemSlotUnLock. An ACK updates the slot view
	/// with the server's slot info, removes one of the item from the storehouse, rebuilds the list,
	/// updates the building's gem list and recomputes the stats. The quest check then runs with a
	/// count of 1. The slot view reads the SelectSlot field as it stands when the reply arrives,
	/// not the SlotIndex argument.
	/// </summary>
	public void ReqBuildingGemSlotSetting(long BuildingDBKey, byte SlotIndex, int ItemIndex)
	{
		if(UserDataManager.Instance.Existed.Equals(1))
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939,eRegionCode.NONE));
			return;
		}
		
		AsyncSocketBase.Send_Process _Send_Proc = null;
		AsyncSocketBase.Recv_Process _Recv_Proc = null;
		AsyncSocketBase.Error_Process _Error_Proc = null;
		
		_Send_Proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{		
			WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ kPacket = WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ.CreateInstance();
		
			kPacket.m_nBDIdentity = BuildingDBKey;
			kPacket.m_bySlotIndex = SlotIndex;
			kPacket.m_nItemIndex = ItemIndex;
			
			AsyncSocket.Instance.Send(kPacket, recv_proc);
		};
			
		
		_Recv_Proc = delegate(System.Object protocol)
		{
			ReaL.Protocol kPacket = (ReaL.Protocol)protocol;
		
			if(kPacket.repository_id() == "WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_ACK")
			{
				WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_ACK packet = kPacket as WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_ACK;
			
				_GemSettingSlotView.SettingBuildingGemSlot(packet.m_kGemSlotInfo, (byte)SelectSlot);
				
				TownMaster.Instance.TownMainView.UserDataSetting();
				
				// Runs before SettingGemList, so the rebuilt list reflects the removal.
				UserDataManager.Instance.DeleteMyStoreHouseItemListWithCount(ItemIndex,1);

				SettingGemList(UserDataManager.Instance.MyStoreHouseItemList);
				
				UserDataManager.Instance.UpdateBuildingGemList(BuildingDBKey, packet.m_kGemSlotInfo);
				
				SettingBuildingGemSlot(_SelectBuildingInfo);
				
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001362,eRegionCode.NONE));
				
				// Fetched after UpdateBuildingGemList; this info feeds only the quest check below.
				WD_Struct.BuildingInfo BuildingInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(BuildingDBKey);
				
				// The defence info window is refreshed only when it exists, using the building
				// currently selected in the build controller.
				if(TownMaster.Instance.TownMainView._BuildingInfoWindowView._InfoUI_Defence != null)
				{
					DefaultBuilding BuildingScript = TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<DefaultBuilding>();
					
					if(BuildingScript != null)
					{
						TownMaster.Instance.TownMainView._BuildingInfoWindowView._InfoUI_Defence.SettingUI(BuildingScript);
					}
				}
				
				SettingBuildingState(_SelectBuildingInfo);
				
				if(BuildingInfo != null)
				{
					QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_GEM_EQUIPMENT_BUILDING_AMOUNT, BuildingInfo.m_nBuildingIndex,1);
				}
				
				CloseSettingGemNotice();
			}	
			
			if(kPacket.repository_id() == "WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_NAK")
			{
				WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_NAK packet = kPacket as WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_NAK;
				
				if(TownMaster.Instance != null)
				{
					TownMaster.Instance.DetectTownError(packet.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		};		
		
		_Error_Proc = delegate(System.Exception error)
		{
		
		};
		
		AsyncSocket.Instance.AsyncProcess(_Send_Proc, _Recv_Proc, _Error_Proc);
	}
}
