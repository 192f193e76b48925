/*
 * Guard-post building that stores soldier units and releases them onto the field when it detects
 * an enemy. In a town scene, Start2 asks the server for this building's guardian soldiers. The
 * reply replaces both soldier lists, recomputes their population totals and shows or removes a
 * notice icon above the building. In battle, Start2 calls PreInitializeUnits in a single test,
 * which builds hidden soldiers from InsideUnitList. The Idle state polls Detect and calls
 * MakeBunkerUnit on an attack target, which places those soldiers, registers them and records a
 * PvPBunkerInfo summary. SendMakeBunkerUnit, reset only by Initialize, keeps that release from
 * repeating.
 */
using UnityEngine;
using System.Collections.Generic;
using EntitySystem;
using static EntitySystem.FiniteStateMachineBehavior;
using ClassDefine;
using GameCore;

/// <summary>
/// 경비병 지점 건물
/// </summary>
public class BunkerBuilding : DefenceBuilding
{
    /// <summary>
    /// Set when ReqGuardSoldierList starts and cleared when an ACK, a NAK or a socket error
    /// arrives.
    /// </summary>
    private bool NetworkLock;
    /// <summary>
    /// Sum of Population times m_nCount over the own guardian entries whose level-1 table row
    /// exists, rebuilt on every ACK; entries with population 2 and count 3 plus population 5 and
    /// count 1 give 11.
    /// </summary>
    public int NowMySoldierSpace = 0;
    public int NowGuildSoldierSpace = 0;
    /// <summary>
    /// Replaced by the server's list on each ACK; OnBuildingNotice shows the notice only while this
    /// list is empty.
    /// </summary>
    public WD_Struct.SoldierInfoList GuardianHaveSoldierList = new WD_Struct.SoldierInfoList();
    public WD_Struct.SoldierInfoList GuardianHaveGuildSoldierList = new WD_Struct.SoldierInfoList();

    /// <summary>
    /// Prefabs that PreInitializeUnits turns into soldiers, one soldier per entry.
    /// </summary>
    public List<GameObject> InsideUnitList;

    /// <summary>
    /// True once MakeBunkerUnit has run, after which further calls return at once until Initialize
    /// clears it.
    /// </summary>
    protected bool SendMakeBunkerUnit;							// 군사 체크

    public GameObject BuildingNoticePrefab;
    public string BuildingNoticePrefab_path;
    public GameObject BuildingNoticeInst;
    public string BuildingNoticeInst_path;
    private DefaultBuilding.State mStateStun;
    [System.NonSerialized]
    [HideInInspector]
    public List<SoldierUnit> MadeUnitList = new List<SoldierUnit>();

    /// <summary>
    /// Fills an empty inspector reference to the notice prefab by loading it from the bundle path.
    /// </summary>
    protected override void Awake2()
    {
        base.Awake2();

        if (BuildingNoticePrefab == null)
        {
            BuildingNoticePrefab = BundleResources.Load(BuildingNoticePrefab_path) as GameObject;
        }
		
        // Second load, tried only while there is still neither a prefab nor a live notice
        // instance.
        if (BuildingNoticeInst == null && BuildingNoticePrefab == null)
        {
            BuildingNoticePrefab = BundleResources.Load(BuildingNoticeInst_path) as GameObject;
        }
    }

    protected override void Start2()
    {
        base.Start2();

        // Statue buildings never request a guardian list, and the request waits until the building
        // has left the BS_BUILD state.
        if (GlobalData.Instance.mSceneType == eSceneType.TOWN && !(this is StatueBuilding))
        {
            if (GlobalData.Instance.IsTownScene && BuildingState != WD_Define.BUILDING_STATE.BS_BUILD)
            {
                ReqGuardSoldierList(UserDataManager.Instance.GetUserDBKey(), DBKey);
            }
        }

        // Town scenes stop here, so battle soldiers are never prepared in town.
        if (GlobalData.Instance.mSceneType == eSceneType.TOWN)
        {
            return;
        }

        if (NetBattleData.Instance.IsSingleTest())
        {
            PreInitializeUnits();
        }
    }

    protected override void SetBaseSkillInfo()
    {
        // 건물에 스킬을 설정하지 않음.
    }

    public override bool IsDefenceBuilding()
    {
        return false;
    }

    public override void Initialize()
    {
        base.Initialize();
        SendMakeBunkerUnit = false;
    }

    /// <summary>
    /// Shows the notice when this building holds none of the player's own guardians and no tutorial
    /// is running; otherwise it removes any notice already shown.
    /// </summary>
    public virtual void OnBuildingNotice()
    {
        if (GuardianHaveSoldierList.elementVector.Count == 0 && !GlobalData.Instance.IsTutorialPlaying)            // 유닛 하나도 없을때도 띄워달래서 수정
        {
            MakeBuildingNotice();
        }
        else
        {
            if (BuildingNoticeInst != null)
            {
                Destroy(BuildingNoticeInst);
            }
        }
    }

    /// <summary>
    /// Creates the notice only once per building, and only if a prefab is loaded and TownMaster
    /// exists.
    /// </summary>
    public virtual void MakeBuildingNotice()
    {
        if (BuildingNoticePrefab == null)
        {
            return;
        }

        if (gameObject == null)
        {
            return;
        }

        if (BuildingNoticeInst != null)
        {
            return;
        }

        if (TownMaster.Instance == null)
        {
            return;
        }

        {
            GameObject GameObjectInstance = Instantiate(BuildingNoticePrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            FollowTarget pKFollowTarget = GameObjectInstance.GetComponent<FollowTarget>();

            // The icon tracks this building's transform, using the build controller's camera as
            // both source and target camera, and is left unwired if any link in that chain is
            // missing.
            if (pKFollowTarget != null
                && TownMaster.Instance._BuildController != null
                && TownMaster.Instance._BuildController.CameraController != null
                && transform != null)
            {
                pKFollowTarget.TargetTransform = transform;
                pKFollowTarget.FromCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
                pKFollowTarget.ToCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
            }

            BuildingNoticeIconView iconview = GameObjectInstance.GetComponent<BuildingNoticeIconView>();

            if (iconview == null)
            {
                return;
            }

            iconview.SetGuardian();

            // The instance is stored only after SetGuardian has run, so the duplicate check above
            // depends on this assignment.
            BuildingNoticeInst = GameObjectInstance;

            if (TownMaster.Instance.BuildingIcons != null)
            {
                BuildingNoticeInst.transform.parent = TownMaster.Instance.BuildingIcons;
            }
        }
    }

    protected override void ChangeMoveAndAtkSpeed()
    {
    }

    /// <summary>
    /// The detect range also serves as the attack distance, so the building counts a target as
    /// attackable as soon as it can see it.
    /// </summary>
    public override float GetAttackDistance()
    {
        return GetStat().DetectRange;
    }

    public override ATTACK_TARGET GetAtkTarget()
    {
        return ATTACK_TARGET.ATT_ENEMY_ALL;
    }

    /// <summary>
    /// Destroys the SoldierUnit components left from an earlier call and clears the list before
    /// building the soldiers again.
    /// </summary>
    public virtual void PreInitializeUnits()
    {
        foreach (SoldierUnit CurUnit in MadeUnitList)
            Destroy(CurUnit);

        MadeUnitList.Clear();

        for (int i = 0; i < InsideUnitList.Count; ++i)
        {
            GameObject obj = Instantiate(InsideUnitList[i], Vector3.zero, Quaternion.identity) as GameObject;
            SoldierUnit pKUnit = obj.GetComponent<SoldierUnit>();

            // The soldier is kept out of automatic registration; MakeBunkerUnit adds it to
            // EntityMaster itself when it is released.
            pKUnit.AutoRegisterToManager = false;

            pKUnit.MakeHPBar();

            if (ShadowRenderer.Instance != null)
                ShadowRenderer.Instance.AddShadow(pKUnit, false, false);

            // Soldiers stay inactive and parented to the building until MakeBunkerUnit places them
            // on the field.
            obj.SetActive(false);
            obj.transform.parent = transform;

            MadeUnitList.Add(pKUnit);
        }
    }

    #region 상태(State) 클래스

    /// <summary>
    /// Adds each frame's delta to ElapsedTime and runs Detect once it passes HoldingTime. With a
    /// holding time of 1.0 and deltas of 0.4, detection runs on the third frame at 1.2. The timer
    /// then resets to zero, dropping the extra 0.2.
    /// </summary>
    private class Idle : DefaultBuilding.State
    {
        BunkerBuilding Owner2;
        public FixedFloat HoldingTime = FixedFloat.Create(1.0f);
        FixedFloat ElapsedTime = FixedFloat.Zero;
        public override bool Enter()
        {
            HoldingTime = FixedFloat.Create(Owner.GetHoldingTime());
            ElapsedTime = FixedFloat.Zero;
            Owner2 = Owner as BunkerBuilding;

            return true;
        }
        public override bool Execute(int CurFrame, float DeltaTime)
        {
            ElapsedTime += FixedFloat.Create(DeltaTime);

            //A)상태에 따라 스테이트를 변환
            if (!Owner.IsAlive())		//사망
                return Owner2.ReqUnitDeath(false);

            //B)상태유지
            if ((ElapsedTime > HoldingTime) == true)
            {
                DetectResult result = Owner2.Detect();

                switch (result.Type)
                {
                    case DetectResult.ResultType.AttackTarget:
                        {
                            // Releases the soldiers and returns false instead of resetting the
                            // timer.
                            Owner2.MakeBunkerUnit();
                            return false;
                        }
                    case DetectResult.ResultType.Roam:
                        break;
                    case DetectResult.ResultType.NotFound:        //3)못찾았을때
                        break;
                }
                ElapsedTime = FixedFloat.Zero;

                Owner2.ChangeAttackTarget(null);        //넣어줘야 자동으로 타겟을 변경하였을시 맨처음 잡은 타겟의 정체가 사라진뒤에도 테이블정보를 참조해서 문제가 발생하지 않음.
            }

            return true;
        }
    }

    /// <summary>
    /// Waits with no timer and no detection, acting only when the owner dies.
    /// </summary>
    private class EventWait : DefaultBuilding.State
    {
        BunkerBuilding Owner2;
        public override bool Enter()
        {
            Owner2 = Owner as BunkerBuilding;
            return true;
        }
        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (!Owner.IsAlive())		//사망
            {
                Owner2.ReqUnitDeath(false);
                return false;
            }

            return true;
        }
    }
    /// <summary>
    /// Returns to idle through ReqUnitIdle as soon as the owner's buff list no longer reports a
    /// stun.
    /// </summary>
    private class Stun : DefaultBuilding.State
    {
        DefenceBuilding Owner2;
        public override bool Enter()
        {
            Owner2 = Owner as DefenceBuilding;
            if (Owner == null || Owner2 == null)
                return false;

            return true;
        }
        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (!Owner.IsAlive())
                return Owner.ReqUnitDeath(false);

            if (!Owner2.BuffList.IsStun())
            {
                Owner2.ReqUnitIdle();
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Waits for the length of the dead animation, or for no time if there is none. Exit then fires
    /// the hittable onDead callback, shakes the camera and replaces the building with ruins.
    /// </summary>
    private class Death : DefaultBuilding.State
    {
        public FixedFloat HoldingTime = FixedFloat.Zero;
        FixedFloat ElapseTime = FixedFloat.Zero;
        public override bool Enter()
        {
            if (Owner.DeadAnimation != null)
                HoldingTime = FixedFloat.Create(Owner.DeadAnimation.length);
            else
                HoldingTime = FixedFloat.Zero;

            // A negative ShakeDelayTime turns off the delayed shake; the shake in Exit still runs.
            if (Owner.ShakeDelayTime >= 0.0f)
                BulletTime.Instance.ShakeWithDelay(Owner.ShakeScaleAtDestoryType, Owner.ShakeDelayTime);

            ElapseTime = FixedFloat.Zero;
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            ElapseTime += FixedFloat.Create(DeltaTime);

            if (ElapseTime > HoldingTime)
            {
                return false;
            }
            return true;
        }

        public override void Exit(int CurFrame, float DeltaTime)
        {
            if (Owner.HittableBehavior != null && Owner.HittableBehavior.onDead != null)
            {
                Owner.HittableBehavior.onDead.Invoke();
            }

            CameraShaker.Instance.Shake(Owner.ShakeScaleAtDestoryType, Owner.ShakeTimeAtDestroy);
            Owner.CreateRuinAndDelObstacles();
        }
    }
    #endregion

    /// <summary>
    /// Stun reuses the idle animation and EventWait has no animation; Idle is both the default and
    /// the starting state.
    /// </summary>
    protected override void RegisterFSM()
    {
        mStateIdle = AddState<Idle>("Idle", IdleAnimation);
        mStateDeath = AddState<Death>("Death", DeadAnimation);
        mStateStun = AddState<Stun>("Stun", IdleAnimation);
        acs = AddState<EventWait>("EventWait", null);
        SetDefaultState(mStateIdle);
        SetCurrentState(mStateIdle);
    }

    /// <summary>
    /// Runs once until reset. Each stored soldier gets a new unique key and a free position close
    /// to the building, then joins the pathfinder and EntityMaster. The soldiers are also counted
    /// into a summary grouped by TableIndex: units of index 10, 10 and 12 give entries {10, count
    /// 2} and {12, count 1}.
    /// </summary>
    public virtual void MakeBunkerUnit()
    {
        if (SendMakeBunkerUnit)		// 만들어질게 있나
            return;

        SendMakeBunkerUnit = true;

        if (CastingAnimation != null)														// 공격상태 애니메이션
        {
            // The casting animation plays only when there are soldiers to release.
            if (MadeUnitList.Count > 0)														// 경비병 유닛이 있을 때만 애니메이션
            {
                PlayAnimation(CastingAnimation.name, CastingAnimation, true);		// (경비병 유닛 생성 때매 공격하는 모양으로 하기로 함)
            }
        }

        PvPBunkerInfo pKPvPBunkerInfo = new PvPBunkerInfo();

        pKPvPBunkerInfo.BuildingDBKey = DBKeyForServer;

        for (int i = 0; i < MadeUnitList.Count; ++i)
        {
            SoldierUnit pKUnit = MadeUnitList[i];

            NewBattleMaster.Instance.SetBunkerUnit(pKUnit, NetBattleData.Instance.IncrementedUniqueKey(true), TileLayerHelper.Instance.GetNearEmptyPos(GetPosition(), 1f, false, false, false, false, false));
            Pathfinder.Instance.EnterNode(pKUnit.transform.position, pKUnit);

            EntityMaster.Instance.AddEntity(pKUnit);

            WD_Struct.SoldierInfo pkInfo = pKPvPBunkerInfo.SoldierList.Find(x => x.m_nUnitIndex == pKUnit.TableIndex);
            if (pkInfo == null)
            {
                pkInfo = new WD_Struct.SoldierInfo();

                pkInfo.m_nUnitIndex = pKUnit.TableIndex;
                pkInfo.m_nCount = 1;
                // The level is taken from the first soldier of each table index; later ones only
                // add to the count.
                pkInfo.m_byLevel = (byte)pKUnit.Level;

                pKPvPBunkerInfo.SoldierList.Add(pkInfo);
            }
            else
            {
                pkInfo.m_nCount++;
            }
        }

        // Soldiers are no longer owned by the building after release, so a later
        // PreInitializeUnits will not destroy them.
        MadeUnitList.Clear();

        // The summary goes into PvPBunkerList before the server request that names this building's
        // key.
        NetBattleData.Instance.PvPBunkerList.Add(pKPvPBunkerInfo);
        NewBattleMaster.Instance.ReqCreateBunkerUnit(DBKeyForServer);

        if (GlobalData.Instance.IsTutorialPlaying)
            MainTutorial.Instance.OnGenerationBunkerUnit(this);
    }

    protected void OnNetWorkLock()
    {
        NetworkLock = true;
    }
    /// <summary>
    /// 네트워크 Lock 해제.
    /// </summary>
    protected void OffNetWorkLock()
    {
        NetworkLock = false;
    }

    /// <summary>
    /// Sends CGS_GUARDIAN_LIST_REQ with only the building key and handles the reply in recv_proc.
    /// The lock is cleared on ACK, on NAK or on a socket error.
    /// </summary>
    public void ReqGuardSoldierList(long UserDBKey, long BuildingDBKey)
    {
        OnNetWorkLock();
        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process recv_proc = null;
        AsyncSocketBase.Error_Process error_proc = null;

        //1. Send
        send_proc = delegate(AsyncSocketBase.Recv_Process process)
        {
            WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ req = WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ.CreateInstance();
            req.m_nBuildingDBKey = BuildingDBKey;
            AsyncSocket.Instance.Send(req, process);
        };
        //2. Recv
        recv_proc = delegate(object protocol)
        {
            ReaL.Protocol pk = (ReaL.Protocol)protocol;

            if (pk.repository_id() == "WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK")	// 수비유니트 리스트 받음.
            {
                WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK ack = pk as WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK;

                GuardianHaveSoldierList = new WD_Struct.SoldierInfoList();
                GuardianHaveSoldierList = ack.m_kList;
                GuardianHaveGuildSoldierList = ack.m_kGuildUnitList;

                NowMySoldierSpace = 0;
                foreach (WD_Struct.SoldierInfo Scout_Info in GuardianHaveSoldierList.elementVector)
                {
                    // Entries whose level-1 table row is missing add nothing. Population is always
                    // read from level 1, whatever level the entry has.
                    if (TableManager.GetSoldierBase(Scout_Info.m_nUnitIndex, 1) == null)
                    {
                        continue;
                    }
                    else
                    {
                        NowMySoldierSpace += TableManager.GetSoldierBase(Scout_Info.m_nUnitIndex, 1).Population * Scout_Info.m_nCount;
                    }
                }

                NowGuildSoldierSpace = 0;
                foreach (WD_Struct.SoldierInfo Scout_Info in GuardianHaveGuildSoldierList.elementVector)
                {
                    if (TableManager.GetSoldierBase(Scout_Info.m_nUnitIndex, 1) == null)
                    {
                        continue;
                    }
                    else
                    {
                        NowGuildSoldierSpace += TableManager.GetSoldierBase(Scout_Info.m_nUnitIndex, 1).Population * Scout_Info.m_nCount;
                    }
                }

                // The notice is refreshed only after both lists and totals are replaced, because
                // it reads the new own list.
                OnBuildingNotice();

                OffNetWorkLock();
            }
            if (pk.repository_id() == "WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK")
            {
                WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK nak = pk as WD_ProtocolTown.GSC_GUARDIAN_LIST_NAK;

                if (TownMaster.Instance != null)
                {
                    // The NAK's error code is passed to TownMaster for handling only when a
                    // TownMaster exists.
                    TownMaster.Instance.DetectTownError(nak.m_wErrorCode, "WD_ProtocolTown");
                }

                OffNetWorkLock();
            }
        };

        error_proc = delegate(System.Exception error)
        {
            OffNetWorkLock();
        };
        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }
}
