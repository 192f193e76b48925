/*
 * Runs the town menu screen. It switches the menu's cameras, shows the builder counts and the
 * first active buff, and keeps a local list of active buff entries (`_NowOnBuffList`) built from
 * the user's buff data. The cost helpers add up reduction rates from the town buff table over that
 * list and subtract the result from base costs. Building and item production costs go through
 * `TownBuffManager` instead. Every frame, `Update` runs the PvP deposit check and compares the
 * mini-game timers, turning an alert marker on or off.
 */
using UnityEngine;
using System.Collections.Generic;

using static AsyncSocketBase;
using ReaL;

using LitJson;

public class TownMenuViewController : GameViewController
{
	/// <summary>
	/// Holds the `Camera` and `UICamera` components that `SetCameraActive` looks up and toggles.
	/// </summary>
	public GameObject TownMenuCamera;
	public LandCamera _LandCamera;
	public Camera Camera_TownMenuCamera;

    //Builder Count
    int NowBuilder;
    /// <summary>
    /// `SetBuilderCount` fills this together with `NowBuilder` from `TownMaster`, or sets both to 1
    /// when `TownMaster` is absent.
    /// </summary>
    int MaxBuilder;
    public UILabel Label_NowBuilder;
    public UILabel Label_MaxBuilder;

    // Buff Info
    public TownActiveBuffView _TownActiveBuffView;
    public Transform Transform_BuffInfoTootip;

    // Message Box
    public MessageBoxViewController _MessageBoxViewController;

    // Present MessageBox
    public PresentBoxViewController _PresentBoxViewController;
    
    // Resource Effect
    public TweenScale TweenScale_GetGoldEffect;
    public TweenScale TweenScale_GetManaEffect;
    public TweenScale TweenScale_GetSoulEffect;

    /// <summary>
    /// These are looked up from `TownMenuCamera` on the first `SetCameraActive` call and reused
    /// after that. A component that is missing stays null and is looked up again on each later
    /// call.
    /// </summary>
    private Camera mMenuCamera = null;
    private UICamera mMenuUICamera = null;

    public GameObject Obj_SlideButton;

    /// <summary>
    /// The local set of active buffs. `InitSettingTownBuff` rebuilds it, `AddNowOnBuffList` appends
    /// to it and `RemoveBuff` shrinks it. The cost helpers that add up reduction rates iterate this
    /// list.
    /// </summary>
    public List<OnBuffInfo> _NowOnBuffList = new List<OnBuffInfo>();

    /// <summary>
    /// If `ContentsManager` is absent, the free-gacha markers keep whatever active state they
    /// already had.
    /// </summary>
    void Start()
    {
        SetBuilderCount();

        if (ContentsManager.Instance != null)
        {
            if (ContentsManager.Instance.IsNowFreeGacha())
            {
                OnFreeGachaOK();
            }
            else
            {
                OffFreeGachaOK();
            }
        }
    }

    /// <summary>
    /// Only the two menu camera components are disabled here. The `LandCamera` that `UIOn` enables
    /// is left as it is.
    /// </summary>
    public override void UIOff()
    {
        SetCameraActive(false);
    }

    /// <summary>
    /// The two components are enabled or disabled independently, and a missing one is skipped
    /// without affecting the other.
    /// </summary>
    public void SetCameraActive(bool bActive)
    {
        if (mMenuCamera == null)
            mMenuCamera = TownMenuCamera.GetComponent<Camera>();

        if (mMenuUICamera == null)
            mMenuUICamera = TownMenuCamera.GetComponent<UICamera>();

        if (mMenuCamera != null)
        {
            mMenuCamera.enabled = bActive;
        }
        if (mMenuUICamera != null)
        {
            mMenuUICamera.enabled = bActive;
        }
    }
    /// <summary>
    /// The first `TownMaster` and `QuestManager` calls are null-guarded, but the later calls use
    /// `TownMaster.Instance` directly, so it must exist whenever `UIOn` runs. `CheckBuff` refreshes
    /// the main view's lists and buildings before the cameras are switched.
    /// </summary>
    public override void UIOn()
    {
        InitUSerDataSetting();
        UserName.text = UserDataManager.Instance.GetMyNick();

        if (TownMaster.Instance != null) TownMaster.Instance.LeaderHeroSetting();
        if (QuestManager.Instance != null) QuestManager.Instance.CheckQuest();
        CheckBuff();
        SpecialTeamObjChecker();
        TownMaster.Instance.CheckChallengeClear();

        // 재화 가득참 잠금 시스템
        TownMaster.Instance.CheckWareHouesFull();
        
        // The main view's camera is switched off before this menu's cameras are switched on. If
        // there is no main view, only the menu cameras change.
        if (TownMaster.Instance.TownMainView != null)
        {
            TownMaster.Instance.TownMainView.SetCameraActive(false);
        }
        SetCameraActive(true);
        _LandCamera.GetComponent<LandCamera>().enabled = true;
    }

    /// <summary>
    /// Both checks run once per frame while this component is enabled.
    /// </summary>
    void Update()
    {
        CheckUpdatePvPDepositResource();
        CheckMiniGameAlram();
    }

    /// <summary>
    /// Only the first entry of `MyBuffList` is examined. It is shown if its remaining seconds are
    /// above 0; otherwise, or when the list is empty, the buff view is hidden. Nothing happens if
    /// no buff view is assigned.
    /// </summary>
    public void CheckNowActiveBuff()
    {
        if (_TownActiveBuffView != null)
        {
            if (UserDataManager.Instance.MyBuffList.elementVector.Count > 0)
            {
                if (UserDataManager.Instance.MyBuffList.elementVector[0].m_fRemainSec > 0)
                {
                    _TownActiveBuffView.SettingActiveBuff(UserDataManager.Instance.MyBuffList.elementVector[0]);
                    _TownActiveBuffView.OnActiveBuff();
                }
                else
                {
                    _TownActiveBuffView.OffActiveBuff();
                }
            }
            else
            {
                _TownActiveBuffView.OffActiveBuff();
            }
        }
    }

    /// <summary>
    /// An index with no buff table row is ignored. The entry is added to the list of `TownMaster`'s
    /// `TownMenuView`, not necessarily to this instance's list. Unlike `RemoveBuff`, it does not
    /// refresh the main view.
    /// </summary>
    public void AddNowOnBuffList(int BuffIndex, float BuffRemainTime)
    {
        if (TableManager.GetBuffBase(BuffIndex) == null) { return; }
        OnBuffInfo _OnBuffInfo = new OnBuffInfo();
        _OnBuffInfo.m_nBuffIndex = BuffIndex;
        _OnBuffInfo.m_dwRemainSec = BuffRemainTime;
        _OnBuffInfo.m_sBuffUseType = TableManager.GetBuffBase(BuffIndex).BuffUseType;
		_OnBuffInfo.m_shProperty = TableManager.GetBuffBase( BuffIndex ).GroupNumber;

        TownMaster.Instance.TownMenuView._NowOnBuffList.Add(_OnBuffInfo);
    }

    /// <summary>
    /// A negative current count is displayed as "0", while the maximum is displayed unchanged. For
    /// example, now = -1 and max = 3 shows "0" and "3". A label that is unassigned is skipped.
    /// </summary>
    public void SetBuilderCount()
    {
        if (TownMaster.Instance != null)
        {
            MaxBuilder = TownMaster.Instance.GetMaxBuilderCount();
            NowBuilder = TownMaster.Instance.GetNowBuilderCount();
        }
        else
        {
            MaxBuilder = 1;
            NowBuilder = 1;
        }

        if (Label_NowBuilder != null)
        {
            if (NowBuilder < 0)
            {
                Label_NowBuilder.text = "0";
            }
            else
            {
            	Label_NowBuilder.text = NowBuilder.ToString();
			}
        }
        if (Label_MaxBuilder != null)
        {
            Label_MaxBuilder.text = MaxBuilder.ToString();
        }
    }

    void TownBuffUpdate()
    {
        if (_NowOnBuffList == null || _NowOnBuffList.Count <= 0)
            return;

        bool bRemoveBuff = false;
        OnBuffInfo _RemoveTarget = new OnBuffInfo();
        foreach (OnBuffInfo _elementObj in _NowOnBuffList)
        {
            _elementObj.m_dwRemainSec -= Time.deltaTime;
            if (_elementObj.m_dwRemainSec <= 0)
            {
            }
        }

        if (bRemoveBuff == true && _RemoveTarget != null)
        {
            RemoveBuff(_RemoveTarget);
        }
    }

    /// <summary>
    /// Entries are matched by buff index only, not by reference. When several entries share the
    /// index, the loop keeps the last match, so exactly that one entry is removed per call. The
    /// main view is refreshed even when nothing matched.
    /// </summary>
    void RemoveBuff(OnBuffInfo _Buff)
    {
        bool b_search = false;
        OnBuffInfo TempDelTarget = new OnBuffInfo();
        foreach (OnBuffInfo _elementObj in _NowOnBuffList)
        {
            if (_elementObj.m_nBuffIndex == _Buff.m_nBuffIndex)
            {
                b_search = true;
                TempDelTarget = _elementObj;
            }
        }

        if (b_search == true)
        {
            // `TempDelTarget` is the list's own element, so `Remove` deletes that entry rather
            // than an equal-looking copy.
            _NowOnBuffList.Remove(TempDelTarget);
        }

        UpdateBuffList();
    }

    /// <summary>
    /// Same index search as the overload above, with the last match removed and the main view
    /// refreshed afterwards.
    /// </summary>
    public void RemoveBuff(int BuffIndex)
    {
        bool b_search = false;
        OnBuffInfo TempDelTarget = new OnBuffInfo();
        foreach (OnBuffInfo _elementObj in _NowOnBuffList)
        {
            if (_elementObj.m_nBuffIndex == BuffIndex)
            {
                b_search = true;
                TempDelTarget = _elementObj;
            }
        }

        if (b_search == true)
        {
            _NowOnBuffList.Remove(TempDelTarget);
        }

        UpdateBuffList();
    }

    /// <summary>
    /// A null list or a missing main view skips the refresh; an empty list still refreshes the
    /// main view's lists and buildings.
    /// </summary>
    void CheckBuff()
    {
        if (_NowOnBuffList == null || TownMaster.Instance.TownMainView == null)
            return;

        TownMaster.Instance.TownMainView.UpdateAllViewList();
        TownMaster.Instance.TownMainView.UpdateAllBuildingSetting();
    }
    //// Buff 
    public  void InitSettingTownBuff()
    {
        _NowOnBuffList.Clear();

        if (UserDataManager.Instance.MyBuffList != null && UserDataManager.Instance.MyBuffList.elementVector.Count > 0)
        {
            foreach (WD_Struct.BuffInfo _element in UserDataManager.Instance.MyBuffList.elementVector)
            {
                if (TableManager.GetBuffBase(_element.m_nBuffIndex) == null) { continue; }
                OnBuffInfo _OnBuffInfo = new OnBuffInfo();
                _OnBuffInfo.m_nBuffIndex = _element.m_nBuffIndex;
                _OnBuffInfo.m_dwRemainSec = _element.m_fRemainSec;                
                _OnBuffInfo.m_sBuffUseType = TableManager.GetBuffBase(_element.m_nBuffIndex).BuffUseType;
				_OnBuffInfo.m_shProperty = TableManager.GetBuffBase( _element.m_nBuffIndex ).GroupNumber;

                _NowOnBuffList.Add(_OnBuffInfo);
            }
        }
        SettingBuffList();
    }
    /// <summary>
    /// `SettingBuffList` and `UpdateBuffList` both just run `CheckBuff`. They give separate call
    /// points for initial setup and for later changes.
    /// </summary>
    public void SettingBuffList()
    {
        CheckBuff();
    }

    public void UpdateBuffList()
    {
        CheckBuff();
    }

    ////////////Soldier Buff Util
    public int NowBuff_GetUpgradeSoldier_NeedGold(int UnitIndex, int BaseGold)
    {
        int ResultGold = BaseGold;
        float ReduceGoldPercent = 0f;

        if (_NowOnBuffList != null)
        {
            foreach (OnBuffInfo _Info in _NowOnBuffList)
            {
                TBL.WD_Buff.BuffTownStat.Values _TempTownInfo = TableManager.GetBuffTown(_Info.m_nBuffIndex);
                if (_TempTownInfo == null)
                    continue;

                ReduceGoldPercent += _TempTownInfo.ReducePrice_RecruitSoldier;
            }
        }

        return ResultGold - (int)Mathf.Floor(ResultGold * ReduceGoldPercent);
    }
    public float NowBuff_GetUpgradeSoldier_ReduceGoldPercent(int UnitIndex)
    {
        float ReduceGoldPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return ReduceGoldPercent;
    }
    public int NowBuff_GetGuardian_AddDefenceUnitAmount()
    {
        int AddUnitAmount = 0;        

        if (_NowOnBuffList != null)
        {
        }

        return AddUnitAmount;
    }

    public int NowBuff_GetUpgradeSoldier_NeedCrystal(int UnitIndex, int BaseCrystal)
    {
        int ResultCrystal = BaseCrystal;
        float ReduceCrystalPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return ResultCrystal - (int)Mathf.Floor(ResultCrystal * ReduceCrystalPercent);
    }
    public float NowBuff_GetUpgradeSoldier_ReduceCrystalPercent(int UnitIndex)
    {
        float ReduceCrystalPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return ReduceCrystalPercent;
    }
    ////////////Hero Buff Util
    public int NowBuff_GetUpgradeHero_NeedGold(int UnitIndex, int BaseGold)
    {
        int ResultGold = BaseGold;
        float ReduceGoldPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return ResultGold - (int)Mathf.Floor(ResultGold * ReduceGoldPercent);
    }
    public float NowBuff_GetUpgradeHero_ReduceGoldPercent(int UnitIndex)
    {
        float ReduceGoldPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return ReduceGoldPercent;
    }
    public int NowBuff_GetUpgradeHero_NeedCrystal(int UnitIndex, int BaseCrystal)
    {
        int ResultCrystal = BaseCrystal;
        float ReduceCrystalPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }


        return ResultCrystal - (int)Mathf.Floor(ResultCrystal * ReduceCrystalPercent);
    }
    public float NowBuff_GetUpgradeHero_ReduceCrystalPercent(int UnitIndex)
    {
        float ReduceCrystalPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return ReduceCrystalPercent;
    }
    public int NowBuff_GetLevelUpHero_NeedGold(int UnitIndex, int BaseGold)
    {
        int ResultGold = BaseGold;
        float ReduceGoldPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return ResultGold - (int)Mathf.Floor(ResultGold * ReduceGoldPercent);
    }
    public float NowBuff_GetLevelUpHero_ReduceGoldPercent(int UnitIndex)
    {
        float ReduceGoldPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return ReduceGoldPercent;
    }
    public int NowBuff_GetLevelUpHero_NeedCrystal(int UnitIndex, int BaseCrystal)
    {
        int ResultCrystal = BaseCrystal;
        float ReduceCrystalPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return ResultCrystal - (int)Mathf.Floor(ResultCrystal * ReduceCrystalPercent);
    }
    public float NowBuff_GetLevelUpHero_ReduceCrystalPercent(int UnitIndex)
    {
        float ReduceCrystalPercent = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return ReduceCrystalPercent;
    }

    //// Product Buff Util
    public int NowBuff_GetRecruitSoldier_Gold(int UnitIndex)
    {
        int TempRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(UnitIndex);
        TBL.WD_Soldier.SoldierProduction.Values BaseInfo = TableManager.GetSoldierProduction(UnitIndex, TempRefinementLevel);
        if (BaseInfo == null)
            return 0;
        int BaseUnitGold = (int)BaseInfo.ProduceGold;
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
            foreach (OnBuffInfo _Info in _NowOnBuffList)
            {
                TBL.WD_Buff.BuffTownStat.Values _TempSoldierInfo = TableManager.GetBuffTown(_Info.m_nBuffIndex);
                if (_TempSoldierInfo == null)
                    continue;

                BuffRate += _TempSoldierInfo.ReducePrice_RecruitSoldier;
            }
        }

        return BaseUnitGold - (int)Mathf.Floor(BaseUnitGold * BuffRate);
    }

    /// <summary>
    /// Returns the same summed rate that `NowBuff_GetRecruitSoldier_Gold` subtracts, so a shown
    /// percentage matches the computed price.
    /// </summary>
    public float NowBuff_GetRecruitSoldier_ReduceGoldPercent(int UnitIndex)
    {
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
            foreach (OnBuffInfo _Info in _NowOnBuffList)
            {
                TBL.WD_Buff.BuffTownStat.Values _TempSoldierInfo = TableManager.GetBuffTown(_Info.m_nBuffIndex);
                if (_TempSoldierInfo == null)
                    continue;

                BuffRate += _TempSoldierInfo.ReducePrice_RecruitSoldier;
            }
        }

        return BuffRate;
    }


    /// <summary>
    /// The mana stone price uses the same `ReducePrice_RecruitSoldier` rate as the gold price, so
    /// both currencies get an identical discount.
    /// </summary>
    public int NowBuff_GetRecruitSoldier_ManaStone(int UnitIndex)
    {
        int TempRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(UnitIndex);
        TBL.WD_Soldier.SoldierProduction.Values BaseInfo = TableManager.GetSoldierProduction(UnitIndex, TempRefinementLevel);
        if (BaseInfo == null)
            return 0;
        int BaseUnitCrystal = (int)BaseInfo.ProduceManaStone;
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
            foreach (OnBuffInfo _Info in _NowOnBuffList)
            {
                TBL.WD_Buff.BuffTownStat.Values _TempSoldierInfo = TableManager.GetBuffTown(_Info.m_nBuffIndex);
                if (_TempSoldierInfo == null)
                    continue;

                BuffRate += _TempSoldierInfo.ReducePrice_RecruitSoldier;
            }
        }

        return BaseUnitCrystal - (int)Mathf.Floor(BaseUnitCrystal * BuffRate);
    }
    /// <summary>
    /// Same summed rate as the gold and mana stone recruit helpers.
    /// </summary>
    public float NowBuff_GetRecruitSoldier_ReduceCrystalPercent(int UnitIndex)
    {
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
            foreach (OnBuffInfo _Info in _NowOnBuffList)
            {
                TBL.WD_Buff.BuffTownStat.Values _TempSoldierInfo = TableManager.GetBuffTown(_Info.m_nBuffIndex);
                if (_TempSoldierInfo == null)
                    continue;

                BuffRate += _TempSoldierInfo.ReducePrice_RecruitSoldier;
            }
        }

        return BuffRate;
    }

    ///// ITEM SHOP
    public int NowBuff_GetItemShop_Gold(int ItemShopIndex)
    {
        TBL.WD_Shop.Item_Shop.Values _ItemShopInfo = TableManager.GetItemShop(ItemShopIndex);
        if (_ItemShopInfo == null)
            return 0;

        int BaseItemPrice = (int)_ItemShopInfo.BuyGold;
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BaseItemPrice - (int)Mathf.Floor(BaseItemPrice * BuffRate);
    }
    public float NowBuff_GetItemShop_GoldReducePercent(int ItemShopIndex)
    {
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BuffRate;
    }
    public int NowBuff_GetItemShop_MansStone(int ItemShopIndex)
    {
        TBL.WD_Shop.Item_Shop.Values _ItemShopInfo = TableManager.GetItemShop(ItemShopIndex);
        if (_ItemShopInfo == null)
            return 0;

        int BaseItemPrice = (int)_ItemShopInfo.BuyManaStone;
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BaseItemPrice - (int)Mathf.Floor(BaseItemPrice * BuffRate);
    }
    public float NowBuff_GetItemShop_CrystalReducePercent(int ItemShopIndex)
    {
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BuffRate;
    }

    //BUILDING SHOP

    public int NowBuff_GetBuildingShop_Gold(int BuildingShopIndex)
    {
        TBL.WD_Building.BuildingInfo.Values _BuildingShopInfo = TableManager.GetBuildingInfo(BuildingShopIndex);
        if (_BuildingShopInfo == null)
        {
            if (Debug.isDebugBuild)
            {
            }
            return 0;
        }

        int Gold = _BuildingShopInfo.ProduceGold;

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            Gold = 0;
        }

        return TownBuffManager.GetBuildGold(Gold);
    }

    /// <summary>
    /// `CompleteSec` goes through `TownBuffManager.GetBuildTime`, and the int cast drops any
    /// fractional part of the result.
    /// </summary>
    public int NowBuff_GetBuildingShop_BuildTime(int BuildingShopIndex)
    {
        TBL.WD_Building.BuildingInfo.Values _BuildingShopInfo = TableManager.GetBuildingInfo(BuildingShopIndex);
        if (_BuildingShopInfo == null)
        {
            if (Debug.isDebugBuild)
            {
            }
            return 0;
        }

        int BuildTime = _BuildingShopInfo.CompleteSec;

        return (int)TownBuffManager.GetBuildTime(BuildTime);
    }

    public float NowBuff_GetBuilding_GoldTime(int BuildingShopIndex)
    {
        TBL.WD_Building.BuildingFunction.Values _BuildingFunctionInfo = TableManager.GetBuildingFunctionInfo(BuildingShopIndex);
        if (_BuildingFunctionInfo == null)
        {
            if (Debug.isDebugBuild)
            {
            }
            return 0;
        }
        float BaseGoldTime = (float)_BuildingFunctionInfo.GoldTickSec;
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BaseGoldTime - (int)Mathf.Floor(BaseGoldTime * BuffRate);
    }

    public float NowBuff_GetBuilding_GoldAmount(int BuildingShopIndex)
    {
        TBL.WD_Building.BuildingFunction.Values _BuildingFunctionInfo = TableManager.GetBuildingFunctionInfo(BuildingShopIndex);
        if (_BuildingFunctionInfo == null)
        {
            if (Debug.isDebugBuild)
            {
            }
            return 0;
        }

        float BaseGoldTime = (float)_BuildingFunctionInfo.GoldTickSec;
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BaseGoldTime + (BaseGoldTime * BuffRate);
    }

    public float NowBuff_GetBuilding_GoldAmountPercent(int BuildingShopIndex)
    {
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BuffRate;
    }

    public float NowBuff_GetBuilding_ManaStoneTime(int BuildingShopIndex)
    {
        TBL.WD_Building.BuildingFunction.Values _BuildingFunctionInfo = TableManager.GetBuildingFunctionInfo(BuildingShopIndex);
        if (_BuildingFunctionInfo == null)
        {
            if (Debug.isDebugBuild)
            {
            }
            return 0;
        }
        float BaseGoldTime = (float)_BuildingFunctionInfo.ManaStoneTicSec;
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BaseGoldTime - (int)Mathf.Floor(BaseGoldTime * BuffRate);
    }

    public float NowBuff_GetBuilding_SoulAmount(int BuildingShopIndex)
    {
        TBL.WD_Building.BuildingFunction.Values _BuildingFunctionInfo = TableManager.GetBuildingFunctionInfo(BuildingShopIndex);
        if (_BuildingFunctionInfo == null)
        {
            if (Debug.isDebugBuild)
            {
            }
            return 0;
        }

        float BaseCrystalTime = (float)_BuildingFunctionInfo.SoulTicSec;
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BaseCrystalTime + (BaseCrystalTime * BuffRate);
    }

    public float NowBuff_GetBuilding_MansStoneAmount(int BuildingShopIndex)
    {
        TBL.WD_Building.BuildingFunction.Values _BuildingFunctionInfo = TableManager.GetBuildingFunctionInfo(BuildingShopIndex);
        if (_BuildingFunctionInfo == null)
        {
            if (Debug.isDebugBuild)
            {
            }
            return 0;
        }

        float BaseCrystalTime = (float)_BuildingFunctionInfo.ManaStoneTicSec;
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BaseCrystalTime + (BaseCrystalTime * BuffRate);
    }
    public float NowBuff_GetBuilding_MansStoneAmountPercent(int BuildingShopIndex)
    {
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BuffRate;
    }

    // PRODUCT ITEM
    public int NowBuff_GetProductItem_Gold(int ItemIndex)
    {
        TBL.WD_Item.ItemProduction.Values _ItemProductionInfo = TableManager.GetItemProductionBase(ItemIndex);
        if (_ItemProductionInfo == null)
        {
            if (Debug.isDebugBuild)
            {
            }
            return 0;
        }
        int ItemLockGold = _ItemProductionInfo.NeedGold;        

        return TownBuffManager.GetProduceGold(ItemLockGold);
    }
    public float NowBuff_GetProductItem_GoldReducePercent(int ItemIndex)
    {
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BuffRate;
    }

    /// <summary>
    /// Same lookup as the gold version, with `NeedManastone` passed to
    /// `TownBuffManager.GetProduceManastone`.
    /// </summary>
    public int NowBuff_GetProductItem_MansStone(int ItemIndex)
    {
        TBL.WD_Item.ItemProduction.Values _ItemProductionInfo = TableManager.GetItemProductionBase(ItemIndex);
        if (_ItemProductionInfo == null)
        {
            if (Debug.isDebugBuild)
            {
            }
            return 0;
        }
        int ItemLockMansStone = _ItemProductionInfo.NeedManastone;    
        return TownBuffManager.GetProduceManastone(ItemLockMansStone);
    }
    public float NowBuff_GetProductItem_MansStoneReducePercent(int ItemIndex)
    {
        float BuffRate = 0f;

        if (_NowOnBuffList != null)
        {
        }

        return BuffRate;
    }

    /// <summary>
    /// `CompleteSec` is passed to `TownBuffManager.GetProduceTime` as a float, and the result is
    /// returned without rounding.
    /// </summary>
    public float NowBuff_GetProductItem_Time(int ItemIndex)
    {
        TBL.WD_Item.ItemProduction.Values _ItemProductionInfo = TableManager.GetItemProductionBase(ItemIndex);
        if (_ItemProductionInfo == null)
        {
            if (Debug.isDebugBuild)
            {
            }
            return 0;
        }
        float ItemLockTime = _ItemProductionInfo.CompleteSec;

        return TownBuffManager.GetProduceTime(ItemLockTime);
    }


    /// <summary>
    /// Each `Play...Effect` method runs its tween forward when one is assigned and does nothing
    /// otherwise.
    /// </summary>
    public void PlayGetGoldEffect()
    {

        if (TweenScale_GetGoldEffect != null)
        {
            TweenScale_GetGoldEffect.Play(true);
        }
    }
    public void PlayGetManaEffect()
    {
        if (TweenScale_GetManaEffect != null)
        {
            TweenScale_GetManaEffect.Play(true);
        }
    }
    public void PlayGetSoulEffect()
    {
        if (TweenScale_GetSoulEffect != null)
        {
            TweenScale_GetSoulEffect.Play(true);
        }
    }

    /// <summary>
    /// Each of the three team objects is made active exactly when its content check passes and
    /// inactive when it fails. Unassigned objects are skipped, but `ObjectManager.Instance` must
    /// exist.
    /// </summary>
    public void SpecialTeamObjChecker()
    {
        if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_1_LOCKOFF_LEVEL, false))
        {
            if (ObjectManager.Instance.Obj_SpecialTeam1 != null) ObjectManager.Instance.Obj_SpecialTeam1.SetActive(false);
        }
        else
        {
            if (ObjectManager.Instance.Obj_SpecialTeam1 != null) ObjectManager.Instance.Obj_SpecialTeam1.SetActive(true);
        }

        if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_2_LOCKOFF_LEVEL, false))
        {
            if (ObjectManager.Instance.Obj_SpecialTeam2 != null) ObjectManager.Instance.Obj_SpecialTeam2.SetActive(false);
        }
        else
        {
            if (ObjectManager.Instance.Obj_SpecialTeam2 != null) ObjectManager.Instance.Obj_SpecialTeam2.SetActive(true);
        }

        if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_3_LOCKOFF_LEVEL, false))
        {
            if (ObjectManager.Instance.Obj_SpecialTeam3 != null) ObjectManager.Instance.Obj_SpecialTeam3.SetActive(false);
        }
        else
        {
            if (ObjectManager.Instance.Obj_SpecialTeam3 != null) ObjectManager.Instance.Obj_SpecialTeam3.SetActive(true);
        }
    }

    /// <summary>
    /// Remaining time is the server-given seconds minus the real time elapsed since the stored
    /// start stamp. For example, 300 remaining seconds with a start at 1000 and a current time of
    /// 1350 gives 300 − 350 = −50, which turns the alert on. Both timers must still be above 0 for
    /// the alert to be off. This runs every frame from `Update`.
    /// </summary>
    public void CheckMiniGameAlram()
    {
        float MineTimeChecker = UserDataManager.Instance.MyCommunityInfo.m_nMineRemainSec - (Time.realtimeSinceStartup - GlobalData.Instance.MinigameMine_StartTime);
        float ThiefTimeChecker = UserDataManager.Instance.MyCommunityInfo.m_nThiefRemainSec - (Time.realtimeSinceStartup - GlobalData.Instance.MinigameThief_StartTime);

        if (MineTimeChecker <= 0 || ThiefTimeChecker <= 0)
        {
            OnMiniGameAlram();
        }
        else
        {
            OffMiniGameAlram();
        }
    }
    public GameObject Obj_MiniGameMenuAlram;

    /// <summary>
    /// Besides showing the marker and setting the global flag, this marks the folder button, but
    /// only while the main view's folder is closed.
    /// </summary>
    public void OnMiniGameAlram()
    {
        if (Obj_MiniGameMenuAlram != null)
        {
            Obj_MiniGameMenuAlram.SetActive(true);
        }

        GlobalData.Instance.MinigameMenuNewObject = true;

        if (TownMaster.Instance != null && TownMaster.Instance.TownMainView != null && TownMaster.Instance.TownMainView.isFolderOpen == false)
        {
            TownMaster.Instance.OnFolderBtnNewAlram();
        }
    }

    /// <summary>
    /// Clears the marker and the global flag, but leaves the folder button's alert untouched.
    /// </summary>
    public void OffMiniGameAlram()
    {
        if (Obj_MiniGameMenuAlram != null)
        {
            Obj_MiniGameMenuAlram.SetActive(false);
        }

        GlobalData.Instance.MinigameMenuNewObject = false;
    }

    /// <summary>
    /// `OnFreeGachaOK` and `OffFreeGachaOK` switch every object in this list together.
    /// </summary>
    public List<GameObject> List_FreeGachaOK = new List<GameObject>();

    public void OnFreeGachaOK()
    {
        for (int i = 0; i < List_FreeGachaOK.Count; i++)
        {
            List_FreeGachaOK[i].SetActive(true);
        }
    }

    public void OffFreeGachaOK()
    {
        for (int i = 0; i < List_FreeGachaOK.Count; i++)
        {
            List_FreeGachaOK[i].SetActive(false);
        }
    }
}

/// <summary>
/// Data for one active buff. `RemoveBuff` matches entries by `m_nBuffIndex`, and the town buff
/// table is looked up by the same index. `m_shProperty` holds the table's group number and
/// `m_sBuffUseType` its use type.
/// </summary>
public class OnBuffInfo
{
    public int m_nBuffIndex;
    public float m_dwRemainSec;
    public short m_shProperty;
    public string m_sBuffUseType;
}
