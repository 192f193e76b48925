/*
 * A resident soldier whose body materials are swapped by level. On Awake it collects, once, the
 * child renderers whose shared material is one of the two original materials.
 * ChangeMaterialByLevel maps levels 2 to 5 to Level2 to Level5 and any other value to Level1, then
 * replaces each collected renderer's material by matching names. Stop is overridden with an empty
 * body.
 */
using UnityEngine;
using System.Collections.Generic;


public class ResidentSoldier : Resident
{
	//----------------------------------------------
	public Material kOriginalMaterial, kOriginalMaterial2;
    public UnitMaterial Level1, Level2, Level3, Level4, Level5;
    //----------------------------------------------
	public override void Stop()
	{
	}
    //----------------------------------------------
    protected override void Awake2()
    {
        base.Awake2();
        // The collected renderer list must be filled before ChangeMaterialByLevel, which uses only
        // renderers found here.
        CheckCalculateTargetRenderer();
    }
    //----------------------------------------------
    private bool bAlreadyCheckTargetRenderer = false;
    private List<Renderer> TargetRenderers = new List<Renderer>();
    private void CheckCalculateTargetRenderer()
    {
        if (bAlreadyCheckTargetRenderer == true)
            return;

        bAlreadyCheckTargetRenderer = true;
        // Passing true includes inactive children. Matching compares shared material references,
        // so only renderers using those exact assets are kept.
        Renderer[] psMeshs = GetComponentsInChildren<Renderer>(true);
        if (psMeshs != null)
        {
            for (int i = 0; i < psMeshs.Length; i++)
            {
                if (psMeshs[i].sharedMaterial != null)
                {
                    if (psMeshs[i].sharedMaterial == this.kOriginalMaterial || psMeshs[i].sharedMaterial == this.kOriginalMaterial2)
                    {
                        TargetRenderers.Add(psMeshs[i]);
                    }
                }
            }
        }
    }
    //----------------------------------------------
    private UnitMaterial GetUnitMaterialByLevel(int iLevel)
    {
        // Levels outside 2 to 5, such as 0 or 6, fall back to Level1.
        if (iLevel == 2)
        {
            return Level2;
        }
        else if (iLevel == 3)
        {
            return Level3;
        }
        else if (iLevel == 4)
        {
            return Level4;
        }
        else if (iLevel == 5)
        {
            return Level5;
        }
        else
        {
            return Level1;
        }
    }
    //----------------------------------------------
    public void ChangeMaterialByLevel(int iLevel)
    {
        UnitMaterial kUnitMaterial = GetUnitMaterialByLevel(iLevel);

        for (int j = 0; j < TargetRenderers.Count; j++)
        {
            // Reading renderer.material gives an instance whose name contains the original's name,
            // so matching is by Contains rather than equality.
            if (kOriginalMaterial != null && TargetRenderers[j].material.name.Contains(kOriginalMaterial.name))
            {
                TargetRenderers[j].material = kUnitMaterial.kLevelMaterial1;
            }
            else if (this.kOriginalMaterial2 != null && TargetRenderers[j].material.name.Contains(this.kOriginalMaterial2.name))
            {
                TargetRenderers[j].material = kUnitMaterial.kLevelMaterial2;
            }
        }
    }
    //----------------------------------------------
}
