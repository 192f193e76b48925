/// <summary>
/// A soldier entry in a selection list, with lock, select and reservation overlays toggled by
/// paired On/Off methods. Each method does nothing when its overlay object is unassigned. OnLock
/// and OffLock also set the reason text and IsLock, so IsLock changes only when Obj_Lock exists.
/// While the reservation overlay is shown, the select button's message component is disabled, and
/// OffReservation enables it again. The tooltip, long-touch, level and population fields are public
/// references for other code to fill.
/// </summary>
public class AddSoldierListItemView : UnityEngine.MonoBehaviour
{
	public int SoldierIndex;

	public UISprite SoldierImage;

	public UnityEngine.GameObject NewObj;

	public UnityEngine.GameObject Obj_Lock;

	public UnityEngine.GameObject Obj_Select;

	public UnityEngine.GameObject Obj_Reservation;

	public UILabel Label_LockReason;

	public LongTouchDelegator Msg_LongTouchDelegator;

	public ToolTipDataView View_ToolTipData;

	public UIButtonMessage Msg_SelectBtn;

	public UISprite Spr_LvIcon;

	public UILabel Label_Level;

	public UILabel Label_Pop;

	public bool IsLock;

	public void OnLock(string Reason)
	{
		if (Obj_Lock != null)
		{
			Obj_Lock.SetActive(true);
			Label_LockReason.text = Reason;
			IsLock = true;
		}
	}

	public void OffLock()
	{
		if (Obj_Lock != null)
		{
			Obj_Lock.SetActive(false);
			Label_LockReason.text = string.Empty;
			IsLock = false;
		}
	}

	public void OnSelect()
	{
		if (Obj_Select != null)
		{
			Obj_Select.SetActive(true);
		}
	}

	public void OffSelect()
	{
		if (Obj_Select != null)
		{
			Obj_Select.SetActive(false);
		}
	}

	public void OnReservation()
	{
		if (Obj_Reservation != null)
		{
			Obj_Reservation.SetActive(true);
			Msg_SelectBtn.enabled = false;
		}
	}

	public void OffReservation()
	{
		if (Obj_Reservation != null)
		{
			Obj_Reservation.SetActive(false);
			Msg_SelectBtn.enabled = true;
		}
	}
}
