/*
 * Shows and hides the keeper screen: UIOn reveals TopParent, fills in the shared user info and the
 * base menu title, then marks the view as shown and turns its camera on, and UIOff hides the panel
 * and turns the camera off again.
 */
using UnityEngine;
using ReaL;

public class KeeperViewController : GameViewController
{
    public UICamera ViewCamera;

    public GameObject TopParent = null;

    /// <summary>
    /// The panel starts hidden until UIOn is called.
    /// </summary>
    public void Start()
    {
        if (TopParent != null)
            TopParent.SetActive(false);
    }

    public override void UIOff()
    {
        if (TopParent != null)
            TopParent.SetActive(false);
        IsViewing = false;
        SetCameraActive(false);
    }

    protected override GameObject GetUICamera()
    {
        if (this.ViewCamera != null)
            return this.ViewCamera.gameObject;

        return null;
    }

    public override void UIOn()
    {
        if (TopParent != null)
            TopParent.SetActive(true);

        // 유저정보
        BaseInitUSerDataSetting();
        // base Menu.
        SetBaseMenuBuildingName(TableManager.GetETCString(350001285));
        OnBaseMenu(true);

        IsViewing = true;
        SetCameraActive(true);
    }
}
