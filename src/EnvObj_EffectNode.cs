using UnityEngine;

/// <summary>
/// A stage or guild war scenery effect: the prefab path, the node it hangs under with its local
/// position and scale, and the object made from it.
/// </summary>
[System.Serializable]
public class EnvObj_EffectNode
{
    public string Path;
    public Transform TargetNode;
    public Vector3 LocalPos = Vector3.zero;
    public Vector3 LocalScale = Vector3.one;

    [System.NonSerialized]
    public GameObject InstanceObj;
}
