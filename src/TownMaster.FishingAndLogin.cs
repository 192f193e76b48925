/*
 * Keeps the town's building selection in step across the builder, the game-play view controller
 * and RebuildUIViewController, and opens or closes the fishing minigame by hiding or restoring the
 * town UI around FishingGameUI. It also runs server exchanges through AsyncSocket.AsyncProcess,
 * each built from three delegates: a Send, a Recv that branches on repository_id, and an Error.
 * Login feeds SettingUserData, and building, soldier and quest notifications merge into
 * UserDataManager. After a reconnect, RequestCheckPlayingField leads to DoAfterCheckExistField,
 * which either resumes a running battle or restores the town and requests the resource building
 * list. IsServerRequest lets only one level-up request be in flight at a time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;   //인코딩용.

using WD_Struct;
using WD_Define;

public partial class TownMaster : MonoBehaviour
{
	public void OffBuildingIcons()
	{
		if (this.BuildingIcons != null)
		{
			BuildingIcons.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Pushes the stored shield buff into the shield view; nothing happens while no
	/// ShieldControlView instance exists.
	/// </summary>
	public void CheckNowActiveShield()
	{
		if (ShieldControlView.Instance != null)
			ShieldControlView.Instance.SettingActiveBuff(UserDataManager.Instance.MyShield);
	}

    // 건물 선택(게임 건물)
    public void SelectBuildingMaster(GameObject SelectBuildingObj)
	{		
		// The same selected object and its DefaultBuilding script are copied into three holders:
		// the builder, the game-play controller and RebuildUIViewController. GetComponent yields
		// null if the object has no DefaultBuilding, and that null is then copied too.
		if (SelectBuildingObj != null)
		{
			TownMainView.MainBuilder.SelectedObstacle = SelectBuildingObj.gameObject;
			
			TownMainView.MainBuilder._SelectDefaultScript = SelectBuildingObj.gameObject.GetComponent<DefaultBuilding>();
			
			TownMainView._GamePlayViewController.SelectBuilding = TownMainView.MainBuilder.SelectedObstacle;
            TownMainView._GamePlayViewController.SelectDefaultBuildingScript = TownMainView.MainBuilder._SelectDefaultScript;

            RebuildUIViewController.Instance.SelectedBuilding = TownMainView._GamePlayViewController.SelectDefaultBuildingScript;
        }
	}
	
	/// <summary>
	/// Each holder is cleared under its own null guard, so a partly torn-down view still gets
	/// whatever can be cleared before the building menus are closed.
	/// </summary>
	public void ClearBuildingMaster()
	{
		if (TownMainView != null && TownMainView.MainBuilder != null)
		{
            TownMainView.MainBuilder.SelectedObstacle = null;
			TownMainView.MainBuilder._SelectDefaultScript = null;
		}

		if (TownMainView != null && TownMainView._GamePlayViewController != null)
		{
			TownMainView._GamePlayViewController.SelectBuilding = null;
            TownMainView._GamePlayViewController.SelectDefaultBuildingScript = null;
		}
		
		if (RebuildUIViewController.Instance != null)
		{
			RebuildUIViewController.Instance.SelectedBuilding = null;
		}
		
		if (TownMainView != null && TownMainView._GamePlayViewController != null)
		{
			TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true, true, false);
		}		
	}
	public void SelectBuildingRecover()
	{
		// Restores the builder's selection from RebuildUIViewController only when the builder has
		// lost it and a rebuild selection still exists; an existing builder selection is never
		// overwritten.
		if (_BuildController.SelectedObstacle == null && RebuildUIViewController.Instance.SelectedBuilding != null)
		{
			_BuildController.SelectedObstacle = RebuildUIViewController.Instance.SelectedBuilding.gameObject;
		}
	}
	/// <summary>
	/// 밭에서 낚시메뉴
	/// </summary>
	public void OnFishingGameMenu()
	{
		// Every fishing entry point returns quietly when FishingGameUI is not assigned.
		if (FishingGameUI == null)
		{
			return;
		}

		// Closes building menus with the third flag false, unlike ClearBuildingMaster, which
		// passes true for all of the first three.
		TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true, false, false);
		TownMainView.CloseFolderButton();
		
		if (TownMainView._GamePlayViewController.Obj_SlideMenu != null)
		{
			TownMainView._GamePlayViewController.Obj_SlideMenu.SetActive(false);
		}
		
		//메뉴 나타남
		foreach (var FishingMenu in FishingGameMenu)
		{
			// Each menu is activated before its tween plays forward, because a tween on an
			// inactive object would not run.
			FishingMenu.gameObject.SetActive(true);
			FishingMenu.GetComponent<TweenPosition>().Play(true);
		}
		
		FishingGameUI.GetComponent<FishingGameViewController>().OffFishingIcon();
	}

	public void OffFishingGameMenu()
	{
		if (FishingGameUI == null)
		{
			return;
		}

		// The tweens only play in reverse here; the menu objects are not deactivated.
		foreach (var FishingMenu in FishingGameMenu)
		{
			if (FishingMenu.GetComponent<TweenPosition>() != null)
			{
				FishingMenu.GetComponent<TweenPosition>().Play(false);
			}
		}

		// The fishing icon comes back only when the fishing unit is idle, so it stays hidden while
		// a catch is in progress.
		if (ObjectManager.Instance.fishingUnitController.CurrentState == FishingUnitController.eState.FISHING_UNIT_IDLE)
		{
			FishingGameUI.GetComponent<FishingGameViewController>().OnFishingIcon();
		}
	}

	public void SetActiveObjDelay(GameObject Obj, float DelayTime)
	{
		// The coroutine runs on this component, so if this object is deactivated or destroyed
		// before the delay ends, Obj stays hidden.
		StartCoroutine(ObjDelayRemove(Obj, DelayTime));
	}
	
	/// <summary>
	/// Despite its name, this hides Obj at once and shows it again after DelayTime seconds, for
	/// example 0.5 gives a half-second blink.
	/// </summary>
	private IEnumerator ObjDelayRemove(GameObject Obj, float DelayTime)
	{
		if (Obj != null)
		{
			Obj.SetActive(false);
		}
		
		yield return new WaitForSeconds(DelayTime);
		
		// Checked again after the wait because Unity's overloaded null test is true once the
		// object has been destroyed in the meantime.
		if (Obj != null)
		{
			Obj.SetActive(true);
		}
	}

	public void OpenFishingGameSpecial()
	{
		if (FishingGameUI == null)
		{
			return;
		}

		// Retracts the fishing menus first so they are not left over the minigame.
		OffFishingGameMenu();

		// Hides the editing and build-mode objects; CloseFishingGame re-enables these same lists,
		// so both methods rely on them being unchanged in between.
		for (int i = 0; i < RebuildUIViewController.Instance.HideObjectsWhenEditTotal.Length; ++i)
		{
			RebuildUIViewController.Instance.HideObjectsWhenEditTotal[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < TownMainView.List_BuildModeHide.Count; ++i)
		{
			TownMainView.List_BuildModeHide[i].SetActive(false);
		}
		OffBuildingIcons();

		// The UI is activated before InitFishingGame so that its controller initialises on an
		// active object.
		FishingGameUI.SetActive(true);

		FishingGameUI.GetComponent<FishingGameViewController>().InitFishingGame(FishingGameViewController.FISHING_TYPE.SPECIAL);
		IsOpenFishingGame = true;
	}
	
	/// <summary>
	/// Same sequence as OpenFishingGameSpecial; only the FISHING_TYPE passed to InitFishingGame
	/// differs.
	/// </summary>
	public void OpenFishingGameNormal()
	{
		if (FishingGameUI == null)
		{
			return;
		}

		OffFishingGameMenu();

		for (int i = 0; i < RebuildUIViewController.Instance.HideObjectsWhenEditTotal.Length; ++i)
		{
			RebuildUIViewController.Instance.HideObjectsWhenEditTotal[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < TownMainView.List_BuildModeHide.Count; ++i)
		{
			TownMainView.List_BuildModeHide[i].SetActive(false);
		}
		OffBuildingIcons();

		FishingGameUI.SetActive(true);

		FishingGameUI.GetComponent<FishingGameViewController>().InitFishingGame(FishingGameViewController.FISHING_TYPE.NORMAL);
		IsOpenFishingGame = true;
	}
	
	/// <summary>
	/// Undoes OpenFishingGame*: it re-shows the hidden lists, building icons and slide menu,
	/// deactivates the minigame UI and clears IsOpenFishingGame.
	/// </summary>
	public void CloseFishingGame()
	{
		if (this.FishingGameUI == null)
		{
			return;
		}

		for (int i = 0; i < RebuildUIViewController.Instance.HideObjectsWhenEditTotal.Length; ++i)
		{
			RebuildUIViewController.Instance.HideObjectsWhenEditTotal[i].gameObject.SetActive(true);
		}
		for (int i = 0; i < TownMainView.List_BuildModeHide.Count; ++i)
		{
			TownMainView.List_BuildModeHide[i].SetActive(true);
		}

		if (Instance != null)
		{
			Instance.OnBuildingIcons();
		}
		
		this.FishingGameUI.SetActive(false);
		
		if (TownMainView._GamePlayViewController.Obj_SlideMenu != null)
		{
			TownMainView._GamePlayViewController.Obj_SlideMenu.SetActive(true);
		}
		
		// The defence battle notice is shown whenever the game closes, whatever its state was
		// before.
		Obj_DefenceBattleNotice.SetActive(true);
		
		IsOpenFishingGame = false;
	}

	public void CheckSoldierPopulation()	//인구수에 대한 이펙트 처리.
	{
		if (Obj_PopFullEffect != null)
		{
			// The effect shows while the population is below the limit and hides once the limit is
			// reached; for example 30 of 40 shows it and 40 of 40 hides it.
			if (GetNowPopulation() < GetNowLimitPopulationDefaultBuilding())
			{
				Obj_PopFullEffect.SetActive(true);
			}
			else
			{
				Obj_PopFullEffect.SetActive(false);
			}
		}
	}

	public bool IsFullSoldierPopulation()
	{
		// A population equal to the limit already counts as full: 40 of 40 returns true and 39 of
		// 40 returns false.
		if (GetNowPopulation() < GetNowLimitPopulationDefaultBuilding())
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	/// <summary>
	/// The success, fail and window methods below only forward to FishingGameViewController and do
	/// nothing when no fishing UI exists.
	/// </summary>
	public void FishingSuccessProcess(MiniGameRewardInfo rewardInfo)
	{
		if (FishingGameUI == null)
		{
			return;
		}
		
		FishingGameUI.GetComponent<FishingGameViewController>().FishingSuccess(rewardInfo);
	}

	public void FishingFailProcess()
	{
		if (FishingGameUI == null)
		{
			return;
		}

		FishingGameUI.GetComponent<FishingGameViewController>().FishingFail();
	}
	
	public void OpenFishingSuccess()
	{
		if (FishingGameUI == null)
		{
			return;
		}

		FishingGameUI.GetComponent<FishingGameViewController>().OpenFishingSuccessWindow();
	}
	
	public void OpenFishingFail()
	{
		if (FishingGameUI == null)
		{
			return;
		}

		FishingGameUI.GetComponent<FishingGameViewController>().OpenFishingFailWindow();
	}
	
	public FishingGameViewController.FISHING_TYPE GetFishingType()
	{
		if (FishingGameUI == null)
		{
			// With no fishing UI, NORMAL is reported as the default type.
			return FishingGameViewController.FISHING_TYPE.NORMAL;
		}

		return FishingGameUI.GetComponent<FishingGameViewController>().currentFishingType;
	}
	
	/// <summary>
	/// 강제로 낚시 게임을 종료합니다. 
	/// 이 함수를 사용하기 전에 다른 UI에게 종료 시점을 알려주세요.
	/// </summary>
	public void EndForceFishingGame()
	{
		if (FishingGameUI == null)
		{
			return;
		}

		// A forced end goes through the same handler as pressing the stop button.
		FishingGameUI.GetComponent<FishingGameViewController>().ClickStopFishingBtn();
	}

	public void OnFolderBtnNewAlram()
	{
		if (TownMainView != null)
		{
			TownMainView.FolderButtonNewObject.SetActive(true);
		}
	}

	public void OffFolderBtnNewAlram()
	{
		if (TownMainView != null)
		{
			TownMainView.FolderButtonNewObject.SetActive(false);
		}
	}
	
	public void ReqUserLevelUp(long UserDBKey, short NextLevel, bool bFromCityhall = false)
	{
		// Skipped while disconnected or while an earlier level-up request is still awaiting a
		// reply; neither case is retried later.
		if (AsyncSocket.Instance.IsConnected() == false)
		{
			return;
		}
		
		if (IsServerRequest == true)
		{
			return;
		}
		
		AsyncSocketBase.Send_Process Send_Func = null;
		AsyncSocketBase.Recv_Process Recv_Func = null;
		AsyncSocketBase.Error_Process Error_Func = null;
		
		// IsServerRequest is set only after Send, and the ACK, NAK and Error handlers each clear
		// it again.
		Send_Func = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			if (Debug.isDebugBuild == true)
			{
				Debug.Log("WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ");
			}
			
			WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ Protocol
			                                      = WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ.CreateInstance();
			
			AsyncSocket.Instance.Send(Protocol, recv_proc);
			IsServerRequest = true;
		};
		
		Recv_Func = delegate(object protocol)
		{
			ReaL.Protocol ProtocolResult = (ReaL.Protocol)protocol;
			if (ProtocolResult.repository_id() == "WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_ACK")
			{
				var Protocol = ProtocolResult as WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_ACK;
				
				// Cleared before anything else, so a later level-up can be sent even if a step
				// below throws.
				IsServerRequest = false;
				
				Instance.EventMenuInit();

				// Resets any deferred reward window before deciding whether this level-up has to
				// be deferred again.
				IsWaitUserLevel = false;
				WaitUserLevel = 0;

				if (Debug.isDebugBuild == true)
				{
					Debug.Log("WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_ACK");
				}
				
				if (Debug.isDebugBuild == true)
				{
					Debug.Log("CurExp : " + UserDataManager.Instance.GetExp() + "/ NeedExp : " + Protocol.m_fNeedExp);
				}

				UserDataManager.Instance.SetLevel(Protocol.m_nUpgradeLevel);
				
				ReflashUserDataView();
				
				// 상향 로그 전송
				PjwdLogUtility.User_LevelUp(Protocol.m_nUpgradeLevel - 1, Protocol.m_nUpgradeLevel);

				TapjoyUnity.Tapjoy.SetUserLevel(Protocol.m_nUpgradeLevel);

				// Reward windows are not shown during a tutorial or while a talk box is playing.
				if (GlobalData.Instance.IsTutorialPlaying == false && TalkBoxManager.Instance.IsPlaying == false)
				{
					if (TownMaster.Instance.TownMainView.NowBaseMenuType == TownMainViewController.BaseMenuType.HeroLobby)
					{
						if (Debug.isDebugBuild == true)
						{
							Debug.Log("Watting Hero Scene");
						}

						// In the hero lobby, the reward window is deferred: the level is stored in
						// WaitUserLevel for later instead of opening now.
						IsWaitUserLevel = true;
						WaitUserLevel = Protocol.m_nUpgradeLevel;
					}
					else
					{
						OpenLevelUpRewardWindow(Protocol.m_nUpgradeLevel);
					}

					// The surprise package check uses the NextLevel requested by the caller, not
					// the level returned by the server.
					if(UserDataManager.Instance.IsSurprisePackageGet(NextLevel) == true)
					{
						_PopupViewController.IsSurprisePackageViewReady = true;
					}
				}
			}
			
			if (ProtocolResult.repository_id() == "WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_NAK")
			{
				var Protocol = ProtocolResult as WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_NAK;
				IsServerRequest = false;
				
				if (Debug.isDebugBuild == true)
				{
					Debug.Log("WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_NAK" + Protocol.m_wErrorCode);
				}
				
				// IsServerRequest was cleared above, so the delayed retry is not blocked by the
				// in-flight guard. Every NAK with this code schedules one more attempt.
				if (Protocol.m_wErrorCode == GlobalData.Instance.ReRequestCode)
				{
					StartCoroutine(ReReqUserLevelUp(UserDBKey, NextLevel, bFromCityhall));
				}
				else
				{
					if (TownMaster.Instance != null)
					{
						TownMaster.Instance.DetectTownError(Protocol.m_wErrorCode, "WD_ProtocolTown");
					}
				}
			}
			
		};
		
		Error_Func = delegate(Exception error)
		{
			Exception Error = error;
			IsServerRequest = false;
		};
		
		AsyncSocket.Instance.AsyncProcess(Send_Func, Recv_Func, Error_Func);
	}
	/// <summary>
	/// Waits one second and then retries with the same arguments, but only if the socket is still
	/// connected; otherwise the level-up is dropped.
	/// </summary>
	private IEnumerator ReReqUserLevelUp(long UserDBKey, short NextLevel, bool bFromCityhall = false)
	{
		if (Debug.isDebugBuild == true)
		{
			Debug.Log("ReReqUserLevelUp");
		}
		
		yield return new WaitForSeconds(1.0f);
		
		if (AsyncSocket.Instance.IsConnected() == true)
		{
			ReqUserLevelUp(UserDBKey, NextLevel, bFromCityhall);
		}
	}

	public void SettingUserData(WD_Struct.UserBaseInfo BaseInfo, WD_Struct.UserDataInfo DataInfo, WD_Struct.UserRecordInfo RecordInfo, 
	                            WD_Struct.UserCommunityInfo CommunityInfo, WD_Struct.UserHeroTeamInfo HeroTeamInfo, WD_Struct.UserEventInfo EventInfo)
	{
		// Base and event info are stored even when null, while community, record and hero team
		// info only replace the stored values when non-null.
		UserDataManager.Instance.MyBaseInfo = BaseInfo;		//유저 베이스 유보

		//이벤트 정보 
		UserDataManager.Instance.MyEventInfo = EventInfo;
		
		if (CommunityInfo != null)
		{
			UserDataManager.Instance.MyCommunityInfo = CommunityInfo;
	
			// The stage key, minigame and game start timers are all reset to the same
			// realtimeSinceStartup value, and only when community info arrives.
			GlobalData.Instance.StageKeyStartTime = Time.realtimeSinceStartup;
			GlobalData.Instance.MinigameMine_StartTime = Time.realtimeSinceStartup;
			GlobalData.Instance.MinigameThief_StartTime = Time.realtimeSinceStartup;
			GlobalData.Instance.GameStartTime = Time.realtimeSinceStartup;
		}

		UserDataInfo OldInfo = UserDataManager.Instance.GetUserData();		
		
		// The user data is replaced here through SetMyData rather than by a field assignment.
		UserDataManager.Instance.SetMyData(DataInfo, true);

		if (RecordInfo != null)
		{
			UserDataManager.Instance.MyRecordInfo = RecordInfo;
		}
		
		if (HeroTeamInfo != null)
		{
			UserDataManager.Instance.MyHeroTeam = HeroTeamInfo;
		}
		else
		{
		}
	}
	
	/// <summary>
	/// 마을에 들어오기 위해 로그인..
	/// </summary>
	/// <param name="eType"></param>
	/// <param name="UserID"></param>
	/// <param name="ChannelID"></param>
	/// <param name="GameToken"></param>
	public void ReqUserLogin(ACCOUNT_TYPE eType, string UserID, string ChannelID, string GameToken)
	{
		// Unlike the level-up request, there is no connection or in-flight check, so each call
		// sends a new login.
		AsyncSocketBase.Send_Process Send_Func = null;
		AsyncSocketBase.Recv_Process Recv_Func = null;
		AsyncSocketBase.Error_Process Error_Func = null;
		
		Send_Func = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolAuth.CGS_USER_LOGIN_REQ Protocol = WD_ProtocolAuth.CGS_USER_LOGIN_REQ.CreateInstance();
			Protocol.eAccountType = eType;
			Protocol.m_szPID = UserID;
			Protocol.m_szGameToken = GameToken;
			Protocol.m_IsSimpleLogin = 1; //불필요 일단 유지
			
			if (Debug.isDebugBuild == true)
			{
				Debug.Log("WD_ProtocolAuth.CGS_USER_LOGIN_REQ");
			}

			if (Debug.isDebugBuild == true)
			{
				Debug.Log("UserID = " + UserID);
			}
			
			// The login area is switched to Town before the request goes out, so it is already set
			// when the reply arrives.
			GlobalData.Instance.ChangeLoginArea(LoginArea.Town);
			
			AsyncSocket.Instance.Send(Protocol, recv_proc);
		};
		
		Recv_Func = delegate(object protocol)
		{
			ReaL.Protocol ProtocolResult = (ReaL.Protocol)protocol;

			if (Debug.isDebugBuild == true)
			{
				Debug.Log("Recv Protocol = " + ProtocolResult.repository_id());
			}
						
			// 로그인 등록. 전투서버가 다운되어도 접속/종료처리르 하지 않으므로, 수동으로 접속처리한다.
			if (ProtocolResult.repository_id() == "WD_ProtocolAuth.GSC_USER_LOGIN_ACK")
			{
				var Protocol = ProtocolResult as WD_ProtocolAuth.GSC_USER_LOGIN_ACK;
				
				if (Debug.isDebugBuild == true && Debug.isDebugBuild == true) 
				{
					Debug.Log("DBKey = " + Protocol.m_UserBase.m_nUserDBKey);
				}

				// 로그인 직후 ProcTick 값은 UserData.m_nUserProcTick값이며 이것을 넣어줌으로써
				// 다음 ProcTick패킷 주기를 받아올 수 있다.
				UserDataManager.Instance.MyAccountType = eType;
				// The account type is stored before SettingUserData runs.
				if (Debug.isDebugBuild == true)
				{
					Debug.Log("Current ProcTick = " + UserDataManager.Instance.GetProcTick());
				}
				
				// RecordInfo is passed as null, so MyRecordInfo keeps its current value.
				SettingUserData(Protocol.m_UserBase, Protocol.m_UserData, null, Protocol.m_UserCommunity, Protocol.m_UserHeroTeam, Protocol.m_UserEventInfo);

				//쉴드 현재 진행중인 실더 세팅
				if ( Protocol.m_UserData.m_nBuffIndex_2 > 0 && Protocol.m_UserData.m_nBuffRemainSec_2 > 0 )
				{
					// A shield is installed only when both the buff index and the remaining
					// seconds are positive; otherwise MyShield is left unchanged.
					BuffInfo kBuffInfo = new BuffInfo();
					kBuffInfo.m_nBuffIndex = Protocol.m_UserData.m_nBuffIndex_2;
					kBuffInfo.m_fRemainSec = Protocol.m_UserData.m_nBuffRemainSec_2;
					UserDataManager.Instance.MyShield = kBuffInfo;
				}

				//출석부 확인
				if (Protocol.m_UserCommunity.m_byAttendanceView == 1)
				{
					// A value of 1 means the attendance board has already been viewed, so it is
					// not opened; any other value opens it.
					GlobalData.Instance.IsAttendanceOpen = false;
				}
				else
				{
					GlobalData.Instance.IsAttendanceOpen = true;
				}

				//이벤트 테플리스트
				for (int i = 0; i < Protocol.m_UserEventTutorial.m_kEventTutorialList.elementVector.Count; i++)
				{
					// Event tutorials are added on every login reply.
					ResidentShilia.AddEventTutorial(Protocol.m_UserEventTutorial.m_kEventTutorialList.elementVector[i]);
				}
			}
			
			if (ProtocolResult.repository_id() == "WD_ProtocolAuth.GSC_USER_LOGIN_NAK")
			{
				var Protocol = ProtocolResult as WD_ProtocolAuth.GSC_USER_LOGIN_NAK;

				if (Debug.isDebugBuild == true)
				{
					Debug.Log("WD_ProtocolAuth.GSC_USER_LOGIN_NAK" + Protocol.m_wErrorCode);
				}

				if (TownMaster.Instance != null)
				{
					TownMaster.Instance.DetectTownError(Protocol.m_wErrorCode, "WD_ProtocolAuth");
				}
			}
		};
		
		Error_Func = delegate(Exception error)
		{
			Exception Error = error;

			if (Debug.isDebugBuild == true)
			{
				Debug.Log("ReqUserLogin Error : " + Error.Message);
			}

			// A transport failure shows the network error message; a NAK instead goes through
			// DetectTownError.
			if (TownMainView != null)
			{
				TownMainView.ShowNetErrorMessage(true);
			}
		};
		
		AsyncSocket.Instance.AsyncProcess(Send_Func, Recv_Func, Error_Func);
	}

	public void GSC_BUILDING_LIST_NTF(WD_ProtocolTown.GSC_BUILDING_LIST_NTF kProtocol)
	{
		// Stamps the time the building data arrived, using Time.time (scaled game time).
		GlobalData.Instance.DataLoadingTime = Time.time;

		if (UserDataManager.Instance.MyBuildingList == null)
		{
			UserDataManager.Instance.MyBuildingList = new UserBuildingList();
		}
		
		// Merges by m_nBuildingDBKey: a known building is updated in place with CopyFrom and a new
		// one is appended. Buildings missing from the notification stay in the list.
		foreach (BuildingInfo kBuildingInfo in kProtocol.m_UserBuildingList.elementVector)
		{
			BuildingInfo kOriginalBuildingInfo = UserDataManager.Instance.MyBuildingList.elementVector.Find(x => x.m_nBuildingDBKey == kBuildingInfo.m_nBuildingDBKey);
			
			if (kOriginalBuildingInfo != null)
			{
				kOriginalBuildingInfo.CopyFrom(kBuildingInfo);
			}
			else
			{
				UserDataManager.Instance.MyBuildingList.elementVector.Add(kBuildingInfo);
			}
			
			//서버에서 건물 정보 받은 후 건물 중에서 철거중인 건물이 있다면 즉시 삭제를 위해서 클라 필드의 건물에 m_bVisible을 false로 바꿔줌
			//진지드릴위치 등록 안될 수 있기 때문에 철거중인 건물은 드릴이동위치로 저장
			if (kBuildingInfo.m_eBuildingState == BUILDING_STATE.BS_DELETE && kBuildingInfo.m_nRemainBuildSec == 0)
			{
				// A building in BS_DELETE with 0 seconds remaining is also upserted into
				// MyBuildObstacleList, which must already exist. A newly appended entry is the
				// same object in both lists.
				BuildingInfo kBuildObstacleBuildingInfo = UserDataManager.Instance.MyBuildObstacleList.elementVector.Find
					(x => x.m_nBuildingDBKey == kBuildingInfo.m_nBuildingDBKey);

				if (kBuildObstacleBuildingInfo == null)
				{
					UserDataManager.Instance.MyBuildObstacleList.elementVector.Add(kBuildingInfo);
				}
				else
				{
					kBuildObstacleBuildingInfo.CopyFrom(kBuildingInfo);
				}
			}
		}
	}

	public void GSC_SOLDIER_LIST_NTF(WD_ProtocolTown.GSC_SOLDIER_LIST_NTF kProtocol)
	{
		// The soldier list is replaced outright rather than merged.
		UserDataManager.Instance.MySoldierList = kProtocol.m_kSoldierList;
	}

    public void GSC_QUEST_LIST_NTF(WD_ProtocolTown.GSC_QUEST_LIST_NTF kProtocol)
    {
		for (int i = 0; i < kProtocol.m_UserQuests.elementVector.Count; i++)
		{
			TBL.WD_Quest.QuestBase.Values questValue = TableManager.GetQuestBase(kProtocol.m_UserQuests.elementVector[i].m_QuestIndex);

			// Quests whose index has no QuestBase table row are skipped.
			if (questValue != null)
			{
                QuestManager.Instance.AddQuest(kProtocol.m_UserQuests.elementVector[i], false, false);
			}
		}


        // Set even when no quest was added, so an empty reply still counts as loaded.
        QuestManager.Instance.IsLoadedMyQuestList = true;
    }

	public void CheckShowGamePlayCamera()
	{
		if (RebuildUIViewController.Instance.SelectedBuilding != null)
		{
			// Both the camera's GameObject and the Camera component are turned on, since either
			// one being off would hide the view.
			TownMainView.GamePlayCamera.gameObject.SetActive(true);
			TownMainView.GamePlayCamera.enabled = true;
		}
	}

	public bool IsGuideViewing()
	{
		// Returns true on the first match among: an active mission, quest or challenge guide; a
		// rebuild that is called by the user or is of Total type; a selected building; or a
		// visible build command bar.
		if (null != MissionViewController.Instance && null != MissionViewController.Instance._MissionCompleteGuideView &&
		    MissionViewController.Instance._MissionCompleteGuideView.activeSelf == true)
		{
			return true;
		}
		
		if (null != this._QuestViewController && 
		    null != this._QuestViewController._QuestGuideView &&
		    this._QuestViewController._QuestGuideView.gameObject.activeSelf == true)
		{
			return true;
		}
		
		if (null != this._ChallengeViewController && 
		    null != this._ChallengeViewController._ChallengeGuideView &&
		    this._ChallengeViewController._ChallengeGuideView.gameObject.activeSelf == true)
		{
			return true;
		}
		
		if (null != RebuildUIViewController.Instance)
		{
			if (RebuildUIViewController.Instance.IsCallUser == true ||
			    RebuildUIViewController.Instance.m_eRebuildType == RebuildUIViewController.RebuildType.Total)
			{
				return true;
			}
			
			if (null != RebuildUIViewController.Instance.SelectedBuilding)
			{
				return true;
			}
		}
		
		if (null != TownMainView && 
		    null != TownMainView.BuildCommandBar &&
		    TownMainView.BuildCommandBar.activeSelf == true)
		{
			return true;
		}
		
		return false;
	}
	
	public void ShowProcessing(bool bProcess)
	{
		if (Obj_Processing != null)
		{
			Obj_Processing.SetActive(bProcess);
		}
	}

	//! EventMenu Init
	public void EventMenuInit()
	{
		//이벤트 목록 다시 Get
		UserDataManager.Instance.IsUserLevelChangeForEvent = true;
		// Both surprise package textures are cleared before LoadTexturesReady is called.
		_EventMenuViewController.Tex2D_SurprisePackageImage = null;
		_EventMenuViewController.Tex2D_SurprisePackageBannerImage = null;
		_EventMenuViewController.LoadTexturesReady();
	}

	private void ReqResourceBuildingList(long UserDBKey)
	{
		// The reconnector is fetched before sending so that a successful reply can remove it.
		NetReconnector kNetReconnector = GetComponent<NetReconnector>();
		
		AsyncSocketBase.Send_Process Send_Func = null;
		AsyncSocketBase.Recv_Process Recv_Func = null;
		AsyncSocketBase.Error_Process Error_Func = null;
		
		Send_Func = delegate (AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ Protocol = WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ.CreateInstance();
			
			if (Debug.isDebugBuild == true)
			{
				Debug.Log("WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ");
			}
			
			AsyncSocket.Instance.Send(Protocol, recv_proc);
		};
		
		Recv_Func = delegate (object protocol) 
		{
			ReaL.Protocol ProtocolResult = (ReaL.Protocol) protocol;
			
			if (ProtocolResult.repository_id() == "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK")
			{
				var Protocol = ProtocolResult as WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK;
				
				if (Debug.isDebugBuild == true)
				{
					Debug.Log("WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK");
				}
				
				// The whole resource list is kept on the build controller before the per-building
				// values are applied.
				if (_BuildController != null)
				{
					_BuildController.UserResourceBuildingList = Protocol.m_ResourceInfoList;
				}
				
				for (int i = 0; i < Protocol.m_ResourceInfoList.elementVector.Count; ++i)
				{
					ProductResourceInfo kProductResourceInfo = Protocol.m_ResourceInfoList.elementVector[i];
					
					// Entries whose entity is missing or is not a CollectBuilding come back null
					// from the cast and are skipped.
					CollectBuilding Target = EntityMaster.Instance.GetEntityByDBKey(kProductResourceInfo.m_nBuildingDBKey) as CollectBuilding;
					
					if (Target != null)
					{
						// The building type picks the field: gold mine goes to gold, crystal mine
						// to mana stone, and the earth goddess statue to soul. Any other type is
						// ignored.
						if (kProductResourceInfo.m_eBuildingType == WD_Define.BUILDING_TYPE.BT_GOLDMINE)
						{
							Target.AlreadyHaveResourceGold = kProductResourceInfo.m_nResource;
						}
						else if (kProductResourceInfo.m_eBuildingType == WD_Define.BUILDING_TYPE.BT_CRYSTALMINE)
						{
							Target.AlreadyHaveResourceManaStone = kProductResourceInfo.m_nResource;
						}
						else if (kProductResourceInfo.m_eBuildingType == WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS)
						{
							Target.AlreadyHaveResourceSoul = kProductResourceInfo.m_nResource;
						}
					}
				}
				
				if (kNetReconnector != null)
				{
					// On success the reconnect helper is removed and the network error message
					// hidden, which ends the reconnect flow.
					Destroy(kNetReconnector);
				}
				
				TownMainView.ShowNetErrorMessage(false);
			}
			
			if (ProtocolResult.repository_id() == "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK")
			{
				var Protocol = ProtocolResult as WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK;

				if (TownMaster.Instance != null)
				{
					TownMaster.Instance.DetectTownError(Protocol.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		};
		
		Error_Func = delegate (Exception error)
		{
			Exception Error = error;
		};
		
		AsyncSocket.Instance.AsyncProcess(Send_Func, Recv_Func, Error_Func);
	}

	/// <summary>
	/// 재접속한 후에 진행중인 전장이 존재하는지 확인합니다.
	/// 진행중인 전장이 존재 하면 맨 처음으로 받는 ProcTick 은 버립니다.
	/// </summary>
	/// <param name="bOnlyCheck">확인 하기만 하고 재접속 하지 않음.</param>
	public void RequestCheckPlayingField(long UserDBKey, bool bOnlyCheck = false, bool bEnter = false)
	{
		AsyncSocketBase.Send_Process Send_Func = null;
		AsyncSocketBase.Recv_Process Recv_Func = null;
		AsyncSocketBase.Error_Process Error_Func = null;
				
		Send_Func = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ Protocol
			                                                        = WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ.CreateInstance();
			
			AsyncSocket.Instance.Send(Protocol, recv_proc);
		};
		
		// Only the ACK is handled; any other reply leaves DoAfterCheckExistField uncalled.
		Recv_Func = delegate(object protocol)
		{
			ReaL.Protocol ProtocolResult = (ReaL.Protocol)protocol;
			if (ProtocolResult.repository_id() == "WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK")
			{
				var Protocol = ProtocolResult as WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK;

				if (Debug.isDebugBuild == true)
				{
					Debug.Log("WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK");
				}
			
				UserDataManager.Instance.Existed = Protocol.m_bExisted;
				UserDataManager.Instance.TickTime = Protocol.m_nTickTime;
				UserDataManager.Instance.PvPUnusableGold = Protocol.m_nPlunderableGold;
				UserDataManager.Instance.PvPUnusableMana = Protocol.m_nPlunderableManaStone;
				UserDataManager.Instance.PvPUnusableSoul = Protocol.m_nPlunderableSoul;
				UserDataManager.Instance.PvPUserNick = Protocol.m_szAttackerNick;
				
				// A positive tick gap makes AdvancePvPData send the current turn before the field
				// result is applied.
				if (Protocol.m_nNeedToCurrentTicktime > 0)
				{
					AdvancePvPData.Instance.SendCurrentTurn();
				}

				DoAfterCheckExistField(bOnlyCheck);
			}
		};
		
		Error_Func = delegate(Exception error)
		{
			Exception Error = error;
		};
		
		AsyncSocket.Instance.AsyncProcess(Send_Func, Recv_Func, Error_Func);
	}

	private void DoAfterCheckExistField(bool bOnlyCheck)
	{
		if (UserDataManager.Instance.Existed == 1)
		{
			// Resume time is the server tick count times the frame interval plus the local time
			// since the last check; for example 300 ticks at 0.1 s plus 2.5 s gives 32.5.
			float ElapsedTime = Time.realtimeSinceStartup - GlobalData.Instance.CheckElapsedTime;

			GlobalData.Instance.IsBattleStarted = true;
			GlobalData.Instance.ElaspedTime = EntityMaster.Instance.FrameInterval * UserDataManager.Instance.TickTime + ElapsedTime;
			// Resetting the checkpoint means the next resume only adds time that passes after this
			// point.
			GlobalData.Instance.CheckElapsedTime = Time.realtimeSinceStartup;

			if (DefenceBattleBoard.Instance != null)
			{
				// The board initialises without a reset, enters WaitArrange, stays hidden and then
				// reloads the saved battle state.
				DefenceBattleBoard.Instance.Initialize(false);
				DefenceBattleBoard.Instance.OnStateChange(eBattleState.eState_WaitArrange, 0, true);
				DefenceBattleBoard.Instance.Show(false);
				DefenceBattleBoard.Instance.LoadBattleState();
			}
		}
		else
		{
			// With no battle in progress, the camera, the battle board (initialised with a reset)
			// and the town or tutorial music are restored.
			if (LandCamera.Instance != null)
			{
				LandCamera.Instance.ChangeNormalCamera();
			}

			if (DefenceBattleBoard.Instance != null)
			{
				DefenceBattleBoard.Instance.Initialize(true);
				DefenceBattleBoard.Instance.Show(false);
			}
			
			if (GlobalData.Instance.IsTutorialPlaying == false)
			{
				BGMManager.ChangeBGM(BGMType.Town, false);
			}
			else
			{
				BGMManager.ChangeBGM(BGMType.TutorialTown, false);
			}

			if (bOnlyCheck == false)
			{
				// Resources are requested only when building data has been loaded, because
				// applying them looks up building entities.
				if (UserDataManager.Instance.MyBuildingList != null)
				{
					ReqResourceBuildingList(UserDataManager.Instance.GetUserDBKey());
				}
			}
		}

		// The reconnect completes in both branches unless this call was only a check.
		if (bOnlyCheck == false)
		{
			OnCompleteReconnect();
		}
	}

	/// <summary>
	/// 건물 메뉴 전부 꺼준다.
	/// </summary>
	public void OffAllBuildingMenu(bool bChangeView = false)
	{
		// Assumes RebuildUIViewController.Instance exists whenever the view and its controller do.
		// The selection is cleared before the menus close and the selection is reset; the switch
		// to the TownMenu view is optional.
		if (TownMainView != null && TownMainView._GamePlayViewController != null)
		{
			RebuildUIViewController.Instance.SelectedBuilding = null;
			TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true, true, false);
			TownMainView._GamePlayViewController.ResetSelectBuilding();

			if (bChangeView == true)
				TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
		}
	}
}
