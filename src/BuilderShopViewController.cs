/*
 * Drives the builder shop screen, switching its top UI and its camera on and off together. UIOn
 * sets the header title, base menu and user data, and clears the shop view's server-request flag.
 * It then points the shop viewport at this view's camera, has the shop view build its list,
 * enables the camera, and opens the beginner-package popup when that package is unused. UIOff
 * hides the UI and the camera.
 */
using UnityEngine;


using ClientCommon;
using WD_ProtocolShop;
using TBL;

public class BuilderShopViewController : GameViewController
{
	public UICamera ViewCamera;

	public GameObject TopParent;
	
	public BuilderShopView _BuilderShopView;

	// Use this for initialization
	void Start ()
	{
		if(BuilderController.Instance != null)
		{
			if (!BuilderController.Instance.GetIsStart ()) 
			{
			}
		}
	}

	public override void UIOff()
	{
		UIState (false);
		
		CameraState (false);
	}
	
	public override void UIOn()
	{
		UIState (true);
		
		SetBaseMenuBuildingName (TableManager.GetETCString (350003084, eRegionCode.NONE));
		OnBaseMenu (true);
		BaseInitUSerDataSetting ();

		if (_BuilderShopView != null) {
			_BuilderShopView.IsServerRequest = false;
		}

		SettingBuilderShop ();
		
		CameraState (true);
		
		//비기너패키지 미구매시 팝업호출
		if(UserDataManager.Instance.MyEventInfo.m_byUseBeginnerPackage == 0)
		{
			TownMaster.Instance.OpenBeginnerDirect ();
		}
	}
	
	private void UIState(bool IsOn)
	{
		if(TopParent != null)
		{
			TopParent.SetActive (IsOn);
		}
	}
	
	private void CameraState(bool IsOn)
	{
		SetCameraActive (IsOn);
	}

	/// <summary>
	/// Returns null when no camera is assigned, so the base class receives no camera object.
	/// </summary>
	protected override GameObject GetUICamera()
	{
		if(ViewCamera == null)
		{
			return null;
		}
		
		return ViewCamera.gameObject;
	}

	private void SettingBuilderShop()
	{
		if (_BuilderShopView != null) 
		{
			if(_BuilderShopView.CameraViewport != null)
			{
				_BuilderShopView.CameraViewport.sourceCamera = ViewCamera.GetComponent<Camera> ();
			}
			
			_BuilderShopView.SettingBuilderShop();
		}
	}

}
