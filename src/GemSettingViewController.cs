using UnityEngine;

/// <summary>
/// The building gem setting screen (ViewType.BT_GemSetting): the gem panel of the building the town
/// has selected, with the model stage where the building's preview stands.
/// </summary>
public class GemSettingViewController : GameViewController
{
    public GameObject UICamera;
    public GemBuildingSettingPanelView _GemBuildingSettingPanelView;
    public Transform Obj_3DParent;

    [System.NonSerialized]
    public GameObject Obj_3DInst;

    protected override GameObject GetUICamera()
    {
        return UICamera;
    }

    public override void UIOn()
    {
        BaseInitUSerDataSetting();
        OnBaseMenu(true);
        _GemBuildingSettingPanelView.Open();
        _GemBuildingSettingPanelView.SettingGemBuildingView(TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<DefaultBuilding>());
        _GemBuildingSettingPanelView.OnGemList();
        IsViewing = true;
        SetCameraActive(true);
    }

    public override void UIOff()
    {
        base.UIOff();
        _GemBuildingSettingPanelView.Close();
        IsViewing = false;
        SetCameraActive(false);
        OffBaseMenu(true);
    }
}
