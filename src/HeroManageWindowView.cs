/*
 * Fills the hero window from the list item the player picked and shows it; Close hides the same
 * object. The name, face and class come from the hero's table index, while the level and
 * transcendence come from the hero's own data. The gem slots are drawn by
 * HeroManageInfoView.ShowGemSlots. TopParent, when set, is what shows and hides; otherwise this
 * object does.
 */
using UnityEngine;
using WD_Struct;

/// <summary>
/// The window of the hero chosen in the hall of heroes: face, name, level, grade, class, the
/// leader mark and the gem slots.
/// </summary>
public class HeroManageWindowView : MonoBehaviour
{
    public GameObject TopParent;
    public UISprite Spr_HeroImg;
    public UILabel Label_Name;
    public UILabel Label_LV;
    public UILabel Label_Grade;
    public UILabel Label_Class;
    public UISprite Spr_LeaderMark;
    public UISprite[] Spr_GemSlots;

    public void SettingHeroManageWindow(HallOfHeroListItemView kItem)
    {
        HeroInfo kHero = kItem.HeroInfo;
        TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(kHero.m_nUnitIndex);
        if (kResource != null && Spr_HeroImg != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_HeroImg, kResource.SpriteName1, kResource.AtlasName);
        if (Label_Name != null)
            Label_Name.text = TableManager.GetHeroName(kHero.m_nUnitIndex);
        if (Label_LV != null)
            Label_LV.text = kHero.m_byLevel.ToString();
        if (Label_Grade != null)
            Label_Grade.text = kHero.m_byTranscendenceLevel > 0 ? "+" + kHero.m_byTranscendenceLevel : string.Empty;
        TBL.WD_Hero.HeroBase.Values kBase = TableManager.GetHeroBase(kHero.m_nUnitIndex);
        if (Label_Class != null && kBase != null)
            Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(kBase.Class, kBase.MaxClass);
        if (Spr_LeaderMark != null)
            Spr_LeaderMark.gameObject.SetActive(UserDataManager.Instance.IsLeaderCheck(kHero.m_nUnitDBKey));

        SettingHeroGemState(kItem);
        (TopParent != null ? TopParent : gameObject).SetActive(true);
    }

    public void SettingHeroGemState(HallOfHeroListItemView kItem)
    {
        if (Spr_GemSlots == null || kItem == null)
            return;
        HeroManageInfoView.ShowGemSlots(Spr_GemSlots, kItem.HeroInfo);
    }

    public void Close()
    {
        (TopParent != null ? TopParent : gameObject).SetActive(false);
    }
}
