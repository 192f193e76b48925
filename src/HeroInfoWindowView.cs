/*
 * Fills the soldier info window from the soldier tables for one index and level. Open and Close
 * only toggle the window's object.
 */
using UnityEngine;

/// <summary>
/// The unit info window opened from the soldier and soldier-production lists: a soldier's picture,
/// name, descriptions, population and stats at the given level.
/// </summary>
public class HeroInfoWindowView : MonoBehaviour
{
    public UISprite Spr_UnitImage;
    public UILabel Label_UnitName;
    public UILabel Label_UnitLevel;
    public UILabel Label_UnitDesc;
    public UILabel Label_UnitSubDesc;
    public UILabel Label_Population;
    public UILabel Label_HP;
    public UILabel Label_AP;
    public UILabel Label_DP;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SettingSoldierInfoWindow(int SoldierIndex, int SoldierLevel)
    {
        // Levels below 1 are looked up as level 1, so a level of 0 or less uses the level-1 rows.
        if (SoldierLevel < 1) SoldierLevel = 1;

        TBL.WD_Soldier.SoldierResource.Values kResource = TableManager.GetSoldierResource(SoldierIndex, SoldierLevel);
        if (kResource != null && Spr_UnitImage != null)
        {
            // The atlas is loaded by name from the Atlases folder before the sprite name is set,
            // so the name is looked up in that atlas.
            Spr_UnitImage.atlas = BundleResources.Load("Atlases/" + kResource.AtlasName, typeof(UIAtlas)) as UIAtlas;
            Spr_UnitImage.spriteName = kResource.SpriteName1;
        }

        SetText(Label_UnitName, TableManager.GetSoldierName(SoldierIndex, SoldierLevel));
        SetText(Label_UnitLevel, SoldierLevel.ToString());
        SetText(Label_UnitDesc, TableManager.GetSoldierDesc(SoldierIndex, SoldierLevel));
        SetText(Label_UnitSubDesc, TableManager.GetSoldierSubDesc(SoldierIndex, SoldierLevel));

        TBL.WD_Soldier.SoldierBase.Values kBase = TableManager.GetSoldierBase(SoldierIndex, SoldierLevel);
        // Each stat block is written only when its table row exists; otherwise the labels keep
        // their earlier text.
        if (kBase != null)
            SetText(Label_Population, kBase.Population.ToString());

        TBL.WD_Soldier.SoldierStat.Values kStat = TableManager.GetSoldierStat(SoldierIndex, SoldierLevel);
        if (kStat != null)
        {
            // AP and DP are truncated as on the soldier level-up panels.
            SetText(Label_HP, kStat.HitPoint.ToString());
            SetText(Label_AP, ((int)kStat.AtkPoint).ToString());
            SetText(Label_DP, ((int)kStat.DefPoint).ToString());
        }
    }

    private static void SetText(UILabel Label, string Text)
    {
        // Unassigned labels are skipped, so the window runs with any subset of labels assigned.
        if (Label != null) Label.text = Text;
    }
}
