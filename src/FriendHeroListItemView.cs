/*
 * Fills one list row from a visited friend's hero. The picture, name, type name and class come
 * from the hero tables by m_nHeroIndex, and the level comes from the info itself. Unassigned
 * widgets and missing table rows are skipped.
 */
using UnityEngine;

/// <summary>
/// A hero of the visited friend in the friend lobby list: face, name, type, level and class.
/// </summary>
public class FriendHeroListItemView : MonoBehaviour
{
    public WD_Struct.VisitHeroInfo _VisitHeroInfo;

    public UISprite Spr_HeroImg;
    public UILabel Label_Name;
    public UILabel Label_TypeName;
    public UILabel Label_LV;
    public UILabel Label_Class;

    public void SettingFriendHeroListInfo(WD_Struct.VisitHeroInfo kInfo)
    {
        _VisitHeroInfo = kInfo;

        TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(kInfo.m_nHeroIndex);
        if (kResource != null && Spr_HeroImg != null)
        {
            // The atlas is loaded from the bundle only when the sprite has none or has one with
            // another name, so rows that share an atlas keep it.
            if (Spr_HeroImg.atlas == null || Spr_HeroImg.atlas.name != kResource.AtlasName)
                Spr_HeroImg.atlas = BundleResources.Load("Atlases/" + kResource.AtlasName, typeof(UIAtlas)) as UIAtlas;
            Spr_HeroImg.spriteName = kResource.SpriteName1;
        }
        if (Label_Name != null)
            Label_Name.text = TableManager.GetHeroName(kInfo.m_nHeroIndex);
        if (Label_TypeName != null)
            Label_TypeName.text = TableManager.GetHeroTypeName(kInfo.m_nHeroIndex);
        if (Label_LV != null)
            Label_LV.text = kInfo.m_nHeroLevel.ToString();

        TBL.WD_Hero.HeroBase.Values kBase = TableManager.GetHeroBase(kInfo.m_nHeroIndex);
        if (Label_Class != null && kBase != null)
            Label_Class.text = new string('&', kBase.Class);   // '&' is the star glyph of the font
    }
}
