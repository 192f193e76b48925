/*
 * Routes a Protocol object to a handler chosen by the exact text its repository_id() returns.
 * ProtocolParse compares that id against a fixed set of "WD_ProtocolTown." names, casts the object
 * to the WD_ProtocolTown class with the same name and calls the virtual Parse method carrying the
 * same suffix, passing the caller's arg along unchanged. Every base handler only prints "no
 * parser" followed by the id to standard output, so a subclass gets real behaviour by overriding
 * the handlers for the messages it wants. The class has no fields, so calls share no state and may
 * come in any order or from any number of instances.
 */
using System;
using ReaL;

/// <summary>
/// T is whatever context value the caller wants delivered with each message. The base class never
/// reads, checks or stores it, so any type works, including a null or default value. A subclass
/// fixes T and overrides only the Parse methods it needs; every method it leaves alone keeps the
/// console fallback.
/// </summary>
public class ProtocolTown_Parser<T>
{
	/// <summary>
	/// Returns true whenever the id equals one of the case labels, even when the chosen handler is
	/// the base one that only logs, and false only for an id that matches nothing. The handlers
	/// return void, so no override can change this result. An exception thrown inside an override
	/// leaves this method without a return value. Example: the id
	/// "WD_ProtocolTown.GSC_QUEST_LIST_ACK" runs ParseGSC_QUEST_LIST_ACK and returns true. The same
	/// text with different letter case, or with a trailing space, falls to default and returns
	/// false.
	/// </summary>
	public bool ProtocolParse(Protocol protocol, T arg)
	{
		// Starts as true and is cleared only in the default branch. The result therefore reports
		// whether a case matched, not whether anything actually handled the message.
		bool bRes = true;
		
		// The id is read once and compared with the labels by exact, case-sensitive string
		// equality. The order of the cases has no effect on which one runs, and a repeated label
		// would not compile. Each case pairs one id string with the cast type and handler of the
		// same name. Adding a message therefore means adding both a case here and a virtual
		// handler below, spelled the same way in all three places.
		switch (protocol.repository_id())
		{
			// Each case relies on the object's runtime type being the class its id names, since
			// the id is read from the same object that is then cast. Trace: the id
			// "WD_ProtocolTown.CGS_HERO_LIST_REQ" selects the cast to CGS_HERO_LIST_REQ.
			// ParseCGS_HERO_LIST_REQ then receives the typed object and arg. With no override, it
			// prints "no parser WD_ProtocolTown.CGS_HERO_LIST_REQ", and the break leads to a true
			// return.
			case "WD_ProtocolTown.CGS_HERO_LIST_REQ":
				ParseCGS_HERO_LIST_REQ((WD_ProtocolTown.CGS_HERO_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_HERO_LIST_ACK":
				ParseGSC_HERO_LIST_ACK((WD_ProtocolTown.GSC_HERO_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_HERO_LIST_NAK":
				ParseGSC_HERO_LIST_NAK((WD_ProtocolTown.GSC_HERO_LIST_NAK)protocol, arg);
				break;
			// HERO_LIST has a fourth id, NTF, beside REQ, ACK and NAK, and it gets its own case
			// and handler. Overriding only the ACK handler therefore leaves NTF messages of the
			// same family on the console fallback.
			case "WD_ProtocolTown.GSC_HERO_LIST_NTF":
				ParseGSC_HERO_LIST_NTF((WD_ProtocolTown.GSC_HERO_LIST_NTF)protocol, arg);
				break;
			// BUILDING_LIST has the same four-id layout as HERO_LIST. Its id strings differ only
			// in their last part, so a typo in one label still compiles but silently sends that
			// message to default and a false return.
			case "WD_ProtocolTown.CGS_BUILDING_LIST_REQ":
				ParseCGS_BUILDING_LIST_REQ((WD_ProtocolTown.CGS_BUILDING_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_LIST_ACK":
				ParseGSC_BUILDING_LIST_ACK((WD_ProtocolTown.GSC_BUILDING_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_LIST_NAK":
				ParseGSC_BUILDING_LIST_NAK((WD_ProtocolTown.GSC_BUILDING_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_LIST_NTF":
				ParseGSC_BUILDING_LIST_NTF((WD_ProtocolTown.GSC_BUILDING_LIST_NTF)protocol, arg);
				break;
			// In the create-building family, the ACK and NAK ids, their cast types and their
			// handlers all start with GCS rather than GSC. A subclass must override
			// ParseGCS_CREATE_BUILDING_ACK and ParseGCS_CREATE_BUILDING_NAK by those exact names;
			// a method spelled with GSC is never reached from this switch.
			case "WD_ProtocolTown.CGS_CREATE_BUILDING_REQ":
				ParseCGS_CREATE_BUILDING_REQ((WD_ProtocolTown.CGS_CREATE_BUILDING_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GCS_CREATE_BUILDING_ACK":
				ParseGCS_CREATE_BUILDING_ACK((WD_ProtocolTown.GCS_CREATE_BUILDING_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GCS_CREATE_BUILDING_NAK":
				ParseGCS_CREATE_BUILDING_NAK((WD_ProtocolTown.GCS_CREATE_BUILDING_NAK)protocol, arg);
				break;
			// BUILDING_UPGRADE is a three-id family with no NTF. Its ACK and NAK handlers use the
			// GSC spelling, so the GCS spelling is limited to the families whose labels use it.
			case "WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ":
				ParseCGS_BUILDING_UPGRADE_REQ((WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK":
				ParseGSC_BUILDING_UPGRADE_ACK((WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_UPGRADE_NAK":
				ParseGSC_BUILDING_UPGRADE_NAK((WD_ProtocolTown.GSC_BUILDING_UPGRADE_NAK)protocol, arg);
				break;
			// In BUILDING_MOVE, each case does its own cast rather than sharing one. The REQ, ACK
			// and NAK types are distinct classes, and each handler signature accepts exactly one
			// of them.
			case "WD_ProtocolTown.CGS_BUILDING_MOVE_REQ":
				ParseCGS_BUILDING_MOVE_REQ((WD_ProtocolTown.CGS_BUILDING_MOVE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_MOVE_ACK":
				ParseGSC_BUILDING_MOVE_ACK((WD_ProtocolTown.GSC_BUILDING_MOVE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_MOVE_NAK":
				ParseGSC_BUILDING_MOVE_NAK((WD_ProtocolTown.GSC_BUILDING_MOVE_NAK)protocol, arg);
				break;
			// BUILDING_STATE_CHANGE follows the usual three-id layout. The arg given to
			// ProtocolParse reaches whichever of the three handlers runs unchanged, since no case
			// replaces or inspects it.
			case "WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ":
				ParseCGS_BUILDING_STATE_CHANGE_REQ((WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK":
				ParseGSC_BUILDING_STATE_CHANGE_ACK((WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK":
				ParseGSC_BUILDING_STATE_CHANGE_NAK((WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK)protocol, arg);
				break;
			// DESTROY_BUILDING ids are matched in full, including the "WD_ProtocolTown." prefix.
			// An id that arrived without the prefix, such as "GSC_DESTROY_BUILDING_ACK" alone,
			// matches no label, reaches default and returns false.
			case "WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ":
				ParseCGS_DESTROY_BUILDING_REQ((WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_DESTROY_BUILDING_ACK":
				ParseGSC_DESTROY_BUILDING_ACK((WD_ProtocolTown.GSC_DESTROY_BUILDING_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_DESTROY_BUILDING_NAK":
				ParseGSC_DESTROY_BUILDING_NAK((WD_ProtocolTown.GSC_DESTROY_BUILDING_NAK)protocol, arg);
				break;
			// PRODUCT_RESOURCELIST uses the GCS spelling for ACK and NAK, as the create-building
			// family does, and its handler names follow it. RESOURCELIST is one word in the id, so
			// the handler is ParseGCS_PRODUCT_RESOURCELIST_ACK, with no underscore between
			// RESOURCE and LIST.
			case "WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ":
				ParseCGS_PRODUCT_RESOURCELIST_REQ((WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK":
				ParseGCS_PRODUCT_RESOURCELIST_ACK((WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK":
				ParseGCS_PRODUCT_RESOURCELIST_NAK((WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK)protocol, arg);
				break;
			// RESOURCE_HARVEST is another family whose ACK and NAK use GCS while its REQ keeps
			// CGS. Because the prefixes differ within a single family, each handler name has to be
			// copied from its own case label rather than worked out from the REQ.
			case "WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ":
				ParseCGS_RESOURCE_HARVEST_REQ((WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK":
				ParseGCS_RESOURCE_HARVEST_ACK((WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GCS_RESOURCE_HARVEST_NAK":
				ParseGCS_RESOURCE_HARVEST_NAK((WD_ProtocolTown.GCS_RESOURCE_HARVEST_NAK)protocol, arg);
				break;
			// STOREHOUSE_ITEM_LIST also carries an NTF id, giving it four handlers. ACK and NTF
			// land in separate methods, so a subclass that wants the same treatment for both must
			// forward one to the other itself.
			case "WD_ProtocolTown.CGS_STOREHOUSE_ITEM_LIST_REQ":
				ParseCGS_STOREHOUSE_ITEM_LIST_REQ((WD_ProtocolTown.CGS_STOREHOUSE_ITEM_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_ACK":
				ParseGSC_STOREHOUSE_ITEM_LIST_ACK((WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NAK":
				ParseGSC_STOREHOUSE_ITEM_LIST_NAK((WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NTF":
				ParseGSC_STOREHOUSE_ITEM_LIST_NTF((WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NTF)protocol, arg);
				break;
			// REGISTER_ITEM, CANCEL_ITEM and COMPLETE_ITEM form three separate three-id families.
			// Nothing in this switch ties them together, so each of their nine handlers has to be
			// overridden on its own.
			case "WD_ProtocolTown.CGS_REGISTER_ITEM_REQ":
				ParseCGS_REGISTER_ITEM_REQ((WD_ProtocolTown.CGS_REGISTER_ITEM_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REGISTER_ITEM_ACK":
				ParseGSC_REGISTER_ITEM_ACK((WD_ProtocolTown.GSC_REGISTER_ITEM_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REGISTER_ITEM_NAK":
				ParseGSC_REGISTER_ITEM_NAK((WD_ProtocolTown.GSC_REGISTER_ITEM_NAK)protocol, arg);
				break;
			// A CANCEL_ITEM message reaches only ParseCGS_CANCEL_ITEM_REQ,
			// ParseGSC_CANCEL_ITEM_ACK or ParseGSC_CANCEL_ITEM_NAK. No case falls through into the
			// next, because every case ends in break.
			case "WD_ProtocolTown.CGS_CANCEL_ITEM_REQ":
				ParseCGS_CANCEL_ITEM_REQ((WD_ProtocolTown.CGS_CANCEL_ITEM_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_CANCEL_ITEM_ACK":
				ParseGSC_CANCEL_ITEM_ACK((WD_ProtocolTown.GSC_CANCEL_ITEM_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_CANCEL_ITEM_NAK":
				ParseGSC_CANCEL_ITEM_NAK((WD_ProtocolTown.GSC_CANCEL_ITEM_NAK)protocol, arg);
				break;
			// As in every case here, the call happens only after the cast, so a COMPLETE_ITEM
			// handler gets its parameter already typed and needs no type test of its own.
			case "WD_ProtocolTown.CGS_COMPLETE_ITEM_REQ":
				ParseCGS_COMPLETE_ITEM_REQ((WD_ProtocolTown.CGS_COMPLETE_ITEM_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_COMPLETE_ITEM_ACK":
				ParseGSC_COMPLETE_ITEM_ACK((WD_ProtocolTown.GSC_COMPLETE_ITEM_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_COMPLETE_ITEM_NAK":
				ParseGSC_COMPLETE_ITEM_NAK((WD_ProtocolTown.GSC_COMPLETE_ITEM_NAK)protocol, arg);
				break;
			// SOLDIER_LIST has REQ, ACK, NAK and NTF ids, which makes it another four-id family
			// alongside HERO_LIST, BUILDING_LIST and STOREHOUSE_ITEM_LIST.
			case "WD_ProtocolTown.CGS_SOLDIER_LIST_REQ":
				ParseCGS_SOLDIER_LIST_REQ((WD_ProtocolTown.CGS_SOLDIER_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_LIST_ACK":
				ParseGSC_SOLDIER_LIST_ACK((WD_ProtocolTown.GSC_SOLDIER_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_LIST_NAK":
				ParseGSC_SOLDIER_LIST_NAK((WD_ProtocolTown.GSC_SOLDIER_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_LIST_NTF":
				ParseGSC_SOLDIER_LIST_NTF((WD_ProtocolTown.GSC_SOLDIER_LIST_NTF)protocol, arg);
				break;
			// RECRUIT_LIST keeps the CGS and GSC pattern; the two families right after it do not.
			case "WD_ProtocolTown.CGS_RECRUIT_LIST_REQ":
				ParseCGS_RECRUIT_LIST_REQ((WD_ProtocolTown.CGS_RECRUIT_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_RECRUIT_LIST_ACK":
				ParseGSC_RECRUIT_LIST_ACK((WD_ProtocolTown.GSC_RECRUIT_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_RECRUIT_LIST_NAK":
				ParseGSC_RECRUIT_LIST_NAK((WD_ProtocolTown.GSC_RECRUIT_LIST_NAK)protocol, arg);
				break;
			// In RECRUIT_UNIT, all three ids, casts and handlers start with CGS, including ACK and
			// NAK. The overrides must be named ParseCGS_RECRUIT_UNIT_ACK and
			// ParseCGS_RECRUIT_UNIT_NAK; a GSC-spelled method is never called by this switch.
			case "WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ":
				ParseCGS_RECRUIT_UNIT_REQ((WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_RECRUIT_UNIT_ACK":
				ParseCGS_RECRUIT_UNIT_ACK((WD_ProtocolTown.CGS_RECRUIT_UNIT_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_RECRUIT_UNIT_NAK":
				ParseCGS_RECRUIT_UNIT_NAK((WD_ProtocolTown.CGS_RECRUIT_UNIT_NAK)protocol, arg);
				break;
			// CANCEL_UNIT uses the same all-CGS spelling as RECRUIT_UNIT for its three ids, so the
			// same naming rule holds for its overrides.
			case "WD_ProtocolTown.CGS_CANCEL_UNIT_REQ":
				ParseCGS_CANCEL_UNIT_REQ((WD_ProtocolTown.CGS_CANCEL_UNIT_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_CANCEL_UNIT_ACK":
				ParseCGS_CANCEL_UNIT_ACK((WD_ProtocolTown.CGS_CANCEL_UNIT_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_CANCEL_UNIT_NAK":
				ParseCGS_CANCEL_UNIT_NAK((WD_ProtocolTown.CGS_CANCEL_UNIT_NAK)protocol, arg);
				break;
			// RECRUIT_COMPLETE goes back to GSC for ACK and NAK. Neighbouring families differ in
			// spelling, so the case label is the only reliable guide to each handler's name.
			case "WD_ProtocolTown.CGS_RECRUIT_COMPLETE_REQ":
				ParseCGS_RECRUIT_COMPLETE_REQ((WD_ProtocolTown.CGS_RECRUIT_COMPLETE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK":
				ParseGSC_RECRUIT_COMPLETE_ACK((WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_RECRUIT_COMPLETE_NAK":
				ParseGSC_RECRUIT_COMPLETE_NAK((WD_ProtocolTown.GSC_RECRUIT_COMPLETE_NAK)protocol, arg);
				break;
			// SOLDIER_LEVELUP, SOLDIER_LEVELUP_CANCEL and SOLDIER_LEVELUP_COMPLETE share a prefix
			// but are distinct labels. Because matching is by equality,
			// "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK" reaches only
			// ParseGSC_SOLDIER_LEVELUP_CANCEL_ACK and never the shorter SOLDIER_LEVELUP handler.
			case "WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ":
				ParseCGS_SOLDIER_LEVELUP_REQ((WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_ACK":
				ParseGSC_SOLDIER_LEVELUP_ACK((WD_ProtocolTown.GSC_SOLDIER_LEVELUP_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_NAK":
				ParseGSC_SOLDIER_LEVELUP_NAK((WD_ProtocolTown.GSC_SOLDIER_LEVELUP_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_SOLDIER_LEVELUP_CANCEL_REQ":
				ParseCGS_SOLDIER_LEVELUP_CANCEL_REQ((WD_ProtocolTown.CGS_SOLDIER_LEVELUP_CANCEL_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK":
				ParseGSC_SOLDIER_LEVELUP_CANCEL_ACK((WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_NAK":
				ParseGSC_SOLDIER_LEVELUP_CANCEL_NAK((WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ":
				ParseCGS_SOLDIER_LEVELUP_COMPLETE_REQ((WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_ACK":
				ParseGSC_SOLDIER_LEVELUP_COMPLETE_ACK((WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_NAK":
				ParseGSC_SOLDIER_LEVELUP_COMPLETE_NAK((WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_NAK)protocol, arg);
				break;
			// TRADE_RESOURCE is a three-id family. The case produces nothing after the call, so
			// any response to a REQ has to come from inside an override.
			case "WD_ProtocolTown.CGS_TRADE_RESOURCE_REQ":
				ParseCGS_TRADE_RESOURCE_REQ((WD_ProtocolTown.CGS_TRADE_RESOURCE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_TRADE_RESOURCE_ACK":
				ParseGSC_TRADE_RESOURCE_ACK((WD_ProtocolTown.GSC_TRADE_RESOURCE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_TRADE_RESOURCE_NAK":
				ParseGSC_TRADE_RESOURCE_NAK((WD_ProtocolTown.GSC_TRADE_RESOURCE_NAK)protocol, arg);
				break;
			// QUEST_LIST has four ids including NTF, and its handlers start with ParseCGS or
			// ParseGSC in step with their labels.
			case "WD_ProtocolTown.CGS_QUEST_LIST_REQ":
				ParseCGS_QUEST_LIST_REQ((WD_ProtocolTown.CGS_QUEST_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_QUEST_LIST_ACK":
				ParseGSC_QUEST_LIST_ACK((WD_ProtocolTown.GSC_QUEST_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_QUEST_LIST_NAK":
				ParseGSC_QUEST_LIST_NAK((WD_ProtocolTown.GSC_QUEST_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_QUEST_LIST_NTF":
				ParseGSC_QUEST_LIST_NTF((WD_ProtocolTown.GSC_QUEST_LIST_NTF)protocol, arg);
				break;
			// REGISTER_QUEST and REWARD_QUEST are separate three-id families; a message from one
			// never runs the other's handlers.
			case "WD_ProtocolTown.CGS_REGISTER_QUEST_REQ":
				ParseCGS_REGISTER_QUEST_REQ((WD_ProtocolTown.CGS_REGISTER_QUEST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REGISTER_QUEST_ACK":
				ParseGSC_REGISTER_QUEST_ACK((WD_ProtocolTown.GSC_REGISTER_QUEST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REGISTER_QUEST_NAK":
				ParseGSC_REGISTER_QUEST_NAK((WD_ProtocolTown.GSC_REGISTER_QUEST_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_REWARD_QUEST_REQ":
				ParseCGS_REWARD_QUEST_REQ((WD_ProtocolTown.CGS_REWARD_QUEST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REWARD_QUEST_ACK":
				ParseGSC_REWARD_QUEST_ACK((WD_ProtocolTown.GSC_REWARD_QUEST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REWARD_QUEST_NAK":
				ParseGSC_REWARD_QUEST_NAK((WD_ProtocolTown.GSC_REWARD_QUEST_NAK)protocol, arg);
				break;
			// GUARDIAN_LIST has no NTF id, so unlike HERO_LIST it has only three cases. An NTF id
			// for guardians would fall to default and return false.
			case "WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ":
				ParseCGS_GUARDIAN_LIST_REQ((WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK":
				ParseGSC_GUARDIAN_LIST_ACK((WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK":
				ParseGSC_GUARDIAN_LIST_NAK((WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK)protocol, arg);
				break;
			// REGISTER_GUARDIAN and CANCEL_GUARDIAN each have three ids. Overriding only the
			// REGISTER handlers leaves CANCEL messages printing the "no parser" line, while
			// ProtocolParse still returns true for them.
			case "WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ":
				ParseCGS_REGISTER_GUARDIAN_REQ((WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK":
				ParseGSC_REGISTER_GUARDIAN_ACK((WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK":
				ParseGSC_REGISTER_GUARDIAN_NAK((WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ":
				ParseCGS_CANCEL_GUARDIAN_REQ((WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK":
				ParseGSC_CANCEL_GUARDIAN_ACK((WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK":
				ParseGSC_CANCEL_GUARDIAN_NAK((WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK)protocol, arg);
				break;
			// REGISTER_BUFF, CANCEL_BUFF and COMPLETE_BUFF parallel the ITEM families with three
			// ids each. They are unrelated to PROTECT_BUFF_TIME further down, which has its own
			// cases and handlers.
			case "WD_ProtocolTown.CGS_REGISTER_BUFF_REQ":
				ParseCGS_REGISTER_BUFF_REQ((WD_ProtocolTown.CGS_REGISTER_BUFF_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REGISTER_BUFF_ACK":
				ParseGSC_REGISTER_BUFF_ACK((WD_ProtocolTown.GSC_REGISTER_BUFF_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REGISTER_BUFF_NAK":
				ParseGSC_REGISTER_BUFF_NAK((WD_ProtocolTown.GSC_REGISTER_BUFF_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_CANCEL_BUFF_REQ":
				ParseCGS_CANCEL_BUFF_REQ((WD_ProtocolTown.CGS_CANCEL_BUFF_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_CANCEL_BUFF_ACK":
				ParseGSC_CANCEL_BUFF_ACK((WD_ProtocolTown.GSC_CANCEL_BUFF_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_CANCEL_BUFF_NAK":
				ParseGSC_CANCEL_BUFF_NAK((WD_ProtocolTown.GSC_CANCEL_BUFF_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_COMPLETE_BUFF_REQ":
				ParseCGS_COMPLETE_BUFF_REQ((WD_ProtocolTown.CGS_COMPLETE_BUFF_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_COMPLETE_BUFF_ACK":
				ParseGSC_COMPLETE_BUFF_ACK((WD_ProtocolTown.GSC_COMPLETE_BUFF_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_COMPLETE_BUFF_NAK":
				ParseGSC_COMPLETE_BUFF_NAK((WD_ProtocolTown.GSC_COMPLETE_BUFF_NAK)protocol, arg);
				break;
			// BATTLE_HISTORY uses CSR for its REQ and SCA for ACK, NAK and NTF, and the handlers
			// carry the same prefixes, for example ParseSCA_BATTLE_HISTORY_NTF. It is a four-id
			// family.
			case "WD_ProtocolTown.CSR_BATTLE_HISTORY_REQ":
				ParseCSR_BATTLE_HISTORY_REQ((WD_ProtocolTown.CSR_BATTLE_HISTORY_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK":
				ParseSCA_BATTLE_HISTORY_ACK((WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.SCA_BATTLE_HISTORY_NAK":
				ParseSCA_BATTLE_HISTORY_NAK((WD_ProtocolTown.SCA_BATTLE_HISTORY_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.SCA_BATTLE_HISTORY_NTF":
				ParseSCA_BATTLE_HISTORY_NTF((WD_ProtocolTown.SCA_BATTLE_HISTORY_NTF)protocol, arg);
				break;
			// BATTLE_REVENGE and USER_FIELD_VIEW below keep the CSR and SCA spelling with three
			// ids each, so their overrides start with ParseCSR or ParseSCA.
			case "WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ":
				ParseCSR_BATTLE_REVENGE_REQ((WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.SCA_BATTLE_REVENGE_ACK":
				ParseSCA_BATTLE_REVENGE_ACK((WD_ProtocolTown.SCA_BATTLE_REVENGE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.SCA_BATTLE_REVENGE_NAK":
				ParseSCA_BATTLE_REVENGE_NAK((WD_ProtocolTown.SCA_BATTLE_REVENGE_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CSR_USER_FIELD_VIEW_REQ":
				ParseCSR_USER_FIELD_VIEW_REQ((WD_ProtocolTown.CSR_USER_FIELD_VIEW_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.SCA_USER_FIELD_VIEW_ACK":
				ParseSCA_USER_FIELD_VIEW_ACK((WD_ProtocolTown.SCA_USER_FIELD_VIEW_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.SCA_USER_FIELD_VIEW_NAK":
				ParseSCA_USER_FIELD_VIEW_NAK((WD_ProtocolTown.SCA_USER_FIELD_VIEW_NAK)protocol, arg);
				break;
			// USER_LEVEL_UPGRADE returns to the CGS and GSC spelling, with three ids.
			case "WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ":
				ParseCGS_USER_LEVEL_UPGRADE_REQ((WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_ACK":
				ParseGSC_USER_LEVEL_UPGRADE_ACK((WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_NAK":
				ParseGSC_USER_LEVEL_UPGRADE_NAK((WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_NAK)protocol, arg);
				break;
			// SOLDIER_UPGRADE_SKILL and SOLDIER_LEVELUP are different id texts, so the two never
			// share a handler even though both concern SOLDIER ids.
			case "WD_ProtocolTown.CGS_SOLDIER_UPGRADE_SKILL_REQ":
				ParseCGS_SOLDIER_UPGRADE_SKILL_REQ((WD_ProtocolTown.CGS_SOLDIER_UPGRADE_SKILL_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_ACK":
				ParseGSC_SOLDIER_UPGRADE_SKILL_ACK((WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_NAK":
				ParseGSC_SOLDIER_UPGRADE_SKILL_NAK((WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_NAK)protocol, arg);
				break;
			// The gem ids come in hero and building forms: HERO_UNLOCK_GEM and
			// BUILDING_UNLOCK_GEM, then HERO_EQUIP_GEM and BUILDING_EQUIP_GEM, with three ids
			// each. HERO_UNEQUIP_GEM appears further down and has no building counterpart in this
			// switch.
			case "WD_ProtocolTown.CGS_HERO_UNLOCK_GEM_REQ":
				ParseCGS_HERO_UNLOCK_GEM_REQ((WD_ProtocolTown.CGS_HERO_UNLOCK_GEM_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_ACK":
				ParseGSC_HERO_UNLOCK_GEM_ACK((WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_NAK":
				ParseGSC_HERO_UNLOCK_GEM_NAK((WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_BUILDING_UNLOCK_GEM_REQ":
				ParseCGS_BUILDING_UNLOCK_GEM_REQ((WD_ProtocolTown.CGS_BUILDING_UNLOCK_GEM_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_ACK":
				ParseGSC_BUILDING_UNLOCK_GEM_ACK((WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_NAK":
				ParseGSC_BUILDING_UNLOCK_GEM_NAK((WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_HERO_EQUIP_GEM_REQ":
				ParseCGS_HERO_EQUIP_GEM_REQ((WD_ProtocolTown.CGS_HERO_EQUIP_GEM_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK":
				ParseGSC_HERO_EQUIP_GEM_ACK((WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_HERO_EQUIP_GEM_NAK":
				ParseGSC_HERO_EQUIP_GEM_NAK((WD_ProtocolTown.GSC_HERO_EQUIP_GEM_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ":
				ParseCGS_BUILDING_EQUIP_GEM_REQ((WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_ACK":
				ParseGSC_BUILDING_EQUIP_GEM_ACK((WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_NAK":
				ParseGSC_BUILDING_EQUIP_GEM_NAK((WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_NAK)protocol, arg);
				break;
			// GEM_COMBINATION is a three-id family with no hero or building form.
			case "WD_ProtocolTown.CGS_GEM_COMBINATION_REQ":
				ParseCGS_GEM_COMBINATION_REQ((WD_ProtocolTown.CGS_GEM_COMBINATION_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_GEM_COMBINATION_ACK":
				ParseGSC_GEM_COMBINATION_ACK((WD_ProtocolTown.GSC_GEM_COMBINATION_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_GEM_COMBINATION_NAK":
				ParseGSC_GEM_COMBINATION_NAK((WD_ProtocolTown.GSC_GEM_COMBINATION_NAK)protocol, arg);
				break;
			// LEVELUP_STORE, MOVE_BUILDINGLIST and REPAIR_GIMMICK each take three cases in the CGS
			// and GSC spelling. MOVE_BUILDINGLIST is a different label from BUILDING_MOVE, so the
			// two families never share handlers.
			case "WD_ProtocolTown.CGS_LEVELUP_STORE_REQ":
				ParseCGS_LEVELUP_STORE_REQ((WD_ProtocolTown.CGS_LEVELUP_STORE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_LEVELUP_STORE_ACK":
				ParseGSC_LEVELUP_STORE_ACK((WD_ProtocolTown.GSC_LEVELUP_STORE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_LEVELUP_STORE_NAK":
				ParseGSC_LEVELUP_STORE_NAK((WD_ProtocolTown.GSC_LEVELUP_STORE_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ":
				ParseCGS_MOVE_BUILDINGLIST_REQ((WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_ACK":
				ParseGSC_MOVE_BUILDINGLIST_ACK((WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_NAK":
				ParseGSC_MOVE_BUILDINGLIST_NAK((WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ":
				ParseCGS_REPAIR_GIMMICK_REQ((WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK":
				ParseGSC_REPAIR_GIMMICK_ACK((WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK":
				ParseGSC_REPAIR_GIMMICK_NAK((WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK)protocol, arg);
				break;
			// CANCEL_BUILDING is distinct from CREATE_BUILDING and uses GSC, not GCS, for ACK and
			// NAK. Its handlers are therefore ParseGSC_CANCEL_BUILDING_ACK and
			// ParseGSC_CANCEL_BUILDING_NAK.
			case "WD_ProtocolTown.CGS_CANCEL_BUILDING_REQ":
				ParseCGS_CANCEL_BUILDING_REQ((WD_ProtocolTown.CGS_CANCEL_BUILDING_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_CANCEL_BUILDING_ACK":
				ParseGSC_CANCEL_BUILDING_ACK((WD_ProtocolTown.GSC_CANCEL_BUILDING_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_CANCEL_BUILDING_NAK":
				ParseGSC_CANCEL_BUILDING_NAK((WD_ProtocolTown.GSC_CANCEL_BUILDING_NAK)protocol, arg);
				break;
			// GSC_RANKING_INFO_NTF stands alone, with no REQ, ACK or NAK case beside it, so its
			// one handler is the only place where such a message can be processed.
			case "WD_ProtocolTown.GSC_RANKING_INFO_NTF":
				ParseGSC_RANKING_INFO_NTF((WD_ProtocolTown.GSC_RANKING_INFO_NTF)protocol, arg);
				break;
			// MISSION_LIST has no NTF id, unlike QUEST_LIST, so it has three cases. REWARD_MISSION
			// next to it is its own three-id family.
			case "WD_ProtocolTown.CGS_MISSION_LIST_REQ":
				ParseCGS_MISSION_LIST_REQ((WD_ProtocolTown.CGS_MISSION_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MISSION_LIST_ACK":
				ParseGSC_MISSION_LIST_ACK((WD_ProtocolTown.GSC_MISSION_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MISSION_LIST_NAK":
				ParseGSC_MISSION_LIST_NAK((WD_ProtocolTown.GSC_MISSION_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_REWARD_MISSION_REQ":
				ParseCGS_REWARD_MISSION_REQ((WD_ProtocolTown.CGS_REWARD_MISSION_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REWARD_MISSION_ACK":
				ParseGSC_REWARD_MISSION_ACK((WD_ProtocolTown.GSC_REWARD_MISSION_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REWARD_MISSION_NAK":
				ParseGSC_REWARD_MISSION_NAK((WD_ProtocolTown.GSC_REWARD_MISSION_NAK)protocol, arg);
				break;
			// TUTORIAL_COMPLETE and EVENT_TUTORIAL further down are different labels, so an
			// override for one does not cover the other.
			case "WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ":
				ParseCGS_TUTORIAL_COMPLETE_REQ((WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_ACK":
				ParseGSC_TUTORIAL_COMPLETE_ACK((WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_NAK":
				ParseGSC_TUTORIAL_COMPLETE_NAK((WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_NAK)protocol, arg);
				break;
			// HERO_ACHIEVEMENT_LIST has three ids and no NTF. It is matched separately from
			// HERO_LIST even though both ids begin with HERO.
			case "WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ":
				ParseCGS_HERO_ACHIEVEMENT_LIST_REQ((WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK":
				ParseGSC_HERO_ACHIEVEMENT_LIST_ACK((WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK":
				ParseGSC_HERO_ACHIEVEMENT_LIST_NAK((WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK)protocol, arg);
				break;
			// This id is matched and dispatched under exactly this spelling. The label, the cast
			// type and ParseGSC_TIME_EVNET_LIST_NTF therefore have to stay identical, and an id
			// spelled any other way reaches default.
			case "WD_ProtocolTown.GSC_TIME_EVNET_LIST_NTF":
				ParseGSC_TIME_EVNET_LIST_NTF((WD_ProtocolTown.GSC_TIME_EVNET_LIST_NTF)protocol, arg);
				break;
			// HERO_UNEQUIP_GEM sits apart from HERO_EQUIP_GEM in the switch. Its position carries
			// no meaning, since matching is by equality.
			case "WD_ProtocolTown.CGS_HERO_UNEQUIP_GEM_REQ":
				ParseCGS_HERO_UNEQUIP_GEM_REQ((WD_ProtocolTown.CGS_HERO_UNEQUIP_GEM_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_ACK":
				ParseGSC_HERO_UNEQUIP_GEM_ACK((WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_NAK":
				ParseGSC_HERO_UNEQUIP_GEM_NAK((WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_NAK)protocol, arg);
				break;
			// COMPLETED_STAGE_LIST and CREATE_KEY are ordinary three-id families in the CGS and
			// GSC spelling.
			case "WD_ProtocolTown.CGS_COMPLETED_STAGE_LIST_REQ":
				ParseCGS_COMPLETED_STAGE_LIST_REQ((WD_ProtocolTown.CGS_COMPLETED_STAGE_LIST_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_ACK":
				ParseGSC_COMPLETED_STAGE_LIST_ACK((WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_NAK":
				ParseGSC_COMPLETED_STAGE_LIST_NAK((WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_CREATE_KEY_REQ":
				ParseCGS_CREATE_KEY_REQ((WD_ProtocolTown.CGS_CREATE_KEY_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_CREATE_KEY_ACK":
				ParseGSC_CREATE_KEY_ACK((WD_ProtocolTown.GSC_CREATE_KEY_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_CREATE_KEY_NAK":
				ParseGSC_CREATE_KEY_NAK((WD_ProtocolTown.GSC_CREATE_KEY_NAK)protocol, arg);
				break;
			// GSC_DESTROY_GIMMICK_NTF, like the ranking and TIME_EVNET NTF ids, has no partner
			// case. REPAIR_GIMMICK above is a separate family with its own handlers.
			case "WD_ProtocolTown.GSC_DESTROY_GIMMICK_NTF":
				ParseGSC_DESTROY_GIMMICK_NTF((WD_ProtocolTown.GSC_DESTROY_GIMMICK_NTF)protocol, arg);
				break;
			// The minigame families FISHING, MINE, START_THIEF and END_THIEF each take three ids.
			// START_THIEF and END_THIEF are unrelated as far as this switch is concerned, so a
			// handler pair for one never sees messages of the other.
			case "WD_ProtocolTown.CGS_MINIGAME_FISHING_REQ":
				ParseCGS_MINIGAME_FISHING_REQ((WD_ProtocolTown.CGS_MINIGAME_FISHING_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MINIGAME_FISHING_ACK":
				ParseGSC_MINIGAME_FISHING_ACK((WD_ProtocolTown.GSC_MINIGAME_FISHING_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MINIGAME_FISHING_NAK":
				ParseGSC_MINIGAME_FISHING_NAK((WD_ProtocolTown.GSC_MINIGAME_FISHING_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_MINIGAME_MINE_REQ":
				ParseCGS_MINIGAME_MINE_REQ((WD_ProtocolTown.CGS_MINIGAME_MINE_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MINIGAME_MINE_ACK":
				ParseGSC_MINIGAME_MINE_ACK((WD_ProtocolTown.GSC_MINIGAME_MINE_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MINIGAME_MINE_NAK":
				ParseGSC_MINIGAME_MINE_NAK((WD_ProtocolTown.GSC_MINIGAME_MINE_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ":
				ParseCGS_MINIGAME_START_THIEF_REQ((WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MINIGAME_START_THIEF_ACK":
				ParseGSC_MINIGAME_START_THIEF_ACK((WD_ProtocolTown.GSC_MINIGAME_START_THIEF_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MINIGAME_START_THIEF_NAK":
				ParseGSC_MINIGAME_START_THIEF_NAK((WD_ProtocolTown.GSC_MINIGAME_START_THIEF_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ":
				ParseCGS_MINIGAME_END_THIEF_REQ((WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MINIGAME_END_THIEF_ACK":
				ParseGSC_MINIGAME_END_THIEF_ACK((WD_ProtocolTown.GSC_MINIGAME_END_THIEF_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_MINIGAME_END_THIEF_NAK":
				ParseGSC_MINIGAME_END_THIEF_NAK((WD_ProtocolTown.GSC_MINIGAME_END_THIEF_NAK)protocol, arg);
				break;
			// PROTECT_BUFF_TIME is a three-id family, separate from the REGISTER, CANCEL and
			// COMPLETE BUFF families.
			case "WD_ProtocolTown.CGS_PROTECT_BUFF_TIME_REQ":
				ParseCGS_PROTECT_BUFF_TIME_REQ((WD_ProtocolTown.CGS_PROTECT_BUFF_TIME_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK":
				ParseGSC_PROTECT_BUFF_TIME_ACK((WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_NAK":
				ParseGSC_PROTECT_BUFF_TIME_NAK((WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_NAK)protocol, arg);
				break;
			// The cast reads no data from the message, so the size of what a REPLAY_DATA message
			// carries does not matter until a handler touches it.
			case "WD_ProtocolTown.CGS_REPLAY_DATA_REQ":
				ParseCGS_REPLAY_DATA_REQ((WD_ProtocolTown.CGS_REPLAY_DATA_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REPLAY_DATA_ACK":
				ParseGSC_REPLAY_DATA_ACK((WD_ProtocolTown.GSC_REPLAY_DATA_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_REPLAY_DATA_NAK":
				ParseGSC_REPLAY_DATA_NAK((WD_ProtocolTown.GSC_REPLAY_DATA_NAK)protocol, arg);
				break;
			case "WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ":
				ParseCGS_EVENT_TUTORIAL_REQ((WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK":
				ParseGSC_EVENT_TUTORIAL_ACK((WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK":
				ParseGSC_EVENT_TUTORIAL_NAK((WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK)protocol, arg);
				break;
			// STAGE_CLEAR_REWARD is the last matched family. A new case added after it, before
			// default, behaves like any other, since position in the switch does not matter.
			case "WD_ProtocolTown.CGS_STAGE_CLEAR_REWARD_REQ":
				ParseCGS_STAGE_CLEAR_REWARD_REQ((WD_ProtocolTown.CGS_STAGE_CLEAR_REWARD_REQ)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_ACK":
				ParseGSC_STAGE_CLEAR_REWARD_ACK((WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_ACK)protocol, arg);
				break;
			case "WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_NAK":
				ParseGSC_STAGE_CLEAR_REWARD_NAK((WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_NAK)protocol, arg);
				break;

			// Any id not listed above ends up here, including a null id if repository_id() ever
			// returns one, because switching on a null string matches no constant label and takes
			// default.
			default:
				// Every base handler prints the same "no parser" text, so console output alone
				// cannot tell an unknown id from a known one that has no override; only the false
				// result can. A null id prints just "no parser ".
				System.Console.WriteLine("no parser " + protocol.repository_id());
				// Lets callers notice ids this switch does not know, for example to log or drop
				// them separately.
				bRes = false;
				break;
		}
		// Only the default branch sets false, so this is true for every listed id, whether or not
		// its handler was overridden.
		return bRes;
	}
	
	/// <summary>
	/// Every Parse method below is virtual and, by default, writes "no parser" followed by the id
	/// to standard output and nothing more; it ignores arg. A subclass overrides the ones it needs.
	/// An override that also calls the base method prints that line too, which makes a handled
	/// message look unhandled in the log.
	/// </summary>
	public virtual void ParseCGS_HERO_LIST_REQ(WD_ProtocolTown.CGS_HERO_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// ACK and NAK handlers of one family are independent virtual methods. Overriding the ACK
	/// handler alone leaves the matching NAK on this logging default.
	/// </summary>
	public virtual void ParseGSC_HERO_LIST_ACK(WD_ProtocolTown.GSC_HERO_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_HERO_LIST_NAK(WD_ProtocolTown.GSC_HERO_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Reached only for the NTF id, never for ACK, so a subclass that tracks hero lists from both
	/// messages needs both overrides.
	/// </summary>
	public virtual void ParseGSC_HERO_LIST_NTF(WD_ProtocolTown.GSC_HERO_LIST_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The protocol parameter arrives already cast by ProtocolParse, so an override can use the
	/// members of CGS_BUILDING_LIST_REQ directly.
	/// </summary>
	public virtual void ParseCGS_BUILDING_LIST_REQ(WD_ProtocolTown.CGS_BUILDING_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_LIST_ACK(WD_ProtocolTown.GSC_BUILDING_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_LIST_NAK(WD_ProtocolTown.GSC_BUILDING_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_LIST_NTF(WD_ProtocolTown.GSC_BUILDING_LIST_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_CREATE_BUILDING_REQ(WD_ProtocolTown.CGS_CREATE_BUILDING_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Named with GCS to match its case label; an override must use this exact name for
	/// ProtocolParse to reach it.
	/// </summary>
	public virtual void ParseGCS_CREATE_BUILDING_ACK(WD_ProtocolTown.GCS_CREATE_BUILDING_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGCS_CREATE_BUILDING_NAK(WD_ProtocolTown.GCS_CREATE_BUILDING_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_BUILDING_UPGRADE_REQ(WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_UPGRADE_ACK(WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_UPGRADE_NAK(WD_ProtocolTown.GSC_BUILDING_UPGRADE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// BUILDING_MOVE handlers take their own message types, so one override cannot serve REQ, ACK
	/// and NAK unless it forwards to a shared helper itself.
	/// </summary>
	public virtual void ParseCGS_BUILDING_MOVE_REQ(WD_ProtocolTown.CGS_BUILDING_MOVE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_MOVE_ACK(WD_ProtocolTown.GSC_BUILDING_MOVE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_MOVE_NAK(WD_ProtocolTown.GSC_BUILDING_MOVE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_BUILDING_STATE_CHANGE_REQ(WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_STATE_CHANGE_ACK(WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_STATE_CHANGE_NAK(WD_ProtocolTown.GSC_BUILDING_STATE_CHANGE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_DESTROY_BUILDING_REQ(WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_DESTROY_BUILDING_ACK(WD_ProtocolTown.GSC_DESTROY_BUILDING_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_DESTROY_BUILDING_NAK(WD_ProtocolTown.GSC_DESTROY_BUILDING_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_PRODUCT_RESOURCELIST_REQ(WD_ProtocolTown.CGS_PRODUCT_RESOURCELIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Uses the GCS spelling, matching the PRODUCT_RESOURCELIST ACK case label.
	/// </summary>
	public virtual void ParseGCS_PRODUCT_RESOURCELIST_ACK(WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGCS_PRODUCT_RESOURCELIST_NAK(WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_RESOURCE_HARVEST_REQ(WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Uses the GCS spelling, matching the RESOURCE_HARVEST ACK case, while the REQ handler just
	/// above uses CGS.
	/// </summary>
	public virtual void ParseGCS_RESOURCE_HARVEST_ACK(WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGCS_RESOURCE_HARVEST_NAK(WD_ProtocolTown.GCS_RESOURCE_HARVEST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_STOREHOUSE_ITEM_LIST_REQ(WD_ProtocolTown.CGS_STOREHOUSE_ITEM_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_STOREHOUSE_ITEM_LIST_ACK(WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_STOREHOUSE_ITEM_LIST_NAK(WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The fourth STOREHOUSE_ITEM_LIST handler, which runs only for the NTF id.
	/// </summary>
	public virtual void ParseGSC_STOREHOUSE_ITEM_LIST_NTF(WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_REGISTER_ITEM_REQ(WD_ProtocolTown.CGS_REGISTER_ITEM_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REGISTER_ITEM_ACK(WD_ProtocolTown.GSC_REGISTER_ITEM_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REGISTER_ITEM_NAK(WD_ProtocolTown.GSC_REGISTER_ITEM_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Runs only for the CANCEL_ITEM REQ id; REGISTER_ITEM and COMPLETE_ITEM messages go to their
	/// own handlers.
	/// </summary>
	public virtual void ParseCGS_CANCEL_ITEM_REQ(WD_ProtocolTown.CGS_CANCEL_ITEM_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CANCEL_ITEM_ACK(WD_ProtocolTown.GSC_CANCEL_ITEM_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CANCEL_ITEM_NAK(WD_ProtocolTown.GSC_CANCEL_ITEM_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_COMPLETE_ITEM_REQ(WD_ProtocolTown.CGS_COMPLETE_ITEM_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_COMPLETE_ITEM_ACK(WD_ProtocolTown.GSC_COMPLETE_ITEM_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_COMPLETE_ITEM_NAK(WD_ProtocolTown.GSC_COMPLETE_ITEM_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The first of four SOLDIER_LIST handlers, one per id, including the NTF one below.
	/// </summary>
	public virtual void ParseCGS_SOLDIER_LIST_REQ(WD_ProtocolTown.CGS_SOLDIER_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_LIST_ACK(WD_ProtocolTown.GSC_SOLDIER_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_LIST_NAK(WD_ProtocolTown.GSC_SOLDIER_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_LIST_NTF(WD_ProtocolTown.GSC_SOLDIER_LIST_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_RECRUIT_LIST_REQ(WD_ProtocolTown.CGS_RECRUIT_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_RECRUIT_LIST_ACK(WD_ProtocolTown.GSC_RECRUIT_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_RECRUIT_LIST_NAK(WD_ProtocolTown.GSC_RECRUIT_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_RECRUIT_UNIT_REQ(WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Although it ends in ACK, this handler's name starts with CGS because its case label does;
	/// the NAK handler after it follows the same rule.
	/// </summary>
	public virtual void ParseCGS_RECRUIT_UNIT_ACK(WD_ProtocolTown.CGS_RECRUIT_UNIT_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_RECRUIT_UNIT_NAK(WD_ProtocolTown.CGS_RECRUIT_UNIT_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_CANCEL_UNIT_REQ(WD_ProtocolTown.CGS_CANCEL_UNIT_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// CANCEL_UNIT ACK and NAK handlers start with CGS, in step with their labels.
	/// </summary>
	public virtual void ParseCGS_CANCEL_UNIT_ACK(WD_ProtocolTown.CGS_CANCEL_UNIT_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_CANCEL_UNIT_NAK(WD_ProtocolTown.CGS_CANCEL_UNIT_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_RECRUIT_COMPLETE_REQ(WD_ProtocolTown.CGS_RECRUIT_COMPLETE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_RECRUIT_COMPLETE_ACK(WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_RECRUIT_COMPLETE_NAK(WD_ProtocolTown.GSC_RECRUIT_COMPLETE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The handler for the bare SOLDIER_LEVELUP REQ id; the CANCEL and COMPLETE variants have their
	/// own handlers further down.
	/// </summary>
	public virtual void ParseCGS_SOLDIER_LEVELUP_REQ(WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_LEVELUP_ACK(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_LEVELUP_NAK(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_SOLDIER_LEVELUP_CANCEL_REQ(WD_ProtocolTown.CGS_SOLDIER_LEVELUP_CANCEL_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_LEVELUP_CANCEL_ACK(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_LEVELUP_CANCEL_NAK(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_SOLDIER_LEVELUP_COMPLETE_REQ(WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_LEVELUP_COMPLETE_ACK(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_LEVELUP_COMPLETE_NAK(WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_TRADE_RESOURCE_REQ(WD_ProtocolTown.CGS_TRADE_RESOURCE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_TRADE_RESOURCE_ACK(WD_ProtocolTown.GSC_TRADE_RESOURCE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_TRADE_RESOURCE_NAK(WD_ProtocolTown.GSC_TRADE_RESOURCE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The QUEST_LIST handlers come as four methods, matching the four QUEST_LIST cases.
	/// </summary>
	public virtual void ParseCGS_QUEST_LIST_REQ(WD_ProtocolTown.CGS_QUEST_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_QUEST_LIST_ACK(WD_ProtocolTown.GSC_QUEST_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_QUEST_LIST_NAK(WD_ProtocolTown.GSC_QUEST_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_QUEST_LIST_NTF(WD_ProtocolTown.GSC_QUEST_LIST_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_REGISTER_QUEST_REQ(WD_ProtocolTown.CGS_REGISTER_QUEST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REGISTER_QUEST_ACK(WD_ProtocolTown.GSC_REGISTER_QUEST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REGISTER_QUEST_NAK(WD_ProtocolTown.GSC_REGISTER_QUEST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_REWARD_QUEST_REQ(WD_ProtocolTown.CGS_REWARD_QUEST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REWARD_QUEST_ACK(WD_ProtocolTown.GSC_REWARD_QUEST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REWARD_QUEST_NAK(WD_ProtocolTown.GSC_REWARD_QUEST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_GUARDIAN_LIST_REQ(WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_GUARDIAN_LIST_ACK(WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_GUARDIAN_LIST_NAK(WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_REGISTER_GUARDIAN_REQ(WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REGISTER_GUARDIAN_ACK(WD_ProtocolTown.GSC_REGISTER_GUARDIAN_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REGISTER_GUARDIAN_NAK(WD_ProtocolTown.GSC_REGISTER_GUARDIAN_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_CANCEL_GUARDIAN_REQ(WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CANCEL_GUARDIAN_ACK(WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CANCEL_GUARDIAN_NAK(WD_ProtocolTown.GSC_CANCEL_GUARDIAN_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// An override here sees only REGISTER_BUFF REQ messages; the protect-buff-time ids never
	/// arrive here.
	/// </summary>
	public virtual void ParseCGS_REGISTER_BUFF_REQ(WD_ProtocolTown.CGS_REGISTER_BUFF_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REGISTER_BUFF_ACK(WD_ProtocolTown.GSC_REGISTER_BUFF_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REGISTER_BUFF_NAK(WD_ProtocolTown.GSC_REGISTER_BUFF_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_CANCEL_BUFF_REQ(WD_ProtocolTown.CGS_CANCEL_BUFF_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CANCEL_BUFF_ACK(WD_ProtocolTown.GSC_CANCEL_BUFF_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CANCEL_BUFF_NAK(WD_ProtocolTown.GSC_CANCEL_BUFF_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_COMPLETE_BUFF_REQ(WD_ProtocolTown.CGS_COMPLETE_BUFF_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_COMPLETE_BUFF_ACK(WD_ProtocolTown.GSC_COMPLETE_BUFF_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_COMPLETE_BUFF_NAK(WD_ProtocolTown.GSC_COMPLETE_BUFF_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Named with CSR to match its label; the ACK, NAK and NTF handlers that follow use SCA.
	/// </summary>
	public virtual void ParseCSR_BATTLE_HISTORY_REQ(WD_ProtocolTown.CSR_BATTLE_HISTORY_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseSCA_BATTLE_HISTORY_ACK(WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseSCA_BATTLE_HISTORY_NAK(WD_ProtocolTown.SCA_BATTLE_HISTORY_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseSCA_BATTLE_HISTORY_NTF(WD_ProtocolTown.SCA_BATTLE_HISTORY_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSR_BATTLE_REVENGE_REQ(WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseSCA_BATTLE_REVENGE_ACK(WD_ProtocolTown.SCA_BATTLE_REVENGE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseSCA_BATTLE_REVENGE_NAK(WD_ProtocolTown.SCA_BATTLE_REVENGE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCSR_USER_FIELD_VIEW_REQ(WD_ProtocolTown.CSR_USER_FIELD_VIEW_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseSCA_USER_FIELD_VIEW_ACK(WD_ProtocolTown.SCA_USER_FIELD_VIEW_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseSCA_USER_FIELD_VIEW_NAK(WD_ProtocolTown.SCA_USER_FIELD_VIEW_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The base version does not use arg, so a default or null arg causes no problem here until a
	/// subclass override reads it.
	/// </summary>
	public virtual void ParseCGS_USER_LEVEL_UPGRADE_REQ(WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_USER_LEVEL_UPGRADE_ACK(WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_USER_LEVEL_UPGRADE_NAK(WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_SOLDIER_UPGRADE_SKILL_REQ(WD_ProtocolTown.CGS_SOLDIER_UPGRADE_SKILL_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_UPGRADE_SKILL_ACK(WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_SOLDIER_UPGRADE_SKILL_NAK(WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_HERO_UNLOCK_GEM_REQ(WD_ProtocolTown.CGS_HERO_UNLOCK_GEM_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_HERO_UNLOCK_GEM_ACK(WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_HERO_UNLOCK_GEM_NAK(WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The building unlock-gem handlers are separate from the hero ones above, so each form needs
	/// its own overrides.
	/// </summary>
	public virtual void ParseCGS_BUILDING_UNLOCK_GEM_REQ(WD_ProtocolTown.CGS_BUILDING_UNLOCK_GEM_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_UNLOCK_GEM_ACK(WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_UNLOCK_GEM_NAK(WD_ProtocolTown.GSC_BUILDING_UNLOCK_GEM_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_HERO_EQUIP_GEM_REQ(WD_ProtocolTown.CGS_HERO_EQUIP_GEM_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_HERO_EQUIP_GEM_ACK(WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_HERO_EQUIP_GEM_NAK(WD_ProtocolTown.GSC_HERO_EQUIP_GEM_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_BUILDING_EQUIP_GEM_REQ(WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_EQUIP_GEM_ACK(WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_BUILDING_EQUIP_GEM_NAK(WD_ProtocolTown.GSC_BUILDING_EQUIP_GEM_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_GEM_COMBINATION_REQ(WD_ProtocolTown.CGS_GEM_COMBINATION_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_GEM_COMBINATION_ACK(WD_ProtocolTown.GSC_GEM_COMBINATION_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_GEM_COMBINATION_NAK(WD_ProtocolTown.GSC_GEM_COMBINATION_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_LEVELUP_STORE_REQ(WD_ProtocolTown.CGS_LEVELUP_STORE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_LEVELUP_STORE_ACK(WD_ProtocolTown.GSC_LEVELUP_STORE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_LEVELUP_STORE_NAK(WD_ProtocolTown.GSC_LEVELUP_STORE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Handles MOVE_BUILDINGLIST, not BUILDING_MOVE; the two families never share a handler.
	/// </summary>
	public virtual void ParseCGS_MOVE_BUILDINGLIST_REQ(WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MOVE_BUILDINGLIST_ACK(WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MOVE_BUILDINGLIST_NAK(WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_REPAIR_GIMMICK_REQ(WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REPAIR_GIMMICK_ACK(WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REPAIR_GIMMICK_NAK(WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_CANCEL_BUILDING_REQ(WD_ProtocolTown.CGS_CANCEL_BUILDING_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CANCEL_BUILDING_ACK(WD_ProtocolTown.GSC_CANCEL_BUILDING_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CANCEL_BUILDING_NAK(WD_ProtocolTown.GSC_CANCEL_BUILDING_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The only handler for the ranking NTF id; with no override, ranking messages produce just
	/// this console line.
	/// </summary>
	public virtual void ParseGSC_RANKING_INFO_NTF(WD_ProtocolTown.GSC_RANKING_INFO_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_MISSION_LIST_REQ(WD_ProtocolTown.CGS_MISSION_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MISSION_LIST_ACK(WD_ProtocolTown.GSC_MISSION_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MISSION_LIST_NAK(WD_ProtocolTown.GSC_MISSION_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_REWARD_MISSION_REQ(WD_ProtocolTown.CGS_REWARD_MISSION_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REWARD_MISSION_ACK(WD_ProtocolTown.GSC_REWARD_MISSION_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REWARD_MISSION_NAK(WD_ProtocolTown.GSC_REWARD_MISSION_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Reached for TUTORIAL_COMPLETE only; EVENT_TUTORIAL ids go to their own handlers below.
	/// </summary>
	public virtual void ParseCGS_TUTORIAL_COMPLETE_REQ(WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_TUTORIAL_COMPLETE_ACK(WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_TUTORIAL_COMPLETE_NAK(WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_HERO_ACHIEVEMENT_LIST_REQ(WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_HERO_ACHIEVEMENT_LIST_ACK(WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_HERO_ACHIEVEMENT_LIST_NAK(WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Its name repeats the id's spelling exactly, and that exact match is what ties it to its
	/// case.
	/// </summary>
	public virtual void ParseGSC_TIME_EVNET_LIST_NTF(WD_ProtocolTown.GSC_TIME_EVNET_LIST_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_HERO_UNEQUIP_GEM_REQ(WD_ProtocolTown.CGS_HERO_UNEQUIP_GEM_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_HERO_UNEQUIP_GEM_ACK(WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_HERO_UNEQUIP_GEM_NAK(WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_COMPLETED_STAGE_LIST_REQ(WD_ProtocolTown.CGS_COMPLETED_STAGE_LIST_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_COMPLETED_STAGE_LIST_ACK(WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_COMPLETED_STAGE_LIST_NAK(WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_CREATE_KEY_REQ(WD_ProtocolTown.CGS_CREATE_KEY_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CREATE_KEY_ACK(WD_ProtocolTown.GSC_CREATE_KEY_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_CREATE_KEY_NAK(WD_ProtocolTown.GSC_CREATE_KEY_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The lone handler for the destroy-gimmick NTF id, separate from the REPAIR_GIMMICK handlers.
	/// </summary>
	public virtual void ParseGSC_DESTROY_GIMMICK_NTF(WD_ProtocolTown.GSC_DESTROY_GIMMICK_NTF protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// Each minigame handler is independent, so FISHING and MINE messages never share a method.
	/// </summary>
	public virtual void ParseCGS_MINIGAME_FISHING_REQ(WD_ProtocolTown.CGS_MINIGAME_FISHING_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MINIGAME_FISHING_ACK(WD_ProtocolTown.GSC_MINIGAME_FISHING_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MINIGAME_FISHING_NAK(WD_ProtocolTown.GSC_MINIGAME_FISHING_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_MINIGAME_MINE_REQ(WD_ProtocolTown.CGS_MINIGAME_MINE_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MINIGAME_MINE_ACK(WD_ProtocolTown.GSC_MINIGAME_MINE_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MINIGAME_MINE_NAK(WD_ProtocolTown.GSC_MINIGAME_MINE_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// START_THIEF and END_THIEF handlers are separate; overriding the start pair does not cover
	/// the end pair.
	/// </summary>
	public virtual void ParseCGS_MINIGAME_START_THIEF_REQ(WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MINIGAME_START_THIEF_ACK(WD_ProtocolTown.GSC_MINIGAME_START_THIEF_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MINIGAME_START_THIEF_NAK(WD_ProtocolTown.GSC_MINIGAME_START_THIEF_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_MINIGAME_END_THIEF_REQ(WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MINIGAME_END_THIEF_ACK(WD_ProtocolTown.GSC_MINIGAME_END_THIEF_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_MINIGAME_END_THIEF_NAK(WD_ProtocolTown.GSC_MINIGAME_END_THIEF_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// PROTECT_BUFF_TIME has its own three handlers, independent of the other BUFF handlers.
	/// </summary>
	public virtual void ParseCGS_PROTECT_BUFF_TIME_REQ(WD_ProtocolTown.CGS_PROTECT_BUFF_TIME_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_PROTECT_BUFF_TIME_ACK(WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_PROTECT_BUFF_TIME_NAK(WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_REPLAY_DATA_REQ(WD_ProtocolTown.CGS_REPLAY_DATA_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// An exception thrown in an override here passes out through ProtocolParse, because the call
	/// there is not wrapped in any try block.
	/// </summary>
	public virtual void ParseGSC_REPLAY_DATA_ACK(WD_ProtocolTown.GSC_REPLAY_DATA_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_REPLAY_DATA_NAK(WD_ProtocolTown.GSC_REPLAY_DATA_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_EVENT_TUTORIAL_REQ(WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_EVENT_TUTORIAL_ACK(WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_EVENT_TUTORIAL_NAK(WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseCGS_STAGE_CLEAR_REWARD_REQ(WD_ProtocolTown.CGS_STAGE_CLEAR_REWARD_REQ protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	public virtual void ParseGSC_STAGE_CLEAR_REWARD_ACK(WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_ACK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
	/// <summary>
	/// The last handler. A new message type needs a virtual method added in this style plus a
	/// matching case in ProtocolParse; without the method, no override for it can exist, and
	/// without the case, its id falls to default.
	/// </summary>
	public virtual void ParseGSC_STAGE_CLEAR_REWARD_NAK(WD_ProtocolTown.GSC_STAGE_CLEAR_REWARD_NAK protocol, T arg)
	{
		System.Console.WriteLine("no parser " + protocol.repository_id());
	}
}
