using UnityEngine;

/// <summary>
/// The banner that announces a hero's skill in battle: the hero's face and the skill's name, for
/// ShowTime seconds.
/// </summary>
public class SkillUseView : MonoBehaviour
{
    public UISprite Spr_HeroFace;
    public UILabel Label_SkillName;
    public float ShowTime = 1.5f;

    float mHideAt;

    public void ShowSkillUse(int iHeroIndex, int iSkillIndex)
    {
        TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(iHeroIndex);
        if (Spr_HeroFace != null && kResource != null)
        {
            Spr_HeroFace.atlas = BundleResources.Load("Atlases/" + kResource.AtlasName, typeof(UIAtlas)) as UIAtlas;
            Spr_HeroFace.spriteName = kResource.SpriteName1;
        }
        if (Label_SkillName != null)
            Label_SkillName.text = TableManager.GetSkillName(iSkillIndex);

        mHideAt = Time.realtimeSinceStartup + ShowTime;
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (Time.realtimeSinceStartup >= mHideAt)
            gameObject.SetActive(false);
    }
}
