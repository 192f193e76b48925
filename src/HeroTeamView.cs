/*
 * Shows one team's heroes, one sprite and level label per slot, in the order the team list holds
 * them.
 */
using UnityEngine;
using WD_Struct;

/// <summary>
/// A hero team line-up: the faces and levels of the heroes of one team (1-based).
/// </summary>
public class HeroTeamView : MonoBehaviour
{
    public UISprite[] Spr_HeroImgs;
    public UILabel[] Label_HeroLevels;
    public UILabel Label_TeamNumber;

    public void SettingTeam(int iTeam)
    {
        if (Label_TeamNumber != null)
            Label_TeamNumber.text = iTeam.ToString();

        HeroTeamInfo kTeam = UserDataManager.Instance.GetTeamHero(iTeam);
        // The slot count comes from the sprite array. A slot past the team's member count, or with
        // no team or no resource, hides its sprite and clears its level. For example, four sprites
        // and a two-hero team fill slots 0 and 1 and blank slots 2 and 3.
        int iCount = Spr_HeroImgs != null ? Spr_HeroImgs.Length : 0;
        for (int i = 0; i < iCount; i++)
        {
            HeroInfo kHero = (kTeam != null && i < kTeam.m_kHeroList.elementVector.Count) ? UserDataManager.Instance.GetHeroInfoByDBKey(kTeam.m_kHeroList.elementVector[i]) : null;
            TBL.WD_Hero.HeroResource.Values kResource = kHero != null ? TableManager.GetHeroResource(kHero.m_nUnitIndex) : null;

            UISprite kImg = Spr_HeroImgs[i];
            kImg.enabled = kResource != null;
            if (kResource != null)
                TownMaster.Instance.SetSpriteImage(ref kImg, kResource.SpriteName1, kResource.AtlasName);
            if (Label_HeroLevels != null && i < Label_HeroLevels.Length)
                Label_HeroLevels[i].text = kHero != null ? kHero.m_byLevel.ToString() : string.Empty;
        }
    }
}
