/*
 * A wall entity driven by a two-state machine. It stays in Idle while its HitableBehavior reports
 * alive, then moves to Death. Death waits HoldingTime seconds, and when it is left, it releases
 * the wall as an obstacle through NewBattleMaster. Awake2 registers both states with Owner
 * pointing back to the wall and starts in Idle. SetCurrentState switches states and copies the
 * state id into CurrentStateName.
 */
using UnityEngine;

using EntitySystem;

public class Wall : Entity
{
    public enum WallType
    {
        Single,
        OneHand,
        TwoHand,
        LHand,
        ThreeHand,
        FourHand,
    }

    public enum WallRotationType
    {
        UpDirection,
        RightDirection,
        DownDirection,
        LeftDirection,
    }

    public WallType wallType;
    public WallRotationType wallRotationType;
    public string CurrentStateName;
    public HitableBehavior HitBehavior;

    public Wall2State.Idle IdleState = new Wall2State.Idle();
    public Wall2State.Death DeathState = new Wall2State.Death();

    protected override void Awake2()
    {
        FiniteStateMachineBehavior behavior = AddBehavior<FiniteStateMachineBehavior>();
        // Owner is set before registration because the states reach the wall and its behaviors
        // through it.
        IdleState.Owner = this;
        DeathState.Owner = this;

        behavior.AddState("Idle", IdleState, null);
        behavior.AddState("Death", DeathState, null);

        behavior.SetDefaultState("Idle");
        behavior.SetCurrentState("Idle");

        AddBehavior(HitBehavior);
    }

    protected override void Update2(int CurFrame, float DeltaTime)
    {
    }

    /// <summary>
    /// Returns null when the entity has no state machine or the new state is not a
    /// Wall2State.State; CurrentStateName is updated in both cases.
    /// </summary>
    public Wall2State.State SetCurrentState(string id)
    {
        Wall2State.State state = null;
        FiniteStateMachineBehavior behavior = GetBehavior<FiniteStateMachineBehavior>();
        if (behavior != null)
        {
            state = behavior.SetCurrentState(id) as Wall2State.State;
        }

        // 디버깅을 위해 컴포넌트로 노출
        CurrentStateName = id;
        return state;
    }
}

namespace Wall2State
{
    public class State : FiniteStateMachineBehavior.IState
    {
        [HideInInspector]
        public Wall Owner;
    }

    [System.Serializable]
    public class Idle : State
    {
        HitableBehavior _hitBehavior;

        public override bool Enter()
        {
            // Cached on entry, so Execute checks liveness without a lookup on every frame.
            _hitBehavior = Owner.GetBehavior<HitableBehavior>();

            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (_hitBehavior.IsAlive == false)
            {
                // On death, this switches to Death and returns false for the current frame.
                Owner.SetCurrentState("Death");
                return false;
            }

            return true;
        }

        public override void Exit(int CurFrame, float DeltaTime)
        {
        }
    }

    [System.Serializable]
    public class Death : State
    {
        private float _elapseTime = 0f;
        public float HoldingTime = 0.5f;

        public override bool Enter()
        {
            _elapseTime = 0f;

            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            // Accumulates frame time and returns false once it exceeds HoldingTime, e.g. with 0.5
            // and 0.2 per frame, on the third call (0.6).
            _elapseTime += DeltaTime;

            if (_elapseTime > HoldingTime)
            {
                return false;
            }

            return true;
        }

        public override void Exit(int CurFrame, float DeltaTime)
        {
            NewBattleMaster.Instance.ReleaseObstacle(Owner);
        }
    }
}
