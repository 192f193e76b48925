/*
 * Routes a received protocol from the guild group to a per-type virtual handler chosen by its
 * repository id. ProtocolParse switches on the id string, casts the protocol to the matching
 * record type and calls that type's Parse method with the caller's arg. Subclasses override the
 * handlers they need, and the handlers left as they are only log "no parser". The return value
 * reports only whether the id was known, not whether a handler did any work.
 */
using System.Collections.Generic;

/// <summary>
/// T is never inspected here; it is only passed through to the handlers, so it can carry whatever
/// context a subclass needs.
/// </summary>
public class WD_GuildStruct_Parser<T> {
    private static Dictionary<string, int> protocalTypeMap_;

    public WD_GuildStruct_Parser() { 
    }

    /// <summary>
    /// Example: a GuildUserInfo reports "WD_GuildStruct.GuildUserInfo", is cast and passed to
    /// ParseGuildUserInfo, and true is returned even if that handler is still the default logger.
    /// </summary>
    public  bool ProtocolParse(ReaL.Protocol protocol, T arg) {
        bool errorState = true;

        // A null protocol throws here when repository_id is called. Each cast below trusts the id
        // to match the runtime type, so an object whose id names a different type throws
        // InvalidCastException.
        switch (protocol.repository_id()) {
            case "WD_GuildStruct.GuildUserInfo":
                ParseGuildUserInfo((WD_GuildStruct.GuildUserInfo)protocol, arg);
                break;
            case "WD_GuildStruct.GuildDetailInfo":
                ParseGuildDetailInfo((WD_GuildStruct.GuildDetailInfo)protocol, arg);
                break;
            case "WD_GuildStruct.GuildMsg_Normal":
                ParseGuildMsg_Normal((WD_GuildStruct.GuildMsg_Normal)protocol, arg);
                break;
            case "WD_GuildStruct.GuildMsg_Unit":
                ParseGuildMsg_Unit((WD_GuildStruct.GuildMsg_Unit)protocol, arg);
                break;
            case "WD_GuildStruct.GuildMsg":
                ParseGuildMsg((WD_GuildStruct.GuildMsg)protocol, arg);
                break;
            case "WD_GuildStruct.GuildRankInfo":
                ParseGuildRankInfo((WD_GuildStruct.GuildRankInfo)protocol, arg);
                break;
            case "WD_GuildStruct.GuildFindInfo":
                ParseGuildFindInfo((WD_GuildStruct.GuildFindInfo)protocol, arg);
                break;
            case "WD_GuildStruct.GuildJoinRequsterInfo":
                ParseGuildJoinRequsterInfo((WD_GuildStruct.GuildJoinRequsterInfo)protocol, arg);
                break;
            case "WD_GuildStruct.GuildSupportUnitInfo":
                ParseGuildSupportUnitInfo((WD_GuildStruct.GuildSupportUnitInfo)protocol, arg);
                break;
            case "WD_GuildStruct.GuildBattleInfo":
                ParseGuildBattleInfo((WD_GuildStruct.GuildBattleInfo)protocol, arg);
                break;
            case "WD_GuildStruct.GuildBattleStageInfo":
                ParseGuildBattleStageInfo((WD_GuildStruct.GuildBattleStageInfo)protocol, arg);
                break;
            case "WD_GuildStruct.GuildStageBDData":
                ParseGuildStageBDData((WD_GuildStruct.GuildStageBDData)protocol, arg);
                break;
            // An unknown id is logged and returns false, and no handler runs.
            default:
                System.Console.WriteLine("no parser " + protocol.repository_id());
                errorState = false;
                break;
        }

        return errorState;
    }

    /// <summary>
    /// Default handler: logs the id and ignores arg. Every handler below follows this same pattern,
    /// and a subclass overrides one to act on that record.
    /// </summary>
    public virtual void ParseGuildUserInfo(WD_GuildStruct.GuildUserInfo protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    public virtual void ParseGuildDetailInfo(WD_GuildStruct.GuildDetailInfo protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    public virtual void ParseGuildMsg_Normal(WD_GuildStruct.GuildMsg_Normal protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    public virtual void ParseGuildMsg_Unit(WD_GuildStruct.GuildMsg_Unit protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    public virtual void ParseGuildMsg(WD_GuildStruct.GuildMsg protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    public virtual void ParseGuildRankInfo(WD_GuildStruct.GuildRankInfo protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    public virtual void ParseGuildFindInfo(WD_GuildStruct.GuildFindInfo protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    public virtual void ParseGuildJoinRequsterInfo(WD_GuildStruct.GuildJoinRequsterInfo protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    public virtual void ParseGuildSupportUnitInfo(WD_GuildStruct.GuildSupportUnitInfo protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    public virtual void ParseGuildBattleInfo(WD_GuildStruct.GuildBattleInfo protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    public virtual void ParseGuildBattleStageInfo(WD_GuildStruct.GuildBattleStageInfo protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }

    /// <summary>
    /// The last of the default handlers. Because each one is virtual, a subclass can handle only
    /// some types while the rest keep logging.
    /// </summary>
    public virtual void ParseGuildStageBDData(WD_GuildStruct.GuildStageBDData protocol, T arg) {
        System.Console.WriteLine("no parser " + protocol.repository_id());
    }
}
