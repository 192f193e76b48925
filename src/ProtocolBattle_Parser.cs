/*
 * Routes a decoded battle message to a handler chosen by its string id. ProtocolParse reads
 * repository_id() and matches it against a fixed list of names qualified with
 * "WD_ProtocolBattle.". It casts the message to the type that name denotes and calls the virtual
 * Parse method for that type, passing the caller's argument of type T along unchanged. Every Parse
 * method here only writes "no parser" and the id to the console, so real handling comes from a
 * subclass that overrides the methods it needs. The class keeps no fields, so calls share no
 * state, and ProtocolParse returns false only when the id matches no case.
 */
using UnityEngine;
using ReaL;
using WD_ProtocolBattle;

/// <summary>
/// T is unconstrained and the base class never reads or dereferences it. A subclass can use it for
/// any context it wants with each message, and when T is a reference type a null arg passes through
/// the default handlers without error.
/// </summary>
public class ProtocolBattle_Parser<T>
{
	/// <summary>
	/// Construction has no side effects because there are no fields to set, so one instance can
	/// serve every message it is given.
	/// </summary>
	public ProtocolBattle_Parser()
    {
	}

	/// <summary>
	/// Returns true whenever the id matches a case, even if the chosen Parse method is a default
	/// that only logs; false means the id was not recognised at all. A null protocol throws
	/// NullReferenceException at the repository_id() call, and an exception from a cast or a
	/// handler leaves this method without returning.
	/// </summary>
	public bool ProtocolParse(ReaL.Protocol protocol, T arg)
	{
	    // Starts as true and is cleared only in default, so the result tells whether the id was
	    // known, not whether a handler did any useful work.
	    bool result = true;
		// C# matches string cases by exact, case-sensitive ordinal comparison, so the id must
		// equal a label character for character, including the "WD_ProtocolBattle." prefix. A bare
		// "CBS_INVASION_REQ", or the same name in lower case, falls to default and returns false.
		switch (protocol.repository_id())
		{
			// Cases are grouped by message family, usually a REQ followed by its ACK and/or NAK
			// and then any NTF. The order is only for reading: string cases do not fall through,
			// and the compiler rejects a repeated label, so each id reaches exactly one handler.
			case "WD_ProtocolBattle.CBS_REGISTER_PVP_MATCH_REQ":
			{
			    // The explicit cast relies on the object's runtime type matching the id it
			    // reports. If an object returns this id but is some other type, the cast throws
			    // InvalidCastException before the handler runs, and ProtocolParse does not return.
			    ParseCBS_REGISTER_PVP_MATCH_REQ((WD_ProtocolBattle.CBS_REGISTER_PVP_MATCH_REQ)protocol, arg);
			    // Each section must end with break because C# does not let control fall from one
			    // non-empty section into the next; the braces only give the section its own scope.
			    break;
			}
			// An ACK and a NAK for the same request go to separate handlers, so a subclass can
			// override one and leave the other as the logging default, and ProtocolParse still
			// returns true for both.
			case "WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK":
			{
			    ParseSBC_REGISTER_PVP_MATCH_ACK((WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK":
			{
			    ParseSBC_REGISTER_PVP_MATCH_NAK((WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK)protocol, arg);
			    break;
			}
			// Here the REQ is followed by a NAK and an NTF rather than an ACK. Each of the three
			// ids dispatches on its own, with nothing tying a received NTF to an earlier REQ.
			case "WD_ProtocolBattle.CBS_INVASION_REQ":
			{
			    ParseCBS_INVASION_REQ((WD_ProtocolBattle.CBS_INVASION_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_INVASION_NAK":
			{
			    ParseSBC_INVASION_NAK((WD_ProtocolBattle.SBC_INVASION_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_INVASION_NTF":
			{
			    ParseSBC_INVASION_NTF((WD_ProtocolBattle.SBC_INVASION_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ":
			{
			    ParseCBS_BATTLE_LOAD_COMPLETE_REQ((WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_ACK":
			{
			    ParseSBC_BATTLE_LOAD_COMPLETE_ACK((WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK":
			{
			    ParseSBC_BATTLE_LOAD_COMPLETE_NAK((WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK)protocol, arg);
			    break;
			}
			// This NTF has no REQ or ACK of its own in the list. Dispatch depends only on the id
			// of the message in hand, since the parser keeps no record of what came before.
			case "WD_ProtocolBattle.SBC_PVP_STATE_WAIT_NTF":
			{
			    ParseSBC_PVP_STATE_WAIT_NTF((WD_ProtocolBattle.SBC_PVP_STATE_WAIT_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_STATE_ARRANGE_REQ":
			{
			    ParseCBS_PVP_STATE_ARRANGE_REQ((WD_ProtocolBattle.CBS_PVP_STATE_ARRANGE_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NAK":
			{
			    ParseSBC_PVP_STATE_ARRANGE_NAK((WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NTF":
			{
			    ParseSBC_PVP_STATE_ARRANGE_NTF((WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_STATE_START_EFFECT_REQ":
			{
			    ParseCBS_PVP_STATE_START_EFFECT_REQ((WD_ProtocolBattle.CBS_PVP_STATE_START_EFFECT_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NAK":
			{
			    ParseSBC_PVP_STATE_START_EFFECT_NAK((WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF":
			{
			    ParseSBC_PVP_STATE_START_EFFECT_NTF((WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_STATE_BATTLE_REQ":
			{
			    ParseCBS_PVP_STATE_BATTLE_REQ((WD_ProtocolBattle.CBS_PVP_STATE_BATTLE_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_STATE_BATTLE_NTF":
			{
			    ParseSBC_PVP_STATE_BATTLE_NTF((WD_ProtocolBattle.SBC_PVP_STATE_BATTLE_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ":
			{
			    ParseCBS_PVP_BATTLE_RESULT_REQ((WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK":
			{
			    ParseSBC_PVP_BATTLE_RESULT_ACK((WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NAK":
			{
			    ParseSBC_PVP_BATTLE_RESULT_NAK((WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF":
			{
			    ParseSBC_PVP_BATTLE_RESULT_NTF((WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ":
			{
			    ParseCBS_PVP_USER_CONTROL_REQ((WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_USER_CONTROL_ACK":
			{
			    ParseSBC_PVP_USER_CONTROL_ACK((WD_ProtocolBattle.SBC_PVP_USER_CONTROL_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_USER_CONTROL_NAK":
			{
			    ParseSBC_PVP_USER_CONTROL_NAK((WD_ProtocolBattle.SBC_PVP_USER_CONTROL_NAK)protocol, arg);
			    break;
			}
			// The single TURN_DATA_NTF id is matched apart from the START_, plain and END_
			// TURN_DATA_LIST ids below. Similar names never share a handler, because matching is
			// exact and never by prefix.
			case "WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF":
			{
			    ParseSBC_PVP_TURN_DATA_NTF((WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ":
			{
			    ParseCBS_PVP_TURN_DATA_LIST_REQ((WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NAK":
			{
			    ParseSBC_PVP_TURN_DATA_LIST_NAK((WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NAK)protocol, arg);
			    break;
			}
			// START_TURN_DATA_LIST_NTF, TURN_DATA_LIST_NTF and END_TURN_DATA_LIST_NTF each reach
			// their own handler, and the parser imposes no order among them. Any expected sequence
			// has to be tracked by a subclass, because this class holds no state between calls.
			case "WD_ProtocolBattle.SBC_PVP_START_TURN_DATA_LIST_NTF":
			{
			    ParseSBC_PVP_START_TURN_DATA_LIST_NTF((WD_ProtocolBattle.SBC_PVP_START_TURN_DATA_LIST_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NTF":
			{
			    ParseSBC_PVP_TURN_DATA_LIST_NTF((WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_END_TURN_DATA_LIST_NTF":
			{
			    ParseSBC_PVP_END_TURN_DATA_LIST_NTF((WD_ProtocolBattle.SBC_PVP_END_TURN_DATA_LIST_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_TURN_DATA_REQ":
			{
			    ParseCBS_PVP_TURN_DATA_REQ((WD_ProtocolBattle.CBS_PVP_TURN_DATA_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_TURN_DATA_ACK":
			{
			    ParseSBC_PVP_TURN_DATA_ACK((WD_ProtocolBattle.SBC_PVP_TURN_DATA_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_TURN_DATA_NAK":
			{
			    ParseSBC_PVP_TURN_DATA_NAK((WD_ProtocolBattle.SBC_PVP_TURN_DATA_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_USER_OUT_NTF":
			{
			    ParseSBC_PVP_USER_OUT_NTF((WD_ProtocolBattle.SBC_PVP_USER_OUT_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ":
			{
			    ParseCBS_PVP_BATTLE_LEAVE_REQ((WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_ACK":
			{
			    ParseSBC_PVP_BATTLE_LEAVE_ACK((WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK":
			{
			    ParseSBC_PVP_BATTLE_LEAVE_NAK((WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ":
			{
			    ParseCBS_CHECK_EXIST_PLAYING_GAME_REQ((WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK":
			{
			    ParseSBC_CHECK_EXIST_PLAYING_GAME_ACK((WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK)protocol, arg);
			    break;
			}
			// A CBS_ id ending in NTF is dispatched exactly like every REQ. The prefix and suffix
			// only shape the label and the method name, never the routing.
			case "WD_ProtocolBattle.CBS_PVP_BATTLE_STATE_UPDATE_NTF":
			{
			    ParseCBS_PVP_BATTLE_STATE_UPDATE_NTF((WD_ProtocolBattle.CBS_PVP_BATTLE_STATE_UPDATE_NTF)protocol, arg);
			    break;
			}
			// The CBC_ label is matched like the others, so an id spelled with CBS_ at the front
			// would not reach this handler and would fall to default.
			case "WD_ProtocolBattle.CBC_PVP_BATTLE_STATE_REQ":
			{
			    ParseCBC_PVP_BATTLE_STATE_REQ((WD_ProtocolBattle.CBC_PVP_BATTLE_STATE_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_BATTLE_STATE_NTF":
			{
			    ParseSBC_PVP_BATTLE_STATE_NTF((WD_ProtocolBattle.SBC_PVP_BATTLE_STATE_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_SHUTDOWN_BATTLE_SERVER_NTF":
			{
			    ParseSBC_PVP_SHUTDOWN_BATTLE_SERVER_NTF((WD_ProtocolBattle.SBC_PVP_SHUTDOWN_BATTLE_SERVER_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_JOIN_BATTLE_REQ":
			{
			    ParseCBS_PVP_JOIN_BATTLE_REQ((WD_ProtocolBattle.CBS_PVP_JOIN_BATTLE_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_ACK":
			{
			    ParseSBC_PVP_JOIN_BATTLE_ACK((WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_NAK":
			{
			    ParseSBC_PVP_JOIN_BATTLE_NAK((WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_JOIN_DEFENDER_NTF":
			{
			    ParseSBC_PVP_JOIN_DEFENDER_NTF((WD_ProtocolBattle.SBC_PVP_JOIN_DEFENDER_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_BATTLE_MSG_REQ":
			{
			    ParseCBS_PVP_BATTLE_MSG_REQ((WD_ProtocolBattle.CBS_PVP_BATTLE_MSG_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_BATTLE_MSG_NTF":
			{
			    ParseSBC_PVP_BATTLE_MSG_NTF((WD_ProtocolBattle.SBC_PVP_BATTLE_MSG_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_SOLDIER_TRANSPORT_REQ":
			{
			    ParseCBS_PVP_SOLDIER_TRANSPORT_REQ((WD_ProtocolBattle.CBS_PVP_SOLDIER_TRANSPORT_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_ACK":
			{
			    ParseSBC_PVP_SOLDIER_TRANSPORT_ACK((WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_NAK":
			{
			    ParseSBC_PVP_SOLDIER_TRANSPORT_NAK((WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF":
			{
			    ParseCBS_PVP_CHANGE_REALTIME_NTF((WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_SEND_PNS_DEFENDER_NTF":
			{
			    ParseSBC_PVP_SEND_PNS_DEFENDER_NTF((WD_ProtocolBattle.SBC_PVP_SEND_PNS_DEFENDER_NTF)protocol, arg);
			    break;
			}
			// The stage, summon, defence, bunker and gimmick ids share this switch and base class
			// with the PvP ids. A subclass that handles messages from both groups needs overrides
			// for each method it cares about, with no grouping between them.
			case "WD_ProtocolBattle.CBS_STAGE_JOIN_REQ":
			{
			    ParseCBS_STAGE_JOIN_REQ((WD_ProtocolBattle.CBS_STAGE_JOIN_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_STAGE_JOIN_ACK":
			{
			    ParseSBC_STAGE_JOIN_ACK((WD_ProtocolBattle.SBC_STAGE_JOIN_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_STAGE_JOIN_NAK":
			{
			    ParseSBC_STAGE_JOIN_NAK((WD_ProtocolBattle.SBC_STAGE_JOIN_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_STAGE_END_ARRANGE_REQ":
			{
			    ParseCBS_STAGE_END_ARRANGE_REQ((WD_ProtocolBattle.CBS_STAGE_END_ARRANGE_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK":
			{
			    ParseSBC_STAGE_END_ARRANGE_ACK((WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_NAK":
			{
			    ParseSBC_STAGE_END_ARRANGE_NAK((WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_SUMMON_FRIEND_HERO_REQ":
			{
			    ParseCBS_SUMMON_FRIEND_HERO_REQ((WD_ProtocolBattle.CBS_SUMMON_FRIEND_HERO_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_ACK":
			{
			    ParseSBC_SUMMON_FRIEND_HERO_ACK((WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_NAK":
			{
			    ParseSBC_SUMMON_FRIEND_HERO_NAK((WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_STAGE_BATTLE_RESULT_REQ":
			{
			    ParseCBS_STAGE_BATTLE_RESULT_REQ((WD_ProtocolBattle.CBS_STAGE_BATTLE_RESULT_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK":
			{
			    ParseSBC_STAGE_BATTLE_RESULT_ACK((WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_NAK":
			{
			    ParseSBC_STAGE_BATTLE_RESULT_NAK((WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_PVP_BACKGROUND_REQ":
			{
			    ParseCBS_PVP_BACKGROUND_REQ((WD_ProtocolBattle.CBS_PVP_BACKGROUND_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_BACKGROUND_ACK":
			{
			    ParseSBC_PVP_BACKGROUND_ACK((WD_ProtocolBattle.SBC_PVP_BACKGROUND_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_PVP_BACKGROUND_NAK":
			{
			    ParseSBC_PVP_BACKGROUND_NAK((WD_ProtocolBattle.SBC_PVP_BACKGROUND_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_SUMMON_SYSTEM_HERO_REQ":
			{
			    ParseCBS_SUMMON_SYSTEM_HERO_REQ((WD_ProtocolBattle.CBS_SUMMON_SYSTEM_HERO_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK":
			{
			    ParseSBC_SUMMON_SYSTEM_HERO_ACK((WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_NAK":
			{
			    ParseSBC_SUMMON_SYSTEM_HERO_NAK((WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ":
			{
			    ParseCBS_DEFENCE_STAGE_JOIN_REQ((WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK":
			{
			    ParseSBC_DEFENCE_STAGE_JOIN_ACK((WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK":
			{
			    ParseSBC_DEFENCE_STAGE_JOIN_NAK((WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_DEFENCE_STAGE_RESULT_REQ":
			{
			    ParseCBS_DEFENCE_STAGE_RESULT_REQ((WD_ProtocolBattle.CBS_DEFENCE_STAGE_RESULT_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK":
			{
			    ParseSBC_DEFENCE_STAGE_RESULT_ACK((WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_NAK":
			{
			    ParseSBC_DEFENCE_STAGE_RESULT_NAK((WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_CREATE_BUNKER_UNIT_REQ":
			{
			    ParseCBS_CREATE_BUNKER_UNIT_REQ((WD_ProtocolBattle.CBS_CREATE_BUNKER_UNIT_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_ACK":
			{
			    ParseSBC_CREATE_BUNKER_UNIT_ACK((WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_NAK":
			{
			    ParseSBC_CREATE_BUNKER_UNIT_NAK((WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_NAK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.CBS_DESTROY_GIMMICK_REQ":
			{
			    ParseCBS_DESTROY_GIMMICK_REQ((WD_ProtocolBattle.CBS_DESTROY_GIMMICK_REQ)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_DESTROY_GIMMICK_ACK":
			{
			    ParseSBC_DESTROY_GIMMICK_ACK((WD_ProtocolBattle.SBC_DESTROY_GIMMICK_ACK)protocol, arg);
			    break;
			}
			case "WD_ProtocolBattle.SBC_DESTROY_GIMMICK_NAK":
			{
			    ParseSBC_DESTROY_GIMMICK_NAK((WD_ProtocolBattle.SBC_DESTROY_GIMMICK_NAK)protocol, arg);
			    break;
			}
            // Handles any id without a case, including ids in another namespace and differently
            // cased ids. A null id also lands here, because no case is null; it then prints as "no
            // parser " with nothing after it.
            default:
			{
			    // The text matches what the default handlers print, so the console alone cannot
			    // tell an unknown id from a known id with no override. Only the return value
			    // separates the two.
			    System.Console.WriteLine("no parser " + protocol.repository_id());
                // This is the only place result becomes false, so a false return always means no
                // label matched, never that a handler ran.
                result = false;
			    break;
            }
		}

        // The single exit: true for each of the 85 labelled ids, false for every other id.
        return result;
	}

	/// <summary>
	/// Default handler: logs the id and ignores both protocol and arg. An override replaces this
	/// output entirely unless it also calls base.
	/// </summary>
	public virtual void ParseCBS_REGISTER_PVP_MATCH_REQ(WD_ProtocolBattle.CBS_REGISTER_PVP_MATCH_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Overriding this without the NAK handler below means a rejection still gets only the log
	/// line, while ProtocolParse reports true for it either way.
	/// </summary>
	public virtual void ParseSBC_REGISTER_PVP_MATCH_ACK(WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_REGISTER_PVP_MATCH_NAK(WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// protocol already has the concrete type because ProtocolParse cast it before the call, so an
	/// override can read its members directly.
	/// </summary>
	public virtual void ParseCBS_INVASION_REQ(WD_ProtocolBattle.CBS_INVASION_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// For the switch to reach a subclass method, it must override this exact signature, including
	/// T. A method declared with new, or with another parameter type, leaves the switch calling
	/// this default.
	/// </summary>
	public virtual void ParseSBC_INVASION_NAK(WD_ProtocolBattle.SBC_INVASION_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_INVASION_NTF(WD_ProtocolBattle.SBC_INVASION_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// These handlers return void, so an override cannot change what ProtocolParse returns. An
	/// exception thrown from an override propagates out through ProtocolParse to its caller.
	/// </summary>
	public virtual void ParseCBS_BATTLE_LOAD_COMPLETE_REQ(WD_ProtocolBattle.CBS_BATTLE_LOAD_COMPLETE_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_BATTLE_LOAD_COMPLETE_ACK(WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_BATTLE_LOAD_COMPLETE_NAK(WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Virtual calls bind to the runtime type, so an overridden handler runs even when
	/// ProtocolParse is invoked through a reference typed as this base class.
	/// </summary>
	public virtual void ParseSBC_PVP_STATE_WAIT_NTF(WD_ProtocolBattle.SBC_PVP_STATE_WAIT_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_STATE_ARRANGE_REQ(WD_ProtocolBattle.CBS_PVP_STATE_ARRANGE_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_STATE_ARRANGE_NAK(WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// arg is passed by value. When T is a struct, an override that changes it changes only its own
	/// copy, and the caller's value stays as it was.
	/// </summary>
	public virtual void ParseSBC_PVP_STATE_ARRANGE_NTF(WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_STATE_START_EFFECT_REQ(WD_ProtocolBattle.CBS_PVP_STATE_START_EFFECT_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_STATE_START_EFFECT_NAK(WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_STATE_START_EFFECT_NTF(WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// The switch treats REQ, ACK, NAK and NTF ids alike. Which of them a program ever passes in
	/// depends on the caller, not on this class.
	/// </summary>
	public virtual void ParseCBS_PVP_STATE_BATTLE_REQ(WD_ProtocolBattle.CBS_PVP_STATE_BATTLE_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// This method is public, so it can also be called directly. A direct call skips both the id
	/// match and the cast that ProtocolParse performs.
	/// </summary>
	public virtual void ParseSBC_PVP_STATE_BATTLE_NTF(WD_ProtocolBattle.SBC_PVP_STATE_BATTLE_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_BATTLE_RESULT_REQ(WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_BATTLE_RESULT_ACK(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_BATTLE_RESULT_NAK(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// The RESULT family has REQ, ACK, NAK and NTF ids, each with its own handler. An override here
	/// sees only the NTF form.
	/// </summary>
	public virtual void ParseSBC_PVP_BATTLE_RESULT_NTF(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_USER_CONTROL_REQ(WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_USER_CONTROL_ACK(WD_ProtocolBattle.SBC_PVP_USER_CONTROL_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_USER_CONTROL_NAK(WD_ProtocolBattle.SBC_PVP_USER_CONTROL_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// When an override calls base, the only added effect is this one console line, placed before
	/// or after the override's own work depending on where the call sits.
	/// </summary>
	public virtual void ParseSBC_PVP_TURN_DATA_NTF(WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_TURN_DATA_LIST_REQ(WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_TURN_DATA_LIST_NAK(WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Each list message comes through its own ProtocolParse call, and nothing here batches or
	/// buffers them.
	/// </summary>
	public virtual void ParseSBC_PVP_START_TURN_DATA_LIST_NTF(WD_ProtocolBattle.SBC_PVP_START_TURN_DATA_LIST_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_TURN_DATA_LIST_NTF(WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// This handler gets nothing from earlier START_ or plain list messages. Anything carried
	/// across them has to live in subclass fields or in arg.
	/// </summary>
	public virtual void ParseSBC_PVP_END_TURN_DATA_LIST_NTF(WD_ProtocolBattle.SBC_PVP_END_TURN_DATA_LIST_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_TURN_DATA_REQ(WD_ProtocolBattle.CBS_PVP_TURN_DATA_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_TURN_DATA_ACK(WD_ProtocolBattle.SBC_PVP_TURN_DATA_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// A TURN_DATA NAK reaches only this method; the ACK above is separate, so overriding one has
	/// no effect on the other.
	/// </summary>
	public virtual void ParseSBC_PVP_TURN_DATA_NAK(WD_ProtocolBattle.SBC_PVP_TURN_DATA_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_USER_OUT_NTF(WD_ProtocolBattle.SBC_PVP_USER_OUT_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_BATTLE_LEAVE_REQ(WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_BATTLE_LEAVE_ACK(WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_BATTLE_LEAVE_NAK(WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_CHECK_EXIST_PLAYING_GAME_REQ(WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_CHECK_EXIST_PLAYING_GAME_ACK(WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_BATTLE_STATE_UPDATE_NTF(WD_ProtocolBattle.CBS_PVP_BATTLE_STATE_UPDATE_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// The method name mirrors its CBC_ label, and the switch calls it by that name. Renaming it
	/// without updating the call in the case stops the class from compiling, or leaves the case on
	/// a different method.
	/// </summary>
	public virtual void ParseCBC_PVP_BATTLE_STATE_REQ(WD_ProtocolBattle.CBC_PVP_BATTLE_STATE_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_BATTLE_STATE_NTF(WD_ProtocolBattle.SBC_PVP_BATTLE_STATE_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Like every default here, this records nothing, so ProtocolParse can keep dispatching any id
	/// afterwards exactly as before.
	/// </summary>
	public virtual void ParseSBC_PVP_SHUTDOWN_BATTLE_SERVER_NTF(WD_ProtocolBattle.SBC_PVP_SHUTDOWN_BATTLE_SERVER_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_JOIN_BATTLE_REQ(WD_ProtocolBattle.CBS_PVP_JOIN_BATTLE_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_JOIN_BATTLE_ACK(WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_JOIN_BATTLE_NAK(WD_ProtocolBattle.SBC_PVP_JOIN_BATTLE_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_JOIN_DEFENDER_NTF(WD_ProtocolBattle.SBC_PVP_JOIN_DEFENDER_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_BATTLE_MSG_REQ(WD_ProtocolBattle.CBS_PVP_BATTLE_MSG_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_BATTLE_MSG_NTF(WD_ProtocolBattle.SBC_PVP_BATTLE_MSG_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_SOLDIER_TRANSPORT_REQ(WD_ProtocolBattle.CBS_PVP_SOLDIER_TRANSPORT_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// The SOLDIER_TRANSPORT ACK and NAK arrive independently. If a subclass needs to pair either
	/// with its REQ, it must hold that link itself.
	/// </summary>
	public virtual void ParseSBC_PVP_SOLDIER_TRANSPORT_ACK(WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_SOLDIER_TRANSPORT_NAK(WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_CHANGE_REALTIME_NTF(WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_SEND_PNS_DEFENDER_NTF(WD_ProtocolBattle.SBC_PVP_SEND_PNS_DEFENDER_NTF protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_STAGE_JOIN_REQ(WD_ProtocolBattle.CBS_STAGE_JOIN_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_STAGE_JOIN_ACK(WD_ProtocolBattle.SBC_STAGE_JOIN_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_STAGE_JOIN_NAK(WD_ProtocolBattle.SBC_STAGE_JOIN_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_STAGE_END_ARRANGE_REQ(WD_ProtocolBattle.CBS_STAGE_END_ARRANGE_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_STAGE_END_ARRANGE_ACK(WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_STAGE_END_ARRANGE_NAK(WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// The summon ids, for friend and system heroes alike, are separate cases with separate
	/// handlers, so each pair needs its own override.
	/// </summary>
	public virtual void ParseCBS_SUMMON_FRIEND_HERO_REQ(WD_ProtocolBattle.CBS_SUMMON_FRIEND_HERO_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_SUMMON_FRIEND_HERO_ACK(WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_SUMMON_FRIEND_HERO_NAK(WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_STAGE_BATTLE_RESULT_REQ(WD_ProtocolBattle.CBS_STAGE_BATTLE_RESULT_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_STAGE_BATTLE_RESULT_ACK(WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_STAGE_BATTLE_RESULT_NAK(WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_PVP_BACKGROUND_REQ(WD_ProtocolBattle.CBS_PVP_BACKGROUND_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_BACKGROUND_ACK(WD_ProtocolBattle.SBC_PVP_BACKGROUND_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_PVP_BACKGROUND_NAK(WD_ProtocolBattle.SBC_PVP_BACKGROUND_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// arg reaches this handler unchanged from the ProtocolParse call, whatever T is, because
	/// nothing between the two touches it.
	/// </summary>
	public virtual void ParseCBS_SUMMON_SYSTEM_HERO_REQ(WD_ProtocolBattle.CBS_SUMMON_SYSTEM_HERO_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_SUMMON_SYSTEM_HERO_ACK(WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_SUMMON_SYSTEM_HERO_NAK(WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_DEFENCE_STAGE_JOIN_REQ(WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_DEFENCE_STAGE_JOIN_ACK(WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_DEFENCE_STAGE_JOIN_NAK(WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_DEFENCE_STAGE_RESULT_REQ(WD_ProtocolBattle.CBS_DEFENCE_STAGE_RESULT_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// A DEFENCE_STAGE_RESULT ACK is handled apart from the STAGE_BATTLE_RESULT ids above, even
	/// though both names end in RESULT_ACK.
	/// </summary>
	public virtual void ParseSBC_DEFENCE_STAGE_RESULT_ACK(WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_DEFENCE_STAGE_RESULT_NAK(WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_CREATE_BUNKER_UNIT_REQ(WD_ProtocolBattle.CBS_CREATE_BUNKER_UNIT_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_CREATE_BUNKER_UNIT_ACK(WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_CREATE_BUNKER_UNIT_NAK(WD_ProtocolBattle.SBC_CREATE_BUNKER_UNIT_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseCBS_DESTROY_GIMMICK_REQ(WD_ProtocolBattle.CBS_DESTROY_GIMMICK_REQ protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	public virtual void ParseSBC_DESTROY_GIMMICK_ACK(WD_ProtocolBattle.SBC_DESTROY_GIMMICK_ACK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Last default handler. A new message needs a case whose label is its exact qualified id, plus
	/// a virtual method here, because the switch calls each handler by name.
	/// </summary>
	public virtual void ParseSBC_DESTROY_GIMMICK_NAK(WD_ProtocolBattle.SBC_DESTROY_GIMMICK_NAK protocol, T arg)
	{
        System.Console.WriteLine("no parser " + protocol.repository_id());
	}

}
