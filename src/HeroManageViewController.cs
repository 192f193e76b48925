/*
 * Drives the hero management menu. It sets up a MenuHeroManageView once, builds a grid of hero
 * list items from UserDataManager's hero list, and orders them by rewriting each item's GameObject
 * name into a string key before repositioning the grid. The list opens in one of two modes. As a
 * plain roster, tapping an item opens the hero info window. In team-position mode, the list is
 * filtered to heroes that may fill the lobby's selected slot, and tapping an item sends a
 * team-register request. Server calls go through AsyncSocket with send, receive and error
 * delegates. Removing a hero from everything chains team-clear, altar-cancel and keeper-cancel
 * requests, with each reply choosing the next step. Whenever a window opens, the name of its close
 * method is pushed to BackButtonManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class HeroManageViewController : MonoBehaviour {
	/// <summary>
	/// Items created by MakeHeroItem, kept alongside the grid's children so that sorting and state
	/// updates can walk them without searching the hierarchy. The list is cleared every time the
	/// grid is emptied.
	/// </summary>
	public List<HallOfHeroListItemView>	List_HallOfHeroView = new List<HallOfHeroListItemView>();
	
	public GameObject TopParent = null;
	
	/// <summary>
	/// Set to true when a hero is opened through SelectHero(HeroInfo) and to false when one is
	/// opened from a list item. ReturnMyHeroList uses it to choose between reopening the list and
	/// only closing the info window.
	/// </summary>
	public bool IsLobbySelectHero = false;
	/// <summary>
	/// Set by the three open methods. While true, tapping a list item registers that hero into the
	/// lobby's selected team slot instead of showing its info.
	/// </summary>
	bool IsTeamPosMode = false;
	
	// Hero Manage -> hero List
	public bool IsHeroListView = false;
	public HeroLobbyViewController _HeroLobbyViewController = null;
	public AltarViewController 	 _AltarViewController		= null;
	
	/// <summary>
	/// The sort tab used last: true for class, false for level. A sort method flips its direction
	/// flag only when its own tab was already active, so the first press after switching tabs keeps
	/// that tab's previous direction.
	/// </summary>
	bool isButtonClass = true;
	bool isSortClassDes = false;
	bool isSortLevelDes = true;
	/// <summary>
	/// Guards the one-time setup in InitFirstLoading.
	/// </summary>
	bool FirstLoading = false;
	
	/// <summary>
	/// Set inside the send delegates of the team register and clear requests, and cleared on their
	/// ACK, NAK or error. While it is set, those three request methods return without sending.
	/// </summary>
	bool IsServerRequest = false;
	
	public GameObject menuRootObject = null;
	public MenuHeroManageView menuHeroManageView = null;
	
	//Hero Manage == > hero Info
	public StaminaRecoverWindowView _StaminaRecoverWindowView = null;
	
	void Start ()
	{
	}
	
	/// <summary>
	/// The first call moves TopParent under menuRootObject, fetches menuHeroManageView from it and
	/// resets every window through InitView. Later calls only reactivate TopParent. Entry points
	/// call this before touching menuHeroManageView because the view is obtained here.
	/// </summary>
	void InitFirstLoading() {
		
		if(FirstLoading) {
			TopParent.SetActive(true);
			return;
		}
		
		TopParent.transform.parent = menuRootObject.transform;
		menuHeroManageView = TopParent.GetComponent<MenuHeroManageView>();
		
		TopParent.SetActive(true);
		
		InitView();
		
		FirstLoading = true;
	}
	
	/// <summary>
	/// While the list is open, the grid is repositioned every frame, so items added, destroyed or
	/// renamed during the frame are laid out again.
	/// </summary>
	void LateUpdate() 
	{
		if(IsHeroListView)
		{
			if(menuHeroManageView.Grid_HeroList != null)
				menuHeroManageView.Grid_HeroList.Reposition();
		}
	}

	/// <summary>
	/// Resets sorting to class order. isSortClassDes is set to false and isButtonClass to true on
	/// purpose: SortClass then flips the flag to true. The list therefore ends up in descending
	/// class order with the class arrow at 270 degrees. Level direction goes back to descending for
	/// the next level sort.
	/// </summary>
	public void InitTap() 
	{
		if(menuHeroManageView.Tap_SortClass != null)
			menuHeroManageView.Tap_SortClass.isChecked = true;
		
		isButtonClass = true;
		   
	    isSortClassDes = false;
    	isSortLevelDes = true;

		menuHeroManageView.SortClassArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
		menuHeroManageView.SortLevelArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
		
		
		SortClass();
	}
	
	public void InitView() 
	{
		// Until InitFirstLoading has assigned the view there is nothing to reset.
		if(menuHeroManageView == null)
		{
			return;
		}
		
		// Clears the request flag, so a team request can be sent again after the view is reset.
		IsServerRequest = false;
		OffBlock();
		CloseTeamOutWindow();
		
		if(menuHeroManageView._HeroMixReadyView != null)
			menuHeroManageView._HeroMixReadyView.Close();
		
		if(menuHeroManageView._GetActionResultView != null)
			menuHeroManageView._GetActionResultView.Close();
		
		if(menuHeroManageView.Obj_MyHeroListMenu != null) 
		{
			menuHeroManageView.Obj_MyHeroListMenu.SetActive(false);
			IsHeroListView = false;
		}
		
		if(menuHeroManageView._HeroMixView != null)
			menuHeroManageView._HeroMixView.CloseUI();
		
		if(menuHeroManageView._HeroManageSelectView != null)
		{
			menuHeroManageView._HeroManageSelectView.CloseHeroInfoWindow();
			menuHeroManageView._HeroManageSelectView.Init();
			
			if(menuHeroManageView._HeroManageSelectView.Obj_TopParent != null)
				menuHeroManageView._HeroManageSelectView.Obj_TopParent.SetActive(false);
		}
		
		
		if(menuHeroManageView._HeroPositionWindowView != null)
			menuHeroManageView._HeroPositionWindowView.CloseUI();
		
		CloseTiredHeroRecoveryWindow();
		// Points the tired-recovery message buttons at this object, so their messages reach the
		// handlers of this controller.
		if(menuHeroManageView.Msg_TiredHeroRecovery_Cancel != null)
		   menuHeroManageView.Msg_TiredHeroRecovery_Cancel.target = gameObject;
		
		if(menuHeroManageView.Msg_TiredHeroRecovery_OK != null)
		   menuHeroManageView.Msg_TiredHeroRecovery_OK.target = gameObject;
		
		if(menuHeroManageView.Msg_TiredHeroRecovery_Open != null)
		   menuHeroManageView.Msg_TiredHeroRecovery_Open.target = gameObject;
			
		CloseAllOutWindow();
		
		CloseNoHeroNoticeWindow();
	}
	
	/// <summary>
	/// Shows the input-blocking overlay and locks the back button together. OffBlock undoes both.
	/// Neither does anything when the overlay object is missing.
	/// </summary>
	public void OnBlock() 
	{ 
		if(menuHeroManageView.Obj_EffectBlock != null)
		{
			menuHeroManageView.Obj_EffectBlock.SetActive(true);
			GlobalData.Instance.BackButtonLock = true;
		}
	}
	
	public void OffBlock() 
	{ 
		if(menuHeroManageView == null)
		{
			return;
		}
		if(menuHeroManageView.Obj_EffectBlock != null)
		{
			menuHeroManageView.Obj_EffectBlock.SetActive(false);
			GlobalData.Instance.BackButtonLock = false;
		}
	}
	
	/// <summary>
	/// Opens the full roster with the hero count widgets visible, and registers a back message that
	/// closes the list. OpenMyHeroList does the same steps without the back message.
	/// </summary>
	public void OpenMyHeroListDefault() 
	{
		InitFirstLoading();
		
		TownMaster.Instance.OffHeroLobbyUI();
		
		IsTeamPosMode = false;
		
		menuHeroManageView.Spr_HeroCountIcon.gameObject.SetActive(true);
		menuHeroManageView.Label_NowHeroCount.gameObject.SetActive(true);
		menuHeroManageView.Label_Slash.gameObject.SetActive(true);
		menuHeroManageView.Label_MaxHeroCount.gameObject.SetActive(true);
		
		// InitHeroList must run before InitTap, because sorting renames the items that
		// InitHeroList creates.
		InitHeroList();
		InitTap();
		
		if(menuHeroManageView.Obj_MyHeroListMenu != null) 
		{
			menuHeroManageView.Obj_MyHeroListMenu.SetActive(true);
			IsHeroListView = true;
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseMyHeroList");
		}
	}
	
	public void OpenMyHeroList() 
	{
		InitFirstLoading();
		
		TownMaster.Instance.OffHeroLobbyUI();
		
		IsTeamPosMode = false;
		
		menuHeroManageView.Spr_HeroCountIcon.gameObject.SetActive(true);
		menuHeroManageView.Label_NowHeroCount.gameObject.SetActive(true);
		menuHeroManageView.Label_Slash.gameObject.SetActive(true);
		menuHeroManageView.Label_MaxHeroCount.gameObject.SetActive(true);
	
		InitHeroList();
		InitTap();
		if(menuHeroManageView.Obj_MyHeroListMenu != null)
		{
			menuHeroManageView.Obj_MyHeroListMenu.SetActive(true);
			IsHeroListView = true;
		}
	}
	
	/// <summary>
	/// Shown when no hero can fill the selected team slot. Closing it through the back button calls
	/// CloseNoHeroNoticeWindow.
	/// </summary>
	public void OpenNoHeroNoticeWindow()
	{
		if(menuHeroManageView.Obj_NoHeroNoticeWindow != null)
		{
			menuHeroManageView.Obj_NoHeroNoticeWindow.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseNoHeroNoticeWindow");
		}
	}
	
	public void CloseNoHeroNoticeWindow() 
	{
		if(menuHeroManageView.Obj_NoHeroNoticeWindow != null)
		{
			menuHeroManageView.Obj_NoHeroNoticeWindow.SetActive(false);
		}
	}
	
	/// <summary>
	/// Opens the list for filling the lobby's selected team slot. The first pass counts the heroes
	/// that pass the same three filters InitTeamPosHeroList uses: not on an altar, not already in a
	/// team, and not the same kind as a member at the target team and position. If none remain,
	/// only the no-hero notice opens and the method returns. Example: with three heroes, two in
	/// teams and one on an altar, Count stays 0.
	/// </summary>
	public void OpenTeamPosMyHeroList() 
	{
		InitFirstLoading();
		if(UserDataManager.Instance.MyHeroList != null) 
		{
				short Count = 0;
			for(int i = 0 ; i < UserDataManager.Instance.MyHeroList.elementVector.Count; ++i) 
			{
				if(UserDataManager.Instance.IsAltarHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey)) continue;

				if(UserDataManager.Instance.IsTeamMember(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey)) continue;
				
				if(UserDataManager.Instance.IsSameKindTeamMember(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey,
					_HeroLobbyViewController.SelectTeamNumber ,_HeroLobbyViewController.SelectPosNumber)) continue;					

				Count++;
			}
		
			if(Count <= 0)
			{
				OpenNoHeroNoticeWindow();
				return;
			}
		}
		
		TownMaster.Instance.OffHeroLobbyUI();
		
		// Any open hero info window is closed so that the list is the only window showing.
		if(menuHeroManageView._HeroManageSelectView != null)
		{
			menuHeroManageView._HeroManageSelectView.CloseHeroInfoWindow();
			menuHeroManageView._HeroManageSelectView.Close();
		}
		
		IsTeamPosMode = true;
		
		// The count widgets are hidden because the filtered list does not show the whole roster.
		menuHeroManageView.Spr_HeroCountIcon.gameObject.SetActive(false);
		menuHeroManageView.Label_NowHeroCount.gameObject.SetActive(false);
		menuHeroManageView.Label_Slash.gameObject.SetActive(false);
		menuHeroManageView.Label_MaxHeroCount.gameObject.SetActive(false);
		
		InitTeamPosHeroList();
		InitTap();
		if(menuHeroManageView.Obj_MyHeroListMenu != null)
		{
			menuHeroManageView.Obj_MyHeroListMenu.SetActive(true);
			IsHeroListView = true;
			// The back stack is emptied and rebuilt with exactly two entries: return to the town
			// view, and close this list.
			BackButtonManager.Instance.CleanArrayList();
			BackButtonManager.Instance.AddBackMessage(TownMaster.Instance.gameObject, "ChangeToTownView");
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseMyHeroList");
		}
		
		if(GlobalData.Instance.IsTutorialPlaying)
		{
			MainTutorial.Instance.OnOpenTeamPosMyHeroList();
		}
	}
	
	/// <summary>
	/// Restores the lobby UI, destroys the list items and hides the list. InitFirstLoading runs
	/// first, so menuHeroManageView exists even if no list was ever opened.
	/// </summary>
	public void CloseMyHeroList() 
	{
		TownMaster.Instance.OnHeroLobbyUI();
		InitFirstLoading();
		if(menuHeroManageView.Obj_MyHeroListMenu != null) 
		{
			ClearHeroList();
			menuHeroManageView.Obj_MyHeroListMenu.SetActive(false);
			IsHeroListView = false;
		}
	}
	
	/// <summary>
	/// Back handler for the hero info window. After an info window opened from the list, it reopens
	/// the list and closes the info window. It then hides the lobby UI again after the select view
	/// has closed. After a lobby selection, it only closes the info window.
	/// </summary>
	public void ReturnMyHeroList() 
	{
		if(!IsLobbySelectHero)
		{
			OpenMyHeroList();
			if(menuHeroManageView._HeroManageSelectView != null)
			{
				menuHeroManageView._HeroManageSelectView.CloseHeroInfoWindow();
				menuHeroManageView._HeroManageSelectView.Close();
			}
			TownMaster.Instance.OffHeroLobbyUI();
		}
		else
		{
			if(menuHeroManageView._HeroManageSelectView != null)
			{
				menuHeroManageView._HeroManageSelectView.CloseHeroInfoWindow();
				menuHeroManageView._HeroManageSelectView.Close();
			}
		}
	}
	
	/// <summary>
	/// Destroys every child of the given grid. Unity's Destroy takes effect only at the end of the
	/// frame. DetachChildren therefore removes the children from the grid at once, so childCount is
	/// zero straight away.
	/// </summary>
	public void DeleteList(UIGrid ListGrid) 
	{
		if(ListGrid != null) 
		{
			var children = new Transform[ListGrid.transform.childCount];
			
			for(int i = 0; i < ListGrid.transform.childCount; ++i)
			{
				children[i] = ListGrid.transform.GetChild(i);
				Destroy(children[i].gameObject);
			}
			
			ListGrid.transform.DetachChildren();
		}
	}
	
	/// <summary>
	/// Rebuilds the roster. It resets the drag panel, destroys the old items and clears
	/// List_HallOfHeroView, then creates one item per hero and fills the current and maximum count
	/// labels. MakeHeroItem skips heroes without a base table row, so there can be fewer items than
	/// entries in MyHeroList.
	/// </summary>
	public void InitHeroList() 
	{
		TownMaster.Instance.InitDragPanel(ref menuHeroManageView.DPanel_HeroList);
		
		if(menuHeroManageView.Grid_HeroList != null)
		{
			TownMaster.Instance.DeleteGridList(menuHeroManageView.Grid_HeroList);
			if(List_HallOfHeroView != null)
				List_HallOfHeroView.Clear();
		}
		
		if(UserDataManager.Instance.MyHeroList != null) 
		{
			for(int i = 0 ; i < UserDataManager.Instance.MyHeroList.elementVector.Count; ++i) 
			{
				MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);
			}
						
			menuHeroManageView.Label_NowHeroCount.text 	= UserDataManager.Instance.GetMyHeroCount().ToString();
			menuHeroManageView.Label_MaxHeroCount.text 	= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT)
													.GlobalTypeValue.ToString();
		}
	}

	/// <summary>
	/// Performs the same reset as the first half of InitHeroList, without building new items.
	/// </summary>
	public void ClearHeroList() 
	{
		TownMaster.Instance.InitDragPanel(ref menuHeroManageView.DPanel_HeroList);
		
		if(menuHeroManageView.Grid_HeroList != null)
		{
			TownMaster.Instance.DeleteGridList(menuHeroManageView.Grid_HeroList);
			if(List_HallOfHeroView != null)
				List_HallOfHeroView.Clear();
		}
	}
	
	/// <summary>
	/// Builds the team-position list. It clears the list, then creates items only for heroes that
	/// pass the altar, team and same-kind filters against the lobby's selected team and position.
	/// OpenTeamPosMyHeroList counts these heroes beforehand.
	/// </summary>
	public void InitTeamPosHeroList() 
	{
		ClearHeroList();
		if(UserDataManager.Instance.MyHeroList != null)
		{
		    for(int i = 0 ; i < UserDataManager.Instance.MyHeroList.elementVector.Count; ++i) 
			{
				if(UserDataManager.Instance.IsAltarHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey)) 
                	continue;

				if(UserDataManager.Instance.IsTeamMember(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey)) 
                    continue;
                
                if(UserDataManager.Instance.IsSameKindTeamMember(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey,
                                                                 _HeroLobbyViewController.SelectTeamNumber ,
												_HeroLobbyViewController.SelectPosNumber)) continue;					
				
				MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);
			}
		}
	}
	
	/// <summary>
	/// Instantiates one list item for a hero and parents it under the grid. If the hero has no base
	/// table entry, nothing is created. The item is first named with a provisional key made of
	/// team, altar and class, where 9 stands for no team or no altar. For example, a hero with no
	/// team, on altar 2 and of class 4 is named "9_2_4". A later sort replaces this name.
	/// </summary>
	public void MakeHeroItem(WD_Struct.HeroInfo _Hero) 
	{
		InitFirstLoading();
		if(TableManager.GetHeroBase(_Hero.m_nUnitIndex) == null)
		{
			return;
		}
		
		//HeroThumbnail
		GameObject NewHero = (GameObject)Instantiate(menuHeroManageView.HeroListItemPrefab, new Vector3(0,0,0), Quaternion.identity);
		HallOfHeroListItemView NewHeroView = NewHero.GetComponent<HallOfHeroListItemView>();
		NewHeroView.HeroInfo = _Hero;
		
		
		// The portrait sprite is set only when a resource row exists, so a hero without one keeps
		// the prefab's image.
		if(TableManager.GetHeroResource(_Hero.m_nUnitIndex) != null)
		{
			TownMaster.Instance.SetSpriteImage(ref NewHeroView.Spr_HeroImg, 
											TableManager.GetHeroResource(_Hero.m_nUnitIndex).SpriteName1,
											TableManager.GetHeroResource(_Hero.m_nUnitIndex).AtlasName);
		}
		TownMaster.Instance.SetHeroTypeImg(ref NewHeroView.Spr_TypeImg, _Hero);
		
		
		NewHero.name = string.Empty;
       	StringBuilder sbTempString = new StringBuilder();
		
		
		if(UserDataManager.Instance.FindHeroTeam(NewHeroView.HeroInfo.m_nUnitDBKey) == 0)
		{
			NewHeroView.SetNotTeam();
			sbTempString.Append("9");
		}
		else
		{
			NewHeroView.SetTeam(NewHeroView.HeroInfo.m_nUnitDBKey);
			sbTempString.Append(UserDataManager.Instance.FindHeroTeam(NewHeroView.HeroInfo.m_nUnitDBKey).ToString());
		}
		
		if(UserDataManager.Instance.GetAltarNumberByHeroDBKey(NewHeroView.HeroInfo.m_nUnitDBKey) != 0)
		{
			NewHeroView.SetAltar(NewHeroView.HeroInfo.m_nUnitDBKey);
			sbTempString.Append("_");
			sbTempString.Append(UserDataManager.Instance.GetAltarNumberByHeroDBKey(NewHeroView.HeroInfo.m_nUnitDBKey).ToString());
		}
		else
		{
			NewHeroView.SetNotAltar();
			sbTempString.Append("_");
			sbTempString.Append("9");
		}
    	
		NewHeroView.Label_Name.text 	= TableManager.GetHeroName(NewHeroView.HeroInfo.m_nUnitIndex);
		NewHeroView.Label_TypeName.text = TableManager.GetHeroTypeName(NewHeroView.HeroInfo.m_nUnitIndex);
        NewHeroView.Label_LV.text		= _Hero.m_byLevel.ToString();
		
		// Transcendence is shown as "+n" only when it is above zero; for example, 3 gives "+3",
		// and 0 leaves the label empty.
		if(_Hero.m_byTranscendenceLevel > 0)
		{
			NewHeroView.Label_Grade.text    = "+" + _Hero.m_byTranscendenceLevel.ToString();
		}
		else
		{
			NewHeroView.Label_Grade.text    = string.Empty;
		}
		
        NewHeroView.Label_Class.text 	= TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(_Hero.m_nUnitIndex).MaxClass);
		NewHeroView.Msg_SelectHero.target = gameObject;
		
		if(UserDataManager.Instance.IsTotalLeaderCheck(NewHeroView.HeroInfo.m_nUnitDBKey) == true)
			NewHeroView.SetCommander();
		else
			NewHeroView.SetNotCommander();
		
		// When the hero still has tired time left, the item runs its countdown with this object as
		// receiver. Otherwise the tired display is turned off and the slider is set to full.
		if(HeroTiredController.Instance != null)
		{
			if(HeroTiredController.Instance.GetHeroRemainTiredTime(_Hero.m_nUnitDBKey) > 0 )
			{
				NewHeroView.SettingTiredTime(_Hero, gameObject);
			}
			else
			{
				NewHeroView.OffTired();
				NewHeroView.Slider_TiredHero.sliderValue = 1f;
			}
		}
		
		sbTempString.Append("_");
		sbTempString.Append(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class.ToString());
		NewHero.name = sbTempString.ToString();
		// Setting transform.parent keeps the world position. The local position and scale are then
		// reset so that every item starts from the same local transform before the grid lays it
		// out.
		NewHero.transform.parent = menuHeroManageView.Grid_HeroList.transform;
		NewHero.transform.localPosition = new Vector3(0,0,0);
		NewHero.transform.localScale = new Vector3(1,1,1);
		
		// Removes a UIPanel on the instance, so the item's widgets are handled by a panel higher
		// up in the list hierarchy.
		if(NewHero.GetComponent<UIPanel>() != null) {
			Destroy(NewHero.GetComponent<UIPanel>());
		}
		
		List_HallOfHeroView.Add(NewHeroView);
		
	}
	
	/// <summary>
	/// Refreshes team, altar, commander and tired states on the existing items without recreating
	/// them. It then calls InitTap, which re-sorts the list and puts the sort back to descending
	/// class order, whatever order was chosen before.
	/// </summary>
	public void UpdateHeroList() 
	{
		foreach(HallOfHeroListItemView Item in List_HallOfHeroView)
		{
			if(UserDataManager.Instance.FindHeroTeam(Item.HeroInfo.m_nUnitDBKey) == 0)
			{
				Item.SetNotTeam();
			}
			else
			{
				Item.SetTeam(Item.HeroInfo.m_nUnitDBKey);
			}
			
			if(UserDataManager.Instance.GetAltarNumberByHeroDBKey(Item.HeroInfo.m_nUnitDBKey) != 0)
			{
				Item.SetAltar(Item.HeroInfo.m_nUnitDBKey);
			}
			else
			{
				Item.SetNotAltar();
			}
			

			if(UserDataManager.Instance.IsTotalLeaderCheck(Item.HeroInfo.m_nUnitDBKey))
				Item.SetCommander();
			else
				Item.SetNotCommander();
				
				if(HeroTiredController.Instance != null)
				{
					if(HeroTiredController.Instance.GetHeroRemainTiredTime(Item.HeroInfo.m_nUnitDBKey) > 0 )
					{
						Item.SettingTiredTime(Item.HeroInfo, gameObject);
					}
					else
					{
						Item.OffTired();
						Item.Slider_TiredHero.sliderValue = 1f;
					}
				}
		}
		InitTap();
	}
	
	/// <summary>
	/// Destroys every item whose hero has the given DB key. It then sets the count label from the
	/// number of items left and repositions the grid and drag panel. Nothing happens when the list
	/// or grid is missing.
	/// </summary>
	public void DeleteHeroListItem(long UnitDBkey) 
	{
		if(List_HallOfHeroView != null && menuHeroManageView.Grid_HeroList != null)
		{
			for(int i = 0 ; i < List_HallOfHeroView.Count; ++i) 
			{
				if(List_HallOfHeroView[i].HeroInfo.m_nUnitDBKey == UnitDBkey) 
				{
					Destroy(List_HallOfHeroView[i].gameObject);
					List_HallOfHeroView.Remove(List_HallOfHeroView[i]);
				}
			}
			
			menuHeroManageView.Label_NowHeroCount.text = List_HallOfHeroView.Count.ToString();
			menuHeroManageView.Grid_HeroList.Reposition();
			if(menuHeroManageView.DPanel_HeroList != null)
				menuHeroManageView.DPanel_HeroList.ResetPosition();
		}
	}
	
	/// <summary>
	/// Opens the info window for the select view's current hero, and closes the position window.
	/// </summary>
	public void SelectHeroBase() 
	{
		if(menuHeroManageView._HeroManageSelectView.BaseHeroInfo != null) 
		{
			SelectHero(menuHeroManageView._HeroManageSelectView.BaseHeroInfo);
			menuHeroManageView._HeroPositionWindowView.CloseUI();
		}
	}
	
	/// <summary>
	/// Opens the info window for a hero chosen outside the list. Null heroes and unit indexes of
	/// zero or below are ignored. IsLobbySelectHero becomes true, so ReturnMyHeroList later only
	/// closes the window.
	/// </summary>
	public void SelectHero(WD_Struct.HeroInfo HeroInfo) 
	{
		if(HeroInfo == null) 
		{
			return;
		}
		
		if(HeroInfo.m_nUnitIndex <= 0)
		{
			return;
		}
		
		IsLobbySelectHero = true;
		CloseMyHeroList();
		
		TownMaster.Instance.OffHeroLobbyUI();
		
		menuHeroManageView._HeroManageSelectView.SettingHeroManageWindow(HeroInfo);
		menuHeroManageView._HeroManageSelectView.Open();
		menuHeroManageView._HeroManageSelectView.SelectHeroInfoTap();
		
		if(GlobalData.Instance.IsTutorialPlaying)
		{
			MainTutorial.Instance.OnSelectLobbyHero(HeroInfo);
		}
	}
	
	public void SelectHeroInfoTap() 
	{
		menuHeroManageView._HeroManageSelectView.SelectHeroInfoTap();
	}
	
	/// <summary>
	/// Click handler for a list item's button. The item view sits on the button's grandparent. If
	/// the hero is already in a team, the lobby's selected team and position are first overwritten
	/// with the hero's current slot.
	/// </summary>
	private void SelectHero(GameObject Btn) 
	{
		HallOfHeroListItemView HeroListItem = Btn.transform.parent.parent.GetComponent<HallOfHeroListItemView>();
		if(HeroListItem != null)
		{
			if(UserDataManager.Instance.IsTeamMember(HeroListItem.HeroInfo.m_nUnitDBKey))
			{
				_HeroLobbyViewController.SelectTeamNumber = UserDataManager.Instance.FindHeroTeam(HeroListItem.HeroInfo.m_nUnitDBKey);
				_HeroLobbyViewController.SelectPosNumber = UserDataManager.Instance.FindHeroTeamPosNumber(HeroListItem.HeroInfo.m_nUnitDBKey);
			}
			
			if(IsTeamPosMode)
			{
				
				WD_Define.TEAM_SLOT_TYPE TeamType = WD_Define.TEAM_SLOT_TYPE.TST_MAX;
			
				// Maps the position number to a slot type: 0 is leader, 1 is left and 2 is right.
				// Any other number leaves the type as TST_MAX.
				switch(_HeroLobbyViewController.SelectPosNumber)
				{
					case 0:
						TeamType = WD_Define.TEAM_SLOT_TYPE.TST_LEADER;
						break;
					case 1:
						TeamType = WD_Define.TEAM_SLOT_TYPE.TST_LEFT;
						break;
					case 2:
						TeamType = WD_Define.TEAM_SLOT_TYPE.TST_RIGHT;
						break;
				}
					
				if(IsCheckLeaderSetting(_HeroLobbyViewController.SelectTeamNumber))
				{
					ReqEnterTeam(HeroListItem.HeroInfo.m_nUnitDBKey, 
						(byte)_HeroLobbyViewController.SelectTeamNumber, TeamType);
				}
				else
				{
					ReqEnterTeam(HeroListItem.HeroInfo.m_nUnitDBKey, 
						(byte)_HeroLobbyViewController.SelectTeamNumber, TeamType);
				}
			}
			else // Hero Info
			{
				// A hero opened from the list: the flag becomes false and a ReturnMyHeroList back
				// message is pushed, so going back reopens the list.
				IsLobbySelectHero = false;
				
				if(menuHeroManageView._HeroManageSelectView != null)
				{
					CloseMyHeroList();
					TownMaster.Instance.OffHeroLobbyUI();
					
					menuHeroManageView._HeroManageSelectView.SettingHeroManageWindow(HeroListItem.HeroInfo);
					menuHeroManageView._HeroManageSelectView.Open();
					menuHeroManageView._HeroManageSelectView.SelectHeroInfoTap();
					
					BackButtonManager.Instance.AddBackMessage(gameObject, "ReturnMyHeroList");
				}
			}
		}
	}
	
	/// <summary>
	/// Fills the tired-recovery window for the select view's base hero and opens it. The overload
	/// below does the same for any given hero. Both push a back message that closes the window.
	/// </summary>
	public void OpenTiredHeroRecoveryWindow()
	{
		if(menuHeroManageView != null)
		{
			menuHeroManageView.SettingTiredHeroRecoveryWindow(menuHeroManageView._HeroManageSelectView.BaseHeroInfo);
			menuHeroManageView.OpenTiredHeroRecoveryWindow();
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseTiredHeroRecoveryWindow");
		}
	}
	
	public void OpenTiredHeroRecoveryWindow(WD_Struct.HeroInfo SelectHeroInfo)
	{
		if(menuHeroManageView != null)
		{
			menuHeroManageView.SettingTiredHeroRecoveryWindow(SelectHeroInfo);
			menuHeroManageView.OpenTiredHeroRecoveryWindow();
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseTiredHeroRecoveryWindow");
		}
	}
	
	public void CloseTiredHeroRecoveryWindow()
	{
		if(menuHeroManageView != null)
		{
			menuHeroManageView.CloseTiredHeroRecoveryWindow();
		}
	}
	
	public void OnHeroTiredRecoveryBtn()
	{
		if(menuHeroManageView != null)
		{
			menuHeroManageView.OnHeroTiredRecoveryButton();
		}
	}
	
	public void OffHeroTiredRecoveryBtn()
	{
		if(menuHeroManageView != null)
		{
			menuHeroManageView.OffHeroTiredRecoveryButton();
		}
	}
	
	/// <summary>
	/// Pays for tired recovery of the select view's base hero. If the price in CashValue is more
	/// than the current gold, it closes the window, drops the back entry and opens the gold shop;
	/// otherwise it sends the request. For example, a price of 500 with 300 gold opens the shop.
	/// Nothing happens when there is no base hero.
	/// </summary>
	public void DoRequestTiredHeroRecovery()
	{
	
		if(menuHeroManageView._HeroManageSelectView.BaseHeroInfo != null)
		{
			if(menuHeroManageView.CashValue > UserDataManager.Instance.GetGold(false)) 
			{  
					menuHeroManageView.CloseTiredHeroRecoveryWindow();  
					BackButtonManager.Instance.DeleteBackMessage();                   
					TownMaster.Instance.TownMainView.OpenGoCashShop_Resource_Gold();
			}
			else
			{
				ReqTiredHeroRecovery(
				menuHeroManageView._HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey);
			}
		}
	}

	public void DoRequestRecoverStamina(WD_Struct.HeroInfo HeroInfo, TBL.WD_Stamina.Stamina.Values BaseHeroStamina, bool IsHeroLobby)
	{
		// Sends the recovery request for this hero's DB key, with the lobby flag, so the response
		// skips reopening the info window when called from the lobby.
		ReqTiredHeroRecovery(HeroInfo.m_nUnitDBKey, IsHeroLobby);
	}
	
	public bool IsCheckLeaderSetting(int TeamNumber)
	{
		return true;
	}
	
	/// <summary>
	/// Sorts by class. The direction toggles only when the class tab was already active. Each item
	/// is named team_class_level_grade_name. The class part is 999 minus Class when descending and
	/// plain Class otherwise. Level and grade are always 999 minus the value, so higher values give
	/// smaller strings. The team part is 9 when the hero is in no team. Example: team 1, class 5
	/// descending, level 30, grade 2 gives "1_994_969_997_" followed by the name.
	/// </summary>
	public void SortClass() 
	{
        if (isButtonClass)
        {
            if (isSortClassDes)
            {
                isSortClassDes = false;
            }
            else
            {
                isSortClassDes = true;
            }
        }
		
		if(isSortClassDes == true)
		{
			menuHeroManageView.SortClassArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
		}
		else
		{
			menuHeroManageView.SortClassArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
		}
        
		isButtonClass = true;
 
		foreach(HallOfHeroListItemView Item in List_HallOfHeroView)
        {
			Item.transform.name = string.Empty;				
       	    StringBuilder sbTempString = new StringBuilder();
			if(UserDataManager.Instance.FindHeroTeam(Item.HeroInfo.m_nUnitDBKey) == 0)
			{
		        sbTempString.Append("9");
			}
			else
			{
		        sbTempString.Append(UserDataManager.Instance.FindHeroTeam(Item.HeroInfo.m_nUnitDBKey).ToString());
			}

			int ClassValue = 0;
			if(isSortClassDes == true)
			{
				ClassValue = 999 - TableManager.GetHeroBase(Item.HeroInfo.m_nUnitIndex).Class;
			}
			else
			{
				ClassValue = TableManager.GetHeroBase(Item.HeroInfo.m_nUnitIndex).Class;
			}

			sbTempString.Append("_");
			sbTempString.Append(ClassValue.ToString());
			
			// The level is a byte, so 999 minus level stays between 744 and 999. It always has
			// three digits, and string order follows the reversed number order.
			int leveldeduct = 999 - Item.HeroInfo.m_byLevel;
        	sbTempString.Append("_");
        	sbTempString.Append(leveldeduct.ToString());
        	
			int gradededuct = 999 - Item.HeroInfo.m_byTranscendenceLevel;
			sbTempString.Append("_");
			sbTempString.Append(gradededuct.ToString());
					
			Item.transform.name = Item.transform.name + "_" + TableManager.GetHeroName(Item.HeroInfo.m_nUnitIndex);
	        sbTempString.Append("_");
			sbTempString.Append(TableManager.GetHeroName(Item.HeroInfo.m_nUnitIndex));
			
			
			// GetViewName can replace the key for the tutorial's target hero.
			Item.transform.name = GetViewName(sbTempString.ToString(), Item.HeroInfo, true);
        }
		CheckHeroCount();
        menuHeroManageView.Grid_HeroList.Reposition();
	}
	
	/// <summary>
	/// Sorts by level. The direction toggles only when the level tab was already active. Each item
	/// is named team_level_class_grade_name. Descending uses 999 minus level. Ascending pads the
	/// level to three digits with D3, so level 7 gives "007" and sorts before level 12 ("012");
	/// unpadded, "7" would follow "12". Class is always 999 minus Class here, so among heroes of
	/// equal level, a higher class comes first.
	/// </summary>
	public void SortLevel() 
	{
        if (!isButtonClass)
        {
            if (isSortLevelDes)
            {
                isSortLevelDes = false;
            }
            else
            {
                isSortLevelDes = true;
            }
        }

		if(isSortLevelDes == true)
		{
			menuHeroManageView.SortLevelArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
		}
		else
		{
			menuHeroManageView.SortLevelArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
		}
        
		isButtonClass = false;
        
		foreach(HallOfHeroListItemView Item in List_HallOfHeroView)
        {
			Item.transform.name = TableManager.GetHeroBase(Item.HeroInfo.m_nUnitIndex).Class.ToString();
			Item.transform.name = string.Empty;			
			StringBuilder sbTempString = new StringBuilder();
			
			if(UserDataManager.Instance.FindHeroTeam(Item.HeroInfo.m_nUnitDBKey) == 0)
			{
		        sbTempString.Append("9");
			}
			else
			{
		        sbTempString.Append(UserDataManager.Instance.FindHeroTeam(Item.HeroInfo.m_nUnitDBKey).ToString());
			}
					
			
			int leveldeduct = 0;
			if(isSortLevelDes == true)
			{
				leveldeduct = 999 - Item.HeroInfo.m_byLevel;
			}
			else
			{
				leveldeduct = Item.HeroInfo.m_byLevel;
			}
			sbTempString.Append("_");
			sbTempString.Append(string.Format("{0:D3}",leveldeduct));
				

			int ClassValue = 999 - TableManager.GetHeroBase(Item.HeroInfo.m_nUnitIndex).Class;
			
			sbTempString.Append("_");
			sbTempString.Append(ClassValue.ToString());
			
			int gradededuct = 999 - Item.HeroInfo.m_byTranscendenceLevel;
			sbTempString.Append("_");
			sbTempString.Append(gradededuct.ToString());
			
			sbTempString.Append("_");
			sbTempString.Append(TableManager.GetHeroName(Item.HeroInfo.m_nUnitIndex));
			
			Item.transform.name = GetViewName(sbTempString.ToString(), Item.HeroInfo, false);
        }
		CheckHeroCount();
		menuHeroManageView.Grid_HeroList.Reposition();
	}
	
	/// <summary>
	/// Shows the count widgets again, since team-position mode hides them. The current count comes
	/// from user data and the maximum from the global value table.
	/// </summary>
	void CheckHeroCount() 
	{
		menuHeroManageView.Spr_HeroCountIcon.gameObject.SetActive(true);
		menuHeroManageView.Label_NowHeroCount.gameObject.SetActive(true);
		menuHeroManageView.Label_Slash.gameObject.SetActive(true);
		menuHeroManageView.Label_MaxHeroCount.gameObject.SetActive(true);
		
		menuHeroManageView.Label_NowHeroCount.text 	= UserDataManager.Instance.GetMyHeroCount().ToString();
		menuHeroManageView.Label_MaxHeroCount.text 	= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT)
													.GlobalTypeValue.ToString();
	}

	/// <summary>
	/// During the tutorial, the target hero's item gets a special name. The name is "9999" when the
	/// active sort runs descending, or "___" followed by the normal key when it runs ascending. The
	/// result is stored in MainTutorial.mTutorialTargetHeroName so the tutorial can find that item.
	/// A target level of 0 matches any level. Every other case keeps the normal key.
	/// </summary>
	private string GetViewName(string szOriginal, WD_Struct.HeroInfo kInfo, bool IsSortByClass)
	{
		if(false == GlobalData.Instance.IsTutorialPlaying)
		{
			return szOriginal;
		}
		//튜토리얼 중이 아니면 무시
		
		if(null == MainTutorial.Instance.mTutorialTargetHero)
		{
			return szOriginal;
		}
		//정보없으면 무시

		if(MainTutorial.Instance.mTutorialTargetHero.m_nUnitIndex != kInfo.m_nUnitIndex)
		{
			return szOriginal;
		}
		//타겟일레브 인덱스가 다르면 무시

		if(MainTutorial.Instance.mTutorialTargetHero.m_byLevel > 0)
		{
			
			
			if(MainTutorial.Instance.mTutorialTargetHero.m_byLevel != kInfo.m_byLevel)
			{
				return szOriginal;
			}
			//레벨 정보도 맞지 않으면 무시
		}
		
		string szPrefix = szOriginal;
		if(IsSortByClass)
		{
			if(isSortClassDes)
			{
				szPrefix = "9999";
			}
			else
			{
				szPrefix = "___" + szOriginal;
			}
		}
		else
		{
			if(isSortLevelDes)
			{
				szPrefix = "9999";
			}
			else
			{
				szPrefix = "___" + szOriginal;
			}
		}
		
		MainTutorial.Instance.mTutorialTargetHeroName = szPrefix;
		
		return szPrefix;
	}
	
	// Team Out Control
	public void OpenTeamOutWindow() 
	{
		// The team-out confirmation opens only when equip-gem contents are openable and event
		// tutorial 103 has been cleared. In every other case, a notice text from the ETC string
		// table is shown instead.
		if(menuHeroManageView == null)
		{
			return;
		}
		
		if(TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_HERO_EQUIPGEM))
		{
			if(UserDataManager.Instance.IsClearEventTutorial(103) == false)
			{
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002629));
				return;
			}
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002629));
			return;
		}
		
		if(menuHeroManageView.Obj_TeamOutNoticeWindow != null)
		{
			menuHeroManageView.Obj_TeamOutNoticeWindow.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseTeamOutWindow");
		}
	}
	
	public void CloseTeamOutWindow() 
	{
		if(menuHeroManageView == null)
		{
			return;
		}
		
		if(menuHeroManageView.Obj_TeamOutNoticeWindow != null)
		{
			menuHeroManageView.Obj_TeamOutNoticeWindow.SetActive(false);
		}
	}
	
	public void CallDoTeamOut() 
	{
		if(menuHeroManageView == null)
		{
			return;
		}
		// Sends a team-clear request for the select view's base hero. The reply closes the info
		// window and refreshes the list.
		if(menuHeroManageView._HeroManageSelectView.BaseHeroInfo != null) 
		{
			ReqOutTeam(menuHeroManageView._HeroManageSelectView.BaseHeroInfo);
		}
	}
	
	// All Team Out
	public void OpenAllOutWindow() 
	{
		// Opens the confirmation for removing the hero from every assignment, and closes the
		// position window.
		if(menuHeroManageView.Obj_AllOutWindow != null)
		{
			menuHeroManageView.Obj_AllOutWindow.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseAllOutWindow");
		}
		if(menuHeroManageView._HeroPositionWindowView != null)
			menuHeroManageView._HeroPositionWindowView.CloseUI();
	}
	
	public void CloseAllOutWindow() 
	{
		if(menuHeroManageView.Obj_AllOutWindow != null)
		{
			menuHeroManageView.Obj_AllOutWindow.SetActive(false);
		}
	}
	
	/// <summary>
	/// The team number of the base hero picks the first request. For 0, the next step is an altar
	/// cancel, a keeper cancel, or finishing at once when the hero has neither. For 1 to 3, a team
	/// clear comes first, and its reply continues the chain. Any other number does nothing.
	/// </summary>
	public void CallDoAllOut() 
	{
		if(menuHeroManageView._HeroManageSelectView.BaseHeroInfo != null) 
		{
			switch(UserDataManager.Instance.FindHeroTeam(menuHeroManageView._HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey)) 
			{
				case 0: // Altar or Not
					if(UserDataManager.Instance.IsAltarHeroCheck(menuHeroManageView._HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey)) 
					{
						long AltarDBKey = UserDataManager.Instance.GetAltarDBKeyFromHeroDBKey(menuHeroManageView._HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey);
						
						ReqAllOutSecondAltarReset(AltarDBKey);
						
					} else if(UserDataManager.Instance.IsKeeperHeroCheck(menuHeroManageView._HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey)) 
					{
						// KEEPER 
						ReqAllOutThirdKeeperCancel(menuHeroManageView._HeroManageSelectView.BaseHeroInfo);
					} 
					else 
					{
						OnCompleteAllOut();
					}
                break;
				case 1: // Team1
				case 2: // Team2
				case 3: // Team3
					ReqAllOutFirstTeam(menuHeroManageView._HeroManageSelectView.BaseHeroInfo);
				break;
			}
		}
	}
	
	/// <summary>
	/// Last step of every all-out path. It refreshes the lobby team, closes the info window,
	/// updates the list states, shows a notice, closes the confirmation and sets the back button
	/// depth to 1.
	/// </summary>
	private void OnCompleteAllOut()
	{
		_HeroLobbyViewController.SettingTeamHero(_HeroLobbyViewController.SelectTeamNumber);
		menuHeroManageView._HeroManageSelectView.Close();
		UpdateHeroList();
		TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001841));
		TownMaster.Instance.CheckTeamEmptyList();
		CloseAllOutWindow();
        BackButtonManager.Instance.SetDepth(1);
	}
	
	// Hero Mix
	public void OpenHeroMixDefault() {
		
		// OpenUI is called on the mix view, and a back message is pushed to close it again.
		InitFirstLoading();
		if(menuHeroManageView != null)
		{
			menuHeroManageView._HeroMixView.OpenUI();
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroMixDefault");
		}
	}
	
	public void CloseHeroMixDefault() {
		
		if(menuHeroManageView != null)
		{
			menuHeroManageView._HeroMixView.CloseUI();
		}
        
	}
	
	/// <summary>
	/// Registers a hero into a team slot. The ACK marks the lobby's buff as changed and stores the
	/// team locally. It then redraws the lobby team, checks for empty teams, closes the list and
	/// sets the back depth to 1. A NAK shows a warning for the server's error code. An error only
	/// clears the request flag.
	/// </summary>
	public void ReqEnterTeam(long HeroDBKey, byte TeamNumber, WD_Define.TEAM_SLOT_TYPE TeamType) 
	{
		if(IsServerRequest ) return;
		AsyncSocketBase.Send_Process Send_Proccess 	= null;
		AsyncSocketBase.Recv_Process Recv_Proccess 	= null;
		AsyncSocketBase.Error_Process Error_Proccess 	= null;
		
		// REQUEST
		Send_Proccess = new AsyncSocketBase.Send_Process(delegate(AsyncSocketBase.Recv_Process recv_proc) 
	    {
			WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ msg = WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ.CreateInstance();
			msg.m_nHeroIdentity			= HeroDBKey;
			msg.m_byTeamIndex			= TeamNumber;
			msg.m_eSlotType				= TeamType;
			
			// The flag is set inside the send delegate, when the message is built and handed to
			// the socket.
			IsServerRequest = true;
			
			AsyncSocket.Instance.Send(msg, recv_proc);
		});
		
		// ACKNOWLEDGMENT
		Recv_Proccess = new AsyncSocketBase.Recv_Process(delegate( object protocol ) 
    	{
        	ReaL.Protocol Packet = (ReaL.Protocol) protocol;
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_ACK") 
			{
				WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_ACK AnotherPacket = Packet as WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_ACK;
				IsServerRequest = false;
					if(_HeroLobbyViewController!=null)
						_HeroLobbyViewController.IsChangeBuff = true;
					UserDataManager.Instance.SetHeroTeam(HeroDBKey, TeamNumber, TeamType);					
				_HeroLobbyViewController.SettingTeamHero(_HeroLobbyViewController.SelectTeamNumber);
				TownMaster.Instance.CheckTeamEmptyList();
                CloseMyHeroList();
                BackButtonManager.Instance.SetDepth(1);
			}
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_NAK") 
			{
				WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_NAK AnotherPacket = Packet as WD_ProtocolHero.GSC_REGISTER_TEAM_SLOT_NAK;
				IsServerRequest = false;
				TownMaster.Instance.DetectTownWarnning(AnotherPacket.m_wErrorCode, "WD_ProtocolHero");
			}
        });
        
		Error_Proccess = new AsyncSocketBase.Error_Process(delegate( System.Exception error )
    	{
			IsServerRequest = false;
		});
		
		AsyncSocket.Instance.AsyncProcess(Send_Proccess, Recv_Proccess, Error_Proccess);
	}
	
	/// <summary>
	/// Clears the base hero's team slot. The ACK updates local team data and the lobby, closes the
	/// info window, refreshes list states, shows a notice and closes the team-out window.
	/// </summary>
	public void ReqOutTeam(WD_Struct.HeroInfo Hero) 
	{
		if(IsServerRequest) return;
		
		AsyncSocketBase.Send_Process Send_Proccess 	= null;
		AsyncSocketBase.Recv_Process Recv_Proccess 	= null;
		AsyncSocketBase.Error_Process Error_Proccess 	= null;
		
		// REQUEST
		Send_Proccess = new AsyncSocketBase.Send_Process(delegate(AsyncSocketBase.Recv_Process recv_proc) 
	    {
			WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ msg = WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ.CreateInstance();
			msg.m_nHeroIdentity	= Hero.m_nUnitDBKey;
			
			IsServerRequest = true;
			
			AsyncSocket.Instance.Send(msg, recv_proc);
		});
		
		// ACKNOWLEDGMENT
		Recv_Proccess = new AsyncSocketBase.Recv_Process(delegate( object protocol ) 
    	{
        	ReaL.Protocol Packet = (ReaL.Protocol) protocol;
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK") 
			{ 
				WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK AnotherPacket = Packet as WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK;
				IsServerRequest = false;
				
				UserDataManager.Instance.OutHeroTeam(Hero.m_nUnitDBKey);
				_HeroLobbyViewController.SettingTeamHero(_HeroLobbyViewController.SelectTeamNumber);
				menuHeroManageView._HeroManageSelectView.Close();
				UpdateHeroList();
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001403));
				TownMaster.Instance.CheckTeamEmptyList();
				CloseTeamOutWindow();
                BackButtonManager.Instance.SetDepth(1);
			}
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_NAK") 
			{ 
				WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_NAK AnotherPacket = Packet as WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_NAK;
				IsServerRequest = false;
				TownMaster.Instance.DetectTownWarnning(AnotherPacket.m_wErrorCode, "WD_ProtocolTown");
			}
        });
        
		Error_Proccess = new AsyncSocketBase.Error_Process(delegate( System.Exception error )
    	{
			IsServerRequest = false;
		});
		
		AsyncSocket.Instance.AsyncProcess(Send_Proccess, Recv_Proccess, Error_Proccess);
	}
	
	/// <summary>
	/// First step of all-out. After the ACK removes the hero from its team locally, the reply
	/// checks the select view's base hero for an altar, then a keeper. It sends the next request,
	/// or finishes when there is neither.
	/// </summary>
	public void ReqAllOutFirstTeam(WD_Struct.HeroInfo Hero) 
	{
		if(IsServerRequest) return;
		
		AsyncSocketBase.Send_Process Send_Proccess 	= null;
		AsyncSocketBase.Recv_Process Recv_Proccess 	= null;
		AsyncSocketBase.Error_Process Error_Proccess 	= null;
		
		// REQUEST
		Send_Proccess = new AsyncSocketBase.Send_Process(delegate(AsyncSocketBase.Recv_Process recv_proc) 
	    {
			WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ msg = WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ.CreateInstance();
			msg.m_nHeroIdentity			= Hero.m_nUnitDBKey;
			IsServerRequest = true;
			AsyncSocket.Instance.Send(msg, recv_proc);
		});
		
		// ACKNOWLEDGMENT
		Recv_Proccess = new AsyncSocketBase.Recv_Process(delegate( object protocol ) 
    	{
        	ReaL.Protocol Packet = (ReaL.Protocol) protocol;
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK") 
			{ 
				WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK AnotherPacket = Packet as WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK;
				IsServerRequest = false;
				
					UserDataManager.Instance.OutHeroTeam(Hero.m_nUnitDBKey);					
				
                if(UserDataManager.Instance.IsAltarHeroCheck(menuHeroManageView._HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey)) 
				{
					long AltarDBKey = UserDataManager.Instance.GetAltarDBKeyFromHeroDBKey(menuHeroManageView._HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey);
						
					ReqAllOutSecondAltarReset(AltarDBKey);
				}
				else if(UserDataManager.Instance.IsKeeperHeroCheck(menuHeroManageView._HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey) == true)
				{
					ReqAllOutThirdKeeperCancel(menuHeroManageView._HeroManageSelectView.BaseHeroInfo);					
				}
				else
				{
					OnCompleteAllOut();
				}
			}
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_NAK") 
			{ 
				WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_NAK AnotherPacket = Packet as WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_NAK;
				IsServerRequest = false;
				TownMaster.Instance.DetectTownWarnning(AnotherPacket.m_wErrorCode, "WD_ProtocolTown");
			}
        });
        
		Error_Proccess = new AsyncSocketBase.Error_Process(delegate( System.Exception error )
    	{
			IsServerRequest = false;
		});
		
		AsyncSocket.Instance.AsyncProcess(Send_Proccess, Recv_Proccess, Error_Proccess);
	}
	
	/// <summary>
	/// Second step of all-out. It does not check IsServerRequest. The ACK clears the altar hero id
	/// on the local building record. It then tells the altar controller about the slot, passed as
	/// slot + 1, so slot 0 becomes 1. Finally it moves on to the keeper check.
	/// </summary>
	private void ReqAllOutSecondAltarReset(long BuildingDBKey)
	{
		AsyncSocketBase.Send_Process Send_Proccess 	= null;
		AsyncSocketBase.Recv_Process Recv_Proccess 	= null;
		AsyncSocketBase.Error_Process Error_Proccess 	= null;
		
		// REQUEST
		Send_Proccess = new AsyncSocketBase.Send_Process(delegate(AsyncSocketBase.Recv_Process recv_proc) 
	    {
			WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ msg = WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ.CreateInstance();
			msg.m_nBuildingIdentity			= BuildingDBKey;
			AsyncSocket.Instance.Send(msg, recv_proc);
		});
		
		// ACKNOWLEDGMENT
		Recv_Proccess = new AsyncSocketBase.Recv_Process(delegate( object protocol ) 
    	{
        	ReaL.Protocol Packet = (ReaL.Protocol) protocol;
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_ACK") 
			{ 
				WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_ACK AnotherPacket = Packet as WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_ACK;
				
				WD_Struct.BuildingInfo BuildInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(BuildingDBKey);
				BuildInfo.m_nAltarHeroIdentity = 0;
				
				int slot = UserDataManager.Instance.GetAltarBuildingSlotByDBKey((int)BuildingDBKey);
				_AltarViewController.OnCompleteAllOutAltar((slot + 1));				
				
				if(UserDataManager.Instance.IsKeeperHeroCheck(menuHeroManageView._HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey) == true)
				{
					ReqAllOutThirdKeeperCancel(menuHeroManageView._HeroManageSelectView.BaseHeroInfo);					
				}
				else
				{
					OnCompleteAllOut();
				}
			}
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK") 
			{ 
				WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK AnotherPacket = Packet as WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK;
				TownMaster.Instance.DetectTownWarnning(AnotherPacket.m_wErrorCode, "WD_ProtocolTown");
			}
        });
        
		Error_Proccess = new AsyncSocketBase.Error_Process(delegate( System.Exception error )
    	{
		});
		
		AsyncSocket.Instance.AsyncProcess(Send_Proccess, Recv_Proccess, Error_Proccess);
	}
	
	/// <summary>
	/// Third step of all-out. The ACK releases the keeper building locally and finishes through
	/// OnCompleteAllOut.
	/// </summary>
	public void ReqAllOutThirdKeeperCancel(WD_Struct.HeroInfo HeroInfo)
	{
		AsyncSocketBase.Send_Process Send_Proccess 	= null;
		AsyncSocketBase.Recv_Process Recv_Proccess 	= null;
		AsyncSocketBase.Error_Process Error_Proccess 	= null;
		
		// REQUEST
		Send_Proccess = new AsyncSocketBase.Send_Process(delegate(AsyncSocketBase.Recv_Process recv_proc) 
	    {
			WD_ProtocolHero.CGS_CANCEL_KEEPER_REQ msg = WD_ProtocolHero.CGS_CANCEL_KEEPER_REQ.CreateInstance();
			msg.m_nHeroIdentity			= HeroInfo.m_nUnitDBKey;
			AsyncSocket.Instance.Send(msg, recv_proc);
		});
		
		// ACKNOWLEDGMENT
		Recv_Proccess = new AsyncSocketBase.Recv_Process(delegate( object protocol ) 
    	{
        	ReaL.Protocol Packet = (ReaL.Protocol) protocol;
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK") 
			{ 
				WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK AnotherPacket = Packet as WD_ProtocolHero.GSC_CANCEL_KEEPER_ACK;
				
				UserDataManager.Instance.ReleaseKeeperBuilding(HeroInfo);
				OnCompleteAllOut();
				
			}
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK") 
			{
				WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK nak = Packet as WD_ProtocolHero.GSC_CANCEL_KEEPER_NAK;
				TownMaster.Instance.DetectTownWarnning(nak.m_wErrorCode, "WD_ProtocolHero");
			}
        });
        
		Error_Proccess = new AsyncSocketBase.Error_Process(delegate( System.Exception error )
    	{
		});
		
		AsyncSocket.Instance.AsyncProcess(Send_Proccess, Recv_Proccess, Error_Proccess);
	}
	
	
	/// <summary>
	/// Pays for recovering a tired hero. RemainTiredTime is read in the send delegate, before the
	/// reply clears the hero's tired state, so the log records the time that was left when the
	/// request was sent.
	/// </summary>
	public void ReqTiredHeroRecovery(long HeroDBKey, bool IsLobby = false) 
	{
		AsyncSocketBase.Send_Process Send_Proccess 	= null;
		AsyncSocketBase.Recv_Process Recv_Proccess 	= null;
		AsyncSocketBase.Error_Process Error_Proccess 	= null;
		
		int RemainTiredTime = 0;
		// REQUEST
		Send_Proccess = new AsyncSocketBase.Send_Process(delegate(AsyncSocketBase.Recv_Process recv_proc) 
	    {
			WD_ProtocolHero.CGS_HERO_RECOVERY_REQ msg = WD_ProtocolHero.CGS_HERO_RECOVERY_REQ.CreateInstance();
			msg.m_nHeroIdentity			= HeroDBKey;
			
			if(HeroTiredController.Instance != null)
			{
				RemainTiredTime = HeroTiredController.Instance.GetHeroRemainTiredTime(HeroDBKey);
			}
			
			AsyncSocket.Instance.Send(msg, recv_proc);
		});
		
		// ACKNOWLEDGMENT
		Recv_Proccess = new AsyncSocketBase.Recv_Process(delegate( object protocol ) 
    	{
        	ReaL.Protocol Packet = (ReaL.Protocol) protocol;
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_HERO_RECOVERY_ACK") 
			{ 
				WD_ProtocolHero.GSC_HERO_RECOVERY_ACK AnotherPacket = Packet as WD_ProtocolHero.GSC_HERO_RECOVERY_ACK;
				
				//Calculating Asset Variance
				int AfterCash 			= UserDataManager.Instance.GetCash() - AnotherPacket.m_kUserPoint.m_nTotalCashPoint;
				int AfterGold 			= UserDataManager.Instance.GetGold(false) - AnotherPacket.m_kUserPoint.m_nTotalGold;
				WD_Struct.HeroInfo Hero = UserDataManager.Instance.GetHeroInfoByDBKey(HeroDBKey);
				
				//Asset Variance Logging
				WD_Struct.UserDataInfo bfData = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetUserPoint(AnotherPacket.m_kUserPoint, false);
				TownMaster.Instance.TownMenuView.UserDataSetting();
				
				string pszAssetVarianceLog = "HeroDBKey[" + HeroDBKey.ToString() + "]";
				PjwdLogUtility.AssetVariance(bfData, NFreeLogAsset.AssetVarianceType.Hero_TiredHeroRecovery, pszAssetVarianceLog);
				
				if(HeroTiredController.Instance != null)
				{
					HeroTiredController.Instance.RemoveTiredHero(HeroDBKey);
				}
				
				// When the request did not come from the lobby, the info window is rebuilt and
				// reopened so it shows the recovered hero.
				if(IsLobby == false)
				{
					if(menuHeroManageView != null)
					{
						menuHeroManageView._HeroManageSelectView.SettingHeroManageWindow(
							menuHeroManageView._HeroManageSelectView.BaseHeroInfo);
						menuHeroManageView._HeroManageSelectView.Open();
						menuHeroManageView._HeroManageSelectView.SelectHeroInfoTap();
					}
				}
				
				//Hero Log
				string Remaining = "0";
				// "true" when no tired time was left at send time, "false" otherwise.
				if(RemainTiredTime <= 0)
				{
					Remaining = "true";
				}
				else
				{
					Remaining = "false";
				}
				
				PjwdLogUtility.Hero_Recovery(AfterGold, 0, 0, AfterCash, Hero.m_nUnitIndex, Hero.m_nUnitDBKey, RemainTiredTime, Remaining);
				
				_HeroLobbyViewController.SettingTeamHero(_HeroLobbyViewController.SelectTeamNumber);
				
				CloseTiredHeroRecoveryWindow();
				if(_StaminaRecoverWindowView != null)
				{
					_StaminaRecoverWindowView.CloseUI();
				}
				
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350003008));
				// Pops the back entry that was pushed when the recovery window opened.
				BackButtonManager.Instance.DeleteBackMessage();
			}
            if(Packet.repository_id() == "WD_ProtocolHero.GSC_HERO_RECOVERY_NAK") 
			{ 
				WD_ProtocolHero.GSC_HERO_RECOVERY_NAK AnotherPacket = Packet as WD_ProtocolHero.GSC_HERO_RECOVERY_NAK;
				TownMaster.Instance.DetectTownWarnning(AnotherPacket.m_wErrorCode, "WD_ProtocolHero");
			}
        });
        
		Error_Proccess = new AsyncSocketBase.Error_Process(delegate( System.Exception error )
    	{
		});
		
		AsyncSocket.Instance.AsyncProcess(Send_Proccess, Recv_Proccess, Error_Proccess);
	}
}
