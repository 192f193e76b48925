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

    /// <summary>
    /// Every position loses its children and its model. A model is only made under its (non-null)
    /// position, and HeroInsts only exists alongside HeroPositions, so none is left behind.
    /// </summary>
    public void ClearHero()
    {
        if (HeroPositions != null)
        {
            for (int i = 0; i < HeroPositions.Length; ++i)
            {
                GameObject Inst = (HeroInsts != null && i < HeroInsts.Length) ? HeroInsts[i] : null;
                TownMaster.Instance.Clear3DHeroObjForUI(Inst, HeroPositions[i]);
            }
        }
        HeroInsts = null;
    }
}
