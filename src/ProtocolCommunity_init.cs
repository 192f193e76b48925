/*
 * Keeps two hand-kept lists of the same 72 types under WD_ProtocolCommunity, written in the same
 * order. Init walks the list once and calls Factory.Init() on each type in turn. GetType turns a
 * fully qualified type name string into the matching Type object, using a switch over string
 * literals. The two members share no state and each repeats the names itself, so a type added to
 * one list is unknown to the other until it is added there too. A name that is not listed falls
 * through to a console message and a null result.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// Every member that does work is static, and the public constructor has an empty body, so creating
/// an instance gives nothing that the static calls do not.
/// </summary>
public class ProtocolCommunity_Init
{
	static private Dictionary<string,int> protocolid_table = null;
	public ProtocolCommunity_Init ()
	{
	}
	/// <summary>
	/// Runs the calls one after another with no checks between them, so an exception thrown from
	/// one Factory.Init() stops every call below it. The order follows this listing, which is also
	/// the case order in GetType. Calling Init a second time repeats every call, and nothing here
	/// stops that, so whether a repeat is harmless depends on each Factory.Init().
	/// </summary>
	static public void Init ()
	{
		// The entries come in runs: a REQ type, then the ACK and NAK types with the same middle
		// name. Some runs add an NTF type, such as CSC_FRIEND_LIST_NTF after the FRIEND_LIST trio
		// and GSC_GIFT_LIST_NTF after the GIFT_LIST trio.
		WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ.Factory.Init ();
		WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK.Factory.Init ();
		WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_NAK.Factory.Init ();
		WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ.Factory.Init ();
		WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK.Factory.Init ();
		WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK.Factory.Init ();
		WD_ProtocolCommunity.CCS_VISIT_USER_REQ.Factory.Init ();
		WD_ProtocolCommunity.CSC_VISIT_USER_ACK.Factory.Init ();
		WD_ProtocolCommunity.CSC_VISIT_USER_NAK.Factory.Init ();
		WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ.Factory.Init ();
		WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK.Factory.Init ();
		WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK.Factory.Init ();
		WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF.Factory.Init ();
		WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ.Factory.Init ();
		WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK.Factory.Init ();
		WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK.Factory.Init ();
		WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ.Factory.Init ();
		WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK.Factory.Init ();
		WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK.Factory.Init ();
		WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ.Factory.Init ();
		WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK.Factory.Init ();
		WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK.Factory.Init ();
		// From here the prefixes switch from CCS/CSC to CGS/GSC, and the CCS/CSC form comes back
		// for the VISIT_FACEBOOK_USER and FACEBOOK_FRIEND_LIST runs. Both families are set up in
		// this one chain of calls.
		WD_ProtocolCommunity.CGS_GIFT_LIST_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_GIFT_LIST_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_GIFT_LIST_NAK.Factory.Init ();
		WD_ProtocolCommunity.GSC_GIFT_LIST_NTF.Factory.Init ();
		WD_ProtocolCommunity.CGS_RECV_GIFT_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_RECV_GIFT_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_RECV_GIFT_NAK.Factory.Init ();
		// SBC_GIFT_NTF stands alone, with no REQ, ACK or NAK partner, unlike the runs around it.
		WD_ProtocolCommunity.SBC_GIFT_NTF.Factory.Init ();
		WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_SET_LANGUAGE_TYPE_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_NAK.Factory.Init ();
		WD_ProtocolCommunity.CCS_VISIT_FACEBOOK_USER_REQ.Factory.Init ();
		WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK.Factory.Init ();
		WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK.Factory.Init ();
		WD_ProtocolCommunity.CCS_FACEBOOK_FRIEND_LIST_REQ.Factory.Init ();
		WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK.Factory.Init ();
		WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_FACEBOOK_SEND_SOUL_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_USER_RANKING_LIST_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_TOTAL_RANKING_LIST_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_RANKING_REWARD_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_RANKING_REWARD_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_USER_RANKING_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_USER_RANKING_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_USER_RANKING_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_EVENT_RECV_GIFT_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_USE_COUPON_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_USE_COUPON_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_USE_COUPON_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK.Factory.Init ();
		WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK.Factory.Init ();
		WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ.Factory.Init ();
		WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK.Factory.Init ();
		// This is the last call. A new type needs a line here and also a case in GetType with the
		// same fully qualified string, or only one of the two members will know it.
		WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK.Factory.Init ();
	}
	
	/// <summary>
	/// Returns the Type whose full name, including the "WD_ProtocolCommunity." prefix, equals
	/// type_name exactly. This method is static and takes a string parameter, so it is a separate
	/// overload and does not replace the inherited instance GetType(). Unlike Type.GetType, it
	/// searches no assembly: only the literals listed below can match.
	/// </summary>
	static public Type GetType(string type_name)
	{
		// Stays null unless a case assigns it, and that null is what the default branch hands
		// back.
		Type type = null;
		
		// C# compares string cases by ordinal, case-sensitive equality. So a lowercased name, or
		// one with extra whitespace, goes to default. A null type_name matches no case and also
		// reaches default rather than throwing.
		switch( type_name )
		{
			// Each case maps its literal to typeof of the same name. typeof is checked at compile
			// time, so renaming a type breaks the build until this line is edited, but the string
			// literal is not checked. Example: "WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ"
			// returns typeof(WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ), while
			// "CCS_SUGGEST_FRIEND_REQ" without the prefix reaches default and yields null.
			case "WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ": type = typeof(WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ); break;
			case "WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK": type = typeof(WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK); break;
			case "WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_NAK": type = typeof(WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_NAK); break;
			case "WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ": type = typeof(WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ); break;
			case "WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK": type = typeof(WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK); break;
			case "WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK": type = typeof(WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK); break;
			case "WD_ProtocolCommunity.CCS_VISIT_USER_REQ": type = typeof(WD_ProtocolCommunity.CCS_VISIT_USER_REQ); break;
			case "WD_ProtocolCommunity.CSC_VISIT_USER_ACK": type = typeof(WD_ProtocolCommunity.CSC_VISIT_USER_ACK); break;
			case "WD_ProtocolCommunity.CSC_VISIT_USER_NAK": type = typeof(WD_ProtocolCommunity.CSC_VISIT_USER_NAK); break;
			case "WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ": type = typeof(WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ); break;
			case "WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK": type = typeof(WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK); break;
			case "WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK": type = typeof(WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK); break;
			case "WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF": type = typeof(WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF); break;
			case "WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ": type = typeof(WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ); break;
			case "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK": type = typeof(WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK); break;
			case "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK": type = typeof(WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK); break;
			case "WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ": type = typeof(WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ); break;
			case "WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK": type = typeof(WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK); break;
			case "WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK": type = typeof(WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK); break;
			case "WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ": type = typeof(WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ); break;
			case "WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK": type = typeof(WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK); break;
			case "WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK": type = typeof(WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK); break;
			case "WD_ProtocolCommunity.CGS_GIFT_LIST_REQ": type = typeof(WD_ProtocolCommunity.CGS_GIFT_LIST_REQ); break;
			case "WD_ProtocolCommunity.GSC_GIFT_LIST_ACK": type = typeof(WD_ProtocolCommunity.GSC_GIFT_LIST_ACK); break;
			case "WD_ProtocolCommunity.GSC_GIFT_LIST_NAK": type = typeof(WD_ProtocolCommunity.GSC_GIFT_LIST_NAK); break;
			case "WD_ProtocolCommunity.GSC_GIFT_LIST_NTF": type = typeof(WD_ProtocolCommunity.GSC_GIFT_LIST_NTF); break;
			case "WD_ProtocolCommunity.CGS_RECV_GIFT_REQ": type = typeof(WD_ProtocolCommunity.CGS_RECV_GIFT_REQ); break;
			case "WD_ProtocolCommunity.GSC_RECV_GIFT_ACK": type = typeof(WD_ProtocolCommunity.GSC_RECV_GIFT_ACK); break;
			case "WD_ProtocolCommunity.GSC_RECV_GIFT_NAK": type = typeof(WD_ProtocolCommunity.GSC_RECV_GIFT_NAK); break;
			// The lone SBC_GIFT_NTF type needs its own literal, just like the types that come in
			// runs.
			case "WD_ProtocolCommunity.SBC_GIFT_NTF": type = typeof(WD_ProtocolCommunity.SBC_GIFT_NTF); break;
			case "WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ": type = typeof(WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ); break;
			case "WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK": type = typeof(WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK); break;
			case "WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK": type = typeof(WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK); break;
			case "WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ": type = typeof(WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ); break;
			case "WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK": type = typeof(WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK); break;
			case "WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_NAK": type = typeof(WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_NAK); break;
			case "WD_ProtocolCommunity.CGS_SET_LANGUAGE_TYPE_REQ": type = typeof(WD_ProtocolCommunity.CGS_SET_LANGUAGE_TYPE_REQ); break;
			case "WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_ACK": type = typeof(WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_ACK); break;
			case "WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_NAK": type = typeof(WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_NAK); break;
			case "WD_ProtocolCommunity.CCS_VISIT_FACEBOOK_USER_REQ": type = typeof(WD_ProtocolCommunity.CCS_VISIT_FACEBOOK_USER_REQ); break;
			case "WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK": type = typeof(WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK); break;
			case "WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK": type = typeof(WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK); break;
			case "WD_ProtocolCommunity.CCS_FACEBOOK_FRIEND_LIST_REQ": type = typeof(WD_ProtocolCommunity.CCS_FACEBOOK_FRIEND_LIST_REQ); break;
			case "WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK": type = typeof(WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK); break;
			case "WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK": type = typeof(WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK); break;
			case "WD_ProtocolCommunity.CGS_FACEBOOK_SEND_SOUL_REQ": type = typeof(WD_ProtocolCommunity.CGS_FACEBOOK_SEND_SOUL_REQ); break;
			case "WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK": type = typeof(WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK); break;
			case "WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK": type = typeof(WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK); break;
			// USER_RANKING_LIST and USER_RANKING differ only by the LIST part. Each full name is a
			// separate literal, so neither is matched as a prefix of the other:
			// "WD_ProtocolCommunity.CGS_USER_RANKING_REQ" reaches only the case written for it
			// further down.
			case "WD_ProtocolCommunity.CGS_USER_RANKING_LIST_REQ": type = typeof(WD_ProtocolCommunity.CGS_USER_RANKING_LIST_REQ); break;
			case "WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK": type = typeof(WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK); break;
			case "WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK": type = typeof(WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK); break;
			case "WD_ProtocolCommunity.CGS_TOTAL_RANKING_LIST_REQ": type = typeof(WD_ProtocolCommunity.CGS_TOTAL_RANKING_LIST_REQ); break;
			case "WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK": type = typeof(WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK); break;
			case "WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK": type = typeof(WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK); break;
			case "WD_ProtocolCommunity.CGS_RANKING_REWARD_REQ": type = typeof(WD_ProtocolCommunity.CGS_RANKING_REWARD_REQ); break;
			case "WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK": type = typeof(WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK); break;
			case "WD_ProtocolCommunity.GSC_RANKING_REWARD_NAK": type = typeof(WD_ProtocolCommunity.GSC_RANKING_REWARD_NAK); break;
			case "WD_ProtocolCommunity.CGS_USER_RANKING_REQ": type = typeof(WD_ProtocolCommunity.CGS_USER_RANKING_REQ); break;
			case "WD_ProtocolCommunity.GSC_USER_RANKING_ACK": type = typeof(WD_ProtocolCommunity.GSC_USER_RANKING_ACK); break;
			case "WD_ProtocolCommunity.GSC_USER_RANKING_NAK": type = typeof(WD_ProtocolCommunity.GSC_USER_RANKING_NAK); break;
			case "WD_ProtocolCommunity.CGS_EVENT_RECV_GIFT_REQ": type = typeof(WD_ProtocolCommunity.CGS_EVENT_RECV_GIFT_REQ); break;
			case "WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_ACK": type = typeof(WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_ACK); break;
			case "WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_NAK": type = typeof(WD_ProtocolCommunity.GSC_EVENT_RECV_GIFT_NAK); break;
			case "WD_ProtocolCommunity.CGS_USE_COUPON_REQ": type = typeof(WD_ProtocolCommunity.CGS_USE_COUPON_REQ); break;
			case "WD_ProtocolCommunity.GSC_USE_COUPON_ACK": type = typeof(WD_ProtocolCommunity.GSC_USE_COUPON_ACK); break;
			case "WD_ProtocolCommunity.GSC_USE_COUPON_NAK": type = typeof(WD_ProtocolCommunity.GSC_USE_COUPON_NAK); break;
			case "WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ": type = typeof(WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ); break;
			case "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK": type = typeof(WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK); break;
			case "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK": type = typeof(WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK); break;
			case "WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ": type = typeof(WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ); break;
			case "WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK": type = typeof(WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK); break;
			// This is the last listed name. It pairs with the last Factory.Init() call in Init, so
			// the two lists end together.
			case "WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK": type = typeof(WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK); break;
			// Reached for any name not listed, including null and names that differ only in case.
			// Nothing is thrown, so callers must test the result for null before using it.
			default :
				// For a null type_name, string concatenation treats the null as empty, so the line
				// printed is just the "no type " text with nothing after it.
				Console.WriteLine("no type "+type_name);
				break;
		}
		
		// The result is either one of the 72 listed Type objects or null; there is no other
		// outcome.
		return type;
	}
}
