using UnityEngine;
using WD_Struct;

/// <summary>
/// The information tab of the hero manage screen: the hero's stats with its gems counted, its gem
/// slots, where it serves (leader, attack team, altar, keeper) and the leader change button, which
/// only a hero that is not the leader gets.
/// </summary>
public class HeroManageInfoView : MonoBehaviour
{
    public UILabel Label_Level;
    public UILabel Label_HP;
    public UILabel Label_AP;
    public UILabel Label_DP;

    public UISprite[] Spr_GemSlots;         // one per gem slot
    public GameObject[] Obj_GemSlotLocks;

    public GameObject Obj_LeaderMark;
    public GameObject Obj_TeamMark;
    public GameObject Obj_AltarMark;
    public GameObject Obj_KeeperMark;
    public GameObject Obj_LeaderChange;

    public void SettingHeroState(HeroInfo kHero)
    {
        TBL.WD_Hero.HeroBase.Values kBase = TableManager.GetHeroBase(kHero.m_nUnitIndex);
        if (kBase == null)
            return;

        WD_Define.HERO_TYPE eType = (WD_Define.HERO_TYPE)System.Enum.Parse(typeof(WD_Define.HERO_TYPE), kBase.TypeClass);
        int iHP = UnitManager.Instance.GetHeroMaxHP_V2(eType, kHero.m_nUnitIndex, kHero.m_byLevel, kHero.m_byTranscendenceLevel, true);
        float fAP = UnitManager.Instance.GetHeroAtkPoint_V2(eType, kHero.m_nUnitIndex, kHero.m_byLevel, kHero.m_byTranscendenceLevel, true);
        float fDP = UnitManager.Instance.GetHeroDefPoint_V2(eType, kHero.m_nUnitIndex, kHero.m_byLevel, kHero.m_byTranscendenceLevel, true);

        foreach (GemSlotInfo kSlot in kHero.m_kGemSlotList.elementVector)
        {
            if (kSlot == null || kSlot.m_nGemIndex <= 0)
                continue;
            TBL.WD_Gem.GemInfo.Values kGem = TableManager.GetGemBase(kSlot.m_nGemIndex);
            if (kGem == null)
                continue;
            iHP += kGem.HitPoint;
            fAP += kGem.AtkPoint;
            fDP += kGem.DefPoint;
        }

        if (Label_Level != null) Label_Level.text = "Lv." + kHero.m_byLevel;
        if (Label_HP != null) Label_HP.text = iHP.ToString();
        if (Label_AP != null) Label_AP.text = fAP.ToString("f1");
        if (Label_DP != null) Label_DP.text = fDP.ToString("f1");

        SettingHeroGemState(kHero);
    }

    /// <summary>
    /// Each slot shows its gem, or its lock while it is not opened.
    /// </summary>
    public void SettingHeroGemState(HeroInfo kHero)
    {
        if (Spr_GemSlots == null)
            return;

        ShowGemSlots(Spr_GemSlots, kHero, Obj_GemSlotLocks);
    }

    /// <summary>
    /// Shows the gem of each of the hero's gem slots: a slot's sprite is enabled only while the slot
    /// is opened and holds an item, and then shows that item. When kLocks is given, a slot's lock
    /// object is active while the slot is not opened. Used by the hero manage window as well.
    /// </summary>
    public static void ShowGemSlots(UISprite[] kSprites, HeroInfo kHero, GameObject[] kLocks = null)
    {
        for (int i = 0; i < kSprites.Length; i++)
        {
            GemSlotInfo kSlot = i < kHero.m_kGemSlotList.elementVector.Count ? kHero.m_kGemSlotList.elementVector[i] : null;
            bool bOpened = kSlot != null && kSlot.m_byOpened != 0;
            bool bHasGem = bOpened && kSlot.m_nItemIndex > 0;

            if (kLocks != null && i < kLocks.Length && kLocks[i] != null)
                kLocks[i].SetActive(bOpened == false);

            UISprite kSprite = kSprites[i];
            kSprite.enabled = bHasGem;
            if (bHasGem)
            {
                TBL.WD_Item.ItemInfo.Values kItem = TableManager.GetItemBase(kSlot.m_nItemIndex);
                if (kItem != null)
                    TownMaster.Instance.SetSpriteImage(ref kSprite, kItem.SpriteName, kItem.AtlasName);
            }
        }
    }

    public void SettingHeroPosition(HeroInfo kHero)
    {
        SetMark(Obj_LeaderMark, UserDataManager.Instance.IsLeaderCheck(kHero.m_nUnitDBKey));
        SetMark(Obj_TeamMark, UserDataManager.Instance.IsTeamMember(kHero.m_nUnitDBKey));
        SetMark(Obj_AltarMark, UserDataManager.Instance.IsAltarHeroCheck(kHero.m_nUnitDBKey));
        SetMark(Obj_KeeperMark, UserDataManager.Instance.IsKeeperHeroCheck(kHero.m_nUnitDBKey));
    }

    static void SetMark(GameObject kMark, bool bOn)
    {
        if (kMark != null)
            kMark.SetActive(bOn);
    }

    public void SelectMenuSet(HeroInfo kHero)
    {
        if (Obj_LeaderChange != null)
            Obj_LeaderChange.SetActive(UserDataManager.Instance.IsLeaderCheck(kHero.m_nUnitDBKey) == false);
    }
}
