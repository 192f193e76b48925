/*
 * Binds one honor shop table row to its row widgets and keeps that row in _HonorShop. It shows the
 * item name with its exchange amount, the item sprite, and the honor price colored by whether the
 * player can pay it.
 */
using UnityEngine;

/// <summary>
/// One row of the guild honor shop: the item, its honor price (red when the player can't pay it)
/// and the buy and info buttons, whose messages Guild_HonorShopView handles.
/// </summary>
public class GuildHonorShopListView : MonoBehaviour
{
    public TBL.WD_HonorShop.HonorShop.Values _HonorShop;

    public UILabel Label_ItemName;
    public UISprite Spr_ItemImg;
    public UILabel Label_NeedHonor;
    public UIButtonMessage Msg_BuyBtn;
    public UIButtonMessage Msg_ItemInfo;

    public void SettingShopItemInfo(TBL.WD_HonorShop.HonorShop.Values _Item)
    {
        _HonorShop = _Item;

        // The item name may hold a %1 placeholder for the amount exchanged. Each positive amount
        // is substituted in turn, so once the first one fills it, the later Replace calls find
        // nothing. Example: ExchangeGold 5000 puts the formatted 5000 into the name.
        string ItemName = TableManager.GetItemName(_Item.ItemIndex);
        if (_Item.ExchangeGold > 0)
            ItemName = ItemName.Replace("%1", TownMaster.Instance.NumberFormatConverter(_Item.ExchangeGold));
        if (_Item.ExchangeManaStone > 0)
            ItemName = ItemName.Replace("%1", TownMaster.Instance.NumberFormatConverter(_Item.ExchangeManaStone));
        if (_Item.ExchangeSoul > 0)
            ItemName = ItemName.Replace("%1", TownMaster.Instance.NumberFormatConverter(_Item.ExchangeSoul));
        if (Label_ItemName != null)
            Label_ItemName.text = ItemName;

        TBL.WD_Item.ItemInfo.Values kItemInfo = TableManager.GetItemInfoByIndex(_Item.ItemIndex);
        if (kItemInfo != null && Spr_ItemImg != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_ItemImg, kItemInfo.SpriteName, kItemInfo.AtlasName);

        Label_NeedHonor.text = TownMaster.Instance.NumberFormatConverter(_Item.BuyHonorPoint);
        // The price turns red only when it is above the honor held. An equal amount counts as
        // affordable and gets the fixed color.
        if (_Item.BuyHonorPoint > UserDataManager.Instance.GetHonor())
            Label_NeedHonor.color = Color.red;
        else
            Label_NeedHonor.color = new Color32((byte)246, (byte)191, (byte)40, 255);
    }
}
