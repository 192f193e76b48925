/*
 * Drives a scripted tutorial. It starts in the town menu, goes through the search button and the
 * stage 1-1 panel into battle, then covers placing a hero and soldiers, moving and casting with
 * the player's hero, and casting with a rented hero, and ends on the result screen's town button.
 * All progress lives in mEvent. The parent's callbacks each check the current step, set mEvent to
 * the next one and call DoSubEvent, which builds that step's UI and usually names the single
 * button the player may press in UIButtonMessage.ListEnableBtn. StartStoryEvent must run first: it
 * resets the per-run fields and may end or redirect the tutorial before any step is shown.
 */
using UnityEngine;
using EntitySystem;
using TBL;

public class StoryEvent_War1 : MainTutorialBase
{
    /// <summary>
    /// Table index of the soldier type placed in this tutorial. Its text form, "20000001", is also
    /// the object name searched for in the ClickSoldierSelect step.
    /// </summary>
    private const int UNIT_INDEX = 20000001;
    /// <summary>
    /// Number of non-hero units that must be generated before the start-battle talk appears. It is
    /// also the starting value of mRemainSoldierCount.
    /// </summary>
    private const int UNIT_COUNT = 6;
    /// <summary>
    /// Rate handed to SetTutorialEntityDownHp for the defender team when the WaitGameEnd step
    /// begins.
    /// </summary>
    private const float HP_DECREASE_RATE = 0.1f;

    /// <summary>
    /// Current step. Nearly every handler compares against it before acting, so a callback that
    /// arrives in a step it does not expect changes nothing.
    /// </summary>
    private SubEvent mEvent = SubEvent.ClickBattleBtn;
    /// <summary>
    /// Story row given to StartStoryEvent. Its Index is reported to the parent when
    /// EndTutorial(true) finishes the tutorial.
    /// </summary>
    private WD_TutorialStory.Story.Values mStory;

    private bool mIsRentUnit = false;
    /// <summary>
    /// Counts non-hero units generated while mEvent is before WaitBarrackDestory2. Reaching
    /// UNIT_COUNT moves to TalkBeforeStartBattle.
    /// </summary>
    private int iMadeSoldierCount;
    private float mWaitTime;
    private int RentUnitIndex;
    /// <summary>
    /// Deaths of entities with table index 30300001 counted during WaitBarrackDestory2.
    /// </summary>
    private int mBarrackDestroyCount = 0;
    /// <summary>
    /// Rented hero recorded by OnGenerationRentUnit. It is read and cleared when the destroy rate
    /// first reaches 100.
    /// </summary>
    private HeroUnit mRentUnit = null;
    /// <summary>
    /// Latch for the first destroy-rate update of 100 or more outside WaitDestroyRate_40. Once set,
    /// later 100% updates return at once.
    /// </summary>
    private bool mIsGameEnd = false;

    /// <summary>
    /// Fixed world points for the hero move target, which is also the spot searched for a building
    /// within 3.0. The next two lines are the skill targets for the player's hero and the rented
    /// hero. Each is used for the 3D indicator, a camera scroll and the cast order.
    /// </summary>
    private Vector3 MyHeroCtrl_Move_ClickTarget_Pos = new Vector3(-1.5f, 0.02f, -22.5f);
    private Vector3 MyHeroCtrl_UseSkill_ClickTarget_Pos = new Vector3(-1.5f, 0.02f, -8.5f);
    private Vector3 RentHeroCtrl_UseSkill_ClickTarget_Pos = new Vector3(-0.5f, 0.02f, 13.5f);
    /// <summary>
    /// Soldiers still available for tutorial placement. It starts at UNIT_COUNT, is lowered by
    /// RemoveRemainSoldierCount, is clamped at zero, and is returned by both count overrides.
    /// </summary>
    private int mRemainSoldierCount = 0;

    /// <summary>
    /// Steps in flow order. Handlers compare with &lt; and &lt;=, for example mEvent &lt;=
    /// ClickEnterStage or mEvent &lt; WaitBarrackDestory2. Delayed calls also pass steps as ints,
    /// so members must keep this order and these numeric values.
    /// </summary>
    public enum SubEvent
    {
        ClickBattleBtn = 0,
        ClickPvEBtn,
        ClickPvEStage1_1,
        ClickEnterStage,
        WaitBattleSceneLoad,

        TalkBeforeArrange1,
        TalkBeforeArrange2,
        ClickHeroSelect,
        ClickHeroArrange,
        ClickSoldierSelect,
        ClickSoldierArrange,
        TalkBeforeStartBattle,
        ClickStartBattleBtn,

        WaitBattleStart,

        TalkBeforeFirstHeroControl,
        MyHeroCtrl_Move_ClickTarget,

        WaitBarrackDestory2,

        TalkBeforeMyHeroUseSkill,
        MyHeroCtrl_UseSkill_ClickSkill,
        MyHeroCtrl_UseSkill_ShowTargetArea,
        MyHeroCtrl_UseSkill_UseSkill,
        MyHeroCtrl_UseSkill_WaitMyHeroDeath,

        TellRentHero,
        TalkBeforeRentUnit,
        WaitDestroyRate_40,
        TalkBeforeUseSpecialSkill,
        DestroyRateEmphasis,
        TalkBeforeUseSpecialSkill2,

        RentHeroCtrl_UseSkill_ClickSkill,
        RentHeroCtrl_UseSkill_ShowTargetArea,
        RentHeroCtrl_UseSkill_UseSkill,

        TalkAfterSuperSkill,

        WaitGameEnd,

        WaitTalk1_BeforeGameEnd,
        WaitTalk2_BeforeGameEnd,
        WaitTalk3_BeforeGameEnd,
        GameEnd,

        GoToTown,

        Max,
    }

    /// <summary>
    /// Resets the run state, then runs three exit checks in order. Too few stage keys ends the
    /// tutorial as finished. An empty team 1 sends the player back to tutorial 1 without reporting.
    /// An already cleared stage 1-1 ends as finished. Each of these returns false. Otherwise quick
    /// tutorial mode also ends as finished but returns true; in normal mode stage end is blocked
    /// and the first step is shown.
    /// </summary>
    public bool StartStoryEvent(WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
    {
        mStory = kStory;
        mEvent = SubEvent.ClickBattleBtn;
        mBarrackDestroyCount = 0;
        mRentUnit = null;
        mIsGameEnd = false;
        // Building selection stays off for the whole run. EndTutorial and GoBackTutorial switch it
        // back on.
        Parent.IsEnableToSelectBuilding = false;
        mRemainSoldierCount = UNIT_COUNT;

        // The player's key count is compared with the easy key count the table returns for 1101.
        // With fewer keys, the story is reported finished and false is returned.
        if (UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount < TableManager.GetStageKeyCountEasy(1101))
        {
            EndTutorial(true);
            return false;
        }

        // The null test comes first so that elementVector is never read on a missing team. A list
        // whose first hero id is 0 counts as empty, just like a list with no entries.
        WD_Struct.HeroTeamInfo kMyTeamInfo = UserDataManager.Instance.GetTeamHero(1); //팀1
        if (kMyTeamInfo == null || kMyTeamInfo.m_kHeroList.elementVector.Count == 0 || kMyTeamInfo.m_kHeroList.elementVector[0] == 0)
        {// 팀이 비었으면 튜토 그만
            // 1번 튜토리얼인 타워 튜토리얼로 돌아간다.
            Parent.CurTutorialNum = 1;
            // Goes through GoBackTutorial, not EndTutorial(true), so this story's index is not
            // reported as finished.
            GoBackTutorial(Parent.CurTutorialNum);
            return false;
        }

        // A player who has already cleared theme 1, number 1 skips the tutorial and the story is
        // reported finished.
        if (UserDataManager.Instance.IsClearStageByThemeAndNumber(1, 1))
        {
            EndTutorial(true);
            return false;
        }

        if (!GlobalData.Instance.UseQuickTutorial)
        {
            // Stage end stays blocked until the GameEnd step sets this flag back to true.
            Parent.IsEnableToTutorialStageEnd = false;

            mEvent = SubEvent.ClickBattleBtn;
            // The first step points at the town search button. Every later step is reached only
            // through the parent's callbacks.
            DoSubEvent(mEvent);
        }
        else
        {
            EndTutorial(true);
            return true;
        }

        return true;
    }

    //2015. 8. 12 비동기 튜토리얼 생산 수정으로 인해 별도 로직 제작
    public override int GetSoldierCount(int iUnitIndex, int iUnitCount)
    {
        // Ignores both arguments and returns this class's own remaining count. Placement during
        // the tutorial is therefore capped by mRemainSoldierCount, not by the caller's numbers.
        return mRemainSoldierCount;
    }

    public override int GetTutorialSoldierIndex()
    {
        return UNIT_INDEX;
    }

    public override int GetTutorialSoldierCount()
    {
        return mRemainSoldierCount;
    }

    public override void RemoveRemainSoldierCount(int iUnitCount)
    {
        // Clamped at zero. For example, 6 remaining minus 8 gives 0, not -2.
        mRemainSoldierCount -= iUnitCount;

        if (mRemainSoldierCount < 0)
            mRemainSoldierCount = 0;
    }

    /// <summary>
    /// Restores the same parent flags as EndTutorial, then calls the base EndTutorial(false)
    /// directly, so OnFinishedSubEvent is not called for this story.
    /// </summary>
    protected void GoBackTutorial(int nTutorialNum)
    {
        Parent.IsEnableToSelectBuilding = true;
        Parent.IsEnableToTutorialStageEnd = false;
        Parent.RentHeroSummonPos = Vector3.zero;

        base.EndTutorial(false);
    }

    /// <summary>
    /// Both paths first re-enable building selection, block tutorial stage end and clear the
    /// rent-hero summon position. With bSendStep true the parent is told this story's index is
    /// finished and the base method is not called. With false, only the base EndTutorial runs.
    /// </summary>
    public override void EndTutorial(bool bSendStep)
    {
        Parent.IsEnableToSelectBuilding = true;
        Parent.IsEnableToTutorialStageEnd = false;
        Parent.RentHeroSummonPos = Vector3.zero;

        if (bSendStep)
        {
            Parent.OnFinishedSubEvent(mStory.Index);
        }
        else
        {
            base.EndTutorial(bSendStep);
        }
    }

    /// <summary>
    /// Has no step check. As soon as a rented hero fires the skill in slot 2, the flow jumps to
    /// TalkAfterSuperSkill. Any other unit or slot is ignored.
    /// </summary>
    public override void OnUsedAttackSkill(SoldierUnit kOwner, int iSkillIndex)
    {
        HeroUnit kHero = kOwner as HeroUnit;

        if (kHero == null || !kHero.IsRentedUnit)
            return;

        if (kHero.GetSlotBySkillIndex(iSkillIndex) != 2)
            return;

        mEvent = SubEvent.TalkAfterSuperSkill;
        DoSubEvent(mEvent);
    }

    /// <summary>
    /// Steps scheduled through Parent.OnDelayedCall come back here as ints and become the current
    /// step. For example, DestroyRateEmphasis schedules (int)TalkBeforeUseSpecialSkill2 with 2f,
    /// and the 100% destroy-rate path schedules WaitTalk1_BeforeGameEnd with 2f.
    /// </summary>
    public override void OnFinishedDelayCall(int iElement)
    {
        mEvent = (SubEvent)iElement;
        DoSubEvent(mEvent);
    }

    /// <summary>
    /// Hides the 2D indicator and the placement UI and clears the enabled button. mEvent is kept,
    /// so ResumeTutorial can rebuild the same step.
    /// </summary>
    public override void PauseTutorial()
    {
        Parent.Hide2DIndicator();
        Parent.ShowUnitPlacement(false, string.Empty);

        UIButtonMessage.ListEnableBtn = null;
    }

    /// <summary>
    /// Steps up to ClickEnterStage restart from ClickBattleBtn. In the town scene nothing else is
    /// rebuilt. GameEnd resumes only while a battle is playing, and turns entity behavior back on
    /// first. Every other step is simply redrawn by DoSubEvent.
    /// </summary>
    public override void ResumeTutorial()
    {
        IsPause = false;

        if (mEvent <= SubEvent.ClickEnterStage)
        {
            mEvent = SubEvent.ClickBattleBtn;
            DoSubEvent(mEvent);
            return;
        }

        if (GlobalData.Instance.IsTownScene)
            return;

        if (mEvent == SubEvent.GameEnd)
        {
            if (!NetBattleData.Instance.IsPlaying)
                return;

            // 2015. 9. 24 튜토리얼 수행 중 잠시 인터넷이 끊겼다가 다시 복구 시 버튼이 이상한 곳에 위치하는 문제 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);
        }

        DoSubEvent(mEvent);
    }

    /// <summary>
    /// If the view returns to the town menu before the battle scene has loaded, the flow restarts
    /// at the battle button. Later steps are left alone.
    /// </summary>
    public override void OnChangeViewToTownMenu()
    {
        base.OnChangeViewToTownMenu();

        if (mEvent <= SubEvent.WaitBattleSceneLoad)
        {
            mEvent = SubEvent.ClickBattleBtn;
            DoSubEvent(mEvent);
        }
    }

    /// <summary>
    /// Only the two ClickSkill steps react, each moving to its ShowTargetArea step. In any other
    /// step the click is just passed to the base.
    /// </summary>
    public override void OnClickUseSkill(SkillController kController)
    {
        base.OnClickUseSkill(kController);

        switch (mEvent)
        {
            case SubEvent.MyHeroCtrl_UseSkill_ClickSkill:
                mEvent = SubEvent.MyHeroCtrl_UseSkill_ShowTargetArea;
                DoSubEvent(mEvent);
                break;
            case SubEvent.RentHeroCtrl_UseSkill_ClickSkill:
                mEvent = SubEvent.RentHeroCtrl_UseSkill_ShowTargetArea;
                DoSubEvent(mEvent);
                break;
        }
    }

    /// <summary>
    /// The 3D indicator is placed by DoSubEvent at the fixed point for the current step. A click
    /// moves from the move step to the building wait, or from either ShowTargetArea step to its
    /// UseSkill step. kMousePos is not read; the UseSkill steps cast at their fixed positions.
    /// </summary>
    public override void OnClick3DIndicator(Vector3 kMousePos)
    {
        switch (mEvent)
        {
            case SubEvent.MyHeroCtrl_Move_ClickTarget:
                mEvent = SubEvent.WaitBarrackDestory2;
                DoSubEvent(mEvent);
                break;
            case SubEvent.MyHeroCtrl_UseSkill_ShowTargetArea:
                mEvent = SubEvent.MyHeroCtrl_UseSkill_UseSkill;
                DoSubEvent(mEvent);
                break;
            case SubEvent.RentHeroCtrl_UseSkill_ShowTargetArea:
                mEvent = SubEvent.RentHeroCtrl_UseSkill_UseSkill;
                DoSubEvent(mEvent);
                break;
        }
    }

    /// <summary>
    /// Only two steps listen for deaths. In WaitBarrackDestory2 only table index 30300001 counts,
    /// and with a threshold of 1 the first such death advances. In
    /// MyHeroCtrl_UseSkill_WaitMyHeroDeath, which the UseSkill branch of DoSubEvent sets, any
    /// HeroUnit death advances.
    /// </summary>
    public override void OnEntityDeath(Entity kEntity)
    {
        if (mEvent == SubEvent.WaitBarrackDestory2)
        {
            if (kEntity.TableIndex == 30300001)
            {
                mBarrackDestroyCount++;

                if (mBarrackDestroyCount >= 1)
                {
                    mEvent = SubEvent.TalkBeforeMyHeroUseSkill;
                    DoSubEvent(mEvent);
                }
            }
        }
        else if (mEvent == SubEvent.MyHeroCtrl_UseSkill_WaitMyHeroDeath)
        {
            if (kEntity is HeroUnit)
            {
                // The dead hero's position is kept on the parent as RentHeroSummonPos. EndTutorial
                // and GoBackTutorial reset it to Vector3.zero.
                Parent.RentHeroSummonPos = kEntity.GetPosition();
                mEvent = SubEvent.TalkBeforeRentUnit;
                DoSubEvent(mEvent);
            }
        }
    }

    /// <summary>
    /// Any town menu button click restarts the flow from ClickBattleBtn and clears the pause flag,
    /// whatever step was current.
    /// </summary>
    public override void OnClickTownMenuButton(GameObject kObject)
    {
        base.OnClickTownMenuButton(kObject);
        mEvent = SubEvent.ClickBattleBtn;
        DoSubEvent(mEvent);
        IsPause = false;
    }

    /// <summary>
    /// Maps each talk step to the step after it. TalkBeforeRentUnit goes to TellRentHero, which is
    /// declared before it in the enum. A step not listed keeps its value.
    /// </summary>
    public override void OnClickNextStep(GameObject kObject)
    {
        base.OnClickNextStep(kObject);

        if (mEvent == SubEvent.TalkBeforeArrange1)
        {
            mEvent = SubEvent.TalkBeforeArrange2;
        }
        else if (mEvent == SubEvent.TalkBeforeArrange2)
        {
            mEvent = SubEvent.ClickHeroSelect;
        }
        else if (mEvent == SubEvent.TalkBeforeStartBattle)
        {
            mEvent = SubEvent.ClickStartBattleBtn;
        }
        else if (mEvent == SubEvent.TalkBeforeFirstHeroControl)
        {
            mEvent = SubEvent.MyHeroCtrl_Move_ClickTarget;
        }
        else if (mEvent == SubEvent.TalkBeforeMyHeroUseSkill)
        {
            mEvent = SubEvent.MyHeroCtrl_UseSkill_ClickSkill;
        }
        else if (mEvent == SubEvent.TalkBeforeRentUnit)
        {
            mEvent = SubEvent.TellRentHero;
        }
        else if (mEvent == SubEvent.TalkBeforeUseSpecialSkill)
        {
            mEvent = SubEvent.DestroyRateEmphasis;
        }
        else if (mEvent == SubEvent.TalkBeforeUseSpecialSkill2)
        {
            mEvent = SubEvent.RentHeroCtrl_UseSkill_ClickSkill;
        }
        else if (mEvent == SubEvent.TalkAfterSuperSkill)
        {
            mEvent = SubEvent.WaitGameEnd;
        }
        else if (mEvent == SubEvent.WaitTalk1_BeforeGameEnd)
        {
            mEvent = SubEvent.WaitTalk2_BeforeGameEnd;
        }
        else if (mEvent == SubEvent.WaitTalk2_BeforeGameEnd)
        {
            mEvent = SubEvent.WaitTalk3_BeforeGameEnd;
        }
        else if (mEvent == SubEvent.WaitTalk3_BeforeGameEnd)
        {
            mEvent = SubEvent.GameEnd;
        }

        // Runs for every next-step click, matched or not. An unmatched click therefore redraws the
        // current step's UI.
        DoSubEvent(mEvent);
    }

    /// <summary>
    /// Moves the town chain from ClickBattleBtn to WaitBattleSceneLoad one click at a time, and
    /// moves each select step to its arrange step. The start-battle click and the GoToTown click
    /// get their own handling below.
    /// </summary>
    public override void OnClickIndicator(GameObject kObject)
    {
        base.OnClickIndicator(kObject);

        if (mEvent == SubEvent.ClickBattleBtn)
        {
            mEvent = SubEvent.ClickPvEBtn;
            DoSubEvent(mEvent);
        }
        else if (mEvent == SubEvent.ClickPvEBtn)
        {
            mEvent = SubEvent.ClickPvEStage1_1;
            DoSubEvent(mEvent);
        }
        else if (mEvent == SubEvent.ClickPvEStage1_1)
        {
            mEvent = SubEvent.ClickEnterStage;
            DoSubEvent(mEvent);
        }
        else if (mEvent == SubEvent.ClickEnterStage)
        {
            mEvent = SubEvent.WaitBattleSceneLoad;
            DoSubEvent(mEvent);
        }
        else if (mEvent == SubEvent.ClickHeroSelect)
        {
            mEvent = SubEvent.ClickHeroArrange;
            DoSubEvent(mEvent);
        }
        else if (mEvent == SubEvent.ClickSoldierSelect)
        {
            mEvent = SubEvent.ClickSoldierArrange;
            DoSubEvent(mEvent);
        }
        else if (mEvent == SubEvent.ClickStartBattleBtn)
        {
            // The attacker auto toggle is hidden only when both battle singletons exist.
            if (NewBattleMaster.Instance != null && NewBattleUI_InBattle.Instance != null)
                NewBattleUI_InBattle.Instance.Check_AttackerAuto.gameObject.SetActive(false);

            // With no rent-hero info, or a nonzero m_bHeroRent, every hero-control and rent step
            // is skipped and the battle goes straight to WaitGameEnd. Only m_bHeroRent == 0 takes
            // the full path through WaitBattleStart.
            if (UserDataManager.Instance.RentHeroFriendInfo == null || UserDataManager.Instance.RentHeroFriendInfo.m_bHeroRent != 0)
            {
                mEvent = SubEvent.WaitGameEnd;
            }
            else
            {
                mEvent = SubEvent.WaitBattleStart;
            }

            DoSubEvent(mEvent);
        }
        else if (mEvent == SubEvent.GoToTown)
        {
            // In GoToTown the click only clears the talk box and indicator. Ending the tutorial is
            // left to OnLoadCompleteTownScene.
            Parent.HideTalkBox();
            Parent.HideIndicator();
        }
    }

    public override void OnChangeBattleState(NewBattleMaster.BattleState eState)
    {
        // Only the change to Battle while in WaitBattleStart starts the hero-control talk. Other
        // states and steps are ignored.
        if (eState == NewBattleMaster.BattleState.Battle &&
            mEvent == SubEvent.WaitBattleStart)
        {
            mEvent = SubEvent.TalkBeforeFirstHeroControl;
            DoSubEvent(mEvent);
        }
    }

    public override void OnLoadCompleteTownScene()
    {
        base.OnLoadCompleteTownScene();

        // Any completed town scene load ends the tutorial and reports the story finished, whatever
        // step was current.
        EndTutorial(true);
    }

    public override void OnLoadCompleteBattleScene()
    {
        base.OnLoadCompleteBattleScene();

        // Battle buttons are configured here only when town and battle are separate scenes.
        if (!GlobalData.Instance.IsUseMergeTownBattleScene)
            Parent.ConfigureBattleButtons();

        // Moving on from the load step runs TalkBeforeArrange1, which collects the battle-scene
        // objects later steps use.
        if (mEvent == SubEvent.WaitBattleSceneLoad)
        {
            mEvent = SubEvent.TalkBeforeArrange1;
            DoSubEvent(mEvent);
        }
    }

    public override void OnGenerationUnit(SoldierUnit kUnit)
    {
        base.OnGenerationUnit(kUnit);

        // A hero spawn always moves to ClickSoldierSelect, with no step check.
        if (kUnit is HeroUnit == true)
        {
            mEvent = SubEvent.ClickSoldierSelect;
            DoSubEvent(mEvent);
        }
        else if (mEvent < SubEvent.WaitBarrackDestory2)
        {
            // Example: the sixth non-hero spawn raises the count to 6, which reaches UNIT_COUNT
            // and shows the start-battle talk. Spawns from WaitBarrackDestory2 on are not counted.
            iMadeSoldierCount++;

            if (iMadeSoldierCount >= UNIT_COUNT)
            {
                mEvent = SubEvent.TalkBeforeStartBattle;
                DoSubEvent(mEvent);
            }
        }
    }

    public override void OnGenerationRentUnit(SoldierUnit kUnit)
    {
        HeroUnit kHeroUnit = kUnit as HeroUnit;

		// Has no step check. The rented hero's line is shown with a time argument of 4f, and the
		// camera scrolls to the hero.
		kHeroUnit.ShowControlUITalkBox(TableManager.GetTutorialString(451001007, eRegionCode.NONE), 4f);

        LandCamera.Instance.ScrollSmooth(kHeroUnit.GetPosition(), 1f, false, LandCamera.ScrollRangeType.RangeNone, false);

        // DoSubEvent runs before mRentUnit is set, so the WaitDestroyRate_40 setup does not depend
        // on it. OnUpdateDestroyRate reads it later.
        mEvent = SubEvent.WaitDestroyRate_40;
        DoSubEvent(mEvent);

        //소환된 유닛으로 영웅 조작 세팅
        mRentUnit = kHeroUnit;

        // Makes the rented hero the selected hero in the battle UI, so hero control acts on it.
        if (NewBattleUI_InBattle.Instance != null)
            NewBattleUI_InBattle.Instance.SelectedHero = kHeroUnit;
    }

    public override void OnFinishedBattleEndEffect()
    {
        mEvent = SubEvent.GoToTown;
        DoSubEvent(mEvent);
    }

    /// <summary>
    /// In WaitDestroyRate_40, a rate of 40 or more advances to the special-skill talk; 39.9 does
    /// nothing. In every other step, including early ones, the first rate of 100 or more runs the
    /// closing sequence once.
    /// </summary>
    public override void OnUpdateDestroyRate(float fRate)
    {
        if (mEvent == SubEvent.WaitDestroyRate_40)
        {
            if (fRate >= 40f)
            {
                mEvent = SubEvent.TalkBeforeUseSpecialSkill;
                DoSubEvent(mEvent);
            }
        }
        else
        {
            if (fRate >= 100f)
            {
                // The latch means only the first 100% report runs this block; later reports return
                // here.
                if (mIsGameEnd)
                    return;

                mIsGameEnd = true;

                // 대여 유닛한테 특수멘트
                if (mRentUnit != null)
                {
					// With a rented hero: show its line, scroll to it, zoom to 15 over 1f, then
					// schedule WaitTalk1 after 2f. mEvent stays unchanged until
					// OnFinishedDelayCall sets it.
					mRentUnit.ShowControlUITalkBox(TableManager.GetTutorialString(451001010, eRegionCode.NONE), 4f);
                    LandCamera.Instance.ScrollSmooth(mRentUnit.GetPosition(), 1f, false, LandCamera.ScrollRangeType.RangeNone, false);
                    LandCamera.Instance.ChangeZoomSmooth(15f, 1f, null);

                    mRentUnit = null;

                    // 멘트 표시하고 파괴율까지 
                    Parent.OnDelayedCall((int)SubEvent.WaitTalk1_BeforeGameEnd, 2f);
                }
                else
                {
                    // Without a rented hero, the first closing talk starts at once.
                    mEvent = SubEvent.WaitTalk1_BeforeGameEnd;
                    DoSubEvent(mEvent);
                }
            }
        }
    }

    /// <summary>
    /// Builds the UI for one step. The enabled button is cleared first and set again only by the
    /// branches that name one. Most branches hide every other tutorial widget before showing their
    /// own, because a step can be entered from several places, including ResumeTutorial and
    /// restarts. Talk steps call SetActiveBehaviorWithTimeStop(false) and the following action
    /// steps call it with true. Only the MyHeroCtrl_UseSkill_UseSkill branch changes mEvent.
    /// </summary>
    private void DoSubEvent(SubEvent eType)
    {
        UIButtonMessage.ListEnableBtn = null;

        if (eType == SubEvent.ClickBattleBtn)
        {
            // The town menu is switched to tutorial mode only when a town exists. The Search
            // Button is then looked up under the town menu root.
            if (TownMaster.Instance != null)
                TownMaster.Instance.ChangeTownMenuForTutorial();

            Parent.HideTalkBox();
            Parent.HideMiniTooltip();
            Parent.Obj_Background.gameObject.SetActive(false);

            GameObject kObj = Parent.FindWithHierarchy("UI Root (_Town Menu)", "Search Button", true);

            // If the object is not found, neither an indicator nor an enabled button is set, and
            // the step sits until another callback moves mEvent.
            if (kObj != null)
            {
                Parent.ShowIndicator(kObj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, -0f, 0f));
                UIButtonMessage.ListEnableBtn = kObj;
            }
        }
        else if (eType == SubEvent.ClickPvEBtn)
        {
            Parent.Obj_Background.gameObject.SetActive(false);

            GameObject kObj = Parent.FindWithHierarchy("Search Base Menu", "Image Button (PVE)", true);

            if (kObj != null)
            {
                Parent.ShowIndicator(kObj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 60f, 0f));
                UIButtonMessage.ListEnableBtn = kObj;
            }
        }
        else if (eType == SubEvent.ClickPvEStage1_1)
        {
            Parent.HideTalkBox();
            Parent.HideMiniTooltip();
            Parent.Obj_Background.gameObject.SetActive(false);

            // This step and the next both look for an object named Image Button (Enter). The
            // parent they search under is what tells them apart.
            GameObject kObj = Parent.FindWithHierarchy("Panel (Stage1-1)", "Image Button (Enter)", true);

            if (kObj != null)
            {
                Parent.ShowIndicator(kObj.transform, MainTutorial.IndicatorType.LeftToRight, new Vector3(-15f, 0f, 0f));
                UIButtonMessage.ListEnableBtn = kObj;
            }
        }
        else if (eType == SubEvent.ClickEnterStage)
        {
            Parent.HideTalkBox();
            Parent.HideMiniTooltip();
            Parent.Obj_Background.gameObject.SetActive(false);

            GameObject kObj = Parent.FindWithHierarchy("Panel (PopupStage)", "Image Button (Enter)", true);

            if (kObj != null)
            {
                Parent.ShowIndicator(kObj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f));
                UIButtonMessage.ListEnableBtn = kObj;
            }
        }
        else if (eType == SubEvent.WaitBattleSceneLoad)
        {
            // No button is enabled while the battle scene loads. OnLoadCompleteBattleScene
            // advances the step.
            Parent.HideTalkBox();
            Parent.Obj_Background.gameObject.SetActive(false);
			Parent.HideMiniTooltip();
            Parent.HideIndicator();
        }
        else if (eType == SubEvent.TalkBeforeArrange1)
        {
            // Every reference in BattleBtnList is filled only in this branch, so later steps
            // depend on it having run after the battle scene loaded. Lookups through
            // FindWithHierarchyBattleScene are null-checked where used. DefenderHeros is read at
            // indices 0, 1 and 2 directly.
            Parent.BattleGameObject = GameObject.Find("BattleScene(Clone)");
            Parent.BattleBtnList.Btn_ExitTop = Parent.FindWithHierarchyBattleScene("0.Base", "Button (Exit)", true);
            Parent.BattleBtnList.Btn_BattleStart = Parent.FindWithHierarchyBattleScene("2.BattleSetting", "Image Button (Battle Start)", true);
            Parent.BattleBtnList.Btn_DoBattle = Parent.FindWithHierarchyBattleScene("2.BattleSetting", "Image Button (Battle Start)", true);
            Parent.BattleBtnList.Btn_TeamList = Parent.FindWithHierarchyBattleScene("2.BattleSetting", "Panel (TeamList)", true);
            Parent.BattleBtnList.Panel_SoldierGrid = Parent.FindWithHierarchyBattleScene("2.BattleSetting", "Soldier Grid", true);
            Parent.BattleBtnList.Panel_DefenceSkill1 = NewBattleUI_InBattle.Instance.DefenderHeros[0].Ctrl_Skill_1.gameObject;
            Parent.BattleBtnList.Panel_AttackerAuto = Parent.FindWithHierarchyBattleScene("5.In-Battle", "Panel(AttackerAuto)", true);
            Parent.BattleBtnList.Panel_DefenderAuto = Parent.FindWithHierarchyBattleScene("5.In-Battle", "Panel(DefenderAuto)", true);
            Parent.BattleBtnList.Panel_DefenderHero2 = NewBattleUI_InBattle.Instance.DefenderHeros[1].gameObject;
            Parent.BattleBtnList.Panel_DefenderHero3 = NewBattleUI_InBattle.Instance.DefenderHeros[2].gameObject;

            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.HideMiniTooltip();
            Parent.HideIndicator();

            // The team list is hidden during the talks and shown again in ClickHeroSelect.
            if (Parent.BattleBtnList.Btn_TeamList != null)
                Parent.BattleBtnList.Btn_TeamList.SetActive(false);

            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001001, false, false);
        }
        else if (eType == SubEvent.TalkBeforeArrange2)
        {
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.HideMiniTooltip();
            Parent.HideIndicator();
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001002, false, false);
        }
        else if (eType == SubEvent.ClickHeroSelect)
        {
            // Shows the team list and hides the exit button, the battle start button and the
            // soldier grid, so that only slot Hero0 is pointed at and enabled. Generate mode is
            // switched off on NewBattleMaster.
            Parent.HideTalkBox();
            Parent.Obj_Background.gameObject.SetActive(false);

            if (Parent.BattleBtnList.Btn_TeamList != null)
                Parent.BattleBtnList.Btn_TeamList.SetActive(true);

            if (NewBattleMaster.Instance != null)
                NewBattleMaster.Instance.SetGenerateMode(false);

            Parent.HideMiniTooltip();
            Parent.HideTalkBox();
            Parent.Obj_Background.gameObject.SetActive(false);

            if (Parent.BattleBtnList.Btn_ExitTop != null)
                Parent.BattleBtnList.Btn_ExitTop.SetActive(false);

            if (Parent.BattleBtnList.Btn_BattleStart != null)
                Parent.BattleBtnList.Btn_BattleStart.SetActive(false);

            if (Parent.BattleBtnList.Panel_SoldierGrid != null)
                Parent.BattleBtnList.Panel_SoldierGrid.SetActive(false);

            GameObject kObj = Parent.FindWithHierarchyBattleScene("TeamHeroes", "Hero0", true);

            if (kObj != null)
            {
                Parent.ShowIndicator(kObj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 50f, 0f));
                UIButtonMessage.ListEnableBtn = kObj;
            }
        }
        else if (eType == SubEvent.ClickHeroArrange)
        {
            // Scrolls to the arrange area and opens unit placement with an ETC string. The hero
            // spawn then reaches OnGenerationUnit, which moves to ClickSoldierSelect.
            Parent.HideIndicator();
            Parent.HideMiniTooltip();
            Parent.HideTalkBox();
            Parent.Obj_Background.gameObject.SetActive(false);
            LandCamera.Instance.ScrollSmooth(new Vector3(-1.5f, 0.02f, -30f), 1f, false, LandCamera.ScrollRangeType.RangeNone, false);

            if (Parent.BattleBtnList.Btn_ExitTop != null)
                Parent.BattleBtnList.Btn_ExitTop.SetActive(false);

            if (Parent.BattleBtnList.Btn_BattleStart != null)
                Parent.BattleBtnList.Btn_BattleStart.SetActive(false);

            Parent.ShowUnitPlacement(true, TableManager.GetETCString(350002049, eRegionCode.NONE));
        }
        else if (eType == SubEvent.ClickSoldierSelect)
        {
            Parent.HideMiniTooltip();
            Parent.Obj_Background.gameObject.SetActive(false);

            if (Parent.BattleBtnList.Btn_ExitTop != null)
                Parent.BattleBtnList.Btn_ExitTop.SetActive(false);

            if (Parent.BattleBtnList.Btn_BattleStart != null)
                Parent.BattleBtnList.Btn_BattleStart.SetActive(false);

            if (Parent.BattleBtnList.Panel_SoldierGrid != null)
                Parent.BattleBtnList.Panel_SoldierGrid.SetActive(true);

            if (NewBattleMaster.Instance != null)
                NewBattleMaster.Instance.SetGenerateMode(false);

            // The soldier button is found by name, UNIT_INDEX as text, under 2.BattleSetting.
            // Placement is closed here and reopened in ClickSoldierArrange.
            GameObject kObj = Parent.FindWithHierarchyBattleScene("2.BattleSetting", UNIT_INDEX.ToString(), true);

            if (kObj != null)
            {
                Parent.ShowIndicator(kObj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 40f, 0f));
                UIButtonMessage.ListEnableBtn = kObj;
            }

            Parent.ShowUnitPlacement(false, string.Empty);
        }
        else if (eType == SubEvent.ClickSoldierArrange)
        {
            // Placement stays open until UNIT_COUNT non-hero units are generated. OnGenerationUnit
            // then moves to TalkBeforeStartBattle.
            Parent.ShowUnitPlacement(true, TableManager.GetETCString(350002050, eRegionCode.NONE));
            Parent.HideMiniTooltip();
            Parent.HideTalkBox();
            Parent.HideIndicator();
            Parent.Obj_Background.gameObject.SetActive(false);

            if (Parent.BattleBtnList.Btn_ExitTop != null)
                Parent.BattleBtnList.Btn_ExitTop.SetActive(false);

            if (Parent.BattleBtnList.Btn_BattleStart != null)
                Parent.BattleBtnList.Btn_BattleStart.SetActive(false);
        }
        else if (eType == SubEvent.TalkBeforeStartBattle)
        {
            // Grid and team list are hidden for the talk. Neither is shown again by later steps.
            if (Parent.BattleBtnList.Panel_SoldierGrid != null)
                Parent.BattleBtnList.Panel_SoldierGrid.SetActive(false);

            if (Parent.BattleBtnList.Btn_TeamList != null)
                Parent.BattleBtnList.Btn_TeamList.SetActive(false);

            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001003, false, false);
        }
        else if (eType == SubEvent.ClickStartBattleBtn)
        {
            // The battle start button, hidden since ClickHeroSelect, is shown again and becomes
            // the only enabled button. Its click is handled by OnClickIndicator.
            Parent.HideTalkBox();
            Parent.ShowUnitPlacement(false, string.Empty);
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideMiniTooltip();
            Parent.HideIndicator();
            Parent.Obj_Background.gameObject.SetActive(false);

            if (Parent.BattleBtnList.Btn_ExitTop != null)
                Parent.BattleBtnList.Btn_ExitTop.SetActive(false);

            if (Parent.BattleBtnList.Btn_BattleStart != null)
            {
                Parent.BattleBtnList.Btn_BattleStart.SetActive(true);

                Parent.ShowIndicator(Parent.BattleBtnList.Btn_BattleStart.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f));
                UIButtonMessage.ListEnableBtn = Parent.BattleBtnList.Btn_BattleStart;
            }
        }
        else if (eType == SubEvent.WaitBattleStart)
        {
            Parent.HideIndicator();
        }
        else if (eType == SubEvent.TalkBeforeFirstHeroControl)
        {
            // Hero control is off and the attacker UI hidden while this talk shows.
            // MyHeroCtrl_UseSkill_ClickSkill shows the attacker UI again.
            Parent.IsEnableToHeroControl = false;

            //2015. 8. 18 튜토리얼 도중에는 게임이 멈추도록 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);

            NewBattleUI_InBattle.Instance.AttackerUI.gameObject.SetActive(false);

            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.HideMiniTooltip();
            Parent.HideIndicator();
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001004, false, false);
        }
        else if (eType == SubEvent.MyHeroCtrl_Move_ClickTarget)
        {
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideMiniTooltip();
            Parent.HideIndicator();
            Parent.HideTalkBox();
            // The 3D indicator marks the move target. The parent's own object is the enabled one
            // while it is shown.
            Parent.Obj_3DIndicator.transform.position = MyHeroCtrl_Move_ClickTarget_Pos;
            Parent.Obj_3DIndicator.SetActive(true);

            UIButtonMessage.ListEnableBtn = Parent.gameObject;
        }
        else if (eType == SubEvent.WaitBarrackDestory2)
        {
            // 2015. 6. 29 북미 전투중 영웅제어 튜토리얼에서 갑자기 멈추는 현상 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);
            Parent.Obj_3DIndicator.SetActive(false);

            // The first attacker hero is ordered to attack the building found within 3.0 of the
            // move target, with the mark shown on it. If none is found, no order is given and the
            // step still waits for OnEntityDeath.
            Vector3 kEndPos = MyHeroCtrl_Move_ClickTarget_Pos;
            Entity kTarget = EntityMaster.Instance.FindBuildingByGamePos(MyHeroCtrl_Move_ClickTarget_Pos, 3.0f);

            if (kTarget != null)
            {
                NewBattleUI_Base.Instance.ShowMarkTargetPos(NewBattleUI_InBattle.Instance.AttackerHeros[0].OwnerHero, kTarget, kTarget.GetPosition());
                NewBattleUI_InBattle.Instance.OnAttackEnemy(NewBattleUI_InBattle.Instance.AttackerHeros[0].OwnerHero, kTarget, kEndPos, 0, Vector3.zero);
            }

            UIButtonMessage.ListEnableBtn = Parent.gameObject;
        }
        else if (eType == SubEvent.TalkBeforeMyHeroUseSkill)
        {
            // Talk before the first skill. Entity behavior is stopped again until the cast.
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.HideMiniTooltip();
            Parent.HideIndicator();
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001005, false, false);

            // 2015. 6. 29 북미 전투중 영웅제어 튜토리얼에서 갑자기 멈추는 현상 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);
        }
        else if (eType == SubEvent.MyHeroCtrl_UseSkill_ClickSkill)
        {
            Parent.HideIndicator();
            Parent.IsEnableToHeroControl = false;
            NewBattleUI_InBattle.Instance.AttackerUI.gameObject.SetActive(true);
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideTalkBox();

            // Skill 1 is unblocked so its button can be pressed. The next step blocks it while the
            // target shows, and UseSkill unblocks it.
            NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_1.SetBlockSkill(false);

            GameObject kObj = NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_1.gameObject;

            if (kObj != null)
            {
                Parent.ShowIndicator(kObj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 15f, 0f));
                UIButtonMessage.ListEnableBtn = kObj;
            }
        }
        else if (eType == SubEvent.MyHeroCtrl_UseSkill_ShowTargetArea)
        {
            Parent.HideTalkBox();
            Parent.HideIndicator();
            Parent.IsEnableToHeroControl = false;

            // Places the 3D indicator on the skill target and scrolls the camera there over 1.5f.
            NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_1.SetBlockSkill(true);
            Parent.Obj_3DIndicator.transform.position = MyHeroCtrl_UseSkill_ClickTarget_Pos;
            Parent.Obj_3DIndicator.gameObject.SetActive(true);

            LandCamera.Instance.ScrollSmooth(MyHeroCtrl_UseSkill_ClickTarget_Pos, 1.5f, false, LandCamera.ScrollRangeType.RangeNone, false);

            UIButtonMessage.ListEnableBtn = Parent.gameObject;
        }
        else if (eType == SubEvent.MyHeroCtrl_UseSkill_UseSkill)
        {
            // Casts skill 1 at the fixed target for the player. A missing selection falls back to
            // the first attacker hero's skill 1. CheckReserveSkill's bIsManual output is not read.
            // The area is shown, and the selected hero is sent to the target with Skill01's index
            // and the unit direction from its position to the target.
            LandCamera.Instance.IsControllable = true;

            Parent.IsEnableToHeroControl = false;
            NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_1.SetBlockSkill(false);

            // 2015. 6. 29 북미 전투중 영웅제어 튜토리얼에서 갑자기 멈추는 현상 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);

            Parent.Obj_3DIndicator.gameObject.SetActive(false);

            if (NewBattleUI_InBattle.Instance.SelectedSkill == null)
            {
                NewBattleUI_InBattle.Instance.SelectedSkill = NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_1;
            }

            bool bIsManual = false;

			if(NewBattleUI_InBattle.Instance.SelectedSkill != null)
	            NewBattleUI_InBattle.Instance.SelectedSkill.CheckReserveSkill(MyHeroCtrl_UseSkill_ClickTarget_Pos, out bIsManual);

            int nSkillIndex = NewBattleUI_InBattle.Instance.SelectedHero.Skill01.SkillIndex;
            NewBattleUI_Base.Instance.ShowSkillArea(MyHeroCtrl_UseSkill_ClickTarget_Pos, NewBattleUI_InBattle.Instance.SelectedSkill);

            NewBattleUI_InBattle.Instance.OnMovePoint(NewBattleUI_InBattle.Instance.SelectedHero, MyHeroCtrl_UseSkill_ClickTarget_Pos, MyHeroCtrl_UseSkill_ClickTarget_Pos, nSkillIndex, (MyHeroCtrl_UseSkill_ClickTarget_Pos - NewBattleUI_InBattle.Instance.SelectedHero.GetPosition()).normalized);

            // mEvent changes here without another DoSubEvent call. This step has no setup of its
            // own and only waits for a hero death in OnEntityDeath.
            mEvent = SubEvent.MyHeroCtrl_UseSkill_WaitMyHeroDeath;

            NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_1.SetBlockSkill(false);
            UIButtonMessage.ListEnableBtn = Parent.gameObject;
        }
        else if (eType == SubEvent.TalkBeforeRentUnit)
        {
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.HideMiniTooltip();
            Parent.HideIndicator();
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001006, false, false);

            // 2015. 6. 29 북미 전투중 영웅제어 튜토리얼에서 갑자기 멈추는 현상 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);
        }
        else if (eType == SubEvent.TellRentHero)
        {
            // Shows the rent-hero toggle with a right-to-left indicator but enables no button. The
            // step advances when OnGenerationRentUnit reports the rented unit, not through
            // OnClickIndicator.
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideIndicator();
            Parent.HideTalkBox();

            NewBattleUI_InBattle.Instance.Check_RentHeroInfo.gameObject.SetActive(true);
            GameObject kObj = NewBattleUI_InBattle.Instance.Check_RentHeroInfo.gameObject;

            if (kObj != null)
            {
                Parent.ShowIndicator(kObj.transform, MainTutorial.IndicatorType.RightToLeft, new Vector3(20f, 0f, 0f), 0f, false, false);
            }
        }
        else if (eType == SubEvent.WaitDestroyRate_40)
        {
			// 2015. 6. 29 북미 전투중 영웅제어 튜토리얼에서 갑자기 멈추는 현상 수정
			EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);
			
			// Hands control back to the player: hero control is on, skill 1 is usable, and skill 2
			// stays blocked until RentHeroCtrl_UseSkill_ClickSkill.
			Parent.HideMiniTooltip();
			Parent.HideIndicator();
			Parent.Obj_Background.gameObject.SetActive(false);
			Parent.HideTalkBox();

			Parent.IsEnableToHeroControl = true;
			
			NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_1.SetBlockSkill(false);
			NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_2.SetBlockSkill(true);
        }
        else if (eType == SubEvent.TalkBeforeUseSpecialSkill)
        {
            Parent.HideMiniTooltip();
            Parent.HideIndicator();
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001008, false, false);

            // 2015. 6. 29 북미 전투중 영웅제어 튜토리얼에서 갑자기 멈추는 현상 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);
        }
        else if (eType == SubEvent.DestroyRateEmphasis)
        {
            // Points a 2D indicator at the 80StarBack sprite and schedules
            // TalkBeforeUseSpecialSkill2 after 2f. If the sprite is missing, nothing is scheduled
            // and the flow does not advance from here.
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideTalkBox();

            GameObject kObj = Parent.FindWithHierarchyBattleScene("5.In-Battle", "Sprite (80StarBack)", true);

            if (kObj != null)
            {
                Parent.Show2DIndicator(kObj.transform, new Vector3(0f, 0f, 0f));
                Parent.OnDelayedCall((int)SubEvent.TalkBeforeUseSpecialSkill2, 2f);

                UIButtonMessage.ListEnableBtn = Parent.gameObject;
            }
        }
        else if (eType == SubEvent.TalkBeforeUseSpecialSkill2)
        {
            Parent.HideMiniTooltip();
            Parent.HideIndicator();
            Parent.Obj_Background.gameObject.SetActive(true);
            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001015, false, false);
        }
        else if (eType == SubEvent.RentHeroCtrl_UseSkill_ClickSkill)
        {
            // Unblocks skill 2, readies the first attacker hero's skill through
            // MakeReadyForUseSkill, and points at the skill 2 button.
            Parent.Hide2DIndicator();
            Parent.HideIndicator();
            Parent.IsEnableToHeroControl = false;
            NewBattleUI_InBattle.Instance.AttackerUI.gameObject.SetActive(true);
            Parent.Obj_Background.gameObject.SetActive(false);
            Parent.HideTalkBox();

            NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_2.SetBlockSkill(false);
            NewBattleUI_InBattle.Instance.AttackerHeros[0].OwnerHero.MakeReadyForUseSkill();

            GameObject kObj = NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_2.gameObject;

            if (kObj != null)
            {
                Parent.ShowIndicator(kObj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 15f, 0f));
                UIButtonMessage.ListEnableBtn = kObj;
            }
        }
        else if (eType == SubEvent.RentHeroCtrl_UseSkill_ShowTargetArea)
        {
            Parent.HideTalkBox();
            Parent.HideIndicator();
            Parent.IsEnableToHeroControl = false;
            NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_2.SetBlockSkill(true);
            Parent.Obj_3DIndicator.transform.position = RentHeroCtrl_UseSkill_ClickTarget_Pos;
            Parent.Obj_3DIndicator.gameObject.SetActive(true);

            LandCamera.Instance.ScrollSmooth(RentHeroCtrl_UseSkill_ClickTarget_Pos, 1.5f, false, LandCamera.ScrollRangeType.RangeNone, false);

            UIButtonMessage.ListEnableBtn = Parent.gameObject;
        }
        else if (eType == SubEvent.RentHeroCtrl_UseSkill_UseSkill)
        {
            // Mirrors the skill 1 cast but with skill 2. A missing selection becomes skill 2 and
            // is also set on its owner controller. Unlike the first cast, mEvent is left
            // unchanged; TalkAfterSuperSkill comes from OnUsedAttackSkill when the rented hero's
            // slot-2 skill fires.
            LandCamera.Instance.IsControllable = true;
            Parent.IsEnableToHeroControl = false;
            NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_2.SetBlockSkill(false);
            UIButtonMessage.ListEnableBtn = Parent.gameObject;

            // 2015. 6. 29 북미 전투중 영웅제어 튜토리얼에서 갑자기 멈추는 현상 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);

            Parent.Obj_3DIndicator.gameObject.SetActive(false);

            if (NewBattleUI_InBattle.Instance.SelectedSkill == null)
            {
                NewBattleUI_InBattle.Instance.SelectedSkill = NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_2;
                NewBattleUI_InBattle.Instance.SelectedSkill.OwnerController.SelectedSkill = NewBattleUI_InBattle.Instance.SelectedSkill;
            }

            bool bIsManual = false;

			if(NewBattleUI_InBattle.Instance.SelectedSkill != null)
	            NewBattleUI_InBattle.Instance.SelectedSkill.CheckReserveSkill(RentHeroCtrl_UseSkill_ClickTarget_Pos, out bIsManual);

            // The index comes from the first attacker hero's Skill02, not from the selected hero.
            int nSkillIndex = NewBattleUI_InBattle.Instance.AttackerHeros[0].OwnerHero.Skill02.SkillIndex;

            NewBattleUI_Base.Instance.ShowSkillArea(RentHeroCtrl_UseSkill_ClickTarget_Pos, NewBattleUI_InBattle.Instance.SelectedSkill);

            NewBattleUI_InBattle.Instance.OnMovePoint(NewBattleUI_InBattle.Instance.AttackerHeros[0].OwnerHero, RentHeroCtrl_UseSkill_ClickTarget_Pos, RentHeroCtrl_UseSkill_ClickTarget_Pos, nSkillIndex, (RentHeroCtrl_UseSkill_ClickTarget_Pos - NewBattleUI_InBattle.Instance.AttackerHeros[0].OwnerHero.GetPosition()).normalized);

			NewBattleUI_InBattle.Instance.AttackerHeros[0].OwnerHero.ShowControlUITalkBox(TableManager.GetTutorialString(451001009, eRegionCode.NONE),4f);
        }
        else if (eType == SubEvent.TalkAfterSuperSkill)
        {
            // Talk after the rented hero's skill. Behavior stops until the next-step click leads
            // to WaitGameEnd.
            Parent.HideMiniTooltip();
            Parent.HideIndicator();
            Parent.Obj_Background.gameObject.SetActive(true);

            // 2015. 6. 29 북미 전투중 영웅제어 튜토리얼에서 갑자기 멈추는 현상 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(false);

            Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001012, false, false);
        }
        else if (eType == SubEvent.WaitGameEnd)
        {
            // Resumes play with hero control on and calls SetTutorialEntityDownHp for defenders at
            // HP_DECREASE_RATE, 0.1. The flow continues when OnUpdateDestroyRate first sees 100 or
            // more.
            Parent.HideMiniTooltip();
            Parent.HideIndicator();
            Parent.HideTalkBox();
            Parent.Obj_Background.gameObject.SetActive(false);

            // 2015. 6. 29 북미 전투중 영웅제어 튜토리얼에서 갑자기 멈추는 현상 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);

            Parent.IsEnableToHeroControl = true;

            NewBattleUI_InBattle.Instance.AttackerHeros[0].Ctrl_Skill_1.SetBlockSkill(false);
            EntityMaster.Instance.SetTutorialEntityDownHp(TeamType.Defender, HP_DECREASE_RATE);
        }
        else if (eType == SubEvent.WaitTalk1_BeforeGameEnd)
        {
			// The three closing talks are chained by OnClickNextStep: WaitTalk1 to WaitTalk2 to
			// WaitTalk3 to GameEnd.
			Parent.HideMiniTooltip();
			Parent.HideIndicator();
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001011, false, false);
        }
        else if (eType == SubEvent.WaitTalk2_BeforeGameEnd)
        {
			Parent.HideMiniTooltip();
			Parent.HideIndicator();
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001013, false, false);
        }
        else if (eType == SubEvent.WaitTalk3_BeforeGameEnd)
        {
			Parent.HideMiniTooltip();
			Parent.HideIndicator();
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.ShowTalkBox(Tutorial.TalkType.Small, 451001014, false, false);
        }
        else if (eType == SubEvent.GameEnd)
        {
            // Clears ProcessedGameEnd, hides every tutorial overlay and the touch-to-next label,
            // resumes behavior, and only then allows the stage to end. OnFinishedBattleEndEffect
            // later leads to GoToTown.
            NewBattleUI_InBattle.Instance.ProcessedGameEnd = false;
            Parent.HideMessageBox();
            Parent.HideTalkBox();
            Parent.Label_TouchToNext.gameObject.SetActive(false);
            Parent.Obj_Background.gameObject.SetActive(false);

            // 2015. 6. 29 북미 전투중 영웅제어 튜토리얼에서 갑자기 멈추는 현상 수정
            EntityMaster.Instance.SetActiveBehaviorWithTimeStop(true);

            Parent.HideMiniTooltip();
            Parent.HideIndicator();

            Parent.IsEnableToTutorialStageEnd = true;
        }
        else if (eType == SubEvent.GoToTown)
        {
            Parent.HideTalkBox();
            Parent.HideMessageBox();

            // Points at the result screen's go-to-town button and activates it. No enabled button
            // is set, and the click is only handled by OnClickIndicator in this step.
            GameObject kObj = NewBattleUI_Result.Instance.Btn_GoToTown;

            if (kObj != null)
            {
                Parent.ShowIndicator(kObj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f));

                kObj.gameObject.SetActive(true);
            }
        }
    }
}
