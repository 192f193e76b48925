/*
 * Fills the labels of the Booboo shop's confirm panel from one NPC shop row. The row gives the
 * item, its count and the three prices, and the item table gives the sprite and name. Labels left
 * unassigned are skipped, and an unknown shop index leaves the panel unchanged.
 */
using UnityEngine;

/// <summary>
/// The purchase confirmation of the Booboo exchange shop: the item, how many, and the gold, mana
/// stone and soul it costs.
/// </summary>
public class BoobooShopBuyPanelView : MonoBehaviour
{
    public UISprite Spr_ItemImage;
    public UILabel Label_ItemName;
    public UILabel Label_ItemCount;
    public UILabel Label_Gold;
    public UILabel Label_ManaStone;
    public UILabel Label_Soul;

    public void SettingBoobooShopBuyPanelInfo(int iShopIndex)
    {
        WD_Struct.NpcShop kShop = TableManager.GetNPCShopInfo(iShopIndex);
        // An index missing from the shop table leaves every label as it was.
        if (kShop == null)
            return;

        TBL.WD_Item.ItemInfo.Values kItem = TableManager.GetItemBase(kShop.ItemIndex);
        if (kItem != null && Spr_ItemImage != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_ItemImage, kItem.SpriteName, kItem.AtlasName);
        if (Label_ItemName != null)
            Label_ItemName.text = TableManager.GetItemName(kShop.ItemIndex).Replace("%1", TownMaster.Instance.NumberFormatConverter(kShop.ItemCount));
        if (Label_ItemCount != null)
            Label_ItemCount.text = "x" + kShop.ItemCount;
        if (Label_Gold != null)
            Label_Gold.text = TownMaster.Instance.NumberFormatConverter(kShop.BuyGold);
        if (Label_ManaStone != null)
            Label_ManaStone.text = TownMaster.Instance.NumberFormatConverter(kShop.BuyManaStone);
        if (Label_Soul != null)
            Label_Soul.text = TownMaster.Instance.NumberFormatConverter(kShop.BuySoul);
    }
}
