/*
 * Row view for a buff product list. It holds the buff's identifiers and UI references, and shows
 * or hides a lock overlay that turns selection off or on.
 */
using UnityEngine;

public class BuffProductListItemView : MonoBehaviour {
	
	#region #### Init Setting DATA
	public int BuffIndex = 0;
	public int BuffNumber = 0;
	public string Category = "";
	private bool IsSelect = false;
	#endregion
	
	#region #### UI Object ####
	public UIButtonMessage BtnMsg;
	public UIButtonMessage BtnInfoMsg;
	
	public UISprite BuffImage;
	public UILabel Label_BuffName;
	public UILabel Label_BuffMakeTime;
	public UILabel Label_PriceGold;
	public UILabel Label_PriceManaStone;
	#endregion
	
	#region #### Lock ####
	public GameObject Obj_Lock;
	public UILabel Label_LockDec;
	
	/// <summary>
	/// Does nothing when Obj_Lock is unassigned. Otherwise it shows Reason, disables the select
	/// message and turns the name and time labels grey.
	/// </summary>
	public void OnLock(string Reason)
	{
		if(Obj_Lock != null)
		{
			Label_LockDec.text = Reason;
			Obj_Lock.SetActive(true);
			
			// Select 버튼 기능 막기
			BtnMsg.enabled = false;
			
			// Label 색상 변경
			Label_BuffName.color = Color.gray;
			Label_BuffMakeTime.color = Color.gray;
		}
	}
	
	/// <summary>
	/// Reverses OnLock: clears the text, re-enables selection and restores white labels. It also
	/// does nothing without Obj_Lock.
	/// </summary>
	public void OffLock()
	{
		if(Obj_Lock != null)
		{
			Label_LockDec.text = "";
			Obj_Lock.SetActive(false);
			
			// Select 버튼 기능 풀기
			BtnMsg.enabled = true;
			
			// Label 색상 변경
			Label_BuffName.color = Color.white;
			Label_BuffMakeTime.color = Color.white;
		}
	}
	#endregion
}
