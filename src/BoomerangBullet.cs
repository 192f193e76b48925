/*
 * A bullet that flies out in a straight line to a computed far point, then turns and flies back
 * toward its owner's current position, removing itself once near the owner. Movement runs in
 * UpdateMovement and damage in LogicUpdate. A normal boomerang checks a circle around itself every
 * DamageCheckPeriod seconds, and the list of already damaged entities is cleared at the turn so
 * targets can be struck again on the way back. An immediate boomerang instead hits once along a
 * straight path sampled in steps of twice BulletRadius.
 */
using UnityEngine;
using TBL;
using EntitySystem;
using GameCore;

public class BoomerangBullet : Bullet
{
    private bool isReturned = false;
    public float DamageCheckPeriod = 0f;
    public bool IncludePrevDamageTarget = false;

    public float BulletAliveTime = 2.5f;
    public float BulletRadius = 2.0f;

    [SerializeField]
    private BetterList<Entity> DamagedEntities = new BetterList<Entity>();
    
    private float DamageCheckTime = 0f;
    private FixedVector3 CurPosition;
    private FixedVector3 OriginPosition;

    void OnDrawGizmos()
    {
        Gizmos.DrawCube(_generatedPos.ToVector3(), Vector3.one);
        Gizmos.DrawCube(_endPosition.ToVector3(), Vector3.one);
    }

    protected override void Awake2()
    {
        base.Awake2();
        
        FixedVector3 pos = FixedVector3.Create(gameObject.transform.position);
        OriginPosition = pos;
    }

    public override void Initialize()
    {
        base.Initialize();

        DamagedEntities.Clear();
        // The timer takes the period before any default is applied, so with a period of zero the
        // first check fires on the first LogicUpdate.
        DamageCheckTime = DamageCheckPeriod;

        Vector3 dir = Vector3.zero;
        // Aims at the owner's attack target when there is one, otherwise keeps the direction
        // already set from begin to end.
        if (Owner.GetAttackTarget() != null)
        {
            dir = Owner.GetAttackTarget().transform.position - gameObject.transform.position;
        }
        else
        {
            dir = _endPosition.ToVector3() - _beginPos.ToVector3();
        }

        dir.y = _endPosition.ToVector3().y;

        // The far point lies BulletAliveTime times WeaponSpeed away at the starting height; for
        // example 2.5 seconds at speed 4 gives 10 units.
        _endPosition = _beginPos + dir.normalized * BulletAliveTime * WeaponSpeed;
        _endPosition.y = _beginPos.y;

        // Writing the field keeps 0.2 as the period for later Initialize calls too.
        if (DamageCheckPeriod == 0f && !IsImmediate)
        {
            DamageCheckPeriod = 0.2f;
        }
    }

    public override void LogicUpdate(int iCurFrame, float deltaTime)
    {
        if (!IsImmediate)
        {
            // A check runs once the timer falls below zero, then the timer is reset to the full
            // period, so hits come at about period intervals.
            DamageCheckTime -= deltaTime;

            if (DamageCheckTime < 0f)
            {
                CheckDamage();
                DamageCheckTime = DamageCheckPeriod;
            }
        }
        else if (DamageCheckTime >= 0f)
        {
            // An immediate boomerang checks the whole path once; the timer is set negative so the
            // check runs only once until the next Initialize.
            CheckPenetrateForImmediate();
            DamageCheckTime = -1f;
        }

        // Removal needs both the turn and arrival near the owner, since the bullet also starts
        // near the owner.
        if (IsArrived() && isReturned)
        {
            ProcessRemove();
        }
    }

    protected override void UpdateMovement(int iCurFrame, float deltaTime)
    {
        if (!isReturned)
        {
            FixedVector3  OwnerPos = FixedVector3.Create(gameObject.transform.position);

            OwnerTransform.LookAt((_endPosition + FixedVector3.Create(new Vector3(0f, 0.5f, 0f))).ToVector3());
            
            // Outward motion is flat: the vertical part of mDir is dropped.
            FixedVector3 moveVector = mDir * WeaponSpeed * deltaTime;
            moveVector.y = FixedFloat.Create(0);
            OwnerTransform.position += moveVector.ToVector3();

            // Once the bullet is farther from the start than the far point is, it snaps to the far
            // point and turns back; clearing the hit list lets targets struck outward be hit again
            // on return.
            if (FixedVector3.SqrDistance(_beginPos, _endPosition) < FixedVector3.SqrDistance(_beginPos, OwnerTransform.position))
            {
                OwnerTransform.position = _endPosition.ToVector3();
                isReturned = true;
                DamagedEntities.Clear();
            }
        }

        // The return leg begins in the same call as the turn, and each frame re-aims at where the
        // owner is now, moving WeaponSpeed times deltaTime toward it on the horizontal plane.
        if (isReturned)
        {
            FixedVector3 EntityPos = FixedVector3.Create(Owner.transform.position);
            FixedVector3 BulletPos = FixedVector3.Create(OwnerTransform.position);
            FixedVector3 Dir = BulletPos.Sub(EntityPos);
            FixedVector3 ReverseDir = FixedVector3.Normalized(Dir);
            ReverseDir.y = FixedFloat.Zero;
            OwnerTransform.LookAt((EntityPos + FixedVector3.Create(new Vector3(0f, 0.5f, 0f))).ToVector3());
            OwnerTransform.position -= (ReverseDir * WeaponSpeed * deltaTime).ToVector3();
        }
    }

    /// <summary>
    /// Boomerang 의 경우에는 생성점와 endPos 가 같을 수 있으니 처리시 씌씬다.
    /// </summary>
    /// <returns></returns>
    protected override bool IsArrived()
    {
        // Measures from the owner, not from _endPosition; when a hit target is set, its Size
        // beyond Radius (never below zero) is subtracted. Example: distance 4.5, Size 2, Radius
        // 0.5 gives 3, which counts as arrived.
        FixedVector3 EntityPos = FixedVector3.Create(Owner.transform.position);
        FixedFloat dist = FixedVector3.Distance(EntityPos, OwnerTransform.position);
        
        if (TargetHitable != null)
        {
            FixedFloat minusSize = FixedFloat.Create(TargetHitable.Size - Radius);
            if (minusSize <= FixedFloat.Zero)
            {
                minusSize = FixedFloat.Zero;
            }

            dist -= minusSize;
        }
        
        return dist <= FixedFloat.Create(3f);
    }

    private void CheckDamage()
    {
        // Without an owner or an AttackableBehavior no damage is dealt.
        if (Owner == null)
        {
            return;
        }

        AttackableBehavior attack = Owner.GetBehavior<AttackableBehavior>();
        if (attack == null)
        {
            return;
        }

        FixedVector3 kNowPosition = FixedVector3.Create(gameObject.transform.position);

        BetterList<Entity> hittedTargetList = new BetterList<Entity>();
        // Finds at most TargetCount battleable entities within BulletRadius of the bullet's
        // current position, using the skill's target and include-self rules.
        EntityMaster.Instance.FindBattleableEntityInRange(Owner, Owner.Team, CurrentSkill.SkillAtkTarget, CurrentSkill.SkillRange.IncludeSelf > 0 ? true : false, TargetCount, kNowPosition.ToVector3(), BulletRadius, ref hittedTargetList);

        bool isHit = false;
        for (int i = 0; i < hittedTargetList.size; i++)
        {
            HitableBehavior.HitMessage packet = new HitableBehavior.HitMessage();
            packet.Damage = GetDamage(hittedTargetList[i]);
            packet.HitPosition = kNowPosition.ToVector3();
            packet.Attacker = Owner;
            if (hittedTargetList[i] != null)
            {
                // The hit effect is placed on the target, while HitPosition records the bullet's
                // position.
                packet.ExplosionObj = HitEffectPrefab != null ? HitEffectPrefab.Spawn() : null;
                if (packet.ExplosionObj != null)
                {
                    packet.ExplosionObj.transform.position = hittedTargetList[i].GetPosition();
                }
            }
            packet.IsReflected = false;
            packet.UsedSkill = CurrentSkill;
            packet.ExplosionObjRotation = gameObject.transform.rotation;

            // The camera shakes once per check when this call returns true for any target.
            if (hittedTargetList[i].SendHitMessageExceptOverlapped(packet, IncludePrevDamageTarget, ref DamagedEntities))
            {
                isHit = true;
            }
        }

        if (isHit)
        {
            CameraShaker.Instance.Shake(HitShakeScaleType, HitShakeTime);
        }
    }

    private void CheckPenetrateForImmediate()
    {
        // The hit list is refilled from every entity the skill may target, then narrowed to those
        // on the path.
        DamagedEntities.Clear();

        float RectDistance = FixedVector3.Distance(_endPosition, _generatedPos).ToFloat();
        Vector3 RectNormalDir = (_endPosition.ToVector3() - _generatedPos.ToVector3()).normalized;
        Vector3 CurEndPos = _generatedPos.ToVector3();

        EntityMaster.Instance.GetEntitiesByAttackTarget(Owner, Owner.Team, CurrentSkill.SkillAtkTarget, CurrentSkill.SkillRange.IncludeSelf > 0 ? true : false, ref DamagedEntities);

        // Walks backward so RemoveAt does not skip the entity that moves into the freed slot.
        for (int i = DamagedEntities.Count - 1; i >= 0; i--)
        {
            Entity kEntity = DamagedEntities[i];

            if (!IsInsideAttackRange(kEntity, RectDistance, i))
            {
                DamagedEntities.RemoveAt(i);
            }
        }

        for (int i = 0; i < DamagedEntities.Count; i++)
        {
            HitableBehavior.HitMessage packet = new HitableBehavior.HitMessage();
            packet.Damage = GetDamage(DamagedEntities[i]);
            packet.HitPosition = DamagedEntities[i].GetPosition();
            packet.Attacker = Owner;
            if (DamagedEntities[i] != null)
            {
                packet.ExplosionObj = HitEffectPrefab != null ? HitEffectPrefab.Spawn() : null;
                if (packet.ExplosionObj != null)
                {
                    packet.ExplosionObj.transform.position = DamagedEntities[i].GetPosition();
                }
            }
            packet.IsReflected = false;
            packet.UsedSkill = CurrentSkill;
            packet.ExplosionObjRotation = gameObject.transform.rotation;
            // Unlike CheckDamage, each remaining entity is hit directly, without the overlap
            // filter.
            DamagedEntities[i].SendHitMessage(packet);
        }


        if (DamagedEntities.Count > 0)
        {
            CameraShaker.Instance.Shake(HitShakeScaleType, HitShakeTime);
        }
    }

    private bool IsInsideAttackRange(Entity kEntity, float RectDistance, int iIndex)
    {
        // Samples points from the spawn point along the owner's forward direction, one every two
        // BulletRadius starting one step out, until a point lies farther than RectDistance.
        // Example: RectDistance 10 and BulletRadius 2 test points at 4 and 8, and stop at 12.
        Vector3 BulletPosForCheck = _generatedPos.ToVector3();
        BulletPosForCheck.y = 0f;
        Vector3 RectNormalDir = Owner.ForwardDir.ToVector3();

        int iCreateCount = 1;
        // This holds the squared full path length, matching the squared distance it is compared
        // with.
        float FixedRectHalfDistance = RectDistance * RectDistance;
        while (true)
        {
            Vector3 CreatePos = (BulletPosForCheck) + RectNormalDir * (BulletRadius * 2 * iCreateCount++);

            if ((BulletPosForCheck - CreatePos).sqrMagnitude > FixedRectHalfDistance)
            {
                return false;
            }

            // The sample takes the target's height, so only horizontal distance minus the target's
            // Size is tested against BulletRadius.
            CreatePos.y = kEntity.GetPosition().y;
            float distanceFromTarget = (kEntity.GetPosition() - CreatePos).magnitude - kEntity.Size;

            if (distanceFromTarget < BulletRadius)
            {
                return true;
            }
        }
    }
}
