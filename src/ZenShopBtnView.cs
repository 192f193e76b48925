using UnityEngine;

/// <summary>
/// One goods row of the cash shop: what it is, what it gives and what it costs (NeedCash holds the
/// price in whichever currency the Is* flag names), its buy and info buttons, an optional extra
/// description, a bonus mark and a lock with its reason.
/// </summary>
public class ZenShopBtnView : MonoBehaviour
{
    public CashShopViewController.TabType TabType;
    public int ShopIndex;
    public int ItemIndex;
    public string ProductID = string.Empty;         // store product of an in-app purchase

    public bool IsCash;                             // bought through the store
    public bool IsCrystal;
    public bool IsGold;
    public bool IsMana;
    public bool IsSoul;
    public bool IsFreeGacha;

    public int NeedCash;
    public int NeedCrystal;
    public int NeedGold;
    public int NeedManaStone;
    public int NeedSoul;
    public int StageKeyCount;

    public UISprite ItemImage;
    public UILabel ItemName;
    public UILabel ItemNameGetCount;
    public UILabel ItemGetResourceCount;
    public UILabel Label_GetCash;
    public UILabel Label_MinGetClass;
    public UILabel Label_MaxGetClass;
    public UILabel NeedZen;
    public UISprite Spr_NeedResource;
    public GameObject Obj_GoldIcon;
    public GameObject Obj_ManaStoneIcon;
    public GameObject Obj_SoulIcon;

    public UIButtonMessage Msg;
    public UIButtonMessage InfoBtnMsg;

    public GameObject Obj_AddDesc;
    public UILabel Label_AddDesc;
    public GameObject Obj_Bonus;
    public GameObject Obj_Lock;
    public UILabel Label_Lock;

    public void OnAddDesc(string szDesc)
    {
        if (Label_AddDesc != null)
            Label_AddDesc.text = szDesc;
        if (Obj_AddDesc != null)
            Obj_AddDesc.SetActive(true);
    }

    public void OffAddDesc()
    {
        if (Obj_AddDesc != null)
            Obj_AddDesc.SetActive(false);
    }

    public void OffBonus()
    {
        if (Obj_Bonus != null)
            Obj_Bonus.SetActive(false);
    }

    /// <summary>
    /// A locked row shows why and its buy button does nothing.
    /// </summary>
    public void OnLock(string szReason)
    {
        if (Label_Lock != null)
            Label_Lock.text = szReason;
        if (Obj_Lock != null)
            Obj_Lock.SetActive(true);
        if (Msg != null)
            Msg.enabled = false;
    }

    public void OffLock()
    {
        if (Obj_Lock != null)
            Obj_Lock.SetActive(false);
        if (Msg != null)
            Msg.enabled = true;
    }
}
