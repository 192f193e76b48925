/*
 * Provides two static entry points for the town message protocol. Init calls the static Init on
 * the nested Factory of each message type in WD_ProtocolTown, one after another. GetType maps a
 * namespace-qualified type name string to the matching System.Type through a string switch. The
 * two methods share no state, so GetType gives the same answers whether or not Init has run. Both
 * cover the same 189 message types in the same order: six groups of four (REQ, ACK, NAK, NTF),
 * fifty-four groups of three (REQ, ACK, NAK) and three single NTF types, so 24 + 162 + 3 = 189.
 */
using WD_ProtocolTown;

/// @file ProtocolTown_Init.cs 
/// @brief 자동 생성 화일 프로토콜 초기화 화일 기존의 화일에 덮어 씌워질 수 있음
/// @attention MakeProtocol.exe에 의하여 자동으로 생성된 화일, 수정 금지

public class ProtocolTown_Init
{
	/// <summary>
	/// Being static, one dictionary would serve the whole process. It has no initializer, so it
	/// stays null until some code assigns an instance, and calling TryGetValue or Add on it before
	/// then throws NullReferenceException. Once created with the default comparer, its string keys
	/// compare ordinally and case-sensitively. Add throws ArgumentException on a duplicate name and
	/// ArgumentNullException on a null name.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, int> messageIndexByName;         /// 프로토콜 이름,메시지 인덱스 사전
    /// @brief 초기화 화일
	public static void Init()
	{
		// Each statement reaches the nested Factory type of one message class and calls its
		// parameterless static Init. Nothing is returned or collected, so whatever a factory sets
		// up stays inside that message type. The calls run strictly top to bottom on the calling
		// thread with no try/catch, so if one throws, every call after it is skipped and the
		// exception reaches the caller of Init.
		CGS_HERO_LIST_REQ.Factory.Init();
		GSC_HERO_LIST_ACK.Factory.Init();
		GSC_HERO_LIST_NAK.Factory.Init();
		GSC_HERO_LIST_NTF.Factory.Init();
		// The list runs in groups that share a stem, such as BUILDING_LIST here: a REQ, then its
		// ACK and NAK, and for six stems an NTF as a fourth entry. A new group is appended here
		// and, in the same order, as cases in GetType, which keeps the two lists aligned for
		// anyone comparing them.
		CGS_BUILDING_LIST_REQ.Factory.Init();
		GSC_BUILDING_LIST_ACK.Factory.Init();
		GSC_BUILDING_LIST_NAK.Factory.Init();
		GSC_BUILDING_LIST_NTF.Factory.Init();
		CGS_CREATE_BUILDING_REQ.Factory.Init();
		// Prefixes are not uniform within a group: this request is CGS_ while its replies are
		// GCS_. Each call must name the class exactly as declared, since a name with no matching
		// type in WD_ProtocolTown fails to compile.
		GCS_CREATE_BUILDING_ACK.Factory.Init();
		GCS_CREATE_BUILDING_NAK.Factory.Init();
		CGS_BUILDING_UPGRADE_REQ.Factory.Init();
		GSC_BUILDING_UPGRADE_ACK.Factory.Init();
		GSC_BUILDING_UPGRADE_NAK.Factory.Init();
		CGS_BUILDING_MOVE_REQ.Factory.Init();
		GSC_BUILDING_MOVE_ACK.Factory.Init();
		GSC_BUILDING_MOVE_NAK.Factory.Init();
		CGS_BUILDING_STATE_CHANGE_REQ.Factory.Init();
		GSC_BUILDING_STATE_CHANGE_ACK.Factory.Init();
		GSC_BUILDING_STATE_CHANGE_NAK.Factory.Init();
		CGS_DESTROY_BUILDING_REQ.Factory.Init();
		GSC_DESTROY_BUILDING_ACK.Factory.Init();
		GSC_DESTROY_BUILDING_NAK.Factory.Init();
		// The PRODUCT_RESOURCELIST and RESOURCE_HARVEST groups also pair a CGS_ request with GCS_
		// replies. The calls name those classes exactly as they are declared.
		CGS_PRODUCT_RESOURCELIST_REQ.Factory.Init();
		GCS_PRODUCT_RESOURCELIST_ACK.Factory.Init();
		GCS_PRODUCT_RESOURCELIST_NAK.Factory.Init();
		CGS_RESOURCE_HARVEST_REQ.Factory.Init();
		GCS_RESOURCE_HARVEST_ACK.Factory.Init();
		GCS_RESOURCE_HARVEST_NAK.Factory.Init();
		// STOREHOUSE_ITEM_LIST is one of the six four-entry groups. Its NTF factory is initialized
		// right after the NAK, with nothing between.
		CGS_STOREHOUSE_ITEM_LIST_REQ.Factory.Init();
		GSC_STOREHOUSE_ITEM_LIST_ACK.Factory.Init();
		GSC_STOREHOUSE_ITEM_LIST_NAK.Factory.Init();
		GSC_STOREHOUSE_ITEM_LIST_NTF.Factory.Init();
		// The three item groups that follow (REGISTER, CANCEL and COMPLETE) each contribute
		// exactly three calls. That accounts for nine of the 189.
		CGS_REGISTER_ITEM_REQ.Factory.Init();
		GSC_REGISTER_ITEM_ACK.Factory.Init();
		GSC_REGISTER_ITEM_NAK.Factory.Init();
		CGS_CANCEL_ITEM_REQ.Factory.Init();
		GSC_CANCEL_ITEM_ACK.Factory.Init();
		GSC_CANCEL_ITEM_NAK.Factory.Init();
		CGS_COMPLETE_ITEM_REQ.Factory.Init();
		GSC_COMPLETE_ITEM_ACK.Factory.Init();
		GSC_COMPLETE_ITEM_NAK.Factory.Init();
		CGS_SOLDIER_LIST_REQ.Factory.Init();
		GSC_SOLDIER_LIST_ACK.Factory.Init();
		GSC_SOLDIER_LIST_NAK.Factory.Init();
		GSC_SOLDIER_LIST_NTF.Factory.Init();
		CGS_RECRUIT_LIST_REQ.Factory.Init();
		GSC_RECRUIT_LIST_ACK.Factory.Init();
		GSC_RECRUIT_LIST_NAK.Factory.Init();
		CGS_RECRUIT_UNIT_REQ.Factory.Init();
		// In this group every name keeps the CGS_ prefix, replies included, and the CANCEL_UNIT
		// group below does the same. GetType keys these types under those same CGS_ spellings.
		CGS_RECRUIT_UNIT_ACK.Factory.Init();
		CGS_RECRUIT_UNIT_NAK.Factory.Init();
		CGS_CANCEL_UNIT_REQ.Factory.Init();
		CGS_CANCEL_UNIT_ACK.Factory.Init();
		CGS_CANCEL_UNIT_NAK.Factory.Init();
		CGS_RECRUIT_COMPLETE_REQ.Factory.Init();
		GSC_RECRUIT_COMPLETE_ACK.Factory.Init();
		GSC_RECRUIT_COMPLETE_NAK.Factory.Init();
		CGS_SOLDIER_LEVELUP_REQ.Factory.Init();
		GSC_SOLDIER_LEVELUP_ACK.Factory.Init();
		GSC_SOLDIER_LEVELUP_NAK.Factory.Init();
		CGS_SOLDIER_LEVELUP_CANCEL_REQ.Factory.Init();
		GSC_SOLDIER_LEVELUP_CANCEL_ACK.Factory.Init();
		GSC_SOLDIER_LEVELUP_CANCEL_NAK.Factory.Init();
		CGS_SOLDIER_LEVELUP_COMPLETE_REQ.Factory.Init();
		GSC_SOLDIER_LEVELUP_COMPLETE_ACK.Factory.Init();
		GSC_SOLDIER_LEVELUP_COMPLETE_NAK.Factory.Init();
		CGS_TRADE_RESOURCE_REQ.Factory.Init();
		GSC_TRADE_RESOURCE_ACK.Factory.Init();
		GSC_TRADE_RESOURCE_NAK.Factory.Init();
		// QUEST_LIST carries an NTF like HERO_LIST, BUILDING_LIST, STOREHOUSE_ITEM_LIST and
		// SOLDIER_LIST. The later MISSION_LIST and GUARDIAN_LIST groups have only three entries.
		CGS_QUEST_LIST_REQ.Factory.Init();
		GSC_QUEST_LIST_ACK.Factory.Init();
		GSC_QUEST_LIST_NAK.Factory.Init();
		GSC_QUEST_LIST_NTF.Factory.Init();
		CGS_REGISTER_QUEST_REQ.Factory.Init();
		GSC_REGISTER_QUEST_ACK.Factory.Init();
		GSC_REGISTER_QUEST_NAK.Factory.Init();
		CGS_REWARD_QUEST_REQ.Factory.Init();
		GSC_REWARD_QUEST_ACK.Factory.Init();
		GSC_REWARD_QUEST_NAK.Factory.Init();
		CGS_GUARDIAN_LIST_REQ.Factory.Init();
		GSC_GUARDIAN_LIST_ACK.Factory.Init();
		GSC_GUARDIAN_LIST_NAK.Factory.Init();
		CGS_REGISTER_GUARDIAN_REQ.Factory.Init();
		GSC_REGISTER_GUARDIAN_ACK.Factory.Init();
		GSC_REGISTER_GUARDIAN_NAK.Factory.Init();
		CGS_CANCEL_GUARDIAN_REQ.Factory.Init();
		GSC_CANCEL_GUARDIAN_ACK.Factory.Init();
		GSC_CANCEL_GUARDIAN_NAK.Factory.Init();
		CGS_REGISTER_BUFF_REQ.Factory.Init();
		GSC_REGISTER_BUFF_ACK.Factory.Init();
		GSC_REGISTER_BUFF_NAK.Factory.Init();
		CGS_CANCEL_BUFF_REQ.Factory.Init();
		GSC_CANCEL_BUFF_ACK.Factory.Init();
		GSC_CANCEL_BUFF_NAK.Factory.Init();
		CGS_COMPLETE_BUFF_REQ.Factory.Init();
		GSC_COMPLETE_BUFF_ACK.Factory.Init();
		GSC_COMPLETE_BUFF_NAK.Factory.Init();
		// The battle history, revenge and field view groups use CSR_ and SCA_ prefixes. They are
		// initialized in the same pass as the rest, with no separate step; BATTLE_HISTORY is the
		// sixth group that carries an NTF.
		CSR_BATTLE_HISTORY_REQ.Factory.Init();
		SCA_BATTLE_HISTORY_ACK.Factory.Init();
		SCA_BATTLE_HISTORY_NAK.Factory.Init();
		SCA_BATTLE_HISTORY_NTF.Factory.Init();
		CSR_BATTLE_REVENGE_REQ.Factory.Init();
		SCA_BATTLE_REVENGE_ACK.Factory.Init();
		SCA_BATTLE_REVENGE_NAK.Factory.Init();
		CSR_USER_FIELD_VIEW_REQ.Factory.Init();
		SCA_USER_FIELD_VIEW_ACK.Factory.Init();
		SCA_USER_FIELD_VIEW_NAK.Factory.Init();
		CGS_USER_LEVEL_UPGRADE_REQ.Factory.Init();
		GSC_USER_LEVEL_UPGRADE_ACK.Factory.Init();
		GSC_USER_LEVEL_UPGRADE_NAK.Factory.Init();
		CGS_SOLDIER_UPGRADE_SKILL_REQ.Factory.Init();
		GSC_SOLDIER_UPGRADE_SKILL_ACK.Factory.Init();
		GSC_SOLDIER_UPGRADE_SKILL_NAK.Factory.Init();
		// The gem-related groups (hero and building unlock, hero and building equip, combination)
		// sit together here. The hero unequip group comes much later, so position in the list does
		// not follow topic.
		CGS_HERO_UNLOCK_GEM_REQ.Factory.Init();
		GSC_HERO_UNLOCK_GEM_ACK.Factory.Init();
		GSC_HERO_UNLOCK_GEM_NAK.Factory.Init();
		CGS_BUILDING_UNLOCK_GEM_REQ.Factory.Init();
		GSC_BUILDING_UNLOCK_GEM_ACK.Factory.Init();
		GSC_BUILDING_UNLOCK_GEM_NAK.Factory.Init();
		CGS_HERO_EQUIP_GEM_REQ.Factory.Init();
		GSC_HERO_EQUIP_GEM_ACK.Factory.Init();
		GSC_HERO_EQUIP_GEM_NAK.Factory.Init();
		CGS_BUILDING_EQUIP_GEM_REQ.Factory.Init();
		GSC_BUILDING_EQUIP_GEM_ACK.Factory.Init();
		GSC_BUILDING_EQUIP_GEM_NAK.Factory.Init();
		CGS_GEM_COMBINATION_REQ.Factory.Init();
		GSC_GEM_COMBINATION_ACK.Factory.Init();
		GSC_GEM_COMBINATION_NAK.Factory.Init();
		CGS_LEVELUP_STORE_REQ.Factory.Init();
		GSC_LEVELUP_STORE_ACK.Factory.Init();
		GSC_LEVELUP_STORE_NAK.Factory.Init();
		CGS_MOVE_BUILDINGLIST_REQ.Factory.Init();
		GSC_MOVE_BUILDINGLIST_ACK.Factory.Init();
		GSC_MOVE_BUILDINGLIST_NAK.Factory.Init();
		CGS_REPAIR_GIMMICK_REQ.Factory.Init();
		GSC_REPAIR_GIMMICK_ACK.Factory.Init();
		GSC_REPAIR_GIMMICK_NAK.Factory.Init();
		CGS_CANCEL_BUILDING_REQ.Factory.Init();
		GSC_CANCEL_BUILDING_ACK.Factory.Init();
		GSC_CANCEL_BUILDING_NAK.Factory.Init();
		// GSC_RANKING_INFO_NTF stands alone, with no REQ, ACK or NAK beside it.
		// GSC_TIME_EVNET_LIST_NTF and GSC_DESTROY_GIMMICK_NTF below are the other two single
		// entries.
		GSC_RANKING_INFO_NTF.Factory.Init();
		CGS_MISSION_LIST_REQ.Factory.Init();
		GSC_MISSION_LIST_ACK.Factory.Init();
		GSC_MISSION_LIST_NAK.Factory.Init();
		CGS_REWARD_MISSION_REQ.Factory.Init();
		GSC_REWARD_MISSION_ACK.Factory.Init();
		GSC_REWARD_MISSION_NAK.Factory.Init();
		CGS_TUTORIAL_COMPLETE_REQ.Factory.Init();
		GSC_TUTORIAL_COMPLETE_ACK.Factory.Init();
		GSC_TUTORIAL_COMPLETE_NAK.Factory.Init();
		CGS_HERO_ACHIEVEMENT_LIST_REQ.Factory.Init();
		GSC_HERO_ACHIEVEMENT_LIST_ACK.Factory.Init();
		GSC_HERO_ACHIEVEMENT_LIST_NAK.Factory.Init();
		// The class is called with the EVNET spelling as declared; the same spelling is the
		// GetType key.
		GSC_TIME_EVNET_LIST_NTF.Factory.Init();
		CGS_HERO_UNEQUIP_GEM_REQ.Factory.Init();
		GSC_HERO_UNEQUIP_GEM_ACK.Factory.Init();
		GSC_HERO_UNEQUIP_GEM_NAK.Factory.Init();
		CGS_COMPLETED_STAGE_LIST_REQ.Factory.Init();
		GSC_COMPLETED_STAGE_LIST_ACK.Factory.Init();
		GSC_COMPLETED_STAGE_LIST_NAK.Factory.Init();
		CGS_CREATE_KEY_REQ.Factory.Init();
		GSC_CREATE_KEY_ACK.Factory.Init();
		GSC_CREATE_KEY_NAK.Factory.Init();
		GSC_DESTROY_GIMMICK_NTF.Factory.Init();
		// Four minigame groups follow. Starting and ending the thief game are separate three-entry
		// groups, each with its own request.
		CGS_MINIGAME_FISHING_REQ.Factory.Init();
		GSC_MINIGAME_FISHING_ACK.Factory.Init();
		GSC_MINIGAME_FISHING_NAK.Factory.Init();
		CGS_MINIGAME_MINE_REQ.Factory.Init();
		GSC_MINIGAME_MINE_ACK.Factory.Init();
		GSC_MINIGAME_MINE_NAK.Factory.Init();
		CGS_MINIGAME_START_THIEF_REQ.Factory.Init();
		GSC_MINIGAME_START_THIEF_ACK.Factory.Init();
		GSC_MINIGAME_START_THIEF_NAK.Factory.Init();
		CGS_MINIGAME_END_THIEF_REQ.Factory.Init();
		GSC_MINIGAME_END_THIEF_ACK.Factory.Init();
		GSC_MINIGAME_END_THIEF_NAK.Factory.Init();
		CGS_PROTECT_BUFF_TIME_REQ.Factory.Init();
		GSC_PROTECT_BUFF_TIME_ACK.Factory.Init();
		GSC_PROTECT_BUFF_TIME_NAK.Factory.Init();
		CGS_REPLAY_DATA_REQ.Factory.Init();
		GSC_REPLAY_DATA_ACK.Factory.Init();
		GSC_REPLAY_DATA_NAK.Factory.Init();
		CGS_EVENT_TUTORIAL_REQ.Factory.Init();
		GSC_EVENT_TUTORIAL_ACK.Factory.Init();
		GSC_EVENT_TUTORIAL_NAK.Factory.Init();
		CGS_STAGE_CLEAR_REWARD_REQ.Factory.Init();
		GSC_STAGE_CLEAR_REWARD_ACK.Factory.Init();
		// This is the last of the 189 calls. Init then returns with no status, so its caller
		// cannot tell from the return which factories did anything.
		GSC_STAGE_CLEAR_REWARD_NAK.Factory.Init();
	}
    /// @brief 메시지 생성
    public static System.Type GetType(string type_name)
    {
        // The method is static and takes a string, so it does not replace object.GetType(); a
        // parameterless GetType() call still returns an instance's runtime type. The local starts
        // as null so that any name matching no case falls through to default and is returned as
        // null.
        System.Type type = null;
        // Matching is an ordinary C# string switch: exact, ordinal and case-sensitive, with no
        // trimming. For example, "WD_ProtocolTown.GSC_HERO_LIST_ACK" returns
        // typeof(GSC_HERO_LIST_ACK). "GSC_HERO_LIST_ACK" without the namespace, or the same full
        // name in lower case, misses every case and returns null. A null type_name matches no case
        // label either, so it goes to default.
        switch (type_name)
        {
            // Each key is the namespace, a dot and the class name. For these top-level,
            // non-generic classes that is exactly what Type.FullName returns, so
            // typeof(X).FullName passed back in returns X. The spaces before each colon lie
            // outside the quotes and play no part in matching.
            case "WD_ProtocolTown.CGS_HERO_LIST_REQ"            : {type = typeof(WD_ProtocolTown.CGS_HERO_LIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_HERO_LIST_ACK"            : {type = typeof(WD_ProtocolTown.GSC_HERO_LIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_HERO_LIST_NAK"            : {type = typeof(WD_ProtocolTown.GSC_HERO_LIST_NAK) ;} break;
            case "WD_ProtocolTown.GSC_HERO_LIST_NTF"            : {type = typeof(WD_ProtocolTown.GSC_HERO_LIST_NTF) ;} break;
            case "WD_ProtocolTown.CGS_BUILDING_LIST_REQ"        : {type = typeof(WD_ProtocolTown.CGS_BUILDING_LIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_LIST_ACK"        : {type = typeof(WD_ProtocolTown.GSC_BUILDING_LIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_LIST_NAK"        : {type = typeof(WD_ProtocolTown.GSC_BUILDING_LIST_NAK) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_LIST_NTF"        : {type = typeof(WD_ProtocolTown.GSC_BUILDING_LIST_NTF) ;} break;
            case "WD_ProtocolTown.CGS_CREATE_BUILDING_REQ"      : {type = typeof(WD_ProtocolTown.CGS_CREATE_BUILDING_REQ) ;} break;
            // The key and the typeof both use the GCS_ spelling of the class. The same stem looked
            // up with GSC_ matches nothing and returns null.
            case "WD_ProtocolTown.GCS_CREATE_BUILDING_ACK"      : {type = typeof(WD_ProtocolTown.GCS_CREATE_BUILDING_ACK) ;} break;
            case "WD_ProtocolTown.GCS_CREATE_BUILDING_NAK"      : {type = typeof(WD_ProtocolTown.GCS_CREATE_BUILDING_NAK) ;} break;
            case "WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ"     : {type = typeof(WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK"     : {type = typeof(WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_UPGRADE_NAK"     : {type = typeof(WD_ProtocolTown.GSC_BUILDING_UPGRADE_NAK) ;} break;
            case "WD_ProtocolTown.CGS_BUILDING_MOVE_REQ"        : {type = typeof(WD_ProtocolTown.CGS_BUILDING_MOVE_REQ) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_MOVE_ACK"        : {type = typeof(WD_ProtocolTown.GSC_BUILDING_MOVE_ACK) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_MOVE_NAK"        : {type = typeof(WD_ProtocolTown.GSC_BUILDING_MOVE_NAK) ;} break;
            case "WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ": {type = typeof(WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK": {type = typeof(WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK": {type = typeof(WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK) ;} break;
            case "WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ"     : {type = typeof(WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ) ;} break;
            case "WD_ProtocolTown.GSC_DESTROY_BUILDING_ACK"     : {type = typeof(WD_ProtocolTown.GSC_DESTROY_BUILDING_ACK) ;} break;
            case "WD_ProtocolTown.GSC_DESTROY_BUILDING_NAK"     : {type = typeof(WD_ProtocolTown.GSC_DESTROY_BUILDING_NAK) ;} break;
            case "WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ" : {type = typeof(WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ) ;} break;
            // The resource groups are keyed under their GCS_ reply names in the same way, so a
            // lookup must use that spelling.
            case "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK" : {type = typeof(WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK) ;} break;
            case "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK" : {type = typeof(WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK) ;} break;
            case "WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ"     : {type = typeof(WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ) ;} break;
            case "WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK"     : {type = typeof(WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK) ;} break;
            case "WD_ProtocolTown.GCS_RESOURCE_HARVEST_NAK"     : {type = typeof(WD_ProtocolTown.GCS_RESOURCE_HARVEST_NAK) ;} break;
            case "WD_ProtocolTown.CGS_STOREHOUSE_ITEM_LIST_REQ" : {type = typeof(WD_ProtocolTown.CGS_STOREHOUSE_ITEM_LIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_ACK" : {type = typeof(WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NAK" : {type = typeof(WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NAK) ;} break;
            case "WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NTF" : {type = typeof(WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NTF) ;} break;
            case "WD_ProtocolTown.CGS_REGISTER_ITEM_REQ"        : {type = typeof(WD_ProtocolTown.CGS_REGISTER_ITEM_REQ) ;} break;
            case "WD_ProtocolTown.GSC_REGISTER_ITEM_ACK"        : {type = typeof(WD_ProtocolTown.GSC_REGISTER_ITEM_ACK) ;} break;
            case "WD_ProtocolTown.GSC_REGISTER_ITEM_NAK"        : {type = typeof(WD_ProtocolTown.GSC_REGISTER_ITEM_NAK) ;} break;
            case "WD_ProtocolTown.CGS_CANCEL_ITEM_REQ"          : {type = typeof(WD_ProtocolTown.CGS_CANCEL_ITEM_REQ) ;} break;
            case "WD_ProtocolTown.GSC_CANCEL_ITEM_ACK"          : {type = typeof(WD_ProtocolTown.GSC_CANCEL_ITEM_ACK) ;} break;
            case "WD_ProtocolTown.GSC_CANCEL_ITEM_NAK"          : {type = typeof(WD_ProtocolTown.GSC_CANCEL_ITEM_NAK) ;} break;
            case "WD_ProtocolTown.CGS_COMPLETE_ITEM_REQ"        : {type = typeof(WD_ProtocolTown.CGS_COMPLETE_ITEM_REQ) ;} break;
            case "WD_ProtocolTown.GSC_COMPLETE_ITEM_ACK"        : {type = typeof(WD_ProtocolTown.GSC_COMPLETE_ITEM_ACK) ;} break;
            case "WD_ProtocolTown.GSC_COMPLETE_ITEM_NAK"        : {type = typeof(WD_ProtocolTown.GSC_COMPLETE_ITEM_NAK) ;} break;
            case "WD_ProtocolTown.CGS_SOLDIER_LIST_REQ"         : {type = typeof(WD_ProtocolTown.CGS_SOLDIER_LIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_LIST_ACK"         : {type = typeof(WD_ProtocolTown.GSC_SOLDIER_LIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_LIST_NAK"         : {type = typeof(WD_ProtocolTown.GSC_SOLDIER_LIST_NAK) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_LIST_NTF"         : {type = typeof(WD_ProtocolTown.GSC_SOLDIER_LIST_NTF) ;} break;
            case "WD_ProtocolTown.CGS_RECRUIT_LIST_REQ"         : {type = typeof(WD_ProtocolTown.CGS_RECRUIT_LIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_RECRUIT_LIST_ACK"         : {type = typeof(WD_ProtocolTown.GSC_RECRUIT_LIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_RECRUIT_LIST_NAK"         : {type = typeof(WD_ProtocolTown.GSC_RECRUIT_LIST_NAK) ;} break;
            case "WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ"         : {type = typeof(WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ) ;} break;
            // The key keeps the CGS_ prefix the class has, for example
            // "WD_ProtocolTown.CGS_RECRUIT_UNIT_ACK". The GSC_ form of this stem returns null.
            case "WD_ProtocolTown.CGS_RECRUIT_UNIT_ACK"         : {type = typeof(WD_ProtocolTown.CGS_RECRUIT_UNIT_ACK) ;} break;
            case "WD_ProtocolTown.CGS_RECRUIT_UNIT_NAK"         : {type = typeof(WD_ProtocolTown.CGS_RECRUIT_UNIT_NAK) ;} break;
            case "WD_ProtocolTown.CGS_CANCEL_UNIT_REQ"          : {type = typeof(WD_ProtocolTown.CGS_CANCEL_UNIT_REQ) ;} break;
            case "WD_ProtocolTown.CGS_CANCEL_UNIT_ACK"          : {type = typeof(WD_ProtocolTown.CGS_CANCEL_UNIT_ACK) ;} break;
            case "WD_ProtocolTown.CGS_CANCEL_UNIT_NAK"          : {type = typeof(WD_ProtocolTown.CGS_CANCEL_UNIT_NAK) ;} break;
            case "WD_ProtocolTown.CGS_RECRUIT_COMPLETE_REQ"     : {type = typeof(WD_ProtocolTown.CGS_RECRUIT_COMPLETE_REQ) ;} break;
            case "WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK"     : {type = typeof(WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK) ;} break;
            case "WD_ProtocolTown.GSC_RECRUIT_COMPLETE_NAK"     : {type = typeof(WD_ProtocolTown.GSC_RECRUIT_COMPLETE_NAK) ;} break;
            case "WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ"      : {type = typeof(WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_ACK"      : {type = typeof(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_ACK) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_NAK"      : {type = typeof(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_NAK) ;} break;
            // These longer names push the colon past the padded column. That changes layout only;
            // matching is the same as for every other case.
            case "WD_ProtocolTown.CGS_SOLDIER_LEVELUP_CANCEL_REQ": {type = typeof(WD_ProtocolTown.CGS_SOLDIER_LEVELUP_CANCEL_REQ) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK": {type = typeof(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_NAK": {type = typeof(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_NAK) ;} break;
            case "WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ": {type = typeof(WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_ACK": {type = typeof(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_ACK) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_NAK": {type = typeof(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_NAK) ;} break;
            case "WD_ProtocolTown.CGS_TRADE_RESOURCE_REQ"       : {type = typeof(WD_ProtocolTown.CGS_TRADE_RESOURCE_REQ) ;} break;
            case "WD_ProtocolTown.GSC_TRADE_RESOURCE_ACK"       : {type = typeof(WD_ProtocolTown.GSC_TRADE_RESOURCE_ACK) ;} break;
            case "WD_ProtocolTown.GSC_TRADE_RESOURCE_NAK"       : {type = typeof(WD_ProtocolTown.GSC_TRADE_RESOURCE_NAK) ;} break;
            case "WD_ProtocolTown.CGS_QUEST_LIST_REQ"           : {type = typeof(WD_ProtocolTown.CGS_QUEST_LIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_QUEST_LIST_ACK"           : {type = typeof(WD_ProtocolTown.GSC_QUEST_LIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_QUEST_LIST_NAK"           : {type = typeof(WD_ProtocolTown.GSC_QUEST_LIST_NAK) ;} break;
            case "WD_ProtocolTown.GSC_QUEST_LIST_NTF"           : {type = typeof(WD_ProtocolTown.GSC_QUEST_LIST_NTF) ;} break;
            case "WD_ProtocolTown.CGS_REGISTER_QUEST_REQ"       : {type = typeof(WD_ProtocolTown.CGS_REGISTER_QUEST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_REGISTER_QUEST_ACK"       : {type = typeof(WD_ProtocolTown.GSC_REGISTER_QUEST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_REGISTER_QUEST_NAK"       : {type = typeof(WD_ProtocolTown.GSC_REGISTER_QUEST_NAK) ;} break;
            case "WD_ProtocolTown.CGS_REWARD_QUEST_REQ"         : {type = typeof(WD_ProtocolTown.CGS_REWARD_QUEST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_REWARD_QUEST_ACK"         : {type = typeof(WD_ProtocolTown.GSC_REWARD_QUEST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_REWARD_QUEST_NAK"         : {type = typeof(WD_ProtocolTown.GSC_REWARD_QUEST_NAK) ;} break;
            case "WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ"        : {type = typeof(WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK"        : {type = typeof(WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK"        : {type = typeof(WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK) ;} break;
            case "WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ"    : {type = typeof(WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ) ;} break;
            case "WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK"    : {type = typeof(WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK) ;} break;
            case "WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK"    : {type = typeof(WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK) ;} break;
            case "WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ"      : {type = typeof(WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ) ;} break;
            case "WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK"      : {type = typeof(WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK) ;} break;
            case "WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK"      : {type = typeof(WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK) ;} break;
            case "WD_ProtocolTown.CGS_REGISTER_BUFF_REQ"        : {type = typeof(WD_ProtocolTown.CGS_REGISTER_BUFF_REQ) ;} break;
            case "WD_ProtocolTown.GSC_REGISTER_BUFF_ACK"        : {type = typeof(WD_ProtocolTown.GSC_REGISTER_BUFF_ACK) ;} break;
            case "WD_ProtocolTown.GSC_REGISTER_BUFF_NAK"        : {type = typeof(WD_ProtocolTown.GSC_REGISTER_BUFF_NAK) ;} break;
            case "WD_ProtocolTown.CGS_CANCEL_BUFF_REQ"          : {type = typeof(WD_ProtocolTown.CGS_CANCEL_BUFF_REQ) ;} break;
            case "WD_ProtocolTown.GSC_CANCEL_BUFF_ACK"          : {type = typeof(WD_ProtocolTown.GSC_CANCEL_BUFF_ACK) ;} break;
            case "WD_ProtocolTown.GSC_CANCEL_BUFF_NAK"          : {type = typeof(WD_ProtocolTown.GSC_CANCEL_BUFF_NAK) ;} break;
            case "WD_ProtocolTown.CGS_COMPLETE_BUFF_REQ"        : {type = typeof(WD_ProtocolTown.CGS_COMPLETE_BUFF_REQ) ;} break;
            case "WD_ProtocolTown.GSC_COMPLETE_BUFF_ACK"        : {type = typeof(WD_ProtocolTown.GSC_COMPLETE_BUFF_ACK) ;} break;
            case "WD_ProtocolTown.GSC_COMPLETE_BUFF_NAK"        : {type = typeof(WD_ProtocolTown.GSC_COMPLETE_BUFF_NAK) ;} break;
            // CSR_ and SCA_ types are keyed the same way, namespace plus class name, and each case
            // returns its own type.
            case "WD_ProtocolTown.CSR_BATTLE_HISTORY_REQ"       : {type = typeof(WD_ProtocolTown.CSR_BATTLE_HISTORY_REQ) ;} break;
            case "WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK"       : {type = typeof(WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK) ;} break;
            case "WD_ProtocolTown.SCA_BATTLE_HISTORY_NAK"       : {type = typeof(WD_ProtocolTown.SCA_BATTLE_HISTORY_NAK) ;} break;
            case "WD_ProtocolTown.SCA_BATTLE_HISTORY_NTF"       : {type = typeof(WD_ProtocolTown.SCA_BATTLE_HISTORY_NTF) ;} break;
            case "WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ"       : {type = typeof(WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ) ;} break;
            case "WD_ProtocolTown.SCA_BATTLE_REVENGE_ACK"       : {type = typeof(WD_ProtocolTown.SCA_BATTLE_REVENGE_ACK) ;} break;
            case "WD_ProtocolTown.SCA_BATTLE_REVENGE_NAK"       : {type = typeof(WD_ProtocolTown.SCA_BATTLE_REVENGE_NAK) ;} break;
            case "WD_ProtocolTown.CSR_USER_FIELD_VIEW_REQ"      : {type = typeof(WD_ProtocolTown.CSR_USER_FIELD_VIEW_REQ) ;} break;
            case "WD_ProtocolTown.SCA_USER_FIELD_VIEW_ACK"      : {type = typeof(WD_ProtocolTown.SCA_USER_FIELD_VIEW_ACK) ;} break;
            case "WD_ProtocolTown.SCA_USER_FIELD_VIEW_NAK"      : {type = typeof(WD_ProtocolTown.SCA_USER_FIELD_VIEW_NAK) ;} break;
            case "WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ"   : {type = typeof(WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ) ;} break;
            case "WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_ACK"   : {type = typeof(WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_ACK) ;} break;
            case "WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_NAK"   : {type = typeof(WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_NAK) ;} break;
            case "WD_ProtocolTown.CGS_SOLDIER_UPGRADE_SKILL_REQ": {type = typeof(WD_ProtocolTown.CGS_SOLDIER_UPGRADE_SKILL_REQ) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_ACK": {type = typeof(WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_ACK) ;} break;
            case "WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_NAK": {type = typeof(WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_NAK) ;} break;
            case "WD_ProtocolTown.CGS_HERO_UNLOCK_GEM_REQ"      : {type = typeof(WD_ProtocolTown.CGS_HERO_UNLOCK_GEM_REQ) ;} break;
            case "WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_ACK"      : {type = typeof(WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_ACK) ;} break;
            case "WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_NAK"      : {type = typeof(WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_NAK) ;} break;
            case "WD_ProtocolTown.CGS_BUILDING_UNLOCK_GEM_REQ"  : {type = typeof(WD_ProtocolTown.CGS_BUILDING_UNLOCK_GEM_REQ) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_ACK"  : {type = typeof(WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_ACK) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_NAK"  : {type = typeof(WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_NAK) ;} break;
            case "WD_ProtocolTown.CGS_HERO_EQUIP_GEM_REQ"       : {type = typeof(WD_ProtocolTown.CGS_HERO_EQUIP_GEM_REQ) ;} break;
            case "WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK"       : {type = typeof(WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK) ;} break;
            case "WD_ProtocolTown.GSC_HERO_EQUIP_GEM_NAK"       : {type = typeof(WD_ProtocolTown.GSC_HERO_EQUIP_GEM_NAK) ;} break;
            case "WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ"   : {type = typeof(WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_ACK"   : {type = typeof(WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_ACK) ;} break;
            case "WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_NAK"   : {type = typeof(WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_NAK) ;} break;
            case "WD_ProtocolTown.CGS_GEM_COMBINATION_REQ"      : {type = typeof(WD_ProtocolTown.CGS_GEM_COMBINATION_REQ) ;} break;
            case "WD_ProtocolTown.GSC_GEM_COMBINATION_ACK"      : {type = typeof(WD_ProtocolTown.GSC_GEM_COMBINATION_ACK) ;} break;
            case "WD_ProtocolTown.GSC_GEM_COMBINATION_NAK"      : {type = typeof(WD_ProtocolTown.GSC_GEM_COMBINATION_NAK) ;} break;
            case "WD_ProtocolTown.CGS_LEVELUP_STORE_REQ"        : {type = typeof(WD_ProtocolTown.CGS_LEVELUP_STORE_REQ) ;} break;
            case "WD_ProtocolTown.GSC_LEVELUP_STORE_ACK"        : {type = typeof(WD_ProtocolTown.GSC_LEVELUP_STORE_ACK) ;} break;
            case "WD_ProtocolTown.GSC_LEVELUP_STORE_NAK"        : {type = typeof(WD_ProtocolTown.GSC_LEVELUP_STORE_NAK) ;} break;
            case "WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ"    : {type = typeof(WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_ACK"    : {type = typeof(WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_NAK"    : {type = typeof(WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_NAK) ;} break;
            case "WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ"       : {type = typeof(WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ) ;} break;
            case "WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK"       : {type = typeof(WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK) ;} break;
            case "WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK"       : {type = typeof(WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK) ;} break;
            case "WD_ProtocolTown.CGS_CANCEL_BUILDING_REQ"      : {type = typeof(WD_ProtocolTown.CGS_CANCEL_BUILDING_REQ) ;} break;
            case "WD_ProtocolTown.GSC_CANCEL_BUILDING_ACK"      : {type = typeof(WD_ProtocolTown.GSC_CANCEL_BUILDING_ACK) ;} break;
            case "WD_ProtocolTown.GSC_CANCEL_BUILDING_NAK"      : {type = typeof(WD_ProtocolTown.GSC_CANCEL_BUILDING_NAK) ;} break;
            // Single NTF types get a case of their own like any other entry. Looking one up does
            // not depend on a REQ or ACK of the same stem being present.
            case "WD_ProtocolTown.GSC_RANKING_INFO_NTF"         : {type = typeof(WD_ProtocolTown.GSC_RANKING_INFO_NTF) ;} break;
            case "WD_ProtocolTown.CGS_MISSION_LIST_REQ"         : {type = typeof(WD_ProtocolTown.CGS_MISSION_LIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_MISSION_LIST_ACK"         : {type = typeof(WD_ProtocolTown.GSC_MISSION_LIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_MISSION_LIST_NAK"         : {type = typeof(WD_ProtocolTown.GSC_MISSION_LIST_NAK) ;} break;
            case "WD_ProtocolTown.CGS_REWARD_MISSION_REQ"       : {type = typeof(WD_ProtocolTown.CGS_REWARD_MISSION_REQ) ;} break;
            case "WD_ProtocolTown.GSC_REWARD_MISSION_ACK"       : {type = typeof(WD_ProtocolTown.GSC_REWARD_MISSION_ACK) ;} break;
            case "WD_ProtocolTown.GSC_REWARD_MISSION_NAK"       : {type = typeof(WD_ProtocolTown.GSC_REWARD_MISSION_NAK) ;} break;
            case "WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ"    : {type = typeof(WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ) ;} break;
            case "WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_ACK"    : {type = typeof(WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_ACK) ;} break;
            case "WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_NAK"    : {type = typeof(WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_NAK) ;} break;
            case "WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ": {type = typeof(WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK": {type = typeof(WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK": {type = typeof(WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK) ;} break;
            // The key keeps the EVNET spelling of the class. A string spelled EVENT misses every
            // case and returns null.
            case "WD_ProtocolTown.GSC_TIME_EVNET_LIST_NTF"      : {type = typeof(WD_ProtocolTown.GSC_TIME_EVNET_LIST_NTF) ;} break;
            case "WD_ProtocolTown.CGS_HERO_UNEQUIP_GEM_REQ"     : {type = typeof(WD_ProtocolTown.CGS_HERO_UNEQUIP_GEM_REQ) ;} break;
            case "WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_ACK"     : {type = typeof(WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_ACK) ;} break;
            case "WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_NAK"     : {type = typeof(WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_NAK) ;} break;
            case "WD_ProtocolTown.CGS_COMPLETED_STAGE_LIST_REQ" : {type = typeof(WD_ProtocolTown.CGS_COMPLETED_STAGE_LIST_REQ) ;} break;
            case "WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_ACK" : {type = typeof(WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_ACK) ;} break;
            case "WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_NAK" : {type = typeof(WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_NAK) ;} break;
            case "WD_ProtocolTown.CGS_CREATE_KEY_REQ"           : {type = typeof(WD_ProtocolTown.CGS_CREATE_KEY_REQ) ;} break;
            case "WD_ProtocolTown.GSC_CREATE_KEY_ACK"           : {type = typeof(WD_ProtocolTown.GSC_CREATE_KEY_ACK) ;} break;
            case "WD_ProtocolTown.GSC_CREATE_KEY_NAK"           : {type = typeof(WD_ProtocolTown.GSC_CREATE_KEY_NAK) ;} break;
            case "WD_ProtocolTown.GSC_DESTROY_GIMMICK_NTF"      : {type = typeof(WD_ProtocolTown.GSC_DESTROY_GIMMICK_NTF) ;} break;
            case "WD_ProtocolTown.CGS_MINIGAME_FISHING_REQ"     : {type = typeof(WD_ProtocolTown.CGS_MINIGAME_FISHING_REQ) ;} break;
            case "WD_ProtocolTown.GSC_MINIGAME_FISHING_ACK"     : {type = typeof(WD_ProtocolTown.GSC_MINIGAME_FISHING_ACK) ;} break;
            case "WD_ProtocolTown.GSC_MINIGAME_FISHING_NAK"     : {type = typeof(WD_ProtocolTown.GSC_MINIGAME_FISHING_NAK) ;} break;
            case "WD_ProtocolTown.CGS_MINIGAME_MINE_REQ"        : {type = typeof(WD_ProtocolTown.CGS_MINIGAME_MINE_REQ) ;} break;
            case "WD_ProtocolTown.GSC_MINIGAME_MINE_ACK"        : {type = typeof(WD_ProtocolTown.GSC_MINIGAME_MINE_ACK) ;} break;
            case "WD_ProtocolTown.GSC_MINIGAME_MINE_NAK"        : {type = typeof(WD_ProtocolTown.GSC_MINIGAME_MINE_NAK) ;} break;
            case "WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ" : {type = typeof(WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ) ;} break;
            case "WD_ProtocolTown.GSC_MINIGAME_START_THIEF_ACK" : {type = typeof(WD_ProtocolTown.GSC_MINIGAME_START_THIEF_ACK) ;} break;
            case "WD_ProtocolTown.GSC_MINIGAME_START_THIEF_NAK" : {type = typeof(WD_ProtocolTown.GSC_MINIGAME_START_THIEF_NAK) ;} break;
            case "WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ"   : {type = typeof(WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ) ;} break;
            case "WD_ProtocolTown.GSC_MINIGAME_END_THIEF_ACK"   : {type = typeof(WD_ProtocolTown.GSC_MINIGAME_END_THIEF_ACK) ;} break;
            case "WD_ProtocolTown.GSC_MINIGAME_END_THIEF_NAK"   : {type = typeof(WD_ProtocolTown.GSC_MINIGAME_END_THIEF_NAK) ;} break;
            case "WD_ProtocolTown.CGS_PROTECT_BUFF_TIME_REQ"    : {type = typeof(WD_ProtocolTown.CGS_PROTECT_BUFF_TIME_REQ) ;} break;
            case "WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK"    : {type = typeof(WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK) ;} break;
            case "WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_NAK"    : {type = typeof(WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_NAK) ;} break;
            case "WD_ProtocolTown.CGS_REPLAY_DATA_REQ"          : {type = typeof(WD_ProtocolTown.CGS_REPLAY_DATA_REQ) ;} break;
            case "WD_ProtocolTown.GSC_REPLAY_DATA_ACK"          : {type = typeof(WD_ProtocolTown.GSC_REPLAY_DATA_ACK) ;} break;
            case "WD_ProtocolTown.GSC_REPLAY_DATA_NAK"          : {type = typeof(WD_ProtocolTown.GSC_REPLAY_DATA_NAK) ;} break;
            case "WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ"       : {type = typeof(WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ) ;} break;
            case "WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK"       : {type = typeof(WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK) ;} break;
            case "WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK"       : {type = typeof(WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK) ;} break;
            case "WD_ProtocolTown.CGS_STAGE_CLEAR_REWARD_REQ"   : {type = typeof(WD_ProtocolTown.CGS_STAGE_CLEAR_REWARD_REQ) ;} break;
            case "WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_ACK"   : {type = typeof(WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_ACK) ;} break;
            // This is the last of the 189 cases, one for each type Init calls. C# rejects
            // duplicate case labels at compile time, so every key is distinct. Each case ends in
            // break, so none falls into default.
            case "WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_NAK"   : {type = typeof(WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_NAK) ;} break;
            // Any other string writes "no type " plus the given name to the console and leaves
            // type null. For a null name the concatenation yields just "no type ", because C#
            // treats a null string operand as empty. Nothing is thrown, so a failed lookup only
            // shows on standard output.
            default                                             : {System.Console.WriteLine("no type " + type_name) ;} break;
        }

        // Callers get either the Type for one of the 189 listed names or null, so they must check
        // the result before using it. For instance, Activator.CreateInstance throws
        // ArgumentNullException when given null.
        return type;
    }

}
