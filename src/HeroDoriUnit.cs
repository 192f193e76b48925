/*
 * Adds a third base skill that replaces the normal base skills while any buff from a configured
 * list is active. Awake2 loads its missing assets and subscribes two handlers to the unit's buff
 * add and remove events. Those handlers keep UseBaseSkill3 up to date, and GetRandomBaseSkill
 * reads it. SettingSkill fills the skill from the hero's table entry, and MakeAnimationLists adds
 * its clip and casting sound.
 */
using UnityEngine;

using System.Collections.Generic;
using EntitySystem;

public class HeroDoriUnit : HeroUnit
{
	public	Skill	BaseSkill3;				///< 도리의 3번째 기본 기술.
	private	bool	UseBaseSkill3 = false;	///< 도리의 어떤 기술을 사용하도록 결정지을 플래그.

	public List<int> SkillChangeBuffIndexes = new List<int>();	//3번째 스킬로 변경해주는 버프 인덱스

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

		// The skill joins SkillList only when it has an animation clip.
		if (BaseSkill3.Clip != null)
			SkillList.Add(BaseSkill3);

		BaseSkill3.IsBaseSkill = true;

		// Inside this class these handlers are the only code that changes UseBaseSkill3; without
		// them the third skill is never chosen.
		onAddSkillBuff += AddSkillBuff;
		onDelSkillBuff += DelSkillBuff;
		
		EntityMaster.Instance.CalculateBulletHeight(ref BaseSkill3, OwnerTransform);
	}

	public void AddSkillBuff(SkillBuffActive kInfo)
	{
		// Any listed index turns the flag on; buffs not in the list leave it as it is.
		if (SkillChangeBuffIndexes.Contains(kInfo.Index.get()))
		{
			UseBaseSkill3 = true;
		}
	}

	/// <summary>
	/// Removing a listed buff clears the flag only when no other listed buff is still active. The
	/// removed buff has already left the buff list, and a refresh also raises the add event, so
	/// the list is asked rather than the events counted.
	/// </summary>
	public void DelSkillBuff(SkillBuffActive kInfo)
	{
		if (SkillChangeBuffIndexes.Contains(kInfo.Index.get()))
		{
			UseBaseSkill3 = false;
			// With list {A, B}, removing A while B is still active leaves the flag true.
			foreach (int iBuffIndex in SkillChangeBuffIndexes)
			{
				if (BuffList.GetSkillBuff(iBuffIndex) != null)
					UseBaseSkill3 = true;
			}
		}
	}
	
	//--------------------------------------------------
	public override Skill GetRandomBaseSkill()
	{
		// The flag outranks the second base skill, which is used only when enabled and it has a
		// clip.
		if (UseBaseSkill3)
		{
			return BaseSkill3;
		}

		if (IsUseBaseSkill2 && BaseSkill2.Clip != null)
			return BaseSkill2;

		return BaseSkill;
	}

	//--------------------------------------------------
	public override void MakeAnimationLists(ref List<AniAndSndClip> kClipLists)
	{
		base.MakeAnimationLists(ref kClipLists);

		// SkillCastingEffect is used directly here, so it must not be null.
		kClipLists.Add( new AniAndSndClip(BaseSkill3.Clip, BaseSkill3.SkillCastingEffect.Clip) );
	}

	//--------------------------------------------------
	protected override void SettingSkill()
	{
		base.SettingSkill();

		// Uses the same table entry and name as the base skill setup.
		EntityMaster.SetEntitySkill(GetHeroSkill().BaseSkill, GetName(), ref BaseSkill3);
	}
}
