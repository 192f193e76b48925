/*
 * Shows the crystal temple's buff production menu for the building picked in the town. On first
 * use, UIOn loads the menu prefab if none is assigned. It then finds the CrystalTempleBuilding on
 * the selected obstacle, hands it this controller, asks it to check its production list, and
 * rebuilds the list for the current tab. Buff rows come from the buff tables, filtered by the
 * tab's category, and each row's button calls OnClickProductBuff. SettingProductingList shows what
 * is being made, and Update keeps the time-left label in step with the temple.
 */
using UnityEngine;
using System.Collections.Generic;
using WD_Define;

/// <summary>
/// The crystal temple (ViewType.BT_CRYSTALASSOCIATION): the temple buffs by category (town,
/// battle, trigger: one tab each), locked until the temple reaches their level, and the buff being
/// made with its time left. Choosing a buff asks the temple building to start it; IsRequestOK
/// blocks a second request until the server has answered.
/// </summary>
public class CrystalTempleViewController : GameViewController
{
    public GameObject UICamera;
    public GameObject TopParent;
    public GameObject menuRootObject;

    /// <summary>
    /// This is reset to true on every UIOn and cleared by OnClickProductBuff just before it sends a
    /// request. NonSerialized keeps Unity from storing an inspector value for it.
    /// </summary>
    [System.NonSerialized]
    public bool IsRequestOK = true;

    MenuCrystalTemple menuCrystalTemple;
    bool FirstLoading = false;
    int mSelectTab = 0;
    CrystalTempleBuilding mTemple;
    WD_Struct.RegisterBuffList mProductingList;

    /// <summary>
    /// Tab order is index 0 town, 1 battle, 2 trigger. mSelectTab indexes this array and the menu's
    /// list objects and grids alike.
    /// </summary>
    static readonly BUFF_CATEGORY[] TabCategories = new BUFF_CATEGORY[] { BUFF_CATEGORY.BFC_TOWN, BUFF_CATEGORY.BFC_BATTLE, BUFF_CATEGORY.BFC_TRIGGER };

    protected override GameObject GetUICamera()
    {
        return UICamera;
    }

    void InitFirstLoading()
    {
        // This runs once. If TopParent was assigned in the scene, no prefab is loaded, but
        // menuCrystalTemple is still fetched from it.
        if (FirstLoading)
            return;
        if (TopParent == null)
        {
            TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuCrystalTemple")) as GameObject;
            TopParent.transform.parent = menuRootObject.transform;
            TopParent.transform.localPosition = Vector3.zero;
            TopParent.transform.localScale = Vector3.one;
        }
        menuCrystalTemple = TopParent.GetComponent<MenuCrystalTemple>();
        FirstLoading = true;
    }

    public override void UIOn()
    {
        InitFirstLoading();
        TopParent.SetActive(true);

        // Cleared first, so a selection without a CrystalTempleBuilding leaves no earlier temple
        // behind. With no temple the list still builds, with level 0 used for locking.
        mTemple = null;
        if (TownMaster.Instance._BuildController.SelectedObstacle != null)
            mTemple = TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<CrystalTempleBuilding>();
        if (mTemple != null)
        {
            mTemple._CrystalTempleViewController = this;
            mTemple.CheckAlreadyProductList();
        }

        UserDataSetting();
        OnBaseMenu(true);
        IsRequestOK = true;
        UpdateProductBuffViewList();
        IsViewing = true;
        SetCameraActive(true);
    }

    public override void UIOff()
    {
        base.UIOff();
        if (TopParent != null)
            TopParent.SetActive(false);
        if (menuCrystalTemple != null && menuCrystalTemple.Obj_BuffInfoWindow != null)
            menuCrystalTemple.Obj_BuffInfoWindow.SetActive(false);
        IsViewing = false;
        SetCameraActive(false);
        OffBaseMenu(true);
    }

    public override void UpdateViewList()
    {
        UpdateProductBuffViewList();
    }

    public void OnClickTab1(GameObject kObject) { SelectTab(0); }
    public void OnClickTab2(GameObject kObject) { SelectTab(1); }
    public void OnClickTab3(GameObject kObject) { SelectTab(2); }

    void SelectTab(int iTab)
    {
        mSelectTab = iTab;
        UpdateProductBuffViewList();
    }

    /// <summary>
    /// Rebuilds the buff list of the selected tab.
    /// </summary>
    public void UpdateProductBuffViewList()
    {
        if (menuCrystalTemple == null)
            return;

        // Only the selected tab's list object is active and its toggle checked. A tab index past
        // the grids stops after this visual switch.
        for (int i = 0; i < menuCrystalTemple.ProductionLists.Length; i++)
            menuCrystalTemple.ProductionLists[i].SetActive(i == mSelectTab);
        if (menuCrystalTemple.Production_Taps != null)
        {
            for (int i = 0; i < menuCrystalTemple.Production_Taps.Length; i++)
                menuCrystalTemple.Production_Taps[i].isChecked = (i == mSelectTab);
        }

        if (mSelectTab >= menuCrystalTemple.ProductionList_Grids.Length)
            return;
        UIGrid kGrid = menuCrystalTemple.ProductionList_Grids[mSelectTab];
        // Old rows are removed before new ones are added, so repeated refreshes do not stack rows.
        TownMaster.Instance.DeleteGridList(kGrid);

        // With no temple the level is 0, which locks every buff whose production needs level 1 or
        // more.
        int iTempleLevel = mTemple != null ? TableManager.GetBuildingInfo(mTemple.TableIndex).BuildingLevel : 0;
        string szCategory = TabCategories[mSelectTab].ToString();

        // Walks the whole buff table. A buff is listed only if it passes the two checks noted
        // below, belongs to this tab's category and has a production entry.
        foreach (TBL.WD_Buff.BuffBase.Values kBuff in TBL.WD_Buff.BuffBase.list)
        {
            if (kBuff.BuffTime == -1) continue;                                             // 영구버프 제외
            if (kBuff.BuffUseType != BUFF_USE_TYPE.BUT_TEMPLE.ToString()) continue;         // 성전 사용 버프만
            if (kBuff.BuffCategory != szCategory) continue;

            TBL.WD_Buff.BuffProduction.Values kProduction = TableManager.GetBuffProduction(kBuff.BuffIndex);
            if (kProduction == null) continue;

            GameObject kObj = Instantiate(menuCrystalTemple.ProductionPrefab) as GameObject;
            // The name is the two-digit required level, then the buff index. Example: level 3 and
            // buff 1205 give "03_1205", so ordering rows by name puts lower levels first for
            // levels below 100.
            kObj.name = kProduction.BuildingLevel.ToString("00") + "_" + kBuff.BuffIndex;
            kObj.transform.parent = kGrid.transform;
            kObj.transform.localPosition = Vector3.zero;
            kObj.transform.localScale = Vector3.one;

            BuffProductListItemView kView = kObj.GetComponent<BuffProductListItemView>();
            if (kView == null) continue;

            kView.BuffIndex = kBuff.BuffIndex;
            kView.Category = szCategory;
            TownMaster.Instance.SetSpriteImage(ref kView.BuffImage, kBuff.SpriteName, kBuff.AtlasName);
            kView.Label_BuffName.text = TableManager.GetBuffName(kBuff.BuffIndex);
            kView.Label_BuffMakeTime.text = TownMaster.Instance.SecondToViewTime(kProduction.CompleteSec);
            if (kView.Label_PriceGold != null)
                kView.Label_PriceGold.text = TownMaster.Instance.NumberFormatConverter(kProduction.NeedGold);
            if (kView.Label_PriceManaStone != null)
                kView.Label_PriceManaStone.text = TownMaster.Instance.NumberFormatConverter(kProduction.NeedManastone);

            // Example: a buff needing level 4 in a level 3 temple shows the lock text with %1
            // replaced by 4. At level 4 or above it is unlocked. Locked rows still get their
            // button wiring below.
            if (kProduction.BuildingLevel > iTempleLevel)
                kView.OnLock(TableManager.GetETCString(350001572).Replace("%1", kProduction.BuildingLevel.ToString()));
            else
                kView.OffLock();

            // NGUI button messages reach this object by method name, so these strings must match
            // the handler names below.
            kView.BtnMsg.target = gameObject;
            kView.BtnMsg.functionName = "OnClickProductBuff";
            if (kView.BtnInfoMsg != null)
            {
                kView.BtnInfoMsg.target = gameObject;
                kView.BtnInfoMsg.functionName = "OnClickBuffInfo";
            }
        }

        kGrid.repositionNow = true;
        kGrid.Reposition();
    }

    public void OnClickProductBuff(GameObject kButton)
    {
        BuffProductListItemView kView = GameCore.Utility.FindInParents<BuffProductListItemView>(kButton);
        // Taps outside a row or with no temple are ignored. The flag is cleared before the request
        // goes out.
        if (kView == null || mTemple == null || IsRequestOK == false)
            return;
        IsRequestOK = false;
        mTemple.ReqProductBuff(UserDataManager.Instance.GetUserDBKey(), kView.BuffIndex);
    }

    public void OnClickBuffInfo(GameObject kButton)
    {
        BuffProductListItemView kView = GameCore.Utility.FindInParents<BuffProductListItemView>(kButton);
        // Only the description window opens. The row's lock state is not checked, so locked buffs
        // can be inspected too.
        if (kView == null || menuCrystalTemple.Obj_BuffInfoWindow == null)
            return;

        TBL.WD_Buff.BuffBase.Values kBuff = TableManager.GetBuffBase(kView.BuffIndex);
        if (kBuff != null)
            TownMaster.Instance.SetSpriteImage(ref menuCrystalTemple.Spr_BuffInfo_Img, kBuff.SpriteName, kBuff.AtlasName);
        menuCrystalTemple.Label_BuffInfo_Name.text = TableManager.GetBuffName(kView.BuffIndex);
        menuCrystalTemple.Label_BuffInfo_Desc.text = TableManager.GetBuffDesc(kView.BuffIndex);
        menuCrystalTemple.Obj_BuffInfoWindow.SetActive(true);
    }

    public void OnClickCloseBuffInfo(GameObject kButton)
    {
        if (menuCrystalTemple.Obj_BuffInfoWindow != null)
            menuCrystalTemple.Obj_BuffInfoWindow.SetActive(false);
    }

    public void OnClickCancelBuff(GameObject kButton)
    {
        // A cancel is requested only when the stored list has at least one entry, always with 0 as
        // the second argument.
        if (mTemple != null && mProductingList != null && mProductingList.elementVector.Count > 0)
            mTemple.ReqCancelProductBuff(UserDataManager.Instance.GetUserDBKey(), 0);
    }

    /// <summary>
    /// Shows the buff being made in the first production slot; the other slots stay empty.
    /// </summary>
    public void SettingProductingList(WD_Struct.RegisterBuffList kList)
    {
        // The list is stored even when the menu is not loaded, so OnClickCancelBuff sees the
        // latest one.
        mProductingList = kList;
        if (menuCrystalTemple == null || menuCrystalTemple.ProductingListObjects == null)
            return;

        for (int i = 0; i < menuCrystalTemple.ProductingListObjects.Length; i++)
        {
            Transform kSlot = menuCrystalTemple.ProductingListObjects[i];
            // Slot i shows entry i when it exists, and extra slots hide their sprite. A slot with
            // no UISprite child is skipped.
            bool bFilled = kList != null && i < kList.elementVector.Count;
            UISprite kImg = kSlot.GetComponentInChildren<UISprite>();
            if (kImg == null)
                continue;
            kImg.enabled = bFilled;
            if (bFilled)
            {
                TBL.WD_Buff.BuffBase.Values kBuff = TableManager.GetBuffBase(kList.elementVector[i].m_nBuffIndex);
                if (kBuff != null)
                    TownMaster.Instance.SetSpriteImage(ref kImg, kBuff.SpriteName, kBuff.AtlasName);
            }
        }

        if (menuCrystalTemple.TotalProductTime != null)
        {
            // The total is the sum of every entry's remaining seconds; for example, 120 and 300
            // give 420. A zero total or a null list clears the label.
            float fRemain = 0.0f;
            if (kList != null)
            {
                foreach (WD_Struct.RegisterBuffInfo kInfo in kList.elementVector)
                    fRemain += kInfo.m_dwRemainSec;
            }
            menuCrystalTemple.TotalProductTime.text = fRemain > 0.0f ? TownMaster.Instance.SecondToViewTime(fRemain) : string.Empty;
        }
    }

    /// <summary>
    /// While the menu is shown and the temple is ready, this replaces the summed total from
    /// SettingProductingList every frame. It is clamped so that a negative remainder shows as zero.
    /// </summary>
    void Update()
    {
        // The running buff's time left follows the temple's countdown.
        if (IsViewing && mTemple != null && mTemple.IsReady && menuCrystalTemple != null && menuCrystalTemple.TotalProductTime != null)
            menuCrystalTemple.TotalProductTime.text = TownMaster.Instance.SecondToViewTime(Mathf.Max(0.0f, mTemple.NowRemainTime));
    }
}
