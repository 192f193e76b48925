/*
 * Maps the message types nested under WD_ProtocolShop in two static ways. Init calls Factory.Init
 * on each of 66 message classes. GetType turns a fully qualified type name string into the
 * matching Type object. Both methods walk the same 22 groups, each a REQ, ACK and NAK trio, in the
 * same order, so the two lists must be kept in step whenever a message is added or removed.
 * GetType reads no state that Init sets, so the two can be called in either order.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Every member apart from the constructor is static, so callers use ProtocolShop_Init.Init() and
/// ProtocolShop_Init.GetType(name) on the class itself rather than on an instance.
/// </summary>
public class ProtocolShop_Init
{
    static Dictionary<string, int> abb;

    /// <summary>
    /// This empty public constructor sets nothing, and the class declares no instance fields, so an
    /// instance carries no state of its own.
    /// </summary>
    public ProtocolShop_Init()
    {
    }

    /// <summary>
    /// Runs Factory.Init once per message class, 66 calls in all, in a fixed REQ, ACK, NAK order
    /// within each group. It takes no arguments, returns nothing and keeps no record of having run,
    /// so nothing here stops a second call from repeating all 66 calls.
    /// </summary>
    public static void Init()
    {
        // Each line reaches the nested Factory of one message class. A class left out of this list
        // still resolves through GetType, because the switch below uses typeof and does not depend
        // on this call having run.
        WD_ProtocolShop.CGS_BUY_ITEM_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUY_ITEM_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUY_ITEM_NAK.Factory.Init();
        WD_ProtocolShop.CGS_SELL_ITEM_REQ.Factory.Init();
        WD_ProtocolShop.GSC_SELL_ITEM_ACK.Factory.Init();
        WD_ProtocolShop.GSC_SELL_ITEM_NAK.Factory.Init();
        WD_ProtocolShop.CGS_BUY_HERO_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUY_HERO_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUY_HERO_NAK.Factory.Init();
        WD_ProtocolShop.CGS_BUY_TRADE_RESOURCE_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_NAK.Factory.Init();
        WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK.Factory.Init();
        WD_ProtocolShop.CGS_BUY_GEM_ITEM_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUY_GEM_ITEM_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUY_GEM_ITEM_NAK.Factory.Init();
        WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK.Factory.Init();
        WD_ProtocolShop.CGS_RECRUIT_USE_ZEN_REQ.Factory.Init();
        WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK.Factory.Init();
        WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_NAK.Factory.Init();
        WD_ProtocolShop.CGS_PRODUCT_USE_ZEN_REQ.Factory.Init();
        WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_ACK.Factory.Init();
        WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_NAK.Factory.Init();
        WD_ProtocolShop.CGS_QUEST_USE_ZEN_REQ.Factory.Init();
        WD_ProtocolShop.GSC_QUEST_USE_ZEN_ACK.Factory.Init();
        WD_ProtocolShop.GSC_QUEST_USE_ZEN_NAK.Factory.Init();
        // The groups are listed in the same order as the cases in GetType. Keeping that order
        // makes it quick to check, side by side, that a new trio was added to both methods.
        WD_ProtocolShop.CGS_BUY_CASHITEM_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUY_CASHITEM_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUY_CASHITEM_NAK.Factory.Init();
        WD_ProtocolShop.CGS_VERIFY_CASHITEM_REQ.Factory.Init();
        WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK.Factory.Init();
        WD_ProtocolShop.GSC_VERIFY_CASHITEM_NAK.Factory.Init();
        WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ.Factory.Init();
        WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK.Factory.Init();
        WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_NAK.Factory.Init();
        WD_ProtocolShop.CGS_NPC_BUY_ITEM_REQ.Factory.Init();
        WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK.Factory.Init();
        WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK.Factory.Init();
        WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ.Factory.Init();
        WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK.Factory.Init();
        WD_ProtocolShop.GSC_OPEN_NPC_SHOP_NAK.Factory.Init();
        // Each trio shares one stem and differs only by its CGS_ or GSC_ prefix and its REQ, ACK
        // or NAK suffix. GetType's case strings follow the same pattern.
        WD_ProtocolShop.CGS_BUY_STAGEKEY_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUY_STAGEKEY_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUY_STAGEKEY_NAK.Factory.Init();
        WD_ProtocolShop.CGS_BOOBOO_PRESENT_RECVED_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_NAK.Factory.Init();
        WD_ProtocolShop.CGS_BUY_PACKAGEITEM_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUY_PACKAGEITEM_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUY_PACKAGEITEM_NAK.Factory.Init();
        WD_ProtocolShop.CGS_VERIFY_COUPON_REQ.Factory.Init();
        WD_ProtocolShop.GSC_VERIFY_COUPON_ACK.Factory.Init();
        WD_ProtocolShop.GSC_VERIFY_COUPON_NAK.Factory.Init();
        WD_ProtocolShop.CGS_HONOR_SHOP_REQ.Factory.Init();
        WD_ProtocolShop.GSC_HONOR_SHOP_ACK.Factory.Init();
        WD_ProtocolShop.GSC_HONOR_SHOP_NAK.Factory.Init();
        WD_ProtocolShop.CGS_BUY_BUILDER_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUY_BUILDER_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUY_BUILDER_NAK.Factory.Init();
        // This is the last group. A new message type appended here needs a matching case appended
        // before the default branch in GetType, or that name will resolve to null.
        WD_ProtocolShop.CGS_BUY_GACHAITEM_REQ.Factory.Init();
        WD_ProtocolShop.GSC_BUY_GACHAITEM_ACK.Factory.Init();
        WD_ProtocolShop.GSC_BUY_GACHAITEM_NAK.Factory.Init();
    }

    /// <summary>
    /// Resolves a message type from its full name, including the WD_ProtocolShop. prefix. For
    /// example, "WD_ProtocolShop.GSC_BUY_HERO_ACK" gives typeof(WD_ProtocolShop.GSC_BUY_HERO_ACK).
    /// Because it is static and takes a string, it sits beside the parameterless instance GetType()
    /// every object inherits rather than replacing it, so call it through the class name.
    /// </summary>
    public static Type GetType(string type_name)
    {
        // Starts as null so that any name without a matching case comes back as null. Callers must
        // check for null before using the result.
        Type result = null;
        // The C# string switch compares with exact, case-sensitive equality. Inputs such as
        // "wd_protocolshop.gsc_buy_hero_ack", a name with a trailing space, or the bare
        // "GSC_BUY_HERO_ACK" all miss every case and fall to default. A null type_name matches no
        // case either and also reaches default without throwing.
        switch (type_name)
        {
            // Each case string repeats the written C# name of the type it returns, dot included.
            // The compiler checks the typeof but not the string, so a renamed class needs its case
            // string edited by hand.
            case ("WD_ProtocolShop.CGS_BUY_ITEM_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUY_ITEM_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUY_ITEM_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_ITEM_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUY_ITEM_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_ITEM_NAK);
            break;
            case ("WD_ProtocolShop.CGS_SELL_ITEM_REQ"):
                result = typeof(WD_ProtocolShop.CGS_SELL_ITEM_REQ);
            break;
            case ("WD_ProtocolShop.GSC_SELL_ITEM_ACK"):
                result = typeof(WD_ProtocolShop.GSC_SELL_ITEM_ACK);
            break;
            case ("WD_ProtocolShop.GSC_SELL_ITEM_NAK"):
                result = typeof(WD_ProtocolShop.GSC_SELL_ITEM_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BUY_HERO_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUY_HERO_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUY_HERO_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_HERO_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUY_HERO_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_HERO_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BUY_TRADE_RESOURCE_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUY_TRADE_RESOURCE_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BUY_GEM_ITEM_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUY_GEM_ITEM_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUY_GEM_ITEM_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_GEM_ITEM_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUY_GEM_ITEM_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_GEM_ITEM_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK);
            break;
            case ("WD_ProtocolShop.CGS_RECRUIT_USE_ZEN_REQ"):
                result = typeof(WD_ProtocolShop.CGS_RECRUIT_USE_ZEN_REQ);
            break;
            case ("WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK"):
                result = typeof(WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK);
            break;
            case ("WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_NAK"):
                result = typeof(WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_NAK);
            break;
            case ("WD_ProtocolShop.CGS_PRODUCT_USE_ZEN_REQ"):
                result = typeof(WD_ProtocolShop.CGS_PRODUCT_USE_ZEN_REQ);
            break;
            case ("WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_ACK"):
                result = typeof(WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_ACK);
            break;
            case ("WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_NAK"):
                result = typeof(WD_ProtocolShop.GSC_PRODUCT_USE_ZEN_NAK);
            break;
            case ("WD_ProtocolShop.CGS_QUEST_USE_ZEN_REQ"):
                result = typeof(WD_ProtocolShop.CGS_QUEST_USE_ZEN_REQ);
            break;
            case ("WD_ProtocolShop.GSC_QUEST_USE_ZEN_ACK"):
                result = typeof(WD_ProtocolShop.GSC_QUEST_USE_ZEN_ACK);
            break;
            case ("WD_ProtocolShop.GSC_QUEST_USE_ZEN_NAK"):
                result = typeof(WD_ProtocolShop.GSC_QUEST_USE_ZEN_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BUY_CASHITEM_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUY_CASHITEM_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUY_CASHITEM_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_CASHITEM_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUY_CASHITEM_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_CASHITEM_NAK);
            break;
            case ("WD_ProtocolShop.CGS_VERIFY_CASHITEM_REQ"):
                result = typeof(WD_ProtocolShop.CGS_VERIFY_CASHITEM_REQ);
            break;
            case ("WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK"):
                result = typeof(WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK);
            break;
            case ("WD_ProtocolShop.GSC_VERIFY_CASHITEM_NAK"):
                result = typeof(WD_ProtocolShop.GSC_VERIFY_CASHITEM_NAK);
            break;
            case ("WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ"):
                result = typeof(WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ);
            break;
            case ("WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK"):
                result = typeof(WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK);
            break;
            case ("WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_NAK"):
                result = typeof(WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_NAK);
            break;
            case ("WD_ProtocolShop.CGS_NPC_BUY_ITEM_REQ"):
                result = typeof(WD_ProtocolShop.CGS_NPC_BUY_ITEM_REQ);
            break;
            case ("WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK"):
                result = typeof(WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK);
            break;
            case ("WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK"):
                result = typeof(WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK);
            break;
            case ("WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ"):
                result = typeof(WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ);
            break;
            case ("WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK"):
                result = typeof(WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK);
            break;
            case ("WD_ProtocolShop.GSC_OPEN_NPC_SHOP_NAK"):
                result = typeof(WD_ProtocolShop.GSC_OPEN_NPC_SHOP_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BUY_STAGEKEY_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUY_STAGEKEY_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUY_STAGEKEY_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_STAGEKEY_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUY_STAGEKEY_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_STAGEKEY_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BOOBOO_PRESENT_RECVED_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BOOBOO_PRESENT_RECVED_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BUY_PACKAGEITEM_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUY_PACKAGEITEM_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUY_PACKAGEITEM_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_PACKAGEITEM_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUY_PACKAGEITEM_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_PACKAGEITEM_NAK);
            break;
            case ("WD_ProtocolShop.CGS_VERIFY_COUPON_REQ"):
                result = typeof(WD_ProtocolShop.CGS_VERIFY_COUPON_REQ);
            break;
            case ("WD_ProtocolShop.GSC_VERIFY_COUPON_ACK"):
                result = typeof(WD_ProtocolShop.GSC_VERIFY_COUPON_ACK);
            break;
            case ("WD_ProtocolShop.GSC_VERIFY_COUPON_NAK"):
                result = typeof(WD_ProtocolShop.GSC_VERIFY_COUPON_NAK);
            break;
            case ("WD_ProtocolShop.CGS_HONOR_SHOP_REQ"):
                result = typeof(WD_ProtocolShop.CGS_HONOR_SHOP_REQ);
            break;
            case ("WD_ProtocolShop.GSC_HONOR_SHOP_ACK"):
                result = typeof(WD_ProtocolShop.GSC_HONOR_SHOP_ACK);
            break;
            case ("WD_ProtocolShop.GSC_HONOR_SHOP_NAK"):
                result = typeof(WD_ProtocolShop.GSC_HONOR_SHOP_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BUY_BUILDER_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUY_BUILDER_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUY_BUILDER_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_BUILDER_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUY_BUILDER_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_BUILDER_NAK);
            break;
            case ("WD_ProtocolShop.CGS_BUY_GACHAITEM_REQ"):
                result = typeof(WD_ProtocolShop.CGS_BUY_GACHAITEM_REQ);
            break;
            case ("WD_ProtocolShop.GSC_BUY_GACHAITEM_ACK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_GACHAITEM_ACK);
            break;
            case ("WD_ProtocolShop.GSC_BUY_GACHAITEM_NAK"):
                result = typeof(WD_ProtocolShop.GSC_BUY_GACHAITEM_NAK);
            break;
            // Reached for every unknown or null name. It only logs and leaves result null, so the
            // caller gets no exception to catch and must rely on the null return instead.
            default:
                // With type_name "FOO" this prints "no type FOO". With null it prints just "no
                // type ", since string concatenation treats a null operand as empty.
                Console.WriteLine("no type " + type_name);
            break;
        }
        // This is the single exit point. A matched case breaks out with result set to its type,
        // and the default path returns the initial null.
        return result;
    }
}
