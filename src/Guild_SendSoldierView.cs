/*
 * Keeps two grids of soldier rows in step: owned rows built from the player's soldier list, and
 * queued rows created on demand. Each add or remove moves one soldier between the matching rows by
 * changing only their displayed counts. It also adjusts NowSendUnitPop by that kind's level-1
 * population, so the now/max label tracks the queue. Row buttons send their messages to
 * Guild_MyMenuView's object rather than to this view. Opening sets the room from the chosen
 * request, and closing destroys every row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The window that answers a guild member's troop request: the player's soldiers on one grid, the
/// soldiers queued to send on the other. Guild_MyMenuView checks the population room and sends the
/// queued list.
/// </summary>
public class Guild_SendSoldierView : MonoBehaviour
{
    public GameObject Prefab_HaveSoldierItem;
    public GameObject Prefab_SendSoldierItem;
    public UIGrid Grid_HaveSoldier;
    public UIGrid Grid_SendSoldier;

    public UILabel Label_SendUnitPop;
    public UILabel Label_SendSoldierHonorPoint;
    public GameObject Obj_SendSoldierPopup;
    public GameObject Obj_NoticeSlotFull;

    public List<Guild_SendSoldierListItemView> HaveSoldierViewList = new List<Guild_SendSoldierListItemView>();
    public List<Guild_SendSoldierListItemView> SendSoldierViewList = new List<Guild_SendSoldierListItemView>();

    // Population queued so far and the room left in the selected request (both at refine level 1,
    // as Guild_MyMenuView.SendSoldier checks it).
    public int NowSendUnitPop = 0;
    public int MaxSendUnitPop = 0;

    public Guild_BoardListItemView _SelectGuild_BoardListItemView;

    public void OpenSendSoldierView(Guild_BoardListItemView _BoardView)
    {
        _SelectGuild_BoardListItemView = _BoardView;
        // This is the room left in the request. For example, a request for 20 that already holds
        // 12 leaves 8.
        MaxSendUnitPop = _BoardView.MaxSoldierCount - _BoardView.CurrentSoldierCount;

        gameObject.SetActive(true);
        if (Obj_SendSoldierPopup != null) Obj_SendSoldierPopup.SetActive(false);
        if (Obj_NoticeSlotFull != null) Obj_NoticeSlotFull.SetActive(false);

        // The queue is cleared before the owned rows are built, so counts start from the player's
        // full stock.
        ClearSendSoldierList();
        SettingHaveSoldierList();
    }

    public void CloseSendSoldierView()
    {
        ClearSendSoldierList();
        ClearItems(HaveSoldierViewList);
        _SelectGuild_BoardListItemView = null;
        gameObject.SetActive(false);
    }

    public void OpenNoticeSlotFull()
    {
        if (Obj_NoticeSlotFull != null) Obj_NoticeSlotFull.SetActive(true);
    }

    public void CloseNoticeSlotFull()
    {
        if (Obj_NoticeSlotFull != null) Obj_NoticeSlotFull.SetActive(false);
    }

    /// <summary>
    /// Moves one soldier of the kind from the owned row to the queued row.
    /// </summary>
    public void AddSendSoldierList(int SoldierIndex)
    {
        Guild_SendSoldierListItemView kHave = FindItem(HaveSoldierViewList, SoldierIndex);
        // An unknown kind, or an owned row at 0, does nothing, so the queue can't exceed what the
        // player has.
        if (kHave == null || kHave.HaveSoldierCount <= 0) return;

        Guild_SendSoldierListItemView kSend = FindItem(SendSoldierViewList, SoldierIndex);
        if (kSend == null)
        {
            // A new queued row starts at 0 and is raised to 1 just below, like any existing row.
            kSend = AddItem(Prefab_SendSoldierItem, Grid_SendSoldier, SendSoldierViewList, SoldierIndex, 0);
        }

        kHave.HaveSoldierCount--;
        kHave.UpdateCount();
        kSend.HaveSoldierCount++;
        kSend.UpdateCount();

        // Population is read at level 1 for every soldier. For example, queueing two soldiers of
        // population 3 raises the count by 6, which shows 6/8 against a room of 8.
        NowSendUnitPop += TableManager.GetSoldierBase(SoldierIndex, 1).Population;
        UpdateSendUnitPop();
    }

    /// <summary>
    /// Moves one queued soldier of the kind back to the owned row; the queued row goes when empty.
    /// </summary>
    public void DeleteSendSoldierList(int SoldierIndex)
    {
        Guild_SendSoldierListItemView kSend = FindItem(SendSoldierViewList, SoldierIndex);
        // Nothing happens when the kind isn't queued.
        if (kSend == null || kSend.HaveSoldierCount <= 0) return;

        kSend.HaveSoldierCount--;
        kSend.UpdateCount();
        // The row is destroyed when its count reaches 0, so the queued grid shows only the kinds
        // being sent.
        if (kSend.HaveSoldierCount <= 0)
        {
            SendSoldierViewList.Remove(kSend);
            Destroy(kSend.gameObject);
            RepositionGrid(Grid_SendSoldier);
        }

        Guild_SendSoldierListItemView kHave = FindItem(HaveSoldierViewList, SoldierIndex);
        // Owned rows stay at 0 rather than being removed, so a returned soldier normally finds its
        // row.
        if (kHave != null)
        {
            kHave.HaveSoldierCount++;
            kHave.UpdateCount();
        }

        NowSendUnitPop -= TableManager.GetSoldierBase(SoldierIndex, 1).Population;
        UpdateSendUnitPop();
    }

    /// <summary>
    /// Empties the queue; the owned rows are built again from the player's soldiers.
    /// </summary>
    public void ClearSendSoldierList()
    {
        ClearItems(SendSoldierViewList);
        NowSendUnitPop = 0;
        UpdateSendUnitPop();

        // Owned rows are rebuilt only when a request is selected and rows already exist. When
        // opening after a close, the list is already empty and OpenSendSoldierView builds the rows
        // right after.
        if (_SelectGuild_BoardListItemView != null && HaveSoldierViewList.Count > 0)
        {
            SettingHaveSoldierList();
        }
    }

    private void SettingHaveSoldierList()
    {
        ClearItems(HaveSoldierViewList);

        foreach (WD_Struct.SoldierInfo kInfo in UserDataManager.Instance.MySoldierList.elementVector)
        {
            // Rows use the counted stock per unit index, and kinds with none are left out.
            int Count = UserDataManager.Instance.GetSoldierCount(kInfo.m_nUnitIndex);
            if (Count <= 0) continue;

            AddItem(Prefab_HaveSoldierItem, Grid_HaveSoldier, HaveSoldierViewList, kInfo.m_nUnitIndex, Count);
        }
    }

    private Guild_SendSoldierListItemView AddItem(GameObject Prefab, UIGrid Grid, List<Guild_SendSoldierListItemView> List, int SoldierIndex, int Count)
    {
        GameObject tempObject = Instantiate(Prefab, Vector3.zero, Quaternion.identity) as GameObject;
        // The row is reparented under the grid, and its local position and scale are reset before
        // the grid lays it out.
        tempObject.transform.parent = Grid.transform;
        tempObject.transform.localPosition = Vector3.zero;
        tempObject.transform.localScale = Vector3.one;
        tempObject.name = SoldierIndex.ToString();

        Guild_SendSoldierListItemView tempScript = tempObject.GetComponent<Guild_SendSoldierListItemView>();
        tempScript.SettingView(SoldierIndex, Count);
        if (tempScript.Msg_Button != null)
        {
            tempScript.Msg_Button.target = TownMaster.Instance._GuildViewController._Guild_MyMenuView.gameObject;
        }

        List.Add(tempScript);
        RepositionGrid(Grid);
        return tempScript;
    }

    private void ClearItems(List<Guild_SendSoldierListItemView> List)
    {
        foreach (Guild_SendSoldierListItemView kItem in List)
        {
            if (kItem != null) Destroy(kItem.gameObject);
        }
        List.Clear();
    }

    private static Guild_SendSoldierListItemView FindItem(List<Guild_SendSoldierListItemView> List, int SoldierIndex)
    {
        // This returns the first row of the kind, or null. Queued rows are added only when none is
        // found, so each kind has one queued row.
        return List.Find(x => x.SoldierIndex == SoldierIndex);
    }

    private static void RepositionGrid(UIGrid Grid)
    {
        if (Grid == null) return;
        Grid.repositionNow = true;
        Grid.Reposition();
    }

    private void UpdateSendUnitPop()
    {
        if (Label_SendUnitPop != null)
            Label_SendUnitPop.text = NowSendUnitPop + "/" + MaxSendUnitPop;
    }
}
