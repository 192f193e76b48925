/*
 * Translates between world positions and a tile grid whose size comes from the Pathfinder on the
 * same GameObject, and answers placement, occupancy and nearest-free-tile queries from the
 * Pathfinder's per-node flags. Awake registers the singleton Instance and loads the building-base
 * prefabs, and the grid methods give usable results only after it has run. Obstacle updates resize
 * building colliders between original and obstacle size around each Pathfinder recheck. Several
 * searches share one square spiral that walks outward from a start point and tests one position
 * per step. Disable-area visuals are toggled directly, through animator states, or after a delay
 * kept by a coroutine or by Update.
 */
using GameCore;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RectangleF = System.Drawing.RectangleF;
using PointF = System.Drawing.PointF;
using SizeF = System.Drawing.SizeF;

public class TileLayerHelper : MonoBehaviour
{
    public GameObject BulletGroup;
    public GameObject EffectParents;
    /// <summary>
    /// Default object whose child animators play Begin and End for the disable-area effect; both
    /// ShowDisableAreaEffect methods use it unless the realtime area object is chosen instead.
    /// </summary>
    public GameObject EffectParentForArrangableArea;
    /// <summary>
    /// Alternate effect target used when soldiers are summoned by area in certain network modes;
    /// ShowDisableAreaEffect always deactivates it first, and ShowAllAreas toggles it directly.
    /// </summary>
    public GameObject ArrangableAreaForRealtimeType3;
    /// <summary>
    /// Cached by the BuildingGroup getter on first access.
    /// </summary>
    [HideInInspector]
    private GameObject _BuildingGroup;
    /// <summary>
    /// Last visibility passed to ShowDisableArea or ShowPlacementArea; ShowDisableArea uses it to
    /// skip repeated calls, and Update resets it to false when a timed hide fires.
    /// </summary>
    private bool mIsDisableArea;

    /// <summary>
    /// Base prefab tables, one per building kind, indexed by building Size * 2, so Size 1.5 uses
    /// slot 3; Awake walks all 11 slots of each, so every array needs at least 11 elements.
    /// </summary>
    public LinkObject[] Prefab_BottomNormal = new LinkObject[11];
    public LinkObject[] Prefab_BottomSpecial = new LinkObject[11];
    public LinkObject[] Prefab_BottomDefence = new LinkObject[11];
    public LinkObject[] Prefab_BottomDeco = new LinkObject[11];
    public LinkObject[] Prefab_BottomGimmick = new LinkObject[11];
    public LinkObject[] Prefab_BottomElimination = new LinkObject[11];

    /// <summary>
    /// Town cloud objects whose starting local positions Awake copies into the
    /// TownBGCloudDefaultPos fields.
    /// </summary>
    public GameObject Obj_TownBGCloud_01;
    public GameObject Obj_TownBGCloud_02;
    public GameObject Obj_TownBGCloud_03;

    /// <summary>
    /// Seconds ShowDisableAreaEffect waits after playing End before deactivating the effect target.
    /// </summary>
    public float ArrangableAreaAnimationTime = 1.0f;

    /// <summary>
    /// One building list per area, filled by CheckMask at indices 0 to 4 and drained by
    /// RemoveObstacle; this class never allocates it, and each method here checks the array for
    /// null before use.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public List<EntitySystem.Entity>[] AreaBuildingList;

    public Transform HPBarObject;
    public CameraInfo cameraInfo;
    public CameraEffectInfo camerEffInfo;

    [HideInInspector]
    private static TileLayerHelper _Instance;

    /// <summary>
    /// Grid size in tiles and tile edge length in world units, overwritten from the Pathfinder in
    /// Awake; every index and world conversion below uses them.
    /// </summary>
    public int Width;
    public int Height;
    public int TileSize;

    public Vector3 TownBGCloudDefaultPos_01 = new Vector3();
    public Vector3 TownBGCloudDefaultPos_02 = new Vector3();
    public Vector3 TownBGCloudDefaultPos_03 = new Vector3();

    private Dictionary<int, Vector3> Nodelist = new Dictionary<int, Vector3>();
    private List<WD_Struct.NetFloatPos> FindNewObstaclePosList = new List<WD_Struct.NetFloatPos>();
    /// <summary>
    /// Tagged child objects collected once by ShowEnvironmentDisableArea and then toggled together.
    /// </summary>
    private List<GameObject> EnvironmentDisableAreas = new List<GameObject>();
    private bool IsDirty = true;
    /// <summary>
    /// Countdown in seconds until Update hides all disable areas; a value at or below zero means no
    /// hide is pending, and -1 is the idle value.
    /// </summary>
    private float ReserveDisableAreaHideTime = -1.0f;

    /// <summary>
    /// Result buffer for WorldToIndex, which writes into it and returns it; WorldNormalize and
    /// WorldNormalizeLeftTop read this field right after calling WorldToIndex instead of using the
    /// return value.
    /// </summary>
    private PointI mTmpPoint = new PointI();

    /// <summary>
    /// Looks up the scene object named Buildings on first use and caches it; because Unity's null
    /// check is also true for destroyed objects, a destroyed group is looked up again, and null
    /// comes back when no such object exists.
    /// </summary>
    public GameObject BuildingGroup
    {
        get
        {
            if (_BuildingGroup == null)
            {
                _BuildingGroup = GameObject.Find("Buildings");
            }
            return _BuildingGroup;
        }
    }

    /// <summary>
    /// Singleton slot assigned in Awake; it is null before any TileLayerHelper has woken, and a
    /// later instance replaces an earlier one.
    /// </summary>
    public static TileLayerHelper Instance
    {
        get
        {
            return _Instance;
        }
        set
        {
            _Instance = value;
        }
    }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        // Each loop resolves a slot only when it has no object yet and a path is given, so prefabs
        // already assigned in the inspector are kept.
        for (int i = 0; i < 11; ++i)
        {
            if (Prefab_BottomNormal[i].pathObject == null && Prefab_BottomNormal[i].PathName != string.Empty)
            {
                Prefab_BottomNormal[i].pathObject = BundleResources.Load(Prefab_BottomNormal[i].PathName) as GameObject;
            }
        }

        for (int i = 0; i < 11; ++i)
        {
            if (Prefab_BottomSpecial[i].pathObject == null && Prefab_BottomSpecial[i].PathName != string.Empty)
            {
                Prefab_BottomSpecial[i].pathObject = BundleResources.Load(Prefab_BottomSpecial[i].PathName) as GameObject;
            }
        }

        for (int i = 0; i < 11; ++i)
        {
            if (Prefab_BottomDefence[i].pathObject == null && Prefab_BottomDefence[i].PathName != string.Empty)
            {
                Prefab_BottomDefence[i].pathObject = BundleResources.Load(Prefab_BottomDefence[i].PathName) as GameObject;
            }
        }

        for (int i = 0; i < 11; ++i)
        {
            if (Prefab_BottomDeco[i].pathObject == null && Prefab_BottomDeco[i].PathName != string.Empty)
            {
                Prefab_BottomDeco[i].pathObject = BundleResources.Load(Prefab_BottomDeco[i].PathName) as GameObject;
            }
        }

        for (int i = 0; i < 11; ++i)
        {
            if (Prefab_BottomGimmick[i].pathObject == null && Prefab_BottomGimmick[i].PathName != string.Empty)
            {
                Prefab_BottomGimmick[i].pathObject = BundleResources.Load(Prefab_BottomGimmick[i].PathName) as GameObject;
            }
        }

        for (int i = 0; i < 11; ++i)
        {
            if (Prefab_BottomElimination[i].pathObject == null && Prefab_BottomElimination[i].PathName != string.Empty)
            {
                Prefab_BottomElimination[i].pathObject = BundleResources.Load(Prefab_BottomElimination[i].PathName) as GameObject;
            }
        }

        // GetComponent returns null when no Pathfinder is attached, and the next line then throws;
        // the grid values below are valid only from this point on.
        Pathfinder kPath = GetComponent<Pathfinder>();
        Width = kPath.GetWidth();
        Height = kPath.GetHeight();
        TileSize = kPath.Tilesize;

        // A default position is captured only for each cloud that is assigned.
        if (Obj_TownBGCloud_01 != null)
            TownBGCloudDefaultPos_01 = Obj_TownBGCloud_01.transform.localPosition;
        if (Obj_TownBGCloud_02 != null)
            TownBGCloudDefaultPos_02 = Obj_TownBGCloud_02.transform.localPosition;
        if (Obj_TownBGCloud_03 != null)
            TownBGCloudDefaultPos_03 = Obj_TownBGCloud_03.transform.localPosition;
    }

    /// <summary>
    /// Empties each area list but keeps the array and its lists; a null array is ignored.
    /// </summary>
    public void ClearAreaBuildingList()
    {
        if (AreaBuildingList != null)
        {
            for (int i = 0; i < AreaBuildingList.Length; ++i)
            {
                AreaBuildingList[i].Clear();
            }
        }
    }

    /// <summary>
    /// Only the realtime area object is toggled; the other effect parents are left as they are.
    /// </summary>
    public void ShowAllAreas(bool bFlag)
    {
        if (ArrangableAreaForRealtimeType3 != null)
        {
            ArrangableAreaForRealtimeType3.SetActive(bFlag);
        }
    }

    public void CalculateAreaBuildingLists()
    {
    }

    private void CheckMask(AreaMask eMask, ref bool bFlag, byte byIndex, DefaultBuilding kBuilding)
    {
        // Indices 0 to 4 map to Area1 to Area5; any other index keeps AreaNone.
        AreaMask check = AreaMask.AreaNone;
        if (byIndex == 0)
        {
            check = AreaMask.Area1;
        }
        else if (byIndex == 1)
        {
            check = AreaMask.Area2;
        }
        else if (byIndex == 2)
        {
            check = AreaMask.Area3;
        }
        else if (byIndex == 3)
        {
            check = AreaMask.Area4;
        }
        else if (byIndex == 4)
        {
            check = AreaMask.Area5;
        }

        bool bRet = FlagsHelper.IsSet<AreaMask>(eMask, check);
        if (bRet)
        {
            // A building is added only when bFlag was false on entry, so when one bFlag is shared
            // across calls the building joins just the first matching area; with mask Area2 and
            // Area4 and indices 0 to 4 in order, it goes into list 1, and index 3 only keeps bFlag
            // true. AreaBuildingList must hold at least byIndex + 1 lists.
            if (bFlag == false && AreaBuildingList != null)
            {
                AreaBuildingList[byIndex].Add(kBuilding);
            }
            bFlag = true;
        }
    }

    /// <summary>
    /// Plays Begin on the disable-area effect and hides it again after a fixed 2 seconds; only the
    /// attacker sees it, and nothing happens during a tutorial or when no target object is set.
    /// </summary>
    public void ShowDisableAreaEffect_Instant()
    {
        if (!NetBattleData.Instance.IsAttacker)
        {
            return;
        }

        GameObject target = EffectParentForArrangableArea;
        // In area-summon mode, PvP and net defence PvE use the realtime area object instead of the
        // default parent; ShowDisableAreaEffect tests tutorial attack at this point instead of net
        // defence PvE.
        if (GlobalData.Instance.RealTimeSoldierSummonByArea)
        {
            if (NetBattleData.Instance.IsPvPAndTestPvP() || NetBattleData.Instance.IsNetDefencePvEType())
            {
                target = ArrangableAreaForRealtimeType3;
            }
        }

        if (target == null)
        {
            return;
        }

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            return;
        }

        // Inactive children are included because the target may still be hidden when the animators
        // are started.
        Animator[] animator = target.GetComponentsInChildren<Animator>(true);
        foreach (Animator ie in animator)
        {
            if (ie != null)
            {
                ie.Play("Begin");
            }
        }

        // The target is activated after Begin is queued; the hide coroutine runs on this
        // component, so it stops if this GameObject is disabled or destroyed first.
        target.SetActive(true);
        StartCoroutine(HideDisableAreaEffect(target, 2.0f));
    }

    /// <summary>
    /// Shows or hides the disable-area effect for the attacker or in net defence PvE. With bWithAny
    /// the child animators play Begin or End; showing activates the target at once, and hiding
    /// waits ArrangableAreaAnimationTime so End can play. Without it the target is switched at once
    /// with no animation.
    /// </summary>
    public void ShowDisableAreaEffect(bool bFlag, bool bWithAny = true)
    {
        if (!NetBattleData.Instance.IsAttacker && !NetBattleData.Instance.IsNetDefencePvEType())
        {
            return;
        }

        // The realtime area is always switched off first, so when it is also the chosen target
        // only the show branch below turns it back on.
        if (ArrangableAreaForRealtimeType3 != null)
        {
            ArrangableAreaForRealtimeType3.SetActive(false);
        }

        GameObject target = EffectParentForArrangableArea;
        if (GlobalData.Instance.RealTimeSoldierSummonByArea)
        {
            if (NetBattleData.Instance.IsPvPAndTestPvP() || NetBattleData.Instance.IsTutorialAttack())
            {
                target = ArrangableAreaForRealtimeType3;
            }
        }

        if (target == null)
        {
            return;
        }

        if (bWithAny)
        {
            Animator[] animator = target.GetComponentsInChildren<Animator>(true);
            foreach (Animator ie in animator)
            {
                if (ie != null)
                {
                    ie.Play(bFlag ? "Begin" : "End");
                }
            }

            // Earlier hide coroutines are not stopped, so a show issued while one is still waiting
            // is undone when that delay ends.
            if (bFlag)
            {
                target.SetActive(true);
            }
            else
            {
                StartCoroutine(HideDisableAreaEffect(target, ArrangableAreaAnimationTime));
            }
        }
        else
        {
            target.SetActive(bFlag);
        }
    }

    /// <summary>
    /// Waits fTime seconds of scaled time, then deactivates the target; the null check covers a
    /// target destroyed during the wait.
    /// </summary>
    private IEnumerator HideDisableAreaEffect(GameObject kTarget, float fTime)
    {
        yield return new WaitForSeconds(fTime);
        if (kTarget != null)
        {
            kTarget.SetActive(false);
        }
    }

    /// <summary>
    /// Drives the timed hide armed by ShowDisableArea: the countdown runs only while the value is
    /// positive, so a hide time of 0 never starts it. Example: fHideTime 1.5 at 60 frames per
    /// second fires about 90 frames later, hides building and environment disable areas once, and
    /// returns the timer to -1.
    /// </summary>
    private void Update()
    {
        if (ReserveDisableAreaHideTime > 0.0f)
        {
            ReserveDisableAreaHideTime -= Time.deltaTime;
            if (ReserveDisableAreaHideTime < 0.0f)
            {
                for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
                {
                    EntityMaster.Instance.UpdateBuildings[i].ShowDisableArea(false);
                }
                ReserveDisableAreaHideTime = -1.0f;
                ShowEnvironmentDisableArea(false);
                mIsDisableArea = false;
            }
        }
    }

    public GameObject InstantiateBuildingBottom(DefaultBuilding kBuilding)
    {
        // Slot index is Size * 2 truncated, so Size 2 gives 4 and Size 1.25 gives 2.
        int iIndex = (int)(kBuilding.Size * 2);

        bool bDefence = false;
        if (kBuilding is DefenceBuilding)
        {
            bDefence = true;
        }

        GameObject kResult = null;

        // The checks run in order and a later match overwrites an earlier one, so storehouse wins
        // over elimination, then gimmick, then deco, and defence or normal is used only when none
        // of those match.
        if (bDefence && iIndex < Prefab_BottomDefence.Length)
        {
            kResult = Prefab_BottomDefence[iIndex].pathObject;
        }

        if (bDefence == false && iIndex < Prefab_BottomNormal.Length)
        {
            kResult = Prefab_BottomNormal[iIndex].pathObject;
        }

        if (kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_DECO && iIndex < Prefab_BottomGimmick.Length)
        {
            kResult = Prefab_BottomDeco[iIndex].pathObject;
        }

        if (kBuilding is GimmickBuilding && iIndex < Prefab_BottomGimmick.Length)
        {
            kResult = Prefab_BottomGimmick[iIndex].pathObject;
        }

        if (kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION && iIndex < Prefab_BottomElimination.Length)
        {
            kResult = Prefab_BottomElimination[iIndex].pathObject;
        }

        // A storehouse falls back to the normal base when its special slot has no loaded prefab.
        if (kBuilding is StoreHouseBuilding && iIndex < Prefab_BottomGimmick.Length)
        {
            kResult = Prefab_BottomSpecial[iIndex].pathObject;
            if (kResult == null)
            {
                kResult = Prefab_BottomNormal[iIndex].pathObject;
            }
        }

        // Returns null when the chosen slot has no loaded prefab; otherwise a new instance at the
        // scene root that the caller must place and keep track of.
        if (kResult == null)
        {
            return null;
        }
        return GameObject.Instantiate(kResult) as GameObject;
    }

    public void SetDirty()
    {
        IsDirty = true;
    }

    /// <summary>
    /// Gives camera control back at once through CompleteZoomOut, which looks up the LandCamera by
    /// itself.
    /// </summary>
    public void StartZoom(LandCamera kCamera)
    {
        CompleteZoomOut();
    }

    /// <summary>
    /// Sets the orthographic size of the LandCamera found in the scene; FindObjectOfType scans the
    /// scene on every call.
    /// </summary>
    private void HandleZoomUpdate(float fSize)
    {
        LandCamera kCamera = FindObjectOfType(typeof(LandCamera)) as LandCamera;
        if (kCamera != null && kCamera.TargetCamera != null)
        {
            kCamera.TargetCamera.orthographicSize = fSize;
        }
    }

    /// <summary>
    /// Makes the scene's LandCamera controllable again, except in the town while the lobby view is
    /// open, where control is left as it was; nothing happens when no camera or target camera is
    /// found.
    /// </summary>
    private void CompleteZoomOut()
    {
        LandCamera kCamera = FindObjectOfType(typeof(LandCamera)) as LandCamera;
        if (kCamera != null && kCamera.TargetCamera != null)
        {
            if (GlobalData.Instance.mSceneType == eSceneType.TOWN)
            {
                if (TownMaster.Instance.IsLobbyViewing == true)
                {
                    return;
                }
            }
            kCamera.IsControllable = true;
        }
    }

    /// <summary>
    /// Shows or hides only the environment disable areas and records the state; it does nothing in
    /// stage-make mode or in a friend's town, and it cancels any timed hide pending from
    /// ShowDisableArea.
    /// </summary>
    public void ShowPlacementArea(bool bFlag, bool bDirty = false, DefaultBuilding kExceptor = null)
    {
        if (StageMake.Instance != null)
        {
            return;
        }
        if (GlobalData.Instance.mSceneType == eSceneType.FRIENDTOWN)
        {
            return;
        }

        ReserveDisableAreaHideTime = -1.0f;
        mIsDisableArea = bFlag;
        ShowEnvironmentDisableArea(bFlag);
    }

    public bool AddPlacement(DefaultBuilding kBuilding, bool bInstancing = true)
    {
        if (kBuilding.BuildingResources.ObstacleCollider == null)
        {
            return false;
        }

        // Marks a square ring around the building as not arrangable: the outer half-extent is
        // (int)Size - 1 + UnitArrangableSize, and the inner square of half-extent (int)(Size - 1)
        // is skipped. Example: Size 2 and UnitArrangableSize 2 give outer 3 and inner 1, so 7 x 7
        // - 3 x 3 = 40 offsets.
        int iFullExtent = (int)kBuilding.Size - 1 + BuildingManager.Instance.UnitArrangableSize;
        int iFullHExtent = (int)(iFullExtent);
        int iHarfExtent = (int)(kBuilding.Size - 1);
        for (int x = -iFullExtent; x <= iFullExtent; ++x)
        {
            for (int y = -iFullHExtent; y <= iFullHExtent; ++y)
            {
                if (x >= -iHarfExtent && x <= iHarfExtent && y >= -iHarfExtent && y <= iHarfExtent)
                {
                    continue;
                }

                // Offsets step one world unit in x and z from the building position.
                Vector3 kNewPos = kBuilding.OwnerTransform.position;
                kNewPos.x += x;
                kNewPos.z += y;

                Pathfinder.Instance.SetArrangable(kNewPos, false);
            }
        }

        return true;
    }

    public void ErasePlacement(DefaultBuilding kBuilding)
    {
    }

    public void DelayHideDisableArea(float fTime, float fFreezeTime = 0.0f)
    {
    }

    /// <summary>
    /// Rebuilds the not-arrangable rings for every building entity and then hides the disable
    /// areas; it returns early while the Pathfinder has no map.
    /// </summary>
    public void CalculatePlacementArea()
    {
        if (Pathfinder.Instance.Map == null)
        {
            return;
        }

        for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; ++i)
        {
            if (EntityMaster.Instance.UpdateEntities[i] is DefaultBuilding == false)
            {
                continue;
            }

            DefaultBuilding kBuilding = EntityMaster.Instance.UpdateEntities[i] as DefaultBuilding;
            AddPlacement(kBuilding, false);
        }

        // ShowDisableArea(false) also sets the hide timer to 0, which cancels a pending timed
        // hide.
        ShowDisableArea(false);
    }

    /// <summary>
    /// Checked by priority: a walkable node gives true, otherwise an end node gives false,
    /// otherwise the result is the inverse of disabledBuild. Because of this order, a walkable end
    /// node still returns true.
    /// </summary>
    public bool IsDisableArea(Vector3 pos)
    {
        bool walkable;
        bool disabledBuild;
        bool start;
        bool end;
        bool input;
        bool inputcenter;

        Pathfinder.Instance.GetNodeInfo(pos, out walkable, out disabledBuild, out start, out end, out input, out inputcenter);

        if (walkable == true)
        {
            return true;
        }

        if (end == true)
        {
            return false;
        }

        if (disabledBuild == false)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Hands the position, node size and key to the Pathfinder's nearby-unit check.
    /// </summary>
    public bool IsExitUnitArea(Vector3 pos, int nodeSize, long dbkey)
    {
        return Pathfinder.Instance.CheckUnitNear(pos, nodeSize, dbkey);
    }

    /// <summary>
    /// True when both positions fall in the same Pathfinder node.
    /// </summary>
    public bool IsSameCurrentGoalNode(Vector3 currentpos, Vector3 goalpos)
    {
        Pathfinder pathfinder = Pathfinder.Instance;
        int currentnodeindex = pathfinder.GetNodeIndex(currentpos);
        int goalnodeindex = pathfinder.GetNodeIndex(goalpos);

        return currentnodeindex == goalnodeindex;
    }

    public void ShowDisableArea(bool bShow, float fHideTime = 0.0f)
    {
        // The timer is armed before the early return, so a repeat call with the same state still
        // restarts the countdown; ShowDisableArea(true, 3) while already shown only moves the hide
        // to 3 seconds from now.
        ReserveDisableAreaHideTime = fHideTime;


        // Repeated calls with the same state are skipped, except in tutorial defence, where every
        // call is passed on to the buildings.
        if (mIsDisableArea == bShow && NetBattleData.Instance.IsTutorialDefence() == false)
        {
            return;
        }

        mIsDisableArea = bShow;

        for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
        {
            DefaultBuilding kBuilding = EntityMaster.Instance.UpdateBuildings[i];
            if (kBuilding != null)
            {
                kBuilding.ShowDisableArea(bShow);
            }
        }

        // In the town scene, the building currently selected by the build controller is updated as
        // well.
        if (GlobalData.Instance.IsTownScene && TownMaster.Instance != null && TownMaster.Instance._BuildController._SelectDefaultScript != null)
        {
            TownMaster.Instance._BuildController._SelectDefaultScript.ShowDisableArea(bShow);
        }
    }

    public void ShowEnvironmentDisableArea(bool bShow)
    {
        if (Pathfinder.Instance == null)
        {
            return;
        }

        // Collection happens only while the list is empty. GetComponentsInChildren without
        // includeInactive returns active objects only, so tagged objects that are inactive at that
        // first call are left out, and when no object matches, the scan repeats on every call.
        if (EnvironmentDisableAreas != null && EnvironmentDisableAreas.Count == 0)
        {
            Transform[] transforms = GetComponentsInChildren<Transform>();
            if (transforms != null)
            {
                foreach (Transform item in transforms)
                {
                    if (Pathfinder.Instance.DisableAreaTags.Contains(item.tag))
                    {
                        EnvironmentDisableAreas.Add(item.gameObject);
                    }
                }
            }
        }

        if (EnvironmentDisableAreas != null)
        {
            for (int i = 0; i < EnvironmentDisableAreas.Count; ++i)
            {
                // Destroyed entries are skipped but stay in the list.
                if (EnvironmentDisableAreas[i] == null)
                {
                    continue;
                }

                EnvironmentDisableAreas[i].SetActive(bShow);
            }
        }
    }

    public void FreeAllDisableAreas()
    {
        Pathfinder.Instance.ClearNodes();
    }

    public void ClearDisableAreas()
    {
        Pathfinder.Instance.ClearDisableAreas();
    }

    /// <summary>
    /// Rebuilds the whole Pathfinder map while every active building carries its obstacle-size
    /// collider, then restores the original colliders; inactive buildings are skipped in both
    /// passes. With bShowPlacementArea the environment disable areas are shown afterwards.
    /// </summary>
    public void ReloadObstacles(bool bShowPlacementArea, bool bIgnoreObstacle = true)
    {
        for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
        {
            DefaultBuilding kObs = EntityMaster.Instance.UpdateBuildings[i];
            if (kObs != null && kObs.gameObject.activeSelf)
            {
                kObs.ChangeColliderToObsSize(bIgnoreObstacle);
            }
        }

        Pathfinder.Instance.ReloadMap();

        for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
        {
            DefaultBuilding kObs = EntityMaster.Instance.UpdateBuildings[i];
            if (kObs != null && kObs.gameObject.activeSelf)
            {
                kObs.ChangeColliderToOriginSize();
            }
        }

        if (bShowPlacementArea == true)
        {
            ShowPlacementArea(true);
        }
    }

    /// <summary>
    /// Writes a building into the map at its current position; passing Vector3.zero as the previous
    /// position means nothing is removed first.
    /// </summary>
    public void AddObstacle(DefaultBuilding obs)
    {
        if (obs == null)
        {
            return;
        }

        ReloadObstacle(obs, Vector3.zero);
    }

    /// <summary>
    /// For each area whose list is empty, asks NetBattleData to re-evaluate that area; the results
    /// are not used here.
    /// </summary>
    public void RecalculateAreaList()
    {
        if (AreaBuildingList != null)
        {
            for (int i = 0; i < AreaBuildingList.Length; ++i)
            {
                if (AreaBuildingList[i].Count == 0)
                {
                    NetBattleData.Instance.CheckUpdateAreaType(i);
                }
            }
        }
    }

    public void RemoveObstacle(DefaultBuilding obs)
    {
        if (obs == null)
        {
            return;
        }

        bool bShowEffect = false;

        // Outside net PvE the building is taken out of every area list. Each list that is empty
        // afterwards, including lists that never held it, goes to CheckUpdateAreaType, and one or
        // more true results trigger a single instant effect.
        if (NetBattleData.Instance.IsNetPvEType() == false)
        {
            if (AreaBuildingList != null)
            {
                for (int i = 0; i < AreaBuildingList.Length; ++i)
                {
                    if (AreaBuildingList[i].Contains(obs))
                    {
                        AreaBuildingList[i].Remove(obs);
                    }
                    if (AreaBuildingList[i].Count == 0)
                    {
                        if (NetBattleData.Instance.CheckUpdateAreaType(i))
                        {
                            bShowEffect = true;
                        }
                    }
                }
            }

            if (bShowEffect)
            {
                ShowDisableAreaEffect_Instant();
            }
        }

        // The map is rechecked with the original-size collider, and the building is left with its
        // obstacle-size collider; the other recheck methods here end with the original size.
        obs.ChangeColliderToOriginSize();
        Pathfinder.Instance.Recheck(obs.BuildingResources.ObstacleCollider, obs.OwnerTransform.position, obs.Size);
        obs.ChangeColliderToObsSize(true);
    }

    /// <summary>
    /// Rewrites a moved building's footprint: the old area is rechecked with no collider between
    /// the two ChangeBuildingObstacle calls, then the current position is rechecked with the
    /// obstacle-size collider, and the building ends with its original collider.
    /// </summary>
    public void RecheckObstacle(DefaultBuilding obs, Vector3 kOriginPos)
    {
        if (obs == null)
        {
            return;
        }

        obs.ChangeColliderToOriginSize();
        EntityMaster.Instance.ChangeBuildingObstacle(kOriginPos, obs, true);
        Pathfinder.Instance.Recheck(null, kOriginPos, obs.Size);
        EntityMaster.Instance.ChangeBuildingObstacle(kOriginPos, obs, false);
        obs.ChangeColliderToObsSize(true);
        Pathfinder.Instance.Recheck(obs.BuildingResources.ObstacleCollider, obs.OwnerTransform.position, obs.Size);
        obs.ChangeColliderToOriginSize();
    }

    /// <summary>
    /// Every building, obs included, is switched to its obstacle-size collider so the recheck sees
    /// all of them, and all are restored to original size at the end.
    /// </summary>
    public void ReloadObstacle(DefaultBuilding obs, Vector3 kPrevPos)
    {
        if (obs == null)
        {
            return;
        }

        for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
        {
            DefaultBuilding kBuild = EntityMaster.Instance.UpdateBuildings[i];
            if (kBuild == null)
            {
                continue;
            }

            kBuild.ChangeColliderToObsSize(true);
        }

        obs.ChangeColliderToObsSize(true);

        // Vector3.zero means no previous position, so a building that really stood at the world
        // origin is not removed from there.
        if (kPrevPos != Vector3.zero)
        {
            Pathfinder.Instance.Remove(obs.BuildingResources.ObstacleCollider, kPrevPos, obs.Size);
        }

        Pathfinder.Instance.Recheck(obs.BuildingResources.ObstacleCollider, obs.OwnerTransform.position, obs.Size);

        for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
        {
            DefaultBuilding kBuild = EntityMaster.Instance.UpdateBuildings[i];
            if (kBuild == null)
            {
                continue;
            }

            kBuild.ChangeColliderToOriginSize();
        }

        obs.ChangeColliderToOriginSize();
    }

    /// <summary>
    /// Uses the same collider switching as ReloadObstacle, but for an explicit position and size; a
    /// null obs rechecks that area with no collider.
    /// </summary>
    public void Recheck(DefaultBuilding obs, Vector3 kPos, float fSize)
    {
        for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
        {
            DefaultBuilding kBuild = EntityMaster.Instance.UpdateBuildings[i];
            if (kBuild == null)
            {
                continue;
            }

            kBuild.ChangeColliderToObsSize(true);
        }

        if (obs != null)
        {
            obs.ChangeColliderToObsSize(true);
            Pathfinder.Instance.Recheck(obs.BuildingResources.ObstacleCollider, kPos, fSize);
        }
        else
        {
            Pathfinder.Instance.Recheck(null, kPos, fSize);
        }

        for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
        {
            DefaultBuilding kBuild = EntityMaster.Instance.UpdateBuildings[i];
            if (kBuild == null)
            {
                continue;
            }

            kBuild.ChangeColliderToOriginSize();
        }

        if (obs != null)
        {
            obs.ChangeColliderToOriginSize();
        }
    }

    /// <summary>
    /// Shifts the point by half the map so the map spans 0 to Width * TileSize; edges are inclusive
    /// and y is ignored. Example: Width 40 and TileSize 1 accept x from -20 to 20.
    /// </summary>
    public bool PtInRect(Vector3 position)
    {
        Vector3 world = new Vector3(Width * TileSize * 0.5f, 0, Height * TileSize * 0.5f);
        position += world;

        if (position.x < 0)
            return false;
        if (position.x > Width * TileSize)
            return false;
        if (position.z < 0)
            return false;
        if (position.z > Height * TileSize)
            return false;

        return true;
    }

    /// <summary>
    /// Same as PtInRect with the map shrunk by fRadius on every side; with Width 40, TileSize 1 and
    /// radius 2, x must lie in -18 to 18.
    /// </summary>
    public bool PtInRectRadius(Vector3 position, float fRadius)
    {
        Vector3 world = new Vector3(Width * TileSize * 0.5f, 0, Height * TileSize * 0.5f);
        position += world;

        if (position.x - fRadius < 0)
            return false;
        if (position.x + fRadius > Width * TileSize)
            return false;
        if (position.z - fRadius < 0)
            return false;
        if (position.z + fRadius > Height * TileSize)
            return false;

        return true;
    }

    /// <summary>
    /// Row-major index: with Width 40, point (3, 2) becomes 2 * 40 + 3 = 83.
    /// </summary>
    public RectangleF TileBounds(PointI point)
    {
        return TileBounds(point.Y * Width + point.X);
    }

    /// <summary>
    /// A TileSize square centred on the tile centre, with world x and z stored as the rectangle's X
    /// and Y.
    /// </summary>
    public RectangleF TileBounds(int tileIndex)
    {
        Vector3 point = IndexToWorld(tileIndex);

        return new RectangleF(new PointF(point.x - TileSize * 0.5f, point.z - TileSize * 0.5f), new SizeF(TileSize, TileSize));
    }

    /// <summary>
    /// The full map as a rectangle centred on the world origin, in x and z.
    /// </summary>
    public RectangleF Bounds
    {
        get
        {
            Vector3 harf = new Vector3(Width * TileSize * 0.5f, 0, Height * TileSize * 0.5f);
            return new RectangleF(new PointF(-harf.x, -harf.z), new SizeF(Width * TileSize, Height * TileSize));
        }
    }

    /// <summary>
    /// Reparents under the Buildings group; throws when that object cannot be found.
    /// </summary>
    public void AddBuilding(GameObject go)
    {
        go.transform.parent = BuildingGroup.transform;
    }

    /// <summary>
    /// The rectangle starts half a tile below the building position and spans Size * 2 tiles.
    /// Example: Size 1 and TileSize 1 at (5, 0, 5) cover 4.5 to 6.5 on both axes.
    /// </summary>
    public RectangleF TileBounds(DefaultBuilding obstacle)
    {
        Vector3 point = obstacle.transform.position;

        return new RectangleF(new PointF(point.x - TileSize * 0.5f, point.z - TileSize * 0.5f), new SizeF(obstacle.Size * 2 * TileSize, obstacle.Size * 2 * TileSize));
    }

    public Vector3 GetBuildablePos(Vector3 pos, float fRadius)
    {
        float tInterX = pos.x;
        float tInterY = pos.z;

        // Fractions come from truncation toward zero, so a negative coordinate keeps a negative
        // fraction; -19.3 gives -0.3.
        float refX = tInterX - (int)tInterX;
        float refY = tInterY - (int)tInterY;

        // The margin is the radius plus the Pathfinder's building edge; the .y of the buildable
        // start and end positions is compared with world z.
        fRadius += Pathfinder.Instance.DisableEdgeForBuilding;

        float mMinX = Pathfinder.Instance.MapStartBuildablePosition.x + fRadius;
        float mMinY = Pathfinder.Instance.MapStartBuildablePosition.y + fRadius;

        float mMaxX = Pathfinder.Instance.MapEndBuildablePosition.x - fRadius;
        float mMaxY = Pathfinder.Instance.MapEndBuildablePosition.y - fRadius;


        // A coordinate at or beyond a bound is moved to that bound plus its original fraction, so
        // a max x of 18 and x 19.7 give 18.7; coordinates strictly inside are kept.
        if (tInterX <= mMinX)
        {
            tInterX = mMinX + refX;
        }
        else if (tInterX >= mMaxX)
        {
            tInterX = mMaxX + refX;
        }

        if (tInterY <= mMinY)
        {
            tInterY = mMinY + refY;
        }
        else if (tInterY >= mMaxY)
        {
            tInterY = mMaxY + refY;
        }

        return new Vector3(tInterX, pos.y, tInterY);
    }

    /// <summary>
    /// Probes a square of half-extent ceil(fRadius) in one-unit steps, so fRadius 1.2 gives 5 x 5 =
    /// 25 probes. Each probe that is not walkable and has input set overwrites kOutPos, so the last
    /// match in x-then-y order wins. With no match kOutPos stays position; a match carries y 0
    /// because the probe vector starts at zero.
    /// </summary>
    public void GetBuildablePos(Vector3 position, float fRadius, ref Vector3 kOutPos)
    {
        bool isWalkable;
        bool isDisableBuild;
        bool isStart;
        bool isEnd;
        bool input;
        bool inputcenter;

        int iFullExtent = (int)Mathf.Ceil(fRadius);
        Vector3 kResult = Vector3.zero;

        kOutPos = position;

        for (int x = -iFullExtent; x <= iFullExtent; ++x)
        {
            for (int y = -iFullExtent; y <= iFullExtent; ++y)
            {
                kResult.x = position.x + x;
                kResult.z = position.z + y;

                Pathfinder.Instance.GetNodeInfo(kResult, out isWalkable, out isDisableBuild, out isStart, out isEnd, out input, out inputcenter);

                if (isWalkable == true || input == false)
                {
                    continue;
                }

                kOutPos = kResult;
            }
        }
    }

    public bool EnablePlace(Vector3 pos, float radius, bool bCheckEdge = false)
    {
        bool isWalkable;
        bool isDisableBuild;
        bool isStart;
        bool isEnd;
        bool input;
        bool inputcenter;

        float refX = radius * 0.5f;
        float refY = radius * 0.5f;

        // The footprint corners lie radius / 2 from pos and are turned into tile indices.
        PointI minIndex = WorldToIndex(pos + new Vector3(-refX, 0, -refY));
        PointI maxIndex = WorldToIndex(pos + new Vector3(refX, 0, refY));

        // The max index is exclusive, but at least one column and one row are always checked.
        // Example with Width 40 and TileSize 1: radius 1 at x 0.5 gives indices 20 to 21, so only
        // column 20; radius 2 gives 19 to 21, so columns 19 and 20.
        int iMaxBoundX = Mathf.Max(minIndex.X + 1, maxIndex.X);
        int iMaxBoundY = Mathf.Max(minIndex.Y + 1, maxIndex.Y);

        for (int x = minIndex.X; x < iMaxBoundX; ++x)
        {
            for (int y = minIndex.Y; y < iMaxBoundY; ++y)
            {
                // A cell fails when it is walkable, not a start node or not disableBuild. With
                // bCheckEdge, the first end cell reached returns true at once, before those later
                // tests and without looking at the remaining cells.
                Pathfinder.Instance.GetNodeInfo(x, y, out isWalkable, out isDisableBuild, out isStart, out isEnd, out input, out inputcenter);

                if (isWalkable == true)
                {
                    return false;
                }

                if (bCheckEdge && isEnd == true)
                {
                    return true;
                }

                if (isStart == false)
                {
                    return false;
                }

                if (isDisableBuild == false)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Same scan as EnablePlace; bIgnoreGimmick drops the disableBuild requirement.
    /// </summary>
    public bool EnablePlaceWithCheckGimmick(Vector3 pos, float radius, bool bCheckEdge = false, bool bIgnoreGimmick = false)
    {
        bool isWalkable;
        bool isDisableBuild;
        bool isStart;
        bool isEnd;
        bool input;
        bool inputcenter;

        float refX = radius * 0.5f;
        float refY = radius * 0.5f;

        PointI minIndex = WorldToIndex(pos + new Vector3(-refX, 0, -refY));
        PointI maxIndex = WorldToIndex(pos + new Vector3(refX, 0, refY));

        int iMaxBoundX = Mathf.Max(minIndex.X + 1, maxIndex.X);
        int iMaxBoundY = Mathf.Max(minIndex.Y + 1, maxIndex.Y);

        for (int x = minIndex.X; x < iMaxBoundX; ++x)
        {
            for (int y = minIndex.Y; y < iMaxBoundY; ++y)
            {
                Pathfinder.Instance.GetNodeInfo(x, y, out isWalkable, out isDisableBuild, out isStart, out isEnd, out input, out inputcenter);

                if (isWalkable == true)
                {
                    return false;
                }

                if (bCheckEdge && isEnd == true)
                {
                    return true;
                }

                if (isStart == false)
                {
                    return false;
                }
                if (bIgnoreGimmick == false && isDisableBuild == false)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Checks the cells under a one-tile footprint: true as soon as an end cell is reached, false
    /// when a walkable cell comes first or no cell is an end node.
    /// </summary>
    public bool EnableEdgePlace(Vector3 pos)
    {
        bool isWalkable;
        bool isDisableBuild;
        bool isStart;
        bool isEnd;
        bool input;
        bool inputcenter;

        float refX = 0.5f;
        float refY = 0.5f;

        PointI minIndex = WorldToIndex(pos + new Vector3(-refX, 0, -refY));
        PointI maxIndex = WorldToIndex(pos + new Vector3(refX, 0, refY));

        int iMaxBoundX = Mathf.Max(minIndex.X + 1, maxIndex.X);
        int iMaxBoundY = Mathf.Max(minIndex.Y + 1, maxIndex.Y);

        for (int x = minIndex.X; x < iMaxBoundX; ++x)
        {
            for (int y = minIndex.Y; y < iMaxBoundY; ++y)
            {
                Pathfinder.Instance.GetNodeInfo(x, y, out isWalkable, out isDisableBuild, out isStart, out isEnd, out input, out inputcenter);

                if (isWalkable == true)
                {
                    return false;
                }

                if (isEnd == true)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Raycasts from Camera.main through a screen point, up to 10000 units against kMask, and
    /// accepts only hits inside the map; the returned point is raised 0.2 units. Camera.main must
    /// exist.
    /// </summary>
    public bool ScreenPointToRay(LayerMask kMask, Vector3 kPos, ref Vector3 kReturnPos)
    {
        RaycastHit kHit;
        Ray kRay = Camera.main.ScreenPointToRay(kPos);

        if (Physics.Raycast(kRay, out kHit, 10000, kMask) == false)
        {
            return false;
        }

        if (Instance.PtInRect(kHit.point) == false)
        {
            return false;
        }

        kReturnPos = kHit.point + new Vector3(0f, 0.2f, 0);
        return true;
    }

    /// <summary>
    /// Same as ScreenPointToRay, but also returns the GameObject whose transform was hit.
    /// </summary>
    public bool ScreenPointToRay2(LayerMask kMask, Vector3 kPos, ref Vector3 kReturnPos, ref GameObject kFoundObject)
    {
        RaycastHit kHit;
        Ray kRay = Camera.main.ScreenPointToRay(kPos);

        if (Physics.Raycast(kRay, out kHit, 10000, kMask) == false)
        {
            return false;
        }

        if (Instance.PtInRect(kHit.point) == false)
        {
            return false;
        }

        kReturnPos = kHit.point + new Vector3(0, 0.2f, 0);
        kFoundObject = kHit.transform.gameObject;
        return true;
    }

    /// <summary>
    /// kHit is filled whenever the ray hits, even when the point lies outside the map and false is
    /// returned.
    /// </summary>
    public bool ScreenPointToRay(LayerMask kMask, Vector3 kPos, out RaycastHit kHit)
    {
        Ray kRay = Camera.main.ScreenPointToRay(kPos);

        if (Physics.Raycast(kRay, out kHit, 10000, kMask) == false)
        {
            return false;
        }

        if (Instance.PtInRect(kHit.point) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Like ScreenPointToRay without the map-bounds test.
    /// </summary>
    public bool ScreenPointToRayNoRect(LayerMask kMask, Vector3 kPos, out RaycastHit kHit)
    {
        Ray kRay = Camera.main.ScreenPointToRay(kPos);

        if (Physics.Raycast(kRay, out kHit, 10000, kMask) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// With Width 40, index 83 gives (83 % 40, 83 / 40) = (3, 2).
    /// </summary>
    public PointI Index1dTo2d(int index)
    {
        return new PointI(index % Width, index / Width);
    }

    public Vector3 IndexToWorld(int tileIndex)
    {
        return IndexToWorld(tileIndex % Width, tileIndex / Width);
    }
    
    public Vector3 IndexToWorld(PointI tileIndex)
    {
        return IndexToWorld(tileIndex.X, tileIndex.Y);
    }

    /// <summary>
    /// Tile centres are laid out around the world origin at height 0.02. Example: Width 40 and
    /// TileSize 1 give a middle of 19.5, so x 0 maps to -19.5 and x 39 to 19.5.
    /// </summary>
    public Vector3 IndexToWorld(int x, int y)
    {
        Vector3 middle = new Vector3((Width - 1) * TileSize * 0.5f, 0, (Height - 1) * TileSize * 0.5f);
        Vector3 pos = new Vector3(x * TileSize, 0.02f, y * TileSize) - middle;

        return pos;
    }
    
    /// <summary>
    /// Inverse of IndexToWorld with no clamping: the point is shifted by half the map and divided
    /// by TileSize, truncating toward zero. Example with Width 40 and TileSize 1: x 0.2 gives 20, x
    /// -20.5 gives 0 because -0.5 truncates to 0, and x -21.5 gives -1.
    /// </summary>
    public PointI WorldToIndex(Vector3 worldPos)
    {
        Vector3 middle = new Vector3(Width * TileSize * 0.5f, 0.02f, Height * TileSize * 0.5f);
        worldPos += middle;

        int x = (int)(worldPos.x / TileSize);
        int y = (int)(worldPos.z / TileSize);

        mTmpPoint.X = x;
        mTmpPoint.Y = y;
        return mTmpPoint;
    }

    /// <summary>
    /// m_fPosY holds world z; the position is snapped to its tile centre before indexing.
    /// </summary>
    public PointI WorldToIndex(WD_Struct.NetFloatPos kNetPos)
    {
        Vector3 worldPos = WorldNormalize(kNetPos);
        return WorldToIndex(worldPos);
    }

    /// <summary>
    /// Snaps a point to the centre of the tile it falls in, so with Width 40 and TileSize 1, x 0.2
    /// gives tile 20 and centre 0.5; it depends on WorldToIndex having just filled mTmpPoint.
    /// </summary>
    public Vector3 WorldNormalize(Vector3 worldPos)
    {
        WorldToIndex(worldPos);
        return IndexToWorld(mTmpPoint);
    }

    public Vector3 WorldNormalize(WD_Struct.NetFloatPos kPos)
    {
        return WorldNormalize(new Vector3(kPos.m_fPosX, 0.02f, kPos.m_fPosY));
    }

    /// <summary>
    /// World x and z go to m_fPosX and m_fPosY; with bNormalize the point is first snapped to its
    /// tile centre.
    /// </summary>
    public void MakeNetPos(Vector3 kPos, ref WD_Struct.NetFloatPos kOut, bool bNormalize = true)
    {
        if (bNormalize)
        {
            kPos = WorldNormalize(kPos);
        }

        kOut.m_fPosX = kPos.x;
        kOut.m_fPosY = kPos.z;
    }

    /// <summary>
    /// A size of 1 or less checks just the given point with key 0. Larger sizes check tile centres
    /// in a square of half-extent (int)fSize - 1, at least 1, around kPos using lDBKey, so fSize
    /// 1.5 and 2.5 both check 3 x 3 tiles and fSize 3 checks 5 x 5. Returns true at the first
    /// occupied tile.
    /// </summary>
    public bool IsExistUnitBySize(Vector3 kPos, long lDBKey, float fSize)
    {
        if (fSize <= 1)
        {
            return Pathfinder.Instance.IsExistUnit(kPos, 0);
        }

        int iExtent = (int)fSize - 1;
        if (iExtent < 1)
        {
            iExtent = 1;
        }

        PointI kIndex = WorldToIndex(kPos);
        for (int x = kIndex.X - iExtent; x <= kIndex.X + iExtent; ++x)
        {
            for (int y = kIndex.Y - iExtent; y <= kIndex.Y + iExtent; ++y)
            {
                if (Pathfinder.Instance.IsExistUnit(IndexToWorld(x, y), lDBKey))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the lower corner of the containing tile: its centre minus half a tile in x and z,
    /// with y ending at 0. Example: x 0.2 gives centre 0.5 and corner 0.0.
    /// </summary>
    public Vector3 WorldNormalizeLeftTop(Vector3 worldPos)
    {
        WorldToIndex(worldPos);
        return IndexToWorld(mTmpPoint) - new Vector3(TileSize * 0.5f, 0.02f, TileSize * 0.5f);
    }

    /// <summary>
    /// Spirals outward from the target in one-unit steps for ((int)fAttackableDistance * 2) squared
    /// probes, 36 for a distance of 3. Each walkable probe whose snapped node lies within
    /// fAttackableDistance of the target, compared as squared and truncated values, is scored 10000
    /// minus its squared distance to the attacker, so the highest score marks the node nearest the
    /// attacker; ties go to the later probe.
    /// </summary>
    private bool GetNearAttackablePos2(EntitySystem.Entity kAttacker, EntitySystem.Entity kTarget, float fAttackableDistance, bool bForceFind, ref Vector3 FoundPos)
    {
        int iState = 0;
        int iStep = 0;
        int iLimit = 1;
        int iScanWidth = 0;

        Vector3 CurrentPos = kTarget.GetPosition();
        // Starting at -1 means a node is accepted only with a score of at least -1, which is a
        // squared distance to the attacker of at most 10001.
        int iMinValue = -1;
        bool bFoundAnyWay = false;
        int iAttackDistance = (int)(fAttackableDistance * fAttackableDistance);
        int iMaxCheck = (int)fAttackableDistance * 2;
        for (int i = 0; i < iMaxCheck * iMaxCheck; ++i)
        {
            iStep++;
            if (2 <= iScanWidth)
            {
                iLimit += 1;
                iScanWidth = 0;
            }

            Vector3 CheckPos = Pathfinder.Instance.GetNodePos(CurrentPos);
            if (Pathfinder.Instance.IsWalkable(CurrentPos))
            {
                // The target's y is copied so that the range test compares only x and z.
                CheckPos.y = kTarget.GetPosition().y;
                int iMag = (int)(CheckPos - kTarget.GetPosition()).sqrMagnitude;
                if (iAttackDistance >= iMag)
                {
                    int iDist = (int)(CheckPos - kAttacker.GetPosition()).sqrMagnitude;
                    int iVal = 0;

                    iVal = 10000 - iDist;

                    if (iMinValue <= iVal)
                    {
                        bFoundAnyWay = true;
                        FoundPos = CheckPos;
                        iMinValue = iVal;
                    }
                }
            }

            // Each probe is taken before moving. Legs run +x, +z, -x, -z and grow by one every two
            // turns, giving lengths 1, 1, 2, 2, 3, 3, so from (0, 0) the probes are (0,0), (1,0),
            // (1,1), (0,1), (-1,1), (-1,0), (-1,-1), (0,-1), (1,-1), (2,-1).
            if (iState == 0)
            {
                CurrentPos.x += 1;

                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 1;
                    iScanWidth++;
                }
            }
            else if (iState == 1)
            {
                CurrentPos.z += 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 2;
                    iScanWidth++;
                }
            }
            else if (iState == 2)
            {
                CurrentPos.x -= 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 3;
                    iScanWidth++;
                }
            }
            else if (iState == 3)
            {
                CurrentPos.z -= 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 0;
                    iScanWidth++;
                }
            }
        }

        return bFoundAnyWay;
    }

    /// <summary>
    /// Same spiral and scoring as GetNearAttackablePos2, but a probe must also be free of other
    /// units for the attacker's size and key.
    /// </summary>
    public bool GetNearAttackablePos(EntitySystem.Entity kAttacker, EntitySystem.Entity kTarget, float fAttackableDistance, bool bForceFind, ref Vector3 FoundPos)
    {
        int iState = 0;
        int iStep = 0;
        int iLimit = 1;
        int iScanWidth = 0;

        Vector3 CurrentPos = kTarget.GetPosition();
        int iMinValue = -1;
        bool bFoundAnyWay = false;
        int iAttackDistance = (int)(fAttackableDistance * fAttackableDistance);
        int iMaxCheck = (int)fAttackableDistance * 2;
        for (int i = 0; i < iMaxCheck * iMaxCheck; ++i)
        {
            iStep++;
            if (2 <= iScanWidth)
            {
                iLimit += 1;
                iScanWidth = 0;
            }

            Vector3 CheckPos = Pathfinder.Instance.GetNodePos(CurrentPos);
            if (Pathfinder.Instance.IsWalkable(CurrentPos) && IsExistUnitBySize(CurrentPos, kAttacker.DBKey, kAttacker.Size) == false)
            {
                CheckPos.y = kTarget.GetPosition().y;
                int iMag = (int)(CheckPos - kTarget.GetPosition()).sqrMagnitude;
                if (iAttackDistance >= iMag)
                {
                    int iDist = (int)(CheckPos - kAttacker.GetPosition()).sqrMagnitude;
                    int iVal = 0;

                    iVal = 10000 - iDist;

                    if (iMinValue <= iVal)
                    {
                        bFoundAnyWay = true;
                        FoundPos = CheckPos;
                        iMinValue = iVal;
                    }
                }
            }

            if (iState == 0)
            {
                CurrentPos.x += 1;

                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 1;
                    iScanWidth++;
                }
            }
            else if (iState == 1)
            {
                CurrentPos.z += 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 2;
                    iScanWidth++;
                }
            }
            else if (iState == 2)
            {
                CurrentPos.x -= 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 3;
                    iScanWidth++;
                }
            }
            else if (iState == 3)
            {
                CurrentPos.z -= 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 0;
                    iScanWidth++;
                }
            }
        }

        // With bForceFind and no candidate, GetCloseNode supplies the result, and true is returned
        // even when that result is Vector3.zero.
        if (bForceFind == true && bFoundAnyWay == false)
        {
            bFoundAnyWay = true;
            FoundPos = GetCloseNode(kAttacker, kTarget, (int)fAttackableDistance);
        }

        return bFoundAnyWay;
    }

    /// <summary>
    /// Steps from the target toward the attacker 0.4 units at a time for Size * 6 steps, so Size 1
    /// reaches 2.4 units. Returns the snapped node of the first position that is not walkable and
    /// is a start node, or Vector3.zero when there is none.
    /// </summary>
    public Vector3 GetCloseNode(EntitySystem.Entity kAttacker, EntitySystem.Entity kTarget, int iAttackDistance)
    {
        Vector3 vDir = (kAttacker.GetPosition() - kTarget.GetPosition());
        vDir.y = 0;
        // When attacker and target share x and z, Normalize leaves a zero vector and every step
        // tests the target's own position.
        vDir.Normalize();

        for (int i = 1; i <= kTarget.Size * 6; ++i)
        {
            Vector3 kCheckPos = kTarget.GetPosition() + vDir * (0.4f * i);

            bool isWalkable;
            bool isDisableBuild;
            bool isStart;
            bool isEnd;
            bool input;
            bool inputcenter;
            Pathfinder.Instance.GetNodeInfo(kCheckPos, out isWalkable, out isDisableBuild, out isStart, out isEnd, out input, out inputcenter);

            if (isWalkable == false && isStart == true)
            {
                return Pathfinder.Instance.GetNodePos(kCheckPos);
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Spirals from kPos for up to Width * Height probes and returns the tile centre of the first
    /// position that is not walkable, is a start node and is not an input centre; otherwise kPos
    /// comes back unchanged and not snapped.
    /// </summary>
    public Vector3 GetNearEnterablePos(Vector3 kPos)
    {
        int iState = 0;
        int iStep = 0;
        int iLimit = 1;
        int iScanWidth = 0;
        int iScanPos = 0;

        Vector3 CurrentPos = kPos;

        float fMinX = Width * -0.5f;
        float fMaxX = Width * 0.5f;
        float fMaxZ = Height * 0.5f;
        float fMinZ = Height * -0.5f;

        Vector3 kResult = Vector3.zero;

        for (int i = 0; i < Width * Height; ++i)
        {
            iScanPos += 1;
            iStep += 1;

            if (2 <= iScanWidth)
            {
                iLimit += 1;
                iScanWidth = 0;
            }

            bool isWalkable;
            bool isDisableBuild;
            bool isStart;
            bool isEnd;
            bool input;
            bool inputcenter;
            Pathfinder.Instance.GetNodeInfo(CurrentPos, out isWalkable, out isDisableBuild, out isStart, out isEnd, out input, out inputcenter);

            if (isWalkable == false && isStart == true && inputcenter == false)
            {
                return WorldNormalize(CurrentPos);
            }

            if (iState == 0)
            {
                CurrentPos.x += 1;

                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 1;
                    iScanWidth++;
                }
            }
            else if (iState == 1)
            {
                CurrentPos.z += 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 2;
                    iScanWidth++;
                }
            }
            else if (iState == 2)
            {
                CurrentPos.x -= 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 3;
                    iScanWidth++;
                }
            }
            else if (iState == 3)
            {
                CurrentPos.z -= 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 0;
                    iScanWidth++;
                }
            }
        }

        return kPos;
    }

    /// <summary>
    /// Casts through a random viewport point, both coordinates in 0.1 to 0.5, onto the Field layer
    /// and searches outward from the hit; without a hit it falls back to a random map position.
    /// Success means the result differs from the start, so a start already at the centre of a
    /// qualifying tile counts as failure. With bIsBuilding, GetNearEmptyPos also marks the found
    /// nodes through SetDisableBuild.
    /// </summary>
    public bool GetViewportRandomEmptyPos(float fSize, ref Vector3 kFoundPos, bool bIsBuilding = true, bool bWriteDisable = false, bool bForTutorial = false, bool bCheckArrangeArea = false, bool bCheckWater = false)
    {
        RaycastHit hit;
        float fWX = UnityEngine.Random.Range(0.1f, 0.5f);
        float fWY = UnityEngine.Random.Range(0.1f, 0.5f);
        
        Ray worldRay = LandCamera.Instance.TargetCamera.ViewportPointToRay(new Vector3(fWX, fWY, 0));
        LayerMask mask = (1 << LayerMask.NameToLayer("Field"));

        if (Physics.Raycast(worldRay, out hit, 10000, mask))
        {
            Vector3 kStartPos = new Vector3(hit.point.x, 0.02f, hit.point.z);
            kFoundPos = GetNearEmptyPos(kStartPos, fSize, bIsBuilding, bWriteDisable, bForTutorial, bCheckArrangeArea, bCheckWater);
            return kFoundPos != kStartPos;
        }

        return GetRandomEmptyPos(fSize, ref kFoundPos, bIsBuilding, bWriteDisable, bForTutorial, bCheckArrangeArea, bCheckWater);
    }

    public bool GetRandomEmptyPos(float fSize, ref Vector3 kFoundPos, bool bIsBuilding = true, bool bWriteDisable = false, bool bForTutorial = false, bool bCheckArrangeArea = false, bool bCheckWater = false)
    {
        // Start coordinates are integers drawn between the Pathfinder's map start and end, x from
        // .x and z from .y.
        int iX = EntityMaster.Instance.RandomRange((int)Pathfinder.Instance.MapStartPosition.x, (int)Pathfinder.Instance.MapEndPosition.x);
        int iY = EntityMaster.Instance.RandomRange((int)Pathfinder.Instance.MapStartPosition.y, (int)Pathfinder.Instance.MapEndPosition.y);

        // GetNearEmptyPos hands back its start unchanged when no square passes.
        Vector3 kStartPos = new Vector3(iX, 0.02f, iY);
        kFoundPos = GetNearEmptyPos(kStartPos, fSize, bIsBuilding, bWriteDisable, bForTutorial, bCheckArrangeArea, bCheckWater);
        return kFoundPos != kStartPos;
    }

    /// <summary>
    /// Searches one position per size with building rules, so each success marks its nodes through
    /// SetDisableBuild before the next size is searched. Failures and Vector3.zero results are
    /// dropped, so the list can be shorter than kSizeList and stop lining up with it by index; true
    /// only when every size was placed.
    /// </summary>
    public bool GetRandomEmptyPos(List<float> kSizeList, ref List<Vector3> kFoundPosList)
    {
        List<PathNode> kNodes = new List<PathNode>();
        kFoundPosList.Clear();
        for (int i = 0; i < kSizeList.Count; ++i)
        {
            Vector3 kFoundPos = Vector3.zero;
            if(GetRandomEmptyPos(kSizeList[i], ref kFoundPos, true, true) && kFoundPos != Vector3.zero)
            {
                kFoundPosList.Add(kFoundPos);
            }
        }


        return kFoundPosList.Count == kSizeList.Count;
    }

    /// <summary>
    /// Spirals from kPos for up to Width * Height positions and returns the tile centre of the
    /// first one whose whole square of half-extent ceil(fSize) has no walkable cell and only start
    /// nodes; fSize 1 checks 3 x 3 = 9 cells. Returns Vector3.zero when no position qualifies.
    /// </summary>
    public Vector3 GetNearWalkable(Vector3 kPos, float fSize)
    {         
        int iState = 0;
        int iStep = 0;
        int iLimit = 1;
        int iScanWidth = 0;
        int iScanPos = 0;

        Vector3 CurrentPos = kPos;

        float fMinX = Width * -0.5f;
        float fMaxX = Width * 0.5f;
        float fMaxZ = Height * 0.5f;
        float fMinZ = Height * -0.5f;


        Vector3 kResult = Vector3.zero;
        float start = Time.time;

        int iFullExtent = (int)Mathf.Ceil(fSize);
        for (int i = 0; i < Width * Height; ++i)
        {
            iScanPos += 1;
            iStep += 1;

            if (2 <= iScanWidth)
            {
                iLimit += 1;
                iScanWidth = 0;
            }

            List<Vector3> CheckNodeList = new List<Vector3>();
            bool bResult = true;
            for (int x = -iFullExtent; x <= iFullExtent; ++x)
            {
                for (int y = -iFullExtent; y <= iFullExtent; ++y)
                {
                    kResult.x = CurrentPos.x + x;
                    kResult.z = CurrentPos.z + y;

                    bool isWalkable;
                    bool isDisableBuild;
                    bool isStart;
                    bool isEnd;
                    bool input;
                    bool inputcenter;
                    Pathfinder.Instance.GetNodeInfo(kResult, out isWalkable, out isDisableBuild, out isStart, out isEnd, out input, out inputcenter);

                    if (isWalkable == true || isStart == false)
                    {
                        bResult = false;
                    }

                    CheckNodeList.Add(kResult);
                }
            }

            if (bResult == true)
            {
                return WorldNormalize(CurrentPos);
            }

            if (iState == 0)
            {
                CurrentPos.x += 1;

                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 1;
                    iScanWidth++;
                }
            }
            else if (iState == 1)
            {
                CurrentPos.z += 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 2;
                    iScanWidth++;
                }
            }
            else if (iState == 2)
            {
                CurrentPos.x -= 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 3;
                    iScanWidth++;
                }
            }
            else if (iState == 3)
            {
                CurrentPos.z -= 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 0;
                    iScanWidth++;
                }
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Spirals from kPos for up to Width * Height positions and returns the tile centre of the
    /// first position whose whole square of cells passes the flag tests chosen by the options.
    /// Buildings need every cell to be not walkable, a start node, not an input centre,
    /// disableBuild, input set and not an end node; non-buildings can drop disableBuild and add a
    /// water test.
    /// </summary>
    public Vector3 GetNearEmptyPos(Vector3 kPos, float fSize = 1.0f, bool bIsBuilding = false, bool bWriteDisable = false, bool bForTutorial = false, bool bCheckArrangeArea = true, bool bIsCheckWaterLayer = false)
    {
        int iState = 0;
        int iStep = 0;
        int iLimit = 1;
        int iScanWidth = 0;
        int iScanPos = 0;

        Vector3 CurrentPos = kPos;

        float fMinX = Width * -0.5f;
        float fMaxX = Width * 0.5f;
        float fMaxZ = Height * 0.5f;
        float fMinZ = Height * -0.5f;


        Vector3 kResult = Vector3.zero;
        float start = Time.time;

        // The half-extent is ceil(fSize), one less for non-buildings, so fSize 1 checks 3 x 3
        // cells for a building but only the centre cell otherwise.
        int iFullExtent = (int)Mathf.Ceil(fSize);
        if (bIsBuilding == false)
        {
            iFullExtent--;
        }

        for (int i = 0; i < Width * Height; ++i)
        {
            iScanPos += 1;
            iStep += 1;

            if (2 <= iScanWidth)
            {
                iLimit += 1;
                iScanWidth = 0;
            }

            List<Vector3> CheckNodeList = new List<Vector3>();
            bool bResult = true;
            for (int x = -iFullExtent; x <= iFullExtent; ++x)
            {
                for (int y = -iFullExtent; y <= iFullExtent; ++y)
                {
                    kResult.x = CurrentPos.x + x;
                    kResult.z = CurrentPos.z + y;

                    bool isWalkable;
                    bool isDisableBuild;
                    bool isStart;
                    bool isEnd;
                    bool input;
                    bool inputcenter;
                    Pathfinder.Instance.GetNodeInfo(kResult, out isWalkable, out isDisableBuild, out isStart, out isEnd, out input, out inputcenter);

                    // Non-building searches without the arrange-area check treat every cell as
                    // disableBuild, which drops that requirement.
                    if (bIsBuilding == false && bCheckArrangeArea == false)
                    {
                        isDisableBuild = true;
                    }

                    // A failed cell leaves bResult false, but the loops still visit every cell, so
                    // CheckNodeList always holds the full square.
                    if (isWalkable == true || isStart == false || inputcenter == true ||isDisableBuild == false)
                    {
                        bResult = false;
                    }

                    // The water test runs only for non-buildings and only while no cell has failed
                    // yet; it needs a Water-layer hit on a ray cast down from height 2000 over
                    // 3000 units.
                    if (bIsCheckWaterLayer == true && bResult == true)
                    {
                        if (bIsBuilding == false)
                        {
                            if (Physics.Raycast(new Vector3(kResult.x, 2000.0f, kResult.z), Vector3.down, 3000.0f, 1 << LayerMask.NameToLayer("Water")) == false)
                            {
                                isDisableBuild = false;
                                bResult = false;
                            }
                        }
                    }

                    // Buildings also need input set and no end node in every cell.
                    if (bIsBuilding == true && input == false)
                    {
                        bResult = false;
                    }

                    if (bIsBuilding == true && isEnd == true)
                    {
                        bResult = false;
                    }

                    CheckNodeList.Add(kResult);
                }
            }

            if (bResult == true)
            {
                // On success the whole square is marked through SetDisableBuild for buildings and
                // set not arrangable for tutorial placement, before the snapped centre is
                // returned.
                if (bIsBuilding == true)
                {
                    CheckNodeList.ForEach(x => Pathfinder.Instance.SetDisableBuild(x));
                }

                if (bForTutorial)
                {
                    for (int x = -iFullExtent; x <= iFullExtent; ++x)
                    {
                        for (int y = -iFullExtent; y <= iFullExtent; ++y)
                        {
                            Vector3 kTempPos = Vector3.zero;
                            kTempPos.x = CurrentPos.x + x;
                            kTempPos.z = CurrentPos.z + y;

                            Pathfinder.Instance.SetArrangable(kTempPos, false);
                        }
                    }
                }

                return WorldNormalize(CurrentPos);
            }

            if (iState == 0)
            {
                CurrentPos.x += 1;

                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 1;
                    iScanWidth++;
                }
            }
            else if (iState == 1)
            {
                CurrentPos.z += 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 2;
                    iScanWidth++;
                }
            }
            else if (iState == 2)
            {
                CurrentPos.x -= 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 3;
                    iScanWidth++;
                }
            }
            else if (iState == 3)
            {
                CurrentPos.z -= 1;
                if (iStep >= iLimit)
                {
                    iStep = 0;
                    iState = 0;
                    iScanWidth++;
                }
            }
        }

        // After Width * Height failed positions kPos comes back unchanged, which GetRandomEmptyPos
        // and GetViewportRandomEmptyPos read as failure.
        return kPos;
    }
}
