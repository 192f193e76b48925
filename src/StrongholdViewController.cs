using System;
using System.Collections.Generic;
using UnityEngine;
using ReaL;

public class StrongholdViewController : GameViewController {

	public GameObject ViewCamera;
	public GameObject TopParent;

	private bool IsServerRequest = false;

	public BuildController MainBuilder;

	public BunkerBuilding SelectGuardianScript;

	private int SelectSoldierIndex;
	private WD_Define.REGISTER_GUARDIAN_TYPE SelectSoldierType;

	
	public UILabel MySoldierSpace;
	public UILabel MySoldierMaxSpace;
	public UILabel GuildSoldierSpace;
	public UILabel GuildSoldierMaxSpace;

	public UILabel Label_NoGuild;
	public UILabel Label_NoUnit;
	public UILabel Label_NoGuildUnit;

	public int MaxSlot = 3;
	
	public GameObject UserSoldierListPrefab;

	public UIGrid Grid_UserPlaceSoldierList;
	public GameObject Obj_MyControl;

	public UIGrid Grid_GuildPlaceSoldierList;
	public GameObject Obj_GuildControl;

	public GameObject Obj_MyHaveSoldierList;
	public UIGrid Grid_MyHaveSoldierList;

	public GameObject Obj_GuildHaveSoldierList;
	public UIGrid Grid_GuildHaveSoldierList;

	public GameObject Obj_RemoveSoldierNoticeWindow;

	public GuideViewController _GuideViewController;

	public TapObjectView MySoldierTap;
	public TapObjectView GuildSoldierTap;

	public UICheckbox DefaultCheckbox;


	private string Str_NoMyUnit = string.Empty;
	private string Str_NoGuildUnit = string.Empty;

	protected List<StrongholdItemView> List_UserPlaceSoldierViews =			new List<StrongholdItemView>();
	protected List<StrongholdItemView> List_GuildPlaceSoldierViews =		new List<StrongholdItemView>();
	protected List<StrongholdItemView> List_MyHaveSoldierViews =		new List<StrongholdItemView>();
	protected List<StrongholdItemView> List_GuildHaveSoldierViews =		new List<StrongholdItemView>();

	public override void InitGameView()
	{
		IsServerRequest = false;
	}
	
	public override void UIOff()
	{
		if(TopParent != null)
			TopParent.SetActive(false);
		IsViewing = false;
		SelectGuardianScript = null;
		SetCameraActive(false);
		OffBaseMenu(true);
	}
	
	protected override GameObject GetUICamera()
	{
		if(ViewCamera==null)
			return null;
		return ViewCamera.gameObject;
	}
	
	
	public override void UIOn()
	{
		if(TopParent != null)
			TopParent.SetActive(true);
		
		if(MainBuilder!=null&&MainBuilder.SelectedObstacle!=null)
		{
			SelectGuardianScript = MainBuilder.SelectedObstacle.GetComponent<BunkerBuilding>();
		}
		else
		{
			UIOff();
			return;
		}

		BaseInitUSerDataSetting();

		SetBaseBuildingName();
		OnBaseMenu(true);
		CloseRemoveSoliderNotice();

		SettingGuildHaveSoldierList();

		if(SelectGuardianScript != null && 
			SelectGuardianScript.GuardianHaveSoldierList.elementVector.Count <= 0)
			ReqGuardSoldierList(GlobalData.Instance.m_MyDBKey, SelectGuardianScript.DBKey);
		else if(SelectGuardianScript != null)
			SettingUserPlaceList(SelectGuardianScript.GuardianHaveSoldierList);

		SettingMyHaveSoldierList();
		SelectMySoldierList();

		if(DefaultCheckbox != null)
			DefaultCheckbox.isChecked = true;
		
		SettingGuardianHaveSoldierDisplay();
		IsViewing = true;
		
		// 주둔시설 가이드 안내
		if(GlobalData.Instance.m_PlayerPrefs_CrystalTempleGuide == 0)
		{
			if(_GuideViewController != null)
				_GuideViewController.OpenGuide();
			GlobalData.Instance.m_PlayerPrefs_CrystalTempleGuide = 1;
		}
		
		SetCameraActive(true);
	}
	
	
	void Update()
	{
		if(IsViewing == false)
		{
			return;
		}
	
		if(Grid_UserPlaceSoldierList!=null)
			Grid_UserPlaceSoldierList.Reposition();
		if(Grid_MyHaveSoldierList!=null)
			Grid_MyHaveSoldierList.Reposition();
		if(Grid_GuildPlaceSoldierList!=null)
			Grid_GuildPlaceSoldierList.Reposition();
		if(Grid_GuildHaveSoldierList!=null)
			Grid_GuildHaveSoldierList.Reposition();
	}

	public override void UpdateViewList()
	{
		UpdateGuardianView();
	}
	
	private void UpdateGuardianView()
	{
		SettingGuardianHaveSoldierDisplay();
	}
	
	#region 유닛관리 버튼 영역
	private void SelectMySoldierList()
	{
		if(MySoldierTap != null)
			MySoldierTap.Checked();
		if(GuildSoldierTap != null)
			GuildSoldierTap.DisCheck();

		Grid_GuildPlaceSoldierList.gameObject.SetActive(false);
		Grid_UserPlaceSoldierList.gameObject.SetActive(true);
		Obj_GuildHaveSoldierList.SetActive(false);
		Obj_MyHaveSoldierList.SetActive(true);
		Obj_GuildControl.SetActive(false);
		Obj_MyControl.SetActive(true);

		if(SelectGuardianScript != null)
			SettingUserPlaceList(SelectGuardianScript.GuardianHaveSoldierList);
	}
	
	private void SelectGuildSoldierList()
	{
		if(GuildSoldierTap != null)
			GuildSoldierTap.Checked();
		if(MySoldierTap != null)
			MySoldierTap.DisCheck();

		Grid_UserPlaceSoldierList.gameObject.SetActive(false);
		Grid_GuildPlaceSoldierList.gameObject.SetActive(true);
		Obj_MyHaveSoldierList.SetActive(false);
		Obj_GuildHaveSoldierList.SetActive(true);
		Obj_MyControl.SetActive(false);
		Obj_GuildControl.SetActive(true);

		if(SelectGuardianScript != null)
			SettingGuildPlaceList(SelectGuardianScript.GuardianHaveGuildSoldierList);
	}
	#endregion
	
	public void SettingGuardianHaveSoldierDisplay()	//주둔 유닛을 변경 했을때 호출
	{
		if(SelectGuardianScript != null)
		{
			MySoldierSpace.text = SelectGuardianScript.NowMySoldierSpace.ToString();
			int iFuncValue = TableManager.GetBuildingFunctionInfo(SelectGuardianScript.TableIndex).DefenseMySoldierAmount;
			int iBuffValue = TownMaster.Instance.TownMenuView.NowBuff_GetGuardian_AddDefenceUnitAmount();
			MySoldierMaxSpace.text = (iFuncValue + iBuffValue).ToString();
			GuildSoldierSpace.text = SelectGuardianScript.NowGuildSoldierSpace.ToString();
			GuildSoldierMaxSpace.text = TableManager.GetBuildingFunctionInfo(SelectGuardianScript.TableIndex).DefenseGuildSoldierAmount.ToString();
		}
	}

	/// <summary>
	/// 길드유닛리스트 업데이트 
	/// </summary>
	/// <param name="GuildSoldierList">Guild soldier list.</param>
	public void UpdateGuildHaveSoldierList(WD_Struct.SoldierInfoList GuildSoldierList)
	{
		/// 보유유닛 업데이트
		foreach(WD_Struct.SoldierInfo soldier in GuildSoldierList.elementVector)
		{//주둔 유닛 리스트
			for(int i=List_GuildHaveSoldierViews.Count-1 ; i>-1 ; i--)
			{
				if(soldier.m_nUnitIndex == List_GuildHaveSoldierViews[i].UnitBaseIndex)
				{
					List_GuildHaveSoldierViews[i].UnitCount = soldier.m_nCount;
					List_GuildHaveSoldierViews[i].Label_UnitCount.text = "*"+List_GuildHaveSoldierViews[i].UnitCount.ToString();
					
					if(soldier.m_nCount <= 0)
					{
						for(int k = 0 ; k < Grid_GuildHaveSoldierList.transform.childCount ; k++)
						{
							StrongholdItemView tSoldierView = Grid_GuildHaveSoldierList.transform.GetChild(k).GetComponent<StrongholdItemView>();
							
							if(tSoldierView.UnitBaseIndex == soldier.m_nUnitIndex)
							{
								Destroy(Grid_GuildHaveSoldierList.transform.GetChild(k).gameObject);
							}
						}
					}
				}
			}
		}
	}
	
	
	public void UpdateMyHaveSoldierList(WD_Struct.SoldierInfoList MySoldierList)
	{		
		/// 보유유닛 업데이트
		foreach(WD_Struct.SoldierInfo soldier in MySoldierList.elementVector)
		{//주둔 유닛 리스트
			for(int i=List_MyHaveSoldierViews.Count-1 ; i>-1 ; i--)
			{
				if(soldier.m_nUnitIndex == List_MyHaveSoldierViews[i].UnitBaseIndex)
				{
					List_MyHaveSoldierViews[i].UnitCount = soldier.m_nCount;
					List_MyHaveSoldierViews[i].Label_UnitCount.text = "*"+List_MyHaveSoldierViews[i].UnitCount.ToString();
					
					if(soldier.m_nCount <= 0)
					{
						for(int k = 0 ; k < Grid_MyHaveSoldierList.transform.childCount ; k++)
						{
							StrongholdItemView tSoldierView = Grid_MyHaveSoldierList.transform.GetChild(k).GetComponent<StrongholdItemView>();
							
							if(tSoldierView.UnitBaseIndex == soldier.m_nUnitIndex)
							{
								Destroy(Grid_MyHaveSoldierList.transform.GetChild(k).gameObject);
							}
						}
					}
				}
			}
		}
	}

	public void UpdateUserPlaceList()
	{
		/// 주둔유닛 업데이트
		foreach(WD_Struct.SoldierInfo soldier in SelectGuardianScript.GuardianHaveSoldierList.elementVector)
		{
			foreach(StrongholdItemView PlaceSoldierView in List_UserPlaceSoldierViews)
			{//주둔 유닛 리스트
				if(soldier.m_nUnitIndex == PlaceSoldierView.UnitBaseIndex)
				{//주둔 유닛중 하나라고 치자구~
					PlaceSoldierView.UnitCount = soldier.m_nCount;
					PlaceSoldierView.Label_UnitCount.text = "*"+PlaceSoldierView.UnitCount.ToString();
				}
			}
		}
	}
	
	public void UpdateGuildPlaceList()
	{
		/// 길드유닛 업데이트
		foreach(WD_Struct.SoldierInfo soldier in SelectGuardianScript.GuardianHaveGuildSoldierList.elementVector)
		{
			foreach(StrongholdItemView PlaceSoldierView in List_GuildPlaceSoldierViews)
			{//주둔 유닛 리스트
				if(soldier.m_nUnitIndex == PlaceSoldierView.UnitBaseIndex)
				{//주둔 유닛중 하나라고 치자구~
					PlaceSoldierView.UnitCount = soldier.m_nCount;
					PlaceSoldierView.Label_UnitCount.text = "*"+PlaceSoldierView.UnitCount.ToString();
				}
			}
		}
	}

	
	public void InitGrid(UIGrid ListGrid)
	{
		if(ListGrid != null)
		{
			Transform[] AllChild = new Transform[ListGrid.transform.childCount];
			
			for(int i=0;i<ListGrid.transform.childCount;i++)
			{
				AllChild[i] = ListGrid.transform.GetChild(i);
				Destroy(AllChild[i].gameObject);
			}
			
			ListGrid.repositionNow = true;
			ListGrid.Reposition();
		}
	}
	
	private void AddPlaceSoldierList(WD_Struct.SoldierInfo _Soldier, 
	                                 UIGrid Grid, 
	                                 List<StrongholdItemView> List, 
	                                 int Mode,
	                                 int SlotCount,
	                                 WD_Define.REGISTER_GUARDIAN_TYPE Type)
	{
		GameObject tUserSoldierList = Instantiate(UserSoldierListPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		StrongholdItemView SoldierView  = tUserSoldierList.GetComponent<StrongholdItemView>();

		if(TableManager.GetBuildingFuncByGuardianSlotNumber(SlotCount) == null)
		{
			return;
		}

		if(Mode == 0)
		{
			//성채 레벨이 %1 이상이면 수비유닛을 배치 할 수 있습니다
			string Notice = TableManager.GetETCString(350001572);
			Notice = Notice.Replace("%1",TableManager.GetBuildingInfo(TableManager.GetBuildingFuncByGuardianSlotNumber(SlotCount).BuildingIndex).BuildingLevel.ToString());
			
			SoldierView.OnLock(Notice);
			SoldierView.UnitBaseIndex = -1;
			SoldierView.Label_Grade.text = string.Empty;
			SoldierView.Label_UnitCount.text = string.Empty;
		}
		else if(Mode == 1)
		{
			SoldierView.OnEmpty();
			SoldierView.UnitBaseIndex = -1;
			SoldierView.Label_Grade.text = string.Empty;
			SoldierView.Label_UnitCount.text = string.Empty;
		}
		else if(Mode == 2)
		{
			SoldierView.OffLock();
			SoldierView.UnitBaseIndex = _Soldier.m_nUnitIndex;
			SoldierView.Label_UnitCount.text = "*"+_Soldier.m_nCount.ToString();
			if(TownMaster.Instance.GetMySoldierLevel(_Soldier.m_nUnitIndex) <= 0)
			{
				SoldierView.Label_Grade.text = "1";
			}
			else
			{
				SoldierView.Label_Grade.text = TownMaster.Instance.GetMySoldierLevel(_Soldier.m_nUnitIndex).ToString();
			}
			SoldierView.SetAlreadySetType();
			
			if(TableManager.GetSoldierResource(_Soldier.m_nUnitIndex, 1) != null)
			{
				TownMaster.Instance.SetSpriteImage(ref SoldierView.Btn_Unit, TableManager.GetSoldierResource(_Soldier.m_nUnitIndex, 1).SpriteName1, TableManager.GetSoldierResource(_Soldier.m_nUnitIndex, 1).AtlasName);
			}
		}
		SoldierView.Msg_BtnMsg.target = gameObject;
		
		if(Type == WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL)
		{
			SoldierView.Msg_BtnMsg.functionName = "RemoveMyList";
		}
		else if(Type == WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD)
		{
			SoldierView.Msg_BtnMsg.functionName = "RemoveGuildList";
		}
		
		if(SoldierView.Msg_BtnMsg.gameObject.GetComponent<UIButtonScale>() != null)
			SoldierView.Msg_BtnMsg.gameObject.GetComponent<UIButtonScale>().enabled = false;
		if(SoldierView.Msg_BtnMsg.gameObject.GetComponent<UIButtonOffset>() != null)
			SoldierView.Msg_BtnMsg.gameObject.GetComponent<UIButtonOffset>().enabled = false;

		tUserSoldierList.transform.parent = Grid.gameObject.transform;
		tUserSoldierList.transform.localPosition = new Vector3(0,0,0);
		tUserSoldierList.transform.localScale = new Vector3(1, 1, 1);
		if(tUserSoldierList.GetComponent<UIPanel>()!=null)
			Destroy(tUserSoldierList.GetComponent<UIPanel>());

		List.Add(SoldierView);
	}

	protected void SettingUserPlaceList(WD_Struct.SoldierInfoList GuardianList)
	{
		InitGrid(Grid_UserPlaceSoldierList);
		List_UserPlaceSoldierViews.Clear();
		Grid_UserPlaceSoldierList.repositionNow = true;
		Grid_UserPlaceSoldierList.Reposition();

		int iSlotCount = TableManager.GetBuildingFunctionInfo(SelectGuardianScript.TableIndex).DefenseMySoldierSlot;
		
		int i = 0;
		foreach(WD_Struct.SoldierInfo soldier in GuardianList.elementVector)
		{
			AddPlaceSoldierList(soldier, Grid_UserPlaceSoldierList, List_UserPlaceSoldierViews, 2, i, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL);

			i += 1;
		}
		
		// 슬롯은 기본 3개
		for(int j = GuardianList.elementVector.Count ; j < MaxSlot ; j++)
		{
			if(j < iSlotCount)
			{
				AddPlaceSoldierList(null, Grid_UserPlaceSoldierList, List_UserPlaceSoldierViews, 1, i, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL);
			}
			else
			{
				AddPlaceSoldierList(null, Grid_UserPlaceSoldierList, List_UserPlaceSoldierViews, 0, i, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL);
			}
			i += 1;
		}
		
		Grid_UserPlaceSoldierList.repositionNow = true;
		Grid_UserPlaceSoldierList.Reposition();
	}
	
	protected void SettingGuildPlaceList(WD_Struct.SoldierInfoList GuardianList)
	{
		InitGrid(Grid_GuildPlaceSoldierList);
		List_GuildPlaceSoldierViews.Clear();
		Grid_GuildPlaceSoldierList.repositionNow = true;
		Grid_GuildPlaceSoldierList.Reposition();

		int iSlotCount = TableManager.GetBuildingFunctionInfo(SelectGuardianScript.TableIndex).DefenseGuildSoldierSlot;
		
		int i = 0;
		foreach(WD_Struct.SoldierInfo soldier in GuardianList.elementVector)
		{
			AddPlaceSoldierList(soldier, Grid_GuildPlaceSoldierList, List_GuildPlaceSoldierViews, 2, i, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD);

			i += 1;
		}
		
		// 슬롯은 기본 3개
		for(int j = GuardianList.elementVector.Count ; j < MaxSlot ; j++)
		{
			if(j < iSlotCount)
			{
				AddPlaceSoldierList(null, Grid_GuildPlaceSoldierList, List_UserPlaceSoldierViews, 1, i, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD);
			}
			else
			{
				AddPlaceSoldierList(null, Grid_GuildPlaceSoldierList, List_UserPlaceSoldierViews, 0, i, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD);
			}
			i += 1;
		}
		
		Grid_GuildPlaceSoldierList.repositionNow = true;
		Grid_GuildPlaceSoldierList.Reposition();
	}
	
	// List = List_MyHaveSoldierViews
	// List = List_GuildHaveSoldierViews
	public void AddMyHaveSoldierList(WD_Struct.SoldierInfo soldier, UIGrid ParentGrid, List<StrongholdItemView> List)
	{		
		if(soldier.m_nCount <= 0)
		{
			return;
		}
		
		GameObject tUserSoldierList = Instantiate(UserSoldierListPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		tUserSoldierList.GetComponent<StrongholdItemView>().Label_UnitCount.text = "*"+soldier.m_nCount.ToString();
		
		StrongholdItemView SoldierView = tUserSoldierList.GetComponent<StrongholdItemView>();
		SoldierView.UnitBaseIndex = soldier.m_nUnitIndex;
		SoldierView.UnitCount = soldier.m_nCount;
		
		SoldierView.Label_UnitCount.text = "*"+soldier.m_nCount.ToString();
		if(TownMaster.Instance.GetMySoldierLevel(soldier.m_nUnitIndex) <= 0)
		{
			SoldierView.Label_Grade.text = "1";
		}
		else
		{
			SoldierView.Label_Grade.text = TownMaster.Instance.GetMySoldierLevel(soldier.m_nUnitIndex).ToString();
		}
		SoldierView.SetHaveType();

		//텍스쳐 변경
		TownMaster.Instance.SetSpriteImage(ref SoldierView.Btn_Unit, TableManager.GetSoldierResource(soldier.m_nUnitIndex, 1).SpriteName1, TableManager.GetSoldierResource(soldier.m_nUnitIndex, 1).AtlasName);
		
		SoldierView.OffLock();

		if(SoldierView.UnitCount <= 0)
		{
			SoldierView.Msg_BtnMsg.functionName = string.Empty;
		}
		else
		{
			SoldierView.Msg_BtnMsg.target = gameObject;
			SoldierView.Msg_BtnMsg.functionName = "AddMyList";
		}

		int SoldierRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(soldier.m_nUnitIndex);

		if(TableManager.GetSoldierProduction(soldier.m_nUnitIndex, SoldierRefinementLevel).OrderNum < 10)
		{
			tUserSoldierList.transform.name = "0"+TableManager.GetSoldierProduction(soldier.m_nUnitIndex, SoldierRefinementLevel).OrderNum.ToString();
		}
		else
		{
			tUserSoldierList.transform.name = TableManager.GetSoldierProduction(soldier.m_nUnitIndex, SoldierRefinementLevel).OrderNum.ToString();
		}

		tUserSoldierList.transform.parent = ParentGrid.gameObject.transform;
		tUserSoldierList.transform.localPosition = new Vector3(0,0,0); 
		tUserSoldierList.transform.localScale = new Vector3(1, 1, 1);
		if(tUserSoldierList.GetComponent<UIPanel>()!=null)
			Destroy(tUserSoldierList.GetComponent<UIPanel>());

		List.Add(SoldierView);
	}
	
	protected void SettingMyHaveSoldierList()
	{
		InitGrid(Grid_MyHaveSoldierList);
		List_MyHaveSoldierViews.Clear();
		Grid_MyHaveSoldierList.repositionNow = true;
		Grid_MyHaveSoldierList.Reposition();
		int iSoldierCount = 0;
		foreach(WD_Struct.SoldierInfo soldier in UserDataManager.Instance.MySoldierList.elementVector)
		{
			AddMyHaveSoldierList(soldier, Grid_MyHaveSoldierList, List_MyHaveSoldierViews);
			iSoldierCount += soldier.m_nCount;
		}
		
		Grid_MyHaveSoldierList.repositionNow = true;
		Grid_MyHaveSoldierList.Reposition();
		
		if(iSoldierCount <= 0)
		{
			Label_NoUnit.text = TableManager.GetETCString(350001204);
			Label_NoUnit.gameObject.SetActive(true);
		}
		else
		{
			Label_NoUnit.text = string.Empty;
			Label_NoUnit.gameObject.SetActive(false);
		}
	}
	
	public void AddGuildHaveSoldierList(WD_Struct.SoldierInfo soldier, UIGrid ParentGrid, List<StrongholdItemView> List)
	{		
		if(soldier.m_nCount <= 0)
		{
			return;
		}
		
		GameObject tUserSoldierList = Instantiate(UserSoldierListPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		
		StrongholdItemView SoldierView = tUserSoldierList.GetComponent<StrongholdItemView>();
		SoldierView.UnitBaseIndex = soldier.m_nUnitIndex;
		SoldierView.UnitCount = soldier.m_nCount;
		
		SoldierView.Label_UnitCount.text = "*"+soldier.m_nCount.ToString();

		if(TownMaster.Instance.GetMySoldierLevel(soldier.m_nUnitIndex) <= 0)
		{
			SoldierView.Label_Grade.text = "1";
		}
		else
		{
			SoldierView.Label_Grade.text = TownMaster.Instance.GetMySoldierLevel(soldier.m_nUnitIndex).ToString();
		}
		SoldierView.SetHaveType();
		
		//텍스쳐 변경
		TownMaster.Instance.SetSpriteImage(ref SoldierView.Btn_Unit, TableManager.GetSoldierResource(soldier.m_nUnitIndex, 1).SpriteName1, TableManager.GetSoldierResource(soldier.m_nUnitIndex, 1).AtlasName);

		if(SoldierView.UnitCount <= 0)
		{
			SoldierView.Msg_BtnMsg.functionName = string.Empty;
		}
		else
		{
			SoldierView.Msg_BtnMsg.target = gameObject;
			SoldierView.Msg_BtnMsg.functionName = "AddGuildList";
		}

		SoldierView.OffLock();

		int SoldierRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(soldier.m_nUnitIndex);

		if(TableManager.GetSoldierProduction(soldier.m_nUnitIndex, SoldierRefinementLevel).OrderNum < 10)
		{
			tUserSoldierList.transform.name = "0"+TableManager.GetSoldierProduction(soldier.m_nUnitIndex, SoldierRefinementLevel).OrderNum.ToString();
		}
		else
		{
			tUserSoldierList.transform.name = TableManager.GetSoldierProduction(soldier.m_nUnitIndex, SoldierRefinementLevel).OrderNum.ToString();
		}
		
		tUserSoldierList.transform.parent = ParentGrid.gameObject.transform;
		tUserSoldierList.transform.localPosition = new Vector3(0,0,0); 
		tUserSoldierList.transform.localScale = new Vector3(1, 1, 1);
		if(tUserSoldierList.GetComponent<UIPanel>()!=null)
			Destroy(tUserSoldierList.GetComponent<UIPanel>());

		List.Add(SoldierView);
	}
	
	protected void SettingGuildHaveSoldierList()
	{
		InitGrid(Grid_GuildHaveSoldierList);
		List_GuildHaveSoldierViews.Clear();
		Grid_GuildHaveSoldierList.repositionNow = true;
		Grid_GuildHaveSoldierList.Reposition();
		int iSoldierCount = 0;
		foreach(WD_Struct.SoldierInfo soldier in UserDataManager.Instance.MyGuildSoldierList.elementVector)
		{
			AddGuildHaveSoldierList(soldier, Grid_GuildHaveSoldierList, List_GuildHaveSoldierViews);
			iSoldierCount += soldier.m_nCount;
		}

		Grid_GuildHaveSoldierList.repositionNow = true;
		Grid_GuildHaveSoldierList.Reposition();

		if(iSoldierCount <= 0)
		{
			Label_NoGuildUnit.text = TableManager.GetETCString(350001210);
			Label_NoGuildUnit.gameObject.SetActive(true);
		}
		else
		{
			Label_NoGuildUnit.text = string.Empty;
			Label_NoGuildUnit.gameObject.SetActive(false);
		}
	}
	
	
	// 주둔시설 유닛 리스트 에서 유닛을 제거하는 함수
	public void RemoveGuardianHaveList(ref WD_Struct.SoldierInfoList GuardianList, int SoldierIndex)
	{
		if(GuardianList != null)
		{
			bool RemoveCheck = false;
			WD_Struct.SoldierInfo RemoveTarget = new WD_Struct.SoldierInfo();
			
			foreach(WD_Struct.SoldierInfo soldier in GuardianList.elementVector)
			{
				if(soldier.m_nUnitIndex == SoldierIndex)
				{
					RemoveCheck = true;
					RemoveTarget = soldier;
				}
			}
			
			if(RemoveCheck)
			{
				GuardianList.elementVector.Remove(RemoveTarget);
			}
		}
	}
	
	// 주둔시설 유닛 리스트 에 유닛을 추가 하는 함수
	public void AddGuardianHaveList(ref WD_Struct.SoldierInfoList GuardianList, int SoldierIndex)
	{
		if(UserDataManager.Instance.MySoldierList != null)
		{
			foreach(WD_Struct.SoldierInfo soldier in UserDataManager.Instance.MySoldierList.elementVector)
			{
				if(soldier.m_nUnitIndex == SoldierIndex && soldier.m_nCount >= 1)
				{
					soldier.m_nCount -= 1;
				}
				else
				{
				}
			}
		}
		
		if(GuardianList != null)
		{
			foreach(WD_Struct.SoldierInfo soldier in GuardianList.elementVector)
			{
				if(soldier.m_nUnitIndex == SoldierIndex)
				{
					soldier.m_nCount += 1;	
					return;
				}		
			}

			WD_Struct.SoldierInfo AddSoldier = new WD_Struct.SoldierInfo();
			AddSoldier.m_nUnitIndex = SoldierIndex;
			AddSoldier.m_nCount = 1;
			AddSoldier.m_byLevel = (byte)UserDataManager.Instance.GetUnitGrade(SoldierIndex);
			GuardianList.elementVector.Add(AddSoldier);
		}
	}
	
	// 주둔시설 유닛 리스트 에 유닛을 추가 하는 함수
	public void AddGuardianGuildHaveList(ref WD_Struct.SoldierInfoList GuardianList, int SoldierIndex)
	{
		foreach(WD_Struct.SoldierInfo soldier in UserDataManager.Instance.MyGuildSoldierList.elementVector)
		{
			if(soldier.m_nUnitIndex == SoldierIndex && soldier.m_nCount >= 1)
			{
				soldier.m_nCount -= 1;
			}
			else
			{
			}
		}
		
		if(GuardianList != null)
		{
			foreach(WD_Struct.SoldierInfo soldier in GuardianList.elementVector)
			{
				if(soldier.m_nUnitIndex == SoldierIndex)
				{
					soldier.m_nCount += 1;	
					return;
				}		
			}

			WD_Struct.SoldierInfo AddSoldier = new WD_Struct.SoldierInfo();
			AddSoldier.m_nUnitIndex = SoldierIndex;
			AddSoldier.m_nCount = 1;
			AddSoldier.m_byLevel = (byte)UserDataManager.Instance.GetUnitGrade(SoldierIndex);
			GuardianList.elementVector.Add(AddSoldier);
		}
	}

	#region 유닛제거 팝업 부분
	public void OpenRemoveSoliderNotice()
	{
		if(Obj_RemoveSoldierNoticeWindow != null)
		{			
			Obj_RemoveSoldierNoticeWindow.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(gameObject,"CloseRemoveSoliderNotice",null);
		}
	}
	
	public void CloseRemoveSoliderNotice()
	{
		if(Obj_RemoveSoldierNoticeWindow != null)
		{
			Obj_RemoveSoldierNoticeWindow.SetActive(false);
		}
	}

	public void CallRemoveMyList()
	{
		if(SelectSoldierType == WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL)
		{
			ReqGuardSoldierCancel(GlobalData.Instance.m_MyDBKey, SelectGuardianScript.DBKey, SelectSoldierIndex);
		}
		else
		{
			ReqGuardGuildSoldierCancel(GlobalData.Instance.m_MyDBKey, SelectGuardianScript.DBKey, SelectSoldierIndex);
		}
	}

	#endregion
	
	void RemoveMyList(GameObject Btn)
	{
		if(IsServerRequest)
			return;
		if(Btn.gameObject.transform.parent.GetComponent<StrongholdItemView>() == null)
		{
			return;
		}

		SelectSoldierIndex = Btn.gameObject.transform.parent.GetComponent<StrongholdItemView>().UnitBaseIndex;
		SelectSoldierType = WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL;
			
		#if ENABLE_LOG
		if(Debug.isDebugBuild)
		{
			string MyStr="";
			MyStr = "부대에서 유닛을 빼자 : "+SelectSoldierIndex;
			Debug.LogError(MyStr);
		}
		#endif
		
		OpenRemoveSoliderNotice();
	}
	
	void RemoveGuildList(GameObject Btn)
	{
		if(IsServerRequest)
			return;
		if(Btn.gameObject.transform.parent.GetComponent<StrongholdItemView>() == null)
		{
			return;
		}
		
		SelectSoldierIndex = Btn.gameObject.transform.parent.GetComponent<StrongholdItemView>().UnitBaseIndex;
		SelectSoldierType = WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD;
		
		#if ENABLE_LOG
		if(Debug.isDebugBuild)
		{
			string MyStr="";
			MyStr = "부대에서 유닛을 빼자 : "+SelectSoldierIndex;
			Debug.LogError(MyStr);
		}
		#endif
		
		OpenRemoveSoliderNotice();
	}

	void AddMyList(GameObject Btn)
	{
		if(IsServerRequest)
			return;
		if(Btn.gameObject.transform.parent.GetComponent<StrongholdItemView>() == null)
		{
			return;
		}
		
		if(SelectGuardianScript == null)
			return;

		SelectSoldierIndex = Btn.gameObject.transform.parent.GetComponent<StrongholdItemView>().UnitBaseIndex;
	
		if(IsRemainMySpace(SelectSoldierIndex))
		{
			int iSlotCount = TableManager.GetBuildingFunctionInfo(SelectGuardianScript.TableIndex).DefenseMySoldierSlot;
			
			int iNowSlotCount = 0;
			bool iIsAlreadySolidor = false;
			for(int i=0; i<List_UserPlaceSoldierViews.Count; i++)
			{
				if(List_UserPlaceSoldierViews[i].UnitBaseIndex > 0)
					iNowSlotCount++;
				
				if(List_UserPlaceSoldierViews[i].UnitBaseIndex == SelectSoldierIndex)
					iIsAlreadySolidor = true;
			}
			
			if(iNowSlotCount >= iSlotCount)
			{
				//만일 이미 주둔하는 유닛이면 슬롯 제한이라도 기다려 주자
				if(iIsAlreadySolidor)
				{
					ReqGuardSoldierRegister(GlobalData.Instance.m_MyDBKey, SelectGuardianScript.DBKey, SelectSoldierIndex);
				}
				else
				{
					TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002916));
				}
			}
			else
			{
				ReqGuardSoldierRegister(GlobalData.Instance.m_MyDBKey, SelectGuardianScript.DBKey, SelectSoldierIndex);
			}
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001055));
		}
	}
	
	public bool IsRemainMySpace(int SoldierIndex)
	{
		if(SelectGuardianScript != null)
		{
			int iNowSoldierSpace = SelectGuardianScript.NowMySoldierSpace;
			int iUnitSpacePopulation = TableManager.GetSoldierBase(SoldierIndex, 1).Population;
			int iFuncValue = TableManager.GetBuildingFunctionInfo(SelectGuardianScript.TableIndex).DefenseMySoldierAmount;
			int iBuffValue = TownMaster.Instance.TownMenuView.NowBuff_GetGuardian_AddDefenceUnitAmount();
			int iTotalSoldierSpace = iFuncValue + iBuffValue; 
			
			if(iNowSoldierSpace+iUnitSpacePopulation > iTotalSoldierSpace)
			{
				return false;
			}
		}
		
		return true;
	}
	
	public bool IsRemainGuildSpace(int SoldierIndex)
	{
		if(SelectGuardianScript != null)
		{
			int iNowSoldierSpace = SelectGuardianScript.NowGuildSoldierSpace;
			int iUnitSpacePopulation = TableManager.GetSoldierBase(SoldierIndex, 1).Population;
			int iFuncValue = TableManager.GetBuildingFunctionInfo(SelectGuardianScript.TableIndex).DefenseGuildSoldierAmount;
			int iBuffValue = 0;
			int iTotalSoldierSpace = iFuncValue + iBuffValue;
			
			if(iNowSoldierSpace+iUnitSpacePopulation > iTotalSoldierSpace)
			{
				return false;
			}
		}		
		return true;
	}
	
	void AddGuildList(GameObject Btn)
	{
		if(IsServerRequest)
			return;
		if(Btn.gameObject.transform.parent.GetComponent<StrongholdItemView>() == null)
		{
			return;
		}
		
		if(SelectGuardianScript == null)
			return;

		SelectSoldierIndex = Btn.gameObject.transform.parent.GetComponent<StrongholdItemView>().UnitBaseIndex;
		
		if(IsRemainGuildSpace(SelectSoldierIndex))
		{
			int iSlotCount = TableManager.GetBuildingFunctionInfo(SelectGuardianScript.TableIndex).DefenseGuildSoldierSlot;

			int iNowSlotCount = 0;
			bool iIsAlreadySolidor = false;
			for(int i=0; i<List_GuildPlaceSoldierViews.Count; i++)
			{
				if(List_GuildPlaceSoldierViews[i].UnitBaseIndex > 0)
					iNowSlotCount++;
				
				if(List_GuildPlaceSoldierViews[i].UnitBaseIndex == SelectSoldierIndex)
					iIsAlreadySolidor = true;
			}
			
			if(iNowSlotCount >= iSlotCount)
			{
				//만일 이미 주둔하는 유닛이면 슬롯 제한이라도 기다려 주자
				if(iIsAlreadySolidor)
				{
					ReqGuardSoldierRegisterGuild(GlobalData.Instance.m_MyDBKey, SelectGuardianScript.DBKey, SelectSoldierIndex);
				}
				else
				{
					TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002916));
				}
			}
			else
			{
				ReqGuardSoldierRegisterGuild(GlobalData.Instance.m_MyDBKey, SelectGuardianScript.DBKey, SelectSoldierIndex);
			}
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001055));
		}
	}

	protected void OnNetWorkLock()
	{
		IsServerRequest = true;
	}
	
	protected void OffNetWorkLock()
	{
		IsServerRequest = false;
	}
	
	#region 서버 연동 부분
	public void ReqGuardSoldierList(long UserDBKey, long BuildingDBKey)
	{
		AsyncSocketBase.Send_Process SendProc = null;
		AsyncSocketBase.Recv_Process RecvProc = null;
		AsyncSocketBase.Error_Process ErrorProc = null;


		SendProc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{			
			WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ protocol = WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ.CreateInstance();
			protocol.m_nBuildingDBKey = BuildingDBKey;
			
			// int m_nUserDBKey; -> 인증키에서 처리 
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "protocol.m_nBuildingDBKey : "+protocol.m_nBuildingDBKey;
				Debug.LogError(MyStr);
			}
			#endif

			AsyncSocket.Instance.Send((ReaL.Protocol)protocol, recv_proc);
			OnNetWorkLock();
		};
		
		
		RecvProc = delegate(object protocol) 
		{
			ReaL.Protocol p = (ReaL.Protocol)protocol;
			
			#region 응답 성공 인 경우
			if(p.repository_id() == "WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK")
			{
				WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK m = (WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_GUARDIAN_LIST_ACK");
				}
				#endif
				
				if(SelectGuardianScript == null)
				{
					return;
				}


				SelectGuardianScript.GuardianHaveSoldierList = new WD_Struct.SoldierInfoList();

				SelectGuardianScript.GuardianHaveSoldierList = m.m_kList;
				SelectGuardianScript.GuardianHaveGuildSoldierList = m.m_kGuildUnitList;
				
				foreach(WD_Struct.SoldierInfo tGuildSoldierInfo in m.m_kGuildUnitList.elementVector)
				{
					#if ENABLE_LOG
					if(Debug.isDebugBuild)
					{
						string MyStr="";
						MyStr = "MyGuildSoldierList : "+tGuildSoldierInfo.m_nUnitIndex;
						Debug.LogError(MyStr);
					}
					#endif
					#if ENABLE_LOG
					if(Debug.isDebugBuild)
					{
						string MyStr="";
						MyStr = "MyGuildSoldierList count : "+tGuildSoldierInfo.m_nCount;
						Debug.LogError(MyStr);
					}
					#endif		
				}

				SelectGuardianScript.NowMySoldierSpace = 0;
				
				foreach(WD_Struct.SoldierInfo soldier in SelectGuardianScript.GuardianHaveSoldierList.elementVector)
				{
					SelectGuardianScript.NowMySoldierSpace += TableManager.GetSoldierBase(soldier.m_nUnitIndex, 1).Population * soldier.m_nCount;
				}
				
				SelectGuardianScript.NowGuildSoldierSpace = 0;
				
				foreach(WD_Struct.SoldierInfo soldier in SelectGuardianScript.GuardianHaveGuildSoldierList.elementVector)
				{
					SelectGuardianScript.NowGuildSoldierSpace += TableManager.GetSoldierBase(soldier.m_nUnitIndex, 1).Population * soldier.m_nCount;
				}

				SettingUserPlaceList(m.m_kList);
				SettingGuildPlaceList(m.m_kGuildUnitList);
				SettingGuardianHaveSoldierDisplay();
				OffNetWorkLock();

				SelectGuardianScript.OnBuildingNotice();
			}	
			#endregion
			
			#region 응답 실패 인 경우
			if(p.repository_id() == "WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK")
			{
				WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK m = (WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK)p;
				
				if(TownMaster.Instance != null)
				{
					TownMaster.Instance.DetectTownError(m.m_wErrorCode, "WD_ProtocolTown");
				}
				OffNetWorkLock();
			}
			#endregion
		};
		
		ErrorProc = delegate(System.Exception error)
		{
			OffNetWorkLock();
		};
		
		AsyncSocket.Instance.AsyncProcess(SendProc, RecvProc, ErrorProc);
	}

	public void ReqGuardSoldierRegister(long UserDBKey, long BuildingDBKey, int SoldierIndex)
	{
		if(IsServerRequest)
			return;
		
		AsyncSocketBase.Send_Process SendProc = null;
		AsyncSocketBase.Recv_Process RecvProc = null;
		AsyncSocketBase.Error_Process ErrorProc = null;
		
		
		SendProc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{			
			WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ protocol = WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ.CreateInstance();
			protocol.m_nBuildingDBKey = BuildingDBKey;
			protocol.m_nSoldierIndex = SoldierIndex;
			protocol.eType = WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL;
			// int m_nUserDBKey; -> 인증키에서 처리 
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "protocol.m_nBuildingDBKey : "+protocol.m_nBuildingDBKey;
				Debug.LogError(MyStr);
			}
			#endif
			
			IsServerRequest = true;
			AsyncSocket.Instance.Send((ReaL.Protocol)protocol, recv_proc);
			OnNetWorkLock();
		};
		
		
		RecvProc = delegate(object protocol) 
		{
			ReaL.Protocol p = (ReaL.Protocol)protocol;
			
			#region 응답 성공 인 경우
			if(p.repository_id() == "WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK")
			{
				WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK m = (WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_REGISTER_GUARDIAN_ACK");
				}
				#endif
				
				IsServerRequest = false;
				AddGuardianHaveList(ref SelectGuardianScript.GuardianHaveSoldierList,  SelectSoldierIndex);
				SelectGuardianScript.NowMySoldierSpace += TableManager.GetSoldierBase(SelectSoldierIndex, 1).Population;
				UpdateMyHaveSoldierList(UserDataManager.Instance.MySoldierList);
				UpdateUserPlaceList();
				SettingUserPlaceList(SelectGuardianScript.GuardianHaveSoldierList);
				SettingGuardianHaveSoldierDisplay();
				TownMaster.Instance.UpdateProductSoldierBuilding();
				TownMaster.Instance.TownMainView.MakeNPC_Soldier(TownMaster.Instance.TownMainView.GetAssemblyArea(), SoldierIndex, 1, SelectGuardianScript);
				OffNetWorkLock();

				SelectGuardianScript.OnBuildingNotice();
				TownMaster.Instance._BuildController.CheckBarracksCanWork();

				PjwdLogUtility.Register_DefencePost(BuildingDBKey, SoldierIndex, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL);
			}	
			#endregion
			
			#region 응답 실패 인 경우
			if(p.repository_id() == "WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK")
			{
				WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK m = (WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_REGISTER_GUARDIAN_NAK");
				}
				#endif
				IsServerRequest = false;
                TownMaster.Instance.DetectTownWarnning(m.m_wErrorCode, "WD_ProtocolTown");
				OffNetWorkLock();
			}
			#endregion
		};
		
		ErrorProc = delegate(System.Exception error)
		{
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "SetGuardianView Error";
				Debug.LogError(MyStr);
			}
			#endif
			IsServerRequest = false;
			OffNetWorkLock();
		};
		
		AsyncSocket.Instance.AsyncProcess(SendProc, RecvProc, ErrorProc);
	}

	public void ReqGuardSoldierCancel(long UserDBKey, long BuildingDBKey, int SoldierIndex)
	{
		if(IsServerRequest)
			return;
		
		AsyncSocketBase.Send_Process SendProc = null;
		AsyncSocketBase.Recv_Process RecvProc = null;
		AsyncSocketBase.Error_Process ErrorProc = null;
		
		
		SendProc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{			
			WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ protocol = WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ.CreateInstance();
			protocol.m_nBuildingDBKey = BuildingDBKey;
			protocol.m_nSoldierIndex = SoldierIndex;
			protocol.eType = WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL;
			// int m_nUserDBKey; -> 인증키에서 처리 
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "protocol.m_nBuildingDBKey : "+protocol.m_nBuildingDBKey;
				Debug.LogError(MyStr);
			}
			#endif
			
			IsServerRequest = true;
			AsyncSocket.Instance.Send((ReaL.Protocol)protocol, recv_proc);
			OnNetWorkLock();
		};
		
		
		RecvProc = delegate(object protocol) 
		{
			ReaL.Protocol p = (ReaL.Protocol)protocol;
			
			#region 응답 성공 인 경우
			if(p.repository_id() == "WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK")
			{
				WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK m = (WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_CANCEL_GUARDIAN_ACK");
				}
				#endif
				
				IsServerRequest = false;
				RemoveGuardianHaveList(ref SelectGuardianScript.GuardianHaveSoldierList,  SelectSoldierIndex);
				
				SelectGuardianScript.NowMySoldierSpace = 0;
				
				foreach(WD_Struct.SoldierInfo soldier in SelectGuardianScript.GuardianHaveSoldierList.elementVector)
				{
					SelectGuardianScript.NowMySoldierSpace += TableManager.GetSoldierBase(soldier.m_nUnitIndex, 1).Population * soldier.m_nCount;
				}
				
				SettingUserPlaceList(SelectGuardianScript.GuardianHaveSoldierList);
				SettingGuardianHaveSoldierDisplay();
				OffNetWorkLock();
				CloseRemoveSoliderNotice();
				BackButtonManager.Instance.DeleteBackMessage();
				SelectGuardianScript.OnBuildingNotice();
				
				PjwdLogUtility.Cancel_DefencePost(BuildingDBKey, SoldierIndex, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL);
			}	
			#endregion
			
			#region 응답 실패 인 경우
			if(p.repository_id() == "WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK")
			{
				WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK m = (WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_CANCEL_GUARDIAN_NAK");
				}
				#endif
				IsServerRequest = false;
				TownMaster.Instance.DetectTownWarnning(m.m_wErrorCode, "WD_ProtocolTown");
				OffNetWorkLock();
			}
			#endregion
		};
		
		ErrorProc = delegate(System.Exception error)
		{
			IsServerRequest = false;
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "SetGuardianView Error";
				Debug.LogError(MyStr);
			}
			#endif
			OffNetWorkLock();
		};
		
		AsyncSocket.Instance.AsyncProcess(SendProc, RecvProc, ErrorProc);
	}
	
	
	
	
	
	public void ReqGuardSoldierRegisterGuild(long UserDBKey, long BuildingDBKey, int SoldierIndex)
	{
		AsyncSocketBase.Send_Process SendProc = null;
		AsyncSocketBase.Recv_Process RecvProc = null;
		AsyncSocketBase.Error_Process ErrorProc = null;
		
		
		SendProc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{			
			WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ protocol = WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ.CreateInstance();
			protocol.m_nBuildingDBKey = BuildingDBKey;
			protocol.m_nSoldierIndex = SoldierIndex;
			protocol.eType = WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD;
			// int m_nUserDBKey; -> 인증키에서 처리 
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "protocol.m_nBuildingDBKey : "+protocol.m_nBuildingDBKey;
				Debug.LogError(MyStr);
			}
			#endif
			
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "protocol.m_nSoldierIndex : "+protocol.m_nSoldierIndex;
				Debug.LogError(MyStr);
			}
			#endif
			
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "protocol.eType : "+protocol.eType;
				Debug.LogError(MyStr);
			}
			#endif

			AsyncSocket.Instance.Send((ReaL.Protocol)protocol, recv_proc);
			OnNetWorkLock();
		};
		
		
		RecvProc = delegate(object protocol) 
		{
			ReaL.Protocol p = (ReaL.Protocol)protocol;
			
			#region 응답 성공 인 경우
			if(p.repository_id() == "WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK")
			{
				WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK m = (WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_REGISTER_GUARDIAN_ACK Guild");
				}
				#endif
				
				AddGuardianGuildHaveList(ref SelectGuardianScript.GuardianHaveGuildSoldierList,  SelectSoldierIndex);
				SelectGuardianScript.NowGuildSoldierSpace += TableManager.GetSoldierBase(SelectSoldierIndex, 1).Population;
				UpdateGuildHaveSoldierList(UserDataManager.Instance.MyGuildSoldierList);
				UpdateGuildPlaceList();
				SettingGuildPlaceList(SelectGuardianScript.GuardianHaveGuildSoldierList);
				SettingGuardianHaveSoldierDisplay();
				TownMaster.Instance.UpdateProductSoldierBuilding();
				TownMaster.Instance.TownMainView.MakeNPC_Soldier(TownMaster.Instance.TownMainView.GetAssemblyArea(), SoldierIndex, 1, SelectGuardianScript);
				OffNetWorkLock();
				
				SelectGuardianScript.OnBuildingNotice();
				
				PjwdLogUtility.Register_DefencePost(BuildingDBKey, SoldierIndex, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD);
			}	
			#endregion
			
			#region 응답 실패 인 경우
			if(p.repository_id() == "WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK")
			{
				WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK m = (WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_REGISTER_GUARDIAN_NAK");
				}
				#endif

				TownMaster.Instance.DetectTownWarnning(m.m_wErrorCode, "WD_ProtocolTown");

				OffNetWorkLock();
			}
			#endregion
		};
		
		ErrorProc = delegate(System.Exception error)
		{
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "SetGuardianView Error";
				Debug.LogError(MyStr);
			}
			#endif
			OffNetWorkLock();
		};
		
		AsyncSocket.Instance.AsyncProcess(SendProc, RecvProc, ErrorProc);
		
	}
	
	public void ReqGuardGuildSoldierCancel(long UserDBKey, long BuildingDBKey, int SoldierIndex)
	{
		if(IsServerRequest)
			return;
		
		AsyncSocketBase.Send_Process SendProc = null;
		AsyncSocketBase.Recv_Process RecvProc = null;
		AsyncSocketBase.Error_Process ErrorProc = null;
		
		
		SendProc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{			
			WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ protocol = WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ.CreateInstance();
			protocol.m_nBuildingDBKey = BuildingDBKey;
			protocol.m_nSoldierIndex = SoldierIndex;
			protocol.eType = WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD;
			// int m_nUserDBKey; -> 인증키에서 처리 
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "protocol.m_nBuildingDBKey : "+protocol.m_nBuildingDBKey;
				Debug.LogError(MyStr);
			}
			#endif
			
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "protocol.m_nSoldierIndex : "+protocol.m_nSoldierIndex;
				Debug.LogError(MyStr);
			}
			#endif
			
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "protocol.eType : "+protocol.eType;
				Debug.LogError(MyStr);
			}
			#endif
			
			IsServerRequest = true;
			AsyncSocket.Instance.Send((ReaL.Protocol)protocol, recv_proc);
			OnNetWorkLock();
		};
		
		
		RecvProc = delegate(object protocol) 
		{
			ReaL.Protocol p = (ReaL.Protocol)protocol;
			
			#region 응답 성공 인 경우
			if(p.repository_id() == "WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK")
			{
				WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK m = (WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_CANCEL_GUARDIAN_ACK");
				}
				#endif
				
				IsServerRequest = false;
				RemoveGuardianHaveList(ref SelectGuardianScript.GuardianHaveGuildSoldierList,  SelectSoldierIndex);
				
				SelectGuardianScript.NowGuildSoldierSpace = 0;
				
				foreach(WD_Struct.SoldierInfo soldier in SelectGuardianScript.GuardianHaveGuildSoldierList.elementVector)
				{
					SelectGuardianScript.NowGuildSoldierSpace += TableManager.GetSoldierBase(soldier.m_nUnitIndex, 1).Population * soldier.m_nCount;
				}
				
				SettingGuildPlaceList(SelectGuardianScript.GuardianHaveGuildSoldierList);
				SettingGuardianHaveSoldierDisplay();
				OffNetWorkLock();
				
				CloseRemoveSoliderNotice();
				BackButtonManager.Instance.DeleteBackMessage();
				SelectGuardianScript.OnBuildingNotice();
				
				PjwdLogUtility.Cancel_DefencePost(BuildingDBKey, SoldierIndex, WD_Define.REGISTER_GUARDIAN_TYPE.RGT_GUILD);
			}	
			#endregion
			
			#region 응답 실패 인 경우
			if(p.repository_id() == "WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK")
			{
				WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK m = (WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_CANCEL_GUARDIAN_NAK");
				}
				#endif
				IsServerRequest = false;
				TownMaster.Instance.DetectTownWarnning(m.m_wErrorCode, "WD_ProtocolTown");
				OffNetWorkLock();
			}
			#endregion
		};
		
		ErrorProc = delegate(System.Exception error)
		{
			IsServerRequest = false;
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "SetGuardianView Error";
				Debug.LogError(MyStr);
			}
			#endif
			OffNetWorkLock();
		};
		
		AsyncSocket.Instance.AsyncProcess(SendProc, RecvProc, ErrorProc);
	}

    public void ReqGuildSurportSoldierList()
	{	
		AsyncSocketBase.Send_Process SendProc = null;
		AsyncSocketBase.Recv_Process RecvProc = null;
		AsyncSocketBase.Error_Process ErrorProc = null;
		
		
		SendProc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{			
			WD_ProtocolGuild.CGS_GUILD_UNIT_LIST_REQ protocol = WD_ProtocolGuild.CGS_GUILD_UNIT_LIST_REQ.CreateInstance();
			
			#if ENABLE_LOG
			if(Debug.isDebugBuild)
			{
				string MyStr="";
				MyStr = "GSC_GUILD_UNIT_LIST_REQ";
				Debug.LogError(MyStr);
			}
			#endif
			
			AsyncSocket.Instance.Send((ReaL.Protocol)protocol, recv_proc);
		};
		
		
		RecvProc = delegate(object protocol) 
		{
			ReaL.Protocol p = (ReaL.Protocol)protocol;
			
			#region 응답 성공 인 경우
			if(p.repository_id() == "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK")
			{
				WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK m = (WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_GUILD_UNIT_LIST_ACK");
				}
				#endif
				
				UserDataManager.Instance.MyGuildSoldierList.elementVector.Clear();
				UserDataManager.Instance.MyGuildSoldierList = m.m_kGuildSoldierList;
				
				SettingGuildHaveSoldierList();
			}	
			#endregion
			
			#region 응답 실패 인 경우
			if(p.repository_id() == "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_NAK")
			{
				WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_NAK m = (WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_NAK)p;
				
				#if ENABLE_LOG
				if(Debug.isDebugBuild)
				{
					Debug.Log("GSC_GUILD_UNIT_LIST_NAK");
				}
				#endif
								
				if(TownMaster.Instance != null)
				{
					TownMaster.Instance.DetectTownError(m.m_wErrorCode, "WD_ProtocolGuild");
				}
			}
			#endregion
		};
		
		ErrorProc = delegate(System.Exception error)
		{
		};
		
		AsyncSocket.Instance.AsyncProcess(SendProc, RecvProc, ErrorProc);
	}
	#endregion

}
