/*
 * Fills and shows a notice about where a hero is placed. SettingHeroPosition sets the face and
 * name, and turns on one marker for each place the hero's DB key is found in: team, altar or
 * keeper. More than one marker can show at a time. SetEtcType and SetLeaderType choose which of
 * two message groups is visible. OpenUI and CloseUI show and hide TopParent, or this object when
 * TopParent is unset.
 */
using UnityEngine;
using WD_Struct;

/// <summary>
/// Tells the player that a hero can't be used as it is placed: in the battle team, on an altar,
/// as a keeper (SetEtcType), or as the leader (SetLeaderType).
/// </summary>
public class HeroPositionWindowView : MonoBehaviour
{
    public GameObject TopParent;
    public UISprite Spr_HeroFace;
    public UILabel Label_HeroName;

    public GameObject Obj_EtcType;
    public GameObject Obj_LeaderType;

    public GameObject Obj_Team;
    public GameObject Obj_Altar;
    public GameObject Obj_Keeper;

    public void OpenUI()
    {
        (TopParent != null ? TopParent : gameObject).SetActive(true);
    }

    public void CloseUI()
    {
        (TopParent != null ? TopParent : gameObject).SetActive(false);
    }

    public void SettingHeroPosition(HeroInfo _HeroInfo)
    {
        if (_HeroInfo == null) return;

        TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(_HeroInfo.m_nUnitIndex);
        if (kResource != null && Spr_HeroFace != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_HeroFace, kResource.SpriteName1, kResource.AtlasName);
        if (Label_HeroName != null)
            Label_HeroName.text = TableManager.GetHeroName(_HeroInfo.m_nUnitIndex);

        // Each marker is set on or off on every call, so a marker from a hero shown earlier does
        // not stay lit.
        SetActive(Obj_Team, UserDataManager.Instance.IsTeamMember(_HeroInfo.m_nUnitDBKey));
        SetActive(Obj_Altar, UserDataManager.Instance.IsAltarHeroCheck(_HeroInfo.m_nUnitDBKey));
        SetActive(Obj_Keeper, UserDataManager.Instance.IsKeeperHeroCheck(_HeroInfo.m_nUnitDBKey));
    }

    public void SetEtcType()
    {
        SetActive(Obj_EtcType, true);
        SetActive(Obj_LeaderType, false);
    }

    public void SetLeaderType()
    {
        SetActive(Obj_EtcType, false);
        SetActive(Obj_LeaderType, true);
    }

    private static void SetActive(GameObject Obj, bool bActive)
    {
        if (Obj != null) Obj.SetActive(bActive);
    }
}
