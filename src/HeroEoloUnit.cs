/*
 * Defines the illusion settings and a hero unit that runs either as the real hero or as an
 * illusion copy, chosen by IsIllusion. An illusion counts down IllusionRemainTime in Update2 and
 * switches to the death state when it runs out. Its defence and health are scaled by the settings,
 * and it ignores selection marks. When the real hero dies, every unit in kIllusions has its HP set
 * to 0. While any listed buff is active the third base skill is chosen, and while the buff
 * matching Skill02's index is on, all three base skills use a special hit shake, restored on
 * removal.
 */
using UnityEngine;
using EntitySystem;
using System;
using System.Collections.Generic;

/// <summary>
/// The multipliers default to 1, so unchanged values keep base stats; Mul_AP is returned by
/// GetIllusionAPMulRate, and Mul_DP and Mul_HP scale defence and health.
/// </summary>
[System.Serializable]
public class EoloIllusionInfo
{
	public float	DestroyTime;

	public GameObject prefab;
	public GameObject Effect_Illusion;// set effect hide

	public int	IllusionCnt_1 = 1;

	public float	Mul_AP = 1.0f;
	public float	Mul_DP = 1.0f;
	public float	Mul_HP = 1.0f;
	
}

public class HeroEoloUnit : HeroUnit
{
	public Skill			BaseSkill3;			///< 에로의 3번째 기본 기술.
	public ScreenShakeType	SpecialSkillHitShake;	///< 에로가 분신으로 변했을때 사용하는 흔들림.
	
	private float mAtkRate;
	
	/// <summary>
	/// Hit shake values saved when the Skill02 buff is added and written back when it is removed.
	/// </summary>
	private ScreenShakeType	OriginSkillScale1;
	private ScreenShakeType	OriginSkillScale2;
	private ScreenShakeType	OriginSkillScale3;
	
	
	public int SkillIndex;

	public	EoloIllusionInfo	Illusion;
	public List<int>	ChangeBuffIndexes = new List<int>();
	
	/// <summary>
	/// Units that SoldierDeath kills along with the real hero; ClearIllusions empties it only on a
	/// non-illusion.
	/// </summary>
	private List<HeroEoloUnit>	kIllusions	= new List<HeroEoloUnit>();
	private float mIllusionIdleTime = 1.0f;
	
	//--------------------------------------------------
	public override float GetHoldingTime() 
	{ 
		if (IsIllusion)
		{
			float fHolding = mIllusionIdleTime;
			mIllusionIdleTime = 0.0f;
			return fHolding;
		}

		return 0.0f;
	}
	
	/// <summary>
	/// Indexes of zero or below are skipped; the first listed buff found active returns true.
	/// </summary>
	private	bool	IsNeedToChangeBaseSkill()
	{
		for (int i = 0 ; i < ChangeBuffIndexes.Count ; ++i)
		{
			if (0 < ChangeBuffIndexes[i])
			{
				if (BuffList.GetSkillBuff(ChangeBuffIndexes[i]) != null)
					return true;
			}
		}

		return false;
	}

	//--------------------------------------------------
	public override void EnterDeathState()
	{			
		// Illusion must be assigned, as it is used directly; its effect is hidden before base
		// death handling.
		if(Illusion.Effect_Illusion!= null)
			Illusion.Effect_Illusion.SetActive(false);
		
		base.EnterDeathState();	
	}

	//--------------------------------------------------
	private void WriteSkillPath(ref Skill kSkill)
	{
		if (kSkill.SkillStartEffect.Prefab == null)
			kSkill.SkillStartEffect.Prefab = BundleResources.Load(kSkill.SkillStartEffect.Prefab_path) as GameObject;

		if (kSkill.SkillStartEffect.Clip == null)
			kSkill.SkillStartEffect.Clip = BundleResources.Load(kSkill.SkillStartEffect.Clip_path) as AudioClip;

		if (kSkill.SkillCastingEffect.Prefab == null)
			kSkill.SkillCastingEffect.Prefab = BundleResources.Load(kSkill.SkillCastingEffect.Prefab_path) as GameObject;

		if (kSkill.SkillCastingEffect.Clip == null)
			kSkill.SkillCastingEffect.Clip = BundleResources.Load(kSkill.SkillCastingEffect.Clip_path) as AudioClip;

		if (kSkill.SkillEndEffect.Prefab == null)
			kSkill.SkillEndEffect.Prefab = BundleResources.Load(kSkill.SkillEndEffect.Prefab_path) as GameObject;

		if (kSkill.SkillEndEffect.Clip == null)
			kSkill.SkillEndEffect.Clip = BundleResources.Load(kSkill.SkillEndEffect.Clip_path) as AudioClip;

		if (kSkill.HitEffect.Prefab == null)
			kSkill.HitEffect.Prefab = BundleResources.Load(kSkill.HitEffect.Prefab_path) as GameObject;

		if (kSkill.HitEffect.Clip == null)
			kSkill.HitEffect.Clip = BundleResources.Load(kSkill.HitEffect.Clip_path) as AudioClip;

		if (kSkill.Bullet == null)
			kSkill.Bullet = BundleResources.Load(kSkill.Bullet_path) as GameObject;
	}

	//--------------------------------------------------
	protected override void Awake2()
	{
		WriteSkillPath(ref BaseSkill3);
		
		base.Awake2();

		if (BaseSkill3.Clip != null)
			SkillList.Add(BaseSkill3);

		BaseSkill3.IsBaseSkill = true;

		EntityMaster.Instance.CalculateBulletHeight(ref BaseSkill3, OwnerTransform);
	}

	//--------------------------------------------------

	protected override void SettingSkill()
	{ 
		base.SettingSkill();

		EntityMaster.SetEntitySkill(GetHeroSkill().BaseSkill, GetName(), ref BaseSkill3);
	}

	protected override void Update2(int CurFrame , float fDeltaTime)
	{
		base.Update2(CurFrame, fDeltaTime);

		if(IsIllusion == false)	//  분신이 아니면 돌리지 않음
			return;

		// A negative value means the countdown is not running, so an expired illusion is skipped.
		if(IllusionRemainTime < 0.0f)
			return;

		IllusionRemainTime -= fDeltaTime;

		// Setting -1 after the switch makes the death state fire only once; with 0.5 left and a
		// 0.6 step, 0.5 becomes -0.1, death is entered and the value becomes -1.
		if(IllusionRemainTime <= 0.0f)
		{
			SetCurrentState(mStateDeath, true);
			IllusionRemainTime = -1.0f;
		}
	}

	//--------------------------------------------------
	public override bool IsEntityDie()
	{
		if(IsIllusion == false)
			return false;

		return !IsAlive();
	}

	public override void	OffSelectMark()
	{
		if (IsIllusion)
			return;

		base.OffSelectMark();	
	}

	public override void OnSelectMark()
	{
		if (IsIllusion)
			return;

		base.OnSelectMark();
	}

	public override float GetIllusionAPMulRate()
	{
		if (IsIllusion)
			return Illusion.Mul_AP;

		return base.GetIllusionAPMulRate();
	}

	public override float GetDefPoint()
	{
		float fDP = base.GetDefPoint();

		if (IsIllusion)
			fDP *= Illusion.Mul_DP;

		// Applies to every unit, not just illusions; base 10 with Mul_DP 0.05 gives 0.5, raised to
		// 1.
		if (fDP < 1)
			fDP = 1;

		return fDP;
	}

	public override int GetMaxHP()
	{
		int nHP = base.GetMaxHP();

		if (IsIllusion)
		{
			// The cast truncates, so 105 HP at 0.5 becomes 52, not 53.
			nHP = (int)(nHP*Illusion.Mul_HP);
		}
		return nHP;
	}

	private void	ClearIllusions()
	{
		if (IsIllusion == true)
			return;

		kIllusions.Clear();
	}
	//--------------------------------------------------
	public override void MakeAnimationLists(ref List<AniAndSndClip> kClipLists)
	{
		base.MakeAnimationLists(ref kClipLists);

		if (BaseSkill3.Clip != null && BaseSkill3.SkillCastingEffect != null)
		{
			kClipLists.Add( new AniAndSndClip(BaseSkill3.Clip, BaseSkill3.SkillCastingEffect.Clip) );
		}
	}

	//--------------------------------------------------
	public override void SoldierDeath()
	{
		// Illusions stop after base handling; only the real hero kills its copies.
		base.SoldierDeath();

		if (IsIllusion == true)
			return;
		
		for (int i = 0, count = kIllusions.Count; i < count; ++i)
		{
			kIllusions[i].SetCurHP(0);
		}
	}

	//--------------------------------------------------
	public override Skill GetRandomBaseSkill()
	{
		// The third skill outranks the second, which is used only when enabled and it has a clip.
		if (IsNeedToChangeBaseSkill())
		{
			return BaseSkill3;
		}
		else
		{
			if (IsUseBaseSkill2 && BaseSkill2.Clip != null)
				return BaseSkill2;
		}
		
		return BaseSkill;
	}

	//--------------------------------------------------
	public override void OnAddSkillBuff(SkillBuffActive kInfo, bool bCreateEffect)
	{
		base.OnAddSkillBuff(kInfo, bCreateEffect);
		
		// Originals are saved before overwriting so the removal handler can restore them.
		if (kInfo.Index.get() == Skill02.SkillIndex)
		{
			OriginSkillScale1 = BaseSkill.HitShakeScaleType;
			OriginSkillScale2 = BaseSkill2.HitShakeScaleType;
			OriginSkillScale3 = BaseSkill3.HitShakeScaleType;
			
			BaseSkill.HitShakeScaleType		= SpecialSkillHitShake;
			BaseSkill2.HitShakeScaleType	= SpecialSkillHitShake;
			BaseSkill3.HitShakeScaleType	= SpecialSkillHitShake;
		}
	}

	//--------------------------------------------------
	public override void OnDelSkillBuff(SkillBuffActive kInfo)
	{
		base.OnDelSkillBuff(kInfo);
		
		if (kInfo.Index.get() == Skill02.SkillIndex)
		{
			BaseSkill.HitShakeScaleType		= OriginSkillScale1;
			BaseSkill2.HitShakeScaleType	= OriginSkillScale2;
			BaseSkill3.HitShakeScaleType	= OriginSkillScale3;
		}
	}
}
