/*
 * Drives the town's search menu, the hub that opens PvP matchmaking, the PvE world map, defence
 * battles and guild war. UIOn and UIOff show and hide the view, swapping its UI camera with the
 * cameras in CloseCameraList. InitFirstLoading lazily builds the MenuSearch prefab and caches
 * menuSearch, which nearly every other method dereferences, so UIOn must run before the rest. Lock
 * state and the PvP match cost (FightMoney) are recomputed on each entry. Server work goes through
 * AsyncSocket.AsyncProcess, which takes a send delegate, a receive delegate that branches on the
 * reply's repository_id, and an error delegate.
 */
using System;
using UnityEngine;
using System.Xml;
using System.IO;
using System.Collections.Generic;


public class SearchViewController : GameViewController
{
	/// <summary>
	/// Static handle to the live controller, set in Awake and cleared in OnDestroy, so it is null
	/// whenever no instance exists.
	/// </summary>
	public static SearchViewController Instance	= null;
	public UICamera 				Camera;
	public GameObject 				TopParent;

	public TownMainViewController 	_TownMainViewController;

	public GameObject				PVEStageMenu;
	
	public GameObject				PVPList;
	public GameObject				PVEList;
	public GameObject				PVEStageList;

	/// <summary>
	/// PvP matching cost computed by SetFightMoney; ReqRegisterPvPMatch compares the player's gold
	/// against it, so it is only meaningful after SetFightMoney has run.
	/// </summary>
	private int						FightMoney;


	public RentHeroSettingViewController	_RentHeroSettingViewController;


	/// <summary>
	/// PvE stage index taken from the last clicked stage item; 0 means no stage has been chosen,
	/// and InvokeCallPVEScene rejects that value.
	/// </summary>
	private int SelectPVEStageIndex = 0;

	public GameObject CloseButton;
	/// <summary>
	/// True while the PvE world-map sub-menu is open; UIOn reads it to decide between reopening
	/// that menu and showing the plain search window.
	/// </summary>
	public bool IsEnterWorldMap = false;
	/// <summary>
	/// Seconds left on the PvP error countdown; -1 marks it inactive, and Update counts it down to
	/// that value.
	/// </summary>
	private float ShowErrorMsgAliveTime = -1.0f;
	public GameObject menuRootObject;
    /// <summary>
    /// Cameras switched off while this view is shown and switched back on in UIOff.
    /// </summary>
    public List<Camera> CloseCameraList = new List<Camera>();


	/// <summary>
	/// Registers the singleton, then consumes a pending request to jump straight to PvE; both flags
	/// are cleared so the jump and its popup check happen only once.
	/// </summary>
	void Awake()
	{
		Instance = this;

		if(GlobalData.Instance.IsWantPVEMode)
		{
			TownMaster.Instance.TownMainView.GoToPVE();
			
			GlobalData.Instance.IsWantPVEMode = false;
			GlobalData.Instance.CheckPopupLogic = false;
		}
	}

	void OnDestroy()
	{
		Instance = null;
	}
	
	/// <summary>
	/// Guards InitFirstLoading so the prefab and anchor setup run once per controller.
	/// </summary>
	private bool FirstLoading = false;
    MenuSearch menuSearch;
	/// <summary>
	/// If TopParent was not assigned in the scene, the MenuSearch prefab is instantiated under
	/// menuRootObject with zero local position and unit scale. Every non-null anchor is then bound
	/// to this view's camera. The completed-stage list is requested only when the local star list
	/// is empty, so later entries reuse the cached data.
	/// </summary>
	void InitFirstLoading()
	{
		if ( FirstLoading ) return;

		if(TopParent == null)
		{
			TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuSearch")) as GameObject;
			TopParent.transform.parent = menuRootObject.transform;
			TopParent.transform.localPosition = new Vector3(0,0,0);
			TopParent.transform.localScale = new Vector3(1,1,1);
			TopParent.SetActive(true);
		}
		
        menuSearch = TopParent.GetComponent<MenuSearch>();
        for (int i = 0; i < menuSearch.uiAnchors.Length; i++)
        {
            if (menuSearch.uiAnchors[i] != null)
            {
                menuSearch.uiAnchors[i].uiCamera = Camera.gameObject.camera;
            }
        }

		if(UserDataManager.Instance.MyStageAchieveStarList.elementVector.Count <= 0)
		{
			ReqStageInfoList();
		}

		SetFightMoney();
		SetContentsLock();

		FirstLoading = true;
	}

	/// <summary>
	/// Starts with the shield warning hidden and the world-map flag cleared. This relies on
	/// CloseShieldWarnning tolerating a missing TopParent.
	/// </summary>
	void Start () 
	{
		CloseShieldWarnning();
		
		IsEnterWorldMap = false;
	}

	/// <summary>
	/// Entry point when the view opens. InitFirstLoading comes first because menuSearch is null
	/// until it runs. The view reopens the PvE menu if the player left while in the world map, and
	/// shows the search window otherwise. Cost and locks are then refreshed, the cameras are
	/// swapped, and the PvE indicator is shown once before its global flag is reset.
	/// </summary>
	public override void UIOn()
	{
		InitFirstLoading();

		if (TopParent != null )
		{
			TopParent.SetActive( true );
		}

        TownMaster.Instance.OffNoticeWindow();

		InitUSerDataSetting();
		BaseInitUSerDataSetting();
		SetBaseMenuBuildingName(string.Empty);

        if (IsEnterWorldMap)
        {
            InvokeCallPVEMenu();
        }
        else
        {
		    InvokeOpenSearchUIWindow(null);
        }
		
		SetFightMoney();
		SetContentsLock();
		IsViewing = true;

        // Entries whose gameObject is null are skipped so a destroyed camera does not stop the
        // loop.
        for (int i = 0; i < CloseCameraList.Count; i++)
        {
            if(CloseCameraList[i].gameObject != null)
                CloseCameraList[i].gameObject.SetActive(false);
        }
        SetCameraActive(true);


        if (GlobalData.Instance.IsShowPVEIndicator)
        {
            GlobalData.Instance.IsShowPVEIndicator = false;
            menuSearch.Obj_PVEBtnIndicator.SetActive(true);
        }
        else
        {
            menuSearch.Obj_PVEBtnIndicator.SetActive(false);
        }
	}

    // 원하는 시점에 카메라 비활성화를 하기위해 재정의 하였다.
    protected override UnityEngine.GameObject GetUICamera()
    {
        // Returns null when no camera is assigned.
        if (Camera == null)
            return null;

        return Camera.gameObject;
    }


	// UIView
	public override void UIOff()
	{

		if ( TopParent != null )
		{	TopParent.SetActive( false );	}
	    
		IsViewing = false;
        SetCameraActive(false);

        for (int i = 0; i < CloseCameraList.Count; i++)
        {
            if (CloseCameraList[i].gameObject != null)
                CloseCameraList[i].gameObject.SetActive(true);
        }

		OffBaseMenu(true);

	}

	/// <summary>
	/// Leaves the world-map state and switches the music back to the town track.
	/// </summary>
	public void SetOffEnterWorldMap()
	{
		IsEnterWorldMap = false;
		BGMManager.ChangeBGM(BGMType.Town,false);

	}

	/// <summary>
	/// Same as the show path of UIOn, but without first-load setup, camera swapping or indicator
	/// handling. It therefore needs menuSearch to have been set by an earlier UIOn.
	/// </summary>
	public void CustomUIOn()
	{
		if ( TopParent != null )
		{
			TopParent.SetActive( true );
		}

		InitUSerDataSetting();
		BaseInitUSerDataSetting();
		SetBaseMenuBuildingName(string.Empty);
		InvokeOpenSearchUIWindow(null);
		
		IsViewing = true;
		SetCameraActive(true);
	}
	
	/// <summary>
	/// Repositions the PvP list grid every frame while the view is visible, so items added or
	/// removed during the frame are laid out again.
	/// </summary>
	void LateUpdate()
	{
		if(!IsViewing)
		{
			return;
		}
		
		if(PVPList != null && PVPList.GetComponentInChildren<UIGrid>() != null)
		{
			PVPList.GetComponentInChildren<UIGrid>().Reposition();
		}
	}

	/// <summary>
	/// Runs the error-message countdown only while visible. Example: 3.0 seconds at 0.016 seconds
	/// per frame reaches zero after about 188 frames and is then reset to -1.
	/// </summary>
	void Update()
	{
		if(!IsViewing)
		{
			return;
		}

		if(ShowErrorMsgAliveTime > 0.0f)
		{
			ShowErrorMsgAliveTime -= Time.deltaTime;
			if(ShowErrorMsgAliveTime <= 0.0f)
			{
				ShowErrorMsgAliveTime = -1.0f;
			}
		}
	}

	/// <summary>
	/// Does nothing when the global lock override is set or before menuSearch exists. Otherwise it
	/// shows or hides the PvP, PvE and defence buttons from the content-open checks, and each
	/// button may be absent.
	/// </summary>
	public void CheckContentsLock()
	{		
		if(GlobalData.Instance.ContentLockRemove)
			return;
		
		if(menuSearch == null)
			return;

		// PvP 컨텐츠 확인		
		if(TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_LIVE_PVP, false))
		{
			if(menuSearch.Obj_PVPBtn != null)
			{menuSearch.Obj_PVPBtn.SetActive(true);}
		}
		else
		{
			if(menuSearch.Obj_PVPBtn != null)
			{menuSearch.Obj_PVPBtn.SetActive(false);}
		}
		
		// PvE 컨텐츠 확인
		if(TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_BATTLE_PVE, false))
		{
			if(menuSearch.Obj_PVEBtn != null)
			{menuSearch.Obj_PVEBtn.SetActive(true);}
		}
		else
		{
			if(menuSearch.Obj_PVEBtn != null)
			{menuSearch.Obj_PVEBtn.SetActive(false);}
		}

		// Defence 컨텐츠 확인
		if(TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_DEPENCE_PVE, false))
		{
			if(menuSearch.Obj_DefenceBtn != null)
			{menuSearch.Obj_DefenceBtn.SetActive(true);}
		}
		else
		{
			if(menuSearch.Obj_DefenceBtn != null)
			{menuSearch.Obj_DefenceBtn.SetActive(false);}
		}
	}
	
	// 검색페이지 열기
	public void InvokeOpenSearchUIWindow(GameObject kObject)
	{

		_TownMainViewController.NowViewType = TownMainViewController.ViewType.Search;

		TownMaster.Instance.RestoreLandCamera();

		menuSearch.SearchWindow.gameObject.SetActive(true);
        menuSearch.SearchBaseMenu.SetActive(true);
        menuSearch.PVEMenu.SetActive(false);
        menuSearch.SearchingObj.SetActive(false);

		IsEnterWorldMap = false;

		SetFightMoney();
		SetContentsLock();
			
		if(GlobalData.Instance.IsTutorialPlaying)
		{
			if(kObject != null)
			{
				if(MainTutorial.Instance != null)
				{
					// Forwarded only when the sender is this controller itself or carries a
					// back-button message component.
					if(kObject == this.gameObject || kObject.GetComponent<UIButtonMessageBackButton>() != null)
					{
						MainTutorial.Instance.OnClickBackButton(kObject);
					}
				}
			}
		}

		BackButtonManager.Instance.DeleteBackMessage();

		// Reactivates this object because ReqInvasion's failure path and other callers may enter
		// while it is inactive.
		if(this.gameObject.activeSelf == false)
		{
			this.gameObject.SetActive(true);
		}

		if(TownMaster.Instance != null)
		{
			if(menuSearch.UIDraggablePanel_ContentsList != null)
			{
				TownMaster.Instance.InitDragPanel(ref menuSearch.UIDraggablePanel_ContentsList);
			}
		}
	}

	// 검색페이지 닫기
	void InvokeCloseSearchUIWindow()
	{
		// Returns the town view to the town menu and hides only the search window, leaving the
		// rest of the menu's state as it was.
		_TownMainViewController.NowViewType = TownMainViewController.ViewType.TownMenu;

		menuSearch.SearchWindow.gameObject.SetActive(false);

	}	
	

	// PVE 스테이지 선택
	public void SelectPVEStageBtn(GameObject Btn)
	{
		
		if(Btn.transform.parent.GetComponent<PVEStageListItemView>() != null)
		{
			SelectPVEStageIndex = Btn.transform.parent.GetComponent<PVEStageListItemView>().PVEStage_Index;
		}
	}
	// PVE 스테이지 선택 후 시작
	public void SelectPVEStageBtnandStart(GameObject Btn)
	{
		if(Btn.transform.parent.GetComponent<PVEStageListItemView>() != null)
		{
			SelectPVEStageIndex = Btn.transform.parent.GetComponent<PVEStageListItemView>().PVEStage_Index;
			_RentHeroSettingViewController.DoPveBattleInstantStart(this);
		}
	}
	
	/// <summary>
	/// Opens hero-rental setup for PvP without any shield check, unlike InvokeCallPVPScene.
	/// </summary>
	public void InvokeCallPVPMenu()
	{
		TownMaster.Instance.OnRentHeroSetting(RentHeroViewController.CallType.CallFrom_PvP, string.Empty, 0, this);
	}

	/// <summary>
	/// The shield counts as active while any remaining time is positive, so 0 or a negative value
	/// means no shield.
	/// </summary>
	public bool IsShieldOn()
	{
		if(UserDataManager.Instance.MyShield.m_fRemainSec > 0.0f)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Shows the shield warning instead of proceeding when the player is shielded, because
	/// attacking would reduce the shield.
	/// </summary>
	void InvokeCallPVPScene(GameObject obj) 
	{
		if(IsShieldOn())
		{
			OpenShieldWarnning( "Link_InvokeCallPVPScene" );
		}
		else
		{
			TownMaster.Instance.OnRentHeroSetting(RentHeroViewController.CallType.CallFrom_PvP, string.Empty, 0, this);
		}
	}

	/// <summary>
	/// Returns early when PvE is locked. Otherwise it switches to world-map music, swaps the base
	/// menu for the PvE menu, refreshes rentable friend info and closes the base menu. It then
	/// registers back-button entries: first the close button's target, then this controller's
	/// search window, and the new-notice view only when that notice preference is 1 and the view
	/// exists.
	/// </summary>
	public void InvokeCallPVEMenu()
	{
		if(!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_BATTLE_PVE, true))
			return;

		BGMManager.ChangeBGM(BGMType.WorldMap,false);

		IsEnterWorldMap = true;

        menuSearch.SearchBaseMenu.SetActive(false);
        menuSearch.PVEMenu.SetActive(true);

		WorldMapUIViewController.Instance.Popup_Enter.SettingRentableFriendInfo();

		OffBaseMenu(true);



		BackButtonManager.Instance.AddBackMessage(this.CloseButton.GetComponent<UIButtonMessage>().target, "InvokeOpenView", this.CloseButton);

		BackButtonManager.Instance.AddBackMessage(this.gameObject, "InvokeOpenSearchUIWindow", this.gameObject);

		// Closes the theme reward popup so it does not stay over the freshly opened PvE menu.
		if ( WorldMapUIViewController.Instance != null )
			WorldMapUIViewController.Instance._ThemeRewardPopupView.ClosePopup();

		if ( GlobalData.Instance.m_PlayerPrefs_NewNotice == 1 && WorldMapUIViewController.Instance != null &&
			 WorldMapUIViewController.Instance._PvENewNoticeView != null )
		{
			BackButtonManager.Instance.AddBackMessage( WorldMapUIViewController.Instance._PvENewNoticeView.gameObject, "OffNewNoticeView", null );
		}
	}

	/// <summary>
	/// Only hides the base menu; no stage list is opened here.
	/// </summary>
	void InvokeCallPVEStageMenu(GameObject btn)
	{
		menuSearch.SearchBaseMenu.SetActive(false);
		
	}

	/// <summary>
	/// Records the population limit, marks the next load as a PvP battle outside the town, and
	/// loads the NewBattle scene.
	/// </summary>
	void InvokeTestScene() 
	{
		TownMaster.Instance.GetNowLimitPopulationDefaultBuilding();
		LevelLoadManager.SceneType = LoadingSceneType.Loading_BattlePvP;

		GlobalData.Instance.IsTownScene = (false);
		LevelLoadManager.LoadLevel("NewBattle");
	}

	/// <summary>
	/// Proceeds to hero-rental setup only when a stage is selected; index 0 shows an error box
	/// instead.
	/// </summary>
	void InvokeCallPVEScene()
	{
		if (SelectPVEStageIndex != 0)
		{
			TownMaster.Instance.OnRentHeroSetting(RentHeroViewController.CallType.CallFrom_PvE, string.Empty, 0, this);
		}
		else
		{
			TownMaster.Instance.OnErrorMessageBox(TableManager.GetETCString(350001329));
		}
	}


	
	// 임시 테스트 코드
	void Test_CreateNPCPVPUsers()
	{ 
		string Szname = string.Empty;
		int index = 4;
		for(int i = 1 ; i <= 9 ; i++)
		{
			GameObject itemObject = Instantiate(Resources.Load("Prefab/GUI/ListItem/SearchListItem"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			itemObject.GetComponent<PvPBtnView>().Button.GetComponent<UIButtonMessage>().target = this.gameObject;
			switch(i)
			{
			case 1:Szname = "Level1_01";   break;
			case 2:Szname = "Level1_02";   break;
			case 3:Szname = "Level1_03";   break;
			case 4:Szname = "Level2_01";   break;
			case 5:Szname = "Level2_02";   break;
			case 6:Szname = "Level2_03";   break;
			case 7:Szname = "Level3_01";   break;
			case 8:Szname = "Level3_02";   break;
			case 9:Szname = "Level3_03";   break;
			default: break;
			}
			itemObject.GetComponent<PvPBtnView>().SetInformation(Szname);
			itemObject.GetComponent<PvPBtnView>().IsNPCUser = true;
			itemObject.GetComponent<PvPBtnView>().NPCIndex = index;
			itemObject.GetComponent<PvPBtnView>().NPCName = Szname;
			itemObject.gameObject.transform.parent = PVPList.GetComponentInChildren<UIGrid>().transform;
			itemObject.gameObject.transform.localPosition = new Vector3(0, 0, 0);
			itemObject.gameObject.transform.localScale = new Vector3(1, 1, 1);
			index = index+1;

			if(itemObject.GetComponent<UIPanel>() != null)
			{
				GameObject.Destroy(itemObject.GetComponent<UIPanel>());
			}
		}
			
	}


	// 공격에 실패할시 리스트에서 유저를 삭제함!
	void DeleteFromPvPUserList(string szUserID)
	{
		UIGrid PvPGrid = PVPList.GetComponentInChildren<UIGrid>();
		PvPBtnView[] Items = PvPGrid.GetComponentsInChildren<PvPBtnView>();
		for(int i = 0; i < Items.Length; i++)
		{
			if(Items[i] != null)
			{
				if ( Items[i].UserID.text.CompareTo( szUserID ) == 0 )
				{
					GameObject.DestroyImmediate( Items[i].gameObject );
					PVPList.GetComponentInChildren<UIGrid>().Reposition();
					return;
				}
			}
		}
	}

	//PvP 에러메시지를 띄우는데에 사용
	public void ShowErrorMsg(string szMsg, float fAliveTime)
	{
		menuSearch.SearchingObj.SetActive( false );
		ShowErrorMsgAliveTime = fAliveTime;
	}

	/// <summary>
	/// Sends an invasion request against the player's own nickname.
	/// </summary>
	public void AttackMySelf(GameObject btn)
	{
		ReqInvasion(UserDataManager.Instance.GetMyRealNick());
	}




	#region Shield Warnning
	/// <summary>
	/// Does nothing when the warning window is absent. The label shows the shield time lost for the
	/// player's current shield-attack count, and a back-button entry is registered so closing it
	/// works like the close button.
	/// </summary>
	public void OpenShieldWarnning(string FunctionName)
	{
        if (menuSearch.ShieldWarnningWindow != null)
        {
            // The table value is the number of seconds the shield will be reduced by, based on how
            // many shield attacks the user has made.
            int decreaseReducetimeMinute = TableManager.GetBalanceShieldAttack(UserDataManager.Instance.GetUserData().m_nShieldAttackCount);
            menuSearch.Label_ReduceShield.text = TownMaster.Instance.SecondToViewTimeSimple(decreaseReducetimeMinute);
            menuSearch.ShieldWarnningWindow.SetActive(true);

            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseShieldWarnning", null);
        }
	}
	/// <summary>
	/// The TopParent check keeps this from running before the menu exists, as when Start calls it.
	/// </summary>
	public void CloseShieldWarnning()
	{
		if(TopParent != null)
		{
            if (menuSearch.ShieldWarnningWindow != null)
            {
                menuSearch.ShieldWarnningWindow.SetActive(false);
            }
		}
	}
	#endregion
	
	
	// 컨텐츠 잠금을 설정한다.
	public void SetContentsLock()
	{
		if(!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_1_LOCKOFF_LEVEL, false))
		{
			if(menuSearch != null)
			{
				for(int i=0; i<menuSearch.ObjList_PVPLock.Count; i++)
				{menuSearch.ObjList_PVPLock[i].SetActive(true);}
				for(int i=0; i<menuSearch.ObjList_PVPUnLock.Count; i++)
				{menuSearch.ObjList_PVPUnLock[i].SetActive(false);}
			}
		}
		else
		{
			if(menuSearch != null)
			{
				for(int i=0; i<menuSearch.ObjList_PVPLock.Count; i++)
				{menuSearch.ObjList_PVPLock[i].SetActive(false);}
				for(int i=0; i<menuSearch.ObjList_PVPUnLock.Count; i++)
				{menuSearch.ObjList_PVPUnLock[i].SetActive(true);}
			}
		}

		if(!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_DEPENCE_PVE, false))
		{
			if(menuSearch != null)
			{
				for(int i=0; i<menuSearch.ObjList_DefenceBattleLock.Count; i++)
				{menuSearch.ObjList_DefenceBattleLock[i].SetActive(true);}
				for(int i=0; i<menuSearch.ObjList_DefenceBattleUnLock.Count; i++)
				{menuSearch.ObjList_DefenceBattleUnLock[i].SetActive(false);}
			}
		}
		else
		{
			if(menuSearch != null)
			{
				for(int i=0; i<menuSearch.ObjList_DefenceBattleLock.Count; i++)
				{menuSearch.ObjList_DefenceBattleLock[i].SetActive(false);}
				for(int i=0; i<menuSearch.ObjList_DefenceBattleUnLock.Count; i++)
				{menuSearch.ObjList_DefenceBattleUnLock[i].SetActive(true);}
			}
		}


		// 길드전 잠금
		if(!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_GUILD, false))
		{
			if(menuSearch != null)
			{
				for(int i=0; i<menuSearch.ObjList_GuildWarLock.Count; i++)
				{menuSearch.ObjList_GuildWarLock[i].SetActive(true);}
				for(int i=0; i<menuSearch.ObjList_GuildWarUnLock.Count; i++)
				{menuSearch.ObjList_GuildWarUnLock[i].SetActive(false);}
			}
		}
		else
		{
			if(menuSearch != null)
			{
				for(int i=0; i<menuSearch.ObjList_GuildWarLock.Count; i++)
				{menuSearch.ObjList_GuildWarLock[i].SetActive(false);}
				for(int i=0; i<menuSearch.ObjList_GuildWarUnLock.Count; i++)
				{menuSearch.ObjList_GuildWarUnLock[i].SetActive(true);}
			}
		}
		

		// 소속된 길드가 없을때
		if(GuildManager.Instance.GetMyGuildJoinState() != WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
		{
			if(menuSearch != null)
			{
				for(int i=0; i<menuSearch.ObjList_GuildWarLock.Count; i++)
				{menuSearch.ObjList_GuildWarLock[i].SetActive(true);}
				for(int i=0; i<menuSearch.ObjList_GuildWarUnLock.Count; i++)
				{menuSearch.ObjList_GuildWarUnLock[i].SetActive(false);}
			}
		}
		else
		{
			if(menuSearch != null)
			{
				for(int i=0; i<menuSearch.ObjList_GuildWarLock.Count; i++)
				{menuSearch.ObjList_GuildWarLock[i].SetActive(false);}
				for(int i=0; i<menuSearch.ObjList_GuildWarUnLock.Count; i++)
				{menuSearch.ObjList_GuildWarUnLock[i].SetActive(true);}
			}
		}

		// 길드전 오픈 여부
		if(NFreeSDKManager.Instance.Conf.guildwar_yn == false)
		{
			if(menuSearch != null)
			{
				for(int i=0; i<menuSearch.ObjList_GuildWarLock.Count; i++)
				{menuSearch.ObjList_GuildWarLock[i].SetActive(true);}
				for(int i=0; i<menuSearch.ObjList_GuildWarUnLock.Count; i++)
				{menuSearch.ObjList_GuildWarUnLock[i].SetActive(false);}
			}
		}
	}

	// 전투력표시 설정
	public void SetFightMoney()
	{
		// Uses the live city hall level when it is non-zero and caches it. If the lookup returns
		// 0, it falls back to the last cached level.
		int MyCity = 0;

		MyCity = UserDataManager.Instance.GetMyCityhallLevel();
		if(MyCity == 0)
		{
			MyCity = UserDataManager.Instance.MyCityHallLevel;
		}
		else
		{
			UserDataManager.Instance.MyCityHallLevel = MyCity;
		}
		
		// Clamps the matching count to the table's maximum before it is used in the cost. Example:
		// a count of 7 with a table value of 5 is stored as 5.
		if(UserDataManager.Instance.GetUserCommunity().m_nMatchingCount > TableManager.GetBalanceBattleCalcTable(WD_Define.MATCHING_VALUE_TYPE.MTV_MATCHING_INCREASE_COUNT).Value)
		{
			UserDataManager.Instance.GetUserCommunity().m_nMatchingCount = (short)TableManager.GetBalanceBattleCalcTable(WD_Define.MATCHING_VALUE_TYPE.MTV_MATCHING_INCREASE_COUNT).Value;
		}

		// During the tutorial the cost is 0 and the label shows a fixed text instead of a number.
		if(GlobalData.Instance.IsTutorialPlaying == false)
		{
			FightMoney = TableManager.GetPVPMatchingCost(MyCity, UserDataManager.Instance.GetUserCommunity().m_nMatchingCount);
			menuSearch.Label_FightMoney.text = TownMaster.Instance.NumberFormatConverter(FightMoney);
		}
		else
		{
			FightMoney = 0;
			menuSearch.Label_FightMoney.text = TableManager.GetETCString(350003024);
		}
		// The label turns red when the cost is higher than the gold on hand and uses the normal
		// gold colour otherwise.
		if(FightMoney > UserDataManager.Instance.GetGold())
		{
			menuSearch.Label_FightMoney.color = Color.red;
		}
		else
		{
			menuSearch.Label_FightMoney.color = new Color32(246,191,40,255);
		}
	}

	// Defence
	public void InvokeCallDefenceBattleMenu()
	{
		if(!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_DEPENCE_PVE, true))
			return;

		if(TownMaster.Instance == null)
			return;

		TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.DefenceBattle);		


	}

	/// <summary>
	/// The checks run in order: guild membership, guild content open, then the remote guildwar_yn
	/// flag, and each failure shows its own message. On success the two guild-war flags are set
	/// before the view changes, so the guild view can see them.
	/// </summary>
	public void InvokeCallGuildWarMenu()
	{
		if(GuildManager.Instance.GetMyGuildJoinState() != WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
		{
			if (TownMaster.Instance != null) 
			{
				TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350003071));
			}
			return;
		}

		if(!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_GUILD, true))
			return;

		
		if(NFreeSDKManager.Instance.Conf.guildwar_yn == false)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001922));
			return;
		}

		if(TownMaster.Instance == null)
			return;
		GlobalData.Instance.IsWantGuildWarMode = true;
		GlobalData.Instance.IsClickGuildWarOnBattle = true;
		TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.BT_Guild);

	}

	#region 서버 로직 호출 
	
	// PvP Matching 요청.
	public void ReqRegisterPvPMatch()
	{
		CloseShieldWarnning();

		if(UserDataManager.Instance.GetGold() < FightMoney)
		{
			TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350000122));
			return;
		}

		bool IsDeployHero = false;

		// A team counts as deployed when any slot holds a value above 0. break only leaves the
		// inner loop, but IsDeployHero stays true once it has been set.
		for(int i = 0; i < UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)
		{
			WD_Struct.HeroTeamInfo kHeroTeamInfo = UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i];
			for(int j = 0; j < kHeroTeamInfo.m_kHeroList.elementVector.Count; j++)
			{
				if(kHeroTeamInfo.m_kHeroList.elementVector[j] > 0)
				{
					IsDeployHero = true;
					break;
				}
			}
		}

		if(IsDeployHero == false)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001330));
			TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu);
			TownMaster.Instance.ChangeToLobbyView();
			return;
		}

		AsyncSocketBase.Send_Process SyncFun = null;
		AsyncSocketBase.Recv_Process RecvFun = null;
		AsyncSocketBase.Error_Process ErrorFun = null;

        // Send step: shows the searching indicator, resets turn state and queued net events so the
        // new match starts empty, sends the request, then refreshes the population limit and marks
        // the matching type as PvP.
        SyncFun = delegate(AsyncSocketBase.Recv_Process recv_proc)
         {
			menuSearch.SearchingObj.SetActive( true );
	
			NetBattleData.Instance.EnableToProcessTurn	= false;
			NetBattleData.Instance.StartArrange			= false;
			NetBattleData.Instance.NetEventList.Clear();
			NetBattleData.Instance.ClearTurnDataList();
			
			WD_ProtocolBattle.CBS_REGISTER_PVP_MATCH_REQ req = WD_ProtocolBattle.CBS_REGISTER_PVP_MATCH_REQ.CreateInstance();
			
			AsyncSocket.Instance.Send( (ReaL.Protocol)req, recv_proc);

			//자원채굴건물의 레벨제한할게 길드버프에 의해 변경되었을수있으므로 교체해준다.
			// 제한인구 색깔 변경.
			TownMaster.Instance.GetNowLimitPopulationDefaultBuilding();

			GlobalData.Instance.mBattleMatchingType = BattleMatchingType.PvPBattle;
		};

		RecvFun = delegate(object protocol)
		{
			ReaL.Protocol recvProtocol = (ReaL.Protocol)protocol;

			if(recvProtocol.repository_id() == "WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK")
			{
				WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK castResult = recvProtocol as WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK;
			
				// SearchGold records what the match charged. Example: 1000 gold before and an
				// m_nResultGold of 800 gives 200.
				NetBattleData.Instance.SearchGold = UserDataManager.Instance.GetGold() - castResult.m_nResultGold;

				// 로그 전 gold
				WD_Struct.UserDataInfo prevUserInfo = UserDataManager.Instance.GetUserData();

				UserDataManager.Instance.SetGold(castResult.m_nResultGold);

				// 로그 전송 gold
				PjwdLogUtility.AssetVariance( prevUserInfo, NFreeLogAsset.AssetVarianceType.Batle_RegisterPvPMatch, string.Empty );

                // Raises the shield-attack count and the matching count, which stops at the same
                // table maximum that SetFightMoney clamps to, so the next cost is based on the new
                // count. Both shield push notifications are then cancelled.
                UserDataManager.Instance.AddAttackShieldCount();
				if(UserDataManager.Instance.GetUserCommunity().m_nMatchingCount < TableManager.GetBalanceBattleCalcTable(WD_Define.MATCHING_VALUE_TYPE.MTV_MATCHING_INCREASE_COUNT).Value)
				{
					UserDataManager.Instance.GetUserCommunity().m_nMatchingCount++;
				}

				NFreeSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_30Minute);
				NFreeSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_1Minute);
			}
			
			if(recvProtocol.repository_id() == "WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK")
			{
				WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK CastResult = recvProtocol as WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK;

				// Error codes 22 and 6 show their own table strings. Any other code is looked up
				// by protocol and region. Every branch hides the searching indicator.
				if(CastResult.m_wErrorCode == 22)
				{
					TownMaster.Instance.OnErrorMessageBox(TableManager.GetETCString(350000123));
					menuSearch.SearchingObj.SetActive( false );
				}
				else if(CastResult.m_wErrorCode == 6)
				{
					TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350000122));
					menuSearch.SearchingObj.SetActive( false );
                }

                else
                {
                    string szError = TableManager.GetErrorMessage(CastResult.m_wErrorCode, "WD_ProtocolBattle", GlobalData.Instance.mRegionCode);
                    TownMaster.Instance.OnWarnningMessage(szError);
                    menuSearch.SearchingObj.SetActive( false );
                }
			}

		};

		// On a transport error the indicator is hidden only when the menu and the indicator still
		// exist.
		ErrorFun = delegate(System.Exception error)
		{
			if (menuSearch != null && menuSearch.SearchingObj != null )
			{
				menuSearch.SearchingObj.SetActive( false );
			}
			
		};
		
		
		AsyncSocket.Instance.AsyncProcess(SyncFun, RecvFun, ErrorFun);
	}


	// 퀘스트New
	public void ReqStageJoin()
	{
		ReqStageJoin(SelectPVEStageIndex);
	}
	
	
	/// <summary>
	/// The gates run in order. The tutorial goes to its own PvP entry, then come server
	/// maintenance, PvP content lock, an attack already in progress (Existed == 1) and an active
	/// shield. Only after all of them pass does the rent-hero controller start the battle.
	/// </summary>
	public void OnClickDoBattle(GameObject btn)
	{
		// PvP 도전
		// PvP 도전 Start NetBattle Setting
		// PvP 도전 Start NetHeroPacking
		// PvP 도전 Btn To GameStart

		if(GlobalData.Instance.IsTutorialPlaying == true)
		{
			menuSearch.SearchingObj.SetActive( true );
			MainTutorial.Instance.OnClickEnterPvP();
			return;
		}

		if(AutoMaintenanceSystem.Instance != null)
		{
			if(AutoMaintenanceSystem.Instance.IsCanPVPBattle == false)
			{
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350003134));
				return;
			}
		}

		if(!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_LIVE_PVP, true))
			return;

		//내가 추가된 상태일 경우
		if(UserDataManager.Instance.Existed == 1)
		{
			//공격중...
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}

		// 방패 상태 체크
		if(IsShieldOn() == true)
		{
			OpenShieldWarnning("");
			return;
		}


		if(_RentHeroSettingViewController != null)
		{
			_RentHeroSettingViewController.DoPvpBattleInstantStart(this);
		}
	}


	/// <summary>
	/// Starts PvP directly with only the attack-in-progress check; it does not check maintenance,
	/// content locks or the shield.
	/// </summary>
	public void DoPvpBattleInstantStart()
	{
		//내가 추가된 상태일 경우
		if(UserDataManager.Instance.Existed == 1)
		{
			//공격중...
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}
		if(_RentHeroSettingViewController != null)
		{
			_RentHeroSettingViewController.DoPvpBattleInstantStart(this);
		}
	}
	
	// 퀘스트New
	public void ReqStageJoin(int iStageNum)
	{
	}

	/// <summary>
	/// Reads the XML asset Stage/&lt;name&gt; and appends one BattleBuildingInfo per
	/// /Buildings/Building node to NetBattleData, each with a fresh unique key. The node's
	/// PositionZ becomes the 2D m_fPosY. Child BunkerUnit nodes are added with their Index and a
	/// Grade narrowed to a byte. Numbers are parsed with the current culture. A missing child
	/// element makes the indexer return null, so the InnerText read throws.
	/// </summary>
	void LoadStage(string szXMLName)
    {
        string szPath = "Stage/" + szXMLName;
		
		TextAsset bytes = BundleResources.Load( szPath) as TextAsset ;
        MemoryStream stream = new MemoryStream(bytes.bytes);
	
        XmlDocument doc = new XmlDocument();
        doc.Load(stream);
        
        XmlElement xml_element = doc.DocumentElement;
        
        XmlNodeList listBuilding	= doc.SelectNodes("/Buildings/Building");
	
        foreach (XmlNode nodeBuilding in listBuilding)
        {
            BattleBuildingInfo buildingInfo			= new BattleBuildingInfo();
            buildingInfo.m_nUniqueKey				= NetBattleData.Instance.IncrementedUniqueKey(true);
            buildingInfo.m_nBuildingIdx				= Convert.ToInt32(nodeBuilding["Index"].InnerText);
            buildingInfo.m_Pos.m_fPosX				= (float)Convert.ToDouble(nodeBuilding["PositionX"].InnerText);
            buildingInfo.m_Pos.m_fPosY				= (float)Convert.ToDouble(nodeBuilding["PositionZ"].InnerText);
	
            XmlNodeList listBunkerUnit = nodeBuilding.SelectNodes("BunkerUnit");
	
            foreach (XmlNode node in listBunkerUnit)
            {
                WD_Struct.BunkerUnitInfo bunkerInfo = new WD_Struct.BunkerUnitInfo();
                bunkerInfo.m_nUnitIndex				= Convert.ToInt32(node["Index"].InnerText);
                bunkerInfo.m_byGrade				= (byte)Convert.ToInt32(node["Grade"].InnerText);
	
                buildingInfo.m_BunkerUnits.elementVector.Add(bunkerInfo);
            }
	
            NetBattleData.Instance.BattleBuildingList.Add(buildingInfo);
	
        }
	}

	// PvP Matching 실패.
	public void MatchFailed()
	{
		ShowErrorMsg(TableManager.GetETCString(350001332), 3.0f);
	}


	// 리스트에있는 스트링에서 유저아이디 뽑아서 공격함.
	public void ReqInvasion(string userID)
	{
		//내가 추가된 상태일 경우
		if(UserDataManager.Instance.Existed == 1)
		{
			//공격중...
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}

		AsyncSocketBase.Send_Process SyncFun = null;
		AsyncSocketBase.Recv_Process RecvFun = null;
		AsyncSocketBase.Error_Process ErrorFun = null;

		SyncFun = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_INVASION_REQ req = WD_ProtocolBattle.CBS_INVASION_REQ.CreateInstance();
			req.m_DefenderID = userID;
			
			if ( Debug.isDebugBuild )
				Debug.Log("CBS_INVASION_REQ CreateInstance Create!");

			AsyncSocket.Instance.Send( (ReaL.Protocol)req, recv_proc);

			if (menuSearch != null && menuSearch.SearchingObj != null )
			{
				menuSearch.SearchingObj.SetActive( true );
			}
			

		};
		
		RecvFun = delegate(object protocol)
		{
			ReaL.Protocol recvProtocol = (ReaL.Protocol)protocol;

			//실패시
			if(recvProtocol.repository_id() == "WD_ProtocolBattle.SBC_INVASION_NAK" )
			{
				WD_ProtocolBattle.SBC_INVASION_NAK CastResult	= recvProtocol as WD_ProtocolBattle.SBC_INVASION_NAK;
				if ( Debug.isDebugBuild )
					Debug.Log("Error"+ CastResult);
				if(CastResult.m_eResult == WD_ProtocolBattle.eNetResultBattle.eNetFailed_AlreayInBattleField)
				{
					ShowErrorMsg(TableManager.GetETCString(350001333), 3.0f);
				}
				_TownMainViewController._SearchViewController.gameObject.SetActive( true );
			}
		};
		
		ErrorFun = delegate(System.Exception error)
		{
			
		};
		
		
		AsyncSocket.Instance.AsyncProcess(SyncFun, RecvFun, ErrorFun);
	}
	
	
	// 맨처음 클리어스테이지리스트 받기
	public void ReqStageInfoList()
	{
	    AsyncSocketBase.Send_Process SyncFun = null;   
		AsyncSocketBase.Recv_Process RecvFun = null;   
	    AsyncSocketBase.Error_Process ErrorFun = null; 
	    
	   
	    SyncFun = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolTown.CGS_COMPLETED_STAGE_LIST_REQ req = WD_ProtocolTown.CGS_COMPLETED_STAGE_LIST_REQ.CreateInstance();
			
			if ( Debug.isDebugBuild )
				Debug.Log("CGS_COMPLETED_STAGE_LIST_REQ CreateInstance Create!");

            AsyncSocket.Instance.Send((ReaL.Protocol)req, recv_proc);
		};
		
		RecvFun = delegate(object protocol)
		{
			ReaL.Protocol recvProtocol = (ReaL.Protocol)protocol;
			if(recvProtocol.repository_id() == "WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_ACK")
			{
				WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_ACK CastResult	= recvProtocol as WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_ACK;
				
				if ( Debug.isDebugBuild )
					Debug.Log("GSC_COMPLETED_STAGE_LIST_ACK "
						+ "Message : " + CastResult);
                UserDataManager.Instance.MyStageAchieveStarList = CastResult.kStageList;
                UserDataManager.Instance.MyThemeRewardedList = CastResult.kClearRewardList;
                for (int i = 0; i < UserDataManager.Instance.MyStageAchieveStarList.elementVector.Count; i++)
                {
                    if (UserDataManager.Instance.MyStageAchieveStarList.elementVector[i].m_nStageIndex > UserDataManager.Instance.LastClearStageIndex )
                    {
                        UserDataManager.Instance.SetLastClearStageIndex(UserDataManager.Instance.MyStageAchieveStarList.elementVector[i].m_nStageIndex);
                    }
                }
			}
			
			if(recvProtocol.repository_id() == "WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_NAK" )
			{
				WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_NAK CastResult	= recvProtocol as WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_NAK;
				
				if ( Debug.isDebugBuild )
					Debug.LogError("GSC_COMPLETED_STAGE_LIST_NAK "
						+ "Message : " + CastResult);
			}
		};
		
		ErrorFun = delegate(System.Exception error)
		{
			
		};
		
		AsyncSocket.Instance.AsyncProcess(SyncFun, RecvFun, ErrorFun);

	}

	#endregion
}
