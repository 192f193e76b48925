/*
 * Runs one battle scene as a Unity component that publishes itself through the static Instance
 * field and coordinates many singleton managers. Awake loads tables and terrain. Start2 builds the
 * defending buildings and enters Wait or Arrange. ChangeBattleState applies the UI for each stage
 * from Wait through Arrange, BattleAni, Battle and the end states, and copies the state into
 * NetBattleData. Each Update runs CheckTimer, which moves between stages on elapsed time and
 * detects the end of the battle. LateUpdate pumps the touch dispatcher, whose callbacks place
 * units, steer heroes, use skills and collect crystal pickups, while live PvP actions go to the
 * server as requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using WD_Define;
using GameCore;
using EntitySystem;

/// <summary>
/// Awake stores this object in the static Instance field and OnDestroy clears it. The sub-UI
/// components referenced below are wired in the inspector, and this class calls their Awake2 and
/// Start2 hooks itself in a fixed order, so adding a sub-UI means adding it to those call lists as
/// well.
/// </summary>
public class NewBattleMaster : MonoBehaviour
{
    /// <summary>
    /// The declaration order is the order of progress through a battle. Code compares states with
    /// &gt;= (hiding the soldier warning from BattleAni onward, the early exit from BattleEndEffect
    /// onward in OnFinishedQuickLogin, and ClearWaitReinforce from Battle onward), so inserting or
    /// reordering members changes those checks.
    /// </summary>
    public enum BattleState
    {
        None,
        Wait,           // 처음 입장하여 공격자가 준비를 기다리는 시간
		Arrange,		// 공격자가 준비하는 시간,
		BattleAni,		// 실제 전투가 시작하기 전에 대기군대를 출격하는 시간 혹은 기본 유닛을 출격하여 적정 동선을 파악하는 시간,
		Battle,			// 실 전투 시간
		BattleEndWait,	// 실 전투 종료 후 대기 시간
		BattleEndEffect, // 실 전투 종료 후 연출 시간( 승리/패배/Destroy Rate Text)
		BattleEnd,		// 전투 종료,
		Replay,			// Battle 전투데이타로부터 Replay시 사용
    }
    /// <summary>
    /// Records what a long press should do to the selected defence building's security area.
    /// OnTouchBegan and OnTouchEnded set it, OnTouchPressed carries it out once the hold time
    /// passes, and each action sets it back to NONE.
    /// </summary>
    public enum SECURITY_STATE
    {
        NONE = 0,
        SET_UP = 1,
        CLEAR = 2,
    }
    /// <summary>
    /// Awake calls Awake2 on the eight references from Inst_Base through Inst_Replay. Start2 calls
    /// Start2 on seven of them; Inst_DestroyRate is not among them. Each must be assigned in the
    /// inspector before either call.
    /// </summary>
    public NewBattleUI_Base Inst_Base;
    public NewBattleUI_BattleSetting Inst_BattleSetting;
    public NewBattleUI_InBattle Inst_InBattle;
    public NewBattle_BattleNotice Inst_BattleNotice;
    public NewBattle_DestroyRate Inst_DestroyRate;
    public NewBattleUI_Plunder Inst_Plunder;
    public BattleNetReconnectView Inst_ReconnectView;
    public BattleReplayUIViewController Inst_Replay;
    /// <summary>
    /// When this is left unassigned, Awake builds it from a bundled prefab and parents it under
    /// kUICamera, so kUICamera must be set in that case.
    /// </summary>
    public BattleEmoticonUIViewController Inst_Emoticon;

    public Camera kUICamera;

    /// <summary>
    /// When true, this skips terrain loading, load-complete and bunker requests, PvP tracking of
    /// destroyed entities and several timer checks. It also hides the timer, exit and emoticon UI.
    /// </summary>
    public bool IsTutorialMode = false;
    // 공격군이 생성한 유닛의 수
    [NonSerialized]
    [HideInInspector]
    public int GenerateCount = 0;
    // 방어군이 생성한 유닛의 수( 디버그 용도 )
    [NonSerialized]
    [HideInInspector]
    public int GenerateCountForDefender = 0;

    public static NewBattleMaster Instance;

    /// <summary>
    /// In this class the field is written only by ChangeBattleState, which also copies the value
    /// into NetBattleData.Instance.mBattleState so the two stay equal.
    /// </summary>
    public BattleState mBattleState = BattleState.None;
    /// <summary>
    /// These defaults are replaced in Awake by table strings and serve as the unit suffixes
    /// appended by SecondToViewTime.
    /// </summary>
    private string szDayString = "d";
    private string szHourString = "h";
    private string szMinuteString = "m";
    private string szSecondString = "s";
    /// <summary>
    /// True while a held press keeps placing units. Update places one unit each time
    /// PlacementIdleTime runs out. OnTouchEnded clears the flag on its normal path, and
    /// SetGenerateMode sets it directly.
    /// </summary>
    private bool IsGenerationMode = false;
    private bool IsTouchMoved = false;
    /// <summary>
    /// OnTouchPressed compares Time.time against this value and only enters generation mode once
    /// the press has lasted more than 0.1 s.
    /// </summary>
    private float TouchBeganTime = 0f;
    private bool DisableInputEvent = false;    // UI를 누른 경우는 BattleScene에서 Input을 받지 않음.

    [NonSerialized]
    [HideInInspector]
    public float PlacementIdleTime = BASE_PLACEMENT_IDLE_TIME;
    // 전투준비중 유닛 갯수만큼 유닛을 생산하는 시간( 터치/클릭한뒤 유지하면 이시간내에 유닛을 생산한다 )
    private static float BASE_PLACEMENT_IDLE_TIME = 0.1f;
    // 전투중 유닛 갯수만큼 유닛을 생산하는 시간( 터치/클릭한뒤 유지하면 이시간내에 유닛을 생산한다 )
    private static float BATTLE_PLACEMENT_IDLE_TIME = 0.1f;

    /// <summary>
    /// Start2 assigns the began, pressed and ended callbacks only outside replay mode, so a replay
    /// gets no touch handling. LateUpdate pumps the dispatcher, and only while no UI object is
    /// hovered.
    /// </summary>
    private GameCore.TouchDispatcher Dispatcher = new GameCore.TouchDispatcher();
    private Vector3 TouchBeganPos = Vector3.zero;
    private Vector3 TouchPressPos = Vector3.zero;
    private Vector3 TouchMovedPos = Vector3.zero;

    private DateTime TimeToCheck = DateTime.Now;

    [NonSerialized]
    [HideInInspector]
    public bool mFromFindAnother = false;

    /// <summary>
    /// ReleaseObstacle adds unique keys to these lists during live PvP when not in replay or
    /// tutorial mode. NetUpdate empties both lists once the socket is connected and the player is
    /// logged in.
    /// </summary>
    private List<long> DestroyUnitList = new List<long>();
    private List<long> DestroyBuildingList = new List<long>();
    /// <summary>
    /// Makes the auto-start in the Arrange branch of CheckTimer fire once: after the arrange time
    /// runs out it is set true and the check is not repeated.
    /// </summary>
    private bool bProcessedAutoStart = false;
    /// <summary>
    /// Reused for every ATT_SELF query in GetSkillTargetType. Callers therefore share one list
    /// object whose contents are replaced on the next ATT_SELF call.
    /// </summary>
    private BetterList<EntitySystem.Entity> kBetterList = new BetterList<EntitySystem.Entity>();
    [NonSerialized]
    [HideInInspector]
    public float _BattleEndIdleTime = 0f;           // Result패킷을 보낸 타이밍( 0=패킷을 보내지 않은상태 )
    /// <summary>
    /// Countdown in seconds between battle-state notifications in CheckUpdateBattleState. It starts
    /// at zero, so the first check sends immediately.
    /// </summary>
    private float mSendStateTime;
    [NonSerialized]
    [HideInInspector]
    public bool IsLoadComplete;
    private bool mIsBotEnter;
    /// <summary>
    /// Random delay drawn in the Arrange state for live PvP. CheckPvPBotEnter counts it down and
    /// treats the bot defender as joined when it crosses zero.
    /// </summary>
    private float mBotEnterableTime;

    /// <summary>
    /// Set by IsRemainReinforce when the attackers are wiped out but a reinforcement can still
    /// come. While it is true, CheckTimer does not end the battle because of the attackers' deaths.
    /// </summary>
    private bool mIsWaitReinforce = false;
    /// <summary>
    /// Seconds spent waiting for reinforcement. It is advanced by LogicUpdate's DeltaTime, not by
    /// Time.deltaTime.
    /// </summary>
    private float mWaitStartReinforceTime;
    /// <summary>
    /// The last whole second shown in the reinforcement countdown message. The value -1 forces the
    /// first message, because no real remaining second equals it.
    /// </summary>
    private int mWaitStartReinforcePrevSecond = -1;

    /// <summary>
    /// Seconds left until CheckMakeCrystalEnergy spawns the next world crystal.
    /// MakeCrystalEnergyGenerateTime reloads it from the elapsed-time brackets.
    /// </summary>
    private float mCrystalEnergyGenerateTime; // 크리스탈 에너지 생성 시간

    /// <summary>
    /// Crystal pickups currently on the field. Entries leave the list when they expire in
    /// CheckRemoveCrystalEnergyList or are tapped in CheckGainCrystalEnergy.
    /// </summary>
    private List<CrystalEnergy> mCrystalEnergyList = new List<CrystalEnergy>();

    public SECURITY_STATE mSecurity_State = SECURITY_STATE.NONE;
    /// <summary>
    /// Seconds the current press has been held toward a security-area action. OnTouchBegan resets
    /// it and OnTouchPressed adds Time.deltaTime.
    /// </summary>
    private float fSecurityTime = 0.0f;
    /// <summary>
    /// The field point captured in OnTouchBegan. The security area is later set there, so the
    /// position does not follow the finger during the hold.
    /// </summary>
    private Vector3 vTempSecurityAreaPos = Vector3.zero;

    /// <summary>
    /// Tables are loaded first because the string lookups below read from them. The static Instance
    /// is published only after the sub-UI Awake2 calls, so during those calls
    /// NewBattleMaster.Instance does not yet point at this object.
    /// </summary>
    private void Awake()
    {
        TableManager.LoadTable();
        GlobalData.Instance.LoadBundleData();
        // A single test forces the tutorial flag off before anything else reads it.
        if( NetBattleData.Instance.IsSingleTest() )
        {
            GlobalData.Instance.IsTutorialPlaying = false;
        }

        szDayString = TableManager.GetETCString(350000117, eRegionCode.NONE);
        szHourString = TableManager.GetETCString(350000118, eRegionCode.NONE);
        szMinuteString = TableManager.GetETCString(350000119, eRegionCode.NONE);
        szSecondString = TableManager.GetETCString(350000120, eRegionCode.NONE);

        if (Inst_Emoticon == null)
        {
            UnityEngine.GameObject EmoticonPrefab = BundleResources.Load("Prefab/GUI/Battle/BattleEmoticon") as UnityEngine.GameObject;
            UnityEngine.GameObject obj = UnityEngine.GameObject.Instantiate(EmoticonPrefab) as UnityEngine.GameObject;
            Inst_Emoticon = obj.GetComponent<BattleEmoticonUIViewController>();

            // Parenting comes first, and the prefab's local position and unit scale are applied
            // afterwards, so the emoticon keeps its prefab offset relative to the UI camera.
            Inst_Emoticon.transform.parent = kUICamera.transform;
            Inst_Emoticon.name = "10.BattlEmoticon";

            Inst_Emoticon.SettingCamera(kUICamera);
            Inst_Emoticon.transform.localPosition = EmoticonPrefab.transform.localPosition;
            Inst_Emoticon.transform.localScale = Vector3.one;
        }


        // The tutorial-defence check runs after the single-test one, so when both are true the
        // player ends up as defender.
        if( NetBattleData.Instance.IsSingleTest() )
        {
            NetBattleData.Instance.IsAttacker = true;
        }
        if( NetBattleData.Instance.IsTutorialDefence() )
            NetBattleData.Instance.IsAttacker = false;

        Inst_Base.Awake2();
        Inst_BattleSetting.Awake2();
        Inst_InBattle.Awake2();
        Inst_BattleNotice.Awake2();
        Inst_DestroyRate.Awake2();
        Inst_Plunder.Awake2();
        Inst_ReconnectView.Awake2();
        Inst_Replay.Awake2();
        
        TimeToCheck = DateTime.Now;

        DateTime TimeToCheck2 = DateTime.Now;
        TimeSpan span = TimeToCheck2 - TimeToCheck;

        IsLoadComplete = false;

        // Published here so that Start, the terrain callbacks and the other managers can reach
        // this object through NewBattleMaster.Instance.
        Instance = this;

        GlobalData.Instance.mSceneType = eSceneType.BATTLE;

        // PvE and guild-war battles load a stage terrain chosen by stage index, and every other
        // type only builds the pathfinder map. Tutorial mode skips all three.
        if (IsTutorialMode == false)
        {
            if (NetBattleData.Instance.mBattleType == eBattleType.eBattle_PvE)
            {
                TerrainManager.Instance.ChangePvETerrain(NetBattleData.Instance.PvEStageIndex, LandCamera.Instance, false, false);
            }
            else if (NetBattleData.Instance.mBattleType == eBattleType.eBattle_GuildWar)
            {
                TerrainManager.Instance.ChangeGuildWarTerrain(NetBattleData.Instance.GuildWarStageIndex, LandCamera.Instance, false, false);
            }
            else
            {
                Pathfinder.Instance.CreateMap();
            }
        }
    }


    /// <summary>
    /// Finishes setup once the terrain has opened. It sends the attacker or defender load-complete
    /// request (each returns unless this is a live, non-replay, non-tutorial PvP battle), starts a
    /// replay or the opening zoom, and then marks the battle as loaded.
    /// </summary>
    public void OnFinishedTerrainOpen()
    {
        if (NetBattleData.Instance.IsAttacker == true)
        {
            ReqLoadComplete();
        }
        else
        {
            ReqDefenderLoadComplete();
        }
        if (NetBattleData.Instance.IsReplayMode == true)
        {
            NetBattleData.Instance.StartReplayImmediate();
        }
        else
        {
            if (IsTutorialMode == false && NetBattleData.Instance.IsSingleTest() == false && NetBattleData.Instance.IsTutorial() == false)
            {
                TileLayerHelper.Instance.StartZoom(LandCamera.Instance);
            }
        }

        // Clears the socket's stop flag so queued network procedures may run again.
        AsyncSocket.Instance.StopProcedure = false;

        // Records the frame from which the Wait-state timer is measured. A current frame of 0 is
        // stored as 1, so the saved start frame is nonzero once this has run.
        EntityMaster.Instance.WaitArrangeStartFrame = EntityMaster.Instance.CurrentFrame;

        if (EntityMaster.Instance.WaitArrangeStartFrame == 0)
        {
            EntityMaster.Instance.WaitArrangeStartFrame = 1;
        }

        NetBattleData.Instance.BattleLoadComplete = true;

        // For a live PvP defender outside replay, the camera switches to PvP mode only when
        // UserDataManager reports Existed == 1, and the realtime PvP panel is shown either way.
        if (NetBattleData.Instance.IsNetPvPType() &&
           NetBattleData.Instance.IsAttacker == false &&
           NetBattleData.Instance.IsReplayMode == false)
        {   //활성화된 LandCamera setting 떄문에 Replay/Find버튼 terrain 완료후에 해줌
            if (LandCamera.Instance != null && UserDataManager.Instance.Existed == 1)
            {
                LandCamera.Instance.ChangePvPCamera();
            }
            NewBattleUI_Base.Instance.Obj_RealtimePvP.gameObject.SetActive(true);
        }

        // A live PvP attacker gets the realtime PvP panel hidden once the terrain is ready.
        if (NetBattleData.Instance.IsNetPvPType() &&
            NetBattleData.Instance.IsAttacker == true)
        {//Find버튼 terrain 완료후에 해줌
            NewBattleUI_Base.Instance.Obj_RealtimePvP.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The camera is reset even when Start2 returns early on the merged town/battle scene path.
    /// </summary>
    private void Start()
    {
        Start2();

        LandCamera.Instance.ResetCamera();
    }

    /// <summary>
    /// Most of the scene setup runs here. The order matters: the initial state is entered before
    /// the buildings are instantiated, and the buildings are added to EntityMaster before the
    /// placement area and obstacles are recalculated.
    /// </summary>
    private void Start2()
    {
        UICamera.doUpdate = true;

        // With the merged town/battle scene outside the battle tutorial, none of the setup below
        // runs from here. In that case the sub-UI Start2 calls, touch callbacks and building
        // creation do not happen in this method.
        if (GlobalData.Instance.IsUseMergeTownBattleScene == true && GlobalData.Instance.IsBattleTutorial == false)
        {
            return;
        }

        // battle 들어오기전에 도착한 패킷이 남아있어 drop 될수 있어 막음 
        AsyncSocket.Instance.mNetSendAfterAck = false;

        Inst_Base.Start2();
        Inst_BattleSetting.Start2();
        Inst_InBattle.Start2();
        Inst_BattleNotice.Start2();
        Inst_Plunder.Start2();
        Inst_ReconnectView.Start2();
        Inst_Replay.Start2();

        mBotEnterableTime = 0f;
        mIsBotEnter = false;

        // These battle types skip the waiting stage and start in Arrange. Every other type, such
        // as live PvP, begins in Wait until the timer in CheckTimer or the player starts
        // arranging.
        if( NetBattleData.Instance.IsSingleTest() ||
            NetBattleData.Instance.IsNetPvEType() ||
            NetBattleData.Instance.IsTutorial() ||
            NetBattleData.Instance.IsNetDefencePvEType() ||
            NetBattleData.Instance.IsNetGuildWarType())
        {
            ChangeBattleState(BattleState.Arrange);
        }
        else
        {
            ChangeBattleState(BattleState.Wait);
        }

        if (IsTutorialMode == true)
        {
            NewBattleUI_Base.Instance.ShowBattleLoadingUI(false);
        }

        if (NetBattleData.Instance.IsReplayMode == false)
        {
            // Only a non-replay battle registers touch handling, which is why replays ignore taps.
            Dispatcher.BeganDelegate = new GameCore.TouchDispatcher.TouchDelegate(OnTouchBegan);
            Dispatcher.EndedDelegate = new GameCore.TouchDispatcher.TouchDelegate(OnTouchEnded);
            Dispatcher.PressedDelegate = new GameCore.TouchDispatcher.TouchDelegate(OnTouchPressed);
        }

        BattleDebugger.Instance.CalculateMapObjects();

        // Creates every defending building from NetBattleData and registers it with EntityMaster
        // before the placement area and obstacle layers below are computed.
        SettingBattleBuildings();

        TileLayerHelper.Instance.CalculatePlacementArea();
        TileLayerHelper.Instance.ReloadObstacles(false);

        if (NetBattleData.Instance.IsReplayMode == true)
        {
            NetBattleData.Instance.StartReplayImmediate();
        }
        else
        {
            if (IsTutorialMode == false && NetBattleData.Instance.IsSingleTest() == false && NetBattleData.Instance.IsTutorial() == false)
            {
                TileLayerHelper.Instance.StartZoom(LandCamera.Instance);
            }
        }

        AsyncSocket.Instance.StopProcedure = false;

        // Because of the early return above, the merged-scene flag can be true here only during
        // the battle tutorial, and then the wait-arrange frame and the load flag are not set here.
        if (GlobalData.Instance.IsUseMergeTownBattleScene == false)
        {
            EntityMaster.Instance.WaitArrangeStartFrame = EntityMaster.Instance.CurrentFrame;

            if (EntityMaster.Instance.WaitArrangeStartFrame == 0)
            {
                EntityMaster.Instance.WaitArrangeStartFrame = 1;
            }

            NetBattleData.Instance.BattleLoadComplete = true;
        }

        if( GlobalData.Instance.IsTutorialPlaying )
        {
            MainTutorial.Instance.OnLoadCompleteBattleScene();
        }

        // Live PvP outside replay: the attacker reports load completion, and the defender first
        // runs the join UI and then sends the join request.
        if (NetBattleData.Instance.IsNetPvPType() == true && NetBattleData.Instance.IsReplayMode == false)
        {
            if (NetBattleData.Instance.IsAttacker == true)
            {
                ReqLoadComplete();
            }
            else
            {
                NewBattleUI_InBattle.Instance.OnDefenderJoin(false);
                ReqDefenderLoadComplete();
            }
        }

        MakeResident();

        // The battle's loading ends here. Runs last, so a leave the player asked for during loading
        // is applied to a fully built scene.
        NewBattleUI_Base.Instance.BattleLoadingUI.IsLoadingFinished = true;
        DoProcessCheckReserveLeave();
    }

    /// <summary>
    /// Applies a leave the player requested while the loading screen was up. It restores a time
    /// scale of 1, hides the loading and team-setup panels, runs the attacker leave flow, and
    /// clears the reservation so the leave happens only once.
    /// </summary>
    public void DoProcessCheckReserveLeave()
    {
        if (BattleLoadingViewController.IsReserveLeave == true)
        {
            EntityMaster.Instance.ChangeTimeScale(1.0f);
            NewBattleUI_Base.Instance.ShowBattleLoadingUI(false);
            NewBattleUI_BattleSetting.Instance.View_BattleTeam.gameObject.SetActive(false);
            NewBattleUI_BattleSetting.Instance.Obj_SoldierGrid.SetActive(false);
            NewBattleUI_BattleSetting.Instance.View_BattleTeam.gameObject.SetActive(false);
            NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldierParentSetting.gameObject.SetActive(false);
            NewBattleUI_InBattle.Instance.OnAttackLeave();
            BattleLoadingViewController.IsReserveLeave = false;
        }
    }


    /// <summary>
    /// Clearing the static reference lets null checks elsewhere, such as the one in
    /// CheckPvPBotEnter, see that no battle master exists after the scene unloads.
    /// </summary>
    private void OnDestroy()
    {
        Instance = null;
    }
    private void MakeResident()
    {
    }

    /// <summary>
    /// The checks run in order: tutorial, single-test and tutorial-playing cases return first. A
    /// PvE battle that goes to the background during Battle is paused through the stop button. Only
    /// a connected live PvP attacker outside replay, with no server warning shown, reports the
    /// change to the server.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (NetBattleData.Instance.IsTutorial() ||
            IsTutorialMode == true ||
            NetBattleData.Instance.IsSingleTest())
        {
            return;
        }

        if( GlobalData.Instance.IsTutorialPlaying )
        {
            return;
        }

        if (isPause == true && (NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.IsSingleTest()))
        {
            if( mBattleState == BattleState.Battle )
            {
                NewBattleUI_Base.Instance.OnClickBtnStop( null );
            }
        }

        if (NetBattleData.Instance.IsAttacker == false)
        {//중요!!!!!!!!!!! 방어자는 PvP상황의 Background 판별 패킷 전송을 하지 않는다
            //물론 Replay는 예외, 방어자는 기본적으로 Repaly_KEY가 존재하지 않음
            return;
        }

        if (NetBattleData.Instance.IsReplayMode == true)
        {
            return;
        }

        if (NetBattleData.Instance.IsNetPvPType() == false)
        {//Live PvP 상황이 아니면 무시
            return;
        }

        if(IsTutorialMode == true)
        {
            return;
        }

        if (AsyncSocket.Instance.IsConnected() == false)
        {//서버가 죽었을 상황이면 무시
            return;
        }

        if (ObjectManager.Instance.IsServerWarnning() == true)
        {//서버가 죽었다고 말하는 중이면 무시
            return;
        }

        // CBS_PVP_BACKGROUND_REQ //
        AsyncSocketBase.Send_Process send = null;
        send = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolBattle.CBS_PVP_BACKGROUND_REQ req = WD_ProtocolBattle.CBS_PVP_BACKGROUND_REQ.CreateInstance();
            // Sends 1 when the app is pausing and 0 when it resumes.
            req.m_bFlag = (isPause == true) ? (byte)1 : (byte)0;

            AsyncSocket.Instance.Send(req, recv_proc);
        };

        // async //
        AsyncSocket.Instance.AsyncProcess(send, null, null);
    }

    /// <summary>
    /// Reacts to a lost connection. It cancels a pending arrange auto-start, shows the processing
    /// indicator, pauses the tutorial, and in PvP marks turn data for recovery and blocks hero
    /// controls. OnFinishedQuickLogin undoes most of this after reconnecting.
    /// </summary>
    public void OnDisconnected()
    {
        #region AUTO_START_DISABLE
        // 네트웍 불안정 상황에서 접속종료 시 3분타이머 auto start 보류처리

        if (NewBattleUI_BattleSetting.Instance.IsSentEndWaitArrange == true)
        {
            NewBattleUI_BattleSetting.Instance.IsSentEndWaitArrange = false;
        }
        #endregion


        NewBattleUI_Base.Instance.ShowProcessing(true);

        if( GlobalData.Instance.IsTutorialPlaying == true )
        {
            MainTutorial.Instance.PauseTutorial();
        }

        if (NetBattleData.Instance.IsNetPvPType() == true)
        {
            NetBattleData.Instance.NeedToRecoveryTurnData = true;
            NewBattleUI_InBattle.Instance.SetControlEventFlag(false); // control 입력 거부
        }

        TalkBoxManager.Instance.SetEnable(false);
    }

    /// <summary>
    /// Does nothing while a common popup is already open, so the popup on screen is kept.
    /// Confirming the new popup runs OnClickGoToTown.
    /// </summary>
    public void ShowPopupGoToTown(string szTitle, string szContent, bool bTwoButton = false)
    {
        if (CommonPopupView.Instance.gameObject.activeSelf == true)
        {        // 팝업 존재시 팝업 무시해버리기
            return;
        }

        CommonPopupView.Instance.onOKMethod = OnClickGoToTown;
        CommonPopupView.Instance.ShowWindow(szTitle, szContent, bTwoButton);
    }

    /// <summary>
    /// Only a live PvP attacker still in the battle scene, with no loading tip visible and not in
    /// replay, sends the leave request. The ACK, the NAK and a send error all end the same way:
    /// battle data is released and a popup leading back to login is shown.
    /// </summary>
    public void OnNetworkErrorOccured()
    {
        if( GlobalData.Instance.IsTownScene == true || GlobalData.Instance.IsFriendTownScene == true )
        {
            return;
        }

        if( BattleLoadingTipViewController.Instance != null && BattleLoadingTipViewController.Instance.gameObject.activeSelf == true )
        {
            return;
        }

  		if( NetBattleData.Instance.IsReplayMode == true )
        {
            return;
        }

        if (NetBattleData.Instance.IsNetPvPType() == false)
        {//Live PvP 상황아니다
            return;
        }

        if( NetBattleData.Instance.IsAttacker == false )
        {
            return;
        }

        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Recv_Process recv = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ req = WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ.CreateInstance();

            AsyncSocket.Instance.Send(req, recv_proc);
        };

        recv = delegate(object protocol)
        {
            ReaL.Protocol proc = (ReaL.Protocol)protocol;

            if (proc.repository_id() == "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_ACK")
            {
                NetBattleData.Instance.Release();
                ObjectManager.Instance.ShowPopupGoToLogin(TableManager.GetETCString(350002498, eRegionCode.NONE), TableManager.GetETCString(350002502, eRegionCode.NONE), false);
            }
            else if (proc.repository_id() == "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK")
            {
                WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK m = proc as WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK;
                NetBattleData.Instance.Release();
                ObjectManager.Instance.ShowPopupGoToLogin(TableManager.GetETCString(350002498, eRegionCode.NONE), TableManager.GetETCString(350002502, eRegionCode.NONE), false);
            }
        };

        error = delegate(System.Exception exception)
        {
            NetBattleData.Instance.Release();
            ObjectManager.Instance.ShowPopupGoToLogin(TableManager.GetETCString(350002498, eRegionCode.NONE), TableManager.GetETCString(350002502, eRegionCode.NONE), false);
        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);
    }

    /// <summary>
    /// Runs after a quick reconnect. It rejoins the PvP battle as defender or rejoins a PvE stage
    /// that is not yet playing, resets a half-finished end sequence, and then either leaves a PvP
    /// battle that no longer exists or asks the server for the turn data that was missed.
    /// </summary>
    public void OnFinishedQuickLogin(bool bExistBattleField)
    {
        if (NetBattleData.Instance.IsNetPvPType() &&
            NetBattleData.Instance.IsAttacker == false &&
            NetBattleData.Instance.IsReplayMode == false)
        {
            ReqDefenderLoadComplete();
        }

        if(NetBattleData.Instance.IsNetPvEType() && NetBattleData.Instance.IsTutorial() == false && NetBattleData.Instance.IsPlaying == false)
        {
            // Rejoins the stage when a non-tutorial PvE battle had not yet started playing, using
            // the stored stage index and level.
            WD_ProtocolBattle.CBS_STAGE_JOIN_REQ req = WD_ProtocolBattle.CBS_STAGE_JOIN_REQ.CreateInstance();
            req.m_nStageIndex = (short)NetBattleData.Instance.PvEStageIndex;
            req.eLevelType = NetBattleData.Instance.CurrentStageLeve;
            AsyncSocket.Instance.Send(req);
        }

        //로드 되자마자 체크 필수.. 패킷 시간차이로 배틀마스터 늦게 들어갈 조건을 수정함
        if (NewBattleUI_InBattle.Instance != null)
        {
            // When the end had been processed but no result arrived, the processed flag is cleared
            // so the end sequence is not treated as finished.
            if (NewBattleUI_InBattle.Instance.ProcessedGameEnd == true 
                && NewBattleUI_InBattle.Instance.DidReceivedBattleResult == false)
            { //공격중 & 게임끝
                NewBattleUI_InBattle.Instance.ProcessedGameEnd = false;
                NewBattleUI_InBattle.Instance.DidReceivedBattleResult = false;
            }
        }
        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.Show(false);
        }

        NewBattleUI_Base.Instance.ShowProcessing(false);

        if (NetBattleData.Instance.IsNetPvPType())
        {
            if (bExistBattleField == false)
            {
                if (LandCamera.Instance != null)
                {
                    LandCamera.Instance.ChangeNormalCamera();
                }

                // States at or after BattleEndEffect (BattleEndEffect, BattleEnd, Replay) return
                // here. This path skips the tutorial resume and the talk-box enable at the bottom
                // of the method.
                if (mBattleState >= BattleState.BattleEndEffect)
                {//이미 끝난 상황이라 별도의 목적을 가져갈 게 없다
                    NewBattleUI_Base.Instance.ShowProcessing(false);
                    return;
                }

                if (DefenceBattleBoard.Instance != null)
                {
                    DefenceBattleBoard.Instance.Show(false);
                    DefenceBattleBoard.Instance.Initialize();
                }
                NetBattleData.Instance.Release();

                if (GlobalData.Instance.IsTownScene == false 
                 && GlobalData.Instance.IsFriendTownScene == false)
                {
                    // A defender is told with a popup before going to town, while an attacker goes
                    // to town straight away.
                    if (NetBattleData.Instance.IsAttacker == false)
                    {
                        CommonPopupView.Instance.onOKMethod = OnClickGoToTown;
                        CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350000127, eRegionCode.NONE)
                                                          , TableManager.GetETCString(350001751, eRegionCode.NONE), false);
                    }
                    else
                    {
                        OnClickGoToTown();
                    }
                }
                GlobalData.Instance.IsAfterBattle = true;
                GlobalData.Instance.IsAfterBattleForHistory = true;
            }
            else
            {
                // The resent start-animation request, when one is pending, comes before the
                // turn-data request.
                if (NetBattleData.Instance.IsNeedToResendEndBattleAni &&
                    NewBattleUI_BattleSetting.Instance.StartEffect != null)
                {
                    NewBattleUI_BattleSetting.Instance.StartEffect.ReqEndBattleStartAni();
                }
                ReqTurnDataList(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey);
            }
        }
        else
        {
            NewBattleUI_Base.Instance.ShowProcessing(false);
        }

        if( GlobalData.Instance.IsTutorialPlaying == true )
        {
            MainTutorial.Instance.ResumeTutorial();
        }

        TalkBoxManager.Instance.SetEnable(true);
    }

    /// <summary>
    /// Setting the server warning also makes OnApplicationPause skip its background notice. The
    /// popup leads to town.
    /// </summary>
    public void DoBattleServerDie()
    {
        ObjectManager.Instance.SetServerWarnning(true);

        CommonPopupView.Instance.onOKMethod = OnClickGoToTown;
        CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350000127, eRegionCode.NONE)
                                          , TableManager.GetETCString(350002145, eRegionCode.NONE), false);
    }

    /// <summary>
    /// Only a timeout shows the go-to-login popup. Other failure types just hide the processing
    /// indicator.
    /// </summary>
    public void OnFailureQuickLogin(QuickLogin.FailType eType, short wErrorCode, string szProtocolType)
    {
        NewBattleUI_Base.Instance.ShowProcessing(false);

        if (eType == QuickLogin.FailType.Timeout)
        {
            ObjectManager.Instance.ShowPopupGoToLogin(string.Empty, TableManager.GetETCString(350001107, eRegionCode.NONE), false);
        }
    }

    private void OnClickGoToTownWithLeave()
    {
        NewBattleUI_Base.Instance.OnExit(false);
    }

    /// <summary>
    /// Returns when the town scene is already flagged. Otherwise it sets IsTownScene, so a second
    /// confirm from another popup does nothing. The merged scene closes the battle terrain instead
    /// of requesting the building list.
    /// </summary>
    private void OnClickGoToTown()
    {
        if (GlobalData.Instance.IsTownScene == true || GlobalData.Instance.IsFriendTownScene == true)
        {        // 팝업 존재시 팝업 무시해버리기
            return;
        }

        if (GlobalData.Instance.IsUseMergeTownBattleScene == true)
        {
            TerrainManager.Instance.OnPlayTerrainClose(true);
        }
        else
        {
            if (RebuildUIViewController.Instance != null)
            {
                RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
            }
            GlobalData.Instance.IsTownScene = true;
            NewBattleUI_Base.Instance.ReqBuildingList(UserDataManager.Instance.GetUserDBKey(), false);
        }
    }

    private void OnClickGoToLogin()
    {
        if (ObjectManager.Instance != null)
        {
            ObjectManager.Instance.SetServerWarnning(true);
        }

        if( SceneChangeMaster.Instance != null )
        {
            SceneChangeMaster.Instance.InitTownScene();
        }

        AsyncSocket.Instance.ClearConnections(true);
        GuildSocket.Instance.ClearConnections(true);
        GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK);
        LevelLoadManager.LoadLevel("NewLogin");
    }

    /// <summary>
    /// Asks for turns starting one tick after the newest frame received from the server. If
    /// GetMaxServerFrame returns 300, the request carries tick 301.
    /// </summary>
    public void ReqTurnDataList(long UserDBKey)
    {
        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ req = WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ.CreateInstance();

            req.m_nTickTime = (UInt32)(EntityMaster.Instance.GetMaxServerFrame() + 1);
            AsyncSocket.Instance.Send(req, recv_proc);
        };

        AsyncSocket.Instance.AsyncProcess(send, null, null);
    }

    public BattleState GetBattleState()
    {
        return mBattleState;
    }

    /// <summary>
    /// Starts real combat: records the wall-clock start, spawns statue heroes, applies passive
    /// buffs, starts a full 180-second timer bar outside replay, restores guild-war building HP,
    /// seeds the battle, hides tutorial buttons and notifies the server of the start.
    /// </summary>
    public void OnRealBattleStart(int iSeedValue)
    {
		// 실전투 시간을 기록해둔다
		NetBattleData.Instance.BattleStartDateTime = DateTime.Now;

        NewBattleUI_BattleSetting.Instance.StartEffect.ShowHeroHPAndSpawnStatueHeros();
        EntityMaster.Instance.CalculatePassiveBuff();

        if (NetBattleData.Instance.IsReplayMode == false)
        {
            NewBattleUI_Base.Instance.Slider_Timer.SetProgressBar(NewBattleProgressTimer.ProgressType.Progress_Battle, 1f, 180);
        }

        if (NetBattleData.Instance.IsNetGuildWarType())
        {
            // Only living, hittable, non-attacker buildings outside the elimination category get
            // their HP replaced. A building missing from the server list gets 0, because
            // GetGuildBattleBuildingHP returns 0 when no key matches.
            for (int i = 0; i < EntityMaster.Instance.UpdateEntities.Count; ++i)
            {
                EntitySystem.Entity entity = EntityMaster.Instance.UpdateEntities[i] as EntitySystem.Entity;

                if (entity == null)
                {
                    continue;
                }

                if (entity.IsAlive() == false)
                {
                    continue;
                }

                if (entity.IsHittable == false)
                {
                    continue;
                }

                if (entity.EntityType != EntityBase.EntityType.ENT_BUILDING)
                {
                    continue;
                }

                if (entity.CheckBuildingCategory(BUILDING_CATEGORY.BC_ELIMINATION))
                {//Gimmick
                    continue;
                }

                if (entity.Team == TeamType.Attacker)
                {
                    continue;
                }

                entity.SetCurHP(GetGuildBattleBuildingHP(entity.UniqueKey));
            }
        }

        // Runs after the guild-war HP restore, so the battle starts with the restored values in
        // place.
        NetBattleData.Instance.BattleStart(iSeedValue);

        if ( 
             IsTutorialMode == true || 
             NetBattleData.Instance.IsTutorial() == true || 
             GlobalData.Instance.IsTutorialPlaying == true 
           )
        {
            if (NetBattleData.Instance.IsNetPvEType() ||
                NetBattleData.Instance.IsNetDefencePvEType())
            {
                NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(false);
            }

            NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive(false);
        }

        // ReqPvPBattleMsgNotify sends only for a live PvP attacker, so for other players this call
        // has no effect.
        ReqPvPBattleMsgNotify(BATTLE_MSG_TYPE.BMT_START, 0, 0);
    }

    /// <summary>
    /// A linear search of the server's guild building list that returns the first matching entry's
    /// remaining HP. If the key is not found it returns 0; for example, a key absent from a
    /// three-entry list yields 0 after three comparisons.
    /// </summary>
    private int GetGuildBattleBuildingHP(long uniqueKey)
    {
        int hp = 0;

        for (int i = 0; i < NetBattleData.Instance.BattleGuildBuildingList.elementVector.Count; ++i)
        {
            if (uniqueKey == NetBattleData.Instance.BattleGuildBuildingList.elementVector[i].m_nUniqueKey)
            {
                return NetBattleData.Instance.BattleGuildBuildingList.elementVector[i].m_nRemainHP;
            }
        }

        return hp;
    }
    /// <summary>
    /// Moving to the current state does nothing. From BattleAni onward the soldier warning is
    /// hidden. With bOnlyChangeState the state is recorded but neither the per-state UI nor the
    /// tutorial notice at the end runs.
    /// </summary>
    public void ChangeBattleState(BattleState eState, bool bOnlyChangeState = false)
    {
        if (mBattleState == eState)
        {
            return;
        }

        if (eState >= BattleState.BattleAni)
        {
            if (NewBattleUI_SoldierWarnningMsg.Instance != null)
            {
                NewBattleUI_SoldierWarnningMsg.Instance.Hide();
            }
        }

        mBattleState = eState;
        NetBattleData.Instance.mBattleState = eState;

        if (bOnlyChangeState == true)
        {
            return;
        }

        switch (eState)
        {
            // Wait state: the preview stage before arranging. The timer bar appears only in a
            // non-replay live PvP battle outside tutorials. An attacker in PvP or replay sees the
            // resources that can be plundered, and a defender gets the placement buttons hidden.
            case BattleState.Wait:
                if (NewBattleUI_BattleSetting.Instance != null)
                {
                    NewBattleUI_BattleSetting.Instance.List_SoldierPlacements.Clear();
                }
                BGMManager.ChangeBGM(BGMType.BattlePreview, true);
                BattleEmoticonUIViewController.Instance.Show(false);
                
                if (NewBattleUI_Base.Instance.Btn_Stop != null)
                {
                    NewBattleUI_Base.Instance.Btn_Stop.gameObject.SetActive(false);
                }
                if (IsTutorialMode == false && GlobalData.Instance.IsTutorialPlaying == false)
                {
                    if (!NetBattleData.Instance.IsReplayMode && NetBattleData.Instance.IsNetPvPType())
                    {
                        NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(true);
                    }
                    else
                    {
                        NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(false);
                    }
                }
                else
                {
                    NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(false);
                    NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive(false);
                }

                if (NetBattleData.Instance.IsAttacker == true)
                {
                    if (NetBattleData.Instance.IsNetPvPType() ||
                        NetBattleData.Instance.IsReplayMode == true)
                    {
                        NewBattleUI_Plunder.Instance.ShowPlundableResources(true);
                        NewBattleUI_Plunder.Instance.Obj_ShowRight.SetActive(true);
                    }
                }
                else
                {
                    NewBattleUI_BattleSetting.Instance.Btn_UndoPlacement.gameObject.SetActive(false);
                    NewBattleUI_BattleSetting.Instance.Btn_DoBattle.gameObject.SetActive(false);
                    NewBattleUI_BattleSetting.Instance.Btn_BattleStart.gameObject.SetActive(false);
                    NewBattleUI_BattleSetting.Instance.ShowAttackerHeroMoveType(false);

                    if (NetBattleData.Instance.IsTutorialDefence() == false)
                    {
                        // The exit button appears for a defender outside replay. In tutorial
                        // defence its visibility is left as it was.
                        NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive(NetBattleData.Instance.IsReplayMode == false);
                    }
                }

                if (NetBattleData.Instance.IsReplayMode == true)
                {
                    BattleReplayUIViewController.Instance.StartReplayMode();
                }

                // The runtime soldier panel is hidden first and then shown again only for a
                // non-replay attacker in battle types other than PvE, defence PvE, guild war or
                // stage maker.
                NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldierParentSetting.gameObject.SetActive(false);
                NewBattleUI_BattleSetting.Instance.ControlSoldierDraggableCamera(true);
                if (NetBattleData.Instance.IsNetPvEType() ||
                    NetBattleData.Instance.IsNetDefencePvEType() ||
                    NetBattleData.Instance.IsNetGuildWarType() ||
                    NetBattleData.Instance.mStageMakerType != StageMakerType.None)
                {
                    NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldierParentSetting.gameObject.SetActive(false);
                }
                else
                {
                    NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldierParentSetting.gameObject.SetActive(NetBattleData.Instance.IsAttacker == true && NetBattleData.Instance.IsReplayMode == false);
                    NewBattleUI_BattleSetting.Instance.ConfigureRuntimeSoldierItemBattleSetting();
                }

                if (NetBattleData.Instance.IsNetGuildWarType())
                {
                    NewBattleUI_BattleSetting.Instance.Obj_GuildWarCount.SetActive(true);
                    // The guild-war label reads joins over the table maximum; for example, two
                    // joins with a maximum of three shows "2 / 3".
                    NewBattleUI_BattleSetting.Instance.Label_GuildWarCount.text = UserDataManager.Instance.GuildWarMyBattleJoinCount + " / " + TableManager.GetGuildWarMaxAttackCount();
                    if (NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar.gameObject.SetActive(true);
                    }
                }
                else
                {
                    NewBattleUI_BattleSetting.Instance.Obj_GuildWarCount.SetActive(false);
                    if (NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar.gameObject.SetActive(false);
                    }
                }
                break;

            // Arrange state: the attacker places units. For a live PvP attacker, the camera pan
            // starts 0.1 s later; the bot defender delay is drawn here; and the placement UI is
            // shown according to role, replay and tutorial flags.
            case BattleState.Arrange:
                if (NetBattleData.Instance.IsAttacker == true &&
                    NetBattleData.Instance.IsNetPvPType() == true &&
                    NetBattleData.Instance.IsReplayMode == false)
                {
                    // The coroutine is started by its name as a string, so renaming
                    // DoCameraPanning breaks this call without any compile error.
                    StartCoroutine("DoCameraPanning", 0.1f);
                }

                if (GlobalData.Instance.IsTargetAttack == true &&
                   GlobalData.Instance.IsTargetAttackOK == false)
                {
                    // A target attack that was not approved exits at once. The return skips the
                    // rest of this case and the tutorial notice at the end of the method.
                    NewBattleUI_Base.Instance._OnExit(null);
                    return;
                }

                TileLayerHelper.Instance.ShowPlacementArea(true);
                NewBattleUI_Base.Instance.MyUserInfo.ShowPvPBPForAttacker(false, 0,0, 0, 0, 0, 0);
                NewBattleUI_Base.Instance.EnemyUserInfo.ShowPvPBPForDefender(false, 0);
                NewBattleUI_Base.Instance.Obj_TargetAttack.SetActive(false);

                if (NetBattleData.Instance.IsNetPvPType() && NetBattleData.Instance.IsReplayMode == false)
                {
                    // The delay is a random number of seconds between the manager's minimum and
                    // maximum. CheckPvPBotEnter uses it only when the opponent is a bot.
                    mBotEnterableTime = UnityEngine.Random.Range(ObjectManager.Instance.BotEnterableMinTime, ObjectManager.Instance.BotEnterableMaxTime);
                }

                BGMManager.ChangeBGM(BGMType.BattleArrange);
                BattleEmoticonUIViewController.Instance.Show(false);
                TileLayerHelper.Instance.ShowDisableAreaEffect(true, true);

                if (NewBattleUI_Base.Instance.Btn_Stop != null)
                {
                    NewBattleUI_Base.Instance.Btn_Stop.gameObject.SetActive(false);
                }

                if (IsTutorialMode == true ||
                    NetBattleData.Instance.IsTutorial() == true ||
                    GlobalData.Instance.IsTutorialPlaying == true
                   )
                {
                    NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive(false);
                    NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(false);
                }
                else
                {
                    if (NetBattleData.Instance.IsNetPvEType() ||
                        NetBattleData.Instance.IsNetDefencePvEType())
                    {
                        NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(false);
                    }
                }

                NewBattleUI_Base.Instance.Btn_FindAnother.gameObject.SetActive(false);
                NewBattleUI_Base.Instance.Obj_CurrentGold.SetActive(false);

                // Depending on ShowAllSoldier, either the full soldier grid or the plain list is
                // shown, and only for a non-replay attacker outside the tutorial.
                if (GlobalData.Instance.ShowAllSoldier == true)
                {
                    NewBattleUI_BattleSetting.Instance.Obj_SoldierGrid.SetActive(NetBattleData.Instance.IsAttacker == true && NetBattleData.Instance.IsReplayMode == false && GlobalData.Instance.IsTutorialPlaying == false);
                }
                else
                {
                    NewBattleUI_BattleSetting.Instance.Grid_SoldierList.gameObject.SetActive(NetBattleData.Instance.IsAttacker == true && NetBattleData.Instance.IsReplayMode == false && GlobalData.Instance.IsTutorialPlaying == false);
                }

                NewBattleUI_BattleSetting.Instance.View_BattleTeam.gameObject.SetActive(NetBattleData.Instance.IsAttacker == true && NetBattleData.Instance.IsReplayMode == false && NetBattleData.Instance.IsTutorialAttack() == false);
                NewBattleUI_BattleSetting.Instance.Btn_UndoPlacement.gameObject.SetActive(NetBattleData.Instance.IsAttacker == true && NetBattleData.Instance.IsReplayMode == false && GlobalData.Instance.IsTutorialPlaying == false);
                // The undo button's state is refreshed only when the button is actually shown.
                if (NewBattleUI_BattleSetting.Instance.Btn_UndoPlacement.gameObject.activeSelf == true)
                {
                    NewBattleUI_BattleSetting.Instance.CheckUndoButton();
                }
                NewBattleUI_BattleSetting.Instance.Btn_DoBattle.gameObject.SetActive(false);
                NewBattleUI_BattleSetting.Instance.Btn_BattleStart.gameObject.SetActive(NetBattleData.Instance.IsAttacker == true && NetBattleData.Instance.IsReplayMode == false && GlobalData.Instance.IsTutorialPlaying == false);
                NewBattleUI_BattleSetting.Instance.ShowAttackerHeroMoveType(true);

                if (NetBattleData.Instance.IsNetDefencePvEType())
                {
                    NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive(false);
                }
                // DoStart runs on every entry into Arrange, whatever the battle type.
                DefencePvEController.Instance.DoStart();
                NewBattleUI_BattleSetting.Instance.ControlSoldierDraggableCamera(true);
                if (NetBattleData.Instance.IsNetPvEType() ||
                    NetBattleData.Instance.IsNetDefencePvEType() ||
                    NetBattleData.Instance.IsNetGuildWarType() ||
                    NetBattleData.Instance.mStageMakerType != StageMakerType.None)
                {
                    NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldierParentSetting.gameObject.SetActive(false);
                }
                else
                {
                    NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldierParentSetting.gameObject.SetActive(NetBattleData.Instance.IsAttacker == true && NetBattleData.Instance.IsReplayMode == false);
                    NewBattleUI_BattleSetting.Instance.ConfigureRuntimeSoldierItemBattleSetting();
                }

                if (NetBattleData.Instance.IsNetGuildWarType())
                {
                    NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(false);
                    NewBattleUI_BattleSetting.Instance.Obj_GuildWarCount.SetActive(true);
                    NewBattleUI_BattleSetting.Instance.Label_GuildWarCount.text = UserDataManager.Instance.GuildWarMyBattleJoinCount + " / " + TableManager.GetGuildWarMaxAttackCount();
                    if (NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar.gameObject.SetActive(true);
                        NewBattleUI_InBattle.Instance.Obj_TotalDestroyRate.SetActive(true);
                        NewBattleUI_InBattle.Instance.Obj_MyDestroyRate.SetActive(false);
                        NewBattleUI_InBattle.Instance.Obj_GuildWarBonus.SetActive(false);
                        // A stored guild-war destroy rate is a percentage. A value of 45.5 sets
                        // the slider to 0.455 and the label to "45.50%".
                        if (GuildManager.Instance.GuildWarDestroyRates.ContainsKey(NetBattleData.Instance.GuildWarStageIndex))
                        {
                            float destroyRate = GuildManager.Instance.GuildWarDestroyRates[NetBattleData.Instance.GuildWarStageIndex];
                            NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar.sliderValue = destroyRate * 0.01f;
                            NewBattleUI_InBattle.Instance.Label_TotalDestroyRateGuildWar.text = destroyRate.ToString("N2") + "%";
                        }
                    }
                }
                else
                {
                    NewBattleUI_BattleSetting.Instance.Obj_GuildWarCount.SetActive(false);
                    if (NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar.gameObject.SetActive(false);
                    }
                }
                break;

            // BattleAni state: the stage between arranging and combat. The attacker's soldier
            // stock is reduced here, once per entry into the state because re-entering the same
            // state is ignored. All arrange-time UI is hidden.
            case BattleState.BattleAni:
                DoDecreaseSoldiers();
            
                LandCamera.Instance.Panable = true;
                NewBattleUI_Base.Instance.MyUserInfo.ShowPvPBPForAttacker(false, 0,0, 0, 0, 0, 0);
                NewBattleUI_Base.Instance.EnemyUserInfo.ShowPvPBPForDefender(false, 0);
                TileLayerHelper.Instance.ShowDisableAreaEffect(false, true);
                SoundEffectModule.StopBGM();
                NewBattleUI_Base.Instance.Inst_MarkTargetArea.gameObject.SetActive(false);
                NewBattleUI_Base.Instance.Inst_MarkTargetAreaMin.gameObject.SetActive(false);
                NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(false);
                NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive(false);
                NewBattleUI_BattleSetting.Instance.Grid_SoldierList.gameObject.SetActive(false);

                if (GlobalData.Instance.ShowAllSoldier == true)
                {
                    NewBattleUI_BattleSetting.Instance.Obj_SoldierGrid.SetActive(false);
                }

                NewBattleUI_BattleSetting.Instance.View_BattleTeam.gameObject.SetActive(false);
                NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldierParentSetting.gameObject.SetActive(false);
                NewBattleUI_BattleSetting.Instance.Btn_UndoPlacement.gameObject.SetActive(false);
                NewBattleUI_BattleSetting.Instance.Btn_DoBattle.gameObject.SetActive(false);
                NewBattleUI_BattleSetting.Instance.Btn_BattleStart.gameObject.SetActive(false);

                NewBattleUI_BattleSetting.Instance.ShowAttackerHeroMoveType(false);
                NewBattleUI_BattleSetting.Instance.Obj_GuildWarCount.SetActive(false);

                if (NewBattleUI_Plunder.Instance != null)
                {
                    NewBattleUI_Plunder.Instance.HideDestroyBonus();
                }
                NewBattleUI_BattleSetting.Instance.ControlSoldierDraggableCamera(false);
            
                break;

            // Battle state: real combat. StartBattle activates the entities, the first crystal
            // spawn interval is set, and the emoticons, music, destroy-rate panels, hero controls
            // and auto mode are configured for the battle type and the player's role.
            case BattleState.Battle:
                StartBattle();
                MakeCrystalEnergyGenerateTime();  // 일정 시간마다 필드 위 크리스탈 에너지 생성 시작

                BattleDebugger.Instance.SetStartHPRate();

                if (GlobalData.Instance.RealTimeType3 && NetBattleData.Instance.IsAttacker == true && NetBattleData.Instance.IsPvPAndTestPvP() && NetBattleData.Instance.IsReplayMode == false)
                {
                    NewBattleUI_InBattle.Instance.ConfigureRuntimeSoldierItem();
                }

                // The per-mode battle music plays for non-tutorial, non-PvP battles, and for a
                // live PvP attacker whose defender joined for the first time. Other cases, such as
                // tutorials and PvP defenders, get the realtime PvP track.
                bool bIsMyBattleBGM = false;
                if (NetBattleData.Instance.IsTutorial() == false && NetBattleData.Instance.IsNetPvPType() == false)
                {
    	            bIsMyBattleBGM = true;
                }
                else if (NetBattleData.Instance.IsNetPvPType() == true && NetBattleData.Instance.IsReplayMode == false && NetBattleData.Instance.IsAttacker == true && NetBattleData.Instance.IsFirstDefenderJoin == true)
                {
    	            bIsMyBattleBGM = true;
                }

                if (NetBattleData.Instance.IsNetPvPType() ||
                    NetBattleData.Instance.IsSingleTest() == true)
                {
                    BattleEmoticonUIViewController.Instance.Show(true);
                    BattleEmoticonUIViewController.Instance.ChangeToNormalMode();
                }
                else
                {
                    BattleEmoticonUIViewController.Instance.Show(false);
                }

                if (IsTutorialMode == true)
                {
                    BattleEmoticonUIViewController.Instance.Show(false);
                }

                if (NetBattleData.Instance.IsReplayMode == true)
                {
                    BattleEmoticonUIViewController.Instance.ChangeToReplayMode();
                }

                if (bIsMyBattleBGM == true)
                {
                    if (NetBattleData.Instance.IsNetPvEType() ||
                       NetBattleData.Instance.IsNetDefencePvEType())
                    {
                        BGMManager.ChangeBGM(BGMType.BattlePlaying_PvE);
                    }
                    else
                    {
                        if (NetBattleData.Instance.IsAttacker == false)
                        {
                            BGMManager.ChangeBGM(BGMType.BattlePlaying_PvPDefence);
                        }
                        else
                        {
                            BGMManager.ChangeBGM(BGMType.BattlePlaying_PvPAttack);
                        }
                    }
                }
                else
                {
                    BGMManager.ChangeBGM(BGMType.BattlePlaying_RealtimePvP);
                }

                // The destroy-rate challenge panel is hidden in tutorial mode, PvE, defence PvE
                // and for any defender.
                if (IsTutorialMode == true || NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.IsNetDefencePvEType() || NetBattleData.Instance.IsAttacker == false)
                    NewBattle_DestroyRate.Instance.ChannelgeParent.SetActive(false);

                if (NetBattleData.Instance.IsNetPvPType() || NetBattleData.Instance.IsReplayMode == true)
                {
                    NewBattleUI_Plunder.Instance.Ctrl_PvPGain.gameObject.SetActive(true);
                    NewBattleUI_Plunder.Instance.Ctrl_PvPGain.ShowPanel(true);

                    NewBattleUI_Plunder.Instance.Obj_ShowLeft.SetActive(true);
                }

                if (GlobalData.Instance.IsTutorialPlaying == true &&
                    NetBattleData.Instance.IsNetPvEType())
                {
                    NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(false);
                    NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive(false);
                }

                if (IsTutorialMode == true ||
                    NetBattleData.Instance.IsSingleTest() == true || 
                    NetBattleData.Instance.IsTutorial() == true)
                {
                    NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(false);
                    NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive(false);
                    NewBattleUI_Base.Instance.Obj_Tutorial_Skip.gameObject.SetActive(true);
                    NewBattleUI_Base.Instance.Btn_TutorialSkip.gameObject.SetActive(false);
                }
                else
                {
                    NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(!NetBattleData.Instance.IsReplayMode);
                    NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive(!NetBattleData.Instance.IsReplayMode);
                    NewBattleUI_Base.Instance.Obj_Tutorial_Skip.gameObject.SetActive(false);
                    NewBattleUI_Base.Instance.Btn_TutorialSkip.gameObject.SetActive(false);
                }

                // Defence PvE shows kill-rate and destroy sliders with a fixed label starting at
                // 0%. Guild war shows total and own destroy rates. Every other type hides these
                // panels.
                if (NetBattleData.Instance.IsNetDefencePvEType())
                {
                    if (NewBattleUI_InBattle.Instance.Slider_KillUnitRate != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_KillUnitRate.gameObject.SetActive(true);
                    }

                    if (NewBattleUI_InBattle.Instance.Label_KillUnitRate != null)
                    {
                        NewBattleUI_InBattle.Instance.Label_KillUnitRate.text = "유닛 처치율 : 0%";
                    }

                    if (NewBattleUI_InBattle.Instance.Slider_DestroyRateDefencePvE != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_DestroyRateDefencePvE.gameObject.SetActive(true);
                    }

                    NewBattle_DestroyRate.Instance.gameObject.SetActive(false);
                }
                else if (NetBattleData.Instance.IsNetGuildWarType())
                {
                    NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(true);

                    if (NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar.gameObject.SetActive(true);
                        NewBattleUI_InBattle.Instance.Obj_TotalDestroyRate.SetActive(true);
                        NewBattleUI_InBattle.Instance.Obj_MyDestroyRate.SetActive(true);
                    }

                    NewBattle_DestroyRate.Instance.gameObject.SetActive(false);
                }
                else
                {
                    if (NewBattleUI_InBattle.Instance.Slider_KillUnitRate != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_KillUnitRate.gameObject.SetActive(false);
                    }

                    if (NewBattleUI_InBattle.Instance.Label_KillUnitRate != null)
                    {
                        NewBattleUI_InBattle.Instance.Label_KillUnitRate.text = string.Empty;
                    }

                    if (NewBattleUI_InBattle.Instance.Slider_DestroyRateDefencePvE != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_DestroyRateDefencePvE.gameObject.SetActive(false);
                    }
                    if (NewBattleUI_InBattle.Instance.Slider_DestroyRateDefencePvEHide != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_DestroyRateDefencePvEHide.gameObject.SetActive(false);
                    }

                    if (NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar != null)
                    {
                        NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar.gameObject.SetActive(false);
                    }
                }

                if (NetBattleData.Instance.IsAttacker == true)
                {
                    if (NewBattleUI_InBattle.Instance.AttackerUI.gameObject.activeInHierarchy == false)
                    {
                        NewBattleUI_InBattle.Instance.AttackerUI.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (NewBattleUI_InBattle.Instance.DefenderUI.gameObject.activeInHierarchy == false)
                    {
                        NewBattleUI_InBattle.Instance.DefenderUI.gameObject.SetActive(true);
                        NewBattleUI_InBattle.Instance.DefenderUI_SP.gameObject.SetActive(true);
                    }
                }

                NewBattleUI_InBattle.Instance.SettingHeroControllers();


                if (NetBattleData.Instance.IsNetPvEType() &&
                    !GlobalData.Instance.IsTutorialPlaying &&
                    UserDataManager.Instance.RentHeroFriendInfo != null)
                {
                    // The friend-hero rent toggle appears in non-tutorial PvE with rent info
                    // available, and only while fewer than three heroes have been rented.
                    if (UserDataManager.Instance.MyCommunityInfo.m_nRentFriendHeroCount < 3)
                    {
                        NewBattleUI_InBattle.Instance.Check_RentHeroInfo.gameObject.SetActive(true);
                    }
                    else
                    {
                        NewBattleUI_InBattle.Instance.Check_RentHeroInfo.gameObject.SetActive(false);
                    }
                }
                else
                {
                    NewBattleUI_InBattle.Instance.Check_RentHeroInfo.gameObject.SetActive(false);
                }

                
                if (!NetBattleData.Instance.IsReplayMode && 
                    !NetBattleData.Instance.IsTutorial())
                {
                    if (NetBattleData.Instance.IsAttacker == true)
                    {
                        NewBattleUI_InBattle.Instance.AttackerUI.gameObject.SetActive(true);

                        if (!GlobalData.Instance.IsTutorialPlaying)
                        {
                            NewBattleUI_InBattle.Instance.Check_AttackerAuto.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        NewBattleUI_InBattle.Instance.DefenderUI.gameObject.SetActive(true);
                        NewBattleUI_InBattle.Instance.DefenderUI_SP.gameObject.SetActive(true);
                        NewBattleUI_InBattle.Instance.Check_DefenderAuto.gameObject.SetActive(GlobalData.Instance.bDefenceHeroControl);
                    }
                }

                if (GlobalData.Instance.IsTutorialPlaying == true)
                {
                    MainTutorial.Instance.OnRealStartBattle();
                }

                //PVP는 전투 데이터의 Auto 설정, 그 외는 저장된 Auto 설정을 적용
                if (NetBattleData.Instance.IsNetPvPType() == true)
                {
                    NewBattleUI_InBattle.Instance.OnChangeAutoMode(TeamType.Attacker,NetBattleData.Instance.IsAutoMode, true);
                }
                else if (NetBattleData.Instance.IsTutorial() == false 
                     && GlobalData.Instance.IsTutorialPlaying == false
                     && NetBattleData.Instance.IsNetDefencePvEType() == false)
                {
                    int isauto = PlayerPrefs.GetInt("AttackerAuto2", 1);
                    NewBattleUI_InBattle.Instance.OnChangeAutoMode(TeamType.Attacker, isauto == 1 ? true : false, true);
                }
                break;

            case BattleState.BattleEndWait:
                break;

            // End-effect state: every in-battle control, timer, emoticon and plunder panel is
            // hidden so the result presentation has the screen.
            case BattleState.BattleEndEffect:
                NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive(false);
                NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive(false);
                NewBattleUI_Base.Instance.Panel_Notice.gameObject.SetActive(false);
                NewBattle_DestroyRate.Instance.gameObject.SetActive(false);
                NewBattleUI_InBattle.Instance.Check_RentHeroInfo.gameObject.SetActive(false);

                NewBattleUI_InBattle.Instance.AttackerUI.gameObject.SetActive(false);
                NewBattleUI_InBattle.Instance.DefenderUI.gameObject.SetActive(false);
                NewBattleUI_InBattle.Instance.DefenderUI_SP.gameObject.SetActive(false);

                NewBattleUI_InBattle.Instance.Check_AttackerAuto.gameObject.SetActive(false);
                NewBattleUI_InBattle.Instance.Check_DefenderAuto.gameObject.SetActive(false);

                NewBattleUI_Plunder.Instance.Ctrl_PvPGain.gameObject.SetActive(false);
                NewBattleUI_Plunder.Instance.Obj_ShowLeft.SetActive(false);

                BattleEmoticonUIViewController.Instance.Show(false);

                break;

            case BattleState.BattleEnd:
                break;
        }

        // Reached on every change except the early returns: the same state, bOnlyChangeState, and
        // the rejected target attack in Arrange.
        if (GlobalData.Instance.IsTutorialPlaying == true)
        {
            MainTutorial.Instance.OnChangeBattleState(eState);
        }
    }

    /// <summary>
    /// Advances per-frame logic with the caller's frame number and delta. The reinforcement wait
    /// and the bot-join timer run in every state, while the defender skill gauge and crystal energy
    /// update only during Battle.
    /// </summary>
    public void LogicUpdate(int CurFrame, float DeltaTime)
    {
        if (mIsWaitReinforce == true)
        {
            mWaitStartReinforceTime += DeltaTime;
        }

        NewBattleUI_InBattle.Instance.LogicUpdate(CurFrame, DeltaTime);

        if (GetBattleState() == BattleState.Battle)
        {
            // 게이지 STEP계산     
            if (GameData.Instance.CurrentDefenderSkillGauge < GameData.Instance.GaugeStep1Max)
            {
                GameData.Instance.currentGaugeState = GameData.GAUGE_STATE.GAUGE_STEP1;
            }
            else if (GameData.Instance.CurrentDefenderSkillGauge < GameData.Instance.GaugeStep2Max)
            {
                GameData.Instance.currentGaugeState = GameData.GAUGE_STATE.GAUGE_STEP2;
            }
            else if (GameData.Instance.CurrentDefenderSkillGauge < GameData.Instance.GaugeStep3Max)
            {
                GameData.Instance.currentGaugeState = GameData.GAUGE_STATE.GAUGE_STEP3;
            }
            else
            {
                GameData.Instance.currentGaugeState = GameData.GAUGE_STATE.GAUGE_STEP4;
            }

            // 게이지 차오르기 (디펜더 스킬 게이지는 1초에 게이지 회복 시간만큼 증가 )
            GameData.Instance.CurrentDefenderSkillGauge += DeltaTime / GameData.Instance.GetDefenderSkillGageRegenTime();

            // 게이지는 무한히 차오르지 않도록 최대값 클램핑
            if (GameData.Instance.CurrentDefenderSkillGauge >= GameData.Instance.MaxDefenderSkillGuage)
            {
                GameData.Instance.CurrentDefenderSkillGauge = GameData.Instance.MaxDefenderSkillGuage;
            }

            // Crystal spawning and expiry are skipped in replays, so only pickups already in the
            // list remain.
            if (GameData.Instance.UseCrystalEnergy && !NetBattleData.Instance.IsReplayMode)                 // 크리스탈 에너지
            {
                CheckMakeCrystalEnergy(DeltaTime);
                CheckRemoveCrystalEnergyList(DeltaTime);
            }
        }

        CheckPvPBotEnter(DeltaTime);
    }

    /// <summary>
    /// The spawn interval depends on how long combat has run, and the bracket bounds are inclusive.
    /// At exactly 60 s the 60-second value is used, at 75 s the 120-second value, and past 120 s
    /// the 180-second value.
    /// </summary>
    private void MakeCrystalEnergyGenerateTime()
    {
        // 경과시간에 따른 생산 빈도 ( InfoEnergy에서 설정된 값 )
        float elapsedTime = EntityMaster.Instance.GetElapsedTimeAfterGameStart();

        if (elapsedTime <= 60f)
        {
            mCrystalEnergyGenerateTime = GameData.Instance.InfoEnergy.AutoGenTime60Sec;
        }
        else if (elapsedTime <= 120f)
        {
            mCrystalEnergyGenerateTime = GameData.Instance.InfoEnergy.AutoGenTime120Sec;
        }
        else
        {
            mCrystalEnergyGenerateTime = GameData.Instance.InfoEnergy.AutoGenTime180Sec;
        }
    }

    /// <summary>
    /// Outside a single test, only the defender of a live PvP or defence PvE battle generates world
    /// crystals. In a single test every setup except a stage-maker attacker does. At most one
    /// crystal spawns per call, because reaching zero reloads the full interval.
    /// </summary>
    private void CheckMakeCrystalEnergy(float fDeltaTime)
    {
        if (NetBattleData.Instance.IsSingleTest() == false)
        {
            if (NetBattleData.Instance.IsNetLivePvP() == false &&
                NetBattleData.Instance.IsNetDefencePvEType() == false)
            {
                return;
            }

            if (NetBattleData.Instance.GetMyTeamType() != TeamType.Defender)
            {
                return;
            }
        }
        else
        {
            if (NetBattleData.Instance.mStageMakerType == StageMakerType.Attacker)
            {
                return;
            }
        }

        mCrystalEnergyGenerateTime -= fDeltaTime;

        if (mCrystalEnergyGenerateTime <= 0f)
        {
            MakeCrystalEnergy(CrystalEneryType.WorldType, Vector3.zero, 0f);
            MakeCrystalEnergyGenerateTime();
        }
    }

    /// <summary>
    /// Walks the list backwards so RemoveAt does not skip the next element. Each pickup ages by the
    /// frame delta and is destroyed once it reaches DisappearTime. During the tutorial pickups do
    /// not expire, and a null entry stops this frame's sweep.
    /// </summary>
    private void CheckRemoveCrystalEnergyList(float fDeltaTime)
    {
        if (mCrystalEnergyList.Count == 0)
        {
            return;
        }

        if (GlobalData.Instance.IsTutorialPlaying == true)
        {
            return;
        }

        for (int i = mCrystalEnergyList.Count - 1; i >= 0; --i)
        {
            CrystalEnergy energy = mCrystalEnergyList[i];

            if (energy == null)
            {
                return;
            }

            energy.MadeTime += fDeltaTime;

            if (energy.MadeTime >= GameData.Instance.InfoEnergy.DisappearTime)
            {
                GameObject.Destroy(energy.gameObject);
                mCrystalEnergyList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Gives crystal energy. Soldier type adds straight to the gauge (capped at max). Other types
    /// spawn a pickup object whose value depends on type and time, converted to gauge points. An
    /// amount of zero or less returns before anything happens, except for world type.
    /// </summary>
    private void MakeCrystalEnergy(CrystalEneryType eType, Vector3 kPos, float fAmount)
    {
        // World crystals are created with an amount of 0 by CheckMakeCrystalEnergy, which is why
        // that type is exempt from this check.
        if (fAmount <= 0.0f && eType != CrystalEneryType.WorldType)
        {
            return;
        }

        if (eType == CrystalEneryType.SoldierType)
        {
            if (fAmount > 0f)
            {
                GameData.Instance.CurrentDefenderSkillGauge += fAmount;

                if (GameData.Instance.CurrentDefenderSkillGauge >= GameData.Instance.MaxDefenderSkillGuage)
                {
                    GameData.Instance.CurrentDefenderSkillGauge = GameData.Instance.MaxDefenderSkillGuage;
                }

                BattleDebugger.Instance.AddGainCrystalEnergy(kPos, fAmount);
            }

            return;
        }

        Vector3 kEnemyPos = Vector3.zero;
        // A random empty viewport point is picked for every pickup type, but only the world type
        // uses it. Hero and building drops keep the x and z of the passed position.
        TileLayerHelper.Instance.GetViewportRandomEmptyPos(1f, ref kEnemyPos, false, false, false, false, false);
        GameObject kEnergyPrefab = null;

        if (eType == CrystalEneryType.WorldType)
        {
            kEnergyPrefab = GameObject.Instantiate(BundleResources.Load("Prefab/Etc/CrystalEnergy1")) as GameObject;

            // The pickup is raised by half of its scale on y so that it sits above the ground
            // plane instead of being sunk into it.
            kPos = new Vector3(kEnemyPos.x, kEnergyPrefab.transform.localScale.y * 0.5f, kEnemyPos.z);
        }
        else if (eType == CrystalEneryType.HeroType)
        {
            kEnergyPrefab = GameObject.Instantiate(BundleResources.Load("Prefab/Etc/CrystalEnergy3")) as GameObject;
            kPos.y = kEnergyPrefab.transform.localScale.y * 0.5f;
        }
        else if (eType == CrystalEneryType.BuildingType)
        {
            kEnergyPrefab = GameObject.Instantiate(BundleResources.Load("Prefab/Etc/CrystalEnergy2")) as GameObject;
            kPos.y = kEnergyPrefab.transform.localScale.y * 0.5f;
        }

        kEnergyPrefab.transform.position = kPos;

        CrystalEnergy energy = kEnergyPrefab.GetComponent<CrystalEnergy>();
        energy.Initialize();

        // A world crystal's value uses the same elapsed-time brackets as the spawn interval. Hero
        // and building drops carry the amount passed in. Both are then converted to gauge points.
        if (eType == CrystalEneryType.WorldType)
        {
            if (EntityMaster.Instance.GetElapsedTimeAfterGameStart() <= 60f)
            {
                energy.GaugeAmount = GameData.Instance.InfoEnergy.WorldGaugeAmount60Sec;
            }
            else if (EntityMaster.Instance.GetElapsedTimeAfterGameStart() <= 120f)
            {
                energy.GaugeAmount = GameData.Instance.InfoEnergy.WorldGaugeAmount120Sec;
            }
            else
            {
                energy.GaugeAmount = GameData.Instance.InfoEnergy.WorldGaugeAmount180Sec;
            }
        }
        else
        {
            energy.GaugeAmount = fAmount;
        }

        energy.GaugeAmount = GameData.Instance.ConvertToGaugePointByCrystalEnergy(energy.GaugeAmount);
        SoundEffectModule.PlayEffect(GameData.Instance.InfoEnergy.Clip_MakeEnergy, 0f, 5);
        // Tracking the pickup lets it expire in CheckRemoveCrystalEnergyList and be found again
        // when tapped.
        mCrystalEnergyList.Add(energy);
    }

    /// <summary>
    /// Simulates a bot defender joining a live PvP battle. Only the attacker, facing a bot, outside
    /// replay, counts down the delay drawn in Arrange. When it crosses zero the defender is marked
    /// as joined, but not as a first join, and the delay is zeroed so the join fires once.
    /// </summary>
    private void CheckPvPBotEnter(float DeltaTime)
    {
        if (NetBattleData.Instance.IsAttacker == false)
        {
            return;
        }

        if (NetBattleData.Instance.m_IsPvPBot.get() != 1)
        {
            return;
        }

        if (NetBattleData.Instance.IsReplayMode == true)
        {
            return;
        }

        if (mBotEnterableTime > 0f)
        {
            mBotEnterableTime -= DeltaTime;
            if (mBotEnterableTime <= 0f)
            {
                NetBattleData.Instance.IsFirstDefenderJoin = false;
                if (NewBattleMaster.Instance != null &&
                    NewBattleUI_InBattle.Instance != null)
                {
                    NewBattleUI_InBattle.Instance.OnDefenderJoin(true);
                }
                NetBattleData.Instance.IsDefenderJoin = true;
                mBotEnterableTime = 0f;
                
            }
        }
    }

    /// <summary>
    /// Clears the destroyed-unit and destroyed-building keys once the socket is connected and the
    /// player is logged in. While disconnected, the keys keep accumulating.
    /// </summary>
    public void NetUpdate(int CurFrame, float DeltaTime)
    {
        if (DestroyBuildingList.Count == 0 &&
            DestroyUnitList.Count == 0)
        {
            return;
        }

        if (AsyncSocket.Instance.IsConnected() == false ||
            GlobalData.Instance.IsLogin == false)
        {
            return;
        }

        DestroyBuildingList.Clear();
        DestroyUnitList.Clear();
    }

    /// <summary>
    /// While generation mode is on and the press did not begin on the GUI, one unit is placed at
    /// the pointer each time the interval runs out. CheckTimer runs every frame either way.
    /// </summary>
    private void Update()
    {
        if( IsGenerationMode == true && LandCamera.Instance.IsBeginOnTheGUI() == false )
        {
            PlacementIdleTime -= Time.deltaTime;
            if (PlacementIdleTime <= 0f)
            {
                // 생산은 끝났다. 다음 프레임 이후의 생산을 위해 다음 프레임까지의 대기시간을 초기화 한다
                if (GetBattleState() == BattleState.Arrange)
                {
                    PlacementIdleTime = BASE_PLACEMENT_IDLE_TIME;
                }
                else
                {
                    PlacementIdleTime = BATTLE_PLACEMENT_IDLE_TIME;
                }

                Vector3 pos = Vector3.zero;
                if( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Field")), GameCore.TouchDispatcher.GetTouchPosition(), ref pos) == true)
                {
                    // For the realtime type-3 rule in PvP Arrange, the pointer must also be over
                    // the Water layer. Otherwise an alert is shown and generation stops for the
                    // rest of the press.
                    if (NetBattleData.Instance.IsPvPAndTestPvP() == true &&
                       GlobalData.Instance.RealTimeType3 == true &&
                       GetBattleState() == BattleState.Arrange)
                    {
                        if( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Water")), GameCore.TouchDispatcher.GetTouchPosition(), ref pos) == false)
                        {
                            NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350001541, eRegionCode.NONE), Color.red);
                            IsGenerationMode = false;
                            return;
                        }
                    }
                    // The second argument is true only in Arrange. DoGenerateUnit returns false at
                    // once whenever it is false, so holding a press during Battle places nothing
                    // here.
                    DoGenerateUnit(pos, (GetBattleState() == BattleState.Arrange) ? true : false);
                }
            }
        }

        CheckTimer();
    }

    /// <summary>
    /// Hovering a UI object skips everything below, including touch dispatch, the Escape handling
    /// and the keypad shortcuts. The dispatcher's update calls are what fire the began, pressed and
    /// ended callbacks.
    /// </summary>
    private void LateUpdate()
    {
        if (null != UICamera.hoveredObject)
        {
            return;
        }

        Dispatcher.Update();
        Dispatcher.LateUpdate();

        // Outside PvP during the tutorial, Escape on Android outside town opens a confirm dialog
        // whose positive answer logs the player out. In every tutorial case the method returns
        // here.
        if (Input.GetKeyUp(KeyCode.Escape) == true && NetBattleData.Instance.IsNetPvPType() == false )
        {
            if( GlobalData.Instance.IsTutorialPlaying == true )
            {
                if( Application.platform == RuntimePlatform.Android && GlobalData.Instance.IsTownScene == false )
                {
                    NFreeDialog.SetLabel( TableManager.GetETCString( 350001634, eRegionCode.NONE )
                                        , TableManager.GetETCString( 350001635, eRegionCode.NONE )
                                        , "Close" );

                    NFreeDialog.ShowSelectDialog( GlobalData.Instance.ProjectName
                                                , TableManager.GetETCString( 350001632, eRegionCode.NONE )
                                                , true 
                                                , new NFreeDialog.DelegateDialog(
                                                            delegate( bool result )
                                                            {
                                                                if( result == true )
                                                                {
                                                                    NFreeSDKManager.Instance.DoLogout(true);
                                                                }
                                                            }
                                                            ) );
                }

                return;
            }
        }

        // 디버그용 : 스킬 테스팅
        if (Input.GetKeyUp(KeyCode.Keypad4))
        {
            if (NewBattleUI_InBattle.Instance != null)
            {
                NewBattleUI_InBattle.Instance.Debug_SelectDefenceSkill_1();
            }
        }
        if (Input.GetKeyUp(KeyCode.Keypad5))
        {
            if (NewBattleUI_InBattle.Instance != null)
            {
                NewBattleUI_InBattle.Instance.Debug_SelectDefenceSkill_2();
            }
        }
        if (Input.GetKeyUp(KeyCode.Keypad6))
        {
            if (NewBattleUI_InBattle.Instance != null)
            {
                NewBattleUI_InBattle.Instance.Debug_SelectDefenceSkill_3();
            }
        }
    }

    /// <summary>
    /// Sends the live PvP attacker's progress to the server at the SettingData interval. The
    /// countdown uses Time.deltaTime, and the packet is sent only when the battle is playing,
    /// connected, logged in and not yet ended. It is called only from the Battle branch of
    /// CheckTimer.
    /// </summary>
    private void CheckUpdateBattleState()
    {
        mSendStateTime -= Time.deltaTime;
        if (mSendStateTime < 0f)
        {
            mSendStateTime = NewBattleUI_BattleSetting.Instance.SettingData.BattleStateSendTime;

            if (NetBattleData.Instance.IsPlaying &&
                NetBattleData.Instance.IsAttacker &&
                AsyncSocket.Instance.IsConnected() &&
                GlobalData.Instance.IsLogin &&
                NewBattleUI_InBattle.Instance != null &&
                NewBattleUI_InBattle.Instance.ProcessedGameEnd == false
                )
            {
                // CBS_PVP_BATTLE_STATE_UPDATE_NTF //
                WD_ProtocolBattle.CBS_PVP_BATTLE_STATE_UPDATE_NTF req = new WD_ProtocolBattle.CBS_PVP_BATTLE_STATE_UPDATE_NTF();
                req.m_nBattleState = 2;// 게임 진행중// 준비중이면 보내기 안함( 서버에서 상대를 클로즈시키면 유예기간을 참여자 마음대로 무지하게 늘릴수 있는 상황 방지위해 )
                req.m_nEventTick = NetBattleData.Instance.mBattleStartTick;	// 전투시작후 지난 틱
                req.m_nDestroyRate = (byte)NetBattleData.Instance.BattleDestroyRate.get();	// 파괴률
                req.m_nPlunderedGold = NewBattleUI_Plunder.Instance.Ctrl_PvPGain.GainGold.get();	// 약탈한 골드
                req.m_nPlunderedMana = NewBattleUI_Plunder.Instance.Ctrl_PvPGain.GainCrystal.get();	// 약탈한 마나
                req.m_nPlunderedSoul = NewBattleUI_Plunder.Instance.Ctrl_PvPGain.GainSoul.get();	// 약탈한 전투력
                AsyncSocket.Instance.Send(req);
            }
        }
    }

    /// <summary>
    /// Prepares entities for combat. It clears the placement selection, activates entity behaviours
    /// (with extra arguments in guild war), sums HP and passes the defender totals to the in-battle
    /// UI, and sets speed and button visibility for the battle type.
    /// </summary>
    private void StartBattle()
    {
        NewBattleUI_BattleSetting.Instance.SelectedHeroDBKey = -1;
        NewBattleUI_BattleSetting.Instance.SelectedUnitIndex = -1;

        NewBattleUI_Base.Instance.CheckShowTeamEffect();

        if (NetBattleData.Instance.IsNetGuildWarType())
        {
            EntityMaster.Instance.SetActiveBehavior(true, false, true);
        }
        else
        {
            EntityMaster.Instance.SetActiveBehavior(true);
        }
        

        int iCurMaxHP_Att;
        int iCurMaxHP_Def;
        int iCurMaxHP_AttSoldier;
        int iCurMaxHP_DefSoldier;
        //총 HP를 구한다.
        EntityMaster.Instance.GetTotalCurMaxHP(out iCurMaxHP_Att, out iCurMaxHP_Def, out iCurMaxHP_AttSoldier, out iCurMaxHP_DefSoldier);

        if (!NetBattleData.Instance.IsTutorial())
        {
            NewBattle_DestroyRate.Instance.gameObject.SetActive(true);
            NewBattle_DestroyRate.Instance.ShowStar(true);
            NewBattle_DestroyRate.Instance.ShowStarForDefender(false);
        }

        EntityMaster.Instance.StopBuildingAnimations();

        NewBattleUI_InBattle.Instance.SettingTotalHP(iCurMaxHP_Def, iCurMaxHP_DefSoldier);

        NewBattleUI_InBattle.Instance.ShowStatueAIDistance();

        if (NetBattleData.Instance.IsNetPvEType() &&
            !GlobalData.Instance.IsTutorialPlaying)
        {
            NewBattleUI_Base.Instance.SetPvESpeed();
            if (NewBattleUI_Base.Instance.Btn_Stop != null)
            {
                GlobalData.Instance.BackButtonLock = false;
                NewBattleUI_Base.Instance.Btn_Stop.gameObject.SetActive(true);
            }            
            NewBattleUI_InBattle.Instance.Panel_PvEDestroyRate.gameObject.SetActive(true);
        }
        else if (NetBattleData.Instance.IsNetDefencePvEType() &&
            !GlobalData.Instance.IsTutorialPlaying)
        {
            NewBattleUI_Base.Instance.SetPvESpeed();
        }
        else if (NetBattleData.Instance.IsReplayMode == true)
        {
            NewBattleUI_Base.Instance.SetReplaySpeed();
            if (NewBattleUI_Base.Instance.Btn_Stop != null)
            {
                NewBattleUI_Base.Instance.Btn_Stop.gameObject.SetActive(false);
            }
        }
        else if( NetBattleData.Instance.IsNetPvPType() == true )
        {
            NewBattleUI_Base.Instance.Btn_Speed.gameObject.SetActive(false);
            if (NewBattleUI_Base.Instance.Btn_Stop != null)
            {
                NewBattleUI_Base.Instance.Btn_Stop.gameObject.SetActive(false);
            }
        }

        if (NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.mStageMakerType == StageMakerType.Attacker)
        {
            // PvE and stage-maker attacks clear the pathfinder's disabled-area tags when combat
            // starts.
            Pathfinder.Instance.DisableAreaTags.Clear();
        }
    }

    /// <summary>
    /// Waits the given delay, then scrolls the land camera smoothly to a fixed world position over
    /// 1 s and zooms to 35 over 1.5 s.
    /// </summary>
    IEnumerator DoCameraPanning(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        LandCamera.Instance.ScrollSmooth(new Vector3(-1.5f, 0.02f, -33.5f), 1f);
        LandCamera.Instance.ChangeZoomSmooth(35f, 1.5f);
    }

    /// <summary>
    /// Returns true once the wait exceeds WaitReinforceTime. Otherwise it shows the remaining whole
    /// seconds, once per change. With a 10 s limit and 3.4 s waited, the remainder 6.6 truncates to
    /// 6 and the message shows 6 until the value drops to 5.
    /// </summary>
    private bool CheckOverWaitReinforce()
    {
        if (mWaitStartReinforceTime > NewBattleUI_BattleSetting.Instance.SettingData.WaitReinforceTime)
        {
            return true;
        }

        int iSecond = (int)(NewBattleUI_BattleSetting.Instance.SettingData.WaitReinforceTime - mWaitStartReinforceTime);
        if (mWaitStartReinforcePrevSecond != iSecond)
        {
            string szMsg = string.Empty;
            if (NetBattleData.Instance.IsNetPvEType())
            {
                szMsg = TableManager.GetETCString(350002615, eRegionCode.NONE);
            }
            else
            {
                szMsg = TableManager.GetETCString(350002614, eRegionCode.NONE);
            }
            // The table string carries the placeholder "[#SECOND]", which is replaced with the
            // remaining seconds.
            szMsg = szMsg.Replace("[#SECOND]", iSecond.ToString());
            if (GlobalData.Instance.IsTutorialPlaying == false)
            {
                NewBattleUI_Base.Instance.ShowAlertMessage(szMsg, Color.white, 0, false);
            }
            // Updated even when the tutorial suppresses the message, so the message does not
            // reappear for the same second later.
            mWaitStartReinforcePrevSecond = iSecond;
        }

        return false;
    }

    /// <summary>
    /// Despite the name, this also starts the reinforcement wait when it returns true. It returns
    /// false for a defender, replay, defence PvE, guild war, PvE without an unused rent hero (no
    /// rent info, or m_bHeroRent nonzero), and live PvP with no runtime unit left.
    /// </summary>
    private bool IsRemainReinforce()
    {
        if (NetBattleData.Instance.IsAttacker == false || NetBattleData.Instance.IsReplayMode == true)
            return false;

        if (NetBattleData.Instance.IsNetDefencePvEType())
            return false;

        if (NetBattleData.Instance.IsNetGuildWarType())
            return false;

        if (NetBattleData.Instance.IsNetPvEType())
        {
            if (UserDataManager.Instance.RentHeroFriendInfo == null || UserDataManager.Instance.RentHeroFriendInfo.m_bHeroRent != 0)
            {
                return false;
            }
        }

        if (NetBattleData.Instance.IsNetLivePvP() && NewBattleUI_InBattle.Instance.IsExistRuntimeUnit() == false)
        {
            return false;
        }

        mIsWaitReinforce = true;
        mWaitStartReinforceTime = 0.0f;
        mWaitStartReinforcePrevSecond = -1;
        return true;
    }

    /// <summary>
    /// Ends a reinforcement wait and clears the alert. For later states it moves back to Battle
    /// with bOnlyChangeState, so no UI is rebuilt. When the state is already Battle,
    /// ChangeBattleState ignores the call.
    /// </summary>
    public void ClearWaitReinforce()
    {
        mIsWaitReinforce = false;
        mWaitStartReinforcePrevSecond = -1;
        mWaitStartReinforceTime = 0.0f;
        NewBattleUI_Base.Instance.ShowAlertMessage(string.Empty, Color.white, 0, true);
        if (mBattleState >= BattleState.Battle)
        {
            ChangeBattleState(BattleState.Battle, true);
        }
    }

    /// <summary>
    /// Drives the time-based transitions. Replays and paused battles are skipped. Wait and Arrange
    /// move on by themselves when their time runs out, and Battle checks every end condition each
    /// frame.
    /// </summary>
    private void CheckTimer()
    {
        if (NetBattleData.Instance.IsReplayMode == true)
        {
            return;
        }

        if (EntityMaster.Instance.IsPauseBattle() == true)
        {
            return;
        }

        if (GetBattleState() == BattleState.Wait)
        {
            if (IsTutorialMode == true)
            {
                return;
            }

            if (NetBattleData.Instance.IsNetPvPType() == false)
            {
                return;
            }

            if (NetBattleData.Instance.IsAttacker == false)
            {
                return;
            }

            if (NetBattleData.Instance.IsNetDefencePvEType() || NetBattleData.Instance.IsTutorialDefence() == true)
            {
                return;
            }

            if (NetBattleData.Instance.IsTutorialAttack() == true)
            {
                return;
            }

            // 진정한 공격자 ( 주둔지 공격은 공격자라도 Moving/PlaceMovingUnit상태이므로 관계없이 가능 )
            if (NetBattleData.Instance.BattleWaitArrangeSec <= EntityMaster.Instance.GetElapsedTimeAfterWaitArrange())
            {
                NewBattleUI_BattleSetting.Instance.OnClickStartArrangeUnit(null);
            }
        }
        else if (GetBattleState() == BattleState.Arrange)
        {
            if (IsTutorialMode == true)
            {
                return;
            }

            if (GlobalData.Instance.IsTutorialPlaying == true)
            {
                return;
            }

            if (NetBattleData.Instance.IsNetPvPType() == true && NetBattleData.Instance.IsAttacker == false)
            {
                return;
            }

            if (NetBattleData.Instance.IsNetDefencePvEType() || NetBattleData.Instance.IsTutorialDefence() == true)
            {
                return;
            }

            if (NetBattleData.Instance.IsTutorialAttack() == true)
            {
                return;
            }

            // 진정한 공격자 ( 주둔지 공격은 공격자라도 Moving/PlaceMovingUnit상태이므로 관계없이 가능 )
            if (NetBattleData.Instance.BattleArrangableSec <= EntityMaster.Instance.GetElapsedTimeAfterArrange() && bProcessedAutoStart == false)
            {
                if (EntityMaster.Instance.GetTeamUnitCount(TeamType.Attacker) == 0)
                {
                    NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350000125, eRegionCode.NONE), Color.white);
                    NewBattleUI_Base.Instance.DelayExit(2.0f);
                }
                else
                {
                    NewBattleUI_BattleSetting.Instance._OnClickBattleStart(null, false, false);
                }

                bProcessedAutoStart = true;
            }
        }
        else if (GetBattleState() == BattleState.Battle)
        {
            bool bTimeOver = false;
            bool bEnemyAttackerDead = false;
            bool bEnemyDefenderDead = false;
            bool bReinforceFailOver = false;
            bool bDefensPvEEnd = false;

            // Time over applies outside tutorial mode once elapsed combat reaches
            // BattlePlayableSec. It is then cancelled for single tests and for tutorial PvE or
            // defence PvE.
            if (IsTutorialMode == false && NetBattleData.Instance.BattlePlayableSec <= EntityMaster.Instance.GetElapsedTimeAfterGameStart())
            {
                bTimeOver = true;
            }

            if (NetBattleData.Instance.IsSingleTest())
            {   // 단일 테스트에서는 타임아웃 없음
                bTimeOver = false;
            }

            if (GlobalData.Instance.IsTutorialPlaying == true)
            {   // 튜토리얼 PvE에서는 타임아웃 없음
                if (NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.IsNetDefencePvEType())
                {
                    bTimeOver = false;
                }
            }

            // Defence PvE asks its controller whether the game is over. Other types end when
            // either team has no units left that count toward the game end.
            if (NetBattleData.Instance.IsNetDefencePvEType())
            {   // 디펜스 PvE 모드는 별도의 종료 조건 사용
                bDefensPvEEnd = DefencePvEController.Instance.IsFinishGame();
            }
            else
            {
                if (EntityMaster.Instance.GetTeamUnitCountForGameEnd(TeamType.Attacker) == 0)
                {
                    bEnemyAttackerDead = true;
                }

                if (EntityMaster.Instance.GetTeamUnitCountForGameEnd(TeamType.Defender) == 0)
                {
                    bEnemyDefenderDead = true;
                }
            }

            if (mIsWaitReinforce == true)
            {
                if (CheckOverWaitReinforce() == true)
                {
                    mIsWaitReinforce = false;
                    bReinforceFailOver = true;
                    NewBattleUI_Base.Instance.ShowAlertMessage(string.Empty, Color.white, 0, true);
                }
            }

            // When the attackers are wiped out and no wait is running, IsRemainReinforce can start
            // a wait that cancels this end condition. During a wait the attackers' deaths never
            // end the battle, but time over, a wiped-out defender or an expired wait still do.
            if (bEnemyAttackerDead == true)
            {
                if (mIsWaitReinforce == false)
                {
                    if (IsRemainReinforce() == true)
                    {
                        bEnemyAttackerDead = false;
                    }
                }
            }

            if (mIsWaitReinforce == true)
            {
                bEnemyAttackerDead = false;
            }

            if (bTimeOver == true ||
                bEnemyAttackerDead == true ||
                bEnemyDefenderDead == true ||
                bReinforceFailOver == true ||
                bDefensPvEEnd == true)
            {
                // Moves to BattleEndWait and records the combat time. The result request is sent
                // later from the BattleEndWait branch.
                ChangeBattleState(BattleState.BattleEndWait);
                NetBattleData.Instance.BattlePlayingTime = EntityMaster.Instance.GetElapsedTimeAfterGameStart();
            }
            else
            {
                // The deadline is renewed on every frame that does not end the battle. With an
                // idle time of 2 s and an end detected at t = 100, the previous frame set it to
                // about 101.98, so the result request goes out roughly two seconds after the end.
                _BattleEndIdleTime = Time.time + NewBattleUI_BattleSetting.Instance.SettingData.BattleEndIdleTime;
            }

            // The periodic state notice also runs on the frame where the end is detected, because
            // it follows the end check.
            if (NetBattleData.Instance.IsNetLivePvP())
            {
                CheckUpdateBattleState();
            }
        }
        else if (GetBattleState() == BattleState.BattleEndWait)
        {
            // After the deadline passes, the end request is issued from each Update while still in
            // BattleEndWait, logged in and connected. A dropped connection delays it until the
            // socket is back.
            if (_BattleEndIdleTime > 0f && Time.time > _BattleEndIdleTime && GlobalData.Instance.IsLogin == true && AsyncSocket.Instance.IsConnected() == true)
            {
                NewBattleUI_InBattle.Instance.ReqBattleEnd(false);
            }
        }
    }

    /// <summary>
    /// Confirming the popup runs the exit flow through OnClickGoToTownWithLeave.
    /// </summary>
    public void Process_SBC_PVP_BATTLE_RESULT_NAK()
    {
        CommonPopupView.Instance.onOKMethod = OnClickGoToTownWithLeave;
        CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350000127, eRegionCode.NONE)
                                          , TableManager.GetETCString(350002150, eRegionCode.NONE), false);
    }

    /// <summary>
    /// Cleans up after an entity dies, in order: aggro, tutorial notice, selection, HP bar, then
    /// building-specific effects. A DefenceUnit stops after the building section, so the kill
    /// notices, plunder tracking and EntityMaster removal below run only for other entity types.
    /// </summary>
    public void ReleaseObstacle(EntitySystem.Entity kEntity)
    {
        if (kEntity.GetAttackTarget() != null)
        {
            kEntity.GetAttackTarget().DelAggroList(kEntity);
        }

        if( GlobalData.Instance.IsTutorialPlaying == true )
        {
            MainTutorial.Instance.OnEntityDeath(kEntity);
        }

        NewBattleUI_Base.Instance.RemoveSelectEntity(kEntity);
        if (kEntity != null)
        {
            kEntity.OffHPBar();
        }

        DefaultBuilding kBuilding = kEntity as DefaultBuilding;
        if (null != kBuilding)
        {
            TileLayerHelper.Instance.RemoveObstacle(kBuilding);

            // A destroyed building with a positive crystal amount drops a building crystal at its
            // position when crystal energy is in use.
            if (GameData.Instance.CheckUseCrystalEnergy() && kBuilding.GetBase().CrystalEnegyAmount > 0f)
            {
                MakeCrystalEnergy(CrystalEneryType.BuildingType, kBuilding.GetPosition(), kBuilding.GetBase().CrystalEnegyAmount);
            }

            if (NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.mStageMakerType == StageMakerType.Attacker)
            {
                StageTriggerController.Instance.CheckTrigger_BuildingDestroy(kBuilding.UniqueKey);
            }
            if (kBuilding is CityHallBuilding)
            {//본진 점령 특수 상황 체크
                NewBattle_DestroyRate.Instance.OnCheckChallenge(2);
            }
        }

        bool bSendKillNtf = true;

        if (kEntity is DefenceUnit)
        {
            bSendKillNtf = false;
        }

        if (bSendKillNtf == false)
        {
            return;
        }

        // Soldiers and heroes report the death to the in-battle UI. Non-illusion attacker soldiers
        // count toward the defence PvE kill total. Heroes also update plunder, notify the server
        // and drop a crystal sized by hero class, and plain soldiers only update plunder.
        if (kEntity as SoldierUnit != null)
        {
            if (NewBattleUI_InBattle.Instance != null)
            {
                NewBattleUI_InBattle.Instance.OnTrigger_ST_MY_UNIT_DEATH(1f, kEntity.Team);
            }

            if (kEntity.Team == TeamType.Attacker &&
                kEntity.IsEntityIllusion() == false &&
                NetBattleData.Instance.IsNetDefencePvEType())
            {
                DefencePvEController.Instance.AddKillUnitCount();
            }

            HeroUnit kHero = kEntity as HeroUnit;
            if (kHero != null)
            {
                NewBattleUI_Plunder.Instance.Ctrl_PvPGain.HeroDeath(kHero, kEntity.Team);
                if (kHero.IsIllusion == false)
                {
                    if (kEntity.Team == TeamType.Attacker)
                    {
                        ReqPvPBattleMsgNotify(BATTLE_MSG_TYPE.BMT_ATK_HERO_DEATH, kHero.TableIndex, (byte)kHero.Level);
                    }
                    else
                    {
                        ReqPvPBattleMsgNotify(BATTLE_MSG_TYPE.BMT_DEF_HERO_DEATH, kHero.TableIndex, (byte)kHero.Level);
                    }


                    if (GameData.Instance.CheckUseCrystalEnergy())
                    {
                        MakeCrystalEnergy(CrystalEneryType.HeroType, kEntity.GetPosition(), GameData.Instance.GetCrystalAmountByHeroClass(kHero.GetClass()));
                    }
                }
            }
            else
            {
                SoldierUnit kSoldier = kEntity as SoldierUnit;
                NewBattleUI_Plunder.Instance.Ctrl_PvPGain.SoldierDeath(kSoldier,kEntity.Team);
            }

            ObjectManager.Instance.CheckRemoveTargetIndicator(kEntity);
        }

        if ((kEntity as DefaultBuilding) != null)
        {
            ReqPvPBattleMsgNotify(BATTLE_MSG_TYPE.BMT_BD_DESTROY, kEntity.TableIndex, 0);
            NewBattleUI_Plunder.Instance.Ctrl_PvPGain.DestroyBuilding(kEntity as DefaultBuilding);
        }

        // Destroyed keys are collected only for live, non-replay, non-tutorial PvP, and NetUpdate
        // clears them later.
        if (NetBattleData.Instance.IsNetPvPType() == true && NetBattleData.Instance.IsReplayMode == false && IsTutorialMode == false)
        {
            if (kEntity as DefaultBuilding != null)
            {
                DestroyBuildingList.Add(kEntity.UniqueKey);
            }
            else if (kEntity as SoldierUnit != null)
            {
                DestroyUnitList.Add(kEntity.UniqueKey);
            }
        }

        // EntityMaster removal comes last, so every step above still sees the entity registered.
        NewBattleUI_Base.Instance.ReleaseObstacle(kEntity);
        EntityMaster.Instance.RemoveEntity(kEntity);
    }

	/// <summary>
	/// Reports a battle event to the server, but only for a live PvP attacker. The second argument
	/// carries either an entity table index or a destroy rate, depending on the event type. Send
	/// errors are ignored.
	/// </summary>
	public void ReqPvPBattleMsgNotify( BATTLE_MSG_TYPE eType, int iIndexOrDestroyRate, byte byLevel)
    {
        if (NetBattleData.Instance.IsNetLivePvP() == false ||
            NetBattleData.Instance.IsAttacker == false)
        {
            return;
        }

        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            AsyncSocket.Instance.StopProcedure = false;

            WD_ProtocolBattle.CBS_PVP_BATTLE_MSG_REQ req = WD_ProtocolBattle.CBS_PVP_BATTLE_MSG_REQ.CreateInstance();
            req.m_eType = eType;
            req.m_EntityIdx = iIndexOrDestroyRate;
            req.m_EntityLv = byLevel;
            AsyncSocket.Instance.Send(req, recv_proc);
        };

        error = delegate(System.Exception exception)
        {
            // 전멸 오류는 원천적으로 발생시키지 않아 EM ERROR = 0으로 정상!!!!!!!
        };

        AsyncSocket.Instance.AsyncProcess(send, null, error);
    }

    /// <summary>
    /// The bullet is removed from the entity list before being returned to the pool, so a reused
    /// bullet is not updated under its old registration.
    /// </summary>
    public void ReleaseBullet(Bullet bullet)
    {
        EntityMaster.Instance.RemoveEntity(bullet, false);
        BulletManager.Instance.FreeBullet(bullet);
    }

    /// <summary>
    /// Creates each defending building from the server list. Every building joins the Defender team
    /// with behaviours off, and Birth runs before positioning. Guild-war HP totals and ruins are
    /// applied, gimmick state is set, and bunkers and statues are filled. A building that fails to
    /// instantiate is skipped.
    /// </summary>
    private void SettingBattleBuildings()
    {
        // 길드전 건물 체력 가져오기
        if (GuildManager.Instance != null)
        {
            GuildManager.Instance.GuildWarBuildingCurHp = 0;
            GuildManager.Instance.GuildWarBuildingMaxHp = 0;
        }
        NetBattleData.Instance.mBattleGuildBuildingHpList.Clear();

        for (int i = 0; i < NetBattleData.Instance.BattleBuildingList.Count; i++)
        {
            BattleBuildingInfo kBuilding = NetBattleData.Instance.BattleBuildingList[i];
            DefaultBuilding kNewBuilding = BuildingManager.Instance.InstantiateBuilding( kBuilding.m_nBuildingIdx, kBuilding.m_nUniqueKey );
            if( kNewBuilding == null )
            {
                continue;
            }

            if (NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.mStageMakerType == StageMakerType.Attacker)
            {
                // In PvE or stage-maker attacks a server key of 0 is replaced with a locally
                // generated unique key, while DBKeyForServer keeps the original 0.
                if (kBuilding.m_nUniqueKey == 0)
                {
                    kNewBuilding.UniqueKey = NetBattleData.Instance.IncrementedUniqueKey(true);
                }
            }
            kNewBuilding.DBKeyForServer = kBuilding.m_nUniqueKey;
            kNewBuilding.OwnerTransform.parent = NewBattleUI_BattleSetting.Instance.Buildings;
            kNewBuilding.SetActiveBehavior(false);
            kNewBuilding.Team = TeamType.Defender;
            kNewBuilding.Birth();
            kNewBuilding.gameObject.transform.position = TileLayerHelper.Instance.WorldNormalize(kBuilding.m_Pos);

            EntityMaster.Instance.AddEntity(kNewBuilding);

            if (NetBattleData.Instance.IsNetGuildWarType())
            {
                int hp = GetGuildBattleBuildingHP(NetBattleData.Instance.BattleBuildingList[i].m_nUniqueKey);
                kNewBuilding.SetCurHP(hp);

                // In guild war, one-off and spike buildings are created normally whatever their
                // HP. Other buildings at 0 HP or less become ruins and die at once, and the rest
                // get guild-war initialization.
                if (kNewBuilding.CheckBuildingCategory(BUILDING_CATEGORY.BC_ONEOFF) ||
                    kNewBuilding.CheckBuildingCategory(BUILDING_CATEGORY.BC_SPIKE))
                {//일부 건물은 원래대로 Create

                }
                else if (hp <= 0)
                {
                    kNewBuilding.CreateRuinAndDelObstaclesForGuildWar();
                    kNewBuilding.ReqUnitDeath(true);
                }
                else
                {
                    kNewBuilding.InitializeForGuildWar();
                }
                NetBattleData.Instance.mBattleGuildBuildingHpList.Add(kNewBuilding.UniqueKey, kNewBuilding.GetCurHP());

                if (GuildManager.Instance != null)
                {
                    GuildManager.Instance.GuildWarBuildingCurHp += kNewBuilding.GetCurHP();
                    GuildManager.Instance.GuildWarBuildingMaxHp += kNewBuilding.GetMaxHP();
                }
            }

            GimmickBuilding kGimmick = kNewBuilding as GimmickBuilding;
            if (kGimmick != null)
            {
                kGimmick.SetStateDestroy(kBuilding.m_eState == BUILDING_STATE.BS_DESTROY);
            }

            if (BattleDebugger.Instance != null)
            {
                BattleDebugger.Instance.AddBDTaker(kNewBuilding);
            }

            BunkerBuilding bunker = kNewBuilding as BunkerBuilding;
            if (bunker != null)
            {
                StatueBuilding statue = bunker as StatueBuilding;
                if (statue != null)
                {
                    // A statue takes only the first bunker entry and stores its unit count as the
                    // statue level. Tutorial attacks aside, the hero loop below can overwrite
                    // these values.
                    for (int j = 0; j < kBuilding.m_BunkerUnits.elementVector.Count; j++)
                    {
                        WD_Struct.BunkerUnitInfo kInfo = kBuilding.m_BunkerUnits.elementVector[j];
                        statue.StatueUnitIndex = kInfo.m_nUnitIndex;
                        statue.StatueUnitTranscendence = 0;
                        statue.StatueUnitGrade = kInfo.m_byGrade;
                        statue.StatueUnitLevel = kInfo.m_nUnitCount;
                        break;
                    }

                    bunker.PreInitializeUnits();
                }
                else
                {
                    bunker.InsideUnitList.Clear();
                    // A regular bunker gets one hidden unit per count in each entry. For example,
                    // an entry with count 3 makes three inactive units parented under the bunker,
                    // with a level of 0 or less raised to 1.
                    for (int j = 0; j < kBuilding.m_BunkerUnits.elementVector.Count; j++)
                    {
                        for (int k = 0; k < kBuilding.m_BunkerUnits.elementVector[j].m_nUnitCount; k++)
                        {
                            SoldierUnit kNewUnit = UnitManager.Instance.InstantiateUnit(kBuilding.m_BunkerUnits.elementVector[j].m_nUnitIndex, 1) as SoldierUnit;
                            if (kNewUnit == null)
                            {
                                continue;
                            }

                            kNewUnit.Level = kBuilding.m_BunkerUnits.elementVector[j].m_byLevel;
                            if (kNewUnit.Level <= 0)
                            {
                                kNewUnit.Level = 1;
                            }

                            kNewUnit.MakeHPBar();
                            if (ShadowRenderer.Instance != null)
                            {
                                ShadowRenderer.Instance.AddShadow(kNewUnit);
                            }

                            // The units are kept out of the managers and deactivated until
                            // SetBunkerUnit releases them.
                            kNewUnit.AutoRegisterToManager = false;
                            kNewUnit.gameObject.SetActive(false);
                            kNewUnit.gameObject.transform.parent = bunker.transform;

                            bunker.MadeUnitList.Add(kNewUnit);
                        }
                    }
                }
            }
        }

        // Outside tutorial attacks, every statue found among the entities takes its hero from the
        // battle data by server key and rebuilds its hero model.
        if (NetBattleData.Instance.IsTutorialAttack() == false)
        {
            for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; ++i)
            {
                StatueBuilding kStatue = EntityMaster.Instance.UpdateEntities[i] as StatueBuilding;
                if (kStatue == null)
                {
                    continue;
                }

                WD_Struct.HeroPlacementInfo kHero = BattleDataManager.Instance.GetAlterBuildingHeroInfoByDBKey(kStatue.DBKeyForServer);
                if (kHero != null)
                {
                    kStatue.StatueUnitIndex = kHero.m_nHeroIndex;
                    kStatue.StatueUnitLevel = kHero.m_nHeroLevel;
                    kStatue.StatueUnitTranscendence = kHero.m_nTranscendenceLevel;
                    kStatue.StatueUnitGrade = kHero.m_nHeroGrade;
                    kStatue.StatueUnitDBKey = kHero.m_nHeroUniqueKey; //스킬 변경을 위해 유니크키 넘겨받음

                    kStatue.RemakeStatueHero();
                }
            }
        }

        if (NetBattleData.Instance.IsPvPAndTestPvP() == true)
        {
            TileLayerHelper.Instance.CalculateAreaBuildingLists();
        }
    }

    /// <summary>
    /// Releases a pre-made bunker unit onto the field as a defender with the given key. Its
    /// behaviour is active only if the battle is already playing, and its ApplyDestroyRate flag is
    /// cleared.
    /// </summary>
    public EntitySystem.Entity SetBunkerUnit(SoldierUnit kNewUnit, short UniqueKey, Vector3 kPos)
    {
        kNewUnit.gameObject.SetActive(true);
        kNewUnit.OwnerTransform.parent = NewBattleUI_BattleSetting.Instance.Units;
        kNewUnit.Team = TeamType.Defender;
        kNewUnit.UniqueKey = UniqueKey;
        kNewUnit.SetActiveBehavior(NetBattleData.Instance.IsPlaying);
        kNewUnit.Birth();
        kNewUnit.gameObject.transform.position = kPos;
        kNewUnit.ApplyDestroyRate = false;
        return kNewUnit;
    }

    /// <summary>
    /// Asks the server to create a bunker unit. Only a live PvP attacker outside tutorial defence,
    /// single test and tutorial mode sends it, and errors are ignored.
    /// </summary>
    public void ReqCreateBunkerUnit(int UniqueKey)
    {
        if (NetBattleData.Instance.IsAttacker == false)
        {
            return;
        }

        if (NetBattleData.Instance.IsNetLivePvP() == false)
        {
            return;
        }

        if (NetBattleData.Instance.IsTutorialDefence() == true)
        {
            return;
        }

        if (NetBattleData.Instance.IsSingleTest() == true)
        {
            return;
        }

        if (IsTutorialMode == true)
        {
            return;
        }

        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            AsyncSocket.Instance.StopProcedure = false;

            WD_ProtocolBattle.CBS_CREATE_BUNKER_UNIT_REQ req = WD_ProtocolBattle.CBS_CREATE_BUNKER_UNIT_REQ.CreateInstance();
            req.m_UniqueIndex = UniqueKey;
            AsyncSocket.Instance.Send(req, recv_proc);
        };

        error = delegate(System.Exception exception)
        {
        };

        AsyncSocket.Instance.AsyncProcess(send, null, error);
    }

    /// <summary>
    /// Reports the attacker's load completion for live, non-replay, non-tutorial PvP. The request's
    /// tick is registered with AdvancePvPData for the expected response. Only a NAK is handled
    /// here: it marks loading complete and, if still in battle, offers a popup back to town.
    /// </summary>
    public void ReqLoadComplete()
    {
        if (NetBattleData.Instance.IsNetPvPType() == false)
        {
            return;
        }

        if (NetBattleData.Instance.IsAttacker == false || NetBattleData.Instance.IsReplayMode == true)
        {
            return;
        }

        if (IsTutorialMode == true)
        {
            return;
        }

        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Recv_Process recv = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            AsyncSocket.Instance.StopProcedure = false;

            WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ req = WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ.CreateInstance();
            req.m_nTickTime = EntityMaster.Instance.GetNextTickTime();
            AsyncSocket.Instance.Send(req, recv_proc);
            AdvancePvPData.Instance.AddToResponseList(req.m_nTickTime);
        };

        recv = delegate(object protocol)
        {
            ReaL.Protocol proc = (ReaL.Protocol)protocol;
            if (proc.repository_id() == "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK")
            {
                WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK m = proc as WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK;
                IsLoadComplete = true;

                if (GlobalData.Instance.IsTownScene == false && GlobalData.Instance.IsFriendTownScene == false)
                {
                    CommonPopupView.Instance.onOKMethod = OnClickGoToTown;
                    CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350000127, eRegionCode.NONE)
                                                                , TableManager.GetETCString(350001751, eRegionCode.NONE), false);
                }
            }
            return;
        };

        error = delegate(System.Exception exception)
        {
            return;
        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);
    }

    /// <summary>
    /// Sends the join-battle request with flag 1 for a live, non-replay, non-tutorial PvP battle.
    /// Its reply is not handled here and errors are ignored.
    /// </summary>
    private void ReqDefenderLoadComplete()
    {
        if ( NetBattleData.Instance.IsNetPvPType() == false )
        {
            return;
        }

        if (NetBattleData.Instance.IsReplayMode == true)
        {
            return;
        }

        if (IsTutorialMode == true)
        {
            return;
        }

        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            AsyncSocket.Instance.StopProcedure = false;

            WD_ProtocolBattle.CBS_PVP_JOIN_BATTLE_REQ req = WD_ProtocolBattle.CBS_PVP_JOIN_BATTLE_REQ.CreateInstance();
            req.m_bFlag = 1;
            AsyncSocket.Instance.Send(req, recv_proc);
        };

        error = delegate(System.Exception exception)
        {
            return;
        };

        AsyncSocket.Instance.AsyncProcess(send, null, error);
    }

    private void OnTouchBegan(Vector3 pos)
    {
        TouchBeganPos = pos;
        TouchBeganTime = Time.time;
        IsTouchMoved = false;

        // A touch that starts over a UI object sets DisableInputEvent, which stops placement while
        // pressing and makes the touch-ended handler return early.
        DisableInputEvent = (UICamera.hoveredObject != null) ? true : false;

        if (NewBattleUI_Base.Instance != null)
        {
            NewBattleUI_Base.Instance._startTime = Time.realtimeSinceStartup;
        }

        // The undo batch is emptied at the start of each touch, so one undo entry covers exactly
        // the units placed during one touch.
        NewBattleUI_BattleSetting.Instance.MadeUnitListForUndo.Clear();

        // With a building selected and an action pending, a touch off the field cancels the
        // timing. The action becomes SET_UP when the touch lies within attack distance of the
        // building's edge and not on a building, and NONE otherwise. With size 2 and attack
        // distance 6, a touch 7 units from the centre gives 5 and qualifies.
        if (NewBattleUI_InBattle.Instance.SelectedBuilding != null && mSecurity_State != SECURITY_STATE.NONE)
        {
            Vector3 kPosition = Vector3.zero;
            if( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Field")), GameCore.TouchDispatcher.GetTouchPosition(), ref kPosition ) == false )
            {
                fSecurityTime = 0.0f;
                return;
            }
            vTempSecurityAreaPos = kPosition;
            Vector3 targetPos = new Vector3(kPosition.x, 0, kPosition.z);          // 터치한 곳의 위치

            float distance = (targetPos - NewBattleUI_InBattle.Instance.SelectedBuilding.GetPosition()).magnitude; // 타겟과 상호 operation 하기 위해서 가까운 쪽의 타겟 위치를 설정한다.
            distance -= NewBattleUI_InBattle.Instance.SelectedBuilding.Size;
            if (distance > NewBattleUI_InBattle.Instance.SelectedBuilding.GetAttackDistance())
            {   // 멀면 무시됨
                if (NewBattleUI_InBattle.Instance.SelectedBuilding.bSecurityAreaExist == true)
                {
                    mSecurity_State = SECURITY_STATE.NONE;
                }
                else
                {
                    mSecurity_State = SECURITY_STATE.NONE;
                }
            }
            else
            {
                if (NewBattleUI_InBattle.Instance.SelectedBuilding.bSecurityAreaExist == false)
                {
                    mSecurity_State = SECURITY_STATE.SET_UP;
                }
                else
                {
                    mSecurity_State = SECURITY_STATE.SET_UP;
                }

                if( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Building")), GameCore.TouchDispatcher.GetTouchPosition(), ref kPosition ) == true )
                {
                    mSecurity_State = SECURITY_STATE.NONE;
                }
            }
            fSecurityTime = 0.0f;
        }
    }

    /// <summary>
    /// Clears the hero and unit selection, and disables camera panning while generation mode is on
    /// so a held press places units instead of scrolling.
    /// </summary>
    public void SetGenerateMode(bool bFlag)
    {
        NewBattleUI_BattleSetting.Instance.SelectedHeroDBKey = -1;
        NewBattleUI_BattleSetting.Instance.SelectedUnitIndex = -1;

        IsGenerationMode = bFlag;

        LandCamera.Instance.Panable = !bFlag;
    }

    /// <summary>
    /// Handles a held touch. After more than 0.1 s without panning, with a unit selected and
    /// SelectedHeroDBKey exactly 0, it enters generation mode. During Battle it also times the hold
    /// for a pending security-area action on the selected building.
    /// </summary>
    private void OnTouchPressed(Vector3 pos)
    {
        Vector3 kPosition = Vector3.zero;
        if( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Field")), pos, ref kPosition ) == false )
        {
            return;
        }

        if (DisableInputEvent == false)
        {
            // 배치 가능한지 체크하고..
            if (TileLayerHelper.Instance.EnablePlace(kPosition, 1f, true))
            {
                if (IsTutorialMode == false && DisableInputEvent == false)
                {
                    // Only a hero key of exactly 0 qualifies. The -1 written by SetGenerateMode
                    // and StartBattle does not.
                    if (NewBattleUI_BattleSetting.Instance.SelectedHeroDBKey == 0 &&
                        NewBattleUI_BattleSetting.Instance.SelectedUnitIndex > 0)
                    {
                        if (GetBattleState() == BattleState.Arrange ||
                            GetBattleState() == BattleState.Battle)
                        {
                            if (Time.time - TouchBeganTime > 0.1f && LandCamera.Instance.IsPanMoved() == false)
                            {
                                // 생산하기 모드로 전환
                                IsGenerationMode = true;
                                LandCamera.Instance.Panable = false;
                            }
                        }
                    }
                    else
                    {
                        IsGenerationMode = false;
                        LandCamera.Instance.Panable = true;
                    }
                }
            }
            NewBattleUI_BattleSetting.Instance.bNextSoldierGenerate = false;
        }

        bool bControlPanel = true;
        if (GlobalData.Instance.IsTutorialPlaying == true)
        {
            bControlPanel = MainTutorial.Instance.IsEnableToDefenceTowerControl();
        }

        if (bControlPanel == true)
        {
            if (NewBattleUI_InBattle.Instance.SelectedBuilding != null && mSecurity_State != SECURITY_STATE.NONE &&
            mBattleState == BattleState.Battle)
            {
                fSecurityTime += Time.deltaTime;

                // Once the hold passes fSecurityAreaInitTime, the pending action runs once and
                // then resets to NONE. Live PvP sends a request; other modes apply it locally with
                // a size of 1, and the tutorial may adjust the position.
                if (fSecurityTime > GlobalData.Instance.fSecurityAreaInitTime)
                {
                    if (mSecurity_State == SECURITY_STATE.SET_UP)
                    {
                        if (NetBattleData.Instance.IsNetLivePvP() == true)
                        {
                            ReqSetSecurityArea(true, NewBattleUI_InBattle.Instance.SelectedBuilding.UniqueKey, vTempSecurityAreaPos);
                        }
                        else
                        {
                            if (GlobalData.Instance.IsTutorialPlaying == true)
                            {
                                vTempSecurityAreaPos = MainTutorial.Instance.GetSecurityAreaPos(vTempSecurityAreaPos);
                            }

                            NewBattleUI_InBattle.Instance.SelectedBuilding.SetSecurityArea(vTempSecurityAreaPos, 1f);
                            NewBattleUI_Base.Instance.ShowSecurityAreaPos(NewBattleUI_InBattle.Instance.SelectedBuilding.GetSecurityAreaPos());
                            if (GlobalData.Instance.IsTutorialPlaying == true)
                            {
                                MainTutorial.Instance.OnSetSecurityArea(vTempSecurityAreaPos, NewBattleUI_InBattle.Instance.SelectedBuilding);
                            }
                        }

                        mSecurity_State = SECURITY_STATE.NONE;
                        NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350002548, eRegionCode.NONE), Color.white);
                    }
                    else if (mSecurity_State == SECURITY_STATE.CLEAR)
                    {
                        if (NetBattleData.Instance.IsNetLivePvP() == true)
                        {
                            ReqSetSecurityArea(false, NewBattleUI_InBattle.Instance.SelectedBuilding.UniqueKey, vTempSecurityAreaPos);
                        }
                        else
                        {
                            NewBattleUI_InBattle.Instance.SelectedBuilding.ReleaseSecurityArea();
                            NewBattleUI_Base.Instance.ReleaseSecurityAreaPos();
                        }

                        mSecurity_State = SECURITY_STATE.NONE;
                        NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350002549, eRegionCode.NONE), Color.white);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies a security area with the size for the building type, shows its marker, clears the
    /// pending action and shows the confirmation message.
    /// </summary>
    public void DoSetSecurityArea(DefenceBuilding kBuilding, Vector3 kPos)
    {
        kBuilding.SetSecurityArea(kPos, GetSecuritySizeBuildingType(kBuilding.Type));
        NewBattleUI_Base.Instance.ShowSecurityAreaPos(kBuilding.GetSecurityAreaPos());
        mSecurity_State = SECURITY_STATE.NONE;
        NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350002548, eRegionCode.NONE), Color.white);
    }

    /// <summary>
    /// Packs the security-area event into the turn data of a user-control packet, stamped with the
    /// next control tick. After sending, the packet is also handed to AdvancePvPData.
    /// </summary>
    public void ReqSetSecurityArea(bool bSet, long iUniqueKey, Vector3 kPos)
    {
        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ Packet = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();

            TurnEvent_SecurityArea TurnEvent = new TurnEvent_SecurityArea();
            TurnEvent.UniqueKey = iUniqueKey;
            TurnEvent.Set = bSet;
            TurnEvent.Position = kPos;

            TurnEvent.ToByteArray(ref Packet.m_TurnUserData.m_kTurnInfo);
            Packet.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime();
            AsyncSocket.Instance.Send(Packet, recv_proc);
            AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(Packet);
        };

        error = delegate(System.Exception exception)
        {
            return;
        };

        AsyncSocket.Instance.AsyncProcess(send, null, error);
    }

    /// <summary>
    /// Handles a released touch. A touch that was over UI, had several fingers, panned or missed
    /// the field flushes its undo batch and returns. Otherwise Wait marks a target building,
    /// Arrange marks a building or places a unit, and Battle runs the tap handlers in priority
    /// order.
    /// </summary>
    private void OnTouchEnded(Vector3 pos)
    {
        RaycastHit hit;
        Vector3 kEffectPos = Vector3.zero;

        if (NewBattleMaster.Instance.mBattleState == BattleState.Battle && LandCamera.Instance.IsBeginOnTheGUI() == true)
        {
            return;
        }

		// These early returns, like the others above the Field raycast, leave IsGenerationMode and
		// Panable unchanged, since the reset at the end of the method is not reached.
		if (CheckUIObject() == true || DisableInputEvent == true || TouchDispatcher.MaxTouchCount > 1)
        {
            //생산 모드였다면
            CheckMakeUndoList();
            return;
        }

        if( null != UICamera.hoveredObject )
        {
            CheckMakeUndoList();
            return;
        }

        if (LandCamera.Instance.IsPanMoved() == true  || LandCamera.Instance.IsOnTheGUI() == true)
        {
            CheckMakeUndoList();
            return;
        }

        if( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Field")), pos, ref kEffectPos ) == false )
        {
            CheckMakeUndoList();
            return;
        }

        if (GetBattleState() == BattleState.Wait)
        {
            bool bFoundBuilding = false;
            if( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Building")), pos, out hit ) == true )
            {
                GimmickBuilding kGimmick = hit.transform.GetComponent<GimmickBuilding>();
                // A gimmick building counts as a target only while it is visible; any other
                // building always counts.
                if (kGimmick == null || kGimmick.mVisiable == true)
                {
                    bFoundBuilding = true;
                    NewBattleUI_Base.Instance.ShowMarkTargetPos(NewBattleUI_InBattle.Instance.SelectedHero,
                                                                hit.transform.GetComponent<EntitySystem.Entity>(),
                                                                hit.point);
                }
            }
        }
        else if (GetBattleState() == BattleState.Arrange)
        {
            bool bFoundBuilding = false;
            if( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Building")), pos, out hit ) == true )
            {
                GimmickBuilding kGimmick = hit.transform.GetComponent<GimmickBuilding>();
                if (kGimmick == null || kGimmick.mVisiable == true)
                {
                    bFoundBuilding = true;
                    NewBattleUI_Base.Instance.ShowMarkTargetPos(NewBattleUI_InBattle.Instance.SelectedHero,
                                                                hit.transform.GetComponent<EntitySystem.Entity>(),
                                                                hit.point);
                }
                else
                {
                    bFoundBuilding = false;
                }
            }

            if (bFoundBuilding == false)
            {
                if (NewBattleUI_Base.Instance.mTargetEntity != null)
                {
                    NewBattleUI_Base.Instance.mTargetEntity.OffHPBar();
                }
                NewBattleUI_Base.Instance.Inst_MarkTargetArea.gameObject.SetActive(false);
                NewBattleUI_Base.Instance.Inst_MarkTargetAreaMin.gameObject.SetActive(false);
                if (NetBattleData.Instance.IsAttacker == true)
                {
                    if (NetBattleData.Instance.IsPvPAndTestPvP() || NetBattleData.Instance.IsTutorialAttack())
                    {
                        if (GlobalData.Instance.RealTimeType3 == true &&
                           GetBattleState() == BattleState.Arrange &&
                           TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Water")), GameCore.TouchDispatcher.GetTouchPosition(), ref kEffectPos ) == false)
                        {
                            NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350001541, eRegionCode.NONE), Color.red);
                            CheckMakeUndoList();
                            return;
                        }
                    }
                    // In Arrange an attacker places a unit where the tap hit the field. In PvP and
                    // tutorial attacks under the realtime type-3 rule, the spot must also be over
                    // Water.
                    DoGenerateUnit(kEffectPos, (GetBattleState() == BattleState.Arrange) ? true : false);
                }
                else if (NetBattleData.Instance.IsNetGuildWarType())
                {
                    NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350001939, eRegionCode.NONE), Color.red);
                }
            }
            CheckMakeUndoList();

            NewBattleUI_BattleSetting.Instance.bNextSoldierGenerate = true;
            
            // A queued next soldier becomes the selected unit after the tap and the queue slot is
            // cleared.
            if (NewBattleUI_BattleSetting.Instance.NextSoldierIndex != 0)
            {
                NewBattleUI_BattleSetting.Instance.SelectedUnitIndex = NewBattleUI_BattleSetting.Instance.NextSoldierIndex;
                NewBattleUI_BattleSetting.Instance.BeforeSelectedUnitIndex = NewBattleUI_BattleSetting.Instance.NextSoldierIndex;
                NewBattleUI_BattleSetting.Instance.NextSoldierIndex = 0;
            }
        }
        else if (GetBattleState() == BattleState.Battle)
        {
            // DoGenerateUnit returns false immediately when bIsArrangeTime is false, so during
            // Battle the handler chain below runs on every tap that gets this far.
            bool bGenerate = DoGenerateUnit(kEffectPos, false);

            if (bGenerate == false)
            {
                // The first handler that returns true stops the chain. Crystal pickup is checked
                // first, then defence skills, then runtime soldiers, and hero control runs only
                // when none of them took the tap.
                if (CheckGainCrystalEnergy(pos, kEffectPos) == false &&
                    CheckControlUnitSelect(pos, kEffectPos) == false &&
                    CheckGimmickSkillUse(pos, kEffectPos) == false &&
                    CheckDefenceSkillCtrl(pos, kEffectPos) == false &&
                    CheckDefenderSecurityAreaControl(pos, kEffectPos) == false &&
                    CheckRuntimeSoldierCtrl(pos, kEffectPos) == false)
                {
                    CheckHeroControl(pos, kEffectPos);
                }
                // After a Battle tap with a building selected, the next long press either clears
                // an existing security area or sets a new one.
                if (NewBattleUI_InBattle.Instance.SelectedBuilding != null)
                {
                    if (NewBattleUI_InBattle.Instance.SelectedBuilding.bSecurityAreaExist == true)
                    {
                        mSecurity_State = SECURITY_STATE.CLEAR;
                    }
                    else
                    {
                        mSecurity_State = SECURITY_STATE.SET_UP;
                    }
                }
            }
        }

        IsGenerationMode = false;
        LandCamera.Instance.Panable = true;
    }

    /// <summary>
    /// Wraps the newest placed unit as a one-unit undo entry at the front of the undo list.
    /// MadeUnitList must not be empty.
    /// </summary>
    public void CheckMakeUndoListForTutorial()
    {
        // Undo 리스트를 갱신 시켜준다.
        UndoPlacementList kUndo = new UndoPlacementList();
        kUndo.UndoList.Add(NewBattleUI_BattleSetting.Instance.MadeUnitList[NewBattleUI_BattleSetting.Instance.MadeUnitList.Count - 1]);
        NewBattleUI_BattleSetting.Instance.UndoPlaceList.Insert(0, kUndo);
        NewBattleUI_BattleSetting.Instance.MadeUnitListForUndo.Clear();
        NewBattleUI_BattleSetting.Instance.CheckUndoButton();
    }

    /// <summary>
    /// Turns the units placed during this touch into one undo entry at index 0, so the newest group
    /// is undone first. A held press that placed five units is undone in a single step.
    /// </summary>
    public void CheckMakeUndoList()
    {
        if (NewBattleUI_BattleSetting.Instance.MadeUnitListForUndo.Count > 0)
        {
            // Undo 리스트를 갱신 시켜준다.
            UndoPlacementList kUndo = new UndoPlacementList();
            kUndo.UndoList.AddRange(NewBattleUI_BattleSetting.Instance.MadeUnitListForUndo);
            NewBattleUI_BattleSetting.Instance.UndoPlaceList.Insert(0, kUndo);
            NewBattleUI_BattleSetting.Instance.MadeUnitListForUndo.Clear();
            NewBattleUI_BattleSetting.Instance.CheckUndoButton();
        }
    }

    /// <summary>
    /// True means the tap was handled, including a rejected spot that showed an alert, and false
    /// lets other handlers try. Outside Arrange it returns false at once, and in Arrange a unit on
    /// cooldown also returns false.
    /// </summary>
    private bool DoGenerateUnit(Vector3 kPosition, bool bIsArrangeTime)
    {
        // 배치 시간이 아니면 유닛 생성 못함
        if (!bIsArrangeTime)
        {
            return false;
        }

        // Begin On NGUI가 제스처 주워먹기와 충돌하여 보강함.
        if (LandCamera.Instance.IsBeginOnTheGUI() == true)
        {
            return false;
        }

        // 공격자가 아니면 유닛 생성 못함( 테스트 / SINGLE PVP )
        if (!bIsArrangeTime && NetBattleData.Instance.IsAttacker == false)
        {
            return false;
        }

        // 리플레이 중이면 유닛 생성 못함
        if (!bIsArrangeTime && NetBattleData.Instance.IsReplayMode == true)
        {
            return false;
        }

        // 선택 안된 상황
        if (NewBattleUI_BattleSetting.Instance.SelectedUnitIndex <= 0 && NewBattleUI_BattleSetting.Instance.SelectedHeroDBKey <= 0)
        {
            return false;
        }

        // 생산 불가능
        if (!TileLayerHelper.Instance.EnablePlace(kPosition, 1f, false))
        {
            NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350001541, eRegionCode.NONE), Color.red);
            if (!bIsArrangeTime)
            {
                TileLayerHelper.Instance.ShowDisableArea(true, 2.0f);
            }
            return true;
        }

        // 생산 쿨타임 체크 유닛 뿐만 아니라 다른 모든 것의 생산 허가
        if (NewBattleUI_BattleSetting.Instance.IsSoldierCooltime(NewBattleUI_BattleSetting.Instance.SelectedUnitIndex) == true)
        {
            return (!bIsArrangeTime);
        }

        Vector3 _kPos = Vector3.zero;
        if (NewBattleUI_BattleSetting.Instance.CheckGeneratableSoldier() == false)
        {
            return false;
        }
        else
        {
            // pan 이동 중이면 배치 무시
            if (!LandCamera.Instance.IsPanMoved())
            {
                // Units larger than 1 are moved to the nearest empty spot that fits their size.
                // Smaller units in tutorial attacks, and in non-PvE, non-single-test,
                // non-guild-war battles, must be over Water.
                float fUnitSize = UnitManager.Instance.GetUnitSize(NewBattleUI_BattleSetting.Instance.SelectedUnitIndex);
                if (fUnitSize > 1f)
                {
                    kPosition = TileLayerHelper.Instance.GetNearEmptyPos(kPosition, fUnitSize, false, false, false, true, NetBattleData.Instance.IsNetPvEType() == false);
                }
                else if (NetBattleData.Instance.IsTutorialAttack() == true)
                {
                    // Casts down from height 2000 over a 3000-unit range, so any Water surface
                    // below that height at this x and z is found.
                    if( Physics.Raycast( new Vector3( kPosition.x, 2000f, kPosition.z ), Vector3.down, 3000f, 1 << LayerMask.NameToLayer( "Water" ) ) == false )
                    {
                        return false;
                    }
                }
                else
                {
                    if (NetBattleData.Instance.IsNetGuildWarType())
                    {

                    }
                    else
                    {
                        if (NetBattleData.Instance.IsNetPvEType() == false && NetBattleData.Instance.IsSingleTest() == false)
                        {
                            if( Physics.Raycast( new Vector3( kPosition.x, 2000f, kPosition.z ), Vector3.down, 3000f, 1 << LayerMask.NameToLayer( "Water" ) ) == false )
                            {
                                return false;
                            }
                        }
                    }
                }

                // While the camera is panning no unit is placed, but the method still returns
                // true, so the tap counts as handled.
                NewBattleUI_BattleSetting.Instance.OnGeneration(kPosition);
            }

            return true;
        }
    }


    /// <summary>
    /// Casts from the mouse position against the GimmickActiveLayer for up to 5000 units. A hit on
    /// that layer consumes the tap even when it carries no image button, and a button found there
    /// receives OnClick through SendMessage.
    /// </summary>
    private bool CheckUIObject()
    {
        RaycastHit kHit;
        Ray ray = LandCamera.Instance.TargetCamera.ScreenPointToRay(Input.mousePosition);
        int iNGUILayerMask = 1 << LayerMask.NameToLayer("GimmickActiveLayer");

        if (Physics.Raycast(ray, out kHit, 5000f, iNGUILayerMask))
        {
            UIImageButton kBtn = kHit.transform.GetComponent<UIImageButton>();
            if (kBtn != null)
            {
                kBtn.SendMessage("OnClick");
            }

            return true;
        }

        return false;
    }

    private bool CheckGimmickSkillUse(Vector3 pos, Vector3 kPosition)
    {
        return false;
    }

    /// <summary>
    /// Any hit on the CrystalEnergy layer consumes the tap and destroys the hit object. Only a
    /// tracked pickup adds its value to the gauge (capped at the maximum), counts the pickup, plays
    /// the sound and informs the tutorial. During the tutorial, pickups are allowed only while hero
    /// control is enabled.
    /// </summary>
    private bool CheckGainCrystalEnergy(Vector3 pos, Vector3 kPosition)
    {
        if (GlobalData.Instance.IsTutorialPlaying == true && MainTutorial.Instance.IsEnableToHeroControl == false)
        {        // 크리스탈 습득 가능한 
            return false;
        }

        RaycastHit hit;

        if( TileLayerHelper.Instance.ScreenPointToRayNoRect((LayerMask)(1 << LayerMask.NameToLayer("CrystalEnergy")), pos, out hit ) == true )
        {
            GameObject kHitObject = hit.transform.gameObject;
            CrystalEnergy kCrystalEnergy = mCrystalEnergyList.Find(x => x.gameObject == kHitObject);

            if (kCrystalEnergy != null)
            {
                GameData.Instance.CurrentDefenderSkillGauge += kCrystalEnergy.GaugeAmount;
                NetBattleData.Instance.HeroCrystalGetCount += 1;

                if (GameData.Instance.CurrentDefenderSkillGauge >= GameData.Instance.MaxDefenderSkillGuage)
                {
                    GameData.Instance.CurrentDefenderSkillGauge = GameData.Instance.MaxDefenderSkillGuage;
                }

                SoundEffectModule.PlayEffect(GameData.Instance.InfoEnergy.Clip_GainEnergy, 0f, 5);

                BattleDebugger.Instance.AddGainCrystalEnergy(kHitObject.transform.position, kCrystalEnergy.GaugeAmount);
                mCrystalEnergyList.Remove(kCrystalEnergy);

                if (GlobalData.Instance.IsTutorialPlaying == true)
                {
                    MainTutorial.Instance.OnGainCrystalEnergy(kCrystalEnergy.GaugeAmount);
                }
            }

            GameObject.Destroy(kHitObject);

            return true;
        }

        return false;
    }

    private bool CheckControlUnitSelect(Vector3 pos, Vector3 kPosition)
    {
        return false;
    }

    /// <summary>
    /// The tap is invalid only when the ray misses both the Water and Building layers and the world
    /// point is not buildable. A ray that hits either layer passes without the buildable check.
    /// </summary>
    private bool IsValidControlPosition(Vector3 kTouchPos, Vector3 kWorldPos)
    {
        LayerMask mask = (1 << LayerMask.NameToLayer("Water") | 1 << LayerMask.NameToLayer("Building"));

        Vector3 kHitPos = Vector3.zero;
        if (TileLayerHelper.Instance.ScreenPointToRay((LayerMask)mask, kTouchPos, ref kHitPos) == false)
        {
            if (Pathfinder.Instance.IsBuildable(kWorldPos) == false)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Uses the selected defender skill at the tap. With an enemy unit there the skill's target
    /// check is used, and otherwise its position check. A tutorial refusal returns true, so the tap
    /// is consumed without using the skill.
    /// </summary>
    private bool CheckDefenceSkillCtrl(Vector3 pos, Vector3 kPosition)
    {
        if (BattleDebugger.Instance.UseDebug == true && BattleDebugger.Instance.IsUsableDetectDefender == false)
        {
            return false;
        }

        if (IsValidControlPosition(pos, kPosition) == false)
        {
            return false;
        }

        // 선택된 방어 스킬이 없으면 무시
        if (NewBattleUI_InBattle.Instance.SelectedSkill == null || !NewBattleUI_InBattle.Instance.SelectedSkill.IsDefenderSkill)
        {
            return false;
        }

        EntitySystem.Entity kFoundTarget = EntityMaster.Instance.FindUnitByGamePos(null, pos, kPosition, true, true, true);

        //적 입력 위치에 있는 적들을 체크하여....
        if (kFoundTarget != null)
        {
            if (NewBattleUI_InBattle.Instance.SelectedSkill.CheckUsableDefenceSkill(kFoundTarget, kPosition) == false)
            {
                return false;
            }
        }
            
        // 스킬 사용이 가능하다면...
        else if (NewBattleUI_InBattle.Instance.SelectedSkill.CheckUsableDefenceSkill(kPosition) == false)
        {
            return false;
        }

        if (GlobalData.Instance.IsTutorialPlaying == true && MainTutorial.Instance.CheckUsableDefenceSkill(kFoundTarget, kPosition) == false)
        {        // 사용가능한 상태가 아닙니다.
            return true;
        }

        NewBattleUI_InBattle.Instance.UseDefenceSkill(NewBattleUI_InBattle.Instance.SelectedSkill, NewBattleUI_InBattle.Instance.SelectedSkill.SkillIndex, kPosition);
        return true;
    }

    /// <summary>
    /// For a live PvP defender with building control enabled, tapping a defence building other than
    /// a statue or bunker selects it. Otherwise the selected building is ordered to attack the
    /// nearest hittable enemy around the tapped field point.
    /// </summary>
    public bool CheckDefenderBDControl(Vector3 pos, Vector3 kPosition)
    {
        if (NetBattleData.Instance.IsAttacker == true)
        {
            return false;
        }

        if (IsValidControlPosition(pos, kPosition) == false)
        {
            return false;
        }

        if (NetBattleData.Instance.IsNetPvPType() == false)
        {
            return false;
        }

        if (NetBattleData.Instance.IsReplayMode == true)
        {
            return false;
        }

        if (GlobalData.Instance.DefenderBDControl == false)
        {
            return false;
        }

        DefenceBuilding kOldBuilding = NewBattleUI_InBattle.Instance.SelectedBuilding;
        DefenceBuilding kNewBuilding = null;

        RaycastHit kHit;
        if( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Building")), pos, out kHit ) == true )
        {
            kNewBuilding = kHit.transform.GetComponent<DefenceBuilding>();
        }

        // Statues and bunkers are excluded from selection, so a tap on them falls through to the
        // attack-order path.
        if (kNewBuilding is StatueBuilding || kNewBuilding is BunkerBuilding)
        {
            kNewBuilding = null;
        }

        if (kNewBuilding != null)
        {
            NewBattleUI_InBattle.Instance.SelectedBuilding = kNewBuilding;
            NewBattleUI_InBattle.Instance.OffAllSelectHero();

            NewBattleUI_Base.Instance.ShowMarkTargetPos(NewBattleUI_InBattle.Instance.SelectedBuilding,
                                                    NewBattleUI_InBattle.Instance.SelectedBuilding,
                                                    kHit.point);

            return true;
        }

        kNewBuilding = NewBattleUI_InBattle.Instance.SelectedBuilding;
        if (kNewBuilding == null)
        {
            return false;
        }

        Vector3 kPos = Vector3.zero;
        if( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Field")), GameCore.TouchDispatcher.GetTouchPosition(), ref kPos ) == false )
        {
            return false;
        }
        Vector3 kWorldPos = kPos;
        EntitySystem.Entity kTarget = kNewBuilding.AttackableBehavior.FindAttackableNearEnemy(kWorldPos);

        if (kTarget == null || kTarget.Team == TeamType.Defender || kTarget.IsHittable == false)
        {
            NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350002557, eRegionCode.NONE), Color.white);
            return false;
        }

        bool bSkillForbid = false;
        if (kNewBuilding.IsEnableToCommandAttack(kTarget.GetBehavior<EntitySystem.HitableBehavior>(), ref bSkillForbid) == false)
        {
            if (bSkillForbid == false)
            {
                NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350002557, eRegionCode.NONE), Color.white);
            }

            return false;
        }

        string szName = TableManager.GetBuildingNameForTableIndex(kNewBuilding.TableIndex);
        string szBuidingControlMessage = TableManager.GetOptionMessageString(350002558, eRegionCode.NONE);
        // The option message has a "%1" placeholder that is replaced with the building's name.
        szBuidingControlMessage = szBuidingControlMessage.Replace("%1", szName);
        NewBattleUI_Base.Instance.ShowAlertMessage(szBuidingControlMessage, Color.white);
        NewBattleUI_InBattle.Instance.ReqAttackEnemyByBuilding(kTarget, kHit.point);
        return true;
    }

    public bool CheckDefenderSecurityAreaControl(Vector3 pos, Vector3 kPosition)
    {
        return false;
    }

    /// <summary>
    /// The four tower types listed get a security area size of 8; every other building type gets 0.
    /// </summary>
    public float GetSecuritySizeBuildingType(WD_Define.BUILDING_TYPE type)
    {
        float ret = 0f;
        switch (type)
        {
            case BUILDING_TYPE.BT_BOWTOWER:
                ret = 8f;
                break;
            case BUILDING_TYPE.BT_CANONTOWER:
                ret = 8f;
                break;
            case BUILDING_TYPE.BT_LIGHTNINGTOWER:
                ret = 8f;
                break;
            case BUILDING_TYPE.BT_MOTARTOWER:
                ret = 8f;
                break;
            default: 
                ret = 0f;
                break;
        }

        return ret;
    }

    /// <summary>
    /// Summons the selected runtime soldier item at the tap for a single-touch attacker. Live PvP
    /// sends transport and summon requests when enough soldiers are owned. Other modes build
    /// placement data locally and summon at once.
    /// </summary>
    public bool CheckRuntimeSoldierCtrl(Vector3 pos, Vector3 kPosition)
    {
        if (UICamera.hoveredObject != null)
        {
            return false;
        }

        if (NetBattleData.Instance.IsAttacker == false)
        {
            return false;
        }

        if (GlobalData.Instance.IsTutorialPlaying && MainTutorial.Instance.IsEnableToDragonControl == false)
        {
            return false;
        }

        if (TouchDispatcher.MaxTouchCount != 1)
        {
            return false;
        }

        NewBattle_RuntimeSoldierItem kSelectedSoldier = NewBattleUI_InBattle.Instance.SelectedRuntimeSoldier;
        if (kSelectedSoldier == null || kSelectedSoldier.IsUsable() == false)
        {
            return false;
        }

        bool bCheckControl = false;
        if ( TileLayerHelper.Instance.ScreenPointToRay((LayerMask)(1 << LayerMask.NameToLayer("Field")), GameCore.TouchDispatcher.GetTouchPosition(), ref kPosition ) == true )
        {
            // A blocked spot shows an alert, flashes the disabled area for 2 s and returns false,
            // so the hero-control handler still gets the tap.
            if (TileLayerHelper.Instance.EnablePlaceWithCheckGimmick(kPosition, 1f) == false)
            {
                NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350001541, eRegionCode.NONE), Color.red);
                bCheckControl = true;
                TileLayerHelper.Instance.ShowDisableArea(true, 2.0f);
                return false;
            }
        }

        TileLayerHelper.Instance.ShowDisableAreaEffect(false);

        // 실전/테스트 PVP
        if (NetBattleData.Instance.IsNetPvPType())
        {
            RuntimeSoldierInfo netData = new RuntimeSoldierInfo();
            netData.UnitIndex = kSelectedSoldier.UnitIndex;
            netData.UnitCount = kSelectedSoldier.UnitCount;

            if (netData.UnitCount <= UserDataManager.Instance.GetSoldierCount(kSelectedSoldier.UnitIndex))
            {
                NewBattleUI_InBattle.Instance.ReqRuntimeSoldierTransport(netData);
                NewBattleUI_InBattle.Instance.ReqSummonRuntimeSoldier((byte)kSelectedSoldier.Index, netData, kPosition);
            }
            else if (DefenceBattleBoard.Instance != null)
            {
                DefenceBattleBoard.Instance.OnNoticeMessage(TableManager.GetETCString(350002601, eRegionCode.NONE));
                return false;
            }
        }
        else
        {            
            List<SoldierPlaceInfo> kPlaceInfo = new List<SoldierPlaceInfo>();

            float fUnitSize = UnitManager.Instance.GetUnitSize(kSelectedSoldier.UnitIndex);
            List<Vector3> kArrangeList = new List<Vector3>();
            for (int i = 0; i < kSelectedSoldier.UnitCount; ++i)
            {
                SoldierPlaceInfo kInfo = new SoldierPlaceInfo();
                kInfo.m_nSoldierUniqueKey = NetBattleData.Instance.IncrementedUniqueKey(false);
                kInfo.m_nSoldierLevel = (byte)UserDataManager.Instance.GetSoldierRefinementLevel(kSelectedSoldier.UnitIndex);
                kInfo.m_nSoldierIndex = kSelectedSoldier.UnitIndex;

                // For each unit, the nearest empty cell is found and then marked non-arrangeable,
                // so the next unit gets a different cell. For three units that gives three
                // distinct nearby cells. The loop after this one restores every cell it marked.
                Vector3 vPos = kPosition;
                vPos = TileLayerHelper.Instance.GetNearEmptyPos(kPosition, 1.0f, false, true, false, true, false);
                TileLayerHelper.Instance.MakeNetPos(vPos, ref kInfo.m_kPos, true);

                if (Pathfinder.Instance.SetArrangable(vPos, false))
                {
                    kArrangeList.Add(vPos);    // 복원시켜버려
                }

                kPlaceInfo.Add(kInfo);
            }

            for (int i = 0; i < kArrangeList.Count; ++i)
            {
                bool bRev = Pathfinder.Instance.SetArrangable(kArrangeList[i], true);
            }

            if (GlobalData.Instance.IsTutorialPlaying == true)
            {
                MainTutorial.Instance.RemoveRemainSoldierCount(kSelectedSoldier.UnitCount);
            }
            NewBattleUI_InBattle.Instance.OnSummonRuntimeSoldier((byte)kSelectedSoldier.Index, kPlaceInfo, kPosition, TeamType.Attacker);
            NewBattleUI_InBattle.Instance.UpdateInfomationRuntimeSoldierItems();
            NewBattleUI_InBattle.Instance.SetRuntimeSoldierCooltime();
        }        

        if (NewBattleUI_InBattle.Instance.SelectedRuntimeSoldier != null)
        {
            NewBattleUI_InBattle.Instance.SelectedRuntimeSoldier.ProcessAfterUse();
        }

        // Plays a target marker scaled 8 by 8 on the ground at the summon point and starts its
        // DoDestroy animation.
        GameObject kRuntimeSoldierEffect = GameObject.Instantiate(BundleResources.Load("Prefab/Effect/New/E_Target_round_Magenta")) as GameObject;
        if (kRuntimeSoldierEffect != null)
        {
            kRuntimeSoldierEffect.transform.localPosition = kPosition;
            kRuntimeSoldierEffect.transform.localScale = new Vector3(8f, 1f, 8f);
            Animator kAnimator = kRuntimeSoldierEffect.GetComponent<Animator>();
            if (kAnimator != null)
            {
                kAnimator.Play("DoDestroy");
            }
        }

        return true;
    }

    /// <summary>
    /// Hero control needs no hovered UI, a single touch, defender control enabled when playing
    /// defence, tutorial permission, a live and active selected hero, and the debugger's consent.
    /// </summary>
    private bool IsEnableToHeroControl(Vector3 kTouchPosition, Vector3 kWorldPosition, bool bCheckControl)
    {
        if (UICamera.hoveredObject != null)
        {
            return false;
        }

        if (TouchDispatcher.MaxTouchCount != 1)
        {
            return false;
        }

        if (NetBattleData.Instance.GetMyTeamType() == TeamType.Defender && GlobalData.Instance.bDefenceHeroControl == false)
        {
            return false;
        }

        if (GlobalData.Instance.IsTutorialPlaying && MainTutorial.Instance.IsEnableToHeroControl == false)
        {
            return false;
        }


        HeroUnit kSelectedHero = NewBattleUI_InBattle.Instance.SelectedHero;
        if (kSelectedHero == null || kSelectedHero.IsAlive() == false || kSelectedHero._componentActived == false)
        {
            return false;
        }

        if (BattleDebugger.Instance.IsHeroControllable(IsTutorialMode) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Without a skill, or with a valid target, this returns true. A target found by the skill
    /// moves the aim onto that target's position. A one-target skill with no enemy shows an alert
    /// and returns false.
    /// </summary>
    private bool CheckValidOneTarget(SkillController kController, ref Vector3 kWorldPosition, ref EntitySystem.Entity kTarget)
    {
        // 일단 타켓을 찾아주자.... ( 찾아준 타켓이 독립적으로 필요한 경우 가 있기에 위로 올림 )
        if (kController != null)
        {
            bool bValid = kController.CheckFindOneTargetEnemy(kWorldPosition, ref kTarget);
            if (bValid == true && kTarget != null)
            {
                kWorldPosition = kTarget.GetPosition();
            }

            if (kController.IsOneTargetSkill == true && kTarget == null)
            {
                NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350002542, eRegionCode.NONE), Color.white);
                return false;
            }

            //현재 스킬이 한명의 적을 필요로 한다면 선택 된 영웅의 공격 체크에 사용하는 alert는 띄우지 않는다.
            if (kController.IsOneTargetSkill == true)
            {
                NewBattleUI_Base.Instance.ShowSkillArea(kWorldPosition, kController);
            }
        }

        return true;
    }

    /// <summary>
    /// Decides whether the tap is an attack or a move. With a skill and a target, reaching an
    /// attack position moves the aim there and skips the walkable check. The target is kept only
    /// when it is at least as large as the skill's distance and within its hit area. Ground skills
    /// always drop the target.
    /// </summary>
    private void CheckValidSkillTarget(HeroUnit kHero, SkillController kController, ref bool bCheckMovableArea, ref Vector3 kWorldPosition, ref EntitySystem.Entity kTarget)
    {
        Vector3 kEffectPos = kWorldPosition;

        if (kController != null && kTarget != null)
        {
            Vector3 kTargetPos = Vector3.zero;
            bool bAttackablePos = kHero.GetAttackablePosition(kWorldPosition, kController.Skill_Range.HitArea, ref kTargetPos);
            if (kController.GetSkillAreaType() == SKILL_AREA_TYPE.SA_ONETARGET || kController.GetSkillAreaType() == SKILL_AREA_TYPE.SA_OWNGROUND)
            {
                bAttackablePos = false;
            }

            if (bAttackablePos == true)
            {
                kWorldPosition = kTargetPos;
                bCheckMovableArea = false;
                if (kTarget.Size >= kController.Skill_Range.Distance)
                {
                    if (kHero.IsAttackableDistance(kTarget, kController.Skill_Range.HitArea) == false)
                    {
                        kWorldPosition = kTargetPos;

                        //적은 있지만 스킬의 영향 범위가 나를 건드리지 못할 경우 공격하지 못하도록 target에 null을 넣어준다.
                        kTarget = null;
                    }
                }
                else
                {   // Burst
                    kTarget = null;
                }
            }
        }

        if (kController != null)
        {
            if (kController.GetSkillAreaType() == SKILL_AREA_TYPE.SA_TARGETGROUND || kController.GetSkillAreaType() == SKILL_AREA_TYPE.SA_TARGETGRADUAL)
            {
                kTarget = null;
            }
        }

        // Own-ground skills aim at a node near the target within the hero's attack distance, or at
        // the nearest enterable point when no target is set, and then drop the target.
        if (kController != null && kController.GetSkillAreaType() == SKILL_AREA_TYPE.SA_OWNGROUND) {
            if (kTarget != null)
            {                
                kWorldPosition = TileLayerHelper.Instance.GetCloseNode(kHero, kTarget, (int)kHero.GetAttackDistance());
            } else {
                kWorldPosition = TileLayerHelper.Instance.GetNearEnterablePos(kWorldPosition);
            }
            kTarget = null;
        }
    }

    /// <summary>
    /// Orders the hero to attack a target after the debug detection gates and the hero's attack
    /// check. A refused attack without a skill only shows the target mark. PvP sends a request, and
    /// other modes act locally.
    /// </summary>
    private void DoHeroControl_Attack(HeroUnit kHero, Vector3 kEffectPos, Vector3 kPosition, EntitySystem.Entity kTarget, SkillController kController)
    {
        EntitySystem.HitableBehavior hBehav = kTarget.GetBehavior<EntitySystem.HitableBehavior>();

        // 테스트 모드에서 유닛 인식 체크 사용하면 영웅 조종 불가능하게 함
        if (IsTutorialMode == false && NetBattleData.Instance.GetMyTeamType() == TeamType.Attacker && BattleDebugger.Instance.UseDebug == true && BattleDebugger.Instance.IsUsableDetectAttacker == false)
        {
            return;
        }

        if (IsTutorialMode == false && NetBattleData.Instance.GetMyTeamType() == TeamType.Defender && BattleDebugger.Instance.UseDebug == true && BattleDebugger.Instance.IsUsableDetectDefender == false)
        {
            return;
        }

        if (kHero.IsEnableToCommandAttack(hBehav, (kController != null) ? kController.SkillIndex : 0) == false)
        {
            if (kController == null)
            {
                NewBattleUI_Base.Instance.ShowMarkTargetPos(kHero, kTarget, kPosition);
            }
            return;
        }

        int iSkillIndex = 0;
        if (kController != null)
        {
            iSkillIndex = kController.SkillIndex;
        }

        bool bReserveSkill = false;
        if (kController != null)
        {
            kController.CheckReserveSkill(kTarget, out bReserveSkill);
        }

        // The direction is flattened to the ground before it is normalized, so the sent vector is
        // horizontal with length 1.
        Vector3 _kDir = kEffectPos - kHero.GetPosition();
        _kDir.y = 0f;

        if (bReserveSkill == false)
        {
            NewBattleUI_Base.Instance.ShowMarkTargetPos(kHero, kTarget, kPosition);
        }
        else
        {
            NewBattleUI_Base.Instance.ShowSkillArea(kEffectPos, kController, kPosition, _kDir);
        }

        if (NetBattleData.Instance.IsNetPvPType())
        {
            NewBattleUI_InBattle.Instance.ReqAttackEnemy(kTarget, kPosition, NewBattleUI_InBattle.Instance.GetCurrentHeroSkillIndex(kController), _kDir.normalized);
        }
        else
        {
            NewBattleUI_InBattle.Instance.OnAttackEnemy(kHero, kTarget, kPosition, NewBattleUI_InBattle.Instance.GetCurrentHeroSkillIndex(kController), _kDir.normalized);
        }
    }

    /// <summary>
    /// Returns the hero's move-check result, with 0 meaning the move is abandoned. For a plain move
    /// with scale movement on, outside guild war, a point inside another unit's area is pushed one
    /// unit toward the hero per step; after eleven steps still inside, it gives up. A point on the
    /// hero's current goal node also returns 0.
    /// </summary>
    private byte CheckFindMovablePosition(HeroUnit kHero, bool bCheckMovableArea, Vector3 kFinalPosition, Vector3 kWorldPosition, EntitySystem.Entity kTarget, SkillController kController)
    {
        int iSkillIndex = 0;
        if (kController != null)
        {
            iSkillIndex = kController.SkillIndex;
        }

        if (kController == null)
        {
            // 스킬 미사용시 타켓의 적을 클릭했을때 안전지대로 안가도록 한다.
            if (UnitManager.Instance.UseHeroScaleMove == true)
            {
                if (NetBattleData.Instance != null && NetBattleData.Instance.IsNetGuildWarType())
                {

                }
                else
                {
                    int safety = 0;
                    Vector3 center = kWorldPosition;
                    while (TileLayerHelper.Instance.IsExitUnitArea(kWorldPosition, (int)kHero.Size, kHero.DBKey) == true)
                    {
                        Vector3 dir = kHero.GetPosition() - kWorldPosition;
                        dir.y = 0f;
                        dir.Normalize();

                        kWorldPosition += (dir * 1f);
                        safety++;
                        if (safety > 10)
                        {
                            return 0;
                        }
                    }
                }

                if (kController == null && TileLayerHelper.Instance.IsSameCurrentGoalNode(kHero.GetPosition(), kWorldPosition) == true)
                {
                    return 0;
                }
            }
        }

        // 테스트 모드 척후병 모드는 근접하지 않더라도 그냥 해당 위치로 보내줌.
        if (BattleDebugger.Instance.IsAttacker() == false)
        {
            kWorldPosition = TileLayerHelper.Instance.GetNearEnterablePos(kWorldPosition);
        }

        if (bCheckMovableArea == true && Pathfinder.Instance.IsWalkable(kWorldPosition) == false)
        {
            return 0;
        }

        if( BattleDebugger.Instance.IsHeroControllable( kHero ) == false )
        {
            // 테스트 모드 이동 중지시킴
            return 0;
        }

        byte iResult = kHero.IsEnableToCommandMoveTo(kWorldPosition, iSkillIndex);
        return iResult;
    }

    /// <summary>
    /// Sends or applies a move when the check result is above 1. A result of 1 with no skill only
    /// shows the move mark, and 0 does nothing.
    /// </summary>
    private void DoHeroControl_Move( HeroUnit kHero, bool bCheckMovableArea, Vector3 kEffectPos, Vector3 kPosition, EntitySystem.Entity kTarget, SkillController kController)
    {
        int iSkillIndex = 0;
        if (kController != null)
        {
            iSkillIndex = kController.SkillIndex;
        }

        byte iResult = CheckFindMovablePosition(kHero, bCheckMovableArea, kEffectPos, kPosition, kTarget, kController);

        if (iResult <= 1)
        {
            if (kController == null && iResult == 1)
            {
                NewBattleUI_Base.Instance.ShowMarkTargetPos(kHero, null, kEffectPos);
            }

            return;
        }

        bool bReserveSkill = false;
        if (kController != null)
        {
            kController.CheckReserveSkill(kTarget, out bReserveSkill);
        }

        Vector3 _kDir = kEffectPos - kHero.GetPosition();
        // The vertical component is fixed at 0.7 before normalizing, so the sent direction keeps
        // an upward tilt, unlike the flattened direction in the attack path.
        _kDir.y = 0.7f;

        if (bReserveSkill == false)
        {
            NewBattleUI_Base.Instance.ShowMarkTargetPos(kHero, null, kEffectPos);
        }
        else
        {
            NewBattleUI_Base.Instance.ShowSkillArea(kEffectPos, kController, kPosition, _kDir);
        }

        if (NetBattleData.Instance.IsNetPvPType())
        {
            // In PvP, sending a move also removes the security-area marker from the screen.
            NewBattleUI_InBattle.Instance.ReqMovePoint(kPosition, kEffectPos, NewBattleUI_InBattle.Instance.GetCurrentHeroSkillIndex(kController), _kDir.normalized);
            NewBattleUI_Base.Instance.ReleaseSecurityAreaPos();
        }
        else
        {
            NewBattleUI_InBattle.Instance.OnMovePoint(kHero, kEffectPos, kPosition, NewBattleUI_InBattle.Instance.GetCurrentHeroSkillIndex(kController), _kDir.normalized);
        }
    }

    /*
     *   v2 컨트롤 퍼블릭 부분
     */
    public bool CheckHeroControl_V2( Vector3 kTouchPosition, Vector3 kWorldPosition, bool bCheckControl = true)
    {
        if (IsEnableToHeroControl(kTouchPosition, kWorldPosition, bCheckControl) == false)
        {
            return false;
        }

        HeroUnit kHero = NewBattleUI_InBattle.Instance.SelectedHero;
        HeroController kController = NewBattleUI_InBattle.Instance.GetHeroController(kHero);

        SkillController kSkillController = kController.SelectedSkill;

        // A selected skill that belongs to a different hero is ignored, so the hero acts without a
        // skill.
        if (kSkillController != null && kSkillController.GetOwnerHero() != kHero)
        {
            kSkillController = null;
        }

        bool bCheckEnemy = true;
        if (kSkillController != null && kSkillController.IsTargetToEnemy() == false)
            bCheckEnemy = false;

        // 대상 적을 찾는다.
        EntitySystem.Entity kTarget = EntityMaster.Instance.FindUnitByGamePos(kHero, kTouchPosition, kWorldPosition, bCheckEnemy, (BattleDebugger.Instance.IsAttacker()) ? true : false, false );
        if (BattleDebugger.Instance.IsEnemySingleTestMode(kTarget) == false)
        {
            kTarget = null;
        }

        //스킬을 사용할 수 없다면 리턴
        if (CheckValidOneTarget(kSkillController, ref kWorldPosition, ref kTarget) == false)
        {
            return false;
        }

        Vector3 kEffectPos = kWorldPosition;
        bool bCheckMovableArea = true;

        CheckValidSkillTarget(kHero, kSkillController, ref bCheckMovableArea, ref kWorldPosition, ref kTarget);

        if (kTarget != null)
        {
            DoHeroControl_Attack(kHero, kEffectPos, kWorldPosition, kTarget, kSkillController);
        }
        else
        {
            DoHeroControl_Move(kHero, bCheckMovableArea, kEffectPos, kWorldPosition, kTarget, kSkillController);
        }

        return true;
    }


    /*
    *   영웅 컨트롤 배치
    */
    public void CheckHeroControl(Vector3 pos, Vector3 kPosition, bool bCheckControl = true)
    {
        if (IsValidControlPosition(pos, kPosition) == false)
        {
            return;
        }

        if (GameData.Instance.UseHeroCtrlTypeV2)
        {
            CheckHeroControl_V2( pos, kPosition, bCheckControl);
            return;
        }

        if (null != UICamera.hoveredObject)
        {
            return;
        }

        if( TouchDispatcher.MaxTouchCount != 1 )
        {
            return;
        }

        if (GlobalData.Instance.IsTutorialPlaying == true && MainTutorial.Instance.IsEnableToHeroControl == false)
        {
            return;
        }


        if (NewBattleUI_InBattle.Instance.SelectedHero != null && NewBattleUI_InBattle.Instance.SelectedHero.IsAlive() == true && 
            NewBattleUI_InBattle.Instance.SelectedHero.BuffList.IsAttackable() == true)
        {
            HeroUnit kHero = NewBattleUI_InBattle.Instance.SelectedHero;
            HeroController kController = NewBattleUI_InBattle.Instance.GetHeroController(kHero);

            if (kHero._componentActived == false)
            {
                return;
            }

            SkillController kSkillController = kController.SelectedSkill;
            if( kSkillController != null && kSkillController.GetOwnerHero() != kHero )
            {
                kSkillController = null;
            }

            EntitySystem.Entity kTarget = null;

            bool bCheckEnemy = true;
            if ( kSkillController != null && kSkillController.IsTargetToEnemy() == false)
                            bCheckEnemy = false;

            kTarget = EntityMaster.Instance.FindUnitByGamePos(NewBattleUI_InBattle.Instance.SelectedHero, pos, kPosition, bCheckEnemy, (BattleDebugger.Instance.IsAttacker()) ? true : false, false );
            if (kTarget != null)
            {
                if (BattleDebugger.Instance.IsEnemySingleTestMode(kTarget) == false)
                {
                    kTarget = null;
                }
            }
            

            if (kSkillController != null)
            {
                // 튜토 스킬 범위 실패 요인 수정
                if (kSkillController.IsOneTargetSkill == true)
                {
                    NewBattleUI_Base.Instance.ShowSkillArea(kPosition, kSkillController);
                }

                bool bValid = kSkillController.CheckFindOneTargetEnemy(kPosition, ref kTarget);
                if (bValid == true && kTarget != null)
                {
                    kPosition = kTarget.GetPosition();
                }

                if (kSkillController.IsOneTargetSkill == true && kTarget == null)
                {
                    NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350002542, eRegionCode.NONE), Color.white);
                    return;
                }            
            }

            Vector3 _kPos = kPosition;
            bool bCheckMovableArea = true;
            if (kSkillController != null && kTarget != null)
            {
                Vector3 kTargetPos = Vector3.zero;
                bool bAttackablePos = kHero.GetAttackablePosition(kPosition, kSkillController.Skill_Range.HitArea, ref kTargetPos);
                // The skill area type is compared here as a string, so the table value must match
                // the enum member's name exactly.
                if (kSkillController.Skill_Range.SkillAreaType.CompareTo("SA_ONETARGET") == 0 || kSkillController.Skill_Range.SkillAreaType.CompareTo("SA_OWNGROUND") == 0)
                    bAttackablePos = false;

                if (bAttackablePos == true)
                {
                    kPosition = kTargetPos;
                    bCheckMovableArea = false;
                    if (kTarget.Size >= kSkillController.Skill_Range.Distance)
                    {
                        if (kHero.IsAttackableDistance(kTarget, kSkillController.Skill_Range.HitArea) == false)
                        {
                            kPosition = kTargetPos;

                            //적은 있지만 스킬의 영향 범위가 나를 건드리지 못할 경우 공격하지 못하도록 target에 null을 넣어준다.
                            kTarget = null;
                        }
                    }
                    else
                    {   // Burst
                        kTarget = null;
                    }
                }
            }

            if (kSkillController != null && kSkillController.Skill_Range.SkillAreaType.CompareTo(SKILL_AREA_TYPE.SA_TARGETGROUND.ToString()) == 0)
            {
                kTarget = null;
            }
            if (kSkillController != null && kSkillController.Skill_Range.SkillAreaType.CompareTo(SKILL_AREA_TYPE.SA_OWNGROUND.ToString()) == 0)
            {
                if (kTarget != null)
                {
                    kPosition = TileLayerHelper.Instance.GetCloseNode(kHero, kTarget, (int)kHero.GetAttackDistance());
                }
                else
                {
                    kPosition = TileLayerHelper.Instance.GetNearEnterablePos(kPosition);
                }
                kTarget = null;
            }

            // 공격 대상을 찾은 경우 그 대상이 일반 타겟인지 아니면 스킬대상인지 여부를 체크하여( 즉 attackDistance 조사 )...
            if ( kTarget != null )
            {
                // 테스트 모드에서 유닛 인식 체크 사용하면 영웅 조종 불가능하게 함
                if (IsTutorialMode == false && NetBattleData.Instance.GetMyTeamType() == TeamType.Attacker && BattleDebugger.Instance.UseDebug == true && BattleDebugger.Instance.IsUsableDetectAttacker == false)
                {
                    return;
                }

                if (IsTutorialMode == false && NetBattleData.Instance.GetMyTeamType() == TeamType.Defender && BattleDebugger.Instance.UseDebug == true && BattleDebugger.Instance.IsUsableDetectDefender == false)
                {
                    return;
                }

                EntitySystem.HitableBehavior hBehav = kTarget.GetBehavior<EntitySystem.HitableBehavior>();
                if (NewBattleUI_InBattle.Instance.SelectedHero.IsEnableToCommandAttack(hBehav, (kSkillController != null) ? kSkillController.SkillIndex : 0) == false)
                {
                    if (kSkillController == null)
                    {
                        NewBattleUI_Base.Instance.ShowMarkTargetPos(NewBattleUI_InBattle.Instance.SelectedHero,
                                                                    kTarget,
                                                                    kPosition);
                    }

                    return;
                }

                bool bReserveSkill = false;
                if (kSkillController != null)
                {
                    kSkillController.CheckReserveSkill(kTarget, out bReserveSkill);
                }

                Vector3 _kDir = (_kPos - kHero.GetPosition()).normalized;      // 정규화 시킴
                _kDir.y = 0f;

                if (bReserveSkill == false)
                {
                    NewBattleUI_Base.Instance.ShowMarkTargetPos(NewBattleUI_InBattle.Instance.SelectedHero,
                                                                kTarget,
                                                                kPosition);
                }
                else
                {
                    NewBattleUI_Base.Instance.ShowSkillArea(_kPos, kSkillController, kPosition, Vector3.zero);
                }

                if (NetBattleData.Instance.IsNetPvPType())
                {
                    NewBattleUI_InBattle.Instance.ReqAttackEnemy(kTarget, kPosition, NewBattleUI_InBattle.Instance.GetCurrentHeroSkillIndex(kSkillController), _kDir);
                }
                else
                {
                    NewBattleUI_InBattle.Instance.OnAttackEnemy(NewBattleUI_InBattle.Instance.SelectedHero,
                                                                    kTarget,
                                                                    kPosition,
                                                                    NewBattleUI_InBattle.Instance.GetCurrentHeroSkillIndex(kSkillController),
                                                                    _kDir );
                }
            }
            else
            {
                // The push-out loop runs only when no skill is selected in the in-battle UI and
                // scale movement is on. It gives up after eleven one-unit steps toward the hero.
                if (NewBattleUI_InBattle.Instance.SelectedSkill == null && UnitManager.Instance.UseHeroScaleMove == true)
                {
                    // 스킬 미사용시 타켓의 적을 클릭했을때 안전지대로 안가도록 한다.
                    int safety = 0;
                    Vector3 center = kPosition;
                    while (TileLayerHelper.Instance.IsExitUnitArea(kPosition, (int)NewBattleUI_InBattle.Instance.SelectedHero.Size, 
                        NewBattleUI_InBattle.Instance.SelectedHero.DBKey) == true)
                    {
                        Vector3 dir = NewBattleUI_InBattle.Instance.SelectedHero.transform.position - kPosition;
                        dir.y = 0f;
                        dir.Normalize();

                        kPosition += (dir * 1f);
                        safety++;
                        if (safety > 10)
                        {
                            return;
                        }
                    }

                    if (kSkillController == null && TileLayerHelper.Instance.IsSameCurrentGoalNode(NewBattleUI_InBattle.Instance.SelectedHero.transform.position, kPosition) == true)
                    {
                        return;
                    }
                }

                // 테스트 모드 척후병 모드는 근접하지 않더라도 그냥 해당 위치로 보내줌.
                if (BattleDebugger.Instance.IsAttacker() == false)
                {
                    kPosition = TileLayerHelper.Instance.GetNearEnterablePos(kPosition);
                }

                if (bCheckMovableArea == true && Pathfinder.Instance.IsWalkable(kPosition) == false)
                {
                    return;
                }

                if (NewBattleUI_InBattle.Instance.SelectedHero.Team == TeamType.Attacker && BattleDebugger.Instance.UseDebug == true && BattleDebugger.Instance.IsUsableDetectAttacker == false)
                {    // 테스트 모드에서 유닛 인식 체크 사용하면 영웅 조종 불가능하게 함
                    return;
                }

                if (NewBattleUI_InBattle.Instance.SelectedHero.Team == TeamType.Defender && BattleDebugger.Instance.UseDebug == true && BattleDebugger.Instance.IsUsableDetectDefender == false)
                {    // 테스트 모드에서 유닛 인식 체크 사용하면 영웅 조종 불가능하게 함
                    return;
                }

                // The move result follows the same rule as the split version: 0 aborts, 1 shows
                // the move mark only, and higher values send the move.
                byte iResult = NewBattleUI_InBattle.Instance.SelectedHero.IsEnableToCommandMoveTo(kPosition, (kSkillController != null) ? kSkillController.SkillIndex : 0);
                if (iResult <= 1)
                {
                    if (iResult == 1)
                    {
                        NewBattleUI_Base.Instance.ShowMarkTargetPos(NewBattleUI_InBattle.Instance.SelectedHero, null, _kPos);
                    }

                    return;
                }        

                bool bReserveSkill = false;
                if (kSkillController != null)
                {
                    kSkillController.CheckReserveSkill(kTarget, out bReserveSkill);
                 }

                Vector3 _kDir = (_kPos - kHero.GetPosition()).normalized;      // 정규화 시킴
                _kDir.y = 0f;

                if (bReserveSkill == false)
                {
                    NewBattleUI_Base.Instance.ShowMarkTargetPos(NewBattleUI_InBattle.Instance.SelectedHero, null, _kPos);
                }
                else
                {
                    NewBattleUI_Base.Instance.ShowSkillArea(_kPos, kSkillController, kPosition, Vector3.zero);
                }

                if (NetBattleData.Instance.IsNetPvPType())
                {
                    NewBattleUI_InBattle.Instance.ReqMovePoint(kPosition, _kPos, NewBattleUI_InBattle.Instance.GetCurrentHeroSkillIndex(kSkillController), _kDir);
                    NewBattleUI_Base.Instance.ReleaseSecurityAreaPos();
                }
                else
                {
                    NewBattleUI_InBattle.Instance.OnMovePoint(NewBattleUI_InBattle.Instance.SelectedHero, 
                                                                    _kPos,
                                                                    kPosition,
                                                                    NewBattleUI_InBattle.Instance.GetCurrentHeroSkillIndex(kSkillController),
                                                                    _kDir );
                }
            }
        }
    }

    /// <summary>
    /// Maps a skill's target kind to a list of entities. ATT_SELF returns the shared kBetterList
    /// holding only the owner, and any kind not listed returns all troops.
    /// </summary>
    public BetterList<EntitySystem.Entity> GetSkillTargetType(EntitySystem.Entity kOwner, ATTACK_TARGET eTarget)
    {
        if (eTarget == ATTACK_TARGET.ATT_SELF) {
            kBetterList.Clear();
            kBetterList.Add(kOwner);
            return kBetterList;
        }

        BetterList<EntitySystem.Entity> kResult = null;

        if (eTarget == ATTACK_TARGET.ATT_ENEMY)
        {
            kResult = EntityMaster.Instance.GetEnemyTroops(kOwner, false, kOwner.Team);
        }
        else if (eTarget == ATTACK_TARGET.ATT_ENEMY_HERO)
        {
            kResult = EntityMaster.Instance.GetEnemyHeros(kOwner, false, kOwner.Team);
        }
        else if (eTarget == ATTACK_TARGET.ATT_ENEMY_UNIT)
        {
            kResult = EntityMaster.Instance.GetEnemyTroops(kOwner, false, kOwner.Team);
        }
        else if (eTarget == ATTACK_TARGET.ATT_ENEMY_SOLDIER)
        {
            kResult = EntityMaster.Instance.GetEnemySoldiers(kOwner, false, kOwner.Team);
        }
        else if (eTarget == ATTACK_TARGET.ATT_ENEMY_BUILDING)
        {
            kResult = EntityMaster.Instance.GetEnemyBuildings(kOwner, false, kOwner.Team);
        }
        else if (eTarget == ATTACK_TARGET.ATT_ENEMY_DEFENCE_BUILDING)
        {
            kResult = EntityMaster.Instance.GetEnemyDefenceBuildings(kOwner, false, kOwner.Team);
        }
        else if (eTarget == ATTACK_TARGET.ATT_OUR_ALL || eTarget == ATTACK_TARGET.ATT_OUR_UNIT)
        {
            // ATT_OUR_ALL and ATT_OUR_UNIT give the same result.
            kResult = EntityMaster.Instance.GetOurUnits(kOwner, true, kOwner.Team, true, true);
        }
        else if (eTarget == ATTACK_TARGET.ATT_OUR_BUILDING)
        {
            kResult = EntityMaster.Instance.GetOurBuildings(kOwner, true, kOwner.Team, true, true);
        }
        else if (eTarget == ATTACK_TARGET.ATT_OUR_BUILDING_EXCEPT_GIMMICK)
        {
            kResult = EntityMaster.Instance.GetOurBuildingsExceptGimmick(kOwner, true, kOwner.Team, true, true);
        }
        else if (eTarget == ATTACK_TARGET.ATT_ALL)
        {
            kResult = EntityMaster.Instance.GetAllTroops(kOwner, true);
        }
        else if (eTarget == ATTACK_TARGET.ATT_OUR_SOLDIER)
        {
            kResult = EntityMaster.Instance.GetOurUnits(kOwner, true, kOwner.Team, true, false);
        }
        else if (eTarget == ATTACK_TARGET.ATT_OUR_HERO)
        {
            kResult = EntityMaster.Instance.GetOurUnits(kOwner, true, kOwner.Team, false, true);
        }
        else if (eTarget == ATTACK_TARGET.ATT_OUR_HERO)
        {
            kResult = EntityMaster.Instance.GetOurUnits(kOwner, true, kOwner.Team, false, true);
        }        
        else if (eTarget == ATTACK_TARGET.ATT_OUR_DEFENCE_BUILDING)
        {
            kResult = EntityMaster.Instance.GetOurBuildings(kOwner, true, kOwner.Team, false, true);
        }
        else
        {
            // invalid taget return all character
            kResult = EntityMaster.Instance.GetAllTroops(kOwner, true);
        }

        return kResult;
    }

    /// <summary>
    /// Takes the attacker's deployed soldiers out of the player's stock, only for networked PvE,
    /// PvP and guild-war battles outside tutorials and replay. Each soldier entity decrements its
    /// own type once, so two archers and two warriors mean two decrements of each.
    /// </summary>
    private void DoDecreaseSoldiers()
    {
        //1. 공격자가 아니면 하면 아니된다
        if (NetBattleData.Instance.IsAttacker == false)
        {
            return;
        }

        //2. 튜토리얼, 리플레이는 소모없다
        if (NetBattleData.Instance.IsTutorial() == true ||
            NetBattleData.Instance.IsReplayMode == true)
        {
            return;
        }

        //3. 네트워크 PvE/PvP/길드전만 소모
        if (NetBattleData.Instance.IsNetPvEType() ||
            NetBattleData.Instance.IsNetPvPType() ||
            NetBattleData.Instance.IsNetGuildWarType())
        {

        }
        else
        {
            return;
        }

        // 캠페인 스테이지 설계용으로 병사 차감 못하도록 함
        if (GlobalData.Instance.IsTutorialPlaying == true)
        {
            return;
        }

        //병사의 종류마다 수. 즉 궁수 두명 전사 두명 이런식으로 파악
        BetterList<EntitySystem.Entity> mMySoldiersList = EntityMaster.Instance.GetTeamSoldiers(TeamType.Attacker);
        for (int i = 0; i < mMySoldiersList.Count; ++i)
        {
            UserDataManager.Instance.DecreaseSoldierCount(mMySoldiersList[i].TableIndex);
        }
    }

    /// <summary>
    /// Formats whole seconds as two units with the suffixes loaded in Awake. 90061 gives 1 day and
    /// 1 hour, 3725 gives 1 hour and 2 minutes, and 125 gives 2 minutes and 5 seconds. Fractions
    /// are dropped by the int cast, and PadLeft with width 1 never adds a space.
    /// </summary>
    public string SecondToViewTime(float Second)
    {
        string iReturnTextValue = string.Empty;
        int iOriginTextValue = (int)Second;

        //1일 이상
        if (iOriginTextValue / 86400 >= 1)
        {
            iReturnTextValue = (iOriginTextValue / 86400).ToString().PadLeft(1, ' ') + szDayString
                               + ((iOriginTextValue % 86400) / 3600).ToString().PadLeft(1, ' ') + szHourString;
            return iReturnTextValue;
        }

        //1시간 이상
        if (iOriginTextValue / 3600 >= 1)
        {
            iReturnTextValue = (iOriginTextValue / 3600).ToString().PadLeft(1, ' ') + szHourString
                               + ((iOriginTextValue % 3600) / 60).ToString().PadLeft(1, ' ') + szMinuteString;
            return iReturnTextValue;
        }

        //1시간 미만
        iReturnTextValue = ((iOriginTextValue % 3600) / 60).ToString().PadLeft(1, ' ') + szMinuteString
                           + ((iOriginTextValue % 3600) % 60).ToString().PadLeft(1, ' ') + szSecondString;

        return iReturnTextValue;
    }
}
