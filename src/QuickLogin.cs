/*
 * Runs an automatic login retry as a component added to a caller's GameObject, ending by removing
 * itself with a Timeout failure, a server NAK, or a success callback. Update waits TRY_INTERVAL
 * seconds between attempts and starts one only while no attempt is in flight; DoQuickLogin picks
 * the account type and ReqUserLogin sends the login request. The ACK handler loads user, shield,
 * community, event and tutorial data into the shared managers but does not finish the login.
 * Sending the request stores this instance in GlobalData.QuickInstance with LoginArea.Quick, so
 * the end-of-login notification handler can call RequestCheckPlayingField, whose ACK reports
 * whether a battle is in progress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TBL;
using ReaL;
using ReaL.Network;

public class QuickLogin : MonoBehaviour
{
	/// <summary>
	/// Received_NAK comes with the server's error code and protocol group name; Timeout always
	/// comes with code 0 and an empty string.
	/// </summary>
	public enum FailType
	{
		Received_NAK,
		Timeout,
	}


	public delegate void OnFailure(FailType eType, Int16 ErrorCode, string szProtocolType);
	public delegate void OnSuccess(bool bExistBattleField);

	public const float TRY_INTERVAL = 2.0f;
	/// <summary>
	/// Absolute deadline on the Time.realtimeSinceStartup clock, not a duration; StartQuickLogin
	/// sets it.
	/// </summary>
	public float Timeout = 0;

	public OnSuccess	onSuccess;
	public OnFailure	onFailure;

	private float CurTime;
	private float PrevTryTime;

	/// <summary>
	/// True from the moment an attempt starts until Disconnected or the send error handler clears
	/// it; while true, Update starts no new attempt.
	/// </summary>
	private bool bQuickLoginning = false;

	/// <summary>
	/// Returns any QuickLogin already on kCaller unchanged, so a second call neither resets its
	/// deadline nor replaces its callbacks. Example: fTimeout 10 at realtime 100 gives Timeout 110.
	/// </summary>
	public static QuickLogin StartQuickLogin(GameObject kCaller, float fTimeout = 0.0f, OnSuccess onCompleteFunc = null, OnFailure onFailedFunc = null)
	{
		QuickLogin kLogin = kCaller.GetComponent<QuickLogin>();
		if(kLogin != null)
			return kLogin;

		kLogin = kCaller.AddComponent<QuickLogin>();
		kLogin.Initialize();
		kLogin.Timeout = Time.realtimeSinceStartup + fTimeout;
		kLogin.onSuccess = onCompleteFunc;
		kLogin.onFailure = onFailedFunc;

		return kLogin;
	}

	void Initialize()
	{
		CurTime = 0;
		// Starting the interval now delays the first attempt by TRY_INTERVAL, so an fTimeout under
		// 2 seconds times out before any attempt is made.
		PrevTryTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		// The deadline is checked before a retry can start, and Destroy removes only this
		// component, not the caller's GameObject.
		if(Time.realtimeSinceStartup >= Timeout)
		{
			if(onFailure != null)
				onFailure(FailType.Timeout, 0, string.Empty);

			GameObject.Destroy(this);
			return;
		}

		//QuickLogin을 제어
		if(Time.realtimeSinceStartup - PrevTryTime >= TRY_INTERVAL 
			&& bQuickLoginning == false)
		{
			// The flag is set before sending so the next frame cannot start a second attempt;
			// PrevTryTime is reset afterwards so the next try waits another full interval.
			bQuickLoginning = true;
			DoQuickLogin();
			PrevTryTime = Time.realtimeSinceStartup;
		}
	}
	public void Disconnected(AsyncNetwork.DisconnectReason eReason)
	{
		// Clearing the flag lets Update retry once TRY_INTERVAL has passed since the last attempt.
		bQuickLoginning = false;
		if(Debug.isDebugBuild == true)
        {
			Debug.Log("QuickLogin Disconnected");
		}
	}

    void DoQuickLogin()
    {
		if(Debug.isDebugBuild == true)
        {
			Debug.Log("QuickLogin Doing... ");
		}

		// With phone auto-login the guest account uses the session's player ID; otherwise the
		// stored mMyID serves as both user ID and channel ID.
		if(GlobalData.Instance.PhoneAutoLogin == true)
		{
			ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, SolriTroSession.GetInstance().GetPlayerID(), string.Empty, string.Empty);
		}
        else
        {
			ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_STANDALONE, GlobalData.Instance.mMyID, GlobalData.Instance.mMyID, string.Empty);
		}
	}
	/// <summary>
	/// Registers send, receive and error delegates with AsyncSocket.AsyncProcess, which calls send
	/// with the receive delegate to pass along with the protocol.
	/// </summary>
	public void ReqUserLogin(WD_Define.ACCOUNT_TYPE eType, string UserID, string ChannelID, string GameToken)
	{
        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Recv_Process recv = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate (AsyncSocketBase.Recv_Process recv_proc) 
		{
            WD_ProtocolAuth.CGS_USER_LOGIN_REQ protocol = WD_ProtocolAuth.CGS_USER_LOGIN_REQ.CreateInstance();
            protocol.eAccountType = eType;
            protocol.m_szPID = UserID;
            protocol.m_szGameToken = GameToken;
            protocol.m_IsSimpleLogin = 1; // SimpleLogin

            if(Debug.isDebugBuild == true)
            {
                Debug.Log("ProtocolAuth.CGS_USER_LOGIN_REQ()");
            }
            // These two assignments route the later end-of-login notification back to this
            // instance's RequestCheckPlayingField.
            GlobalData.Instance.ChangeLoginArea(LoginArea.Quick);
			GlobalData.Instance.QuickInstance = this;

            AsyncSocket.Instance.Send(protocol, recv_proc);
        };

        recv = delegate (object protocol) 
		{
			Protocol data = (Protocol)protocol;
            // The ACK only loads data; this component stays alive until the playing-field check
            // finishes or the timeout fires.
            if(data.repository_id() == "WD_ProtocolAuth.GSC_USER_LOGIN_ACK")
			{
				WD_ProtocolAuth.GSC_USER_LOGIN_ACK protoAck = (protocol as WD_ProtocolAuth.GSC_USER_LOGIN_ACK);
				UserDataManager.Instance.MyBaseInfo				= protoAck.m_UserBase;
				UserDataManager.Instance.MyEventInfo			= protoAck.m_UserEventInfo;
				if(GlobalData.Instance != null)
					GlobalData.Instance.m_PlayerPrefs_NewUserReward = 1;

				if(protoAck.m_UserCommunity != null)
                {
					UserDataManager.Instance.MyCommunityInfo		= protoAck.m_UserCommunity;
					// The three minigame and stage timers restart at the current realtime whenever
					// community data arrives.
					GlobalData.Instance.StageKeyStartTime			= Time.realtimeSinceStartup;
					GlobalData.Instance.MinigameMine_StartTime		= Time.realtimeSinceStartup;
					GlobalData.Instance.MinigameThief_StartTime		= Time.realtimeSinceStartup;
				}
				
				var MyDataPrev = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetMyData(protoAck.m_UserData);
				UserDataManager.Instance.SetBoosterEndDate(UserDataManager.Instance.MyDataInfo.m_nBuffRemainSec_1);

				if(protoAck.m_UserHeroTeam != null)
                {
					UserDataManager.Instance.MyHeroTeam				= protoAck.m_UserHeroTeam;
				}

				//새로 들어온 buff
				//넣어주기전 체크 한번 필요 
				if(protoAck.m_UserData.m_nBuffIndex_2 > 0 &&
					protoAck.m_UserData.m_nBuffRemainSec_2 > 0)
				{
                    WD_Struct.BuffInfo buffInfo = new WD_Struct.BuffInfo();
                    buffInfo.m_nBuffIndex = protoAck.m_UserData.m_nBuffIndex_2;
                    buffInfo.m_fRemainSec = protoAck.m_UserData.m_nBuffRemainSec_2;

					UserDataManager.Instance.MyShield = buffInfo;
					if(TownMaster.Instance != null)												TownMaster.Instance.CheckNowActiveShield();
					////PNS 쉴드 스타트 
					SolriTroSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_30Minute);
					SolriTroSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_1Minute);
					// Both pending shield pushes were cancelled above, so at most one is
					// scheduled. Example: 2000 seconds left schedules the 30-minute warning in 200
					// seconds; 500 left schedules the 1-minute warning in 440; under 60 schedules
					// nothing.
					if(buffInfo.m_fRemainSec >= 1800)
					{
						SolriTroSDKManager.Instance.SendPNSToMine(PushManager.PushType.Shield_Remain_30Minute, TableManager.GetETCString(350001702), 0, (int)(buffInfo.m_fRemainSec - 1800));
					}
					else if(buffInfo.m_fRemainSec >= 60)
					{
						SolriTroSDKManager.Instance.SendPNSToMine(PushManager.PushType.Shield_Remain_1Minute, TableManager.GetETCString(350001703), 0, (int)(buffInfo.m_fRemainSec - 60));
					}
				}

				//출첵보상 열림 ( 초성으로 옮김) 
				if(protoAck.m_UserCommunity != null && protoAck.m_UserCommunity.m_byAttendanceView == 1)    GlobalData.Instance.IsAttendanceOpen = false;
                else if(protoAck.m_UserCommunity != null)                                                   GlobalData.Instance.IsAttendanceOpen = true;


                if(BuilderController.Instance != null)                                                                       BuilderController.Instance.ReLoad(UserDataManager.Instance.MyEventInfo.kList);

                if(TownMaster.Instance != null)
                {
					TownMaster.Instance.AllGameViewInit();
					TownMaster.Instance.EventMenuInit();
                    if(TownMaster.Instance.TownMenuView != null)                                                                TownMaster.Instance.TownMenuView.SetBuilderCount();
				}

                if(ChatController.Instance != null)                                                     ChatController.Instance.ReqChatChannelList();

				//기본 길드 서버 커넥트
				if(GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED &&
					GuildSocket.Instance != null)
				{
					GuildSocket.Instance.ConnectToGuildServer(GuildSocket.Instance.mServerIP, (short)GuildSocket.Instance.mServerPort, UserDataManager.Instance.GetUserDBKey(), GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);
				}

                // Each event tutorial in the ACK is added in list order.
                for(int i = 0; i < protoAck.m_UserEventTutorial.m_kEventTutorialList.elementVector.Count; i++)
				{
					ResidentShilia.AddEventTutorial( protoAck.m_UserEventTutorial.m_kEventTutorialList.elementVector[i] );
				}
            }

			// A NAK reports the server error code and removes the component, ending the retry
			// loop.
			if(data.repository_id() == "WD_ProtocolAuth.GSC_USER_LOGIN_NAK")
			{
				WD_ProtocolAuth.GSC_USER_LOGIN_NAK protoNak = (protocol as WD_ProtocolAuth.GSC_USER_LOGIN_NAK);
				if(onFailure != null)
					onFailure(FailType.Received_NAK, protoNak.m_wErrorCode, "WD_ProtocolAuth");

				GameObject.Destroy(this);
			}
        };

        error = delegate (System.Exception ex) 
		{
			// Only the in-flight flag is cleared, so Update retries after the interval.
			bQuickLoginning = false;
        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);
	}

    #region highlight Reaming Data
    /// <summary>
    /// Merges a building notification into the stored lists, creating them if missing. Entries in
    /// the list are matched by m_nBuildingDBKey: a match is overwritten in place, otherwise the
    /// incoming entry is appended.
    /// </summary>
    public void GSC_BUILDING_LIST_NTF(WD_ProtocolTown.GSC_BUILDING_LIST_NTF kProtocol)
	{
        if (UserDataManager.Instance.MyBuildingList == null)
        {
            UserDataManager.Instance.MyBuildingList = new WD_Struct.UserBuildingList();
        }
        else
        {

            // Null entries are removed first so the Find lambdas below never read a key from a
            // null element; walking backwards keeps RemoveAt from skipping the next index.
            for (int i = UserDataManager.Instance.MyBuildingList.elementVector.Count - 1; i >= 0; i--)
            {
                if (UserDataManager.Instance.MyBuildingList.elementVector[i] == null)
                    UserDataManager.Instance.MyBuildingList.elementVector.RemoveAt(i);
            }
        }

        if (UserDataManager.Instance.MyBuildObstacleList == null)
        {
            UserDataManager.Instance.MyBuildObstacleList = new WD_Struct.UserBuildingList();
        }
        else
        {

            for (int i = UserDataManager.Instance.MyBuildObstacleList.elementVector.Count - 1; i >= 0; i--)
            {
                if (UserDataManager.Instance.MyBuildObstacleList.elementVector[i] == null)
                    UserDataManager.Instance.MyBuildObstacleList.elementVector.RemoveAt(i);
            }
        }

        foreach (var kBuildingInfo in kProtocol.m_UserBuildingList.elementVector)
        {
            var buildingInfo = UserDataManager.Instance.MyBuildingList.elementVector.Find(x => x.m_nBuildingDBKey == kBuildingInfo.m_nBuildingDBKey);
            if (buildingInfo != null)
            {
                buildingInfo.CopyFrom(kBuildingInfo);
            }
            else
            {
                if (kBuildingInfo != null)
                    UserDataManager.Instance.MyBuildingList.elementVector.Add(kBuildingInfo);
            }

            // A building in BS_DELETE state with zero seconds left is also recorded in the
            // obstacle list, updated in place if its key is already there.
            if (kBuildingInfo != null && kBuildingInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_DELETE && kBuildingInfo.m_nRemainBuildSec == 0)
            {
                //삭제중...
                var buildTileData = UserDataManager.Instance.MyBuildObstacleList.elementVector.Find(x => x.m_nBuildingDBKey == kBuildingInfo.m_nBuildingDBKey);
                if (buildTileData == null)
                {
                    UserDataManager.Instance.MyBuildObstacleList.elementVector.Add(kBuildingInfo);
                }
                else
                {
                    buildTileData.CopyFrom(kBuildingInfo);
                }
            }
        }
    }

    public void GSC_SOLDIER_LIST_NTF(WD_ProtocolTown.GSC_SOLDIER_LIST_NTF kProtocol)
	{
		// Both lists are replaced by the notification's objects, not merged.
		UserDataManager.Instance.MySoldierList		= kProtocol.m_kSoldierList;
		UserDataManager.Instance.MyGuildSoldierList		= kProtocol.m_kGuildSoldierList;
	}
	public void GSC_QUEST_LIST_NTF(WD_ProtocolTown.GSC_QUEST_LIST_NTF kProtocol)
    {
        // All four quest lists are emptied, so the notification fully replaces earlier quest
        // state.
        QuestManager.Instance.MyQuestList.Clear();
        QuestManager.Instance.MyQuestList_Normal.Clear();
        QuestManager.Instance.MyQuestList_Challenge.Clear();
        QuestManager.Instance.MyQuestList_Mission.Clear();

        for (int i = 0; i < kProtocol.m_UserQuests.elementVector.Count; i++)
        {
            var Base = TableManager.GetQuestBase(kProtocol.m_UserQuests.elementVector[i].m_QuestIndex);
            // Quests whose index has no table entry are skipped silently.
            if (Base == null)
                continue;

            QuestManager.Instance.AddQuest(kProtocol.m_UserQuests.elementVector[i], false);
        }
        // Set after normal quests but before missions are added.
        QuestManager.Instance.IsLoadedMyQuestList = true;

        //미션도
        for (int i = 0; i < kProtocol.m_kMissionList.elementVector.Count; ++i)
        {
            var Base = TableManager.GetQuestBase(kProtocol.m_kMissionList.elementVector[i].m_QuestIndex);
            if(Base == null)
                continue;

            QuestManager.Instance.AddQuest(kProtocol.m_kMissionList.elementVector[i], false, true);
        }

        QuestManager.Instance.MyQuestDayBonus = kProtocol.kAddDailyInfo;
        QuestManager.Instance.MyQuestWeekBonus = kProtocol.kAddWeekInfo;
        QuestManager.Instance.MyQuestMonthBonus = kProtocol.kAddMonthInfo;

        // Uses the device's local clock, not a server time.
        GlobalData.Instance.Date_Month = DateTime.Now.Month;
        GlobalData.Instance.Date_Day = DateTime.Now.Day;
        GlobalData.Instance.Date_DayOfWeek = DateTime.Now.DayOfWeek.ToString();
    }
    #endregion

    /// <summary>
    /// Sends the playing-field check; the UserDBKey argument is not placed in the request. Its ACK
    /// ends the quick login.
    /// </summary>
    public void RequestCheckPlayingField(Int64 UserDBKey)
	{
        // send handler
        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Recv_Process recv = null;
        AsyncSocketBase.Error_Process error = null;
        send = delegate (AsyncSocketBase.Recv_Process recv_proc) 
		{
			WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ protocol = WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ.CreateInstance();
            if(Debug.isDebugBuild == true)
            {
                Debug.Log("LoginScene : WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ()");
            }
            AsyncSocket.Instance.Send(protocol, recv_proc);
        };

        recv = delegate (object protocol) 
		{
			Protocol data = (Protocol)protocol;
            if(Debug.isDebugBuild == true)
            {
                Debug.Log("LoginScene : [RECV] : " + protocol.ToString());
            }
            if(data.repository_id() == "WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK")
			{
				WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK protoAck = ( protocol as WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK );
                if(Debug.isDebugBuild == true)
                {
                    Debug.Log( "SBC_CHECK_EXIST_PLAYING_GAME_ACK" );
                }

				UserDataManager.Instance.Existed				= protoAck.m_bExisted;
				UserDataManager.Instance.TickTime				= protoAck.m_nTickTime;
				UserDataManager.Instance.PvPUnusableGold		= protoAck.m_nPlunderableGold;
				UserDataManager.Instance.PvPUnusableMana		= protoAck.m_nPlunderableManaStone;
				UserDataManager.Instance.PvPUnusableSoul		= protoAck.m_nPlunderableSoul;
				UserDataManager.Instance.PvPUserNick			= protoAck.m_szAttackerNick;

				// A positive value asks AdvancePvPData to send the current turn before success is
				// reported.
				if(protoAck.m_nNeedToCurrentTicktime > 0)
                {
					AdvancePvPData.Instance.SendCurrentTurn();
				}

				// m_bExisted above zero becomes true; the component then removes itself.
				if(onSuccess != null)
					onSuccess(((protoAck.m_bExisted > 0) ? true : false));
				GameObject.Destroy(this);
			}
        };

        // Errors are ignored here, and since the in-flight flag stays set, only the timeout ends
        // the component.
        error = delegate (System.Exception ex) {
        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);
    }
}
