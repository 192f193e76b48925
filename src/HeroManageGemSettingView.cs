/*
 * Drives the hero gem screen: it lists the gems in the player's storehouse, shows a hero's three
 * gem slots, and sends slot-unlock, gem-equip and gem-unequip requests to the game server. Open
 * builds the gem list from UserDataManager, applies the active sort tab and draws the slots from
 * the given HeroInfo. Picking a gem enables the slot its kind fits, and a notice window then shows
 * the slot and price before a request goes out. Each request runs through AsyncSocket with send,
 * receive and error callbacks; on an ACK the handler writes the server's result into
 * UserDataManager, the hall-of-hero list copies and the select view's BaseHeroInfo, then redraws
 * through SettingView. The selection lives in SelectSlot, SelectItemIndex and
 * SelectUnEquipItemIndex, which the button and window setup methods fill and the Do and Req
 * methods read, so a window must be set up before its Do method runs.
 */
using System;
using System.Collections.Generic;
using ReaL;
using ReaLNetwork;
using WD_Define;
using WD_Protocol;
using WD_ProtocolTown;
using WD_Struct;
using UnityEngine;
using TBL;

public class HeroManageGemSettingView : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to the live view only while one exists;
    /// callers must allow for null.
    /// </summary>
    public static HeroManageGemSettingView Instance;

    /// <summary>
    /// Supplies BaseHeroInfo, the hero that every request and redraw here works on, and the info
    /// view that is refreshed after each server reply.
    /// </summary>
    public HeroManageSelectView _HeroManageSelectView;

    /// <summary>
    /// Guards ReqHeroGemSlotSetting. It is set once the equip request has been sent and cleared on
    /// that request's ACK, NAK or socket error, so a second tap while waiting is dropped.
    /// InitGameView also clears it.
    /// </summary>
    bool IsServerRequest = false;

    /// <summary>
    /// Holds one entry per gem item that AddListGem created. SelectGem highlights through it and
    /// both sort methods rename its items; SettingGemList empties it on every rebuild.
    /// </summary>
    public List<HeroGemSettingListItem> GemViewList = new List<HeroGemSettingListItem>();

    /// <summary>
    /// Holds the slot index from the last slot button's ButtonObjectController.BtnIndex. It is sent
    /// as a byte with unlock and equip requests.
    /// </summary>
    public int SelectSlot = 0;
    /// <summary>
    /// Table item index of the highlighted gem. A value of 0 means no gem is chosen; SettingGemList
    /// resets it to 0 on every rebuild and OpenSettingGemNotice refuses to continue while it is 0.
    /// </summary>
    public int SelectItemIndex = 0;

    public UILabel Label_GemHaveCount;

    public UIDraggablePanel DPanel_GemList;
    public UIGrid Grid_GemList;

    public GameObject Obj_GemListItemPrefab;
    public GameObject Obj_GemListEmpty;

    public HeroManageGemSlotView _HeroManageGemSlotView;

    public GameObject Window_ReleaseGemSlotNotice;

    public UILabel Label_ReleasePrice;

    public UISprite Spr_ReleasePriceGold;
    public UISprite Spr_ReleasePriceCash;

    public UIImageButton Btn_OpenSlot;

    public GameObject Window_SettingGemNotice;

    public UIImageButton Btn_GemSetting;

    public UILabel Label_GemSettingPrice;

    public GameObject Obj_NowSettingGem;
    public UISprite Spr_NowSettingGemImg;
    public UILabel LabelNowSettingGemEffect;
    public GameObject Obj_NextSettingGem;
    public UISprite Spr_NextSettingGemImg;
    public UILabel LabelNextSettingGemEffect;

    public UISprite Spr_GemSettingArrow;
    public UILabel Label_Desc2;

    public GameObject Obj_HelpWindow;
    public UILabel Label_HelpTitle;
    public UILabel Label_HelpDesc;
    public UILabel Label_HelpEtcDesc;

    public UICheckbox Tap_SortKind;
    public UICheckbox Tap_SortLevel;

    /// <summary>
    /// Item index of the gem in the slot being unequipped, filled by SettingGemUnEquipWindow and -1
    /// before that. DoGemUnEquip sends only when it is above 0, and the unequip ACK adds this item
    /// back to the storehouse list.
    /// </summary>
    int SelectUnEquipItemIndex = -1;

    /// <summary>
    /// Set true by OnGemSettingGuide once a picked gem has passed its table checks, and back to
    /// false when SettingHeroGemSlot redraws the slots or an equip ACK arrives.
    /// </summary>
    public bool IsEquipMode = false;
    public GameObject Obj_GemUnEquip_Window;
    public UISprite Spr_GemUnEquip_GemImage;
    public UILabel Label_GemUnEquip_GemName;
    public UILabel Label_GemUnEquip_Price;

    public UISprite SortTypeArrow;
    public UISprite SortLevelArrow;
    /// <summary>
    /// Records which sort ran last: true for kind, false for level. Each sort method reverses its
    /// own direction only when it was also the last one run, so switching tabs keeps that tab's
    /// previous direction.
    /// </summary>
    bool isButtonType = true;
    /// <summary>
    /// Direction flags for the two sorts. When a flag is true, its arrow is rotated to 270 degrees
    /// and the key uses the descending form; when false, the arrow is rotated to 90 degrees.
    /// </summary>
    bool isSortTypeDes = true;
    bool isSortLevelDes = true;

    public AudioClip AudioClip_GemEquip;

    void Awake( ) { Instance = this; }
    void OnDestroy( ) { Instance = null; }

    /// <summary>
    /// Hides all three popups at startup, so none of them shows until its Open method runs.
    /// </summary>
    void Start( )
    {
        CloseHelp();
        CloseReleaseGemSlotNotice();
        CloseGemUnEquipWindow();

    }

    /// <summary>
    /// Clears the in-flight flag so that ReqHeroGemSlotSetting accepts a new request.
    /// </summary>
    public void InitGameView( )
    {
        IsServerRequest = false;
    }

    /// <summary>
    /// Repositions the grid every frame. Children removed in DeleteList are destroyed only at the
    /// end of the frame, so an immediate Reposition still counts them; this later call makes the
    /// layout catch up.
    /// </summary>
    void LateUpdate( ) { if(Grid_GemList != null) Grid_GemList.Reposition(); }

    // View Setting

    public void Open( HeroInfo HeroInfo )
    {
        // Order matters: SettingView rebuilds the list and the slots before InitTap checks the
        // kind tab and sorts again.
        SettingView(HeroInfo);
        InitTap();
        // Shows the view by moving the whole hierarchy to the "GUI" layer rather than activating
        // it, so the object and its list stay alive between openings; Close moves it to "Hide".
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("GUI"));
    }

    public void Close( )
    {
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Hide"));
    }

    public void SettingView( HeroInfo HeroInfo )
    {
        // Rebuilds the gem list first, so that SetNowSortType writes sort keys onto the new items
        // before the slots are drawn.
        SettingGemList(UserDataManager.Instance.MyStoreHouseItemList);
        SetNowSortType();
        SettingHeroGemSlot(HeroInfo);
    }

    public void InitTap( )
    {
        // Checks the kind tab and sorts by kind. Because isButtonType is already true after an
        // earlier kind sort, this call reverses isSortTypeDes each time it runs.
        if(Tap_SortKind != null)
        {
            Tap_SortKind.isChecked = true;
        }
        SortKind();
    }

    public void SettingHeroGemSlot( HeroInfo HeroInfo )
    {
        // Resets all three slots to on, open and not selectable, and clears equip mode; the loop
        // below then fills only the slots the hero actually has.
        _HeroManageGemSlotView.OnSlot1();
        _HeroManageGemSlotView.OnSlot2();
        _HeroManageGemSlotView.OnSlot3();
        _HeroManageGemSlotView.OpenSlot1();
        _HeroManageGemSlotView.OpenSlot2();
        _HeroManageGemSlotView.OpenSlot3();

        _HeroManageGemSlotView.NotCanSelectSlot1();
        _HeroManageGemSlotView.NotCanSelectSlot2();
        _HeroManageGemSlotView.NotCanSelectSlot3();

        IsEquipMode = false;

        // Handles slot indices 0, 1 and 2 and ignores any other. A slot entry that is missing from
        // the list keeps the reset state above.
        foreach(GemSlotInfo GemSlot in HeroInfo.m_kGemSlotList.elementVector)
        {
            if(GemSlot.m_nSlotIndex == 0)
            {
                // An item index of 0 or -1 marks an empty slot. An empty slot has its gem view
                // reset and is shown open; any other value has the gem drawn by the slot view.
                if(GemSlot.m_nItemIndex != 0 && GemSlot.m_nItemIndex != -1)
                {
                    _HeroManageGemSlotView.SettingHeroGemSlot(GemSlot, GemSlot.m_nSlotIndex);
                }
                else
                {
                    _HeroManageGemSlotView.Gem1.Init();
                    _HeroManageGemSlotView.OpenSlot1();
                }
            }
            if(GemSlot.m_nSlotIndex == 1)
            {
                if(GemSlot.m_nItemIndex != 0 && GemSlot.m_nItemIndex != -1)
                {
                    _HeroManageGemSlotView.SettingHeroGemSlot(GemSlot, GemSlot.m_nSlotIndex);
                }
                else
                {
                    _HeroManageGemSlotView.Gem2.Init();
                    _HeroManageGemSlotView.OpenSlot2();
                }
            }
            if(GemSlot.m_nSlotIndex == 2)
            {
                if(GemSlot.m_nItemIndex != 0 && GemSlot.m_nItemIndex != -1)
                {
                    _HeroManageGemSlotView.SettingHeroGemSlot(GemSlot, GemSlot.m_nSlotIndex);
                }
                else
                {
                    _HeroManageGemSlotView.Gem3.Init();
                    _HeroManageGemSlotView.OpenSlot3();
                }
            }
        }
    }

    /// <summary>
    /// Destroys every child of the grid and repositions it. The array is sized from childCount
    /// before the loop; Destroy only takes effect after the frame, so childCount stays the same
    /// while the loop runs.
    /// </summary>
    public void DeleteList( UIGrid ListGrid )
    {
        if(ListGrid != null)
        {
            Transform[] childTr = new Transform[ListGrid.transform.childCount];
            for(int i = 0; i < ListGrid.transform.childCount; i++)
            {
                childTr[i] = ListGrid.transform.GetChild(i);
                Destroy(childTr[i].gameObject);
            }
        }

        // Forces a layout pass now. LateUpdate repeats it once the destroyed children are really
        // gone.
        ListGrid.repositionNow = true;
        ListGrid.Reposition();
    }

    /// <summary>
    /// Re-applies whichever sort tab is checked, preferring the kind tab. Nothing happens if either
    /// checkbox is unassigned or neither is checked.
    /// </summary>
    public void SetNowSortType( )
    {
        if(Tap_SortKind != null && Tap_SortLevel != null)
        {
            if(Tap_SortKind.isChecked)
            {
                SortKind();
            }
            else if(Tap_SortLevel.isChecked)
            {
                SortLevel();
            }
        }
    }

    /// <summary>
    /// A null list leaves the current grid, selection and count untouched.
    /// </summary>
    public void SettingGemList( ItemInfoList ItemList )
    {
        if(ItemList == null)
        {
            return;
        }

        // Clears the old items and GemViewList before adding new ones, because SelectGem and the
        // sort methods walk GemViewList and would otherwise see items that have been destroyed.
        DeleteList(Grid_GemList);
        Grid_GemList.repositionNow = true;
        Grid_GemList.Reposition();

        GemViewList.Clear();

        // Drops any previous selection, because the highlighted item no longer exists after the
        // rebuild.
        SelectItemIndex = 0;

        int ItemCount = 0;

        foreach(ItemInfo _ItemInfo in ItemList.elementVector)
        {
            // Items with no table entry are skipped silently, since AddListGem and the type check
            // below both read that entry.
            if(TableManager.GetItemBase(_ItemInfo.m_nIndex) == null)
            {
                continue;
            }

            // Keeps only items whose table type string equals the IDT_GEM enum name.
            if(TableManager.GetItemBase(_ItemInfo.m_nIndex).ItemType == ITEM_TYPE.IDT_GEM.ToString())
            {
                AddListGem(_ItemInfo, Grid_GemList);
                // Counts stack sizes, not entries. For example, two stacks of 3 and 5 gems add two
                // list items and a total of 8.
                ItemCount += _ItemInfo.m_nCount;
            }
        }

        // Shows the total behind a "*" prefix, matching the per-item count labels written in
        // AddListGem.
        Label_GemHaveCount.text = "*" + ItemCount.ToString();

        if(Obj_GemListEmpty != null)
        {
            // The empty-list notice depends on the summed count, so a gem stack with a count of 0
            // still shows the notice even though its item was added.
            if(ItemCount <= 0)
            {
                Obj_GemListEmpty.SetActive(true);
            }
            else
            {
                Obj_GemListEmpty.SetActive(false);
            }
        }

        Grid_GemList.Reposition();
    }


    /// <summary>
    /// Creates one list item from the prefab and fills it from the item table and the gem-group
    /// table. Sort methods later read its GemClass and GemColor. Both table lookups must succeed,
    /// because their results are used without null checks.
    /// </summary>
    public void AddListGem( ItemInfo ItemInfo, UIGrid Grid )
    {
        GameObject Obj_Item = Instantiate(Obj_GemListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        HeroGemSettingListItem GemSetting = Obj_Item.GetComponent<HeroGemSettingListItem>();

        GemSetting.GemInfo = ItemInfo;
        // The item's GemIndex selects a gem group; that group's Level becomes GemClass and its
        // Gem_Kind becomes GemColor, which are the values the sort keys are built from.
        GemSetting.GemGroupIndex = TableManager.GetItemBase(ItemInfo.m_nIndex).GemIndex;
        GemSetting.GemClass = TableManager.GetGemBaseByGemGroup(GemSetting.GemGroupIndex).Level;
        GemSetting.GemColor = TableManager.GetGemBaseByGemGroup(GemSetting.GemGroupIndex).Gem_Kind;

        GemSetting.Label_GemName.text = TableManager.GetItemName(ItemInfo.m_nIndex);
        GemSetting.Label_GemDesc.text = TableManager.GetItemDesc(ItemInfo.m_nIndex);
        GemSetting.Label_GemSettingPrice.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetItemBase(ItemInfo.m_nIndex).HeroEquipNeedGold);
        GemSetting.Label_GemCount.text = "*" + ItemInfo.m_nCount.ToString();
        TownMaster.Instance.SetSpriteImage(ref GemSetting.Spr_GemImg, TableManager.GetItemBase(ItemInfo.m_nIndex).SpriteName, TableManager.GetItemBase(ItemInfo.m_nIndex).AtlasName);

        // Points the item's select message at this object; SelectGem then receives the pressed
        // button, whose parent carries the item.
        GemSetting.Msg_SelectGem.target = this.gameObject;

        // Parents the item under the grid and resets its local position and scale, because it was
        // instantiated at the world origin.
        Obj_Item.transform.parent = Grid.gameObject.transform;
        Obj_Item.transform.localPosition = new Vector3(0, 0, 0);
        Obj_Item.transform.localScale = new Vector3(1, 1, 1);
        // New items start unhighlighted; SelectGem turns the highlight on.
        GemSetting.OffSelect();

        GemViewList.Add(GemSetting);

        // Removes any UIPanel on the prefab copy, so the item is drawn by the list's enclosing
        // panel rather than by a panel of its own.
        if(Obj_Item.GetComponent<UIPanel>() != null)
        {
            Destroy(Obj_Item.GetComponent<UIPanel>());
        }

        Grid.Reposition();
    }

    /// <summary>
    /// Handles a tap on a list item's button. It stores the gem's item index, highlights matching
    /// items and enables the slot that gem fits.
    /// </summary>
    public void SelectGem( GameObject Btn )
    {
        HeroGemSettingListItem GemSetting;
        // The item component sits on the button's parent; a button without that parent component
        // is ignored.
        GemSetting = Btn.transform.parent.GetComponent<HeroGemSettingListItem>();

        if(GemSetting != null)
        {
            SelectItemIndex = GemSetting.GemInfo.m_nIndex;

            foreach(HeroGemSettingListItem _GemSetting in GemViewList)
            {
                // Compares by item index, so every list entry with the same index is highlighted
                // together and all others are switched off.
                if(GemSetting.GemInfo.m_nIndex == _GemSetting.GemInfo.m_nIndex)
                {
                    _GemSetting.OnSelect();
                }
                else
                {
                    _GemSetting.OffSelect();
                }
            }

            OnGemSettingGuide();
        }
    }

    /// <summary>
    /// Enables only the slot matching the selected gem's kind. For example, Gem_Kind 2 makes slot 2
    /// selectable and slots 1 and 3 not. The method returns early if either table lookup fails.
    /// </summary>
    public void OnGemSettingGuide( )
    {
        if(_HeroManageGemSlotView != null && SelectItemIndex != -1)
        {
            if(TableManager.GetItemBase(SelectItemIndex) == null)
                return;

            if(TableManager.GetGemBaseByGemGroup(TableManager.GetItemBase(SelectItemIndex).GemIndex) == null)
                return;

            int Gem_Kind = TableManager.GetGemBaseByGemGroup(TableManager.GetItemBase(SelectItemIndex).GemIndex).Gem_Kind;

            IsEquipMode = true;

            // Kinds other than 1 to 3 leave the slot states unchanged, although IsEquipMode has
            // already been set true.
            switch(Gem_Kind)
            {
                case 1:
                    _HeroManageGemSlotView.CanSelectSlot1();
                    _HeroManageGemSlotView.NotCanSelectSlot2();
                    _HeroManageGemSlotView.NotCanSelectSlot3();
                    break;

                case 2:
                    _HeroManageGemSlotView.CanSelectSlot2();
                    _HeroManageGemSlotView.NotCanSelectSlot1();
                    _HeroManageGemSlotView.NotCanSelectSlot3();
                    break;

                case 3:
                    _HeroManageGemSlotView.CanSelectSlot3();
                    _HeroManageGemSlotView.NotCanSelectSlot1();
                    _HeroManageGemSlotView.NotCanSelectSlot2();
                    break;
            }
        }
    }

    /// <summary>
    /// Sorts the list by gem kind. It rewrites each item's GameObject name as a text key, so that a
    /// grid ordering its children by name follows kind, then class, then private class.
    /// </summary>
    public void SortKind( )
    {
        // Reverses direction only if the last sort was also by kind. SetNowSortType and InitTap
        // call this method too, so each of their calls in kind mode also reverses it.
        if(isButtonType == true)
        {
            isSortTypeDes = (isSortTypeDes == true) ? false : true;
        }

        if(isSortTypeDes == true)
        {
            SortTypeArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
        }
        else
        {
            SortTypeArrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
        }

        isButtonType = true;

        foreach(HeroGemSettingListItem GemSetting in GemViewList)
        {
            GemSetting.transform.name = string.Empty;
            // Swaps kinds 3 and 4 in the key, so those two kinds trade places in the order while
            // kinds 1 and 2 keep their values.
            int SortKind = Convert.ToInt32(GemSetting.GemColor);

            if(SortKind == 3)
            {
                SortKind = 4;
            }
            else if(SortKind == 4)
            {
                SortKind = 3;
            }

            // The ascending form subtracts from 99. For example, a kind-3 gem of class 5 with
            // private class 2 gets the key "4_94_97" when descending and "95_94_97" when
            // ascending.
            if(isSortTypeDes == false)
            {
                SortKind = 99 - SortKind;
            }

            GemSetting.transform.name += SortKind.ToString();

            // Class is always stored as 99 minus its value, so within one kind a higher class gets
            // the smaller key.
            int SortLevel = 99 - GemSetting.GemClass;
            GemSetting.transform.name += "_" + SortLevel.ToString();

            int SortPrivateLevel = 99 - GemSetting.GemPrivateClass;
            GemSetting.transform.name += "_" + SortPrivateLevel.ToString();
        }

        // Lays the grid out again after every item has its new name.
        Grid_GemList.Reposition();
    }

    /// <summary>
    /// Sorts the list by class. It writes a key of class, then private class, then swapped kind,
    /// into each item's name, in the same way as SortKind.
    /// </summary>
    public void SortLevel( )
    {
        // Reverses direction only if the last sort was also by level; the first tap after a kind
        // sort keeps the previous level direction.
        if(isButtonType == false)
        {
            isSortLevelDes = (isSortLevelDes == true) ? false : true;
        }

        if(isSortLevelDes == true)
        {
            SortLevelArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
        }
        else
        {
            SortLevelArrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
        }

        isButtonType = false;

        foreach(HeroGemSettingListItem GemSetting in GemViewList)
        {
            GemSetting.transform.name = string.Empty;
            int SortLevel = 0;

            if(isSortLevelDes == true)
            {
                SortLevel = 99 - GemSetting.GemClass;
            }
            else
            {
                SortLevel = GemSetting.GemClass;
            }

            // Pads the level to two digits. For example, class 3 gives "96" when descending and
            // "03" when ascending, so class 3 ascending sorts ahead of class 12 ("12").
            GemSetting.transform.name += string.Format("{0:D2}", SortLevel);


            int SortPrivateLevel = 99 - GemSetting.GemPrivateClass;
            GemSetting.transform.name += "_" + SortPrivateLevel.ToString();

            // Kind is the last part of the level key and always uses the 3/4 swap, with no
            // ascending form.
            int SortKind = Convert.ToInt32(GemSetting.GemColor);
            if(SortKind == 3)
            {
                SortKind = 4;
            }
            else if(SortKind == 4)
            {
                SortKind = 3;
            }

            GemSetting.transform.name += "_" + SortKind.ToString();
        }

        Grid_GemList.Reposition();
    }

    // Slot Button Event

    public void CallUnLockSlot( GameObject Btn )
    {
        // The slot number comes from the button's ButtonObjectController; a button without one
        // does nothing.
        ButtonObjectController ObjectController = Btn.gameObject.GetComponent<ButtonObjectController>();
        if(ObjectController == null)
        {
            return;
        }
        // Stores the slot that DoReleaseGenSlot will send with the unlock request.
        SelectSlot = ObjectController.BtnIndex;

        OpenReleaseGemSlotNotice();
    }

    public void OpenReleaseGemSlotNotice( )
    {
        SettingReleaseGemSlotNotice();
        Window_ReleaseGemSlotNotice.SetActive(true);
        // The close method is registered by name as a string, so renaming
        // CloseReleaseGemSlotNotice also requires changing this argument.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseReleaseGemSlotNotice");
    }

    public void SettingReleaseGemSlotNotice( )
    {

    }

    public void CloseReleaseGemSlotNotice( )
    {
        Window_ReleaseGemSlotNotice.SetActive(false);
    }

    int GetOpenSlotGold( )
    {
        int NowOpenPrice = 0;

        return NowOpenPrice;
    }

    /// <summary>
    /// Checks the slot price against the player's gold before asking the server to unlock
    /// SelectSlot for the selected hero.
    /// </summary>
    public void DoReleaseGenSlot( )
    {
        int NowOpenPrice = GetOpenSlotGold();

        // Shows a table notice and stops without a request when IsUsableGold rejects the price.
        if(DefenceBattleBoard.Instance.IsUsableGold(NowOpenPrice) == false)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
            return;
        }

        // No request is sent without a base hero, because the hero's DB key identifies it to the
        // server.
        if(_HeroManageSelectView.BaseHeroInfo != null)
        {
            ReqHeroGemSlotUnLock(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey, (byte)SelectSlot);
        }
    }

    // Option Button Event

    public void OpenSettingGemNotice( GameObject Btn )
    {
        // Stores the slot from the pressed button before checking the gem, so SelectSlot is
        // updated even when the method then stops.
        ButtonObjectController ObjectController = Btn.GetComponent<ButtonObjectController>();
        if(ObjectController == null)
        {
            return;
        }
        SelectSlot = ObjectController.BtnIndex;

        // A SelectItemIndex of 0 means no gem has been picked since the last list rebuild, so the
        // window is not opened and a notice asks the player to select a gem.
        if(SelectItemIndex == 0)
        {
            TownMaster.Instance.OnNoticeMessage("장착할 보석을 선택해 주세요.");

            return;
        }

        SettingGemSetNoticeWindow(_HeroManageSelectView.BaseHeroInfo, SelectItemIndex, SelectSlot );

        Window_SettingGemNotice.gameObject.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseSettingGemNotice");
    }

    /// <summary>
    /// Fills the equip notice from the hero's current gem in the target slot and the gem about to
    /// go in. The SelectItemIndex parameter hides the field of the same name.
    /// </summary>
    public void SettingGemSetNoticeWindow( HeroInfo _Hero, int SelectItemIndex, int SelectSlotNumber)
    {
        int NowSelectSlotIndex = 0;

        // Looks the slot up by its m_nSlotIndex rather than by list position; if no slot matches,
        // the value stays 0.
        foreach(GemSlotInfo Slot in _Hero.m_kGemSlotList.elementVector)
        {
            if(Slot.m_nSlotIndex == SelectSlotNumber)
            {
                NowSelectSlotIndex = Slot.m_nItemIndex;
            }
        }

        // When the current gem index is 0, only the new gem is shown, centred at (0, 80), and the
        // arrow and second description are hidden.
        if(NowSelectSlotIndex == 0)
        {
            Obj_NowSettingGem.SetActive(false);
            Obj_NextSettingGem.SetActive(true);

            Obj_NextSettingGem.transform.localPosition = new Vector3(0, 80, 0);

            Spr_GemSettingArrow.enabled = false;
            Label_Desc2.enabled = false;

            Spr_NowSettingGemImg.gameObject.SetActive(false);
            LabelNowSettingGemEffect.gameObject.SetActive(false);
        }
        else
        {
            // When the slot holds a gem, the current and new gems are placed side by side at x =
            // -150 and x = 150 with the arrow between them.
            Obj_NowSettingGem.SetActive(true);
            Obj_NextSettingGem.SetActive(true);

            Obj_NowSettingGem.transform.localPosition = new Vector3(-150, 80, 0);
            Obj_NextSettingGem.transform.localPosition = new Vector3(150, 80, 0);

            Spr_GemSettingArrow.enabled = true;
            Label_Desc2.enabled = true;

            Spr_NowSettingGemImg.gameObject.SetActive(true);
            LabelNowSettingGemEffect.gameObject.SetActive(true);

            if(TableManager.GetItemBase(NowSelectSlotIndex) != null)
            {
                TownMaster.Instance.SetSpriteImage(ref Spr_NowSettingGemImg, TableManager.GetItemBase(NowSelectSlotIndex).SpriteName, TableManager.GetItemBase(NowSelectSlotIndex).AtlasName);
                LabelNowSettingGemEffect.text = TableManager.GetItemDesc(NowSelectSlotIndex);
            }
        }

        // Without a table entry for the new gem, the method returns before setting the image, the
        // price or the button state.
        if(TableManager.GetItemBase(SelectItemIndex) == null)
        {
            return;
        }

        TownMaster.Instance.SetSpriteImage(ref Spr_NextSettingGemImg, TableManager.GetItemBase(SelectItemIndex).SpriteName, TableManager.GetItemBase(SelectItemIndex).AtlasName);
        LabelNextSettingGemEffect.text = TableManager.GetItemDesc(SelectItemIndex);

        Label_GemSettingPrice.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetItemBase(SelectItemIndex).HeroEquipNeedGold);

        // The confirm button is disabled and the price shown in red when HeroEquipNeedGold exceeds
        // the player's gold. Otherwise the price gets its normal color and the button is enabled.
        if(TableManager.GetItemBase(SelectItemIndex).HeroEquipNeedGold > UserDataManager.Instance.GetGold(false))
        {
            Label_GemSettingPrice.color = Color.red;
            Btn_GemSetting.isEnabled = false;
        }
        else
        {
            Label_GemSettingPrice.color = new Color32(246, 191, 40, 255);
            Btn_GemSetting.isEnabled = true;
        }
    }

    public void CloseSettingGemNotice( )
    {
        Window_SettingGemNotice.gameObject.SetActive(false);
    }

    /// <summary>
    /// Confirms the equip from the notice window, using the stored hero, slot and gem.
    /// </summary>
    public void DoSettingGem( )
    {
        // When UserDataManager.Existed equals 1, a table notice is shown instead of a request.
        // ReqHeroGemSlotSetting repeats the same check.
        if(UserDataManager.Instance.Existed == 1)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));

            return;
        }

        if(_HeroManageSelectView.BaseHeroInfo != null)
        {
            ReqHeroGemSlotSetting(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey, (byte)SelectSlot, SelectItemIndex);
        }
    }

    // Help Button Event

    public void OpenHelp( )
    {
        // Does nothing if no help window is assigned, so no back-button entry is registered for a
        // window that does not exist.
        if(Obj_HelpWindow != null)
        {
            Obj_HelpWindow.SetActive(true);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseHelp");
        }
    }

    public void CloseHelp( )
    {
        if(Obj_HelpWindow != null)
        {
            Obj_HelpWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the gem in the given slot of the matching hero from UserDataManager and fills the
    /// unequip window with its image, name and cash price.
    /// </summary>
    public void SettingGemUnEquipWindow( long HeroDBKey, byte SlotIndex )
    {
        // The slot list is indexed by position, so SlotIndex must equal the slot's position in the
        // list. If no hero matches, SelectUnEquipItemIndex keeps the value from the previous call.
        foreach(HeroInfo Hero in UserDataManager.Instance.MyHeroList.elementVector)
        {
            if(Hero.m_nUnitDBKey == HeroDBKey)
            {
                SelectUnEquipItemIndex = Hero.m_kGemSlotList.elementVector[SlotIndex].m_nItemIndex;
            }
        }

        // A value of -1 clears the image, name and price labels. If the gem has no table entry,
        // the labels keep their previous text.
        if(SelectUnEquipItemIndex != -1)
        {
            if(TableManager.GetItemBase(SelectUnEquipItemIndex) == null)
            {
                return;
            }

            Spr_GemUnEquip_GemImage.spriteName = TableManager.GetItemBase(SelectUnEquipItemIndex).SpriteName;
            Label_GemUnEquip_GemName.text = "[" + TableManager.GetItemName(SelectUnEquipItemIndex) + "]";
            Label_GemUnEquip_Price.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetItemBase(SelectUnEquipItemIndex).HeroReleaseNeedCash);

            // Only the price color reflects a shortfall of cash here; DoGemUnEquip checks the same
            // amount again before sending.
            if(TableManager.GetItemBase(SelectUnEquipItemIndex).HeroReleaseNeedCash > UserDataManager.Instance.GetCash())
            {
                Label_GemUnEquip_Price.color = Color.red;
            }
            else
            {
                Label_GemUnEquip_Price.color = new Color32(246, 191, 40, 255);
            }
        }
        else
        {
            Spr_GemUnEquip_GemImage.spriteName = string.Empty;
            Label_GemUnEquip_GemName.text = string.Empty;
            Label_GemUnEquip_Price.text = string.Empty;
        }
    }

    /// <summary>
    /// Sends the unequip request only for a valid stored gem. If the player's cash is short, or
    /// GetRemainItem reports less than 1, it closes the window and opens the cash shop or the
    /// storehouse view instead.
    /// </summary>
    public void DoGemUnEquip( )
    {
        if(_HeroManageSelectView != null && SelectUnEquipItemIndex > 0)
        {
            // Cash is checked before storage space, so a player short of both is sent to the cash
            // shop first.
            if(TableManager.GetItemBase(SelectUnEquipItemIndex).HeroReleaseNeedCash > UserDataManager.Instance.GetCash())
            {
                CloseGemUnEquipWindow();
                TownMaster.Instance.TownMainView.OpenGoCashShop();
                return;
            }
            else if(UserDataManager.Instance.GetRemainItem() < 1)
            {
                // On success the gem goes back into the storehouse list, so with GetRemainItem
                // below 1 the storehouse view opens instead of a request being sent.
                CloseGemUnEquipWindow();
                TownMaster.Instance.TownMainView.OpenGoStoreHouse();
                return;
            }

            // The slot comes from the gem slot view's SelectSlot, not from this class's SelectSlot
            // field.
            ReqHeroGemUnEquip(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey, _HeroManageGemSlotView.SelectSlot);
        }
    }

    /// <summary>
    /// Does nothing if no unequip window is assigned.
    /// </summary>
    public void OpenGemUnEquipWindow( )
    {
        if(Obj_GemUnEquip_Window != null)
        {
            Obj_GemUnEquip_Window.SetActive(true);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGemUnEquipWindow");
        }
    }

    public void CloseGemUnEquipWindow( )
    {
        if(Obj_GemUnEquip_Window != null)
        {
            Obj_GemUnEquip_Window.SetActive(false);
        }
    }

    /// <summary>
    /// Asks the server to unlock a gem slot. Unlike the equip request, it has no in-flight guard,
    /// so repeated taps can send repeated requests.
    /// </summary>
    public void ReqHeroGemSlotUnLock( long HeroDBKey, byte SlotIndex )
    {
        // AsyncProcess receives all three callbacks. The send callback is handed recv_proc and
        // passes it to Send, so the server's reply arrives in RecvCallProcess.
        AsyncSocketBase.Send_Process SendCallProcess = null;
        AsyncSocketBase.Recv_Process RecvCallProcess = null;
        AsyncSocketBase.Error_Process ErrorCallProcess = null;

        SendCallProcess = new AsyncSocketBase.Send_Process(delegate ( AsyncSocketBase.Recv_Process recv_proc )
        {
            CGS_HERO_UNLOCK_GEM_REQ msg = CGS_HERO_UNLOCK_GEM_REQ.CreateInstance();
            msg.m_nHeroIdentity = HeroDBKey;
            msg.m_bySlotIndex = SlotIndex;

            AsyncSocket.Instance.Send(msg, recv_proc);
        });

        RecvCallProcess = new AsyncSocketBase.Recv_Process(( object protocol ) =>
        {
            ReaL.Protocol Protocol = (ReaL.Protocol)protocol;

            // Replies are matched by their repository id string, and only the unlock ACK and NAK
            // are handled here.
            if(Protocol.repository_id() == "WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_ACK")
            {
                GSC_HERO_UNLOCK_GEM_ACK _Protocol = Protocol as GSC_HERO_UNLOCK_GEM_ACK;

                TownMaster.Instance.TownMenuView.UserDataSetting();

                // Marks the slot opened in UserDataManager and in every hall-of-hero copy of the
                // hero, using the slot index the server returned.
                UserDataManager.Instance.OpenMyHeroGemSlot(HeroDBKey, _Protocol.m_bySlotIndex);

                foreach(HallOfHeroListItemView Hero in TownMaster.Instance._HeroManageViewController.List_HallOfHeroView)
                {
                    if(Hero.HeroInfo.m_nUnitDBKey == HeroDBKey)
                    {
                        Hero.HeroInfo.m_kGemSlotList.elementVector[_Protocol.m_bySlotIndex].m_byOpened = 1;
                    }
                }
                // BaseHeroInfo is updated as well, because SettingView and the info view read it
                // rather than the hall-of-hero copies.
                _HeroManageSelectView.BaseHeroInfo.m_kGemSlotList.elementVector[_Protocol.m_bySlotIndex].m_byOpened = 1;

                SettingView(_HeroManageSelectView.BaseHeroInfo);

                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001067));

                if(_HeroManageSelectView._HeroManageInfoView != null)
                {
                    _HeroManageSelectView._HeroManageInfoView.SettingHeroGemState(_HeroManageSelectView.BaseHeroInfo);
                }

                CloseReleaseGemSlotNotice();
            }
            // On a NAK, the server's error code is passed to the town's error handler; the local
            // data is left unchanged.
            if(Protocol.repository_id() == "WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_NAK")
            {
                GSC_HERO_UNLOCK_GEM_NAK _Protocol = Protocol as GSC_HERO_UNLOCK_GEM_NAK;

                if(TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(_Protocol.m_wErrorCode, "WD_ProtocolTown");
                }
            }
        });


        // Socket errors are ignored here.
        ErrorCallProcess = new AsyncSocketBase.Error_Process(( System.Exception error ) =>
        {
        });

        AsyncSocket.Instance.AsyncProcess(SendCallProcess, RecvCallProcess, ErrorCallProcess);
    }

    /// <summary>
    /// Sends the equip request. On an ACK it updates gold, the storehouse, every copy of the hero
    /// and the logs, then redraws.
    /// </summary>
    public void ReqHeroGemSlotSetting( long HeroDBKey, byte SlotIndex, int ItemIndex )
    {
        // Drops the call while an earlier equip request is still waiting for its reply.
        if(IsServerRequest)
            return;

        if(UserDataManager.Instance.Existed == 1)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));

            return;
        }

        AsyncSocketBase.Send_Process SendCallProcess = null;
        AsyncSocketBase.Recv_Process RecvCallProcess = null;
        AsyncSocketBase.Error_Process ErrorCallProcess = null;

        SendCallProcess = new AsyncSocketBase.Send_Process(delegate ( AsyncSocketBase.Recv_Process recv_proc )
        {
            CGS_HERO_EQUIP_GEM_REQ msg = CGS_HERO_EQUIP_GEM_REQ.CreateInstance();
            msg.m_nHeroIdentity = HeroDBKey;
            msg.m_bySlotIndex = SlotIndex;
            msg.m_nItemIndex = ItemIndex;

            AsyncSocket.Instance.Send(msg, recv_proc);
            // The flag is set only after Send, inside the send callback; every reply path below
            // and the error callback clear it.
            IsServerRequest = true;
        });
        RecvCallProcess = new AsyncSocketBase.Recv_Process(( object protocol ) =>
        {
            ReaL.Protocol Protocol = (ReaL.Protocol)protocol;

            if(Protocol.repository_id() == "WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK")
            {
                GSC_HERO_EQUIP_GEM_ACK _Protocol = Protocol as GSC_HERO_EQUIP_GEM_ACK;

                // The flag is cleared first, so a new equip request is allowed again even while
                // the rest of this handler runs.
                IsServerRequest = false;

                if(AudioClip_GemEquip != null)
                {
                    SoundEffectModule.PlayEffect(AudioClip_GemEquip);
                }

                // The user data is captured before the server's gold total is applied, so that
                // AssetVariance can log the change.
                UserDataInfo BeforeUserData = UserDataManager.Instance.GetUserData();
                UserDataManager.Instance.SetGold(_Protocol.m_nTotalGold, false);
                string LogDesc = "HeroDBKey[" + HeroDBKey.ToString() + "]";
                PjwdLogUtility.AssetVariance(BeforeUserData, NFreeLogAsset.AssetVarianceType.Hero_EquipGem, LogDesc);

                if(GlobalData.Instance.IsTutorialPlaying)
                {
                    MainTutorial.Instance.OnHeroEquipGem(HeroDBKey, SlotIndex, ItemIndex);
                }


                TownMaster.Instance.TownMenuView.UserDataSetting();

                IsEquipMode = false;
                // Removes one of the equipped gem from the storehouse, then rebuilds and re-sorts
                // the list, which also resets SelectItemIndex to 0.
                UserDataManager.Instance.DeleteMyStoreHouseItemListWithCount(ItemIndex, 1);
                SettingGemList(UserDataManager.Instance.MyStoreHouseItemList);
                SetNowSortType();

                HeroInfo NowInfo = UserDataManager.Instance.GetHeroInfoByDBKey(HeroDBKey);

                if(NowInfo != null)
                {
                    if(NowInfo.m_nUnitDBKey == HeroDBKey)
                    {
                        // Records the old gem index only for the slot that changed and 0 for the
                        // others. For example, equipping into slot 1 over gem 40 gives [0, 40, 0].
                        int[] BeforeGemIndex = new int[3];

                        for(int j = 0; j < 3; j++)
                        {
                            if(j == _Protocol.m_kGemSlotInfo.m_nSlotIndex)
                            {
                                BeforeGemIndex[j] = NowInfo.m_kGemSlotList.elementVector[j].m_nGemIndex;
                            }
                            else
                            {
                                BeforeGemIndex[j] = 0;
                            }
                        }

                        // Replaces the slot by list position with the server's slot info; the slot
                        // index is used as the position.
                        NowInfo.m_kGemSlotList.elementVector[_Protocol.m_kGemSlotInfo.m_nSlotIndex] = _Protocol.m_kGemSlotInfo;

                        HeroInfo LogHeroInfo = UserDataManager.Instance.GetHeroInfoByDBKey(HeroDBKey);

                        // Reports one gem equip for the hero's unit index to the quest checks.
                        QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_GEM_EQUIPMENT_HERO_AMOUNT, NowInfo.m_nUnitIndex, 1);

                        int GemIndex_Slot0 = 0;
                        int GemIndex_Slot1 = 0;
                        int GemIndex_Slot2 = 0;

                        // Reads the gem index of each of the first three slots after the update,
                        // to log as the new state beside the old one.
                        for(int i = 0; i < NowInfo.m_kGemSlotList.elementVector.Count; i++)
                        {
                            GemSlotInfo gsi = NowInfo.m_kGemSlotList.elementVector[i];

                            if(i == 0)
                            {
                                GemIndex_Slot0 = gsi.m_nGemIndex;
                            }
                            else if(i == 1)
                            {
                                GemIndex_Slot1 = gsi.m_nGemIndex;
                            }
                            else if(i == 2)
                            {
                                GemIndex_Slot2 = gsi.m_nGemIndex;
                            }
                        }

                        PjwdLogUtility.Hero_EquipGem(
                            TableManager.GetItemBase(_Protocol.m_kGemSlotInfo.m_nItemIndex).HeroEquipNeedGold,
                            0,
                            0,
                            0,
                            LogHeroInfo.m_nUnitIndex,
                            LogHeroInfo.m_nUnitDBKey,
                            GemIndex_Slot0,
                            BeforeGemIndex[0], //Before_GemIndex1,
                            GemIndex_Slot1,
                            BeforeGemIndex[1], //Before_GemIndex2,
                            GemIndex_Slot2,
                            BeforeGemIndex[2] //Before_GemIndex3
                            );
                    }
                }

                // Writes the server's slot info into each hall-of-hero copy of the hero, redraws
                // the view and the info view from it, and logs the equip again for that entry.
                foreach(HallOfHeroListItemView Hero in TownMaster.Instance._HeroManageViewController.List_HallOfHeroView)
                {
                    if(Hero.HeroInfo.m_nUnitDBKey == HeroDBKey)
                    {
                        Hero.HeroInfo.m_kGemSlotList.elementVector[_Protocol.m_kGemSlotInfo.m_nSlotIndex] = _Protocol.m_kGemSlotInfo;
                        _HeroManageSelectView.BaseHeroInfo.m_kGemSlotList.elementVector[_Protocol.m_kGemSlotInfo.m_nSlotIndex] = _Protocol.m_kGemSlotInfo;
                        SettingView(Hero.HeroInfo);
                        _HeroManageSelectView._HeroManageInfoView.SettingHeroGemState(Hero.HeroInfo);

                        HeroInfo _mHero = UserDataManager.Instance.GetHeroInfoByDBKey(HeroDBKey);

                        int GemIndex_Slot0 = 0;
                        int GemIndex_Slot1 = 0;
                        int GemIndex_Slot2 = 0;

                        int[] tmpItemIndex = new int[3];

                        for(int j = 0; j < 3; j++)
                        {
                            if(j == _Protocol.m_kGemSlotInfo.m_nSlotIndex)
                            {
                                tmpItemIndex[j] = _mHero.m_kGemSlotList.elementVector[j].m_nGemIndex;
                            }
                            else
                            {
                                tmpItemIndex[j] = 0;
                            }
                        }

                        for(int i = 0; i < Hero.HeroInfo.m_kGemSlotList.elementVector.Count; i++)
                        {
                            GemSlotInfo gsi = Hero.HeroInfo.m_kGemSlotList.elementVector[i];

                            if(i == 0)
                            {
                                GemIndex_Slot0 = gsi.m_nGemIndex;
                            }
                            else if(i == 1)
                            {
                                GemIndex_Slot1 = gsi.m_nGemIndex;
                            }
                            else if(i == 2)
                            {
                                GemIndex_Slot2 = gsi.m_nGemIndex;
                            }
                        }

                        PjwdLogUtility.Hero_EquipGem(
                            TableManager.GetItemBase(_Protocol.m_kGemSlotInfo.m_nItemIndex).HeroEquipNeedGold,
                            0,
                            0,
                            0,
                            _mHero.m_nUnitIndex,
                            _mHero.m_nUnitDBKey,
                            GemIndex_Slot0,
                            tmpItemIndex[0],  //Before_GemIndex1,
                            GemIndex_Slot1,
                            tmpItemIndex[1],  //Before_GemIndex2,
                            GemIndex_Slot2,
                            tmpItemIndex[2]  //Before_GemIndex3
                            );
                    }
                }

                // BaseHeroInfo gets the same slot info and a final redraw, so the view ends on the
                // base hero even when no hall-of-hero entry matched.
                _HeroManageSelectView.BaseHeroInfo.m_kGemSlotList.elementVector[_Protocol.m_kGemSlotInfo.m_nSlotIndex] = _Protocol.m_kGemSlotInfo;
                SettingView(_HeroManageSelectView.BaseHeroInfo);

                _HeroManageSelectView._HeroManageInfoView.SettingHeroGemState(_HeroManageSelectView.BaseHeroInfo);

                _HeroManageSelectView._HeroManageInfoView.SettingHeroState(_HeroManageSelectView.BaseHeroInfo);

                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001070));

                CloseSettingGemNotice();
            }
            // On a NAK, only the in-flight flag is cleared and the error code is reported.
            if(Protocol.repository_id() == "WD_ProtocolTown.GSC_HERO_EQUIP_GEM_NAK")
            {
                IsServerRequest = false;

                GSC_HERO_EQUIP_GEM_NAK _Protocol = Protocol as GSC_HERO_EQUIP_GEM_NAK;

                if(TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(_Protocol.m_wErrorCode, "WD_ProtocolTown");
                }
            }
        });
        // Socket errors clear the flag so that a later tap can retry.
        ErrorCallProcess = new AsyncSocketBase.Error_Process(( System.Exception error ) =>
        {
            IsServerRequest = false;
        });

        AsyncSocket.Instance.AsyncProcess(SendCallProcess, RecvCallProcess, ErrorCallProcess);
    }

    /// <summary>
    /// Sends the unequip request. On an ACK it applies the server's cash total, returns the gem to
    /// the storehouse, marks the slot empty and redraws.
    /// </summary>
    public void ReqHeroGemUnEquip( long HeroDBKey, byte SlotIndex )
    {
        AsyncSocketBase.Send_Process SendCallProcess = null;
        AsyncSocketBase.Recv_Process RecvCallProcess = null;
        AsyncSocketBase.Error_Process ErrorCallProcess = null;

        SendCallProcess = new AsyncSocketBase.Send_Process(delegate ( AsyncSocketBase.Recv_Process recv_proc )
        {
            CGS_HERO_UNEQUIP_GEM_REQ msg = CGS_HERO_UNEQUIP_GEM_REQ.CreateInstance();
            msg.m_nHeroIdentity = HeroDBKey;
            msg.m_bySlotIndex = SlotIndex;

            AsyncSocket.Instance.Send(msg, recv_proc);
        });
        RecvCallProcess = new AsyncSocketBase.Recv_Process(( object protocol ) =>
        {
            ReaL.Protocol Protocol = (ReaL.Protocol)protocol;

            if(Protocol.repository_id() == "WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_ACK")
            {
                GSC_HERO_UNEQUIP_GEM_ACK _Protocol = Protocol as GSC_HERO_UNEQUIP_GEM_ACK;

                // The user data is captured before the cash total is applied, so that
                // AssetVariance logs the difference.
                UserDataInfo BeforeUserData = UserDataManager.Instance.GetUserData();
                UserDataManager.Instance.SetCash(_Protocol.m_nTotalCashPoint, false);
                string LogDesc = "HeroDBKey[" + HeroDBKey.ToString() + "]";
                PjwdLogUtility.AssetVariance(BeforeUserData, NFreeLogAsset.AssetVarianceType.Hero_UnEquipGem, LogDesc);

                TownMaster.Instance.TownMenuView.UserDataSetting();
                // Returns the gem recorded by SettingGemUnEquipWindow, so that window must have
                // been set up for this same slot.
                UserDataManager.Instance.AddMyStoreHouseItemList(SelectUnEquipItemIndex, 1);
                SettingGemList(UserDataManager.Instance.MyStoreHouseItemList);
                SetNowSortType();

                // Replacement slot info marking the slot empty with gem index -1. Its other fields
                // keep their defaults, but the slot stays opened.
                GemSlotInfo _GemSlotInfo = new GemSlotInfo();
                _GemSlotInfo.m_nSlotIndex = SlotIndex;
                _GemSlotInfo.m_byOpened = 1;
                _GemSlotInfo.m_nGemIndex = -1;

                HeroInfo _Hero = UserDataManager.Instance.GetHeroInfoByDBKey(HeroDBKey);
                if(_Hero != null)
                {
                    int Before_GemIndex0 = 0;
                    int Before_Gem_Index1 = 0;
                    int Before_Gem_Index2 = 0;

                    // Records the removed gem index only for the emptied slot; the other two
                    // values are logged as 0.
                    if(SlotIndex == 0)
                    {
                        Before_GemIndex0 = _Hero.m_kGemSlotList.elementVector[0].m_nGemIndex;
                    }
                    else if(SlotIndex == 1)
                    {
                        Before_Gem_Index1 = _Hero.m_kGemSlotList.elementVector[1].m_nGemIndex;
                    }
                    else if(SlotIndex == 2)
                    {
                        Before_Gem_Index2 = _Hero.m_kGemSlotList.elementVector[2].m_nGemIndex;
                    }


                    // Treats SlotIndex as the list position when replacing the slot with the empty
                    // one.
                    _Hero.m_kGemSlotList.elementVector[SlotIndex] = _GemSlotInfo;

                    // The removal log reads the release cost from the table entry of the gem that
                    // was taken out.
                    PjwdLogUtility.Hero_RemoveGem(0, 0, TableManager.GetItemBase(SelectUnEquipItemIndex).HeroReleaseNeedCash,
                        _Hero.m_nUnitIndex, _Hero.m_nUnitDBKey, Before_GemIndex0, Before_Gem_Index1, Before_Gem_Index2);
                }

                // BaseHeroInfo gets the same empty slot; the hall-of-hero copies are not updated
                // in this handler.
                _HeroManageSelectView.BaseHeroInfo.m_kGemSlotList.elementVector[SlotIndex] = _GemSlotInfo;
                SettingView(_HeroManageSelectView.BaseHeroInfo);

                _HeroManageSelectView._HeroManageInfoView.SettingHeroGemState(_HeroManageSelectView.BaseHeroInfo);

                _HeroManageSelectView._HeroManageInfoView.SettingHeroState(_HeroManageSelectView.BaseHeroInfo);

                // Closes the window through the select view's reference to the gem setting view.
                _HeroManageSelectView._HeroManageGemSettingView.CloseGemUnEquipWindow();
            }
            // On a NAK, the error code goes to the town's error handler and nothing local changes.
            if(Protocol.repository_id() == "WD_ProtocolTown.GSC_HERO_UNEQUIP_GEM_NAK")
            {
                GSC_HERO_UNEQUIP_GEM_NAK _Protocol = Protocol as GSC_HERO_UNEQUIP_GEM_NAK;

                if(TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(_Protocol.m_wErrorCode, "WD_ProtocolTown");
                }
            }
        });
        // Socket errors are ignored here.
        ErrorCallProcess = new AsyncSocketBase.Error_Process(( System.Exception error ) =>
        {
        });

        AsyncSocket.Instance.AsyncProcess(SendCallProcess, RecvCallProcess, ErrorCallProcess);
    }
}
