/*
 * Handles town-screen actions: pricing a cash payment to clear every obstacle, collecting a
 * resource building's stock at once, building notices, material and hero info popups, short delay
 * coroutines, local obstacle elimination, and the builder-shop link. Server calls (visit a user,
 * create a building, move a building) all pass three delegates to
 * AsyncSocket.Instance.AsyncProcess. The send delegate fills and sends a protocol object, the
 * receive delegate branches on repository_id, and the error delegate falls back. Visiting is
 * chained: a nickname lookup reply feeds ReqVisitUser, which fills
 * UserDataManager.Instance.VisitUser and loads the FriendTown level. Replies to a build request
 * write the new DBKey, capital and building lists back into UserDataManager and TownMaster.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using TBL;
using ReaL;

using WD_Define;
using WD_Struct;
using WD_ProtocolTown;

using EasyMotion;
using EasyMotion.NGUI.Widgets;
using Kayac;

public partial class TownMainViewController : GameViewController {
	
	/// <summary>
	/// 우클릭시 똥밭 모두 제거 처리
	/// </summary>
	public void CashUseRestoreBuildingAll()
	{		
		// Without the restore view there are no totals to price, so nothing opens.
		if (_GimmickRestoreView == null)
			return;
		
		// The view is closed before the account check, so a temporary account sees the notice with
		// the restore view already gone.
		_GimmickRestoreView.CloseUI();
		
		// 임시 일때 처리
		if( UserDataManager.Instance.Existed == FIRST_STATE.TEMP_NO) {
			// Accounts whose Existed state is FIRST_STATE.TEMP_NO get a notice and never reach the
			// cash dialog.
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString((int)ETC_TYPE.BUY_AFTER_REGISTER));
			return;
		}
			
		int NeedGold = _GimmickRestoreView.TotalNeedGold;
		int NeedManaStone = _GimmickRestoreView.TotalNeedManaStone;
		
		// Only the part of each total the user can't cover is converted to cash. With 500 gold
		// needed and 320 held, RequireGold is 180; with 600 held, it is 0.
		int RequireGold = 0;
		if( NeedGold > UserDataManager.Instance.GetGold(false) ) {
			RequireGold = NeedGold - UserDataManager.Instance.GetGold(false);
		} else {
			RequireGold = 0;
		}
		
		int RequireManaStone = 0;
		if( NeedManaStone > UserDataManager.Instance.GetManaStone(false) ) {
			RequireManaStone = NeedManaStone - UserDataManager.Instance.GetManaStone(false);
		} else {
			RequireManaStone = 0;
		}
		
		// UseCashValue is a field of this controller holding the summed cash price of both
		// shortfalls, as computed by TownMaster's two conversion formulas.
		UseCashValue = TownMaster.Instance.FormulaGoldToCash(RequireGold) + TownMaster.Instance.FormulaManaStoneToCash(RequireManaStone);
		// The dialog is filled with the message, both shortfalls, the cash total, the
		// "RestoreAllBuilding" string and this gameObject, and is then opened on the next line.
		SettingUseCash(TableManager.GetETCString((int)ETC_TYPE.RESTORE_ALL_BUILDING_USE_CASH), RequireGold, RequireManaStone, UseCashValue, "RestoreAllBuilding", gameObject);
		OpenConvertCashUse();
	}
	
	/// <summary>
	/// 자원획득, 공성도구 생산 단축시간(완료기능) 버튼 처리
	/// </summary>
	public void InvokeGetResourceNow()
	{
		if( Debug.isDebugBuild )
			MyLog.Log("InvokeGetResourceNow");
		
		// 콜렉트 빌딩
		if (MainBuilder._selectedObstacle != null) {
			CollectBuilding kCollectBuilding = MainBuilder._selectedObstacle.GetComponent<CollectBuilding>();
			if (kCollectBuilding != null) {
				if(Debug.isDebugBuild)
					MyLog.Log("StartResourceGet");
				
				// 재화가 0이면 얻기 버튼 처리 안함
				switch(kCollectBuilding.Type) {
				case BUILDING_TYPE.BT_GOLDMINE:					
					if( Mathf.Round(kCollectBuilding.HaveResourceGold) < 1 )
						return;
					break;
				case BUILDING_TYPE.BT_CRYSTALMINE:					
					if( Mathf.Round(kCollectBuilding.HaveResourceManaStone) < 1 )
						return;
					break;
				case BUILDING_TYPE.BT_STATUEOFEARTHGODDESS:
					if( Mathf.Round(kCollectBuilding.HaveResourceSoul) < 1 )
						return;
					break;
				}
				
				// The collection itself goes through the resource icon's controller. Without an
				// icon instance nothing is collected, but the menus below still close.
				if (kCollectBuilding.ProductBehavior._resourceIconInst != null)
				{
					ResourceIconViewController IconViewController = kCollectBuilding.ProductBehavior._resourceIconInst.GetComponent<ResourceIconViewController>();
					if (IconViewController != null)
					{
						IconViewController.GetResource();
					}
				}
			}
		}
		
		// 메뉴 끝
		if (_GamePlayViewController != null) {
			// This line is reached whenever the stock check above doesn't return early, whether or
			// not a resource was collected.
			_GamePlayViewController.OffAllBuildingMenu(true, true, false, false);
		}
	}
	
	/// <summary>
	/// 건물 알림처리
	/// </summary>
	public void CheckBuildingNotice(DefaultBuilding _SelectDefaultScript)
	{
		// With a null building there is nothing to notify.
		if (_SelectDefaultScript == null)
			return;
		
		// The casts are tested one by one rather than as else-if, so every listed type the
		// building matches gets its OnBuildingNotice call.
		ProductionBuilding tmpScript = _SelectDefaultScript as ProductionBuilding;
		if (tmpScript != null) {
			tmpScript.OnBuildingNotice();
		}
		
		BunkerBuilding tmpScript1 = _SelectDefaultScript as BunkerBuilding;
		if (tmpScript1 != null) {
			tmpScript1.OnBuildingNotice();
		}

		BlacksmithBuilding tmpScript2 = _SelectDefaultScript as BlacksmithBuilding;
		if (tmpScript2 != null) {
			tmpScript2.OnBuildingNotice();
		}

		StatueBuilding tmpScript3 = _SelectDefaultScript as StatueBuilding;
		if (tmpScript3 != null) {
			tmpScript3.OnBuildingNotice();
		}

		CrystalTempleBuilding tmpScript4 = _SelectDefaultScript as CrystalTempleBuilding;
		if (tmpScript4 != null) {
			tmpScript4.OnBuildingNotice();
		}
		
		Shopbuilding tmpScript5 = _SelectDefaultScript  as Shopbuilding;
		if (tmpScript5 != null) {
			tmpScript5.OnBuildingNotice();
		}
	}
	
	/// <summary>
	/// 현재 선택된 건물 알림처리
	/// </summary>
	public void CheckBuildingNotice()
	{
		// Forwards the build controller's current selection; a null selection returns in the
		// overload.
		CheckBuildingNotice(TownMaster.Instance._BuildController._SelectDefaultScript);
	}
	
	/// <summary>
	/// 아이템 정보 오픈
	/// </summary>
	public void OpenMaterialItemInfo(GameObject Btn)
	{
		if( Debug.isDebugBuild )
			MyLog.Log("OpenMaterialItemInfo");
		
		// The button's ToolTipDataView supplies the item index; a button without one opens
		// nothing.
		ToolTipDataView kToolTipDataView = Btn.gameObject.GetComponent<ToolTipDataView>();
		if( kToolTipDataView != null ) {			
			TownMaster.Instance._PopupViewController._MaterialInfoWindowView.SettingUI(kToolTipDataView.ItemIndex);
			TownMaster.Instance._PopupViewController._MaterialInfoWindowView.OpenUI();
			// Registers CloseMaterialItemInfo with the back-button manager so the back action
			// closes this popup.
			BackButtonManager.Instance.AddBackMessage(gameObject,"CloseMaterialItemInfo");
		}
	}
	
	/// <summary>
	/// 전사 장비.
	/// </summary>
	/// <param name="Btn">Button.</param>
	public void OpenMaterialHeroInfo(GameObject Btn){
		if (Debug.isDebugBuild) {
			MyLog.Log("OpenMaterialItemInfo");
		}
		
		// Same flow as the item version, but the window is filled by HeroIndex through
		// SettingUI_Hero. Both share one window and one close handler.
		ToolTipDataView toolTipDataView = Btn.gameObject.GetComponent<ToolTipDataView>();
		if (toolTipDataView != null) {			
			TownMaster.Instance._PopupViewController._MaterialInfoWindowView.SettingUI_Hero(toolTipDataView.HeroIndex);
			TownMaster.Instance._PopupViewController._MaterialInfoWindowView.OpenUI();
			BackButtonManager.Instance.AddBackMessage(gameObject,"CloseMaterialItemInfo");
		}
	}
	
	/// <summary>
	/// 아이템 정보 닫기
	/// </summary>
	public void CloseMaterialItemInfo()
	{
		// Closes the shared material window, whether it was opened for an item or a hero.
		TownMaster.Instance._PopupViewController._MaterialInfoWindowView.CloseUI();
	}
	
	/// <summary>
	/// 메인퀘는 1-1스테이지부터 시작하는것으로 수정됨
	/// 튜토리얼 끝난다음 바로 1-1 시작
	/// (시스템메시지-"시스템메시지가 없습니다"로 출력)
	/// </summary>
	public void NoticeNoQuest()
	{
		if( Debug.isDebugBuild )
			MyLog.Log("NoticeNoQuest");
		
		TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString((int)ETC_TYPE.NO_ACH_SYS));
	}

	/// <summary>
	/// Lifts TownMaster's input block 0.6 seconds after starting; the null check runs after the
	/// wait, not before it.
	/// </summary>
	IEnumerator IEnumerator_UnLockInputBlock() {		
		yield return new WaitForSeconds(0.6f);
		
		if( Debug.isDebugBuild )
			MyLog.Log("IEnumerator_UnLockInputBlock");
		
		// 0.6 초 후 잠금 해제
		if(TownMaster.Instance != null) {
			TownMaster.Instance.OffInputBlock();
		}
	}
	
	/// <summary>
	/// 제거 시간시 로컬 처리
	/// </summary>
	public void DestoryEliminationBuildingProcess(DefaultBuilding _DefaultBuilding)
	{
		// Elimination runs locally. A destroyer is spawned from the _ObstacleDestroyer prefab and
		// given the builder and the target building.
		_GamePlayViewController.OffAllBuildingMenu(true, true, false, false);
		GameObject go = Instantiate(_ObstacleDestroyer) as GameObject;
		ObstacleDestroyer kScript = go.GetComponent<ObstacleDestroyer>();
		kScript._BuildController = MainBuilder;
		kScript._DefaultBuilding = _DefaultBuilding;
		// The building is put in BS_UPGRADE state while its elimination progress bar runs.
		kScript._DefaultBuilding.BuildingState = BUILDING_STATE.BS_UPGRADE;
		
		// The bar's length is the building table's EliminationSec, looked up by the building's
		// TableIndex.
		float completeSec = TableManager.GetBuildingInfo(_DefaultBuilding.TableIndex).EliminationSec;
		kScript.SetProgressbar(_DefaultBuilding.gameObject, completeSec);
		kScript.StartProgressbar();
		
		MakeNPC_Dabi(_DefaultBuilding);
		TownMaster.Instance.TownMenuView.SetBuilderCount();
		// Started by name, so StopCoroutine("WaitSliderButtonOn") can stop it. The slide button is
		// re-enabled after 0.1 seconds.
		StartCoroutine("WaitSliderButtonOn");
	}
	
	IEnumerator WaitSliderButtonOn() {
		yield return new WaitForSeconds(0.1f);

		if(_TownMenuViewController.Obj_SlideButton != null)
			_TownMenuViewController.Obj_SlideButton.SetActive(true);
	}

	/// <summary>
	/// 건축딘 링크
	/// </summary>
	public void LinkBuilderShop()
	{
		switch( GlobalData.Instance.mBuildType ) {
		
		case BuildType.Quavovo:							
			ChangeView(ViewType.BuilderShop, false);
			break;
			
		// Thailand and the default build both reset the build view to its first tab before opening
		// it; Quavovo and Iran open the builder shop instead.
		case BuildType.Thailand:
			
			if (TownMaster.Instance != null) {
				// When TownMaster is null the tab reset is skipped, but the view still changes.
				TownMaster.Instance._BuildController._BuildViewController.mPrevTabIndex = 0;
			}
			
			ChangeView(ViewType.Build, false);
			break;
			
		case BuildType.Iran:
			ChangeView(ViewType.BuilderShop, false);
			break;
			
		default:
			
			if (TownMaster.Instance != null) {
				TownMaster.Instance._BuildController._BuildViewController.mPrevTabIndex = 0;
			}
			
			ChangeView(ViewType.Build, false);
			break;
		}
	}
	
	
	/// <summary>
	/// 최다용자 닉네임으로 검색
	/// </summary>
	public void ReqVisitUserByNick(long UserDBKey, string NickName)
	{
		// Two-step visit: on ACK the found identity and DB index are passed on to ReqVisitUser. A
		// NAK or socket error returns to the town menu. UserDBKey is only passed through.
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		
		//----------------------------------------------------------------------------------
		send_proc = delegate(AsyncSocketBase.Recv_Process callback)
		{	
			WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ protocol = WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ.CreateInstance();
			protocol.m_szNickName = NickName;
			
			AsyncSocket.Instance.Send(protocol, callback);	
		};
		//----------------------------------------------------------------------------------		
		recv_proc = delegate(System.Object protocol)
		{
			var pa = protocol as Protocol;
			
			// Replies are told apart by their repository_id string; any other id is ignored.
			if( pa.repository_id() == "WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK" )
			{
				WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK receive = protocol as WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK;
				
				ReqVisitUser(UserDBKey, NickName, receive.m_kFindUserInfo.m_dwIdentity, receive.m_kFindUserInfo.m_byDBIndex);
			}
			else if (pa.repository_id() == "WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK")
			{
				ChangeView(ViewType.TownMenu, false);
			}
		};
		//----------------------------------------------------------------------------------	
		error_proc = delegate(System.Exception error)
		{
			ChangeView(ViewType.TownMenu, false);
		};
		//----------------------------------------------------------------------------------
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	
	/// <summary>
	/// 최다용자 마을 보기
	/// </summary>
	public void ReqVisitUser(long UserDBKey, string NickName, long DBKey, byte byServerSeq)
	{
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		
		//----------------------------------------------------------------------------------
		send_proc = delegate(AsyncSocketBase.Recv_Process callback)
		{	
			WD_ProtocolCommunity.CCS_VISIT_USER_REQ protocol = WD_ProtocolCommunity.CCS_VISIT_USER_REQ.CreateInstance();
			// The visit request carries the target's DBKey as m_nVisiterIdentity and its server
			// sequence as m_byDBIndex.
			protocol.m_nVisiterIdentity = (int)DBKey;
			protocol.m_byDBIndex = byServerSeq;
			
			AsyncSocket.Instance.Send(protocol, callback);	
		};
		//----------------------------------------------------------------------------------		
		recv_proc = delegate(System.Object protocol)
		{
			var pa = protocol as Protocol;
			
			if( pa.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_ACK" )
			{
				WD_ProtocolCommunity.CSC_VISIT_USER_ACK receive = protocol as WD_ProtocolCommunity.CSC_VISIT_USER_ACK;
				
				// Every VisitUser field is written before LoadLevel is called, so the data is in
				// place when the FriendTown level starts loading.
				UserDataManager.Instance.VisitUser.VisitUserNickName = NickName;
				UserDataManager.Instance.VisitUser.VisitUserSeq = DBKey;
				UserDataManager.Instance.VisitUser.VisitServerSeq = byServerSeq;
				UserDataManager.Instance.VisitUser.VisitUserLevel = receive.m_wLevel;
				UserDataManager.Instance.VisitUser.VisitUserBattlePoint = receive.m_nBattlePoint;
				UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo = receive.m_kLeaderHeroInfo;
				UserDataManager.Instance.VisitUser.VisitUserHeroList = receive.m_VisitHeroList;
				UserDataManager.Instance.VisitUser.VisitUserBuildingList = receive.m_VisitBuildingList;
				// The friend state comes from the local friend data keyed by DBKey, not from the
				// reply.
				UserDataManager.Instance.VisitUser.VisitUserFriendState = UserDataManager.Instance.FindStateToFriendDBKey( DBKey );
				
				LevelLoadManager.LoadLevel("FriendTown");
			}
			else if (pa.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_NAK")
			{
				WD_ProtocolCommunity.CSC_VISIT_USER_NAK receive = protocol as WD_ProtocolCommunity.CSC_VISIT_USER_NAK;

				// A NAK and a socket error both return to the town menu; the NAK's contents are
				// not read further.
				ChangeView(ViewType.TownMenu, false);
			}
		};
		//----------------------------------------------------------------------------------	
		error_proc = delegate(System.Exception error)
		{
			ChangeView(ViewType.TownMenu, false);
		};
		//----------------------------------------------------------------------------------
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	
	/// <summary>
	/// 건설 명령을 보낸다
	/// </summary>
	public void ReqBuildBuilding(long UserDBKey, DefaultBuilding kBuilding, NetFloatPos Pos, int CashPoint)
	{
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		
		// A null building returns before any request is made, and IsServerRequestBuild is left
		// untouched.
		if(kBuilding == null)
			return ;
		
		//----------------------------------------------------------------------------------
		send_proc = delegate(AsyncSocketBase.Recv_Process callback)
		{	
			// The request carries the table index, the cash price, the position, the mirror type
			// and a tutorial flag sent as byte 1 or 0.
			WD_ProtocolTown.CGS_CREATE_BUILDING_REQ protocol = WD_ProtocolTown.CGS_CREATE_BUILDING_REQ.CreateInstance();
			protocol.m_nBuildingIndex = kBuilding.TableIndex;
			protocol.m_nNeedCashPoint = CashPoint;
			protocol.m_kPos = Pos;
			protocol.m_eMirror = kBuilding.MirrorType;
			protocol.m_bIsTutorial = GlobalData.Instance.IsTutorialPlaying ? (byte)1 : (byte)0;
			
			if(Debug.isDebugBuild)
				MyLog.Log("protocol.m_nBuildingIndex " + protocol.m_nBuildingIndex);
				
			if(Debug.isDebugBuild)
				MyLog.Log("protocol.m_nNeedCashPoint " + protocol.m_nNeedCashPoint);
			
			if(Debug.isDebugBuild)
				MyLog.Log("protocol.m_eMirror " + protocol.m_eMirror);
			
			AsyncSocket.Instance.Send(protocol, callback);	
		};
		//----------------------------------------------------------------------------------		
		recv_proc = delegate(System.Object protocol)
		{
			var pa = protocol as Protocol;			
			
			if( pa.repository_id() == "WD_ProtocolTown.GCS_CREATE_BUILDING_ACK" )
			{
				// IsServerRequestBuild is cleared on ACK, on NAK and on socket error, so every
				// outcome releases it.
				IsServerRequestBuild = false;
				
				var receive = protocol as WD_ProtocolTown.GCS_CREATE_BUILDING_ACK;
				
				if(Debug.isDebugBuild)
					MyLog.Log("mm_dsn_ : "+receive.m_kBuildingInfo.m_nBuildingDBKey.ToString());				

				// The entity is removed before its DBKey changes and re-added after, so the
				// re-added entry carries the server-assigned key.
				EntityMaster.Instance.RemoveEntity(kBuilding);
				kBuilding.DBKey = receive.m_kBuildingInfo.m_nBuildingDBKey;
				EntityMaster.Instance.AddEntity(kBuilding);
				
				// 정착 튜토리얼
				ResidentShilia.CheckDeleteEventTutorial(ResidentShilia.RemoveTrigger.BUILD, kBuilding.TableIndex);		
				
				// 건물 짖기 X 클릭시 호출되는 측 CashUseOutBuilder() 에 들어오기 전에 건물 짖기 완료후
				// 로직에 의해 CloseWindow() 가 호출되어 건물 짖기 재화 사용 확인창이 닫히는 현상 있어서 처리
				CloseConvertCashUse();
				
				// 건설 시작. 서버 응답 받기전에 자원 사용했으면 헤임달에서 루비 부족에서 도와주세요하면 안됨. 로그 안남는 문제, 의도
				WD_Struct.UserDataInfo kUserInfo = UserDataManager.Instance.GetUserData();
				// GetUserData is called before SetMyCapital applies the server's point totals. The
				// asset log then records the new building's DBKey.
				UserDataManager.Instance.SetMyCapital(receive.m_kUserPoint, true);
				string log = "BuildingDBKey[" + receive.m_kBuildingInfo.m_nBuildingDBKey.ToString() + "]";
				PjwdLogUtility.AssetVariance(kUserInfo, NFreeLogAsset.AssetVarianceType.BuildingStageChange_Build_Start, log);
				
				// 마을에 건물 추가
				UserDataManager.Instance.AddMyBuildingList(receive.m_kBuildingInfo);
				
				// 위에서 건물설치되어 UI와 상관 없이 자원 변경되었으므로 보유 자원 재갱신 처리
				TownMaster.Instance.ReflashUserDataView();
				
				// 건물DBKey 설정
				DefaultBuilding defaultBuilding = kBuilding;
				if( defaultBuilding != null )
					defaultBuilding.DBKey = receive.m_kBuildingInfo.m_nBuildingDBKey;
				
				// 건설 시작 처리
				if( defaultBuilding != null ) {
					
					// 건물 건설중 타입으로 교체
					defaultBuilding.ChangeBottomType(BuildingBottom.BottomType.Normal);	
					
					// UI 와 건설 모드 끄기
					InvokeBuildingModeOff();
					// The builder returns to view mode and the build command bar is hidden, so
					// placement can't continue once the server has accepted the building.
					MainBuilder.SetViewMode();
					BuildCommandBar.SetActive(false);
					
					// 빌더 사용 건물 숫자 갱신
					TownMaster.Instance.ReflashUserDataView();
					
					// 건물 상태를 건설중으로 교체
					defaultBuilding.ChangeState(WD_Define.BUILDING_STATE.BS_BUILD);
					
					// 빌드 주기 시작		
					defaultBuilding.StartConstruction( TownBuffManager.GetBuildTime( defaultBuilding.GetBuildingInfo().CompleteSec ));
					
					// 알림(다비)
					MakeNPC_Dabi(defaultBuilding);
					
					// 보유 건물 스크립트를 추가
					TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Add(defaultBuilding);
					
					// 병영 건물 리스트에 추가
					if(defaultBuilding.Type == BUILDING_TYPE.BT_BARRACKS)
						TownMaster.Instance._BuildController.MyBarrackBuildingScripts.Add(defaultBuilding);
				}
			
				// 빌더 사용 건물 숫자 갱신(UserDataManager.Instance.MyBuildingList 갱신되서 다시 갱신해야됨)
				TownMaster.Instance.TownMenuView.SetBuilderCount();
				
				// 해당 건물 신축 예약 상품 있으면 체크 표시 갱신
				TownMaster.Instance._BuildController._BuildViewController.CheckNewBuilding();						

				// 로그용
				TBL.WD_Building.BuildingInfo.Values buildingTable = TableManager.GetBuildingInfo(kBuilding.TableIndex);
				// A missing table row only skips the logging below, because every state change has
				// already been made.
				if (buildingTable == null)
					return;
				TBL.WD_Building.BuildingBase.Values baseTable = TableManager.GetBuildingBase(buildingTable.BaseBuilding_Index);
				if (baseTable == null)
					return;
				// The logged amount is the table's ProduceGold, or 0 during the tutorial. For
				// example, a ProduceGold of 50 logs 50 outside the tutorial and 0 inside it.
				int getUnitAmount = buildingTable.ProduceGold;
				if (GlobalData.Instance.IsTutorialPlaying)
					getUnitAmount = 0;
				string isElimination = "0";
				if (baseTable.BuildingCategory == BUILDING_CATEGORY.BC_ELIMINATION.ToString())
					isElimination = "1";
				// Logs the amount, a 0, the cash paid, the table index and the server DBKey set
				// above.
				PjwdLogUtility.Building_Start (getUnitAmount, 0, CashPoint, kBuilding.TableIndex, kBuilding.DBKey);
			
			} else if( pa.repository_id() == "WD_ProtocolTown.GCS_CREATE_BUILDING_NAK" ) {
				
				IsServerRequestBuild = false;
				
				// The NAK's error code goes to DetectTownError under the "WD_ProtocolTown" label
				// when TownMaster exists.
				var receive = protocol as GCS_CREATE_BUILDING_NAK;
				
				// 건설 실패
				if(Debug.isDebugBuild)
					MyLog.Log(">>> NAK_ERROR: " + receive.m_wErrorCode);
					
				if( TownMaster.Instance != null)
					TownMaster.Instance.DetectTownError(receive.m_wErrorCode, "WD_ProtocolTown");
			}
		
		};
		//----------------------------------------------------------------------------------	
		error_proc = delegate(System.Exception error)
		{
			// A socket error only resets the flag; the placed building is left as it is.
			IsServerRequestBuild = false;
		};
		//----------------------------------------------------------------------------------
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	
	/// <summary>
	/// 건물 이동
	/// </summary>
	public void ReqMoveBuilding(long UserDBKey, DefaultBuilding kBuilding, NetFloatPos Pos)
	{
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		
		//----------------------------------------------------------------------------------
		send_proc = delegate(AsyncSocketBase.Recv_Process callback)
		{	
			WD_ProtocolTown.CGS_BUILDING_MOVE_REQ protocol = WD_ProtocolTown.CGS_BUILDING_MOVE_REQ.CreateInstance();
			
			if(Debug.isDebugBuild)
				MyLog.Log("kBuilding.DBKey : "+ kBuilding.DBKey.ToString() );
			
			// The move is keyed by the building's current DBKey, so it needs a key already
			// assigned by the server.
			protocol.m_nBuildingDBKey = kBuilding.DBKey;
			protocol.m_kPos = Pos;
			
			AsyncSocket.Instance.Send(protocol, callback);	
		};
		//----------------------------------------------------------------------------------		
		recv_proc = delegate(System.Object protocol)
		{
			var pa = protocol as Protocol;
			
			if( pa.repository_id() == "WD_ProtocolTown.GSC_BUILDING_MOVE_ACK" )
			{
				var receive = protocol as WD_ProtocolTown.GSC_BUILDING_MOVE_ACK;
				
				if(Debug.isDebugBuild)
					MyLog.Log("GSC_BUILDING_MOVE_ACK : " + receive.m_nBuildingDBKey.ToString() );
				
				// 초기 빌딩 정보 저장용
				if( TownMaster.Instance._BuildController != null && TownMaster.Instance._BuildController._selectedObstacle != null ) {
					// On ACK the selected obstacle's name, normalized position, scale and rotation
					// become the new OriginalBuildInfo baseline. The mirror is copied from
					// kBuilding only when the obstacle has a DefaultBuilding.
					TownMaster.Instance._BuildController.OriginalBuildInfo.PrefabName = TownMaster.Instance._BuildController._selectedObstacle.name;
					TownMaster.Instance._BuildController.OriginalBuildInfo.Position = _tileLayerHelper.WorldNormalize(TownMaster.Instance._BuildController._selectedObstacle.transform.position);
					TownMaster.Instance._BuildController.OriginalBuildInfo.Scale = TownMaster.Instance._BuildController._selectedObstacle.transform.localScale;
					TownMaster.Instance._BuildController.OriginalBuildInfo.Rotation = TownMaster.Instance._BuildController._selectedObstacle.transform.rotation;
					
					if(TownMaster.Instance._BuildController._selectedObstacle.GetComponent<DefaultBuilding>() != null)
						TownMaster.Instance._BuildController.OriginalBuildInfo.MirrorType = kBuilding.MirrorType;
				}
				
				// 마을 정보 갱신
				if(UserDataManager.Instance.MyBuildingList != null)
				{
					// Local building entries whose DBKey matches get the new position and mirror.
					// If no entry matches, the list is unchanged.
					foreach(BuildingInfo kBuildingInfo in UserDataManager.Instance.MyBuildingList.elementVector)
					{
						if(kBuildingInfo.m_nBuildingDBKey == kBuilding.DBKey)
						{
							kBuildingInfo.m_stPos = Pos;
							kBuildingInfo.m_eMirror = kBuilding.MirrorType;
						}
					}
				}
				
				// UI 과 건설 모드 끄기
				if(BuildCommandBar != null)
					BuildCommandBar.SetActive(false);
				
				// 마을 이동
				if(TownMaster.Instance != null )
					TownMaster.Instance.OnBuildingIcons();
				
			} else if( pa.repository_id() == "WD_ProtocolTown.GSC_BUILDING_MOVE_NAK" ) {
				
				// On NAK the moving building is restored before the error code is checked.
				var receive = protocol as GSC_BUILDING_MOVE_NAK;
				
				// 수정 실패
				if(Debug.isDebugBuild)
					MyLog.Log(">>> NAK_ERROR: " + receive.m_wErrorCode);
				
				// 움직이던 건물 원복
				RebuildUIViewController.Instance.RestoreMovingBuilding();
				
				// 건물 이동 - 실패/같은 위치
				if( receive.m_wErrorCode == (int)ERROR_CODE.SAME_POSITION ) {
					// 같은 위치면 별도 메시지 없음
				} else {
					// A SAME_POSITION code restores the building with no message; any other code
					// is reported through DetectTownError.
					if(TownMaster.Instance != null)
						TownMaster.Instance.DetectTownError(receive.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		};
		//----------------------------------------------------------------------------------
		error_proc = delegate(System.Exception error)
		{
			
		};
		//----------------------------------------------------------------------------------
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}

	/// <summary>
	/// 리플레이 보기
	/// </summary>
	public void ReqShowReplay( MessageBoxViewController kController, string szURL, long iBattleNumber )
	{
		// The loading window opens only when a controller is given; OnFailReplay closes it through
		// MessageBoxViewController.Instance.
		if( kController != null )
			kController.OpenLoadingWaitWindow();
		
		// Turn processing, arrangement, the event list and the turn data are all reset first, so
		// the replay starts from empty battle state.
		NetBattleData.Instance.EnableToProcessTurn = false;
		NetBattleData.Instance.StartArrange = false;
		NetBattleData.Instance.NetEventList.Clear();
		NetBattleData.Instance.ClearTurnDataList();
		
		// The replay is loaded by its battle number from the given URL.
		NetBattleData.Instance.PlayReplayData( iBattleNumber, szURL );
	}
	
	/// <summary>
	/// 리플레이 실패
	/// </summary>
	public void OnFailReplay()
	{
		// Without a message box instance neither the loading window nor the error box is handled.
		if( MessageBoxViewController.Instance == null )
			return;
		
		MessageBoxViewController.Instance.CloseLoadingWaitWindow();
		
		if( TownMaster.Instance != null )
			TownMaster.Instance.OnErrorMessageBox( TableManager.GetETCString( (int)ETC_TYPE.NO_REPLAY_DATA ) );
	}
}
