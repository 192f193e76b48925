using System;
using UnityEngine;
using EntitySystem;
using GameCore;

/// <summary>Which skill a skill object casts, and for which hero.</summary>
[Serializable]
public class SkillObjectControl
{
    [HideInInspector]
    public int SkillIndex;
    [HideInInspector]
    public int OwnerHeroIndex;
}

/// <summary>
/// A unit that exists to cast one skill (Control.SkillIndex) where it was placed: after the
/// skill's casting time it lands the skill's hits at their hit times on what the skill targets
/// around it. Repeat sets how often it casts again; with Repeat 0 it casts once and is removed
/// when its clip has played.
/// </summary>
public class SkillObjectUnit : DefaultUnit
{
    public SkillObjectControl Control = new SkillObjectControl();
    public AttackableBehavior AttackableBehavior = new AttackableBehavior();
    /// <summary>Seconds between two casts; 0 casts once.</summary>
    public float Repeat = 0.0f;

    private FixedFloat mElapsed = FixedFloat.Zero;
    private FixedFloat[] mHitTimes;
    private int mCurHitTime = 1;
    private bool mCast = false;

    protected override void Awake2()
    {
        IsMovable = false;
        base.Awake2();
        AddBehavior(AttackableBehavior);
    }

    public override void Birth()
    {
        EntityMaster.SetEntitySkill(Control.SkillIndex, name, ref BaseSkill);
        BaseSkill.IsBaseSkill = false;
        base.Birth();
        mElapsed = FixedFloat.Zero;
        mHitTimes = null;
        mCast = false;
    }

    public override ATTACK_TARGET GetAtkTarget()
    {
        return BaseSkill.SkillAtkTarget;
    }

    public override float GetAttackDistance()
    {
        return GetSkillDistance(BaseSkill);
    }

    public override float GetAttackRange()
    {
        return GetSkillHitArea(BaseSkill);
    }

    public override int GetCurrentHitTime()
    {
        return mCurHitTime;
    }

    public override void LogicUpdate(int CurFrame, float DeltaTime)
    {
        base.LogicUpdate(CurFrame, DeltaTime);
        if (!IsAlive() || BaseSkill.SkillRange == null || !AttackableBehavior.Active)
        {
            return;
        }

        mElapsed += FixedFloat.Create(DeltaTime);

        if (!mCast && mElapsed >= FixedFloat.Create(BaseSkill.SkillCastingTime))
        {
            mCast = true;
            mCurHitTime = 1;
            float[] kTimes = (BaseSkill.HitTimes != null && BaseSkill.HitTimes.Length > 0) ? BaseSkill.HitTimes : new float[] { 0.0f };
            mHitTimes = new FixedFloat[kTimes.Length];
            for (int i = 0; i < kTimes.Length; ++i)
            {
                mHitTimes[i] = FixedFloat.Create(kTimes[i]);
            }

            if (BaseSkill.Clip != null)
            {
                PlayAnimation(BaseSkill.ClipName, BaseSkill.Clip, true);
            }
            mElapsed = FixedFloat.Zero;
        }

        if (mHitTimes != null)
        {
            int iDone = 0;
            for (int i = 0; i < mHitTimes.Length; ++i)
            {
                if (mHitTimes[i] < FixedFloat.Zero)
                {
                    iDone++;
                    continue;
                }

                mHitTimes[i] -= FixedFloat.Create(DeltaTime);
                if (mHitTimes[i] < FixedFloat.Zero)
                {
                    AttackableBehavior.Fire(GetAtkPoint(null, BaseSkill), BaseSkill, mCurHitTime == 1);
                    mCurHitTime++;
                    iDone++;
                }
            }

            if (iDone >= mHitTimes.Length)
            {
                mHitTimes = null;
            }
        }

        if (mCast && mHitTimes == null && mElapsed >= FixedFloat.Create(GetAnimationPlayTime(BaseSkill)))
        {
            if (Repeat > 0.0f)
            {
                if (mElapsed >= FixedFloat.Create(Repeat))
                {
                    mCast = false;
                    mElapsed = FixedFloat.Zero;
                }
            }
            else
            {
                OnFinished();
            }
        }
    }

    protected virtual void OnFinished()
    {
        SetCurHP(0);
        if (EntityMaster.Instance != null)
        {
            EntityMaster.Instance.RemoveEntity(this, false);
        }
        Destroy(gameObject);
    }
}

/// <summary>
/// A defence skill summoned by a defender hero: it casts the hero's skill with the hero's attack
/// (level, grade, transcendence and gems) and is gone.
/// </summary>
public class DefenceSkill : SkillObjectUnit
{
    [HideInInspector]
    public int HeroIndex;
    [HideInInspector]
    public int GemAtkPoint;

    public override float GetBaseAtkPoint()
    {
        return TableManager.GetHeroTotalState_ATK(HeroIndex, Level, Transcendence) + GemAtkPoint;
    }

    protected override void OnFinished()
    {
        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnDestoryDefenceSkill(Control.SkillIndex);
        }
        base.OnFinished();
    }
}

/// <summary>An object of the stage with its own table stats that casts its skill.</summary>
public class EnvObject : SkillObjectUnit
{
    private TBL.WD_EnvObject.EnvObj_Base.Values GetTable()
    {
        return TableManager.GetEnvObject(TableIndex);
    }

    public override float GetBaseAtkPoint()
    {
        return GetTable() != null ? GetTable().AtkPoint : 0.0f;
    }

    public override int GetMaxHP()
    {
        return GetTable() != null ? GetTable().HitPoint : base.GetMaxHP();
    }

    public override float GetDefPoint()
    {
        return GetTable() != null ? GetTable().DefPint : 0.0f;
    }

    public override float GetAPRate_Building()
    {
        return GetTable() != null ? GetTable().APRate_Building : 1.0f;
    }

    public override float GetAPRate_Soldier()
    {
        return GetTable() != null ? GetTable().APRate_Soldier : 1.0f;
    }

    public override float GetAPRate_Hero()
    {
        return GetTable() != null ? GetTable().APRate_Hero : 1.0f;
    }
}

/// <summary>
/// An object a skill leaves on the field (Skill.Prefab_SkillObject): it stays for its clip's
/// length, or until the skill is cancelled.
/// </summary>
public class BattleObject : MonoBehaviour
{
    public float LifeTime = 0.0f;

    [NonSerialized]
    public Entity Owner;
    [NonSerialized]
    public Skill OwnerSkill;

    private float mElapsed = 0.0f;

    public void InitBattleObject(Entity kOwner, Skill kSkill, Vector3 kPos, int iIndex)
    {
        Owner = kOwner;
        OwnerSkill = kSkill;
        transform.position = kPos;
        mElapsed = 0.0f;
        if (kSkill != null)
        {
            kSkill.mBattleObejct = this;
            if (LifeTime <= 0.0f && kSkill.Clip != null)
            {
                LifeTime = kSkill.Clip.length;
            }
        }
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        if (LifeTime > 0.0f && mElapsed >= LifeTime)
        {
            SetCurrentStateToDeath();
        }
    }

    public void SetCurrentStateToDeath()
    {
        if (OwnerSkill != null && OwnerSkill.mBattleObejct == this)
        {
            OwnerSkill.mBattleObejct = null;
        }
        Destroy(gameObject);
    }
}
