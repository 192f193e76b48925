/*
 * Runs a town building that queues soldiers through server round trips, and keeps its floating
 * icons and progress bar in step with that queue. Every server reply replaces
 * _ProductingSoldierList outright. CheckProductSoldierList then reads the first entry to set the
 * Seconds countdown, IsReady and the progress bar. LateUpdate or the stepped _TimeCountProcess
 * notices when the countdown ends, and either requests collection or parks the entry at zero when
 * population is full; UpdateBuilding retries a parked entry once room appears. IsServerRequest is
 * raised when a recruit or cancel packet goes out and lowered on reply, on error, or after a short
 * delay.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WD_Struct;
using WD_Define;
using ReaL;
using NData;
using ARSAccountUtility;

/// <summary>
/// Extends DefaultBuilding. BuildingState, DBKey, Type, BuildingResources and RealMakeBuildingTime
/// come from the base class, and the base Awake2 and Start2 run inside the overrides here.
/// </summary>
public class ProductionBuilding : DefaultBuilding
{
    /// <summary>
    /// Selects which queue this building drives. Of all the _ProductType checks in this class, Item
    /// only picks the icon style in MakeBuildingNotice; notices, queue requests, countdown
    /// completion and TotalMakeTimeSetting all act only for Soldier.
    /// </summary>
    public enum ProductType
    {
        Item = 0,
        Soldier,
        MAX
    }

    /// <summary>
    /// Set true inside the send delegate of a recruit or cancel request. It is cleared when the
    /// reply or error arrives, or after ServerRequestDelayTime when IsServerRequestDelay is set.
    /// ReqCancelProductSoldier refuses to send while it is true.
    /// </summary>
    public bool IsServerRequest = false;

    /// <summary>
    /// Nothing in this class fills it; recruit, cancel and completion replies only clear its
    /// elements. The recruit and cancel handlers call Clear without a null test, so it must stay
    /// non-null.
    /// </summary>
    public RegisterItemInfoList _ProductingItemList = new RegisterItemInfoList();
    /// <summary>
    /// Each server reply replaces this list wholesale; apart from that, only the head entry's
    /// m_nElapsedSec is ever written here. Only element 0 drives the countdown. An m_nElapsedSec of
    /// zero or less is treated as finished.
    /// </summary>
    public RecruitInfoList _ProductingSoldierList = new RecruitInfoList();

    /// <summary>
    /// Owns the floating progress bar. Awake2 fills in its three prefabs from their paths and
    /// registers it with AddBehavior. Several item-effect methods below dereference its
    /// _progressbarInst without a null check.
    /// </summary>
    public EntitySystem.ProductBehavior ProductBehavior;

    /// <summary>
    /// Set by SettingProductView. Replies refresh it only when the currently selected building has
    /// the same DBKey as the request.
    /// </summary>
    public ProductViewController _ProductViewController;

    // 알림 팝업
    public GameObject BuildingNoticePrefab;
    /// <summary>
    /// Resource path used when BuildingNoticePrefab is not assigned on the component. If this load
    /// yields nothing, Awake2 tries BuildingNoticeInst_path next for the same field.
    /// </summary>
    public string BuildingNoticePrefab_path;
    /// <summary>
    /// The live notice icon, created once by MakeBuildingNotice and destroyed by OnBuildingNotice
    /// or OffBuildingNotice. While it is non-null, no second icon is made.
    /// </summary>
    public GameObject BuildingNoticeInst;
    public string BuildingNoticeInst_path;

    // 일감 터치
    public GameObject BuildingCanWorkPrefab;
    public string BuildingCanWorkPrefab_path;
    /// <summary>
    /// The live can-work icon, created and destroyed the same way as BuildingNoticeInst.
    /// </summary>
    public GameObject BuildingCanWorkInst;

    public bool IsOverlap = false;

    public ProductType _ProductType;

    /// <summary>
    /// True while a countdown for the head soldier is running. CheckProductSoldierList sets it when
    /// the head's m_nElapsedSec is above zero. LateUpdate or _TimeCountProcess clears it when time
    /// has run out.
    /// </summary>
    public bool IsReady = false;
    /// <summary>
    /// Set when a finished soldier cannot be collected because the population is full. Cleared when
    /// the completion request is sent.
    /// </summary>
    public bool IsStop = false;

    /// <summary>
    /// Seconds left in the head entry's current loop, as computed by CheckProductSoldierList.
    /// _TimeCountProcess counts it down, and LateUpdate measures real time against it.
    /// </summary>
    public float Seconds = 0.0f;
    float fPrevTime;    // 시작되는 시간

    // NowRemainTime 용
    public float _startTime = 0.0f;
    /// <summary>
    /// Equals Seconds minus the real time passed since _startTime, recomputed each LateUpdate while
    /// IsReady is true. For example, Seconds 5, _startTime 100 and realtime 103 give 2.
    /// </summary>
    public float NowRemainTime = 0.0f;

    /// <summary>
    /// How long ServerRequestRecorver keeps IsServerRequest raised after a reply, when
    /// IsServerRequestDelay is true.
    /// </summary>
    public float ServerRequestDelayTime = 0.2f;
    public bool IsServerRequestDelay = false;

    /// <summary>
    /// Loads any prefab that is not set on the component from its resource path, before the base
    /// setup runs and ProductBehavior is attached. It then hides the working effect and stops the
    /// working animation, so the building starts with no work effect or animation showing.
    /// </summary>
    protected override void Awake2()
    {
        if (BuildingNoticePrefab == null)
        {
            BuildingNoticePrefab = BundleResources.Load(BuildingNoticePrefab_path) as GameObject;
        }

        // Second attempt: if the notice path gave nothing, the instance path is loaded into the
        // same prefab field.
        if (BuildingNoticePrefab == null)
        {
            BuildingNoticePrefab = BundleResources.Load(BuildingNoticeInst_path) as GameObject;
        }

        if (BuildingCanWorkPrefab == null)
        {
            BuildingCanWorkPrefab = BundleResources.Load(BuildingCanWorkPrefab_path) as GameObject;
        }

        if (ProductBehavior.ProgressbarPrefab == null)
            ProductBehavior.ProgressbarPrefab = BundleResources.Load(ProductBehavior.ProgressbarPrefab_path) as GameObject;

        if (ProductBehavior.ProductIconPrefab == null)
            ProductBehavior.ProductIconPrefab = BundleResources.Load(ProductBehavior.ProductIconPrefab_path) as GameObject;

        if (ProductBehavior.ResourceIconPrefab == null)
            ProductBehavior.ResourceIconPrefab = BundleResources.Load(ProductBehavior.ResourceIconPrefab_path) as GameObject;

        // Base setup runs only after the prefab fields are filled, and ProductBehavior is
        // registered after the base setup.
        base.Awake2();
        AddBehavior(ProductBehavior);

        if (BuildingResources.WorkingInstance != null)
            BuildingResources.WorkingInstance.SetActive(false);
        PlayWorkingAnimation(false);
    }

    void OnDisable()
    {
        if (name.Contains("B_Barrack_"))
        {
            // 콜 스텍
            int iTemp = 0;
        }
    }

    /// <summary>
    /// Stamps RealMakeBuildingTime on every start, but raises notice icons only when the scene type
    /// is TOWN and the town scene flag is set.
    /// </summary>
    protected override void Start2()
    {
        base.Start2();

        RealMakeBuildingTime = Time.realtimeSinceStartup;

        if (GlobalData.Instance.mSceneType != eSceneType.TOWN) return;
        if (!GlobalData.Instance.IsTownScene) return;

        OnBuildingNotice();
    }


    /// <summary>
    /// Acts for Soldier buildings only. An idle building with an empty queue, outside the tutorial,
    /// shows exactly one icon: can-work when the population has room, or notice when it is full. In
    /// any other state both icons are removed.
    /// </summary>
    public void OnBuildingNotice()
    {
        if (_ProductType == ProductType.Soldier)
        {
            // 병원 건물 아이들이면,,
            if (BuildingState == BUILDING_STATE.BS_IDLE
                && _ProductingSoldierList != null
                && _ProductingSoldierList.elementVector.Count == 0
                && !GlobalData.Instance.IsTutorialPlaying)
            {
                // The two icons exclude each other: whichever one is made, the other is destroyed.
                if (!TownMaster.Instance.IsFullSoldierPopulation())
                {
                    MakeBuildingCanWork();
                    // 알림 off
                    if (BuildingNoticeInst != null)
                        Destroy(BuildingNoticeInst);
                }
                else
                {
                    MakeBuildingNotice();
                    // 일감 독촉 off
                    if (BuildingCanWorkInst != null)
                        Destroy(BuildingCanWorkInst);
                }
            }
            else
            {   // 다 꺼준다
                if (BuildingNoticeInst != null)
                    Destroy(BuildingNoticeInst);

                if (BuildingCanWorkInst != null)
                    Destroy(BuildingCanWorkInst);
            }
        }
    }

    // 알림용 아이콘
    public void MakeBuildingNotice()
    {
        // Creates the icon at most once, because the BuildingNoticeInst null check skips creation
        // while an icon exists. A destroyed instance compares equal to null under Unity's object
        // rules once destruction has happened, so a later call after OffBuildingNotice makes a
        // fresh icon.
        if (BuildingNoticePrefab != null)
        {
            if (BuildingNoticeInst == null)
            {
                GameObject TempBuilingNoticeInst = Instantiate(BuildingNoticePrefab,
                                                                   new Vector3(0, 0, 0),
                                                                   Quaternion.identity) as GameObject;

                if (TempBuilingNoticeInst == null)
                    return;

                // FollowTarget keeps the icon over this building's transform; both of its cameras
                // are set to the town build camera.
                FollowTarget FT = TempBuilingNoticeInst.GetComponent<FollowTarget>();
                if (FT != null)
                {
                    if (transform != null)
                    {
                        FT.TargetTransform = transform;
                    }
                    FT.FromCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
                    FT.ToCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
                }

                BuildingNoticeIconView BuildingNoticeIcon_View = TempBuilingNoticeInst.GetComponent<BuildingNoticeIconView>();
                if (BuildingNoticeIcon_View != null)
                {
                    switch (_ProductType)
                    {
                        case ProductType.Item:
                            BuildingNoticeIcon_View.SetProductItemn();
                            break;

                        case ProductType.Soldier:
                            BuildingNoticeIcon_View.SetProductSoldier();
                            break;

                        default:
                            break;
                    }

                    // For gem mixing shops, this call comes after the type-based icon chosen
                    // above.
                    if (this.Type == BUILDING_TYPE.BT_GEMSTONEMIXSHOP)
                    {
                        BuildingNoticeIcon_View.SetGemMix();
                    }
                }

                BuildingNoticeInst = TempBuilingNoticeInst;

                // Parented under the shared BuildingIcons container rather than under the building
                // itself.
                if (TownMaster.Instance != null)
                    BuildingNoticeInst.transform.parent = TownMaster.Instance.BuildingIcons;
            }

        }
    }

    /// <summary>
    /// Same gate as OnBuildingNotice, but it manages only the can-work icon and does not check the
    /// population.
    /// </summary>
    public void OnBuildingCanWork()
    {
        if (_ProductType == ProductType.Soldier)
        {
            // 병원 건물 아이들이면,,
            if (BuildingState == BUILDING_STATE.BS_IDLE
                && _ProductingSoldierList != null
                && _ProductingSoldierList.elementVector.Count == 0
                && !GlobalData.Instance.IsTutorialPlaying)
            {
                MakeBuildingCanWork();
            }
            else
            {
                // 일감 독촉 off
                if (BuildingCanWorkInst != null)
                    Destroy(BuildingCanWorkInst);
            }
        }
    }

    // 일감 안해~ 독촉~!
    public void MakeBuildingCanWork()
    {
        // Mirrors MakeBuildingNotice. Only Soldier gets an explicit icon style here; other types
        // keep the prefab's own look.
        if (BuildingCanWorkPrefab != null)
        {
            if (BuildingCanWorkInst == null)
            {
                GameObject TempBuilingCanWorkInst = Instantiate(BuildingCanWorkPrefab,
                                                                   new Vector3(0, 0, 0),
                                                                   Quaternion.identity) as GameObject;

                if (TempBuilingCanWorkInst == null)
                    return;

                FollowTarget FT = TempBuilingCanWorkInst.GetComponent<FollowTarget>();
                if (FT != null)
                {
                    if (transform != null)
                    {
                        FT.TargetTransform = transform;
                    }
                    FT.FromCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
                    FT.ToCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
                }

                BuildingNoticeIconView BuildingNoticeIcon_View = TempBuilingCanWorkInst.GetComponent<BuildingNoticeIconView>();
                if (BuildingNoticeIcon_View != null)
                {
                    switch (_ProductType)
                    {
                        case ProductType.Soldier:
                            BuildingNoticeIcon_View.SetProductSoldier();
                            break;

                        default:
                            break;
                    }
                }

                BuildingCanWorkInst = TempBuilingCanWorkInst;

                if (TownMaster.Instance != null)
                    BuildingCanWorkInst.transform.parent = TownMaster.Instance.BuildingIcons;
            }

        }
    }

    public void OffBuildingNotice()
    {
        if (BuildingNoticeInst != null)
            Destroy(BuildingNoticeInst);
    }

    
    public void OffBuildingCanWork()
    {
        if (BuildingCanWorkInst != null)
            Destroy(BuildingCanWorkInst);
    }
  

    /// <summary>
    /// A recruiting soldier building with a non-zero DBKey asks the server for its queue. The reply
    /// then rebuilds the countdown and the bar. The timestamp is refreshed even outside the town
    /// scene.
    /// </summary>
    public void ProductingStart(BuildingInfo BuildingInfo)
    {
        RealMakeBuildingTime = Time.realtimeSinceStartup;

        if (!GlobalData.Instance.IsTownScene) return;

        if (_ProductType == ProductType.Soldier)
        {

            if (BuildingState == BUILDING_STATE.BS_RECRUITING)
            {
                if (DBKey != 0L)
                    ReqProductingSoldierList(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, this.DBKey);
            }

        }
    }

    /// <summary>
    /// Real-time watch on the head soldier's countdown. When NowRemainTime reaches zero, IsReady
    /// drops, so the branch runs once per countdown. Collection is then requested if the soldier
    /// fits the population limit; otherwise the entry is parked.
    /// </summary>
    void LateUpdate()
    {
        // 생산 기다리는 중 이고,, 현재시간이 0.0f 으로 접근하면
        if (IsReady)
        {
            if (!GlobalData.Instance.IsTownScene) return;

            // Uses realtimeSinceStartup, so Time.timeScale does not slow the countdown.
            NowRemainTime = Seconds - (Time.realtimeSinceStartup - _startTime); 

            if (NowRemainTime <= 0.0f)
            {
                IsReady = false;

                if (_ProductType == ProductType.Soldier)
                {
                    if (_ProductingSoldierList != null)
                    {
                        if (_ProductingSoldierList.elementVector.Count > 0)
                        {
                            int nIndex = _ProductingSoldierList.elementVector[0].m_nIndex;

                            // 만약 Reward 가능하다면
                            if ((TownMaster.Instance.GetNowPopulation() + TableManager.GetSoldierBase(nIndex, 1).Population) <= TownMaster.Instance.GetNowLimitPopulationDefaultBuilding())
                            {
                                // Room check: current population plus this soldier's population
                                // must not exceed the limit. For example, 47 + 3 against a limit
                                // of 50 passes, while 48 + 3 = 51 is parked instead.
                                IsStop = false;
                                ReqCompleteProductSoldier(GlobalData.Instance.m_MyDBKey, this.DBKey, nIndex);
                            } // 만약 Reward 불가능 하다면
                            else
                            {
                                // Reward 에 의해서 보상 대기 중.
                                IsStop = true;

                                // Zeroing the head marks it as finished and waiting. This is
                                // exactly the state UpdateBuilding looks for when it retries
                                // collection once room opens.
                                _ProductingSoldierList.elementVector[0].m_nElapsedSec = 0;
                                
                                if (ProductBehavior != null)
                                {
                                    ProductBehavior.StopReward();
                                    PlayWorkingAnimation(false);
                                    if (BuildingResources.WorkingInstance != null)
                                        BuildingResources.WorkingInstance.SetActive(false);
                                }

                                // TMI. 이런건 TimeCountProcess 에서 강제로 보상 해 주기도 했지~;

                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empty override, so the base per-frame hook does nothing extra here. The countdown work lives
    /// in LateUpdate and TimeCountProcess.
    /// </summary>
    protected override void Update2(
          int CurFrame,
          float DeltaTime
    )
    {
    }

    /// <summary>
    /// Splits DeltaTime into fixed steps of EntityMaster's FrameInterval and runs _TimeCountProcess
    /// once per step. The body runs before the exit test, so at least one step always happens, and
    /// any remainder is rounded up to a whole step. For example, DeltaTime 0.05 with FrameInterval
    /// 0.02 leaves 0.03, then 0.01, then -0.01, giving three steps that total 0.06.
    /// </summary>
    public void TimeCountProcess(
         int CurFrame,
         float DeltaTime
    )
    {
        while (true)
        {
            float FrameTime = EntityMaster.Instance.FrameInterval;
            DeltaTime -= FrameTime;

            _TimeCountProcess(FrameTime);

            if (DeltaTime <= 0.0f)
                break;
        }
    }

    /// <summary>
    /// Counts Seconds down by the step. Once Seconds is at or below zero, it runs the same
    /// collect-or-park decision as LateUpdate instead of subtracting further.
    /// </summary>
    public void _TimeCountProcess(
                float DeltaTime
               )
    {
        if (Seconds <= 0.0f)
        {
            IsReady = false;

            if (_ProductType == ProductType.Soldier)
            {
                if (_ProductingSoldierList != null)
                {
                    if (_ProductingSoldierList.elementVector.Count > 0)
                    {
                        int nIndex = _ProductingSoldierList.elementVector[0].m_nIndex;

                        // 만약 Reward 가능하다면
                        if ((TownMaster.Instance.GetNowPopulation() + TableManager.GetSoldierBase(nIndex, 1).Population) <= TownMaster.Instance.GetNowLimitPopulationDefaultBuilding())
                        {
                            IsStop = false;
                            ReqCompleteProductSoldier(GlobalData.Instance.m_MyDBKey, this.DBKey, nIndex);
                        } // 만약 Reward 불가능 하다면
                        else
                        {
                            // Reward 에 의해서 보상 대기 중.
                            IsStop = true;

                            // Same parking as in LateUpdate, so UpdateBuilding can pick up the
                            // entry later.
                            _ProductingSoldierList.elementVector[0].m_nElapsedSec = 0;

                            if (ProductBehavior != null)
                            {
                                ProductBehavior.StopReward();
                                PlayWorkingAnimation(false);
                                if (BuildingResources.WorkingInstance != null)
                                    BuildingResources.WorkingInstance.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            Seconds -= DeltaTime;
        }
    }

    /// <summary>
    /// Retry path for a parked soldier. With no countdown running and the head entry at zero, it
    /// requests completion once the free population covers the head's need. For example, a need of
    /// 3 with limit 50 and population 47 gives RemainPopulation 3, and the request goes out; at
    /// population 48 it waits.
    /// </summary>
    public override void UpdateBuilding()
    {
        // 완료 대기 중인 병력이 있고 인구 여유가 있으면 받아온다
        if (_ProductType == ProductType.Soldier
            && !IsReady
            && _ProductingSoldierList != null
            && _ProductingSoldierList.elementVector.Count > 0
            && _ProductingSoldierList.elementVector[0].m_nElapsedSec == 0)
        {
            int NeedPopulation = TableManager.GetSoldierBase(_ProductingSoldierList.elementVector[0].m_nIndex, 1).Population;
            int RemainPopulation = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding() - TownMaster.Instance.GetNowPopulation();

            if (NeedPopulation <= RemainPopulation)
            {
                ReqCompleteProductSoldier(GlobalData.Instance.m_MyDBKey, this.DBKey, _ProductingSoldierList.elementVector[0].m_nIndex);
            }
        }
    }

    /// <summary>
    /// Stores the view that later replies refresh. Passing null stops those refreshes, since every
    /// use checks for null first.
    /// </summary>
    public void SettingProductView(ProductViewController _ProductView)
    {
        _ProductViewController = _ProductView;
    }

    // 생산 중일 때
    public void OnRewardProgressBar(RecruitInfo soldier)
    {
        // Resets the bar, then reads production data at the player's refinement level for timing,
        // but takes the sprite and atlas from level 1 resource data.
        if (ProductBehavior != null)
        {
            ProductBehavior.InitReward();
            int iRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(soldier.m_nIndex);
            TBL.WD_Soldier.SoldierProduction.Values colunm = TableManager.GetSoldierProduction(soldier.m_nIndex, iRefinementLevel); 

            // soldier.m_nElapsedSec / factory.CompleteSec
            int CurLoopCount = (int)Mathf.Ceil((float)soldier.m_nElapsedSec / (float)colunm.CompleteSec);          
            // CurLoopSec is what remains of the current loop. For example, m_nElapsedSec 25 with
            // CompleteSec 10 gives ceil(2.5) = 3 loops and 25 - 10 × 2 = 5 seconds. An exact
            // multiple such as 20 gives 2 loops and a full 10 seconds.
            float CurLoopSec = soldier.m_nElapsedSec - (colunm.CompleteSec * (CurLoopCount - 1));

            ProductBehavior.SettingReward(TableManager.GetSoldierResource(soldier.m_nIndex, 1).SpriteName1, TableManager.GetSoldierResource(soldier.m_nIndex, 1).AtlasName, CurLoopSec);
            ProductBehavior.StartReward();
            // Stamped when the bar starts; LateUpdate computes NowRemainTime from this moment.
            _startTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Shows a stopped bar at zero for a soldier that is finished or waiting. No countdown starts,
    /// and _startTime is left unchanged.
    /// </summary>
    public void OnReadyRewardProgressBar(RecruitInfo soldier)
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.InitReward();

            float SliderValue = 0.0f;

            ProductBehavior.SettingStopReward(TableManager.GetSoldierResource(soldier.m_nIndex, 1).SpriteName1, TableManager.GetSoldierResource(soldier.m_nIndex, 1).AtlasName, SliderValue);
            ProductBehavior.OnReadyReward();
        }
    }

    /// <summary>
    /// The item version passes m_nRemainSec straight to the bar, with no loop arithmetic, and
    /// restarts _startTime.
    /// </summary>
    public void OnRewardProgressBar(RegisterItemInfo item)
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.InitReward();
            ProductBehavior.SettingReward(TableManager.GetItemInfoByIndex(item.m_nIndex).SpriteName, 
                                          TableManager.GetItemInfoByIndex(item.m_nIndex).AtlasName, item.m_nRemainSec);
            ProductBehavior.StartReward();
            _startTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Shows a stopped item bar sized with the full CompleteSec from the item production table.
    /// </summary>
    public void OnReadyRewardProgressBar(RegisterItemInfo item)
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.InitReward();

            TBL.WD_Item.ItemProduction.Values colunm = TableManager.GetItemProductionBase(item.m_nIndex);
            float Sec = colunm.CompleteSec;

            ProductBehavior.SettingStopReward(  TableManager.GetItemInfoByIndex(item.m_nIndex).SpriteName,
                                                TableManager.GetItemInfoByIndex(item.m_nIndex).AtlasName,
                                                Sec);
            ProductBehavior.OnReadyReward();
        }
    }

    // 아이템 재감정 중일때(요청 중 ~ 연출까지 Identify Slot)
    public void OnRewardIdentifyItem(ItemInfo item)
    {
        // Shows the identify-state bar with the item's sprite and atlas, without any timing.
        if (ProductBehavior != null)
        {
            ProductBehavior.InitReward();

            ProductBehavior.SettingIdentifyReward(TableManager.GetItemInfoByIndex(item.m_nIndex).SpriteName,
                                            TableManager.GetItemInfoByIndex(item.m_nIndex).AtlasName);
            ProductBehavior.OnRewardIdentify();
        }
    }

    public void OffRewardProgressBar()
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.OnFinishedReward();
        }
    }

    /// <summary>
    /// Returns null, not an empty list, when GetProduce gives nothing. Entries of zero or below are
    /// skipped, so [101, 0, 205] yields [101, 205].
    /// </summary>
    public List<int> GetProductList()
    {
        List<int> ProductList_Index = new List<int>();

        if (GetProduce() == null)
            return null;

        foreach (int It in GetProduce().ItemProduceIndexs)
        {
            if (It > 0)
            {
                ProductList_Index.Add(It);
            }
        }

        return ProductList_Index;
    }

    /// <summary>
    /// Same filtering as GetProductList, but read from GetMaxProduce.
    /// </summary>
    public List<int> GetMaxProductList()
    {
        List<int> ProductList_Index = new List<int>();

        if (GetMaxProduce() == null)
            return null;

        // 테이블 값 읽어옴
        foreach (int It in GetMaxProduce().ItemProduceIndexs)
        {
            if (It > 0)
            {
                ProductList_Index.Add(It);
            }
        }


        return ProductList_Index;
    }

    /// <summary>
    /// Sums m_nElapsedSec over the whole soldier queue; entries of 5 and 30 give 35. Item buildings
    /// always return 0.
    /// </summary>
    public float TotalMakeTimeSetting()
    {
        float TotalMakeTime = 0.0f;
        float NowMakeTime = 0.0f;

        if (_ProductType == ProductType.Soldier)
        {
            // 여기에 해당하는 건물 베이스 테이블 읽고
            foreach (RecruitInfo soldier in _ProductingSoldierList.elementVector)
            {
                NowMakeTime += soldier.m_nElapsedSec;
            }

            TotalMakeTime = NowMakeTime;
        }

        return TotalMakeTime;
    }

    /// <summary>
    /// Rebuilds the building's visuals from _ProductingSoldierList. With a non-empty queue only the
    /// first entry is used: its leftover seconds set Seconds, a positive m_nElapsedSec starts a
    /// countdown, and zero or less shows a stopped bar; both icons are hidden. With an empty queue
    /// the bar closes and the notices are re-evaluated. Finally, the open production view is
    /// refreshed if it belongs to BuildingDBKey.
    /// </summary>
    public void CheckProductSoldierList(long BuildingDBKey)
    {
        if (_ProductType == ProductType.Soldier)
        {
            // 보상이 있다면
            if (_ProductingSoldierList != null && _ProductingSoldierList.elementVector.Count > 0)
            {
                // 지금은 받아오는 목록의 첫 항목을 진행중인 항목으로 잡아둔다
                foreach (RecruitInfo soldier in _ProductingSoldierList.elementVector)
                {
                    int iRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(soldier.m_nIndex);
                    TBL.WD_Soldier.SoldierProduction.Values colunm = TableManager.GetSoldierProduction(soldier.m_nIndex, iRefinementLevel);

                    // soldier.m_nElapsedSec / factory.CompleteSec
                    int CurLoopCount = (int)Mathf.Ceil((float)soldier.m_nElapsedSec / (float)colunm.CompleteSec);
                    // The leftover for the current loop uses the entry's m_wCount. For example,
                    // m_nElapsedSec 25, CompleteSec 10 and m_wCount 3 give 25 - 20 = 5 seconds,
                    // while m_wCount 1 keeps the whole 25. A result of zero or less clears both
                    // Seconds and NowRemainTime.
                    float prevLoopsec = soldier.m_nElapsedSec - colunm.CompleteSec * (soldier.m_wCount - 1);

                    if (prevLoopsec > 0.0f)
                    {
                        Seconds = prevLoopsec;
                    }
                    else
                    {
                        Seconds = 0.0f;
                        NowRemainTime = 0.0f;
                    }

                    // Only a positive m_nElapsedSec arms the LateUpdate countdown through IsReady.
                    if (soldier.m_nElapsedSec > 0)
                    {
                        IsReady = true;
                        OnRewardProgressBar(soldier);
                    }
                    else
                    {
                        OnReadyRewardProgressBar(soldier);
                    }

                    // The loop stops after the head entry; later entries in the queue are not read
                    // by this method.
                    break;
                }

                OffBuildingNotice();
                OffBuildingCanWork();
            }
            else
            {
                // 아무것도 안띄우기
                OffRewardProgressBar();
                OnBuildingNotice();
            }

            if (_ProductViewController != null
                && TownMaster.Instance != null
                && TownMaster.Instance._BuildController != null)
            {
                // If nothing is selected, SelectBuildingRecover is called first, and the selection
                // is checked again afterwards.
                if (TownMaster.Instance._BuildController.SelectedObstacle == null)
                {
                    TownMaster.Instance.SelectBuildingRecover();
                }

                if (TownMaster.Instance._BuildController.SelectedObstacle != null)
                {
                    DefaultBuilding TempBD = TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<DefaultBuilding>();
                    if (TempBD != null)
                    {
                        // 현재 Select 중인 오브젝트가 해당 BuildingDBKey 의 것이고,, 
                        if (TempBD.DBKey == BuildingDBKey)
                        {
                            if (_ProductViewController != null)
                            {                                    
                                _ProductViewController.SettingProductingList(_ProductingSoldierList);
                            }
                        }
                    }
                }
            }
        }

        // Runs for every building type; OnBuildingNotice itself ignores buildings that are not
        // Soldier.
        OnBuildingNotice();
    }


    /// <summary>
    /// Moves the bar into its waiting state. The three ReadyForGet variants below also stop the
    /// working animation and hide the working effect.
    /// </summary>
    public void ReadyForProductItem()
     {
        if (ProductBehavior != null)
        {
            ProductBehavior.SetGetWaitProgressbar();
        }
     }

    // 만들어졌다 가져와라!
    public void ReadyForGetItem()
    { 
        if (ProductBehavior != null)
        {
            ProductBehavior.SetGetReadyProgressbar();
            PlayWorkingAnimation(false);
            if (BuildingResources.WorkingInstance != null)
                BuildingResources.WorkingInstance.SetActive(false);
        }
    }

    public void ReadyForGetItemIdentify()
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.SetGetReadyProgressbarIdentify();
            PlayWorkingAnimation(false);
            if (BuildingResources.WorkingInstance != null)
                BuildingResources.WorkingInstance.SetActive(false);
        }
    }

    public void ReadyForGetItemGetItem()
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.SetGetReadyProgressbarGetItem();
            PlayWorkingAnimation(false);
            if (BuildingResources.WorkingInstance != null)
                BuildingResources.WorkingInstance.SetActive(false);
        }
    }

    /// <summary>
    /// Requires ProductBehavior and its _progressbarInst to exist; neither is null-checked here or
    /// in the three effect methods that follow.
    /// </summary>
    public void OnFinishBeforeEffect()
    {
        ProgressBarView TempProgressbar = ProductBehavior._progressbarInst.GetComponent<ProgressBarView>();
        TempProgressbar.Tween_IdentifyEffectBefore.Reset();
    }

    public void OnFinishAfterEffect()
    {
    }
    

    /// <summary>
    /// If GetRemainItem reports less than one free slot, shows a notice message and returns;
    /// otherwise starts the get-item effect on the bar.
    /// </summary>
    public void GetProductItemGetItem(GameObject btn)
    {
        if (UserDataManager.Instance.GetRemainItem() < 1)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001315, eRegionCode.NONE));
            return;
        }

        ProgressBarView TempProgressbar = ProductBehavior._progressbarInst.GetComponent<ProgressBarView>();
        TempProgressbar.OnEffectGetItem();
    }

    public  void OnFinishEffect()
    {
        ProgressBarView TempProgressbar = ProductBehavior._progressbarInst.GetComponent<ProgressBarView>();
        TempProgressbar.ResetProgressbarGetItem();
    }

    /// <summary>
    /// Closes the identify bar; it has the same precondition on _progressbarInst.
    /// </summary>
    public void OffPgogressbarIdentify(GameObject btn)
    {
        ProgressBarView TempProgressbar = ProductBehavior._progressbarInst.GetComponent<ProgressBarView>();
        TempProgressbar.OffProgressbarIdenfifyItem();
    }

    // 현재 지으려고 요청하는 병력이 무엇인가
    public void ReqProductingSoldierList(long UserDBKey, long BuildingDBKey)
    {
        // 로딩씬 같은 경우
        if (Application.loadedLevelName != "Town")
            return;

        // Asks the server for this building's recruit queue. It runs only when the loaded level is
        // Town and the town scene flag is set.
        if (!GlobalData.Instance.IsTownScene) return;

        // AsyncProcess takes three delegates. The send delegate builds the packet and hands the
        // receive delegate to Send. The receive delegate dispatches on repository_id. The error
        // delegate does nothing here.
        AsyncSocketBase.Send_Process Delegate_Send = null;
        AsyncSocketBase.Recv_Process Delegate_Recv = null;
        AsyncSocketBase.Error_Process Delegate_Error = null;

        Delegate_Send = (AsyncSocketBase.Recv_Process recv_proc) => 
        {
            WD_ProtocolTown.CGS_RECRUIT_LIST_REQ send_packet = WD_ProtocolTown.CGS_RECRUIT_LIST_REQ.CreateInstance();
            send_packet.m_nBuildingDBKey = BuildingDBKey;
            if (Debug.isDebugBuild)
                Debug.Log("CGS_RECRUIT_LIST_REQ : BuildingDBKey " + send_packet.m_nBuildingDBKey);
            AsyncSocket.Instance.Send( send_packet, recv_proc );
        };

        Delegate_Recv = ( object protocol ) => 
        {   
            ReaL.Protocol recv = (ReaL.Protocol)protocol;

            if (recv.repository_id() == "WD_ProtocolTown.GSC_RECRUIT_LIST_ACK")
            {
                WD_ProtocolTown.GSC_RECRUIT_LIST_ACK Packet = (WD_ProtocolTown.GSC_RECRUIT_LIST_ACK)protocol;

                // The reply list replaces the local list outright.
                _ProductingSoldierList = null;
                _ProductingSoldierList = Packet.m_kList;

                // 한꺼번에 여러 개일 경우를 위해 ,, foreach 를 걸어두자.
                if (_ProductingSoldierList != null)
                {
                    // The first finished entry (m_nElapsedSec zero or less) that fits the
                    // population limit triggers a completion request and ends the handler early.
                    // That completion reply runs CheckProductSoldierList itself, so the call is
                    // skipped here. Unfinished or blocked entries fall through to the normal
                    // refresh. This check looks up population through colunm.SoldierIndex.
                    foreach (RecruitInfo soldier in _ProductingSoldierList.elementVector)
                    {
                        int iRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(soldier.m_nIndex);
                        TBL.WD_Soldier.SoldierProduction.Values colunm = TableManager.GetSoldierProduction(soldier.m_nIndex, iRefinementLevel);

                        // 다 만들어진 상태로 복귀 할 때
                        if (soldier.m_nElapsedSec <= 0)
                        {
                            // 병력 최대치를 넘으면 강제로 받아와 버리는 일이 없도록 하기 위해서
                            if ((TownMaster.Instance.GetNowPopulation() + TableManager.GetSoldierBase(colunm.SoldierIndex, 1).Population) <= TownMaster.Instance.GetNowLimitPopulationDefaultBuilding())
                            {
                                ReqCompleteProductSoldier(UserDBKey, BuildingDBKey, soldier.m_nIndex);
                                return;
                            }
                        }
                    }
                }

                CheckProductSoldierList(BuildingDBKey);

                // 인구수 조정
                TownMaster.Instance.TownMainView.UserDataSetting();  
            }
            // An error reply is only logged and passed to DetectTownError; the local queue is left
            // as it was.
            if (recv.repository_id() == "WD_ProtocolTown.GSC_RECRUIT_LIST_NAK")
            {
                WD_ProtocolTown.GSC_RECRUIT_LIST_NAK Packet = (WD_ProtocolTown.GSC_RECRUIT_LIST_NAK)protocol;
                if (Debug.isDebugBuild)
                    Debug.LogError(">> recv GSC_RECRUIT_LIST_NAK packet code:" + Packet.m_wErrorCode);
                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(Packet.m_wErrorCode, "WD_ProtocolTown");
            }
        };

        Delegate_Error = ( Exception error ) =>
        {
        };

        // protocol 전송
        AsyncSocket.Instance.AsyncProcess(Delegate_Send, Delegate_Recv, Delegate_Error);
    }

    // 호출할 파라미터 값들은 비고려 된 상태임  
    // BuildingDBKey === DBKey
    public void ReqProductSoldier(int ItemIndex, long BuildingDBKey, int Count)
    {
        // Validates on the client before sending: gold and mana stone first, then the population
        // limit, which may shrink Count.
        if (GlobalData.Instance.mSceneType != eSceneType.TOWN) return;
        if (!GlobalData.Instance.IsTownScene) return;

        ///// 미리 Client 에서도 동일한 루틴으로 검증.

        // 생산비 체크
        int NowNeedGold = (int)(TownMaster.Instance.TownMenuView.NowBuff_GetRecruitSoldier_Gold(ItemIndex) * Count);
        // Costs are the buffed unit price times Count as passed in, checked before the population
        // clamp below.
        if (!DefenceBattleBoard.Instance.IsUsableGold(NowNeedGold))
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939, eRegionCode.NONE));
            return;
        }

        int NowNeedManaStone = (int)(TownMaster.Instance.TownMenuView.NowBuff_GetRecruitSoldier_ManaStone(ItemIndex) * Count);
        if (!DefenceBattleBoard.Instance.IsUsableMana(NowNeedManaStone))
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939, eRegionCode.NONE));
            return;
        }

        // 병력 최대치 체크
        int ThisBuildingPopulation = TableManager.GetSoldierBase(ItemIndex, 1).Population;
        // Reserved population counts both living soldiers and soldiers already queued. If the full
        // order does not fit, Count drops to what does. For example, limit 50, 44 reserved and 4
        // per unit turn a Count of 3 (12 needed, 56 > 50) into floor(6 / 4) = 1.
        int NeedPopulation = ThisBuildingPopulation * Count;
        int nInProductingPopulation = TownMaster.Instance.GetNowProductingSoldierPop() + TownMaster.Instance.GetNowPopulation();

        if (nInProductingPopulation + NeedPopulation > TownMaster.Instance.GetNowLimitPopulationDefaultBuilding())
        {
            Count = (int)System.Math.Floor((float)(TownMaster.Instance.GetNowLimitPopulationDefaultBuilding() - nInProductingPopulation) / (float)ThisBuildingPopulation);

            // 최대치 작성하면 만들 수 없으니;
            if (Count <= 0)
            {
                // Nothing fits, so no packet is sent. The request flag is released, either
                // immediately or through the delay coroutine.
                if (IsServerRequestDelay)
                {
                    StartCoroutine(ServerRequestRecorver());   
                }
                else
                {
                    IsServerRequest = false;
                }
                return;
            }
        }

        AsyncSocketBase.Send_Process Delegate_Send = null;
        AsyncSocketBase.Recv_Process Delegate_Recv = null;
        AsyncSocketBase.Error_Process Delegate_Error = null;

        Delegate_Send = (AsyncSocketBase.Recv_Process recv_proc) => {

            WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ send_packet = WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ.CreateInstance();
            send_packet.m_nUnitIndex = ItemIndex;
            send_packet.m_nBuildingDBKey = BuildingDBKey;
            send_packet.m_nUnitCount = Count;
            // Raised only when the packet actually goes out; every reply and error path below
            // lowers it again.
            IsServerRequest = true;
            AsyncSocket.Instance.Send( send_packet, recv_proc );
        };

        Delegate_Recv = ( object protocol ) => {
            if (GlobalData.Instance.mSceneType != eSceneType.TOWN) return;
            if (!GlobalData.Instance.IsTownScene) return;

            ReaL.Protocol recv = (ReaL.Protocol)protocol;

            // On success the queue is replaced, balances are taken from the server's totals, and
            // the building enters BS_RECRUITING before CheckProductSoldierList restarts the
            // countdown.
            if (recv.repository_id() == "WD_ProtocolTown.CGS_RECRUIT_UNIT_ACK")
            {
                WD_ProtocolTown.CGS_RECRUIT_UNIT_ACK Packet = (WD_ProtocolTown.CGS_RECRUIT_UNIT_ACK)protocol;

                _ProductingSoldierList = null;
                _ProductingItemList.elementVector.Clear();
                _ProductingSoldierList = Packet.m_kList;

                // RC 를 체크합니다.
                int GAP_GOLD = (UserDataManager.Instance.GetGold(false) - Packet.m_kUserPoint.m_nTotalGold);
                // Gaps are old minus new, so they are positive amounts spent; for example, gold of
                // 1000 before and 700 after gives GAP_GOLD 300. They must be taken before SetGold
                // and the other setters overwrite the local values.
                int GAP_MANA = (UserDataManager.Instance.GetManaStone(false) - Packet.m_kUserPoint.m_nTotalMana);
                int GAP_CASH = (UserDataManager.Instance.GetCash() - Packet.m_kUserPoint.m_nTotalCashPoint);

                // RC 변화 로그를 남기고
                WD_Struct.UserDataInfo kInfo = UserDataManager.Instance.GetUserData();

                // 생산비 차감
                UserDataManager.Instance.SetGold(Packet.m_kUserPoint.m_nTotalGold, false);
                UserDataManager.Instance.SetManaStone(Packet.m_kUserPoint.m_nTotalMana, false);
                UserDataManager.Instance.SetCash(Packet.m_kUserPoint.m_nTotalCashPoint, false);

                string strLogExtra = "BuildingDBKey[" + BuildingDBKey.ToString() + "] SoldierIndex[" + ItemIndex.ToString() + "]";

                PjwdLogUtility.AssetVariance(kInfo, NFreeLogAsset.AssetVarianceType.Barrack_RecuitUnit_Start, strLogExtra);

                PjwdLogUtility.Soldier_Recruit_Start(BuildingDBKey, ItemIndex, Count, GAP_GOLD, GAP_MANA, GAP_CASH);

                TownMaster.Instance.TownMainView.UserDataSetting();

                // 튜토리얼 
                if (GlobalData.Instance.IsTutorialPlaying == true)
                {
                    MainTutorial.Instance.OnRequestUnitGeneration(ItemIndex, Count);
                }               

                // Refreshes the open production view only when the selected building is this one,
                // and resets its ProductCount to 0 after a successful order.
                if (_ProductViewController != null)
                {                  
                    if (TownMaster.Instance._BuildController.SelectedObstacle == null)
                    {
                        TownMaster.Instance.SelectBuildingRecover();
                    }

                    if (TownMaster.Instance._BuildController.SelectedObstacle != null && TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<DefaultBuilding>() != null)
                    {
                        if (TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<DefaultBuilding>().DBKey == BuildingDBKey)
                        {
                            _ProductViewController.UserDataSetting();
                            _ProductViewController.UpdateProductionSoldierList();
                            _ProductViewController.IsRequestOK = true;
                            _ProductViewController.ProductCount = 0;
                            ChangeState(BUILDING_STATE.BS_RECRUITING);

                            (_ProductViewController as ProductSoldierViewController).TotalPopulationSpaceSetting(0, 0);
                        }
                    }                    
                }

                // Set again outside the selection check, so the state changes whether or not this
                // building is selected.
                ChangeState(BUILDING_STATE.BS_RECRUITING);
                CheckProductSoldierList(BuildingDBKey);

                if (IsServerRequestDelay)
                {
                    StartCoroutine(ServerRequestRecorver());
                }    
                else
                    IsServerRequest = false;
            }

            // On failure, releases the request flag, raises a town warning, and sets IsRequestOK
            // on the view.
            if (recv.repository_id() == "WD_ProtocolTown.CGS_RECRUIT_UNIT_NAK")
            {
                WD_ProtocolTown.CGS_RECRUIT_UNIT_NAK Packet = (WD_ProtocolTown.CGS_RECRUIT_UNIT_NAK)protocol;

                if (IsServerRequestDelay)
                {
                    StartCoroutine(ServerRequestRecorver());
                } 
                else
                    IsServerRequest = false;
              

                if (Debug.isDebugBuild)
                    Debug.LogError(">> recv CGS_RECRUIT_UNIT_NAK packet code:" + Packet.m_wErrorCode);

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownWarnning(Packet.m_wErrorCode, "WD_ProtocolTown");

                if (_ProductViewController != null)
                {
                    _ProductViewController.IsRequestOK = true;
                }
            }
        };

        // A transport error only releases the request flag.
        Delegate_Error = (Exception error) => {

            if (IsServerRequestDelay)
            {
                StartCoroutine(ServerRequestRecorver());
            }
            else
                IsServerRequest = false;
        };

        // protocol 전송
        AsyncSocket.Instance.AsyncProcess(Delegate_Send, Delegate_Recv, Delegate_Error);
    }

    // 그 반대
    public void ReqCancelProductSoldier(int UnitIndex, long BuildingDBKey)
    {
        // Returns from the scene checks, and refuses while another recruit or cancel request is in
        // flight. It always cancels exactly one unit.
        if (GlobalData.Instance.mSceneType != eSceneType.TOWN) return;
        if (!GlobalData.Instance.IsTownScene) return;

        if (IsServerRequest == true)
        {
            return;
        }
            
        AsyncSocketBase.Send_Process Delegate_Send = null;
        AsyncSocketBase.Recv_Process Delegate_Recv = null;
        AsyncSocketBase.Error_Process Delegate_Error = null;

        Delegate_Send = (AsyncSocketBase.Recv_Process recv_proc) => {

            WD_ProtocolTown.CGS_CANCEL_UNIT_REQ send_packet = WD_ProtocolTown.CGS_CANCEL_UNIT_REQ.CreateInstance();
            send_packet.m_nUnitIndex = UnitIndex;
            send_packet.m_nBuildingDBKey = BuildingDBKey;
            send_packet.m_nUnitCount = 1;

            if (Debug.isDebugBuild)
                Debug.Log("Request UnitIndex " + send_packet.m_nUnitIndex + " BuildingDBKey " + send_packet.m_nBuildingDBKey);

           if (Debug.isDebugBuild)                
                 Debug.Log("Request ");

            IsServerRequest = true;
            AsyncSocket.Instance.Send( send_packet, recv_proc );
        };

        Delegate_Recv = ( object protocol ) => {

            if (GlobalData.Instance.mSceneType != eSceneType.TOWN) return;
            if (!GlobalData.Instance.IsTownScene) return;

            ReaL.Protocol recv = (ReaL.Protocol)protocol;

            if (recv.repository_id() == "WD_ProtocolTown.CGS_CANCEL_UNIT_ACK")
            {
                WD_ProtocolTown.CGS_CANCEL_UNIT_ACK Packet = (WD_ProtocolTown.CGS_CANCEL_UNIT_ACK)protocol;
                if (Debug.isDebugBuild)
                    Debug.Log("Restored : ");

                _ProductingSoldierList = null;
                _ProductingItemList.elementVector.Clear();
                _ProductingSoldierList = Packet.m_List;

                // RC 를 체크합니다.
                int GAP_GOLD = (Packet.m_kUserPoint.m_nTotalGold - UserDataManager.Instance.GetGold(false));
                // Gaps here are new minus old, which is the amount refunded; for example, gold
                // going from 700 back to 1000 gives GAP_GOLD 300. Cash is not read or set on this
                // path.
                int GAP_MANA = (Packet.m_kUserPoint.m_nTotalMana - UserDataManager.Instance.GetManaStone(false));

                // RC 변화 로그를 남기고
                WD_Struct.UserDataInfo kInfo = UserDataManager.Instance.GetUserData();                                

                // 생산비 반환
                UserDataManager.Instance.SetGold(Packet.m_kUserPoint.m_nTotalGold, false);
                UserDataManager.Instance.SetManaStone(Packet.m_kUserPoint.m_nTotalMana, false);

                string strLogExtra = "BuildingDBKey[" + BuildingDBKey.ToString() + "] SoldierIndex[" + UnitIndex.ToString() + "]";

                PjwdLogUtility.AssetVariance(kInfo, NFreeLogAsset.AssetVarianceType.Barrack_RecuitUnit_Cancel, strLogExtra);

                PjwdLogUtility.Soldier_Recruit_Cancel(BuildingDBKey, GAP_GOLD, GAP_MANA, UnitIndex, 1);

                TownMaster.Instance.TownMainView.UserDataSetting();
                
                // Rebuilds the countdown from the shortened queue. If the queue is now empty, the
                // bar closes and the notices return.
                CheckProductSoldierList(BuildingDBKey);

                if (GlobalData.Instance.IsTutorialPlaying == true)
                {
                    MainTutorial.Instance.OnCancelGenerateUnit(UnitIndex);
                }              

                if (_ProductViewController != null)
                {                  
                    if (TownMaster.Instance._BuildController.SelectedObstacle == null)
                    {
                        TownMaster.Instance.SelectBuildingRecover();
                    }

                    if (TownMaster.Instance._BuildController.SelectedObstacle != null && TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<DefaultBuilding>() != null)
                    {
                        if (TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<DefaultBuilding>().DBKey == BuildingDBKey)
                        {
                            _ProductViewController.UserDataSetting();
                            _ProductViewController.UpdateProductionSoldierList();
                            _ProductViewController.IsRequestOK = true;
                           
                            (_ProductViewController as ProductSoldierViewController).TotalPopulationSpaceSetting(0, 0);
                        }
                    }                   
                }

                // Cleared directly at the end of the success branch; the delay path used after
                // recruiting is not applied to cancels.
                IsServerRequest = false;
            }

            if (recv.repository_id() == "WD_ProtocolTown.CGS_CANCEL_UNIT_NAK")
            {
                WD_ProtocolTown.CGS_CANCEL_UNIT_NAK Packet = (WD_ProtocolTown.CGS_CANCEL_UNIT_NAK)protocol;
                if (Debug.isDebugBuild)
                    Debug.Log(">> recv CGS_CANCEL_UNIT_NAK packet code:" + Packet.m_wErrorCode);

                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(Packet.m_wErrorCode, "WD_ProtocolTown");
                }

                if (_ProductViewController != null)
                {
                    _ProductViewController.IsRequestOK = true;
                }

                IsServerRequest = false;
            }
        };

        Delegate_Error = (Exception error) => {

            IsServerRequest = false;
        };

        // protocol 전송
        AsyncSocket.Instance.AsyncProcess(Delegate_Send, Delegate_Recv, Delegate_Error);
    }

    /// <summary>
    /// Asks the server to hand over finished soldiers. It needs a live socket, the server
    /// connection flag and the town scene; otherwise it returns without sending.
    /// </summary>
    public void ReqCompleteProductSoldier(long UserDBKey, long BuildingDBKey, int UnitIndex)
    {
        if (!AsyncSocket.Instance.IsConnected()) return;
        if (!GlobalData.Instance.IsConnectedServer)
        {
            if (Debug.isDebugBuild)
                Debug.Log("ProductionBuilding, GlobalData.Instance.IsConnectedServer is false");
            return;
        }
        if (!GlobalData.Instance.IsTownScene) return;

        AsyncSocketBase.Send_Process Delegate_Send = null;
        AsyncSocketBase.Recv_Process Delegate_Recv = null;
        AsyncSocketBase.Error_Process Delegate_Error = null;

        Delegate_Send = (AsyncSocketBase.Recv_Process recv_proc) => 
        {
            if (Debug.isDebugBuild)
                Debug.Log("GlobalData.Instance.IsConnectedServer is true");

            WD_ProtocolTown.CGS_RECRUIT_COMPLETE_REQ send_packet = WD_ProtocolTown.CGS_RECRUIT_COMPLETE_REQ.CreateInstance();
            // Only the building key is sent. UnitIndex is used locally, for spawning, the tutorial
            // and logging.
            send_packet.m_nBuildingDBKey = BuildingDBKey;          
            AsyncSocket.Instance.Send( send_packet, recv_proc );
        };

        Delegate_Recv = ( object protocol ) => 
        {
            if (!GlobalData.Instance.IsTownScene) return;

            ReaL.Protocol recv = (ReaL.Protocol)protocol;

            if (recv.repository_id() == "WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK")
            {
                WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK Packet = (WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK)protocol;
                // 생성된 병력을 먼저 던져준다

                int Idx = 0;
                // 차례대로 해당 근접 병력을 생산 해 준다
                for (int n = 0; n < Packet.m_UnitList.elementVector.Count; ++n)
                {
                    // Each unit in the reply's full soldier list is compared with the locally held
                    // list to find how many were added; null entries are skipped.
                    SoldierInfo soldierInfo = Packet.m_UnitList.elementVector[n];
                    if( null == soldierInfo ) {
                        continue;
                    }

                    // 이거 꼭 만들어줘야 퀘스트와 연계가됨.
                    // 퀘스트 동기 : QT_SOLDIER_MAKE_AMOUNT
                    int Index = 0, Count = 0;
                    // Must run before MySoldierList is replaced below, because the old list is the
                    // baseline for the difference. The quest check gets the added count for each
                    // unit type.
                    GetRefreshedSoldierCountForQuestCheck(soldierInfo, UserDataManager.Instance.MySoldierList, ref Index, ref Count);

                    if (Index > 0 && Count > 0)
                    {
                        if (QuestManager.Instance != null)
                        {
                            QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_SOLDIER_MAKE_AMOUNT, Index, Count);
                        }

                        // 한 번에 두개 이상 나올 경우, for 으로 돌려준다
                        for (int i = 0; i <  Count; i++)
                        {
                            // One NPC is spawned per added soldier. Every spawn uses UnitIndex,
                            // and Idx keeps increasing across the whole reply.
                            if (TownMaster.Instance != null &&
                                TownMaster.Instance.TownMainView != null)
                            {
                                TownMaster.Instance.TownMainView.MakeNPC_Soldier((DefaultBuilding)this, UnitIndex, Idx++);
                            }
                        }                        
                    }
                }

                if (_ProductingItemList != null)
                    _ProductingItemList.elementVector.Clear();

                _ProductingSoldierList = null;
                // m_RemainList holds what is still queued; m_UnitList, stored just below, is the
                // player's whole soldier list.
                _ProductingSoldierList = Packet.m_RemainList;

                UserDataManager.Instance.MySoldierList = null;
                UserDataManager.Instance.MySoldierList = Packet.m_UnitList;

                CheckProductSoldierList(BuildingDBKey);

                // 테이블에 상관없이 보상이 끝났으면
                if (_ProductingSoldierList != null)
                {
                    // An empty remaining queue returns the building to BS_IDLE; a null list leaves
                    // the state unchanged.
                    if (_ProductingSoldierList.elementVector.Count <= 0)
                    {
                        ChangeState(WD_Define.BUILDING_STATE.BS_IDLE);
                    }
                }

                if (_ProductViewController != null)
                {                   
                    if (TownMaster.Instance != null &&
                        TownMaster.Instance._BuildController != null)
                    {
                        if (TownMaster.Instance._BuildController.SelectedObstacle == null)
                        {
                            TownMaster.Instance.SelectBuildingRecover();
                        }

                        if (TownMaster.Instance._BuildController.SelectedObstacle != null)
                        {
                            DefaultBuilding TempBD = TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<DefaultBuilding>();
                            if (TempBD != null)
                            {
                                // 현재 Select 중인 오브젝트가 해당 BuildingDBKey 의 것이고,, 
                                if (TempBD.DBKey == BuildingDBKey)
                                {
                                    if (_ProductViewController != null)
                                    {
                                        _ProductViewController.UserDataSetting();
                                        _ProductViewController.UpdateProductionSoldierList();

                                        if (_ProductViewController is ProductSoldierViewController)
                                        {
                                            var _ProductSoldierView = _ProductViewController as ProductSoldierViewController;
                                            _ProductSoldierView.TotalPopulationSpaceSetting(0, 0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }                

                // The population text and checks run after the soldier list swap, so they read the
                // new totals.
                if (TownMaster.Instance != null && 
                    TownMaster.Instance.TownMainView != null &&
                    TownMaster.Instance.TownMainView.UserNowPopulation != null)
                {
                    TownMaster.Instance.TownMainView.UserNowPopulation.text = TownMaster.Instance.GetNowPopulation().ToString();
                }

                if (TownMaster.Instance != null &&
                    TownMaster.Instance.TownMainView != null)
                {
                    TownMaster.Instance.CheckSoldierPopulation();
                }

                OnBuildingNotice();

                TownMaster.Instance._BuildController.CheckBarracksCanWork();                

                // 튜토리얼
                if (GlobalData.Instance.IsTutorialPlaying == true)
                {
                    MainTutorial.Instance.OnCompleteGenerateUnit(UnitIndex, UserDataManager.Instance.GetSoldierCount(UnitIndex, true));
                }   

                // The log arrays are padded with MAX_SOLDIER_RECRUIT_COUNT zeros, and only slot 0
                // is filled, with one unit of UnitIndex.
                List<int> PL_Item = new List<int>();
                List<int> PL_Count = new List<int>();
                for (int i = 0; i < PjwdLogUtility.MAX_SOLDIER_RECRUIT_COUNT; ++i)
                {
                    PL_Item.Add(0);
                    PL_Count.Add(0);
                }

                PL_Item[0] = UnitIndex;
                PL_Count[0] = 1; // 한번에 1개씩만 뽑을 수 있으니

                PjwdLogUtility.Soldier_Recruit_End(BuildingDBKey, 0, ref PL_Item, ref PL_Count);
            }

            if (recv.repository_id() == "WD_ProtocolTown.GSC_RECRUIT_COMPLETE_NAK")
            {
                WD_ProtocolTown.GSC_RECRUIT_COMPLETE_NAK Packet = (WD_ProtocolTown.GSC_RECRUIT_COMPLETE_NAK)protocol;

                // A NAK carrying GlobalData's ReRequestCode schedules a retry after one second.
                // Any other code just rebuilds the visuals from the current queue.
                if (Packet.m_wErrorCode == GlobalData.Instance.ReRequestCode)
                {
                    StartCoroutine(ReRequestCompleteProductSoldier(UserDBKey, BuildingDBKey, UnitIndex));
                }
                else
                {
                    CheckProductSoldierList(BuildingDBKey);
                }
            }
        };

        Delegate_Error = ( Exception error ) => 
        {
        };

        // protocol 전송
        AsyncSocket.Instance.AsyncProcess(Delegate_Send, Delegate_Recv, Delegate_Error);
    }

    /// <summary>
    /// Waits one second, then retries only if the socket is still connected; otherwise nothing is
    /// retried here.
    /// </summary>
    IEnumerator ReRequestCompleteProductSoldier(long UserDBKey, long BuildingDBKey, int UnitIndex = -1)
    {
        yield return new WaitForSeconds(1.0f);
        if (AsyncSocket.Instance.IsConnected())
        {
            ReqCompleteProductSoldier(UserDBKey, BuildingDBKey, UnitIndex);
        }
    }

    /// <summary>
    /// Copies the index and count straight from kInfo; kList is not read.
    /// </summary>
    void GetRefreshedItemInfoForQuestCheck(RegisterItemInfo kInfo, RegisterItemInfoList kList, ref int iIndex, ref int iCount)
    {
        iIndex = kInfo.m_nIndex;
        iCount = kInfo.m_nCount;
    }

    // Index, Count 에 갯수를 넣어준다
    public void GetRefreshedSoldierInfoForQuestCheck(RecruitInfo kInfo, RecruitInfoList kList, ref int iIndex, ref int iCount)
    {
        // Finds kInfo's unit in kList and returns the difference in loop counts, floored at zero.
        // With no match, the full loop count of kInfo is returned. Loop counts come from
        // GetRecruitSoldierCount.
        for(int n = 0; n < kList.elementVector.Count; ++n)
        {
            RecruitInfo soldierInfo = kList.elementVector[n];

            if (kInfo.m_nIndex == soldierInfo.m_nIndex)
            {
                iIndex = kInfo.m_nIndex;
                iCount = (GetRecruitSoldierCount(kInfo) - GetRecruitSoldierCount(soldierInfo));
                if (iCount < 0)
                    iCount = 0;

                return;
            }
            
        }

        iIndex = kInfo.m_nIndex;
        iCount = GetRecruitSoldierCount(kInfo);
    }

      // Index, Count 에 갯수를 넣어준다
    public void GetRefreshedSoldierCountForQuestCheck(SoldierInfo kInfo, SoldierInfoList kList, ref int iIndex, ref int iCount)
    {
        // Both outputs start at zero, so null inputs yield Index 0 and Count 0, which the
        // completion handler skips. Against the first matching unit, the count is new minus old,
        // floored at zero: 7 against 5 gives 2, and 3 against 5 gives 0. A unit missing from kList
        // reports its whole count, such as 7.
        iIndex = iCount = 0;
        
        if (null == kList ||
            null == kInfo)
        {
            return;
        }

        for (int n = 0; n < kList.elementVector.Count; ++n)
        {
            SoldierInfo soldierInfo = kList.elementVector[n];

            if (kInfo.m_nUnitIndex == soldierInfo.m_nUnitIndex)
            {
                iIndex = kInfo.m_nUnitIndex;
                iCount = (kInfo.m_nCount - soldierInfo.m_nCount);
                if (iCount < 0)
                    iCount = 0;

                return;
            }

        }

        iIndex = kInfo.m_nUnitIndex;
        iCount = kInfo.m_nCount;
    }

    // 병사 갯수를 구한다
    int GetRecruitSoldierCount(RecruitInfo kInfo)
    {
        // 정제 레벨
        int iRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(kInfo.m_nIndex);

        // 테이블 건물의 테이블 얻어서
        TBL.WD_Soldier.SoldierProduction.Values colunm = TableManager.GetSoldierProduction(kInfo.m_nIndex, iRefinementLevel);

        // m_nElapsedSec / factory.CompleteSec
        int CurLoopCount = (int)Mathf.Ceil((float)kInfo.m_nElapsedSec / (float)colunm.CompleteSec);
        // Number of production loops covered by m_nElapsedSec, rounded up: 25 seconds with
        // CompleteSec 10 gives 3, 20 gives 2, and 0 gives 0.
        return CurLoopCount;
    }

    /// <summary>
    /// Holds IsServerRequest true for ServerRequestDelayTime seconds (0.2 by default), then clears
    /// it, so ReqCancelProductSoldier is refused during that window.
    /// </summary>
    IEnumerator ServerRequestRecorver()
    {
        StopCoroutine("ServerRequestRecorver");
        IsServerRequest = true;
        yield return new WaitForSeconds(ServerRequestDelayTime);
        IsServerRequest = false;
    }

}
