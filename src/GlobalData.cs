/*
 * Holds the game's global state as one persistent Unity component: scene flags, login and tutorial
 * state, manager objects, and player options kept in PlayerPrefs. Awake sets up the single
 * instance and keeps it across scene loads. It then loads the saved ID and option settings and
 * resolves the UI and sound languages. The static Instance getter finds or creates the object on
 * first use. CheckLevelLoad maps the loaded scene name to mSceneType on Awake, on Start and after
 * every level load. Many int properties read PlayerPrefs on every get and write them on every set,
 * while the option fields are saved only by SaveOptionPlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// Public fields and fields that only carry HideInInspector are still serialized by Unity, so a
/// value stored in the prefab or scene replaces the initializer written here. Only the fields
/// marked NonSerialized always start from their initializer on each run.
/// </summary>
public class GlobalData : MonoBehaviour
{
	[HideInInspector]
	public bool RealTimeSoldierSummonByArea = true;

	[HideInInspector]
	public bool ForceShowInvadeBtn = true;

	/// <summary>
	/// Selects the per-build font in ChangeFont, the slang list path in LoadSlangCSV and the
	/// language fallback in LoadOptionPlayerPrefs. Static code reads it through GetBuildType.
	/// </summary>
	public BuildType mBuildType = BuildType.Thailand;
	/// <summary>
	/// Searched in list order by ChangeFont. Only the first entry whose mBuildType equals the
	/// current build type is applied.
	/// </summary>
	public List<MyFontInfo> FontList = new List<MyFontInfo>();

	/// <summary>
	/// Runs first in Awake, before the singleton check, so even a duplicate that is about to be
	/// destroyed assigns the font. If Prefab_Font is null this does nothing. If no entry matches
	/// mBuildType, the font's current dynamicFont stays in place.
	/// </summary>
	private void ChangeFont()
	{
		if (Prefab_Font == null)
			return;

		for (int i = 0; i < FontList.Count; i++)
		{
			if (FontList[i].mBuildType == mBuildType)
			{
				Prefab_Font.dynamicFont = FontList[i].mFont;
				break;
			}
		}
	}

	public bool PhoneAutoLogin = true;

	/// <summary>
	/// The tutorial counts as finished once the user's m_byTutorialStep reaches this value.
	/// IsRemainTutorial and CheckStartTutorial both compare against it. Because the field is
	/// serialized, the prefab value takes precedence over 11.
	/// </summary>
	public int MaxTutorialStep = 11;	
    public TextureType mTextureType;
    [HideInInspector]
	public bool ShowAllSoldier;

	[HideInInspector]
	public bool DefenderSkillType2;

	[HideInInspector]
	public bool DefenderBDControl;

	[HideInInspector]
	public bool DefenderSecurityAreaControl;

	[HideInInspector]
	public bool HalfAutoMode;

	public UIFont Prefab_Font;

	[HideInInspector]
	public bool RealTimeType3;

	public bool RealTimeType2;

	[HideInInspector]
	public bool IgnoreEventTutorial;

	public bool UseQuickTutorial;

	[HideInInspector]
	public bool ShowErrorLogOnScreen;

	[HideInInspector]
	public bool ShowScreenLogOnScreen;

	[HideInInspector]
	public bool ShowLog_Debug;

	[HideInInspector]
	public TextAsset kAssets;

	/// <summary>
	/// Awake replaces this default with the game title from the config setting singleton, so the
	/// initializer only holds until Awake runs.
	/// </summary>
	[NonSerialized]
	[HideInInspector]
	public string ProjectName = "COW For Global";

	[NonSerialized]
	[HideInInspector]
	public LoadingImageType Type_LoadingImage = LoadingImageType.LOADING_NORMAL;

	public bool UseObjectPool = true;

	public bool IsUseMergeTownBattleScene;

	[HideInInspector][NonSerialized]
	public bool IsTownScene;

	[HideInInspector][NonSerialized]
	public bool IsVideoScene;

	[HideInInspector]
	public bool IsFriendTownScene;

	[HideInInspector]
	public bool IsBattleTutorial;

	public bool IsDefenceBattleMode;

	[HideInInspector]
	public bool IsWantPVEMode;

	public int LastPVEChapter;

	[HideInInspector]
	public bool IsWantGuildWarMode;

	[HideInInspector]
	public bool IsClickGuildWarOnBattle;

	[HideInInspector]
	public bool IsWantPVEDefenceMode;

	public CDNString Inst_CDNString = new CDNString();

	[HideInInspector][NonSerialized]
	public LoginArea LoginType;

	[HideInInspector][NonSerialized]
	public bool IsTutorialPlaying = true;

	[NonSerialized]
	[HideInInspector]
	public QuickLogin QuickInstance;

	[NonSerialized]
	[HideInInspector]
	public bool DidCheckPatch;

	[HideInInspector]
	public bool EnterTutorialMode;

	/// <summary>
	/// NONE means no language has been chosen yet. When the stored language casts to NONE,
	/// LoadOptionPlayerPrefs picks one from the device language code.
	/// </summary>
	public eRegionCode mRegionCode = eRegionCode.NONE;

	/// <summary>
	/// Set from m_PlayerPrefs_SoundPack in LoadOptionPlayerPrefs. If that value casts to NONE, it
	/// falls back to ENG.
	/// </summary>
	public eRegionCode mSoundReginCode;

	/// <summary>
	/// Written only by CheckLevelLoad. A scene name it does not recognise leaves the previous value
	/// in place.
	/// </summary>
	public eSceneType mSceneType;

	public long m_MyDBKey;

	[HideInInspector]
	public int m_LanguageCode;

	[HideInInspector]
	public DebugInfo mDebugInfo;

	public bool IsUtcTimeType = true;

	[HideInInspector]
	public bool IsSimpleLogin;

	[NonSerialized]
	[HideInInspector]
	public bool _IsLogin;

	[HideInInspector]
	public string m_szPatchURL = "http://203.0.113.10:5555/patch";

	[HideInInspector]
	public int m_PatchVersion = 1;

	[NonSerialized]
	[HideInInspector]
	public List<string> WebLoadFiles = new List<string>();

	[NonSerialized]
	[HideInInspector]
	public bool IsOverlappedID;

	[NonSerialized]
	[HideInInspector]
	public bool IsGameStart;

	[NonSerialized]
	[HideInInspector]
	public bool IsAfterBattle;

	[NonSerialized]
	[HideInInspector]
	public bool IsAfterBattleForHistory;

	[NonSerialized]
	[HideInInspector]
	public float DataLoadingTime;

	[HideInInspector]
	public bool IsNeedClearStoreHouse;

	[HideInInspector]
	public bool IsFirstEnterToTown;

	public bool IsPopupOK = true;

	[NonSerialized]
	[HideInInspector]
	public bool IsFirstLoginScene = true;

	[HideInInspector]
	public bool IsFirstLoading = true;

	[NonSerialized]
	[HideInInspector]
	public BattleMatchingType mBattleMatchingType = BattleMatchingType.Max;

	[HideInInspector]
	public string mBattleEnemyNick = string.Empty;

	[NonSerialized]
	[HideInInspector]
	public string mMyID = string.Empty;

	[NonSerialized]
	[HideInInspector]
	public bool IsShowEvent;

	[NonSerialized]
	[HideInInspector]
	public bool IsInputBlock;

	[NonSerialized]
	[HideInInspector]
	public bool IsMultiTouchBlock;

	[HideInInspector]
	public int GlobalTempValue;

	[HideInInspector]
	public int GlobalTempValue2;

	[HideInInspector]
	public bool IsConnectedServer;

	[HideInInspector]
	public int ReRequestCode = 2;

	/// <summary>
	/// These two flags and the two strings below are filled by LoadIDPassPlayerPrefs and written
	/// back by SaveIDPassPlayerPrefs. They stay in memory until that save is called.
	/// </summary>
	[HideInInspector]
	public int m_PlayerPrefs_MemoryCheck_ID;

	[HideInInspector]
	public int m_PlayerPrefs_MemoryCheck_Pass;

	[HideInInspector]
	public string m_PlayerPrefs_ID = string.Empty;

	[HideInInspector]
	public string m_PlayerPrefs_Pass = string.Empty;

	[NonSerialized]
	[HideInInspector]
	public List<int> ProcessedGoodReview = new List<int>();

	[HideInInspector]
	public bool IsShowPVEIndicator;

	[NonSerialized]
	[HideInInspector]
	public bool IsShopFirstOpen;

	[NonSerialized]
	[HideInInspector]
	public bool FromLogin;

	[HideInInspector]
	public int WareHouseCategoryValue = 1;

	[HideInInspector]
	public int PresentCategoryValue = -1;

	[HideInInspector]
	public int MaxBuildingLv = 15;

	[HideInInspector]
	public int MaxBuildingLvGimmick = 50;

	[HideInInspector]
	public int m_PlayerPrefs_Language;

	[HideInInspector]
	public int m_PlayerPrefs_SndLanguage;

	[HideInInspector]
	public int m_PlayerPrefs_SoundPack;

	[HideInInspector]
	public int m_PlayerPrefs_GlobalChat_First;

	public List<string> SlangListCSV = new List<string>();

	public UserDataManager mUserDataManager = new UserDataManager();

	public BattleDataManager mBattleDataManager = new BattleDataManager();

	public GuildManager mGuildManager = new GuildManager();

	public QuestManager mQuestManager = new QuestManager();

	public EventManager mEventManager = new EventManager();

	/// <summary>
	/// Set before the slang asset is read, so LoadSlangCSV tries only once per run, even when the
	/// asset is missing.
	/// </summary>
	private bool IsLoadedSlang;

	[HideInInspector]
	public int _m_PlayerPrefs_IOS_UserCancel_count;

	[HideInInspector]
	public bool IsBattleStarted;

	[HideInInspector]
	public float ElaspedTime;

	[HideInInspector]
	public float CheckElapsedTime;

	[HideInInspector]
	public int m_PlayerPrefs_BattleControl = 1;

	/// <summary>
	/// Backing store for m_PlayerPrefs_BackgroundSound. Unlike the guide properties, it is synced
	/// with PlayerPrefs only by LoadOptionPlayerPrefs and SaveOptionPlayerPrefs.
	/// </summary>
	private int _PlayerPrefs_BackgroundSound = 1;

	/// <summary>
	/// Singleton reference. Awake assigns it, or the lazy Instance getter does. A static field
	/// survives scene loads on its own, and DontDestroyOnLoad keeps the object it points to alive
	/// as well.
	/// </summary>
	public static GlobalData mInstance;

	private float TermTime;

	[NonSerialized]
	[HideInInspector]
	public bool IsAttendanceOpen;

	/// <summary>
	/// Text built by LogHandler and ScreenLog. Update clears it once fLogWritterDisabledTime runs
	/// out.
	/// </summary>
	private string szLogString;

	private bool StartLog;

	/// <summary>
	/// Set to false when Awake finds more than one GlobalData and destroys this object.
	/// </summary>
	private bool IsEnableToCreate = true;

	/// <summary>
	/// Countdown in seconds before szLogString is cleared. A negative value means no countdown is
	/// running. Each new log line resets it to 5.
	/// </summary>
	private float fLogWritterDisabledTime = -1f;

	private int _PlayerPrefs_EffectSound = 1;

	[HideInInspector]
	public int m_PlayerPrefs_BackgroundSoundVolume = 2;

	[HideInInspector]
	public int m_PlayerPrefs_EffectSoundVolume = 2;

	[HideInInspector]
	public int m_PlayerPrefs_PerformenceLevel = 1;

	[HideInInspector]
	public int m_PlayerPrefs_Notice_All = 1;

	[HideInInspector]
	public int m_PlayerPrefs_Notice_Notice = 1;

	[HideInInspector]
	public int m_PlayerPrefs_Notice_Town = 1;

	[HideInInspector]
	public int m_PlayerPrefs_Notice_Battle = 1;

	[HideInInspector]
	public int m_PlayerPrefs_Notice_EventNotice = 1;

	[HideInInspector]
	public int m_PlayerPrefs_Notice_NightTimeNotice = 1;

	[NonSerialized]
	[HideInInspector]
	public string LoginID = string.Empty;

	[HideInInspector]
	public int m_PlayerPrefs_AccountManage_Google = 1;

	[HideInInspector]
	public int m_PlayerPrefs_AccountManage_IOS = 1;

	[HideInInspector]
	public int m_PlayerPrefs_AccountManage_Facebook = 1;

	[HideInInspector]
	public string m_szAppleDeviceToken = string.Empty;

	/// <summary>
	/// Fallback of 1 used when LoadGlobalValue finds no table entry for building cash. The next
	/// field works the same way for soldier cash.
	/// </summary>
	[HideInInspector]
	public float CashPerTime = 1f;

	[HideInInspector]
	public float CashPerTimeForSoldier = 1f;

	[NonSerialized]
	[HideInInspector]
	public bool CheckPopupLogic = true;

	public bool IsReceiveCommunityPacket;

	public float ReceiveCommunityPacketTime;

	public bool IsBoobooCalculateStart;

	public float BoobooInitStartRemainTime;

	/// <summary>
	/// Remaining event-shop time. It is the server-given remainder minus the real seconds since
	/// BoobooStarTime. Example: a remainder of 600 with a start at 100 gives 450 when
	/// realtimeSinceStartup is 250. The result can go below zero, because nothing clamps it.
	/// </summary>
	public float BoobooRemainTime { get { return UserDataManager.Instance.m_nRemainEventShopTime - (Time.realtimeSinceStartup - BoobooStarTime); } }

	public bool isBoobooUpdate;

	public float BoobooStarTime;

	public int BoobooBeforePushTime = 300;

	public float MinigameMine_StartTime;

	public float MinigameThief_StartTime;

	public float StageKeyStartTime;

	public bool IsMissionCompleteOpen;

	public int MissionCategory;

	[NonSerialized]
	[HideInInspector]
	public bool IsRevange;

	[NonSerialized]
	[HideInInspector]
	public bool IsTargetAttack;

	public bool IsTargetAttackOK;

	[NonSerialized]
	[HideInInspector]
	public bool IsFacebookFriend;

	[HideInInspector]
	public bool IsRequestFacebookFriendList;

	public bool isPlayTutorialMovie;

	public bool isPlayIntroMovieReplay;

	[HideInInspector]
	public string Date_DayOfWeek = string.Empty;

	public bool FriendMenuNewObject;

	public bool MinigameMenuNewObject;

	public bool ContentLockRemove;

	public float GameStartTime;

	public float BoosterBuffStartTime;

	/// <summary>
	/// Backing fields for the guide and notice properties below. Each getter overwrites its field
	/// from PlayerPrefs, so the field only caches the last read or write.
	/// </summary>
	[HideInInspector]
	private int _m_PlayerPrefs_BPGuide;

	[HideInInspector]
	private int _m_PlayerPrefs_KeeperGuide;

	[HideInInspector]
	private int _m_PlayerPrefs_HeroManageGuide;

	[HideInInspector]
	private int _m_PlayerPrefs_WareHouseGuide;

	[HideInInspector]
	private int _m_PlayerPrefs_HeroDecompositionGuide;

	[HideInInspector]
	private int _m_PlayerPrefs_GemSettingGuide;

	[HideInInspector]
	private int _m_PlayerPrefs_GemMixGuide;
    
	[HideInInspector]
	private int _m_PlayerPrefs_BlackSmithGuide;

	[HideInInspector]
	private int _m_PlayerPrefs_CrystalTempleGuide;

	[HideInInspector]
	private int _m_PlayerPrefs_AltarGuide;

	[HideInInspector]
	private int _m_PlayerPrefs_GuildGuide;

	[HideInInspector]
	private int _m_PlayerPrefs_GuildGuideHonorShop;

	[HideInInspector]
	private int _m_PlayerPrefs_GuildGuideWar;

	[HideInInspector]
	private int _m_PlayerPrefs_ReceiveFaceBookInvite;

	[HideInInspector]
	private int _m_PlayerPrefs_NewNotice;

	[HideInInspector]
	private int _m_PlayerPrefs_NewNotice_Index;

	[HideInInspector]
	public int Date_Month;

	[HideInInspector]
	public int Date_Day;

	[HideInInspector]
	public int Date_Hour;

	[HideInInspector]
	public int _m_PlayerPrefs_MyLeagueGrade;

	[HideInInspector]
	public bool isNeedBPRenewWindow;

	[HideInInspector]
	public bool isExgistRankingReward;

	[HideInInspector]
	public int RankingRewardMailBoxIndex;

	[HideInInspector]
	public int RankingRewardPreBattlePoint;

	[HideInInspector]
	public int RankingRewardCurBattlePoint;

	[HideInInspector]
	public float RankingStartTime;

	[HideInInspector]
	public bool IsAlreadyGetSingleRankingReward;

	[HideInInspector]
	public bool IsMyLeagueGradeChange;

	[HideInInspector]
	public int _m_PlayerPrefs_PreviousLeagueGrade;

	[HideInInspector]
	public int _m_PlayerPrefs_PreviousTotalRanking;

	[HideInInspector]
	public int m_PlayerPrefs_ViewPackageItemLevel;

	[HideInInspector]
	public bool isOpenPVPEndPopup;
	[HideInInspector]
	public bool BackButtonLock;
	public bool IsFreeForDown;

	[HideInInspector]
	public WD_Struct.FacebookFriendList sendSoulFacebookFriendList = new WD_Struct.FacebookFriendList();

	[NonSerialized]
	[HideInInspector]
	public DateTime ForFriendTownLoginDate;

	public int _m_PlayerPrefs_FinalStageIndex;

	public int FinalBattleStageIndex;

	/// <summary>
	/// Backing field for m_PlayerPrefs_IntroSkip. Unlike most PlayerPrefs properties, it is read
	/// from storage only in LoadOptionPlayerPrefs.
	/// </summary>
	private int _IntroSkip;

	public bool bSendNoticeOption;

	public int _m_PlayerPrefs_OpenAgreementWindow;

	public int _m_PlayerPrefs_ConnectCancel;

	public bool bOpenBattleInfoView;

	[HideInInspector]
	public float DefenceStageStartTime;

	public float fIndicatorShowTime = 1.5f;

	public float fSecurityAreaRadius = 1f;

	public float fSecurityAreaInitTime = 1f;

	public bool bDefenceHeroControl;

	/// <summary>
	/// The initializer of 1 holds only until the first get, which replaces it with the stored
	/// value, or 0 when no key exists.
	/// </summary>
	[HideInInspector]
	public int _m_PlayerPrefs_NewUserReward = 1;

	/// <summary>
	/// Reads "ShowAllMovie" from PlayerPrefs on every get, with a default of 0, and writes it on
	/// every set. The public backing field therefore mirrors whatever was last read or written.
	/// </summary>
	public int m_PlayerPrefs_ShowAllMovie
	{
		get
		{
			_m_PlayerPrefs_ShowAllMovie = PlayerPrefs.GetInt("ShowAllMovie", 0);
			return _m_PlayerPrefs_ShowAllMovie;
		}
		set
		{
			_m_PlayerPrefs_ShowAllMovie = value;
			PlayerPrefs.SetInt("ShowAllMovie", _m_PlayerPrefs_ShowAllMovie);
		}
	}

	public int _m_PlayerPrefs_ShowAllMovie;
	public bool DisableQuestBtn;

	[HideInInspector]
	public static bool isShuttingDown = false;

	/// <summary>
	/// Guard that lets LoadBundleData load the bundle map only once per run.
	/// </summary>
	private bool mIsLoadedBundleData;


	/// <summary>
	/// True in any scene not flagged as town, friend visit or video. That includes login and
	/// loading scenes, so this means "not one of those three", not "battle scene loaded". It reads
	/// those flags, not mSceneType.
	/// </summary>
	public bool IsBattleScene
	{
		get
		{
			if (IsTownScene || IsFacebookFriend || IsVideoScene)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Plain wrapper over _IsLogin. IsEnableToNetRequest and IsGameServerLogin require it together
	/// with a connected socket.
	/// </summary>
	public bool IsLogin
	{
		get
		{
			return _IsLogin;
		}
		set
		{
			_IsLogin = value;
		}
	}

	/// <summary>
	/// In-memory only. LoadOptionPlayerPrefs fills it from "OptionBackground" and
	/// SaveOptionPlayerPrefs writes it back. The effect-sound property below follows the same
	/// pattern.
	/// </summary>
	public int m_PlayerPrefs_BackgroundSound
	{
		get
		{
			return _PlayerPrefs_BackgroundSound;
		}
		set
		{
			_PlayerPrefs_BackgroundSound = value;
		}
	}

	public int m_PlayerPrefs_EffectSound
	{
		get
		{
			return _PlayerPrefs_EffectSound;
		}
		set
		{
			_PlayerPrefs_EffectSound = value;
		}
	}

	/// <summary>
	/// Persisted under "NewUserReward". Each get reads storage with a default of 0, and each set
	/// writes it immediately.
	/// </summary>
	public int m_PlayerPrefs_NewUserReward
	{
		get
		{
			_m_PlayerPrefs_NewUserReward = PlayerPrefs.GetInt("NewUserReward", 0);
			return _m_PlayerPrefs_NewUserReward;
		}
		set
		{
			_m_PlayerPrefs_NewUserReward = value;
			PlayerPrefs.SetInt("NewUserReward", _m_PlayerPrefs_NewUserReward);
		}
	}

	public int m_PlayerPrefs_IOS_UserCancel_count
	{
		get
		{
			_m_PlayerPrefs_IOS_UserCancel_count = PlayerPrefs.GetInt("IOSUserCancelCount", 0);
			return _m_PlayerPrefs_IOS_UserCancel_count;
		}
		set
		{
			_m_PlayerPrefs_IOS_UserCancel_count = value;
			PlayerPrefs.SetInt("IOSUserCancelCount", _m_PlayerPrefs_IOS_UserCancel_count);
		}
	}

	public int m_PlayerPrefs_ReceiveFaceBookInvite
	{
		get
		{
			_m_PlayerPrefs_ReceiveFaceBookInvite = PlayerPrefs.GetInt("FaceBookReceiveInviteReward", 0);
			return _m_PlayerPrefs_ReceiveFaceBookInvite;
		}
		set
		{
			_m_PlayerPrefs_ReceiveFaceBookInvite = value;
			PlayerPrefs.SetInt("FaceBookReceiveInviteReward", _m_PlayerPrefs_ReceiveFaceBookInvite);
		}
	}

	/// <summary>
	/// All the guide properties from here on share one pattern. The get reads a fixed PlayerPrefs
	/// key with a default of 0, the set writes it at once, and the key string is the only link to
	/// saved data. Renaming a key makes existing players start again from 0.
	/// </summary>
	public int m_PlayerPrefs_BPGuide
	{
		get
		{
			_m_PlayerPrefs_BPGuide = PlayerPrefs.GetInt("BPGuide", 0);
			return _m_PlayerPrefs_BPGuide;
		}
		set
		{
			_m_PlayerPrefs_BPGuide = value;
			PlayerPrefs.SetInt("BPGuide", _m_PlayerPrefs_BPGuide);
		}
	}

	public int m_PlayerPrefs_KeeperGuide
	{
		get
		{
			_m_PlayerPrefs_KeeperGuide = PlayerPrefs.GetInt("KeeperGuide", 0);
			return _m_PlayerPrefs_KeeperGuide;
		}
		set
		{
			_m_PlayerPrefs_KeeperGuide = value;
			PlayerPrefs.SetInt("KeeperGuide", _m_PlayerPrefs_KeeperGuide);
		}
	}

	public int m_PlayerPrefs_HeroManageGuide
	{
		get
		{
			_m_PlayerPrefs_HeroManageGuide = PlayerPrefs.GetInt("HeroManageGuide", 0);
			return _m_PlayerPrefs_HeroManageGuide;
		}
		set
		{
			_m_PlayerPrefs_HeroManageGuide = value;
			PlayerPrefs.SetInt("HeroManageGuide", _m_PlayerPrefs_HeroManageGuide);
		}
	}

	public int m_PlayerPrefs_WareHouseGuide
	{
		get
		{
			_m_PlayerPrefs_WareHouseGuide = PlayerPrefs.GetInt("WareHouseGuide", 0);
			return _m_PlayerPrefs_WareHouseGuide;
		}
		set
		{
			_m_PlayerPrefs_WareHouseGuide = value;
			PlayerPrefs.SetInt("WareHouseGuide", _m_PlayerPrefs_WareHouseGuide);
		}
	}

	/// <summary>
	/// The storage key is "HeroDecomposition", not the property name. The gem, blacksmith, temple,
	/// altar and guild properties below also use shortened keys.
	/// </summary>
	public int m_PlayerPrefs_HeroDecompositionGuide
	{
		get
		{
			_m_PlayerPrefs_HeroDecompositionGuide = PlayerPrefs.GetInt("HeroDecomposition", 0);
			return _m_PlayerPrefs_HeroDecompositionGuide;
		}
		set
		{
			_m_PlayerPrefs_HeroDecompositionGuide = value;
			PlayerPrefs.SetInt("HeroDecomposition", _m_PlayerPrefs_HeroDecompositionGuide);
		}
	}

	public int m_PlayerPrefs_GemSettingGuide
	{
		get
		{
			_m_PlayerPrefs_GemSettingGuide = PlayerPrefs.GetInt("GemSetting", 0);
			return _m_PlayerPrefs_GemSettingGuide;
		}
		set
		{
			_m_PlayerPrefs_GemSettingGuide = value;
			PlayerPrefs.SetInt("GemSetting", _m_PlayerPrefs_GemSettingGuide);
		}
	}

	public int m_PlayerPrefs_GemMixGuide
	{
		get
		{
			_m_PlayerPrefs_GemMixGuide = PlayerPrefs.GetInt("GemMix", 0);
			return _m_PlayerPrefs_GemMixGuide;
		}
		set
		{
			_m_PlayerPrefs_GemMixGuide = value;
			PlayerPrefs.SetInt("GemMix", _m_PlayerPrefs_GemMixGuide);
		}
	}

	public int m_PlayerPrefs_BlackSmithGuide
	{
		get
		{
			_m_PlayerPrefs_BlackSmithGuide = PlayerPrefs.GetInt("BlackSmith", 0);
			return _m_PlayerPrefs_BlackSmithGuide;
		}
		set
		{
			_m_PlayerPrefs_BlackSmithGuide = value;
			PlayerPrefs.SetInt("BlackSmith", _m_PlayerPrefs_BlackSmithGuide);
		}
	}

	public int m_PlayerPrefs_CrystalTempleGuide
	{
		get
		{
			_m_PlayerPrefs_CrystalTempleGuide = PlayerPrefs.GetInt("CrystalTemple", 0);
			return _m_PlayerPrefs_CrystalTempleGuide;
		}
		set
		{
			_m_PlayerPrefs_CrystalTempleGuide = value;
			PlayerPrefs.SetInt("CrystalTemple", _m_PlayerPrefs_CrystalTempleGuide);
		}
	}

	public int m_PlayerPrefs_AltarGuide
	{
		get
		{
			_m_PlayerPrefs_AltarGuide = PlayerPrefs.GetInt("Altar", 0);
			return _m_PlayerPrefs_AltarGuide;
		}
		set
		{
			_m_PlayerPrefs_AltarGuide = value;
			PlayerPrefs.SetInt("Altar", _m_PlayerPrefs_AltarGuide);
		}
	}

	public int m_PlayerPrefs_GuildGuide
	{
		get
		{
			_m_PlayerPrefs_GuildGuide = PlayerPrefs.GetInt("Guild", 0);
			return _m_PlayerPrefs_GuildGuide;
		}
		set
		{
			_m_PlayerPrefs_GuildGuide = value;
			PlayerPrefs.SetInt("Guild", _m_PlayerPrefs_GuildGuide);
		}
	}

	public int m_PlayerPrefs_GuildGuideHonorShop
	{
		get
		{
			_m_PlayerPrefs_GuildGuideHonorShop = PlayerPrefs.GetInt("GuildHonorShop", 0);
			return _m_PlayerPrefs_GuildGuideHonorShop;
		}
		set
		{
			_m_PlayerPrefs_GuildGuideHonorShop = value;
			PlayerPrefs.SetInt("GuildHonorShop", _m_PlayerPrefs_GuildGuideHonorShop);
		}
	}

	public int m_PlayerPrefs_GuildGuideWar
	{
		get
		{
			_m_PlayerPrefs_GuildGuideWar = PlayerPrefs.GetInt("GuildWar", 0);
			return _m_PlayerPrefs_GuildGuideWar;
		}
		set
		{
			_m_PlayerPrefs_GuildGuideWar = value;
			PlayerPrefs.SetInt("GuildWar", _m_PlayerPrefs_GuildGuideWar);
		}
	}

	public int m_PlayerPrefs_NewNotice
	{
		get
		{
			_m_PlayerPrefs_NewNotice = PlayerPrefs.GetInt("NewNotice", 0);
			return _m_PlayerPrefs_NewNotice;
		}
		set
		{
			_m_PlayerPrefs_NewNotice = value;
			PlayerPrefs.SetInt("NewNotice", _m_PlayerPrefs_NewNotice);
		}
	}

	public int m_PlayerPrefs_NewNotice_Index
	{
		get
		{
			_m_PlayerPrefs_NewNotice_Index = PlayerPrefs.GetInt("NewNotice_Index", 0);
			return _m_PlayerPrefs_NewNotice_Index;
		}
		set
		{
			_m_PlayerPrefs_NewNotice_Index = value;
			PlayerPrefs.SetInt("NewNotice_Index", _m_PlayerPrefs_NewNotice_Index);
		}
	}

	public int m_PlayerPrefs_MyLeagueGrade
	{
		get
		{
			_m_PlayerPrefs_MyLeagueGrade = PlayerPrefs.GetInt("MyLeagueGrade", 0);
			return _m_PlayerPrefs_MyLeagueGrade;
		}
		set
		{
			_m_PlayerPrefs_MyLeagueGrade = value;
			PlayerPrefs.SetInt("MyLeagueGrade", _m_PlayerPrefs_MyLeagueGrade);
		}
	}

	public int m_PlayerPrefs_PreviousLeagueGrade
	{
		get
		{
			_m_PlayerPrefs_PreviousLeagueGrade = PlayerPrefs.GetInt("PreviousLeagueGrade", 0);
			return _m_PlayerPrefs_PreviousLeagueGrade;
		}
		set
		{
			_m_PlayerPrefs_PreviousLeagueGrade = value;
			PlayerPrefs.SetInt("PreviousLeagueGrade", _m_PlayerPrefs_PreviousLeagueGrade);
		}
	}

	public int m_PlayerPrefs_PreviousTotalRanking
	{
		get
		{
			_m_PlayerPrefs_PreviousTotalRanking = PlayerPrefs.GetInt("PreviousTotalRanking", 0);
			return _m_PlayerPrefs_PreviousTotalRanking;
		}
		set
		{
			_m_PlayerPrefs_PreviousTotalRanking = value;
			PlayerPrefs.SetInt("PreviousTotalRanking", _m_PlayerPrefs_PreviousTotalRanking);
		}
	}

	/// <summary>
	/// The get returns only the cached field. The set writes "m_PlayerPrefs_IntroSkip" at once.
	/// LoadOptionPlayerPrefs reads that key back through this setter, so loading also rewrites the
	/// same value.
	/// </summary>
	public int m_PlayerPrefs_IntroSkip
	{
		get
		{
			return _IntroSkip;
		}
		set
		{
			_IntroSkip = value;
			PlayerPrefs.SetInt("m_PlayerPrefs_IntroSkip", value);
		}
	}

	/// <summary>
	/// Stored under "OpenAgreementWindow2". Reading under any other key would start from 0 again.
	/// </summary>
	public int m_PlayerPrefs_OpenAgreementWindow
	{
		get
		{
			_m_PlayerPrefs_OpenAgreementWindow = PlayerPrefs.GetInt("OpenAgreementWindow2", 0);
			return _m_PlayerPrefs_OpenAgreementWindow;
		}
		set
		{
			_m_PlayerPrefs_OpenAgreementWindow = value;
			PlayerPrefs.SetInt("OpenAgreementWindow2", _m_PlayerPrefs_OpenAgreementWindow);
		}
	}

	public int m_PlayerPrefs_ConnectCancel
	{
		get
		{
			_m_PlayerPrefs_ConnectCancel = PlayerPrefs.GetInt("ConnectCancel", 0);
			return _m_PlayerPrefs_ConnectCancel;
		}
		set
		{
			_m_PlayerPrefs_ConnectCancel = value;
			PlayerPrefs.SetInt("ConnectCancel", _m_PlayerPrefs_ConnectCancel);
		}
	}

	/// <summary>
	/// Persisted under "FinalStageIndex". FinalBattleStageIndex is a separate field that this
	/// property neither reads nor writes.
	/// </summary>
	public int m_PlayerPrefs_FinalStageIndex
	{
		get
		{
			_m_PlayerPrefs_FinalStageIndex = PlayerPrefs.GetInt("FinalStageIndex", 0);
			return _m_PlayerPrefs_FinalStageIndex;
		}
		set
		{
			_m_PlayerPrefs_FinalStageIndex = value;
			PlayerPrefs.SetInt("FinalStageIndex", _m_PlayerPrefs_FinalStageIndex);
		}
	}

	/// <summary>
	/// Loads the battle bundle map at most once per run. The flag is set before the call, so a
	/// second call returns at once even while the first is still running.
	/// </summary>
	public void LoadBundleData()
	{
		if (mIsLoadedBundleData)
		{
			return;
		}

		mIsLoadedBundleData = true;
		mBattleDataManager.LoadBundleMap();
    }

    /// <summary>
    /// Sets up the singleton. It runs before any Start, and also during the Instantiate call made
    /// by the Instance getter.
    /// </summary>
    private void Awake()
    {
        ChangeFont();

        // Takes the first branch when no instance exists yet, or when this component is already
        // the registered one.
        if (mInstance == null || mInstance == this)
        {
            mInstance = this;
            DontDestroyOnLoad(base.gameObject);
            // Counts every active GlobalData in the loaded scenes. When more than one exists, this
            // object destroys itself instead of loading settings.
            GlobalData[] array = UnityEngine.Object.FindObjectsOfType(typeof(GlobalData)) as GlobalData[];
            if (array != null && array.Length > 1)
            {
                UnityEngine.Object.Destroy(base.gameObject);
                IsEnableToCreate = false;
            }
            else
            {
                // Only the surviving single instance loads the saved ID and options and turns off
                // OnGUI layout. The ID load must come before any login code reads the
                // m_PlayerPrefs_ID fields.
                RenderSettings.ambientLight = Color.white;
                LoadIDPassPlayerPrefs();
                LoadOptionPlayerPrefs();
                base.useGUILayout = false;
            }
        }
        else if (base.gameObject != mInstance.gameObject)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        else
        {
            LoadIDPassPlayerPrefs();
            LoadOptionPlayerPrefs();
            base.useGUILayout = false;
            DontDestroyOnLoad(base.gameObject);
        }
        // Runs on every path, including the destroyed duplicate, so mSceneType reflects the scene
        // loaded at startup.
        CheckLevelLoad();
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the device screen from dimming while
        // the game runs.
        Screen.sleepTimeout = -1;
        ProjectName = SolriTroConfigSetting.Instance.GameTitle;
    }

	/// <summary>
	/// Loads the table-driven cash rates and turns on StartLog when either on-screen log flag is
	/// set. Then it re-checks the scene and starts the 10-second bundle map check.
	/// </summary>
	private void Start()
	{
		LoadGlobalValue();
		if (ShowErrorLogOnScreen)
		{
			StartLog = true;
		}
		if (ShowScreenLogOnScreen)
		{
			StartLog = true;
		}
		CheckLevelLoad();
		StartCoroutine(BundleMapCheckCorutine());
	}

	/// <summary>
	/// Runs for as long as this object stays active. It waits 10 seconds before the first check and
	/// between checks.
	/// </summary>
	private IEnumerator BundleMapCheckCorutine()
	{
		while (true)
		{
			yield return new WaitForSeconds(10f);
			BundleResources.CheckBundleMapTime();
		}
	}

	public void SetLoadingImageType(LoadingImageType eType)
	{
		Type_LoadingImage = eType;
	}

	public void ChangeLoginArea(LoginArea eType)
	{
		LoginType = eType;
	}

	/// <summary>
	/// Unity message sent after each scene load. It keeps mSceneType in step, since this object
	/// persists across loads.
	/// </summary>
	private void OnLevelWasLoaded(int level)
	{
		CheckLevelLoad();
	}

	/// <summary>
	/// Maps the active scene name to mSceneType. There are two splash scene names, and any other
	/// name keeps the previous value. Example: loading "NewBattle" sets BATTLE, while loading an
	/// unlisted scene after Town keeps TOWN.
	/// </summary>
	private void CheckLevelLoad()
	{
		if (Application.loadedLevelName == null)
		{
			return;
		}
		bool flag = mSceneType == eSceneType.SPLASH;
		if (Application.loadedLevelName.CompareTo("Splash") == 0 || Application.loadedLevelName.CompareTo("Splash_Quavovo") == 0)
		{
			mSceneType = eSceneType.SPLASH;
		}
		else if (Application.loadedLevelName.CompareTo("Main") == 0)
		{
			mSceneType = eSceneType.MAIN;
		}
		else if (Application.loadedLevelName.CompareTo("NewLogin") == 0)
		{
			mSceneType = eSceneType.LOGIN;
		}
		else if (Application.loadedLevelName.CompareTo("Loading") == 0)
		{
			mSceneType = eSceneType.LOADING;
		}
		else if (Application.loadedLevelName.CompareTo("Town") == 0)
		{
			mSceneType = eSceneType.TOWN;
		}
		else if (Application.loadedLevelName.CompareTo("NewBattle") == 0)
		{
			mSceneType = eSceneType.BATTLE;
		}
		else if (Application.loadedLevelName.CompareTo("TutorialBattle") == 0)
		{
			mSceneType = eSceneType.TUTORIAL;
		}
		else if (Application.loadedLevelName.CompareTo("StageMake") == 0)
		{
			mSceneType = eSceneType.SCENE_MAKE;
		}
		else if (Application.loadedLevelName.CompareTo("FriendTown") == 0)
		{
			mSceneType = eSceneType.FRIENDTOWN;
		}
	}

	/// <summary>
	/// Based on mSceneType, not the IsTownScene flag, so it follows the name-based detection in
	/// CheckLevelLoad.
	/// </summary>
	public bool IsSceneTownOrBattle()
	{
		if (mSceneType == eSceneType.TOWN || mSceneType == eSceneType.BATTLE)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Advances the quest manager each frame, then runs the on-screen log timer. Example: after
	/// ScreenLog sets the timer to 5, it drops by deltaTime each frame and clears the text on the
	/// frame it goes below 0.
	/// </summary>
	private void Update()
	{
		mQuestManager.Update2();

		if (fLogWritterDisabledTime > 0f)
		{
			fLogWritterDisabledTime -= Time.deltaTime;
			if (fLogWritterDisabledTime < 0f)
			{
				szLogString = string.Empty;
			}
		}
	}

	/// <summary>
	/// Appends a message and its stack trace only when ShowErrorLogOnScreen is set. Entries of type
	/// Log are dropped unless ShowLog_Debug is also set. Warnings, errors and exceptions always
	/// pass.
	/// </summary>
	private void LogHandler(string szLog, string szStack, LogType eType)
	{
		if (ShowErrorLogOnScreen)
		{
            if (!(!ShowLog_Debug && eType == LogType.Log))
            {
                szLogString = szLogString + szLog + "\n" + szStack;
                fLogWritterDisabledTime = 5f;
            }
		}
	}

	/// <summary>
	/// Adds a line with no stack trace and restarts the 5-second clear timer. Text keeps building
	/// until 5 seconds pass without a new line.
	/// </summary>
	public void ScreenLog(string szLog)
	{
		szLogString = szLogString + szLog + "\n";
		fLogWritterDisabledTime = 5f;
	}

	public void ClearLog()
	{
		szLogString = string.Empty;
	}

	/// <summary>
	/// Any platform other than Android or iPhone, including the editor, reports the desktop type.
	/// </summary>
	public WD_Define.OS_TYPE GetOSType()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return WD_Define.OS_TYPE.OS_ANDROID;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return WD_Define.OS_TYPE.OS_IOS;
		}
		return WD_Define.OS_TYPE.OS_WINDOW_DESKTOP;
	}

	/// <summary>
	/// Only the iPhone player returns the stored Apple token. Android and every other platform get
	/// an empty string.
	/// </summary>
	public string GetDeviceToken()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			return string.Empty;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return m_szAppleDeviceToken;
		}
		return string.Empty;
	}

	/// <summary>
	/// Overwrites the two cash rates with table values when their entries exist, and otherwise
	/// keeps the default of 1. Each lookup is done twice, once for the null test and once to read
	/// the value.
	/// </summary>
	private void LoadGlobalValue()
	{
		if (TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_USE_BUILDING_CASH) != null)
		{
			CashPerTime = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_USE_BUILDING_CASH).GlobalTypeValue;
		}
		if (TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_USE_SOLDIER_CASH) != null)
		{
			CashPerTimeForSoldier = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_USE_SOLDIER_CASH).GlobalTypeValue;
		}
	}

	/// <summary>
	/// Lazy accessor. It uses the static reference if set, otherwise finds an existing object in
	/// the scene, and as a last resort instantiates the GlobalData prefab from Resources, keeps it
	/// across loads and detects its scene.
	/// </summary>
	public static GlobalData Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = UnityEngine.Object.FindObjectOfType(typeof(GlobalData)) as GlobalData;
				if (mInstance == null)
				{
					// Instantiate runs Awake on the new object before this line returns, so the
					// settings load and singleton registration happen before GetComponent below.
					GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Global/GlobalData")) as GameObject;
					gameObject.name = "GlobalData";
					DontDestroyOnLoad(gameObject);
					mInstance = gameObject.GetComponent<GlobalData>();
					mInstance.CheckLevelLoad();
				}
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Unity returns 0 for a missing int key and an empty string for a missing string key, so a
	/// fresh install starts with both remember flags at 0 and empty credentials.
	/// </summary>
	public void LoadIDPassPlayerPrefs()
	{
		m_PlayerPrefs_MemoryCheck_ID = PlayerPrefs.GetInt("MemoryCheckID");
		m_PlayerPrefs_MemoryCheck_Pass = PlayerPrefs.GetInt("MemoryCheckPass");
		m_PlayerPrefs_ID = PlayerPrefs.GetString("MemoryID");
		m_PlayerPrefs_Pass = PlayerPrefs.GetString("MemoryPass");
	}

	/// <summary>
	/// Must use the same four keys as LoadIDPassPlayerPrefs. Otherwise the saved values are never
	/// read back.
	/// </summary>
	public void SaveIDPassPlayerPrefs()
	{
		PlayerPrefs.SetInt("MemoryCheckID", m_PlayerPrefs_MemoryCheck_ID);
		PlayerPrefs.SetInt("MemoryCheckPass", m_PlayerPrefs_MemoryCheck_Pass);
		PlayerPrefs.SetString("MemoryID", m_PlayerPrefs_ID);
		PlayerPrefs.SetString("MemoryPass", m_PlayerPrefs_Pass);
	}

	/// <summary>
	/// Goes through the static Instance, so calling it can create the GlobalData object if none
	/// exists yet.
	/// </summary>
	public static BuildType GetBuildType()
	{
		return Instance.mBuildType;
    }

    /// <summary>
    /// Keeps three things in step: the region field, the UI language and the in-memory language
    /// option. It does not write PlayerPrefs, so the choice persists only after
    /// SaveOptionPlayerPrefs.
    /// </summary>
    public void SetRegionCode(eRegionCode eCode)
    {
        mRegionCode = eCode;
        UILanguage.Language = eCode;
        m_PlayerPrefs_Language = (int)mRegionCode;
    }

	/// <summary>
	/// Reads every option key with its default, applies the sound volumes and clears local pushes
	/// when town notices are off. It then resolves the UI language and sound pack. Must run before
	/// code reads mRegionCode or mSoundReginCode.
	/// </summary>
	public void LoadOptionPlayerPrefs()
	{
		m_PlayerPrefs_BackgroundSound = PlayerPrefs.GetInt("OptionBackground", 1);
		m_PlayerPrefs_PerformenceLevel = PlayerPrefs.GetInt("PerformenceLevel", 1);
		m_PlayerPrefs_Language = PlayerPrefs.GetInt("OptionLanguage", 0);
		m_PlayerPrefs_BattleControl = PlayerPrefs.GetInt("BattleControl", 1);
		m_PlayerPrefs_EffectSound = PlayerPrefs.GetInt("OptionEffectSound", 1);
		m_PlayerPrefs_Notice_All = PlayerPrefs.GetInt("OptionNoticeAll", 1);
		m_PlayerPrefs_Notice_Notice = PlayerPrefs.GetInt("OptionNoticeNotice", 1);
		m_PlayerPrefs_Notice_Town = PlayerPrefs.GetInt("OptionNoticeTown", 1);
		m_PlayerPrefs_Notice_Battle = PlayerPrefs.GetInt("OptionNoticeBattle", 1);
		m_PlayerPrefs_Notice_EventNotice = PlayerPrefs.GetInt("OptionNoticeEventNotice", 1);
		m_PlayerPrefs_Notice_NightTimeNotice = PlayerPrefs.GetInt("OptionNoticeNightTimeNotice", 1);
		m_PlayerPrefs_SoundPack = PlayerPrefs.GetInt("OptionSoundPack", 0);
		m_PlayerPrefs_AccountManage_Google = PlayerPrefs.GetInt("OptionAccountManageGoogle", 1);
		m_PlayerPrefs_AccountManage_IOS = PlayerPrefs.GetInt("OptionAccountManageIOS", 1);
		m_PlayerPrefs_AccountManage_Facebook = PlayerPrefs.GetInt("OptionAccountManageFacebook", 1);
		m_PlayerPrefs_BackgroundSoundVolume = PlayerPrefs.GetInt("BackgroundSoundVolume", 2);
		m_PlayerPrefs_EffectSoundVolume = PlayerPrefs.GetInt("EffectSoundVolume", 2);
		m_PlayerPrefs_IntroSkip = PlayerPrefs.GetInt("m_PlayerPrefs_IntroSkip", 0);
		m_PlayerPrefs_GlobalChat_First = PlayerPrefs.GetInt("m_PlayerPrefs_GlobalChat_First", 0);
		// In the Windows editor the package item level is always forced to 0 instead of being read
		// from storage.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			m_PlayerPrefs_ViewPackageItemLevel = 0;
		}
		else
		{
			m_PlayerPrefs_ViewPackageItemLevel = PlayerPrefs.GetInt("ViewPackageItemLevel", 0);
		}
		// Goes through Instance rather than this. During Awake's first branch mInstance has
		// already been set to this object.
		SoundEffectModule.BGVolumeSet(Instance.m_PlayerPrefs_BackgroundSoundVolume);
		SoundEffectModule.EffectVolumeSet(Instance.m_PlayerPrefs_EffectSoundVolume);
		// A stored value of 0 for town notices clears all pending local pushes at every load.
		if (m_PlayerPrefs_Notice_Town == 0)
		{
			SolriTroSDKManager.Instance.ClearLocalPush();
		}
		// Casts the stored int directly to the region enum. A value that matches no defined member
		// passes through unchanged.
		SetRegionCode((eRegionCode)m_PlayerPrefs_Language);
		// No language chosen yet, so one is derived from the device language code according to the
		// build type. Example: an Iran build on a device reporting "fa" gets PER, and a Thailand
		// build reporting "ko" gets ENG.
		if (mRegionCode == eRegionCode.NONE)
		{
			string languageCode = SolriTroUtils.GetLanguageCode();
			if (GetBuildType() == BuildType.Thailand)
			{
				if (languageCode == "th")
				{
					SetRegionCode(eRegionCode.THA);
				}
				else
				{
					SetRegionCode(eRegionCode.ENG);
				}
			}
			else if (GetBuildType() == BuildType.Iran)
			{
				if (languageCode == "ko")
				{
					SetRegionCode(eRegionCode.KOR);
				}
				else if (languageCode == "th")
				{
					SetRegionCode(eRegionCode.THA);
				}
				else if (languageCode == "fa")
				{
					SetRegionCode(eRegionCode.PER);
				}
				else if (languageCode == "ar")
				{
					SetRegionCode(eRegionCode.ARB);
				}
				else
				{
					SetRegionCode(eRegionCode.ENG);
				}
			}
			else if (languageCode == "ko")
			{
				SetRegionCode(eRegionCode.KOR);
			}
			else
			{
				SetRegionCode(eRegionCode.ENG);
			}
			m_PlayerPrefs_Language = (int)mRegionCode;
		}
		else
		{
			SetRegionCode(mRegionCode);
		}
		// The sound pack is chosen separately from the UI language. An unset pack becomes ENG in
		// memory only, until the options are saved.
		mSoundReginCode = (eRegionCode)m_PlayerPrefs_SoundPack;
		if (mSoundReginCode == eRegionCode.NONE)
		{
			mSoundReginCode = eRegionCode.ENG;
			m_PlayerPrefs_SoundPack = (int)mSoundReginCode;
		}
	}

	/// <summary>
	/// Writes the option fields back under the keys LoadOptionPlayerPrefs reads. Intro skip is
	/// written by its own setter instead.
	/// </summary>
	public void SaveOptionPlayerPrefs()
	{
		PlayerPrefs.SetInt("OptionBackground", m_PlayerPrefs_BackgroundSound);
		PlayerPrefs.SetInt("PerformenceLevel", m_PlayerPrefs_PerformenceLevel);
		PlayerPrefs.SetInt("OptionLanguage", m_PlayerPrefs_Language);
		PlayerPrefs.SetInt("BattleControl", m_PlayerPrefs_BattleControl);
		PlayerPrefs.SetInt("OptionEffectSound", m_PlayerPrefs_EffectSound);
		PlayerPrefs.SetInt("OptionNoticeAll", m_PlayerPrefs_Notice_All);
		PlayerPrefs.SetInt("OptionNoticeNotice", m_PlayerPrefs_Notice_Notice);
		PlayerPrefs.SetInt("OptionNoticeTown", m_PlayerPrefs_Notice_Town);
		PlayerPrefs.SetInt("OptionNoticeBattle", m_PlayerPrefs_Notice_Battle);
		PlayerPrefs.SetInt("OptionNoticeEventNotice", m_PlayerPrefs_Notice_EventNotice);
		PlayerPrefs.SetInt("OptionNoticeNightTimeNotice", m_PlayerPrefs_Notice_NightTimeNotice);
		PlayerPrefs.SetInt("OptionSoundPack", m_PlayerPrefs_SoundPack);
		PlayerPrefs.SetInt("OptionAccountManageGoogle", m_PlayerPrefs_AccountManage_Google);
		PlayerPrefs.SetInt("OptionAccountManageIOS", m_PlayerPrefs_AccountManage_IOS);
		PlayerPrefs.SetInt("OptionAccountManageFacebook", m_PlayerPrefs_AccountManage_Facebook);
		PlayerPrefs.SetInt("BackgroundSoundVolume", m_PlayerPrefs_BackgroundSoundVolume);
		PlayerPrefs.SetInt("EffectSoundVolume", m_PlayerPrefs_EffectSoundVolume);
		PlayerPrefs.SetInt("ViewPackageItemLevel", m_PlayerPrefs_ViewPackageItemLevel);
		PlayerPrefs.SetInt("m_PlayerPrefs_GlobalChat_First", m_PlayerPrefs_GlobalChat_First);
	}

	public void ApplyOption()
	{
	}

	public void GotoPatchURL(string szParam)
	{
	}

	/// <summary>
	/// Forces a managed collection, then asks Unity to unload assets no longer referenced. The
	/// message text is not used.
	/// </summary>
	public void ReceivedMemoryWarning(string message)
	{
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// True only while the socket is connected and the login flag is set. IsGameServerLogin applies
	/// the same test.
	/// </summary>
	public bool IsEnableToNetRequest()
	{
		if (!AsyncSocket.Instance.IsConnected() || !IsLogin)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// A tutorial remains while the main step is below MaxTutorialStep, or while any of event
	/// tutorials 101 to 105 is not cleared. Example: with a step of 11 and a maximum of 11, the
	/// result depends only on those five event checks.
	/// </summary>
	public bool IsRemainTutorial()
	{
		if (UserDataManager.Instance.GetUserData().m_byTutorialStep < Instance.MaxTutorialStep)
		{
			return true;
		}
		if (UserDataManager.Instance == null)
		{
			return false;
		}
		if (!UserDataManager.Instance.IsClearEventTutorial(101))
		{
			return true;
		}
		if (!UserDataManager.Instance.IsClearEventTutorial(102))
		{
			return true;
		}
		if (!UserDataManager.Instance.IsClearEventTutorial(103))
		{
			return true;
		}
		if (!UserDataManager.Instance.IsClearEventTutorial(104))
		{
			return true;
		}
		if (!UserDataManager.Instance.IsClearEventTutorial(105))
		{
			return true;
		}
		return false;
	}

	public bool IsGameServerLogin()
	{
		if (!AsyncSocket.Instance.IsConnected() || !IsLogin)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns false while a tutorial is playing or once the main tutorial is complete. Otherwise
	/// it returns true even when the next step is not allowed to start.
	/// </summary>
	public bool CheckStartTutorial()
	{
		if (IsTutorialPlaying)
		{
			return false;
		}
		if (UserDataManager.Instance.GetUserData().m_byTutorialStep >= MaxTutorialStep)
		{
			return false;
		}
		// Asks about the step after the stored one. Example: a stored step of 4 checks whether
		// step 5 may start.
		if (MainTutorial.Instance.IsEnableToStartTutorial(UserDataManager.Instance.GetUserData().m_byTutorialStep + 1, true))
		{
			MainTutorial.Instance.DoTutorial(0, true, true);
		}
		return true;
	}

	/// <summary>
	/// Loads the build-specific slang list into SlangListCSV, one entry per non-empty line. It runs
	/// at most once per run, and a missing asset leaves the list as it was.
	/// </summary>
	public void LoadSlangCSV()
	{
		if (IsLoadedSlang)
		{
			return;
		}
		IsLoadedSlang = true;

		TextAsset textAsset = null;
		// Thailand and Iran builds use their own folders. Every other build type loads the shared
		// list.
		switch (Instance.mBuildType)
		{
			case BuildType.Quavovo:
				textAsset = BundleResources.Load("GameData/SlangList", typeof(TextAsset)) as TextAsset;
				break;

			case BuildType.Thailand:
				textAsset = BundleResources.Load("GameData/Thailand/SlangList", typeof(TextAsset)) as TextAsset;
				break;

			case BuildType.Iran:
				textAsset = BundleResources.Load("GameData/Iran/SlangList", typeof(TextAsset)) as TextAsset;
				break;

			default:
				textAsset = BundleResources.Load("GameData/SlangList", typeof(TextAsset)) as TextAsset;
				break;
		}
		
    	if (textAsset == null)
    	{
	    	return;
    	}
    	// The finally block disposes the memory stream even when reading throws. The reader is
    	// closed only on the normal path.
    	MemoryStream memoryStream = new MemoryStream(textAsset.bytes);
    	try
    	{
	    	StreamReader streamReader = new StreamReader(memoryStream);
	    	while (!streamReader.EndOfStream)
	    	{
		    	string item = streamReader.ReadLine();
		    	// Blank lines are skipped, so an empty line never becomes a slang entry.
		    	if (!(item == string.Empty))
		    	{
			    	SlangListCSV.Add(item);
		    	}
	    	}
			streamReader.Close();
    	}
    	finally
    	{
        	memoryStream.Dispose();
	    }
    }

	/// <summary>
	/// Returns UTC when IsUtcTimeType is set, which is the default, and otherwise the device's
	/// local time. Callers comparing times must use the same setting on both sides.
	/// </summary>
	public System.DateTime GetNowTime()
	{
		if (IsUtcTimeType)
		{
			return System.DateTime.UtcNow;
		}
		return System.DateTime.Now;
	}
}
