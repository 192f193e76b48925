using System;
using System.Collections.Generic;

using UnityEngine;
using TBL;
using WD_Define;
using WD_Struct;
using WD_GuildStruct;

using TableBuildingInfo = TBL.WD_Building.BuildingInfo;
using BuildingBase = TBL.WD_Building.BuildingBase;
using HeroBase = TBL.WD_Hero.HeroBase;
using HeroTypeClass = TBL.WD_HeroCombination.HeroTypeClass;
using TableItemInfo = TBL.WD_Item.ItemInfo;
using Stage_Easy = TBL.WD_Stage.Stage_Easy;
using Stage_Normal = TBL.WD_Stage.Stage_Normal;
using Stage_Hard = TBL.WD_Stage.Stage_Hard;

/// <summary>
/// A plain class rather than a MonoBehaviour. It has no constructor and no static instance of its
/// own; the object in use is the one GlobalData holds. Every collection field starts as an empty
/// container, so lookups over them work before any server data arrives.
/// </summary>
public sealed class UserDataManager
{
    #region Public Field

    #region Structure Value
    /// <summary>
    /// Holds the stored nickname and the user DB key. GetMyNick, GetMyRealNick and GetUserDBKey
    /// read from here.
    /// </summary>
    public UserBaseInfo MyBaseInfo              = new UserBaseInfo();
    /// <summary>
    /// Currency and level setters replace this reference with a new object through SetMyData.
    /// SetMyCapital, SetHonor, SetStoreLevel, SetMyLevel and the leader and shield-count methods
    /// instead write fields of the current object in place.
    /// </summary>
    public UserDataInfo MyDataInfo              = new UserDataInfo();
    public RankingInfo MyRankingInfo            = new RankingInfo();
    public UserCommunityInfo MyCommunityInfo    = new UserCommunityInfo();
    public UserEventInfo MyEventInfo            = new UserEventInfo();

    /// <summary>
    /// Holds one entry per cleared stage, keyed by m_nStageIndex. IsClearStage treats presence
    /// alone as cleared, and UpdateStageBattleInfo adds an entry only when none has that stage
    /// index.
    /// </summary>
    public StageBattleInfoList MyStageList      = new StageBattleInfoList();
    public StageInfoList MyStageAchieveStarList = new StageInfoList();
    public LongList MyThemeRewardedList         = new LongList();
    /// <summary>
    /// AddUnlock keeps this list free of duplicates and of values at or below zero. ClearData
    /// empties it.
    /// </summary>
    public List<short> MyUnlockList             = new List<short>();

    public UserRecordInfo MyRecordInfo          = new UserRecordInfo();

    /// <summary>
    /// The central building list. Each entry carries a table row index (m_nBuildingIndex), a DB
    /// key, a state, an altar hero identity, gem slots and a position. Altar slot numbers are
    /// positions among altars in this list's order, and the storehouse and city-hall queries answer
    /// from the first matching entry.
    /// </summary>
    public UserBuildingList MyBuildingList      = new UserBuildingList();
    public UserBuildingList MyBuildObstacleList = new UserBuildingList();
    public UserBuildingList MyAltarBuildingList = new UserBuildingList();

    public Dictionary<long, ItemInfoList> UserProductBuildingDict = new Dictionary<long, ItemInfoList>();

    /// <summary>
    /// Storehouse stock as ItemInfo entries with an item index and a count. The add methods merge
    /// entries by index. The delete methods remove an entry once its count reaches zero or below.
    /// GetMyItemCount sums the counts to compare against the warehouse slot limit.
    /// </summary>
    public ItemInfoList MyStoreHouseItemList    = new ItemInfoList();
    /// <summary>
    /// ClearData empties this list together with MyStoreHouseItemList.
    /// </summary>
    public List<StoreItemViewController> _StoreHouseItemViewList = new List<StoreItemViewController>();

    /// <summary>
    /// Owned heroes. m_nUnitDBKey identifies one hero; m_nUnitIndex is its table row, and several
    /// owned heroes can share it. Lookups by unit index therefore return the first match in list
    /// order.
    /// </summary>
    public UserHeroList MyHeroList              = new UserHeroList();
    /// <summary>
    /// AddMyHeroAchievementList and MaxMyHeroAchievementList do nothing while this list is empty,
    /// so entries are added only after it already holds some.
    /// </summary>
    public HeroAchievementList MyHeroAchievementList = new HeroAchievementList();

    /// <summary>
    /// One SoldierInfo per unit index. m_nCount is the stock and m_byLevel the refinement level,
    /// which starts at 1.
    /// </summary>
    public SoldierInfoList MySoldierList        = new SoldierInfoList();
    public SoldierInfoList MyGuildSoldierList   = new SoldierInfoList();

    /// <summary>
    /// Team layout. Each HeroTeamInfo has m_byTeamIndex and m_kHeroList, a list of hero DB keys.
    /// SetHeroTeam writes slot 0 for the leader, 1 for the left and 2 for the right position.
    /// Cleared slots hold 0.
    /// </summary>
    public UserHeroTeamInfo MyHeroTeam          = new UserHeroTeamInfo();

    public UserBuffList MyBuffList              = new UserBuffList();
    /// <summary>
    /// IsActiveShield reads only m_fRemainSec: above zero counts as shielded.
    /// </summary>
    public BuffInfo MyShield                    = new BuffInfo();

    public FriendList MyFriendList              = new FriendList();
    public BanUserList MyBlockList              = new BanUserList();
    
    public Global.VisitUserData VisitUser       = new Global.VisitUserData();

    public FriendList RentableFriendHeroList    = new FriendList();

    public MessageInfoList MyReceiveMessageList = new MessageInfoList();
    public NewsInfoList MyNewsList              = new NewsInfoList();
    public GiftInfoList MyGiftList              = new GiftInfoList();
    public NpcShopList MyNpcShopList            = new NpcShopList();
    
    public List<NFreeFacebookProfile> MyFacebookFriendList  = new List<NFreeFacebookProfile>();
    public List<string> InvitersPIDList         = new List<string>();

    public BattleHistoryList MyBattleHistoryList = new BattleHistoryList();
    public List<BattleMsgTimeInfo> BattleMsgTimeInfoList = new List<BattleMsgTimeInfo>();
    public string PvPUserNick                   = string.Empty;

    public TimeEventList MyTimeEventList        = new TimeEventList();
    /// <summary>
    /// One entry per supported unit index. The count is a byte: UpdateGuildUnit sets it and
    /// DeleteGuildUnit lowers it, removing the entry at zero.
    /// </summary>
    public GuildSupportUnitList MyGuildSupportedUnitList = new GuildSupportUnitList();

    // 버프 시간을 위한 값들
    public TimeData BoosterEndDate              = new TimeData();

    public ACCOUNT_TYPE MyAccountType           = ACCOUNT_TYPE.AT_GUEST;

    
    // Ranking refresh 시간 기록
    public float RankingRemainTime              = -1.0f;
    /// <summary>
    /// Starts at -1, like RankingRemainTime.
    /// </summary>
    public float DefenceStageRemainTime         = -1.0f;
    #endregion

    //GlobalChat
    public List<GlobalChatData> List_GlobalChatData = new List<GlobalChatData>();

    public int DefaultResidentCount;

    public byte m_byOpenEventShop;
    public int m_nRemainEventShopTime = 0;

    public TimeData m_kNPCShopOpenTime    = new TimeData();
    public TimeData m_kNPCShopCloseTime   = new TimeData();

    public int MyBoobooOpenTime = 0;
    public int MyBoobooCloseTime = 0;

    public int LastClearStageIndex = 0;

    public FriendInfo RentHeroFriendInfo;
    public UserLevelInfo UserLevelUpData        = new UserLevelInfo();

    /// <summary>
    /// AddMyGiftList increments this counter; RemoveGiftList leaves it unchanged.
    /// </summary>
    public int NewGiftCount                     = 0;
    public int myBattleCount                    = 0;
    public int PlunderableGold                  = 0;
    public int PlunderableManaStone             = 0;
    public int PlunderableSoul                  = 0;
    public int PlunderableItem                  = 0;
    public byte Existed                         = 0;
    // Existed as the resource view reads it: OK (0) no battle field was open at login, so every
    // resource is usable; NO (1) a battle field on the town is still open and part is locked.
    public enum eExisted { OK = 0, NO = 1 }
    public int PvPUnusableGold                  = 0;
    public int PvPUnusableMana                  = 0;
    public int PvPUnusableSoul                  = 0;
    public short PVPUserLevel                   = 0;
    public int PvPPlunderableGold               = 0;
    public int PvPPlunderableManaStone          = 0;
    public int PvPPlunderableSoul               = 0;
    public int TickTime                         = 0;

    public int GuildWarMyBattleJoinCount        = 0;

    public bool IsPeriodPresentBuy              = false;
    /// <summary>
    /// GetMyCityhallLevel and GetCityHallLevel derive the level from MyBuildingList and do not read
    /// this field.
    /// </summary>
    public int MyCityHallLevel                  = 0; // 마을 레벨
    public bool IsUserLevelChangeForEvent;
    #endregion

    #region Protected Field
    #endregion

    #region Private Field
    #endregion

    //==========================================================================================
    //  Public Method
    //==========================================================================================
    #region Public Method
    public void AssignGuildUnitList(ref GuildSupportUnitList kList)
    {
        // Appends rather than replaces: entries already in kList stay. The appended elements are
        // the same GuildSupportUnitInfo objects held here, so later count changes made by
        // UpdateGuildUnit or DeleteGuildUnit show through kList too.
        kList.elementVector.AddRange(MyGuildSupportedUnitList.elementVector);
    }

    public FriendInfo GetFriendInfo(string szUserNick)
    {
        if (null == MyFriendList)
            return null;

        // The match is exact and case-sensitive on m_UserNick. The first friend found wins, and
        // null comes back when none matches.
        FriendInfo kFriendInfo = MyFriendList.elementVector.Find(x => x.m_UserNick == szUserNick);
        return kFriendInfo;
    }

    public bool IsActiveShield()
    {
        // A remaining time of zero or below reads as no shield.
        if (0.0f < MyShield.m_fRemainSec)
            return true;

        return false;
    }

    /// <summary>
    /// Overwrites both the buff index and the remaining seconds. Nothing here counts the time down.
    /// </summary>
    public void SetMyShild(int BuffIndex, float ShildRemainTime)
    {
        if (null == MyShield)
            return;
        
        MyShield.m_nBuffIndex = BuffIndex;
        MyShield.m_fRemainSec = ShildRemainTime;
    }

    /// <summary>
    /// Adds up the stock of every soldier kind and ignores refinement levels. For example, entries
    /// with counts 5 and 3 give 8.
    /// </summary>
    public int GetMySoldierCount()
    {
        if(null == MySoldierList)
            return 0;

        int iCount = 0;
        MySoldierList.elementVector.ForEach(
            delegate(SoldierInfo kSoldierInfo)
            {
                iCount += kSoldierInfo.m_nCount;
            }
        );

        return iCount;
    }

    // 특정 하수인을 장착 중인건지 여부를 알아봄.
    public bool IsAltarBuildingSetHero(long HeroDBKey)
    {
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            TableBuildingInfo.Values tempinfo = TableManager.GetBuildingInfo(MyBuildingList.elementVector[i].m_nBuildingIndex);
            if (tempinfo == null) continue;

            BuildingBase.Values tempbase = TableManager.GetBuildingBase(tempinfo.BaseBuilding_Index);
            if (tempbase == null) continue;

            if (tempbase.BuildingType != BUILDING_TYPE.BT_ALTAR.ToString()) continue;

            if (MyBuildingList.elementVector[i].m_nAltarHeroIdentity == HeroDBKey)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when some other altar, excluding the one with AltarBuildingDBKey, already holds a hero
    /// whose HeroBase Kind equals that of the hero HeroDBKey. Altars with no owned hero are
    /// skipped. If HeroDBKey is not an owned hero, every iteration continues and the result is
    /// false. For example, altar A holds a kind-3 hero and the candidate is kind 3 for altar B:
    /// checking B returns true; checking A skips A itself.
    /// </summary>
    public bool IsAltarBuildingSetSameKindHero(long HeroDBKey, long AltarBuildingDBKey)
    {
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            TableBuildingInfo.Values tempinfo = TableManager.GetBuildingInfo(MyBuildingList.elementVector[i].m_nBuildingIndex);
            if (tempinfo == null) continue;

            BuildingBase.Values tempbase = TableManager.GetBuildingBase(tempinfo.BaseBuilding_Index);
            if (tempbase == null) continue;

            if (MyBuildingList.elementVector[i].m_nBuildingDBKey == AltarBuildingDBKey) continue;

            if (tempbase.BuildingType != BUILDING_TYPE.BT_ALTAR.ToString()) continue;

            if (GetHeroInfoByDBKey(MyBuildingList.elementVector[i].m_nAltarHeroIdentity) == null) continue;
            if (GetHeroInfoByDBKey(HeroDBKey) == null) continue;

            if (TableManager.GetHeroBase(GetHeroInfoByDBKey(MyBuildingList.elementVector[i].m_nAltarHeroIdentity).m_nUnitIndex).Kind
                == TableManager.GetHeroBase(GetHeroInfoByDBKey(HeroDBKey).m_nUnitIndex).Kind)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Slot numbers are zero-based positions among altars in MyBuildingList order. With the list
    /// [house, altar A, storehouse, altar B], slot 0 gives A, slot 1 gives B and slot 2 gives null.
    /// GetAltarBuildingSlotByDBKey is the inverse.
    /// </summary>
    public BuildingInfo GetAltarBuildingBySlot(int iSlotNum)
    {
        int SlotIndex = 0;
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            TableBuildingInfo.Values tempinfo = TableManager.GetBuildingInfo(MyBuildingList.elementVector[i].m_nBuildingIndex);
            if (tempinfo == null) continue;

            BuildingBase.Values tempbase = TableManager.GetBuildingBase(tempinfo.BaseBuilding_Index);
            if (tempbase == null) continue;

            if (tempbase.BuildingType != BUILDING_TYPE.BT_ALTAR.ToString()) continue;

            if (iSlotNum == SlotIndex)
            {
                return MyBuildingList.elementVector[i];
            }

            SlotIndex++;
        }

        return null;
    }

    /// <summary>
    /// Looks up the building by DB key without checking its type. It returns 0 when no building has
    /// the key, when its altar identity is zero or negative, or when that identity is not an owned
    /// hero. Otherwise it returns the hero's unit index.
    /// </summary>
    public int GetAlterBuildingHeroIndexByDBKey(long DBKey)
    {
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            if (MyBuildingList.elementVector[i].m_nBuildingDBKey == DBKey)
            {
                if (MyBuildingList.elementVector[i].m_nAltarHeroIdentity <= 0)
                {
                    return 0;
                }
                else
                {
                    HeroInfo kInfo = GetHeroInfoByDBKey(MyBuildingList.elementVector[i].m_nAltarHeroIdentity);

                    if (null == kInfo)
                        return 0;

                    return kInfo.m_nUnitIndex;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Same walk as GetAlterBuildingHeroIndexByDBKey, but returns the HeroInfo, and null wherever
    /// that method returns 0.
    /// </summary>
    public HeroInfo GetAlterBuildingHeroInfoByDBKey(long DBKey)
    {
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            if (MyBuildingList.elementVector[i].m_nBuildingDBKey == DBKey)
            {
                if (MyBuildingList.elementVector[i].m_nAltarHeroIdentity <= 0)
                {
                    return null;
                }
                else
                {
                    HeroInfo kInfo = GetHeroInfoByDBKey(MyBuildingList.elementVector[i].m_nAltarHeroIdentity);

                    if ( null == kInfo )
                        return null;

                    return kInfo;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// The int key is widened to long for the comparison. The result is the altar's zero-based
    /// position among altars, or -1 when the key is absent or belongs to a building of another
    /// type. The numbering shifts whenever MyBuildingList is reordered or an earlier altar is
    /// removed.
    /// </summary>
    public int GetAltarBuildingSlotByDBKey(int iAlterDBKey)
    {
        int SlotIndex = 0;
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            TableBuildingInfo.Values tempinfo = TableManager.GetBuildingInfo(MyBuildingList.elementVector[i].m_nBuildingIndex);
            if (tempinfo == null) continue;

            BuildingBase.Values tempbase = TableManager.GetBuildingBase(tempinfo.BaseBuilding_Index);
            if (tempbase == null) continue;

            if (tempbase.BuildingType != BUILDING_TYPE.BT_ALTAR.ToString()) continue;

            if (iAlterDBKey == MyBuildingList.elementVector[i].m_nBuildingDBKey)
            {
                return SlotIndex;
            }

            SlotIndex++;
        }

        return -1;
    }

    /// <summary>
    /// Returns 0 when the building list is null and -1 when no city hall is found. The first city
    /// hall in list order sets the level. None of the table lookups are null-checked. The int
    /// overload assumes level 1 when no city hall exists.
    /// </summary>
    public int LimitBuildCount(TableBuildingInfo.Values BuildingItem)
    {
        if (Instance.MyBuildingList == null)
            return 0;

        foreach (BuildingInfo BuildingInfo in Instance.MyBuildingList.elementVector)
        {
            if (TableManager.GetBuildingBase(TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex).BaseBuilding_Index).BuildingType
                    == BUILDING_TYPE.BT_CITYHALL.ToString())
            {
                // CH_BuildCounts is indexed by city-hall level minus one. Level 1 reads element 0,
                // and a level beyond the array length throws. This overload reads BuildingItem's
                // row.
                return TableManager.GetBuildingBase(BuildingItem.BaseBuilding_Index).CH_BuildCounts[(int)TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex).BuildingLevel - 1];
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns 1 when the list is null. With no city hall the level stays 1 and element 0 is read.
    /// If several city halls were present, the last one in list order would set the level. For
    /// example, a level-3 city hall reads CH_BuildCounts[2] of the base row belonging to
    /// TableIndex.
    /// </summary>
    public int LimitBuildCount(int TableIndex)
    {
        if (Instance.MyBuildingList == null)
            return 1;

        int CityhallLevel = 1;
        foreach (BuildingInfo BuildingInfo in Instance.MyBuildingList.elementVector)
        {
            if (TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex) == null)
                continue;

            if (TableManager.GetBuildingBase(TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex).BaseBuilding_Index) == null)
                continue;

            if (TableManager.GetBuildingBase(TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex).BaseBuilding_Index).BuildingType
                    == BUILDING_TYPE.BT_CITYHALL.ToString())
            {
                CityhallLevel = TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex).BuildingLevel;
            }
        }
        return TableManager.GetBuildingBase(TableManager.GetBuildingInfo(TableIndex).BaseBuilding_Index).CH_BuildCounts[CityhallLevel - 1];
    }

    /// <summary>
    /// Counts every house-type building in any state and at any level, then compares the count with
    /// the house base's CH_BuildCounts at the city-hall level. For example, city hall level 2,
    /// CH_BuildCounts {1,2,3} and two houses give a limit of 2; 2 &lt; 2 is false, so no house may
    /// be added.
    /// </summary>
    public bool IsAddHouse()
    {
        if (Instance.MyBuildingList == null)
            return false;

        short ResidentBuindingLimitCount = 0, _ResidentBuidingCount = 0;
        int CityhallLevel = 1;

        foreach (BuildingInfo BuildingInfo in Instance.MyBuildingList.elementVector)
        {
            if (TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex) == null)
                continue;

            if (TableManager.GetBuildingBase(TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex).BaseBuilding_Index).BuildingType
                == BUILDING_TYPE.BT_CITYHALL.ToString())
            {
                CityhallLevel = TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex).BuildingLevel;
            }

            if (TableManager.GetBuildingBase(TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex).BaseBuilding_Index).BuildingType
                == BUILDING_TYPE.BT_HOUSE.ToString())
            {
                _ResidentBuidingCount++;
            }
        }
        ResidentBuindingLimitCount = TableManager.GetBuildingBaseByType(BUILDING_TYPE.BT_HOUSE).CH_BuildCounts[(int)CityhallLevel - 1];

        if (_ResidentBuidingCount < ResidentBuindingLimitCount)
            return true;
        else
            return false;        
    }

    /// <summary>
    /// Walks the scene's DefaultBuilding scripts rather than MyBuildingList, skipping any under
    /// construction or upgrading. It returns the first one of the requested type whose table row
    /// has a next row; NextBuilding_Index of -1 marks a top-level row. TownMaster.Instance and its
    /// _BuildController must exist.
    /// </summary>
    public DefaultBuilding FindCanUpgradeBuilding(BUILDING_TYPE BuildingType)
    {
        if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts == null)
            return null;

        for (int i = 0; i < TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Count; i++)
        {
            if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_BUILD
                || TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_UPGRADE)
                continue;

            if (BuildingType.ToString() == TableManager.GetBuildingBaseByTableIndex(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).BuildingType)
            {
                if (TableManager.GetBuildingInfo(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).NextBuilding_Index != -1)
                {
                    return TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Applies the same filters as FindCanUpgradeBuilding to houses and reports whether at least
    /// one idle house still has a next row.
    /// </summary>
    public bool IsUpgradeHouse()
    {
        if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts == null)
            return false;

        int _UpgradeBuildingCount = 0;

        for (int i = 0; i < TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Count; i++)
        {
            if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_BUILD
                || TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_UPGRADE)
                continue;

            if (TableManager.GetBuildingInfo(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex) == null)
                continue;

            if (TableManager.GetBuildingBaseByTableIndex(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).BuildingType
                   == BUILDING_TYPE.BT_HOUSE.ToString())
            {
                if (TableManager.GetBuildingInfo(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).NextBuilding_Index != -1)
                {
                    _UpgradeBuildingCount++;
                }
            }
        }

        if (_UpgradeBuildingCount < 1)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Follows the leader's DB key from MyDataInfo to the owned HeroInfo, then to its HeroBase row,
    /// then to the HeroTypeClass row keyed by that base's TypeClass and Class. Returns null when
    /// the leader key is not an owned hero.
    /// </summary>
    public HeroTypeClass.Values GetAddLeaderHeroStatus()
    {
        HeroInfo heroInfo = Instance.GetHeroInfoByDBKey(Instance.GetLeaderHeroDBKey());

        if (heroInfo == null)
        {
            return null;
        }

        return TableManager.GetHeroTypeClass(
            TableManager.GetHeroBase(heroInfo.m_nUnitIndex).TypeClass,
            TableManager.GetHeroBase(heroInfo.m_nUnitIndex).Class
            );
    }

    /// <summary>
    /// Checks every building regardless of type. Unlike IsAltarHeroCheck it does not reject a key
    /// of 0, so 0 matches any building whose altar identity is 0.
    /// </summary>
    public bool IsPlacedHeroInAltar(long HeroDBKey)
    {
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            if (MyBuildingList.elementVector[i].m_nAltarHeroIdentity == HeroDBKey)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The altar count is one more than the highest slot number GetAltarBuildingBySlot can resolve.
    /// </summary>
    public int GetAltarBuildingCount()
    {
        int Count = 0;
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            TableBuildingInfo.Values tempinfo = TableManager.GetBuildingInfo(MyBuildingList.elementVector[i].m_nBuildingIndex);
            if (tempinfo == null) continue;

            BuildingBase.Values tempbase = TableManager.GetBuildingBase(tempinfo.BaseBuilding_Index);
            if (tempbase == null) continue;

            if (tempbase.BuildingType != BUILDING_TYPE.BT_ALTAR.ToString()) continue;

            Count++;
        }

        return Count;
    }

    public int GetArchitectHouseBuildingCount()
    {
        if (MyBuildingList == null) return 0;

        int Count = 0;
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            TableBuildingInfo.Values tempinfo = TableManager.GetBuildingInfo(MyBuildingList.elementVector[i].m_nBuildingIndex);
            if (tempinfo == null) continue;

            BuildingBase.Values tempbase = TableManager.GetBuildingBase(tempinfo.BaseBuilding_Index);
            if (tempbase == null) continue;

            if (tempbase.BuildingType != BUILDING_TYPE.BT_ARCHITECTHOUSE.ToString()) continue;

            Count++;
        }

        return Count;
    }

    /// <summary>
    /// Counts owned buildings in the same base group as TableIndex's row, at any level. For
    /// example, with TableIndex pointing at a level-3 barracks row and level-1 and level-5 barracks
    /// owned, the result is 2. Neither table lookup is checked for null.
    /// </summary>
    public int NowBuildedCount(int TableIndex)
    {
        if (Instance.MyBuildingList == null)
            return 0;

        int NowBuildedCount = 0;
        foreach (BuildingInfo BuildingInfo in Instance.MyBuildingList.elementVector)
        {
            if (TableManager.GetBuildingInfo(TableIndex).BaseBuilding_Index == TableManager.GetBuildingInfo(BuildingInfo.m_nBuildingIndex).BaseBuilding_Index)
            {
                NowBuildedCount++;
            }
        }

        return NowBuildedCount;
    }

    /// <summary>
    /// Excludes buildings whose base category is BC_ELIMINATION.
    /// NowTotalBuildedCountIncludeObstacle returns the raw list size instead.
    /// </summary>
    public int NowTotalBuildedCount()
    {
        if (Instance.MyBuildingList == null)
            return 0;

        int NowTotalBuildedCount = 0;
        foreach (BuildingInfo bf in Instance.MyBuildingList.elementVector)
        {
            if (TableManager.GetBuildingBaseByTableIndex(bf.m_nBuildingIndex).BuildingCategory != BUILDING_CATEGORY.BC_ELIMINATION.ToString())
            {
                NowTotalBuildedCount++;
            }            
        }

        return NowTotalBuildedCount;
    }

    public int NowTotalBuildedCountIncludeObstacle()
    {
        if (Instance.MyBuildingList == null)
            return 0;

        return MyBuildingList.elementVector.Count;
    }

    /// <summary>
    /// Returns the first building in list order whose base type text equals the enum name. For
    /// types the player can own several of, later ones are not reachable through this method.
    /// </summary>
    public BuildingInfo GetBuildingInfoByType(BUILDING_TYPE eType)
    {
        if (MyBuildingList == null || MyBuildingList.elementVector == null)
            return null;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingBase.Values buildingbasevalues = TableManager.GetBuildingBaseByTableIndex(MyBuildingList.elementVector[i].m_nBuildingIndex);
            if (buildingbasevalues.BuildingType.Equals(eType.ToString()))
            {
                return MyBuildingList.elementVector[i];
            }
        }
        return null;
    }

    /// <summary>
    /// FIndBuildingByDBKey performs the same search without the null checks.
    /// </summary>
    public BuildingInfo GetBuildingInfoByDBKey(long DBKey)
    {
        if (MyBuildingList == null || MyBuildingList.elementVector == null)
            return null;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            if (MyBuildingList.elementVector[i].m_nBuildingDBKey == DBKey)
            {
                return MyBuildingList.elementVector[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A slot counts as filled when m_nGemIndex is above zero. False when the building is not found
    /// or none of its slots is filled.
    /// </summary>
    public bool GetBuildingExistGemInfoByDBKey(long DBKey)
    {
        foreach (BuildingInfo BuildingInfo in MyBuildingList.elementVector)
        {
            if (BuildingInfo.m_nBuildingDBKey == DBKey)
            {
                foreach (GemSlotInfo BuildingGemSlotInfo in BuildingInfo.m_kGemSlotList.elementVector)
                {
                    if (BuildingGemSlotInfo.m_nGemIndex > 0)
                    {
                        return true;
                    }
                }
            } 
        }

        return false;
    }

    /// <summary>
    /// Searches the scene scripts, not MyBuildingList, so a building present in data but not yet
    /// spawned returns null.
    /// </summary>
    public DefaultBuilding GetBuildingDefaultScriptByDBKey(long DBKey)
    {
        if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts == null)
            return null;

        for (int i = 0; i < TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Count; i++)
        {
            if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].DBKey == DBKey)
            {
                return TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Matches the exact table row, which is specific to one level. Use GetBuildingInfoByGroupIndex
    /// to match a building at any level.
    /// </summary>
    public BuildingInfo GetBuildingInfoByIndex(long TableIndex)
    {
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            if (MyBuildingList.elementVector[i].m_nBuildingIndex == TableIndex)
            {
                return MyBuildingList.elementVector[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Compares the BaseBuildingIndex of each building's base row with BaseIndex and returns the
    /// first match in list order.
    /// </summary>
    public BuildingInfo GetBuildingInfoByGroupIndex(long BaseIndex)
    {
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            if (TableManager.GetBuildingBaseByTableIndex(MyBuildingList.elementVector[i].m_nBuildingIndex).BaseBuildingIndex == BaseIndex)
            {
                return MyBuildingList.elementVector[i];
            }
        }
        return null;
    }


    public HeroInfo GetKeeperHeroInfoByBuildingBase(int BuildingBaseIndex)
    {
        return null;
    }


    public void SetKeeperBuilding(HeroInfo HeroInfo, long BuildingBaseIndex)
    {

    }

    public void ReleaseKeeperBuilding(HeroInfo HeroInfo)
    {

    }

    public void ReleaseAllKeeperBuilding(int BuildingBaseIndex)
    {

    }

    public HeroInfo GetKeeperInfoByBDBase(int BuildingBaseIndex)
    {
        return null;
    }

    // 유저가 길드에서 지원받고 있는 부대의 정보를 비운다.
    public void ClearGuildUnitList()
    {
        MyGuildSupportedUnitList.elementVector.Clear();
    }

    // 지원받는 부대정보를 병합한다.
    public void UpdateGuildUnit(int iUnitIndex, int nCount)
    {
        GuildSupportUnitInfo xSupportedUnitInfo = MyGuildSupportedUnitList.elementVector.Find(x => x.m_nUnitIndex == iUnitIndex);

        if(null == xSupportedUnitInfo)
        {
            xSupportedUnitInfo = new GuildSupportUnitInfo();
            xSupportedUnitInfo.m_nUnitIndex = iUnitIndex;

            MyGuildSupportedUnitList.elementVector.Add(xSupportedUnitInfo);
        }

        xSupportedUnitInfo.m_nUnitCount = (byte)nCount;
    }

    // 지원받는 유닛을 지원병력에 배치시킬 경우 호출한다.
    public bool DeleteGuildUnit(int iUnitIndex, int nCount)
    {
        GuildSupportUnitInfo xSupportedUnitInfo = MyGuildSupportedUnitList.elementVector.Find(x => x.m_nUnitIndex == iUnitIndex);

        if (null == xSupportedUnitInfo)
            return false;

        if (xSupportedUnitInfo.m_nUnitCount < nCount)
            return false;

        xSupportedUnitInfo.m_nUnitCount -= (byte)nCount;

        if (0 == xSupportedUnitInfo.m_nUnitCount)
        {
            MyGuildSupportedUnitList.elementVector.Remove(xSupportedUnitInfo);
        }

        return true;
    }

    public bool IsRemainGuildUnit()
    {
        // True when any entry still has a nonzero count; zero-count entries left by
        // UpdateGuildUnit do not count.
        return (null != MyGuildSupportedUnitList.elementVector.Find(x => 0 != x.m_nUnitCount));
    }

    /// <summary>
    /// Until GameData reports a created nickname, the result is a localized table string fetched by
    /// a fixed id rather than the stored nick. GetMyRealNick returns the stored value either way.
    /// </summary>
    public string GetMyNick()
    {
        if (null == MyBaseInfo)
            return string.Empty;

        if (GameData.Instance.IsCreatedNickName)
        {
            return MyBaseInfo.m_szUserNick;
        }
        else
        {
            return TableManager.GetETCString(350002612, eRegionCode.NONE);
        }
    }

    public string GetMyRealNick()
    {
        if (null == MyBaseInfo)
            return string.Empty;

        return MyBaseInfo.m_szUserNick;
    }

    /// <summary>
    /// Heroes are checked first, and the first hero with the index gives its grade. Only when no
    /// hero matches is a soldier's refinement level returned. The result is 0 when neither list has
    /// the index.
    /// </summary>
    public int GetUnitGrade( int iUnitIndex )
    {
        for (int i = 0; i < MyHeroList.elementVector.Count; i++)
        {
            if (iUnitIndex == MyHeroList.elementVector[i].m_nUnitIndex)
            {
                return MyHeroList.elementVector[i].m_byGrade;
            }
        }

        for(int j = 0; j < MySoldierList.elementVector.Count; j++)
        {
            if(iUnitIndex == MySoldierList.elementVector[j].m_nUnitIndex)
            {
                return MySoldierList.elementVector[j].m_byLevel;
            }
        }
        return 0;
    }

    /// <summary>
    /// Considers heroes only and reports 1 for a unit index that no owned hero has.
    /// </summary>
    public int GetUnitLevel(int iUnitIndex)
    {
        for (int i = 0; i < MyHeroList.elementVector.Count; i++)
        {
            if (iUnitIndex == MyHeroList.elementVector[i].m_nUnitIndex)
            {
                return MyHeroList.elementVector[i].m_byLevel;
            }
        }
        return 1;
    }

    public long GetUserDBKey()
    {
        return MyBaseInfo.m_nUserDBKey;
    }

    /// <summary>
    /// Ignores indexes at or below zero and indexes already present.
    /// </summary>
    public void AddUnlock(short sIdx)
    {
        if (sIdx <= 0)
            return;

        if (true == IsExistUnlock(sIdx))
            return;

        MyUnlockList.Add(sIdx);
    }

    /// <summary>
    /// The comparison with true reduces to Contains, so the result is whether sIdx is in the list.
    /// </summary>
    public bool IsExistUnlock(short sIdx)
    {
        bool bExist = true;
        return (bExist == MyUnlockList.Contains(sIdx));
    }

    /// <summary>
    /// Returns the first matching hero's m_byGrade, the same field GetUnitGrade reads, and 1 when
    /// no hero has the index.
    /// </summary>
    public int GetUnitSkillLevel(int iUnitIndex)
    {
        for (int i = 0; i < MyHeroList.elementVector.Count; i++)
        {
            if (iUnitIndex == MyHeroList.elementVector[i].m_nUnitIndex)
            {
                return MyHeroList.elementVector[i].m_byGrade;
            }
        }
        return 1;
    }

    /// <summary>
    /// Lowers each matching entry with positive stock by one, so a count never drops below zero
    /// here. An unknown index leaves the list unchanged.
    /// </summary>
    public void DecreaseSoldierCount(int iUnitIndex)
    {
        for (int i = 0; i < MySoldierList.elementVector.Count; i++)
        {
            if ( iUnitIndex == MySoldierList.elementVector[i].m_nUnitIndex
                && (0 < MySoldierList.elementVector[i].m_nCount) )
            {
                MySoldierList.elementVector[i].m_nCount--;
            }
        }
    }

    /// <summary>
    /// Subtracts only from positive stock, then clamps at zero. For example, 3 minus 5 gives -2,
    /// which is stored as 0.
    /// </summary>
    public void DecreaseSoldierCount(int iUnitIndex, short Count)
    {
        for (int i = 0; i < MySoldierList.elementVector.Count; i++)
        {
            if (iUnitIndex == MySoldierList.elementVector[i].m_nUnitIndex)
            {
                if ((0 < MySoldierList.elementVector[i].m_nCount))
                {
                    MySoldierList.elementVector[i].m_nCount -= Count;
                }

                if ((MySoldierList.elementVector[i].m_nCount < 0))
                {
                    MySoldierList.elementVector[i].m_nCount = 0;
                }
            }
        }
    }

    /// <summary>
    /// An iUnitIndex of zero or below counts every unit. A hero counts as one when both its level
    /// and grade reach the thresholds. A soldier entry adds its whole stock when its refinement
    /// level reaches iGrade; iLevel is not applied to soldiers. For example, with iGrade 2, a
    /// soldier at level 2 with 10 in stock adds 10.
    /// </summary>
    public int GetUnitCount(int iUnitIndex, int iLevel, int iGrade, bool bCheckHero, bool bCheckSoldier)
    {
        int NowUnitCount = 0;

        if (MyHeroList != null && bCheckHero == true)
        {
            for (int i = 0; i < MyHeroList.elementVector.Count; i++)
            {
                if (iUnitIndex > 0 && MyHeroList.elementVector[i].m_nUnitIndex != iUnitIndex) continue;

                if (MyHeroList.elementVector[i].m_byLevel >= iLevel &&
                    MyHeroList.elementVector[i].m_byGrade >= iGrade) NowUnitCount++;
            }
        }

        if (MySoldierList != null && bCheckSoldier == true)
        {
            for (int i = 0; i < MySoldierList.elementVector.Count; i++)
            {
                if (iUnitIndex > 0 && MySoldierList.elementVector[i].m_nUnitIndex != iUnitIndex) continue;

                if (MySoldierList.elementVector[i].m_byLevel >= iGrade)
                {
                    NowUnitCount += MySoldierList.elementVector[i].m_nCount;
                }
            }
        }

        return NowUnitCount;
    }

    public HeroInfo GetHeroInfo(int Index)
    {
        for (int i = 0; i < MyHeroList.elementVector.Count; i++)
        {
            HeroInfo heroInfo = MyHeroList.elementVector[i];
            if (heroInfo.m_nUnitIndex == Index)
            {
                return heroInfo;
            }
        }
        return null;
    }

    // 영지 탈취시 Leader, 팀장, 알터에 배치된, 키퍼로 배치된 하수인은 제외하고 Index로 검색한다.
    public HeroInfo GetHeroInfoForFree(int Index)
    {
        for (int i = 0; i < MyHeroList.elementVector.Count; i++)
        {
            HeroInfo heroInfo = MyHeroList.elementVector[i];
            if (heroInfo.m_nUnitIndex == Index)
            {
                if (Instance.IsTeamMember(heroInfo.m_nUnitDBKey)) continue;

                if (heroInfo.m_nUnitDBKey == Instance.GetLeaderHeroDBKey()) continue;

                if (Instance.IsAltarHeroCheck(heroInfo.m_nUnitDBKey)) continue;
                if (Instance.IsKeeperHeroCheck(heroInfo.m_nUnitDBKey)) continue;

                return heroInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Most hero-related queries here, such as altar, team and leader lookups, resolve a DB key
    /// through this method. It returns null when no owned hero has the key.
    /// </summary>
    public HeroInfo GetHeroInfoByDBKey(long UnitDBKey)
    {
        for (int i = 0; i < MyHeroList.elementVector.Count; i++)
        {
            HeroInfo heroInfo = MyHeroList.elementVector[i];
            if (heroInfo.m_nUnitDBKey == UnitDBKey)
            {
                return heroInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the team's m_byTeamIndex, not its list position. 0 stands for not in any team and is
    /// also returned for keys at or below zero.
    /// </summary>
    public int FindHeroTeam(long HeroDBKey)
    {
        if (HeroDBKey <= 0)
            return 0;

        for (int i = 0; i < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)		// 팀갯수
        {
            for (int j = 0; j < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector.Count; j++)	// 영웅 3명
            {
                if (Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j] == HeroDBKey)
                {
                    return Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_byTeamIndex;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the slot position within the team (0 leader, 1 left, 2 right) or -1. There is no
    /// guard for 0, so a key of 0 finds the first empty slot, because cleared slots hold 0.
    /// </summary>
    public int FindHeroTeamPosNumber(long HeroDBKey)
    {
        for (int i = 0; i < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)		// 팀갯수
        {
            for (int j = 0; j < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector.Count; j++)	// 영웅 3명
            {
                if (Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j] == HeroDBKey)
                {
                    return j;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Reads slot 0 of every team, so each team's hero list must have at least one element.
    /// IsTotalLeaderCheck instead tests the account-wide leader stored in MyDataInfo.
    /// </summary>
    public bool IsLeaderCheck(long HeroDBKey)
    {
        for (int i = 0; i < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)		// 팀갯수
        {
            if (Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[0] == HeroDBKey)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// TeamNumber is one-based and indexes the team list by position, not by m_byTeamIndex. The
    /// slot at SlotNumber is skipped so the hero being replaced is not compared with itself. For
    /// example, team 2 with slot 1 compares slots 0 and 2 of elementVector[1] against the hero's
    /// Kind.
    /// </summary>
    public bool IsSameKindTeamMember(long HeroDBKey, int TeamNumber, int SlotNumber)
    {
        if (Instance.GetHeroInfoByDBKey(HeroDBKey) == null)
            return false;

        if (TableManager.GetHeroBase(Instance.GetHeroInfoByDBKey(HeroDBKey).m_nUnitIndex) == null)
            return false;

        short Kind = TableManager.GetHeroBase(Instance.GetHeroInfoByDBKey(HeroDBKey).m_nUnitIndex).Kind;
        for (int i = 0; i < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[TeamNumber - 1].m_kHeroList.elementVector.Count; i++)  // 영웅 3명
        {
            if (SlotNumber != i)
            {
                // An empty or unknown slot is skipped, so later slots are still checked.
                if ( Instance.GetHeroInfoByDBKey(Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[TeamNumber - 1].m_kHeroList.elementVector[i]) == null)
                    continue;

                if ( Kind == TableManager.GetHeroBase(Instance.GetHeroInfoByDBKey(Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[TeamNumber - 1].m_kHeroList.elementVector[i]).m_nUnitIndex).Kind)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// A key of 0 matches any empty slot, so it reports true whenever some team has a gap.
    /// </summary>
    public bool IsTeamMember(long HeroDBKey)
    {
        for (int i = 0; i < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)		// 팀갯수
        {
            for (int j = 0; j < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector.Count; j++)	// 영웅 3명
            {
                if (Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j] == HeroDBKey)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Clears the hero from every slot of every team. The slot is set to 0 rather than removed, so
    /// later positions keep their meaning.
    /// </summary>
    public void OutHeroTeam(long HeroDBKey)
    {
        for (int i = 0; i < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)		// 팀갯수
        {
            for (int j = 0; j < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector.Count; j++)	// 영웅 3명
            {
                if (Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j] == HeroDBKey)
                {
                    Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j] = 0;
                }
            }
        }
    }

    /// <summary>
    /// Matches teams by m_byTeamIndex. Any team with that index has all its slots set to 0.
    /// </summary>
    public void OutAllHeroTeam(byte TeamNumber)
    {
        for (int i = 0; i < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)		// 팀갯수
        {
            if (Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_byTeamIndex == TeamNumber)
            {
                for (int j = 0; j < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector.Count; j++)	// 영웅 3명
                {
                    Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j] = 0;
                }
            }
        }
    }

    /// <summary>
    /// The first pass removes the hero from every slot so it sits in at most one place after this
    /// call; running it after the write below would erase the new placement. The hero displaced
    /// from the target slot is overwritten without being moved elsewhere. A TeamType outside the
    /// three cases only removes the hero. The team's list needs at least three elements.
    /// </summary>
    public void SetHeroTeam(long HeroDBKey, byte TeamNumber, TEAM_SLOT_TYPE TeamType)
    {
        for (int i = 0; i < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)		// 팀갯수
        {
            for (int j = 0; j < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector.Count; j++)	// 영웅 3명
            {
                if (Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j] == HeroDBKey)
                {
                    Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j] = 0;
                }
            }
        }

        for (int i = 0; i < Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)		// 팀갯수
        {
            if (Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_byTeamIndex == TeamNumber)
            {
                switch (TeamType)
                {
                    case TEAM_SLOT_TYPE.TST_LEADER:
                        Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[0] = HeroDBKey;
                        break;
                    case TEAM_SLOT_TYPE.TST_LEFT:
                        Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[1] = HeroDBKey;
                        break;
                    case TEAM_SLOT_TYPE.TST_RIGHT:
                        Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[2] = HeroDBKey;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Reads the stock of the first entry with the index, or 0. A running tutorial takes precedence
    /// and hands that real count to MainTutorial to decide the answer. Only when Real is false and
    /// a single test battle is active does the debugger's count replace it.
    /// </summary>
    public int GetSoldierCount(int Index, bool Real=true)
    {
        int SoldierCount = 0;

        for (int i = 0; i < MySoldierList.elementVector.Count; i++)
        {
            SoldierInfo soldierInfo = MySoldierList.elementVector[i];
            if (soldierInfo.m_nUnitIndex == Index)
            {
                SoldierCount = soldierInfo.m_nCount;
                break;
            }
        }

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            return MainTutorial.Instance.GetSoldierCount(Index, SoldierCount);
        }

        if (Real == false)
        {
            if (NetBattleData.Instance.IsSingleTest())
            {
                return BattleDebugger.Instance.DebugSoldierCount;
            }
        }
        
        return SoldierCount;
    }

    /// <summary>
    /// An unowned soldier reports refinement level 1, the same level new entries start at.
    /// </summary>
    public int GetSoldierRefinementLevel(int Index)
    {
        for (int i = 0; i < MySoldierList.elementVector.Count; i++)
        {
            SoldierInfo soldierInfo = MySoldierList.elementVector[i];
            if (soldierInfo.m_nUnitIndex == Index)
            {
                return soldierInfo.m_byLevel;
            }
        }
        return 1;
    }

    public bool IsExistSoldierRefinement()
    {        
        for (int i = 0; i < MySoldierList.elementVector.Count; i++)
        {
            SoldierInfo soldierInfo = MySoldierList.elementVector[i];
            // Level 1 is the base, so any level above it means some refinement has happened.
            if (soldierInfo.m_byLevel > 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A soldier counts as in refinement when some building is in BS_DEVELOP with m_nObjectIndex
    /// equal to the soldier's unit index.
    /// </summary>
    public bool IsDoingSoldierRefinement(int Index)
    {
        if (MyBuildingList == null) return false;
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];

            if (buildingInfo.m_eBuildingState != BUILDING_STATE.BS_DEVELOP ||
                buildingInfo.m_nObjectIndex != Index)
            {
                continue;
            }

            return true;
        }
        return false;
    }

    public void SetSoldierSkill(int SoldierIndex, int OriginalSkillIndex, int ChangeSkillIndex)
    {
        // The prepared entry starts at refinement level 1 and is added only under the condition
        // noted below.
        SoldierInfo soldierInfo = new SoldierInfo();
        soldierInfo.m_nUnitIndex = SoldierIndex;
        soldierInfo.m_byLevel = 1;
        soldierInfo.m_nCount = 0;

        int SkillIndex1 = TableManager.GetSoldierSkill(SoldierIndex, 1).PassiveSkill_1;
        int SkillIndex2 = TableManager.GetSoldierSkill(SoldierIndex, 1).PassiveSkill_2;
        int SkillIndex3 = TableManager.GetSoldierSkill(SoldierIndex, 1).PassiveSkill_3;

        // A held soldier keeps its entry; an unowned one is added with count 0.
        if (GetSoldierInfo(SoldierIndex) == null)
            MySoldierList.elementVector.Add(soldierInfo);
    }

    /// <summary>
    /// Returns the live entry, so changes made through it update MySoldierList directly.
    /// </summary>
    public SoldierInfo GetSoldierInfo(int Index)
    {
        for (int i = 0; i < MySoldierList.elementVector.Count; i++)
        {
            SoldierInfo soldierInfo = MySoldierList.elementVector[i];
            if (soldierInfo.m_nUnitIndex == Index)
            {
                return soldierInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// For each unit in ChangeList that is also in MySoldierList, the difference between the new
    /// and current stock is kept only when positive. For example, 10 listed against 7 held gives an
    /// entry of 3, while 10 against 12 gives none. Units not held at all are left out. Result
    /// entries carry only the index and the count.
    /// </summary>
    public SoldierInfoList GetChangeSoldierList(SoldierInfoList ChangeList)
    {
        SoldierInfoList CountList = new SoldierInfoList();
        for (int i = 0; i < ChangeList.elementVector.Count; i++)
        {
            SoldierInfo soldierInfo = ChangeList.elementVector[i];

            for (int j = 0; j < MySoldierList.elementVector.Count; j++)
            {
                SoldierInfo NowsoldierInfo = MySoldierList.elementVector[j];
                if (soldierInfo.m_nUnitIndex == NowsoldierInfo.m_nUnitIndex)
                {
                    short count = (short)(soldierInfo.m_nCount - NowsoldierInfo.m_nCount);
                    if (count > 0)
                    {
                        SoldierInfo info = new SoldierInfo();
                        info.m_nUnitIndex = soldierInfo.m_nUnitIndex;
                        info.m_nCount = count;
                        CountList.elementVector.Add(info);
                    }
                }
            }
        }

        return CountList;
    }

    // 해당 빌딩의 인덱스에 해당하는 레벨의 건물이 나왔다면 해당 인덱스 아니면 해당 인덱스에 해당되는 그룹의 최대 레벨 인덱스를 돌려준다. 
    public int GetMaxBuildingIndexByBaseIdx(int iBaseIndex)
    {
        int Level = 1;
        int Index = -1;

        if (MyBuildingList == null) return -1;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values buildingInfo_Value = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (buildingInfo_Value.BaseBuilding_Index == iBaseIndex && Level <= buildingInfo_Value.BuildingLevel)
            {
                Index = buildingInfo_Value.BuildingIndex;
                Level = buildingInfo_Value.BuildingLevel;
            }
        }

        if (Index < 0)
        {
            TableBuildingInfo.Values buildingInfo_Value = TableBuildingInfo.list.Find(x => x.BaseBuilding_Index == iBaseIndex);
            if (buildingInfo_Value != null)
            {
                Index = buildingInfo_Value.BuildingIndex;
            }
        }

        return Index;
    }

    /// <summary>
    /// Counts owned buildings in the same group whose level reaches the level of iBuildingIndex's
    /// row. Buildings under construction or upgrading are left out unless their flag is set, and an
    /// included upgrading building counts one level higher. For example, with a target of level 3,
    /// a level-2 building that is upgrading counts only when bIncludeUpgrade is true.
    /// </summary>
    public int GetBuildingCountByBaseIdxAndLevel(int iBuildingIndex, bool bIncludeBuild = false, bool bIncludeUpgrade = false)
    {
        if (MyBuildingList == null)
            return 0;

        TableBuildingInfo.Values xValues = TableManager.GetBuildingInfo(iBuildingIndex);
        if (xValues == null)
            return 0;

        int xBuildingCount = 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo xInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values xBuildingInfo = TableManager.GetBuildingInfo(xInfo.m_nBuildingIndex);
            if (null == xBuildingInfo)
                continue;

            int xBuildingLevel = xBuildingInfo.BuildingLevel;
            if (false == bIncludeBuild && xInfo.m_eBuildingState == BUILDING_STATE.BS_BUILD)
                continue;

            if (false == bIncludeUpgrade && xInfo.m_eBuildingState == BUILDING_STATE.BS_UPGRADE)
                continue;

            if (xInfo.m_eBuildingState == BUILDING_STATE.BS_UPGRADE)
                xBuildingLevel++;

            if (xBuildingInfo.BaseBuilding_Index == xValues.BaseBuilding_Index && xBuildingLevel >= xValues.BuildingLevel)
                xBuildingCount++;
        }

        return xBuildingCount;
    }

    /// <summary>
    /// Same rule as GetBuildingCountByBaseIdxAndLevel, applied to EntityMaster's live building
    /// entities instead of MyBuildingList. Null entities are skipped; each entity's table row is
    /// assumed to exist.
    /// </summary>
    public int GetBuildingCountByIdxAndLevelFromEntityMaster(int iBuildingIndex, bool bIncludeBuild = false, bool bIncludeUpgrade = false)
    {
        TableBuildingInfo.Values xValues = TableManager.GetBuildingInfo(iBuildingIndex);
        if (xValues == null)
            return 0;

        int xBuildingCount = 0;

        for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; i++)
        {
            DefaultBuilding building =  EntityMaster.Instance.UpdateBuildings[i];

            if (building == null)
                continue;

            TableBuildingInfo.Values xBuildingInfo = TableManager.GetBuildingInfo(building.TableIndex);
            int xBuildingLevel = xBuildingInfo.BuildingLevel;
            if (false == bIncludeBuild && building.BuildingState == BUILDING_STATE.BS_BUILD)
                continue;

            if (false == bIncludeUpgrade && building.BuildingState == BUILDING_STATE.BS_UPGRADE)
                continue;

            if (building.BuildingState == BUILDING_STATE.BS_UPGRADE)
                xBuildingLevel++;

            if (xBuildingInfo.BaseBuilding_Index == xValues.BaseBuilding_Index && xBuildingLevel >= xValues.BuildingLevel)
                xBuildingCount++;
        }

        return xBuildingCount;
    }
    /// <summary>
    /// Counts owned buildings of the group at any level and in any state.
    /// </summary>
    public int GetBuildingCountByBaseIdx(int iBuildingBaseIdx)
    {
        if (MyBuildingList == null)
            return 0;

        int xBuildingCount = 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo xInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values xBuildingInfo = TableManager.GetBuildingInfo(xInfo.m_nBuildingIndex);
            if (null == xBuildingInfo)
                continue;

            if (xBuildingInfo.BaseBuilding_Index == iBuildingBaseIdx)
                xBuildingCount++;
        }

        return xBuildingCount;
    }

    /// <summary>
    /// Counts exact row matches, so only buildings at that specific level are counted.
    /// </summary>
    public int GetBuildingCountByIndex(int iIndex)
    {
        if (MyBuildingList == null)
            return 0;

        int xBuildingCount = 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo xInfo = MyBuildingList.elementVector[i];
            if (xInfo.m_nBuildingIndex == iIndex )
                xBuildingCount++;
        }

        return xBuildingCount;
    }

    /// <summary>
    /// True when the city hall level is at least the level of the target row. For example, city
    /// hall 3 against a level-4 row gives false. With no city hall the level is 0. The row lookup
    /// is not null-checked.
    /// </summary>
    public bool IsUpperNowCityHallLevel(int BuildingIndex)
    {
        int CityHallLevel = GetMyCityhallLevel();
        int MylevelLimit = TableManager.GetBuildingInfo(BuildingIndex).BuildingLevel;
        if (CityHallLevel >= MylevelLimit)
            return true;
        else
            return false;
    }


    /// <summary>
    /// Returns on the first owned building of the group, at any level and in any state.
    /// </summary>
    public bool IsBuildingHave(int BuildingBaseIndex)
    {
        if (MyBuildingList == null)
            return false;

        int xBuildingCount = 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo xInfo = MyBuildingList.elementVector[i];
            if (TableManager.GetBuildingInfo(xInfo.m_nBuildingIndex) == null)
                continue;

            if (TableManager.GetBuildingInfo(xInfo.m_nBuildingIndex).BaseBuilding_Index == BuildingBaseIndex)
                return true;
        }

        return false;
    }

    public bool IsHeroHaveByHeroIndex(int HeroIndex)
    {
        for (int i = 0; i < MyHeroList.elementVector.Count; i++)
        {
            if (MyHeroList.elementVector[i].m_nUnitIndex == HeroIndex)
                return true;
        }

        return false;
    }

    /// <summary>
    /// String.CompareTo returns 0 only for equal text, so only buildings whose base category equals
    /// szCategory are counted.
    /// </summary>
    public int GetBuildingCountByCategory(string szCategory)
    {
        if (MyBuildingList == null)
            return 0;

        int BuildingCount = 0;
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            
            TableBuildingInfo.Values BuildingInfoData = TableManager.GetBuildingInfo(MyBuildingList.elementVector[i].m_nBuildingIndex);
            if(BuildingInfoData == null) continue;

            BuildingBase.Values BuildingBaseData = TableManager.GetBuildingBase(BuildingInfoData.BaseBuilding_Index);
            if(BuildingBaseData == null) continue;

            if (BuildingBaseData.BuildingCategory.CompareTo(szCategory) != 0)
                continue;

            BuildingCount++;
        }

        return BuildingCount;
    }

    /// <summary>
    /// Same search as GetBuildingInfoByDBKey, but MyBuildingList must not be null.
    /// </summary>
    public BuildingInfo FIndBuildingByDBKey(long BuildingDBKey)
    {
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            if (buildingInfo.m_nBuildingDBKey == BuildingDBKey)
            {
                return buildingInfo;
            }
           
        }
        return null;
    }

    // 유저 DBKey로 GameObject를 찾을때 사용한다.
    public GameObject FindBuildingObjByDBKey(long DBKey)
    {
        if (TownMaster.Instance == null) return null;
        if (TownMaster.Instance._BuildController._obstacleGroup == null) return null;
        
        // Only children of _obstacleGroup are searched. Each child is read for a DefaultBuilding,
        // and the array is filled only up to the match.
        Transform[] Building_Transform = new Transform[TownMaster.Instance._BuildController._obstacleGroup.transform.childCount];

        for (int i = 0; i < TownMaster.Instance._BuildController._obstacleGroup.transform.childCount; i++)
        {
            Building_Transform[i] = TownMaster.Instance._BuildController._obstacleGroup.transform.GetChild(i);
            DefaultBuilding DefaultBuildingScript = Building_Transform[i].GetComponent<DefaultBuilding>();
            if (DefaultBuildingScript.DBKey == DBKey)
            {
                return Building_Transform[i].gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the stored position, or a freshly constructed NetFloatPos when no building has the
    /// key. GetMyTown_1_ and GetMyTown_3_BuildingPos use the same code.
    /// </summary>
    public NetFloatPos GetMyTown_2_BuildingPos(long BuildingDBKey)
    {
        NetFloatPos pos = new NetFloatPos();

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            if (MyBuildingList.elementVector[i].m_nBuildingDBKey == BuildingDBKey)
            {
                return MyBuildingList.elementVector[i].m_stPos;
            }
        }

        return pos;
    }

    public NetFloatPos GetMyTown_3_BuildingPos(long BuildingDBKey)
    {
        NetFloatPos pos = new NetFloatPos();

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            if (MyBuildingList.elementVector[i].m_nBuildingDBKey == BuildingDBKey)
            {
                return MyBuildingList.elementVector[i].m_stPos;
            }
        }

        return pos;
    }

    public NetFloatPos GetMyTown_1_BuildingPos(long BuildingDBKey)
    {
        NetFloatPos pos = new NetFloatPos();

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            if (MyBuildingList.elementVector[i].m_nBuildingDBKey == BuildingDBKey)
            {
                return MyBuildingList.elementVector[i].m_stPos;
            }
        }

        return pos;
    }

    /// <summary>
    /// Sums every entry with the index, so duplicate entries for one item are added together.
    /// </summary>
    public int GetItemCountByCode(int iCode)
    {
        if (null == MyStoreHouseItemList)
            return 0;

        int iTotalCount = 0;
        for (int i = 0; i < MyStoreHouseItemList.elementVector.Count; i++)
        {
            if (MyStoreHouseItemList.elementVector[i].m_nIndex == iCode)
            {
                iTotalCount += MyStoreHouseItemList.elementVector[i].m_nCount;
            }
        }
        return iTotalCount;
    }

	/// <summary>
	/// Counts entries whose item type is IDT_GEM, not their quantities. For example, two gem
	/// entries of count 5 each give 2.
	/// </summary>
	public int GetGemCountByCode()
	{
		if (MyStoreHouseItemList == null)
			return 0;

		int iTotalCount = 0;
		for (int i = 0; i < MyStoreHouseItemList.elementVector.Count; i++)
		{
            ItemInfo itemInfo = MyStoreHouseItemList.elementVector[i];
            if (itemInfo == null) continue;

            TableItemInfo.Values itemInfoValues = TableManager.GetItemBase(itemInfo.m_nIndex);
            if (itemInfoValues == null) continue;

            if (itemInfoValues.ItemType == ITEM_TYPE.IDT_GEM.ToString())
			{
				iTotalCount ++;
			}
		}
		return iTotalCount;
	}

    /// <summary>
    /// For a known stage only the mission clears are copied in, and the scan goes on so every entry
    /// with that stage index is updated. A new stage stores kInfo itself, so later changes to that
    /// object show in the list.
    /// </summary>
    public void UpdateStageBattleInfo(StageBattleInfo kInfo)
    {
        bool bExist = false;
        for (int i = 0; i < MyStageList.elementVector.Count; ++i)
        {
            if (MyStageList.elementVector[i].m_nStageIndex == kInfo.m_nStageIndex)
            {
                MyStageList.elementVector[i].m_MissionClears.CopyFrom(kInfo.m_MissionClears);
                bExist = true;
                continue;
            }
        }
        
        if ( false == bExist )
            MyStageList.elementVector.Add(kInfo);
    }

    public UserDataInfo GetUserData()
    {
        return (MyDataInfo);
    }

    // The battle tick the server last reported (TickTime, from the playing-field check).
    public int GetProcTick()
    {
        return TickTime;
    }

    public UserCommunityInfo GetUserCommunity()
    {
        return (MyCommunityInfo);
    }

    public RankingInfo GetUserRanking()
    {
        return (MyRankingInfo);
    }

    public void SetUserRanking(RankingInfo rankingInfo)
    {
        MyRankingInfo = rankingInfo;
    }

    public bool IsClearStageByThemeAndNumber(short iThemeIdx, short iStageNum)
    {
        int iStageIndex = TableManager.GetStageIndexByThemeAndNumber(iThemeIdx, iStageNum);
        return IsClearStage(iStageIndex);
    }

    /// <summary>
    /// Presence of an entry alone counts as cleared; mission state is not read.
    /// </summary>
    public bool IsClearStage(int iStageIndex)
    {
        StageBattleInfo kInfo = MyStageList.elementVector.Find(x => x.m_nStageIndex == iStageIndex);
        if (null == kInfo)
            return false;

        return true;
    }

    public bool IsAlreadyClearStageByThemeAndNumber(short iThemeIdx, short iStageNum)
    {
        int iStageIndex = TableManager.GetStageIndexByThemeAndNumber(iThemeIdx, iStageNum);
        return IsAlreadyClearStage(iStageIndex);
    }

    /// <summary>
    /// The difficulty is chosen by the first table that has the stage, in the order easy, normal,
    /// hard. A stage index at or below the stored progress index for that difficulty counts as
    /// cleared outright. For example, with m_nNormalStageIndex at 20, stage 15 gives true and stage
    /// 25 defers to IsClearStage. An index in no table gives false.
    /// </summary>
    public bool IsAlreadyClearStage(int iStageIndex)
    {
        Stage_Easy.Values EasyStageValue = TableManager.GetEasyStage(iStageIndex);
        if (null != EasyStageValue)
        {
            if (Instance.GetUserData().m_nEasyStageIndex < iStageIndex) return IsClearStage(iStageIndex);
            else return true;
        }

        Stage_Normal.Values NormalStageValue = TableManager.GetNormalStage(iStageIndex);
        if (null != NormalStageValue)
        {
            if (Instance.GetUserData().m_nNormalStageIndex < iStageIndex) return IsClearStage(iStageIndex);
            else return true;
        }

        Stage_Hard.Values HardStageValue = TableManager.GetHardStage(iStageIndex);
        if (null != HardStageValue)
        {
            if (Instance.GetUserData().m_nHardStageIndex < iStageIndex) return IsClearStage(iStageIndex);
            else return true;
        }

        return false;
    }
    #endregion

    #region Public Property
    public int GetLevel()
    {
        // A level of zero or below is reported as 1.
        return (MyDataInfo.m_wLevel > 0)? MyDataInfo.m_wLevel: 1;
    }
    public void SetLevel(short iLevel)
    {
        if (null != MyDataInfo)
        {
            // The quest checks run only when the level actually changes. They come after
            // SetMyData, so quest code reading MyDataInfo already sees the new level.
            bool isUpdate = false;
            UserDataInfo kNewAddUserInfo = new UserDataInfo();
            kNewAddUserInfo.CopyFrom(MyDataInfo);

            if (MyDataInfo.m_wLevel != iLevel)
                isUpdate = true;
            
            kNewAddUserInfo.m_wLevel = iLevel;
            SetMyData(kNewAddUserInfo, true);

            if (isUpdate)
            {
                QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_USER_LEVEL_AMOUNT,
                                                                        0,
                                                                        iLevel);
                QuestManager.Instance.CheckNewQuests();
            }
        }
    }

    public int GetExp()
    {
        return (MyDataInfo.m_nExp);
    }
    /// <summary>
    /// Unlike SetLevel, this triggers no quest check.
    /// </summary>
    public void SetExp(int iExp)
    {
        if (null != MyDataInfo)
        {
            UserDataInfo kNewAddUserInfo = new UserDataInfo();
            kNewAddUserInfo.CopyFrom(MyDataInfo);
            kNewAddUserInfo.m_nExp = iExp;
            SetMyData(kNewAddUserInfo, true);
        }
    }
    
    // 미니게임 최고점수 갱신을 위한 코드
    public void SetMiniGamePoint(short Point)
    {
        if (null != MyDataInfo)
        {
            // The quest receives the gain over the stored point, clamped at zero. For example,
            // stored 120 and new 150 report 30; new 100 reports 0, yet the stored point is still
            // overwritten with 100. The quest call comes before the write.
            int AddPoint = ((int)Point) - ((int)MyDataInfo.m_nMiniGamePoint);
            if (AddPoint < 0) AddPoint = 0;

            QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_LUCKYCOIN_GET_AMOUNT,
                                                                    0,
                                                                    AddPoint);
            MyDataInfo.m_nMiniGamePoint = Point;
        }

    }
    public short GetMiniGamePoint()
    {
        if (null != MyDataInfo)
        {
            return (MyDataInfo.m_nMiniGamePoint);
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Each total goes through its own setter, so each is clamped there: gold and mana to [0,
    /// storehouse cap], cash to at least 0, and soul through SetHeroExp to the cap only. Each
    /// setter installs a new MyDataInfo in turn. SetMyCapital writes the same totals without
    /// clamping.
    /// </summary>
    public void SetUserPoint(UserPointInfo Point, bool bCheckNewQuest=false)
    {
        if (null != MyDataInfo)
        {
            SetGold(Point.m_nTotalGold);
            SetCash(Point.m_nTotalCashPoint);
            SetHeroExp(Point.m_nTotalSoul);
            SetManaStone(Point.m_nTotalMana);

            if (bCheckNewQuest == true)
            {
                QuestManager.Instance.CheckNewQuests();
            }
        }
    }

    public int GetGold(bool bIgnoreDefenceBattle = false)
    {
        int MyTotalGold = ((null != MyDataInfo) ? MyDataInfo.m_nGold : 0);
        // The stored gold is first capped at the storehouse limit. For example, 12000 stored
        // against a cap of 10000 becomes 10000. Unless the flag is set and when a
        // DefenceBattleBoard exists, the board then decides how much of that is usable.
        if (MyTotalGold > GetMaxGold())
        {
            MyTotalGold = GetMaxGold();
        }

        if (bIgnoreDefenceBattle == true)
        {
            return MyTotalGold;            
        }
        if (null == DefenceBattleBoard.Instance)
        {
            return MyTotalGold;
        }
        return DefenceBattleBoard.Instance.GetUsableGold(MyTotalGold);
	}

	/// <summary>
	/// Raw stored gold, with neither the storehouse cap nor the battle board applied.
	/// </summary>
	public int GetGoldForLog()
	{
		int MyTotalGold = ((null != MyDataInfo) ? MyDataInfo.m_nGold : 0);
		return MyTotalGold;
	}

	public int GetHonor()
	{
		// A negative stored value is reset to zero in place, so the read also writes.
		if (MyDataInfo.m_nHonorPoint < 0)
		{
			MyDataInfo.m_nHonorPoint = 0;
		}
		return (MyDataInfo.m_nHonorPoint);
	}

    public void UpdateBuildingMenu()
    {
        // All five checks must pass. The obstacle menu is rerun only while the selected building
        // belongs to the elimination category, and only that selection is passed to
        // OnTownObstacleMode.
        if (TownMaster.Instance != null &&
            TownMaster.Instance.EliminationBuildingMenuView != null &&
            RebuildUIViewController.Instance != null &&
            RebuildUIViewController.Instance.SelectedBuilding != null &&
            RebuildUIViewController.Instance.SelectedBuilding.Category == BUILDING_CATEGORY.BC_ELIMINATION)
        {
            TownMaster.Instance.EliminationBuildingMenuView.OnTownObstacleMode(RebuildUIViewController.Instance.SelectedBuilding);
        }
    }

    public int SetGold(int iGold, bool bCheckNewQuest = false)
    {
        // The cap is applied before the floor, so with no storehouse (cap 0) any gold is stored as
        // 0.
        if (GetMaxGold() < iGold)
            iGold = GetMaxGold();
        if (iGold < 0)
            iGold = 0;
        // The gain is measured against GetGold before the write, so it uses the capped,
        // board-adjusted figure. For example, with cap 10000 and 8000 current, setting 12000
        // stores 10000 and returns 2000. With MyDataInfo null nothing is stored, but the gain is
        // still returned and the menu refreshed.
        int AddGold = iGold - GetGold();
        
        if (null != MyDataInfo)
        {
            UserDataInfo kNewAddUserInfo = new UserDataInfo();
            kNewAddUserInfo.CopyFrom(MyDataInfo);
            kNewAddUserInfo.m_nGold = iGold;
            SetMyData(kNewAddUserInfo, true);

            if (bCheckNewQuest == true)
            {
                QuestManager.Instance.CheckNewQuests();
            }
        }

        UpdateBuildingMenu();

        return AddGold;
    }

    public int GetManaStone(bool bIgnoreDefenceBattle = false)
    {
        // Same clamping as GetGold, using the storehouse mana cap and the board's usable mana.
        int MyTotalMana = ((null != MyDataInfo) ? MyDataInfo.m_nCrystal : 0);
        if (MyTotalMana > GetMaxManaStone())
        {
            MyTotalMana = GetMaxManaStone();
        }

        if (bIgnoreDefenceBattle == true)
        {
            return MyTotalMana;
        }
        if (null == DefenceBattleBoard.Instance)
        {
            return MyTotalMana;
        }
        return DefenceBattleBoard.Instance.GetUsableMana(MyTotalMana);
	}
	public int GetManaStoneForLog()
	{
		int MyTotalMana = ((null != MyDataInfo) ? MyDataInfo.m_nCrystal : 0);
		return MyTotalMana;
	}

	public int SetManaStone(int iManastone, bool bCheckNewQuest = false)
	{
        // Same clamp order as SetGold. For example, cap 5000, current 4500, request 6000: 5000 is
        // stored and 500 returned.
        if (GetMaxManaStone() < iManastone)
            iManastone = GetMaxManaStone();
        if (iManastone < 0)
            iManastone = 0;
        int AddManaStone = iManastone - GetManaStone();

        
        if (null != MyDataInfo)
        {
            UserDataInfo kNewAddUserInfo = new UserDataInfo();
            kNewAddUserInfo.CopyFrom(MyDataInfo);
            kNewAddUserInfo.m_nCrystal = iManastone;
            SetMyData(kNewAddUserInfo, true);

            if (bCheckNewQuest == true)
            {
                QuestManager.Instance.CheckNewQuests();
            }
        }

        UpdateBuildingMenu();

        return AddManaStone;
	}

	/// <summary>
	/// No clamp here; GetHonor resets negatives when it next reads the value.
	/// </summary>
	public void SetHonor(int iHonor)
	{
		MyDataInfo.m_nHonorPoint = iHonor;
	}

    public int GetSoul(bool bIgnoreDefenceBattle = false)
    {
		// Soul is stored in m_nHeroAcquireExp, the same field GetHeroExp and SetHeroExp use.
		int MyTotalSoul = ((null != MyDataInfo) ? MyDataInfo.m_nHeroAcquireExp : 0);
        if (MyTotalSoul > GetMaxSoul())
        {
            MyTotalSoul = GetMaxSoul();
        }

        if (bIgnoreDefenceBattle == true)
        {
            return MyTotalSoul;
        }
        if (null == DefenceBattleBoard.Instance)
        {
            return MyTotalSoul;
        }
        return DefenceBattleBoard.Instance.GetUsableSoul(MyTotalSoul);
	}
	public int GetSoulForLog()
	{
		int MyTotalSoul = ((null != MyDataInfo) ? MyDataInfo.m_nHeroAcquireExp : 0);
		return MyTotalSoul;
	}

	public int SetSoul(int iSoul, bool bCheckNewQuest = false)
	{
        // Only the floor at zero is applied. The storehouse cap takes effect on reads through
        // GetSoul, so a stored value above the cap is reported as the cap.
        if (iSoul < 0)
            iSoul = 0;
        int AddSoul = iSoul - GetSoul();
        
        if (null != MyDataInfo)
        {
            UserDataInfo kNewAddUserInfo = new UserDataInfo();
            kNewAddUserInfo.CopyFrom(MyDataInfo);
            kNewAddUserInfo.m_nHeroAcquireExp = iSoul;
            SetMyData(kNewAddUserInfo, true);

            if (bCheckNewQuest == true)
            {
                QuestManager.Instance.CheckNewQuests();
            }
        }

        UpdateBuildingMenu();

        return AddSoul;
	}

	public int GetCash()
	{
        return ((null != MyDataInfo) ? MyDataInfo.m_nZen : 0);
	}

    public int SetCash(int iZen, bool bCheckNewQuest = false)
    {
        // Cash has no upper clamp here; GetRemainCash measures the headroom against the global
        // cash limit. The sound plays only for a gain and only when the town scene is present.
        if (iZen < 0)
            iZen = 0;
        int AddZen = iZen - GetCash();

        if (null != MyDataInfo)
        {
            UserDataInfo kNewAddUserInfo = new UserDataInfo();
            kNewAddUserInfo.CopyFrom(MyDataInfo);
            kNewAddUserInfo.m_nZen = iZen;
            SetMyData(kNewAddUserInfo, true);

            if (AddZen > 0 && TownMaster.Instance != null)
                SoundEffectModule.PlayEffect(TownMaster.Instance.AudioClip_AddCrystal, 0f, (byte)1);

            if (bCheckNewQuest == true)
            {
                QuestManager.Instance.CheckNewQuests();
            }
        }

        return AddZen;
    }

	public int GetBP()
	{
		return (null != MyDataInfo? MyDataInfo.m_nBattlePoint : 0);
	}

    public short GetStageKey()
    {
        // Reads 0 when MyCommunityInfo is null.
        return (null != MyCommunityInfo? MyCommunityInfo.m_nStageKeyCount : (short)0);
    }

    public void SetStageKey(short KeyCount)
    {
        if (null != MyCommunityInfo)
        {
            MyCommunityInfo.m_nStageKeyCount = KeyCount;
        }
    }

    public short GetDefenceStageKey()
    {
        return (null != MyCommunityInfo ? MyCommunityInfo.m_nDefenceStageKeyCount : (short)0);
    }

    public void UpdateDefenceStageKey(short byCount)
    {
        if (null != MyCommunityInfo)
        {
            MyCommunityInfo.m_nDefenceStageKeyCount = byCount;
        }
    }

    public void UpdateDefenceStageUseCashCount(byte byCount)
    {
        if (null != MyCommunityInfo)
        {
        }
    }

    public int GetMaxGold()
    {
        if (MyBuildingList == null)
            return 0;

        // The first storehouse in list order supplies the cap from its own function row. With no
        // storehouse the cap is 0, which makes SetGold store 0.
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            return TableManager.GetBuildingFunctionInfo(buildingInfo.m_nBuildingIndex).MaxGold;
        }
        return 0;
    }

    public int GetMaxGold(int storageLevel)
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            return TableManager.GetBuildingFunctionInfo(buildingInfo.m_nBuildingIndex).MaxGold;
        }
        return 0;
    }

    public int GetRemainGold()
    {
        if (MyBuildingList == null)
            return 0;
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            // Cap minus usable gold. Because GetGold already applies the cap and the board, the
            // result is the room left as the board reports it. For example, cap 10000 and usable
            // 7000 give 3000.
            return TableManager.GetBuildingFunctionInfo(buildingInfo.m_nBuildingIndex).MaxGold - GetGold();
        }
        return 0;
    }

    public int GetMaxManaStone()
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            // Same storehouse lookup as GetMaxGold, returning the function row's MaxManaStone.
            return TableManager.GetBuildingFunctionInfo(buildingInfo.m_nBuildingIndex).MaxManaStone;
        }
        return 0;
    }

    public int GetRemainManaStone()
    {
        if (MyBuildingList == null)
            return 0;
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            // Cap minus usable mana, computed the same way as GetRemainGold.
            return TableManager.GetBuildingFunctionInfo(buildingInfo.m_nBuildingIndex).MaxManaStone - GetManaStone();
        }
        return 0;
    }

    public int GetMaxSoul()
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            // Same storehouse lookup, returning MaxSoul; SetHeroExp and GetSoul clamp against it.
            return TableManager.GetBuildingFunctionInfo(buildingInfo.m_nBuildingIndex).MaxSoul;
        }
        return 0;
    }

    public int GetRemainSoul()
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            return TableManager.GetBuildingFunctionInfo(buildingInfo.m_nBuildingIndex).MaxSoul - GetSoul();
        }
        return 0;
    }

    public int GetRemainCash()
    {
        // The global cash limit minus current cash. Because SetCash does not cap cash above that
        // limit, this can be negative.
        int RemainCash = TableManager.GetGlobalBaseByType(GLOBALVALUE_TYPE.GT_CASH_LIMIT).GlobalTypeValue - GetCash();

        return RemainCash;
    }

    public int GetRemainItem()
    {
        // Warehouse slots minus the summed quantity of every stored item.
        int RemainItem = GetWareHouseMaxCount() - GetMyItemCount();
        return RemainItem;
    }

    public int GetRemainHero()
    {
        // Same arithmetic as GetRemainHeroCount: the global hero limit minus the number of owned
        // heroes.
        int RemainHero = TableManager.GetGlobalBaseByType(GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue - GetMyHeroCount();
        return RemainHero;
    }

    public int GetGuildSurportSoldierMaxCount()
    {
        if (MyBuildingList == null) return 0;

        int GuildSurportCount = 0;
        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];

            // 건설 중일 경우 포함하지 않는다.
            if (buildingInfo.m_eBuildingState == BUILDING_STATE.BS_BUILD) continue;

            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            // Sums DefenseGuildSoldierAmount over every guardian building not under construction;
            // an upgrading guardian counts at its current row.
            if (BuildingBaseValue.BuildingType == BUILDING_TYPE.BT_GUARDIAN.ToString())
            {
                if (TableManager.GetBuildingFunctionInfo(BuildingValue.BuildingIndex) == null) continue;

                GuildSurportCount += TableManager.GetBuildingFunctionInfo(BuildingValue.BuildingIndex).DefenseGuildSoldierAmount;
            }
        }

        return GuildSurportCount;
    }

    public int GetMyCityhallLevel(bool bCheckState = false)
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_CITYHALL.ToString()) continue;

            // With bCheckState set, an upgrading city hall reports one below its row level. For
            // example, a level-5 row that is upgrading gives 4. Without the flag, or when idle,
            // the row level is returned. 0 means no city hall.
            if (bCheckState && buildingInfo.m_eBuildingState == BUILDING_STATE.BS_UPGRADE)
                 return BuildingValue.BuildingLevel-1;

            return BuildingValue.BuildingLevel;
        }
        return 0;
    }

    public string GetWarehoueName()
    {
        if (MyBuildingList == null)
            return string.Empty;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            // The name comes from the table for the storehouse's current row, so it can change
            // with level.
            return TableManager.GetBuildingNameForTableIndex(BuildingValue.BuildingIndex);
        }
        return string.Empty;
    }

    public int GetWarehoueBaseIndex()
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            // The group index of the first storehouse in list order, or 0 when there is none.
            return BuildingValue.BaseBuilding_Index;
        }
        return 0;
    }

    public int GetCityHallBaseIndex()
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_CITYHALL.ToString()) continue;

            // The group index of the first city hall in list order, or 0 when there is none.
            return BuildingValue.BaseBuilding_Index;
        }
        return 0;
    }

    public int GetWarehoueLevel()
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            return BuildingValue.BuildingLevel;
        }
        return 0;
    }

    /// <summary>
    /// Same result as GetMyCityhallLevel with its flag left false.
    /// </summary>
    public int GetCityHallLevel()
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_CITYHALL.ToString()) continue;

            return BuildingValue.BuildingLevel;
        }
        return 0;
    }

    public bool IsWarehoueMaxLevel()
    {
        if (MyBuildingList == null)
            return false;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;

            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()) continue;

            // The storehouse counts as maxed when its row has no next row (-1). Only the first
            // storehouse is examined.
            if (TableManager.GetBuildingInfo(BuildingValue.BuildingIndex) != null)
            {
                if (TableManager.GetBuildingInfo(BuildingValue.BuildingIndex).NextBuilding_Index == -1)
                    return true;
                else
                    return false;
            }
        }
        return false;
    }

    public int GetMyItemCount()
    {
        int MyItemCount = 0;
        foreach (ItemInfo ItemInfo in MyStoreHouseItemList.elementVector)
        {
            MyItemCount += ItemInfo.m_nCount;
        }

        return MyItemCount;
    }

    /// <summary>
    /// The slot limit comes from the store level kept in MyDataInfo (set by SetStoreLevel), not
    /// from the storehouse building. It is 0 when that level has no table row.
    /// </summary>
    public int GetWareHouseMaxCount()
    {
        if (Instance.MyDataInfo == null)
            return 0;

        if (TableManager.GetStoreLevel(Instance.MyDataInfo.m_byStoreLevel) == null)
        {
            return 0;
        }

        return TableManager.GetStoreLevel(Instance.MyDataInfo.m_byStoreLevel).StorageSlot;
    }

    public int GetMyBestBarrackLevel()
    {
        int Level = 0;
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo       = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if(BuildingValue == null) continue;
            
            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if(BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_BARRACKS.ToString()) continue;

            // Keeps the highest level among all barracks; 0 when there are none.
            if (Level < TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex).BuildingLevel)
            {
                Level = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex).BuildingLevel;
            }
        }
        return Level;
    }

    public int GetMyBlackSmithLevel()
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
            TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
            if (BuildingValue == null) continue;
                
            BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
            if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_BLACKSMITH.ToString()) continue;

            // Answers from the first blacksmith in list order. With no blacksmith the result is 1,
            // but 0 when the list itself is null.
            return BuildingValue.BuildingLevel;
        }
        return 1;
    }

    public int GetMyBlackSmithLevel(long BuildingDBKey)
    {
        if (MyBuildingList == null)
            return 0;

        for (int i = 0; i < MyBuildingList.elementVector.Count; i++)
        {
            // When the key belongs to a building of another type, the loop continues and the
            // method ends with 1.
            if (BuildingDBKey == MyBuildingList.elementVector[i].m_nBuildingDBKey)
            {
                BuildingInfo buildingInfo = MyBuildingList.elementVector[i];
                TableBuildingInfo.Values BuildingValue = TableManager.GetBuildingInfo(buildingInfo.m_nBuildingIndex);
                if (BuildingValue == null) continue;

                BuildingBase.Values BuildingBaseValue = TableManager.GetBuildingBase(BuildingValue.BaseBuilding_Index);
                if (BuildingBaseValue.BuildingType != BUILDING_TYPE.BT_BLACKSMITH.ToString()) continue;

                return BuildingValue.BuildingLevel;
            }
        }
        return 1;
    }

    public bool FindBuildingByType(BUILDING_TYPE BuildingType)
    {
        if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts == null)
            return false;
        
        for (int i = 0; i < TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Count; i++)
        {
            // True for the first scene building of the type that is neither under construction nor
            // upgrading.
            if ( BuildingType.ToString() == TableManager.GetBuildingBaseByTableIndex(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).BuildingType)
            {
                if ( TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_BUILD
                    ||  TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_UPGRADE )	
                    continue;

                return true;
            }
        }

        return false;
    }

    public bool FindAndSetBuildingByType(BUILDING_TYPE BuildingType, bool bScroll = false)
    {
        if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts == null)
            return false;

        bool bFind = false;
        DefaultBuilding tempDefaultBuilding = null;
        int iCurLevel = 0;

        for (int i = 0; i < TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Count; i++)
        {
            if (BuildingType.ToString() == TableManager.GetBuildingBaseByTableIndex(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).BuildingType)
            {
                if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_BUILD || 
                    TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_UPGRADE)
                    continue;

                // Each idle building whose level beats the best so far is selected immediately, so
                // SelectBuildingMaster may run several times and the last call lands on the
                // highest-level building. Because the test is a strict <, the first of equal
                // levels is kept. The command bar is hidden after each selection.
                if (iCurLevel < TableManager.GetBuildingInfo(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).BuildingLevel)
                {
                    TownMaster.Instance.SelectBuildingMaster(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].gameObject);
                    tempDefaultBuilding = TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i];
                    iCurLevel = TableManager.GetBuildingInfo(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).BuildingLevel;
                    bFind = true;
                }
                else
                    continue;

                if (RebuildUIViewController.Instance != null)
                {
                    RebuildUIViewController.Instance.RebuildCommandBar.SetActive(false);
                }
            }
        }

        // Scrolling, when requested, targets only the final choice.
        if (bFind && bScroll && tempDefaultBuilding != null && LandCamera.Instance != null)
            LandCamera.Instance.ScrollSmooth(tempDefaultBuilding, 1.0f, true, LandCamera.ScrollRangeType.RangeSmall);
            
        return bFind;
    }

    public bool FindAndSetBuildingByGroupIndex(int groupIndex, bool bScroll = false)
    {
        if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts == null)
            return false;

        bool bFind = false;
        DefaultBuilding tempDefaultBuilding = null;
        int iCurLevel = 0;

        for (int i = 0; i < TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Count; i++)
        {
            // Same selection rule as FindAndSetBuildingByType, matching the base group index
            // instead of the type name.
            if (groupIndex == TableManager.GetBuildingBaseByTableIndex(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).BaseBuildingIndex)
            {
                if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_BUILD ||
                    TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_UPGRADE)
                    continue;

                if (iCurLevel < TableManager.GetBuildingInfo(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).BuildingLevel)
                {
                    TownMaster.Instance.SelectBuildingMaster(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].gameObject);
                    tempDefaultBuilding = TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i];
                    iCurLevel = TableManager.GetBuildingInfo(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).BuildingLevel;
                    bFind = true;
                }
                else
                    continue;

                if (RebuildUIViewController.Instance != null)
                {
                    RebuildUIViewController.Instance.RebuildCommandBar.SetActive(false);
                }
            }
        }

        if (bFind && bScroll && tempDefaultBuilding != null && LandCamera.Instance != null)
            LandCamera.Instance.ScrollSmooth(tempDefaultBuilding, 1.0f, true, LandCamera.ScrollRangeType.RangeSmall);

        return bFind;
    }

    public bool FindAndSetDefenceBuildingByIndex(BUILDING_TYPE BuildingType, bool bScroll = false)
    {
        if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts == null)
            return false;

        DefaultBuilding tempDefaultBuilding = null;

        for (int i = 0; i < TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Count; i++)
        {
            if (BuildingType.ToString() == TableManager.GetBuildingBaseByTableIndex(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].TableIndex).BuildingType)
            {
                if (TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_BUILD ||
                    TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == BUILDING_STATE.BS_UPGRADE)
                    continue;

                // Selects the first idle building of the type, hides the command bar, optionally
                // scrolls, and returns at once without comparing levels.
                TownMaster.Instance.SelectBuildingMaster(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].gameObject);

                if (RebuildUIViewController.Instance != null)
                {
                    RebuildUIViewController.Instance.RebuildCommandBar.SetActive(false);
                }

                tempDefaultBuilding = TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i];

                if (bScroll && LandCamera.Instance != null && tempDefaultBuilding != null)
                    LandCamera.Instance.ScrollSmooth(tempDefaultBuilding, 1.0f, true, LandCamera.ScrollRangeType.RangeSmall);
                    
                return true;
            }
        }

        return false;
    }

    public void SetBP(int iBP)
    {
        // Battle points are floored at zero before the new MyDataInfo is installed.
        if (iBP < 0)
            iBP = 0;

        if (null != MyDataInfo)
        {
            UserDataInfo kNewAddUserInfo = new UserDataInfo();
            kNewAddUserInfo.CopyFrom(MyDataInfo);
            kNewAddUserInfo.m_nBattlePoint = iBP;
            SetMyData(kNewAddUserInfo, true);
        }
    }

    // Hero Info 가져옴
    public int GetHeroExp()
    {
        // Same field as the soul getters.
        return MyDataInfo.m_nHeroAcquireExp;
    }
    public void SetHeroExp(int iExp)
    {
        // Clamps to the soul cap but applies no floor, unlike SetSoul. It runs no quest check and
        // does not refresh the building menu.
        if (GetMaxSoul() < iExp)
            iExp = GetMaxSoul();
        if (null != MyDataInfo)
        {
            UserDataInfo kNewAddUserInfo = new UserDataInfo();
            kNewAddUserInfo.CopyFrom(MyDataInfo);
            kNewAddUserInfo.m_nHeroAcquireExp = iExp;
            SetMyData(kNewAddUserInfo, true);
        }
    }

    public void SetMyCapital(UserPointInfo kData, bool bCheckNewQuest = false)
    {
        if (null != MyDataInfo)
        {
            // The cash gain is measured before the overwrite so the sound can play for increases.
            // All four totals are then written into the current MyDataInfo in place, without
            // clamping.
            int AddZen = kData.m_nTotalCashPoint - MyDataInfo.m_nZen;
            MyDataInfo.m_nGold = kData.m_nTotalGold;
            MyDataInfo.m_nCrystal = kData.m_nTotalMana;
            MyDataInfo.m_nZen = kData.m_nTotalCashPoint;
            MyDataInfo.m_nHeroAcquireExp = kData.m_nTotalSoul;

            if (AddZen > 0 && TownMaster.Instance != null)
                SoundEffectModule.PlayEffect(TownMaster.Instance.AudioClip_AddCrystal, 0f, (byte)1);

            UpdateBuildingMenu();
        }
    }

    public void SetStoreLevel(int StoreLevel)
    {
        // Only the low byte is kept, so values above 255 wrap around.
        MyDataInfo.m_byStoreLevel = (byte)StoreLevel;
    }

    public void SetMyDataInfo(UserLevelInfo kData)
    {
        if (null != MyDataInfo)
        {
            // Level and experience are each raised only, never lowered, and independently. For
            // example, stored level 10 and exp 500 with incoming 9 and 700 end as level 10, exp
            // 700.
            if (kData.m_wLevel >= MyDataInfo.m_wLevel)
            {
                MyDataInfo.m_wLevel = kData.m_wLevel;
            }
            if (kData.m_nExp >= MyDataInfo.m_nExp)
            {
                MyDataInfo.m_nExp = kData.m_nExp;
            }
        }
    }

    public void AddMyExp(int NextExp)
    {
        if (null != MyDataInfo)
        {
            // Zero or negative amounts are ignored, so experience is never reduced here.
            if ( NextExp > 0)
            {
                MyDataInfo.m_nExp += NextExp;    
            }
        }
    }

    public void SetMyLevel(UserLevelInfo kData, bool bCheckNewQuest, bool bFromCityhall = false)
    {
        if (null != MyDataInfo)
        {
            
            // Same monotonic rule as SetMyDataInfo. TownMaster then checks the resulting stored
            // values, not the incoming ones.
            if (kData.m_wLevel >= MyDataInfo.m_wLevel)
            {
                MyDataInfo.m_wLevel = kData.m_wLevel;
            }
            if (kData.m_nExp >= MyDataInfo.m_nExp)
            {
                MyDataInfo.m_nExp = kData.m_nExp;
            }

            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.CheckUserLevel(MyDataInfo.m_wLevel, MyDataInfo.m_nExp, bFromCityhall);

            }
        }
    }
    public void SetMyLevelNormal(UserLevelInfo kData)
    {
        if (null != MyDataInfo)
        {
            // Same monotonic update, followed by the CheckUserLevelNormal check instead of
            // CheckUserLevel.
            if (kData.m_wLevel >= MyDataInfo.m_wLevel)
            {
                MyDataInfo.m_wLevel = kData.m_wLevel;
            }
            if (kData.m_nExp >= MyDataInfo.m_nExp)
            {
                MyDataInfo.m_nExp = kData.m_nExp;
            }

            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.CheckUserLevelNormal(MyDataInfo.m_wLevel, MyDataInfo.m_nExp);
            }
        }
    }
    
    public void LevelUpRequestCheck()
    {
        if (TownMaster.Instance != null)
        {
            // Reruns the level check on the stored values without changing them.
            TownMaster.Instance.CheckUserLevelNormal(MyDataInfo.m_wLevel, MyDataInfo.m_nExp);
        }
    }

    public bool IsSurprisePackageGet(int UserLevel)
    {
        return false;
    }

    public void AddMyBuildingList(BuildingInfo BuildingInfo)
    {
        // Appends without checking for a duplicate DB key; UpdateBuildingInfo merges by key
        // instead.
        if (MyBuildingList != null)
        {
            if (BuildingInfo != null)
                MyBuildingList.elementVector.Add(BuildingInfo);
        }
    }

    public void AddMyStoreHouseGemList(ItemInfoList AddItemList)
    {        
        // An existing entry with the same index grows by one, not by the incoming count, and is
        // marked new. Otherwise the incoming object itself is added with its own count. For
        // example, an existing gem count of 2 and an incoming item with count 3 result in 3. A
        // later incoming item with the same index then finds that added object and increments it.
        foreach (ItemInfo ItemInfo in AddItemList.elementVector)
        {
            bool IsExist = false;
            foreach (ItemInfo MyItemInfo in Instance.MyStoreHouseItemList.elementVector)
            {
                if (ItemInfo.m_nIndex == MyItemInfo.m_nIndex)
                {
                    IsExist = true;
                    MyItemInfo.m_nCount++;
                    MyItemInfo.m_bIsNew = 1;

                }
            }

            if (IsExist == false)
            {
                ItemInfo.m_bIsNew = 1;
                Instance.MyStoreHouseItemList.elementVector.Add(ItemInfo);
            }
            
        }
    }

    public void AddMyStoreHouseItemList(ItemInfoList AddItemList)
    {
        // Same merge as AddMyStoreHouseGemList: plus one per incoming item when known, otherwise
        // the incoming object is added.
        foreach (ItemInfo ItemInfo in AddItemList.elementVector)
        {
            bool IsExist = false;
            foreach (ItemInfo MyItemInfo in Instance.MyStoreHouseItemList.elementVector)
            {
                if (ItemInfo.m_nIndex == MyItemInfo.m_nIndex)
                {
                    IsExist = true;
                    MyItemInfo.m_nCount++;
                    MyItemInfo.m_bIsNew = 1;

                }
            }

            if (IsExist == false)
            {
                ItemInfo.m_bIsNew = 1;
                Instance.MyStoreHouseItemList.elementVector.Add(ItemInfo);
            }

        }
    }
    public void AddMyStoreHouseItemList(int ItemIndex, int ItemCount)
    {
        // Adds ItemCount to the first entry with the index; only the low 16 bits of the count are
        // kept by the short cast. An unknown index gets a new entry marked new.
        foreach (ItemInfo MyItemInfo in Instance.MyStoreHouseItemList.elementVector)
        {
            if (ItemIndex == MyItemInfo.m_nIndex)
            {
                MyItemInfo.m_nCount += (short)ItemCount;
                MyItemInfo.m_bIsNew = 1;

                return;
            }
        }

        ItemInfo itemInfo = new ItemInfo();
        itemInfo.m_nIndex = ItemIndex;
        itemInfo.m_nCount = (short)ItemCount;
        itemInfo.m_bIsNew = 1;

        Instance.MyStoreHouseItemList.elementVector.Add(itemInfo);

        return;
    }

    public void UpdateMyStoreHouseItemList(int ItemIndex, int ItemCount)
    {
        // Sets an absolute count rather than adding. An entry set to zero or below stays in the
        // list.
        foreach (ItemInfo MyItemInfo in Instance.MyStoreHouseItemList.elementVector)
        {
            if (ItemIndex == MyItemInfo.m_nIndex)
            {
                MyItemInfo.m_nCount = (short)ItemCount;
                MyItemInfo.m_bIsNew = 1;
                return;
            }
        }

        ItemInfo itemInfo = new ItemInfo();
        itemInfo.m_nIndex = ItemIndex;
        itemInfo.m_nCount = (short)ItemCount;
        itemInfo.m_bIsNew = 1;

        Instance.MyStoreHouseItemList.elementVector.Add(itemInfo);

        return;
    }


    public void DeleteMyStoreHouseItemList(int ItemIndex, int ItemCount)
    {


        // Also sets an absolute count, then removes the entry at zero or below. The return right
        // after Remove ends the foreach, because a List enumerator throws if it continues after
        // the list has changed.
        foreach (ItemInfo MyItemInfo in Instance.MyStoreHouseItemList.elementVector)
        {
            if (ItemIndex == MyItemInfo.m_nIndex)
            {
                MyItemInfo.m_nCount = (short)ItemCount;
                if (MyItemInfo.m_nCount <= 0)
                {
                    Instance.MyStoreHouseItemList.elementVector.Remove(MyItemInfo);
                }
                return;
            }
        }

        return;
    }

    
    public bool IsSpecialTeamSoldierCountHave()
    {        
        // If any of the three team configurations is missing, the check passes. Team 1's stock is
        // always checked; teams 2 and 3 only once their content is unlocked. For example, team 2
        // needing 10 with 8 held fails only when that team is open.
        RuntimeSoldierInfo SpecialTeaminfo = Instance.GetTeamSoldierByIndex(0);
        RuntimeSoldierInfo SpecialTeaminfo2 = Instance.GetTeamSoldierByIndex(1);
        RuntimeSoldierInfo SpecialTeaminfo3 = Instance.GetTeamSoldierByIndex(2);

        if (SpecialTeaminfo == null || SpecialTeaminfo2 == null || SpecialTeaminfo3 == null)
            return true;

        if (Instance.GetSoldierCount(SpecialTeaminfo.UnitIndex, true) < SpecialTeaminfo.UnitCount)
        {
            return false;
        }

        if (TableManager.IsOpenableContents(CONTENTS_TYPE.CT_SPECIALTEAM_2_LOCKOFF_LEVEL) &&
            Instance.GetSoldierCount(SpecialTeaminfo2.UnitIndex, true) < SpecialTeaminfo2.UnitCount)
        {
            return false;
        }

        if (TableManager.IsOpenableContents(CONTENTS_TYPE.CT_SPECIALTEAM_3_LOCKOFF_LEVEL) &&
            Instance.GetSoldierCount(SpecialTeaminfo3.UnitIndex, true) < SpecialTeaminfo3.UnitCount)
        {
            return false;
        }

        return true;
    }

    public RuntimeSoldierInfo GetTeamSoldierByIndex(int iTeamIndex)
    {        
        RuntimeSoldierInfo NowRuntimeSoldierInfo = null;

        // Indexes outside the debug list give null rather than an exception.
        if (GameData.Instance.DebugRuntimeSoldierInfo.Count <= iTeamIndex || iTeamIndex < 0)
            return null;

        return GameData.Instance.DebugRuntimeSoldierInfo[iTeamIndex];
    }

    public int GetSoldierSpecialTeamNumber(int SoldierIndex)
    {
        // Returns the position of the first configuration using the soldier. If that one has a
        // count of zero, the result is -1 without looking at later teams.
        for (int i = 0; i < GameData.Instance.DebugRuntimeSoldierInfo.Count; i++)
        {
            if (GameData.Instance.DebugRuntimeSoldierInfo[i].UnitIndex == SoldierIndex)
            {
                if (GameData.Instance.DebugRuntimeSoldierInfo[i].UnitCount > 0)
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
        }
        return -1;
    }

    public void DeleteMyStoreHouseItemListWithCount(int ItemIndex, int ItemCount)
    {


        foreach (ItemInfo MyItemInfo in Instance.MyStoreHouseItemList.elementVector)
        {
            if (ItemIndex == MyItemInfo.m_nIndex)
            {
                // Subtracts, and removes the entry once it reaches zero or below. For example, 5
                // minus 7 leaves -2 and the entry is dropped. Returning right away keeps the
                // enumeration from continuing over the changed list.
                MyItemInfo.m_nCount -= (short)ItemCount;

                if (MyItemInfo.m_nCount <= 0)
                {
                    Instance.MyStoreHouseItemList.elementVector.Remove(MyItemInfo);
                }
                return;
            }
        }

        return;
    }

    public void UpdateBuildingGemList(long BuildingDBKey, GemSlotInfo NewGemInfo)
    {
        foreach (BuildingInfo BuildingInfo in Instance.MyBuildingList.elementVector)
        {
            if (BuildingInfo.m_nBuildingDBKey == BuildingDBKey)
            {
                foreach (GemSlotInfo BuildingGemSlotInfo in BuildingInfo.m_kGemSlotList.elementVector)
                {
                    // Slots are matched by m_nSlotIndex, not by position. Four fields are copied
                    // in, and nothing changes when the building or slot is absent.
                    if (BuildingGemSlotInfo.m_nSlotIndex == NewGemInfo.m_nSlotIndex)
                    {
                        BuildingGemSlotInfo.m_byOpened = NewGemInfo.m_byOpened;
                        BuildingGemSlotInfo.m_nGemIndex = NewGemInfo.m_nGemIndex;
                        BuildingGemSlotInfo.m_nItemIndex = NewGemInfo.m_nItemIndex;
                        BuildingGemSlotInfo.m_nTag = NewGemInfo.m_nTag;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks the building BS_DELETE both in MyBuildingList and in the matching scene scripts,
    /// matched by DB key. A null script is ignored.
    /// </summary>
    public void DisableTownObstacle(DefaultBuilding BuildingScript)
    {
        if (BuildingScript == null)
            return;

        if (Instance.MyBuildingList != null)
        {
            foreach (BuildingInfo buildingInfo in Instance.MyBuildingList.elementVector)
            {
                if (buildingInfo == null) continue;

                if (BuildingScript.DBKey == buildingInfo.m_nBuildingDBKey)
                {
                    buildingInfo.m_eBuildingState = BUILDING_STATE.BS_DELETE;
                }
            }
        }

        if (TownMaster.Instance != null && TownMaster.Instance._BuildController != null && TownMaster.Instance._BuildController.MyDefaultBuildingScripts != null)
        {
            foreach (DefaultBuilding script in TownMaster.Instance._BuildController.MyDefaultBuildingScripts)
            {
                if (script == null) continue;

                if (script.DBKey == BuildingScript.DBKey)
                {
                    script.BuildingState = BUILDING_STATE.BS_DELETE;
                }
            }
        }
    }

    /// <summary>
    /// Restores only the data entry to BS_IDLE; the scene script's state is left as it is.
    /// </summary>
    public void EnableTownObstacle(DefaultBuilding BuildingScript)
    {
        foreach (BuildingInfo buildingInfo in Instance.MyBuildingList.elementVector)
        {
            if (BuildingScript.DBKey == buildingInfo.m_nBuildingDBKey)
            {
                buildingInfo.m_eBuildingState = BUILDING_STATE.BS_IDLE;
            }
        }
    }

    public void SetMyData(UserDataInfo kData, bool bCheckNewQuest = false)
    {
        // MyDataInfo ends up as kData itself, so later changes made through kData show in
        // MyDataInfo.
        MyDataInfo = new UserDataInfo();
        MyDataInfo = kData;
    }

    public void RemoveHeroList(long UnitDBKey)
    {
        if (MyHeroList != null)
        {
            // Removes the first hero with the key and returns at once, which keeps the foreach
            // from continuing over the changed list.
            foreach (HeroInfo heroInfo in MyHeroList.elementVector)
            {
                if (heroInfo.m_nUnitDBKey == UnitDBKey)
                {
                    MyHeroList.elementVector.Remove(heroInfo);
                    return;
                }
            }
        }
    }

    public void AddHeroList(long UnitDBKey, int HeroIndex, short HeroLevel = 1, short HeroGrade = 0)
    {
        if (MyHeroList != null)
        {
            // The new hero gets three empty gem slots, which is the range OpenMyHeroGemSlot can
            // open. Level and grade are cast to byte. The achievement list is then offered the
            // unit index.
            HeroInfo heroInfo = new HeroInfo();
            heroInfo.m_nUnitDBKey = UnitDBKey;
            heroInfo.m_nUnitIndex = HeroIndex;
            heroInfo.m_byLevel = (byte)HeroLevel;
            heroInfo.m_byGrade = (byte)HeroGrade;

            for(int i = 0; i < 3; i++)
            {
                GemSlotInfo buildingSlot = new GemSlotInfo();
                heroInfo.m_kGemSlotList.elementVector.Add(buildingSlot);               
            }

            MyHeroList.elementVector.Add(heroInfo);

            AddMyHeroAchievementList(HeroIndex);
        }
    }

    public void AddHyHeroList(HeroInfo HeroInfo)
    {
        // The given object is stored as is; no gem slots are created.
        MyHeroList.elementVector.Add(HeroInfo);

        AddMyHeroAchievementList(HeroInfo.m_nUnitIndex);
    }

    
    public void OpenMyBuildingGemSlot(long BuildingDBKey, byte SlotIndex)
    {
        foreach (BuildingInfo BuildingInfo in MyBuildingList.elementVector)
        {
            if (BuildingInfo.m_nBuildingDBKey == BuildingDBKey)
            {
                // SlotIndex is the position in the gem slot list, not m_nSlotIndex, and must be
                // within that list.
                BuildingInfo.m_kGemSlotList.elementVector[SlotIndex].m_byOpened = 1;
                return;
            }
        }
    }

    public void OpenMyHeroGemSlot(long HeroDBKey, byte SlotIndex)
    {
        foreach (HeroInfo HeroInfo in MyHeroList.elementVector)
        {
            if (HeroInfo.m_nUnitDBKey == HeroDBKey)
            {
                // Heroes created by AddHeroList have slots 0 to 2.
                HeroInfo.m_kGemSlotList.elementVector[SlotIndex].m_byOpened = 1;
                return;
            }
        }
    }

    public long GetHeroDBKey(int HeroIndex)
    {
        // Returns the DB key of the first hero with the unit index, or -1.
        foreach (HeroInfo HeroInfo in MyHeroList.elementVector)
        {
            if (HeroInfo.m_nUnitIndex == HeroIndex)
            {
                return HeroInfo.m_nUnitDBKey;
            }
        }

        return -1;
    }

    public bool IsFreeHero(long HeroDBKey)
    {
        // A hero is free when it is in no team slot, is not the account leader, and is on no
        // altar; the keeper check also runs.
        if (Instance.IsTeamMember(HeroDBKey)) return false;

        if (HeroDBKey == Instance.GetLeaderHeroDBKey()) return false;

        if (Instance.IsAltarHeroCheck(HeroDBKey)) return false;
        if (Instance.IsKeeperHeroCheck(HeroDBKey)) return false;

        return true;
    }

    /// <summary>
    /// Counts the copies of the unit index that pass the same checks as IsFreeHero.
    /// </summary>
    public int GetHeroCountForFree(int HeroIndex)
    {
        int HeroCount = 0;
        foreach (HeroInfo HeroInfo in MyHeroList.elementVector)
        {
            if (HeroInfo.m_nUnitIndex == HeroIndex)
            {
                if (Instance.IsTeamMember(HeroInfo.m_nUnitDBKey)) continue;

                if (HeroInfo.m_nUnitDBKey == Instance.GetLeaderHeroDBKey()) continue;

                if (Instance.IsAltarHeroCheck(HeroInfo.m_nUnitDBKey)) continue;
                if (Instance.IsKeeperHeroCheck(HeroInfo.m_nUnitDBKey)) continue;

                HeroCount += 1;
            }
        }
        return HeroCount;
    }

    /// <summary>
    /// iClass 0 counts every class. With bOnlyMaxLevel, a hero counts only when its level equals
    /// its HeroBase MaxLevel exactly.
    /// </summary>
    public int GetHeroCount(int iClass, bool bOnlyMaxLevel)
    {
        int HeroCount = 0;
        for (int i = 0; i < MyHeroList.elementVector.Count; i++)
        {
            HeroInfo heroInfo = MyHeroList.elementVector[i];
            if (heroInfo == null) continue;

            HeroBase.Values heroBase = TableManager.GetHeroBase(heroInfo.m_nUnitIndex);

            if (bOnlyMaxLevel == true)
            {
                if (heroBase.MaxLevel != heroInfo.m_byLevel) continue;
            }

            if (iClass != 0)
            {
                if (iClass != heroBase.Class) continue;
            }

            HeroCount += 1;
        }
        return HeroCount;
    }

    public int GetHeroCount(int HeroIndex)
    {
        int HeroCount = 0;
        foreach (HeroInfo HeroInfo in MyHeroList.elementVector)
        {
            if (HeroInfo.m_nUnitIndex == HeroIndex)
            {
                HeroCount += 1;
            }
        }
        return HeroCount;
    }

    public int GetMyHeroCount()
    {
        return MyHeroList.elementVector.Count;
    }

    public int GetRemainHeroCount() 
    {
        // The global hero limit minus the number of owned heroes, the same as GetRemainHero.
        return TableManager.GetGlobalBaseByType(GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue - MyHeroList.elementVector.Count;
    }

    public bool CheckHaveMyHeroAchievementList(int HeroIndex)
    {
        // -1 is rejected before scanning, as in the other achievement methods.
        if (HeroIndex == -1)
            return false;

        for (int i = 0; i < MyHeroAchievementList.elementVector.Count; i++)
        {
            if (MyHeroAchievementList.elementVector[i].m_nHeroIndex == HeroIndex)
            {
                return true;
            }
        }

        return false;
    }

    public bool CheckHaveMyHeroKindAchievementList(int HeroIndex)
    {
        if (HeroIndex == -1)
            return false;

        // Matches HeroIndex itself or any of the four indexes just below it. For example, 1005
        // matches entries from 1001 to 1005.
        int MaxIndex0 = HeroIndex;
        int MaxIndex1 = HeroIndex - 1;
        int MaxIndex2 = HeroIndex - 2;
        int MaxIndex3 = HeroIndex - 3;
        int MaxIndex4 = HeroIndex - 4;


        for (int i = 0; i < MyHeroAchievementList.elementVector.Count; i++)
        {
            if ((MyHeroAchievementList.elementVector[i].m_nHeroIndex == MaxIndex0) || 
                (MyHeroAchievementList.elementVector[i].m_nHeroIndex == MaxIndex1) ||
                (MyHeroAchievementList.elementVector[i].m_nHeroIndex == MaxIndex2) ||
                (MyHeroAchievementList.elementVector[i].m_nHeroIndex == MaxIndex3) ||
                (MyHeroAchievementList.elementVector[i].m_nHeroIndex == MaxIndex4)
                )
            {
                return true;
            }
        }

        return false;
    }

    public bool CheckMaxLevelMyHeroAchievementList(int HeroIndex)
    {
        if (HeroIndex == -1)
            return false;

        for (int i = 0; i < MyHeroAchievementList.elementVector.Count; i++)
        {
            // True only when an entry exists and its flag is 1; the first matching entry decides.
            if (MyHeroAchievementList.elementVector[i].m_nHeroIndex == HeroIndex)
            {
                if (MyHeroAchievementList.elementVector[i].m_bIsAchivement == 1)
                    return true;

                else
                    return false;
            }
        }

        return false;
    }

    public void AddMyHeroAchievementList(int HeroIndex)
    {
        if (HeroIndex == -1)
            return;

        // Nothing is added while the list is empty. Otherwise a missing index is added once with
        // its flag at 0.
        if (MyHeroAchievementList.elementVector.Count <= 0)
            return;

        for (int i = 0; i < MyHeroAchievementList.elementVector.Count; i++)
        {
            if (MyHeroAchievementList.elementVector[i].m_nHeroIndex == HeroIndex)
            {
                return;
            }
        }

        HeroAchievement HeroAchievement = new HeroAchievement();
        HeroAchievement.m_nHeroIndex = HeroIndex;
        HeroAchievement.m_bIsAchivement = 0;
        MyHeroAchievementList.elementVector.Add(HeroAchievement);
    }

    public void MaxMyHeroAchievementList(int HeroIndex)
    {
        if (HeroIndex == -1)
            return;

        if (MyHeroAchievementList.elementVector.Count <= 0)
            return;

        // Sets the flag on every entry with the index; the same empty-list guard applies.
        for (int i = 0; i < MyHeroAchievementList.elementVector.Count; i++)
        {
            if (MyHeroAchievementList.elementVector[i].m_nHeroIndex == HeroIndex)
            {
                MyHeroAchievementList.elementVector[i].m_bIsAchivement = 1;
            }
        }
    }

    

    /// <summary>
    /// Teams are matched by m_byTeamIndex. Empty slots hold 0, resolve to no hero and are skipped.
    /// The first slot whose hero has the unit index is returned.
    /// </summary>
    public HeroInfo GetHeroInfoByTeamTableIndex(int iSelectTeam, int TableIndex)
    {
        for (int j = 0; j < MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; j++)
        {
            HeroTeamInfo heroTeamInfo = MyHeroTeam.m_kHeroTeamInfoList.elementVector[j];
            if (heroTeamInfo.m_byTeamIndex != iSelectTeam)
                continue;

            for (int i = 0; i < heroTeamInfo.m_kHeroList.elementVector.Count; i++)
            {
                HeroInfo heroInfo = GetHeroInfoByDBKey(heroTeamInfo.m_kHeroList.elementVector[i]);
                if (heroInfo != null && heroInfo.m_nUnitIndex == TableIndex)
                {
                    return heroInfo;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Matched by m_byTeamIndex rather than list position; null when no team has it.
    /// </summary>
    public HeroTeamInfo GetTeamHero(int iTeamIndex)
    {
        for (int i = 0; i < MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)
        {
            HeroTeamInfo heroTeamInfo = MyHeroTeam.m_kHeroTeamInfoList.elementVector[i];
            if (heroTeamInfo.m_byTeamIndex == iTeamIndex)
            {
                return heroTeamInfo;
            }
        }

        return null;
    }

    public long GetLeaderHeroDBKey()
    {
        return MyDataInfo.m_nLeaderHeroIdentity;
    }
    public int GetLeaderHeroIndex()
    {
        // 0 when the leader key is not an owned hero.
        HeroInfo Info = GetHeroInfoByDBKey(MyDataInfo.m_nLeaderHeroIdentity);
        if (Info == null)
            return 0;

        return Info.m_nUnitIndex;
    }

    public int GetLeaderHeroLevel()
    {
        // 0 when the leader key is not an owned hero.
        HeroInfo Info = GetHeroInfoByDBKey(MyDataInfo.m_nLeaderHeroIdentity);
        if (Info == null)
            return 0;

        return (int)Info.m_byLevel;
    }


    /// <summary>
    /// Written in place, then TownMaster refreshes the leader when the town scene exists.
    /// </summary>
    public void SetLeaderHero(long HeroIdentity)
    {
        if (MyDataInfo == null) return;

        MyDataInfo.m_nLeaderHeroIdentity = HeroIdentity;
        if (TownMaster.Instance != null)
        {
            TownMaster.Instance.LeaderHeroSetting();
        }
    }
    public bool IsTotalLeaderCheck(long HeroDBKey)
    {
        if (MyDataInfo.m_nLeaderHeroIdentity == HeroDBKey)
        {
            return true;
        }
        return false;
    }

    public bool IsKeeperHeroCheck(long HeroDBKey)
    {
        return false;
    }

    public bool IsAltarHeroCheck(long HeroDBKey)
    {
        // Keys at or below zero are rejected before scanning, and every building type is checked.
        if (HeroDBKey <= 0) return false;

        if (MyBuildingList == null || MyBuildingList.elementVector == null)
            return false;

        foreach (BuildingInfo buildInfo in MyBuildingList.elementVector)
        {
            if (buildInfo.m_nAltarHeroIdentity == HeroDBKey)
            {
                return true;
            }
        }
        return false;
    }

    public long GetAltarDBKeyFromHeroDBKey(long HeroDBKey)
    {
        // Returns 0 when the list is null but -1 when no building holds the hero.
        if (MyBuildingList == null)
            return 0;

        foreach (BuildingInfo buildInfo in MyBuildingList.elementVector)
        {
            if (buildInfo.m_nAltarHeroIdentity == HeroDBKey)
            {
                return buildInfo.m_nBuildingDBKey;
            }
        }

        return -1;
    }

    public int GetAltarNumberByHeroDBKey(long HeroDBKey)
    {
        // The DB key is cast to int for GetAltarBuildingSlotByDBKey. The one-based number is slot
        // + 1, so a building that is not an altar (slot -1) also yields 0, the same value as no
        // match.
        foreach (BuildingInfo buildInfo in MyBuildingList.elementVector)
        {
            if (buildInfo.m_nAltarHeroIdentity == HeroDBKey)
            {
                int SlotNumber = Instance.GetAltarBuildingSlotByDBKey((int)buildInfo.m_nBuildingDBKey);
                return (SlotNumber + 1);
            }
        }

        return 0;
    }

    /// <summary>
    /// The unread counter rises only when a gift is actually added.
    /// </summary>
    public void AddMyGiftList(GiftInfo Gift)
    {
        if (MyGiftList != null)
        {
            if (Gift != null)
            {
                Instance.MyGiftList.elementVector.Add(Gift);
                Instance.NewGiftCount++;
            }
        }
    }
    public void RemoveGiftList(long GiftDBKey)
    {
        if (MyGiftList != null)
        {
            // Removes the first gift with the key and returns, so the foreach does not continue
            // over the changed list.
            foreach (GiftInfo Gift in MyGiftList.elementVector)
            {
                if (Gift.m_llGiftKey == GiftDBKey)
                {
                    MyGiftList.elementVector.Remove(Gift);
                    return;
                }
            }
        }
    }

    public void UpdateMyDefenceStageAchieveStarList(int StageIndex)
    {
        // Keeps the highest floor reached. The index changes only when the new stage's FloorNumber
        // is higher, or when the current index has no table row. For example, stored floor 4 and a
        // new floor 6 updates; floor 3 does not. The new stage's row is not null-checked, and the
        // index is cast to short.
        if( TableManager.GetDefencestage(Instance.MyDataInfo.m_nDefenseStageIndex) != null) {
            if (TableManager.GetDefencestage(Instance.MyDataInfo.m_nDefenseStageIndex).FloorNumber < TableManager.GetDefencestage(StageIndex).FloorNumber)
            {
                Instance.MyDataInfo.m_nDefenseStageIndex = (short)StageIndex;
            }
        } else { 
            Instance.MyDataInfo.m_nDefenseStageIndex = (short)StageIndex;
        }
    
    }

    public FRIEND_STATE FindStateToFriendDBKey(long friendDBKey)
    {
        // A DB key not in the friend list reads as FRIEND_DELETED.
        for (int i = 0; i < Instance.MyFriendList.elementVector.Count; i++)
        {
            if (Instance.MyFriendList.elementVector[i].m_nIdentity == friendDBKey)
            {
                return Instance.MyFriendList.elementVector[i].m_eState;
            }
        }

        return FRIEND_STATE.FRIEND_DELETED;
    }

    public void IncreaseBoobooShopBuyCount()
    {
        // The count is a byte, so 255 plus one wraps to 0.
        byte bShopCount = MyCommunityInfo.m_byBuyEventShopCount;
        bShopCount += 1;
        MyCommunityInfo.m_byBuyEventShopCount = bShopCount;
    }

    /// <summary>
    /// 빌딩정보 덮어쓰기 기능. 빌딩 상태, 업그레이드 생산형 빌딩 등 이동.
    /// </summary>
    /// <param name="kInfo"></param>
    public void UpdateBuildingInfo(BuildingInfo kInfo)
    {
        if (null == MyBuildingList)
            return;

        // Buildings are matched by DB key. A new key appends kInfo itself. A known key keeps its
        // existing object in the list and calls CopyFrom on it, so references obtained earlier
        // from the lookups stay valid.
        BuildingInfo userbuildingInfo = MyBuildingList.elementVector.Find(x => x.m_nBuildingDBKey == kInfo.m_nBuildingDBKey);
        if (null == userbuildingInfo)
        {
            MyBuildingList.elementVector.Add(kInfo);
        }
        else
        {
            userbuildingInfo.CopyFrom(kInfo);
        }
    }

    public void AddStorehouseItem(int iIndex, short iCount)
    {
        // Indexes at or below zero are ignored. A new entry starts at zero and is marked new
        // before the count is added; an existing entry's new flag is left as it was.
        if (iIndex <= 0)
            return;

        ItemInfo kItemInfo = MyStoreHouseItemList.elementVector.Find(x => x.m_nIndex == iIndex);
        if (null == kItemInfo)
        {
            kItemInfo = new ItemInfo();
            kItemInfo.m_nIndex = iIndex;
            kItemInfo.m_bIsNew = 1;
            
            MyStoreHouseItemList.elementVector.Add(kItemInfo);
        }

        kItemInfo.m_nCount += iCount;
    }

    public bool CheckTiredTeamHero()
    {
        if (null == HeroTiredController.Instance)
            return false;

        // Every slot key is passed to the controller, including the 0 of empty slots. The result
        // is false when no HeroTiredController exists.
        for (int i = 0; i < MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)
        {
            for (int j = 0; j < MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector.Count; j++)
            {
                if (HeroTiredController.Instance.IsNotEnoughStaminaHero(MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j]))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsClearEventTutorial(int iTutorial)
    {
        return true;
    }

    public void ClearEventTutorial()
    {
    }

    public void AddClearEventTutorial(int iTutorial)
    {
    }

    public void SetBoosterEndDate( float RemainTime )
    {
        // The end time is the local clock plus RemainTime seconds, split into fields. For example,
        // 23:59:30 plus 45 seconds becomes 00:00:15 on the next day, with the date fields rolled
        // over.
        DateTime BoosterEndTime = DateTime.Now;
        BoosterEndTime = BoosterEndTime.AddSeconds(RemainTime);

        BoosterEndDate.m_Year = (short)BoosterEndTime.Year;
        BoosterEndDate.m_nMonth = (byte)BoosterEndTime.Month;
        BoosterEndDate.m_Day = (byte)BoosterEndTime.Day;
        BoosterEndDate.m_Hour = (byte)BoosterEndTime.Hour;
        BoosterEndDate.m_Minute = (byte)BoosterEndTime.Minute;
        BoosterEndDate.m_Second = (byte)BoosterEndTime.Second;
    }

    public void SetLastClearStageIndex( int Index )
    {
        LastClearStageIndex = Index;
    }

    public void InitAttackShieldCount()
    {
        MyDataInfo.m_nShieldAttackCount = 0;
    }

    public void AddAttackShieldCount()
    {
        // The count rises only while the balance table returns a nonzero value for the next step.
        // For example, with nonzero values for steps 1 to 3 and 0 for step 4, the count stops at
        // 3.
        if (TableManager.GetBalanceShieldAttack(MyDataInfo.m_nShieldAttackCount + 1) != 0)
        {
            MyDataInfo.m_nShieldAttackCount++;
        }
    }

    /// <summary>
    /// Clears stage progress, unlocks, production-building data and storehouse items with their
    /// views, and resets LastClearStageIndex. Buildings, heroes, soldiers and MyDataInfo are left
    /// as they are.
    /// </summary>
    public void ClearData()
    {
        if (null != Instance.MyStageList)
        {
            Instance.MyStageList.elementVector.Clear();
        }
        if (null != Instance.MyStageAchieveStarList)
        {
            Instance.MyStageAchieveStarList.elementVector.Clear();
        }
        Instance.LastClearStageIndex = 0;

        if (null != Instance.MyUnlockList)
        {
            Instance.MyUnlockList.Clear();
        }

        if (null != Instance.UserProductBuildingDict)
        {
            Instance.UserProductBuildingDict.Clear();
        }

        if (null != Instance.MyStoreHouseItemList)
        {
            Instance.MyStoreHouseItemList.elementVector.Clear();
        }
        if (null != Instance._StoreHouseItemViewList)
        {
            Instance._StoreHouseItemViewList.Clear();
        }
    }
    #endregion

    #region Private Method
    #endregion

    #region Event Method
    #endregion

    #region Coroutine Method
    #endregion

    #region static Field
    #endregion

    #region Static Method
    #endregion

    #region Static Property
    /// <summary>
    /// Returns null while GlobalData.Instance is null. Many methods here reach their fields through
    /// Instance rather than this, so they act on the object GlobalData holds.
    /// </summary>
    public static UserDataManager Instance
    {
        get
        {
            if (null == GlobalData.Instance)
                return null;

            return GlobalData.Instance.mUserDataManager;
        }
    }
    #endregion
}
