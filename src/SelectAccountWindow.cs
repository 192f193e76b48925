using UnityEngine;
using ReaL;
using ReaL.Component;

public class SelectAccountWindow : MonoBehaviour {

	public GameObject Obj_Fackbook;
	public GameObject Obj_Google;
	public GameObject Obj_IOS;
	public GameObject Obj_Guest;
	public GameObject Obj_Background;

	public UILabel Label_Select;
	public UILabel Label_GuestWarning;

	void Start() {

	}
	
	void Update()
	{
	}
	
	public void OpenSelectAccountWindow()
	{
		gameObject.SetActive( true );
	}
	
	public void CloseSelectAccountWindow()
	{
		gameObject.SetActive( false );
	}

	public void SetFacebookAndGoogleAccount()
	{
#if !UNITY_IPHONE

		if (GlobalData.Instance.mBuildType == BuildType.Iran) {
						Obj_Google.transform.localPosition = new Vector3 (-120, 0, -5);
						Obj_Guest.transform.localPosition = new Vector3 (120, 0, -5);

						Obj_Fackbook.SetActive (false);
						Obj_Google.SetActive (true);
						Obj_IOS.SetActive (false);
						Obj_Guest.SetActive (true);
		
						Label_Select.gameObject.SetActive (true);
						Label_GuestWarning.gameObject.SetActive (true);
		
				} else {

						Obj_Fackbook.SetActive (true);		
						Obj_Google.SetActive (true);
						Obj_IOS.SetActive (false);
						Obj_Guest.SetActive (true);
		
						Label_Select.gameObject.SetActive (true);
						Label_GuestWarning.gameObject.SetActive (true);
		
				}
#else
		if (GlobalData.Instance.mBuildType == BuildType.Iran) {
			Obj_IOS.transform.localPosition = new Vector3 (-120, 0, -5);
			Obj_Guest.transform.localPosition = new Vector3 (120, 0, -5);
			
			Obj_Fackbook.SetActive (false);
			Obj_Google.SetActive (false);
			Obj_IOS.SetActive (true);
			Obj_Guest.SetActive (true);
			
			Label_Select.gameObject.SetActive (true);
			Label_GuestWarning.gameObject.SetActive (true);
			
		} else {
			Obj_Fackbook.SetActive (false);		
			Obj_Google.SetActive (false);
			Obj_IOS.SetActive (true);
			Obj_Guest.SetActive (true);
			
			Label_Select.gameObject.SetActive (true);
			Label_GuestWarning.gameObject.SetActive (true);

		}
#endif
		
	}

	public void SetFacebookAndIOSAccount()
	{
#if !UNITY_IPHONE

		if (GlobalData.Instance.mBuildType == BuildType.Iran) {
						Obj_IOS.transform.localPosition = new Vector3 (-120, 0, -5);
						Obj_Guest.transform.localPosition = new Vector3 (120, 0, -5);
		
						Obj_Fackbook.SetActive (false);
						Obj_Google.SetActive (false);
						Obj_IOS.SetActive (true);
						Obj_Guest.SetActive (true);
		
						Label_Select.gameObject.SetActive (true);
						Label_GuestWarning.gameObject.SetActive (true);
		
				} else {

						Obj_Fackbook.SetActive (true);		
						Obj_Google.SetActive (false);
						Obj_IOS.SetActive (true);
						Obj_Guest.SetActive (true);
		
						Label_Select.gameObject.SetActive (true);
						Label_GuestWarning.gameObject.SetActive (true);
		
				}
		#else
		if (GlobalData.Instance.mBuildType == BuildType.Iran) {
			Obj_IOS.transform.localPosition = new Vector3 (-120, 0, -5);
			Obj_Guest.transform.localPosition = new Vector3 (120, 0, -5);
			
			Obj_Fackbook.SetActive (false);
			Obj_Google.SetActive (false);
			Obj_IOS.SetActive (true);
			Obj_Guest.SetActive (true);
			
			Label_Select.gameObject.SetActive (true);
			Label_GuestWarning.gameObject.SetActive (true);
			
		} else {
			
			Obj_Fackbook.SetActive (true);		
			Obj_Google.SetActive (false);
			Obj_IOS.SetActive (true);
			Obj_Guest.SetActive (true);
			
			Label_Select.gameObject.SetActive (true);
			Label_GuestWarning.gameObject.SetActive (true);
			
		}
		#endif
		
	}
	
	public void HideButtons()
	{
		Obj_Fackbook.SetActive (false);		
		Obj_Google.SetActive (false);
		Obj_IOS.SetActive (false);
		Obj_Guest.SetActive (false);

		Label_Select.gameObject.SetActive (false);
		Label_GuestWarning.gameObject.SetActive (false);
	}
}
