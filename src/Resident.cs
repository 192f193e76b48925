using System;
using System.Collections.Generic;
using UnityEngine;
using EntitySystem;

/// <summary>
/// A town NPC. It idles, waits and wanders over the town grid on its own, walks or traces to
/// where it is sent (CommandMoveTo, CommandTraceTo, each after a delay), reacts when touched and
/// talks with other residents by playing scenarios. Its states:
/// Idle (stands, then wanders or waits), Wait, Walk (to OnTargetPosition), Trace (to TraceTarget),
/// Touch, Talk, TalkIdle and Event. A resident sent off with DestroyAtGoalArrived is removed
/// when it gets there.
/// </summary>
public class Resident : Entity
{
    public ResidentAnimation Animations = new ResidentAnimation();
    public GameObject AnimationParent;

    public float WalkSpeed = 2.0f;
    /// <summary>Seconds a resident stands in Idle before it moves on; a random time up to twice this.</summary>
    public float IdleTime = 3.0f;
    /// <summary>How far, in tiles, an idle resident wanders.</summary>
    public float WanderRange = 10.0f;
    /// <summary>Seconds between two talk actions of a scenario.</summary>
    public float TalkActionTime = 2.0f;
    /// <summary>Seconds a resident takes to fade out.</summary>
    public float FadeOutTime = 1.0f;

    [HideInInspector]
    [NonSerialized]
    public Vector3 GoalPosition = Vector3.zero;
    [HideInInspector]
    [NonSerialized]
    public Entity TraceTarget;
    /// <summary>The goal is moved to the nearest empty tile before walking.</summary>
    [HideInInspector]
    public bool bCheckGoalNearPos = true;
    [HideInInspector]
    [NonSerialized]
    public bool DestroyAtGoalArrived = false;
    [HideInInspector]
    [NonSerialized]
    public bool IsReserveTalk = false;

    [HideInInspector]
    [NonSerialized]
    public FiniteStateMachineBehavior FiniteStateMachineBehavior;
    [HideInInspector]
    [NonSerialized]
    public GridPathfinderBehavior GridPathFinderBehavior;

    private string mCurrentStateName = string.Empty;
    private bool mImpossibleTalk = false;
    private ScenarioInfo mScenario;

    private float mCommandDelay = -1.0f;
    private string mCommandState;

    private bool mFadeOutRequested = false;
    private float mFadeOutElapsed = 0.0f;
    private float mLastDeltaTime = 0.0f;

    #region Life cycle
    protected override void Awake2()
    {
        base.Awake2();

        GridPathFinderBehavior = AddBehavior<GridPathfinderBehavior>();
        FiniteStateMachineBehavior = AddBehavior<FiniteStateMachineBehavior>();
        RegisterFSM();
    }

    protected override void Start2()
    {
        base.Start2();
    }

    protected virtual void RegisterFSM()
    {
        FiniteStateMachineBehavior.AddState<Idle>("Idle", null);
        FiniteStateMachineBehavior.AddState<Wait>("Wait", null);
        FiniteStateMachineBehavior.AddState<Touch>("Touch", null);
        FiniteStateMachineBehavior.AddState<Talk>("Talk", null);
        FiniteStateMachineBehavior.AddState<TalkIdle>("TalkIdle", null);
        FiniteStateMachineBehavior.AddState<Event>("Event", null);
        FiniteStateMachineBehavior.AddState<Walk>("Walk", null);
        FiniteStateMachineBehavior.AddState<Trace>("Trace", null);

        FiniteStateMachineBehavior.SetDefaultState("Idle");
        FiniteStateMachineBehavior.SetCurrentState("Idle");

        GridPathFinderBehavior.onArrived = Arrive;
        GridPathFinderBehavior.onTraceFinished = TraceFinished;
        GridPathFinderBehavior.onRefinding = Refinding;
        GridPathFinderBehavior.onTargetPosition = OnTargetPosition;
    }

    protected override void Update2(int CurFrame, float DeltaTime)
    {
        base.Update2(CurFrame, DeltaTime);
    }

    public override void LogicUpdate(int iCurFrame, float DeltaTime)
    {
        mLastDeltaTime = DeltaTime;
        base.LogicUpdate(iCurFrame, DeltaTime);

        if (mCommandDelay >= 0.0f)
        {
            mCommandDelay -= DeltaTime;
            if (mCommandDelay < 0.0f)
            {
                SetCurrentState(mCommandState, true);
            }
        }
    }

    public override float GetMoveSpeed()
    {
        return WalkSpeed;
    }
    #endregion

    #region Commands
    /// <summary>Walks to kPos after fDelayTime seconds.</summary>
    public virtual void CommandMoveTo(Vector3 kPos, float fDelayTime)
    {
        TraceTarget = null;
        GoalPosition = kPos;
        ReserveState("Walk", fDelayTime);
    }

    /// <summary>Follows kTarget after fDelayTime seconds, until the resident reaches it.</summary>
    public void CommandTraceTo(DefaultBuilding kTarget, float fDelayTime)
    {
        TraceTarget = kTarget;
        ReserveState("Trace", fDelayTime);
    }

    private void ReserveState(string szState, float fDelayTime)
    {
        if (fDelayTime <= 0.0f)
        {
            mCommandDelay = -1.0f;
            SetCurrentState(szState, true);
            return;
        }

        mCommandState = szState;
        mCommandDelay = fDelayTime;
    }

    /// <summary>Stops walking and stands in Idle.</summary>
    public override void Stop()
    {
        base.Stop();
        mCommandDelay = -1.0f;
        if (GridPathFinderBehavior != null)
        {
            GridPathFinderBehavior.ClearTraceTarget();
        }
        SetCurrentState("Idle", true);
    }

    /// <summary>Gives up the tiles the resident stands on and heads for.</summary>
    public void ClearNode()
    {
        if (Pathfinder.Instance == null)
        {
            return;
        }

        Pathfinder.Instance.LeaveNode(GetPosition(), this);
        if (GoalPosition != Vector3.zero)
        {
            Pathfinder.Instance.LeaveNode(GoalPosition, this);
        }
    }

    /// <summary>
    /// Where to walk: the traced entity, the given goal, or a random spot nearby; moved to the
    /// nearest empty tile when bCheckGoalNearPos is set.
    /// </summary>
    protected virtual Vector3 OnTargetPosition()
    {
        Vector3 kTargetPos;
        if (TraceTarget != null)
        {
            kTargetPos = TraceTarget.GetPosition();
        }
        else if (!GameCore.Math.VectorApproximately(GoalPosition, Vector3.zero))
        {
            kTargetPos = GoalPosition;
        }
        else
        {
            kTargetPos = GetPosition();
            kTargetPos.x += UnityEngine.Random.Range(-WanderRange, WanderRange);
            kTargetPos.z += UnityEngine.Random.Range(-WanderRange, WanderRange);
        }

        if (bCheckGoalNearPos && TileLayerHelper.Instance != null)
        {
            kTargetPos = TileLayerHelper.Instance.GetNearEmptyPos(kTargetPos, 1.0f, false);
        }

        return kTargetPos;
    }

    /// <summary>Pathfinder callback: the goal is reached.</summary>
    public void Arrive(MovableBehavior kBehavior)
    {
        Arrived();

        if (DestroyAtGoalArrived)
        {
            RemoveResident();
        }
    }

    public virtual void Arrived()
    {
        GoalPosition = Vector3.zero;
        SetCurrentState("Idle", true);
    }

    /// <summary>Pathfinder callback: the traced entity is reached; the resident goes in.</summary>
    public void TraceFinished(MovableBehavior kBehavior)
    {
        TraceTarget = null;
        mFadeOutRequested = true;
        SetCurrentState("Idle", true);

        if (DestroyAtGoalArrived)
        {
            RemoveResident();
        }
    }

    /// <summary>Pathfinder callback: the way is blocked; the walk or trace starts again.</summary>
    public void Refinding(MovableBehavior kBehavior)
    {
        if (TraceTarget != null)
        {
            if (!GridPathFinderBehavior.TraceToTargetPosition(TraceTarget, 1.0f))
            {
                Stop();
            }
        }
        else if (!GridPathFinderBehavior.MoveToTargetPostion(false))
        {
            Stop();
        }
    }

    /// <summary>
    /// Counts down the fade of a resident that reached the building it was sent to; once faded it
    /// is removed.
    /// </summary>
    public void DoFadeOut()
    {
        if (!mFadeOutRequested)
        {
            return;
        }

        if (mFadeOutElapsed == 0.0f)
        {
            UnitFadeController kFade = GetComponent<UnitFadeController>();
            if (kFade != null)
            {
                kFade.SetFadeOut(FadeOutTime);
            }
        }

        mFadeOutElapsed += mLastDeltaTime;
        if (mFadeOutElapsed >= FadeOutTime)
        {
            RemoveResident();
        }
    }

    private void RemoveResident()
    {
        mFadeOutRequested = false;
        ClearNode();
        if (EntityMaster.Instance != null)
        {
            EntityMaster.Instance.RemoveEntity(this, false);
        }
        Destroy(gameObject);
    }
    #endregion

    #region Touch and talk
    public virtual void OnClickNPC()
    {
        if (IsTouchableResident())
        {
            MakeTouchEmoticon();
            SetCurrentState("Touch", true);
        }
    }

    public virtual bool IsTouchableResident()
    {
        return false;
    }

    public virtual void MakeTouchEmoticon()
    {
    }

    protected virtual bool IsMovableResident()
    {
        return true;
    }

    /// <summary>A resident can be talked to while it is free and has not talked for good.</summary>
    public bool IsTalkableResident()
    {
        if (mImpossibleTalk || IsReserveTalk)
        {
            return false;
        }

        return mCurrentStateName == "Idle" || mCurrentStateName == "Wait" || mCurrentStateName == "Walk";
    }

    /// <summary>Books the resident for a talk; false when it cannot talk now.</summary>
    public bool SetReservedTalk()
    {
        if (!IsTalkableResident())
        {
            return false;
        }

        IsReserveTalk = true;
        return true;
    }

    public virtual void SetFinishTalk()
    {
        IsReserveTalk = false;
        mScenario = null;
        SetCurrentState("Idle", true);
    }

    /// <summary>After a scripted talk the resident never talks again.</summary>
    public void SetImpossibleTalk()
    {
        mImpossibleTalk = true;
    }

    public virtual ScenarioInfo GetRandomScenario()
    {
        return null;
    }

    /// <summary>Stops and plays the scenario's talk actions one after the other.</summary>
    public void PlayScenario(ScenarioInfo kScenario)
    {
        if (kScenario == null)
        {
            return;
        }

        IsReserveTalk = true;
        mScenario = kScenario;
        if (GridPathFinderBehavior != null)
        {
            GridPathFinderBehavior.Stop();
        }
        SetCurrentState("Talk", true);
    }
    #endregion

    #region States and animation
    /// <summary>
    /// Switches the state machine to the state named id; with bPlayAnimation its animation starts
    /// as well.
    /// </summary>
    public State SetCurrentState(string id, bool bPlayAnimation)
    {
        if (FiniteStateMachineBehavior == null)
        {
            return null;
        }

        State kState = FiniteStateMachineBehavior.SetCurrentState(id) as State;
        if (kState != null)
        {
            mCurrentStateName = id;
            if (bPlayAnimation)
            {
                PlayAnimationByFSMID(id);
            }
        }
        return kState;
    }

    public string GetCurrentStateName()
    {
        return mCurrentStateName;
    }

    private Animation GetAnimation()
    {
        return AnimationParent != null ? AnimationParent.animation : animation;
    }

    public void PlayAnimation(string szStateName, string szClipName, bool bBlending)
    {
        Animation kAnimation = GetAnimation();
        if (kAnimation == null || string.IsNullOrEmpty(szClipName) || kAnimation[szClipName] == null)
        {
            return;
        }

        if (bBlending)
        {
            kAnimation.CrossFade(szClipName);
        }
        else
        {
            kAnimation.Play(szClipName);
        }
    }

    /// <summary>
    /// Plays the clip of the state named id; false when the resident has none for it. Each NPC
    /// may play its own clips.
    /// </summary>
    protected virtual bool PlayAnimationByFSMID(string id)
    {
        AnimationClip kClip = null;
        switch (id)
        {
            case "Idle":
                if (Animations.Idle != null && Animations.Idle.Count > 0)
                {
                    kClip = Animations.Idle[UnityEngine.Random.Range(0, Animations.Idle.Count)];
                }
                break;
            case "Wait": kClip = Animations.Wait; break;
            case "Walk":
            case "Trace": kClip = Animations.Walk; break;
            case "Touch": kClip = Animations.Touch; break;
            case "Talk": kClip = Animations.Talk; break;
            case "TalkIdle": kClip = Animations.Wait; break;
            case "Event": kClip = Animations.Event; break;
        }

        if (kClip == null)
        {
            return false;
        }

        PlayAnimation(id, kClip.name, true);
        return true;
    }

    private float GetClipLength(AnimationClip kClip, float fDefault)
    {
        return kClip != null && kClip.length > 0.0f ? kClip.length : fDefault;
    }

    public class State : FiniteStateMachineBehavior.IState
    {
        [HideInInspector]
        public Resident Owner;

        public override void SetFSM(FiniteStateMachineBehavior fsm)
        {
            base.SetFSM(fsm);
            Owner = fsm.Owner as Resident;
        }
    }

    /// <summary>Stands for a while, then wanders off, or waits when it may not move.</summary>
    public class Idle : State
    {
        float mHoldTime;

        public override bool Enter()
        {
            mHoldTime = UnityEngine.Random.Range(Owner.IdleTime, Owner.IdleTime * 2.0f);
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            mHoldTime -= DeltaTime;
            if (mHoldTime > 0.0f || Owner.IsReserveTalk)
            {
                return true;
            }

            if (Owner.IsMovableResident() && Owner.GridPathFinderBehavior != null)
            {
                Owner.GoalPosition = Vector3.zero;
                Owner.SetCurrentState("Walk", true);
            }
            else
            {
                Owner.SetCurrentState("Wait", true);
            }
            return false;
        }
    }

    public class Wait : State
    {
        float mHoldTime;

        public override bool Enter()
        {
            mHoldTime = Owner.GetClipLength(Owner.Animations.Wait, Owner.IdleTime);
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            mHoldTime -= DeltaTime;
            if (mHoldTime > 0.0f)
            {
                return true;
            }

            Owner.SetCurrentState("Idle", true);
            return false;
        }
    }

    /// <summary>Walks to OnTargetPosition; the arrival callback ends the walk.</summary>
    public class Walk : State
    {
        public override bool Enter()
        {
            GridPathfinderBehavior kPath = Owner.GridPathFinderBehavior;
            if (kPath == null)
            {
                return false;
            }

            kPath.Pause = false;
            return kPath.MoveToTargetPostion(false);
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            return true;
        }
    }

    /// <summary>Follows TraceTarget; the trace callback ends it.</summary>
    public class Trace : State
    {
        public override bool Enter()
        {
            GridPathfinderBehavior kPath = Owner.GridPathFinderBehavior;
            if (kPath == null || Owner.TraceTarget == null)
            {
                return false;
            }

            kPath.Pause = false;
            return kPath.TraceToTargetPosition(Owner.TraceTarget, 1.0f);
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            return Owner.TraceTarget != null;
        }
    }

    public class Touch : State
    {
        float mHoldTime;

        public override bool Enter()
        {
            if (Owner.GridPathFinderBehavior != null)
            {
                Owner.GridPathFinderBehavior.Stop();
            }
            mHoldTime = Owner.GetClipLength(Owner.Animations.Touch, 1.0f);
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            mHoldTime -= DeltaTime;
            return mHoldTime > 0.0f;
        }
    }

    /// <summary>Plays one talk action (emoticon and sound), then waits in TalkIdle for the next.</summary>
    public class Talk : State
    {
        int mActionIndex;
        float mHoldTime;

        public override bool Enter()
        {
            mActionIndex = 0;
            PlayAction();
            return true;
        }

        private void PlayAction()
        {
            mHoldTime = Owner.TalkActionTime;
            ScenarioInfo kScenario = Owner.mScenario;
            if (kScenario == null || kScenario.TalkActions == null || mActionIndex >= kScenario.TalkActions.Length)
            {
                return;
            }

            ActionInfo kAction = kScenario.TalkActions[mActionIndex];
            if (kAction == null)
            {
                return;
            }

            if (kAction.Emoticon != null)
            {
                GameObject kEmoticon = Instantiate(kAction.Emoticon) as GameObject;
                if (kEmoticon != null)
                {
                    kEmoticon.transform.parent = Owner.GetHPTransform();
                    kEmoticon.transform.localPosition = Vector3.zero;
                    Destroy(kEmoticon, Owner.TalkActionTime);
                }
            }

            if (kAction.Sound != null)
            {
                SoundEffectModule.PlayEffect(kAction.Sound);
            }
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            mHoldTime -= DeltaTime;
            if (mHoldTime > 0.0f)
            {
                return true;
            }

            mActionIndex++;
            ScenarioInfo kScenario = Owner.mScenario;
            if (kScenario == null || kScenario.TalkActions == null || mActionIndex >= kScenario.TalkActions.Length)
            {
                Owner.SetCurrentState("TalkIdle", true);
                return false;
            }

            PlayAction();
            return true;
        }
    }

    /// <summary>Rests a moment after the talk and then finishes it.</summary>
    public class TalkIdle : State
    {
        float mHoldTime;

        public override bool Enter()
        {
            mHoldTime = Owner.TalkActionTime * 0.5f;
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            mHoldTime -= DeltaTime;
            if (mHoldTime > 0.0f)
            {
                return true;
            }

            Owner.SetFinishTalk();
            return false;
        }
    }

    public class Event : State
    {
        float mHoldTime;

        public override bool Enter()
        {
            mHoldTime = Owner.GetClipLength(Owner.Animations.Event, 1.0f);
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            mHoldTime -= DeltaTime;
            return mHoldTime > 0.0f;
        }
    }
    #endregion
}
