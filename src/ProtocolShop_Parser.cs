/*
 * Routes a shop-related protocol message to a handler chosen by the text of its repository_id,
 * passing a caller-supplied value of type T through untouched. ProtocolParse matches the id
 * against 66 exact strings, in 22 groups of a REQ, an ACK and a NAK message, casts the message to
 * the class that string names, and calls the matching virtual Parse method. Each base Parse method
 * only writes "no parser" plus the message id to the console, so a subclass supplies behaviour by
 * overriding just the messages it cares about. The return value only reports whether the id
 * matched a case, not whether any override ran.
 */
using System;
using System.Collections.Generic;

public class ProtocolShop_Parser<T>
{
	private static Dictionary<string, int> abc;

	public ProtocolShop_Parser()
	{
	}

	/// <summary>
	/// Entry point for one message: reads the id once, picks the single handler for it, and returns
	/// false only when no case string matches. The arg value is handed unchanged to whichever
	/// handler runs, so any context the handler needs must travel in it. A null protocol throws at
	/// the repository_id call before any handler runs.
	/// </summary>
	public bool ProtocolParse(ReaL.Protocol protocol, T arg)
	{
		// Starts true and is cleared only in the default branch. A matched case therefore returns
		// true even when the handler is the base version that just prints "no parser".
		bool isOK = true;
		// A C# string switch compares whole strings exactly and case-sensitively, so an id
		// differing by one letter or a missing "WD_ProtocolShop." prefix falls to default. A null
		// id also lands in default rather than throwing. Example:
		// "WD_ProtocolShop.GSC_SELL_ITEM_NAK" reaches ParseGSC_SELL_ITEM_NAK and the method
		// returns true.
		switch (protocol.repository_id())
		{
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUY_ITEM_REQ
			case "WD_ProtocolShop.CGS_BUY_ITEM_REQ":
				// The explicit cast relies on the id string agreeing with the object's runtime
				// class; if a message reports this id but is another type, the cast throws
				// InvalidCastException and ProtocolParse does not return. Each case below follows
				// this same pairing of id string and cast.
				ParseCGS_BUY_ITEM_REQ((WD_ProtocolShop.CGS_BUY_ITEM_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_ITEM_ACK
			case "WD_ProtocolShop.GSC_BUY_ITEM_ACK":
				// Reached only for an exact id match; the ACK message of the BUY_ITEM group goes
				// to its own handler, separate from the REQ above.
				ParseGSC_BUY_ITEM_ACK((WD_ProtocolShop.GSC_BUY_ITEM_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_ITEM_NAK
			case "WD_ProtocolShop.GSC_BUY_ITEM_NAK":
				// Sends the NAK message of the BUY_ITEM group on; there is no shared fallback
				// between ACK and NAK, so each must be overridden on its own.
				ParseGSC_BUY_ITEM_NAK((WD_ProtocolShop.GSC_BUY_ITEM_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_SELL_ITEM_REQ
			case "WD_ProtocolShop.CGS_SELL_ITEM_REQ":
				// Start of the SELL_ITEM group; the same string-plus-cast rule applies as for the
				// BUY_ITEM cases.
				ParseCGS_SELL_ITEM_REQ((WD_ProtocolShop.CGS_SELL_ITEM_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_SELL_ITEM_ACK
			case "WD_ProtocolShop.GSC_SELL_ITEM_ACK":
				ParseGSC_SELL_ITEM_ACK((WD_ProtocolShop.GSC_SELL_ITEM_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_SELL_ITEM_NAK
			case "WD_ProtocolShop.GSC_SELL_ITEM_NAK":
				ParseGSC_SELL_ITEM_NAK((WD_ProtocolShop.GSC_SELL_ITEM_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUY_HERO_REQ
			case "WD_ProtocolShop.CGS_BUY_HERO_REQ":
				// BUY_HERO group; adding a new message here needs a new case string, a matching
				// cast and a new virtual method, or the id reaches default and returns false.
				ParseCGS_BUY_HERO_REQ((WD_ProtocolShop.CGS_BUY_HERO_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_HERO_ACK
			case "WD_ProtocolShop.GSC_BUY_HERO_ACK":
				ParseGSC_BUY_HERO_ACK((WD_ProtocolShop.GSC_BUY_HERO_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_HERO_NAK
			case "WD_ProtocolShop.GSC_BUY_HERO_NAK":
				ParseGSC_BUY_HERO_NAK((WD_ProtocolShop.GSC_BUY_HERO_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUY_TRADE_RESOURCE_REQ
			case "WD_ProtocolShop.CGS_BUY_TRADE_RESOURCE_REQ":
				// Cases for BUY_TRADE_RESOURCE keep the REQ, ACK, NAK order used by every group,
				// though the order of cases has no effect on which one matches.
				ParseCGS_BUY_TRADE_RESOURCE_REQ((WD_ProtocolShop.CGS_BUY_TRADE_RESOURCE_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_TRADE_RESOURCE_ACK
			case "WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_ACK":
				ParseGSC_BUY_TRADE_RESOURCE_ACK((WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_TRADE_RESOURCE_NAK
			case "WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_NAK":
				ParseGSC_BUY_TRADE_RESOURCE_NAK((WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUY_USE_ITEM_REQ
			case "WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ":
				ParseCGS_BUY_USE_ITEM_REQ((WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_USE_ITEM_ACK
			case "WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK":
				ParseGSC_BUY_USE_ITEM_ACK((WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_USE_ITEM_NAK
			case "WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK":
				ParseGSC_BUY_USE_ITEM_NAK((WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUY_GEM_ITEM_REQ
			case "WD_ProtocolShop.CGS_BUY_GEM_ITEM_REQ":
				ParseCGS_BUY_GEM_ITEM_REQ((WD_ProtocolShop.CGS_BUY_GEM_ITEM_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_GEM_ITEM_ACK
			case "WD_ProtocolShop.GSC_BUY_GEM_ITEM_ACK":
				ParseGSC_BUY_GEM_ITEM_ACK((WD_ProtocolShop.GSC_BUY_GEM_ITEM_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_GEM_ITEM_NAK
			case "WD_ProtocolShop.GSC_BUY_GEM_ITEM_NAK":
				ParseGSC_BUY_GEM_ITEM_NAK((WD_ProtocolShop.GSC_BUY_GEM_ITEM_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUILDING_USE_ZEN_REQ
			case "WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ":
				// The USE_ZEN family starts here with BUILDING; each of its variants has its own
				// message classes and handlers.
				ParseCGS_BUILDING_USE_ZEN_REQ((WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUILDING_USE_ZEN_ACK
			case "WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK":
				ParseGSC_BUILDING_USE_ZEN_ACK((WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUILDING_USE_ZEN_NAK
			case "WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK":
				ParseGSC_BUILDING_USE_ZEN_NAK((WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_RECRUIT_USE_ZEN_REQ
			case "WD_ProtocolShop.CGS_RECRUIT_USE_ZEN_REQ":
				ParseCGS_RECRUIT_USE_ZEN_REQ((WD_ProtocolShop.CGS_RECRUIT_USE_ZEN_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_RECRUIT_USE_ZEN_ACK
			case "WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK":
				ParseGSC_RECRUIT_USE_ZEN_ACK((WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_RECRUIT_USE_ZEN_NAK
			case "WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_NAK":
				ParseGSC_RECRUIT_USE_ZEN_NAK((WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_PRODUCT_USE_ZEN_REQ
			case "WD_ProtocolShop.CGS_PRODUCT_USE_ZEN_REQ":
				ParseCGS_PRODUCT_USE_ZEN_REQ((WD_ProtocolShop.CGS_PRODUCT_USE_ZEN_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_PRODUCT_USE_ZEN_ACK
			case "WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_ACK":
				ParseGSC_PRODUCT_USE_ZEN_ACK((WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_PRODUCT_USE_ZEN_NAK
			case "WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_NAK":
				ParseGSC_PRODUCT_USE_ZEN_NAK((WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_QUEST_USE_ZEN_REQ
			case "WD_ProtocolShop.CGS_QUEST_USE_ZEN_REQ":
				ParseCGS_QUEST_USE_ZEN_REQ((WD_ProtocolShop.CGS_QUEST_USE_ZEN_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_QUEST_USE_ZEN_ACK
			case "WD_ProtocolShop.GSC_QUEST_USE_ZEN_ACK":
				ParseGSC_QUEST_USE_ZEN_ACK((WD_ProtocolShop.GSC_QUEST_USE_ZEN_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_QUEST_USE_ZEN_NAK
			case "WD_ProtocolShop.GSC_QUEST_USE_ZEN_NAK":
				ParseGSC_QUEST_USE_ZEN_NAK((WD_ProtocolShop.GSC_QUEST_USE_ZEN_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUY_CASHITEM_REQ
			case "WD_ProtocolShop.CGS_BUY_CASHITEM_REQ":
				// Cash item purchase and, below, its separate verify messages are two distinct
				// groups with six handlers between them.
				ParseCGS_BUY_CASHITEM_REQ((WD_ProtocolShop.CGS_BUY_CASHITEM_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_CASHITEM_ACK
			case "WD_ProtocolShop.GSC_BUY_CASHITEM_ACK":
				ParseGSC_BUY_CASHITEM_ACK((WD_ProtocolShop.GSC_BUY_CASHITEM_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_CASHITEM_NAK
			case "WD_ProtocolShop.GSC_BUY_CASHITEM_NAK":
				ParseGSC_BUY_CASHITEM_NAK((WD_ProtocolShop.GSC_BUY_CASHITEM_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_VERIFY_CASHITEM_REQ
			case "WD_ProtocolShop.CGS_VERIFY_CASHITEM_REQ":
				ParseCGS_VERIFY_CASHITEM_REQ((WD_ProtocolShop.CGS_VERIFY_CASHITEM_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_VERIFY_CASHITEM_ACK
			case "WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK":
				ParseGSC_VERIFY_CASHITEM_ACK((WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_VERIFY_CASHITEM_NAK
			case "WD_ProtocolShop.GSC_VERIFY_CASHITEM_NAK":
				ParseGSC_VERIFY_CASHITEM_NAK((WD_ProtocolShop.GSC_VERIFY_CASHITEM_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_SOLDIER_LEVELUP_USE_ZEN_REQ
			case "WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ":
				ParseCGS_SOLDIER_LEVELUP_USE_ZEN_REQ((WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_SOLDIER_LEVELUP_USE_ZEN_ACK
			case "WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK":
				ParseGSC_SOLDIER_LEVELUP_USE_ZEN_ACK((WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_SOLDIER_LEVELUP_USE_ZEN_NAK
			case "WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_NAK":
				ParseGSC_SOLDIER_LEVELUP_USE_ZEN_NAK((WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_NPC_BUY_ITEM_REQ
			case "WD_ProtocolShop.CGS_NPC_BUY_ITEM_REQ":
				ParseCGS_NPC_BUY_ITEM_REQ((WD_ProtocolShop.CGS_NPC_BUY_ITEM_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_NPC_BUY_ITEM_ACK
			case "WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK":
				ParseGSC_NPC_BUY_ITEM_ACK((WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_NPC_BUY_ITEM_NAK
			case "WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK":
				ParseGSC_NPC_BUY_ITEM_NAK((WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_OPEN_NPC_SHOP_REQ
			case "WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ":
				// OPEN_NPC_SHOP is distinct from NPC_BUY_ITEM above; the two share no handler.
				ParseCGS_OPEN_NPC_SHOP_REQ((WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_OPEN_NPC_SHOP_ACK
			case "WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK":
				ParseGSC_OPEN_NPC_SHOP_ACK((WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_OPEN_NPC_SHOP_NAK
			case "WD_ProtocolShop.GSC_OPEN_NPC_SHOP_NAK":
				ParseGSC_OPEN_NPC_SHOP_NAK((WD_ProtocolShop.GSC_OPEN_NPC_SHOP_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUY_STAGEKEY_REQ
			case "WD_ProtocolShop.CGS_BUY_STAGEKEY_REQ":
				ParseCGS_BUY_STAGEKEY_REQ((WD_ProtocolShop.CGS_BUY_STAGEKEY_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_STAGEKEY_ACK
			case "WD_ProtocolShop.GSC_BUY_STAGEKEY_ACK":
				ParseGSC_BUY_STAGEKEY_ACK((WD_ProtocolShop.GSC_BUY_STAGEKEY_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_STAGEKEY_NAK
			case "WD_ProtocolShop.GSC_BUY_STAGEKEY_NAK":
				ParseGSC_BUY_STAGEKEY_NAK((WD_ProtocolShop.GSC_BUY_STAGEKEY_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BOOBOO_PRESENT_RECVED_REQ
			case "WD_ProtocolShop.CGS_BOOBOO_PRESENT_RECVED_REQ":
				ParseCGS_BOOBOO_PRESENT_RECVED_REQ((WD_ProtocolShop.CGS_BOOBOO_PRESENT_RECVED_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BOOBOO_PRESENT_RECVED_ACK
			case "WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_ACK":
				ParseGSC_BOOBOO_PRESENT_RECVED_ACK((WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BOOBOO_PRESENT_RECVED_NAK
			case "WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_NAK":
				ParseGSC_BOOBOO_PRESENT_RECVED_NAK((WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUY_PACKAGEITEM_REQ
			case "WD_ProtocolShop.CGS_BUY_PACKAGEITEM_REQ":
				ParseCGS_BUY_PACKAGEITEM_REQ((WD_ProtocolShop.CGS_BUY_PACKAGEITEM_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_PACKAGEITEM_ACK
			case "WD_ProtocolShop.GSC_BUY_PACKAGEITEM_ACK":
				ParseGSC_BUY_PACKAGEITEM_ACK((WD_ProtocolShop.GSC_BUY_PACKAGEITEM_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_PACKAGEITEM_NAK
			case "WD_ProtocolShop.GSC_BUY_PACKAGEITEM_NAK":
				ParseGSC_BUY_PACKAGEITEM_NAK((WD_ProtocolShop.GSC_BUY_PACKAGEITEM_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_VERIFY_COUPON_REQ
			case "WD_ProtocolShop.CGS_VERIFY_COUPON_REQ":
				// VERIFY_COUPON case; behaves like every other case and returns true once matched.
				ParseCGS_VERIFY_COUPON_REQ((WD_ProtocolShop.CGS_VERIFY_COUPON_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_VERIFY_COUPON_ACK
			case "WD_ProtocolShop.GSC_VERIFY_COUPON_ACK":
				ParseGSC_VERIFY_COUPON_ACK((WD_ProtocolShop.GSC_VERIFY_COUPON_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_VERIFY_COUPON_NAK
			case "WD_ProtocolShop.GSC_VERIFY_COUPON_NAK":
				ParseGSC_VERIFY_COUPON_NAK((WD_ProtocolShop.GSC_VERIFY_COUPON_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_HONOR_SHOP_REQ
			case "WD_ProtocolShop.CGS_HONOR_SHOP_REQ":
				ParseCGS_HONOR_SHOP_REQ((WD_ProtocolShop.CGS_HONOR_SHOP_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_HONOR_SHOP_ACK
			case "WD_ProtocolShop.GSC_HONOR_SHOP_ACK":
				ParseGSC_HONOR_SHOP_ACK((WD_ProtocolShop.GSC_HONOR_SHOP_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_HONOR_SHOP_NAK
			case "WD_ProtocolShop.GSC_HONOR_SHOP_NAK":
				ParseGSC_HONOR_SHOP_NAK((WD_ProtocolShop.GSC_HONOR_SHOP_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUY_BUILDER_REQ
			case "WD_ProtocolShop.CGS_BUY_BUILDER_REQ":
				ParseCGS_BUY_BUILDER_REQ((WD_ProtocolShop.CGS_BUY_BUILDER_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_BUILDER_ACK
			case "WD_ProtocolShop.GSC_BUY_BUILDER_ACK":
				ParseGSC_BUY_BUILDER_ACK((WD_ProtocolShop.GSC_BUY_BUILDER_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_BUILDER_NAK
			case "WD_ProtocolShop.GSC_BUY_BUILDER_NAK":
				ParseGSC_BUY_BUILDER_NAK((WD_ProtocolShop.GSC_BUY_BUILDER_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// CGS_BUY_GACHAITEM_REQ
			case "WD_ProtocolShop.CGS_BUY_GACHAITEM_REQ":
				// Last group in the switch; a case added below it must still come before default.
				ParseCGS_BUY_GACHAITEM_REQ((WD_ProtocolShop.CGS_BUY_GACHAITEM_REQ)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_GACHAITEM_ACK
			case "WD_ProtocolShop.GSC_BUY_GACHAITEM_ACK":
				ParseGSC_BUY_GACHAITEM_ACK((WD_ProtocolShop.GSC_BUY_GACHAITEM_ACK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			/// GSC_BUY_GACHAITEM_NAK
			case "WD_ProtocolShop.GSC_BUY_GACHAITEM_NAK":
				ParseGSC_BUY_GACHAITEM_NAK((WD_ProtocolShop.GSC_BUY_GACHAITEM_NAK)protocol, arg);
				break;
			///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
			default:
				// Prints the unmatched id for diagnosis; with a null id the concatenation just
				// yields "no parser " with nothing after it.
				Console.WriteLine("no parser " + protocol.repository_id());
				// The only place the result turns false, telling the caller no handler was called
				// for this message.
				isOK = false;
				break;
		}

		// True means exactly one handler ran; false means none did.
		return isOK;
	}

	/// <summary>
	/// Base handler for the BUY_ITEM REQ message. It prints "no parser" with the message's id and
	/// ignores arg; an override that does not call the base method skips this print.
	/// </summary>
	public virtual void ParseCGS_BUY_ITEM_REQ(WD_ProtocolShop.CGS_BUY_ITEM_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_ITEM ACK message: prints the id and does nothing else, while
	/// ProtocolParse still returns true for it.
	/// </summary>
	public virtual void ParseGSC_BUY_ITEM_ACK(WD_ProtocolShop.GSC_BUY_ITEM_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_ITEM NAK message; only prints, so an unhandled NAK leaves no trace
	/// beyond the console line.
	/// </summary>
	public virtual void ParseGSC_BUY_ITEM_NAK(WD_ProtocolShop.GSC_BUY_ITEM_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the SELL_ITEM REQ message; arg is unused here and only matters to overrides.
	/// </summary>
	public virtual void ParseCGS_SELL_ITEM_REQ(WD_ProtocolShop.CGS_SELL_ITEM_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the SELL_ITEM ACK message; prints the id read again from the same message
	/// object.
	/// </summary>
	public virtual void ParseGSC_SELL_ITEM_ACK(WD_ProtocolShop.GSC_SELL_ITEM_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the SELL_ITEM NAK message; printing is its whole effect.
	/// </summary>
	public virtual void ParseGSC_SELL_ITEM_NAK(WD_ProtocolShop.GSC_SELL_ITEM_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_HERO REQ message; override to act on it.
	/// </summary>
	public virtual void ParseCGS_BUY_HERO_REQ(WD_ProtocolShop.CGS_BUY_HERO_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_HERO ACK message; only writes the console line.
	/// </summary>
	public virtual void ParseGSC_BUY_HERO_ACK(WD_ProtocolShop.GSC_BUY_HERO_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_HERO NAK message; only writes the console line.
	/// </summary>
	public virtual void ParseGSC_BUY_HERO_NAK(WD_ProtocolShop.GSC_BUY_HERO_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_TRADE_RESOURCE REQ message; prints and returns.
	/// </summary>
	public virtual void ParseCGS_BUY_TRADE_RESOURCE_REQ(WD_ProtocolShop.CGS_BUY_TRADE_RESOURCE_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_TRADE_RESOURCE ACK message; prints and returns.
	/// </summary>
	public virtual void ParseGSC_BUY_TRADE_RESOURCE_ACK(WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_TRADE_RESOURCE NAK message; prints and returns.
	/// </summary>
	public virtual void ParseGSC_BUY_TRADE_RESOURCE_NAK(WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_USE_ITEM REQ message; same print-only body as the other base handlers.
	/// </summary>
	public virtual void ParseCGS_BUY_USE_ITEM_REQ(WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_USE_ITEM ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_USE_ITEM_ACK(WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_USE_ITEM NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_USE_ITEM_NAK(WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_GEM_ITEM REQ message; an override receives the already cast message, so
	/// it can read type-specific members directly.
	/// </summary>
	public virtual void ParseCGS_BUY_GEM_ITEM_REQ(WD_ProtocolShop.CGS_BUY_GEM_ITEM_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_GEM_ITEM ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_GEM_ITEM_ACK(WD_ProtocolShop.GSC_BUY_GEM_ITEM_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_GEM_ITEM NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_GEM_ITEM_NAK(WD_ProtocolShop.GSC_BUY_GEM_ITEM_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUILDING_USE_ZEN REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_BUILDING_USE_ZEN_REQ(WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUILDING_USE_ZEN ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUILDING_USE_ZEN_ACK(WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUILDING_USE_ZEN NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUILDING_USE_ZEN_NAK(WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the RECRUIT_USE_ZEN REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_RECRUIT_USE_ZEN_REQ(WD_ProtocolShop.CGS_RECRUIT_USE_ZEN_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the RECRUIT_USE_ZEN ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_RECRUIT_USE_ZEN_ACK(WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the RECRUIT_USE_ZEN NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_RECRUIT_USE_ZEN_NAK(WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the PRODUCT_USE_ZEN REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_PRODUCT_USE_ZEN_REQ(WD_ProtocolShop.CGS_PRODUCT_USE_ZEN_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the PRODUCT_USE_ZEN ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_PRODUCT_USE_ZEN_ACK(WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the PRODUCT_USE_ZEN NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_PRODUCT_USE_ZEN_NAK(WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the QUEST_USE_ZEN REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_QUEST_USE_ZEN_REQ(WD_ProtocolShop.CGS_QUEST_USE_ZEN_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the QUEST_USE_ZEN ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_QUEST_USE_ZEN_ACK(WD_ProtocolShop.GSC_QUEST_USE_ZEN_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the QUEST_USE_ZEN NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_QUEST_USE_ZEN_NAK(WD_ProtocolShop.GSC_QUEST_USE_ZEN_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_CASHITEM REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_BUY_CASHITEM_REQ(WD_ProtocolShop.CGS_BUY_CASHITEM_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_CASHITEM ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_CASHITEM_ACK(WD_ProtocolShop.GSC_BUY_CASHITEM_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_CASHITEM NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_CASHITEM_NAK(WD_ProtocolShop.GSC_BUY_CASHITEM_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the VERIFY_CASHITEM REQ message; separate from the BUY_CASHITEM handlers above.
	/// </summary>
	public virtual void ParseCGS_VERIFY_CASHITEM_REQ(WD_ProtocolShop.CGS_VERIFY_CASHITEM_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the VERIFY_CASHITEM ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_VERIFY_CASHITEM_ACK(WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the VERIFY_CASHITEM NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_VERIFY_CASHITEM_NAK(WD_ProtocolShop.GSC_VERIFY_CASHITEM_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the SOLDIER_LEVELUP_USE_ZEN REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_SOLDIER_LEVELUP_USE_ZEN_REQ(WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the SOLDIER_LEVELUP_USE_ZEN ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_SOLDIER_LEVELUP_USE_ZEN_ACK(WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the SOLDIER_LEVELUP_USE_ZEN NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_SOLDIER_LEVELUP_USE_ZEN_NAK(WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the NPC_BUY_ITEM REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_NPC_BUY_ITEM_REQ(WD_ProtocolShop.CGS_NPC_BUY_ITEM_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the NPC_BUY_ITEM ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_NPC_BUY_ITEM_ACK(WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the NPC_BUY_ITEM NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_NPC_BUY_ITEM_NAK(WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the OPEN_NPC_SHOP REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_OPEN_NPC_SHOP_REQ(WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the OPEN_NPC_SHOP ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_OPEN_NPC_SHOP_ACK(WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the OPEN_NPC_SHOP NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_OPEN_NPC_SHOP_NAK(WD_ProtocolShop.GSC_OPEN_NPC_SHOP_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_STAGEKEY REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_BUY_STAGEKEY_REQ(WD_ProtocolShop.CGS_BUY_STAGEKEY_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_STAGEKEY ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_STAGEKEY_ACK(WD_ProtocolShop.GSC_BUY_STAGEKEY_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_STAGEKEY NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_STAGEKEY_NAK(WD_ProtocolShop.GSC_BUY_STAGEKEY_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BOOBOO_PRESENT_RECVED REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_BOOBOO_PRESENT_RECVED_REQ(WD_ProtocolShop.CGS_BOOBOO_PRESENT_RECVED_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BOOBOO_PRESENT_RECVED ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_BOOBOO_PRESENT_RECVED_ACK(WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BOOBOO_PRESENT_RECVED NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_BOOBOO_PRESENT_RECVED_NAK(WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_PACKAGEITEM REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_BUY_PACKAGEITEM_REQ(WD_ProtocolShop.CGS_BUY_PACKAGEITEM_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_PACKAGEITEM ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_PACKAGEITEM_ACK(WD_ProtocolShop.GSC_BUY_PACKAGEITEM_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_PACKAGEITEM NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_PACKAGEITEM_NAK(WD_ProtocolShop.GSC_BUY_PACKAGEITEM_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the VERIFY_COUPON REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_VERIFY_COUPON_REQ(WD_ProtocolShop.CGS_VERIFY_COUPON_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the VERIFY_COUPON ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_VERIFY_COUPON_ACK(WD_ProtocolShop.GSC_VERIFY_COUPON_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the VERIFY_COUPON NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_VERIFY_COUPON_NAK(WD_ProtocolShop.GSC_VERIFY_COUPON_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the HONOR_SHOP REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_HONOR_SHOP_REQ(WD_ProtocolShop.CGS_HONOR_SHOP_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the HONOR_SHOP ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_HONOR_SHOP_ACK(WD_ProtocolShop.GSC_HONOR_SHOP_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the HONOR_SHOP NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_HONOR_SHOP_NAK(WD_ProtocolShop.GSC_HONOR_SHOP_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_BUILDER REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_BUY_BUILDER_REQ(WD_ProtocolShop.CGS_BUY_BUILDER_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_BUILDER ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_BUILDER_ACK(WD_ProtocolShop.GSC_BUY_BUILDER_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_BUILDER NAK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_BUILDER_NAK(WD_ProtocolShop.GSC_BUY_BUILDER_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_GACHAITEM REQ message; print only.
	/// </summary>
	public virtual void ParseCGS_BUY_GACHAITEM_REQ(WD_ProtocolShop.CGS_BUY_GACHAITEM_REQ protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_GACHAITEM ACK message; print only.
	/// </summary>
	public virtual void ParseGSC_BUY_GACHAITEM_ACK(WD_ProtocolShop.GSC_BUY_GACHAITEM_ACK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

	/// <summary>
	/// Default for the BUY_GACHAITEM NAK message, the last of the 66 handlers; like every base
	/// handler it only prints, and ProtocolParse still reports true after it runs.
	/// </summary>
	public virtual void ParseGSC_BUY_GACHAITEM_NAK(WD_ProtocolShop.GSC_BUY_GACHAITEM_NAK protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}

}
