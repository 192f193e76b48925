/*
 * Runs a scripted tutorial attack battle as a step machine over the nested SubEvent enum.
 * Callbacks from the tutorial host (indicator clicks, next-step clicks, scene loads, unit spawns,
 * building deaths, battle start and end, delayed calls) move mEvent to a new step. Each one then
 * calls DoSubEvent, which sets up the talk box, indicator, background and the single clickable
 * button for that step. The flow goes through the town search menu, loads the tutorial stage, and
 * has the player place soldiers and then a hero. It starts the fight and summons the runtime
 * soldier item at a fixed point. It ends when the town scene reloads after the result screen.
 * UIButtonMessage.ListEnableBtn is the shared gate that limits which button reacts, and every step
 * resets it first.
 */
using EntitySystem;
using GameSystem;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tutorial story step, driven by its host through Parent; StartStoryEvent must run first so
/// the counters and the stored runtime unit are set before any callback arrives.
/// </summary>
public class StoryEvent_War3 : MainTutorialBase
{
	/// <summary>
	/// Current tutorial step; every handler reads or overwrites it before calling DoSubEvent.
	/// </summary>
	private StoryEvent_War3.SubEvent mEvent;

	private TBL.WD_TutorialStory.Story.Values mStory;

	private bool mIsRentUnit;

	/// <summary>
	/// Soldiers the player may still place; StartStoryEvent resets it to 10 whatever this initial
	/// value is.
	/// </summary>
	private int mRemainSoldierCount = 5;

	/// <summary>
	/// World point where the 3D indicator, camera and runtime soldier drop are placed during
	/// ClickUseDragon and UseDragon.
	/// </summary>
	private Vector3 BALLOON_SOLDIER_POS = new Vector3(12.5f, 0.02f, 3.5f);

	private int iMadeSoldierCount;

	private float mWaitTime;

	/// <summary>
	/// Same terrain name that LoadStage passes to TerrainManager.
	/// </summary>
	private const string XML_FILE = "Tutorial_Attack";

	private const int DEFENDER_INDEX = 7;

	private const int STAGE_NUM = 9002;

	private const int UNIT_INDEX = 20000001;

	private const int UNIT_COUNT = 10;

	private int RentUnitIndex;

	/// <summary>
	/// Only written and read back in ResumeTutorial.
	/// </summary>
	private GameObject mPrevUIButton;

	/// <summary>
	/// Soldiers spawned during SoldierArrange; reaching 10 moves the tutorial on to
	/// TalkBalloonAlert.
	/// </summary>
	private int mGeneratedSoldierCount;

	/// <summary>
	/// Bow tower or barracks deaths seen during WaitDragonTrigger; it is reset only in
	/// StartStoryEvent.
	/// </summary>
	private int mTriggerCount;

	/// <summary>
	/// Entry point: stores the story row, grants the runtime unit through PlayerPrefs, locks
	/// building selection and dragon control, resets counters, then shows the first step. It always
	/// returns true, and bCheckOverlapped is not read.
	/// </summary>
	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		this.mStory = kStory;
		this.mEvent = StoryEvent_War3.SubEvent.ClickBattleBtn;
		// The PlayerPrefs keys are built from the user DB key plus the unit index, so each account
		// gets its own runtime unit entry; the count written is 10.
		PlayerPrefs.SetInt("RuntimeUnitIndex_" + UserDataManager.Instance.GetUserDBKey() + "_" + 20000001.ToString(), 20000001);
		PlayerPrefs.SetInt("RuntimeUnitCount_" + UserDataManager.Instance.GetUserDBKey() + "_" + 20000001.ToString(), 10);
		this.Parent.IsEnableToSelectBuilding = false;
		this.mRemainSoldierCount = 10;
		this.mGeneratedSoldierCount = 0;
		this.mEvent = StoryEvent_War3.SubEvent.ClickBattleBtn;
		this.Parent.IsEnableToDragonControl = false;
		this.mTriggerCount = 0;
		this.DoSubEvent(this.mEvent);
		return true;
	}

	/// <summary>
	/// Gives dragon control back and reports this story's index to the host; bSendStep is not read
	/// here.
	/// </summary>
	public override void EndTutorial(bool bSendStep)
	{
		this.Parent.IsEnableToDragonControl = true;
		this.Parent.OnFinishedSubEvent(this.mStory.Index);
	}

	/// <summary>
	/// Ignores both arguments and reports the tutorial's own remaining count, so the battle UI sees
	/// the scripted budget.
	/// </summary>
	public override int GetSoldierCount(int iUnitIndex, int iUnitCount)
	{
		return this.mRemainSoldierCount;
	}

	/// <summary>
	/// Subtracts and clamps at zero, so removing 12 from 10 remaining leaves 0, not -2.
	/// </summary>
	public override void RemoveRemainSoldierCount(int iUnitCount)
	{
		this.mRemainSoldierCount -= iUnitCount;
		if (this.mRemainSoldierCount < 0)
		{
			this.mRemainSoldierCount = 0;
		}
	}

	public override void OnClickOtherButton(GameObject kObject)
	{
	}

	/// <summary>
	/// Resume rule by step order: GoToTown or later ends the tutorial; LoadPvPStage or earlier
	/// restarts from ClickBattleBtn, since the town menu must be walked again; any step between is
	/// shown again as it was.
	/// </summary>
	public override void ResumeTutorial()
	{
		this.IsPause = false;
		if (this.mEvent >= StoryEvent_War3.SubEvent.GoToTown)
		{
			this.EndTutorial(true);
		}
		else if (this.mEvent <= StoryEvent_War3.SubEvent.LoadPvPStage)
		{
			this.mEvent = StoryEvent_War3.SubEvent.ClickBattleBtn;
			this.DoSubEvent(this.mEvent);
		}
		else
		{
			this.mPrevUIButton = UIButtonMessage.ListEnableBtn;
			UIButtonMessage.ListEnableBtn = this.mPrevUIButton;
			this.DoSubEvent(this.mEvent);
		}
	}

	/// <summary>
	/// Counts deaths only while waiting for the dragon trigger, and only for bow towers or
	/// barracks; the third such death pauses on TalkBeforeUseDragon.
	/// </summary>
	public override void OnEntityDeath(Entity kEntity)
	{
		base.OnEntityDeath(kEntity);
		if (this.mEvent != StoryEvent_War3.SubEvent.WaitDragonTrigger)
		{
			return;
		}
		DefaultBuilding defaultBuilding = kEntity as DefaultBuilding;
		if (!defaultBuilding)
		{
			return;
		}
		if (!defaultBuilding.CheckBuildingType(WD_Define.BUILDING_TYPE.BT_BOWTOWER))
		{
			if (!defaultBuilding.CheckBuildingType(WD_Define.BUILDING_TYPE.BT_BARRACKS))
			{
				return;
			}
		}
		this.mTriggerCount++;
		if (this.mTriggerCount >= 3)
		{
			this.mEvent = StoryEvent_War3.SubEvent.TalkBeforeUseDragon;
			this.DoSubEvent(this.mEvent);
		}
	}

	/// <summary>
	/// True if any team holds a hero ID above zero; an empty team list or all-zero slots give
	/// false.
	/// </summary>
	private bool IsExistMyHero()
	{
		for (int i = 0; i < UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)
		{
			for (int j = 0; j < UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector.Count; j++)
			{
				if (UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j] > 0L)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Any battle finish jumps straight to Finish, whatever step was active.
	/// </summary>
	public override void OnBattleFinished()
	{
		base.OnBattleFinished();
		this.mEvent = StoryEvent_War3.SubEvent.Finish;
		this.DoSubEvent(this.mEvent);
	}

	/// <summary>
	/// Scans teams in order and selects the checkbox of the first team holding a hero, so the Hero0
	/// slot found later belongs to that team; with no hero it does nothing.
	/// </summary>
	private void ChangeTeamTabHero()
	{
		for (int i = 0; i < UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count; i++)
		{
			for (int j = 0; j < UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector.Count; j++)
			{
				if (UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[i].m_kHeroList.elementVector[j] > 0L)
				{
					UICheckbox uicheckbox = NewBattleUI_BattleSetting.Instance.View_BattleTeam.Check_Teams[i];
					uicheckbox.Set(true);
					NewBattleUI_BattleSetting.Instance.View_BattleTeam.OnClickTeam(uicheckbox.gameObject);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Advances dialogue steps when the talk box is dismissed. Steps not listed here, such as
	/// DragonEmphasize, keep mEvent as it is, and the final DoSubEvent call replays them.
	/// </summary>
	public override void OnClickNextStep(GameObject kObject)
	{
		base.OnClickNextStep(kObject);
		if (this.mEvent == StoryEvent_War3.SubEvent.TalkComment1)
		{
			this.mEvent = StoryEvent_War3.SubEvent.ClickSoldier;
		}
		else if (this.mEvent == StoryEvent_War3.SubEvent.TalkBalloonAlert)
		{
			this.mEvent = StoryEvent_War3.SubEvent.TalkBalloonAlert2;
		}
		else if (this.mEvent == StoryEvent_War3.SubEvent.TalkBalloonAlert2)
		{
			this.mEvent = StoryEvent_War3.SubEvent.DragonEmphasize;
		}
		else if (this.mEvent == StoryEvent_War3.SubEvent.TalkBalloonAlert3)
		{
			this.mEvent = StoryEvent_War3.SubEvent.TalkBalloonAlert4;
		}
		else if (this.mEvent == StoryEvent_War3.SubEvent.TalkBalloonAlert4)
		{
			// With no hero in any team, the hero-placing steps are skipped and the start button is
			// shown directly.
			if (this.IsExistMyHero())
			{
				this.mEvent = StoryEvent_War3.SubEvent.ClickHero;
			}
			else
			{
				this.mEvent = StoryEvent_War3.SubEvent.AfterHeroArrange;
			}
		}
		else if (this.mEvent == StoryEvent_War3.SubEvent.TalkBeforeClickHero1)
		{
			this.mEvent = StoryEvent_War3.SubEvent.TalkBeforeClickHero2;
		}
		else if (this.mEvent == StoryEvent_War3.SubEvent.TalkBeforeClickHero2)
		{
			this.mEvent = StoryEvent_War3.SubEvent.ClickHero;
		}
		else if (this.mEvent == StoryEvent_War3.SubEvent.TalkBeforeUseDragon)
		{
			this.mEvent = StoryEvent_War3.SubEvent.ClickDragon;
		}
		else if (this.mEvent == StoryEvent_War3.SubEvent.TalkAfterUseDragon1)
		{
			this.mEvent = StoryEvent_War3.SubEvent.TalkAfterUseDragon2;
		}
		else if (this.mEvent == StoryEvent_War3.SubEvent.TalkAfterUseDragon2)
		{
			this.mEvent = StoryEvent_War3.SubEvent.WaitGameEnd;
		}
		this.DoSubEvent(this.mEvent);
	}

	/// <summary>
	/// Steps forward on spawns: soldiers count toward 10 only during SoldierArrange, and the first
	/// non-soldier spawn during HeroArrange finishes hero placement.
	/// </summary>
	public override void OnGenerationUnit(SoldierUnit kUnit)
	{
		base.OnGenerationUnit(kUnit);
		if (kUnit.IsSoldier() && this.mEvent == StoryEvent_War3.SubEvent.SoldierArrange)
		{
			this.mGeneratedSoldierCount++;
			if (this.mGeneratedSoldierCount >= 10)
			{
				this.mEvent = StoryEvent_War3.SubEvent.TalkBalloonAlert;
				this.DoSubEvent(this.mEvent);
			}
		}
		else if (!kUnit.IsSoldier() && this.mEvent == StoryEvent_War3.SubEvent.HeroArrange)
		{
			this.mEvent = StoryEvent_War3.SubEvent.AfterHeroArrange;
			this.DoSubEvent(this.mEvent);
		}
	}

	/// <summary>
	/// Handles clicks on the highlighted target.
	/// ClickBattleBtn→ClickPvPButton→LoadPvPStage→WaitBattleSceneLoad, ClickSoldier→SoldierArrange,
	/// ClickHero→HeroArrange, ClickDragon→ClickUseDragon and AfterHeroArrange→ClickStartBtn. At
	/// GoToTown the talk box and indicator are only hidden, and other steps are ignored.
	/// </summary>
	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);
		StoryEvent_War3.SubEvent subEvent = this.mEvent;
		if (subEvent != StoryEvent_War3.SubEvent.ClickBattleBtn)
		{
			if (subEvent != StoryEvent_War3.SubEvent.ClickPvPButton)
			{
				if (subEvent != StoryEvent_War3.SubEvent.LoadPvPStage)
				{
					if (subEvent != StoryEvent_War3.SubEvent.ClickSoldier)
					{
						if (subEvent != StoryEvent_War3.SubEvent.ClickHero)
						{
							if (subEvent != StoryEvent_War3.SubEvent.ClickDragon)
							{
								if (subEvent != StoryEvent_War3.SubEvent.AfterHeroArrange)
								{
									if (subEvent == StoryEvent_War3.SubEvent.GoToTown)
									{
										this.Parent.HideTalkBox();
										this.Parent.HideIndicator();
									}
								}
								else
								{
									this.mEvent = StoryEvent_War3.SubEvent.ClickStartBtn;
									this.DoSubEvent(this.mEvent);
								}
							}
							else
							{
								this.mEvent = StoryEvent_War3.SubEvent.ClickUseDragon;
								this.DoSubEvent(this.mEvent);
							}
						}
						else
						{
							this.mEvent = StoryEvent_War3.SubEvent.HeroArrange;
							this.DoSubEvent(this.mEvent);
						}
					}
					else
					{
						this.mEvent = StoryEvent_War3.SubEvent.SoldierArrange;
						this.DoSubEvent(this.mEvent);
					}
				}
				else
				{
					this.mEvent = StoryEvent_War3.SubEvent.WaitBattleSceneLoad;
					this.DoSubEvent(this.mEvent);
				}
			}
			else
			{
				this.mEvent = StoryEvent_War3.SubEvent.LoadPvPStage;
				this.DoSubEvent(this.mEvent);
			}
		}
		else
		{
			this.mEvent = StoryEvent_War3.SubEvent.ClickPvPButton;
			this.DoSubEvent(this.mEvent);
		}
	}

	/// <summary>
	/// Ends only once the battle is past WaitGameEnd, so a town load earlier in the flow does not
	/// close the tutorial.
	/// </summary>
	public override void OnLoadCompleteTownScene()
	{
		base.OnLoadCompleteTownScene();
		if (this.mEvent >= StoryEvent_War3.SubEvent.WaitGameEnd)
		{
			this.EndTutorial(true);
		}
	}

	/// <summary>
	/// Hides the start buttons and soldier grid so later steps can reveal them one at a time, then
	/// opens the first battle dialogue.
	/// </summary>
	public override void OnLoadCompleteBattleScene()
	{
		base.OnLoadCompleteBattleScene();
		// When town and battle share a scene, battle buttons are not configured here.
		if (!GlobalData.Instance.IsUseMergeTownBattleScene)
		{
			this.Parent.ConfigureBattleButtons();
		}
		if (this.Parent.BattleBtnList.Btn_BattleStart != null)
		{
			this.Parent.BattleBtnList.Btn_BattleStart.SetActive(false);
		}
		if (this.Parent.BattleBtnList.Btn_DoBattle != null)
		{
			this.Parent.BattleBtnList.Btn_DoBattle.SetActive(false);
		}
		if (this.Parent.BattleBtnList.Panel_SoldierGrid != null)
		{
			this.Parent.BattleBtnList.Panel_SoldierGrid.SetActive(false);
		}
		this.mEvent = StoryEvent_War3.SubEvent.TalkComment1;
		this.DoSubEvent(this.mEvent);
	}

	/// <summary>
	/// Only a click during ClickUseDragon does anything; it triggers the drop at the indicator's
	/// position.
	/// </summary>
	public override void OnClick3DIndicator(Vector3 kMousePos)
	{
		if (this.mEvent == StoryEvent_War3.SubEvent.ClickUseDragon)
		{
			this.mEvent = StoryEvent_War3.SubEvent.UseDragon;
			this.DoSubEvent(this.mEvent);
		}
	}

	/// <summary>
	/// Shows the go-to-town button once the end effect is over, with no check of the current step.
	/// </summary>
	public override void OnFinishedBattleEndEffect()
	{
		this.mEvent = StoryEvent_War3.SubEvent.GoToTown;
		this.DoSubEvent(this.mEvent);
	}

	/// <summary>
	/// Sets up an offline tutorial battle: loads the tutorial terrain, fills attacker data from the
	/// player and defender data from NPC 7, both at level 1, marks this side as attacker, then
	/// loads the battle scene.
	/// </summary>
	private void LoadStage()
	{
		TerrainManager.Instance.LoadStage("Tutorial_Attack", string.Empty, false);
		NetBattleData.Instance.m_AttackerInfo = new WD_Struct.BattleUserData();
		NetBattleData.Instance.m_AttackerInfo.m_szUserNick = UserDataManager.Instance.GetMyNick();
		NetBattleData.Instance.m_AttackerInfo.m_wLevel = 1;
		NetBattleData.Instance.m_AttackerInfo.m_nLeaderHeroIndex = UserDataManager.Instance.GetLeaderHeroIndex();
		NetBattleData.Instance.m_DefenderInfo = new WD_Struct.BattleUserData();
		NetBattleData.Instance.m_DefenderInfo.m_szUserNick = TableManager.GetNPCNameString(7);
		NetBattleData.Instance.m_DefenderInfo.m_wLevel = 1;
		NetBattleData.Instance.m_DefenderInfo.m_nLeaderHeroIndex = 10100101;
		// Stage 9002 and NPC 7 match the STAGE_NUM and DEFENDER_INDEX constants.
		NetBattleData.Instance.PvEStageIndex = 9002;
		NetBattleData.Instance.mBattleType = eBattleType.eBattle_TutorialAttack;
		ObjectManager.Instance.DisableReconnector = true;
		NetBattleData.Instance.IsAttacker = true;
		MainTutorial.Instance.IsDefencePlay = false;
		// The merged town/battle scene loads through SceneChangeMaster; otherwise the flag is
		// cleared and the separate NewBattle level is loaded.
		if (GlobalData.Instance.IsUseMergeTownBattleScene)
		{
			SceneChangeMaster.Instance.LoadBattleScene(false);
		}
		else
		{
			GlobalData.Instance.IsTownScene = false;
			LevelLoadManager.LoadLevel("NewBattle");
		}
	}

	/// <summary>
	/// Picking a soldier to place jumps forward to SoldierArrange from any earlier step, such as
	/// ClickSoldier, and does nothing at later steps.
	/// </summary>
	public override void OnSelectSoldierForGenerate(int iUnitIndex)
	{
		if (this.mEvent < StoryEvent_War3.SubEvent.SoldierArrange)
		{
			this.mEvent = StoryEvent_War3.SubEvent.SoldierArrange;
			this.DoSubEvent(this.mEvent);
		}
	}

	/// <summary>
	/// The delayed-call id is cast straight to SubEvent, so it depends on the enum order; 10
	/// becomes TalkBalloonAlert3 and 24 becomes TalkAfterUseDragon1.
	/// </summary>
	public override void OnFinishedDelayCall(int iElement)
	{
		this.mEvent = (StoryEvent_War3.SubEvent)iElement;
		this.DoSubEvent(this.mEvent);
	}

	/// <summary>
	/// Once the fight really starts, the tutorial waits for building deaths before the dragon
	/// prompt.
	/// </summary>
	public override void OnRealStartBattle()
	{
		base.OnRealStartBattle();
		this.mEvent = StoryEvent_War3.SubEvent.WaitDragonTrigger;
		this.DoSubEvent(this.mEvent);
	}

	/// <summary>
	/// Summons every unit of runtime soldier slot 0 around kPosition and takes that many from the
	/// remaining count. It refreshes the item UI and cooldown, then plays a target effect at the
	/// point.
	/// </summary>
	private void UseDragon(Vector3 kPosition)
	{
		NewBattle_RuntimeSoldierItem newBattle_RuntimeSoldierItem = NewBattleUI_InBattle.Instance.Inst_RuntimeSoldiers[0];
		List<SoldierPlaceInfo> list = new List<SoldierPlaceInfo>();
		float num = 1f;
		List<Vector3> list2 = new List<Vector3>();
		for (int i = 0; i < newBattle_RuntimeSoldierItem.UnitCount; i++)
		{
			SoldierPlaceInfo soldierPlaceInfo = new SoldierPlaceInfo();
			soldierPlaceInfo.m_nSoldierUniqueKey = NetBattleData.Instance.IncrementedUniqueKey(false);
			soldierPlaceInfo.m_nSoldierLevel = (byte)UserDataManager.Instance.GetSoldierRefinementLevel(newBattle_RuntimeSoldierItem.UnitIndex);
			soldierPlaceInfo.m_nSoldierIndex = newBattle_RuntimeSoldierItem.UnitIndex;
			Vector3 position = kPosition;
			// Each unit goes to an empty tile within radius 1 of the target; the result replaces
			// the initial copy of kPosition.
			position = TileLayerHelper.Instance.GetNearEmptyPos(kPosition, 1f, false, true, false, true, false);
			TileLayerHelper.Instance.MakeNetPos(position, ref soldierPlaceInfo.m_kPos, true);
			// Each chosen tile is marked not arrangable while the batch is built; tiles where the
			// call returned true are kept so the loop below can mark them arrangable again.
			if (Pathfinder.Instance.SetArrangable(position, false))
			{
				list2.Add(position);
			}
			list.Add(soldierPlaceInfo);
		}
		for (int j = 0; j < list2.Count; j++)
		{
			Pathfinder.Instance.SetArrangable(list2[j], true);
		}
		// The slot index and placements are passed as one summon for the attacker team.
		NewBattleUI_InBattle.Instance.OnSummonRuntimeSoldier((byte)newBattle_RuntimeSoldierItem.Index, list, kPosition, TeamType.Attacker);
		this.mRemainSoldierCount -= newBattle_RuntimeSoldierItem.UnitCount;
		NewBattleUI_InBattle.Instance.UpdateInfomationRuntimeSoldierItems();
		NewBattleUI_InBattle.Instance.SetRuntimeSoldierCooltime();
		// The effect is scaled 8 by 1 by 8 at the drop point, and its animator plays DoDestroy if
		// present.
		GameObject gameObject = UnityEngine.Object.Instantiate(BundleResources.Load("Prefab/Effect/New/E_Target_round_Magenta")) as GameObject;
		if (gameObject != null)
		{
			gameObject.transform.localPosition = kPosition;
			gameObject.transform.localScale = new Vector3(8f, 1f, 8f);
			Animator component = gameObject.GetComponent<Animator>();
			if (component != null)
			{
				component.Play("DoDestroy");
			}
		}
	}

	/// <summary>
	/// Applies the UI for one step. The click gate is cleared first so that only the button set by
	/// this branch, or none, can react, and steps without a branch, like WaitAfterUseDragon, leave
	/// it empty.
	/// </summary>
	private void DoSubEvent(StoryEvent_War3.SubEvent eType)
	{
		UIButtonMessage.ListEnableBtn = null;
		if (eType == StoryEvent_War3.SubEvent.ClickBattleBtn)
		{
			if (TownMaster.Instance != null)
			{
				// TownMaster may be absent, for example when this step is replayed from another
				// scene, so the menu change is skipped then.
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}
			this.Parent.HideTalkBox();
			this.Parent.HideMiniTooltip();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			GameObject gameObject = this.Parent.FindWithHierarchy("UI Root (_Town Menu)", "Search Button", true);
			if (gameObject != null)
			{
				this.Parent.ShowIndicator(gameObject.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 0f, 0f), 0f, false, true);
				UIButtonMessage.ListEnableBtn = gameObject;
			}
		}
		else if (eType == StoryEvent_War3.SubEvent.ClickPvPButton)
		{
			this.Parent.Obj_Background.gameObject.SetActive(false);
			GameObject gameObject2 = this.Parent.FindWithHierarchy("Search Base Menu", "Image Button (PVP)", true);
			if (gameObject2 != null)
			{
				this.Parent.ShowIndicator(gameObject2.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 60f, 0f), 0f, false, true);
				UIButtonMessage.ListEnableBtn = gameObject2;
			}
		}
		else if (eType == StoryEvent_War3.SubEvent.LoadPvPStage)
		{
			this.Parent.HideTalkBox();
			this.Parent.HideMiniTooltip();
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			this.LoadStage();
		}
		else if (eType == StoryEvent_War3.SubEvent.WaitBattleSceneLoad)
		{
			this.Parent.HideTalkBox();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			this.Parent.HideMiniTooltip();
			this.Parent.HideIndicator();
			// Gating on the host object lets no tutorial target react while the battle scene
			// loads.
			UIButtonMessage.ListEnableBtn = this.Parent.gameObject;
		}
		else if (eType == StoryEvent_War3.SubEvent.TalkComment1)
		{
			NewBattleMaster.Instance.SetGenerateMode(false);
			this.Parent.Obj_Background.gameObject.SetActive(true);
			this.Parent.ShowTalkBox(Tutorial.TalkType.Small, 451004001, false, false, 0f, 0f, 0f, false, string.Empty);
			// The runtime soldier slot stays hidden until ClickSoldier and DragonEmphasize show it
			// again.
			NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldiersSetting[0].gameObject.SetActive(false);
			TileLayerHelper.Instance.ShowDisableAreaEffect(false, false);
		}
		else if (eType == StoryEvent_War3.SubEvent.ClickSoldier)
		{
			this.Parent.HideMiniTooltip();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			if (this.Parent.BattleBtnList.Panel_SoldierGrid != null)
			{
				this.Parent.BattleBtnList.Panel_SoldierGrid.SetActive(true);
			}
			NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldiersSetting[0].gameObject.SetActive(true);
			// The soldier button is found by the unit index written to PlayerPrefs in
			// StartStoryEvent.
			GameObject gameObject3 = this.Parent.FindWithHierarchyBattleScene("2.BattleSetting", 20000001.ToString(), true);
			if (gameObject3 != null)
			{
				this.Parent.ShowIndicator(gameObject3.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 40f, 0f), 0f, false, true);
				UIButtonMessage.ListEnableBtn = gameObject3;
			}
		}
		else if (eType == StoryEvent_War3.SubEvent.SoldierArrange)
		{
			UIButtonMessage.ListEnableBtn = this.Parent.gameObject;
			this.Parent.HideIndicator();
			this.Parent.HideTalkBox();
			// The free placement phase: disabled-area tiles are shown and the camera moves toward
			// the placement side.
			TileLayerHelper.Instance.ShowDisableAreaEffect(true, true);
			LandCamera.Instance.ScrollSmooth(new Vector3(-1.5f, 0.02f, -30f), 1f, false, LandCamera.ScrollRangeType.RangeNone, false);
		}
		else if (eType == StoryEvent_War3.SubEvent.TalkBalloonAlert)
		{
			this.Parent.HideIndicator();
			NewBattleMaster.Instance.SetGenerateMode(false);
			this.Parent.Obj_Background.gameObject.SetActive(true);
			this.Parent.ShowTalkBox(Tutorial.TalkType.Small, 451004010, false, false, 0f, 0f, 0f, false, string.Empty);
		}
		else if (eType == StoryEvent_War3.SubEvent.TalkBalloonAlert2)
		{
			this.Parent.HideIndicator();
			NewBattleMaster.Instance.SetGenerateMode(false);
			this.Parent.Obj_Background.gameObject.SetActive(true);
			this.Parent.ShowTalkBox(Tutorial.TalkType.Small, 451004011, false, false, 0f, 0f, 0f, false, string.Empty);
		}
		else if (eType == StoryEvent_War3.SubEvent.DragonEmphasize)
		{
			this.Parent.HideTalkBox();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			this.Parent.HideIndicator();
			// Points the 2D indicator at the runtime soldier slot and, after 2 seconds, asks for
			// delayed step 10, which is TalkBalloonAlert3.
			GameObject gameObject4 = NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldiersSetting[0].gameObject;
			if (gameObject4 != null)
			{
				gameObject4.gameObject.SetActive(true);
				this.Parent.Show2DIndicator(gameObject4.transform, Vector3.zero);
			}
			UIButtonMessage.ListEnableBtn = this.Parent.gameObject;
			this.Parent.OnDelayedCall(10, 2f);
		}
		else if (eType == StoryEvent_War3.SubEvent.TalkBalloonAlert3)
		{
			this.Parent.HideIndicator();
			NewBattleMaster.Instance.SetGenerateMode(false);
			this.Parent.Obj_Background.gameObject.SetActive(true);
			this.Parent.ShowTalkBox(Tutorial.TalkType.Small, 451004012, false, false, 0f, 0f, 0f, false, string.Empty);
		}
		else if (eType == StoryEvent_War3.SubEvent.TalkBalloonAlert4)
		{
			this.Parent.HideIndicator();
			this.Parent.HideTalkBox();
			this.Parent.Hide2DIndicator();
			// The soldier grid is hidden again before the hero phase.
			if (this.Parent.BattleBtnList.Panel_SoldierGrid != null)
			{
				this.Parent.BattleBtnList.Panel_SoldierGrid.SetActive(false);
			}
			this.Parent.Obj_Background.gameObject.SetActive(true);
			this.Parent.ShowTalkBox(Tutorial.TalkType.Small, 451004013, false, false, 0f, 0f, 0f, false, string.Empty);
		}
		else if (eType == StoryEvent_War3.SubEvent.TalkBeforeClickHero1)
		{
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(true);
			this.Parent.ShowTalkBox(Tutorial.TalkType.Small, 451004004, false, false, 0f, 0f, 0f, false, string.Empty);
		}
		else if (eType == StoryEvent_War3.SubEvent.TalkBeforeClickHero2)
		{
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(true);
			this.Parent.ShowTalkBox(Tutorial.TalkType.Small, 451004005, false, false, 0f, 0f, 0f, false, string.Empty);
		}
		else if (eType == StoryEvent_War3.SubEvent.ClickHero)
		{
			this.Parent.HideIndicator();
			this.Parent.HideTalkBox();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			NewBattleUI_BattleSetting.Instance.View_BattleTeam.gameObject.SetActive(true);
			// Selects the team holding a hero before looking for its Hero0 slot.
			this.ChangeTeamTabHero();
			NewBattleMaster.Instance.SetGenerateMode(false);
			GameObject gameObject5 = this.Parent.FindWithHierarchyBattleScene("TeamHeroes", "Hero0", true);
			if (gameObject5 != null)
			{
				this.Parent.ShowIndicator(gameObject5.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 50f, 0f), 0f, false, true);
				UIButtonMessage.ListEnableBtn = gameObject5;
			}
		}
		else if (eType == StoryEvent_War3.SubEvent.HeroArrange)
		{
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			TileLayerHelper.Instance.ShowDisableAreaEffect(true, true);
			UIButtonMessage.ListEnableBtn = this.Parent.gameObject;
		}
		else if (eType == StoryEvent_War3.SubEvent.AfterHeroArrange)
		{
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			// The start button is shown and highlighted but not added to the gate, so the gate
			// stays cleared.
			GameObject gameObject6 = NewBattleUI_BattleSetting.Instance.Btn_BattleStart.gameObject;
			if (gameObject6 != null)
			{
				gameObject6.SetActive(true);
				this.Parent.ShowIndicator(gameObject6.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 50f, 0f), 0f, false, true);
			}
		}
		else if (eType == StoryEvent_War3.SubEvent.ClickStartBtn)
		{
			this.Parent.HideIndicator();
		}
		else if (eType == StoryEvent_War3.SubEvent.WaitDragonTrigger)
		{
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			// Builds the runtime soldier items but keeps them hidden until ClickDragon.
			NewBattleUI_InBattle.Instance.ConfigureRuntimeSoldierItem();
			NewBattleUI_InBattle.Instance.ShowRuntimeSoldierItem(false);
			UIButtonMessage.ListEnableBtn = null;
		}
		else if (eType == StoryEvent_War3.SubEvent.TalkBeforeUseDragon)
		{
			// Time stops while the dialogue is open; the stop is lifted in UseDragon and
			// WaitGameEnd.
			EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(true);
			this.Parent.ShowTalkBox(Tutorial.TalkType.Small, 451004006, false, false, 0f, 0f, 0f, false, string.Empty);
		}
		else if (eType == StoryEvent_War3.SubEvent.ClickDragon)
		{
			NewBattleUI_InBattle.Instance.ShowRuntimeSoldierItemForTutorial(true);
			this.Parent.Obj_Background.gameObject.SetActive(false);
			this.Parent.HideTalkBox();
			GameObject gameObject7 = NewBattleUI_InBattle.Instance.Inst_RuntimeSoldiers[0].gameObject;
			if (gameObject7 != null)
			{
				this.Parent.ShowIndicator(gameObject7.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 50f, 0f), 0f, false, true);
				UIButtonMessage.ListEnableBtn = gameObject7;
			}
		}
		else if (eType == StoryEvent_War3.SubEvent.ClickUseDragon)
		{
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			this.Parent.HideTalkBox();
			// Sets the area type to 3 before the drop point is shown.
			NetBattleData.Instance.mAreaType = 3;
			Vector3 position = this.BALLOON_SOLDIER_POS;
			this.Parent.Obj_3DIndicator.transform.position = position;
			this.Parent.Obj_3DIndicator.gameObject.SetActive(true);
			LandCamera.Instance.ScrollSmooth(position, 1f, false, LandCamera.ScrollRangeType.RangeNone, false);
			UIButtonMessage.ListEnableBtn = this.Parent.gameObject;
		}
		else if (eType == StoryEvent_War3.SubEvent.UseDragon)
		{
			this.Parent.HideIndicator();
			UIButtonMessage.ListEnableBtn = this.Parent.gameObject;
			this.Parent.IsEnableToDragonControl = false;
			EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);
			this.Parent.Obj_3DIndicator.gameObject.SetActive(false);
			// The drop uses the indicator's position, which ClickUseDragon set to
			// BALLOON_SOLDIER_POS. After 5 seconds, step 24 (TalkAfterUseDragon1) is requested.
			this.UseDragon(this.Parent.Obj_3DIndicator.gameObject.transform.position);
			NewBattleUI_InBattle.Instance.ShowRuntimeSoldierItem(false);
			this.Parent.OnDelayedCall(24, 5f);
		}
		else if (eType == StoryEvent_War3.SubEvent.TalkAfterUseDragon1)
		{
			EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(true);
			this.Parent.ShowTalkBox(Tutorial.TalkType.Small, 451004008, false, false, 0f, 0f, 0f, false, string.Empty);
		}
		else if (eType == StoryEvent_War3.SubEvent.TalkAfterUseDragon2)
		{
			EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(true);
			this.Parent.ShowTalkBox(Tutorial.TalkType.Small, 451004009, false, false, 0f, 0f, 0f, false, string.Empty);
		}
		else if (eType == StoryEvent_War3.SubEvent.WaitGameEnd)
		{
			// Hands control back to the player and lets time run until the battle ends.
			this.Parent.IsEnableToDragonControl = true;
			EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);
			this.Parent.HideIndicator();
			this.Parent.Obj_Background.gameObject.SetActive(false);
			this.Parent.HideTalkBox();
		}
		else if (eType == StoryEvent_War3.SubEvent.Finish)
		{
			// Asks the battle UI for the tutorial result; OnFinishedBattleEndEffect later moves on
			// to GoToTown.
			NewBattleUI_InBattle.Instance.ReqTutorialResult(true);
		}
		else if (eType == StoryEvent_War3.SubEvent.GoToTown)
		{
			this.Parent.HideTalkBox();
			this.Parent.HideMessageBox();
			GameObject btn_GoToTown = NewBattleUI_Result.Instance.Btn_GoToTown;
			if (btn_GoToTown != null)
			{
				this.Parent.ShowIndicator(btn_GoToTown.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f), 0f, false, true);
				btn_GoToTown.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Order is part of the logic: ResumeTutorial, OnLoadCompleteTownScene and
	/// OnSelectSoldierForGenerate compare steps with &lt; and &gt;=, and delayed calls pass raw
	/// integers, so inserting or reordering values changes those branches.
	/// </summary>
	public enum SubEvent
	{
		ClickBattleBtn,
		ClickPvPButton,
		LoadPvPStage,
		WaitBattleSceneLoad,
		TalkComment1,
		ClickSoldier,
		SoldierArrange,
		TalkBalloonAlert,
		TalkBalloonAlert2,
		DragonEmphasize,
		TalkBalloonAlert3,
		TalkBalloonAlert4,
		TalkBeforeClickHero1,
		TalkBeforeClickHero2,
		ClickHero,
		HeroArrange,
		AfterHeroArrange,
		ClickStartBtn,
		WaitDragonTrigger,
		TalkBeforeUseDragon,
		ClickDragon,
		ClickUseDragon,
		UseDragon,
		WaitAfterUseDragon,
		TalkAfterUseDragon1,
		TalkAfterUseDragon2,
		WaitGameEnd,
		Finish,
		GoToTown,
		Max
	}
}
