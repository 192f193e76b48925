/*
 * Fills and shows a material info window from table data, for either an item index or a hero
 * index. Callers set the content with SettingUI or SettingUI_Hero, and show or hide the window
 * with OpenUI and CloseUI.
 */
using UnityEngine;

/// <summary>
/// The information window for a material: an item (name, picture, description) or a hero used as
/// material (name, face, description).
/// </summary>
public class MaterialInfoWindowView : MonoBehaviour
{
    public GameObject TopParent;
    public UISprite Spr_Material;
    public UILabel Label_Name;
    public UILabel Label_Desc;

    public void OpenUI()
    {
        (TopParent != null ? TopParent : gameObject).SetActive(true);
    }

    public void CloseUI()
    {
        (TopParent != null ? TopParent : gameObject).SetActive(false);
    }

    public void SettingUI(int iItemIndex)
    {
        // A missing table row leaves the previous picture in place, while the name and description
        // are still set from the index.
        TBL.WD_Item.ItemInfo.Values kItem = TableManager.GetItemBase(iItemIndex);
        if (kItem != null && Spr_Material != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_Material, kItem.SpriteName, kItem.AtlasName);
        if (Label_Name != null)
            Label_Name.text = TableManager.GetItemName(iItemIndex);
        if (Label_Desc != null)
            Label_Desc.text = TableManager.GetItemDesc(iItemIndex);
    }

    public void SettingUI_Hero(int iHeroIndex)
    {
        TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(iHeroIndex);
        if (kResource != null && Spr_Material != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_Material, kResource.SpriteName1, kResource.AtlasName);
        if (Label_Name != null)
            Label_Name.text = TableManager.GetHeroName(iHeroIndex);
        if (Label_Desc != null)
            Label_Desc.text = TableManager.GetHeroDesc(iHeroIndex);
    }
}
