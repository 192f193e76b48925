using System;
using System.Collections.Generic;
using UnityEngine;

namespace EntitySystem
{
    /// <summary>
    /// The state machine of an entity. States are registered by id, each with the animation clip
    /// it plays. Once per logic frame the current state's Execute runs:
    /// - returning true keeps the state;
    /// - a state may switch to another one itself (SetCurrentState): the old state's Exit and the
    ///   new state's Enter run at once, and what Execute returns afterwards no longer matters;
    /// - returning false without switching ends the state: its Exit runs and the default state is
    ///   entered (or the state set with SetNextState, if any).
    /// A state whose Enter returns false is not kept: the default state is entered instead.
    /// SetNextState defers a switch to the end of the current Execute, or to the next frame when
    /// called outside of one.
    /// </summary>
    [Serializable]
    public class FiniteStateMachineBehavior : Behavior
    {
        /// <summary>
        /// Base of all states. The owner's state classes override Enter, Execute and Exit, and
        /// SetFSM to pick up their typed owner.
        /// </summary>
        public abstract class IState
        {
            protected FiniteStateMachineBehavior _fsm;

            [HideInInspector]
            public string ID;
            [HideInInspector]
            public string ClipName;
            [HideInInspector]
            public AnimationClip Clip;
            [HideInInspector]
            public bool IsAttack = false;

            public virtual void SetFSM(FiniteStateMachineBehavior fsm)
            {
                _fsm = fsm;
            }

            public virtual bool Enter()
            {
                return true;
            }

            public virtual bool Execute(int CurFrame, float DeltaTime)
            {
                return true;
            }

            public virtual void Exit(int CurFrame, float DeltaTime)
            {
            }
        }

        private Dictionary<string, IState> mStates = new Dictionary<string, IState>();
        private IState mDefaultState;
        private IState mCurrentState;
        private IState mNextState;

        private int mLastFrame;
        private float mLastDeltaTime;

        public T AddState<T>(string id, AnimationClip clip) where T : IState, new()
        {
            T kState = new T();
            AddState(id, kState, clip);
            return kState;
        }

        public IState AddState(string id, IState kState, AnimationClip clip)
        {
            kState.ID = id;
            kState.Clip = clip;
            kState.ClipName = clip != null ? clip.name : id;
            kState.SetFSM(this);
            mStates[id] = kState;
            return kState;
        }

        public IState GetState(string id)
        {
            IState kState;
            if (id != null && mStates.TryGetValue(id, out kState))
            {
                return kState;
            }
            return null;
        }

        public void SetDefaultState(IState kState)
        {
            mDefaultState = kState;
        }

        public void SetDefaultState(string id)
        {
            mDefaultState = GetState(id);
        }

        public IState GetDefaultState()
        {
            return mDefaultState;
        }

        /// <summary>The state that is running, or the one about to run after a SetNextState.</summary>
        public IState GetCurrentState()
        {
            return mNextState != null ? mNextState : mCurrentState;
        }

        /// <summary>The state that is running now.</summary>
        public IState GetCurrentRealState()
        {
            return mCurrentState;
        }

        /// <summary>
        /// Leaves the current state and enters kState at once. Returns the state that is current
        /// afterwards.
        /// </summary>
        public IState SetCurrentState(IState kState)
        {
            mNextState = null;
            ChangeState(kState);
            return mCurrentState;
        }

        public IState SetCurrentState(string id)
        {
            IState kState = GetState(id);
            if (kState == null)
            {
                return null;
            }
            return SetCurrentState(kState);
        }

        /// <summary>
        /// Switches to kState after the current Execute (or on the next logic frame). Returns
        /// kState.
        /// </summary>
        public IState SetNextState(IState kState)
        {
            mNextState = kState;
            return kState;
        }

        private void ChangeState(IState kState)
        {
            if (mCurrentState != null)
            {
                IState kOld = mCurrentState;
                mCurrentState = null;
                kOld.Exit(mLastFrame, mLastDeltaTime);
            }

            mCurrentState = kState;
            if (kState == null)
            {
                return;
            }

            if (kState.Enter() == false && kState != mDefaultState && mCurrentState == kState && mDefaultState != null)
            {
                mCurrentState = mDefaultState;
                mDefaultState.Enter();
            }
        }

        public override void LogicUpdate(int CurFrame, float DeltaTime)
        {
            mLastFrame = CurFrame;
            mLastDeltaTime = DeltaTime;

            if (mNextState != null)
            {
                IState kNext = mNextState;
                mNextState = null;
                ChangeState(kNext);
            }

            if (mCurrentState == null)
            {
                if (mDefaultState == null)
                {
                    return;
                }
                ChangeState(mDefaultState);
            }

            IState kRunning = mCurrentState;
            bool bKeep = kRunning.Execute(CurFrame, DeltaTime);

            if (mNextState != null)
            {
                IState kNext = mNextState;
                mNextState = null;
                ChangeState(kNext);
            }
            else if (bKeep == false && mCurrentState == kRunning)
            {
                ChangeState(mDefaultState);
            }
        }

        public override void Release()
        {
            mCurrentState = null;
            mNextState = null;
        }
    }
}
