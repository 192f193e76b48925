using System;
using System.Collections.Generic;
using GameCore;
using UnityEngine;

namespace EntitySystem
{
    /// <summary>
    /// Moves the owner along a list of points at the owner's move speed. The motion is integrated
    /// in fixed-point once per fast frame, so every client moves a unit the same way. Reaching the
    /// last point snaps the owner exactly onto it and raises onArrived. The tile the owner stands
    /// on is kept registered in the Pathfinder as it moves.
    /// </summary>
    [Serializable]
    public class MovableBehavior : Behavior
    {
        public delegate void OnMoveEvent(MovableBehavior kBehavior);

        public OnMoveEvent onArrived;

        [HideInInspector]
        public bool Pause = false;

        protected List<Vector3> mPath = new List<Vector3>();
        protected int mPathIndex = 0;
        protected bool mMoving = false;
        private int mNodeIndex = -1;
        private Vector3 mNodePos;

        public bool IsArrive()
        {
            return !mMoving;
        }

        public virtual void Stop()
        {
            mMoving = false;
            mPath.Clear();
            mPathIndex = 0;
        }

        /// <summary>Starts walking along kPoints; an empty list arrives at once.</summary>
        protected void StartMove(BetterList<Vector3> kPoints)
        {
            mPath.Clear();
            for (int i = 0; i < kPoints.size; ++i)
            {
                mPath.Add(kPoints[i]);
            }
            mPathIndex = 0;
            mMoving = true;
            TrackNode();
        }

        protected Vector3 GetGoal()
        {
            return mPath.Count > 0 ? mPath[mPath.Count - 1] : GetPosition();
        }

        protected virtual float GetSpeed()
        {
            return Owner.GetMoveSpeed();
        }

        public override void FastUpdate(int CurFrame, float DeltaTime)
        {
            if (Owner == null || !mMoving || Pause)
            {
                return;
            }

            if (mPathIndex >= mPath.Count)
            {
                Arrive();
                return;
            }

            Transform kTransform = Owner.OwnerTransform;
            FixedVector3 kPos = FixedVector3.Create(kTransform.position);
            FixedFloat fStep = FixedFloat.Create(GetSpeed()) * FixedFloat.Create(DeltaTime);

            while (fStep > FixedFloat.Zero && mPathIndex < mPath.Count)
            {
                FixedVector3 kTarget = FixedVector3.Create(mPath[mPathIndex]);
                kTarget.y = kPos.y;
                FixedVector3 kDelta = kTarget - kPos;
                FixedFloat fDistance = kDelta.Magnitude();

                if (fDistance <= fStep)
                {
                    kPos = kTarget;
                    fStep -= fDistance;
                    mPathIndex++;
                }
                else
                {
                    kPos = kPos + FixedVector3.Normalized(kDelta) * fStep;
                    fStep = FixedFloat.Zero;
                }

                if (fDistance > FixedFloat.Zero)
                {
                    Vector3 kDir = kDelta.ToVector3();
                    kDir.y = 0.0f;
                    Owner.LookDir(kDir.normalized);
                }
            }

            kTransform.position = kPos.ToVector3();
            TrackNode();

            if (mPathIndex >= mPath.Count)
            {
                Arrive();
            }
            else
            {
                OnStep();
            }
        }

        /// <summary>Hook for subclasses, run after every step that did not arrive.</summary>
        protected virtual void OnStep()
        {
        }

        protected virtual void Arrive()
        {
            if (mPath.Count > 0)
            {
                Owner.OwnerTransform.position = mPath[mPath.Count - 1];
            }
            TrackNode();
            mMoving = false;
            mPath.Clear();
            mPathIndex = 0;

            if (onArrived != null)
            {
                onArrived(this);
            }
        }

        private void TrackNode()
        {
            if (Pathfinder.Instance == null)
            {
                return;
            }

            Vector3 kPos = Owner.OwnerTransform.position;
            int iNode = Pathfinder.Instance.GetNodeIndex(kPos);
            if (iNode == mNodeIndex)
            {
                return;
            }

            bool bFirst = mNodeIndex < 0;
            if (mNodeIndex >= 0)
            {
                Pathfinder.Instance.LeaveNode(mNodePos, Owner);
            }

            mNodeIndex = iNode;
            mNodePos = kPos;
            // Whoever placed the owner usually registered it on its first tile already.
            if (iNode >= 0 && !(bFirst && Pathfinder.Instance.HasUnit(kPos, Owner)))
            {
                Pathfinder.Instance.EnterNode(kPos, Owner);
            }
        }
    }
}
