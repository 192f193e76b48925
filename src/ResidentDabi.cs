/*
 * Runs a builder NPC that walks to a building under construction, works there, then walks home.
 * CommandMoveTo, while kTargetBuilding is set, installs OnCompleteBuild as the building's
 * construction-complete callback. Arrived enters the Build state, which loops BuildAnimation and
 * re-sends the NPC to the builder position after 3 seconds. On completion the NPC heads to
 * FromBuilding (or the builder house) and is destroyed on arrival, and BuilderController's
 * WorkingBuilderCount drops by one. OnDestroy removes the callback so the building stops pointing
 * at this NPC.
 */
using System.Collections.Generic;
using UnityEngine;
using EntitySystem;

public class ResidentDabi : Resident
{
    public WD_Define.BUILDER_TYPE BuilderType;
    public bool IsReturnHome;

    [HideInInspector]
	public DefaultBuilding FromBuilding;     	// 귀환시 돌아갈 건물

	public AnimationClip BuildAnimation;
    [HideInInspector]
    public bool IsDisappearAfterBuildBD;
    [HideInInspector]
    public DefaultBuilding kTargetBuilding;   // 공사하러 갈 건물

	public int Lv1BuildBDUnitCnt = 1;
    public float CreateIntervalPerBD = 1f;

    /// <summary>
    /// The level argument is ignored, so every level yields one unit.
    /// </summary>
    public int GetUnitCountByLevel(int iLv)
    {
        return 1;
    }


    void OnDestroy()
    {
        if (kTargetBuilding != null && kTargetBuilding.ConstructionBehavior != null)
        {
            kTargetBuilding.ConstructionBehavior.onCompleteConstructToNPC = null;
        }
    }


    protected override void RegisterFSM()
    {
        // These are the base Resident states, except that "Build" uses this class's own Build
        // state.
        FiniteStateMachineBehavior.AddState<Resident.Idle>("Idle", null);
        FiniteStateMachineBehavior.AddState<Resident.Wait>("Wait", null);
        FiniteStateMachineBehavior.AddState<Resident.Touch>("Touch", null);
        FiniteStateMachineBehavior.AddState<ResidentDabi.Build>("Build", null);
        FiniteStateMachineBehavior.AddState<Resident.Talk>("Talk", null);
        FiniteStateMachineBehavior.AddState<Resident.TalkIdle>("TalkIdle", null);
        FiniteStateMachineBehavior.AddState<Resident.Event>("Event", null);

        Resident.Walk walk = FiniteStateMachineBehavior.AddState<Resident.Walk>("Walk", null);
        Resident.Trace trace = FiniteStateMachineBehavior.AddState<Resident.Trace>("Trace", null);

        FiniteStateMachineBehavior.SetDefaultState("Idle");
        FiniteStateMachineBehavior.SetCurrentState("Idle");

        GridPathFinderBehavior.onArrived = Arrive;
        GridPathFinderBehavior.onTraceFinished = TraceFinished;
        GridPathFinderBehavior.onRefinding = Refinding;
        GridPathFinderBehavior.onTargetPosition = OnTargetPosition;
    }


	/// <summary>
	/// OnCompleteBuild nulls kTargetBuilding before moving home, so arriving home takes the Idle
	/// branch. Arriving at a construction site turns the NPC toward it and starts Build.
	/// </summary>
	public override void Arrived()
	{
		this.GoalPosition = Vector3.zero;
		/// 돌아가기가 아니면...
		if (kTargetBuilding != null)
		{
			if ( kTargetBuilding != null )
			{
				Vector3 Dir = kTargetBuilding.GetPosition() - GetPosition();
				LookDir(Dir);
			}
			
			SetCurrentState("Build", true);
		}
		else
		{
			SetCurrentState("Idle", true);
		}
	}


    /// <summary>
    /// 현재 상태에 맞는 애니메이션을 재생한다. 각 NPC마다 다른 것을 재생하도록 오버라이드해서 선언한다.
    /// </summary>
    protected override bool PlayAnimationByFSMID(string id)
    {
        // The clip's wrap mode is forced to Loop on AnimationParent's animation, or on the NPC's
        // own if there is none, so building repeats for the whole state.
        if (id.CompareTo("Build") == 0)
        {
            if (AnimationParent != null)
                AnimationParent.animation[BuildAnimation.name].wrapMode = WrapMode.Loop;
            else
                animation[BuildAnimation.name].wrapMode = WrapMode.Loop;
            PlayAnimation("Build", BuildAnimation.name, true);
            return true;
        }

        return base.PlayAnimationByFSMID(id);
    }

    /// <summary>
    /// There are three outcomes. With a home and a target, the NPC walks home to be destroyed. With
    /// a home but no target, it is erased at once. With no home at all, it idles in place. Each
    /// path decrements WorkingBuilderCount only when it is at least 1, so a count of 0 stays 0.
    /// </summary>
    public void OnCompleteBuild()
    {
        IsReturnHome = true;
        if (FromBuilding == null)
        {
            FromBuilding = TownMaster.Instance.TownMainView.GetBuilderHouse();
        }

        if (FromBuilding != null)
        {
            DefaultBuilding fromBuilding = this.FromBuilding;
            if( fromBuilding != null && kTargetBuilding != null )
            {
                List<int> iExList = new List<int>();
                if ( null != fromBuilding.BuildingResources.ObstacleCollider )
                {
                    iExList.Add(fromBuilding.BuildingResources.ObstacleCollider.GetHashCode());
			    }

                if (this.GetBehavior<GridPathfinderBehavior>() != null)
                {
                    this.GetBehavior<GridPathfinderBehavior>().ExceptionHashes = iExList;
                }
                // The target is cleared before CommandMoveTo so that the override does not
                // re-register the completion callback, and so Arrived picks Idle.
                // DestroyAtGoalArrived then removes the NPC at home.
                DestroyAtGoalArrived = true;
                kTargetBuilding = null;
                CommandMoveTo(fromBuilding.transform.position, 0.0f);

                if (null != BuilderController.Instance && 1 <= BuilderController.Instance.WorkingBuilderCount)
                    --BuilderController.Instance.WorkingBuilderCount;
            }
            else
            {
                TownMaster.Instance.TownMainView.EraseResident(UniqueKey);
                if (null != BuilderController.Instance && 1 <= BuilderController.Instance.WorkingBuilderCount)
                    --BuilderController.Instance.WorkingBuilderCount;
            }
        }
        else
        {
            if (kTargetBuilding != null)
            {
                // The building's position is given the NPC's own height, so LookAt only turns the
                // NPC horizontally.
                Vector3 TargetPos = kTargetBuilding.GetPosition();
                TargetPos.y = transform.position.y;
                transform.LookAt(TargetPos);
                kTargetBuilding = null;
            }
            if (null != BuilderController.Instance && 1 <= BuilderController.Instance.WorkingBuilderCount)
                --BuilderController.Instance.WorkingBuilderCount;
            SetCurrentState("Idle", true);
        }
    }

    public override void CommandMoveTo(Vector3 kPos, float fDelayTime)
    {
        if (kTargetBuilding != null)
        {
            // This is an assignment, not +=, so it replaces any callback another NPC registered on
            // the same building.
            kTargetBuilding.ConstructionBehavior.onCompleteConstructToNPC = this.OnCompleteBuild;
        }

        base.CommandMoveTo(kPos, fDelayTime);
    }

    public class Build : State
    {
        ResidentDabi Owner2;
        
        /// 일정시간 (예를들어 3초동안) 계속 공사과정만 반복 시도해도 되지 않는다면
        /// 다른 목적지로 이동 하도록 명령합니다.
        float AnimationTime;
        /// <summary>
        /// Enter resets this to zero. After, for example, 2.99 s, a 0.02 s frame brings it to 3.01
        /// s, which exceeds 3.0 and triggers the move.
        /// </summary>
        float ElapseTime = 0.0f;

        public override bool Enter()
        {
            Owner2 = Owner as ResidentDabi;

            ElapseTime = 0.0f;

            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (Owner2.kTargetBuilding == null)
                return false;

            ElapseTime += DeltaTime;

            if (ElapseTime > 3.0f)
            {
                // The NPC is re-sent to the builder position. Because the target is still set, the
                // callback is re-registered and Arrived returns to Build.
                Owner2.CommandMoveTo(Owner2.kTargetBuilding.GetBuilderPos(), 0.0f);
                return false;
            }

            return true;
        }

        public override void Exit(int CurFrame, float DeltaTime)
        {

        }
    }
}
