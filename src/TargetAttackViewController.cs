/*
 * Shows or hides a top-level UI object together with the UI camera supplied to the base class.
 * UIOn also refreshes user data between those two steps.
 */
using UnityEngine;

public class TargetAttackViewController : GameViewController 
{
	public UICamera ViewCamera;
	public GameObject TopParent;

	public override void UIOff()
	{
		UIState(false);
		CameraState(false);
	}
	
	public override void UIOn()
	{
		UIState(true);
		BaseInitUSerDataSetting();
		CameraState(true);
	}

	void UIState(bool IsOn)
	{
		if (TopParent != null)
			TopParent.SetActive(IsOn);
	}

	void CameraState(bool IsOn)
	{
		SetCameraActive (IsOn);
	}

	protected override GameObject GetUICamera()
	{
		// Returning null hands the base class no camera to toggle.
		if( ViewCamera == null)
			return null;
		
		return ViewCamera.gameObject;
	}
}
