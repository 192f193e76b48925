/*
 * Declares shared enums, interfaces, delegates and small value structs used across the game. They
 * cover regions, server and scene states, unit and soldier kinds, town buttons, battle and
 * tutorial events, and async network state. Most enums number their members implicitly from 0, so
 * inserting a member shifts every later value.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// NONE and MAX bracket the five real regions, which hold 1 through 5; MAX is 6, one past the last.
/// </summary>
public enum eRegionCode
{
	NONE = 0,
	KOR = 1, // 대한민국,
	ENG = 2, // 영어 국가,
	THA = 3, // 태국,
	PER = 4,	// 페르시아,
	ARB = 5,	// 사우디아라비아,
	MAX = 6
}

public enum PatchURLType
{
	QuavovoTest = 0,
	Thai_RalroTix = 1,
	QuavovoGlobal = 2,
}

/// <summary>
/// Dabi, Garys and Doobo take 1 to 3 implicitly, and Soldier takes 5. Adding a member before Hero
/// would push Doobo to 4, leaving two names with the value 4.
/// </summary>
public enum ResidentType
{
	// 마을이 변경되도 주인을 찾기 위해.
	Norman = 0, // 기본 노먼의 평화로운 마을
	Dabi,// 다비
	Garys,// 개리
	Doobo,// 두보
	Hero = 4,	// 히어로의 마을
	Soldier, // 군인의 마을
	Shilia = 6, // 실리아의 마을 수호전에서 생성됨
}

public enum eServerCommand
{
	eSERVER_COMMAND_START,
	eSERVER_COMMAND_STOP,
}

public enum eServerCommandResult
{
	eSERVER_COMMAND_RESULT_NOT_REGISTERD,
	eSERVER_COMMAND_RESULT_STARTED,
	eSERVER_COMMAND_RESULT_STOPPED,
	eSERVER_COMMAND_RESULT_ALERADY_STARTED,
	eSERVER_COMMAND_RESULT_ALERADY_STOPPED,
}

public enum eServerStatus
{
	eSERVER_STATUS_NOT_REGISTERD,
	eSERVER_STATUS_STARTTING,
	eSERVER_STATUS_RUNNING,
	eSERVER_STATUS_STOPPING,
	eSERVER_STATUS_STOPPED,
}

/// <summary>
/// Values run from 0 to 19 in declaration order, ending with Mon at 19.
/// </summary>
public enum eUnitType
{
	HammerCorn = 0,  //일반 전사
	MagicCorn,  //마법 궁수
	ThrowCorn,  //투척 전사
	RollingCorn, //구르는 전사
	CollectCorn, // 크리스탈 콘
	Castle, // 크리스탈 성
	PureRing, // 순수의 고리
	Clay, // 클레이
	Elemental, // 원소 소환사
	AncientGuardian, // 고대의 수호병
	Radeck, // 랏덱
	Alice, // 엘리스
	Marcus, // 마커스
	HealingCorn, // 힐콘
	Lily, //Lily
	Tima, //Tima
    Bucoh, // 부코
    Brody, // 브로디
    Cheshire, // 체셔
    Mon
};

public enum SoldierType
{
	Warrior,
	Archer,
	Mage,
	Wolf,
	Knight,
	Destroyer,
	WhiteMage,
	Giant,
	ElephantTank,
	Goblin,
	WarriorHero,
	ArcherHero,
	MageHero
}

public enum eSceneType
{
	NONE,
	SPLASH,    
	MAIN,      
	LOGIN,     
	LOADING,   
	TOWN,      
	BATTLE,    
	SCENE_MAKE,
	TUTORIAL,
	FRIENDTOWN,
}

namespace ReaL
{
	/// <summary>
	/// ReadStream and ReadString both take a Stream. Here only ExcelLoad receives a language, while
	/// ILoader2 passes the language to ReadFile instead.
	/// </summary>
	public interface ILoader
	{
		void Init();
		void ReadStream( System.IO.Stream stream );
		void ReadString( System.IO.Stream stream );
		void ExcelLoad( string path, string language );
		void CheckReplaceFile( string tempFileName, string fileName );
		string GetFileName();
		void WriteFile( string path );
	}

	public interface ILoader2
	{
		void Init();
		void ReadFile( System.IO.Stream stream, string language );
		void ExcelLoad( string path );
		void CheckReplaceFile( string tempFileName, string fileName );
		string GetFileName();
		void WriteFile( string path );
	}
}

public enum NoticeKind
{
	All,        // 공지사항 게시판 전체 공지
	Town,       // 우리마을 게시판에 올라 온 공지
	Battle,     // 한판 붙어볼까 요청
	NightTime,  // 야간 공격으로 공격
	EventNotice, // 이벤트 공지
	MAX,
}

public enum TeamType
{
	None = 0,
	Attacker = 1,
	Defender = 2,
	// both teams, where a team is asked for
	MAX = 3,
};

/// <summary>
/// Numbering starts at 1, so default(PosType), which is 0, matches no named position.
/// </summary>
public enum PosType
{
	Pos_1 = 1,
	Pos_2 = 2,
	Pos_3 = 3,
	Pos_4 = 4,
	Pos_5 = 5,
	Pos_6 = 6,
	Pos_7 = 7,
	Pos_8 = 8,
	Pos_9 = 9,
	Pos_10 = 10,
	Pos_11 = 11,
	Pos_12 = 12,
	Pos_13 = 13,
	Pos_14 = 14,
	Pos_15 = 15,
}

/// <summary>
/// Members start at 1, and Max takes 21, one past SlideBtn at 20.
/// </summary>
public enum TownButtonType
{
	Mission = 1,
	Quest = 2,
	Battle = 3,
	Hero = 4,
	Soldier = 5,
	HeroBook = 6,
	CashShop = 7,
	Balloon = 8,
	Build = 9,
    BattleHistory = 10,
    Guild = 11,
    Ranking = 12,
    MailBox = 13,
    Option = 14,
    Resource = 15,
    Shield = 16,
    Builder = 17,
    UserInfo = 18,
    Package = 19,
    SlideBtn = 20,
	Max
}

namespace WD_Define {
/// <summary>
/// Max and Theme_Max both equal 5, so Enum.GetNames lists both, and formatting the value 5 may
/// print either name.
/// </summary>
public enum StageTheme
{
	None = 0,
	Theme_1 = 1,
	Theme_2 = 2,
	Theme_3 = 3,
	Theme_4 = 4,
	Max = 5,
	Theme_Max = Max,
}
}

[System.Serializable]
public enum StageMakerType
{
	None = 0,
	Attacker = 1,
	Defender = 2,
}

[System.Serializable]
public enum UnitControlType
{
	Normal = 0,
	SupporterControl,
	SoldierControl,
}

public enum TextureType
{
	Global = 0,
	Arabic,
}

/// <summary>
/// SA_MAX is 5, the count of area types before it; ST_MAX below is likewise 6.
/// </summary>
public enum SKILL_AREA_TYPE
{
	SA_ONETARGET = 0,
	SA_OWNGROUND,
	SA_TARGETGROUND,
	SA_TARGETGRADUAL,
	SA_TARGETSECTOR,
	SA_MAX,
}

public enum SKILL_TRIGGER
{
	ST_NONE = 0,
	ST_DESTROY_RATE,
	ST_MY_UNIT_DEATH,
	ST_COOLTIME,
	ST_ATK_COUNT,
	ST_SKILL_COUNT,
	ST_MAX,
}

/// <summary>
/// None comes last with the value 12, so a zero or default TurnEventType reads as UnitGeneration
/// rather than None.
/// </summary>
public enum TurnEventType
{
	UnitGeneration,		// 유닛 생성
	UseDefenceSkill,	// 수비 스킬 사용
	UnitMove,			// 유닛 이동 
	UnitAttack,			// 유닛 공격
	UnitUseSkill,		// 유닛 스킬 사용
	HeroAutoMode,		// 자동 모드 사용
	UseEmoticon,		// 이모티콘 사용하기
	UserControl,		// 지휘권 발동
	SetSecurityArea,	// 안전지대 설정
	UseBalloon,			// 말풍선 사용하기
	MakeCrystalGauge,	// 크리스탈 게이지 획득
	GainCrystalGauge,	// 크리스탈 게이지 소모
	None,
};

public enum ProvocationType
{
	Aggro_None = 0,
	Aggro_Removed = 1,
	Aggro_Added = 2,
}

public enum ScreenShakeType
{
	None = 0,
	Small = 1,
	Medium = 2,
	Large = 3,
	Larger = 4,
	Largest = 5,
}

/// <summary>
/// 튜토리얼 메시지
/// </summary>
public enum TutorialEventType
{
	NONE = 0,
	FADE,
	BUILD,
	BUILDING_UPGRADE,
	RECRUIT,
	SOLDIER_LEVELUP,
	HERO_PLACE,
	HERO_LEVELUP,
	HERO_ALTAR,
	HERO_STRENGTH,
	HERO_EVOLUTION,
	HERO_EQUIP_GEM,
	WAR_1,
	WAR_2,
	WAR_3,
	WAR_4,
	WAR_5,
	DROP_SHIP,
	BUILDING_EMPHASIZE,
	RESOURCE_EMPHASIZE,
	QUEST_EMPHASIZE,
	TOWN_NAME,
	HERO_SUMMON,
    MINIGAME,
}

namespace AsyncNetwork
{
	public enum AsyncErrorState
	{
		None,
		ReceiveError,
		SendError_Intentional,
		SendError,
	}

	public enum AsyncNetEvent
	{
		NetConnect,
		NetSend,
		NetDisconnect,
	}

	public enum AsyncNetState
	{
		NetIdle,
		NetConnecting,
		NetConnected,
		NetDisconnecting,
	}

	public enum DisconnectReason
	{
		Cannnot_Connect,
		Client_Disconnect,
		Server_Disconnect,
		Network_Unusable,
		Network_Changed,
	}

	public enum SocketEventType
	{
		CompleteConnect,
		CompleteReceive,
		CompleteSend,
	}

	/// <summary>
	/// Holds one event entry: the event kind, its protocol value and a receive handler stored
	/// alongside them.
	/// </summary>
	public struct NetEventQueue
	{
		public AsyncNetEvent mEventType;
		public ReaL.Protocol mProtocol;
		public AsyncSocketBase.Recv_Process mRecvProcess;
	}

	/// <summary>
	/// Pairs a receive callback with an object argument kept alongside it.
	/// </summary>
	public struct CallBackPair
	{
		public AsyncSocketBase.Recv_Process mCallbackFunc;
		public System.Object mArg;
	}
}

public delegate void WWWAsyncCallback( WWW www );

namespace IDL
{
	[System.Serializable]
	public enum eDirtyFlag
	{
		eDIRTY_NONE = 0,
		eDIRTY_CREATE = 1,
		eDIRTY_UPDATE = 2,
		eDIRTY_DELETE = 3,
	}
}

/// <summary>
/// eState_Max is 3, one past the playing state, whose name is spelled eStare_Playing.
/// </summary>
public enum eBattleState
{
	eState_WaitArrange = 0,
	eState_Arrange,
	eStare_Playing,
	eState_Max,
}

namespace CandyLib
{
	/// <summary>
	/// The total size arrives as a long, while each received size is an int.
	/// </summary>
	public delegate void FTPDownloadTotalSizeHandle( long totalSize );
	public delegate void FTPDownloadReceivedSizeHandle( int RcvSize );
}

namespace EntitySystem
{
	/// <summary>
	/// Normal and Terminate take 0 and 1, where eUnitType has HammerCorn and MagicCorn. So casting
	/// between the two enums lines up matching names only for the values 2 to 9.
	/// </summary>
	public enum AttackStyle
	{
		Normal =0,
		Terminate,
		ThrowCorn,
		RollingCorn,
		CollectCorn,
		Castle,
		PureRing,
		Clay,
		Elemental,
		AncientGuardian,
	}
};

namespace GameCore
{
	public struct Byte3
	{
		public byte A;
		public byte B;
		public byte C;
	}

	public struct Int2
	{
		public int A;
		public int B;
	}

	public struct Int3
	{
		public int A;
		public int B;
		public int C;
	}

	/// <summary>
	/// Unlike System.Nullable, T may be any type. The default has hasValue false and value
	/// default(T), and nothing blocks reading value when hasValue is false.
	/// </summary>
	public struct MyNullable<T>
	{
		public T value;
		public bool hasValue;
	}
}

namespace FFmpeg.AutoGen
{
	/// <summary>
	/// Wraps a 32-bit unsigned value, so it holds at most 4294967295.
	/// </summary>
	public struct size_t
	{
		public uint value;
	}
}
