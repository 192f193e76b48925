/*
 * Holds three buff lists, town, attacker and defender, in one instance that survives scene loads.
 * SetEntityPassiveSkill registers or removes an entity's passive skills: battle passives go to the
 * list for its team and other non-display skills go to the town list. ApplyBuffs later copies the
 * team's battle list onto an entity, Update2 ticks all three lists each logic frame, and
 * ClearBattleBuffs empties the two battle lists after a map game. The stat getters read the
 * multiplier totals of the team's battle list.
 */
using TBL;
using UnityEngine;

public class GlobalBuffManager : MonoBehaviour
{
	/// <summary>
	/// Set either by Awake or by the Instance getter.
	/// </summary>
	private static GlobalBuffManager mInstance = null;
	public static GlobalBuffManager Instance
	{
		get
		{
			// Lookup order is the cached instance, then any instance already in the scene, then a
			// new copy of the prefab loaded through BundleResources.
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(GlobalBuffManager)) as GlobalBuffManager;
				if (mInstance == null)
				{
					GameObject globalbuff = Instantiate(BundleResources.Load("Prefab/Global/GlobalBuffManager")) as GameObject;
					globalbuff.name = "GlobalBuffManager";
					mInstance = globalbuff.GetComponent<GlobalBuffManager>();
					DontDestroyOnLoad(mInstance.gameObject);
				}
			}
			return mInstance;
		}
	}

	/// <summary>
	/// The town list is reset only in Awake, so town buffs outlast ClearBattleBuffs while attack
	/// and defence lists do not.
	/// </summary>
	BuffManager TownBuffList = new BuffManager();
	BuffManager AttackBuffList = new BuffManager();
	BuffManager DefenceBuffList = new BuffManager();

	void Awake()
	{
		// The mInstance == this case covers an object the getter found before its own Awake ran;
		// any other second instance destroys its whole GameObject.
		if(mInstance == null || mInstance == this) {
			mInstance = this;
			DontDestroyOnLoad(gameObject);

			TownBuffList.Initialize(null, true);
			AttackBuffList.Initialize(null, true);
			DefenceBuffList.Initialize(null, true);
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// 맵 게임이 끝나면 호출되서 버프 초기화를 함
	/// </summary>
	public void ClearBattleBuffs()
	{
		AttackBuffList.Initialize(null, true);
		DefenceBuffList.Initialize(null, true);
	}

	/// <summary>
	/// All three lists are ticked with the same frame number and delta time, town first.
	/// </summary>
	public void Update2(int CurFrame, float DeltaTime)
	{
		TownBuffList.LogicUpdate(CurFrame, DeltaTime);
		AttackBuffList.LogicUpdate(CurFrame, DeltaTime);
		DefenceBuffList.LogicUpdate(CurFrame, DeltaTime);
	}

	/// <summary>
	/// Any team other than Defender takes the attacker buffs.
	/// </summary>
	public void ApplyBuffs(EntitySystem.Entity kEntity)
	{
		if(kEntity.Team == TeamType.Defender) {
			ApplyDefenderBuffs(kEntity);
		} else {
			ApplyAttackerBuffs(kEntity);
		}
	}

	void ApplyAttackerBuffs(EntitySystem.Entity kEntity)
	{
		bool bApply = true;
		// 버프 적용
		for (int i = 0; i < AttackBuffList.BuffList.Count; ++i) {
			BuffActive kBuff            = AttackBuffList.BuffList[i];

			bApply = true;
			EntitySystem.Entity kGiverEntity = EntityMaster.Instance.GetEntityByDBKey(kBuff.GiverIndex.get());
			// A plain buff whose giver can't be found is treated as given by the entity itself.
			if (kGiverEntity == null) kGiverEntity = kEntity;

			// If the entity is outside the area and is its own giver, the buff is still added but
			// with ApplySelf false; for another giver it is skipped. For example, a missing giver
			// makes the giver the entity, so an out-of-area buff is attached, not dropped.
			if (kEntity.IsInsideBuffArea(kBuff, kEntity) == false) {
				if (kGiverEntity == kEntity) {
					bApply = false;
				} else {
					continue;
				}
			}

			// Remaining seconds are truncated to whole seconds.
			BuffActive BuffInfo = kEntity.BuffList.AddBuff(kBuff.GiverIndex.get(), kBuff.Index.get(), (int)kBuff.RemainSec.get(), 0);
			if (BuffInfo != null) {
				BuffInfo.IsPassive  = true;
				BuffInfo.ApplySelf  = bApply;
			}
		}

		// 스킬버프 적용
		for (int i = 0; i < AttackBuffList.SkillBuffList.Count; ++i) {
			SkillBuffActive BuffInfo    = AttackBuffList.SkillBuffList[i];

			bApply = true;
			EntitySystem.Entity kGiverEntity = EntityMaster.Instance.GetEntityByDBKey(BuffInfo.GiverIndex.get());
			// Unlike plain buffs, a skill buff with no live giver is skipped, and its area check
			// runs on the giver rather than the entity.
			if (kGiverEntity == null) {
				continue;
			}

			if (kGiverEntity.IsInsideSkillBuffArea(BuffInfo, kEntity) == false) {
				if (kGiverEntity == kEntity) {
					bApply = false;
				} else {
					continue;
				}
			}
			
			// Conditional skills are added as trigger buffs, the rest as plain skill buffs; either
			// way IsPassive is true only when the entity is its own giver.
			if (BuffInfo.SkillConditionalInfo != null &&
				BuffInfo.SkillConditionalInfo.IsConditionalActivation > 0) {
				SkillBuffActive kBuffActive = kEntity.BuffList.AddTriggerSkillBuff(kGiverEntity.UniqueKey, BuffInfo.Index.get(), (int)BuffInfo.RemainSec.get(), null);
				if(kBuffActive != null) {
					kBuffActive.ApplySelf = bApply;
					kBuffActive.IsPassive = (kGiverEntity.UniqueKey == kEntity.UniqueKey)? true : false;
				}
			} else {
				SkillBuffActive kBuffActive = kEntity.BuffList.AddSkillBuff(kGiverEntity.UniqueKey, BuffInfo.Index.get(), (int)BuffInfo.RemainSec.get(), null, false);
				if(kBuffActive != null) {
					kBuffActive.ApplySelf = bApply;
					kBuffActive.IsPassive = (kGiverEntity.UniqueKey == kEntity.UniqueKey)? true : false;
				}
			}
		}

		// Runs once after both loops, so it sees every buff added here.
		kEntity.ResetHP();
	}

	/// <summary>
	/// AddBuff and AddTownBuff only forward to this delegate and store nothing in the lists; with
	/// no listener they do nothing.
	/// </summary>
	public delegate void OnAddBuff(int iBuffIndex, float fRemainSec);
	public OnAddBuff onAddBuff;

	public void AddBuff(int iBuffIndex, float fRemainSec)
	{
		if(onAddBuff != null) {
			onAddBuff(iBuffIndex, fRemainSec);
		}
	}

	public void AddTownBuff(int iBuffIndex, float fRemainSec)
	{
		if(onAddBuff != null) {
			onAddBuff(iBuffIndex, fRemainSec);
		}
	}

	public delegate void OnRemoveBuff(int iBuffIndex);
	public OnRemoveBuff onRemoveBuff;

	public void RemoveBuff(int iBuffIndex)
	{
		if (onRemoveBuff != null) {
			onRemoveBuff(iBuffIndex);
		}
	}

	/// <summary>
	/// Same steps as ApplyAttackerBuffs, reading DefenceBuffList.
	/// </summary>
	void ApplyDefenderBuffs(EntitySystem.Entity kEntity)
	{
		bool bApply = true;
		// 버프 적용
		for (int i = 0; i < DefenceBuffList.BuffList.Count; ++i) {
			BuffActive kBuff = DefenceBuffList.BuffList[i];

			bApply = true;
			EntitySystem.Entity kGiverEntity = EntityMaster.Instance.GetEntityByDBKey(kBuff.GiverIndex.get());
			if (kGiverEntity == null) kGiverEntity = kEntity;

			if (kEntity.IsInsideBuffArea(kBuff, kEntity) == false) {
				if (kGiverEntity == kEntity) {
					bApply = false;
				} else {
					continue;
				}
			}

			BuffActive BuffInfo = kEntity.BuffList.AddBuff(kBuff.GiverIndex.get(), kBuff.Index.get(), (int)kBuff.RemainSec.get(), 0);
			if (BuffInfo != null) {
				BuffInfo.IsPassive = true;
				BuffInfo.ApplySelf = bApply;
			}
		}

		// 스킬버프 적용
		for (int i = 0; i < DefenceBuffList.SkillBuffList.Count; ++i) {
			SkillBuffActive BuffInfo = DefenceBuffList.SkillBuffList[i];

			bApply = true;
			EntitySystem.Entity kGiverEntity = EntityMaster.Instance.GetEntityByDBKey(BuffInfo.GiverIndex.get());
			if (kGiverEntity == null) {
				continue;
			}

			if (kGiverEntity.IsInsideSkillBuffArea(BuffInfo, kEntity) == false) {
				if (kGiverEntity == kEntity) {
					bApply = false;
				} else {
					continue;
				}
			}
			
			if (BuffInfo.SkillConditionalInfo != null &&
				BuffInfo.SkillConditionalInfo.IsConditionalActivation > 0) {
				SkillBuffActive kBuffActive = kEntity.BuffList.AddTriggerSkillBuff(kGiverEntity.UniqueKey, BuffInfo.Index.get(), (int)BuffInfo.RemainSec.get(), null);
				if(kBuffActive != null) {
					kBuffActive.ApplySelf = bApply;
					kBuffActive.IsPassive = (kGiverEntity.UniqueKey == kEntity.UniqueKey)? true : false;
				}
			} else {
				SkillBuffActive kBuffActive = kEntity.BuffList.AddSkillBuff(kGiverEntity.UniqueKey, BuffInfo.Index.get(), (int)BuffInfo.RemainSec.get(), null, false);
				if(kBuffActive != null) {
					kBuffActive.ApplySelf = bApply;
					kBuffActive.IsPassive = (kGiverEntity.UniqueKey == kEntity.UniqueKey)? true : false;
				}
			}
		}
		kEntity.ResetHP();
	}


	public void SetEntityPassiveSkill(EntitySystem.Entity kEntity, bool bAdd)
	{
		// A hero returns after its hero skills; the soldier branch does not return, so the gimmick
		// and building checks still run after it. A gimmick uses its gimmick passive only when
		// CalculateGlobalPassive is set; otherwise it can still match the DefaultBuilding check.
		if (kEntity == null) {
			return;
		}

		HeroUnit kHero = kEntity as HeroUnit;
		if (kHero != null) {
			SetHeroPassiveSkill(kEntity, kHero.GetHeroSkill(), bAdd);
			return;
		}

		SoldierUnit kSoldier = kEntity as SoldierUnit;
		if (kSoldier != null) {
			SetSoldierPassiveSkill(kEntity, kSoldier, bAdd);
		}

		GimmickBuilding kGimmick = kEntity as GimmickBuilding;
		if (kGimmick != null && kGimmick.CalculateGlobalPassive) {
			SetGimmickPassiveSkill(kGimmick, kGimmick.GetSkill(), bAdd);
			return;
		}

		DefaultBuilding kBuilding = kEntity as DefaultBuilding;
		if (kBuilding != null) {
			SetBuildingPassiveSkill(kBuilding, kBuilding.GetSkill(), bAdd);
			return;
		}
	}

	void SetHeroPassiveSkill(EntitySystem.Entity kEntity, TBL.WD_Hero.HeroSkill.Values kHeroSkill, bool bAdd)
	{
		if (kHeroSkill == null) {
			return;
		}

		_SetPassiveSkill(kEntity, kHeroSkill.PassiveSkill_1, bAdd);
		_SetPassiveSkill(kEntity, kHeroSkill.PassiveSkill_2, bAdd);
	}

	void SetSoldierPassiveSkill(EntitySystem.Entity kEntity, SoldierUnit kSoldier, bool bAdd)
	{
		if (kSoldier == null) {
			return;
		}

		// GetSoldierSkill is called once per slot and its result is used without a null check.
		_SetPassiveSkill(kEntity, kSoldier.GetSoldierSkill().PassiveSkill_1, bAdd);
		_SetPassiveSkill(kEntity, kSoldier.GetSoldierSkill().PassiveSkill_2, bAdd);
		_SetPassiveSkill(kEntity, kSoldier.GetSoldierSkill().PassiveSkill_3, bAdd);
	}

	void SetBuildingPassiveSkill(EntitySystem.Entity kEntity, TBL.WD_Building.BuildingSkill.Values kBuildingSkill, bool bAdd)
	{
		if (kBuildingSkill == null) {
			return;
		}

		// The base skill and both extra skill slots are all offered; only non-display skill types
		// are stored.
		_SetPassiveSkill(kEntity, kBuildingSkill.BaseSkill_Index, bAdd);
		_SetPassiveSkill(kEntity, kBuildingSkill.Skill_Indexs1, bAdd);
		_SetPassiveSkill(kEntity, kBuildingSkill.Skill_Indexs2, bAdd);
	}

	void SetGimmickPassiveSkill(EntitySystem.Entity kEntity, TBL.WD_Building.BuildingSkill.Values kBuildingSkill, bool bAdd)
	{
		if (kBuildingSkill == null) return;

		_SetPassiveSkill(kEntity, kBuildingSkill.Skill_Gimmick_Passive, bAdd);
	}

	void _SetPassiveSkill(EntitySystem.Entity kEntity, int iSkillIndex, bool bAdd)
	{
		// An index of zero or below marks an empty slot.
		if (iSkillIndex <= 0) {
			return;
		}

		TBL.WD_Skill.SkillBase.Values kSkillBase = TableManager.GetSkillBase(iSkillIndex);
		if (kSkillBase == null) {
			return;
		}

		// Enum.Parse throws if the table's SkillType text is not a SKILL_TYPE name.
		WD_Define.SKILL_TYPE SkillType = (WD_Define.SKILL_TYPE)System.Enum.Parse(typeof(WD_Define.SKILL_TYPE), kSkillBase.SkillType);
		if (SkillType == WD_Define.SKILL_TYPE.ST_DISPLAY) {
			return;
		}

		if (SkillType == WD_Define.SKILL_TYPE.ST_BATTLE_PASSIVE) {
			// Every team other than Attacker goes to the defence list; removal is by skill index
			// alone, without the giver.
			if(kEntity.Team == TeamType.Attacker) {
				if(bAdd) {
					AttackBuffList.AddSkillBuff(kEntity.UniqueKey, iSkillIndex, 0, null, true);
				} else {
					AttackBuffList.DelBuff(iSkillIndex);
				}
			} else {
				if(bAdd) {
					DefenceBuffList.AddSkillBuff(kEntity.UniqueKey, iSkillIndex, 0, null, true);
				} else {
					DefenceBuffList.DelBuff(iSkillIndex);
				}
			}
		} else {
			if(bAdd) {
				TownBuffList.AddSkillBuff(kEntity.UniqueKey, iSkillIndex, 0, null, true);
			} else {
				TownBuffList.DelBuff(iSkillIndex);
			}
		}
	}

	public void SetAttackerDefenderBuff()
	{
	}

	public void SetKeeperBuffLists()
	{
		//서버에서 SetKeeperBuffLists()가 넘어오는 가칭,또는 수비수,공격수도 포함 버프 리스트
		for (int i = 0; i < NetBattleData.Instance.m_KeeperBuffList.elementVector.Count; ++i) {
			DefenceBuffList.AddBuff(0, NetBattleData.Instance.m_KeeperBuffList.elementVector[i], -1, 0);
		}
	}

	public float GetMoveSpeed(TeamType Team)
	{
		// Defender reads the defence list and every other team reads the attack list; the same
		// rule holds for the getters below.
		if(Team == TeamType.Defender) {
			return DefenceBuffList.GetMoveSpeed();
		}
		return AttackBuffList.GetMoveSpeed();
	}
	public float GetAttackSpeed(TeamType Team)
	{
		if (Team == TeamType.Defender) {
			return DefenceBuffList.GetAttackSpeed();
		}
		return AttackBuffList.GetAttackSpeed();
	}
	public float GetAttackPoint(TeamType Team)
	{
		if (Team == TeamType.Defender) {
			return DefenceBuffList.GetAttackPoint();
		}
		return AttackBuffList.GetAttackPoint();
	}
	public float GetDefencePoint(TeamType Team)
	{
		if (Team == TeamType.Defender) {
			return DefenceBuffList.GetDefencePoint();
		}
		return AttackBuffList.GetDefencePoint();
	}
	public float GetMulHP(TeamType Team)
	{
		if (Team == TeamType.Defender) {
			return DefenceBuffList.GetMulHP();
		}
		return AttackBuffList.GetMulHP();
	}
}
