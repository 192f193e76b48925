/*
 * Shows the storehouse items as a grid of slots, with the details of one picked slot.
 * UpdateViewList rebuilds the slots, or refills them in place by index when the existing views
 * still line up one to one with the items. The views are shared through
 * UserDataManager._StoreHouseItemViewList. Each slot's button calls OnClickItem here, and
 * SelectItem keeps one slot highlighted and the info panel in step with it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The storehouse (ViewType.BT_STOREHOUSE): every item in UserDataManager.MyStoreHouseItemList as a
/// slot, the slots in use against the storehouse's capacity, and the selected item's name and
/// description. The slots are rebuilt when the server sends a new list
/// (GlobalData.IsNeedClearStoreHouse) or the items change.
/// </summary>
public class StoreHouseViewController : GameViewController
{
    public GameObject UICamera;
    public GameObject TopParent;

    public UIGrid Grid_ItemList;
    public GameObject Prefab_StoreItem;
    public UILabel Label_SlotCount;             // used / capacity
    public GameObject Obj_Empty;

    public GameObject Obj_ItemInfo;
    public UILabel Label_SelectItemName;
    public UILabel Label_SelectItemDesc;

    StoreItemViewController mSelectItem;

    protected override GameObject GetUICamera()
    {
        return UICamera;
    }

    public override void UIOn()
    {
        if (TopParent != null)
            TopParent.SetActive(true);
        BaseInitUSerDataSetting();
        SetBaseMenuBuildingName(TableManager.GetETCString(350001379, eRegionCode.NONE));
        OnBaseMenu(true);

        UpdateViewList();
        IsViewing = true;
        SetCameraActive(true);
    }

    public override void UIOff()
    {
        base.UIOff();
        if (TopParent != null)
            TopParent.SetActive(false);
        IsViewing = false;
        SetCameraActive(false);
        OffBaseMenu(true);
    }

    public override void UpdateViewList()
    {
        List<StoreItemViewController> kViews = UserDataManager.Instance._StoreHouseItemViewList;
        List<WD_Struct.ItemInfo> kItems = UserDataManager.Instance.MyStoreHouseItemList.elementVector;

        // A rebuild happens when the flag is set, the counts differ or a view has been destroyed;
        // e.g. 5 views for 6 items rebuilds, while 6 views for 6 items refills by position.
        if (GlobalData.Instance.IsNeedClearStoreHouse || kViews.Count != kItems.Count || kViews.Exists(x => x == null))
        {
            // The flag is cleared before rebuilding so the next update can refill in place.
            GlobalData.Instance.IsNeedClearStoreHouse = false;
            RebuildItemList(kItems);
        }
        else
        {
            for (int i = 0; i < kViews.Count; i++)
                kViews[i].SettingItem(kItems[i]);
        }

        if (Label_SlotCount != null)
            Label_SlotCount.text = kItems.Count.ToString() + "/" + UserDataManager.Instance.GetWareHouseMaxCount().ToString();
        if (Obj_Empty != null)
            Obj_Empty.SetActive(kItems.Count == 0);

        // Any selection is dropped after each update, so the info panel closes and no slot stays
        // highlighted.
        SelectItem(null);
    }

    void RebuildItemList(List<WD_Struct.ItemInfo> kItems)
    {
        List<StoreItemViewController> kViews = UserDataManager.Instance._StoreHouseItemViewList;
        // The shared view list is emptied first, so it is left empty when the grid or the prefab
        // is missing.
        kViews.Clear();
        if (Grid_ItemList == null || Prefab_StoreItem == null)
            return;

        for (int i = Grid_ItemList.transform.childCount - 1; i >= 0; --i)
            Destroy(Grid_ItemList.transform.GetChild(i).gameObject);

        foreach (WD_Struct.ItemInfo kItem in kItems)
        {
            GameObject kObj = Instantiate(Prefab_StoreItem) as GameObject;
            kObj.transform.parent = Grid_ItemList.transform;
            kObj.transform.localScale = Vector3.one;
            kObj.transform.localPosition = Vector3.zero;

            StoreItemViewController kView = kObj.GetComponent<StoreItemViewController>();
            if (kView == null)
                continue;
            kView.SettingItem(kItem);
            if (kView.Msg_SelectItem != null)
            {
                kView.Msg_SelectItem.target = gameObject;
                // Slots call OnClickItem on this controller, which finds the slot from the clicked
                // button's parents.
                kView.Msg_SelectItem.functionName = "OnClickItem";
            }
            kViews.Add(kView);
        }

        Grid_ItemList.repositionNow = true;
        Grid_ItemList.Reposition();
    }

    public void OnClickItem(GameObject kButton)
    {
        StoreItemViewController kView = GameCore.Utility.FindInParents<StoreItemViewController>(kButton);
        SelectItem(kView);
    }

    void SelectItem(StoreItemViewController kView)
    {
        // The old slot is unhighlighted before the new one is stored; passing null clears the
        // selection and hides the info panel.
        if (mSelectItem != null)
            mSelectItem.OffSelect();
        mSelectItem = kView;

        if (Obj_ItemInfo != null)
            Obj_ItemInfo.SetActive(kView != null);
        if (kView == null)
            return;

        kView.OnSelect();
        if (Label_SelectItemName != null)
            Label_SelectItemName.text = TableManager.GetItemName(kView.ItemInfo.m_nIndex);
        if (Label_SelectItemDesc != null)
            Label_SelectItemDesc.text = TableManager.GetItemDesc(kView.ItemInfo.m_nIndex);
    }
}
