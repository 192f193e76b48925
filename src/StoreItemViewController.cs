/*
 * Draws one storehouse slot from an item record: the picture from the item table, the warehouse
 * name, the count and the new mark. It also has a select highlight that the storehouse turns on
 * and off.
 */
using UnityEngine;

/// <summary>
/// One slot of the storehouse: the item, its count and its "new" mark. The storehouse keeps the
/// slots it made in UserDataManager._StoreHouseItemViewList.
/// </summary>
public class StoreItemViewController : MonoBehaviour
{
    public WD_Struct.ItemInfo ItemInfo;

    public UISprite Spr_ItemImg;
    public UILabel Label_ItemName;
    public UILabel Label_ItemCount;
    public GameObject Obj_New;
    public GameObject Obj_Select;
    public UIButtonMessage Msg_SelectItem;

    public void SettingItem(WD_Struct.ItemInfo kInfo)
    {
        ItemInfo = kInfo;

        TBL.WD_Item.ItemInfo.Values kBase = TableManager.GetItemBase(kInfo.m_nIndex);
        if (kBase != null && Spr_ItemImg != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_ItemImg, kBase.SpriteName, kBase.AtlasName);
        if (Label_ItemName != null)
            Label_ItemName.text = TableManager.GetItemNameForWareHouse(kInfo.m_nIndex);
        if (Label_ItemCount != null)
            Label_ItemCount.text = "x" + kInfo.m_nCount.ToString();
        if (Obj_New != null)
            Obj_New.SetActive(kInfo.m_bIsNew != 0);
        // Refilling a slot always clears its highlight; the storehouse highlights it again through
        // OnSelect.
        OffSelect();
    }

    public void OnSelect()
    {
        if (Obj_Select != null)
            Obj_Select.SetActive(true);
    }

    public void OffSelect()
    {
        if (Obj_Select != null)
            Obj_Select.SetActive(false);
    }
}
