/*
 * Shows a chain of up to four panels after a city hall level-up: newly buildable buildings,
 * buildings that gained levels, level rewards and new contents. SettingView must run first; it
 * resets the counts and rebuilds both building grids from the city hall's table index. OpenUI or
 * OpenCheckUI then opens the first panel with content. Each Close_ handler opens the next panel in
 * that order, and after the last one it passes control to the tutorial or to the popup controller.
 * ReserveShowAfterTutorial lets a level-up wait until the tutorial calls OpenUIAfterTutorial, and
 * IsWaitCityHallLevelUp defers it until CheckCityHallLevelUp is called.
 */
using UnityEngine;
using System.Text;
using WD_Define;
using WD_Struct;
using GameDB;
using TownServer.WebData;
using GameCore;
using TBL;
using BWLanguageTable;
using GameContents;


public class CityHallLevelUpView : MonoBehaviour 
{
    public UserLevelInfo UserLevelUpData;
	
	/// <summary>
	/// Root objects of the four panels. Any of them may be unassigned, and every show or hide call
	/// checks for null first.
	/// </summary>
	public GameObject NewBuilding_UI;
	public GameObject LevelUpBuilding_UI;
	public GameObject Reward_UI;
	public GameObject NewContents_UI;

    /// <summary>
    /// Static, so it is shared by all instances. Awake, OpenUI and OpenUIAfterTutorial clear it,
    /// and only OpenUIAfterTutorial acts on it.
    /// </summary>
    public static bool ReserveShowAfterTutorial = false;

    /// <summary>
    /// While true, the next CheckCityHallLevelUp call opens the panel chain and then clears the
    /// flag.
    /// </summary>
    public bool IsWaitCityHallLevelUp = false;

    /// <summary>
    /// Resets any pending reservation and makes this object the static Instance, so the last view
    /// to wake up is the one the rest of the game reaches.
    /// </summary>
    void Awake()
    {
        ReserveShowAfterTutorial = false;
        Instance = this;
    }


    #region CityHallLevelUpView 기본 정보

	/// <summary>
	/// Hides all four panels at once, whichever one is showing. It puts the alert view back on the
	/// GUI layer, undoing the SetLayer_Hide call in OpenUI. During the tutorial it always notifies
	/// the tutorial. Otherwise the next popup is checked only when bCheckNextPopup is true.
	/// </summary>
	public void CloseUI(bool bCheckNextPopup = true)
	{
        if (NewBuilding_UI != null) NewBuilding_UI.SetActive(false);
        if (LevelUpBuilding_UI != null) LevelUpBuilding_UI.SetActive(false);
        if (Reward_UI != null) Reward_UI.SetActive(false);
        if (NewContents_UI != null) NewContents_UI.SetActive(false);

        TownMaster.Instance._SolidTimeAlretView.SetLayer_GUI();

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnCloseCityhallLevelUpWindow();
        }
        else if(bCheckNextPopup)
        {
            TownMaster.Instance._PopupViewController.CheckNextPopup();
        }
	}

    public void OpenCheckUI()    //레벨업시 표시될 UI가 있는지 순서대로 체크하여 표시한다. (있는순서 새건물소개>레벨업된건물소개 >보상소개 >컨텐츠오픈소개 )
    { 
        // Unlike OpenUI, this path neither closes town windows nor hides the alert view. During
        // either tutorial, if user data already marks the city hall level-up tutorial as cleared,
        // the chain is aborted and the mismatch is logged.
        if (GlobalData.Instance.IsTutorialPlaying || NetBattleData.Instance.IsTutorial())
        {
            if (UserDataManager.Instance.IsClearEventTutorial((int)INIT_EVENT_TUTORIAL.TUTO_CITYHALL_LVUP))
            {
                if (Debug.isDebugBuild) Debug.Log("Clear Tutorial Return");
                if (Debug.isDebugBuild) Debug.LogError("튜토리얼 끝이 아닌데 UserData는 완료로 오류");
                return;
            }
        }

        if (Debug.isDebugBuild) Debug.Log("AddBuildCount = " + AddBuildCount);
        if (Debug.isDebugBuild) Debug.Log("LevelUpBuildingCount = " + LevelUpBuildingCount);
        if (Debug.isDebugBuild) Debug.Log("NewContentsCount = " + NewContentsCount);

        //새로운 나타난 건물
        if (AddBuildCount > 0)
        {
           // Only the first panel that has content opens here; the rest follow through the Close_
           // handlers. If both counts are zero, no reward exists and NewContentsCount is zero,
           // nothing opens and no next popup is checked.
           Open_NewBuilding_UI();
        }
        //성주레벨에 따른 건물 레벨업
        else if (AddBuildCount <= 0 && LevelUpBuildingCount > 0)
        {
            Open_LevelUpBuilding_UI();
        }
        //성주레밸 보상
        else if (AddBuildCount <= 0 && LevelUpBuildingCount <= 0 && IsExistReward())
        {
            Open_Reward_UI();
        }
        //성주레벨 컨텐츠 해금
        else if (AddBuildCount <= 0 && LevelUpBuildingCount <= 0 && IsExistReward() == false && NewContentsCount > 0)
        {
            Open_NewContents_UI();
        }   
    }





    /// <summary>
    /// Works once per reservation. The flag is cleared before anything else, so repeated calls do
    /// nothing, and an early return still uses up the reservation.
    /// </summary>
    public void OpenUIAfterTutorial()
    {
        if (ReserveShowAfterTutorial == false) return;
        ReserveShowAfterTutorial = false;

        BuildingInfo kBuildingInfo = UserDataManager.Instance.GetBuildingInfoByType(BUILDING_TYPE.BT_CITYHALL);
        if (kBuildingInfo == null) return;

        // The level data is built from the user's current level and experience, because this path
        // receives no level-up data.
        UserLevelInfo kInfo = new UserLevelInfo();
        kInfo.m_wLevel = (short)UserDataManager.Instance.GetLevel();
        kInfo.m_nExp = UserDataManager.Instance.GetExp();

        this.SettingView(kBuildingInfo, kInfo);
        

        // Passing true skips OpenUI's tutorial guard and leaves the town windows as they are.
        this.OpenUI(true);
    }
		
	public void OpenUI(bool bFromTutorial = false)
	{
		
		// A normal call during the tutorial returns at once and does not set
		// ReserveShowAfterTutorial, so the level-up is not queued by this method.
		if(bFromTutorial == false && GlobalData.Instance.IsTutorialPlaying == true)
		{
            return;
		}

        ReserveShowAfterTutorial = false;

        if (TownMaster.Instance != null)
        {
            // Outside the tutorial, the upgrade and building info windows are closed and the town
            // switches to the menu view before any panel appears.
            if(!bFromTutorial)
            {
                TownMaster.Instance.TownMainView.InvokeCloseBuildUpgradeWindowWithoutPopup();
                TownMaster.Instance.TownMainView.InvokeCloseBuildingInfoWindow();
                TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu);
            }
            
            // Hides the alert view. CloseUI restores it with SetLayer_GUI, but the Close_ handlers
            // do not touch it.
            TownMaster.Instance._SolidTimeAlretView.SetLayer_Hide();
        }

        //새로운나타난 건물
		if(AddBuildCount > 0)
		{
			Open_NewBuilding_UI();
		}
        // 성주레벨에 따른 건물 레벨업
		else if(AddBuildCount <= 0 && LevelUpBuildingCount > 0)
		{
			Open_LevelUpBuilding_UI();
		}
        // 성주레밸보상
		else if(AddBuildCount <= 0 && LevelUpBuildingCount <= 0 && IsExistReward() == true)
		{ 
			Open_Reward_UI();
		}
        // 성주레벨 컨텐츠해금
		else if(AddBuildCount <= 0 && LevelUpBuildingCount <= 0 && IsExistReward() == false && NewContentsCount > 0)
		{
			Open_NewContents_UI();
		}

	}

    
	#endregion
	
	
	
	#region NewBuilding_UI
	
	public void Open_NewBuilding_UI()
	{
        if (Debug.isDebugBuild) Debug.Log("Open_NewBuilding_UI 새로운 건물이 생겼어요");
		// Every Open_ handler sets this flag. It is cleared only when a Close_ handler reaches the
		// end of the chain.
		IsCityHallLevelUpViewOpen = true;

		if(NewBuilding_UI != null)
		{
			NewBuilding_UI.SetActive(true);
		}

        //건물 NEW 나타나기, 기존 표시 삭제
        if (TownMaster.Instance != null && TownMaster.Instance._BuildController !=null && TownMaster.Instance._BuildController._BuildViewController!=null)
        {
            // The NEW markers are refreshed only when the whole controller path exists, so the
            // panel can still open without a build controller.
            TownMaster.Instance._BuildController._BuildViewController.OnNewBuildingMainIcon();
        }

        if(DragCamera_AddBuilding != null)
        {
            // Moves the drag camera back to local (0, 0, -150). Close_LevelUpBuilding_UI uses the
            // same position for its own camera.
            DragCamera_AddBuilding.gameObject.transform.localPosition = new Vector3(0, 0, -150);
        }

        // At city hall level 1 a small tutorial talk box is shown on top of the panel.
        if(UserDataManager.Instance.GetMyCityhallLevel(false) == 1)
        {
            MainTutorial.Instance.ShowTalkBox(Tutorial.TalkType.Small, 580000018, true, true);
        }
        
        // Removes the previous back-key entry and registers this panel's close method, so the back
        // key always closes only the panel on top. Every Open_ handler follows this pattern.
        BackButtonManager.Instance.DeleteBackMessage();
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "Close_NewBuilding_UI", null);
    }
    
	/// <summary>
	/// Moves the chain forward to level-up buildings, then reward, then new contents. When none is
	/// left it ends the chain. It does this without looking at a bCheckNextPopup option: it always
	/// notifies the tutorial or checks the next popup.
	/// </summary>
	public void Close_NewBuilding_UI()
	{
		if(NewBuilding_UI != null)
		{
			NewBuilding_UI.SetActive(false);
		}


		if(LevelUpBuildingCount > 0)
		{
			Open_LevelUpBuilding_UI();
		}
		else if(LevelUpBuildingCount <= 0 && IsExistReward() == true)
		{
			Open_Reward_UI();
		}
		else if(LevelUpBuildingCount <= 0 && IsExistReward() == false&& NewContentsCount > 0)
		{
			Open_NewContents_UI();
		}
		else
		{
			IsCityHallLevelUpViewOpen = false;

            if ( GlobalData.Instance.IsTutorialPlaying == true )
            {
                MainTutorial.Instance.OnCloseCityhallLevelUpWindow();
            }
            else
            {
                TownMaster.Instance._PopupViewController.CheckNextPopup();
            }

		}
	}
	
	#endregion
	
	
	
	
	#region LevelUpBuilding_UI
	
	public void Open_LevelUpBuilding_UI()
	{
		IsCityHallLevelUpViewOpen = true;

		if(LevelUpBuilding_UI != null)
		{
			LevelUpBuilding_UI.SetActive(true);
		}
        
        BackButtonManager.Instance.DeleteBackMessage();
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "Close_LevelUpBuilding_UI", null);
    }
    
	/// <summary>
	/// Moves the chain on to reward and then new contents. The drag camera is reset after the next
	/// panel has opened, because that step comes last.
	/// </summary>
	public void Close_LevelUpBuilding_UI()
	{
		if(LevelUpBuilding_UI != null)
		{
			LevelUpBuilding_UI.SetActive(false);
		}
		

		if(IsExistReward() == true)
		{
			Open_Reward_UI();
		}
		else if(IsExistReward() == false && NewContentsCount > 0)
		{
			Open_NewContents_UI();
		}
		else
		{
			IsCityHallLevelUpViewOpen = false;

            if (GlobalData.Instance.IsTutorialPlaying == true)
            {
                MainTutorial.Instance.OnCloseCityhallLevelUpWindow();
            }
            else
            {
			    TownMaster.Instance._PopupViewController.CheckNextPopup();
            }
		}

        if (DragCamera_LevelUpBuilding != null)
        {
            DragCamera_LevelUpBuilding.gameObject.transform.localPosition = new Vector3(0, 0, -150);
        }
	}
	
	#endregion
	
	
	#region Reward_UI
	
	/// <summary>
	/// Not cached; it queries the reward table for the current city hall level on each call, so
	/// every branch sees the level as it is at that moment.
	/// </summary>
	bool IsExistReward()
	{
        return TableManager.IsCityHallLevelUpRewardExist((int)UserDataManager.Instance.GetMyCityhallLevel(false));
	}

    public void Open_Reward_UI()
    {
        if (Debug.isDebugBuild) Debug.Log("Open_Reward_UI");
        IsCityHallLevelUpViewOpen = true;

        if (Reward_UI != null)
        {
            Reward_UI.SetActive(true);
        }

        // Reads the reward row for the current city hall level. Each amount above zero is
        // formatted with ConvertToMoneyString, and anything else shows "0"; for example,
        // RewardGold 0 or -5 both display "0".
        TBL.WD_CityHallLevel.CityHallBase.Values kBaseTable = TableManager.GetCityHallReward((int)UserDataManager.Instance.GetMyCityhallLevel(false));

        if (kBaseTable.RewardGold > 0) Label_RewardGold.text = GameCore.Utility.ConvertToMoneyString(kBaseTable.RewardGold);
        else Label_RewardGold.text = "0";
        if (kBaseTable.RewardManaStone > 0) Label_RewardMana.text = GameCore.Utility.ConvertToMoneyString(kBaseTable.RewardManaStone);
        else Label_RewardMana.text = "0";
        if (kBaseTable.RewardSoul > 0) Label_RewardSoul.text = GameCore.Utility.ConvertToMoneyString(kBaseTable.RewardSoul);
        else Label_RewardSoul.text = "0";
        if (kBaseTable.RewardCash > 0) Label_RewardCash.text = GameCore.Utility.ConvertToMoneyString(kBaseTable.RewardCash);
        else Label_RewardCash.text = "0";

        BackButtonManager.Instance.DeleteBackMessage();
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "Close_Reward_UI", null);
    }
    
	/// <summary>
	/// The last branch point of the chain: it opens new contents if there are any, otherwise it
	/// ends the chain.
	/// </summary>
	public void Close_Reward_UI()
	{
		if(Reward_UI != null)
		{
			Reward_UI.SetActive(false);
		}
		
		if(NewContentsCount > 0)
		{
			Open_NewContents_UI();
		}
		else
		{
			IsCityHallLevelUpViewOpen = false;

            if ( GlobalData.Instance.IsTutorialPlaying == true )
            {
                MainTutorial.Instance.OnCloseCityhallLevelUpWindow();
            }
            else
            {
			    TownMaster.Instance._PopupViewController.CheckNextPopup();
            }
		}
	}
	
	#endregion
	
	
	#region NewContents_UI
	
	public void Open_NewContents_UI()
	{
		IsCityHallLevelUpViewOpen = true;

		if(NewContents_UI != null)
		{
			NewContents_UI.SetActive(true);
		}

        BackButtonManager.Instance.DeleteBackMessage();
        // On this panel the back key goes to SkipTutorial, which closes every panel through
        // CloseUI instead of through Close_NewContents_UI.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "SkipTutorial", null);
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "SkipTutorial", null);
    }
    
	/// <summary>
	/// The final panel always ends the chain, with the same tutorial or next-popup handoff as the
	/// other handlers.
	/// </summary>
	public void Close_NewContents_UI()
	{
		if(NewContents_UI != null)
		{
			NewContents_UI.SetActive(false);
		}

        IsCityHallLevelUpViewOpen = false;

        if ( GlobalData.Instance.IsTutorialPlaying == true )
        {
            MainTutorial.Instance.OnCloseCityhallLevelUpWindow();
        }
        else
        {
            TownMaster.Instance._PopupViewController.CheckNextPopup();
        }
	}
	
	#endregion
	
	
	
	
	/// <summary>
	/// Set in Awake; other code uses it to reach the view.
	/// </summary>
	public static CityHallLevelUpView Instance;
	public bool IsCityHallLevelUpViewOpen = false;



    
    /// <summary>
    /// 새로운 건물 
    /// </summary>
    private int AddBuildCount = 0;

	/// <summary>
	/// Grid of newly buildable buildings. SettingAddBuildingList fills it and ClearAddBuildingList
	/// empties it.
	/// </summary>
	public UIGrid AddBuildingList;
	public GameObject AddBuildingListPrefab;
	public UIDraggableCamera DragCamera_AddBuilding;
    /// <summary>
    /// 레벨업 건물
    /// </summary>
    private int LevelUpBuildingCount = 0;

	/// <summary>
	/// Grid of leveled-up buildings, filled by SettingLevelUpBuildingList.
	/// </summary>
	public UIGrid LevelUpBuildingList;
	public GameObject LevelUpBuildingListPrefab;
	public UIDraggableCamera DragCamera_LevelUpBuilding;

	/// <summary>
	/// Filled by Open_Reward_UI from the reward row for the current city hall level.
	/// </summary>
	public UILabel Label_RewardGold;
	public UILabel Label_RewardMana;
	public UILabel Label_RewardSoul;
	public UILabel Label_RewardCash;

    /// <summary>
    /// 새로나온 컨텐츠
    /// </summary>
    private int NewContentsCount = 0;

	public UILabel Label_NewContentsTitle;
	public UISprite Spr_NewContentsIcon;	
	public UILabel Label_NewContentsName;	
	public UILabel Label_NewContentsDesc1;	
	public UILabel Label_NewContentsDesc2;


    /// <summary>
    /// Opens the chain through OpenCheckUI, clears the wait flag and asks the town menu to recheck
    /// its special unit button. If the flag is false, the call does nothing.
    /// </summary>
    public void CheckCityHallLevelUp()
    {
        if (IsWaitCityHallLevelUp == true)
        {
            OpenCheckUI();
            IsWaitCityHallLevelUp = false;
			TownMaster.Instance.TownMenuView.SpecialTeamObjChecker();	//특수병과 소환 버튼 새로 생김 체크요
        }
    }

    public void ShowBuildingInfoTooltip_AddBuilding(GameObject btn)
    {
        // Expects the button to be a direct child of the list item root, because the index comes
        // from the AddBuildingListItemView on the button's parent. The name and description use
        // the current region code.
        int nIndex = btn.transform.parent.gameObject.GetComponent<AddBuildingListItemView>().BuildingIndex;
        TownMaster.Instance._MenuHelpView.OnMenuHelp(TableManager.GetBuildingNameForTableIndex(nIndex, GlobalData.Instance.mRegionCode), TableManager.GetBuildingDescForTableIndex(nIndex, GlobalData.Instance.mRegionCode));
    }

    public void ShowBuildingInfoTooltip_LevelUpBuilding(GameObject btn)
    {
        // Same lookup as the add-building tooltip, but it reads LevelUpBuildingListItemView from
        // the button's parent.
        int nIndex = btn.transform.parent.gameObject.GetComponent<LevelUpBuildingListItemView>().BuildingIndex;
        TownMaster.Instance._MenuHelpView.OnMenuHelp(TableManager.GetBuildingNameForTableIndex(nIndex, GlobalData.Instance.mRegionCode), TableManager.GetBuildingDescForTableIndex(nIndex, GlobalData.Instance.mRegionCode));
    }



    public void SettingView(BuildingInfo kInfo, UserLevelInfo kData)
    {
        // If the city hall index has no building info, the method returns before resetting
        // anything, so counts from the previous run stay in place.
        if (TableManager.GetBuildingInfo(kInfo.m_nBuildingIndex) == null) return;
        UserLevelUpData = kData;

        AddBuildCount = 0;
        int nCurTableIndex = kInfo.m_nBuildingIndex;
        SettingAddBuildingList(nCurTableIndex);

        LevelUpBuildingCount = 0;
        SettingLevelUpBuildingList(nCurTableIndex);

        // Counts are reset before each list rebuild adds to them, so calling this again does not
        // add to the totals from an earlier call.
        NewContentsCount = 0;
    }

	public void ClearAddBuildingList()
	{
		// Unity's Destroy takes effect at the end of the frame, so childCount does not change
		// during the loop. The destroyed children are still present when Reposition runs this
		// frame.
		Transform[] ChildList = new Transform[AddBuildingList.transform.childCount];
		
		for(int i = 0; i < AddBuildingList.transform.childCount;i++)
		{
			ChildList[i] = AddBuildingList.transform.GetChild(i);
			Destroy(ChildList[i].gameObject);
		}

		AddBuildingList.GetComponent<UIGrid>().repositionNow = true;
		AddBuildingList.GetComponent<UIGrid>().Reposition();
	}

	public void ClearLevelUpBuildingList()
	{
		Transform[] ChildList = new Transform[LevelUpBuildingList.transform.childCount];
		
		for(int i = 0; i < LevelUpBuildingList.transform.childCount;i++)
		{
			ChildList[i] = LevelUpBuildingList.transform.GetChild(i);
			Destroy(ChildList[i].gameObject);
		}
		
		// Repositions the grid right after clearing, using the same deferred-destroy timing as
		// ClearAddBuildingList.
		LevelUpBuildingList.GetComponent<UIGrid>().repositionNow = true;
		LevelUpBuildingList.GetComponent<UIGrid>().Reposition();
	}
    
    //새롭게 레벨업 하여, 짓을수 있는 건물
    public void SettingAddBuildingList(int NextBuildingIndex)
	{

		// With no grid assigned, AddBuildCount stays 0 and the new-building panel is never chosen.
		if(AddBuildingList != null)
		{
            ClearAddBuildingList();
            // The early return at level 1 also keeps the index nCurLevel-2 below from becoming -1.
            // The grid has already been cleared at that point.
            int nCurLevel = TableManager.GetBuildingInfo(NextBuildingIndex).BuildingLevel;
            if (nCurLevel <= 1) // 1레벨이면 새로운 건물 설명 팝업은 표시하지 않는다.
            {
                return;
            }

            // Walks every base building row. CH_BuildCounts is indexed by city hall level minus
            // one, so at level 3 it compares entries 2 and 1.
            foreach (TBL.WD_Building.BuildingBase.Values kData in TBL.WD_Building.BuildingBase.list)
            {
                //건물표 데이타를 걸러주는 작업.
                if (TableManager.GetBuildingBase(kData.BaseBuildingIndex).OrderNum == -1)
                {
                    continue;
                }

                //<CityHallLevel.xls>에 이전레밸하고 지을수 있는 수량이 동일 하면 스킵.
                if (kData.CH_BuildCounts[nCurLevel-1] == kData.CH_BuildCounts[nCurLevel-2])
                {
                    continue;
                }

                // The item shows the building's level-1 table entry. If there is none (-1), the
                // row is logged and skipped before it adds anything to AddBuildCount.
                int nCurTableIndex = TableManager.GetBuildingTableIndex(kData.BaseBuildingIndex, 1);
                if(nCurTableIndex == -1) 
                {
                    Debug.LogError("TableID=" + kData.BaseBuildingIndex);
                    continue;
                }

                // Example: with CH_BuildCounts {1, 1, 3} at level 3, 3 - 1 = 2, so the label reads
                // "*2" and AddBuildCount grows by 2. Each building type gets one item, but the
                // count adds up the allowed amount.
                int nCurCount = kData.CH_BuildCounts[nCurLevel-1] - kData.CH_BuildCounts[nCurLevel-2];
                AddBuildCount += nCurCount;

				GameObject AddBuildingItem = Instantiate(AddBuildingListPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

				AddBuildingListItemView AddBuildingItemView = AddBuildingItem.GetComponent<AddBuildingListItemView>();

                AddBuildingItemView.BuildingCount.text = string.Concat("*" ,nCurCount);
				AddBuildingItemView.BuildingIndex = nCurTableIndex;
                AddBuildingItemView.ButtonMessage_Building.target = this.gameObject;
				AddBuildingItemView.ButtonMessage_Building.functionName  = "ShowBuildingInfoTooltip_AddBuilding";

				// Destroys any model that came with the prefab instance before it is replaced by a
				// new UI model for the level-1 index.
				if(AddBuildingItemView.Obj_3DInst != null)
				{
					GameObject.Destroy(AddBuildingItemView.Obj_3DInst);
				}
                AddBuildingItemView.Obj_3DInst = BuildingManager.Instance.InstantiateBuildingForUI(nCurTableIndex);
				if(AddBuildingItemView.Obj_3DInst != null)
				{
					AddBuildingItemView.Obj_3DInst.SetActive(true);
                    // Setting a parent keeps world scale by changing localScale, so the scale is
                    // saved first and put back after reparenting. The model also moves to the GUI
                    // layer and takes the town's type B display angle.
                    Vector3 vTemp = AddBuildingItemView.Obj_3DInst.transform.localScale;
					NGUITools.SetLayer(AddBuildingItemView.Obj_3DInst, LayerMask.NameToLayer("GUI"));
					AddBuildingItemView.Obj_3DInst.transform.parent = AddBuildingItemView.Trans_3DParent;
					AddBuildingItemView.Obj_3DInst.transform.localPosition = new Vector3(0, 0, 0);
					AddBuildingItemView.Obj_3DInst.transform.localEulerAngles = TownMaster.Instance.BuildingUIAngleTypeB;
					AddBuildingItemView.Obj_3DInst.transform.localScale = vTemp;
				}

                // Dragging any item scrolls the shared list camera.
                AddBuildingItemView.DragCamera.draggableCamera = DragCamera_AddBuilding;


                // Single-digit order numbers get a leading zero, for example 7 becomes "07", so
                // sorting names as strings matches numeric order up to 99.
                if (TableManager.GetBuildingBase(kData.BaseBuildingIndex).OrderNum < 10)
                {
                    StringBuilder stb = new StringBuilder();
                    stb.Append("0");
                    stb.Append(TableManager.GetBuildingBase(kData.BaseBuildingIndex).OrderNum.ToString());
                    AddBuildingItem.transform.name = stb.ToString();
                }
                else
                {
                    AddBuildingItem.name = TableManager.GetBuildingBase(kData.BaseBuildingIndex).OrderNum.ToString();
                }
				AddBuildingItem.transform.parent = AddBuildingList.transform;
				AddBuildingItem.transform.localPosition = new Vector3(0,0,0);
				AddBuildingItem.transform.localScale = new Vector3(1,1,1);
                if (AddBuildingItem.GetComponent<UIPanel>() != null)
					Destroy(AddBuildingItem.GetComponent<UIPanel>());                
			}
			
			// Repositions once after every item has been parented under the grid.
			AddBuildingList.GetComponent<UIGrid>().repositionNow = true;
			AddBuildingList.GetComponent<UIGrid>().Reposition();
		}
	}

	public void SettingLevelUpBuildingList(int NextBuildingIndex)
	{

		if(LevelUpBuildingList == null) return;

        ClearLevelUpBuildingList();
        
        // Skips rows whose building has OrderNum -1, unless that building is a storehouse. Only
        // rows whose requirement is exactly the new city hall table index are used.
        foreach (TBL.WD_Building.BuildingTechTree.Values kData in TBL.WD_Building.BuildingTechTree.list)
		{
			if(TableManager.GetBuildingBaseByTableIndex(kData.BuildingIndex).BuildingType != BUILDING_TYPE.BT_STOREHOUSE.ToString()
				&& TableManager.GetBuildingBaseByTableIndex(kData.BuildingIndex).OrderNum == -1)
			{
				continue;
			}
			
			if(kData.Needbuilding1_Index == NextBuildingIndex)
			{
				// CurBuildingIndex is the city hall's table index one level lower. The lookup
				// below finds this building's entry that required that lower city hall index; -1
				// means there is none, and the row is skipped.
				int CurBuildingLevel = TableManager.GetBuildingInfo(kData.Needbuilding1_Index).BuildingLevel - 1;
				int CurBuildingIndex = TableManager.GetBuildingTableIndex(TableManager.GetBuildingBaseByTableIndex(kData.Needbuilding1_Index).BaseBuildingIndex, CurBuildingLevel);

                int CurTableIndex = TableManager.GetBuildingTableIndexByNeedIndex(TableManager.GetBuildingBaseByTableIndex(kData.BuildingIndex).BaseBuildingIndex, CurBuildingIndex);
				if(CurTableIndex == -1)continue;

                // Adds one per qualifying row, unlike the add-building list, which adds up allowed
                // amounts.
                LevelUpBuildingCount++;

                int CurBuildingBaseIndex = TableManager.GetBuildingInfo(kData.BuildingIndex).BaseBuilding_Index;

				GameObject LevelUpBuildingItem = Instantiate(LevelUpBuildingListPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				
				LevelUpBuildingListItemView LevelUpBuildingItemView = LevelUpBuildingItem.GetComponent<LevelUpBuildingListItemView>();

				// The item receives the new and required indexes, this object with the tooltip
				// handler's name, and the level-up drag camera.
				LevelUpBuildingItemView.SettingView(kData.BuildingIndex, kData.Needbuilding1_Index, this.gameObject, "ShowBuildingInfoTooltip_LevelUpBuilding", DragCamera_LevelUpBuilding);


                // The item is named by the zero-padded order number of the base building, using
                // the same scheme as the add-building list.
                if (TableManager.GetBuildingBase(CurBuildingBaseIndex).OrderNum < 10)
                {
                    StringBuilder stb = new StringBuilder();
                    stb.Append("0");
                    stb.Append(TableManager.GetBuildingBase(CurBuildingBaseIndex).OrderNum.ToString());
                    LevelUpBuildingItem.transform.name = stb.ToString();
                }
                else
                {
                    LevelUpBuildingItem.name = TableManager.GetBuildingBase(CurBuildingBaseIndex).OrderNum.ToString();
                }
				LevelUpBuildingItem.transform.parent = LevelUpBuildingList.transform;
				LevelUpBuildingItem.transform.localPosition = new Vector3(0,0,0);
				LevelUpBuildingItem.transform.localScale = new Vector3(1,1,1);
                if (LevelUpBuildingItem.GetComponent<UIPanel>() != null)
					Destroy(LevelUpBuildingItem.GetComponent<UIPanel>());    
            
			}
		}
		
		LevelUpBuildingList.GetComponent<UIGrid>().repositionNow = true;
        LevelUpBuildingList.GetComponent<UIGrid>().Reposition();
	}

	#region TutorialUI
    /// <summary>
    /// Both tutorial buttons close the whole view through CloseUI(true), so outside the tutorial
    /// the next popup is checked.
    /// </summary>
    public void GoTutorial()
    {
        CloseUI(true);
	}
	
	public void SkipTutorial()
	{
		CloseUI(true);
	}
	#endregion
}
