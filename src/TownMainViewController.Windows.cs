/*
 * Drives the windows and view switches of the town main screen. It picks a barrack to open, slides
 * the folder button menu in and out, and lights the folder and mission badges. It also opens the
 * cash confirmation that finishes a building or upgrade, the building info window and the upgrade
 * window, and routes button taps into view changes. The cash flow shares state across calls: the
 * opener sets UseCashType for UseCash to read, and CloseUseCashWindow restores any MainBuilder
 * selection saved in the _Old fields. Windows register their close method by name with
 * BackButtonManager, and GlobalData.GlobalTempValue carries the tapped button's index into the
 * view being opened.
 */
using UnityEngine;

public partial class TownMainViewController : GameViewController 
{	
	/// <summary>
	/// Opens the barrack view on a barrack that is neither under construction nor upgrading, and
	/// warns instead when there are no barracks or none is usable.
	/// </summary>
	public void GoToBarrack()
	{
		if( TownMaster.Instance._BuildController.MyBarrackBuildingScripts.Count <= 0 )
		{
			TownMaster.Instance.OnWarnningMessage( TableManager.GetETCString( 350001900, eRegionCode.NONE ) );
			return;// 막사 없을때
		}

		// Slot i holds barrack i+1. A slot counts as usable only when that barrack exists and is
		// not in BS_BUILD or BS_UPGRADE state.
		bool[] bOnBuildObjs = new bool[3] { false, false, false };
		int nMaxBuildingLevel = 0;
		
		for( int i=0; i<3; ++i )
		{
			if( null != TownMaster.Instance.GetBarrackBuildingScriptForIndex( (i+1) ) )
			{
				if( TownMaster.Instance.GetBarrackBuildingScriptForIndex( (i+1) ).BuildingState != WD_Define.BUILDING_STATE.BS_BUILD &&
				    TownMaster.Instance.GetBarrackBuildingScriptForIndex( (i+1) ).BuildingState != WD_Define.BUILDING_STATE.BS_UPGRADE )
				{
					bOnBuildObjs[i] = true;
				}
			}
		}
		
		// Slot 3 wins first, then slots 2 and 1 take over only with a strictly higher table level
		// than the running maximum, which starts at 0. Example: slot 3 is level 2, slot 2 is level
		// 5 and slot 1 is level 5. Slot 3 is selected, then slot 2 (5 > 2), and slot 1 is not (5 <
		// 5 is false), so ties keep the higher slot.
		if( bOnBuildObjs[0] || bOnBuildObjs[1] || bOnBuildObjs[2] )		// 하나라도 있으면
		{
			if( bOnBuildObjs[2] )
			{
				TownMaster.Instance.SelectBuildingMaster( TownMaster.Instance.GetBarrackBuildingScriptForIndex(3).gameObject );
				nMaxBuildingLevel = TableManager.GetBuildingInfo( TownMaster.Instance.GetBarrackBuildingScriptForIndex(3).TableIndex ).BuildingLevel;
			}
			
			if( bOnBuildObjs[1] && nMaxBuildingLevel < TableManager.GetBuildingInfo( TownMaster.Instance.GetBarrackBuildingScriptForIndex(2).TableIndex ).BuildingLevel )
			{
				TownMaster.Instance.SelectBuildingMaster( TownMaster.Instance.GetBarrackBuildingScriptForIndex(2).gameObject );
				nMaxBuildingLevel = TableManager.GetBuildingInfo( TownMaster.Instance.GetBarrackBuildingScriptForIndex(2).TableIndex ).BuildingLevel;
			}
			
			if( bOnBuildObjs[0] && nMaxBuildingLevel < TableManager.GetBuildingInfo( TownMaster.Instance.GetBarrackBuildingScriptForIndex(1).TableIndex ).BuildingLevel )
			{
				TownMaster.Instance.SelectBuildingMaster( TownMaster.Instance.GetBarrackBuildingScriptForIndex(1).gameObject );
				nMaxBuildingLevel = TableManager.GetBuildingInfo( TownMaster.Instance.GetBarrackBuildingScriptForIndex(1).TableIndex ).BuildingLevel;
			}

		}
		else
		{
			TownMaster.Instance.OnWarnningMessage( TableManager.GetETCString( 350001901, eRegionCode.NONE ) );
			return;// 막사 짓는중일때
		}

		// The view opens only after SelectBuildingMaster has chosen the barrack. The rebuild
		// command bar is then hidden.
		TownMaster.Instance.TownMainView.InvokeOpenView( TownMainViewController.ViewType.BT_BARRACK );
	    RebuildUIViewController.Instance.RebuildCommandBar.SetActive(false);
	}

    /// <summary>
    /// Registered by name as the back-button handler in ClickFolderButton, so renaming it breaks
    /// the back key. The tweens rewind only when FolderButtonImageButton is set, but the open flag
    /// is always cleared.
    /// </summary>
    public void CloseFolderButton()
    {
        if (FolderButtonImageButton != null)
        {
            foreach (TweenPosition tp in FolderBtnTweenPosition)
            {
                tp.Play(false);
            }
        }
        isFolderOpen = false;
    }
    /// <summary>
    /// Toggles the folder menu. Closing rewinds the tweens and pops the back message that opening
    /// pushed. Opening swaps every button state to the "Button28" sprite, plays the tweens forward,
    /// hides the move arrow, clears the folder new-alarm and registers CloseFolderButton for the
    /// back key.
    /// </summary>
    public void ClickFolderButton(GameObject btnObj)
    {      
        if (isFolderOpen)
        {
            foreach(TweenPosition tp in FolderBtnTweenPosition)
            {
                tp.Play(false);
            }
            BackButtonManager.Instance.DeleteBackMessage();
        }
        else
        {
            FolderButtonImageButton.normalSprite = "Button28";
            FolderButtonImageButton.hoverSprite = "Button28";
            FolderButtonImageButton.pressedSprite = "Button28";
            FolderButtonImageButton.disabledSprite = "Button28";
            FolderButtonImage.spriteName = "Button28";

            foreach (TweenPosition tp in FolderBtnTweenPosition)
            {
                tp.Play(true);
            }
            if (Obj_MoveArrow != null)
            {
                Obj_MoveArrow.SetActive(false);
            }

            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.OffFolderBtnNewAlram();
            }

			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseFolderButton");
        }      

        // The flag flips last, so the branch above always acts on the state from before the click.
        isFolderOpen = !isFolderOpen;
    }

    /// <summary>
    /// Does work only while isFolderOpen is false. It puts back the "Button29" sprite on every
    /// button state, shows the move arrow again, and recomputes the new-alarm that opening cleared.
    /// </summary>
    public void FinishFolderButton()
    {
        if (!isFolderOpen)
        { 
            FolderButtonImageButton.normalSprite = "Button29";
            FolderButtonImageButton.hoverSprite = "Button29";
            FolderButtonImageButton.pressedSprite = "Button29";
            FolderButtonImageButton.disabledSprite = "Button29";
            FolderButtonImage.spriteName = "Button29";

            if (Obj_MoveArrow != null)
            {
                Obj_MoveArrow.SetActive(true);
            }
            CheckFolderBtnNew();
        }
    }

    /// <summary>
    /// The folder alarm stays on while either the friend menu or the minigame menu has something
    /// new. Both branches skip the call when TownMaster has no instance.
    /// </summary>
    public void CheckFolderBtnNew()
    {
        if (GlobalData.Instance.FriendMenuNewObject || GlobalData.Instance.MinigameMenuNewObject)
        {
            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.OnFolderBtnNewAlram();
            }
        }
        else
        {
            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.OffFolderBtnNewAlram();
            }
        }
        
    }
	
	/// <summary>
	/// Shows the mission badge when at least one mission quest is in eQUESTSTATE_COMPLETED state.
	/// The loop does not stop early, but one match is enough to turn the badge on.
	/// </summary>
	public void CheckNewMission()
	{
		bool bButton = false;
		for (int i = 0; i < QuestManager.Instance.MyQuestList_Mission.Count; i++)
		{
			if (QuestManager.Instance.MyQuestList_Mission[i].mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
			{
				bButton = true;
			}
		}

		//활성화 여부
		if (bButton)
		{
			TownMaster.Instance.Obj_MissionNewObj.SetActive (true);
		}
		else
		{
			TownMaster.Instance.Obj_MissionNewObj.SetActive (false);
		}
	}
	
	/// <summary>
	/// Sets UseCashType to 0 (build), which UseCash reads later. It then wires the window's confirm
	/// and cancel to this object's UseCash and CloseUseCashWindow by name, and shows NeedCashValue
	/// as the price.
	/// </summary>
	public void SettingUseCashWindow_Building()
	{
		UseCashType = 0;
		_UseCashView.InitUseCashWindow( TableManager.GetETCString(350001040, eRegionCode.NONE), TableManager.GetETCString(350001064, eRegionCode.NONE), gameObject, "UseCash", "CloseUseCashWindow" );
		_UseCashView.SetCash(_GamePlayViewController.NeedCashValue);
	}

	/// <summary>
	/// Same as the build variant, but with UseCashType 1 and a different table message.
	/// </summary>
	public void SettingUseCashWindow_Upgrading()
	{
		UseCashType = 1;
		_UseCashView.InitUseCashWindow( TableManager.GetETCString(350001040, eRegionCode.NONE), TableManager.GetETCString(350001102, eRegionCode.NONE), gameObject, "UseCash", "CloseUseCashWindow" );
		_UseCashView.SetCash(_GamePlayViewController.NeedCashValue);
	}

	/// <summary>
	/// Opens the cash window straight from the selected building's own state instead of from a
	/// button index. It expects MainBuilder._SelectDefaultScript to be set.
	/// </summary>
	public void OpenUseCashWindow_Direct()	// 바로 개방을 사용할명분으로
	{
		if (MainBuilder._SelectDefaultScript.GetBottomType () == BuildingBottom.BottomType.Disable)
		{
			//해당 건물을 선택하세요.
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001101, eRegionCode.NONE));
			return;
		}
		
		if( null != _UseCashView )
		{			
			// Left set until CloseUseCashWindow clears it.
			_GamePlayViewController.IsDirectAccessBuilding = true;

			// Only BS_BUILD (type 0) and BS_UPGRADE (type 1) re-initialize the window. Any other
			// state keeps the previous UseCashType and contents, and the window still opens below.
			switch (MainBuilder._SelectDefaultScript.BuildingState) {
			case WD_Define.BUILDING_STATE.BS_BUILD:
				UseCashType = 0;
				_UseCashView.InitUseCashWindow (TableManager.GetETCString (350001040, eRegionCode.NONE), TableManager.GetETCString (350002207, eRegionCode.NONE), gameObject, "UseCash", "CloseUseCashWindow");
				_UseCashView.SetCash (_GamePlayViewController.NeedCashValue);
				break;
			case WD_Define.BUILDING_STATE.BS_UPGRADE:
				UseCashType = 1;
				_UseCashView.InitUseCashWindow (TableManager.GetETCString (350001040, eRegionCode.NONE), TableManager.GetETCString (350002207, eRegionCode.NONE), gameObject, "UseCash", "CloseUseCashWindow");
				_UseCashView.SetCash (_GamePlayViewController.NeedCashValue);
				break;
			}

			IsOnUseCashWindow = true;
			_UseCashView.Open();

			// The building menus are hidden once the window is open, and the back key is bound to
			// CloseUseCashWindow.
			_GamePlayViewController.OffAllBuildingMenu( true, true, false, false );
            
            BackButtonManager.Instance.AddBackMessage(gameObject, "CloseUseCashWindow");
        }
	}
	
	/// <summary>
	/// Opens the cash confirmation for the selected building. The button's BtnIndex chooses the
	/// build (0) or upgrade (1) setup.
	/// </summary>
	public void OpenUseCashWindow( GameObject Btn )
	{
		if( null == MainBuilder._SelectDefaultScript )
			return;
		
		// Clears the saved _Old selections, so a later CloseUseCashWindow restores nothing left
		// over from an earlier flow.
		MainBuilder._selectedObstacle_Old = null;
		MainBuilder._SelectDefaultScript_Old = null;
		_GamePlayViewController.SelectDefaultBuildingScript_Old = null;
		
		if( MainBuilder._SelectDefaultScript.GetBottomType() == BuildingBottom.BottomType.Disable )
		{
			//해당 건물을 선택하세요.
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001101, eRegionCode.NONE));
			return;
		}
		
		// Outside the tutorial, a price of 0 or less only hides the building menus and returns
		// without opening the window. During the tutorial the window opens even at price 0.
		if( !GlobalData.Instance.IsTutorialPlaying )
		{
			if( _GamePlayViewController.NeedCashValue <= 0 )
			{	
				// 필요 캐시가 0 이면 그냥 시간변경
				_GamePlayViewController.OffAllBuildingMenu( true, true, false, false );
				return;
			}
		}

		if( null != _UseCashView && null != Btn.GetComponent<ButtonObjectController>() )
		{
            // A BtnIndex other than 0 or 1 skips the setup, so the window opens with whatever
            // UseCashType and text it already had.
            switch( Btn.GetComponent<ButtonObjectController>().BtnIndex )
			{
			    case 0:
				    SettingUseCashWindow_Building();
				    break;
			    case 1:
				    SettingUseCashWindow_Upgrading();
				    break;
			}
				
			IsOnUseCashWindow = true;
			_UseCashView.Open();
				
			_GamePlayViewController.OffAllBuildingMenu( true, true, false, false );
            
            BackButtonManager.Instance.AddBackMessage(gameObject, "CloseUseCashWindow");
        }
	}
	
	/// <summary>
	/// Cancels the cash window. It clears IsDirectAccessBuilding and moves each _Old selection back
	/// into the live fields that are non-null, nulling the backup so it is applied once.
	/// </summary>
	public void CloseUseCashWindow()
	{
		if( null != _UseCashView )
		{
			IsOnUseCashWindow = false;
			
			// 여기서 예외처리 해준다
			_GamePlayViewController.IsDirectAccessBuilding = false;
			
			if( null != MainBuilder._selectedObstacle_Old )
			{
				MainBuilder._selectedObstacle = MainBuilder._selectedObstacle_Old;
				MainBuilder._selectedObstacle_Old = null;
			}
			
			if( null != MainBuilder._SelectDefaultScript_Old )
			{
				MainBuilder._SelectDefaultScript = MainBuilder._SelectDefaultScript_Old;
				MainBuilder._SelectDefaultScript_Old = null;
			}
			
			if( null != _GamePlayViewController.SelectDefaultBuildingScript_Old )
			{
				_GamePlayViewController.SelectDefaultBuildingScript = _GamePlayViewController.SelectDefaultBuildingScript_Old;
				_GamePlayViewController.SelectDefaultBuildingScript_Old = null;
			}
			
			_UseCashView.Close();	
		}
	}
	
	/// <summary>
	/// Shows the go-to-cash-shop object. The Btn argument is not read.
	/// </summary>
	public void OpenNeedCashWindow( GameObject Btn )
	{
		if( null != Obj_GoCashShop )
		{
			Obj_GoCashShop.gameObject.SetActive(true);
		}
	}
	
	public void CloseNeedCashWindow()
	{
		if( null != Obj_GoCashShop )
		{
			Obj_GoCashShop.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Spends cash on the building held by MainBuilder.SelectedObstacle. Every missing piece
	/// (builder, obstacle, DefaultBuilding component, game play controller) returns silently.
	/// </summary>
	public void UseCash( GameObject Btn )
	{
		if( null == MainBuilder || null == MainBuilder.SelectedObstacle )
		{
			return;
		}
		
		DefaultBuilding tempDefaultBuilding = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();
		
		if( null == tempDefaultBuilding )
			return;
		
		GameObject tempBuilding = MainBuilder.SelectedObstacle;
		
		if( null == tempBuilding )
			return;
		
		if( null == _GamePlayViewController )
			return;
		
		// Outside the tutorial, a price below 1 just closes the window. During the tutorial a 0
		// price still goes on to the request.
		if( !GlobalData.Instance.IsTutorialPlaying )
		{
			if( _GamePlayViewController.NeedCashValue < 1 )
			{
				// 필요 캐시가 0 이면 그냥 종료
				CloseUseCashWindow();
				return;
			}
		}

		// When the balance is short, the cash window closes first and the shop opens. Example:
		// cash 30 and price 50 take this path, while cash 50 and price 50 go on to the request.
		if( UserDataManager.Instance.GetCash() < _GamePlayViewController.NeedCashValue )
		{
			CloseUseCashWindow();
			OpenGoCashShop();
			return;
		}

        // Both types send the same ReqUseCashBuilding call with the user key, the building's DBKey
        // and the price. A UseCashType other than 0 or 1 sends nothing.
        switch (UseCashType)
        {
            case 0:
                if (null != tempDefaultBuilding)
                {
                    ReqUseCashBuilding(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, tempDefaultBuilding.DBKey, _GamePlayViewController.NeedCashValue, tempDefaultBuilding, tempBuilding);
                }
                break;

            case 1:
                if (null != tempDefaultBuilding)
                {
                    ReqUseCashBuilding(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, tempDefaultBuilding.DBKey, _GamePlayViewController.NeedCashValue, tempDefaultBuilding, tempBuilding);
                }
                break;
        }
    }

	/// <summary>
	/// Same checks and request as the button overload, but for a building passed in by the caller
	/// instead of the current selection.
	/// </summary>
	public void UseCash( DefaultBuilding tempDefaultBuilding, GameObject tempBuilding )
	{
		if( null == tempDefaultBuilding || null == _GamePlayViewController )
			return;
		
		if( null == tempBuilding )
			return;
		
		if( !GlobalData.Instance.IsTutorialPlaying )
		{
			if( _GamePlayViewController.NeedCashValue < 1 )
			{
				// 필요 캐시가 0 이면 그냥 종료
				CloseUseCashWindow();
				return;
			}
		}
		
		if( UserDataManager.Instance.GetCash() < _GamePlayViewController.NeedCashValue )
		{
			CloseUseCashWindow();
			OpenGoCashShop();
			return;
		}

        switch (UseCashType)
        {
            case 0:
                if (null != tempDefaultBuilding)
                {
                    ReqUseCashBuilding(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, tempDefaultBuilding.DBKey, _GamePlayViewController.NeedCashValue, tempDefaultBuilding, tempBuilding);
                }
                break;

            case 1:
                if (null != tempDefaultBuilding)
                {
                    ReqUseCashBuilding(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, tempDefaultBuilding.DBKey, _GamePlayViewController.NeedCashValue, tempDefaultBuilding, tempBuilding);
                }
                break;
        }
    }

	/// <summary>
	/// Opens the building info window for MainBuilder.SelectedObstacle. It fills the data first,
	/// then swaps cameras so only this controller's camera stays active, and freezes the land
	/// camera component.
	/// </summary>
	void InvokeOpenBuildingInfoWindow( GameObject Btn )
	{
		_BuildingInfoWindowView.CloseInfoCategoryUI();
		
		BaseInitUSerDataSetting();
		SettingBuildingInfo();

		GamePlayCamera.gameObject.SetActive(false);
		SetCameraActive(true);

		if( null != _TownMenuViewController )
		{
			_TownMenuViewController.SetCameraActive(false);
			_TownMenuViewController._LandCamera.GetComponent<LandCamera>().enabled = false;
		}
		
		BuildingInfoWindow.SetActive(true);
		// The window goes onto the GUI layer while the solid time alert moves to its hidden layer.
		// InvokeCloseBuildingInfoWindow reverses both.
		NGUITools.SetLayer( BuildingInfoWindow, LayerMask.NameToLayer("GUI") );
		TownMaster.Instance._SolidTimeAlretView.SetLayer_Hide();
        // The back handler is registered on ViewControllers[3]'s object, not on this one.
        BackButtonManager.Instance.AddBackMessage(ViewControllers[3].gameObject, "InvokeCloseBuildingInfoWindow");

		// A running tutorial is paused, and the talk box is disabled in every case.
		if( GlobalData.Instance.IsTutorialPlaying )
		{
			MainTutorial.Instance.PauseTutorial();	
		}
		
		TalkBoxManager.Instance.SetEnable(false);
	}
	
	/// <summary>
	/// Refreshes the open info window from the selected building's table index and type. It does
	/// nothing when there is no selection or the object has no DefaultBuilding.
	/// </summary>
	public void UpdateBuildingInfo()
	{
		if( null == MainBuilder.SelectedObstacle )
			return;
		
		DefaultBuilding tempDefaultBuilding = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();
		
		if( null != tempDefaultBuilding )
		{
			_BuildingInfoWindowView.UpdateBuildingInfo( tempDefaultBuilding.TableIndex, tempDefaultBuilding.Type );
		}	
	}
	
    void SettingBuildingInfo()
	{
		if( null == MainBuilder.SelectedObstacle )
			return;
		
		DefaultBuilding tempDefaultBuilding = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();
		
		if( null != tempDefaultBuilding && null != _BuildingInfoWindowView )
		{
			_BuildingInfoWindowView.SettingBuildingInfo( tempDefaultBuilding );
		}
	}
	
	/// <summary>
	/// Reverses InvokeOpenBuildingInfoWindow: layers, visibility, cameras and the land camera
	/// component.
	/// </summary>
	public void InvokeCloseBuildingInfoWindow()
	{
		if( null != _BuildingInfoWindowView )
		{
			bool isTutorialClosed = false;

			// The flag is read before the window is deactivated below. The tutorial and talk box
			// resume only when the window was really open during a tutorial.
			if( BuildingInfoWindow.activeSelf && GlobalData.Instance.IsTutorialPlaying )
			{
				isTutorialClosed = true;
			}
			
			_BuildingInfoWindowView.CloseInfoCategoryUI();
			
			NGUITools.SetLayer( BuildingInfoWindow, LayerMask.NameToLayer("Hide") );
			BuildingInfoWindow.SetActive(false);
			TownMaster.Instance._SolidTimeAlretView.SetLayer_GUI();

			SetCameraActive(false);

			if( null != _TownMenuViewController )
			{
				_TownMenuViewController.TownMenuCamera.gameObject.SetActive(true);
				_TownMenuViewController.SetCameraActive(true);

				_TownMenuViewController._LandCamera.GetComponent<LandCamera>().enabled = true;
			}

			if( isTutorialClosed )
			{
				MainTutorial.Instance.ResumeTutorial();

				TalkBoxManager.Instance.SetEnable(true);
			}
		}	
	}
	
	/// <summary>
	/// Selects the first house that can be upgraded and opens its upgrade window.
	/// </summary>
	public void InvokeOpenHouseUpgradeWindow()
	{
		if( UserDataManager.Instance.IsUpgradeHouse() )
		{
			if( null != UserDataManager.Instance.FindCanUpgradeBuilding( WD_Define.BUILDING_TYPE.BT_HOUSE ) )
			{
				// The selection is written to MainBuilder and the game play controller before the
				// upgrade window opens, because InvokeOpenBuildUpgradeWindow reads
				// MainBuilder.SelectedObstacle.
				MainBuilder.SelectedObstacle = UserDataManager.Instance.FindCanUpgradeBuilding( WD_Define.BUILDING_TYPE.BT_HOUSE ).gameObject;
				_GamePlayViewController.SelectBuilding = MainBuilder.SelectedObstacle;
				_GamePlayViewController.SelectDefaultBuildingScript = UserDataManager.Instance.FindCanUpgradeBuilding( WD_Define.BUILDING_TYPE.BT_HOUSE );
				
				_GamePlayViewController.OffAllBuildingMenu( true, true, false, false );		// 이미 주민의집이 선택되어있으므로 메뉴를 언로드클로즈시킨다
				_GamePlayViewController.OffSelectCircle();			// 선택포인트를 지운다
				
				// Switches to TownMenu first, then opens the window on the building chosen above.
				ChangeView( ViewType.TownMenu, false );
				InvokeOpenBuildUpgradeWindow();
			}
		}
	}
	
	public void CanNotUpgradeBuildingNotice()
	{
		TownMaster.Instance.OnWarnningMessage( TableManager.GetETCString(350001388, eRegionCode.NONE) );
	}

	/// <summary>
	/// Opens the upgrade window for the selected building, but only when its state is BS_IDLE.
	/// </summary>
	public void InvokeOpenBuildUpgradeWindow()
	{
		if( null == MainBuilder.SelectedObstacle )
			return;

		DefaultBuilding SelectDefaultDefaultBuildingScript = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();

		if( null == SelectDefaultDefaultBuildingScript )
			return;
		
		BaseInitUSerDataSetting();

        // The game play camera is turned off before the state check, so the warning branch turns
        // it back on.
        GamePlayCamera.gameObject.SetActive(false);

        if (null != SelectDefaultDefaultBuildingScript && SelectDefaultDefaultBuildingScript.BuildingState != WD_Define.BUILDING_STATE.BS_IDLE)
		{
            TownMaster.Instance.OnWarnningMessageBox(TableManager.GetETCString(350001104, eRegionCode.NONE));
            GamePlayCamera.gameObject.SetActive(true);	
        }
	    else
	    {
			SettingUpgradeBuilding( SelectDefaultDefaultBuildingScript );

            SetCameraActive(true);
			
			if( null != _TownMenuViewController )
			{
				_TownMenuViewController.SetCameraActive(false);
				_TownMenuViewController._LandCamera.GetComponent<LandCamera>().enabled = false;
			}
			
			BuildingUpgradeWindow.SetActive(true);
			NGUITools.SetLayer( BuildingUpgradeWindow, LayerMask.NameToLayer("GUI") );
			TownMaster.Instance._SolidTimeAlretView.SetLayer_Hide();
			// The back key is bound to InvokeCloseBuildUpgradeWindow, which shows the next popup
			// after closing.
			BackButtonManager.Instance.AddBackMessage(gameObject, "InvokeCloseBuildUpgradeWindow");
        }
	}

    void InvokeCloseUnitInfoWindow()
    {
        if (_HeroInfoWindowView != null)
        {
            _HeroInfoWindowView.Close();
        }
    }

    /// <summary>
    /// Back-key and button close. It lets the popup controller show its next queued popup.
    /// </summary>
    public void InvokeCloseBuildUpgradeWindow()
	{
		_InvokeCloseBuildUpgradeWindow(false, true); // 네트워크 아닌거
	}

    /// <summary>
    /// Same close, but it skips CheckNextPopup.
    /// </summary>
    public void InvokeCloseBuildUpgradeWindowWithoutPopup()
	{
		_InvokeCloseBuildUpgradeWindow(false, false); // 네트워크 아닌거
	}

	/// <summary>
	/// Shared close path. It runs the challenge and warehouse checks, folds the folder menu, closes
	/// the upgrade sub-panels and restores the cameras. Both public wrappers pass bFromNetwork as
	/// false; the tutorial receives that value when it is playing.
	/// </summary>
	void _InvokeCloseBuildUpgradeWindow(bool bFromNetwork = false, bool bCheckNextPopup = true) 
	{
		TownMaster.Instance.CheckChallengeClear();
		TownMaster.Instance.CheckWareHouesFull();
		TownMaster.Instance.TownMainView.CloseFolderButton();
		CloseUpgradeCategoryUI();
		CloseBuildingUpgradeUseCash();
		CloseBuildingUpgradeGoCashShop();
		GamePlayCamera.gameObject.SetActive(true);

        if (null != _TownMenuViewController)
        {
            _TownMenuViewController.TownMenuCamera.gameObject.SetActive(true);
            
            // The town menu camera object is reactivated, but the controller's cameras stay off
            // while the talk box is playing.
            if( !TalkBoxManager.Instance.IsPlaying )
            {
                _TownMenuViewController.SetCameraActive(true);
            }
            _TownMenuViewController._LandCamera.GetComponent<LandCamera>().enabled = true;
        }

		NGUITools.SetLayer( BuildingUpgradeWindow, LayerMask.NameToLayer("Hide") );
		BuildingUpgradeWindow.SetActive(false);
		TownMaster.Instance._SolidTimeAlretView.SetLayer_GUI();
		
		if( GlobalData.Instance.IsTutorialPlaying )
		{
			MainTutorial.Instance.OnCloseBuildUpgradeWindow(bFromNetwork);
		}

        // Any open city hall level-up view is closed before the next popup is checked.
        if (null != TownMaster.Instance._PopupViewController && null != TownMaster.Instance._PopupViewController._CityHallLevelUpView)
        {
            TownMaster.Instance._PopupViewController._CityHallLevelUpView.CloseUI(false);
        }

        if (null != TownMaster.Instance._PopupViewController && bCheckNextPopup)
        {
            TownMaster.Instance._PopupViewController.CheckNextPopup();
        }
	}

	public void CloseBuildingUpgradeUseCash()
	{
        CloseConvertCashUse();
	}

	public void CloseBuildingUpgradeGoCashShop()
	{
        CloseGoCashShop();
	}

	void CloseUpgradeCategoryUI()
	{
        _BuildingLevelUpWindowView.CloseUpgradeBuildingUI();
	}

	void UpdategUpgradeBuilding()
	{
        _BuildingLevelUpWindowView.UpdategUpgradeBuilding();
	}
	
	void SettingUpgradeBuilding( DefaultBuilding SelectDefaultDefaultBuildingScript )
	{
		_BuildingLevelUpWindowView.SettingUpgradeBuilding( SelectDefaultDefaultBuildingScript );
	}
	
	public void InstantBuildModeOn()
	{
		InstantBuildModeUI.SetActive(true);
	}
	
	public void InstantBuildModeOff()
	{
		InstantBuildModeUI.SetActive(false);
	}
	
	/// <summary>
	/// Shows or hides the main and sub button windows together.
	/// </summary>
	void InvokeOpenMainUIWindow()
	{
		MainButtonWindow.gameObject.SetActive(true);
		SubButtonWindow.gameObject.SetActive(true);
	}
	
	void InvokeCloseMainUIWindow()
	{
		MainButtonWindow.gameObject.SetActive(false);
		SubButtonWindow.gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens a view from a town-menu button, but only while the town menu is the current view and
	/// no menu is open.
	/// </summary>
	void InvokeOpenViewOnlyTownMenu( GameObject go )
	{	
        if( NowViewType != ViewType.TownMenu || IsOpenMenu )
            return;

		ChangeViewParameter changeViewParameter = go.GetComponent<ChangeViewParameter>();
		
		if( null != changeViewParameter 
            && GlobalData.Instance.IsTutorialPlaying 
            && changeViewParameter.ViewType == ViewType.UserMenu ) // 튜토리얼 중 플레이어 정보창은 터치할수 없도록 막아두자.
		{
			return;
		}
		
		if( null != go.GetComponent<ButtonObjectController>() )
		{
			// The button's BtnIndex, or 0 when it has none, is left in GlobalTempValue for the
			// view being opened.
			GlobalData.Instance.GlobalTempValue = go.GetComponent<ButtonObjectController>().BtnIndex;
		}
		else
		{
			GlobalData.Instance.GlobalTempValue = 0;
		}
		
		// When the button follows a building, that building becomes the selection in both the
		// build controller and the game play controller before the view opens.
		if( null != go.GetComponent<FollowTarget>() )
		{		
			TownMaster.Instance._BuildController._selectedObstacle = go.GetComponent<FollowTarget>().TargetTransform.gameObject;
			
			if( null != go.GetComponent<FollowTarget>().TargetTransform.GetComponent<DefaultBuilding>() )
			{
				TownMaster.Instance._BuildController._SelectDefaultScript = go.GetComponent<FollowTarget>().TargetTransform.GetComponent<DefaultBuilding>();
				
				TownMaster.Instance.TownMainView._GamePlayViewController.SelectDefaultBuildingScript = go.GetComponent<FollowTarget>().TargetTransform.GetComponent<DefaultBuilding>();
			}
		}
		
		if( null != changeViewParameter )
		{
			InvokeOpenView( changeViewParameter.ViewType );
		}
	}

    public void DeleteBackMessage()
    {
        BackButtonManager.Instance.DeleteBackMessage();
    }

	/// <summary>
	/// Opens the view named by the tapped object's ChangeViewParameter. Locked contents, Quest
	/// during the tutorial and a multi-touch block all stop it first.
	/// </summary>
	void InvokeOpenView( GameObject go )
	{
        if( GlobalData.Instance.IsMultiTouchBlock )
            return;

        // 튜토리얼이 실행중이어도 체크해야 한다
        ChangeViewParameter changeViewParameter = go.GetComponent<ChangeViewParameter>();
        if (null == changeViewParameter)
        {
            return;
        }

        if (changeViewParameter.ViewType == ViewType.BT_HeroDecomposition)
        {
            if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_SOUL, true))
            {
                return;
            }
        }
		else if (changeViewParameter.ViewType == ViewType.BT_Guild)
		{
			if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_GUILD, true))
			{
				return;
			}
		}
		else if (changeViewParameter.ViewType == ViewType.BoobooShop)
		{
			if( !TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_BUBU_SHOP, true) ) 
			{
				return;
			}
		}


		// 미션창은 튜토리얼 중 사용할 수 없도록 막자. 
		if( changeViewParameter.ViewType == ViewType.Quest && GlobalData.Instance.IsTutorialPlaying )
		{
			return;
		}
		
		// This layer switch runs before the two tutorial checks below. A rejected UserMenu or
		// BT_HeroDecomposition tap still leaves the alert on its hidden layer for non-TownMenu
		// views.
		if( changeViewParameter.ViewType == ViewType.TownMenu )
		{
			TownMaster.Instance._SolidTimeAlretView.SetLayer_GUI();
		}
		else
		{
			TownMaster.Instance._SolidTimeAlretView.SetLayer_Hide();
		}

		if( null != changeViewParameter && GlobalData.Instance.IsTutorialPlaying && changeViewParameter.ViewType == ViewType.UserMenu )
		{
			return;
		}
		
		if( null != changeViewParameter && GlobalData.Instance.IsTutorialPlaying && changeViewParameter.ViewType == ViewType.BT_HeroDecomposition )
		{
			return;
		}
		
		if( null != go.GetComponent<ButtonObjectController>() )
		{
			GlobalData.Instance.GlobalTempValue = go.GetComponent<ButtonObjectController>().BtnIndex;
		}
		else
		{
			GlobalData.Instance.GlobalTempValue = 0;
		}
		
		// A build-menu tab stores its TapIndex as the build view's previous tab.
		if( null != go.GetComponent<BuildMenuTapController>()
		   && null != TownMaster.Instance )
		{
			TownMaster.Instance._BuildController._BuildViewController.mPrevTabIndex = go.GetComponent<BuildMenuTapController>().TapIndex;
		}
		
		
		if( null != changeViewParameter )
		{
			// Build always opens with GlobalTempValue 0, overriding the button index set above.
			if( changeViewParameter.ViewType == ViewType.Build )
			{
				GlobalData.Instance.GlobalTempValue = 0;
			}
			
			InvokeOpenView( changeViewParameter.ViewType );
			
			// After the view opens, the tutorial is told about back or close buttons and about
			// TownMenu buttons.
			if( GlobalData.Instance.IsTutorialPlaying )
			{
				if( null != go.GetComponent<UIButtonMessageBackButton>() )
				{
					MainTutorial.Instance.OnClickBackButton(go);	
				}
				else if( changeViewParameter.IsCloseButton )
				{
					MainTutorial.Instance.OnClickBackButton(go);	
				}
				
				if( changeViewParameter.ViewType == ViewType.TownMenu )
				{
					MainTutorial.Instance.OnClickTownMenuButton(go);	
				}
			}
		}
	}
	
	/// <summary>
	/// Switches to a view by type, with the same multi-touch block and content checks as the tap
	/// path.
	/// </summary>
	public void InvokeOpenView2( ViewType type, bool bCheckPopup )
    {
        if( GlobalData.Instance.IsMultiTouchBlock )
            return;

		// Reopening the current view is ignored when GlobalTempValue is 0, except for BT_BARRACK
		// and BT_ProductItem. Example: with Quest showing, a Quest request with value 0 returns
		// here, while a value of 2 goes through.
		if( 0 == GlobalData.Instance.GlobalTempValue && type != ViewType.BT_BARRACK && type != ViewType.BT_ProductItem && NowViewType == type )
		{
			return;
		}

		if( type == ViewType.BT_HeroDecomposition )
		{
			if( !TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_SOUL, true) ) 
			{
				return;
			}
		}
		else if( type == ViewType.BT_Guild )
		{
			if( !TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_GUILD, true) ) 
			{
				return;
			}
		}
		else if( type == ViewType.BoobooShop )
		{
			if( !TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_BUBU_SHOP, true) ) 
			{
				return;
			}
		}

		if( type == ViewType.TownMenu )
		{
			TownMaster.Instance._SolidTimeAlretView.SetLayer_GUI();
		}
		else
		{
			TownMaster.Instance._SolidTimeAlretView.SetLayer_Hide();
		}
		
		// Build first calls ChangeToTownView2 with bCheckPopup, then falls through to the common
		// ChangeView call.
		if( ViewType.Build == type )
		{
			TownMaster.Instance.ChangeToTownView2( bCheckPopup );
		}
		
		ChangeView( type, false );
	}
}
