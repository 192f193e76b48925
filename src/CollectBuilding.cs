/*
 * Produces gold, mana stone or soul over time for a town building, depending on Type, and drives
 * its resource icons through ProductBehavior. Start2 and SettingResource load the cap and
 * per-second rate from the building table and town buffs. Update2 then passes real elapsed time to
 * TimeCountProcess, which slices it into FrameInterval steps for _TimeCountProcess. Each time the
 * Seconds countdown runs out, the stock is recomputed from AccumulateTime and capped, and the full
 * and gain icons are switched on or off. Outside the town scene nothing accumulates; in battle,
 * OnDamage spawns a hit effect and reports the building's HP rate to the plunder UI.
 */
using EntitySystem;
using UnityEngine;

public class CollectBuilding : DefaultBuilding
{
    /// <summary>
    /// Awake2 reads this behavior's prefab fields directly and registers it through AddBehavior, so
    /// it must be assigned before Awake2 runs.
    /// </summary>
    public ProductBehavior ProductBehavior;
    /// <summary>
    /// Length in seconds of one countdown cycle. Seconds is reloaded from it after each recompute,
    /// and the resource setup sets it to 1 for the three resource types.
    /// </summary>
    public float ResourcTime = 1;
    /// <summary>
    /// Amount added per whole second of AccumulateTime. It is set from the town buff amount for
    /// this TableIndex plus the keeper bonus.
    /// </summary>
    public float ResourcePoint = 1;
    /// <summary>
    /// Stock cap taken from the building table. The stock is clamped to it, and the full icon turns
    /// on once the stock reaches it.
    /// </summary>
    public int ResourctLimit = 999;
    /// <summary>
    /// Minimum stock before the gain icon may show. Setup sets it to 10% of the cap, rounded; for
    /// example, a cap of 999 gives RoundToInt(99.9) = 100.
    /// </summary>
    public int ResourceViewCount = 20;
    /// <summary>
    /// Cooldown in realtime seconds between gain icon displays, measured from
    /// fPrevResourceGainTime.
    /// </summary>
    public float ResourceViewTime = 15f;
    /// <summary>
    /// Realtime of the previous gain icon display. While it is at or below zero, as with its
    /// initial -1, the cooldown check is skipped.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector] public float fPrevResourceGainTime = -1;

    /// <summary>
    /// Gates _TimeCountProcess. Only Start2 in the town scene sets it to true, so in other scenes
    /// the countdown never runs.
    /// </summary>
    public bool IsStart;
    /// <summary>
    /// Countdown in seconds to the next stock recompute, reduced by each FrameInterval slice.
    /// </summary>
    public float Seconds;
    /// <summary>
    /// Total real time fed to TimeCountProcess. The stock is rebuilt from this total on each
    /// recompute rather than added to per tick.
    /// </summary>
    public float AccumulateTime;
    /// <summary>
    /// Each AlreadyHave field is the base amount added on top of the time-based gain for its
    /// resource; the matching Have field holds the computed, capped stock.
    /// </summary>
    public float AlreadyHaveResourceGold;
    public float HaveResourceGold;
    public float AlreadyHaveResourceManaStone;
    public float HaveResourceManaStone;
    public float AlreadyHaveResourceSoul;
    public float HaveResourceSoul;

    /// <summary>
    /// Hit effect spawned under the building by OnDamage. Awake2 loads it from ZenDamageObj_path
    /// when it is not set.
    /// </summary>
    public GameObject ZenDamageObj;
    public string ZenDamageObj_path;

    public GameObject Obj_GetResourceShow;
    public string Obj_GetResourceShow_path;

    /// <summary>
    /// Any prefab not wired in the inspector is loaded from its bundle path, including the three
    /// ProductBehavior prefabs, before ProductBehavior is registered with the base through
    /// AddBehavior.
    /// </summary>
    protected override void Awake2()
    {

        base.Awake2();
        if (ZenDamageObj == null)
        {
            ZenDamageObj = BundleResources.Load(ZenDamageObj_path) as GameObject;
        }

        if (Obj_GetResourceShow == null)
        {
            Obj_GetResourceShow = BundleResources.Load(Obj_GetResourceShow_path) as GameObject;
        }


        if (ProductBehavior.ProgressbarPrefab == null)
        {
            ProductBehavior.ProgressbarPrefab = BundleResources.Load(ProductBehavior.ProgressbarPrefab_path) as GameObject;
        }

        if (ProductBehavior.ProductIconPrefab == null)
        {
            ProductBehavior.ProductIconPrefab = BundleResources.Load(ProductBehavior.ProductIconPrefab_path) as GameObject;
        }

        if (ProductBehavior.ResourceIconPrefab == null)
        {
            ProductBehavior.ResourceIconPrefab = BundleResources.Load(ProductBehavior.ResourceIconPrefab_path) as GameObject;
        }

        AddBehavior(ProductBehavior);
    }

    /// <summary>
    /// Only in the town scene are the limits loaded and the countdown enabled. In any other scene
    /// IsStart stays false, so _TimeCountProcess does nothing.
    /// </summary>
    protected override void Start2()
    {
        base.Start2();

        if (GlobalData.Instance.mSceneType == eSceneType.TOWN)
        {
            SettingResource();

            IsStart = true;
        }
        else
        {
            IsStart = false;
        }
    }

    public override bool IsResourceBuilding()
    {
        return true;
    }


    private float fPrevTime;

    /// <summary>
    /// Returns early outside the town scene, while the building is in BS_BUILD, or when IsTownScene
    /// is false. Otherwise it feeds EntityMaster's real elapsed time, not the frame DeltaTime, into
    /// TimeCountProcess.
    /// </summary>
    protected override void Update2(int CurFrame, float DeltaTime)
    {

        base.Update2(CurFrame, DeltaTime);

        if (GlobalData.Instance.mSceneType != eSceneType.TOWN)
        {
            return;
        }

        if (BuildingState == WD_Define.BUILDING_STATE.BS_BUILD)
        {
            return;
        }

        if (!GlobalData.Instance.IsTownScene)
        {
            return;
        }


        float fDeltaTime = DeltaTime;

        TimeCountProcess(CurFrame, EntityMaster.Instance.GetRealElaspedTime());

        if (fPrevTime > 0)
        {
            fDeltaTime = Time.time - fPrevTime;
        }
        fPrevTime = Time.time;

    }

    /// <summary>
    /// Reapplies the table cap and buffed rate for the current Type, refreshes the icon and
    /// restarts the countdown; unlike SettingResource, it leaves RealMakeBuildingTime untouched.
    /// For any Type other than the three listed, the values keep their previous settings, but the
    /// icon and Seconds are still refreshed.
    /// </summary>
    public override void UpdateBuilding()
    {
        switch (Type)
        {
            case WD_Define.BUILDING_TYPE.BT_GOLDMINE:

                ResourctLimit = TableManager.GetBuildingFunctionInfo(TableIndex).MaxGold;
                ResourcTime = 1;
                ResourcePoint = TownMaster.Instance.TownMenuView.NowBuff_GetBuilding_GoldAmount(TableIndex) + CheckKeeperBuffGoldAddMount();
                // Example: a MaxGold of 2500 gives a view threshold of RoundToInt(250f) = 250.
                ResourceViewCount = Mathf.RoundToInt(ResourctLimit * 0.1f);

                break;


            case WD_Define.BUILDING_TYPE.BT_CRYSTALMINE:


                ResourctLimit = TableManager.GetBuildingFunctionInfo(TableIndex).MaxManaStone;
                ResourcTime = 1;
                ResourcePoint = TownMaster.Instance.TownMenuView.NowBuff_GetBuilding_MansStoneAmount(TableIndex) + CheckKeeperBuffManaStoneAddMount();
                ResourceViewCount = Mathf.RoundToInt(ResourctLimit * 0.1f);

                break;

            case WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS:

                ResourctLimit = TableManager.GetBuildingFunctionInfo(TableIndex).MaxSoul;
                ResourcTime = 1;
                ResourcePoint = TownMaster.Instance.TownMenuView.NowBuff_GetBuilding_SoulAmount(TableIndex) + CheckKeeperBuffManaStoneAddMount();
                ResourceViewCount = Mathf.RoundToInt(ResourctLimit * 0.1f);

                break;
        }

        ProductBehavior.SettingResourceIcon(Type, ResourctLimit, this);

        Seconds = ResourcTime;
    }

    public float CheckKeeperBuffGoldAddMount()
    {
        float _amount = 0;

        return _amount;
    }

    public float CheckKeeperBuffGoldAddMountPercent()
    {
        float _amount = 0;

        return _amount;
    }



    public float CheckKeeperBuffManaStoneAddMount()
    {
        float _amount = 0;

        return _amount;
    }

    public float CheckKeeperBuffSoulAddMount()
    {
        float _amount = 0;

        return _amount;
    }



    public float CheckKeeperBuffMansStoneAddMountPercent()
    {
        float _amount = 0;

        return _amount;
    }

    /// <summary>
    /// Performs the same setup as UpdateBuilding and also stamps RealMakeBuildingTime with the
    /// current Time.time. Start2 calls it once in the town scene.
    /// </summary>
    public void SettingResource()
    {
        switch (Type)
        {
            case WD_Define.BUILDING_TYPE.BT_GOLDMINE:

                ResourctLimit = TableManager.GetBuildingFunctionInfo(TableIndex).MaxGold;
                ResourcTime = 1;
                ResourcePoint = TownMaster.Instance.TownMenuView.NowBuff_GetBuilding_GoldAmount(TableIndex) + CheckKeeperBuffGoldAddMount();
                ResourceViewCount = Mathf.RoundToInt(ResourctLimit * 0.1f);

                break;


            case WD_Define.BUILDING_TYPE.BT_CRYSTALMINE:


                ResourctLimit = TableManager.GetBuildingFunctionInfo(TableIndex).MaxManaStone;
                ResourcTime = 1;
                ResourcePoint = TownMaster.Instance.TownMenuView.NowBuff_GetBuilding_MansStoneAmount(TableIndex) + CheckKeeperBuffManaStoneAddMount();
                ResourceViewCount = Mathf.RoundToInt(ResourctLimit * 0.1f);

                break;

            case WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS:

                ResourctLimit = TableManager.GetBuildingFunctionInfo(TableIndex).MaxSoul;
                ResourcTime = 1;
                ResourcePoint = TownMaster.Instance.TownMenuView.NowBuff_GetBuilding_SoulAmount(TableIndex) + CheckKeeperBuffSoulAddMount();
                ResourceViewCount = Mathf.RoundToInt(ResourctLimit * 0.1f);

                break;
        }

        // Called after the switch so the icon gets the cap just loaded. Seconds is reset so the
        // first recompute comes one ResourcTime later.
        ProductBehavior.SettingResourceIcon(Type, ResourctLimit, this);

        Seconds = ResourcTime;

        RealMakeBuildingTime = Time.time;
    }

    /// <summary>
    /// Adds the whole elapsed time to AccumulateTime at once, then runs _TimeCountProcess in
    /// FrameInterval-sized slices until the remainder reaches zero or below. The loop body runs at
    /// least once, even for zero elapsed time, and it ends only if FrameInterval is positive.
    /// Example: 0.05 s with a FrameInterval of 0.02 leaves 0.03, then 0.01, then -0.01, so three
    /// slices run and 0.06 s is counted off Seconds.
    /// </summary>
    public void TimeCountProcess(int CurFrame, float DeltaTime)
    {
        AccumulateTime += DeltaTime;

        while (true)
        {
            float consume = EntityMaster.Instance.FrameInterval;

            DeltaTime -= consume;

            _TimeCountProcess(consume);

            if (DeltaTime <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Allows the gain icon only when the building is idle and the stock has reached
    /// ResourceViewCount. Once fPrevResourceGainTime is positive, at least ResourceViewTime
    /// realtime seconds must also have passed since it. Example: a previous display at 100 s, the
    /// current time at 110 s and a 15 s cooldown return false.
    /// </summary>
    private bool CheckEnableToShowResourceGainIcon(float fAmount)
    {
        if (BuildingState != WD_Define.BUILDING_STATE.BS_IDLE)
        {
            return false;
        }

        if (fAmount < ResourceViewCount)
        {
            return false;
        }

        if (fPrevResourceGainTime > 0.0f)
        {
            if (Time.realtimeSinceStartup - fPrevResourceGainTime < ResourceViewTime)
            {
                return false;
            }
        }

        return true;
    }

    public void OnResourceIcon()
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.OnResourceIcon();
        }
    }

    /// <summary>
    /// Counts Seconds down by each slice. The slice that finds Seconds at or below zero does not
    /// decrement it; instead it reloads Seconds from ResourcTime and recomputes the stock for the
    /// current Type as Ceil(AccumulateTime) * ResourcePoint + AlreadyHave, clamped to
    /// ResourctLimit. Example: AccumulateTime 12.3, ResourcePoint 5 and AlreadyHaveResourceGold 100
    /// give 13 * 5 + 100 = 165.
    /// </summary>
    public void _TimeCountProcess(float DeltaTime)
    {
        if (IsStart)
        {
            if (Seconds <= 0)
            {
                IsStart = false;
                Seconds = ResourcTime;

                switch (Type)
                {
                    case WD_Define.BUILDING_TYPE.BT_GOLDMINE:
                        // The stock is recomputed only while at least one more ResourcePoint fits
                        // under the cap; with a cap of 999 and a point of 5, that means a stock of
                        // 994 or less. Once the stock is clamped at the cap it stays there, and
                        // only the icon state below is refreshed.
                        if (HaveResourceGold <= ResourctLimit - ResourcePoint)
                        {
                            // Rounding up counts a partly elapsed second as a whole one, so 0.1 s
                            // already yields one ResourcePoint.
                            HaveResourceGold = Mathf.Ceil(AccumulateTime) * ResourcePoint + AlreadyHaveResourceGold;

                            if (HaveResourceGold >= ResourctLimit)
                            {
                                HaveResourceGold = ResourctLimit;
                                ProductBehavior.OnFullResourceIcon();
                            }
                            else
                            {
                                ProductBehavior.OffFullResourceIcon();
                            }

                            if (ProductBehavior != null)
                            {
                                // The gain icon and its figures are shown only when
                                // CheckEnableToShowResourceGainIcon passes; otherwise the icon is
                                // hidden.
                                if (CheckEnableToShowResourceGainIcon(HaveResourceGold))
                                {
                                    ProductBehavior.OnResourceIcon();
                                    ProductBehavior.SettingResourceInfo(ResourctLimit, AlreadyHaveResourceGold, HaveResourceGold);
                                }
                                else
                                {
                                    ProductBehavior.OffResourceIcon();
                                }
                            }
                        }
                        else
                        {
                            if (ProductBehavior != null)
                            {
                                // Near or at the cap, the view threshold and cooldown are skipped:
                                // an idle building shows the icon with the current figures, and
                                // any other state hides it.
                                if (BuildingState == WD_Define.BUILDING_STATE.BS_IDLE)
                                {
                                    ProductBehavior.OnResourceIcon();
                                    ProductBehavior.SettingResourceInfo(ResourctLimit, AlreadyHaveResourceGold, HaveResourceGold);
                                }
                                else
                                {
                                    ProductBehavior.OffResourceIcon();
                                }
                            }
                        }

                        break;


                    case WD_Define.BUILDING_TYPE.BT_CRYSTALMINE:

                        // Same logic as the gold branch, applied to the mana stone fields.
                        if (HaveResourceManaStone <= ResourctLimit - ResourcePoint)
                        {
                            HaveResourceManaStone = Mathf.Ceil(AccumulateTime) * ResourcePoint + AlreadyHaveResourceManaStone;

                            if (HaveResourceManaStone >= ResourctLimit)
                            {
                                HaveResourceManaStone = ResourctLimit;
                                ProductBehavior.OnFullResourceIcon();
                            }
                            else
                            {
                                ProductBehavior.OffFullResourceIcon();
                            }

                            if (ProductBehavior != null)
                            {
                                if (CheckEnableToShowResourceGainIcon(HaveResourceManaStone))
                                {
                                    ProductBehavior.OnResourceIcon();
                                    ProductBehavior.SettingResourceInfo(ResourctLimit, AlreadyHaveResourceManaStone, HaveResourceManaStone);
                                }
                                else
                                {
                                    ProductBehavior.OffResourceIcon();
                                }
                            }
                        }
                        else
                        {
                            if (ProductBehavior != null)
                            {
                                if (BuildingState == WD_Define.BUILDING_STATE.BS_IDLE)
                                {
                                    ProductBehavior.OnResourceIcon();
                                    ProductBehavior.SettingResourceInfo(ResourctLimit, AlreadyHaveResourceManaStone, HaveResourceManaStone);
                                }
                                else
                                {
                                    ProductBehavior.OffResourceIcon();
                                }
                            }
                        }

                        break;

                    case WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS:
                        // Same logic again, applied to the soul fields.
                        if (HaveResourceSoul <= ResourctLimit - ResourcePoint)
                        {
                            HaveResourceSoul = Mathf.Ceil(AccumulateTime) * ResourcePoint + AlreadyHaveResourceSoul;

                            if (HaveResourceSoul >= ResourctLimit)
                            {
                                HaveResourceSoul = ResourctLimit;
                                ProductBehavior.OnFullResourceIcon();
                            }
                            else
                            {
                                ProductBehavior.OffFullResourceIcon();
                            }

                            if (ProductBehavior != null)
                            {
                                if (CheckEnableToShowResourceGainIcon(HaveResourceSoul))
                                {
                                    ProductBehavior.OnResourceIcon();
                                    ProductBehavior.SettingResourceInfo(ResourctLimit, AlreadyHaveResourceSoul, HaveResourceSoul);
                                }
                                else
                                {
                                    ProductBehavior.OffResourceIcon();
                                }
                            }
                        }
                        else
                        {
                            if (ProductBehavior != null)
                            {
                                if (BuildingState == WD_Define.BUILDING_STATE.BS_IDLE)
                                {
                                    ProductBehavior.OnResourceIcon();
                                    ProductBehavior.SettingResourceInfo(ResourctLimit, AlreadyHaveResourceSoul, HaveResourceSoul);
                                }
                                else
                                {
                                    ProductBehavior.OffResourceIcon();
                                }
                            }
                        }

                        break;
                }

                // IsStart is restored after the switch, so the next slice continues the countdown.
                IsStart = true;
            }
            else
            {
                Seconds -= DeltaTime;
            }
        }
    }

    protected override void OnPostHit(HitableBehavior behavior, HitableBehavior.HitMessage msg)
    {
        base.OnPostHit(behavior, msg);
    }

    /// <summary>
    /// After the base damage handling, a positive hit spawns the hit effect and reports the
    /// building's HP rate to the plunder UI under DBKeyForServer.
    /// </summary>
    public override void OnDamage(HitableBehavior behavior, HitableBehavior.HitMessage msg)
    {
        base.OnDamage(behavior, msg);

        if (msg.Damage <= 0)
        { // 데미지가 0이면 아얏 표시를 하지 않음.
            return;
        }

        if (ZenDamageObj != null)
        {
            // MasterPool.NEW_CREATE is cleared only for this Spawn call and set back to true right
            // after it.
            MasterPool.NEW_CREATE = false;
            GameObject prefab = MasterPoolExtensions.Spawn(ZenDamageObj);
            MasterPool.NEW_CREATE = true;

            if (prefab != null)
            {
                // The effect is parented to the building with a zero local position so it sits at
                // the building's origin; the localPosition line overrides the world position set
                // just before it.
                prefab.transform.parent = this.gameObject.transform;
                prefab.transform.position = Vector3.zero;
                prefab.transform.localPosition = Vector3.zero;
            }
        }

        // The base's BuildingType string is compared with the enum names, and each of the three
        // resource kinds goes to its own plunder report; any other type reports nothing.
        if (GetBase() != null && GetBase().BuildingType == WD_Define.BUILDING_TYPE.BT_CRYSTALMINE.ToString())
        {
            NewBattleUI_Plunder.Instance.Ctrl_PvPGain.CheckDamageCrystalBuilding(DBKeyForServer, GetHPRate());
        }
        else if (GetBase() != null && GetBase().BuildingType == WD_Define.BUILDING_TYPE.BT_GOLDMINE.ToString())
        {
            NewBattleUI_Plunder.Instance.Ctrl_PvPGain.CheckDamageGoldBuilding(DBKeyForServer, GetHPRate());
        }
        else if (GetBase() != null && GetBase().BuildingType == WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS.ToString())
        {
            NewBattleUI_Plunder.Instance.Ctrl_PvPGain.CheckDamageSoulBuilding(DBKeyForServer, GetHPRate());
        }
    }

    /// <summary>
    /// Both buff effect methods only forward to the base's bottom effect toggles.
    /// </summary>
    public void OnBuffEffect()
    {
        OnBottomEffect();
    }

    public void OffBuffEffect()
    {
        OffBottomEffect();
    }
}
