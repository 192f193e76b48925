/*
 * Runs the town screen's building actions: upgrading, demolishing, restoring destroyed buildings,
 * cancelling builds or upgrades, the popups that trade cash for missing resources or send the
 * player to the cash shop, and the account-linking popups fed by SolriTroSDKManager. An upgrade
 * starts in InvokeUpgradeBuilding. When CanUpgrade returns 0 it sends ReqUpgradeBuilding with zero
 * cash. Otherwise it fills the convert-cash popup, whose confirm button later calls
 * CallUseCashUpgradeBuilding by name. The fields UpgradeReadyBuilding and UseCashValue carry the
 * chosen building and cash amount from one step to the next, and MainBuilder.SelectedObstacle must
 * still hold the building when those callbacks run. Many callbacks are wired by method-name
 * strings, so renaming such a method silently breaks its popup.
 */
using UnityEngine;
using Facebook.MiniJSON;

public partial class TownMainViewController : GameViewController
{
	#region 건물 업그레이드

	/// <summary>
	/// Reads the building from MainBuilder.SelectedObstacle rather than from the argument, and
	/// keeps it in UpgradeReadyBuilding so the notice callbacks can send the request later without
	/// looking it up again.
	/// </summary>
	public void InvokeUpgradeBuilding(GameObject item)
	{
		if (MainBuilder.SelectedObstacle == null)
		{
			return;
		}

		UpgradeReadyBuilding = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();

		if (UpgradeReadyBuilding == null)
		{
			return;
		}

		// The city hall level gate applies only while ContentLockRemove is false. The required
		// user level is looked up for the next level, BuildingLevel + 1. For example, a level 4
		// city hall checks the requirement for level 5, and a table value of 0 or less means no
		// further level is allowed.
		if( GlobalData.Instance.ContentLockRemove == false  &&  UpgradeReadyBuilding.Type == WD_Define.BUILDING_TYPE.BT_CITYHALL )
		{
			// 업그레이드 제한 레벨이 0이면 실패
			if( TableManager.GetCityHallLevelUpNeedUserLevel( TableManager.GetBuildingInfo( UpgradeReadyBuilding.TableIndex ).BuildingLevel+1 ) <= 0 )
			{
				TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350001388, eRegionCode.NONE) );
				return;
			}

			// If the requirement is 12 and the user is level 10, the window text has %1 replaced
			// by 12 and the upgrade stops.
			if( UserDataManager.Instance.GetLevel() < TableManager.GetCityHallLevelUpNeedUserLevel( TableManager.GetBuildingInfo( UpgradeReadyBuilding.TableIndex ).BuildingLevel+1 ) )
			{
				string NoticeMessage = TableManager.GetETCString(350002636, eRegionCode.NONE);
				NoticeMessage = NoticeMessage.Replace("%1", TableManager.GetCityHallLevelUpNeedUserLevel( TableManager.GetBuildingInfo( UpgradeReadyBuilding.TableIndex ).BuildingLevel+1 ).ToString() ) ;

				TownMaster.Instance.OpenNoticeWindow( TableManager.GetETCString(350002635, eRegionCode.NONE), NoticeMessage );
				return;
			}
		}


		// Only upgrades with a positive CompleteSec need a free builder. CheckRemainBuilder
		// returns 1 after it has already shown its own popup, so this method simply stops.
		if( 0 < TableManager.GetBuildingInfo( UpgradeReadyBuilding.TableIndex ).CompleteSec )
		{
			// 건축가 수가 초과한지 체크한다.
			if( CheckRemainBuilder() == 1 )
				return;
		}

		// A NextBuilding_Index of 0 means there is no next level, and the method then ends without
		// any feedback.
		int tempNextIndex = TableManager.GetBuildingInfo( UpgradeReadyBuilding.TableIndex ).NextBuilding_Index;
		if( tempNextIndex != 0 )
		{
			// A return of 0 sends the upgrade paid from the player's own resources (cash 0). Any
			// other value routes to the cash-conversion popup below.
			if( _BuildingLevelUpWindowView._UpgradeUI_BaseBuilding.CanUpgrade(tempNextIndex, true) == 0 )
			{
				// Defence buildings other than the guardian may hold socketed gems. When
				// GetBuildingExistGemInfoByDBKey reports any, a notice opens first and calls back
				// ForceUpgradeBuildingNormal on this object instead of sending the request now.
				if( UpgradeReadyBuilding is DefenceBuilding  &&  UpgradeReadyBuilding.Type != WD_Define.BUILDING_TYPE.BT_GUARDIAN )
				{
					// 해당 건물에 manasotne 이 존재하는지 체크 한다.
					if( UserDataManager.Instance.GetBuildingExistGemInfoByDBKey( UpgradeReadyBuilding.DBKey ) == true )
					{
						// Before a notice opens, only one back-button entry is removed. Before a
						// request is sent, the whole back list is cleared.
						BackButtonManager.Instance.DeleteBackMessage();
						_BuildingLevelUpWindowView.SettingUpgradeNotice( this.gameObject, "ForceUpgradeBuildingNormal" );
						_BuildingLevelUpWindowView.OpenUpgradeNotice();
					}
					else
					{
						BackButtonManager.Instance.CleanArrayList();
						ReqUpgradeBuilding( UserDataManager.Instance.GetUserDBKey(), UpgradeReadyBuilding.DBKey, UpgradeReadyBuilding, 0 );
					}				
				}
				else
				{
					BackButtonManager.Instance.CleanArrayList();
					ReqUpgradeBuilding( UserDataManager.Instance.GetUserDBKey(), UpgradeReadyBuilding.DBKey, UpgradeReadyBuilding, 0 );
				}
			}
			else
			{
				// The gold need includes current buffs. The mana stone need is fixed at 0, so
				// RealManaStone always ends up 0 here. RealGold is the shortfall: need 5000 and
				// have 3200 gives 1800, and having enough gives 0.
				int tempNeedGold = TownMaster.Instance.TownMenuView.NowBuff_GetBuildingShop_Gold( tempNextIndex );

				int tempNeedManaStone = 0;

				int RealGold = 0;
				if( tempNeedGold > UserDataManager.Instance.GetGold(false) )
				{
					RealGold = tempNeedGold - UserDataManager.Instance.GetGold(false);
				}
				else
				{
					RealGold = 0;
				}
				int RealManaStone = 0;
				if( tempNeedManaStone > UserDataManager.Instance.GetManaStone(false) )
				{
					RealManaStone = tempNeedManaStone - UserDataManager.Instance.GetManaStone(false);
				}
				else
				{
					RealManaStone = 0;
				}

				// The cash figure comes from CalculationBuildingUpgradeNeedCash on the next index,
				// not from the shortfall just computed. The popup's confirm button will call
				// CallUseCashUpgradeBuilding on this object.
				SettingUseCash( TableManager.GetETCString(350001489, eRegionCode.NONE), RealGold, RealManaStone, CalculationBuildingUpgradeNeedCash( tempNextIndex ), "CallUseCashUpgradeBuilding", this.gameObject );
				OpenConvertCashUse();
			}

		}
	}

	/// <summary>
	/// Callback from the cash-path gem notice. It relies on CallUseCashUpgradeBuilding having
	/// already set UpgradeReadyBuilding and UseCashValue, and sends that stored cash amount.
	/// </summary>
	public void ForceUpgradeBuildingCash()
	{
		if( Debug.isDebugBuild )
		{
		}

		ReqUpgradeBuilding( UserDataManager.Instance.GetUserDBKey(), UpgradeReadyBuilding.DBKey, UpgradeReadyBuilding, UseCashValue );
	}

	//캐쉬가 필요해서  결제 이벤트가 일어나야 하는데 어
	//이벤트 끝나고 다시 돌아온 경우에 Building에 대한 정보가 없으니 다시
	//copy 한다 .
	public void CallUseCashUpgradeBuilding()
	{
		if (MainBuilder.SelectedObstacle == null)
		{
			return;
		}

		UpgradeReadyBuilding = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();

		if (UpgradeReadyBuilding == null) {
			return;
		}

		int tempNextIndex = TableManager.GetBuildingInfo( UpgradeReadyBuilding.TableIndex ).NextBuilding_Index;
		if( tempNextIndex != 0 )
		{
			// UseCashValue is recomputed from the table here rather than taken from the popup,
			// then compared with the player's current cash.
			UseCashValue = CalculationBuildingUpgradeNeedCash( tempNextIndex );

			// 캐쉬 부족 확인
			if( UseCashValue > UserDataManager.Instance.GetCash() )
			{
				// When cash is short, the convert popup is closed before the cash shop window
				// opens, so only one of them is shown.
				BackButtonManager.Instance.DeleteBackMessage();
				CloseConvertCashUse();
				OpenGoCashShop();
			}
			// manasotne 남아 있는지 확인
			else if( UpgradeReadyBuilding is DefenceBuilding  &&  UpgradeReadyBuilding.Type != WD_Define.BUILDING_TYPE.BT_GUARDIAN )
			{
				// manasotne 남아 있다
				if( UserDataManager.Instance.GetBuildingExistGemInfoByDBKey( UpgradeReadyBuilding.DBKey ) == true )
				{
					BackButtonManager.Instance.DeleteBackMessage();
					CloseConvertCashUse();
					// Unlike the zero-cash path, the gem notice here calls back
					// ForceUpgradeBuildingCash, which sends the UseCashValue set just above.
					_BuildingLevelUpWindowView.SettingUpgradeNotice( this.gameObject, "ForceUpgradeBuildingCash" );
					_BuildingLevelUpWindowView.OpenUpgradeNotice();
				}
				else
				{
					BackButtonManager.Instance.CleanArrayList();
					ReqUpgradeBuilding( UserDataManager.Instance.GetUserDBKey(), UpgradeReadyBuilding.DBKey, UpgradeReadyBuilding, UseCashValue );
				}				
			}
			else
			{
				BackButtonManager.Instance.CleanArrayList();
				ReqUpgradeBuilding( UserDataManager.Instance.GetUserDBKey(), UpgradeReadyBuilding.DBKey, UpgradeReadyBuilding, UseCashValue );
			}
		}
	}


	#endregion


	#region 건물 제거 프로세스

	/// <summary>
	/// Overload with no argument, used by the rebuild UI. It does nothing unless that UI exists and
	/// has a selected building.
	/// </summary>
	public void DoDestroyBuilding()
	{
		if( null != RebuildUIViewController.Instance  &&  RebuildUIViewController.Instance.SelectedBuilding != null )
		{
			DoDestroyBuilding( RebuildUIViewController.Instance.SelectedBuilding );
		}
	}

	//건축가 개수를 체크 한다.
	public int CheckRemainBuilder()
	{
		// 건축가가 다바빠서 숫자가 되면 건축가 완료시간이 가장 짧은 것을 찾아서 대략 보여준다
		if( false == TownMaster.Instance.CheckRemainBuilder() )
		{
			// Quavovo and Iran compare the max builder count against the house cap. Thailand and
			// all other build types compare the number of architect houses instead.
			switch( GlobalData.Instance.mBuildType )
			{
			case BuildType.Quavovo:
				// At or above the house cap, FindBestRemainTimeBuilding shows the building that
				// finishes soonest. Below the cap, the GoBuildShop popup opens instead, if it
				// exists. With a cap of 5, a count of 5 takes the first branch and a count of 3
				// the second.
				if(BuilderController.Instance.GetMaxBuilderCount() >= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HOUSE_NUMBER).GlobalTypeValue){
					FindBestRemainTimeBuilding();
					return 1;
				}
				else{
					if(TownMaster.Instance._PopupViewController._GoBuildShopView != null){
						TownMaster.Instance._PopupViewController._GoBuildShopView.OpenUI();
					}
					return 1;
				}
			case BuildType.Thailand:
				// Same two outcomes as above, but the count compared is the number of architect
				// house buildings, not the max builder count.
				if (UserDataManager.Instance.GetArchitectHouseBuildingCount() >= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HOUSE_NUMBER).GlobalTypeValue)
				{
					FindBestRemainTimeBuilding();
					return 1;
				}
				else
				{
					if(TownMaster.Instance._PopupViewController._GoBuildShopView != null){
						TownMaster.Instance._PopupViewController._GoBuildShopView.OpenUI();
					}
					return 1;
				}
			case BuildType.Iran:
				if(BuilderController.Instance.GetMaxBuilderCount() >= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HOUSE_NUMBER).GlobalTypeValue){
					FindBestRemainTimeBuilding();
					return 1;
				}
				else{
					if(TownMaster.Instance._PopupViewController._GoBuildShopView != null){
						TownMaster.Instance._PopupViewController._GoBuildShopView.OpenUI();
					}
					return 1;
				}
			default:
				if (UserDataManager.Instance.GetArchitectHouseBuildingCount() >= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HOUSE_NUMBER).GlobalTypeValue)
				{
					FindBestRemainTimeBuilding();
					return 1;
				}
				else
				{
					if(TownMaster.Instance._PopupViewController._GoBuildShopView != null){
						TownMaster.Instance._PopupViewController._GoBuildShopView.OpenUI();
					}
					return 1;
				}
			}
		}
		// Reached only when TownMaster reports a free builder. Every branch of the switch returns
		// 1, so callers treat 1 as "stop, a popup was shown".
		return 0;
	}


	/// <summary>
	/// A null argument falls back to the building on MainBuilder.SelectedObstacle. If both are
	/// missing, nothing happens.
	/// </summary>
	public void DoDestroyBuilding( DefaultBuilding tempDefaultBuilding )
	{
		if( Debug.isDebugBuild )
		{
		}

		if( tempDefaultBuilding == null  &&  MainBuilder.SelectedObstacle != null )
		{
			tempDefaultBuilding = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();
		}

		if( tempDefaultBuilding == null )
		{
			if( Debug.isDebugBuild )
			{
			}

			return;
		}

		// The builder check runs only when the table gives a positive CompleteSec, the same rule
		// as for upgrades.
		if( 0 < TableManager.GetBuildingInfo( tempDefaultBuilding.TableIndex ).CompleteSec )
		{
			// 건축가 수가 초과한지 체크한다.
			if( CheckRemainBuilder() == 1 )
				return;
		}

		// 필요자원 획득 여부 확인
		if( TableManager.GetBuildingInfo( tempDefaultBuilding.TableIndex ).Elimination_Gold != -1 )
		{
			// A cost of -1 means that resource is not used. Gold is checked first, and mana stone
			// only when the gold cost is -1, so a building with both costs has only its gold
			// checked. For example, Elimination_Gold 500 against 300 gold shows a notice and
			// stops.
			if( UserDataManager.Instance.GetGold(false) < TableManager.GetBuildingInfo( tempDefaultBuilding.TableIndex ).Elimination_Gold )
			{
				TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350001105, eRegionCode.NONE) );
				return;
			}
		}
		else if( TableManager.GetBuildingInfo( tempDefaultBuilding.TableIndex ).Elimination_ManaStone != -1 )
		{
			if( UserDataManager.Instance.GetManaStone(false) < TableManager.GetBuildingInfo( tempDefaultBuilding.TableIndex ).Elimination_ManaStone )
			{
				TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350001106, eRegionCode.NONE) );
				return;
			}
		}

		// Reached only after the builder and resource checks pass. The removal itself is done in
		// DestoryEliminationBuildingProcess.
		DestoryEliminationBuildingProcess( tempDefaultBuilding );
	}


	#endregion


	#region 성주의 전당 레벨업하기
	/// <summary>
	/// Fills the city hall level-up popup with its texts and the callback name GoCityLevelUp, then
	/// opens it. It does nothing when that popup view is missing.
	/// </summary>
	public void OpenNeedCityHallLevelup()
	{
		if( Debug.isDebugBuild )
		{
		}

		if( TownMaster.Instance._PopupViewController._GoCityHallLevelUpView != null )
		{
			TownMaster.Instance._PopupViewController._GoCityHallLevelUpView.SettingView(
				TableManager.GetETCString(350002388, eRegionCode.NONE),
				TableManager.GetETCString(350002389, eRegionCode.NONE),
				TableManager.GetETCString(350001831, eRegionCode.NONE),
				"GoCityLevelUp"
				);
			TownMaster.Instance._PopupViewController._GoCityHallLevelUpView.OpenUI();
		}
	}
	#endregion


	#region 건물 복원

	/// <summary>
	/// Also serves as the confirm callback that CashUseRestoreBuilding registers by name. It acts
	/// on MainBuilder._SelectDefaultScript.
	/// </summary>
	public void RestoreBuilding()
	{
		if( Debug.isDebugBuild )
		{
		}

		// 이머전시 상황이라면 막는다
		if( UserDataManager.Instance.Existed == 1 )
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350002569, eRegionCode.NONE) );
			return;
		}

		if( null != MainBuilder._SelectDefaultScript )
		{
			ReqRestoreBuilding( MainBuilder._SelectDefaultScript );
		}

		// The rebuild UI selection is cleared whether or not a restore request was sent.
		if( null != RebuildUIViewController.Instance.SelectedBuilding )
			RebuildUIViewController.Instance.SelectedBuilding = null;
	}


	/// <summary>
	/// Sends one request for all buildings and takes no building argument. It is blocked by the
	/// same Existed check as the single restore.
	/// </summary>
	public void RestoreAllBuilding()
	{
		if( Debug.isDebugBuild )
		{
		}

		// 이머전시 상황이라면 막는다
		if( UserDataManager.Instance.Existed == 1 )
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350002569, eRegionCode.NONE ) );
			return;
		}

		ReqRestoreAllBuilding();

		if( null != RebuildUIViewController.Instance.SelectedBuilding )
			RebuildUIViewController.Instance.SelectedBuilding = null;
	}



	/// <summary>
	/// Spawns a helper from the _GimmickRestoreHelper prefab. It puts the passed building into
	/// BS_REPAIR (temp is the same object) and runs a progress bar for m_nRemainBuildSec seconds,
	/// converted from the table's integer to float.
	/// </summary>
	public void RestoreProcess( DefaultBuilding DefaultBuildingScript, WD_Struct.BuildingInfo BuildingInfo )
	{
		GameObject helperObject = Instantiate(_GimmickRestoreHelper ) as GameObject;
		GimmickRestoreHelperView helperView = helperObject.GetComponent<GimmickRestoreHelperView>();
		helperView._BuildController = MainBuilder;
		helperView._DefaultBuilding = DefaultBuildingScript;
		DefaultBuilding temp = DefaultBuildingScript;
		temp.BuildingState = WD_Define.BUILDING_STATE.BS_REPAIR;

		float tempRepairTime = BuildingInfo.m_nRemainBuildSec;
		helperView.SetProgressbar( DefaultBuildingScript.gameObject, tempRepairTime, null);
		helperView.StartProgressbar();

	}
	#endregion


	#region 건물 복원 팝업

	/// <summary>
	/// Obj is expected to carry a FollowTarget whose TargetTransform is the building. Only a
	/// GimmickBuilding target opens the view; other targets return quietly.
	/// </summary>
	public void OpenGimmickRestoreWindow( GameObject Obj )
	{
		if( Debug.isDebugBuild )
		{
		}

		// 이머전시 상황이라면 막는다
		if( UserDataManager.Instance.Existed == 1 )
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350001939, eRegionCode.NONE ) );
			return;
		}

		if( _GimmickRestoreView != null )
		{
			// UseCashValue is reset before the view opens, so a value left over from an earlier
			// cash flow is not reused.
			UseCashValue = 0;

			FollowTarget GetSelectObj = Obj.transform.GetComponent<FollowTarget>();

			if( GetSelectObj == null )
			{
				if( Debug.isDebugBuild )
				{
				}

				return;
			}

			GimmickBuilding tempDefaultBuilding = GetSelectObj.TargetTransform.GetComponent<GimmickBuilding>();

			if( tempDefaultBuilding != null )
			{
				if( Debug.isDebugBuild )
				{
				}

				// The building is selected through TownMaster first, so later steps that read the
				// current selection see this building.
				TownMaster.Instance.SelectBuildingMaster( GetSelectObj.TargetTransform.gameObject );

				_GimmickRestoreView.SettingView( tempDefaultBuilding.TableIndex );

				_GimmickRestoreView.OpenUI();
				BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGimmickRestoreWindow" );
			}
		}
	}


	//잔해 하나인경우
	public void OpenGimmickOneRestoreWindow()
	{
		if( Debug.isDebugBuild )
		{
		}

		// 이머전시 상황이라면 막는다
		if( UserDataManager.Instance.Existed == 1 )
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350001939, eRegionCode.NONE ) );
			return;
		}

		// Uses _SelectDefaultScript for the table index, which assumes it describes the same
		// building as SelectedObstacle.
		if( null == TownMaster.Instance.TownMainView.MainBuilder.SelectedObstacle )
		{
			if( Debug.isDebugBuild )
			{
			}
			return;
		}

		TownMaster.Instance.SelectBuildingMaster( TownMaster.Instance.TownMainView.MainBuilder.SelectedObstacle );

		_GimmickRestoreView.SettingView( TownMaster.Instance.TownMainView.MainBuilder._SelectDefaultScript.TableIndex );

		_GimmickRestoreView.OpenUI();
		BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGimmickRestoreWindow" );
	}


	//잔해 복원
	public void OpenGimmickAllRestoreWindow()
	{

		if( UserDataManager.Instance.Existed == 1 )
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350001939, eRegionCode.NONE ) );
			return;
		}

		// 잔해가 하나라도 있는지 체크
		int tempDestroyCount = 0;
		// Counts buildings in BS_DESTROY state. For example, two ruined buildings give 2 and open
		// the all-restore view, while none gives the notice instead.
		foreach (DefaultBuilding db in TownMaster.Instance._BuildController.MyDefaultBuildingScripts )
		{
			if( db.BuildingState == WD_Define.BUILDING_STATE.BS_DESTROY )
			{
				tempDestroyCount++;
			}
		}


		if( tempDestroyCount > 0 )
		{
			UseCashValue = 0;

			if( null != _GimmickRestoreView )
			{
				_GimmickRestoreView.SetAllRestore();
				_GimmickRestoreView.OpenUI();
			}
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350002387, eRegionCode.NONE ) );
		}

		// The back message is added on both branches, including when only the notice was shown.
		BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGimmickRestoreWindow" );
	}


	/// <summary>
	/// Target of the CloseGimmickRestoreWindow back messages registered by the open methods above.
	/// </summary>
	public void CloseGimmickRestoreWindow()
	{
		if( null != _GimmickRestoreView )
		{
			_GimmickRestoreView.CloseUI();
		}
	}
	#endregion

		#region SolriTroSDK
	public void ShowGoogleButton( bool bShow )
	{
	  if( Debug.isDebugBuild )
	  {
	  }
	}

	//구글 계정 클릭
	public void ClickGoogleSignIn()
	{
		// Returns at once if Google Play is already connected. Otherwise it starts the connection,
		// and its outcome is shown by the popup handlers below.
		SolriTroSDKManager nfManager = SolriTroSDKManager.Instance;

		if( nfManager.IsConnectGooglePlay() == true )
		return;

		nfManager.ConnectGooglePlay();
	}

	/// <summary>
	/// Both popups are hidden and their labels refilled with the Google texts before one is shown.
	/// For a used channel, %1 and %2 become the linked account's nickname and level in one label
	/// and the current player's own in the other. Any result other than the four handled leaves
	/// both popups hidden.
	/// </summary>
	public void OnGoogleButtonOpenPopup(SolriTroResult kind, string nickName, int level)
	{
		NEW_CHANNEL_Popup.SetActive(false);
		USED_CHANNEL_Popup.SetActive(false);
		NEW_CHANNEL_PopupNameLabel.text = TableManager.GetOptionMessageString(452000013, eRegionCode.NONE);
		NEW_CHANNEL_PopupDescriptionLabel.text = TableManager.GetOptionMessageString(452000016, eRegionCode.NONE);
		USED_CHANNEL_PopupNameLabel.text = TableManager.GetOptionMessageString(452000013, eRegionCode.NONE);
		USED_CHANNEL_PopupDescriptionLabel01.text = TableManager.GetOptionMessageString(452000021, eRegionCode.NONE);
		if( SolriTroResult.CONNECT_CHANNEL_NEW_CHANNELID == kind )
		{
			NEW_CHANNEL_Popup.SetActive(true);
		}
		else if( SolriTroResult.CONNECT_CHANNEL_USED_CHANNELID == kind )
		{
			USED_CHANNEL_Popup.SetActive(true);
			string phONETEXT = TableManager.GetOptionMessageString(452000024, eRegionCode.NONE);
			phONETEXT = phONETEXT.Replace("%1", nickName);
			phONETEXT = phONETEXT.Replace("%2", level.ToString());
			USED_CHANNEL_PopupDescriptionLabel02.text = phONETEXT;

		  	string phONETEXT2 = TableManager.GetOptionMessageString(452000025, eRegionCode.NONE);
		    phONETEXT2 = phONETEXT2.Replace("%1", UserDataManager.Instance.GetMyNick());
		    phONETEXT2 = phONETEXT2.Replace("%2", UserDataManager.Instance.GetLevel().ToString());
		    USED_CHANNEL_PopupDescriptionLabel03.text = phONETEXT2;
		}
		else if( SolriTroResult.TIMEOUT == kind || SolriTroResult.SERVER_ERROR == kind)
		{
			// 호출 다 했신데 답이 없을 경우. 네트워크 상황이 좋지 않아 게임에 접속할 수 없습니다. 인터넷 연결 상태를 확인한 후 게임을 다시 실행해 주시기 바랍니다.
			TownMaster.Instance.OnErrorMessageBox( TableManager.GetETCString(350002454, eRegionCode.NONE ) );
		}
	}

	/// <summary>
	/// Both popups are always hidden at the end, whatever the result. An error box is shown only
	/// for a timeout or server error.
	/// </summary>
	public void OnGoogleButtonCloseAndProcess(SolriTroResult kind)
	{
		if( SolriTroResult.SUCCESS == kind )
		{
		}
		else if( SolriTroResult.TIMEOUT == kind || SolriTroResult.SERVER_ERROR == kind)
		{
			// 호출 다 했신데 답이 없을 경우. 네트워크 상황이 좋지 않아 게임에 접속할 수 없습니다. 인터넷 연결 상태를 확인한 후 게임을 다시 실행해 주시기 바랍니다.
			if( null != TownMaster.Instance )
			{
				TownMaster.Instance.OnErrorMessageBox( TableManager.GetETCString(350002454, eRegionCode.NONE ) );
			}

		}

		if( NEW_CHANNEL_Popup != null )
			NEW_CHANNEL_Popup.SetActive(false);
		if( USED_CHANNEL_Popup != null )
			USED_CHANNEL_Popup.SetActive(false);
	}



	//IOS 계정 계정 클릭
	public void ClickIOSSignIn()
	{
		SolriTroSDKManager nfManager = SolriTroSDKManager.Instance;

		if( nfManager.IsConnectGameCenter() == true )
			return;

		// On success the Game Center connection starts. On timeout, onOKMethod is cleared first so
		// the common popup opens with no OK handler. Any other result does nothing.
		SolriTroSDKManager.Instance.CheckGameCenterAuthenticated(( (SolriTroResult eResult) => {
			if(SolriTroResult.SUCCESS == eResult)
			{
				nfManager.ConnectGameCenter();
			}
			else if(SolriTroResult.TIMEOUT == eResult)
			// 호출 다 했신데 답이 없을 경우. 네트워크 상황이 좋지 않아 게임에 접속할 수 없습니다. 인터넷 연결 상태를 확인한 후 게임을 다시 실행해 주시기 바랍니다.
			{
				CommonPopupView.Instance.onOKMethod = null;
				CommonPopupView.Instance.ShowWindow(string.Empty, TableManager.GetETCString(350003468, eRegionCode.NONE ), false);
			}
		}) );
	}

	/// <summary>
	/// Same layout as the Google handler but with the iOS texts, and unlike it this one has no
	/// timeout or server-error branch.
	/// </summary>
	public void OnIOSButtonOpenPopup(SolriTroResult kind, string nickName, int level)
	{
		NEW_CHANNEL_Popup.SetActive(false);
		USED_CHANNEL_Popup.SetActive(false);
		NEW_CHANNEL_PopupNameLabel.text = TableManager.GetOptionMessageString(452000014, eRegionCode.NONE);
		NEW_CHANNEL_PopupDescriptionLabel.text = TableManager.GetOptionMessageString(452000017, eRegionCode.NONE);
		USED_CHANNEL_PopupNameLabel.text = TableManager.GetOptionMessageString(452000014, eRegionCode.NONE);
		USED_CHANNEL_PopupDescriptionLabel01.text = TableManager.GetOptionMessageString(452000022, eRegionCode.NONE);
		if(SolriTroResult.CONNECT_CHANNEL_NEW_CHANNELID == kind)
		{
			NEW_CHANNEL_Popup.SetActive(true);
		}
		else if( SolriTroResult.CONNECT_CHANNEL_USED_CHANNELID == kind )
		{
			USED_CHANNEL_Popup.SetActive(true);
			string phONETEXT = TableManager.GetOptionMessageString(452000024, eRegionCode.NONE);
			phONETEXT = phONETEXT.Replace("%1", nickName);
			phONETEXT = phONETEXT.Replace("%2", level.ToString());
			USED_CHANNEL_PopupDescriptionLabel02.text = phONETEXT;

			string phONETEXT2 = TableManager.GetOptionMessageString(452000025, eRegionCode.NONE);
			phONETEXT2 = phONETEXT2.Replace("%1", UserDataManager.Instance.GetMyNick());
			phONETEXT2 = phONETEXT2.Replace("%2", UserDataManager.Instance.GetLevel().ToString());

			USED_CHANNEL_PopupDescriptionLabel03.text = phONETEXT2;
		}
	}

	public void OnIOSButtonCloseAndProcess(SolriTroResult kind)
	{
		if( SolriTroResult.SUCCESS == kind )
		{
		}
		else if( SolriTroResult.TIMEOUT == kind || SolriTroResult.SERVER_ERROR == kind )
		{
			// 호출 다 했신데 답이 없을 경우. 네트워크 상황이 좋지 않아 게임에 접속할 수 없습니다. 인터넷 연결 상태를 확인한 후 게임을 다시 실행해 주시기 바랍니다.
			if( null != TownMaster.Instance )
			{
				TownMaster.Instance.OnErrorMessageBox( TableManager.GetETCString(350002454, eRegionCode.NONE ) );
			}

		}

		if( NEW_CHANNEL_Popup != null )
			NEW_CHANNEL_Popup.SetActive(false);
		if( USED_CHANNEL_Popup != null )
			USED_CHANNEL_Popup.SetActive(false);
	}



	//NewGame Start 버튼 클릭.
	public void ClickNewGameStartButton()
	{
		SolriTroSDKManager.Instance.CreateChannelConnectOption();
	}

	//Now Game Save 버튼 클릭.
	public void ClickNowGameSaveButton()
	{
		// Saving the current game and keeping the current game (ClickCurrentGameKeepButton) both
		// call UpdateChannelConnectOption.
		SolriTroSDKManager.Instance.UpdateChannelConnectOption();
	}

	//Previous Game Load 버튼 클릭.
	public void ClickPreviousGameLoadButton()
	{
		SolriTroSDKManager.Instance.LoadChannelConnectOption();
	}

	public void ClickCurrentGameKeepButton()
	{
		SolriTroSDKManager.Instance.UpdateChannelConnectOption();
	}

	public void ClickCloseButton()
	{
		SolriTroSDKManager.Instance.CancleChannelConnectOption();
	}
	#endregion

	public void CheckForceMoveWorldMap()
	{
	}


	#region 캐쉬 전환 사용

	/// <summary>
	/// Builds the resource line as "(" + gold part + " / " + mana part + ")". Each part appears
	/// only when its amount is positive, so two zero amounts leave just "()". The cash label turns
	/// red when NeedCash exceeds current cash. The confirm button is set to call FuncName on
	/// TargetObj.
	/// </summary>
	public void SettingUseCash( string Title, int RealGold, int RealManaStone, int NeedCash, string FuncName, GameObject TargetObj )
	{
		Label_ConvertCashUseTitle.text = Title;

		Label_ConvertCashUseNeedResourceMsg.text = "(";

		if( RealGold > 0 )
		{
			Label_ConvertCashUseNeedResourceMsg.text += TableManager.GetETCString(350001094, eRegionCode.NONE) + " " + TownMaster.Instance.NumberFormatConverter(RealGold);
		}
		if( RealManaStone > 0 )
		{
			if( RealGold > 0 )
			{
				Label_ConvertCashUseNeedResourceMsg.text += " / ";
			}
			Label_ConvertCashUseNeedResourceMsg.text += TableManager.GetETCString(350001095, eRegionCode.NONE)+ " " + TownMaster.Instance.NumberFormatConverter(RealManaStone);
		}
		Label_ConvertCashUseNeedResourceMsg.text += ")";

		Label_ConvertCashUseNeedCash.text = TownMaster.Instance.NumberFormatConverter( NeedCash );

		if( NeedCash > UserDataManager.Instance.GetCash() )
		{
			Label_ConvertCashUseNeedCash.color = Color.red;
		}
		else
		{
			Label_ConvertCashUseNeedCash.color = new Color32 (246, 191, 40, 255);
		}

		Msg_ConvertCashUse.target = TargetObj;
		Msg_ConvertCashUse.functionName = FuncName;
	}

	/// <summary>
	/// The back message is registered only when the popup object exists. CloseConvertCashUse, which
	/// it names, hides the popup without touching the back list.
	/// </summary>
	public void OpenConvertCashUse()
	{
		if( Obj_ConvertCashUse != null )
		{
			Obj_ConvertCashUse.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseConvertCashUse" );
		}
	}
	public void CloseConvertCashUse()
	{
		if( Obj_ConvertCashUse != null )
		{
			Obj_ConvertCashUse.SetActive(false);
		}
	}


	#endregion


	#region 캐쉬 부족으로 상점 이동 창


	/// <summary>
	/// The two cash-shop openers differ only in their texts and the BtnIndex given to the button
	/// controller (2 here, 4 in the gold variant). Both register CloseGoCashShop as a back message
	/// even when Obj_GoCashShop is missing.
	/// </summary>
	public void OpenGoCashShop()
	{
		if( UseCashView_GoCashShop != null )
		{
			UseCashView_GoCashShop.Label_Title.text = TableManager.GetETCString(350001108, eRegionCode.NONE);
			UseCashView_GoCashShop.Label_Desc.text = TableManager.GetETCString(350000032, eRegionCode.NONE);
			UseCashView_GoCashShop._ButtonObjectController.BtnIndex = 2;
		}

		if( Obj_GoCashShop != null )
		{
			Obj_GoCashShop.SetActive(true);
		}
		BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGoCashShop" );
	}

	public void OpenGoCashShop_Resource_Gold()
	{
		if( UseCashView_GoCashShop != null )
		{
			UseCashView_GoCashShop.Label_Title.text = TableManager.GetETCString(350002669, eRegionCode.NONE);
			UseCashView_GoCashShop.Label_Desc.text = TableManager.GetETCString(350002670, eRegionCode.NONE);
			UseCashView_GoCashShop._ButtonObjectController.BtnIndex = 4;
		}

		if( Obj_GoCashShop != null )
		{
			Obj_GoCashShop.SetActive(true);
		}
		BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGoCashShop" );
	}

	public void CloseGoCashShop()
	{
		if( Obj_GoCashShop != null )
		{
			Obj_GoCashShop.SetActive(false);
		}
	}
	#endregion

	#region 건물 최대 수량 도달 시 창고 이동 창

	/// <summary>
	/// Unlike the other popups here, this one registers no back message.
	/// </summary>
	public void OpenGoStoreHouse()
	{
		if( Obj_GoStoreHouse != null )
		{
			Obj_GoStoreHouse.SetActive(true);
		}
	}

	public void CloseGoStoreHouse()
	{
		if( Obj_GoStoreHouse != null )
		{
			Obj_GoStoreHouse.SetActive(false);
		}

	}

	#endregion

	#region 건설, 업그레이드 취소

	/// <summary>
	/// A Disable bottom type blocks cancelling. Otherwise the shared cancel window is reused with
	/// build texts and the callback CancelBuild, without a back message.
	/// </summary>
	public void OpenCancelBuildingBuildWindow()
	{
		// 건설,업그레이드 할 시간이 없으면 취소 불가능
		if( MainBuilder._SelectDefaultScript.GetBottomType() == BuildingBottom.BottomType.Disable )
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350001101, eRegionCode.NONE) );
			return;
		}

		if( Obj_CancelBuildingUpgradeWindow != null )
		{
			Label_CancelBuilding_Title.text = TableManager.GetETCString(350001038, eRegionCode.NONE);
			Label_CancelBuilding_Desc.text = TableManager.GetETCString(350001039, eRegionCode.NONE);
			Msg_CancelBuilding.functionName = "CancelBuild";
			Obj_CancelBuildingUpgradeWindow.SetActive(true);
		}
	}

	/// <summary>
	/// Same shared window as the build cancel, but with upgrade texts, the callback CancelUpgrade
	/// and a back message. It returns early when nothing is selected.
	/// </summary>
	public void OpenCancelBuildingUpgradeWindow()
	{
		if( MainBuilder._SelectDefaultScript == null )
		{
			return;
		}

		// 건설,업그레이드 할 시간이 없으면 취소 불가능
		if( MainBuilder._SelectDefaultScript.GetBottomType() == BuildingBottom.BottomType.Disable )
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350001101, eRegionCode.NONE) );
			return;
		}

		if( Obj_CancelBuildingUpgradeWindow != null )
		{
			Label_CancelBuilding_Title.text = TableManager.GetETCString(350001099, eRegionCode.NONE);
			Label_CancelBuilding_Desc.text = TableManager.GetETCString(350001100, eRegionCode.NONE);
			Msg_CancelBuilding.functionName = "CancelUpgrade";
			Obj_CancelBuildingUpgradeWindow.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseCancelBuildingUpgradeWindow" );
		}

	}


	public void CloseCancelBuildingUpgradeWindow()
	{
		if( Obj_CancelBuildingUpgradeWindow != null )
		{
			Obj_CancelBuildingUpgradeWindow.SetActive(false);
		}
	}

	//건설, 업그레이드 취소 요청
	public void CancelUpgrade()
	{
		// CancelUpgrade and CancelBuild differ only in the flag passed to
		// ReqCancelUpgradeBuilding: false here, true in CancelBuild.
		if( Debug.isDebugBuild )
		{
		}

		if( MainBuilder.SelectedObstacle == null )
		{
			return;
		}

		DefaultBuilding building = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>() ;

		if( building != null )
		{
			ReqCancelUpgradeBuilding(building.DBKey, building, false);
		}
	}

	//건설, 업그레이드 취소 요청
	public void CancelBuild()
	{
		if( Debug.isDebugBuild )
		{
		}

		if( MainBuilder.SelectedObstacle == null )
		{
			return;
		}

		DefaultBuilding building = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>() ;

		if( building != null )
		{
			ReqCancelUpgradeBuilding(building.DBKey, building, true);
		}
	}

	#endregion

	#region 잔해 복원
	/// <summary>
	/// Closes the restore view before the Existed check, so the view is gone even when the restore
	/// is refused.
	/// </summary>
	public void CashUseRestoreBuilding()
	{
		if( _GimmickRestoreView == null )
		{
			return;
		}

		_GimmickRestoreView.CloseUI();
		if( UserDataManager.Instance.Existed == 1 )
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350002569, eRegionCode.NONE ) );
			return;
		}


		int TotalNeedGold = _GimmickRestoreView.TotalNeedGold;
		int TotalNeedManaStone = _GimmickRestoreView.TotalNeedManaStone;

		// Cash is the converted shortfall of each resource. Needing 1000 gold with 400 gives 600
		// gold to convert, and needing 50 mana stone with 80 gives 0, so UseCashValue =
		// FormulaGoldToCash(600) + FormulaManaStoneToCash(0).
		int RealGold = 0;
		if( TotalNeedGold > UserDataManager.Instance.GetGold(false) )
		{
			RealGold = TotalNeedGold - UserDataManager.Instance.GetGold(false);
		}
		else
		{
			RealGold = 0;
		}
		int RealManaStone = 0;
		if( TotalNeedManaStone > UserDataManager.Instance.GetManaStone(false) )
		{
			RealManaStone = TotalNeedManaStone - UserDataManager.Instance.GetManaStone(false);
		}
		else
		{
			RealManaStone = 0;
		}

		UseCashValue = TownMaster.Instance.FormulaGoldToCash( RealGold ) + TownMaster.Instance.FormulaManaStoneToCash(RealManaStone);

		// The confirm button calls RestoreBuilding on this object, which restores the building in
		// MainBuilder._SelectDefaultScript.
		SettingUseCash( TableManager.GetETCString(350002391, eRegionCode.NONE) , RealGold, RealManaStone, UseCashValue , "RestoreBuilding", this.gameObject );
		OpenConvertCashUse();
	}
	#endregion
}
