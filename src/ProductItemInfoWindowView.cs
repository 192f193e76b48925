using UnityEngine;

/// <summary>
/// The item information window of the item shop and the item workshop: the item's picture, name
/// and description; the workshop also writes the item's make time into ItemMakeTime.
/// </summary>
public class ProductItemInfoWindowView : MonoBehaviour
{
    public UISprite Spr_ItemImg;
    public UILabel Label_ItemName;
    public UILabel Label_ItemDesc;
    public UILabel ItemMakeTime;

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SettingItemInfo(int ItemIndex)
    {
        TBL.WD_Item.ItemInfo.Values kItem = TableManager.GetItemInfoByIndex(ItemIndex);
        if (kItem != null && Spr_ItemImg != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_ItemImg, kItem.SpriteName, kItem.AtlasName);
        if (Label_ItemName != null)
            Label_ItemName.text = TableManager.GetItemName(ItemIndex);
        if (Label_ItemDesc != null)
            Label_ItemDesc.text = TableManager.GetItemDesc(ItemIndex);
    }
}
