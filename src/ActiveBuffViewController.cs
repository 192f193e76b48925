/*
 * Shows the list of running buffs on demand. The panel is built the first time UIOn runs and is
 * only shown or hidden after that. UIOn must come before any use of _MenuActiveBuffView, because
 * only InitFirstLoading fills it. The static Instance points at the live controller and is cleared
 * only by that same object when it is destroyed.
 */
using UnityEngine;

/// <summary>
/// The town's active buff menu (ViewType.ActiveBuffMenu): the list of running buffs
/// (MenuActiveBuffView, loaded from Prefab/Panel/MenuActiveBuff on first use). _BuffController is
/// the town's buff button, switched off when no buff is left.
/// </summary>
public class ActiveBuffViewController : GameViewController
{
    public static ActiveBuffViewController Instance = null;

    public UICamera ViewCamera;
    public GameObject TopParent;
    public GameObject menuRootObject;

    public MenuActiveBuffView _MenuActiveBuffView;
    public BuffController _BuffController;

    private bool FirstLoading = false;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    void InitFirstLoading()
    {
        // The body runs once. A TopParent already assigned in the scene is reused, so the prefab
        // is loaded only when none was set.
        if (FirstLoading)
            return;

        if (TopParent == null)
        {
            TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuActiveBuff")) as GameObject;
            TopParent.transform.parent = menuRootObject.transform;
            TopParent.transform.localPosition = Vector3.zero;
            TopParent.transform.localScale = Vector3.one;
            TopParent.SetActive(true);
        }

        _MenuActiveBuffView = TopParent.GetComponent<MenuActiveBuffView>();
        // Falls back to the town's buff button only when none was assigned and the town exists;
        // otherwise it stays null.
        if (_BuffController == null && TownMaster.Instance != null)
            _BuffController = TownMaster.Instance._BuffController;

        FirstLoading = true;
    }

    protected override GameObject GetUICamera()
    {
        if (ViewCamera == null)
            return null;
        return ViewCamera.gameObject;
    }

    public override void UIOn()
    {
        InitFirstLoading();
        if (TopParent != null)
            TopParent.SetActive(true);

        BaseInitUSerDataSetting();
        IsViewing = true;

        // The list is rebuilt on every opening, after user data is set, so it shows the buffs
        // running at that moment.
        if (_MenuActiveBuffView != null)
            _MenuActiveBuffView.SettingActiveBuffList();

        SetCameraActive(true);
    }

    public override void UIOff()
    {
        if (TopParent != null)
            TopParent.SetActive(false);

        IsViewing = false;
        SetCameraActive(false);
        OffBaseMenu(true);
    }
}
