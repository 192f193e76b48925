using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tile of the Pathfinder grid. Index is row-major (y * width + x) and Position the tile centre.
/// </summary>
public class PathNode
{
    public int Index;
    public Vector3 Position;

    public int X;
    public int Y;

    /// <summary>Inside the map.</summary>
    public bool Start;
    /// <summary>Inside the map but outside the buildable rectangle: the edge band.</summary>
    public bool End;
    /// <summary>Inside the buildable rectangle.</summary>
    public bool Input;
    /// <summary>Under an environment object whose tag is in DisableAreaTags.</summary>
    public bool InputCenter;
    /// <summary>Free for placing units and buildings; cleared by SetArrangable(false) and SetDisableBuild.</summary>
    public bool Arrangable = true;

    /// <summary>Hash codes of the obstacle colliders covering the tile.</summary>
    public List<int> Obstacles = new List<int>();
    /// <summary>Entities standing on or holding the tile; an entity may be listed more than once.</summary>
    public List<EntitySystem.Entity> Units = new List<EntitySystem.Entity>();
    /// <summary>Tiles marked entered without an entity (SetEnter).</summary>
    public int EnterCount;

    public bool IsBlocked
    {
        get { return Obstacles.Count > 0 || InputCenter; }
    }
}

/// <summary>
/// The grid map shared by battle units, town residents and town building placement. The map is a
/// Width x Height grid of square tiles of Tilesize, centred on the origin, matching
/// TileLayerHelper's IndexToWorld and WorldToIndex. Buildings block the tiles under their obstacle
/// collider (registered through Recheck and ReloadMap); A* (FindPathImmediate) finds 8-way paths
/// around them, never cutting a blocked corner. Units record the tiles they stand on and the goals
/// they reserve (EnterNode/LeaveNode), and placement flags mark where units and buildings may be
/// placed.
/// </summary>
public class Pathfinder : MonoBehaviour
{
    private static Pathfinder _Instance;

    public static Pathfinder Instance
    {
        get { return _Instance; }
        set { _Instance = value; }
    }

    public int MapWidth = 80;
    public int MapHeight = 80;
    public int Tilesize = 1;

    /// <summary>Corners of the map on the ground plane; .y holds world z.</summary>
    public Vector2 MapStartPosition;
    public Vector2 MapEndPosition;

    /// <summary>Corners of the rectangle buildings may use; all zero means the whole map.</summary>
    public Vector2 MapStartBuildablePosition;
    public Vector2 MapEndBuildablePosition;

    /// <summary>Extra margin kept free between buildings and the buildable edge.</summary>
    public float DisableEdgeForBuilding = 0.0f;

    /// <summary>Tags of environment objects under the map whose tiles units may not use.</summary>
    public List<string> DisableAreaTags = new List<string>();

    [HideInInspector]
    public PathNode[] Map;

    private class ObstacleInfo
    {
        public GameObject Collider;
        public Vector3 Center;
        public float Size;
    }

    private Dictionary<int, ObstacleInfo> mObstacles = new Dictionary<int, ObstacleInfo>();

    void Awake()
    {
        if (_Instance == null)
        {
            _Instance = this;
        }
    }

    public int GetWidth()
    {
        return MapWidth;
    }

    public int GetHeight()
    {
        return MapHeight;
    }

    #region Map
    /// <summary>
    /// Builds an empty grid: every tile inside the map, the buildable rectangle marked, all tiles
    /// free and arrangeable.
    /// </summary>
    public void CreateMap()
    {
        if (Tilesize <= 0)
        {
            Tilesize = 1;
        }

        float fHalfW = MapWidth * Tilesize * 0.5f;
        float fHalfH = MapHeight * Tilesize * 0.5f;
        MapStartPosition = new Vector2(-fHalfW, -fHalfH);
        MapEndPosition = new Vector2(fHalfW, fHalfH);

        if (MapStartBuildablePosition == Vector2.zero && MapEndBuildablePosition == Vector2.zero)
        {
            MapStartBuildablePosition = MapStartPosition;
            MapEndBuildablePosition = MapEndPosition;
        }

        Map = new PathNode[MapWidth * MapHeight];
        for (int y = 0; y < MapHeight; ++y)
        {
            for (int x = 0; x < MapWidth; ++x)
            {
                PathNode kNode = new PathNode();
                kNode.X = x;
                kNode.Y = y;
                kNode.Index = y * MapWidth + x;
                kNode.Position = IndexToWorld(x, y);
                kNode.Start = true;
                Map[kNode.Index] = kNode;
            }
        }

        mObstacles.Clear();
        RefreshAreaFlags();
    }

    /// <summary>
    /// Rebuilds the blocking from what is on the map now: the enabled obstacle colliders of the
    /// registered buildings and the environment disable areas. Placement flags and units are kept.
    /// </summary>
    public void ReloadMap()
    {
        if (Map == null)
        {
            CreateMap();
        }

        if (EntityMaster.Instance != null)
        {
            for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
            {
                DefaultBuilding kBuilding = EntityMaster.Instance.UpdateBuildings[i];
                if (kBuilding == null || kBuilding.BuildingResources == null || kBuilding.BuildingResources.ObstacleCollider == null)
                {
                    continue;
                }

                Register(kBuilding.BuildingResources.ObstacleCollider, kBuilding.OwnerTransform.position, kBuilding.Size);
            }
        }

        RefreshAreaFlags();
        for (int i = 0; i < Map.Length; ++i)
        {
            RecomputeNode(Map[i]);
        }
    }

    /// <summary>Forgets every obstacle, unit and placement mark; the map itself stays.</summary>
    public void ClearNodes()
    {
        mObstacles.Clear();
        if (Map == null)
        {
            return;
        }

        for (int i = 0; i < Map.Length; ++i)
        {
            PathNode kNode = Map[i];
            kNode.Obstacles.Clear();
            kNode.Units.Clear();
            kNode.EnterCount = 0;
            kNode.Arrangable = true;
        }
    }

    /// <summary>Makes every tile arrangeable and buildable again.</summary>
    public void ClearDisableAreas()
    {
        if (Map == null)
        {
            return;
        }

        for (int i = 0; i < Map.Length; ++i)
        {
            Map[i].Arrangable = true;
        }
    }

    /// <summary>Forgets which tiles units stand on or hold as goals.</summary>
    public void ClearReserveAndExist()
    {
        if (Map == null)
        {
            return;
        }

        for (int i = 0; i < Map.Length; ++i)
        {
            Map[i].Units.Clear();
            Map[i].EnterCount = 0;
        }
    }

    private void RefreshAreaFlags()
    {
        float fMinX = MapStartBuildablePosition.x + DisableEdgeForBuilding;
        float fMinZ = MapStartBuildablePosition.y + DisableEdgeForBuilding;
        float fMaxX = MapEndBuildablePosition.x - DisableEdgeForBuilding;
        float fMaxZ = MapEndBuildablePosition.y - DisableEdgeForBuilding;

        List<Transform> kAreas = new List<Transform>();
        if (DisableAreaTags.Count > 0)
        {
            Transform[] kChildren = GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < kChildren.Length; ++i)
            {
                if (kChildren[i] != transform && DisableAreaTags.Contains(kChildren[i].tag))
                {
                    kAreas.Add(kChildren[i]);
                }
            }
        }

        for (int i = 0; i < Map.Length; ++i)
        {
            PathNode kNode = Map[i];
            Vector3 kPos = kNode.Position;
            kNode.Input = kPos.x >= fMinX && kPos.x <= fMaxX && kPos.z >= fMinZ && kPos.z <= fMaxZ;
            kNode.End = !kNode.Input;

            kNode.InputCenter = false;
            for (int k = 0; k < kAreas.Count; ++k)
            {
                Vector3 kCenter = kAreas[k].position;
                Vector3 kScale = kAreas[k].lossyScale;
                if (Mathf.Abs(kPos.x - kCenter.x) <= Mathf.Abs(kScale.x) * 0.5f
                    && Mathf.Abs(kPos.z - kCenter.z) <= Mathf.Abs(kScale.z) * 0.5f)
                {
                    kNode.InputCenter = true;
                    kNode.Input = false;
                    break;
                }
            }
        }
    }
    #endregion

    #region Obstacles
    /// <summary>
    /// Re-evaluates the tiles around kPos (within fSize tiles plus one). A non-null collider object
    /// is first registered as standing at kPos with the given size; a tile is blocked while an
    /// enabled obstacle collider covers it.
    /// </summary>
    public void Recheck(GameObject kCollider, Vector3 kPos, float fSize)
    {
        if (Map == null)
        {
            return;
        }

        if (kCollider != null)
        {
            Register(kCollider, kPos, fSize);
        }

        RecomputeArea(kPos, fSize);
    }

    /// <summary>
    /// Takes the collider off the map at its previous position kPrevPos.
    /// </summary>
    public void Remove(GameObject kCollider, Vector3 kPrevPos, float fSize)
    {
        if (Map == null)
        {
            return;
        }

        if (kCollider != null)
        {
            mObstacles.Remove(kCollider.GetHashCode());
        }

        RecomputeArea(kPrevPos, fSize);
    }

    private void Register(GameObject kCollider, Vector3 kPos, float fSize)
    {
        int iHash = kCollider.GetHashCode();
        ObstacleInfo kInfo;
        if (!mObstacles.TryGetValue(iHash, out kInfo))
        {
            kInfo = new ObstacleInfo();
            mObstacles.Add(iHash, kInfo);
        }

        // A building that moved leaves its old tiles; they are cleared when rechecked.
        if (kInfo.Collider != null && (kInfo.Center != kPos || kInfo.Size != fSize))
        {
            Vector3 kOldCenter = kInfo.Center;
            float fOldSize = kInfo.Size;
            kInfo.Center = kPos;
            kInfo.Size = fSize;
            RecomputeArea(kOldCenter, fOldSize);
        }

        kInfo.Collider = kCollider;
        kInfo.Center = kPos;
        kInfo.Size = fSize;
    }

    private void RecomputeArea(Vector3 kPos, float fSize)
    {
        int iExtent = Mathf.CeilToInt(fSize / Tilesize) + 1;
        int iCX;
        int iCY;
        WorldToIndex(kPos, out iCX, out iCY);

        for (int y = iCY - iExtent; y <= iCY + iExtent; ++y)
        {
            for (int x = iCX - iExtent; x <= iCX + iExtent; ++x)
            {
                PathNode kNode = GetNode(x, y);
                if (kNode != null)
                {
                    RecomputeNode(kNode);
                }
            }
        }
    }

    private static bool IsObstacleEnabled(GameObject kCollider)
    {
        if (kCollider == null || !kCollider.activeInHierarchy)
        {
            return false;
        }

        Collider kComponent = kCollider.collider;
        return kComponent != null && kComponent.enabled;
    }

    /// <summary>
    /// A building of Size s covers the tiles within (int)(s - 1) of its centre tile, as
    /// DefaultBuilding.IsInsideObstacleArea does.
    /// </summary>
    private bool Covers(ObstacleInfo kInfo, PathNode kNode)
    {
        int iHalf = Mathf.Max(0, (int)(kInfo.Size - 1.0f));
        int iCX;
        int iCY;
        WorldToIndex(kInfo.Center, out iCX, out iCY);
        return Mathf.Abs(kNode.X - iCX) <= iHalf && Mathf.Abs(kNode.Y - iCY) <= iHalf;
    }

    private void RecomputeNode(PathNode kNode)
    {
        kNode.Obstacles.Clear();
        foreach (KeyValuePair<int, ObstacleInfo> kPair in mObstacles)
        {
            if (IsObstacleEnabled(kPair.Value.Collider) && Covers(kPair.Value, kNode))
            {
                kNode.Obstacles.Add(kPair.Key);
            }
        }
    }
    #endregion

    #region Node queries
    public Vector3 IndexToWorld(int x, int y)
    {
        return new Vector3(x * Tilesize - (MapWidth - 1) * Tilesize * 0.5f, 0.02f, y * Tilesize - (MapHeight - 1) * Tilesize * 0.5f);
    }

    public void WorldToIndex(Vector3 kPos, out int x, out int y)
    {
        x = Mathf.FloorToInt((kPos.x + MapWidth * Tilesize * 0.5f) / Tilesize);
        y = Mathf.FloorToInt((kPos.z + MapHeight * Tilesize * 0.5f) / Tilesize);
    }

    public PathNode GetNode(int x, int y)
    {
        if (Map == null || x < 0 || y < 0 || x >= MapWidth || y >= MapHeight)
        {
            return null;
        }

        return Map[y * MapWidth + x];
    }

    public PathNode GetNode(Vector3 kPos)
    {
        int x;
        int y;
        WorldToIndex(kPos, out x, out y);
        return GetNode(x, y);
    }

    /// <summary>
    /// The tile under kPos; outside the map a detached node with Index -1 at kPos.
    /// </summary>
    public PathNode Find(Vector3 kPos)
    {
        PathNode kNode = GetNode(kPos);
        if (kNode != null)
        {
            return kNode;
        }

        PathNode kNone = new PathNode();
        kNone.Index = -1;
        kNone.Position = kPos;
        return kNone;
    }

    public int GetNodeIndex(Vector3 kPos)
    {
        PathNode kNode = GetNode(kPos);
        return kNode != null ? kNode.Index : -1;
    }

    /// <summary>The centre of the tile under kPos at the height of kPos; kPos itself outside the map.</summary>
    public Vector3 GetNodePos(Vector3 kPos)
    {
        PathNode kNode = GetNode(kPos);
        if (kNode == null)
        {
            return kPos;
        }

        return new Vector3(kNode.Position.x, kPos.y, kNode.Position.z);
    }

    /// <summary>
    /// Reports a tile: blocked (by an obstacle or a disable area), arrangeable, inside the map,
    /// on the edge band, inside the buildable rectangle, under a disable area. Outside the map
    /// the tile is blocked and every other answer is false.
    /// </summary>
    public void GetNodeInfo(Vector3 kPos, out bool bBlocked, out bool bArrangable, out bool bStart, out bool bEnd, out bool bInput, out bool bInputCenter)
    {
        int x;
        int y;
        WorldToIndex(kPos, out x, out y);
        GetNodeInfo(x, y, out bBlocked, out bArrangable, out bStart, out bEnd, out bInput, out bInputCenter);
    }

    public void GetNodeInfo(int x, int y, out bool bBlocked, out bool bArrangable, out bool bStart, out bool bEnd, out bool bInput, out bool bInputCenter)
    {
        PathNode kNode = GetNode(x, y);
        if (kNode == null)
        {
            bBlocked = true;
            bArrangable = false;
            bStart = false;
            bEnd = false;
            bInput = false;
            bInputCenter = false;
            return;
        }

        bBlocked = kNode.IsBlocked;
        bArrangable = kNode.Arrangable;
        bStart = kNode.Start;
        bEnd = kNode.End;
        bInput = kNode.Input;
        bInputCenter = kNode.InputCenter;
    }

    public bool IsWalkable(Vector3 kPos)
    {
        PathNode kNode = GetNode(kPos);
        return kNode != null && !kNode.IsBlocked;
    }

    /// <summary>True inside the buildable rectangle, away from disable areas.</summary>
    public bool IsBuildable(Vector3 kPos)
    {
        PathNode kNode = GetNode(kPos);
        return kNode != null && kNode.Input && !kNode.InputCenter;
    }

    /// <summary>
    /// Marks the tile as free or not free for placing units. True when the tile exists and its mark
    /// changed, so callers restore only what they took.
    /// </summary>
    public bool SetArrangable(Vector3 kPos, bool bArrangable)
    {
        PathNode kNode = GetNode(kPos);
        if (kNode == null || kNode.Arrangable == bArrangable)
        {
            return false;
        }

        kNode.Arrangable = bArrangable;
        return true;
    }

    /// <summary>Reserves the tile for a building, so later placement searches avoid it.</summary>
    public void SetDisableBuild(Vector3 kPos)
    {
        PathNode kNode = GetNode(kPos);
        if (kNode != null)
        {
            kNode.Arrangable = false;
        }
    }
    #endregion

    #region Units
    /// <summary>
    /// Records that kEntity stands on, or holds as its goal, the tile under kPos. Each call adds
    /// one hold, and LeaveNode removes one.
    /// </summary>
    public void EnterNode(Vector3 kPos, EntitySystem.Entity kEntity)
    {
        PathNode kNode = GetNode(kPos);
        if (kNode != null && kEntity != null)
        {
            kNode.Units.Add(kEntity);
        }
    }

    public void LeaveNode(Vector3 kPos, EntitySystem.Entity kEntity)
    {
        PathNode kNode = GetNode(kPos);
        if (kNode != null)
        {
            kNode.Units.Remove(kEntity);
        }
    }

    public bool HasUnit(Vector3 kPos, EntitySystem.Entity kEntity)
    {
        PathNode kNode = GetNode(kPos);
        return kNode != null && kNode.Units.Contains(kEntity);
    }

    /// <summary>Marks the tile as taken before the unit that will stand there exists.</summary>
    public void SetEnter(Vector3 kPos)
    {
        PathNode kNode = GetNode(kPos);
        if (kNode != null)
        {
            kNode.EnterCount++;
        }
    }

    /// <summary>
    /// True when the tile is taken by anything other than the entity with lDBKey; 0 counts
    /// every entity.
    /// </summary>
    public bool IsExistUnit(Vector3 kPos, long lDBKey)
    {
        return IsTaken(GetNode(kPos), lDBKey);
    }

    /// <summary>Same as IsExistUnit for every tile within iNodeSize tiles of kPos.</summary>
    public bool CheckUnitNear(Vector3 kPos, int iNodeSize, long lDBKey)
    {
        int iCX;
        int iCY;
        WorldToIndex(kPos, out iCX, out iCY);
        for (int y = iCY - iNodeSize; y <= iCY + iNodeSize; ++y)
        {
            for (int x = iCX - iNodeSize; x <= iCX + iNodeSize; ++x)
            {
                if (IsTaken(GetNode(x, y), lDBKey))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private static bool IsTaken(PathNode kNode, long lDBKey)
    {
        if (kNode == null)
        {
            return false;
        }

        if (kNode.EnterCount > 0)
        {
            return true;
        }

        for (int i = 0; i < kNode.Units.Count; ++i)
        {
            EntitySystem.Entity kUnit = kNode.Units[i];
            if (kUnit == null)
            {
                continue;
            }

            if (lDBKey == 0 || kUnit.DBKey != lDBKey)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region A*
    private static readonly int[] DX = { 1, 0, -1, 0, 1, -1, -1, 1 };
    private static readonly int[] DY = { 0, 1, 0, -1, 1, 1, -1, -1 };
    private const int STRAIGHT_COST = 10;
    private const int DIAGONAL_COST = 14;

    private int[] mG;
    private int[] mParent;
    private int[] mStamp;
    private bool[] mClosed;
    private int mSearch;

    /// <summary>
    /// True when kNode can be walked: not a building's input centre, and every obstacle collider on
    /// it is listed in kExceptionHashes.
    /// </summary>
    public bool IsPassable(PathNode kNode, List<int> kExceptionHashes)
    {
        if (kNode.InputCenter)
        {
            return false;
        }

        for (int i = 0; i < kNode.Obstacles.Count; ++i)
        {
            if (kExceptionHashes == null || !kExceptionHashes.Contains(kNode.Obstacles[i]))
            {
                return false;
            }
        }

        return true;
    }

    private static int Heuristic(PathNode a, PathNode b)
    {
        int dx = Mathf.Abs(a.X - b.X);
        int dy = Mathf.Abs(a.Y - b.Y);
        return STRAIGHT_COST * (dx + dy) + (DIAGONAL_COST - 2 * STRAIGHT_COST) * Mathf.Min(dx, dy);
    }

    /// <summary>
    /// Finds a path from kStart to kEnd over unblocked tiles (tiles blocked only by colliders in
    /// kExceptionHashes count as free; the start tile is always left). kPath receives the tile
    /// centres after the start tile, ending at kEnd itself. Diagonal steps never cut the corner of
    /// a blocked tile. With bSmooth, points that can be skipped on a straight free line are
    /// dropped. Returns false, with kPath empty, when no path exists. Ties are broken by tile
    /// index, so the same map always gives the same path.
    /// </summary>
    public bool FindPathImmediate(Vector3 kStart, Vector3 kEnd, ref BetterList<Vector3> kPath, List<int> kExceptionHashes, bool bSmooth)
    {
        if (kPath == null)
        {
            kPath = new BetterList<Vector3>();
        }
        kPath.Clear();

        PathNode kFrom = GetNode(kStart);
        PathNode kTo = GetNode(kEnd);
        if (kFrom == null || kTo == null || !IsPassable(kTo, kExceptionHashes))
        {
            return false;
        }

        if (kFrom == kTo)
        {
            kPath.Add(kEnd);
            return true;
        }

        int iCount = Map.Length;
        if (mG == null || mG.Length != iCount)
        {
            mG = new int[iCount];
            mParent = new int[iCount];
            mStamp = new int[iCount];
            mClosed = new bool[iCount];
            mSearch = 0;
        }
        mSearch++;

        List<long> kOpen = new List<long>();
        Touch(kFrom.Index);
        mG[kFrom.Index] = 0;
        mParent[kFrom.Index] = -1;
        PushOpen(kOpen, Heuristic(kFrom, kTo), kFrom.Index);

        bool bFound = false;
        while (kOpen.Count > 0)
        {
            int iCurrent = PopOpen(kOpen);
            if (mClosed[iCurrent])
            {
                continue;
            }
            mClosed[iCurrent] = true;

            if (iCurrent == kTo.Index)
            {
                bFound = true;
                break;
            }

            PathNode kCurrent = Map[iCurrent];
            for (int d = 0; d < 8; ++d)
            {
                PathNode kNext = GetNode(kCurrent.X + DX[d], kCurrent.Y + DY[d]);
                if (kNext == null || !IsPassable(kNext, kExceptionHashes))
                {
                    continue;
                }

                if (d >= 4)
                {
                    PathNode kSideA = GetNode(kCurrent.X + DX[d], kCurrent.Y);
                    PathNode kSideB = GetNode(kCurrent.X, kCurrent.Y + DY[d]);
                    if (kSideA == null || kSideB == null || !IsPassable(kSideA, kExceptionHashes) || !IsPassable(kSideB, kExceptionHashes))
                    {
                        continue;
                    }
                }

                Touch(kNext.Index);
                if (mClosed[kNext.Index])
                {
                    continue;
                }

                int iG = mG[iCurrent] + (d >= 4 ? DIAGONAL_COST : STRAIGHT_COST);
                if (mParent[kNext.Index] == -2 || iG < mG[kNext.Index])
                {
                    mG[kNext.Index] = iG;
                    mParent[kNext.Index] = iCurrent;
                    PushOpen(kOpen, iG + Heuristic(kNext, kTo), kNext.Index);
                }
            }
        }

        if (!bFound)
        {
            return false;
        }

        List<Vector3> kPoints = new List<Vector3>();
        for (int i = kTo.Index; i != kFrom.Index; i = mParent[i])
        {
            kPoints.Add(Map[i].Position);
        }
        kPoints.Reverse();
        kPoints[kPoints.Count - 1] = kEnd;

        if (bSmooth)
        {
            kPoints = Smooth(kStart, kPoints, kExceptionHashes);
        }

        for (int i = 0; i < kPoints.Count; ++i)
        {
            kPath.Add(kPoints[i]);
        }

        return true;
    }

    private void Touch(int iIndex)
    {
        if (mStamp[iIndex] != mSearch)
        {
            mStamp[iIndex] = mSearch;
            mClosed[iIndex] = false;
            mParent[iIndex] = -2;
            mG[iIndex] = 0;
        }
    }

    // The open list keeps (f << 32 | index) sorted descending, so the smallest f, then the
    // smallest index, is taken from the end.
    private static void PushOpen(List<long> kOpen, int iF, int iIndex)
    {
        long lKey = ((long)iF << 32) | (uint)iIndex;
        int iLow = 0;
        int iHigh = kOpen.Count;
        while (iLow < iHigh)
        {
            int iMid = (iLow + iHigh) / 2;
            if (kOpen[iMid] > lKey)
            {
                iLow = iMid + 1;
            }
            else
            {
                iHigh = iMid;
            }
        }
        kOpen.Insert(iLow, lKey);
    }

    private static int PopOpen(List<long> kOpen)
    {
        long lKey = kOpen[kOpen.Count - 1];
        kOpen.RemoveAt(kOpen.Count - 1);
        return (int)(lKey & 0xffffffffL);
    }

    private List<Vector3> Smooth(Vector3 kStart, List<Vector3> kPoints, List<int> kExceptionHashes)
    {
        List<Vector3> kResult = new List<Vector3>();
        Vector3 kAnchor = kStart;
        int i = 0;
        while (i < kPoints.Count)
        {
            int iFar = i;
            for (int j = kPoints.Count - 1; j > i; --j)
            {
                if (IsLineFree(kAnchor, kPoints[j], kExceptionHashes))
                {
                    iFar = j;
                    break;
                }
            }

            kResult.Add(kPoints[iFar]);
            kAnchor = kPoints[iFar];
            i = iFar + 1;
        }

        return kResult;
    }

    /// <summary>Samples the segment every quarter tile and checks the tile under each sample.</summary>
    private bool IsLineFree(Vector3 a, Vector3 b, List<int> kExceptionHashes)
    {
        Vector3 kDelta = b - a;
        kDelta.y = 0.0f;
        int iSteps = Mathf.CeilToInt(kDelta.magnitude / (Tilesize * 0.25f));
        for (int s = 1; s <= iSteps; ++s)
        {
            PathNode kNode = GetNode(a + kDelta * ((float)s / iSteps));
            if (kNode == null || !IsPassable(kNode, kExceptionHashes))
            {
                return false;
            }
        }

        return true;
    }
    #endregion
}
