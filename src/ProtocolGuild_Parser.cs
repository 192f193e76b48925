/*
 * Routes guild protocol messages to per-message handlers by the string id each message reports.
 * ProtocolParse reads protocol.repository_id() and matches it against a fixed list of
 * namespace-qualified WD_ProtocolGuild type names. On a match it casts the message to that
 * concrete type and calls the matching virtual Parse method, passing the caller's arg through
 * unchanged. Each virtual method's base body only writes "no parser" plus the id to the console,
 * so a subclass overrides just the messages it handles and the rest keep logging. No instance
 * state is kept between calls.
 */
using WD_ProtocolGuild;

/// <summary>
/// T is the caller-chosen context handed to every handler. This class never reads or stores it, so
/// T carries no constraint and may be a value type or a reference that is null. Behaviour comes
/// from subclassing: ProtocolParse is not virtual, so the mapping from id to method stays fixed
/// here and only the handlers change.
/// </summary>
public class ProtocolGuild_Parser<T>
{
	#region REGIST ALL PROTOCOL 
	static System.Collections.Generic.Dictionary< string, int> aas;

	/// <summary>
	/// The constructor sets nothing up, so ProtocolParse can be called straight after construction,
	/// and a subclass constructor has no base state to wait on.
	/// </summary>
	public ProtocolGuild_Parser()
	{}
	
	/// <summary>
	/// Returns true whenever the id matches a case, even when the method reached is a base handler
	/// that only logs. It returns false only for an id that no case lists. For example,
	/// "WD_ProtocolGuild.GSC_JOIN_GUILD_ACK" calls ParseGSC_JOIN_GUILD_ACK and yields true.
	/// "wd_protocolguild.gsc_join_guild_ack" misses every case, because string switch matching is
	/// ordinal and case-sensitive, and yields false. A null protocol throws at the repository_id()
	/// call before any case is tried.
	/// </summary>
	public bool ProtocolParse( ReaL.Protocol protocol, T arg)
	{
		// reVal starts true so that each matched case only needs a break; the default branch is
		// the one place that clears it.
		bool reVal = true;	
		// The id is read once and compared against whole, namespace-qualified names. An id lacking
		// the "WD_ProtocolGuild." prefix, or carrying extra spaces, falls to the default branch.
		switch( protocol.repository_id())
		{
			// Each case casts explicitly to the type named in its string. If an object reports
			// this id but has some other runtime type, the cast throws InvalidCastException and no
			// handler runs, so a message's repository_id() and its class must agree.
			case "WD_ProtocolGuild.CGS_MY_GUILD_DETAIL_INFO_REQ":
				// The handler returns void, so nothing it does changes the value ProtocolParse
				// returns. An exception thrown inside it passes straight out, because there is no
				// try or catch here.
				ParseCGS_MY_GUILD_DETAIL_INFO_REQ ((CGS_MY_GUILD_DETAIL_INFO_REQ)protocol, arg);
				break;
			// Cases are grouped per operation: a REQ id, then its ACK and NAK ids. Keeping that
			// grouping makes it easy to check that each case has a handler below and each handler
			// has a case.
			case "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_ACK":
				ParseGSC_MY_GUILD_DETAIL_INFO_ACK ((GSC_MY_GUILD_DETAIL_INFO_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NAK":
				ParseGSC_MY_GUILD_DETAIL_INFO_NAK ((GSC_MY_GUILD_DETAIL_INFO_NAK)protocol, arg);
				break;
			// MY_GUILD_DETAIL_INFO is the only operation with an NTF case. Any further
			// notification id needs its own case here and its own virtual method, or it ends in
			// the default branch.
			case "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF":
				ParseGSC_MY_GUILD_DETAIL_INFO_NTF ((GSC_MY_GUILD_DETAIL_INFO_NTF)protocol, arg);
				break;
			// Adding an operation takes three edits that must line up. First, a case string equal
			// to the new type's repository_id(). Second, a cast to that type. Third, a virtual
			// method taking that type. A C# switch does not allow two cases with the same string,
			// so each id routes to exactly one handler.
			case "WD_ProtocolGuild.CGS_MAKE_GUILD_REQ":
				ParseCGS_MAKE_GUILD_REQ ((CGS_MAKE_GUILD_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_MAKE_GUILD_ACK":
				ParseGSC_MAKE_GUILD_ACK ((GSC_MAKE_GUILD_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_MAKE_GUILD_NAK":
				ParseGSC_MAKE_GUILD_NAK ((GSC_MAKE_GUILD_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_CHECK_GUILD_NAME_REQ":
				ParseCGS_CHECK_GUILD_NAME_REQ ((CGS_CHECK_GUILD_NAME_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_ACK":
				ParseGSC_CHECK_GUILD_NAME_ACK ((GSC_CHECK_GUILD_NAME_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_NAK":
				ParseGSC_CHECK_GUILD_NAME_NAK ((GSC_CHECK_GUILD_NAME_NAK)protocol, arg);
				break;
			// JOIN_GUILD and ACCEPT_JOIN_GUILD further down are separate ids. Because the switch
			// compares whole strings, one never lands in the other's case even though one name
			// contains the other.
			case "WD_ProtocolGuild.CGS_JOIN_GUILD_REQ":
				ParseCGS_JOIN_GUILD_REQ ((CGS_JOIN_GUILD_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_JOIN_GUILD_ACK":
				ParseGSC_JOIN_GUILD_ACK ((GSC_JOIN_GUILD_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_JOIN_GUILD_NAK":
				ParseGSC_JOIN_GUILD_NAK ((GSC_JOIN_GUILD_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ":
				ParseCGS_ACCEPT_JOIN_GUILD_REQ ((CGS_ACCEPT_JOIN_GUILD_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_ACK":
				ParseGSC_ACCEPT_JOIN_GUILD_ACK ((GSC_ACCEPT_JOIN_GUILD_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_NAK":
				ParseGSC_ACCEPT_JOIN_GUILD_NAK ((GSC_ACCEPT_JOIN_GUILD_NAK)protocol, arg);
				break;
			// The GUILD_OUT ids lead to their own three handlers. Nothing here links a REQ to its
			// later ACK or NAK, so any pairing of request and reply is left to the overriding
			// code.
			case "WD_ProtocolGuild.CGS_GUILD_OUT_REQ":
				ParseCGS_GUILD_OUT_REQ ((CGS_GUILD_OUT_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_OUT_ACK":
				ParseGSC_GUILD_OUT_ACK ((GSC_GUILD_OUT_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_OUT_NAK":
				ParseGSC_GUILD_OUT_NAK ((GSC_GUILD_OUT_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_GUILD_RANK_REQ":
				ParseCGS_GUILD_RANK_REQ ((CGS_GUILD_RANK_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_RANK_ACK":
				ParseGSC_GUILD_RANK_ACK ((GSC_GUILD_RANK_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_RANK_NAK":
				ParseGSC_GUILD_RANK_NAK ((GSC_GUILD_RANK_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_SUGGEST_GUILD_REQ":
				ParseCGS_SUGGEST_GUILD_REQ ((CGS_SUGGEST_GUILD_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK":
				ParseGSC_SUGGEST_GUILD_ACK ((GSC_SUGGEST_GUILD_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_SUGGEST_GUILD_NAK":
				ParseGSC_SUGGEST_GUILD_NAK ((GSC_SUGGEST_GUILD_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_OTHER_GUILD_DETAIL_INFO_REQ":
				ParseCGS_OTHER_GUILD_DETAIL_INFO_REQ ((CGS_OTHER_GUILD_DETAIL_INFO_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK":
				ParseGSC_OTHER_GUILD_DETAIL_INFO_ACK ((GSC_OTHER_GUILD_DETAIL_INFO_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_NAK":
				ParseGSC_OTHER_GUILD_DETAIL_INFO_NAK ((GSC_OTHER_GUILD_DETAIL_INFO_NAK)protocol, arg);
				break;
			// FIND_GUILD and SUGGEST_GUILD above are handled independently. Each message is
			// dispatched on its own id alone, with no memory of earlier calls.
			case "WD_ProtocolGuild.CGS_FIND_GUILD_REQ":
				ParseCGS_FIND_GUILD_REQ ((CGS_FIND_GUILD_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_FIND_GUILD_ACK":
				ParseGSC_FIND_GUILD_ACK ((GSC_FIND_GUILD_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_FIND_GUILD_NAK":
				ParseGSC_FIND_GUILD_NAK ((GSC_FIND_GUILD_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_DESTROY_GUILD_REQ":
				ParseCGS_DESTROY_GUILD_REQ ((CGS_DESTROY_GUILD_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_DESTROY_GUILD_ACK":
				ParseGSC_DESTROY_GUILD_ACK ((GSC_DESTROY_GUILD_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_DESTROY_GUILD_NAK":
				ParseGSC_DESTROY_GUILD_NAK ((GSC_DESTROY_GUILD_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ":
				ParseCGS_CHANGE_GUILD_USER_CLASS_REQ ((CGS_CHANGE_GUILD_USER_CLASS_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_ACK":
				ParseGSC_CHANGE_GUILD_USER_CLASS_ACK ((GSC_CHANGE_GUILD_USER_CLASS_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_NAK":
				ParseGSC_CHANGE_GUILD_USER_CLASS_NAK ((GSC_CHANGE_GUILD_USER_CLASS_NAK)protocol, arg);
				break;
			// The KICKOUT_GUILD_USER and CHANGE_GUILD_USER_CLASS ids differ only in the middle of
			// the string, so an id built by hand has to copy the type name exactly to reach the
			// intended case.
			case "WD_ProtocolGuild.CGS_KICKOUT_GUILD_USER_REQ":
				ParseCGS_KICKOUT_GUILD_USER_REQ ((CGS_KICKOUT_GUILD_USER_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_ACK":
				ParseGSC_KICKOUT_GUILD_USER_ACK ((GSC_KICKOUT_GUILD_USER_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_NAK":
				ParseGSC_KICKOUT_GUILD_USER_NAK ((GSC_KICKOUT_GUILD_USER_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_CHANGE_GUILD_EMBLEM_REQ":
				ParseCGS_CHANGE_GUILD_EMBLEM_REQ ((CGS_CHANGE_GUILD_EMBLEM_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_ACK":
				ParseGSC_CHANGE_GUILD_EMBLEM_ACK ((GSC_CHANGE_GUILD_EMBLEM_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_CHANGE_GUILD_EMBLEM_NAK":
				ParseGSC_CHANGE_GUILD_EMBLEM_NAK ((GSC_CHANGE_GUILD_EMBLEM_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_GUILD_INTRODUCE_REQ":
				ParseCGS_GUILD_INTRODUCE_REQ ((CGS_GUILD_INTRODUCE_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_INTRODUCE_ACK":
				ParseGSC_GUILD_INTRODUCE_ACK ((GSC_GUILD_INTRODUCE_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_INTRODUCE_NAK":
				ParseGSC_GUILD_INTRODUCE_NAK ((GSC_GUILD_INTRODUCE_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_WRITE_NOTICE_REQ":
				ParseCGS_WRITE_NOTICE_REQ ((CGS_WRITE_NOTICE_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_WRITE_NOTICE_ACK":
				ParseGSC_WRITE_NOTICE_ACK ((GSC_WRITE_NOTICE_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_WRITE_NOTICE_NAK":
				ParseGSC_WRITE_NOTICE_NAK ((GSC_WRITE_NOTICE_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_WRITE_BOARD_REQ":
				ParseCGS_WRITE_BOARD_REQ ((CGS_WRITE_BOARD_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_WRITE_BOARD_ACK":
				ParseGSC_WRITE_BOARD_ACK ((GSC_WRITE_BOARD_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_WRITE_BOARD_NAK":
				ParseGSC_WRITE_BOARD_NAK ((GSC_WRITE_BOARD_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_WRITE_UNIT_BOARD_REQ":
				ParseCGS_WRITE_UNIT_BOARD_REQ ((CGS_WRITE_UNIT_BOARD_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_ACK":
				ParseGSC_WRITE_UNIT_BOARD_ACK ((GSC_WRITE_UNIT_BOARD_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_NAK":
				ParseGSC_WRITE_UNIT_BOARD_NAK ((GSC_WRITE_UNIT_BOARD_NAK)protocol, arg);
				break;
			// REPLY_UNIT_BOARD is distinct from WRITE_UNIT_BOARD just above. A message reporting
			// the WRITE id is cast to the WRITE type, so the reply type must report its own id.
			case "WD_ProtocolGuild.CGS_REPLY_UNIT_BOARD_REQ":
				ParseCGS_REPLY_UNIT_BOARD_REQ ((CGS_REPLY_UNIT_BOARD_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_ACK":
				ParseGSC_REPLY_UNIT_BOARD_ACK ((GSC_REPLY_UNIT_BOARD_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_NAK":
				ParseGSC_REPLY_UNIT_BOARD_NAK ((GSC_REPLY_UNIT_BOARD_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_GUILD_UNIT_LIST_REQ":
				ParseCGS_GUILD_UNIT_LIST_REQ ((CGS_GUILD_UNIT_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK":
				ParseGSC_GUILD_UNIT_LIST_ACK ((GSC_GUILD_UNIT_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_NAK":
				ParseGSC_GUILD_UNIT_LIST_NAK ((GSC_GUILD_UNIT_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_GUILD_MESSAGE_LIST_REQ":
				ParseCGS_GUILD_MESSAGE_LIST_REQ ((CGS_GUILD_MESSAGE_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_MESSAGE_LIST_ACK":
				ParseGSC_GUILD_MESSAGE_LIST_ACK ((GSC_GUILD_MESSAGE_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_MESSAGE_LIST_NAK":
				ParseGSC_GUILD_MESSAGE_LIST_NAK ((GSC_GUILD_MESSAGE_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_GUILD_RANK_REWARD_REQ":
				ParseCGS_GUILD_RANK_REWARD_REQ ((CGS_GUILD_RANK_REWARD_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_ACK":
				ParseGSC_GUILD_RANK_REWARD_ACK ((GSC_GUILD_RANK_REWARD_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_NAK":
				ParseGSC_GUILD_RANK_REWARD_NAK ((GSC_GUILD_RANK_REWARD_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_GUILD_USER_LIST_REQ":
				ParseCGS_GUILD_USER_LIST_REQ ((CGS_GUILD_USER_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_USER_LIST_ACK":
				ParseGSC_GUILD_USER_LIST_ACK ((GSC_GUILD_USER_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_USER_LIST_NAK":
				ParseGSC_GUILD_USER_LIST_NAK ((GSC_GUILD_USER_LIST_NAK)protocol, arg);
				break;
			// BATTLEINFO_LIST and the BATTLEINFO cases that follow are separate ids with separate
			// handlers. A message must report the exact one that matches its class, or the cast in
			// that case throws.
			case "WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_LIST_REQ":
				ParseCGS_GUILD_BATTLEINFO_LIST_REQ ((CGS_GUILD_BATTLEINFO_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK":
				ParseGSC_GUILD_BATTLEINFO_LIST_ACK ((GSC_GUILD_BATTLEINFO_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_NAK":
				ParseGSC_GUILD_BATTLEINFO_LIST_NAK ((GSC_GUILD_BATTLEINFO_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_REQ":
				ParseCGS_GUILD_BATTLEINFO_REQ ((CGS_GUILD_BATTLEINFO_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK":
				ParseGSC_GUILD_BATTLEINFO_ACK ((GSC_GUILD_BATTLEINFO_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_NAK":
				ParseGSC_GUILD_BATTLEINFO_NAK ((GSC_GUILD_BATTLEINFO_NAK)protocol, arg);
				break;
			// These ids spell GUILDBATTLE with no underscore, unlike the GUILD_BATTLEINFO ids
			// above. The case string must match the reported id character for character.
			case "WD_ProtocolGuild.CGS_GUILDBATTLE_JOIN_REQ":
				ParseCGS_GUILDBATTLE_JOIN_REQ ((CGS_GUILDBATTLE_JOIN_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_ACK":
				ParseGSC_GUILDBATTLE_JOIN_ACK ((GSC_GUILDBATTLE_JOIN_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILDBATTLE_JOIN_NAK":
				ParseGSC_GUILDBATTLE_JOIN_NAK ((GSC_GUILDBATTLE_JOIN_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_GUILDBATTLE_START_REQ":
				ParseCGS_GUILDBATTLE_START_REQ ((CGS_GUILDBATTLE_START_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILDBATTLE_START_ACK":
				ParseGSC_GUILDBATTLE_START_ACK ((GSC_GUILDBATTLE_START_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILDBATTLE_START_NAK":
				ParseGSC_GUILDBATTLE_START_NAK ((GSC_GUILDBATTLE_START_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_GUILDBATTLE_RESULT_REQ":
				ParseCGS_GUILDBATTLE_RESULT_REQ ((CGS_GUILDBATTLE_RESULT_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_ACK":
				ParseGSC_GUILDBATTLE_RESULT_ACK ((GSC_GUILDBATTLE_RESULT_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_NAK":
				ParseGSC_GUILDBATTLE_RESULT_NAK ((GSC_GUILDBATTLE_RESULT_NAK)protocol, arg);
				break;
			case "WD_ProtocolGuild.CGS_GUILDBATTLE_DEFAULT_WIN_REQ":
				ParseCGS_GUILDBATTLE_DEFAULT_WIN_REQ ((CGS_GUILDBATTLE_DEFAULT_WIN_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_ACK":
				ParseGSC_GUILDBATTLE_DEFAULT_WIN_ACK ((GSC_GUILDBATTLE_DEFAULT_WIN_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_NAK":
				ParseGSC_GUILDBATTLE_DEFAULT_WIN_NAK ((GSC_GUILDBATTLE_DEFAULT_WIN_NAK)protocol, arg);
				break;
			// OTHER_GUILD_BATTLEINFO is the last group listed. Ids added after it still need to
			// sit before the default branch to be reached.
			case "WD_ProtocolGuild.CGS_OTHER_GUILD_BATTLEINFO_REQ":
				ParseCGS_OTHER_GUILD_BATTLEINFO_REQ ((CGS_OTHER_GUILD_BATTLEINFO_REQ)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_ACK":
				ParseGSC_OTHER_GUILD_BATTLEINFO_ACK ((GSC_OTHER_GUILD_BATTLEINFO_ACK)protocol, arg);
				break;
			case "WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_NAK":
				ParseGSC_OTHER_GUILD_BATTLEINFO_NAK ((GSC_OTHER_GUILD_BATTLEINFO_NAK)protocol, arg);
				break;
			// The default branch catches every id not listed above, including ids from any other
			// protocol namespace. The false result is the only sign of that to the caller.
			default:
				// The text matches the base handlers' text, so console output alone cannot tell an
				// unknown id from a known id whose handler was never overridden. Only the return
				// value separates the two.
				System.Console.WriteLine("no parser " + protocol.repository_id() );
				reVal = false;
				break;
		}
		// There is one exit after the switch. For an unknown id the only effects are the console
		// line and a false result; for a known id, whatever the handler did and a true result.
		return reVal;
	}
#endregion

#region VIRTUAL PROTOCOL FUNCTION

	/// <summary>
	/// Every base handler has this same body: print "no parser" with the id, then return normally.
	/// An override replaces it for one message; an override that also calls base writes that
	/// console line as well.
	/// </summary>
	public virtual void ParseCGS_MY_GUILD_DETAIL_INFO_REQ( CGS_MY_GUILD_DETAIL_INFO_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// Reached only through the MY_GUILD_DETAIL_INFO_ACK case. protocol already has the concrete
	/// type here, so an override can read its members without casting again.
	/// </summary>
	public virtual void ParseGSC_MY_GUILD_DETAIL_INFO_ACK( GSC_MY_GUILD_DETAIL_INFO_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_MY_GUILD_DETAIL_INFO_NAK( GSC_MY_GUILD_DETAIL_INFO_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// Reached only through the NTF case. The dispatcher treats it like any other id, so acting on
	/// it takes an override of this method.
	/// </summary>
	public virtual void ParseGSC_MY_GUILD_DETAIL_INFO_NTF( GSC_MY_GUILD_DETAIL_INFO_NTF protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// The base body never reads arg, so arg may be default(T) here without error. An override that
	/// uses arg has to handle that case itself.
	/// </summary>
	public virtual void ParseCGS_MAKE_GUILD_REQ( CGS_MAKE_GUILD_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_MAKE_GUILD_ACK( GSC_MAKE_GUILD_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_MAKE_GUILD_NAK( GSC_MAKE_GUILD_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_CHECK_GUILD_NAME_REQ( CGS_CHECK_GUILD_NAME_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_CHECK_GUILD_NAME_ACK( GSC_CHECK_GUILD_NAME_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_CHECK_GUILD_NAME_NAK( GSC_CHECK_GUILD_NAME_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// The base body reads only repository_id(), so every other member of the join request is
	/// ignored until a subclass overrides this.
	/// </summary>
	public virtual void ParseCGS_JOIN_GUILD_REQ( CGS_JOIN_GUILD_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_JOIN_GUILD_ACK( GSC_JOIN_GUILD_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_JOIN_GUILD_NAK( GSC_JOIN_GUILD_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_ACCEPT_JOIN_GUILD_REQ( CGS_ACCEPT_JOIN_GUILD_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_ACCEPT_JOIN_GUILD_ACK( GSC_ACCEPT_JOIN_GUILD_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_ACCEPT_JOIN_GUILD_NAK( GSC_ACCEPT_JOIN_GUILD_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// The base behaviour returns normally, so ProtocolParse still reports true for this id even
	/// though nothing handled the message.
	/// </summary>
	public virtual void ParseCGS_GUILD_OUT_REQ( CGS_GUILD_OUT_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_OUT_ACK( GSC_GUILD_OUT_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_OUT_NAK( GSC_GUILD_OUT_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_GUILD_RANK_REQ( CGS_GUILD_RANK_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_RANK_ACK( GSC_GUILD_RANK_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_RANK_NAK( GSC_GUILD_RANK_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_SUGGEST_GUILD_REQ( CGS_SUGGEST_GUILD_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_SUGGEST_GUILD_ACK( GSC_SUGGEST_GUILD_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_SUGGEST_GUILD_NAK( GSC_SUGGEST_GUILD_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_OTHER_GUILD_DETAIL_INFO_REQ( CGS_OTHER_GUILD_DETAIL_INFO_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_OTHER_GUILD_DETAIL_INFO_ACK( GSC_OTHER_GUILD_DETAIL_INFO_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_OTHER_GUILD_DETAIL_INFO_NAK( GSC_OTHER_GUILD_DETAIL_INFO_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// Because this method is public, a caller can invoke it directly and bypass ProtocolParse. The
	/// id match and cast then do not happen, and no true or false result is produced.
	/// </summary>
	public virtual void ParseCGS_FIND_GUILD_REQ( CGS_FIND_GUILD_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_FIND_GUILD_ACK( GSC_FIND_GUILD_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_FIND_GUILD_NAK( GSC_FIND_GUILD_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_DESTROY_GUILD_REQ( CGS_DESTROY_GUILD_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_DESTROY_GUILD_ACK( GSC_DESTROY_GUILD_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_DESTROY_GUILD_NAK( GSC_DESTROY_GUILD_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_CHANGE_GUILD_USER_CLASS_REQ( CGS_CHANGE_GUILD_USER_CLASS_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_CHANGE_GUILD_USER_CLASS_ACK( GSC_CHANGE_GUILD_USER_CLASS_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_CHANGE_GUILD_USER_CLASS_NAK( GSC_CHANGE_GUILD_USER_CLASS_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// An override must keep this exact parameter type. A method taking a different type would be a
	/// new overload that the dispatcher never calls.
	/// </summary>
	public virtual void ParseCGS_KICKOUT_GUILD_USER_REQ( CGS_KICKOUT_GUILD_USER_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_KICKOUT_GUILD_USER_ACK( GSC_KICKOUT_GUILD_USER_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_KICKOUT_GUILD_USER_NAK( GSC_KICKOUT_GUILD_USER_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_CHANGE_GUILD_EMBLEM_REQ( CGS_CHANGE_GUILD_EMBLEM_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_CHANGE_GUILD_EMBLEM_ACK( GSC_CHANGE_GUILD_EMBLEM_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_CHANGE_GUILD_EMBLEM_NAK( GSC_CHANGE_GUILD_EMBLEM_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_GUILD_INTRODUCE_REQ( CGS_GUILD_INTRODUCE_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_INTRODUCE_ACK( GSC_GUILD_INTRODUCE_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_INTRODUCE_NAK( GSC_GUILD_INTRODUCE_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_WRITE_NOTICE_REQ( CGS_WRITE_NOTICE_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_WRITE_NOTICE_ACK( GSC_WRITE_NOTICE_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_WRITE_NOTICE_NAK( GSC_WRITE_NOTICE_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// WRITE_BOARD, WRITE_NOTICE and WRITE_UNIT_BOARD each have their own handler. Overriding one
	/// leaves the others printing the base line.
	/// </summary>
	public virtual void ParseCGS_WRITE_BOARD_REQ( CGS_WRITE_BOARD_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_WRITE_BOARD_ACK( GSC_WRITE_BOARD_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_WRITE_BOARD_NAK( GSC_WRITE_BOARD_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_WRITE_UNIT_BOARD_REQ( CGS_WRITE_UNIT_BOARD_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_WRITE_UNIT_BOARD_ACK( GSC_WRITE_UNIT_BOARD_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_WRITE_UNIT_BOARD_NAK( GSC_WRITE_UNIT_BOARD_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// protocol is typed as the reply message, so an override sees only that type's members, not
	/// those of the WRITE_UNIT_BOARD message it may answer.
	/// </summary>
	public virtual void ParseCGS_REPLY_UNIT_BOARD_REQ( CGS_REPLY_UNIT_BOARD_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_REPLY_UNIT_BOARD_ACK( GSC_REPLY_UNIT_BOARD_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_REPLY_UNIT_BOARD_NAK( GSC_REPLY_UNIT_BOARD_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_GUILD_UNIT_LIST_REQ( CGS_GUILD_UNIT_LIST_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_UNIT_LIST_ACK( GSC_GUILD_UNIT_LIST_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_UNIT_LIST_NAK( GSC_GUILD_UNIT_LIST_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// The same arg value passed to ProtocolParse arrives here. If T is a value type, it arrives as
	/// a copy, so changes an override makes to its own parameter do not reach the caller.
	/// </summary>
	public virtual void ParseCGS_GUILD_MESSAGE_LIST_REQ( CGS_GUILD_MESSAGE_LIST_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_MESSAGE_LIST_ACK( GSC_GUILD_MESSAGE_LIST_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_MESSAGE_LIST_NAK( GSC_GUILD_MESSAGE_LIST_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_GUILD_RANK_REWARD_REQ( CGS_GUILD_RANK_REWARD_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_RANK_REWARD_ACK( GSC_GUILD_RANK_REWARD_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_RANK_REWARD_NAK( GSC_GUILD_RANK_REWARD_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_GUILD_USER_LIST_REQ( CGS_GUILD_USER_LIST_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_USER_LIST_ACK( GSC_GUILD_USER_LIST_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_USER_LIST_NAK( GSC_GUILD_USER_LIST_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// LIST and single-entry BATTLEINFO handlers are independent. An override of one does not
	/// affect how the other is dispatched or logged.
	/// </summary>
	public virtual void ParseCGS_GUILD_BATTLEINFO_LIST_REQ( CGS_GUILD_BATTLEINFO_LIST_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_BATTLEINFO_LIST_ACK( GSC_GUILD_BATTLEINFO_LIST_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_BATTLEINFO_LIST_NAK( GSC_GUILD_BATTLEINFO_LIST_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_GUILD_BATTLEINFO_REQ( CGS_GUILD_BATTLEINFO_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_BATTLEINFO_ACK( GSC_GUILD_BATTLEINFO_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILD_BATTLEINFO_NAK( GSC_GUILD_BATTLEINFO_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// An exception thrown by an override here leaves ProtocolParse without its return value,
	/// because the switch has no handler for errors.
	/// </summary>
	public virtual void ParseCGS_GUILDBATTLE_JOIN_REQ( CGS_GUILDBATTLE_JOIN_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILDBATTLE_JOIN_ACK( GSC_GUILDBATTLE_JOIN_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILDBATTLE_JOIN_NAK( GSC_GUILDBATTLE_JOIN_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_GUILDBATTLE_START_REQ( CGS_GUILDBATTLE_START_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILDBATTLE_START_ACK( GSC_GUILDBATTLE_START_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILDBATTLE_START_NAK( GSC_GUILDBATTLE_START_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// The handler returns void, so any outcome of the battle result has to be recorded through arg
	/// or the subclass's own state.
	/// </summary>
	public virtual void ParseCGS_GUILDBATTLE_RESULT_REQ( CGS_GUILDBATTLE_RESULT_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILDBATTLE_RESULT_ACK( GSC_GUILDBATTLE_RESULT_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILDBATTLE_RESULT_NAK( GSC_GUILDBATTLE_RESULT_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// Like every handler, this runs on the caller's thread inside ProtocolParse. It finishes
	/// before ProtocolParse returns its result.
	/// </summary>
	public virtual void ParseCGS_GUILDBATTLE_DEFAULT_WIN_REQ( CGS_GUILDBATTLE_DEFAULT_WIN_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILDBATTLE_DEFAULT_WIN_ACK( GSC_GUILDBATTLE_DEFAULT_WIN_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseGSC_GUILDBATTLE_DEFAULT_WIN_NAK( GSC_GUILDBATTLE_DEFAULT_WIN_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	public virtual void ParseCGS_OTHER_GUILD_BATTLEINFO_REQ( CGS_OTHER_GUILD_BATTLEINFO_REQ protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// This is the last ACK handler; the base body still only logs the id.
	/// </summary>
	public virtual void ParseGSC_OTHER_GUILD_BATTLEINFO_ACK( GSC_OTHER_GUILD_BATTLEINFO_ACK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }
	/// <summary>
	/// This is the final handler, matching the last case before the default branch. Any handler
	/// added below needs a case above to be reached through ProtocolParse.
	/// </summary>
	public virtual void ParseGSC_OTHER_GUILD_BATTLEINFO_NAK( GSC_OTHER_GUILD_BATTLEINFO_NAK protocol, T arg )
	{ System.Console.WriteLine("no parser " + protocol.repository_id() ); }

#endregion
}
