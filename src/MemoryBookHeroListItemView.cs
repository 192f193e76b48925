using UnityEngine;

/// <summary>
/// One hero of the hero book list. Heroes the book hides show only a covered slot; shown heroes
/// are greyed until the player has got them, and marked once one reached its max level. The
/// button sends "SelectHero" with itself to the list's owner.
/// </summary>
public class MemoryBookHeroListItemView : MonoBehaviour
{
    public TBL.WD_Hero.HeroBase.Values HeroBaseData;

    public UISprite Spr_HeroFace;
    public UILabel Label_HeroName;
    public GameObject Obj_NotGot;
    public GameObject Obj_MaxLevel;
    public GameObject Obj_Hide;
    public UIButtonMessage Msg_Select;

    public bool IsGot = false;

    public void SettingView(TBL.WD_Hero.HeroBase.Values _HeroBase, GameObject Target)
    {
        HeroBaseData = _HeroBase;

        TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(_HeroBase.HeroIndex);
        if (kResource != null && Spr_HeroFace != null)
        {
            Spr_HeroFace.atlas = BundleResources.Load("Atlases/" + kResource.AtlasName, typeof(UIAtlas)) as UIAtlas;
            Spr_HeroFace.spriteName = kResource.SpriteName1;
            Spr_HeroFace.gameObject.SetActive(true);
        }

        if (Label_HeroName != null)
            Label_HeroName.text = TableManager.GetHeroName(_HeroBase.HeroIndex);

        IsGot = false;
        SetActive(Obj_NotGot, true);
        SetActive(Obj_MaxLevel, false);
        SetActive(Obj_Hide, false);

        SetTarget(Target);
    }

    public void SettingHideView(TBL.WD_Hero.HeroBase.Values _HeroBase, GameObject Target)
    {
        HeroBaseData = _HeroBase;

        IsGot = false;
        if (Spr_HeroFace != null) Spr_HeroFace.gameObject.SetActive(false);
        if (Label_HeroName != null) Label_HeroName.text = "???";
        SetActive(Obj_NotGot, false);
        SetActive(Obj_MaxLevel, false);
        SetActive(Obj_Hide, true);

        // A hidden hero can't be picked.
        if (Msg_Select != null) Msg_Select.target = null;
    }

    public void SetIsGot()
    {
        IsGot = true;
        SetActive(Obj_NotGot, false);
    }

    public void SetMaxLevel()
    {
        SetActive(Obj_MaxLevel, true);
    }

    private void SetTarget(GameObject Target)
    {
        if (Msg_Select == null) return;
        Msg_Select.target = Target;
        Msg_Select.functionName = "SelectHero";
    }

    private static void SetActive(GameObject Obj, bool bActive)
    {
        if (Obj != null) Obj.SetActive(bActive);
    }
}
