/*
 * Runs a scripted defence-battle tutorial as a state machine whose current step is mEvent.
 * StartStoryEvent checks the player's key count and stage record, then starts the town steps:
 * battle button, defence PvE button, stage entry. Game callbacks (indicator clicks, talk-box
 * clicks, delayed calls, scene loads, entity deaths, skill use, crystal energy gain, per-frame
 * Update2) each check mEvent, set the next step and call DoSubEvent. DoSubEvent sets up that
 * step's UI: talk boxes, background, 2D/3D indicators, the enabled button and whether entity
 * behaviour runs. When the battle-end effect finishes, the player is sent to town, and reaching
 * town ends the tutorial through EndTutorial.
 */
using System;
using UnityEngine;

public class StoryEvent_War2 : MainTutorialBase
{
    /// <summary>
    /// Evaluates to 19000007. It is compared with the TableIndex of attacker heroes in
    /// OnEntityDeath, Update2 and OnChangeBattleState.
    /// </summary>
    private const int ALEKO_INDEX       = 19 * 1000000 + 7;
    /// <summary>
    /// Only a destroyed defence skill with this index, and only during DoUseSkill2, advances the
    /// tutorial in OnDestoryDefenceSkill.
    /// </summary>
    private const int SECOND_SKILL_INDEX = 81003245;

    /// <summary>
    /// Declaration order matters: ResumeTutorial tests mEvent &lt;= ClickEnterStage,
    /// OnLoadCompleteTownScene tests &gt;= WaitAttackerHeroDeath, and OnFinishedDelayCall casts the
    /// int given to OnDelayedCall back to this enum. Reordering members changes all three.
    /// </summary>
    public enum SubEvent
    {
        ClickBattleBtn = 0,
        ClickDefencePvEBtn,
        ClickEnterStage,
        WaitBattleSceneLoad,
        WaitAttackerHeroDeath,
        TalkBeforeGainCrystalEnergy,
        CrystalEnergyEmphasize,
        TalkBeforeGainCrystalEnergy2,
        GainCrystalEnergy,
        SkillGaugeEmphasize,
        TalkAfterSkillGaugeEmphasize,
        TalkAfterSkillGaugeEmphasize2,
        TalkAfterSkillGaugeEmphasize3,
        ClickDefenceSkill,
        ClickUseSkillArea,
        DoUseSkill,
        WaitPlaytime20Sec,
        StartShowGainInfo,
        GaugeEmphasize,
        StartShowGainInfo2,
        StartShowGainInfo3,
        MakeDefenceSkill2,
        ClickDefenceSkill2,
        ClickUseSkillArea2,
        DoUseSkill2,
        TalkAfterUseSkillArea2,
        WaitBattleEnd,
        GoToTown,

        Max,
    }

    /// <summary>
    /// Current tutorial step. Callbacks ignore input that doesn't match it, and most of them write
    /// the next step here before calling DoSubEvent.
    /// </summary>
    SubEvent mEvent;

    TBL.WD_TutorialStory.Story.Values mStory = null;
    bool mIsRentUnit = false;

    int iMadeSoldierCount = 0;

    float mWaitTime = 0f;

    // 클릭한 임대 생물의 인덱스
    int RentUnitIndex = 0;

    /// <summary>
    /// Captured from UIButtonMessage.ListEnableBtn in ResumeTutorial just before the step is rerun,
    /// because DoSubEvent clears that value.
    /// </summary>
    GameObject mPrevUIButton = null;

    /// <summary>
    /// Set once the 30-second HP-bar call in Update2 has found a matching attacker hero, so the
    /// call is not repeated. StartStoryEvent resets it.
    /// </summary>
    bool mKillAleko = false;
    /// <summary>
    /// World position where the matching attacker hero died. The crystal emphasis, the 3D indicator
    /// and the first skill's target are all placed from it.
    /// </summary>
    Vector3 mEnergyPosition = Vector3.zero;

    /// <summary>
    /// Fixed world position where the second defence skill is aimed and the camera scrolls,
    /// independent of mEnergyPosition.
    /// </summary>
    Vector3 mSecondSkillPos = new Vector3(1.5f, 0.02f, -26.5f);

    /// <summary>
    /// Resets per-run state, then returns false after EndTutorial if the player has no defence
    /// stage key or already has a defence stage entry. Otherwise it starts the first town step and
    /// returns true.
    /// </summary>
    public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
    {
        mStory = kStory;
        mEvent = SubEvent.ClickBattleBtn;
        mEnergyPosition = Vector3.zero;
        mKillAleko = false;

        // With no key (count 0 or below) the tutorial cannot enter a defence stage, so it finishes
        // immediately.
        if (UserDataManager.Instance.MyCommunityInfo.m_nDefenceStageKeyCount < 1)
        {
            EndTutorial(true);
            return false;
        }

        TBL.WD_DefenceStage.Base.Values defenceStage = TableManager.GetDefencestage(UserDataManager.Instance.MyDataInfo.m_nDefenseStageIndex);

        // 이미 1-1 수방 클리어 함
        if (defenceStage != null)
        {
            EndTutorial(true);
            return false;
        }

        // Building selection stays off so town clicks don't pull the player away from the guided
        // buttons.
        Parent.IsEnableToSelectBuilding = false;

        mEvent = SubEvent.ClickBattleBtn;
        DoSubEvent(mEvent);

        return true;
    }

    /// <summary>
    /// The bSendStep flag is not consulted here; every call unblocks the first defender skill if
    /// the battle UI exists and then reports completion.
    /// </summary>
    public override void EndTutorial(bool bSendStep)
    {
        if (NewBattleUI_InBattle.Instance != null)
        {
            // The null check lets this run from the town scene, where the in-battle UI instance is
            // absent.
            NewBattleUI_InBattle.Instance.DefenderHeros[0].SetBlockSkill(false);
        }

        // mStory must already be set, so StartStoryEvent has to run before any path that ends the
        // tutorial.
        Parent.OnFinishedSubEvent(mStory.Index);
    }

    /// <summary>
    /// Reruns the current step after a pause, with special handling depending on whether the player
    /// is in town or battle.
    /// </summary>
    public override void ResumeTutorial()
    {
        IsPause = false;

        // Any town-navigation step restarts from the battle button rather than resuming partway
        // through the menus.
        if (mEvent <= SubEvent.ClickEnterStage)
        {
            mEvent = SubEvent.ClickBattleBtn;
            DoSubEvent(mEvent);

            return;
        }

        if (!GlobalData.Instance.IsTownScene)
        {
            mPrevUIButton = UIButtonMessage.ListEnableBtn;

            // For the two steps that let the battle run freely, a battle that is no longer playing
            // returns early. No behaviour is reactivated and no step is rerun.
            if (mEvent == SubEvent.WaitPlaytime20Sec ||
                mEvent == SubEvent.WaitBattleEnd)
            {
                if (!NetBattleData.Instance.IsPlaying)
                {
                    // 전투가 종료된 상황
                    return;
                }

                // Entity behaviour is switched back on before rerunning these wait steps, whose
                // own setup does not always restart it.
                EntityMaster.Instance.SetActiveBehavior(true, false, false);                
            }

            DoSubEvent(mEvent);
        }
        else
        {
            // In town past the navigation steps, no button is left enabled and no step is rerun.
            UIButtonMessage.ListEnableBtn = null;
        }
    }

    /// <summary>
    /// The amount is ignored. Only the GainCrystalEnergy step reacts, advancing to the skill gauge
    /// highlight.
    /// </summary>
    public override void OnGainCrystalEnergy(float fAmount)
    {
        if (mEvent == SubEvent.GainCrystalEnergy)
        {
            mEvent = SubEvent.SkillGaugeEmphasize;
            DoSubEvent(mEvent);
        }
    }

    /// <summary>
    /// Maps each talk step to its successor. DoSubEvent runs unconditionally afterwards, so a click
    /// during an unmapped step simply reruns the current step. Example: StartShowGainInfo2 becomes
    /// StartShowGainInfo3, which shows talk 451003007.
    /// </summary>
    public override void OnClickNextStep(GameObject kObject)
    {
        base.OnClickNextStep(kObject);

        if(mEvent == SubEvent.TalkBeforeGainCrystalEnergy)
        {
            mEvent = SubEvent.CrystalEnergyEmphasize;
        }
        else if(mEvent == SubEvent.TalkBeforeGainCrystalEnergy2)
        {
            mEvent = SubEvent.GainCrystalEnergy;
        }
        else if (mEvent == SubEvent.TalkAfterSkillGaugeEmphasize)
        {
            mEvent = SubEvent.TalkAfterSkillGaugeEmphasize2;
        }
        else if (mEvent == SubEvent.TalkAfterSkillGaugeEmphasize2)
        {
            mEvent = SubEvent.TalkAfterSkillGaugeEmphasize3;
        }
        else if (mEvent == SubEvent.TalkAfterSkillGaugeEmphasize3)
        {
            mEvent = SubEvent.ClickDefenceSkill;
        }
        else if (mEvent == SubEvent.StartShowGainInfo)
        {
            mEvent = SubEvent.GaugeEmphasize;
        }
        else if(mEvent == SubEvent.StartShowGainInfo2)
        {
            mEvent = SubEvent.StartShowGainInfo3;
        }
        else if (mEvent == SubEvent.StartShowGainInfo3)
        {
            mEvent = SubEvent.MakeDefenceSkill2;
        }
        else if(mEvent == SubEvent.TalkAfterUseSkillArea2)
        {
            mEvent = SubEvent.WaitBattleEnd;
        }

        DoSubEvent(mEvent);
    }

    /// <summary>
    /// Receives the step number scheduled by Parent.OnDelayedCall. For example,
    /// CrystalEnergyEmphasize schedules TalkBeforeGainCrystalEnergy2 after 2 seconds, and that
    /// value arrives here as iElement.
    /// </summary>
    public override void OnFinishedDelayCall(int iElement)
    {
        mEvent = (SubEvent)iElement;
        DoSubEvent(mEvent);
    }

    /// <summary>
    /// Advances the town navigation and the two skill-button steps. During GoToTown it only tidies
    /// the UI; the tutorial ends later, when the town scene finishes loading.
    /// </summary>
    public override void OnClickIndicator(GameObject kObject)
    {
        base.OnClickIndicator(kObject);

        if (mEvent == SubEvent.ClickBattleBtn)
        {
            mEvent = SubEvent.ClickDefencePvEBtn;
            DoSubEvent(mEvent);
        }
        else if (mEvent == SubEvent.ClickDefencePvEBtn)
        {
            mEvent = SubEvent.ClickEnterStage;
            DoSubEvent(mEvent);
        }
        else if (mEvent == SubEvent.ClickEnterStage)
        {
            mEvent = SubEvent.WaitBattleSceneLoad;
            DoSubEvent(mEvent);
        }
        else if(mEvent == SubEvent.ClickDefenceSkill)
        {
            mEvent = SubEvent.ClickUseSkillArea;
            DoSubEvent(mEvent);
        }
        else if(mEvent == SubEvent.ClickDefenceSkill2)
        {
            mEvent = SubEvent.ClickUseSkillArea2;
            DoSubEvent(mEvent);
        }
        else if(mEvent == SubEvent.GoToTown)
        {
            Parent.HideTalkBox();
            Parent.HideIndicator();
        }
    }

    public override void OnLoadCompleteTownScene()
    {
        base.OnLoadCompleteTownScene();

        // Reaching town from WaitAttackerHeroDeath or any later step ends the tutorial. Town loads
        // during earlier steps, including WaitBattleSceneLoad, do not.
        if (mEvent >= SubEvent.WaitAttackerHeroDeath)
        {
            EndTutorial(true);
        }
    }

    /// <summary>
    /// Only while waiting for the death, and only for an attacker HeroUnit whose TableIndex equals
    /// ALEKO_INDEX; other deaths are ignored.
    /// </summary>
    public override void OnEntityDeath(EntitySystem.Entity kEntity)
    {
        if (mEvent == SubEvent.WaitAttackerHeroDeath)
        {
            HeroUnit kHero = kEntity as HeroUnit;

            if (kHero != null && kHero.Team == TeamType.Attacker && kHero.TableIndex == ALEKO_INDEX)
            {
                Parent.IsEnableToHeroControl = false;
                // The death position is recorded before advancing, because the following steps
                // place the emphasis, indicator and skill target from mEnergyPosition.
                mEnergyPosition = kHero.GetPosition();
                mEvent = SubEvent.TalkBeforeGainCrystalEnergy;

                DoSubEvent(mEvent);
            }
        }
    }

    public override void OnLoadCompleteBattleScene()
    {
        base.OnLoadCompleteBattleScene();

        // Battle buttons are configured here only when town and battle are not merged into one
        // scene.
        if(GlobalData.Instance.IsUseMergeTownBattleScene == false)
            Parent.ConfigureBattleButtons();

        // The transition happens only if the player came through the stage entry click; otherwise
        // the step is left unchanged.
        if (mEvent == SubEvent.WaitBattleSceneLoad)
        {
            mEvent = SubEvent.WaitAttackerHeroDeath;
            DoSubEvent(mEvent);
        }
    }

    /// <summary>
    /// The click position is not used. DoUseSkill and DoUseSkill2 cast at the 3D indicator's
    /// current position instead.
    /// </summary>
    public override void OnClick3DIndicator(Vector3 kMousePos)
    {
        if(mEvent == SubEvent.ClickUseSkillArea)
        {
            mEvent = SubEvent.DoUseSkill;
            DoSubEvent(mEvent);
        }
        else if(mEvent == SubEvent.ClickUseSkillArea2)
        {
            mEvent = SubEvent.DoUseSkill2;
            DoSubEvent(mEvent);
        }
    }

    /// <summary>
    /// Unconditional: whatever step is current, the end effect switches to GoToTown.
    /// </summary>
    public override void OnFinishedBattleEndEffect()
    {
        mEvent = SubEvent.GoToTown;
        DoSubEvent(mEvent);
    }    

    /// <summary>
    /// Time-based checks use elapsed time since the game started, not time spent in the current
    /// step.
    /// </summary>
    public override void Update2(float fDeltaTime)
    {
        if (mEvent == SubEvent.WaitAttackerHeroDeath)
        {
            // After 30 seconds, any matching attacker hero gets OnHPBar called, once.
            if (EntityMaster.Instance.GetElapsedTimeAfterGameStart() >= 30f &&
                !mKillAleko)
            {
                BetterList<EntitySystem.Entity> kEntityList = EntityMaster.Instance.GetTeamHeros(TeamType.Attacker);

                for (int i = 0; i < kEntityList.Count; ++i)
                {
                    if (kEntityList[i].TableIndex == ALEKO_INDEX)
                    {
                        kEntityList[i].OnHPBar();
                        // The flag is set only when a match is found, so with no matching hero the
                        // search repeats every frame.
                        mKillAleko = true;
                    }
                }
            }
        }
        else if(mEvent == SubEvent.WaitPlaytime20Sec && 
                EntityMaster.Instance.GetElapsedTimeAfterGameStart() >= 21f)
        {
            mEvent = SubEvent.StartShowGainInfo;
            DoSubEvent(mEvent);
        }
    }

    /// <summary>
    /// When the battle state becomes Battle, this sets WaitAttackerHeroDeath directly, overwriting
    /// the current step without calling DoSubEvent, so no step UI is set up here.
    /// </summary>
    public override void OnChangeBattleState(NewBattleMaster.BattleState eState)
    {
        if (eState == NewBattleMaster.BattleState.Battle)
        {
            BetterList<EntitySystem.Entity> kEntityList = EntityMaster.Instance.GetTeamHeros(TeamType.Attacker);

            for (int i = 0; i < kEntityList.Count; ++i)
            {
                if (kEntityList[i].TableIndex == ALEKO_INDEX)
                {
                    kEntityList[i].OnHPBar();
                }
            }

            UIButtonMessage.ListEnableBtn = Parent.gameObject;

            mEvent = SubEvent.WaitAttackerHeroDeath;
        }
    }

    /// <summary>
    /// Any skill index counts, but only during DoUseSkill. Hero control comes back and the timed
    /// wait begins.
    /// </summary>
    public override void OnUsedDefenceSkill(int iSkillIndex)
    {
        if(mEvent == SubEvent.DoUseSkill)
        {
            Parent.IsEnableToHeroControl = true;
            mEvent = SubEvent.WaitPlaytime20Sec;

            DoSubEvent(mEvent);
        }
    }

    public override void OnDestoryDefenceSkill(int iSkillIndex)
    {
        if(iSkillIndex == SECOND_SKILL_INDEX && mEvent == SubEvent.DoUseSkill2)
        {
            Parent.IsEnableToHeroControl = true;
            mEvent = SubEvent.TalkAfterUseSkillArea2;

            DoSubEvent(mEvent);
        }
    }

    /// <summary>
    /// Finds an empty tile position near the recorded death spot, with a search distance of 1 and
    /// the listed flags passed through unchanged.
    /// </summary>
    Vector3 GetPositionForUseDefenceSkill()
    {
        Vector3 v = mEnergyPosition;
        v = TileLayerHelper.Instance.GetNearEmptyPos(v, 1f, true, false, false, true, false);

        return v;
    }

    /// <summary>
    /// Sets up the UI and game state for one step. Some steps also schedule a delayed call or chain
    /// directly to another step.
    /// </summary>
    void DoSubEvent(SubEvent eType)
    {
        // Cleared first, so a step that finds no button (or sets none) leaves no enabled button.
        UIButtonMessage.ListEnableBtn = null;

        if (eType == SubEvent.ClickBattleBtn)
        {
            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.ChangeTownMenuForTutorial();
            }

            Parent.HideTalkBox();
            Parent.HideMiniTooltip();
            Parent.Obj_Background.gameObject.SetActive(false);

            // Buttons are looked up by hierarchy names. If the lookup fails, no indicator is shown
            // and ListEnableBtn stays null.
            GameObject kBattleButton = Parent.FindWithHierarchy("UI Root (_Town Menu)", "Search Button");

            if (kBattleButton != null)
            {
                Parent.ShowIndicator(kBattleButton.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 0f, 0f));
                UIButtonMessage.ListEnableBtn = kBattleButton;
            }
        }
        else if (eType == SubEvent.ClickDefencePvEBtn)
        {
            Parent.Obj_Background.gameObject.SetActive(false);

            GameObject kBtn = Parent.FindWithHierarchy("Search Base Menu", "Image Button (DefenceBattle)");

            if (kBtn != null)
            {
                Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 60f, 0f));
                UIButtonMessage.ListEnableBtn = kBtn;
            }
        }
        else if (eType == SubEvent.ClickEnterStage)
        {
            Parent.HideTalkBox();
            Parent.HideMiniTooltip();
            Parent.Obj_Background.gameObject.SetActive(false);

            GameObject kBtn = Parent.FindWithHierarchy("MenuDefenceBattle(Clone)", "Image Button (Start Defence Battle)");

            if (kBtn != null)
            {
                Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f));
                UIButtonMessage.ListEnableBtn = kBtn;
            }
        }
        else if (eType == SubEvent.WaitBattleSceneLoad)
        {
            Parent.HideTalkBox();
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideMiniTooltip();
            Parent.HideIndicator();

            UIButtonMessage.ListEnableBtn = Parent.gameObject;
        }
        else if(eType == SubEvent.TalkBeforeGainCrystalEnergy)
        {
            // Freezes entity behaviour while the talk box is up; later steps turn it back on with
            // true.
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);

            Parent.HideTalkBox();
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.HideIndicator();

            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451003008, false, false);

            UIButtonMessage.ListEnableBtn = null;
        }
        else if(eType == SubEvent.CrystalEnergyEmphasize)
        {
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideTalkBox();
            // The emphasis uses the death spot's x and z with a fixed height of 0.02.
            Parent.Obj_3DEmphasis.transform.position = new Vector3(mEnergyPosition.x, 0.02f, mEnergyPosition.z);
            Parent.Obj_3DEmphasis.gameObject.SetActive(true);
            UIButtonMessage.ListEnableBtn = Parent.gameObject;

            // After 2 seconds OnFinishedDelayCall moves to TalkBeforeGainCrystalEnergy2.
            Parent.OnDelayedCall((int)SubEvent.TalkBeforeGainCrystalEnergy2, 2f);
        }
        else if(eType == SubEvent.TalkBeforeGainCrystalEnergy2)
        {
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451003009, false, false);
        }
        else if(eType == SubEvent.GainCrystalEnergy)
        {
            Parent.HideTalkBox();
            Parent.Obj_3DEmphasis.gameObject.SetActive(false);
            Parent.Obj_3DIndicator.transform.position = new Vector3(mEnergyPosition.x, 0.02f, mEnergyPosition.z);
            Parent.Obj_3DIndicator.SetActive(true);
            Parent.Obj_Background.gameObject.SetActive(false);
            // Hero control returns, and nothing advances until OnGainCrystalEnergy fires during
            // this step.
            Parent.IsEnableToHeroControl = true;
        }
        else if(eType == SubEvent.SkillGaugeEmphasize)
        {
            Parent.Obj_3DIndicator.SetActive(false);
            Parent.HideTalkBox();

            SkillController kSkill = NewBattleUI_InBattle.Instance.GetDefenceSkillControllerBySlot(0);

            if(kSkill != null)
            {
                // The gauge is only topped up to the skill's cost, never lowered. Example: gauge
                // 30 with cost 50 becomes 50, while gauge 80 stays 80.
                if (GameData.Instance.CurrentDefenderSkillGauge < kSkill.GetSkillNeedSP())
                {
                    GameData.Instance.CurrentDefenderSkillGauge = kSkill.GetSkillNeedSP();
                }

                kSkill.SetForceEnableForDefenceSkill();
            }

            Parent.Obj_Background.gameObject.SetActive(false);
            GameObject obj = Parent.FindWithHierarchyBattleScene("Panel(DefenderSP)", "Background");
            if(obj != null)
            {
                Parent.Show2DIndicator(obj.transform, new Vector3(0f, -10f, 0f));
            }

            // The talk about the gauge starts 2 seconds after the highlight.
            Parent.OnDelayedCall((int)SubEvent.TalkAfterSkillGaugeEmphasize, 2f);
            UIButtonMessage.ListEnableBtn = Parent.gameObject;
        }
        else if(eType == SubEvent.TalkAfterSkillGaugeEmphasize)
        {
            Parent.Hide2DIndicator();
            Parent.Obj_3DEmphasis.gameObject.SetActive(false);
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451003001, false, false);
        }
        else if(eType == SubEvent.TalkAfterSkillGaugeEmphasize2)
        {
            Parent.Obj_3DEmphasis.gameObject.SetActive(false);
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451003002, false, false);
        }
        else if (eType == SubEvent.TalkAfterSkillGaugeEmphasize3)
        {
            Parent.Obj_3DEmphasis.gameObject.SetActive(false);
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451003003, false, false);
        }
        else if(eType == SubEvent.ClickDefenceSkill)
        {
            Parent.IsEnableToHeroControl = false;
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideTalkBox();

            // The first defender's skill is unblocked here. EndTutorial repeats this so the skill
            // is not left blocked.
            NewBattleUI_InBattle.Instance.DefenderHeros[0].SetBlockSkill(false);

            GameObject skillButton = NewBattleUI_InBattle.Instance.DefenderHeros[0].Ctrl_Skill_1.gameObject;

            if (skillButton != null)
            {
                Parent.ShowIndicator(skillButton.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 15f, 0f));
                UIButtonMessage.ListEnableBtn = skillButton;
            }
        }
        else if(eType == SubEvent.ClickUseSkillArea)
        {
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideTalkBox();
            Parent.HideIndicator();

            // The target is a free spot next to the death position; the camera scrolls there so
            // the player sees the 3D indicator.
            Vector3 v = GetPositionForUseDefenceSkill();

            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);

            Parent.Obj_3DIndicator.transform.position = v;
            Parent.Obj_3DIndicator.SetActive(true);

            LandCamera.Instance.ScrollSmooth(v);
        }
        else if(eType == SubEvent.DoUseSkill)
        {
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);

            Parent.Obj_3DIndicator.SetActive(false);

            SkillController kSkill = NewBattleUI_InBattle.Instance.DefenderHeros[0].Ctrl_Skill_1;
            // The skill targets the indicator's stored position from ClickUseSkillArea.
            // Deactivating the indicator does not move it.
            NewBattleUI_InBattle.Instance.UseDefenceSkill(kSkill, kSkill.SkillIndex, Parent.Obj_3DIndicator.transform.position);
        }
        else if(eType == SubEvent.StartShowGainInfo)
        {
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451003005, false, false);
        }
        else if(eType == SubEvent.GaugeEmphasize)
        {
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);
            Parent.HideTalkBox();
            Parent.Obj_Background.gameObject.SetActive(false);
            GameObject obj = Parent.FindWithHierarchyBattleScene("5.In-Battle", "Foreground(DefencePvE)");

            if(obj != null)
            {
                Parent.Show2DIndicator(obj.transform, new Vector3(100f, 0f, 0f));
                // The delayed call and enabled button are set only if the foreground panel is
                // found. If it isn't, nothing schedules StartShowGainInfo2.
                Parent.OnDelayedCall((int)SubEvent.StartShowGainInfo2, 2f);
                UIButtonMessage.ListEnableBtn = Parent.gameObject;
            }
        }
        else if(eType == SubEvent.StartShowGainInfo2)
        {
            Parent.Hide2DIndicator();
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451003006, false, false);
        }
        else if(eType == SubEvent.StartShowGainInfo3)
        {
            Parent.Hide2DIndicator();
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451003007, false, false);
        }
        else if(eType == SubEvent.MakeDefenceSkill2)
        {
            Parent.Hide2DIndicator();
            Parent.HideTalkBox();
            Parent.Obj_Background.gameObject.SetActive(false);

            // Fills the defender skill gauge to its maximum, regardless of its current value.
            GameData.Instance.CurrentDefenderSkillGauge = GameData.Instance.MaxDefenderSkillGuage;
            NewBattleUI_InBattle.Instance.GetDefenceSkillControllerBySlot(0).SetForceEnableForDefenceSkill();

            // mEvent is set before the nested call so later callbacks see WaitBattleEnd; the step
            // moves straight on to it.
            mEvent = SubEvent.WaitBattleEnd;
            DoSubEvent(SubEvent.WaitBattleEnd);
        }
        else if(eType == SubEvent.ClickDefenceSkill2)
        {
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.Hide2DIndicator();
            Parent.HideTalkBox();
            // This step works on the second defender slot, index 1, unlike the first skill steps.
            NewBattleUI_InBattle.Instance.DefenderHeros[1].SetBlockSkill(false);
            
            GameObject skillButton = NewBattleUI_InBattle.Instance.DefenderHeros[1].Ctrl_Skill_1.gameObject;

            if (skillButton != null)
            {
                Parent.ShowIndicator(skillButton.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 15f, 0f));
                UIButtonMessage.ListEnableBtn = skillButton;
            }
        }
        else if(eType == SubEvent.ClickUseSkillArea2)
        {
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideTalkBox();
            Parent.HideIndicator();

            Vector3 v = GetPositionForUseDefenceSkill();

            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);

            // The fixed mSecondSkillPos is used for both the indicator and the camera.
            Parent.Obj_3DIndicator.transform.position = mSecondSkillPos;
            Parent.Obj_3DIndicator.SetActive(true);

            LandCamera.Instance.ScrollSmooth(mSecondSkillPos);
        }
        else if(eType == SubEvent.DoUseSkill2)
        {
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);

            Parent.Obj_3DIndicator.SetActive(false);

            SkillController kSkill = NewBattleUI_InBattle.Instance.DefenderHeros[1].Ctrl_Skill_1;
            // Casts the second defender's skill at the indicator position set in
            // ClickUseSkillArea2.
            NewBattleUI_InBattle.Instance.UseDefenceSkill(kSkill, kSkill.SkillIndex, Parent.Obj_3DIndicator.transform.position);
        }
        else if(eType == SubEvent.TalkAfterUseSkillArea2)
        {
            // Behaviour is frozen while the talk box is shown; clicking next moves on to
            // WaitBattleEnd.
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);

            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451003010, false, false);
        }
        else if(eType == SubEvent.WaitBattleEnd)
        {
            Parent.HideTalkBox();
            Parent.Obj_Background.gameObject.SetActive(false);

            // Entity behaviour resumes so the battle can run to its end and trigger
            // OnFinishedBattleEndEffect.
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);
        }
        else if (eType == SubEvent.GoToTown)
        {
            Parent.HideTalkBox();
            Parent.HideMessageBox();

            // The result screen's town button is pointed at and made active. Clicking it through
            // the indicator hides the tutorial UI, and the town load then ends the tutorial.
            GameObject goToTownButton = NewBattleUI_Result.Instance.Btn_GoToTown;

            if (goToTownButton != null)
            {
                Parent.ShowIndicator(goToTownButton.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f));
                goToTownButton.gameObject.SetActive(true);
            }
        }
    }
}
