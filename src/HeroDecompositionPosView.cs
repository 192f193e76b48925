using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage of the hero decomposition menu: the 3D models of the heroes chosen to dismantle, one
/// per position, in the order chosen. Positions beyond the chosen heroes stay empty.
/// </summary>
public class HeroDecompositionPosView : MonoBehaviour
{
    public Transform[] HeroPositions;

    private GameObject[] HeroInsts;

    public void SettingHeroData(List<DeCompositionHeroListItemView> ListDeComHeroView)
    {
        ClearHero();
        if (HeroPositions == null) return;

        HeroInsts = new GameObject[HeroPositions.Length];
        for (int i = 0; i < HeroPositions.Length && i < ListDeComHeroView.Count; ++i)
        {
            TownMaster.Instance.Set3DHeroObjForUI(ref HeroInsts[i], HeroPositions[i], ListDeComHeroView[i].HeroInfo.m_nUnitIndex);
        }
    }

    public void ClearHero()
    {
        if (HeroInsts != null)
        {
            foreach (GameObject Inst in HeroInsts)
            {
                if (Inst != null) Destroy(Inst);
            }
            HeroInsts = null;
        }

        if (HeroPositions == null) return;
        foreach (Transform Pos in HeroPositions)
        {
            if (Pos == null) continue;
            for (int i = 0; i < Pos.childCount; ++i)
                Destroy(Pos.GetChild(i).gameObject);
        }
    }
}
