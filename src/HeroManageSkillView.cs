/*
 * Builds the list of skill items for one hero from the hero skill table and shows the detail of
 * the one the player taps. Both SettingHeroSkill overloads reduce their argument to a table index
 * and call MakeHeroSkillList. MakeHeroSkillList closes any open detail, clears the grid, then
 * creates one item per filled slot through MakeSkillItem. Each item's button is wired to send
 * SelectSkill to this object. SelectSkill reads the indexes held by the item's ToolTipDataView to
 * fill the detail panel.
 */
using UnityEngine;

/// <summary>
/// A hero's skills: active, passive and defence skills and the keeper buff, one item each
/// (MemoryBookHeroSkillListView) in table order. Tapping one opens its name and description.
/// </summary>
public class HeroManageSkillView : MonoBehaviour
{
    public UIGrid Grid_HeroSkill;
    public GameObject Prefab_HeroSkillListItem;

    public GameObject Obj_SelectSkill;
    public UISprite Spr_SelectSkillImg;
    public UILabel Label_SelectSkillName;
    public UILabel Label_SelectSkillDesc;

    public void SettingHeroSkill(WD_Struct.HeroInfo Hero)
    {
        if (Hero == null) return;
        MakeHeroSkillList(Hero.m_nUnitIndex);
    }

    public void SettingHeroSkill(TBL.WD_Hero.HeroBase.Values HeroBaseData)
    {
        if (HeroBaseData == null) return;
        MakeHeroSkillList(HeroBaseData.HeroIndex);
    }

    private void MakeHeroSkillList(int HeroIndex)
    {
        // The detail is closed first so it never shows a skill of the hero that was shown before.
        CloseSelectSkill();
        TownMaster.Instance.DeleteGridList(Grid_HeroSkill);

        TBL.WD_Hero.HeroSkill.Values kSkill = TableManager.GetHeroSkill(HeroIndex);
        if (kSkill == null) return;

        // A slot of -1 is empty and gets no item. The name prefix is the slot number, not the item
        // count, so with ActiveSkill_2 = -1 the third slot is still named "3_..." and the items
        // keep table order.
        int[] SkillIndexes = { kSkill.ActiveSkill_1, kSkill.ActiveSkill_2, kSkill.PassiveSkill_1, kSkill.PassiveSkill_2, kSkill.DefenceSkill_1 };
        for (int i = 0; i < SkillIndexes.Length; ++i)
        {
            if (SkillIndexes[i] != -1)
                MakeSkillItem(SkillIndexes[i], false, (i + 1) + "_");
        }
        if (kSkill.KeeperBuff != -1)
            MakeSkillItem(kSkill.KeeperBuff, true, "6_");

        // Lays the grid out at once, and also flags it to lay out again on its next update.
        Grid_HeroSkill.repositionNow = true;
        Grid_HeroSkill.Reposition();
    }

    private void MakeSkillItem(int Index, bool IsBuff, string Naming)
    {
        if (Prefab_HeroSkillListItem == null) return;

        GameObject Inst = Instantiate(Prefab_HeroSkillListItem, Vector3.zero, Quaternion.identity) as GameObject;
        MemoryBookHeroSkillListView Inst_View = Inst.GetComponent<MemoryBookHeroSkillListView>();
        // A buff and a skill take their sprite from different tables. The tooltip data keeps which
        // of the two it was, and SelectSkill reads that back.
        if (IsBuff)
        {
            TownMaster.Instance.SetSpriteImage(ref Inst_View.Spr_SkillImg, TableManager.GetBuffBase(Index).SpriteName, TableManager.GetBuffBase(Index).AtlasName);
            Inst_View.View_ToolTipData.SettingBuffIndex(Index);
        }
        else
        {
            TownMaster.Instance.SetSpriteImage(ref Inst_View.Spr_SkillImg, TableManager.GetSkillBase(Index).SpriteName, TableManager.GetSkillBase(Index).AtlasName);
            Inst_View.View_ToolTipData.SettingSkillIndex(Index);
        }
        if (Inst_View.Msg_SelectBtn != null)
        {
            Inst_View.Msg_SelectBtn.target = gameObject;
            Inst_View.Msg_SelectBtn.functionName = "SelectSkill";
        }

        Inst.transform.parent = Grid_HeroSkill.transform;
        // The name is the slot prefix plus the index, for example "2_1203" for ActiveSkill_2 =
        // 1203.
        Inst.transform.name = Naming + Index.ToString();
        Inst.transform.localPosition = Vector3.zero;
        Inst.transform.localScale = Vector3.one;
        // Removes any UIPanel the prefab carries, so the item has no panel of its own under the
        // grid.
        if (Inst.GetComponent<UIPanel>() != null)
            Destroy(Inst.GetComponent<UIPanel>());
    }

    public void SelectSkill(GameObject Btn)
    {
        // Searches the button and its parents, so the button may sit anywhere inside the item.
        ToolTipDataView kData = Btn.GetComponentInParent<ToolTipDataView>();
        if (kData == null || Obj_SelectSkill == null) return;

        // The skill index is checked first. An item with neither index set leaves the detail as it
        // was and does not open it.
        if (kData.SkillIndex != -1)
        {
            TownMaster.Instance.SetSpriteImage(ref Spr_SelectSkillImg, TableManager.GetSkillBase(kData.SkillIndex).SpriteName, TableManager.GetSkillBase(kData.SkillIndex).AtlasName);
            Label_SelectSkillName.text = TableManager.GetSkillName(kData.SkillIndex);
            Label_SelectSkillDesc.text = TableManager.GetSkillDesc(kData.SkillIndex);
        }
        else if (kData.BuffIndex != -1)
        {
            TownMaster.Instance.SetSpriteImage(ref Spr_SelectSkillImg, TableManager.GetBuffBase(kData.BuffIndex).SpriteName, TableManager.GetBuffBase(kData.BuffIndex).AtlasName);
            Label_SelectSkillName.text = TableManager.GetBuffName(kData.BuffIndex);
            Label_SelectSkillDesc.text = TableManager.GetBuffDesc(kData.BuffIndex);
        }
        else
        {
            return;
        }

        Obj_SelectSkill.SetActive(true);
    }

    public void CloseSelectSkill()
    {
        if (Obj_SelectSkill != null)
            Obj_SelectSkill.SetActive(false);
    }
}
