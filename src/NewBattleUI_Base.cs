using UnityEngine;
using System;
using System.Collections.Generic;
using EntitySystem;

/// <summary>
/// The battle scene's base HUD: alert line, processing mark, loading screen, timer, exit / stop /
/// speed buttons, user panels, the marks for commands (target, ground point, skill area, defence
/// zone, a target tower's range), the server-call windows, and leaving the battle (to town, to the
/// shop, out of a replay). NewBattleMaster wakes it first of the battle UI parts.
/// </summary>
public class NewBattleUI_Base : MonoBehaviour
{
    public static NewBattleUI_Base Instance;

    public BattleLoadingViewController BattleLoadingUI;
    public GameObject Obj_Processing;

    public GameObject Obj_Alert;
    public UILabel Label_Alert;
    public float AlertShowTime = 3.0f;

    public NewBattleProgressTimer Slider_Timer;
    public UIImageButton Btn_Exit;
    public UIImageButton Btn_Stop;
    public UIImageButton Btn_Speed;
    public UILabel Label_Speed;
    public UIImageButton Btn_FindAnother;
    public UIImageButton Btn_TutorialSkip;

    public GameObject Obj_RealtimePvP;
    public GameObject Obj_CurrentGold;
    public GameObject Obj_TargetAttack;
    public GameObject Obj_StopMenu;
    public GameObject Obj_Tutorial_Skip;
    public GameObject Panel_Notice;
    public UILabel Label_RealtimeDisplay;
    public UILabel Label_Ping;

    public UserInfoView MyUserInfo;
    public UserInfoView EnemyUserInfo;
    public SkillUseView View_SkillUse;
    public HeroTeamBuffView View_TeamBuff;
    public Transform Etcs;                              // parent of pooled battle objects

    public GameObject Inst_MarkTargetArea;              // range ring of a targeted tower
    public GameObject Inst_MarkTargetAreaMin;           // its minimum range (mortar)
    public GameObject Inst_SecurityArea;                // a defence building's defence zone
    public GameObject Prefab_MarkGround;                // where a move order goes
    public float MarkShowTime = 1.0f;

    public UserCallWindowView _UserCallWindowView;
    public GameObject Obj_BackgroundTimeWindow;
    public GameObject Obj_FacebookNotice;
    public UILabel Label_FacebookNotice;

    // Speeds the speed button steps through in PvE and in replays.
    public float[] PvESpeeds = new float[] { 1.0f, 2.0f };
    public float[] ReplaySpeeds = new float[] { 1.0f, 2.0f, 4.0f };
    const string PvESpeedKey = "PvEBattleSpeed";

    public float UserInputWaitLimitSecond = 300.0f;     // idle seconds in the arrangement before the call window

    [NonSerialized] public float _startTime;            // last time the player touched the battle
    [NonSerialized] public bool IsQuitFromBattle = false;
    [NonSerialized] public Entity mTargetEntity;

    float mAlertHideTime = -1.0f;
    bool mAlertForced = false;
    Vector3 mRingBaseScale = Vector3.one;
    float[] mSpeeds;
    int mSpeedIndex = 0;
    float mPingSentTime = -1.0f;

    class TimedMark
    {
        public GameObject Obj;
        public float HideAt;
    }
    List<TimedMark> mMarks = new List<TimedMark>();

    public void Awake2()
    {
        Instance = this;
        IsQuitFromBattle = false;
        mTargetEntity = null;
        _startTime = Time.realtimeSinceStartup;

        if (Inst_MarkTargetArea != null)
            mRingBaseScale = Inst_MarkTargetArea.transform.localScale;

        SetActive(Obj_Processing, false);
        SetActive(Obj_Alert, false);
        SetActive(Obj_StopMenu, false);
        SetActive(Obj_BackgroundTimeWindow, false);
        SetActive(Obj_FacebookNotice, false);
        SetActive(Inst_MarkTargetArea, false);
        SetActive(Inst_MarkTargetAreaMin, false);
        SetActive(Inst_SecurityArea, false);
        if (View_TeamBuff != null)
            View_TeamBuff.gameObject.SetActive(false);
    }

    public void Start2()
    {
        if (Btn_Speed != null)
            Btn_Speed.gameObject.SetActive(false);
        if (Obj_RealtimePvP != null && NetBattleData.Instance.IsNetPvPType() == false)
            Obj_RealtimePvP.SetActive(false);
        if (Label_Ping != null)
            Label_Ping.text = string.Empty;
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    void Update()
    {
        if (mAlertHideTime > 0.0f && Time.realtimeSinceStartup >= mAlertHideTime)
        {
            mAlertHideTime = -1.0f;
            mAlertForced = false;
            SetActive(Obj_Alert, false);
        }

        for (int i = mMarks.Count - 1; i >= 0; --i)
        {
            if (mMarks[i].Obj == null || Time.realtimeSinceStartup >= mMarks[i].HideAt)
            {
                if (mMarks[i].Obj != null)
                    mMarks[i].Obj.Recycle();
                mMarks.RemoveAt(i);
            }
        }

        CheckUserInputTime();
    }

    static void SetActive(GameObject kObj, bool bActive)
    {
        if (kObj != null)
            kObj.SetActive(bActive);
    }

    #region Messages and loading

    /// <summary>
    /// An empty message clears the line. iKeepType 0 keeps the message until it is replaced (the
    /// reinforcement countdown), any other value lets it go after AlertShowTime. A message sent
    /// with bForce is not overwritten by an unforced one while it is up.
    /// </summary>
    public void ShowAlertMessage(string szMessage, Color kColor, int iKeepType = -1, bool bForce = false)
    {
        if (string.IsNullOrEmpty(szMessage))
        {
            if (bForce || mAlertForced == false)
            {
                mAlertHideTime = -1.0f;
                mAlertForced = false;
                SetActive(Obj_Alert, false);
            }
            return;
        }

        if (bForce == false && mAlertForced && mAlertHideTime > Time.realtimeSinceStartup)
            return;

        if (Label_Alert != null)
        {
            Label_Alert.text = szMessage;
            Label_Alert.color = kColor;
        }
        SetActive(Obj_Alert, true);
        mAlertForced = bForce;
        mAlertHideTime = (iKeepType == 0) ? -1.0f : Time.realtimeSinceStartup + AlertShowTime;
    }

    public void ShowProcessing(bool bShow)
    {
        SetActive(Obj_Processing, bShow);
    }

    public void ShowBattleLoadingUI(bool bShow)
    {
        if (BattleLoadingUI != null)
            BattleLoadingUI.Show(bShow);
    }

    public bool IsBattleLoadingView()
    {
        return BattleLoadingUI != null && BattleLoadingUI.IsShow();
    }

    public void HideNotice()
    {
        SetActive(Panel_Notice, false);
    }

    public string NumberFormatConverter(int number)
    {
        return TableManager.NumberFormatConverter(number);
    }

    public string NumberFormatConverter(long number)
    {
        if (number > 0)
            return string.Format("{0:#,###}", number);
        if (number == 0)
            return "0";
        return "-" + string.Format("{0:#,###}", -number);
    }

    /// <summary>
    /// Round trip of the live PvP turn data: marked when a control is sent (true) and shown when
    /// the next turn data arrives (false).
    /// </summary>
    public void MyPingUpdate(bool bSent)
    {
        if (bSent)
        {
            mPingSentTime = Time.realtimeSinceStartup;
            return;
        }
        if (mPingSentTime < 0.0f)
            return;

        int iPing = (int)((Time.realtimeSinceStartup - mPingSentTime) * 1000.0f);
        mPingSentTime = -1.0f;
        if (Label_Ping != null)
            Label_Ping.text = iPing.ToString() + "ms";
    }

    /// <summary>
    /// At the start of the battle the commanded heroes' team effect, if their line-up has one, is
    /// shown with the first buff's name.
    /// </summary>
    public void CheckShowTeamEffect()
    {
        BetterList<Entity> kHeroes = EntityMaster.Instance.GetTeamHeros(NetBattleData.Instance.GetMyTeamType());
        int[] aIndex = new int[3];
        for (int i = 0; i < kHeroes.size && i < aIndex.Length; i++)
            aIndex[i] = kHeroes[i].TableIndex;

        List<int> kBuffList = new List<int>();
        TeamManager.GetTeamEffectBuffList(aIndex[0], aIndex[1], aIndex[2], ref kBuffList);
        if (kBuffList.Count == 0)
            return;

        if (View_TeamBuff != null)
        {
            View_TeamBuff.gameObject.SetActive(true);
            View_TeamBuff.SettingView(kBuffList);
        }
        ShowAlertMessage(TableManager.GetETCString(350002513).Replace("%1", TableManager.GetBuffName(kBuffList[0])), Color.white);
    }

    #endregion

    #region Marks

    /// <summary>
    /// Marks a command: the target gets its HP bar and the target indicator, a ground order gets a
    /// short mark at the point, and a targeted defence tower shows its range rings.
    /// </summary>
    public void ShowMarkTargetPos(Entity kOwner, Entity kTarget, Vector3 kPos)
    {
        if (mTargetEntity != null && mTargetEntity != kTarget)
            mTargetEntity.OffHPBar();
        mTargetEntity = kTarget;

        if (kTarget != null)
        {
            kTarget.OnHPBar();
            ObjectManager.Instance.SetTargetIndicator(kTarget);
        }
        else
        {
            ObjectManager.Instance.SetTargetIndicator(null);
            ShowTimedMark(Prefab_MarkGround, kPos, Vector3.zero, Vector3.zero);
        }

        ShowRangeRings(kTarget as DefenceBuilding);
    }

    void ShowRangeRings(DefenceBuilding kBuilding)
    {
        SetActive(Inst_MarkTargetArea, false);
        SetActive(Inst_MarkTargetAreaMin, false);
        if (kBuilding == null || Inst_MarkTargetArea == null)
            return;

        Vector3 kCenter = new Vector3(kBuilding.GetPosition().x, 0.2f, kBuilding.GetPosition().z);
        if (kBuilding.GetAttackDistance() > 0.0f)
            ShowRing(Inst_MarkTargetArea, kCenter, kBuilding.Size + kBuilding.GetAttackDistance());
        if (kBuilding.Type == WD_Define.BUILDING_TYPE.BT_MOTARTOWER && Inst_MarkTargetAreaMin != null)
            ShowRing(Inst_MarkTargetAreaMin, kCenter, kBuilding.Size + kBuilding.fMotarTowerMinDistance);
    }

    void ShowRing(GameObject kRing, Vector3 kCenter, float fRadius)
    {
        Vector3 kScale = mRingBaseScale * fRadius * 2.0f;
        kScale.y = mRingBaseScale.y;
        kRing.transform.position = kCenter;
        kRing.transform.localScale = kScale;
        kRing.SetActive(true);
    }

    /// <summary>
    /// Shows the area a skill will hit, with the mark of the hero's panel, turned to kDir when
    /// one is given.
    /// </summary>
    public void ShowSkillArea(Vector3 kPos, SkillController kController, Vector3 kTargetPos = default(Vector3), Vector3 kDir = default(Vector3))
    {
        if (kController == null || kController.OwnerController == null)
            return;

        float fArea = kController.Skill_Range.HitArea;
        Vector3 kScale = fArea > 0.0f ? new Vector3(fArea * 2.0f, 1.0f, fArea * 2.0f) : Vector3.zero;
        ShowTimedMark(kController.OwnerController.Prefab_MarkSkillArea, kPos, kScale, kDir);
    }

    void ShowTimedMark(GameObject kPrefab, Vector3 kPos, Vector3 kScale, Vector3 kDir)
    {
        if (kPrefab == null)
            return;

        GameObject kMark = kPrefab.Spawn();
        kMark.transform.position = new Vector3(kPos.x, 0.05f, kPos.z);
        if (kScale != Vector3.zero)
            kMark.transform.localScale = kScale;
        kDir.y = 0.0f;
        if (kDir != Vector3.zero)
            kMark.transform.rotation = Quaternion.LookRotation(kDir.normalized);
        kMark.SetActive(true);

        TimedMark kTimed = new TimedMark();
        kTimed.Obj = kMark;
        kTimed.HideAt = Time.realtimeSinceStartup + MarkShowTime;
        mMarks.Add(kTimed);
    }

    public void ShowSecurityAreaPos(Vector3 kPos)
    {
        if (Inst_SecurityArea == null)
            return;
        Inst_SecurityArea.transform.position = new Vector3(kPos.x, 0.2f, kPos.z);
        Inst_SecurityArea.SetActive(true);
    }

    public void ReleaseSecurityAreaPos()
    {
        SetActive(Inst_SecurityArea, false);
    }

    /// <summary>
    /// A dead entity stops being the marked target.
    /// </summary>
    public void RemoveSelectEntity(Entity kEntity)
    {
        if (kEntity == null || mTargetEntity != kEntity)
            return;
        mTargetEntity = null;
        SetActive(Inst_MarkTargetArea, false);
        SetActive(Inst_MarkTargetAreaMin, false);
        ObjectManager.Instance.SetTargetIndicator(null);
    }

    /// <summary>
    /// A removed building takes its selection and defence zone mark with it.
    /// </summary>
    public void ReleaseObstacle(Entity kEntity)
    {
        RemoveSelectEntity(kEntity);

        DefenceBuilding kBuilding = kEntity as DefenceBuilding;
        if (kBuilding != null && NewBattleUI_InBattle.Instance != null && NewBattleUI_InBattle.Instance.SelectedBuilding == kBuilding)
        {
            NewBattleUI_InBattle.Instance.SelectedBuilding = null;
            ReleaseSecurityAreaPos();
        }
    }

    #endregion

    #region Buttons

    public void OnClickBtnStop(GameObject kObject)
    {
        EntityMaster.Instance.SetPauseGame(true);
        SetActive(Obj_StopMenu, true);
    }

    public void OnClickBtnResume(GameObject kObject)
    {
        SetActive(Obj_StopMenu, false);
        EntityMaster.Instance.SetPauseGame(false);
    }

    public void OnClickBtnExit(GameObject kObject)
    {
        OnExit(true);
    }

    public void OnClickBtnSpeed(GameObject kObject)
    {
        if (mSpeeds == null || mSpeeds.Length == 0)
            return;
        mSpeedIndex = (mSpeedIndex + 1) % mSpeeds.Length;
        if (mSpeeds == PvESpeeds)
            PlayerPrefs.SetInt(PvESpeedKey, mSpeedIndex);
        ApplySpeed();
    }

    /// <summary>
    /// PvE keeps the player's last speed choice.
    /// </summary>
    public void SetPvESpeed()
    {
        mSpeeds = PvESpeeds;
        mSpeedIndex = Mathf.Clamp(PlayerPrefs.GetInt(PvESpeedKey, 0), 0, PvESpeeds.Length - 1);
        if (Btn_Speed != null)
            Btn_Speed.gameObject.SetActive(true);
        ApplySpeed();
    }

    public void SetReplaySpeed()
    {
        mSpeeds = ReplaySpeeds;
        mSpeedIndex = 0;
        if (Btn_Speed != null)
            Btn_Speed.gameObject.SetActive(true);
        ApplySpeed();
    }

    void ApplySpeed()
    {
        float fSpeed = mSpeeds[mSpeedIndex];
        EntityMaster.Instance.ChangeTimeScale(fSpeed);
        if (Label_Speed != null)
            Label_Speed.text = "x" + fSpeed.ToString("0");
    }

    #endregion

    #region Leaving

    /// <summary>
    /// bAsk first asks the player; otherwise the battle is left at once.
    /// </summary>
    public void OnExit(bool bAsk)
    {
        if (bAsk && CommonPopupView.Instance != null)
        {
            CommonPopupView.Instance.onOKMethod = OnConfirmExit;
            CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350002540), TableManager.GetETCString(350002541), true);
            return;
        }
        _OnExit(null);
    }

    void OnConfirmExit()
    {
        _OnExit(null);
    }

    /// <summary>
    /// Leaves the battle: a replay is left locally, a battle on the server is left through the
    /// server, the tutorial and tests go straight back.
    /// </summary>
    public void _OnExit(GameObject kObject)
    {
        if (IsQuitFromBattle)
            return;
        IsQuitFromBattle = true;

        SetActive(Obj_StopMenu, false);
        EntityMaster.Instance.SetPauseGame(false);
        EntityMaster.Instance.ChangeTimeScale(1.0f);

        if (NetBattleData.Instance.IsReplayMode)
            ReqLeaveFromReplay();
        else if (NetBattleData.Instance.IsTutorial() || NetBattleData.Instance.IsSingleTest())
            GotoTown();
        else
            ReqLeaveFromField(true);
    }

    public void DelayExit(float fDelay)
    {
        Invoke("DelayedExit", fDelay);
    }

    void DelayedExit()
    {
        _OnExit(null);
    }

    /// <summary>
    /// In a merged scene the terrain closes in place; otherwise the town is loaded once the
    /// building list has arrived.
    /// </summary>
    public void GotoTown()
    {
        if (GlobalData.Instance.IsUseMergeTownBattleScene)
        {
            TerrainManager.Instance.OnPlayTerrainClose(true);
            return;
        }

        if (RebuildUIViewController.Instance != null)
            RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
        GlobalData.Instance.IsTownScene = true;
        ReqBuildingList(UserDataManager.Instance.GetUserDBKey());
    }

    /// <summary>
    /// The shop opens on arrival in a merged scene; otherwise the player goes to town.
    /// </summary>
    public void GotoShop()
    {
        if (GlobalData.Instance.IsUseMergeTownBattleScene)
            TerrainManager.Instance.OnPlayTerrainCloseGoToShop();
        else
            GotoTown();
    }

    /// <summary>
    /// Tells the server the player leaves the battle field. Either answer releases the battle data;
    /// then the player goes to town, or with bFindAnother back into a new battle search.
    /// </summary>
    public void ReqLeaveFromField(bool bGoToTown, bool bFindAnother = false)
    {
        IsQuitFromBattle = true;

        AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ kProtocol = WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ.CreateInstance();
            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        AsyncSocketBase.Recv_Process recv = delegate(object protocol)
        {
            ReaL.Protocol kMessage = (ReaL.Protocol)protocol;
            if (kMessage.repository_id() == "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_ACK"
                || kMessage.repository_id() == "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK")
            {
                NetBattleData.Instance.Release();
                if (bFindAnother)
                {
                    NewBattleMaster.Instance.mFromFindAnother = true;
                    TerrainManager.Instance.OnPlayTerrainClose(false);
                }
                else if (bGoToTown)
                {
                    GotoTown();
                }
            }
        };

        AsyncSocketBase.Error_Process error = delegate(Exception exception)
        {
            IsQuitFromBattle = false;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv, error);
    }

    /// <summary>
    /// A replay runs only on this client, so leaving it only drops the replay and goes to town.
    /// </summary>
    public void ReqLeaveFromReplay()
    {
        IsQuitFromBattle = true;
        EntityMaster.Instance.ChangeTimeScale(1.0f);
        NetBattleData.Instance.Release();
        GotoTown();
    }

    /// <summary>
    /// The town is loaded when the whole building list has arrived; a list sent in parts is asked
    /// for again with the continue flag and appended.
    /// </summary>
    public void ReqBuildingList(long UserDBKey, bool ReRequest = false)
    {
        AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolTown.CGS_BUILDING_LIST_REQ kProtocol = WD_ProtocolTown.CGS_BUILDING_LIST_REQ.CreateInstance();
            kProtocol.m_byContinue = (byte)(ReRequest ? 1 : 0);
            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        AsyncSocketBase.Recv_Process recv = delegate(object protocol)
        {
            ReaL.Protocol kMessage = (ReaL.Protocol)protocol;
            if (kMessage.repository_id() == "WD_ProtocolTown.GSC_BUILDING_LIST_ACK")
            {
                WD_ProtocolTown.GSC_BUILDING_LIST_ACK kAck = kMessage as WD_ProtocolTown.GSC_BUILDING_LIST_ACK;
                if (ReRequest)
                    UserDataManager.Instance.MyBuildingList.elementVector.AddRange(kAck.m_UserBuildingList.elementVector);
                else
                    UserDataManager.Instance.MyBuildingList = kAck.m_UserBuildingList;

                if (kAck.m_byContinue == 1)
                {
                    ReqBuildingList(UserDBKey, true);
                    return;
                }

                NetBattleData.Instance.IsReEnterBattle = false;
                LevelLoadManager.SceneType = LoadingSceneType.Loading_GoToTown;
                LevelLoadManager.LoadLevel("Town");
            }
            else if (kMessage.repository_id() == "WD_ProtocolTown.GSC_BUILDING_LIST_NAK")
            {
                WD_ProtocolTown.GSC_BUILDING_LIST_NAK kNak = kMessage as WD_ProtocolTown.GSC_BUILDING_LIST_NAK;
                IsQuitFromBattle = false;
                ShowAlertMessage(TableManager.GetErrorMessage((int)kNak.m_wErrorCode, "WD_ProtocolTown", GlobalData.Instance.mRegionCode), Color.red);
            }
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv, null);
    }

    #endregion

    #region Server call windows

    /// <summary>
    /// Idle in the arrangement for UserInputWaitLimitSecond opens the call window, as the town
    /// does.
    /// </summary>
    void CheckUserInputTime()
    {
        if (GlobalData.Instance.IsTutorialPlaying || NewBattleMaster.Instance == null || NetBattleData.Instance.IsReplayMode
            || NewBattleMaster.Instance.GetBattleState() != NewBattleMaster.BattleState.Arrange)
            return;

        if (Time.realtimeSinceStartup - _startTime >= UserInputWaitLimitSecond)
        {
            _startTime = Time.realtimeSinceStartup;
            OpenCallUserWindow();
        }
    }

    public void OpenCallUserWindow()
    {
        OpenDisconnectWindow(kWindow => kWindow.SetWaitTimeout(), "IamHere");
    }

    public void OpenAbnormalWindow()
    {
        OpenDisconnectWindow(kWindow => kWindow.SetAbnormalDataOut(), "GoodBye");
    }

    /// <summary>
    /// Cuts the connection (once: not while a server warning is already up) and opens the user
    /// call window with the given content; the back button sends szBackMessage.
    /// </summary>
    void OpenDisconnectWindow(Action<UserCallWindowView> kSetContent, string szBackMessage)
    {
        if (_UserCallWindowView == null || ObjectManager.Instance.IsServerWarnning())
            return;

        ObjectManager.Instance.SetServerWarnning(true);
        AsyncSocket.Instance.disconnected = null;
        AsyncSocket.Instance.mUseInternetAccessable = false;
        AsyncSocket.Instance.Shutdown(true, AsyncNetwork.DisconnectReason.Client_Disconnect);

        SetActive(Obj_BackgroundTimeWindow, false);
        kSetContent(_UserCallWindowView);
        _UserCallWindowView.Open();
        PauseForWindow();
        BackButtonManager.Instance.AddBackMessage(gameObject, szBackMessage, null);
    }

    public void OpenUserKickWindow()
    {
        if (_UserCallWindowView == null)
            return;

        _UserCallWindowView.SetUserKick();
        _UserCallWindowView.Open();
        BackButtonManager.Instance.AddBackMessage(gameObject, "GoodBye", null);
    }

    public void OpenBackgroundTimeWindow()
    {
        if (Obj_BackgroundTimeWindow == null || ObjectManager.Instance.IsServerWarnning())
            return;

        ObjectManager.Instance.SetServerWarnning(true);
        AsyncSocket.Instance.mUseInternetAccessable = false;
        AsyncSocket.Instance.Shutdown(true, AsyncNetwork.DisconnectReason.Client_Disconnect);

        if (_UserCallWindowView != null)
            _UserCallWindowView.Close();
        Obj_BackgroundTimeWindow.SetActive(true);
        PauseForWindow();
    }

    void PauseForWindow()
    {
        if (GlobalData.Instance.IsTutorialPlaying)
            MainTutorial.Instance.PauseTutorial();
        TalkBoxManager.Instance.SetEnable(false);
        EntityMaster.Instance.SetPauseGame(true);
    }

    public void OpenFacebookNoticeWindow(string szMessage)
    {
        if (Obj_FacebookNotice == null)
        {
            ShowAlertMessage(szMessage, Color.white);
            return;
        }
        if (Label_FacebookNotice != null)
            Label_FacebookNotice.text = szMessage;
        Obj_FacebookNotice.SetActive(true);
    }

    public void CloseFacebookNoticeWindow()
    {
        SetActive(Obj_FacebookNotice, false);
    }

    public void GoodBye()
    {
        SolriTroUtils.QuitApp();
    }

    /// <summary>
    /// Back to the login: the connections are dropped and the login scene rebuilds them.
    /// </summary>
    public void IamHere()
    {
        if (ObjectManager.Instance != null)
            ObjectManager.Instance.SetServerWarnning(true);

        GlobalData.Instance.IsReceiveCommunityPacket = false;
        NetBattleData.Instance.Release();

        if (SceneChangeMaster.Instance != null)
            SceneChangeMaster.Instance.InitTownScene();
        if (TalkBoxManager.Instance != null)
            TalkBoxManager.Instance.SetEnable(false);

        AsyncSocket.Instance.ClearConnections();
        GuildSocket.Instance.ClearConnections();

        GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK);
        LevelLoadManager.LoadLevel("NewLogin");
    }

    #endregion
}
