using System;
using System.Collections.Generic;
using UnityEngine;

namespace EntitySystem
{
    /// <summary>
    /// Moves the owner over the Pathfinder grid. The goal comes from the owner through
    /// onTargetPosition (or onPatrolPosition for a patrol move); the path goes around blocked
    /// tiles, treating the obstacle colliders listed in ExceptionHashes as free.
    /// - onArrived: the goal was reached.
    /// - onRefinding: the path ahead became blocked; the owner should ask for a new path.
    /// - onTraceFinished: a traced entity came within reach, or is gone.
    /// A traced entity is re-pathed to whenever it moves off the tile the current path ends at.
    /// </summary>
    [Serializable]
    public class GridPathfinderBehavior : MovableBehavior
    {
        public delegate Vector3 OnGoalPosition();

        public OnMoveEvent onRefinding;
        public OnMoveEvent onTraceFinished;
        public OnGoalPosition onTargetPosition;
        public OnGoalPosition onPatrolPosition;

        [HideInInspector]
        [NonSerialized]
        public List<int> ExceptionHashes;

        private bool mFinded = false;
        private Entity mTraceTarget;
        private float mTraceDistance;
        private int mTraceGoalNode = -1;
        private BetterList<Vector3> mFoundPath = new BetterList<Vector3>();

        public bool IsFinded()
        {
            return mFinded && mMoving;
        }

        public override void Stop()
        {
            base.Stop();
            mFinded = false;
        }

        public void ClearTraceTarget()
        {
            mTraceTarget = null;
            mTraceGoalNode = -1;
        }

        /// <summary>Finds a path to kPos and starts walking it.</summary>
        public bool DoFirstPathfind(Vector3 kPos)
        {
            return MoveTo(kPos);
        }

        /// <summary>
        /// Asks the owner for its goal (its patrol goal when bPatrol is set), finds a path and
        /// starts walking. False when there is no goal callback or no path.
        /// </summary>
        public bool MoveToTargetPostion(bool bPatrol)
        {
            ClearTraceTarget();
            OnGoalPosition kGoal = bPatrol ? onPatrolPosition : onTargetPosition;
            if (kGoal == null)
            {
                return false;
            }

            return MoveTo(kGoal());
        }

        /// <summary>
        /// Like MoveToTargetPostion, but a walk already heading for the same tile keeps its path.
        /// </summary>
        public bool ReMoveToTargetPostion(bool bPatrol)
        {
            OnGoalPosition kGoal = bPatrol ? onPatrolPosition : onTargetPosition;
            if (kGoal == null)
            {
                return false;
            }

            Vector3 kPos = kGoal();
            if (mMoving && Pathfinder.Instance != null && Pathfinder.Instance.GetNodeIndex(kPos) == Pathfinder.Instance.GetNodeIndex(GetGoal()))
            {
                mPath[mPath.Count - 1] = kPos;
                return true;
            }

            ClearTraceTarget();
            return MoveTo(kPos);
        }

        /// <summary>
        /// Follows kTarget until the owner is within the target's size plus fDistance of it.
        /// </summary>
        public bool TraceToTargetPosition(Entity kTarget, float fDistance)
        {
            mTraceTarget = kTarget;
            mTraceDistance = fDistance;
            mTraceGoalNode = -1;

            if (kTarget == null)
            {
                return false;
            }

            if (IsTraceFinished())
            {
                FinishTrace();
                return true;
            }

            return RepathToTrace();
        }

        private bool MoveTo(Vector3 kGoal)
        {
            mFinded = false;
            if (Owner == null || Pathfinder.Instance == null)
            {
                return false;
            }

            if (EntityMaster.Instance != null)
            {
                EntityMaster.Instance.IncrementPathfindCount();
            }

            if (!Pathfinder.Instance.FindPathImmediate(Owner.GetPosition(), kGoal, ref mFoundPath, ExceptionHashes, true))
            {
                Stop();
                return false;
            }

            StartMove(mFoundPath);
            mFinded = true;
            return true;
        }

        private bool IsTraceFinished()
        {
            if (mTraceTarget == null || mTraceTarget.IsAlive() == false)
            {
                return true;
            }

            Vector3 kDelta = mTraceTarget.GetPosition() - Owner.GetPosition();
            kDelta.y = 0.0f;
            return kDelta.magnitude <= mTraceTarget.Size + mTraceDistance;
        }

        private void FinishTrace()
        {
            ClearTraceTarget();
            Stop();
            if (onTraceFinished != null)
            {
                onTraceFinished(this);
            }
        }

        /// <summary>
        /// The traced entity's tile may be blocked (a building); the nearest free tile around it is
        /// used instead.
        /// </summary>
        private bool RepathToTrace()
        {
            Vector3 kGoal = mTraceTarget.GetPosition();
            PathNode kNode = Pathfinder.Instance != null ? Pathfinder.Instance.GetNode(kGoal) : null;
            if (kNode == null)
            {
                return false;
            }

            mTraceGoalNode = kNode.Index;
            if (!Pathfinder.Instance.IsPassable(kNode, ExceptionHashes))
            {
                PathNode kFree = FindNearFreeNode(kNode, Mathf.CeilToInt(mTraceTarget.Size + mTraceDistance) + 1);
                if (kFree == null)
                {
                    return false;
                }
                kGoal = new Vector3(kFree.Position.x, kGoal.y, kFree.Position.z);
            }

            return MoveTo(kGoal);
        }

        /// <summary>The free tile nearest to the owner on the rings around kCenter.</summary>
        private PathNode FindNearFreeNode(PathNode kCenter, int iMaxRing)
        {
            Vector3 kOwnerPos = Owner.GetPosition();
            for (int iRing = 1; iRing <= iMaxRing; ++iRing)
            {
                PathNode kBest = null;
                float fBest = float.MaxValue;
                for (int y = kCenter.Y - iRing; y <= kCenter.Y + iRing; ++y)
                {
                    for (int x = kCenter.X - iRing; x <= kCenter.X + iRing; ++x)
                    {
                        if (Mathf.Abs(x - kCenter.X) != iRing && Mathf.Abs(y - kCenter.Y) != iRing)
                        {
                            continue;
                        }

                        PathNode kNode = Pathfinder.Instance.GetNode(x, y);
                        if (kNode == null || !Pathfinder.Instance.IsPassable(kNode, ExceptionHashes))
                        {
                            continue;
                        }

                        float fDist = (kNode.Position - kOwnerPos).sqrMagnitude;
                        if (fDist < fBest)
                        {
                            fBest = fDist;
                            kBest = kNode;
                        }
                    }
                }

                if (kBest != null)
                {
                    return kBest;
                }
            }

            return null;
        }

        public override void FastUpdate(int CurFrame, float DeltaTime)
        {
            if (mTraceTarget != null && !Pause)
            {
                if (IsTraceFinished())
                {
                    FinishTrace();
                    return;
                }

                if (Pathfinder.Instance != null && Pathfinder.Instance.GetNodeIndex(mTraceTarget.GetPosition()) != mTraceGoalNode)
                {
                    if (!RepathToTrace())
                    {
                        FinishTrace();
                        return;
                    }
                }
            }

            base.FastUpdate(CurFrame, DeltaTime);
        }

        protected override void OnStep()
        {
            if (Pathfinder.Instance == null || mPathIndex >= mPath.Count)
            {
                return;
            }

            PathNode kNext = Pathfinder.Instance.GetNode(mPath[mPathIndex]);
            if (kNext != null && !Pathfinder.Instance.IsPassable(kNext, ExceptionHashes))
            {
                Stop();
                if (onRefinding != null)
                {
                    onRefinding(this);
                }
            }
        }

        protected override void Arrive()
        {
            mFinded = false;
            if (mTraceTarget != null)
            {
                // A traced entity that moved away during the walk is followed again; one that
                // stayed put is as near as the grid allows.
                bool bMoved = mTraceTarget.IsAlive() && Pathfinder.Instance != null
                    && Pathfinder.Instance.GetNodeIndex(mTraceTarget.GetPosition()) != mTraceGoalNode;
                if (IsTraceFinished() || !bMoved || !RepathToTrace())
                {
                    FinishTrace();
                }
                return;
            }

            base.Arrive();
        }
    }
}
