using System;
using System.Collections.Generic;
using GameCore;
using UnityEngine;

namespace EntitySystem
{
    /// <summary>
    /// A battle or town entity: building, unit, resident or wall. It holds its keys, team, size,
    /// HP, buffs (BuffList) and behaviours, and answers the battle rules' questions about itself:
    /// what it is, whom it targets, how far it reaches, how hard it hits and how much it takes.
    /// Subclasses override the stat getters with their table values.
    /// HP lives in CurHP and is kept between 0 and GetMaxHP(); an entity is alive while CurHP is
    /// above 0. Each logic frame updates the buffs and then the active behaviours (the state
    /// machine among them); each fast frame updates the behaviours' movement and timers.
    /// </summary>
    public class Entity : EntityBase
    {
        public delegate void OnBuff(BuffActive kInfo);
        public delegate void OnSkillBuff(SkillBuffActive kInfo);

        public event OnBuff onAddBuff;
        public event OnBuff onDelBuff;
        public event OnSkillBuff onAddSkillBuff;
        public event OnSkillBuff onDelSkillBuff;

        [HideInInspector]
        public int TableIndex;
        [HideInInspector]
        public long DBKey;
        [HideInInspector]
        public long UniqueKey;

        /// <summary>Radius of the entity on the ground, in tiles.</summary>
        public float Size = 1.0f;

        /// <summary>Max HP of an entity that has no table stats (a wall, for example).</summary>
        public int MaxHP = 1;

        [HideInInspector]
        public int CurHP;

        public bool IsHittable = true;

        [HideInInspector]
        [NonSerialized]
        public bool IsAtkInvincible = false;

        [HideInInspector]
        [NonSerialized]
        public float TargetDistance;
        [HideInInspector]
        [NonSerialized]
        public float TargetDistanceForDetect;

        public Transform NodeTop;
        public Transform NodeBottom;
        public Transform NodeCenter;

        [NonSerialized]
        public BuffManager BuffList = new BuffManager();

        [HideInInspector]
        [NonSerialized]
        public FixedVector3 ForwardDir = FixedVector3.Create(Vector3.forward);

        private List<Behavior> mBehaviors = new List<Behavior>();
        private Entity mAttackTarget;
        private List<Entity> mAggroList = new List<Entity>();
        private bool mBorn = false;

        public EntityBase.EntityType EntityType
        {
            get
            {
                if (IsBuilding()) return EntityBase.EntityType.ENT_BUILDING;
                if (IsHero()) return EntityBase.EntityType.ENT_HERO;
                if (IsSoldier()) return EntityBase.EntityType.ENT_SOLDIER;
                if (this is Resident) return EntityBase.EntityType.ENT_RESIDENT;
                return EntityBase.EntityType.ENT_NONE;
            }
        }

        #region Life cycle
        protected override void Awake2()
        {
            base.Awake2();
            BuffList.Initialize(this);
            ForwardDir = FixedVector3.Create(OwnerTransform.forward);
        }

        /// <summary>An entity that was never born starts with full HP.</summary>
        protected override void Start2()
        {
            base.Start2();
            if (mBorn == false && CurHP <= 0)
            {
                ResetHP();
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            if (mAttackTarget != null)
                ChangeAttackTarget(null);
            mAggroList.Clear();
            IsAtkInvincible = false;

            for (int i = 0; i < mBehaviors.Count; ++i)
            {
                mBehaviors[i].Initialize();
            }
        }

        /// <summary>Brings the entity to life with full HP.</summary>
        public virtual void Birth()
        {
            mBorn = true;
            ResetHP();
        }

        public override void LogicUpdate(int CurFrame, float DeltaTime)
        {
            base.LogicUpdate(CurFrame, DeltaTime);

            if (BuffList != null)
            {
                BuffList.LogicUpdate(CurFrame, DeltaTime);
            }

            for (int i = 0; i < mBehaviors.Count; ++i)
            {
                Behavior kBehavior = mBehaviors[i];
                if (kBehavior != null && kBehavior.Active)
                {
                    kBehavior.LogicUpdate(CurFrame, DeltaTime);
                }
            }
        }

        public override void FastUpdate(int CurFrame, float DeltaTime)
        {
            base.FastUpdate(CurFrame, DeltaTime);

            for (int i = 0; i < mBehaviors.Count; ++i)
            {
                Behavior kBehavior = mBehaviors[i];
                if (kBehavior != null && kBehavior.Active)
                {
                    kBehavior.FastUpdate(CurFrame, DeltaTime);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (IsDisposed == false)
            {
                if (mAttackTarget != null)
                {
                    mAttackTarget.DelAggroList(this);
                    mAttackTarget = null;
                }

                for (int i = 0; i < mBehaviors.Count; ++i)
                {
                    if (mBehaviors[i] != null)
                    {
                        mBehaviors[i].Release();
                    }
                }
                mBehaviors.Clear();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Behaviours
        /// <summary>
        /// Registers a behaviour: it gets this entity as its owner and is initialized. Null is
        /// ignored, and a behaviour already registered is not added twice.
        /// </summary>
        public Behavior AddBehavior(Behavior kBehavior)
        {
            if (kBehavior == null)
            {
                return null;
            }

            kBehavior.Owner = this;
            if (!mBehaviors.Contains(kBehavior))
            {
                mBehaviors.Add(kBehavior);
                kBehavior.Initialize();
            }
            return kBehavior;
        }

        public T AddBehavior<T>() where T : Behavior, new()
        {
            T kBehavior = new T();
            AddBehavior(kBehavior);
            return kBehavior;
        }

        /// <summary>The first registered behaviour that is a T, or null.</summary>
        public T GetBehavior<T>() where T : Behavior
        {
            for (int i = 0; i < mBehaviors.Count; ++i)
            {
                T kBehavior = mBehaviors[i] as T;
                if (kBehavior != null)
                {
                    return kBehavior;
                }
            }
            return null;
        }

        public void RemoveBehavior(Behavior kBehavior)
        {
            if (kBehavior != null && mBehaviors.Remove(kBehavior))
            {
                kBehavior.Release();
            }
        }

        public virtual void SetActiveBehavior(bool bState)
        {
            for (int i = 0; i < mBehaviors.Count; ++i)
            {
                mBehaviors[i].Active = bState;
            }
        }

        public virtual void StopBehavior()
        {
            Stop();
        }

        /// <summary>Stops any movement.</summary>
        public virtual void Stop()
        {
            MovableBehavior kMovable = GetBehavior<MovableBehavior>();
            if (kMovable != null)
            {
                kMovable.Stop();
            }
        }
        #endregion

        #region HP
        public virtual int GetCurHP()
        {
            return CurHP;
        }

        public virtual void SetCurHP(int iHP)
        {
            CurHP = Mathf.Clamp(iHP, 0, Mathf.Max(0, GetMaxHP()));
        }

        public virtual void AddHP(int iValue)
        {
            SetCurHP(GetCurHP() + iValue);
        }

        /// <summary>Flat HP buffs are added before the percentage, as for units and buildings.</summary>
        public virtual int GetMaxHP()
        {
            float fHP = MaxHP;
            if (BuffList != null)
            {
                fHP += (int)BuffList.GetAddHP();
                fHP *= 1.0f + BuffList.GetMulHP();
            }
            return (int)fHP;
        }

        public virtual void ResetHP()
        {
            CurHP = Mathf.Max(0, GetMaxHP());
        }

        /// <summary>HP as a percentage, 0 to 100.</summary>
        public virtual float GetHPRate()
        {
            int iMax = GetMaxHP();
            if (iMax <= 0)
            {
                return 0.0f;
            }
            return FixedFloat.Create((float)GetCurHP() / (float)iMax * 100.0f).ToFloat();
        }

        public virtual bool IsAlive()
        {
            return GetCurHP() > 0;
        }

        /// <summary>Whether the entity counts as dead for the battle (see SoldierUnit).</summary>
        public virtual bool IsEntityDie()
        {
            return !IsAlive();
        }

        public virtual bool IsDestroy()
        {
            return !IsAlive();
        }

        public bool IsInvincible()
        {
            return BuffList != null && BuffList.IsInvincible();
        }

        public virtual void OnHPBar()
        {
        }

        public virtual void OffHPBar()
        {
        }

        public Transform GetHPTransform()
        {
            return NodeTop != null ? NodeTop : OwnerTransform;
        }
        #endregion

        #region Targets
        public Entity GetAttackTarget()
        {
            return mAttackTarget;
        }

        /// <summary>
        /// Changes the target; the old target forgets this entity as an attacker and the new one
        /// counts it.
        /// </summary>
        public virtual void ChangeAttackTarget(Entity kEntity)
        {
            if (mAttackTarget == kEntity)
            {
                return;
            }

            if (mAttackTarget != null)
            {
                mAttackTarget.DelAggroList(this);
            }

            mAttackTarget = kEntity;

            if (mAttackTarget != null)
            {
                mAttackTarget.AddAggroList(this);
            }
        }

        public void AddAggroList(Entity kAttacker)
        {
            if (kAttacker != null && !mAggroList.Contains(kAttacker))
            {
                mAggroList.Add(kAttacker);
            }
        }

        public void DelAggroList(Entity kAttacker)
        {
            mAggroList.Remove(kAttacker);
        }

        /// <summary>How many entities have this one as their target.</summary>
        public int GetAggroCount()
        {
            return mAggroList.Count;
        }

        public virtual ATTACK_TARGET GetAtkTarget()
        {
            return ATTACK_TARGET.ATT_ENEMY_ALL;
        }

        public ProvocationType GetProvocationType(Entity kTarget)
        {
            return BuffList.GetProvocationType(kTarget);
        }

        /// <summary>
        /// Whether kTarget is one of the entities an ATTACK_TARGET rule of this entity names,
        /// by team and kind, and, when kIndexes is not empty, by table index.
        /// </summary>
        public bool IsMatchAttackTarget(ATTACK_TARGET eTarget, Entity kTarget, List<int> kIndexes)
        {
            if (kTarget == null)
            {
                return false;
            }

            if (kIndexes != null && kIndexes.Count > 0 && !kIndexes.Contains(kTarget.TableIndex))
            {
                return false;
            }

            bool bOur = kTarget.Team == Team;
            switch (eTarget)
            {
                case ATTACK_TARGET.ATT_SELF: return kTarget == this;
                case ATTACK_TARGET.ATT_ALL: return true;
                case ATTACK_TARGET.ATT_ENEMY:
                case ATTACK_TARGET.ATT_ENEMY_ALL: return !bOur;
                case ATTACK_TARGET.ATT_ENEMY_UNIT: return !bOur && kTarget.IsUnit();
                case ATTACK_TARGET.ATT_ENEMY_SOLDIER: return !bOur && kTarget.IsSoldier();
                case ATTACK_TARGET.ATT_ENEMY_HERO: return !bOur && kTarget.IsHero();
                case ATTACK_TARGET.ATT_ENEMY_BUILDING: return !bOur && kTarget.IsBuilding();
                case ATTACK_TARGET.ATT_ENEMY_DEFENCE_BUILDING: return !bOur && kTarget.IsDefenceBuilding();
                case ATTACK_TARGET.ATT_OUR_ALL: return bOur;
                case ATTACK_TARGET.ATT_OUR_UNIT: return bOur && kTarget.IsUnit();
                case ATTACK_TARGET.ATT_OUR_SOLDIER: return bOur && kTarget.IsSoldier();
                case ATTACK_TARGET.ATT_OUR_HERO: return bOur && kTarget.IsHero();
                case ATTACK_TARGET.ATT_OUR_BUILDING: return bOur && kTarget.IsBuilding();
                case ATTACK_TARGET.ATT_OUR_BUILDING_EXCEPT_GIMMICK: return bOur && kTarget.IsBuilding() && !kTarget.IsGimmick();
                case ATTACK_TARGET.ATT_OUR_DEFENCE_BUILDING: return bOur && kTarget.IsDefenceBuilding();
            }
            return false;
        }
        #endregion

        #region Attack values
        public virtual float GetAttackDistance()
        {
            return 0.0f;
        }

        public virtual float GetAttackRange()
        {
            return 0.0f;
        }

        public virtual float GetAttackSpeed()
        {
            return 1.0f + BuffList.GetAttackSpeed();
        }

        public virtual float GetAtkDelay()
        {
            return 1.0f;
        }

        public virtual float GetAtkAniRate(Skill usedSkill)
        {
            return 1.0f;
        }

        public virtual float GetMoveSpeed()
        {
            return 0.0f;
        }

        /// <summary>The hit of the current multi-hit attack that lands next, from 1.</summary>
        public virtual int GetCurrentHitTime()
        {
            return 1;
        }

        /// <summary>Seconds an idle state waits between two looks for a target.</summary>
        public virtual float GetHoldingTime()
        {
            return 0.0f;
        }

        public virtual float GetAtkPoint(Entity kTarget, Skill kUsedSkill = null)
        {
            return BattleFormula.GetAtkPoint(this, kTarget, kUsedSkill);
        }

        public virtual float GetBaseAtkPoint()
        {
            return 0.0f;
        }

        /// <summary>Applies the attack buffs: 100 with +20% gives 120.</summary>
        public virtual float GetBuffAtkPoint(float fAtkPoint)
        {
            return fAtkPoint + fAtkPoint * BuffList.GetAttackPoint();
        }

        public virtual float GetFinalBaseAtkPoint(Skill kUsedSkill, float fAtkPoint)
        {
            return fAtkPoint;
        }

        public virtual float GetIllusionAPMulRate()
        {
            return 1.0f;
        }

        public virtual float GetDefPoint()
        {
            return 0.0f;
        }

        public virtual float GetAPRate_Building()
        {
            return 1.0f + BuffList.AddAttackRate_Building();
        }

        public virtual float GetAPRate_Soldier()
        {
            return 1.0f + BuffList.AddAttackRate_Soldier();
        }

        public virtual float GetAPRate_Hero()
        {
            return 1.0f + BuffList.AddAttackRate_Hero();
        }

        public AttackAttrType GetAttackAttribute(AttackAttrType kType)
        {
            return BuffList.GetAttackAttribute(kType);
        }

        /// <summary>
        /// Takes the target's damage reduction off: its physical or magical reduction by the
        /// attack's kind, plus its ranged reduction when the skill fires a bullet. The rate is
        /// kept at or below 1, so damage never turns into healing.
        /// </summary>
        public virtual void CalculateReduceDmgRate(Skill kUsedSkill, ref float fAtkPoint, Entity kTarget)
        {
            if (kTarget == null || fAtkPoint <= 0.0f)
            {
                return;
            }

            AttackAttrType eAttr = GetAttackAttribute(kUsedSkill != null ? kUsedSkill.Attribute : AttackAttrType.Physical);
            float fRate = (eAttr == AttackAttrType.Magical)
                ? kTarget.BuffList.GetReduceMagicDamageRate()
                : kTarget.BuffList.GetReduceDamageRate();

            if (kUsedSkill != null && kUsedSkill.Bullet != null)
            {
                fRate += kTarget.GetReduceRangeDmgRate();
            }

            if (fRate > 1.0f)
            {
                fRate = 1.0f;
            }

            fAtkPoint = FixedFloat.Create(fAtkPoint * (1.0f - fRate)).ToFloat();
        }

        /// <summary>A landing hit always does at least 1.</summary>
        public void MakeMinumumDamage(ref float fAtkPoint)
        {
            if (fAtkPoint < 1.0f)
            {
                fAtkPoint = 1.0f;
            }
        }

        public virtual float GetReduceRangeDmgRate()
        {
            return BuffList.GetRangeDmgReduce();
        }

        public virtual void SetReduceCoolTime(int iTime)
        {
        }
        #endregion

        #region Skills
        public SKILL_AREA_TYPE GetSkillAreaType(Skill kSkill)
        {
            if (kSkill == null)
            {
                return SKILL_AREA_TYPE.SA_MAX;
            }

            if (kSkill.IsBaseSkill && BuffList.GetBaseSkillAreaType() != SKILL_AREA_TYPE.SA_MAX)
            {
                return BuffList.GetBaseSkillAreaType();
            }
            return kSkill.SkillAreaType;
        }

        public float GetSkillDistance(Skill kSkill)
        {
            if (kSkill == null || kSkill.SkillRange == null)
            {
                return 0.0f;
            }

            if (kSkill.IsBaseSkill && BuffList.GetBaseSkillDistance() != 0.0f)
            {
                return BuffList.GetBaseSkillDistance();
            }
            return kSkill.SkillRange.Distance;
        }

        public float GetSkillHitArea(Skill kSkill)
        {
            if (kSkill == null || kSkill.SkillRange == null)
            {
                return 0.0f;
            }

            if (kSkill.IsBaseSkill && BuffList.GetBaseSkillHitArea() != 0.0f)
            {
                return BuffList.GetBaseSkillHitArea();
            }
            return kSkill.SkillRange.HitArea;
        }

        public int GetSkillTargetCount(Skill kSkill)
        {
            if (kSkill == null || kSkill.SkillRange == null)
            {
                return 0;
            }

            if (kSkill.IsBaseSkill && BuffList.GetBaseSkillTargetCount() != 0)
            {
                return BuffList.GetBaseSkillTargetCount();
            }
            return kSkill.SkillRange.TargetCount;
        }

        public int GetAddTargetCount()
        {
            return BuffList.GetAddTargetCount();
        }
        #endregion

        #region Hits
        /// <summary>A living, hittable entity passes the hit to its HitableBehavior.</summary>
        public virtual void SendHitMessage(HitableBehavior.HitMessage msg)
        {
            HitableBehavior kHitable = GetBehavior<HitableBehavior>();
            if (kHitable != null && IsAlive() && IsHittable)
            {
                kHitable.GetHitMessage(msg);
            }
        }

        /// <summary>
        /// Sends the hit unless this entity is already in kDamaged and bIncludePrev is off; a sent
        /// hit adds the entity to kDamaged. True when the hit was sent.
        /// </summary>
        public bool SendHitMessageExceptOverlapped(HitableBehavior.HitMessage msg, bool bIncludePrev, ref BetterList<Entity> kDamaged)
        {
            if (kDamaged == null)
            {
                kDamaged = new BetterList<Entity>();
            }

            if (!bIncludePrev && kDamaged.Contains(this))
            {
                return false;
            }

            if (!kDamaged.Contains(this))
            {
                kDamaged.Add(this);
            }

            SendHitMessage(msg);
            return true;
        }

        /// <summary>Called for every hit before its damage is taken off the HP.</summary>
        public virtual void OnDamage(HitableBehavior behavior, HitableBehavior.HitMessage msg)
        {
        }

        /// <summary>
        /// Pushes a unit away from kCenter by the knock distance, onto the nearest walkable tile on
        /// that line. Buildings and entities that cannot move stay.
        /// </summary>
        public virtual void Knockback(KnockIgnore kIgnore, KnockInfo kInfo, Vector3 kCenter)
        {
            if (kInfo == null || kInfo.Distance <= 0.0f || IsBuilding() || !IsEnableToMove())
            {
                return;
            }

            Vector3 kDir = GetPosition() - kCenter;
            kDir.y = 0.0f;
            if (kDir == Vector3.zero)
            {
                kDir = -ForwardDir.ToVector3();
            }
            kDir.Normalize();

            for (float fDist = kInfo.Distance; fDist > 0.0f; fDist -= 0.5f)
            {
                Vector3 kPos = GetPosition() + kDir * fDist;
                if (Pathfinder.Instance == null || Pathfinder.Instance.IsWalkable(kPos))
                {
                    SetPosition(kPos);
                    return;
                }
            }
        }
        #endregion

        #region Kind
        public bool IsBuilding()
        {
            return this is DefaultBuilding;
        }

        public bool IsUnit()
        {
            return this is DefaultUnit;
        }

        public bool IsHero()
        {
            DefaultUnit kUnit = this as DefaultUnit;
            return kUnit != null && kUnit.IsHero;
        }

        public bool IsSoldier()
        {
            return this is SoldierUnit && !IsHero();
        }

        public virtual bool IsDefenceBuilding()
        {
            return this is DefenceBuilding;
        }

        public virtual bool IsGimmick()
        {
            return false;
        }

        public virtual bool IsResourceBuilding()
        {
            return false;
        }

        public virtual bool IsNormalBuilding()
        {
            return false;
        }

        public virtual bool IsEntityIllusion()
        {
            return false;
        }

        public virtual bool IsEnableToMove()
        {
            return false;
        }

        public virtual bool IsAttackable()
        {
            return GetBehavior<AttackableBehavior>() != null && BuffList.IsAttackable();
        }

        public virtual bool CheckBuildingCategory(WD_Define.BUILDING_CATEGORY eCategory)
        {
            return false;
        }

        public virtual bool CheckBuildingType(WD_Define.BUILDING_TYPE eType)
        {
            return false;
        }
        #endregion

        #region Buffs
        public virtual void ApplyBuffs()
        {
            GlobalBuffManager.Instance.ApplyBuffs(this);
            ChangeMoveAndAtkSpeed();
        }

        protected virtual void ChangeMoveAndAtkSpeed()
        {
        }

        public virtual void OnAddBuff(BuffActive kInfo)
        {
            if (onAddBuff != null)
            {
                onAddBuff(kInfo);
            }
        }

        public virtual void OnDelBuff(BuffActive kInfo)
        {
            if (onDelBuff != null)
            {
                onDelBuff(kInfo);
            }
        }

        public virtual void OnAddSkillBuff(SkillBuffActive kInfo, bool bCreateEffect)
        {
            if (onAddSkillBuff != null)
            {
                onAddSkillBuff(kInfo);
            }
        }

        public virtual void OnDelSkillBuff(SkillBuffActive kInfo)
        {
            if (onDelSkillBuff != null)
            {
                onDelSkillBuff(kInfo);
            }
        }

        /// <summary>
        /// A table buff has no range: it reaches every entity its attack target names, counted
        /// from this entity (the giver).
        /// </summary>
        public bool IsInsideBuffArea(BuffActive kInfo, Entity kTarget)
        {
            if (kInfo == null)
            {
                return false;
            }
            return IsMatchAttackTarget(kInfo.AtkTarget, kTarget, kInfo.TargetIndexses);
        }

        /// <summary>
        /// Whether the skill buff iSkillBuffIndex that this entity gave still reaches kTarget. The
        /// giver's own copy of the buff is used when it has one (aura skills), otherwise the copy the
        /// target holds, which carries the same table rows. A buff found on neither has ended.
        /// </summary>
        public bool IsSkillBuffArea(int iSkillBuffIndex, Entity kTarget)
        {
            if (kTarget == null)
            {
                return false;
            }

            SkillBuffActive kInfo = BuffList != null ? BuffList.GetSkillBuff(iSkillBuffIndex) : null;
            if (kInfo == null && kTarget.BuffList != null)
            {
                kInfo = kTarget.BuffList.GetSkillBuff(iSkillBuffIndex);
            }
            if (kInfo == null)
            {
                return false;
            }
            return IsInsideSkillBuffArea(kInfo, kTarget);
        }

        /// <summary>
        /// A skill buff given by this entity reaches kTarget when its attack target names it and
        /// kTarget stands within the buff's hit area (measured to kTarget's edge). A hit area of 0
        /// reaches any distance.
        /// </summary>
        public bool IsInsideSkillBuffArea(SkillBuffActive kInfo, Entity kTarget)
        {
            if (kInfo == null || kTarget == null)
            {
                return false;
            }

            if (!IsMatchAttackTarget(kInfo.AtkTarget, kTarget, kInfo.TargetIndexses))
            {
                return false;
            }

            float fHitArea = 0.0f;
            if (kTarget == this && kInfo.OwnerInfo != null && kInfo.OwnerInfo.HitArea > 0.0f)
            {
                fHitArea = kInfo.OwnerInfo.HitArea;
            }
            else if (kTarget != this && kInfo.TargetInfo != null && kInfo.TargetInfo.HitArea > 0.0f)
            {
                fHitArea = kInfo.TargetInfo.HitArea;
            }
            else if (kInfo.SkillRange != null)
            {
                fHitArea = kInfo.SkillRange.HitArea;
            }

            if (fHitArea <= 0.0f || kTarget == this)
            {
                return true;
            }

            Vector3 kDelta = kTarget.GetPosition() - GetPosition();
            kDelta.y = 0.0f;
            return kDelta.magnitude <= fHitArea + kTarget.Size;
        }
        #endregion

        #region Transform
        public virtual Vector3 GetPosition()
        {
            return OwnerTransform != null ? OwnerTransform.position : transform.position;
        }

        public virtual void SetPosition(Vector3 kPos)
        {
            OwnerTransform.position = kPos;
        }

        public Vector3 GetCenterPosition()
        {
            return NodeCenter != null ? NodeCenter.position : GetPosition();
        }

        public Vector3 GetTopPosition()
        {
            return NodeTop != null ? NodeTop.position : GetPosition() + Vector3.up * Size;
        }

        public float GetSize()
        {
            return Size;
        }

        /// <summary>Distance between the two positions on the ground.</summary>
        public float GetDistance(Entity kOther)
        {
            if (kOther == null)
            {
                return 0.0f;
            }

            Vector3 kDelta = kOther.GetPosition() - GetPosition();
            kDelta.y = 0.0f;
            return kDelta.magnitude;
        }

        public Vector3 GetDirection()
        {
            return ForwardDir.ToVector3();
        }

        /// <summary>Turns the entity to face kDir on the ground plane.</summary>
        public virtual void LookDir(Vector3 kDir)
        {
            kDir.y = 0.0f;
            if (kDir.sqrMagnitude < 0.000001f)
            {
                return;
            }

            kDir.Normalize();
            ForwardDir = FixedVector3.Create(kDir);
            OwnerTransform.rotation = Quaternion.LookRotation(kDir);
        }

        public virtual void SetLocalScale(Vector3 kScale)
        {
            OwnerTransform.localScale = kScale;
        }

        public virtual Vector3 GetBulletDir(Skill kSkill)
        {
            return OwnerTransform.forward;
        }

        /// <summary>Where an attack lands: the target, or one attack distance ahead.</summary>
        public virtual Vector3 GetAttackTargetPos()
        {
            if (mAttackTarget != null)
            {
                return mAttackTarget.GetPosition();
            }
            return GetPosition() + ForwardDir.ToVector3() * (GetAttackDistance() + Size);
        }

        public virtual void PlayAnimation(string szName, AnimationClip kClip, bool bBlending)
        {
            Animation kAnimation = GetComponentInChildren<Animation>();
            if (kAnimation == null || kClip == null)
            {
                return;
            }

            if (bBlending)
            {
                kAnimation.CrossFade(szName);
            }
            else
            {
                kAnimation.Play(szName);
            }
        }

        /// <summary>Collects the clips the entity plays, so they can be loaded ahead of time.</summary>
        public virtual void MakeAnimationLists(ref List<AniAndSndClip> kClipLists)
        {
        }
        #endregion
    }
}
