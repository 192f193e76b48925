/// <summary>
/// More of the game's global enums. Values are only used by name unless a comment says where
/// a number goes; the string-table ones (DEFINE_ETC_STRING, ETC_*, eHARDCODING) are ETCMessage
/// ids of WD_String (TableManager.GetETCString), each member a row of its own.
/// </summary>

/// <summary>
/// Who a skill or buff works on. Parsed by name from the skill and buff tables (Enum.Parse), so
/// the names must stay the table's words. Ordered as the skill description strings.
/// </summary>
public enum ATTACK_TARGET
{
	ATT_SELF,
	ATT_ENEMY_ALL,
	ATT_ENEMY_BUILDING,
	ATT_ENEMY_DEFENCE_BUILDING,
	ATT_ENEMY_UNIT,
	ATT_ENEMY_HERO,
	ATT_ENEMY_SOLDIER,
	ATT_OUR_ALL,
	ATT_OUR_BUILDING,
	ATT_OUR_BUILDING_EXCEPT_GIMMICK,
	ATT_OUR_DEFENCE_BUILDING,
	ATT_OUR_UNIT,
	ATT_OUR_HERO,
	ATT_OUR_SOLDIER,
	ATT_ALL,
	ATT_ENEMY,
	ATT_MAX
}

/// <summary>
/// The channel an SDK sign-in result is about.
/// </summary>
public enum AccountKind
{
	NONE,
	Google,
	GameCenter,
	Facebook
}

/// <summary>
/// What a Facebook status post tells of (NFreeSDKManager.PostStatusUpdateToFacebook); the number is
/// the row of the Facebook publish table, in the order of PjwdLogUtility.FBShareType. Max: none.
/// </summary>
public enum FacebookUpdate
{
	HeroGet = 0,
	LevelUp = 1,
	DefenceBattle = 2,
	Max
}

/// <summary>
/// Rows of the account settings list, by number: Android leaves out 1, iPhone leaves out 0.
/// </summary>
public enum AccountManageKind
{
	AccountGoogle = 0,
	AccountIOS = 1,
	AccountFacebook = 2
}

/// <summary>
/// Physical or magical damage; None (0) means a buff does not change the attacker's own kind.
/// The ATK_ATTR_ names are the same two kinds under the skill loader's spelling.
/// </summary>
public enum AttackAttrType
{
	None = 0,
	Physical,
	Magical,
	ATK_ATTR_PHYSICAL = Physical,
	ATK_ATTR_MAGICAL = Magical
}

/// <summary>
/// Background music; the number is the row of the BGM table.
/// </summary>
public enum BGMType
{
	NONE = 0,
	Login,
	Town,
	TutorialTown,
	WorldMap,
	BattlePreview,
	BattleArrange,
	BattlePlaying_PvE,
	BattlePlaying_PvPAttack,
	BattlePlaying_PvPDefence,
	BattlePlaying_RealtimePvP,
	BattleVictroy,
	BattleDefeat,
	Minigame_HammerHunt
}

/// <summary>
/// Where a battle was started from, so the town can go back there; Max when none.
/// </summary>
public enum BattleMatchingType
{
	StageBattle,
	PvPBattle,
	HeroManagement,
	VisitEnemy,
	Max
}

public enum BuffEffectScaleType
{
	None,
	ScaleByEntitySize
}

/// <summary>
/// The market a build is made for (fonts, texts and channels differ).
/// </summary>
public enum BuildType
{
	Thailand,
	Iran,
	Quavovo
}

public enum CountryPack
{
	LanguagePack,
	SoundPack
}

/// <summary>
/// What made a crystal energy in battle.
/// </summary>
public enum CrystalEneryType
{
	WorldType,
	HeroType,
	BuildingType,
	SoldierType
}

/// <summary>
/// Debuff states, also the index of each state's immunity byte; ImmunityDebuffStat must stay
/// last, since it sizes that array.
/// </summary>
public enum DebuffType
{
	None = 0,
	Stun,
	Freezing,
	Modification,
	Oppression,
	Fear,
	BanAttack,
	Bind,
	ImmunityDebuffStat
}

/// <summary>
/// The node of an entity an effect is placed on.
/// </summary>
public enum EffectNode
{
	NodeBottom,
	NodeCenter,
	NodeTop
}

public enum EmblemListItemType
{
	Nation,
	BG,
	Frame,
	Mark
}

/// <summary>
/// How the place of a bullet's explosion is worked out.
/// </summary>
public enum ExplosionPosType
{
	CalcOnlyBulletSize,
	CalcBulletPosToOnwerPos
}

/// <summary>
/// The picture of the loading screen.
/// </summary>
public enum LoadingImageType
{
	LOADING_NORMAL,
	LOADING_QUICK,
	LOADING_DEFENCE,
	IMAGE_LOGIN
}

/// <summary>
/// What the loading scene loads for; Loading_Normal is the default.
/// </summary>
public enum LoadingSceneType
{
	Loading_Normal,
	Loading_BattleStage,
	Loading_BattlePvP,
	Loading_GoToTown
}

/// <summary>
/// Which tips the loading screen draws from.
/// </summary>
public enum LoadingTableType
{
	TMT_LOGIN,
	TMT_TOWN,
	TMT_BATTLE,
	TMT_INVADE,
	TMT_CONQUEST,
	TMT_DEFENSE
}

/// <summary>
/// Which login is running, so the login pushes of the server reach the screen that asked:
/// the login screen, the town, or the quick login after a disconnect.
/// </summary>
public enum LoginArea
{
	Login,
	Town,
	Quick
}

/// <summary>
/// The five build areas of the town as bits.
/// </summary>
[System.Flags]
public enum AreaMask
{
	AreaNone = 0,
	Area1 = 1 << 0,
	Area2 = 1 << 1,
	Area3 = 1 << 2,
	Area4 = 1 << 3,
	Area5 = 1 << 4
}

public enum DEFINE_ETC_STRING
{
	BTN_STRING_OK = 350010101,
	BTN_STRING_CANCEL = 350010102,
	BTN_STRING_RETRY = 350010103,
	BTN_STRING_EXIT = 350010104,
	NET_RETRY = 350010105
}

public enum DEF_ERROR
{
	DEF_ERROR_UNABLEARRIVECENTERING,
	DEF_ERROR_UNABLEARRIVEOHTERS,
	DEF_ERROR_DOEXTINGUISH_HAVENOTFIRE,
	DEF_ERROR_UNABLEEXTINGUISHCENTERING
}

public enum ERROR_CODE
{
	SAME_POSITION
}

public enum ETC_STRING_TYPE
{
	ERROR_CONNECT_RETRY = 350010201,
	TIME_DAY = 350010202,
	TIME_HOUR = 350010203,
	TIME_MINUTE = 350010204,
	TIME_SECOND = 350010205,
	RETURN_BOOBOO_SHOP_OPEN_TIME = 350010206
}

public enum ETC_TYPE
{
	BUY_AFTER_REGISTER = 350010301,
	RESTORE_ALL_BUILDING_USE_CASH = 350010302,
	NO_ACH_SYS = 350010303,
	NO_REPLAY_DATA = 350010304
}

/// <summary>
/// UserDataManager.Existed: whether the player was in a battle field at login.
/// </summary>
public class FIRST_STATE
{
	public const byte TEMP_NO = 0;
}

public enum INIT_EVENT_TUTORIAL
{
	TUTO_CITYHALL_LVUP
}

/// <summary>
/// UserDataManager.m_byOpenEventShop.
/// </summary>
public enum OPEN_EVENTSHOP
{
	CLOSE_SHOP
}

public enum eHARDCODING
{
	NTIME_DAY = 350010001,
	NTIME_HOUR = 350010002,
	NTIME_MINUTE = 350010003,
	NTIME_SECOND = 350010004,
	BTN_OK = 350010005,
	BTN_CANCEL = 350010006,
	DG_TITLE_NOTICE = 350010007,
	GOOGLE_PLAY_ITEM_PURCHASE_COMPLETE_ADDED_CASH = 350010008
}

/// <summary>
/// Result codes of the friend town that are not errors.
/// </summary>
public enum eResultcode
{
	RES_SUCCESS = 0,
	UNITYRES_ATTACKEND,
	UNITYRES_MYBUILDINGMOVEDIRECTLY,
	UNITYRES_MYBUILDINGMOVEDMB,
	UNITYRES_NOTYETATTACK
}

/// <summary>
/// The tabs of the challenge view, by their index.
/// </summary>
public enum eTapNum
{
	Total,
	Hero,
	Battle,
	Town
}

/// <summary>
/// The popups of PopUpPoolMaster, by their index.
/// </summary>
public enum PopUp
{
	tPopup_MaxPopulatio
}

public enum ServerNodeType
{
	eSN_Node_Battle
}

public enum e_SolriTroLog_OSType
{
	Android,
	iOS
}

/// <summary>
/// MainTutorial.DoTutorial numbers; START_TUTORIAL (0) starts the one after the saved step.
/// </summary>
public enum TUTORIAL_TYPE
{
	START_TUTORIAL = 0
}
