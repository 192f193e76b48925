/*
 * Lists the gems in the player's storehouse and lets the player choose one kind, combine it and
 * see the result. UIOn resets the choice and calls UpdateViewList, which rebuilds the gem slots
 * from the storehouse list and ends in SettingBoard. OnClickGem and OnClickClearBoard change
 * mSelectGemIndex and redraw only the board. OnClickMix sends one combination request at a time.
 * Its ack replaces the storehouse list and mana stone, shows the result and rebuilds the whole
 * view. The workshop level is read from the building currently selected in the build controller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using WD_Define;

/// <summary>
/// The gem workshop (ViewType.BT_GemMix): the gems in the storehouse, of which the player puts
/// MixCount of one kind on the board and combines them through the server into a gem of the next
/// class. A gem can be combined once the workshop reaches its MixNeedBuildingLevel; the mana stone
/// cost comes from the gem combination table by class. The server answers with the result gem,
/// the new storehouse list and the player's mana stone.
/// </summary>
public class GemMixBoardView : GameViewController
{
    public GameObject UICamera;
    public GameObject TopParent;

    public UIGrid Grid_GemList;
    public GameObject Prefab_GemItem;               // a StoreItemViewController slot
    public UISprite[] Spr_MixSlots;                 // the gems on the board
    public UILabel Label_NeedManaStone;
    public UIImageButton Btn_Mix;
    public GameObject Obj_Result;
    public UISprite Spr_ResultGem;
    public UILabel Label_ResultGemName;

    /// <summary>
    /// Gems used per combination. It also caps how many board slots are filled.
    /// </summary>
    public int MixCount = 3;

    /// <summary>
    /// Item index of the chosen gem. 0 means none, which empties the board and shows zero cost.
    /// </summary>
    int mSelectGemIndex = 0;
    /// <summary>
    /// Set while a combination request is outstanding, and cleared on ack, nak or error.
    /// </summary>
    bool IsServerRequest = false;
    /// <summary>
    /// The slot views made by UpdateViewList, kept so the next rebuild can destroy them.
    /// </summary>
    List<StoreItemViewController> List_GemView = new List<StoreItemViewController>();

    protected override GameObject GetUICamera()
    {
        return UICamera;
    }

    public override void UIOn()
    {
        if (TopParent != null)
            TopParent.SetActive(true);
        if (Obj_Result != null)
            Obj_Result.SetActive(false);
        BaseInitUSerDataSetting();
        OnBaseMenu(true);
        mSelectGemIndex = 0;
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

    int GetWorkshopLevel()
    {
        // With no selected building, or one without DefaultBuilding, the level is 0 and IsMixable
        // refuses every gem.
        if (TownMaster.Instance._BuildController.SelectedObstacle != null)
        {
            DefaultBuilding kBuilding = TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<DefaultBuilding>();
            if (kBuilding != null)
                return TableManager.GetBuildingInfo(kBuilding.TableIndex).BuildingLevel;
        }
        return 0;
    }

    /// <summary>
    /// Whether the workshop's level allows combining this gem.
    /// </summary>
    bool IsMixable(int iItemIndex)
    {
        TBL.WD_Item.ItemInfo.Values kItem = TableManager.GetItemBase(iItemIndex);
        // Requires a gem item with a positive MixNeedBuildingLevel at or below the workshop level.
        // For example, a gem needing level 3 is refused in a level 2 workshop. A level of 0 is
        // never mixable.
        return kItem != null && kItem.ItemType == ITEM_TYPE.IDT_GEM.ToString()
            && kItem.MixNeedBuildingLevel > 0 && kItem.MixNeedBuildingLevel <= GetWorkshopLevel();
    }

    int GetNeedManaStone(int iItemIndex)
    {
        TBL.WD_Item.ItemInfo.Values kItem = TableManager.GetItemBase(iItemIndex);
        // The item's GemIndex selects a gem group. The cost is taken from the first GemCompose row
        // whose Class equals that gem's Level. It is 0 when the item, gem or row is missing.
        TBL.WD_Gem.GemInfo.Values kGem = kItem != null ? TableManager.GetGemBaseByGemGroup(kItem.GemIndex) : null;
        if (kGem == null)
            return 0;
        foreach (TBL.WD_GemCombination.GemCompose.Values kCompose in TBL.WD_GemCombination.GemCompose.list)
        {
            if (kCompose.Class == kGem.Level)
                return kCompose.NeedManaStone;
        }
        return 0;
    }

    public override void UpdateViewList()
    {
        // All previous slots are destroyed so the grid only holds the current storehouse.
        foreach (StoreItemViewController kView in List_GemView)
        {
            if (kView != null)
                Destroy(kView.gameObject);
        }
        List_GemView.Clear();

        if (Grid_GemList != null && Prefab_GemItem != null)
        {
            foreach (WD_Struct.ItemInfo kInfo in UserDataManager.Instance.MyStoreHouseItemList.elementVector)
            {
                TBL.WD_Item.ItemInfo.Values kItem = TableManager.GetItemBase(kInfo.m_nIndex);
                // Only entries whose item type is IDT_GEM get a slot. Indices missing from the
                // item table are skipped as well.
                if (kItem == null || kItem.ItemType != ITEM_TYPE.IDT_GEM.ToString())
                    continue;

                GameObject kObj = Instantiate(Prefab_GemItem) as GameObject;
                kObj.transform.parent = Grid_GemList.transform;
                kObj.transform.localPosition = Vector3.zero;
                kObj.transform.localScale = Vector3.one;

                StoreItemViewController kView = kObj.GetComponent<StoreItemViewController>();
                if (kView == null)
                    continue;
                kView.SettingItem(kInfo);
                if (kView.Msg_SelectItem != null)
                {
                    // The slot's click message calls OnClickGem on this object by name, so
                    // renaming that method breaks the link.
                    kView.Msg_SelectItem.target = gameObject;
                    kView.Msg_SelectItem.functionName = "OnClickGem";
                }
                List_GemView.Add(kView);
            }
            // Repositioning lays out the newly added slots in the grid.
            Grid_GemList.repositionNow = true;
            Grid_GemList.Reposition();
        }

        // The board is redrawn because the storehouse counts may have changed.
        SettingBoard();
    }

    public void OnClickGem(GameObject kButton)
    {
        // The click can come from a child of the slot, so the view is searched for through the
        // parents.
        StoreItemViewController kView = GameCore.Utility.FindInParents<StoreItemViewController>(kButton);
        if (kView == null)
            return;

        if (IsMixable(kView.ItemInfo.m_nIndex) == false)
        {
            // The string table text has %1 replaced with the required workshop level. The current
            // selection is kept.
            TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350001572).Replace("%1", TableManager.GetItemBase(kView.ItemInfo.m_nIndex).MixNeedBuildingLevel.ToString()));
            return;
        }
        mSelectGemIndex = kView.ItemInfo.m_nIndex;
        SettingBoard();
    }

    public void OnClickClearBoard(GameObject kButton)
    {
        mSelectGemIndex = 0;
        SettingBoard();
    }

    /// <summary>
    /// Fills as many board slots as the storehouse holds of the chosen gem (up to MixCount); the
    /// mix button works once all are filled.
    /// </summary>
    void SettingBoard()
    {
        int iHave = mSelectGemIndex > 0 ? UserDataManager.Instance.GetItemCountByCode(mSelectGemIndex) : 0;
        TBL.WD_Item.ItemInfo.Values kItem = mSelectGemIndex > 0 ? TableManager.GetItemBase(mSelectGemIndex) : null;

        if (Spr_MixSlots != null)
        {
            for (int i = 0; i < Spr_MixSlots.Length; i++)
            {
                // With MixCount 3, five slots and two gems held, slots 0 and 1 show the gem and
                // slots 2 to 4 are hidden.
                bool bFilled = kItem != null && i < iHave && i < MixCount;
                Spr_MixSlots[i].enabled = bFilled;
                if (bFilled)
                    TownMaster.Instance.SetSpriteImage(ref Spr_MixSlots[i], kItem.SpriteName, kItem.AtlasName);
            }
        }

        int iNeedMana = mSelectGemIndex > 0 ? GetNeedManaStone(mSelectGemIndex) : 0;
        if (Label_NeedManaStone != null)
            Label_NeedManaStone.text = TownMaster.Instance.NumberFormatConverter(iNeedMana);
        if (Btn_Mix != null)
            Btn_Mix.isEnabled = kItem != null && iHave >= MixCount && UserDataManager.Instance.GetManaStone() >= iNeedMana;
    }

    public void OnClickMix(GameObject kButton)
    {
        if (mSelectGemIndex <= 0 || IsServerRequest)
            return;
        // The count is checked again at click time instead of relying on the button state.
        if (UserDataManager.Instance.GetItemCountByCode(mSelectGemIndex) < MixCount)
            return;
        ReqGemCombination(mSelectGemIndex);
    }

    void ReqGemCombination(int iGemIndex)
    {
        // Set before the send so a second click cannot queue another request.
        IsServerRequest = true;

        AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolTown.CGS_GEM_COMBINATION_REQ kProtocol = WD_ProtocolTown.CGS_GEM_COMBINATION_REQ.CreateInstance();
            kProtocol.m_nItemIndex = iGemIndex;
            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        AsyncSocketBase.Recv_Process recv = delegate(object protocol)
        {
            // Every reply clears the flag first, whatever its type.
            IsServerRequest = false;
            ReaL.Protocol kMessage = (ReaL.Protocol)protocol;
            if (kMessage.repository_id() == "WD_ProtocolTown.GSC_GEM_COMBINATION_ACK")
            {
                WD_ProtocolTown.GSC_GEM_COMBINATION_ACK kAck = kMessage as WD_ProtocolTown.GSC_GEM_COMBINATION_ACK;
                // Replaces the storehouse list with the server's list, drops the cached storehouse
                // item views and sets the GlobalData clear flag.
                UserDataManager.Instance.MyStoreHouseItemList = kAck.m_kList;
                UserDataManager.Instance._StoreHouseItemViewList.Clear();
                GlobalData.Instance.IsNeedClearStoreHouse = true;
                UserDataManager.Instance.SetManaStone(kAck.m_nTotalManaStone);
                QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_GEM_COMBINATION_AMOUNT, 0, 1);

                // The selection is kept only while at least MixCount remain. For example, 7 held
                // before a mix of 3 leaves 4 and stays chosen, while 5 leaves 2 and is cleared.
                ShowResult(kAck.m_nResultItemIndex);
                if (UserDataManager.Instance.GetItemCountByCode(mSelectGemIndex) < MixCount)
                    mSelectGemIndex = 0;
                TownMaster.Instance.ReflashUserDataView();
                // The rebuild also calls SettingBoard, which redraws the board and cost for the
                // kept or cleared selection.
                UpdateViewList();
            }
            else if (kMessage.repository_id() == "WD_ProtocolTown.GSC_GEM_COMBINATION_NAK")
            {
                WD_ProtocolTown.GSC_GEM_COMBINATION_NAK kNak = kMessage as WD_ProtocolTown.GSC_GEM_COMBINATION_NAK;
                // A refusal shows the town warning for its code. The storehouse, selection and
                // board stay as they were.
                TownMaster.Instance.DetectTownWarnning(kNak.m_wErrorCode, "WD_ProtocolTown");
            }
        };

        AsyncSocketBase.Error_Process error = delegate(Exception exception)
        {
            // On a socket error only the request flag is cleared.
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv, error);
    }

    void ShowResult(int iResultItemIndex)
    {
        TBL.WD_Item.ItemInfo.Values kItem = TableManager.GetItemBase(iResultItemIndex);
        // No result is shown when the panel is unassigned or the result item is not in the table.
        if (Obj_Result == null || kItem == null)
            return;
        if (Spr_ResultGem != null)
            TownMaster.Instance.SetSpriteImage(ref Spr_ResultGem, kItem.SpriteName, kItem.AtlasName);
        if (Label_ResultGemName != null)
            Label_ResultGemName.text = TableManager.GetItemName(iResultItemIndex);
        Obj_Result.SetActive(true);
    }

    public void OnClickCloseResult(GameObject kButton)
    {
        if (Obj_Result != null)
            Obj_Result.SetActive(false);
    }
}
