using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the ground shadows of units and residents in step with them. ObjectManager owns the one
/// instance and ticks it. A shadow is the unit's own shadow object (UnitResources.ShadowObj) or a
/// child named "Shadow"; it shows while shadows are on (the rebuild mode turns them off), its owner
/// is active and, for shadows added with bHideOnDeath, the owner is alive.
/// </summary>
public class ShadowRenderer
{
    public static ShadowRenderer Instance { get { return ObjectManager.Instance.mShadowRenderer; } }

    class ShadowInfo
    {
        public EntitySystem.Entity Owner;
        public GameObject Shadow;
        public bool HideOnDeath;
    }

    List<ShadowInfo> mShadows = new List<ShadowInfo>();
    bool mIsVisible = true;

    public void AddShadow(EntitySystem.Entity kOwner, bool bShowNow = true, bool bHideOnDeath = true)
    {
        if (kOwner == null || mShadows.Exists(x => x.Owner == kOwner))
            return;

        GameObject kShadow = null;
        SoldierUnit kUnit = kOwner as SoldierUnit;
        if (kUnit != null && kUnit.UnitResources != null)
            kShadow = kUnit.UnitResources.ShadowObj;
        if (kShadow == null)
        {
            Transform kChild = kOwner.transform.Find("Shadow");
            if (kChild != null)
                kShadow = kChild.gameObject;
        }
        if (kShadow == null)
            return;

        ShadowInfo kInfo = new ShadowInfo();
        kInfo.Owner = kOwner;
        kInfo.Shadow = kShadow;
        kInfo.HideOnDeath = bHideOnDeath;
        mShadows.Add(kInfo);

        kShadow.SetActive(bShowNow && IsShown(kInfo));
    }

    public void ShowShadow(bool bShow)
    {
        mIsVisible = bShow;
        Update2(0.0f);
    }

    /// <summary>
    /// bDestroy also destroys the shadow objects (the scene is being unloaded).
    /// </summary>
    public void ClearShadow(bool bDestroy)
    {
        if (bDestroy)
        {
            foreach (ShadowInfo kInfo in mShadows)
            {
                if (kInfo.Shadow != null)
                    GameObject.Destroy(kInfo.Shadow);
            }
        }
        mShadows.Clear();
    }

    public void Update2(float fElapsed)
    {
        for (int i = mShadows.Count - 1; i >= 0; --i)
        {
            ShadowInfo kInfo = mShadows[i];
            if (kInfo.Owner == null || kInfo.Shadow == null)
            {
                mShadows.RemoveAt(i);
                continue;
            }

            bool bShow = IsShown(kInfo);
            if (kInfo.Shadow.activeSelf != bShow)
                kInfo.Shadow.SetActive(bShow);
        }
    }

    bool IsShown(ShadowInfo kInfo)
    {
        if (mIsVisible == false || kInfo.Owner.gameObject.activeInHierarchy == false)
            return false;
        return kInfo.HideOnDeath == false || kInfo.Owner.IsAlive();
    }
}
