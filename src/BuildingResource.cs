using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The objects a building shows around its model: its bottom and collider, the working and
/// construction objects, shadow, guide panel and grid tiles. Each prefab has a _path twin the
/// building loads from when the prefab is not set.
/// </summary>
[Serializable]
public class BuildingResource
{
    public GameObject ObstacleCollider;
    public GameObject DisableAreaObject;
    public GameObject DisablePlacementAreaInst;
    public GameObject WorkingInstance;
    public GameObject ShakeObject;
    public AnimationClip AnimationProducting;

    public GameObject UnderconstructObject;
    public string UnderconstructObject_path = string.Empty;
    public GameObject UpgradingObject;
    public string UpgradingObject_path = string.Empty;
    public GameObject ChangeEndObject;
    public string ChangeEndObject_path = string.Empty;
    public GameObject BuildGuidePanel;
    public string BuildGuidePanel_path = string.Empty;
    public GameObject ShadowObj;
    public string ShadowObj_path = string.Empty;
    public GameObject GuideGridTileObj;
    public string GuideGridTileObj_path = string.Empty;

    public List<GameObject> GuideGridTileList = new List<GameObject>();
}
