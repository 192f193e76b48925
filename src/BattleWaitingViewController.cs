/*
 * Runs the screen shown while waiting on a battle. Start picks the timer text and which controls
 * to show from GlobalData's battle-started flag, and caches the localized unit words. Update then
 * shows the remaining playable time every frame. Entering hides the pressed object and requests
 * turn data from tick 0. Going to town sends a battle-leave request, for attackers only, and its
 * acknowledgement starts a paged building-list fetch that ends by loading the Town scene. Instance
 * is a static handle set in Start and cleared on destroy or when entering battle.
 */
using System;
using UnityEngine;

public class BattleWaitingViewController : MonoBehaviour
{
	public UIImageButton BtnJoin;

	public UIImageButton BtnTown;

	public UILabel LabelNotJoin;

	public UILabel LabelTimer;

	/// <summary>
	/// Lets Update turn the buttons on and hide the not-joined label once, on the first frame the
	/// battle is seen as started; it then stays false.
	/// </summary>
	private bool IsFirst = true;

	public static BattleWaitingViewController Instance = null;

	private string szDay = string.Empty;

	private string szHour = string.Empty;

	private string szMinute = string.Empty;

	private string szSecond = string.Empty;

	private string szRemainText = string.Empty;

	private void Start()
	{
		Instance = this;
		if (GlobalData.Instance.IsBattleStarted)
		{
			this.LabelTimer.text = TableManager.GetETCString(350000097, eRegionCode.NONE);
			this.BtnJoin.gameObject.SetActive(true);
			this.BtnTown.gameObject.SetActive(true);
			this.LabelNotJoin.gameObject.SetActive(false);
		}
		else
		{
			this.LabelTimer.text = TableManager.GetETCString(350001752, eRegionCode.NONE);
			this.BtnJoin.gameObject.SetActive(false);
			this.BtnTown.gameObject.SetActive(false);
			this.LabelNotJoin.gameObject.SetActive(true);
		}
		// These unit words are read by SecondToViewTime, so the timer text relies on Start having
		// run first.
		this.szRemainText = TableManager.GetETCString(350000099, eRegionCode.NONE);
		this.szDay = TableManager.GetETCString(350000117, eRegionCode.NONE);
		this.szHour = TableManager.GetETCString(350000118, eRegionCode.NONE);
		this.szMinute = TableManager.GetETCString(350000119, eRegionCode.NONE);
		this.szSecond = TableManager.GetETCString(350000120, eRegionCode.NONE);
	}

	private void OnDestroy()
	{
		BattleWaitingViewController.Instance = null;
	}

	private void Update()
	{
		if (GlobalData.Instance.IsBattleStarted)
		{
			// Elapsed time is the stored value plus the real time passed since the
			// CheckElapsedTime stamp. For example, 100 stored plus 5 seconds since the stamp gives
			// 105, and with 300 playable seconds the label shows 195 remaining.
			float num = GlobalData.Instance.ElaspedTime;
			num += Time.realtimeSinceStartup - GlobalData.Instance.CheckElapsedTime;
			float num2 = NetBattleData.Instance.BattlePlayableSec - num;
			this.LabelTimer.text = this.szRemainText + " : " + this.SecondToViewTime(num2);
			if (this.IsFirst)
			{
				this.LabelNotJoin.gameObject.SetActive(false);
				this.BtnJoin.gameObject.SetActive(true);
				this.BtnTown.gameObject.SetActive(true);
				this.IsFirst = false;
			}
		}
	}

	public void InvokeEnterBattle(GameObject obj)
	{
		// Hides the object passed in, then asks the server for turn data from tick 0.
		obj.SetActive(false);
		this.RequestTurnDataList(0);
	}

	public void GoToTown()
	{
		this.ReqLeaveFromBattleField();
	}

	private void ReqLeaveFromBattleField()
	{
		// Only an attacker sends the leave request; for anyone else this does nothing.
		if (!NetBattleData.Instance.IsAttacker)
		{
			return;
		}
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		send_proc = new AsyncSocketBase.Send_Process((AsyncSocketBase.Recv_Process recv) =>
		{
			// IsReEnterBattle is set before the leave request goes out, and it is cleared only
			// after the last building-list page arrives.
			NetBattleData.Instance.IsReEnterBattle = true;
			WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ cbs_PVP_BATTLE_LEAVE_REQ = WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ.CreateInstance();
			AsyncSocket.Instance.Send(cbs_PVP_BATTLE_LEAVE_REQ, recv);
		});
		recv_proc = new AsyncSocketBase.Recv_Process((object protocol) =>
		{
			ReaL.Protocol protocol2 = (ReaL.Protocol)protocol;
			// On the leave acknowledgement, the building list is fetched again from its first page
			// for this user.
			if (protocol2.repository_id() == "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_ACK")
			{
				this.ReqBuildingList(UserDataManager.Instance.GetUserDBKey(), false);
			}
		});
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, null);
	}

	/// <summary>
	/// Fetches the building list in pages. The first call, with ReRequest false, replaces
	/// MyBuildingList, and each follow-up appends to it. A reply whose m_byContinue is 1 triggers
	/// another request with ReRequest true.
	/// </summary>
	public void ReqBuildingList(long UserDBKey, bool ReRequest = false)
	{
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process recv_error = null;
		send_proc = new AsyncSocketBase.Send_Process((AsyncSocketBase.Recv_Process recv) =>
		{
			WD_ProtocolTown.CGS_BUILDING_LIST_REQ cgs_BUILDING_LIST_REQ = WD_ProtocolTown.CGS_BUILDING_LIST_REQ.CreateInstance();
			if (ReRequest)
			{
				cgs_BUILDING_LIST_REQ.m_byContinue = 1;
			}
			else
			{
				cgs_BUILDING_LIST_REQ.m_byContinue = 0;
			}
			AsyncSocket.Instance.Send(cgs_BUILDING_LIST_REQ, recv);
		});
		recv_proc = new AsyncSocketBase.Recv_Process((object protocol) =>
		{
			ReaL.Protocol protocol2 = (ReaL.Protocol)protocol;
			if (protocol2.repository_id() == "WD_ProtocolTown.GSC_BUILDING_LIST_ACK")
			{
				WD_ProtocolTown.GSC_BUILDING_LIST_ACK gsc_BUILDING_LIST_ACK = protocol2 as WD_ProtocolTown.GSC_BUILDING_LIST_ACK;
				if (gsc_BUILDING_LIST_ACK != null)
				{
					// m_byContinue 1 means more pages follow, so this page is stored, the next one
					// is requested, and the handler returns before loading the scene. With three
					// pages, page one replaces, page two appends, and page three (continue 0)
					// appends and loads Town.
					if (gsc_BUILDING_LIST_ACK.m_byContinue == 1)
					{
						if (ReRequest)
						{
							foreach (WD_Struct.BuildingInfo item in gsc_BUILDING_LIST_ACK.m_UserBuildingList.elementVector)
							{
								UserDataManager.Instance.MyBuildingList.elementVector.Add(item);
							}
						}
						else
						{
							UserDataManager.Instance.MyBuildingList = null;
							UserDataManager.Instance.MyBuildingList = gsc_BUILDING_LIST_ACK.m_UserBuildingList;
						}
						this.ReqBuildingList(UserDBKey, true);
						return;
					}
					if (ReRequest)
					{
						foreach (WD_Struct.BuildingInfo item in gsc_BUILDING_LIST_ACK.m_UserBuildingList.elementVector)
						{
							UserDataManager.Instance.MyBuildingList.elementVector.Add(item);
						}
					}
					else
					{
						UserDataManager.Instance.MyBuildingList = null;
						UserDataManager.Instance.MyBuildingList = gsc_BUILDING_LIST_ACK.m_UserBuildingList;
					}
					// Last page stored: clear the re-enter flag and load the Town scene with the
					// go-to-town loading type.
					NetBattleData.Instance.IsReEnterBattle = false;
					LevelLoadManager.SceneType = LoadingSceneType.Loading_GoToTown;
					LevelLoadManager.LoadLevel("Town");
				}
			}
			// A NAK error code is handed to TownMaster's error handler only when a TownMaster
			// instance exists.
			if (protocol2.repository_id() == "WD_ProtocolTown.GSC_BUILDING_LIST_NAK")
			{
				WD_ProtocolTown.GSC_BUILDING_LIST_NAK gsc_BUILDING_LIST_NAK = protocol2 as WD_ProtocolTown.GSC_BUILDING_LIST_NAK;
				if (TownMaster.Instance != null)
				{
					TownMaster.Instance.DetectTownError(gsc_BUILDING_LIST_NAK.m_wErrorCode, "WD_ProtocolTown");
				}
			}
		});
		recv_error = new AsyncSocketBase.Error_Process((Exception error) =>
		{
		});
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, recv_error);
	}

	private void RequestTurnDataList(int iTickNum)
	{
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Error_Process recv_error = null;
		send_proc = new AsyncSocketBase.Send_Process((AsyncSocketBase.Recv_Process recv) =>
		{
			// Before sending, this marks the player as not the attacker, blocks turn processing,
			// flags re-entry and clears Instance. The request carries the given tick, and no
			// receive handler is passed to AsyncProcess.
			NetBattleData.Instance.IsAttacker = false;
			NetBattleData.Instance.EnableToProcessTurn = false;
			NetBattleData.Instance.IsReEnterBattle = true;
			BattleWaitingViewController.Instance = null;
			WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ cbs_PVP_TURN_DATA_LIST_REQ = WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ.CreateInstance();
			cbs_PVP_TURN_DATA_LIST_REQ.m_nTickTime = iTickNum;
			AsyncSocket.Instance.Send(cbs_PVP_TURN_DATA_LIST_REQ, recv);
		});
		recv_error = new AsyncSocketBase.Error_Process((Exception error) =>
		{
		});
		AsyncSocket.Instance.AsyncProcess(send_proc, null, recv_error);
	}

	/// <summary>
	/// Truncates to whole seconds and shows the two largest units, each followed by its cached
	/// word. For example, 90061 gives 1 day 1 hour, 3725 gives 1 hour 2 minutes, 125 gives 2
	/// minutes 5 seconds, and 45 gives 45 seconds.
	/// </summary>
	private string SecondToViewTime(float Second)
	{
		string result = string.Empty;
		int num = (int)Second;
		if (num / 86400 >= 1)
		{
			result = (num / 86400).ToString().PadLeft(1, ' ') + this.szDay + " " + (num % 86400 / 3600).ToString().PadLeft(1, ' ') + this.szHour;
		}
		else if (num / 3600 >= 1)
		{
			result = (num / 3600).ToString().PadLeft(1, ' ') + this.szHour + " " + (num % 3600 / 60).ToString().PadLeft(1, ' ') + this.szMinute;
		}
		else if (num / 60 >= 1)
		{
			result = (num % 3600 / 60).ToString().PadLeft(1, ' ') + this.szMinute + " " + (num % 3600 % 60).ToString().PadLeft(1, ' ') + this.szSecond;
		}
		else
		{
			result = num.ToString() + this.szSecond;
		}
		return result;
	}
}
