using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameCore;
using WD_Struct;
using WD_Define;
using WD_GuildStruct;
using WD_ProtocolBattle;
using ReaL;
using EntitySystem;
using System.IO;


#if UNITY_EDITOR
using UnityEditor;
#endif

public enum eBattleType
{
    eBattle_PvP,
    eBattle_PvE,
    eBattle_SingleTest,
    eBattle_TutorialDefence,
    eBattle_TutorialAttack,
    eBattle_NetPvP,
    eBattle_NetPvE,
    eBattle_NetDefencePvE,
    eBattle_GuildWar,
    eBattle_Replay,
}

public enum BattleRespondType
{
    WIN = 0,
    LOSE,
    CalledByUnit,
    MAX,
}

public class NetBattleData : MonoBehaviour {


    #region *** Variable & Const definitions ***

    private const bool USE_LOCAL_REPLAY = false;    // 내부/베타테스트 서버에서 리플레이 기능관련 ( 로컬에 저장하고, 로컬 파일 불러오기 기능 사용하려면 true )

    const string PROTOCOL_SBC_INVASION_NTF = "WD_ProtocolBattle.SBC_INVASION_NTF";

    const string PROTOCOL_SBC_PVP_STATE_WAIT_NTF = "WD_ProtocolBattle.SBC_PVP_STATE_WAIT_NTF";
    const string PROTOCOL_SBC_PVP_STATE_ARRANGE_NTF = "WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NTF";
    const string PROTOCOL_SBC_PVP_USER_OUT_NTF = "WD_ProtocolBattle.SBC_PVP_USER_OUT_NTF";
    const string PROTOCOL_SBC_PVP_STATE_START_EFFECT_NTF = "WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF";
    const string PROTOCOL_SBC_PVP_STATE_BATTLE_NTF = "WD_ProtocolBattle.SBC_PVP_STATE_BATTLE_NTF";
    const string PROTOCOL_SBC_PVP_BATTLE_RESULT_ACK = "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK";
    const string PROTOCOL_SBC_PVP_BATTLE_RESULT_NTF = "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF";
        
    
    [HideInInspector]
    public eBattleState BattleState;

    public bool IsAttacker
    {
        get { return _IsAttacker.get() == (byte)1 ? true : false; }
        set { _IsAttacker.set(value ? (byte)1 : (byte)0); }
    }

    [HideInInspector]
    public NFreeSV.NFreeSVByte m_IsPvPBot = new NFreeSV.NFreeSVByte();

    [HideInInspector] public int m_AttackerCityHallLevel;
    [HideInInspector] public int m_DefenderCityHallLevel;
    [HideInInspector] public bool IsRevengeBattle = false;
    [HideInInspector] public bool IsReEnterBattle = false;


    #region *** Local replay variable ***

    System.IO.FileStream m_kReplayFile = null;

    bool ShowReplayAgain = false;

    bool ProcessForReplay = false;

    #endregion


    #region *** Ignore turn data ***

    // 너무 진행이 늦으면 가져온 턴데이터 폐기후 이전 턴(기본은 1턴전)부터 다시 진행
    [System.NonSerialized]
    [HideInInspector]
    public bool IsIgnoreTurnDataList = false;

    #endregion


    #region *** Search gold when defence by other guys ***

    // 라이브 피버에서 공격자가 보는 탐색골드
    [System.NonSerialized]
    [HideInInspector]
    public int SearchGold = 0;

    #endregion


    [System.NonSerialized]
    [HideInInspector]
    public bool IsNeedToResendEndBattleAni = false;

    [System.NonSerialized]
    [HideInInspector]
    public float LastTurnReceivedTime = 0.0f;

    [System.NonSerialized]
    [HideInInspector]
    public float MaxTurnReceivedTime = 0.0f;

    [System.NonSerialized]
    [HideInInspector]
    public bool NeedToRecoveryTurnData = false;

    [System.NonSerialized]
    [HideInInspector]
    public bool IsAutoMode = false;   // 값 세팅은 해당 턴 시점에서 관리한다.(송수신 서버맵핑 데이터쪽은 속도가 느림)    

    [System.NonSerialized]
    [HideInInspector]
    public bool IsBattleLoading = false;

    [System.NonSerialized]
    [HideInInspector]
    public StageMakerType mStageMakerType;

    [HideInInspector]
    public int mBattleStartTick;

    // 네트워크에서 수신 받은 전투 데이터 목록
    [HideInInspector]
    public List<SBC_PVP_TURN_DATA_NTF> TurnDataList;    

    // 현재 전투 형태
    public eBattleType mBattleType;

    // 현재 전투 상태
    [System.NonSerialized]
    [HideInInspector]
    public NewBattleMaster.BattleState mBattleState;

    // 마지막 턴 진행 시각
    [System.NonSerialized]
    [HideInInspector]
    public int NetReceivedLastFrame = 0;

    // 네트워크 수신 이벤트 목록
    public List<Protocol> mNetReceivedData = new List<Protocol>();

    // 서버에서 받은 서버틱 시퀀스번호 목록
    public Dictionary<int, int> mTurnSequenceList = new Dictionary<int, int>();

    [System.NonSerialized]
    public bool IsPvPEnded = false;	

	// 전투 플레이 시간
    [System.NonSerialized]
	[HideInInspector]
	public float BattlePlayingTime = 0.0f;

    [System.NonSerialized]
    [HideInInspector]
    public float TurnReceivedTime = 0.0f;

    // 마지막 턴까지 가지고 있지 않다면 그만큼 진행을 지연시킨다
    [System.NonSerialized]
    [HideInInspector]
    public bool IsHaveToRepairTurnData = false;

    // 상대 진영의 전장 종료 정보를 받았는지 여부
    [System.NonSerialized]
    public bool IsGetBattleEndState = false;

    #region *** 실시간 PVP - 사용한 스킬버튼 횟수, 트랜스포트 사용횟수, 획득수정 영웅 개봉횟수 ***
    public byte SpecialSkillUseCount;
    public byte TransportUseCount;
    public byte HeroCrystalGetCount;
    #endregion
    
    #region 넷 전투정보 - 시뮬 재생에 소요되는 정보

    [HideInInspector]
    public bool BattleLoadComplete = false;

    [System.NonSerialized]
    [HideInInspector]
    public bool BattleSceneLoadComplete = false;

    // 공격진영 유저 정보
    [HideInInspector]
    public BattleUserData m_AttackerInfo;

    // 방어진영 유저 정보
    [HideInInspector]
    public BattleUserData m_DefenderInfo;

    // 방어진영 영웅 배치 정보 리스트
    [HideInInspector]
    public HeroPlacementList m_DefenderHeroList;

    // 방어진영 수호자 버프 리스트
    [HideInInspector]
    public LongList m_KeeperBuffList;

    // 전투에 승리했을 때 적용되는 BP 값
    [HideInInspector]
    public int m_MaxBattlePoint = 0;

    // 전투에 패배했을 때 적용되는 BP 값
    [HideInInspector]
    public int m_MinBattlePoint = 0;


    #region *** Apply BP according to guild PvP rule ***

    // 리얼 유저가 승리시에 받는 BP
    // 예 : 내가 승리시 30% -> 30을 리턴. 내가 패배시 -> 0 리턴.
    // 상대가 랜덤유저일때는 0을 리턴
    [HideInInspector]
    public int m_RealWinBP = 0;

    // 상대가 랜덤(봇) 유저일 때 공격진영인 내가 승리 시에 받는 BP보정치
    [HideInInspector]
    public int m_ConsecutiveBP = 0;

    // 리얼 유저가 패배시에 받는 BP
    // 예 : 내가 승리시 여기는 -50 리턴.
    //       내가 패배시 여기는 30% -> 30을 리턴.
    // 상대가 랜덤유저일때는 0을 리턴
    [HideInInspector]
    public int m_RealLoseBP = 0;

    #endregion


    // PvE - 진행하는 스테이지 정보
    [NonSerialized]
    [HideInInspector]
    public int PvEStageIndex = 0;


    // GuildWar - 진행하는 스테이지 정보
    [NonSerialized]
    [HideInInspector]
    public int GuildWarStageIndex = 0;


    // 배치가능시 까지 대기시간
    public int BattleWaitArrangeSec = 30;

    // 배치 가능 시간( 단위 : 초 )
    public int BattleArrangableSec = 30;

    // 한 전투당 허용하는 실제 전투시간( 단위 : 초 )
    public int BattlePlayableSec = 180;

    #endregion



    #region 네트워크 전투가 시작된 시점부터 필요함

    // 현재 전투에 투입한 영웅 리스트
    public List<HeroPlacementInfo> PvPUseHeroList = new List<HeroPlacementInfo>();

    // 현재 전투에 투입한 유닛 리스트
    public List<WD_Struct.SoldierInfo> PvPUseSoldierList = new List<WD_Struct.SoldierInfo>();

    // 이동중의 수송중 런타임 수송병 정보 리스트
    public List<RuntimeSoldierInfo> PvPTransportList = new List<RuntimeSoldierInfo>();

    // 건설된 벙커 설치 현황
    public List<PvPBunkerInfo> PvPBunkerList = new List<PvPBunkerInfo>();

    // 유니크 키( 공격 진영에서 배치하는 데이터 )
    [NonSerialized]
    [HideInInspector]
    public short UniqueKey = 20000;

    // 유니크 키( 방어 진영에서 배치하는 데이터 )
    [NonSerialized]
    [HideInInspector]
    public short UniqueKeyForDefender = 25000;

    // 전장내에 등장시키는 오브젝트가 사용하는 유니크 번호 시작값
    [NonSerialized]
    [HideInInspector]
    public int UniqueKeyForBattleObject = 100000;

    // 이벤트 목록
    public List<Protocol> NetEventList = new List<Protocol>();


    // 전장 정보
    [HideInInspector]
    public string szFakePvEStageName = string.Empty;

    // 진행하는 스테이지 번호
    public int CurrentStage = -1;

    // 진행하는 방어 스테이지 번호
    public int CurrentDefenceStage = -1;

    // 스테이지 형태
    [HideInInspector]
    public WD_Define.STAGE_LEVEL_TYPE CurrentStageLeve;

    // 현재 전투에 투입된 영웅 건물 리스트 ( 스테이지가 HALL로 바뀌면 유효하지 않음 )
    public List<BattleBuildingInfo> BattleBuildingList = new List<BattleBuildingInfo>();

    // 리플레이 시점에서 건물의 UniqueKey로 찾아 체력변수를 변경시켜야 한다.
    // 현재 체력 정보 ( 스테이지가 Guild로 바뀌었을 때의 정보처리를 위해 로컬에 갱신시켜준다. )
    public Dictionary<long, int> mBattleGuildBuildingHpList = new Dictionary<long, int>();

    // 원본 길드 HP 정보 ( 길드채널 배정받은 초기 데이터 )
    public GuildStageBDDataList BattleGuildBuildingList = new GuildStageBDDataList();


    // 현재 진행 중인 리플레이 번호 ( 길드심판의 경우 재생 버튼 누를때 쓴다 )
    long CurrentReplayNumber = 1;
    string CurrentReplayURL = string.Empty;


    // 영웅 대여시 대사 음성파일
    [NonSerialized]
    [HideInInspector]
    public string RentedHeroNick = string.Empty;

    // 전투 종료 후 루팅 가능하게 되었는지 여부
    public NFreeSV.NFreeSVFloat BattleDestroyRate = new NFreeSV.NFreeSVFloat();

    // 현재 배치하는 팀 번호
    [HideInInspector]
    public int SelectTeamNumber = 1;

    // 방어자 변경 횟수 텍스트 표기하는 용도
    [NonSerialized]
    [HideInInspector]
    public bool IsFirstDefenderJoin = true;

    // 빌려쓴 영웅인지 여부
    [NonSerialized]
    [HideInInspector]
    public int RentedHeroIndex = 0;

    // 전투가 시작된 시간
    [NonSerialized]
    [HideInInspector]
    public System.DateTime BattleStartDateTime = System.DateTime.Now;    

    [NonSerialized]
    [HideInInspector]
    private System.DateTime AbsoluteTime = new System.DateTime(2999, 12, 31);

    #endregion


    #region ***** 필박스 주말 테스트 *****

    [NonSerialized]
    [HideInInspector]
    public List<RuntimeSoldierInfo> mRuntimeSoldierInfo = new List<RuntimeSoldierInfo>();    

    #endregion


    #region ***** 이벤트에 의해 명령을 내릴수 있는 상태 처리( 클라이언트가 대기중인지 여부 ) *****

    private NFreeSV.NFreeSVByte _IsAttacker = new NFreeSV.NFreeSVByte();

    [NonSerialized]
    [HideInInspector]
    public bool EnableToProcessTurn = false;

    [NonSerialized]
    [HideInInspector]
    public bool StartArrange = false;

    // 배치 가능한지 여부
    [HideInInspector]
    public bool m_EnableToPlacement = false;

    [HideInInspector]
    public bool IsPlaying
    {
        get { return _IsPlaying.get() == (byte)1 ? true : false; }
        set { _IsPlaying.set(value ? (byte)1 : (byte)0); }
    }

    private NFreeSV.NFreeSVByte _IsPlaying = new NFreeSV.NFreeSVByte();

    #endregion


    #region ***** 전투 일시정지 관련 *****

    private float mPauseTime = 0.0f;

    #endregion


    [NonSerialized]
    [HideInInspector]
    public bool IsDefenderJoin;    

    [NonSerialized]
    [HideInInspector]
    public int mAreaType = 0;

    [HideInInspector]
    public bool IsReplayMode = false;

    // 전투 타이머 감소 여부
    [HideInInspector]
    public bool IsDecreaseBattleTimer = false;

    // 퀘스트 체크 완료 여부
    [NonSerialized]
    [HideInInspector]
    public bool IsCheckedQuest = false;

    #endregion



    #region *** Member functions ***

    static NetBattleData mInstance = null;

    public static NetBattleData Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(NetBattleData)) as NetBattleData;
                if (mInstance == null)
                {
                    GameObject inst = Instantiate(Resources.Load("Prefab/Global/NetBattleData")) as GameObject;
                    inst.name = "NetBattleData";
                    DontDestroyOnLoad(inst);
                    mInstance = inst.GetComponent<NetBattleData>();
                }
            }

            return mInstance;
        }
    }

    private void Awake()
    {
        if (mInstance == null || mInstance == this)
        {
            mInstance = this;
            InitializeUniqueKey(true, true);
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
        
    // 실시간 PVP ( 통합안됨 )
    public bool IsNetPvPType()
    {
        return mBattleType == eBattleType.eBattle_NetPvP;
    }

    // 리플레이 아닌 실시간 PVP ( 통합 안됨 )
    public bool IsNetLivePvP()
    {
        if (IsReplayMode)
            return false;

        return mBattleType == eBattleType.eBattle_NetPvP;
    }

    // 기습전 or 테스트 전투
    public bool IsPvPAndTestPvP()
    {
        if (IsReplayMode)
            return false;

        if (mStageMakerType == StageMakerType.Attacker)
            return false;

        if (mBattleType == eBattleType.eBattle_PvP)
            return true;

        if (mBattleType == eBattleType.eBattle_NetPvP)
            return true;

        return false;
    }

    public bool IsSingleTest()
    {
        return (mBattleType == eBattleType.eBattle_SingleTest);
    }

    public bool IsTutorialDefence()
    {
        return (mBattleType == eBattleType.eBattle_TutorialDefence);
    }

    public bool IsTutorialAttack()
    {
        return (mBattleType == eBattleType.eBattle_TutorialAttack);
    }

    public bool IsTutorial()
    {
        return (mBattleType == eBattleType.eBattle_TutorialAttack || mBattleType == eBattleType.eBattle_TutorialDefence);
    }

    // 넷 기본 PVE 이거나 넷 테스트 전투 형태 ( mStageMakerType 이 Attacker 인것으로 구분한다 )
    public bool IsNetPvEType()
    {
        if (IsSingleTest() && mStageMakerType == StageMakerType.Attacker)
            return true;

        return (mBattleType == eBattleType.eBattle_PvE);
    }

    // 넷 방어 PVE 이거나 넷 테스트 전투 형태 ( mStageMakerType 이 Defender 인것으로 구분한다 )
    public bool IsNetDefencePvEType()
    {
        if (Instance.mStageMakerType == StageMakerType.Defender)
            return true;

        return (mBattleType == eBattleType.eBattle_NetDefencePvE);
    }

    // 넷 길드전쟁 전투 형태
    public bool IsNetGuildWarType()
    {
        return (mBattleType == eBattleType.eBattle_GuildWar);
    }

    // 리플레이 전투 형태
    public bool IsReplayType()
    {
        return (mBattleType == eBattleType.eBattle_Replay);
    }

    // 유니크 번호 증가처리
    public short IncrementedUniqueKey(bool bIsDefender = false)
    {
        if (bIsDefender)
            return UniqueKeyForDefender++;

        return UniqueKey++;
    }

    // 유니크 번호 증가처리
    public int IncrementedBattleObjectUniqueKey()
    {
        // 1000000000 넘어간다
        if (UniqueKeyForBattleObject > 1000000000)
            UniqueKeyForBattleObject = 100000;

        return UniqueKeyForBattleObject++;
    }


    // 받아진 턴 데이터 초기화
    public void ClearTurnDataList()
    {
        // 턴 데이터 풀에 다시 저장
        for (int i = 0; i < TurnDataList.Count; i++)
        {
            TurnDataPool.Free(TurnDataList[i]);
        }

        TurnDataList.Clear();
    }

    // 리플레이 종료
    public void CloseReplay()
    {
        // 턴 데이터 초기화
        ClearTurnDataList();

        NetEventList.Clear();
        IsReplayMode = false;
        if (m_kReplayFile != null)
        {
            m_kReplayFile.Close();
            m_kReplayFile = null;
        }
    }

    private void OnDestroy()
    {        
        if (m_kReplayFile != null)
        {
            m_kReplayFile.Close();
            m_kReplayFile = null;
        }
    }

    #endregion



    #region *** 전투 진행 단계 ***

    // 진행 전에 초기화하는 곳 ( 전투 보드 쪽 Open 시점에 들어옴 )
    public void Initialize()
    {        
        TurnReceivedTime = 0.0f;
        RentedHeroNick = "";

        RentedHeroIndex = 0;

        BattlePlayingTime = 0.0f;
        NetReceivedLastFrame = 0;
        BattleLoadComplete = false;

        mBattleState = NewBattleMaster.BattleState.None;
        StartArrange = false;

        EntityMaster.Instance.ChangeTimeScale(1f);
        EnableToProcessTurn = false;
        m_EnableToPlacement = false;

        IsPlaying = false;
        ShowReplayAgain = false;

        BattleState = eBattleState.eState_WaitArrange;

        ProcessForReplay = false;

        MaxTurnReceivedTime = 0.0f;

        SpecialSkillUseCount = 0;
        TransportUseCount = 0;
        HeroCrystalGetCount = 0;

        PvPUseHeroList.Clear();
        PvPUseSoldierList.Clear();
        PvPTransportList.Clear();
        PvPBunkerList.Clear();
    }


    // 유니크 번호 초기화 ( Lobby, Town 씬에서 배틀관련된 번호 초기화시 호출 )
    public void InitializeUniqueKey(bool bInitAttacker, bool bInitDefender)
    {
        if (bInitAttacker)
        {
            UniqueKey = 20000;
        }

        if (bInitDefender)
        {
            UniqueKeyForDefender = 25000;
            UniqueKeyForBattleObject = 100000;
        }
    }

    // 전장 종료시 이전 전투 리소스가 남지 않도록 깔끔하게 처리
    public void Release()
    {
        GameData.Instance.CurrentDefenderSkillGauge = 0.0f;
        AdvancePvPData.Instance.Release();

        // 탐색 타겟 타입
        mAreaType = 0;

        // PvE 급습전 여부 플래그
        m_IsPvPBot.set(0);

        // 실시간 유저만 강탈 사용할 수 있도록 플래그 선언용
        IsDefenderJoin = false;

        // 체크 완료처리
        IsCheckedQuest = false;

        IsHaveToRepairTurnData = false;
        mTurnRequestedList.Clear();
        mCheckRequestTime = 0.0f;
        mCheckEmptyTime = 0.0f;

        // 진행 틱 초기화
        EntityMaster.Instance.InitializeFrame(0);

        // 턴 번호 초기화
        mTurnSequenceList.Clear();

        // 메인 프래임 Update 관리 타입
        NeedToRecoveryTurnData = false;

        // 전투 시작후부터 줄어든다
        IsDecreaseBattleTimer = true;

        // 방어자 변경 횟수 여부
        IsFirstDefenderJoin = true;

        IsAutoMode = false;

        // 턴 정보/이벤트 정보 제거
        ClearTurnDataList();
        NetEventList.Clear();
        mNetReceivedData.Clear();

        // 전투시간 초기화
        BattlePlayingTime = 0.0f;

        // 전투마다 턴수 받아지는 시간 초기화
        MaxTurnReceivedTime = 0.0f;

        // 방어진영 스테이지 트리거 초기화
        StageTriggerController.Instance.Release();

        DefencePvEController.Instance.Release();

        // 투사체 클리어
        BulletManager.Instance.ClearBullets();

        EntityMaster.Instance.ChangeUpdateType(EntityMaster.UpdateType.Normal);

        // 유니크 번호 초기화
        InitializeUniqueKey(true, true);
    }


    // 정보 보유만 하고 있는지 여부
    public bool IsExistTurnData(int iTurnData)
    {
        return mTurnSequenceList.ContainsKey(iTurnData);
    }

    // 전투 시작처리
    public void BattleStart(int SeedValue)
    {
        EntityMaster.Instance.SetPauseGame(false);

        GameCore.Utility.SetRandomSeed(SeedValue);

        IsDecreaseBattleTimer = true;

        NewBattleMaster.Instance.ChangeBattleState(NewBattleMaster.BattleState.Battle, false);

        Instance.IsPlaying = true;

        // 전투가 시작된 시점 기록
        EntityMaster.Instance.DebugLogicUpdateSequence();
        EntityMaster.Instance.GameStartedFrame = EntityMaster.Instance.CurrentFrame;
    }

    // 전투 종료 처리
    public void BattleEnd()
    {
        if (LandCamera.Instance != null)
            LandCamera.Instance.ChangeNormalCamera();

        Release();
        AsyncSocket.Instance.SetDefaultValueSendAfterAck();
    }

    // 서버에서 받은 이벤트 추가
    public void RegisterEvent(Protocol kProtocol)
    {
        NetEventList.Add(kProtocol);        
    }

    // 최대 틱 확인
    public void CheckMaxServerFrame(int Frame)
    {
        if (!mTurnSequenceList.ContainsKey(Frame))
        {
            mTurnSequenceList.Add(Frame, Frame);
        }

        if (EntityMaster.Instance.GetMaxServerFrame() < Frame)
        {
            EntityMaster.Instance.SetMaxServerFrame(Frame);

            // 최대틱 받았던 시각 기록
            MaxTurnReceivedTime = Time.realtimeSinceStartup;
        }
    }

    #endregion




    #region *** Process protocol packet receive ***

    // 전장투입 정보
    public bool Process_SBC_INVASION_NTF(Protocol kProtocol)
    {
        if (kProtocol.repository_id().CompareTo(PROTOCOL_SBC_INVASION_NTF) != 0)
            return false;


        EntityMaster.Instance.InitializeFrame(0);

        // 기본값 -  감염 될 수 있는 요소 제거
        NetBattleData.Instance.InitializeUniqueKey(true, true);


        // 아직 필요한 테이블이 로딩되지 않았으면 로딩한다
        TableManager.LoadTable();


        // 이전 전투 리소스 정리
        Initialize();

        // 전투 종료 플래그 초기화
        IsPvPEnded = false;

        SBC_INVASION_NTF kCommand = (SBC_INVASION_NTF)kProtocol;

        // 기본 정보 복사
        Instance.m_AttackerInfo = kCommand.m_AttackerInfo;
        Instance.m_DefenderInfo = kCommand.m_DefenderInfo;
        Instance.m_DefenderHeroList = kCommand.m_kDefenderHeroList;
        Instance.m_MaxBattlePoint = kCommand.m_nWinBattlePoint;
        Instance.m_MinBattlePoint = kCommand.m_nDefeatBattlePoint;

        Instance.m_IsPvPBot.set(kCommand.m_IsBot);
        if (kCommand.m_IsBot > 0)
            UserDataManager.Instance.VisitUser.IsBot = 1;
        else
            UserDataManager.Instance.VisitUser.IsBot = 0;

        // 유닛 진행 간격( 60이나 30으로 들어온다 )
        EntityMaster.Instance.FrameInterval = kCommand.m_fBattleTick;


        // 내가 공격진영인지 체크
        if (UserDataManager.Instance.GetMyNick() == m_AttackerInfo.m_szUserNick)
        {
            IsAttacker = true;
        }
        else
        {
            IsAttacker = false;
        }


        // 로컬 기습전 모드 설정
        if (AdvancePvPData.Instance.UseAdvancePvP && IsAttacker)
        {
            AdvancePvPData.Instance.mIsPvPSingleMode.set(kCommand.m_IsRealtimeBattle == 0 ? (byte)1 : (byte)0);
        }
        else
        {
            AdvancePvPData.Instance.mIsPvPSingleMode.set(0);
        }

        // 건물 정보 리스트
        if (BattleBuildingList != null)
        {
            BattleBuildingList.Clear();
        }

        Instance.m_AttackerCityHallLevel = kCommand.m_byAttackerCityHallLevel;

        // Store current(before plunder) resources
        UserDataManager.Instance.PvPPlunderableGold = kCommand.m_nPlunderableGold;
        UserDataManager.Instance.PvPPlunderableManaStone = kCommand.m_nPlunderableManaStone;
        UserDataManager.Instance.PvPPlunderableSoul = kCommand.m_nPlunderableSoul;

        for (int i = 0; i < kCommand.m_kBuildingList.elementVector.Count; i++)
        {
            BattleBuildingInfo kServerBuilding = new BattleBuildingInfo();
            kServerBuilding.LoadFromProtocol(kCommand.m_kBuildingList.elementVector[i]);

            BattleBuildingList.Add(kServerBuilding);

            // 방어측의 기본 건물 레벨 체크
            if (TableManager.GetBuildingBaseByTableIndex(kServerBuilding.m_nBuildingIdx).BuildingType == "BT_CITYHALL")
            {
                Instance.m_DefenderCityHallLevel = TableManager.GetBuildingLevel(kServerBuilding.m_nBuildingIdx);
            }
        }

        // 채굴기 정보 리스트
        for (int i = 0; i < kCommand.m_kResourceBDList.elementVector.Count; i++)
        {
            int iUniqueKey = kCommand.m_kResourceBDList.elementVector[i].m_nUniqueKey;
            BattleBuildingInfo kServerBuilding = BattleBuildingList.Find(x => x.m_nUniqueKey == iUniqueKey);
            if (kServerBuilding != null)
            {
                kServerBuilding.LoadFromProtocol(kCommand.m_kResourceBDList.elementVector[i]);
            }
        }

        // 벙커 정보 리스트
        for (int i = 0; i < kCommand.m_kBunkerBDList.elementVector.Count; i++)
        {
            int iUniqueKey = kCommand.m_kBunkerBDList.elementVector[i].m_nUniqueKey;
            BattleBuildingInfo kServerBuilding = BattleBuildingList.Find(x => x.m_nUniqueKey == iUniqueKey);
            if (kServerBuilding != null)
            {
                kServerBuilding.LoadFromProtocol(kCommand.m_kBunkerBDList.elementVector[i]);
            }
        }


        // 내가 방어진영인지 체크
        IsAttacker = (Instance.m_DefenderInfo.m_szUserNick.CompareTo(UserDataManager.Instance.GetMyRealNick()) == 0) ? false : true;

        GameCore.Utility.SetRandomSeed(1024);

        ProcessForReplay = true;

        EnableToProcessTurn = false;

        Instance.mBattleType = eBattleType.eBattle_NetPvP;
        LevelLoadManager.SceneType = LoadingSceneType.Loading_BattlePvP;

        if (IsReplayMode == false && IsAttacker == false)
        {
            UserDataManager.Instance.Existed = 1;
        }
                
        if (GlobalData.Instance.IsUseMergeTownBattleScene)
        {
            TerrainManager.Instance.OnPlayTerrainClose(false);


            if (Instance.IsReplayMode)
            {
                // 혹시라도 리플레이 모드 진입하면 처리한다
                EntityMaster.Instance.InitializeFrame(1);
            }
        }
        else
        {
            // Load battle scene ( Scene name : NewBattle)
            LevelLoadManager.LoadLevel("NewBattle");
        }

        BattleSceneLoadComplete = false;

        return true;
    }

    #endregion



    #region *** Need To Receieved Turn Data ***
    void Update()
    {
        bool bEnough = true;


        if (mBattleState >= NewBattleMaster.BattleState.BattleAni)
        {
            bEnough = false;
        }

        if (IsReplayMode || IsNetPvPType() == false || ObjectManager.Instance.IsCommonPopupShowing() ||
            GlobalData.Instance.IsTownScene || !bEnough || GlobalData.Instance.IsFriendTownScene == true)
        {
            mCheckEmptyTime = Time.realtimeSinceStartup;
            mCheckRequestTime = Time.realtimeSinceStartup;
            return;
        }

        if (NewBattleUI_Base.Instance == null || NewBattleUI_Base.Instance.IsQuitFromBattle)
        {
            return;
        }

        // 차례차례 요청.
        DoRequestNotReceivedTurn();

        // 625 이슈 관련해서 체크
        if (CheckEmptyEvent() == false)
        {
            ObjectManager.Instance.ShowPopupGoToLogin(TableManager.GetETCString(350002498, eRegionCode.NONE), TableManager.GetETCString(350002502, eRegionCode.NONE));
        }
    }


    // 못받은 턴을 요청한다.    
    void DoRequestNotReceivedTurn()
    {
        if (AsyncSocket.Instance.IsConnected() == false)
        {
            return;
        }
        if (GlobalData.Instance.IsLogin == false)
        {
            return;
        }

        // 여기는 연결이 끊어졌을 때 요청하지 않습니다. 리플레이 의미가 없기 떄문입니다.
        if (IsReplayMode)
        {
            return;
        }

        if (Time.realtimeSinceStartup - mCheckRequestTime > 1)
        {
            if (Instance.IsPvPEnded == false && EntityMaster.Instance.CurrentFrame + 10 <= EntityMaster.Instance.GetMaxServerFrame()
                && IsExistTurnData(EntityMaster.Instance.CurrentFrame + 1) == false)
            {
                RequestTurnData(EntityMaster.Instance.CurrentFrame + 1);
            }

            mCheckRequestTime = Time.realtimeSinceStartup;
        }
    }

    List<int> mTurnRequestedList = new List<int>();

    void RequestTurnData(int iSeq)
    {
        if (mTurnRequestedList.Contains(iSeq))
        {
            return;
        }

        mTurnRequestedList.Add(iSeq);

        AsyncSocketBase.Send_Process kSendProc = null;
        AsyncSocketBase.Recv_Process kRecvProc = null;
        AsyncSocketBase.Error_Process kErrorProc = null;


        kSendProc = (AsyncSocketBase.Recv_Process recv_proc) =>
        {
            CBS_PVP_TURN_DATA_REQ kCommand = CBS_PVP_TURN_DATA_REQ.CreateInstance();
            kCommand.m_nSeq = iSeq;
            AsyncSocket.Instance.Send(kCommand, recv_proc);
        };


        kRecvProc = (object protocol) =>
        {
            Protocol kProtocol = (Protocol)protocol;

            if (kProtocol as SBC_PVP_TURN_DATA_ACK != null)
            {
                SBC_PVP_TURN_DATA_ACK kCommand = kProtocol as SBC_PVP_TURN_DATA_ACK;

                // 틱 데이터
                SBC_PVP_TURN_DATA_NTF kCmdResult = new SBC_PVP_TURN_DATA_NTF();
                kCmdResult.m_TurnData = kCommand.m_TurnData;

                // 마치 받은것처럼 처리.
                AsyncSocket.Instance.GetBattleParser().ParseSBC_PVP_TURN_DATA_NTF(kCmdResult, AsyncSocket.Instance);
                mTurnRequestedList.Remove(iSeq);
            }
            else if (kProtocol as SBC_PVP_TURN_DATA_NAK != null)
            {
                // 틱 데이터
                SBC_PVP_TURN_DATA_NTF kCmdResult = new SBC_PVP_TURN_DATA_NTF();
                kCmdResult.m_TurnData.m_nTurnSeq = iSeq;
                kCmdResult.m_TurnData.m_nTag = 0;

                // 마치 받은것처럼 처리. 더미데이터를 넣은 것이라 틱만 진행하면 된다.
                AsyncSocket.Instance.GetBattleParser().ParseSBC_PVP_TURN_DATA_NTF(kCmdResult, AsyncSocket.Instance);
                mTurnRequestedList.Remove(iSeq);
            }
        };

        kErrorProc = (System.Exception error) =>
        {
            mTurnRequestedList.Remove(iSeq);
        };

        AsyncSocket.Instance.AsyncProcess(kSendProc, kRecvProc, kErrorProc);
    }

    float mCheckRequestTime = 0.0f;
    float mCheckEmptyTime = 0.0f;
    //  기아 문제 해결
    bool CheckEmptyEvent()
    {
        // 살펴볼 기준 간격
        if (Time.realtimeSinceStartup - mCheckEmptyTime > 20.0f)
        {
            if (EntityMaster.Instance.CurrentFrame + 10 <= EntityMaster.Instance.GetMaxServerFrame() &&            // 현재 틱보다 10 앞서 있는 서버틱 번호가 있는데 &&
                IsExistTurnData(EntityMaster.Instance.CurrentFrame + 1) == false)     // 우리에게 마저 가져야할 턴 데이터가 없을 경우
            {
                // 이전에 전투 배치후 진행하다가 느려 배치하지 못한 상황.
                return true;
            }
            else
                mCheckEmptyTime = Time.realtimeSinceStartup;
        }

        return true;
    }
    #endregion



    #region Packet SMC 단계

    // 배치단계. 공수 진영을 나누지 않고 기다리는 상태다
    public bool Process_SBC_PVP_STATE_WAIT_NTF(Protocol kProtocol)
    {
        if (kProtocol.repository_id().CompareTo(PROTOCOL_SBC_PVP_STATE_WAIT_NTF) != 0)
            return false;

        // 시간 체크 합니다.
        SBC_PVP_STATE_WAIT_NTF kCommand = (SBC_PVP_STATE_WAIT_NTF)kProtocol;

        if (IsReplayMode == false && EntityMaster.Instance.CurrentFrame < kCommand.m_nTickTime && Instance.IsPvPEnded == false)
        {
            EntityMaster.Instance.InitializeFrame(kCommand.m_nTickTime);
        }

        if (GetTickTime(kCommand.m_nTickTime) == EntityMaster.Instance.CurrentFrame)
        {
            if (IsAttacker && AsyncSocket.Instance.IsConnected())
            {
                // 틱기준 상태 알림
                CBS_PVP_BATTLE_STATE_UPDATE_NTF kCmdResult = CBS_PVP_BATTLE_STATE_UPDATE_NTF.CreateInstance();
                kCmdResult.m_nBattleState = (int)WD_Define.BATTLE_STATE.BTS_WAIT;
                kCmdResult.m_nEventTick = kCommand.m_nTickTime;
                kCmdResult.m_nPlunderedGold = 0;
                kCmdResult.m_nPlunderedMana = 0;
                kCmdResult.m_nPlunderedSoul = 0;
                kCmdResult.m_nDestroyRate = 0;
                AsyncSocket.Instance.Send(kCmdResult);
            }

            // 평상시와 같다.
            return true;
        }
        else
            return false;
    }

    // 배치 단계. 공수 진영을 나누었다
    public bool Process_SBC_PVP_STATE_ARRANGE_NTF(Protocol kProtocol)
    {
        if (kProtocol.repository_id().CompareTo(PROTOCOL_SBC_PVP_STATE_ARRANGE_NTF) != 0)
            return false;

        // 시간 체크 합니다.
        SBC_PVP_STATE_ARRANGE_NTF kCommand = (SBC_PVP_STATE_ARRANGE_NTF)kProtocol;

        if (GetTickTime(kCommand.m_nTickTime) == EntityMaster.Instance.CurrentFrame)
        {
            DebugUtil.LogList.Clear();

            if (IsAttacker && AsyncSocket.Instance.IsConnected())
            {
                // 틱기준 상태 알림
                CBS_PVP_BATTLE_STATE_UPDATE_NTF kCmdResult = CBS_PVP_BATTLE_STATE_UPDATE_NTF.CreateInstance();
                kCmdResult.m_nBattleState = (int)WD_Define.BATTLE_STATE.BTS_ARRANGE;
                kCmdResult.m_nEventTick = kCommand.m_nTickTime;
                kCmdResult.m_nPlunderedGold = 0;
                kCmdResult.m_nPlunderedMana = 0;
                kCmdResult.m_nPlunderedSoul = 0;
                kCmdResult.m_nDestroyRate = 0;
                AsyncSocket.Instance.Send(kCmdResult);
            }

            EnableToProcessTurn = true;
            StartArrange = true;

            // 공방 진영을 나누었다.
            if (IsAttacker)
            {
                NewBattleUI_BattleSetting.Instance.Btn_DoBattle.gameObject.SetActive(false);
                NewBattleUI_BattleSetting.Instance.Btn_UndoPlacement.gameObject.SetActive(false);
            }

            m_EnableToPlacement = true;

            if (!IsReplayMode)
                NewBattleMaster.Instance.ChangeBattleState(NewBattleMaster.BattleState.Arrange, false);

            // 디버그 버튼 서버에 요청시 사용
            EntityMaster.Instance.ArrangeStartedFrame = kCommand.m_nTickTime;

            // 렌더링 진입시 틱을 넘어버려서 전투가 너무 빨리 재생되는 이슈 해결
            if (kCommand.m_nTickTime == 0)
            {
                EntityMaster.Instance.ArrangeStartedFrame++;
            }
            else
            {
                EntityMaster.Instance.ArrangeStartedFrame = kCommand.m_nTickTime;
            }

            this.BattleState = eBattleState.eState_Arrange;
            return true;
        }
        else
            return false;
    }


    // 전투 진행중 종료 알림
    public bool Process_SBC_PVP_USER_OUT_NTF(Protocol kProtocol)
    {
        if (kProtocol.repository_id().CompareTo(PROTOCOL_SBC_PVP_USER_OUT_NTF) != 0)
            return false;

        SBC_PVP_USER_OUT_NTF kCommand = (SBC_PVP_USER_OUT_NTF)kProtocol;

        if (GetTickTime(kCommand.m_nTickTime) == EntityMaster.Instance.CurrentFrame)
        {
            // 전장 초기화
            if (NewBattleMaster.Instance != null)
            {
                if (Instance.IsAttacker == false)
                {
                    // 전투 종료
                    Instance.Initialize();

                    if (Instance.BattleBuildingList != null)
                    {
                        Instance.BattleBuildingList.Clear();
                    }

                    NewBattleUI_InBattle.Instance.OnAttackLeave();
                }
            }

            return true;
        }

        return false;
    }

    int GetTickTime(int nTickTime)
    {
        return nTickTime;
    }


    bool Process_SBC_PVP_STATE_START_EFFECT_NTF(Protocol kProtocol)
    {
        if (kProtocol.repository_id().CompareTo(PROTOCOL_SBC_PVP_STATE_START_EFFECT_NTF) != 0)
            return false;

        // 시간 체크 합니다.
        SBC_PVP_STATE_START_EFFECT_NTF kCommand = (SBC_PVP_STATE_START_EFFECT_NTF)kProtocol;

        if (GetTickTime(kCommand.m_nTickTime) == EntityMaster.Instance.CurrentFrame)
        {
            // 0으로 시작하면 멀티 방어측 데이터와 키 번호가 중복이 된다 ( 멀티시연에서 드러남 )
            InitializeUniqueKey(true, false);
            UniqueKeyForBattleObject = 100000;

            DebugUtil.LogList.Clear();

            // 배치 완료 시점에 어차피 제거되며, 재배치 경우에도 영웅배치 진영 수행시 Clear 하므로 문제가 발생하지 않는다.
            Pathfinder.Instance.ClearReserveAndExist();

            // 변경 : 기존에 제작된 영웅은 제거
            NewBattleUI_BattleSetting.Instance.RemoveAllMadeUnitList();

            // 결과창세팅
            NewBattleUI_Result.Instance.SettingPlacementHero(kCommand.m_kHeroList);

            bool bIsPlayerHero = true;
            if (Instance.IsAttacker && !Instance.IsReplayMode)
                bIsPlayerHero = false;

            IsAutoMode = (kCommand.m_IsAutomode == 1 ? true : false);
            NewBattleMaster.Instance.GenerateCount = 0;
            NewBattleMaster.Instance.GenerateCountForDefender = 0;
            
            PvPUseHeroList.Clear();
            PvPUseSoldierList.Clear();

            for (int i = 0; i < kCommand.m_kHeroList.elementVector.Count; i++)
            {
                short iUnitKey = Instance.IncrementedUniqueKey();
                long iOldUniqueKey = kCommand.m_kHeroList.elementVector[i].m_nHeroUniqueKey;

                // 서버에서 사용한 키 번호를 기준으로 건물 제어관련 처리 자료가 들어온다.
                kCommand.m_kHeroList.elementVector[i].m_nHeroUniqueKey = iUnitKey;

                // 강제로 맞추어지면 곤란하다
                NewBattleUI_BattleSetting.Instance.OnHeroGeneration(kCommand.m_kHeroList.elementVector[i]
                    , iOldUniqueKey, bIsPlayerHero);

                PvPUseHeroList.Add(kCommand.m_kHeroList.elementVector[i]);
            }


            // 투입한 유닛
            for (int i = 0; i < kCommand.m_kSoldierList.elementVector.Count; i++)
            {
                // 유니크 번호 증가
                int iUnitKey = Instance.IncrementedUniqueKey();

                // 인덱스와 판수로 변환 처리 수행
                SoldierPlaceInfo kNewInfo = new SoldierPlaceInfo();
                kNewInfo.LoadFromProtocol(iUnitKey, kCommand.m_kSoldierList.elementVector[i]);

                NewBattleUI_BattleSetting.Instance.OnSoldierGeneration(kNewInfo, false, true, false, false);

                // 인덱스 기준으로 겹치는지 검사한다
                WD_Struct.SoldierInfo kSameSoldier = PvPUseSoldierList.Find( x => x.m_nUnitIndex == kNewInfo.m_nSoldierIndex);

                // 처음 들어가는 경우 
                if (kSameSoldier == null)
                {
                    kSameSoldier = new WD_Struct.SoldierInfo();
                    kSameSoldier.m_nUnitIndex = kNewInfo.m_nSoldierIndex;
                    kSameSoldier.m_nCount = 1;
                    kSameSoldier.m_byLevel = kNewInfo.m_nSoldierLevel;

                    PvPUseSoldierList.Add(kSameSoldier);
                }
                else
                {
                    // 들어있으면 카운트 증가만 시켜준다
                    kSameSoldier.m_nCount = (short)(kSameSoldier.m_nCount +1);
                }
            }


            try
            {
                #region #102773 PVP_START 유닛 갯수 정상 전달되도록 수정

                // 유닛 포함 유닛 종류별로 생성된 숫자를 출력
                WD_Struct.SoldierInfoList kSoldierCountList = new WD_Struct.SoldierInfoList();

                // 현시점에서 1성된 모든 유닛이 로딩되어 있음을 가정
                for (int soldierIdx = 0; soldierIdx < TBL.WD_Soldier.SoldierBase.list.Count; soldierIdx++)
                {
                    WD_Struct.SoldierInfo kAddInfo = new WD_Struct.SoldierInfo();
                    if (TBL.WD_Soldier.SoldierBase.list[soldierIdx].Level != 1)
                        continue;

                    kAddInfo.m_nUnitIndex = TBL.WD_Soldier.SoldierBase.list[soldierIdx].SoldierIndex;
                    kSoldierCountList.elementVector.Add(kAddInfo);
                }

                // 관전자 전투시 유닛목록은 여전히 모두 가지고 있지만 서버맵 데이터 처리쪽이 이상해서
                // 발생하는 로그 자료이므로, 최대한 여분을 만들어서 넘겨준다.
                for (int iNumber = kSoldierCountList.elementVector.Count; iNumber < 10; iNumber++)
                {
                    kSoldierCountList.elementVector.Add(new WD_Struct.SoldierInfo());
                }

                for (int i = 0; i < kCommand.m_kSoldierList.elementVector.Count; i++)
                {
                    WD_Struct.SoldierPlacementInfo kSoldier = kCommand.m_kSoldierList.elementVector[i];

                    int iSoldierIndex = 0;
                    byte iSoldierLevel = 0;

                    TableManager.MakeSoldierInfoByAutoIndex(kSoldier.m_nSoldierAutoIndex, ref iSoldierIndex, ref iSoldierLevel);

                    WD_Struct.SoldierInfo kTableInfo = kSoldierCountList.elementVector.Find(x => x.m_nUnitIndex == iSoldierIndex);
                    if (kTableInfo != null)
                    {
                        kTableInfo.m_nCount++;
                        kTableInfo.m_byLevel = iSoldierLevel;
                    }
                }


                string szEnemy = Instance.m_AttackerInfo.m_szUserNick;
                if (IsAttacker)
                    szEnemy = Instance.m_DefenderInfo.m_szUserNick;

                PjwdLogUtility.Battle_Ready_PvP(szEnemy, kCommand.m_kHeroList, kSoldierCountList);

                #endregion
            }
            catch (System.Exception)
            {
                // Log 변환 실패
            }

            NewBattleUI_BattleSetting.Instance.OnBattleStart(EntityMaster.Instance.CurrentFrame);
            
            return true;
        }
        return false;
    }


    bool Process_SBC_PVP_STATE_BATTLE_NTF(Protocol kProtocol)
    {
        if (kProtocol.repository_id().CompareTo(PROTOCOL_SBC_PVP_STATE_BATTLE_NTF) != 0)
            return false;

        // 시간 체크 합니다.
        SBC_PVP_STATE_BATTLE_NTF kCommand = (SBC_PVP_STATE_BATTLE_NTF)kProtocol;

        if (GetTickTime(kCommand.m_nTickTime) == EntityMaster.Instance.CurrentFrame)
        {
            if (IsAttacker && AsyncSocket.Instance.IsConnected())
            {
                // 틱기준 상태 알림
                CBS_PVP_BATTLE_STATE_UPDATE_NTF kCmdResult = CBS_PVP_BATTLE_STATE_UPDATE_NTF.CreateInstance();
                kCmdResult.m_nBattleState = (int)WD_Define.BATTLE_STATE.BTS_BATTLE;
                kCmdResult.m_nEventTick = kCommand.m_nTickTime;
                kCmdResult.m_nPlunderedGold = 0;
                kCmdResult.m_nPlunderedMana = 0;
                kCmdResult.m_nPlunderedSoul = 0;
                kCmdResult.m_nDestroyRate = 0;
                AsyncSocket.Instance.Send(kCmdResult);

                mBattleStartTick = kCmdResult.m_nEventTick;
            }

            NewBattleMaster.Instance.OnRealBattleStart(kCommand.m_SeedValue);
            return true;
        }
        else
            return false;
    }

    public bool Process_SBC_PVP_BATTLE_RESULT_ACK(Protocol kProtocol)
    {
        if (kProtocol.repository_id().CompareTo(PROTOCOL_SBC_PVP_BATTLE_RESULT_ACK) != 0)
            return false;

        // 전장 종료시 이전 전투 리소스 정리 보류
        GlobalData.Instance.BackButtonLock = true;

        if( Instance != null)
            Instance.IsGetBattleEndState = true;

        // 시간 체크 합니다.
        SBC_PVP_BATTLE_RESULT_ACK kCommand = (SBC_PVP_BATTLE_RESULT_ACK)kProtocol;

        // 결과 체크
        bool bDestroyResult = false;
        if (!Instance.IsAttacker && Instance.BattleDestroyRate.get() < 50.0f)
        {
            // 방어측 획득
            bDestroyResult = true;
        }
        else if (Instance.IsAttacker && Instance.BattleDestroyRate.get() >= 50.0f)
        {
            // 공격측 획득
            bDestroyResult = true;
        }

        if (GetTickTime(kCommand.kBattleResultInfo.m_nTickTime) == EntityMaster.Instance.CurrentFrame)
        {
            if (Instance.IsReplayMode == false)
            {
                // 점령 해제
                UserDataManager.Instance.Existed = 0;

                if (Instance.IsAttacker)
                {
                    NewBattleUI_Result.Instance.SettingResultForPvPAttacker(kCommand.kBattleResultInfo, Instance.IsAttacker, true);
                }

                // 보정 루팅치를 적용하고, 보상량을 구해본다.
                int iPlunderGold = 0;
                int iPlunderManaStone = 0;
                int iPlunderSoul = 0;

                if (Instance.IsAttacker && Instance.IsNetPvPType())
                {
                    // #82678 SBC_PVP_BATTLE_RESULT_ACK 상에서 오는 획득 수 정보는 적용시 클램핑이 필요없음. SendAfterAck에서 클램핑 됨.(나에게 이 패킷이 오면 이미 상대에게 반영된 상황)

                    iPlunderGold = kCommand.kBattleResultInfo.m_kAcquireResourceInfo.m_nAcquireGold;
                    if (iPlunderGold + UserDataManager.Instance.GetGold() > UserDataManager.Instance.GetMaxGold())
                    {
                        iPlunderGold = UserDataManager.Instance.GetMaxGold() - UserDataManager.Instance.GetGold();
                    }

                    iPlunderManaStone = kCommand.kBattleResultInfo.m_kAcquireResourceInfo.m_nAcquireManaStone;
                    if (iPlunderManaStone + UserDataManager.Instance.GetManaStone() > UserDataManager.Instance.GetMaxManaStone())
                    {
                        iPlunderManaStone = UserDataManager.Instance.GetMaxManaStone() - UserDataManager.Instance.GetManaStone();
                    }

                    iPlunderSoul = kCommand.kBattleResultInfo.m_kAcquireResourceInfo.m_nAcquireSoul;
                    if (iPlunderSoul + UserDataManager.Instance.GetSoul() > UserDataManager.Instance.GetMaxSoul())
                    {
                        iPlunderSoul = UserDataManager.Instance.GetMaxSoul() - UserDataManager.Instance.GetSoul();
                    }
                }

                // 로그 분석용 기본정보 가져오기
                UserDataInfo kCurrentUser = UserDataManager.Instance.GetUserData();

                // 업데이트 수행
                UserDataManager.Instance.SetUserPoint(kCommand.kPointInfo, false);

                // 자원증감 로그
                string szDetail = "AttackerIdentity[" + kCommand.m_kBattleHistory.m_nAttackerIdentity + "] DefenderIdentity["
                                                        + kCommand.m_kBattleHistory.m_nDefenderIdentity + "]";

                PjwdLogUtility.AssetVariance(kCurrentUser, SolriTroLogAsset.AssetVarianceType.BattleResult_PvPAttacker, szDetail);

                UserDataManager.Instance.SetMiniGamePoint(kCommand.m_nTotMiniGamePoint);

                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.ReflashUserDataView();
                }

                // 전투 결과 기록
                if (UserDataManager.Instance != null)
                {
                    UserDataManager.Instance.MyBattleHistoryList.elementVector.Add(kCommand.m_kBattleHistory);

                    // 결과창 타이머 갱신 체크
                    bool bExisted = false;
                    for (int i = 0; i < UserDataManager.Instance.BattleMsgTimeInfoList.Count; i++)
                    {
                        if (UserDataManager.Instance.BattleMsgTimeInfoList[i].BattleNumber == kCommand.m_kBattleHistory.m_nBattleNumber)
                        {
                            bExisted = true;
                            UserDataManager.Instance.BattleMsgTimeInfoList[i].EndBattleTime = AbsoluteTime.Subtract(System.DateTime.Now);
                        }
                    }

                    if( bExisted == false)
                    {
                        BattleMsgTimeInfo kBMT = new BattleMsgTimeInfo();
                        kBMT.BattleNumber = kCommand.m_kBattleHistory.m_nBattleNumber;
                        kBMT.EndBattleTime = AbsoluteTime.Subtract(System.DateTime.Now);
                        UserDataManager.Instance.BattleMsgTimeInfoList.Add(kBMT);
                    }
                }

                // 리플레이, PvE에서 Alert만 필요
                GlobalData.Instance.IsAfterBattle = true;

                // 획득 결과 표시
                NewBattleUI_Plunder.Instance.Ctrl_PvPGain.ShowLog();

                // 이벤트를 먼저 받아 쌓여있을 가능성이 있으니, 마지막 탈취결과를 받았을 때 모두 처리
                if (kCommand.kBattleResultInfo.m_kAddRewardInfo.m_nAddRewardHeroIndex > 0)
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_GET_AMOUNT, kCommand.kBattleResultInfo.m_kAddRewardInfo.m_nAddRewardHeroIndex, 1);
                


                // 퀘스트
                if (Instance.IsAttacker && Instance.IsNetPvPType())
                {
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_GOLD_GETLOOT_AMOUNT, 0, iPlunderGold);
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_MANASTONE_GETLOOT_AMOUNT, 0, iPlunderManaStone);
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_SOUL_GETLOOT_AMOUNT, 0, iPlunderSoul);
                    
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_PVP_OFFENSIVEPLAY_AMOUNT, 0, 1);
                    
                    if (bDestroyResult == true)
                    {
                        QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_PVP_OFFENSIVEWIN_AMOUNT, 0, 1);
                    }
                }


                QuestManager.Instance.CheckNewQuests();

                // 전투 결과 로그
                PjwdLogUtility.Battle_Result_PvP_Attacker(kCommand);

                Instance.Initialize();

                if (Instance.BattleBuildingList != null)
                {
                    Instance.BattleBuildingList.Clear();
                }

                BulletManager.Instance.ClearBullets();
            }
            else
            {
                Instance.Initialize();

                if (Instance.BattleBuildingList != null)
                {
                    Instance.BattleBuildingList.Clear();
                }
                BulletManager.Instance.ClearBullets();

                // 다시보기 버튼 보여준다
                BattleReplayUIViewController.Instance.ShowReplayAgainBtn();
            }

            return true;
        }
        return false;
    }



    public bool Process_SBC_PVP_BATTLE_RESULT_NTF(Protocol kProtocol)
    {
        if (kProtocol.repository_id().CompareTo(PROTOCOL_SBC_PVP_BATTLE_RESULT_NTF) != 0)
            return false;

        // 전장 종료시 이전 전투 리소스 정리 보류
        GlobalData.Instance.BackButtonLock = true;

        if (Instance != null)
            Instance.IsGetBattleEndState = true;

        // 시간 체크 합니다.
        SBC_PVP_BATTLE_RESULT_NTF kCommand = (SBC_PVP_BATTLE_RESULT_NTF)kProtocol;

        // 결과 체크
        bool bDestroyResult = false;
        if (!Instance.IsAttacker && Instance.BattleDestroyRate.get() < 50.0f)
        {
            // 방어측 획득
            bDestroyResult = true;
        }
        else if (Instance.IsAttacker && Instance.BattleDestroyRate.get() >= 50.0f)
        {
            // 공격측 획득
            bDestroyResult = true;
        }

        if (GetTickTime(kCommand.kBattleResultInfo.m_nTickTime) == EntityMaster.Instance.CurrentFrame)
        {
            if (Instance.IsReplayMode == false)
            {
                // 점령 해제
                UserDataManager.Instance.Existed = 0;

                if (!Instance.IsAttacker)
                {
                    NewBattleUI_Result.Instance.SettingResultForPvPDefender(kCommand.kBattleResultInfo, Instance.IsAttacker, true);
                }


                // 보정 루팅치를 적용하고, 보상량을 구해본다.
                int iPlunderGold = 0;
                int iPlunderManaStone = 0;
                int iPlunderSoul = 0;

                if (Instance.IsAttacker && Instance.IsNetPvPType())
                {
                    // #82678 SBC_PVP_BATTLE_RESULT_ACK 상에서 오는 획득 수 정보는 적용시 클램핑이 필요없음. SendAfterAck에서 클램핑 됨.(나에게 이 패킷이 오면 이미 상대에게 반영된 상황)

                    iPlunderGold = kCommand.kBattleResultInfo.m_kAcquireResourceInfo.m_nAcquireGold;
                    if (iPlunderGold + UserDataManager.Instance.GetGold() > UserDataManager.Instance.GetMaxGold())
                    {
                        iPlunderGold = UserDataManager.Instance.GetMaxGold() - UserDataManager.Instance.GetGold();
                    }

                    iPlunderManaStone = kCommand.kBattleResultInfo.m_kAcquireResourceInfo.m_nAcquireManaStone;
                    if (iPlunderManaStone + UserDataManager.Instance.GetManaStone() > UserDataManager.Instance.GetMaxManaStone())
                    {
                        iPlunderManaStone = UserDataManager.Instance.GetMaxManaStone() - UserDataManager.Instance.GetManaStone();
                    }

                    iPlunderSoul = kCommand.kBattleResultInfo.m_kAcquireResourceInfo.m_nAcquireSoul;
                    if (iPlunderSoul + UserDataManager.Instance.GetSoul() > UserDataManager.Instance.GetMaxSoul())
                    {
                        iPlunderSoul = UserDataManager.Instance.GetMaxSoul() - UserDataManager.Instance.GetSoul();
                    }
                }

                // 로그 분석용 기본정보 가져오기
                UserDataInfo kCurrentUser = UserDataManager.Instance.GetUserData();

                // 업데이트 수행
                UserDataManager.Instance.SetUserPoint(kCommand.kPointInfo, false);

                // 자원증감 로그
                string szDetail = "AttackerIdentity[" + kCommand.m_kBattleHistory.m_nAttackerIdentity + "] DefenderIdentity["
                                                        + kCommand.m_kBattleHistory.m_nDefenderIdentity + "]";

                PjwdLogUtility.AssetVariance(kCurrentUser, SolriTroLogAsset.AssetVarianceType.BattleResult_PvPDefender, szDetail);

                UserDataManager.Instance.SetMiniGamePoint(kCommand.m_nTotMiniGamePoint);

                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.ReflashUserDataView();
                }

                // 전투 결과 기록
                if (UserDataManager.Instance != null)
                {
                    UserDataManager.Instance.MyBattleHistoryList.elementVector.Add(kCommand.m_kBattleHistory);

                    // 결과창 타이머 갱신 체크
                    bool bExisted = false;
                    for (int i = 0; i < UserDataManager.Instance.BattleMsgTimeInfoList.Count; i++)
                    {
                        if (UserDataManager.Instance.BattleMsgTimeInfoList[i].BattleNumber == kCommand.m_kBattleHistory.m_nBattleNumber)
                        {
                            bExisted = true;
                            UserDataManager.Instance.BattleMsgTimeInfoList[i].EndBattleTime = AbsoluteTime.Subtract(System.DateTime.Now);
                        }
                    }

                    if (bExisted == false)
                    {
                        BattleMsgTimeInfo kBMT = new BattleMsgTimeInfo();
                        kBMT.BattleNumber = kCommand.m_kBattleHistory.m_nBattleNumber;
                        kBMT.EndBattleTime = AbsoluteTime.Subtract(System.DateTime.Now);
                        UserDataManager.Instance.BattleMsgTimeInfoList.Add(kBMT);
                    }
                }

                // 리플레이, PvE에서 Alert만 필요
                GlobalData.Instance.IsAfterBattle = true;

                // 획득 결과 표시
                NewBattleUI_Plunder.Instance.Ctrl_PvPGain.ShowLog();


                // 퀘스트
                if (Instance.IsAttacker && Instance.IsNetPvPType())
                {
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_GOLD_GETLOOT_AMOUNT, 0, iPlunderGold);
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_MANASTONE_GETLOOT_AMOUNT, 0, iPlunderManaStone);
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_SOUL_GETLOOT_AMOUNT, 0, iPlunderSoul);

                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_PVP_OFFENSIVEPLAY_AMOUNT, 0, 1);

                    if (bDestroyResult == true)
                    {
                        QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_PVP_OFFENSIVEWIN_AMOUNT, 0, 1);
                    }
                }


                QuestManager.Instance.CheckNewQuests();

                // 전투 결과 로그
                PjwdLogUtility.Battle_Result_PvP_Defender(kCommand);

                Instance.Initialize();

                if (Instance.BattleBuildingList != null)
                {
                    Instance.BattleBuildingList.Clear();
                }

                BulletManager.Instance.ClearBullets();
            }
            else
            {
                Instance.Initialize();

                if (Instance.BattleBuildingList != null)
                {
                    Instance.BattleBuildingList.Clear();
                }
                BulletManager.Instance.ClearBullets();

                // 다시보기 버튼 보여준다
                BattleReplayUIViewController.Instance.ShowReplayAgainBtn();
            }

            return true;
        }
        return false;
    }

    #endregion


    #region 턴 데이터 일괄처리

    // 현재 시퀀스 번호를 확인하여 다음 턴 시퀀스 번호 반환
    public int GetLastSavedFrame()
    {
        if (NetReceivedLastFrame == 0)
        {
            return 0;
        }

        return NetReceivedLastFrame + 1;
    }    

    // 현재 진행된 프래임 번호 반환
    public int GetPrevTurnSeq()
    {
        if (TurnDataList.Count == 0)
        {
            return 0;
        }

        return TurnDataList[TurnDataList.Count - 1].m_TurnData.m_nTurnSeq;
    }


    // 수신한 턴 데이터 처리
    public bool ProcessTurnData()
    {
        // 마지막 처리해야할 프레임이 얼마나 되는지 서버 최대 프레임을 기준으로 체크한다.
        if (IsPvPEnded)
        {
            CheckChangeTimeScale(EntityMaster.Instance.GetMaxServerFrame(), true);
        }


        // 턴 데이터를 처리한다.
        for (int i = 0; i < TurnDataList.Count; i++)
        {
            if (TurnDataList[i].m_TurnData.m_nTurnSeq == EntityMaster.Instance.CurrentFrame)
            {                               // 내가 처리해야하는 틱 번호와 같으면 데이터 처리를 수행한다.
                // 현재 턴에 진행되어야 하는 데이터 처리
                for (int h = 0; h < TurnDataList[i].m_TurnData.BattleTurnDataList.elementVector.Count; ++h)
                {
                    BattleTurnUserData kTurnData = TurnDataList[i].m_TurnData.BattleTurnDataList.elementVector[h];

                    // 바이트데이터로 번역
                    TurnDataArray kWork = new TurnDataArray();
                    TurnEventBase kCmdResult = kWork.ReadTurnData(kTurnData.m_kTurnInfo);

                    switch (kCmdResult.GetEventType())
                    {
                        case TurnEventType.UseDefenceSkill:
                            {


                                if (NewBattleMaster.Instance == null)
                                {
                                    // 해당 로우 레벨 프레임은 리턴하여 다시 처리
                                    return false;
                                }

                                TurnEvent_UseDefenceSkill kCommand = kCmdResult as TurnEvent_UseDefenceSkill;

                                // 방어 스킬 캐릭터를 출현시킨다.
                                SkillController kSkillController = NewBattleUI_InBattle.Instance.GetSkillController(kCommand.HeroIndex, kCommand.SkillIndex);
                                if (kSkillController != null)
                                {
                                    NewBattleUI_InBattle.Instance.OnGenerationDefenceSkill(kSkillController.mHeroIndex, kSkillController.mHeroLevel, kSkillController.mHeroGrade, kSkillController.mHeroTranscendenceLevel, kSkillController.mHeroGemAtkPoint, kSkillController.SkillIndex, TileLayerHelper.Instance.WorldNormalize(kCommand.Position), true);
                                }
                            }
                            break;

                        case TurnEventType.UnitMove:
                            {
                                if (NewBattleMaster.Instance == null)
                                {
                                    // 해당 로우 레벨 프레임은 리턴하여 다시 처리
                                    return false;
                                }

                                TurnEvent_UnitMove kCommand = kCmdResult as TurnEvent_UnitMove;
                                Entity kEntity = EntityMaster.Instance.GetEntityByDBKey(kCommand.UniqueKey);

                                NewBattleUI_InBattle.Instance.OnMovePoint(kEntity
                                , TileLayerHelper.Instance.WorldNormalize(kCommand.SkillPosition)
                                , TileLayerHelper.Instance.WorldNormalize(kCommand.MovePosition)
                                , kCommand.SkillIndex
                                , kCommand.Direction
                                );
                            }
                            break;

                        case TurnEventType.UnitAttack:
                            {
                                if (NewBattleMaster.Instance == null)
                                {
                                    // 해당 로우 레벨 프레임은 리턴하여 다시 처리
                                    return false;
                                }

                                TurnEvent_UnitAttack kCommand = kCmdResult as TurnEvent_UnitAttack;
                                Entity kEntity = EntityMaster.Instance.GetEntityByDBKey(kCommand.UniqueKey);
                                Entity kEntityEnemy = EntityMaster.Instance.GetEntityByDBKey(kCommand.EnemyKey);

                                NewBattleUI_InBattle.Instance.OnAttackEnemy(kEntity, kEntityEnemy, Vector3.zero, kCommand.SkillIndex, kCommand.Direction);
                            }
                            break;

                        case TurnEventType.UnitUseSkill:
                            {
                                if (NewBattleMaster.Instance == null)
                                {
                                    // 해당 로우 레벨 프레임은 리턴하여 다시 처리
                                    return false;
                                }

                                TurnEvent_UseSkill kCommand = kCmdResult as TurnEvent_UseSkill;
                                Entity kEntity = EntityMaster.Instance.GetEntityByDBKey(kCommand.UniqueKey);

                                if (kEntity is HeroUnit)
                                {
                                    HeroUnit kHero = kEntity as HeroUnit;
                                    if (kCommand.SkillSlotNum == -1)
                                    {
                                        kHero.CancelSkill();
                                    }
                                    else
                                    {
                                        kHero.SetNextSkill(kCommand.SkillSlotNum, false);
                                    }
                                }
                                else if (kEntity is GimmickBuilding)    // 건물 스킬( 공습 등 )
                                {
                                    GimmickBuilding kGimmick = kEntity as GimmickBuilding;
                                    kGimmick.SetNextSkill(kCommand.SkillSlotNum);
                                }
                            }
                            break;

                        case TurnEventType.HeroAutoMode:
                            {
                                if (NewBattleMaster.Instance == null)
                                {
                                    // 해당 로우 레벨 프레임은 리턴하여 다시 처리
                                    return false;
                                }

                                TurnEvent_ChangeAutoMode kCommand = kCmdResult as TurnEvent_ChangeAutoMode;

                                NewBattleUI_InBattle.Instance.OnChangeAutoMode(kCommand.Team, kCommand.IsAutoMode, false, true);
                            }
                            break;

                        case TurnEventType.UseEmoticon:
                            {
                                if (BattleEmoticonUIViewController.Instance == null)
                                {
                                    return false;
                                }

                                TurnEvent_UseEmoticon kCommand = kCmdResult as TurnEvent_UseEmoticon;

                                if (NewBattleUI_Base.Instance != null && !NewBattleUI_Base.Instance.IsBattleLoadingView())
                                {
                                    BattleEmoticonUIViewController.Instance.OnReceiveEmoticon(kCommand.Team == TeamType.Attacker ? true : false, kCommand.EmoticonIndex);
                                }
                            }
                            break;

                        case TurnEventType.UserControl:
                            {
                                TurnEvent_UserControlMode kCommand = kCmdResult as TurnEvent_UserControlMode;

                                SoldierUnit kSoldier = EntityMaster.Instance.GetEntityByDBKey(kCommand.UniqueKey) as SoldierUnit;
                                if (kSoldier != null)
                                {
                                    kSoldier.UserControlMode = kCommand.IsUserControlMode;
                                }
                            }
                            break;

                        case TurnEventType.SetSecurityArea:
                            {
                                TurnEvent_SecurityArea kCommand = kCmdResult as TurnEvent_SecurityArea;
                                DefenceBuilding kDef = EntityMaster.Instance.GetEntityByDBKey(kCommand.UniqueKey) as DefenceBuilding;
                                if (kDef != null && NewBattleMaster.Instance != null)
                                {
                                    if (kCommand.Set == false)
                                    {
                                        kDef.ReleaseSecurityArea();

                                        // 감시구역 삭제
                                        NewBattleUI_Base.Instance.ReleaseSecurityAreaPos();
                                    }
                                    else
                                    {
                                        kDef.SetSecurityArea(kCommand.Position, 1.0f);

                                        // 표시
                                        NewBattleUI_Base.Instance.ShowSecurityAreaPos(kDef.GetSecurityAreaPos());
                                    }
                                }
                            }
                            break;

                        case TurnEventType.UseBalloon:
                            {
                                TurnEvent_UseBalloon kCommand = kCmdResult as TurnEvent_UseBalloon;

                                // 수송정보를 가지고, 유닛 목록 정보를 만들어낸다.
                                // 출현 완료 위치를 계산해낸다.
                                List<SoldierPlaceInfo> kAppearUnitList = new List<SoldierPlaceInfo>();
                                List<Vector3> kCandidateAppearPosList = new List<Vector3>();

                                for (int iTemp = 0; iTemp < kCommand.UnitCount; iTemp++)
                                {
                                    SoldierPlaceInfo kInfo = new SoldierPlaceInfo();
                                    kInfo.m_nSoldierUniqueKey = NetBattleData.Instance.IncrementedUniqueKey();
                                    kInfo.m_nSoldierLevel = kCommand.UnitLevel;
                                    kInfo.m_nSoldierIndex = kCommand.UnitIndex;

                                    Vector3 kAppearPos = TileLayerHelper.Instance.GetNearEmptyPos(kCommand.Position, 1.0f, false, true, false, true);

                                    // 수송병 좌표를 네트워크 좌표로 변환
                                    TileLayerHelper.Instance.MakeNetPos(kAppearPos, ref kInfo.m_kPos, true);

                                    // 해당 위치에 출현 가능한지 검사한다                               
                                    if (Pathfinder.Instance.SetArrangable(kAppearPos, false))
                                    {
                                        // 그렇다면, 리스트에 기록해 둔다.
                                        kCandidateAppearPosList.Add(kAppearPos);
                                    }

                                    kAppearUnitList.Add(kInfo);
                                }

                                // 점유하지 못한 유닛도 있으니, 이동가능 여부를 계산하기 전에 모두 이동 가능지역을 풀어준다.
                                for (int iTemp = 0; iTemp < kCandidateAppearPosList.Count; iTemp++)
                                {
                                    Pathfinder.Instance.SetArrangable(kCandidateAppearPosList[iTemp], true);
                                }

                                // 수송 개시
                                NewBattleUI_InBattle.Instance.OnSummonRuntimeSoldier(kCommand.BalloonNumber, kAppearUnitList, kCommand.Position, TeamType.Attacker);

                                NewBattleUI_InBattle.Instance.ProcessAfterUseRuntime(kCommand.BalloonNumber);
                            }
                            break;
                    }
                }
                // 현재 턴이 정리되면 데이터 풀에 다시 저장한다.
                TurnDataPool.Free(TurnDataList[i]);

                // 정식으로 타는 프로세스는 머리부터 지워야함.
                TurnDataList.RemoveAt(i);

                return true;
            }
        }

        return true;
    }
    #endregion



    #region Update

    // 실시간 진행 라이브 환경에서 상대가 빨라서 틱을 그냥 넘어버리는 경우가 있으므로,
    // 내 틱보다 서버환경에서 더 앞서있는 경우에는 내 틱을 알아서 뒤로 처리해주어 나를 최대한 동기화 시킨다.
    public void DoControlLivePvPTickTime(int iTurn)
    {
        // 실시간으로 받아서 처리할때 상대방의 턴이 나보다 앞서는 경우를 조취하기 위해 처리
        // 수신진영에서 내가 방어진영인 경우 처리가 턴을 진행하지 않음
        if (IsReplayMode == false && IsAttacker == true && EntityMaster.Instance.CurrentFrame + 5 < iTurn)
        {
            EntityMaster.Instance.CurrentFrame = iTurn - 1;
        }

    }

    public void CheckChangeTimeScale(int iTurnSeq, bool bForce = false)
    {
        if (IsNetPvEType() || IsNetDefencePvEType() || IsReplayMode || BattleLoadComplete == false)
            return;

        // 평상시 혹은 상대가 방어진영일때 Battle 데이터의 mBattleState 가 BattleAni 인 경우 타임스케일 참조하지 않음
        if (!bForce && mBattleState == NewBattleMaster.BattleState.BattleAni && IsBattleLoading == false)
        {
            EntityMaster.Instance.ChangeTimeScale(1.0f);
            return;
        }

        if (!IsReplayMode)
        {
            // 실시간 전투에서 너무 늦게 진행되면 빠르게 처리하는 코드를 갱신하고 해제한다
            if (bForce || iTurnSeq > EntityMaster.Instance.GetNetEventFrame())
            {
                int nGap = iTurnSeq - EntityMaster.Instance.CurrentFrame;

                // 4틱(60fps->4틱 120fps->2틱) 이상 갭이 벌어진 상황을 기준에 넣음
                // #191545, #196640 이슈로 SpeedUp 4로 상향, 기준 다시 변경 귀찮지만 다른곳에서도 경과틱에 대한 TimeScale이 있을 것 같아서 4로 수정
                if (nGap > 4)
                {
                    if (EntityMaster.Instance.UseFastScale == true)
                    {
                        // 상태에 따른 배속되는 상한값을 조정한다.
                        float fMaxScale = IsBattleLoading ? EntityMaster.Instance.MaxTimeScaleForGameReEnter : EntityMaster.Instance.MaxTimeScaleForSync;
                        float newTimeScale = Mathf.Clamp(Time.timeScale + (EntityMaster.Instance.FrameInterval * nGap), 1.0f, fMaxScale);

                        if (Time.timeScale != newTimeScale)
                        {
                            EntityMaster.Instance.ChangeTimeScale(newTimeScale);
                        }
                    }
                }
                else
                {
                    EntityMaster.Instance.ChangeTimeScale(1.0f);
                }
            }
        }
    }


    // 시작 신호 체크
    public bool IsExistStartArrange()
    {
        for (int i = NetEventList.Count - 1; i >= 0; i--)
        {
            Protocol kProtocol = NetEventList[i];
            if (kProtocol == null)
                continue;

            SBC_PVP_STATE_ARRANGE_NTF kCommand = kProtocol as SBC_PVP_STATE_ARRANGE_NTF;
            if (kCommand != null)
                return true;
        }

        return false;
    }

    public void Update2(EntityMaster kMaster)
    {
        bool bEnough = true;

        if (IsReplayMode && !m_EnableToPlacement)
            bEnough = false;

        // 가져온 턴을 처리한다.        
        if (EnableToProcessTurn && BattleLoadComplete)
        {
            // 배치를 시작하기 전까지는 진행하지 못한다.
            ProcessTurnData();
        }

        // 알림이벤트 데이터 처리
        for (int i = NetEventList.Count - 1; i >= 0; i--)
        {
            Protocol kProtocol = NetEventList[i];

            // 전투 준비 시점
            // 방어자
            if (Process_SBC_INVASION_NTF(kProtocol))
            {
                NetEventList.Remove(kProtocol);

                // 다음 프레임으로 처리 이월
                return;
            }


            if (BattleLoadComplete)
            {
                // 공격자
                // 방어자
                if (Process_SBC_PVP_STATE_WAIT_NTF(kProtocol))
                {
                    NetEventList.Remove(kProtocol);
                }

                // 공격자
                // 방어자
                else if (Process_SBC_PVP_STATE_ARRANGE_NTF(kProtocol))
                {
                    NetEventList.Remove(kProtocol);
                }

                // 유저가 연결 종료 혹은 스스로 나감
                else if (Process_SBC_PVP_USER_OUT_NTF(kProtocol))
                {                    
                    NetEventList.Remove(kProtocol);

                    // 방어 전투 보드 쪽
                    if (!IsReplayMode)
                    {
                        DefenceBattleBoard.Instance.Initialize(true);
                        return;
                    }
                }
            }


            // 전투 시작
            if (BattleLoadComplete && EnableToProcessTurn)
            {
                // 배치를 완료하고 시간이 동기화됨
                if (bEnough && Process_SBC_PVP_STATE_START_EFFECT_NTF(kProtocol))
                {
                    NetEventList.Remove(kProtocol);
                }

                // 실제 전투 시작
                else if (bEnough && Process_SBC_PVP_STATE_BATTLE_NTF(kProtocol))
                {
                    NetEventList.Remove(kProtocol);
                }

                // 전투 종료
                else if (bEnough && Process_SBC_PVP_BATTLE_RESULT_ACK(kProtocol))
                {
                    NetEventList.Remove(kProtocol);

                    // 방어 전투 보드 쪽
                    DefenceBattleBoard.Instance.Initialize(true);
                    if (!IsReplayMode)
                    {
                        return;
                    }
                }
                else if (bEnough && Process_SBC_PVP_BATTLE_RESULT_NTF(kProtocol))
                {
                    NetEventList.Remove(kProtocol);

                    // 방어 전투 보드 쪽
                    DefenceBattleBoard.Instance.Initialize(true);
                    if (!IsReplayMode)
                    {
                        return;
                    }
                }
            }
        }


        // 전투 종료 이후 리플레이 모드로 처리되면 재실시 버튼 표시한다.
        if (IsReplayMode == true && kMaster.CurrentFrame == kMaster.GetMaxServerFrame() && !ShowReplayAgain)
        {
            if (NewBattleMaster.Instance != null && BattleReplayUIViewController.Instance != null)
            {
                BattleReplayUIViewController.Instance.ShowReplayAgainBtn();
            }

            ShowReplayAgain = true;
        }
    }

    #endregion


    #region Replay Engine
    public void PlayReplayData(long iBattleNumber, string szURL)
    {
        CurrentReplayNumber = iBattleNumber;
        CurrentReplayURL = szURL;

        // 서버에서 다운로드 처리
        WWWHelper kHelper = WWWHelper.Instance;
        kHelper.OnHttpRequest += OnLoadReplayFromWWW;
        kHelper.get(201, szURL);
    }

    // 현재 리플레이 다시 재생
    public void PlayReplayData()
    {
        PlayReplayData(CurrentReplayNumber, CurrentReplayURL);
    }

    public bool IsExistLocalReplay(long iBattleNumber)
    {
        return false;
    }

    string GetReplayTempPath(long iBattleNum)
    {
        return Application.temporaryCachePath + @"/replay_tmp_" + iBattleNum + ".txt";
    }

    string GetReplayPath(long iBattleNum)
    {
        return Application.temporaryCachePath + @"/" + iBattleNum + ".txt";
    }

    string GetReplayUnzipPath()
    {
        return Application.temporaryCachePath;
    }

    void DoLoadReplayFromBuffer(long iCurrentReplay, byte[] kData)
    {
        // 암호화 풀고 시작 - 리플레이에는 암호화가 없음
        Packet.SetEncrypt(Packet.EncryptType.Encrypt_None, AsyncSocket.Instance.EncryptKey);

        // 19만 바이트 불필요 메모리 정리 요청
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        Resources.UnloadUnusedAssets();


        // 리플레이 모드 진입
        IsReplayMode = true;
        PacketBuffer rBuffer = new PacketBuffer();
        rBuffer.addBuffer(kData, kData.Length);


        // 프로토콜 분석용
        Packet readPacket = new Packet();


        // 초기화
        NetBattleData.Instance.Initialize();
        NetBattleData.Instance.Release();
        EntityMaster.Instance.InitializeFrame(0);
        EntityMaster.Instance.SetMaxServerFrame(0);

        while (rBuffer.readPacket(ref readPacket) == true)
        {
            Protocol pProtocol = ProtocolBroker.createProtocol(readPacket);


            if (pProtocol == null)
                continue;

            {
                SBC_INVASION_NTF kCommand = pProtocol as SBC_INVASION_NTF;
                if (kCommand != null)
                {
                    NetBattleData.Instance.Process_SBC_INVASION_NTF(kCommand);
                    continue;
                }
            }



            {
                SBC_PVP_STATE_WAIT_NTF kCommand = pProtocol as SBC_PVP_STATE_WAIT_NTF;
                if (kCommand != null)
                {
                    NetBattleData.Instance.CheckMaxServerFrame(kCommand.m_nTickTime);
                    NetBattleData.Instance.RegisterEvent(kCommand);
                    continue;
                }
            }

            {
                SBC_PVP_STATE_ARRANGE_NTF kCommand = pProtocol as SBC_PVP_STATE_ARRANGE_NTF;
                if (kCommand != null)
                {
                    NetBattleData.Instance.CheckMaxServerFrame(kCommand.m_nTickTime);
                    NetBattleData.Instance.RegisterEvent(kCommand);
                    continue;
                }
            }

            {
                SBC_PVP_STATE_START_EFFECT_NTF kCommand = pProtocol as SBC_PVP_STATE_START_EFFECT_NTF;
                if (kCommand != null)
                {
                    NetBattleData.Instance.CheckMaxServerFrame(kCommand.m_nTickTime);
                    NetBattleData.Instance.RegisterEvent(kCommand);
                    continue;
                }
            }

            {
                SBC_PVP_STATE_BATTLE_NTF kCommand = pProtocol as SBC_PVP_STATE_BATTLE_NTF;
                if (kCommand != null)
                {
                    EntityMaster.Instance.GameStartedFrame = kCommand.m_nTickTime;
                    GlobalData.Instance.IsBattleStarted = true;
                    GlobalData.Instance.ElaspedTime = 0.0f;
                    GlobalData.Instance.CheckElapsedTime = Time.realtimeSinceStartup;
                    NetBattleData.Instance.CheckMaxServerFrame(kCommand.m_nTickTime);
                    NetBattleData.Instance.RegisterEvent(kCommand);

                    continue;
                }
            }

            {
                SBC_PVP_TURN_DATA_NTF kCommand = pProtocol as SBC_PVP_TURN_DATA_NTF;
                if (kCommand != null)
                {
                    NetBattleData.Instance.CheckMaxServerFrame(kCommand.m_TurnData.m_nTurnSeq);
                    NetBattleData.Instance.TurnDataList.Add(kCommand);
                    continue;
                }

            }

            {
                SBC_PVP_USER_OUT_NTF kCommand = pProtocol as SBC_PVP_USER_OUT_NTF;
                if (kCommand != null)
                {
                    NetBattleData.Instance.CheckMaxServerFrame(kCommand.m_nTickTime);
                    NetBattleData.Instance.RegisterEvent(kCommand);
                    continue;
                }
            }

            {

                SBC_PVP_BATTLE_RESULT_ACK kCommand = pProtocol as SBC_PVP_BATTLE_RESULT_ACK;
                if (kCommand != null)
                {
                    NetBattleData.Instance.CheckMaxServerFrame(kCommand.kBattleResultInfo.m_nTickTime);
                    NetBattleData.Instance.RegisterEvent(kCommand);

                    continue;
                }
            }

            {
                SBC_PVP_BATTLE_RESULT_NTF kCommand = pProtocol as SBC_PVP_BATTLE_RESULT_NTF;
                if (kCommand != null)
                {
                    NetBattleData.Instance.CheckMaxServerFrame(kCommand.kBattleResultInfo.m_nTickTime);
                    NetBattleData.Instance.RegisterEvent(kCommand);

                    continue;
                }
            }
        }
        // 이제 보기 버튼이 생기면서 더미 패킷보낼 필요 없어짐

        // 전투의 방어진영 데이터 생성 시작
        // 주의, 방어자가 따로 진행되면 수신과 명령 충돌 현상이 발생한다.
        NetBattleData.Instance.DoCheckMakeTurnData(EntityMaster.Instance.GetMaxServerFrame(), AsyncSocket.Instance);

        // 실시간 전투로 지정되어야 할때 풀어준다
        // ( 인증서버나 멀티서버에 갔다왔거나 본인 서버 처리하는 시점에 운영/개발서버 정보는 Default 값인 Encrypt_JW_v100 로 처리됨 )
        Packet.SetEncrypt(AsyncSocket.Instance.mEncryptType, AsyncSocket.Instance.EncryptKey);
    }

    bool IsZipTypeReplay()
    {
        return CurrentReplayURL.Contains("zip");
    }


    void OnLoadReplayFromWWW(int iID, WWW www)
    {
        WWWHelper.Instance.OnHttpRequest -= OnLoadReplayFromWWW;

        if (www.error != null)
        {
            if (TownMaster.Instance != null && TownMaster.Instance.TownMainView != null)
            {
                TownMaster.Instance.TownMainView.OnFailReplay();
            }
        }
        else
        {
            // 파일로 저장
            if (IsZipTypeReplay())
            {
                // zip을 임시로 가져온다
                System.IO.File.WriteAllBytes(GetReplayTempPath(CurrentReplayNumber), www.bytes);

                // 압축 풀어서 보관처리
                ZipUtility.Unzip(GetReplayTempPath(CurrentReplayNumber), GetReplayUnzipPath());

                // 압축 파일 제거
                System.IO.File.Delete(GetReplayTempPath(CurrentReplayNumber));

                // 리플레이 파일을 읽어온다
                byte[] rlData = System.IO.File.ReadAllBytes(GetReplayUnzipPath() + "/" + CurrentReplayNumber + ".txt");

                // 리플레이 실행
                DoLoadReplayFromBuffer(CurrentReplayNumber, rlData);
            }
            else
            {
                System.IO.File.WriteAllBytes(GetReplayPath(CurrentReplayNumber), www.bytes);

                DoLoadReplayFromBuffer(CurrentReplayNumber, www.bytes);
            }
        }
    }

    public void StartReplayImmediate()
    {
        EnableToProcessTurn = true;


        // 그리고 리플레이에서 바로 보고싶으면 SBC_PVP_STATE_START_EFFECT_NTF 패킷 틱에서 처리한다.
        for (int i = 0; i < NetEventList.Count; i++)
        {
            SBC_PVP_STATE_START_EFFECT_NTF kNtf = NetEventList[i] as SBC_PVP_STATE_START_EFFECT_NTF;
            if (kNtf != null)
            {
                EntityMaster.Instance.CurrentFrame = kNtf.m_nTickTime - 1;
                m_EnableToPlacement = true;
                break;
            }
        }
    }


    // URL에서 리플레이 파일을 받아 이벤트 목록을 채운다
    IEnumerator LoadReplayFile(string szURL)
    {
        WWW kLoader = new WWW(szURL);
        yield return kLoader;

        if (kLoader.isDone)
        {
            // 불필요 메모리 정리 요청
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            Resources.UnloadUnusedAssets();

            // 리플레이 모드 진입
            IsReplayMode = true;
            PacketBuffer kPacketBuffer = new PacketBuffer();
            kPacketBuffer.addBuffer(kLoader.bytes, kLoader.bytes.Length);

            Packet kReadPacket = new Packet();

            EntityMaster.Instance.InitializeFrame(0);

            while (kPacketBuffer.readPacket(ref kReadPacket))
            {
                Protocol kProtocol = ProtocolBroker.createProtocol(kReadPacket);
                if (kProtocol == null)
                    continue;

                SBC_INVASION_NTF kInvasion = kProtocol as SBC_INVASION_NTF;
                if (kInvasion != null)
                {
                    Instance.Process_SBC_INVASION_NTF(kInvasion);
                    continue;
                }

                SBC_PVP_STATE_WAIT_NTF kWait = kProtocol as SBC_PVP_STATE_WAIT_NTF;
                if (kWait != null)
                {
                    Instance.CheckMaxServerFrame(kWait.m_nTickTime);
                    Instance.RegisterEvent(kWait);
                    continue;
                }

                SBC_PVP_STATE_ARRANGE_NTF kArrange = kProtocol as SBC_PVP_STATE_ARRANGE_NTF;
                if (kArrange != null)
                {
                    Instance.CheckMaxServerFrame(kArrange.m_nTickTime);
                    Instance.RegisterEvent(kArrange);
                    continue;
                }

                SBC_PVP_STATE_START_EFFECT_NTF kStartEffect = kProtocol as SBC_PVP_STATE_START_EFFECT_NTF;
                if (kStartEffect != null)
                {
                    Instance.CheckMaxServerFrame(kStartEffect.m_nTickTime);
                    Instance.RegisterEvent(kStartEffect);
                    continue;
                }

                SBC_PVP_STATE_BATTLE_NTF kBattle = kProtocol as SBC_PVP_STATE_BATTLE_NTF;
                if (kBattle != null)
                {
                    EntityMaster.Instance.GameStartedFrame = kBattle.m_nTickTime;
                    GlobalData.Instance.IsBattleStarted = true;
                    GlobalData.Instance.ElaspedTime = 0.0f;
                    GlobalData.Instance.CheckElapsedTime = Time.realtimeSinceStartup;
                    Instance.CheckMaxServerFrame(kBattle.m_nTickTime);
                    Instance.RegisterEvent(kBattle);
                    continue;
                }

                SBC_PVP_TURN_DATA_NTF kTurn = kProtocol as SBC_PVP_TURN_DATA_NTF;
                if (kTurn != null)
                {
                    Instance.CheckMaxServerFrame(kTurn.m_TurnData.m_nTurnSeq);
                    Instance.TurnDataList.Add(kTurn);
                    continue;
                }

                SBC_PVP_USER_OUT_NTF kUserOut = kProtocol as SBC_PVP_USER_OUT_NTF;
                if (kUserOut != null)
                {
                    Instance.CheckMaxServerFrame(kUserOut.m_nTickTime);
                    Instance.RegisterEvent(kUserOut);
                    continue;
                }

                SBC_PVP_BATTLE_RESULT_ACK kResultAck = kProtocol as SBC_PVP_BATTLE_RESULT_ACK;
                if (kResultAck != null)
                {
                    Instance.CheckMaxServerFrame(kResultAck.kBattleResultInfo.m_nTickTime);
                    Instance.RegisterEvent(kResultAck);
                    continue;
                }

                SBC_PVP_BATTLE_RESULT_NTF kResultNtf = kProtocol as SBC_PVP_BATTLE_RESULT_NTF;
                if (kResultNtf != null)
                {
                    Instance.CheckMaxServerFrame(kResultNtf.kBattleResultInfo.m_nTickTime);
                    Instance.RegisterEvent(kResultNtf);
                    continue;
                }

                // 알 수 없는 프로토콜은 다음 프레임으로 넘긴다
                yield return new WaitForEndOfFrame();
            }
        }
    }
    #endregion



    #region 전투 변수 초기화


    public TeamType GetMyTeamType()
    {
        if (BattleDebugger.Instance == null)
            return TeamType.Attacker;

        if (IsNetPvPType() || IsNetPvEType() || IsNetDefencePvEType())
        {
            // 공격자 혹은 방어자만 있음
            return (IsAttacker ? TeamType.Attacker : TeamType.Defender);
        }
        else if (IsSingleTest())
        {
            return (BattleDebugger.Instance.IsAttacker() ? TeamType.Attacker : TeamType.Defender);
        }
        else
        {
            if (IsTutorialDefence())
            {
                return TeamType.Defender;
            }
            else if (IsTutorialAttack())
            {
                return TeamType.Attacker;
            }
        }

        return TeamType.Attacker;
    }

    // 탐색형태를 변경해 줄 필요가 있는지 여부
    // 낮은 형태에서 높은 형태로 이동이 필요한 경우 true
    public bool CheckUpdateAreaType(int iIndex)
    {
        if (GlobalData.Instance.RealTimeType3 == false)
            return false;

        // 낮은 형태 우선순위에서 높은 형태 우선순위로 치고 들어 왔는지 체크한다
        if (mAreaType >= iIndex)
            return false;

        mAreaType = iIndex;
        return true;
    }


    // 실시간 방어진영에서 방어를 바로 수행중일때는 수신 데이터와 명령 충돌 현상 발생하므로 회피합니다.
    // 비급 시퀀스 번호가 이후에 있는 상황에서 인지하지 못했던 틱에 대한 임시 생성 체크
    public bool DoCheckMakeTurnData(int iSeq, AsyncSocket arg)
    {
        // integration with network
        if (!IsReplayMode && !IsHaveToRepairTurnData)
        {
            return true;
        }

        // 진행된 번호
        int nNowTurn = EntityMaster.Instance.CurrentFrame;
        bool bBlank = false;

        // 상대의 틱이 멀리 진행되어 있을 경우를 고려하여, 중간에 Wait가 없는 문제점 해결
        for (int i = nNowTurn + 1; i < iSeq; i++)
        {
            if (i <= 0)
                continue;

            // 틱번호 확인
            if (!IsExistTurnData(i))
            {
                SBC_PVP_TURN_DATA_NTF temp = new SBC_PVP_TURN_DATA_NTF();
                temp.m_TurnData.m_nTurnSeq = i;
                temp.m_TurnData.m_nTag = 0;

                // 빈 턴데이터를 만들어 넣는다.
                AsyncSocket.Instance.GetBattleParser().ParseSBC_PVP_TURN_DATA_NTF(temp, null);

                bBlank = true;
            }
        }

        return bBlank;
    }
    #endregion
}
