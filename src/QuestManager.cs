using System;
using System.Collections.Generic;
using UnityEngine;

using WD_Define;
using WD_Struct;

//-----------------------------------------------------------------
/// <summary>
/// The player's quests, missions and challenges. The lists come from the server (quest list at
/// login, mission list on request); progress is counted here against the QuestCondition rows as
/// the game reports what the player did, and rewards are asked from the server.
/// </summary>
public sealed class QuestManager
{
	//---------------------------------------------------------------
	public delegate void OnDelegateAddQuest(MyQuestInfo kInfo);
	public delegate void OnDelegateCompleteQuest(MyQuestInfo kInfo);
	public delegate void OnDelegateRewardedQuest(int QuestIndex, int iErrorCode);
	public delegate void OnDelegateMissionEffect(QuestInfo kInfo);
	public delegate void OnDelegateMissionEffectItem(int ItemIndex);
	public delegate void OnDelegateMissionEffectHero(HeroInfo kHero);
	//---------------------------------------------------------------
	public OnDelegateAddQuest onAddQuest;
	public OnDelegateAddQuest onAddChallenge;
	public OnDelegateCompleteQuest onCompleteQuest;
	public OnDelegateCompleteQuest onCompleteMission;
	public OnDelegateCompleteQuest onCompleteChallenge;
	public OnDelegateRewardedQuest onRewardedQuest;
	public OnDelegateRewardedQuest onRewardedMission;
	public OnDelegateRewardedQuest onRewardedChallenge;
	public OnDelegateMissionEffect onMissionEffect;
	public OnDelegateMissionEffectItem onMissionEffectItem;
	public OnDelegateMissionEffectHero onMissionEffectHero;

	// every quest held, by quest index
	public Dictionary<int, MyQuestInfo> MyQuestList = new Dictionary<int, MyQuestInfo>();
	public List<MyQuestInfo> MyQuestList_Normal = new List<MyQuestInfo>();
	public List<MyQuestInfo> MyQuestList_Mission = new List<MyQuestInfo>();
	public List<MyQuestInfo> MyQuestList_Challenge = new List<MyQuestInfo>();
	public Dictionary<int, bool> MyQuestList_AlreadyShowChallenge = new Dictionary<int, bool>();
	public List<string> MyAchievementList = new List<string>();

	public QuestInfo MyQuestDayBonus = new QuestInfo();
	public QuestInfo MyQuestWeekBonus = new QuestInfo();
	public QuestInfo MyQuestMonthBonus = new QuestInfo();

	public bool IsLoadedMyQuestList;
	public bool IsConfirmQuestList;
	// a reward request is waiting for its answer
	public bool IsRequestServer;

	// quests rewarded since the list was loaded; the server drops them from later lists
	private HashSet<int> RewardedQuests = new HashSet<int>();
	private bool IsCheckReserved;
	//---------------------------------------------------------------
	public static QuestManager Instance { get { return GlobalData.Instance.mQuestManager; } }
	//---------------------------------------------------------------
	public QuestManager()
	{
	}
	//---------------------------------------------------------------
	/// <summary>
	/// Adds the quest, or updates the one held under the same index. It goes to the list of its
	/// table category; bIsMission marks quests that came in the mission list.
	/// </summary>
	public MyQuestInfo AddQuest(QuestInfo kQuest, bool bIsNew = true, bool bIsMission = false)
	{
		MyQuestInfo kInfo;
		if (MyQuestList.TryGetValue(kQuest.m_QuestIndex, out kInfo) == false)
		{
			kInfo = new MyQuestInfo();
			MyQuestList.Add(kQuest.m_QuestIndex, kInfo);
		}
		kInfo.mQuestInfo.CopyFrom(kQuest);
		kInfo.bIsNew = bIsNew;
		kInfo.bSentAccept = false;

		var kCondition = TableManager.GetQuestCondition(kQuest.m_QuestIndex);
		if (kCondition != null && Enum.IsDefined(typeof(QUEST_CONDITION), kCondition.QuestType))
			kInfo.Condition = (QUEST_CONDITION)Enum.Parse(typeof(QUEST_CONDITION), kCondition.QuestType);
		else
			kInfo.Condition = QUEST_CONDITION.QT_MAX;

		QUEST_CATEGORY eCategory = GetCategory(kQuest.m_QuestIndex);
		kInfo.bIsMissionQuest = bIsMission || IsMissionCategory(eCategory);

		if (kInfo.bIsMissionQuest)
		{
			if (MyQuestList_Mission.Contains(kInfo) == false) MyQuestList_Mission.Add(kInfo);
		}
		else if (eCategory == QUEST_CATEGORY.eQUEST_CHALLENGE)
		{
			if (MyQuestList_Challenge.Contains(kInfo) == false) MyQuestList_Challenge.Add(kInfo);
			if (onAddChallenge != null) onAddChallenge(kInfo);
		}
		else
		{
			if (MyQuestList_Normal.Contains(kInfo) == false) MyQuestList_Normal.Add(kInfo);
			if (onAddQuest != null) onAddQuest(kInfo);
		}

		// a quest held in the completed state has already been told to the server side
		kInfo.bSentComplete = kInfo.mQuestInfo.eState != QUEST_STATE.eQUESTSTATE_DOING;
		if (kInfo.mQuestInfo.eState == QUEST_STATE.eQUESTSTATE_REWARDED)
			RewardedQuests.Add(kQuest.m_QuestIndex);

		return kInfo;
	}
	//---------------------------------------------------------------
	/// <summary>
	/// Counts what the player just did toward every quest in progress whose condition row has
	/// this type. iIndex is the building, hero, soldier, item, buff or stage the action was about
	/// (0 when none); a row naming one only counts that one. iValue is the amount done, or for
	/// the level conditions the level reached. QT_MAX re-checks the conditions that follow the
	/// player's state (levels and buildings).
	/// </summary>
	public void CheckAllQuestCondition(QUEST_CONDITION eCondition, int iIndex, int iValue = 1)
	{
		List<MyQuestInfo> kCompleted = new List<MyQuestInfo>();

		foreach (MyQuestInfo kInfo in AllQuests())
		{
			if (kInfo.mQuestInfo.eState != QUEST_STATE.eQUESTSTATE_DOING)
				continue;

			var kRow = TableManager.GetQuestCondition(kInfo.mQuestInfo.m_QuestIndex);
			if (kRow == null)
				continue;

			if (eCondition == QUEST_CONDITION.QT_MAX)
			{
				if (IsStateCondition(kInfo.Condition) == false)
					continue;
				kInfo.mQuestInfo.m_ValueCount = GetStateValue(kInfo.Condition, kRow, kInfo.mQuestInfo.m_ValueCount);
			}
			else
			{
				if (kInfo.Condition != eCondition || IsMatchedTarget(eCondition, kRow, iIndex) == false)
					continue;
				kInfo.mQuestInfo.m_ValueCount = GetProgressValue(eCondition, kRow, kInfo.mQuestInfo.m_ValueCount, iIndex, iValue);
			}

			if (kInfo.mQuestInfo.m_ValueCount >= kRow.AllCount)
			{
				kInfo.mQuestInfo.m_ValueCount = kRow.AllCount;
				kInfo.mQuestInfo.eState = QUEST_STATE.eQUESTSTATE_COMPLETED;
				kCompleted.Add(kInfo);
			}
		}

		foreach (MyQuestInfo kInfo in kCompleted)
			OnQuestCompleted(kInfo);
	}
	//---------------------------------------------------------------
	private bool IsStateCondition(QUEST_CONDITION eCondition)
	{
		return eCondition == QUEST_CONDITION.QT_USER_LEVEL_AMOUNT
			|| eCondition == QUEST_CONDITION.QT_BUILDING_LEVEL_AMOUNT
			|| eCondition == QUEST_CONDITION.QT_ALLBUILDINGLEVEL
			|| eCondition == QUEST_CONDITION.QT_SOLDIER_LEVEL_AMOUNT;
	}
	//---------------------------------------------------------------
	private int GetProgressValue(QUEST_CONDITION eCondition, TBL.WD_Quest.QuestCondition.Values kRow, int iCurrent, int iIndex, int iValue)
	{
		if (IsStateCondition(eCondition))
			return GetStateValue(eCondition, kRow, iCurrent);
		switch (eCondition)
		{
		case QUEST_CONDITION.QT_HERO_TRANSCENDENCE_AMOUNT:
			// the level reached counts when it reaches the row's level
			if (iValue < kRow.Level) return iCurrent;
			return iCurrent + 1;
		case QUEST_CONDITION.QT_STAGE_CLEAR:
			return kRow.AllCount;
		case QUEST_CONDITION.QT_STAGE_WIN_AMOUNT:
		case QUEST_CONDITION.QT_SOLDIER_LEVEL_SKILL:
			// one win or one skill learned per call
			return iCurrent + 1;
		default:
			return iCurrent + iValue;
		}
	}
	//---------------------------------------------------------------
	/// <summary>
	/// The value of a condition that follows the player's state: the user level, the number of
	/// own buildings at the row's level, or the level of the row's soldier.
	/// </summary>
	private int GetStateValue(QUEST_CONDITION eCondition, TBL.WD_Quest.QuestCondition.Values kRow, int iCurrent)
	{
		switch (eCondition)
		{
		case QUEST_CONDITION.QT_USER_LEVEL_AMOUNT:
			return UserDataManager.Instance.GetLevel();
		case QUEST_CONDITION.QT_BUILDING_LEVEL_AMOUNT:
		case QUEST_CONDITION.QT_ALLBUILDINGLEVEL:
		{
			int iCount = 0;
			foreach (BuildingInfo kBuilding in UserDataManager.Instance.MyBuildingList.elementVector)
			{
				if (kBuilding.m_eBuildingState == BUILDING_STATE.BS_BUILD)
					continue;
				if (eCondition == QUEST_CONDITION.QT_BUILDING_LEVEL_AMOUNT && IsMatchedTarget(eCondition, kRow, kBuilding.m_nBuildingIndex) == false)
					continue;
				var kTable = TableManager.GetBuildingInfo(kBuilding.m_nBuildingIndex);
				if (kTable == null || kTable.BuildingLevel < kRow.Level)
					continue;
				iCount++;
			}
			return iCount;
		}
		case QUEST_CONDITION.QT_SOLDIER_LEVEL_AMOUNT:
		{
			foreach (SoldierInfo kSoldier in UserDataManager.Instance.MySoldierList.elementVector)
			{
				if (kRow.SoldierIndex > 0 && kSoldier.m_nUnitIndex != kRow.SoldierIndex)
					continue;
				if (kSoldier.m_byLevel >= kRow.Level)
					return kRow.AllCount;
			}
			return iCurrent;
		}
		}
		return iCurrent;
	}
	//---------------------------------------------------------------
	/// <summary>
	/// A row that names no target (0 or -1) takes any; otherwise the index must be the one named.
	/// Hero rows with a class take only heroes of that class or above.
	/// </summary>
	private bool IsMatchedTarget(QUEST_CONDITION eCondition, TBL.WD_Quest.QuestCondition.Values kRow, int iIndex)
	{
		switch (eCondition)
		{
		case QUEST_CONDITION.QT_BUILDING_LEVEL_AMOUNT:
		case QUEST_CONDITION.QT_GEM_EQUIPMENT_BUILDING_AMOUNT:
			return kRow.BuildingIndex <= 0 || IsSameBuilding(kRow.BuildingIndex, iIndex);
		case QUEST_CONDITION.QT_HERO_GET_AMOUNT:
		case QUEST_CONDITION.QT_HERO_COMBINATION_AMOUNT:
		case QUEST_CONDITION.QT_HERO_EVOLUTION_AMOUNT:
		case QUEST_CONDITION.QT_HERO_DISMANTLE_AMOUNT:
		case QUEST_CONDITION.QT_HERO_TRANSCENDENCE_AMOUNT:
		case QUEST_CONDITION.QT_HERO_STRENGTH_AMOUNT:
		case QUEST_CONDITION.QT_GEM_EQUIPMENT_HERO_AMOUNT:
			if (kRow.HeroIndex > 0 && kRow.HeroIndex != iIndex)
				return false;
			if (kRow.Class > 0)
			{
				var kHero = TableManager.GetHeroBase(iIndex);
				if (kHero == null || kHero.Class < kRow.Class)
					return false;
			}
			return true;
		case QUEST_CONDITION.QT_SOLDIER_MAKE_AMOUNT:
		case QUEST_CONDITION.QT_SOLDIER_LEVEL_SKILL:
		case QUEST_CONDITION.QT_SOLDIER_LEVEL_AMOUNT:
			return kRow.SoldierIndex <= 0 || kRow.SoldierIndex == iIndex;
		case QUEST_CONDITION.QT_ITEM_SALES_AMOUNT:
		case QUEST_CONDITION.QT_ITEM_MAKE_AMOUNT:
			return kRow.ItemIndex <= 0 || kRow.ItemIndex == iIndex;
		case QUEST_CONDITION.QT_BUFF_AMOUNT:
			return kRow.BuffIndex <= 0 || kRow.BuffIndex == iIndex;
		case QUEST_CONDITION.QT_STAGE_CLEAR:
			return kRow.StageIndex <= 0 || kRow.StageIndex == iIndex;
		case QUEST_CONDITION.QT_STAGE_WIN_AMOUNT:
			// the index is the stage's difficulty
			return kRow.StagelLevel <= 0 || kRow.StagelLevel == iIndex;
		}
		return true;
	}
	//---------------------------------------------------------------
	// A row names a building by its table index or by its base building index.
	private bool IsSameBuilding(int iRowBuilding, int iBuildingIndex)
	{
		if (iRowBuilding == iBuildingIndex)
			return true;
		var kTable = TableManager.GetBuildingInfo(iBuildingIndex);
		return kTable != null && kTable.BaseBuilding_Index == iRowBuilding;
	}
	//---------------------------------------------------------------
	private void OnQuestCompleted(MyQuestInfo kInfo)
	{
		kInfo.bSentComplete = true;

		if (kInfo.bIsMissionQuest)
		{
			CheckMissionBonus();
			if (onCompleteMission != null) onCompleteMission(kInfo);
		}
		else if (GetCategory(kInfo.mQuestInfo.m_QuestIndex) == QUEST_CATEGORY.eQUEST_CHALLENGE)
		{
			if (onCompleteChallenge != null) onCompleteChallenge(kInfo);
		}
		else
		{
			if (onCompleteQuest != null) onCompleteQuest(kInfo);
		}
	}
	//---------------------------------------------------------------
	/// <summary>
	/// A period bonus becomes claimable once every mission of its period is done.
	/// </summary>
	private void CheckMissionBonus()
	{
		CheckMissionBonus(MyQuestDayBonus, QUEST_CATEGORY.eMISSION_DAILY);
		CheckMissionBonus(MyQuestWeekBonus, QUEST_CATEGORY.eMISSION_WEEK);
		CheckMissionBonus(MyQuestMonthBonus, QUEST_CATEGORY.eMISSION_MONTH);
	}

	private void CheckMissionBonus(QuestInfo kBonus, QUEST_CATEGORY eCategory)
	{
		if (kBonus == null || kBonus.m_QuestIndex <= 0 || kBonus.eState != QUEST_STATE.eQUESTSTATE_DOING)
			return;

		int iCount = 0;
		foreach (MyQuestInfo kInfo in MyQuestList_Mission)
		{
			if (GetCategory(kInfo.mQuestInfo.m_QuestIndex) != eCategory)
				continue;
			if (kInfo.mQuestInfo.eState == QUEST_STATE.eQUESTSTATE_DOING)
				return;
			iCount++;
		}

		if (iCount > 0)
			kBonus.eState = QUEST_STATE.eQUESTSTATE_COMPLETED;
	}
	//---------------------------------------------------------------
	/// <summary>
	/// Re-checks the state conditions and the quests that may have opened. While the list or the
	/// buildings (let go on leaving the town) are not loaded, or a tutorial runs, the check waits
	/// for Update2.
	/// </summary>
	public void CheckQuest()
	{
		if (IsLoadedMyQuestList == false || GlobalData.Instance.IsTutorialPlaying || UserDataManager.Instance.MyBuildingList == null)
		{
			IsCheckReserved = true;
			return;
		}
		IsCheckReserved = false;

		CheckAllQuestCondition(QUEST_CONDITION.QT_MAX, 0, 0);
		CheckNewQuests();
	}
	//---------------------------------------------------------------
	public void Update2()
	{
		if (IsCheckReserved && IsLoadedMyQuestList && GlobalData.Instance.IsTutorialPlaying == false)
			CheckQuest();
	}
	//---------------------------------------------------------------
	/// <summary>
	/// Registers with the server every normal quest and challenge that the player does not hold
	/// yet and whose needs the player now meets: the previous quest rewarded, the user level and
	/// the building.
	/// </summary>
	public void CheckNewQuests()
	{
		if (IsLoadedMyQuestList == false)
			return;

		foreach (TBL.WD_Quest.QuestBase.Values kBase in TBL.WD_Quest.QuestBase.list)
		{
			if (MyQuestList.ContainsKey(kBase.QuestIndex) || RewardedQuests.Contains(kBase.QuestIndex))
				continue;

			QUEST_CATEGORY eCategory = GetCategory(kBase.QuestIndex);
			if (eCategory != QUEST_CATEGORY.eQUEST_NORMAL && eCategory != QUEST_CATEGORY.eQUEST_CHALLENGE)
				continue;

			if (IsOpenedQuest(kBase))
				ReqRegisterQuest(kBase.QuestIndex);
		}
	}

	private HashSet<int> RegisterRequested = new HashSet<int>();

	private bool IsOpenedQuest(TBL.WD_Quest.QuestBase.Values kBase)
	{
		if (kBase.Need_PrevQuest_Index > 0 && IsRewardQuest(kBase.Need_PrevQuest_Index) == false)
			return false;
		if (kBase.Need_UserLevel > UserDataManager.Instance.GetLevel())
			return false;
		if (kBase.Need_BuildingIndex > 0)
		{
			bool bHave = false;
			foreach (BuildingInfo kBuilding in UserDataManager.Instance.MyBuildingList.elementVector)
			{
				if (kBuilding.m_eBuildingState != BUILDING_STATE.BS_BUILD && IsSameBuilding(kBase.Need_BuildingIndex, kBuilding.m_nBuildingIndex))
				{
					bHave = true;
					break;
				}
			}
			if (bHave == false)
				return false;
		}
		return true;
	}
	//---------------------------------------------------------------
	/// <summary>
	/// Tells the listeners about completed missions they have not heard of yet.
	/// </summary>
	public void CheckNewMission()
	{
		foreach (MyQuestInfo kInfo in MyQuestList_Mission.ToArray())
		{
			if (kInfo.mQuestInfo.eState == QUEST_STATE.eQUESTSTATE_COMPLETED && kInfo.bSentComplete == false)
				OnQuestCompleted(kInfo);
		}
	}
	//---------------------------------------------------------------
	/// <summary>
	/// True when the quest has been rewarded: held in the rewarded state, rewarded in this
	/// session, or the prerequisite of a quest held now.
	/// </summary>
	public bool IsRewardQuest(int iQuestIndex)
	{
		MyQuestInfo kInfo;
		if (MyQuestList.TryGetValue(iQuestIndex, out kInfo))
			return kInfo.mQuestInfo.eState == QUEST_STATE.eQUESTSTATE_REWARDED;

		if (RewardedQuests.Contains(iQuestIndex))
			return true;

		foreach (int iHeld in MyQuestList.Keys)
		{
			TBL.WD_Quest.QuestBase.Values kBase;
			int iPrev = iHeld;
			int iGuard = 0;
			while (TBL.WD_Quest.QuestBase.map.TryGetValue(iPrev, out kBase) && kBase.Need_PrevQuest_Index > 0 && iGuard++ < 1000)
			{
				iPrev = kBase.Need_PrevQuest_Index;
				if (iPrev == iQuestIndex)
					return true;
			}
		}
		return false;
	}
	//---------------------------------------------------------------
	public void SetAllQuestReadFlag()
	{
		foreach (MyQuestInfo kInfo in MyQuestList.Values)
			kInfo.bIsNew = false;
	}
	//---------------------------------------------------------------
	public void DeleteMissionList()
	{
		foreach (MyQuestInfo kInfo in MyQuestList_Mission)
			MyQuestList.Remove(kInfo.mQuestInfo.m_QuestIndex);
		MyQuestList_Mission.Clear();
	}
	//---------------------------------------------------------------
	public void ClearAll()
	{
		MyQuestList.Clear();
		MyQuestList_Normal.Clear();
		MyQuestList_Mission.Clear();
		MyQuestList_Challenge.Clear();
		MyQuestList_AlreadyShowChallenge.Clear();
		MyAchievementList.Clear();
		RewardedQuests.Clear();
		RegisterRequested.Clear();

		MyQuestDayBonus = new QuestInfo();
		MyQuestWeekBonus = new QuestInfo();
		MyQuestMonthBonus = new QuestInfo();

		IsLoadedMyQuestList = false;
		IsConfirmQuestList = false;
		IsRequestServer = false;
		IsCheckReserved = false;

		ClearDelegates();
	}
	//---------------------------------------------------------------
	public void ClearDelegates()
	{
		onAddQuest = null;
		onAddChallenge = null;
		onCompleteQuest = null;
		onCompleteMission = null;
		onCompleteChallenge = null;
		onRewardedQuest = null;
		onRewardedMission = null;
		onRewardedChallenge = null;
		onMissionEffect = null;
		onMissionEffectItem = null;
		onMissionEffectHero = null;
	}
	//---------------------------------------------------------------
	/// <summary>
	/// Quest counts of a PvP battle the player attacked in: defending heroes killed, the city hall
	/// and the storehouses destroyed.
	/// </summary>
	public void DoPvPBattleQuestAttacker(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK kResult)
	{
		CountPvPBattle(TeamType.Defender, true);
	}

	/// <summary>
	/// Quest counts of a PvP battle the player defended in: attacking heroes killed.
	/// </summary>
	public void DoPvPBattleQuestDefender(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF kResult)
	{
		CountPvPBattle(TeamType.Attacker, false);
	}

	private void CountPvPBattle(TeamType eEnemy, bool bCountBuildings)
	{
		if (EntityMaster.Instance == null)
			return;

		int iHeroKill = 0;
		BetterList<EntitySystem.Entity> kHeros = EntityMaster.Instance.GetTeamHeros(eEnemy);
		for (int i = 0; i < kHeros.size; ++i)
		{
			if (kHeros[i].IsAlive() == false)
				iHeroKill++;
		}
		if (iHeroKill > 0)
			CheckAllQuestCondition(QUEST_CONDITION.QT_PVP_DFENCEHEROKILL_AMOUNT, 0, iHeroKill);

		if (bCountBuildings == false)
			return;

		int iCityHall = 0;
		int iStorage = 0;
		BetterList<DefaultBuilding> kBuildings = EntityMaster.Instance.UpdateBuildings;
		for (int i = 0; i < kBuildings.size; ++i)
		{
			DefaultBuilding kBuilding = kBuildings[i];
			if (kBuilding == null || kBuilding.Team != eEnemy || kBuilding.IsAlive())
				continue;
			if (kBuilding.Type == BUILDING_TYPE.BT_CITYHALL) iCityHall++;
			if (kBuilding.Type == BUILDING_TYPE.BT_STOREHOUSE) iStorage++;
		}
		if (iCityHall > 0)
			CheckAllQuestCondition(QUEST_CONDITION.QT_PVP_CITYHALLDESTROY_AMOUNT, 0, iCityHall);
		if (iStorage > 0)
			CheckAllQuestCondition(QUEST_CONDITION.QT_PVP_STORAGEDESTROY_AMOUNT, 0, iStorage);
	}
	//---------------------------------------------------------------
	// Network
	//---------------------------------------------------------------
	private void ReqRegisterQuest(int iQuestIndex)
	{
		if (RegisterRequested.Add(iQuestIndex) == false)
			return;

		AsyncSocketBase.Send_Process send_proc = delegate (AsyncSocketBase.Recv_Process onRecv)
		{
			WD_ProtocolTown.CGS_REGISTER_QUEST_REQ kReq = WD_ProtocolTown.CGS_REGISTER_QUEST_REQ.CreateInstance();
			kReq.m_QuestIndex = iQuestIndex;
			AsyncSocket.Instance.Send(kReq, onRecv);
		};

		AsyncSocketBase.Recv_Process recv_proc = delegate (object protocol)
		{
			ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
			if (kProtocol.repository_id() == "WD_ProtocolTown.GSC_REGISTER_QUEST_ACK")
			{
				WD_ProtocolTown.GSC_REGISTER_QUEST_ACK kAck = kProtocol as WD_ProtocolTown.GSC_REGISTER_QUEST_ACK;
				// an answer that names no quest registers the one asked for, in progress
				if (kAck.m_kQuestInfo.m_QuestIndex <= 0)
					kAck.m_kQuestInfo.m_QuestIndex = iQuestIndex;
				MyQuestInfo kInfo = AddQuest(kAck.m_kQuestInfo, true);
				kInfo.bSentAccept = true;
				// what was done before the quest opened may already fulfil it
				CheckAllQuestCondition(QUEST_CONDITION.QT_MAX, 0, 0);
			}
			else if (kProtocol.repository_id() == "WD_ProtocolTown.GSC_REGISTER_QUEST_NAK")
			{
				WD_ProtocolTown.GSC_REGISTER_QUEST_NAK kNak = kProtocol as WD_ProtocolTown.GSC_REGISTER_QUEST_NAK;
				if (Debug.isDebugBuild)
					Debug.LogWarning("QuestManager register quest " + iQuestIndex + " error " + kNak.m_wErrorCode);
			}
		};

		AsyncSocketBase.Error_Process error_proc = delegate (Exception error)
		{
			RegisterRequested.Remove(iQuestIndex);
		};

		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	//---------------------------------------------------------------
	/// <summary>
	/// Asks the reward of a completed quest or challenge. On success a quest leaves its list (a
	/// challenge stays, rewarded) and the new totals are taken over.
	/// </summary>
	public void ReqRewardQuest(QuestInfo kQuest)
	{
		if (kQuest == null || IsRequestServer)
			return;
		if (kQuest.eState != QUEST_STATE.eQUESTSTATE_COMPLETED)
			return;

		int iQuestIndex = kQuest.m_QuestIndex;
		bool bChallenge = GetCategory(iQuestIndex) == QUEST_CATEGORY.eQUEST_CHALLENGE;
		IsRequestServer = true;

		AsyncSocketBase.Send_Process send_proc = delegate (AsyncSocketBase.Recv_Process onRecv)
		{
			WD_ProtocolTown.CGS_REWARD_QUEST_REQ kReq = WD_ProtocolTown.CGS_REWARD_QUEST_REQ.CreateInstance();
			kReq.m_QuestIndex = iQuestIndex;
			AsyncSocket.Instance.Send(kReq, onRecv);
		};

		AsyncSocketBase.Recv_Process recv_proc = delegate (object protocol)
		{
			ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
			int iErrorCode = -1;
			if (kProtocol.repository_id() == "WD_ProtocolTown.GSC_REWARD_QUEST_ACK")
			{
				WD_ProtocolTown.GSC_REWARD_QUEST_ACK kAck = kProtocol as WD_ProtocolTown.GSC_REWARD_QUEST_ACK;
				iErrorCode = 0;
				OnRewarded(iQuestIndex);
				GiveRewardItem(iQuestIndex);
				UserDataManager.Instance.SetUserPoint(kAck.kTotalPoint, false);
			}
			else if (kProtocol.repository_id() == "WD_ProtocolTown.GSC_REWARD_QUEST_NAK")
			{
				iErrorCode = (kProtocol as WD_ProtocolTown.GSC_REWARD_QUEST_NAK).m_wErrorCode;
			}
			else
			{
				return;
			}
			IsRequestServer = false;

			if (bChallenge)
			{
				if (onRewardedChallenge != null) onRewardedChallenge(iQuestIndex, iErrorCode);
			}
			else
			{
				if (onRewardedQuest != null) onRewardedQuest(iQuestIndex, iErrorCode);
			}

			if (iErrorCode == 0)
				CheckNewQuests();
		};

		AsyncSocketBase.Error_Process error_proc = delegate (Exception error)
		{
			IsRequestServer = false;
		};

		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	//---------------------------------------------------------------
	public void ReqRewardMission(QuestInfo kMission)
	{
		if (kMission == null || kMission.eState != QUEST_STATE.eQUESTSTATE_COMPLETED)
			return;
		ReqRewardMission(kMission, false);
	}

	/// <summary>
	/// Asks the reward of a period bonus (all missions of a day, week or month done).
	/// </summary>
	public void ReqRewardMissionBonus(QuestInfo kBonus)
	{
		if (kBonus == null || kBonus.m_QuestIndex <= 0 || kBonus.eState == QUEST_STATE.eQUESTSTATE_REWARDED)
			return;
		ReqRewardMission(kBonus, true);
	}

	private void ReqRewardMission(QuestInfo kMission, bool bBonus)
	{
		if (IsRequestServer)
			return;

		int iQuestIndex = kMission.m_QuestIndex;
		IsRequestServer = true;

		AsyncSocketBase.Send_Process send_proc = delegate (AsyncSocketBase.Recv_Process onRecv)
		{
			WD_ProtocolTown.CGS_REWARD_MISSION_REQ kReq = WD_ProtocolTown.CGS_REWARD_MISSION_REQ.CreateInstance();
			kReq.m_QuestIndex = iQuestIndex;
			AsyncSocket.Instance.Send(kReq, onRecv);
		};

		AsyncSocketBase.Recv_Process recv_proc = delegate (object protocol)
		{
			ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
			int iErrorCode = -1;
			bool bBonusEffect = false;
			if (kProtocol.repository_id() == "WD_ProtocolTown.GSC_REWARD_MISSION_ACK")
			{
				WD_ProtocolTown.GSC_REWARD_MISSION_ACK kAck = kProtocol as WD_ProtocolTown.GSC_REWARD_MISSION_ACK;
				iErrorCode = 0;
				kMission.eState = QUEST_STATE.eQUESTSTATE_REWARDED;
				if (bBonus == false)
					OnRewarded(iQuestIndex);
				UserDataManager.Instance.SetUserPoint(kAck.kTotalPoint, false);

				if (kAck.m_kHeroInfo != null && kAck.m_kHeroInfo.m_nUnitDBKey > 0)
				{
					UserDataManager.Instance.AddHyHeroList(kAck.m_kHeroInfo);
					if (onMissionEffectHero != null) onMissionEffectHero(kAck.m_kHeroInfo);
				}
				else if (kAck.m_nItemIndex > 0)
				{
					UserDataManager.Instance.AddMyStoreHouseItemList(kAck.m_nItemIndex, 1);
					if (onMissionEffectItem != null) onMissionEffectItem(kAck.m_nItemIndex);
				}
				else if (bBonus)
				{
					// shown after onRewardedMission, whose window is the selected mission's
					bBonusEffect = true;
				}
			}
			else if (kProtocol.repository_id() == "WD_ProtocolTown.GSC_REWARD_MISSION_NAK")
			{
				iErrorCode = (kProtocol as WD_ProtocolTown.GSC_REWARD_MISSION_NAK).m_wErrorCode;
			}
			else
			{
				return;
			}
			IsRequestServer = false;

			if (onRewardedMission != null) onRewardedMission(iQuestIndex, iErrorCode);
			if (bBonusEffect && onMissionEffect != null) onMissionEffect(kMission);
		};

		AsyncSocketBase.Error_Process error_proc = delegate (Exception error)
		{
			IsRequestServer = false;
		};

		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	//---------------------------------------------------------------
	// A rewarded quest leaves the normal list; missions and challenges stay, shown as rewarded.
	private void OnRewarded(int iQuestIndex)
	{
		RewardedQuests.Add(iQuestIndex);

		MyQuestInfo kInfo;
		if (MyQuestList.TryGetValue(iQuestIndex, out kInfo) == false)
			return;

		kInfo.mQuestInfo.eState = QUEST_STATE.eQUESTSTATE_REWARDED;
		if (kInfo.bIsMissionQuest || MyQuestList_Challenge.Contains(kInfo))
			return;

		MyQuestList.Remove(iQuestIndex);
		MyQuestList_Normal.Remove(kInfo);
	}

	// The item of the reward row goes to the storehouse; the resources come with the totals.
	private void GiveRewardItem(int iQuestIndex)
	{
		var kReward = TableManager.GetQuestReward(iQuestIndex);
		if (kReward == null || kReward.Reward_Item <= 0)
			return;
		UserDataManager.Instance.AddMyStoreHouseItemList(kReward.Reward_Item, Math.Max(1, kReward.Reward_Item_Count));
	}
	//---------------------------------------------------------------
	private IEnumerable<MyQuestInfo> AllQuests()
	{
		List<MyQuestInfo> kAll = new List<MyQuestInfo>(MyQuestList_Normal);
		kAll.AddRange(MyQuestList_Challenge);
		kAll.AddRange(MyQuestList_Mission);
		return kAll;
	}

	private QUEST_CATEGORY GetCategory(int iQuestIndex)
	{
		TBL.WD_Quest.QuestBase.Values kBase;
		if (TBL.WD_Quest.QuestBase.map.TryGetValue(iQuestIndex, out kBase) == false)
			return QUEST_CATEGORY.eQUEST_MAX;
		return TableManager.GetQuestCategory(iQuestIndex);
	}

	private static bool IsMissionCategory(QUEST_CATEGORY eCategory)
	{
		return eCategory == QUEST_CATEGORY.eMISSION_DAILY
			|| eCategory == QUEST_CATEGORY.eMISSION_WEEK
			|| eCategory == QUEST_CATEGORY.eMISSION_MONTH;
	}
}
