/*
 * One row of the keeper choice list. SettingView takes either a table index, shown at level 1, or
 * a hero record, shown at its own level. Both go through Setting, which stores class, level and
 * name in public fields and fills the labels and face. The set and release buttons both send to
 * the Target given. CanSet and CanNotSet record in IsOk and on the button whether setting is
 * allowed, and OnSet and OnRelease show one of the two buttons.
 */
using UnityEngine;

/// <summary>
/// A hero in the keeper choice list: face, name, level and class, with its keeper buff tooltip.
/// Its set button sends CallReqKeeperRequest, its release button ReqKeeperCancelRequest, to the
/// keeper menu. Heroes given only by table index carry the unit key -1.
/// </summary>
public class KeeperSelectListItemView : MonoBehaviour
{
    public WD_Struct.HeroInfo SelectHeroInfo = new WD_Struct.HeroInfo();

    public int Hero_Class;
    public int Hero_Level;
    public string Hero_Name = string.Empty;
    public bool IsOk = false;

    public UISprite Spr_HeroFace;
    public UILabel Label_HeroName;
    public UILabel Label_HeroLevel;
    public UILabel Label_HeroClass;
    public ToolTipDataView View_SkillData;

    public UIImageButton Btn_Set;
    public UIButtonMessage Msg_SetBtn;
    public GameObject Obj_SetBtn;
    public UIButtonMessage Msg_ReleaseBtn;
    public GameObject Obj_ReleaseBtn;

    public void SettingView(int HeroIndex, GameObject Target)
    {
        Setting(HeroIndex, 1, Target);
    }

    public void SettingView(WD_Struct.HeroInfo Hero, GameObject Target)
    {
        Setting(Hero.m_nUnitIndex, Hero.m_byLevel, Target);
    }

    private void Setting(int HeroIndex, int Level, GameObject Target)
    {
        TBL.WD_Hero.HeroBase.Values kBase = TableManager.GetHeroBase(HeroIndex);
        // A hero missing from the base table gets class 0 and leaves the class label as it was.
        Hero_Class = kBase != null ? kBase.Class : 0;
        Hero_Level = Level;
        Hero_Name = TableManager.GetHeroName(HeroIndex);

        TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(HeroIndex);
        if (kResource != null && Spr_HeroFace != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_HeroFace, kResource.SpriteName1, kResource.AtlasName);
        if (Label_HeroName != null) Label_HeroName.text = Hero_Name;
        if (Label_HeroLevel != null) Label_HeroLevel.text = Hero_Level.ToString();
        if (Label_HeroClass != null && kBase != null)
            Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(kBase.Class, kBase.MaxClass);

        // Target is the object that receives the button messages; the buttons' function names are
        // left as they are.
        if (Msg_SetBtn != null) Msg_SetBtn.target = Target;
        if (Msg_ReleaseBtn != null) Msg_ReleaseBtn.target = Target;
    }

    /// <summary>
    /// IsOk mirrors the button state, so callers can check it without reading the button.
    /// </summary>
    public void CanSet()
    {
        IsOk = true;
        if (Btn_Set != null) Btn_Set.isEnabled = true;
    }

    public void CanNotSet()
    {
        IsOk = false;
        if (Btn_Set != null) Btn_Set.isEnabled = false;
    }

    public void OnSet()
    {
        if (Obj_SetBtn != null) Obj_SetBtn.SetActive(true);
        if (Obj_ReleaseBtn != null) Obj_ReleaseBtn.SetActive(false);
    }

    public void OnRelease()
    {
        if (Obj_SetBtn != null) Obj_SetBtn.SetActive(false);
        if (Obj_ReleaseBtn != null) Obj_ReleaseBtn.SetActive(true);
    }
}
