/*
 * Shows and hides the warehouse upgrade screen. UIOn shows the root, loads base user data, sets
 * the base menu title from the string table, opens the base menu and prepares the upgrade view.
 * Then it sets IsViewing and enables the camera. UIOff hides the root, clears IsViewing, turns off
 * the camera and closes the base menu.
 */
using UnityEngine;


public class WarehouseUpgradeViewController : GameViewController {
	public GameObject UICamera;

    public GameObject TopParent;

    public WareHouseUpgradeView _WareHouseUpgradeView;
	
    #region IsOn
    void UIState(bool IsOn) {
		if (this.TopParent != null) {
            this.TopParent.SetActive(IsOn);
		}
	}
	
	void CameraState(bool IsOn) {
		SetCameraActive(IsOn);
	}
	
	/// <summary>
	/// Gives the base class the camera object; returns null if none is assigned.
	/// </summary>
	protected override GameObject GetUICamera() {
		if (this.UICamera == null) { return null; }
		return this.UICamera.gameObject;
	}	
	#endregion
	
	public override void UIOff() {
		UIState(false);
		IsViewing = false;
		CameraState(false);
		
		OffBaseMenu(true);
	}
	
	public override void UIOn() {
		UIState(true);
		BaseInitUSerDataSetting();		
		SetBaseMenuBuildingName(TableManager.GetETCString(350001379, eRegionCode.NONE));
		
		OnBaseMenu(true);
		
		InitView();
		
		IsViewing = true;
		CameraState(true);
	}


    void InitView()
    {
        if(_WareHouseUpgradeView != null)
        {
            // Each time the screen opens, the view first closes its notice, then fills itself,
            // then opens.
            _WareHouseUpgradeView.CloseNotice();
            _WareHouseUpgradeView.SettingView();
            _WareHouseUpgradeView.Open();
        }
    }
}
