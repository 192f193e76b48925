/*
 * Runs an NGUI cash-shop screen that sells heroes, crystals, gems, resources, shields and stage
 * keys. The first UIOn builds the MenuCashShop panel, or reuses an assigned one, and fills each
 * tab's UIGrid with one ZenShopBtnView per shop-table row. Each row's buttons send their clicks to
 * this controller. A Buy* handler finds the row view two transforms above the clicked button,
 * checks balances and caps, fills the shared buy panel and opens the accept window. It also sets
 * Msg_BuyRequest.functionName to the *Accept method for that kind of purchase. Accept methods
 * either start a store purchase through the IAP helper or call a Req* method, which sends one
 * socket request, updates user data on the ACK and recolors every price through UpdateViewList.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using TBL;
using ReaL;
using PathologicalGames;
using ReaL.Utility;
using Tapjoy.Unity;

using WD_ProtocolShop;
using NLibCs.Net;

using NLOHAPI;

/// <summary>
/// Acts as a scene singleton through the static Instance field. Nearly every member dereferences
/// menuCashShop, so InitFirstLoading must have run (through UIOn or OnSelectShopCategory) before
/// buttons, result views or Req* handlers touch the panel.
/// </summary>
public class CashShopViewController : GameViewController
{

    /// <summary>
    /// The integer values double as indexes into menuCashShop.ShopScrollViews, Taps and
    /// TapControllerViews. ForceSelectCategory and OnSelectShopCategory compare the loop index to a
    /// cast TabType, so the enum order must match the order of the panel's arrays. Tab_StageKey is
    /// the largest value, and TapInit treats anything above it as out of range.
    /// </summary>
    public enum TabType
    {
        Tab_Pakage = 0, Tab_Hero, Tab_Crystal, Tab_Gem, Tab_Resource, Tab_Shield, Tab_StageKey
    }

    public GameObject Obj_This;
    public UICamera ShopMainCamera;
    public GameObject TopParent;
    public TweenOrthoSize EffectTween;

    /// <summary>
    /// Each prefab is instantiated once per table row by the matching SettingItemPrefab_* method.
    /// The stage-key tab receives rows built from three prefabs: EStone, Gacha and StageKey.
    /// </summary>
    public GameObject Cash_PackageListItemPrefab;
    public GameObject Cash_HeroListItemPrefab;
    public GameObject Cash_CashListItemPrefab;
    public GameObject Cash_JewelListItemPrefab;
    public GameObject Cash_ResourceListItemPrefab;
    public GameObject Cash_ShieldListItemPrefab;
    public GameObject Cash_StageKeyListItemPrefab;
    public GameObject Cash_EStoneListItemPrefab;
    public GameObject Cash_GachaListItemPrefab;

    /// <summary>
    /// These lists keep the row views created for each tab, so the Update*ShopList methods can
    /// recolor prices after a balance change without rebuilding the grids. InitShopItemtList clears
    /// them before refilling. List_StageKeyShop gathers evolution, gacha-box and ticket rows
    /// together.
    /// </summary>
    public List<ZenShopBtnView> List_PackageShop;
    public List<ZenShopBtnView> List_HeroShop;
    public List<ZenShopBtnView> List_CashShop;
    public List<ZenShopBtnView> List_JewelShop;
    public List<ZenShopBtnView> List_ResourceShop;
    public List<ZenShopBtnView> List_ShieldShop;
    public List<ZenShopBtnView> List_StageKeyShop;

    /// <summary>
    /// Holds the GameObjects of the resource rows. They are destroyed and the list is emptied
    /// before InitShopItemtList adds a new set.
    /// </summary>
    List<GameObject> ResourceItemList = new List<GameObject>();

    /// <summary>
    /// Remembers the last tab selected. OnSelectShopCategory writes it, and TapInit reads it to
    /// decide which tab checkbox starts checked and which tab to show when no tab was requested.
    /// </summary>
    public int mPrevTabIndex = 1;
    /// <summary>
    /// Only this tab index is put on the GUI layer by TapInit's first loop. ForceSelectCategory
    /// then sets the final visible tab.
    /// </summary>
    public int DefaultTapIndex = 1;

    /// <summary>
    /// Holds the 3D hero model shown in the get-hero window. Set3DHeroObjForUI receives it by ref
    /// so it can replace the instance, and ClearGetHeroWindow passes it to Clear3DHeroObjForUI.
    /// </summary>
    private GameObject HeroPrefab_Inst = null;

    /// <summary>
    /// Popup opened in place of a notice whenever a crystal price exceeds the player's crystals;
    /// CloseGoCashShop hides it.
    /// </summary>
    public GameObject Obj_GoCashShop;
    

    /// <summary>
    /// Guard for the socket requests. Each Req* method returns at once while it is true. It is set
    /// true when a send delegate runs and set false on the ACK, on the NAK and in the error
    /// delegate.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public bool IsNetworkReq = false;

    /// <summary>
    /// Set to true at the end of InitFirstLoading's setup, so every later call returns at once and
    /// the grids are built only once per controller.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public bool FirstLoading = false;

    public GameObject menuRootObject;
    /// <summary>
    /// The MenuCashShop component on TopParent, which holds every widget this controller drives. It
    /// stays null until InitFirstLoading has run.
    /// </summary>
    private MenuCashShop menuCashShop;
    /// <summary>
    /// True between UIOn and UIOff. OnSelectShopCategory reads it, so pending store transactions
    /// are processed and the empty-package placeholder is shown only while the shop is on screen.
    /// </summary>
    private bool IsUIOn = false;
    /// <summary>
    /// Drag state for the cancel-guide label. ScrollCancelGuide sets it and Update clears it when
    /// the pointer button is released.
    /// </summary>
    private bool IsScrollCancelGuide = false;
    /// <summary>
    /// Supplies the ShopIndex for ReqBuyPackageItem, and also the index written to that request's
    /// log entry. That request does nothing while it is null.
    /// </summary>
    protected ZenShopBtnView SelectZenShopBtnView;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other objects reach the live controller and see
    /// null after it is gone.
    /// </summary>
    public static CashShopViewController Instance = null;

    /// <summary>
    /// Last pointer position during a cancel-guide drag; Update measures each frame's movement from
    /// it.
    /// </summary>
    private Vector3 BeginPos = Vector3.zero;
    private Vector3 EndPos = Vector3.zero;

    // mono method
    void Awake()
    {
        // Assigned in Awake, so other objects can reach the controller from their own Start
        // methods.
        Instance = this;
        Obj_This = base.gameObject;
    }
    // Use this for initialization
    void Start()
    {
    	// Registers onCompleteShowUnityAds as the ad-completion callback. BuyFreeGachaBoxAccept
    	// also passes the same method to ShowRewardsUnityAds.
    	AdsRewardManager.Instance.mCallback = new AdsRewardManager.OnCompleteShowUnityAds(onCompleteShowUnityAds);
        // Starts with no request in flight and the back button enabled.
        IsNetworkReq = false;
        if (BackButtonManager.Instance != null){
            BackButtonManager.Instance.PauseUseBackbutton = false;
        }
    }

    /// <summary>
    /// One-time setup, guarded by FirstLoading. The order matters: the panel must exist before
    /// menuCashShop is read, popups are closed before the rows are built, tabs are set after the
    /// grids are filled, and the panel is hidden again at the end because UIOn re-activates it
    /// right after.
    /// </summary>
    void InitFirstLoading()
    {
        if (FirstLoading == true)
            return;
        
        // An inspector-assigned TopParent is reused; otherwise the MenuCashShop prefab is loaded
        // from the bundle.
        if(TopParent != null)
        {
            TopParent.SetActive(true);
        }
        else
        {
            // The new panel is parented under menuRootObject with zero local position and unit
            // scale, so it is laid out in the menu root's space whatever its world transform was.
            TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuCashShop")) as GameObject;
            TopParent.transform.name = "MenuCashShop";

            TopParent.transform.parent = menuRootObject.transform;
            TopParent.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            TopParent.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            TopParent.SetActive(true);
        }

        // Everything below reads menuCashShop, so the prefab or the assigned TopParent must carry
        // a MenuCashShop component.
        menuCashShop = this.TopParent.GetComponent<MenuCashShop>();

        // Closes the accept, get-goods and warning windows first, so the panel opens with no
        // popups left active.
        this.CloseBuyAcceptWindow();
        this.CloseGetGoodsWindow();

        this.CloseBuyWarnningWindow();


        // The grids are built before TapInit selects and checks a tab.
        this.InitShopItemtList();
        this.TapInit();


        // The SDK manager calls these delegates when a store purchase closes its processing state,
        // returns a result code, or must show the not-admitted popup. OnDestroy clears all three.
        SolriTroSDKManager.Instance.onBuyCloseProcessing = this.OnBuyProcessingClose;
        SolriTroSDKManager.Instance.onBuyResult = this.OnBuyResult;
		SolriTroSDKManager.Instance.showNoAdmitPopup = this.ShowCashShopNoAdmitPopup;

        // The flag is set before the guide images are requested. A second call, for example from
        // OnSelectShopCategory, then returns early instead of rebuilding the grids.
        FirstLoading = true;

        // Starts the package guide image downloads; each image is requested only until it has
        // loaded once.
        LoadBuyGuide();


        // Hidden here because callers that only need the panel built, such as
        // OnSelectShopCategory, should not make it visible; UIOn shows it again itself.
        if (TopParent != null)
        {
            TopParent.SetActive(false);
        }
    }

    /// <summary>
    /// Drops the singleton and unhooks the SDK callbacks, so the SDK manager cannot call into a
    /// destroyed controller.
    /// </summary>
    void OnDestroy()
    {
        Instance = null;

        // The callbacks are cleared only when the SDK manager exists.
        if (SolriTroSDKManager.mInstance != null)
        {
            SolriTroSDKManager.Instance.onBuyCloseProcessing = null;
            SolriTroSDKManager.Instance.onBuyResult = null;
			SolriTroSDKManager.Instance.showNoAdmitPopup = null;
        }

    }

    #region Control

    /// <summary>
    /// Picks the starting tab. During the tutorial it forces the hero tab. It then sets each tab's
    /// layer and checkbox, and finally calls ForceSelectCategory with the tab requested through
    /// GlobalData.GlobalTempValue, which overrides the layers and checks set in the loop.
    /// </summary>
    void TapInit()
    {

        // Both the remembered tab and the requested tab become Tab_Hero, so the tutorial always
        // lands on the hero rows.
        if (GlobalData.Instance.IsTutorialPlaying){
            this.mPrevTabIndex = (int)CashShopViewController.TabType.Tab_Hero;
            GlobalData.Instance.GlobalTempValue = (int)CashShopViewController.TabType.Tab_Hero;
        }

        // Only DefaultTapIndex goes on the GUI layer here. The tab equal to mPrevTabIndex is
        // checked (its UICheckbox only when present), and every other tab is unchecked.
        for (int i = 0; i < menuCashShop.ShopScrollViews.Length; i++)
        {
            GameObject ShopView = menuCashShop.ShopScrollViews[i];
            NGUITools.SetLayer(ShopView, LayerMask.NameToLayer(i == DefaultTapIndex ? "GUI" : "Hide"));

            if (this.mPrevTabIndex == i)
            {
                if (menuCashShop.Taps[i] != null){
                    menuCashShop.Taps[i].isChecked = true;
                }
                menuCashShop.TapControllerViews[i].Checked();
            }
            else
            {
                menuCashShop.TapControllerViews[i].DisCheck();
            }
        }

        // GlobalTempValue carries a tab request from elsewhere. Tab_Pakage (0) means no specific
        // request and falls back to the remembered tab; values above Tab_StageKey (6) fall back to
        // the package tab. Examples: 3 shows Tab_Gem; 0 with mPrevTabIndex 2 shows Tab_Crystal; 9
        // shows Tab_Pakage and resets mPrevTabIndex to 0.
        int ShopID = GlobalData.Instance.GlobalTempValue;

        if (ShopID == (int)CashShopViewController.TabType.Tab_Pakage){
            ShopID = this.mPrevTabIndex;
        }
        else if (ShopID > (int)CashShopViewController.TabType.Tab_StageKey ){
            ShopID = (int)CashShopViewController.TabType.Tab_Pakage;
            this.mPrevTabIndex = (int)CashShopViewController.TabType.Tab_Pakage;
        }

        // Makes the final tab visible and checked; this overrides the layers and checks set by the
        // loop above.
        ForceSelectCategory(ShopID);
    }

    /// <summary>
    /// Returns the screen to a neutral state: every tab view is moved to the Hide layer and the
    /// popups are closed. UIOn calls this just before TapInit, which reveals the chosen tab again.
    /// </summary>
    void ViewInit()
    {
        this.InvokeCloseAllWindow();
        this.CloseBuyAcceptWindow();
        this.CloseGetGoodsWindow();
        // Cancels the town build bar and restores the selected building, so town building state
        // does not stay active behind the shop.
        TownMaster.Instance.TownMainView.InvokeBuildBarCancelButton(null);
        TownMaster.Instance.SelectBuildingRecover();
        this.CloseGoCashShop();

        // Closes the ten-hero result view if it is still open from an earlier purchase.
        if (menuCashShop != null && menuCashShop._GetHeroesControllerView_Special_10 != null) {
            menuCashShop._GetHeroesControllerView_Special_10.CloseUI();
        }
    }

    /// <summary>
    /// Shows the shop. InitFirstLoading must run first because later steps use menuCashShop.
    /// UpdateViewList recolors prices for the current balances, ViewInit hides every tab, and
    /// TapInit then reveals and checks the chosen tab.
    /// </summary>
    public override void UIOn()
    {
        IsUIOn = true;
        // Does nothing after the first call, which built the panel and left it hidden.
        InitFirstLoading();

        // Re-activates the panel that InitFirstLoading hid.
        if (TopParent != null){
            TopParent.SetActive(true);
        }
        
        // Re-shows the hero grid, which the hero purchase flow hides while its result views are
        // shown.
        if (menuCashShop.Category_Hero != null){
            menuCashShop.Category_Hero.gameObject.SetActive(true);
        }
        // Refreshes the base menu's user data, sets its building-name label from the ETC string
        // table and shows the base menu.
        BaseInitUSerDataSetting();
        SetBaseMenuBuildingName(TableManager.GetETCString(350001220));
        this.OnBaseMenu(true);

        CloseGetGemWindow ();

        // Recolors prices for the balances at the moment the shop is opened.
        this.UpdateViewList();
        this.ViewInit();
        TapInit();


        if (!GlobalData.Instance.IsShopFirstOpen)
        {
            GlobalData.Instance.IsShopFirstOpen = true;
        }
        // Hides the purchase-processing overlay, in case an earlier store purchase left it active.
        menuCashShop.CashBuyProcessingObj.SetActive(false);

        // Marks the view as showing and turns on the shop camera.
        IsViewing = true;
        SetCameraActive(true);

         
        if (menuCashShop != null)
        {
            menuCashShop.Obj_BuyCashResult.Hide();
        }

        // Shows or hides the free-gacha indicator depending on whether the free gacha is available
        // now.
        if (ContentsManager.Instance != null) {
            if (ContentsManager.Instance.IsNowFreeGacha()) {
                OnFreeGachaOK();
            } else {
                OffFreeGachaOK();
            }
        }

        // Shows the town's cash-shop background image while the shop is open; UIOff hides it
        // again.
        if (TownMaster.Instance != null) {
            TownMaster.Instance.Obj_CashShopBackImage.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the shop camera's GameObject, or null when no UICamera is assigned.
    /// </summary>
    protected override GameObject GetUICamera(){
        if (ShopMainCamera == null){
            return null;
        }
        return ShopMainCamera.gameObject;
    }

    /// <summary>
    /// Hides the shop panel, turns off its camera and base menu, and discards any hero models
    /// preloaded for the ten-hero result view.
    /// </summary>
    public override void UIOff()
    {
        IsUIOn = false;

        if (TopParent != null)
        {
            TopParent.SetActive(false);
        }

        // Mirrors UIOn: marks the view as not showing and turns off the shop camera.
        IsViewing = false;
        SetCameraActive(false);
        OffBaseMenu(true);

        // Hero models preloaded for the ten-hero result view are destroyed and their list emptied,
        // so they are not kept after the shop closes.
        if (menuCashShop._GetHeroesControllerView_Special_10.TempHeroHouseParent != null) {
            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // the loop and every child is reached.
            for (int i=0; i<menuCashShop._GetHeroesControllerView_Special_10.TempHeroHouseParent.childCount; i++) {
                Destroy(menuCashShop._GetHeroesControllerView_Special_10.TempHeroHouseParent.GetChild(i).gameObject);
            }
            menuCashShop._GetHeroesControllerView_Special_10.List_TempHeroHouse.Clear();
        }

        if (menuCashShop != null){
            menuCashShop.CashBuyProcessingObj.SetActive(false);
        }

        // Hides the town's cash-shop background image that UIOn showed.
        if (TownMaster.Instance != null) {
            TownMaster.Instance.Obj_CashShopBackImage.SetActive(false);
        }
    }

    /// <summary>
    /// While a cancel-guide drag is active, scrolls the guide label each frame by the vertical
    /// pointer movement since the last frame. Releasing the button ends the drag.
    /// </summary>
    void Update()
    {
        if (IsScrollCancelGuide == true) {
            if (Input.GetButton("Fire1")) {
                // The movement is the previous y minus the current y, scaled by 0.01. Example:
                // BeginPos.y 300 and pointer y 350 give -50, so OnScroll2 receives -0.5. BeginPos
                // is then moved to the current position.
                float fMove = BeginPos.y - Input.mousePosition.y;
                menuCashShop.Label_CancelGuideContent.OnScroll2(fMove*0.01f);
                BeginPos = Input.mousePosition;
            } else {
                // Releasing the button stops the drag; a new drag needs another ScrollCancelGuide
                // call.
                IsScrollCancelGuide = false;
            }
        }
    }

    /// <summary>
    /// Starts a cancel-guide drag. It records the current pointer position so the first frame's
    /// movement is measured from the press.
    /// </summary>
    public void ScrollCancelGuide() {
        IsScrollCancelGuide = true;
        BeginPos = Input.mousePosition;
    }

    #endregion

    #region Item Control

    /// <summary>
    /// Rebuilds every tab grid from the shop tables. It destroys each scroll view's existing grid
    /// children, clears the row lists, then calls the SettingItemPrefab_* method for every row of
    /// each table. In-app crystal rows also get their displayed price from the IAP helper.
    /// </summary>
    void InitShopItemtList()
    {
        // Scroll views without a UIGrid child are skipped.
        for (int i = 0; i < menuCashShop.ShopScrollViews.Length; i++){
            if (menuCashShop.ShopScrollViews[i].GetComponentInChildren<UIGrid>() == null)
                continue;

            // Destroy is deferred to the end of the frame, so the child count and indexes stay
            // valid while every child is collected and destroyed.
            Transform[] List_Child = new Transform[menuCashShop.ShopScrollViews[i].GetComponentInChildren<UIGrid>().transform.childCount];
            for (int j = 0; j < menuCashShop.ShopScrollViews[i].GetComponentInChildren<UIGrid>().transform.childCount; j++) {
                List_Child[j] = menuCashShop.ShopScrollViews[i].GetComponentInChildren<UIGrid>().transform.GetChild(j);
                Destroy(List_Child[j].gameObject);
            }
        }

        // Emptied before rebuilding, so each list ends up with exactly the rows added below.
        List_PackageShop.Clear();
        List_HeroShop.Clear();
        List_CashShop.Clear();
        List_JewelShop.Clear();
        List_ResourceShop.Clear();
        List_ShieldShop.Clear();
        List_StageKeyShop.Clear();

        // SettingItemPrefab_Hero skips rows that do not match the tutorial state, so this table
        // can produce fewer rows than it has entries.
        foreach (var item in WD_Shop.Hero_Shop.list)
        {
            this.SettingItemPrefab_Hero(item, menuCashShop.Category_Hero, Cash_HeroListItemPrefab, ref List_HeroShop);
        }

        // Gem rows whose item has no item-info entry are skipped by SettingItemPrefab_Jewel.
        foreach (var item in WD_Shop.Gem_Shop.list)
        {
            this.SettingItemPrefab_Jewel(item, menuCashShop.Category_Jewel, Cash_JewelListItemPrefab, ref List_JewelShop);
        }

        // Resource rows are tracked in a second list as well; it is emptied before the new
        // resource rows are added to it.
        ResourceItemList.ForEach(x => { Destroy(x); });
        ResourceItemList.Clear();

        // Each resource row's amount and crystal price are worked out from the player's current
        // storage when the row is built.
        foreach (WD_Shop.Resource_Shop.Values item in WD_Shop.Resource_Shop.list)
        {
            this.SettingItemPrefab_Resource(item, menuCashShop.Category_Resource, Cash_ResourceListItemPrefab, ref List_ResourceShop);
        }

        foreach (WD_Shop.Shield_Shop.Values item in WD_Shop.Shield_Shop.list)
        {
            this.SettingItemPrefab_Shield(item, menuCashShop.Category_Shield, Cash_ShieldListItemPrefab, ref List_ShieldShop);
        }


        // Evolution-stone, gacha-box and ticket rows all go into the stage-key grid and
        // List_StageKeyShop. Their names start with "01", "00_" and "01", so in name order the
        // gacha rows come before the other two kinds.
        foreach (WD_Shop.Evolution_Shop.Values item in WD_Shop.Evolution_Shop.list)
        {
            this.SettingItemPrefab_EStone(item, menuCashShop.Category_StageKey, Cash_EStoneListItemPrefab, ref List_StageKeyShop);
        }
        // Gacha-box rows get names such as "00_03", built from OrderNum.
        foreach (WD_Shop.GachaBox_Shop.Values item in WD_Shop.GachaBox_Shop.list)
        {
            this.SettingItemPrefab_GachaBox(item, menuCashShop.Category_StageKey, Cash_GachaListItemPrefab, ref List_StageKeyShop);
        }

        // Ticket rows get names such as "0105": "01" followed by OrderNum padded to two digits.
        foreach (WD_Shop.Ticket_Shop.Values item in WD_Shop.Ticket_Shop.list)
        {
            this.SettingItemPrefab_StageKey(item, menuCashShop.Category_StageKey, Cash_StageKeyListItemPrefab, ref List_StageKeyShop);
        }

        // In-app crystal products come from the publish table rather than the shop table.
        foreach (var item in WD_Publish.InAppItem.list)
        {
            string needValue = item.NeedCurrency.ToString();
            
            // needValue starts as the table's NeedCurrency text and is passed by ref, so
            // GetSkuPrice can overwrite it with the store's price string. Whatever it holds
            // afterwards becomes the row's price label.
            SolriTroIAPImplement.GetInstance().GetSkuPrice(item.CashCode, ref needValue);
            this.SettingItemPrefab_Cash(item, needValue, menuCashShop.Category_Zen, Cash_CashListItemPrefab, ref List_CashShop);
        }
    }

    /// <summary>
    /// Builds one hero-shop row. The first positive cost among gold, mana stone, soul and crystal
    /// decides the currency. That cost goes into NeedCash whatever the currency, and the matching
    /// Is* flag tells later checks which balance to compare it with.
    /// </summary>
    void SettingItemPrefab_Hero(WD_Shop.Hero_Shop.Values Item, UIGrid Category, GameObject ListItemPrefab, ref List<ZenShopBtnView> List)
    {
        if (Item == null || Category == null || ListItemPrefab == null){
            return;
        }

        // A row is shown only when its IsTutorial flag (positive means tutorial) matches whether
        // the tutorial is playing. Example: outside the tutorial a row with IsTutorial 1 is
        // skipped, and during it a row with IsTutorial 0 is skipped.
        bool bIsTutorialItem = (Item.IsTutorial > 0 ? true : false);
        if (GlobalData.Instance.IsTutorialPlaying != bIsTutorialItem) {
            return;
        }

        // During the tutorial, only the row whose ShopIndex equals the tutorial's BuyableShopIndex
        // is built.
        if (GlobalData.Instance.IsTutorialPlaying) {
            if (MainTutorial.Instance.BuyableShopIndex != Item.ShopIndex) {
                return;
            }
        }

        // The row is created at the world origin and then reparented under the grid with zero
        // local position and unit scale, so its placement comes from the grid.
        GameObject ListItem = Instantiate(ListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        ZenShopBtnView Item_Script = ListItem.GetComponent<ZenShopBtnView>();

        Item_Script.TabType = TabType.Tab_Hero;
        Item_Script.ShopIndex = Item.ShopIndex;

        Item_Script.ItemName.text = TableManager.GetItemName(Item.ItemIndex);
        Item_Script.ItemNameGetCount.text = TableManager.GetItemDescByDescIndex(Item.DescriptionIndex2);     


        // During the tutorial the price label first gets a string from the ETC table. A positive
        // cost below overwrites it, so the string remains only when all four costs are zero.
        if (GlobalData.Instance.IsTutorialPlaying) {
            Item_Script.NeedZen.text = TableManager.GetETCString(350003024);
        }
        // The branches are checked in order, so a row with both gold and crystal costs is priced
        // in gold only. Price text turns red when the balance is below the cost and amber (246,
        // 191, 40) otherwise; UpdateHeroShopList repeats the same test later.
        if (Item.NeedGold > 0) {
            Item_Script.IsGold = true;
            Item_Script.NeedCash = Item.NeedGold;
            Item_Script.Spr_NeedResource.spriteName = "IconGold00";
            // The comparison uses NeedCash, which was just set to the gold cost.
            if (UserDataManager.Instance.GetGold() < Item_Script.NeedCash) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedGold);
        } else if (Item.NeedManastone > 0) {
            Item_Script.IsMana = true;
            Item_Script.NeedCash = Item.NeedManastone;
            Item_Script.Spr_NeedResource.spriteName = "IconManaStone00";
            if (UserDataManager.Instance.GetManaStone() < Item_Script.NeedCash) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedManastone);
        } else if (Item.NeedSoul > 0) {
            Item_Script.IsSoul = true;
            Item_Script.NeedCash = Item.NeedSoul;
            Item_Script.Spr_NeedResource.spriteName = "IconSoul00";
            if (UserDataManager.Instance.GetSoul() < Item_Script.NeedCash) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedSoul);
        } else if (Item.NeedCrystal > 0) {
            Item_Script.IsCrystal = true;
            Item_Script.NeedCash = Item.NeedCrystal;
            Item_Script.Spr_NeedResource.spriteName = "IconCrystal00";
            if (UserDataManager.Instance.GetCash() < Item_Script.NeedCash) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedCrystal);
        }

        // Icon sprite and atlas come from the item-info entry for the row's item.
        TownMaster.Instance.SetSpriteImage(ref Item_Script.ItemImage, TableManager.GetItemInfoByIndex(Item.ItemIndex).SpriteName, TableManager.GetItemInfoByIndex(Item.ItemIndex).AtlasName);
        Item_Script.Label_MinGetClass.text = Item.MinClass.ToString();
        Item_Script.Label_MaxGetClass.text = Item.MaxClass.ToString();
        
        // A DescriptionIndex of -1 means no extra description: the extra-description element is
        // turned off.
        if (Item.DescriptionIndex != -1)
        {
            Item_Script.OnAddDesc(TableManager.GetETCString(Item.DescriptionIndex));
        }
        else
        {
            Item_Script.OffAddDesc();
        }
        // Points both of the row's button messages at this controller, so purchase and info clicks
        // reach the Buy* and On*InfoWindow methods here.
        Item_Script.Msg.target = this.gameObject;
        Item_Script.InfoBtnMsg.target = this.gameObject;

        // Hero rows are named "ShopHero_" plus ShopIndex, unlike the zero-padded OrderNum names
        // used by the other tabs.
        ListItem.transform.name = "ShopHero_" + Item.ShopIndex.ToString();
        ListItem.transform.parent = Category.transform;
        ListItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        ListItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The prefab's own UIPanel is removed so the row is drawn by the scroll view's panel
        // rather than its own.
        if (ListItem.GetComponent<UIPanel>() != null)
        {
            Destroy(ListItem.GetComponent<UIPanel>());
        }
        // Added to the caller's list so the Update*ShopList methods can find it later.
        List.Add(Item_Script);
        // Reposition lays out the grid at once; repositionNow requests another layout on the
        // grid's next update.
        Category.GetComponent<UIGrid>().Reposition();
        Category.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Recolors hero prices against the current balances without rebuilding. The flag set when the
    /// row was built picks the balance; NeedCash holds the cost in that currency. A row with none
    /// of the four flags keeps its color.
    /// </summary>
    public void UpdateHeroShopList()
    {
        foreach (ZenShopBtnView Temp in List_HeroShop)
        {
            // Gold rows compare with gold, mana rows with mana stone, soul rows with soul and
            // crystal rows with GetCash; red means the balance is short.
            if (Temp.IsGold) {
                if (UserDataManager.Instance.GetGold() < Temp.NeedCash) {
                    Temp.NeedZen.color = Color.red;
                } else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            } else if (Temp.IsMana) {
                if (UserDataManager.Instance.GetManaStone() < Temp.NeedCash) {
                    Temp.NeedZen.color = Color.red;
                } else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            } else if (Temp.IsSoul) {
                if (UserDataManager.Instance.GetSoul() < Temp.NeedCash) {
                    Temp.NeedZen.color = Color.red;
                } else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            } else if (Temp.IsCrystal) {
                if (UserDataManager.Instance.GetCash() < Temp.NeedCash) {
                    Temp.NeedZen.color = Color.red;
                } else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            }
            
        }
    }

    /// <summary>
    /// Builds one in-app crystal row. skuPrice is the price string prepared by InitShopItemtList,
    /// and ProductID keeps the store code that BuyCash passes to the purchase panel.
    /// </summary>
    void SettingItemPrefab_Cash(WD_Publish.InAppItem.Values Item, string skuPrice, UIGrid Category, GameObject ListItemPrefab, ref List<ZenShopBtnView> List)
    {
        if (Item == null || Category == null || ListItemPrefab == null) {
            return;
        }

        // An OrderNum of -1 keeps the product out of the grid.
        if (Item.OrderNum == -1)
            return;

        GameObject ListItem = Instantiate(ListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        ZenShopBtnView Item_Script = ListItem.GetComponent<ZenShopBtnView>();

        Item_Script.TabType = TabType.Tab_Crystal;
        Item_Script.ShopIndex = Item.ShopIndex;
        // The store product code travels with the row; BuyCashAccept later buys it through the IAP
        // helper.
        Item_Script.ProductID = Item.CashCode;

        Item_Script.ItemName.text = TableManager.GetItemName(Item.ItemIndex);
        // The "%1" in the ETC template is replaced by the crystals granted, with the bonus
        // included when it is positive. Example: ReturnCash 100 and BounsCash 20 put the formatted
        // value of 120 into the label.
        if (Item_Script.Label_GetCash != null) {
            string getCash = TableManager.GetETCString(350001577);
            // A zero or negative bonus is left out of the total.
            if (Item.BounsCash > 0) {
                getCash = getCash.Replace("%1", TownMaster.Instance.NumberFormatConverter(Item.ReturnCash + Item.BounsCash));
            } else {
                getCash = getCash.Replace("%1", TownMaster.Instance.NumberFormatConverter(Item.ReturnCash));
            }
            Item_Script.Label_GetCash.text = getCash;
        }
        TownMaster.Instance.SetSpriteImage(ref Item_Script.ItemImage, TableManager.GetItemInfoByIndex(Item.ItemIndex).SpriteName, TableManager.GetItemInfoByIndex(Item.ItemIndex).AtlasName);
        // The store price text is shown as is, without recoloring, because it is paid outside the
        // game's currencies.
        Item_Script.NeedZen.text = skuPrice;
        // Crystal rows always hide the bonus element.
        Item_Script.OffBonus();
        Item_Script.Msg.target = this.gameObject;
        Item_Script.InfoBtnMsg.target = this.gameObject;

        // OrderNum below 10 gets a leading zero so names sort in OrderNum order as strings: 5
        // becomes "05", which comes before "10".
        if (Item.OrderNum < 10)
        {
            StringBuilder ItemName = new StringBuilder();
            ItemName.Append("0");
            ItemName.Append(Item.OrderNum.ToString());
            ListItem.transform.name = ItemName.ToString();
        }
        else
        {
            ListItem.transform.name = Item.OrderNum.ToString();
        }
        ListItem.transform.parent = Category.transform;
        ListItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        ListItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (ListItem.GetComponent<UIPanel>() != null)
        {
            Destroy(ListItem.GetComponent<UIPanel>());
        }

        List.Add(Item_Script);
        Category.GetComponent<UIGrid>().Reposition();
        Category.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Returns the row last selected on the panel, or null when the panel is not built or nothing
    /// is selected.
    /// </summary>
    public ZenShopBtnView GetSelectItem()
    {
        if (menuCashShop != null)
        {
            if (menuCashShop.SelectItem != null){
                return menuCashShop.SelectItem;
            }
        }
        return null;
    }

    public void UpdatePackageList()
    {

    }

    public void UpdateCashShopList()
    {

    }

    /// <summary>
    /// Builds one gem-shop row. It is priced either through the store (IsIAP 1) or in the first
    /// positive game currency, with the cost kept in NeedCash as for hero rows.
    /// </summary>
    void SettingItemPrefab_Jewel(WD_Shop.Gem_Shop.Values Item, UIGrid Category, GameObject ListItemPrefab, ref List<ZenShopBtnView> List)
    {
        if (Item == null || Category == null || ListItemPrefab == null) {
            return;
        }

        // Rows whose item has no item-info entry are skipped, because the name and sprite below
        // come from that entry.
        if (TableManager.GetItemInfoByIndex(Item.ItemIndex) == null) {
            return;
        }

        GameObject ListItem = Instantiate(ListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        ZenShopBtnView Item_Script = ListItem.GetComponent<ZenShopBtnView>();

        Item_Script.TabType = TabType.Tab_Gem;
        Item_Script.ShopIndex = Item.ShopIndex;
        Item_Script.ProductID = Item.IAP_CashCode;
        // Store-priced rows set IsCash and hide the currency icon. The label shows the store's
        // price string, which starts empty and is filled by GetSkuPrice through the ref argument.
        // These rows set none of the four currency flags, so UpdateJewelShopList never recolors
        // them.
        if (Item.IsIAP == 1) {
            Item_Script.IsCash = true;
            Item_Script.Spr_NeedResource.gameObject.SetActive(false);
            string skuPrice = string.Empty;
            // If the helper leaves skuPrice empty, the price label stays empty.
            SolriTroIAPImplement.GetInstance().GetSkuPrice(Item.IAP_CashCode, ref skuPrice);
            Item_Script.NeedZen.text = skuPrice;
        } else if (Item.NeedGold > 0) {
            Item_Script.IsGold = true;
            Item_Script.NeedCash = Item.NeedGold;
            Item_Script.Spr_NeedResource.spriteName = "IconGold00";
            if (UserDataManager.Instance.GetGold() < Item_Script.NeedCash) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedGold);
        } else if (Item.NeedManastone > 0) {
            Item_Script.IsMana = true;
            Item_Script.NeedCash = Item.NeedManastone;
            Item_Script.Spr_NeedResource.spriteName = "IconManaStone00";
            if (UserDataManager.Instance.GetManaStone() < Item_Script.NeedCash) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedManastone);
        } else if (Item.NeedSoul > 0) {
            Item_Script.IsSoul = true;
            Item_Script.NeedCash = Item.NeedSoul;
            Item_Script.Spr_NeedResource.spriteName = "IconSoul00";
            if (UserDataManager.Instance.GetSoul() < Item_Script.NeedCash) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedSoul);
        } else if (Item.NeedCrystal > 0) {
            Item_Script.IsCrystal = true;
            Item_Script.NeedCash = Item.NeedCrystal;
            Item_Script.Spr_NeedResource.spriteName = "IconCrystal00";
            if (UserDataManager.Instance.GetCash() < Item_Script.NeedCash) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedCrystal);
        }

        Item_Script.ItemName.text = TableManager.GetItemName(Item.ItemIndex);
        Item_Script.ItemNameGetCount.text = TableManager.GetItemDescByDescIndex(Item.DescriptionIndex);
        TownMaster.Instance.SetSpriteImage(ref Item_Script.ItemImage, TableManager.GetItemInfoByIndex(Item.ItemIndex).SpriteName, TableManager.GetItemInfoByIndex(Item.ItemIndex).AtlasName);
        Item_Script.Label_MinGetClass.text = Item.MinClass.ToString();
        Item_Script.Label_MaxGetClass.text = Item.MaxClass.ToString();
        Item_Script.Msg.target = this.gameObject;
        Item_Script.InfoBtnMsg.target = this.gameObject;

        // Gem rows are named by ShopIndex with no padding.
        ListItem.transform.name = Item.ShopIndex.ToString();
        ListItem.transform.parent = Category.transform;
        ListItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        ListItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        if (ListItem.GetComponent<UIPanel>() != null)
        {
            Destroy(ListItem.GetComponent<UIPanel>());
        }

        List.Add(Item_Script);
        Category.GetComponent<UIGrid>().Reposition();
        Category.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Builds one evolution-stone row in the stage-key grid. Unlike the hero and gem rows, it
    /// stores the cost in the field of its own currency (NeedGold, NeedManaStone, NeedSoul or
    /// NeedCrystal). BuyEStone and UpdateStageKeyShopList read those fields.
    /// </summary>
    void SettingItemPrefab_EStone(WD_Shop.Evolution_Shop.Values Item, UIGrid Category, GameObject ListItemPrefab, ref List<ZenShopBtnView> List)
    {
        if (Item == null || Category == null || ListItemPrefab == null) {
            return;
        }
        if (TableManager.GetItemInfoByIndex(Item.ItemIndex) == null) {
            return;
        }

        GameObject ListItem = Instantiate(ListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        ZenShopBtnView Item_Script = ListItem.GetComponent<ZenShopBtnView>();

        Item_Script.TabType = TabType.Tab_StageKey;
        Item_Script.ShopIndex = Item.ShopIndex;
        // ProductID is copied even for rows without store pricing; BuyEStone passes it to the
        // panel in both cases.
        Item_Script.ProductID = Item.IAP_CashCode;

        if (Item.IsIAP == 1) {
            Item_Script.IsCash = true;
            Item_Script.Spr_NeedResource.gameObject.SetActive(false);
            string skuPrice = string.Empty;
            SolriTroIAPImplement.GetInstance().GetSkuPrice(Item.IAP_CashCode, ref skuPrice);
            Item_Script.NeedZen.text = skuPrice;
        } else if (Item.NeedGold > 0) {
            Item_Script.IsGold = true;
            Item_Script.NeedGold = Item.NeedGold;
            Item_Script.Spr_NeedResource.spriteName = "IconGold00";
            if (UserDataManager.Instance.GetGold() < Item_Script.NeedGold) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedGold);
        } else if (Item.NeedManastone > 0) {
            Item_Script.IsMana = true;
            Item_Script.NeedManaStone = Item.NeedManastone;
            Item_Script.Spr_NeedResource.spriteName = "IconManaStone00";
            if (UserDataManager.Instance.GetManaStone() < Item_Script.NeedManaStone) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedManastone);
        } else if (Item.NeedSoul > 0) {
            Item_Script.IsSoul = true;
            Item_Script.NeedSoul = Item.NeedSoul;
            Item_Script.Spr_NeedResource.spriteName = "IconSoul00";
            if (UserDataManager.Instance.GetSoul() < Item_Script.NeedSoul) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedSoul);
        } else if (Item.NeedCrystal > 0) {
            Item_Script.IsCrystal = true;
            Item_Script.NeedCrystal = Item.NeedCrystal;
            Item_Script.Spr_NeedResource.spriteName = "IconCrystal00";
            if (UserDataManager.Instance.GetCash() < Item_Script.NeedCrystal) {
                Item_Script.NeedZen.color = Color.red;
            } else {
                Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedCrystal);
        }

        Item_Script.ItemName.text = TableManager.GetItemName(Item.ItemIndex);
        Item_Script.ItemNameGetCount.text = TableManager.GetItemDescByDescIndex(Item.DescriptionIndex);
        TownMaster.Instance.SetSpriteImage(ref Item_Script.ItemImage, TableManager.GetItemInfoByIndex(Item.ItemIndex).SpriteName, TableManager.GetItemInfoByIndex(Item.ItemIndex).AtlasName);
        Item_Script.Label_MinGetClass.text = Item.MinClass.ToString();
        Item_Script.Label_MaxGetClass.text = Item.MaxClass.ToString();

        Item_Script.Msg.target = this.gameObject;
        Item_Script.InfoBtnMsg.target = this.gameObject;

        // Names are "01" followed by ShopIndex, which groups these rows with the ticket rows after
        // the "00_" gacha rows.
        ListItem.transform.name = "01" + Item.ShopIndex.ToString();
        ListItem.transform.parent = Category.transform;
        ListItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        ListItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (ListItem.GetComponent<UIPanel>() != null)
        {
            Destroy(ListItem.GetComponent<UIPanel>());
        }

        List.Add(Item_Script);
        Category.GetComponent<UIGrid>().Reposition();
        Category.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Builds one gacha-box row in the stage-key grid. A row is free through an ad (IsMovieReward
    /// 1), store-priced (IsIAP 1) or priced in the first positive game currency, checked in that
    /// order.
    /// </summary>
    void SettingItemPrefab_GachaBox(WD_Shop.GachaBox_Shop.Values Item, UIGrid Category, GameObject ListItemPrefab, ref List<ZenShopBtnView> List)
    {
        if (Item == null || Category == null || ListItemPrefab == null) {
            return;
        }
        if (TableManager.GetItemInfoByIndex(Item.ItemIndex) == null)
        {
            return;
        }

        GameObject ListItem = Instantiate(ListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        ZenShopBtnView Item_Script = ListItem.GetComponent<ZenShopBtnView>();

        Item_Script.TabType = TabType.Tab_StageKey;
        Item_Script.ShopIndex = Item.ShopIndex;
        Item_Script.ProductID = Item.IAP_CashCode;

        // ItemIndex is kept so OnItemInfoWindow_GachaBox can show the box's item name and
        // description.
        Item_Script.ItemIndex = Item.ItemIndex;

        // Ad-reward rows set IsFreeGacha and hide the currency icon. BuyGachaBox later refuses
        // them while the free-gacha cooldown is running.
        if (Item.IsMovieReward == 1) {
            Item_Script.IsFreeGacha = true;
            Item_Script.Spr_NeedResource.gameObject.SetActive(false);
        } else if (Item.IsIAP == 1) {
            Item_Script.IsCash = true;
            Item_Script.Spr_NeedResource.gameObject.SetActive(false);
            string skuPrice = string.Empty;
            SolriTroIAPImplement.GetInstance().GetSkuPrice(Item.IAP_CashCode, ref skuPrice);
            Item_Script.NeedZen.text = skuPrice;
        } else {
            // The label starts at "0" so a row with no positive cost shows zero; a positive cost
            // below overwrites it.
            Item_Script.NeedZen.text = "0";
            if (Item.NeedGold > 0) {
                Item_Script.IsGold = true;
                Item_Script.NeedGold = Item.NeedGold;
                Item_Script.Spr_NeedResource.spriteName = "IconGold00";
                if (UserDataManager.Instance.GetGold() < Item.NeedGold) {
                    Item_Script.NeedZen.color = Color.red;
                } else {
                    Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
                }
                Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedGold);
            } else if (Item.NeedManastone > 0) {
                Item_Script.IsMana = true;
                Item_Script.NeedManaStone = Item.NeedManastone;
                Item_Script.Spr_NeedResource.spriteName = "IconManaStone00";
                if (UserDataManager.Instance.GetManaStone() < Item.NeedManastone) {
                    Item_Script.NeedZen.color = Color.red;
                } else {
                    Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
                }
                Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedManastone);
            } else if (Item.NeedSoul > 0) {
                Item_Script.IsSoul = true;
                Item_Script.NeedSoul = Item.NeedSoul;
                Item_Script.Spr_NeedResource.spriteName = "IconSoul00";
                if (UserDataManager.Instance.GetSoul() < Item.NeedSoul) {
                    Item_Script.NeedZen.color = Color.red;
                } else {
                    Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
                }
                Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedSoul);
            } else if (Item.NeedCrystal > 0) {
                Item_Script.IsCrystal = true;
                Item_Script.NeedCrystal = Item.NeedCrystal;
                Item_Script.Spr_NeedResource.spriteName = "IconCrystal00";
                if (UserDataManager.Instance.GetCash() < Item.NeedCrystal) {
                    Item_Script.NeedZen.color = Color.red;
                } else {
                    Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
                }
                Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedCrystal);
            }
        }

        Item_Script.ItemName.text = TableManager.GetItemName(Item.ItemIndex);
        Item_Script.ItemNameGetCount.text = TableManager.GetItemDescByDescIndex(Item.DescriptionIndex);
        TownMaster.Instance.SetSpriteImage(ref Item_Script.ItemImage, TableManager.GetItemInfoByIndex(Item.ItemIndex).SpriteName, TableManager.GetItemInfoByIndex(Item.ItemIndex).AtlasName);

        Item_Script.Msg.target = this.gameObject;
        Item_Script.InfoBtnMsg.target = this.gameObject;

        // Names are "00_" plus OrderNum padded to two digits, for example "00_07" and "00_12",
        // placing gacha rows before the "01"-prefixed rows in name order.
        if (Item.OrderNum < 10) {
            ListItem.transform.name = "00_0" + Item.OrderNum.ToString();
        } else {
            ListItem.transform.name = "00_" + Item.OrderNum.ToString();
        }
        ListItem.transform.parent = Category.transform;
        ListItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        ListItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (ListItem.GetComponent<UIPanel>() != null) {
            Destroy(ListItem.GetComponent<UIPanel>());
        }

        List.Add(Item_Script);
        Category.GetComponent<UIGrid>().Reposition();
        Category.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Recolors gem prices the same way UpdateHeroShopList does. Store-priced rows carry none of
    /// the four flags and are left unchanged.
    /// </summary>
    public void UpdateJewelShopList()
    {
        foreach (ZenShopBtnView Temp in List_JewelShop)
        {
            if (Temp.IsGold) {
                if (UserDataManager.Instance.GetGold() < Temp.NeedCash) {
                    Temp.NeedZen.color = Color.red;
                } else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            } else if (Temp.IsMana) {
                if (UserDataManager.Instance.GetManaStone() < Temp.NeedCash) {
                    Temp.NeedZen.color = Color.red;
                } else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            } else if (Temp.IsSoul) {
                if (UserDataManager.Instance.GetSoul() < Temp.NeedCash) {
                    Temp.NeedZen.color = Color.red;
                } else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            } else if (Temp.IsCrystal) {
                if (UserDataManager.Instance.GetCash() < Temp.NeedCash) {
                    Temp.NeedZen.color = Color.red;
                } else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            }
        }
    }

    /// <summary>
    /// Builds one resource-exchange row priced in crystals. The amount offered is a fraction of the
    /// player's storage capacity, capped by the room left. The crystal price comes from
    /// TownMaster's conversion formula for that amount, so the row depends on the player's state
    /// when it is built.
    /// </summary>
    void SettingItemPrefab_Resource(WD_Shop.Resource_Shop.Values Item, UIGrid Category, GameObject ListItemPrefab, ref List<ZenShopBtnView> List)
    {
        if (Item == null || Category == null || ListItemPrefab == null) {
            return;
        }

        // An OrderNum of -1 keeps the row out of the grid.
        if (Item.OrderNum == -1)
        {
            return;
        }

        GameObject ListItem = Instantiate(ListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        ZenShopBtnView Item_Script = ListItem.GetComponent<ZenShopBtnView>();

        Item_Script.TabType = TabType.Tab_Resource;
        Item_Script.ShopIndex = Item.ShopIndex;

        Item_Script.ItemName.text = TableManager.GetItemName(Item.Item_Index);
        Item_Script.ItemNameGetCount.text = TableManager.GetItemDescByDescIndex(Item.DescriptionIndex);

        // Only the first positive exchange field counts: gold, then mana stone, then soul.
        if (Item.ExchangeGold > 0)
        {
            // The amount is the rounded product of the maximum gold and the exchange fraction.
            // Example: GetMaxGold 10000 and ExchangeGold 0.3 give 3000.
            int TradeCount = (int)Mathf.Round(UserDataManager.Instance.GetMaxGold() * Item.ExchangeGold);

            // If less room is left than that amount, the offer is cut to the room left. Example: a
            // 3000 offer with GetRemainGold 1200 becomes 1200.
            if (UserDataManager.Instance.GetRemainGold() < TradeCount)
            {
                TradeCount = UserDataManager.Instance.GetRemainGold();
                // A negative remaining amount is clamped to 0, so the offer never goes below zero.
                if (TradeCount < 0)
                    TradeCount = 0;
            }
            string getResource = TableManager.GetETCString(350001577);
            getResource = getResource.Replace("%1", TownMaster.Instance.NumberFormatConverter(TradeCount));
            Item_Script.ItemGetResourceCount.text = getResource;
            Item_Script.Obj_GoldIcon.SetActive(true);
            Item_Script.Obj_ManaStoneIcon.SetActive(false);
            Item_Script.Obj_SoulIcon.SetActive(false);
            // The crystal price comes from TownMaster's gold-to-crystal formula.
            Item_Script.NeedCash = TownMaster.Instance.FormulaGoldToCash(TradeCount);
            // A price of 0 locks the row with a message from the ETC table; BuyResource also
            // returns without action when the price is 0.
            if (Item_Script.NeedCash == 0){
                Item_Script.OnLock(TableManager.GetETCString(350001221));
            }
            else{
                Item_Script.OffLock();
            }

        }
        else if (Item.ExchangeManaStone > 0)
        {
            int TradeCount = (int)Mathf.Round(UserDataManager.Instance.GetMaxManaStone() * Item.ExchangeManaStone);

            if (UserDataManager.Instance.GetRemainManaStone() < TradeCount)
            {
                TradeCount = UserDataManager.Instance.GetRemainManaStone();
                if (TradeCount < 0)
                    TradeCount = 0;
            }
            string getResource = TableManager.GetETCString(350001577);
            getResource = getResource.Replace("%1", TownMaster.Instance.NumberFormatConverter(TradeCount));
            Item_Script.ItemGetResourceCount.text = getResource;
            Item_Script.Obj_GoldIcon.SetActive(false);
            Item_Script.Obj_ManaStoneIcon.SetActive(true);
            Item_Script.Obj_SoulIcon.SetActive(false);
            Item_Script.NeedCash = TownMaster.Instance.FormulaManaStoneToCash(TradeCount);
            if (Item_Script.NeedCash == 0){
                Item_Script.OnLock(TableManager.GetETCString(350001221));
            }
            else{
                Item_Script.OffLock();
            }
        }
        else if (Item.ExchangeSoul > 0)
        {
            int TradeCount = (int)Mathf.Round(UserDataManager.Instance.GetMaxSoul() * Item.ExchangeSoul);

            if (UserDataManager.Instance.GetRemainSoul() < TradeCount)
            {
                TradeCount = UserDataManager.Instance.GetRemainSoul();
                if (TradeCount < 0)
                    TradeCount = 0;
            }
            string getResource = TableManager.GetETCString(350001577);
            getResource = getResource.Replace("%1", TownMaster.Instance.NumberFormatConverter(TradeCount));
            Item_Script.ItemGetResourceCount.text = getResource;
            Item_Script.Obj_GoldIcon.SetActive(false);
            Item_Script.Obj_ManaStoneIcon.SetActive(false);
            Item_Script.Obj_SoulIcon.SetActive(true);
            Item_Script.NeedCash = TownMaster.Instance.FormulaSoulToCash(TradeCount);
            if (Item_Script.NeedCash == 0){
                Item_Script.OnLock(TableManager.GetETCString(350001221));
            }
            else{
                Item_Script.OffLock();
            }
        }

        // The price is always compared with crystals, whichever resource the row sells.
        if (UserDataManager.Instance.GetCash() < Item_Script.NeedCash)
        {
            Item_Script.NeedZen.color = Color.red;
        }
        else
        {
            Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
        }
        Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item_Script.NeedCash);

        TownMaster.Instance.SetSpriteImage(ref Item_Script.ItemImage, TableManager.GetItemInfoByIndex(Item.Item_Index).SpriteName, TableManager.GetItemInfoByIndex(Item.Item_Index).AtlasName);
        Item_Script.Msg.target = this.gameObject;
        Item_Script.InfoBtnMsg.target = this.gameObject;

        // Same two-digit naming by OrderNum as the crystal rows, so 5 becomes "05".
        if (Item.OrderNum < 10)
        {
            StringBuilder ItemName = new StringBuilder();
            ItemName.Append("0");
            ItemName.Append(Item.OrderNum.ToString());
            ListItem.transform.name = ItemName.ToString();
        }
        else
        {
            ListItem.transform.name = Item.OrderNum.ToString();
        }
        ListItem.transform.parent = Category.transform;
        ListItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        ListItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (ListItem.GetComponent<UIPanel>() != null)
        {
            Destroy(ListItem.GetComponent<UIPanel>());
        }

        List.Add(Item_Script);
        Category.GetComponent<UIGrid>().Reposition();
        Category.GetComponent<UIGrid>().repositionNow = true;

        // Also recorded in ResourceItemList, which InitShopItemtList empties before each rebuild.
        ResourceItemList.Add(ListItem);
    }

    /// <summary>
    /// Recomputes each resource row completely: amount, icons, crystal price, lock and color. The
    /// offer depends on current capacity and room, so a simple recolor would not be enough. The
    /// table row is looked up again by the row's ShopIndex.
    /// </summary>
    public void UpdateResourceShopList()
    {
        foreach (ZenShopBtnView Temp in List_ResourceShop)
        {
            // The lookup result is used without a null test, so every ShopIndex in the list must
            // exist in the resource table.
            WD_Shop.Resource_Shop.Values Item = TableManager.GetCashShopResource(Temp.ShopIndex);
            if (Item.ExchangeGold > 0)
            {
                int TradeCount = (int)Mathf.Round(UserDataManager.Instance.GetMaxGold() * Item.ExchangeGold);

                if (UserDataManager.Instance.GetRemainGold() < TradeCount)
                {
                    TradeCount = UserDataManager.Instance.GetRemainGold();
                    if (TradeCount < 0)
                        TradeCount = 0;
                }
                string getResource = TableManager.GetETCString(350001577);
                getResource = getResource.Replace("%1", TownMaster.Instance.NumberFormatConverter(TradeCount));
                Temp.ItemGetResourceCount.text = getResource;
                Temp.Obj_GoldIcon.SetActive(true);
                Temp.Obj_ManaStoneIcon.SetActive(false);
                Temp.Obj_SoulIcon.SetActive(false);
                Temp.NeedCash = TownMaster.Instance.FormulaGoldToCash(TradeCount);
                if (Temp.NeedCash == 0){
                    Temp.OnLock(TableManager.GetETCString(350001221));
                }
                else{
                    Temp.OffLock();
                }
            }
            else if (Item.ExchangeManaStone > 0)
            {
                int TradeCount = (int)Mathf.Round(UserDataManager.Instance.GetMaxManaStone() * Item.ExchangeManaStone);

                if (UserDataManager.Instance.GetRemainManaStone() < TradeCount)
                {
                    TradeCount = UserDataManager.Instance.GetRemainManaStone();
                    if (TradeCount < 0)
                        TradeCount = 0;
                }
                string getResource = TableManager.GetETCString(350001577);
                getResource = getResource.Replace("%1", TownMaster.Instance.NumberFormatConverter(TradeCount));
                Temp.ItemGetResourceCount.text = getResource;
                Temp.Obj_GoldIcon.SetActive(false);
                Temp.Obj_ManaStoneIcon.SetActive(true);
                Temp.Obj_SoulIcon.SetActive(false);
                Temp.NeedCash = TownMaster.Instance.FormulaManaStoneToCash(TradeCount);
                if (Temp.NeedCash == 0){
                    Temp.OnLock(TableManager.GetETCString(350001221));
                }
                else{
                    Temp.OffLock();
                }
            }
            else if (Item.ExchangeSoul > 0)
            {
                int TradeCount = (int)Mathf.Round(UserDataManager.Instance.GetMaxSoul() * Item.ExchangeSoul);

                if (UserDataManager.Instance.GetRemainSoul() < TradeCount)
                {
                    TradeCount = UserDataManager.Instance.GetRemainSoul();
                    if (TradeCount < 0)
                        TradeCount = 0;
                }
                string getResource = TableManager.GetETCString(350001577);
                getResource = getResource.Replace("%1", TownMaster.Instance.NumberFormatConverter(TradeCount));
                Temp.ItemGetResourceCount.text = getResource;
                Temp.Obj_GoldIcon.SetActive(false);
                Temp.Obj_ManaStoneIcon.SetActive(false);
                Temp.Obj_SoulIcon.SetActive(true);
                Temp.NeedCash = TownMaster.Instance.FormulaSoulToCash(TradeCount);
                if (Temp.NeedCash == 0){
                    Temp.OnLock(TableManager.GetETCString(350001221));
                }
                else{
                    Temp.OffLock();
                }
            }

            // The price is recolored against crystals after NeedCash has been recomputed above.
            if (UserDataManager.Instance.GetCash() < Temp.NeedCash)
            {
                Temp.NeedZen.color = Color.red;
            }
            else
            {
                Temp.NeedZen.color = new Color32(246, 191, 40, 255);
            }
            Temp.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Temp.NeedCash);
        }
    }

    /// <summary>
    /// Builds one shield row. Its name and icon come from the buff table through BuffIndex, and its
    /// price is a crystal amount in NeedCash.
    /// </summary>
    void SettingItemPrefab_Shield(WD_Shop.Shield_Shop.Values Item, UIGrid Category, GameObject ListItemPrefab, ref List<ZenShopBtnView> List)
    {
        if (Item == null || Category == null || ListItemPrefab == null) {
            return;
        }

        if (Item.OrderNum == -1)
        {
            return;
        }

        GameObject ListItem = Instantiate(ListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        ZenShopBtnView Item_Script = ListItem.GetComponent<ZenShopBtnView>();

        Item_Script.TabType = TabType.Tab_Shield;
        Item_Script.ShopIndex = Item.ShopIndex;

        // The shield name is the name of the buff it grants.
        Item_Script.ItemName.text = TableManager.GetBuffName(Item.BuffIndex);
        Item_Script.ItemNameGetCount.text = TableManager.GetItemDescByDescIndex(Item.DescriptionIndex);

        // The crystal price is stored in NeedCash, which BuyShield and UpdateShieldShopList read.
        Item_Script.NeedCash = Item.NeedCash;
        if (UserDataManager.Instance.GetCash() < Item_Script.NeedCash)
        {
            Item_Script.NeedZen.color = Color.red;
        }
        else
        {
            Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
        }
        Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedCash);

        TownMaster.Instance.SetSpriteImage(ref Item_Script.ItemImage, TableManager.GetBuffBase(Item.BuffIndex).SpriteName, TableManager.GetBuffBase(Item.BuffIndex).AtlasName);
        Item_Script.Msg.target = this.gameObject;
        Item_Script.InfoBtnMsg.target = this.gameObject;

        // Same two-digit OrderNum naming as the other crystal-priced rows.
        if (Item.OrderNum < 10)
        {
            StringBuilder ItemName = new StringBuilder();
            ItemName.Append("0");
            ItemName.Append(Item.OrderNum.ToString());
            ListItem.transform.name = ItemName.ToString();
        }
        else
        {
            ListItem.transform.name = Item.OrderNum.ToString();
        }
        ListItem.transform.parent = Category.transform;
        ListItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        ListItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (ListItem.GetComponent<UIPanel>() != null)
        {
            Destroy(ListItem.GetComponent<UIPanel>());
        }

        List.Add(Item_Script);
        Category.GetComponent<UIGrid>().Reposition();
        Category.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Only the color changes here, because shield prices do not depend on player state.
    /// </summary>
    public void UpdateShieldShopList()
    {
        foreach (ZenShopBtnView Temp in List_ShieldShop)
        {
            if (UserDataManager.Instance.GetCash() < Temp.NeedCash)
            {
                Temp.NeedZen.color = Color.red;
            }
            else
            {
                Temp.NeedZen.color = new Color32(246, 191, 40, 255);
            }
        }
    }

    /// <summary>
    /// Builds one stage-key ticket row in the stage-key grid. It is always priced in crystals,
    /// stored in NeedCrystal, and StageKeyCount keeps the number of keys it grants for
    /// BuyStageKey's cap check.
    /// </summary>
    void SettingItemPrefab_StageKey(WD_Shop.Ticket_Shop.Values Item, UIGrid Category, GameObject ListItemPrefab, ref List<ZenShopBtnView> List)
    {
        if (Item == null || Category == null || ListItemPrefab == null) {
            return;
        }

        if (Item.OrderNum == -1)
        {
            return;
        }

        GameObject ListItem = Instantiate(ListItemPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        ZenShopBtnView Item_Script = ListItem.GetComponent<ZenShopBtnView>();

        Item_Script.TabType = TabType.Tab_StageKey;
        // ItemIndex is kept so OnStageKeyInfoWindow can show the item's name and description.
        Item_Script.ItemIndex = Item.ItemIndex;
        Item_Script.ShopIndex = Item.ShopIndex;



        Item_Script.ItemName.text = TableManager.GetItemName(Item.ItemIndex);
        Item_Script.ItemNameGetCount.text = TableManager.GetItemDescByDescIndex(Item.DescriptionIndex);

        // Ticket rows always count as crystal rows, so UpdateStageKeyShopList compares NeedCrystal
        // with GetCash for them.
        Item_Script.IsCrystal = true;
        Item_Script.NeedCrystal = Item.NeedCash;
        // The key count is added to the current keys before buying, to test it against the cap.
        Item_Script.StageKeyCount = Item.Count;

        if (UserDataManager.Instance.GetCash() < Item_Script.NeedCrystal)
        {
            Item_Script.NeedZen.color = Color.red;
        }
        else
        {
            Item_Script.NeedZen.color = new Color32(246, 191, 40, 255);
        }
        Item_Script.NeedZen.text = TownMaster.Instance.NumberFormatConverter(Item.NeedCash);

        // The icon is set only when an item-base entry exists; otherwise the prefab's sprite is
        // kept.
        if (TableManager.GetItemBase(Item.ItemIndex) != null)
        {
            TownMaster.Instance.SetSpriteImage(ref Item_Script.ItemImage, TableManager.GetItemBase(Item.ItemIndex).SpriteName, TableManager.GetItemBase(Item.ItemIndex).AtlasName);
        }
        Item_Script.Msg.target = this.gameObject;
        Item_Script.InfoBtnMsg.target = this.gameObject;

        // Names are "01" plus OrderNum padded to two digits, for example "0105".
        if (Item.OrderNum < 10)
        {
            StringBuilder ItemName = new StringBuilder();
            ItemName.Append("0");
            ItemName.Append(Item.OrderNum.ToString());
            ListItem.transform.name = "01" + ItemName.ToString();
        }
        else
        {
            ListItem.transform.name = "01" + Item.OrderNum.ToString();
        }
        ListItem.transform.parent = Category.transform;
        ListItem.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        ListItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (ListItem.GetComponent<UIPanel>() != null)
        {
            Destroy(ListItem.GetComponent<UIPanel>());
        }

        List.Add(Item_Script);
        Category.GetComponent<UIGrid>().Reposition();
        Category.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Recolors the mixed stage-key grid. Each row is compared using the currency field its builder
    /// filled: NeedGold, NeedManaStone, NeedSoul or NeedCrystal. Rows with no currency flag, such
    /// as store-priced or ad-reward gacha rows, fall through to a NeedCash comparison.
    /// </summary>
    public void UpdateStageKeyShopList()
    {
        foreach (ZenShopBtnView Temp in List_StageKeyShop)
        {
            if (Temp.IsGold) {
                if (UserDataManager.Instance.GetGold() < Temp.NeedGold) {
                    Temp.NeedZen.color = Color.red;
                }
                else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            } else if (Temp.IsMana) {
                if (UserDataManager.Instance.GetManaStone() < Temp.NeedManaStone) {
                    Temp.NeedZen.color = Color.red;
                }
                else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            } else if (Temp.IsSoul) {
                if (UserDataManager.Instance.GetSoul() < Temp.NeedSoul) {
                    Temp.NeedZen.color = Color.red;
                }
                else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            } else if (Temp.IsCrystal) {
                if (UserDataManager.Instance.GetCash() < Temp.NeedCrystal) {
                    Temp.NeedZen.color = Color.red;
                }
                else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            } else {
                // Rows with none of the four flags are compared using NeedCash.
                if (UserDataManager.Instance.GetCash() < Temp.NeedCash) {
                    Temp.NeedZen.color = Color.red;
                } else {
                    Temp.NeedZen.color = new Color32(246, 191, 40, 255);
                }
            }
        }
    }

    /// <summary>
    /// Info button handler for ticket rows. The row view sits two transforms above the button, and
    /// the help window shows the name and description of the row's ItemIndex.
    /// </summary>
    public void OnStageKeyInfoWindow(GameObject Btn)
    {
        // Btn's parent's parent must carry the ZenShopBtnView; anything else returns null and
        // nothing is shown.
        ZenShopBtnView Item_Script = Btn.transform.parent.transform.parent.GetComponent<ZenShopBtnView>();

        if (Item_Script != null)
        {
            TownMaster.Instance._MenuHelpView.OnMenuHelp(TableManager.GetItemName(Item_Script.ItemIndex), TableManager.GetItemDesc(Item_Script.ItemIndex));
        }
    }

    /// <summary>
    /// Info button handler for shield rows. It looks up the shield row by ShopIndex and shows the
    /// name and description of its buff.
    /// </summary>
    public void OnItemInfoWindow(GameObject Btn)
    {
        ZenShopBtnView Item_Script = Btn.transform.parent.transform.parent.GetComponent<ZenShopBtnView>();

        if (Item_Script != null)
        {
            // The shield table lookup is not null-checked, so the row's ShopIndex must exist in
            // that table.
            TownMaster.Instance._MenuHelpView.OnMenuHelp(TableManager.GetBuffName(TableManager.GetCashShopShield(Item_Script.ShopIndex).BuffIndex),
                TableManager.GetBuffDesc(TableManager.GetCashShopShield(Item_Script.ShopIndex).BuffIndex));
        }
    }

    /// <summary>
    /// Info button handler for gacha-box rows. It uses the item-info entry of the row's ItemIndex
    /// and shows nothing when that entry is missing.
    /// </summary>
    public void OnItemInfoWindow_GachaBox(GameObject Btn) {
        ZenShopBtnView Item_Script = Btn.transform.parent.transform.parent.GetComponent<ZenShopBtnView>();

        if (Item_Script != null) {
            WD_Item.ItemInfo.Values itemInfo = TableManager.GetItemInfoByIndex(Item_Script.ItemIndex);
            // Name and description come through the item-info entry's name and description
            // indexes.
            if (itemInfo != null) {
                TownMaster.Instance._MenuHelpView.OnMenuHelp(TableManager.GetItemNameByNameIndex(itemInfo.ItemName_Index), TableManager.GetItemDescByDescIndex(itemInfo.ItemDescription_Index)); 
            }
        }
    }

    /// <summary>
    /// Brings every tab's price colors up to date after a balance change. The resource tab is
    /// recomputed fully; the other tabs only change color. UIOn and each successful purchase
    /// handler call it.
    /// </summary>
    public void UpdateViewList()
    {
        this.UpdateHeroShopList();
        this.UpdateCashShopList();
        this.UpdateResourceShopList();
        this.UpdateJewelShopList();
        this.UpdateShieldShopList();
        this.UpdateStageKeyShopList();
    }

    #endregion

    /// <summary>
    /// Hero buy button handler. It finds the row, makes it the panel's selection and checks the
    /// balance for the row's currency. Crystal shortage opens the go-to-cash popup, while the other
    /// currencies show a notice. It then enforces the hero cap, copies the price into the
    /// one-more-buy labels, fills the purchase panel and opens the accept window, whose confirm
    /// runs BuyHeroAccept.
    /// </summary>
    public void BuyHero(GameObject Btn)
    {
        // The button is two levels below the row object that holds the ZenShopBtnView.
        ZenShopBtnView Item_Script = Btn.transform.parent.parent.GetComponent<ZenShopBtnView>();
        if (Item_Script == null)
        {
            return;
        }

        if (menuCashShop._CashShopBuyPanelView == null)
        {
            return;
        }

        menuCashShop._CashShopBuyPanelView.Obj_CashType.SetActive (false);
        // The selection is stored before the checks, so a refused buy still leaves this row
        // selected for ClickOneMoreBuy.
        menuCashShop.SelectItem = Item_Script;

        // The currency is read again from the hero table by ShopIndex in the same order as the row
        // builder, and the row's NeedCash holds that currency's cost.
        if (TableManager.GetHeroShop(Item_Script.ShopIndex).NeedGold > 0) {
            if (UserDataManager.Instance.GetGold() < Item_Script.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconGold00";
        } else if (TableManager.GetHeroShop(Item_Script.ShopIndex).NeedManastone > 0) {
            if (UserDataManager.Instance.GetManaStone() < Item_Script.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconManaStone00";
        } else if (TableManager.GetHeroShop(Item_Script.ShopIndex).NeedSoul > 0) {
            if (UserDataManager.Instance.GetSoul() < Item_Script.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconSoul00";
        } else if (TableManager.GetHeroShop(Item_Script.ShopIndex).NeedCrystal > 0) {
            // A crystal shortage opens the go-to-cash popup instead of showing a notice.
            if (UserDataManager.Instance.GetCash() < Item_Script.NeedCash) {
                this.OpenGoCashShop();
                return;
            }
            if (UserDataManager.Instance.GetCash() < Item_Script.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001222));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconCrystal00";
        }


        // The current hero count plus both granted counts (Count and Count2) must not exceed the
        // global hero cap. Example: 98 heroes, Count 1 and Count2 1 make 100; with a cap of 99 the
        // buy is refused with a notice.
        if (UserDataManager.Instance.GetMyHeroCount() + TableManager.GetHeroShop(Item_Script.ShopIndex).Count + TableManager.GetHeroShop(Item_Script.ShopIndex).Count2 > TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001223));
            return;
        }

        // Copies the price and currency icon into the normal and special single-hero result views,
        // so their one-more-buy button shows the cost of repeating this purchase.
        if (menuCashShop.SelectItem != null) {
            menuCashShop.GetNormalItem_1.Label_OneMorePrice.text = TownMaster.Instance.NumberFormatConverter(menuCashShop.SelectItem.NeedCash);
            menuCashShop.GetSpecialItem_1.Label_OneMorePrice.text = TownMaster.Instance.NumberFormatConverter(menuCashShop.SelectItem.NeedCash);
            if (menuCashShop.SelectItem.IsGold) {
                menuCashShop.GetNormalItem_1.Spr_OneMorePriceIcon.spriteName = "IconGold00";
                menuCashShop.GetSpecialItem_1.Spr_OneMorePriceIcon.spriteName = "IconGold00";
            }else if (menuCashShop.SelectItem.IsMana) {
                menuCashShop.GetNormalItem_1.Spr_OneMorePriceIcon.spriteName = "IconManaStone00";
                menuCashShop.GetSpecialItem_1.Spr_OneMorePriceIcon.spriteName = "IconManaStone00";
            }else if (menuCashShop.SelectItem.IsSoul) {
                menuCashShop.GetNormalItem_1.Spr_OneMorePriceIcon.spriteName = "IconSoul00";
                menuCashShop.GetSpecialItem_1.Spr_OneMorePriceIcon.spriteName = "IconSoul00";
            }else if (menuCashShop.SelectItem.IsCrystal) {
                menuCashShop.GetNormalItem_1.Spr_OneMorePriceIcon.spriteName = "IconCrystal00";
                menuCashShop.GetSpecialItem_1.Spr_OneMorePriceIcon.spriteName = "IconCrystal00";
            }
        }

        // Shows the selected row's icon and price text on the panel, together with title and
        // description strings from the ETC table.
        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(true);
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.atlas = Item_Script.ItemImage.atlas;
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.spriteName = Item_Script.ItemImage.spriteName;

        menuCashShop._CashShopBuyPanelView.ShopIndex = Item_Script.ShopIndex;
        menuCashShop._CashShopBuyPanelView.Label_Goods_Name.text = TableManager.GetETCString(350001188) ;
        menuCashShop._CashShopBuyPanelView.Label_Goods_Disc.text = TableManager.GetETCString(350002550);
        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.gameObject.SetActive (true);
        // The panel shows the row's label text rather than a reformatted number.
        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.text = Item_Script.NeedZen.text;
        menuCashShop._CashShopBuyPanelView.Label_NeedPriceCash.gameObject.SetActive (false);
        // Confirming the panel runs BuyHeroAccept, named here.
        menuCashShop._CashShopBuyPanelView.Msg_BuyRequest.functionName = "BuyHeroAccept";

        // Switches the panel to its normal-gacha layout before it opens.
        menuCashShop._CashShopBuyPanelView.SetNormalGacha();
        this.OpenBuyAcceptWindow();
    }

    /// <summary>
    /// Confirm handler for hero purchases. It turns off isAllowBoobooNotice; the NAK handler, the
    /// error handler and ChangeToLobbyView turn it back on. It sends the purchase for the panel's
    /// ShopIndex.
    /// </summary>
    void BuyHeroAccept()
    {
        // Stays off until a NAK, a socket error or ChangeToLobbyView turns it back on.
        TownMaster.Instance.isAllowBoobooNotice = false;
        // During the tutorial, a preset hero (HeroIndex above 0) is shown locally without a server
        // request; otherwise the real purchase is sent.
        if (GlobalData.Instance.IsTutorialPlaying) {
            if (MainTutorial.Instance.kBuyHeroInfo.HeroIndex > 0) {
                this.ReqHeroBuyItemForTutorial(UserDataManager.Instance.GetUserDBKey(), menuCashShop._CashShopBuyPanelView.ShopIndex);
            } else {
                this.ReqHeroBuyItem(UserDataManager.Instance.GetUserDBKey(), menuCashShop._CashShopBuyPanelView.ShopIndex);
            }
        } else {
            this.ReqHeroBuyItem(UserDataManager.Instance.GetUserDBKey(), menuCashShop._CashShopBuyPanelView.ShopIndex);
        }
    }

    public void BuyPackageItemDo()
    {
    }

    /// <summary>
    /// Opens the package buy guide and registers CloseBuyGuide with the back button manager, so the
    /// back button closes it.
    /// </summary>
    public void OpenBuyGuide(){
        if (menuCashShop != null) {
            menuCashShop.OpenBuyGuide();
            // The back message names CloseBuyGuide on this object.
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseBuyGuide");            
        }
    }
    public void CloseBuyGuide(){
        if (menuCashShop != null) {
            menuCashShop.CloseBuyGuide();
        }
    }
    
    /// <summary>
    /// Crystal-pack buy button handler. It refuses the buy when the crystals granted would exceed
    /// the player's remaining cash room. It fills the panel with the store price, product code and
    /// reward count, then opens the accept window, whose confirm runs BuyCashAccept.
    /// </summary>
    public void BuyCash (GameObject Btn)
    {
        ZenShopBtnView Item_Script = Btn.transform.parent.parent.GetComponent<ZenShopBtnView>();
        if (Item_Script == null)
        {
            return;
        }

        if (menuCashShop._CashShopBuyPanelView == null)
        {
            return;
        }

        // Looks up the in-app row by the row's ShopIndex; a missing row ends the handler.
        WD_Publish.InAppItem.Values CashShopCash = TableManager.GetCashShopCash(Item_Script.ShopIndex);
        if (CashShopCash == null) {
            return;
        }

        // The crystals granted, including the bonus, must fit within GetRemainCash. Example:
        // remaining room 50 with a pack of 100 plus 20 is refused with a notice.
        if (UserDataManager.Instance.GetRemainCash() < (CashShopCash.ReturnCash + CashShopCash.BounsCash))
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001518));
            return;
        }

        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconCrystal00";
        // The currency icon is hidden because the price is the store's price string, shown in
        // Label_NeedPriceCash instead of the game-price label.
        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(false);
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.atlas = Item_Script.ItemImage.atlas;
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.spriteName = Item_Script.ItemImage.spriteName;
        menuCashShop._CashShopBuyPanelView.ShopIndex = Item_Script.ShopIndex;
        // The product code goes to the panel, where BuyCashAccept reads it.
        menuCashShop._CashShopBuyPanelView.ProductID = Item_Script.ProductID;
        menuCashShop._CashShopBuyPanelView.Label_Goods_Name.text = TableManager.GetETCString(350001189) ;
        menuCashShop._CashShopBuyPanelView.Label_Goods_Disc.text = TableManager.GetETCString(350001185) ;
        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.gameObject.SetActive (false);
        menuCashShop._CashShopBuyPanelView.Label_NeedPriceCash.gameObject.SetActive (true);
        menuCashShop._CashShopBuyPanelView.Label_NeedPriceCash.text = Item_Script.NeedZen.text;
        // Reward shown is ReturnCash plus any positive bonus; 100 plus 20 displays as "X" followed
        // by the formatted value of 120.
        int nReward = CashShopCash.ReturnCash;
        if (CashShopCash.BounsCash > 0)
        {
            nReward += CashShopCash.BounsCash;
        }

        menuCashShop._CashShopBuyPanelView.Obj_CashType.SetActive (true);
        // Obj_CashType is turned on only here. CloseBuyAcceptWindow and the other Buy* handlers
        // turn it off.
        menuCashShop._CashShopBuyPanelView.Label_RewardCrystal.text = "X" + TownMaster.Instance.NumberFormatConverter(nReward);
        // The SDK manager receives the displayed price text for the purchase.
        if (SolriTroSDKManager.Instance != null) {
            SolriTroSDKManager.Instance.szPayment = Item_Script.NeedZen.text;
        }

        // Confirming the panel runs BuyCashAccept.
        menuCashShop._CashShopBuyPanelView.Msg_BuyRequest.functionName = "BuyCashAccept";
        menuCashShop._CashShopBuyPanelView.SetNormalGacha();
        this.OpenBuyAcceptWindow();
    }

    /// <summary>
    /// SDK callback that hides the purchase-processing overlay.
    /// </summary>
    private void OnBuyProcessingClose() {
        menuCashShop.CashBuyProcessingObj.SetActive (false);
    }

    /// <summary>
    /// SDK callback for a finished store purchase. It hides the overlay, closes the accept window
    /// and shows the result popup with the given code.
    /// </summary>
    private void OnBuyResult(int iResultCode) {
        menuCashShop.CashBuyProcessingObj.SetActive (false);
        this.CloseBuyAcceptWindow();
        if (menuCashShop != null) {
            menuCashShop.Obj_BuyCashResult.Show(iResultCode);
        }
    }

    /// <summary>
    /// Confirm handler for crystal packs. It starts the store purchase of the panel's product code,
    /// with OnCompleteBuyItem as the callback.
    /// </summary>
    void BuyCashAccept()
    {
        // Returns without buying when the IAP helper reports that buying is blocked.
        if(SolriTroIAPImplement.IsBlockBuy()) {
            return;
        }

        // The purchase result arrives later through OnCompleteBuyItem.
        SolriTroIAPImplement.GetInstance().BuyInAppItem(menuCashShop._CashShopBuyPanelView.ProductID, new SolriTroIAPImplement.DelegateBuyInAppItem(OnCompleteBuyItem));
    }

    /// <summary>
    /// Store-purchase callback for crystal packs. It hides the overlay, shows the result popup with
    /// the result code, closes the accept window and refreshes the price colors.
    /// </summary>
    public void OnCompleteBuyItem(eNetResultShop eResult) {
        if (menuCashShop != null){
            if (menuCashShop.CashBuyProcessingObj != null) {
                menuCashShop.CashBuyProcessingObj.SetActive(false);
            }
            if (menuCashShop.Obj_BuyCashResult != null) {
                menuCashShop.Obj_BuyCashResult.Show((int)eResult);
            }
        }
        this.CloseBuyAcceptWindow();
        // Balances may have changed, so all tabs are recolored.
        this.UpdateViewList();
    }

    /// <summary>
    /// Store-purchase callback for gem, evolution-stone and gacha-box purchases. It closes the
    /// windows, refreshes the price colors and shows one of three notices picked by the result
    /// code.
    /// </summary>
    public void OnCompleteBuyItemForPresentBox(eNetResultShop eResult) {
        if (menuCashShop != null && menuCashShop.CashBuyProcessingObj != null) {
            menuCashShop.CashBuyProcessingObj.SetActive (false);
        }
        this.CloseBuyAcceptWindow();
        this.UpdateViewList();

        // Result code 0 shows the success notice, a user cancel has its own notice, and every
        // other code is turned into a message from the shop protocol's error table for the
        // player's region.
        if ((int)eResult == 0) {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002964));
        } else if (eResult == eNetResultShop.eFailure_CashItem_UserCanceled) {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350003075));
        } else {
            // The error table is keyed by the result code, the "WD_ProtocolShop" protocol name and
            // the region code.
            TownMaster.Instance.OnNoticeMessage(TableManager.GetErrorMessage((int)eResult, "WD_ProtocolShop", GlobalData.Instance.mRegionCode));
        }
    }

    /// <summary>
    /// Gem buy button handler. It checks the row's currency balance as BuyHero does and refuses
    /// when the bundle would overflow the warehouse. It records whether the row is store-priced,
    /// fills the panel and opens the accept window, whose confirm runs BuyJewelhAccept.
    /// </summary>
    public void BuyJewel(GameObject Btn)
    {
        ZenShopBtnView Item_Script = Btn.transform.parent.parent.GetComponent<ZenShopBtnView>();
        if (Item_Script == null)
        {
            return;
        }

        if (menuCashShop._CashShopBuyPanelView == null)
        {
            return;
        }

        menuCashShop._CashShopBuyPanelView.Obj_CashType.SetActive (false);
        // The currency is read again from the gem table by ShopIndex. A store-priced row normally
        // has no positive cost and skips these checks.
        if (TableManager.GetCashShopGem(Item_Script.ShopIndex).NeedGold > 0) {
            if (UserDataManager.Instance.GetGold() < Item_Script.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconGold00";
        } else if (TableManager.GetCashShopGem(Item_Script.ShopIndex).NeedManastone > 0) {
            if (UserDataManager.Instance.GetManaStone() < Item_Script.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconManaStone00";
        } else if (TableManager.GetCashShopGem(Item_Script.ShopIndex).NeedSoul > 0) {
            if (UserDataManager.Instance.GetSoul() < Item_Script.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconSoul00";
        } else if (TableManager.GetCashShopGem(Item_Script.ShopIndex).NeedCrystal > 0) {
            // A crystal shortage opens the go-to-cash popup instead of showing a notice.
            if (Item_Script.NeedCash > UserDataManager.Instance.GetCash()) {
                this.OpenGoCashShop();
                return;
            }
            if (UserDataManager.Instance.GetCash() < Item_Script.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001222));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconCrystal00";
        }


        // Count is the number of gems the bundle adds.
        int getTum = TableManager.GetCashShopGem(Item_Script.ShopIndex).Count;
        int getCount = 0;
        // Adds up m_nCount over every stored item to get the warehouse fill.
        foreach (WD_Struct.ItemInfo Temp in UserDataManager.Instance.MyStoreHouseItemList.elementVector)
        {
            getCount += Temp.m_nCount;
        }
        int whMaxCount = UserDataManager.Instance.GetWareHouseMaxCount();
        // Refused when fill plus bundle exceeds the warehouse maximum. Example: 95 stored, bundle
        // of 9 and maximum 100 make 104, so a notice is shown.
        if (getCount + getTum > whMaxCount)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001225) );
            return;
        }


        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(true);

		// IsIAP on the panel decides in BuyJewelhAccept whether a store purchase or a server gem
		// request is made. Store-priced rows also hide the currency icon.
		if (Item_Script.IsCash) {
			menuCashShop._CashShopBuyPanelView.IsIAP = 1;
			menuCashShop._CashShopBuyPanelView.ProductID = Item_Script.ProductID;

			menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(false);

		} else {
			menuCashShop._CashShopBuyPanelView.IsIAP = 0;
			menuCashShop._CashShopBuyPanelView.ProductID = Item_Script.ProductID;

			menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(true);
		}

		menuCashShop._CashShopBuyPanelView.Spr_ItemName.atlas = Item_Script.ItemImage.atlas;
		menuCashShop._CashShopBuyPanelView.Spr_ItemName.spriteName = Item_Script.ItemImage.spriteName;
		menuCashShop._CashShopBuyPanelView.ShopIndex = Item_Script.ShopIndex;
		menuCashShop._CashShopBuyPanelView.Label_Goods_Name.text = TableManager.GetETCString(350001190);
		menuCashShop._CashShopBuyPanelView.Label_Goods_Disc.text = TableManager.GetETCString(350001185);
		menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.gameObject.SetActive (true);
		menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.text = Item_Script.NeedZen.text;
		menuCashShop._CashShopBuyPanelView.Label_NeedPriceCash.gameObject.SetActive (false);
		// Confirming the panel runs BuyJewelhAccept.
		menuCashShop._CashShopBuyPanelView.Msg_BuyRequest.functionName = "BuyJewelhAccept";


        menuCashShop._CashShopBuyPanelView.SetNormalGacha();
        this.OpenBuyAcceptWindow();
    }

    /// <summary>
    /// Confirm handler for gems. Store-priced gems are bought through the IAP helper with the
    /// present-box callback; the others go to ReqJewelItem.
    /// </summary>
    void BuyJewelhAccept()
    {
        if (menuCashShop._CashShopBuyPanelView.IsIAP == 1) {
			SolriTroIAPImplement.GetInstance().BuyInAppItem(menuCashShop._CashShopBuyPanelView.ProductID, new SolriTroIAPImplement.DelegateBuyInAppItem(OnCompleteBuyItemForPresentBox));
		} else {
			this.ReqJewelItem(UserDataManager.Instance.GetUserDBKey(), menuCashShop._CashShopBuyPanelView.ShopIndex);
		}


    }

    /// <summary>
    /// Buys the same gem bundle again from a gem result view. It reads the costs straight from the
    /// gem table for the panel's ShopIndex. Every exit, including a refusal, closes the gem result
    /// views before the notice or popup shows.
    /// </summary>
    public void BuyJewel_OneMore()
    {
        // Same order as BuyJewel: gold, mana stone, soul, then crystal; shortages show a notice
        // and close the result views.
        if (TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).NeedGold > 0) {
            if (UserDataManager.Instance.GetGold() < TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).NeedGold) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                this.CloseGetGemWindow();
                return;
            }
        } else if (TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).NeedManastone > 0) {
            if (UserDataManager.Instance.GetManaStone() < TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).NeedManastone) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                this.CloseGetGemWindow();
                return;
            }
        } else if (TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).NeedSoul > 0) {
            if (UserDataManager.Instance.GetSoul() < TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).NeedSoul) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                this.CloseGetGemWindow();
                return;
            }
        } else if (TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).NeedCrystal > 0) {
            if (UserDataManager.Instance.GetCash() < TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).NeedCrystal) {
                this.CloseGetGemWindow();
                this.OpenGoCashShop();
                return;
            }
            if (UserDataManager.Instance.GetCash() < TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).NeedCrystal) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001222));
                this.CloseGetGemWindow();
                return;
            }
        }

        // Same warehouse test as BuyJewel: total stored count plus the bundle count must not
        // exceed the warehouse maximum.
        int getTum = TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).Count;
        int getCount = 0;
        foreach (WD_Struct.ItemInfo Temp in UserDataManager.Instance.MyStoreHouseItemList.elementVector)
        {
            getCount += Temp.m_nCount;
        }
        int whMaxCount = UserDataManager.Instance.GetWareHouseMaxCount();
        if (getCount + getTum > whMaxCount)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001225));
            this.CloseGetGemWindow();
            return;
        }

        // Result views are closed before the new purchase, so the next result opens over a clean
        // screen.
        this.CloseGetGemWindow();

        // Store or server purchase, chosen by the panel's IsIAP as set in BuyJewel.
        if (menuCashShop._CashShopBuyPanelView.IsIAP == 1) {
            SolriTroIAPImplement.GetInstance().BuyInAppItem(menuCashShop._CashShopBuyPanelView.ProductID, new SolriTroIAPImplement.DelegateBuyInAppItem(OnCompleteBuyItemForPresentBox));
        } else {
            this.ReqJewelItem(UserDataManager.Instance.GetUserDBKey(), menuCashShop._CashShopBuyPanelView.ShopIndex);
        }
    }

    /// <summary>
    /// Evolution-stone buy button handler. It compares balances using the row's per-currency fields
    /// set by SettingItemPrefab_EStone, applies the warehouse cap as BuyJewel does, fills the panel
    /// and opens the accept window, whose confirm runs BuyEStoneAccept.
    /// </summary>
    public void BuyEStone (GameObject Btn)
    {
        ZenShopBtnView Item_Script = Btn.transform.parent.parent.GetComponent<ZenShopBtnView>();
        if (Item_Script == null)
        {
            return;
        }

        if (menuCashShop._CashShopBuyPanelView == null)
        {
            return;
        }

        menuCashShop._CashShopBuyPanelView.Obj_CashType.SetActive (false);
        // The currency is read from the evolution table by ShopIndex, and the row field matching
        // that currency holds the cost.
        if (TableManager.GetEStoneShop(Item_Script.ShopIndex).NeedGold > 0) {
            if (UserDataManager.Instance.GetGold() < Item_Script.NeedGold) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconGold00";
        } else if (TableManager.GetEStoneShop(Item_Script.ShopIndex).NeedManastone > 0) {
            if (UserDataManager.Instance.GetManaStone() < Item_Script.NeedManaStone) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconManaStone00";
        }  else if (TableManager.GetEStoneShop(Item_Script.ShopIndex).NeedSoul > 0) {
            if (UserDataManager.Instance.GetSoul() < Item_Script.NeedSoul) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconSoul00";
        } else if (TableManager.GetEStoneShop(Item_Script.ShopIndex).NeedCrystal > 0) {
            if (Item_Script.NeedCrystal > UserDataManager.Instance.GetCash()) {
                this.OpenGoCashShop();
                return;
            }
            if (UserDataManager.Instance.GetCash() < Item_Script.NeedCrystal) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001222));
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconCrystal00";
        }


        int getTum = TableManager.GetEStoneShop(Item_Script.ShopIndex).Count;
        int getCount = 0;
        foreach (WD_Struct.ItemInfo Temp in UserDataManager.Instance.MyStoreHouseItemList.elementVector)
        {
            getCount += Temp.m_nCount;
        }
        int whMaxCount = UserDataManager.Instance.GetWareHouseMaxCount();
        if (getCount + getTum > whMaxCount)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001225));
            return;
        }


        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(true);
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.atlas = Item_Script.ItemImage.atlas;
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.spriteName = Item_Script.ItemImage.spriteName;
        menuCashShop._CashShopBuyPanelView.ShopIndex = Item_Script.ShopIndex;

		// Same store-or-game split as BuyJewel, recorded in the panel's IsIAP.
		if (Item_Script.IsCash) {
			menuCashShop._CashShopBuyPanelView.IsIAP = 1;
			menuCashShop._CashShopBuyPanelView.ProductID = Item_Script.ProductID;

			menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(false);

		} else {
			menuCashShop._CashShopBuyPanelView.IsIAP = 0;
			menuCashShop._CashShopBuyPanelView.ProductID = Item_Script.ProductID;

			menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(true);
		}

        // The title comes from the item-name table rather than the ETC strings used by the other
        // tabs.
        menuCashShop._CashShopBuyPanelView.Label_Goods_Name.text = TableManager.GetItemNameByNameIndex(340210244);
        menuCashShop._CashShopBuyPanelView.Label_Goods_Disc.text = TableManager.GetETCString(350001185);
        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.gameObject.SetActive(true);
        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.text = Item_Script.NeedZen.text;
        menuCashShop._CashShopBuyPanelView.Label_NeedPriceCash.gameObject.SetActive(false);
        // Confirming the panel runs BuyEStoneAccept.
        menuCashShop._CashShopBuyPanelView.Msg_BuyRequest.functionName = "BuyEStoneAccept";

        menuCashShop._CashShopBuyPanelView.SetNormalGacha();
        this.OpenBuyAcceptWindow();
    }

    /// <summary>
    /// Confirm handler for evolution stones: a store purchase when IsIAP is 1, otherwise
    /// ReqEStoneItem with the panel's ShopIndex.
    /// </summary>
    void BuyEStoneAccept()
    {
        if (menuCashShop._CashShopBuyPanelView.IsIAP == 1) {
            SolriTroIAPImplement.GetInstance().BuyInAppItem(menuCashShop._CashShopBuyPanelView.ProductID, new SolriTroIAPImplement.DelegateBuyInAppItem(OnCompleteBuyItemForPresentBox));
        }else{
            this.ReqEStoneItem(menuCashShop._CashShopBuyPanelView.ShopIndex);
        }
    }

    /// <summary>
    /// Resource-exchange buy button handler. It checks the crystal price, skips locked rows priced
    /// at 0, refuses gold or mana-stone exchanges when that storage is already full, fills the
    /// panel and opens the accept window, whose confirm runs BuyResourceAccept.
    /// </summary>
    public void BuyResource (GameObject Btn)
    {
        ZenShopBtnView Item_Script = Btn.transform.parent.parent.GetComponent<ZenShopBtnView>();
        if (Item_Script == null)
        {
            return;
        }

        if (menuCashShop._CashShopBuyPanelView == null)
        {
            return;
        }

        menuCashShop._CashShopBuyPanelView.Obj_CashType.SetActive (false);
        // A crystal shortage opens the go-to-cash popup.
        if (Item_Script.NeedCash > UserDataManager.Instance.GetCash())
        {
            this.OpenGoCashShop();
            return;
        }

        // The client-computed price is stored on the panel; BuyResourceAccept sends it to the
        // server with the shop index.
        menuCashShop._CashShopBuyPanelView.ShopIndex = Item_Script.ShopIndex;
        menuCashShop._CashShopBuyPanelView.NeedCash = Item_Script.NeedCash;

        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.gameObject.SetActive (true);
        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.text = TownMaster.Instance.NumberFormatConverter(menuCashShop._CashShopBuyPanelView.NeedCash);
        menuCashShop._CashShopBuyPanelView.Label_NeedPriceCash.gameObject.SetActive (false);

        if (UserDataManager.Instance.GetCash() < Item_Script.NeedCash)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001222));
            return;
        }

        // A price of 0 means the row is locked (no room left), so the handler returns without a
        // message.
        if (menuCashShop._CashShopBuyPanelView.NeedCash == 0)
        {
            return;
        }

        // A gold or mana-stone exchange is refused when that storage is at or above its maximum.
        if (TableManager.GetCashShopResource(Item_Script.ShopIndex).ExchangeGold > 0)
        {
            if (UserDataManager.Instance.GetGold() >= UserDataManager.Instance.GetMaxGold())
            {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001226));
                return;
            }
        }
        else if (TableManager.GetCashShopResource(Item_Script.ShopIndex).ExchangeManaStone > 0)
        {
            if (UserDataManager.Instance.GetManaStone() >= UserDataManager.Instance.GetMaxManaStone())
            {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001227));
                return;
            }
        }

        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconCrystal00";
        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(true);
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.atlas = Item_Script.ItemImage.atlas;
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.spriteName = Item_Script.ItemImage.spriteName;
        menuCashShop._CashShopBuyPanelView.Label_Goods_Name.text = TableManager.GetETCString(350001191);
        menuCashShop._CashShopBuyPanelView.Label_Goods_Disc.text = TableManager.GetETCString(350001185);
        // Confirming the panel runs BuyResourceAccept.
        menuCashShop._CashShopBuyPanelView.Msg_BuyRequest.functionName = "BuyResourceAccept";

        menuCashShop._CashShopBuyPanelView.SetNormalGacha();
        this.OpenBuyAcceptWindow();
    }

    /// <summary>
    /// Confirm handler for resources. It sends the shop index together with the crystal price
    /// stored on the panel.
    /// </summary>
    void BuyResourceAccept()
    {
        this.ReqResourceBuyItem(UserDataManager.Instance.GetUserDBKey(), menuCashShop._CashShopBuyPanelView.ShopIndex, menuCashShop._CashShopBuyPanelView.NeedCash);
    }

    /// <summary>
    /// Shield buy button handler. While UserDataManager.Existed is nonzero it only shows a notice.
    /// An active shield leads to the warning window first; otherwise the accept window opens, and
    /// confirming runs BuyShieldAccept.
    /// </summary>
    public void BuyShield(GameObject Btn)
    {
        // The same Existed test is repeated in BuyShieldAccept, because the state can change while
        // a window is open.
        if (UserDataManager.Instance.Existed != 0)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
            return;
        }

        ZenShopBtnView Item_Script = Btn.transform.parent.parent.GetComponent<ZenShopBtnView>();
        if (Item_Script == null)
        {
            return;
        }

        if (menuCashShop._CashShopBuyPanelView == null)
        {
            return;
        }

        menuCashShop._CashShopBuyPanelView.Obj_CashType.SetActive (false);

		// A crystal shortage opens the go-to-cash popup.
		if (Item_Script.NeedCash > UserDataManager.Instance.GetCash())
		{
            this.OpenGoCashShop();
			return;
		}

        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconCrystal00";
        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(true);

        menuCashShop._CashShopBuyPanelView.ShopIndex = Item_Script.ShopIndex;
        menuCashShop._CashShopBuyPanelView.NeedCash = Item_Script.NeedCash;

        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.gameObject.SetActive (true);
        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.text = Item_Script.NeedZen.text;
        menuCashShop._CashShopBuyPanelView.Label_NeedPriceCash.gameObject.SetActive (false);
        if (UserDataManager.Instance.GetCash() < Item_Script.NeedCash)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001222));
            return;
        }

        menuCashShop._CashShopBuyPanelView.Spr_ItemName.atlas = Item_Script.ItemImage.atlas;
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.spriteName = Item_Script.ItemImage.spriteName;
        menuCashShop._CashShopBuyPanelView.Label_Goods_Name.text = TableManager.GetETCString(350001192) ;
        menuCashShop._CashShopBuyPanelView.Label_Goods_Disc.text = TableManager.GetETCString(350001185);
        menuCashShop._CashShopBuyPanelView.Msg_BuyRequest.functionName = "BuyShieldAccept";

        menuCashShop._CashShopBuyPanelView.SetNormalGacha();
        // With a shield still running, the warning window opens instead of the accept window.
        // OpenBuyAcceptWindow closes the warning window, so the two never show together.
        if (UserDataManager.Instance.MyShield.m_fRemainSec > 0.0f)
        {
            this.OpenBuyWarnningWindow();
        }
        else
        {
            this.OpenBuyAcceptWindow();
        }
    }

    /// <summary>
    /// Confirm handler for shields. It checks Existed again and then sends the shield purchase for
    /// the panel's ShopIndex.
    /// </summary>
    void BuyShieldAccept()
    {
        // Checked again at confirm time, because the condition may have changed since BuyShield.
        if (UserDataManager.Instance.Existed != 0)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
            return;
        }
        this.ReqBuyShield(UserDataManager.Instance.GetUserDBKey(), menuCashShop._CashShopBuyPanelView.ShopIndex);
    }

    /// <summary>
    /// Stage-key buy button handler. It checks crystals and refuses when the keys would pass the
    /// global key cap, then opens the accept window, whose confirm runs BuyStageKeyAccept.
    /// </summary>
    public void BuyStageKey(GameObject Btn)
    {
        ZenShopBtnView Item_Script = Btn.transform.parent.parent.GetComponent<ZenShopBtnView>();
        if (Item_Script == null)
        {
            return;
        }

        if (menuCashShop._CashShopBuyPanelView == null)
        {
            return;
        }

        menuCashShop._CashShopBuyPanelView.Obj_CashType.SetActive (false);
        // A crystal shortage opens the go-to-cash popup.
        if (Item_Script.NeedCrystal > UserDataManager.Instance.GetCash())
        {
            this.OpenGoCashShop();
            return;
        }

        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconCrystal00";
        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(true);
        menuCashShop._CashShopBuyPanelView.ShopIndex = Item_Script.ShopIndex;
        // The panel is filled before the cap check below, so a refused buy leaves it filled but
        // not opened.
        menuCashShop._CashShopBuyPanelView.NeedCash = Item_Script.NeedCash;

        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.gameObject.SetActive (true);
        menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.text = Item_Script.NeedZen.text;
        menuCashShop._CashShopBuyPanelView.Label_NeedPriceCash.gameObject.SetActive (false);

        if (UserDataManager.Instance.GetCash() < Item_Script.NeedCrystal)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001222));
            return;
        }

        menuCashShop._CashShopBuyPanelView.Spr_ItemName.atlas = Item_Script.ItemImage.atlas;
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.spriteName = Item_Script.ItemImage.spriteName;

        menuCashShop._CashShopBuyPanelView.Label_Goods_Name.text = TableManager.GetETCString(350002310) ;
        menuCashShop._CashShopBuyPanelView.Label_Goods_Disc.text = TableManager.GetETCString(350001185);
        menuCashShop._CashShopBuyPanelView.SetNormalGacha();
        menuCashShop._CashShopBuyPanelView.Msg_BuyRequest.functionName = "BuyStageKeyAccept";
        menuCashShop._CashShopBuyPanelView.SetNormalGacha();

        // Current keys plus the row's StageKeyCount must not exceed GT_STAGEKEY_COUNT. Example: 8
        // keys, a bundle of 5 and a cap of 10 make 13, so a notice is shown.
        if (UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount + Item_Script.StageKeyCount > TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_STAGEKEY_COUNT).GlobalTypeValue)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002357));
            return;
        }


        this.OpenBuyAcceptWindow();
    }

    /// <summary>
    /// Confirm handler for stage keys: sends the request for the panel's ShopIndex.
    /// </summary>
    void BuyStageKeyAccept()
    {
        this.ReqBuyStageKey(menuCashShop._CashShopBuyPanelView.ShopIndex);
    }

    /// <summary>
    /// Gacha-box buy button handler. It refuses ad-reward boxes while the free-gacha cooldown runs
    /// and checks the balance for priced boxes. It fills the panel in the free or normal layout and
    /// opens the accept window.
    /// </summary>
    public void BuyGachaBox (GameObject Btn) {
        ZenShopBtnView Item_Script = Btn.transform.parent.parent.GetComponent<ZenShopBtnView>();
        if (Item_Script == null) {
            return;
        }

        if (menuCashShop._CashShopBuyPanelView == null) {
            return;
        }

        // The gacha table row is needed for the price fields and the IsMovieReward flag; a missing
        // row ends the handler.
        WD_Shop.GachaBox_Shop.Values temp = TableManager.GetGachaBox(Item_Script.ShopIndex);
        if (temp == null) {
            return;
        }

        // A positive remaining free-gacha time refuses the ad-reward box with a notice.
        if (temp.IsMovieReward == 1 && ContentsManager.Instance.GetFreeGachaRemainTime() > 0.0f) {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350003148));
            return;
        }

        // Priced boxes are checked using the row's per-currency fields; a crystal shortage opens
        // the go-to-cash popup.
        if (temp.NeedGold > 0) {
            if (UserDataManager.Instance.GetGold() < Item_Script.NeedGold) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069) );
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconGold00";            
        } else if (temp.NeedManastone > 0) {
            if (UserDataManager.Instance.GetManaStone() < Item_Script.NeedManaStone) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069) );
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconManaStone00";
        } else if (temp.NeedSoul > 0) {
            if (UserDataManager.Instance.GetSoul() < Item_Script.NeedSoul) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069) );
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconSoul00";
        } else if (temp.NeedCrystal > 0) {
            if (UserDataManager.Instance.GetCash() < Item_Script.NeedCrystal) {
                this.OpenGoCashShop();
                return;
            }
            if (UserDataManager.Instance.GetCash() < Item_Script.NeedCrystal) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001222) );
                return;
            }
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.spriteName = "IconCrystal00";
        }


        menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(true);

        menuCashShop._CashShopBuyPanelView.Spr_ItemName.atlas = Item_Script.ItemImage.atlas;
        menuCashShop._CashShopBuyPanelView.Spr_ItemName.spriteName = Item_Script.ItemImage.spriteName;
        menuCashShop._CashShopBuyPanelView.ShopIndex = Item_Script.ShopIndex;
        // Store-priced boxes set the panel's IsIAP, which BuyGachaBoxAccept reads.
        if (Item_Script.IsCash) {
            menuCashShop._CashShopBuyPanelView.IsIAP = 1;
            menuCashShop._CashShopBuyPanelView.ProductID = Item_Script.ProductID;

            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(false);
            
        } else {
            menuCashShop._CashShopBuyPanelView.IsIAP = 0;
            menuCashShop._CashShopBuyPanelView.ProductID = Item_Script.ProductID;           

            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(true);
        }
        menuCashShop._CashShopBuyPanelView.Label_Goods_Name.text = TableManager.GetETCString(350003090);
        // Ad-reward boxes hide the currency icon, take the price and description texts from the
        // ETC table and switch the panel to its free-gacha layout. No confirm method name is set
        // in this branch.
        if (temp.IsMovieReward == 1) {
            menuCashShop._CashShopBuyPanelView.Spr_PriceIcon.gameObject.SetActive(false);
            menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.text = TableManager.GetETCString(350003024);
            menuCashShop._CashShopBuyPanelView.Label_Goods_Disc.text = TableManager.GetETCString(350003151);
            menuCashShop._CashShopBuyPanelView.SetFreeGacha();
        } else {
            // Priced boxes show the row's price text, and confirming runs BuyGachaBoxAccept.
            menuCashShop._CashShopBuyPanelView.Label_Goods_Disc.text = TableManager.GetETCString(350001185);
            menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.gameObject.SetActive (true);
            menuCashShop._CashShopBuyPanelView.Label_Goods_Price_Cash.text = Item_Script.NeedZen.text;
            menuCashShop._CashShopBuyPanelView.Label_NeedPriceCash.gameObject.SetActive (false);
            menuCashShop._CashShopBuyPanelView.Msg_BuyRequest.functionName = "BuyGachaBoxAccept";
            menuCashShop._CashShopBuyPanelView.SetNormalGacha();
        }

        this.OpenBuyAcceptWindow();
    }

    /// <summary>
    /// Confirm handler for priced gacha boxes: a store purchase when IsIAP is 1, otherwise
    /// ReqBuyGachaBox with the panel's ShopIndex.
    /// </summary>
    void BuyGachaBoxAccept () {
        if (menuCashShop._CashShopBuyPanelView.IsIAP == 1) {
			SolriTroIAPImplement.GetInstance().BuyInAppItem(menuCashShop._CashShopBuyPanelView.ProductID, new SolriTroIAPImplement.DelegateBuyInAppItem(OnCompleteBuyItemForPresentBox));
		} else{
			this.ReqBuyGachaBox(menuCashShop._CashShopBuyPanelView.ShopIndex);
		}
    }

    /// <summary>
    /// Plays a rewarded ad for the free gacha box. The box itself is requested only from
    /// onCompleteShowUnityAds when the ad finishes.
    /// </summary>
    void BuyFreeGachaBoxAccept() {
       	// Shows a notice and stops when no rewarded ad is ready.
       	if (AdsRewardManager.Instance.IsReadyRewardMovie() == false) {
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350003456));
            return;
        }

		// The back button and the SDK processing flag are paused while the ad plays;
		// onCompleteShowUnityAds clears both.
		if (BackButtonManager.Instance != null) {
			BackButtonManager.Instance.PauseUseBackbutton = true;
		}

		// The SDK processing flag is set for the duration of the ad.
		SolriTroSDKManager.Instance.SetProcessingFlag(true);
		// onCompleteShowUnityAds is passed again as this call's completion callback.
		AdsRewardManager.Instance.ShowRewardsUnityAds(new AdsRewardManager.OnCompleteShowUnityAds(onCompleteShowUnityAds));
    }

	/// <summary>
	/// Ad completion callback. It re-enables the back button and clears the SDK processing flag for
	/// every result, and requests the free box only for a finished ad.
	/// </summary>
	public void onCompleteShowUnityAds(UnityEngine.Advertisements.ShowResult eResult) {
		if (BackButtonManager.Instance != null) {
			BackButtonManager.Instance.PauseUseBackbutton = false;
		}
		SolriTroSDKManager.Instance.SetProcessingFlag(false);

        // Only Finished sends ReqBuyGachaBox for the panel's ShopIndex; Skipped and Failed just
        // re-enable the back button again.
        if (eResult == UnityEngine.Advertisements.ShowResult.Finished) {
            this.ReqBuyGachaBox(menuCashShop._CashShopBuyPanelView.ShopIndex);
        } else if (eResult == UnityEngine.Advertisements.ShowResult.Skipped) {
			if (BackButtonManager.Instance != null) {
				BackButtonManager.Instance.PauseUseBackbutton = false;
			}
        } else if (eResult == UnityEngine.Advertisements.ShowResult.Failed) {
			if (BackButtonManager.Instance != null) {
				BackButtonManager.Instance.PauseUseBackbutton = false;
			}
        }
	}

    /// <summary>
    /// Fills the get-hero window: it spawns the hero's 3D model under HeroPrefab_Parent and points
    /// the touch rotator at it. It then sets the name and star-grade labels.
    /// </summary>
    public void SettingGetHeroWindow(WD_Struct.HeroInfo HeroInfo)
    {
        // HeroPrefab_Inst is passed by ref, so the new model replaces the reference kept for
        // ClearGetHeroWindow.
        TownMaster.Instance.Set3DHeroObjForUI(ref HeroPrefab_Inst, menuCashShop.HeroPrefab_Parent, HeroInfo.m_nUnitIndex);
        ObjTouchRotate TouchRotate = menuCashShop.HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
        if (TouchRotate != null)
        {
            TouchRotate.target = HeroPrefab_Inst.transform;
        }

        // The label is the hero's type name and name joined by a space.
        menuCashShop.Label_GetHeroName.text = TableManager.GetHeroTypeName(HeroInfo.m_nUnitIndex) +" "+ TableManager.GetHeroName(HeroInfo.m_nUnitIndex);
        // Star text is built from the hero's class and maximum class in the hero table.
        menuCashShop.Label_GetHeroClss.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).MaxClass);
    }

    /// <summary>
    /// Removes the 3D hero model created by SettingGetHeroWindow.
    /// </summary>
    public void ClearGetHeroWindow()
    {
        TownMaster.Instance.Clear3DHeroObjForUI(HeroPrefab_Inst, menuCashShop.HeroPrefab_Parent);
    }

    /// <summary>
    /// Brings back the tab bar and base menu and closes both single-hero result views.
    /// </summary>
    public void CloseAllGetHeroView(){
        if (menuCashShop.Obj_TapsParent != null) {
            menuCashShop.Obj_TapsParent.SetActive(true);
        } 
        OnBaseMenu (false);
        menuCashShop.GetNormalItem_1.Close();
        menuCashShop.GetSpecialItem_1.Close();
    }

    public void OpenGetGoodsWindow()
    {
    }

    /// <summary>
    /// Leaves the shop for the lobby. It re-enables isAllowBoobooNotice, restores the defence
    /// camera culling mask and releases the back-button lock that result views set.
    /// </summary>
    public void ChangeToLobbyView(){
        TownMaster.Instance.isAllowBoobooNotice = true;
        TownMaster.Instance.ChangeToLobbyView();

        if (DefenceBattleBoard.Instance != null) {
            DefenceBattleBoard.Instance.BaseDefenceCameraCullingMask ();
        }

        // Clears the lock set when a result view opened.
        GlobalData.Instance.BackButtonLock = false;
    }

    /// <summary>
    /// Closes the hero result screens. It removes the 3D model, re-shows the hero grid and tabs,
    /// closes both single-hero views and restores the defence camera culling mask.
    /// </summary>
    public void CloseGetGoodsWindow()
    {
        ClearGetHeroWindow();

        if (menuCashShop.Category_Hero != null){
            menuCashShop.Category_Hero.gameObject.SetActive(true);
        }

        CloseAllGetHeroView();

        if (DefenceBattleBoard.Instance != null) {
            DefenceBattleBoard.Instance.BaseDefenceCameraCullingMask ();
        }
    }

    /// <summary>
    /// Moves every tab view to the Hide layer without changing any checkbox.
    /// </summary>
    public void InvokeCloseAllWindow()
    {
        for (int i = 0; i < menuCashShop.ShopScrollViews.Length; i++) {
            GameObject ShopView = menuCashShop.ShopScrollViews[i];
            NGUITools.SetLayer(ShopView, LayerMask.NameToLayer("Hide"));
        }
    }

    /// <summary>
    /// Shows the go-to-cash popup and registers CloseGoCashShop with the back button manager. The
    /// back message is registered even when the popup object is missing.
    /// </summary>
    public void OpenGoCashShop(){
        if (Obj_GoCashShop != null) {
            Obj_GoCashShop.SetActive(true);
        }
        // The back message names CloseGoCashShop on this object.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGoCashShop");
    }
    public void CloseGoCashShop(){
        if (Obj_GoCashShop != null) {
            Obj_GoCashShop.SetActive(false);
        }
    }

    /// <summary>
    /// Makes the clicked row the selection, sets the panel's normal layout and accept-window texts,
    /// then opens the accept window.
    /// </summary>
    void InvokeSelectItem(GameObject Item)
    {
        // The row view is two transforms above the clicked object.
        menuCashShop.SelectItem = Item.transform.parent.parent.GetComponent<ZenShopBtnView>();
        menuCashShop._CashShopBuyPanelView.SetNormalGacha();
        SettingBuyAcceptWindow(menuCashShop.SelectItem);


        this.OpenBuyAcceptWindow();
    }

    /// <summary>
    /// Fills the accept window with the row's icon, a title chosen by tab and the row's price text.
    /// </summary>
    void SettingBuyAcceptWindow(ZenShopBtnView Item)
    {
        menuCashShop.BuyAcceptWindow_Spr_ItemImg = Item.ItemImage;
        // Tab_Pakage has no case, so a package row leaves the previous title in place.
        switch (Item.TabType)
        {
            case TabType.Tab_Crystal:
                menuCashShop.BuyAcceptWindow_ItemName.text = TableManager.GetETCString(350001189) ;
                break;
            case TabType.Tab_Gem:
                menuCashShop.BuyAcceptWindow_ItemName.text = TableManager.GetETCString(350001190) ;
                break;
            case TabType.Tab_Hero:
                menuCashShop.BuyAcceptWindow_ItemName.text = TableManager.GetETCString(350001188) ;
                break;
            case TabType.Tab_Resource:
                menuCashShop.BuyAcceptWindow_ItemName.text = TableManager.GetETCString(350001191) ;
                break;
            case TabType.Tab_Shield:
                menuCashShop.BuyAcceptWindow_ItemName.text = TableManager.GetETCString(350001192) ;
                break;
            case TabType.Tab_StageKey:
                menuCashShop.BuyAcceptWindow_ItemName.text = TableManager.GetETCString(350002310) ;
                break;
        }

        menuCashShop.BuyAcceptWindow_NeedCash.text = Item.NeedZen.text;
    }

    /// <summary>
    /// Shows the accept window and registers CloseBuyAcceptWindow with the back button manager when
    /// the window exists. It always closes the warning window afterwards.
    /// </summary>
    void OpenBuyAcceptWindow()
    {
        if (menuCashShop.BuyAcceptWindow != null)
        {
            menuCashShop.BuyAcceptWindow.SetActive(true);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseBuyAcceptWindow");
        }

        // Closing the warning window here means the two windows never show together.
        CloseBuyWarnningWindow();
    }

    /// <summary>
    /// Hides the accept window and the crystal-pack details block, so the next purchase of another
    /// kind does not show them.
    /// </summary>
    public void CloseBuyAcceptWindow()
    {
        if (menuCashShop.BuyAcceptWindow != null)
        {
            menuCashShop.BuyAcceptWindow.SetActive(false);
            // Obj_CashType is hidden only when the buy panel exists.
            if (menuCashShop._CashShopBuyPanelView != null) {
                menuCashShop._CashShopBuyPanelView.Obj_CashType.SetActive (false);
            }
        }
    }

    /// <summary>
    /// Generic confirm handler: sends a use-item purchase for the selected row's ShopIndex when a
    /// row is selected.
    /// </summary>
    void BuyAccept()
    {
        int NeedCash = 0;
        int MyCash = UserDataManager.Instance.GetCash();

        if (NeedCash > MyCash)
        {
            return;
        }

        // Nothing is sent when no row is selected.
        if(menuCashShop.SelectItem != null) {
            ReqUseItemBuy(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, menuCashShop.SelectItem.ShopIndex);
        }
    }

    /// <summary>
    /// Shows exactly one tab: the view at index Number goes on the GUI layer with its tab checked,
    /// and every other view is hidden and unchecked. A Number outside the arrays hides every view.
    /// </summary>
    public void ForceSelectCategory(int Number)
    {
        for (int i = 0; i < menuCashShop.ShopScrollViews.Length; i++) {
            GameObject ShopView = menuCashShop.ShopScrollViews[i];
            // Every Taps entry must exist and carry a UICheckbox; TapInit skips null tabs, but
            // this loop does not.
            GameObject ShopTap = menuCashShop.Taps[i].gameObject;
            // The layer controls visibility: "GUI" is drawn by the shop camera, "Hide" is not.
            NGUITools.SetLayer(ShopView, LayerMask.NameToLayer(i == Number ? "GUI" : "Hide"));
            if (i == Number)
            {
                ShopTap.GetComponent<UICheckbox>().isChecked = true;
                menuCashShop.TapControllerViews[i].Checked();
            }
            else
            {
                ShopTap.GetComponent<UICheckbox>().isChecked = false;
                menuCashShop.TapControllerViews[i].DisCheck();
            }
        }
    }

    public void DeleteBackMessage()
    {
        BackButtonManager.Instance.DeleteBackMessage();
    }

    /// <summary>
    /// Tab button handler: turns the button's BtnIndex into a TabType and selects that tab; without
    /// a ButtonObjectController it does nothing.
    /// </summary>
    public void OnSelectShopCategory(GameObject go)
    {
        if(null == go) {
            return;
        }

        ButtonObjectController btnObj = go.GetComponent<ButtonObjectController>();
        if(null != btnObj) {
            // BtnIndex must use the same numbering as TabType.
            this.OnSelectShopCategory((CashShopViewController.TabType)btnObj.BtnIndex);
        }
    }

    /// <summary>
    /// Switches tabs. It does nothing until the tutorial reaches step 3, builds the panel if
    /// needed, shows only the chosen view and remembers it. Opening the crystal tab while the shop
    /// is visible also processes pending store transactions.
    /// </summary>
    public void OnSelectShopCategory(TabType eType)
    {
        // Tab changes are ignored while the user's tutorial step is below 3.
        if (UserDataManager.Instance != null && UserDataManager.Instance.GetUserData().m_byTutorialStep < 3) {
            return;
        }

        // Builds the panel lazily; InitFirstLoading leaves it hidden.
        if(null == menuCashShop) {
            this.InitFirstLoading();
        }

        for (int i = 0; i < menuCashShop.ShopScrollViews.Length; i++)
        {
            GameObject ShopView = menuCashShop.ShopScrollViews[i];
            NGUITools.SetLayer(ShopView, LayerMask.NameToLayer(i == (int)eType ? "GUI" : "Hide"));
            if (i == (int)eType)
            {
                menuCashShop.TapControllerViews[i].Checked();
                this.mPrevTabIndex = i;
                // The crystal tab, opened while the shop is on screen, asks the IAP helper to
                // process pending transactions. The callback receives how many were handled and
                // their amount.
                if (i == (int)CashShopViewController.TabType.Tab_Crystal && IsUIOn == true){
                    // A positive count opens a dialog whose message is formatted with the count
                    // and amount; a count of 0 shows nothing.
                    SolriTroIAPImplement.GetInstance().DoProcessRemainTransactions(delegate(int nCount, int nAmount) {
                        if (nCount > 0) {
                            string strMessage = string.Format(TableManager.GetETCString(350002928), nCount, nAmount);
                            SolriTroDialog.SetLabel(TableManager.GetETCString(350000008), TableManager.GetETCString(350000009), 
                                TableManager.GetETCString(350002448));
                            SolriTroDialog.ShowSubmitDialog(strMessage, true, delegate(bool result) {
                                return;
                            });
                        }
                    } );
                }

                // The package tab shows its empty placeholder only while the shop is on screen;
                // every other tab hides it.
                if ( i == (int)CashShopViewController.TabType.Tab_Pakage && IsUIOn == true) {
                    menuCashShop.Obj_PackageEmpty.SetActive(true);
                } else {
                    menuCashShop.Obj_PackageEmpty.SetActive(false);
                }
            }
            else
            {
                menuCashShop.TapControllerViews[i].DisCheck();
            }
        }
    }

	/// <summary>
	/// SDK callback that shows the not-admitted popup when its object exists.
	/// </summary>
	public void ShowCashShopNoAdmitPopup() {
		if (menuCashShop.CashShopNoAdmitObj != null) {
			menuCashShop.CashShopNoAdmitObj.SetActive(true);
		}
	}
	public void OffCashShopNoAdmitPopup() {
		if (menuCashShop.CashShopNoAdmitObj != null) {
			menuCashShop.CashShopNoAdmitObj.SetActive(false);
		}
	}

    /// <summary>
    /// Closes all six gem and evolution-stone result views that exist and restores the defence
    /// camera culling mask.
    /// </summary>
    public void CloseGetGemWindow()
    {
        if (menuCashShop._GetGemResultView_Normal3 != null) {
            menuCashShop._GetGemResultView_Normal3.Close ();
        }
        if (menuCashShop._GetGemResultView_Normal9 != null) {
            menuCashShop._GetGemResultView_Normal9.Close ();
        }
        if (menuCashShop._GetGemResultView_Special3 != null) {
            menuCashShop._GetGemResultView_Special3.Close ();
        }
        if (menuCashShop._GetGemResultView_Special9 != null) {
            menuCashShop._GetGemResultView_Special9.Close ();
        }
        if (menuCashShop._GetEStoneResultView_Normal3 != null) {
            menuCashShop._GetEStoneResultView_Normal3.Close ();
        }
        if (menuCashShop._GetEStoneResultView_Normal9 != null) {
            menuCashShop._GetEStoneResultView_Normal9.Close ();
        }

        // Restores the defence camera culling mask when the battle board exists.
        if (DefenceBattleBoard.Instance != null) {
            DefenceBattleBoard.Instance.BaseDefenceCameraCullingMask ();
        }

    }

    /// <summary>
    /// Shows the shield warning window and registers CloseBuyWarnningWindow with the back button
    /// manager.
    /// </summary>
    public void OpenBuyWarnningWindow()
    {
        if (menuCashShop.Obj_BuyWarnningWindow != null)
        {
            menuCashShop.Obj_BuyWarnningWindow.SetActive(true);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseBuyWarnningWindow");
        }
    }

    public void CloseBuyWarnningWindow()
    {
        if (menuCashShop.Obj_BuyWarnningWindow != null)
        {
            menuCashShop.Obj_BuyWarnningWindow.SetActive(false);
        }
    }

    /// <summary>
    /// One-more-buy button on the hero result views. It repeats the hero purchase for the selected
    /// row using the row's Is* flag and NeedCash, applies the same hero cap as BuyHero and sends
    /// the request directly, with no accept window.
    /// </summary>
    public void ClickOneMoreBuy()
    {
        if (menuCashShop.SelectItem.IsGold) {
            if (UserDataManager.Instance.GetGold() < menuCashShop.SelectItem.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
        } else if (menuCashShop.SelectItem.IsMana) {
            if (UserDataManager.Instance.GetManaStone() < menuCashShop.SelectItem.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
        } else if (menuCashShop.SelectItem.IsSoul) {
            if (UserDataManager.Instance.GetSoul() < menuCashShop.SelectItem.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002069));
                return;
            }
        } else if (menuCashShop.SelectItem.IsCrystal) {
            if (menuCashShop.SelectItem.NeedCash > UserDataManager.Instance.GetCash())
            {
                this.OpenGoCashShop();
                return;
            }
            if (UserDataManager.Instance.GetCash() < menuCashShop.SelectItem.NeedCash) {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001222));
                return;
            }
        }


        // The same cap as BuyHero: current heroes plus Count and Count2 of the selected hero row
        // must not exceed GT_HEROGET_MAXCOUNT. The selected row must therefore be a hero row.
        if (UserDataManager.Instance.GetMyHeroCount() + TableManager.GetHeroShop(menuCashShop.SelectItem.ShopIndex).Count + TableManager.GetHeroShop(menuCashShop.SelectItem.ShopIndex).Count2 > TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001223));
            return;
        }

        // Removes the previous 3D hero and closes the one-more-buy state on both views before the
        // new result arrives.
        ClearGetHeroWindow();

        menuCashShop.GetNormalItem_1.OneMoreBuyClose();
        menuCashShop.GetSpecialItem_1.OneMoreBuyClose();

        // Sent without the accept window; isAllowBoobooNotice is left as it is.
        ReqHeroBuyItem(UserDataManager.Instance.GetUserDBKey(), menuCashShop.SelectItem.ShopIndex);

    }

    #region PackageGuideImageLoad

    public void LoadBuyGuide()
    {
        if (menuCashShop == null){
            return;
        }

        // Each guide image is fetched, under its own request id, until it has loaded once. All
        // handlers listen on the same shared WWWHelper event, so each listens only while its
        // request runs, skips the other ids and removes itself on its own reply.
        if (menuCashShop.IsBeginnerPackageBuyGuideLoaded == false)
        {
            WWWHelper WwwInst = WWWHelper.Instance;
            // The URL comes from the package table. An empty URL skips the request and leaves the
            // loaded flag false.
            string URL_Beginner = TableManager.GetPackageGuideURL(WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER);

            // Comparison with String.Empty; a null URL would pass and be requested.
            if(String.Empty != URL_Beginner) {
                // Subscribes before calling get, so the handler is listening when the reply is
                // raised.
                WwwInst.OnHttpRequest += new WWWHelper.HttpRequestDelegate(OnLoadDownloadImage_Beginner);
                WwwInst.get(401, URL_Beginner);
            }
        }

        if (menuCashShop.IsSurpriseBasicPackageBuyGuideLoaded == false)
        {
            WWWHelper WwwInst_Surprise_Basic = WWWHelper.Instance;
            string URL_Surprise_Basic = TableManager.GetPackageGuideURL(WD_Define.PACKAGEITEM_TYPE.PIT_BASIC_SURPRISE);

            if (String.Empty != URL_Surprise_Basic) {
                WwwInst_Surprise_Basic.OnHttpRequest += new WWWHelper.HttpRequestDelegate(this.OnLoadDownloadImage_Surprise_Basic);
                WwwInst_Surprise_Basic.get(403, URL_Surprise_Basic);
            }
        }

        if (menuCashShop.IsSurprisePrimiumPackageBuyGuideLoaded == false)
        {
            WWWHelper WwwInst_Surprise_Primium = WWWHelper.Instance;
            string URL_Surprise_Primium = TableManager.GetPackageGuideURL(WD_Define.PACKAGEITEM_TYPE.PIT_PREMIUM_SURPRISE);

            if (String.Empty != URL_Surprise_Primium) {
                WwwInst_Surprise_Primium.OnHttpRequest += new WWWHelper.HttpRequestDelegate(this.OnLoadDownloadImage_Surprise_Primium);
                WwwInst_Surprise_Primium.get(404, URL_Surprise_Primium);
            }
        }
    }

    /// <summary>
    /// Handler for the beginner guide image, request id 401. It ignores other ids, unsubscribes
    /// itself, and on success copies the image into a new texture and marks it loaded.
    /// </summary>
    void OnLoadDownloadImage_Beginner (int iID, WWW www)
    {
        // Other requests' replies pass through the same shared event and are skipped here.
        if (iID != 401)
            return;
        // Removing a new delegate with the same target and method unsubscribes the one added in
        // LoadBuyGuide.
        WWWHelper.Instance.OnHttpRequest -= new WWWHelper.HttpRequestDelegate(this.OnLoadDownloadImage_Beginner);

        if(www.error == null && iID == 401)
        {
            // The texture is created at the download's size in RGB24 without mipmaps, and
            // LoadImageIntoTexture copies the image into it. On an error nothing is created and
            // the loaded flag stays false.
            menuCashShop.Tex2D_BeginnerPackageBuyGuideImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
            www.LoadImageIntoTexture(menuCashShop.Tex2D_BeginnerPackageBuyGuideImage);
            menuCashShop.IsBeginnerPackageBuyGuideLoaded = true;
        }
    }

    /// <summary>
    /// Same steps as the beginner handler, for request id 403 and the basic surprise package image.
    /// </summary>
    void OnLoadDownloadImage_Surprise_Basic (int iID, WWW www)
    {
        if (iID != 403)
            return;
        WWWHelper.Instance.OnHttpRequest -= new WWWHelper.HttpRequestDelegate(this.OnLoadDownloadImage_Surprise_Basic);

        if (www.error == null && iID == 403)
        {
            menuCashShop.Tex2D_SurpriseBasicPackageBuyGuideImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
            www.LoadImageIntoTexture(menuCashShop.Tex2D_SurpriseBasicPackageBuyGuideImage);
            menuCashShop.IsSurpriseBasicPackageBuyGuideLoaded = true;
        }
    }

    /// <summary>
    /// Same steps as the beginner handler, for request id 404 and the premium surprise package
    /// image.
    /// </summary>
    void OnLoadDownloadImage_Surprise_Primium (int iID, WWW www)
    {
        if (iID != 404)
            return;
        WWWHelper.Instance.OnHttpRequest -= new WWWHelper.HttpRequestDelegate(this.OnLoadDownloadImage_Surprise_Primium);

        if (www.error == null && iID == 404)
        {
            menuCashShop.Tex2D_SurprisePrimiumPackageBuyGuideImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
            www.LoadImageIntoTexture(menuCashShop.Tex2D_SurprisePrimiumPackageBuyGuideImage);
            menuCashShop.IsSurprisePrimiumPackageBuyGuideLoaded = true;
        }
    }

    public void SettingBuyGuideByType(int ShopIndex)
    {
    }

    #endregion //PackageGuideImageLoad

    #region CancelGuide(CancelPackageGuide)

    /// <summary>
    /// Subscribes OnLoadCancelGuide to the shared download event while the cancel guide is not
    /// loaded; the handler acts on a reply with id 402.
    /// </summary>
    public void LoadCancelGuide()
    {
        if (menuCashShop == null){
            return;
        }

        if (menuCashShop.IsCancelLoaded == false)
        {
            WWWHelper WwwInst = WWWHelper.Instance;
            // The handler unsubscribes itself when it runs.
            WwwInst.OnHttpRequest += new WWWHelper.HttpRequestDelegate(OnLoadCancelGuide);
        }
    }

    /// <summary>
    /// Cancel guide download handler. On a successful reply with id 402 it decodes the bytes as
    /// UTF-8, adds each line to the guide label and marks the guide loaded.
    /// </summary>
    private void OnLoadCancelGuide(int iID, WWW www)
    {
        WWWHelper.Instance.OnHttpRequest -= new WWWHelper.HttpRequestDelegate(this.OnLoadCancelGuide);

        if (www.error == null && iID == 402)
        {
            // The reply is read as UTF-8 text from the raw bytes.
            string StrNotEncoded = System.Text.Encoding.UTF8.GetString(www.bytes);

            // Split on '\n' only, so a trailing newline adds an empty line: "a\nb\n" gives "a",
            // "b" and "".
            string[] words = StrNotEncoded.Split('\n');
            foreach(string Temp in words)
            {
                menuCashShop.Label_CancelGuideContent.Add(Temp);
            }

            menuCashShop.IsCancelLoaded = true;
        }

    }

    #endregion //CancelGuide(CancelPackageGuide)

    /// <summary>
    /// Hides the hero grid and the tab bar while hero results take over the screen;
    /// OpenBuyHeroContents restores them.
    /// </summary>
    public void CloseBuyHeroContents() {
        if (menuCashShop.Category_Hero != null) {
            menuCashShop.Category_Hero.gameObject.SetActive (false);
        }
        if (menuCashShop.Obj_TapsParent != null) {
            menuCashShop.Obj_TapsParent.SetActive(false);
        }
    }
    /// <summary>
    /// Re-shows the hero grid and tab bar and the base menu.
    /// </summary>
    public void OpenBuyHeroContents() {
        if (menuCashShop.Category_Hero != null) {
            menuCashShop.Category_Hero.gameObject.SetActive (true);
        }
        if (menuCashShop.Obj_TapsParent != null) {
            menuCashShop.Obj_TapsParent.SetActive(true);                 
        }
        OnBaseMenu (false);
    }

    /// <summary>
    /// Opens the gem or evolution-stone result view for items received through a store purchase.
    /// The category of the first received item picks the view family, and the panel's ShopIndex
    /// picks the size. Every opened view also locks the back button.
    /// </summary>
    public void BuyCashItemEffect(WD_Struct.ItemInfoList _ItemInfoList) {
        if (_ItemInfoList == null) {
            return;
        }

        if (menuCashShop == null || menuCashShop._CashShopBuyPanelView == null) {
            return;
        }

        int iShopIndex = menuCashShop._CashShopBuyPanelView.ShopIndex;
        // The first element decides the category, so the list must have at least one entry.
        WD_Item.ItemInfo.Values itemInfo = TableManager.GetItemInfoByIndex(_ItemInfoList.elementVector[0].m_nIndex);
        if (itemInfo != null) {
            // The category is compared as a string with the enum member's name.
            if (itemInfo.ItemCategory == WD_Define.ITEM_CATEGORY.IC_GEM.ToString()) {
                // Gem bundles with MaxClass up to 6 use the normal views and higher ones use the
                // special views. A Count of 3 or less picks the 3-slot view, otherwise the 9-slot
                // one. Example: MaxClass 7 with Count 9 opens Special9.
                if (TableManager.GetCashShopGem(iShopIndex).MaxClass <= 6) {
                    // The result views are set with false and 1 here, while ReqJewelItem passes
                    // true and 0 for server purchases.
                    if (TableManager.GetCashShopGem(iShopIndex).Count <= 3) {
                        menuCashShop._GetGemResultView_Normal3.SettingView(_ItemInfoList, iShopIndex, false, 1);
                        menuCashShop._GetGemResultView_Normal3.Open();

                        GlobalData.Instance.BackButtonLock = true;
                    } else {
                        menuCashShop._GetGemResultView_Normal9.SettingView(_ItemInfoList, iShopIndex, false, 1);
                        menuCashShop._GetGemResultView_Normal9.Open();

                        GlobalData.Instance.BackButtonLock = true;
                    }
                } else {
                    if (TableManager.GetCashShopGem(menuCashShop._CashShopBuyPanelView.ShopIndex).Count <= 3) {
                        menuCashShop._GetGemResultView_Special3.SettingView(_ItemInfoList, iShopIndex, false, 1);
                        menuCashShop._GetGemResultView_Special3.Open();

                        GlobalData.Instance.BackButtonLock = true;
                    } else {
                        menuCashShop._GetGemResultView_Special9.SettingView(_ItemInfoList, iShopIndex, false, 1);
                        menuCashShop._GetGemResultView_Special9.Open();

                        GlobalData.Instance.BackButtonLock = true;
                    } 
                }
            } else if (itemInfo.ItemCategory == WD_Define.ITEM_CATEGORY.IC_HEROEVOLUTION.ToString()) {
                // Evolution stones pick the 3-slot or 9-slot view by how many entries were
                // received, not by the table count.
                if (_ItemInfoList.elementVector.Count <= 3) {
                    menuCashShop._GetEStoneResultView_Normal3.SettingEStoneView(_ItemInfoList, iShopIndex);
                    menuCashShop._GetEStoneResultView_Normal3.Open();
                    GlobalData.Instance.BackButtonLock = true;
                } else {
                    menuCashShop._GetEStoneResultView_Normal9.SettingEStoneView(_ItemInfoList, iShopIndex);
                    menuCashShop._GetEStoneResultView_Normal9.Open();
                    GlobalData.Instance.BackButtonLock = true;
                }
            }
        }
    }

	public void OnEffectObjectList() {
                    
    }

    /// <summary>
    /// Forwards the free-gacha indicator on and off to the panel when it exists.
    /// </summary>
    public void OnFreeGachaOK() {
        if (menuCashShop != null) {
            menuCashShop.OnFreeGachaOK();
        }
    }

    public void OffFreeGachaOK() {
        if (menuCashShop != null) {
            menuCashShop.OffFreeGachaOK();
        }
    }

    #region Net

    /// <summary>
    /// Tutorial hero purchase without a server round trip. It builds a hero from the tutorial's
    /// preset index, transcendence, grade and level, with three empty gem slots, and shows it in
    /// the special single-hero view as if it had been bought.
    /// </summary>
    public void ReqHeroBuyItemForTutorial(long UserDBKey, int ShopIndex)
    {
        // The hero is built locally from MainTutorial's data.
        WD_Struct.HeroInfo TutorialSampleHeroInfo = new WD_Struct.HeroInfo ();
        TutorialSampleHeroInfo.m_nUnitIndex 				= MainTutorial.Instance.kBuyHeroInfo.HeroIndex;
        TutorialSampleHeroInfo.m_byTranscendenceLevel	 	= (byte)MainTutorial.Instance.kBuyHeroInfo.HeroTranscendenceLV;
        TutorialSampleHeroInfo.m_byGrade					= (byte)MainTutorial.Instance.kBuyHeroInfo.HeroGrade;
        TutorialSampleHeroInfo.m_byLevel 					= (byte)MainTutorial.Instance.kBuyHeroInfo.HeroLevel;
        // Three empty gem slots are added to the local hero.
        TutorialSampleHeroInfo.m_kGemSlotList.elementVector.Add (new WD_Struct.GemSlotInfo ());
        TutorialSampleHeroInfo.m_kGemSlotList.elementVector.Add (new WD_Struct.GemSlotInfo ());
        TutorialSampleHeroInfo.m_kGemSlotList.elementVector.Add (new WD_Struct.GemSlotInfo ());

        if (menuCashShop.Obj_TapsParent != null) {
            menuCashShop.Obj_TapsParent.SetActive(false);        
        }
        if (menuCashShop.Category_Hero != null) {
            menuCashShop.Category_Hero.gameObject.SetActive(false);
        }
        OffBaseMenu (true);

        this.UserDataSetting();
        this.CloseBuyAcceptWindow();
        TownMaster.Instance.ReflashUserDataView();

        // The special view receives the local hero with false, unlike the true passed for
        // purchased heroes in ReqHeroBuyItem.
        menuCashShop.GetSpecialItem_1.SettingHeroData(TutorialSampleHeroInfo, false);
        menuCashShop.GetSpecialItem_1.Open();
        menuCashShop.GetSpecialItem_1.PlayCustomEffect();
        this.UpdateViewList();
    }

    /// <summary>
    /// Sends a hero purchase through the async socket. AsyncProcess takes three delegates: send
    /// builds and sends the request, receive handles the reply by its repository id, and error
    /// clears the guard. The ACK adds the heroes, updates balances and logs, then opens a result
    /// view chosen by the shop row's MinClass and Count.
    /// </summary>
    public void ReqHeroBuyItem(long UserDBKey, int ShopIndex)
    {
        // Returns without sending while another shop request is in flight.
        if (IsNetworkReq)
        {
            return;
        }

        // Declared first and then assigned, so each delegate captures ShopIndex and the
        // controller's fields.
        AsyncSocketBase.Send_Process SendProcess = null;
        AsyncSocketBase.Recv_Process RecvProcess = null;
        AsyncSocketBase.Error_Process ErrorProcess = null;

        // The send step sets the guard, fills the shop index (narrowed to short) and clears models
        // preloaded for an earlier ten-hero result.
        SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            IsNetworkReq = true;
            CGS_BUY_HERO_REQ req = CGS_BUY_HERO_REQ.CreateInstance();
            req.m_nShopIndex = (short)ShopIndex;

            // Destroy is deferred, so childCount stays fixed while every child is destroyed.
            if (menuCashShop._GetHeroesControllerView_Special_10.TempHeroHouseParent != null) {
                for (int i=0; i<menuCashShop._GetHeroesControllerView_Special_10.TempHeroHouseParent.childCount; i++) {
                    Destroy(menuCashShop._GetHeroesControllerView_Special_10.TempHeroHouseParent.GetChild(i).gameObject);
                }
                menuCashShop._GetHeroesControllerView_Special_10.List_TempHeroHouse.Clear();
            }

            AsyncSocket.Instance.Send(req, recv_proc);
        };

        // Replies are matched by repository id string, so ACK and NAK are told apart without type
        // tests.
        RecvProcess = delegate(object protocol)
        {
            ReaL.Protocol pPtc = (ReaL.Protocol)protocol;

            // ACK: hides the tab bar and hero grid, hides the base menu, and removes the BUY_HERO
            // event tutorial trigger for this shop index.
            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_HERO_ACK")
            {
                GSC_BUY_HERO_ACK recv_packet = pPtc as GSC_BUY_HERO_ACK;
                IsNetworkReq = false;

                if (menuCashShop.Obj_TapsParent != null) {
                    menuCashShop.Obj_TapsParent.SetActive(false);
                }
                if (menuCashShop.Category_Hero != null) {
                    menuCashShop.Category_Hero.gameObject.SetActive (false);
                }

                OffBaseMenu (false);
                bool isAddFaceBook = false;
                ResidentShilia.CheckDeleteEventTutorial(ResidentShilia.RemoveTrigger.BUY_HERO, -1, ShopIndex);

                // With more than one hero received, each is only added and checked for quests.
                if (recv_packet.m_kAddList.elementVector.Count > 1)
                {
                    foreach (WD_Struct.HeroInfo TempInfo in recv_packet.m_kAddList.elementVector)
                    {
                        UserDataManager.Instance.AddHyHeroList(TempInfo);

                        // isAddFaceBook becomes true when any hero has class 4 or more and both
                        // SDK checks pass; it later decides whether the single special view offers
                        // its share button.
                        if (TableManager.GetHeroBase(TempInfo.m_nUnitIndex).Class >= 4 && SolriTroSDKManager.Instance.IsEnableNFreeSession() && SolriTroSDKManager.Instance.IsConnectFaceBook()) {
                            isAddFaceBook = true;
                        }

                        QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_GET_AMOUNT, TempInfo.m_nUnitIndex);
                    }

                }
                else
                {
                    // With a single hero, its prefab is loaded at once and a coroutine builds a
                    // preview model under the ten-hero view after one second.
                    foreach (WD_Struct.HeroInfo TempInfo in recv_packet.m_kAddList.elementVector)
                    {
                        UserDataManager.Instance.AddHyHeroList(TempInfo);
                        // Loads the unit prefab before the coroutine builds the model.
                        UnitManager.Instance.GetUnitPrefabByIndex(TempInfo.m_nUnitIndex, 1);
                        StartCoroutine(IEnumerator_LoadHeroReady(TempInfo.m_nUnitIndex));

                        if (TableManager.GetHeroBase(TempInfo.m_nUnitIndex).Class >= 4 && SolriTroSDKManager.Instance.IsEnableNFreeSession() && SolriTroSDKManager.Instance.IsConnectFaceBook()) {
                            isAddFaceBook = true;
                        }

                        QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_GET_AMOUNT, TempInfo.m_nUnitIndex);
                    }
                }

                // The log arrays are sized by the log utility's maximum hero count and filled from
                // the received list.
                int[] List_ItemIndex = new int[PjwdLogUtility.MAX_BUY_HERO_COUNT];
                long[] List_ItemSeq = new long[PjwdLogUtility.MAX_BUY_HERO_COUNT];
                PjwdLogUtility.MakeBuyHeroList(recv_packet.m_kAddList, ref List_ItemIndex, ref List_ItemSeq);
                TBL.WD_Shop.Hero_Shop.Values CashShop_HeroShop = TableManager.GetHeroShop(ShopIndex);
                // A missing shop row returns here, before balances and views are updated; the
                // guard was already cleared above.
                if (CashShop_HeroShop == null) {
                    return;
                }
                PjwdLogUtility.Item_Premiumshop_Hero(0, 0, 0, CashShop_HeroShop.NeedCrystal, CashShop_HeroShop.ShopIndex, ref List_ItemIndex, ref List_ItemSeq);
                
                WD_Struct.UserDataInfo UserData = UserDataManager.Instance.GetUserData();
                // Snapshot UserData is taken before SetUserPoint, and the asset-variance log then
                // records the change for this shop index.
                UserDataManager.Instance.SetUserPoint(recv_packet.m_kUserPoint, false);
                string detail = "ItemIndex[" + ShopIndex.ToString() + "]";
                PjwdLogUtility.AssetVariance(UserData, SolriTroLogAsset.AssetVarianceType.CashShop_BuyHero, detail);

                UserDataSetting();
                this.CloseBuyAcceptWindow();
                TownMaster.Instance.ReflashUserDataView();
                
                // MinClass 3 or more uses the special views, lower uses the normal ones. Count
                // above 1 opens the ten-hero view only when IsGetHeroStoneStepbyStep is set;
                // otherwise the single view shows the first received hero. The back button is
                // locked in every case.
                if (TableManager.GetHeroShop(ShopIndex).MinClass >= 3) {
                    // Multi-hero bundles go to the ten-hero view; the bool passed is false for
                    // special and true for normal bundles.
                    if (TableManager.GetHeroShop(ShopIndex).Count > 1) {
                        // Without IsGetHeroStoneStepbyStep no result view opens here, but the back
                        // button is still locked.
                        if (menuCashShop.IsGetHeroStoneStepbyStep) {
                            menuCashShop._GetHeroesControllerView_Special_10.SettingHeroStoneList(recv_packet.m_kAddList.elementVector, false);
                            menuCashShop._GetHeroesControllerView_Special_10.OpneUI();
                        }

                        GlobalData.Instance.BackButtonLock = true;
                    } else {
                        menuCashShop.GetSpecialItem_1.SettingHeroData(recv_packet.m_kAddList.elementVector[0], true);
                        menuCashShop.GetSpecialItem_1.WaitingOpen();
                        menuCashShop.GetSpecialItem_1.PlayCustomEffect();
                        if (isAddFaceBook == true && SolriTroSDKManager.Instance.Conf.facebookpost_yn == true) {
                            menuCashShop.GetSpecialItem_1.FacebookButtonOpen();
                        }

                        GlobalData.Instance.BackButtonLock = true;
                    }
                } else {
                    // Normal bundles follow the same split with the normal single-hero view.
                    if (TableManager.GetHeroShop(ShopIndex).Count > 1) {

                        if (menuCashShop.IsGetHeroStoneStepbyStep) {
                            menuCashShop._GetHeroesControllerView_Special_10.SettingHeroStoneList(recv_packet.m_kAddList.elementVector, true);
                            menuCashShop._GetHeroesControllerView_Special_10.OpneUI();
                        }

                        GlobalData.Instance.BackButtonLock = true;
                    } else {
                        menuCashShop.GetNormalItem_1.SettingHeroData(recv_packet.m_kAddList.elementVector[0], true);
                        menuCashShop.GetNormalItem_1.WaitingOpen();
                        menuCashShop.GetNormalItem_1.PlayCustomEffect();

                        GlobalData.Instance.BackButtonLock = true;
                    }
                }

                this.UpdateViewList();
            }

            // NAK: clears the guard, shows the warning for the error code and re-enables
            // isAllowBoobooNotice.
            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_HERO_NAK")
            {
                GSC_BUY_HERO_NAK recv_packet = pPtc as GSC_BUY_HERO_NAK;
                IsNetworkReq = false;

                TownMaster.Instance.DetectTownWarnning(recv_packet.m_wErrorCode, "WD_ProtocolShop");
                // Turned back on here because BuyHeroAccept turned it off before the request.
                TownMaster.Instance.isAllowBoobooNotice = true;
            }
        };

        // On a socket error the guard is cleared and isAllowBoobooNotice is re-enabled, as on a
        // NAK.
        ErrorProcess = delegate(System.Exception error)
        {
            TownMaster.Instance.isAllowBoobooNotice = true;
            IsNetworkReq = false;
        };

        // Hands the three delegates to the socket, which runs send and then calls receive or
        // error.
        AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
    }

    /// <summary>
    /// Loads a hero's prefab and builds its preview model under the ten-hero view's temp parent at
    /// once, adding it to that view's list.
    /// </summary>
    public void LoadHeroReady(int HeroIndex) {
        UnitManager.Instance.GetUnitPrefabByIndex(HeroIndex, 1);

        GameObject tempHero = new GameObject ();
        TownMaster.Instance.Set3DHeroObjForUI (ref tempHero, menuCashShop._GetHeroesControllerView_Special_10.TempHeroHouseParent, HeroIndex);
        menuCashShop._GetHeroesControllerView_Special_10.List_TempHeroHouse.Add (tempHero);
    }

    /// <summary>
    /// Coroutine version of LoadHeroReady: it waits one second, then builds the preview model and
    /// adds it to the list. ReqHeroBuyItem starts it for a single hero.
    /// </summary>
    private IEnumerator IEnumerator_LoadHeroReady (int HeroIndex) {
        yield return new WaitForSeconds (1);
        GameObject tempHero = new GameObject ();
        TownMaster.Instance.Set3DHeroObjForUI (ref tempHero, menuCashShop._GetHeroesControllerView_Special_10.TempHeroHouseParent, HeroIndex);
        menuCashShop._GetHeroesControllerView_Special_10.List_TempHeroHouse.Add (tempHero);
    }

    /// <summary>
    /// Sends a resource exchange with the shop index and the client-computed crystal price. The ACK
    /// sets all four balances, logs each positive setter result, shows a success notice and
    /// recomputes the resource rows.
    /// </summary>
    public void ReqResourceBuyItem(long UserDBKey, int ShopIndex, int NeedCash)
    {
        if (IsNetworkReq)
        {
            return;
        }

        AsyncSocketBase.Send_Process SendProcess = null;
        AsyncSocketBase.Recv_Process RecvProcess = null;
        AsyncSocketBase.Error_Process ErrorProcess = null;

        // The guard is set when the send step runs.
        SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc) {
            IsNetworkReq = true;
            CGS_BUY_TRADE_RESOURCE_REQ req = CGS_BUY_TRADE_RESOURCE_REQ.CreateInstance();
            req.m_nShopIndex = (short)ShopIndex;
            // The crystal price sent is the one BuyResource stored on the panel.
            req.m_nNeedCashPoint = NeedCash;
            AsyncSocket.Instance.Send(req, recv_proc);
        };

        RecvProcess = delegate(object protocol) {
            ReaL.Protocol pPtc = (ReaL.Protocol)protocol;
            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_ACK") {
                GSC_BUY_TRADE_RESOURCE_ACK recv_packet = pPtc as GSC_BUY_TRADE_RESOURCE_ACK;
                IsNetworkReq = false;

                WD_Struct.UserDataInfo UserData = UserDataManager.Instance.GetUserData();

                // Each setter's return value is kept for logging and passed to the exchange log.
                int nGoldRemain = UserDataManager.Instance.SetGold(recv_packet.m_kUserPoint.m_nTotalGold);
                int nManaStoneRemain = UserDataManager.Instance.SetManaStone(recv_packet.m_kUserPoint.m_nTotalMana);
                int nSoulRemain = UserDataManager.Instance.SetSoul(recv_packet.m_kUserPoint.m_nTotalSoul);
                int nCashRemain = UserDataManager.Instance.SetCash(recv_packet.m_nTotalCashPoint);
                // Each asset-variance log entry is written only when its setter returned a
                // positive value.
                if (nGoldRemain > 0) {
                    string gold_detail = "ItemIndex[" + ShopIndex.ToString() + "]";
                	PjwdLogUtility.AssetVariance(UserData, SolriTroLogAsset.AssetVarianceType.CashShop_BuyGold, gold_detail);
                }
                if (nManaStoneRemain > 0) {
                    string mana_detail = "ItemIndex[" + ShopIndex.ToString() + "]";
                	PjwdLogUtility.AssetVariance (UserData, SolriTroLogAsset.AssetVarianceType.CashShop_BuyManaStone, mana_detail);
                }
                if (nSoulRemain > 0) {
                    string soul_detail = "ItemIndex[" + ShopIndex.ToString() + "]";
                    PjwdLogUtility.AssetVariance(UserData, SolriTroLogAsset.AssetVarianceType.CashShop_Soul, soul_detail);
                }
                if (nCashRemain > 0) {
                    string crystal_detail = "ItemIndex[" + ShopIndex.ToString() + "]";
                    PjwdLogUtility.AssetVariance (UserData, SolriTroLogAsset.AssetVarianceType.CashShop_BuyCrystal, crystal_detail);
                }

                TownMaster.Instance.ReflashUserDataView();
                UserDataSetting();
                this.CloseBuyAcceptWindow();
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228));
                this.UpdateViewList();

                // The exchange log receives the four returned values and the crystal price sent.
                PjwdLogUtility.CashExchange(ShopIndex, nGoldRemain, nManaStoneRemain, nSoulRemain, nCashRemain, 0, 0, 0, NeedCash);
            }
            // NAK clears the guard and shows the warning for the error code.
            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_NAK")
            {
                GSC_BUY_TRADE_RESOURCE_NAK recv_packet = pPtc as GSC_BUY_TRADE_RESOURCE_NAK;
                IsNetworkReq = false;
                TownMaster.Instance.DetectTownWarnning(recv_packet.m_wErrorCode, "WD_ProtocolShop");
            }
        };

        // Clears the guard so later purchases are not blocked.
        ErrorProcess = delegate(System.Exception error) {
            IsNetworkReq = false;
        };

        AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
    }

    /// <summary>
    /// Sends a use-item purchase. On the ACK it sets cash, replaces the buff list with the single
    /// returned buff, refreshes the town buff display and shows a success notice.
    /// </summary>
    public void ReqUseItemBuy(long UserDBKey,int ItemIndex)
    {
        if (IsNetworkReq)
        {
            return;
        }

        AsyncSocketBase.Send_Process SendProcess = null;
        AsyncSocketBase.Recv_Process RecvProcess = null;
        AsyncSocketBase.Error_Process ErrorProcess = null;

        SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc) {
            IsNetworkReq = true;
            CGS_BUY_USE_ITEM_REQ req = CGS_BUY_USE_ITEM_REQ.CreateInstance();
            // The index parameter is narrowed to short as the shop index.
            req.m_nShopIndex = (short)ItemIndex;
            AsyncSocket.Instance.Send(req, recv_proc);
        };

        RecvProcess = delegate(object protocol) {
            ReaL.Protocol pPtc = (ReaL.Protocol)protocol;
            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK") {
                GSC_BUY_USE_ITEM_ACK recv_packet = pPtc as GSC_BUY_USE_ITEM_ACK;
                IsNetworkReq = false;
                WD_Struct.UserDataInfo UserData = UserDataManager.Instance.GetUserData();
                UserDataManager.Instance.SetCash(recv_packet.m_nTotalCashPoint);
                string detail = "ItemIndex[" + ItemIndex.ToString() + "]";
                PjwdLogUtility.AssetVariance(UserData, SolriTroLogAsset.AssetVarianceType.Buy_Item, detail);

                UserDataSetting();
                // Every existing buff is removed and only the returned buff is added.
                UserDataManager.Instance.MyBuffList.elementVector.Clear();
                WD_Struct.BuffInfo TempBuff = new WD_Struct.BuffInfo();
                TempBuff.m_nBuffIndex = recv_packet.m_nBuffIndex;
                UserDataManager.Instance.MyBuffList.elementVector.Add(TempBuff);
                TownMaster.Instance.TownMainView._TownMenuViewController.InitSettingTownBuff();
                TownMaster.Instance.ReflashUserDataView();
                TownMaster.Instance.TownMainView._TownMenuViewController.SettingBuffList();
                this.CloseBuyAcceptWindow();
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228));

                this.UpdateViewList();
            }
            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK")
            {
                GSC_BUY_USE_ITEM_NAK recv_packet = pPtc as GSC_BUY_USE_ITEM_NAK;
                IsNetworkReq = false;
                TownMaster.Instance.DetectTownWarnning(recv_packet.m_wErrorCode, "WD_ProtocolShop");
            }
        };

        ErrorProcess = delegate(System.Exception error) {
            IsNetworkReq = false;
        };

        AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
    }

    /// <summary>
    /// Sends a shield purchase with the same request type as ReqUseItemBuy. The ACK sets cash and
    /// the shield and resets the attack-shield count. It also schedules one local shield-ending
    /// push notification.
    /// </summary>
    public void ReqBuyShield(long UserDBKey, int ShopIndex)
    {
        if (IsNetworkReq)
        {
            return;
        }

        AsyncSocketBase.Send_Process SendProcess = null;
        AsyncSocketBase.Recv_Process RecvProcess = null;
        AsyncSocketBase.Error_Process ErrorProcess = null;

        SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc) {
            IsNetworkReq = true;
            // The request type is the use-item request; the ACK carries the shield buff and its
            // remaining seconds.
            CGS_BUY_USE_ITEM_REQ req = CGS_BUY_USE_ITEM_REQ.CreateInstance();
            req.m_nShopIndex = (short)ShopIndex;

            AsyncSocket.Instance.Send(req, recv_proc);
        };

        RecvProcess = delegate(object protocol)
        {
            ReaL.Protocol pPtc = (ReaL.Protocol)protocol;

            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK")
            {
                GSC_BUY_USE_ITEM_ACK recv_packet = pPtc as GSC_BUY_USE_ITEM_ACK;
                IsNetworkReq = false;

                WD_Struct.UserDataInfo UserData = UserDataManager.Instance.GetUserData();
                UserDataManager.Instance.SetCash(recv_packet.m_nTotalCashPoint);
                string detail = "ItemIndex[" + ShopIndex.ToString() + "]";
                PjwdLogUtility.AssetVariance(UserData, SolriTroLogAsset.AssetVarianceType.CashShop_BuyShield, detail);

                UserDataSetting();
                TownMaster.Instance.ReflashUserDataView();

                // The shield is stored with its buff index and remaining seconds before the town
                // checks for an active shield.
                UserDataManager.Instance.SetMyShild(recv_packet.m_nBuffIndex, recv_packet.m_nBuffRemainSec);
                UserDataManager.Instance.InitAttackShieldCount();
                TownMaster.Instance.CheckNowActiveShield();
                this.CloseBuyAcceptWindow();
                this.CloseBuyWarnningWindow();
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228));
                this.UpdateViewList();

                // Both reminder pushes are cancelled before a new one is scheduled.
                SolriTroSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_30Minute);
                SolriTroSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_1Minute);
                int shieldSeconds = recv_packet.m_nBuffRemainSec;
                // 1800 seconds or more schedules the 30-minute reminder at remaining minus 1800;
                // 60 or more schedules the 1-minute reminder at remaining minus 60; less schedules
                // none. Examples: 7200 gives a push after 5400 s, 600 after 540 s, 30 none.
                if (shieldSeconds >= 1800) {
                    SolriTroSDKManager.Instance.SendPNSToMine(PushManager.PushType.Shield_Remain_30Minute, TableManager.GetETCString(350001702), 0, shieldSeconds - 1800);
                } else if (shieldSeconds >= 60) {
                    SolriTroSDKManager.Instance.SendPNSToMine(PushManager.PushType.Shield_Remain_1Minute, TableManager.GetETCString(350001703), 0, shieldSeconds - 60);
                }


                // The logged cost comes from the shield table and stays 0 when the row is missing.
                int nNeedCache = 0;
                TBL.WD_Shop.Shield_Shop.Values shieldShop = TableManager.GetCashShopShield(ShopIndex);
                if (shieldShop != null) {
                    nNeedCache = shieldShop.NeedCash;
                }
                PjwdLogUtility.Item_Premiumshop_Shield(0, 0, 0, nNeedCache, ShopIndex, recv_packet.m_nBuffRemainSec);
            }

            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK")
            {
                GSC_BUY_USE_ITEM_NAK recv_packet = pPtc as GSC_BUY_USE_ITEM_NAK;
                IsNetworkReq = false;
                TownMaster.Instance.DetectTownWarnning(recv_packet.m_wErrorCode, "WD_ProtocolShop");
            }
        };

        ErrorProcess = delegate(System.Exception error)
        {
            IsNetworkReq = false;
        };

        AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
    }

    /// <summary>
    /// Sends a stage-key purchase. On the ACK it sets cash, records the key count before and after
    /// for the log, stores the new total and shows a success notice.
    /// </summary>
    public void ReqBuyStageKey(int ShopIndex)
    {
        if (IsNetworkReq)
        {
            return;
        }

        AsyncSocketBase.Send_Process SendProcess = null;
        AsyncSocketBase.Recv_Process RecvProcess = null;
        AsyncSocketBase.Error_Process ErrorProcess = null;

        SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc) {
            IsNetworkReq = true;
            CGS_BUY_STAGEKEY_REQ req = CGS_BUY_STAGEKEY_REQ.CreateInstance();
            req.m_nShopIndex = ShopIndex;

            AsyncSocket.Instance.Send(req, recv_proc);
        };

        RecvProcess = delegate(object protocol)
        {
            ReaL.Protocol pPtc = (ReaL.Protocol)protocol;

            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_STAGEKEY_ACK")
            {
                GSC_BUY_STAGEKEY_ACK recv_packet = pPtc as GSC_BUY_STAGEKEY_ACK;
                IsNetworkReq = false;
                
                WD_Struct.UserDataInfo UserData = UserDataManager.Instance.GetUserData();
                UserDataManager.Instance.SetCash(recv_packet.m_nTotalCashPoint);
                string detail = "ItemIndex[" + ShopIndex.ToString() + "]";
                PjwdLogUtility.AssetVariance(UserData, SolriTroLogAsset.AssetVarianceType.CashShop_BuyStageKey, detail);

                UserDataSetting();
                TownMaster.Instance.ReflashUserDataView();

                // The change is the new total minus the count before. Example: 3 before and 8
                // total give 5.
                int beforeKey = UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount;
                int changeKey = recv_packet.m_nTotalStageKeyCount - beforeKey;

                // The total is narrowed to short before it is stored.
                UserDataManager.Instance.SetStageKey((short)recv_packet.m_nTotalStageKeyCount);
                this.CloseBuyAcceptWindow();
                this.CloseBuyWarnningWindow();
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228));
                this.UpdateViewList();


                // The log entry is written only when the ticket row exists.
                TBL.WD_Shop.Ticket_Shop.Values campaignInfo = TableManager.GetCashShopTicket(ShopIndex);
                if (campaignInfo != null) {
                    PjwdLogUtility.Item_Premiumshop_CampaignKey(0, 0, 0, campaignInfo.NeedCash, campaignInfo.ShopIndex, beforeKey, changeKey, UserDataManager.Instance.GetStageKey());
                }
            }

            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_STAGEKEY_NAK")
            {
                GSC_BUY_STAGEKEY_NAK recv_packet = pPtc as GSC_BUY_STAGEKEY_NAK;
                IsNetworkReq = false;
                TownMaster.Instance.DetectTownWarnning(recv_packet.m_wErrorCode, "WD_ProtocolShop");
            }
        };

        ErrorProcess = delegate(System.Exception error)
        {
            IsNetworkReq = false;
        };

        AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
    }

    /// <summary>
    /// Sends a gem purchase for game-currency gems. For a store-priced panel it only closes the gem
    /// result views and the accept window. The ACK adds the gems to the warehouse, updates
    /// balances, opens the gem result view and logs the costs.
    /// </summary>
    public void ReqJewelItem(long UserDBKey, int ShopIndex)
    {
        if (IsNetworkReq)
        {
            return;
        }

		// Store-priced gems are bought through the IAP helper instead, so no server request is
		// sent.
		if (menuCashShop._CashShopBuyPanelView.IsIAP == 1) {
			this.CloseGetGemWindow();
			this.CloseBuyAcceptWindow();
			return;
		}

        AsyncSocketBase.Send_Process SendProcess = null;
        AsyncSocketBase.Recv_Process RecvProcess = null;
        AsyncSocketBase.Error_Process ErrorProcess = null;

        SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc) {
            IsNetworkReq = true;
            CGS_BUY_GEM_ITEM_REQ req = CGS_BUY_GEM_ITEM_REQ.CreateInstance();
            req.m_nShopIndex = (short)ShopIndex;
            AsyncSocket.Instance.Send(req, recv_proc);
        };

        RecvProcess = delegate(object protocol) {
            ReaL.Protocol pPtc = (ReaL.Protocol)protocol;
            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_GEM_ITEM_ACK") {
                GSC_BUY_GEM_ITEM_ACK recv_packet = pPtc as GSC_BUY_GEM_ITEM_ACK;
                IsNetworkReq = false;

                // The received gems are added to the warehouse list before the result view shows
                // them.
                UserDataManager.Instance.AddMyStoreHouseGemList(recv_packet.m_kAddList);

                WD_Struct.UserDataInfo UserData = UserDataManager.Instance.GetUserData();
                UserDataManager.Instance.SetUserPoint(recv_packet.m_kUserPoint, false);
                string detail = "ItemIndex[" + ShopIndex.ToString() + "]";
                PjwdLogUtility.AssetVariance(UserData, SolriTroLogAsset.AssetVarianceType.CashShop_BuyJewel, detail);

                this.UserDataSetting();
                this.CloseBuyAcceptWindow();
                TownMaster.Instance.ReflashUserDataView();
                // Same view choice as BuyCashItemEffect: MaxClass up to 6 uses the normal views,
                // higher the special ones; Count 3 or less uses the 3-slot view, otherwise the
                // 9-slot one.
                if (TableManager.GetCashShopGem(ShopIndex).MaxClass <= 6) {
                    if (TableManager.GetCashShopGem(ShopIndex).Count <= 3) {
                        // Server purchases pass true and 0 to SettingView.
                        menuCashShop._GetGemResultView_Normal3.SettingView(recv_packet.m_kAddList, ShopIndex, true, 0);
                        menuCashShop._GetGemResultView_Normal3.Open();
                        GlobalData.Instance.BackButtonLock = true;
                    } else {
                        menuCashShop._GetGemResultView_Normal9.SettingView(recv_packet.m_kAddList, ShopIndex, true, 0);
                        menuCashShop._GetGemResultView_Normal9.Open();
                        GlobalData.Instance.BackButtonLock = true;
                    }
                } else {
                    if (TableManager.GetCashShopGem(ShopIndex).Count <= 3) {
                        menuCashShop._GetGemResultView_Special3.SettingView(recv_packet.m_kAddList, ShopIndex, true, 0);
                        menuCashShop._GetGemResultView_Special3.Open();
                        GlobalData.Instance.BackButtonLock = true;
                    } else {
                        menuCashShop._GetGemResultView_Special9.SettingView(recv_packet.m_kAddList, ShopIndex, true, 0);
                        menuCashShop._GetGemResultView_Special9.Open();
                        GlobalData.Instance.BackButtonLock = true;
                    }
                }
                this.UpdateViewList();

                // Received gem indexes are collected into an array sized by the log utility's
                // maximum gem count.
                int[] List_ItemIndex = new int[PjwdLogUtility.MAX_BUY_GEM_COUNT];
                PjwdLogUtility.MakeBuyGemList(recv_packet.m_kAddList, ref List_ItemIndex);
                int nNeedCache = 0;
                int nNeedGold = 0;
                int nNeedMana = 0;
                int nNeedSoul = 0;
                TBL.WD_Shop.Gem_Shop.Values gemItem = TableManager.GetCashShopGem(ShopIndex);
                if (gemItem != null) {
                    nNeedCache = gemItem.NeedCrystal;
                    nNeedGold = gemItem.NeedGold;
                    nNeedMana = gemItem.NeedManastone;
                    nNeedSoul = gemItem.NeedSoul;
                }
                PjwdLogUtility.Item_Premiumshop_Gem(nNeedGold, nNeedMana, nNeedSoul, nNeedCache, ShopIndex, ref List_ItemIndex);
            }
            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_GEM_ITEM_NAK") {
                GSC_BUY_GEM_ITEM_NAK recv_packet = pPtc as GSC_BUY_GEM_ITEM_NAK;
                IsNetworkReq = false;
                TownMaster.Instance.DetectTownWarnning(recv_packet.m_wErrorCode, "WD_ProtocolShop");
            }
        };

        ErrorProcess = delegate(System.Exception error) {
            IsNetworkReq = false;
        };

        AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
    }

    public void ReqEStoneItem(int ShopIndex)
    {
    }

    /// <summary>
    /// Starts a store purchase of the panel's product code. The callback hides the overlay and
    /// shows the result popup. Nothing happens when the panel is not built.
    /// </summary>
    public void ReqBuyPackageItem_Cash()
    {
        if (menuCashShop != null && menuCashShop._CashShopBuyPanelView != null) {
            // The callback does not close the accept window or refresh prices.
            SolriTroIAPImplement.GetInstance().BuyInAppItem(menuCashShop._CashShopBuyPanelView.ProductID, new SolriTroIAPImplement.DelegateBuyInAppItem(delegate(eNetResultShop eResult) {
                if (menuCashShop != null) {
                    if (menuCashShop.CashBuyProcessingObj != null) {
                        menuCashShop.CashBuyProcessingObj.SetActive(false);
                    }
                    if (menuCashShop.Obj_BuyCashResult != null) {
                        menuCashShop.Obj_BuyCashResult.Show((int)eResult);
                    }
                }
            }));
	    }
	}

    /// <summary>
    /// Sends a package purchase for SelectZenShopBtnView's ShopIndex. On the ACK it sets cash, adds
    /// the gifts to the present box, refreshes the views, shows a notice and closes the guide and
    /// accept window.
    /// </summary>
    public void ReqBuyPackageItem()
    {
        // Returns while no package row is selected.
        if (SelectZenShopBtnView == null)
        {
            return;
        }

        if (IsNetworkReq)
        {
            return;
        }
        AsyncSocketBase.Send_Process SendProcess = null;
        AsyncSocketBase.Recv_Process RecvProcess = null;
        AsyncSocketBase.Error_Process ErrorProcess = null;

        SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            IsNetworkReq = true;
            CGS_BUY_PACKAGEITEM_REQ req = CGS_BUY_PACKAGEITEM_REQ.CreateInstance();
            // The shop index is read when the send step runs.
            req.m_nShopIndex = SelectZenShopBtnView.ShopIndex;
            
            AsyncSocket.Instance.Send(req, recv_proc);
        };

        RecvProcess = delegate(object protocol)
        {
            ReaL.Protocol pPtc = (ReaL.Protocol)protocol;

            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_PACKAGEITEM_ACK")
            {
                GSC_BUY_PACKAGEITEM_ACK recv_packet = pPtc as GSC_BUY_PACKAGEITEM_ACK;
                IsNetworkReq = false;

                WD_Struct.UserDataInfo UserData = UserDataManager.Instance.GetUserData();
                UserDataManager.Instance.SetCash(recv_packet.m_nTotalCashPoint);
                string detail = "ItemIndex[" + SelectZenShopBtnView.ShopIndex.ToString() + "]";
                PjwdLogUtility.AssetVariance(UserData, SolriTroLogAsset.AssetVarianceType.Event_BuyPackageItem, detail);

                // Each gift goes to the gift list, and the present box then checks for new
                // entries.
                for (int i = 0; i < recv_packet.m_GiftList.elementVector.Count; i++)
                {
                    UserDataManager.Instance.AddMyGiftList(recv_packet.m_GiftList.elementVector[i]);
                }
                
                if (TownMaster.Instance != null) {
                    TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();
                }
                
                UserDataSetting();
                TownMaster.Instance.ReflashUserDataView();
                this.UpdateViewList();

                TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002428), TableManager.GetETCString(350001228));
                CloseBuyGuide();
                this.CloseBuyAcceptWindow();
            }

            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_PACKAGEITEM_NAK")
            {
                GSC_BUY_PACKAGEITEM_NAK recv_packet = pPtc as GSC_BUY_PACKAGEITEM_NAK;
                IsNetworkReq = false;
				TownMaster.Instance.DetectTownWarnning(recv_packet.m_wErrorCode, "WD_ProtocolShop");
            }
        };

        ErrorProcess = delegate(System.Exception error)
        {
            IsNetworkReq = false;
        };

        AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
    }

    /// <summary>
    /// Sends a gacha-box purchase, for priced boxes and for the ad-reward box after a finished ad.
    /// The ACK sets the box material, restarts the free-gacha timer for ad boxes and adds the
    /// gifts. It then opens the hero or item result view and re-enables the back button. The NAK
    /// and error handlers also re-enable the back button.
    /// </summary>
    public void ReqBuyGachaBox(int ShopIndex) {
        if (IsNetworkReq) {
            return;
        }

        AsyncSocketBase.Send_Process SendProcess = null;
        AsyncSocketBase.Recv_Process RecvProcess = null;
        AsyncSocketBase.Error_Process ErrorProcess = null;

        SendProcess = delegate (AsyncSocketBase.Recv_Process recv_proc) {
            IsNetworkReq = true;
            CGS_BUY_GACHAITEM_REQ req = CGS_BUY_GACHAITEM_REQ.CreateInstance();
            // The gacha request uses m_nIndex for the shop index, without narrowing.
            req.m_nIndex = ShopIndex;

            AsyncSocket.Instance.Send(req, recv_proc);
        };

        RecvProcess = delegate (object protocol) {
            ReaL.Protocol pPtc = (ReaL.Protocol)protocol;

            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_GACHAITEM_ACK") {
                GSC_BUY_GACHAITEM_ACK recv_packet = pPtc as GSC_BUY_GACHAITEM_ACK;
                IsNetworkReq = false;

                TBL.WD_Shop.GachaBox_Shop.Values eventTempValue = TableManager.GetGachaBox(ShopIndex);
                if (eventTempValue != null && menuCashShop._GetItemResultView != null) {
                    // Enum.Parse throws when the table's GachaBox string names no GACHA_TYPE
                    // member.
                    WD_Define.GACHA_TYPE gachaType = (WD_Define.GACHA_TYPE)Enum.Parse(typeof(WD_Define.GACHA_TYPE), eventTempValue.GachaBox);
                    menuCashShop._GetItemResultView.SetGiftBoxMtrl(gachaType);
                }
                // An ad-reward box restarts the free-gacha timer after a successful purchase.
                if (eventTempValue != null && eventTempValue.IsMovieReward == 1) {
                    ContentsManager.Instance.InitFreeGacha();                    
                }

                WD_Struct.UserDataInfo UserData = UserDataManager.Instance.GetUserData();
                UserDataManager.Instance.SetUserPoint(recv_packet.m_kUserPoint, false);
                for (int i = 0; i < recv_packet.m_kGiftList.elementVector.Count; i++) {
                    UserDataManager.Instance.AddMyGiftList(recv_packet.m_kGiftList.elementVector[i]);
                }
                if (TownMaster.Instance != null) {
                    TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();
                }
                // A positive hero index means the reward is a hero and opens the hero result view;
                // otherwise the item result view shows the item and drop value.
                if (recv_packet.m_kGachaRewardInfo.m_nHeroIndex > 0) {
                    if (menuCashShop._GetItemResultView != null)
                    {
                        menuCashShop._GetItemResultView.SettingView_Hero(recv_packet.m_kGachaRewardInfo.m_nHeroIndex);
                        // The result view sends OnEffectObjectList to this object.
                        menuCashShop._GetItemResultView.SettingSendMsg(base.gameObject, "OnEffectObjectList");
                        menuCashShop._GetItemResultView.Open_Hero();
                    }
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_GET_AMOUNT, recv_packet.m_kGachaRewardInfo.m_nHeroIndex);
                } else {
                    WD_Define.ITEM_CATEGORY itemCategory = (WD_Define.ITEM_CATEGORY)Enum.Parse(typeof(WD_Define.ITEM_CATEGORY), TableManager.GetItemBase(recv_packet.m_kGachaRewardInfo.m_nItemIndex).ItemCategory);

                    if (menuCashShop._GetItemResultView != null)
                    {
                        menuCashShop._GetItemResultView.SettingView(recv_packet.m_kGachaRewardInfo.m_nItemIndex, recv_packet.m_kGachaRewardInfo.m_nDropValue);
                        menuCashShop._GetItemResultView.SettingSendMsg(base.gameObject, "OnEffectObjectList");
                        menuCashShop._GetItemResultView.Open();
                    }
                }

                string detail = "ItemIndex[" + ShopIndex.ToString() + "]";
                PjwdLogUtility.AssetVariance(UserData, SolriTroLogAsset.AssetVarianceType.CashShop_GachaBox, detail);
                
                UserDataSetting();
                TownMaster.Instance.ReflashUserDataView();
                this.CloseBuyAcceptWindow();
                this.CloseBuyWarnningWindow();
                this.UpdateViewList();
                
                // The back button paused by BuyFreeGachaBoxAccept is re-enabled here.
                if( BackButtonManager.Instance != null ) {
                    BackButtonManager.Instance.PauseUseBackbutton = false;
                }

                // The gacha row is looked up again for the log, which records its costs and the
                // reward.
                TBL.WD_Shop.GachaBox_Shop.Values eventTempValue2 = TableManager.GetGachaBox(ShopIndex);
                if (eventTempValue2 != null) {
                    PjwdLogUtility.Item_Premiumshop_GachaBox(eventTempValue2.NeedGold, eventTempValue2.NeedManastone, eventTempValue2.NeedSoul, eventTempValue2.NeedCrystal, eventTempValue2.ShopIndex, recv_packet.m_kGachaRewardInfo.m_nHeroIndex, recv_packet.m_kGachaRewardInfo.m_nItemIndex, recv_packet.m_kGachaRewardInfo.m_nDropValue);
                }
            }

            if (pPtc.repository_id() == "WD_ProtocolShop.GSC_BUY_GACHAITEM_NAK") {
                GSC_BUY_GACHAITEM_NAK recv_packet = pPtc as GSC_BUY_GACHAITEM_NAK;
                IsNetworkReq = false;
                // A NAK also re-enables the back button before showing the warning.
                if( BackButtonManager.Instance != null ) {
                    BackButtonManager.Instance.PauseUseBackbutton = false;
                }

                TownMaster.Instance.DetectTownWarnning(recv_packet.m_wErrorCode, "WD_ProtocolShop");
            }
        };

        // A socket error clears the guard and re-enables the back button.
        ErrorProcess = delegate (System.Exception error) {
            IsNetworkReq = false;
            if( BackButtonManager.Instance != null ) {
                BackButtonManager.Instance.PauseUseBackbutton = false;
            }
        };

        AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
    }

    #endregion
}
