/*
 * A town resident that acts as an event marker. Every 0.2 seconds of logic updates it looks, in
 * priority order, for an uncleared event tutorial, a completed normal quest, and an in-progress
 * quest with a quick-move script, then shows the matching indicator objects. Clicking the resident
 * opens the dialog for the current event type. The dialog's confirm and cancel callbacks record
 * the choice in PlayerPrefs or in static lists and then call CheckEvent again.
 * ReqClearEventTutorial marks an event tutorial cleared on the server, adding it to
 * ClearTutorialList when the request is sent and removing it on a NAK or error. The static lists
 * and flags outlive any instance and are reset only by ClearAll.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResidentShilia : Resident 
{
    //-----------------------------------------------------------------------
    /// <summary>
    /// Logic
    /// </summary>
    /// <param name="iCurFrame"></param>
    /// <param name="DeltaTime"></param>
    //-----------------------------------------------------------------------
    public override void LogicUpdate(int iCurFrame, float DeltaTime)
    {
        // The base update always runs. The event check below is skipped while the world map is
        // entered (when SearchViewController exists), while a tutorial event is already chosen, or
        // while a clear request is in flight.
        base.LogicUpdate(iCurFrame, DeltaTime);
        if (SearchViewController.Instance != null)
            if (SearchViewController.Instance.IsEnterWorldMap == true)
                return;    

        // Once Tutorial is chosen the timer stops, so the tutorial marker stays until
        // OnDoTutorial, OnCancelTutorial, CloseEvent or a delete trigger changes mEventType.
        if (mEventType == EventType.Tutorial || IsProcessing == true)
            return;

        // Frame time is accumulated, so at 60 fps (DeltaTime about 0.0167) the check fires roughly
        // every 12 frames.
        mPrevEventTime += DeltaTime;
        if (mPrevEventTime >= 0.2f)
        {
            // mEventType must be reset first because CheckEvent only searches for new events when
            // the type is None.
            mEventType = EventType.None;
            CheckEvent();
            // The timer is reset to zero rather than reduced by 0.2, so leftover time is dropped;
            // for example, 0.21 becomes 0, not 0.01.
            mPrevEventTime = 0.0f;
        }
    }
    //------------------------------------------------------------------------
    private float mPrevEventTime = 0.0f;
    //-----------------------------------------------------------------------
    /// <summary>
    /// EventCheck
    /// </summary>
    //-----------------------------------------------------------------------
    private enum EventType { None = 0, Tutorial, Quest, QuestQuickMove }
    /// <summary>
    /// This is the event the indicator objects show and the one OnClickNPC dispatches on. None
    /// means no indicator and clicks are ignored.
    /// </summary>
    private EventType mEventType = EventType.None;

    //-----------------------------------------------------------------------
    /// <summary>
    /// 이벤튜토리얼
    /// </summary>
    //-----------------------------------------------------------------------
    public GameObject Obj_Emoticon;
    public GameObject Obj_Arrow;
    /// <summary>
    /// In DoOpenEvent, each of Obj_Tutorial, Obj_Quest and Obj_Build is active for exactly one
    /// event type. Obj_Emoticon and Obj_Arrow also depend on the talk box state.
    /// </summary>
    public GameObject Obj_Tutorial;
    public GameObject Obj_Quest;
    public GameObject Obj_Build;
    /// <summary>
    /// ShowTalkBox uses this talk box. While it plays, the emoticon and arrow are hidden and
    /// IsMovableResident returns false.
    /// </summary>
    public UnitTalkBox Obj_TalkBox;

    //---------------------------------------------
    private TBL.WD_Tutorial.Tutorial.Values mCurEventTutorialBase = null;
    /// <summary>
    /// These are the tutorial row and its parallel event row chosen by CheckTutorial. While
    /// mCurEventTutorialBase is non-null, CheckEvent returns early without searching again.
    /// </summary>
    private TBL.WD_Tutorial.ToturialEvent.Values mCurEventTutorial = null;
    //------------------------------------------------------------------------
    public static List<int> ClearTutorialList = new List<int>();
    /// <summary>
    /// Both lists are static and store TutorialAutoIndex values. ClearTutorialList holds cleared
    /// event tutorials and is kept free of duplicates by AddEventTutorial. ProcessedZoomInList
    /// holds tutorials whose camera zoom already played, so each one zooms once until ClearAll.
    /// </summary>
    public static List<int> ProcessedZoomInList = new List<int>();
    //------------------------------------------------------------------------
    private static ResidentShilia _Instance = null;
    /// <summary>
    /// The setter is public, so outside code can replace the singleton without going through Awake2
    /// or OnDestroy.
    /// </summary>
    public static ResidentShilia Instance
    {
        get { return _Instance; }
        set { _Instance = value; }
    }
    //------------------------------------------------------------------------
    protected override void Awake2()
    {
        base.Awake2();
        // Only the first instance becomes the singleton; any later copy destroys its own game
        // object, and OnDestroy clears the singleton reference only for the instance holding it.
        if (_Instance == null)
        {
            _Instance = this;
            // CheckClearTutorial guards itself with the static mAlreadChecked flag, so it runs
            // only once per process, even if a later instance becomes the singleton.
            CheckClearTutorial();
        }
        else
        {
            Destroy(gameObject);
        }
    }
    //------------------------------------------------------------------------
    public static void ClearAll()
    {
        // mAlreadChecked is not reset here, so CheckClearTutorial still will not run again after
        // ClearAll.
        ClearTutorialList.Clear();
        ProcessedZoomInList.Clear();
        ProcessedQuestQuickMoveList.Clear();
        IsProcessing = false;
        ExistBuildableBuilding = false;
    }
    //------------------------------------------------------------------------
    private void OnDestroy()
    {
        if (_Instance == this)
            _Instance = null;
    }
    //------------------------------------------------------------------------
    public static void RemoveEventTutorial(int nTutorial)
    {
        // Removing an absent index is a no-op, so a NAK or error for an index that was never added
        // changes nothing.
        if (ClearTutorialList.Contains(nTutorial) == false)
            return;

        ClearTutorialList.Remove(nTutorial);
    }
    //------------------------------------------------------------------------
    public static void AddEventTutorial(int nTutorial)
    {
        // This guard keeps ClearTutorialList free of duplicates even though ReqClearEventTutorial
        // and CheckClearTutorial both add the same index.
        if (ClearTutorialList.Contains(nTutorial) == true)
            return;

        ClearTutorialList.Add(nTutorial);
    }
    //------------------------------------------------------------------------
    public void OnClearEventTutorial()
    {
        // This clears the singleton's held tutorial, not necessarily this object's, so the next
        // CheckEvent can select a new one. mEventType is left unchanged.
        Instance.mCurEventTutorialBase = null;
        Instance.mCurEventTutorial = null;
    }
    //------------------------------------------------------------------------
    protected override void Start2()
    {
        base.Start2();
        // The emoticon and arrow stay hidden until the first DoOpenEvent.
        Obj_Emoticon.SetActive(false);
        Obj_Arrow.SetActive(false);
    }
    private void ShowTalkBox(string szTalkMsg)
    {
        // DoOpenEvent runs now and again from OnClosedTalkBox, so the emoticon and arrow, which
        // depend on Obj_TalkBox.IsPlaying, are refreshed both when the box opens and when it
        // closes.
        Obj_TalkBox.ShowTalkBox(szTalkMsg, true, OnClosedTalkBox);
        DoOpenEvent();
    }
    //-----------------------------------------------------------------------
    /// <summary>
    /// 추가_클릭시 동작
    /// </summary>
    //-----------------------------------------------------------------------
    public override void OnClickNPC()
    {
        // A click does nothing when there is no event, during the main tutorial, or outside town
        // VIEW mode. In these cases the camera does not scroll and base.OnClickNPC is not called.
        if (mEventType == EventType.None) 
            return;

        if (GlobalData.Instance.IsTutorialPlaying == true)
            return;

        if (TownMaster.Instance.Mode != TownMaster.TOWN_MODE.VIEW)
            return;

        //-------------------------------------------
        if (mEventType == EventType.Tutorial)
        {
            if (mCurEventTutorialBase != null) 
            {
                // The dialog receives OnDoTutorial as its confirm callback and OnCancelTutorial as
                // its cancel callback.
                TalkBoxManager.Instance.DoOpenEventTutorial(mCurEventTutorialBase, mCurEventTutorial, OnDoTutorial, OnCancelTutorial);
            }
        }
        else if (mEventType == EventType.Quest)
        {
            if (TownMaster.Instance != null)
            {
                if (TownMaster.Instance.TownMainView != null)
                {
                    // Only the quest view opens; no state changes here. The Quest marker stays
                    // until a later check finds no completed quest.
                    TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.Quest);
                }
            }
        }
        else if (mEventType == EventType.QuestQuickMove)
        {
            // Confirm leads to OnDoQuestQuickMove and cancel to OnCancelQuestQuickMove. Both mark
            // the quest as processed.
            TalkBoxManager.Instance.DoOpenQuestQuickMove(mCurQuestQuickMove, OnDoQuestQuickMove, OnCancelQuestQuickMove);
        }
        // For any event type that passed the guards, the camera scrolls to this resident before
        // the base click handling.
        LandCamera.Instance.ScrollSmooth(this);
        base.OnClickNPC();
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 추가
    /// </summary>
    /// 부모에서 담당하던 함수.
    /// <returns></returns>
    //------------------------------------------------------------------------
    protected override bool IsMovableResident()
    {
        // The resident stays still while its own talk box or the shared TalkBoxManager dialog is
        // playing.
        if (Obj_TalkBox.IsPlaying() == true)
            return false;

        if (TalkBoxManager.Instance.IsPlaying == true)
            return false;

        return true;
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 추가
    /// </summary>
    //------------------------------------------------------------------------
    private void OnClosedTalkBox()
    {
        DoOpenEvent();
    }
    //------------------------------------------------------------------------
    public void OnDoTutorial()
    {
        // mCurEventTutorialBase is still set, so CheckEvent returns without searching. mEventType
        // stays None and the stored tutorial remains available to the lines below.
        mEventType = EventType.None;
        CheckEvent();
        
        if (mCurEventTutorialBase != null)
        {
            // Writing 1 under this per-user, per-tutorial key makes GetSkipType return true. Later
            // clears of this tutorial are then sent with the skip flag, and its build-up condition
            // counts as met.
            PlayerPrefs.SetInt("EventTutorial_" + UserDataManager.Instance.GetUserDBKey() + "_" + mCurEventTutorialBase.TutorialAutoIndex, 1);
            MainTutorial.Instance.DoStartEventTutorial(mCurEventTutorialBase, mCurEventTutorialBase.StoryIndex);
        }
    }
    //------------------------------------------------------------------------
    public void OnCancelTutorial()
    {
        if (mCurEventTutorialBase != null)
        {
            // Cancel clears the tutorial on the server with skip set to true. The index enters
            // ClearTutorialList when the request is sent, so CheckTutorial will not pick it again.
            ReqClearEventTutorial(mCurEventTutorial.TutorialAutoIndex, true);
        }

        // The cancel message is read from the held tutorial, so it must be shown before the fields
        // are cleared below.
        ShowTalkBox(TableManager.GetScriptString(mCurEventTutorial.Cancel_Ment));

        mCurEventTutorialBase = null;
        mCurEventTutorial = null;

        // Because the held tutorial was cleared just above, this CheckEvent performs a full search
        // instead of returning early.
        mEventType = EventType.None;
        CheckEvent();

        if (CityHallLevelUpView.Instance != null)
        {
            CityHallLevelUpView.Instance.OpenUIAfterTutorial();
        }
    }
    //------------------------------------------------------------------------
    TBL.WD_Quest.QuestScript.Values mCurQuestQuickMove = null;
    /// <summary>
    /// This static list holds quest indices whose quick move was accepted or canceled in this
    /// session. CheckQuestQuickMove skips them until ClearAll.
    /// </summary>
    public static List<int> ProcessedQuestQuickMoveList = new List<int>();
    public void OnDoQuestQuickMove()
    {
        if (mCurQuestQuickMove == null)
            return;

        if (TownMaster.Instance != null)
        {
            // Navigation uses the link type found for the quest and the BuildingIndex from its
            // condition row. It runs only when TownMaster exists, but the quest is marked
            // processed either way.
            TBL.WD_Quest.QuestCondition.Values kQuestCondition = TableManager.GetQuestCondition(mCurQuestQuickMove.QuestIndex);

            TownMaster.TOWN_LINK eTownLink = TableManager.GetQuestLinkTypeByQuestIndex(mCurQuestQuickMove.QuestIndex);
            TownMaster.Instance.GoToLink(eTownLink, kQuestCondition.BuildingIndex);
        }

        // An accepted quick move is remembered only for the session. A cancel also writes a
        // PlayerPrefs key, so that quest is skipped in later sessions as well.
        ProcessedQuestQuickMoveList.Add(mCurQuestQuickMove.QuestIndex);

        mCurQuestQuickMove = null;

        mEventType = EventType.None;
        CheckEvent();
    }
    //------------------------------------------------------------------------
    public void OnCancelQuestQuickMove()
    {
        if (mCurQuestQuickMove == null)
            return;

        ProcessedQuestQuickMoveList.Add(mCurQuestQuickMove.QuestIndex);
        // The key is "QuestQuickMove_", the user DB key, "_", then the quest index.
        // IsAlreadyCanceledQuest checks only whether the key exists, so the stored value 1 is
        // never read.
        string szKey = "QuestQuickMove_" + UserDataManager.Instance.GetUserDBKey() + "_" + mCurQuestQuickMove.QuestIndex;
        PlayerPrefs.SetInt(szKey, 1);

        mCurQuestQuickMove = null;

        mEventType = EventType.None;
        CheckEvent();
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// TouchableResident가 아니기 때문에 추가
    /// ResidentShilia에만 들어가 있음
    /// </summary>
    /// <returns></returns>
    //------------------------------------------------------------------------
    public override bool IsTouchableResident()
    {
        // This always returns true, so this resident is always treated as touchable.
        return true;
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 추가
    /// OnClickMouseButton ---> MakeTouchEmoticon로 바뀜
    /// </summary>
    //------------------------------------------------------------------------
    public override void MakeTouchEmoticon()
    {

    }
    //------------------------------------------------------------------------
    //------------------------------------------------------------------------
    /// <summary>
    /// 포인트 체크
    /// </summary>
    //------------------------------------------------------------------------
    private void CheckEvent()
    {
        //-------------------------------------------
        if (GlobalData.Instance.IsTutorialPlaying == true)
        {
            // During the main tutorial every indicator is hidden and no event is searched for.
            mEventType = EventType.None;
            DoOpenEvent();
            return;
        }
        
        //-------------------------------------------
        if (mCurEventTutorialBase != null)
        {
            // While a tutorial is held, neither the event type nor the indicators change here.
            return;
        }

        //-------------------------------------------
        if (mEventType == EventType.None)
        {
            // The priority order is tutorial, then completed quest, then quick move. Each check
            // that returns true has already set mEventType and called DoOpenEvent. If mEventType
            // was not None on entry, no search runs and the indicators refresh for the current
            // type.
            bool bNextProcess = CheckTutorial();
            if (bNextProcess == true)
                return;
            //--------------
            bNextProcess = CheckQuest();
            if (bNextProcess == true)
                return;
            //--------------
            bNextProcess = CheckQuestQuickMove();
            if (bNextProcess == true)
                return;
        }

        // This is reached when nothing is found or no search ran, and it sets the indicators for
        // the current mEventType.
        DoOpenEvent();
    }
    //------------------------------------------------------------------------
    /// <summary>
    /// 이벤트 포인트 Open
    /// </summary>
    //------------------------------------------------------------------------
    private void DoOpenEvent()
    {
        // The emoticon appears for any event and the arrow only for Tutorial; both are hidden
        // while the talk box plays. The type icons below ignore the talk box.
        Obj_Emoticon.SetActive(mEventType != EventType.None && Obj_TalkBox.IsPlaying() == false);
        Obj_Arrow.SetActive(mEventType == EventType.Tutorial && Obj_TalkBox.IsPlaying() == false);
        
        Obj_Tutorial.SetActive(mEventType == EventType.Tutorial);
        Obj_Quest.SetActive(mEventType == EventType.Quest);
        Obj_Build.SetActive(mEventType == EventType.QuestQuickMove);
    }
    //------------------------------------------------------------------------
    [HideInInspector] public float mMoveArea  = 20f;
    //----------------------------------------------
    protected override Vector3 OnTargetPosition()
    {
        // When TraceTarget is set, TargetPos stays at (0, 0, 0) before the optional adjustment
        // below.
        Vector3 TargetPos = new Vector3();

        if (TraceTarget != null)
        {
        }
        //------------------------------------------ 지정 위치   
        else if (GameCore.Math.VectorApproximately(GoalPosition, Vector3.zero))
        {
            // A GoalPosition approximately equal to Vector3.zero counts as no goal, and a random
            // point at y = 0 is picked instead.
            TargetPos.x = Random.Range(-mMoveArea, mMoveArea);
            TargetPos.y = 0f;
            TargetPos.z = Random.Range(-mMoveArea, mMoveArea);
        }
        //------------------------------------------ 위치 없음
        else
        {
            TargetPos = GoalPosition;
        }

        if (bCheckGoalNearPos == true)
        {
            // When bCheckGoalNearPos is set, the target is replaced by a nearby empty position
            // from TileLayerHelper.
            TargetPos = TileLayerHelper.Instance.GetNearEmptyPos(TargetPos);
        }

        return TargetPos;
    }
    //------------------------------------------------------------------------
    private bool CheckTutorial()
    {
        // The Tutorial and ToturialEvent tables are read in parallel by the same index i, so they
        // must have the same count and row order.
        TBL.WD_Tutorial.Tutorial.Values kCurBasePrev = null;
        TBL.WD_Tutorial.ToturialEvent.Values kCurEventPrev = null;

        for (int i = 0; i < TBL.WD_Tutorial.Tutorial.list.Count; i++)
        {
            TBL.WD_Tutorial.Tutorial.Values kCurBase = TBL.WD_Tutorial.Tutorial.list[i];
            TBL.WD_Tutorial.ToturialEvent.Values kCurEvent = TBL.WD_Tutorial.ToturialEvent.list[i];

            // Only rows of type TT_EVENT that are not yet cleared and whose start conditions hold
            // are candidates.
            if (kCurBase.TutorialType.CompareTo("TT_EVENT") != 0)
                continue;

            if (ClearTutorialList.Contains(kCurBase.TutorialAutoIndex) == true)
                continue;

            if (IsEnableToStartTutorial(kCurBase, kCurEvent) == false)
                continue;

            if (kCurEventPrev != null)
            {
                // A row replaces the current pick unless the pick has a smaller OrderNum. For
                // eligible OrderNums 5, 3, 3 the pick goes 5, then the first 3, then the second 3,
                // so ties go to the later row.
                if (kCurEventPrev.OrderNum < kCurEvent.OrderNum)
                    continue;
            }

            kCurBasePrev = kCurBase;
            kCurEventPrev = kCurEvent;
        }

        if (kCurBasePrev != null)
        {
            mCurEventTutorialBase = kCurBasePrev;
            mCurEventTutorial = kCurEventPrev;

            mEventType = EventType.Tutorial;
            DoOpenEvent();

            // The camera scrolls and zooms only the first time each tutorial is selected; later
            // selections just show the marker.
            if (ProcessedZoomInList.Contains(mCurEventTutorial.TutorialAutoIndex) == false)
            {
                LandCamera.Instance.ScrollSmooth(this);

                // 하드코딩 줌인 처리
                LandCamera.Instance.ChangeZoomSmooth(15f);
                ProcessedZoomInList.Add(mCurEventTutorial.TutorialAutoIndex);
            }
            // Returning true makes CheckEvent skip the quest checks.
            return true;
        }
        return false;
    }

    //------------------------------------------------------------------
    private static bool IsEnableToStartTutorial(TBL.WD_Tutorial.Tutorial.Values kTutorial, TBL.WD_Tutorial.ToturialEvent.Values kTutorialEvent)
    {
        //-------------------------------------------
        if (kTutorial.Condition_Building > 0)
        {
            // Each condition field applies only when it is greater than 0. The building condition
            // needs at least one building matching the value.
            int nCnt = UserDataManager.Instance.GetBuildingCountByBaseIdxAndLevel(kTutorial.Condition_Building);
            if (nCnt == 0)
                return false;
        }

        //-------------------------------------------
        if (kTutorial.Condition_Stage > 0)
        {
            // The stage named by Condition_Stage must already be cleared.
            if (UserDataManager.Instance.IsAlreadyClearStage(kTutorial.Condition_Stage) == false)
                return false;
        }

        //---------------------------------------------
        if (kTutorial.Condition_BuildUP > 0)
        {
            // The build-up condition passes if the tutorial's skip key is set or at least one
            // matching building is counted.
            if (IsBuildingUpgradingOrComplete(kTutorial.TutorialAutoIndex, kTutorial.Condition_BuildUP) == false)
                return false;
        }

        //-------------------------------------------
        if (kTutorial.Condition_PrevTutorial > 0)
        {
            // If the previous tutorial is an event tutorial, it must be in ClearTutorialList.
            // Otherwise the value is compared with the user's tutorial step: a condition of 4
            // fails at step 3 and passes at step 4. If the lookup returns null, the condition is
            // ignored.
            TBL.WD_Tutorial.Tutorial.Values prevTutorial = TableManager.GetTutorialReward(kTutorial.Condition_PrevTutorial);
            if (prevTutorial != null)
            {
                if (prevTutorial.TutorialType.CompareTo("TT_EVENT") == 0)
                {
                    if (ClearTutorialList.Contains(prevTutorial.TutorialAutoIndex) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    if (kTutorial.Condition_PrevTutorial > UserDataManager.Instance.GetUserData().m_byTutorialStep)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    //------------------------------------------------------------------
    private static bool IsBuildingUpgradingOrComplete(int nTutorialIndex, int nBuildingUpgradeIndex)
    {
        // When the skip key is set, the condition passes without any building count.
        if (GetSkipType(nTutorialIndex) == true)
            return true;

        int nCnt = UserDataManager.Instance.GetBuildingCountByIdxAndLevelFromEntityMaster(nBuildingUpgradeIndex, false, true);
        return nCnt >= 1;
    }
    //------------------------------------------------------------------------
    public void CloseEvent()
    {
        // mCurEventTutorialBase is left set, so later ticks keep returning early from CheckEvent
        // until it is cleared.
        mEventType = EventType.None;
        DoOpenEvent();
    }
    #region 제거/Clear
    
    //------------------------------------------------------------------------
    public enum RemoveTrigger  { BUILD, CLICK_HEROEVOLUTION, CLICK_SOLDIERLEVEL, BUY_HERO, PLAYMINIGAME_1 }
    //------------------------------------------------------------------------
    public static void CheckDeleteEventTutorial(RemoveTrigger eTrigger, int nBDIndex = 0, int nShopIndex = 0)
    {
        // Trigger sites call this with the building and shop indices that apply; the defaults of 0
        // cover triggers without them.
        _CheckDeleteEventTutorial(eTrigger, nBDIndex, nShopIndex);
    }
    //------------------------------------------------------------------------
    private static void _CheckDeleteEventTutorial(RemoveTrigger eTrigger, int nBDIndex, int nShopIndex)
    {
        // This finds the first uncleared TT_EVENT row whose DeleteType equals the trigger's enum
        // name, such as "BUY_HERO". It then applies the optional filters, where a table value of 0
        // matches any index: DeleteType_Building 0 accepts any nBDIndex, while 12 accepts only 12.
        for (int i = 0; i < TBL.WD_Tutorial.Tutorial.list.Count; i++)
        {
            TBL.WD_Tutorial.Tutorial.Values kCurBase = TBL.WD_Tutorial.Tutorial.list[i];
            TBL.WD_Tutorial.ToturialEvent.Values kCurEvent = TBL.WD_Tutorial.ToturialEvent.list[i];
            //----------------------------------------------------------
            if (kCurBase.TutorialType.CompareTo("TT_EVENT") != 0)
                continue;

            if (ClearTutorialList.Contains(kCurBase.TutorialAutoIndex) == true)
                continue;

            //----------------------------------------------------------
            if (kCurEvent.DeleteType.CompareTo(eTrigger.ToString()) != 0)
                continue;

            if (kCurEvent.DeleteType_Building > 0 && kCurEvent.DeleteType_Building != nBDIndex)
                continue;

            if (kCurEvent.DeleteType_ShopIndex > 0 && kCurEvent.DeleteType_ShopIndex != nShopIndex)
                continue;

            //----------------------------------------------------------
            ReqClearEventTutorial(kCurEvent.TutorialAutoIndex, GetSkipType(kCurEvent.TutorialAutoIndex));

            //----------------------------------------------------------
            ResidentShilia kResidentShilia = ResidentShilia.Instance;
            if (kResidentShilia != null)
            {
                // If the resident still holds a tutorial, CheckEvent keeps it and the delete
                // message comes from that held tutorial. Otherwise the message comes from whatever
                // the new search selected.
                kResidentShilia.mEventType = EventType.None;
                kResidentShilia.CheckEvent();
                if (kResidentShilia.mCurEventTutorial != null && GlobalData.Instance.IsTutorialPlaying == false)
                {
                    kResidentShilia.ShowTalkBox(TableManager.GetScriptString(kResidentShilia.mCurEventTutorial.Delete_Ment));
                }
            }
            // At most one matching row is cleared per call.
            return;
        }
    }
    //-----------------------------------------------
    static bool mAlreadChecked = false;
    /// <summary>
    /// The static flag lets this run once per process; the parent's Awake2 calls it when the
    /// singleton is first set.
    /// </summary>
    public static void CheckClearTutorial()
    {
        //---------------------------
        if (mAlreadChecked == true)
            return;
        mAlreadChecked = true;
        //---------------------------
        for (int i = 0; i < TBL.WD_Tutorial.Tutorial.list.Count; i++)
        {
            TBL.WD_Tutorial.Tutorial.Values kCurBase = TBL.WD_Tutorial.Tutorial.list[i];
            TBL.WD_Tutorial.ToturialEvent.Values kCurEvent = TBL.WD_Tutorial.ToturialEvent.list[i];
            //----------------------------------------------------------
            if (kCurBase.TutorialType.CompareTo("TT_EVENT") != 0)
                continue;

            if (ClearTutorialList.Contains(kCurBase.TutorialAutoIndex) == true)
                continue;

            //----------------------------------------------------------
            if (kCurEvent.DeleteType.CompareTo("BUILD") == 0)
            {
                int nBuildCnt = UserDataManager.Instance.GetBuildingCountByBaseIdxAndLevel(kCurEvent.DeleteType_Building);
                if (nBuildCnt > 0)
                {
                    ReqClearEventTutorial(kCurBase.TutorialAutoIndex, false);//이미 지은 건물/레벨은 전용 스킵 타입 적용 안함.
                    // This is added after the request is queued, because ReqClearEventTutorial
                    // returns early for indices already in the list.
                    AddEventTutorial(kCurBase.TutorialAutoIndex);
                }
            }
            else if (kCurEvent.DeleteType.CompareTo(ResidentShilia.RemoveTrigger.CLICK_SOLDIERLEVEL.ToString()) == 0)
            {
                if (UserDataManager.Instance.IsExistSoldierRefinement() == true)
                {
                    ReqClearEventTutorial(kCurBase.TutorialAutoIndex, false);//이미 정예화/진화 클리어는 전용 스킵 타입 적용 안함.
                    AddEventTutorial(kCurBase.TutorialAutoIndex);
                }
            }
        }
    }
    #endregion
    #region 스킵
    //------------------------------------------------------------------------
    public static bool GetSkipType(int nTutorialNum)
    {
        // The key is shared with OnDoTutorial and defaults to 0 when absent, so any positive
        // stored value means skip.
        int iSkip = PlayerPrefs.GetInt("EventTutorial_" + UserDataManager.Instance.GetUserDBKey() + "_" + nTutorialNum, 0);
        return (iSkip > 0) ? true : false;
    }

    //------------------------------------------------------------------------
    private static void ReqClearEventTutorial(int nTutorialNum, bool bIsSkip)
    {
        // Already-cleared indices are not sent again. This relies on the send step adding the
        // index to the list.
        if (ClearTutorialList.Contains(nTutorialNum) == true)
            return;

        AsyncSocketBase.Send_Process Send_Func = ((AsyncSocketBase.Recv_Process recv_proc) =>
        {
            WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ req = WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ.CreateInstance();
            req.m_nTutorialIndex = (short)nTutorialNum;
            req.m_bySkip = (byte)((bIsSkip == true) ? 1 : 0);

            // The index is marked processing and added locally before sending. IsProcessing pauses
            // the periodic check in LogicUpdate until an ACK, NAK or error arrives.
            IsProcessing = true;
            AddEventTutorial(nTutorialNum);

            AsyncSocket.Instance.Send(req, recv_proc);
        });

        AsyncSocketBase.Recv_Process Recv_Func = ((object protocol) =>
        {
            ReaL.Protocol base_protocol = (ReaL.Protocol)protocol;

            // Replies are told apart by their repository_id string.
            if (base_protocol.repository_id() == "WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK")
            {
                WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK ack = protocol as WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK;
                
                WD_Struct.UserDataInfo userData = UserDataManager.Instance.GetUserData();

                // The ACK carries totals, not deltas, so these overwrite the local gold, mana
                // stone, cash and soul values.
                UserDataManager.Instance.SetGold(ack.m_kPointInfo.m_nTotalGold, false);
                UserDataManager.Instance.SetManaStone(ack.m_kPointInfo.m_nTotalMana, false);
                UserDataManager.Instance.SetCash(ack.m_kPointInfo.m_nTotalCashPoint, false);
                UserDataManager.Instance.SetSoul(ack.m_kPointInfo.m_nTotalSoul, false);

                string szLog = "TutorialIndex[" + nTutorialNum.ToString() + "]";
                PjwdLogUtility.AssetVariance(userData, SolriTroLogAsset.AssetVarianceType.EventTutorial_Reward, szLog);

                // The town views redraw from the updated user data.
                if (TownMaster.Instance != null)
                {
                    if (TownMaster.Instance.TownMainView != null)
                        TownMaster.Instance.TownMainView.UserDataSetting();

                    if (TownMaster.Instance.TownMenuView != null)
                        TownMaster.Instance.TownMenuView.UserDataSetting();
                }

                //-------------------------
                if (ack.m_kHeroInfo.m_nUnitDBKey > 0)
                {
                    // A hero reward is added only when its unit DB key is greater than 0.
                    UserDataManager.Instance.AddHyHeroList(ack.m_kHeroInfo);

                    if (TownMaster.Instance != null)
                    {
                        if (TownMaster.Instance._HeroManageViewController != null)
                            TownMaster.Instance._HeroManageViewController.MakeHeroItem(ack.m_kHeroInfo);
                    }
                }

                //-------------------------
                if (ack.m_kItemInfo.m_nIndex > 0 && ack.m_kItemInfo.m_nCount > 0)
                {
                    // An item reward is added only when both its index and count are greater than
                    // 0.
                    UserDataManager.Instance.AddMyStoreHouseItemList(ack.m_kItemInfo.m_nIndex, (int)ack.m_kItemInfo.m_nCount);
                }
                // IsProcessing is cleared only after all rewards are applied, so the periodic
                // check resumes with the updated data.
                IsProcessing = false;
            }
            else if (base_protocol.repository_id() == "WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK")
            {
                WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK nak = protocol as WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK;
                IsProcessing = false;
                // A NAK undoes the local clear, so the tutorial can be selected again.
                RemoveEventTutorial(nTutorialNum);
            }
        });

        // On a transport error the local clear is undone and updates resume, as with a NAK.
        AsyncSocketBase.Error_Process Error_Func = ((System.Exception error) =>
        {
            IsProcessing = false;
            RemoveEventTutorial(nTutorialNum);
        });

        AsyncSocket.Instance.AsyncProcess(Send_Func, Recv_Func, Error_Func);
    }
    #endregion

    //-------------------------------------
    private bool CheckQuest()
    {
        // The first completed normal quest triggers a Quest event; any number of completed quests
        // shows one marker.
        if (QuestManager.Instance != null)
        {
            if (QuestManager.Instance.MyQuestList_Normal != null)
            {
                for (int i = 0; i < QuestManager.Instance.MyQuestList_Normal.Count; i++)
                {
                    if (QuestManager.Instance.MyQuestList_Normal[i].mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
                    {
                        mEventType = EventType.Quest;
                        DoOpenEvent();
                        return true;
                    }
                }
            }
        }
        return false;
    }
    //-------------------------------------
    private bool IsAlreadyCanceledQuest(int nQuestIndex)
    {
        // This is the same key written by OnCancelQuestQuickMove.
        string szKey = "QuestQuickMove_" + UserDataManager.Instance.GetUserDBKey() + "_" + nQuestIndex;
        if (PlayerPrefs.HasKey(szKey) == true)
            return true;
        return false;
    }
    //-------------------------------------
    public static bool ExistBuildableBuilding = false;
    /// <summary>
    /// Both flags are static. In this file IsProcessing is set by ReqClearEventTutorial, and
    /// ExistBuildableBuilding is written only by ClearAll.
    /// </summary>
    public static bool IsProcessing = false;
    private bool CheckQuestQuickMove()
    {
        if (QuestManager.Instance != null)
        {
            if (QuestManager.Instance.MyQuestList_Normal != null)
            {
                // Among DOING quests not processed this session, whose script has UesTutorial
                // exactly "TRUE" and that were never canceled, the lowest OrderNum wins. The
                // comparison is strict, so with 7, 2, 2 the first 2 is kept.
                TBL.WD_Quest.QuestScript.Values kQuestScriptPrev = null;
                for (int i = 0; i < QuestManager.Instance.MyQuestList_Normal.Count; i++)
                {
                    WD_Struct.QuestInfo kQuestInfo = QuestManager.Instance.MyQuestList_Normal[i].mQuestInfo;
                    if (ProcessedQuestQuickMoveList.Contains(kQuestInfo.m_QuestIndex) == true)
                        continue;

                    if (kQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_DOING)
                    {
                        TBL.WD_Quest.QuestScript.Values kQuestScriptCur = TableManager.GetQuestScript(kQuestInfo.m_QuestIndex);
                        if (kQuestScriptCur == null || kQuestScriptCur.UesTutorial.CompareTo("TRUE") != 0)
                            continue;

                        if (IsAlreadyCanceledQuest(kQuestScriptCur.QuestIndex) == true)
                            continue;

                        if (kQuestScriptPrev == null || kQuestScriptPrev.OrderNum > kQuestScriptCur.OrderNum)
                        {
                            kQuestScriptPrev = kQuestScriptCur;
                        }
                    }
                }

                if (kQuestScriptPrev != null)
                {
                    // The chosen script is kept for OnClickNPC and the quick-move callbacks.
                    mCurQuestQuickMove = kQuestScriptPrev;

                    mEventType = EventType.QuestQuickMove;
                    DoOpenEvent();
                    return true;
                }
            }
        }
        return false;
    }
}
