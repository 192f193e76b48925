/*
 * Builds the shop's building rows once, from the building table, into five tab grids. After that,
 * UpdateViewList only refreshes counts, locks and new marks on those rows. Each building table row
 * maps to a tab through GetTabIndex, and its row lookups use the table index of level 1. The
 * allowance of a building is the CH_BuildCounts entry for the city hall level. Both the lock rule
 * and the new rule derive from it, the second by comparing the allowance at this level with the
 * allowance one level lower. OnNewBuildingMainIcon reads the table directly, so it also works
 * before the menu was ever opened.
 */
using UnityEngine;
using System.Collections.Generic;
using WD_Define;

/// <summary>
/// The build menu (ViewType.Build): every building the shop offers, in five tabs (normal, battle,
/// production, decoration, event), at level 1 with its price and how many the city hall level
/// allows. A building whose allowance is used up is locked; one whose allowance grew with the
/// last city hall level and is not used up yet is marked new, on its row, its tab and the town's
/// build button. Picking a row starts placing it (TownMainViewController.InvokeSelectConstructionBuilding).
/// </summary>
public class BuildViewController : GameViewController
{
    public GameObject UICamera;
    public GameObject TopParent;
    public GameObject menuRootObject;
    public GameObject Obj_NewBuildingMainIcon;          // new mark on the town's build button

    [System.NonSerialized]
    public int mPrevTabIndex = 0;

    /// <summary>
    /// These indexes must follow the order of BuildScrollViews and of the arrays returned by
    /// GetTabs, GetTabNewIcons and GetDragCameras.
    /// </summary>
    const int TAB_NORMAL = 0, TAB_BATTLE = 1, TAB_PRODUCT = 2, TAB_DECO = 3, TAB_EVENT = 4, TAB_COUNT = 5;

    MenuBuild menuBuild;
    bool FirstLoading = false;
    List<BuildShopBtnView> List_BuildBtn = new List<BuildShopBtnView>();

    protected override GameObject GetUICamera()
    {
        return UICamera;
    }

    void InitFirstLoading()
    {
        if (FirstLoading)
            return;
        if (TopParent == null)
        {
            TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuBuild")) as GameObject;
            TopParent.transform.parent = menuRootObject.transform;
            TopParent.transform.localPosition = Vector3.zero;
            TopParent.transform.localScale = Vector3.one;
        }
        menuBuild = TopParent.GetComponent<MenuBuild>();
        FirstLoading = true;
        // Rows are made only on the first opening; later openings just refresh them.
        MakeBuildList();
    }

    public override void UIOn()
    {
        InitFirstLoading();
        TopParent.SetActive(true);
        BaseInitUSerDataSetting();
        if (GlobalData.Instance.IsTutorialPlaying)
            mPrevTabIndex = GetTabIndex(MainTutorial.TUTORIAL_BD_CATEGORY.ToString(), string.Empty);
        SelectTab(mPrevTabIndex);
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
    }

    public void OnClickTabNormal(GameObject kObject) { SelectTab(TAB_NORMAL); }
    public void OnClickTabBattle(GameObject kObject) { SelectTab(TAB_BATTLE); }
    public void OnClickTabProduct(GameObject kObject) { SelectTab(TAB_PRODUCT); }
    public void OnClickTabDeco(GameObject kObject) { SelectTab(TAB_DECO); }
    public void OnClickTabEvent(GameObject kObject) { SelectTab(TAB_EVENT); }

    void SelectTab(int iTab)
    {
        // Out-of-range tabs are clamped; for example, 7 becomes 4 (event) and -1 becomes 0.
        mPrevTabIndex = Mathf.Clamp(iTab, 0, TAB_COUNT - 1);
        if (menuBuild == null)
            return;
        for (int i = 0; i < menuBuild.BuildScrollViews.Length; i++)
            menuBuild.BuildScrollViews[i].SetActive(i == mPrevTabIndex);
        UICheckbox[] aTabs = GetTabs();
        for (int i = 0; i < aTabs.Length; i++)
        {
            if (aTabs[i] != null)
                aTabs[i].isChecked = (i == mPrevTabIndex);
        }
    }

    UICheckbox[] GetTabs()
    {
        return new UICheckbox[] { menuBuild.CategoryNormalTap, menuBuild.CategoryBattleTap, menuBuild.CategoryProductTap, menuBuild.CategoryDecoTap, menuBuild.CategoryEventTap };
    }

    GameObject[] GetTabNewIcons()
    {
        return new GameObject[] { menuBuild.Obj_NewIconNormalTap, menuBuild.Obj_NewIconBattleTap, menuBuild.Obj_NewIconProductTap, menuBuild.Obj_NewIconDecoTap, menuBuild.Obj_NewIconEventTap };
    }

    UIDraggableCamera[] GetDragCameras()
    {
        return new UIDraggableCamera[] { menuBuild.DragCamera_Normal, menuBuild.DragCamera_Battle, menuBuild.DragCamera_Product, menuBuild.DragCamera_Deco, menuBuild.DragCamera_Event };
    }

    /// <summary>
    /// Shop category to tab; production and resource buildings of the normal category have their
    /// own tab, statues go with decorations and gimmicks with events.
    /// </summary>
    static int GetTabIndex(string szShopCategory, string szBuildingCategory)
    {
        // Shop category is tested before building category. So BSC_BATTLE with BC_PRODUCT goes to
        // battle, while a normal-shop BC_RESOURCE building goes to production.
        if (szShopCategory == BUILDINGSHOP_CATEGORY.BSC_BATTLE.ToString()) return TAB_BATTLE;
        if (szShopCategory == BUILDINGSHOP_CATEGORY.BSC_DECO.ToString() || szShopCategory == BUILDINGSHOP_CATEGORY.BSC_STATUE.ToString()) return TAB_DECO;
        if (szShopCategory == BUILDINGSHOP_CATEGORY.BSC_EVENT.ToString() || szShopCategory == BUILDINGSHOP_CATEGORY.BSC_GIMMICK.ToString()) return TAB_EVENT;
        if (szBuildingCategory == BUILDING_CATEGORY.BC_PRODUCT.ToString() || szBuildingCategory == BUILDING_CATEGORY.BC_RESOURCE.ToString()) return TAB_PRODUCT;
        return TAB_NORMAL;
    }

    void MakeBuildList()
    {
        List_BuildBtn.Clear();
        UIDraggableCamera[] aDrag = GetDragCameras();

        foreach (TBL.WD_Building.BuildingBase.Values kBase in TBL.WD_Building.BuildingBase.list)
        {
            // An OrderNum of -1 keeps a building out of the shop, and the main icon check below
            // skips it too.
            if (kBase.OrderNum == -1)
                continue;
            // Rows refer to the level-1 table row; a building with no level-1 row gets no button.
            int iTableIndex = TableManager.GetBuildingTableIndex(kBase.BaseBuildingIndex, 1);
            if (iTableIndex == -1)
                continue;

            int iTab = GetTabIndex(kBase.BuildingShopCategory, kBase.BuildingCategory);
            if (iTab >= menuBuild.BuildScrollViews.Length)
                continue;
            UIGrid kGrid = menuBuild.BuildScrollViews[iTab].GetComponentInChildren<UIGrid>();
            if (kGrid == null)
                continue;

            GameObject kObj = Instantiate(menuBuild.BuildItemPrefab) as GameObject;
            // The zero-padded order number is the grid's sort key; for example, OrderNum 7 gives
            // "007".
            kObj.name = kBase.OrderNum.ToString("000");
            kObj.transform.parent = kGrid.transform;
            kObj.transform.localPosition = Vector3.zero;
            kObj.transform.localScale = Vector3.one;

            BuildShopBtnView kView = kObj.GetComponent<BuildShopBtnView>();
            if (kView == null)
                continue;
            kView.category = iTab;
            kView.BuildingIndex = iTableIndex;
            kView.Initialize();
            kView.BuildingName.text = TableManager.GetBuildingNameForTableIndex(iTableIndex);
            // Each row drags the camera of its own tab's scroll view.
            if (kView.DragCamera != null && iTab < aDrag.Length)
                kView.DragCamera.draggableCamera = aDrag[iTab];

            // A click is sent by method name to the town main view, which starts placing the
            // building.
            UIButtonMessage kMsg = kView.SelectButton.GetComponent<UIButtonMessage>();
            kMsg.target = TownMaster.Instance.TownMainView.gameObject;
            kMsg.functionName = "InvokeSelectConstructionBuilding";
            List_BuildBtn.Add(kView);
        }

        // Grids are laid out once after all rows exist, so they sort by the names set above.
        foreach (GameObject kScroll in menuBuild.BuildScrollViews)
        {
            UIGrid kGrid = kScroll.GetComponentInChildren<UIGrid>();
            if (kGrid != null)
            {
                kGrid.repositionNow = true;
                kGrid.Reposition();
            }
        }
    }

    static int GetAllowCount(TBL.WD_Building.BuildingBase.Values kBase, int iCityHallLevel)
    {
        // Levels outside the array give 0. With CH_BuildCounts {1,2,2}, level 2 gives 2, while
        // level 0 or level 4 gives 0.
        if (iCityHallLevel < 1 || iCityHallLevel > kBase.CH_BuildCounts.Length)
            return 0;
        return kBase.CH_BuildCounts[iCityHallLevel - 1];
    }

    /// <summary>
    /// Built counts, allowances and locks of every row.
    /// </summary>
    public override void UpdateViewList()
    {
        if (menuBuild == null)
            return;

        int iCityHallLevel = UserDataManager.Instance.GetMyCityhallLevel();
        foreach (BuildShopBtnView kView in List_BuildBtn)
        {
            TBL.WD_Building.BuildingBase.Values kBase = TableManager.GetBuildingBaseByTableIndex(kView.BuildingIndex);
            int iAllow = GetAllowCount(kBase, iCityHallLevel);
            int iBuilt = UserDataManager.Instance.GetBuildingCountByBaseIdx(kBase.BaseBuildingIndex);

            kView.NowBuild.text = iBuilt.ToString();
            kView.LimitBuild.text = iAllow.ToString();
            kView.Recalculate();

            // A row locks once the built count reaches the allowance, which includes every
            // building allowed 0 at this level.
            if (iBuilt >= iAllow)
                kView.OnLockUI(TableManager.GetETCString(350001813));
            else
                kView.OffLockUI();
        }
        CheckNewBuildingIcon();
    }

    /// <summary>
    /// New: the city hall level just raised the allowance, and not all of it is built yet.
    /// </summary>
    static bool IsNewBuilding(TBL.WD_Building.BuildingBase.Values kBase, int iCityHallLevel)
    {
        int iAllow = GetAllowCount(kBase, iCityHallLevel);
        // With counts {1,2,2}, one building built at level 2 gives 2 > 1 and 1 < 2, so it is new.
        // At level 3, 2 > 2 fails. At level 1 the allowance one level lower is 0, so any building
        // allowed but unbuilt counts as new.
        return iAllow > GetAllowCount(kBase, iCityHallLevel - 1)
            && UserDataManager.Instance.GetBuildingCountByBaseIdx(kBase.BaseBuildingIndex) < iAllow;
    }

    /// <summary>
    /// Row and tab marks.
    /// </summary>
    public void CheckNewBuildingIcon()
    {
        if (menuBuild == null)
            return;

        int iCityHallLevel = UserDataManager.Instance.GetMyCityhallLevel();
        bool[] aTabNew = new bool[TAB_COUNT];
        foreach (BuildShopBtnView kView in List_BuildBtn)
        {
            bool bNew = IsNewBuilding(TableManager.GetBuildingBaseByTableIndex(kView.BuildingIndex), iCityHallLevel);
            if (bNew)
            {
                kView.OnNew();
                // The row's category holds its tab index, so it indexes the tab marks directly.
                aTabNew[kView.category] = true;
            }
            else
            {
                kView.OffNew();
            }
        }

        GameObject[] aIcons = GetTabNewIcons();
        for (int i = 0; i < aIcons.Length; i++)
        {
            if (aIcons[i] != null)
                aIcons[i].SetActive(aTabNew[i]);
        }
    }

    /// <summary>
    /// After a building was built: row marks and the main icon.
    /// </summary>
    public void CheckNewBuilding()
    {
        // Rows exist only after the first opening, so before that just the main icon is updated.
        if (menuBuild != null)
            UpdateViewList();
        OnNewBuildingMainIcon();
    }

    /// <summary>
    /// The town's build button is marked while any building is new (as after a city hall level up).
    /// </summary>
    public void OnNewBuildingMainIcon()
    {
        if (Obj_NewBuildingMainIcon == null)
            return;

        int iCityHallLevel = UserDataManager.Instance.GetMyCityhallLevel();
        bool bNew = false;
        // Scans the building table instead of the rows, so the mark is right even if the menu has
        // never been opened.
        foreach (TBL.WD_Building.BuildingBase.Values kBase in TBL.WD_Building.BuildingBase.list)
        {
            if (kBase.OrderNum == -1)
                continue;
            if (IsNewBuilding(kBase, iCityHallLevel))
            {
                bNew = true;
                break;
            }
        }
        Obj_NewBuildingMainIcon.SetActive(bNew);
    }

    public BuildShopBtnView GetBuildShopwBtnByBaseIndex(int iBaseIndex)
    {
        // Compares base indexes through each row's level-1 table index; returns null when no row
        // matches.
        return List_BuildBtn.Find(x => TableManager.GetBuildingBaseByTableIndex(x.BuildingIndex).BaseBuildingIndex == iBaseIndex);
    }
}
