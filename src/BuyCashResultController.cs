/*
 * Shows a success or failure panel for a purchase result code and registers Hide with the back
 * button, so pressing back closes it. Code 0 means success. REWARD_NOT_ENOUGH_SPACE gets its own
 * message, and any other code is looked up in the shop protocol's error messages for the current
 * region.
 */
using UnityEngine;


using ClientCommon;
using WD_ProtocolShop;
using TBL;


public class BuyCashResultController : MonoBehaviour
{
	public GameObject	Obj_Success;
	public GameObject	Obj_Failure;
	
	public UILabel		Label_SuccessMsg;
	public UILabel		Label_FailMsg;

	public void Show(int iResultCode)
	{
		gameObject.SetActive (true);

		BackButtonManager.Instance.AddBackMessage (this.gameObject, "Hide");

		// Exactly one of the two panels is active: success for 0, failure for any other code.
		Obj_Success.SetActive(iResultCode == 0 ? true : false);
		Obj_Failure.SetActive(iResultCode == 0 ? false : true);

		if(iResultCode == 0)
		{
			Label_SuccessMsg.text = TableManager.GetETCString(350002426);
		}
		else
		{
			if((WD_Define.RESULT_CODE)iResultCode == WD_Define.RESULT_CODE.REWARD_NOT_ENOUGH_SPACE)
			{
				Label_FailMsg.text = TableManager.GetETCString (350003075);
			}
			else
			{
				Label_FailMsg.text = TableManager.GetErrorMessage(iResultCode, "WD_ProtocolShop", GlobalData.Instance.mRegionCode);
			}
		}

	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}
}
