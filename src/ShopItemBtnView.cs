/*
 * Shop item entry that exposes its labels and button, and switches between a locked look and an
 * unlocked look.
 */
using UnityEngine;

public class ShopItemBtnView : MonoBehaviour {

    public int                          ShopIndex;
    public int                          ItemIndex;
    public UILabel                      ItemName;
    public UILabel                      NeedGold;
    public UILabel                      NeedCrystal;
    public UISprite                     ItemImage;
    public UIImageButton                MessageBtn;
    public UIButtonMessage              Msg_ItemIndeMessageBtn;
    public UILabel                      ExchangeGold;              //환전에 필요한 금액
    public UILabel                      EXchangePercent;            //변환시 감소하는 퍼센트
    public GameObject                   LockObj;
    public UILabel                      LimitDesc;
    public UILabel                      Label_HaveCount;

    /// <summary>
    /// Greys the name, clears the function name on the button's message component and shows the
    /// given reason. LockObj may be unassigned.
    /// </summary>
    public void OnLockUI(string WanningMessage)
    {
        if(LockObj != null)
        {
            LockObj.SetActive(true);
        }
        ItemName.color = new Color(0.5f, 0.5f, 0.5f);
        MessageBtn.GetComponent<UIButtonMessage>().functionName = string.Empty;

        LimitDesc.text = WanningMessage;
    }
    /// <summary>
    /// Restores white text and points the button's message back at InvokeBuyItem.
    /// </summary>
    public void OffLockUI()
    {
        if(LockObj != null)
        {
            LockObj.SetActive(false);
        }
        ItemName.color = new Color(1.0f, 1.0f, 1.0f);
        MessageBtn.GetComponent<UIButtonMessage>().functionName = "InvokeBuyItem";

        LimitDesc.text = string.Empty;
    }
}
