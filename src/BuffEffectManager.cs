/*
 * Keeps one persistent BuffEffectManager that turns each configured BuffEffectData's text index
 * list into integer buff indexes, then builds buff effect lists for buildings and soldiers.
 * Configure parses the lists once, and Awake, the Instance getter and both builders call it. Its
 * flag stops repeat calls from appending the same indexes again. Each builder returns the target's
 * own effects followed by one new effect per configured entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffEffectManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake or lazily by Instance; any later copy destroys its own GameObject in
	/// Awake.
	/// </summary>
	private static BuffEffectManager mInstance = null;

    public BuffEffectData[] BuffEffectList;
 
    /// <summary>
    /// Guards Configure so BuffIndexes are filled only once, however many callers run it.
    /// </summary>
    private bool IsConfigured = false;

	void Awake()
	{
        // The mInstance == this case lets an object that Instance already found keep itself and
        // still configure.
        if (mInstance == null || mInstance == this)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
            Configure();
        }
        else
        {
            Destroy(gameObject);
        }
	}

    void Configure()
    {
        if (IsConfigured) return;

        IsConfigured = true;

        for (int i = 0; i < BuffEffectList.Length; ++i)
        {
            BuffEffectData kData = BuffEffectList[i];
            // Entries are comma separated, and each is a single index or a min~max range, so
            // "3,5~7" yields 3, 5, 6 and 7.
            string[] kIndexs = kData.BuffIndexList.Split(',');

            for (int j = 0; j < kIndexs.Length; ++j)
            {
                if (kIndexs[j].Contains("~") == true) 
                {
                    string[] kValues = kIndexs[j].Split('~');
                    // Convert.ToInt32 throws FormatException on non-numeric text; only the first
                    // two parts around "~" are read.
                    int nMin = System.Convert.ToInt32(kValues[0]);
                    int nMax = System.Convert.ToInt32(kValues[1]);

                    // A range with a zero or negative bound is skipped whole; a reversed range
                    // such as 7~5 adds nothing because the loop body never runs.
                    if (nMin > 0 && nMax > 0)
                    {
                        for (int iBuff = nMin; iBuff <= nMax; ++iBuff)
                            kData.BuffIndexes.Add(iBuff);
                    }
                }
                else
                {
                    int nValue = System.Convert.ToInt32(kIndexs[j]);

                    // Zero or negative single indexes are dropped.
                    if (nValue > 0)
                        kData.BuffIndexes.Add(nValue);
                }
            }
        }
    }

    public List<BuffEffect> MakeMasterBuffEffects(DefaultBuilding kBuilding)
    {
        Configure();

        // A new list is returned, so the building's own BuffEffectList is copied in front and left
        // unchanged.
        List<BuffEffect> kList = new List<BuffEffect>();
        kList.AddRange(kBuilding.BuffEffectList);

        for (int i = 0; i < BuffEffectList.Length; ++i)
        {
            BuffEffect kBuffEffect = new BuffEffect();

            kBuffEffect.EffInfo = new EffectInfo();
            kBuffEffect.BuffIndexes.AddRange(BuffEffectList[i].BuffIndexes);
            // Owner-side fields come from the entry's OwnerEffect and target-side fields from its
            // TargetEffect, with the building's transform as parent.
            kBuffEffect.EffInfo.Parent = kBuilding.gameObject.transform;
            kBuffEffect.EffInfo.Node = BuffEffectList[i].OwnerEffect.Node;
            kBuffEffect.EffInfo.Prefab = BuffEffectList[i].OwnerEffect.Prefab;

            kBuffEffect.EffInfo.TargetNode = BuffEffectList[i].TargetEffect.Node;
            kBuffEffect.EffInfo.Prefab_Target = BuffEffectList[i].TargetEffect.Prefab;
            kBuffEffect.EffInfo.OwnerBuffScale = BuffEffectList[i].OwnerEffect.ScaleType;
            kBuffEffect.EffInfo.TargetBuffScale = BuffEffectList[i].TargetEffect.ScaleType;
            kBuffEffect.EffInfo.OwnerBuff_OwnerSize = BuffEffectList[i].OwnerEffect.BuffOwnerSize;
            kBuffEffect.EffInfo.TargetBuff_OwnerSize = BuffEffectList[i].TargetEffect.BuffOwnerSize;
            kBuffEffect.EffInfo.TraceParent = true;
            kBuffEffect.EffInfo.IsBuffEffect = true;
            kBuffEffect.EffInfo.ScaleWithYPos = BuffEffectList[i].OwnerEffect.ScaleWithYPos;
            kBuffEffect.EffInfo.TargetBuff_ScaleWithYPos = BuffEffectList[i].TargetEffect.ScaleWithYPos;

            kList.Add(kBuffEffect);
        }

        return kList;
    }
    /// <summary>
    /// Same construction as MakeMasterBuffEffects, but parented to the soldier's transform and
    /// prefixed with the soldier's own effects.
    /// </summary>
    public List<BuffEffect> MakeMasterBuffEffectsToUnit(SoldierUnit kSoldier)
    {
        Configure();

        List<BuffEffect> kList = new List<BuffEffect>();
        kList.AddRange(kSoldier.BuffEffectList);

        for (int i = 0; i < BuffEffectList.Length; ++i)
        {
            BuffEffect kBuffEffect = new BuffEffect();

            kBuffEffect.EffInfo = new EffectInfo();
            kBuffEffect.BuffIndexes.AddRange(BuffEffectList[i].BuffIndexes);
            kBuffEffect.EffInfo.Parent = kSoldier.gameObject.transform;
            kBuffEffect.EffInfo.Node = BuffEffectList[i].OwnerEffect.Node;
            kBuffEffect.EffInfo.Prefab = BuffEffectList[i].OwnerEffect.Prefab;

            kBuffEffect.EffInfo.TargetNode = BuffEffectList[i].TargetEffect.Node;
            kBuffEffect.EffInfo.Prefab_Target = BuffEffectList[i].TargetEffect.Prefab;
            kBuffEffect.EffInfo.OwnerBuffScale = BuffEffectList[i].OwnerEffect.ScaleType;
            kBuffEffect.EffInfo.TargetBuffScale = BuffEffectList[i].TargetEffect.ScaleType;
            kBuffEffect.EffInfo.OwnerBuff_OwnerSize = BuffEffectList[i].OwnerEffect.BuffOwnerSize;
            kBuffEffect.EffInfo.TargetBuff_OwnerSize = BuffEffectList[i].TargetEffect.BuffOwnerSize;
            kBuffEffect.EffInfo.TraceParent = true;
            kBuffEffect.EffInfo.IsBuffEffect = true;

            kBuffEffect.EffInfo.ScaleWithYPos = BuffEffectList[i].OwnerEffect.ScaleWithYPos;
            kBuffEffect.EffInfo.TargetBuff_ScaleWithYPos = BuffEffectList[i].TargetEffect.ScaleWithYPos;

            kList.Add(kBuffEffect);
        }

        return kList;
    }

    public static BuffEffectManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Falls back to a scene search, then to instantiating the Resources prefab, which
                // is kept across scene loads.
                mInstance = (BuffEffectManager)FindObjectOfType(typeof(BuffEffectManager));

                if (mInstance == null)
                {
                    GameObject kObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Global/BuffEffectManager"));
                    kObj.name = "BuffEffectManager";
                    DontDestroyOnLoad(kObj);

                    mInstance = kObj.GetComponent<BuffEffectManager>();
                    // Configure is called directly here, and the IsConfigured flag makes it
                    // harmless if Awake has already run it.
                    mInstance.Configure();
                }
            }

            return mInstance;
        }
    }
}
