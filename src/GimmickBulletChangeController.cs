/*
 * Swaps the bullet, skill-start effect and hit effect prefabs of the DefenceBuilding on the same
 * object while a buff or skill buff whose index is in BuffIndexes is added, and restores the
 * prefabs captured in Awake when such a buff is removed. Awake needs the building's BaseSkill and
 * both effect holders to exist already. A replacement field left null leaves that prefab alone on
 * both add and remove. After one removal the component destroys itself, so it handles a single add
 * and remove cycle.
 */
using System.Collections.Generic;
using UnityEngine;

public class GimmickBulletChangeController : MonoBehaviour
{
	public GameObject BulletPrefab;
	public GameObject SkillStartEffect;
	public GameObject HitEffect;

	/// <summary>
	/// Originals are read in Awake, before any swap, so removal can put them back.
	/// </summary>
	private GameObject OriginBullet;
	private GameObject OriginSkillStart;
	private GameObject OriginHit;

	private DefenceBuilding TargetBuilding;
	/// <summary>
	/// Indexes compared against both plain and skill buff indexes; with an empty list no buff
	/// triggers a swap.
	/// </summary>
	public List<int> BuffIndexes = new List<int>();


	void Awake()
	{
		TargetBuilding = GetComponent<DefenceBuilding>();
		OriginBullet = TargetBuilding.BaseSkill.Bullet;
		OriginSkillStart = TargetBuilding.BaseSkill.SkillStartEffect.Prefab;
		OriginHit = TargetBuilding.BaseSkill.HitEffect.Prefab;

		TargetBuilding.onAddBuff += new EntitySystem.Entity.OnBuff(OnAddBuff);
		TargetBuilding.onDelBuff += new EntitySystem.Entity.OnBuff(OnDelBuff);
		TargetBuilding.onAddSkillBuff += new EntitySystem.Entity.OnSkillBuff(OnAddSkillBuff);
		TargetBuilding.onDelSkillBuff += new EntitySystem.Entity.OnSkillBuff(OnDelSkillBuff);
	}

	void OnDestroy()
	{
		// Removal works with fresh delegate instances because delegates built from the same method
		// and target compare equal.
		TargetBuilding.onAddBuff -= new EntitySystem.Entity.OnBuff(OnAddBuff);
		TargetBuilding.onDelBuff -= new EntitySystem.Entity.OnBuff(OnDelBuff);
		TargetBuilding.onAddSkillBuff -= new EntitySystem.Entity.OnSkillBuff(OnAddSkillBuff);
		TargetBuilding.onDelSkillBuff -= new EntitySystem.Entity.OnSkillBuff(OnDelSkillBuff);
	}

	public void OnAddBuff(BuffActive kInfo)
	{
		if (BuffIndexes.Contains(kInfo.Index.get()) == false) {
			return;
		}
		if (BulletPrefab != null) {
			TargetBuilding.BaseSkill.Bullet = BulletPrefab;
		}
		if (SkillStartEffect != null) {
			TargetBuilding.BaseSkill.SkillStartEffect.Prefab = SkillStartEffect;
		}
		if (HitEffect != null) {
			TargetBuilding.BaseSkill.HitEffect.Prefab = HitEffect;
		}
	}

	public void OnDelBuff(BuffActive kInfo)
	{
		if (BuffIndexes.Contains(kInfo.Index.get()) == false) {
			return;
		}
		// Only slots that were replaced are restored, so a slot this component never touched keeps
		// whatever value it has now.
		if (BulletPrefab != null) {
			TargetBuilding.BaseSkill.Bullet = OriginBullet;
		}
		if (SkillStartEffect != null) {
			TargetBuilding.BaseSkill.SkillStartEffect.Prefab = OriginSkillStart;
		}
		if (HitEffect != null) {
			TargetBuilding.BaseSkill.HitEffect.Prefab = OriginHit;
		}
		// Destroys only this component, not the building, and OnDestroy then unsubscribes the four
		// handlers.
		Destroy(this);
	}

	public void OnAddSkillBuff(SkillBuffActive kInfo)
	{
		if (BuffIndexes.Contains(kInfo.Index.get()) == false) {
			return;
		}
		if (BulletPrefab != null) {
			TargetBuilding.BaseSkill.Bullet = BulletPrefab;
		}
		if (SkillStartEffect != null) {
			TargetBuilding.BaseSkill.SkillStartEffect.Prefab = SkillStartEffect;
		}
		if (HitEffect != null) {
			TargetBuilding.BaseSkill.HitEffect.Prefab = HitEffect;
		}
	}

	public void OnDelSkillBuff(SkillBuffActive kInfo)
	{
		if (BuffIndexes.Contains(kInfo.Index.get()) == false) {
			return;
		}

		if (BulletPrefab != null) {
			TargetBuilding.BaseSkill.Bullet = OriginBullet;
		}
		if (SkillStartEffect != null) {
			TargetBuilding.BaseSkill.SkillStartEffect.Prefab = OriginSkillStart;
		}
		if (HitEffect != null) {
			TargetBuilding.BaseSkill.HitEffect.Prefab = OriginHit;
		}
		Destroy(this);
	}
}
