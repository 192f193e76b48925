/*
 * Popup whose Open and Close just toggle its GameObject. At Start, a buy button with no target is
 * pointed at the town main view.
 */
using UnityEngine;

public class StageKeyBuyView : MonoBehaviour
{
    public UIButtonMessage Msg_BuyStageKey;
    public UIButtonMessage Msg_Cancel;

    private void Start()
    {
        if (this.Msg_BuyStageKey.target == null)
        {
            this.Msg_BuyStageKey.target = TownMaster.Instance.TownMainView.gameObject;
        }
    }

    public void Open()
    {
        base.gameObject.SetActive(true);
    }

    public void Close()
    {
        base.gameObject.SetActive(false);
    }
}
