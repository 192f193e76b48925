using UnityEngine;

public class BuildCommandBarView : MonoBehaviour {
	
	#region Obj variable
	public UIImageButton AcceptBtn;
	#endregion
	
	// Use this for initialization
	void Start () {
		// The accept button starts disabled until EnableAcceptBtn is called.
		DIsableAcceptBtn();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void DIsableAcceptBtn()
	{
		if(AcceptBtn != null)
		{
			AcceptBtn.isEnabled = false;
		}
	}
	
	public void EnableAcceptBtn()
	{
		if(AcceptBtn != null)
		{
			AcceptBtn.isEnabled = true;
		}
	}
}
