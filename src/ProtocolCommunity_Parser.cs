/************************************************************/
/**
 * @brief Community 프로토콜 파서 클래스 구현
 *
 * 이 파일은 xml 에서 자동으로 생성된 파일입니다. 직접 수정하지 말아주세요.
*/

using ReaL;
/// <summary>
/// Routes one incoming WD_ProtocolCommunity message to a typed handler, chosen by the message's
/// repository_id string, and passes along a caller-supplied value of type T untouched.
/// ProtocolParse does the routing. Each Parse method is a virtual hook whose base body only logs,
/// so a subclass overrides just the messages it acts on and keeps the logging fallback for the
/// rest. T is unconstrained and never read here, so its meaning is set by the subclass and by
/// whoever calls ProtocolParse.
/// </summary>
public class ProtocolCommunity_Parser<T>
{
	/// <summary>
	/// Returns true whenever the id matches one of the listed labels, whether or not a subclass
	/// overrides the matching handler, and false only when no label matches. A true result
	/// therefore means "recognised", not "handled". For example, for
	/// "WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK" with no override, the base handler logs "no
	/// parser" and this method still returns true. Exceptions from a cast or from an override are
	/// not caught, and this method then returns no result.
	/// </summary>
	public bool ProtocolParse(ReaL.Protocol protocol, T arg)
	{
		// Starts true because every matched label leaves it alone; only the default branch clears
		// it.
		bool isParser = true;
		// C# compares the string against each label by exact, case-sensitive ordinal equality, so
		// the full "WD_ProtocolCommunity." prefix and the exact type name must match. A null id
		// matches no label and falls to default. The order of the labels does not affect which one
		// is chosen, and a duplicate label would not compile.
		switch(protocol.repository_id())
		{
			// Each label is paired with a cast to the type the label names. The cast assumes the
			// object's runtime type agrees with the id string it reports; if it does not, an
			// InvalidCastException is thrown before any handler runs.
			case "WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ":
				// The call is virtual, so a subclass override runs here even though ProtocolParse
				// is declared only in this base class. arg is passed on as received; if T is a
				// value type, the handler gets a copy and its changes are not seen by the caller.
				ParseCCS_SUGGEST_FRIEND_REQ((WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ)protocol, arg);
				break;
			// Most messages come as a REQ, ACK and NAK triple under a shared stem, each with its
			// own label and handler. Acting on both outcomes of a request means overriding both
			// the ACK and the NAK hook, since nothing here routes one to the other.
			case "WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK":
				ParseCSC_SUGGEST_FRIEND_ACK((WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_NAK":
				ParseCSC_SUGGEST_FRIEND_NAK((WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ":
				ParseCCS_FIND_FRIEND_REQ((WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK":
				ParseCSC_FIND_FRIEND_ACK((WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK":
				ParseCSC_FIND_FRIEND_NAK((WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CCS_VISIT_USER_REQ":
				ParseCCS_VISIT_USER_REQ((WD_ProtocolCommunity.CCS_VISIT_USER_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_VISIT_USER_ACK":
				ParseCSC_VISIT_USER_ACK((WD_ProtocolCommunity.CSC_VISIT_USER_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_VISIT_USER_NAK":
				ParseCSC_VISIT_USER_NAK((WD_ProtocolCommunity.CSC_VISIT_USER_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ":
				ParseCCS_FRIEND_LIST_REQ((WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK":
				ParseCSC_FRIEND_LIST_ACK((WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK":
				ParseCSC_FRIEND_LIST_NAK((WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK)protocol, arg);
				break;
			// This stem has a fourth member, an NTF, with its own label and handler; overriding
			// the ACK handler does not cover it.
			case "WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF":
				ParseCSC_FRIEND_LIST_NTF((WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ":
				ParseCCS_REGISTER_FRIEND_REQ((WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK":
				ParseCSC_REGISTER_FRIEND_ACK((WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK":
				ParseCSC_REGISTER_FRIEND_NAK((WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ":
				ParseCCS_DELETE_FRIEND_REQ((WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK":
				ParseCSC_DELETE_FRIEND_ACK((WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK":
				ParseCSC_DELETE_FRIEND_NAK((WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ":
				ParseCCS_ACCEPT_FRIEND_REQ((WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK":
				ParseCSC_ACCEPT_FRIEND_ACK((WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK":
				ParseCSC_ACCEPT_FRIEND_NAK((WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK)protocol, arg);
				break;
			// From here the labels use the CGS and GSC prefixes instead of CCS and CSC. Routing
			// treats them no differently, because only the full string is compared.
			case "WD_ProtocolCommunity.CGS_GIFT_LIST_REQ":
				ParseCGS_GIFT_LIST_REQ((WD_ProtocolCommunity.CGS_GIFT_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_GIFT_LIST_ACK":
				ParseGSC_GIFT_LIST_ACK((WD_ProtocolCommunity.GSC_GIFT_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_GIFT_LIST_NAK":
				ParseGSC_GIFT_LIST_NAK((WD_ProtocolCommunity.GSC_GIFT_LIST_NAK)protocol, arg);
				break;
			// Like the friend-list stem, the gift-list stem carries an NTF alongside its triple.
			case "WD_ProtocolCommunity.GSC_GIFT_LIST_NTF":
				ParseGSC_GIFT_LIST_NTF((WD_ProtocolCommunity.GSC_GIFT_LIST_NTF)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CGS_RECV_GIFT_REQ":
				ParseCGS_RECV_GIFT_REQ((WD_ProtocolCommunity.CGS_RECV_GIFT_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_RECV_GIFT_ACK":
				ParseGSC_RECV_GIFT_ACK((WD_ProtocolCommunity.GSC_RECV_GIFT_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_RECV_GIFT_NAK":
				ParseGSC_RECV_GIFT_NAK((WD_ProtocolCommunity.GSC_RECV_GIFT_NAK)protocol, arg);
				break;
			// SBC_GIFT_NTF stands alone with no REQ, ACK or NAK beside it, and it is the only
			// label here with the SBC prefix.
			case "WD_ProtocolCommunity.SBC_GIFT_NTF":
				ParseSBC_GIFT_NTF((WD_ProtocolCommunity.SBC_GIFT_NTF)protocol, arg);
				break;
			// Request and reply labels share this one switch, so the same parser instance routes
			// both; which hooks a subclass overrides decides which messages it actually acts on.
			case "WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ":
				ParseCGS_SEND_FRIENDSOUL_REQ((WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK":
				ParseGSC_SEND_FRIENDSOUL_ACK((WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK":
				ParseGSC_SEND_FRIENDSOUL_NAK((WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ":
				ParseCGS_SET_NOTICE_NOTIFICATIONS_REQ((WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK":
				ParseGSC_SET_NOTICE_NOTIFICATIONS_ACK((WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_NAK":
				ParseGSC_SET_NOTICE_NOTIFICATIONS_NAK((WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CGS_SET_LANGUAGE_TYPE_REQ":
				ParseCGS_SET_LANGUAGE_TYPE_REQ((WD_ProtocolCommunity.CGS_SET_LANGUAGE_TYPE_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_ACK":
				ParseGSC_SET_LANGUAGE_TYPE_ACK((WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_NAK":
				ParseGSC_SET_LANGUAGE_TYPE_NAK((WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CCS_VISIT_FACEBOOK_USER_REQ":
				ParseCCS_VISIT_FACEBOOK_USER_REQ((WD_ProtocolCommunity.CCS_VISIT_FACEBOOK_USER_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK":
				ParseCSC_VISIT_FACEBOOK_USER_ACK((WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK":
				ParseCSC_VISIT_FACEBOOK_USER_NAK((WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CCS_FACEBOOK_FRIEND_LIST_REQ":
				ParseCCS_FACEBOOK_FRIEND_LIST_REQ((WD_ProtocolCommunity.CCS_FACEBOOK_FRIEND_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK":
				ParseCSC_FACEBOOK_FRIEND_LIST_ACK((WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK":
				ParseCSC_FACEBOOK_FRIEND_LIST_NAK((WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CGS_FACEBOOK_SEND_SOUL_REQ":
				ParseCGS_FACEBOOK_SEND_SOUL_REQ((WD_ProtocolCommunity.CGS_FACEBOOK_SEND_SOUL_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK":
				ParseGSC_FACEBOOK_SEND_SOUL_ACK((WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK":
				ParseGSC_FACEBOOK_SEND_SOUL_NAK((WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK)protocol, arg);
				break;
			// Adding a message to this family takes both a label here and a matching virtual
			// method below with the same concrete parameter type. A label without its method will
			// not compile, while a method without a label is never reached through ProtocolParse.
			case "WD_ProtocolCommunity.CGS_USER_RANKING_LIST_REQ":
				ParseCGS_USER_RANKING_LIST_REQ((WD_ProtocolCommunity.CGS_USER_RANKING_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK":
				ParseGSC_USER_RANKING_LIST_ACK((WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK":
				ParseGSC_USER_RANKING_LIST_NAK((WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CGS_TOTAL_RANKING_LIST_REQ":
				ParseCGS_TOTAL_RANKING_LIST_REQ((WD_ProtocolCommunity.CGS_TOTAL_RANKING_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK":
				ParseGSC_TOTAL_RANKING_LIST_ACK((WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK":
				ParseGSC_TOTAL_RANKING_LIST_NAK((WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CGS_RANKING_REWARD_REQ":
				ParseCGS_RANKING_REWARD_REQ((WD_ProtocolCommunity.CGS_RANKING_REWARD_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK":
				ParseGSC_RANKING_REWARD_ACK((WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_RANKING_REWARD_NAK":
				ParseGSC_RANKING_REWARD_NAK((WD_ProtocolCommunity.GSC_RANKING_REWARD_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CGS_USER_RANKING_REQ":
				ParseCGS_USER_RANKING_REQ((WD_ProtocolCommunity.CGS_USER_RANKING_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_USER_RANKING_ACK":
				ParseGSC_USER_RANKING_ACK((WD_ProtocolCommunity.GSC_USER_RANKING_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_USER_RANKING_NAK":
				ParseGSC_USER_RANKING_NAK((WD_ProtocolCommunity.GSC_USER_RANKING_NAK)protocol, arg);
				break;
			// GIFT_LIST, RECV_GIFT and EVENT_RECV_GIFT are three independent stems with separate
			// hooks; overriding one stem's handlers leaves the other two on the logging fallback.
			case "WD_ProtocolCommunity.CGS_EVENT_RECV_GIFT_REQ":
				ParseCGS_EVENT_RECV_GIFT_REQ((WD_ProtocolCommunity.CGS_EVENT_RECV_GIFT_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_ACK":
				ParseGSC_EVENT_RECV_GIFT_ACK((WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_NAK":
				ParseGSC_EVENT_RECV_GIFT_NAK((WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CGS_USE_COUPON_REQ":
				ParseCGS_USE_COUPON_REQ((WD_ProtocolCommunity.CGS_USE_COUPON_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_USE_COUPON_ACK":
				ParseGSC_USE_COUPON_ACK((WD_ProtocolCommunity.GSC_USE_COUPON_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_USE_COUPON_NAK":
				ParseGSC_USE_COUPON_NAK((WD_ProtocolCommunity.GSC_USE_COUPON_NAK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ":
				ParseCGS_FACEBOOK_REWARD_REQ((WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK":
				ParseGSC_FACEBOOK_REWARD_ACK((WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK":
				ParseGSC_FACEBOOK_REWARD_NAK((WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK)protocol, arg);
				break;
			// This is the last label. Any other id, including ids of other message families that
			// share the Protocol base type, falls through to default.
			case "WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ":
				ParseCGS_CHATSERVER_LIST_REQ((WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK":
				ParseGSC_CHATSERVER_LIST_ACK((WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK":
				ParseGSC_CHATSERVER_LIST_NAK((WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK)protocol, arg);
				break;
			// Reached for any id not listed above, including null.
			default:
				// repository_id() is called again here for the log text. The text is the same as
				// the base handlers write, so the console alone cannot tell an unlisted id from a
				// listed id with no override; the return value can.
				System.Console.WriteLine("no parser " + protocol.repository_id());
				// This is the only place the result becomes false.
				isParser = false;
				break;
		}
		// Callers can use false to spot ids from outside this family; nothing else about the
		// handling is reported back.
		return isParser;
	}
	
	/// <summary>
	/// This is the fallback body shared by every handler below: it writes the message's id to
	/// standard output and returns, ignoring arg. An override that does not call base skips this
	/// line; one that does call base still logs "no parser" even though it handled the message.
	/// </summary>
	public virtual void ParseCCS_SUGGEST_FRIEND_REQ(WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Being public, each handler can also be called directly with an already typed message. That
	/// path skips the id match and cast in ProtocolParse and produces no bool.
	/// </summary>
	public virtual void ParseCSC_SUGGEST_FRIEND_ACK(WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// An override must keep exactly the concrete message type as its parameter in order to bind. A
	/// subclass method taking a base or different type would be a separate overload that
	/// ProtocolParse never calls.
	/// </summary>
	public virtual void ParseCSC_SUGGEST_FRIEND_NAK(WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// A subclass deriving from a closed form such as ProtocolCommunity_Parser&lt;int&gt; overrides
	/// with int in place of T, while one that stays generic keeps T in its signatures.
	/// </summary>
	public virtual void ParseCCS_FIND_FRIEND_REQ(WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_FIND_FRIEND_ACK(WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_FIND_FRIEND_NAK(WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCCS_VISIT_USER_REQ(WD_ProtocolCommunity.CCS_VISIT_USER_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_VISIT_USER_ACK(WD_ProtocolCommunity.CSC_VISIT_USER_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_VISIT_USER_NAK(WD_ProtocolCommunity.CSC_VISIT_USER_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCCS_FRIEND_LIST_REQ(WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_FRIEND_LIST_ACK(WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_FRIEND_LIST_NAK(WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The class declares no fields, so the base behaviour carries no state between calls; any
	/// state an override keeps lives in the subclass or in arg.
	/// </summary>
	public virtual void ParseCSC_FRIEND_LIST_NTF(WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCCS_REGISTER_FRIEND_REQ(WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_REGISTER_FRIEND_ACK(WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_REGISTER_FRIEND_NAK(WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCCS_DELETE_FRIEND_REQ(WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_DELETE_FRIEND_ACK(WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_DELETE_FRIEND_NAK(WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCCS_ACCEPT_FRIEND_REQ(WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_ACCEPT_FRIEND_ACK(WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_ACCEPT_FRIEND_NAK(WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_GIFT_LIST_REQ(WD_ProtocolCommunity.CGS_GIFT_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_GIFT_LIST_ACK(WD_ProtocolCommunity.GSC_GIFT_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_GIFT_LIST_NAK(WD_ProtocolCommunity.GSC_GIFT_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_GIFT_LIST_NTF(WD_ProtocolCommunity.GSC_GIFT_LIST_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_RECV_GIFT_REQ(WD_ProtocolCommunity.CGS_RECV_GIFT_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_RECV_GIFT_ACK(WD_ProtocolCommunity.GSC_RECV_GIFT_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_RECV_GIFT_NAK(WD_ProtocolCommunity.GSC_RECV_GIFT_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Whatever an override does with arg is its own contract with the caller of ProtocolParse. The
	/// base body never touches arg, so null or default(T) passes through here without complaint.
	/// </summary>
	public virtual void ParseSBC_GIFT_NTF(WD_ProtocolCommunity.SBC_GIFT_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_SEND_FRIENDSOUL_REQ(WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SEND_FRIENDSOUL_ACK(WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SEND_FRIENDSOUL_NAK(WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_SET_NOTICE_NOTIFICATIONS_REQ(WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SET_NOTICE_NOTIFICATIONS_ACK(WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SET_NOTICE_NOTIFICATIONS_NAK(WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_SET_LANGUAGE_TYPE_REQ(WD_ProtocolCommunity.CGS_SET_LANGUAGE_TYPE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SET_LANGUAGE_TYPE_ACK(WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SET_LANGUAGE_TYPE_NAK(WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCCS_VISIT_FACEBOOK_USER_REQ(WD_ProtocolCommunity.CCS_VISIT_FACEBOOK_USER_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_VISIT_FACEBOOK_USER_ACK(WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_VISIT_FACEBOOK_USER_NAK(WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCCS_FACEBOOK_FRIEND_LIST_REQ(WD_ProtocolCommunity.CCS_FACEBOOK_FRIEND_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_FACEBOOK_FRIEND_LIST_ACK(WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSC_FACEBOOK_FRIEND_LIST_NAK(WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_FACEBOOK_SEND_SOUL_REQ(WD_ProtocolCommunity.CGS_FACEBOOK_SEND_SOUL_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_FACEBOOK_SEND_SOUL_ACK(WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_FACEBOOK_SEND_SOUL_NAK(WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_USER_RANKING_LIST_REQ(WD_ProtocolCommunity.CGS_USER_RANKING_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_USER_RANKING_LIST_ACK(WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_USER_RANKING_LIST_NAK(WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_TOTAL_RANKING_LIST_REQ(WD_ProtocolCommunity.CGS_TOTAL_RANKING_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_TOTAL_RANKING_LIST_ACK(WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_TOTAL_RANKING_LIST_NAK(WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_RANKING_REWARD_REQ(WD_ProtocolCommunity.CGS_RANKING_REWARD_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_RANKING_REWARD_ACK(WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_RANKING_REWARD_NAK(WD_ProtocolCommunity.GSC_RANKING_REWARD_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// USER_RANKING and USER_RANKING_LIST are separate messages with separate hooks; because
	/// routing uses the exact full name, overriding one does not catch the other.
	/// </summary>
	public virtual void ParseCGS_USER_RANKING_REQ(WD_ProtocolCommunity.CGS_USER_RANKING_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_USER_RANKING_ACK(WD_ProtocolCommunity.GSC_USER_RANKING_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_USER_RANKING_NAK(WD_ProtocolCommunity.GSC_USER_RANKING_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_EVENT_RECV_GIFT_REQ(WD_ProtocolCommunity.CGS_EVENT_RECV_GIFT_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_EVENT_RECV_GIFT_ACK(WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_EVENT_RECV_GIFT_NAK(WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_USE_COUPON_REQ(WD_ProtocolCommunity.CGS_USE_COUPON_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_USE_COUPON_ACK(WD_ProtocolCommunity.GSC_USE_COUPON_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_USE_COUPON_NAK(WD_ProtocolCommunity.GSC_USE_COUPON_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_FACEBOOK_REWARD_REQ(WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_FACEBOOK_REWARD_ACK(WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_FACEBOOK_REWARD_NAK(WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The CHATSERVER_LIST hooks end the list. Their defaults behave exactly like every other
	/// handler here, and the order of the methods in the class has no effect on behaviour.
	/// </summary>
	public virtual void ParseCGS_CHATSERVER_LIST_REQ(WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CHATSERVER_LIST_ACK(WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Because a handler returns void, ProtocolParse still reports true for this id even when an
	/// override finds the message unusable; signalling that back has to go through arg or an
	/// exception.
	/// </summary>
	public virtual void ParseGSC_CHATSERVER_LIST_NAK(WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
}
