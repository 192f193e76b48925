using System.Collections.Generic;
using UnityEngine;
using EntitySystem;
using GameCore;

/// <summary>
/// A shot of a ranged skill. AttackableBehavior sets it up (owner, skill, start and end points,
/// target) and calls Initialize. It flies in fixed-point steps once per fast frame
/// (UpdateMovement), homing on its target while that lives; once per logic frame it checks
/// whether it has arrived and then explodes: it hits its target, or every entity the skill
/// targets within Radius of where it landed (at most TargetCount), and frees itself.
/// </summary>
public class Bullet : EntityBase
{
    [HideInInspector]
    [System.NonSerialized]
    public Entity Owner;
    [HideInInspector]
    [System.NonSerialized]
    public Skill UsedSkill;
    [HideInInspector]
    [System.NonSerialized]
    public Skill CurrentSkill;
    [HideInInspector]
    [System.NonSerialized]
    public Entity TargetHitable;

    /// <summary>Units per second.</summary>
    public float WeaponSpeed = 10.0f;
    [HideInInspector]
    public float WeaponPower;
    [HideInInspector]
    public float Radius;
    [HideInInspector]
    public float CameraFollowTime;
    [HideInInspector]
    public int TargetCount;
    /// <summary>Bullets a skill fires per attack.</summary>
    public int BulletCount = 1;
    /// <summary>Lands at once instead of flying.</summary>
    public bool IsImmediate = false;

    public GameObject HitEffectPrefab;
    public ScreenShakeType HitShakeScaleType = ScreenShakeType.None;
    public float HitShakeTime = 0.0f;
    public ExplosionPosType eExplosionPosType = ExplosionPosType.CalcOnlyBulletSize;

    [HideInInspector]
    [System.NonSerialized]
    public FixedVector3 _beginPos;
    [HideInInspector]
    [System.NonSerialized]
    public FixedVector3 _endPosition;
    [HideInInspector]
    [System.NonSerialized]
    public FixedVector3 _generatedPos;
    [HideInInspector]
    [System.NonSerialized]
    public FixedVector3 mDir;

    protected FixedFloat mSpeedRate = FixedFloat.One;
    protected bool mRemoved = false;

    private BetterList<Entity> mFoundTargets = new BetterList<Entity>();

    public override void Initialize()
    {
        base.Initialize();
        mRemoved = false;
        _generatedPos = _beginPos;
        OwnerTransform.position = _beginPos.ToVector3();

        FixedVector3 kDelta = _endPosition - _beginPos;
        mDir = FixedVector3.Normalized(kDelta);
        if (mDir != FixedVector3.Zero)
        {
            OwnerTransform.LookAt(_endPosition.ToVector3());
        }

        if (CurrentSkill == null)
        {
            CurrentSkill = UsedSkill;
        }
    }

    /// <summary>Faster attacks fire faster bullets: the speed is scaled by the attack speed.</summary>
    public void SetAttackSpeed(float fAttackSpeed)
    {
        mSpeedRate = fAttackSpeed > 0.0f ? FixedFloat.Create(fAttackSpeed) : FixedFloat.One;
    }

    public override void FastUpdate(int CurFrame, float DeltaTime)
    {
        base.FastUpdate(CurFrame, DeltaTime);
        if (!mRemoved)
        {
            UpdateMovement(CurFrame, DeltaTime);
        }
    }

    public override void LogicUpdate(int iCurFrame, float deltaTime)
    {
        base.LogicUpdate(iCurFrame, deltaTime);
        if (mRemoved)
        {
            return;
        }

        if (IsImmediate || IsArrived())
        {
            Explode();
            ProcessRemove();
        }
    }

    /// <summary>The point the bullet flies to: its living target's centre, else the end point.</summary>
    protected FixedVector3 GetDestination()
    {
        if (TargetHitable != null && TargetHitable.IsAlive())
        {
            FixedVector3 kCenter = FixedVector3.Create(TargetHitable.GetCenterPosition());
            kCenter.y = _endPosition.y;
            return kCenter;
        }
        return _endPosition;
    }

    protected virtual void UpdateMovement(int iCurFrame, float deltaTime)
    {
        if (IsImmediate)
        {
            return;
        }

        FixedVector3 kPos = FixedVector3.Create(OwnerTransform.position);
        FixedVector3 kDest = GetDestination();
        FixedVector3 kDelta = kDest - kPos;
        FixedFloat fDistance = kDelta.Magnitude();
        FixedFloat fStep = FixedFloat.Create(WeaponSpeed) * mSpeedRate * FixedFloat.Create(deltaTime);

        if (fDistance <= fStep)
        {
            kPos = kDest;
        }
        else
        {
            mDir = FixedVector3.Normalized(kDelta);
            kPos = kPos + mDir * fStep;
        }

        OwnerTransform.position = kPos.ToVector3();
        if (fDistance > FixedFloat.Zero)
        {
            OwnerTransform.LookAt(kDest.ToVector3());
        }
    }

    protected virtual bool IsArrived()
    {
        FixedVector3 kPos = FixedVector3.Create(OwnerTransform.position);
        return FixedVector3.SqrDistance(kPos, GetDestination()) <= FixedFloat.Create(0.0001f);
    }

    /// <summary>What a hit of this bullet does to kTarget, by the owner's attack formula.</summary>
    public float GetDamage(Entity kTarget)
    {
        if (Owner != null && kTarget != null)
        {
            return Owner.GetAtkPoint(kTarget, CurrentSkill);
        }
        return WeaponPower;
    }

    /// <summary>
    /// Hits the living target, or, with a radius or no target, what the skill targets around the
    /// landing point.
    /// </summary>
    protected virtual void Explode()
    {
        Vector3 kPos = OwnerTransform.position;
        bool bHit = false;

        if (TargetHitable != null && Radius <= 0.0f)
        {
            if (TargetHitable.IsAlive())
            {
                bHit = SendHit(TargetHitable, kPos);
            }
        }
        else if (Owner != null && CurrentSkill != null && EntityMaster.Instance != null)
        {
            mFoundTargets.Clear();
            bool bIncludeSelf = CurrentSkill.SkillRange != null && CurrentSkill.SkillRange.IncludeSelf > 0;
            EntityMaster.Instance.FindBattleableEntityInRange(Owner, Team, CurrentSkill.SkillAtkTarget, bIncludeSelf, TargetCount, kPos, Radius, ref mFoundTargets);
            for (int i = 0; i < mFoundTargets.size; ++i)
            {
                if (mFoundTargets[i] != null && SendHit(mFoundTargets[i], kPos))
                {
                    bHit = true;
                }
            }
        }

        if (bHit && CameraShaker.Instance != null)
        {
            CameraShaker.Instance.Shake(HitShakeScaleType, HitShakeTime);
        }
    }

    protected bool SendHit(Entity kTarget, Vector3 kPos)
    {
        HitableBehavior.HitMessage kMsg = new HitableBehavior.HitMessage();
        kMsg.Damage = GetDamage(kTarget);
        kMsg.Attacker = Owner;
        kMsg.UsedSkill = CurrentSkill;
        kMsg.IsReflected = false;
        kMsg.HitPosition = kPos;
        kMsg.ExplosionObjRotation = OwnerTransform.rotation;
        if (HitEffectPrefab != null)
        {
            kMsg.ExplosionObj = HitEffectPrefab.Spawn();
            if (kMsg.ExplosionObj != null)
            {
                kMsg.ExplosionObj.transform.position = kTarget.GetPosition();
            }
        }

        kTarget.SendHitMessage(kMsg);
        return true;
    }

    /// <summary>Takes the bullet out of the battle and back to the pool.</summary>
    public virtual void ProcessRemove()
    {
        if (mRemoved)
        {
            return;
        }
        mRemoved = true;

        if (UsedSkill != null && UsedSkill.Obj_Bullet == this)
        {
            UsedSkill.Obj_Bullet = null;
        }

        if (EntityMaster.Instance != null)
        {
            EntityMaster.Instance.RemoveEntity(this, false);
        }

        if (BulletManager.Instance != null)
        {
            BulletManager.Instance.FreeBullet(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}

/// <summary>
/// A beam from its owner to the target. An owner keeps at most one beam at a time: it is listed
/// in ownerList while its beam lasts.
/// </summary>
public class MagicBeamBullet : Bullet
{
    public static List<Entity> ownerList = new List<Entity>();

    public override void ProcessRemove()
    {
        ownerList.Remove(Owner);
        base.ProcessRemove();
    }
}

/// <summary>
/// A mortar shell: it lands on its end point along an arc ArcHeight high and hits every target
/// within its radius there.
/// </summary>
public class MortarBallBullet : Bullet
{
    public float ArcHeight = 3.0f;

    private FixedFloat mTotal = FixedFloat.Zero;
    private FixedFloat mTravelled = FixedFloat.Zero;

    public override void Initialize()
    {
        base.Initialize();
        FixedVector3 kFlat = _endPosition - _beginPos;
        kFlat.y = FixedFloat.Zero;
        mTotal = kFlat.Magnitude();
        mTravelled = FixedFloat.Zero;
    }

    protected override void UpdateMovement(int iCurFrame, float deltaTime)
    {
        if (IsImmediate)
        {
            return;
        }

        mTravelled += FixedFloat.Create(WeaponSpeed) * mSpeedRate * FixedFloat.Create(deltaTime);
        FixedFloat t = mTotal > FixedFloat.Zero ? FixedFloat.Min(mTravelled / mTotal, FixedFloat.One) : FixedFloat.One;

        FixedVector3 kPos = FixedVector3.Lerp(_beginPos, _endPosition, t);
        // Parabola through 0 at both ends and ArcHeight in the middle: 4h * t * (1 - t).
        kPos.y += FixedFloat.Create(4.0f * ArcHeight) * t * (FixedFloat.One - t);
        OwnerTransform.position = kPos.ToVector3();
    }

    protected override bool IsArrived()
    {
        return mTravelled >= mTotal;
    }

    protected override void Explode()
    {
        TargetHitable = null;
        if (Radius <= 0.0f)
        {
            Radius = 0.5f;
        }
        base.Explode();
    }
}

/// <summary>
/// A shot that flies straight on for BulletAliveTime and hits everything it passes within
/// BulletRadius, each target once.
/// </summary>
public class PenetrateBullet : Bullet
{
    public float BulletAliveTime = 2.0f;
    public float BulletRadius = 0.5f;

    private FixedFloat mAliveTime = FixedFloat.Zero;
    private BetterList<Entity> mInRange = new BetterList<Entity>();
    private BetterList<Entity> mDamaged = new BetterList<Entity>();

    public override void Initialize()
    {
        TargetHitable = null;
        base.Initialize();
        mAliveTime = FixedFloat.Zero;
        mDamaged.Clear();
    }

    protected override void UpdateMovement(int iCurFrame, float deltaTime)
    {
        FixedVector3 kPos = FixedVector3.Create(OwnerTransform.position);
        kPos = kPos + mDir * (FixedFloat.Create(WeaponSpeed) * mSpeedRate * FixedFloat.Create(deltaTime));
        OwnerTransform.position = kPos.ToVector3();
    }

    public override void LogicUpdate(int iCurFrame, float deltaTime)
    {
        if (mRemoved)
        {
            return;
        }

        mAliveTime += FixedFloat.Create(deltaTime);
        HitAlongTheWay();

        if (mAliveTime >= FixedFloat.Create(BulletAliveTime))
        {
            ProcessRemove();
        }
    }

    private void HitAlongTheWay()
    {
        if (Owner == null || CurrentSkill == null || EntityMaster.Instance == null)
        {
            return;
        }

        mInRange.Clear();
        bool bIncludeSelf = CurrentSkill.SkillRange != null && CurrentSkill.SkillRange.IncludeSelf > 0;
        EntityMaster.Instance.FindBattleableEntityInRange(Owner, Team, CurrentSkill.SkillAtkTarget, bIncludeSelf, TargetCount, OwnerTransform.position, BulletRadius, ref mInRange);

        bool bHit = false;
        for (int i = 0; i < mInRange.size; ++i)
        {
            Entity kTarget = mInRange[i];
            if (kTarget == null || mDamaged.Contains(kTarget))
            {
                continue;
            }

            mDamaged.Add(kTarget);
            SendHit(kTarget, OwnerTransform.position);
            bHit = true;
        }

        if (bHit && CameraShaker.Instance != null)
        {
            CameraShaker.Instance.Shake(HitShakeScaleType, HitShakeTime);
        }
    }
}
