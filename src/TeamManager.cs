using System.Collections.Generic;

/// <summary>
/// Team buffs of a hero team (leader and two supporters; -1 for an empty slot). A row of the
/// hero effect tables gives its team buff when the team holds every hero the row names
/// (HeroEffectIndex) or heroes of every class the row names (HeroEffectClass).
/// </summary>
public static class TeamManager
{
    public static void GetTeamEffectBuffList(int iHero1, int iHero2, int iHero3, ref List<int> kBuffList)
    {
        if (kBuffList == null)
            kBuffList = new List<int>();

        int[] kHeroes = new int[] { iHero1, iHero2, iHero3 };

        foreach (TBL.WD_HeroEffect.HeroEffectIndex.Values kRow in TBL.WD_HeroEffect.HeroEffectIndex.list)
        {
            if (IsTeamMatched(kHeroes, new int[] { kRow.Index_Hero1, kRow.Index_Hero2, kRow.Index_Hero3 }))
                AddBuff(kRow.TeamBuffIndex, kBuffList);
        }

        int[] kClasses = new int[kHeroes.Length];
        for (int i = 0; i < kHeroes.Length; ++i)
        {
            var kBase = kHeroes[i] > 0 ? TableManager.GetHeroBase(kHeroes[i]) : null;
            kClasses[i] = kBase != null ? (int)kBase.Class : -1;
        }

        foreach (TBL.WD_HeroEffect.HeroEffectClass.Values kRow in TBL.WD_HeroEffect.HeroEffectClass.list)
        {
            if (IsTeamMatched(kClasses, new int[] { kRow.Class_Hero1, kRow.Class_Hero2, kRow.Class_Hero3 }))
                AddBuff(kRow.TeamBuffIndex, kBuffList);
        }
    }

    /// <summary>
    /// Every value the row asks for (above 0) is found in a different team slot.
    /// </summary>
    private static bool IsTeamMatched(int[] kTeam, int[] kWanted)
    {
        bool[] kUsed = new bool[kTeam.Length];
        int iWanted = 0;
        foreach (int iValue in kWanted)
        {
            if (iValue <= 0)
                continue;
            iWanted++;

            bool bFound = false;
            for (int i = 0; i < kTeam.Length; ++i)
            {
                if (kUsed[i] == false && kTeam[i] == iValue)
                {
                    kUsed[i] = true;
                    bFound = true;
                    break;
                }
            }
            if (bFound == false)
                return false;
        }
        return iWanted > 0;
    }

    private static void AddBuff(int iBuffIndex, List<int> kBuffList)
    {
        if (iBuffIndex > 0 && kBuffList.Contains(iBuffIndex) == false)
            kBuffList.Add(iBuffIndex);
    }
}
