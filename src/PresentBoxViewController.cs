/*
 * Keeps the gift list held in UserDataManager in step with the server and the screen. ReqGiftList
 * replaces the list and ReqRecvGift removes a received gift, and both then call
 * CheckNewPresentBox. That method refreshes the waiting count, the town badge and, while the box
 * is open, the rows. SettingPresentList destroys and recreates every row from the list, and
 * SettingPresentItem wires each row's receive button back to OnClickReceiveGift on this object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using WD_Struct;
using WD_Define;

/// <summary>
/// The present box (mailbox, ViewType.BT_PresentBox): the gifts waiting in
/// UserDataManager.MyGiftList, one PresentListItemView each, received one by one through the
/// server. The town menu's badge shows how many gifts wait.
/// </summary>
public class PresentBoxViewController : GameViewController
{
    public GameObject TopParent;
    public UIGrid Grid_PresentList;
    public GameObject Prefab_PresentListItem;
    public UILabel Label_PresentCount;
    public GameObject Obj_Empty;

    public GameObject Obj_NewPresentIcon;       // badge on the town menu button
    public UILabel Label_NewPresentCount;

    /// <summary>
    /// Set while a receive request waits for its answer; cleared by any reply or by a network
    /// error, so only one receive is in flight at a time.
    /// </summary>
    bool IsServerRequest = false;

    public override void UIOn()
    {
        IsViewing = true;
        if (TopParent != null)
            TopParent.SetActive(true);
        BaseInitUSerDataSetting();
        // The rows are built through CheckNewPresentBox here, because IsViewing is already true.
        UpdateViewList();
    }

    public override void UIOff()
    {
        base.UIOff();
        IsViewing = false;
        if (TopParent != null)
            TopParent.SetActive(false);
    }

    public override void UpdateViewList()
    {
        // While the box is shown CheckNewPresentBox builds the list itself.
        if (!IsViewing)
            SettingPresentList();
        CheckNewPresentBox();
    }

    /// <summary>
    /// The badge counts the gifts waiting in the box.
    /// </summary>
    public void CheckNewPresentBox()
    {
        // A missing list counts as zero, which hides the badge; the stored NewGiftCount becomes
        // the number of gifts now in the box.
        int iCount = UserDataManager.Instance.MyGiftList != null ? UserDataManager.Instance.MyGiftList.elementVector.Count : 0;
        UserDataManager.Instance.NewGiftCount = iCount;

        if (Obj_NewPresentIcon != null)
            Obj_NewPresentIcon.SetActive(iCount > 0);
        if (Label_NewPresentCount != null)
            Label_NewPresentCount.text = iCount.ToString();
        if (IsViewing)
            SettingPresentList();
    }

    /// <summary>
    /// At town start: the badge, and a notice when gifts have arrived since the last visit.
    /// </summary>
    public void CheckNewGift()
    {
        // The count is read before CheckNewPresentBox overwrites it with the list size, so the
        // notice shows the earlier count; e.g. a stored 3 gives the text followed by " +3".
        int iNew = UserDataManager.Instance.NewGiftCount;
        CheckNewPresentBox();
        if (iNew > 0 && TownMaster.Instance != null)
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001510) + " +" + iNew);
    }

    public void ReqGiftList(long UserDBKey)
    {
        // The send step builds the list request and hands recv_proc to Send, so the reply reaches
        // recv below.
        AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolCommunity.CGS_GIFT_LIST_REQ kProtocol = WD_ProtocolCommunity.CGS_GIFT_LIST_REQ.CreateInstance();
            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        AsyncSocketBase.Recv_Process recv = delegate(object protocol)
        {
            ReaL.Protocol kMessage = (ReaL.Protocol)protocol;
            if (kMessage.repository_id() == "WD_ProtocolCommunity.GSC_GIFT_LIST_ACK")
            {
                WD_ProtocolCommunity.GSC_GIFT_LIST_ACK kAck = kMessage as WD_ProtocolCommunity.GSC_GIFT_LIST_ACK;
                UserDataManager.Instance.MyGiftList = kAck.m_GiftList;
                // The server's new count is stored here, but CheckNewPresentBox replaces it with
                // the list size right after.
                UserDataManager.Instance.NewGiftCount = kAck.m_nNewCount;
                CheckNewPresentBox();
            }
            else if (kMessage.repository_id() == "WD_ProtocolCommunity.GSC_GIFT_LIST_NAK")
            {
                WD_ProtocolCommunity.GSC_GIFT_LIST_NAK kNak = kMessage as WD_ProtocolCommunity.GSC_GIFT_LIST_NAK;
                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(kNak.m_wErrorCode, "WD_ProtocolCommunity");
            }
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv, null);
    }

    /// <summary>
    /// The receive button of a row (the row object is named after the gift's key).
    /// </summary>
    public void OnClickReceiveGift(GameObject kButton)
    {
        PresentListItemView kItem = GameCore.Utility.FindInParents<PresentListItemView>(kButton);
        if (kItem == null || kItem.GiftInfo == null)
            return;
        ReqRecvGift(kItem.GiftInfo);
    }

    /// <summary>
    /// Receives one gift; the server grants it and the gift leaves the box.
    /// </summary>
    public void ReqRecvGift(GiftInfo kGift)
    {
        // A second click while a request is in flight is dropped, so one gift cannot be requested
        // twice at once.
        if (IsServerRequest)
            return;
        IsServerRequest = true;

        AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolCommunity.CGS_RECV_GIFT_REQ kProtocol = WD_ProtocolCommunity.CGS_RECV_GIFT_REQ.CreateInstance();
            kProtocol.m_llGiftIdentity = kGift.m_llGiftKey;
            kProtocol.m_eGiftType = kGift.m_eGiftType;
            kProtocol.m_eGiftCategory = kGift.m_eGiftCategory;
            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        AsyncSocketBase.Recv_Process recv = delegate(object protocol)
        {
            // The flag is cleared before the reply is checked, so a reply of any kind allows the
            // next request.
            IsServerRequest = false;
            ReaL.Protocol kMessage = (ReaL.Protocol)protocol;
            if (kMessage.repository_id() == "WD_ProtocolCommunity.GSC_RECV_GIFT_ACK")
            {
                // On success the user's totals are set from the server's figure rather than added
                // up here. The gift is then removed by key, and the town's user data and the badge
                // are redrawn.
                UserDataManager.Instance.SetUserPoint(((WD_ProtocolCommunity.GSC_RECV_GIFT_ACK)kMessage).m_kTotalPoint);
                UserDataManager.Instance.RemoveGiftList(kGift.m_llGiftKey);
                if (TownMaster.Instance != null)
                    TownMaster.Instance.ReflashUserDataView();
                CheckNewPresentBox();
            }
            else if (kMessage.repository_id() == "WD_ProtocolCommunity.GSC_RECV_GIFT_NAK")
            {
                WD_ProtocolCommunity.GSC_RECV_GIFT_NAK kNak = kMessage as WD_ProtocolCommunity.GSC_RECV_GIFT_NAK;
                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownWarnning(kNak.m_wErrorCode, "WD_ProtocolCommunity");
            }
        };

        AsyncSocketBase.Error_Process error = delegate(Exception exception)
        {
            // Without this, a failed send would leave IsServerRequest set and block every later
            // receive.
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv, error);
    }

    void SettingPresentList()
    {
        if (Grid_PresentList == null || Prefab_PresentListItem == null)
            return;

        // Every existing row is destroyed and rebuilt, so row order always follows the list.
        for (int i = Grid_PresentList.transform.childCount - 1; i >= 0; --i)
            Destroy(Grid_PresentList.transform.GetChild(i).gameObject);

        List<GiftInfo> kGifts = UserDataManager.Instance.MyGiftList != null ? UserDataManager.Instance.MyGiftList.elementVector : new List<GiftInfo>();
        foreach (GiftInfo kGift in kGifts)
        {
            GameObject kObj = Instantiate(Prefab_PresentListItem) as GameObject;
            // The row is named after the gift key; e.g. key 1024 gives the object name "1024".
            kObj.name = kGift.m_llGiftKey.ToString();
            kObj.transform.parent = Grid_PresentList.transform;
            kObj.transform.localScale = Vector3.one;
            kObj.transform.localPosition = Vector3.zero;

            PresentListItemView kItem = kObj.GetComponent<PresentListItemView>();
            if (kItem == null)
                continue;
            SettingPresentItem(kItem, kGift);
        }

        if (Label_PresentCount != null)
            Label_PresentCount.text = kGifts.Count.ToString();
        if (Obj_Empty != null)
            Obj_Empty.SetActive(kGifts.Count == 0);

        Grid_PresentList.repositionNow = true;
        Grid_PresentList.Reposition();
    }

    /// <summary>
    /// Picks the row setters for the gift: the sender (friend or inbox), then its contents by
    /// kind (rental pay, event reward, package, mailbox row or value), then the time left.
    /// </summary>
    void SettingPresentItem(PresentListItemView kItem, GiftInfo kGift)
    {
        kItem.GiftInfo = kGift;
        if (kItem.Msg_ReceiveBtn != null)
        {
            // The button sends OnClickReceiveGift to this controller, which finds the row again by
            // walking up from the button.
            kItem.Msg_ReceiveBtn.target = gameObject;
            kItem.Msg_ReceiveBtn.functionName = "OnClickReceiveGift";
        }

        // Only normal gifts with a sender nick get the friend heading; every other gift gets the
        // heading for its type.
        if (string.IsNullOrEmpty(kGift.m_szSenderNick) == false && kGift.m_eGiftType == GIFT_TYPE.GIFT_NORMAL)
            kItem.SetFriendPresent(kGift.m_szSenderNick);
        else
            kItem.SetNormalPresent(kGift.m_eGiftType);

        // Rental pay, event and tutorial rewards, and packages have their own setters and return
        // before the mailbox and web payment steps below.
        switch (kGift.m_eGiftType)
        {
            case GIFT_TYPE.GIFT_RENTHERO_REWARD:
                kItem.SetHeroRentRewardPresent(kGift);
                return;
            case GIFT_TYPE.GIFT_REWARD_EVENT:
            case GIFT_TYPE.GIFT_TUTORIAL:
                kItem.SetRewardEventData(kGift);
                return;
            case GIFT_TYPE.GIFT_PACKAGE_MONTHLY:
            case GIFT_TYPE.GIFT_PACKAGE_BEGIN:
            case GIFT_TYPE.GIFT_PACKAGE_SURPRISE:
                kItem.SetCashPackage(kGift);
                return;
        }

        // An index of zero or less skips the table lookup; a gift with no mailbox row is filled by
        // SetBaseRandomData instead.
        TBL.WD_MailBox.MainMailBox.Values kMailBox = kGift.m_nMailBoxIndex > 0 ? TableManager.GetMailBox(kGift.m_nMailBoxIndex) : null;
        if (kMailBox != null)
            kItem.SetBaseData(kGift, kMailBox);
        else
            kItem.SetBaseRandomData(kGift);

        // Web payment gifts get the base row first, with their own details set on top.
        if (kGift.m_eGiftType == GIFT_TYPE.GIFT_WEBPAYMENT)
            kItem.SetWebPayment(kGift);
    }
}
