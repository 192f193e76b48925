/// <summary>
/// Holds the scene references for one building entry in an add-building list: 3D model parent and
/// instance, count label, drag camera and button; BuildingIndex stays -1 until set.
/// </summary>
public class AddBuildingListItemView : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform Trans_3DParent;

	public UnityEngine.GameObject Obj_3DInst;

	public UILabel BuildingCount;

	public UIDragCamera DragCamera;

	public UIButtonMessage ButtonMessage_Building;

	public int BuildingIndex = -1;
}
