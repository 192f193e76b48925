/*
 * Handles the town's hero lobby, user level-ups and pre-battle notices for TownMaster. It scans
 * production buildings under the build controller's obstacle group to complete or recheck soldier
 * production, and compares the stored user level against the level the table gives for current
 * experience to request level-ups or defer them behind the city hall level-up view.
 * ChangeToLobbyView and ChangeToTownView2 are a pair: the first locks the land camera, sets
 * IsLobbyViewing and swaps the camera culling mask to HeroLobby.LobbyMask, and registers
 * ChangeToTownView with the back button so the second can restore OriginalMask and the hidden UI.
 * The battle notice checks share the checkBattleNotice field, which IsBattleNoticeWindowOn later
 * reports.
 */
using UnityEngine;
using System;
using TBL;

public partial class TownMaster : MonoBehaviour
{
	//---------------------------------------------------------
	public void UpdateProductSoldierBuilding(ProductionBuilding IgnoreBuilding)
	{
		// Without an obstacle group there are no buildings to scan, so nothing is requested.
		if(_BuildController._obstacleGroup == null)
			return;

		// Each child is stored here as it is visited; only the current element is read afterwards.
		Transform[] Trsfs = new Transform[_BuildController._obstacleGroup.transform.childCount];
		for(int i=0; i< _BuildController._obstacleGroup.transform.childCount; i++)
		{
			
			Trsfs[i] = _BuildController._obstacleGroup.transform.GetChild(i);
			
			ProductionBuilding PB = Trsfs[i].GetComponent<ProductionBuilding>();
			// The building whose DBKey matches IgnoreBuilding is excluded; passing null excludes
			// none.
			if(IgnoreBuilding != null && PB != null && PB.DBKey == IgnoreBuilding.DBKey)
				continue;
			
			// Matches soldier buildings still producing whose queue head has zero elapsed seconds,
			// i.e. production that has not yet started.
			if(PB != null && PB._ProductType == ProductionBuilding.ProductType.Soldier && !PB.IsReady	//생성중인 건물
					&& PB._ProductingSoldierList != null && PB._ProductingSoldierList.elementVector.Count > 0 
					&& PB._ProductingSoldierList.elementVector[0].m_nElapsedSec==0)		//대기중인 병력 없음
			{
				// Population comes from the level 1 soldier base of the head entry's index.
				// Example: need 3 with 5 remaining requests completion; need 6 with 5 remaining
				// skips this building and scanning goes on.
				int nNeedPop = TableManager.GetSoldierBase(PB._ProductingSoldierList.elementVector[0].m_nIndex, 1).Population;
				int nRemainPop = GetRemainPop();
				if(nNeedPop <= nRemainPop)
				{
					PB.ReqCompleteProductSoldier(GlobalData.Instance.m_MyDBKey, PB.DBKey, PB._ProductingSoldierList.elementVector[0].m_nIndex);
					// Returning after the first request means at most one building is asked per
					// call.
					return;
				}
			}				
		}
	}
	
	//---------------------------------------------------------
	public void UpdateProductBuilding()
	{
		if(_BuildController._obstacleGroup == null)
			return;
		
		Transform[] Trsfs = new Transform[_BuildController._obstacleGroup.transform.childCount];
		for(int i=0; i< _BuildController._obstacleGroup.transform.childCount; i++)
		{
			
			Trsfs[i] = _BuildController._obstacleGroup.transform.GetChild(i);
			
			ProductionBuilding PB = Trsfs[i].GetComponent<ProductionBuilding>();
			if(PB != null && PB._ProductType == ProductionBuilding.ProductType.Soldier && !PB.IsReady)
			{
				// Every producing soldier building is rechecked with its own DBKey; unlike
				// UpdateProductSoldierBuilding there is no population test and no early exit.
				PB.CheckProductSoldierList(PB.DBKey);
			}

		}
	}
	
	//---------------------------------------------------------
	public void CallUserLevelUp()
	{
		//사용자 레벨 강제 체크
		short NowLevel = TableManager.GetUserLevelByExp(UserDataManager.Instance.MyDataInfo.m_nExp);
		// No comparison with the stored level happens here, so the request is sent with whatever
		// level the experience gives.
		ReqUserLevelUp(UserDataManager.Instance.GetUserDBKey(), NowLevel, false);
	}
	
	//---------------------------------------------------------
	public void CheckUserLevel(short NowLevel, int NowExp, bool bFromCityhall = false)
	{
		short Cal_Level = TableManager.GetUserLevelByExp(NowExp);
		
		// Only a computed level above NowLevel counts as a level-up; equal or lower just refreshes
		// the user data view.
		if(NowLevel < Cal_Level)
		{
			// While the city hall level-up is waiting or on screen, the user level-up is not
			// requested now; the popup controller is only flagged that one is ready.
			if(Instance._PopupViewController._CityHallLevelUpView.IsWaitCityHallLevelUp ||
				Instance._PopupViewController._CityHallLevelUpView.IsCityHallLevelUpViewOpen)
			{
				Instance._PopupViewController.IsUserLevelUpViewReady = true;
			}
			else
				ReqUserLevelUp(UserDataManager.Instance.GetUserDBKey(), Cal_Level, bFromCityhall);
		}
		else
		{
			ReflashUserDataView();
		}
	}
	
	/// <summary>
	/// Same level test as CheckUserLevel but without deferring behind the city hall view; when no
	/// level-up is due it also advances the popup queue.
	/// </summary>
	public void CheckUserLevelNormal(short NowLevel, int NowExp)
	{
		short CalLevel = TableManager.GetUserLevelByExp(NowExp);
		
		if(NowLevel < CalLevel)
		{
			ReqUserLevelUp(UserDataManager.Instance.GetUserDBKey(), CalLevel, false);
		}
		else
		{
			ReflashUserDataView();
			if(_PopupViewController != null)
				_PopupViewController.CheckNextPopup();
		}
	}
	
	//---------------------------------------------------------
	public void LevelUpToFacebookFunction()
	{
		SolriTroSDKManager.Instance.PostStatusUpdateToFacebook(FacebookUpdate.LevelUp);
	}
	
	//---------------------------------------------------------
	public void OpenLevelUpRewardWindow(short Level)
	{
		if(_UserLevelUpView != null)
		{
			// Clearing the wait flag and level keeps ChangeToTownView2 from opening this window a
			// second time for the same level.
			Instance.IsWaitUserLevel = false;
			Instance.WaitUserLevel = 0;
			_UserLevelUpView.Open();
			_UserLevelUpView.SettingView(Level);
			// The solid-time alert layer is hidden while the window is up, except in remodeling
			// mode.
			if(Instance.GetMode() != TOWN_MODE.REMODELING)
			{
				Instance._SolidTimeAlretView.SetLayer_Hide();
			}
			// The back button routes to the full close path, which runs the quest, review and
			// popup steps.
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseLevelUpRewardWindow");
		}
	}
	
	//---------------------------------------------------------
	public void CloseLevelUpRewardWindow_Simple()
	{
		// Closes the window and restores the alert layer only; no quest, review or popup
		// follow-up, which is what AllUIClose needs.
		if(_UserLevelUpView != null)
		{
			_UserLevelUpView.Close();
			Instance._SolidTimeAlretView.SetLayer_GUI();
		}
	}
	
	//---------------------------------------------------------
	public void CloseLevelUpRewardWindow()
	{
		bool bCheckReview = false;
		
		if(_UserLevelUpView != null)
		{
				// The review check is armed only when the window was actually visible, so closing
				// an already hidden window never prompts.
				if(_UserLevelUpView.gameObject.activeSelf == true)
					bCheckReview = true;

				_UserLevelUpView.Close();
				Instance._SolidTimeAlretView.SetLayer_GUI();
		}
		
		// A pending quest start or end is handed to the popup controller as ready instead of being
		// shown here.
		if(Instance._QuestViewController.IsEndQuestHave || Instance._QuestViewController.IsStartQuestHave)
		{
			Instance._PopupViewController.IsQuesViewReady = true;
		}
		
		if(bCheckReview)
		{
			bool bReview = false;
			// Prompts once per level from level 8 upward. Example: first close at level 9 adds 9
			// and prompts; a later close at level 9 finds 9 already recorded and skips.
			if( UserDataManager.Instance.GetLevel() >= 8 && GlobalData.Instance.ProcessedGoodReview.Contains(UserDataManager.Instance.GetLevel())==false)
			{
				bReview = true;			
			}
				
			if(bReview)
			{
				// The level is recorded before the platform and config checks, so it counts as
				// handled even when no review is shown.
				GlobalData.Instance.ProcessedGoodReview.Add(UserDataManager.Instance.GetLevel());
				
				if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
				{
					if(SolriTroSDKManager.Instance.Conf.review_yn == true)
					{
						SolriTroSDKManager.Instance.ShowGameReview();
					}
				}
			}
		}
		
		// The next queued popup is checked last, after this window is closed.
		if(Instance != null)
			Instance._PopupViewController.CheckNextPopup();
	}
	
	//---------------------------------------------------------
	public void RestoreLandCamera()
	{	
		// In the lobby the land camera stays locked; ChangeToTownView2 clears IsLobbyViewing
		// before unlocking it.
		if(!IsLobbyViewing)
		{
			//카메라 조작 풀기
			TownMenuView._LandCamera.IsControllable = true;	
		}
	}

	//---------------------------------------------------------
	public void CheckTeamEmptyList()
	{
		int i = 0;
		// i pairs each team with List_TeamEmptyLabel by position, so the label list needs an entry
		// for every team.
		foreach(WD_Struct.HeroTeamInfo Info in UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector)
		{	
			int nEmptyCount = 0;
			foreach(int nHero in Info.m_kHeroList.elementVector)
			{
				// Hero values of zero or below are counted as empty slots.
				if(nHero <= 0)
					nEmptyCount = nEmptyCount + 1;
			}
			
			// Three or more empty slots greys the label at half alpha, otherwise it is opaque
			// white. Example: heroes [12, 0, 0] give 2 empty and white; [0, 0, 0] give 3 and grey.
			if(nEmptyCount >= 3)
			{
				List_TeamEmptyLabel[i].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			}
			else
			{
				List_TeamEmptyLabel[i].color = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);
			}			
			++i;
		}
	}
	
	//---------------------------------------------------------
	public void OffTeamEmptyList()
	{
		foreach(UILabel Label in List_TeamEmptyLabel)
		{
			// Every label is reset to opaque white regardless of team contents.
			Label.color = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);
		}
	}
	
	//---------------------------------------------------------
	public void OnEmptyTeam()
	{
		if(Obj_LobbyTeamEmpty != null)
			Obj_LobbyTeamEmpty.SetActive(true);
	}
	
	//---------------------------------------------------------
	public void OffEmptyTeam()
	{
		if(Obj_LobbyTeamEmpty != null)
			Obj_LobbyTeamEmpty.SetActive(false);
	}
	
	//---------------------------------------------------------
	public void OnTeamBuffTiredHeroNotice()
	{
		if(Obj_TeamBuffTiredNotice != null)
			Obj_TeamBuffTiredNotice.SetActive(true);
	}
	
	//---------------------------------------------------------
	public void OffTeamBuffTiredHeroNotice()
	{
		if(Obj_TeamBuffTiredNotice != null)
			Obj_TeamBuffTiredNotice.SetActive(false);
	}
	
	//---------------------------------------------------------
	public void InvasionStateStart()
	{
		if(NetBattleData.Instance != null)
		{
			// Clears the battle end state flag so a new invasion starts without the previous
			// result.
			NetBattleData.Instance.IsGetBattleEndState = false;
		}
		
		// InvasionStateEnd puts the original button text back.
		if(Label_SearchBtn != null)
			Label_SearchBtn.text = TableManager.GetETCString (350002350); //침공중
	}
	
	//---------------------------------------------------------
	public void InvasionStateEnd()
	{
		if(Label_SearchBtn != null)
			Label_SearchBtn.text = TableManager.GetETCString (350001908);	//병력 모집
		
		// Once an invasion ends, a remaining tutorial that is not already playing is started.
		if(!GlobalData.Instance.IsTutorialPlaying && GlobalData.Instance.IsRemainTutorial())
		{
			// 퀘스트 튜터리얼 실행
			MainTutorial.Instance.DoTutorial((int)TUTORIAL_TYPE.START_TUTORIAL, false, true);
		}
	}	
	//---------------------------------------------------------
	public void SettingTeamBuffGuideList()
	{
		// The grid is emptied first so repeated calls do not stack duplicate entries.
		Instance.DeleteGridList(Grid_TeamBuffGuideList);
		
		foreach(TBL.WD_Buff.BuffBase.Values Data in TBL.WD_Buff.BuffBase.list)
		{
			// Only buffs whose use type is the hero team string are listed.
			if(Data.BuffUseType == "BUT_HEROTEAM")
				AddTeamBuffGuideListItem(Data.BuffIndex);
		}
	}
	
	//---------------------------------------------------------
	public void AddTeamBuffGuideListItem(int BuffIndex)
	{
		GameObject TeamBuffListObj = (GameObject)Instantiate(Obj_TeamBuffGuideListPrefab, new Vector3(-0f, 0f, 0f), Quaternion.identity);
		TeamBuffListItemView TeamBuffList = TeamBuffListObj.GetComponent<TeamBuffListItemView>();
		TeamBuffList.SettingView(BuffIndex);
		TeamBuffListObj.name = BuffIndex.ToString();
		// After parenting, local position and scale are reset so each item starts at the grid
		// origin at unit scale.
		TeamBuffListObj.transform.parent = Grid_TeamBuffGuideList.transform;
		TeamBuffListObj.transform.localPosition = new Vector3(0f, 0f);
		TeamBuffListObj.transform.localScale = new Vector3(1f, 1f);
		
		// An instantiated item carrying its own UIPanel has it removed.
		if(TeamBuffListObj.GetComponent<UIPanel>() != null)
		{	
			Destroy(TeamBuffListObj.GetComponent<UIPanel>());
		}
	}
	
	//////////////////////////////////////////////////////////
	public void OpenTeamBuffGuide()
	{
		if(Obj_TeamBuffGuideWindow != null)
		{
			Obj_TeamBuffGuideWindow.SetActive(true);
			// Back press closes the guide through CloseTeamBuffGuide.
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseTeamBuffGuide");
		}
	}
	
	//---------------------------------------------------------
	public void CloseTeamBuffGuide()
	{
		if(Obj_TeamBuffGuideWindow != null)
		{
			Obj_TeamBuffGuideWindow.SetActive(false);
		}
	}
	//////////////////////////////////////////////////////////
	
	//---------------------------------------------------------
	public void OnTownMenuCamera()
	{
		if(TownMenuView != null && TownMenuView.Camera_TownMenuCamera != null)
		{
			TownMenuView.Camera_TownMenuCamera.enabled = true;
		}
	}
	
	//---------------------------------------------------------
	public void OffTownMenuCamera()
	{
		if(TownMenuView != null && TownMenuView.Camera_TownMenuCamera != null)
		{
			TownMenuView.Camera_TownMenuCamera.enabled = false;
		}	
	}
	
	//---------------------------------------------------
	public void SetNowBaseMenuType(TownMainViewController.BaseMenuType Type)
	{
		if(TownMainView != null)
		{
			TownMainView.NowBaseMenuType = Type;
		}
	}
	
	//---------------------------------------------------
	public void CloseHeroLobby()
	{
		// Hides the lobby and restores the land camera mask, but leaves IsLobbyViewing and camera
		// control as they were.
		if(HeroLobby != null)
		{
			HeroLobby.ShowLobby(false);
		}
		
		if(Camera_HeroLobby != null)
		{
			Camera_HeroLobby.enabled = false;
		}		
		
		// With no target camera the method stops before restoring the culling mask.
		Camera cam = TownMenuView._LandCamera.TargetCamera;
		if(cam == null)
			return;
		
		cam.cullingMask = HeroLobby.OriginalMask;
	}
	
	//---------------------------------------------------
	public void ChangeToTownView2(bool bCheckPopup = true)
	{
		if(HeroLobby != null)
		{
			HeroLobby.gameObject.SetActive(false);
		}
		
		if(Camera_HeroLobby != null)
		{
			Camera_HeroLobby.enabled = false;
		}		

		if(SearchViewController.Instance != null)
		{
			 SearchViewController.Instance.UIOff();
		}

		//////////////////////////////////////////
		IsLobbyViewing = false;
		//영지 카메라 조작 풀기
		TownMenuView._LandCamera.IsControllable = true;	
		
		//////////////////////////////////////////
		Camera cam = TownMenuView._LandCamera.TargetCamera;
		// A missing target camera ends the method here, skipping the mask restore, UI restore and
		// every popup check below.
		if(cam == null)
			return;
		
		// Undoes the LobbyMask set by ChangeToLobbyView.
		cam.cullingMask = HeroLobby.OriginalMask;
		
		//탭 ted 다시 채우기.
		OffTeamEmptyList();
		
		//탭
		HeroLobby.ShowLobby(false);
		
		OffEmptyTeam();
		
		//UI Off
		OffHeroLobbyUI();
		
		// UI hidden by OffLobbyUI is re-shown only outside BUILD mode.
		if(Instance.Mode != TownMaster.TOWN_MODE.BUILD)
		{
			foreach(GameObject Obj in List_LobbyOffUI)
			{
				Obj.SetActive(true);
			}
		}
		
		//낚시 
		for(int i=0; i<FishingGameMenu.Count; i++)
		{
			FishingGameMenu[i].SetActive(false);	
		}
		
		// A pending mission-complete guide is shown once and its flag cleared.
		if(GlobalData.Instance.IsMissionCompleteOpen == true)
		{
			_MissionViewController.OnMissionCompleteGuide();
			Obj_MissionNewObj.SetActive(true);
			GlobalData.Instance.IsMissionCompleteOpen = false;
		}
		
		{
			// bCheckPopup gates the challenge, warehouse, city hall and new mission checks; the
			// menu and layer resets below run either way.
			if(bCheckPopup)
			{
				Instance.CheckChallengeClear();
				Instance.CheckWareHouesFull();				
			}
			
			//BottomMenu
			Instance.TownMainView.MakeResident();
			// Setting TownMenu here comes before the level-up test below, which rejects the
			// HeroLobby menu type.
			Instance.SetNowBaseMenuType(TownMainViewController.BaseMenuType.TownMenu);
			Instance._SolidTimeAlretView.SetLayer_GUI();
			
			//2013-02-28
			//시청 레벨업 체크
			if(!GlobalData.Instance.IsTutorialPlaying && !TalkBoxManager.Instance.IsPlaying)
			{
				if(bCheckPopup)
					Instance._PopupViewController._CityHallLevelUpView.CheckCityHallLevelUp();
				
				//2013-06-14
				//유저 레벨체크
				if(Instance.IsWaitUserLevel && !GlobalData.Instance.IsTutorialPlaying 
					&& !TalkBoxManager.Instance.IsPlaying && Instance.TownMainView.NowBaseMenuType != TownMainViewController.BaseMenuType.HeroLobby)
				{
					Instance.OpenLevelUpRewardWindow(Instance.WaitUserLevel);
				}
				else
				{
					// A level-up deferred in IsWaitUserLevel and WaitUserLevel opens its reward
					// window; otherwise UserDataManager runs its own level-up request check.
					UserDataManager.Instance.LevelUpRequestCheck();
				}
			}

		}
		if(bCheckPopup)
			QuestManager.Instance.CheckNewMission();			
	}
	
	//---------------------------------------------------
	public void ChangeToTownView()
	{
		// Back-button target registered by ChangeToLobbyView; always runs the popup checks.
		ChangeToTownView2();		
	}
	
	//---------------------------------------------------
	public void ChangeToTownViewFriendTown()
	{
		// Friend-town variant: restores the camera and hides the lobby without touching
		// IsLobbyViewing, town UI or popups.
		if(HeroLobby != null)
		{
			HeroLobby.gameObject.SetActive(false);
		}
		
		if(Camera_HeroLobby != null)
		{
			Camera_HeroLobby.enabled = false;
		}		
		
		
		//////////////////////////////////////////
		//영지 카메라 조작 풀기
		TownMenuView._LandCamera.IsControllable = true;	
		
		//////////////////////////////////////////
		Camera cam = TownMenuView._LandCamera.TargetCamera;
		if(cam == null)
			return;
		
		cam.cullingMask = HeroLobby.OriginalMask;
		
		//탭
		HeroLobby.ShowLobby(false);
	}
	
	//---------------------------------------------------
	public void OffLobbyUI()
	{
		if(List_LobbyOffUI == null)
			return;
		
		for(int i=0; i<List_LobbyOffUI.Count; i++)
		{
			List_LobbyOffUI[i].gameObject.SetActive(false);
		}
	}
	
	//---------------------------------------------------
	public void ChangeToLobbyView()
	{
		////////////////////////
		TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true, false, false);
		// Building menus, selection circle, folder button and quest guide are closed before the
		// lobby takes over the screen.
		RebuildUIViewController.Instance.OffSelectBuildingCircle();
		
		TownMainView.CloseFolderButton();

		TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
		
		Instance._QuestViewController._QuestGuideView.OffUI();
		
		/////////////////////////////////
		//줌 조작 안함.
		IsLobbyViewing = true;
		
		//영지 조작 막는다.
		TownMenuView._LandCamera.IsControllable = false;	
		
		/////////////////////////////////
		Camera cam = TownMenuView._LandCamera.TargetCamera;
		// If there is no target camera, IsLobbyViewing stays true and the land camera stays
		// locked, but the lobby is not shown.
		if(cam == null)
			return;
		
		// The lobby mask replaces the land view; ChangeToTownView2 restores OriginalMask.
		cam.cullingMask = HeroLobby.LobbyMask;
		
		//탭을 초기화(1번탭으로 강제)
		if(DefaultTap != null)
			DefaultTap.isChecked = true;
		
		//탭 나오기
		HeroLobby.ShowLobby(true);
		
		// A back press returns to town through ChangeToTownView.
		BackButtonManager.Instance.AddBackMessage(gameObject, "ChangeToTownView");
		
		//팀셋팅
		HeroLobby.SettingTeamHero(1);
		
		//탑 UI
		OnHeroLobbyUI();
		
		//팀 UI
		OffLobbyUI();
		
		//팀에 아무도 없는 경우 UI
		CheckTeamEmptyList();
		
		if(HeroLobby != null)
		{
			HeroLobby.gameObject.SetActive(true);
		}
		
		if(Camera_HeroLobby != null)
		{
			Camera_HeroLobby.enabled = true;
		}		
		
		if(Instance.TownMainView != null)
		{
			Instance.TownMainView.SetCameraActive(false);
		}
		
		// Marks the base menu as HeroLobby, which the deferred level-up path in ChangeToTownView2
		// tests.
		Instance.SetNowBaseMenuType(TownMainViewController.BaseMenuType.HeroLobby);
		
		// 솔티데이 알리미는 꺼주자
		Instance._SolidTimeAlretView.SetLayer_Hide();
	}
	
	//---------------------------------------------------
	public void ChangeToLobbyViewFriendTown()
	{
		
		//////////////////////////////////
		//영지 조작 막는다.
		TownMenuView._LandCamera.IsControllable = false;	
		/////////////////////////////////
		Camera cam = TownMenuView._LandCamera.TargetCamera;
		// Friend-lobby variant: no back-button message, no UI swap and no change to IsLobbyViewing
		// or the base menu type.
		if(cam == null)
			return;
		
		cam.cullingMask = HeroLobby.LobbyMask;
		
		//탭을 초기화(1번탭으로 강제)
		if(DefaultTap != null)
			DefaultTap.isChecked = true;
		
		//탭 나오기
		HeroLobby.ShowLobby(true);
		
		//팀셋팅
		HeroLobby.SettingTeamHeroFriendLobby();
		
		if(HeroLobby != null)
		{
			HeroLobby.gameObject.SetActive(true);
		}
		
		if(Camera_HeroLobby != null)
		{
			Camera_HeroLobby.enabled = true;
		}		
	}
	//---------------------------------------------------
	public void OnHeroLobbyUI()
	{
		foreach(GameObject Obj in List_LobbyOnUI)
		{
			Obj.SetActive(true);
		}
		
		//처음으로 들어온 거라면 보여줌.
		if(!GlobalData.Instance.IsTutorialPlaying)
		{
			if(!GlobalData.Instance.IsTutorialPlaying)
			{
				if(!GlobalData.Instance.IsRemainTutorial())
				{
					// The team buff guide opens on the first lobby visit after tutorials finish;
					// setting the flag to 1 keeps it from opening again.
					if(GlobalData.Instance.m_PlayerPrefs_HeroManageGuide == 0)
					{
						OpenTeamBuffGuide();
						GlobalData.Instance.m_PlayerPrefs_HeroManageGuide = 1;
					}
				}
			}
		}
		OnHeroLobbyHeroObj();
		
		// The main display is hidden here, and OffHeroLobbyUI does not re-show it.
		if(Instance != null)
			Instance.Obj_MainDisplay.SetActive(false);
	}
	
	//---------------------------------------------------
	public void OffHeroLobbyUI()
	{
		foreach(GameObject Obj in List_LobbyOnUI)
		{
			Obj.SetActive(false);
		}
		OffHeroLobbyHeroObj();
	}
	
	//---------------------------------------------------
	public void OnHeroLobbyHeroObj()
	{
		if(HeroLobby != null)
		{
			// Six hero and arrow colliders are toggled through their game objects, while the three
			// stamina colliders are toggled with enabled only.
			if(HeroLobby.Collider_Leader != null)
			{
				HeroLobby.Collider_Leader.gameObject.SetActive(true);
			}
			
			if(HeroLobby.Collider_Suppoter1 != null)
			{
				HeroLobby.Collider_Suppoter1.gameObject.SetActive(true);
			}
			
			if(HeroLobby.Collider_Suppoter2 != null)
			{
				HeroLobby.Collider_Suppoter2.gameObject.SetActive(true);
			}
			
			if(HeroLobby.Collider_ArrowLeader != null)
			{	
				HeroLobby.Collider_ArrowLeader.gameObject.SetActive(true);	
			}
			
			if(HeroLobby.Collider_ArrowSuppoter1 != null)
			{	
				HeroLobby.Collider_ArrowSuppoter1.gameObject.SetActive(true);	
			}
			
			if(HeroLobby.Collider_ArrowSuppoter2 != null)
			{	
				HeroLobby.Collider_ArrowSuppoter2.gameObject.SetActive(true);	
			}
			
			
			if(HeroLobby.Collider_RecoverStamina_1 != null)
				HeroLobby.Collider_RecoverStamina_1.enabled = true;
			if(HeroLobby.Collider_RecoverStamina_2 != null)
				HeroLobby.Collider_RecoverStamina_2.enabled = true;
			if(HeroLobby.Collider_RecoverStamina_3 != null)
				HeroLobby.Collider_RecoverStamina_3.enabled = true;
		}
		
	}
	
	//---------------------------------------------------
	public void OffHeroLobbyHeroObj()
	{
		if(HeroLobby != null)
		{
			if(HeroLobby.Collider_Leader != null)
			{
				HeroLobby.Collider_Leader.gameObject.SetActive(false);
			}
			
			if(HeroLobby.Collider_Suppoter1 != null)
			{
				HeroLobby.Collider_Suppoter1.gameObject.SetActive(false);
			}
			
			if(HeroLobby.Collider_Suppoter2 != null)
			{
				HeroLobby.Collider_Suppoter2.gameObject.SetActive(false);
			}
			
			if(HeroLobby.Collider_ArrowLeader != null)
			{	
				HeroLobby.Collider_ArrowLeader.gameObject.SetActive(false);	
			}
			
			if(HeroLobby.Collider_ArrowSuppoter1 != null)
			{	
				HeroLobby.Collider_ArrowSuppoter1.gameObject.SetActive(false);	
			}
			
			if(HeroLobby.Collider_ArrowSuppoter2 != null)
			{	
				HeroLobby.Collider_ArrowSuppoter2.gameObject.SetActive(false);	
			}
			
			if(HeroLobby.Collider_RecoverStamina_1 != null)
				HeroLobby.Collider_RecoverStamina_1.enabled = false;
			if(HeroLobby.Collider_RecoverStamina_2 != null)
				HeroLobby.Collider_RecoverStamina_2.enabled = false;
			if(HeroLobby.Collider_RecoverStamina_3 != null)
				HeroLobby.Collider_RecoverStamina_3.enabled = false;
		}
	}
	
	//---------------------------------------------------
	public bool IsBattleNoticeCheckOk()
	{
		// Notices are reset and rebuilt on each call; every failed condition adds its own notice,
		// so several can show at once, and none are checked during a tutorial.
		checkBattleNotice = false;
		battleNoticeView.ResetAllNotice();
		
		if(!GlobalData.Instance.IsTutorialPlaying)
		{
			// Thresholds: fewer than 1 free hero place or fewer than 6 free item places raises a
			// notice.
			if(UserDataManager.Instance.GetRemainHero() < 1)
			{
				battleNoticeView.NoticeRemainHero();
				checkBattleNotice = true;
			}
			
			if(UserDataManager.Instance.GetRemainItem() < 6)
			{
				battleNoticeView.NoticeRemainItem();
				checkBattleNotice = true;
			}
			
			if(UserDataManager.Instance.GetMySoldierCount() == 0)
			{
				battleNoticeView.NoticeBarrackOn();
				checkBattleNotice = true;
			}
			
			if(UserDataManager.Instance.CheckTiredTeamHero() == true)
			{
				battleNoticeView.NoticeTiredHero();
				checkBattleNotice = true;
			}
			
			//수행병력이 설정되지 않았을 경우
			if (TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_1_LOCKOFF_LEVEL) == true &&
				UserDataManager.Instance.IsSpecialTeamSoldierCountHave() == false )
			{
				// The special team notice applies only once that content is open and no special
				// team soldiers are set.
				battleNoticeView.NoticeSpecialTeamOn();
				checkBattleNotice = true;
			}
		}
		
		if(checkBattleNotice == true)
		{
			battleNoticeView.OnUI();
			// Returns false when any notice is raised, true otherwise; unlike CheckBattleNotice it
			// never changes view.
			return false;
		}
		else
		{
			battleNoticeView.OffUI();
			return true;			
		}
	}
	
	//---------------------------------------------------
	public void CheckBattleNotice()
	{
		// Runs the same checks as IsBattleNoticeCheckOk, but passing them switches to the Search
		// view.
		checkBattleNotice = false;
		battleNoticeView.ResetAllNotice();
		
		if(!GlobalData.Instance.IsTutorialPlaying)
		{
			if(UserDataManager.Instance.GetRemainHero() < 1)
			{
				battleNoticeView.NoticeRemainHero();
				checkBattleNotice = true;
			}
			
			if(UserDataManager.Instance.GetRemainItem() < 6)
			{
				battleNoticeView.NoticeRemainItem();
				checkBattleNotice = true;
			}
			
			if(UserDataManager.Instance.GetMySoldierCount() == 0)
			{
				battleNoticeView.NoticeBarrackOn();
				checkBattleNotice = true;
			}
			
			if(UserDataManager.Instance.CheckTiredTeamHero() == true)
			{
				battleNoticeView.NoticeTiredHero();
				checkBattleNotice = true;
			}
			
			// 수행병력이 설정되지 않았을 경우 (수행병력 콘텐츠가 열린 경우에만)
			if (TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_1_LOCKOFF_LEVEL) == true)
			{
				if (UserDataManager.Instance.IsSpecialTeamSoldierCountHave() == false )
				{
					battleNoticeView.NoticeSpecialTeamOn();
					checkBattleNotice = true;
				}
			}
		}
		
		if(checkBattleNotice == true)
		{
			battleNoticeView.OnUI();
		}
		else
		{
			Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Search, false);
			battleNoticeView.OffUI();
			
			// Back from Search returns to town through BackToTown.
			BackButtonManager.Instance.AddBackMessage(gameObject, "BackToTown");
		}
	}
	
	// 타운 화면으로 이동해주는 함수. 백버튼으로 이동할 때만 사용하자
	public void BackToTown()
	{
		Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
	}
	
	//=============================================================================
	public bool IsBattleNoticeWindowOn()
	{
		// Reports the result of the last battle notice check, not a fresh one.
		if(checkBattleNotice == true)
			return true;
		else
			return false;
		
	}
	
	//---------------------------------------------------
	public void OnSearchMenu()
	{
		if(TownMainView != null)
		{
			TownMainView._SearchViewController.SetOffEnterWorldMap();
		}
		
		// Runs the notice check after the world-map entry is turned off on the search controller.
		CheckBattleNotice();
	}
	
	//---------------------------------------------------
	public bool CheckRemainSpace()
	{
		// Hero space is tested before item space, and only the first failure fills the labels.
		// Example: 0 hero places and 3 item places shows the hero messages only.
		if(UserDataManager.Instance.GetRemainHero() < 1)
		{
			
			Label_NoticeTitle.text = TableManager.GetETCString (350001085); //공석부족
			Label_NoticeMsg.text = TableManager.GetETCString (350000160);		//자리 없
			return false;
		}
		
		if(UserDataManager.Instance.GetRemainItem() < 6)
		{
			Label_NoticeTitle.text = TableManager.GetETCString (350001086);//자리부족
			Label_NoticeMsg.text = TableManager.GetETCString (350000159);	//자리 없

			return false;
		}
			
		return true;
	}
	
	//---------------------------------------------------
	public  void OnNoticeWindow()
	{
		if(Obj_RemainResourceNotice != null)
		{
			Obj_RemainResourceNotice.SetActive(true);
		}
	}
	//---------------------------------------------------
	public void OffNoticeWindow()
	{
		if(Obj_RemainResourceNotice != null)
		{
			Obj_RemainResourceNotice.SetActive(false);
		}
	}
	
	//---------------------------------------------------
	public void AllUIClose()
	{
		// Closes the overlays, the level-up window's simple path and the input block, then turns
		// UI cameras off and ends on the TownMenu view.
		OffEmptyTeam();
		OffWarnningMessageBox();
		OffWaitingWindow();
		OffErrorMessageBox();
		CloseNoticeWindow();
		CloseLevelUpRewardWindow_Simple();
		
		OffInputBlock();
		
		OffNoticeWindow();
		
		if(_MenuHelpView != null)
		{
			_MenuHelpView.OffMenuHelp();
		}
		
		TownMainView.NotViewUIOff();
		
		TownMainView.AllUICameraOff(TownMainViewController.ViewType.TownMenu);
		
		TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
	}
}
