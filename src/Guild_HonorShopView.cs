/*
 * Shows the guild honor shop: builds one list row per shop table entry, checks a chosen entry
 * against the player's honor and per-category limits, and sends a buy request whose reply updates
 * local user data. Row buttons send their messages to this object. The picked entry is stored in
 * SelectHonorShopItem, which BuyAccept, ForceBuyAccept and ReqHonorShopBuy all read. Each popup it
 * opens pushes a back-button message, and the ACK handler pops one entry when it closes the
 * confirm window. IsNetworkReq stops a second request from being sent until an ACK, NAK or socket
 * error clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Guild_HonorShopView : MonoBehaviour {
	#region Inspector members
    /// <summary>
    /// Set to true inside the send callback and cleared on ACK, NAK or error. While it is true,
    /// ReqHonorShopBuy returns at once. NonSerialized keeps Unity from saving or restoring it with
    /// the scene.
    /// </summary>
    [NonSerialized, HideInInspector]
    public bool IsNetworkReq = false;
    /// <summary>
    /// The row picked in OpenBuyAcceptWindow. BuyAccept and ForceBuyAccept read it without a null
    /// check, so a row must have been picked first.
    /// </summary>
    public TBL.WD_HonorShop.HonorShop.Values SelectHonorShopItem;
    public UILabel Label_HaveHonor = null;
    public UIGrid Grid_GuildHonorShopList = null;
    public GameObject Prefab_HonorShopListItem = null;
    public UIDraggablePanel DPanel_GuildHonorShopList = null;
    public GameObject Obj_BuyAcceptWindow = null;
    public UISprite Spr_ItemImg = null;
    public UILabel Label_ItemName = null;
    public UILabel Label_NeedHonor = null;
    public GameObject Obj_WarnningWindow = null;
    public UILabel Label_WarnningWindowTitle = null;
    public UILabel Label_WarnningWindowDesc = null;
    public GameObject Obj_WarnningWindowOneBtn = null;
    public GameObject Obj_WarnningWindowTwoBtn = null;
    public GetActionResultView _GetActionResultView = null;
    public GetItemResultView _GetItemResultView = null;
    public GameObject Obj_GuildHonorShopGuide = null;
    /// <summary>
    /// Hidden while the item result view is showing, and shown again when that view sends
    /// OnEffectObjectList back to this object.
    /// </summary>
    public List<GameObject> EffectOffList = new List<GameObject>();
	#endregion
	
	#region Member Variables
    /// <summary>
    /// The rows in the order they were created. SettingHonorShopList rebuilds it, and
    /// UpdateHonorList walks it to recolor prices.
    /// </summary>
    public List<GuildHonorShopListView> List_GuildHonorShopList = new List<GuildHonorShopListView>();
	#endregion
	
	#region Unity Messages
	#endregion
	
	#region Methods

	/// <summary>
	/// Closing the result, confirm and warning windows when the shop opens keeps a popup from an
	/// earlier visit from covering the list.
	/// </summary>
	public void Open()
    {
        gameObject.SetActive(true);
		CloseGetGoodsWindow();
	}
	public void Close()
    {
        gameObject.SetActive(false);
    }
    public void Init()
    {
		CloseGetGoodsWindow();
	}

    /// <summary>
    /// The test is strictly greater-than. With 500 honor, a price of 600 turns red, and a price of
    /// 500 gets the gold-colored value because it is affordable.
    /// </summary>
    public void UpdateHonorList()
    {
        for (int i = 0; i < List_GuildHonorShopList.Count; ++i)
        {
            if (List_GuildHonorShopList[i]._HonorShop.BuyHonorPoint > UserDataManager.Instance.GetHonor())
            {
                List_GuildHonorShopList[i].Label_NeedHonor.color = Color.red;
            }
            else
            {
                List_GuildHonorShopList[i].Label_NeedHonor.color = new Color32((byte)246, (byte)191, (byte)40, 255);
            }
        }
    }

    /// <summary>
    /// The grid and list are cleared first, so calling this again does not duplicate rows.
    /// </summary>
    public void SettingHonorShopList()
    {
        Label_HaveHonor.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetHonor());

        TownMaster.Instance.DeleteGridList(Grid_GuildHonorShopList);
        List_GuildHonorShopList.Clear();

        foreach (TBL.WD_HonorShop.HonorShop.Values _HonorShopvalues in TBL.WD_HonorShop.HonorShop.list)
        {
            AddHonorShopItem(_HonorShopvalues);
        }
    }

    public void AddHonorShopItem(TBL.WD_HonorShop.HonorShop.Values _Item)
    {
        if (_Item == null)
            return;

        // Entries with OrderNum -1 are left out of the shop.
        if (_Item.OrderNum == -1)
            return;

        GameObject _Tmp = GameObject.Instantiate(Prefab_HonorShopListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        GuildHonorShopListView _LogView = _Tmp.GetComponent<GuildHonorShopListView>();
        _LogView.SettingShopItemInfo(_Item);
        // Pointing both row button messages at this object sends their clicks to this component's
        // public handlers.
        _LogView.Msg_BuyBtn.target = this.gameObject;
        _LogView.Msg_ItemInfo.target = this.gameObject;

        // A single-digit order gets a leading zero so that string order of names matches numeric
        // order below 100: 3 becomes "03", which compares before "12".
        if (_Item.OrderNum < 10)
            _LogView.transform.name = "0" + _Item.OrderNum.ToString();
        else
            _LogView.transform.name = _Item.OrderNum.ToString();


        // After reparenting, position and scale are reset so the row sits at the grid origin at
        // unit scale until the grid lays it out.
        _Tmp.transform.parent = Grid_GuildHonorShopList.transform;
        _Tmp.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        _Tmp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // The prefab's own UIPanel is removed so the enclosing list panel draws the row.
        if (_Tmp.GetComponent<UIPanel>() != null)
        {
            GameObject.Destroy(_Tmp.GetComponent<UIPanel>());
        }

        List_GuildHonorShopList.Add(_LogView);

        // Called once per row, so n rows trigger n layouts. repositionNow also asks the grid to
        // lay out again on its next update.
        Grid_GuildHonorShopList.Reposition();
        Grid_GuildHonorShopList.repositionNow = true;
    }
	private void OffEffectObjList()
	{
		for(int i = 0; i < EffectOffList.Count; ++i)
		{
			EffectOffList[i].SetActive(false);
		}
	}
	private void OnEffectObjectList()
    {
		for(int i = 0; i < EffectOffList.Count; ++i)
		{
			EffectOffList[i].SetActive(true);
		}
    }
	/// <summary>
	/// BuyHeroProcess and BuyItemProcess push this as a back message, so the back button closes
	/// every popup of the shop at once.
	/// </summary>
	private void CloseGetGoodsWindow()
	{
		if(_GetActionResultView != null)
		{
			_GetActionResultView.Close();
		}
		if(_GetItemResultView != null)
		{
			_GetItemResultView.Close();	
		}
		CloseBuyAcceptWindow();
		OffWarnningWindow();
	}
	/// <summary>
	/// Builds a level-1, grade-0, untranscended hero from the key and index the server sent and
	/// adds it to the local roster. A negative key or a non-positive index is ignored and shows
	/// nothing.
	/// </summary>
	public void BuyHeroProcess(int ShopIndex, long AddHeroDBKey, int AddHeroIndex)
    {
        if(AddHeroDBKey < 0 || AddHeroIndex <= 0)
            return;

        WD_Struct.HeroInfo _HeroInfo = new WD_Struct.HeroInfo();
        _HeroInfo.m_nUnitDBKey = AddHeroDBKey;
        _HeroInfo.m_nUnitIndex = AddHeroIndex;
        _HeroInfo.m_byLevel = 1;
        _HeroInfo.m_byGrade = 0;
        _HeroInfo.m_byTranscendenceLevel = 0;

        UserDataManager.Instance.AddHyHeroList(_HeroInfo);

        if (_GetActionResultView != null)
        {
			// The hero stone object held by the result view is destroyed and its reference cleared
			// before the new hero is set up.
			Destroy(_GetActionResultView.Obj_HeroStone);
			_GetActionResultView.Obj_HeroStone = null;
			// The shop row's Effect column picks the value passed to SettingHeroDataUniqueHero: 1
			// gives 5, 2 gives 4, any other value gives 0. The Open and PlayCustomEffect calls are
			// the same in all branches.
			if(TableManager.GetHonorShop(ShopIndex).Effect == 1)
			{
				_GetActionResultView.SettingHeroDataUniqueHero(_HeroInfo, 5);
            	_GetActionResultView.Open();
				_GetActionResultView.PlayCustomEffect();
			}
			else if(TableManager.GetHonorShop(ShopIndex).Effect == 2)
			{
				_GetActionResultView.SettingHeroDataUniqueHero(_HeroInfo, 4);
            	_GetActionResultView.Open();
				_GetActionResultView.PlayCustomEffect();
			}
			else
			{
				_GetActionResultView.SettingHeroDataUniqueHero(_HeroInfo, 0);
            	_GetActionResultView.Open();
				_GetActionResultView.PlayCustomEffect();
			}
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGetGoodsWindow");
        }
    }

    /// <summary>
    /// Adds the received count to the storehouse, with m_nCount cast to int. The effect objects
    /// stay hidden while the result view shows; the view is told to call OnEffectObjectList here to
    /// bring them back.
    /// </summary>
    public void BuyItemProcess(int ShopIndex, WD_Struct.ItemInfo AddItemInfo)
    {
        if (AddItemInfo == null || AddItemInfo.m_nIndex <= 0)
            return;

        UserDataManager.Instance.AddMyStoreHouseItemList(AddItemInfo.m_nIndex, (int)AddItemInfo.m_nCount);

		if(_GetItemResultView != null)
		{
			OffEffectObjList();
			_GetItemResultView.SettingView(AddItemInfo);
			_GetItemResultView.SettingSendMsg(this.gameObject, "OnEffectObjectList");
			_GetItemResultView.Open();
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGetGoodsWindow");
		}
    }
    /// <summary>
    /// The server sends the new total rather than an increment, so it is stored directly. A
    /// negative total is ignored, with no notice shown.
    /// </summary>
    public void BuyStageKeyProcess(int ShopIndex, short TotalStageKey)
    {
        if (TotalStageKey < 0)
            return;

        UserDataManager.Instance.SetStageKey(TotalStageKey);
        TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228));
    }
    public void BuyDefenceKeyProcess(int ShopIndex, short TotalDefenceKey)
    {
        if (TotalDefenceKey < 0)
            return;

        UserDataManager.Instance.UpdateDefenceStageKey(TotalDefenceKey);
        TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228));
    }
    public void BuyMiniGamepointProcess(int ShopIndex, short TotalMiniGamePoint)
    {
        if (TotalMiniGamePoint < 0)
            return;

        UserDataManager.Instance.SetMiniGamePoint(TotalMiniGamePoint);
        TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228));
    }

    /// <summary>
    /// Stores the buff index and its remaining seconds, resets the attack shield count, and
    /// re-checks which shield is active. A negative index or a non-positive time is ignored.
    /// </summary>
    public void BuyShieldProcess(int ShopIndex, int AddBuffIndex, int AddBuffRemainTime)
    {
        if (AddBuffIndex < 0 || AddBuffRemainTime <= 0)
            return;

        UserDataManager.Instance.SetMyShild(AddBuffIndex, AddBuffRemainTime);

        UserDataManager.Instance.InitAttackShieldCount();
        TownMaster.Instance.CheckNowActiveShield();

        TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228));
    }

    /// <summary>
    /// The item name may hold a "%1" placeholder for the exchange amount. Gold, mana stone and soul
    /// are tried in that order, and Replace swaps every "%1", so only the first positive amount
    /// appears. For example, gold 10000 turns "%1 Gold" into the formatted number.
    /// </summary>
    public void SettingBuyWindow(TBL.WD_HonorShop.HonorShop.Values SelectItem)
    {
        String ItemName = TableManager.GetItemName(SelectItem.ItemIndex);

        if (SelectItem.ExchangeGold > 0)
            ItemName = ItemName.Replace("%1", TownMaster.Instance.NumberFormatConverter(SelectItem.ExchangeGold).ToString());

        if (SelectItem.ExchangeManaStone > 0)
            ItemName = ItemName.Replace("%1", TownMaster.Instance.NumberFormatConverter(SelectItem.ExchangeManaStone).ToString());

        if (SelectItem.ExchangeSoul > 0)
            ItemName = ItemName.Replace("%1", TownMaster.Instance.NumberFormatConverter(SelectItem.ExchangeSoul).ToString());

        Label_ItemName.text = ItemName;
        TownMaster.Instance.SetSpriteImage(ref Spr_ItemImg, TableManager.GetItemInfoByIndex(SelectItem.ItemIndex).SpriteName, TableManager.GetItemInfoByIndex(SelectItem.ItemIndex).AtlasName);
        Label_NeedHonor.text = TownMaster.Instance.NumberFormatConverter(SelectItem.BuyHonorPoint);
    }

    /// <summary>
    /// OneBtn chooses which button set is visible. Each inspector reference is null-checked. Every
    /// call pushes an OffWarnningWindow back message.
    /// </summary>
    public void OnWarnningWindow(String Title, String Desc, bool OneBtn = true)
    {
        if (Label_WarnningWindowTitle != null)
            Label_WarnningWindowTitle.text = Title;

        if (Label_WarnningWindowDesc != null)
            Label_WarnningWindowDesc.text = Desc;

        if (OneBtn)
        {
            if (Obj_WarnningWindowOneBtn != null)
                Obj_WarnningWindowOneBtn.SetActive(true);

            if (Obj_WarnningWindowTwoBtn != null)
                Obj_WarnningWindowTwoBtn.SetActive(false);
        }
        else
        {
            if (Obj_WarnningWindowOneBtn != null)
                Obj_WarnningWindowOneBtn.SetActive(false);

            if (Obj_WarnningWindowTwoBtn != null)
                Obj_WarnningWindowTwoBtn.SetActive(true);
        }
        if (Obj_WarnningWindow != null)
            Obj_WarnningWindow.SetActive(true);

        BackButtonManager.Instance.AddBackMessage(this.gameObject, "OffWarnningWindow");
    }

    public void OffWarnningWindow()
    {
        if (Obj_WarnningWindow != null)
            Obj_WarnningWindow.SetActive(false);
    }

	/// <summary>
	/// Btn is a child of the row, so the row is read from its parent. With too little honor, only a
	/// notice is shown and nothing is stored. Equal honor passes: 500 honor buys a 500 price.
	/// </summary>
	public void OpenBuyAcceptWindow(GameObject Btn)
	{
        GuildHonorShopListView _LogView = Btn.transform.parent.GetComponent<GuildHonorShopListView>();
        if (_LogView == null)
        {
            return;
        }

        if (UserDataManager.Instance.GetHonor() < _LogView._HonorShop.BuyHonorPoint)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
            return;
        }

        SelectHonorShopItem = _LogView._HonorShop;
        SettingBuyWindow(SelectHonorShopItem);
        Obj_BuyAcceptWindow.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseBuyAcceptWindow");
	}

	public void CloseBuyAcceptWindow()
	{
		Obj_BuyAcceptWindow.SetActive(false);
    }

    /// <summary>
    /// The category comes from parsing the ItemCategory string as an enum member name, and
    /// Enum.Parse throws if it is not one. Each listed case checks a space or balance and stops
    /// with a warning; categories not listed go straight to the request.
    /// </summary>
    public void BuyAccept()
    {
        TBL.WD_Item.ItemInfo.Values _ItemInfo = TableManager.GetItemInfoByIndex(SelectHonorShopItem.ItemIndex);
        if (_ItemInfo == null)
            return;

        WD_Define.ITEM_CATEGORY Category = (WD_Define.ITEM_CATEGORY)Enum.Parse(typeof(WD_Define.ITEM_CATEGORY), _ItemInfo.ItemCategory);
        switch (Category)
        {
            case WD_Define.ITEM_CATEGORY.IC_GEM_SUMMON:
                // Storage must have room for ItemCount: 3 free slots with ItemCount 4 warns.
                if (UserDataManager.Instance.GetRemainItem() < (long)SelectHonorShopItem.ItemCount)
                {
                    OnWarnningWindow(TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
                    return;
                }
                break;
            case WD_Define.ITEM_CATEGORY.IC_GEM:
                if (UserDataManager.Instance.GetRemainItem() < (long)SelectHonorShopItem.ItemCount)
                {
                    OnWarnningWindow(TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
                    return;
                }
                break;
            case WD_Define.ITEM_CATEGORY.IC_HERO_SUMMON:
                if (UserDataManager.Instance.GetRemainHeroCount() < (long)SelectHonorShopItem.ItemCount)
                {
                    OnWarnningWindow(TableManager.GetETCString(350001085), TableManager.GetETCString(350001223));
                    return;
                }
                break;
            case WD_Define.ITEM_CATEGORY.IC_GOLD:
                // Gold, mana stone and soul compare the player's balance with the exchange amount,
                // and these warnings use the two-button layout.
                if (UserDataManager.Instance.GetRemainGold() < (long)SelectHonorShopItem.ExchangeGold)
                {
                    OnWarnningWindow(TableManager.GetETCString(350001311), TableManager.GetETCString(350001312), false);
                    return;
                }
                break;
            case WD_Define.ITEM_CATEGORY.IC_MANASTONE:
                if (UserDataManager.Instance.GetRemainManaStone() < (long)SelectHonorShopItem.ExchangeManaStone)
                {
                    OnWarnningWindow(TableManager.GetETCString(350001313), TableManager.GetETCString(350001314), false);
                    return;
                }
                break;
            case WD_Define.ITEM_CATEGORY.IC_SOUL:
                if (UserDataManager.Instance.GetRemainSoul() < (long)SelectHonorShopItem.ExchangeSoul)
                {
                    OnWarnningWindow(TableManager.GetETCString(350001283), TableManager.GetETCString(350001284), false);
                    return;
                }
                break;
            case WD_Define.ITEM_CATEGORY.IC_TICKET:
                // The current keys plus those bought may not pass the global cap. With a cap of 10
                // and 8 held, buying 3 gives 11 and warns, while buying 2 reaches exactly 10 and
                // passes.
                if (TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_STAGEKEY_COUNT).GlobalTypeValue < (UserDataManager.Instance.GetStageKey() + SelectHonorShopItem.ItemCount))
                {
                    OnWarnningWindow(TableManager.GetETCString(350002485), TableManager.GetETCString(350001315), false);
                    return;
                }
                break;
            case WD_Define.ITEM_CATEGORY.IC_DEFENCE_TICKET:
                if (TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_DEFENCESTAGE_TICKET_LIMIT).GlobalTypeValue < (UserDataManager.Instance.GetDefenceStageKey() + SelectHonorShopItem.ItemCount))
                {
                    OnWarnningWindow(TableManager.GetETCString(350002485), TableManager.GetETCString(350001315), false);
                    return;
                }
                break;
            case WD_Define.ITEM_CATEGORY.IC_MINIGAME_COIN:
                if (TableManager.GetMinigamePointForType(WD_Define.MINIGAME_POINT_TYPE.MPT_POINT_MAXGAUGE).Value < (UserDataManager.Instance.GetMiniGamePoint() + SelectHonorShopItem.ItemCount))
                {
                    OnWarnningWindow(TableManager.GetETCString(350002485), TableManager.GetETCString(350001315), false);
                    return;
                }
                break;
            case WD_Define.ITEM_CATEGORY.IC_HEROEVOLUTION:
                if (UserDataManager.Instance.GetRemainItem() < (long)SelectHonorShopItem.ItemCount)
                {
                    OnWarnningWindow(TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
                    return;
                }
                break;
            case WD_Define.ITEM_CATEGORY.IC_SHIELD:
                // Blocked while the current shield still has seconds left.
                if (UserDataManager.Instance.MyShield.m_fRemainSec > 0)
                {
                    OnWarnningWindow(TableManager.GetETCString(350002538), TableManager.GetETCString(350002138), false);
                    return;
                }
                break;
        }

        // A showing warning's back-button entry is removed before sending, because the ACK pops
        // the dialog's entry.
        if (Obj_WarnningWindow != null && Obj_WarnningWindow.activeSelf)
            BackButtonManager.Instance.DeleteBackMessage();
        OffWarnningWindow();
        ReqHonorShopBuy(SelectHonorShopItem.ShopIndex);
    }

    /// <summary>
    /// Reads the row from the clicked object's parent and shows the item's name and description in
    /// the town help view. Nothing happens if the parent has no row.
    /// </summary>
    public void OpenInfo(GameObject Obj)
    {
        GuildHonorShopListView _LogView = Obj.transform.parent.gameObject.GetComponent<GuildHonorShopListView>();
        if (_LogView != null)
		{
			TownMaster.Instance._MenuHelpView.OnMenuHelp(TableManager.GetItemName(_LogView._HonorShop.ItemIndex), TableManager.GetItemDesc(_LogView._HonorShop.ItemIndex));
        }
    }
    public void CloseInfo(GameObject Obj)
    {

    }
	
	/// <summary>
	/// Sends the request with none of BuyAccept's checks. Before sending, it closes the warning and
	/// pops the top back-button entry.
	/// </summary>
	public void ForceBuyAccept()
	{
		OffWarnningWindow();
		BackButtonManager.Instance.DeleteBackMessage();
		ReqHonorShopBuy(SelectHonorShopItem.ShopIndex);
	}
	
	
	/// <summary>
	/// Pushes a back message so the back button closes the guide.
	/// </summary>
	public void OpenGuildHonorShopGuide()
    {
        Obj_GuildHonorShopGuide.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGuildHonorShopGuide");
    }

    public void CloseGuildHonorShopGuide()
    {
        Obj_GuildHonorShopGuide.SetActive(false);
    }

    #region Network Process

    /// <summary>
    /// AsyncProcess receives three callbacks. The send callback builds the request for ShopIndex,
    /// the receive callback tells ACK from NAK by repository id, and the error callback only clears
    /// the busy flag.
    /// </summary>
    public void ReqHonorShopBuy(int ShopIndex)
    {
        if (IsNetworkReq == true)
            return;

        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process recv_proc = null;
        AsyncSocketBase.Error_Process error_proc = null;

        send_proc = (reply_proc) =>
        {
            // The flag is set here, inside the send callback, rather than before AsyncProcess, so
            // the guard at the top only blocks once this has run.
            IsNetworkReq = true;
            WD_ProtocolShop.CGS_HONOR_SHOP_REQ protocol = WD_ProtocolShop.CGS_HONOR_SHOP_REQ.CreateInstance();
            protocol.m_nIndex = ShopIndex;

            AsyncSocket.Instance.Send(protocol, reply_proc);

        };

        recv_proc = protocol =>
        {
            ReaL.Protocol Protocol = (ReaL.Protocol)protocol;

            if (Protocol.repository_id() == "WD_ProtocolShop.GSC_HONOR_SHOP_ACK")
            {
                WD_ProtocolShop.GSC_HONOR_SHOP_ACK _message = protocol as WD_ProtocolShop.GSC_HONOR_SHOP_ACK;

                // Closes the confirm window and pops its back-button entry.
                CloseBuyAcceptWindow();
                BackButtonManager.Instance.DeleteBackMessage();


                // Points and honor come from the server's totals, and the labels are refreshed
                // from them.
                UserDataManager.Instance.SetUserPoint(_message.m_kUserPoint);
                TownMaster.Instance.ReflashUserDataView();


                UserDataManager.Instance.SetHonor(_message.m_nTotHonorPoint);
                Label_HaveHonor.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetHonor());
                // The category is looked up again from the captured shop index, and it decides
                // which part of the reply holds the reward.
                int AddIndex = TableManager.GetHonorShop(ShopIndex).ItemIndex;
                // Add ItemInfo
                TBL.WD_Item.ItemInfo.Values _ItemInfo = TableManager.GetItemInfoByIndex(AddIndex);
                WD_Define.ITEM_CATEGORY Category = (WD_Define.ITEM_CATEGORY)Enum.Parse(typeof(WD_Define.ITEM_CATEGORY), _ItemInfo.ItemCategory);
                switch (Category)
                {
                    case WD_Define.ITEM_CATEGORY.IC_HEROEVOLUTION:
                    case WD_Define.ITEM_CATEGORY.IC_GEM:
                    case WD_Define.ITEM_CATEGORY.IC_GEM_SUMMON:
                        BuyItemProcess(ShopIndex, _message.m_kAddItemInfo);
                        break;
                    case WD_Define.ITEM_CATEGORY.IC_HERO_SUMMON:
                        BuyHeroProcess(ShopIndex, _message.m_llAddHeroIdentity, _message.m_nAddHeroIndex);
                        break;
                    case WD_Define.ITEM_CATEGORY.IC_GOLD:
                    case WD_Define.ITEM_CATEGORY.IC_MANASTONE:
                    case WD_Define.ITEM_CATEGORY.IC_SOUL:
                        // For currency exchanges only a notice is shown; new balances already
                        // arrived through SetUserPoint.
                        TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228));
                        break;
                    case WD_Define.ITEM_CATEGORY.IC_TICKET:
                        BuyStageKeyProcess(ShopIndex, _message.m_nTotStageKey);
                        break;
                    case WD_Define.ITEM_CATEGORY.IC_DEFENCE_TICKET:
                        BuyDefenceKeyProcess(ShopIndex, _message.m_nTotDefenceStageKey);
                        break;
                    case WD_Define.ITEM_CATEGORY.IC_MINIGAME_COIN:
                        BuyMiniGamepointProcess(ShopIndex, _message.m_nTotMiniGamePoint);
                        break;
                    case WD_Define.ITEM_CATEGORY.IC_SHIELD:
                        BuyShieldProcess(ShopIndex, _message.m_nBuffIndex, _message.m_nBuffRemainSec);
                        break;
                }
                // Rows are recolored against the new honor total before the flag is cleared.
                UpdateHonorList();
                IsNetworkReq = false;
            }

            if (Protocol.repository_id() == "WD_ProtocolShop.GSC_HONOR_SHOP_NAK")
            {
                WD_ProtocolShop.GSC_HONOR_SHOP_NAK _message = protocol as WD_ProtocolShop.GSC_HONOR_SHOP_NAK;

                // The error code is passed to the town warning handler, and the confirm window
                // stays open.
                IsNetworkReq = false;
                TownMaster.Instance.DetectTownWarnning(_message.m_wErrorCode, "WD_ProtocolShop");
            }
        };

        error_proc = (error) =>
        {
            IsNetworkReq = false;
        };


        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    #endregion
	#endregion
}
