/*
 * Drives the mission screen. On UIOn it creates the MenuMission prefab under menuRootObject if
 * none is assigned, then builds one ChallengeListView row per quest in
 * QuestManager.Instance.MyQuestList_Mission and places each row in the day, week or month grid. It
 * also counts finished rows to enable, grey out or hide the three total-bonus buttons. Tab, reward
 * and notice buttons call the public handlers, which either show a notice or ask QuestManager to
 * request a reward. When the date stored in GlobalData no longer matches the current UTC day or
 * month, RequestReMissionList fetches a new list from the server and reruns the same rebuild
 * steps. The menuMission field is assigned only in InitFirstLoading, so methods that use it
 * without a null check need UIOn to have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using WD_Struct;
using WD_Define;
using TBL;
using WD_ProtocolTown;
using LitJson;

public class MissionViewController : GameViewController
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before any instance wakes and after an
    /// instance is destroyed.
    /// </summary>
    public static MissionViewController Instance;
    public UICamera ViewCamera;

	public GameObject TopParent = null;
    /// <summary>
    /// Per-category count of rows whose quest is not in the DOING state. OnAddMission increments
    /// them, InitView zeroes them, and CheckMissionProgress compares them with the matching list
    /// sizes.
    /// </summary>
    public int dayProgress;
    public int weekProgress;
    public int monthProgress;

    /// <summary>
    /// Table indices of the day, week and month total-bonus quests. Start reads them, and
    /// InitFirstLoading hands them to the total-data view once, so the values they hold at the
    /// first UIOn are the ones that view keeps.
    /// </summary>
    private int dayMissionBonusIndex;
    private int weekMissionBonusIndex;
    private int monthMissionBonusIndex;

    public GameObject menuRootObject;
    private MenuMission menuMission;

    protected void Awake()
    {
        Instance = this;
    }
    protected void OnDestroy()
    {
        Instance = null;
    }
    /// <summary>
    /// Rows created by OnAddMission for each category. Each list's Count is the total the matching
    /// progress counter must reach before a bonus button becomes claimable, and SettingMissionList
    /// clears the lists before every rebuild.
    /// </summary>
    protected List<ChallengeListView> DayViewList = new List<ChallengeListView>();
    protected List<ChallengeListView> WeekViewList = new List<ChallengeListView>();
    protected List<ChallengeListView> MonthViewList = new List<ChallengeListView>();

	public GameObject _MissionCompleteGuideView;
	/// <summary>
	/// Mirrors whether the complete-guide view is shown; it only changes when
	/// _MissionCompleteGuideView is assigned.
	/// </summary>
	public bool IsNowOn = false;

	/// <summary>
	/// Guards InitFirstLoading so the prefab lookup and the bonus-index handoff run once per
	/// controller; it is set only after both have finished.
	/// </summary>
	bool FirstLoading = false;
	void InitFirstLoading()
	{
		if(FirstLoading)
			return;
		
		if(TopParent == null)
		{			
			// The new panel is reparented under menuRootObject and reset to the parent's origin at
			// unit scale, so its layout does not depend on where Instantiate placed it.
			TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuMisson")) as GameObject;
			TopParent.transform.parent = menuRootObject.transform;
			TopParent.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			TopParent.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);			
			TopParent.SetActive(true);  // 비활성화된 상태로 만들어지기 때문에 켜준다.
		}
		
		menuMission = TopParent.GetComponent<MenuMission>();	
		menuMission._MissionTotalDataView.SetttingMissionBonusQuestIndex(dayMissionBonusIndex, weekMissionBonusIndex, monthMissionBonusIndex);	
	
		FirstLoading = true;
	}
    // Use this for initialization
    void Start()
    {
        // Plain assignment replaces any handler QuestManager already held for completed missions.
        QuestManager.Instance.onCompleteMission = OnCompleteMission;	

        dayMissionBonusIndex = TableManager.GetMissionBonusQuestIndex(QUEST_CONDITION.QT_DBONUS_ACHIEVEMENT);
        weekMissionBonusIndex = TableManager.GetMissionBonusQuestIndex(QUEST_CONDITION.QT_WBONUS_ACHIEVEMENT);
        monthMissionBonusIndex = TableManager.GetMissionBonusQuestIndex(QUEST_CONDITION.QT_MBONUS_ACHIEVEMENT);
    }

    /// <summary>
    /// Hides the panel, detaches the reward callback set in UIOn, turns the camera off and destroys
    /// every row, so the next UIOn rebuilds the lists from scratch. menuMission is null if the
    /// screen was never opened, which is why the grid cleanup checks it.
    /// </summary>
    public override void UIOff()
    {
		if(TopParent != null)		
			TopParent.SetActive(false);		
	
        IsViewing = false;
        QuestManager.Instance.onRewardedMission = null;        
        SetCameraActive(false);
		
		if(menuMission != null)
		{
		    foreach (UIGrid Grid in menuMission.ListGridList)
		    {
		        DeleteList(Grid);
		    }
		}		
		
		QuestManager.Instance.CheckNewMission();
        
		OffBaseMenu(true);

    }

	/// <summary>
	/// Returns null instead of throwing when no camera is wired in the inspector.
	/// </summary>
	protected override GameObject GetUICamera ()
	{
		if(ViewCamera == null)
			return null;
		
		return ViewCamera.gameObject;
	}
	
    /// <summary>
    /// The order matters. InitFirstLoading must come first because later steps dereference
    /// menuMission, and InitView zeroes the counters that SettingMissionList then recounts.
    /// SaveListPos records panel positions once, before RepositionList moves the drag panels back
    /// to them, and CheckMissionProgress reads the rebuilt list counts. CheckMissionListRequest
    /// runs near the end; when the stored date is stale, its server reply rebuilds everything
    /// again.
    /// </summary>
    public override void UIOn()
    {
		InitFirstLoading();
		
		if(TopParent != null)			
			TopParent.SetActive(true);        
        	

		BaseInitUSerDataSetting();
		
		SetBaseMenuBuildingName(TableManager.GetETCString(350001397));
		OnBaseMenu(true);
		
        // Set here and cleared in UIOff, so reward results reach this controller only while the
        // screen is open.
        QuestManager.Instance.onRewardedMission = OnRewardedMission;
        
		InitView();
        SettingMissionList();
		SaveListPos();
		TapInit();
		RepositionList();
        CheckMissionProgress();
        IsViewing = true;
        SetCameraActive(true);

        CheckMissionListRequest();
		OffMissionCompleteGuide();
    }

    /// <summary>
    /// Repositions every grid each frame while the view is open. IsViewing is set true at the end
    /// of UIOn, after menuMission has been assigned there.
    /// </summary>
    void LateUpdate()
    {
        if (!IsViewing) return;

        foreach(UIGrid Grid in menuMission.ListGridList)
		    Grid.Reposition();        
    }
	
	/// <summary>
	/// Shows the complete-guide view and sets IsNowOn; both steps are skipped when no view is
	/// assigned.
	/// </summary>
	public void OnMissionCompleteGuide()
	{
        if (_MissionCompleteGuideView != null)
        {
			IsNowOn = true;
            _MissionCompleteGuideView.SetActive(true);
        }
	}
	public void OffMissionCompleteGuide()
	{
		if (_MissionCompleteGuideView != null)
		{
			IsNowOn = false;
            _MissionCompleteGuideView.SetActive(false);
		}
	}
	
	void SaveListPos()
	{
		// 첫 로딩시에만 저장하도록, SetActive(false)-(true)시에는 저장되기 전의 리스트 위치로 이동
		if(menuMission == null)
			return;
		
    	// IsFirstLoad lives on the MenuMission component, so positions are captured once per panel
    	// instance and survive UIOff/UIOn cycles. A null panel keeps whatever FirstListPos values
    	// it already had.
    	if(menuMission.IsFirstLoad)
		{	
			if(menuMission.DayPanel != null)
			{
				menuMission.FirstListPosX_Day = menuMission.DayPanel.transform.localPosition.x;
                menuMission.FirstListPosY_Day = menuMission.DayPanel.transform.localPosition.y;
			}
			
			if(menuMission.WeekPanel != null)
			{
				menuMission.FirstListPosX_Week = menuMission.WeekPanel.transform.localPosition.x;
                menuMission.FirstListPosY_Week = menuMission.WeekPanel.transform.localPosition.y;
			}
			
			if(menuMission.MonthPanel != null)
			{
				menuMission.FirstListPosX_Month = menuMission.MonthPanel.transform.localPosition.x;
                menuMission.FirstListPosY_Month = menuMission.MonthPanel.transform.localPosition.y;			
			}
							
			menuMission.IsFirstLoad = false;
		}	
	}
	
	/// <summary>
	/// These wrappers forward to MenuMission when it exists and do nothing before the first UIOn.
	/// </summary>
	public void OffAllNew()
	{
		if(menuMission != null)		
    		menuMission.OffAllNew();
	}
	
	public void OnNew_Day()
	{
		if(menuMission != null)		
    		menuMission.OnNew_Day();			
	}
	public void OnNew_Week()
	{
		if(menuMission != null)		
    		menuMission.OnNew_Week();						
	}
	public void OnNew_Month()
	{
		if(menuMission != null)		
    		menuMission.OnNew_Month();										
	}
	
	/// <summary>
	/// Moves each drag panel back to the position SaveListPos captured, so reopening the screen
	/// shows every list at its first-load scroll position.
	/// </summary>
	void RepositionList()
    {		
		if(menuMission == null)
			return;
		
		if(menuMission.DayPanel != null)
	        TownMaster.Instance.InitDragPanel(ref menuMission.DayPanel, menuMission.FirstListPosX_Day, menuMission.FirstListPosY_Day);
		
		if(menuMission.WeekPanel != null)
        	TownMaster.Instance.InitDragPanel(ref menuMission.WeekPanel, menuMission.FirstListPosX_Week, menuMission.FirstListPosY_Week);
		
		if(menuMission.MonthPanel != null)
			TownMaster.Instance.InitDragPanel(ref menuMission.MonthPanel, menuMission.FirstListPosX_Month, menuMission.FirstListPosY_Month);		
    }
	
	/// <summary>
	/// For each category, the button is claimable when progress has reached the row count and the
	/// bonus is not rewarded, is disabled and greyed once rewarded, and is hidden otherwise.
	/// Example: with 5 daily rows and 3 of them finished, 3 &gt;= 5 is false, so an unrewarded day
	/// bonus hides the button. With no daily rows, 0 &gt;= 0 is true, so the button is claimable
	/// unless the bonus was already rewarded.
	/// </summary>
	public void CheckMissionProgress()
    {
        menuMission._MissionTotalDataView.SetttingMissionTotalDataDay(dayProgress, DayViewList.Count);
        menuMission._MissionTotalDataView.SetttingMissionTotalDataWeek(weekProgress, WeekViewList.Count);
        menuMission._MissionTotalDataView.SetttingMissionTotalDataMonth(monthProgress, MonthViewList.Count);


        // All three buttons are reactivated first because the else branches below may have hidden
        // them on an earlier call.
        menuMission._MissionTotalDataView.ImageButton_Day.gameObject.SetActive(true);
        menuMission._MissionTotalDataView.ImageButton_Week.gameObject.SetActive(true);
        menuMission._MissionTotalDataView.ImageButton_Month.gameObject.SetActive(true);

        // 전체보상과제 보상 완료여부 
        if (dayProgress >= DayViewList.Count && QuestManager.Instance.MyQuestDayBonus.eState != QUEST_STATE.eQUESTSTATE_REWARDED)
        {
			menuMission._MissionTotalDataView.ImageButton_Day.isEnabled = true;			
			
			menuMission._MissionTotalDataView.ImageButton_Day.normalSprite = "Button14";
			menuMission._MissionTotalDataView.ImageButton_Day.hoverSprite = "Button14";
			menuMission._MissionTotalDataView.ImageButton_Day.pressedSprite = "Button14";			
			menuMission._MissionTotalDataView.ImageButton_Day.disabledSprite = "Button09";			
        }
        else if (QuestManager.Instance.MyQuestDayBonus.eState == QUEST_STATE.eQUESTSTATE_REWARDED)
        {      	
			// In the rewarded state every sprite is Button09, so the button looks the same in all
			// states, and its label is tinted grey.
			menuMission._MissionTotalDataView.ImageButton_Day.isEnabled = false;

			menuMission._MissionTotalDataView.ImageButton_Day.normalSprite = "Button09";			
			menuMission._MissionTotalDataView.ImageButton_Day.hoverSprite = "Button09";
			menuMission._MissionTotalDataView.ImageButton_Day.pressedSprite = "Button09";			
			menuMission._MissionTotalDataView.ImageButton_Day.disabledSprite = "Button09";			
			
			menuMission._MissionTotalDataView.Label_ButtonDay.color = new Color(0.8f, 0.8f, 0.8f);
		}
        else
        {
            menuMission._MissionTotalDataView.ImageButton_Day.gameObject.SetActive(false);
        }

        if (weekProgress >= WeekViewList.Count && QuestManager.Instance.MyQuestWeekBonus.eState != QUEST_STATE.eQUESTSTATE_REWARDED)
        {
			menuMission._MissionTotalDataView.ImageButton_Week.isEnabled = true;
			
			menuMission._MissionTotalDataView.ImageButton_Week.normalSprite = "Button14";
			menuMission._MissionTotalDataView.ImageButton_Week.hoverSprite = "Button14";
			menuMission._MissionTotalDataView.ImageButton_Week.pressedSprite = "Button14";			
			menuMission._MissionTotalDataView.ImageButton_Week.disabledSprite = "Button09";			
        }
        else if (QuestManager.Instance.MyQuestWeekBonus.eState == QUEST_STATE.eQUESTSTATE_REWARDED)
        {
   			menuMission._MissionTotalDataView.ImageButton_Week.isEnabled = false;			

			menuMission._MissionTotalDataView.ImageButton_Week.normalSprite = "Button09";			
			menuMission._MissionTotalDataView.ImageButton_Week.hoverSprite = "Button09";
			menuMission._MissionTotalDataView.ImageButton_Week.pressedSprite = "Button09";			
			menuMission._MissionTotalDataView.ImageButton_Week.disabledSprite = "Button09";			

			menuMission._MissionTotalDataView.Label_ButtonWeek.color = new Color(0.8f, 0.8f, 0.8f);
		}
        else
        {
            menuMission._MissionTotalDataView.ImageButton_Week.gameObject.SetActive(false);
        }

        if (monthProgress >= MonthViewList.Count && QuestManager.Instance.MyQuestMonthBonus.eState != QUEST_STATE.eQUESTSTATE_REWARDED)
        {
			menuMission._MissionTotalDataView.ImageButton_Month.isEnabled = true;			
			
			menuMission._MissionTotalDataView.ImageButton_Month.normalSprite = "Button14";
			menuMission._MissionTotalDataView.ImageButton_Month.hoverSprite = "Button14";
			menuMission._MissionTotalDataView.ImageButton_Month.pressedSprite = "Button14";			
			menuMission._MissionTotalDataView.ImageButton_Month.disabledSprite = "Button09";							
        }        
        else if (QuestManager.Instance.MyQuestMonthBonus.eState == QUEST_STATE.eQUESTSTATE_REWARDED)
        {
            menuMission._MissionTotalDataView.ImageButton_Month.isEnabled = false;

			menuMission._MissionTotalDataView.ImageButton_Month.normalSprite = "Button09";			
			menuMission._MissionTotalDataView.ImageButton_Month.hoverSprite = "Button09";
			menuMission._MissionTotalDataView.ImageButton_Month.pressedSprite = "Button09";			
			menuMission._MissionTotalDataView.ImageButton_Month.disabledSprite = "Button09";			
			
			menuMission._MissionTotalDataView.Label_ButtonMonth.color = new Color(0.8f, 0.8f, 0.8f);
		}
        else
        {
            menuMission._MissionTotalDataView.ImageButton_Month.gameObject.SetActive(false);
        }
    }
	
	
	/// <summary>
	/// Compares the day and month stored at the last list fetch with the current UTC day and month;
	/// any difference sends a new list request.
	/// </summary>
	void CheckMissionListRequest()
	{
		// 일일 퀘스트 리스트 전체 업데이트
        if (GlobalData.Instance.Date_Day != System.DateTime.UtcNow.Day || GlobalData.Instance.Date_Month != System.DateTime.UtcNow.Month)//쿼스트 갱신시간
        {
            RequestReMissionList();
        }
		
		// 주간 퀘스트 리스트 전체 업데이트
		if (GlobalData.Instance.Date_DayOfWeek == "Monday")//쿼스트 갱신시간
		{
			if (GlobalData.Instance.Date_Day != System.DateTime.UtcNow.Day || GlobalData.Instance.Date_Month != System.DateTime.UtcNow.Month)
			{
				RequestReMissionList();
			}
		}		
	}	
	
	
    void OnCompleteMission(MyQuestInfo kInfo)
    {

    }

	void OnRewardedMission(int QuestIndex, int iErrorCode)
	{
	}

	/// <summary>
	/// Closes the reward window, checks the progress tab and unchecks the level tab, zeroes the
	/// three progress counters and clears the new markers. It must run before SettingMissionList,
	/// which counts up from these zeros.
	/// </summary>
	void InitView() //일일 위클리 업적 초기화
	{
		OffMissionRewardWindow();
        if (menuMission.Tap_Progress != null)
            menuMission.Tap_Progress.isChecked = true;
        if (menuMission.Tap_Level != null)
            menuMission.Tap_Level.isChecked = false;

		dayProgress = 0;
		weekProgress = 0;
		monthProgress = 0;
		
        if (menuMission != null)
        	menuMission.OffAllNew();		
	}
	
	/// <summary>
	/// Destroys the existing rows, clears the per-category lists and creates one row per mission in
	/// QuestManager's list. Unity defers Destroy until after the current frame's update, so the old
	/// rows are still children of the grids during this frame.
	/// </summary>
	public void SettingMissionList()
	{	
		foreach(UIGrid Grid in menuMission.ListGridList)
		{
		    DeleteList(Grid);
		}
		
		DayViewList.Clear();
		WeekViewList.Clear();
		MonthViewList.Clear();

		foreach (MyQuestInfo kInfo in QuestManager.Instance.MyQuestList_Mission)
		{				
			OnAddMission(kInfo);
		}

	}
	/// <summary>
	/// Destroys every child row of the grid and then repositions it; a null grid is ignored.
	/// Because Destroy takes effect only later in the frame, childCount does not change inside the
	/// loop and each index stays valid.
	/// </summary>
	public void DeleteList(UIGrid Grid)
	{
	    if (Grid != null)
	    {
	        var ChildrenList = new Transform[Grid.transform.childCount];
	        for (int i = 0; i < Grid.transform.childCount; i++)
	        {
	            ChildrenList[i] = Grid.transform.GetChild(i);
	            Destroy(ChildrenList[i].gameObject);
	        }

	        Grid.repositionNow = true;
	        Grid.Reposition();
	    }
	}
	
	/// <summary>
	/// Builds one row from the quest tables (icon, name, description, progress and reward fields)
	/// and names it for ordering. It then parents the row under the grid whose category string
	/// matches the quest's QuestBaseType and adds it to that category's list. The category's
	/// counter rises for any state other than DOING, and a COMPLETED quest also turns on that
	/// category's new marker.
	/// </summary>
	public void OnAddMission(MyQuestInfo _myQuestInfo)
	{
		QuestInfo _QuestInfo = _myQuestInfo.mQuestInfo;
			
		GameObject ChallengeViewItem = Instantiate(menuMission.ChallengeListItemPrefab,new Vector3(0.0f,0.0f,0.0f),Quaternion.identity) as GameObject;
		ChallengeListView ChallengeView = ChallengeViewItem.GetComponent<ChallengeListView>();
		ChallengeView.Challenge_QuestInfo = _QuestInfo;

		TownMaster.Instance.SetSpriteImage(ref ChallengeView.Spr_ChallengeType, TableManager.GetQuestBase(_QuestInfo.m_QuestIndex).SpriteName, TableManager.GetQuestBase(_QuestInfo.m_QuestIndex).AtlasName);

		// 설명과 이름은 테이블에서 받아옴
		ChallengeView.Challenge_Name.text = TableManager.GetQuestName(_QuestInfo.m_QuestIndex);

        ChallengeView.Challenge_Desc.text = TableManager.GetQuestDesc(_QuestInfo.m_QuestIndex);

		// The prefix orders rows by state when children are sorted by name: 0_ for completed, 1_
		// for doing, 2_ for anything else. Example: completed quest 2041 becomes "0_2041" and
		// sorts ahead of doing quest "1_15". Within a prefix the index is compared as text, so
		// "1_15" sorts before "1_9".
		string forSort = "";
		if (_QuestInfo.eState == QUEST_STATE.eQUESTSTATE_DOING)
		{
			// 진행중
			forSort = "1_";
		}
		else if (_QuestInfo.eState == QUEST_STATE.eQUESTSTATE_COMPLETED)
		{
			// 완료 (보상받기)
			forSort = "0_";
		}
		else
		{
			// 보상 완료
			forSort = "2_";
		}
		ChallengeView.SettingProressMission(_myQuestInfo);
		ChallengeView.SettingChallengeRewardField(_QuestInfo.m_QuestIndex);
		
		string MyOrderXGrid = forSort + _QuestInfo.m_QuestIndex.ToString();
		ChallengeView.name = MyOrderXGrid;

		// Sends the reward button's message to this controller. GetReward finds the quest through
		// the button's parent, so the button must stay a direct child of the row.
		ChallengeView.Challenge_Btn_GetReward.GetComponent<UIButtonMessage>().target = gameObject;

	    if (TableManager.GetQuestBase(_QuestInfo.m_QuestIndex).QuestBaseType == QUEST_CATEGORY.eMISSION_DAILY.ToString())
		{
		    ChallengeView.transform.parent = menuMission.DayListGrid.transform;

            DayViewList.Add(ChallengeView);

		    if (_QuestInfo.eState != QUEST_STATE.eQUESTSTATE_DOING)
		    {
		        dayProgress++;
		    }

		    if (_QuestInfo.eState == QUEST_STATE.eQUESTSTATE_COMPLETED)
		    {
		        if(menuMission != null)		
		        	menuMission.OnNew_Day();
            }

		}

	    else if (TableManager.GetQuestBase(_QuestInfo.m_QuestIndex).QuestBaseType == QUEST_CATEGORY.eMISSION_WEEK.ToString())
		{
		    ChallengeView.transform.parent = menuMission.WeekListGrid.transform;

	        WeekViewList.Add(ChallengeView);

		    if (_QuestInfo.eState != QUEST_STATE.eQUESTSTATE_DOING)
		    {
		        weekProgress++;
		    }
            
            if (_QuestInfo.eState == QUEST_STATE.eQUESTSTATE_COMPLETED)
            {
                if(menuMission != null)		
                	menuMission.OnNew_Week();
            }
		}
        else if (TableManager.GetQuestBase(_QuestInfo.m_QuestIndex).QuestBaseType == QUEST_CATEGORY.eMISSION_MONTH.ToString())
        {
            ChallengeView.transform.parent = menuMission.MonthListGrid.transform;

            MonthViewList.Add(ChallengeView);

            if (_QuestInfo.eState != QUEST_STATE.eQUESTSTATE_DOING)
            {
                monthProgress++;
            }
            if (_QuestInfo.eState == QUEST_STATE.eQUESTSTATE_COMPLETED)
            {
                if (menuMission != null)		
						menuMission.OnNew_Month();
            }
        }

	    else // 이런 것은 없다. 오류
		{
		}
		
		// A row whose type matches none of the three categories stays unparented and is counted in
		// no list. For the others, position and scale are reset relative to the grid just
		// assigned.
		ChallengeView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		ChallengeView.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		// A UIPanel on the prefab is removed, leaving the row's widgets to the panel above it in
		// the hierarchy.
		if (ChallengeView.GetComponent<UIPanel>() != null)
			Destroy(ChallengeView.GetComponent<UIPanel>());
	}
	
	/// <summary>
	/// Registers OffMissionRewardWindow with BackButtonManager so the back key closes the window;
	/// nothing is registered when no window is assigned.
	/// </summary>
	public void OnMissionRewardWindow()
	{
		if(menuMission.MissionRewardWindow != null)
		{
			menuMission.MissionRewardWindow.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(gameObject, "OffMissionRewardWindow");			
		}
	}
	public void OffMissionRewardWindow()
	{
		if(menuMission.MissionRewardWindow != null)
		{
			menuMission.MissionRewardWindow.SetActive(false);	
		}
	}
	
	public void CompleteReward()
	{
		OffMissionRewardWindow();
	}
	
	/// <summary>
	/// Fills the reward popup from the first reward field that is set, checked in the order gold,
	/// soul, mana stone, cash, item. A value of -1 marks an unused currency field, and an item
	/// needs an id above 0. Example: gold -1 and soul 50 gives "50" followed by the soul string. If
	/// no field matches, the previous message text stays.
	/// </summary>
	public void SettingMissionRewardWindow(QuestInfo _Challenge)
	{
		menuMission.Challenge_Reward_Name.text = TableManager.GetQuestName(_Challenge.m_QuestIndex);
		
		TownMaster.Instance.SetSpriteImage(ref menuMission.Spr_Challenge_Reward_Type, TableManager.GetQuestBase(_Challenge.m_QuestIndex).SpriteName, TableManager.GetQuestBase(_Challenge.m_QuestIndex).AtlasName);
		
        if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Gold != -1)
        {
            // [EA3C00] is an NGUI inline color code that tints the text after it.
            menuMission.Challenge_Reward_CompleteMsg.text = "[EA3C00]" 
				                                +TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Gold.ToString() 
				                                + " " + TableManager.GetETCString(350001934);
        }
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Soul != -1)
        {
            menuMission.Challenge_Reward_CompleteMsg.text = "[EA3C00]" 
				                                +TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Soul.ToString() 
				                                + " " + TableManager.GetETCString(350001935);
        }
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_ManaStone != -1)
        {
            menuMission.Challenge_Reward_CompleteMsg.text = "[EA3C00]" 
				                                +TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_ManaStone.ToString() 
				                                + " " + TableManager.GetETCString(350001936);
        }
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Cash != -1)
        {
            menuMission.Challenge_Reward_CompleteMsg.text = "[EA3C00]" 
				                                +TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Cash.ToString() 
				                                + " " + TableManager.GetETCString(350001937);
        }
        else if (TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Item > 0)
        {
            // 아이템은 itembase에서 이름 검색
            int itemId = TableManager.GetQuestReward(_Challenge.m_QuestIndex).Reward_Item;
            menuMission.Challenge_Reward_CompleteMsg.text = "[EA3C00]" 
				                                + TableManager.GetItemName(itemId) 
				                                + " " + TableManager.GetETCString(350001938);
        }
	}

	/// <summary>
	/// Handles a row's reward button. The quest comes from the ChallengeListView on the button's
	/// parent and is stored before any check, so GetItemForce can send it later. Each reward field
	/// that is set is compared, in the order gold, mana stone, soul, cash, item, with the matching
	/// UserDataManager remaining value. The first shortfall shows a notice instead of requesting,
	/// and only when there is none is ReqRewardMission sent. Example: a gold reward of 500 with
	/// GetRemainGold() returning 300 opens the gold notice.
	/// </summary>
	public void GetReward(GameObject btn)
	{
		menuMission.SelectMyMissionInfo = btn.transform.parent.GetComponent<ChallengeListView>().Challenge_QuestInfo;

		if (menuMission.SelectMyMissionInfo == null)
			return;
        if(menuMission.SelectMyMissionInfo.m_QuestIndex <= 0)
            return;

	    if (TableManager.GetQuestReward(menuMission.SelectMyMissionInfo.m_QuestIndex).Reward_Gold != -1
            && UserDataManager.Instance.GetRemainGold() < TableManager.GetQuestReward(menuMission.SelectMyMissionInfo.m_QuestIndex).Reward_Gold)
	    {
	        OnNoticeWindow(TableManager.GetETCString(350001311), TableManager.GetETCString(350001312));
	    }
        else if (TableManager.GetQuestReward(menuMission.SelectMyMissionInfo.m_QuestIndex).Reward_ManaStone != -1
                 && UserDataManager.Instance.GetRemainManaStone() < TableManager.GetQuestReward(menuMission.SelectMyMissionInfo.m_QuestIndex).Reward_ManaStone)
        {
			OnNoticeWindow(TableManager.GetETCString(350001313), TableManager.GetETCString(350001314));
        }
        else if (TableManager.GetQuestReward(menuMission.SelectMyMissionInfo.m_QuestIndex).Reward_Soul != -1
                 && UserDataManager.Instance.GetRemainSoul() < TableManager.GetQuestReward(menuMission.SelectMyMissionInfo.m_QuestIndex).Reward_Soul)
        {
			OnNoticeWindow(TableManager.GetETCString(350001283), TableManager.GetETCString(350001284));
        }
        else if (TableManager.GetQuestReward(menuMission.SelectMyMissionInfo.m_QuestIndex).Reward_Cash != -1
                 && UserDataManager.Instance.GetRemainCash() < TableManager.GetQuestReward(menuMission.SelectMyMissionInfo.m_QuestIndex).Reward_Cash)
        {
            // A cash shortfall goes through TownMaster's notice message rather than this screen's
            // notice window.
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001518));
        }
		
		
        else if (TableManager.GetQuestReward(menuMission.SelectMyMissionInfo.m_QuestIndex).Reward_Item != -1
                 && UserDataManager.Instance.GetRemainItem() < 1)
        {
			OnNoticeWindow(TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
        }
        else
        {
            // 보상 받는 함수 이쪽으로 가라
            if (menuMission.SelectMyMissionInfo != null) 
				QuestManager.Instance.ReqRewardMission(menuMission.SelectMyMissionInfo);
        }
	}
	
	/// <summary>
	/// Total-bonus buttons skip GetReward's checks and request the reward directly for the quest of
	/// the ChallengeListView held by the ChallengeTotalDataView on the button's parent.
	/// </summary>
	public void GetTotalReward(GameObject btn)
	{
        ChallengeListView ChallengeListView = btn.transform.parent.GetComponent<ChallengeTotalDataView>()._ChallengeListView;
        menuMission.SelectMyMissionInfo = ChallengeListView.Challenge_QuestInfo;

        // 보상 받는 함수 이쪽으로 가라
        if (menuMission.SelectMyMissionInfo != null) 
        	QuestManager.Instance.ReqRewardMission(menuMission.SelectMyMissionInfo);
	}
	
	/// <summary>
	/// Shows the scroll view whose index equals the clicked button's BtnIndex and hides the rest,
	/// switching both the active state and the layer between GUI and Hide, and updates each tab's
	/// check and new marker. Buttons without a ButtonObjectController are ignored.
	/// TapControllerViews needs at least as many entries as ScrollViews.
	/// </summary>
	public void OnSelectCategory(GameObject go)
	{
		ButtonObjectController ButtonController = go.GetComponent<ButtonObjectController>();
		if(ButtonController != null)
		{
		    for (int i = 0; i < menuMission.ScrollViews.Length; ++i)
		    {
		        GameObject _GameObject = menuMission.ScrollViews[i];
		        NGUITools.SetLayer(_GameObject, LayerMask.NameToLayer((i == ButtonController.BtnIndex) ? "GUI" : "Hide"));

                if (i == ButtonController.BtnIndex)
				{
				  	_GameObject.gameObject.SetActive(true);
					menuMission.TapControllerViews[i].Checked();
					menuMission.TapControllerViews[i].OnNew();
				}
				else
				{
				    _GameObject.gameObject.SetActive(false);
					menuMission.TapControllerViews[i].DisCheck();
					menuMission.TapControllerViews[i].OffNew();
				}
		    }
		}
	}

	/// <summary>
	/// Does the same from code for a given index, but ticks the Taps checkboxes instead of calling
	/// Checked or DisCheck. An index outside the range hides every view.
	/// </summary>
	public void ForceSelectCategory(int Number)
	{
		// OnClick을 강제로 호출
        for (int i = 0; i < menuMission.ScrollViews.Length; ++i)
        {
            GameObject _GameObject = menuMission.ScrollViews[i];
            GameObject TabObject = menuMission.Taps[i].gameObject;
			NGUITools.SetLayer(_GameObject, LayerMask.NameToLayer((i == Number) ? "GUI" : "Hide"));

			if (i == Number)
			{
				TabObject.GetComponent<UICheckbox>().isChecked = true;
			    _GameObject.gameObject.SetActive(true);
				menuMission.TapControllerViews[i].OnNew();
			}
			else
			{
				TabObject.GetComponent<UICheckbox>().isChecked = false;
                _GameObject.gameObject.SetActive(false);
				menuMission.TapControllerViews[i].OffNew();
			}
        }
    }

	/// <summary>
	/// Restores the tab saved in GlobalData.Instance.MissionCategory; a value outside the range
	/// hides every scroll view. Null Taps entries are skipped, but ScrollViews and
	/// TapControllerViews entries are used without checks.
	/// </summary>
	void TapInit()
    {
        for (int i = 0; i < menuMission.ScrollViews.Length; ++i)
        {
			if(i == GlobalData.Instance.MissionCategory)
            {
                GameObject _GameObject = menuMission.ScrollViews[i];
                _GameObject.gameObject.SetActive(true);
                
				if(menuMission.Taps[i] != null)
					menuMission.Taps[i].isChecked = true;
					
				menuMission.TapControllerViews[i].Checked();
				menuMission.TapControllerViews[i].OnNew();
            }
            else
            {
				if(menuMission.Taps[i] != null)
					menuMission.Taps[i].isChecked = false;
				
                GameObject _GameObject = menuMission.ScrollViews[i];
                _GameObject.gameObject.SetActive(false);
				menuMission.TapControllerViews[i].DisCheck();
				menuMission.TapControllerViews[i].OffNew();
            }
        }
    }
	
	
	
	/// <summary>
	/// Sets the title and message, shows the window and registers OffNoticeWindow with the back
	/// button, all only when the window exists.
	/// </summary>
	public void OnNoticeWindow(string Title, string Msg)
	{
		if(menuMission.Obj_NoticeWindow != null)
		{
			menuMission.Label_NoticeTitle.text = Title;
			menuMission.Label_NoticeMsg.text = Msg;
			menuMission.Obj_NoticeWindow.SetActive(true);			

			BackButtonManager.Instance.AddBackMessage(gameObject, "OffNoticeWindow");			
		}
	}
	public void OffNoticeWindow()
	{
		if(menuMission != null && menuMission.Obj_NoticeWindow != null)
		{
			menuMission.Obj_NoticeWindow.SetActive(false);	
		}
	}
	
	/// <summary>
	/// Sends the reward request for the quest GetReward stored, bypassing its checks, after closing
	/// the notice.
	/// </summary>
	public void GetItemForce()
	{
        if (menuMission.SelectMyMissionInfo != null)
		{
	        OffNoticeWindow();
	        QuestManager.Instance.ReqRewardMission(menuMission.SelectMyMissionInfo);
		}
	}
	
	public void SettingSelectMyMissionInfo(QuestInfo _QuestInfo)
	{
		menuMission.SelectMyMissionInfo = _QuestInfo;
	}

	/// <summary>
	/// Objects that OffEffectObjList hides and OnEffectObjectList shows again; entries are not
	/// null-checked.
	/// </summary>
	public List<GameObject> EffectOffList = new List<GameObject>();
	

	public void OffEffectObjList()
	{
		for(int i = 0; i < EffectOffList.Count; i++)
		{
			EffectOffList[i].SetActive(false);
		}
	}
	
	public void OnEffectObjectList()
	{
		for(int i = 0; i < EffectOffList.Count; i++)
		{
			EffectOffList[i].SetActive(true);
		}
	}
	

	/// <summary>
	/// Runs one request and reply through AsyncSocket. Send builds a CGS_MISSION_LIST_REQ and
	/// passes the reply handler along, and Recv acts only on a GSC_MISSION_LIST_ACK, identified by
	/// its repository id.
	/// </summary>
	public void RequestReMissionList()
	{
        AsyncSocketBase.Send_Process Send=null;
        AsyncSocketBase.Recv_Process Recv=null;
        AsyncSocketBase.Error_Process Error=null;
        Send = (recv_proc) =>
        {
            var reqProtocol = CGS_MISSION_LIST_REQ.CreateInstance();
            AsyncSocket.Instance.Send(reqProtocol, recv_proc);
        };
        Recv = (protocol) =>
        {
            var mProtocol = (ReaL.Protocol)protocol;
            if (mProtocol.repository_id() == "WD_ProtocolTown.GSC_MISSION_LIST_ACK")
            {
                var Acc = protocol as GSC_MISSION_LIST_ACK;
				// The old mission list is cleared before the reply's entries are added, and
				// entries whose index has no quest-base row are dropped.
				QuestManager.Instance.DeleteMissionList();

                // 퀘스트 리스트 멤버에 일단 담아둔다.
                for (int i = 0; i < Acc.m_kList.elementVector.Count; ++i)
                {
                    var qi = TableManager.GetQuestBase(Acc.m_kList.elementVector[i].m_QuestIndex);
                    if (qi != null)
                    {
                        QuestManager.Instance.AddQuest(Acc.m_kList.elementVector[i], false);
                    }
                }

                // The three bonus infos are replaced wholesale from the reply;
                // CheckMissionProgress reads their states to decide each button's look.
                QuestManager.Instance.MyQuestDayBonus = Acc.kAddDailyInfo;
                QuestManager.Instance.MyQuestWeekBonus = Acc.kAddWeekInfo;
                QuestManager.Instance.MyQuestMonthBonus = Acc.kAddMonthInfo;

                // Storing the current date here keeps CheckMissionListRequest from requesting
                // again until the day or month changes.
                GlobalData.Instance.Date_Month = GlobalData.Instance.GetNowTime().Month;
                GlobalData.Instance.Date_Day = GlobalData.Instance.GetNowTime().Day;
                GlobalData.Instance.Date_DayOfWeek = GlobalData.Instance.GetNowTime().DayOfWeek.ToString();

				// This is the same rebuild sequence as UIOn, without the panel creation and the
				// scroll-position reset.
				InitView();
                SettingMissionList();
				TapInit();
                CheckMissionProgress();
            }
        };
        Error = (error) =>
        {
        };
        AsyncSocket.Instance.AsyncProcess(Send, Recv, Error);
    }
}
