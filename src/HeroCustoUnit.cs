/*
 * Adds two extra base skills to a hero, loading any of their missing effect assets before base
 * setup. While any buff from a configured index list is active, GetRandomBaseSkill picks one of
 * these two at random instead of the usual base skills. SettingSkill fills both from the hero's
 * table entry, and MakeAnimationLists adds their clips and casting sounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroCustoUnit : HeroUnit
{
	public Skill BaseSkill3;
	public Skill BaseSkill4;

	public	List<int>	ChangeBuffIndexes = new List<int>();
	
	/// <summary>
	/// Indexes of zero or below are skipped; the first listed buff found active returns true at
	/// once.
	/// </summary>
	private bool IsNeedToChangeBaseSkill()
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
	
	/// <summary>
	/// Fills only asset references that are still null, loading each from its stored path, so
	/// anything already assigned is kept.
	/// </summary>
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
	
	protected override void Awake2()
	{
		WriteSkillPath(ref BaseSkill3);
		WriteSkillPath(ref BaseSkill4);
		
		base.Awake2();
		
		// A skill joins SkillList only if it has an animation clip.
		if (BaseSkill3.Clip != null)
			SkillList.Add(BaseSkill3);
		
		if (BaseSkill4.Clip != null)
			SkillList.Add(BaseSkill4);
		
		BaseSkill3.IsBaseSkill = true;
		EntityMaster.Instance.CalculateBulletHeight(ref BaseSkill3, OwnerTransform);
		BaseSkill4.IsBaseSkill = true;
		EntityMaster.Instance.CalculateBulletHeight(ref BaseSkill4, OwnerTransform);
	}
	
	protected override void SettingSkill()
	{
		base.SettingSkill();
		EntityMaster.SetEntitySkill(GetHeroSkill().BaseSkill, GetName(), ref BaseSkill3);
		EntityMaster.SetEntitySkill(GetHeroSkill().BaseSkill, GetName(), ref BaseSkill4);
	}
	
	public override void MakeAnimationLists(ref List<AniAndSndClip> kClipLists)
	{
		base.MakeAnimationLists(ref kClipLists);
		
		if (BaseSkill3.Clip != null && BaseSkill3.SkillCastingEffect != null)
			kClipLists.Add( new AniAndSndClip(BaseSkill3.Clip, BaseSkill3.SkillCastingEffect.Clip) );
		
		if (BaseSkill4.Clip != null && BaseSkill4.SkillCastingEffect != null)
			kClipLists.Add( new AniAndSndClip(BaseSkill4.Clip, BaseSkill4.SkillCastingEffect.Clip) );
	}
	
	public override Skill GetRandomBaseSkill()
    {
		if (IsNeedToChangeBaseSkill())
		{
			// Random.Range with int bounds excludes the upper one, so the result is 0 or 1 and
			// each skill is picked with even odds.
			bool bChange = (Random.Range(0, 2) == 1) ?  true : false;

			if (bChange)
			{
				return BaseSkill3;
			}
			else
			{
				return BaseSkill4;
			}
		}
		else
		{
			// Without the buff, the second base skill is used only when enabled and it has a clip;
			// otherwise the first.
			if (IsUseBaseSkill2 && BaseSkill2.Clip != null)
				return BaseSkill2;
		}
		
		return BaseSkill;
	}
}
