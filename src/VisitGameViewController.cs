using UnityEngine;

/// <summary>
/// The game view of a visited town: a tap on a building selects it and shows the building menu
/// (VisitBuildingInfoPrefab) over it, a tap on empty ground closes the menu. The visit main view
/// switches the two cameras off while its own windows are open.
/// </summary>
public class VisitGameViewController : MonoBehaviour
{
    public Camera _UICamera;
    public Camera _GamePlayViewCamera;

    // Building menu over the selected building (its FollowTarget follows the building).
    public GameObject VisitBuildingInfoPrefab;
    public VisitBuildingKeeperIconView _VisitBuildingKeeperIconView;
    public KeeperHeroListItemView NormalKeeperBtnView;

    public DefaultBuilding _SelectBuildingScript;

    private GameCore.TouchDispatcher _touchDispatcher = new GameCore.TouchDispatcher();

    void Start()
    {
        _touchDispatcher.EndedDelegate = new GameCore.TouchDispatcher.TouchDelegate(OnTouchEnded);
        OffBuildingMenu();
    }

    void Update()
    {
        _touchDispatcher.Update();
        _touchDispatcher.LateUpdate();
    }

    void OnTouchEnded(Vector3 pos)
    {
        if (UICamera.hoveredObject != null)
            return;

        // Buildings are picked only while looking around, not while the keeper UI is open.
        if (VisitTownMaster.Instance != null && VisitTownMaster.Instance.NowMode != VisitTownMaster.VisitTOWN_MODE.LOOKMODE)
            return;

        // A touch that ended after panning the camera is a drag, not a tap.
        if (LandCamera.Instance != null && LandCamera.Instance.IsPanMoved())
            return;

        Camera kCamera = LandCamera.Instance != null && LandCamera.Instance.TargetCamera != null ? LandCamera.Instance.TargetCamera : Camera.main;
        if (kCamera == null)
            return;

        RaycastHit hit;
        Ray ray = kCamera.ScreenPointToRay(pos);
        int layerMask = ~(1 << LayerMask.NameToLayer("Camera") | 1 << LayerMask.NameToLayer("CameraMovable") | 1 << LayerMask.NameToLayer("NPC"));
        if (!Physics.Raycast(ray, out hit, 5000.0f, layerMask))
        {
            _SelectBuildingScript = null;
            OffBuildingMenu();
            return;
        }

        DefaultBuilding kBuilding = hit.transform.GetComponent<DefaultBuilding>();
        if (kBuilding == null)
        {
            _SelectBuildingScript = null;
            OffBuildingMenu();
            return;
        }

        SelectBuilding(kBuilding);
    }

    public void SelectBuilding(DefaultBuilding kBuilding)
    {
        _SelectBuildingScript = kBuilding;

        if (VisitBuildingInfoPrefab != null)
        {
            FollowTarget kFollow = VisitBuildingInfoPrefab.GetComponent<FollowTarget>();
            if (kFollow != null)
                kFollow.TargetTransform = kBuilding.transform;
            VisitBuildingInfoPrefab.SetActive(true);
        }
    }

    public void OffBuildingMenu()
    {
        if (VisitBuildingInfoPrefab != null)
            VisitBuildingInfoPrefab.SetActive(false);
    }
}
