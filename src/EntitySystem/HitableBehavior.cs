using System;
using System.Collections.Generic;
using UnityEngine;

namespace EntitySystem
{
    /// <summary>
    /// Takes the hits sent to its owner. For each hit message, in order: the attacker is
    /// remembered in HittedEntities, onPostHit sees the hit while the owner's HP is still the HP
    /// before it, the owner's OnDamage runs, and then the damage (truncated to whole points) is
    /// taken off the owner's HP. A dead owner takes no more hits; the owner's death state raises
    /// onDead.
    /// </summary>
    [Serializable]
    public class HitableBehavior : Behavior
    {
        public class HitMessage
        {
            public Skill UsedSkill;
            public float Damage;
            public Entity Attacker;
            public bool IsReflected;

            public GameObject ExplosionObj;
            public Vector3 HitPosition;
            public Quaternion ExplosionObjRotation;

            public KnockIgnore knockIgnore;
            public KnockInfo knockInfo;
            public Vector3 KnockCenter;
        }

        public delegate void OnPostHit(HitableBehavior behavior, HitMessage msg);
        public delegate void OnDead();

        [NonSerialized]
        public OnPostHit onPostHit;
        [NonSerialized]
        public OnDead onDead;

        /// <summary>Entities that hit the owner, the latest last.</summary>
        [NonSerialized]
        public List<Entity> HittedEntities = new List<Entity>();

        public bool IsAlive
        {
            get { return Owner != null && Owner.IsAlive(); }
        }

        public bool IsExistInHittedEntity(Entity kEntity)
        {
            return kEntity != null && HittedEntities.Contains(kEntity);
        }

        /// <summary>The latest attacker that is still alive, or null.</summary>
        public Entity GetLastHittedEntity()
        {
            for (int i = HittedEntities.Count - 1; i >= 0; --i)
            {
                Entity kEntity = HittedEntities[i];
                if (kEntity != null && kEntity.IsAlive())
                {
                    return kEntity;
                }
            }
            return null;
        }

        public void GetHitMessage(HitMessage msg)
        {
            if (msg == null || Owner == null || Owner.IsAlive() == false)
            {
                return;
            }

            DefaultUnit kUnit = Owner as DefaultUnit;
            if (kUnit != null && kUnit.CheckIgnoreDamage(msg.Damage))
            {
                return;
            }

            if (msg.Attacker != null && msg.Attacker != Owner)
            {
                HittedEntities.Remove(msg.Attacker);
                HittedEntities.Add(msg.Attacker);
            }

            if (onPostHit != null)
            {
                onPostHit(this, msg);
            }

            Owner.OnDamage(this, msg);

            int iDamage = (int)msg.Damage;
            if (iDamage != 0)
            {
                Owner.AddHP(-iDamage);
            }
        }

        public override void Release()
        {
            HittedEntities.Clear();
            onPostHit = null;
            onDead = null;
        }
    }
}
