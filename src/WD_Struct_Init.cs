/*
 * Prepares the WD_Struct data types and looks them up by name, all through static members. Init
 * calls the nested Factory.Init of each listed struct type, one call after another in the order
 * written. GetType takes a type name that includes its namespace and returns the matching
 * System.Type from a fixed switch. When the name is not listed, it writes a console message and
 * returns null. Both members list the same types in the same order, so a new struct type needs
 * both a Factory.Init call and a matching case.
 */
using System;
using System.Collections.Generic;
using WD_Struct;
using WD_DataStruct;
using WD_Base;

/// <summary>
/// Callers use only the static members. No behaviour here depends on creating an instance.
/// </summary>
public class WD_Struct_Init
{
    static Dictionary<string, int> _name2TypeDictionary;

    /// <summary>
    /// The constructor sets nothing, because Init and GetType keep no per-instance state.
    /// </summary>
    public WD_Struct_Init()
    {

	}

	//  Common.
    static public void Init()
    {
        // Each line calls the static Init of the struct's nested Factory class. The calls run
        // strictly in the order written. If any of them throws, Init stops there and the types
        // listed after it are not prepared. Because each call names the type directly, renaming or
        // removing a struct breaks the build here rather than failing at run time.
        WD_Struct.UserBaseInfo.Factory.Init();
        WD_Struct.UserDataInfo.Factory.Init();
        WD_Struct.UserRecordInfo.Factory.Init();
        WD_Struct.TimeData.Factory.Init();
        WD_Struct.UserCommunityInfo.Factory.Init();
        WD_Struct.UserBuilderInfo.Factory.Init();
        WD_Struct.UserEventInfo.Factory.Init();
        WD_Struct.HeroTeamInfo.Factory.Init();
        WD_Struct.UserHeroTeamInfo.Factory.Init();
        WD_Struct.UserEventTutorialInfo.Factory.Init();
        // Every entry is treated the same way: the call takes no arguments and any result is
        // ignored. The list puts no grouping or priority on the types beyond their written order.
        WD_Struct.NetFloatPos.Factory.Init();
        WD_Struct.ItemInfo.Factory.Init();
        WD_Struct.UnitInfo.Factory.Init();
        WD_Struct.RegisterItemInfo.Factory.Init();
        WD_Struct.RecruitInfo.Factory.Init();
        WD_Struct.RegisterBuffInfo.Factory.Init();
        WD_Struct.GemSlotInfo.Factory.Init();
        WD_Struct.BuildingInfo.Factory.Init();
        WD_Struct.HeroInfo.Factory.Init();
        WD_Struct.UserLevelInfo.Factory.Init();
        WD_Struct.UserPoint.Factory.Init();
        WD_Struct.UserPointInfo.Factory.Init();
        WD_Struct.SoldierInfo.Factory.Init();
        WD_Struct.ProductResourceInfo.Factory.Init();
        WD_Struct.QuestInfo.Factory.Init();
        // A type's position in this list mirrors its case position in GetType. For example,
        // BattleUserData here pairs with the case for "WD_Struct.BattleUserData" there, so the two
        // lists can be checked side by side.
        WD_Struct.BattleUserData.Factory.Init();
        WD_Struct.PvPRankerUserInfo.Factory.Init();
        WD_Struct.BuffInfo.Factory.Init();
        WD_Struct.ServerBuffInfo.Factory.Init();
        WD_Struct.BunkerUnitInfo.Factory.Init();
        WD_Struct.BattleBuildingData.Factory.Init();
        WD_Struct.BattleBunkerBuildingData.Factory.Init();
        WD_Struct.BattleResourceBuildingData.Factory.Init();
        WD_Struct.BuildingMoveData.Factory.Init();
        WD_Struct.UnitMoveData.Factory.Init();
        WD_Struct.BattleResultBuildingInfo.Factory.Init();
        WD_Struct.BattleResultUnitInfo.Factory.Init();
        WD_Struct.BattleHistoryInfo.Factory.Init();
        WD_Struct.BattleResultDataInfo.Factory.Init();
        WD_Struct.AcquireItemInfo.Factory.Init();
        WD_Struct.CompleteMissionReward.Factory.Init();
        WD_Struct.QuestReward.Factory.Init();
        WD_Struct.HeroPlacementInfo.Factory.Init();
        WD_Struct.SoldierPlacementInfo.Factory.Init();
        WD_Struct.RentHeroPlacementInfo.Factory.Init();
        WD_Struct.StageBattleInfo.Factory.Init();
        WD_Struct.GemEquipInfo.Factory.Init();
        WD_Struct.LeaderHeroInfo.Factory.Init();
        WD_Struct.AltarHeroInfo.Factory.Init();
        WD_Struct.FriendInfo.Factory.Init();
        WD_Struct.FacebookFriendInfo.Factory.Init();
        WD_Struct.FindUserInfo.Factory.Init();
        WD_Struct.BanUserInfo.Factory.Init();
        WD_Struct.VisitHeroInfo.Factory.Init();
        WD_Struct.ServerVisitHeroInfo.Factory.Init();
        WD_Struct.VisitBuildingInfo.Factory.Init();
        // Init records nothing about which calls finished. If a call throws partway through, the
        // exception is the only sign of how far the run got.
        WD_Struct.MessageInfo.Factory.Init();
        WD_Struct.NewsInfo.Factory.Init();
        WD_Struct.GiftInfo.Factory.Init();
        WD_Struct.HeroAchievement.Factory.Init();
        WD_Struct.RecoveryHeroInfo.Factory.Init();
        WD_Struct.PlunderResource.Factory.Init();
        WD_Struct.AttackerReqResultDataInfo.Factory.Init();
        WD_Struct.ServerAddRewardInfo.Factory.Init();
        WD_Struct.AcquireResourceInfo.Factory.Init();
        WD_Struct.PlunderResourceInfo.Factory.Init();
        WD_Struct.DestroyResourceInfo.Factory.Init();
        WD_Struct.PVPAttackerResultInfo.Factory.Init();
        WD_Struct.PVPDefenderResultInfo.Factory.Init();
        WD_Struct.StageResultInfo.Factory.Init();
        WD_Struct.DefenceStageResultInfo.Factory.Init();
        WD_Struct.PlunderItemInfo.Factory.Init();
        WD_Struct.RankingInfo.Factory.Init();
        WD_Struct.ReqInitCashItemInfo.Factory.Init();
        WD_Struct.ReqVerifyCashItemInfo.Factory.Init();
        WD_Struct.AckVerifyCashItemInfo.Factory.Init();
        WD_Struct.BattleTurnUserData.Factory.Init();
        WD_Struct.BattleTurnData.Factory.Init();
        WD_Struct.BattleEventData.Factory.Init();
        WD_Struct.TotalRankingUserInfo.Factory.Init();
        WD_Struct.TimeEventInfo.Factory.Init();
        WD_Struct.StageInfo.Factory.Init();
        WD_Struct.NpcShop.Factory.Init();
        WD_Struct.BooBooPresent.Factory.Init();
        WD_Struct.MiniGameRewardInfo.Factory.Init();
        WD_Struct.ChatServerInfo.Factory.Init();
        WD_Struct.PlunderBDTime.Factory.Init();
		// This is the final entry. A new struct type goes after it, together with a matching case
		// in GetType placed before default, so that name lookups for the new type do not return
		// null.
		WD_Struct.GachaRewardInfo.Factory.Init();
	}

    /// <summary>
    /// Resolves a type from its full name, including the "WD_Struct." prefix, by matching fixed
    /// strings instead of using reflection. Only the types written out below can be found. For
    /// example, "WD_Struct.HeroInfo" yields typeof(WD_Struct.HeroInfo), while an existing type that
    /// has no case here still yields null.
    /// </summary>
    static public System.Type GetType(string type_name)
    {
        // Starts as null, so any name that reaches the default branch comes back as null without a
        // separate assignment.
        System.Type ret = null;
        // String switch matching is exact, ordinal and case-sensitive. "wd_struct.HeroInfo",
        // "HeroInfo" and a name with trailing spaces all miss every case. A null type_name also
        // matches no case and goes to default, so there is no exception for null input.
        switch (type_name)
        {
            // Each case assigns the compile-time typeof for one struct and breaks, so each call
            // makes at most one assignment before the return.
            case "WD_Struct.UserBaseInfo":
                ret = typeof(WD_Struct.UserBaseInfo);
                break;
            case "WD_Struct.UserDataInfo":
                ret = typeof(WD_Struct.UserDataInfo);
                break;
            case "WD_Struct.UserRecordInfo":
                ret = typeof(WD_Struct.UserRecordInfo);
                break;
            case "WD_Struct.TimeData":
                ret = typeof(WD_Struct.TimeData);
                break;
            case "WD_Struct.UserCommunityInfo":
                ret = typeof(WD_Struct.UserCommunityInfo);
                break;
            case "WD_Struct.UserBuilderInfo":
                ret = typeof(WD_Struct.UserBuilderInfo);
                break;
            case "WD_Struct.UserEventInfo":
                ret = typeof(WD_Struct.UserEventInfo);
                break;
            case "WD_Struct.HeroTeamInfo":
                ret = typeof(WD_Struct.HeroTeamInfo);
                break;
            case "WD_Struct.UserHeroTeamInfo":
                ret = typeof(WD_Struct.UserHeroTeamInfo);
                break;
            case "WD_Struct.UserEventTutorialInfo":
                ret = typeof(WD_Struct.UserEventTutorialInfo);
                break;
            case "WD_Struct.NetFloatPos":
                // typeof is resolved at compile time, so a misspelled or deleted struct name in a
                // case fails the build instead of returning the wrong type.
                ret = typeof(WD_Struct.NetFloatPos);
                break;
            case "WD_Struct.ItemInfo":
                ret = typeof(WD_Struct.ItemInfo);
                break;
            case "WD_Struct.UnitInfo":
                ret = typeof(WD_Struct.UnitInfo);
                break;
            case "WD_Struct.RegisterItemInfo":
                ret = typeof(WD_Struct.RegisterItemInfo);
                break;
            case "WD_Struct.RecruitInfo":
                ret = typeof(WD_Struct.RecruitInfo);
                break;
            case "WD_Struct.RegisterBuffInfo":
                ret = typeof(WD_Struct.RegisterBuffInfo);
                break;
            case "WD_Struct.GemSlotInfo":
                ret = typeof(WD_Struct.GemSlotInfo);
                break;
            case "WD_Struct.BuildingInfo":
                ret = typeof(WD_Struct.BuildingInfo);
                break;
            case "WD_Struct.HeroInfo":
                ret = typeof(WD_Struct.HeroInfo);
                break;
            case "WD_Struct.UserLevelInfo":
                ret = typeof(WD_Struct.UserLevelInfo);
                break;
            case "WD_Struct.UserPoint":
                ret = typeof(WD_Struct.UserPoint);
                break;
            // The whole string must match. "WD_Struct.UserPointInfo" selects this case and never
            // the shorter "WD_Struct.UserPoint" above it, even though one name starts with the
            // other.
            case "WD_Struct.UserPointInfo":
                ret = typeof(WD_Struct.UserPointInfo);
                break;
            case "WD_Struct.SoldierInfo":
                ret = typeof(WD_Struct.SoldierInfo);
                break;
            case "WD_Struct.ProductResourceInfo":
                ret = typeof(WD_Struct.ProductResourceInfo);
                break;
            case "WD_Struct.QuestInfo":
                ret = typeof(WD_Struct.QuestInfo);
                break;
            case "WD_Struct.BattleUserData":
                ret = typeof(WD_Struct.BattleUserData);
                break;
            case "WD_Struct.PvPRankerUserInfo":
                ret = typeof(WD_Struct.PvPRankerUserInfo);
                break;
            case "WD_Struct.BuffInfo":
                ret = typeof(WD_Struct.BuffInfo);
                break;
            case "WD_Struct.ServerBuffInfo":
                ret = typeof(WD_Struct.ServerBuffInfo);
                break;
            case "WD_Struct.BunkerUnitInfo":
                ret = typeof(WD_Struct.BunkerUnitInfo);
                break;
            case "WD_Struct.BattleBuildingData":
                ret = typeof(WD_Struct.BattleBuildingData);
                break;
            case "WD_Struct.BattleBunkerBuildingData":
                ret = typeof(WD_Struct.BattleBunkerBuildingData);
                break;
            case "WD_Struct.BattleResourceBuildingData":
                ret = typeof(WD_Struct.BattleResourceBuildingData);
                break;
            case "WD_Struct.BuildingMoveData":
                ret = typeof(WD_Struct.BuildingMoveData);
                break;
            case "WD_Struct.UnitMoveData":
                ret = typeof(WD_Struct.UnitMoveData);
                break;
            case "WD_Struct.BattleResultBuildingInfo":
                ret = typeof(WD_Struct.BattleResultBuildingInfo);
                break;
            case "WD_Struct.BattleResultUnitInfo":
                ret = typeof(WD_Struct.BattleResultUnitInfo);
                break;
            case "WD_Struct.BattleHistoryInfo":
                ret = typeof(WD_Struct.BattleHistoryInfo);
                break;
            case "WD_Struct.BattleResultDataInfo":
                ret = typeof(WD_Struct.BattleResultDataInfo);
                break;
            case "WD_Struct.AcquireItemInfo":
                ret = typeof(WD_Struct.AcquireItemInfo);
                break;
            case "WD_Struct.CompleteMissionReward":
                ret = typeof(WD_Struct.CompleteMissionReward);
                break;
            case "WD_Struct.QuestReward":
                ret = typeof(WD_Struct.QuestReward);
                break;
            case "WD_Struct.HeroPlacementInfo":
                ret = typeof(WD_Struct.HeroPlacementInfo);
                break;
            case "WD_Struct.SoldierPlacementInfo":
                ret = typeof(WD_Struct.SoldierPlacementInfo);
                break;
            case "WD_Struct.RentHeroPlacementInfo":
                ret = typeof(WD_Struct.RentHeroPlacementInfo);
                break;
            case "WD_Struct.StageBattleInfo":
                ret = typeof(WD_Struct.StageBattleInfo);
                break;
            case "WD_Struct.GemEquipInfo":
                ret = typeof(WD_Struct.GemEquipInfo);
                break;
            case "WD_Struct.LeaderHeroInfo":
                ret = typeof(WD_Struct.LeaderHeroInfo);
                break;
            case "WD_Struct.AltarHeroInfo":
                ret = typeof(WD_Struct.AltarHeroInfo);
                break;
            case "WD_Struct.FriendInfo":
                ret = typeof(WD_Struct.FriendInfo);
                break;
            case "WD_Struct.FacebookFriendInfo":
                ret = typeof(WD_Struct.FacebookFriendInfo);
                break;
            case "WD_Struct.FindUserInfo":
                ret = typeof(WD_Struct.FindUserInfo);
                break;
            case "WD_Struct.BanUserInfo":
                ret = typeof(WD_Struct.BanUserInfo);
                break;
            case "WD_Struct.VisitHeroInfo":
                ret = typeof(WD_Struct.VisitHeroInfo);
                break;
            case "WD_Struct.ServerVisitHeroInfo":
                ret = typeof(WD_Struct.ServerVisitHeroInfo);
                break;
            case "WD_Struct.VisitBuildingInfo":
                ret = typeof(WD_Struct.VisitBuildingInfo);
                break;
            case "WD_Struct.MessageInfo":
                ret = typeof(WD_Struct.MessageInfo);
                break;
            case "WD_Struct.NewsInfo":
                ret = typeof(WD_Struct.NewsInfo);
                break;
            case "WD_Struct.GiftInfo":
                ret = typeof(WD_Struct.GiftInfo);
                break;
            case "WD_Struct.HeroAchievement":
                ret = typeof(WD_Struct.HeroAchievement);
                break;
            case "WD_Struct.RecoveryHeroInfo":
                ret = typeof(WD_Struct.RecoveryHeroInfo);
                break;
            case "WD_Struct.PlunderResource":
                ret = typeof(WD_Struct.PlunderResource);
                break;
            case "WD_Struct.AttackerReqResultDataInfo":
                ret = typeof(WD_Struct.AttackerReqResultDataInfo);
                break;
            case "WD_Struct.ServerAddRewardInfo":
                ret = typeof(WD_Struct.ServerAddRewardInfo);
                break;
            case "WD_Struct.AcquireResourceInfo":
                ret = typeof(WD_Struct.AcquireResourceInfo);
                break;
            // Likewise, "WD_Struct.PlunderResourceInfo" and "WD_Struct.PlunderResource" resolve to
            // two different types. The order of the cases has no effect on which one matches.
            case "WD_Struct.PlunderResourceInfo":
                ret = typeof(WD_Struct.PlunderResourceInfo);
                break;
            case "WD_Struct.DestroyResourceInfo":
                ret = typeof(WD_Struct.DestroyResourceInfo);
                break;
            case "WD_Struct.PVPAttackerResultInfo":
                ret = typeof(WD_Struct.PVPAttackerResultInfo);
                break;
            case "WD_Struct.PVPDefenderResultInfo":
                ret = typeof(WD_Struct.PVPDefenderResultInfo);
                break;
            case "WD_Struct.StageResultInfo":
                ret = typeof(WD_Struct.StageResultInfo);
                break;
            case "WD_Struct.DefenceStageResultInfo":
                ret = typeof(WD_Struct.DefenceStageResultInfo);
                break;
            case "WD_Struct.PlunderItemInfo":
                ret = typeof(WD_Struct.PlunderItemInfo);
                break;
            case "WD_Struct.RankingInfo":
                ret = typeof(WD_Struct.RankingInfo);
                break;
            case "WD_Struct.ReqInitCashItemInfo":
                ret = typeof(WD_Struct.ReqInitCashItemInfo);
                break;
            case "WD_Struct.ReqVerifyCashItemInfo":
                ret = typeof(WD_Struct.ReqVerifyCashItemInfo);
                break;
            case "WD_Struct.AckVerifyCashItemInfo":
                ret = typeof(WD_Struct.AckVerifyCashItemInfo);
                break;
            case "WD_Struct.BattleTurnUserData":
                ret = typeof(WD_Struct.BattleTurnUserData);
                break;
            case "WD_Struct.BattleTurnData":
                ret = typeof(WD_Struct.BattleTurnData);
                break;
            case "WD_Struct.BattleEventData":
                ret = typeof(WD_Struct.BattleEventData);
                break;
            case "WD_Struct.TotalRankingUserInfo":
                ret = typeof(WD_Struct.TotalRankingUserInfo);
                break;
            case "WD_Struct.TimeEventInfo":
                ret = typeof(WD_Struct.TimeEventInfo);
                break;
            case "WD_Struct.StageInfo":
                ret = typeof(WD_Struct.StageInfo);
                break;
            case "WD_Struct.NpcShop":
                ret = typeof(WD_Struct.NpcShop);
                break;
            case "WD_Struct.BooBooPresent":
                ret = typeof(WD_Struct.BooBooPresent);
                break;
            case "WD_Struct.MiniGameRewardInfo":
                ret = typeof(WD_Struct.MiniGameRewardInfo);
                break;
            case "WD_Struct.ChatServerInfo":
                ret = typeof(WD_Struct.ChatServerInfo);
                break;
            case "WD_Struct.PlunderBDTime":
                ret = typeof(WD_Struct.PlunderBDTime);
                break;
			// This is the last named case, paired with the final Factory.Init call in Init. New
			// types are added above default.
			case "WD_Struct.GachaRewardInfo":
				ret = typeof(WD_Struct.GachaRewardInfo);
				break;
			// Reached for any name not listed above, including null, an empty string and names
			// without the namespace prefix.
			default:
                {
                    // Writes the unmatched name to standard output and does not throw, so the
                    // caller sees only a null return. For example, "HeroInfo" prints "no type
                    // HeroInfo". A null name prints "no type " because string concatenation treats
                    // null as empty.
                    System.Console.WriteLine("no type " + type_name);
                }
                break;
        }
        // Callers must check for null. Using the result of an unlisted name without a check throws
        // NullReferenceException at the point of use, not inside this method.
        return ret;
    }

}
