/*
 * Chooses which hittable entity the owner should target and carries out one skill attack on a set
 * of targets. Detect either checks a given target or has Detect_Normal score every entity in
 * EntityMaster's hittable list: squared distance plus aggro, provocation and soldier-AI weights,
 * with the lowest score winning. It then reports whether to attack that target or move toward it.
 * Fire captures the attack positions, power and skill, may charge an HP cost, and runs Attack.
 * Attack gathers targets with GetAttackTargetList and then either sends hit messages directly or
 * spawns one bullet through MakeBullet. Fire then clears that per-attack state, and the static
 * lists are shared by every instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Microsoft.Collections.Extensions;
using System.Linq;
using GameCore;

namespace EntitySystem
{
    [System.Serializable]
    public class AttackableBehavior : Behavior
    {
        /// <summary>
        /// Damage value set by Fire and Attack(Transform, ...); it seeds the hit message in Attack
        /// and becomes the bullet's WeaponPower in MakeBullet, and Fire does not reset it
        /// afterwards.
        /// </summary>
        [HideInInspector] public float AttackPower;
        /// <summary>
        /// Skill in use during an attack, set at the start of Fire and nulled at its end;
        /// GetAttackTargetList, IsInsideDamageRange, MakeBullet and the effect methods dereference
        /// it, so they must run while it is set, while GetOwnerSize tolerates null.
        /// </summary>
        [HideInInspector] public Skill CurrentSkill;
        /// <summary>
        /// Knockback data stored by the six-argument Fire; Attack copies it into the hit message
        /// and then clears it, so it applies to a single attack only.
        /// </summary>
        private KnockInfo knockInfo;
        private KnockIgnore knockIgnore;
        private Vector3 knockCenter;
        /// <summary>
        /// Set by Attack(Transform, ...), and defaulted to the owner's transform by Attack when
        /// still null.
        /// </summary>
        private Transform TargetTransform;

        private GameObject usedHitEffect;

        /// <summary>
        /// Owner position captured at the start of Fire; hit effects LookAt this point so they face
        /// the attacker, and Fire resets it to zero when done.
        /// </summary>
        [HideInInspector]
        public FixedVector3 AttackBeginPos = FixedVector3.Zero;

        /// <summary>
        /// Owner's attack target position captured by Fire; when non-zero (and the owner is not a
        /// DefenceBuilding) GetPosition returns it, so range checks during the attack measure from
        /// this point, and untargeted ordinary bullets land here.
        /// </summary>
        [HideInInspector]
        public FixedVector3 AttackActivePos = FixedVector3.Zero;

        private bool bInitCapacity = false;
        /// <summary>
        /// Chooses between AttackActivePos and the owner's position in GetPosition; only true
        /// inside Fire.
        /// </summary>
        private bool IsSetActivePos = false;

        private MultiValueDictionary<int, Entity> mDicForDetect = new MultiValueDictionary<int, Entity>();
        private BetterList<Entity> Detect_kList = new BetterList<Entity>();

        /// <summary>
        /// Static, so one instance's Initialize clears it for all instances.
        /// </summary>
        private static BetterList<Entity> AttackedList = new BetterList<Entity>();
        private static BetterList<Entity> FoundList = new BetterList<Entity>();
        private static BetterList<Entity> TempList = new BetterList<Entity>();
        /// <summary>
        /// Public static list cleared at the start of every Attack and filled with each target that
        /// received a direct hit message, so it reflects only the most recent Attack by any
        /// instance.
        /// </summary>
        public static BetterList<Entity> DamagedList = new BetterList<Entity>();

        private static BetterList<Entity> kTmpHitList = new BetterList<Entity>();

        /// <summary>
        /// Static scratch list that Attack fills through GetAttackTargetList; any later Attack by
        /// any instance overwrites it.
        /// </summary>
        private static BetterList<Entity> kTargetList = new BetterList<Entity>();

        #region Init & Reset
        /// <summary>
        /// Clears the static AttackedList, which affects every AttackableBehavior, not only this
        /// one.
        /// </summary>
        public override void Initialize()
        {
            AttackedList.Clear();

            if (bInitCapacity == false)
            {
                bInitCapacity = true;
            }
        }
        #endregion

        /// <summary>
        /// Reference point for every distance helper here: the captured attack target point during
        /// Fire (non-DefenceBuilding owners only), otherwise the owner's live position.
        /// </summary>
        public override Vector3 GetPosition()
        {
            return IsSetActivePos ? AttackActivePos.ToVector3() : Owner.GetPosition();
        }

        HitableBehavior GetHitOwner()
        {
            HitableBehavior kBehavior = Owner.GetBehavior<HitableBehavior>();
            return kBehavior;
        }

        /// <summary>
        /// Returns the squared distance from GetPosition to the entity, not a square root; a null
        /// entity yields 0, which a caller would read as zero distance.
        /// </summary>
        public float GetBetweenSqrtDistance(Entity other)
        {
            if (other == null) return 0;
            return (other.GetPosition() - GetPosition()).sqrMagnitude;
        }

        /// <summary>
        /// Squared distance from GetPosition to a point, so compare it against squared ranges.
        /// </summary>
        public float GetBetweenSqrtDistance(Vector3 kPos)
        {
            return (kPos - GetPosition()).sqrMagnitude;
        }

        /// <summary>
        /// Squared distance from GetPosition to the entity; other must not be null because it is
        /// dereferenced directly.
        /// </summary>
        public float GetBetweenSqrDistance(Entity other)
        {
            Vector3 OwnerPosition = GetPosition();
            return (other.GetPosition() - OwnerPosition).sqrMagnitude;
        }

        public float GetBetweenSqrDistance(Vector3 kPos2)
        {
            Vector3 OwnerPosition = GetPosition();
            return (kPos2 - OwnerPosition).sqrMagnitude;
        }

        /// <summary>
        /// Squared distance between two explicit points, independent of the owner's position.
        /// </summary>
        public float GetBetweenSqrDistance(Vector3 kFromPos, Vector3 kPos2)
        {
            return (kPos2 - kFromPos).sqrMagnitude;
        }

        /// <summary>
        /// Reach = GetOwnerSize + target size + range, with a non-positive range replaced by the
        /// owner's attack distance; e.g. owner size 1, target size 0.5, attack distance 3 gives
        /// 4.5, and a null owner or target gives 0.
        /// </summary>
        public float GetBetweenAttackableDistance(Entity other, float fRange = 0.0f)
        {
            if(Owner == null || other == null)
                return 0;

            if (fRange <= 0.0f)
            {
                fRange = Owner.GetAttackDistance();
            }

            float fBetweenAttackableDistance = GetOwnerSize() + other.Size + fRange;
            return fBetweenAttackableDistance;
        }

        /// <summary>
        /// Same reach as GetBetweenAttackableDistance but squared so it can be compared with
        /// sqrMagnitude values; e.g. 4.5 becomes 20.25, and IsInsideDamageRange stores this in
        /// TargetDistance.
        /// </summary>
        public float GetBetweenAttackableSqrtDistance(Entity other, float fRange = 0.0f)
        {
            if (Owner == null || other == null)
                return 0;
            if (fRange <= 0.0f)
            {
                fRange = Owner.GetAttackDistance();
            }
            float fBetweenAttackableSqrtRange = this.GetOwnerSize() + other.Size + fRange;
            fBetweenAttackableSqrtRange = fBetweenAttackableSqrtRange * fBetweenAttackableSqrtRange;
            return fBetweenAttackableSqrtRange;
        }

        /// <summary>
        /// A point has no size, so only owner size plus range is summed and squared; the position
        /// itself does not change the result.
        /// </summary>
        public float GetBetweenAttackableSqrtDistance(Vector3 kPos2,float fRange = 0.0f)
        {
            if (Owner == null)
                return 0;
            if (fRange <= 0.0f)
            {
                fRange = Owner.GetAttackDistance();
            }
            float fBetweenAttackableSqrtRange = this.GetOwnerSize() + fRange;
            fBetweenAttackableSqrtRange = fBetweenAttackableSqrtRange * fBetweenAttackableSqrtRange;
            return fBetweenAttackableSqrtRange;
        }

        /// <summary>
        /// Like GetBetweenAttackableDistance but the default range is the owner's attack range,
        /// which IsAttackableRange uses for the damage area rather than for approach distance.
        /// </summary>
        public float GetBetweenAttackableRange(Entity other, float fRange = 0.0f)
        {
            if (Owner == null || other == null)
                return 0;

            if (fRange <= 0.0f)
            {
                fRange = Owner.GetAttackRange();
            }

            float fBetweenAttackableRange = this.GetOwnerSize() + other.Size + fRange;
            return fBetweenAttackableRange;
        }

        /// <summary>
        /// Point version of the reach: owner size plus range (attack distance when non-positive),
        /// with no target size.
        /// </summary>
        public float GetBetweenAttackableDistance(Vector3 kPos, float fRange = 0.0f)
        {
            if (Owner == null)
                return 0;

            if (fRange <= 0.0f)
            {
                fRange = Owner.GetAttackDistance();
            }


            float fBetweenAttackableDistance = GetOwnerSize() + fRange;
            return fBetweenAttackableDistance;
        }

        /// <summary>
        /// Rejects null, attack-invincible, non-hittable, oppressed or frozen targets, then
        /// compares floored real distance with floored reach, so 4.9 against a reach of 4.2 passes
        /// because both floor to 4.
        /// </summary>
        public bool IsAttackableDistance(Entity foundEntity, float fRange = 0.0f, bool bRecalculateDistance = true)
        {
            if (foundEntity == null)
                return false;

            if (foundEntity.IsAtkInvincible == true)
                return false;
            if (foundEntity.IsHittable == false) // 현재 생존이 가능한 상태이다
                return false;

            if (foundEntity.BuffList.IsOppression() == true || foundEntity.BuffList.IsFreezing() == true)
                return false;

            float fBetweenSqrtDistance = GetBetweenSqrDistance(foundEntity);
            float fBetweenAttackableDistance = GetBetweenAttackableDistance(foundEntity, fRange);
            
            fBetweenSqrtDistance = Mathf.Sqrt(fBetweenSqrtDistance);
            // A mortar tower must also be at least its minimum distance away, making a ring: with
            // minimum 3 and reach 10, a distance of 2.7 floors to 2 and fails, while 9.8 floors to
            // 9 and passes.
            if (Owner.IsDefenceBuilding() && ((DefenceBuilding)Owner).Type == WD_Define.BUILDING_TYPE.BT_MOTARTOWER)
            {
                if (Mathf.Floor(fBetweenSqrtDistance) <= Mathf.Floor(fBetweenAttackableDistance) && Mathf.Floor(fBetweenSqrtDistance) >= ((DefenceBuilding)Owner).GetMortarAttackMinDistance())
                {
                    return true;
                }
            }
            else
            {
                if (Mathf.Floor(fBetweenSqrtDistance) <= Mathf.Floor(fBetweenAttackableDistance))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same filters as the entity version, but distance is measured from kFromPos instead of
        /// GetPosition; reach still uses the current owner size and there is no mortar minimum
        /// here.
        /// </summary>
        public bool IsAttackableDistance(Vector3 kFromPos, Entity foundEntity, float fRange = 0.0f, bool bRecalculateDistance = true)
        {
            if (foundEntity == null)
                return false;

            if (foundEntity.IsAtkInvincible == true)
                return false;
            if (foundEntity.IsHittable == false) // 현재 생존이 가능한 상태이다
                return false;

            if (foundEntity.BuffList.IsOppression() == true || foundEntity.BuffList.IsFreezing() == true)
                return false;

            float fBetweenSqrtDistance = GetBetweenSqrDistance(kFromPos, foundEntity.GetPosition());
            float fBetweenAttackableDistance = GetBetweenAttackableDistance(foundEntity, fRange);


            fBetweenSqrtDistance = Mathf.Sqrt(fBetweenSqrtDistance);
            if (Mathf.Floor(fBetweenSqrtDistance) <= Mathf.Floor(fBetweenAttackableDistance))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Damage-area check used by IsInsideDamageRange: only null and attack-invincible targets
        /// are rejected here, and the floored distance is compared with the floored attack-range
        /// reach.
        /// </summary>
        public bool IsAttackableRange(Entity foundEntity, float fRange = 0.0f)
        {
            if (foundEntity == null)
                return false;

            if (foundEntity.IsAtkInvincible == true)
                return false;

            float fBetweenSqrtDistance = GetBetweenSqrDistance(foundEntity);
            float fBetweenAttackableRange = GetBetweenAttackableRange(foundEntity, fRange);


            fBetweenSqrtDistance = Mathf.Sqrt(fBetweenSqrtDistance);
            if (Mathf.Floor(fBetweenSqrtDistance) <= Mathf.Floor(fBetweenAttackableRange))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Floored distance from GetPosition to kPos against floored owner size plus range; e.g.
        /// distance 5.7 with reach 5.2 passes as 5 &lt;= 5.
        /// </summary>
        public bool IsAttackableDistance(Vector3 kPos, float fRange = 0.0f)
        {
            float fBetweenSqrtDistance = GetBetweenSqrDistance(kPos);
            float fBetweenAttackableDistance = GetBetweenAttackableDistance(kPos, fRange);

            fBetweenSqrtDistance = Mathf.Sqrt(fBetweenSqrtDistance);
            if (Mathf.Floor(fBetweenSqrtDistance) <= Mathf.Floor(fBetweenAttackableDistance))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same floored comparison, measured from kFrom to kPos instead of from GetPosition.
        /// </summary>
        public bool IsAttackableDistance(Vector3 kFrom, Vector3 kPos, float fRange = 0.0f)
        {
            float fBetweenSqrtDistance = GetBetweenSqrDistance(kFrom, kPos);
            float fBetweenAttackableDistance = GetBetweenAttackableDistance(kPos, fRange);

            fBetweenSqrtDistance = Mathf.Sqrt(fBetweenSqrtDistance);
            if (Mathf.Floor(fBetweenSqrtDistance) <= Mathf.Floor(fBetweenAttackableDistance))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns None when the owner cannot attack; a null, dead or attack-invincible target
        /// triggers a full scan through Detect_Normal, otherwise the given target is validated by
        /// DetectCheck, and if neither finds anything the freshly constructed result is returned
        /// unchanged.
        /// </summary>
        public DetectResult Detect(Entity kTarget)
        {
            if(Owner.IsAttackable() == false)
                return DetectResult.None();

            DetectResult result = new DetectResult();

            if (kTarget == null || kTarget.IsAlive() == false || kTarget.IsAtkInvincible == true)
            {
                Detect_Normal(ref result);
            }
            else
            {
                if (kTarget.IsAtkInvincible == true)
                    return DetectResult.None();

                DetectCheck(kTarget, ref result);
            }

            return result;
        }

        /// <summary>
        /// Maps the ATTACK_TARGET filter to a team test (enemy variants need a different team,
        /// "our" variants the same team) plus an entity-kind test; ATT_ALL accepts anything, a null
        /// entity fails, and any value not listed, such as ATT_SELF, returns false.
        /// </summary>
        private bool CheckAttackTarget(Entity kEntity, ATTACK_TARGET kOwnerTarget)
        {
            if(kEntity == null)
                return false;

            if (kOwnerTarget == ATTACK_TARGET.ATT_ENEMY_ALL && kEntity.Team != Owner.Team) { return true; }
            if (kOwnerTarget == ATTACK_TARGET.ATT_ENEMY_UNIT && kEntity.Team != Owner.Team && kEntity.IsUnit()) { return true; }
            if (kOwnerTarget == ATTACK_TARGET.ATT_ENEMY_SOLDIER && kEntity.Team != Owner.Team && kEntity.IsSoldier()) { return true; }
            if (kOwnerTarget == ATTACK_TARGET.ATT_ENEMY_HERO && kEntity.Team != Owner.Team && kEntity.IsHero()) { return true; }
            if (kOwnerTarget == ATTACK_TARGET.ATT_ENEMY_BUILDING && kEntity.Team != Owner.Team && kEntity.IsBuilding()) { return true; }
            if (kOwnerTarget == ATTACK_TARGET.ATT_ENEMY_DEFENCE_BUILDING && kEntity.Team != Owner.Team && kEntity.IsDefenceBuilding()) { return true; }

            if (kOwnerTarget == ATTACK_TARGET.ATT_OUR_ALL && kEntity.Team == Owner.Team) { return true; }
            if (kOwnerTarget == ATTACK_TARGET.ATT_OUR_UNIT && kEntity.Team == Owner.Team && kEntity.IsUnit()) { return true; }
            if (kOwnerTarget == ATTACK_TARGET.ATT_OUR_BUILDING && kEntity.Team == Owner.Team && kEntity.IsBuilding()) { return true; }
            if (kOwnerTarget == ATTACK_TARGET.ATT_OUR_SOLDIER && kEntity.Team == Owner.Team && kEntity.IsSoldier()) { return true; }
            if (kOwnerTarget == ATTACK_TARGET.ATT_OUR_HERO && kEntity.Team == Owner.Team && kEntity.IsHero()) { return true; }
            if (kOwnerTarget == ATTACK_TARGET.ATT_OUR_DEFENCE_BUILDING && kEntity.Team == Owner.Team && kEntity.IsDefenceBuilding()) { return true; }

			// Same-team buildings that are not gimmicks.
			if (kOwnerTarget == ATTACK_TARGET.ATT_OUR_BUILDING_EXCEPT_GIMMICK && kEntity.Team == Owner.Team && kEntity.IsBuilding() && !kEntity.IsGimmick()) { return true; }

			if (kOwnerTarget == ATTACK_TARGET.ATT_ALL) { return true; }

            return false;
        }

        /// <summary>
        /// Filters candidates: entities sharing the owner's DBKey (the owner itself included) are
        /// excluded because bIncludeIllusion is fixed false, then dead, illusion, non-hittable,
        /// frozen or oppressed ones; attack invincibility only excludes other-team entities.
        /// </summary>
        private bool CheckDetectable(Entity kTargetEntity)
        {
            ATTACK_TARGET eOwnerAtkTarget = Owner.GetAtkTarget();

            bool bIncludeIllusion = false;

            if (bIncludeIllusion == false && Owner.DBKey == kTargetEntity.DBKey)
                return false;

            if (kTargetEntity == null || kTargetEntity.IsAlive() == false || kTargetEntity.IsEntityIllusion() == true)
                return false;
            if (kTargetEntity.IsHittable == false)
                return false;
            if (kTargetEntity.BuffList.IsFreezing() == true || kTargetEntity.BuffList.IsOppression() == true)
                return false;
            if(Owner.Team != kTargetEntity.Team)
            {
                if (kTargetEntity.IsAtkInvincible == true)
                    return false;
            }
            // Mortar towers skip anything closer than their minimum distance, using the same
            // floored distance as IsAttackableDistance so both checks agree.
            if(Owner.IsDefenceBuilding() && ((DefenceBuilding)Owner).Type == WD_Define.BUILDING_TYPE.BT_MOTARTOWER)
            {
                float fBetweenSqrtDistance = GetBetweenSqrDistance(kTargetEntity);
                fBetweenSqrtDistance = Mathf.Sqrt(fBetweenSqrtDistance);
                if (Mathf.Floor(fBetweenSqrtDistance) < ((DefenceBuilding)Owner).GetMortarAttackMinDistance())
                {
                    return false;
                }
            }

            if (Owner.IsSoldier())
            {
                SoldierUnit unit = Owner as SoldierUnit;
                SoldierUnit unit2 = kTargetEntity as SoldierUnit;

                // A PureRing soldier skips targets whose HP rate is 100 or more, so it only picks
                // entities that have lost HP.
                if (unit != null && unit.UnitType == eUnitType.PureRing )
                {
                    if(kTargetEntity.GetHPRate() >= 100.0f)
                        return false;
                }
                

                // Rejects the owner itself; if neither cast to SoldierUnit succeeds both are null
                // and compare equal, which also rejects the target.
                if (unit == unit2)
                    return false;
            }
            
            return true;
        }

        /// <summary>
        /// Crowding penalty: capacity = (int)(weight size x entity size), using the unit weight for
        /// heroes and soldiers and the building weight otherwise; e.g. weight 2 and size 1.5 give
        /// 3, so an aggro count of 3 adds WeightDistance squared, matching the squared-distance
        /// score.
        /// </summary>
        private float GetWeightForSoldierAggroTargetCount(Entity kEntity)
        {
            if(kEntity == null)
                return 0.0f;
            
            if (kEntity.GetAggroCount() == 0)
                return 0.0f;

            float fSize = GameData.Instance.WeightSizeForBuilding;

            if(kEntity.EntityType == EntityBase.EntityType.ENT_HERO || kEntity.EntityType == EntityBase.EntityType.ENT_SOLDIER)
            {
                fSize = GameData.Instance.WeightSizeForUnit;
            }

            if (fSize <= 0.0f)
                return 0.0f;

            int nCount = (int)(fSize * kEntity.Size);
            if(nCount <= kEntity.GetAggroCount())
                return GameData.Instance.WeightDistance * GameData.Instance.WeightDistance;

            return 0.0f;
        }

        /// <summary>
        /// Provocation weight for defence building owners only: since the lowest score wins,
        /// Aggro_Added subtracts 100000 to force the entity forward and Aggro_Removed adds 100000
        /// to push it back.
        /// </summary>
        private float GetWeightForDefenceBuilding(Entity kEntity)
        {
            DefenceBuilding kDefenceBuilding = Owner as DefenceBuilding;
            if (kDefenceBuilding == null)
                return 0.0f;

            ProvocationType eProvocationType = kDefenceBuilding.GetProvocationType(kEntity);
            if (eProvocationType == ProvocationType.Aggro_None)
                return 0.0f;

            if (eProvocationType == ProvocationType.Aggro_Added)
                return -100000.0f;
            if (eProvocationType == ProvocationType.Aggro_Removed)
                return 100000.0f;

            return 0.0f;
        }

        /// <summary>
        /// Soldier-AI weight: fBetweenDistance is the score built so far, compared with the squared
        /// AI range (1000 when unset, so 1,000,000); beyond it no weight applies, and an earlier
        /// crowding penalty can push an entity past this limit.
        /// </summary>
        private float GetWeightForSoldierAI(Entity kEntity, float fBetweenDistance)
        {
            SoldierUnit kSoldierUnit = Owner as SoldierUnit;
            if (kSoldierUnit == null || Owner.IsSoldier() == false)
                return 0.0f;

            float fAIRange = kSoldierUnit.GetAIRange();
            if (fAIRange <= 0.0f)
                fAIRange = 1000.0f;

            fAIRange = fAIRange * fAIRange;
            if (fBetweenDistance > fAIRange)
                return 0.0f;

            float fTemp = 0.0f;
            ProvocationType eProvocationType = Owner.GetProvocationType(kEntity);
            if (eProvocationType == ProvocationType.Aggro_None)
                fTemp = 0.0f;
            else if (eProvocationType == ProvocationType.Aggro_Added)
                fTemp = -100000.0f;
            else if (eProvocationType == ProvocationType.Aggro_Removed)
                fTemp = 100000.0f;

            // Unit-type preferences: CollectCorn favours resource buildings and Castle favours
            // bunkers, statues and defence buildings by 30000, each on top of the provocation
            // weight.
            if (kSoldierUnit.UnitType == eUnitType.CollectCorn)
            {
                if (kEntity.IsResourceBuilding() == true)
                    return -30000.0f + fTemp;
            }
            else if (kSoldierUnit.UnitType == eUnitType.Castle)
            {
                if(kEntity is BunkerBuilding || kEntity is StatueBuilding || kEntity.IsDefenceBuilding())
                    return -30000.0f + fTemp;
            }
            else if (kSoldierUnit.UnitType == eUnitType.PureRing)
            {
                if(kSoldierUnit.UnitType == eUnitType.PureRing)
                {
                    // PureRing favours the most damaged entity by subtracting missing HP; e.g. max
                    // 500 and current 200 lower the score by 300.
                    float fBuffAmount = kEntity.GetMaxHP() - kEntity.GetCurHP();
                    return -fBuffAmount + fTemp;
                }
            }
            
            return 0.0f + fTemp;
        }

        /// <summary>
        /// Returns the nearest entity to kPos by squared distance among those passing the owner's
        /// target filter and CheckDetectable, with no range test or weights; it also writes
        /// TargetDistanceForDetect on each candidate and returns null when none is closer than the
        /// 10,000,000 squared limit.
        /// </summary>
        public Entity FindAttackableNearEnemy(Vector3 kPos)
        {
            Entity resultEntity = null;
            float fResultMaxDistance = 10000000.0f;
            for (int i = 0; i < EntityMaster.Instance.UpdateHittableEntities.size; ++i)
            {
                Entity kEntity = EntityMaster.Instance.UpdateHittableEntities[i];
                if (kEntity == null)
                    continue;

                if (CheckAttackTarget(kEntity, Owner.GetAtkTarget()) == false)
                    continue;

                if (CheckDetectable(kEntity) == false)
                    continue;

                float fDistance = (kEntity.GetPosition() - kPos).sqrMagnitude;
                kEntity.TargetDistanceForDetect = fDistance;
                if (fDistance < fResultMaxDistance)
                {
                    resultEntity = kEntity; // 타겟 찾음
                    fResultMaxDistance = fDistance;
                }
            }

            return resultEntity;
        }

        /// <summary>
        /// Scores every detectable candidate and keeps the lowest score; defence buildings skip
        /// out-of-range entities and score with GetSecurityDistance, other owners use squared
        /// distance from GetPosition; the winner goes to DetectCheck without a second detectability
        /// check, and false means nothing was found.
        /// </summary>
        private bool Detect_Normal(ref DetectResult result)
        {
            Entity foundEntity = null;
            float fResultMaxDistance = 10000000.0f;

            SoldierUnit kUnit = Owner as SoldierUnit;
            DefenceBuilding kDefenceBuilding = Owner as DefenceBuilding;
            for (int i = 0; i < EntityMaster.Instance.UpdateHittableEntities.size; ++i)
            {
                Entity kEntity = EntityMaster.Instance.UpdateHittableEntities[i];
                if (kEntity == null)
                    continue;

                if (CheckAttackTarget(kEntity, Owner.GetAtkTarget()) == false)
                    continue;

                if (CheckDetectable(kEntity) == false)
                    continue;

                if (kDefenceBuilding != null)
                {
                    if (kDefenceBuilding.IsAttackableDistance(kEntity) == false)
                        continue;
                }

                float fDistance = 0.0f;
                if (kDefenceBuilding != null)
                {
                    fDistance = kDefenceBuilding.GetSecurityDistance(kEntity);
                }
                else
                {
                    fDistance = (kEntity.GetPosition() - GetPosition()).sqrMagnitude;
                }
                // Weight order matters: the soldier-AI weight receives the score already including
                // the crowding and defence-building weights.
                fDistance += GetWeightForSoldierAggroTargetCount(kEntity);
                fDistance += GetWeightForDefenceBuilding(kEntity);
                fDistance += GetWeightForSoldierAI(kEntity, fDistance);
                if (fDistance < fResultMaxDistance)
                {
                    foundEntity = kEntity;
                    fResultMaxDistance = fDistance;
                }
            }

            bool bRet = DetectCheck(foundEntity, ref result, false);
            return bRet;
        }

        /// <summary>
        /// Sets the owner's attack target in both outcomes; the result is AttackTarget when within
        /// IsAttackableDistance, otherwise MoveTarget so the caller approaches. An explicit target
        /// gets CheckDetectable and a recorded squared distance, but not the team and kind filter.
        /// </summary>
        private bool DetectCheck(Entity kTargetEntity, ref DetectResult result, bool bCheckDetectable = true)
        {
            if (kTargetEntity == null)
                return false;

            if (bCheckDetectable == true)
            {
                if (CheckDetectable(kTargetEntity) == false)
                    return false;

                kTargetEntity.TargetDistanceForDetect = (kTargetEntity.GetPosition() - GetPosition()).sqrMagnitude;
            }

            if (IsAttackableDistance(kTargetEntity, 0, false) == true)
            {
                Owner.ChangeAttackTarget(kTargetEntity); // 타겟 찾음
                result.Type = DetectResult.ResultType.AttackTarget;
                result.Target = kTargetEntity;
            }
            else
            {
                Owner.ChangeAttackTarget(kTargetEntity); // 타겟 찾음
                result.Type = DetectResult.ResultType.MoveTarget;
                result.Target = kTargetEntity;
            }

            return true;
        }

        /// <summary>
        /// Spawns one bullet for CurrentSkill; a MagicBeamBullet owner already in the static
        /// ownerList gets no new beam, and mortar towers and magic cores always fire at no entity,
        /// so their bullets take the untargeted path below.
        /// </summary>
        void MakeBullet(Entity kTarget)
        {
            if(CurrentSkill.Bullet.GetComponent<MagicBeamBullet>())
            {
                if (MagicBeamBullet.ownerList.Contains(Owner))
                    return;

                MagicBeamBullet.ownerList.Add(Owner);
            }

            if (Owner.IsDefenceBuilding())
            {
                if (((DefenceBuilding)Owner).Type == WD_Define.BUILDING_TYPE.BT_MOTARTOWER || ((DefenceBuilding)Owner).Type == WD_Define.BUILDING_TYPE.BT_MAGICCORE)
                {
                    kTarget = null;
                }
            }
            
            if (CurrentSkill == null || null == CurrentSkill.Bullet)
                return;
            
            // Returns before any allocation when the skill object has no Bullet component.
            Bullet kBullet = CurrentSkill.Bullet.GetComponent<Bullet>();
            // A skill object without a Bullet component fires nothing.
            if (kBullet == null)
                return; // 원형 범위 공격등은 넘어간다

            Bullet bullet = BulletManager.Instance.AllocBullet(CurrentSkill.Bullet);
            bullet.Owner = Owner;
            bullet.UsedSkill = CurrentSkill;
            bullet.Radius = Owner.GetSkillHitArea(CurrentSkill);
            bullet.CameraFollowTime = CurrentSkill.BulletTime.CameraFollowTimeForBullet;
            bullet.SetAttackSpeed(Owner.GetAttackSpeed());
            

            // Starts at the owner's transform; when BulletStartPos is set, the height becomes
            // BulletStartAddPos.y, except that a MortarBallBullet keeps the owner's height unless
            // the owner is a DefaultBuilding.
            FixedVector3 kOwnerPosition = FixedVector3.Create(Owner.OwnerTransform.position);
            if (CurrentSkill.BulletStartPos != null)
            {
                if ((Owner is DefaultBuilding) || (bullet is MortarBallBullet) == false)
                {
                    kOwnerPosition = FixedVector3.Create(new Vector3(kOwnerPosition.x.ToFloat(), CurrentSkill.BulletStartAddPos.y, kOwnerPosition.z.ToFloat()));
                }
            }
            bullet._beginPos = kOwnerPosition;
            bullet.OwnerTransform.position = bullet._beginPos.ToVector3();
            bullet.TargetCount = Owner.GetSkillTargetCount(CurrentSkill) + Owner.GetAddTargetCount();
            bullet.TargetHitable = kTarget;

            if (kTarget != null)
            {
                // With a target, the end point is the target's center; the two explosion types
                // pull it back toward the attacker horizontally by the hit area, or by hit area
                // plus target size: owner at x 0, target at x 10, hit area 2 gives x 8.
                bullet._endPosition = FixedVector3.Create(kTarget.GetCenterPosition());

                if (bullet.eExplosionPosType == ExplosionPosType.CalcBulletPosToOnwerPos || bullet.eExplosionPosType == ExplosionPosType.CalcOnlyBulletSize)
                {
                    FixedVector3 kLine = FixedVector3.Create(GetPosition() - kTarget.GetPosition());
                    FixedVector3 kAddPos = FixedVector3.Normalized(kLine);
                    kAddPos.y = GameCore.FixedFloat.Zero;

                    if (bullet.eExplosionPosType == ExplosionPosType.CalcOnlyBulletSize)
                    {
                        bullet._endPosition = FixedVector3.Create(bullet._endPosition.ToVector3() + kAddPos.ToVector3() * (kTarget.Size + Owner.GetSkillHitArea(CurrentSkill)));
                    }
                    else
                    {
                        bullet._endPosition = FixedVector3.Create(bullet._endPosition.ToVector3() + kAddPos.ToVector3() * Owner.GetSkillHitArea(CurrentSkill));
                    }
                }

                // End height is forced to the start height so the flight path stays level.
                bullet._endPosition.y = bullet._beginPos.y; // 높이는 동일
            }
            else
            {
                // With no target, penetrating and boomerang bullets fly along the owner's bullet
                // direction for alive time x speed + radius, e.g. 2 x 5 + 0.5 = 10.5 units; other
                // bullets land at AttackActivePos just above the ground.
                PenetrateBullet kPenetrateBullet = bullet as PenetrateBullet;
                BoomerangBullet kBoomerangBullet = bullet as BoomerangBullet;

                if (kPenetrateBullet != null)
                {
                    Vector3 kEndPos = bullet._beginPos.ToVector3() + Owner.GetBulletDir(CurrentSkill) * (kPenetrateBullet.BulletAliveTime * kPenetrateBullet.WeaponSpeed + kPenetrateBullet.BulletRadius);
                    bullet._endPosition = FixedVector3.Create(kEndPos);
                    bullet._endPosition.y = bullet._beginPos.y; // 높이는 동일
                }
                else if (kBoomerangBullet != null)
                {
                    Vector3 kEndPos = bullet._beginPos.ToVector3() + Owner.GetBulletDir(CurrentSkill) * (kBoomerangBullet.BulletAliveTime * kBoomerangBullet.WeaponSpeed + kBoomerangBullet.BulletRadius);
                    bullet._endPosition = FixedVector3.Create(kEndPos);
                    bullet._endPosition.y = bullet._beginPos.y; // 높이는 동일
                }
                else
                {
                    bullet._endPosition = AttackActivePos;
                    bullet._endPosition.y = FixedFloat.Create(0.02f);
                }

            }

            bullet.CurrentSkill = CurrentSkill;
            bullet.WeaponPower = AttackPower;
            bullet.GetComponent<Bullet>().Initialize();

            bullet.Team = Owner.Team;

            bullet.gameObject.SetActive(true);

            // Shake uses the skill's hit settings at launch time.
            CameraShaker.Instance.Shake(CurrentSkill.HitShakeScaleType, CurrentSkill.HitShakeTime);

            // Keeps the most recently fired bullet on the skill.
            CurrentSkill.Obj_Bullet = bullet;
        }

        /// <summary>
        /// Owner size counts toward reach unless the current skill's area type is own ground,
        /// target ground, target gradual or target sector, which return 0; with no skill, or for
        /// defence buildings, the owner's size is always used.
        /// </summary>
        public float GetOwnerSize()
        {
            if (CurrentSkill == null)
            {
                return Owner.Size;
            }

            if (Owner is DefenceBuilding)
            {
                return Owner.Size;
            }

            SKILL_AREA_TYPE skillAreaType = Owner.GetSkillAreaType(CurrentSkill);
            if (skillAreaType == SKILL_AREA_TYPE.SA_OWNGROUND || skillAreaType == SKILL_AREA_TYPE.SA_TARGETGROUND || skillAreaType == SKILL_AREA_TYPE.SA_TARGETGRADUAL || skillAreaType == SKILL_AREA_TYPE.SA_TARGETSECTOR)
            {
                return 0;
            }

            return Owner.Size;
        }

        /// <summary>
        /// 타겟 리스트에 대한 넉백 처리 기능을 위해.
        /// </summary>
        /// <param name="_atkPower">Atk power.</param>
        /// <param name="_skill">Skill.</param>
        /// <param name="bAttackDmgCheck">If set to <c>true</c> b attack dmg check.</param>
        /// <param name="knockIgnore">Knock ignore.</param>
        /// <param name="knockInfo">Knock info.</param>
        public virtual void Fire(float _atkPower, Skill _skill, bool bAttackDmgCheck, KnockIgnore knockIgnore, KnockInfo knockInfo, Vector3 knockCenter)
        {
            // These are consumed and reset by the Attack call inside the three-argument Fire, so
            // they only affect this one attack.
            this.knockInfo = knockInfo;
            this.knockIgnore = knockIgnore;
            this.knockCenter = knockCenter;
            this.Fire(_atkPower, _skill, bAttackDmgCheck);
        }

        /// <summary>
        /// Runs one attack: captures begin and active positions, records power and skill, charges
        /// an optional HP cost, runs Attack, spawns the skill object, then clears the per-attack
        /// state; _skill must not be null.
        /// </summary>
        public virtual void Fire(float _atkPower, Skill _skill, bool bAttackDmgCheck)
        {
            AttackBeginPos = FixedVector3.Create(Owner.GetPosition());
            AttackActivePos = FixedVector3.Create(Owner.GetAttackTargetPos());
            // A zero target position is treated as unset, so GetPosition falls back to the owner's
            // position; defence buildings always use their own position.
            if(AttackActivePos != FixedVector3.Zero)
            {
                IsSetActivePos = true;
            }
            else
            {
                IsSetActivePos = false;
            }


            if (Owner is DefenceBuilding)
            {
                IsSetActivePos = false;
            }

            AttackPower = _atkPower;
            CurrentSkill	= _skill;

			// The HP cost is a hit the owner sends itself before attacking: current HP x HPRate,
			// e.g. 800 x 0.1 = 80 damage.
			if (bAttackDmgCheck && CurrentSkill.SkillNeed.HPRate > 0.0f)
			{
				HitableBehavior.HitMessage kHitMsg = new HitableBehavior.HitMessage();
				kHitMsg.Damage = Owner.GetCurHP() * CurrentSkill.SkillNeed.HPRate;
				kHitMsg.UsedSkill = CurrentSkill;
				kHitMsg.Attacker = Owner;
				kHitMsg.IsReflected = false;

				Owner.SendHitMessage(kHitMsg);
			}

            Attack();

            // Spawned before the reset below so GetPosition still returns the attack point, and
            // parented under the battle UI's Bullets transform.
            if (_skill.Prefab_SkillObject != null)
            {
                GameObject skillObj = UnityEngine.Object.Instantiate(_skill.Prefab_SkillObject) as GameObject;
                Transform tr = skillObj.transform;
                tr.parent = NewBattleUI_InBattle.Instance.Bullets;
                tr.position = GetPosition();
                BattleObject script = tr.GetComponent<BattleObject>();
                if (script != null)
                {
                    script.InitBattleObject(Owner, _skill, tr.position, 0);
                }
            }


            // Reset so distance checks made outside an attack measure from the owner again, and so
            // stale skill data is not reused.
            AttackBeginPos = FixedVector3.Zero;
            AttackActivePos = FixedVector3.Zero;
            IsSetActivePos = false;

            CurrentSkill    = null;
		}

        /// <summary>
        /// Only IncludeSelf is read from kSkill; the area type, target filter and target count come
        /// from CurrentSkill, which must be set. The list is cleared first and may come back empty.
        /// </summary>
        public void GetAttackTargetList(Skill kSkill, ref BetterList<Entity> kList)
        {
            if (kSkill == null)
                kSkill = CurrentSkill;

            kList.Clear();

            bool bIncludeSelf = false;
            if (kSkill.SkillRange.IncludeSelf > 0)
                bIncludeSelf = true;

            SKILL_AREA_TYPE skillAreaType = Owner.GetSkillAreaType(CurrentSkill);
            // One-target skills use only the owner's current attack target, provided it is alive
            // and hittable, with no range check here.
            if (skillAreaType == SKILL_AREA_TYPE.SA_ONETARGET)
            {
                if (Owner.GetAttackTarget() != null && Owner.GetAttackTarget().IsAlive() == true && Owner.GetAttackTarget().IsHittable == true)
                {
                    Owner.GetAttackTarget().TargetDistance = GetBetweenSqrDistance(Owner.GetAttackTarget());
                    kList.Insert(0, Owner.GetAttackTarget());
                }
            }
            else
            {
                // Area skills scan all hittable entities; the owner joins only with IncludeSelf or
                // an ATT_SELF skill, and other entities must pass the skill's target filter and
                // IsInsideDamageRange, with the current attack target placed first.
                for (int i = 0; i < EntityMaster.Instance.UpdateHittableEntities.size; ++i)
                {
                    Entity kTarget = EntityMaster.Instance.UpdateHittableEntities[i];
                    if(kTarget == null || kTarget.IsAlive() == false || kTarget.IsEntityIllusion() == true)
                        continue;

                    if (kTarget == Owner)
                    {
                        if (bIncludeSelf == true || CurrentSkill.SkillAtkTarget == ATTACK_TARGET.ATT_SELF)
                        {
                            kTarget.TargetDistanceForDetect = 0;
                            kList.Add(kTarget);
                        }
                        else
                            continue;
                    }
                    else
                    {
                        if (CheckAttackTarget(kTarget, CurrentSkill.SkillAtkTarget) == false)
                            continue;

                        if (IsInsideDamageRange(kTarget) == true)
                        {
                            if (kTarget == Owner.GetAttackTarget())
                            {
                                kList.Insert(0, kTarget);
                            }
                            else
                            {
                                kList.Add(kTarget);
                            }
                            kTarget.TargetDistanceForDetect = GetBetweenSqrDistance(kTarget);
                        }
                    }
                }
            }

            // Trimming only happens when the skill's base target count is positive (0 means
            // unlimited) and the list exceeds base plus added count. Sorting by
            // TargetDistanceForDetect puts the owner (0) and nearest entities first, which undoes
            // the front insertion; e.g. 2+1 targets out of 5 keeps the 3 nearest.
            int nTargetCount = Owner.GetSkillTargetCount(CurrentSkill) + Owner.GetAddTargetCount();
            if (Owner.GetSkillTargetCount(CurrentSkill) > 0 && Owner.GetSkillTargetCount(CurrentSkill) + Owner.GetAddTargetCount() < kList.size)
            {
                kList.Sort((Entity kEntity1, Entity kEntity2) =>
                {
                    float kEntity1Distance = kEntity1.TargetDistanceForDetect;
                    float kEntity2Distance = kEntity2.TargetDistanceForDetect;

                    return kEntity1Distance.CompareTo(kEntity2Distance);
                });

                for (int i = kList.size; i >= nTargetCount; --i)
                {
                    kList.RemoveAt(i);
                }
            }
        }
        

        /// <summary>
        /// True when the entity is alive, hittable, within the attack-range reach, listed in the
        /// skill's target indexes and, for sector skills, in front of the owner; it stores the
        /// squared reach, not the actual distance, in TargetDistance.
        /// </summary>
        protected bool IsInsideDamageRange(Entity _entity)
        {
			if (_entity == null || _entity.IsAlive() == false)
				return false;

			if (_entity.IsHittable == false)
				return false;

			if (IsAttackableRange(_entity) == false)
				return false;

            if (CurrentSkill.IsExistTargetIndexes(_entity.TableIndex) == false)
                return false;

            SKILL_AREA_TYPE skillAreaType = Owner.GetSkillAreaType(CurrentSkill);
            if (skillAreaType == SKILL_AREA_TYPE.SA_TARGETSECTOR)
            {
                Vector3 kCenter = Owner.OwnerTransform.position;
                Vector3 kDir = Owner.GetDirection();
                // Vector3.Angle ranges from 0 to 180, so anything past 90 is behind the owner's
                // facing: facing +z, a target at (1, 0, -1) is 135 degrees away and rejected.
                float fAngle = Vector3.Angle(kDir, _entity.OwnerTransform.position - kCenter);
                if (Mathf.Abs(fAngle) > 90.0f)
                {
                    return false;
                }
            }
            
			_entity.TargetDistance = GetBetweenAttackableSqrtDistance(_entity);

			return true;
        }

        /// <summary>
        /// Performs one hit pass: skills without a bullet hit each listed target directly, and
        /// bullet skills launch exactly one bullet. A single effect at the owner plays only when
        /// nothing was hit or fired, for example a one-target skill with no bullet and an empty
        /// list.
        /// </summary>
        protected void Attack()
        {
            if (Owner == null)
                return;

			DamagedList.Clear();
			

			if (TargetTransform == null)
			{
				TargetTransform = Owner.transform;
			}

            HitableBehavior.HitMessage kHitMsg = new HitableBehavior.HitMessage();
			kHitMsg.Damage = AttackPower;
			kHitMsg.UsedSkill = CurrentSkill;
			kHitMsg.Attacker = Owner;
			kHitMsg.IsReflected = false;
            kHitMsg.knockInfo = this.knockInfo;
            kHitMsg.knockIgnore = this.knockIgnore;
            kHitMsg.KnockCenter = this.knockCenter;

            // Cleared right after copying so a later attack without knock data does not reuse it.
            knockInfo = null;
            knockIgnore = null;
            knockCenter = Vector3.zero;

            kTargetList.Clear();
            GetAttackTargetList(null, ref kTargetList);

            SKILL_AREA_TYPE skillAreaType = Owner.GetSkillAreaType(CurrentSkill);
            bool bIsBulletFired = false;
            // Starts true for area skills and is forced false when no targets were found, which
            // decides the bullet's target below.
            bool bIsRangeAttack = skillAreaType != SKILL_AREA_TYPE.SA_ONETARGET;

            int nBulletCount = 0;
            bool bExistBulletForAttack = false;
			if(CurrentSkill.Bullet != null)
			{
				Bullet kSkillBullet = CurrentSkill.Bullet.GetComponent<Bullet>();
				nBulletCount = (kSkillBullet != null) ? kSkillBullet.BulletCount : 0;
				bExistBulletForAttack = true;
			}

            if (kTargetList.size == 0)
                bIsRangeAttack = false;

            if (bExistBulletForAttack == false)
            {
                for (int i = 0; i < kTargetList.size; ++i)
                {
                    Entity kTarget = kTargetList[i];
                    if(kTarget == null || kTarget.IsAlive() == false)
                        continue;

                    HitableBehavior kHitableBehavior = kTarget.GetBehavior<HitableBehavior>();
                    // Knockback applies only when both a non-zero center and knockIgnore were
                    // supplied.
                    if (kHitMsg.KnockCenter != Vector3.zero && kHitMsg.knockIgnore != null)
                    {
                        kTarget.Knockback(kHitMsg.knockIgnore, kHitMsg.knockInfo, kHitMsg.KnockCenter);
                    }

                    if (kHitableBehavior != null)
                    {
                        // The same message object is reused for every target, with Damage replaced
                        // by the per-target attack value each time.
                        kHitMsg.Damage = Owner.GetAtkPoint(kTarget, CurrentSkill);

                        if (CurrentSkill.Bullet == null)
                        {
                            kHitableBehavior.GetHitMessage(kHitMsg);
                            DamagedList.Add(kTarget);

                            // Any direct hit sets this, which suppresses the single owner effect
                            // at the end.
                            bIsRangeAttack = true;
                            if (bIsRangeAttack == true)
                            {
                                ProcessAttackEffectMulti(kTarget);
                            }
                        }
                        else if(nBulletCount > 0)
                        {
                            MakeBullet(bExistBulletForAttack == false ? kTarget : null);
                            bIsBulletFired = true;

                            nBulletCount--;
                        }
                    }
                }
            }

            // With a bullet skill the loop above is skipped, so this is where the single
            // MakeBullet call happens: area attacks with targets send no entity, otherwise the
            // first listed target (or null) is used.
            if (CurrentSkill.Bullet != null && bIsBulletFired == false)
            {
                if(bIsRangeAttack == true)
                {
                    MakeBullet(null);
                }
                else
                {
                    MakeBullet(kTargetList.size > 0 ? kTargetList[0] : null);
                }
                bIsBulletFired = true;
            }

            if(bIsBulletFired == false && bIsRangeAttack == false)
            {
                ProcessAttackEffect();
            }

            // Command direction is cleared after every attack.
            CurrentSkill.mCommandDir = Vector3.zero;

            // A self-buff from the skill is applied after the hits when its duration is positive.
            if (CurrentSkill.SkillOwnerBuff.ContinueTime > 0.0f )
            {
                Owner.BuffList.AddSkillBuff(Owner.UniqueKey, CurrentSkill.SkillIndex, CurrentSkill.SkillIndex, null);
            }
        }

        /// <summary>
        /// Runs Attack without Fire's position capture and reset, so AttackBeginPos and
        /// AttackActivePos keep whatever they hold, which is zero outside Fire, and CurrentSkill
        /// stays set afterwards.
        /// </summary>
        public void Attack(Transform _trans, float _AtkPower, Skill _Skill)
        {
            AttackPower = _AtkPower;
            CurrentSkill = _Skill;
            TargetTransform = _trans;
            Attack();
        }

        // 꼭 필요한 부분, 따로 호출하지 않으면 불릿으로 변경된 스킬에 대하여 이펙트 출력되지 않는다
        protected void ProcessAttackEffectMulti(Entity kTargetPos)
        {
            // Creates one hit effect per target by temporarily re-parenting the skill's HitEffect
            // to that target, or to its top, bottom or center node when configured, falling back
            // to the target's transform.
            Transform kTargetTransform = kTargetPos.transform;

            // The original parent is saved and restored at the end so the per-target change does
            // not persist on the skill.
            Transform kOrgTransform = CurrentSkill.HitEffect.Parent;
            if(kOrgTransform == null)
                CurrentSkill.HitEffect.Parent = kTargetTransform;

            if (CurrentSkill.HitEffect.UseTargetNodeForHitEffect == true && kTargetPos != null)
            {
                if (CurrentSkill.HitEffect.Node == EffectNode.NodeTop)
                    CurrentSkill.HitEffect.Parent = (kTargetPos.NodeTop != null) ? kTargetPos.NodeTop : kTargetPos.transform;
                else if (CurrentSkill.HitEffect.Node == EffectNode.NodeBottom)
                    CurrentSkill.HitEffect.Parent = (kTargetPos.NodeBottom != null) ? kTargetPos.NodeBottom : kTargetPos.transform;
                else if (CurrentSkill.HitEffect.Node == EffectNode.NodeCenter)
                    CurrentSkill.HitEffect.Parent = (kTargetPos.NodeCenter != null) ? kTargetPos.NodeCenter : kTargetPos.transform;
            }

            GameObject effectObject = EffectManager.Instance.CreateEffect(CurrentSkill.HitEffect, null, false, true);
            if (effectObject != null)
            {
                // Effects face AttackBeginPos, which is zero when Attack is called outside Fire.
                effectObject.transform.LookAt(AttackBeginPos.ToVector3());

                CurrentSkill.Inst_HitEffect = effectObject;
            }

            CurrentSkill.HitEffect.Parent = kOrgTransform;

            CameraShaker.Instance.Shake(CurrentSkill.HitShakeScaleType, CurrentSkill.HitShakeTime);
        }

        protected void ProcessAttackEffect()
        {
            // Plays one effect on the skill's configured parent, or on the owner's transform when
            // none is set, used when no target was hit and no bullet fired.
            Transform kTargetTransform = (CurrentSkill.HitEffect.Parent == null) ? Owner.transform : CurrentSkill.HitEffect.Parent;

            GameObject effectObject = EffectManager.Instance.CreateEffect(CurrentSkill.HitEffect, kTargetTransform, true, true);
            if (effectObject != null)
            {
                effectObject.transform.LookAt(AttackBeginPos.ToVector3());

                CurrentSkill.Inst_HitEffect = effectObject;
            }

			CameraShaker.Instance.Shake(CurrentSkill.HitShakeScaleType, CurrentSkill.HitShakeTime);
        }
    }
}
