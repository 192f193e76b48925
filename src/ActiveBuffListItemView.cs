/*
 * A list row that shows one active buff's icon and a live countdown, and removes itself when the
 * countdown ends. SettingView works out the seconds left once. For the cash buff it measures
 * against the booster end date; for other buffs it counts to the event's end hour on GlobalData's
 * current day. Update then subtracts real elapsed time each frame. At zero, it removes the buff's
 * entries from MyTimeEventList, sends "UpdateList" to the owner object, asks BuffController to
 * recheck, and destroys the row.
 */
using System;
using WD_Struct;

public class ActiveBuffListItemView : UnityEngine.MonoBehaviour
{
	public bool IsCashBuff;

	public TimeEventInfo TimeEventInfo;

	public UISprite Spr_BuffImg;

	public UISprite Spr_BG;

	public UILabel Label_RemainTime;

	public UnityEngine.GameObject Obj_SendMsg;

	public UIButtonMessage Msg_SelectBuff;

	public UnityEngine.GameObject Obj_RemainTime;

	public UnityEngine.GameObject Obj_Selected;

	/// <summary>
	/// IsStart is true only while a positive countdown is running; Update does nothing while it is
	/// false.
	/// </summary>
	private bool IsStart;

	private float RemainTime;

	private float RealRemainTime;

	private float StartTime;

	private void Update()
	{
		if (!IsStart)
		{
			return;
		}
		// Elapsed time uses realtimeSinceStartup since SettingView, so Time.timeScale does not
		// slow the countdown.
		RealRemainTime = RemainTime - (UnityEngine.Time.realtimeSinceStartup - StartTime);
		Label_RemainTime.text = TownMaster.Instance.SecondToViewTime(RealRemainTime);
		if (!(RealRemainTime <= 0f))
		{
			return;
		}
		// Clearing the flag first makes the expiry handling below run only once.
		IsStart = false;
		// Walks backwards so removals do not shift entries not yet visited; every entry with this
		// buff index is removed, not only one.
		for (int num = UserDataManager.Instance.MyTimeEventList.elementVector.Count - 1; num >= 0; num--)
		{
			if (UserDataManager.Instance.MyTimeEventList.elementVector[num].m_nBuffIndex == TimeEventInfo.m_nBuffIndex)
			{
				UserDataManager.Instance.MyTimeEventList.elementVector.Remove(UserDataManager.Instance.MyTimeEventList.elementVector[num]);
			}
		}
		if (Obj_SendMsg != null)
		{
			Obj_SendMsg.SendMessage("UpdateList");
		}
		if (TownMaster.Instance._BuffController != null)
		{
			TownMaster.Instance._BuffController.CheckActiveBuff();
		}
		// The row is destroyed in the same frame, after the owner and BuffController have been
		// told.
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}

	public void SettingView(TimeEventInfo _TimeEventInfo, UnityEngine.GameObject MsgObj)
	{
		TimeEventInfo = _TimeEventInfo;
		Obj_SendMsg = MsgObj;
		Msg_SelectBuff.target = MsgObj;
		TBL.WD_Buff.BuffBase.Values buffBase = TableManager.GetBuffBase(_TimeEventInfo.m_nBuffIndex);
		if (buffBase == null)
		{
			return;
		}
		TownMaster.Instance.SetSpriteImage(ref Spr_BuffImg, buffBase.SpriteName, buffBase.AtlasName);
		if (_TimeEventInfo.eEventType == WD_Define.TIME_EVENT_TYPE.TET_NONE)
		{
			// The cash buff (stored by BuffController with TET_NONE) counts down to the stored
			// booster end date against the device clock (DateTime.Now), not GlobalData's clock.
			DateTime dateTime = new DateTime(UserDataManager.Instance.BoosterEndDate.m_Year, UserDataManager.Instance.BoosterEndDate.m_nMonth, UserDataManager.Instance.BoosterEndDate.m_Day, UserDataManager.Instance.BoosterEndDate.m_Hour, UserDataManager.Instance.BoosterEndDate.m_Minute, UserDataManager.Instance.BoosterEndDate.m_Second);
			TimeSpan timeSpan = dateTime - DateTime.Now;
			RemainTime = (float)timeSpan.TotalSeconds;
		}
		else
		{
			// Example: end hour 18 with the current time 17:30:15 gives 64800 − (61200 + 1800 +
			// 15) = 1785 seconds.
			float num = (float)_TimeEventInfo.m_byEndHour * 60f * 60f;
			float num2 = (float)GlobalData.Instance.GetNowTime().TimeOfDay.Hours * 60f * 60f;
			float num3 = (float)GlobalData.Instance.GetNowTime().Minute * 60f;
			float num4 = (float)GlobalData.Instance.GetNowTime().Second;
			RemainTime = num - (num2 + num3 + num4);
		}
		// A remainder of zero or less is clamped to 0 and no countdown starts, so Update never
		// runs the expiry cleanup for this row.
		if (RemainTime > 0f)
		{
			StartTime = UnityEngine.Time.realtimeSinceStartup;
			IsStart = true;
		}
		else
		{
			RemainTime = 0f;
			IsStart = false;
		}
		Label_RemainTime.text = TownMaster.Instance.SecondToViewTime(RemainTime);
		// Selection and remaining-time overlays start hidden until OnSelected is called.
		OffSelected();
	}

	public void OnSelected()
	{
		if (Obj_Selected != null)
		{
			Obj_Selected.SetActive(true);
		}
		if (Obj_RemainTime != null)
		{
			Obj_RemainTime.SetActive(true);
		}
	}

	public void OffSelected()
	{
		if (Obj_Selected != null)
		{
			Obj_Selected.SetActive(false);
		}
		if (Obj_RemainTime != null)
		{
			Obj_RemainTime.SetActive(false);
		}
	}
}
