/*
 * Drives the in-battle HUD: Awake2 builds three attacker and three defender hero widgets, and the
 * other hero methods fan selection, damage, cooldown and trigger events out to all of them. Update
 * recomputes the destroy rate every frame and feeds the mode-specific sliders, labels and skill
 * triggers. Player actions become local calls in single-test, PvE, defence PvE and tutorial modes.
 * In the other modes they go out as CBS_PVP_USER_CONTROL_REQ packets through AsyncSocket.
 * ReqBattleEnd picks a per-mode result request, and ProcessedGameEnd keeps that to one submission
 * until an error handler clears it. Awake2 must run before any method that indexes AttackerHeros
 * or DefenderHeros, and SettingTotalHP must run before Update divides by DefenderTotalHP.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TBL;
using WD_GuildStruct;
using WD_Struct;
using StageTemplate;
using EntitySystem;

public class NewBattleUI_InBattle : MonoBehaviour
{
	// Singleton ( Temporary Solution )
	public static NewBattleUI_InBattle Instance
	{
		// Resolves through NewBattleMaster rather than a static field, so it returns null whenever
		// the master is absent. Callers such as OnClickUseHeroSkill and UseDefenceSkill
		// dereference it without a check.
		get
		{
			if (NewBattleMaster.Instance == null)
				return null;

			// Returns whichever instance the master holds in Inst_InBattle; this object does not
			// register itself there.
			return NewBattleMaster.Instance.Inst_InBattle;
		}
	}

	// Hero Death Effect
	public NewBattle_HeroDeathInfoView Ctrl_HeroDeathEffect;

	// Rent Hero Alert
	public UICheckbox Check_RentHeroInfo;
	/// <summary>
	/// Filled from Check_RentHeroInfo by OnEnable2 or Start2 and stays null until one of them runs.
	/// It shows the rent-hero friend data and is hidden right after setup.
	/// </summary>
	RentHeroListItem kRentHeroInfo = null;

	// Controller
	[System.NonSerialized]
	[HideInInspector]
	public DefenceBuilding SelectedBuilding;

	/// <summary>
	/// Set to the first attacker hero by SettingHeroControllers and by OnSelectHero; cleared by
	/// OffAllSelectHero and OnEnable2. ReqAttackEnemy and ReqMovePoint fall back to it when no hero
	/// is passed, and GetCurrentHeroSkillIndex requires a skill's owner to equal it.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public HeroUnit SelectedHero;

	/// <summary>
	/// Fallback controller for GetCurrentHeroSkillIndex when that method is passed null.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public SkillController SelectedSkill;

	/// <summary>
	/// Set by OnClickRuntimeSoldierItem and the SelectDebugSpecialTeam methods; cleared by
	/// OffAllRuntimeSoldierItem.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public NewBattle_RuntimeSoldierItem SelectedRuntimeSoldier;

	#region HP

	// attacker hp infomation
	int AttackerTotalHP;

	// defender hp infomation
	int DefenderTotalHP;

	// attacker damage
	int AttackerDamage;

	// defender damage
	int DefenderDamage;

	/// <summary>
	/// Guild war only: false until Update's first trigger call, which passes the whole destroy rate
	/// instead of a frame-to-frame difference. Awake2 resets it, OnEnable2 does not.
	/// </summary>
	bool bGuildWarFirstCheck;
	#endregion

	/// <summary>
	/// Once-only guard for ReqBattleEnd and the result requests. Each per-mode branch sets it after
	/// starting its request, and the request error handlers set it back to false so the end can be
	/// retried.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public bool ProcessedGameEnd;

	/// <summary>
	/// Only reset to false in OnEnable2 within this class.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public bool ProcessedEnterTutorialStage;

	/// <summary>
	/// Mirrors the rent-hero checkbox via OnClickRentHero. CheckSpawnRentHero does nothing while it
	/// is false and clears it after a spawn attempt, so each tick of the box allows at most one
	/// spawn.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public bool IsCheckedRentHero;

	// Is Received Battle Result From Server
	[System.NonSerialized]
	[HideInInspector]
	public bool DidReceivedBattleResult;

	// Help ? Effect for change bullets position
	public Transform Bullets;

	// AIArea Indicator For Statue
	public GameObject Prefab_AIAreaForStatue;

	// PvE Destroy Rate
	public GameObject Panel_PvEDestroyRate;
	public UILabel Label_PvEDestroyRate;

	#region Hero

	// Attacker Hero Controllers
	public List<HeroController> AttackerHeros = new List<HeroController>();

	// Defender Hero Controllers
	public List<HeroController> DefenderHeros = new List<HeroController>();

	// 업적 보상 획득 영웅
	
	[System.NonSerialized]
	[HideInInspector]
	public int FirstStageClearBonusHeroIndex = 0;
	
	/// <summary>
	/// Used with FirstStageClearBonusHeroIndex: when that index is above zero, the stage-result ACK
	/// adds this identity to the user's hero list with that index.
	/// </summary>
	public long FirstStageClearBonusHeroIdentity = 0;
	
	/// <summary>
	/// Parent of the three attacker hero widgets built in Awake2. OnEnable2 and Start2 hide it, and
	/// ChangePlayer toggles it against DefenderUI.
	/// </summary>
	public Transform AttackerUI;

	/// <summary>
	/// Parent of the three defender skill widgets. It is shown and hidden together with
	/// DefenderUI_SP.
	/// </summary>
	public Transform DefenderUI;

	public UnityEngine.GameObject SelectedSprite;

	public GameObject SkillStract;

	public GameObject CoolTimeOver;

	public GameObject ButtonAdd;

	/// <summary>
	/// Ground ring that follows a hero and shows its current skill range. CheckHeroAttackArea sizes
	/// it, and skill use or the followed hero's death hides it.
	/// </summary>
	public CharAttackArea charAttackArea;

	// Sub Skill Effect
	GameObject Obj_DefenceSkill_1;
	/// <summary>
	/// Obj_DefenceSkill_1 to _3 keep the defender widget GameObjects for slots 0 to 2, so the
	/// Debug_SelectDefenceSkill shortcuts can reach their first skill controller.
	/// </summary>
	GameObject Obj_DefenceSkill_2;
	GameObject Obj_DefenceSkill_3;
	/// <summary>
	/// Defender skill-gauge panel. It is shown only in ChangePlayer's defender branch and hidden by
	/// OnEnable2 and Start2.
	/// </summary>
	public Transform DefenderUI_SP;

	// Main-Defender Gauge UI(SP)
	public NewBattleProgressDefenderSP ProgressDefenderSP;

	// Mark Skill Range
	public GameObject[] Prefab_MarkSkillAreas;

	// DefenceSkill Range
	public GameObject[] Prefab_HeroSkillIndicators;

	// Before Security Target
	long BeforeSecurityTargetDBKey = 0;
	#endregion

	public GameObject Prefab_HeroIndicatorEffect;

	/// <summary>
	/// Attacker auto-mode toggle. OnChangeAutoMode sets it when asked, and
	/// ReqChangeAttackerHeroAutoMode sets it back to the opposite value if sending fails.
	/// </summary>
	public UICheckbox Check_AttackerAuto;

	/// <summary>
	/// Defender auto-mode toggle. Wherever this class sets it, it is forced back to unchecked when
	/// GlobalData.bDefenceHeroControl is false.
	/// </summary>
	public UICheckbox Check_DefenderAuto;

	// RuntimeSoldier Container
	public GameObject Inst_RuntimeSoldierParent;

	// RuntimeSoldier Instance
	// 0 ~ 2
	public NewBattle_RuntimeSoldierItem[] Inst_RuntimeSoldiers;

	// Runtime Summon Infomation
	List<RuntimeSoldierGenerateInfo> mRuntimeSummonInfo = new List<RuntimeSoldierGenerateInfo>();

	// Balloon Prefabs
	public GameObject[] Prefab_Balloons;

	// Balloon Target Position SpriteRenderer Prefab
	public GameObject Prefab_BalloonTargetPos;

	// PvE Kill Unit Rate
	// Defence Skill Area Slider
	public UISlider Slider_KillUnitRate;
	/// <summary>
	/// In defence PvE, Update writes the table string 350002603 followed by the whole-number kill
	/// rate and a percent sign.
	/// </summary>
	public UILabel Label_KillUnitRate;
	/// <summary>
	/// In defence PvE its value is 1 minus the destroy rate divided by the stage's DestroyRate, so
	/// it empties as destruction nears the stage limit.
	/// </summary>
	public UISlider Slider_DestroyRateDefencePvE;
	/// <summary>
	/// Receives exactly the same value as Slider_DestroyRateDefencePvE.
	/// </summary>
	public UISlider Slider_DestroyRateDefencePvEHide;

	// Skill Trigger For DestroyRate
	public GameObject Prefab_SkillTriggerEffect_DestroyRate;

	// Skill Trigger For MyUnitDeath
	public GameObject Prefab_SkillTriggerEffect_MyUnitDeath;
	
	// Skill Trigger For CoolTime
	public GameObject Prefab_SkillTriggerEffect_CoolTime;
	
	public Transform Trans_ParentSkillTriggerEffect;
	
	// Instantiate Skill Trigger Effects
	public Transform[] TopLeftPos;
	public Transform[] BottomLeftPos;
	public Transform[] TopRightPos;

	// Destroy Rate Slider
	public UISlider Slider_DestroyRateGuildWar;
	public GameObject Obj_TotalDestroyRate;
	public GameObject Obj_MyDestroyRate;
	/// <summary>
	/// Update activates it only when GetGuildWarRewardBonusRate returns more than zero for the
	/// current stage rate.
	/// </summary>
	public GameObject Obj_GuildWarBonus;
	public UILabel Label_TotalDestroyRateGuildWar;
	public UILabel Label_MyDestroyRateGuildWar;
	public UILabel Label_BonusPercentGuildWar;

	// Hide Env Object While BeforeGameStart
	public List<GameObject> Stage02_EventObj_Effect = new List<GameObject>(); 
	public List<GameObject> Stage03_EventObj_Effect = new List<GameObject>(); 
	public List<GameObject> Stage04_EventObj_Effect = new List<GameObject>(); 
	
	// Hide Env Object While BeforeGameStart
	public List<EnvObj_EffectNode> Stage02_EventObj_EffectPath = new List<EnvObj_EffectNode>(); 
	public List<EnvObj_EffectNode> Stage03_EventObj_EffectPath = new List<EnvObj_EffectNode>(); 
	public List<EnvObj_EffectNode> Stage04_EventObj_EffectPath = new List<EnvObj_EffectNode>(); 
	
	/// <summary>
	/// Built inactive by MakeGuildWarObj in Awake2; CreateGuildwarEnvObj later activates fixed
	/// entries by stage number.
	/// </summary>
	public List<EnvObj_EffectNode> GuildWar_EventObj_2 = new List<EnvObj_EffectNode>(); 
	public List<EnvObj_EffectNode> GuildWar_EventObj_3 = new List<EnvObj_EffectNode>(); 
	public List<EnvObj_EffectNode> GuildWar_EventObj_4 = new List<EnvObj_EffectNode>(); 
	public List<EnvObj_EffectNode> GuildWar_EventObj_5 = new List<EnvObj_EffectNode>(); 

	// Initialize When First Instantiate Object
	public void Awake2()
	{
		// Every indicator starts hidden here; the mode-specific code in Update and elsewhere makes
		// the relevant ones visible.
		if(Slider_KillUnitRate != null)
			Slider_KillUnitRate.gameObject.SetActive(false);
		
		if(Label_KillUnitRate != null)
			Label_KillUnitRate.text = string.Empty;

		// Default Deactivate
		if (Inst_RuntimeSoldierParent != null)
			Inst_RuntimeSoldierParent.SetActive(false);

		if (Slider_DestroyRateDefencePvE != null)
			Slider_DestroyRateDefencePvE.gameObject.SetActive(false);
		if (Slider_DestroyRateDefencePvEHide != null)
			Slider_DestroyRateDefencePvEHide.gameObject.SetActive(false);

		if (Slider_DestroyRateGuildWar != null)
			Slider_DestroyRateGuildWar.gameObject.SetActive(false);

		// reset RuntimeSoldierItem
		for (int i = 0; i < Inst_RuntimeSoldiers.Length; i++)
		{
			// Null entries in the inspector array are skipped, both here and in the other
			// runtime-soldier loops that check for null.
			if (Inst_RuntimeSoldiers[i] != null)
				Inst_RuntimeSoldiers[i].gameObject.SetActive(false);
		}

		#region Hero Controller

		// The stored control preference only picks the attacker prefab and its spacing. A value of
		// 0 uses AttackerHeroItem with a 160-unit step; any other value uses AttackerHeroItem2
		// with a 240-unit step. The defender prefab and layout are the same in both branches.
		if (GlobalData.Instance.m_PlayerPrefs_BattleControl == 0)
		{
			// 0:Normal, 1:T1
			GameObject pAttackHeroPrefab = BundleResources.Load("Prefab/GUI/Battle/AttackerHeroItem") as GameObject;
			GameObject pDefenseHeroPrefab = BundleResources.Load("Prefab/GUI/Battle/DefenderHeroItem") as GameObject;
			
			// Exactly three slots are built. Slot i ties together AttackerHeros[i],
			// DefenderHeros[i], Prefab_MarkSkillAreas[i] and Prefab_HeroSkillIndicators[i], so
			// both prefab arrays need at least three entries. ClearHeroControllers and
			// SettingHeroControllers index 0 to 2 on the same assumption.
			for (int i = 0; i < 3; ++i)
			{
				GameObject pAttacker = Instantiate(pAttackHeroPrefab) as GameObject;
				// The parent is assigned before localScale and localPosition, so the values set
				// next are relative to AttackerUI.
				pAttacker.transform.parent = AttackerUI;
				pAttacker.transform.localScale = Vector3.one;
				// With i = 0, 1, 2 this gives x = -200, -40 and 120, all at y -30.
				pAttacker.transform.localPosition = new Vector3(-200 + i * 160, -30, 0);
				
				HeroController AttackController = pAttacker.GetComponent<HeroController>();
				AttackerHeros.Add(AttackController);
				
				GameObject pDefender = Instantiate(pDefenseHeroPrefab) as GameObject;
				pDefender.transform.parent = DefenderUI;
				pDefender.transform.localScale = Vector3.one;
				
				// Records each defender widget by slot for the debug defence-skill shortcuts.
				switch (i)
				{
				case 0:
					Obj_DefenceSkill_1 = pDefender;
					break;
					
				case 1:
					Obj_DefenceSkill_2 = pDefender;
					break;
					
				case 2:
					Obj_DefenceSkill_3 = pDefender;
					break;
				}
				
				// Defender widgets sit at x = -100, 0 and 100, y 110.
				pDefender.transform.localPosition = new Vector3(-100 + i * 100, 110, 0);
				
				HeroController DefenseController = pDefender.GetComponent<HeroController>();
				DefenderHeros.Add(DefenseController);
				
				// Attacker and defender widgets in the same slot share the same range and
				// indicator prefabs.
				AttackController.Prefab_MarkSkillArea = Prefab_MarkSkillAreas[i];
				DefenseController.Prefab_MarkSkillArea = Prefab_MarkSkillAreas[i];
				
				AttackController.Prefab_HeroSkillIndicator = Prefab_HeroSkillIndicators[i];
				DefenseController.Prefab_HeroSkillIndicator = Prefab_HeroSkillIndicators[i];
				
				// Hands both skill controllers of each attacker slot to BattleDebugger, which must
				// already exist at this point.
				switch (i)
				{
				case 0:
					BattleDebugger.Instance.Obj_Hero1_Skill1 = AttackController.Ctrl_Skill_1.gameObject;
					BattleDebugger.Instance.Obj_Hero1_Skill2 = AttackController.Ctrl_Skill_2.gameObject;
					break;
					
				case 1:
					BattleDebugger.Instance.Obj_Hero2_Skill1 = AttackController.Ctrl_Skill_1.gameObject;
					BattleDebugger.Instance.Obj_Hero2_Skill2 = AttackController.Ctrl_Skill_2.gameObject;
					break;
					
				case 2:
					BattleDebugger.Instance.Obj_Hero3_Skill1 = AttackController.Ctrl_Skill_1.gameObject;
					BattleDebugger.Instance.Obj_Hero3_Skill2 = AttackController.Ctrl_Skill_2.gameObject;
					break;
				}
			}
		}
		else
		{
			GameObject pAttackHeroPrefab = BundleResources.Load("Prefab/GUI/Battle/AttackerHeroItem2") as GameObject;
			GameObject pDefenseHeroPrefab = BundleResources.Load("Prefab/GUI/Battle/DefenderHeroItem") as GameObject;
			
			for (int i = 0; i < 3; ++i)
			{
				GameObject pAttacker = Instantiate(pAttackHeroPrefab) as GameObject;
				pAttacker.transform.parent = AttackerUI;
				pAttacker.transform.localScale = Vector3.one;
				// With i = 0, 1, 2 this gives x = -410, -170 and 70.
				pAttacker.transform.localPosition = new Vector3(-410 + i * 240, -30, 0);
				
				HeroController AttackController = pAttacker.GetComponent<HeroController>();
				AttackerHeros.Add(AttackController);
				
				GameObject pDefender = Instantiate(pDefenseHeroPrefab) as GameObject;
				pDefender.transform.parent = DefenderUI;
				pDefender.transform.localScale = Vector3.one;
				
				switch (i)
				{
				case 0:
					Obj_DefenceSkill_1 = pDefender;
					break;
					
				case 1:
					Obj_DefenceSkill_2 = pDefender;
					break;
					
				case 2:
					Obj_DefenceSkill_3 = pDefender;
					break;
				}
				
				pDefender.transform.localPosition = new Vector3(-100 + i * 100, 110, 0);
				
				HeroController DefenseController = pDefender.GetComponent<HeroController>();
				DefenderHeros.Add(DefenseController);
				
				AttackController.Prefab_MarkSkillArea = Prefab_MarkSkillAreas[i];
				DefenseController.Prefab_MarkSkillArea = Prefab_MarkSkillAreas[i];
				
				AttackController.Prefab_HeroSkillIndicator = Prefab_HeroSkillIndicators[i];
				DefenseController.Prefab_HeroSkillIndicator = Prefab_HeroSkillIndicators[i];
				
				switch (i)
				{
				case 0:
					BattleDebugger.Instance.Obj_Hero1_Skill1 = AttackController.Ctrl_Skill_1.gameObject;
					BattleDebugger.Instance.Obj_Hero1_Skill2 = AttackController.Ctrl_Skill_2.gameObject;
					break;
					
				case 1:
					BattleDebugger.Instance.Obj_Hero2_Skill1 = AttackController.Ctrl_Skill_1.gameObject;
					BattleDebugger.Instance.Obj_Hero2_Skill2 = AttackController.Ctrl_Skill_2.gameObject;
					break;
					
				case 2:
					BattleDebugger.Instance.Obj_Hero3_Skill1 = AttackController.Ctrl_Skill_1.gameObject;
					BattleDebugger.Instance.Obj_Hero3_Skill2 = AttackController.Ctrl_Skill_2.gameObject;
					break;
				}
			}
		}

		#endregion
		
		#region Guild War
		// Guild-war decorations for stages 2 to 5 are all created up front and left inactive until
		// CreateGuildwarEnvObj picks a set.
		MakeGuildWarObj(GuildWar_EventObj_2);
		MakeGuildWarObj(GuildWar_EventObj_3);
		MakeGuildWarObj(GuildWar_EventObj_4);
		MakeGuildWarObj(GuildWar_EventObj_5);
		#endregion
		
		#region Env Objects
		
		// Each list of effect paths is turned into hidden scene clones collected in the matching
		// Effect list.
		MakeEnvObjEffects(ref Stage02_EventObj_EffectPath, ref Stage02_EventObj_Effect);
		MakeEnvObjEffects(ref Stage03_EventObj_EffectPath, ref Stage03_EventObj_Effect);
		MakeEnvObjEffects(ref Stage04_EventObj_EffectPath, ref Stage04_EventObj_Effect);

		#endregion

		// Resets the guild-war first-trigger flag so the first destroy-rate trigger sends the
		// whole value again.
		bGuildWarFirstCheck = false;
	}
	
	
	/// <summary>
	/// Activates prebuilt guild-war decorations for stage 2, 3, 4 or 5; other values do nothing.
	/// Stage 5 uses entries 0 to 3 and the others use 0 and 1, so those lists need that many
	/// entries with InstanceObj already created by MakeGuildWarObj.
	/// </summary>
	public void CreateGuildwarEnvObj(int STAGE)
	{
		if(STAGE == 2){
			GuildWar_EventObj_2[0].InstanceObj.SetActive(true);
			GuildWar_EventObj_2[1].InstanceObj.SetActive(true);
		}
		if(STAGE == 3){
			GuildWar_EventObj_3[0].InstanceObj.SetActive(true);
			GuildWar_EventObj_3[1].InstanceObj.SetActive(true);
		}
		if(STAGE == 4){
			GuildWar_EventObj_4[0].InstanceObj.SetActive(true);
			GuildWar_EventObj_4[1].InstanceObj.SetActive(true);
		}
		if(STAGE == 5){
			GuildWar_EventObj_5[0].InstanceObj.SetActive(true);
			GuildWar_EventObj_5[1].InstanceObj.SetActive(true);
			GuildWar_EventObj_5[2].InstanceObj.SetActive(true);
			GuildWar_EventObj_5[3].InstanceObj.SetActive(true);
		}
	}
		
	/// <summary>
	/// Here InstanceObj holds the scene instance itself, so a node that already has one is left
	/// alone and repeated calls do not duplicate it.
	/// </summary>
	void MakeGuildWarObj(List<EnvObj_EffectNode> effectList)
	{
		foreach(EnvObj_EffectNode data in effectList)
		{
			// The prefab is loaded for every node, including nodes whose instance already exists.
			GameObject obj = BundleResources.Load(data.Path) as GameObject;
			if(data.InstanceObj == null)
			{
				data.InstanceObj = Instantiate(obj) as GameObject;
				data.InstanceObj.transform.parent		= data.TargetNode;
				data.InstanceObj.transform.localPosition		= data.LocalPos;
				data.InstanceObj.transform.localScale			= data.LocalScale;
				data.InstanceObj.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Unlike MakeGuildWarObj, InstanceObj here caches the loaded prefab, not a scene copy. Every
	/// call appends fresh inactive clones to kTarget, so calling it twice doubles the list. The ref
	/// keywords do not change behaviour because neither list is reassigned.
	/// </summary>
	void MakeEnvObjEffects(ref List<EnvObj_EffectNode> kList, ref List<GameObject> kTarget)
	{
		foreach(EnvObj_EffectNode data in kList)
		{
			// The prefab is loaded only once per node and reused on later calls.
			if (data.InstanceObj == null)
				data.InstanceObj = BundleResources.Load(data.Path) as GameObject;

			// A path that fails to load adds nothing to kTarget, so kTarget can be shorter than
			// kList.
			if (data.InstanceObj != null)
			{
				GameObject obj = Instantiate(data.InstanceObj) as GameObject;
				obj.transform.parent = data.TargetNode;
				obj.transform.localPosition = data.LocalPos;
				obj.transform.localScale = data.LocalScale;
				obj.SetActive (false);
				kTarget.Add (obj);
			}
		}
	}
	
	// Is Existed Runtime Unit
	public bool IsExistRuntimeUnit()
	{
		// Returns true at the first visible item whose owned count is at least its UnitCount. For
		// example, UnitCount 5 with 7 owned gives true; with 4 owned it moves on to the next item.
		for (int i = 0; i < Inst_RuntimeSoldiers.Length; i++)
		{
			// is not a test
			if (NetBattleData.Instance.IsSingleTest() == false)
			{
				// Outside single test, items 1 and 2 are ignored until their contents unlock; item
				// 0 has no such check.
				if (i == 1 && TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_2_LOCKOFF_LEVEL) == false)
					continue;

				if (i == 2 && TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_3_LOCKOFF_LEVEL) == false)
					continue;
			}

			if (Inst_RuntimeSoldiers[i] != null && Inst_RuntimeSoldiers[i].gameObject.activeSelf)
			{
				int iCurCount = UserDataManager.Instance.GetSoldierCount(Inst_RuntimeSoldiers[i].UnitIndex, true);
				if (iCurCount >= Inst_RuntimeSoldiers[i].UnitCount)
					return true;
			}
		}

		return false;
	}
	
	// Used When Deactivated UI
	public void OnEnable2()
	{
		// Setup here runs only in the merged town-battle scene outside the battle tutorial. Start2
		// returns early under exactly that condition, so only one of the two performs this setup.
		if (GlobalData.Instance.IsUseMergeTownBattleScene == true && GlobalData.Instance.IsBattleTutorial == false)
		{
			if (NewBattle_DestroyRate.Instance != null)
			{
				NewBattle_DestroyRate.Instance.gameObject.SetActive (false);
			}

			if (Check_AttackerAuto != null)
			{
				// Attacker auto-mode starts checked; defender auto-mode follows the global
				// defence-hero-control flag.
				Check_AttackerAuto.Set (true);
			}

			if (Check_DefenderAuto != null)
			{
				Check_DefenderAuto.Set (GlobalData.Instance.bDefenceHeroControl);
			}

			if (Ctrl_HeroDeathEffect != null)
			{
				Ctrl_HeroDeathEffect.Initialize ();
				Ctrl_HeroDeathEffect.gameObject.SetActive (false);
			}

			if (charAttackArea != null)
			{
				charAttackArea.gameObject.SetActive (false);
				charAttackArea.SetTargetTransform (null);
			}
			
			if (Slider_KillUnitRate != null)
				Slider_KillUnitRate.gameObject.SetActive (false);
			if (Slider_DestroyRateDefencePvE != null)
				Slider_DestroyRateDefencePvE.gameObject.SetActive (false);
			if (Slider_DestroyRateDefencePvEHide != null)
				Slider_DestroyRateDefencePvEHide.gameObject.SetActive (false);

			if (Slider_DestroyRateGuildWar != null)
				Slider_DestroyRateGuildWar.gameObject.SetActive (false);

			if (Label_KillUnitRate != null)
				Label_KillUnitRate.text = string.Empty;

			// Clears selections and the per-battle HP and damage totals. DefenderTotalHP is then
			// zero, so SettingTotalHP must run again before Update divides by it.
			SelectedBuilding = null;
			SelectedHero = null;
			SelectedSkill = null;
			DidReceivedBattleResult = false;

			AttackerTotalHP = 0;
			DefenderTotalHP = 0;
			AttackerDamage = 0;
			DefenderDamage = 0;
			ProcessedGameEnd = false;
			ProcessedEnterTutorialStage = false;
			IsCheckedRentHero = false;

			if (Ctrl_HeroDeathEffect != null)
			{
				// Initialize HeroDeathEffect View
				Ctrl_HeroDeathEffect.Initialize ();
			}

			if (Panel_PvEDestroyRate != null)
			{
				Panel_PvEDestroyRate.SetActive (false);
			}
			
			// Test Code
			if (BattleDebugger.Instance != null)
			{
				BattleDebugger.Instance.Test_InitRentHero ();
			}
			
			// Set rentHero Listitem Component
			kRentHeroInfo = Check_RentHeroInfo.GetComponent<RentHeroListItem> ();
			
			// Uncheck Rent Check UI
			if (Check_RentHeroInfo.isChecked)
			{
				// Unticks the rent checkbox so IsCheckedRentHero and the box agree at the start of
				// a battle.
				Check_RentHeroInfo.isChecked = false;
			}
			
			// Setting Data(Virtual)
			if (NetBattleData.Instance.IsSingleTest () || NetBattleData.Instance.IsNetPvEType () 
			    || NetBattleData.Instance.IsNetDefencePvEType())
			{
				// Rent-hero data is filled only for single test, PvE and defence PvE. The item is
				// hidden right after either way.
				kRentHeroInfo.SettingData (UserDataManager.Instance.RentHeroFriendInfo);
			}

			// The hero bars and auto toggles are hidden here and stay hidden until other code
			// shows them.
			kRentHeroInfo.gameObject.SetActive (false);

			AttackerUI.gameObject.SetActive (false);
			DefenderUI.gameObject.SetActive (false);
			DefenderUI_SP.gameObject.SetActive (false);

			Check_AttackerAuto.gameObject.SetActive (false);
			Check_DefenderAuto.gameObject.SetActive (false);
		}
	}
	
	// Show Effect For PvE DestroyRate
	public void ShowEffectPvEDestroyRate()
	{
		// Both the show and off methods do nothing without the panel or outside PvE.
		if (Panel_PvEDestroyRate == null)
			return;

		if (NetBattleData.Instance.IsNetPvEType() == false)
			return;

		Panel_PvEDestroyRate.SetActive (true);

		// Every tweener in the panel's children is reset and then played, so the effect starts
		// over from the beginning on each call.
		UITweener[] Tweens = Panel_PvEDestroyRate.GetComponentsInChildren<UITweener>();
		foreach (UITweener tween in Tweens)
		{
			tween.Reset ();
			tween.Play (true);
		}
	}
	
	// Off Effect For PvE DestroyRate
	public void OffEffectPvEDestroyRate()
	{
		if (Panel_PvEDestroyRate == null)
			return;

		if (NetBattleData.Instance.IsNetPvEType() == false)
			return;

		Panel_PvEDestroyRate.SetActive (false);
	}

	/// <summary>
	/// Non-merged counterpart of OnEnable2. It expects NewBattle_DestroyRate, BattleDebugger and
	/// Check_RentHeroInfo to exist, and it fills rent data for tutorial defence where OnEnable2
	/// uses defence PvE.
	/// </summary>
	public void Start2()
	{
		if (GlobalData.Instance.IsUseMergeTownBattleScene == true && GlobalData.Instance.IsBattleTutorial == false)
		{
			return;
		}

		NewBattle_DestroyRate.Instance.gameObject.SetActive (false);

		if (Panel_PvEDestroyRate != null)
		{
			Panel_PvEDestroyRate.SetActive (false);
		}
		
		// Test Code
		BattleDebugger.Instance.Test_InitRentHero ();
		
		// Set rentHero Listitem Component
		kRentHeroInfo = Check_RentHeroInfo.GetComponent<RentHeroListItem> ();
		
		// Setting Data(Virtual)
		if (NetBattleData.Instance.IsSingleTest () || NetBattleData.Instance.IsNetPvEType () 
		    || NetBattleData.Instance.IsTutorialDefence ())
		{
			kRentHeroInfo.SettingData (UserDataManager.Instance.RentHeroFriendInfo);
		}

		kRentHeroInfo.gameObject.SetActive (false);

		AttackerUI.gameObject.SetActive (false);
		DefenderUI.gameObject.SetActive (false);
		DefenderUI_SP.gameObject.SetActive (false);

		Check_AttackerAuto.gameObject.SetActive (false);
		Check_DefenderAuto.gameObject.SetActive (false);

		// The realtime-PvP icons are hidden only in the standalone battle scene.
		if (GlobalData.Instance.IsUseMergeTownBattleScene == false)
		{
			NewBattleUI_Base.Instance.MyUserInfo.ShowRealtimeIcon (false);
			NewBattleUI_Base.Instance.EnemyUserInfo.ShowRealtimeIcon (false);
			NewBattleUI_Base.Instance.Obj_RealtimePvP.gameObject.SetActive (false);
		}
	}
	
	// Process Hero Controller After Use Skill
	public bool ProcessAfterUsedSkill(HeroUnit kOwnerHero, int iSkillIndex)
	{
		// A skill counts as special when its need row exists and its TriggerType is not "-". The
		// count is taken before the controller lookup, so it rises even when this method returns
		// false, and it is later reported as m_nSpecialSkillCnt in result packets.
		TBL.WD_Skill.SkillNeed.Values SkillNeed = TableManager.GetSkillNeed(iSkillIndex);
		if (SkillNeed != null && SkillNeed.TriggerType != "-")
		{
			NetBattleData.Instance.SpecialSkillUseCount++;
		}

		SkillController kController = GetSkillController(kOwnerHero, iSkillIndex);
		if (kController == null)
		{
			return false;
		}

		// The controller runs its own post-use handling before the range ring is turned off.
		kController.ProcessAfterUsedSkill();
		
		// Turn Off AttackArea
		kOwnerHero.currentSkillDistance = 0;

		// Deactivate CharAttackArea
		charAttackArea.gameObject.SetActive(false);
		charAttackArea.SetTargetTransform(null);

		return true;
	}
	
	// Setting Total HP
	public void SettingTotalHP(int AttackerHP, int DefenderHP)
	{
		// Totals taken at battle start. Update uses DefenderTotalHP as the divisor for the destroy
		// rate; AttackerTotalHP is only stored and reset in this class.
		AttackerTotalHP = AttackerHP;
		DefenderTotalHP = DefenderHP;
	}

	/// <summary>
	/// Per-tick step: every attacker widget and then every defender widget gets the frame number
	/// and delta, and after that the queued runtime drops advance.
	/// </summary>
	public void LogicUpdate(int CurFrame, float DeltaTime)
	{
		for (int i = 0; i < AttackerHeros.Count; ++i)
		{
			AttackerHeros[i].LogicUpdate(CurFrame, DeltaTime);
		}
		for (int i = 0; i < DefenderHeros.Count; ++i)
		{
			DefenderHeros[i].LogicUpdate(CurFrame, DeltaTime);
		}
		
		// RuntimeSummon Queue
		for (int i = mRuntimeSummonInfo.Count - 1; i >= 0; i--)
		{
			// The queue is walked from the end because CheckRuntimeSummonInfo can remove the entry
			// being visited; going backwards keeps the remaining lower indexes valid.
			CheckRuntimeSummonInfo (mRuntimeSummonInfo [i], DeltaTime);
		}
	}
	
	// Check RuntimeSummon Queue
	void CheckRuntimeSummonInfo(RuntimeSoldierGenerateInfo kInfo, float fDeltaTime)
	{
		// Counts down one entry and spawns at most one placement when it reaches zero. With spawn
		// time 2, interval 0.5 and three placements, units appear at 2.5, 3.0 and 3.5 seconds, and
		// the entry is removed after the third.
		kInfo.GeneratorableTime -= fDeltaTime;
		if (kInfo.GeneratorableTime <= 0)
		{
			// An entry whose placement list is already empty is dropped without spawning anything.
			if (kInfo.mPlaceList.Count <= 0)
			{
				mRuntimeSummonInfo.Remove (kInfo);
				return;
			}

			// Placement
			SoldierPlaceInfo kPlaceInfo = kInfo.mPlaceList [0];
			// A null placement is skipped but still consumed, so it uses up one interval.
			if (kPlaceInfo != null)
				NewBattleUI_BattleSetting.Instance.OnSoldierGeneration (kPlaceInfo,
				                                                   	true,
					                                                kInfo.mTeam == TeamType.Attacker ? true : false);
			
			// The head placement is removed even when it was null.
			kInfo.mPlaceList.RemoveAt (0);
			if (kInfo.mPlaceList.Count <= 0)
			{
				mRuntimeSummonInfo.Remove (kInfo);
			}
			else
			{
				// The timer restarts from the spawn interval, not from the leftover negative time,
				// so any overshoot is dropped.
				kInfo.GeneratorableTime = BattleDataManager.Instance.RuntimeSoldierSpawnInterval;
			}
		}
	}

	/// <summary>
	/// Sets IsEventMoveOrAttack on the owner hero of every widget on both sides; widgets without a
	/// hero are skipped.
	/// </summary>
	public void SetControlEventFlag(bool bFlag)
	{
		#region Hero

		for (int i = 0; i < AttackerHeros.Count; ++i)
		{
			if (AttackerHeros[i] != null && AttackerHeros[i].OwnerHero != null)
			{
				AttackerHeros[i].OwnerHero.IsEventMoveOrAttack = bFlag;
			}
		}
		
		for (int i = 0; i < DefenderHeros.Count; ++i)
		{
			if (DefenderHeros[i] != null && DefenderHeros[i].OwnerHero != null)
			{
				DefenderHeros[i].OwnerHero.IsEventMoveOrAttack = bFlag;
			}
		}
		
		#endregion
	}

	#region Hero

	/// <summary>
	/// Each attacker widget decides for itself how to react to the selected hero.
	/// </summary>
	public void OnSelectAttackerHero(HeroUnit kHero)
	{
		for (int i = 0; i < AttackerHeros.Count; ++i)
		{
			AttackerHeros[i].OnSelectEntityHero(kHero);
		}
	}
	
	// Force Change To Defender
	void ChangePlayer(GameObject kObject)
	{
		// Swaps control sides based on whether the attacker UI is showing. The defender auto
		// toggle stays hidden in both branches, and EntityMaster is told which team is now treated
		// as the enemy.
		if (AttackerUI.gameObject.activeSelf)
		{
			AttackerUI.gameObject.SetActive(false);
			Check_AttackerAuto.gameObject.SetActive(false);
			DefenderUI.gameObject.SetActive(true);
			DefenderUI_SP.gameObject.SetActive(true);
			Check_DefenderAuto.gameObject.SetActive(false);
			
			BattleDebugger.Instance.IsDefenderCtrlMode = true;
			EntityMaster.Instance.CheckChangeEnemy(TeamType.Defender);
		}
		else
		{
			AttackerUI.gameObject.SetActive(true);
			Check_AttackerAuto.gameObject.SetActive(true);
			DefenderUI.gameObject.SetActive(false);
			DefenderUI_SP.gameObject.SetActive(false);
			Check_DefenderAuto.gameObject.SetActive(false);

			BattleDebugger.Instance.IsDefenderCtrlMode = false;
			EntityMaster.Instance.CheckChangeEnemy(TeamType.Attacker);
		}
	}

	/// <summary>
	/// Each defender widget gets the same hero and reacts on its own.
	/// </summary>
	public void OnSelectDefenderHero(HeroUnit kHero)
	{
		// Deactivate All Skills
		for (int i = 0; i < DefenderHeros.Count; ++i)
		{
			DefenderHeros[i].OnSelectEntityHero(kHero);
		}
	}
	
	/// <summary>
	/// Same as calling both side-specific select methods, attackers first.
	/// </summary>
	public void OnSelectTotalHero(HeroUnit kHero)
	{
		for (int i = 0; i < AttackerHeros.Count; ++i)
		{
			AttackerHeros[i].OnSelectEntityHero(kHero);
		}

		for (int i = 0; i < DefenderHeros.Count; ++i)
		{
			DefenderHeros[i].OnSelectEntityHero(kHero);
		}
	}
	
	// On Death Hero
	public void OnDeathHero(HeroUnit kHero)
	{
		// The range ring is hidden only while it follows the dying hero's transform; a ring that
		// follows another hero stays.
		if (charAttackArea != null && charAttackArea.gameObject.activeSelf)
		{
			if (charAttackArea.playerTransform == kHero.OwnerTransform)
			{
				charAttackArea.gameObject.SetActive(false);
				charAttackArea.SetTargetTransform(null);
			}
		}

		for (int i = 0; i < AttackerHeros.Count; ++i)
		{
			AttackerHeros[i].OnDeathHero(kHero);
		}
		for (int i = 0; i < DefenderHeros.Count; ++i)
		{
			DefenderHeros[i].OnDeathHero(kHero);
		}
	}
	
	public void OnDamageEffect(HeroUnit kUnit)
	{
		for (int i = 0; i < AttackerHeros.Count; ++i)
		{
			AttackerHeros[i].OnDamageEffect(kUnit);
		}
		for (int i = 0; i < DefenderHeros.Count; ++i)
		{
			DefenderHeros[i].OnDamageEffect(kUnit);
		}
	}

	public void OnReduceCooltime(HeroUnit kUnit, float fAmount)
	{
		for (int i = 0; i < AttackerHeros.Count; ++i)
		{
			AttackerHeros[i].OnReduceCoolTime(kUnit, fAmount);
		}
		for (int i = 0; i < DefenderHeros.Count; ++i)
		{
			DefenderHeros[i].OnReduceCoolTime(kUnit, fAmount);
		}
	}
	
	/// <summary>
	/// Attackers are searched before defenders, so a hero present in both lists resolves to the
	/// attacker widget. Returns null when neither list has it.
	/// </summary>
	public HeroController GetHeroController(HeroUnit kUnit)
	{
		HeroController kAttacker = AttackerHeros.Find(delegate(HeroController x) { return x.OwnerHero == kUnit; });
		if (kAttacker != null)
			return kAttacker;
		
		return DefenderHeros.Find(delegate (HeroController x) { return x.OwnerHero == kUnit; });
	}
	
	// Return HeroUnit Slot
	public int GetHeroSlotIndex(HeroUnit kUnit)
	{
		// Returns the widget position, which is 0 to 2 on either side, so the index alone does not
		// tell attacker from defender. A hero with no widget falls back to its own GenerateCount.
		for (int i = 0; i < AttackerHeros.Count; i++)
		{
			if (AttackerHeros[i].OwnerHero == kUnit)
				return i;
		}

		for (int i = 0; i < DefenderHeros.Count; i++)
		{
			if (DefenderHeros[i].OwnerHero == kUnit)
				return i;
		}

		return kUnit.GenerateCount;
	}
	
	// Return Rented HeroUnit
	public HeroController GetRentHero()
	{
		// Returns the first attacker widget whose hero is a rented unit, or null when there is
		// none.
		HeroController kAttacker = AttackerHeros.Find(delegate(HeroController x) { return x.OwnerHero != null && x.OwnerHero.IsRentedUnit == true; });
		return kAttacker;
	}
	
	/// <summary>
	/// Finds the hero's widget, attackers first, then matches SkillIndex against skill 1 before
	/// skill 2. Returns null when there is no widget or no match.
	/// </summary>
	public SkillController GetSkillController(HeroUnit kUnit, int iSkillIndex)
	{
		HeroController kAttacker = AttackerHeros.Find(delegate(HeroController x) { return x.OwnerHero == kUnit; });
		if (kAttacker == null)
			kAttacker = DefenderHeros.Find(delegate(HeroController x) { return x.OwnerHero == kUnit; });

		if (kAttacker != null)
		{
			if (kAttacker.Ctrl_Skill_1 != null && kAttacker.Ctrl_Skill_1.SkillIndex == iSkillIndex)
				return kAttacker.Ctrl_Skill_1;

			if (kAttacker.Ctrl_Skill_2 != null && kAttacker.Ctrl_Skill_2.SkillIndex == iSkillIndex)
				return kAttacker.Ctrl_Skill_2;
		}

		return null;
	}
	
	/// <summary>
	/// Equivalent to a bounds-checked DefenderHeros[iSlotNumber].Ctrl_Skill_1; a negative or
	/// too-large slot gives null.
	/// </summary>
	public SkillController GetDefenceSkillControllerBySlot(int iSlotNumber)
	{
		for (int i = 0; i < DefenderHeros.Count; i++)
		{
			if (iSlotNumber == i)
				return DefenderHeros[i].Ctrl_Skill_1;
		}
		
		return null;
	}

	/// <summary>
	/// The key is compared against each defender widget's first skill mHeroIndex; the second skill
	/// is never checked.
	/// </summary>
	public SkillController GetDefenderSkillController(int iUniqueKey)
	{
		for (int i = 0; i < DefenderHeros.Count; i++)
		{
			HeroController kCtrl = DefenderHeros[i];
			if (kCtrl == null)
				continue;

			if (kCtrl.Ctrl_Skill_1 != null && kCtrl.Ctrl_Skill_1.mHeroIndex == iUniqueKey)
				return kCtrl.Ctrl_Skill_1;
		}

		return null;
	}

	/// <summary>
	/// Searches attackers and then defenders, skill 1 before skill 2, using the controller's own
	/// hero-and-skill match. UseDefenceSkill and OnGenerationDefenceSkill locate controllers
	/// through this overload.
	/// </summary>
	public SkillController GetSkillController(int iHeroIndex, int iSkillIndex)
	{
		for (int i = 0; i < AttackerHeros.Count; i++)
		{
			HeroController kCtrl = AttackerHeros[i];
			if (kCtrl == null)
				continue;

			if (kCtrl.Ctrl_Skill_1 != null && kCtrl.Ctrl_Skill_1.IsMatchHeroAndSkillIndex(iHeroIndex, iSkillIndex))
				return kCtrl.Ctrl_Skill_1;

			if (kCtrl.Ctrl_Skill_2 != null && kCtrl.Ctrl_Skill_2.IsMatchHeroAndSkillIndex(iHeroIndex, iSkillIndex))
				return kCtrl.Ctrl_Skill_2;
		}

		for (int i = 0; i < DefenderHeros.Count; i++)
		{
			HeroController kCtrl = DefenderHeros[i];
			if (kCtrl == null)
				continue;

			if (kCtrl.Ctrl_Skill_1 != null && kCtrl.Ctrl_Skill_1.IsMatchHeroAndSkillIndex(iHeroIndex, iSkillIndex))
				return kCtrl.Ctrl_Skill_1;

			if (kCtrl.Ctrl_Skill_2 != null && kCtrl.Ctrl_Skill_2.IsMatchHeroAndSkillIndex(iHeroIndex, iSkillIndex))
				return kCtrl.Ctrl_Skill_2;
		}

		return null;
	}
	
	/// <summary>
	/// Matches on the skill controller's SlotNumber rather than its skill index.
	/// </summary>
	public SkillController GetSkillControllerBySlotNumber(HeroUnit kUnit, short sSlotNum)
	{
		HeroController kAttacker = AttackerHeros.Find(delegate(HeroController x) { return x.OwnerHero == kUnit; });
		if (kAttacker == null)
			kAttacker = DefenderHeros.Find(delegate(HeroController x) { return x.OwnerHero == kUnit; });
		
		if (kAttacker.Ctrl_Skill_1 != null && kAttacker.Ctrl_Skill_1.SlotNumber == sSlotNum)
			return kAttacker.Ctrl_Skill_1;
		
		if (kAttacker.Ctrl_Skill_2 != null && kAttacker.Ctrl_Skill_2.SlotNumber == sSlotNum)
			return kAttacker.Ctrl_Skill_2;
		
		return null;
	}

	#endregion

	#region Damage

	/// <summary>
	/// Adds to the running damage total of the team given; OnEnable2 resets both totals to zero.
	/// </summary>
	public void OnDamage(TeamType eTeam, int iDamage)
	{
		if (eTeam == TeamType.Attacker)
		{
			AttackerDamage += iDamage;
		}
		else
		{
			DefenderDamage += iDamage;
		}
	}
	
	/// <summary>
	/// Skips work until battle data is playing, stops once the result screen has marked the battle
	/// ended, and never runs for the attack tutorial.
	/// </summary>
	void Update()
	{
		if (NetBattleData.Instance.IsPlaying == false)
			return;

		if (NewBattleUI_Result.Instance.IsBattleEnded == true)
			return;

		if (NetBattleData.Instance.IsTutorialAttack ())
			return;

		PvPGainResourceController kPvPGain = NewBattleUI_Plunder.Instance.Ctrl_PvPGain;
		int CurHP;
		int MaxHP;
		int CurDefenderHP;
		int MaxDefenderHP;
		// Fills current and max HP for both sides; only the defender's current HP is used below.
		EntityMaster.Instance.GetTotalCurMaxHP (out CurHP, out MaxHP, out CurDefenderHP, out MaxDefenderHP);

		// 이전 파괴율
		int iOldDestroyRate = (int)NetBattleData.Instance.BattleDestroyRate.get ();
		
		// The rate is 100 minus the remaining share of defender HP, floored to an int. With
		// DefenderTotalHP 1000 and 250 left: 250 / 1000 × 100 = 25, and 100 − 25 = 75.
		NetBattleData.Instance.BattleDestroyRate.set ((int)Mathf.Floor (100 - CurDefenderHP / (float)DefenderTotalHP * 100));
		float Percent = NetBattleData.Instance.BattleDestroyRate.get ();
		
		// The stored rate is read before this so the trigger code below can work out the per-frame
		// change.
		if(NetBattleData.Instance.IsNetDefencePvEType())
		{
			// Show Destroy Rate For PvE
			TBL.WD_DefenceStage.Base.Values kDefenceStageVal = TableManager.GetDefenceStage(NetBattleData.Instance.CurrentDefenceStage);

			// Shows how far the rate still is from the stage's limit. With rate 30 and stage
			// DestroyRate 60 the slider reads 1 − 0.5 = 0.5.
			Slider_DestroyRateDefencePvE.sliderValue = 1.0f - Percent / (float)kDefenceStageVal.DestroyRate;
			Slider_DestroyRateDefencePvEHide.sliderValue = 1.0f - Percent / (float)kDefenceStageVal.DestroyRate;
		}
		else if(NetBattleData.Instance.IsNetGuildWarType())
		{
			float _stageDestroyRate = 0f;
			
			// First Calculate Destroy Rate
			NetBattleData.Instance.BattleDestroyRate.set(100 - ((float)EntityMaster.Instance.GetTotalCurMaxHPForGuildWar() / (float)GuildManager.Instance.GuildWarBuildingMaxHp * 100));
			Percent = NetBattleData.Instance.BattleDestroyRate.get ();
			// The stage share is the total minus the rate recorded for this guild-war stage index;
			// it is not clamped here, so it can be negative.
			_stageDestroyRate = NetBattleData.Instance.BattleDestroyRate.get () - GuildManager.Instance.GuildWarDestroyRates[NetBattleData.Instance.GuildWarStageIndex];
			
			// The slider takes the 0 to 100 rate scaled to 0 to 1.
			Slider_DestroyRateGuildWar.sliderValue = Percent * 0.01f; 
			
			string _totDestroyRateStr = string.Empty;
			
			// Subtracting 0.005 before "N2" formatting makes the two-decimal rounding behave like
			// truncation: 12.349 becomes 12.344 and shows "12.34" rather than "12.35". Values
			// under 0.005 are printed unchanged.
			if (Percent >= 0.005f)
				_totDestroyRateStr = (Percent - 0.005f).ToString ("N2") + "%";
			else
				_totDestroyRateStr = Percent.ToString ("N2") + "%";
			
			// Check
			if (Percent >= 100)
				_totDestroyRateStr = "100.00%";
			
			Label_TotalDestroyRateGuildWar.text = _totDestroyRateStr;
			
			// The table string has a "%1" placeholder that receives the stage share with the same
			// truncation step.
			string _myDestroyRateStr = TableManager.GetETCString (350003033);
			
			if (_stageDestroyRate >= 0.005f)
				_myDestroyRateStr = _myDestroyRateStr.Replace ("%1", (_stageDestroyRate - 0.005f).ToString ("N2"));
			else
				_myDestroyRateStr = _myDestroyRateStr.Replace ("%1", _stageDestroyRate.ToString ("N2"));
			
			// Check
			if (_stageDestroyRate >= 100)
				_myDestroyRateStr = _myDestroyRateStr.Replace ("%1", "100.00");
			
			Label_MyDestroyRateGuildWar.text = _myDestroyRateStr;
			
			// The label is "X", the bonus rate for this stage and share, a space and a table
			// suffix string.
			Label_BonusPercentGuildWar.text = "X" + TableManager.GetGuildWarRewardBonusRate (NetBattleData.Instance.GuildWarStageIndex, _stageDestroyRate).ToString () + " " + TableManager.GetETCString (350003073);
			
			// Off Bonus Text
			if (TableManager.GetGuildWarRewardBonusRate (NetBattleData.Instance.GuildWarStageIndex, _stageDestroyRate) <= 0)
				Obj_GuildWarBonus.SetActive (false);
			else
				Obj_GuildWarBonus.SetActive (true);
		}
		else
		{
			// All other modes send the floored rate to the shared destroy-rate widget.
			NewBattle_DestroyRate.Instance.OnUpdateDestroyRate (Percent);
		}

		// The tutorial gets the same rate value in addition to the mode-specific display.
		if (GlobalData.Instance.IsTutorialPlaying)
		{
			MainTutorial.Instance.OnUpdateDestroyRate (Percent);
		}
		
		// Show Kill Unit Rate
		if (NetBattleData.Instance.IsNetDefencePvEType ()) 
		{
			// The kill rate is on a 0 to 100 scale; the slider gets it times 0.01 and the label
			// gets the truncated whole number.
			float fPercent = DefencePvEController.Instance.GetDefencePvEDestroyRate ();
			if (Instance.Slider_KillUnitRate != null)
			{
				Instance.Slider_KillUnitRate.sliderValue = fPercent * 0.01f; 
			}
			
			if (Instance.Label_KillUnitRate != null)
			{
				Instance.Label_KillUnitRate.text = TableManager.GetETCString (350002603) + (int)fPercent + "%";
			}
		}
		
		// 1. Skill Trigger - 파괴율
		DefencePvEController.Instance.UpdateTrigger_DestroyRate (Percent);
		
		// The rate read again after this frame's update is compared with the value saved at the
		// start. With an old value of 40 and a new value of 43, the heroes receive a destroy-rate
		// trigger of 3.
		int iDestroyRate = (int)NetBattleData.Instance.BattleDestroyRate.get ();
		if (NetBattleData.Instance.IsNetGuildWarType ())
		{
			// In guild war the first call passes the full current rate, and after that only
			// differences are passed, but only when the whole-number value changed.
			if (bGuildWarFirstCheck == false)
			{
				OnTrigger_ST_DESTROY_RATE(iDestroyRate);
				bGuildWarFirstCheck = true;
			}
			else if (iDestroyRate != iOldDestroyRate)
			{
				OnTrigger_ST_DESTROY_RATE(iDestroyRate - iOldDestroyRate);
			}
		}
		else
		{
			// Destroy Rate Changed
			if (iDestroyRate != iOldDestroyRate && Instance != null)
			{
				// Outside guild war only differences are passed; a frame with no change in the
				// whole-number rate fires nothing.
				Instance.OnTrigger_ST_DESTROY_RATE((iDestroyRate) - iOldDestroyRate);
			}
		}
			
		// Show DestroyRate For GuildWar or FivePlayerWar
		NewBattle_DestroyRate.Instance.OnCheckChallenge (1);

		// Show Active Skill Gauge
		ProgressDefenderSP.Spr_DefenderSpForeground.fillAmount = GameData.Instance.CurrentDefenderSkillGauge * 0.111111f;
		ProgressDefenderSP.Label_DefenderSP.text = ((int)GameData.Instance.CurrentDefenderSkillGauge).ToString ();
	}
	#endregion

	/// <summary>
	/// Moves the shared target indicator onto the target, but only when the calling building is the
	/// one currently selected; calls for other buildings are ignored.
	/// </summary>
	public void OnShowSecurityAreaTarget(DefenceBuilding kOwner, Entity kTarget)
	{
		if (SelectedBuilding == null || SelectedBuilding != kOwner)
			return;

		ObjectManager.Instance.Instance_TargetIndicator.SetTargetEntity(kTarget.OwnerTransform);

		// The x and z scale of the indicator grow with the target's Size while y stays the same; a
		// target of size 2 doubles the footprint.
		Vector3 pos = new Vector3(ObjectManager.Instance.TargetIndicatorSize.x * kTarget.Size, ObjectManager.Instance.TargetIndicatorSize.y, ObjectManager.Instance.TargetIndicatorSize.z * kTarget.Size);
		ObjectManager.Instance.Instance_TargetIndicator.transform.localScale = pos;
	}
	
	/// <summary>
	/// Clears the indicator no matter which building calls.
	/// </summary>
	public void OffShowSecurityAreaTarget(DefenceBuilding kOwner)
	{
		ObjectManager.Instance.Instance_TargetIndicator.SetTargetEntity(null);
	}

	#region Star

	/// <summary>
	/// Goes through the static Instance, not this object's own field, to reach the death-effect
	/// view.
	/// </summary>
	public void OnDestroyStar(int iNumber)
	{
		Instance.Ctrl_HeroDeathEffect.ShowEffectForDestroyStar(iNumber);
	}

	#endregion

	#region Skill

	// Return Skill Index For Instantiate Game Resource
	public int GetCurrentHeroSkillIndex(SkillController kController)
	{
		// A null argument falls back to SelectedSkill.
		if (kController == null)
		{
			kController = SelectedSkill;
		}
		
		// A skill index is returned only for a usable skill whose owner is the selected hero;
		// every other case yields 0.
		if (kController != null && kController.GetOwnerHero() == SelectedHero && kController.IsEnableToUse == true)
		{
			// When SelectedHero is null the owner is also null, so the raw SkillIndex is returned.
			if (SelectedHero == null)
			{
				return kController.SkillIndex;
			}
			else
			{
				// With a selected hero, the hero chooses the final index from the controller's
				// base skill.
				return SelectedHero.GetRandomSkillIndex(kController.SkillIndex);
			}
		}
		return 0;
	}
	#endregion

	#region RentHero

	// Check to spawn rentHero
	public void CheckSpawnRentHero (Vector3 kPos)
	{
		// Skip when not activated
		if (IsCheckedRentHero == false)
			return;

		// Skip when not attacker
		if (NetBattleData.Instance.IsAttacker == false)
			return;

		// Skip when not Virtual ,PvE, Tutorial
		if (NetBattleData.Instance.IsSingleTest () == false && NetBattleData.Instance.IsNetPvEType () == false
		    && NetBattleData.Instance.IsTutorial () == false)
			return;

		// Skip when replay
		if (NetBattleData.Instance.IsReplayMode == true)
			return;
		
		// Skip when not using rentHero
		if (Check_RentHeroInfo.gameObject.activeSelf == false)
			return;

		// Rent data must be present; the spawn below reads its identity and leader hero index.
		if (UserDataManager.Instance.RentHeroFriendInfo == null)
			return;
		
		// Skip when not using rentHero
		if (Check_RentHeroInfo.gameObject.activeSelf == false)
			return;
		
		// Looks for an attacker slot that is empty or holds a dead hero; slots 1 and 2 count only
		// once their slot contents unlock. If none is found the method returns and
		// IsCheckedRentHero stays set.
		bool bExisted = false;
		for (int i = 0; i < AttackerHeros.Count; i++)
		{
			if (AttackerHeros[i].OwnerHero != null && AttackerHeros[i].OwnerHero.IsAlive ())
				continue;

			if (i == 1 && !TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_HERO_SLOT2))
                continue;

            if (i == 2 && !TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_HERO_SLOT3))
                continue;

            bExisted = true;
			break;
		}

		if (bExisted == false)
			return;

		// An identity of 0 takes the system rent-hero path, which looks up the table row by the
		// leader hero index. Any other identity goes straight to the friend rent request.
		if(UserDataManager.Instance.RentHeroFriendInfo.m_nIdentity == 0)
		{
			byte nUnitFriendIndex = 0;	
			
			TBL.WD_HeroFriend.HeroFriend_Base.Values TableValueHeroFriendBase;
			TableValueHeroFriendBase  = TableManager.GetSystemRentHeroByHeroIndex (UserDataManager.Instance.RentHeroFriendInfo.kLeaderHeroInfo.m_nLeaderHeroIndex);

			if(TableValueHeroFriendBase != null)
			{
				nUnitFriendIndex = (byte)TableValueHeroFriendBase.HeroFriendIndex;
				// The spawn point is the nearest free tile position within 1 unit of the given
				// point.
				Vector3 vpos = TileLayerHelper.Instance.GetNearEmptyPos(kPos, 1f, false, true, false, true, false);
				if(GlobalData.Instance.IsTutorialPlaying)
				{
					// During the tutorial the hero is created locally with level, grade and index
					// from the table row and an empty list.
					NewBattleUI_BattleSetting.Instance.DoGenerationRentHero(TableValueHeroFriendBase.HeroIndex, (short)TableValueHeroFriendBase.HeroLevel, (byte)TableValueHeroFriendBase.HeroGrade, vpos, new LongList());
				}
				else
				{	
					// Outside the tutorial only the table row's friend index, cast to a byte, is
					// sent with the request.
					NewBattleUI_BattleSetting.Instance.ReqGenerationSystemRentHero(vpos, nUnitFriendIndex); 
				}
			}
		}
		else
		{
			// The friend path looks up a free position twice: first near kPos, then near that
			// result.
			Vector3 vpos = TileLayerHelper.Instance.GetNearEmptyPos (kPos, 1f, false, true, false, true, false);
			NewBattleUI_BattleSetting.Instance.ReqGenerationRentHero (TileLayerHelper.Instance.GetNearEmptyPos (vpos, 1f, false, true, false, true, false));
		}
		
		// Cleared after the attempt even when the system table lookup returned null and nothing
		// spawned.
		IsCheckedRentHero = false;
	}

	#endregion

	#region Controller

	// Clear HeroControllers
	public void ClearHeroControllers()
	{
		// Indexes slots 0 to 2 directly, so it relies on Awake2 having filled both lists.
		for (int i = 0; i < 3; ++i)
		{
			AttackerHeros[i].UnSetted();
			DefenderHeros[i].UnSetted();
		}
	}

	// Setting HeroControllers
	public void SettingHeroControllers()
	{
		#region HeroUnit

		// Clear Hero Controller
		for (int i = 0; i < 3; ++i)
		{
			// Clears every widget before refilling, so widgets for heroes that are gone end up
			// empty.
			AttackerHeros[i].UnSetted();
			DefenderHeros[i].UnSetted();
		}

		// Hero i in the attacker team list is bound to widget slot i.
		BetterList<Entity> kList_Heros = EntityMaster.Instance.GetTeamHeros (TeamType.Attacker);
		
		int iCount = 0;
		for (int i = 0; i < kList_Heros.size; i++)
		{
			AttackerHeros [i].SettingData (kList_Heros [i] as HeroUnit, true);
			// When the local player attacks, the first hero becomes the selected hero and its
			// checkbox is ticked.
			if (i == 0 && NetBattleData.Instance.IsAttacker == true)
			{
				SelectedHero = kList_Heros [i] as HeroUnit;
				if(SelectedHero != null)
					SelectedHero.OnSelectMark();
				AttackerHeros[i].CheckBox_Hero.Set(true);
			}
			iCount++;
		}

		#endregion
		
		#region Defender Heros

		// The defender widgets are cleared again before the statue pass.
		for(int i=0; i<3 ; ++i)
		{
			DefenderHeros [i].UnSetted ();
		}

		// All defender entities are scanned, but only statues with a positive StatueUnitIndex fill
		// widgets, in list order, up to three.
		BetterList<Entity> kList_DefenderHeros = EntityMaster.Instance.GetTeamEntities (TeamType.Defender);

		iCount = 0;
		for (int i = 0; i < kList_DefenderHeros.Count; i++)
		{
			StatueBuilding kStatue = kList_DefenderHeros [i] as StatueBuilding;
			if (kStatue == null || kStatue.StatueUnitIndex <= 0)
				continue;

			if(iCount == 3)
				break;

			// find gem bonus value
			int iGemAtkPoint = 0;

			// is pve
			if(NetBattleData.Instance.IsNetDefencePvEType())
			{
				// Defence PvE: finds this statue's building in the defender hero list and takes
				// the first gem with a positive attack point.
				for(int j=0; j<NetBattleData.Instance.m_DefenderHeroList.elementVector.Count ; ++j)
				{
					if(NetBattleData.Instance.m_DefenderHeroList.elementVector[j].m_nBuildingIdentity == kStatue.DBKey)
					{
						for(int g=0; g<NetBattleData.Instance.m_DefenderHeroList.elementVector[j].m_kGemSlotList.elementVector.Count ; ++g)
						{
							if(TableManager.GetGemAtkPoint(NetBattleData.Instance.m_DefenderHeroList.elementVector[j].m_kGemSlotList.elementVector[g]) > 0)
							{
								iGemAtkPoint = TableManager.GetGemAtkPoint(NetBattleData.Instance.m_DefenderHeroList.elementVector[j].m_kGemSlotList.elementVector[g]);
								break;
							}
						}
					}
				}

			}
			// is pvp
			else if(NetBattleData.Instance.IsNetPvPType() && NetBattleData.Instance.IsAttacker == true)
			{
				// PvP as the attacker uses the same search on the enemy's defender hero list.
				iGemAtkPoint = GetGemAtkPointEnemyAltarHero(kStatue.DBKey);
			}
			else
			{
				// In every other case the statue is treated as the player's own altar, and gems
				// are looked up through each slot's m_nGemIndex.
				WD_Struct.HeroInfo kInfo = UserDataManager.Instance.GetAlterBuildingHeroInfoByDBKey(kStatue.DBKey);
				if(kInfo != null)
				{
					for(int g=0; g<kInfo.m_kGemSlotList.elementVector.Count ; ++g)
					{
						if(TableManager.GetGemAtkPoint(kInfo.m_kGemSlotList.elementVector[g].m_nGemIndex) > 0)
						{
							iGemAtkPoint = TableManager.GetGemAtkPoint(kInfo.m_kGemSlotList.elementVector[g].m_nGemIndex);
							break;
						}
					}
				}
			}

			// A statue with no HeroSkill row fills no widget. iCount advances only when a widget
			// is filled, so the filled slots stay packed from 0.
			TBL.WD_Hero.HeroSkill.Values table_value = TableManager.GetHeroSkill(kStatue.StatueUnitIndex);
			if (table_value != null)
			{
				// The defender widget gets the statue's unit level, grade and transcendence cast
				// to bytes, the gem attack point, and the table's first defence skill.
				DefenderHeros[iCount++].SettingDataForDefender(kStatue.StatueUnitIndex, (byte)kStatue.StatueUnitLevel, (byte)kStatue.StatueUnitGrade, (byte)kStatue.StatueUnitTranscendence, iGemAtkPoint, table_value.DefenceSkill_1);
			}
		}

		#endregion
	}
	
	/// <summary>
	/// Takes the first positive gem attack point of a matching entry. The break only leaves the gem
	/// loop, so if several entries match, the last one wins. Returns 0 when nothing matches.
	/// </summary>
	public int GetGemAtkPointEnemyAltarHero(long DBKey)
	{
		int _gemAtk = 0;
		for(int j=0; j<NetBattleData.Instance.m_DefenderHeroList.elementVector.Count ; ++j)
		{
			if(NetBattleData.Instance.m_DefenderHeroList.elementVector[j].m_nBuildingIdentity == DBKey)
			{
				for(int g=0; g<NetBattleData.Instance.m_DefenderHeroList.elementVector[j].m_kGemSlotList.elementVector.Count ; ++g)
				{
					if(TableManager.GetGemAtkPoint(NetBattleData.Instance.m_DefenderHeroList.elementVector[j].m_kGemSlotList.elementVector[g]) > 0)
					{
						_gemAtk = TableManager.GetGemAtkPoint(NetBattleData.Instance.m_DefenderHeroList.elementVector[j].m_kGemSlotList.elementVector[g]);
						break;
					}
				}
			}
		}
		
		return _gemAtk;
	}

	// Setting Rent Hero Control
	public void SettingRentHeroControl(HeroUnit kUnit)
	{
		// The rent hero goes into the first attacker slot that is empty or holds a dead hero.
		// Unlike CheckSpawnRentHero, no slot-unlock check is made here.
		for (int i = 0; i < AttackerHeros.Count; i++)
		{
			if (AttackerHeros[i].OwnerHero != null && AttackerHeros[i].OwnerHero.IsAlive ())
				continue;

			AttackerHeros[i].SettingData(kUnit, true);
			// The rent hero is auto-selected only when nothing else is selected.
			if (SelectedHero == null)
				AttackerHeros [i].OnSelectHeroByScript ();

			break;
		}
	}

	#endregion

	#region Statue

	public void ShowStatueAIDistance()
	{
	}

	#endregion
	
	// Check hero attack area
	public void CheckHeroAttackArea(HeroUnit kUnit)
	{
		// A non-zero distance shows the ring; zero or less hides it. The diameter is twice the
		// skill distance plus the hero's Size, so distance 3 and size 0.5 give a scale of 7 in x
		// and z.
		if (kUnit.currentSkillDistance > 0)
		{
			charAttackArea.SetTargetTransform(kUnit.transform);
			float iScale = (kUnit.currentSkillDistance + kUnit.Size) * 2f;
			charAttackArea.gameObject.transform.localScale = new Vector3(iScale, 1, iScale);
			
			charAttackArea.gameObject.SetActive(true);
		}
		else
		{
			charAttackArea.gameObject.SetActive(false);
		}
	}

	#region Select

	// de-select all heroes
	public void OffAllSelectHero()
	{
		// Passing null tells every widget that no hero stays selected.
		for (int i = 0; i < AttackerHeros.Count; ++i)
		{
			AttackerHeros[i].OffSelectHero(null);
		}

		for (int i = 0; i < DefenderHeros.Count; ++i)
		{
			DefenderHeros[i].OffSelectHero(null);
		}

		SelectedHero = null;
	}

	// select hero
	// kUnit : selected hero unit
	public void OnSelectHero(HeroUnit kUnit)
	{
		// Each widget is told which unit is the new selection before the mark is shown, so all
		// other widgets clear their own highlight.
		for (int i = 0; i < AttackerHeros.Count; ++i)
		{
			AttackerHeros[i].OffSelectHero(kUnit);
		}

		for (int i = 0; i < DefenderHeros.Count; ++i)
		{
			DefenderHeros[i].OffSelectHero(kUnit);
		}

		kUnit.OnSelectMark();

		SelectedHero = kUnit;

		// Attacker widgets are expected to have all three effect objects; the defender branch
		// below checks each one for null.
		HeroController hierController = AttackerHeros.Find(x => x.OwnerHero == kUnit);

		if (hierController != null)
		{
			//show selected hero effect
			hierController.EffectButtonParent.SetActive(true);
			hierController.HeroSelectEffect2.SetActive(true);
			hierController.HeroSelectEffect3.SetActive(true);
		}
		else
		{
			hierController = DefenderHeros.Find(x => x.OwnerHero == kUnit);

			if (hierController != null)
			{
				//show selected hero effect
				if (hierController.EffectButtonParent != null)
				{
					hierController.EffectButtonParent.SetActive(true);
				}
				if (hierController.HeroSelectEffect2 != null)
				{
					hierController.HeroSelectEffect2.SetActive(true);
				}
				if (hierController.HeroSelectEffect3 != null)
				{
					hierController.HeroSelectEffect3.SetActive(true);
				}
			}
		}

		// The camera pans to the hero unless panning is blocked.
		if (LandCamera.Instance.IsBlockPanMove == false)
			LandCamera.Instance.ScrollSmooth(kUnit.GetPosition());

		// Selecting a hero drops any building selection and clears the target indicator.
		SelectedBuilding = null;
		ObjectManager.Instance.SetTargetIndicator(null);
	}
	#endregion
	
	// event : use hero skill
	public void OnClickUseHeroSkill(GameObject kObject)
	{
		// skip for replay
		if (NetBattleData.Instance.IsReplayMode == true)
			return;

		// Ignored when the object has no SkillController or the controller reports it cannot be
		// clicked.
		SkillController kController = kObject.GetComponent<SkillController>();

		// Skip When Ctrl-UI Locked
		if (kController == null || kController.IsEnableToClick() == false)
			return;

		// character 가 공격 불능 상태이면 skill 아이콘 클릭으로 skill 사용하면 안됨.
		if (kController.GetOwnerHero() != null && kController.GetOwnerHero().IsAttackable() == false)
			return;

		// clear select soldier
		NewBattleUI_BattleSetting.Instance.SelectedHeroDBKey = -1;
		NewBattleUI_BattleSetting.Instance.SelectedUnitIndex = -1;

		// clear select defence building
		NewBattleUI_InBattle.Instance.SelectedBuilding = null;

		if (GlobalData.Instance.IsTutorialPlaying)
		{
			MainTutorial.Instance.OnClickUseSkill(kController);
		}
		
		// Only the owner's widget reserves the skill; every other attacker widget cancels its
		// selection effect. After that the owner is selected on all attacker widgets.
		for (int i = 0; i < AttackerHeros.Count; i++)
		{
			if (AttackerHeros[i].OwnerHero == kController.GetOwnerHero())
				AttackerHeros[i].ReserveSkill(kController);
			else
				AttackerHeros[i].ProcessCancelSelectEffect();	// deactivate select magic circle
		}
		OnSelectAttackerHero(kController.GetOwnerHero());
	}
	
	// 단축키 Defence Skill
	public void Debug_SelectDefenceSkill_1()
	{
		// Each shortcut clicks the first skill of the defender widget for its slot, as
		// OnClickUseDefenceSkill would receive from the UI.
		if (Obj_DefenceSkill_1 != null)
		{
			HeroController kCtrl = Obj_DefenceSkill_1.GetComponent<HeroController>();
			if (kCtrl != null)
			{
				OnClickUseDefenceSkill(kCtrl.Ctrl_Skill_1.gameObject);
			}
		}
	}
	
	// 단축키 Defence Skill
	public void Debug_SelectDefenceSkill_2()
	{
		if (Obj_DefenceSkill_2 != null)
		{
			HeroController kCtrl = Obj_DefenceSkill_2.GetComponent<HeroController>();
			if (kCtrl != null)
			{
				OnClickUseDefenceSkill(kCtrl.Ctrl_Skill_1.gameObject);
			}
		}
	}
	
	// 단축키 Defence Skill
	public void Debug_SelectDefenceSkill_3()
	{
		if (Obj_DefenceSkill_3 != null)
		{
			HeroController kCtrl = Obj_DefenceSkill_3.GetComponent<HeroController>();
			if (kCtrl != null)
			{
				OnClickUseDefenceSkill(kCtrl.Ctrl_Skill_1.gameObject);
			}
		}
	}

	// event : use defence skill
	public void OnClickUseDefenceSkill(GameObject kObject)
	{
		// skip for replay
		if (NetBattleData.Instance.IsReplayMode == true)
			return;
		
		// When the debugger is on, defence skills are blocked unless its defender-detect switch
		// allows them.
		if (BattleDebugger.Instance.UseDebug)
		{
			if (BattleDebugger.Instance.IsUsableDetectDefender == false)
			{
				return;
			}
		}
		
		// clear select soldier
		NewBattleUI_BattleSetting.Instance.SelectedHeroDBKey = -1;
		NewBattleUI_BattleSetting.Instance.SelectedUnitIndex = -1;
		
		SkillController kController = kObject.GetComponent<SkillController>();
		if (kController.IsEnableToClick() == false)
			return;

		if (GlobalData.Instance.IsTutorialPlaying)
		{
			MainTutorial.Instance.OnClickUseSkill(kController);
		}
		
		// Every defender widget gets the same controller to reserve; each decides for itself
		// whether it is the owner.
		for (int i = 0; i < DefenderHeros.Count; i++)
		{
			DefenderHeros[i].ReserveSkill(kController);
		}
	}

	#region Auto

	public void SetAttackerHeroAutoMode(bool bAutoMode)
	{
	}

	// forced change auto mode
	// bWithBtnCheck : when true, call check method of toggle button
	// bSetPrefs : when true, save current auto mode
	public void OnChangeAutoMode(TeamType eTeam, bool bAutoMode, bool bWithBtnCheck = false, bool bSetPrefs = true)
	{
		// Applies the mode to every widget on one side. It can also sync the toggle and save the
		// choice under "AttackerAuto2" or "DefenderAuth" as 1 or 0.
		if (eTeam == TeamType.Attacker)
		{
			for (int i = 0; i < AttackerHeros.Count; i++)
			{
				AttackerHeros[i].SetAutoMode(bAutoMode);
			}

			if (bWithBtnCheck)
				Check_AttackerAuto.Set(bAutoMode);
			if (bSetPrefs)
				PlayerPrefs.SetInt("AttackerAuto2", bAutoMode == true ? 1 : 0);
		}
		else
		{
			for (int i = 0; i < DefenderHeros.Count; i++)
			{
				DefenderHeros[i].SetAutoMode(bAutoMode);
			}
			
			if (bWithBtnCheck)
			{
				// When defence hero control is off, the defender toggle is set back to unchecked
				// right after being synced.
				Check_DefenderAuto.Set(bAutoMode);

				// Stop Set
				if (GlobalData.Instance.bDefenceHeroControl == false)
				{
					Check_DefenderAuto.Set(false);
				}
			}
			
			if (bSetPrefs)
				PlayerPrefs.SetInt("DefenderAuth", bAutoMode == true ? 1 : 0);
		}
	}
	
	// Click Attacker Auto Mode
	public void OnClickAttackerAutoMode(GameObject kObject)
	{
		// In tutorial mode, turning auto off is undone by re-ticking the box, and nothing else
		// happens.
		bool bAutoMode = kObject.GetComponent<UICheckbox>().isChecked;

		// for tutorial
		if (bAutoMode == false && NewBattleMaster.Instance.IsTutorialMode == true)
		{
			kObject.GetComponent<UICheckbox>().Set(true);
			return;
		}
		
		// Local modes, including guild war here, apply the change at once; other modes only send a
		// request, and the toggle is restored if sending fails.
		if (NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsNetPvEType () || NetBattleData.Instance.IsTutorial ()
			  || NewBattleMaster.Instance.IsTutorialMode || NetBattleData.Instance.IsNetDefencePvEType()
		    || NetBattleData.Instance.IsNetGuildWarType())
		{
			OnChangeAutoMode (TeamType.Attacker, bAutoMode);
		}
		else 
		{
			ReqChangeAttackerHeroAutoMode(bAutoMode);
		}
	}

	/// <summary>
	/// Same routing as OnClickAttackerAutoMode, but guild war is not in this local list, so guild
	/// war goes through the request path here.
	/// </summary>
	public void DoChangeAttackerAutoMode(bool bIsAutoMode)
	{
		if (NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsNetPvEType () 
		    || NetBattleData.Instance.IsTutorial () || NewBattleMaster.Instance.IsTutorialMode 
		    || NetBattleData.Instance.IsNetDefencePvEType())
		{
			OnChangeAutoMode (TeamType.Attacker, bIsAutoMode);
		}
		else 
		{
			ReqChangeAttackerHeroAutoMode(bIsAutoMode);
		}
	}

	// Click Defender Auto Mode
	public void OnClickDefenderAutoMode(GameObject kObject)
	{
		// Defender counterpart; guild war and tutorial mode are not in this local list.
		bool bAutoMode = kObject.GetComponent<UICheckbox> ().isChecked;

		if (NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.IsTutorial()
		    || NetBattleData.Instance.IsNetDefencePvEType())
		{
			OnChangeAutoMode (TeamType.Defender, bAutoMode);
		}
		else 
		{
			ReqChangeDefenderHeroAutoMode(bAutoMode);
		}
	}

	/// <summary>
	/// Ticking the box spawns the rent hero near the first attacker hero, or at the world origin
	/// when the team has no heroes.
	/// </summary>
	public void OnClickRentHero(GameObject kObject)
	{
		// 대여용병 체크
		IsCheckedRentHero = kObject.GetComponent<UICheckbox>().isChecked;

		// Instantiate Rent Hero ( It is not Battle or Tutorial)
		if (IsCheckedRentHero)
		{
			Vector3 vCenterPos = Vector3.zero;

			BetterList<Entity> kListAttackers = EntityMaster.Instance.GetTeamHeros(TeamType.Attacker);
			if (kListAttackers != null && kListAttackers.size > 0)
			{
				// 내 영웅 위치 가져오기
				vCenterPos = kListAttackers[0].GetPosition();
			}

			CheckSpawnRentHero(vCenterPos);
		}
	}
	#endregion

	public void SetCheckRentHero(bool bFlag)
	{
		Check_RentHeroInfo.Set (bFlag);
	}

	public void ChangeAttackTarget(HeroUnit kUnit, Entity kTarget)
	{
		for (int i = 0; i < AttackerHeros.Count; ++i)
		{
			AttackerHeros[i].ChangeAttackTarget(kUnit, kTarget);
		}
	}
	#region Process

	/// <summary>
	/// With bBtnChange the toggle is set first, before anything is sent.
	/// </summary>
	public void ReqChangeAttackerHeroAutoMode(bool bIsAutoMode, bool bBtnChange = false)
	{
		// Parameter : CheckBox Changed
		if (bBtnChange)
		{
			Check_AttackerAuto.Set(bIsAutoMode);
		}
		
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kPacket = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();
			
			TurnEvent_ChangeAutoMode kData = new TurnEvent_ChangeAutoMode();
			kData.Team = TeamType.Attacker;
			kData.IsAutoMode = bIsAutoMode;
			// The turn event is serialized straight into the packet's turn info.
			kData.ToByteArray(ref kPacket.m_TurnUserData.m_kTurnInfo);
			
			// The packet is stamped with the next control tick so the change is applied on that
			// tick.
			kPacket.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime ();
			AsyncSocket.Instance.Send(kPacket, recv_proc);
			
			// The sent packet is also passed to AdvancePvPData after sending.
			AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kPacket);
		};
		
		// On a send error the toggle is set back to the opposite of the requested mode. No receive
		// handler is registered.
		AsyncSocketBase.Error_Process error_proc = delegate (Exception error) 
		{
			Check_AttackerAuto.Set(!bIsAutoMode);
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, null, error_proc);
	}
	
	public void ReqChangeDefenderHeroAutoMode(bool bIsAutoMode, bool bBtnChange = false)
	{
		// Parameter : CheckBox Changed
		if (bBtnChange)
		{
			// Defender counterpart of ReqChangeAttackerHeroAutoMode; after syncing, the toggle is
			// forced off when defence hero control is disabled, both here and in the error
			// handler.
			Check_DefenderAuto.Set(bIsAutoMode);
			// Stop Set
			if (GlobalData.Instance.bDefenceHeroControl == false)
			{
				Check_DefenderAuto.Set(false);
			}
		}
		
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kPacket = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();
			
			TurnEvent_ChangeAutoMode kData = new TurnEvent_ChangeAutoMode();
			kData.Team = TeamType.Defender;
			kData.IsAutoMode = bIsAutoMode;
			kData.ToByteArray(ref kPacket.m_TurnUserData.m_kTurnInfo);
			
			kPacket.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime ();
			AsyncSocket.Instance.Send(kPacket, recv_proc);
			
			AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kPacket);
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate (Exception error) 
		{
			Check_DefenderAuto.Set(!bIsAutoMode);
			
			// Stop Set
			if (GlobalData.Instance.bDefenceHeroControl == false)
			{
				Check_DefenderAuto.Set(false);
			}
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, null, error_proc);
	}
	
	// use hero skill
	// kUnit : hero
	// iSlotNumber : 0~(num of skill)
	public bool UseHeroSkill(HeroUnit kUnit, int iSlotNumber, bool bCheckUsable = true)
	{
		// check can attack
		if (kUnit.IsAttackable() == false)
			return false;

		// check can use skill
		if (bCheckUsable && kUnit.IsUsableSkill((short)iSlotNumber) == false)
			return false;

		// In local modes the skill is queued on the hero and true is returned. In network modes a
		// request is sent and false is returned, so true means the skill was applied right away,
		// not that the use succeeded.
		if (NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsNetPvEType () || NetBattleData.Instance.IsNetDefencePvEType()
		    || NetBattleData.Instance.IsTutorial () || NetBattleData.Instance.IsNetGuildWarType())
		{
			kUnit.SetNextSkill((short)iSlotNumber, false);
			return true;
		} 
		
		ReqUnitUseSkill (kUnit.UniqueKey, (short)iSlotNumber);
		return false;
	}
	
	// use defence skill
	// kUnit : hero
	// iSkillIndex : skill index
	public bool UseDefenceSkill(HeroUnit kOwnerHero, int iSkillIndex, Vector3 kPos)
	{
		// The controller is found by the hero's TableIndex and the skill index, not by the hero
		// object.
		SkillController kController = Instance.GetSkillController(kOwnerHero.TableIndex, iSkillIndex);
		if (kController == null)
		{
			return false;
		}
		
		return UseDefenceSkill(kController, iSkillIndex, kPos);
	}
	
	// use defence skill
	// kSkillController : control skill
	// iSkillIndex : skill index
	public bool UseDefenceSkill(SkillController kController, int iSkillIndex, Vector3 kPos)
	{
		
		if (kController == null)
		{
			return false;
		}
		
		// Effect Instantiate
		GameObject kDestroyEffect = Instantiate(BundleResources.Load("Prefab/Effect/New/E_Target_round_Blue")) as GameObject;
		// A blue ring effect is spawned at kPos and scaled to the skill's HitArea; without a range
		// row it keeps the prefab's own position and scale. Its Animator, if any, plays
		// "DoDestroy".
		if(kDestroyEffect != null)
		{
			TBL.WD_Skill.SkillRange.Values SkillRange = TableManager.GetSkillRange(iSkillIndex);
			if(SkillRange != null)
			{
				kDestroyEffect.transform.position = kPos;
				kDestroyEffect.transform.localScale = new Vector3(SkillRange.HitArea, 1, SkillRange.HitArea);
			}

			Animator _animator = kDestroyEffect.GetComponent<Animator>();
			if(_animator != null)
			{
				_animator.Play("DoDestroy");
			}
		}
		
		// using tutorial or processed stagemaker
		if (NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsNetPvEType () || NetBattleData.Instance.IsNetDefencePvEType()
		    || NetBattleData.Instance.IsTutorial () || NetBattleData.Instance.mStageMakerType == StageMakerType.Attacker) 
		{
			// Locally the defence-skill entity is created at once, then an alert is built from a
			// table string by replacing %1 with the hero name and %2 with the skill name; the
			// method returns true.
			OnGenerationDefenceSkill(kController.mHeroIndex, kController.mHeroLevel,kController.mHeroGrade, 
			                         kController.mHeroTranscendenceLevel, kController.mHeroGemAtkPoint, iSkillIndex, 
			                         kPos);

			string strFormat = TableManager.GetETCString(350001543);
			strFormat = strFormat.Replace("%1", TableManager.GetHeroName(kController.mHeroIndex));
			strFormat = strFormat.Replace("%2", TableManager.GetSkillName(iSkillIndex));
			
			NewBattleUI_Base.Instance.ShowAlertMessage (strFormat, Color.white);
			return true;
		}
		
		// Otherwise a request is sent and false is returned; the same alert is shown only when the
		// local player is not the attacker.
		ReqUseDefenceSkill(kController, kController.mHeroIndex, iSkillIndex, kPos);
		if(!NetBattleData.Instance.IsAttacker)
		{
			string strFormat = TableManager.GetETCString(350001543);
			strFormat = strFormat.Replace("%1", TableManager.GetHeroName(kController.mHeroIndex));
			strFormat = strFormat.Replace("%2", TableManager.GetSkillName(iSkillIndex));
			
			NewBattleUI_Base.Instance.ShowAlertMessage(strFormat, Color.white);
		}
		return false;
	}

	public void StatueDestroy(Entity kEntity)
	{
	}
	
	#region Building
	
	// set environment object
	public void OnGenerationEnvObject(int iEnvObjIndex, Vector3 kPos)
	{
		// A null result from UnitManager means nothing is spawned.
		EnvObject unit = UnitManager.Instance.InstantiateEnvObject(iEnvObjIndex);
		
		if (unit == null)
			return;
		
		unit.transform.localRotation = Quaternion.identity;
		unit.name = unit.gameObject.name;
		// Each spawned entity gets the next unique key from battle data and is always on the
		// defender team.
		unit.UniqueKey = NetBattleData.Instance.IncrementedUniqueKey();
		unit.Team = TeamType.Defender;
		unit.transform.position = kPos;
		unit.TableIndex = iEnvObjIndex;
		unit.transform.parent = NewBattleUI_BattleSetting.Instance.Units;
		// Birth runs after the parent and position are set and before the entity is registered
		// with EntityMaster.
		unit.Birth();
		EntityMaster.Instance.AddEntity(unit);
	}

	// Spawn Defence Skill
	public void OnGenerationDefenceSkill(int HeroIndex, int HeroLevel, int HeroGrade,
	                                     int HeroTranscendenceLevel, int HeroGemAtkPoint, int iSkillIndex, Vector3 kPos, bool bFromNetwork = false)
	{
		// 변경 : 스킬이 늦게 나오는 문제 수정
		// DefenceSkill iSkillIndex 값으로 Prefab 가저오도록 Init에서 처리함
		UnitManager.Instance.GetUnitPrefabByIndex(HeroIndex, 1);
		// The prefab lookup's result is not used; the defence-skill instance comes from
		// InstantiateDefenceSkill with the hero and skill index.
		DefenceSkill unit = UnitManager.Instance.InstantiateDefenceSkill(HeroIndex, iSkillIndex);

		if (unit == null)
			return;

		unit.transform.localRotation = Quaternion.identity;
		unit.name = unit.gameObject.name;
		unit.UniqueKey = NetBattleData.Instance.IncrementedUniqueKey();
		unit.Team = TeamType.Defender;
		unit.transform.position = kPos;
		// The hero's transcendence, grade, level, index and gem attack are copied onto the spawned
		// skill entity.
		unit.Transcendence = HeroTranscendenceLevel;
		unit.Grade = HeroGrade;
		unit.Level = HeroLevel;
		unit.HeroIndex = HeroIndex;
		unit.GemAtkPoint = HeroGemAtkPoint;

		unit.transform.parent = NewBattleUI_BattleSetting.Instance.Units;
		unit.Birth();
		EntityMaster.Instance.AddEntity(unit);
		
		SkillController kController = GetSkillController(HeroIndex, iSkillIndex);
		// When the spawn comes from the network the controller's post-use step is skipped; for a
		// local defender sender, ReqUseDefenceSkill already ran it.
		if (kController != null && bFromNetwork != true)
		{
			kController.ProcessAfterUsedSkill();
		}
		
		// Tutorial Callback
		if (GlobalData.Instance.IsTutorialPlaying)
		{
			MainTutorial.Instance.OnUsedDefenceSkill(iSkillIndex);
		}
	}

	/// <summary>
	/// Passes the owner to every widget on one side: defenders for defence skills, attackers for
	/// the rest.
	/// </summary>
	public void SetGlobalCooltime(HeroUnit kOwner, bool IsDefenceSkill)
	{
		if (IsDefenceSkill)
		{
			for (int i = 0; i < DefenderHeros.Count; i++)
			{
				DefenderHeros[i].SetGlobalCooltime(kOwner);
			}
		}
		else
		{
			for (int i = 0; i < AttackerHeros.Count; i++)
			{
				AttackerHeros[i].SetGlobalCooltime(kOwner);
			}
		}
	}
	#endregion

	// Send For Attack Buildings
	public void ReqAttackEnemyByBuilding(Entity kEnemy, Vector3 kPos)
	{
		// SelectedBuilding and kEnemy are read when the socket runs this delegate, not when the
		// method is called, so SelectedBuilding must still be set at that point.
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kPacket = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();
			
			TurnEvent_UnitAttack kData = new TurnEvent_UnitAttack();
			kData.UniqueKey = SelectedBuilding.UniqueKey;
			kData.EnemyKey = kEnemy.UniqueKey;
			kData.ToByteArray (ref kPacket.m_TurnUserData.m_kTurnInfo);
			// The pending-action flag is raised when the packet is built and lowered again by the
			// error handler.
			SelectedBuilding.IsEventMoveOrAttack = true;
			ObjectManager.Instance.SetTargetIndicator(kEnemy);
			
			kPacket.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime ();
			AsyncSocket.Instance.Send(kPacket, recv_proc);
			
			AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kPacket);
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate (Exception error) 
		{
			if (SelectedBuilding != null)
				SelectedBuilding.IsEventMoveOrAttack = false;
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, null, error_proc);
	}

	// Send For Attack Heroes
	public void ReqAttackEnemy(Entity kEnemy, Vector3 kPos, int iSkillIndex, Vector3 kDirection, HeroUnit kSelectedHero = null)
	{
		// The hero is captured into a local once, so a later change to SelectedHero does not
		// change which unit the queued packet names.
		if (kSelectedHero == null)
		{
			kSelectedHero = SelectedHero;
		}
		
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kPacket = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();
			
			TurnEvent_UnitAttack kData = new TurnEvent_UnitAttack();
			kData.UniqueKey = kSelectedHero.UniqueKey;
			kData.EnemyKey = kEnemy.UniqueKey;
			kData.Position = kPos;
			kData.Direction = kDirection;
			kData.SkillIndex = iSkillIndex;
			kData.ToByteArray(ref kPacket.m_TurnUserData.m_kTurnInfo);
			kSelectedHero.IsEventMoveOrAttack = true;
			
			kPacket.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime ();
			AsyncSocket.Instance.Send(kPacket, recv_proc);
			
			AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kPacket);
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate (Exception error) 
		{
			if (kSelectedHero != null)
				kSelectedHero.IsEventMoveOrAttack = false;
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, null, error_proc);
	}

	public void OnAttackEnemy(Entity kAttacker, Entity kEnemy, Vector3 kPos, int iSkillIndex, Vector3 kDirection)
	{
		// Runs an attack command. The pending flag is cleared first, and then the attack goes
		// ahead only for a controllable soldier or a building whose buffs allow attacking, against
		// a living enemy.
		SoldierUnit kUnit = kAttacker as SoldierUnit;

		if (kUnit != null)
		{
			kUnit.IsEventMoveOrAttack = false;

			if (kUnit == null || kUnit.IsControllable == false)
				return;
			if (kEnemy == null || kEnemy.IsAlive () == false)
				return;
			
			kUnit.CommandAttack (kEnemy.GetBehavior<HitableBehavior> (), iSkillIndex, kDirection);
		}
		else
		{
			// Attack For DefenceBuilding
			DefenceBuilding kBuilding = kAttacker as DefenceBuilding;
			if(kBuilding != null)
			{
				kBuilding.IsEventMoveOrAttack = false;
				if (kBuilding == null || kBuilding.BuffList.IsAttackable () == false)
					return;
				if (kEnemy == null || kEnemy.IsAlive () == false)
					return;
				
				// Buildings receive only the hit target; the skill index and direction are used
				// only for soldiers.
				kBuilding.CommandAttack (kEnemy.GetBehavior<HitableBehavior> ());
			}
		}
	}
	
	public void ReqMovePoint(Vector3 kPos, Vector3 kViewPos, int iSkillIndex, Vector3 kDirection, HeroUnit kSelectedHero = null)
	{
		if (kSelectedHero == null)
		{
			kSelectedHero = SelectedHero;
		}
		
		// Nothing is sent when neither an argument nor SelectedHero gives a hero.
		if (kSelectedHero == null)
			return;
		
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kPacket = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();
			
			TurnEvent_UnitMove kData = new TurnEvent_UnitMove();
			kData.SkillIndex = iSkillIndex;
			kData.SkillPosition = kViewPos;
			kData.MovePosition = kPos;
			kData.UniqueKey = kSelectedHero.UniqueKey;
			kData.Direction = kDirection;
			kData.ToByteArray(ref kPacket.m_TurnUserData.m_kTurnInfo);
			kSelectedHero.IsEventMoveOrAttack = true;
			
			kPacket.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime ();
			AsyncSocket.Instance.Send(kPacket, recv_proc);
			
			AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kPacket);
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate (Exception error) 
		{
			if (kSelectedHero != null)
				kSelectedHero.IsEventMoveOrAttack = false;
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, null, error_proc);
	}
	
	public void OnMovePoint(Entity kMover, Vector3 kSkillPosition, Vector3 kMovePosition, int iSkillIndex, Vector3 kDirection)
	{
		// Clears the pending flag and then moves only a controllable soldier; other entity types
		// are ignored.
		SoldierUnit kUnit = kMover as SoldierUnit;
		if (kUnit != null)
		{
			kUnit.IsEventMoveOrAttack = false;
		}
		if (kUnit == null || kUnit.IsControllable == false)
			return;
		
		kUnit.CommandMoveTo(kMovePosition, kSkillPosition, iSkillIndex, kDirection);
	}
	
	public void ReqSummonRuntimeSoldier(byte byBalloonNumber, RuntimeSoldierInfo kInfo, Vector3 kPos)
	{
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kPacket = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();
			
			TurnEvent_UseBalloon kData = new TurnEvent_UseBalloon();
			kData.BalloonNumber = byBalloonNumber;
			kData.Position = kPos;
			kData.UnitIndex = kInfo.UnitIndex;
			// The unit level sent is the player's refinement level for that soldier, cast to a
			// byte, as is the count.
			kData.UnitLevel = (byte)UserDataManager.Instance.GetSoldierRefinementLevel(kInfo.UnitIndex);
			kData.UnitCount = (byte)kInfo.UnitCount;
			kData.ToByteArray(ref kPacket.m_TurnUserData.m_kTurnInfo);
			
			kPacket.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime ();
			// Unlike the other control requests, this one is recorded in AdvancePvPData before it
			// is sent.
			AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kPacket);
			AsyncSocket.Instance.Send(kPacket, recv_proc);
		};
		
		// A send error clears the pending flag of the selected hero, not of anything tied to the
		// balloon.
		AsyncSocketBase.Error_Process error_proc = delegate (Exception error) 
		{
			if (SelectedHero != null)
				SelectedHero.IsEventMoveOrAttack = false;
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, null, error_proc);
	}

	public void ReqRuntimeSoldierTransport(RuntimeSoldierInfo kInfo)
	{
		// Nothing is sent in replay mode.
		if (NetBattleData.Instance.IsReplayMode == true)
			return;

		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_PVP_SOLDIER_TRANSPORT_REQ kPacket
				= WD_ProtocolBattle.CBS_PVP_SOLDIER_TRANSPORT_REQ.CreateInstance();
			
			kPacket.m_nSoldierIndex = kInfo.UnitIndex;
			kPacket.m_bySoldierCount = (byte)kInfo.UnitCount;
			
			AsyncSocket.Instance.Send(kPacket, recv_proc);
		};
		
		// All bookkeeping happens on ACK: the local soldier count is reduced, the items are
		// refreshed and put on cooldown, the info is added to the transport list used for results,
		// and the use counter and quest progress go up. NAK changes nothing.
		AsyncSocketBase.Recv_Process recv_proc = delegate (System.Object protocol)
		{
			ReaL.Protocol _protocol = (ReaL.Protocol)protocol;
			
			if (_protocol.repository_id () == "WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_ACK")
			{
				// client. local data
				UserDataManager.Instance.DecreaseSoldierCount(kInfo.UnitIndex, (short)kInfo.UnitCount);

				// reset runtimeSoldier
				UpdateInfomationRuntimeSoldierItems();
				
				// Start RunTimeSoldierItem CoolTime
				SetRuntimeSoldierCooltime();

				// For Result
				NetBattleData.Instance.PvPTransportList.Add (kInfo);

				NetBattleData.Instance.TransportUseCount++;
				QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_DROPSHIP_AMOUNT,0,1);
			}
			// failed
			else if (_protocol.repository_id () == "WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_NAK")
			{
				WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_NAK kPacket
					= _protocol as WD_ProtocolBattle.SBC_PVP_SOLDIER_TRANSPORT_NAK;
			}
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate(Exception error) 
		{
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	
	GameObject GetBalloonByNumber(int iBalloonNumber)
	{
		// A missing array or a number past its end gives null, and then OnSummonRuntimeSoldier
		// spawns no balloon.
		if (Prefab_Balloons == null || Prefab_Balloons.Length <= iBalloonNumber)
			return null;
		
		return Prefab_Balloons[iBalloonNumber];
	}

	#region Runtime

	// set runtime summon
	public void OnSummonRuntimeSoldier(int iBalloonNum, List<SoldierPlaceInfo> kPlaceList, Vector3 kPos, TeamType eType = TeamType.Attacker)
	{
		// Queues a timed drop of kPlaceList and shows a balloon over kPos.
		float fSpawnTime = BattleDataManager.Instance.RuntimeSoldierSpawnTime;
		float fSpawnInterval = BattleDataManager.Instance.RuntimeSoldierSpawnInterval;
		
		// Create Runtime Summon Info
		RuntimeSoldierGenerateInfo kInfo = new RuntimeSoldierGenerateInfo();
		kInfo.mPlaceList = kPlaceList;
		kInfo.Position = kPos;
		kInfo.mTeam = eType;
		// The first placement waits spawn time plus one interval; CheckRuntimeSummonInfo then
		// spaces the rest by the interval.
		kInfo.GeneratorableTime = fSpawnTime + fSpawnInterval;
		mRuntimeSummonInfo.Add (kInfo); // Add KeyValue In Update

		// Spawn Balloon GameObject
		GameObject kBalloon = GetBalloonByNumber (iBalloonNum);
		if (kBalloon != null)
		{
			// Vector3 is a value type, so changing y here only changes the balloon's target; the
			// queued entry keeps the original position.
			kPos.y = kBalloon.transform.position.y;

			GameObject kBalloonInstance = kBalloon.Spawn();
			NewBattle_BalloonController kController = kBalloonInstance.GetComponent<NewBattle_BalloonController> ();
			
			// The queue entry is already added, so soldiers still drop even when the balloon has
			// no controller and is destroyed.
			if (kController == null)
			{
				// When did not exist Component
				Destroy (kBalloonInstance);
				return;
			}

			// The balloon tweens from z -100 down to the target over the spawn time, then lasts
			// placement count × interval; with 4 placements and interval 0.5 that is 2 seconds.
			kController.SetTween (new Vector3 (kPos.x, kPos.y, -100f), kPos, fSpawnTime, kPlaceList.Count * fSpawnInterval, 0.1f);

			// Instantiate TargetPosition SpriteRenderer
			if (NetBattleData.Instance.IsAttacker == true && NetBattleData.Instance.IsNetPvPType() == true)
			{
				// The target marker is placed only for the attacker in PvP.
				GameObject kInstTragetPosRenderer = Instantiate (Prefab_BalloonTargetPos) as GameObject;
				if (kInstTragetPosRenderer != null)
				{
					kInstTragetPosRenderer.name = "BalloonTargetPos";
					kInstTragetPosRenderer.transform.position = kPos;
				}
			}
		}
	}
	#endregion
	
	/// <summary>
	/// True for exactly the seven stage indexes listed; the stage-result ACK uses it to set the
	/// new-notice preferences when such a stage is newly cleared.
	/// </summary>
	bool CheckNewDifficultyAndThema(int stageIndex)
	{
		switch(stageIndex)
		{
		case 1112:
			return true;
		case 1212:
			return true;
		case 1312:
			return true;
		case 1412:
			return true;
		case 2112:
			return true;
		case 2212:
			return true;
		case 2312:
			return true;
		}		
		
		return false;
	}

	#region TurnEvent

	public void ReqUnitUseSkill(long UniqueKey, int skillNumber)
	{
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kPacket = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();
			
			TurnEvent_UseSkill kData = new TurnEvent_UseSkill();
			kData.SkillSlotNum = (short)skillNumber;
			// The long key is cast to int for the turn event.
			kData.UniqueKey = (int)UniqueKey;
			kData.ToByteArray(ref kPacket.m_TurnUserData.m_kTurnInfo);
			
			kPacket.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime ();
			AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kPacket);
			
			AsyncSocket.Instance.Send(kPacket, recv_proc);
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate (Exception error) 
		{};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, null, error_proc);
	}

	public void ReqUnitCancelSkill(long UniqueKey)
	{
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kPacket = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();
			
			TurnEvent_UseSkill kData = new TurnEvent_UseSkill();
			// A slot number of -1 in the use-skill event is how a cancel is sent.
			kData.SkillSlotNum = -1;
			kData.UniqueKey = (int)UniqueKey;
			kData.ToByteArray(ref kPacket.m_TurnUserData.m_kTurnInfo);
			
			kPacket.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime ();
			AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kPacket);
			
			AsyncSocket.Instance.Send(kPacket, recv_proc);
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate (Exception error) 
		{};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, null, error_proc);
	}
	
	public void ReqUseDefenceSkill(SkillController kController, int iHeroIndex, int iSkillIndex, Vector3 kPos)
	{
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ kPacket = WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ.CreateInstance();
			
			TurnEvent_UseDefenceSkill kData = new TurnEvent_UseDefenceSkill();
			kData.HeroIndex = iHeroIndex;
			kData.Position = kPos;
			kData.SkillIndex = iSkillIndex;
			kData.ToByteArray(ref kPacket.m_TurnUserData.m_kTurnInfo);
			
			kPacket.m_nTickTime = EntityMaster.Instance.GetNextCtrlTickTime ();
			AdvancePvPData.Instance.Do_CBS_PVP_USER_CONTROL_REQ(kPacket);
			
			AsyncSocket.Instance.Send(kPacket, recv_proc);
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate (Exception error) 
		{};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, null, error_proc);
		
		// Runs right after the request is queued, not on an answer, and only when the local team
		// is the defender.
		if (kController != null && NetBattleData.Instance.GetMyTeamType () == TeamType.Defender)
		{
			kController.ProcessAfterUsedSkill ();
		}
	}

	#endregion
	
	#region BattleEnd
	//battle ended
	//bIgnoreGameEnd : doesnt check if game ended or not
	public bool ReqBattleEnd(bool bBattleStageChange = false)
	{
		// Returns true when the end was already handled. A false return leaves ProcessedGameEnd
		// unset so the caller can try again.
		if (ProcessedGameEnd)
		{
			return true;
		}

		// The state switch happens before the mode checks, so it takes place even when this call
		// later returns false.
		if(bBattleStageChange)
			NewBattleMaster.Instance.ChangeBattleState(NewBattleMaster.BattleState.BattleEndEffect);

		// Stage Clear Missoin Callback
		if(NetBattleData.Instance.IsAttacker && NetBattleData.Instance.BattleDestroyRate.get() > 50)
		{
			NewBattle_DestroyRate.Instance.OnCheckChallenge(3);
		}
		
		// PvP needs a live socket and a login; entity behaviours stop before the result request is
		// sent.
		if (NetBattleData.Instance.IsNetPvPType())
		{
			if (AsyncSocket.Instance.IsConnected() == false)
			{
				return false;
			}
			
			if (GlobalData.Instance.IsLogin == false)
			{
				return false;
			}
			
			EntityMaster.Instance.SetActiveBehavior(false);
			ReqBattleResult();
			
			// The flag is set only after ReqBattleResult, because that method returns at once when
			// ProcessedGameEnd is already true.
			ProcessedGameEnd = true;
			
		}
		// Tutorial Defence
		else if (NetBattleData.Instance.IsTutorialDefence())
		{
			// Tutorial defence sends nothing, so the flag is set first.
			ProcessedGameEnd = true;

			EntityMaster.Instance.SetActiveBehavior(false);
			if (GlobalData.Instance.IsTutorialPlaying)
			{
				MainTutorial.Instance.OnDefenceBattleEnd();
			}
		}
		// Tutorial Attack
		else if (NetBattleData.Instance.IsTutorialAttack())
		{
			if (GlobalData.Instance.IsTutorialPlaying)
			{
				MainTutorial.Instance.OnBattleFinished();
			}
			
			ProcessedGameEnd = true;
		}
		else if (NetBattleData.Instance.IsNetDefencePvEType())
		{
			if (AsyncSocket.Instance.IsConnected() == false)
			{
				return false;
			}
			
			EntityMaster.Instance.SetActiveBehavior(false);
			// Called before setting the flag for the same reason as in PvP: ReqDefenceStageResult
			// returns early when the flag is already set.
			ReqDefenceStageResult(false);
			
			ProcessedGameEnd = true;
		}
		else if (NetBattleData.Instance.IsNetPvEType())
		{
			if (AsyncSocket.Instance.IsConnected() == false)
			{
				return false;
			}
			
			EntityMaster.Instance.SetActiveBehavior(false);
			
			// A tutorial that is not ready to end returns false after behaviours were already
			// stopped, leaving the flag unset.
			if (GlobalData.Instance.IsTutorialPlaying && !MainTutorial.Instance.IsEnableToTutorialStageEnd)
			{
				return false;
			}
			
			ReqStageResult(false);

			ProcessedGameEnd = true;
		}
		else if (NetBattleData.Instance.IsNetGuildWarType())
		{
			if (AsyncSocket.Instance.IsConnected() == false)
			{
				return false;
			}
			
			EntityMaster.Instance.SetActiveBehavior(false);
			
			if (GlobalData.Instance.IsTutorialPlaying && !MainTutorial.Instance.IsEnableToTutorialStageEnd)
			{
				return false;
			}
			
			ReqGuildWarStageResult(false);

			ProcessedGameEnd = true;
		}
		// Test
		else
		{
			ProcessedGameEnd = true;
			
			EntityMaster.Instance.SetActiveBehavior(false);
			
			// In replay mode the method returns true before BattleEnd is called.
			if (NetBattleData.Instance.IsReplayMode == true)
			{
				return true;
			}
			
			// inactivate inside of if to re-battle runtimesoldier
			if (NewBattleMaster.Instance.IsTutorialMode == false && NetBattleData.Instance.IsSingleTest() == true)
			{
				// A plain single test shows the test result; every other path clears the player's
				// soldier list, and only non-single-test runs show it.
				NewBattleUI_Result.Instance.TestResult(true, true, false);
			}
			else
			{
				// inactivate
				UserDataManager.Instance.MySoldierList.elementVector.Clear();

				if (NetBattleData.Instance.IsSingleTest() == false)
				{
					// active
					NewBattleUI_Result.Instance.TestResult(true, true, true);
				}
			}

			// Test paths end the battle data directly, with no request.
			NetBattleData.Instance.BattleEnd();
		}
		
		return true;
	}

	public void ReqTutorialResult(bool bIgnoreBattleEnd = false)
	{
		// bIgnoreBattleEnd lets the tutorial result be shown even after the game end was
		// processed.
		if (!bIgnoreBattleEnd && ProcessedGameEnd)
		{
			return;
		}

		if (NetBattleData.Instance.IsReplayMode == true)
		{
			return;
		}

		// Marked as received at once because the tutorial builds its result locally.
		DidReceivedBattleResult = true;

		PVPAttackerResultInfo _stageResultInfo = new PVPAttackerResultInfo();
		MakeBattleResultInfoForTutorial(ref _stageResultInfo);
		
		NewBattleUI_Result.Instance.SettingResultForTutorial(
			_stageResultInfo, 
			NetBattleData.Instance.IsAttacker, 
			true);
	}

	public void ReqDefenceTutorialResult(bool bIgnoreBattleEnd = false)
	{
		
	}

	// Making BattleResultInfo For Tutorial
	void MakeBattleResultInfoForTutorial(ref PVPAttackerResultInfo kInfo)
	{
		TBL.WD_Tutorial.Tutorial.Values TblVal;
		TblVal = TableManager.GetTutorialReward(14);

		// Clamp(x, 0, x) keeps values of zero or more and turns a negative table value into 0; -5
		// gives 0 and 300 stays 300.
		kInfo.m_kAcquireResourceInfo.m_nAcquireGold = Mathf.Clamp(TblVal.RewardGold, 0, TblVal.RewardGold);
		kInfo.m_kAcquireResourceInfo.m_nAcquireManaStone = Mathf.Clamp(TblVal.RewardManaStone, 0, TblVal.RewardManaStone);
		kInfo.m_kAcquireResourceInfo.m_nAcquireSoul = Mathf.Clamp(TblVal.RewardSoul, 0, TblVal.RewardSoul);
		kInfo.m_kAddRewardInfo.m_nAddRewrdCashPoint = Mathf.Clamp(TblVal.RewardCash, 0, TblVal.RewardCash);

		// The tutorial result always reports full destruction and no battle points.
		kInfo.m_nDestroyRate = 100;
	    kInfo.m_nAddBattlePoint = 0;
		kInfo.m_kAddRewardInfo.m_nAddRewrdCashPoint = TblVal.RewardCash;

		// Skip SoldierList
	}
	
	// PvP Result
	private void ReqBattleResult()
	{
		// Only the attacker submits a PvP result, and never in replay.
		if (ProcessedGameEnd)
		{
			return;
		}

		if (NetBattleData.Instance.IsReplayMode == true)
		{
			return;
		}

		if (NetBattleData.Instance.IsAttacker == false)
			return;

		// The packet is created now but filled when the socket runs the send delegate.
		WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ kResultPacket = 
			WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ.CreateInstance();

		PvPGainResourceController kPvPGain = NewBattleUI_Plunder.Instance.Ctrl_PvPGain;

		// Send Request
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			GlobalData.Instance.IsAfterBattle = true;
			
			Dictionary<long, BattleResultUnitInfo> kOntleDict = new Dictionary<long, BattleResultUnitInfo>();
			// Any turn data still pending is attached together with the final tick time.
			kResultPacket.m_nTickTime = EntityMaster.Instance.GetNextTickTime();
			AdvancePvPData.Instance.MakeRemainTurnDataListForBattleResult(ref kResultPacket);

			// The rate is the last value stored by Update, cast to a byte.
			kResultPacket.m_nDestroyRate = (byte)NetBattleData.Instance.BattleDestroyRate.get();
			
			// check StoreHouse
			Entity kStoreHouse = EntityMaster.Instance.GetStorehouseBuilding();
			// A storehouse or city hall that can no longer be found is reported as destroyed (1).
			kResultPacket.m_bStoreHouseDestroy = (kStoreHouse == null) ? (byte)1 : (byte)0;
			
			// check CityHall
			Entity kCityHall = EntityMaster.Instance.GetCityhall();
			kResultPacket.m_bCityHallDestroy = (kCityHall == null) ? (byte)1 : (byte)0;
			
			// HeroSkill Q,W,E
			kResultPacket.m_nSpecialSkillCnt = NetBattleData.Instance.SpecialSkillUseCount;
			if(NetBattleData.Instance.SpecialSkillUseCount > 0)
			{
				QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HEROTRIGER_AMOUNT,0,NetBattleData.Instance.SpecialSkillUseCount);
			}

			MakeAttackerResultInfo(kResultPacket.m_nDestroyRate, ref kResultPacket.m_kAttackerInfo);
			AsyncSocket.Instance.Send(kResultPacket, recv_proc);
			// The tick of the result packet is registered so the answer to it can be matched.
			AdvancePvPData.Instance.AddToResponseList (kResultPacket.m_nTickTime);
		};
		
		AsyncSocketBase.Recv_Process recv_proc = delegate (System.Object protocol)
		{
			ReaL.Protocol _protocol = (ReaL.Protocol)protocol;
			
			// A NAK is handed to NewBattleMaster; this handler does nothing on an ACK.
			if (_protocol.repository_id () == "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NAK")
			{
				//. BattleEndTime
				NewBattleMaster.Instance.Process_SBC_PVP_BATTLE_RESULT_NAK();
			}
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate(Exception error) 
		{
			// Clears the guard so the end can be submitted again, and sets NewBattleMaster's idle
			// time to one frame interval.
			ProcessedGameEnd = false;
			NewBattleMaster.Instance._BattleEndIdleTime = EntityMaster.Instance.FrameInterval; 
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	
	// Best I Can!
	// and Result Animation Start
	private void ReqDefenceStageResult(bool bIgnoreProcessEnd = false)
	{
		if (!bIgnoreProcessEnd && ProcessedGameEnd)
		{
			return;
		}
		
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_DEFENCE_STAGE_RESULT_REQ kPacket
				= WD_ProtocolBattle.CBS_DEFENCE_STAGE_RESULT_REQ.CreateInstance();

			// The packet carries the destroy rate and kill rate cast to bytes, play time cast to
			// short, and the number of crystals gained.
			kPacket.m_nDestroyRate = (byte)NetBattleData.Instance.BattleDestroyRate.get ();
			kPacket.m_nKillRate = (byte)DefencePvEController.Instance.GetDefencePvEDestroyRate ();
			kPacket.m_nPlayTime = (short)NetBattleData.Instance.BattlePlayingTime;
			kPacket.m_nCrystalEnergyCnt = NetBattleData.Instance.HeroCrystalGetCount;
			if(NetBattleData.Instance.HeroCrystalGetCount > 0)
			{
				QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_CRYSTALENERGY_AMOUNT,0,NetBattleData.Instance.HeroCrystalGetCount);
			}

			AsyncSocket.Instance.Send(kPacket, recv_proc);
		};
		
		AsyncSocketBase.Recv_Process recv_proc = delegate (System.Object protocol)
		{
			ReaL.Protocol _protocol = (ReaL.Protocol)protocol;
			
			if (_protocol.repository_id () == "WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK")
			{
				WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK kPacket 
					   = _protocol as WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK;
				
				GlobalData.Instance.IsAfterBattle = false;
				// Back Key lock for Stop BattleResult Directing 
				GlobalData.Instance.BackButtonLock = true;
				// Set only on ACK, together with the back-button lock.
				DidReceivedBattleResult = true;
				
				UserDataManager.Instance.Existed = 0;
				
				// The result screen gets the server's win flag and result info.
				NewBattleUI_Result.Instance.SettingResultForDefencePvE (kPacket.kResultInfo.m_bResult, kPacket.kResultInfo, NetBattleData.Instance.IsAttacker, true);
				
                // 미니게임 포인트 적용
                UserDataManager.Instance.SetMiniGamePoint(kPacket.m_nTotMiniGamePoint);

				// Mark for achieved star of pve modestage_id lists
				if(kPacket.kResultInfo.m_bResult > 0)
				{
					UserDataManager.Instance.UpdateMyDefenceStageAchieveStarList (NetBattleData.Instance.CurrentDefenceStage);
				}
				
				if(TownMaster.Instance != null)
					TownMaster.Instance.ReflashUserDataView();
				
				NewBattleUI_Plunder.Instance.Ctrl_PvPGain.ShowLog();

				// log
				if(kPacket.kResultInfo.m_bResult == 0)
				{
					// A loss is logged with 0; a win is logged with the stage's mailbox index from
					// the table.
					PjwdLogUtility.Battle_Result_DefencePvE(NetBattleData.Instance.CurrentDefenceStage, kPacket.kResultInfo, 0);
				}
				else
				{
					TBL.WD_DefenceStage.Base.Values kTBLStgVal = TableManager.GetDefencestage(NetBattleData.Instance.CurrentDefenceStage);

					PjwdLogUtility.Battle_Result_DefencePvE(NetBattleData.Instance.CurrentDefenceStage, kPacket.kResultInfo, kTBLStgVal.MailBoxIndex);
				}
			}
			
			if (_protocol.repository_id () == "WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_NAK")
			{
				WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_NAK kPacket 
					      = _protocol as WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_NAK;
				
				// 팝업메세지
				string strServerMsg = TableManager.GetErrorMessage(kPacket.m_wErrorCode, "WD_ProtocolBattle", GlobalData.Instance.mRegionCode);
				// A NAK shows the server error text; pressing OK leads to
				// OnClickBattleResultNakPopup, which returns to login.
				CommonPopupView.Instance.onOKMethod = OnClickBattleResultNakPopup;
				CommonPopupView.Instance.ShowWindow(string.Empty, strServerMsg, false);                
			}
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate(Exception error) 
		{
			// A transport error clears the guard so the result can be sent again.
			ProcessedGameEnd = false;
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	
	// Best I Can!
	// and Result Animation Start
    private void ReqStageResult(bool bIgnoreGameEnd = false)
	{
		if (!bIgnoreGameEnd && ProcessedGameEnd)
		{
			return;
		}

		// The win flag starts as a local guess: an attacker wins at 50 or more and a defender
		// below 50. The ACK handler sets it again from the server's destroy rate.
		bool bIsWin = false;
		if (!NetBattleData.Instance.IsAttacker && NetBattleData.Instance.BattleDestroyRate.get() < 50f)
		{
			bIsWin = true;
		}
		if (NetBattleData.Instance.IsAttacker && NetBattleData.Instance.BattleDestroyRate.get() >= 50f)
		{
			bIsWin = true;
		}

		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolBattle.CBS_STAGE_BATTLE_RESULT_REQ kPacket
				= WD_ProtocolBattle.CBS_STAGE_BATTLE_RESULT_REQ.CreateInstance();
			Dictionary<long, BattleResultUnitInfo> kOntleDict = new Dictionary<long, BattleResultUnitInfo>();
			
			kPacket.m_nDestroyRate = (byte)NetBattleData.Instance.BattleDestroyRate.get();
			kPacket.m_nSpecialSkillCnt = NetBattleData.Instance.SpecialSkillUseCount;

			// Null placements and keys of -1 are left out of the hero list.
			for (int i = 0; i < NewBattleUI_BattleSetting.Instance.List_HeroPlacements.Count; i++)
			{
				if(NewBattleUI_BattleSetting.Instance.List_HeroPlacements[i] != null
				   && NewBattleUI_BattleSetting.Instance.List_HeroPlacements[i].m_nHeroUniqueKey != -1)
					kPacket.m_kHeroList.elementVector.Add((int)NewBattleUI_BattleSetting.Instance.List_HeroPlacements[i].m_nHeroUniqueKey);
			}

			// HeroSkill Q,W,E
			if(NetBattleData.Instance.SpecialSkillUseCount > 0)
			{
				QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HEROTRIGER_AMOUNT,0,NetBattleData.Instance.SpecialSkillUseCount);
			}

			MakeAttackerResultInfo_PVE(kPacket.m_nDestroyRate);
			AsyncSocket.Instance.Send(kPacket, recv_proc);
		};
		
		AsyncSocketBase.Recv_Process recv_proc = delegate (System.Object protocol)
		{
			ReaL.Protocol _protocol = (ReaL.Protocol)protocol;
			
			if (_protocol.repository_id () == "WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK")
			{
				WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK kPacket 
					= _protocol as WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK;
                
                
                // Read before SetUserPoint applies the new points, then passed to the
                // asset-variance log along with the stage label.
                WD_Struct.UserDataInfo oldinfo = UserDataManager.Instance.GetUserData();
                
				// Battle Result
				// userData
				UserDataManager.Instance.SetUserPoint(kPacket.kPointInfo);
				
				if (HeroTiredController.Instance != null)
				{
					for (int i = 0; i < kPacket.kResultInfo.m_kRecoveryHeroList.elementVector.Count; i++)
					{
						HeroTiredController.Instance.AddTiredHero
							(kPacket.kResultInfo.m_kRecoveryHeroList.elementVector[i].m_llHeroIdentity,
							 kPacket.kResultInfo.m_kRecoveryHeroList.elementVector[i].m_nRemainSec);
					}
				}

                string stageStr = "StageNum["+NetBattleData.Instance.CurrentStage.ToString()+"]";
                PjwdLogUtility.AssetVariance(oldinfo, NFreeLogAsset.AssetVarianceType.BattleResult_PvE, stageStr);
				
                // 미니게임 포인트 적용
                UserDataManager.Instance.SetMiniGamePoint(kPacket.m_nTotMiniGamePoint);
                

                // The bonus hero is added only when FirstStageClearBonusHeroIndex is above zero.
                if (FirstStageClearBonusHeroIndex > 0)
                {
                    UserDataManager.Instance.AddHeroList(FirstStageClearBonusHeroIdentity, FirstStageClearBonusHeroIndex, 1, 0);
                }

				GlobalData.Instance.IsAfterBattle = false;
				// Back Key lock for Stop BattleResult Directing 
				GlobalData.Instance.BackButtonLock = true;
				DidReceivedBattleResult = true;
	
				UserDataManager.Instance.Existed = 0;

				NewBattleUI_Result.Instance.SettingResultForPvE(
					kPacket.kResultInfo, 
					NetBattleData.Instance.IsAttacker, 
					true);

				// Mark for achieved star of pve modestage_id lists
				WD_Define.STAGE_COMPLETED_CLASS_TYPE eStageStarMark = WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_NONE;
				// Stars come from the server rate: 100 gives perfect, 75 to 99 excellent, 50 to 74
				// normal, and below 50 none. For example, 80 is excellent.
				if(kPacket.kResultInfo.m_nDestroyRate >= 100.0f)
				{
					eStageStarMark = WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_PERFECT;
				}
				else if(kPacket.kResultInfo.m_nDestroyRate >= 75.0f 
				        && kPacket.kResultInfo.m_nDestroyRate < 100.0f)
				{
					eStageStarMark = WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_EXCELLENT;
				}
				else if(kPacket.kResultInfo.m_nDestroyRate >= 50.0f 
				        && kPacket.kResultInfo.m_nDestroyRate < 75.0f)
				{
					eStageStarMark = WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_NORMAL;
				}
				else
				{
					eStageStarMark = WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_NONE;
				}

				if(eStageStarMark == WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_NONE)
				{
					// do not star mark if we have no completed class
					// 별표시 형식 없을 경우 마킹처리 하지 않는다
				}
				else
				{
					bool bFound = false;
					
					for (int j = 0; j < UserDataManager.Instance.MyStageAchieveStarList.elementVector.Count; j++)
					{
						if(NetBattleData.Instance.CurrentStage == UserDataManager.Instance.MyStageAchieveStarList.elementVector[j].m_nStageIndex)
						{
							bFound = true;
							
							// An existing entry is replaced only when the new class has a higher
							// enum value, so a worse replay never lowers the mark.
							if((int)eStageStarMark 
							   > (int)UserDataManager.Instance.MyStageAchieveStarList.elementVector[j].eType)
							{
								UserDataManager.Instance.MyStageAchieveStarList.elementVector.RemoveAt(j);
								
								StageInfo kInfo = new StageInfo();
								kInfo.m_nStageIndex = NetBattleData.Instance.CurrentStage; 
								kInfo.eType = eStageStarMark;
								UserDataManager.Instance.MyStageAchieveStarList.elementVector.Add(kInfo);
							}
						}
					}
					
					// Add New Stagemark
					if(!bFound)
					{
						// A stage without any entry gets a new one with this class.
						StageInfo kInfo = new StageInfo();
						kInfo.m_nStageIndex = NetBattleData.Instance.CurrentStage; 
						kInfo.eType = eStageStarMark;
						UserDataManager.Instance.MyStageAchieveStarList.elementVector.Add(kInfo);
					}
				}
				
				if(TownMaster.Instance != null)
					TownMaster.Instance.ReflashUserDataView();
				
				
				NewBattleUI_Plunder.Instance.Ctrl_PvPGain.ShowLog();

				// 영웅 획득 미션 체크
				if(kPacket.kResultInfo.m_kAddRewardInfo.m_nAddRewardHeroIndex > 0)
				{
					QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_GET_AMOUNT,
					                                             kPacket.kResultInfo.m_kAddRewardInfo.m_nAddRewardHeroIndex,1);
				}

				// Treasure Check
				short sDiff, sStage;
				string strThema, strName, strRegion;
				TableManager.GetStageBase(NetBattleData.Instance.CurrentStage, out sDiff, out sStage, out strThema, 
				                          out strName, out strRegion);


				// 첫 승리시
                bool IsNewStage = false;

				// From here the win flag follows the server's destroy rate: 50 or more counts as a
				// win.
				if(kPacket.kResultInfo.m_nDestroyRate >= 50f)
				{
					bIsWin = true;
				}
				else
				{
					bIsWin = false;
				}

				if(bIsWin == true)
				{									


					QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_STAGE_WIN_AMOUNT, sDiff, sStage);
					QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_STAGE_CLEAR,NetBattleData.Instance.CurrentStage, 0);
					
					// 완료된 스테이지 담아놓기(저장은 안한다..)
					WD_Struct.StageBattleInfo kStageBattleInfo = new WD_Struct.StageBattleInfo();
					// Each win appends a new stage entry with four zero mission bytes, even when
					// the stage was cleared before.
					kStageBattleInfo.m_nStageIndex = NetBattleData.Instance.CurrentStage;
					
					for(int i = 0;i<4;++i)
					{
						kStageBattleInfo.m_MissionClears.elementVector.Add((byte)0);
                            
					}
					
					UserDataManager.Instance.MyStageList.elementVector.Add(kStageBattleInfo);




					// The first-clear bonus is turned off first; it is turned on again only when
					// stored progress advances below.
					NewBattleUI_Result.Instance.OffFirstClearBonus();
					
					#region 최종 완료 스테이지 저장
					int easyStageIndex = UserDataManager.Instance.GetUserData().m_nEasyStageIndex;
					int difficultStageIndex = UserDataManager.Instance.GetUserData().m_nNormalStageIndex;
					int hardStageIndex = UserDataManager.Instance.GetUserData().m_nHardStageIndex;
					// Progress for a difficulty moves only when the cleared stage is exactly the
					// next stage after the stored index, and never once the stored index equals
					// that difficulty's end value; such a move also counts as a new stage.
					if (NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
					{
						//완료된 스테이지가 다음 스테이지인 경우에만 갱신한다.
                        if (UserDataManager.Instance.GetUserData().m_nEasyStageIndex != 1412)
                        {
                            TBL.WD_Stage.Stage_Easy.Values easy_value
                                = TableManager.GetNextEasyStage(UserDataManager.Instance.GetUserData().m_nEasyStageIndex, 4);

                            if (easy_value != null && NetBattleData.Instance.CurrentStage == easy_value.StageIndex)
                            {
                                UserDataManager.Instance.GetUserData().m_nEasyStageIndex = (short)NetBattleData.Instance.CurrentStage;
                                NewBattleUI_Result.Instance.OnFirstClearBonus();
                                IsNewStage = true;
                            }
                        }
					}
					else if (NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
					{
						//완료된 스테이지가 다음 스테이지인 경우에만 갱신한다.
                        if (UserDataManager.Instance.GetUserData().m_nNormalStageIndex != 2412)
                        {
                            TBL.WD_Stage.Stage_Normal.Values normal_value
                                = TableManager.GetNextNormalStage(UserDataManager.Instance.GetUserData().m_nNormalStageIndex, 4);

                            if (normal_value != null && NetBattleData.Instance.CurrentStage == normal_value.StageIndex)
                            {
                                UserDataManager.Instance.GetUserData().m_nNormalStageIndex = (short)NetBattleData.Instance.CurrentStage;
                                NewBattleUI_Result.Instance.OnFirstClearBonus();
                                IsNewStage = true;
                            }
                        }
					}
					else if (NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
					{
						//완료된 스테이지가 다음 스테이지인 경우에만 갱신한다.
                        if (UserDataManager.Instance.GetUserData().m_nHardStageIndex != 3412)
                        {
                            TBL.WD_Stage.Stage_Hard.Values hard_value
                                = TableManager.GetNextHardStage(UserDataManager.Instance.GetUserData().m_nHardStageIndex, 4);

                            if (hard_value != null && NetBattleData.Instance.CurrentStage == hard_value.StageIndex)
                            {
                                UserDataManager.Instance.GetUserData().m_nHardStageIndex = (short)NetBattleData.Instance.CurrentStage;
                                NewBattleUI_Result.Instance.OnFirstClearBonus();
                                IsNewStage = true;
                            }
                        }
					}
					#endregion
				}

                // For a newly cleared stage on CheckNewDifficultyAndThema's list, the new-notice
                // flag and stage index are stored.
                if (IsNewStage)
                {
                    if (CheckNewDifficultyAndThema(NetBattleData.Instance.CurrentStage))
                    {
                        GlobalData.Instance.m_PlayerPrefs_NewNotice = 1;
                        GlobalData.Instance.m_PlayerPrefs_NewNotice_Index = NetBattleData.Instance.CurrentStage;
                    }
                }

                // 리전&챕터 클리어 기록
                if (NetBattleData.Instance.CurrentStage > UserDataManager.Instance.LastClearStageIndex)
                {
                    // The last-clear index only ever grows.
                    UserDataManager.Instance.SetLastClearStageIndex(NetBattleData.Instance.CurrentStage);
                }

				

				// Change Battle Stage
				NewBattleMaster.Instance.ChangeBattleState(NewBattleMaster.BattleState.BattleEndWait);
				
				// Completed Battle Then Reflash QuestUI
				// Don't Clear
				QuestManager.Instance.CheckNewQuests();



				// PjwdLogUtility Callback
                string strBattleRequestedID = string.Empty;
                int BattleType = 0;
                int StagePveIdx = 0;

                // 전투타입
                if (NetBattleData.Instance.IsNetPvPType())
                {
                    BattleType = 0;
                }
                else if (NetBattleData.Instance.IsNetPvEType())
                {
                    BattleType = 1;
                    StagePveIdx = NetBattleData.Instance.CurrentStage;
                }
                else if (NetBattleData.Instance.IsNetDefencePvEType())
                {
                    BattleType = 2;
                    StagePveIdx = NetBattleData.Instance.CurrentDefenceStage;
                }

                // 난이도
                int level = 0;
                // The log level is 0, 1 or 2 for easy, normal and hard.
                if (NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
                {
                    level = 0;
                }
                else if (NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
                {
                    level = 1;
                }
                else if (NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
                {
                    level = 2;
                }

                
                // 영웅리스트
                long[] HeroIndexList = new long[PjwdLogUtility.MAX_STAGE_HERO_COUNT];
                // Fixed-size arrays that MakeStageHeroList and MakeStageSoldierList fill from the
                // placement lists for the stage log.
                int[] HeroLevelList = new int[PjwdLogUtility.MAX_STAGE_HERO_COUNT];
                int[] HeroGradeList = new int[PjwdLogUtility.MAX_STAGE_HERO_COUNT];
                
               
                PjwdLogUtility.MakeStageHeroList(NewBattleUI_BattleSetting.Instance.List_HeroPlacements, ref HeroIndexList, ref HeroLevelList, ref HeroGradeList);


                // 병사리스트
                int[] SoldierIndexList = new int[PjwdLogUtility.MAX_STAGE_SOLDIER_COUNT];
                int[] SoldierLevelList = new int[PjwdLogUtility.MAX_STAGE_SOLDIER_COUNT];
                int[] SoldierCountList = new int[PjwdLogUtility.MAX_STAGE_SOLDIER_COUNT];

                
                PjwdLogUtility.MakeStageSoldierList(NewBattleUI_BattleSetting.Instance.List_SoldierPlacements, ref SoldierIndexList, ref SoldierLevelList, ref SoldierCountList);
                

                 PjwdLogUtility.Battle_Result_Stage(bIsWin, IsNewStage, level, HeroIndexList, HeroLevelList, HeroGradeList, SoldierIndexList, SoldierLevelList, SoldierCountList, kPacket.kResultInfo.m_kAcquireInfo, kPacket.kResultInfo.m_kAddRewardInfo);

			}
			
			if (_protocol.repository_id () == "WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_NAK")
			{
				WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_NAK kPacket 
					= _protocol as WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_NAK;
				
				// 팝업메세지
				string strServerMsg = TableManager.GetErrorMessage(kPacket.m_wErrorCode, "WD_ProtocolBattle", GlobalData.Instance.mRegionCode);
				CommonPopupView.Instance.onOKMethod = OnClickBattleResultNakPopup;
				CommonPopupView.Instance.ShowWindow(string.Empty, strServerMsg, false);
			}
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate(Exception error) 
		{
			ProcessedGameEnd = false;
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	
	// error msg 확인시 처리 로직
	void OnClickBattleResultNakPopup()
	{
		// After a result NAK, this marks a server warning, resets the town scene, drops both
		// socket connections, clears the community and calculation flags, and loads the "NewLogin"
		// scene with a quick loading image.
		if(ObjectManager.Instance != null)
			ObjectManager.Instance.SetServerWarnning(true);

		if(SceneChangeMaster.Instance != null)
			SceneChangeMaster.Instance.InitTownScene();

		AsyncSocket.Instance.ClearConnections(true);		
		GuildSocket.Instance.ClearConnections(true);
		GlobalData.Instance.IsReceiveCommunityPacket = false;
		GlobalData.Instance.IsBoobooCalculateStart = false;
		GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK);
		LevelLoadManager.LoadLevel("NewLogin");
	}
	
	//. 길드전 처리
	public void ReqGuildWarStageResult(bool bIgnoreGameEnd = false)
	{
		// Declared outside the delegate but computed inside it, when the socket runs the send.
		float fMyDestroyRate = 0;
		
		if (!bIgnoreGameEnd && ProcessedGameEnd)
		{
			return;
		}
				
		AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolGuild.CGS_GUILDBATTLE_RESULT_REQ kPacket
				= WD_ProtocolGuild.CGS_GUILDBATTLE_RESULT_REQ.CreateInstance();
			
			//. 파괴된 BD들의 HP값 계산해서 보낸다.
			GuildStageBDDataList kBDList = new GuildStageBDDataList();
			
			// Sends the remaining HP of every tracked guild building, keyed by unique id cast to
			// int.
			foreach(KeyValuePair<long,int> data in NetBattleData.Instance.mBattleGuildBuildingHpList)
			{
				GuildStageBDData kBDData = new GuildStageBDData();
				kBDData.m_nUniqueKey = (int)data.Key;
				kBDData.m_nRemainHP = (int)data.Value;
				kBDList.elementVector.Add(kBDData);
			}
			
			kPacket.kBDList = kBDList;

			fMyDestroyRate = 0;
			// This player's share is the current rate minus the rate recorded for the stage,
			// floored at 0; it stays 0 when the stage has no record. A total of 62.5 with 40
			// recorded gives 22.5.
			if (GuildManager.Instance.GuildWarDestroyRates.ContainsKey (NetBattleData.Instance.GuildWarStageIndex) == true)
			{
				fMyDestroyRate = NetBattleData.Instance.BattleDestroyRate.get() - GuildManager.Instance.GuildWarDestroyRates[NetBattleData.Instance.GuildWarStageIndex];
				if (fMyDestroyRate <= 0)
				{
					fMyDestroyRate = 0;
				}
			}
			
			kPacket.m_fDestroyRate = fMyDestroyRate;
			
			// Every placement's key is added here without the null and -1 filter used by the other
			// result builders.
			for (int i = 0; i < NewBattleUI_BattleSetting.Instance.List_HeroPlacements.Count; i++)
			{
				kPacket.m_kHeroList.elementVector.Add(NewBattleUI_BattleSetting.Instance.List_HeroPlacements[i].m_nHeroUniqueKey);
			}

			AsyncSocket.Instance.Send(kPacket, recv_proc);
		};
		
		AsyncSocketBase.Recv_Process recv_proc = delegate (System.Object protocol)
		{
			ReaL.Protocol _protocol = (ReaL.Protocol)protocol;
			
			//. 길드전 스테이지 결과 처리
			if (_protocol.repository_id () == "WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_ACK")
			{
				WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_ACK kPacket
					= _protocol as WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_ACK;

				GlobalData.Instance.BackButtonLock = true;
				DidReceivedBattleResult = true;
				
				UserDataManager.Instance.Existed = 0;
				// Read before the new points and honor are applied, then passed to the
				// asset-variance log.
				WD_Struct.UserDataInfo olduserdata = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetUserPoint(kPacket.kTotalPoint);
				UserDataManager.Instance.SetHonor(kPacket.m_nTotalHonorPoint);
				
				string stageStr="GuildwarStageIndex["+NetBattleData.Instance.GuildWarStageIndex.ToString() +"]";
				PjwdLogUtility.AssetVariance(olduserdata, NFreeLogAsset.AssetVarianceType.GuildWar_BattleResult,stageStr);
                PjwdLogUtility.GetGuildHonorPoint(kPacket.m_nTotalHonorPoint, kPacket.m_nAddHonorPoint);
				
				//. Log
				//. 길드전 스테이지 내에서 획득한 재화 정보
				int iHonor = 0;
				int iGold = 0;
				int iMana = 0;
				int iSoul = 0;
				
				int iLeftHonor = 0;
				int iLeftGold =0;
				int iLeftMana = 0;
				int iLeftSoul = 0;
				
				// Drops come from the guild stage table. The "left" values are what the packet
				// added beyond those drops, and all of them stay 0 when the table row is missing.
				TBL.WD_GuildBattle.GuildStage.Values kTableValue = TableManager.GetGuildWarStageInfo (NetBattleData.Instance.GuildWarStageIndex);
				if (kTableValue != null)
				{
					iHonor = kTableValue.Drop_Honor;
					iGold = kTableValue.Drop_Gold;
					iMana = kTableValue.Drop_Manastone;
					iSoul = kTableValue.Drop_Soul;
					iLeftHonor = kPacket.m_nAddHonorPoint - iHonor;
					iLeftGold = kPacket.kAddPoint.m_nTotalGold - iGold;
					iLeftMana = kPacket.kAddPoint.m_nTotalMana - iMana;
					iLeftSoul = kPacket.kAddPoint.m_nTotalSoul - iSoul;
				}
				
				PjwdLogUtility.Battle_Result_MyGuildWar(iHonor, iGold, iMana, iSoul, 
				                                        iLeftHonor, iLeftGold, iLeftMana, iLeftSoul, 
				                                        kPacket.m_fDestroyRate, kPacket.m_fStageDestroyRate, 
				                                        kPacket.m_nGuildTotalPoint);
				
				
				// The old guild-war result list is cleared and the guild socket is told about the
				// end before the result screen is filled.
				GuildManager.Instance.GuildWarResultList.elementVector.Clear();
				GuildSocket.Instance.SendGuildBattleEnd((short)NetBattleData.Instance.GuildWarStageIndex, kPacket.m_fStageDestroyRate, kPacket.m_szRankString, kPacket.m_nGuildTotalPoint);
				NewBattleUI_Result.Instance.SettingResultForGuildWar(
					kPacket.kAddPoint, 
					kPacket.m_kRecoveryHeroList, 
					kPacket.m_fDestroyRate, 
					kPacket.m_fStageDestroyRate, 
					kPacket.m_nAddHonorPoint, 
					kPacket.m_nGuildTotalPoint,
					kPacket.m_nGuildAddPoint,
					kPacket.m_szRankString,
					NetBattleData.Instance.IsAttacker, 
					true);
				
				if(TownMaster.Instance != null)
					TownMaster.Instance.ReflashUserDataView();

				// Change Battle Stage
				NewBattleMaster.Instance.ChangeBattleState(NewBattleMaster.BattleState.BattleEndWait);
			}
			
			if (_protocol.repository_id () == "WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_NAK")
			{
				WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_NAK kPacket
					= _protocol as WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_NAK;
				
				// 팝업메세지
				string strServerMsg = TableManager.GetErrorMessage(kPacket.m_wErrorCode, "WD_ProtocolGuild", GlobalData.Instance.mRegionCode);
				CommonPopupView.Instance.onOKMethod = OnClickBattleResultNakPopup;
				CommonPopupView.Instance.ShowWindow(string.Empty, strServerMsg, false);
			}
		};
		
		AsyncSocketBase.Error_Process error_proc = delegate(Exception error) 
		{
			ProcessedGameEnd = false;
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	#endregion
	
	public void OnBuildingDestroy(UnitMoveList kList)
	{
		// Forces each listed building that is still alive to 0 HP; unknown keys, dead buildings
		// and non-buildings are skipped, and replay ignores the call.
		if (NetBattleData.Instance.IsReplayMode == true)
		{
			return;
		}

		for (int i = 0; i < kList.elementVector.Count; ++i)
		{
			DefaultBuilding kBuilding = EntityMaster.Instance.GetEntityByDBKey(kList.elementVector[i].m_nUniqueKey) as DefaultBuilding;
			
			if (kBuilding == null || kBuilding.IsAlive () == false)
				continue;
			
			kBuilding.SetCurHP(0);
		}
	}
	
	public void OnReceiveEmoticon(bool bIsAttacker, int iIndex)
	{
	}

	/// <summary>
	/// Soldier counterpart of OnBuildingDestroy, with the same skipping rules.
	/// </summary>
	public void OnUnitDeath(UnitMoveList kList)
	{
		if (NetBattleData.Instance.IsReplayMode == true)
		{
			return;
		}

		for (int i = 0; i < kList.elementVector.Count; ++i)
		{
			SoldierUnit kUnit = EntityMaster.Instance.GetEntityByDBKey(kList.elementVector[i].m_nUniqueKey) as SoldierUnit;
			
			if (kUnit == null || kUnit.IsAlive () == false)
				continue;
			
			kUnit.SetCurHP(0);
		}
	}

	public void MakeAttackerResultInfo_PVE(float fDestroyRate)
	{
		PvPGainResourceController kPvPGain = NewBattleUI_Plunder.Instance.Ctrl_PvPGain;
		
		CompleteMissionReward kStageMission1Info = new CompleteMissionReward();
		// Each mission's success flag is copied only when the rate is at least 50; otherwise it
		// keeps the default of a new CompleteMissionReward.
		if(fDestroyRate>=50f)
		kStageMission1Info.m_bSuccess = kPvPGain.Mission_1.get();
		
		CompleteMissionReward kStageMission2Info = new CompleteMissionReward();
		if(fDestroyRate>=50f)
		kStageMission2Info.m_bSuccess = kPvPGain.Mission_2.get();
		
		CompleteMissionReward kStageMission3Info = new CompleteMissionReward();
		if(fDestroyRate>=50f)
		kStageMission3Info.m_bSuccess = kPvPGain.Mission_3.get();
			
	}

	public void MakeAttackerResultInfo(float fDestroyRate, ref AttackerReqResultDataInfo kInfo)
	{
		PvPGainResourceController kPvPGain = NewBattleUI_Plunder.Instance.Ctrl_PvPGain;

		// Resources gained from destroyed buildings are copied from the plunder controller as they
		// are.
		kInfo.m_nBDDestroyGold = kPvPGain.AddedGoldForDestroyBD.get();
		kInfo.m_nBDDestroyManaStone = kPvPGain.AddedCrystalForDestroyBD.get();
		
		for (int i = 0; i < NewBattleUI_BattleSetting.Instance.List_HeroPlacements.Count; i++)
		{
			if(NewBattleUI_BattleSetting.Instance.List_HeroPlacements[i] != null
			   && NewBattleUI_BattleSetting.Instance.List_HeroPlacements[i].m_nHeroUniqueKey != -1)
				kInfo.m_kHeroList.elementVector.Add((int)NewBattleUI_BattleSetting.Instance.List_HeroPlacements[i].m_nHeroUniqueKey);
		}
		
		// Stolen Resource
		kInfo.m_nPlunderableGold = kPvPGain.GetPlunderedGoldStoreHouse();
		// Storehouse plunder comes straight from the controller; mine plunder is worked out per
		// building below.
		kInfo.m_nPlunderableManaStone = kPvPGain.GetPlunderedManastoneStoreHouse();
		kInfo.m_nPlunderableSoul = kPvPGain.GetPlunderedSoulStoreHouse();

		// The bonus percent comes from the city hall level gap, defender minus attacker, and the
		// table value is scaled by 0.01.
		int iDiffLevel = NetBattleData.Instance.m_DefenderCityHallLevel - NetBattleData.Instance.m_AttackerCityHallLevel;
		float fBonusPercent = TableManager.GetBalancePlunderBonus (iDiffLevel) * 0.01f;

		// Each mine must be in BattleBuildingList with a non-zero plunderable amount. A stored
		// value of 0 or less takes the full amount; otherwise the kept share is (100 − value)%.
		// Then the bonus is applied. With 1000 plunderable, value 30 and table bonus 110:
		// floor(1000 × 70 × 0.01) = 700, then floor(700 × 1.1) = 770.
		foreach (KeyValuePair<int, float> kValue in kPvPGain.PlunderedGoldMineList)
		{
			BattleBuildingInfo kInfo2 = NetBattleData.Instance.BattleBuildingList.Find(x => x.m_nUniqueKey == kValue.Key);
			if (kInfo2 == null || kInfo2.m_nPlunderableGold == 0)
			{
				continue;
			}
			
			PlunderResource kGold = new PlunderResource();
			kGold.m_nBDIdentity = kInfo2.m_nUniqueKey;
			kGold.m_nBDIndex = kInfo2.m_nBuildingIdx;

			// -1 means can not plunder
			if(kValue.Value <= 0)
				kGold.m_nResourceAmount = kInfo2.m_nPlunderableGold;
			else
				kGold.m_nResourceAmount = (int)Mathf.FloorToInt (kInfo2.m_nPlunderableGold * (100 - kValue.Value) * 0.01f);

			// Both steps floor, and a table bonus of 0 makes every mine amount 0.
			kGold.m_nResourceAmount = (int)Mathf.FloorToInt (kGold.m_nResourceAmount * fBonusPercent);
			
			kInfo.m_kGoldList.elementVector.Add(kGold);
		}
		
		// Mana stone mines follow the same rules as gold mines, with the missing-building and
		// zero-amount checks split into two steps.
		foreach (KeyValuePair<int, float> kValue in kPvPGain.PlunderedCrystalMineList)
		{
			BattleBuildingInfo kInfo2 = NetBattleData.Instance.BattleBuildingList.Find(x => x.m_nUniqueKey == kValue.Key);
			if (kInfo2 == null)
			{
				continue;
			}
			if ( kInfo2.m_nPlunderableManaStone == 0)
			{
				continue;
			}

		
			PlunderResource kMane = new PlunderResource();
			kMane.m_nBDIdentity = kInfo2.m_nUniqueKey;
			kMane.m_nBDIndex = kInfo2.m_nBuildingIdx;
			
			// -1 means can not plunder
			if(kValue.Value <= 0)
				kMane.m_nResourceAmount = kInfo2.m_nPlunderableManaStone;
			else
				kMane.m_nResourceAmount = (int)Mathf.FloorToInt (kInfo2.m_nPlunderableManaStone * (100 - kValue.Value) * 0.01f);

			kMane.m_nResourceAmount = (int)Mathf.FloorToInt (kMane.m_nResourceAmount * fBonusPercent);

			kInfo.m_kManaStoneList.elementVector.Add(kMane);
		}
		
		// Soul mines follow the same rules again, using m_nPlunderableSoul.
		foreach (KeyValuePair<int, float> kValue in kPvPGain.PlunderedSoulMineList)
		{
			BattleBuildingInfo kInfo2 = NetBattleData.Instance.BattleBuildingList.Find(x => x.m_nUniqueKey == kValue.Key);
			if (kInfo2 == null || kInfo2.m_nPlunderableSoul == 0)
			{
				continue;
			}
			
			PlunderResource kSoul = new PlunderResource();
			kSoul.m_nBDIdentity = kInfo2.m_nUniqueKey;
			kSoul.m_nBDIndex = kInfo2.m_nBuildingIdx;
			
			// -1 means can not plunder
			if(kValue.Value <= 0)
				kSoul.m_nResourceAmount = kInfo2.m_nPlunderableSoul;
			else
				kSoul.m_nResourceAmount = (int)Mathf.FloorToInt (kInfo2.m_nPlunderableSoul * (100 - kValue.Value) * 0.01f);

			kSoul.m_nResourceAmount = (int)Mathf.FloorToInt (kSoul.m_nResourceAmount * fBonusPercent);

			kInfo.m_kSoulList.elementVector.Add(kSoul);
		}
	}

	public void OnAttackLeave()
	{
		// A PvP defender sees an alert and leaves after 2 seconds when the attacker leaves.
		if (NetBattleData.Instance.IsNetPvPType() == true && NetBattleData.Instance.IsAttacker == false)
		{
			NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350001545), Color.red);
			NewBattleUI_Base.Instance.DelayExit (2f);
		}

		// 간헐적으로 타일이 False로 남는 방어 예방코드 과 튜토리얼 전용 테스트
		if (NetBattleData.Instance.IsTutorialDefence() == true)
		{
			// For tutorial defence the battle data is released before the alert.
			NetBattleData.Instance.Release();
            
			NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350001545), Color.red);
		}

		// The camera returns to normal in every mode when it exists.
		if (LandCamera.Instance != null)
		{
			LandCamera.Instance.ChangeNormalCamera();
		}
	}

	// Defender Join Callback
	public void OnDefenderJoin(bool bWithAlertMsg = true)
	{
		if (LandCamera.Instance != null)
		{
			LandCamera.Instance.ChangePvPCamera();
		}
		
		// The realtime BGM starts only while the master is in the Battle state.
		if (NewBattleMaster.Instance.GetBattleState () == NewBattleMaster.BattleState.Battle)
			BGMManager.ChangeBGM(BGMType.BattlePlaying_RealtimePvP, false);

		if (NewBattleUI_Base.Instance != null)
		{
			NewBattleUI_Base.Instance.Obj_RealtimePvP.gameObject.SetActive(true);

			// The alert and the join effect are both skipped when bWithAlertMsg is false; the
			// realtime object is shown either way.
			if (bWithAlertMsg)
			{
				NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350002173), Color.white);
				// Call DefenderState Effect
				ShowDefenderStateEffect (true);
			}
		}
	}
	
	// Defender Leave Callback
	public void OnDefenderLeave()
	{
		if (LandCamera.Instance != null)
		{
			LandCamera.Instance.ChangeNormalCamera();
		}

		// Leaving switches back to the attack BGM, again only while in the Battle state.
		if (NewBattleMaster.Instance.GetBattleState () == NewBattleMaster.BattleState.Battle)
			BGMManager.ChangeBGM(BGMType.BattlePlaying_PvPAttack, false);

		if (NewBattleUI_Base.Instance != null)
		{
			NewBattleUI_Base.Instance.MyUserInfo.ShowRealtimeIcon(false);
			NewBattleUI_Base.Instance.EnemyUserInfo.ShowRealtimeIcon(false);
			NewBattleUI_Base.Instance.Obj_RealtimePvP.gameObject.SetActive(false);

			// Call DefenderState Effect
			ShowDefenderStateEffect (false);
		}
	}
	
	// Defender Join / Leave Effect
	public void ShowDefenderStateEffect(bool bJoin)
	{
		// The effect view is passed 1 for a join and 0 for a leave.
		if(bJoin)
		{
			// Hero Destroy Effect
			Ctrl_HeroDeathEffect.ShowEffectForDefenderState(1);
		}
		else
		{
			// Hero Destroy Effect
			Ctrl_HeroDeathEffect.ShowEffectForDefenderState(0);
		}
	}
	
	// Destroy Callback
	public void ShowHeroDeathEffect(int iHeroIndex, int iHeroLevel, int iHeroRefinement)
	{
		// Hero Destroy Effect
		Ctrl_HeroDeathEffect.ShowEffect(iHeroIndex, iHeroLevel, iHeroRefinement);
	}

	// Mission Callback
	public void ShowMissionEffect(int iMissionNum)
	{
		// Mission Effect
		Ctrl_HeroDeathEffect.ShowEffectForMission(iMissionNum);
	}

	/// <summary>
	/// The amount is the per-frame change that Update works out, except for guild war's first call,
	/// which passes the full rate.
	/// </summary>
	public void OnTrigger_ST_DESTROY_RATE(float fAmount)
	{
		for (int i = 0; i < AttackerHeros.Count; i++)
		{
			AttackerHeros[i].OnTrigger_ST_DESTROY_RATE(fAmount);
		}
		for (int i = 0; i < DefenderHeros.Count; i++)
		{
			DefenderHeros[i].OnTrigger_ST_DESTROY_RATE(fAmount);
		}
	}
	
	/// <summary>
	/// Each of these trigger fan-outs calls every attacker widget and then every defender widget
	/// with the same arguments.
	/// </summary>
	public void OnTrigger_ST_MY_UNIT_DEATH(float fAmount, TeamType eTeam)
	{
		for (int i = 0; i < AttackerHeros.Count; i++)
		{
			AttackerHeros[i].OnTrigger_ST_MY_UNIT_DEATH(fAmount, eTeam);
		}
		for (int i = 0; i < DefenderHeros.Count; i++)
		{
			DefenderHeros[i].OnTrigger_ST_MY_UNIT_DEATH(fAmount, eTeam);
		}
	}
	
	public void OnTrigger_ST_ATK_COUNT(float fAmount, HeroUnit kUnit)
	{
		for (int i = 0; i < AttackerHeros.Count; i++)
		{
			AttackerHeros[i].OnTrigger_ST_ATK_COUNT(fAmount, kUnit);
		}
		for (int i = 0; i < DefenderHeros.Count; i++)
		{
			DefenderHeros[i].OnTrigger_ST_ATK_COUNT(fAmount, kUnit);
		}
	}
	
	public void OnTrigger_ST_SKILL_COUNT(float fAmount, HeroUnit kUnit)
	{
		for (int i = 0; i < AttackerHeros.Count; i++)
		{
			AttackerHeros[i].OnTrigger_ST_SKILL_COUNT(fAmount, kUnit);
		}
		for (int i = 0; i < DefenderHeros.Count; i++)
		{
			DefenderHeros[i].OnTrigger_ST_SKILL_COUNT(fAmount, kUnit);
		}
	}
	
	#region Runtime Soldier Item
	
	// Configure Runtime Soldier Item
	public void ConfigureRuntimeSoldierItem()
	{
		// Rebuilds the runtime-soldier info before hiding all items and showing only the eligible
		// ones.
		GameData.Instance.ConfigureRuntimeSoldierInfo();
		
		Inst_RuntimeSoldierParent.SetActive(true);
		// reset
		for (int i = 0; i < Inst_RuntimeSoldiers.Length; i++)
		{
			if (Inst_RuntimeSoldiers[i] != null)
				Inst_RuntimeSoldiers[i].gameObject.SetActive(false);
		}

		// j packs the shown items: the info at index i is drawn into the next free item j, so
		// skipped entries leave no gaps.
		int j = 0;
		for (int i = 0; i < Inst_RuntimeSoldiers.Length; i++)
		{
			if (Inst_RuntimeSoldiers[i] == null)
				continue;

			// Stops at the first item index that has no matching info.
			if (NetBattleData.Instance.mRuntimeSoldierInfo.Count <= i)
			{
				return;
			}

			if (NetBattleData.Instance.IsSingleTest() == false)
			{
				if (i == 1 && TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_2_LOCKOFF_LEVEL) == false)
					continue;
				
				if (i == 2 && TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_3_LOCKOFF_LEVEL) == false)
					continue;
			}
			
			RuntimeSoldierInfo kInfo = NetBattleData.Instance.mRuntimeSoldierInfo[i];
			// Entries with a zero count or zero unit index are never shown.
			if (kInfo.UnitCount == 0 || kInfo.UnitIndex == 0)
			{
				continue;
			}

			// Single test checks the soldier count with false and other modes with true; the item
			// shows only when the player owns at least UnitCount.
			if (NetBattleData.Instance.IsSingleTest() == true)
			{
				if (UserDataManager.Instance.GetSoldierCount(kInfo.UnitIndex, false) < kInfo.UnitCount)
					continue;
			}
			else
			{
				if (UserDataManager.Instance.GetSoldierCount(kInfo.UnitIndex, true) < kInfo.UnitCount)		
					continue;
			}
			
			Inst_RuntimeSoldiers[j].gameObject.SetActive(true);
			Inst_RuntimeSoldiers[j].SettingInformation(kInfo.UnitIndex, kInfo.UnitCount);
			j++;
		}
		
		#region 4 UnitButton Relayout
		// Laid out from the last item upward: each active item is 100 higher than the one before
		// it. With items 0 and 1 active, item 1 sits at y 0 and item 0 at y 100.
		int iPlaceY = 0;
		for (int i = Inst_RuntimeSoldiers.Length - 1; i >= 0; i--)
		{
			if (Inst_RuntimeSoldiers[i].gameObject.activeSelf)
			{
				Inst_RuntimeSoldiers[i].transform.localPosition = new Vector3(0, (float)iPlaceY, -2);
				iPlaceY += 100;
			}
		}
		#endregion
		
		// The tile area list is recalculated after the items change.
		TileLayerHelper.Instance.RecalculateAreaList();
	}
	
	// Callback Used
	public void ProcessAfterUseRuntime(int iIndex)
	{
		// Equivalent to calling ProcessAfterUse on Inst_RuntimeSoldiers[iIndex] when that index is
		// in range and not null.
		for (int i = 0; i < Inst_RuntimeSoldiers.Length; i++)
		{
			if (Inst_RuntimeSoldiers [i] != null && i == iIndex)
			{
				Inst_RuntimeSoldiers[i].ProcessAfterUse();
				break;
			}
		}
	}

	// Show RuntimeSoldierItem For Tutorial
	public void ShowRuntimeSoldierItemForTutorial(bool bFlag)
	{
		// The tutorial shows or hides the parent and item 0 only.
		Inst_RuntimeSoldierParent.SetActive(bFlag);
		for (int i = 0; i < Inst_RuntimeSoldiers.Length; i++)
		{
			if (i != 0)
				continue;

			if (Inst_RuntimeSoldiers[i] != null)
			{
				Inst_RuntimeSoldiers[i].gameObject.SetActive(bFlag);
			}
		}
	}

	// Show RuntimeSoldierItem
	public void ShowRuntimeSoldierItem(bool bFlag)
	{
		Inst_RuntimeSoldierParent.SetActive(bFlag);
		for (int i = 0; i < Inst_RuntimeSoldiers.Length; i++)
		{
			if (Inst_RuntimeSoldiers[i] != null)
			{
				Inst_RuntimeSoldiers[i].gameObject.SetActive(bFlag);
			}
		}
	}
	
	// Off All RuntimeSoldierItem
	public void OffAllRuntimeSoldierItem()
	{
		// Every item is unticked, the selection is dropped and the disabled-area effect is hidden.
		for (int i = 0; i < Inst_RuntimeSoldiers.Length; i++)
		{
			if (Inst_RuntimeSoldiers[i] != null)
				Inst_RuntimeSoldiers[i].SetCheck(false);
		}
		
		SelectedRuntimeSoldier = null;
		TileLayerHelper.Instance.ShowDisableAreaEffect(false);
	}
	
	// Set RuntimeSoldierItems On Cool Time
	public void SetRuntimeSoldierCooltime()
	{
		for (int i = 0; i < Inst_RuntimeSoldiers.Length; i++)
		{
			if (Inst_RuntimeSoldiers[i] != null)
			{
				// Single test never puts the items on cooldown.
				if (NetBattleData.Instance.IsSingleTest() == false)
				{
					Inst_RuntimeSoldiers[i].SetGlobalCooltime(GameData.Instance.RuntimeSoldierCooltime);
				}
			}
		}
	}
	
	// Reset RuntimeSoldierItems Information
	public void UpdateInfomationRuntimeSoldierItems()
	{
		for (int i = 0; i < Inst_RuntimeSoldiers.Length; i++)
		{
			if (Inst_RuntimeSoldiers[i] != null)
			{
				Inst_RuntimeSoldiers[i].UpdateInformation();
			}
		}
	}

	// Test Use
	public void SelectDebugSpecialTeam_1()
	{
		// Debug shortcut for item 0, mirroring a click: the item's checkbox is ticked and heroes
		// are deselected before the item becomes the selection. Items the item itself reports as
		// unusable are ignored.
		NewBattle_RuntimeSoldierItem kInst = Inst_RuntimeSoldiers[0];
		if (kInst == null || !kInst.IsAvailableUseSoldier())
			return;

		UICheckbox2 moveButton = Inst_RuntimeSoldiers[0].GetComponent<UICheckbox2>();
		if(moveButton != null)
		{
			moveButton.isChecked = true;
		}
		
		OffAllSelectHero();
		SelectedRuntimeSoldier = kInst;
	}
	
	public void SelectDebugSpecialTeam_2()
	{
		// Same as SelectDebugSpecialTeam_1 for item 1.
		NewBattle_RuntimeSoldierItem kInst = Inst_RuntimeSoldiers[1];
		if (kInst == null || !kInst.IsAvailableUseSoldier())
			return;

		UICheckbox2 moveButton = Inst_RuntimeSoldiers[1].GetComponent<UICheckbox2>();
		if(moveButton != null)
		{
			moveButton.isChecked = true;
		}
		
		OffAllSelectHero();
		SelectedRuntimeSoldier = kInst;
	}

	public void SelectDebugSpecialTeam_3()
	{
		// Same as SelectDebugSpecialTeam_1 for item 2.
		NewBattle_RuntimeSoldierItem kInst = Inst_RuntimeSoldiers[2];
		if (kInst == null || !kInst.IsAvailableUseSoldier())
			return;

		UICheckbox2 moveButton = Inst_RuntimeSoldiers[2].GetComponent<UICheckbox2>();
		if(moveButton != null)
		{
			moveButton.isChecked = true;
		}
		
		OffAllSelectHero();
		SelectedRuntimeSoldier = kInst;
	}
	
	// On Click Runtime Soldier Item
	public void OnClickRuntimeSoldierItem(GameObject kObject)
	{
		// The clicked object must carry the item component and be usable; hero selection is
		// cleared so the next tap places soldiers instead of commanding a hero.
		NewBattle_RuntimeSoldierItem kInst = kObject.GetComponent<NewBattle_RuntimeSoldierItem>();
		if (kInst == null || !kInst.IsAvailableUseSoldier())
			return;

		OffAllSelectHero();
		SelectedRuntimeSoldier = kInst;
	}
	#endregion
	#endregion
}
