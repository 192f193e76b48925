/*
 * Drives a blacksmith screen built with NGUI in Unity. It lists the soldiers whose level-up can be
 * started and shows the soldier being upgraded with a live countdown. It lets the player spend
 * cash to finish that upgrade, and builds a passive-skill upgrade list for a chosen soldier. UIOn
 * binds the view to the selected building's BlacksmithBuilding component, builds the rows, selects
 * the row with production order 1 and restores the running upgrade into the first slot. From then
 * on, Update copies the building's remaining time into that slot and recomputes the cash price
 * every frame. Level-up and cancel requests go through the building script. The cash finish and
 * the skill-up are sent here through the async socket's send, receive and error callbacks, and
 * IsServerRequest blocks a second cash-finish send until the ACK, NAK or error callback clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TBL;


/// <summary>
/// Members used here but not declared here, such as TopParent, IsViewing, Camera, SetCameraActive,
/// BaseInitUSerDataSetting, SetBaseBuildingName and OnBaseMenu, come from UpgradeViewController or
/// its ancestors.
/// </summary>
public class BlackSmithViewController : UpgradeViewController {
    public string NoticeMessage = string.Empty;

    public GameObject UpgradeListPrefab;
    public GameObject UpgradeListGrid;
    public GameObject UpgradingListGrid;

    /// <summary>
    /// Filled by InitUpgradingList with the children of UpgradingListGrid, in child order. Element
    /// 0 is the slot that SettingUpgradingList fills with the soldier being upgraded, and
    /// SettingUpgradingList indexes it without a length check, so the grid needs at least one
    /// child.
    /// </summary>
    public Transform[] UpgradingItemListObjects;
    /// <summary>
    /// Assigned in UIOn from the selected obstacle and set back to null in UIOff. Update returns
    /// early while it is null, and the request methods read its state, remaining time and upgrading
    /// soldier index.
    /// </summary>
    public BlacksmithBuilding SelectBuildingScript;
    /// <summary>
    /// Copied from ProductingItem.NowTime by TotalMakeTimeUpdate. Update enables the cash button
    /// only while this is above zero, and the cash-finish ACK sets it back to 0 so the button turns
    /// off at once.
    /// </summary>
    public float TotalProductTimeValue = 0;
    /// <summary>
    /// Cash price for turning the gold and mana stone totals of the next level into cash.
    /// OpenSoldierLevelUpAcceptWindow computes it and DoCashLevelUp compares it with the player's
    /// cash before sending the request.
    /// </summary>
    public int UseCashValue = 0;

    public GameObject HeroLVUpgradeWindow;
    public SoldierLevelUpAcceptWindowView _SoldierLevelUpAcceptWindowView = null;

    /// <summary>
    /// Holds one view per row created by SettingLevelupSoldierList, in creation order. Every pass
    /// that sets selection, upgrading markers, max-level badges or levels walks this list, and
    /// DeleteList clears it together with the grid children.
    /// </summary>
    public List<SoldierSkillUpSoldierItemView> LevelUpSoldierViewList = new List<SoldierSkillUpSoldierItemView>();

    /// <summary>
    /// Its NowTime is the remaining seconds from which both the total-time label and the cash price
    /// are derived each frame.
    /// </summary>
    public ProductItemParameter ProductingItem;
    public UILabel TotalProductTime;

    public SoldierLevelUpDataView _SoldierLevelUpDataView = null;

    public HeroInfoWindowView _HeroInfoWindowView;

    public GameObject HeroInfo_Window;
    int SelectHeroUnitIndex = 0;
    int UpgradeHeroUnitIndex = 0;
    int UpgradeHeroNowIndex = 0;
    int UpgradeHeroNextIndex = 0;
    int UpgradeHeroGrade = 0;
    int UpgradeHeroNextGrade = 0;
    /// <summary>
    /// Cash needed to finish the running upgrade, recomputed every frame as ceil(NowTime /
    /// CashPerTime) with a floor of 1. For example, 125 seconds at 60 seconds per cash gives
    /// ceil(2.08) = 3.
    /// </summary>
    protected int NeedCashValue = 0;
    /// <summary>
    /// Set from GlobalData.CashPerTime, truncated to an int, whenever slot 0 is filled, and handed
    /// to that slot as its ZenValue.
    /// </summary>
    public int SelectZenValue = 0;
    public UIImageButton Btn_UseCash;
    public UseCashView _UseCashView = null;
    public UseCashView _NeedCashView = null;
    public UILabel UseNeedCash;

    public GameObject LevelUpMenu;
    public GameObject SkillUpMenu;
    /// <summary>
    /// ScrollViews, Taps and TapControllerViews are parallel arrays indexed by category.
    /// ForceSelectCategory indexes the other two with each ScrollViews index, so neither may be
    /// shorter than ScrollViews.
    /// </summary>
    public GameObject[] ScrollViews;
    public UICheckbox[] Taps;
    public TapObjectView[] TapControllerViews;

    public SoldierSkillUpMenuView _SoldierSkillUpMenuView = null;
    public SoldierSkillUpAcceptWindowView _SoldierSkillUpAcceptWindowView = null;

    /// <summary>
    /// SelectSoldierIndex and SelectSkillIndex are set by SelectSkillUpUnit and
    /// OpenSoldierSkillUpWindow. DoSkillUpgrade sends a request only when both are nonzero.
    /// </summary>
    private int SelectSoldierIndex = 0;
    private int SelectSkillIndex = 0;

    /// <summary>
    /// The row selected for level-up and its SoldierInfo object. Requests ask for that
    /// SoldierInfo's m_byLevel plus one, so a later UpdateUpgradeList that writes the level into
    /// the same object also changes the level the next request asks for.
    /// </summary>
    protected SoldierSkillUpSoldierItemView SelectLevelUpSoldierView = null;

    protected WD_Struct.SoldierInfo SelectLevelUpSoldierInfo = null;
    protected WD_Struct.SoldierInfo SelectSkillUpSoldierInfo = null;

    public GuideViewController _GuideViewController = null;

    public bool IsOpenUpgradeCancelWarnning = false;
    public GameObject Obj_UpgradeCancelWarnning = null;

    /// <summary>
    /// Set just before the cash-finish packet is sent. While it is true, ReqUseCashSoldierUpgrade
    /// returns without sending.
    /// </summary>
    public bool IsServerRequest = false;

    /// <summary>
    /// Clears the in-flight flag, so a cash-finish request can be sent again after the view is set
    /// up.
    /// </summary>
    public override void InitGameView() {
        IsServerRequest = false;
    }
    
    /// <summary>
    /// The order of steps matters here. Popups are closed first and the building is bound, and
    /// SettingUpgradeView passes this view to it. The rows are then built before
    /// SelectFirstUpgradeSoldier and GetSelectBuildingUpgrade, because both walk
    /// LevelUpSoldierViewList. Finally the tab from GlobalTempValue is applied.
    /// </summary>
    public override void UIOn() {
        if(MainBuilder.SelectedObstacle == null) {
            TownMaster.Instance.SelectBuildingRecover();
        }

        if(_SoldierLevelUpAcceptWindowView != null)
            _SoldierLevelUpAcceptWindowView.Close();

        if ( HeroInfo_Window != null )
            HeroInfo_Window.SetActive( false );

        CloseNeedCashWindow();

        CloseUseCashWindow();
        CloseSoldierSkillUpWindow();

        SelectBuildingScript = null;

        SelectBuildingScript = MainBuilder.SelectedObstacle.GetComponent<BlacksmithBuilding>();


        // Everything below runs only when the selected obstacle carries a BlacksmithBuilding. In
        // any other case TopParent stays as it was and IsViewing is not set, so Update keeps
        // returning early.
        if(SelectBuildingScript != null) {
            if(TopParent != null)
                TopParent.SetActive(true);

            SelectBuildingScript.SettingUpgradeView(this);

            BaseInitUSerDataSetting();
            SetBaseBuildingName();

            OnBaseMenu(true);

            
            // Hides every slot and resets the row markers, but the soldier rows are created only
            // by LoadUpgradeList on the next line. The running upgrade is restored into slot 0
            // later, by GetSelectBuildingUpgrade.
            InitUpgradingList();
            LoadUpgradeList();

            SelectFirstUpgradeSoldier();
            GetSelectBuildingUpgrade(SelectBuildingScript);

            // GlobalTempValue picks the starting tab. For example, 0 moves ScrollViews[0] to the
            // GUI layer and hides every other scroll view.
            ForceSelectCategory(GlobalData.Instance.GlobalTempValue);

            IsViewing = true;

            // The guide opens only while this flag is 0. Setting it to 1 right after makes later
            // openings skip the guide.
            if(GlobalData.Instance.m_PlayerPrefs_BlackSmithGuide == 0) {
                _GuideViewController.OpenGuide();

                GlobalData.Instance.m_PlayerPrefs_BlackSmithGuide = 1;
            }

            SetCameraActive(true);
        }
    }

    /// <summary>
    /// Returns the Camera's GameObject, or null while no Camera is assigned.
    /// </summary>
    protected override GameObject GetUICamera()
    {
        if (Camera == null)
        {
            return null;
        }
        return Camera.gameObject;
    }
    
    /// <summary>
    /// Releases the building binding, so Update stops at its null check, and destroys every row, so
    /// the next UIOn rebuilds them from current data.
    /// </summary>
    public override void UIOff() {
        if(TopParent != null)
            TopParent.SetActive(false);

        IsViewing = false;
        SelectBuildingScript = null;

        DeleteList();
        SetCameraActive(false);
    }

    /// <summary>
    /// Runs every frame, but only while the view is shown and bound to a building. It repositions
    /// the skill menu grids, copies the building's remaining seconds into the first upgrading slot,
    /// refreshes the time and price, and then routes the cash button's click.
    /// </summary>
    void Update() {
        if(IsViewing == false)
            return;

        if(SelectBuildingScript == null)
            return;

        if(_SoldierSkillUpMenuView != null) {
            _SoldierSkillUpMenuView.Grid_SoldierList.Reposition();
            _SoldierSkillUpMenuView.Grid_SkillList.Reposition();
        }

        // Child 0 of the upgrading grid is the slot for the running upgrade, so nothing is
        // refreshed while the grid has no children.
        if ( UpgradingListGrid != null && UpgradingListGrid.transform.childCount >= 1 ) {
            Transform ProductingItemTransform = UpgradingListGrid.transform.GetChild( 0 );

            ProductingItemTransform.GetComponent<ProductItemParameter>().NowTime = SelectBuildingScript.NowRemainTime;
            ProductingItemTransform.GetComponent<ProductItemParameter>().ItemNeedSecLabel.text = TownMaster.Instance.SecondToViewTime( SelectBuildingScript.NowRemainTime );

            // Must run before the branch below, which tests TotalProductTimeValue as set by this
            // call. TotalUseCashUpdate then sets NeedCashValue for the same frame.
            TotalMakeTimeUpdate();
            TotalUseCashUpdate();

            // TotalUseCashUpdate has already pointed the button at OpenUseCashWindow. Here, when
            // the player's cash is below NeedCashValue, the button is pointed at GoToCashShop
            // instead. With no time left, the button is disabled and the price label reset to "1".
            if ( TotalProductTimeValue > 0 ) {
                Btn_UseCash.isEnabled = true;
                
                if ( NeedCashValue <= UserDataManager.Instance.GetCash() ) {
                    Btn_UseCash.isEnabled = true;

                    UseNeedCash.color = new Color32(246, 191, 40, 255);

                    Btn_UseCash.GetComponent<UIButtonMessage>().target = gameObject;
                    Btn_UseCash.GetComponent<UIButtonMessage>().functionName = "OpenUseCashWindow";
                }
                else {
                    UseNeedCash.color = Color.red;

                    Btn_UseCash.GetComponent<UIButtonMessage>().target = gameObject;
                    Btn_UseCash.GetComponent<UIButtonMessage>().functionName = "GoToCashShop";
                }
            }
            else {
                Btn_UseCash.isEnabled = false;
                UseNeedCash.text = "1";
            }
        }
    }

    public override void UpdateViewList() {
        UpdateUpgradeViewList();
    }

    /// <summary>
    /// Captures and hides every slot, clears both upgrading markers on each row, and recomputes the
    /// max-level badge. A row gets OnMaxLV when the player's level for that soldier is at least
    /// MaxLevel from the level-1 base row, for example 10 against 10. A row whose player data or
    /// base row is null keeps its current badge.
    /// </summary>
    public void InitUpgradingList() {
        UpgradingItemListObjects = new Transform[UpgradingListGrid.transform.childCount];
        for ( int i = 0; i < UpgradingListGrid.transform.childCount; i++ ) {
            UpgradingItemListObjects[i] = UpgradingListGrid.transform.GetChild( i );
            UpgradingItemListObjects[i].gameObject.SetActive( false );
        }

        for ( int i = 0; i < LevelUpSoldierViewList.Count; i++ ) {
            LevelUpSoldierViewList[i].OffNowUpgrading();
            LevelUpSoldierViewList[i].OffNotUpgrading();
            if ( UserDataManager.Instance.GetSoldierInfo( LevelUpSoldierViewList[i].SoidierIndex ) != null && TableManager.GetSoldierBase( LevelUpSoldierViewList[i].SoidierIndex, 1 ) != null) {
                if ( UserDataManager.Instance.GetSoldierInfo( LevelUpSoldierViewList[i].SoidierIndex ).m_byLevel >= TableManager.GetSoldierBase( LevelUpSoldierViewList[i].SoidierIndex, 1 ).MaxLevel ) {
                    LevelUpSoldierViewList[i].OnMaxLV();
                }
                else {
                    LevelUpSoldierViewList[i].OffMaxLV();
                }
            }
        }
    }

    /// <summary>
    /// Unity's Destroy takes effect after the current frame, so childCount stays the same during
    /// the loop and every child is visited. When UpgradeListGrid is unset, LevelUpSoldierViewList
    /// is not cleared either.
    /// </summary>
    public void DeleteList() {
        if(UpgradeListGrid != null) {
            LevelUpSoldierViewList.Clear();

            Transform[] destroyList = new Transform[UpgradeListGrid.transform.childCount];
            for(int i = 0; i < UpgradeListGrid.transform.childCount; i++) {
                destroyList[i] = UpgradeListGrid.transform.GetChild(i);
                GameObject.Destroy(destroyList[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Takes at most one SoldierBase row per soldier: the row whose Level equals the player's
    /// refinement level for that soldier. For example, refinement level 3 passes only the Level 3
    /// row. Soldiers with no production row at that level, or with OrderNum -1, get no list row.
    /// </summary>
    public override void LoadUpgradeList() {
        foreach ( WD_Soldier.SoldierBase.Values val in WD_Soldier.SoldierBase.list ) {
            if ( val.Level != UserDataManager.Instance.GetSoldierRefinementLevel( val.SoldierIndex ) ) {
                continue;
            }

            var refinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel( val.SoldierIndex );
            if ( TableManager.GetSoldierProduction( val.SoldierIndex, refinementLevel ) == null ) {
                continue;
            }

            if ( TableManager.GetSoldierProduction( val.SoldierIndex, refinementLevel ).OrderNum == -1 ) {
                continue;
            }

            SettingLevelupSoldierList( val.SoldierIndex );
        }

        // The grid is repositioned at once and flagged for another reposition, because the new
        // rows were only just parented to it.
        if ( UpgradeListGrid != null ) {
            UpgradeListGrid.GetComponent<UIGrid>().Reposition();
            UpgradeListGrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    /// <summary>
    /// Copies each row's soldier level from MySoldierList into the row's SoldierInfo, its label and
    /// SoldierLV. A row whose soldier is not in the list keeps its old values. When a soldier
    /// appears more than once, the last entry wins.
    /// </summary>
    public void UpdateUpgradeList() {
        if ( Debug.isDebugBuild ) {
        }

        for ( int i = 0; i < LevelUpSoldierViewList.Count; i++ ) {
            int TargetBarrackLevel = 1;
            if ( UserDataManager.Instance.MySoldierList != null ) {
                for ( int j = 0; j < UserDataManager.Instance.MySoldierList.elementVector.Count; j++ ) {
                    if ( LevelUpSoldierViewList[i].SoidierIndex == UserDataManager.Instance.MySoldierList.elementVector[j].m_nUnitIndex ) {
                        TargetBarrackLevel = UserDataManager.Instance.MySoldierList.elementVector[j].m_byLevel;
                        LevelUpSoldierViewList[i].SoldierInfo.m_byLevel = (byte)TargetBarrackLevel;
                        LevelUpSoldierViewList[i].Label_SoldierLV.text = TargetBarrackLevel.ToString();
                        LevelUpSoldierViewList[i].SoldierLV = TargetBarrackLevel;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Selects each row whose production OrderNum at the current refinement level is 1 and
    /// deselects every other row. If several rows have order 1, the last one becomes the stored
    /// selection. If none does, the previous selection fields are kept.
    /// </summary>
    public void SelectFirstUpgradeSoldier() {
        if ( LevelUpSoldierViewList == null )
            return;

        for ( int i = 0; i < LevelUpSoldierViewList.Count; i++ ) {
            int SoldierLevel = UserDataManager.Instance.GetSoldierRefinementLevel( LevelUpSoldierViewList[i].SoidierIndex );
            if ( TableManager.GetSoldierProduction( LevelUpSoldierViewList[i].SoidierIndex, SoldierLevel ).OrderNum == 1 ) {
                //SelectSoldier
                SelectLevelUpSoldierInfo = LevelUpSoldierViewList[i].SoldierInfo;
                SelectLevelUpSoldierView = LevelUpSoldierViewList[i];
               
                SettingLevelUpData( LevelUpSoldierViewList[i] );

                LevelUpSoldierViewList[i].OnSelect();
            }
            else {
                //OffSelect
                LevelUpSoldierViewList[i].OffSelect();
            }
        }
    }

    /// <summary>
    /// Builds one soldier row from table and player data, then parents it to UpgradeListGrid and
    /// appends it to LevelUpSoldierViewList. One unit index is skipped while the SDK config flag
    /// soldierguardian_yn is false.
    /// </summary>
    void SettingLevelupSoldierList( int UnitIndex ) {
        if ( UpgradeListPrefab == null || UpgradeListGrid == null )
            return;

        if ( !SolriTroSDKManager.Instance.Conf.soldierguardian_yn ) {
            if ( UnitIndex == 20000901 )
                return;
        }

        GameObject itemObj = Instantiate( UpgradeListPrefab, new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
        SoldierSkillUpSoldierItemView SoldierView = itemObj.GetComponent<SoldierSkillUpSoldierItemView>();
        if ( SoldierView != null ) {
            // Stays 1 for a soldier the player does not own yet, so unowned soldiers show level 1
            // and their requirements are looked up at level 1.
            int SoldierLevel = 1;
            if ( UserDataManager.Instance.MySoldierList != null ) {
                for ( int i = 0; i < UserDataManager.Instance.MySoldierList.elementVector.Count; i++ ) {
                    if ( UnitIndex == UserDataManager.Instance.MySoldierList.elementVector[i].m_nUnitIndex ) {
                        SoldierLevel = UserDataManager.Instance.MySoldierList.elementVector[i].m_byLevel;
                    }
                }
            }

            SoldierView.SoidierIndex = UnitIndex;

            SoldierView.SoldierInfo.m_byLevel = (byte)SoldierLevel;
            SoldierView.SoldierInfo.m_nUnitIndex = UnitIndex;

            SoldierView.SoldierLV = SoldierLevel;

            SoldierView.Label_SoldierName.text = TableManager.GetSoldierName(UnitIndex, 1);
            SoldierView.Label_SoldierLV.text = SoldierLevel.ToString();

            // The row is usable only when the barrack level required by the base row at this
            // soldier level is at or below the player's best barrack level. For example, a
            // requirement of 5 against a best barrack level of 4 locks the row with the filled-in
            // message.
            if ( TableManager.GetSoldierBase( SoldierView.SoldierInfo.m_nUnitIndex, SoldierLevel ).SoldierLevelUp_NeedBarrackLevel <= UserDataManager.Instance.GetMyBestBarrackLevel() ) {
                SoldierView.OffNotUse();
            }
            else {
                // The ETC string template has [#BUILDINGNAME] replaced with the barrack's name and
                // %1 with the required level.
                string NeedBarrackLevel = TableManager.GetETCString( 350001042, eRegionCode.NONE );
                NeedBarrackLevel = NeedBarrackLevel.Replace( "[#BUILDINGNAME]", TableManager.GetBuildingNameForBarrack() );
                NeedBarrackLevel = NeedBarrackLevel.Replace( "%1", TableManager.GetSoldierBase( SoldierView.SoldierInfo.m_nUnitIndex, SoldierLevel ).SoldierLevelUp_NeedBarrackLevel.ToString() );

                SoldierView.OnNotUse( NeedBarrackLevel );
            }

            TownMaster.Instance.SetSpriteImage( ref SoldierView.Spr_SoldierImg, TableManager.GetSoldierResource( SoldierView.SoldierInfo.m_nUnitIndex, 1 ).SpriteName1, TableManager.GetSoldierResource( SoldierView.SoldierInfo.m_nUnitIndex, 1 ).AtlasName );

            // UIButtonMessage sends SelectLevelUpUnit to this GameObject with the clicked button's
            // GameObject, and SelectLevelUpUnit looks up the row view on that button's parent.
            SoldierView.Msg_Select.target = gameObject;
            SoldierView.Msg_Select.functionName = "SelectLevelUpUnit";
        }

        if ( itemObj != null ) {
            int RefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel( UnitIndex );
            // Row names are OrderNum with a leading zero below 10, as in "03" and "12". This keeps
            // alphabetical order of names equal to numeric order for values up to 99.
            if ( TableManager.GetSoldierProduction( UnitIndex, RefinementLevel ).OrderNum < 10 ) {
                System.Text.StringBuilder str = new System.Text.StringBuilder();
                str.Append( "0" );
                str.Append( TableManager.GetSoldierProduction( UnitIndex, RefinementLevel ).OrderNum.ToString() );

                itemObj.name = str.ToString();
            }
            else {
                itemObj.name = TableManager.GetSoldierProduction( UnitIndex, RefinementLevel ).OrderNum.ToString();
            }

            // Setting transform.parent keeps the world transform, so local position and scale are
            // reset to put the row in its grid cell at normal size.
            itemObj.transform.parent = UpgradeListGrid.transform;
            itemObj.transform.localPosition = new Vector3( 0, 0, 0 );
            itemObj.transform.localScale = new Vector3( 1, 1, 1 );
        }

        LevelUpSoldierViewList.Add( SoldierView );

        // Removing the prefab's own UIPanel makes its widgets belong to the grid's enclosing
        // panel, as NGUI assigns widgets to the nearest parent panel.
        if ( itemObj.GetComponent<UIPanel>() != null ) {
            Destroy( itemObj.GetComponent<UIPanel>() );
        }
    }

    private void UpdateUpgradeViewList() {
    }

    /// <summary>
    /// The clicked button is a child of the row, so the row view is found on its parent. Rows are
    /// highlighted by matching unit index against the new selection.
    /// </summary>
    public void SelectLevelUpUnit( GameObject Btn ) {
        SoldierSkillUpSoldierItemView SoldierView = Btn.transform.parent.GetComponent<SoldierSkillUpSoldierItemView>();
        if ( SoldierView != null ) {
            SelectLevelUpSoldierInfo = SoldierView.SoldierInfo;
            SelectLevelUpSoldierView = SoldierView;

            SettingLevelUpData( SoldierView );

            if ( LevelUpSoldierViewList != null ) {
                for ( int i = 0; i < LevelUpSoldierViewList.Count; i++ ) {
                    if ( SelectLevelUpSoldierInfo.m_nUnitIndex == LevelUpSoldierViewList[i].SoldierInfo.m_nUnitIndex ) {
                        LevelUpSoldierViewList[i].OnSelect();
                    }
                    else {
                        LevelUpSoldierViewList[i].OffSelect();
                    }
                }
            }
        }
    }

    public void SettingLevelUpData( SoldierSkillUpSoldierItemView Soldier ) {
        if ( _SoldierLevelUpDataView != null ) {
            _SoldierLevelUpDataView.SettingView( Soldier.SoldierInfo );
        }
    }

    /// <summary>
    /// Only one upgrade can run at a time, so a building that is not idle gets a notice instead.
    /// When the data view reports missing resources, the gold and mana stone costs of the next
    /// level are read from the growth table. Both become 0 during the tutorial. The dialog shows
    /// the shortfalls and the cash price, and its confirm calls DoCashLevelUp. Otherwise the normal
    /// accept window opens for the selected soldier.
    /// </summary>
    public void OpenSoldierLevelUpAcceptWindow() {
        if ( SelectBuildingScript.BuildingState != WD_Define.BUILDING_STATE.BS_IDLE ) {
            TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString( 350001211, eRegionCode.NONE ) );
            return;
        }

        if ( SelectLevelUpSoldierInfo != null && _SoldierLevelUpDataView.IsNeedResource == true ) {
            float SlowValue = SelectLevelUpSoldierInfo.m_byLevel;

            int NeedTotalGold = (int)TableManager.GetSoldierLevelGrowth( SelectLevelUpSoldierInfo.m_nUnitIndex, SelectLevelUpSoldierInfo.m_byLevel + 1 ).LevelUp_Gold;
            int NeedTotalManaStone = (int)TableManager.GetSoldierLevelGrowth( SelectLevelUpSoldierInfo.m_nUnitIndex, SelectLevelUpSoldierInfo.m_byLevel + 1 ).LevelUp_ManaStone;

            
            if ( GlobalData.Instance.IsTutorialPlaying ) {
                NeedTotalGold = 0;
                NeedTotalManaStone = 0;
            }
            


            // Shortfall is the cost minus what the player holds, with a floor of 0. For example, a
            // cost of 1000 gold with 700 held gives 300, and 1000 held gives 0.
            int NeedNowGold = 0;
            if ( NeedTotalGold > UserDataManager.Instance.GetGold( false ) ) {
                NeedNowGold = NeedTotalGold - UserDataManager.Instance.GetGold( false );
            }
            else {
                NeedNowGold = 0;
            }

            int NeedNowManaStone = 0;
            if ( NeedTotalManaStone > UserDataManager.Instance.GetManaStone( false ) ) {
                NeedNowManaStone = NeedTotalManaStone - UserDataManager.Instance.GetManaStone( false );
            }
            else {
                NeedNowManaStone = 0;
            }

            UseCashValue = 0;

            // The price is computed from the full gold and mana stone totals, while the dialog
            // above receives the shortfalls.
            UseCashValue = TownMaster.Instance.GetChangeRealCash( NeedTotalGold, NeedTotalManaStone );

            TownMaster.Instance.TownMainView.SettingUseCash( TableManager.GetETCString( 350001489, eRegionCode.NONE ), NeedNowGold, NeedNowManaStone, UseCashValue, "DoCashLevelUp", gameObject );
            TownMaster.Instance.TownMainView.OpenConvertCashUse();
        }
        else {
            if ( _SoldierLevelUpAcceptWindowView != null ) {
                _SoldierLevelUpAcceptWindowView.SettingView( SelectLevelUpSoldierInfo );
                _SoldierLevelUpAcceptWindowView.Open();
            }
        }
    }

    public void GoToCashShop() {
        TownMaster.Instance.TownMainView.OpenGoCashShop();
    }

    /// <summary>
    /// Confirm callback of the conversion dialog. It checks again that the building is idle. When
    /// the stored price exceeds the player's cash, it swaps the dialog for the cash-shop prompt.
    /// Otherwise it asks the building to raise the selected soldier by one level.
    /// </summary>
    public void DoCashLevelUp() {
        if ( Debug.isDebugBuild ) {
        }

        if ( SelectBuildingScript.BuildingState != WD_Define.BUILDING_STATE.BS_IDLE ) {
            return;
        }

        if ( UseCashValue > UserDataManager.Instance.GetCash() ) {
            TownMaster.Instance.TownMainView.CloseConvertCashUse();
            TownMaster.Instance.TownMainView.OpenGoCashShop();
        }
        else {
            SelectBuildingScript.ReqUpgradeSoldierGrade( UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, SelectLevelUpSoldierInfo.m_nUnitIndex, ( SelectLevelUpSoldierInfo.m_byLevel + 1 ) );
        }
    }

    /// <summary>
    /// Normal level-up path. It sends nothing while the building is busy or while the building's
    /// own request flag shows a request in flight, so repeated taps do not queue duplicates.
    /// </summary>
    public void DoLevelUp() {
        if ( SelectBuildingScript.BuildingState != WD_Define.BUILDING_STATE.BS_IDLE ) {
            return;
        }

        if(SelectBuildingScript.IsServerRequest == true) {
            return;
        }

        SelectBuildingScript.ReqUpgradeSoldierGrade( UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, SelectLevelUpSoldierInfo.m_nUnitIndex, ( SelectLevelUpSoldierInfo.m_byLevel + 1 ) );
    }

    /// <summary>
    /// Only shows the warning popup. The cancel request itself is sent by DoCancel.
    /// </summary>
    public void CancelUpgrade() {
        OpenUpgradeCancelWarnning();
    }

    public void DoCancel() {
        if(SelectBuildingScript != null) {
            // The cancel request names the soldier being upgraded, whichever row is selected.
            SelectBuildingScript.ReqUpgradeSoldierGradeCancel(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, SelectBuildingScript.UpgradingSoldierIndex);
        }
    }

    /// <summary>
    /// Registers CloseUpgradeCancelWarnning with BackButtonManager, so the device back key closes
    /// the popup.
    /// </summary>
    public void OpenUpgradeCancelWarnning() {
        if(Obj_UpgradeCancelWarnning != null) {
            Obj_UpgradeCancelWarnning.SetActive(true);

            IsOpenUpgradeCancelWarnning = true;
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseUpgradeCancelWarnning");
        }
    }

    public void CloseUpgradeCancelWarnning() {
        if(Obj_UpgradeCancelWarnning != null) {
            Obj_UpgradeCancelWarnning.SetActive(false);

            IsOpenUpgradeCancelWarnning = false;
        }
    }

    /// <summary>
    /// Reads the soldier from the HeroTrainingBtnView on the clicked button's parent and asks the
    /// building for that soldier's next level.
    /// </summary>
    public void MakeUpgradingItem(GameObject go) {
        HeroTrainingBtnView BtnView = go.transform.parent.GetComponent<HeroTrainingBtnView>();

        SelectBuildingScript.ReqUpgradeSoldierGrade( UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, BtnView.SoldierInfo.m_nUnitIndex, ( BtnView.SoldierInfo.m_byLevel + 1 ) );
    }

    /// <summary>
    /// Works from the SelectBuildingScript field. It fills slot 0 only when the building reports an
    /// upgrading soldier index above 0 and time still remaining; otherwise every slot stays hidden.
    /// </summary>
    public void GetSelectBuildingUpgrade( BlacksmithBuilding SelectBuilding ) {
        InitUpgradingList();

        if ( SelectBuildingScript != null && SelectBuildingScript.UpgradingSoldierIndex > 0 ) {
            if ( SelectBuildingScript.NowRemainTime > 0 ) {
                SettingUpgradingList( SelectBuildingScript.UpgradingSoldierIndex, SelectBuildingScript.NowRemainTime, SelectBuildingScript.NextGrade );
            }
        }
    }

    /// <summary>
    /// First activates every slot and sets its time to zero. With no time left it returns there,
    /// leaving all slots visible at zero. Otherwise it fills slot 0 with the soldier's sprite, its
    /// full duration from the production CompleteSec at the current refinement level, and its
    /// remaining seconds. It then marks the rows and locks the level-up panel while the building is
    /// busy.
    /// </summary>
    public void SettingUpgradingList( int HeroIndex, float RemainSec, Int16 NextGrade ) {
        if ( UpgradingItemListObjects != null ) {
            for ( int i = 0; i < UpgradingItemListObjects.Length; i++ ) {
                UpgradingItemListObjects[i].gameObject.SetActive( true );
                UpgradingItemListObjects[i].GetComponent<ProductItemParameter>().NowTime = 0;
            }

            if ( RemainSec <= 0 )
                return;

            int Num = 0;

            UpgradingItemListObjects[Num].gameObject.SetActive( true );
            ProductItemParameter HerosItem = UpgradingItemListObjects[Num].GetComponent<ProductItemParameter>();

            HerosItem.ItemIndex = HeroIndex;

            SelectZenValue = ( Int32 )GlobalData.Instance.CashPerTime;

            HerosItem.ZenValue = SelectZenValue;

            TownMaster.Instance.SetSpriteImage( ref HerosItem.ItemImageSprite, TableManager.GetSoldierResource( HeroIndex, 1 ).SpriteName1, TableManager.GetSoldierResource( HeroIndex, 1 ).AtlasName );

            int RefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel( HeroIndex );
            HerosItem.MakeTime = TableManager.GetSoldierProduction( HeroIndex, RefinementLevel ).CompleteSec;
            HerosItem.NowTime = RemainSec;
            HerosItem.ItemNeedSecLabel.text = TownMaster.Instance.SecondToViewTime( RemainSec );

            HerosItem._UIButtonMessage.target = this.gameObject;

            // For the row of the upgrading soldier, the inner loop turns that row's "not
            // upgrading" marker off and turns it on for every other row. Any other row loses its
            // "now upgrading" marker. For example, with rows A, B and C and B upgrading, only B
            // shows upgrading and A and C show not-upgrading.
            for ( int i = 0; i < LevelUpSoldierViewList.Count; i++ ) {
                if ( LevelUpSoldierViewList[i].SoidierIndex == HeroIndex ) {
                    LevelUpSoldierViewList[i].OnNowUpgrading();

                    for ( int j = 0; j < LevelUpSoldierViewList.Count; j++ ) {
                        if ( LevelUpSoldierViewList[j].SoidierIndex == HeroIndex ) {
                            LevelUpSoldierViewList[j].OffNotUpgrading();
                        }
                        else {
                            LevelUpSoldierViewList[j].OnNotUpgrading();
                        }
                    }
                }
                else {
                    LevelUpSoldierViewList[i].OffNowUpgrading();
                }

                // The max-level badge is recomputed here in the same way as in InitUpgradingList,
                // because this pass covers every row again.
                if ( UserDataManager.Instance.GetSoldierInfo( LevelUpSoldierViewList[i].SoidierIndex ) != null && TableManager.GetSoldierBase( LevelUpSoldierViewList[i].SoidierIndex, 1 ) != null ) {
                    if ( UserDataManager.Instance.GetSoldierInfo( LevelUpSoldierViewList[i].SoidierIndex ).m_byLevel >= TableManager.GetSoldierBase( LevelUpSoldierViewList[i].SoidierIndex, 1 ).MaxLevel ) {
                        LevelUpSoldierViewList[i].OnMaxLV();
                    }
                    else {
                        LevelUpSoldierViewList[i].OffMaxLV();
                    }
                }
            }

            // Any state other than idle locks the level-up panel, so a second upgrade cannot be
            // started through it.
            if ( SelectBuildingScript.BuildingState != WD_Define.BUILDING_STATE.BS_IDLE ) {
                _SoldierLevelUpDataView.OnUpgradingLock();
            }
            else {
                _SoldierLevelUpDataView.OffUpgradingLock();
            }
        }
    }

    /// <summary>
    /// Called after an upgrade finishes. It resets the slots and markers, copies the new levels
    /// into the rows, and then refreshes the level-up panel for the selected row, so the panel
    /// shows the updated level.
    /// </summary>
    public void EndUpgrade() {
        if ( SelectBuildingScript != null ) {
            InitUpgradingList();
            UpdateUpgradeList();

            if ( SelectLevelUpSoldierView != null ) {
                SettingLevelUpData( SelectLevelUpSoldierView );
            }
        }
    }

    /// <summary>
    /// Price is ceil(remaining seconds / CashPerTime) with a floor of 1. For example, 59 seconds at
    /// 60 per cash gives 1, and 61 seconds gives 2. The formatted price goes to the label and to
    /// _UseCashView every frame, so an open cash window tracks the countdown.
    /// </summary>
    private void TotalUseCashUpdate() {
        if ( SelectBuildingScript == null )
            return;

        NeedCashValue = (int)Mathf.Ceil( ProductingItem.NowTime / GlobalData.Instance.CashPerTime );
        if ( NeedCashValue <= 0 ) {
            NeedCashValue = 1;
        }

        if ( NeedCashValue <= UserDataManager.Instance.GetCash() ) {
            Btn_UseCash.isEnabled = true;

            UseNeedCash.color = new Color32(246, 191, 40, 255);

            Btn_UseCash.GetComponent<UIButtonMessage>().target = this.gameObject;
            Btn_UseCash.GetComponent<UIButtonMessage>().functionName = "OpenUseCashWindow";
        }
        else {
            UseNeedCash.text = "1";

            UseNeedCash.color = Color.red;

            Btn_UseCash.GetComponent<UIButtonMessage>().target = this.gameObject;
            Btn_UseCash.GetComponent<UIButtonMessage>().functionName = "OpenUseCashWindow";
        }

        UseNeedCash.text = TownMaster.Instance.NumberFormatConverter( NeedCashValue );
        _UseCashView.SetCash( NeedCashValue );
    }

    /// <summary>
    /// While the production item is inactive in the hierarchy, only the label is cleared, and
    /// TotalProductTimeValue keeps its previous value.
    /// </summary>
    private void TotalMakeTimeUpdate() {
        if ( TotalProductTime != null && ProductingItem != null ) {
            if ( ProductingItem.gameObject.activeInHierarchy ) {
                TotalProductTimeValue = ProductingItem.NowTime;
                TotalProductTime.text = TownMaster.Instance.SecondToViewTime( ProductingItem.NowTime );
            }
            else {
                TotalProductTime.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Activates HeroInfo_Window, which OffUnitInfoWindow and UIOn hide again.
    /// </summary>
    private void OnHeroInfoWindow( GameObject btn ) {
        int SelectHeroUnitIndex = 1;     


        if ( btn.transform.parent.parent.GetComponent<HeroTrainingBtnView>() != null ) {
            SelectHeroUnitIndex = 1;
        }
       

        HeroInfo_Window.SetActive( true );
    }

    private void OffUnitInfoWindow() {
        HeroInfo_Window.SetActive( false );
    }

    /// <summary>
    /// The tab button's ButtonObjectController.BtnIndex names the category. The chosen scroll view
    /// and its children move to the GUI layer and the rest to Hide. ForceSelectCategory then
    /// repeats this and also sets the checkbox states.
    /// </summary>
    public void OnSelectCategory( GameObject go ) {
        ButtonObjectController ObjController = go.GetComponent<ButtonObjectController>();

        for ( int i = 0; i < ScrollViews.Length; i++ ) {
            GameObject ScrollView = ScrollViews[i];

            NGUITools.SetLayer( ScrollView, LayerMask.NameToLayer( i == ObjController.BtnIndex ? "GUI" : "Hide" ) );

            if ( i == ObjController.BtnIndex ) {
                ScrollView.gameObject.SetActive( true );
                TapControllerViews[i].Checked();
            }
            else {
                ScrollView.gameObject.SetActive( false );
                TapControllerViews[i].DisCheck();
            }
        }

        ForceSelectCategory( ObjController.BtnIndex );
    }

    /// <summary>
    /// Shows the scroll view at Number and hides the others, checking only the matching tab. A
    /// Number outside the array range unchecks every tab and hides every scroll view.
    /// </summary>
    public void ForceSelectCategory( int Number ) {
        for ( int i = 0; i < ScrollViews.Length; i++ ) {
            GameObject ScrollView = ScrollViews[i];
            GameObject TapBtn = Taps[i].gameObject;

            NGUITools.SetLayer( ScrollView, LayerMask.NameToLayer( i == Number ? "GUI" : "Hide" ) );

            if ( i == Number ) {
                TapBtn.GetComponent<UICheckbox>().isChecked = true;

                ScrollView.gameObject.SetActive( true );
                TapControllerViews[i].Checked();
            }
            else {
                TapBtn.GetComponent<UICheckbox>().isChecked = false;

                ScrollView.gameObject.SetActive( false );
                TapControllerViews[i].DisCheck();
            }
        }
    }

    /// <summary>
    /// Destroys a grid's children without touching any list of views, so callers must clear their
    /// own list, as SettingSoldierSkillUpSkillList does with SkillViewList.
    /// </summary>
    public void DeleteList( UIGrid ListGrid ) {
        if ( ListGrid != null ) {
            Transform[] destroyList = new Transform[ListGrid.transform.childCount];
            for ( int i = 0; i < ListGrid.transform.childCount; i++ ) {
                destroyList[i] = ListGrid.transform.GetChild( i );
                GameObject.Destroy( destroyList[i].gameObject );
            }
        }
    }

    /// <summary>
    /// Rebuilds the skill rows for a soldier from up to three skill indexes. A value of 0 or -1
    /// marks an empty slot and makes no row, so the list holds between zero and three rows.
    /// </summary>
    private void SettingSoldierSkillUpSkillList( int SoldierIndex, int SkillIndex1, int SkillIndex2, int SkillIndex3 ) {
        if ( _SoldierSkillUpMenuView != null ) {
            DeleteList( _SoldierSkillUpMenuView.Grid_SkillList );
            _SoldierSkillUpMenuView.SkillViewList.Clear();

            if ( SkillIndex1 != -1 && SkillIndex1 != 0 ) {
                MakeSoldierSkill( SoldierIndex, SkillIndex1, _SoldierSkillUpMenuView.Grid_SkillList.transform );
            }

            if ( SkillIndex2 != -1 && SkillIndex2 != 0 ) {
                MakeSoldierSkill( SoldierIndex, SkillIndex2, _SoldierSkillUpMenuView.Grid_SkillList.transform );
            }

            if ( SkillIndex3 != -1 && SkillIndex3 != 0 ) {
                MakeSoldierSkill( SoldierIndex, SkillIndex3, _SoldierSkillUpMenuView.Grid_SkillList.transform );
            }

            _SoldierSkillUpMenuView.Grid_SkillList.repositionNow = true;
            _SoldierSkillUpMenuView.Grid_SkillList.Reposition();
        }
    }

    /// <summary>
    /// Checks every requirement and appends one message line for each failed one, so a locked row
    /// can show every reason together. A skill with no next level returns at once with only that
    /// message. The method returns false with an empty message when the selected obstacle has no
    /// DefaultBuilding.
    /// </summary>
    public bool IsSkillUpOK( int SoldierIndex, int SkillIndex, ref string LockCondition ) {
        if ( MainBuilder.SelectedObstacle == null ) {
            TownMaster.Instance.SelectBuildingRecover();
        }

        LockCondition = string.Empty;

        bool IsLocked = false;

        DefaultBuilding TargetBuilding = MainBuilder.SelectedObstacle.GetComponent<DefaultBuilding>();
        if ( TargetBuilding == null ) {
            return false;
        }
        
        // NextLevelSkillIndex -1 marks the last level of a skill, which cannot be upgraded any
        // further.
        int nNextSkillIndex = TableManager.GetSkillBase( SkillIndex ).NextLevelSkillIndex;
        if ( nNextSkillIndex == -1 ) {
            LockCondition = TableManager.GetETCString( 350001212, eRegionCode.NONE );
            return false;
        }

        int NeedBlackSmithLevel = TableManager.GetSkillCondition( SkillIndex ).NeedBlackSmithLevel;
        int NowBlackSmithLevel = UserDataManager.Instance.GetMyBlackSmithLevel( TargetBuilding.DBKey );
        if ( NeedBlackSmithLevel > NowBlackSmithLevel ) {
            string NeedBlackSmithLevelString = TableManager.GetETCString( 350001042, eRegionCode.NONE ) + "\n";
            NeedBlackSmithLevelString = NeedBlackSmithLevelString.Replace( "[#BUILDINGNAME]", TableManager.GetBuildingNameForTableIndex( TargetBuilding.TableIndex ) );
            NeedBlackSmithLevelString = NeedBlackSmithLevelString.Replace( "%1", NeedBlackSmithLevel.ToString() );
            LockCondition += NeedBlackSmithLevelString;

            IsLocked = true;
        }

        int NeedSoldierLevel = TableManager.GetSkillCondition( SkillIndex ).NeedSoldierLevel;
        int NowSoldierLevel = UserDataManager.Instance.GetSoldierRefinementLevel( SoldierIndex );
        // A refinement level of 0 counts as level 1, so a level-1 requirement is met for such a
        // soldier.
        if ( NowSoldierLevel == 0 ) {
            NowSoldierLevel = 1;
        }

        if ( NeedSoldierLevel > NowSoldierLevel ) {
            string NeedSoldierLevelString = TableManager.GetETCString( 350001213, eRegionCode.NONE ) + "\n";
            NeedSoldierLevelString = NeedSoldierLevelString.Replace( "[#SOLDIERNAME]", TableManager.GetSoldierName( SoldierIndex, 1 ) );
            NeedSoldierLevelString = NeedSoldierLevelString.Replace( "%1", NeedSoldierLevel.ToString() );
            LockCondition += NeedSoldierLevelString;

            IsLocked = true;
        }

        // For example, a cost of 500 gold with 800 held adds no line. With 300 held, the gold line
        // is appended and the skill is locked.
        int NeedGold = TableManager.GetSkillCondition( SkillIndex ).NeedGold;
        int MyTotalGold = UserDataManager.Instance.GetGold( false );
        if ( NeedGold > MyTotalGold ) {
            string NeedGoldString = TableManager.GetETCString( 350001214, eRegionCode.NONE ) + "\n";
            NeedGoldString = NeedGoldString.Replace( "%1", NeedGold.ToString() );
            LockCondition += NeedGoldString;

            IsLocked = true;
        }

        if ( IsLocked == true ) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds one skill row under Parent. The gold cost is shown only when it is nonzero, and the
    /// second cost slot is always hidden. Lock state and message come from IsSkillUpOK. The row is
    /// named by its skill index, and its UIPanel is removed, as for the soldier rows.
    /// </summary>
    private void MakeSoldierSkill( int SoldierIndex, int SkillIndex, Transform Parent ) {
        GameObject itemObj = Instantiate( _SoldierSkillUpMenuView.SkillListPrefab, new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
        SoldierSkillUpSkillItemView SkillView = itemObj.GetComponent<SoldierSkillUpSkillItemView>();
        if ( SkillView != null ) {
            SkillView.SkillIndex = SkillIndex;

            TownMaster.Instance.SetSpriteImage( ref SkillView.Spr_SkillImg, TableManager.GetSkillBase( SkillIndex ).SpriteName, TableManager.GetSkillBase( SkillIndex ).AtlasName );
            SkillView.Label_SkillName.text = TableManager.GetSkillName( SkillIndex ).ToString();

            if ( TableManager.GetSkillCondition( SkillIndex ).NeedGold == 0 ) {
                SkillView.Spr_NeedItem1.enabled = false;
                SkillView.Label_NeedItem1.enabled = false;
                SkillView.Spr_CloseItem1.enabled = true;
            }
            else {
                SkillView.Spr_NeedItem1.enabled = true;
                SkillView.Label_NeedItem1.enabled = true;
                SkillView.Spr_CloseItem1.enabled = false;

                SkillView.Label_NeedItem1.text = TownMaster.Instance.NumberFormatConverter( TableManager.GetSkillCondition( SkillIndex ).NeedGold );
            }

            SkillView.Spr_NeedItem2.enabled = false;
            SkillView.Label_NeedItem2.enabled = false;
            SkillView.Label_NeedItem2_Have.enabled = false;
            SkillView.Label_SlashItem2.enabled = false;
            SkillView.Spr_CloseItem2.enabled = true;

            SkillView.View_SkillData.SettingSkillIndex( SkillIndex );
            // The skill-select button sends its message to the town main view, while the
            // open-window button below sends to this view.
            SkillView.Msg_SelectSkillBtn.target = TownMaster.Instance.TownMainView.gameObject;


            string IsLock = string.Empty;
            if ( IsSkillUpOK( SoldierIndex, SkillIndex, ref IsLock ) ) {
                SkillView.OffLock();
            }
            else {
                SkillView.OnLock( IsLock );
            }

            SkillView.Msg_OpenSkillUpWindow.target = gameObject;

            _SoldierSkillUpMenuView.SkillViewList.Add( SkillView );
        }

        if ( itemObj != null ) {
            itemObj.name = SkillIndex.ToString();
            itemObj.transform.parent = Parent;
            itemObj.transform.localPosition = new Vector3( 0, 0, 0 );
            itemObj.transform.localScale = new Vector3( 1, 1, 1 );
        }

        if ( itemObj.GetComponent<UIPanel>() != null ) {
            Destroy( itemObj.GetComponent<UIPanel>() );
        }
    }

    /// <summary>
    /// Stores the soldier and rebuilds the skill list from the three passive skills of the
    /// soldier's level-1 skill row. Highlighting uses the skill menu's own soldier list, not
    /// LevelUpSoldierViewList.
    /// </summary>
    public void SelectSkillUpUnit( GameObject Btn ) {
        SoldierSkillUpSoldierItemView SoldierView = Btn.transform.parent.GetComponent<SoldierSkillUpSoldierItemView>();
        if ( SoldierView != null ) {
            SelectSoldierIndex = SoldierView.SoidierIndex;            

            SettingSoldierSkillUpSkillList( SoldierView.SoidierIndex,
            TableManager.GetSoldierSkill( SelectSoldierIndex, 1 ).PassiveSkill_1,
            TableManager.GetSoldierSkill( SelectSoldierIndex, 1 ).PassiveSkill_2,
            TableManager.GetSoldierSkill( SelectSoldierIndex, 1 ).PassiveSkill_3 );


            if ( _SoldierSkillUpMenuView != null && _SoldierSkillUpMenuView.SoldierViewList != null ) {
                for ( int i = 0; i < _SoldierSkillUpMenuView.SoldierViewList.Count; i++ ) {
                    if ( SelectSoldierIndex == _SoldierSkillUpMenuView.SoldierViewList[i].SoidierIndex ) {
                        _SoldierSkillUpMenuView.SoldierViewList[i].OnSelect();
                    }
                    else {
                        _SoldierSkillUpMenuView.SoldierViewList[i].OffSelect();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Remembers the skill for DoSkillUpgrade, fills the accept window from the clicked row, and
    /// registers the back key to close it.
    /// </summary>
    public void OpenSoldierSkillUpWindow( GameObject Btn ) {
        SoldierSkillUpSkillItemView SkillView = Btn.transform.parent.GetComponent<SoldierSkillUpSkillItemView>();
        if ( SkillView != null ) {
            if ( Debug.isDebugBuild ) {
            }
            SelectSkillIndex = SkillView.SkillIndex;
            
            SettingSoldierSkillUpAcceptWindow( SkillView );

            if ( _SoldierSkillUpAcceptWindowView != null ) {
                _SoldierSkillUpAcceptWindowView.gameObject.SetActive( true );
                BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseSoldierSkillUpWindow");
            }
        }
    }

    public void SettingSoldierSkillUpAcceptWindow( SoldierSkillUpSkillItemView View ) {
        if ( _SoldierSkillUpAcceptWindowView != null ) {
            _SoldierSkillUpAcceptWindowView.SettingView( View );
        }
    }

    public void CloseSoldierSkillUpWindow() {
        if ( _SoldierSkillUpAcceptWindowView != null ) {
            _SoldierSkillUpAcceptWindowView.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Checks that both the gold and mana costs can be paid, using DefenceBattleBoard, before
    /// sending. Otherwise a notice is shown and nothing is sent.
    /// </summary>
    public void DoSkillUpgrade() {
        int NeedGold = TableManager.GetSkillCondition( SelectSkillIndex ).NeedGold;
        int NeedMana = TableManager.GetSkillCondition( SelectSkillIndex ).NeedMana;
        if ( DefenceBattleBoard.Instance.IsUsableGold(NeedGold) == false || DefenceBattleBoard.Instance.IsUsableMana(NeedMana) == false ) {
            TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString( 350001939, eRegionCode.NONE ) );
            return;
        }

        if ( Debug.isDebugBuild ) {
        }

        if ( SelectSkillIndex != 0 && SelectSoldierIndex != 0 ) {
            ReqSoldierSkillUp( SelectSoldierIndex, SelectSkillIndex );
        }
        else {
            if ( Debug.isDebugBuild ) {
            }
        }
    }

    public void SettingUseCashWindow() {
        if ( _UseCashView != null ) {
            _UseCashView.InitUseCashWindow( TableManager.GetETCString( 350001040, eRegionCode.NONE ), TableManager.GetETCString( 350001081, eRegionCode.NONE ), gameObject, "UseCash", "CloseUseCashWindow" );
            _UseCashView.SetCash( NeedCashValue );

            if ( NeedCashValue < UserDataManager.Instance.GetCash() ) {
                _UseCashView.OnLock( NeedCashValue );
            }
            else {
                _UseCashView.OffLock();
            }
        }
    }

    /// <summary>
    /// OffLock is applied after SettingUseCashWindow, so the window opens unlocked whichever lock
    /// SettingUseCashWindow chose.
    /// </summary>
    public void OpenUseCashWindow( GameObject Btn ) {
        SettingUseCashWindow();

        if ( _UseCashView != null ) {
            _UseCashView.OffLock();
            _UseCashView.Open();

            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseUseCashWindow");
        }
    }

    public void CloseUseCashWindow() {
        if(_UseCashView != null) {
            _UseCashView.Close();
        }
    }

    public void OpenNeedCashWindow( GameObject Btn ) {
        if ( _NeedCashView != null ) {
            _NeedCashView.Open();
        }
    }

    public void CloseNeedCashWindow() {
        if ( _NeedCashView != null ) {
            _NeedCashView.Close();
        }
    }

    /// <summary>
    /// Confirm callback of the use-cash window, named in SettingUseCashWindow. It sends only while
    /// an upgrade is running, that is, while the building is not idle. It pays the NeedCashValue
    /// computed on the last frame.
    /// </summary>
    public void UseCash( GameObject Btn ) {
        if ( Debug.isDebugBuild ) {
        }

        if ( SelectBuildingScript != null ) {
            if ( SelectBuildingScript.BuildingState == WD_Define.BUILDING_STATE.BS_IDLE ) {
                return;
            }

            ReqUseCashSoldierUpgrade( SelectBuildingScript.DBKey, SelectBuildingScript.UpgradingSoldierIndex, NeedCashValue );
        }
    }

    /// <summary>
    /// Sends the request to finish the running soldier upgrade with cash. A price below 1 closes
    /// the window and disables the button without sending and without setting the flag. Any other
    /// price sets IsServerRequest and sends the packet.
    /// </summary>
    public void ReqUseCashSoldierUpgrade( long BuildingDBKey, int SoldierIndex, int CashValue ) {
        if(IsServerRequest == true) {
            return;
        }

        AsyncSocketBase.Send_Process Func_Send = ( recv_proc ) => {
            if ( Debug.isDebugBuild ) {
            }

            WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ SendPacket = WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ.CreateInstance();
            SendPacket.m_nBuildingDBKey = BuildingDBKey;
            SendPacket.m_nSoldierIndex = SoldierIndex;
            SendPacket.m_nUseCashPoint = CashValue;

            if ( CashValue < 1 ) {
                CloseUseCashWindow();

                Btn_UseCash.isEnabled = false;
                UseNeedCash.text = "1";

                return;
            }

            if ( Debug.isDebugBuild ) {
            }

            if ( Debug.isDebugBuild ) {
            }

            if ( Debug.isDebugBuild ) {
            }

            IsServerRequest = true;

            AsyncSocket.Instance.Send( SendPacket, recv_proc );
        };

        // Handles only the ACK and NAK ids shown here. Packets with any other id leave
        // IsServerRequest as it is.
        AsyncSocketBase.Recv_Process Func_Recv = ( protocol ) => {
            ReaL.Protocol Packet = (ReaL.Protocol)protocol;
            if ( Packet.repository_id() == "WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK" ) {
                WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK RecvPacket = Packet as WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK;
                if ( Debug.isDebugBuild ) {
                }

                WD_Struct.UserDataInfo _actionUser = UserDataManager.Instance.GetUserData();

                if ( Debug.isDebugBuild ) {
                }

                if ( Debug.isDebugBuild ) {
                }

                if ( Debug.isDebugBuild ) {
                }

                // The scheduled soldier level-up push notification is cancelled, because the
                // upgrade is finished now.
                SolriTroSDKManager.Instance.CancelPNSOfMine( PushManager.PushType.SoldierLevelUp, 0 );

                int statCash = 0;
                // Cash spent is the local cash before the update minus the server's new total, so
                // this must run before SetCash. For example, 500 before and 470 returned gives 30.
                statCash = (UserDataManager.Instance.GetCash() - RecvPacket.m_nTotalCashPoint);
                
                UserDataManager.Instance.SetCash(RecvPacket.m_nTotalCashPoint, false);
                TownMaster.Instance.TownMainView.UserDataSetting();                

                InitUpgradingList();
                
                // Finishes the building's reward, hides its progress bar and zeroes its timers, so
                // Update shows no remaining time.
                if ( SelectBuildingScript != null ) {
                    SelectBuildingScript.ProductBehavior.OnFinishedReward();
                    SelectBuildingScript.OffRewardProgressBar();
                    SelectBuildingScript.IsReady = false;                    
                    SelectBuildingScript.Seconds = 0;
                    SelectBuildingScript.NowRemainTime = 0;
                }
				
                TotalProductTimeValue = 0;
                Btn_UseCash.isEnabled = false;
                UseNeedCash.text = "1";
                
                // Despite its name, IsNewItem becomes true when the soldier is already owned. That
                // entry's level is updated in place; otherwise a new entry with count 0 is
                // appended.
                bool IsNewItem = false;
                foreach ( WD_Struct.SoldierInfo Info in UserDataManager.Instance.MySoldierList.elementVector ) {
                    if ( Info.m_nUnitIndex == RecvPacket.m_nSoldierIndex ) {
                        Info.m_byLevel = (byte)RecvPacket.m_nSoldierLevel;
                        IsNewItem = true;
                    }
                }

                if ( IsNewItem == false ) {
                    WD_Struct.SoldierInfo New = new WD_Struct.SoldierInfo();
                    New.m_nUnitIndex = RecvPacket.m_nSoldierIndex;
                    New.m_byLevel = (byte)RecvPacket.m_nSoldierLevel;
                    New.m_nCount = 0;

                    UserDataManager.Instance.MySoldierList.elementVector.Add( New );
                }

                QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_SOLDIER_LEVEL_AMOUNT, RecvPacket.m_nSoldierIndex, RecvPacket.m_nSoldierLevel);

                // EndUpgrade needs MySoldierList updated first, because it copies levels from that
                // list into the rows.
                EndUpgrade();

                _SoldierLevelUpDataView.OffUpgradingLock();
                // The building goes back to idle after the panel is unlocked, so the next level-up
                // passes the idle checks.
                SelectBuildingScript.ChangeState( WD_Define.BUILDING_STATE.BS_IDLE );

                CloseUseCashWindow();

                int StatGold = (int)TableManager.GetSoldierLevelGrowth( RecvPacket.m_nSoldierIndex, RecvPacket.m_nSoldierLevel - 1 ).LevelUp_Gold;
                int StatManastone = (int)TableManager.GetSoldierLevelGrowth( RecvPacket.m_nSoldierIndex, RecvPacket.m_nSoldierLevel - 1 ).LevelUp_ManaStone;
                // Read after the soldier list update above, with a floor of 0. It is logged as the
                // level before the upgrade.
                int PrevSoldierLevel = UserDataManager.Instance.GetSoldierRefinementLevel( RecvPacket.m_nSoldierIndex ) - 1;
                if ( PrevSoldierLevel < 0 )
                    PrevSoldierLevel = 0;

                IsServerRequest = false;

                string parameter = "SoldierIndex[" + RecvPacket.m_nSoldierIndex + "] SoldierLevel[" + RecvPacket.m_nSoldierLevel.ToString() + "]";
                PjwdLogUtility.AssetVariance( _actionUser, SolriTroLogAsset.AssetVarianceType.Upgrade_SoldierUseCash, parameter );
                PjwdLogUtility.Soldier_LevelUp_End( statCash, RecvPacket.m_nSoldierIndex, PrevSoldierLevel, UserDataManager.Instance.GetSoldierRefinementLevel( RecvPacket.m_nSoldierIndex ), "0" );
            }

            // On a NAK the flag is cleared, so the player can try again, and the error code is
            // passed to TownMaster.
            if ( Packet.repository_id() == "WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK" ) {
                WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK RecvPacket = Packet as WD_ProtocolShop.GSC_BUILDING_USE_ZEN_NAK;
                IsServerRequest = false;
                if ( TownMaster.Instance != null ) {
                    TownMaster.Instance.DetectTownError( RecvPacket.m_wErrorCode, "WD_ProtocolShop" );
                }
            }
        };

        /* 네트워크를 통해 받은 에러는 여기로 re-direct 됩니다. */
        AsyncSocketBase.Error_Process Func_Error = ( error ) => {
            // Clears the flag, so a network error does not block later cash-finish requests.
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess( Func_Send, Func_Recv, Func_Error );
    }

    /// <summary>
    /// Sends a skill upgrade for one soldier and skill. There is no in-flight flag on this path, so
    /// each call sends.
    /// </summary>
    public void ReqSoldierSkillUp(int SoldierIndex, int SkillIndex) {
        AsyncSocketBase.Send_Process Func_Send = ( recv_proc ) => {
            WD_ProtocolTown.CGS_SOLDIER_UPGRADE_SKILL_REQ SendPacket = WD_ProtocolTown.CGS_SOLDIER_UPGRADE_SKILL_REQ.CreateInstance();
            SendPacket.m_nSoldierIndex = SoldierIndex;
            SendPacket.m_nSkillIndex = SkillIndex;

            if ( Debug.isDebugBuild ) {
            }
            if ( Debug.isDebugBuild ) {
            }
            if ( Debug.isDebugBuild ) {

            }

            AsyncSocket.Instance.Send( SendPacket, recv_proc );
        };

        AsyncSocketBase.Recv_Process Func_Recv = ( protocol ) => {
            ReaL.Protocol Packet = (ReaL.Protocol)protocol;
            if ( Packet.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_ACK" ) {
                WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_ACK RecvPacket = Packet as WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_ACK;

                if ( Debug.isDebugBuild ) {
                }
                if ( Debug.isDebugBuild ) {
                }

                TownMaster.Instance.TownMainView.UserDataSetting();

                //물품 소모
                if ( TableManager.GetSkillCondition( SkillIndex ).NeedItem != 0 && TableManager.GetSkillCondition( SkillIndex ).NeedItem != -1 ) {
                    // Removes NeedItemAmount of the required item from the player's storehouse,
                    // once for each ACK.
                    UserDataManager.Instance.DeleteMyStoreHouseItemListWithCount( TableManager.GetSkillCondition( SkillIndex ).NeedItem, TableManager.GetSkillCondition( SkillIndex ).NeedItemAmount );
                }

                CloseSoldierSkillUpWindow();

                // A result of 1 is treated as success: the player's skill is replaced with the
                // server's new skill index. Any other result only shows the failure notice.
                if ( RecvPacket.m_nResult == 1 ) {
                    UserDataManager.Instance.SetSoldierSkill( SoldierIndex, SkillIndex, RecvPacket.m_nUpdateSkillIndex );
                    TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString( 350001216, eRegionCode.NONE ) );

                    //해금퀘스트 체크
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_SOLDIER_LEVEL_SKILL, SoldierIndex, SkillIndex);
                }
                else {
                    TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString( 350001217, eRegionCode.NONE ) );
                }

                // The list is rebuilt after both outcomes, so lock states and costs reflect the
                // updated skills and resources.
                SettingSoldierSkillUpSkillList( SoldierIndex,
                TableManager.GetSoldierSkill( SoldierIndex, 1 ).PassiveSkill_1,
                TableManager.GetSoldierSkill( SoldierIndex, 1 ).PassiveSkill_2,
                TableManager.GetSoldierSkill( SoldierIndex, 1 ).PassiveSkill_3 );
            }

            if ( Packet.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_NAK" ) {
                WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_NAK RecvPacket = Packet as WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_NAK;

                if ( Debug.isDebugBuild ) {
                }

                // A NAK is reported as a warning through TownMaster with its error code, and the
                // skill list is left as it was.
                TownMaster.Instance.DetectTownWarnning( RecvPacket.m_wErrorCode, "WD_ProtocolTown" );
            }
        };

        /* 네트워크를 통해 받은 에러는 여기로 re-direct 됩니다. */
        AsyncSocketBase.Error_Process Func_Error = ( error ) => {
        };

        AsyncSocket.Instance.AsyncProcess( Func_Send, Func_Recv, Func_Error );
    }
}
