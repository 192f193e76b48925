/*
 * Runs the town screen's three tabs: normal quests, challenges and daily missions. Each tab builds
 * one grid row per entry in a QuestManager list and fills its detail, reward and notice windows
 * from the game tables. Opening a tab through SelectTap_Quest, SelectTap_Achievements or
 * SelectTap_Mission assigns this controller's handlers to QuestManager's callback fields before
 * rebuilding that tab's grid, and UIOff hands the quest-complete callback back to TownMaster. Row
 * object names encode state and order, so sorting by name puts the rows in display priority.
 * Reward claims compare each reward amount with the matching UserDataManager GetRemain value, then
 * send a request through QuestManager, whose OnRewarded callback rebuilds the list and opens a
 * result window on success.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using WD_Define;
using WD_Struct;
using TBL;

/// <summary>
/// One controller serves all three tabs and shares the selection fields, list caches and popup
/// windows between them. Awake publishes it through the static Instance, and OnDestroy clears that
/// reference again.
/// </summary>
public class QuestViewController : GameViewController {


    /// <summary>
    /// Local position of QuestListPanel, taken once by SaveQuestListPos. RepositionList passes it
    /// to InitDragPanel so the list returns to that spot each time the quest tab opens.
    /// </summary>
    private float FirstListPosX;
    private float FirstListPosY;

    public UICamera ViewCamera;
    public GameObject TopParent;

    /// <summary>
    /// Set by SettingQuestInfoWindow from the selected row. GetReward and SettingQuestRewardWindow
    /// read it, so a row must be selected before either runs.
    /// </summary>
    public QuestInfo SelectMyQuestInfo; // 선택한 미션
    /// <summary>
    /// Row last picked by SelectQuestBtn, GetReward, SetFirstQuest or GoQuest. GoToLink and
    /// OnRewardedQuest read it, and OnRewardedQuest builds the reward window from it.
    /// </summary>
    public QuestListItemView SelectQuestListItem;

    //Window
    public GameObject QuestInfoWindow;
    public GameObject QuestRewardWindow;

    //퀘스트 리스트
    public UIPanel QuestListPanel;
    //퀘스트목록 그리드
    public UIGrid QuestListGrid;
    //퀘스트 목록 프리팹
    public GameObject QuestListItemPrefab;

    
    //퀘스트 상세 정보
    public UILabel Quest_Info_Name;
    public UILabel Quest_Info_Story;
    public UISprite Quest_Info_Image;
    public List<UISprite> Quest_Info_Reward_Image = new List<UISprite>();
    public List<UILabel> Quest_Info_Reward_Count = new List<UILabel>();
    public UISprite Quest_Info_State_Img_New;
    public UISprite Quest_Info_State_Img_Done;
    public UILabel Quest_Info_Need_1;
    public UIImageButton Quest_Info_Btn_Link;


    //퀘스트 보상 상세정보
    public UILabel Quest_Reward_Name;
    public UISprite Quest_Reward_Image;
    public UILabel Quest_Reward_Need_1;
    public List<UISprite> Quest_Reward_Reward_Image = new List<UISprite>();
    public List<UILabel> Quest_Reward_Reward_Count = new List<UILabel>();

    //노티스(보상받기, 돈부족)
    public GameObject Obj_NoticeWindow;
    public UILabel Label_NoticeMsg;
    public UILabel Label_NoticeTitle;

    //노티스(보상받기, 돈부족)
    public GameObject Obj_WarningWindow;
    public UILabel Label_WarningMsg;
    public UILabel Label_WarningTitle;

    //설정용
    public UISprite Spr_RewardGold;
    public UISprite Spr_RewardManaStone;
    public UISprite Spr_RewardSoul;
    public UISprite Spr_RewardCrystal;

    /// <summary>
    /// GoQuest resets both flags after a successful jump. OnCompleteMission reads them through
    /// TownMaster's copy of this controller and shows mission-complete cues only while both are
    /// false.
    /// </summary>
    public bool IsStartQuestHave = false;
    public bool IsEndQuestHave = false;

    /// <summary>
    /// Quest rows keyed by quest index. With this map OnAddQuest refreshes an existing row instead
    /// of adding a duplicate, and OnCompleteQuest and OnRewardedQuest can find the row to change.
    /// Start and UIOff empty it; UIOff also destroys the rows through DeleteList.
    /// </summary>
    private Dictionary<int, GameObject> GridQuestItems = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> GridIChallengetems = new Dictionary<int, GameObject>();

    public QuestGuideView _QuestGuideView;

    /// <summary>
    /// Set by GoQuest while it switches to the quest tab. While true, SettingQuestList and
    /// SelectTap_Quest skip SetFirstQuest, so the auto-selection does not overwrite the quest the
    /// guide pointed at.
    /// </summary>
    private bool IsGoLink = false;


    #region Achievement

    //Window
    public GameObject Obj_MissionArea;
    public GameObject Obj_QuestArea;
    public GameObject Obj_AchievementsArea;


    public GameObject Obj_Mission_New;
    public GameObject Obj_Quest_New;
    public GameObject Obj_Achievements_New;


    public UICheckbox CheckBox_Mission;
    public UICheckbox CheckBox_Quest;
    public UICheckbox CheckBox_Achievements;

    private float FirstListPosX_Total;
    private float FirstListPosY_Total;
    /// <summary>
    /// Works like IsFirstLoad, but for DPanel_Total. SaveListPos sets it to false after storing
    /// FirstListPosX_Total and FirstListPosY_Total for RepositionChallengeList.
    /// </summary>
    private bool IsFirstLoad_Total = true;

    public UIDraggablePanel DPanel_Total;

    //도전과제목록 그리드
    public UIGrid ChallengeListGrid;

    //도전과제 목록 프리팹
    public GameObject ChallengeListItemPrefab;


    public QuestInfo SelectMyChallengeInfo; // 선택한 도전

    //도전과제 보상 창
    public GameObject ChallengeRewardWindow;
    public UISprite Spr_Challenge_Reward_Type;
    public UILabel Challenge_Reward_Name;
    public UILabel Challenge_Reward_CompleteMsg;
    public UISprite Challenge_Reward_Reward_Image;
    public UILabel Challenge_Reward_Reward_Count;

    /// <summary>
    /// Challenge rows added by AddTotalChallenge. SettingChallengeList empties it before each
    /// rebuild, so it holds only the rows currently in ChallengeListGrid.
    /// </summary>
    protected List<ChallengeListView> TotalViewList = new List<ChallengeListView>();
    /// <summary>
    /// Rows of daily-category missions from OnAddMission. Its Count is the target shown next to
    /// dayProgress and the threshold for the bonus button in AddTotalMissionItem.
    /// </summary>
    protected List<ChallengeListView> DayViewList = new List<ChallengeListView>();


    #endregion


    #region Mission

    //총 미션목록 그리드
    public UIGrid MissionListGrid;
    public Transform TotalMissionParent;

    //미션 목록 프리팹
    public GameObject MissionListItemPrefab;

    
    public UILabel Label_TotalMissionProgress;
    public UIImageButton ImgBtn_TotalReward;
    public UIButtonMessage BtnMessage_TotalReward;
    public UISprite Spr_TotalMissionReward;
    public UILabel Label_TotalMissionReward;
    public UILabel Label_AlreadyRewarded;


    //일일미션 보상 창
    public GameObject Obj_MissionRewardWindow;
    public UISprite Spr_MissionIconmage;
    public UISprite Spr_MissionBonusItemImage;
    public UILabel Label_MissionBonusItemName;
    public UILabel Label_MissionBonusItemTitle;

    public GetActionResultView GetNormalItem_1;
    public GetActionResultView GetSpecialItem_1;

    public QuestInfo SelectMyMissionInfo; // 선택한 미션

    public UILabel Label_DayMissionRemain; // 초기화까지남은시간

    //설정용
    public UISprite Spr_Gold;
    public UISprite Spr_ManaStone;
    public UISprite Spr_Soul;
    public UISprite Spr_Crystal;


    public UISprite GPGSIcon;
    public UISprite IOSIcon;

    /// <summary>
    /// Count of daily missions in the rewarded state. OnAddMission only increments it, so every
    /// caller that rebuilds the mission list sets it to 0 first; otherwise counts from earlier
    /// builds would add up.
    /// </summary>
    public int dayProgress;

    #endregion


    /// <summary>
    /// True until SaveQuestListPos has run once. This keeps later calls from overwriting the
    /// panel's starting position with a scrolled one.
    /// </summary>
    private bool IsFirstLoad = true;


    /// <summary>
    /// Static handle to the live controller. Awake sets it and OnDestroy clears it, so it is null
    /// before Awake and after destruction.
    /// </summary>
    public static QuestViewController Instance = null;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {

        // Outside the tutorial, QuestManager rechecks quest states first, so the list built below
        // reflects current progress.
        if (GlobalData.Instance.IsTutorialPlaying == false)
        {
            if (QuestManager.Instance != null)
                QuestManager.Instance.CheckQuest();
            //실행되는 시점에서는 퀘스트체크가 안되는 시점이 존재함.
        }

        // Starts with an empty row map so OnAddQuest instantiates fresh rows for everything in
        // MyQuestList_Normal.
        GridQuestItems.Clear();

        // QuestManager calls back into this controller when quests are added, rewarded or
        // completed. These assignments replace any earlier handler, since they are plain field
        // stores.
        QuestManager.Instance.onAddQuest = OnAddQuest;
        QuestManager.Instance.onRewardedQuest = OnRewardedQuest;
        QuestManager.Instance.onCompleteQuest = OnCompleteQuest;

        //퀘스트 리스트 설정
        SettingQuestList();
		
        // Must follow SettingQuestList, so that the panel position is read before any scrolling by
        // the user.
        SaveQuestListPos();
	}

    /// <summary>
    /// Clears the static handle first, so code that checks Instance stops reaching this destroyed
    /// controller.
    /// </summary>
    void OnDestroy()
    {
        Instance = null;

        // The callback fields are cleared only while GlobalData still exists. QuestManager is
        // reached through its Instance property, so during shutdown this step is skipped.
        if (GlobalData.mInstance != null)
        {
            QuestManager.Instance.onAddQuest = null;
            QuestManager.Instance.onRewardedQuest = null;
            QuestManager.Instance.onCompleteQuest = null;
        }
    }

    /// <summary>
    /// Tears the quest tab down: row objects are destroyed, the map is emptied, and the top UI,
    /// camera and base menu are turned off.
    /// </summary>
    public override void UIOff()
    {

        DeleteList();
        GridQuestItems.Clear();
        
        if (TopParent != null)
        {
            TopParent.SetActive(false);
        }
            
        IsViewing = false;

        //-- 퍼블 리액션 추가(진행 중 또는 완료 퀘스트의 NEW 라벨)
        QuestManager.Instance.SetAllQuestReadFlag();
        // Detaches the add and rewarded handlers. The completion callback is pointed at
        // TownMaster.OnCompleteQuest so completions are still handled while this screen is hidden.
        QuestManager.Instance.onAddQuest = null;
        QuestManager.Instance.onRewardedQuest = null;
        QuestManager.Instance.onCompleteQuest = (QuestManager.OnDelegateCompleteQuest)TownMaster.Instance.OnCompleteQuest;
        SetCameraActive(false);
        OffBaseMenu();
    }

    /// <summary>
    /// Gives the base class the camera object to toggle. It returns null when ViewCamera is
    /// unassigned, and the base SetCameraActive presumably tolerates that.
    /// </summary>
    protected override GameObject GetUICamera()
    {
        if (ViewCamera == null)
            return null;
        return ViewCamera.gameObject;
    }

    /// <summary>
    /// Opens the screen: top UI, user data header, building name from a table string, base menu and
    /// camera. It then refreshes the three tab badges and opens the quest tab.
    /// </summary>
    public override void UIOn()
    {
        if (TopParent != null)
        {
            TopParent.SetActive(true);
        }
        
        BaseInitUSerDataSetting();

        SetBaseMenuBuildingName(TableManager.GetETCString(350002181));
        

        OnBaseMenu(true);
        SetCameraActive(true);

        
        // The badge checks scan QuestManager's lists directly, so they are correct even for tabs
        // whose grids have not been built yet.
        CheckNewMission();
        CheckNewQuest();
        CheckNewChallenge();

        SelectTap_Quest();

    }

    /// <summary>
    /// While the screen is showing, all three grids are repositioned every frame. Rows added or
    /// destroyed during the frame are laid out without each caller asking for it.
    /// </summary>
    void LateUpdate()
    {


        // IsViewing is set to true by SelectTap_Quest and to false by UIOff. Opening only the
        // mission or challenge tab does not set it.
        if (IsViewing == false)
        {
            return;
        }
            
                
        if (QuestListGrid != null)
            QuestListGrid.Reposition();
        
        if (ChallengeListGrid != null)
            ChallengeListGrid.Reposition();
        


        if (MissionListGrid != null)
            MissionListGrid.Reposition();

        // Refreshes the countdown label each frame, because it shows seconds left until midnight.
        SettingDayMissionRemain();
    }
    private void SaveQuestListPos()
    {
        // Only the first call records the panel's start position. SaveListPos keeps its own flag
        // for the challenge panel.
        if (IsFirstLoad == true)
        {
            if (QuestListPanel != null)
            {
                FirstListPosX = QuestListPanel.transform.localPosition.x;
                FirstListPosY = QuestListPanel.transform.localPosition.y;
            }


            IsFirstLoad = false;
        }
    }

    /// <summary>
    /// Snaps the quest panel back to the position saved by SaveQuestListPos. It does nothing if the
    /// panel has no UIDraggablePanel.
    /// </summary>
    private void RepositionList()
    {
        if (QuestListPanel != null)
        {
            UIDraggablePanel dp = QuestListPanel.gameObject.GetComponent<UIDraggablePanel>();
            if (dp != null)
            {
                TownMaster.Instance.InitDragPanel(ref dp, FirstListPosX, FirstListPosY);
            }
        }
        
    }

    /// <summary>
    /// Computes the time to the next midnight from GlobalData's clock. Example: now at 21:30:00,
    /// tomorrow 00:00 minus now is 2.5 hours, so 9000 seconds go to SecondToViewTime.
    /// </summary>
    private void SettingDayMissionRemain()
    {
        if (Label_DayMissionRemain != null)
        {
            // Builds today's date with the time part at 00:00; adding one day then gives the next
            // midnight.
            DateTime tomorrow = new DateTime(GlobalData.Instance.GetNowTime().Year,
                                                GlobalData.Instance.GetNowTime().Month,
                                                GlobalData.Instance.GetNowTime().Day);
            tomorrow = tomorrow.AddDays(1);

            TimeSpan GutTime = tomorrow - GlobalData.Instance.GetNowTime();

            Label_DayMissionRemain.text = TownMaster.Instance.SecondToViewTime((float)GutTime.TotalSeconds);
        }
    }

    /// <summary>
    /// Adds or refreshes the row for one quest. Repeated calls for the same quest index reuse the
    /// row, so the grid never holds two rows for one quest.
    /// </summary>
    void OnAddQuest(MyQuestInfo kInfo)
    {
        QuestInfo kQuestInfo = kInfo.mQuestInfo;

        //보상받은 업적은 리스트에 보여주지 않는다.
        if (kQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED)
            return;
                
        // A known quest index means the row already exists, so only its contents and state are
        // redrawn.
        if (GridQuestItems.ContainsKey(kInfo.mQuestInfo.m_QuestIndex))
        {
            SetObject(kInfo, GridQuestItems[kInfo.mQuestInfo.m_QuestIndex]);

            QuestListGrid.repositionNow = true;
            QuestListGrid.Reposition();
        }
        else
        {
            
            // A new row is created at the origin; SetObject then parents it under the grid and
            // resets its local transform.
            GameObject newQuestGO = Instantiate(QuestListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;

            SetObject(kInfo, newQuestGO);

            GridQuestItems.Add(kInfo.mQuestInfo.m_QuestIndex, newQuestGO);

            QuestListGrid.repositionNow = true;
            QuestListGrid.Reposition();
        }
    }

    /// <summary>
    /// Fills one quest row from the tables and the quest's state, and names it with a sort key. Its
    /// reward slots become the source that SettingQuestInfoWindow copies. If either the base or the
    /// script table row is missing, it returns before parenting, so a newly created row stays
    /// outside the grid.
    /// </summary>
    void SetObject(MyQuestInfo kInfo, GameObject newQuestGO)
    {
        QuestInfo kQuestInfo = kInfo.mQuestInfo;
        TBL.WD_Quest.QuestBase.Values _QuestBase = TableManager.GetQuestBase(kQuestInfo.m_QuestIndex);
        TBL.WD_Quest.QuestScript.Values _QuestScript = TableManager.GetQuestScript(kQuestInfo.m_QuestIndex);

        if (_QuestBase == null || _QuestScript == null)
            return;

        QuestListItemView itemView = newQuestGO.GetComponent<QuestListItemView>();
        
        itemView.QuestIndex = kQuestInfo.m_QuestIndex;
        itemView.Quest_State = kQuestInfo.eState;
        itemView.Quest_QuestInfo = kQuestInfo;

        // bIsNew decides the new badge below, but only when the quest is not completed. Completed
        // rows show the done badge instead.
        itemView.bIsNew = kInfo.bIsNew;

        itemView.mCondition = TableManager.GetQuestCondition(kInfo.mQuestInfo.m_QuestIndex);
        itemView.LinkType = TableManager.GetQuestLinkTypeByQuestIndex(kInfo.mQuestInfo.m_QuestIndex);

        TownMaster.Instance.SetSpriteImage(ref itemView.Quest_Image, _QuestBase.SpriteName, _QuestBase.AtlasName);

         


        int index = TableManager.GetQuestScript(kQuestInfo.m_QuestIndex).QuestName_Index;
        itemView.Quest_Name.text = TableManager.GetQuestName(kQuestInfo.m_QuestIndex);


        // Both badges start hidden; the state branches below turn on the one that applies.
        itemView.Quest_State_Img_Done.gameObject.SetActive(false);
        itemView.Quest_State_Img_New.gameObject.SetActive(false);
        itemView.name = string.Empty;

        // The name is built as sort key parts: "0_" for story quests, then "1_" completed, "2_"
        // new or "3_" other, then a six-digit order, "_" and the quest index. Example: a completed
        // story quest with OrderNum 12 and index 40010 gets "0_1_000012_40010".
        StringBuilder sb = new StringBuilder();

        if (_QuestBase.IsStoryQst > 0)
            sb.Append("0_");

        if (kQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
        {
            itemView.Quest_State_Img_Done.gameObject.SetActive(true);
            itemView.Quest_State_Img_DoneEffect.gameObject.SetActive(true);

            itemView.Quest_State_Img_New.gameObject.SetActive(false);

            itemView.Btn_GetReward.gameObject.SetActive(true);

            sb.Append("1_");

            itemView.SetCompleteColor();
            itemView.Msg_GetReward.target = this.gameObject;
        }
        else if (kInfo.bIsNew)
        {
            itemView.Quest_State_Img_New.gameObject.SetActive(true);
            itemView.Quest_State_Img_Done.gameObject.SetActive(false);
            itemView.Quest_State_Img_DoneEffect.gameObject.SetActive(false);

            itemView.Btn_GetReward.gameObject.SetActive(false);

            sb.Append("2_");

            itemView.SetNewColor();
        }
        else
        {
            sb.Append("3_");

            itemView.Btn_GetReward.gameObject.SetActive(false);

            itemView.SetNormalColor();
        }        


        SettingQuestRewardField(ref itemView, kQuestInfo.m_QuestIndex);

        UIButtonMessage _Msg = itemView.Quest_Btn.GetComponent<UIButtonMessage>();
        _Msg.target = this.gameObject;

        // Quests without a required building get order 000000, so they sort ahead of building
        // quests in the same state group. Others pad OrderNum to six digits; for example, 7
        // becomes 000007.
        if (TableManager.GetQuestBase(kQuestInfo.m_QuestIndex).Need_BuildingIndex == -1)
            sb.Append("000000");
        else
        {
            string orderForm = "000000";
            int order = _QuestBase.OrderNum;
            sb.Append(order.ToString(orderForm));
        }

        sb.Append("_");
        sb.Append(kQuestInfo.m_QuestIndex.ToString());

        itemView.name = sb.ToString();

        // Parenting under the grid makes the row part of the grid's layout on the next Reposition,
        // for example from LateUpdate.
        newQuestGO.transform.parent = QuestListGrid.transform;
        newQuestGO.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        newQuestGO.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // The prefab's own UIPanel is removed, leaving the row's widgets to the grid's enclosing
        // panel. Destroy runs at the end of the frame.
        if (newQuestGO.GetComponent<UIPanel>() != null)
        {
            Destroy(newQuestGO.GetComponent<UIPanel>());
        }

    }

    /// <summary>
    /// Only redraws rows that already exist; completions of quests not in the grid are ignored.
    /// UserDataSetting then refreshes the user data header.
    /// </summary>
    private void OnCompleteQuest(MyQuestInfo kInfo)
    {
        if (!GridQuestItems.ContainsKey(kInfo.mQuestInfo.m_QuestIndex))
            return;

        GameObject questItem = GridQuestItems[kInfo.mQuestInfo.m_QuestIndex];

        SetObject(kInfo, questItem);

        UserDataSetting();

    }

    /// <summary>
    /// A nonzero error code or an unknown index leaves the list untouched.
    /// </summary>
    private void OnRewardedQuest(int QuestIndex, int iErrorCode)
    {
        if (GridQuestItems.ContainsKey(QuestIndex) && iErrorCode == 0)
        {
            // Destroy is deferred to the end of the frame. SelectQuestListItem can therefore still
            // be read by SettingQuestRewardWindow below, even though it is this row.
            Destroy(GridQuestItems[QuestIndex]);
            GridQuestItems.Remove(QuestIndex);
            
            QuestListGrid.repositionNow = true;
            QuestListGrid.Reposition();

            // The result window opens while the info window closes. Its back message later leads
            // to CompleteReward, which picks a new first quest.
            SettingQuestRewardWindow(SelectQuestListItem);
            OnQuestRewardWindow();
            OffQuestInfoWindow();
        }
    }

    /// <summary>
    /// Hides every popup of the quest tab, so opening the tab starts from the bare list.
    /// </summary>
    void QuestInitView()
    {
        OffQuestInfoWindow();
        OffQuestRewardWindow();
        OffNoticeWindow();
        OffWarningWindow();
        OffQuestGuide();
    }



    /// <summary>
    /// The guide stays closed during the tutorial.
    /// </summary>
    public void OnQuestGuide()
    {
        if (GlobalData.Instance.IsTutorialPlaying == true)
            return;

        if (_QuestGuideView != null)
            _QuestGuideView.OnUI();
    }

    public void OffQuestGuide()
    {
        if (_QuestGuideView != null)
            _QuestGuideView.OffUI();
    }

    public void OnQuestInfoWindow()
    {
        if (QuestInfoWindow != null)
            QuestInfoWindow.SetActive(true);
    }
    public void OffQuestInfoWindow()
    {
        if (QuestInfoWindow != null)
        {
            QuestInfoWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Registers "CompleteReward" with the back button, so pressing back while the reward window is
    /// open finishes the claim flow as the confirm button would.
    /// </summary>
    public void OnQuestRewardWindow()
    {
        if (QuestRewardWindow != null)
        {
            QuestRewardWindow.SetActive(true);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CompleteReward");
        }
    }
    /// <summary>
    /// Closing the reward window also refreshes the user data header, so claimed currency shows at
    /// once.
    /// </summary>
    public void OffQuestRewardWindow()
    {
        if (QuestRewardWindow != null)
        {
            QuestRewardWindow.SetActive(false);
            UserDataSetting();
        }
    }       

    /// <summary>
    /// Destroys every child of the quest grid but leaves GridQuestItems alone; UIOff clears it
    /// right after.
    /// </summary>
    public void DeleteList()
    {
        if (QuestListGrid != null)
        {
            Transform[] allChildren = new Transform[QuestListGrid.transform.childCount];

            // The loop can index by childCount because Destroy is deferred, so no child leaves the
            // transform during the loop.
            for (int i = 0; i < QuestListGrid.transform.childCount; i++)
            {
                allChildren[i] = QuestListGrid.transform.GetChild(i);

                Destroy(allChildren[i].gameObject);
            }

            QuestListGrid.repositionNow = true;
            QuestListGrid.Reposition();
        }
    }
        
    /// <summary>
    /// Comparison for List.Sort by object name, using culture-aware string.Compare. It orders rows
    /// by the keys that SetObject writes.
    /// </summary>
    public static int SortByName(Transform a, Transform b)
    {
        return string.Compare(a.name, b.name);
    }

    /// <summary>
    /// Returns the active grid row whose name sorts first, or null if no row is active. With the
    /// SetObject keys, story quests come first, then completed, new and other quests.
    /// </summary>
    public QuestListItemView GetFirstQuest()
    {
        List<Transform> SortList = new List<Transform>();
        for (int i = 0; i < QuestListGrid.transform.childCount; ++i)
        {

            Transform tmTransForm = QuestListGrid.transform.GetChild(i);
            // Inactive rows are skipped, so a hidden row is never chosen.
            if (tmTransForm && NGUITools.GetActive(tmTransForm.gameObject))
                SortList.Add(tmTransForm);
        }

        SortList.Sort(SortByName);

        

        // The loop returns at index 0, so it returns the first sorted row; an empty list falls
        // through to null.
        for (int i = 0, cnt = SortList.Count; i < cnt; i++)
        {
            if (i == 0)
            {
                return SortList[i].GetComponent<QuestListItemView>();
            }
        }

        return null;
    }

    /// <summary>
    /// Linear search of the grid children for the row whose quest index matches. Children without a
    /// QuestListItemView are skipped, and if nothing matches it returns null.
    /// </summary>
    public QuestListItemView GetSelectQuest(QuestInfo _QuestInfo)
    {
        Transform[] allChildren = new Transform[QuestListGrid.transform.childCount];

        for (int i = 0; i < QuestListGrid.transform.childCount; i++)
        {
            allChildren[i] = QuestListGrid.transform.GetChild(i);

            QuestListItemView _view = allChildren[i].GetComponent<QuestListItemView>();

            if (_view != null)
            {
                if (_QuestInfo.m_QuestIndex == _view.Quest_QuestInfo.m_QuestIndex)
                {
                    return allChildren[i].GetComponent<QuestListItemView>();
                }
            }
        }

        return null;
    }

	/// <summary>
	/// Adds or refreshes a row for each entry in MyQuestList_Normal. Rewarded quests are filtered
	/// out by OnAddQuest, and existing rows are reused.
	/// </summary>
	void SettingQuestList()
    {

        //퀘스트 목록 설정
        foreach (MyQuestInfo kInfo in QuestManager.Instance.MyQuestList_Normal)
        {
            OnAddQuest(kInfo);
        }

        // Refresh makes the panel pick up the rows just added before the first selection is made.
        if (QuestListPanel != null)
        {
            QuestListPanel.Refresh();
        }


        //게임 실행한 후 
        if (IsGoLink == false)
            SetFirstQuest();
    }

    /// <summary>
    /// Blanks the info labels and disables the link button when the list has no quest to show.
    /// </summary>
    public void SetEmptyQuest()
    {
        if (Quest_Info_Name != null)
            Quest_Info_Name.text = string.Empty;
        
        if (Quest_Info_Story != null)
            Quest_Info_Story.text = string.Empty;

        
        if (Quest_Info_Need_1 != null)
            Quest_Info_Need_1.text = string.Empty;


        if (Quest_Info_Btn_Link != null)
            Quest_Info_Btn_Link.isEnabled = false;


    }

    /// <summary>
    /// Selects the first sorted row and fills the info window from it, or blanks the window when
    /// the list is empty.
    /// </summary>
    public void SetFirstQuest()
    {
        if (GetFirstQuest() != null)
        {
            SelectQuestListItem = GetFirstQuest();

            SettingQuestInfoWindow(SelectQuestListItem);

            SelectQuestListItem.OnSelect();
            
        }
        else
        {
            SetEmptyQuest();
        }
    }

    /// <summary>
    /// Fills a row's three reward slots in the order gold, mana stone, soul, cash, item. Each
    /// amount above zero takes the next slot. Slots still reading "0" afterwards are hidden.
    /// Example: 500 gold plus an item fills slot 0 with gold and slot 1 with the item, and slot 2
    /// is hidden.
    /// </summary>
    void SettingQuestRewardField(ref QuestListItemView _Quest, int QuestIndex)
    {
        // All three slots are reset to visible with count "0". The final pass relies on "0" to
        // tell unused slots apart.
        _Quest.Quest_Reward_Image[0].gameObject.SetActive(true);
        _Quest.Quest_Reward_Image[1].gameObject.SetActive(true);
        _Quest.Quest_Reward_Image[2].gameObject.SetActive(true);

        _Quest.Quest_Reward_Count[0].text = "0";
        _Quest.Quest_Reward_Count[1].text = "0";
        _Quest.Quest_Reward_Count[2].text = "0";

        // Reward slots fill in the fixed order gold, mana stone, soul, cash, item. There are only
        // three slots, so the index must stay at 2 or below. The gold branch does not
        // check the bound.
        int arrayPos = 0;

        //--이미지 설정법 수정(Copy UISprite) 0,1,2 모두 수정
        if (TableManager.GetQuestReward(QuestIndex).Reward_Gold > 0)
        {
            _Quest.Quest_Reward_Image[arrayPos].atlas = Spr_RewardGold.atlas;
            _Quest.Quest_Reward_Image[arrayPos].spriteName = Spr_RewardGold.spriteName;
            _Quest.Quest_Reward_Image[arrayPos].transform.localScale = new Vector3(32f, 30f, 1f);
            _Quest.Quest_Reward_Count[arrayPos].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(QuestIndex).Reward_Gold);

            _Quest.Quest_Reward_Image[arrayPos].gameObject.SetActive(true);
            _Quest.Quest_Reward_Count[arrayPos].gameObject.SetActive(true);

            ++arrayPos;
            
        }
        // Once the third slot is used, the method returns before the hide pass. That pass has
        // nothing to hide then, because all three slots hold rewards.
        if (TableManager.GetQuestReward(QuestIndex).Reward_ManaStone > 0)
        {
            _Quest.Quest_Reward_Image[arrayPos].atlas = Spr_RewardManaStone.atlas;
            _Quest.Quest_Reward_Image[arrayPos].spriteName = Spr_RewardManaStone.spriteName;
            _Quest.Quest_Reward_Image[arrayPos].transform.localScale = new Vector3(32f, 30f, 1f);
            _Quest.Quest_Reward_Count[arrayPos].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(QuestIndex).Reward_ManaStone);

            _Quest.Quest_Reward_Image[arrayPos].gameObject.SetActive(true);
            _Quest.Quest_Reward_Count[arrayPos].gameObject.SetActive(true);
            ++arrayPos;
            if (arrayPos > 2)
                return;
            
        }
        if (TableManager.GetQuestReward(QuestIndex).Reward_Soul > 0)
        {
            _Quest.Quest_Reward_Image[arrayPos].atlas = Spr_RewardSoul.atlas;
            _Quest.Quest_Reward_Image[arrayPos].spriteName = Spr_RewardSoul.spriteName;
            _Quest.Quest_Reward_Count[arrayPos].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(QuestIndex).Reward_Soul);

            _Quest.Quest_Reward_Image[arrayPos].gameObject.SetActive(true);
            _Quest.Quest_Reward_Count[arrayPos].gameObject.SetActive(true);

            ++arrayPos;
            if (arrayPos > 2)
                return;
            
        }
        if (TableManager.GetQuestReward(QuestIndex).Reward_Cash > 0)
        {
            _Quest.Quest_Reward_Image[arrayPos].atlas = Spr_RewardCrystal.atlas;
            _Quest.Quest_Reward_Image[arrayPos].spriteName = Spr_RewardCrystal.spriteName;
            _Quest.Quest_Reward_Image[arrayPos].transform.localScale = new Vector3(32f, 30f, 1f);
            _Quest.Quest_Reward_Count[arrayPos].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(QuestIndex).Reward_Cash);

            _Quest.Quest_Reward_Image[arrayPos].gameObject.SetActive(true);
            _Quest.Quest_Reward_Count[arrayPos].gameObject.SetActive(true);

            ++arrayPos;
            if (arrayPos > 2)
                return;
            
        }
        // Item rewards show the count with a leading "*" rather than the formatted number, so "*3"
        // never equals "0" and the slot stays visible.
        if (TableManager.GetQuestReward(QuestIndex).Reward_Item > 0)
        {
            int itemIndex = TableManager.GetQuestReward(QuestIndex).Reward_Item;

            // If the item is missing from the table, the slot keeps its earlier atlas and sprite
            // but still shows the count.
            if (TableManager.GetItemBase(itemIndex) != null)
            {
                _Quest.Quest_Reward_Image[arrayPos].atlas = BundleResources.Load("Atlases/" + TableManager.GetItemBase(itemIndex).AtlasName, typeof(UIAtlas)) as UIAtlas;
                _Quest.Quest_Reward_Image[arrayPos].spriteName = TableManager.GetItemBase(itemIndex).SpriteName;
            }

            _Quest.Quest_Reward_Image[arrayPos].transform.localScale = new Vector3(32f, 32f, 1f);
            _Quest.Quest_Reward_Count[arrayPos].text = "*" + TableManager.GetQuestReward(QuestIndex).Reward_Item_Count.ToString();

            _Quest.Quest_Reward_Image[arrayPos].gameObject.SetActive(true);
            _Quest.Quest_Reward_Count[arrayPos].gameObject.SetActive(true);

            ++arrayPos;
            if (arrayPos > 2)
                return;
        }

        // Unfilled slots still read "0" from the reset above and are hidden here.
        if (_Quest.Quest_Reward_Count[0].text == "0")
        {
            _Quest.Quest_Reward_Image[0].gameObject.SetActive(false);
            _Quest.Quest_Reward_Count[0].gameObject.SetActive(false);
        }

        if (_Quest.Quest_Reward_Count[1].text == "0")
        {
            _Quest.Quest_Reward_Image[1].gameObject.SetActive(false);
            _Quest.Quest_Reward_Count[1].gameObject.SetActive(false);
        }
        if (_Quest.Quest_Reward_Count[2].text == "0")
        {
            _Quest.Quest_Reward_Image[2].gameObject.SetActive(false);
            _Quest.Quest_Reward_Count[2].gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Called by a row's button through UIButtonMessage. The row view sits on the button's parent,
    /// so it fails quietly if the hierarchy is different.
    /// </summary>
    public void SelectQuestBtn(GameObject btn)
    {
        // The row view is looked up on the button's parent, which is how SetObject arranges the
        // prefab.
        SelectQuestListItem = btn.transform.parent.GetComponent<QuestListItemView>();

        if (SelectQuestListItem != null)
        {
            SettingQuestInfoWindow(SelectQuestListItem);
            OnQuestInfoWindow();

            SettingQuestRewardWindow(SelectQuestListItem);

            AllQuestItemOffSelect();
            SelectQuestListItem.OnSelect();
        }
    }

    /// <summary>
    /// Clears the highlight on every cached row before the new selection is marked.
    /// </summary>
    public void AllQuestItemOffSelect()
    {
        if (GridQuestItems != null)
        {
            foreach (KeyValuePair<int, GameObject> go in GridQuestItems)
            {
                go.Value.GetComponent<QuestListItemView>().OffSelect();
            }
        }
    }

    /// <summary>
    /// Fills the info window for one row: name, description, image, progress text, state badges and
    /// the three reward slots. Reward images and counts are copied from the row, so the row must
    /// have been filled by SetObject first.
    /// </summary>
    void SettingQuestInfoWindow(QuestListItemView _Quest)
    {
        SelectMyQuestInfo = null;
        SelectMyQuestInfo = _Quest.Quest_QuestInfo;

        Quest_Info_Name.text = TableManager.GetQuestName(_Quest.QuestIndex);
        Quest_Info_Story.text = TableManager.GetQuestDesc(_Quest.QuestIndex);


        // Reads QuestBase.map directly by index, without the null check that SetObject does
        // through TableManager.
        TownMaster.Instance.SetSpriteImage(ref Quest_Info_Image, TBL.WD_Quest.QuestBase.map[_Quest.QuestIndex].SpriteName, TBL.WD_Quest.QuestBase.map[_Quest.QuestIndex].AtlasName);
        
        Quest_Info_Need_1.text = string.Empty;

        //진행사항
        
        StringBuilder sb = new StringBuilder();

        int descriptIndex = TableManager.GetQuestScript(_Quest.QuestIndex).QuestConditionDescription_Index;

        sb.Append(TableManager.GetQuestDescByDescriptIndex(descriptIndex));
        sb.Append("\n");

        // Progress starts from the server's count; the table's AllCount is the target.
        int currentCount = SelectMyQuestInfo.m_ValueCount;
        int allCount = TableManager.GetQuestCondition(_Quest.QuestIndex).AllCount;


        //레벨업 퀘스트 체크
        TBL.WD_Quest.QuestCondition.Values kQuestCondition = TableManager.GetQuestCondition(_Quest.QuestIndex);
        // For level quests the count is replaced by 0 when the user level has reached AllCount and
        // by 1 otherwise. Example: AllCount 10 and level 12 give 0.
        if (kQuestCondition.QuestType.CompareTo(WD_Define.QUEST_CONDITION.QT_USER_LEVEL_AMOUNT.ToString()) == 0)
        {
            if (UserDataManager.Instance.GetLevel() >= allCount)
            {
                currentCount = 0;
            }
            else
            {
                currentCount = 1;
            }                       
        }

        //-- 퀘스트 40000하고 250000에 달성목표 누락이 있어 보정
        if (allCount < currentCount)
            currentCount = allCount;

        // The text uses NGUI color tags: white brackets and a green slash. A completed quest shows
        // AllCount on both sides, e.g. "(5/5)"; others show the clamped count, e.g. "(3/5)".
        if (_Quest.Quest_State == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
        {
            sb.Append("[ffffff]");
            sb.Append("(");
            sb.Append(allCount.ToString());
            sb.Append("[00ff00]");
            sb.Append("/");
            sb.Append(allCount.ToString());
            sb.Append("[ffffff]");
            sb.Append(")");
        }
        else
        {
            sb.Append("[ffffff]");
            sb.Append("(");
            sb.Append(currentCount.ToString());
            sb.Append("[00ff00]");
            sb.Append("/");
            sb.Append(allCount.ToString());
            sb.Append("[ffffff]");
            sb.Append(")");
        }

        Quest_Info_Need_1.text = sb.ToString();


        // The window's badges mirror the row's, so the row has to be up to date first.
        if (_Quest.Quest_State_Img_Done.gameObject.activeSelf)
            Quest_Info_State_Img_Done.gameObject.SetActive(true);
        else
            Quest_Info_State_Img_Done.gameObject.SetActive(false);

        if (_Quest.Quest_State_Img_New.gameObject.activeSelf)
            Quest_Info_State_Img_New.gameObject.SetActive(true);
        else
            Quest_Info_State_Img_New.gameObject.SetActive(false);


        
        Quest_Info_Reward_Image[0].gameObject.SetActive(false);
        Quest_Info_Reward_Image[1].gameObject.SetActive(false);
        Quest_Info_Reward_Image[2].gameObject.SetActive(false);

        Quest_Info_Reward_Count[0].gameObject.SetActive(false);
        Quest_Info_Reward_Count[1].gameObject.SetActive(false);
        Quest_Info_Reward_Count[2].gameObject.SetActive(false);
        
        // Copies atlas, sprite and count from the row's slots rather than reading the reward table
        // again.
        Quest_Info_Reward_Image[0].atlas = _Quest.Quest_Reward_Image[0].atlas;
        Quest_Info_Reward_Image[0].spriteName = _Quest.Quest_Reward_Image[0].spriteName;
        Quest_Info_Reward_Count[0].text = _Quest.Quest_Reward_Count[0].text;
        
        Quest_Info_Reward_Image[1].atlas = _Quest.Quest_Reward_Image[1].atlas;
        Quest_Info_Reward_Image[1].spriteName = _Quest.Quest_Reward_Image[1].spriteName;
        Quest_Info_Reward_Count[1].text = _Quest.Quest_Reward_Count[1].text;
        
        Quest_Info_Reward_Image[2].atlas = _Quest.Quest_Reward_Image[2].atlas;
        Quest_Info_Reward_Image[2].spriteName = _Quest.Quest_Reward_Image[2].spriteName;
        Quest_Info_Reward_Count[2].text = _Quest.Quest_Reward_Count[2].text;


        // Completed quests disable the link button, so GoToLink is only offered for unfinished
        // quests.
        if (_Quest.Quest_State == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
            Quest_Info_Btn_Link.isEnabled = false;
        else Quest_Info_Btn_Link.isEnabled = true;

    }

    //-- 진행중 퀘스트 보상 동일
    public void GoToLink() 
    {
        // Sends the player to the place set by the row's link type and building index; it does
        // nothing if no row is selected.
        if (SelectQuestListItem != null)
        {
            TownMaster.Instance.GoToLink(SelectQuestListItem.LinkType, SelectQuestListItem.mCondition.BuildingIndex);
        }
    }

    /// <summary>
    /// Selects the row behind the claim button, then checks each reward type against the user's
    /// matching GetRemain value. The first shortfall opens a notice and stops. Only when every
    /// check passes is the claim sent to QuestManager.
    /// </summary>
    public void GetReward(GameObject Btn)
    {
        SelectQuestListItem = Btn.transform.parent.GetComponent<QuestListItemView>();

        if (SelectQuestListItem != null)
        {
            SettingQuestInfoWindow(SelectQuestListItem);
            OnQuestInfoWindow();

            SettingQuestRewardWindow(SelectQuestListItem);

            AllQuestItemOffSelect();
            SelectQuestListItem.OnSelect();
        }


        // Non-positive indexes are not sent to the server.
        if (SelectMyQuestInfo.m_QuestIndex <= 0)
            return;

        //-- 팝업판 노티스 추가(돈/크리스탈 부족 시)
        //돈 부족
        if (TableManager.GetQuestReward(SelectMyQuestInfo.m_QuestIndex).Reward_Gold != -1)
        {
            // A reward field of -1 means the quest has none of that type and skips the check.
            // Example: Reward_Gold 500 with GetRemainGold 300 opens the notice.
            if (UserDataManager.Instance.GetRemainGold() < TableManager.GetQuestReward(SelectMyQuestInfo.m_QuestIndex).Reward_Gold)
            {
                OnNoticeWindow(TableManager.GetETCString(350002214), TableManager.GetETCString(350002215));
                return;
            }
        }

        //영혼석 부족
        if (TableManager.GetQuestReward(SelectMyQuestInfo.m_QuestIndex).Reward_ManaStone != -1)
        {
            if (UserDataManager.Instance.GetRemainManaStone() < TableManager.GetQuestReward(SelectMyQuestInfo.m_QuestIndex).Reward_ManaStone)
            {
                OnNoticeWindow(TableManager.GetETCString(350002214), TableManager.GetETCString(350002215));                
                return;
            }
        }

        //마나석 부족
        if (TableManager.GetQuestReward(SelectMyQuestInfo.m_QuestIndex).Reward_Soul != -1)
        {
            if (UserDataManager.Instance.GetRemainSoul() < TableManager.GetQuestReward(SelectMyQuestInfo.m_QuestIndex).Reward_Soul)
            {
                OnNoticeWindow(TableManager.GetETCString(350002214), TableManager.GetETCString(350002215));
                return;
            }
        }

        //크리스탈 부족        
        if (TableManager.GetQuestReward(SelectMyQuestInfo.m_QuestIndex).Reward_Cash != -1)
        {
            // Cash shortfalls use TownMaster's generic notice instead of this screen's notice
            // window.
            if (UserDataManager.Instance.GetRemainCash() < TableManager.GetQuestReward(SelectMyQuestInfo.m_QuestIndex).Reward_Cash)
            {                
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001518));
                return;
            }
        }

        //아이템 부족
        //<노티스> 보상 획득시 소지할 수 있는 가방 한도를 초과할 경우 이테스트로 수령불가하다고 팝업을 띄웁니다.(기획서 98p)
        if (TableManager.GetQuestReward(SelectMyQuestInfo.m_QuestIndex).Reward_Item != -1)
        {
            // Any item reward needs at least one free unit from GetRemainItem, whatever the item
            // count.
            if (UserDataManager.Instance.GetRemainItem() < 1)
            {
                OnWarningWindow(TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
                return;
            }
        }

        // QuestManager sends the request; its result comes back through OnRewardedQuest.
        if (SelectMyQuestInfo != null)
        {
            QuestManager.Instance.ReqRewardQuest(SelectMyQuestInfo); // 보상 획득 요청. 획득시 퀘스트 제거.
        }
        
    
    }

    /// <summary>
    /// Sends the claim with none of GetReward's checks and closes the notice window first. It is
    /// meant for a notice's confirm action.
    /// </summary>
    public void GetItemForce()
    {
        if (SelectMyQuestInfo != null)
        {
            OffNoticeWindow();
            QuestManager.Instance.ReqRewardQuest(SelectMyQuestInfo);
        }
    }

    public void DoInstantComplete(GameObject btn)
    {
    }
    
    /// <summary>
    /// Builds the reward result window for a row. It repeats the progress text logic of
    /// SettingQuestInfoWindow and reads the reward table again for up to three slots.
    /// CheckRewardRewardQuest then sets slot visibility and layout.
    /// </summary>
    void SettingQuestRewardWindow(QuestListItemView _Quest)
    {
        Quest_Reward_Name.text = _Quest.Quest_Name.text;

        TownMaster.Instance.SetSpriteImage(ref Quest_Reward_Image, TableManager.GetQuestBase(_Quest.QuestIndex).SpriteName, TableManager.GetQuestBase(_Quest.QuestIndex).AtlasName);
        

        Quest_Reward_Need_1.text = string.Empty;

        //진행사항
        StringBuilder sb = new StringBuilder();

        int descriptIndex = TableManager.GetQuestScript(_Quest.QuestIndex).QuestConditionDescription_Index;

        sb.Append(TableManager.GetQuestDescByDescriptIndex(descriptIndex));
        sb.Append("\n");

        // Uses SelectMyQuestInfo for the count, so this expects the info window to have been set
        // for the same row.
        int currentCount = SelectMyQuestInfo.m_ValueCount;
        int allCount = TableManager.GetQuestCondition(_Quest.QuestIndex).AllCount;


        //레벨업 퀘스트 체크
        TBL.WD_Quest.QuestCondition.Values kQuestCondition = TableManager.GetQuestCondition(_Quest.QuestIndex);
        if (kQuestCondition.QuestType.CompareTo(WD_Define.QUEST_CONDITION.QT_USER_LEVEL_AMOUNT.ToString()) == 0)
        {
            if (UserDataManager.Instance.GetLevel() >= allCount)
            {
                currentCount = 0;
            }
            else
            {
                currentCount = 1;
            }
        }

        //-- 퀘스트 40000하고 250000에 달성목표 누락이 있어 보정
        if (allCount < currentCount)
            currentCount = allCount;

        if (_Quest.Quest_State == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
        {
            sb.Append("[ffffff]");
            sb.Append("(");
            sb.Append(allCount.ToString());
            sb.Append("[00ff00]");
            sb.Append("/");
            sb.Append(allCount.ToString());
            sb.Append("[ffffff]");
            sb.Append(")");
        }
        else
        {
            sb.Append("[ffffff]");
            sb.Append("(");
            sb.Append(currentCount.ToString());
            sb.Append("[00ff00]");
            sb.Append("/");
            sb.Append(allCount.ToString());
            sb.Append("[ffffff]");
            sb.Append(")");
        }

        Quest_Reward_Need_1.text = sb.ToString();


        // Resets the counts to "0" before filling. Unlike the row version, slot images are not
        // touched until a reward claims them.
        Quest_Reward_Reward_Count[0].text = "0";
        Quest_Reward_Reward_Count[1].text = "0";
        Quest_Reward_Reward_Count[2].text = "0";

        int arrayPos = 0;
        int questIndex = _Quest.QuestIndex;

        //--이미지 설정법 수정(ImageCopy) 0,1,2 모두 수정
        if (TableManager.GetQuestReward(questIndex).Reward_Gold > 0)
        {
            Quest_Reward_Reward_Image[arrayPos].atlas = Spr_RewardGold.atlas;
            Quest_Reward_Reward_Image[arrayPos].spriteName = Spr_RewardGold.spriteName;
            Quest_Reward_Reward_Count[arrayPos].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(questIndex).Reward_Gold);

            ++arrayPos;
        }

        if (TableManager.GetQuestReward(questIndex).Reward_ManaStone > 0)
        {
            Quest_Reward_Reward_Image[arrayPos].atlas = Spr_RewardManaStone.atlas;
            Quest_Reward_Reward_Image[arrayPos].spriteName = Spr_RewardManaStone.spriteName;
            Quest_Reward_Reward_Count[arrayPos].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(questIndex).Reward_ManaStone);

            ++arrayPos;
            // If all three slots are taken, the layout step runs and the remaining reward types
            // are skipped.
            if (arrayPos > 2)
            {
                CheckRewardRewardQuest();
                return;
            }
        }
        if (TableManager.GetQuestReward(questIndex).Reward_Soul > 0)
        {
            Quest_Reward_Reward_Image[arrayPos].atlas = Spr_Soul.atlas;
            Quest_Reward_Reward_Image[arrayPos].spriteName = Spr_Soul.spriteName;
            Quest_Reward_Reward_Count[arrayPos].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(questIndex).Reward_Soul);

            ++arrayPos;
            if(arrayPos > 2)
            {
                CheckRewardRewardQuest();
                return;
            }
        }
        if (TableManager.GetQuestReward(questIndex).Reward_Cash  > 0)
        {
            Quest_Reward_Reward_Image[arrayPos].atlas = Spr_RewardCrystal.atlas;
            Quest_Reward_Reward_Image[arrayPos].spriteName = Spr_RewardCrystal.spriteName;
            Quest_Reward_Reward_Count[arrayPos].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(questIndex).Reward_Cash);

            ++arrayPos;
            if (arrayPos > 2)
            {
                CheckRewardRewardQuest();
                return;
            }
        }
        if (TableManager.GetQuestReward(questIndex).Reward_Item > 0)
        {
            int itemIndex = TableManager.GetQuestReward(questIndex).Reward_Item;

            Quest_Reward_Reward_Image[arrayPos].atlas = BundleResources.Load("Atlases/" + TableManager.GetItemBase(itemIndex).AtlasName, typeof(UIAtlas)) as UIAtlas;
            Quest_Reward_Reward_Image[arrayPos].spriteName = TableManager.GetItemBase(itemIndex).SpriteName;
            Quest_Reward_Reward_Count[arrayPos].text = "*" + TableManager.GetQuestReward(questIndex).Reward_Item_Count.ToString();

            ++arrayPos;
            if (arrayPos > 2)
            {
                CheckRewardRewardQuest();
                return;
            }
        }

        // With fewer than three rewards, the loop ends here and the layout step still runs.
        CheckRewardRewardQuest();

    }



    /// <summary>
    /// Shows or hides the reward window's three slots according to the info window's count labels.
    /// It then places slots 0 and 1 side by side when both are shown, or slot 0 alone in the
    /// center. Slot 2 keeps its position.
    /// </summary>
    private void CheckRewardRewardQuest()
    {
        if (Quest_Info_Reward_Count[0].text == "0")
        {
            Quest_Reward_Reward_Image[0].gameObject.SetActive(false);
            Quest_Reward_Reward_Count[0].gameObject.SetActive(false);
        }
        else
        {
            Quest_Reward_Reward_Image[0].gameObject.SetActive(true);
            Quest_Reward_Reward_Count[0].gameObject.SetActive(true);
        }

        if (Quest_Info_Reward_Count[1].text == "0")
        {
            Quest_Reward_Reward_Image[1].gameObject.SetActive(false);
            Quest_Reward_Reward_Count[1].gameObject.SetActive(false);
        }
        else
        {
            Quest_Reward_Reward_Image[1].gameObject.SetActive(true);
            Quest_Reward_Reward_Count[1].gameObject.SetActive(true);
        }

        if (Quest_Info_Reward_Count[2].text == "0")
        {
            Quest_Reward_Reward_Image[2].gameObject.SetActive(false);
            Quest_Reward_Reward_Count[2].gameObject.SetActive(false);
        }
        else
        {
            Quest_Reward_Reward_Image[2].gameObject.SetActive(true);
            Quest_Reward_Reward_Count[2].gameObject.SetActive(true);
        }


        // The two-column positions are used only when slots 0 and 1 are both active; otherwise
        // slot 0 moves to the centered position.
        if (Quest_Reward_Reward_Image[0].gameObject.activeSelf == true && Quest_Reward_Reward_Image[1].gameObject.activeSelf == true)
        {
            Quest_Reward_Reward_Image[0].transform.localPosition = new Vector3(-127f, -150f, -10f);
            Quest_Reward_Reward_Count[0].transform.localPosition = new Vector3(-50f, -150f, -10f);
            Quest_Reward_Reward_Image[1].transform.localPosition = new Vector3(25f, -150f, -10f);
            Quest_Reward_Reward_Count[1].transform.localPosition = new Vector3(101f, -150f, -10f);

        }
        else
        {
            Quest_Reward_Reward_Image[0].transform.localPosition = new Vector3(-45f, -150f, -10f);
            Quest_Reward_Reward_Count[0].transform.localPosition = new Vector3(35f, -150f, -10f);
        }
    }

    /// <summary>
    /// Finishes a quest claim: reselects the first quest, closes the reward window and checks for a
    /// level-up.
    /// </summary>
    public void CompleteReward()
    {
        SetFirstQuest();

        OffQuestRewardWindow();

        // The level computed from current experience is compared with the stored level. If it is
        // higher, the view changes to the town menu and a level-up request check starts.
        short level = TableManager.GetUserLevelByExp(UserDataManager.Instance.MyDataInfo.m_nExp);
        if (UserDataManager.Instance.MyDataInfo.m_wLevel < level)
        {
            TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
            UserDataManager.Instance.LevelUpRequestCheck();
        }            


    }

    #region NoticeWindow

    /// <summary>
    /// Shows this screen's notice window with the given texts and registers "OffNoticeWindow" with
    /// the back button. Nothing happens when the window object is unassigned.
    /// </summary>
    public void OnNoticeWindow(string Title, string Msg)
    {
        if (Obj_NoticeWindow != null)
        {
            Label_NoticeTitle.text = Title;
            Label_NoticeMsg.text = Msg;

            Obj_NoticeWindow.SetActive(true);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "OffNoticeWindow");
        }
    }


    public void OffNoticeWindow()
    {
        if (Obj_NoticeWindow != null)
            Obj_NoticeWindow.SetActive(false);
    }

    #endregion


    #region NoticeWindow
    /// <summary>
    /// Works like OnNoticeWindow for the warning window, with "OffWarningWindow" as the back
    /// message.
    /// </summary>
    public void OnWarningWindow(string Title, string Msg)
    {
        if (Obj_WarningWindow != null)
        {
            Label_WarningTitle.text = Title;
            Label_WarningMsg.text = Msg;

            Obj_WarningWindow.SetActive(true);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "OffWarningWindow");
        }
    }


    public void OffWarningWindow()
    {
        if (Obj_WarningWindow != null)
            Obj_WarningWindow.SetActive(false);
    }
    #endregion



    /// <summary>
    /// Jumps from a quest guide entry to its row in the quest tab. The guide view must be the
    /// button's parent.
    /// </summary>
    public void GoQuest(GameObject Btn)
    {
        QuestGuideView QuestItem = Btn.transform.parent.GetComponent<QuestGuideView>();

        if(QuestItem != null)
        {
            // IsGoLink is set before ChangeView, so any tab setup that runs during the view change
            // skips auto-selecting the first quest.
            IsGoLink = true;


            TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Quest);

            // Finds the row by the guide's quest index. If no row matches, IsGoLink stays true,
            // and later list builds also skip auto-selection until a jump succeeds.
            SelectQuestListItem = GetSelectQuest(QuestItem.HaveQuestInfo);

            if(SelectQuestListItem != null)
            {
                SettingQuestInfoWindow(SelectQuestListItem);

                SelectQuestListItem.OnSelect();

                // Clears both guide flags and IsGoLink only after the row has been selected.
                IsStartQuestHave = false;
                IsEndQuestHave = false;

                IsGoLink = false;

            }
            
        }

        
    }





    #region Achievement

    /// <summary>
    /// The six On/Off methods below set the per-tab "new" badges. Each checks for an unassigned
    /// object, so a missing badge does not fail.
    /// </summary>
    public void OnNewMission()
    {
        if (Obj_Mission_New != null)
            Obj_Mission_New.SetActive(true);
    }

    public void OffNewMission()
    {
        if (Obj_Mission_New != null)
            Obj_Mission_New.SetActive(false);
    }

    public void OnNewQuest()
    {
        if (Obj_Quest_New != null)
            Obj_Quest_New.SetActive(true);
    }

    public void OffNewQuest()
    {
        if (Obj_Quest_New != null)
            Obj_Quest_New.SetActive(false);
    }

    public void OnNewAchievements()
    {
        if (Obj_Achievements_New != null)
            Obj_Achievements_New.SetActive(true);
    }

    public void OffNewAchievements()
    {
        if (Obj_Achievements_New != null)
            Obj_Achievements_New.SetActive(false);
    }


    //탭 메뉴 시작
    public void SelectTap_Mission()
    {
        // Entering the mission tab registers the five mission callbacks. OnRewardedMission and the
        // effect handlers then rebuild this tab.
        QuestManager.Instance.onCompleteMission = OnCompleteMission;
        QuestManager.Instance.onRewardedMission = OnRewardedMission;
        QuestManager.Instance.onMissionEffect = OnMissionEffect;
        QuestManager.Instance.onMissionEffectItem = OnMissionEffectItem;
        QuestManager.Instance.onMissionEffectHero = OnMissionEffectHero;

        // Reset here because OnAddMission counts rewarded daily missions from zero during the
        // rebuild.
        dayProgress = 0;

        //일일 미션을 처음 접속 했을 떄 업데이트 한다.
        if(IsCheckMissionListRequest())
        {
            RequestReMissionList();
        }
        else if (QuestManager.Instance.MyQuestList_Mission.Count > 0)
        {
            SettingMissionList();
        }
        else
        {
            RequestReMissionList();
        }

        // The tab checkbox and area objects are switched whichever way the mission list got
        // loaded. A server request fills the grid later, when its reply arrives.
        if (CheckBox_Mission != null)
            CheckBox_Mission.isChecked = true;
        if (Obj_MissionArea != null)
            Obj_MissionArea.SetActive(true);
        if (Obj_QuestArea != null)
            Obj_QuestArea.SetActive(false);
        if (Obj_AchievementsArea != null)
            Obj_AchievementsArea.SetActive(false);
    }


    /// <summary>
    /// Opens the quest tab: clears popups, re-registers the quest callbacks that UIOff removed,
    /// rebuilds rows, restores the scroll position and marks the quest list as confirmed in
    /// QuestManager.
    /// </summary>
    public void SelectTap_Quest()
    {

        if (CheckBox_Quest != null)
            CheckBox_Quest.isChecked = true;

        QuestInitView();

        // UIOff cleared these, so reopening the tab has to assign them again before any quest
        // event arrives.
        QuestManager.Instance.onAddQuest = OnAddQuest;
        QuestManager.Instance.onRewardedQuest = OnRewardedQuest;
        QuestManager.Instance.onCompleteQuest = OnCompleteQuest;

        //퀘스트 리스트 설정
        SettingQuestList();

        // SaveQuestListPos stores the position only on its first call, so RepositionList can then
        // restore it.
        SaveQuestListPos();
        RepositionList();


        IsViewing = true;
        // IsViewing turns on the per-frame grid layout and countdown in LateUpdate.
        QuestManager.Instance.IsConfirmQuestList = true;


        if (Obj_MissionArea != null)
            Obj_MissionArea.SetActive(false);
        if (Obj_QuestArea != null)
            Obj_QuestArea.SetActive(true);
        if (Obj_AchievementsArea != null)
            Obj_AchievementsArea.SetActive(false);

        //게임 실행한 후 
        if (IsGoLink == false)
            SetFirstQuest();
    }

    /// <summary>
    /// Opens the challenge tab. It registers challenge callbacks, rebuilds the grid, collects
    /// achievement codes, restores the scroll position and shows the platform icon.
    /// </summary>
    public void SelectTap_Achievements()
    {

        QuestManager.Instance.onRewardedChallenge = OnRewardedChallenge;
        QuestManager.Instance.onAddChallenge = OnAddChallenge;
        QuestManager.Instance.onCompleteChallenge = OnCompleteChallenge;

        //미션 리스트 설정.
        SettingChallengeList();
        
        // The position is saved after the rebuild, on the first call only, and restored by
        // RepositionChallengeList right after.
        SaveListPos();
        PickOutAchievement();
        
        RepositionChallengeList();

        // On Android the Google icon shows only while connected to Google Play; on iPhone the iOS
        // icon shows; other platforms show neither.
        if (Application.platform == RuntimePlatform.Android)
        {
            IOSIcon.enabled = false;

            if (NFreeSDKManager.Instance.IsConnectGooglePlay() == true)
                GPGSIcon.enabled = true;
            else
                GPGSIcon.enabled = false;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GPGSIcon.enabled = false;
            IOSIcon.enabled = true;
        }
        else
        {
            GPGSIcon.enabled = false;
            IOSIcon.enabled = false;
        }
            

        if (CheckBox_Achievements != null)
            CheckBox_Achievements.isChecked = true;
        
        if (Obj_MissionArea != null)
            Obj_MissionArea.SetActive(false);
        if (Obj_QuestArea != null)
            Obj_QuestArea.SetActive(false);
        if (Obj_AchievementsArea != null)
            Obj_AchievementsArea.SetActive(true);
    }

    /// <summary>
    /// Turns the mission badge on if any mission in MyQuestList_Mission is completed but not yet
    /// rewarded.
    /// </summary>
    public void CheckNewMission()
    {
        OffNewMission();

        foreach (MyQuestInfo kInfo in QuestManager.Instance.MyQuestList_Mission)
        {
            if (kInfo.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
            {
                OnNewMission();
                return;
            }
        }
    }

    /// <summary>
    /// Refreshes all three badges from QuestManager's lists.
    /// </summary>
    public void CheckCompleteQuest()
    {
        CheckNewQuest();
        CheckNewMission();
        CheckNewChallenge();
    }

    public void CheckNewQuest()
    {
        OffNewQuest();

        foreach (MyQuestInfo kInfo in QuestManager.Instance.MyQuestList_Normal)
        {
            if (kInfo.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
            {
                OnNewQuest();
                return;
            }
        }

    }

    public void CheckNewChallenge()
    {
        OffNewAchievements();

        foreach (MyQuestInfo kInfo in QuestManager.Instance.MyQuestList_Challenge)
        {
            if (kInfo.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
            {
                OnNewAchievements();
                return;
            }
        }
    }

    /// <summary>
    /// Rebuilds the challenge grid from MyQuestList_Challenge. Old rows, the badge, the caches and
    /// TotalViewList are cleared first, so each call starts from scratch.
    /// </summary>
    private void SettingChallengeList()
    {
        int rewardCount = 0;
        TownMaster.Instance.DeleteGridList(ChallengeListGrid);
        OffNewAchievements();

        GridIChallengetems.Clear();
        TotalViewList.Clear();

        // Every entry goes through OnAddChallenge; AddTotalChallenge drops rewarded ones unless
        // they are the last step.
        foreach (MyQuestInfo kInfo in QuestManager.Instance.MyQuestList_Challenge)
        {
            if (kInfo.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED)
            {
                rewardCount += 1;
            }
            OnAddChallenge(kInfo);
        }

        
    }

    /// <summary>
    /// On success, the reward window is built from SelectMyChallengeInfo, which GetChallengeReward
    /// set. The notice popup is closed, and the list and user header are refreshed.
    /// </summary>
    private void OnRewardedChallenge(int QuestIndex, int iErrorCode)
    {
        if (iErrorCode == 0)
        {
            SettingChallengeRewardWindow(SelectMyChallengeInfo);
            OnChallengeRewardWindow();
            OffChallengeNoticeWindow();
            SettingChallengeList();

            UserDataSetting();
        }
    }

    /// <summary>
    /// Registers "OffChallengeRewardWindow" with the back button while the reward window is open.
    /// </summary>
    public void OnChallengeRewardWindow()
    {
        if (ChallengeRewardWindow != null)
        {
            ChallengeRewardWindow.SetActive(true);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "OffChallengeRewardWindow");
        }
    }

    public void OffChallengeRewardWindow()
    {
        if (ChallengeRewardWindow != null)
        {
            ChallengeRewardWindow.SetActive(false);
        }
    }

    /// <summary>
    /// QuestManager's add callback goes straight to AddTotalChallenge.
    /// </summary>
    public void OnAddChallenge(MyQuestInfo kInfo)
    {
        AddTotalChallenge(kInfo);
    }



    //----------------
    //총 미션
    public void AddTotalChallenge(MyQuestInfo kInfo)
    {
        // Creates one challenge row. A rewarded challenge is shown only if it is the last step, as
        // a cleared board. Otherwise the row shows progress and, on mobile, reports the percentage
        // to the platform achievement service.
        QuestInfo kQuestInfo = kInfo.mQuestInfo;

        //보상받은 업적은 리스트에 보여주지 않는다.
        if (kQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED && IsLastChallenge(kInfo) == false)
            return;

        // Unlike quest rows, challenge rows are not cached by index. Adding the same challenge
        // twice gives two rows unless the list is rebuilt.
        GameObject newQuestGO = Instantiate(ChallengeListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;

        ChallengeListView itemView = newQuestGO.GetComponent<ChallengeListView>();


        itemView.Challenge_QuestInfo = kInfo.mQuestInfo;
        itemView.Challenge_Name.text = TableManager.GetQuestName(kQuestInfo.m_QuestIndex);
        itemView.Challenge_Desc.text = TableManager.GetQuestDesc(kQuestInfo.m_QuestIndex);



        // The prefix puts completed challenges ("0_") ahead of the others ("1_") when rows are
        // ordered by name. Completed rows also raise the tab badge.
        string UICheckCode = string.Empty;

        //-- 미션 NEW 표시는 1개만(Complete 우선)
        if (kQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
        {
            UICheckCode = "0_";
            OnNewAchievements();
        }
        else
        {
            UICheckCode = "1_";
        }


        //최종 클리어의 경우
        //[버튼] '보상받기'가 아닌 '최종 클리어'로 바뀌며 보드 자체가 비활성화됩니다.        
        if (kQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED && IsLastChallenge(kInfo) == true)
        {
            itemView.Challenge_Btn_GetReward.gameObject.SetActive(false);
            itemView.Challenge_ClearLabel.gameObject.SetActive(true);

            itemView.Challenge_RewardObject.SetActive(false);

            itemView.SettingAllChallengeLevel(kQuestInfo.m_QuestIndex);
        }
        else
        {
            //UI 설정 체크 체크
            itemView.SettingProressBar(kInfo);

            // 게임서비스 체크
            string leaderBoardTitle = string.Empty;
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                // A leaderboard code of "-1" means the challenge has no platform achievement.
                leaderBoardTitle = TableManager.GetQuestLeaderBoardCode(kQuestInfo.m_QuestIndex);

                if (leaderBoardTitle != "-1")
                {
                    if (kQuestInfo.m_ValueCount != TableManager.GetQuestChallengeCondition(kQuestInfo.m_QuestIndex).AllCount)
                    {
                        // Example: 3 of 10 gives 30 percent. Values above 100 are capped, and
                        // values that truncate to 0 are not reported, so 0.5 percent is skipped.
                        float questPercent = (float)kQuestInfo.m_ValueCount / (float)TableManager.GetQuestChallengeCondition(kQuestInfo.m_QuestIndex).AllCount;
                        questPercent *= 100f;

                        if (questPercent > 100f)
                            questPercent = 100f;

                        if ((int)questPercent > 0)
                        {
                            GPGS.ReportAchievement(leaderBoardTitle, questPercent);
                        }
                    }
                }
            }
        }

        itemView.SettingChallengeRewardField(kQuestInfo.m_QuestIndex);
        string forricNumber = "00000000";
        // Percent of progress truncated to an integer. Example: 5 of 10 gives 50.
        int questPercentRatio = (int)((float)kInfo.mQuestInfo.m_ValueCount / (float)TableManager.GetQuestChallengeCondition(kInfo.mQuestInfo.m_QuestIndex).AllCount * 100f);

        // Subtracting from 9000000 makes higher progress give a smaller number, so
        // better-progressed rows sort first within a prefix group. Example: 50 percent gives
        // 8999950.
        questPercentRatio = 9000000 - questPercentRatio;
        questPercentRatio.ToString(forricNumber);

        // The prefix and zeros become a custom numeric format. For "1_00000000", 8999950 renders
        // as "1_08999950". For "0_00000000" the leading 0 is also a digit placeholder, giving
        // "0_08999950".
        string temCode = UICheckCode + forricNumber;
        itemView.name = questPercentRatio.ToString(temCode);


        // The reward button's message is aimed at this controller; rows without a button are left
        // alone.
        if (this != null && this.gameObject != null && itemView != null && itemView.Challenge_Btn_GetReward != null )
        {
            UIButtonMessage _Msg = itemView.Challenge_Btn_GetReward.GetComponent<UIButtonMessage>();
            _Msg.target = this.gameObject;
        }

        // The row is parented under the challenge grid and its transform reset. Its UIPanel is
        // then removed, as done for quest rows.
        newQuestGO.transform.parent = ChallengeListGrid.transform;
        newQuestGO.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        newQuestGO.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (newQuestGO.GetComponent<UIPanel>() != null)
        {
            Destroy(newQuestGO.GetComponent<UIPanel>());
        }

        TotalViewList.Add(itemView);

        // Each added row repositions the grid at once instead of waiting for LateUpdate.
        ChallengeListGrid.repositionNow = true;
        ChallengeListGrid.Reposition();


    }


    /// <summary>
    /// Challenge completion only raises TownMaster's new-quest mark; the grid is not touched here.
    /// </summary>
    void OnCompleteChallenge(MyQuestInfo kInfo)
    {
        if(TownMaster.Instance != null)
            TownMaster.Instance.OnNewQuestMark();
    }

    /// <summary>
    /// True when the challenge's StepCount equals its MaxStepCount in the challenge table, which
    /// AddTotalChallenge treats as the final step.
    /// </summary>
    private bool IsLastChallenge(MyQuestInfo _info)
    {
        if (TBL.WD_Quest.QuestChallenge.map[_info.mQuestInfo.m_QuestIndex].StepCount == TBL.WD_Quest.QuestChallenge.map[_info.mQuestInfo.m_QuestIndex].MaxStepCount)
            return true;

        return false;
    }

    #endregion


    #region Achievement
    /// <summary>
    /// Like SaveQuestListPos, but for DPanel_Total with its own first-load flag.
    /// </summary>
    private void SaveListPos()
    {
        if (IsFirstLoad_Total == true)
        {
            if (DPanel_Total != null)
            {
                FirstListPosX_Total = DPanel_Total.transform.localPosition.x;
                FirstListPosY_Total = DPanel_Total.transform.localPosition.y;
            }


            IsFirstLoad_Total = false;
        }
    }

    /// <summary>
    /// Collects platform achievement codes for every challenge chain that has progressed. Completed
    /// or rewarded challenges count from themselves; others count from the challenge before them,
    /// when there is one.
    /// </summary>
    private void PickOutAchievement()
    {
        foreach (MyQuestInfo kInfo in QuestManager.Instance.MyQuestList_Challenge)
        {
            if (kInfo.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED
                || kInfo.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED)
            {
                // Completed and rewarded challenges include their own code as well as their
                // predecessors' codes.
                CalculateAchievementStep(kInfo.mQuestInfo.m_QuestIndex);
            }
            else if (TableManager.GetQuestBase(kInfo.mQuestInfo.m_QuestIndex).Need_PrevQuest_Index != -1)
            {
                // A challenge still in progress adds only the codes of earlier steps. One without
                // a previous quest adds nothing.
                CalculateAchievementStep(TableManager.GetQuestBase(kInfo.mQuestInfo.m_QuestIndex).Need_PrevQuest_Index);
            }

        }
    }


    /// <summary>
    /// Adds the leaderboard code of the given quest and of each predecessor reached through
    /// Need_PrevQuest_Index to MyAchievementList. Only Android and iPhone run it, and both branches
    /// do the same work. Example: chain C, B, A, where A has no predecessor: C's, B's and A's codes
    /// are added, skipping any "-1".
    /// </summary>
    private void CalculateAchievementStep(int questIndex)
    {
        int questStep = 0;

        if (Application.platform == RuntimePlatform.Android)
        {
            if (TableManager.GetQuestLeaderBoardCode(questIndex) != "-1")
            {
                QuestManager.Instance.MyAchievementList.Add(TableManager.GetQuestLeaderBoardCode(questIndex));
            }

            int tempQuest = questIndex;
            // The walk ends at a quest whose previous index is -1.
            while (TableManager.GetQuestBase(tempQuest).Need_PrevQuest_Index != -1)
            {
                if (TableManager.GetQuestLeaderBoardCode(TableManager.GetQuestBase(tempQuest).Need_PrevQuest_Index) != "-1")
                {
                    QuestManager.Instance.MyAchievementList.Add(TableManager.GetQuestLeaderBoardCode(TableManager.GetQuestBase(tempQuest).Need_PrevQuest_Index));
                }
                tempQuest = TableManager.GetQuestBase(tempQuest).Need_PrevQuest_Index;

                ++questStep;

                // Stops after 1001 steps, so a cycle in the table cannot loop forever.
                if (questStep > 1000)
                    break;
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (TableManager.GetQuestLeaderBoardCode(questIndex) != "-1")
            {
                QuestManager.Instance.MyAchievementList.Add(TableManager.GetQuestLeaderBoardCode(questIndex));
            }

            int tempQuest = questIndex;
            while (TableManager.GetQuestBase(tempQuest).Need_PrevQuest_Index != -1)
            {
                if (TableManager.GetQuestLeaderBoardCode(TableManager.GetQuestBase(tempQuest).Need_PrevQuest_Index) != "-1")
                {
                    QuestManager.Instance.MyAchievementList.Add(TableManager.GetQuestLeaderBoardCode(TableManager.GetQuestBase(tempQuest).Need_PrevQuest_Index));
                }
                tempQuest = TableManager.GetQuestBase(tempQuest).Need_PrevQuest_Index;

                ++questStep;

                if (questStep > 1000)
                    break;
            }
        }
    }

    /// <summary>
    /// Restores the saved scroll position of DPanel_Total; it does nothing while the panel is
    /// unassigned.
    /// </summary>
    private void RepositionChallengeList()
    {
        if (DPanel_Total != null)
        {
            TownMaster.Instance.InitDragPanel(ref DPanel_Total, FirstListPosX_Total, FirstListPosY_Total);
        }

    }
    #endregion


    #region Achievement Reward
    /// <summary>
    /// After a challenge reward, closes the window and runs the same level-up check as
    /// CompleteReward.
    /// </summary>
    public void CompleteChallengeReward()
    {
        OffChallengeRewardWindow();

        short level = TableManager.GetUserLevelByExp(UserDataManager.Instance.MyDataInfo.m_nExp);
        if (UserDataManager.Instance.MyDataInfo.m_wLevel < level)
        {
            TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
            UserDataManager.Instance.LevelUpRequestCheck();
        }
    }

    /// <summary>
    /// Same claim checks as GetReward but with challenge texts. Gold, mana stone and soul
    /// shortfalls open the shared popup, whose confirm calls GetRewardForce.
    /// </summary>
    public void GetChallengeReward(GameObject btn)
    {
        // The challenge comes from the row view on the button's parent. It is stored so that
        // OnRewardedChallenge and GetRewardForce can use it later.
        SelectMyChallengeInfo = btn.transform.parent.GetComponent<ChallengeListView>().Challenge_QuestInfo;
        

        //돈 부족
        if (TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Gold != -1)
        {
            if (UserDataManager.Instance.GetRemainGold() < TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Gold)
            {
                OnChallengeNoticeWindow(TableManager.GetETCString(350001311), TableManager.GetETCString(350001312));
                return;
            }
        }

        //영혼석 부족
        if (TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_ManaStone != -1)
        {
            if (UserDataManager.Instance.GetRemainManaStone() < TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_ManaStone)
            {
                OnChallengeNoticeWindow(TableManager.GetETCString(350001313), TableManager.GetETCString(350001314));
                return;
            }
        }

        //마나석 부족
        if (TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Soul != -1)
        {
            if (UserDataManager.Instance.GetRemainSoul() < TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Soul)
            {
                OnChallengeNoticeWindow(TableManager.GetETCString(350001283), TableManager.GetETCString(350001284));
                return;
            }
        }

        //크리스탈 부족
        if (TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Cash != -1)
        {
            if (UserDataManager.Instance.GetRemainCash() < TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Cash)
            {                
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001518));
                return;
            }
        }
               
        if (TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Item != -1)
        {
            // A full bag opens the shared warning popup rather than this screen's warning window.
            if (UserDataManager.Instance.GetRemainItem() < 1)
            {
                OnChallenteWarningWindow(TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
                return;
            }
        }


        if (SelectMyChallengeInfo != null)
        {
            QuestManager.Instance.ReqRewardQuest(SelectMyChallengeInfo); // 보상 획득 요청. 획득시 퀘스트 제거.
        }
    }

    /// <summary>
    /// Fills TownMaster's shared notice popup and names "GetRewardForce" as the method to send to
    /// this object on confirm, so the player can claim anyway.
    /// </summary>
    public void OnChallengeNoticeWindow(string Title, string Msg)
    {
        if (TownMaster.Instance._PopupViewController._RemainNoticeWindowView != null)
        {
            // SettingView receives this object and a method name, so the popup calls back by
            // message.
            TownMaster.Instance._PopupViewController._RemainNoticeWindowView.SettingView(Title, Msg, this.gameObject, "GetRewardForce");
            TownMaster.Instance._PopupViewController._RemainNoticeWindowView.OnUI();

            BackButtonManager.Instance.AddBackMessage(this.gameObject, "OffChallengeNoticeWindow");
        }
    }


    public void OffChallengeNoticeWindow()
    {
        if (TownMaster.Instance._PopupViewController._RemainNoticeWindowView != null)
        {
            TownMaster.Instance._PopupViewController._RemainNoticeWindowView.OffUI();
        }
    }

    /// <summary>
    /// Shared warning popup without a confirm action; back closes it through
    /// "OffChallengeWarningWindow".
    /// </summary>
    public void OnChallenteWarningWindow(string Title, string Msg)
    {
        if (TownMaster.Instance._PopupViewController._RemainWarningWindowView != null)
        {
            TownMaster.Instance._PopupViewController._RemainWarningWindowView.SettingView(Title, Msg);
            TownMaster.Instance._PopupViewController._RemainWarningWindowView.OnUI();

            BackButtonManager.Instance.AddBackMessage(this.gameObject, "OffChallengeWarningWindow");
        }
    }

    public void OffChallengeWarningWindow()
    {
        if (TownMaster.Instance._PopupViewController._RemainWarningWindowView != null)
        {
            TownMaster.Instance._PopupViewController._RemainWarningWindowView.OffUI();
        }
    }


    /// <summary>
    /// Claims the selected challenge with no checks. The shared notice popup calls it on confirm.
    /// </summary>
    public void GetRewardForce()
    {
        if (SelectMyChallengeInfo != null)
        {
            QuestManager.Instance.ReqRewardQuest(SelectMyChallengeInfo);
        }
    }

    /// <summary>
    /// Fills the single reward slot of the challenge result window. The first of gold, soul, mana
    /// stone or cash that is not -1 is shown; otherwise an item reward above zero.
    /// </summary>
    public void SettingChallengeRewardWindow(QuestInfo _Challenge)
    {
        TownMaster.Instance.SetSpriteImage(ref Spr_Challenge_Reward_Type, TableManager.GetQuestBase(_Challenge.m_QuestIndex).SpriteName, TableManager.GetQuestBase(_Challenge.m_QuestIndex).AtlasName);
        // The shown step is StepCount + 1. Example: StepCount 2 shows the quest name followed by "
        // 3".
        Challenge_Reward_CompleteMsg.text = TableManager.GetQuestName(_Challenge.m_QuestIndex) + " " + (TableManager.GetQuestChallenge(_Challenge.m_QuestIndex).StepCount + 1).ToString();

        Challenge_Reward_Reward_Count.text = "0";

        // Only one reward type is shown: this else-if chain stops at the first type present.
        if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Gold != -1)
        {
            Challenge_Reward_Reward_Image.atlas = Spr_Gold.atlas;
            Challenge_Reward_Reward_Image.spriteName = Spr_Gold.spriteName;
            Challenge_Reward_Reward_Image.transform.localScale = new Vector3(46f, 42f, 0f);
            Challenge_Reward_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Gold);

            Challenge_Reward_Reward_Image.gameObject.SetActive(true);
            Challenge_Reward_Reward_Count.gameObject.SetActive(true);
        }
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Soul != -1)
        {
            Challenge_Reward_Reward_Image.atlas = Spr_Soul.atlas;
            Challenge_Reward_Reward_Image.spriteName = Spr_Soul.spriteName;
            Challenge_Reward_Reward_Image.transform.localScale = new Vector3(46f, 42f, 0f);
            Challenge_Reward_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Soul);

            Challenge_Reward_Reward_Image.gameObject.SetActive(true);
            Challenge_Reward_Reward_Count.gameObject.SetActive(true);
        }
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_ManaStone != -1)
        {
            Challenge_Reward_Reward_Image.atlas = Spr_ManaStone.atlas;
            Challenge_Reward_Reward_Image.spriteName = Spr_ManaStone.spriteName;
            Challenge_Reward_Reward_Image.transform.localScale = new Vector3(46f, 42f, 0f);
            Challenge_Reward_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_ManaStone);

            Challenge_Reward_Reward_Image.gameObject.SetActive(true);
            Challenge_Reward_Reward_Count.gameObject.SetActive(true);
        }
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Cash != -1)
        {
            Challenge_Reward_Reward_Image.atlas = Spr_Crystal.atlas;
            Challenge_Reward_Reward_Image.spriteName = Spr_Crystal.spriteName;
            Challenge_Reward_Reward_Image.transform.localScale = new Vector3(46f, 42f, 0f);
            Challenge_Reward_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Cash);

            Challenge_Reward_Reward_Image.gameObject.SetActive(true);
            Challenge_Reward_Reward_Count.gameObject.SetActive(true);
        }
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Item > 0)
        {
            // Item rewards always show count "1" here, whatever the table's item count.
            int itemIndex = TBL.WD_Quest.QuestReward.map[_Challenge.m_QuestIndex].Reward_Item;

            Challenge_Reward_Reward_Image.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemInfoByIndex(itemIndex).AtlasName, typeof(UIAtlas)) as UIAtlas;
            Challenge_Reward_Reward_Image.spriteName = TableManager.GetItemInfoByIndex(itemIndex).SpriteName;
            Challenge_Reward_Reward_Image.transform.localScale = new Vector3(50f, 50f, 1f);
            Challenge_Reward_Reward_Count.text = "1";

            Challenge_Reward_Reward_Image.gameObject.SetActive(true);
            Challenge_Reward_Reward_Count.gameObject.SetActive(true);
        }
        else if (Challenge_Reward_Reward_Count.text == "0")
        {
            // Reached only when no reward branch matched. The count still reads "0" from above, so
            // the slot is hidden.
            Challenge_Reward_Reward_Image.gameObject.SetActive(false);
            Challenge_Reward_Reward_Count.gameObject.SetActive(false);
        }

    }
    #endregion













    //--------Mission



    #region MissionList



    public void SettingMissionList()
    {
        // Rebuilds the mission grid from MyQuestList_Mission and then the daily bonus row.
        // dayProgress must already be zero, since OnAddMission only adds to it.
        int rewardCount = 0;
        
        OffNewMission();

        if (MissionListGrid != null)
        {
            TownMaster.Instance.DeleteGridList(MissionListGrid);
        }

        DayViewList.Clear();

        // Each mission is instantiated fresh, because DeleteGridList cleared the old rows just
        // before.
        foreach(MyQuestInfo quest in QuestManager.Instance.MyQuestList_Mission)
        {
            OnAddMission(quest);
        }

        // Must run after the loop, since it reads the final dayProgress and DayViewList.Count.
        AddTotalMissionItem();

    }

    /// <summary>
    /// Shows daily progress as "(rewarded/total)" with NGUI color tags and sets the bonus button.
    /// The button is claimable once every listed daily mission is rewarded and the bonus itself is
    /// not. Example: 3 of 5 rewarded shows "(3/5)" with the button disabled. With no daily
    /// missions, 0 &gt;= 0 makes it claimable.
    /// </summary>
    public void AddTotalMissionItem()
    {
        Label_TotalMissionProgress.text = "[ffffff](" + dayProgress.ToString() + "/[55C307]" + DayViewList.Count.ToString() + "[ffffff])";

        SettingTotalMissionReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex);


        // The bonus becomes claimable once the number of rewarded daily missions reaches the number
        // of daily missions listed. Until it is claimed, the button is active.
        if (dayProgress >= DayViewList.Count)
        {


            // A bonus already rewarded shows the disabled button and the "already rewarded" label
            // in place of the reward icon.
            if (QuestManager.Instance.MyQuestDayBonus.eState != WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED)
            {
                ImgBtn_TotalReward.enabled = true;
                ImgBtn_TotalReward.isEnabled = true;
                ImgBtn_TotalReward.normalSprite = "Button00";

                ImgBtn_TotalReward.hoverSprite = "Button00";
                ImgBtn_TotalReward.pressedSprite = "Button00";
                ImgBtn_TotalReward.disabledSprite = "Button00";
                ImgBtn_TotalReward.target.spriteName = "Button00";
                Spr_TotalMissionReward.enabled = true;
                Label_TotalMissionReward.enabled = true;
                Label_AlreadyRewarded.enabled = false;


                // The button message is set to ReqRewardDayMissionBonus only in the claimable
                // state.
                if (BtnMessage_TotalReward != null)
                {
                    BtnMessage_TotalReward.functionName = "ReqRewardDayMissionBonus";
                    BtnMessage_TotalReward.target = this.gameObject;
                }
            }
            else
            {
                ImgBtn_TotalReward.enabled = false;
                ImgBtn_TotalReward.isEnabled = false;

                ImgBtn_TotalReward.normalSprite = "Button03";
                ImgBtn_TotalReward.hoverSprite = "Button03";
                ImgBtn_TotalReward.pressedSprite = "Button03";
                ImgBtn_TotalReward.disabledSprite = "Button03";
                ImgBtn_TotalReward.target.spriteName = "Button03";

                Spr_TotalMissionReward.enabled = false;
                Label_TotalMissionReward.enabled = false;
                Label_AlreadyRewarded.enabled = true;
            }
        }
        else
        {
            // Not yet reached: the button is disabled but the reward icon and amount stay visible
            // as a preview.
            ImgBtn_TotalReward.enabled = false;
            ImgBtn_TotalReward.isEnabled = false;

            ImgBtn_TotalReward.normalSprite = "Button03";
            ImgBtn_TotalReward.hoverSprite = "Button03";
            ImgBtn_TotalReward.pressedSprite = "Button03";
            ImgBtn_TotalReward.disabledSprite = "Button03";
            ImgBtn_TotalReward.target.spriteName = "Button03";

            Spr_TotalMissionReward.enabled = true;
            Label_TotalMissionReward.enabled = true;
            Label_AlreadyRewarded.enabled = false;
        }

    }

    /// <summary>
    /// Sets the bonus icon and amount from the first reward type that is not -1, in the order gold,
    /// soul, mana stone, cash, item. Currency icons change only the sprite name, so they rely on
    /// the sprite's current atlas.
    /// </summary>
    private void SettingTotalMissionReward(int QuestIndex)
    {
        if (TableManager.GetQuestReward(QuestIndex).Reward_Gold != -1)
        {
            Spr_TotalMissionReward.spriteName = "IconGold00";
            Label_TotalMissionReward.text = TownMaster.Instance.NumberFormatConverter(TBL.WD_Quest.QuestReward.map[QuestIndex].Reward_Gold);
        }
        else if (TableManager.GetQuestReward(QuestIndex).Reward_Soul != -1)
        {
            Spr_TotalMissionReward.spriteName = "IconSoul00";
            Label_TotalMissionReward.text = TownMaster.Instance.NumberFormatConverter(TBL.WD_Quest.QuestReward.map[QuestIndex].Reward_Soul);
        }
        else if (TableManager.GetQuestReward(QuestIndex).Reward_ManaStone != -1)
        {
            Spr_TotalMissionReward.spriteName = "IconManaStone00";
            Label_TotalMissionReward.text = TownMaster.Instance.NumberFormatConverter(TBL.WD_Quest.QuestReward.map[QuestIndex].Reward_ManaStone);
        }
        else if (TableManager.GetQuestReward(QuestIndex).Reward_Cash != -1)
        {
            Spr_TotalMissionReward.spriteName = "IconCrystal00";
            // This null check comes after GetQuestReward has already been dereferenced in the
            // conditions above.
            if (TableManager.GetQuestReward(QuestIndex) != null)
            {
                if(TownMaster.Instance != null)
                    Label_TotalMissionReward.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(QuestIndex).Reward_Cash);
                else
                    Label_TotalMissionReward.text = TableManager.GetQuestReward(QuestIndex).Reward_Cash.ToString();
            }
            else if (Debug.isDebugBuild)
            {
                Debug.LogWarning("==> TableManager.GetQuestReward(" + QuestIndex + ") Error Null !!! " );
            }
        }
        else if (TableManager.GetQuestReward(QuestIndex).Reward_Item != -1)
        {
            // Item bonuses load the item's atlas and show "1" as the amount.
            int itemIndex = TBL.WD_Quest.QuestReward.map[QuestIndex].Reward_Item;

            Spr_TotalMissionReward.atlas = BundleResources.Load("Atlases/" + TBL.WD_Item.ItemInfo.map[itemIndex].AtlasName, typeof(UIAtlas)) as UIAtlas;
            Spr_TotalMissionReward.spriteName = TBL.WD_Item.ItemInfo.map[itemIndex].SpriteName;
            Label_TotalMissionReward.text = "1";
        }
    }

    /// <summary>
    /// Creates one mission row. Only daily-category missions are parented to MissionListGrid,
    /// counted in DayViewList and dayProgress, and able to raise the tab badge.
    /// </summary>
    public void OnAddMission(MyQuestInfo _myQuestInfo)
    {
        QuestInfo kQuestInfo = _myQuestInfo.mQuestInfo;

        // Mission rows reuse ChallengeListView with IsTotalMission false.
        GameObject newQuestGO = Instantiate(MissionListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;

        ChallengeListView itemView = newQuestGO.GetComponent<ChallengeListView>();
        itemView.IsTotalMission = false;
        itemView.Challenge_QuestInfo = kQuestInfo;

        TownMaster.Instance.SetSpriteImage(ref itemView.Spr_ChallengeType, TableManager.GetQuestBase(kQuestInfo.m_QuestIndex).SpriteName, TableManager.GetQuestBase(kQuestInfo.m_QuestIndex).AtlasName);

        itemView.Challenge_Name.text = TableManager.GetQuestName(kQuestInfo.m_QuestIndex);
        itemView.Challenge_Desc.text = TableManager.GetQuestDesc(kQuestInfo.m_QuestIndex);
        


        string UICheckCode = string.Empty;
        //퀘스트 테이블(30003)에 값 목표값 9케이스 7케이스, 즉 2(9%7)가 남아버려 미션도 연달아 완료체크되던 문제
        if (kQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_DOING)
        {
            // Names are "2_" for in progress, "1_" for completed and "3_" otherwise, followed by
            // the quest index. Example: completed mission 30003 is named "1_30003".
            UICheckCode = "2_";


        }
        else if (kQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
        {
            UICheckCode = "1_";
            

        }
        else
        {
            UICheckCode = "3_";

            
        }


        itemView.SettingProressMission(_myQuestInfo);
        itemView.SettingChallengeRewardField(kQuestInfo.m_QuestIndex);


        string code = UICheckCode + kQuestInfo.m_QuestIndex.ToString();
        itemView.name = code;

        // The shared row's reward button is redirected to GetRewardMission on this controller.
        UIButtonMessage _Msg = itemView.Challenge_Btn_GetReward.GetComponent<UIButtonMessage>();
        if (_Msg != null)
        {
            _Msg.functionName = "GetRewardMission";
            _Msg.target = this.gameObject;
        }


        // Missions of other categories are not parented to the grid or counted, but their
        // transforms are still reset below.
        if (TableManager.GetQuestBase(kQuestInfo.m_QuestIndex).QuestBaseType == WD_Define.QUEST_CATEGORY.eMISSION_DAILY.ToString())
        {
            itemView.transform.parent = MissionListGrid.transform;

            DayViewList.Add(itemView);

            // Each rewarded daily mission adds one to the progress shown by AddTotalMissionItem.
            if (kQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED)
            {
                ++dayProgress;
            }

            if (kQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
            {
                OnNewMission();
            }


        }

        // Local position and scale are reset after parenting, so the row takes the grid's space.
        itemView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        itemView.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (itemView.GetComponent<UIPanel>() != null)
        {
            Destroy(itemView.GetComponent<UIPanel>());
        }
    }

    /// <summary>
    /// Handles a mission completion. Outside the tutorial, and while no guide is open or flagged,
    /// it shows completion cues now, or defers them by setting a GlobalData flag while the lobby is
    /// showing. Daily missions also reset GlobalData's MissionCategory to 0.
    /// </summary>
    void OnCompleteMission(MyQuestInfo kInfo)
    {
        if (GlobalData.Instance.IsTutorialPlaying == false)
        {
            if (TownMaster.Instance._QuestViewController.IsEndQuestHave == false &&
                    TownMaster.Instance._QuestViewController.IsStartQuestHave == false)
            {
                // An open guide returns early and also skips the MissionCategory reset at the end.
                if (TownMaster.Instance._QuestViewController._QuestGuideView.IsNowOn == true)
                    return;


                //-- 퍼블 리액션 추가(미션 완료 시)
                TownMaster.Instance.OffChallengeCompleteUI();

                // While the lobby view is showing, only a GlobalData flag is set; the cues are not
                // shown here.
                if (TownMaster.Instance.IsLobbyViewing == true)
                {
                    GlobalData.Instance.IsMissionCompleteOpen = true;
                }
                else if (GlobalData.Instance.IsTutorialPlaying == false)
                {
                    OnMissionCompleteGuide();

                    //--일일 퀘스트 완료도 추가(340582)
                    TownMaster.Instance.Obj_MissionNewObj.SetActive(true);
                    TownMaster.Instance.OnNewQuestMark();
                }
            }
                

        }
        

        // The category check reads the quest base table by the completed quest's index.
        if (TableManager.GetQuestBase(kInfo.mQuestInfo.m_QuestIndex).QuestBaseType == WD_Define.QUEST_CATEGORY.eMISSION_DAILY.ToString())
        {
            GlobalData.Instance.MissionCategory = 0;
        }
    }

    /// <summary>
    /// Fills the mission result window: quest icon, quest name and one bonus reward. It returns
    /// early if the reward or base table row is missing.
    /// </summary>
    public void SettingMissionRewardWindow(QuestInfo _Mission)
    {
        // The null checks come first because the reward row is dereferenced below.
        if (TableManager.GetQuestReward(_Mission.m_QuestIndex) == null)
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogWarning("==> [QuestViewController] SettingMissionRewardWindow TableManager.GetQuestReward(QuestIndex) is Null!!");
            }

            return;
        }

        TBL.WD_Quest.QuestBase.Values _QuestBase = TableManager.GetQuestBase(_Mission.m_QuestIndex);
        TBL.WD_Quest.QuestReward.Values _QuestReward = TableManager.GetQuestReward(_Mission.m_QuestIndex);


        if (_QuestBase == null)
            return;

        if (Spr_MissionIconmage != null)
        {
            TownMaster.Instance.SetSpriteImage(ref Spr_MissionIconmage, _QuestBase.SpriteName, _QuestBase.AtlasName);
        }


        if (Label_MissionBonusItemTitle != null)
        {
            Label_MissionBonusItemTitle.text = TableManager.GetQuestName(_Mission.m_QuestIndex);
        }

        if (Spr_MissionBonusItemImage != null)
        {            
            // Priority here is cash, gold, mana stone, soul, item, which differs from the order
            // SettingTotalMissionReward uses.
            if (_QuestReward.Reward_Cash > 0)
            {
                Spr_MissionBonusItemImage.spriteName = Spr_Crystal.spriteName;
                Spr_MissionBonusItemImage.atlas = Spr_Crystal.atlas;

                //--뷰버그 수정(SubText)
                Label_MissionBonusItemName.text = TownMaster.Instance.NumberFormatConverter(_QuestReward.Reward_Cash);
            }
            else if (_QuestReward.Reward_Gold > 0)
            {
                Spr_MissionBonusItemImage.spriteName = Spr_Gold.spriteName;
                Spr_MissionBonusItemImage.atlas = Spr_Gold.atlas;

                //--뷰버그 수정(SubText)
                Label_MissionBonusItemName.text = TownMaster.Instance.NumberFormatConverter(_QuestReward.Reward_Gold);
            }
            else if (_QuestReward.Reward_ManaStone > 0)
            {
                Spr_MissionBonusItemImage.spriteName = Spr_ManaStone.spriteName;
                Spr_MissionBonusItemImage.atlas = Spr_ManaStone.atlas;

                //--뷰버그 수정(SubText)
                Label_MissionBonusItemName.text = TownMaster.Instance.NumberFormatConverter(_QuestReward.Reward_ManaStone);
            }
            else if (_QuestReward.Reward_Soul > 0)
            {
                Spr_MissionBonusItemImage.spriteName = Spr_Soul.spriteName;
                Spr_MissionBonusItemImage.atlas = Spr_Soul.atlas;

                //--뷰버그 수정(SubText)
                Label_MissionBonusItemName.text = TownMaster.Instance.NumberFormatConverter(_QuestReward.Reward_Soul);
            }
            else if (_QuestReward.Reward_Item > 0)
            {
                if (TableManager.GetItemBase(_QuestReward.Reward_Item) != null)
                {
                    Spr_MissionBonusItemImage.spriteName = TableManager.GetItemBase(_QuestReward.Reward_Item).SpriteName;
                    Spr_MissionBonusItemImage.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemBase(_QuestReward.Reward_Item).AtlasName, typeof(UIAtlas)) as UIAtlas;

                    //--뷰버그 수정(SubText)
                    Label_MissionBonusItemName.text = TableManager.GetItemName(_QuestReward.Reward_Item);
                }
            }
        }
    }

    /// <summary>
    /// Registers "OffMissionRewardWindow" with the back button while the result window is open.
    /// </summary>
    public void OnMissionRewardWindow()
    {
        if (Obj_MissionRewardWindow != null)
        {
            Obj_MissionRewardWindow.SetActive(true);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "OffMissionRewardWindow");
        }
    }

    public void OffMissionRewardWindow()
    {
        if (Obj_MissionRewardWindow != null)
        {
            Obj_MissionRewardWindow.SetActive(false);
        }
    }


    /// <summary>
    /// Result of a single mission claim. It needs SelectMyMissionInfo from GetRewardMission to
    /// build the result window, and returns if that is null.
    /// </summary>
    private void OnRewardedMission(int QuestIndex, int iErrorCode)
    {
        if (SelectMyMissionInfo == null)
            return;

        if (iErrorCode == 0)
        {
            // Zeroed before SettingMissionList, which recounts rewarded daily missions.
            dayProgress = 0;

            SettingMissionRewardWindow(SelectMyMissionInfo);

            OnMissionRewardWindow();

            SettingMissionList();

            UserDataSetting();
        }
        else if (iErrorCode == System.Convert.ToInt32(WD_ProtocolTown.eNetResultGame.eFailure_RewardMission_NotUpdateDate))
        {
            //서버가 날짜 다르다고 느끼는 경우('몇시간인지?') 시간 체크를 바꾸어주면 이 에러가 나올 수 있음.



            TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350001933));

            // On this date error, the whole mission list is requested again after the warning.
            RequestReMissionList();
        }
        else
        {
            if (Debug.isDebugBuild)
                Debug.LogError("==> Quest OnRewardedMission errorCode:" + iErrorCode + "/Index:" + QuestIndex);
        }
    }


    /// <summary>
    /// Shows the result window for the given quest and rebuilds the mission list with a fresh
    /// progress count.
    /// </summary>
    public void OnMissionEffect(QuestInfo _QuestInfo)
    {
        dayProgress = 0;

        SettingMissionRewardWindow(_QuestInfo);
        OnMissionRewardWindow();
        SettingMissionList();
    }

    /// <summary>
    /// Shows an item reward in the mission result window with a fixed mission icon. It returns
    /// early if the item is not in the table.
    /// </summary>
    public void OnMissionEffectItem(int itemIndex)
    {
        if(TableManager.GetItemBase(itemIndex) == null)
        {
            if (Debug.isDebugBuild)
                Debug.LogWarning("[QuestViewController] OnMissionEffectItem TablaManager Error!!");
            return;
        }

        TBL.WD_Item.ItemInfo.Values itemInfo = TableManager.GetItemBase(itemIndex);

        if (itemInfo == null)
            return;

        // The icon uses the sprite "MainMission00" from the atlas "NewCommon_01" instead of the
        // quest's own image.
        if (Spr_MissionIconmage != null)
        {
            TownMaster.Instance.SetSpriteImage(ref Spr_MissionIconmage, "MainMission00", "NewCommon_01");
        }

        if (Spr_MissionBonusItemImage != null)
        {
            TownMaster.Instance.SetSpriteImage(ref Spr_MissionBonusItemImage, itemInfo.SpriteName, itemInfo.AtlasName);            
            Label_MissionBonusItemName.text = TableManager.GetItemName(itemInfo.ItemIndex);


            // The window opens and the list rebuilds only when the bonus image is assigned.
            OnMissionRewardWindow();
            dayProgress = 0;
            SettingMissionList();
        }
    }

    /// <summary>
    /// Rebuilds the mission list and header after a hero reward, then plays the special result view
    /// for hero class 3 and up, or the normal one below that.
    /// </summary>
    public void OnMissionEffectHero(HeroInfo _HeroInfo)
    {
        dayProgress = 0;

        SettingMissionList();

        UserDataSetting();

        if (TableManager.GetHeroBase(_HeroInfo.m_nUnitIndex).Class >= 3)
        {
            GetSpecialItem_1.SettingHeroData(_HeroInfo);
            GetSpecialItem_1.Open();
            GetSpecialItem_1.PlayCustomEffect();
        }
        else
        {
            GetNormalItem_1.SettingHeroData(_HeroInfo);
            GetNormalItem_1.Open();
            GetNormalItem_1.PlayCustomEffect();
        }
    }


    public void OnMissionCompleteGuide()
    {
    }

    /// <summary>
    /// 일일미션을 다시 업데이트 해야하는가?
    /// </summary>
    /// <returns>true 업데이트, false 안함.</returns>
    public bool IsCheckMissionListRequest()
    {
        // Compares only the day-of-month number stored by the last list reply with today's.
        // Example: Date_Day 4 and today the 5th gives true.
        if(GlobalData.Instance.Date_Day != GlobalData.Instance.GetNowTime().Day)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Claims the daily bonus after the same shortfall checks as a mission claim. A drop-box reward
    /// also needs the hero count to be below the global hero limit.
    /// </summary>
    public void ReqRewardDayMissionBonus()
    {

        // Returns quietly when the bonus quest has no reward row.
        if (TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex) == null)
            return;

        //돈 부족
        if (TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Gold != -1)
        {            
            if (UserDataManager.Instance.GetRemainGold() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Gold)
            {
                OnNoticeWindow(TableManager.GetETCString(350001311), TableManager.GetETCString(350001312));
                return;
            }
        }

        //영혼석 부족
        if (TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_ManaStone != -1)
        {
            if (UserDataManager.Instance.GetRemainManaStone() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_ManaStone)
            {
                OnNoticeWindow(TableManager.GetETCString(350001313), TableManager.GetETCString(350001314));
                return;
            }
        }
        //마나석 부족
        if (TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Soul != -1)
        {
            if (UserDataManager.Instance.GetRemainSoul() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Soul)
            {
                OnNoticeWindow(TableManager.GetETCString(350001283), TableManager.GetETCString(350001284));
                return;
            }
        }
        //크리스탈 부족        
        if (TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Cash != -1)
        {                            
            if (UserDataManager.Instance.GetRemainCash() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Cash)
            {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001518));
                return;
            }
        }

        //아이템 부족
        //<노티스> 보상 획득시 소지할 수 있는 가방 한도를 초과할 경우 이테스트로 수령불가하다고 팝업을 띄웁니다.(기획서 98p)
        if (TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Item != -1)
        {
            if (UserDataManager.Instance.GetRemainItem() < 1)
            {                
                OnNoticeWindow(TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
                return;
            }
        }


        if (TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_DropBox_Index != -1)
        {
            // Example: with a limit of 100 and 100 heroes owned, the notice opens and nothing is
            // sent.
            if (UserDataManager.Instance.GetMyHeroCount() >= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue)
            {
                OnNoticeWindow(TableManager.GetETCString(350001085), TableManager.GetETCString(350001223));
                return;
            }
        }

        // QuestManager sends the bonus request; the reply is handled outside this method.
        QuestManager.Instance.ReqRewardMissionBonus(QuestManager.Instance.MyQuestDayBonus);
    }

    //일일미션 하나의 보상을 획득 요청.
    public void GetRewardMission(GameObject btn)
    {
        // The mission comes from the row view on the button's parent and is stored for
        // OnRewardedMission.
        SelectMyMissionInfo = btn.transform.parent.GetComponent<ChallengeListView>().Challenge_QuestInfo;


        if (SelectMyMissionInfo == null)
            return;

        // Non-positive indexes are rejected before any table lookup.
        if (SelectMyMissionInfo.m_QuestIndex <= 0)
            return;

        //-- 팝업판 노티스 추가(돈/크리스탈 부족 시)
        //돈 부족
        if (TableManager.GetQuestReward(SelectMyMissionInfo.m_QuestIndex).Reward_Gold != -1)
        {
            if (UserDataManager.Instance.GetRemainGold() < TableManager.GetQuestReward(SelectMyMissionInfo.m_QuestIndex).Reward_Gold)
            {
                OnNoticeWindow(TableManager.GetETCString(350001311), TableManager.GetETCString(350001312));
                return;
            }
        }
        //영혼석 부족
        if (TableManager.GetQuestReward(SelectMyMissionInfo.m_QuestIndex).Reward_ManaStone != -1)
        {
            if (UserDataManager.Instance.GetRemainManaStone() < TableManager.GetQuestReward(SelectMyMissionInfo.m_QuestIndex).Reward_ManaStone)
            {
                OnNoticeWindow(TableManager.GetETCString(350001313), TableManager.GetETCString(350001314));
                return;
            }
        }
        //마나석 부족
        if (TableManager.GetQuestReward(SelectMyMissionInfo.m_QuestIndex).Reward_Soul != -1)
        {
            if (UserDataManager.Instance.GetRemainSoul() < TableManager.GetQuestReward(SelectMyMissionInfo.m_QuestIndex).Reward_Soul)
            {
                OnNoticeWindow(TableManager.GetETCString(350001283), TableManager.GetETCString(350001284));
                return;
            }
        }
        //크리스탈 부족        
        if (TableManager.GetQuestReward(SelectMyMissionInfo.m_QuestIndex).Reward_Cash != -1)
        {
            if (UserDataManager.Instance.GetRemainCash() < TableManager.GetQuestReward(SelectMyMissionInfo.m_QuestIndex).Reward_Cash)
            {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001518));
                return;
            }
        }

        //아이템 부족
        //<노티스> 보상 획득시 소지할 수 있는 가방 한도를 초과할 경우 이테스트로 수령불가하다고 팝업을 띄웁니다.(기획서 98p)
        if (TableManager.GetQuestReward(SelectMyMissionInfo.m_QuestIndex).Reward_Item != -1)
        {
            if (UserDataManager.Instance.GetRemainItem() < 1)
            {                
                OnNoticeWindow(TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
                return;
            }
        }

        // Sends the claim; the result arrives through OnRewardedMission.
        if (SelectMyMissionInfo != null)
        {
            QuestManager.Instance.ReqRewardMission(SelectMyMissionInfo); // 보상 획득 요청. 획득시 퀘스트 제거.
        }
    }
    #endregion



    #region Network

    /// <summary>
    /// Asks the server for the mission list, replaces QuestManager's missions with the reply,
    /// stores the daily bonus and today's day, then rebuilds the grid.
    /// </summary>
    public void RequestReMissionList()
    {
        // The send step builds a mission-list request and gives the reply handler to the socket.
        AsyncSocketBase.Send_Process send_process = (recv_proc) =>
        {
            WD_ProtocolTown.CGS_MISSION_LIST_REQ Req = WD_ProtocolTown.CGS_MISSION_LIST_REQ.CreateInstance();

            AsyncSocket.Instance.Send(Req, recv_proc);
        };

        // Handles the reply. Protocols are told apart by repository id, and any other protocol is
        // ignored.
        AsyncSocketBase.Recv_Process recv_process = (protocol) =>
        {
            ReaL.Protocol recvd_protocol = protocol as ReaL.Protocol;

            if (recvd_protocol.repository_id() == "WD_ProtocolTown.GSC_MISSION_LIST_ACK")
            {
                WD_ProtocolTown.GSC_MISSION_LIST_ACK Recv = recvd_protocol as WD_ProtocolTown.GSC_MISSION_LIST_ACK;

                // Old missions are deleted first, so the reply fully replaces the list.
                QuestManager.Instance.DeleteMissionList();

                for (int i = 0; i < Recv.m_kList.elementVector.Count; ++i)
                {
                    TBL.WD_Quest.QuestBase.Values _Info = TableManager.GetQuestBase(Recv.m_kList.elementVector[i].m_QuestIndex);
                    // Entries without a quest base table row are skipped, so SettingMissionList
                    // never meets a missing row.
                    if (_Info != null)
                    {
                        QuestManager.Instance.AddQuest(Recv.m_kList.elementVector[i]);
                    }
                }
                //dayMission

                QuestManager.Instance.MyQuestDayBonus = Recv.kAddDailyInfo;

                // Stamping today's day makes IsCheckMissionListRequest return false until the
                // day-of-month changes.
                GlobalData.Instance.Date_Day = GlobalData.Instance.GetNowTime().Day; //sents missionList = refresh req

                SettingMissionList();
            }
        };

        // Errors are caught and dropped; nothing in the UI changes.
        AsyncSocketBase.Error_Process error_process = (error) =>
        {
            Exception exception = error;
        };


        // Runs send, receive and error handling through the shared socket; the grid changes only
        // when the reply arrives.
        AsyncSocket.Instance.AsyncProcess(send_process, recv_process, error_process);

    }
    #endregion
}
