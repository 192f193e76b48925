using UnityEngine;

using LitJson;

using System;

#if (Reign_Use_Localization)
using UnityEngine.UI;
#endif

public partial class TownMainViewController : GameViewController
{
	
	public void ReqRestoreAllBuilding()
	{
		if(IsServerRequestRepair) return;
		//복구 프로토콜 보낸다.
		AsyncSocketBase.Send_Process _send_proc = null;
		AsyncSocketBase.Recv_Process _recv_proc = null;
		AsyncSocketBase.Error_Process _error_proc = null;
		
		WD_Struct.NetFloatPos tempPos = new WD_Struct.NetFloatPos();        
		_send_proc = new AsyncSocketBase.Send_Process(
			
			delegate( AsyncSocketBase.Recv_Process recv_proc )
			{
				WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ sendData = WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ.CreateInstance();
				sendData.m_bAllRepair = 1;
				sendData.m_bUseCashPoint = (byte)UseCashValue;
				if(Debug.isDebugBuild)Debug.Log("WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ is :" + sendData.m_bAllRepair );
				if(Debug.isDebugBuild)Debug.Log("WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ is :" + sendData.m_bUseCashPoint );
				IsServerRequestRepair = true;
				AsyncSocket.Instance.Send( sendData, recv_proc );
			}
		);
		
		
		_recv_proc = new AsyncSocketBase.Recv_Process(
			
			delegate( System.Object protocol )
			{
				ReaL.Protocol tempPro = ( ReaL.Protocol )protocol;
				
				if( tempPro.repository_id() == "WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK" )
				{
					WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK recvData = tempPro as WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK;
					if(Debug.isDebugBuild)Debug.Log("WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK is :" + recvData.m_bResult );
					
					IsServerRequestRepair = false;

					WD_Struct.UserDataInfo nAssetVarianceLogPreUserData = UserDataManager.Instance.GetUserData();
					UserDataManager.Instance.SetUserPoint(recvData.m_kUserPoint, false);
					PjwdLogUtility.AssetVariance(nAssetVarianceLogPreUserData, NFreeLogAsset.AssetVarianceType.RepairGimmick_All_Start, string.Empty);
                    
					// 잘못된 구조이므로, 여기서 UI 조정하지 말고, 건물이 있는 클래스에서 조정해야한다. 
					TownMaster.Instance.ReflashUserDataView();

					//복구후 처리
					if(TownMaster.Instance._BuildController.MyDefaultBuildingScripts != null)
					{
						for(int i = 0 ; i < TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Count ; i++ )
						{
							if(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i] == null) continue;
							if(TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].BuildingState == WD_Define.BUILDING_STATE.BS_DESTROY
                               && TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i] as GimmickBuilding )
							{
								( TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i] as GimmickBuilding ).BuildingState = WD_Define.BUILDING_STATE.BS_IDLE;
								
								GimmickBuilding t = TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i] as GimmickBuilding;
								if (t != null)
								{
									t.SetStateDestroy(false);
								}

								TownMaster.Instance._BuildController.MyDefaultBuildingScripts[i].CreateChangeEndObject();
							}
						}
					}


					CloseGimmickRestoreWindow();
					CloseConvertCashUse();
					TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu( true, true, true, true );
				}
				
				if( tempPro.repository_id() == "WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK" )
				{
					WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK recvData = tempPro as WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK;
					IsServerRequestRepair = false;
					if(TownMaster.Instance != null) 
					{
						TownMaster.Instance.DetectTownError( recvData.m_wErrorCode, "WD_ProtocolTown" );
					}
				}
			}
		);		
		_error_proc = new AsyncSocketBase.Error_Process(
			
			delegate( Exception error )
			{
				Exception temp = error;
				IsServerRequestRepair = false;
			}
		);		
		AsyncSocket.Instance.AsyncProcess( _send_proc, _recv_proc, _error_proc );
	}
	
	private void ReqFriendList()
	{
		AsyncSocketBase.Send_Process _send_proc = null;
		AsyncSocketBase.Recv_Process _recv_proc = null;
		AsyncSocketBase.Error_Process _error_proc = null;
		
		WD_Struct.NetFloatPos tempPos = new WD_Struct.NetFloatPos();        
		_send_proc = new AsyncSocketBase.Send_Process(
			
			
			delegate( AsyncSocketBase.Recv_Process recv_proc )
			{	
				WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ sendData = WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ.CreateInstance();
				AsyncSocket.Instance.Send( sendData, recv_proc );
			}
		);		
		
		
		_recv_proc = new AsyncSocketBase.Recv_Process(
			
			delegate( System.Object protocol )
			{
				ReaL.Protocol tempPro = ( ReaL.Protocol )protocol;
				
				if( tempPro.repository_id() == "WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK" )
				{
					WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK recvData = tempPro as WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK;
					
					
					UserDataManager.Instance.MyFriendList = recvData.m_FriendList;
				}
				
				if( tempPro.repository_id() == "WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK" )
				{
					WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK recvData = tempPro as WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK;
					if(TownMaster.Instance != null) 
					{
						TownMaster.Instance.DetectTownError( recvData.m_wErrorCode, "WD_ProtocolCommunity" );
					}
				}
			}
		);		
		_error_proc = new AsyncSocketBase.Error_Process(
			
			delegate( Exception error )
			{
				Exception temp = error;
			}
		);		
		AsyncSocket.Instance.AsyncProcess( _send_proc, _recv_proc, _error_proc );
	}

	public void ClearNewObstacle()
	{
		if(newObstacleObject == null) return;
		UnityEngine.Object.Destroy(newObstacleObject);
	}


	public enum BaseMenuType
	{
		BuildingInfo,
		BuildingLevelUp,
		SoldierInfo,
		ItemInfo,
		HeroLobby,
		TownMenu,
		Max
	}



	public enum ViewType
	{
		Main, 			// View 기본 클래스
		TownMenu,		// 메뉴창
		Popup,			// 팝업
		Build,			// 건물
		Storage,        // 창고
		BT_WHOLESALE_SHOP, //도매상
		BT_ProductItem, //생산품창고
		Shop,           // 상점
		Gameplay,		// 게임플레이
		Setting,		// 설정
		BT_STOREHOUSE,	// 창고
		Hero,			// 아바타
		BT_GUARDIAN,	//수인
		BT_BARRACK,		//훈련소  군주의 거울
		Search,			// 검색
		BT_HERO_SHOP,				// 제온의 자판기
		BT_HALLOFHERO,			// 명예의 전당
		BT_HeroDecomposition,	//제물의 제단
		BT_BLACKSMITH,	//대장간
		BT_CRYSTALASSOCIATION, //결정조합소
		BT_EXCHANGE,	//교환소
		BT_MessageBox,	//메시지 박스로 데이터 받아서 답장보내기.
		BT_Guild, //연맹 건물
		BT_STATUE,	//조각상건물
		Quest, 		//퀘스트
		Challenge,  //도전의 탑
		SoldierMenu, //부대 창닫기
		Help, //도움말
		UserMenu, //유저창 
		BT_WarehouseUpgrade, //창고레벨업 UI
		ZenShop, 	// 제온상점
		BT_LIBRARY,	// 서고
		BT_Friend,	// 친구
		BT_Keeper,	// 지킴이
		BT_PresentBox,	// 선물상자
		BT_ALTAR, //제단
		BT_GemSetting,
		BT_GemMix,	// 결정석 세공소
		BT_Attendance, // 출석 이벤트
		Mission, //건물 미션 보상창
		Ranking, //랭킹
		BoobooShop, //부부 교환 상점
		SpecialTeam, 
		DefenceBattle,
		MiniGame, 
		EventMenu,
		ActiveBuffMenu,
		TargetAttack,
		BuilderShop,
		MAX,
	}
	
}
