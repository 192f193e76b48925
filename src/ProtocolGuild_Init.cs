/*
 * Registers the guild protocol message types and maps their fully qualified names back to Type
 * objects. Init calls Factory.Init on each message class nested under WD_ProtocolGuild. GetType
 * resolves a name string such as "WD_ProtocolGuild.GSC_MAKE_GUILD_ACK" to the matching Type
 * through one string switch. Both members are static, and both cover the same 91 message types in
 * the same order, grouped by operation. In each group a _REQ type is followed by its _ACK and _NAK
 * types, and only the MY_GUILD_DETAIL_INFO group adds a fourth, _NTF. Neither method calls the
 * other, so they can be used in any order.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Callers use the static members directly, and the empty public constructor below adds no
/// behaviour, so creating an instance gains nothing.
/// </summary>
public class ProtocolGuild_Init
{

    static Dictionary<string, int> dic_pid;
	public ProtocolGuild_Init ()
	{
	}

	/// <summary>
	/// Calls Factory.Init on each guild message type, one statement per type; the method computes
	/// no result of its own, and its effect is whatever each Factory.Init does. There is no guard
	/// against repeated calls, so calling Init twice runs every Factory.Init twice. To add a
	/// message type, add its call here and its case in GetType together, keeping the two lists
	/// mirrored so that every name GetType resolves also has its Factory.Init called here.
	/// </summary>
	public static void Init()
	{
		WD_ProtocolGuild.CGS_MY_GUILD_DETAIL_INFO_REQ.Factory.Init();
		// Within a group the order is _REQ, then _ACK, then _NAK; keep that order when editing,
		// since what each call does lives in Factory.Init rather than here.
		WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NAK.Factory.Init();
		// This _NTF call is the only fourth member of any group; every later group stops at three
		// types.
		WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF.Factory.Init();
		// From here on each operation contributes exactly three calls, 29 groups in all, so Init
		// makes 4 + 29 × 3 = 91 calls, one for each case in GetType.
		WD_ProtocolGuild.CGS_MAKE_GUILD_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_MAKE_GUILD_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_MAKE_GUILD_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_CHECK_GUILD_NAME_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_JOIN_GUILD_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_JOIN_GUILD_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_JOIN_GUILD_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILD_OUT_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_OUT_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_OUT_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILD_RANK_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_RANK_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_RANK_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_SUGGEST_GUILD_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_SUGGEST_GUILD_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_OTHER_GUILD_DETAIL_INFO_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_FIND_GUILD_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_FIND_GUILD_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_FIND_GUILD_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_DESTROY_GUILD_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_DESTROY_GUILD_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_DESTROY_GUILD_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_KICKOUT_GUILD_USER_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_CHANGE_GUILD_EMBLEM_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILD_INTRODUCE_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_INTRODUCE_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_INTRODUCE_NAK.Factory.Init();
		// WRITE_NOTICE, WRITE_BOARD, WRITE_UNIT_BOARD and REPLY_UNIT_BOARD are four separate
		// groups with their own three types each, not variants of one type.
		WD_ProtocolGuild.CGS_WRITE_NOTICE_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_WRITE_NOTICE_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_WRITE_NOTICE_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_WRITE_BOARD_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_WRITE_BOARD_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_WRITE_BOARD_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_WRITE_UNIT_BOARD_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_REPLY_UNIT_BOARD_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILD_UNIT_LIST_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILD_MESSAGE_LIST_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_MESSAGE_LIST_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_MESSAGE_LIST_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILD_RANK_REWARD_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILD_USER_LIST_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_USER_LIST_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_USER_LIST_NAK.Factory.Init();
		// GUILD_BATTLEINFO_LIST and GUILD_BATTLEINFO, on the lines after this one, are distinct
		// types with separate Factory.Init calls.
		WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_LIST_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_NAK.Factory.Init();
		// The GUILDBATTLE_ groups (JOIN, START, RESULT, DEFAULT_WIN) are spelled without an
		// underscore between GUILD and BATTLE, unlike GUILD_BATTLEINFO above. GetType's case
		// strings use the same spelling, so a caller passing
		// "WD_ProtocolGuild.CGS_GUILD_BATTLE_JOIN_REQ" gets null.
		WD_ProtocolGuild.CGS_GUILDBATTLE_JOIN_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILDBATTLE_START_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILDBATTLE_START_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILDBATTLE_START_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILDBATTLE_RESULT_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_NAK.Factory.Init();
		WD_ProtocolGuild.CGS_GUILDBATTLE_DEFAULT_WIN_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_NAK.Factory.Init();
		// OTHER_GUILD_BATTLEINFO is the last group; a type appended after it also needs a case
		// after the last one in GetType.
		WD_ProtocolGuild.CGS_OTHER_GUILD_BATTLEINFO_REQ.Factory.Init();
		WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_ACK.Factory.Init();
		WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK.Factory.Init();
	}

	/// <summary>
	/// Resolves a fully qualified message name to its Type by exact, case-sensitive string
	/// comparison in a switch, with no reflection lookup. The name must include the
	/// "WD_ProtocolGuild." prefix. For example, "WD_ProtocolGuild.CGS_FIND_GUILD_REQ" yields
	/// typeof(WD_ProtocolGuild.CGS_FIND_GUILD_REQ), while "CGS_FIND_GUILD_REQ" or
	/// "wd_protocolguild.CGS_FIND_GUILD_REQ" matches no case and yields null.
	/// </summary>
	public static Type GetType(string type_name)
	{
		// Starts as null so that any name falling through to default is returned as null rather
		// than raising an error; callers must check the result for null.
		Type ret = null;
		// A null type_name is allowed, because a string switch on null matches none of the
		// constant cases and goes to default.
		switch(type_name)
		{
		// Each case string is the type's namespace-qualified name written out literally. The
		// compiler checks typeof but not the string, so renaming a message class needs its string
		// edited by hand, or lookups for it silently return null.
		case "WD_ProtocolGuild.CGS_MY_GUILD_DETAIL_INFO_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_MY_GUILD_DETAIL_INFO_REQ);
			break;
		case "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_ACK);
			break;
		case "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NAK);
			break;
		// This _NTF case is the fourth of its group and matches the extra Factory.Init call in
		// Init.
		case "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF":
			ret = typeof(WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF);
			break;
		case "WD_ProtocolGuild.CGS_MAKE_GUILD_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_MAKE_GUILD_REQ);
			break;
		case "WD_ProtocolGuild.GSC_MAKE_GUILD_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_MAKE_GUILD_ACK);
			break;
		case "WD_ProtocolGuild.GSC_MAKE_GUILD_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_MAKE_GUILD_NAK);
			break;
		case "WD_ProtocolGuild.CGS_CHECK_GUILD_NAME_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_CHECK_GUILD_NAME_REQ);
			break;
		case "WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_ACK);
			break;
		case "WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_NAK);
			break;
		case "WD_ProtocolGuild.CGS_JOIN_GUILD_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_JOIN_GUILD_REQ);
			break;
		case "WD_ProtocolGuild.GSC_JOIN_GUILD_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_JOIN_GUILD_ACK);
			break;
		case "WD_ProtocolGuild.GSC_JOIN_GUILD_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_JOIN_GUILD_NAK);
			break;
		case "WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ);
			break;
		case "WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_ACK);
			break;
		case "WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILD_OUT_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILD_OUT_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_OUT_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_OUT_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_OUT_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_OUT_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILD_RANK_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILD_RANK_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_RANK_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_RANK_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_RANK_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_RANK_NAK);
			break;
		case "WD_ProtocolGuild.CGS_SUGGEST_GUILD_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_SUGGEST_GUILD_REQ);
			break;
		case "WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK);
			break;
		case "WD_ProtocolGuild.GSC_SUGGEST_GUILD_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_SUGGEST_GUILD_NAK);
			break;
		case "WD_ProtocolGuild.CGS_OTHER_GUILD_DETAIL_INFO_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_OTHER_GUILD_DETAIL_INFO_REQ);
			break;
		case "WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK);
			break;
		case "WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_NAK);
			break;
		case "WD_ProtocolGuild.CGS_FIND_GUILD_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_FIND_GUILD_REQ);
			break;
		case "WD_ProtocolGuild.GSC_FIND_GUILD_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_FIND_GUILD_ACK);
			break;
		case "WD_ProtocolGuild.GSC_FIND_GUILD_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_FIND_GUILD_NAK);
			break;
		case "WD_ProtocolGuild.CGS_DESTROY_GUILD_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_DESTROY_GUILD_REQ);
			break;
		case "WD_ProtocolGuild.GSC_DESTROY_GUILD_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_DESTROY_GUILD_ACK);
			break;
		case "WD_ProtocolGuild.GSC_DESTROY_GUILD_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_DESTROY_GUILD_NAK);
			break;
		// Duplicate case labels would not compile, so each name maps to exactly one Type. The
		// order of cases does not affect the result; it only mirrors Init so the two lists can be
		// compared line by line.
		case "WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ);
			break;
		case "WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_ACK);
			break;
		case "WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_NAK);
			break;
		case "WD_ProtocolGuild.CGS_KICKOUT_GUILD_USER_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_KICKOUT_GUILD_USER_REQ);
			break;
		case "WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_ACK);
			break;
		case "WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_NAK);
			break;
		case "WD_ProtocolGuild.CGS_CHANGE_GUILD_EMBLEM_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_CHANGE_GUILD_EMBLEM_REQ);
			break;
		case "WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_ACK);
			break;
		case "WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILD_INTRODUCE_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILD_INTRODUCE_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_INTRODUCE_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_INTRODUCE_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_INTRODUCE_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_INTRODUCE_NAK);
			break;
		case "WD_ProtocolGuild.CGS_WRITE_NOTICE_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_WRITE_NOTICE_REQ);
			break;
		case "WD_ProtocolGuild.GSC_WRITE_NOTICE_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_WRITE_NOTICE_ACK);
			break;
		case "WD_ProtocolGuild.GSC_WRITE_NOTICE_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_WRITE_NOTICE_NAK);
			break;
		case "WD_ProtocolGuild.CGS_WRITE_BOARD_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_WRITE_BOARD_REQ);
			break;
		case "WD_ProtocolGuild.GSC_WRITE_BOARD_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_WRITE_BOARD_ACK);
			break;
		case "WD_ProtocolGuild.GSC_WRITE_BOARD_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_WRITE_BOARD_NAK);
			break;
		case "WD_ProtocolGuild.CGS_WRITE_UNIT_BOARD_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_WRITE_UNIT_BOARD_REQ);
			break;
		case "WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_ACK);
			break;
		case "WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_NAK);
			break;
		case "WD_ProtocolGuild.CGS_REPLY_UNIT_BOARD_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_REPLY_UNIT_BOARD_REQ);
			break;
		case "WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_ACK);
			break;
		case "WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILD_UNIT_LIST_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILD_UNIT_LIST_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILD_MESSAGE_LIST_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILD_MESSAGE_LIST_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_MESSAGE_LIST_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_MESSAGE_LIST_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_MESSAGE_LIST_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_MESSAGE_LIST_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILD_RANK_REWARD_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILD_RANK_REWARD_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILD_USER_LIST_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILD_USER_LIST_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_USER_LIST_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_USER_LIST_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_USER_LIST_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_USER_LIST_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_LIST_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_LIST_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_NAK);
			break;
		// These GUILDBATTLE_ cases use the same underscore-free spelling as the matching calls in
		// Init.
		case "WD_ProtocolGuild.CGS_GUILDBATTLE_JOIN_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILDBATTLE_JOIN_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILDBATTLE_START_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILDBATTLE_START_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILDBATTLE_START_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILDBATTLE_START_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILDBATTLE_START_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILDBATTLE_START_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILDBATTLE_RESULT_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILDBATTLE_RESULT_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_NAK);
			break;
		case "WD_ProtocolGuild.CGS_GUILDBATTLE_DEFAULT_WIN_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_GUILDBATTLE_DEFAULT_WIN_REQ);
			break;
		case "WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_ACK);
			break;
		case "WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_NAK);
			break;
		case "WD_ProtocolGuild.CGS_OTHER_GUILD_BATTLEINFO_REQ":
			ret = typeof(WD_ProtocolGuild.CGS_OTHER_GUILD_BATTLEINFO_REQ);
			break;
		case "WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_ACK":
			ret = typeof(WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_ACK);
			break;
		// This is the last known name; any other string, including an empty one, falls through to
		// default.
		case "WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK":
			ret = typeof(WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK);
			break;
		// Unknown names are only logged to the console with the name appended, after which
		// execution continues and ret stays null. For example, "WD_ProtocolGuild.X" prints "no
		// type WD_ProtocolGuild.X", and a null type_name prints "no type " with nothing after it,
		// because concatenating null adds no characters.
		default:
			Console.WriteLine("no type " + type_name);
			break;
		}

		// This is the only exit: it returns the matched Type or null, and an unknown name never
		// raises an exception from this method itself.
		return ret;
	}
}
