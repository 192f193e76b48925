using UnityEngine;
using System;
using BASE_DEFINE;
using WD_Define;
using TBL;
using ChestGame;
using LitJson;

using Tapjoy;
using Tapjoy.Android;


/// <summary>
/// @TownMaster 
/// 타운 씬에서 MainTownViewController를 대신해서 메인루틴 처리
/// </summary>
public partial class TownMaster : MonoBehaviour
{
	// 이벤트 캐쉬 아이템 타입 ( 현재는 정액제만 사용 )
	public enum EVENTCASHITEMTYPE
	{
		/// <summary>
		/// IT_MAX is the number of valid types and not itself a type.
		/// </summary>
		IT_PACKAGE_MONTHLY = 0,		// 월정액
		IT_MAX
	}

    // 타운내의 상태
    public enum TOWN_MODE
    {
        VIEW=0, // 보기
        BUILD, // 건설중
        REMODELING, // 개조중
    }

	// 링크 넘어갈 타운 씬의 위치
	public enum TOWN_LINK
	{
		LT_CUSTOM = 0,									// 커스텀
		LT_MENU_BATTLE,									// 전투		// 메뉴 타운으로
		LT_MENU_SHOP_HEROSHOP,							// 영웅상점
		LT_MENU_SHOP_GEMSHOP,							// 젬상점
		LT_GENERALSTORE_BUY,							// 상점
		LT_GEMREFINERY_MIX,								// 젬 정제소
		LT_GEMSHOP_PRODUCTION,							// 보석상
		LT_CHUBBYBIRDSNEST_PRODUCTION,					// 땅딸 비둘기 집
		LT_LANTERNFACTORY_PRODUCTION,					// 야등 공장
		LT_TREEOFLIFE_PRODUCTION,						// 생명의 나무
		LT_CANDLEFACTORY_PRODUCTION,					// 양초 공장
		LT_STARPOWDERSHOP_PRODUCTION,					// 별가루 상점
		LT_SPRITESFISHERY_PRODUCTION,					// 정령의 양어장
		LT_MAGICIANSHOUSE_PRODUCTION,					// 마법사의 집
		LT_PONDOFWAVE_PRODUCTION,						// 파도의 샘
		LT_MENU_LOBBY,									// 로비				// 메뉴 타운으로
		LT_MENU_BUILDING_NORMAL,						// 일반건물건설
		LT_MENU_BUILDING_BATTLE,						// 전투건물건설
		LT_MENU_BUILDING_GIMMICK,						// 기믹건물건설
		LT_MENU_BUILDING_PRODUCTION,					// 생산건물건설
		LT_STOREHOUSE_LEVELUP,							// 창고 업그레이드
		LT_BARRACK_PRODUCTION,							// 군부대
		LT_BLACKSMITH_SOLDIERLV,						// 영웅 레벨
		LT_BLACKSMITH_SOLDIERSKILLLV,					// 영웅 스킬
		LT_MAGICCORE_LEVELUP,							// 마법회로 팩토리
		LT_BOWTOWER_EQUI,								// 보우타워 장비 장착
		LT_BOWTOWER_LEVELUP,							// 보우타워 업그레이드
		LT_ARMYCAMP_LEVELUP,							// 야영지 업그레이드
		LT_CRYSTALTEMPLE_PRODUCTION,					// 수정의 신전
		LT_CITYHALL_LEVELUP,							// 시청 업그레이드
		LT_STOREHOUSE_INVENTORY,						// 창고 확장
		LT_GOLDMINE_LEVLEUP,							// 금광 업그레이드
		LT_MORTARTOWER_LEVELUP,							// 박격포 업그레이드
		LT_CRYSTALGUARDIAN_LEVELUP,						// 수정의 수호자 업그레이드
		LT_STATUEOFTERRARESS_LEVELUP,					// 대지의 여신상 업그레이드
		LT_BLACKSMITH_LEVELUP,							// 대장간 업그레이드
		LT_STARPOWDERSHOP_LEVELUP,						// 별가루 상점
		LT_CANNONTOWER_LEVELUP,							// 대포 업그레이드
		LT_SPRITESFISHERY_LEVELUP,						// 정령의 양어장
		LT_LIGHTNINGTOWER_LEVELUP,						// 번개포 업그래이드
		LT_TREEOFLIFE_LEVELUP,							// 생명의 나무
		LT_CANDLEFACTORY_LEVELUP,						// 양초 공장
		LT_MAGICIANSHOUSE_LEVELUP,						// 마법사의 집
		LT_MANASTONEMINE_LEVELUP,						// 마나석광 업그레이드
		LT_PONDOFWAVE_LEVELUP,							// 파도의 샘
		LT_CHUBBYBIRDSNEST_LEVELUP,						// 땅딸 비둘기 집
		LT_LANTERNFACTORY_LEVELUP,						// 야등 공장
		LT_GEMSHOP_LEVELUP,								// 젬상점
		LT_BARRACK_LEVELUP,								// 군부대 업그레이드
		LT_POOLOFSTICKNESS_LEVELUP,						// 찐득한 늪 업그레이드
		LT_SPIREOFFIRE_LEVELUP,							// 화염의 첨탑 업그레이드
		LT_STRANGEPLANT_LEVELUP,
		LT_OSSUARYOFSCARY_LEVELUP,						// 기괴한 유골단 업그레이드
		LT_STOREHOUSE_GEM,								// 창고 > 젬 항목
		LT_STOREHOUSE_OTHER,							// 창고 > 기타 항목
		LT_PRESENTBOX_CASH,								// 캐쉬선물함 이벤트
		LT_MENU_BATTLE_STAGE,							// 전투				// 메뉴 타운으로
		LT_THORNTRAP_LEVELUP,							// 가시함정 업그레이드
		LT_EXPLOSIONBOX_LEVELUP,						// 폭발함정 업그레이드
		LT_MENU_HEROMIX,								// 영웅조합

		/// <summary>
		/// LT_MAX counts the links; new entries go above it, and inserting anywhere but the end
		/// renumbers every later value.
		/// </summary>
		LT_MAX
	}


	/// <summary>
	///  부스트 상점 UI로 아이템 리스트 전송
	/// </summary>
	public void ReqBoobooMessageTownMaster()
	{
		/////////////////////////////////////////////
		// 클라이언트가 보내는 요청 프로토콜 설정
		AsyncSocketBase.Send_Process send_func = delegate(AsyncSocketBase.Recv_Process recv_proc)
			{
				WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ send_msg = WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ.CreateInstance();
				if (true == Debug.isDebugBuild)
				{
					ReaLDebug.Log("SEND get_item_shop_list_req, userId: " + UserDataManager.Instance.MyBaseInfo.m_nUserDBKey + ", total_count:" + send_msg.GetSize());
				}
				AsyncSocket.Instance.Send(send_msg, recv_proc);
			};
				
		/////////////////////////////////////////////
		// 서버에서 보낸 답변 프로토콜 설정
		AsyncSocketBase.Recv_Process recv_func = delegate(object protocol)
			{
				ReaL.Protocol request = (ReaL.Protocol)protocol;
				// Only the ACK is handled; any other reply, including a rejection, leaves the
				// stored shop data unchanged.
				if (request.repository_id() == "WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK")
				{
					if (true == Debug.isDebugBuild)
					{
						ReaLDebug.Log("RECEIVED GSC_OPEN_NPC_SHOP_ACK, userId: " + UserDataManager.Instance.MyBaseInfo.m_nUserDBKey + ", total_count:" + request.GetSize());
					}
					WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK recv_msg = request as WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK;

					// The shop list and remaining time are stored only when the user data
					// singleton exists; otherwise the reply is dropped.
					if ( null != UserDataManager.Instance )
					{
						UserDataManager.Instance.m_byOpenEventShop = recv_msg.m_byOpenEventShop;
						UserDataManager.Instance.MyNpcShopList	   = recv_msg.m_NpcShopList;
						// 서버시간을 기반으로 이벤트 상점의 남은시간을 계산
						System.DateTime kEndDate = new System.DateTime( recv_msg.m_kNPCShopCloseTime.m_Year , recv_msg.m_kNPCShopCloseTime.m_nMonth , recv_msg.m_kNPCShopCloseTime.m_Day , 
																		recv_msg.m_kNPCShopCloseTime.m_Hour , recv_msg.m_kNPCShopCloseTime.m_Minute , recv_msg.m_kNPCShopCloseTime.m_Second );

						// Remaining time is close time minus current server-based time; a close
						// time already passed gives a negative value, and the int cast truncates
						// fractional seconds (e.g. 90.7 s becomes 90).
						TimeSpan kSubTime = kEndDate - GlobalData.Instance.GetNowTime();
						UserDataManager.Instance.m_nRemainEventShopTime		= (int)kSubTime.TotalSeconds;
						UserDataManager.Instance.m_kNPCShopOpenTime			= recv_msg.m_kNPCShopOpenTime;
						UserDataManager.Instance.m_kNPCShopCloseTime		= recv_msg.m_kNPCShopCloseTime;

						// 클라이언트 시간 기록(서버에서 내려온 시간은 주기적으로 동기화)
						GlobalData.Instance.BoobooStarTime = (float)Time.realtimeSinceStartup;
					}
				}
			};
		
		/////////////////////////////////////////////
		// 에러 처리 프로토콜 설정
		AsyncSocketBase.Error_Process error_func = delegate(Exception error)
			{
				// Socket errors are caught here and ignored, so a failed request leaves previous
				// values in place without notice.
				Exception kE = error;
			};
		/////////////////////////////////////////////
	
		// 설정된 프로토콜 전송
		AsyncSocket.Instance.AsyncProcess(send_func, recv_func, error_func);
	}


	/// <summary>
	/// 아이템 요청 //
	/// </summary>
	public void ReqHeroAchievementList()
	{
		/////////////////////////////////////////////
		// 클라이언트가 보내는 요청 프로토콜 설정
		AsyncSocketBase.Send_Process send_func = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ send_msg = WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ.CreateInstance();
			if (true == Debug.isDebugBuild)
			{
				ReaLDebug.Log("SEND get_item_list_req, userId: " + UserDataManager.Instance.MyBaseInfo.m_nUserDBKey + ", total_count:" + send_msg.GetSize());
			}
			AsyncSocket.Instance.Send(send_msg, recv_proc);
		};
		
		/////////////////////////////////////////////
		// 서버에서 보낸 답변 프로토콜 설정
		AsyncSocketBase.Recv_Process recv_func = delegate(object protocol)
		{
			ReaL.Protocol request = (ReaL.Protocol)protocol;
			if (request.repository_id() == "WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK")
			{
				WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK recv_msg = request as WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_ACK;
				if (true == Debug.isDebugBuild)
				{
					ReaLDebug.Log("RECEIVED GSC_HERO_ACHIEVEMENT_LIST_ACK, userId: " + UserDataManager.Instance.MyBaseInfo.m_nUserDBKey + ", total_count:" + request.GetSize());
				}
	
				// The whole received list replaces the stored one, not merged with it.
				UserDataManager.Instance.MyHeroAchievementList = recv_msg.kList;
				

			}

			else if (request.repository_id() == "WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK")
			{
				WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK recv_msg = request as WD_ProtocolTown.GSC_HERO_ACHIEVEMENT_LIST_NAK;
				if (true == Debug.isDebugBuild)
				{
					ReaLDebug.Log("RECEIVED GSC_HERO_ACHIEVEMENT_LIST_NAK, userId: " + UserDataManager.Instance.MyBaseInfo.m_nUserDBKey + ", total_count:" + request.GetSize() + " nErrorCode:" + recv_msg.m_wErrorCode);
				}
				
				// 초기화 되어있지 않으면 에러 메세지 출력 안함 ( 생성되지 않는 버그 때문에 )
				if ( null != Instance )
				{
					Instance.DetectTownError(recv_msg.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		};
		
		/////////////////////////////////////////////
		// 에러 처리 프로토콜 설정
		AsyncSocketBase.Error_Process error_func = delegate(Exception error)
		{
			Exception kE = error;
		};
		
		/////////////////////////////////////////////
		
		// 설정된 프로토콜 전송
		AsyncSocket.Instance.AsyncProcess(send_func, recv_func, error_func);
	}


	/// <summary>
	/// 알림설정 변경
	/// </summary>
	public void SendNoticeOption()
	{
		/////////////////////////////////////////////
		// 클라이언트가 보내는 요청 프로토콜 설정
		AsyncSocketBase.Send_Process send_func = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ send_msg = WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ.CreateInstance();
			// Each setting is narrowed to a byte, so only values 0 to 255 survive unchanged.
			send_msg.m_byNoticsFlag = (byte)GlobalData.Instance.m_PlayerPrefs_Notice_EventNotice;
			send_msg.m_byTownFlag = (byte)GlobalData.Instance.m_PlayerPrefs_Notice_Town;
			send_msg.m_byBattleFlag = (byte)GlobalData.Instance.m_PlayerPrefs_Notice_Battle;

			AsyncSocket.Instance.Send(send_msg, recv_proc);
		};
		
		/////////////////////////////////////////////
		// 서버에서 보낸 답변 프로토콜 설정
		AsyncSocketBase.Recv_Process recv_func = delegate(object protocol)
		{
			ReaL.Protocol request = (ReaL.Protocol)protocol;
			if (request.repository_id() == "WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK")
			{
				WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK recv_msg = request as WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK;
				// This flag is set only on ACK; a NAK or socket error leaves it as it was.
				GlobalData.Instance.bSendNoticeOption = true;
			}

			else if (request.repository_id() == "WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_NAK")
			{
				WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_NAK recv_msg = request as WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_NAK;
				if (true == Debug.isDebugBuild)
				{
					ReaLDebug.Log("RECEIVED GSC_SET_NOTICE_NOTIFICATIONS_NAK, userId: " + UserDataManager.Instance.MyBaseInfo.m_nUserDBKey + ", total_count:" + request.GetSize() + " nErrorCode:" + recv_msg.m_wErrorCode);
				}
			}
		};
		
		/////////////////////////////////////////////
		// 에러 처리 프로토콜 설정
		AsyncSocketBase.Error_Process error_func = delegate(Exception error)
		{
			Exception kE = error;
		};
		/////////////////////////////////////////////
		
		// 설정된 프로토콜 전송
		AsyncSocket.Instance.AsyncProcess(send_func, recv_func, error_func);
	}

	/// <summary>
	/// 버프 남은시간 확인
	/// </summary>
	public void ReqRemainShieldTime()
	{
		/////////////////////////////////////////////
		// 클라이언트가 보내는 요청 프로토콜 설정
		AsyncSocketBase.Send_Process send_func = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolTown.CGS_PROTECT_BUFF_TIME_REQ send_msg = WD_ProtocolTown.CGS_PROTECT_BUFF_TIME_REQ.CreateInstance();
			if (true == Debug.isDebugBuild)
			{
				ReaLDebug.Log("SEND CGS_PROTECT_BUFF_TIME_REQ, userId: " + UserDataManager.Instance.MyBaseInfo.m_nUserDBKey + ", total_count:" + send_msg.GetSize());
			}
			AsyncSocket.Instance.Send(send_msg, recv_proc);
		};
		
		/////////////////////////////////////////////
		// 서버에서 보낸 답변 프로토콜 설정
		AsyncSocketBase.Recv_Process recv_func = delegate(object protocol)
		{
			ReaL.Protocol request = (ReaL.Protocol)protocol;
			if (request.repository_id() == "WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK")
			{
				WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK recv_msg = request as WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK;
				if (true == Debug.isDebugBuild)
				{
					ReaLDebug.Log("RECEIVED GSC_PROTECT_BUFF_TIME_ACK, userId: " + UserDataManager.Instance.MyBaseInfo.m_nUserDBKey + ", total_count:" + request.GetSize());
				}

				WD_Struct.BuffInfo temptType = new WD_Struct.BuffInfo();
				temptType.m_nBuffIndex = recv_msg.m_nBuffIndex;
				// The integer remaining seconds from the server are stored in a float field.
				temptType.m_fRemainSec = recv_msg.m_nBuffRemainSec;
				// Attack count and shield must be stored before CheckNowActiveShield reads them.
				UserDataManager.Instance.GetUserData().m_nShieldAttackCount = recv_msg.m_nShieldAttackCount;
				UserDataManager.Instance.MyShield = temptType;

				if ( null != Instance )
				{
					Instance.CheckNowActiveShield();
				}

				// 건축 건물 정보
				if ( recv_msg.kBuilderList != null )
				{
					// The old vector is cleared before the reference is replaced, so any other
					// holder of the old list also sees it emptied.
					UserDataManager.Instance.MyEventInfo.kList.elementVector.Clear();	// 남아있는걸 클리어하고 
					UserDataManager.Instance.MyEventInfo.kList = recv_msg.kBuilderList;

					if ( null != BuilderController.Instance )
					{
						BuilderController.Instance.ReLoad(recv_msg.kBuilderList);
					}

					// The builder count UI is refreshed only after the stored list has been
					// replaced, so it reads the new data.
					if ( null != Instance && null != Instance.TownMenuView ) 
					{
						Instance.TownMenuView.SetBuilderCount();
					}
				}
			}

			else if (request.repository_id() == "WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_NAK")
			{
				WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_NAK recv_msg = request as WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_NAK;
				if (true == Debug.isDebugBuild)
				{
					ReaLDebug.Log("RECEIVED GSC_PROTECT_BUFF_TIME_NAK, userId: " + UserDataManager.Instance.MyBaseInfo.m_nUserDBKey + ", total_count:" + request.GetSize() + " nErrorCode:" + recv_msg.m_wErrorCode);
				}
				
				// 초기화 되어있지 않으면 에러 메세지 출력 안함 ( 생성되지 않는 버그 때문에 )
				if ( null != Instance )
				{
					Instance.DetectTownError(recv_msg.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		};
		
		/////////////////////////////////////////////
		// 에러 처리 프로토콜 설정
		AsyncSocketBase.Error_Process error_func = delegate(Exception error)
		{
			Exception kE = error;
		};
		/////////////////////////////////////////////
		
		// 설정된 프로토콜 전송
		AsyncSocket.Instance.AsyncProcess(send_func, recv_func, error_func);
	}
	

}
