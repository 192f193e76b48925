/*
 * Runs the hero dismantling screen. It lists the player's heroes that are free to dismantle and
 * lets up to MaxCount of them be picked into a selection list. It totals the soul reward and mana
 * cost from the hero level table and sends the chosen hero keys to the server. UIOn builds the
 * menu once through InitFirstLoading and then resets every panel; most handlers are reached by
 * name through button messages retargeted to this object. The two item lists List_HallOfHeroView
 * and List_DeComHeroView are the shared state that selection, cost display, the request and the
 * result effects all read. On acknowledgement the dismantled heroes leave user data and the list,
 * and a timed effect coroutine refreshes the screen afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using ReaL;
using WD_Struct;
using WD_Define;
using WD_ProtocolHero;
using WD_ProtocolTown;


/// <summary>
/// Controller for the dismantle menu; it owns no layout itself and drives the widgets held by the
/// MenuHeroDecomposition component on TopParent.
/// </summary>
public class HeroDecompositionViewController : GameViewController
{
    /// <summary>
    /// Camera returned by GetUICamera so the base controller can switch it with SetCameraActive.
    /// </summary>
    public UICamera ViewCamera;

    /// <summary>
    /// Root of the menu; it may be assigned in the inspector, otherwise InitFirstLoading
    /// instantiates it from the bundle prefab.
    /// </summary>
    public GameObject TopParent;

    public UILabel Label_Title;

    // AddSoul
    private int AddSoul = 0;
    // Decompotsion Result Grade
    private WD_Define.DECOMPOSITION_GRADE ResultGrade;

    /// <summary>
    /// Makes SelectHero ignore clicks while it is set; CloseDecompositionAcceptWindow clears it.
    /// </summary>
    private bool IsOpenPopup = false;
    //Getting Hero 
    private int HeroCount = 0;
    //Dis-assembly Stack
    private int DeComHeroCount = 0;

    /// <summary>
    /// Keys and unit indexes of the heroes sent in the last request, padded with zeros to five
    /// slots by DoDeComposition and passed to the dismantle log after the acknowledgement.
    /// </summary>
    private long[] Decomposition_Hero_DBKey = new long[5];
    private int[] Decomposition_Hero_Index = new int[5];


    /// <summary>
    /// Total mana stone cost of the current selection, recomputed by SettingDeCompositionReward on
    /// every change and checked again by DoDeComposition before sending.
    /// </summary>
    public int NeedMana = 0; // Clear Point   
    /// <summary>
    /// Crystals spent to cover a mana shortfall; set by OpenDecompositionAcceptWindow, sent in the
    /// request as the cash point amount, and reset to zero after an acknowledgement.
    /// </summary>
    public int NeedCrystal = 0; // Crystal

    /// <summary>
    /// Views in the available-hero grid, in creation order; selection and deletion look heroes up
    /// here by database key.
    /// </summary>
    protected List<HallOfHeroListItemView> List_HallOfHeroView = new List<HallOfHeroListItemView>();
    /// <summary>
    /// Views in the selection grid; its order decides which effect slot each hero gets and the
    /// order of keys in the request.
    /// </summary>
    protected List<DeCompositionHeroListItemView> List_DeComHeroView = new List<DeCompositionHeroListItemView>();

    /// <summary>
    /// Selection limit enforced by SelectHero; OnEffect only has effect prefabs for three slots.
    /// </summary>
    public int MaxCount = 3; // Max Dismantle Count
    /// <summary>
    /// True when the last sort was by class. A sort button reverses direction only when pressed
    /// again for the same key; otherwise it switches key and keeps that key's last direction.
    /// </summary>
    private bool isButtonClass = true;
    private bool isSortClassDes = true;
    private bool isSortLevelDes = true;

    /// <summary>
    /// Seconds before OffEffect runs and shows the result in the full effect sequence.
    /// </summary>
    public float DelaySimpleEffectTime = 8.0f;
    public float DelayEffectTime = 8.0f;
    /// <summary>
    /// Fade delay in the full sequence; at 7.9 against 8.0 for DelayEffectTime, the fade turns on a
    /// tenth of a second before OffEffect refreshes the screen.
    /// </summary>
    public float DelayFadeEffectTime = 7.9f;

    /// <summary>
    /// Per-object delays after which DeleteObj empties the Obj_NeedDelete holders during OnEffect.
    /// </summary>
    public float DelayDeleteTime_1 = 5.0f;
    public float DelayDeleteTime_2 = 5.0f;
    public float DelayDeleteTime_3 = 5.0f;

    /// <summary>
    /// Busy flag for the server request. It is set when the request is sent and cleared by the
    /// reply, the error handler or the one-second ServerReqDelay timer. ReqHeroDecomposiotion
    /// checks it to drop repeated sends.
    /// </summary>
    private bool IsServerRequest = false;

    /// <summary>
    /// Makes InitFirstLoading run its setup once per controller instance.
    /// </summary>
    private bool FirstLoading = false;

    public GameObject menuRootObject;
    /// <summary>
    /// Component on TopParent that holds every widget, grid and prefab. It is null until
    /// InitFirstLoading runs, and most methods dereference it without a check, so UIOn must run
    /// before them.
    /// </summary>
    private MenuHeroDecomposition menuHeroDecomposition = null;

    /// <summary>
    /// Builds or finds the menu once. When TopParent is unassigned, it loads the prefab, parents it
    /// under menuRootObject and resets its local position and scale so it sits at the root's origin
    /// at unit size.
    /// </summary>
    private void InitFirstLoading()
    {
        if (FirstLoading == true)
            return;

        if (TopParent == null)
        {
            TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuHeroDecomposition")) as GameObject;

            TopParent.transform.parent = menuRootObject.transform;
            TopParent.transform.localPosition = new Vector3(0f, 0f, 0f);
            TopParent.transform.localScale = new Vector3(1f, 1f, 1f);

            TopParent.SetActive(true);
        }

        menuHeroDecomposition = TopParent.GetComponent<MenuHeroDecomposition>();
        if (menuHeroDecomposition != null)
        {
            // Points every button message on the menu at this object, so clicks invoke the
            // handlers here by their function names. Private handlers such as SelectHero,
            // SelectDeComHero, SortLevel and OpenDecompositionAcceptWindow have no direct caller
            // in this class and are reached this way.
            for (int i = 0; i < menuHeroDecomposition.List_BtnMsg.Count; i++)
            {
                menuHeroDecomposition.List_BtnMsg[i].target = this.gameObject;
            }
        }

        FirstLoading = true;
    }

    /// <summary>
    /// Only clears the request flag; the widgets are set up later in UIOn.
    /// </summary>
    public override void InitGameView()
    {
        IsServerRequest = false;
    }

    /// <summary>
    /// Shows the screen. InitFirstLoading must come first because the following steps use
    /// menuHeroDecomposition. User data is refreshed before ViewInit so the hero list is built from
    /// current data.
    /// </summary>
    public override void UIOn()
    {        
        InitFirstLoading();

        if (TopParent != null)
            TopParent.SetActive(true);
        
        BaseInitUSerDataSetting();

        ViewInit();        

        // The land camera stays hidden while this menu is open and is turned back on in UIOff.
        if (LandCamera.Instance != null)
        {
            LandCamera.Instance.gameObject.SetActive(false);
        }

        IsViewing = true;
        IsServerRequest = false;

        
        SetCameraActive(true);


        // Registers the menu's close button with the back button manager, using the function name
        // the button itself sends, so the device back key closes the menu the same way.
        if (menuHeroDecomposition != null)
        {
            BackButtonManager.Instance.AddBackMessage(TownMaster.Instance.TownMainView.gameObject, menuHeroDecomposition.CloseButton.GetComponent<UIButtonMessage>().functionName, menuHeroDecomposition.CloseButton);
        }

        // The guide opens automatically only while the saved guide page is the first page; the
        // value is then set to complete so it does not open on later visits.
        if (GlobalData.Instance.m_PlayerPrefs_HeroDecompositionGuide == (int)MenuGuideViewController.PageType.Page01)
        {
            menuHeroDecomposition._GuideViewController.OpenGuide();

            GlobalData.Instance.m_PlayerPrefs_HeroDecompositionGuide = (int)MenuGuideViewController.PageType.Complete;
        }
    }

    /// <summary>
    /// Returns null when no camera is assigned.
    /// </summary>
    protected override GameObject GetUICamera()
    {
        if (ViewCamera == null)
            return null;
        return ViewCamera.gameObject;
    }

    /// <summary>
    /// Hides the screen and destroys the hero list items so the next UIOn rebuilds them from fresh
    /// data, then restores the land camera.
    /// </summary>
    public override void UIOff()
    {
        if (TopParent != null)
        {
            TopParent.SetActive(false);            
        }

        ClearHeroList();

        if (LandCamera.Instance != null)
        {
            LandCamera.Instance.gameObject.SetActive(true);
        }

        IsViewing = false;

        SetCameraActive(false);

        OffBaseMenu(true);
    }

    /// <summary>
    /// Resets every panel to its idle state: popups, block and fade closed, both hero grids
    /// rebuilt, reward labels zeroed and the hero list shown. NeedCrystal is zeroed so a cost left
    /// from an earlier visit is not sent.
    /// </summary>
    private void ViewInit()
    {
        IsServerRequest = false;

        NeedCrystal = 0;

        CloseDecompositionAcceptWindow();
        OffBlock();
        OffFadeEffect();
        CloseInfo();
        CloseDecompositionResult();

        InitHeroList();

        InitDecompositionHeroList();

        IniteCompositionReward();

        OffNoticeWindow();
        OpenHeroList();

        OffFadeEffect();
    }

    /// <summary>
    /// While the screen is shown, the selection and accept grids are repositioned every frame, so
    /// items added or destroyed during the frame are laid out without each caller doing it.
    /// </summary>
    void Update()
    {        
        if(IsViewing == false)
        {
            return;
        }

        if( menuHeroDecomposition.Grid_DeComHeroList != null)
        {
            menuHeroDecomposition.Grid_DeComHeroList.Reposition();
        }

        if( menuHeroDecomposition.Grid_DeComAcceptList != null)
        {
            menuHeroDecomposition.Grid_DeComAcceptList.Reposition();
        }
    }

    /// <summary>
    /// Destroys every child of the grid. Unity's Destroy takes effect at the end of the frame, so
    /// childCount does not shrink during the loop and each index up to the original count is
    /// visited. The caller's view list is not touched.
    /// </summary>
    public void DeleteList(UIGrid ListGrid)
    {
        if (ListGrid != null)
        {
            int i = 0;
            Transform[] item = new Transform[ListGrid.transform.childCount];
            while (i < ListGrid.transform.childCount)
            {
                item[i] = ListGrid.transform.GetChild(i);
                Destroy(item[i].gameObject);
                i++;
            }
        }       
    }

    #region Close All 
    /// <summary>
    /// Closes the guide only when the menu has been loaded.
    /// </summary>
    public void CloseGuide()
    {
        if (menuHeroDecomposition != null)
        {
            menuHeroDecomposition._GuideViewController.CloseGuide();
        }
    }

    /// <summary>
    /// Removes the heroes shown by the position view and every effect instance under the three
    /// effect parents, using the same deferred destroy loop as DeleteList.
    /// </summary>
    public void ClearInstantObj()
    {
        menuHeroDecomposition._HeroDecompositionPosView.ClearHero();

        int i = 0;
        Transform[] item = new Transform[menuHeroDecomposition.Obj_EffectParent_1.transform.childCount];
        while (i < menuHeroDecomposition.Obj_EffectParent_1.transform.childCount)
        {
            item[i] = menuHeroDecomposition.Obj_EffectParent_1.transform.GetChild(i);
            Destroy(item[i].gameObject);
            i++;
        }

        int j = 0;
        Transform[] item_2 = new Transform[menuHeroDecomposition.Obj_EffectParent_2.transform.childCount];
        while (j < menuHeroDecomposition.Obj_EffectParent_2.transform.childCount)
        {
            item_2[j] = menuHeroDecomposition.Obj_EffectParent_2.transform.GetChild(j);
            Destroy(item_2[j].gameObject);
            j++;
        }

        int k = 0;
        Transform[] item_3 = new Transform[menuHeroDecomposition.Obj_EffectParent_3.transform.childCount];
        while (k < menuHeroDecomposition.Obj_EffectParent_3.transform.childCount)
        {
            item_3[k] = menuHeroDecomposition.Obj_EffectParent_3.transform.GetChild(k);
            Destroy(item_3[k].gameObject);
            k++;
        }
    }

    #endregion

    #region Dis-assembly
    /// <summary>
    /// Empties the selection and accept grids, clears List_DeComHeroView and hides the per-hero
    /// simple effects and the simple result, so no hero remains selected.
    /// </summary>
    public void InitDecompositionHeroList()
    {
        if (menuHeroDecomposition.Grid_DeComHeroList != null)
        {
            DeleteList(menuHeroDecomposition.Grid_DeComHeroList);

            if (List_DeComHeroView != null)
            {
                List_DeComHeroView.Clear();
            }
        }

        if (menuHeroDecomposition.Grid_DeComAcceptList != null)
        {
            DeleteList(menuHeroDecomposition.Grid_DeComAcceptList);
        }

        for (int i = 0; i < menuHeroDecomposition.List_SimpleEffect.Count; i++)
        {
            menuHeroDecomposition.List_SimpleEffect[i].SetActive(false);
        }

        menuHeroDecomposition.CloseSimpleResult();
    }
    #endregion
    #region Get Hero
    /// <summary>
    /// Destroys the available-hero items, clears their views and repositions the empty grid at
    /// once.
    /// </summary>
    public void ClearHeroList()
    {
        if (menuHeroDecomposition.Grid_HeroList != null)
        {
            DeleteList(menuHeroDecomposition.Grid_HeroList);

            if (List_HallOfHeroView != null)
            {
                List_HallOfHeroView.Clear();
            }
            menuHeroDecomposition.Grid_HeroList.repositionNow = true;
            menuHeroDecomposition.Grid_HeroList.Reposition();
        }
    }

    /// <summary>
    /// Rebuilds the available-hero list from the user's hero list. MakeHeroItem skips heroes that
    /// are busy, so HeroCount counts only the items actually created, and that count is shown
    /// against the global maximum hero count. Afterwards the sort flags are reset, and the cost
    /// label and dismantle button go back to zero and disabled.
    /// </summary>
    public void InitHeroList()
    {
        ClearHeroList();

        HeroCount = 0;

        if (UserDataManager.Instance.MyHeroList != null)
        {
            for (int i = 0; i < UserDataManager.Instance.MyHeroList.elementVector.Count; i++)
            {
                MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);
            }

            // HeroCount is the number of created items, not the size of the user's hero list; with
            // 40 heroes of which 12 are in teams, the label shows 28.
            menuHeroDecomposition.Label_NowHeroCount.text = HeroCount.ToString();
            menuHeroDecomposition.Label_MaxHeroCount.text = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue.ToString();
            if (HeroCount > 0)
            {
                menuHeroDecomposition.Label_HeroEmpty.gameObject.SetActive(false);
            }
            else
            {
                menuHeroDecomposition.Label_HeroEmpty.gameObject.SetActive(true);
            }
        }
        else if (Debug.isDebugBuild) Debug.LogError("Fail to load hero list");

        // Resetting isButtonClass and isSortClassDes to true means the SortClass call below flips
        // the class direction to ascending. A freshly built list therefore starts in ascending
        // class order, with the class arrow at 90 degrees, replacing the 270 set just below.
        DeComHeroCount = 0;
        isButtonClass = true;
        isSortClassDes = true;
        isSortLevelDes = true;
        menuHeroDecomposition.SortClassArrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 270.0f);
        menuHeroDecomposition.SortLevelArrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 270.0f);

        SortClass();
        menuHeroDecomposition.Grid_HeroList.repositionNow = true;
        menuHeroDecomposition.Grid_HeroList.Reposition();

        if (menuHeroDecomposition.DPanel_HeroList != null)
        {
            menuHeroDecomposition.DPanel_HeroList.ResetPosition();
        }


        // The cost label and dismantle button start at zero and disabled because nothing is
        // selected yet; the label gets the same color SettingDeCompositionReward uses when the
        // cost is affordable.
        menuHeroDecomposition.Label_NeedMana.text = "0";
        menuHeroDecomposition.Btn_DoDeComposition.isEnabled = false;
        menuHeroDecomposition.Label_NeedMana.color = new Color32(246, 191, 40, 255);
    }

    /// <summary>
    /// Removes the item for one dismantled hero by database key. It then refreshes the count label
    /// from the remaining views, toggles the empty notice and relays out the grid; unlike
    /// InitHeroList, the count shown here is the list size.
    /// </summary>
    public void DeleteHeroListItem(long UnitDBkey)
    {
        if (Debug.isDebugBuild) Debug.Log("DeleteHeroListItem, UnitDBKey : " + UnitDBkey);
        if (List_HallOfHeroView != null && menuHeroDecomposition.Grid_HeroList != null)
        {
            for (int i = 0; i < List_HallOfHeroView.Count; i++)
            {
                if (List_HallOfHeroView[i].HeroInfo.m_nUnitDBKey == UnitDBkey)
                {
                    Destroy(List_HallOfHeroView[i].gameObject);

                    List_HallOfHeroView.Remove(List_HallOfHeroView[i]);

                    if (Debug.isDebugBuild) Debug.Log("Delete List_HallOfHeroView : " + i);
                }
            }

            menuHeroDecomposition.Label_NowHeroCount.text = List_HallOfHeroView.Count.ToString();

            if (List_HallOfHeroView.Count > 0)
            {
                menuHeroDecomposition.Label_HeroEmpty.gameObject.SetActive(false);
            }
            else
            {
                menuHeroDecomposition.Label_HeroEmpty.gameObject.SetActive(true);
            }

            menuHeroDecomposition.Grid_HeroList.repositionNow = true;
            menuHeroDecomposition.Grid_HeroList.Reposition();

            if (menuHeroDecomposition.DPanel_HeroList != null)
            {
                menuHeroDecomposition.DPanel_HeroList.ResetPosition();
            }
        }
    }
    /// <summary>
    /// Creates one item for a hero in the available grid. A hero gets no item if it has no base
    /// table row, or if it is a team member, the total leader, placed in an altar or a keeper, so
    /// such heroes can never be selected for dismantling.
    /// </summary>
    public void MakeHeroItem(HeroInfo _Hero)
    {
        if (TableManager.GetHeroBase(_Hero.m_nUnitIndex) == null)
        {
            return;
        }

        if (UserDataManager.Instance.IsTeamMember(_Hero.m_nUnitDBKey) ||
            UserDataManager.Instance.IsTotalLeaderCheck(_Hero.m_nUnitDBKey) ||
            UserDataManager.Instance.IsPlacedHeroInAltar(_Hero.m_nUnitDBKey) || UserDataManager.Instance.IsKeeperHeroCheck(_Hero.m_nUnitDBKey) == true)
        {
            return;
        }

        GameObject HeroObject = Instantiate(menuHeroDecomposition.HeroListItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        HallOfHeroListItemView viewData = HeroObject.GetComponent<HallOfHeroListItemView>();

        viewData.HeroInfo = _Hero;
        if( TableManager.GetHeroResource(_Hero.m_nUnitIndex ) != null )
        {
            TownMaster.Instance.SetSpriteImage(ref viewData.Spr_HeroImg,
                TableManager.GetHeroResource(_Hero.m_nUnitIndex ).SpriteName1,
                TableManager.GetHeroResource(_Hero.m_nUnitIndex ).AtlasName);
        }

        TownMaster.Instance.SetHeroTypeImg(ref viewData.Spr_TypeImg, _Hero);

        // The name joins team number, altar number and class with underscores, using 9 for no team
        // or no altar; a hero with no team, no altar and class 4 is named 9_9_4. SortClass and
        // SortLevel later replace this name with their own keys.
        HeroObject.name = string.Empty;
        StringBuilder sb = new StringBuilder();
        if (UserDataManager.Instance.FindHeroTeam(viewData.HeroInfo.m_nUnitDBKey) == 0)
        {
            viewData.SetNotTeam();
            sb.Append("9");
        }
        else
        {
            viewData.SetTeam(viewData.HeroInfo.m_nUnitDBKey);
            sb.Append(UserDataManager.Instance.FindHeroTeam(viewData.HeroInfo.m_nUnitDBKey).ToString());
        }

        if (UserDataManager.Instance.GetAltarNumberByHeroDBKey(viewData.HeroInfo.m_nUnitDBKey) != 0)
        {
            viewData.SetAltar(viewData.HeroInfo.m_nUnitDBKey);       
            sb.Append("_");
            sb.Append(UserDataManager.Instance.GetAltarNumberByHeroDBKey(viewData.HeroInfo.m_nUnitDBKey).ToString());
        }
        else
        {
            viewData.SetNotAltar();
            sb.Append("_");
            sb.Append("9");
        }

        viewData.Label_Name.text = TableManager.GetHeroName(viewData.HeroInfo.m_nUnitIndex);
        viewData.Label_TypeName.text = TableManager.GetHeroTypeName(viewData.HeroInfo.m_nUnitIndex);
        viewData.Label_LV.text = _Hero.m_byLevel.ToString();
        // The grade label shows the transcendence level with a plus sign, for example +2, and is
        // blank at zero.
        if (_Hero.m_byTranscendenceLevel > 0)
        {
            viewData.Label_Grade.text = "+" + _Hero.m_byTranscendenceLevel.ToString();
        }
        else
        {
            viewData.Label_Grade.text = string.Empty;
        }
        viewData.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(_Hero.m_nUnitIndex).MaxClass);

        if (UserDataManager.Instance.IsTotalLeaderCheck(viewData.HeroInfo.m_nUnitDBKey))
        {
            viewData.SetCommander();
        }
        else
        {
            viewData.SetNotCommander();
        }

        sb.Append("_");
        sb.Append(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class.ToString());
        HeroObject.name = sb.ToString();

        HeroObject.transform.parent = menuHeroDecomposition.Grid_HeroList.transform;

        if (UserDataManager.Instance.IsTeamMember(_Hero.m_nUnitDBKey) ||
            UserDataManager.Instance.IsTotalLeaderCheck(_Hero.m_nUnitDBKey) ||
            UserDataManager.Instance.IsPlacedHeroInAltar(_Hero.m_nUnitDBKey) || UserDataManager.Instance.IsKeeperHeroCheck(_Hero.m_nUnitDBKey) == true)
        {

            // Use Array Hero Manager
            viewData.Msg_SelectHero.target = null;

            viewData.OnNotUse();

        }
        else
        {            
            viewData.Msg_SelectHero.target = this.gameObject;

            viewData.OffNotUse();
        }

        // If the hero still has tiredness time left, the item shows it and is passed this object;
        // otherwise the tired display is turned off. Nothing happens when the tired controller
        // does not exist.
        if (HeroTiredController.Instance != null)
        {
            if (HeroTiredController.Instance.GetHeroRemainTiredTime(_Hero.m_nUnitDBKey) > 0)
            {
                viewData.SettingTiredTime(_Hero, gameObject);
            }
            else
            {
                viewData.OffTired();
            }
        }

        HeroObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        HeroObject.transform.localScale = new Vector3(1f, 1f, 1f);

        // The prefab's own UIPanel is removed so the item is drawn by the panel above it rather
        // than as a panel of its own.
        if (HeroObject.GetComponent<UIPanel>() != null)
        {
            Destroy(HeroObject.GetComponent<UIPanel>());
        }

        List_HallOfHeroView.Add(viewData);
        HeroCount++;
    }

    #endregion
    #region Hero Dis-assembly
    /// <summary>
    /// Sums the HeroDismantle value of the level table row for each selected hero's level and base
    /// class. With two heroes whose rows give 150 and 250, the result is 400; an empty list gives
    /// 0.
    /// </summary>
    private float GetHeroDeCompositionSoul(List<DeCompositionHeroListItemView> DeComHeroView)
    {
        float _HeroDeCompositionSoul = 0.0f;

        for (int i = 0; i < DeComHeroView.Count; i++)
        {
            _HeroDeCompositionSoul += TableManager.GetHeroLevel(DeComHeroView[i].HeroInfo.m_byLevel, TableManager.GetHeroBase(DeComHeroView[i].HeroInfo.m_nUnitIndex).Class).HeroDismantle;
        }

        return _HeroDeCompositionSoul;
    }

    // Clear Point
    private float GetHeroDeCompositionNeedMana(List<DeCompositionHeroListItemView> DeComHeroView)
    {
        // Adds up the NeedManaStone value of the level table row for each selected hero, keyed the
        // same way as the soul total; an empty selection gives 0, which keeps the dismantle button
        // disabled.
        float _HeroDeCompositionNeedMana = 0.0f;

        for (int i = 0; i < DeComHeroView.Count; i++)
        {
            _HeroDeCompositionNeedMana += TableManager.GetHeroLevel(DeComHeroView[i].HeroInfo.m_byLevel, TableManager.GetHeroBase(DeComHeroView[i].HeroInfo.m_nUnitIndex).Class).NeedManaStone;
        }

        return _HeroDeCompositionNeedMana;
    }

    /// <summary>
    /// Refreshes the reward and cost labels from the current selection. The soul total is rounded
    /// to the nearest integer before formatting, so 399.6 shows as 400.
    /// </summary>
    private void SettingDeCompositionReward(List<DeCompositionHeroListItemView> DeComHeroView)
    {
        if(menuHeroDecomposition == null)
        {
            return;
        }

        // Convert Soul
        if (menuHeroDecomposition.Label_Reward != null)
        {
            menuHeroDecomposition.Label_Reward.text =
                TownMaster.Instance.NumberFormatConverter(
                    (int)Mathf.Round(GetHeroDeCompositionSoul(DeComHeroView)));
        }


        if (menuHeroDecomposition.Label_NeedMana != null)
        {
            // NeedMana is stored here, not just shown, because OpenDecompositionAcceptWindow and
            // DoDeComposition read it later. A cost of zero or less disables the button. Any
            // positive cost enables it even when the player cannot afford it; the red label marks
            // that case, and the shortfall can be paid in crystals.
            NeedMana = (int)Mathf.Round(GetHeroDeCompositionNeedMana(DeComHeroView));
            if (NeedMana <= 0)
            {
                menuHeroDecomposition.Label_NeedMana.text = "0";
                menuHeroDecomposition.Btn_DoDeComposition.isEnabled = false;
                menuHeroDecomposition.Label_NeedMana.color = new Color32(246, 191, 40, 255);
            }
            else
            {
                menuHeroDecomposition.Btn_DoDeComposition.isEnabled = true;
                
                menuHeroDecomposition.Label_NeedMana.text = 
                    TownMaster.Instance.NumberFormatConverter(
                        NeedMana);

                if (NeedMana > UserDataManager.Instance.GetManaStone(false))
                {
                    menuHeroDecomposition.Label_NeedMana.color = Color.red;
                }
                else
                {
                    menuHeroDecomposition.Label_NeedMana.color = new Color32(246, 191, 40, 255);
                }
                
            }
        }
    }

    /// <summary>
    /// Resets the reward and cost labels to zero, disables the button and hides the simple effect;
    /// the whole reset is skipped when there is no reward label.
    /// </summary>
    private void IniteCompositionReward()
    {
        if (menuHeroDecomposition.Label_Reward != null)
        {
            menuHeroDecomposition.Label_Reward.text = "0";
            menuHeroDecomposition.Label_NeedMana.text = "0";
            menuHeroDecomposition.Btn_DoDeComposition.isEnabled = false;
            menuHeroDecomposition.Label_NeedMana.color = new Color32(246, 191, 40, 255);
            menuHeroDecomposition.Obj_SimpleEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Button handler for an item in the available grid; the button is a child of the item, so the
    /// view is read from its parent. Clicking a selected hero removes it from the selection.
    /// Clicking an unselected one adds it, unless MaxCount is already reached, in which case a
    /// notice string from the table is shown.
    /// </summary>
    private void SelectHero(GameObject Btn)
    {
        if (IsOpenPopup == true)
            return;

        HallOfHeroListItemView _viewData = Btn.transform.parent.GetComponent<HallOfHeroListItemView>();

        if (_viewData == null)
            return;

        if (_viewData.IsSelect == true)
        {
            DeSelectHero(_viewData.HeroInfo);

            RemoveDeCompositionList(_viewData.HeroInfo);

            SettingDeCompositionReward(List_DeComHeroView);

            return;
        }

        // With MaxCount at 3 and three heroes selected, a fourth click stops here and nothing
        // changes.
        if (List_DeComHeroView.Count >= MaxCount)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001495));

            return;
        }

        if (_viewData != null)
        {
            _viewData.OnSelect();

            AddDeCompositionList(_viewData);
            SettingDeCompositionReward(List_DeComHeroView);

            if (menuHeroDecomposition.Grid_HeroList != null)
            {
                menuHeroDecomposition.Grid_HeroList.repositionNow = true;
                menuHeroDecomposition.Grid_HeroList.Reposition();
            }

            if (menuHeroDecomposition.Grid_DeComHeroList != null)
            {
                menuHeroDecomposition.Grid_DeComHeroList.repositionNow = true;
                menuHeroDecomposition.Grid_DeComHeroList.Reposition();
            }

            if (menuHeroDecomposition.Grid_DeComAcceptList != null)
            {
                menuHeroDecomposition.Grid_DeComAcceptList.repositionNow = true;
                menuHeroDecomposition.Grid_DeComAcceptList.Reposition();
            }
        }
    }

    /// <summary>
    /// Renames the selection items by their index and steps them back along z by 100 each, so the
    /// third item, index 2, sits at z -200. It runs after every add or remove so names and depths
    /// stay in list order.
    /// </summary>
    private void RemarkHeroDecomList()
    {
        for (int i = 0; i < List_DeComHeroView.Count; i++)
        {
            List_DeComHeroView[i].transform.name = i.ToString();
            List_DeComHeroView[i].transform.localPosition = new Vector3(0.0f, 0f, (float)(i * -100));
        }
    }

    /// <summary>
    /// Creates the selection grid item that mirrors an available-hero item, sharing its HeroInfo,
    /// and targets its button at this object so SelectDeComHero receives the click.
    /// </summary>
    private void AddDeCompositionList(HallOfHeroListItemView ViewData)
    {
        if (ViewData == null || menuHeroDecomposition.DeComHeroListItemPrefab == null)
        {
            return;
        }

        GameObject HeroObject = Instantiate(menuHeroDecomposition.DeComHeroListItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        DeCompositionHeroListItemView viewData = HeroObject.GetComponent<DeCompositionHeroListItemView>();

        viewData.HeroInfo = ViewData.HeroInfo;
        if (TableManager.GetHeroResource(ViewData.HeroInfo.m_nUnitIndex) != null)
        {
            TownMaster.Instance.SetSpriteImage(ref viewData.Spr_HeroImg,
                TableManager.GetHeroResource(ViewData.HeroInfo.m_nUnitIndex).SpriteName1,
                TableManager.GetHeroResource(ViewData.HeroInfo.m_nUnitIndex).AtlasName);
        }

        TownMaster.Instance.SetHeroTypeImg(ref viewData.Spr_TypeImg, ViewData.HeroInfo);

        viewData.Label_HeroName.text     = TableManager.GetHeroName(ViewData.HeroInfo.m_nUnitIndex);
        viewData.Label_HeroTypeName.text = TableManager.GetHeroTypeName(ViewData.HeroInfo.m_nUnitIndex);
        viewData.Label_LV.text           = ViewData.HeroInfo.m_byLevel.ToString();
        if (ViewData.HeroInfo.m_byTranscendenceLevel > 0)
        {
            viewData.Label_Grade.text = "+" + ViewData.HeroInfo.m_byTranscendenceLevel.ToString();
        }
        else
        {
            viewData.Label_Grade.text = string.Empty;
        }
        viewData.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(ViewData.HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(ViewData.HeroInfo.m_nUnitIndex).MaxClass);

        viewData.Msg_SelectHero.target = this.gameObject;

        HeroObject.transform.parent = menuHeroDecomposition.Grid_DeComHeroList.transform;

        HeroObject.transform.localScale = new Vector3(1f, 1f, 1f);

        DeComHeroCount++;
        List_DeComHeroView.Add(viewData);

        RemarkHeroDecomList();
    }

    /// <summary>
    /// Clears the selected mark on every available-hero item with the given database key; it does
    /// not touch the selection list.
    /// </summary>
    public void DeSelectHero(HeroInfo HeroInfo)
    {
        foreach (HallOfHeroListItemView _item in List_HallOfHeroView)
        {
            if (HeroInfo.m_nUnitDBKey == _item.HeroInfo.m_nUnitDBKey)
            {
                _item.OffSelect();
            }
        }
    }

    /// <summary>
    /// Button handler for a selection item; the item view sits two levels above the button. It
    /// deselects the hero in the available grid, removes its selection item and recomputes the
    /// cost, in that order, so both grids agree before they are laid out again.
    /// </summary>
    private void SelectDeComHero(GameObject Btn)
    {
        DeCompositionHeroListItemView _viewData = Btn.transform.parent.parent.GetComponent<DeCompositionHeroListItemView>();

        if (_viewData != null)
        {
            DeSelectHero(_viewData.HeroInfo);

            RemoveDeCompositionList(_viewData.HeroInfo);
            SettingDeCompositionReward(List_DeComHeroView);

            if (menuHeroDecomposition.Grid_HeroList != null)
            {
                menuHeroDecomposition.Grid_HeroList.repositionNow = true;
                menuHeroDecomposition.Grid_HeroList.Reposition();
            }

            if (menuHeroDecomposition.Grid_DeComHeroList != null)
            {
                menuHeroDecomposition.Grid_DeComHeroList.repositionNow = true;
                menuHeroDecomposition.Grid_DeComHeroList.Reposition();
            }

            if (menuHeroDecomposition.Grid_DeComAcceptList != null)
            {
                menuHeroDecomposition.Grid_DeComAcceptList.repositionNow = true;
                menuHeroDecomposition.Grid_DeComAcceptList.Reposition();
            }
        }
    }

    /// <summary>
    /// Destroys and removes the selection item with the given database key, decrementing
    /// DeComHeroCount and renumbering the rest.
    /// </summary>
    private void RemoveDeCompositionList(HeroInfo HeroInfo)
    {
        if (List_DeComHeroView != null && menuHeroDecomposition.Grid_DeComHeroList != null)
        {
            for (int i = 0; i < List_DeComHeroView.Count; i++)
            {
                if (List_DeComHeroView[i].HeroInfo.m_nUnitDBKey == HeroInfo.m_nUnitDBKey)
                {
                    Destroy(List_DeComHeroView[i].gameObject);

                    List_DeComHeroView.Remove(List_DeComHeroView[i]);

                    DeComHeroCount--;
                    RemarkHeroDecomList();
                }
            }                      
        }
    }

    /// <summary>
    /// Runs the last checks before sending. The mana check goes through the defence board's
    /// IsUsableMana with the stored NeedMana. The request list and the five logging slots are built
    /// from the selection in order. If the soul total would push the player above the soul maximum,
    /// the send is cancelled and a notice window is shown instead.
    /// </summary>
    private void DoDeComposition()
    {
        if (Debug.isDebugBuild) Debug.Log("DoDeComposition");

        if (!DefenceBattleBoard.Instance.IsUsableMana(NeedMana) )
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
            return;
        }

        WD_Struct.LongLongList HeroList = new WD_Struct.LongLongList();

        HeroList.elementVector.Clear();

        foreach (DeCompositionHeroListItemView _item in List_DeComHeroView)
        {
            HeroList.elementVector.Add(_item.HeroInfo.m_nUnitDBKey);
        }


        // Slots past the selection are zeroed so keys from an earlier, larger request do not stay
        // in the log arrays; with two heroes selected, slots 2 to 4 hold 0.
        for (int i = 0; i < 5; i++)
        {
            if (i < List_DeComHeroView.Count)
            {
                Decomposition_Hero_DBKey[i] = List_DeComHeroView[i].HeroInfo.m_nUnitDBKey;
                Decomposition_Hero_Index[i] = List_DeComHeroView[i].HeroInfo.m_nUnitIndex;
            }
            else
            {
                Decomposition_Hero_DBKey[i] = 0;
                Decomposition_Hero_Index[i] = 0;
            }
        }
        
        float _AddSoul = 0f;
                      
        _AddSoul = GetHeroDeCompositionSoul(List_DeComHeroView);
        int storeLV = UserDataManager.Instance.GetUserData().m_byStoreLevel;

        // Example: with 900 soul, a maximum of 1000 and 150 soul from the selection, 1050 exceeds
        // the cap, so the cash dialog and accept window are closed and no request is sent.
        if (_AddSoul + UserDataManager.Instance.GetSoul(false) > UserDataManager.Instance.GetMaxSoul())
        {
            BackButtonManager.Instance.DeleteBackMessage();
            CloseDecompositionAcceptWindow();
            OnNoticeWindow(TableManager.GetETCString(350001283), TableManager.GetETCString(350001284));                  

            TownMaster.Instance.TownMainView.CloseConvertCashUse();
        }
        else
        {
            ReqHeroDecomposiotion(HeroList);
        }
    }

    /// <summary>
    /// Sends the current selection directly, after removing the top back button entry, without the
    /// mana, crystal or soul-cap checks made by DoDeComposition.
    /// </summary>
    public void HeroDecompotionForce()
    {
        WD_Struct.LongLongList HeroList = new WD_Struct.LongLongList();

        HeroList.elementVector.Clear();

        foreach(DeCompositionHeroListItemView _item in List_DeComHeroView)
        {
            HeroList.elementVector.Add(_item.HeroInfo.m_nUnitDBKey);
        }

        BackButtonManager.Instance.DeleteBackMessage();

        ReqHeroDecomposiotion(HeroList);
    }
    

    private void CloseUseCashWindow()
    {
        if (TownMaster.Instance != null)
        {
            TownMaster.Instance.TownMainView._UseCashView.Close();
        }
    }
    #endregion
    #region Dis-assembly View
    /// <summary>
    /// Entry point for the dismantle button; with nothing selected it shows a notice. If the stored
    /// NeedMana exceeds the player's mana stone, the shortfall is converted to crystals and a
    /// cash-use dialog opens that calls DirectDecompositionExe on this object when confirmed.
    /// Otherwise NeedCrystal is zeroed and the dismantle proceeds at once.
    /// </summary>
    private void OpenDecompositionAcceptWindow()
    {
        if (List_DeComHeroView.Count <= 0)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001496));
            return;
        }

        if (NeedMana > UserDataManager.Instance.GetManaStone(false))
        {
            // Example: a cost of 1200 with 1000 mana stone gives a shortfall of 200, and
            // FormulaManaStoneToCash turns that 200 into the crystal amount stored in NeedCrystal
            // and sent with the request.
            int _value = NeedMana - UserDataManager.Instance.GetManaStone(false);
            NeedCrystal = TownMaster.Instance.FormulaManaStoneToCash(_value);
            TownMaster.Instance.TownMainView.SettingUseCash(TableManager.GetETCString(350003466), 0, _value, NeedCrystal, "DirectDecompositionExe", this.gameObject);
            
            TownMaster.Instance.TownMainView.OpenConvertCashUse();
            
            return;
        }

        NeedCrystal = 0;

        DirectDecompositionExe();
    }

    /// <summary>
    /// Builds one display item for the confirmation list from a hero's data; unlike selection
    /// items, its button is not retargeted to this object.
    /// </summary>
    private void AddDeCompositionAcceptList(WD_Struct.HeroInfo ViewData)
    {
        if (ViewData == null || menuHeroDecomposition.DeComHeroListItemPrefab == null)
        {
            return;
        }

        GameObject HeroObject = Instantiate(menuHeroDecomposition.DeComHeroPopuoListItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        DeCompositionHeroListItemView viewData = HeroObject.GetComponent<DeCompositionHeroListItemView>();

        viewData.HeroInfo = ViewData;
        if (TableManager.GetHeroResource(ViewData.m_nUnitIndex) != null)
        {
            TownMaster.Instance.SetSpriteImage(ref viewData.Spr_HeroImg,
                TableManager.GetHeroResource(ViewData.m_nUnitIndex).SpriteName1,
                TableManager.GetHeroResource(ViewData.m_nUnitIndex).AtlasName);
        }

        TownMaster.Instance.SetHeroTypeImg(ref viewData.Spr_TypeImg, ViewData);

        viewData.Label_HeroName.text = TableManager.GetHeroName(ViewData.m_nUnitIndex);
        viewData.Label_HeroTypeName.text = TableManager.GetHeroTypeName(ViewData.m_nUnitIndex);
        viewData.Label_LV.text = ViewData.m_byLevel.ToString();
        if (ViewData.m_byTranscendenceLevel > 0)
        {
            viewData.Label_Grade.text = "+" + ViewData.m_byTranscendenceLevel.ToString();
        }
        else
        {
            viewData.Label_Grade.text = string.Empty;
        }
        viewData.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(ViewData.m_nUnitIndex).Class, TableManager.GetHeroBase(ViewData.m_nUnitIndex).MaxClass);

        HeroObject.transform.parent = menuHeroDecomposition.Grid_DeComAcceptList.transform;

        HeroObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        HeroObject.transform.localScale = new Vector3(1f, 1f, 1f);

        if(HeroObject.GetComponent<UIPanel>() != null)
        {
            Destroy(HeroObject.GetComponent<UIPanel>());
        }

    }

    /// <summary>
    /// Runs after the cash dialog is confirmed, or directly when no crystals are needed. If the
    /// crystal cost is above the player's cash, the shop opens and the cash dialog closes instead
    /// of dismantling.
    /// </summary>
    private void DirectDecompositionExe()
    {
        if (NeedCrystal > 0)
        {
            if (NeedCrystal > UserDataManager.Instance.GetCash())
            {
                BackButtonManager.Instance.DeleteBackMessage();
                TownMaster.Instance.TownMainView.OpenGoCashShop();
                TownMaster.Instance.TownMainView.CloseConvertCashUse();
                return;
            }

            DoDeComposition();
        }
        else
        {
            DoDeComposition();
        }
    }

    /// <summary>
    /// Fills the confirmation list and the position view from the current selection, after
    /// destroying the previous confirmation items.
    /// </summary>
    private void SettingDecompositionAcceptWindow()
    {
        if (Debug.isDebugBuild) Debug.Log("SettingDecompositionAcceptWindow");

        DeleteList(menuHeroDecomposition.Grid_DeComAcceptList);

        foreach (DeCompositionHeroListItemView _item in List_DeComHeroView)
        {
            AddDeCompositionAcceptList(_item.HeroInfo);
        }

        if (menuHeroDecomposition._HeroDecompositionPosView != null )
        {
            menuHeroDecomposition._HeroDecompositionPosView.SettingHeroData(List_DeComHeroView);
        }
    }

    /// <summary>
    /// Clears IsOpenPopup along with hiding the window, so hero selection works again.
    /// </summary>
    private void CloseDecompositionAcceptWindow()
    {
        IsOpenPopup = false;
        if (menuHeroDecomposition.Obj_HeroDecompositionAcceptWindow != null)
        {
            menuHeroDecomposition.Obj_HeroDecompositionAcceptWindow.SetActive(false);
        }
    }
    #endregion
    #region Info
    /// <summary>
    /// Opens the info window and registers CloseInfo for the back button.
    /// </summary>
    private void OpenInfo()
    {
        if (menuHeroDecomposition.Obj_InfoWindow != null)
        {
            menuHeroDecomposition.Obj_InfoWindow.SetActive(true);

            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseInfo");
        }
    }

    private void CloseInfo()
    {
        if (menuHeroDecomposition.Obj_InfoWindow != null)
        {
            menuHeroDecomposition.Obj_InfoWindow.SetActive(false);
        }
    }
    #endregion

    #region Result
    /// <summary>
    /// Passes the selection, soul gain and grade to the result view.
    /// </summary>
    public void SettingDecompositionResult(List<DeCompositionHeroListItemView> ListDeComHeroView, int AddSoul, WD_Define.DECOMPOSITION_GRADE ResultGrade)
    {
        if (menuHeroDecomposition._DecompositionHeroResultView != null)
        {
            menuHeroDecomposition._DecompositionHeroResultView.SettingView(ListDeComHeroView, AddSoul, ResultGrade);  
        }        
    }
    /// <summary>
    /// Must run before InitDecompositionHeroList clears List_DeComHeroView, since the result view
    /// is filled from that list. The back button entry is added even when there is no result view.
    /// </summary>
    public void OpenDecompositionResult(int AddSoul, WD_Define.DECOMPOSITION_GRADE ResultGrade)
    {
        if (menuHeroDecomposition._DecompositionHeroResultView != null)
        {
            SettingDecompositionResult(List_DeComHeroView, AddSoul, ResultGrade);
            menuHeroDecomposition._DecompositionHeroResultView.Open();
        }

        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseDecompositionResult");
    }

    /// <summary>
    /// Also restores the defence camera culling mask that the acknowledgement changed.
    /// </summary>
    public void CloseDecompositionResult()
    {
        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.BaseDefenceCameraCullingMask();
        }
        if (menuHeroDecomposition._DecompositionHeroResultView != null)
        {
            menuHeroDecomposition._DecompositionHeroResultView.Close();
        }
    }
    #endregion

    #region Open Hero List
    /// <summary>
    /// Shows the available-hero panel; CloseHeroList hides it while the full effect plays.
    /// </summary>
    public void OpenHeroList()
    {
        if (menuHeroDecomposition.Obj_HeroList != null)
        {
            menuHeroDecomposition.Obj_HeroList.SetActive(true);
        }
    }

    public void CloseHeroList()
    {
        if (menuHeroDecomposition.Obj_HeroList != null)
        {
            menuHeroDecomposition.Obj_HeroList.SetActive(false);
        }
    }
    #endregion
    #region Effect
    /// <summary>
    /// Shows the UI objects that are hidden while the full effect plays; OffEffectOffUI hides them.
    /// </summary>
    public void OnEffectOffUI()
    {
        if(menuHeroDecomposition == null)
        {
            return;
        }    
        
        for(int i = 0; i < menuHeroDecomposition.List_EffectOffUI.Count; i++)
        {
            menuHeroDecomposition.List_EffectOffUI[i].SetActive(true);
        }
    }

    public void OffEffectOffUI()
    {
        if (menuHeroDecomposition == null)
        {
            return;
        }

        for (int i = 0; i < menuHeroDecomposition.List_EffectOffUI.Count; i++)
        {
            menuHeroDecomposition.List_EffectOffUI[i].SetActive(false);
        }
    }

    /// <summary>
    /// Shows the notice window with the given title and text and registers OffNoticeWindow for the
    /// back button; it does nothing if there is no notice window.
    /// </summary>
    public void OnNoticeWindow(string Title, string Msg)
    {
        if(menuHeroDecomposition.Obj_NoticeWindow != null)
        {
            menuHeroDecomposition.Label_NoticeTitle.text = Title;
            menuHeroDecomposition.Label_NoticeMsg.text = Msg;
            menuHeroDecomposition.Obj_NoticeWindow.SetActive(true);

            BackButtonManager.Instance.AddBackMessage(this.gameObject, "OffNoticeWindow");
        }
    }

    public void OffNoticeWindow()
    {
        if (menuHeroDecomposition.Obj_NoticeWindow != null)
        {
            menuHeroDecomposition.Obj_NoticeWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the input block and locks the back button for the effect; both steps are skipped if
    /// there is no block object, and OffBlock undoes both.
    /// </summary>
    public void OnBlock()
    {
        if(menuHeroDecomposition.Obj_EffectBlock != null)
        {
            menuHeroDecomposition.Obj_EffectBlock.SetActive(true);
            GlobalData.Instance.BackButtonLock = true;
        }
    }

    public void OffBlock()
    {
        if (menuHeroDecomposition.Obj_EffectBlock != null)
        {
            menuHeroDecomposition.Obj_EffectBlock.SetActive(false);
            GlobalData.Instance.BackButtonLock = false;
        }
    }

    /// <summary>
    /// Short result effect used after an acknowledgement. It blocks input, turns on one effect slot
    /// per dismantled hero and hides the rest, so three heroes light slots 0 to 2. After the menu's
    /// SimpleEffectDelaytime, the coroutine calls OffSimpleEffect with the soul gained.
    /// </summary>
    public void OnSimpleEffect(int GetSoul, int HeroCount)
    {
        OnBlock();
        OffFadeEffect();
        if (menuHeroDecomposition != null)
        {
            menuHeroDecomposition.Obj_SimpleEffect.SetActive(true);

            for (int i = 0; i < menuHeroDecomposition.List_SimpleEffect.Count; i++)
            {
                if (i < HeroCount)
                {
                    menuHeroDecomposition.List_SimpleEffect[i].SetActive(true);
                }
                else
                {
                    menuHeroDecomposition.List_SimpleEffect[i].SetActive(false);
                }
            }

        }

        StartCoroutine(StartSimpleEffect(GetSoul, menuHeroDecomposition.SimpleEffectDelaytime));
    }

    /// <summary>
    /// Ends the short effect: it turns on the fade object, refreshes user data, clears the
    /// selection and reward labels, and shows the simple result with the soul gained before
    /// releasing the block.
    /// </summary>
    public void OffSimpleEffect(int GetSoul)
    {
        if (menuHeroDecomposition != null)
        {
            menuHeroDecomposition.Obj_SimpleEffect.SetActive(false);
            OnFadeEffect();
            BaseInitUSerDataSetting();
            InitDecompositionHeroList();
            IniteCompositionReward();
            
            menuHeroDecomposition.OpenSimpleResult(GetSoul);
        }
        OffBlock();
    }

    /// <summary>
    /// Full effect sequence. It blocks input, hides the hero list and schedules timed steps: the
    /// holder objects are emptied after their delete delays, the fade turns on after
    /// DelayFadeEffectTime and OffEffect runs after DelayEffectTime. One effect prefab is spawned
    /// per selected hero into the matching parent, for the first three heroes only.
    /// </summary>
    public void OnEffect()
    {
        OnBlock();
        CloseHeroList();
        OffEffectOffUI();
        StartCoroutine(StartFadeEffect(DelayFadeEffectTime));
        StartCoroutine(StartEffect(DelayEffectTime));
        
        if (menuHeroDecomposition.Obj_NeedDelete_1 != null)
        {
            StartCoroutine(DeleteObj(DelayDeleteTime_1, menuHeroDecomposition.Obj_NeedDelete_1));
        }

        if (menuHeroDecomposition.Obj_NeedDelete_2 != null)
        {
            StartCoroutine(DeleteObj(DelayDeleteTime_2, menuHeroDecomposition.Obj_NeedDelete_2));
        }

        if (menuHeroDecomposition.Obj_NeedDelete_3 != null)
        {
            StartCoroutine(DeleteObj(DelayDeleteTime_3, menuHeroDecomposition.Obj_NeedDelete_3));
        }
        

        // If any of the three effect prefabs is missing, no effect objects are spawned and no
        // sound plays, but the timed steps above still run.
        if (menuHeroDecomposition.Obj_EffectPrefab_1 == null || menuHeroDecomposition.Obj_EffectPrefab_2 == null || menuHeroDecomposition.Obj_EffectPrefab_3 == null)
        {

            return;
        }

        int i = 0;

        foreach (DeCompositionHeroListItemView _item in List_DeComHeroView)
        {
            switch (i)
            {
                case 0:
                    GameObject Obj_1 = Instantiate(menuHeroDecomposition.Obj_EffectPrefab_1, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                    Obj_1.transform.parent = menuHeroDecomposition.Obj_EffectParent_1.transform;
                    Obj_1.transform.localPosition = new Vector3(0f, 0f, 0f);
                    Obj_1.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                case 1:
                    GameObject Obj_2 = Instantiate(menuHeroDecomposition.Obj_EffectPrefab_2, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                    Obj_2.transform.parent = menuHeroDecomposition.Obj_EffectParent_2.transform;
                    Obj_2.transform.localPosition = new Vector3(0f, 0f, 0f);
                    Obj_2.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
                case 2:
                    GameObject Obj_3 = Instantiate(menuHeroDecomposition.Obj_EffectPrefab_3, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                    Obj_3.transform.parent = menuHeroDecomposition.Obj_EffectParent_3.transform;
                    Obj_3.transform.localPosition = new Vector3(0f, 0f, 0f);
                    Obj_3.transform.localScale = new Vector3(1f, 1f, 1f);
                    break;
            }
            i++;
        }

        if (menuHeroDecomposition.AudioClip_DeCompositionEffect != null)
        {
            SoundEffectModule.PlayEffect(menuHeroDecomposition.AudioClip_DeCompositionEffect, 0f, 5);
        }
    }
    
    /// <summary>
    /// Both fade methods do nothing when the menu or the fade object is missing.
    /// </summary>
    public void OnFadeEffect()
    {
        if (menuHeroDecomposition != null)
        {
            if (menuHeroDecomposition.Obj_FadeEffect != null)
            {
                menuHeroDecomposition.Obj_FadeEffect.SetActive(true);
            }
        }
    }

    public void OffFadeEffect()
    {
        if (menuHeroDecomposition != null)
        {
            if (menuHeroDecomposition.Obj_FadeEffect != null)
            {
                menuHeroDecomposition.Obj_FadeEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Closes the full effect: refreshes user data, opens the result with the stored AddSoul and
    /// ResultGrade, then clears the selection. The order matters because the result view reads
    /// List_DeComHeroView, which InitDecompositionHeroList empties.
    /// </summary>
    public void OffEffect()
    {
        BaseInitUSerDataSetting();
        OpenDecompositionResult(AddSoul, ResultGrade);
        OpenHeroList();
        OnEffectOffUI();
        InitDecompositionHeroList();
        IniteCompositionReward();

        // Instant Hero Delete

        if (menuHeroDecomposition.Obj_EffectParent_1 != null)
        {
            for (int i = 0; i < menuHeroDecomposition.Obj_EffectParent_1.transform.childCount; i++)
            {
                Destroy(menuHeroDecomposition.Obj_EffectParent_1.transform.GetChild(i).gameObject);
            }
        }
        if (menuHeroDecomposition.Obj_EffectParent_2 != null)
        {
            for (int i = 0; i < menuHeroDecomposition.Obj_EffectParent_2.transform.childCount; i++)
            {
                Destroy(menuHeroDecomposition.Obj_EffectParent_2.transform.GetChild(i).gameObject);
            }
        }
        if (menuHeroDecomposition.Obj_EffectParent_3 != null)
        {
            for (int i = 0; i < menuHeroDecomposition.Obj_EffectParent_3.transform.childCount; i++)
            {
                Destroy(menuHeroDecomposition.Obj_EffectParent_3.transform.GetChild(i).gameObject);
            }
        }

        OffBlock();
    }
    #endregion

    #region Sorting
    /// <summary>
    /// Orders the available list by class, then level, then name, by rewriting each item's name as
    /// a key for the grid's name ordering. Pressing it again while class sorting is active reverses
    /// the direction; coming from level sorting keeps the last class direction.
    /// </summary>
    private void SortClass()
    {
        if (isButtonClass == true)
        {
            if (isSortClassDes == true)
                isSortClassDes = false;
            else
                isSortClassDes = true;
        }

        if (isSortClassDes == true)
            menuHeroDecomposition.SortClassArrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 270.0f);
        else
            menuHeroDecomposition.SortClassArrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);

        isButtonClass = true;

        for (int i = 0; i < List_HallOfHeroView.Count; i++)
        {
            List_HallOfHeroView[i].transform.name = string.Empty;

            StringBuilder sb = new StringBuilder();

            // Descending order subtracts the class from 999 so a higher class gives a lower key:
            // class 5 becomes 994 and class 3 becomes 996, so class 5 comes first. A class 5 hero
            // at level 30 gets a key of 994_30_ followed by the hero name.
            int Class = 0;
            if (isSortClassDes == true)
                Class = 999 - TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex).Class;
            else
                Class = TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex).Class;

            sb.Append(Class.ToString());

            int Level = List_HallOfHeroView[i].HeroInfo.m_byLevel;

            sb.Append("_");
            sb.Append(Level.ToString());

            //영웅 이름순
            List_HallOfHeroView[i].transform.name = List_HallOfHeroView[i].transform.name + "_" + TableManager.GetHeroName(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex);
            sb.Append("_");
            sb.Append(TableManager.GetHeroName(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex));

            List_HallOfHeroView[i].transform.name = sb.ToString();
        }

        menuHeroDecomposition.Grid_HeroList.repositionNow = true;
        menuHeroDecomposition.Grid_HeroList.Reposition();

        if (menuHeroDecomposition.DPanel_HeroList != null)
        {
            menuHeroDecomposition.DPanel_HeroList.ResetPosition();
        }
    }

    /// <summary>
    /// Level counterpart of SortClass, with keys of level, class and name; it reverses direction
    /// only when level sorting is already active.
    /// </summary>
    private void SortLevel()
    {
        if (isButtonClass == false)
        {
            if (isSortLevelDes == true)
                isSortLevelDes = false;
            else
                isSortLevelDes = true;
        }

        if (isSortLevelDes == true)
            menuHeroDecomposition.SortLevelArrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 270.0f);
        else
            menuHeroDecomposition.SortLevelArrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);

        isButtonClass = false;

        for (int i = 0; i < List_HallOfHeroView.Count; i++)
        {
            List_HallOfHeroView[i].transform.name = string.Empty;

            StringBuilder sb = new StringBuilder();

            // Descending order uses 999 minus the level, padded to three digits so string order
            // matches number order: level 30 becomes 969 and level 5 becomes 994, so the level 30
            // hero comes first. The full key looks like 969_5_ followed by the name.
            int Level = 0;
            if (isSortLevelDes == true)
                Level = 999 - List_HallOfHeroView[i].HeroInfo.m_byLevel;
            else
                Level = List_HallOfHeroView[i].HeroInfo.m_byLevel;

            sb.Append(string.Format("{0:D3}", Level));
            int Class = TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex).Class;

            sb.Append("_");
            sb.Append(Class.ToString());

            //영웅 이름순
            List_HallOfHeroView[i].transform.name = List_HallOfHeroView[i].transform.name + "_" + TableManager.GetHeroName(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex);
            sb.Append("_");
            sb.Append(TableManager.GetHeroName(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex));

            List_HallOfHeroView[i].transform.name = sb.ToString();
        }

        menuHeroDecomposition.Grid_HeroList.repositionNow = true;
        menuHeroDecomposition.Grid_HeroList.Reposition();

        if (menuHeroDecomposition.DPanel_HeroList != null)
        {
            menuHeroDecomposition.DPanel_HeroList.ResetPosition();
        }
    }

    #endregion

    /// <summary>
    /// Waits the given seconds, then ends the short effect.
    /// </summary>
    private IEnumerator StartSimpleEffect(int GetSoul, float Time)
    {
        yield return new WaitForSeconds(Time);
        OffSimpleEffect(GetSoul);
    }

    /// <summary>
    /// Hides the fade at once and shows it after the delay.
    /// </summary>
    private IEnumerator StartFadeEffect(float Time)
    {
        OffFadeEffect();
        yield return new WaitForSeconds(Time);
        OnFadeEffect();
    }

    private IEnumerator StartEffect(float Time)
    {
        yield return new WaitForSeconds(Time);
        OffEffect();
    }

    /// <summary>
    /// Empties the holder after the delay using the deferred destroy loop; the holder itself stays.
    /// </summary>
    private IEnumerator DeleteObj(float Time, GameObject Obj)
    {
        yield return new WaitForSeconds(Time);

        int i = 0;
        while (i < Obj.transform.childCount)
        {
            Destroy(Obj.transform.GetChild(i).gameObject);
            i++;
        }
    }

    /// <summary>
    /// Keeps IsServerRequest set for the given delay and then clears it, even if no reply arrives.
    /// </summary>
    private IEnumerator ServerReqDelay(float DelayTime)
    {
        IsServerRequest = true;
        yield return new WaitForSeconds(DelayTime);
        IsServerRequest = false;
    }
    #region Server
    /// <summary>
    /// Sends the dismantle request through the async socket with send, receive and error callbacks.
    /// Calls are ignored while IsServerRequest is set, so a repeated tap during the wait sends
    /// nothing.
    /// </summary>
    public void ReqHeroDecomposiotion( WD_Struct.LongLongList HeroList )
    {
        if (IsServerRequest == true)
            return;
        

        // Runs when the socket sends. The request carries the hero keys and the crystal amount in
        // NeedCrystal, and the busy flag and its one-second timer are set before the send.
        AsyncSocketBase.Send_Process send_proc = (AsyncSocketBase.Recv_Process recv_proc) =>
        {

            WD_ProtocolHero.CGS_HERO_DECOMPOSITION_REQ req = WD_ProtocolHero.CGS_HERO_DECOMPOSITION_REQ.CreateInstance();
           
            if (Debug.isDebugBuild) Debug.Log("CGS_HERO_DECOMPOSITION_REQ");
            req.m_kHeros = HeroList;
            req.m_nNeedCashPoint = NeedCrystal;
            {
                foreach (long _item in HeroList.elementVector)
                {
                    if (Debug.isDebugBuild) Debug.Log("_item : " + _item);
                }
            }
            StartCoroutine(ServerReqDelay(1.0f));

            IsServerRequest = true;
            AsyncSocket.Instance.Send( req, recv_proc );
        };

        // Handles the reply by its protocol name. An acknowledgement applies the results; a
        // rejection only clears the busy flag and shows a town warning for its error code, leaving
        // the selection as it was.
        AsyncSocketBase.Recv_Process recv_proc = (object protocol) =>
        {

            ReaL.Protocol protocoal = (ReaL.Protocol)protocol;
            if (protocoal.repository_id() == "WD_ProtocolHero.GSC_HERO_DECOMPOSITION_ACK")
            {
                WD_ProtocolHero.GSC_HERO_DECOMPOSITION_ACK ack = protocoal as WD_ProtocolHero.GSC_HERO_DECOMPOSITION_ACK;

                if (Debug.isDebugBuild)
                {
                    Debug.Log("GSC_HERO_DECOMPOSITION_ACK");
                }

                // Cleared before the effect and list updates, so a new request is accepted as soon
                // as the reply arrives.
                IsServerRequest = false;

                if (DefenceBattleBoard.Instance != null)
                {
                    DefenceBattleBoard.Instance.ChangeDefenceCameraCullingMask();
                }
                // The soul gain comes from the server, not from the local estimate; the grade is
                // always set to the low success value here.
                AddSoul = ack.m_nAddSoul;
                ResultGrade = DECOMPOSITION_GRADE.DG_SUCCESS_LOW;

                TownMaster.Instance.TownMainView.CloseConvertCashUse();

                // User data is read before SetUserPoint applies the server's totals, for the asset
                // change log below.
                WD_Struct.UserDataInfo tempInfo = UserDataManager.Instance.GetUserData();

                //Result Effect
                OnSimpleEffect(AddSoul, HeroList.elementVector.Count);
                // Point totals are replaced with the server's values after the short effect has
                // started; OffSimpleEffect refreshes the display when it finishes.
                UserDataManager.Instance.SetUserPoint(ack.m_kTotalPoint);

                NeedCrystal = 0;
                
                // Builds the log text as HeroDBKey followed by each key in brackets, for example
                // HeroDBKey [101] [102].
                string _pjwdMD = "HeroDBKey";
                for (int i = 0; i < HeroList.elementVector.Count; ++i)
                {
                    _pjwdMD = _pjwdMD + " [" + HeroList.elementVector[i].ToString() + "]";
                }

                PjwdLogUtility.AssetVariance(tempInfo, NFreeLogAsset.AssetVarianceType.Hero_Decomposiotion, _pjwdMD);

                // For each key, the quest check runs first because it reads the hero's unit index
                // from user data, which RemoveHeroList then deletes; the item is removed from the
                // available grid last.
                foreach (long _item in HeroList.elementVector)
                {
                    // Hero Decomposition QuestCondition Verify
                    {
                        HeroInfo _myHeroInfo = UserDataManager.Instance.GetHeroInfoByDBKey((int)_item);
                        QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_DISMANTLE_AMOUNT, _myHeroInfo.m_nUnitIndex, 1);
                    }

                    UserDataManager.Instance.RemoveHeroList((int)_item);

                    DeleteHeroListItem((int)_item);
                }

                CloseDecompositionAcceptWindow();

                OffNoticeWindow();

                menuHeroDecomposition.Label_MaxHeroCount.text = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue.ToString();

                if (menuHeroDecomposition.Grid_HeroList != null)
                {
                    menuHeroDecomposition.Grid_HeroList.repositionNow = true;
                    menuHeroDecomposition.Grid_HeroList.Reposition();
                }

                if (menuHeroDecomposition.Grid_DeComHeroList != null)
                {
                    menuHeroDecomposition.Grid_DeComHeroList.repositionNow = true;
                    menuHeroDecomposition.Grid_DeComHeroList.Reposition();
                }

                if (menuHeroDecomposition.Grid_DeComAcceptList != null)
                {
                    menuHeroDecomposition.Grid_DeComAcceptList.repositionNow = true;
                    menuHeroDecomposition.Grid_DeComAcceptList.Reposition();
                }



                // Logs the soul gain, the grade and the five padded key and index slots filled by
                // DoDeComposition.
                PjwdLogUtility.Hero_Dismentle(ack.m_nAddSoul, (int)ResultGrade, ref Decomposition_Hero_Index, ref Decomposition_Hero_DBKey);
            }

            if (protocoal.repository_id() == "WD_ProtocolHero.GSC_HERO_DECOMPOSITION_NAK")
            {
                WD_ProtocolHero.GSC_HERO_DECOMPOSITION_NAK nak = protocoal as WD_ProtocolHero.GSC_HERO_DECOMPOSITION_NAK;

                if (Debug.isDebugBuild)
                {
                    Debug.LogError("GSC_HERO_DECOMPOSITION_NAK : " + nak.m_wErrorCode);
                }

                IsServerRequest = false;

                TownMaster.Instance.DetectTownWarnning(nak.m_wErrorCode, "WD_ProtocolTown");

            }
        };

        // A socket error only clears the busy flag, so the player can try again.
        AsyncSocketBase.Error_Process error_proc = (Exception error) =>
        {
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    #endregion
}
