/*
 * Shows the storehouse's current and next slot counts and the gold the next level costs, all from
 * the store level table, and sends the level-up request. SettingView reads the player's store
 * level and looks up that row and the one after it; a missing next row marks the maximum level.
 * ReqLevelUpStore sends one request at a time, guarded by IsServerRequest. On success it stores
 * the server's totals, logs the change and redraws the view.
 */
using UnityEngine;
using System;

/// <summary>
/// The storehouse expansion panel: slots now and after the next level, the gold it costs, and the
/// upgrade request. The server checks the cost and answers with the new level and the player's
/// totals.
/// </summary>
public class WareHouseUpgradeView : MonoBehaviour
{
    public GameObject TopParent;
    public UILabel Label_NowSlot;
    public UILabel Label_NextSlot;
    public UILabel Label_NeedGold;
    public GameObject Btn_Upgrade;
    public GameObject Obj_MaxLevel;

    public GameObject Obj_Notice;

    /// <summary>
    /// True from the send until a reply or a socket error arrives; any further request is dropped
    /// in the meantime.
    /// </summary>
    bool IsServerRequest = false;

    public void Open()
    {
        // If no TopParent is set, the view's own object is shown instead.
        GameObject kRoot = TopParent != null ? TopParent : gameObject;
        kRoot.SetActive(true);
    }

    public void Close()
    {
        GameObject kRoot = TopParent != null ? TopParent : gameObject;
        kRoot.SetActive(false);
    }

    public void CloseNotice()
    {
        if (Obj_Notice != null)
            Obj_Notice.SetActive(false);
    }

    public void SettingView()
    {
        int iLevel = UserDataManager.Instance.GetUserData().m_byStoreLevel;
        TBL.WD_StoreLevel.StoreLevelInfo.Values kNow = TableManager.GetStoreLevel(iLevel);
        TBL.WD_StoreLevel.StoreLevelInfo.Values kNext = TableManager.GetStoreLevel(iLevel + 1);

        // A missing current row shows 0 slots.
        if (Label_NowSlot != null)
            Label_NowSlot.text = (kNow != null ? kNow.StorageSlot : 0).ToString();

        // No row for level + 1 means the maximum level. For example, at store level 5 with rows
        // only up to 5, the upgrade button hides, the max mark shows, and the next slot and gold
        // labels read "-".
        bool bMax = (kNext == null);
        if (Obj_MaxLevel != null)
            Obj_MaxLevel.SetActive(bMax);
        if (Btn_Upgrade != null)
            Btn_Upgrade.SetActive(bMax == false);
        if (Label_NextSlot != null)
            Label_NextSlot.text = bMax ? "-" : kNext.StorageSlot.ToString();
        if (Label_NeedGold != null)
            Label_NeedGold.text = bMax ? "-" : TownMaster.Instance.NumberFormatConverter(kNext.Need_Gold);
    }

    public void OnClickUpgrade(GameObject kButton)
    {
        int iLevel = UserDataManager.Instance.GetUserData().m_byStoreLevel;
        TBL.WD_StoreLevel.StoreLevelInfo.Values kNext = TableManager.GetStoreLevel(iLevel + 1);
        // The max-level check is repeated here so that a click cannot request a level that has no
        // row.
        if (kNext == null)
            return;
        ReqLevelUpStore();
    }

    public void ReqLevelUpStore()
    {
        if (IsServerRequest)
            return;
        IsServerRequest = true;

        // The slot count and gold are taken before the request so the log can show the change:
        // 5000 gold before and 3000 after logs 2000 spent.
        int iNowSlot = UserDataManager.Instance.GetWareHouseMaxCount();
        int iGold = UserDataManager.Instance.GetGold();

        AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            AsyncSocket.Instance.Send(WD_ProtocolTown.CGS_LEVELUP_STORE_REQ.CreateInstance(), recv_proc);
        };

        AsyncSocketBase.Recv_Process recv = delegate(object protocol)
        {
            // Any reply, even one with another id, clears the guard.
            IsServerRequest = false;
            ReaL.Protocol kMessage = (ReaL.Protocol)protocol;
            if (kMessage.repository_id() == "WD_ProtocolTown.GSC_LEVELUP_STORE_ACK")
            {
                WD_ProtocolTown.GSC_LEVELUP_STORE_ACK kAck = kMessage as WD_ProtocolTown.GSC_LEVELUP_STORE_ACK;
                UserDataManager.Instance.SetStoreLevel(kAck.m_byStoreLevel);
                UserDataManager.Instance.SetGold(kAck.m_nTotalGold);
                UserDataManager.Instance.SetManaStone(kAck.m_nTotalManaStone);
                UserDataManager.Instance.SetCash(kAck.m_nTotalCashPoint);

                // GetWareHouseMaxCount is read again after the new level is stored, and it is
                // logged next to the count taken before the request.
                PjwdLogUtility.WareHouseUpgrade(kAck.m_byStoreLevel, iGold - kAck.m_nTotalGold, 0, 0, iNowSlot, UserDataManager.Instance.GetWareHouseMaxCount());
                TownMaster.Instance.ReflashUserDataView();
                SettingView();
            }
            else if (kMessage.repository_id() == "WD_ProtocolTown.GSC_LEVELUP_STORE_NAK")
            {
                WD_ProtocolTown.GSC_LEVELUP_STORE_NAK kNak = kMessage as WD_ProtocolTown.GSC_LEVELUP_STORE_NAK;
                TownMaster.Instance.DetectTownWarnning(kNak.m_wErrorCode, "WD_ProtocolTown");
            }
        };

        AsyncSocketBase.Error_Process error = delegate(Exception exception)
        {
            // A failed send or receive only clears the guard, so the player can try again.
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv, error);
    }
}
