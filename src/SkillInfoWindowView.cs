/*
 * Detail popup that fills an icon, a name and a description from the game tables for an item, a
 * buff or a skill.
 */
using UnityEngine;

public class SkillInfoWindowView : MonoBehaviour {

    public UISprite     Spr_SkillImg;
    public UILabel      Label_SkillName;
    public UILabel      Label_SkillDesc;

    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Looks up the icon, name and description by item index. The item base row is fetched twice,
    /// once for the sprite and once for the atlas.
    /// </summary>
    public void SettingViewGem(int ItemIndex)
    {
        TownMaster.Instance.SetSpriteImage(ref Spr_SkillImg, TableManager.GetItemBase(ItemIndex).SpriteName, TableManager.GetItemBase(ItemIndex).AtlasName);
        Label_SkillName.text = TableManager.GetItemName(ItemIndex);
        Label_SkillDesc.text = TableManager.GetItemDesc(ItemIndex);
    }

    /// <summary>
    /// IsBuff selects the buff tables; otherwise the skill tables are read for the same index.
    /// </summary>
    public void SettingViewSkill(int SkillIndex, bool IsBuff)
    {
        if (IsBuff)
        {
            TownMaster.Instance.SetSpriteImage(ref Spr_SkillImg, TableManager.GetBuffBase(SkillIndex).SpriteName, TableManager.GetBuffBase(SkillIndex).AtlasName);
            Label_SkillName.text = TableManager.GetBuffName(SkillIndex);
            Label_SkillDesc.text = TableManager.GetBuffDesc(SkillIndex);
        }
        else
        {
            TownMaster.Instance.SetSpriteImage(ref Spr_SkillImg, TableManager.GetSkillBase(SkillIndex).SpriteName, TableManager.GetSkillBase(SkillIndex).AtlasName);
            Label_SkillName.text = TableManager.GetSkillName(SkillIndex);
            Label_SkillDesc.text = TableManager.GetSkillDesc(SkillIndex);
        }
    }
}
