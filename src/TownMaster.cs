/*
 * Sets up and runs the town scene. Awake loads the data tables and, unless IsGhost is set,
 * registers this object as the shared Instance, resets the message boxes and windows, and creates
 * the package popup from a resource prefab. Start then connects the quest callback, localized time
 * units, lobby, guild server, defence battle board, tutorial state and BGM. Shared state lives in
 * the GlobalData, GameData and UserDataManager singletons, and one-shot flags such as
 * CheckPopupLogic, IsFirstEnterToTown, FromLogin and IsFirstEnterTownScene are read and then
 * reset, so later visits to the scene take different paths. After entry, StartCheckPopupLogic
 * chooses between the attendance view and the package popup, and the package checks test the
 * beginner event-shop row against active builders and user-level bounds, where -1 means unbounded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SBCommon;
using SBClass;
using SBSocketManager;

public partial class TownMaster : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake only when IsGhost is false, so a ghost copy never replaces the registered
    /// instance; it stays null until the first non-ghost Awake.
    /// </summary>
    static public TownMaster Instance = null;

    public TOWN_MODE                Mode;
    public ConfirmMessageUIViewController                    ConfirmMessageUI;

    public NoticeWindowView         _NoticeWindowView;
    public TownMainViewController   TownMainView;
    public TownMenuViewController   TownMenuView;
    public BuildController          _BuildController;
    public PresentBoxViewController _PresentBoxViewController;
    public PopupViewController      _PopupViewController;
    public SettingViewController    _SettingViewController;
    public GuildViewController      _GuildViewController;
    public AttendanceViewController _AttendanceViewController;
    public EventMenuViewController  _EventMenuViewController;
    public SoldierViewController    _SoldierViewController;

    /// <summary>
    /// Forwards to the TileLayerHelper singleton instead of caching a reference, so it returns
    /// whatever instance exists when it is read.
    /// </summary>
    public TileLayerHelper          TileHelper { get { return TileLayerHelper.Instance; } }

    /// <summary>
    /// When true, Awake and Start skip registration, UI resets, lobby setup, localized strings, the
    /// quest hook and the guild connection. The terrain setup, notice option, tutorial buttons,
    /// popup checks and battle board steps still run.
    /// </summary>
    public bool                     IsGhost = false;

    public GameObject               Obj_This;
    public Transform                BuildingIcons;
    public GameObject               ErrorMessageBox;
    public UILabel                  ErrorMessage;
    public GameObject               WaitingMessageBox;
    public UILabel                  WaitingMessage;
    public GameObject               WarnningMessageBox;
    public UILabel                  WarnningMessage;

    public RankingRewardWindowView  _RankingRewardWindowView;
    public GuildWarResultWindowView _GuildWarResultWindowView;

    public QuestViewController      _QuestViewController;
    public GameObject QuestAlretBtn;
    public GameObject QuestNewObj;
    public UISprite QuestAlretNew;
    public UISprite QuestAlretComplete;
    public UILabel QuestAlretMsg;
    public UIButtonMessage Msg_QuestAlret;
    public UISprite Spr_QuestBtn;
    public ChallengeViewController  _ChallengeViewController;
    public MissionViewController     _MissionViewController;
    public GameObject               Obj_MissionNewObj;
    public AudioListener            MainAudioListener;
    public GameObject               Obj_InputBlock;
    public UserLevelUpView          _UserLevelUpView;

    public HeroLobbyViewController  HeroLobby;
    public HeroManageViewController     _HeroManageViewController;

    public Camera                       Camera_HeroLobby;
    /// <summary>
    /// Runtime-only flag: these attributes keep it out of the inspector and out of serialized scene
    /// data, so it starts false on every load.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public bool                         IsLobbyViewing = false;
    public GameObject                   Obj_LobbyUI;
    public GameObject                   Obj_LobbyTeamEmpty;

    public UICheckbox DefaultTap;

    public GameObject                   Obj_RemainResourceNotice;
    public UILabel                      Label_NoticeTitle;
    public UILabel                      Label_NoticeMsg;

    public MenuHelpView _MenuHelpView;

    public GameObject Obj_TeamBuffGuideWindow;
    public UIGrid     Grid_TeamBuffGuideList;
    public GameObject Obj_TeamBuffGuideListPrefab;
    public GameObject Obj_TeamBuffTiredNotice;

    public BattleNoticeView             battleNoticeView;
    private bool                        checkBattleNotice = false;
    public BattleInfoView               battleInfoView;

    public GameObject                   InvadeBtn;
    public GameObject                   QuestBtn;

    [NonSerialized]
    [HideInInspector]
    public bool IsBuildMenuOn;

    [NonSerialized]
    [HideInInspector]
    public bool IsWaitUserLevel;
    [NonSerialized]
    [HideInInspector]
    public short WaitUserLevel;

    public bool bRankingViewOpen = false;
    public RankingViewConroller         _RankingViewController;
    public BoobooShopController         _BoobooShopController;
    public GameObject                   Obj_BoobooGuideOpen;
    public GameObject                   Obj_BoobooGuideOpenGotoRight;
    public GameObject                   Obj_BoobooGuideClose;
    public UILabel                      Label_BoobooClose;

    public BuffController               _BuffController;
    public GameObject                   Obj_DefenceBattleNotice;
    eBattleState mBattleState = eBattleState.eState_Max;

    public UIImageButton                ImageBtn_SearchBtn;
    public UISprite                     Spr_SearchBtn;
    public UIButtonMessage              BtnMessage_SearchBtn;
    public GameObject                   Obj_DefenceBattleEffect;
    public GameObject                   Obj_DefenceBattleEnterNotice;
    private bool                        IsBattleEnterNoticeClose = false;
    public BattleSituationNoticeController _BattleSituationNoticeController;
    public bool                         isOpenDefenceBackground = false;
    public UISprite                     Spr_DefenceBattleBackground;
    public TweenScale                   TweenScale_DefenceBattleBackground;

    public UISprite                     Spr_Halo;

    public GameObject[]                 Obj_StateLabel;
    public UILabel                      Label_DestroyRateTown;


    /// <summary>
    /// Cleared by AllGameViewInit after every game view is reinitialized.
    /// </summary>
    private bool                        IsServerRequest = false;
    public GameObject                   Obj_Processing;

    /// <summary>
    /// Taken from the local clock (DateTime.Now, not UTC) in a non-ghost Awake and copied to
    /// GlobalData.ForFriendTownLoginDate.
    /// </summary>
    public DateTime LoginDate;

    public UILabel Label_SearchBtn;

    public List<UILabel> List_TeamEmptyLabel = new List<UILabel>();
    public List<UICheckbox> List_HeroTeamCheckBox = new List<UICheckbox>();
    public List<HeroTeamBuffView> List_HeroTeamBuff = new List<HeroTeamBuffView>();

    

    public bool IsOnChallengeClear = true;
    public bool IsOnWareHouseFull = true;
    public bool isAllowBoobooNotice = true;

    public List<GameObject> List_LobbyOnUI = new List<GameObject>();
    public List<GameObject> List_LobbyOffUI = new List<GameObject>();

    public Vector3 BuildingUIAngleTypeA = new Vector3(14f, 228f, 15f);
    public Vector3 BuildingUIAngleTypeB = new Vector3(28.5f, 234f, 33f);

    /// <summary>
    /// Default unit suffixes for day, hour, minute and second. A non-ghost Start replaces them with
    /// table strings, so only ghosts keep these values.
    /// </summary>
    private string szDayString = "d";
    private string szHourString = "h";
    private string szMinuteString = "m";
    private string szSecondString = "s";
        
    public UnityEngine.AudioClip    AudioClip_AddGold;
    public UnityEngine.AudioClip    AudioClip_AddMana;
    public UnityEngine.AudioClip    AudioClip_AddSoul;
    public UnityEngine.AudioClip    AudioClip_AddCrystal;

    public TownAccountController _TownAccountController;
    public BuildingMenuView EliminationBuildingMenuView;
    public SolidTimeAlretView _SolidTimeAlretView;

    public GameObject Obj_MainDisplay;

    public List<GameObject> FishingGameMenu = new List<GameObject>();
    public GameObject FishingGameUI;

    public bool IsOpenFishingGame = false;

    public UISprite Spr_SpecialResourceInfo;
    public UILabel Label_SpecialResourceInfo;
    public UISprite Spr_NormalResourceInfo;
    public UILabel Label_NormalResourceInfo;

    public GameObject Obj_PopFullEffect;

    public int SpecialFishingResource = 0;
    public int NormalFishingResource = 0;

    public UISprite Spr_ShieldIcon;
    public UILabel Label_RemainTime;
    public TweenAlpha LabelAlpha_NoShield;

    public GameObject Obj_GuildWarChat;

    /// <summary>
    /// Not serialized, so it is always null at Awake. Awake instantiates it from the
    /// PackagePopupView prefab, and CheckOpenPackagePopup and OpenBeginnerDirect depend on it being
    /// set.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public PackagePopupView Obj_PackagePopupView;

    public BuilderShopView _BuilderShopView;

    public GameObject Obj_CashShopBackImage;

    private bool bCheckPopup;

	#region Unity Functions
    /// <summary>
    /// Tables are loaded before anything else so that the TableManager lookups later in Awake and
    /// Start find their data.
    /// </summary>
    void Awake()
    {
        TableManager.LoadTable();

        if ( IsGhost == false )
        {
            // Registering in Awake means other objects can reach TownMaster.Instance from their
            // own Start, because Unity runs every Awake before any Start.
            Instance = this;
				
            Obj_This = this.gameObject;

            GlobalData.Instance.mSceneType = eSceneType.TOWN;

            OffEmptyTeam();

            OffWarnningMessageBox();
            OffWaitingWindow();
            OffErrorMessageBox();
            CloseNoticeWindow();
            CloseLevelUpRewardWindow_Simple();

            ObjectManager.Instance.SetServerWarnning( false );

            ApplyTownOption();

            OffInputBlock();
            OffNoticeWindow();

            if ( _MenuHelpView != null )
            {
                _MenuHelpView.OffMenuHelp();
            }

            if( HeroLobby != null )
                HeroLobby.gameObject.SetActive( false );

            LoginDate = System.DateTime.Now;

            GlobalData.Instance.ForFriendTownLoginDate = LoginDate;
        }

        // Runs for ghosts too and needs TownMenuView and its land camera to be assigned.
        TerrainManager.Instance.SetTerrainToPvP( TownMenuView._LandCamera );

        if (GlobalData.Instance.bSendNoticeOption == false)
            SendNoticeOption();

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.ConfigureTownButtons(true);
        }

        // 버그있는 정보 지우기
        if (GlobalData.Instance.IsUseMergeTownBattleScene == false)
            UserDataManager.Instance._StoreHouseItemViewList.Clear();

        // Created once per TownMaster: the prefab is loaded through Resources.Load, instantiated,
        // given unit scale, and kept inactive until ShowPopup.
        if (Obj_PackagePopupView == null)
        {
            GameObject test = GameObject.Instantiate (Resources.Load ("Prefab/GUI/Town/PackagePopupView")) as GameObject;
            Obj_PackagePopupView = test.GetComponent<PackagePopupView> ();

            Obj_PackagePopupView.transform.localScale = Vector3.one;

            test.SetActive (false);
        }
    }

	// Use this for initialization
	void Start () 
    {
        if ( IsGhost == false )
        {
            OffLobbyUI();
        }

        // The target-attack flags are cleared on every town entry, so a previous targeted attack
        // does not carry into the town.
        GlobalData.Instance.IsTargetAttack = false;
        GlobalData.Instance.IsTargetAttackOK = false;

        if (GlobalData.Instance.IsTutorialPlaying == true)
            MainTutorial.Instance.ConfigureTownButtons(true);

        // This call checks for a null tutorial instance, while the branch above assumes the
        // instance exists whenever IsTutorialPlaying is true.
        if (MainTutorial.Instance != null)
            MainTutorial.Instance.NextTutorialDescCheck( UserDataManager.Instance.GetUserData().m_byTutorialStep );

		UICamera.doUpdate = true;

        if (ConfirmMessageUI != null)
        {
            ConfirmMessageUI.gameObject.SetActive(false);
        }

        if ( IsGhost == false )
        {
            // Localized unit strings replace the single-letter defaults for non-ghost instances.
            szDayString = TableManager.GetETCString( (int)eHARDCODING.NTIME_DAY, eRegionCode.NONE );
            szHourString = TableManager.GetETCString( (int)eHARDCODING.NTIME_HOUR, eRegionCode.NONE );
            szMinuteString = TableManager.GetETCString( (int)eHARDCODING.NTIME_MINUTE, eRegionCode.NONE );
            szSecondString = TableManager.GetETCString( (int)eHARDCODING.NTIME_SECOND, eRegionCode.NONE );

            


            // Reassigned on every Start, so quest completions go to the most recently started town
            // instance.
            QuestManager.Instance.onCompleteQuest = OnCompleteQuest;

            SettingDefautUserData();
            ReflashUserDataView();

            if( MainAudioListener != null && MainAudioListener.audio != null )
                MainAudioListener.audio.Play();

            // Saves the land camera's current culling mask into HeroLobby.OriginalMask before
            // OffHeroLobbyUI runs. HeroLobby and the land camera must both be assigned.
            HeroLobby.OriginalMask = TownMenuView._LandCamera.TargetCamera.cullingMask;
            OffHeroLobbyUI();

            // Only the first town entry of a session opens the lobby view. The flag is cleared
            // right after, so later entries stay in the town view.
            if (GlobalData.Instance.IsFirstEnterToTown == true)
            {
                ChangeToLobbyView();
                GlobalData.Instance.IsFirstEnterToTown = false;
            }

            // Each global value is looked up twice; if the table row is missing, GlobalData keeps
            // whatever value it already held.
            if (TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_USE_BUILDING_CASH) != null)
                GlobalData.Instance.CashPerTime = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_USE_BUILDING_CASH).GlobalTypeValue;

            if (TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_USE_SOLDIER_CASH) != null)
                GlobalData.Instance.CashPerTimeForSoldier = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_USE_SOLDIER_CASH).GlobalTypeValue;

            if (AutoMaintenanceSystem.Instance != null)
                AutoMaintenanceSystem.Instance.CheckNowMaintenanceState();

            SettingTeamBuffGuideList();

            ReqRemainShieldTime();


            CloseTeamBuffGuide();

            if (ChatController.Instance != null)
            {
                ChatController.Instance.ResetMaxRetryCount();
            }

            // Reconnects to the guild server only when the join state is joined, using the IP and
            // port stored on GuildSocket together with the user DB key and the guild identity.
            if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
            {
                if (GuildSocket.Instance != null)
                {
                    GuildSocket.Instance.ConnectToGuildServer(
                        GuildSocket.Instance.mServerIP,
                        (System.Int16)GuildSocket.Instance.mServerPort,
                        UserDataManager.Instance.GetUserDBKey(),
                        GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);
                }
            }

        }

        CheckCompleteQuest();

        if (!GlobalData.Instance.IsGameStart)
        {
            GlobalData.Instance.IsGameStart = true;
        }

        // On the first call of a session this only sets GlobalData.CheckPopupLogic; the popup
        // checks run on later town entries.
        StartCheckPopupLogic();
        CheckForTownAccount();

        if (InvadeBtn != null)
        {
            InvadeBtn.SetActive(false);
        }

        // The field object is shown or hidden from the SDK configuration's booboo_yn flag. The
        // whole step is skipped when ObjectManager has no instance.
        if (ObjectManager.Instance != null)
        {
            if (SolriTroSDKManager.Instance.Conf.booboo_yn)
                ObjectManager.Instance.Obj_BoobooField.SetActive (true);
            else
                ObjectManager.Instance.Obj_BoobooField.SetActive (false);
        }
        // Ends any net battle state left from an earlier scene before the defence board is set up.
        NetBattleData.Instance.BattleEnd();

        // When Existed is 1, the board is shown and its saved battle state is reloaded. Otherwise
        // the board is hidden, the net battle data is initialized and then released, and the max
        // server frame is set to 0.
        if (UserDataManager.Instance.Existed == 1)
        {
            DefenceBattleBoard.Instance.Show(true);
            DefenceBattleBoard.Instance.LoadBattleState();
        }
        else
        {
            DefenceBattleBoard.Instance.Show(false);
            NetBattleData.Instance.Initialize();
            NetBattleData.Instance.Release();
            EntityMaster.Instance.SetMaxServerFrame(0);
        }

        CheckBoobooShopAvailableFirst();

        _PresentBoxViewController.CheckNewGift();

        /////////////////////////////////////////랭킹 리워드
        CheckRankingChangeNewObjectTown();
        /////////////////////////////////////////랭킹 리워드

        OffWarnningMessageBox();

        // A missing NoticeController only logs an error, so the rest of Start still runs.
        if ( NoticeController.Instance != null )
        {
            NoticeController.Instance.CreateTimeEventList();
        }
        else
        {
            Debug.LogError("NoticeController Ingance Is null");
        }

        ThirdPartyManager.Instance.GetCouponRequest();

        // Reports the user's BP to the leaderboard ID that GPGS returns.
        SecurityManager.Instance.ReportScore(GPGS.GetLeaderBoardID(), UserDataManager.Instance.GetBP());

        // Unloads assets that are no longer referenced now that scene setup is done.
        Resources.UnloadUnusedAssets();

        // For a pending tutorial, buttons are enabled from the step after the stored one; for
        // example, a stored step of 3 enables buttons from step 4.
        if (GlobalData.Instance.IsRemainTutorial())
        {
            MainTutorial.Instance.ConfigureTownButtons(true);
            MainTutorial.Instance.SetEnableBtnFromNow(UserDataManager.Instance.GetUserData().m_byTutorialStep + 1);
        }

        // Outside the tutorial, an entry that did not come straight from login asks the server
        // whether a field is in play; an entry from login calls DoAfterCheckExistField at once.
        if (GlobalData.Instance.IsTutorialPlaying == false)
        {
            if (GlobalData.Instance.FromLogin == false)
                RequestCheckPlayingField(UserDataManager.Instance.GetUserDBKey(), true, false);
            else
                DoAfterCheckExistField(true);
        }
        else
        {
            // Inside this branch the tutorial test always holds, so the scene-merge flag alone
            // decides whether the tutorial gets the load-complete call.
            if (GlobalData.Instance.IsTutorialPlaying == true && GlobalData.Instance.IsUseMergeTownBattleScene == false)
                MainTutorial.Instance.OnLoadCompleteTownScene();

            // DoTutorial is reached only on the first town entry with a tutorial remaining. If it
            // returns false, tutorial mode is turned off and the attendance flow runs instead.
            if (GameData.Instance.IsFirstEnterTownScene && GlobalData.Instance.IsRemainTutorial() && MainTutorial.Instance.DoTutorial(0, false, true) == false)
            {
                GlobalData.Instance.IsTutorialPlaying = false;
                CheckAttend();
            }
        }

        // The BGM follows the tutorial flag as it stands after the branch above, which may have
        // just cleared it.
        if (GlobalData.Instance.IsTutorialPlaying == true)
        {
            BGMManager.ChangeBGM(BGMType.TutorialTown, false);
        }
        else
        {
            BGMManager.ChangeBGM(BGMType.Town, false);
        }

        // 호출 여부 초기화
        GlobalData.Instance.FromLogin = false;
        // Both one-shot entry flags are reset only after every branch above has read them;
        // resetting them earlier would change the login and first-entry paths.
        GameData.Instance.IsFirstEnterTownScene = false;

        // Pending coupon transactions are processed first, and pending in-app purchase
        // transactions from inside that callback. A notice dialog appears only when at least one
        // purchase was added, with the count and amount formatted into the table message; its
        // result callback does nothing.
        SolriTroSDKManager.Instance.DoProcessCouponRemainTransactions(delegate(int nCouponCount)
           {
               SolriTroIAPImplement.GetInstance().DoProcessRemainTransactions(delegate(int nCount, int nAmount)
                  {
                      if(nCount > 0)
                      {
                          string szMsg = string.Format(TableManager.GetETCString((int)eHARDCODING.GOOGLE_PLAY_ITEM_PURCHASE_COMPLETE_ADDED_CASH), nCount, nAmount);
                          SolriTroDialog.SetLabel(TableManager.GetETCString((int)eHARDCODING.DG_TITLE_NOTICE), TableManager.GetETCString((int)eHARDCODING.BTN_OK), TableManager.GetETCString((int)eHARDCODING.BTN_CANCEL));
                          SolriTroDialog.ShowSubmitDialog(szMsg, true, delegate(bool result) { });
                      }
                  });
           });

        Obj_DefenceBattleNotice.SetActive(true);
    }

    /// <summary>
    /// Returns true when the beginner package's builder is already active, either through an event
    /// entry of the same builder type with seconds remaining or through BuilderController reporting
    /// remaining time. It returns false when the event-shop row or the builder row is missing.
    /// Types are compared as the enum's ToString text against the table string, so the names must
    /// match exactly.
    /// </summary>
    public bool IsAlreadyPackageBuilderBuy()
    {
        TBL.WD_Publish.EventItem.Values pData = TableManager.GetEventShopByCategory( WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER );

        if (pData == null)
            return false;

        TBL.WD_Builder.Builder.Values pBuilder = TableManager.GetBuilderByIndex( pData.Builder_Index );

        if( pBuilder == null )
            return false;

        bool bReply = false;

        // The loop does not stop at a match; any matching entry with remaining seconds above zero
        // sets the result to true.
        for (int i = 0; i < UserDataManager.Instance.MyEventInfo.kList.elementVector.Count; ++i)
        {
            if (UserDataManager.Instance.MyEventInfo.kList.elementVector[i].m_eBuilderType.ToString () == pBuilder.BuilderType &&
                UserDataManager.Instance.MyEventInfo.kList.elementVector [i].m_nRemainSec > 0)
            {
                bReply = true;
            }
        }

        int nTime = BuilderController.Instance.GetBuilderRemainTime(pBuilder.BuilderType);

        if (nTime > 0)
            bReply = true;

        return bReply;
    }

    /// <summary>
    /// Collects popup entries and then shows the popup. It returns early during the tutorial, while
    /// a talk box plays, before a nickname exists, when the SDK config turns off package goods, or
    /// when bCheckAttend is true and attendance is flagged open.
    /// </summary>
    public void CheckOpenPackagePopup(bool bCheckAttend)
    {
        if (GlobalData.Instance.IsTutorialPlaying == true)
            return;

        if (TalkBoxManager.Instance.IsPlaying == true)
            return;

        if (GameData.Instance.IsCreatedNickName == false)
            return;

        if (bCheckAttend == true && GlobalData.Instance.IsAttendanceOpen == true)
            return;

        if (SolriTroSDKManager.Instance.Conf.package_goods_yn == false)
            return;

        // The monthly entry is added only while the monthly count is zero.
        if (UserDataManager.Instance.MyEventInfo.m_byMonthlyCount == 0)
        {
            Obj_PackagePopupView.AddData(1, true);
        }
        
        if (UserDataManager.Instance.MyEventInfo.m_byUseBeginnerPackage == 0)
        {
            TBL.WD_Publish.EventItem.Values pData = TableManager.GetEventShopByCategory(WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER);

            if (pData != null)
            {
                // bCharge starts true and is cleared by any sign of an active builder of the same
                // type. A Builder_Index of -1 skips the builder check, so the package stays
                // chargeable.
                bool bCharge = true;

                if (pData.Builder_Index != -1)
                {
                    TBL.WD_Builder.Builder.Values pBuilder = TableManager.GetBuilderByIndex(pData.Builder_Index);

                    if (pBuilder != null)
                    {
                        for (int i = 0; i < UserDataManager.Instance.MyEventInfo.kList.elementVector.Count; ++i)
                        {
                            if (UserDataManager.Instance.MyEventInfo.kList.elementVector [i].m_eBuilderType.ToString () == pBuilder.BuilderType &&
                                UserDataManager.Instance.MyEventInfo.kList.elementVector [i].m_nRemainSec > 0)
                            {
                                bCharge = false;
                            }
                        }

                        int nTime = BuilderController.Instance.GetBuilderRemainTime(pBuilder.BuilderType);

                        if (nTime > 0)
                            bCharge = false;
                    }
                }

                bool bL = false;
                bool bU = false;

                // -1 on either bound means no limit. For example, with Min 5, Max 20 and user
                // level 12, both bL and bU are true; at level 25, bU is false and the entry is not
                // added.
                if( pData.Min_User_Level == -1 )
                {
                    bL = true;
                }
                else if( pData.Min_User_Level <= UserDataManager.Instance.GetLevel() )
                {
                    bL = true;
                }
                else
                {
                    bL = false;
                }
                
                if( pData.Max_User_Level == -1 )
                {
                    bU = true;
                }
                else if( pData.Max_User_Level >= UserDataManager.Instance.GetLevel() )
                {
                    bU = true;
                }
                else
                {
                    bU = false;
                }

                if (bL == true && bU == true && bCharge == true)
                {
                    Obj_PackagePopupView.AddData (2, true);
                }
            }
        }

        // A value of zero or below is treated as not bought, so the surprise group for the stored
        // group index is added.
        if (UserDataManager.Instance.MyEventInfo.m_bBuySurprisePremium <= 0)
        {
            Obj_PackagePopupView.AddGroupData( UserDataManager.Instance.MyEventInfo.m_nSurpriseGroupIndex );
        }

        // ShowPopup runs whether or not any entry was added above.
        Obj_PackagePopupView.ShowPopup();
    }

    /// <summary>
    /// Shows the beginner package by its ShopIndex using the same level bounds as
    /// CheckOpenPackagePopup. It checks only BuilderController's remaining time, not the event
    /// list, and applies none of the tutorial, nickname or config gates.
    /// </summary>
    public void OpenBeginnerDirect()
    {
        TBL.WD_Publish.EventItem.Values pData = TableManager.GetEventShopByCategory(WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER);

        if (pData != null)
        {
            bool bCharge = true;

            if (pData.Builder_Index != -1)
            {
                TBL.WD_Builder.Builder.Values pBuilder = TableManager.GetBuilderByIndex(pData.Builder_Index);

                if (pBuilder != null)
                {
                    int nTime = BuilderController.Instance.GetBuilderRemainTime(pBuilder.BuilderType);

                    if (nTime > 0)
                        bCharge = false;
                }
            }

            bool bL = false;
            bool bU = false;

            if (pData.Min_User_Level == -1)
            {
                bL = true;
            }
            else if (pData.Min_User_Level <= UserDataManager.Instance.GetLevel())
            {
                bL = true;
            }
            else
            {
                bL = false;
            }

            if (pData.Max_User_Level == -1)
            {
                bU = true;
            }
            else if (pData.Max_User_Level >= UserDataManager.Instance.GetLevel())
            {
                bU = true;
            }
            else
            {
                bU = false;
            }

            if (bL == true && bU == true && bCharge == true)
            {
                Obj_PackagePopupView.AddData (pData.ShopIndex, true);
                Obj_PackagePopupView.ShowPopup();
            }
        }
    }

    /// <summary>
    /// Calls InitGameView on each of TownMainView's view controllers and then clears
    /// IsServerRequest. If TownMainView is null, only the flag is cleared.
    /// </summary>
    public void AllGameViewInit()
    {
        if (TownMainView != null)
        {
            for (int i = 0; i < TownMainView.ViewControllers.Length; ++i)
            {
                TownMainView.ViewControllers[i].InitGameView();
            }
        }

        IsServerRequest = false;
    }
    #endregion

    /// <summary>
    /// On Android the Google account object is shown and the iPhone object hidden, and on iOS the
    /// reverse. Each platform prefers its own service, falls back to Facebook, and otherwise shows
    /// its own control as not connected. Other platforms hide both objects and set no controller.
    /// Every path returns early when no account controller is assigned.
    /// </summary>
    public void CheckForTownAccount()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (_TownAccountController == null)
                return;

            if (_TownAccountController.Obj_GoogleAccount != null)
                _TownAccountController.Obj_GoogleAccount.SetActive(true);

            if (_TownAccountController.Obj_IPhoneAccount != null)
                _TownAccountController.Obj_IPhoneAccount.SetActive(false);

            if (SolriTroSDKManager.Instance.IsConnectGooglePlay() == true)
            {
                _TownAccountController.SetGoogleController(true);
            }
            else
            {
                if (SolriTroSDKManager.Instance.IsConnectFaceBook() == true)
                    _TownAccountController.SetFacebookController();
                else
                    _TownAccountController.SetGoogleController(false);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (_TownAccountController == null)
                return;

            if (_TownAccountController.Obj_GoogleAccount != null)
                _TownAccountController.Obj_GoogleAccount.SetActive(false);

            if (_TownAccountController.Obj_IPhoneAccount != null)
                _TownAccountController.Obj_IPhoneAccount.SetActive(true);

            if (SolriTroSDKManager.Instance.IsConnectGameCenter() == true)
            {
                _TownAccountController.SetIPhoneController(true);
            }
            else
            {
                if (SolriTroSDKManager.Instance.IsConnectFaceBook() == true)
                    _TownAccountController.SetFacebookController();
                else
                    _TownAccountController.SetIPhoneController(false);
            }
        }
        else
        {
            if (_TownAccountController == null)
                return;

            if (_TownAccountController.Obj_GoogleAccount != null)
                _TownAccountController.Obj_GoogleAccount.SetActive(false);

            if (_TownAccountController.Obj_IPhoneAccount != null)
                _TownAccountController.Obj_IPhoneAccount.SetActive(false);
        }
    }

    /// <summary>
    /// The first call in a session only sets GlobalData.CheckPopupLogic and returns, so no popups
    /// open on the first town entry. Later calls mark pending level-up and battle-result popups as
    /// ready, then open attendance or the package popup.
    /// </summary>
    public void StartCheckPopupLogic()
    {
        if ( GlobalData.Instance.CheckPopupLogic == false )
        {
            GlobalData.Instance.CheckPopupLogic = true;

            return;
        }

        GlobalData.Instance.CheckPopupLogic = true;

        // The level is derived from stored experience. For example, a stored level of 10 with
        // experience that maps to 11 marks the level-up view as ready.
        short wLevel = TableManager.GetUserLevelByExp(UserDataManager.Instance.MyDataInfo.m_nExp);
        if (UserDataManager.Instance.MyDataInfo.m_wLevel < wLevel)
        {
            _PopupViewController.IsUserLevelUpViewReady = true;
        }

        if (UserDataManager.Instance.myBattleCount > 0)
        {
            _PopupViewController.IsBattleResultReady = true;
        }

        // Attendance takes priority: the package popup opens only when CheckAttend returns false,
        // and it passes false so the attendance-open gate is not applied again.
        if (GlobalData.Instance.IsTutorialPlaying == false && GameData.Instance.IsCreatedNickName)
        {
            if (CheckAttend() == false)
                CheckOpenPackagePopup ( false );
        }
        else
        {
            // During the tutorial or before a nickname exists, the town menu is shown and the land
            // camera enabled, with no popups.
            TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
            TownMenuView._LandCamera.enabled = true;
        }
    }

    /// <summary>
    /// Skipped during the tutorial. Otherwise it shows the battle info panel filled with the battle
    /// count and the plunderable gold, mana stone, soul and item values from UserDataManager.
    /// </summary>
    public void CallBattleResultInfo()
    {
        if (GlobalData.Instance.IsTutorialPlaying == true)
            return;

        battleInfoView.OnUI();

        battleInfoView.SettingBattleInfo(UserDataManager.Instance.myBattleCount,
                                        UserDataManager.Instance.PlunderableGold,
                                        UserDataManager.Instance.PlunderableManaStone,
                                        UserDataManager.Instance.PlunderableSoul,
                                        UserDataManager.Instance.PlunderableItem);
    }

    public void CallOpenAttend()
    {
        StartCoroutine(OpenAttendanceView());
    }

    /// <summary>
    /// Returns true when it starts the attendance coroutine, and false when no nickname exists or
    /// attendance is flagged open. In the open case it resets to the town menu, starts the land
    /// camera zoom and checks for new quests instead. Both paths open the attend promotion only
    /// while IsShowEvent is false and then set it.
    /// </summary>
    public bool CheckAttend()
    {
        if (GameData.Instance.IsCreatedNickName == false)
            return false;

        // 출석창 열고 있는 경우
        if (GlobalData.Instance.IsAttendanceOpen == false)
        {
            StartCoroutine(OpenAttendanceView());

            // 이벤트로 지정일 경우
            if (GlobalData.Instance.IsShowEvent == false)
            {
                EventManager.Instance.OpenAttendPromotion(true);
                GlobalData.Instance.IsShowEvent = true;
            }

            // An attendance-view value of 1 also logs the attendance reward.
            if (UserDataManager.Instance.MyCommunityInfo.m_byAttendanceView == 1)
            {
                PjwdLogUtility.Attendent_Reward ();
            }

            return true;
        }
        else
        {
            TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
            TownMenuView._LandCamera.enabled = true;

            TileLayerHelper.Instance.StartZoom(TownMenuView._LandCamera);

            QuestManager.Instance.CheckNewQuests();

            // 이벤트로 지정일 경우
            if (GlobalData.Instance.IsShowEvent == false)
            {
                EventManager.Instance.OpenAttendPromotion(true);
                GlobalData.Instance.IsShowEvent = true;
            }

            return false;
        }
    }
}
