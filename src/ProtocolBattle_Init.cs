/*
 * Registers the battle message types by calling a static Factory.Init on each one, and turns a
 * fully written type name string back into its System.Type. Init and GetType cover the same 85
 * nested types of WD_ProtocolBattle, in the same order, so a type added to one list belongs in the
 * other too. The two methods share no state. GetType uses only typeof, which does not depend on
 * Init having run, so it gives the same answer before or after registration. Unknown names do not
 * throw: GetType writes a console line and returns null.
 */
using System;

//  ◎프로토콜을 추가하면, 이 파일을 재발행 할수 있도록 하세요!!

//Battle
public class ProtocolBattle_Init
{
     static System.Collections.Generic.Dictionary<string, int> sRegTypeDic;
    
    // static 프로토콜 초기화 함수
    public static void Init()
    {
        // Makes 85 calls in all, one Factory.Init per message type, each with no arguments and no
        // return value to check. Whatever each call sets up lives inside the nested Factory
        // classes. The calls are grouped by message family, usually a CBS_ REQ followed by its
        // SBC_ replies. Calling Init a second time repeats every call, and whether that is
        // harmless depends on those factories. Each call here has a twin case in GetType, at the
        // same position in the list.
        WD_ProtocolBattle.CBS_REGISTER_PVP_MATCH_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK.Factory.Init();
        // The INVASION group has REQ, NAK and NTF but no ACK. GetType mirrors the same three
        // entries, so keep the groups matched entry for entry when one changes.
        WD_ProtocolBattle.CBS_INVASION_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_INVASION_NAK.Factory.Init();
        WD_ProtocolBattle.SBC_INVASION_NTF.Factory.Init();
        // BATTLE_LOAD_COMPLETE is a plain REQ, ACK, NAK triple. The PVP_STATE_ groups that follow
        // use other shapes: WAIT has only an NTF, ARRANGE and START_EFFECT have REQ, NAK and NTF,
        // and BATTLE has REQ and NTF.
        WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_STATE_WAIT_NTF.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_STATE_ARRANGE_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NAK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NTF.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_STATE_START_EFFECT_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NAK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_STATE_BATTLE_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_STATE_BATTLE_NTF.Factory.Init();
        // BATTLE_RESULT is one of the few groups that registers all four suffixes, REQ, ACK, NAK
        // and NTF, in that order.
        WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NAK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_USER_CONTROL_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_USER_CONTROL_NAK.Factory.Init();
        // The turn data entries form two interleaved families. There is a single TURN_DATA NTF,
        // and a TURN_DATA_LIST REQ with its NAK and three list notifies (START_, plain and END_).
        // After those comes a TURN_DATA REQ, ACK, NAK triple, so five of these names differ only
        // by LIST, START_ or END_.
        WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NAK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_START_TURN_DATA_LIST_NTF.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NTF.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_END_TURN_DATA_LIST_NTF.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_TURN_DATA_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_TURN_DATA_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_TURN_DATA_NAK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_USER_OUT_NTF.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK.Factory.Init();
        // This entry ends in NTF but starts with CBS_, as does CBS_PVP_CHANGE_REALTIME_NTF further
        // down. The next entry starts with CBC_. The GetType keys spell all three exactly this
        // way, so a caller must use these prefixes verbatim or get null back.
        WD_ProtocolBattle.CBS_PVP_BATTLE_STATE_UPDATE_NTF.Factory.Init();
        WD_ProtocolBattle.CBC_PVP_BATTLE_STATE_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_BATTLE_STATE_NTF.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_SHUTDOWN_BATTLE_SERVER_NTF.Factory.Init();
        // JOIN_BATTLE is a REQ, ACK, NAK triple followed by a separate JOIN_DEFENDER notify, and
        // MSG below pairs a REQ with an NTF and no ACK or NAK.
        WD_ProtocolBattle.CBS_PVP_JOIN_BATTLE_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_NAK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_JOIN_DEFENDER_NTF.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_BATTLE_MSG_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_BATTLE_MSG_NTF.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_SOLDIER_TRANSPORT_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_SEND_PNS_DEFENDER_NTF.Factory.Init();
        // From CBS_STAGE_JOIN_REQ to the end, every family is a complete REQ, ACK, NAK triple: ten
        // triples, 30 calls. A new family of the same shape would add three lines here and three
        // cases in GetType.
        WD_ProtocolBattle.CBS_STAGE_JOIN_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_STAGE_JOIN_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_STAGE_JOIN_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_STAGE_END_ARRANGE_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_SUMMON_FRIEND_HERO_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_STAGE_BATTLE_RESULT_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_PVP_BACKGROUND_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_BACKGROUND_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_PVP_BACKGROUND_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_SUMMON_SYSTEM_HERO_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_DEFENCE_STAGE_RESULT_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_CREATE_BUNKER_UNIT_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_ACK.Factory.Init();
        WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_NAK.Factory.Init();
        WD_ProtocolBattle.CBS_DESTROY_GIMMICK_REQ.Factory.Init();
        WD_ProtocolBattle.SBC_DESTROY_GIMMICK_ACK.Factory.Init();
        // Last registration. A type appended after it needs its own case in GetType, placed before
        // the default branch, or GetType returns null for that name even though its factory was
        // initialised.
        WD_ProtocolBattle.SBC_DESTROY_GIMMICK_NAK.Factory.Init();
    }

    // type을 문자열로 넘겨 type으로 반환하는 함수
    public static Type GetType(string type_name)
    {
        // Starts at null so that a name matching no case comes back as null. Without the
        // initialiser the default branch would leave the local unassigned, and the compiler
        // rejects reading it at the return.
        Type type = null;

        // A switch on a string compares with exact, case-sensitive ordinal equality, so the key
        // must be the full "WD_ProtocolBattle." prefix plus the type name, with no surrounding
        // spaces. For example, "WD_ProtocolBattle.SBC_PVP_TURN_DATA_ACK" yields
        // typeof(WD_ProtocolBattle.SBC_PVP_TURN_DATA_ACK), while "SBC_PVP_TURN_DATA_ACK" or a
        // lower-case spelling falls to default. A null type_name matches no case and also falls to
        // default. Unlike System.Type.GetType(string), nothing is searched by reflection; only
        // these 85 literal keys resolve.
        switch (type_name)
        {
            // Each key is the text of the typeof expression beneath it. Renaming a type means
            // editing both the key and the typeof, because a stale key still compiles and just
            // stops matching.
            case "WD_ProtocolBattle.CBS_REGISTER_PVP_MATCH_REQ":
                type = typeof(WD_ProtocolBattle.CBS_REGISTER_PVP_MATCH_REQ);
                break;
            case "WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK":
                type = typeof(WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK);
                break;
            case "WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK":
                type = typeof(WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK);
                break;
            case "WD_ProtocolBattle.CBS_INVASION_REQ":
                type = typeof(WD_ProtocolBattle.CBS_INVASION_REQ);
                break;
            case "WD_ProtocolBattle.SBC_INVASION_NAK":
                type = typeof(WD_ProtocolBattle.SBC_INVASION_NAK);
                break;
            case "WD_ProtocolBattle.SBC_INVASION_NTF":
                type = typeof(WD_ProtocolBattle.SBC_INVASION_NTF);
                break;
            case "WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ":
                type = typeof(WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ);
                break;
            case "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_ACK":
                type = typeof(WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_ACK);
                break;
            case "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK":
                type = typeof(WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_STATE_WAIT_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_STATE_WAIT_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_STATE_ARRANGE_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_STATE_ARRANGE_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NAK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NAK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_STATE_START_EFFECT_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_STATE_START_EFFECT_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NAK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NAK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_STATE_BATTLE_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_STATE_BATTLE_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_STATE_BATTLE_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_STATE_BATTLE_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NAK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NAK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_USER_CONTROL_ACK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_USER_CONTROL_ACK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_USER_CONTROL_NAK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_USER_CONTROL_NAK);
                break;
            // This single TURN_DATA_NTF key and the TURN_DATA_LIST_NTF key a few cases down differ
            // only by LIST_. Because comparison is exact, copying one key when adding a nearby
            // type can silently map a name to the wrong typeof.
            case "WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NAK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NAK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_START_TURN_DATA_LIST_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_START_TURN_DATA_LIST_NTF);
                break;
            case "WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NTF);
                break;
            case "WD_ProtocolBattle.SBC_PVP_END_TURN_DATA_LIST_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_END_TURN_DATA_LIST_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_TURN_DATA_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_TURN_DATA_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_TURN_DATA_ACK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_TURN_DATA_ACK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_TURN_DATA_NAK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_TURN_DATA_NAK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_USER_OUT_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_USER_OUT_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_ACK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_ACK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK);
                break;
            case "WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ":
                type = typeof(WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ);
                break;
            case "WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK":
                type = typeof(WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK);
                break;
            case "WD_ProtocolBattle.CBS_PVP_BATTLE_STATE_UPDATE_NTF":
                type = typeof(WD_ProtocolBattle.CBS_PVP_BATTLE_STATE_UPDATE_NTF);
                break;
            // The key reads CBC_, matching the typeof below it and the call in Init. A caller that
            // builds the name with CBS_ for this message gets null and a console line, not this
            // type.
            case "WD_ProtocolBattle.CBC_PVP_BATTLE_STATE_REQ":
                type = typeof(WD_ProtocolBattle.CBC_PVP_BATTLE_STATE_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_BATTLE_STATE_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_BATTLE_STATE_NTF);
                break;
            case "WD_ProtocolBattle.SBC_PVP_SHUTDOWN_BATTLE_SERVER_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_SHUTDOWN_BATTLE_SERVER_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_JOIN_BATTLE_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_JOIN_BATTLE_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_ACK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_ACK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_NAK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_NAK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_JOIN_DEFENDER_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_JOIN_DEFENDER_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_BATTLE_MSG_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_BATTLE_MSG_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_BATTLE_MSG_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_BATTLE_MSG_NTF);
                break;
            case "WD_ProtocolBattle.CBS_PVP_SOLDIER_TRANSPORT_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_SOLDIER_TRANSPORT_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_ACK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_ACK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_NAK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_NAK);
                break;
            // Another NTF under the CBS_ prefix, kept verbatim. Keys are never derived from the
            // prefix or suffix, so there is no pattern to rely on, only the literal text.
            case "WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF":
                type = typeof(WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF);
                break;
            case "WD_ProtocolBattle.SBC_PVP_SEND_PNS_DEFENDER_NTF":
                type = typeof(WD_ProtocolBattle.SBC_PVP_SEND_PNS_DEFENDER_NTF);
                break;
            case "WD_ProtocolBattle.CBS_STAGE_JOIN_REQ":
                type = typeof(WD_ProtocolBattle.CBS_STAGE_JOIN_REQ);
                break;
            case "WD_ProtocolBattle.SBC_STAGE_JOIN_ACK":
                type = typeof(WD_ProtocolBattle.SBC_STAGE_JOIN_ACK);
                break;
            case "WD_ProtocolBattle.SBC_STAGE_JOIN_NAK":
                type = typeof(WD_ProtocolBattle.SBC_STAGE_JOIN_NAK);
                break;
            case "WD_ProtocolBattle.CBS_STAGE_END_ARRANGE_REQ":
                type = typeof(WD_ProtocolBattle.CBS_STAGE_END_ARRANGE_REQ);
                break;
            case "WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK":
                type = typeof(WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK);
                break;
            case "WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_NAK":
                type = typeof(WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_NAK);
                break;
            case "WD_ProtocolBattle.CBS_SUMMON_FRIEND_HERO_REQ":
                type = typeof(WD_ProtocolBattle.CBS_SUMMON_FRIEND_HERO_REQ);
                break;
            case "WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_ACK":
                type = typeof(WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_ACK);
                break;
            case "WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_NAK":
                type = typeof(WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_NAK);
                break;
            case "WD_ProtocolBattle.CBS_STAGE_BATTLE_RESULT_REQ":
                type = typeof(WD_ProtocolBattle.CBS_STAGE_BATTLE_RESULT_REQ);
                break;
            case "WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK":
                type = typeof(WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK);
                break;
            case "WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_NAK":
                type = typeof(WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_NAK);
                break;
            case "WD_ProtocolBattle.CBS_PVP_BACKGROUND_REQ":
                type = typeof(WD_ProtocolBattle.CBS_PVP_BACKGROUND_REQ);
                break;
            case "WD_ProtocolBattle.SBC_PVP_BACKGROUND_ACK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_BACKGROUND_ACK);
                break;
            case "WD_ProtocolBattle.SBC_PVP_BACKGROUND_NAK":
                type = typeof(WD_ProtocolBattle.SBC_PVP_BACKGROUND_NAK);
                break;
            case "WD_ProtocolBattle.CBS_SUMMON_SYSTEM_HERO_REQ":
                type = typeof(WD_ProtocolBattle.CBS_SUMMON_SYSTEM_HERO_REQ);
                break;
            case "WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK":
                type = typeof(WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK);
                break;
            case "WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_NAK":
                type = typeof(WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_NAK);
                break;
            // The DEFENCE_STAGE_ keys spell DEFENCE with a C, as in the type names. A caller
            // spelling it DEFENSE reaches default and gets null.
            case "WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ":
                type = typeof(WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ);
                break;
            case "WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK":
                type = typeof(WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK);
                break;
            case "WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK":
                type = typeof(WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK);
                break;
            case "WD_ProtocolBattle.CBS_DEFENCE_STAGE_RESULT_REQ":
                type = typeof(WD_ProtocolBattle.CBS_DEFENCE_STAGE_RESULT_REQ);
                break;
            case "WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK":
                type = typeof(WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK);
                break;
            case "WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_NAK":
                type = typeof(WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_NAK);
                break;
            // CREATE_BUNKER_UNIT and DESTROY_GIMMICK below it are the last two triples. Their
            // order here matches Init, which keeps the two lists comparable line by line when
            // checking that nothing is missing.
            case "WD_ProtocolBattle.CBS_CREATE_BUNKER_UNIT_REQ":
                type = typeof(WD_ProtocolBattle.CBS_CREATE_BUNKER_UNIT_REQ);
                break;
            case "WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_ACK":
                type = typeof(WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_ACK);
                break;
            case "WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_NAK":
                type = typeof(WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_NAK);
                break;
            case "WD_ProtocolBattle.CBS_DESTROY_GIMMICK_REQ":
                type = typeof(WD_ProtocolBattle.CBS_DESTROY_GIMMICK_REQ);
                break;
            case "WD_ProtocolBattle.SBC_DESTROY_GIMMICK_ACK":
                type = typeof(WD_ProtocolBattle.SBC_DESTROY_GIMMICK_ACK);
                break;
            case "WD_ProtocolBattle.SBC_DESTROY_GIMMICK_NAK":
                type = typeof(WD_ProtocolBattle.SBC_DESTROY_GIMMICK_NAK);
                break;

            // Reached for any unlisted name, including null. The "no type" message then ends after
            // the space, since string concatenation treats null as empty. The branch only logs,
            // leaves type as null and does not throw, so callers must test the result for null
            // before using it.
            default:
                Console.WriteLine("no type " + type_name);
                break;
        }

        // Every case only assigns and breaks, so the returned value is either the matched typeof
        // or the initial null. The method is static and takes a string, so it is an overload
        // separate from the instance object.GetType() every object has.
        return type;
    }



}
