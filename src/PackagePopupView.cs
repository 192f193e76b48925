using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Offers payment packages (WD_Publish.EventItem rows, by shop index) one after another: the
/// offers queued with AddData/AddGroupData are shown from the first; closing or buying one shows
/// the next. Buying goes through the app store (SolriTroIAPImplement.BuyInAppItem).
/// </summary>
public class PackagePopupView : MonoBehaviour
{
    public static PackagePopupView Instance = null;

    public UILabel Label_PackageName;
    public UILabel Label_Price;
    // Shown for the offers the town puts up by itself, hidden for those the player opened.
    public GameObject Obj_AutoPopup;

    private class PackageData
    {
        public int ShopIndex;
        public bool IsAutoPopup;
    }

    private List<PackageData> PackageList = new List<PackageData>();

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    public void AddData(int ShopIndex, bool IsAutoPopup = false)
    {
        if (TableManager.GetEventShopByIndex(ShopIndex) == null) return;
        if (PackageList.Exists(x => x.ShopIndex == ShopIndex)) return;

        PackageList.Add(new PackageData { ShopIndex = ShopIndex, IsAutoPopup = IsAutoPopup });
    }

    /// <summary>
    /// Queues every package of the group.
    /// </summary>
    public void AddGroupData(byte GroupNumber)
    {
        foreach (TBL.WD_Publish.EventItem.Values kItem in TBL.WD_Publish.EventItem.list)
        {
            if (kItem.Group_Number == GroupNumber)
                AddData(kItem.ShopIndex, true);
        }
    }

    public void ShowPopup()
    {
        if (PackageList.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        PackageData kData = PackageList[0];
        TBL.WD_Publish.EventItem.Values kItem = TableManager.GetEventShopByIndex(kData.ShopIndex);

        if (Label_PackageName != null)
            Label_PackageName.text = TableManager.GetItemName(kItem.ItemIndex);
        if (Label_Price != null)
        {
            string strCost = kItem.NeedCurrency;
            SolriTroIAPImplement.GetInstance().GetSkuPrice(kItem.CashCode, ref strCost);
            Label_Price.text = strCost;
        }
        if (Obj_AutoPopup != null)
            Obj_AutoPopup.SetActive(kData.IsAutoPopup);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Drops the offer shown and shows the next one, if any.
    /// </summary>
    public void ClosePopup()
    {
        if (PackageList.Count > 0)
            PackageList.RemoveAt(0);
        ShowPopup();
    }

    public void DoForceClose()
    {
        PackageList.Clear();
        gameObject.SetActive(false);
    }

    public void BuyPackage()
    {
        if (PackageList.Count == 0) return;

        TBL.WD_Publish.EventItem.Values kItem = TableManager.GetEventShopByIndex(PackageList[0].ShopIndex);
        SolriTroIAPImplement.GetInstance().BuyInAppItem(kItem.CashCode, delegate (WD_ProtocolShop.eNetResultShop eResult)
        {
            if (eResult != WD_ProtocolShop.eNetResultShop.eNetSuccess_Shop)
            {
                if (eResult == WD_ProtocolShop.eNetResultShop.eFailure_CashItem_UserCanceled)
                    TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002429), TableManager.GetETCString(350003075));
                else
                    TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002429), TableManager.GetETCString(350002499));
                return;
            }

            ClosePopup();
        });
    }
}
