/*
 * Hands a received protocol object to a typed handler picked by its repository id string, casting
 * the object to the matching WD_Struct type on the way. Callers use ProtocolParse as the single
 * entry point; it selects one virtual Parse method, passes the caller's T value through unchanged,
 * and reports whether the id had a case. Every handler here only prints a "no parser" line with
 * the id, so real handling comes from a subclass that overrides the methods it cares about. The
 * class holds no fields, so calls carry no state between them and need no particular order.
 */
using System;
using ReaL;

/// <summary>
/// Generic base for protocol handlers: T is any per-call context the caller wants each handler to
/// receive, such as a connection or session object, and it is never inspected here.
/// </summary>
public class WD_Struct_Parser<T>
{
	/// <summary>
	/// With no fields to set, a subclass constructor that chains here gets nothing beyond plain
	/// object creation.
	/// </summary>
	public WD_Struct_Parser()
	{
	}
	
	/// <summary>
	/// Reads protocol.repository_id() once for the switch, casts to the named WD_Struct type and
	/// calls the handler of the same name. For example, an id of "WD_Struct.HeroInfo" casts to
	/// HeroInfo, calls ParseHeroInfo(hero, arg) and returns true, even when ParseHeroInfo is still
	/// the base version that only logs. A null protocol throws NullReferenceException at the
	/// repository_id() call, and an object whose id names one type but whose runtime type is
	/// another makes the explicit cast throw InvalidCastException.
	/// </summary>
	public bool ProtocolParse(ReaL.Protocol protocol, T arg)
	{
		// Starting at true means each matched case only needs to break; only the default branch
		// flips the flag to false.
		bool isFindProto = true;
		// C# string switches compare exactly and case-sensitively, so "wd_struct.HeroInfo" or an
		// id with extra whitespace falls to default. A null id also reaches default, and the
		// concatenation there prints it as an empty string.
		switch(protocol.repository_id()){
			// Each case has the same three parts: the literal id, the cast type and the handler.
			// All three are kept in step by hand, so renaming a struct means changing the string,
			// the cast and the method signature together.
			case "WD_Struct.UserBaseInfo": ParseUserBaseInfo((WD_Struct.UserBaseInfo)protocol, arg); break;
			case "WD_Struct.UserDataInfo": ParseUserDataInfo((WD_Struct.UserDataInfo)protocol, arg); break;
			case "WD_Struct.UserRecordInfo": ParseUserRecordInfo((WD_Struct.UserRecordInfo)protocol, arg); break;
			case "WD_Struct.TimeData": ParseTimeData((WD_Struct.TimeData)protocol, arg); break;
			case "WD_Struct.UserCommunityInfo": ParseUserCommunityInfo((WD_Struct.UserCommunityInfo)protocol, arg); break;
			case "WD_Struct.UserBuilderInfo": ParseUserBuilderInfo((WD_Struct.UserBuilderInfo)protocol, arg); break;
			case "WD_Struct.UserEventInfo": ParseUserEventInfo((WD_Struct.UserEventInfo)protocol, arg); break;
			case "WD_Struct.HeroTeamInfo": ParseHeroTeamInfo((WD_Struct.HeroTeamInfo)protocol, arg); break;
			case "WD_Struct.UserHeroTeamInfo": ParseUserHeroTeamInfo((WD_Struct.UserHeroTeamInfo)protocol, arg); break;
			case "WD_Struct.UserEventTutorialInfo": ParseUserEventTutorialInfo((WD_Struct.UserEventTutorialInfo)protocol, arg); break;
			case "WD_Struct.NetFloatPos": ParseNetFloatPos((WD_Struct.NetFloatPos)protocol, arg); break;
			case "WD_Struct.ItemInfo": ParseItemInfo((WD_Struct.ItemInfo)protocol, arg); break;
			case "WD_Struct.UnitInfo": ParseUnitInfo((WD_Struct.UnitInfo)protocol, arg); break;
			case "WD_Struct.RegisterItemInfo": ParseRegisterItemInfo((WD_Struct.RegisterItemInfo)protocol, arg); break;
			case "WD_Struct.RecruitInfo": ParseRecruitInfo((WD_Struct.RecruitInfo)protocol, arg); break;
			case "WD_Struct.RegisterBuffInfo": ParseRegisterBuffInfo((WD_Struct.RegisterBuffInfo)protocol, arg); break;
			case "WD_Struct.GemSlotInfo": ParseGemSlotInfo((WD_Struct.GemSlotInfo)protocol, arg); break;
			case "WD_Struct.BuildingInfo": ParseBuildingInfo((WD_Struct.BuildingInfo)protocol, arg); break;
			case "WD_Struct.HeroInfo": ParseHeroInfo((WD_Struct.HeroInfo)protocol, arg); break;
			case "WD_Struct.UserLevelInfo": ParseUserLevelInfo((WD_Struct.UserLevelInfo)protocol, arg); break;
			case "WD_Struct.UserPoint": ParseUserPoint((WD_Struct.UserPoint)protocol, arg); break;
			case "WD_Struct.UserPointInfo": ParseUserPointInfo((WD_Struct.UserPointInfo)protocol, arg); break;
			case "WD_Struct.SoldierInfo": ParseSoldierInfo((WD_Struct.SoldierInfo)protocol, arg); break;
			case "WD_Struct.ProductResourceInfo": ParseProductResourceInfo((WD_Struct.ProductResourceInfo)protocol, arg); break;
			case "WD_Struct.QuestInfo": ParseQuestInfo((WD_Struct.QuestInfo)protocol, arg); break;
			case "WD_Struct.BattleUserData": ParseBattleUserData((WD_Struct.BattleUserData)protocol, arg); break;
			case "WD_Struct.PvPRankerUserInfo": ParsePvPRankerUserInfo((WD_Struct.PvPRankerUserInfo)protocol, arg); break;
			case "WD_Struct.BuffInfo": ParseBuffInfo((WD_Struct.BuffInfo)protocol, arg); break;
			case "WD_Struct.ServerBuffInfo": ParseServerBuffInfo((WD_Struct.ServerBuffInfo)protocol, arg); break;
			case "WD_Struct.BunkerUnitInfo": ParseBunkerUnitInfo((WD_Struct.BunkerUnitInfo)protocol, arg); break;
			case "WD_Struct.BattleBuildingData": ParseBattleBuildingData((WD_Struct.BattleBuildingData)protocol, arg); break;
			case "WD_Struct.BattleBunkerBuildingData": ParseBattleBunkerBuildingData((WD_Struct.BattleBunkerBuildingData)protocol, arg); break;
			case "WD_Struct.BattleResourceBuildingData": ParseBattleResourceBuildingData((WD_Struct.BattleResourceBuildingData)protocol, arg); break;
			case "WD_Struct.BuildingMoveData": ParseBuildingMoveData((WD_Struct.BuildingMoveData)protocol, arg); break;
			case "WD_Struct.UnitMoveData": ParseUnitMoveData((WD_Struct.UnitMoveData)protocol, arg); break;
			case "WD_Struct.BattleResultBuildingInfo": ParseBattleResultBuildingInfo((WD_Struct.BattleResultBuildingInfo)protocol, arg); break;
			case "WD_Struct.BattleResultUnitInfo": ParseBattleResultUnitInfo((WD_Struct.BattleResultUnitInfo)protocol, arg); break;
			case "WD_Struct.BattleHistoryInfo": ParseBattleHistoryInfo((WD_Struct.BattleHistoryInfo)protocol, arg); break;
			case "WD_Struct.BattleResultDataInfo": ParseBattleResultDataInfo((WD_Struct.BattleResultDataInfo)protocol, arg); break;
			case "WD_Struct.AcquireItemInfo": ParseAcquireItemInfo((WD_Struct.AcquireItemInfo)protocol, arg); break;
			case "WD_Struct.CompleteMissionReward": ParseCompleteMissionReward((WD_Struct.CompleteMissionReward)protocol, arg); break;
			case "WD_Struct.QuestReward": ParseQuestReward((WD_Struct.QuestReward)protocol, arg); break;
			case "WD_Struct.HeroPlacementInfo": ParseHeroPlacementInfo((WD_Struct.HeroPlacementInfo)protocol, arg); break;
			case "WD_Struct.SoldierPlacementInfo": ParseSoldierPlacementInfo((WD_Struct.SoldierPlacementInfo)protocol, arg); break;
			case "WD_Struct.RentHeroPlacementInfo": ParseRentHeroPlacementInfo((WD_Struct.RentHeroPlacementInfo)protocol, arg); break;
			case "WD_Struct.StageBattleInfo": ParseStageBattleInfo((WD_Struct.StageBattleInfo)protocol, arg); break;
			case "WD_Struct.GemEquipInfo": ParseGemEquipInfo((WD_Struct.GemEquipInfo)protocol, arg); break;
			case "WD_Struct.LeaderHeroInfo": ParseLeaderHeroInfo((WD_Struct.LeaderHeroInfo)protocol, arg); break;
			case "WD_Struct.AltarHeroInfo": ParseAltarHeroInfo((WD_Struct.AltarHeroInfo)protocol, arg); break;
			case "WD_Struct.FriendInfo": ParseFriendInfo((WD_Struct.FriendInfo)protocol, arg); break;
			case "WD_Struct.FacebookFriendInfo": ParseFacebookFriendInfo((WD_Struct.FacebookFriendInfo)protocol, arg); break;
			case "WD_Struct.FindUserInfo": ParseFindUserInfo((WD_Struct.FindUserInfo)protocol, arg); break;
			case "WD_Struct.BanUserInfo": ParseBanUserInfo((WD_Struct.BanUserInfo)protocol, arg); break;
			case "WD_Struct.VisitHeroInfo": ParseVisitHeroInfo((WD_Struct.VisitHeroInfo)protocol, arg); break;
			case "WD_Struct.ServerVisitHeroInfo": ParseServerVisitHeroInfo((WD_Struct.ServerVisitHeroInfo)protocol, arg); break;
			case "WD_Struct.VisitBuildingInfo": ParseVisitBuildingInfo((WD_Struct.VisitBuildingInfo)protocol, arg); break;
			case "WD_Struct.MessageInfo": ParseMessageInfo((WD_Struct.MessageInfo)protocol, arg); break;
			case "WD_Struct.NewsInfo": ParseNewsInfo((WD_Struct.NewsInfo)protocol, arg); break;
			case "WD_Struct.GiftInfo": ParseGiftInfo((WD_Struct.GiftInfo)protocol, arg); break;
			case "WD_Struct.HeroAchievement": ParseHeroAchievement((WD_Struct.HeroAchievement)protocol, arg); break;
			case "WD_Struct.RecoveryHeroInfo": ParseRecoveryHeroInfo((WD_Struct.RecoveryHeroInfo)protocol, arg); break;
			case "WD_Struct.PlunderResource": ParsePlunderResource((WD_Struct.PlunderResource)protocol, arg); break;
			case "WD_Struct.AttackerReqResultDataInfo": ParseAttackerReqResultDataInfo((WD_Struct.AttackerReqResultDataInfo)protocol, arg); break;
			case "WD_Struct.ServerAddRewardInfo": ParseServerAddRewardInfo((WD_Struct.ServerAddRewardInfo)protocol, arg); break;
			case "WD_Struct.AcquireResourceInfo": ParseAcquireResourceInfo((WD_Struct.AcquireResourceInfo)protocol, arg); break;
			case "WD_Struct.PlunderResourceInfo": ParsePlunderResourceInfo((WD_Struct.PlunderResourceInfo)protocol, arg); break;
			case "WD_Struct.DestroyResourceInfo": ParseDestroyResourceInfo((WD_Struct.DestroyResourceInfo)protocol, arg); break;
			case "WD_Struct.PVPAttackerResultInfo": ParsePVPAttackerResultInfo((WD_Struct.PVPAttackerResultInfo)protocol, arg); break;
			case "WD_Struct.PVPDefenderResultInfo": ParsePVPDefenderResultInfo((WD_Struct.PVPDefenderResultInfo)protocol, arg); break;
			case "WD_Struct.StageResultInfo": ParseStageResultInfo((WD_Struct.StageResultInfo)protocol, arg); break;
			case "WD_Struct.DefenceStageResultInfo": ParseDefenceStageResultInfo((WD_Struct.DefenceStageResultInfo)protocol, arg); break;
			case "WD_Struct.PlunderItemInfo": ParsePlunderItemInfo((WD_Struct.PlunderItemInfo)protocol, arg); break;
			case "WD_Struct.RankingInfo": ParseRankingInfo((WD_Struct.RankingInfo)protocol, arg); break;
			case "WD_Struct.ReqInitCashItemInfo": ParseReqInitCashItemInfo((WD_Struct.ReqInitCashItemInfo)protocol, arg); break;
			case "WD_Struct.ReqVerifyCashItemInfo": ParseReqVerifyCashItemInfo((WD_Struct.ReqVerifyCashItemInfo)protocol, arg); break;
			case "WD_Struct.AckVerifyCashItemInfo": ParseAckVerifyCashItemInfo((WD_Struct.AckVerifyCashItemInfo)protocol, arg); break;
			case "WD_Struct.BattleTurnUserData": ParseBattleTurnUserData((WD_Struct.BattleTurnUserData)protocol, arg); break;
			case "WD_Struct.BattleTurnData": ParseBattleTurnData((WD_Struct.BattleTurnData)protocol, arg); break;
			case "WD_Struct.BattleEventData": ParseBattleEventData((WD_Struct.BattleEventData)protocol, arg); break;
			case "WD_Struct.TotalRankingUserInfo": ParseTotalRankingUserInfo((WD_Struct.TotalRankingUserInfo)protocol, arg); break;
			case "WD_Struct.TimeEventInfo": ParseTimeEventInfo((WD_Struct.TimeEventInfo)protocol, arg); break;
			case "WD_Struct.StageInfo": ParseStageInfo((WD_Struct.StageInfo)protocol, arg); break;
			case "WD_Struct.NpcShop": ParseNpcShop((WD_Struct.NpcShop)protocol, arg); break;
			case "WD_Struct.BooBooPresent": ParseBooBooPresent((WD_Struct.BooBooPresent)protocol, arg); break;
			case "WD_Struct.MiniGameRewardInfo": ParseMiniGameRewardInfo((WD_Struct.MiniGameRewardInfo)protocol, arg); break;
			case "WD_Struct.ChatServerInfo": ParseChatServerInfo((WD_Struct.ChatServerInfo)protocol, arg); break;
			case "WD_Struct.PlunderBDTime": ParsePlunderBDTime((WD_Struct.PlunderBDTime)protocol, arg); break;
			case "WD_Struct.GachaRewardInfo": ParseGachaRewardInfo((WD_Struct.GachaRewardInfo)protocol, arg); break;
			// An id with no case is logged and reported as false; repository_id() is called a
			// second time here only to build the message, and nothing is thrown.
			default: Console.WriteLine("no parser " + protocol.repository_id()); isFindProto = false; break;
		}
		// True only means a case existed for the id. It does not mean an override did anything,
		// because the base handlers below accept every call and only print.
		return isFindProto;
	}
	
	/// <summary>
	/// The shared fallback shape for every handler: it prints the id, ignores arg and returns
	/// normally, so an unhandled message shows up on the console without stopping processing. A
	/// subclass acts on this type only by overriding, and calling base inside an override would
	/// print the same "no parser" text as a truly unknown id.
	/// </summary>
	public virtual void ParseUserBaseInfo(WD_Struct.UserBaseInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// Handlers are also public, so a caller may invoke one directly and skip the switch; in that
	/// case the id printed is whatever the object reports, with no check that it matches this
	/// method.
	/// </summary>
	public virtual void ParseUserDataInfo(WD_Struct.UserDataInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseUserRecordInfo(WD_Struct.UserRecordInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// The object arrives already cast by ProtocolParse, so an override can read TimeData members
	/// without casting again.
	/// </summary>
	public virtual void ParseTimeData(WD_Struct.TimeData protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseUserCommunityInfo(WD_Struct.UserCommunityInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseUserBuilderInfo(WD_Struct.UserBuilderInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseUserEventInfo(WD_Struct.UserEventInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseHeroTeamInfo(WD_Struct.HeroTeamInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseUserHeroTeamInfo(WD_Struct.UserHeroTeamInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseUserEventTutorialInfo(WD_Struct.UserEventTutorialInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// arg is passed by value: when T is a value type an override gets a copy, and changes it makes
	/// to arg are not seen by the caller of ProtocolParse.
	/// </summary>
	public virtual void ParseNetFloatPos(WD_Struct.NetFloatPos protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseItemInfo(WD_Struct.ItemInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// UnitInfo, BunkerUnitInfo and BattleResultUnitInfo each have their own case, so overriding
	/// this method leaves the other two on the logging fallback.
	/// </summary>
	public virtual void ParseUnitInfo(WD_Struct.UnitInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseRegisterItemInfo(WD_Struct.RegisterItemInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseRecruitInfo(WD_Struct.RecruitInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseRegisterBuffInfo(WD_Struct.RegisterBuffInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseGemSlotInfo(WD_Struct.GemSlotInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBuildingInfo(WD_Struct.BuildingInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// ProtocolParse has no try/catch, so an exception thrown by an override of this or any other
	/// handler leaves ProtocolParse without returning a result.
	/// </summary>
	public virtual void ParseHeroInfo(WD_Struct.HeroInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseUserLevelInfo(WD_Struct.UserLevelInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// UserPoint and UserPointInfo are distinct ids with distinct handlers; a subclass that handles
	/// both must override both methods.
	/// </summary>
	public virtual void ParseUserPoint(WD_Struct.UserPoint protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseUserPointInfo(WD_Struct.UserPointInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseSoldierInfo(WD_Struct.SoldierInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseProductResourceInfo(WD_Struct.ProductResourceInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseQuestInfo(WD_Struct.QuestInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBattleUserData(WD_Struct.BattleUserData protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParsePvPRankerUserInfo(WD_Struct.PvPRankerUserInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// BuffInfo, RegisterBuffInfo and ServerBuffInfo are routed separately, and none of them falls
	/// back to another if it is left unoverridden.
	/// </summary>
	public virtual void ParseBuffInfo(WD_Struct.BuffInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseServerBuffInfo(WD_Struct.ServerBuffInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBunkerUnitInfo(WD_Struct.BunkerUnitInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// Routing goes only by the id string, so even if the bunker or resource building types are
	/// related to this one, each reaches only the handler named in its own case.
	/// </summary>
	public virtual void ParseBattleBuildingData(WD_Struct.BattleBuildingData protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBattleBunkerBuildingData(WD_Struct.BattleBunkerBuildingData protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBattleResourceBuildingData(WD_Struct.BattleResourceBuildingData protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBuildingMoveData(WD_Struct.BuildingMoveData protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseUnitMoveData(WD_Struct.UnitMoveData protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBattleResultBuildingInfo(WD_Struct.BattleResultBuildingInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBattleResultUnitInfo(WD_Struct.BattleResultUnitInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBattleHistoryInfo(WD_Struct.BattleHistoryInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBattleResultDataInfo(WD_Struct.BattleResultDataInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// Along with the other reward and acquisition messages such as QuestReward and
	/// AcquireResourceInfo, this runs at most once for each ProtocolParse call; nested data inside
	/// the object is not dispatched automatically.
	/// </summary>
	public virtual void ParseAcquireItemInfo(WD_Struct.AcquireItemInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseCompleteMissionReward(WD_Struct.CompleteMissionReward protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseQuestReward(WD_Struct.QuestReward protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseHeroPlacementInfo(WD_Struct.HeroPlacementInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseSoldierPlacementInfo(WD_Struct.SoldierPlacementInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseRentHeroPlacementInfo(WD_Struct.RentHeroPlacementInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseStageBattleInfo(WD_Struct.StageBattleInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseGemEquipInfo(WD_Struct.GemEquipInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseLeaderHeroInfo(WD_Struct.LeaderHeroInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseAltarHeroInfo(WD_Struct.AltarHeroInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// FriendInfo and FacebookFriendInfo have separate ids; overriding one leaves the other
	/// printing "no parser".
	/// </summary>
	public virtual void ParseFriendInfo(WD_Struct.FriendInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseFacebookFriendInfo(WD_Struct.FacebookFriendInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseFindUserInfo(WD_Struct.FindUserInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBanUserInfo(WD_Struct.BanUserInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseVisitHeroInfo(WD_Struct.VisitHeroInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// The Server-prefixed variant is its own case, separate from ParseVisitHeroInfo, even though
	/// both carry hero visit data by name.
	/// </summary>
	public virtual void ParseServerVisitHeroInfo(WD_Struct.ServerVisitHeroInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseVisitBuildingInfo(WD_Struct.VisitBuildingInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseMessageInfo(WD_Struct.MessageInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseNewsInfo(WD_Struct.NewsInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseGiftInfo(WD_Struct.GiftInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseHeroAchievement(WD_Struct.HeroAchievement protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseRecoveryHeroInfo(WD_Struct.RecoveryHeroInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// PlunderResource, PlunderResourceInfo, PlunderItemInfo and PlunderBDTime are four separate
	/// entries; handling plunder data fully means overriding each one that can arrive.
	/// </summary>
	public virtual void ParsePlunderResource(WD_Struct.PlunderResource protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseAttackerReqResultDataInfo(WD_Struct.AttackerReqResultDataInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseServerAddRewardInfo(WD_Struct.ServerAddRewardInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseAcquireResourceInfo(WD_Struct.AcquireResourceInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParsePlunderResourceInfo(WD_Struct.PlunderResourceInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseDestroyResourceInfo(WD_Struct.DestroyResourceInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// Attacker and defender result messages reach different handlers, so a subclass interested in
	/// both sides overrides this method and ParsePVPDefenderResultInfo.
	/// </summary>
	public virtual void ParsePVPAttackerResultInfo(WD_Struct.PVPAttackerResultInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParsePVPDefenderResultInfo(WD_Struct.PVPDefenderResultInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseStageResultInfo(WD_Struct.StageResultInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseDefenceStageResultInfo(WD_Struct.DefenceStageResultInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParsePlunderItemInfo(WD_Struct.PlunderItemInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseRankingInfo(WD_Struct.RankingInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseReqInitCashItemInfo(WD_Struct.ReqInitCashItemInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// The init, request-verify and acknowledge-verify cash item messages each get their own
	/// handler; nothing here links them or enforces an order between them.
	/// </summary>
	public virtual void ParseReqVerifyCashItemInfo(WD_Struct.ReqVerifyCashItemInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseAckVerifyCashItemInfo(WD_Struct.AckVerifyCashItemInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBattleTurnUserData(WD_Struct.BattleTurnUserData protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// BattleTurnUserData, BattleTurnData and BattleEventData are dispatched independently, and any
	/// order among them comes from the caller's sequence of ProtocolParse calls, not from this
	/// class.
	/// </summary>
	public virtual void ParseBattleTurnData(WD_Struct.BattleTurnData protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBattleEventData(WD_Struct.BattleEventData protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseTotalRankingUserInfo(WD_Struct.TotalRankingUserInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseTimeEventInfo(WD_Struct.TimeEventInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseStageInfo(WD_Struct.StageInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// An unoverridden handler still makes ProtocolParse return true for this id, so callers that
	/// treat false as "unknown message" will not notice that NpcShop is not yet handled.
	/// </summary>
	public virtual void ParseNpcShop(WD_Struct.NpcShop protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseBooBooPresent(WD_Struct.BooBooPresent protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParseMiniGameRewardInfo(WD_Struct.MiniGameRewardInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// Like the others, this receives the same arg instance the caller gave ProtocolParse, so an
	/// override can use it to reach caller-owned context.
	/// </summary>
	public virtual void ParseChatServerInfo(WD_Struct.ChatServerInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	public virtual void ParsePlunderBDTime(WD_Struct.PlunderBDTime protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
	
	/// <summary>
	/// Matches the last case before default. Adding a new message type needs a case above default
	/// with the exact id string plus a virtual method of this same shape; without the case, the new
	/// id logs "no parser" and returns false.
	/// </summary>
	public virtual void ParseGachaRewardInfo(WD_Struct.GachaRewardInfo protocol, T arg)
	{
		Console.WriteLine("no parser " + protocol.repository_id());
	}
}
