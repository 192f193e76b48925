using System;
using System.Collections.Generic;
using UnityEngine;
using EntitySystem;
using GameCore;

/// <summary>
/// A building that fights: a tower. While its attack behaviour is active it looks for a target
/// within reach every holding time, casts its base skill, lands the skill's hits at the hit times
/// of the clip, waits out its attack delay and attacks again while the target stays in reach.
/// The defender can order it to attack a unit (CommandAttack) and give it a guarded area: inside
/// that area targets nearest its centre are chosen first.
/// </summary>
public class DefenceBuilding : DefaultBuilding
{
    public AttackableBehavior AttackableBehavior = new AttackableBehavior();
    public Skill BaseSkill = new Skill();

    /// <summary>A mortar tower cannot hit targets closer than this.</summary>
    public float fMotarTowerMinDistance = 0.0f;

    [HideInInspector]
    [NonSerialized]
    public bool IsEventMoveOrAttack = false;
    [HideInInspector]
    [NonSerialized]
    public bool IsAttacking = false;

    [HideInInspector]
    [NonSerialized]
    public bool bSecurityAreaExist = false;
    private Vector3 mSecurityAreaPos = Vector3.zero;
    private float mSecurityAreaRadius = 0.0f;

    [HideInInspector]
    [NonSerialized]
    public FixedFloat[] HitTimes;
    protected int CurHitTime = 1;

    protected State mStateCasting;
    protected State mStateAttack;
    protected State mStateStun;

    #region Life cycle
    protected override void Awake2()
    {
        BaseSkill.IsBaseSkill = true;
        base.Awake2();

        AddBehavior(AttackableBehavior);
        SetActiveAttackBehavior(false);
    }

    public override void Birth()
    {
        base.Birth();
        SetBaseSkillInfo();
    }

    public override void Initialize()
    {
        base.Initialize();
        IsAttacking = false;
        IsEventMoveOrAttack = false;
        HitTimes = null;
        ReleaseSecurityArea();
    }

    /// <summary>Fills the base skill from the building's skill row.</summary>
    protected virtual void SetBaseSkillInfo()
    {
        TBL.WD_Building.BuildingSkill.Values kSkill = GetSkill();
        if (kSkill != null)
        {
            EntityMaster.SetEntitySkill(kSkill.BaseSkill_Index, name, ref BaseSkill);
        }
        BaseSkill.IsBaseSkill = true;
    }

    public void SetActiveAttackBehavior(bool bFlag)
    {
        if (AttackableBehavior != null)
        {
            AttackableBehavior.Active = bFlag;
        }

        if (FiniteStateMachineBehavior != null)
        {
            FiniteStateMachineBehavior.Active = bFlag;
        }
    }

    public override void LogicUpdate(int CurFrame, float DeltaTime)
    {
        base.LogicUpdate(CurFrame, DeltaTime);
        DoCheckHitTimes(DeltaTime);
    }

    protected override void OnPostHit(HitableBehavior behavior, HitableBehavior.HitMessage msg)
    {
        base.OnPostHit(behavior, msg);

        if (BuffList.IsStun() && mStateStun != null && IsAlive())
        {
            SetCurrentState(mStateStun);
        }
    }
    #endregion

    #region State machine helpers
    protected T AddState<T>(string id, AnimationClip clip) where T : FiniteStateMachineBehavior.IState, new()
    {
        return FiniteStateMachineBehavior.AddState<T>(id, clip);
    }

    protected void SetDefaultState(State kState)
    {
        FiniteStateMachineBehavior.SetDefaultState(kState);
    }

    /// <summary>
    /// The building's Death and EventWait states, with an Idle that looks for targets and the
    /// attack states.
    /// </summary>
    protected override void RegisterFSM()
    {
        base.RegisterFSM();
        mStateIdle = AddState<Idle>("Idle", IdleAnimation);
        mStateCasting = AddState<Casting>("Casting", CastingAnimation);
        mStateAttack = AddState<Attack>("Attack", null);
        mStateAttack.IsAttack = true;
        mStateStun = AddState<Stun>("Stun", IdleAnimation);
        SetDefaultState(mStateIdle);
        SetCurrentState(mStateIdle);
    }

    public override void PlayAnimationByFSMID(State kState)
    {
        if (kState != null && kState == mStateAttack)
        {
            CurHitTime = 1;
            if (BaseSkill.Clip != null)
            {
                PlayAnimation(BaseSkill.ClipName, BaseSkill.Clip, true);
            }

            if (BaseSkill.SkillStartEffect != null && BaseSkill.SkillStartEffect.Prefab != null && !BaseSkill.UseSkillStartEffectWithHitTime)
            {
                EffectManager.Instance.CreateEffect(BaseSkill.SkillStartEffect, null, false);
            }
            return;
        }

        if (kState != null && kState == mStateCasting)
        {
            if (CastingAnimation != null)
            {
                PlayAnimation(CastingAnimation.name, CastingAnimation, true);
            }
            return;
        }

        base.PlayAnimationByFSMID(kState);
    }

    public bool ReqUnitAttack(Entity kTarget)
    {
        if (kTarget != null)
        {
            ChangeAttackTarget(kTarget);
        }
        SetCurrentState(mStateCasting);
        return false;
    }
    #endregion

    #region Targets
    public override ATTACK_TARGET GetAtkTarget()
    {
        return BaseSkill.SkillRange != null ? BaseSkill.SkillAtkTarget : ATTACK_TARGET.ATT_ENEMY_ALL;
    }

    public override float GetBaseAtkPoint()
    {
        return GetStat() != null ? GetStat().AtkPoint : 0.0f;
    }

    /// <summary>
    /// How far the tower reaches: the hit area of an own-ground skill, otherwise the skill
    /// distance, or the detect range of its stats when it has no skill; then range buffs.
    /// </summary>
    public override float GetAttackDistance()
    {
        float fDistance;
        if (BaseSkill.SkillRange == null)
        {
            fDistance = GetStat() != null ? GetStat().DetectRange : 0.0f;
        }
        else if (GetSkillAreaType(BaseSkill) == SKILL_AREA_TYPE.SA_OWNGROUND)
        {
            fDistance = GetSkillHitArea(BaseSkill);
        }
        else
        {
            fDistance = GetSkillDistance(BaseSkill);
        }

        return BuffList.GetAttackRange(fDistance);
    }

    /// <summary>The area its hits cover: the skill's hit area.</summary>
    public override float GetAttackRange()
    {
        return GetSkillHitArea(BaseSkill);
    }

    public float GetMortarAttackMinDistance()
    {
        return fMotarTowerMinDistance;
    }

    public bool IsAttackableDistance(Entity kTarget)
    {
        return AttackableBehavior != null && AttackableBehavior.IsAttackableDistance(kTarget);
    }

    /// <summary>
    /// Looks for a target in reach; nothing while its attack is switched off or the debugger
    /// turns defence detection off.
    /// </summary>
    public DetectResult Detect()
    {
        if (AttackableBehavior == null || AttackableBehavior.Active == false || BattleDebugger.Instance.IsEnableToDefenceBuildingDetect() == false)
        {
            return DetectResult.None();
        }

        DetectResult kResult = AttackableBehavior.Detect(GetAttackTarget());
        if (kResult.Type == DetectResult.ResultType.MoveTarget)
        {
            // A tower cannot walk to a target.
            ChangeAttackTarget(null);
            return DetectResult.None();
        }
        return kResult;
    }
    #endregion

    #region Security area
    public void SetSecurityArea(Vector3 kPos, float fRadius)
    {
        bSecurityAreaExist = true;
        mSecurityAreaPos = kPos;
        mSecurityAreaRadius = fRadius;
    }

    public Vector3 GetSecurityAreaPos()
    {
        return mSecurityAreaPos;
    }

    public void ReleaseSecurityArea()
    {
        bSecurityAreaExist = false;
        mSecurityAreaPos = Vector3.zero;
        mSecurityAreaRadius = 0.0f;
    }

    /// <summary>
    /// The score Detect ranks targets by (smaller first): the squared distance to the tower, or,
    /// with a guarded area, to the area's centre, with targets outside the area after all inside.
    /// </summary>
    public float GetSecurityDistance(Entity kTarget)
    {
        if (kTarget == null)
        {
            return float.MaxValue;
        }

        if (!bSecurityAreaExist)
        {
            return (kTarget.GetPosition() - GetPosition()).sqrMagnitude;
        }

        Vector3 kDelta = kTarget.GetPosition() - mSecurityAreaPos;
        kDelta.y = 0.0f;
        float fDistance = kDelta.sqrMagnitude;
        float fReach = mSecurityAreaRadius + kTarget.Size;
        if (fDistance > fReach * fReach)
        {
            fDistance += 1000000.0f;
        }
        return fDistance;
    }
    #endregion

    #region Commands
    /// <summary>
    /// Whether the defender may order an attack on kTarget. bSkillForbid tells that the tower
    /// itself cannot attack now (disabled, busy with an order or out of play), as opposed to the
    /// target being unfit.
    /// </summary>
    public bool IsEnableToCommandAttack(HitableBehavior kTarget, ref bool bSkillForbid)
    {
        bSkillForbid = false;

        if (!IsAlive() || AttackableBehavior == null || AttackableBehavior.Active == false || !BuffList.IsAttackable() || IsEventMoveOrAttack)
        {
            bSkillForbid = true;
            return false;
        }

        if (kTarget == null || kTarget.Owner == null || !kTarget.Owner.IsAlive() || kTarget.Owner.Team == Team)
        {
            return false;
        }

        return IsAttackableDistance(kTarget.Owner);
    }

    public void CommandAttack(HitableBehavior kTarget)
    {
        if (kTarget == null || kTarget.Owner == null || !kTarget.Owner.IsAlive())
        {
            return;
        }

        if (!IsAttackableDistance(kTarget.Owner))
        {
            return;
        }

        IsEventMoveOrAttack = true;
        ReqUnitAttack(kTarget.Owner);
    }
    #endregion

    #region Hits
    /// <summary>
    /// Counts the hit times down; each one that runs out lands a hit. Landed slots are marked
    /// -100 and skipped.
    /// </summary>
    private void DoCheckHitTimes(float fDeltaTime)
    {
        if (HitTimes == null || AttackableBehavior == null || AttackableBehavior.Active == false)
        {
            return;
        }

        int iDone = 0;
        for (int i = 0; i < HitTimes.Length; ++i)
        {
            if (HitTimes[i] <= FixedFloat.Create(-50))
            {
                iDone++;
                continue;
            }

            HitTimes[i] -= FixedFloat.Create(fDeltaTime) / GetAtkAniRate(BaseSkill);
            if (HitTimes[i] <= FixedFloat.Zero)
            {
                OnPostAttackHit();
                HitTimes[i] = FixedFloat.Create(-100);
                iDone++;
            }
        }

        if (iDone >= HitTimes.Length)
        {
            HitTimes = null;
        }
    }

    public override int GetCurrentHitTime()
    {
        return CurHitTime;
    }

    /// <summary>
    /// One hit of a multi-hit attack: the attack point is split over the hits and the last one
    /// adds the remainder.
    /// </summary>
    protected virtual void OnPostAttackHit()
    {
        int iHitCount = BaseSkill.HitTimeCount;
        float fAtkPoint = GetAtkPoint(GetAttackTarget(), BaseSkill);
        float fHit = fAtkPoint / iHitCount;
        if (CurHitTime >= iHitCount)
        {
            fHit += fAtkPoint % iHitCount;
        }

        AttackableBehavior.Fire(fHit, BaseSkill, CurHitTime == 1);
        CurHitTime++;

        if (BaseSkill.SkillStartEffect != null && BaseSkill.SkillStartEffect.Prefab != null && BaseSkill.UseSkillStartEffectWithHitTime)
        {
            EffectManager.Instance.CreateEffect(BaseSkill.SkillStartEffect, null, false);
        }
    }
    #endregion

    #region States
    private class Idle : State
    {
        DefenceBuilding Owner2;
        FixedFloat HoldingTime = FixedFloat.Zero;
        FixedFloat ElapsedTime = FixedFloat.Zero;

        public override bool Enter()
        {
            Owner2 = Owner as DefenceBuilding;
            HoldingTime = FixedFloat.Create(Owner.GetHoldingTime());
            ElapsedTime = FixedFloat.Zero;
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (Owner.IsAlive() == false)
            {
                return Owner.ReqUnitDeath();
            }

            ElapsedTime += FixedFloat.Create(DeltaTime);
            if (ElapsedTime < HoldingTime)
            {
                return true;
            }

            ElapsedTime = FixedFloat.Zero;
            DetectResult kResult = Owner2.Detect();
            if (kResult.Type == DetectResult.ResultType.AttackTarget && Owner2.IsAttackable())
            {
                Owner2.ReqUnitAttack(kResult.Target);
                return false;
            }

            Owner2.ChangeAttackTarget(null);
            return true;
        }
    }

    private class Casting : State
    {
        DefenceBuilding Owner2;
        FixedFloat ElapsedTime = FixedFloat.Zero;
        FixedFloat CastingTime = FixedFloat.Zero;

        public override bool Enter()
        {
            Owner2 = Owner as DefenceBuilding;
            ElapsedTime = FixedFloat.Zero;
            CastingTime = FixedFloat.Create(Owner2.BaseSkill.SkillCastingTime);
            Owner2.IsAttacking = true;
            Owner2.PlayAnimationByFSMID(this);

            if (Owner2.BaseSkill.SkillCastingEffect != null && Owner2.BaseSkill.SkillCastingEffect.Prefab != null)
            {
                EffectManager.Instance.CreateEffect(Owner2.BaseSkill.SkillCastingEffect, null, true);
            }
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (Owner.IsAlive() == false)
            {
                Owner2.IsAttacking = false;
                return Owner.ReqUnitDeath();
            }

            ElapsedTime += FixedFloat.Create(DeltaTime);
            if (CastingTime <= ElapsedTime)
            {
                Owner2.SetCurrentState(Owner2.mStateAttack);
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Plays the attack clip while its hit times land, then waits the attack delay. The tower
    /// attacks again while its target is alive and in reach, and otherwise goes back to Idle.
    /// </summary>
    private class Attack : State
    {
        DefenceBuilding Owner2;
        FixedFloat AnimationTime = FixedFloat.Zero;
        FixedFloat AnimationCheckTime = FixedFloat.Zero;
        FixedFloat DelayTime = FixedFloat.Zero;

        public override bool Enter()
        {
            Owner2 = Owner as DefenceBuilding;
            Skill kSkill = Owner2.BaseSkill;

            AnimationTime = FixedFloat.Create(Owner2.GetAnimationPlayTime(kSkill));
            AnimationCheckTime = FixedFloat.Zero;
            DelayTime = FixedFloat.Zero;

            float[] kHitTimes = (kSkill.HitTimes != null && kSkill.HitTimes.Length > 0) ? kSkill.HitTimes : new float[] { 0.0f };
            Owner2.HitTimes = new FixedFloat[kHitTimes.Length];
            for (int i = 0; i < kHitTimes.Length; ++i)
            {
                Owner2.HitTimes[i] = kSkill.Clip != null ? FixedFloat.Create(kHitTimes[i]) : FixedFloat.Zero;
            }

            Owner2.PlayAnimationByFSMID(this);
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (Owner.IsAlive() == false)
            {
                Owner2.IsAttacking = false;
                return Owner.ReqUnitDeath();
            }

            AnimationCheckTime += FixedFloat.Create(DeltaTime);
            if (AnimationCheckTime < AnimationTime || Owner2.HitTimes != null)
            {
                return true;
            }

            DelayTime += FixedFloat.Create(DeltaTime);
            if (DelayTime < FixedFloat.Create(Owner2.GetAtkDelay()))
            {
                return true;
            }

            Owner2.IsEventMoveOrAttack = false;
            Entity kTarget = Owner2.GetAttackTarget();
            if (kTarget != null && kTarget.IsAlive() && Owner2.IsAttackable() && Owner2.IsAttackableDistance(kTarget))
            {
                Owner2.ReqUnitAttack(kTarget);
            }
            else
            {
                Owner2.IsAttacking = false;
                Owner2.ChangeAttackTarget(null);
                Owner2.ReqUnitIdle();
            }
            return false;
        }

        public override void Exit(int CurFrame, float DeltaTime)
        {
            Owner2.HitTimes = null;
        }
    }

    private class Stun : State
    {
        DefenceBuilding Owner2;

        public override bool Enter()
        {
            Owner2 = Owner as DefenceBuilding;
            Owner2.IsAttacking = false;
            Owner2.HitTimes = null;
            return true;
        }

        public override bool Execute(int CurFrame, float DeltaTime)
        {
            if (Owner.IsAlive() == false)
            {
                return Owner.ReqUnitDeath();
            }

            if (Owner2.BuffList.IsStun() == false)
            {
                Owner2.ReqUnitIdle();
                return false;
            }
            return true;
        }
    }
    #endregion
}
