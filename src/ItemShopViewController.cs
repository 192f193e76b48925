/*
 * Runs the wholesale item shop screen. On first show it creates the shop panel once. On every show
 * it rebuilds one button row per item-shop table entry, collects those rows, and refreshes their
 * prices, which are buffed when a default building is selected, and their lock state. Pressing a
 * row's buy button copies that row into a shared buy panel. The selected shop index, unit prices,
 * current count and maximum count are kept in private fields that the plus, minus and accept
 * handlers read. Accepting sends a buy request over the async socket; on the acknowledgement the
 * storehouse and balances are updated, rows are refreshed and the panel closes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ReaL;

public class ItemShopViewController : GameViewController
{
    public UICamera Camera;

	public GameObject TopParent = null;
    public GameObject menuRootObject;
    public MenuWholeSaleShop _MenuWholeSaleShop;

    /// <summary>
    /// Set by IsBuyTest as a side effect and read right after it by OnLockUI, so it only ever holds
    /// the result for the view tested last.
    /// </summary>
    private string WarnningMessage = string.Empty;

    /// <summary>
    /// Makes InitFirstLoading do its work once per controller; nothing here sets it back to false.
    /// </summary>
    bool FirstLoading = false;
    private void InitFirstLoading()
    {
        if (FirstLoading)
        {
            return;
        }

        // A TopParent assigned in the inspector is reused as is; only a null one makes the prefab
        // load and be parented under menuRootObject at zero offset and unit scale.
        if (TopParent == null)
        {
            TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuWholeSaleShop")) as GameObject;
            TopParent.transform.parent = menuRootObject.transform;
            TopParent.transform.localPosition = new Vector3(0, 0, 0);
            TopParent.transform.localScale = new Vector3(1, 1, 1);
            TopParent.SetActive(true);
        }
        
        // Every other method reads the grid, row prefab and buy panel widgets through this
        // component, so it must be taken from TopParent before anything else runs.
        _MenuWholeSaleShop = TopParent.GetComponent<MenuWholeSaleShop>();

        FirstLoading = true;
        return;
    }

    public override void UIOn()
    {
        // Must run first, because the rest of UIOn uses _MenuWholeSaleShop without a null check.
        InitFirstLoading();

        if (TopParent != null )
            TopParent.SetActive(true);

        InitItemShoptList();

        // ShopItemBtnViews is emptied and refilled from the grid children that InitItemShoptList
        // has just created.
        _MenuWholeSaleShop.ShopItemBtnViews.Clear();
        // The list was just cleared, so this count is always zero and MakeItemTransforms runs on
        // every UIOn.
        if (_MenuWholeSaleShop.ShopItemBtnViews.Count == 0)
            MakeItemTransforms();

        // Hides any buy panel left open from an earlier visit.
        if (_MenuWholeSaleShop.ItemBuyPanel != null)
            _MenuWholeSaleShop.ItemBuyPanel.SetActive(false);

        BaseInitUSerDataSetting();
        
        // 아래 두 함수는 TopParent visible 변경 후 실행해줘야 한다.
        SetBaseBuildingName();
        OnBaseMenu(true);

        // UpdateViewList applies buffed prices and re-syncs the buy panel if a row is still
        // selected; UpdateCanBuyItemList then refreshes the owned counts.
        UpdateViewList();
        UpdateCanBuyItemList();

        IsViewing = true;
        SetCameraActive(true);
    }

    /// <summary>
    /// Supplies the camera object to the base class; returns null when no UICamera is assigned.
    /// </summary>
    protected override GameObject GetUICamera()
    {
        if(this.Camera!=null)
            return this.Camera.gameObject;

        return null;
    }

    /// <summary>
    /// Only hides the panel and camera; the rows, the selection and the buy panel fields stay as
    /// they are until the next UIOn.
    /// </summary>
    public override void UIOff()
    {
        if (TopParent != null)
            TopParent.SetActive(false);

        IsViewing = false;
        SetCameraActive(false);
    }

    // -------------------------------------------------------------------
    // BuyShop List UI
    // -------------------------------------------------------------------
	public override void UpdateViewList()
    {
        // Both guards let this be called before the first UIOn, when the shop component or its row
        // list may not exist yet.
        if (this._MenuWholeSaleShop == null)
        {
            return;
        }

        if (this._MenuWholeSaleShop.ShopItemBtnViews == null)
        {
            return;
        }
      
        foreach (ShopItemBtnView ItemView in _MenuWholeSaleShop.ShopItemBtnViews)
        {
            // Costs stay at 0 when no default building is selected, so the rows then show zero
            // instead of the table prices written by SettingItemShopPrefab.
            int GoldConsume = 0;
            int ManastoneConsume = 0;

            if (TownMaster.Instance.TownMainView._GamePlayViewController.SelectDefaultBuildingScript != null)
            {
                // The buff helpers are keyed by the shop index, not the item index.
                GoldConsume = TownMaster.Instance.TownMenuView.NowBuff_GetItemShop_Gold(ItemView.ShopIndex);
                ManastoneConsume = TownMaster.Instance.TownMenuView.NowBuff_GetItemShop_MansStone(ItemView.ShopIndex);
            }

            ItemView.NeedGold.text = TownMaster.Instance.NumberFormatConverter(GoldConsume);
            ItemView.NeedCrystal.text = TownMaster.Instance.NumberFormatConverter(ManastoneConsume);

            // IsBuyTest writes WarnningMessage, so it has to be evaluated before OnLockUI reads
            // it.
            if (this.IsBuyTest(ItemView))
                ItemView.OffLockUI();
            else
                ItemView.OnLockUI(WarnningMessage);
        }

        // Keeps an open buy panel in step with the prices just written.
        this.UpdateBuyPanel();
    }

    /// <summary>
    /// Rebuilds the grid from the item-shop table: it removes the old rows, adds one row per entry
    /// with a nonzero OrderNum whose item exists, and then lays the grid out again.
    /// </summary>
    protected void InitItemShoptList()
    {
        if (_MenuWholeSaleShop.ItemShopListGrid != null)
        {
            Transform[] childList = new Transform[_MenuWholeSaleShop.ItemShopListGrid.transform.childCount];

            for (int i = 0; i < _MenuWholeSaleShop.ItemShopListGrid.transform.childCount; i++)
            {
                childList[i] = _MenuWholeSaleShop.ItemShopListGrid.transform.GetChild(i);
                // Destroy takes effect at the end of the frame, so the old children are also
                // detached from the grid below.
                GameObject.Destroy(childList[i].gameObject);
            }
            // DetachChildren drops childCount to 0 at once, so MakeItemTransforms later sees only
            // the new rows and not the ones still waiting to be destroyed.
            _MenuWholeSaleShop.ItemShopListGrid.transform.DetachChildren();

            _MenuWholeSaleShop.ItemShopListGrid.repositionNow = true;
            _MenuWholeSaleShop.ItemShopListGrid.Reposition();

            if (TBL.WD_Shop.Item_Shop.list != null)
            {
                for (int i = 0; i < TBL.WD_Shop.Item_Shop.list.Count; i++)
                {
					// Entries with OrderNum 0 get no row.
					if(TBL.WD_Shop.Item_Shop.list[i].OrderNum!=0)
                    	SettingItemShopPrefab(TBL.WD_Shop.Item_Shop.list[i]);
                }
            }

            // This second reposition lays out the rows that were just parented to the grid.
            _MenuWholeSaleShop.ItemShopListGrid.repositionNow = true;
            _MenuWholeSaleShop.ItemShopListGrid.Reposition();
        }

        else
        {
            Debug.LogError("Not Find Grid");
            return;
        }
    }

    /// <summary>
    /// Builds one row for a table entry and fills in the item name, sprite, owned count and the
    /// table's unbuffed prices; UpdateViewList later overwrites those prices.
    /// </summary>
    protected void SettingItemShopPrefab(TBL.WD_Shop.Item_Shop.Values item)
    {
        // 해당 아이템이 없으면 불필요.
        if (TableManager.GetItemInfoByIndex(item.Item_Index) == null)
            return;

        GameObject ButtonObject = Instantiate(_MenuWholeSaleShop.ItemShopPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        ShopItemBtnView View = ButtonObject.GetComponent<ShopItemBtnView>();
        View.ShopIndex = item.ShopIndex;
        View.ItemIndex = item.Item_Index;
        View.ItemName.text = TableManager.GetItemName(item.Item_Index);

        TownMaster.Instance.SetSpriteImage(ref View.ItemImage,
            TableManager.GetItemInfoByIndex(item.Item_Index).SpriteName,
            TableManager.GetItemInfoByIndex(item.Item_Index).AtlasName);

        View.Label_HaveCount.text = UserDataManager.Instance.GetItemCountByCode(item.Item_Index).ToString();
        View.NeedGold.text = TownMaster.Instance.NumberFormatConverter(item.BuyGold);
        View.NeedCrystal.text = TownMaster.Instance.NumberFormatConverter(item.BuyManaStone);
        // Points the row's button messages at this controller's GameObject, so its clicks reach
        // methods on this controller.
        View.MessageBtn.GetComponent<UIButtonMessage>().target = this.gameObject;
        View.Msg_ItemIndeMessageBtn.target = this.gameObject;

        // The row object is named after its item index.
        ButtonObject.name = item.Item_Index.ToString();
        ButtonObject.transform.parent = _MenuWholeSaleShop.ItemShopListGrid.transform;
        ButtonObject.transform.localPosition = new Vector3(0, 0, 0);
        ButtonObject.transform.localScale = new Vector3(1, 1, 1);

        if (this.IsBuyTest(View))
            View.OffLockUI();
        else
            View.OnLockUI(WarnningMessage);

        if (ButtonObject.GetComponent<UIPanel>() != null)
            Destroy(ButtonObject.GetComponent<UIPanel>());
    }

    /// <summary>
    /// Adds each grid child's ShopItemBtnView in child order; a child without that component adds a
    /// null entry.
    /// </summary>
    private void MakeItemTransforms()
    {
        for (int i = 0; i < _MenuWholeSaleShop.ItemShopListGrid.transform.childCount; i++)
        {
            _MenuWholeSaleShop.ShopItemBtnViews.Add(_MenuWholeSaleShop.ItemShopListGrid.transform.GetChild(i).GetComponent<ShopItemBtnView>());
        }
    }

	/// <summary>
	/// Only a negative ItemIndex fails. For example, ItemIndex -1 stores the invalid-item warning
	/// and returns false, while 0 or more clears the warning and returns true.
	/// </summary>
	public bool IsBuyTest(ShopItemBtnView _view)
    {
        if (_view.ItemIndex < 0)
        {
            WarnningMessage = "잘못된 아이템입니다!";
            return false;
        }
        else
        {
            WarnningMessage = string.Empty;
        }

        return true;
    }

    /// <summary>
    /// Re-reads the owned count of every row from user data; it runs after UIOn and after a
    /// successful purchase.
    /// </summary>
    private void UpdateCanBuyItemList()
    {
        foreach (ShopItemBtnView ItemView in _MenuWholeSaleShop.ShopItemBtnViews)
        {
            ItemView.Label_HaveCount.text = UserDataManager.Instance.GetItemCountByCode(ItemView.ItemIndex).ToString();
            if (this.IsBuyTest(ItemView))
                ItemView.OffLockUI();
            else
                ItemView.OnLockUI(WarnningMessage);
        }
    }

    /// <summary>
    /// Selection state of the buy panel, written by SettingBuyPanel and CalculateMaxItemCount and
    /// read by the count buttons and BuyItemAccept.
    /// </summary>
    private ShopItemBtnView SelectShopItemBtnView = null;
    private int SelectShopIndex = 0;
    private int SelectItemIndex = 0;
    private int BuyItemNeedGold = 0;
    private int BuyItemNeedManaStone = 0;
    /// <summary>
    /// BuyItemCount is the quantity shown and requested; BuyItemMaxCount is the cap that
    /// PlusBuyItem enforces.
    /// </summary>
    private int BuyItemCount = 1;
    private int BuyItemMaxCount = 1;

    public void InvokeBuyItem(GameObject btn)
    {
        // The clicked button sits two levels below its row, so the row view is taken from the
        // grandparent; if none is found, the panel does not open.
        SelectShopItemBtnView = btn.transform.parent.transform.parent.GetComponent<ShopItemBtnView>();
        if (SelectShopItemBtnView == null)
            return;

        SettingBuyPanel(SelectShopItemBtnView);
        OpenBuyPanel();
    }

    public void OpenBuyPanel()
    {
        if (_MenuWholeSaleShop.ItemBuyPanel != null)
        {
            _MenuWholeSaleShop.ItemBuyPanel.SetActive(true);
            // Registers CloseBuyPanel with the back-button manager, so the back key closes the
            // panel.
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseBuyPanel", null);
        }
    }

    public void CloseBuyPanel()
    {
        // Requires ItemBuyPanel to be assigned.
        _MenuWholeSaleShop.ItemBuyPanel.SetActive(false);
    }

    private void UpdateBuyPanel()
    {
        // With no row selected yet, there is nothing to refresh.
        if (SelectShopItemBtnView == null)
            return;

        SettingBuyPanel(SelectShopItemBtnView);
    }

    private void SettingBuyPanel(ShopItemBtnView _Item)
    {
        SelectShopIndex = _Item.ShopIndex;
        SelectItemIndex = _Item.ItemIndex;
        _MenuWholeSaleShop.ItemName.text = _Item.ItemName.text;
        // Must come before the colour checks below, because CalculateMaxItemCount stores the unit
        // prices in BuyItemNeedGold and BuyItemNeedManaStone, which those checks compare.
        BuyItemMaxCount = CalculateMaxItemCount(SelectShopIndex);

        _MenuWholeSaleShop.Btn_Buy.isEnabled = true;
        // Compares the price of one unit with the wallet; red text and a disabled buy button mark
        // a shortfall.
        if (BuyItemNeedGold > UserDataManager.Instance.GetGold())
        {
            _MenuWholeSaleShop.NeedGold.color = Color.red;
            _MenuWholeSaleShop.Btn_Buy.isEnabled = false;
        }
        else
            _MenuWholeSaleShop.NeedGold.color = new Color32(246, 191, 40, 255);

        if (BuyItemNeedManaStone > UserDataManager.Instance.GetManaStone())
        {

            _MenuWholeSaleShop.NeedCrystal.color = Color.red;
            _MenuWholeSaleShop.Btn_Buy.isEnabled = false;
        }
        else
            _MenuWholeSaleShop.NeedCrystal.color = new Color32(246, 191, 40, 255);


        TownMaster.Instance.SetSpriteImage(ref _MenuWholeSaleShop.Spr_ItemImg,
            TableManager.GetItemBase(SelectItemIndex).SpriteName, TableManager.GetItemBase(SelectItemIndex).AtlasName);

        // For example, a maximum of 3 starts the count at 1, while a maximum of 0 sets the count
        // to 0, which BuyItemAccept then refuses.
        if (BuyItemMaxCount > 0)
        {
            BuyItemCount = 1;
            _MenuWholeSaleShop.MaxBuyItemCount.color = new Color32(254, 112, 48, 255);
            _MenuWholeSaleShop.NowBuyItemCount.color = new Color32(246, 191, 40, 255);
            _MenuWholeSaleShop.MaxBuyItemCount.text = BuyItemMaxCount.ToString();
            _MenuWholeSaleShop.NowBuyItemCount.text = BuyItemCount.ToString();
        }
        else
        {
            BuyItemCount = 0;
            _MenuWholeSaleShop.MaxBuyItemCount.color = Color.red;
            _MenuWholeSaleShop.NowBuyItemCount.color = Color.red;
            _MenuWholeSaleShop.MaxBuyItemCount.text = "0";
            _MenuWholeSaleShop.NowBuyItemCount.text = "1";
        }

        // The panel shows the row's price texts, that is, the cost of one unit.
        _MenuWholeSaleShop.NeedGold.text = _Item.NeedGold.text;
        _MenuWholeSaleShop.NeedCrystal.text = _Item.NeedCrystal.text;
    }

    /// <summary>
    /// Stores the unit prices of the shop entry, buffed when a default building is selected, and
    /// returns the largest count that gold, mana stone and free storage allow.
    /// </summary>
    protected int CalculateMaxItemCount(int ItemShopIndex)
    {
        int HavingGold = UserDataManager.Instance.GetGold();
        int HavingManaStone = UserDataManager.Instance.GetManaStone();

        BuyItemNeedGold = TableManager.GetItemShop(ItemShopIndex).BuyGold;
		BuyItemNeedManaStone = TableManager.GetItemShop(ItemShopIndex).BuyManaStone;
        if (TownMaster.Instance.TownMainView._GamePlayViewController.SelectDefaultBuildingScript != null)
        {
            BuyItemNeedGold = TownMaster.Instance.TownMenuView.NowBuff_GetItemShop_Gold(ItemShopIndex);
            BuyItemNeedManaStone = TownMaster.Instance.TownMenuView.NowBuff_GetItemShop_MansStone(ItemShopIndex);
        }

        _MenuWholeSaleShop.Btn_Buy.isEnabled = true;
        if (BuyItemNeedGold * BuyItemCount > UserDataManager.Instance.GetGold())
        {
            _MenuWholeSaleShop.NeedGold.color = Color.red;
            _MenuWholeSaleShop.Btn_Buy.isEnabled = false;
        }
        else
            _MenuWholeSaleShop.NeedGold.color = new Color32(246, 191, 40, 255);

        if (BuyItemNeedManaStone * BuyItemCount > UserDataManager.Instance.GetManaStone())
        {

            _MenuWholeSaleShop.NeedCrystal.color = Color.red;
            _MenuWholeSaleShop.Btn_Buy.isEnabled = false;
        }
        else
            _MenuWholeSaleShop.NeedCrystal.color = new Color32(246, 191, 40, 255);

        // 구매할수 있는 최대 수량.
        int MaxBuyCountByGoldConsume = 0;
        // A price of zero or less gives a cap of 999 whatever the balance; a positive price with
        // no gold gives 0.
        if (HavingGold <= 0)
        {
            if (BuyItemNeedGold <= 0)
            {
                MaxBuyCountByGoldConsume = 999;
            }
            else
            {
                MaxBuyCountByGoldConsume = 0;
            }
        }
        else
        {
            if (BuyItemNeedGold <= 0)
            {
                MaxBuyCountByGoldConsume = 999;
            }
            else
            {
                // Both operands are ints, so the division already truncates: 1050 gold at 200 each
                // gives 5.
                MaxBuyCountByGoldConsume = Mathf.FloorToInt(HavingGold / BuyItemNeedGold);
            }
        }

        int MaxBuyCountByManaConsume = 0;
        if (HavingManaStone <= 0)
        {
            if (BuyItemNeedManaStone <= 0)
            {
                MaxBuyCountByManaConsume = 999;
            }
            else
            {
                MaxBuyCountByManaConsume = 0;
            }
        }
        else
        {
            if (BuyItemNeedManaStone <= 0)
            {
                MaxBuyCountByManaConsume = 999;
            }
            else
            {
                // Same rule as for gold, for example 30 mana stone at 7 each gives 4.
                MaxBuyCountByManaConsume = Mathf.FloorToInt(HavingManaStone / BuyItemNeedManaStone);
            }
        }
        // The result is the smallest of the gold cap, the mana cap and the free storage; for
        // example, caps of 5 and 999 with 3 free slots return 3.
        int _StorageRemainItemCount = TownMaster.Instance.GetRemainTotalStorage();
      
        if( MaxBuyCountByGoldConsume <= MaxBuyCountByManaConsume)
        {
            if(MaxBuyCountByGoldConsume <= _StorageRemainItemCount )
            {
                return MaxBuyCountByGoldConsume;
            }
            else
            {
                return _StorageRemainItemCount;
            }
        } 
        else
        {
            if (MaxBuyCountByManaConsume <= _StorageRemainItemCount)
            {
                return MaxBuyCountByManaConsume;
            }
            else
            {
                return _StorageRemainItemCount;
            }
         }
    }

    /// <summary>
    /// Raises the count by one, never past BuyItemMaxCount, shows the totals for the new count, and
    /// re-checks the colours and the buy button against the wallet.
    /// </summary>
    public void PlusBuyItem()
    {
        
        if (BuyItemCount < BuyItemMaxCount)
        {
            BuyItemCount++;
            _MenuWholeSaleShop.NowBuyItemCount.text = BuyItemCount.ToString();
            _MenuWholeSaleShop.NeedGold.text = TownMaster.Instance.NumberFormatConverter(BuyItemNeedGold * BuyItemCount);
            _MenuWholeSaleShop.NeedCrystal.text = TownMaster.Instance.NumberFormatConverter(BuyItemNeedManaStone * BuyItemCount);


            _MenuWholeSaleShop.Btn_Buy.isEnabled = true;
            if (BuyItemNeedGold * BuyItemCount > UserDataManager.Instance.GetGold())
            {
                _MenuWholeSaleShop.NeedGold.color = Color.red;
                _MenuWholeSaleShop.Btn_Buy.isEnabled = false;
            }
            else
                _MenuWholeSaleShop.NeedGold.color = new Color32(246, 191, 40, 255);

            if (BuyItemNeedManaStone * BuyItemCount > UserDataManager.Instance.GetManaStone())
            {

                _MenuWholeSaleShop.NeedCrystal.color = Color.red;
                _MenuWholeSaleShop.Btn_Buy.isEnabled = false;
            }
            else
                _MenuWholeSaleShop.NeedCrystal.color = new Color32(246, 191, 40, 255);
        }
    }

    /// <summary>
    /// Lowers the count by one, never below 1, then recomputes the totals and colours the same way
    /// PlusBuyItem does.
    /// </summary>
    public void MinusBuyItem()
    {
        if (BuyItemCount > 1)
        {
            BuyItemCount--;
            _MenuWholeSaleShop.NowBuyItemCount.text = BuyItemCount.ToString();
            _MenuWholeSaleShop.NeedGold.text = (BuyItemNeedGold * BuyItemCount).ToString();
            _MenuWholeSaleShop.NeedCrystal.text = (BuyItemNeedManaStone * BuyItemCount).ToString();

            _MenuWholeSaleShop.Btn_Buy.isEnabled = true;
            if (BuyItemNeedGold * BuyItemCount > UserDataManager.Instance.GetGold())
            {
                _MenuWholeSaleShop.NeedGold.color = Color.red;
                _MenuWholeSaleShop.Btn_Buy.isEnabled = false;
            }
            else
                _MenuWholeSaleShop.NeedGold.color = new Color32(246, 191, 40, 255);

            if (BuyItemNeedManaStone * BuyItemCount > UserDataManager.Instance.GetManaStone())
            {

                _MenuWholeSaleShop.NeedCrystal.color = Color.red;
                _MenuWholeSaleShop.Btn_Buy.isEnabled = false;
            }
            else
                _MenuWholeSaleShop.NeedCrystal.color = new Color32(246, 191, 40, 255);
        }
    }

    public void BuyItemAccept(GameObject btn)
    {
		// A count below 1, which SettingBuyPanel sets when nothing can be bought, shows a notice
		// instead of sending a request.
		if(BuyItemCount<1)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001353));
			return;
		}

        // Sends the selected shop index, not the item index, together with the chosen count.
        ReqItemBuy(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, SelectShopIndex, BuyItemCount);
    }

    public GameObject ItemInfoWindow;
    public ProductItemInfoWindowView _ProductItemInfoWindowView;

    public void OpenItemInfoWindow(GameObject btn)
    {
        // Takes the row from the button's grandparent, the same way InvokeBuyItem does.
        ShopItemBtnView _view = btn.transform.parent.transform.parent.GetComponent<ShopItemBtnView>();

        if (ItemInfoWindow != null && _ProductItemInfoWindowView != null)
        {
            _ProductItemInfoWindowView.SettingItemInfo(_view.ItemIndex);
            _ProductItemInfoWindowView.Open();
        }

        // Opening the window also pauses a running tutorial and disables the talk box.
        if (GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.PauseTutorial();
        }
        TalkBoxManager.Instance.SetEnable(false);
    }

    public void OpenItemHelp(GameObject btn)
	{
	    if (Debug.isDebugBuild)
	    {
	    	Debug.Log("");
	    }

        ShopItemBtnView _view = btn.transform.parent.transform.parent.GetComponent<ShopItemBtnView>();
        // A button outside a row layout ends the call here.
        if (_view == null)
            return;

        TownMaster.Instance._MenuHelpView.OnMenuHelp(TableManager.GetItemName(_view.ItemIndex), TableManager.GetItemDesc(_view.ItemIndex));
    }
    // -------------------------------------------------------------------
    // Packet Function
    // -------------------------------------------------------------------
	public void ReqItemBuy(long UserDBKey, int ShopItemIndex, int ItemCount)
	{
		// When Existed equals 1, a notice is shown and no request is sent.
		if (UserDataManager.Instance.Existed == 1)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}


        // AsyncProcess receives all three callbacks; it gives SendProc the receive callback, which
        // SendProc passes on to Send.
        AsyncSocketBase.Send_Process SendProc = null;
        AsyncSocketBase.Recv_Process RecvProc = null;
        AsyncSocketBase.Error_Process ErrorProc = null;

		SendProc = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolShop.CGS_BUY_ITEM_REQ Req = WD_ProtocolShop.CGS_BUY_ITEM_REQ.CreateInstance();
            // The request fields are Int16, so both values are cast down here.
            Req.m_nShopIndex = (Int16)ShopItemIndex;
            Req.m_nCount = (Int16)ItemCount;


			if (Debug.isDebugBuild)
            	Debug.Log("Req.m_nShopIndex=" + Req.m_nShopIndex);
            if (Debug.isDebugBuild)
            	Debug.Log("Req.m_nCount=" + Req.m_nCount);

			if (Debug.isDebugBuild)
			Debug.Log("send CGS_BUY_ITEM_REQ");

            AsyncSocket.Instance.Send(Req, recv_proc);
        };
		RecvProc = delegate(object protocol)
        {
            // Replies are told apart by their repository id string; any other id is ignored.
            ReaL.Protocol p = (ReaL.Protocol)protocol;
            string reposiotry_id = p.repository_id();
            if (reposiotry_id == "WD_ProtocolShop.GSC_BUY_ITEM_ACK")
            {
                WD_ProtocolShop.GSC_BUY_ITEM_ACK Res = p as WD_ProtocolShop.GSC_BUY_ITEM_ACK;
				if (Debug.isDebugBuild)
                {
					Debug.Log("recv GSC_BUY_ITEM_ACK");
			
					Debug.Log("GetMyStoreHouseItemsCount: " + UserDataManager.Instance.GetMyItemCount());
					Debug.Log("MaxStorageSize: " + UserDataManager.Instance.GetWareHouseMaxCount());
					Debug.Log("구매한 아이템 Item_Index: " + Res.m_nItemIndex);
					Debug.Log("구매한 아이템의 수량: " + ItemCount);
                }

                // The storehouse is credited with the item index from the reply and with the count
                // that was requested.
                TownMaster.Instance.AddMyStoreHouseItemList(Res.m_nItemIndex, ItemCount);

                // 상점 구매 시 번 돈 동기화.
                int GoldUpAmount = Res.m_kUserPoint.m_nTotalGold - UserDataManager.Instance.GetGold();
                int ManaStoneUpAmount = Res.m_kUserPoint.m_nTotalManaStone - UserDataManager.Instance.GetManaStone();
                WD_Struct.UserDataInfo _NowUserData = UserDataManager.Instance.GetUserData();

                // Balances are set to the server's totals rather than adjusted locally.
                UserDataManager.Instance.SetGold(Res.m_kUserPoint.m_nTotalGold);
                UserDataManager.Instance.SetManaStone(Res.m_kUserPoint.m_nTotalManaStone);

                string clsAddInfo = "ShopItemIndex[" + ShopItemIndex + "]";
                PjwdLogUtility.AssetVariance(_NowUserData, NFreeLogAsset.AssetVarianceType.Buy_Item, clsAddInfo);

                // Refreshes the town's user display, then the rows' owned counts, then closes the
                // panel and shows the success notice.
                TownMaster.Instance.TownMainView.UserDataSetting();

                UpdateCanBuyItemList();
                CloseBuyPanel();
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228));

                int ItemIndex = TableManager.GetItemShop(ShopItemIndex).Item_Index;

                // New quests are checked once the purchase has been applied.
                QuestManager.Instance.CheckNewQuests();

            }

            if (reposiotry_id == "WD_ProtocolShop.GSC_BUY_ITEM_NAK")
            {
                WD_ProtocolShop.GSC_BUY_ITEM_NAK Res = p as WD_ProtocolShop.GSC_BUY_ITEM_NAK;

                // A rejected purchase passes its error code to the town error handler, together
                // with the protocol name.
                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(Res.m_wErrorCode, "WD_ProtocolShop");

            }
        };
        ErrorProc = delegate(Exception error)
        {
            Exception e = error;

        };

        // Starts the send; the reply is handled later in RecvProc.
        AsyncSocket.Instance.AsyncProcess(SendProc, RecvProc, ErrorProc);
	}

}
