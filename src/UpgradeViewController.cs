/*
 * Shows and hides a screen by toggling its top panel and camera. `UIOn` also refreshes user data
 * between those two steps. `GetUICamera` returns the assigned `UICamera`'s GameObject, or null
 * when none is assigned. Both list loaders are empty virtual methods.
 */
using UnityEngine;

public class UpgradeViewController : GameViewController 
{
	public UICamera Camera;
	public GameObject TopParent;

	public BuildController MainBuilder;

	public override void UIOn()
	{		
		if(TopParent != null) TopParent.SetActive(true);
		InitUSerDataSetting();		
		SetCameraActive(true);
	}

	protected override GameObject GetUICamera()
	{
		if(Camera == null) return null;
		return Camera.gameObject;
	}
	
	public override void UIOff()
	{
		if(TopParent != null) TopParent.SetActive(false);
		SetCameraActive(false);
	}

    public virtual void LoadUpgradeList()
    {
     
    }
    public virtual void LoadUpgradingList()
    {
   
    }
}
