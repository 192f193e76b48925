using System;
using EntitySystem;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ObjectManager : MonoBehaviour
{
    public int TargetFrameRate;

    [HideInInspector] [NonSerialized]
    public bool DisableReconnector;
    
    // Prefab
    public GameObject Prefab_HPBar_Building;
    public GameObject Prefab_HPBar_Soldier;
    public GameObject Prefab_Control_Ui;
    public GameObject Prefab_HeroIndicator;
    public FollowEntity         Instance_TargetIndicator;

    // Instance
    public GameObject               Obj_ShieldOn;
    public GameObject               Obj_ShieldOff;

    public GameObject               Obj_SpecialTeam1;
    public GameObject               Obj_SpecialTeam2;
    public GameObject               Obj_SpecialTeam3;

    private bool                    IsInitialized = false;

    // 실제 씬에 설치된 위치들
    public Transform BuildingPool;
    public Transform UnitPool;
    public Transform EffectParent;

    #region LOAD_TABLES

    [HideInInspector] public TextAsset[]			LoadTables;

    #endregion


    // Manager
    public TerrainManager			mTerrainManager = new TerrainManager();
    public BulletManager			mBulletManager = new BulletManager();
    public ShadowRenderer			mShadowRenderer = new ShadowRenderer();
    public TownBuffManager          mTownBuffManager = new TownBuffManager();
    public BuildingManager			mBuildingManager = new BuildingManager();
    public UnitManager				mUnitManager = new UnitManager();
    public EffectManager			mEffectManager = new EffectManager();
    public EmoticonManager			mEmoticonManager = new EmoticonManager();

    // visibilities
    public bool						UseBuildingPool = true;
    public bool						UseUnitPool = true;
    public bool						UseBulletPool = true;

    public float					BotEnterableMinTime = 15.0f;
    public float					BotEnterableMaxTime = 50.0f;


    public DateTime     TimeToCheck;

    public Vector3      TargetIndicatorSize = new Vector3(2.0f, 2.0f, 2.0f);

    public GameObject Obj_BoobooField;
    public BoobooShopRemainTimeView _BoobooShopRemainTimeView;

    private WD_Define.DISCONNECT_TYPE mDisconnectedType = WD_Define.DISCONNECT_TYPE.DCT_MAX;
    [HideInInspector][NonSerialized]
    private bool                      mServerWarnning = false;

    [HideInInspector] [NonSerialized]
    public bool						IsDisconnectedFromServer = false;

    private Entity                  mTargetEntity;
    // Game
    public FishingUnitController    fishingUnitController;
    public  GameObject			    Prefab_FishingIcon;

    
    public AnimationClip AniClip_WildThornStem;


    #region QUICK_LOGIN
    public QuickLogin            mQuickLogin = null;
    #endregion

    #region INSTANCE

    private static ObjectManager mInstance = null;

    public static ObjectManager Instance
    {
        // 객체가 없을 경우 생성하고, 있을경우 있는 것을 돌려줍니다.
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(ObjectManager)) as ObjectManager;

                if (mInstance == null)
                {
                    GameObject prefab = (GameObject)Instantiate(Resources.Load(@"Prefab/Global/ObjectManager"));
                    prefab.name = "ObjectManager";
                    DontDestroyOnLoad(prefab);

                    mInstance = prefab.GetComponent<ObjectManager>();
                }
            }

            return mInstance;
        }
    }
    #endregion
    
    // Unity
    void Awake()
    {
        if (mInstance == null || mInstance == this)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }

        else if (gameObject != mInstance.gameObject)
            Destroy(gameObject);
    }

    // Timer
    void Start()
    {
        TimeToCheck = DateTime.Now;
    }

    private float GetElapsedTime()
    {
        var t2 = DateTime.Now;
        TimeSpan tres = t2 - TimeToCheck;

        TimeToCheck = t2;

        return (float)tres.TotalMilliseconds;
    }

    void Update()
    {
        // Town Buff Update
        float fElapsed = GetElapsedTime();
        if (mTownBuffManager != null)
            mTownBuffManager.Update2(fElapsed);

        if (mShadowRenderer != null)
            mShadowRenderer.Update2(fElapsed);
    }
    // Initialize
    public void Initialize()
    {
        if (!IsInitialized)
        {
            mTerrainManager.Start2();
            mBuildingManager.Start2();
            mUnitManager.Start2();

            IsInitialized = true;
        }

        DontDestroyOnLoad(gameObject);
    }

    //-------------------------------------------------------------코루틴 함수
    public IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
    }

    public void OnFinishedTerrainOpen()
    {
        if (TerrainManager.Instance != null && TerrainManager.Instance.Inst_Open != null)
        {
        }
    }

    public void OnFinishedTerrainCloseEffect()
    {
        if(GlobalData.Instance.IsUseMergeTownBattleScene)
        {
            SceneChangeMaster.Instance.LoadBattleScene(true);
        }
        else
        {
            GlobalData.Instance.IsTownScene = false;
            LevelLoadManager.LoadLevel("NewBattle");
        }
    }

    public void OnFinishedTerrainCloseEffectGoToTown()
    {
#if UNITY_EDITOR
        if (Debug.isDebugBuild) Debug.Log("OnFinishedTerrainCloseEffectGoToTown");
#endif

        // 다른 스크립트에서 처리하므로 여기서는 개시만 해준다.
        LevelLoadManager.SceneType = LoadingSceneType.Loading_BattleStage;

        if (GlobalData.Instance.IsUseMergeTownBattleScene && GlobalData.Instance.IsBattleTutorial == false)
        {
            if (TownMaster.Instance == null)
            {
                GlobalData.Instance.IsTownScene = true;

                if (RebuildUIViewController.Instance != null)
                {
                    RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
                }

                LevelLoadManager.LoadLevel("Town");
            }
            else
            {
                SceneChangeMaster.Instance.LoadTownScene();
            }
        }
        else
        {
            if (RebuildUIViewController.Instance != null)
            {
                RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
            }

            GlobalData.Instance.IsTownScene = true;
            LevelLoadManager.LoadLevel("Town");
        }
    }
    
    public void OnFinishedTerrainCloseEffectGoToFriend()
    {
#if UNITY_EDITOR
        if (Debug.isDebugBuild) Debug.Log("OnFinishedTerrainCloseEffectGoToFriend");
#endif

        // 다른 스크립트에서 처리하므로 여기서는 개시만 해준다.
        LevelLoadManager.SceneType = LoadingSceneType.Loading_Normal;

        if (GlobalData.Instance.IsUseMergeTownBattleScene && GlobalData.Instance.IsBattleTutorial == false)
        {
            SceneChangeMaster.Instance.LoadFriendTownScene();
        }
        else
        {
            LevelLoadManager.LoadLevel("FriendTown");
        }
    }

    public void CheckRemoveTargetIndicator(Entity kEntity)
    {
        if (mTargetEntity == kEntity)
            SetTargetIndicator(null);
    }

    public void SetTargetIndicator(Entity kEntity, bool bForce = false)
    {
        if (kEntity == null)
        {
            Instance_TargetIndicator.SetTargetEntity(null);
            Instance_TargetIndicator.gameObject.SetActive(false);
            Instance_TargetIndicator.transform.localPosition = Vector3.zero;
            mTargetEntity = null;
        }
        else
        {
            if (NetBattleData.Instance.IsAttacker == false && GlobalData.Instance.DefenderBDControl == true)
            {
                Instance_TargetIndicator.SetTargetEntity(kEntity.transform);
                Vector3 vSize = new Vector3( TargetIndicatorSize.x * kEntity.Size, TargetIndicatorSize.y, TargetIndicatorSize.z * kEntity.Size );
                Instance_TargetIndicator.transform.localScale = vSize;
            }

            bool bShow = true;

            if (bForce == false && GlobalData.Instance.IsTutorialPlaying == true)
            {
                bShow = MainTutorial.Instance.IsEnableToDefenceTowerControl();
            }

            mTargetEntity = kEntity;
        }
    }
    
   public void OnDisconnectedFromServer(int iType)
    {
        IsDisconnectedFromServer = true;
        mDisconnectedType = (WD_Define.DISCONNECT_TYPE)iType;

        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.Show(false);
            DefenceBattleBoard.Instance.HideBattleResult();
        }

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.EndTutorial(false);
        }


        if (mDisconnectedType == WD_Define.DISCONNECT_TYPE.DCT_CHECKTIME)
        {
            if (GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
            {
                if (RebuildUIViewController.Instance != null)
                {
                    RebuildUIViewController.Instance.OpenCallUserWindow();
                }
            }
            else if (NewBattleUI_Base.Instance != null)
            {
                NewBattleUI_Base.Instance.OpenCallUserWindow();

                StartCoroutine("Do_IamHere");
            }
        }
        else if (mDisconnectedType == WD_Define.DISCONNECT_TYPE.DCT_ABNORMALDATA)
        {
            if (GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
            {
                if (RebuildUIViewController.Instance != null)
                {
                    RebuildUIViewController.Instance.OpenAbnomaldataWindow();
                }
            }
            else if (NewBattleUI_Base.Instance != null)
            {
                NewBattleUI_Base.Instance.OpenAbnormalWindow();
            }
        }
        else if (mDisconnectedType == WD_Define.DISCONNECT_TYPE.DCT_INSPECT)
        {
#if UNITY_EDITOR
            if (Debug.isDebugBuild) Debug.Log("KICK OFF!!!  =========>>> ");
#endif

            if (GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
            {
                if (RebuildUIViewController.Instance != null)
                {
                    RebuildUIViewController.Instance.OpenUserKickWindow();
                }
            }
            else if (NewBattleUI_Base.Instance != null)
            {
                NewBattleUI_Base.Instance.OpenUserKickWindow();
            }
        }
        else if (mDisconnectedType == WD_Define.DISCONNECT_TYPE.DCT_OVERLAPID)
        {
            SetServerWarnning(true);

            if (AsyncSocket.Instance != null)
                AsyncSocket.Instance.ClearConnections(true);

            OverlapLogin.Instance.gameObject.SetActive(true);
        }
        else if (mDisconnectedType == WD_Define.DISCONNECT_TYPE.DCT_BACKGROUND)
        {
            SetServerWarnning(true);

            if (AsyncSocket.Instance != null)
                AsyncSocket.Instance.mUseInternetAccessable = false;

            if (GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
            {
                if (RebuildUIViewController.Instance != null)
                {
                    RebuildUIViewController.Instance.OpenBackgroundTimeWindow();
                }
            }
            else if (NewBattleUI_Base.Instance != null)
            {
                NewBattleUI_Base.Instance.OpenBackgroundTimeWindow();
            }
        }
    }

    IEnumerator Do_IamHere()
    {
        yield return new WaitForSeconds(5.0f);
        if (NewBattleUI_Base.Instance != null)
        {
            NewBattleUI_Base.Instance.IamHere();
        }
    }

    public void InitDisconnectedFromServer(bool bInitServerWarnning = false)
    {
        if (bInitServerWarnning)
            mServerWarnning = false;

        IsDisconnectedFromServer = false;
        mDisconnectedType = WD_Define.DISCONNECT_TYPE.DCT_MAX;
    }

    public void OnShield()
    {
        if (Obj_ShieldOn != null)
            Obj_ShieldOn.SetActive(true);

        if (Obj_ShieldOff != null)
            Obj_ShieldOff.SetActive(false);
    }

    public void OffShield()
    {
        if (Obj_ShieldOn != null)
            Obj_ShieldOn.SetActive(false);

        if (Obj_ShieldOff != null)
            Obj_ShieldOff.SetActive(true);
    }

    public void EnterSpecialTeamMenu()
    {
        if (TownMaster.Instance != null)
        {
            // 개척민이 아니면 내부 진입불가
            if (TownMaster.Instance.Mode != TownMaster.TOWN_MODE.VIEW)
                return;

            if (TownMaster.Instance.IsOpenFishingGame == false && TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.REMODELING)
            {
                TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.SpecialTeam);
            }
        }
    }

    public void EnterBuyShieldMenu()
    {
        if (TownMaster.Instance != null)
        {
            // 개척민이 아니면 내부 진입불가
            if (TownMaster.Instance.Mode != TownMaster.TOWN_MODE.VIEW)
                return;

            if (TownMaster.Instance.IsOpenFishingGame == false && TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.REMODELING)
            {
                GlobalData.Instance.GlobalTempValue = 5;
                TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Shop);
            }
        }
        
    }

    public void EnterFishingGameMenu()
    {
        if (TownMaster.Instance != null)
        {
            // 개척민이 아니면 내부 진입불가
            if (TownMaster.Instance.Mode != TownMaster.TOWN_MODE.VIEW)
                return;

            TownMaster.Instance.OnFishingGameMenu();
        }
    }

    public bool IsServerWarnning() { return mServerWarnning; }
    public void SetServerWarnning(bool bFlag) { mServerWarnning = bFlag; } 

    public bool IsCommonPopupShowing()
    {
        if (CommonPopupView.Instance == null)
            return false;
        return CommonPopupView.Instance.gameObject.activeSelf;
    }

    #region OVERLAP EVENT HANDLER
    public void ClearQuickLogin()
    {
        if (mQuickLogin != null)
        {
            DestroyImmediate(mQuickLogin);
        }
        mQuickLogin = null;
    }

    //전달된 에러 코드에 따라 접속 끊어졌을 때 처리할 내용.
    public void Disconnected(AsyncNetwork.DisconnectReason eReason)
    {
        // 이미 재접속 과정에 있을 경우
        if (mQuickLogin != null)
        {
            mQuickLogin.Disconnected(eReason);
            return;
        }

        if (IsServerWarnning())
            return;

        if (IsDisconnectedFromServer == false)
        {
            GlobalData.Instance.IsLogin = false;

            mQuickLogin = QuickLogin.StartQuickLogin(
                            gameObject,
                            AsyncSocket.Instance.NetDisconnectTimeout,
                            new QuickLogin.OnSuccess(OnFinishedQuickLogin),
                            new QuickLogin.OnFailure(OnFailureQuickLogin));

            if (GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
            {
                if (TownMaster.Instance != null)
                    TownMaster.Instance.OnDisconnected();
            }
            else
            {
                if (NewBattleMaster.Instance != null)
                    NewBattleMaster.Instance.OnDisconnected();
            }

            if (GlobalData.Instance.IsTutorialPlaying)
            {
                MainTutorial.Instance.OnDisconnectedNetwork();
            }
        }
    }

    private void OnFinishedQuickLogin(bool bExistBattleField)
    {
        AsyncSocket.IsCheckNetworkUsable = true;

        GlobalData.Instance.IsLogin = true;
        NFreeIAPImplement.BLOCK_BUY_CASH = false; // 서버 접속이 복구 되었다면 캐쉬 결제 잠김을 풀어준다.
        if (GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
        {
            if (TownMaster.Instance != null)
                TownMaster.Instance.OnFinishedQuickLogin(bExistBattleField);
        }
        else
        {
            if (NewBattleMaster.Instance != null)
                NewBattleMaster.Instance.OnFinishedQuickLogin(bExistBattleField);
        }

        if (QuestManager.Instance != null)
            QuestManager.Instance.IsRequestServer = false;
    }

    private void DoPopupNetReconnect()
    {
        if (NewBattleUI_Base.Instance != null)
        {
            NewBattleUI_Base.Instance.ShowProcessing(false);
        }

        if (TownMaster.Instance != null)
        {
            if (TownMaster.Instance.TownMainView != null)
            {
                TownMaster.Instance.TownMainView.ShowNetErrorMessage(false);
            }
        }

        AsyncSocket.Instance.ClearConnections();


        if (CommonPopupView.Instance != null)
        {
            CommonPopupView.Instance.onOKMethod = OnNetworkRetry;
            CommonPopupView.Instance.onCloseMethod = OnNetworkCancel;
            CommonPopupView.Instance.ShowWindowForNetRetry();
        }
    }

    private void OnNetworkRetry()
    {
        if (AsyncSocket.Instance.IsConnected() && GlobalData.Instance.IsLogin)
        {
            CommonPopupView.Instance.HideWindow();
            return;
        }

        SetServerWarnning(false);
        IsDisconnectedFromServer = false;

        ClearQuickLogin();

        Disconnected(AsyncNetwork.DisconnectReason.Server_Disconnect);
    }

    private void OnNetworkCancel()
    {
        Application.Quit();
    }

    private void OnFailureQuickLogin(QuickLogin.FailType eType, short wErrorCode, string szProtocolType)
    {
        AsyncSocket.IsCheckNetworkUsable = false;
        AsyncSocket.Instance.mUseInternetAccessable = false;
        NFreeIAPImplement.BLOCK_BUY_CASH = false;
        if (eType == QuickLogin.FailType.Timeout)
        {
            Instance.DoPopupNetReconnect();
        }
        // Lobby에서 로그인 실패하면 처리할 내용
        else if (GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
        {
            if (TownMaster.Instance != null)
                TownMaster.Instance.OnFailureQuickLogin(eType, wErrorCode, szProtocolType);
        }
        // 전투씬에서 로그인 실패하면 처리할 내용
        else
        {
            if (NewBattleMaster.Instance != null)
                NewBattleMaster.Instance.OnFailureQuickLogin(eType, wErrorCode, szProtocolType);
        }
    }
    #endregion

    public void ShowPopupGoToLogin(string szTitle, string szContent, bool bTwoButton = false)
    {
        NetBattleData.Instance.Release();
        SetServerWarnning(true);
        AsyncSocket.Instance.ClearConnections(true);

        if (CommonPopupView.Instance == null)
        {
            DoGoToLogin();
            return;
        }

        CommonPopupView.Instance.onOKMethod = DoGoToLogin;
        CommonPopupView.Instance.ShowWindow(szTitle, szContent, bTwoButton);
    }

    private void DoGoToLogin()
    {
        SetServerWarnning(true);

        if (SceneChangeMaster.Instance != null)
            SceneChangeMaster.Instance.InitTownScene();

        AsyncSocket.Instance.ClearConnections(true);
        GuildSocket.Instance.ClearConnections(true);

        GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK);
        LevelLoadManager.LoadLevel("NewLogin");
    }

    private EffectData InstanceEffectFromPrefab(GameObject kPrefab)
    {
        GameObject kInstTarget = Instantiate(kPrefab) as GameObject;
        EffectData kEffectData = kInstTarget.GetComponent<EffectData>();

        if (kEffectData == null)
            Destroy(kInstTarget);

        return kEffectData;
    }

    public void PreInitInstanceForSkill(Entity kParent, ref Skill kSkill)
    {
        if (kSkill.SkillIndex <= 0)
            return;

        if (kSkill.SkillCastingEffect.Prefab != null)
        {
            kSkill.SkillCastingEffect.Instance_Target = InstanceEffectFromPrefab(kSkill.SkillCastingEffect.Prefab);

            if (kSkill.SkillCastingEffect.Instance_Target != null)
            {
                kSkill.SkillCastingEffect.Instance_Target.gameObject.SetActive(false);
                kSkill.SkillCastingEffect.Instance_Target.transform.parent = kParent.transform;
                kSkill.SkillCastingEffect.Instance_Target.PoolOwner = kParent.transform;
                kSkill.SkillCastingEffect.Instance_Target.poolingType2 = true;
            }
        }

        if (kSkill.SkillStartEffect.Prefab != null)
        {
            kSkill.SkillStartEffect.Instance_Target = InstanceEffectFromPrefab(kSkill.SkillStartEffect.Prefab);

            if (kSkill.SkillStartEffect.Instance_Target != null)
            {
                kSkill.SkillStartEffect.Instance_Target.gameObject.SetActive(false);
                kSkill.SkillStartEffect.Instance_Target.transform.parent = kParent.transform;
                kSkill.SkillStartEffect.Instance_Target.PoolOwner = kParent.transform;
                kSkill.SkillStartEffect.Instance_Target.poolingType2 = true;
            }
        }

        if (kSkill.SkillEndEffect.Prefab != null)
        {
            kSkill.SkillEndEffect.Instance_Target = InstanceEffectFromPrefab(kSkill.SkillEndEffect.Prefab);

            if (kSkill.SkillEndEffect.Instance_Target != null)
            {
                kSkill.SkillEndEffect.Instance_Target.gameObject.SetActive(false);
                kSkill.SkillEndEffect.Instance_Target.transform.parent = kParent.transform;
                kSkill.SkillEndEffect.Instance_Target.PoolOwner = kParent.transform;
                kSkill.SkillEndEffect.Instance_Target.poolingType2 = true;
            }
        }

        if (kSkill.HitEffect.Prefab != null && kSkill.Bullet == null)
        {
            kSkill.HitEffect.Instance_Target = InstanceEffectFromPrefab(kSkill.HitEffect.Prefab);

            if (kSkill.HitEffect.Instance_Target != null)
            {
                kSkill.HitEffect.Instance_Target.gameObject.SetActive(false);
                kSkill.HitEffect.Instance_Target.transform.parent = kParent.transform;
                kSkill.HitEffect.Instance_Target.PoolOwner = kParent.transform;
                kSkill.HitEffect.Instance_Target.poolingType2 = true;
            }
        }

        if (kSkill.HitEffectToTarget.Prefab != null)
        {
            kSkill.HitEffectToTarget.Instance_Target = InstanceEffectFromPrefab(kSkill.HitEffectToTarget.Prefab);

            if (kSkill.HitEffectToTarget.Instance_Target != null)
            {
                kSkill.HitEffectToTarget.Instance_Target.gameObject.SetActive(false);
                kSkill.HitEffectToTarget.Instance_Target.transform.parent = kParent.transform;
                kSkill.HitEffectToTarget.Instance_Target.PoolOwner = kParent.transform;
                kSkill.HitEffectToTarget.Instance_Target.poolingType2 = true;
            }
        }
    }
}
