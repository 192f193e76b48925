using UnityEngine;

/// <summary>
/// The building gem setting screen's model stage: where the preview of the chosen building stands.
/// </summary>
public class GemSettingViewController : MonoBehaviour
{
    public Transform Obj_3DParent;

    [System.NonSerialized]
    public GameObject Obj_3DInst;
}
