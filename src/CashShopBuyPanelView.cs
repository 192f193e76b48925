/*
 * Holds the data and widgets of one cash shop purchase panel and switches it between a free gacha
 * look and a normal gacha look. SetNormalGacha and SetFreeGacha mirror each other. Each one
 * activates one object list and deactivates the other, so calling either one decides which set is
 * visible. Every list entry must be assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class CashShopBuyPanelView : MonoBehaviour {

	public int ShopIndex;
    public string ProductID;
    public int NeedCash;
    public int NeedSocialPoint;
	
	public UISprite Spr_ItemName;
	
	public UILabel Label_Goods_Name;
	public UILabel Label_Goods_Disc;
	public UILabel Label_Goods_Price_Cash;
	public UIButtonMessage Msg_BuyRequest;

    public UISprite Spr_PriceIcon;
    public UILabel Label_NeedPriceCash;

    public GameObject Obj_CashType;

    public UILabel Label_RewardCrystal;

    public short IsIAP;

    public bool IsFreeGacha;  //무료 가챠상품

    /// <summary>
    /// Both lists start empty rather than null, so the loops simply do nothing when nothing is
    /// configured.
    /// </summary>
    public List<GameObject> List_FreeGachaObjs = new List<GameObject>();
    public List<GameObject> List_NormalGachaObjs = new List<GameObject>();

    public void SetNormalGacha()
    {
        // If an object sits in both lists, the later loop wins, so here it ends up active.
        for (int i = 0; i < List_FreeGachaObjs.Count; i++)
        {
            List_FreeGachaObjs[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < List_NormalGachaObjs.Count; i++)
        {
            List_NormalGachaObjs[i].gameObject.SetActive(true);
        }
    }

    public void SetFreeGacha()
    {
        for (int i = 0; i < List_FreeGachaObjs.Count; i++)
        {
            List_FreeGachaObjs[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < List_NormalGachaObjs.Count; i++)
        {
            List_NormalGachaObjs[i].gameObject.SetActive(false);
        }
    }
}
