using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of spawned copies of prefabs (effects, bullets, balloons). Spawn hands out a recycled
/// copy of the prefab, or a new one; Recycle puts a copy back, inactive, under the pool. An
/// object that did not come from the pool is destroyed instead.
/// While NEW_CREATE is false, a prefab whose copies are all out gets its first copy back
/// (restarted) rather than another new one.
/// </summary>
public class MasterPool : MonoBehaviour
{
    public static bool NEW_CREATE = true;

    private static MasterPool mInstance;

    private Dictionary<GameObject, List<GameObject>> mPooled = new Dictionary<GameObject, List<GameObject>>();
    private Dictionary<GameObject, List<GameObject>> mSpawned = new Dictionary<GameObject, List<GameObject>>();
    private Dictionary<GameObject, GameObject> mPrefabOf = new Dictionary<GameObject, GameObject>();

    public static MasterPool Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject kObject = new GameObject("MasterPool");
                DontDestroyOnLoad(kObject);
                mInstance = kObject.AddComponent<MasterPool>();
            }
            return mInstance;
        }
    }

    public GameObject Spawn(GameObject kPrefab)
    {
        if (kPrefab == null)
            return null;

        List<GameObject> kPooled = GetList(mPooled, kPrefab);
        List<GameObject> kSpawned = GetList(mSpawned, kPrefab);
        kSpawned.RemoveAll(x => x == null);

        GameObject kObject = null;
        while (kPooled.Count > 0 && kObject == null)
        {
            kObject = kPooled[kPooled.Count - 1];
            kPooled.RemoveAt(kPooled.Count - 1);
        }

        if (kObject == null && NEW_CREATE == false && kSpawned.Count > 0)
        {
            kObject = kSpawned[0];
            kSpawned.RemoveAt(0);
            kObject.SetActive(false);
        }

        if (kObject == null)
        {
            kObject = Instantiate(kPrefab) as GameObject;
            kObject.name = kPrefab.name;
            mPrefabOf[kObject] = kPrefab;
        }

        kObject.transform.parent = null;
        kObject.transform.position = kPrefab.transform.position;
        kObject.transform.rotation = kPrefab.transform.rotation;
        kObject.SetActive(true);
        kSpawned.Add(kObject);
        return kObject;
    }

    public void Recycle(GameObject kObject)
    {
        if (kObject == null)
            return;

        GameObject kPrefab;
        if (mPrefabOf.TryGetValue(kObject, out kPrefab) == false || kPrefab == null)
        {
            mPrefabOf.Remove(kObject);
            Destroy(kObject);
            return;
        }

        GetList(mSpawned, kPrefab).Remove(kObject);
        List<GameObject> kPooled = GetList(mPooled, kPrefab);
        if (kPooled.Contains(kObject))
            return;

        kObject.SetActive(false);
        kObject.transform.parent = transform;
        kPooled.Add(kObject);
    }

    private static List<GameObject> GetList(Dictionary<GameObject, List<GameObject>> kMap, GameObject kPrefab)
    {
        List<GameObject> kList;
        if (kMap.TryGetValue(kPrefab, out kList) == false)
        {
            kList = new List<GameObject>();
            kMap.Add(kPrefab, kList);
        }
        return kList;
    }
}

/// <summary>
/// prefab.Spawn() and obj.Recycle() through the MasterPool.
/// </summary>
public static class MasterPoolExtensions
{
    public static GameObject Spawn(this GameObject kPrefab)
    {
        return MasterPool.Instance.Spawn(kPrefab);
    }

    public static void Recycle(this GameObject kObject)
    {
        MasterPool.Instance.Recycle(kObject);
    }
}
