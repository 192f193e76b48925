/*
 * Static battle formulas. GetAtkPoint builds the damage of one hit in a fixed order: base attack,
 * skill flat bonus then rate, buffs, a per-target-type rate, final and illusion multipliers,
 * defense for physical hits, reduction rates, fixed and HP-based extras with an optional cap, a
 * minimum-damage floor, zeroing for invincible or dead targets, and a split across multi-hit
 * skills. The remaining helpers compute passive and gem values from the hero's class and HP rate.
 */
using System;
using UnityEngine;
using GameCore;


public class BattleFormula
{
    public static float GetAtkPoint(EntitySystem.Entity kAttacker, EntitySystem.Entity kTarget, Skill kUsedSkill)
    {
        // A skill flagged NoneDamage returns 0 before any other step runs.
        if((kUsedSkill != null && 0 != kUsedSkill.SkillDamage.NoneDamage))
            return 0;

        HeroUnit hero = kTarget as HeroUnit;
        // A rented hero target takes no damage while the tutorial is playing.
        if(hero != null && hero.IsRentedUnit == true)
        {
            if(GlobalData.Instance.IsTutorialPlaying)
            {
                return 0;
            }
        }

        float fAtkPoint = kAttacker.GetBaseAtkPoint();

        if(kUsedSkill != null)
        {
            // The flat amount is added before the rate is applied. For example, base 100, APAmount
            // 20 and APRate 1.5 give (100 + 20) × 1.5 = 180.
            fAtkPoint += kUsedSkill.SkillDamage.APAmount;
            fAtkPoint = fAtkPoint * kUsedSkill.SkillDamage.APRate;
        }

        fAtkPoint = kAttacker.GetBuffAtkPoint(fAtkPoint);
        
        // The target-type rate comes after buffs, so it scales the buffed value.
        fAtkPoint = CalculateTypeAtkPoint(kAttacker, fAtkPoint, kTarget);
        
        fAtkPoint = kAttacker.GetFinalBaseAtkPoint(kUsedSkill, fAtkPoint);

		// The illusion multiplier comes after the final-base adjustment and before defense.
		fAtkPoint *= kAttacker.GetIllusionAPMulRate();

        // Defense reduces damage only when the value is positive, a skill is used, its resolved
        // attribute is Physical, and a target exists.
        if (fAtkPoint > 0 && kUsedSkill != null && kAttacker.GetAttackAttribute(kUsedSkill.Attribute) == AttackAttrType.Physical && kTarget != null)
        {
            //물리공격력 + 방어력 적용 공식
            fAtkPoint = (100 / (100 + kTarget.GetDefPoint())) * fAtkPoint;
        }

        // The attacker can lower fAtkPoint in place, since it is passed by ref.
        kAttacker.CalculateReduceDmgRate(kUsedSkill, ref fAtkPoint, kTarget);

        if(kUsedSkill != null)
        {
            // The fixed bonus is added after defense and the reduction rates, so neither of them
            // shrinks it.
            if (kUsedSkill.SkillDamage.FixedAPAmount != 0)
            {
                fAtkPoint += kUsedSkill.SkillDamage.FixedAPAmount;
            }

            if (kUsedSkill.SkillDamage.CurHPRateAP != 0)
            {
                // Adds a share of the target's current HP; with no target it adds 0.
                fAtkPoint += kTarget != null ? (kTarget.GetCurHP() * kUsedSkill.SkillDamage.CurHPRateAP) : 0;
            }

            if(kUsedSkill.SkillDamage.MaxHPRateAP != 0)
            {
                float maxHPDamage = 0;
                if (kTarget != null)
                {
                    maxHPDamage = kTarget.GetMaxHP() * kUsedSkill.SkillDamage.MaxHPRateAP;
                }

                // A MaximizeDmg of 0 or -1 means no cap is applied.
                if (kUsedSkill.SkillDamage.MaximizeDmg == 0 || kUsedSkill.SkillDamage.MaximizeDmg == -1)
                {
                    fAtkPoint += maxHPDamage;
                }
                else
                {
                    // With a cap, the whole value is clamped, not just the HP share. For example,
                    // 300 + 500 = 800 against a cap of 600 gives 600.
                    if (fAtkPoint + maxHPDamage > kUsedSkill.SkillDamage.MaximizeDmg)
                    {
                        fAtkPoint = kUsedSkill.SkillDamage.MaximizeDmg;
                    }
                    else
                    {
                        fAtkPoint += maxHPDamage; 
                    }
                }
            }
        }

        if (fAtkPoint > 0)
        {
            // The minimum-damage floor applies only to positive values, so a 0 stays 0.
            kAttacker.MakeMinumumDamage(ref fAtkPoint);
        }

        // 데미지를 받는 엔티티가 무적이면 데미지를 무효로함
        if (fAtkPoint > 0 && kTarget != null && kTarget.IsInvincible())
        {
            fAtkPoint = 0;
        }

        // A dead target always gets 0, even from damage that was already computed.
        if (kTarget != null && kTarget.IsAlive() == false)
        {
            fAtkPoint = 0;
        }

        // 여러대를 때리는 기술들
        if (kUsedSkill != null && kUsedSkill.HitTimeCount > 1)
        {
            // Splits the damage evenly: 100 over 3 hits gives 33.333 per hit.
            fAtkPoint /= kUsedSkill.HitTimeCount;
            if (kAttacker.GetCurrentHitTime() >= kUsedSkill.HitTimeCount)
            {
                // On the hit where the current hit count reaches the total, the float remainder is
                // added. For example, 33.333 % 3 = 0.333, so the last hit deals 33.667.
                fAtkPoint += (fAtkPoint % kUsedSkill.HitTimeCount);     // 나눗셈으로 인한 broken값을 마지막에서 더해줍니다.
            }
        }

        // The value is passed through BattleDebugger's CalculateDamage and converted to FixedFloat
        // and back before it is returned.
        return FixedFloat.Create(BattleDebugger.Instance.CalculateDamage(fAtkPoint)).ToFloat(); 
    }

    /// <summary>
    /// 공격 대상에 따라 기본 공격력을 변경해준다.
    /// </summary>
    protected static float CalculateTypeAtkPoint(EntitySystem.Entity kAttacker, float fAtkPoint, EntitySystem.Entity kTarget)
    {
        // A zero attack or a missing target skips the rates and is returned unchanged.
        if (fAtkPoint != 0 && kTarget != null)
        {
            switch (kTarget.EntityType)
            {
                case EntityBase.EntityType.ENT_BUILDING:
                    {
                        // The rate minus 1 is clamped to the range −0.99 to 10, so the multiplier
                        // runs from 0.01 to 11. For example, 1.2 gives ×1.2, while 0 clamps to
                        // ×0.01.
                        float fAtkRate = kAttacker.GetAPRate_Building() - 1;
                        fAtkRate = Mathf.Clamp(fAtkRate, -0.99f, 10.0f);
                        fAtkPoint *= (1 + fAtkRate);
                    }
                    break;

                case EntityBase.EntityType.ENT_SOLDIER:
                    {
                        float fAtkRate = kAttacker.GetAPRate_Soldier() - 1;
                        fAtkRate = Mathf.Clamp(fAtkRate, -0.99f, 10.0f);
                        fAtkPoint *= (1 + fAtkRate);
                    }
                    break;

                case EntityBase.EntityType.ENT_HERO:
                    {
                        float fAtkRate = kAttacker.GetAPRate_Hero() - 1;
                        fAtkRate = Mathf.Clamp(fAtkRate, -0.99f, 10.0f);
                        fAtkPoint *= (1 + fAtkRate);
                    }
                    break;

                // Any other entity type keeps the attack unchanged.
                default:
                    break;
            }
        }
        return fAtkPoint;
    }

    public static float GetPassiveAtkRate_Darren(HeroUnit kUnit)
    {
        if (kUnit == null) return 0.0f;

        // Classes below 5 get no bonus.
        if (kUnit.GetClass() < 5) return 0.0f;

        float fHpRateRev = 100 - kUnit.GetHPRate();
        // The int cast truncates before Floor. With GetHPRate at 35: 65 / 2 = 32.5, truncated to
        // 32, giving 0.32.
        float fHpRateRevCheck = (int)(fHpRateRev / 2);
        return Mathf.Floor(fHpRateRevCheck) * 0.01f;
    }

    public static float GetPassiveAtkSpeed_Makoun(HeroUnit kUnit)
    {
        if (kUnit == null) return 0.0f;

        if (kUnit.GetClass() < 5) return 0.0f;

        // Uses the same HP-based step formula as the Darren passive.
        float fHpRateRev = 100 - kUnit.GetHPRate();
        float fHpRateRevCheck = (int)(fHpRateRev / 2);
        return Mathf.Floor(fHpRateRevCheck) * 0.01f;
    }

    public static float GetPassiveAtkSpeed_Guardian(SoldierUnit kUnit)
    {
        if (kUnit == null) return 0.0f;

        // Has no class check and uses steps of 3: HP rate 10 gives 90 / 3 = 30, so 0.30.
        float fHpRateRev = 100 - kUnit.GetHPRate();
        float fHpRateRevCheck = (int)(fHpRateRev / 3);
        return Mathf.Floor(fHpRateRevCheck) * 0.01f;
    }

    public static bool IsPassiveOn_Mone(HeroUnit kUnit)
    {
        if (kUnit == null) return false;

        //2011-06-14 모네의 패시브 스킬 25~30% 발동확률 : 버프에 의해 적용됨요
        if (kUnit.GetClass() < 5) return false;

        // Returns true when the roll is 30 or below.
        int nRemainder = EntityMaster.Instance.RandomRange(0, 101);
        if (nRemainder <= 30)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static float GetPassiveAtkRate_Mone(HeroUnit kUnit)
    {
        // Class 5 and above get a fixed 0.5; lower classes get 0.
        if (kUnit.GetClass() < 5) return 0.0f;

        //2011-06-14 모네의 패시브 스킬 50% 공격력 증가 : 버프에 의해 적용됨요
        return 0.5f;
    }
    
    public static float GetPassiveMoveSpeed_Yaya(HeroUnit kUnit)
    {
        if (kUnit == null) return 0.0f;
        //2012-07-10 야야의 패시브 스킬 1%~33.33% 이동 속도 증가
        if (kUnit.GetClass() < 5) return 0.0f;

        // With HP rate 40: 60 / 3 = 20, so 0.20.
        float fHpRateRevCheck = (int)((100 - kUnit.GetHPRate()) / 3);
        return Mathf.Floor(fHpRateRevCheck) * 0.01f;
    }
    public static float GetPassiveRecovery_Wooz(HeroUnit kUnit, float fAtkPoint)
    {
        if (kUnit == null) return 0.0f;

        float fRecoveryRate = 0.0f;

        // Classes 2 to 5 map to rates from 0.01 to 0.025; any other class keeps 0, so it recovers
        // nothing. For example, class 4 with 2000 max HP recovers 40.
        if (kUnit.GetClass() == 2)
        {
            fRecoveryRate = 0.01f;  //유랑자의 패시브 스킬 1% 회복 증가
        }
        else
        if (kUnit.GetClass() == 3)
        {
            fRecoveryRate = 0.015f; //무투사의 패시브 스킬 1.5% 회복 증가
        }
        else
        if (kUnit.GetClass() == 4)
        {
            fRecoveryRate = 0.02f; //방랑자의 패시브 스킬 2% 회복 증가
        }
        else
        if (kUnit.GetClass() == 5)
        {
            fRecoveryRate = 0.025f; //기사의 패시브 스킬 2.5% 회복 증가
        }

        //2012-07-10 파티 전체가 아닌 우츠 자신만 회복량 증가
        return fRecoveryRate * kUnit.GetMaxHP();
    }

    //2012-06-20 할라의 보석.
    public static float GetGemAtkPoint_Khala(HeroUnit kUnit)
    {
        // Classes below 5 get 1.0; class 5 and above get 2.0.
        if (kUnit.GetClass() < 5)
            return 1.0f;

        return 2.0f;
    }
    //2012-06-20 타노의 보석.
    public static float GetGemHPAmount_Tano(HeroUnit kUnit)
    {
        // Returns 1.0 below class 5 and 1.5 otherwise. The attack and defense variants below
        // follow the same rule.
        if (kUnit.GetClass() < 5)
            return 1.0f;

        return 1.5f;
    }
    public static float GetGemAtkPoint_Tano(HeroUnit kUnit)
    {
        if (kUnit.GetClass() < 5)
            return 1.0f;

        return 1.5f;
    }
    public static float GetGemDefPoint_Tano(HeroUnit kUnit)
    {
        if (kUnit.GetClass() < 5)
            return 1.0f;

        return 1.5f;
    }

    //2012-07-15 파누의 보석
    public static float GetCooltimeReduce_Pan(HeroUnit kUnit)
    {
        // Returns 0 below class 5 and 1 otherwise.
        if (kUnit.GetClass() < 5)
            return 0.0f;

        return 1.0f;
    }
    //2012-07-15 베르디의 보석
    public static float GetCooltimeReduce_Verdi(HeroUnit kUnit)
    {
        // The threshold is reversed here: class 2 and above get 1.0, and only classes below 2 get
        // 0.
        if (kUnit.GetClass() >= 2)
            return 1.0f;

        return 0.0f;
    }
}
