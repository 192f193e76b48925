/*
 * Registers the factories of the WD_GuildStruct group and maps their repository id strings back to
 * CLR types. Init must run before any CreateInstance or factoryObject call on these records,
 * because each Factory.Instance() stays null until that record's own Factory.Init has run. GetType
 * switches on the same strings that each record's repository_id returns, so renaming a record
 * means updating its case here too.
 */
using System.Collections.Generic;
using ReaL;

public class WD_GuildStruct_Init {
    private static Dictionary<string, int> protocalTypeMap_;

    public WD_GuildStruct_Init() { 
    }

    /// <summary>
    /// Calls each record's Factory.Init once. A second call registers a new Factory object for
    /// every record and replaces each selfInstance with whatever the broker then returns.
    /// </summary>
    public static void Init() {
		WD_GuildStruct.GuildUserInfo.Factory.Init();
		WD_GuildStruct.GuildDetailInfo.Factory.Init();
		WD_GuildStruct.GuildMsg_Normal.Factory.Init();
		WD_GuildStruct.GuildMsg_Unit.Factory.Init();
		WD_GuildStruct.GuildMsg.Factory.Init();
		WD_GuildStruct.GuildRankInfo.Factory.Init();
		WD_GuildStruct.GuildFindInfo.Factory.Init();
		WD_GuildStruct.GuildJoinRequsterInfo.Factory.Init();
		WD_GuildStruct.GuildSupportUnitInfo.Factory.Init();
		WD_GuildStruct.GuildBattleInfo.Factory.Init();
		WD_GuildStruct.GuildBattleStageInfo.Factory.Init();
		WD_GuildStruct.GuildStageBDData.Factory.Init();
    }

    /// <summary>
    /// Example: "WD_GuildStruct.GuildDetailInfo" returns typeof(WD_GuildStruct.GuildDetailInfo),
    /// while "GuildDetailInfo" without the namespace prefix falls to the default case, is logged
    /// and returns null.
    /// </summary>
    public static System.Type GetType(string type_name) {
        System.Type type = null;
        switch (type_name) {
            case "WD_GuildStruct.GuildUserInfo":
                type = typeof(WD_GuildStruct.GuildUserInfo);
                break;
            case "WD_GuildStruct.GuildDetailInfo":
                type = typeof(WD_GuildStruct.GuildDetailInfo);
                break;
            case "WD_GuildStruct.GuildMsg_Normal":
                type = typeof(WD_GuildStruct.GuildMsg_Normal);
                break;
            case "WD_GuildStruct.GuildMsg_Unit":
                type = typeof(WD_GuildStruct.GuildMsg_Unit);
                break;
            case "WD_GuildStruct.GuildMsg":
                type = typeof(WD_GuildStruct.GuildMsg);
                break;
            case "WD_GuildStruct.GuildRankInfo":
                type = typeof(WD_GuildStruct.GuildRankInfo);
                break;
            case "WD_GuildStruct.GuildFindInfo":
                type = typeof(WD_GuildStruct.GuildFindInfo);
                break;
            case "WD_GuildStruct.GuildJoinRequsterInfo":
                type = typeof(WD_GuildStruct.GuildJoinRequsterInfo);
                break;
            case "WD_GuildStruct.GuildSupportUnitInfo":
                type = typeof(WD_GuildStruct.GuildSupportUnitInfo);
                break;
            case "WD_GuildStruct.GuildBattleInfo":
                type = typeof(WD_GuildStruct.GuildBattleInfo);
                break;
            case "WD_GuildStruct.GuildBattleStageInfo":
                type = typeof(WD_GuildStruct.GuildBattleStageInfo);
                break;
            case "WD_GuildStruct.GuildStageBDData":
                type = typeof(WD_GuildStruct.GuildStageBDData);
                break;
            default:
                System.Console.WriteLine("no type " + type_name);
                break;
        }
        return type;
    }
}
