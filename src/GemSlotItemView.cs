/*
 * Fills one gem slot from the item table: a known item index shows the gem's sprite and name, and
 * anything else leaves the slot empty with ItemIndex 0.
 */
using UnityEngine;

/// <summary>
/// One gem slot cell: the gem's picture and name, or nothing.
/// </summary>
public class GemSlotItemView : MonoBehaviour
{
    public UISprite Spr_GemImg;
    public UILabel Label_GemName;

    [System.NonSerialized]
    public int ItemIndex = 0;

    public void Init()
    {
        ItemIndex = 0;
        if (Spr_GemImg != null)
            Spr_GemImg.enabled = false;
        if (Label_GemName != null)
            Label_GemName.text = string.Empty;
    }

    public void SettingGem(int iItemIndex)
    {
        TBL.WD_Item.ItemInfo.Values kItem = TableManager.GetItemBase(iItemIndex);
        // An index with no item row resets the slot, so the previous gem never stays on screen.
        if (kItem == null)
        {
            Init();
            return;
        }
        ItemIndex = iItemIndex;
        if (Spr_GemImg != null)
        {
            Spr_GemImg.enabled = true;
            TownMaster.Instance.SetSpriteImage(Spr_GemImg, kItem.SpriteName, kItem.AtlasName);
        }
        if (Label_GemName != null)
            Label_GemName.text = TableManager.GetItemName(iItemIndex);
    }
}
