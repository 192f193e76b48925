/*
 * Sends the town's building requests to the game server and applies the replies: start an upgrade,
 * cancel an upgrade or a construction, remove an obstacle, move a building, finish work with cash,
 * and repair a gimmick building. Each method builds three delegates and hands them to
 * AsyncSocket.Instance.AsyncProcess: a send step that fills a request protocol and sends it with
 * the receive callback, a receive step that branches on repository_id into ACK or NAK handling,
 * and an error step. Four busy flags (IsServerRequestUpgrade, IsServerRequest,
 * IsServerRequestBuild, IsServerRequestRepair) each gate one request kind and are cleared by the
 * reply handlers. Every ACK handler except the move handler writes server resource totals into
 * UserDataManager and logs the change.
 */
using UnityEngine;
using System.Collections.Generic;
using WD_ProtocolTown;
using WD_Define;
using WD_Struct;
using TBL;
using System;
using ReaL;

public partial class TownMainViewController : GameViewController
{
	/// <summary>
	/// Starts a building upgrade. Before anything is sent, it rejects a call while an upgrade
	/// request is outstanding, rejects a repeat for the same building within one second, and checks
	/// locally that the player has the gold. CashPoint is sent to the server and later passed to
	/// the level-up log.
	/// </summary>
	public void			ReqUpgradeBuilding( System.Int64 UserDBKey, System.Int64 BuildingDBKey, DefaultBuilding DefaultBuildingScript, System.Int32 CashPoint )
	{
		// While an upgrade reply is pending, calls return here with no message. The ACK, NAK and
		// error handlers below clear the flag.
		if( IsServerRequestUpgrade == true )
		{
			return;
		}

		// The flag is set before the duplicate and resource checks. For that reason each early
		// return below clears it again; otherwise every later upgrade call would stop at the check
		// above.
		IsServerRequestUpgrade = true;

		// Time comes from Time.realtimeSinceStartup, so Time.timeScale does not affect it.
		// Example: building key 42 is requested at 10.0 s. A second call at 10.6 s gives 0.6 < 1.0
		// and is dropped. The dropped call does not update BeforeRequestTime, so a call at 11.2 s
		// is measured from 10.0 and goes through. A request for a different building key is never
		// dropped by this check.
		if( BeforeRequestBuildingDBKey == BuildingDBKey && Time.realtimeSinceStartup - BeforeRequestTime < 1.0f )
		{
			if(Debug.isDebugBuild)Debug.Log("중복 보냄....");
			IsServerRequestUpgrade = false;
			return;
		}
		BeforeRequestBuildingDBKey = BuildingDBKey;
		
		BeforeRequestTime = Time.realtimeSinceStartup;
		//
		int TempNextBuildingIndex = TableManager.GetBuildingInfo( DefaultBuildingScript.TableIndex ).NextBuilding_Index;
		// The price is read for the next-level building index, not the current one, and goes
		// through the buff-aware shop price. The mana requirement is fixed at zero.
		int TempNeedGold = (int) TownMaster.Instance.TownMenuView.NowBuff_GetBuildingShop_Gold( TempNextBuildingIndex );
		int TempNeedMana = 0;

		// If gold or mana is not usable, the player sees the table notice string and no network
		// traffic happens.
		if( DefenceBattleBoard.Instance.IsUsableGold( TempNeedGold ) != true ||
		    DefenceBattleBoard.Instance.IsUsableMana( TempNeedMana ) != true )
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString( 350001939 ) );
			IsServerRequestUpgrade = false;
			return;
		}
		//
		AsyncSocketBase.Send_Process SendProcess = null;
		
		AsyncSocketBase.Recv_Process RecvProcess = null;
		
		AsyncSocketBase.Error_Process ErrorProcess = null;
		
		// The send delegate receives a receive callback and passes it to Send together with the
		// filled request.
		SendProcess = new AsyncSocketBase.Send_Process( delegate( AsyncSocketBase.Recv_Process recv_proc )
		{
			WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ Protocol = null;
			
			Protocol = WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ.CreateInstance();
			
			Protocol.m_nBuildingDBKey = BuildingDBKey;
			
			Protocol.m_nNeedCashPoint = CashPoint;

			// The tutorial state goes to the server as byte 1 or 0.
			Protocol.m_bIsTutorial = GlobalData.Instance.IsTutorialPlaying? (byte)1 : (byte)0;
			
			if(Debug.isDebugBuild)Debug.Log( "결과 수신 요청(건물 업그레이드) 전송: BuildingDBKey= " + Protocol.m_nBuildingDBKey+" TutorialState : "+ Protocol.m_bIsTutorial );
			
			// Input is blocked just before the send. The ACK branch, the NAK branch and the error
			// delegate each start IEnumerator_UnLockInputBlock to release it.
			TownMaster.Instance.OnInputBlock();
			
			AsyncSocket.Instance.Send( Protocol, recv_proc );
		} );
		
		// Replies are told apart by their repository_id string. A reply with any other id leaves
		// the busy flag and the input block unchanged.
		RecvProcess = new AsyncSocketBase.Recv_Process( delegate( System.Object protocol )
		{
			ReaL.Protocol	recv_buff = (ReaL.Protocol) protocol;
			
			
			if( recv_buff.repository_id() == "WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK" )
			{
				WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK	recv_protocol = protocol as WD_ProtocolTown.GSC_BUILDING_UPGRADE_ACK;
				
				IsServerRequestUpgrade = false;

				if( Debug.isDebugBuild ) Debug.Log( "서버 응답 : " + recv_protocol );

				_BuildingLevelUpWindowView.CloseUpgradeNotice();

				// When the building script is missing, the handler only closes the upgrade notice
				// and unlocks input. Resource totals, logs and the push notice are skipped.
				if( DefaultBuildingScript == null )
				{
					StartCoroutine("IEnumerator_UnLockInputBlock");
					return;
				}
				
				if( Debug.isDebugBuild ) Debug.Log( "건물 업그레이드 요청" );
				
				// The server's remaining seconds drive the upgrade timer. The state is set to
				// BS_UPGRADE after StartUpgrade.
				DefaultBuildingScript.StartUpgrade( recv_protocol.m_nRemainSec );
				
				DefaultBuildingScript.BuildingState = BUILDING_STATE.BS_UPGRADE;

				if( MainBuilder.SelectedObstacle != null && MainBuilder.SelectedObstacle.GetComponent<CollectBuilding>() != null )
				{
					MainBuilder.SelectedObstacle.GetComponent<CollectBuilding>().ProductBehavior.OffResourceIcon();
				}

				// These reads must come before SetMyCapital replaces the local totals. The
				// differences give the amount spent. Example: local gold 5,000 and server total
				// 3,800 give GetGold = 1,200.
				int DefaultAfterGold = UserDataManager.Instance.GetGold(false);
				int DefaultAfterMana = UserDataManager.Instance.GetManaStone(false);

				int GetGold = DefaultAfterGold - recv_protocol.m_kUserPoint.m_nTotalGold;
				int GetMana = DefaultAfterMana - recv_protocol.m_kUserPoint.m_nTotalMana;

				// The user data is read before SetMyCapital applies the server totals and is
				// passed to AssetVariance with the upgrade-start type. Every logging ACK handler
				// in this file uses the same order.
				UserDataInfo TempLogData = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetMyCapital( recv_protocol.m_kUserPoint );

				string TempString = "BuildingDBKey[" + BuildingDBKey.ToString() + "]";
				PjwdLogUtility.AssetVariance(TempLogData,SolriTroLogAsset.AssetVarianceType.BuildingStageChange_Upgrade_Start,TempString);
				
				TownMaster.Instance.ReflashUserDataView();

				MakeNPC_Dabi( DefaultBuildingScript );

				TownMaster.Instance.TownMenuView.SetBuilderCount();

				// The tutorial trigger uses the next-level index from the table row, to match the
				// building being produced.
				TBL.WD_Building.BuildingInfo.Values BuildingInfoValues = TableManager.GetBuildingInfo( DefaultBuildingScript.TableIndex );

				if( BuildingInfoValues != null )
				{
					ResidentShilia.CheckDeleteEventTutorial( ResidentShilia.RemoveTrigger.BUILD, BuildingInfoValues.NextBuilding_Index, 0 );
				}

				// All building menus are closed first. Outside the tutorial, the building-type
				// menu then reopens on the upgraded building's transform.
				if( _GamePlayViewController != null )
				{
					_GamePlayViewController.OffAllBuildingMenu( true, true );

					if( GlobalData.Instance.IsTutorialPlaying == false )
					{
						_GamePlayViewController.OnMenuBuildingType( DefaultBuildingScript.transform, true );
					}
				}

				_InvokeCloseBuildUpgradeWindow( true, true );
				
				// Input is unlocked here, so the early returns further down do not leave it
				// blocked.
				StartCoroutine("IEnumerator_UnLockInputBlock");
				
				//건물 건설/업그레이드 상황을 알리는 푸쉬
				TBL.WD_Building.BuildingInfo.Values	cData = TableManager.GetBuildingInfo( DefaultBuildingScript.TableIndex );

				// The notice template gets %1 replaced with the next level. For example, table
				// level 3 becomes "4", and "-" is used when there is no table row. %2 is replaced
				// with the building name. The push is keyed by BuildingDBKey and delayed by the
				// remaining seconds. ReqCancelUpgradeBuilding cancels it with the same type and
				// key.
				string TempNoticeMessage = TableManager.GetETCString(350001694);
				if( cData != null )
					TempNoticeMessage	= TempNoticeMessage.Replace( "%1", (cData.BuildingLevel+1).ToString() );
				else
					TempNoticeMessage	= TempNoticeMessage.Replace( "%1", "-" );

				TempNoticeMessage = TempNoticeMessage.Replace( "%2", TableManager.GetBuildingNameForTableIndex(DefaultBuildingScript.TableIndex) );

				SolriTroSDKManager.Instance.SendPNSToMine(PushManager.PushType.BuildUpgrade, TempNoticeMessage, BuildingDBKey, recv_protocol.m_nRemainSec);

				CheckBuildingNotice();

				if (GlobalData.Instance.IsTutorialPlaying)
					MainTutorial.Instance.OnBuildingUpgradeStart(DefaultBuildingScript);

				// The level-up log is written only when both the building info row and its base
				// row exist. The base row is used only for this check.
				if (cData == null) return;

				TBL.WD_Building.BuildingBase.Values cBV = TableManager.GetBuildingBase(cData.BaseBuilding_Index);
				if (cBV == null) return;

				// GetGold and GetMana are the amounts spent, computed before the totals were
				// replaced.
				PjwdLogUtility.Building_LevelUp_Start(GetGold,GetMana,CashPoint,DefaultBuildingScript.TableIndex,BuildingDBKey );
			}
			else if( recv_buff.repository_id() == "WD_ProtocolTown.GSC_BUILDING_UPGRADE_NAK" )
			{
				// On a NAK the flag is cleared and input unlocked, and the error code is passed to
				// TownMaster for handling.
				IsServerRequestUpgrade = false;
				WD_ProtocolTown.GSC_BUILDING_UPGRADE_NAK	recv_protocol = protocol as WD_ProtocolTown.GSC_BUILDING_UPGRADE_NAK;
				
				if( Debug.isDebugBuild ) Debug.Log( "Protocol Error : Upgrade: Code = " +recv_protocol.m_wErrorCode + " AccountID = " + recv_protocol.m_nAccountID +" TR_ID = " + recv_protocol.m_nTransactionID);
				StartCoroutine("IEnumerator_UnLockInputBlock");

				if( TownMaster.Instance != null )
				{
					TownMaster.Instance.DetectTownError( recv_protocol.m_wErrorCode, "WD_ProtocolTown" );
				}
			}
		} );
		
		// A transport error clears the flag and unlocks input. The building state is left
		// unchanged.
		ErrorProcess = new AsyncSocketBase.Error_Process( delegate(System.Exception error)
		{
			IsServerRequestUpgrade = false;
			
			StartCoroutine("IEnumerator_UnLockInputBlock");
			
			Debug.Log( "비동기 응답 수신 오류" + error.Message );
		} );
		
		AsyncSocket.Instance.AsyncProcess( SendProcess, RecvProcess, ErrorProcess );
	}

	//
	public void			ReqCancelUpgradeBuilding( System.Int64 BuildingDBKey, DefaultBuilding DefaultBuildingScript, bool IsBuild )
	{
		// IsServerRequest is set only when the send delegate runs, not at this check. It is
		// cleared by the ACK, NAK and error handlers.
		if( IsServerRequest == true )
		{
			return;
		}

		AsyncSocketBase.Send_Process SendProcess = null;
		
		AsyncSocketBase.Recv_Process RecvProcess = null;
		
		AsyncSocketBase.Error_Process ErrorProcess = null;
		
		SendProcess = new AsyncSocketBase.Send_Process( delegate( AsyncSocketBase.Recv_Process recv_proc )
		{
			WD_ProtocolTown.CGS_CANCEL_BUILDING_REQ Protocol = null;
			
			Protocol = WD_ProtocolTown.CGS_CANCEL_BUILDING_REQ.CreateInstance();
			
			Protocol.m_nBuildingIdentity = BuildingDBKey;
			
			if(Debug.isDebugBuild)Debug.Log( "건설 요청 전송" + Protocol.repository_id());
			if(Debug.isDebugBuild)Debug.Log( "ReqCancelUpgradeBuilding= " + Protocol.m_nBuildingIdentity );
			IsServerRequest = true;
			
			AsyncSocket.Instance.Send( Protocol, recv_proc );
		} );
		
		RecvProcess = new AsyncSocketBase.Recv_Process( delegate( System.Object protocol )
		{
			ReaL.Protocol	recv_buff = (ReaL.Protocol) protocol;
			
			
			if( recv_buff.repository_id() == "WD_ProtocolTown.GSC_CANCEL_BUILDING_ACK" )
			{
				WD_ProtocolTown.GSC_CANCEL_BUILDING_ACK	recv_protocol = protocol as WD_ProtocolTown.GSC_CANCEL_BUILDING_ACK;
				
				if( Debug.isDebugBuild ) Debug.Log( "서버 응답 : " + recv_protocol );
				
				IsServerRequest = false;

				// These are refunds, computed as server total minus local total before
				// SetMyCapital runs. Example: local gold 3,800 and server total 5,000 give
				// TempGetGold = 1,200.
				int TempGetGold = recv_protocol.m_kUserPoint.m_nTotalGold - UserDataManager.Instance.GetGold( false );
				int TempGetMana = recv_protocol.m_kUserPoint.m_nTotalMana - UserDataManager.Instance.GetManaStone( false );

				// The scheduled upgrade push is cancelled before the null check, so it is
				// cancelled even when the building script is gone.
				SolriTroSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.BuildUpgrade, BuildingDBKey);
				// Without a script the handler returns before SetMyCapital. In that case the
				// server totals are not applied and the view is not refreshed.
				if( DefaultBuildingScript == null )
				{
					return;
				}
				
				// A building in BS_DESTROY keeps that state, so the effect loop below can tell the
				// two cases apart.
				if( DefaultBuildingScript.BuildingState != BUILDING_STATE.BS_DESTROY )
				{
					DefaultBuildingScript.BuildingState = BUILDING_STATE.BS_UPGRADE;
				}

				UserDataInfo TempLogData = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetMyCapital( recv_protocol.m_kUserPoint );
				
				string TempString = "BuildingDBKey[" + BuildingDBKey.ToString() + "]";
				PjwdLogUtility.AssetVariance(TempLogData,SolriTroLogAsset.AssetVarianceType.BuildingStageChange_Upgrade_Cancel,TempString);

				TownMaster.Instance.ReflashUserDataView();

				// Each construction effect whose FollowTarget points at
				// MainBuilder._selectedObstacle is matched. The match is made against the current
				// selection, not against DefaultBuildingScript. For a match, the progress bar is
				// hidden and the build is completed. A destroyed gimmick then goes back to its
				// destroyed look, and any other building goes back to idle. Finally the effect
				// object is destroyed.
				Transform[] FXObj = new Transform[BuildingConstructionEffects.transform.childCount];

				for (int i = 0; i < BuildingConstructionEffects.transform.childCount; ++i)
				{
					FXObj[i] = BuildingConstructionEffects.transform.GetChild(i);

					FollowTarget FXData = FXObj[i].GetComponent<FollowTarget>();

					if (FXData != null && FXData.TargetTransform == MainBuilder._selectedObstacle.transform)
					{
						DefaultBuildingScript.ConstructionBehavior._progressbarInst.SetActive(false);
						DefaultBuildingScript.ConstructionBehavior.CompleteBuildOK();

						if (DefaultBuildingScript.BuildingState == BUILDING_STATE.BS_DESTROY
						    )
						{
							GimmickBuilding TempDocu = DefaultBuildingScript as GimmickBuilding;

							if (TempDocu != null)
							{
								TempDocu.SetStateDestroy(true);
							}
						}
						else
						{
							DefaultBuildingScript.ChangeState(BUILDING_STATE.BS_IDLE);
						}
						// Unity's Destroy takes effect only after the current update, so
						// childCount and the indices stay valid for the rest of the loop.
						Destroy(FXObj[i].gameObject);
					}
				}
				// Cancelling a new construction also removes the building's data entry and its
				// script entry by DB key, destroys the selected obstacle object, and hides the
				// build guide panel.
				if (IsBuild == true)
				{
					BuildingInfo DeletBuidInfo = new BuildingInfo();
					bool IsDeleteTarget = false;

					// If several entries share the key, only the last one found is removed.
					// Removal waits until the loop has ended.
					foreach (var BuildingInfo in UserDataManager.Instance.MyBuildingList.elementVector)
					{
						if (BuildingInfo.m_nBuildingDBKey == BuildingDBKey)
						{
							DeletBuidInfo = BuildingInfo;
							IsDeleteTarget = true;
						}
					}
					if (IsDeleteTarget == true)
					{
						UserDataManager.Instance.MyBuildingList.elementVector.Remove(DeletBuidInfo);
					}

					DefaultBuilding DeletDefaultBuilding = null;
					bool IsDefultDelTarget = false;

					foreach (var Building in TownMaster.Instance._BuildController.MyDefaultBuildingScripts)
					{
						if (Building.DBKey == BuildingDBKey)
						{
							DeletDefaultBuilding = Building;
							IsDefultDelTarget = true;
						}
					}
					if (IsDefultDelTarget == true)
					{
						TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Remove(DeletDefaultBuilding);
					}
                    
					Destroy(TownMaster.Instance._BuildController._selectedObstacle);
					TownMaster.Instance._BuildController._BuildGuidePanel.gameObject.SetActive(false);
				}
				
				TownMaster.Instance.TownMenuView.SetBuilderCount();

				if( _GamePlayViewController != null )
				{
					_GamePlayViewController.OffAllBuildingMenu( true, true );
				}
				
				_InvokeCloseBuildUpgradeWindow( false, true );
				
				CloseCancelBuildingUpgradeWindow();
				CheckBuildingNotice();

				// The cancel log needs both the info row and the base row. If either is missing,
				// the handler returns after the UI work above.
				TBL.WD_Building.BuildingInfo.Values TempData = TableManager.GetBuildingInfo( DefaultBuildingScript.TableIndex );
				
				if( TempData == null )
				{
					// ERROR					
					return;
				}
				
				TBL.WD_Building.BuildingBase.Values TempData_base = TableManager.GetBuildingBase( TempData.BaseBuilding_Index );
				
				if( TempData_base == null )
				{
					// ERROR					
					return;
				}

				// The refunds are logged as positive amounts when the server total is higher than
				// the local one.
				PjwdLogUtility.Building_LevelUp_Cancel(TempGetGold,TempGetMana,DefaultBuildingScript.TableIndex,BuildingDBKey );

			}
			else if( recv_buff.repository_id() == "WD_ProtocolTown.GSC_CANCEL_BUILDING_NAK" )
			{
				WD_ProtocolTown.GSC_CANCEL_BUILDING_NAK	recv_protocol = protocol as WD_ProtocolTown.GSC_CANCEL_BUILDING_NAK;
				
				if( Debug.isDebugBuild ) Debug.Log( "서버 응답 : " + recv_protocol );
				
				// The NAK clears only the flag. Building state, windows and resources stay as they
				// were.
				IsServerRequest = false;
				
				if( TownMaster.Instance != null )
				{
					TownMaster.Instance.DetectTownError( recv_protocol.m_wErrorCode, "WD_ProtocolTown" );
				}
			}
			
		} );
		
		ErrorProcess = new AsyncSocketBase.Error_Process( delegate(System.Exception error)
		{
			// Unlike the upgrade path, a transport error here only clears the flag and logs.
			IsServerRequest = false;
			if(Debug.isDebugBuild)Debug.Log( "비동기 응답 수신 오류" + error.Message );
			
		} );
		AsyncSocket.Instance.AsyncProcess( SendProcess, RecvProcess, ErrorProcess );
	}

	
	//
	public void			ReqDestroyBuilding( System.Int64 UserDBKey, System.Int64 BuildingDBKey, DefaultBuilding DefaultBuildingScript )
	{
		// The table index for the destroy log is read now, while the building still stands.
		int DestroyTableIndex = ( DefaultBuildingScript != null ) ? DefaultBuildingScript.TableIndex : 0;

		// No busy flag guards this request, so repeated calls each send a request.
		AsyncSocketBase.Send_Process SendProcess = null;
		
		AsyncSocketBase.Recv_Process RecvProcess = null;
		
		AsyncSocketBase.Error_Process ErrorProcess = null;
		
		SendProcess = new AsyncSocketBase.Send_Process( delegate( AsyncSocketBase.Recv_Process recv_proc )
		{
			WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ Protocol = null;
			
			Protocol = WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ.CreateInstance();
			
			Protocol.m_nBuildingDBKey = BuildingDBKey;
			
			if(Debug.isDebugBuild)Debug.Log( "건물 제거 요청 전송: BuildingDBKey= " + Protocol.m_nBuildingDBKey );

			// Building menus and the selection circle are closed in the send step, before the
			// request goes out.
			_GamePlayViewController.OffAllBuildingMenu( true, true );
			_GamePlayViewController.OffSelectCircle();
			AsyncSocket.Instance.Send( Protocol, recv_proc );
		} );
		
		RecvProcess = new AsyncSocketBase.Recv_Process( delegate( System.Object protocol )
		{
			ReaL.Protocol	recv_buff = (ReaL.Protocol) protocol;
			
			
			if( recv_buff.repository_id() == "WD_ProtocolTown.GSC_DESTROY_BUILDING_ACK" )
			{
				WD_ProtocolTown.GSC_DESTROY_BUILDING_ACK	recv_protocol = protocol as WD_ProtocolTown.GSC_DESTROY_BUILDING_ACK;

				if( Debug.isDebugBuild ) Debug.Log( "서버 응답 : " + recv_protocol );

				// 파싱 이전에 사전데이터를 절단해낸다.
				int TempBeforeGetGold = UserDataManager.Instance.GetGold(false) - recv_protocol.kTotalPoint.m_nTotalGold;
				// TempBefore values are local minus server totals, the opposite sign of the
				// TempGet values below. Example: local gold 1,000 and server total 1,250 give
				// TempBeforeGetGold = -250 and TempGetGold = 250.
				int TempBeforeGetMana = UserDataManager.Instance.GetManaStone(false) - recv_protocol.kTotalPoint.m_nTotalMana;

				int TempGetGold = recv_protocol.kTotalPoint.m_nTotalGold - UserDataManager.Instance.GetGold(false);
				int TempGetMana = recv_protocol.kTotalPoint.m_nTotalMana - UserDataManager.Instance.GetManaStone(false);
				int TempGetSoul = recv_protocol.kTotalPoint.m_nTotalSoul - UserDataManager.Instance.GetSoul(false);
				// All four gains must be computed before the setters below overwrite the local
				// values.
				int TempGetCashPoint = recv_protocol.kTotalPoint.m_nTotalCashPoint - UserDataManager.Instance.GetCash();

				if( Debug.isDebugBuild ) Debug.Log("TempGetGold : " + TempGetGold);
				if( Debug.isDebugBuild ) Debug.Log("TempGetMana : " + TempGetMana);
				if( Debug.isDebugBuild ) Debug.Log("TempGetSoul : " + TempGetSoul);
				if( Debug.isDebugBuild ) Debug.Log("TempGetCashPoint : " + TempGetCashPoint);

				// 파싱을 한다.
				UserDataInfo TempLogData = UserDataManager.Instance.GetUserData();
				
				// The four totals are applied one by one, each with the second argument false,
				// rather than through SetMyCapital as in the upgrade paths.
				UserDataManager.Instance.SetGold(recv_protocol.kTotalPoint.m_nTotalGold,false);
				UserDataManager.Instance.SetManaStone(recv_protocol.kTotalPoint.m_nTotalMana,false);
				UserDataManager.Instance.SetSoul(recv_protocol.kTotalPoint.m_nTotalSoul,false);
				UserDataManager.Instance.SetCash(recv_protocol.kTotalPoint.m_nTotalCashPoint,false);
					
				string TempString = "BuildingDBKey[" + BuildingDBKey.ToString() + "]";
				PjwdLogUtility.AssetVariance(TempLogData,SolriTroLogAsset.AssetVarianceType.DestoryElimination,TempString);
					
				TownMaster.Instance.ReflashUserDataView();
				
				// The ObstacleDestroyer found under the building receives the four gains. If there
				// is no such component, only the totals change.
				if( DefaultBuildingScript != null )
				{
					ObstacleDestroyer DestroyData = DefaultBuildingScript.GetComponentInChildren<ObstacleDestroyer>();

					if( DestroyData != null )
					{
						DestroyData.ActionDestroyGetResource( TempGetGold, TempGetMana, TempGetSoul, TempGetCashPoint );
					}
				}

				// Each successful removal counts once toward the obstacle-removal quest condition.
				QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_OBSTACLEREMOVE_AMOUNT, 0, 1);

				// The log gets the gold and mana differences as local minus server, zeros in the
				// next two slots, then the soul and cash gains. It also gets the table index
				// captured before the request.
				PjwdLogUtility.Building_Destroy( TempBeforeGetGold, TempBeforeGetMana,0,0,TempGetSoul,TempGetCashPoint,DestroyTableIndex,BuildingDBKey );
			}
			else if( recv_buff.repository_id() == "WD_ProtocolTown.GSC_DESTROY_BUILDING_NAK" )
			{
				// A destroy NAK only reports the error code and logs nothing locally.
				WD_ProtocolTown.GSC_DESTROY_BUILDING_NAK	recv_protocol = protocol as WD_ProtocolTown.GSC_DESTROY_BUILDING_NAK;
				
				if( TownMaster.Instance != null )
				{
					TownMaster.Instance.DetectTownError( recv_protocol.m_wErrorCode, "WD_ProtocolTown" );
				}
			}
		} );
		
		ErrorProcess = new AsyncSocketBase.Error_Process( delegate(System.Exception error)
		{
			Debug.Log( "비동기 응답 수신 오류" + error.Message );
		} );
		
		AsyncSocket.Instance.AsyncProcess( SendProcess, RecvProcess, ErrorProcess );
	}
	
	//
	public void         ReqMoveObstacleBuilding( System.Int64 UserDBKey, System.Int64 BuildingDBKey, NetFloatPos Pos )
	{   

		// Moves a building to Pos. On ACK, local building data is updated only after the server
		// accepts the move.
		AsyncSocketBase.Send_Process SendProcess = null;
		
		AsyncSocketBase.Recv_Process RecvProcess = null;
		
		AsyncSocketBase.Error_Process ErrorProcess = null;
		
		SendProcess = new AsyncSocketBase.Send_Process( delegate( AsyncSocketBase.Recv_Process recv_proc )
		                                               {
			WD_ProtocolTown.CGS_BUILDING_MOVE_REQ Protocol = null;
			
			Protocol = WD_ProtocolTown.CGS_BUILDING_MOVE_REQ.CreateInstance();
			
			Protocol.m_nBuildingDBKey = BuildingDBKey;
			
			Protocol.m_kPos = Pos;
			
			if(Debug.isDebugBuild)Debug.Log( "건물 이동 요청 전송: BuildingDBKey= " + Protocol.m_nBuildingDBKey );
			
			if(Debug.isDebugBuild)Debug.Log( "건물 이동 요청 전송: Pos= " + Protocol.m_kPos.m_fPosX + " "  + Protocol.m_kPos.m_fPosY );
			
			AsyncSocket.Instance.Send( Protocol, recv_proc );
		} );
		
		RecvProcess = new AsyncSocketBase.Recv_Process( delegate( System.Object protocol )
		                                               {
			ReaL.Protocol   recv_buff = (ReaL.Protocol) protocol;
			
			
			if( recv_buff.repository_id() == "WD_ProtocolTown.GSC_BUILDING_MOVE_ACK" )
			{
				WD_ProtocolTown.GSC_BUILDING_MOVE_ACK   recv_protocol = protocol as WD_ProtocolTown.GSC_BUILDING_MOVE_ACK;
				
				if( Debug.isDebugBuild ) Debug.Log( "서버 응답 : " + recv_protocol );
				
				// The position is copied field by field into a new NetFloatPos before it is
				// written into the building entry.
				NetFloatPos TempNuFlt = new NetFloatPos();
				
				TempNuFlt.m_fPosX = Pos.m_fPosX;
				TempNuFlt.m_fPosY = Pos.m_fPosY;
				
				if( UserDataManager.Instance.MyBuildingList != null )
				{
					// Only the first entry with a matching key is updated: its state goes to idle,
					// it gets the new position, and it is rebuilt in the scene through
					// SettingLoadBuilding.
					foreach( BuildingInfo TempBuildingInfo in UserDataManager.Instance.MyBuildingList.elementVector )
					{
						
						if( TempBuildingInfo != null && TempBuildingInfo.m_nBuildingDBKey == BuildingDBKey )
						{
							TempBuildingInfo.m_eBuildingState = BUILDING_STATE.BS_IDLE;
							
							TempBuildingInfo.m_stPos.m_fPosX = TempNuFlt.m_fPosX;
							TempBuildingInfo.m_stPos.m_fPosY = TempNuFlt.m_fPosY;
							
							MainBuilder.SettingLoadBuilding( TempBuildingInfo, true );
							
							break;
						}
					}
				}
			}
			else if( recv_buff.repository_id() == "WD_ProtocolTown.GSC_BUILDING_MOVE_NAK" )
			{
				WD_ProtocolTown.GSC_BUILDING_MOVE_NAK   recv_protocol = protocol as WD_ProtocolTown.GSC_BUILDING_MOVE_NAK;
				
				if( Debug.isDebugBuild ) Debug.Log( "Protocol Error : Upgrade: Code = " +recv_protocol.m_wErrorCode + " AccountID = " + recv_protocol.m_nAccountID +" TR_ID = " + recv_protocol.m_nTransactionID);
				// 현재 이동 방법 실패, 여러가지 이유로 오작동할 수 있음.
				if( recv_protocol.m_wErrorCode == 17 ) // 현재 건물의 위치로는 이동할 수 없습니다.
				{
					if( Debug.isDebugBuild ) Debug.Log( "현재 건물의 위치로는 이동할 수 없습니다." );
				}
				else if( recv_protocol.m_wErrorCode == 2 ) // 수신 타임아웃 발생
				{
					ReqMoveObstacleBuilding( UserDBKey, BuildingDBKey, Pos );
				}
				else if( TownMaster.Instance != null )
				{
					TownMaster.Instance.DetectTownError( recv_protocol.m_wErrorCode, "WD_ProtocolTown" );
				}
				
			}
		} );
		
		// A transport error is only logged, and the building stays where the scene last placed it.
		ErrorProcess = new AsyncSocketBase.Error_Process( delegate(System.Exception error)
		                                                 {
			Debug.Log( "비동기 응답 수신 오류" + error.Message );
			
		} );
		
		
		AsyncSocket.Instance.AsyncProcess( SendProcess, RecvProcess, ErrorProcess );
		
	}

	//
	public static void		NowDisconnected( AsyncNetwork.DisconnectReason Reason )
	{
	}

	/// <summary>
	/// Finishes construction or upgrade work with cash. Calls are ignored while a cash request is
	/// pending, when the object or script is missing, or when the building is already idle.
	/// </summary>
	public void			ReqUseCashBuilding( System.Int64 UserDBKey, System.Int64 BuildingDBKey, System.Int32 CashValue, DefaultBuilding SelectDefaultBuildingScript, GameObject BuildingObj )
	{
		if( IsServerRequestBuild == true )
		{
			return;
		}

		if( BuildingObj == null || SelectDefaultBuildingScript == null || SelectDefaultBuildingScript.BuildingState == BUILDING_STATE.BS_IDLE )
		{
			return;
		}
		
		AsyncSocketBase.Send_Process SendProcess = null;
		
		AsyncSocketBase.Recv_Process RecvProcess = null;
		
		AsyncSocketBase.Error_Process ErrorProcess = null;
		
		SendProcess = new AsyncSocketBase.Send_Process( delegate( AsyncSocketBase.Recv_Process recv_proc )
		                                               {
			
			if(Debug.isDebugBuild)Debug.Log( "서버 요청" );
			// The busy flag is set in the send step and cleared by the ACK, NAK and error
			// handlers.
			IsServerRequestBuild = true;
			
			WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ Protocol = null;
			
			Protocol = WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ.CreateInstance();
			
			Protocol.m_nBuildingDBKey = BuildingDBKey;
			
			// During the tutorial the request sends zero cash and the tutorial flag, whatever
			// CashValue holds.
			if( GlobalData.Instance.IsTutorialPlaying == true )
			{
				Protocol.m_nUseCashPoint = 0;
				
				Protocol.m_bIsTutorial = 1;
			}
			else
			{
				Protocol.m_nUseCashPoint = CashValue;
				
				Protocol.m_bIsTutorial = 0;
			}
			
			AsyncSocket.Instance.Send( Protocol, recv_proc );
		} );
		
		RecvProcess = new AsyncSocketBase.Recv_Process( delegate( System.Object protocol )
		                                               {
			ReaL.Protocol	recv_buff = (ReaL.Protocol) protocol;
			
			
			if( recv_buff.repository_id() == "WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK" )
			{
				
				WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK	recv_protocol = protocol as WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK;

				IsServerRequestBuild = false;
				
				if( Debug.isDebugBuild ) Debug.Log( "서버 응답 : " + recv_protocol );

				UserDataInfo TempLogData = UserDataManager.Instance.GetUserData();
				
				string TempString = String.Empty;
				bool IsCashUpgrade = false;
				// UseCashType chooses the log path. 0 completes a construction, and 1 completes an
				// upgrade and writes the use-cash log. Any other value completes nothing and is
				// logged as a build start.
				switch( UseCashType )
				{
				case 0:
					IsCashUpgrade = false;
					SelectDefaultBuildingScript.ConstructionBehavior.CompletedConstruction( BuildingObj );
					break;
					
				case 1:
					IsCashUpgrade = true;
					SelectDefaultBuildingScript.ConstructionBehavior.CompletedConstruction( BuildingObj );

					PjwdLogUtility.Building_LevelUp_UseCash(BuildingDBKey,SelectDefaultBuildingScript.TableIndex,CashValue);	
					break;
				}
				
				// Only the cash total is taken from this reply.
				UserDataManager.Instance.SetCash(recv_protocol.m_nTotalCashPoint,false);

				if( IsCashUpgrade == false )
				{
					TempString = "BuildingDBKey[" + BuildingDBKey.ToString() + "]";
					PjwdLogUtility.AssetVariance(TempLogData,SolriTroLogAsset.AssetVarianceType.BuildingStageChange_Build_Start,TempString);
				}
				else
				{
					TempString = "BuildingDBKey[" + BuildingDBKey.ToString() + "]";
					PjwdLogUtility.AssetVariance(TempLogData,SolriTroLogAsset.AssetVarianceType.BuildingStageChange_Upgrade_Start,TempString);
				}

				UserDataSetting();
				
				// Each saved _Old selection, if present, is moved back into the live field and
				// then cleared. The same is done for the game-play view's selected script.
				if( MainBuilder._selectedObstacle_Old != null )
				{
					MainBuilder._selectedObstacle = MainBuilder._selectedObstacle_Old;
					
					MainBuilder._selectedObstacle_Old = null;
				}

				if( MainBuilder._SelectDefaultScript_Old != null )
				{
					MainBuilder._SelectDefaultScript = MainBuilder._SelectDefaultScript_Old;

					MainBuilder._SelectDefaultScript_Old = null;
				}
				
				if( _GamePlayViewController.SelectDefaultBuildingScript_Old != null )
				{
					_GamePlayViewController.SelectDefaultBuildingScript = _GamePlayViewController.SelectDefaultBuildingScript_Old;
					
					_GamePlayViewController.SelectDefaultBuildingScript_Old = null;
				}
				
				
				CloseUseCashWindow();
			}
			else if( recv_buff.repository_id() == "WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK" )
			{
				WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK	recv_protocol = protocol as WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK;
				
				IsServerRequestBuild = false;
				
				if( Debug.isDebugBuild ) Debug.Log( "서버 응답 : " + recv_protocol );

				// If the object or script is gone, or the building is in BS_BUILD, the NAK is only
				// logged and the error is not reported to TownMaster.
				if( BuildingObj == null || SelectDefaultBuildingScript == null || SelectDefaultBuildingScript.BuildingState == BUILDING_STATE.BS_BUILD )
				{
					if( Debug.isDebugBuild ) Debug.Log( "잘못된 명령 입니다." );
					return;
				}

				if( TownMaster.Instance != null )
				{
					TownMaster.Instance.DetectTownError( recv_protocol.m_wErrorCode, "WD_ProtocolShop" );
				}
			}
		} );
		
		// A transport error clears the flag. No window is closed.
		ErrorProcess = new AsyncSocketBase.Error_Process( delegate(System.Exception error)
		{
			IsServerRequestBuild = false;
			Debug.Log( "비동기 응답 수신 오류" + error.Message );
		} );
		AsyncSocket.Instance.AsyncProcess( SendProcess, RecvProcess, ErrorProcess );
	}

	/// <summary>
	/// Repairs one gimmick building. The cash choice comes from UseCashValue, which is cast to a
	/// byte in the request.
	/// </summary>
	public void			ReqRestoreBuilding( DefaultBuilding DefaultBuildingScript )
	{
		if( IsServerRequestRepair )
			return;

		AsyncSocketBase.Send_Process SendProcess = null;
		
		AsyncSocketBase.Recv_Process RecvProcess = null;
		
		AsyncSocketBase.Error_Process ErrorProcess = null;
		
		SendProcess = new AsyncSocketBase.Send_Process( delegate( AsyncSocketBase.Recv_Process recv_proc )
		                                               {
			WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ Protocol = null;
			
			Protocol = WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ.CreateInstance();
			
			// m_bAllRepair is 0 and a single building identity is sent, which matches the
			// RepairGimmick_One_Start log type used below.
			Protocol.m_bAllRepair = 0;
			Protocol.m_nBuildingIdentity = DefaultBuildingScript.DBKey;
			Protocol.m_bUseCashPoint = (byte)UseCashValue;

			if(Debug.isDebugBuild)Debug.Log( "서버 요청 : " + Protocol.repository_id() );
			if(Debug.isDebugBuild)Debug.Log( "m_nBuildingIdentity = " + Protocol.m_nBuildingIdentity );
			if(Debug.isDebugBuild)Debug.Log( "m_bAllRepair = " + Protocol.m_bAllRepair );
			// The repair flag is set only when the send step runs and is cleared by the ACK, NAK
			// and error handlers.
			IsServerRequestRepair = true;
			AsyncSocket.Instance.Send( Protocol, recv_proc );
		} );
		
		RecvProcess = new AsyncSocketBase.Recv_Process( delegate( System.Object protocol )
		                                               {
			ReaL.Protocol	recv_buff = (ReaL.Protocol) protocol;
			
			
			if( recv_buff.repository_id() == "WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK" )
			{
				WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK	recv_protocol = protocol as WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK;
				
				if( Debug.isDebugBuild ) Debug.Log( "서버 응답 : " + recv_protocol );

				// Only gimmick buildings return to idle, drop their destroyed state and create the
				// change-end object. The resource update and the logging below still run for any
				// building.
				if( DefaultBuildingScript as GimmickBuilding != null )
				{
					((DefaultBuildingScript as GimmickBuilding) as DefaultBuilding).BuildingState = BUILDING_STATE.BS_IDLE;

					GimmickBuilding TempDocu = DefaultBuildingScript as GimmickBuilding;
					if (TempDocu != null)
					{
						TempDocu.SetStateDestroy(false);
					}

					DefaultBuildingScript.CreateChangeEndObject();
				}

				UserDataInfo TempLogData = UserDataManager.Instance.GetUserData();
				// The server's point totals are applied through SetUserPoint. This happens after
				// the user data was read for the log.
				UserDataManager.Instance.SetUserPoint(recv_protocol.m_kUserPoint,false);
				
				string TempString = "BuildingDBKey[" + DefaultBuildingScript.DBKey.ToString() + "]";
				PjwdLogUtility.AssetVariance(TempLogData,SolriTroLogAsset.AssetVarianceType.RepairGimmick_One_Start,TempString);
				
				TownMaster.Instance.ReflashUserDataView();

				CloseGimmickRestoreWindow();

				CloseConvertCashUse();

				// This call passes four flags to OffAllBuildingMenu, where the other handlers pass
				// two.
				TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true, true, true);
				
				// The flag is cleared last in the ACK branch, after the windows and menus have
				// closed.
				IsServerRequestRepair = false;
			}
			else if( recv_buff.repository_id() == "WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK" )
			{
				WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK	recv_protocol = protocol as WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK;
				
				if( Debug.isDebugBuild ) Debug.Log( "서버 응답 : " + recv_protocol );
				
				IsServerRequestRepair = false;

				if( TownMaster.Instance != null )
				{
					TownMaster.Instance.DetectTownError( recv_protocol.m_wErrorCode, "WD_ProtocolTown" );
				}
			}
		} );
		
		ErrorProcess = new AsyncSocketBase.Error_Process( delegate(System.Exception error)
		                                                 {
			Debug.Log( "비동기 응답 수신 오류" + error.Message );
			
			// A transport error clears the flag after logging, so the repair can be requested
			// again.
			IsServerRequestRepair = false;
		} );
		
		AsyncSocket.Instance.AsyncProcess( SendProcess, RecvProcess, ErrorProcess );	
	}
}
