using System;
using UnityEngine;

namespace EntitySystem
{
    /// <summary>
    /// A piece of an entity's logic (attacking, taking hits, moving, its state machine, town
    /// production and construction). The owning Entity registers it with AddBehavior and drives
    /// it: LogicUpdate once per logic frame, FastUpdate once per fast frame, and only while
    /// Active is set.
    /// </summary>
    [Serializable]
    public class Behavior
    {
        [HideInInspector]
        [NonSerialized]
        public Entity Owner;

        [HideInInspector]
        public bool Active = true;

        public virtual void Initialize()
        {
        }

        public virtual Vector3 GetPosition()
        {
            return Owner != null ? Owner.GetPosition() : Vector3.zero;
        }

        public virtual void LogicUpdate(int CurFrame, float DeltaTime)
        {
        }

        public virtual void FastUpdate(int CurFrame, float DeltaTime)
        {
        }

        /// <summary>Called when the owner is disposed.</summary>
        public virtual void Release()
        {
        }
    }
}
