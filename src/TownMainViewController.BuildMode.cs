/*
 * Moves the town screen into PVE, defence PVE or guild war, restores the right screen after
 * returning from battle, and holds an invasion notification until a network battle is started or
 * cancelled. Most of the code runs building placement and remodeling. A shop button places a new
 * obstacle under MainBuilder and hides the town UI. The accept button works out the gold or cash
 * cost and goes through CallBuildBuilding to a server request. Overlap checks, one-step moves,
 * mirroring and cancel or back handlers act on the same MainBuilder.SelectedObstacle, with
 * NeedConvertCashPoint and IsServerRequestBuild carrying state between calls. InvokeBuildingModeOn
 * and InvokeBuildingModeOff are used as a pair: what one hides or moves to another layer, the
 * other restores.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using WD_Define;
using WD_Struct;
using WD_ProtocolInLoign;
using WD_ProtocolTown;
// 지역
public partial class TownMainViewController : GameViewController
{
	//--------------------------------------------------------------------------------------------
	public void InvokeOpenView( TownMainViewController.ViewType type)
	{
		InvokeOpenView2(type, true);
	}
	//--------------------------------------------------------------------------------------------

	public void GoToPVE()
	{
		// The camera is enabled before switching to the Search view. The PVE menu is requested
		// only when the search controller reference is set.
		if( Debug.isDebugBuild){
			Debug.Log("TownMainViewController.----------------------------->>1");
		}

		
		if (LandCamera.Instance != null)
		{
			LandCamera.Instance.enabled = true;
		}
		ChangeView( TownMainViewController.ViewType.Search, false);
		if( _SearchViewController != null)
		{
			_SearchViewController.InvokeCallPVEMenu();
		}
	}
	//--------------------------------------------------------------------------------------------
	public void GoToDefencePVE()
	{
		if( Debug.isDebugBuild){
			Debug.Log("TownMainViewController.----------------------------->>1");
		}
		
		
		if (LandCamera.Instance != null)
		{
			LandCamera.Instance.enabled = true;
		}
		ChangeView( TownMainViewController.ViewType.Search, false);
		if( _SearchViewController != null)
		{
			_SearchViewController.InvokeCallDefenceBattleMenu();
		}
	}
	/// <summary>
	/// Unlike the two PVE entries, guild war only switches to the BT_Guild view and calls nothing
	/// on the search controller.
	/// </summary>
	public void GoToGuildWar()
	{
		if( Debug.isDebugBuild){
			Debug.Log("TownMainViewController.GoToGuildWar----------------------------->>1");
		}
		
		
		if (LandCamera.Instance != null)
		{
			LandCamera.Instance.enabled = true;
		}
		ChangeView( TownMainViewController.ViewType.BT_Guild, false);
	}
	//--------------------------------------------------------------------------------------------

	//--------------------------------------------------------------------------------------------
	IEnumerator ProcessingPVEDefence() 
	{
		
		
		// Coroutine that shows the processing indicator, waits 0.1 s, switches to the defence
		// battle menu and then hides the indicator again. The wait lets at least one frame render
		// with the indicator on before the view change runs.
		if( Debug.isDebugBuild){
			Debug.Log("TownMainViewController Binding....................=1111111111");
		}
		
		if( TownMaster.Instance != null)
		{
			TownMaster.Instance.ShowProcessing( true);
		}
		
		
		yield return new WaitForSeconds( 0.1f);


		GoToDefencePVE();
		// Clears the defence request flag after the switch so that this request is handled once.
		GlobalData.Instance.IsWantPVEDefenceMode = false;
		
		if( Debug.isDebugBuild){
			Debug.Log("GlobalData.Instance.PlayerStageInfo.m_STAGE_EventFile End");
		}
		
		
		if( TownMaster.Instance != null)
		{
			TownMaster.Instance.ShowProcessing( false);
		}
		
	}

	//--------------------------------------------------------------------------------------------
	private IEnumerator ProcessingPVE() 
	{
		
		
		if( Debug.isDebugBuild){
			Debug.Log("TownMainViewController Binding....................=1111111111");
		}
		
		if( TownMaster.Instance != null)
		{
			TownMaster.Instance.ShowProcessing( true);
		}
		
		
		yield return new WaitForSeconds( 0.1f);
		
		GoToPVE();
		// Same one-shot clearing as the defence version, but for the normal PVE flag.
		GlobalData.Instance.IsWantPVEMode = false;
		
		if( Debug.isDebugBuild){
			Debug.Log("GlobalData.Instance.PlayerStageInfo.m_STAGE_EventFile End");
		}


		if( TownMaster.Instance != null)
		{
			TownMaster.Instance.ShowProcessing( false);
		}
		
	}
	//--------------------------------------------------------------------------------------------
	private IEnumerator ProcessingGuildWar() 
	{
		
		
		if( Debug.isDebugBuild){
			Debug.Log("TownMainViewController Binding GUildWar....................=1111111111");
		}
		
		if( TownMaster.Instance != null)
		{
			TownMaster.Instance.ShowProcessing( true);
		}
		
		
		yield return new WaitForSeconds( 0.1f);
		
		// Guild war has no GlobalData request flag to clear, so only the indicator is toggled
		// around the switch.
		GoToGuildWar();

		if( Debug.isDebugBuild){
			Debug.Log("GlobalData.Instance.PlayerStageInfo.m_STAGE_EventFile End");
		}


		if( TownMaster.Instance != null)
		{
			TownMaster.Instance.ShowProcessing( false);
		}
		
	}
	//--------------------------------------------------------------------------------------------
	// 마을 초기화시의 루틴
	public bool InitViewFromGlobalData()
	{
		// Max means no destination is pending: the method returns false and leaves the view alone.
		// Any other value picks a view and is reset to Max at the end. For example, StageBattle
		// opens Search with the PVE menu and returns true, and a second call then returns false.
		if (GlobalData.Instance.mBattleMatchingType == BattleMatchingType.Max)
		{
			// Nonthing ...
			return false;
		}
		if( GlobalData.Instance.mBattleMatchingType == BattleMatchingType.Max)
		{
			ChangeView( TownMainViewController.ViewType.TownMenu, false);
		}
		else if( GlobalData.Instance.mBattleMatchingType == BattleMatchingType.StageBattle)
		{
			if (LandCamera.Instance != null)
			{
				LandCamera.Instance.enabled = true;
			}
			ChangeView( TownMainViewController.ViewType.Search, false);
			_SearchViewController.InvokeCallPVEMenu();
		}
		else if( GlobalData.Instance.mBattleMatchingType == BattleMatchingType.HeroManagement)
		{
			ChangeView( TownMainViewController.ViewType.BT_HALLOFHERO, false);
		}
		else if( GlobalData.Instance.mBattleMatchingType == BattleMatchingType.VisitEnemy)
		{
			// A non-empty stored enemy nick sends a visit request for that user. An empty nick
			// falls back to the town menu.
			if( GlobalData.Instance.mBattleEnemyNick.Length > 0)
			{
				ReqVisitUserByNick( UserDataManager.Instance.GetUserDBKey(), GlobalData.Instance.mBattleEnemyNick);
			}
			else
			{
				ChangeView( TownMainViewController.ViewType.TownMenu, false);
			}
		}
		else
		{
			ChangeView( TownMainViewController.ViewType.TownMenu, false);
		}
		// Resetting to Max makes the routing happen once per value written into
		// mBattleMatchingType.
		GlobalData.Instance.mBattleMatchingType = BattleMatchingType.Max;
		return true;
	}


	/// <summary>
	/// Only stores the invasion notification and its socket. Nothing starts until
	/// StartNetWorkBattle runs, and CancelNetWorkBattle discards them.
	/// </summary>
	public void OnEnemyAttackView( WD_ProtocolBattle.SBC_INVASION_NTF protocol, AsyncSocket arg)
	{
		Now_Protocol = protocol;
		Now_AsyncSocket = arg;
	}
	
	public void StartNetWorkBattle()
	{
		// Both stored values must be present. Otherwise the call does nothing, which is also the
		// result after CancelNetWorkBattle.
		if( Now_Protocol != null && Now_AsyncSocket != null)
		{
			EnemyAttackBattleStart( Now_Protocol, Now_AsyncSocket);
		}
		else
		{
		}
	}

	public void EnemyAttackBattleStart( WD_ProtocolBattle.SBC_INVASION_NTF protocol, AsyncSocket arg)
	{
		// NetBattleData is reset first, so no field from an earlier battle survives beside the
		// attacker, defender and defender hero list copied in here.
		NetBattleData.Instance.Initialize();
		NetBattleData.Instance.m_AttackerInfo = protocol.m_AttackerInfo;
		NetBattleData.Instance.m_DefenderInfo = protocol.m_DefenderInfo;
		NetBattleData.Instance.m_DefenderHeroList = protocol.m_kDefenderHeroList;

		// The local player is the attacker only when the attacker nick compares equal to their own
		// nick. Any other nick makes them the defender.
		if( NetBattleData.Instance.m_AttackerInfo.m_szUserNick.CompareTo( UserDataManager.Instance.GetMyNick()) == 0)
		{
			NetBattleData.Instance.IsAttacker = true;
		}
		else
		{
			NetBattleData.Instance.IsAttacker = false;
		}

		NetBattleData.Instance.mBattleType = eBattleType.eBattle_NetPvP;
		// The PvP loading scene type is set before the terrain is closed, so it is already in
		// place when that close runs.
		LevelLoadManager.SceneType = LoadingSceneType.Loading_BattlePvP;
		TerrainManager.Instance.OnPlayTerrainClose( false, false);
	}
	//--------------------------------------------------------------------------------------------
	public void CancelNetWorkBattle()
	{
		Now_Protocol = null;
		Now_AsyncSocket = null;
	}

	//--------------------------------------------------------------------------
	private void InvokeReBuildingModeOn()
	{
		// Shows the command bar attached to the selected obstacle through FollowTarget. The
		// gameplay camera and its NGUI UICamera are enabled so the bar is drawn and receives
		// input. This needs MainBuilder.SelectedObstacle to be non-null.
		BuildCommandBar.SetActive(true);
		FollowTarget followTarget = BuildCommandBar.GetComponent<FollowTarget>();
		followTarget.TargetTransform = MainBuilder.SelectedObstacle.transform;
		
		GamePlayCamera.GetComponent<Camera>().enabled = true;
		GamePlayCamera.GetComponent<UICamera>().enabled = true;
		
		_GamePlayViewController.SelectBuilding = MainBuilder.SelectedObstacle;
		_GamePlayViewController.OffAllBuildingMenu(true, true, false, false);
		_GamePlayViewController.OffSelectCircle();
		
		InvokeBuildingModeOn();
	}

	/// <summary>
	/// Remodel entry with no building chosen yet. The bar is parked at y = -1000, off screen, with
	/// no follow target, because SelectReBuildMenu clears SelectedObstacle just before calling
	/// this.
	/// </summary>
	private void ReBuildMenuModeOn()
	{
		if( GamePlayCamera != null)
		{
			GamePlayCamera.GetComponent<Camera>().enabled = true;
			GamePlayCamera.GetComponent<UICamera>().enabled = true;
		}
		SetCameraActive(false);
		BuildCommandBar.transform.localPosition = new Vector3(0, -1000, 0);
		
		FollowTarget followTarget = BuildCommandBar.GetComponent<FollowTarget>();
		followTarget.TargetTransform = null;
		_GamePlayViewController.SelectBuilding = MainBuilder.SelectedObstacle;
		_GamePlayViewController.OffAllBuildingMenu(true, true, false, false);
		_GamePlayViewController.OffSelectCircle();
		InvokeBuildingModeOn();

	}
	/// <summary>
	/// Leaving remodel mode only needs the shared build-mode UI restore.
	/// </summary>
	private void InvokeReBuildingModeOff()
	{
		InvokeBuildingModeOff();
	}
	/// <summary>
	/// Hides every object in List_BuildModeHide, the message button and the slide button. Only one
	/// of the Rebuild or Build panels is shown, chosen by the current town mode, so the town mode
	/// must be set before this is called.
	/// </summary>
	private void InvokeBuildingModeOn()
	{
		foreach(GameObject ObjTown in List_BuildModeHide)
		{
			ObjTown.SetActive(false);
		}

		if( _TownMenuViewController._MessageBoxViewController != null)
		{
			_TownMenuViewController._MessageBoxViewController.MessageBtn.gameObject.SetActive( false);
		}

		if(_TownMenuViewController.Obj_SlideButton != null)
		{
			_TownMenuViewController.Obj_SlideButton.SetActive( false);
		}
		//
		QuestAlretObj.GetComponent<UIPanel>().enabled = false;
		// Disabling the panel and moving it to the built-in "Ignore Raycast" layer keeps the quest
		// alert from drawing or catching NGUI clicks while building.
		NGUITools.SetLayer(QuestAlretObj, LayerMask.NameToLayer("Ignore Raycast"));
		
		if(TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.REMODELING)
		{
			RebuildObj.SetActive( true);
			BuildObj.SetActive( false);
		}
		else
		{
			RebuildObj.SetActive( false);
			BuildObj.SetActive( true);
		}
		
		_GamePlayViewController.OnAllBuildGuidePanel();
	}
	/// <summary>
	/// Reverses InvokeBuildingModeOn and also hides the command bar. Both the Rebuild and Build
	/// panels end up hidden whatever the mode was.
	/// </summary>
	private void InvokeBuildingModeOff()
	{
		foreach(GameObject ObjTown in List_BuildModeHide)
		{
			ObjTown.SetActive(true);
		}
		BuildCommandBar.SetActive(false);

		if(_TownMenuViewController._MessageBoxViewController != null)
		{
			_TownMenuViewController._MessageBoxViewController.MessageBtn.gameObject.SetActive( true);
		}

		if(_TownMenuViewController.Obj_SlideButton != null)
		{
			_TownMenuViewController.Obj_SlideButton.SetActive( true);
		}

		QuestAlretObj.GetComponent<UIPanel>().enabled = true;
		// Moving the alert back to the GUI layer makes it clickable again through NGUI.
		NGUITools.SetLayer(QuestAlretObj, LayerMask.NameToLayer("GUI"));
		
		
		RebuildObj.SetActive( false);
		BuildObj.SetActive( false);
		
		_GamePlayViewController.OffAllBuildGuidePanel();
	}


	/// <summary>
	/// Requires a selected obstacle. The town mode is switched to REMODELING before
	/// MainBuilder.SetRemodelingMode and before the UI helper, which reads the mode to show the
	/// Rebuild panel.
	/// </summary>
	public void InvokeBuildEditModeOn()
	{
		if( MainBuilder.SelectedObstacle == null)
			return;

		TownMaster.Instance.ChangeTownMode(TownMaster.TOWN_MODE.REMODELING);

		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.OffBuildingIcons();
		}
		MainBuilder.SetRemodelingMode( MainBuilder.SelectedObstacle);
		InvokeReBuildingModeOn();
		_GamePlayViewController.OnAllBuildGuidePanel();
	}
	public void InvokeBuildEditModeOff()
	{
		// Returns MainBuilder to view mode first, then restores the town UI hidden for building.
		MainBuilder.SetViewMode();
		InvokeReBuildingModeOff();
		_GamePlayViewController.OffAllBuildGuidePanel();
	}



	/// <summary>
	/// Works only from VIEW mode. It clears the pending back message and registers ReBuildModeEnd,
	/// so the device back button leaves remodel mode.
	/// </summary>
	public void SelectReBuildMenu()
	{
		if(TownMaster.Instance.Mode != TownMaster.TOWN_MODE.VIEW)
			return;
		
		TownMaster.Instance.TownMainView.CloseFolderButton();
		
		BackButtonManager.Instance.DeleteBackMessage();
		TownMaster.Instance.ChangeToTownView();
		
		TownMaster.Instance.ChangeTownMode(TownMaster.TOWN_MODE.REMODELING);
		TownMaster.Instance._SolidTimeAlretView.SetLayer_Hide();
		
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.OffBuildingIcons();
		}
		
		// Starting with no selection matches ReBuildMenuModeOn, which parks the command bar until
		// a building is picked.
		MainBuilder.SelectedObstacle = null;
		
		ReBuildMenuModeOn();   // 짓기 창
		
		_GamePlayViewController.OnAllBuildGuidePanel();
		
		BackButtonManager.Instance.AddBackMessage( this.gameObject, "ReBuildModeEnd", ReBuildeReturnButton);
	}
	
	//--------------------------------------------------------------------------
	public void InvokeSelectConstructionBuilding(GameObject item)
	{
		// The clicked item sits two levels below the BuildShopBtnView that holds the table index
		// of the building to place.
		BuildShopBtnView BuildBtnInd = item.transform.parent.transform.parent.GetComponent<BuildShopBtnView>();

		//건축가 집을 제외하고.
		if(BuildBtnInd != null)
		{
			// An architect house skips the builder check and only logs in debug builds. Any other
			// building with a build time above zero stops here when CheckRemainBuilder returns 1.
			if(TableManager.GetBuildingBaseByTableIndex(BuildBtnInd.BuildingIndex).BuildingType == WD_Define.BUILDING_TYPE.BT_ARCHITECTHOUSE.ToString())
			{
			// 건설 불가능함. ///
				if( Debug.isDebugBuild){
					Debug.Log("344999817건축물 건설은 1개로 제한합니다.");
				}
			}else
			{
				if(TableManager.GetBuildingInfo(BuildBtnInd.BuildingIndex).CompleteSec > 0)
				{
					if(CheckRemainBuilder() == 1)
					{
						return;
					}
				}
			}
		}

		//
		if(UserDataManager.Instance.NowTotalBuildedCountIncludeObstacle() >= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_BUILDING_MAXCOUNT).GlobalTypeValue)
		{
			//NoticeMessage
			//최대 건축 수를 초과하였습니다.
			TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350001813));
			
			// The placed count includes obstacles. Reaching the global maximum, for example 50 of
			// 50, shows a warning and places nothing.
			return;
		}

		InvokeOpenView(ViewType.Build);
		ChangeView(ViewType.TownMenu, true);

		if(BuildBtnInd != null)
		{
			// The new obstacle is kept in the newObstacleObject field. A null result from
			// instantiation ends the method before any build mode is entered.
			newObstacleObject = MainBuilder.InstantiateByIndexObstacle( BuildBtnInd.BuildingIndex);
		}
		
		if(newObstacleObject == null)
		{
			return;
		}
		
		MainBuilder.SetBuildMode(newObstacleObject);
		
		
		_GamePlayViewController.SelectBuilding = newObstacleObject;
		_GamePlayViewController.OnTowerAttackArea();
		BuildCommandBar.SetActive(true);
		FollowTarget followTarget = BuildCommandBar.GetComponent<FollowTarget>();
		followTarget.TargetTransform = newObstacleObject.transform;
		
		InvokeBuildingModeOn();

		// The back stack is emptied, so back during placement goes only to
		// InvokeBuildBarCancelButton.
		BackButtonManager.Instance.CleanArrayList();
		BackButtonManager.Instance.AddBackMessage( this.gameObject, "InvokeBuildBarCancelButton", this.gameObject);

		DefaultBuilding db = newObstacleObject.GetComponent<DefaultBuilding>();
		if(db != null)
		{
			// Refreshes this building's tile layer at its current spot, with a zero offset.
			TileLayerHelper.Instance.ReloadObstacle(db,Vector3.zero);
		}

		// 건축용 튜토리얼 ^^--;
		if( GlobalData.Instance.IsTutorialPlaying)
		{
			MainTutorial.Instance.OnClickStartBuild( item);
		}
	}

	/// <summary>
	/// Accept handler. Architect houses cost cash, set by how many houses the user already has.
	/// Other buildings cost gold after town buffs, and any shortfall is offered as a cash
	/// conversion. Every path that builds ends in CallBuildBuilding, which reads
	/// NeedConvertCashPoint.
	/// </summary>
	public void InvokeBuildBarAcceptButton(GameObject item)
	{
		if( Debug.isDebugBuild){
			Debug.Log("InvokeBuildBarAcceptButton");
		}
		GameObject obstacle = MainBuilder.SelectedObstacle;

		if(obstacle == null)
		{
			if( Debug.isDebugBuild){
				Debug.Log("1111!");
			}
			return;
		}
		DefaultBuilding	scriptObstacle = obstacle.GetComponent<DefaultBuilding>();
		if(scriptObstacle == null)
		{
			if( Debug.isDebugBuild){
				Debug.Log("22222!");
			}
			return;
		}


		int NeedGold = 0;
		int NeedMana = 0;
		//건축가집 설정
		if(TableManager.GetBuildingBaseByTableIndex(scriptObstacle.TableIndex).BuildingType == WD_Define.BUILDING_TYPE.BT_ARCHITECTHOUSE.ToString())
		{
			// Counts 1, 2 and 3 map to GT_HOUSE_CASH_1, _2 and _3. Any other count leaves
			// NeedConvertCashPoint at its previous value.
			int ArchitectHouse = UserDataManager.Instance.GetArchitectHouseBuildingCount();
			
			if(ArchitectHouse == 1)
			{
				NeedConvertCashPoint = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HOUSE_CASH_1).GlobalTypeValue;
			}
			else if(ArchitectHouse == 2)
			{
				NeedConvertCashPoint = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HOUSE_CASH_2).GlobalTypeValue;
			}
			else if(ArchitectHouse == 3)
			{
				NeedConvertCashPoint = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HOUSE_CASH_3).GlobalTypeValue;
			}

			CallBuildBuilding();
			
			
			if( GlobalData.Instance.IsTutorialPlaying)
			{
				MainTutorial.Instance.OnClickAcceptBuild( item);
			}
			return;
		}
		else
		{
			// Gold comes from the building's ProduceGold table value passed through
			// TownBuffManager. NeedMana stays 0 on this path.
			NeedGold = TownBuffManager.GetBuildGold( TableManager.GetBuildingInfo(scriptObstacle.TableIndex).ProduceGold);

			// 튜토리얼 상황이면 무조건 0원임 OTL::
			if( GlobalData.Instance.IsTutorialPlaying)
			{
				NeedGold = 0;
			}


			//자원 체크 충분한 경우
			if(DefenceBattleBoard.Instance.IsUsableGold(NeedGold) && DefenceBattleBoard.Instance.IsUsableMana(NeedMana))
			{
				//현금 체크
					if(UserDataManager.Instance.GetGold(false) < NeedGold)
					{
						//부족한 만큼 현금으로 처리
						int NotEnoghGold = 0;
						// Gold shortfall example: 1000 needed with 600 on hand gives 400, which
						// FormulaGoldToCash turns into the cash price shown in the dialog.
						if(NeedGold > UserDataManager.Instance.GetGold(false))
						{
							NotEnoghGold = NeedGold - UserDataManager.Instance.GetGold(false);
						}else
						{
							NotEnoghGold = 0;
						}
						
						int ConvertGoldFormulaCash = TownMaster.Instance.FormulaGoldToCash(NotEnoghGold);
						
						NeedConvertCashPoint = ConvertGoldFormulaCash;
						
						string selectedTitle = TableManager.GetETCString(350001022);
						// The dialog stores "CallBuildBuilding" on this gameObject as its confirm
						// callback, so the build request is sent only after the user agrees.
						SettingUseCash(selectedTitle, NotEnoghGold, 0, NeedConvertCashPoint, "CallBuildBuilding", this.gameObject);
						
						OpenConvertCashUse();
					}else
					{
						
						// Enough gold means no cash is spent, so NeedConvertCashPoint is reset
						// before building directly.
						NeedConvertCashPoint = 0;
						CallBuildBuilding();

						if( GlobalData.Instance.IsTutorialPlaying)
						{
							MainTutorial.Instance.OnClickAcceptBuild( item);
						}
					}
			}
			else
			{
				// Shown when DefenceBattleBoard refuses the gold or mana amount.
				TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString( 350001939));
			}
		}
	}
	
	/// <summary>
	/// Called directly from the accept button or as the cash dialog's confirm callback. It does
	/// nothing without a connected socket and a logged-in user.
	/// </summary>
	public void CallBuildBuilding()
	{
		if( Debug.isDebugBuild){
			Debug.Log("CallBuildBuilding");
		}

		if(!AsyncSocket.Instance.IsConnected() || !GlobalData.Instance.IsLogin)
			return;
		
		GameObject obstacle = MainBuilder.SelectedObstacle;
		if(obstacle == null)
		{
			if( Debug.isDebugBuild){
				Debug.Log("00000!");
			}
			return;
		}
		DefaultBuilding	scriptObstacle = obstacle.GetComponent<DefaultBuilding>();
		if(scriptObstacle == null)
		{
			if( Debug.isDebugBuild){
				Debug.Log("1111!");
			}
			return;
		}

		// Cash below NeedConvertCashPoint swaps the conversion dialog for the cash shop, and no
		// request is sent.
		if(NeedConvertCashPoint > UserDataManager.Instance.GetCash())
		{
			CloseConvertCashUse();
			OpenGoCashShop();

		}else
		{
			
			if( Debug.isDebugBuild){
				Debug.Log("22222!");
			}

			// This method only sets the flag. While it stays true, every later call returns here
			// without sending a second build request.
			if(this.IsServerRequestBuild == true)
				return;
			
			this.IsServerRequestBuild = true;
			
			WD_Struct.NetFloatPos Pos = new WD_Struct.NetFloatPos();
			// Converts the obstacle's world position into the network position struct that goes in
			// the request.
			TownMaster.Instance.TileHelper.MakeNetPos(obstacle.transform.position, ref Pos, true);
			ReqBuildBuilding(GlobalData.Instance.m_MyDBKey, scriptObstacle, Pos, NeedConvertCashPoint);
		}
	}
	
	
	
	/// <summary>
	/// Overlap test on the X-Z plane. Each building is a square of side Size*2, and two overlap
	/// when their centre gaps on both X and Z are below half the sum of their sides. Example: Size
	/// 2 and Size 1 give sides 4 and 2 and a limit of 3. Gaps of 2.5 and 1 overlap, while a gap of
	/// exactly 3 (touching edges) does not.
	/// </summary>
	public bool CheckCanBuildOKTile(GameObject ActiveBuilding, bool bForRebuild = false)
	{
		if( IsDebug_MoveBuildingNotCheck)
			return true;

		// A null building or a null building list counts as not placeable.
		if(ActiveBuilding == null)
		{
			// 인식이 안되어 있다.
			return false;
		}
		
		bool bCheck = true;
		DefaultBuilding ffScript = ActiveBuilding.GetComponent<DefaultBuilding>();
		float OnePosX = ActiveBuilding.transform.position.x;
		float OnePosZ = ActiveBuilding.transform.position.z;
		
		float OneBuildingSizeX = ffScript.Size * 2f;
		float OneBuildingSizeZ = ffScript.Size * 2f;
		
		if(TownMaster.Instance._BuildController.MyDefaultBuildingScripts != null)
		{
			for(int i = 0; i < TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Count; i++)
			{
				DefaultBuilding caScript = TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i];
				// The moving building is skipped so it is not tested against itself.
				if(caScript == null || caScript == ffScript)
				{
					continue;
				}
				
				// For remodeling, inactive buildings are ignored because they are not on the
				// board.
				if( bForRebuild)
				{
					if( !caScript.gameObject.activeSelf)
					{
						continue;
					}
				}
				
				float TwoPosX = caScript.OwnerTransform.position.x;
				float TwoPosZ = caScript.OwnerTransform.position.z;
				
				float TwoBuildingSizeX = caScript.Size * 2f;
				float TwoBuildingSizeZ = caScript.Size * 2f;
				
				// 충돌 정보 확인.
				if(Mathf.Abs(TwoPosX-OnePosX) < (OneBuildingSizeX + TwoBuildingSizeX)/2f
				   && Mathf.Abs(OnePosZ-TwoPosZ) < (OneBuildingSizeZ + TwoBuildingSizeZ)/2f)
				{
					// The loop does not stop at the first hit. Once false, bCheck stays false for
					// the remaining buildings.
					bCheck = false;
				}
			}
		}
		else
		{
		   	return false;
		}

		return bCheck;
	}
	
	
	
	/// <summary>
	/// Variant where the script supplies the size and identity and the GameObject supplies the
	/// position. Inactive buildings are always ignored, and a null building list returns true.
	/// </summary>
	public bool CheckCanBuildOKTile(GameObject ActiveBuilding, DefaultBuilding kActiveBuilding)
	{
		if( IsDebug_MoveBuildingNotCheck)
			return true;

		bool bCheck = true;
		float OnePosX = ActiveBuilding.transform.position.x;
		float OnePosZ = ActiveBuilding.transform.position.z;
		
		float OneBuildingSizeX = kActiveBuilding.Size * 2f;
		float OneBuildingSizeZ = kActiveBuilding.Size * 2f;
		
		if(TownMaster.Instance._BuildController.MyDefaultBuildingScripts != null)
		{
			for(int i = 0; i < TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Count; i++)
			{
				if(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i] == null)
				{
					continue;
				}
				
				if(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i] == kActiveBuilding)
				{
					continue;
				}
				//대상이 켜져있는것만 체크.
				if(!TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].gameObject.activeSelf)
				{
					continue;
				}
				if(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i] != null && kActiveBuilding != null)
				{
					float TwoPosX = TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].transform.position.x;
					float TwoPosZ = TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].transform.position.z;
					
					float TwoBuildingSizeX = TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].Size * 2f;
					float TwoBuildingSizeZ = TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].Size * 2f;
					
					// 충돌 정보 확인.
					if(Mathf.Abs(TwoPosX-OnePosX) < (OneBuildingSizeX + TwoBuildingSizeX)/2f
					   && Mathf.Abs(OnePosZ-TwoPosZ) < (OneBuildingSizeZ + TwoBuildingSizeZ)/2f)
					{
						bCheck = false;
					}
				}
			}
		}
		
		return bCheck;
	}





	/// <summary>
	/// Back handler for build and remodel. In BUILD mode the unplaced obstacle is destroyed and
	/// MainBuilder returns to view mode. In REMODELING mode the edit mode is closed and obstacles
	/// are reloaded. Both paths then restore icons and alert layers and hide the placement and
	/// attack-range markers.
	/// </summary>
	public void ReBuildModeEnd(GameObject item = null)
	{
		if(TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
		{
			InstantBuildModeOff();
			InvokeBuildingModeOff();
			MainBuilder.DestroySelectedObstacle();
			MainBuilder.SetViewMode();
			
			BuildCommandBar.SetActive(false);
		}else if(TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.REMODELING)
		{
			// 리빌딩 취소.
			if(item != null && RebuildUIViewController.Instance.m_eRebuildType == RebuildUIViewController.RebuildType.Total)
			{
				// Only a call that passes an item, while the rebuild type is Total, undoes the
				// whole layout edit and closes the rebuild UI.
				RebuildUIViewController.Instance.RestoreToOrigin();
				RebuildUIViewController.Instance.UIOff(true);
			}
			BuildCommandBar.SetActive(false);
			InvokeBuildEditModeOff();
			TileLayerHelper.Instance.ReloadObstacles(true, true);
		}
		
		TownMaster.Instance._SolidTimeAlretView.SetLayer_GUI();

		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.OnBuildingIcons();
		}
		TileLayerHelper.Instance.ShowPlacementArea(false, false);
		
		TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.SetActive(false);
		TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackAreaMin.SetActive(false);
	}
	
	/// <summary>
	/// In BUILD mode this does the same teardown as ReBuildModeEnd. In REMODELING it only hides the
	/// bar and guide panel, so the user stays in remodel mode. The tutorial is told only when a
	/// button item is passed.
	/// </summary>
	public void InvokeBuildBarCancelButton(GameObject item)
	{

		if( _GamePlayViewController != null)
		{
			_GamePlayViewController.OffTowerAttackArea();
		}


		if(TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
		{
			InstantBuildModeOff();
			InvokeBuildingModeOff();
			MainBuilder.DestroySelectedObstacle();
			MainBuilder.SetViewMode();
			
			BuildCommandBar.SetActive(false);
		}else if(TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.REMODELING)
		{
			BuildCommandBar.SetActive(false);
			MainBuilder._BuildGuidePanel.SetActive(false);
		}

		if( GlobalData.Instance.IsTutorialPlaying)
		{
			if(item != null)
			{
				MainTutorial.Instance.OnClickCancelBuild( item);
			}
		}

		if( BuildController.Instance != null)
		{
			// Clears the builder's selection, so later accept or move calls do nothing until
			// something is selected again.
			BuildController.Instance.SelectedObstacle = null;
		}
	}



	/// <summary>
	/// Each move shifts the selection by one unit and keeps the guide panel on it. A move happens
	/// only if the far edge (centre plus or minus Size) stays strictly inside the map. Example: x =
	/// 5, Size 2, map start 0 gives 5 - 1 - 2 = 2 &gt; 0, so it moves to 4. At x = 3 the result is
	/// 0, so it stays.
	/// </summary>
	public void InvokeReBuildMove_Left(GameObject BuildingObj)
	{
		if(MainBuilder.SelectedObstacle != null)
		{
			DefaultBuilding DBScript = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();
			// 월드판 이탈 방지
			if(MainBuilder.SelectedObstacle.transform.localPosition.x - 1*1f - DBScript.Size > Pathfinder.Instance.MapStartPosition.x)
			{
				MainBuilder.SelectedObstacle.transform.localPosition = new Vector3(MainBuilder.SelectedObstacle.transform.localPosition.x-1*1f, MainBuilder.SelectedObstacle.transform.localPosition.y, MainBuilder.SelectedObstacle.transform.localPosition.z);
				MainBuilder._BuildGuidePanel.transform.position = MainBuilder.SelectedObstacle.transform.position;
			}
		}
	}
	public void InvokeReBuildMove_Right(GameObject BuildingObj)
	{
		if(MainBuilder.SelectedObstacle != null)
		{
			DefaultBuilding DBScript = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();
			if(MainBuilder.SelectedObstacle.transform.localPosition.x + 1*1f + DBScript.Size < Pathfinder.Instance.MapEndPosition.x)
			{
				MainBuilder.SelectedObstacle.transform.localPosition = new Vector3(MainBuilder.SelectedObstacle.transform.localPosition.x+1*1f, MainBuilder.SelectedObstacle.transform.localPosition.y, MainBuilder.SelectedObstacle.transform.localPosition.z);
				MainBuilder._BuildGuidePanel.transform.position = MainBuilder.SelectedObstacle.transform.position;
			}
		}
	}
	public void InvokeReBuildMove_Up(GameObject BuildingObj)
	{
		if(MainBuilder.SelectedObstacle != null)
		{
			DefaultBuilding DBScript = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();
			// The map bounds are two-dimensional, so their y component is checked against the
			// building's z coordinate.
			if(MainBuilder.SelectedObstacle.transform.localPosition.z + 1*1f + DBScript.Size < Pathfinder.Instance.MapEndPosition.y)
			{
				MainBuilder.SelectedObstacle.transform.localPosition = new Vector3(MainBuilder.SelectedObstacle.transform.localPosition.x, MainBuilder.SelectedObstacle.transform.localPosition.y, MainBuilder.SelectedObstacle.transform.localPosition.z + 1*1f);
				MainBuilder._BuildGuidePanel.transform.position = MainBuilder.SelectedObstacle.transform.position;
			}
		}
	}
	public void InvokeReBuildMove_Down(GameObject BuildingObj)
	{
		if(MainBuilder.SelectedObstacle != null)
		{
			DefaultBuilding DBScript = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();
			if(MainBuilder.SelectedObstacle.transform.localPosition.z - 1*1f - DBScript.Size > Pathfinder.Instance.MapStartPosition.y)
			{
				MainBuilder.SelectedObstacle.transform.localPosition = new Vector3(MainBuilder.SelectedObstacle.transform.localPosition.x, MainBuilder.SelectedObstacle.transform.localPosition.y, MainBuilder.SelectedObstacle.transform.localPosition.z - 1*1f);
				MainBuilder._BuildGuidePanel.transform.position = MainBuilder.SelectedObstacle.transform.position;
			}
		}
	}




	/// <summary>
	/// Flips IsMirror, and CheckMirrorRotate then applies the new state to the building.
	/// </summary>
	public void InvokeBuildBarRotateButton(GameObject item)
	{
		if(MainBuilder.SelectedObstacle == null)
		{
			return;
		}
		DefaultBuilding scriptObstacle = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();
		if(scriptObstacle != null)
		{
			scriptObstacle.IsMirror = !scriptObstacle.IsMirror;
			scriptObstacle.CheckMirrorRotate();
		}
	}

	/// <summary>
	/// Cash equals the converted gold shortfall plus the converted mana shortfall. NeedMana is
	/// fixed at 0, so the mana term is always FormulaManaStoneToCash(0). Example: 800 gold needed
	/// with 500 on hand gives FormulaGoldToCash(300) plus that mana term.
	/// </summary>
	public int CalculationBuildingUpgradeNeedCash(int BuildingIndex)
	{
		int NeedGold = TownMaster.Instance.TownMenuView.NowBuff_GetBuildingShop_Gold(BuildingIndex);
		int NeedMana = 0;
		
		int NotEnoghGold = 0;
		if(NeedGold > UserDataManager.Instance.GetGold(false))
		{
			NotEnoghGold = NeedGold - UserDataManager.Instance.GetGold(false);
		}else
		{
			NotEnoghGold = 0;
		}
		
		int NotEnoghMana = 0;
		if(NeedMana > UserDataManager.Instance.GetManaStone(false))
		{
			NotEnoghMana = NeedMana - UserDataManager.Instance.GetManaStone(false);
		}else
		{
			NotEnoghMana = 0;
		}
		
		int ConvertGoldFormulaCash = TownMaster.Instance.FormulaGoldToCash(NotEnoghGold);
		int ConvertManaStoneFormulaCash = TownMaster.Instance.FormulaManaStoneToCash(NotEnoghMana);
		return ConvertGoldFormulaCash + ConvertManaStoneFormulaCash;
	}
	
	public void ForceUpgradeBuildingNormal(){

		if( Debug.isDebugBuild){
			Debug.Log("ForceUpgradeBuildingNormal");
		}
		BackButtonManager.Instance.CleanArrayList();		
		// Upgrades UpgradeReadyBuilding with zero cash, after emptying the back stack.
		ReqUpgradeBuilding(UserDataManager.Instance.GetUserDBKey(), UpgradeReadyBuilding.DBKey, UpgradeReadyBuilding, 0);
	}


	public void FindBestRemainTimeBuilding()
	{
		if( Debug.isDebugBuild){
			Debug.Log("FindBestRemainTimeBuilding");
		}

		if( MainBuilder == null)
		{
			return;
		}

		// The current selection is saved into the _Old fields before the scan overwrites it.
		MainBuilder._selectedObstacle_Old = MainBuilder.SelectedObstacle;
		MainBuilder._SelectDefaultScript_Old = MainBuilder._SelectDefaultScript;
		_GamePlayViewController.SelectDefaultBuildingScript_Old = _GamePlayViewController.SelectDefaultBuildingScript;

		float BestTime = 0;
		foreach(DefaultBuilding Dbottom in MainBuilder.MyDefaultBuildingScripts)
		{
			if(Dbottom == null)
				continue;

			// Only buildings under construction or upgrade with a live progress bar are
			// candidates.
			if(Dbottom.BuildingState == WD_Define.BUILDING_STATE.BS_BUILD
			   || Dbottom.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE )
			{
				if(Dbottom.ConstructionBehavior == null
				   || Dbottom.ConstructionBehavior.GetProgressBarInst() == null)
					continue;

				// A BestTime of 0 marks that nothing is chosen yet. After that, a strictly smaller
				// remaining time wins. Example: 120, 45 and 300 seconds select the 45-second
				// building.
				if(BestTime == 0)
				{
					BestTime = Dbottom.ConstructionBehavior.GetProgressBarInst().NowRemainTime;
					MainBuilder.SelectedObstacle = Dbottom.gameObject;
					MainBuilder._SelectDefaultScript = Dbottom;
					_GamePlayViewController.SelectDefaultBuildingScript = Dbottom;
				}
				else if(Dbottom.ConstructionBehavior.GetProgressBarInst().NowRemainTime < BestTime)
				{
					BestTime = Dbottom.ConstructionBehavior.GetProgressBarInst().NowRemainTime;
					
					MainBuilder.SelectedObstacle = Dbottom.gameObject;
					MainBuilder._SelectDefaultScript = Dbottom;
					_GamePlayViewController.SelectDefaultBuildingScript = Dbottom;
				}
			}
		}

		// The direct cash window opens only when a building script is selected on the gameplay
		// controller.
		if(_GamePlayViewController.SelectDefaultBuildingScript != null)
		{
			if( Debug.isDebugBuild){
				Debug.Log("Invoke 2");
			}
			OpenUseCashWindow_Direct();
		}
	}
}
