using System;
using UnityEngine;

/// <summary>
/// Where and how a building stood before the player started moving it, so the move can be put
/// back.
/// </summary>
[Serializable]
public class BuildingAtomInfo
{
    public string PrefabName = string.Empty;
    public Vector3 Position = Vector3.zero;
    public Vector3 Scale = Vector3.one;
    public Quaternion Rotation = Quaternion.identity;
    public WD_Define.MIRROR_TYPE MirrorType;
    public bool IsMirror;
}
