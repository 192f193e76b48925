/*
 * Runs the town screen's status UI, recovery from network loss, and a set of display helpers.
 * OnDefenceBattleStateChange, InitDefenceBattleState and ShowDefenceBattleState share mBattleState
 * and isOpenDefenceBackground, so the label shown depends on the state that was last stored. On a
 * disconnect, OnDisconnected closes menus, overlays and building state and shows the network
 * error. After a quick login, OnFinishedQuickLogin reloads entities from global data, clears
 * pending request flags, and either restores the battle board or resets battle data. The failure
 * handlers show a retry error instead. Other members refresh the user level, experience and leader
 * hero on both TownMenuView and TownMainView, and turn seconds or integers into display text.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net.Sockets;
using System.Collections.Generic;

public partial class TownMaster : MonoBehaviour {

	/// <summary>
	/// Every handled state sets the search button to the battle sprite and opens the defence
	/// background. Any other state only updates mBattleState. Only WaitArrange rewires the button's
	/// function name; Arrange and Playing keep whatever name was set before.
	/// </summary>
	public void OnDefenceBattleStateChange(eBattleState eState)
	{
		// Stored so that ShowDefenceBattleState can later choose which state label to show.
		mBattleState = eState;
		if(eState == eBattleState.eState_WaitArrange)
		{
			ImageBtn_SearchBtn.normalSprite = "MainBattle02";
			ImageBtn_SearchBtn.hoverSprite = "MainBattle02";
			ImageBtn_SearchBtn.pressedSprite = "MainBattle02";
			Spr_SearchBtn.spriteName = "MainBattle02";
			
			// The button message sends this function name to the target that
			// InitDefenceBattleState set (this game object), so the click now goes to a handler of
			// this name rather than OnSearchMenu.
			BtnMessage_SearchBtn.functionName = "eState_WaitArrange";
		
			// While this flag is true, ShowDefenceBattleState shows a state label and leaves the
			// background sprite enabled.
			isOpenDefenceBackground = true;
			Spr_DefenceBattleBackground.enabled = true;
			TweenScale_DefenceBattleBackground.Play(true);
			Spr_Halo.enabled = true;			
			if(Obj_DefenceBattleEffect != null)
			{
				IsBattleEnterNoticeClose = false; //3,4 단계로 넘어갈때 꺼졌다 안들어오게 리셋시킴브
				Obj_DefenceBattleEffect.SetActive(false);
			}
		}
		else if(eState == eBattleState.eState_Arrange)
		{
			ImageBtn_SearchBtn.normalSprite = "MainBattle02";
			ImageBtn_SearchBtn.hoverSprite = "MainBattle02";
			ImageBtn_SearchBtn.pressedSprite = "MainBattle02";
			Spr_SearchBtn.spriteName = "MainBattle02";
			
			isOpenDefenceBackground = true;
			Spr_DefenceBattleBackground.enabled = true;
			TweenScale_DefenceBattleBackground.Play(true);
			Spr_Halo.enabled = true;
			if(Obj_DefenceBattleEffect != null)
			{
				Obj_DefenceBattleEffect.SetActive(true);
			}
			// In Arrange and Playing the enter notice reappears only if CloseBatttleEnterNotice
			// has not set IsBattleEnterNoticeClose since the last WaitArrange reset.
			if(Obj_DefenceBattleEnterNotice != null && IsBattleEnterNoticeClose == false)
			{
				Obj_DefenceBattleEnterNotice.SetActive(true);
			}
		}
		else if(eState == eBattleState.eStare_Playing)
		{
			ImageBtn_SearchBtn.normalSprite = "MainBattle02";
			ImageBtn_SearchBtn.hoverSprite = "MainBattle02";
			ImageBtn_SearchBtn.pressedSprite = "MainBattle02";
			Spr_SearchBtn.spriteName = "MainBattle02";
	
			isOpenDefenceBackground = true;
			Spr_DefenceBattleBackground.enabled = true;
			TweenScale_DefenceBattleBackground.Play(true);
			Spr_Halo.enabled = true;
			if(Obj_DefenceBattleEffect != null)
			{
				Obj_DefenceBattleEffect.SetActive(true);
			}
			if(IsBattleEnterNoticeClose == false)
			{
				Obj_DefenceBattleEnterNotice.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Restores the idle look: the default sprite, clicks routed back to OnSearchMenu on this
	/// object, the background tween played backwards, and labels and effect hidden. The background
	/// sprite stays enabled until ShowDefenceBattleState sees the flag is false.
	/// </summary>
	public void InitDefenceBattleState()
	{	
		ImageBtn_SearchBtn.normalSprite = "MainBattle00";
		ImageBtn_SearchBtn.hoverSprite = "MainBattle00";
		ImageBtn_SearchBtn.pressedSprite = "MainBattle00";
		Spr_SearchBtn.spriteName = "MainBattle00";
			
		BtnMessage_SearchBtn.target = gameObject;
		BtnMessage_SearchBtn.functionName = "OnSearchMenu";
	
		isOpenDefenceBackground = false;
		// Play(false) runs the scale tween in reverse, shrinking the background it grew in
		// OnDefenceBattleStateChange.
		TweenScale_DefenceBattleBackground.Play(false);
		Spr_Halo.enabled = false;
		
		
		//글씨들 비활성화
		for(int i = 0;i < Obj_StateLabel.Length; ++i)
		{
			Obj_StateLabel[i].SetActive(false);
		}
		
		if(Obj_DefenceBattleEffect != null)
		{
			Obj_DefenceBattleEffect.SetActive(false);
		}
	}
	
	public void CloseBatttleEnterNotice()
	{
		// This flag stops OnDefenceBattleStateChange from reopening the notice in later Arrange or
		// Playing updates until a WaitArrange state clears it.
		IsBattleEnterNoticeClose = true;
		
		if(Obj_DefenceBattleEnterNotice != null)
		{
			Obj_DefenceBattleEnterNotice.SetActive(false);
		}
	}
	
	
	//각 배틀상태에 따른 글씨를 보여줌
	public void ShowDefenceBattleState()
	{			
		//글씨들 비활성화
		for(int i = 0;i < Obj_StateLabel.Length; ++i)
		{
			Obj_StateLabel[i].SetActive(false);
		}
	
		// Obj_StateLabel must hold at least three entries: index 0 for WaitArrange, 1 for Arrange
		// and 2 for Playing. A stored state outside these three leaves every label hidden.
		if(isOpenDefenceBackground)
		{
			if(mBattleState == eBattleState.eState_WaitArrange)
			{	
				Obj_StateLabel[0].SetActive(true);
			}
			else if(mBattleState == eBattleState.eState_Arrange)
			{
				Obj_StateLabel[1].SetActive(true);
			}
			else if(mBattleState == eBattleState.eStare_Playing)
			{
				Obj_StateLabel[2].SetActive(true);		
			}
		}
		else
		{
			// The sprite is turned off here once the background is closed, after
			// InitDefenceBattleState has already reversed its tween.
			Spr_DefenceBattleBackground.enabled = false;
		}
	}
	

	//서버에서 시간이 날아왔을 때 체크
	public void CheckBoobooShopAvailableFirst()
	{
		// Only the CLOSE_SHOP value counts as closed; any other open flag shows the remaining time
		// view.
		if( UserDataManager.Instance.m_byOpenEventShop == (int)OPEN_EVENTSHOP.CLOSE_SHOP )
		{
			//이벤트샵 비활성화시 이벤트샵가능시간 UI비활성화
			ObjectManager.Instance._BoobooShopRemainTimeView.DisableBoobooShopRemainTime();
		}
		else
		{
			//이벤트샵 활성화시 이벤트샵가능시간 UI활성화
			ObjectManager.Instance._BoobooShopRemainTimeView.ShowBoobooShopRemainTime();		
		}
	}
	
	//두번째 이후 체크
	public void CheckBoobooShopAvailable()
	{
		// Unlike the first check, this also handles the click guide, and when the shop is open it
		// leaves the shop view and writes the close time message.
		if( UserDataManager.Instance.m_byOpenEventShop == (int)OPEN_EVENTSHOP.CLOSE_SHOP )
		{
			//이벤트샵 비활성화
			//이벤트샵가능시간 UI비활성화
			ObjectManager.Instance._BoobooShopRemainTimeView.DisableBoobooShopRemainTime();
			
			// The click guide is hidden only outside the tutorial, when isAllowBoobooNotice is set
			// and the town is not in remodeling mode.
			if(GlobalData.Instance.IsTutorialPlaying == false && isAllowBoobooNotice == true && Mode !=  TOWN_MODE.REMODELING)
				TownMainView.Obj_BoobooClickGuide.SetActive(false);
		}
		else
		{
			//이벤트샵 활성화
			ObjectManager.Instance._BoobooShopRemainTimeView.ShowBoobooShopRemainTime();		
			
			if(GlobalData.Instance.IsTutorialPlaying == false)
			{
				// If the user is looking at the shop view when this runs, menu help is turned off
				// and the view returns to TownMenu.
				if(TownMainView.NowViewType == TownMainViewController.ViewType.BoobooShop)
				{
					_MenuHelpView.OffMenuHelp();
					TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu,false);
				}
			
				if(Mode !=  TOWN_MODE.REMODELING) 
				{
					TownMainView.Obj_BoobooClickGuide.SetActive(false);
					
					string strMessageText = TableManager.GetETCString((int)(ETC_STRING_TYPE.RETURN_BOOBOO_SHOP_OPEN_TIME)) ;
					
					// The %1 placeholder becomes MyBoobooCloseTime formatted by SecondToViewTime.
					// For example, 3725 seconds gives "1" plus the hour string plus "2" plus the
					// minute string.
					strMessageText = strMessageText.Replace("%1", Instance.SecondToViewTime(UserDataManager.Instance.MyBoobooCloseTime));

					Label_BoobooClose.text = strMessageText;
				}
			}
		}
	}
		
	//부부 for문 닫기 버튼 누르면 닫는다.
	public void CloseAllBoobooGuide()
	{
		//핼프 닫기
		if(Obj_BoobooGuideClose != null)
			Obj_BoobooGuideClose.SetActive(false);
		
		if(Obj_BoobooGuideOpen != null)
			Obj_BoobooGuideOpen.SetActive(false);
		
		if(Obj_BoobooGuideOpenGotoRight != null)
			Obj_BoobooGuideOpenGotoRight.SetActive(false);			
	}
	
	
	//부부 클릭 핼프에서 부부에게 가기 버튼을 누를 경우 테이블에 설정된 부부알림 요청.
	public void GoToBoobooShop()
	{
	   // Forwards to the game play view controller, which sends the request.
	   TownMainView._GamePlayViewController.ReqBoobooMessage();
	}	
	
  	/// <summary>
  	/// Coroutine that waits half a second before opening the attendance view.
  	/// CallEventViewWhenClose is set before the view change, and IsAttendanceOpen is cleared
  	/// afterwards, before the quest check.
  	/// </summary>
  	private IEnumerator OpenAttendanceView()
	{
		//기존 출석체크 로직.
		yield return new WaitForSeconds(0.5f);
		AttendanceViewController.CallEventViewWhenClose = true;
		TownMainView.ChangeView(TownMainViewController.ViewType.BT_Attendance, false);
		GlobalData.Instance.IsAttendanceOpen = false;
		QuestManager.Instance.CheckNewQuests();
	}
		
	
	/// <summary>
	/// Unity calls this when the component is destroyed. The quest completion callback is cleared
	/// only while GlobalData.mInstance exists, and the static Instance is then nulled so that later
	/// callers see no town master.
	/// </summary>
	void OnDestroy()
	{
		if (GlobalData.mInstance != null)
		{
			QuestManager.Instance.onCompleteQuest = null;
		}
		
		Instance = null;
	}
	
	//클라에서 가지고 있을 유저 정보 초기 설정.
	protected void SettingDefautUserData()
	{
		// Seeds the default resident count from StartResident in the table's default user info.
		UserDataManager.Instance.DefaultResidentCount = TableManager.GetUserDafaultInfo().StartResident;
	}	
	
	//네트워크 서버 끊겼을 때 체크
	public void OnDisconnected()
	{		
		// Marked first, so any code the teardown below triggers already sees the server as
		// disconnected.
		GlobalData.Instance.IsConnectedServer = false;
		
		// Most singletons below are null-checked before use. The two processing views,
		// NFreeSDKManager and ClearBuildingMaster are called unconditionally.
		if (SceneChangeMaster.Instance != null)
			SceneChangeMaster.Instance.InitTownScene();
		
        if (BackButtonManager.Instance != null)
			BackButtonManager.Instance.ClearBackMessage();
		
		if (SearchViewController.Instance != null)
			SearchViewController.Instance.UIOff();
				
        // 이미 각종 이팩트 및 켜져있는 모든 옵젝들을 끔.
		CommonProcessingView.Instance.ShowProcessingView(false);
		CommonProcessingViewWithBG.Instance.ShowProcessingView(false);

		NFreeSDKManager.Instance.ClearGameCenterMethod();

		if (TownMainView != null)
		{
			if (TownMainView._GamePlayViewController != null)
				TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true, false, false);
			
			TownMainView.InvokeCloseBuildUpgradeWindow();
			TownMainView.CloseUseCashWindow();
		}
		
		if (PackagePopupView.Instance != null)
			PackagePopupView.Instance.DoForceClose();
		
		// Clears the building master before the request flags below are reset, so that no building
		// action is left half-done across the reconnect.
		ClearBuildingMaster();
		
		if (CashShopViewController.Instance != null)
			CashShopViewController.Instance.IsNetworkReq = false;
		
		if (HeroManageLevelUpView.Instance != null)
			HeroManageLevelUpView.Instance.IsPressInputBtn = false;
		
		if (TownMainView != null)
			TownMainView.InvokeBuildBarCancelButton(null);
		
		
		// With the rebuild UI present, a Total rebuild ends rebuild mode. Any other rebuild type
		// returns to TownMenu during the tutorial, or calls ChangeToTownView2(true) outside it.
		if (RebuildUIViewController.Instance != null)
		{
			if (RebuildUIViewController.Instance.m_eRebuildType == RebuildUIViewController.RebuildType.Total)
			{
				if (TownMainView != null)
					TownMainView.ReBuildModeEnd(null);
			}
			else
			{
				if (GlobalData.Instance.IsTutorialPlaying)
				{
					if (TownMainView != null)
						TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
				}
				else
				{
					ChangeToTownView2(true);
				}
			}
		}
		
		if (TownMainView != null)
			TownMainView.ShowNetErrorMessage(true);
		
		if (DefenceBattleBoard.Instance != null)
		{
			DefenceBattleBoard.Instance.Show(false);
			DefenceBattleBoard.Instance.OnClickBtnFolding(null);
			DefenceBattleBoard.Instance.HideBattleResult();
		}
		
		// The paused tutorial is resumed by OnFinishedQuickLogin or OnCompleteReconnect.
		if (GlobalData.Instance.IsTutorialPlaying)
		{
			if (MainTutorial.Instance != null)
				MainTutorial.Instance.PauseTutorial();
		}
		
		if (GlobalData.Instance.IsFriendTownScene)
		{
			if (TerrainManager.Instance != null)
				TerrainManager.Instance.OnPlayTerrainClose(true, false);
		}

		if (TalkBoxManager.Instance != null)
			TalkBoxManager.Instance.SetEnable(false);
	}
	
	//서버에서 리컨넥트 처리됨 맵데이터, 마을 데이터 재요청 해줌.
	public void OnFinishedQuickLogin(bool bExistBattleField)
	{
		// 맵데이터 재요청
		EntityMaster.Instance.ClearEntity();
		
		_BuildController.LoadingBuildingFromGlobalData();
		_BuildController.LoadingNPCFromGlobalData(false);
		
		TownMainView.ShowNetErrorMessage(false);		
		
		// Request flags left set from before the disconnect are reset here so that new build,
		// upgrade and level-up requests are not blocked.
		IsServerRequest = false;
		
		TownMainView.IsServerRequestBuild = false;
		TownMainView.IsServerRequestUpgrade = false;
		
		if (HeroManageLevelUpView.Instance != null)
			HeroManageLevelUpView.Instance.IsServerRequest = false;
		
		TownMainView.CloseUseCashWindow();
		
		ClearBuildingMaster();
		
		ObjectManager.Instance.SetServerWarnning(false);
		
		if (GlobalData.Instance.IsTutorialPlaying)
			MainTutorial.Instance.ResumeTutorial();
		
		TalkBoxManager.Instance.SetEnable(true);
		
		// With a live battlefield, the board is set up for reconnect, shown and its state loaded.
		// Without one, battle data is initialized and released, PvP is marked ended and
		// IsAfterBattle is set, then the board is reset and hidden.
		if (bExistBattleField)
		{
			DefenceBattleBoard.Instance.SettingForReconnect();
			DefenceBattleBoard.Instance.Show(true);
			DefenceBattleBoard.Instance.LoadBattleState();
		}
		else
		{
			NetBattleData.Instance.Initialize();
			NetBattleData.Instance.Release();
			NetBattleData.Instance.IsPvPEnded = true;
			GlobalData.Instance.IsAfterBattle = true;

			if (DefenceBattleBoard.Instance != null)
			{
				DefenceBattleBoard.Instance.Initialize(true);
				DefenceBattleBoard.Instance.Show( false );
			}
		}
		

		// A friend town replays the terrain close. The player's own town requests the resource
		// building list for its DB key, but only when MyBuildingList is non-null.
		if (GlobalData.Instance.IsFriendTownScene)
		{
			TerrainManager.Instance.OnPlayTerrainClose(true, false);
		}
		else
		{
			if (UserDataManager.Instance.MyBuildingList != null)
				ReqResourceBuildingList(UserDataManager.Instance.GetUserDBKey());
		}
		
		// The start tutorial is tried only when there is no battlefield, no friend town, no
		// tutorial running and tutorial steps remain. If DoTutorial returns false,
		// IsTutorialPlaying is cleared.
		if (bExistBattleField == false && GlobalData.Instance.IsFriendTownScene == false
			&& GlobalData.Instance.IsTutorialPlaying == false && GlobalData.Instance.IsRemainTutorial())
		{
			if (MainTutorial.Instance.DoTutorial((int)TUTORIAL_TYPE.START_TUTORIAL, false, true) == false)
				GlobalData.Instance.IsTutorialPlaying = false;
		}
		else
		{			
			if (TownMainView != null)
				TownMainView.MakeShilia();
			
			// In this branch a tutorial that is already playing, with no battlefield, is
			// force-resumed after MakeShilia.
			if (bExistBattleField == false && GlobalData.Instance.IsTutorialPlaying)
				MainTutorial.Instance.DoForceResumeTutorial();
		}
	}
	
	
	//컨넥트 실패 튜토 스킵 및 에러 메시지 띄움
	public void OnFailureQuickLogin(QuickLogin.FailType eType, short wErrorCode, string szProtocolType)
	{
		// Clears the building master and the button enable lists, turns off
		// mUseInternetAccessable, hides the network error and raises the server warning before the
		// retry message appears. OnErrorMessageBox shows nothing outside the town and friend town
		// scenes.
		ClearBuildingMaster();
        UIButtonMessage.ListEnableBtn = null;
        UIButtonMessage.ListEnableButtons.Clear();
		AsyncSocket.Instance.mUseInternetAccessable = false;

		TownMainView.ShowNetErrorMessage(false);
		
		ObjectManager.Instance.SetServerWarnning(true);
		
		OnErrorMessageBox(TableManager.GetETCString((int)(ETC_STRING_TYPE.ERROR_CONNECT_RETRY)));
	}
	
	//서버에 유저정보 등록
	void ReqServerReconnect()
	{
		// Nothing is sent when a login was already sent and the socket is still connected.
		// Otherwise a guest login goes out with the player ID and two empty strings, and the
		// network error stays shown until a completion handler hides it.
		if (AsyncSocket.Instance.bSentLogin && AsyncSocket.Instance.IsConnected())
			return;
		
		// 유저 정보 등록
		ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, string.Empty);
		
		TownMainView.ShowNetErrorMessage(true);
	}
	
	
	void OnCompleteReconnect()
	{
		// Removes the NetReconnector component from this object, if one is attached, once the
		// reconnect succeeds.
		NetReconnector reconnector = GetComponent<NetReconnector>();
		if (reconnector != null)
			UnityEngine.Object.Destroy(reconnector);
		
		TownMainView.ShowNetErrorMessage(false);
		
		ObjectManager.Instance.SetServerWarnning(false);
	
		if (GlobalData.Instance.IsTutorialPlaying)   
			MainTutorial.Instance.ResumeTutorial();
		
		// ResidentShilia.IsProcessing is reset along with the other reconnect state.
		ResidentShilia.IsProcessing = false;
		
		TalkBoxManager.Instance.SetEnable(true);
	}
	
	//컨넥트 실패 튜토 스킵 및 에러 메시지 띄움
	void OnFailedReconnect()
	{
		// Same steps as OnFailureQuickLogin, except that the building master is not cleared.
		UIButtonMessage.ListEnableBtn = null;
        UIButtonMessage.ListEnableButtons.Clear();
		AsyncSocket.Instance.mUseInternetAccessable = false;
		
		TownMainView.ShowNetErrorMessage(false);
		
		ObjectManager.Instance.SetServerWarnning(true);
		
		OnErrorMessageBox(TableManager.GetETCString((int)(ETC_STRING_TYPE.ERROR_CONNECT_RETRY)));
	}
	
	//재화 리플래쉬
	public void ReflashGoldAndManaStone()
	{
		// Differs from ReflashUserDataView only in the final call on each view, which here is
		// UserDataSettingGoldAndManaStone.
		TownMenuView.UserName.text = UserDataManager.Instance.GetMyNick();
		TownMainView.UserName.text = UserDataManager.Instance.GetMyNick();
		
		LeaderHeroSetting();
		short 
		   UserLevel = (short)UserDataManager.Instance.GetLevel();
		   short 
		   UserLevel_Next = (short)((short)UserLevel + (short)1);
		   
		TownMenuView.UserLevel.text = UserLevel.ToString();	
		TownMainView.UserLevel.text = UserLevel.ToString();	
		// Level 0 returns after writing the level text, so the slider, experience text and
		// currency display keep their previous values.
		if(UserLevel == 0)
		{
			
			return;
		}
		
		int 
		   UserExp = UserDataManager.Instance.GetExp();
		// A missing table row for the next level means maximum level: a full slider and 100%.
		if(TableManager.GetUserLevel(UserLevel_Next) == null)
		{
			TownMenuView.UserLevelSlider.sliderValue = 1; 
			TownMainView.UserLevelSlider.sliderValue = 1; 
			
		    TownMenuView.UserExp.text = "100%";	
		    TownMainView.UserExp.text = "100%";	
	
		}else{
			int 
		    limitposin_cur = TableManager.GetUserLevel(UserLevel).LowerLimit;
			int 
		    limitposin_next= TableManager.GetUserLevel(UserLevel_Next).LowerLimit;
			
			int 
		    LimitPosinGap = limitposin_next - limitposin_cur;
			int 
		    Clear = UserExp - limitposin_cur;
			float 
		    CurPercent = 0;	
			if(LimitPosinGap > 0)
			{
				// The percent is floored and capped at 99, so it shows 100 only at maximum level.
				// With lower limits of 1000 and 1500 and 1200 experience: gap 500, clear 200, 40%
				// and a slider of 0.4. At 1500 experience it shows 99% while the slider is 1.0.
				CurPercent = Mathf.Floor((float)Clear / (float)LimitPosinGap*100);	
				if(CurPercent >= 100)
				{
					CurPercent = 99;
					
				}
				TownMenuView.UserLevelSlider.sliderValue = (float)Clear / (float)LimitPosinGap;   
		   	    TownMainView.UserLevelSlider.sliderValue = (float)Clear / (float)LimitPosinGap;   			
			}
			else
			{
				// When the gap is zero or negative, the division is skipped and both the percent
				// and the slider show 0.
				CurPercent = 0;	
				TownMenuView.UserLevelSlider.sliderValue = 0;   
		   	    TownMainView.UserLevelSlider.sliderValue = 0;  					 				
			}

		   TownMenuView.UserExp.text = CurPercent.ToString() + "%";	
		   TownMainView.UserExp.text = CurPercent.ToString() + "%";	 			
		}
		
		TownMenuView.UserDataSettingGoldAndManaStone();	
		TownMainView.UserDataSettingGoldAndManaStone();			
	}
	
	/// <summary>
	/// Looks up the hero resource for the leader hero index and applies its sprite name and atlas
	/// to each view's leader sprite that exists. Each view is passed by ref.
	/// </summary>
	public void LeaderHeroSetting()
	{
		if(TownMenuView.Spr_UserLeaderHero != null)
		{
			SetSpriteImage(ref TownMenuView.Spr_UserLeaderHero, TableManager.GetHeroResource(UserDataManager.Instance.GetLeaderHeroIndex()).SpriteName1, TableManager.GetHeroResource(UserDataManager.Instance.GetLeaderHeroIndex()).AtlasName);
		}
		if(TownMainView.Spr_UserLeaderHero != null)
		{
			SetSpriteImage(ref TownMainView.Spr_UserLeaderHero, TableManager.GetHeroResource(UserDataManager.Instance.GetLeaderHeroIndex()).SpriteName1, TableManager.GetHeroResource(UserDataManager.Instance.GetLeaderHeroIndex()).AtlasName);
		}
	}
	
	//유저데이터 리플래쉬
	public void ReflashUserDataView()
	{ 
		TownMenuView.UserName.text = UserDataManager.Instance.GetMyNick();
		TownMainView.UserName.text = UserDataManager.Instance.GetMyNick();
		
		LeaderHeroSetting();
		short 
		   UserLevel = (short)UserDataManager.Instance.GetLevel();
		   short 
		   UserLevel_Next = (short)((short)UserLevel + (short)1);
		   
		TownMenuView.UserLevel.text = UserLevel.ToString();	
		TownMainView.UserLevel.text = UserLevel.ToString();	
		// Same level-0 early return, maximum-level handling and percent rules as
		// ReflashGoldAndManaStone. Only the final call to UserDataSetting differs.
		if(UserLevel == 0)
		{
			
			return;
		}
		
		int 
		   UserExp = UserDataManager.Instance.GetExp();
		if(TableManager.GetUserLevel(UserLevel_Next) == null)
		{
			TownMenuView.UserLevelSlider.sliderValue = 1; 
			TownMainView.UserLevelSlider.sliderValue = 1; 
			
		    TownMenuView.UserExp.text = "100%";	
		    TownMainView.UserExp.text = "100%";	
	
		}else{
			int 
		    limitposin_cur = TableManager.GetUserLevel(UserLevel).LowerLimit;
			int 
		    limitposin_next= TableManager.GetUserLevel(UserLevel_Next).LowerLimit;
			
			int 
		    LimitPosinGap = limitposin_next - limitposin_cur;
			int 
		    Clear = UserExp - limitposin_cur;
			float 
		    CurPercent = 0;	
			if(LimitPosinGap > 0)
			{
				CurPercent = Mathf.Floor((float)Clear / (float)LimitPosinGap*100);	
				if(CurPercent >= 100)
				{
					CurPercent = 99;
					
				}
				TownMenuView.UserLevelSlider.sliderValue = (float)Clear / (float)LimitPosinGap;   
		   	    TownMainView.UserLevelSlider.sliderValue = (float)Clear / (float)LimitPosinGap;   			
			}
			else
			{
				CurPercent = 0;	
				TownMenuView.UserLevelSlider.sliderValue = 0;   
		   	    TownMainView.UserLevelSlider.sliderValue = 0;  					 				
			}

		   TownMenuView.UserExp.text = CurPercent.ToString() + "%";	
		   TownMainView.UserExp.text = CurPercent.ToString() + "%";	 			
		}
		
		TownMenuView.UserDataSetting();	
		TownMainView.UserDataSetting();			
	}
	
	
	//숫자 콤마 찍기
	public string NumberFormatConverter(int number)
	{		
		// "#,###" with a value of 0 formats to an empty string, so zero gets its own branch. The
		// grouping separator comes from the current culture, so 1234567 gives "1,234,567" under a
		// comma culture.
		if(number > 0)
		{
		    return string.Format("{0:#,###}", number);
		}else if(number == 0){
			return "0";
		}
		
		// Negative numbers are formatted from their absolute value with a minus sign in front. For
		// example, -4500 gives "-4,500".
		return "-" + string.Format("{0:#,###}", Mathf.Abs(number));
	}
	
	//스테미너 남은 시간 보여주기위한 함수
	public string SecondToViewTimePerStamina(int RemainTotalTime,int RecoveryTime)
	{
		string 
		   szTimeView = string.Empty;
		// Only the time left in the current recovery interval is shown. For example, 1000
		// remaining with a recovery of 300 leaves 100, shown as "1" minute and "40" seconds. A
		// RecoveryTime of 0 throws DivideByZeroException.
		int
		   Aleady  = RemainTotalTime%RecoveryTime;
		 szTimeView = SecondToViewTime(Aleady);
		
		return szTimeView;
	}
	
	//초를 시간단위로 전환해주는 함수
	public string SecondToViewTime(float Second)
	{
		string 
		   szTimeView = string.Empty;
		// The float is truncated to whole seconds. PadLeft(1) never adds characters, so the
		// numbers are not zero-padded.
		int 
		   remainSecond = (int)Second;
		// Shows the two largest units only. For example, 90061 seconds gives 1 day and 1 hour, and
		// the minute and second are dropped.
		if(remainSecond/(24*60*60) >= 1)
		{
			szTimeView = (remainSecond/(24*60*60)).ToString().PadLeft(1)+
				szDayString+
				(remainSecond%(24*60*60)/(60*60)).ToString().PadLeft(1)+
					szHourString;
			
			return szTimeView;
		}
		
				
		if(remainSecond/(60*60) >= 1)
		{
			
			szTimeView = (remainSecond/(60*60)).ToString().PadLeft(1)+
				szHourString+
				(remainSecond%(60*60)/60).ToString().PadLeft(1)+
					szMinuteString;
			
			return szTimeView;
		}
		
		// Below one hour, minutes and seconds are shown. For example, 65 gives "1" minute and "5"
		// seconds.
		szTimeView = 
			(remainSecond%(60*60)/60).ToString().PadLeft(1)+
			szMinuteString+
			(remainSecond%(60*60)%60).ToString().PadLeft(1)+
			szSecondString;
		
		return szTimeView;
		
	}
	
	//초를 시간단위로 전환해주는 함수(Simple한 버전)
	public string SecondToViewTimeSimple(float Second)
	{
		string 
		   szTimeView = string.Empty;
		int 
		   remainSecond = (int)Second;
		// Shows only the single largest unit. For example, 7260 gives 2 hours, 150 gives 2 minutes
		// and 59 gives 59 seconds.
		if(remainSecond/(24*60*60) >= 1)
		{
			szTimeView = (remainSecond/(24*60*60)).ToString().PadLeft(1)+
				szDayString;
			
			return szTimeView;
		}
		
				
		if(remainSecond/(60*60) >= 1)
		{
			
			szTimeView = (remainSecond%(24*60*60)/(60*60)).ToString().PadLeft(1)+
				szHourString;
			
			return szTimeView;
		}
		
		if(remainSecond/60 >= 1)
		{
			
			szTimeView = 
				(remainSecond%(60*60)/60).ToString().PadLeft(1)+
					szMinuteString;
			
			return szTimeView;
		}
		
		szTimeView = 
			(remainSecond%(60*60)%60).ToString().PadLeft(1)+
				szSecondString;
		
		return szTimeView;
		
	}
	
	//초를 시간단위로 전환해주는 함수
	public string SecondToViewTimeNormalFont(float Second)
	{
		string 
		   szTimeView = string.Empty;
		int 
		   remainSecond = (int)Second;
		// Same split as SecondToViewTime, but each unit word is looked up in the ETC string table
		// on every call instead of being read from the cached unit fields.
		if(remainSecond/(24*60*60) >= 1)
		{
			szTimeView = (remainSecond/(24*60*60)).ToString().PadLeft(1)+
				TableManager.GetETCString((int)ETC_STRING_TYPE.TIME_DAY)+
				(remainSecond%(24*60*60)/(60*60)).ToString().PadLeft(1)+
					TableManager.GetETCString((int)ETC_STRING_TYPE.TIME_HOUR);
			
			return szTimeView;
		}
		
				
		if(remainSecond/(60*60) >= 1)
		{
			
			szTimeView = (remainSecond/(60*60)).ToString().PadLeft(1)+
				TableManager.GetETCString((int)ETC_STRING_TYPE.TIME_HOUR)+
				(remainSecond%(60*60)/60).ToString().PadLeft(1)+
					TableManager.GetETCString((int)ETC_STRING_TYPE.TIME_MINUTE);
			
			return szTimeView;
		}
		
		szTimeView = 
			(remainSecond%(60*60)/60).ToString().PadLeft(1)+
			    TableManager.GetETCString((int)ETC_STRING_TYPE.TIME_MINUTE) +
			(remainSecond%(60*60)%60).ToString().PadLeft(1)+
			    TableManager.GetETCString((int)ETC_STRING_TYPE.TIME_SECOND);
		
		return szTimeView;
		
	}	

	//TOWN_MODE  반환
	public TOWN_MODE GetMode()
	{
		return Mode;
	}
	
	
	//선택한 건물의 이름 가져오기
	public string GetSelectBuildingName()
	{
		string 
		   BuildingName = string.Empty;
		   // Returns an empty string when the build controller has no selected building.
		   if(_BuildController._SelectDefaultScript != null)
		   {
			    BuildingName = TableManager.GetBuildingNameForTableIndex(_BuildController._SelectDefaultScript.TableIndex);
		   }
		return BuildingName;
	}
	
	public int MinigameRound_GetDigits(int value)
	{
		// Each threshold is a strict greater-than, and later ones overwrite earlier ones. So 100
		// gives 0, 101 through 100000 give 1, and 100001 and above give 2.
		int result = 0;
		if(value > 100)
		{
			result = 1;		
		}
		if(value > 1000)
		{
			result = 1;		
		}
		if(value > 10000)
		{
			result = 1;		
		}
		if(value > 100000)
		{
			result = 2;		
		}
		return result;
	}
	
	public int MinigameRound(int value, int digits)
	{
		int orderofmagtudes = 0;	// order of magnitude
		int powerOfTen = 0;
		
		double originalValue = value;
		
		// Counts divisions by ten until the value is 10 or less. For example, 12345 becomes 1234,
		// 123, 12 and then 1, which is four steps, so powerOfTen is 10000.
		while(value > 10)
		{
			value = (int)(value * 0.1f);
			orderofmagtudes++;
		}
		
		powerOfTen = (int)System.Math.Pow(10, orderofmagtudes);
		
		// Rounds the scaled value to the given number of decimals and scales it back. For example,
		// 12345 with 1 digit gives 1.2345, which rounds to 1.2 and becomes 12000. Math.Round
		// rounds midpoints to even by default.
		double rounded = System.Math.Round((originalValue / powerOfTen), digits);
		
		return System.Convert.ToInt32(rounded * powerOfTen);
	}
	
	//선택한 건물의 인덱스 가져오기
	public int GetSelectBuildingIndex()
	{
		int 
		   BuildingIndex = 0;
		   // Returns 0 when nothing is selected.
		   if(_BuildController._SelectDefaultScript != null)
		   {
			   BuildingIndex = _BuildController._SelectDefaultScript.TableIndex;
		   }
		return BuildingIndex;
	}
	
	
	//타운 모드 변경
	public void ChangeTownMode(TOWN_MODE _mode)
	{
		// The rebuild UI and placement area are toggled only on an actual mode change. REMODELING
		// shows both, while BUILD and every other mode hide both. A Total rebuild UI is closed
		// first.
		if(_mode != Mode)//모드가 다른 경우에만 변경처리를 함
		{
			if (RebuildUIViewController.Instance.m_eRebuildType == RebuildUIViewController.RebuildType.Total)
				RebuildUIViewController.Instance.UIOff(true);
			
			if(_mode == TOWN_MODE.REMODELING)
			{
				TileLayerHelper.Instance.ShowPlacementArea(true, false);
				RebuildUIViewController.Instance.UIOn();
			}
			else if(_mode == TOWN_MODE.BUILD)
			{
                RebuildUIViewController.Instance.UIOff(true);
                TileLayerHelper.Instance.ShowPlacementArea(false, false);
			}
			else
			{
                RebuildUIViewController.Instance.UIOff(true);
                TileLayerHelper.Instance.ShowPlacementArea(false, false);
			}
		}
		
		
		
		// Mode is assigned and the challenge guide is closed on every call, even when the mode is
		// unchanged.
		Mode = _mode;
		
		OffChallengeCompleteUI();
	}
	
	public void ShowMoveBuldingArrows(bool bShow)
	{

	}
	
	
	
	//메시지 박스 확인 취소 세팅
	public void OnOKCancelBtnMessageBox(string szMessage, string szTitle = "", ConfirmMessageUIViewController.OnClickButton callbackOK = null, ConfirmMessageUIViewController.OnClickButton callbackCancel = null)
	{
		ConfirmMessageUI.ShowMessage(szMessage, szTitle, callbackOK, callbackCancel);
	}
	
	//메시지 박스 확인 취소 끄기
	public void OffOKCancelBtnMessageBox()
	{
		ConfirmMessageUI.gameObject.SetActive(false);
	}
	
	//에러메시지 박스 세팅
	public void OnErrorMessageBox(string Message)
	{
		
		// Calls outside the town and friend town scenes are ignored.
		if (!GlobalData.Instance.IsTownScene && !GlobalData.Instance.IsFriendTownScene)
			return;
		
		if (ErrorMessage != null)
		{
			ErrorMessage.color = Color.red;
			ErrorMessage.text = Message;
		}
		if(ErrorMessageBox != null)
			ErrorMessageBox.SetActive(true);
		
		// The back-button entry is registered even when ErrorMessageBox is null, so pressing back
		// calls OffErrorMessageBox.
		BackButtonManager.Instance.AddBackMessage(gameObject, "OffErrorMessageBox", null);	
	}	
	
	//경고메시지 박스 세팅
	public void OnWarnningMessageBox(string Message)
	{
		if (!GlobalData.Instance.IsTownScene && !GlobalData.Instance.IsFriendTownScene)
			return;
		
		var warningColor = new Color32(165, 41, 15, 255);
		if (ErrorMessage != null)
		{
			ErrorMessage.color = warningColor;
			ErrorMessage.text = Message;
		}
		// Unlike the error version, the back-button entry is added only when the box exists.
		if(ErrorMessageBox != null)
		{
			ErrorMessageBox.SetActive(true);
			
			BackButtonManager.Instance.AddBackMessage(gameObject, "OffErrorMessageBox", null);	
		}
	}	
		
	//경고메시지 박스 끄기
	public void OffErrorMessageBox()
	{
		ErrorMessageBox.SetActive(false);		
	}

	public void OnRentHeroSetting(RentHeroViewController.CallType eType, string szTargetNick = "", int iBattleNum = 0, SearchViewController _view = null)
	{
		
	}
	
	public void OffRentHeroSetting()
	{
		
	}
	
	
	
	// 서버에 대기중일 때
	public void OnWaitingWindow(string szMessage)
	{
		WaitingMessage.text = szMessage;
		WaitingMessageBox.SetActive(true);		
	}
	
	public void OffWaitingWindow()
	{
		WaitingMessageBox.SetActive(false);
	}

	//공지창 필요한 내용 보내주면 그걸 세팅하고 공지창  UI키기
	public void OpenNoticeWindow(string Title, string Msg)
	{
		if(_NoticeWindowView != null)
		    _NoticeWindowView.UIOn(Title,Msg);
		
		// The back entry is added even when no notice view is assigned.
		BackButtonManager.Instance.AddBackMessage(gameObject, "CloseNoticeWindow", null);					
	}
	
	//공지창 끄기
    public void CloseNoticeWindow()
	{
		if(_NoticeWindowView != null)
			_NoticeWindowView.UIOff();
	}
	

	
	public void CheckRankingChangeNewObjectTown()
	{
		_RankingViewController.CheckRankingChangeNewObject();
	}
	
	public void CheckChallengeClear()
	{
	}
	
	public void ChallengeCompleteUI()
	{
		// Shows the challenge guide when some completed challenge has not yet been recorded as
		// shown, and hides it otherwise.
		if(CheckChallengeCompleteUI() == true)
		{
			ShowChallengeCompleteUI();
		}
		else
		{
			OffChallengeCompleteUI();
		}
	}
	
	private bool CheckChallengeCompleteUI()
	{
		// Returns true at the first completed challenge whose quest index is not in
		// MyQuestList_AlreadyShowChallenge.
		for(int i = 0;i < QuestManager.Instance.MyQuestList_Challenge.Count; ++i)
		{	
			if(QuestManager.Instance.MyQuestList_Challenge[i].mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
			{
				int Index = QuestManager.Instance.MyQuestList_Challenge[i].mQuestInfo.m_QuestIndex;
				
				//이미 지금까지봤으면
				if(QuestManager.Instance.MyQuestList_AlreadyShowChallenge.ContainsKey(Index) == true)
				{
				}
				else
				{
					return true;
				}
			}
		}	
		return false;
	}
	
	public void ShowChallengeCompleteUI()
	{
		// Nothing happens during the tutorial or while a start or end quest is pending. An open
		// quest guide or mission complete guide also stops it.
		if (!GlobalData.Instance.IsTutorialPlaying && !Instance._QuestViewController.IsEndQuestHave && !Instance._QuestViewController.IsStartQuestHave)
		{
			if (Instance._QuestViewController._QuestGuideView.IsNowOn)
				return;

			if (Instance._MissionViewController._MissionCompleteGuideView.activeSelf)
				return;

			// While any of these popups is pending, the challenge view is only flagged as ready on
			// the popup controller and nothing is shown now.
			if (Instance._PopupViewController.IsAttendViewReady || GlobalData.Instance.isNeedBPRenewWindow
				|| Instance._PopupViewController.IsUserLevelUpViewReady || Instance._PopupViewController.IsCityHallLevelupViewReady
				|| Instance._PopupViewController.IsBattleResultReady)
			{
				Instance._PopupViewController.IsChallengeViewReady = true;
				return;
			}

			if (!GlobalData.Instance.IsTutorialPlaying)
			{
				_ChallengeViewController.OnChallengeGuide();
			}

			for (int i = 0; i < QuestManager.Instance.MyQuestList_Challenge.Count; ++i)
			{
				if (QuestManager.Instance.MyQuestList_Challenge[i].mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
				{
					int Index = QuestManager.Instance.MyQuestList_Challenge[i].mQuestInfo.m_QuestIndex;

					//이미 지금까지봤으면
					if (QuestManager.Instance.MyQuestList_AlreadyShowChallenge.ContainsKey(Index) == false)
					{
						// Recording each completed index here makes CheckChallengeCompleteUI
						// return false for these quests from now on.
						QuestManager.Instance.MyQuestList_AlreadyShowChallenge.Add(Index, true);
					}
				}
			}
		}
	}
	
	public void OffChallengeCompleteUI()
    {
        if (_ChallengeViewController != null)
            _ChallengeViewController.OffChallengeGuide();
    }

	
	
	
	public void OffMissionCompleteUI()
	{
		if(_MissionViewController != null)
			_MissionViewController.OffMissionCompleteGuide();
	}	
	
	//창고가 가득찼는지 체크하고 창고가 가득찼다고 알려줌.
	public void CheckWareHouesFull()
	{	
		int 
		   nCur = 0;
		// Sums item counts rather than entries. For example, three items with counts 10, 20 and 30
		// make 60, which counts as full when the maximum is 60.
		foreach(WD_Struct.ItemInfo QuestReward in UserDataManager.Instance.MyStoreHouseItemList.elementVector)
		{
			nCur += QuestReward.m_nCount;
		}
							
		int nMax = UserDataManager.Instance.GetWareHouseMaxCount();
		
		
		// The build controller is notified when the count reaches the maximum or exceeds it.
		if(nCur >= nMax)
		{
			Instance._BuildController.OnWareHouseFull();
		}
	}
}
