/*
 * Drives the challenge screen. UIOn registers quest-manager callbacks, builds list items from
 * MyQuestList_Challenge, restores each scroll panel to its first recorded position and opens the
 * first tab. OnAddChallenge first calls AddTotalChallenge, so a listed challenge gets one item in
 * the Total grid and a second one placed by its challenge type. A reward click reaches
 * GetChallengeReward, which checks storage room before calling QuestManager.ReqRewardQuest;
 * OnRewardedChallenge then fills the reward window and rebuilds every list. Leaderboard codes of
 * finished challenges and their predecessors are collected, and UIOff detaches callbacks and
 * empties the grids.
 */
using UnityEngine;
using TBL;
using TBL.WD_Quest;
using WD_Struct;
using System.Collections.Generic;
using System;

/// <summary>
/// Challenge view of the town UI; IsViewing, SetCameraActive and the base menu helpers used in UIOn
/// and UIOff are not declared here and come from GameViewController.
/// </summary>
public class ChallengeViewController : GameViewController
{
    /// <summary>
    /// Returned by GetUICamera as its GameObject; when unassigned, GetUICamera returns null.
    /// </summary>
    public UICamera ViewCamera;

    /// <summary>
    /// Root object shown by UIOn and hidden by UIOff; if unassigned, only the rest of the on/off
    /// work runs.
    /// </summary>
    public GameObject TopParent;
    
    /// <summary>
    /// ScrollViews, Taps and TapControllerViews are parallel arrays indexed by tab number.
    /// OnSelectCategory, ForceSelectCategory and TapInit index Taps and TapControllerViews with
    /// every ScrollViews index, so neither may be shorter than ScrollViews.
    /// </summary>
    public GameObject[] ScrollViews;			// 스크롤뷰
    public UICheckbox[] Taps;					// 탭
    public TapObjectView[] TapControllerViews;	// 탭 컨트롤러 처리를 위해.
    
    /// <summary>
    /// Shows the rewarded count against AllChallengeCount and is filled at the end of
    /// SettingChallengeList.
    /// </summary>
    public UILabel Label_TotalChallengeState;		// 전체 도전과제 달성 현황판.

    /// <summary>
    /// Local start positions of the four draggable panels. SaveListPos captures them once, on the
    /// first UIOn, and RepositionList restores them on every UIOn.
    /// </summary>
    private float FirstListPosX_Total;
    private float FirstListPosY_Total;
    private float FirstListPosX_Hero;
    private float FirstListPosY_Hero;
    private float FirstListPosX_Battle;
    private float FirstListPosY_Battle;
    private float FirstListPosX_Town;
    private float FirstListPosY_Town;
    
    public UIDraggablePanel DPanel_Total;
    public UIDraggablePanel DPanel_Hero;
    public UIDraggablePanel DPanel_Battle;
    public UIDraggablePanel DPanel_Town;

    /// <summary>
    /// Parents for the list items. AddTotalChallenge always uses TotalListGrid, while
    /// OnAddChallenge picks one of the four grids by challenge type.
    /// </summary>
    public UIGrid TotalListGrid;
    public UIGrid	HeroListGrid;
    public UIGrid	BattleListGrid;
    public UIGrid	TownListGrid;
	
	/// <summary>
	/// Must carry a ChallengeListView, since both add methods read it with GetComponent and fill
	/// its fields at once.
	/// </summary>
	public GameObject ChallengeListItemPrefab;				// Challenge 프리팹 등록

    /// <summary>
    /// Views created in the current build, one list per grid; all four are cleared at the start of
    /// each SettingChallengeList.
    /// </summary>
    protected List<ChallengeListView> TotalViewList = new List<ChallengeListView>();
    protected List<ChallengeListView> HeroViewList = new List<ChallengeListView>();
    protected List<ChallengeListView> BattleViewList = new List<ChallengeListView>();
    protected List<ChallengeListView> TownViewList = new List<ChallengeListView>();

    /// <summary>
    /// Grids emptied by DeleteList on every rebuild and on UIOff, and repositioned on every
    /// LateUpdate while IsViewing is true.
    /// </summary>
    public List<UIGrid> ListGridList = new List<UIGrid>();
    
    /// <summary>
    /// Set by GetChallengeReward or GetTotalReward before a reward request. GetRewardForce reads it
    /// again, and OnRewardedChallenge uses it to fill the reward window.
    /// </summary>
    public WD_Struct.QuestInfo SelectMyChallengeInfo;		// 선택한 도전과제 정보.

    public GameObject ChallengeRewardWindow;				// 도전과제 보상 윈도우

    /// <summary>
    /// SettingChallengeRewardWindow writes only slot 0 of the image and count lists below.
    /// </summary>
    public UISprite Spr_Challenge_Reward_Type;				// 보상 윈도우 타입
    public UILabel Challenge_Reward_Name;					// 보상윈도우 이름
    public UILabel Challenge_Reward_CompleteMsg;			// 보상윈도우 도전 완료 메시지
    public List<UISprite> Challenge_Reward_Reward_Image = new List<UISprite>();	// 보상 이미지 리스트
    public List<UILabel> Challenge_Reward_Reward_Count = new List<UILabel>();	// 보상 개수 리스트

    /// <summary>
    /// One category-grid item per quest index, filled by OnAddChallenge with Dictionary.Add. A
    /// second add for the same index without a clear in between throws.
    /// </summary>
    private Dictionary<int, GameObject> GridItems = new Dictionary<int, GameObject>();		// 그리드 아이템
    
    /// <summary>
    /// InitView checks Tap_Progress and unchecks Tap_Level on every UIOn.
    /// </summary>
    public UICheckbox Tap_Progress;		// 정렬 선택 체크박스: 진행도 체크박스
    public UICheckbox Tap_Level;		// 정렬 선택 체크박스: 레벨 차이 체크박스

    /// <summary>
    /// Number of QuestBase rows in the challenge category, counted in Start; it is the %2 value of
    /// the status label.
    /// </summary>
    private int AllChallengeCount = 0;	// 전체 도전과제 개수
    /// <summary>
    /// SaveListPos sets this to false after its first run, so later UIOn calls keep the first
    /// recorded positions.
    /// </summary>
    private bool IsFirstLoad = true;	// 리스트 첫 로딩?

    public GameObject Obj_WarningWindow;		// 경고 윈도우.

    /// <summary>
    /// Atlas and sprite sources copied into reward slot 0 for the matching currency.
    /// </summary>
    public UISprite Spr_Gold;					// 골드 스프라이트
    public UISprite Spr_ManaStone;				// 마나스톤 스프라이트
    public UISprite Spr_Soul;					// 소울 스프라이트
    public UISprite Spr_Crystal;				// 크리스탈 스프라이트

    /// <summary>
    /// UIOn shows GPGSIcon only on Android with a Google Play connection, and IOSIcon only on
    /// iPhone; both are hidden on other platforms.
    /// </summary>
    public UISprite GPGSIcon;					// GPGS 아이콘
    public UISprite IOSIcon;					// iOS 아이콘

    public GameObject _ChallengeGuideView;     // 도전과제 안내 뷰

    /// <summary>
    /// True while the guide view is open; only OnChallengeGuide and OffChallengeGuide change it.
    /// </summary>
    public bool IsNowOn; // 현재 도전과제가 켜져있는가?

    /// <summary>
    /// Awake sets this to the live component and OnDestroy clears it, so callers have to check it
    /// for null.
    /// </summary>
    public static ChallengeViewController Instance = null;

    // NGUI Awake/ Destroy
    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null; //외부에서 못 건드리게 싱글톤에 널 처리해준다.
        // The reward callback is cleared only while it still points at this instance's handler, so
        // a handler set by another object stays. The GlobalData.mInstance check skips the manager
        // access when that global is gone.
        if (GlobalData.mInstance != null && QuestManager.Instance.onRewardedChallenge == OnRewardedChallenge)
            QuestManager.Instance.onRewardedChallenge = null;
    }

    // Use this for initialization
    void Start () 
    {
        // Counts rows whose QuestBaseType string equals the name of eQUEST_CHALLENGE; a CompareTo
        // result of 0 means the strings match.
        AllChallengeCount = 0;
        foreach (QuestBase.Values element in QuestBase.list)
        {
            if (element.QuestBaseType.CompareTo(WD_Define.QUEST_CATEGORY.eQUEST_CHALLENGE.ToString()) == 0)
            {
                AllChallengeCount++;
            }
        }
    }

    protected override GameObject GetUICamera()
    {
        if (ViewCamera == null)
            return null;
        return ViewCamera.gameObject;
    }

    public override void UIOff()
    {
        if (TopParent != null)
        {
            TopParent.SetActive(false);
        }

        // The reward and add callbacks are cleared so that this hidden view no longer receives
        // them.
        IsViewing = false;
        QuestManager.Instance.onRewardedQuest = null;
        QuestManager.Instance.onRewardedChallenge = null;
        QuestManager.Instance.onAddChallenge = null;
        SetCameraActive(false);

        // The index map is dropped before the grid children are destroyed below; the next UIOn
        // rebuilds both.
        GridItems.Clear();
        
        if (this.ListGridList != null)
        {
    		for (int i = 0; i < ListGridList.Count; i++)
                DeleteList(ListGridList[i]);
        }

        OffBaseMenu();
    }

    public override void UIOn()
    {
        if (TopParent != null)
        {
            TopParent.SetActive(true);
        }

        BaseInitUSerDataSetting();
        
        SetBaseMenuBuildingName(TableManager.GetETCString(350001507,eRegionCode.NONE));

        OnBaseMenu();

        // SettingChallengeList calls OnAddChallenge directly for the current list. This
        // registration lets the manager reach the same method for challenges it reports later.
        QuestManager.Instance.onRewardedChallenge = OnRewardedChallenge; 
        QuestManager.Instance.onAddChallenge = OnAddChallenge;
        QuestManager.Instance.onCompleteChallenge = OnCompleteChallenge;

        // Closes any leftover reward and warning windows and resets the sort checkboxes before the
        // list is rebuilt.
        InitView();
        SettingChallengeList();
        // Must run before RepositionList. Otherwise, on the first UIOn, RepositionList would move
        // the panels to the 0,0 held by the still-unset position fields.
        SaveListPos();
        // Fills QuestManager.Instance.MyAchievementList with leaderboard codes; on platforms other
        // than Android and iPhone it adds nothing.
        PickOutAchievement();
        // Opens tab 0 and hides the other scroll views.
        TapInit();

        RepositionList();

        IsViewing = true;
        SetCameraActive(true);

        TownMaster.Instance._BuildController.RemoveCityHallClearChallenge();
        
        if (Application.platform == RuntimePlatform.Android)
        {
            IOSIcon.enabled = false;
            if (NFreeSDKManager.Instance.IsConnectGooglePlay() == true)
            {
                GPGSIcon.enabled = true;
            }
            else
            {
                GPGSIcon.enabled = false;
            }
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

    }

    void LateUpdate()
    {
        // Repositions every listed grid on each frame while the view is visible. This also handles
        // items added later by callbacks and children whose deferred Destroy has since completed.
        if (IsViewing == true)
        {
            //NGUI 그리드 Reposition
            foreach (UIGrid element in ListGridList)
            {
		        element.Reposition();
            }
		}
    }

    // 리스트 처음 위치 기억
    void SaveListPos()
    {
        // Only the first call records positions; the fields then keep those values for the
        // component's lifetime.
        if (IsFirstLoad == true)
        {
            if (DPanel_Total != null)
            {
                FirstListPosX_Total = DPanel_Total.transform.localPosition.x;
                FirstListPosY_Total = DPanel_Total.transform.localPosition.y;
            }
            if (DPanel_Hero != null)
            {
                FirstListPosX_Hero = DPanel_Hero.transform.localPosition.x;
                FirstListPosY_Hero = DPanel_Hero.transform.localPosition.y;
            }
            if (DPanel_Battle != null)
            {
                FirstListPosX_Battle = DPanel_Battle.transform.localPosition.x;
                FirstListPosY_Battle = DPanel_Battle.transform.localPosition.y;
            }
            if (DPanel_Town != null)
            {
                FirstListPosX_Town = DPanel_Town.transform.localPosition.x;
                FirstListPosY_Town = DPanel_Town.transform.localPosition.y;
            }

            IsFirstLoad = false;
        }
    }

    // 모든 리스트 위치 재조정
    void RepositionList()
    {
        // Total페이지 일 때, Position초기화.
        if (DPanel_Total != null)
        {
            // Moves each assigned panel back to its saved start, so every opening shows the list
            // from its first captured position.
            TownMaster.Instance.InitDragPanel(ref DPanel_Total, FirstListPosX_Total, FirstListPosY_Total);
        }

        // Hero페이지 일 때, Position초기화.
        if (DPanel_Hero != null)
        {
            TownMaster.Instance.InitDragPanel(ref DPanel_Hero, FirstListPosX_Hero, FirstListPosY_Hero);
        }

        // Battle페이지 일 때, Position초기화.
        if (DPanel_Battle != null)
        {
            TownMaster.Instance.InitDragPanel(ref DPanel_Battle, FirstListPosX_Battle, FirstListPosY_Battle);
        }

        // Town페이지 일 때, Position초기화.
        if (DPanel_Town != null)
        {
            TownMaster.Instance.InitDragPanel(ref DPanel_Town, FirstListPosX_Town, FirstListPosY_Town);
        }
    }

    // 도전과제 안내 뷰 On
    public void OnChallengeGuide()
    {
        if (_ChallengeGuideView != null)
        {
            // IsNowOn and the main display change only when a guide view is assigned; the main
            // display stays hidden while the guide is open.
            IsNowOn = true;
            _ChallengeGuideView.SetActive(true);

            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.Obj_MainDisplay.SetActive(false);
            }
        }
    }

    // 도전과제 안내 뷰 Off
    public void OffChallengeGuide()
    {
        if (_ChallengeGuideView != null)
        {
            // Counterpart of OnChallengeGuide: clears the flag and restores the main display.
            IsNowOn = false;
            _ChallengeGuideView.SetActive(false);

            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.Obj_MainDisplay.SetActive(true);
            }
        }
    }
    
    // 도전과제 완료 시 이벤트
    void OnCompleteChallenge(MyQuestInfo kInfo)
    {
    }

    // 도전과제 보상 시 이벤트
    void OnRewardedChallenge(int QuestIndex, int iErrorCode)
    {
        // Error code 0 is the success case; any other code leaves the windows and lists unchanged.
        // The window is filled from SelectMyChallengeInfo, so that field must have been set by the
        // request path that led here.
        if (iErrorCode == 0)
        {
            SettingChallengeRewardWindow(SelectMyChallengeInfo);	// 돈 처리하고 보여준다.

            OnChallengeRewardWindow();
            // Closes the overflow notice, which may have been the route into GetRewardForce.
            OffNoticeWindow();

            // Rebuilds every grid so the rewarded step shows its new state and the status label is
            // recounted.
            SettingChallengeList();
            UserDataSetting();
        }
    }

    // 초기화
    void InitView()
    {
        OffChallengeRewardWindow();
        OffWarningWindow();
        if(Tap_Progress != null)
            Tap_Progress.isChecked = true;
        if(Tap_Level != null)
            Tap_Level.isChecked = false;
    }
    
    // 도전과제 리스트를 세팅한다.
    void SettingChallengeList()
    {
        // Counts rewarded challenges for the %1 value of the status label.
        int HelpCount = 0;
        
        // For Clear Grids
        if (ListGridList != null)
        {
            // Old items are destroyed before new ones are added. Because Destroy is deferred to
            // the end of the frame, old and new items are both children for a short time.
            for (int i = 0; i < ListGridList.Count; i++)
                DeleteList(ListGridList[i]);
        }
        
        //도전과제 신규!
        if (TapControllerViews != null)
        {
            for (int i = 0; i < TapControllerViews.Length; i++)
            {
                // Clears every tab's new mark; the add methods set it again for each completed
                // challenge.
                TapControllerViews[i].OffNew();
            }
        }

        // Must be cleared before the loop because OnAddChallenge uses Dictionary.Add keyed by
        // quest index.
        GridItems.Clear();

        TotalViewList.Clear();
        HeroViewList.Clear();
        BattleViewList.Clear();
        TownViewList.Clear();

        foreach (MyQuestInfo element in QuestManager.Instance.MyQuestList_Challenge)
        {
            if(element.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED)
            {
                HelpCount++;
            }

            // Each challenge goes through OnAddChallenge, which calls AddTotalChallenge itself.
            // Rewarded steps that are not the last produce no item, but they are still counted
            // above.
            OnAddChallenge(element);
        }
        
        // Example: with 5 rewarded challenges out of 40, the table string gets 5 for %1 and 40 for
        // %2.
        string Temp = TableManager.GetETCString(350001508,eRegionCode.NONE)+"\n";  // 현재 %1/%2 완료

        Temp = Temp.Replace("%1", HelpCount.ToString());
        Temp = Temp.Replace("%2", AllChallengeCount.ToString());

        Label_TotalChallengeState.text = Temp;
    }

    // 도전과제 Grid 리스트 삭제.
    public void DeleteList(UIGrid Grid)
    {
        if (Grid != null)
        {
            // Children are read by index while they are being destroyed. This works because
            // Destroy leaves childCount and the hierarchy unchanged until the end of the frame.
            Transform[] children = new Transform[Grid.transform.childCount];
            for(int i=0; i<Grid.transform.childCount; i++)
            {
                children[i] = Grid.transform.GetChild(i);
                Destroy(children[i].gameObject);
            }
            
            // This Reposition runs while the destroyed children still exist; for grids in
            // ListGridList, later LateUpdate passes reposition again.
            Grid.repositionNow = true;
			Grid.Reposition();
        }
    }
    
    /// <summary>
    /// True when the table step counter equals the quest's maximum, meaning the challenge line has
    /// no further step. Example: StepCount 3 with MaxStepCount 3 returns true, while 2 of 3 returns
    /// false.
    /// </summary>
    bool IsLastChallenge(MyQuestInfo kInfo)
    {
        if (QuestChallenge.map[kInfo.mQuestInfo.m_QuestIndex].StepCount == QuestChallenge.map[kInfo.mQuestInfo.m_QuestIndex].MaxStepCount)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 현재까지 진행 상황 리스트에 전체 도전과제 추가 
    /// </summary>
    /// <param name="kInfo"></param>
    public void AddTotalChallenge(MyQuestInfo kInfo)
    {
        WD_Struct.QuestInfo Challenge = kInfo.mQuestInfo;       // QuestInfo 도전과제 관련 변수 정리

        //-------------------------------------------------
        // 마지막 단계라면? ... 
        if (Challenge.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED && IsLastChallenge(kInfo) == false)
        {
            return;
        }

        GameObject newObj = Instantiate(ChallengeListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;        // 도전과제 프리팹 생성
        ChallengeListView kDataView = newObj.GetComponent<ChallengeListView>();             // 도전과제 항목 프리팹 생성

        kDataView.Challenge_QuestInfo = kInfo.mQuestInfo;                                   // 도전과제 뷰는 QuestInfo를 멤버변수로 갖는다.
        kDataView.Challenge_Name.text = TableManager.GetQuestName(Challenge.m_QuestIndex);  // 도전과제 이름 세팅
        kDataView.Challenge_Desc.text = TableManager.GetQuestDesc(Challenge.m_QuestIndex);  // 도전과제 설명 세팅
        
        string CheckStr = string.Empty;

        // Completed items get the 0_ name prefix, which places them ahead of 1_ items, and they
        // also flag the Total tab as new.
        if (Challenge.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)                // 완료 했으면, 0으로 시작
        {
            CheckStr = "0_";
            TapControllerViews[(int)eTapNum.Total].OnNew();
        }
        else
        {
            CheckStr = "1_";
        }

        //-------------------------------------------------
        if (Challenge.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED && IsLastChallenge(kInfo) == true)  // 마지막 단계라면
        {
            kDataView.Challenge_Btn_GetReward.gameObject.SetActive(false);
            kDataView.Challenge_ClearLabel.gameObject.SetActive(true);
            kDataView.Challenge_RewardObject.SetActive(false);
            kDataView.SettingAllChallengeLevel(Challenge.m_QuestIndex);
        }
        else
        {
            // Any other listed step gets a progress bar built from kInfo.
            kDataView.SettingProressBar(kInfo);

            // 게임센터 처리.
            if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
            {
                // GPGS 해금시킨다.
                string LeaderBoard =  TableManager.GetQuestLeaderBoardCode(Challenge.m_QuestIndex);
                if(LeaderBoard != "-1" &&   // 리더보드 Id가 있는가?
                    Challenge.m_ValueCount != TableManager.GetQuestChallengeCondition( Challenge.m_QuestIndex).AllCount )   // 최대치가 아닌가?
                {
                    // Percentage of the condition reached, clamped to 100. Example: ValueCount 3
                    // of AllCount 10 gives 30, which is reported as 30.0.
                    float fAchievementInfo = (float)Challenge.m_ValueCount/(float)TableManager.GetQuestChallengeCondition(Challenge.m_QuestIndex).AllCount;
                    fAchievementInfo *= 100;

                    if(fAchievementInfo > 100.0f)
                        fAchievementInfo = 100.0f;

                    // The truncated value must be at least 1, so any progress under one percent,
                    // such as 0 of 10, is not reported.
                    if((int)fAchievementInfo > 0)
                    {
                        // 현재 진행 중인 도전과제의 진행률 보고
                        GPGS.ReportAchievement(LeaderBoard,(float)fAchievementInfo);
                    }
                }
            }          
        }
        
        kDataView.SettingChallengeRewardField(Challenge.m_QuestIndex);
        
        //-------------------------------------------------
        // 소팅 처리.
        string format = "00000000";
        // Sort key: the truncated percentage done, subtracted from 9000000, so more progress gives
        // a smaller number. Example: 45 percent gives 8999955.
        int iNumber = (int)((float)kInfo.mQuestInfo.m_ValueCount / (float)TableManager.GetQuestChallengeCondition(kInfo.mQuestInfo.m_QuestIndex).AllCount * 100);
        iNumber = 9000000 - iNumber;
        iNumber.ToString(format);

        string resultStr = CheckStr + format;
        // The format string is the prefix followed by zero placeholders, so 8999955 with prefix 1_
        // becomes 1_08999955. Under an ordinal string comparison, names starting 0_ come before 1_
        // names, and within a group more progress comes first.
        kDataView.name = iNumber.ToString(resultStr);//name은 ToString을 지원하지 않습니다.

        // NGUI의 UIButtonMessage에서 작동하기 위해서, Target을 부모로 변경해줍니다.
        if(this != null && this.gameObject != null && kDataView != null && kDataView.Challenge_Btn_GetReward != null)
        	kDataView.Challenge_Btn_GetReward.GetComponent<UIButtonMessage>().target = this.gameObject;

        // 부모를 Grid로 변경합니다.
        kDataView.transform.parent = TotalListGrid.transform;
        // Position and scale are reset after reparenting, so the grid, not the spawn transform,
        // decides the item's placement and size.
        kDataView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        kDataView.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Removes any UIPanel the prefab carries once the item sits under the grid.
        if(kDataView.GetComponent<UIPanel>() != null)
            Destroy(kDataView.GetComponent<UIPanel>());

        // 전체
        TotalViewList.Add(kDataView);

        // The Total grid is repositioned at once so the new item takes its slot in this frame.
        TotalListGrid.repositionNow = true;
		TotalListGrid.Reposition();
    }

    // 도전과제 Add시 이벤트(서버 리스트 -> 진행 중인 도전과제 리스트에 추가)
    public void OnAddChallenge(MyQuestInfo kInfo)
    {
        // The Total-grid item is added first; the rest of this method builds a second, separate
        // item for the category grid.
        AddTotalChallenge(kInfo);

        // QuestInfo를 얻어옵니다.
        WD_Struct.QuestInfo Challenge = kInfo.mQuestInfo;

        // 사실 이 처리는 들어오지 않아야 정상이나 예외처리를 합니다.
        //-------------------------------------------------
        if (Challenge.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED && IsLastChallenge(kInfo) == false)
        {
            return;
        }

        // 프리팹을 생성합니다.
        GameObject newObj = Instantiate(ChallengeListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;

        // 메뉴 프리팹에 도전과제 관련 정보를 세팅합니다.
        ChallengeListView kDataView = newObj.GetComponent<ChallengeListView>();

        // ListItem 정보 기록. 
        kDataView.Challenge_QuestInfo = kInfo.mQuestInfo;
        kDataView.Challenge_Name.text = TableManager.GetQuestName(Challenge.m_QuestIndex);
        kDataView.Challenge_Desc.text = TableManager.GetQuestDesc(Challenge.m_QuestIndex);
        
        string CheckStr = string.Empty;

        // Only the name prefix is chosen here; unlike AddTotalChallenge, the new mark is set per
        // category below.
        if (Challenge.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)            // 도전과제 완료 상태: 그룹(0 - 완료, 1 - 미완료), 순서
        {
            CheckStr = "0_";
        }
        else
        {
            CheckStr = "1_";
        }

        //-------------------------------------------------
        if (Challenge.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED && IsLastChallenge(kInfo) == true)   // 마지막 단계라면
        {
            kDataView.Challenge_Btn_GetReward.gameObject.SetActive(false);
            kDataView.Challenge_ClearLabel.gameObject.SetActive(true);
            kDataView.Challenge_RewardObject.SetActive(false);
            kDataView.SettingAllChallengeLevel(Challenge.m_QuestIndex);
        }
        else
        {
            kDataView.SettingProressBar(kInfo);
        }

        kDataView.SettingChallengeRewardField(Challenge.m_QuestIndex);

        //-------------------------------------------------
        // 소팅 처리.
        string format = "00000000";
        int iNumber = (int)((float)kInfo.mQuestInfo.m_ValueCount / (float)TableManager.GetQuestChallengeCondition(kInfo.mQuestInfo.m_QuestIndex).AllCount * 100);
        iNumber = 9000000 - iNumber;
        iNumber.ToString(format);

        string resultStr = CheckStr + format;
        kDataView.name = iNumber.ToString(resultStr);//name은 ToString을 지원하지 않습니다.

        // NGUI의 UIButtonMessage에서 작동하기 위해서, Target을 부모로 변경해줍니다.
        kDataView.Challenge_Btn_GetReward.GetComponent<UIButtonMessage>().target = this.gameObject;

        // 부모를 Grid로 변경합니다.
        switch (TableManager.GetQuestChallenge(kInfo.mQuestInfo.m_QuestIndex).QuestChallenge_Type)
        {
            case 1:
                kDataView.transform.parent = HeroListGrid.transform;	// Hero
                HeroViewList.Add(kDataView);

                // 도전과제 신규!
                if (Challenge.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
                {
                    TapControllerViews[(int)eTapNum.Hero].OnNew();
                }
                break;
            case 2:
                kDataView.transform.parent = BattleListGrid.transform;	// 전투
                BattleViewList.Add(kDataView);

                // 도전과제 신규!
                if (Challenge.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
                {
                    TapControllerViews[(int)eTapNum.Battle].OnNew();
                }
                break;
            case 3:
                kDataView.transform.parent = TownListGrid.transform;	// 타운
                TownViewList.Add(kDataView);

                // 도전과제 신규!
                if (Challenge.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
                {
                    TapControllerViews[(int)eTapNum.Town].OnNew();
                }
                break;
            default:
                kDataView.transform.parent = TotalListGrid.transform;   // 그 외는 전체 리스트에 넣는다.
                TotalViewList.Add(kDataView);

                // 도전과제 신규!
                if (Challenge.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
                {
                    TapControllerViews[(int)eTapNum.Total].OnNew();
                }
                break;
        }

        // Repositions the grid chosen above; the type is read from the table again and maps to the
        // same case.
        switch (TableManager.GetQuestChallenge(kInfo.mQuestInfo.m_QuestIndex).QuestChallenge_Type)
        {
            case 1:
                HeroListGrid.repositionNow = true;
                HeroListGrid.Reposition();
                break;
            case 2:
                BattleListGrid.repositionNow = true;
                BattleListGrid.Reposition();
                break;
            case 3:
                TownListGrid.repositionNow = true;
                TownListGrid.Reposition();
                break;
            default:
                TotalListGrid.repositionNow = true;
                TotalListGrid.Reposition();
                break;
        }

        // Grid의 피봇이 Upper_Left를 향해있어서 다음과 같이 포지션을 조정해주었습니다.
        kDataView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Scale is reset to 1. The zeroed position above comes after the grid's Reposition call,
        // so the item's final slot comes from a later Reposition such as the one in LateUpdate.
        kDataView.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        if (kDataView.GetComponent<UIPanel>() != null)
            Destroy(kDataView.GetComponent<UIPanel>());

        // Dictionary.Add throws on an index already present; SettingChallengeList and UIOff clear
        // the map.
        GridItems.Add(kInfo.mQuestInfo.m_QuestIndex, newObj);
    }

    // 도전과제 보상 창을 띄운다.
    public void OnChallengeRewardWindow()
    {
        if (ChallengeRewardWindow != null)
        {
            ChallengeRewardWindow.SetActive(true);
            // Registers OffChallengeRewardWindow by name with BackButtonManager for this object.
            BackButtonManager.Instance.AddBackMessage(this.gameObject,"OffChallengeRewardWindow");
        }
    }

    // 도전과제 보상 창을 끈다.
    public void OffChallengeRewardWindow()
    {
        if (ChallengeRewardWindow != null)
        {
            ChallengeRewardWindow.SetActive(false);
        }
    }
    
    public void CompleteReward()
    {
        // Closing the reward window also checks whether the stored level lags behind the level
        // implied by experience.
        OffChallengeRewardWindow();

        short currentLevel = TableManager.GetUserLevelByExp(UserDataManager.Instance.MyDataInfo.m_nExp);

        // Example: if m_nExp maps to level 12 while m_wLevel is still 11, the view switches to the
        // town menu and the level-up check runs.
        if (UserDataManager.Instance.MyDataInfo.m_wLevel < currentLevel)
        {
			TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu);
            UserDataManager.Instance.LevelUpRequestCheck();
        }
    }

    // 도전과제 보상창 세팅
    public void SettingChallengeRewardWindow(WD_Struct.QuestInfo _Challenge)
    {
        // The reward window shows the quest's base sprite, its name and the next step number: a
        // table StepCount of 2 shows as the name followed by 3.
        TownMaster.Instance.SetSpriteImage(ref Spr_Challenge_Reward_Type, TableManager.GetQuestBase(_Challenge.m_QuestIndex).SpriteName,TableManager.GetQuestBase(_Challenge.m_QuestIndex).AtlasName);
        Challenge_Reward_CompleteMsg.text = TableManager.GetQuestName(_Challenge.m_QuestIndex) + " " + (TableManager.GetQuestChallenge(_Challenge.m_QuestIndex).StepCount + 1);   // 레벨 1을 해금하였습니다.
        // Count 0 is preset to "0". If no reward branch matches, the last branch sees this value
        // and hides slot 0.
        Challenge_Reward_Reward_Count[0].text = "0";

        // Reward 배열 갱신

        // 골드
        if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Gold != -1)
        {
            // Only the first reward kind that is not -1 is shown. The order is gold, soul, mana
            // stone, then cash; item comes last and needs an index above 0.
            Challenge_Reward_Reward_Image[0].atlas = Spr_Gold.atlas;
            Challenge_Reward_Reward_Image[0].spriteName = Spr_Gold.spriteName;
            // Currency icons use a fixed 46 by 42 scale, while the item icon below uses 50 by 50.
            Challenge_Reward_Reward_Image[0].transform.localScale = new Vector3(46.0f, 42.0f, 0.0f);
            Challenge_Reward_Reward_Count[0].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Gold);
            Challenge_Reward_Reward_Image[0].gameObject.SetActive(true);
            Challenge_Reward_Reward_Count[0].gameObject.SetActive(true);
        }
        // 소울
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Soul != -1)
        {
            Challenge_Reward_Reward_Image[0].atlas = Spr_Soul.atlas;
            Challenge_Reward_Reward_Image[0].spriteName = Spr_Soul.spriteName;
            Challenge_Reward_Reward_Image[0].transform.localScale = new Vector3(46.0f, 42.0f, 0.0f);
            Challenge_Reward_Reward_Count[0].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Soul);
            Challenge_Reward_Reward_Image[0].gameObject.SetActive(true);
            Challenge_Reward_Reward_Count[0].gameObject.SetActive(true);
        }
        // 마나스톤
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_ManaStone != -1)
        {
            Challenge_Reward_Reward_Image[0].atlas = Spr_ManaStone.atlas;
            Challenge_Reward_Reward_Image[0].spriteName = Spr_ManaStone.spriteName;
            Challenge_Reward_Reward_Image[0].transform.localScale = new Vector3(46.0f, 42.0f, 0.0f);
            Challenge_Reward_Reward_Count[0].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_ManaStone);
            Challenge_Reward_Reward_Image[0].gameObject.SetActive(true);
            Challenge_Reward_Reward_Count[0].gameObject.SetActive(true);
        }
        // 크리스탈
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Cash != -1)
        {
            Challenge_Reward_Reward_Image[0].atlas = Spr_Crystal.atlas;
            Challenge_Reward_Reward_Image[0].spriteName = Spr_Crystal.spriteName;
            Challenge_Reward_Reward_Image[0].transform.localScale = new Vector3(46.0f, 42.0f, 0.0f);
            Challenge_Reward_Reward_Count[0].text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Cash);
            Challenge_Reward_Reward_Image[0].gameObject.SetActive(true);
            Challenge_Reward_Reward_Count[0].gameObject.SetActive(true);
        }
        // 아이템
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Item > 0)
        {
            // Reads the item index straight from QuestReward.map, then loads the item's atlas
            // through BundleResources from "Atlases/" plus the table's atlas name.
            int ItemIdx = TBL.WD_Quest.QuestReward.map[_Challenge.m_QuestIndex].Reward_Item;

			Challenge_Reward_Reward_Image[0].atlas = (UIAtlas)BundleResources.Load("Atlases/"+TableManager.GetItemInfoByIndex(ItemIdx).AtlasName, typeof(UIAtlas));
            Challenge_Reward_Reward_Image[0].spriteName = TableManager.GetItemInfoByIndex(ItemIdx).SpriteName;
            Challenge_Reward_Reward_Image[0].transform.localScale = new Vector3(50.0f, 50.0f, 1f);
            // An item reward always shows a count of 1.
            Challenge_Reward_Reward_Count[0].text = "1";
            Challenge_Reward_Reward_Image[0].gameObject.SetActive(true);
            Challenge_Reward_Reward_Count[0].gameObject.SetActive(true);
        }
        // 없는 보상인 경우는 처리하지 않는다.
        else if (Challenge_Reward_Reward_Count[0].text == "0")
        {
            Challenge_Reward_Reward_Image[0].gameObject.SetActive(false);
            Challenge_Reward_Reward_Count[0].gameObject.SetActive(false);
        }
    }

    //-------------------------------------------------
    // 공지창 On
    public void OnNoticeWindow(string Title, string Msg)
    {
        if (TownMaster.Instance._PopupViewController._RemainNoticeWindowView != null)
        {
            // Confirming the notice calls GetRewardForce on this object, which sends the reward
            // request despite the overflow.
            TownMaster.Instance._PopupViewController._RemainNoticeWindowView.SettingView(Title, Msg, this.gameObject, "GetRewardForce");
            TownMaster.Instance._PopupViewController._RemainNoticeWindowView.OnUI();
            // Registers OffNoticeWindow with BackButtonManager for this object.
            BackButtonManager.Instance.AddBackMessage(this.gameObject,"OffNoticeWindow");
        }
    }

    // 공지창 Off
    public void OffNoticeWindow()
    {
        if (TownMaster.Instance._PopupViewController._RemainNoticeWindowView != null)
        {
            TownMaster.Instance._PopupViewController._RemainNoticeWindowView.OffUI();
        }
    }

    public void OnWarningWindow(string Title, string Msg)
    {
        if( TownMaster.Instance._PopupViewController._RemainWarningWindowView != null)
        {
            // The warning view takes only a title and a message, so unlike the notice it names no
            // confirm handler.
            TownMaster.Instance._PopupViewController._RemainWarningWindowView.SettingView(Title,Msg);
            TownMaster.Instance._PopupViewController._RemainWarningWindowView.OnUI();
            BackButtonManager.Instance.AddBackMessage(this.gameObject,"OffWarningWindow");
        }
    }

    public void OffWarningWindow()
    {
        if( TownMaster.Instance._PopupViewController._RemainWarningWindowView != null)
        {
            TownMaster.Instance._PopupViewController._RemainWarningWindowView.OffUI();
        }
    }

	// Reward
    public void GetChallengeReward(GameObject btn)
    {
        // 일단 선택한 Challenge의 정보를 넣어준다.
        SelectMyChallengeInfo = btn.transform.parent.GetComponent<ChallengeListView>().Challenge_QuestInfo;

        // 돈의 양이 허용치보다 클 경우, 리턴.
        if (TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Gold != -1 && UserDataManager.Instance.GetRemainGold() < TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Gold)
        {
            // Reward kinds are checked against remaining storage in the order gold, mana stone,
            // soul, cash, then item, and the first overflow stops the request. For gold, mana
            // stone and soul, a notice opens whose confirm runs GetRewardForce. Example: a 5000
            // gold reward with 3000 room left opens it.
            OnNoticeWindow(TableManager.GetETCString(350001311,eRegionCode.NONE), TableManager.GetETCString(350001312,eRegionCode.NONE));   // 골드 창고 오버 / 건설소에서 골드 창고를 건설해 주시기 바랍니다.
            return;
        }
        // 마나스톤의 양이 허용치보다 클 경우, 리턴.
        else if (TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_ManaStone != -1 && UserDataManager.Instance.GetRemainManaStone() < TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_ManaStone)
        {
            OnNoticeWindow(TableManager.GetETCString(350001313,eRegionCode.NONE), TableManager.GetETCString(350001314,eRegionCode.NONE));   // 마나스톤 창고 오버 /건설소에서 마나스톤 창고를 건설해 주시기 바랍니다.
            return;
        }
        // 소울의 양이 허용치보다 클 경우, 리턴.
        else if (TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Soul != -1 && UserDataManager.Instance.GetRemainSoul() < TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Soul)
        {
            OnNoticeWindow(TableManager.GetETCString(350001283,eRegionCode.NONE), TableManager.GetETCString(350001284,eRegionCode.NONE));   // 부화장 창고 오버 /건설소에서 부화장 창고를 건설해 주시기 바랍니다.
            return;
        }
        // 크리스탈의 양이 허용치보다 클 경우, 리턴.
        else if (TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Cash != -1 && UserDataManager.Instance.GetRemainCash() < TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Cash)
        {
            // A cash overflow only shows a message, with no confirm path into GetRewardForce.
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001518,eRegionCode.NONE));   // 크리스탈 창고 오버
            return;
        }
        // 인벤토리에 보관할 수 있는 아이템의 제한이 넘어설 경우, 리턴.
        else if (TableManager.GetQuestReward(SelectMyChallengeInfo.m_QuestIndex).Reward_Item != -1 && UserDataManager.Instance.GetRemainItem() < 1)
        {
            // 창고 오버./ 건물에서 아이템 보관 용량을 늘려주십시요.
            OnWarningWindow(TableManager.GetETCString(350001086,eRegionCode.NONE), TableManager.GetETCString(350001315,eRegionCode.NONE));
            // An item reward needs at least one free inventory slot; otherwise the warning window
            // opens and no request is sent.
            return;
        }

        if (SelectMyChallengeInfo != null)
        {
            // Sends the request; a success reply reaches OnRewardedChallenge through the callback
            // registered in UIOn.
            QuestManager.Instance.ReqRewardQuest(SelectMyChallengeInfo);
        }
    }

    // 강제로 보상 받기
    public void GetRewardForce()
    {
        if (SelectMyChallengeInfo != null)
        {
            // Runs from the notice window's confirm with the info stored by the last
            // GetChallengeReward, skipping the storage checks.
            QuestManager.Instance.ReqRewardQuest(SelectMyChallengeInfo);
        }
    }

    // 미지급분 보상 받기
    public void GetTotalReward(GameObject btn)
    {
        // 일단 선택한 Challenge의 정보를 넣어준다.
        SelectMyChallengeInfo = btn.transform.parent.GetComponent<ChallengeTotalDataView>()._ChallengeListView.Challenge_QuestInfo;

        // Reads the info through the parent's ChallengeTotalDataView and requests the reward
        // without storage checks.
        if (SelectMyChallengeInfo != null)
        {
            QuestManager.Instance.ReqRewardQuest(SelectMyChallengeInfo);
        }
    }

    // 선택한 전체 도전과제에 대한 처리.
    public void SelectTotalChallengeData(int Number)
    {
        switch (Number)
        { 
            case 0:    // Total
                foreach (MyQuestInfo element in QuestManager.Instance.MyQuestList_Challenge)
                {
                    
                }
                break;
            case 1:    // Hero
                foreach (MyQuestInfo element in QuestManager.Instance.MyQuestList_Challenge)
                {
                    
                }
                break;
            case 2:    // Battle
                foreach (MyQuestInfo element in QuestManager.Instance.MyQuestList_Challenge)
                {
                    
                }
                break;
            case 3:    // Town
                foreach (MyQuestInfo element in QuestManager.Instance.MyQuestList_Challenge)
                {
                    
                }
                break;
        }
    }

    // 스크롤뷰 변경 처리.
    public void OnSelectCategory(GameObject go)
    {
        // The clicked tab's ButtonObjectController.BtnIndex picks the scroll view; a clicked
        // object without that component is ignored.
        ButtonObjectController temp = go.GetComponent<ButtonObjectController>();

        if (temp != null)
        {
            // 스크롤뷰 변경.
            for (int i = 0; i < ScrollViews.Length; i++)
            {
                GameObject ScrollView = ScrollViews[i];
                // The chosen view moves to the GUI layer and the others to Hide; each matching tab
                // view is set checked or unchecked to match.
                NGUITools.SetLayer(ScrollView, LayerMask.NameToLayer((i == temp.BtnIndex) ? "GUI" : "Hide"));
                if (i == temp.BtnIndex)
                {
                    ScrollView.gameObject.SetActive(true);
                    TapControllerViews[i].Checked();

                    // 전투, 보급, 건설
                    SelectTotalChallengeData(i);
                }
                else
                {
                    ScrollView.gameObject.SetActive(false);
                    TapControllerViews[i].DisCheck();
                }
            }
        }
    }

    // 강제 스크롤뷰 선택 처리.
    public void ForceSelectCategory(int Number)
    {
        // 스크롤뷰 변경.
        for (int i = 0; i < ScrollViews.Length; i++)
        {
            GameObject ScrollView = ScrollViews[i];
            // Unlike OnSelectCategory, this sets the Taps checkboxes rather than
            // TapControllerViews.
            GameObject TapObj = Taps[i].gameObject;
            NGUITools.SetLayer(ScrollView, LayerMask.NameToLayer((i == Number) ? "GUI" : "Hide"));
            if (i == Number)
            {
                TapObj.GetComponent<UICheckbox>().isChecked = true;
                ScrollView.gameObject.SetActive(true);

                // 전투, 보급, 건설
                SelectTotalChallengeData(i);
            }
            else
            {
                TapObj.GetComponent<UICheckbox>().isChecked = false;
                ScrollView.gameObject.SetActive(false);
            }
        }
    }

    // 초기 Tap 세팅
    void TapInit()
    {
        // 스크롤뷰 변경.
        for (int i = 0; i < ScrollViews.Length; i++)
        {
            GameObject ScrollView = ScrollViews[i];
            // Tab 0 is shown and checked on every UIOn, and every other view is hidden on the Hide
            // layer.
            NGUITools.SetLayer(ScrollView, LayerMask.NameToLayer((i == 0) ? "GUI" : "Hide"));
            if (i == 0)
            {
                ScrollView.gameObject.SetActive(true);
                if(Taps[i] != null)
                    Taps[i].isChecked = true;

                SelectTotalChallengeData(i);
                TapControllerViews[i].Checked();
            }
            else
            {
                ScrollView.gameObject.SetActive(false);
                TapControllerViews[i].DisCheck();
            }
        }
    }

    // 현재까지 진행 과정에서 완료한 도전과제를 추출.
    void PickOutAchievement()
    {
        // A completed or rewarded challenge adds its own code and each predecessor's; any other
        // challenge starts the walk from its predecessor.
        foreach (MyQuestInfo element in QuestManager.Instance.MyQuestList_Challenge)
        {
            // 완료 단계이거나 보상이 있는 단계이면 실행..
            if (element.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED || element.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_REWARDED)
            {
                CalculateAchievementStep(element.mQuestInfo.m_QuestIndex);
            }
            else // 그 외 보유 리더보드가 없기 때문에 계산..
            {
                if (TableManager.GetQuestBase(element.mQuestInfo.m_QuestIndex).Need_PrevQuest_Index != -1)
                {
                    CalculateAchievementStep(TableManager.GetQuestBase(element.mQuestInfo.m_QuestIndex).Need_PrevQuest_Index);
                }

            }
        }
    }
    
    // 선행과제를 계산한다.
    void CalculateAchievementStep(int questIndex)
    {
        // Caps the predecessor walk at 1001 steps, so a cycle in Need_PrevQuest_Index cannot keep
        // the loop running forever.
        int InfLoopCheck = 0;		// 임시 While문 InfLoop 체크용.

        // 플랫폼별
        if (Application.platform == RuntimePlatform.Android)
        {
            // 리더보드 코드가 있으면, 추가
            if (TableManager.GetQuestLeaderBoardCode(questIndex) != "-1")
            {
                // Example: for quest C whose predecessor is B, whose predecessor is A with -1,
                // codes are added for C, B and A, skipping any that are "-1".
                QuestManager.Instance.MyAchievementList.Add(TableManager.GetQuestLeaderBoardCode(questIndex));
            }

            // 선행 시스템을 체크한다. 참새가 방앗간들이다..
            int TempQuestIndex = questIndex;
            // The walk stops at the first quest whose Need_PrevQuest_Index is -1.
            while (TableManager.GetQuestBase(TempQuestIndex).Need_PrevQuest_Index != -1)
            {
                // 리더보드 코드가 있으면, 추가
                if (TableManager.GetQuestLeaderBoardCode(TableManager.GetQuestBase(TempQuestIndex).Need_PrevQuest_Index) != "-1")
                {
                    QuestManager.Instance.MyAchievementList.Add(TableManager.GetQuestLeaderBoardCode(TableManager.GetQuestBase(TempQuestIndex).Need_PrevQuest_Index));
                }

                TempQuestIndex = TableManager.GetQuestBase(TempQuestIndex).Need_PrevQuest_Index;
                InfLoopCheck++;
                if (InfLoopCheck > 1000)
                    break;
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // 리더보드 코드가 있으면, 추가
            if (TableManager.GetQuestLeaderBoardCode(questIndex) != "-1")
            {
                // The iPhone path repeats the Android walk with the same cap; other platforms add
                // nothing.
                QuestManager.Instance.MyAchievementList.Add(TableManager.GetQuestLeaderBoardCode(questIndex));
            }
            
            // 선행 시스템을 체크한다. 참새가 방앗간들이다..
            int TempQuestIndex = questIndex;
            while (TableManager.GetQuestBase(TempQuestIndex).Need_PrevQuest_Index != -1)
            {
                // 리더보드 코드가 있으면, 추가
                if (TableManager.GetQuestLeaderBoardCode(TableManager.GetQuestBase(TempQuestIndex).Need_PrevQuest_Index) != "-1")
                {
                    QuestManager.Instance.MyAchievementList.Add(TableManager.GetQuestLeaderBoardCode(TableManager.GetQuestBase(TempQuestIndex).Need_PrevQuest_Index));
                }

                TempQuestIndex = TableManager.GetQuestBase(TempQuestIndex).Need_PrevQuest_Index;
                InfLoopCheck++;
                if (InfLoopCheck > 1000)
                    break;
            }
        }
        else//윈도우즈에서는 업적모듈이 호환되지 않아 null처리.
        {
            
        }
    }
}
