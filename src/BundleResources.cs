using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's asset loader. A path is first mapped through the texture maps of the bundle data
/// (the localized map before the common one, once DefalutLoad has run), then loaded from the
/// resources. With UseDictionary, loaded assets are kept and handed out again; an asset not asked
/// for within CACHE_KEEP_SECONDS is let go by CheckBundleMapTime.
/// </summary>
public static class BundleResources
{
    public const float CACHE_KEEP_SECONDS = 60.0f;

    public static bool UseDictionary = true;

    private class CachedAsset
    {
        public UnityEngine.Object Asset;
        public float LastUsedTime;
    }

    private static Dictionary<string, CachedAsset> mCache = new Dictionary<string, CachedAsset>();
    private static bool mIsMapLoaded;

    public static UnityEngine.Object Load(string szPath)
    {
        return Load(szPath, null);
    }

    public static UnityEngine.Object Load(string szPath, Type kType)
    {
        if (string.IsNullOrEmpty(szPath))
            return null;

        string szResolved = ResolvePath(szPath);
        string szKey = kType == null ? szResolved : szResolved + "|" + kType.FullName;

        CachedAsset kCached;
        if (UseDictionary && mCache.TryGetValue(szKey, out kCached) && kCached.Asset != null)
        {
            kCached.LastUsedTime = Time.realtimeSinceStartup;
            return kCached.Asset;
        }

        UnityEngine.Object kAsset = LoadResource(szResolved, kType);
        if (kAsset == null && szResolved != szPath)
            kAsset = LoadResource(szPath, kType);

        if (kAsset != null && UseDictionary)
        {
            kCached = new CachedAsset();
            kCached.Asset = kAsset;
            kCached.LastUsedTime = Time.realtimeSinceStartup;
            mCache[szKey] = kCached;
        }
        return kAsset;
    }

    /// <summary>
    /// Called once the bundle data is read: from now on paths go through its texture maps.
    /// Assets loaded under the old names are dropped.
    /// </summary>
    public static void DefalutLoad()
    {
        mIsMapLoaded = true;
        mCache.Clear();
    }

    /// <summary>
    /// Lets go of the cached assets that nobody asked for in the last CACHE_KEEP_SECONDS.
    /// </summary>
    public static void CheckBundleMapTime()
    {
        float fNow = Time.realtimeSinceStartup;
        List<string> kExpired = new List<string>();
        foreach (KeyValuePair<string, CachedAsset> kPair in mCache)
        {
            if (kPair.Value.Asset == null || fNow - kPair.Value.LastUsedTime > CACHE_KEEP_SECONDS)
                kExpired.Add(kPair.Key);
        }
        foreach (string szKey in kExpired)
            mCache.Remove(szKey);
    }

    private static string ResolvePath(string szPath)
    {
        if (mIsMapLoaded == false)
            return szPath;

        BattleDataManager kData = BattleDataManager.Instance;
        string szMapped;
        if (kData.MappedTextureLocalizedList.TryGetValue(szPath, out szMapped) && string.IsNullOrEmpty(szMapped) == false)
            return szMapped;
        if (kData.MappedTextureList.TryGetValue(szPath, out szMapped) && string.IsNullOrEmpty(szMapped) == false)
            return szMapped;
        return szPath;
    }

    private static UnityEngine.Object LoadResource(string szPath, Type kType)
    {
        if (kType == null)
            return Resources.Load(szPath);
        return Resources.Load(szPath, kType);
    }
}
