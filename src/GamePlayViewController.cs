/*
 * Drives the town screen's touch input, its building context menus and its range rings. A
 * TouchDispatcher runs only while the town view is the TownMenu view, and each tap passes through
 * a chain of gates. An NPC click is checked first, then raycasts into the town, and a hit may
 * forward an OnClick to an icon floating over a building. OnMenuBuildingType picks a menu list
 * from the building's state and table type, shows it through OnBuildingMenu, and sets the build or
 * upgrade flags that Update reads each frame to reprice its cash label. OffAllBuildingMenu clears
 * that shared state again. The console, coupon and NPC-shop requests each hand AsyncSocket a send,
 * receive and error delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class GamePlayViewController : GameViewController {

    // Camera.
    public LandCamera MainCamera;
    /// <summary>
    /// Camera used for the first raycast in CheckTouchProcess; any hit outside the masked layers
    /// there ends the tap before it reaches the town.
    /// </summary>
    public Camera _UICamera;
    public Camera _GamePlayViewCamera;
    /// <summary>
    /// Its NowViewType gates Update, LateUpdate and the touch handlers, and ChangeView is used to
    /// open the shop view once the NPC-shop reply arrives.
    /// </summary>
    public TownMainViewController TownMainViewController;
    
    // Building.
    public BuildController MainBuilder;

    // Attack Area.
    public GameObject SelectTowerAttackArea;
    /// <summary>
    /// Inner ring, used only for the mortar tower's minimum distance; it is positioned and hidden
    /// together with SelectTowerAttackArea.
    /// </summary>
    public GameObject SelectTowerAttackAreaMin;
    /// <summary>
    /// Receives the computed scale for the outer range ring through Show; it may be left unset,
    /// because each caller checks it for null first.
    /// </summary>
    public AttackArea _AttackArea;
    public AttackArea _AttackAreaMin;
    /// <summary>
    /// Base scale that every range-ring size is multiplied from. It is captured in Start, and until
    /// then it is zero, so any ring sized before Start would collapse to nothing.
    /// </summary>
    private Vector3 SelectTowerOriginScale = Vector3.zero;
    private Vector3 SelectCircleDefaultPos = new Vector3( 0.0f, -1000.0f, 0.0f );

    // Console Window.
    public GameObject ConsoleWindow;
    /// <summary>
    /// Its label text is the raw console command; SendConsoleMessage splits it on spaces and
    /// SendMsgCoupon sends it whole.
    /// </summary>
    public UIInput ConsoleMessage;

    // Input Interface.
    private GameCore.TouchDispatcher _touchDispatcher = new GameCore.TouchDispatcher();

    // Build Sub Menu.
    public GameObject BuildSubMenu;
    
    // Building Menu.
    public List<GameObject> BuildingMenu;

    // Focused On Target Building UI.    
    public List<GameObject> UpgradingMenu;
    /// <summary>
    /// Every menu list is read at index 0 by OnBuildingMenu and OffBuildingMenu, so each list needs
    /// at least one entry. The parent of that first entry holds the list's BuildingMenuView, and
    /// every entry needs a TweenPosition to slide in.
    /// </summary>
    public List<GameObject> UpgradingMenuCityHall;
    public List<GameObject> UpgradingMenuStore;
    public List<GameObject> DestroyMenu;
    public List<GameObject> RestoreMenu;
    public List<GameObject> TroopsBuildingMenu;
    public List<GameObject> StoreHouseBuildingMenu;
    public List<GameObject> CityHallBuildingMenu;
    public List<GameObject> StrongHoldBuildingMenu;
    public List<GameObject> DecoBuildingMenu;
    public List<GameObject> ItemShopBuildingMenu;
    public List<GameObject> CrystalMineBuildingMenu;
    public List<GameObject> StatueOfEarthBuildingMenu;
    public List<GameObject> GoldBuildingMenu;
    public List<GameObject> BlackSmithBuildingMenu;
    public List<GameObject> ExchangeBuildingMenu;
    public List<GameObject> HouseBuildingMenu;
    public List<GameObject> DefenceTownBuildingMenu;
    public List<GameObject> MemoryBookBuildingMenu;
    public List<GameObject> AltarBuildingMenu;
    public List<GameObject> GemMixBuildingMenu;
    public List<GameObject> GimmickBuildingMenu;

    public List<GameObject> ArchitectBuildingMenu_Iran;

    /// <summary>
    /// Side menu that is hidden while a building menu is open and shown again when the menus close;
    /// FolderMenuCheck keeps it in step with IsBuildingMenuOn.
    /// </summary>
    public GameObject Obj_SlideMenu;
    // Building List.
    public DefaultBuilding[] NowBuildingList;

    // Friend Manager SeletedObj.
    public GameObject SelectObj;

    // Selected Building.
    public GameObject SelectBuilding;
    /// <summary>
    /// Set together with SelectBuilding by DetectBuilding and cleared together with it by
    /// ResetSelectBuilding; Update prices the construction of whichever building it names.
    /// </summary>
    public DefaultBuilding SelectDefaultBuildingScript;
    public DefaultBuilding SelectDefaultBuildingScript_Old = null;
    public GameObject NPC_EmotionIcon;

    // Select
    private bool SelectOn = false;

    // For get Mse Data
    public SearchViewController _searchViewController;

    // Building Valid Check
    protected bool IsBuildOnSelect;
    /// <summary>
    /// Set by OnMenuBuildingType when an upgrade menu opens and cleared by OffAllBuildingMenu;
    /// while true, Update refreshes one of the three upgrade cost labels each frame.
    /// </summary>
    protected bool IsUpgradeOnSelect;
    /// <summary>
    /// When true, Update prices the building held by the town view's MainBuilder instead of
    /// SelectDefaultBuildingScript.
    /// </summary>
    public bool IsDirectAccessBuilding;

    // Need Cash
    public int NeedCashValue = 0;
    /// <summary>
    /// Shared by three paths in Update: the direct-access path, the build-state path and the
    /// restore path (which also sets IsBuildOnSelect).
    /// </summary>
    public UILabel BuildNeedCashLabel;
    /// <summary>
    /// The three upgrade labels are chosen by building type in Update: city hall, storehouse, or
    /// this one for every other type.
    /// </summary>
    public UILabel UpgradeNeedCasLabel;
    public UILabel UpgradeNeedCasLabelCityHall;
    public UILabel UpgradeNeedCasLabelStore;

    // Building Menu On/Off
    public bool IsBuildingMenuOn = false;

    // Target Attack
    public GameObject Obj_TargetAttack;
    protected string TargetUsetNickName;

    /// <summary>
    /// Its label text is the nickname SendAttackMessage passes to the invasion request.
    /// </summary>
    public UIInput Input_TargetUser;

    public GameObject BuildingInfoIconPrefab;
    /// <summary>
    /// At most one info icon exists at a time; OnMenuBuildingType destroys the previous one through
    /// OffBuildingInfoIcon before it creates the next.
    /// </summary>
    private GameObject BuildingInfoIcon_Inst = null;

    public UILabel Label_BoobooClick;

    //해피타임
    public BoobooShopRemainTimeView _BoobooShopRemainTimeView;

    public float CloseCashViewTime = 2.0f;

    /// <summary>
    /// The setup order matters. The ring scale must be read before the rings are hidden, and the
    /// menus are closed with bForceOff set, because mGuideBuilding is still null and an unforced
    /// close would return at once.
    /// </summary>
    void Start()
    {
        // Read while the ring still has its scene scale; every later ring size is this value times
        // the range.
        SelectTowerOriginScale = SelectTowerAttackArea.transform.localScale;
        OffTowerAttackArea();

        // Only the moved and ended callbacks do any work; began is wired to an empty handler.
        _touchDispatcher.BeganDelegate = new GameCore.TouchDispatcher.TouchDelegate( OnTouchBegan );
        _touchDispatcher.MovedDelegate = new GameCore.TouchDispatcher.TouchDelegate( OnTouchMoved );
        _touchDispatcher.EndedDelegate = new GameCore.TouchDispatcher.TouchDelegate( OnTouchEnded );

        // May be null if TownMaster or its view is not ready yet; the guide-panel methods fetch
        // the list again anyway.
        NowBuildingList = GetBuildingListScript();
        
        OffConsoleWindow();

        // The third argument is bForceOff, which is needed here so every menu list is reset to
        // hidden at startup.
        OffAllBuildingMenu(true, true, true);

        CloseTargetAttackWindow();

        //Plugin UI 데이터 셋팅.
        if( NFreeSDKManager.Instance != null && NFreeSDKManager.Instance.Conf.booboo_yn ) {
                // Taken from ObjectManager only when the SDK manager exists and its config flag is
                // on; otherwise the field keeps whatever the scene assigned.
                _BoobooShopRemainTimeView = ObjectManager.Instance._BoobooShopRemainTimeView;
        }
    }

    public override void UIOff()
    {

    }

    public override void UIOn()
    {

    }

    private void MakeVisitBuildingInfoObject()
    {
    }

    public void OffSelectCircle()
    {
    }

    /// <summary>
    /// Returns null when TownMaster, its TownMainView or its Buildings object is missing. Otherwise
    /// it returns the DefaultBuilding components on Buildings and its children;
    /// GetComponentsInChildren without includeInactive skips inactive objects.
    /// </summary>
    public DefaultBuilding[] GetBuildingListScript()
    {
        if (TownMaster.Instance == null
            || TownMaster.Instance.TownMainView == null)
        {
            return null;
        }

        DefaultBuilding[] DefaultScri=null;
        if (TownMaster.Instance.TownMainView.Buildings != null)
        {
            DefaultScri = TownMaster.Instance.TownMainView.Buildings.transform.GetComponentsInChildren<DefaultBuilding>();
        }

        return DefaultScri;
    }


    /// <summary>
    /// Reprices the cash needed to finish construction, every frame. The cost is the remaining
    /// seconds divided by CashPerTime, rounded up: with 125 s left and 60 s per cash unit, 125 / 60
    /// = 2.08, which becomes 3. A label turns red when the player's cash is below the cost and gold
    /// otherwise.
    /// </summary>
    void Update()
    {
        if (TownMainViewController.NowViewType != TownMainViewController.ViewType.TownMenu)
        {
            return;
        }

        // Direct-access path. It reads TownMaster.Instance.TownMainView.MainBuilder, which is
        // separate from this class's MainBuilder field, and it runs only while that builder has a
        // selected building with a progress bar.
        if (IsDirectAccessBuilding && TownMaster.Instance != null &&
         TownMaster.Instance.TownMainView.MainBuilder._SelectDefaultScript != null )
        {
            if (TownMaster.Instance.TownMainView.MainBuilder._SelectDefaultScript.ConstructionBehavior.GetProgressBarInst() != null)
            {
                // During the tutorial the cost is forced to 0 and the label shows a table string
                // instead of a number, so the colour check below always gives gold.
                if( GlobalData.Instance.IsTutorialPlaying ) {
                    NeedCashValue = 0;
                    BuildNeedCashLabel.text = TableManager.GetETCString( 350003024, eRegionCode.NONE );
                }
                else {
                    NeedCashValue = (int)Mathf.Ceil(TownMaster.Instance.TownMainView.MainBuilder._SelectDefaultScript.ConstructionBehavior.GetProgressBarInst().NowRemainTime / GlobalData.Instance.CashPerTime);
                    BuildNeedCashLabel.text = TownMaster.Instance.NumberFormatConverter(NeedCashValue);
                }
                // Red marks a cost the player cannot pay; the gold Color32(246,191,40) marks one
                // they can.
                if (UserDataManager.Instance.GetCash() < NeedCashValue)
                {
                    BuildNeedCashLabel.color = Color.red;
                }
                else
                {
                    BuildNeedCashLabel.color = new Color32(246, 191, 40, 255);
                }
            }
        }

        // Build and restore path. It writes the same BuildNeedCashLabel as the direct-access path,
        // so if both conditions hold in one frame, the value written here is the one shown.
        if( IsBuildOnSelect && SelectBuilding != null && SelectDefaultBuildingScript != null &&
           SelectDefaultBuildingScript.ConstructionBehavior.GetProgressBarInst() != null)
        {
            // Unlike the direct-access path, there is no tutorial override here; the computed cost
            // is always shown.
            NeedCashValue = (int)Mathf.Ceil(SelectDefaultBuildingScript.ConstructionBehavior.GetProgressBarInst().NowRemainTime / GlobalData.Instance.CashPerTime);
            BuildNeedCashLabel.text = TownMaster.Instance.NumberFormatConverter(NeedCashValue);
            if (UserDataManager.Instance.GetCash() < NeedCashValue)
            {
                BuildNeedCashLabel.color = Color.red;
            }
            else
            {
                BuildNeedCashLabel.color = new Color32(246, 191, 40, 255);
            }
        }

        // The progress-bar check relies on Unity's implicit bool conversion for objects, which is
        // false for null or destroyed objects.
        if (IsUpgradeOnSelect && SelectBuilding != null && SelectDefaultBuildingScript != null &&
            SelectDefaultBuildingScript.ConstructionBehavior != null && SelectDefaultBuildingScript.ConstructionBehavior.GetProgressBarInst())
        {
            // Buildings in the elimination category keep their label unchanged; the return ends
            // Update for this frame.
            if (SelectDefaultBuildingScript.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION) {
                return;
            }

            // Computed before the tutorial override, so during the tutorial the value is always
            // replaced by 0.
            NeedCashValue = (int)Mathf.Ceil(SelectDefaultBuildingScript.ConstructionBehavior.GetProgressBarInst().NowRemainTime / GlobalData.Instance.CashPerTime);

            if( GlobalData.Instance.IsTutorialPlaying ) {
                NeedCashValue = 0;
            }

            // A cost of 0, whether from the tutorial or from 0 seconds left (ceil(0) = 0), shows
            // the table string instead of a number; any positive cost is formatted by
            // NumberFormatConverter.
            switch (SelectDefaultBuildingScript.Type)
            {
                case WD_Define.BUILDING_TYPE.BT_CITYHALL:
                    if( NeedCashValue > 0 ) {
                        UpgradeNeedCasLabelCityHall.text = TownMaster.Instance.NumberFormatConverter(NeedCashValue);
                    }
                    else {
                        UpgradeNeedCasLabelCityHall.text = TableManager.GetETCString( 350003024, eRegionCode.NONE );
                    }
                    if (UserDataManager.Instance.GetCash() < NeedCashValue)
                    { 
                        UpgradeNeedCasLabelCityHall.color = Color.red; 
                    }
                    else
                    { 
                        UpgradeNeedCasLabelCityHall.color = new Color32(246, 191, 40, 255); 
                    }
                    break;
                case WD_Define.BUILDING_TYPE.BT_STOREHOUSE:
                    if( NeedCashValue > 0 ) {
                        UpgradeNeedCasLabelStore.text = TownMaster.Instance.NumberFormatConverter(NeedCashValue);
                    }
                    else {
                        UpgradeNeedCasLabelStore.text = TableManager.GetETCString( 350003024, eRegionCode.NONE );
                    }
                    if (UserDataManager.Instance.GetCash() < NeedCashValue)
                    { 
                        UpgradeNeedCasLabelStore.color = Color.red; 
                    }
                    else
                    { 
                        UpgradeNeedCasLabelStore.color = new Color32(246, 191, 40, 255); 
                    }
                    break;
                default:
                    if( NeedCashValue > 0 ) {
                        UpgradeNeedCasLabel.text = TownMaster.Instance.NumberFormatConverter(NeedCashValue);
                    }
                    else {
                        UpgradeNeedCasLabel.text = TableManager.GetETCString( 350003024, eRegionCode.NONE );
                    }
                    if (UserDataManager.Instance.GetCash() < NeedCashValue)
                    { 
                        UpgradeNeedCasLabel.color = Color.red; 
                    }
                    else
                    { 
                        UpgradeNeedCasLabel.color = new Color32(246, 191, 40, 255); 
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The dispatcher is pumped only in the TownMenu view, so in any other view no touch callback
    /// fires and taps are dropped rather than queued.
    /// </summary>
    void LateUpdate()
    {
        if (TownMainViewController.NowViewType != TownMainViewController.ViewType.TownMenu)
        {
            return;
        }

        // Update is called before LateUpdate in the same frame, so the began, moved and ended
        // delegates run inside this method.
        _touchDispatcher.Update();
        _touchDispatcher.LateUpdate();

        // Keyboard shortcuts exist only in the Windows editor and player. F9 opens the console
        // unless the hero lobby is showing, and F10 closes all UI through TownMaster.
        if (Application.platform == RuntimePlatform.WindowsEditor || 
            Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Input.GetKeyUp(KeyCode.F9) && TownMaster.Instance.IsLobbyViewing == false)
            {
                OnConsoleWindow();
            }
        }

        if (Application.platform == RuntimePlatform.WindowsEditor || 
            Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Input.GetKeyUp(KeyCode.F10) )
            {
                TownMaster.Instance.AllUIClose();
            }
        }
    }

    private void OnConsoleWindow()
    {
        if (ConsoleWindow != null)
        {
            ConsoleWindow.SetActive(true);
        }
    }

    private void OffConsoleWindow()
    {
        if (ConsoleWindow != null)
        {
            ConsoleWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Empties the console input's label so the next command starts blank.
    /// </summary>
    private void ClearConsoleMessage()
    {
        ConsoleMessage.label.text = string.Empty;
    }

    /// <summary>
    /// Sends a fixed console command through the same server path as typed commands.
    /// </summary>
    private void SendMsgFullSoul() {
        ReqConsoleMessage( UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, "SetHeroExp 999999" );
    }

    /// <summary>
    /// Sends the whole console text as a coupon code, without splitting it.
    /// </summary>
    private void SendMsgCoupon() {
        ReqConsoleMessageCoupon( UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, ConsoleMessage.label.text );
    }

    /// <summary>
    /// Clears two GlobalData flags, then splits the console text on single spaces. The first word
    /// is compared in lower case and the word count must be exactly 2: "Attack Alpha" starts an
    /// invasion of Alpha, and "event x" only closes the window. Anything else, including "attack"
    /// alone (1 word) or "attack a b" (3 words), goes to the server unchanged.
    /// </summary>
    private void SendConsoleMessage()
    {
        GlobalData.Instance.IsReceiveCommunityPacket = false;
        GlobalData.Instance.IsBoobooCalculateStart = false;
        string[] conSplit = ConsoleMessage.label.text.Split(' ');
        if( conSplit.Length == 0 ) return;
                

        // Local Send.
        if ( conSplit.Length == 2 &&  conSplit[0].ToLower().CompareTo("attack") == 0)
        {
            OffConsoleWindow();
            // The second word is passed as typed; only the command word is lower-cased.
            _searchViewController.ReqInvasion( conSplit[ 1 ] );
        }
        else if ( conSplit.Length == 2 &&  conSplit[0].ToLower().CompareTo("event") == 0)
        {
            OffConsoleWindow();
        }
        else
        {
            ReqConsoleMessage( UserDataManager.Instance.MyBaseInfo.m_nUserDBKey, ConsoleMessage.label.text );
        }
    }

    /// <summary>
    /// Resolves a tap on the town. The rays are cast from Input.mousePosition, not from pos. Each
    /// early return below drops the tap: input block, lobby showing, camera not controllable, not
    /// the town scene, a hovered NGUI widget, or a view other than TownMenu.
    /// </summary>
    void CheckTouchProcess( Vector3 pos )
    {
        if (GlobalData.Instance.IsInputBlock ||
            TownMaster.Instance.IsLobbyViewing)
        {
            return;
        }

        if (TownMaster.Instance.TownMenuView._LandCamera.IsControllable == false)
        {
            return;
        }

        if (GlobalData.Instance.IsTownScene == false)
        {
            return;
        }

        // UICamera.hoveredObject is NGUI's widget under the pointer; a tap on a widget belongs to
        // the UI, not the town.
        if (UICamera.hoveredObject != null)
        {
            return;
        }

        if (TownMainViewController.NowViewType != TownMainViewController.ViewType.TownMenu)
        {
            return;
        }

        //Check Touch UI.
        RaycastHit hit;
        Ray ray = _UICamera.ScreenPointToRay(Input.mousePosition);
        // Mask of every layer except Camera, CameraMovable and NPC. For example, if those were
        // layers 8, 9 and 10, the mask would clear bits 0x700 and keep all the others. NPC is
        // excluded because CheckClickNPC has already handled that layer.
        int layerMask = ~((1 << LayerMask.NameToLayer("Camera")) | (1 << LayerMask.NameToLayer("CameraMovable")) | (1 << LayerMask.NameToLayer("NPC")));
        // Any hit from the UI camera means the tap landed on something in front of the town, so it
        // ends here.
        if (Physics.Raycast(ray, out hit, 5000.0f, layerMask))
        {
            return;
        }

        // A count of 0 (mouse on desktop) or 1 counts as a tap; multi-touch gestures are left to
        // the camera.
        if ( Input.touchCount <= 1 )
        {
            RaycastHit DepthHit;
            Ray DepthRay = MainCamera.TargetCamera.ScreenPointToRay(Input.mousePosition);

            // Tapping empty space closes the open building menu. The close is not forced, so it
            // does nothing when no menu is open.
            if (!Physics.Raycast(DepthRay, out DepthHit, 5000.0f, layerMask))
            {
                OffAllBuildingMenu(true, true);
                return;
           }

            // Objects tagged NPC swallow the tap without any action.
            if (DepthHit.transform.tag == "NPC")
            {
                return;
            }

            // Resource icons are blocked while RebuildUIViewController reports a building in a bad
            // position. Without a UIImageButton the tap falls through to the tag checks below, and
            // none of them can match.
            if (DepthHit.transform.tag == "ResourceIcon")
            {
                if (RebuildUIViewController.Instance.NowExistBadPosBuilding) return;

                UIImageButton pUIImageIcon = DepthHit.transform.GetComponent<UIImageButton>();
                if (pUIImageIcon != null)
                {
                    pUIImageIcon.SendMessage("OnClick");
                    return;
                }
            }

            // Sends OnClick without returning; the later tag checks cannot match the same
            // transform, so nothing else runs.
            if (DepthHit.transform.tag == "SpecialTeam")
            {
                UIButtonMessage text = DepthHit.transform.GetComponent<UIButtonMessage>();
                if (text != null)
                {
                    text.SendMessage("OnClick");
                }
            }

            // FollowTarget.TargetTransform is the building this icon floats over. Each building
            // component type is tested independently, so an object carrying two matching
            // components receives two clicks.
            if (DepthHit.transform.tag == "TouchIcon")
            {
                FollowTarget FollowTargetScri = DepthHit.transform.GetComponent<FollowTarget>();

                if (FollowTargetScri != null)
                {                    
                    GimmickBuilding GimmickScri = FollowTargetScri.TargetTransform.GetComponent<GimmickBuilding>();

                    if ( GimmickScri != null)
                    {
                        // Gimmick, storehouse and city hall set the BuildController's selected
                        // obstacle and script before clicking, so the click handler sees that
                        // building as selected. The production, bunker, blacksmith and statue
                        // branches do not set them.
                        TownMaster.Instance._BuildController._selectedObstacle = FollowTargetScri.TargetTransform.gameObject;
                        TownMaster.Instance._BuildController._SelectDefaultScript = FollowTargetScri.TargetTransform.GetComponent<DefaultBuilding>();

                        if (GimmickScri.Obj_RestoreGimmickInst != null)
                        {
                            GimmickScri.Obj_RestoreGimmickInst.transform.GetComponent<UIButtonMessage>().SendMessage("OnClick");
                            // After a restore click, the coming touch end is cancelled and the
                            // menus and selection circle are closed, so the same tap does not also
                            // select the building.
                            RebuildUIViewController.Instance.IsTouchEndCancel = true;
                            OffAllBuildingMenu(true, true);
                            RebuildUIViewController.Instance.OffSelectBuildingCircle();
                        }
                    }

                    StoreHouseBuilding StoreHouseBuildingScri = FollowTargetScri.TargetTransform.GetComponent<StoreHouseBuilding>();
                    if (StoreHouseBuildingScri != null)
                    {
                        TownMaster.Instance._BuildController._selectedObstacle = FollowTargetScri.TargetTransform.gameObject;
                        TownMaster.Instance._BuildController._SelectDefaultScript = FollowTargetScri.TargetTransform.GetComponent<DefaultBuilding>();

                        if (StoreHouseBuildingScri.Obj_FullEffectInst != null)
                        {
                            StoreHouseBuildingScri.Obj_FullEffectInst.transform.GetComponent<UIButtonMessage>().SendMessage("OnClick");
                        }
                    }

                    CityHallBuilding CityHallBuildingScri = FollowTargetScri.TargetTransform.GetComponent<CityHallBuilding>();
                    if (CityHallBuildingScri != null)
                    {
                        TownMaster.Instance._BuildController._selectedObstacle = FollowTargetScri.TargetTransform.gameObject;
                        TownMaster.Instance._BuildController._SelectDefaultScript = FollowTargetScri.TargetTransform.GetComponent<DefaultBuilding>();
                        if (CityHallBuildingScri.Obj_ChallengeClearEffectInst != null)
                        {
                            CityHallBuildingScri.Obj_ChallengeClearEffectInst.transform.GetComponent<UIButtonMessage>().SendMessage("OnClick");
                        }
                    }

                    ProductionBuilding ProductionBuildingScri = FollowTargetScri.TargetTransform.GetComponent<ProductionBuilding>();
                    if ( ProductionBuildingScri != null )
                    {
                        if( ProductionBuildingScri.BuildingNoticeInst != null )
                        {
                            ProductionBuildingScri.BuildingNoticeInst.transform.GetComponent<UIButtonMessage>().SendMessage("OnClick");
                        }
                    }

                    BunkerBuilding BunkerBuildingScri = FollowTargetScri.TargetTransform.GetComponent<BunkerBuilding>();
                    if (BunkerBuildingScri != null)
                    {
                        if (BunkerBuildingScri.BuildingNoticeInst != null)
                        {
                            BunkerBuildingScri.BuildingNoticeInst.transform.GetComponent<UIButtonMessage>().SendMessage("OnClick");
                        }
                    }

                    BlacksmithBuilding BlacksmithBuildingScri = FollowTargetScri.TargetTransform.GetComponent<BlacksmithBuilding>();
                    if (BlacksmithBuildingScri != null)
                    {
                        if (BlacksmithBuildingScri.BuildingNoticeInst != null)
                        {
                            BlacksmithBuildingScri.BuildingNoticeInst.transform.GetComponent<UIButtonMessage>().SendMessage("OnClick");
                        }
                    }

                    StatueBuilding StatueBuildingScri = FollowTargetScri.TargetTransform.GetComponent<StatueBuilding>();
                    if (StatueBuildingScri != null)
                    {
                        if (StatueBuildingScri.BuildingNoticeInst != null)
                        {
                            StatueBuildingScri.BuildingNoticeInst.transform.GetComponent<UIButtonMessage>().SendMessage("OnClick");
                        }
                    }
                }
           }
        } 
    }

    void OnTouchBegan( UnityEngine.Vector3 pos )
    {

    }

    /// <summary>
    /// Applies the same view, camera and scene gates as CheckTouchProcess. After them it only
    /// raycasts while SelectOn is true, and it changes no state.
    /// </summary>
    void OnTouchMoved(UnityEngine.Vector3 pos)
    {
        if (TownMainViewController.NowViewType != TownMainViewController.ViewType.TownMenu)
        {
            return;
        }

        if (TownMaster.Instance.TownMenuView._LandCamera.IsControllable == false)
        {
            return;
        }

        if (GlobalData.Instance.IsTownScene == false)
        {
            return;
        }

        if( SelectOn )
        {
            RaycastHit hit;
            Ray ray = MainCamera.TargetCamera.ScreenPointToRay(Input.mousePosition);
            int layerMask =
                ~(1 << LayerMask.NameToLayer("Camera") | LayerMask.NameToLayer("CameraMovable"));
            if (!Physics.Raycast(ray, out hit, 5000.0f, layerMask)) return;

            //Check Touch UI.
            if(hit.transform.tag == "ResourceIcon")
            {
                return;
             }
        }
    }

	/// <summary>
	/// Entry point for a finished tap. Taps on NGUI widgets, taps outside the town scene and drags
	/// that panned the camera are ignored. While the lobby shows, the tap goes to the hero lobby;
	/// otherwise NPCs get the first chance and the town gets the tap only if no NPC took it.
	/// </summary>
	void OnTouchEnded( UnityEngine.Vector3 pos )
    {
        if (UICamera.hoveredObject != null)
        {
            return;
        }

        if (GlobalData.Instance.IsTownScene == false)
        {
            return;
        }

        // A touch that moved the camera is a drag, not a selection.
        if (LandCamera.Instance.IsPanMoved())
        {
            return;
        }

        if (TownMaster.Instance != null && TownMaster.Instance.IsLobbyViewing)
        {
            if (TownMaster.Instance.HeroLobby != null)
            {
                TownMaster.Instance.HeroLobby.CheckClickTownHero(pos);
            }
        }
        else if (TownMaster.Instance != null)
        {
            if (CheckClickNPC(pos) == false)
            {
                // Normal (Building or Ground)
                CheckTouchProcess(pos);
            }
        }
    }

    /// <summary>
    /// Casts from Camera.main at pos against the NPC layer only and returns true when the tap was
    /// consumed. A miss returns false, so the town check runs.
    /// </summary>
    private bool CheckClickNPC(Vector3 pos)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(pos);
        int layerMask =
                1 << LayerMask.NameToLayer("NPC");
        if (!Physics.Raycast(ray, out hit, 5000.0f, layerMask)) return false;

        // Outside the tutorial, this tag requests the NPC shop but still returns false, so
        // CheckTouchProcess also runs for the same tap. During the tutorial the object is handled
        // like any other NPC below.
        if (hit.transform.tag == "Booboo" && !GlobalData.Instance.IsTutorialPlaying)
        {
            ReqBoobooMessage();
            return false;
        }

        //Default click event
        Resident npcHit = hit.transform.GetComponent<Resident>();
        // A touchable Resident handles its own click and consumes the tap.
        if (npcHit != null && npcHit.IsTouchableResident() == true )
        {
            npcHit.OnClickNPC();
            return true;
        }

        // Any other NPC-layer hit is clicked or animated when it has those components, and the tap
        // counts as consumed even when it has neither.
        if (hit.transform.GetComponent<UIButtonMessage>() != null)
            hit.transform.GetComponent<UIButtonMessage>().SendMessage("OnClick");
        if (hit.transform.GetComponent<Animation>() != null)
            hit.transform.GetComponent<Animation>().Play();

        return true;
    }

    /// <summary>
    /// Plays each UIButtonTween backwards to collapse the sub menu, then restores Toggle, so the
    /// menu button still toggles on its next press.
    /// </summary>
    public void OffBuildSubMenu()
    {
        if (BuildSubMenu != null)
        {
            UIButtonTween[] BuildTween = BuildSubMenu.GetComponents<UIButtonTween>();
            if (BuildTween != null)
            {
                for (int i = 0; i < BuildTween.Length; i++)
                {
                    BuildTween[i].playDirection = AnimationOrTween.Direction.Reverse;
                    BuildTween[i].Play(true);
                    BuildTween[i].playDirection = AnimationOrTween.Direction.Toggle;
                }
            }
        }
    }

    /// <summary>
    /// Building must not be null, because GetComponent is called on it directly. If it has no
    /// DefaultBuilding, the script field becomes null while SelectBuilding is still set.
    /// </summary>
    public void DetectBuilding( GameObject Building )
    {
        SelectBuilding = Building;
        SelectDefaultBuildingScript = Building.GetComponent<DefaultBuilding>();

        if (GlobalData.Instance.IsTutorialPlaying)
        {
            // The tutorial is told about every selection, so it can advance when the expected
            // building is picked.
            MainTutorial.Instance.OnClickSelectBuilding( SelectDefaultBuildingScript );
        }        
    }

    public void ResetSelectBuilding()
    {
        SelectBuilding = null;
        SelectDefaultBuildingScript = null;
    }

    /// <summary>
    /// Fetches the building list again on each call so that newly placed or removed buildings are
    /// included. With no selected building, every building's guide panel is shown; otherwise the
    /// selected one is skipped.
    /// </summary>
    public void OnAllBuildGuidePanel()
    {
        NowBuildingList = GetBuildingListScript();

        if (NowBuildingList != null)
        {
            for (int i = 0; i < NowBuildingList.Length; i++ )
            {
                if( SelectBuilding != null )
                {
                    if(NowBuildingList[i] == SelectBuilding.GetComponent<DefaultBuilding>() )
                    {
                        continue;
                    }
                }
              
                NowBuildingList[i].OnBuildGuidePanel();
            }
        }
    }

    /// <summary>
    /// Mirror of OnAllBuildGuidePanel: fetches the list again and skips the selected building, so
    /// that building's panel state is left unchanged.
    /// </summary>
    public void OffAllBuildGuidePanel()
    {
        NowBuildingList = GetBuildingListScript();

        if(NowBuildingList != null )
        {
            for (int i = 0; i < NowBuildingList.Length; i++ )
            {
                if( SelectBuilding != null )
                {
                    if(NowBuildingList[i] == SelectBuilding.GetComponent<DefaultBuilding>() )
                    {
                        continue;
                    }
                }
                NowBuildingList[i].OffBuildGuidePanel();
            }
        }
    }

    /// <summary>
    /// Plays the selection effect only when the transform carries a DefaultBuilding; other objects
    /// are ignored.
    /// </summary>
    private void SelectBuildingScaleEffectPlay(Transform Building)
    {
        DefaultBuilding Scri = Building.GetComponent<DefaultBuilding>();
        if (Scri != null)
        {
            Scri.OnSelectedBuilding();
        }
    }

    /// <summary>
    /// Building whose menu is currently open; null means no menu is open. OffAllBuildingMenu resets
    /// it and uses it to decide whether an unforced close has anything to do.
    /// </summary>
    private Transform mGuideBuilding = null;
    /// <summary>
    /// Opens the context menu for a tapped building. The menu list comes from the building's state
    /// and, for normal states, from the type read out of the building tables. It also creates the
    /// floating name and level icon and shows the range ring.
    /// </summary>
    public void OnMenuBuildingType(Transform Building, bool bOffMenu = true)
    {
        // A call for the building already shown does nothing, including a call from
        // UpdateBuildingMenu, until OffAllBuildingMenu clears mGuideBuilding.
        if (mGuideBuilding == Building) return;

        // With bOffMenu false, the menus of the previous building stay open under the new one.
        if (mGuideBuilding != Building && bOffMenu)
        {
            OffAllBuildingMenu(true, true);
        }
        mGuideBuilding = Building;

        // Only one info icon may exist, so the old one is destroyed before a new one is made.
        OffBuildingInfoIcon();

        SelectBuildingScaleEffectPlay(Building);

        // Everything up to the range ring needs a DefaultBuilding. Without one, only the ring call
        // runs, and it hides the rings because it receives null.
        if( Building.GetComponent<DefaultBuilding>() != null) 
        {
            // The icon is parented under TownMaster's BuildingIcons. FollowTarget tracks the
            // building with Camera.main as both the source and the target camera.
            BuildingInfoIcon_Inst = Instantiate(BuildingInfoIconPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            BuildingInfoIcon_Inst.transform.parent = TownMaster.Instance.BuildingIcons;

            FollowTarget BuildingInfoIconFollow = BuildingInfoIcon_Inst.GetComponent<FollowTarget>();
            BuildingInfoIconFollow.TargetTransform =  Building.transform;
            BuildingInfoIconFollow.FromCamera =  Camera.main;
            BuildingInfoIconFollow.ToCamera = Camera.main;

            int tableIndex = Building.GetComponent<DefaultBuilding>().TableIndex;
            BuildingInfoIconView icon = BuildingInfoIcon_Inst.GetComponent<BuildingInfoIconView>();
            // The name is looked up for the current region, and the level comes from the same
            // building table row that TableIndex points to.
            icon.SetBuildingInfo(TableManager.GetBuildingNameForTableIndex(tableIndex, GlobalData.Instance.mRegionCode), TableManager.GetBuildingInfo(tableIndex).BuildingLevel);

            // Normal Menu Setting
            if (Building.GetComponent<DefaultBuilding>().BuildingState == WD_Define.BUILDING_STATE.BS_IDLE ||
                Building.GetComponent<DefaultBuilding>().BuildingState == WD_Define.BUILDING_STATE.BS_DEVELOP ||
                Building.GetComponent<DefaultBuilding>().BuildingState == WD_Define.BUILDING_STATE.BS_FARMING ||
                Building.GetComponent<DefaultBuilding>().BuildingState == WD_Define.BUILDING_STATE.BS_RECRUITING)
            {
                // Table 에셔 정보를 가져온다. 
                WD_Define.BUILDING_TYPE BulidingType = (WD_Define.BUILDING_TYPE)System.Enum.Parse(typeof(WD_Define.BUILDING_TYPE),
                    TableManager.GetBuildingBase(TableManager.GetBuildingInfo( Building.GetComponent<DefaultBuilding>().TableIndex).BaseBuilding_Index).BuildingType);
                // The type is parsed by name with Enum.Parse, which throws when the table string
                // matches no BUILDING_TYPE member. Menus that have their own screen pass that
                // ViewType, and the rest pass MAX: a barracks opens TroopsBuildingMenu with
                // ViewType.BT_BARRACK, while a house opens HouseBuildingMenu with MAX.
                switch (BulidingType)
                {
                    case WD_Define.BUILDING_TYPE.BT_CITYHALL:
                        OnBuildingMenu(CityHallBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_CRYSTALMINE:
                        // Resource buildings hand their CollectBuilding to the menu's
                        // BuildingMenuView before the menu opens, so its collect button acts on
                        // this building.
                        BuildingMenuView CrystalMineBuilding_BuildingMenuView = CrystalMineBuildingMenu[0].transform.parent.gameObject.GetComponent<BuildingMenuView>();
                        if (CrystalMineBuilding_BuildingMenuView != null)
                        {
                            CrystalMineBuilding_BuildingMenuView.SettingGetResourceBuilding(Building.GetComponent<CollectBuilding>());
                        }
                        OnBuildingMenu(CrystalMineBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_STATUEOFEARTHGODDESS:
                        BuildingMenuView StatueOfEarthBuilding_BuildingMenuView = StatueOfEarthBuildingMenu[0].transform.parent.gameObject.GetComponent<BuildingMenuView>();
                        if (StatueOfEarthBuilding_BuildingMenuView != null)
                        {
                            StatueOfEarthBuilding_BuildingMenuView.SettingGetResourceBuilding(Building.GetComponent<CollectBuilding>());
                        }
                        OnBuildingMenu(StatueOfEarthBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_GOLDMINE:
                        BuildingMenuView GoldMineBuilding_BuildingMenuView = GoldBuildingMenu[0].transform.parent.gameObject.GetComponent<BuildingMenuView>();
                        if (GoldMineBuilding_BuildingMenuView != null)
                        {
                            GoldMineBuilding_BuildingMenuView.SettingGetResourceBuilding(Building.GetComponent<CollectBuilding>());
                        }
                        OnBuildingMenu(GoldBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_LIBRARY:
                        OnBuildingMenu(MemoryBookBuildingMenu, Building, TownMainViewController.ViewType.BT_LIBRARY);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_WHOLESALE_SHOP:
                        OnBuildingMenu(ItemShopBuildingMenu, Building, TownMainViewController.ViewType.BT_WHOLESALE_SHOP);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_STOREHOUSE:
                        OnBuildingMenu(StoreHouseBuildingMenu, Building, TownMainViewController.ViewType.BT_STOREHOUSE);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_BARRACKS:
                        OnBuildingMenu(TroopsBuildingMenu, Building, TownMainViewController.ViewType.BT_BARRACK);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_GUARDIAN:
                        OnBuildingMenu(StrongHoldBuildingMenu, Building, TownMainViewController.ViewType.BT_GUARDIAN);
                        break;
                    // All defence tower types share one menu.
                    case WD_Define.BUILDING_TYPE.BT_DEFENCE:
                    case WD_Define.BUILDING_TYPE.BT_BOWTOWER:
                    case WD_Define.BUILDING_TYPE.BT_CANONTOWER:
                    case WD_Define.BUILDING_TYPE.BT_LIGHTNINGTOWER:
                    case WD_Define.BUILDING_TYPE.BT_MAGICCORE:
                    case WD_Define.BUILDING_TYPE.BT_MOTARTOWER:
                        OnBuildingMenu(DefenceTownBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_BLACKSMITH:
                        OnBuildingMenu(BlackSmithBuildingMenu, Building, TownMainViewController.ViewType.BT_BLACKSMITH);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_EXCHANGE:
                        OnBuildingMenu(ExchangeBuildingMenu, Building, TownMainViewController.ViewType.BT_EXCHANGE);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_ROCKGAINTS:
                        OnBuildingMenu(DecoBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_DECO:
                    case WD_Define.BUILDING_TYPE.BT_BLASTFURNACE:
                    case WD_Define.BUILDING_TYPE.BT_MOLEMACHINE:
                    case WD_Define.BUILDING_TYPE.BT_BEARAPIARY:
                    case WD_Define.BUILDING_TYPE.BT_LABORATORY:
                    case WD_Define.BUILDING_TYPE.BT_CHAMBER:
                    case WD_Define.BUILDING_TYPE.BT_FIRECARCKER:
                        OnBuildingMenu(DecoBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_HOUSE:
                        OnBuildingMenu(HouseBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_ALTAR:
                        OnBuildingMenu(AltarBuildingMenu, Building, TownMainViewController.ViewType.BT_ALTAR);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_GEMSTONEMIXSHOP:
                        OnBuildingMenu(GemMixBuildingMenu, Building, TownMainViewController.ViewType.BT_GemMix);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_TREE:
                    case WD_Define.BUILDING_TYPE.BT_ROCK:
                        OnBuildingMenu(DestroyMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_GIMMICK:
                        OnBuildingMenu(GimmickBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                    case WD_Define.BUILDING_TYPE.BT_ARCHITECTHOUSE:
                        // The architect house menu depends on the build type. Quavovo and Iran
                        // share one menu, and the rest use the deco menu.
                        switch( GlobalData.Instance.mBuildType )
                        {
                            case BuildType.Quavovo:
                                OnBuildingMenu(ArchitectBuildingMenu_Iran, Building, TownMainViewController.ViewType.MAX);
                                break;
                            case BuildType.Thailand:
                                OnBuildingMenu(DecoBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                                break;
                            case BuildType.Iran:
                                OnBuildingMenu(ArchitectBuildingMenu_Iran, Building, TownMainViewController.ViewType.MAX);
                                break;
                            default:
                                OnBuildingMenu(DecoBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                                break;
                        }
                        break;
                    // Any type not listed falls back to the deco menu.
                    default:
                        OnBuildingMenu(DecoBuildingMenu, Building, TownMainViewController.ViewType.MAX);
                        break;
                }
            }

            // Build State Setting
            else if (Building.GetComponent<DefaultBuilding>().BuildingState == WD_Define.BUILDING_STATE.BS_BUILD)
            {
                // A building under construction gets the build menu, and IsBuildOnSelect makes
                // Update keep its finish-now cost current.
                OnBuildingMenu(BuildingMenu, Building, TownMainViewController.ViewType.MAX);
                IsBuildOnSelect = true;
            }
            // Upgrade / UpgradeWait State Setting
            else if (Building.GetComponent<DefaultBuilding>().BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
            {
                // While an upgrade waits for acceptance and its accept button exists, no menu
                // opens and neither flag is set.
                if ((Building.GetComponent<DefaultBuilding>().ConstructionBehavior._UpgradeAcceptBtnInst != null) &&
                    Building.GetComponent<DefaultBuilding>().ConstructionBehavior.IsUpgradeWait)
                {
                    // 대기중엔 메뉴를 띄우지 않는다
                } 
                else
                {
                    // Table 에셔 정보를 가져온다. 
                    WD_Define.BUILDING_TYPE BulidingType = (WD_Define.BUILDING_TYPE)System.Enum.Parse(typeof(WD_Define.BUILDING_TYPE),
                        TableManager.GetBuildingBase( TableManager.GetBuildingInfo( Building.GetComponent<DefaultBuilding>().TableIndex).BaseBuilding_Index).BuildingType);
                    switch (BulidingType)
                    {
                        case WD_Define.BUILDING_TYPE.BT_CITYHALL:
                            OnBuildingMenu(UpgradingMenuCityHall, Building, TownMainViewController.ViewType.MAX);
                            IsUpgradeOnSelect = true;
                            break;
                        case WD_Define.BUILDING_TYPE.BT_STOREHOUSE:
                            OnBuildingMenu(UpgradingMenuStore, Building, TownMainViewController.ViewType.MAX);
                            IsUpgradeOnSelect = true;
                            break;
                        // Trees and rocks in the upgrade state get no menu.
                        case WD_Define.BUILDING_TYPE.BT_TREE:
                        case WD_Define.BUILDING_TYPE.BT_ROCK:
                            break;
                        default:
                            OnBuildingMenu(UpgradingMenu, Building, TownMainViewController.ViewType.MAX);
                            IsUpgradeOnSelect = true;
                            break;
                    }
                }

            }
            // Destruction State Setting
            else if( Building.GetComponent<DefaultBuilding>().BuildingState == WD_Define.BUILDING_STATE.BS_DESTROY )
            {
                // A destroyed building gets the restore menu. IsBuildOnSelect makes Update price
                // the restore on BuildNeedCashLabel.
                OnBuildingMenu( RestoreMenu, Building, TownMainViewController.ViewType.MAX );
                IsBuildOnSelect = true;
            }

            // Folder Setting Menu OFF
            if (Obj_SlideMenu != null)
            {
                // The side menu is hidden so it does not overlap the building menu.
                Obj_SlideMenu.SetActive(false);
            }

            // Building Menu ON
            IsBuildingMenuOn = true;

            // FishBuildingMenuController
            TownMaster.Instance.OffFishingGameMenu();
        }

        // IsBuildingMenuOn is set above even when no menu opened (upgrade wait, trees and rocks,
        // or IsEnableToPlace false). The ring call runs for every building and hides the rings for
        // buildings that are not defence or gimmick buildings.
        OnTowerAttackArea(Building.GetComponent<DefaultBuilding>());
        TownMaster.Instance.IsBuildMenuOn = true;
    }

    /// <summary>
    /// Shows the side menu only when no building menu is open and the lobby is not showing.
    /// </summary>
    public void FolderMenuCheck()
    {
        if (TownMaster.Instance.IsLobbyViewing)
        {
            if (Obj_SlideMenu != null)
            {
                Obj_SlideMenu.SetActive(false);
            }
            return;
        }

        if (IsBuildingMenuOn)
        {
            if (Obj_SlideMenu != null)
            {
                Obj_SlideMenu.SetActive(false);
            }
        }
        else
        {
            if (Obj_SlideMenu != null)
            {
                Obj_SlideMenu.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Re-opens the menu only while RebuildUIViewController has a selected building. The call
    /// carries the same guard as any other: for the building already in mGuideBuilding it returns
    /// at once.
    /// </summary>
    public void UpdateBuildingMenu(DefaultBuilding DefaultBuildingScript)
    {
        if (RebuildUIViewController.Instance.SelectedBuilding != null)
        {
            OnMenuBuildingType(DefaultBuildingScript.transform, true);
        }
    }

    /// <summary>
    /// Closes every menu list that OnMenuBuildingType can open and resets the selection flags.
    /// Without bForceOff it does nothing while mGuideBuilding is null. bHideAttackArea also removes
    /// the info icon, bHideArrow hides the selection arrow, and the last flag also hides the
    /// rebuild command bar.
    /// </summary>
    public void OffAllBuildingMenu(bool bHideArrow = true, bool bHideAttackArea = true, bool bForceOff = false, bool BuildCommandBarView = false )
    {
        if (!bForceOff && mGuideBuilding == null ) return;
        if (TownMaster.Instance == null) return;
        // Cleared first, so the next tap on the same building is not taken for a repeat and
        // reopens its menu.
        mGuideBuilding = null;
        
        TownMaster.Instance.IsBuildMenuOn = false;
        OffBuildingMenu(BuildingMenu);      
        OffBuildingMenu(UpgradingMenu);    
        OffBuildingMenu(UpgradingMenuCityHall);
        OffBuildingMenu(UpgradingMenuStore);
        OffBuildingMenu(DestroyMenu);
        OffBuildingMenu(RestoreMenu);
        OffBuildingMenu(StoreHouseBuildingMenu);
        OffBuildingMenu(TroopsBuildingMenu);
        OffBuildingMenu(DecoBuildingMenu);
        OffBuildingMenu(CityHallBuildingMenu);
        OffBuildingMenu(StrongHoldBuildingMenu);
        OffBuildingMenu(ItemShopBuildingMenu);
        OffBuildingMenu(CrystalMineBuildingMenu);
        OffBuildingMenu(GoldBuildingMenu);
        OffBuildingMenu(BlackSmithBuildingMenu);
        OffBuildingMenu(ExchangeBuildingMenu);
        OffBuildingMenu(DefenceTownBuildingMenu);
        OffBuildingMenu(HouseBuildingMenu);
        OffBuildingMenu(ArchitectBuildingMenu_Iran);
        OffBuildingMenu(MemoryBookBuildingMenu);
        OffBuildingMenu(AltarBuildingMenu);
        OffBuildingMenu(GemMixBuildingMenu);
        OffBuildingMenu(StatueOfEarthBuildingMenu);
        OffBuildingMenu(GimmickBuildingMenu);

        // Stops Update from repricing a menu that is no longer shown.
        IsBuildOnSelect = false;
        IsUpgradeOnSelect = false;

        if (bHideAttackArea)
        {
            OffTowerAttackArea();
        }

        // The info icon is removed under the same flag as the range rings, so a close that keeps
        // the rings also keeps the icon.
        if (bHideAttackArea)
        {
            OffBuildingInfoIcon();
        }

        if (bHideArrow && RebuildUIViewController.Instance != null)
        {
            RebuildUIViewController.Instance.SelectedEffect.SetActive(false);
        }

        // Shown unconditionally, even if the lobby is showing; FolderMenuCheck hides it again for
        // the lobby.
        if (Obj_SlideMenu != null)
        {
            Obj_SlideMenu.SetActive(true);
        }

        IsBuildingMenuOn = false;

        if (BuildCommandBarView && RebuildUIViewController.Instance != null)
        {
            RebuildUIViewController.Instance.RebuildCommandBar.SetActive(false);
        }
    }

    /// <summary>
    /// A NextBuilding_Index of -1 in the building table marks the last level, so any other value
    /// means an upgrade exists.
    /// </summary>
    public bool IsUpgrade(DefaultBuilding BuildingScript)
    {
        int NextIndex = TableManager.GetBuildingInfo( BuildingScript.TableIndex).NextBuilding_Index;
        if ( NextIndex == -1 )
        {
            return false;
        }            
        return true;
    }

    /// <summary>
    /// The BuildingMenuView is taken from the parent of the first list entry. When a building is
    /// given, the view is configured for it and told whether an upgrade exists. A building with
    /// IsEnableToPlace false returns before any entry is activated. With a null building the setup
    /// is skipped, but the entries still slide in.
    /// </summary>
    public void OnBuildingMenu(List<GameObject> BuildingList, Transform Building, TownMainViewController.ViewType _ViewType)
    {
        if (Building != null)
        {
            if (BuildingList[0].transform.parent.gameObject.GetComponent<BuildingMenuView>() != null)
            {
                DefaultBuilding MainBuilding = Building.gameObject.GetComponent<DefaultBuilding>();

                // MainBuilding is dereferenced without a null check, so the transform must carry a
                // DefaultBuilding whenever the list has a BuildingMenuView.
                if (MainBuilding.IsEnableToPlace == false)
                {
                    return;
                }

                BuildingMenuView _view = BuildingList[0].transform.parent.gameObject.GetComponent<BuildingMenuView>();
                if (_view != null)
                {
                    _view.SettingBuildingMenu(MainBuilding, Building, _ViewType);

                    if (IsUpgrade(MainBuilding))
                    {
                        _view.CanUpgrade();
                    }
                    else
                    {
                        _view.CanNotUpgrade();
                    }
                
                }
            }   
        }

        // Each entry is activated before its tween plays forward, because a tween on an inactive
        // object would not run.
        foreach (GameObject go in BuildingList)
        {
            go.gameObject.SetActive( true );

            go.GetComponent<TweenPosition>().Play(true);
        }
    }

    /// <summary>
    /// Resets the list's BuildingMenuView and plays each tween backwards. The entries stay active
    /// until FinishMenuAction sees them at the hidden end.
    /// </summary>
    public void OffBuildingMenu(List<GameObject> BuildingList)
    {
        if ( BuildingList[0].transform.parent.gameObject.GetComponent<BuildingMenuView>() != null)
        {
            BuildingMenuView _view = BuildingList[0].transform.parent.gameObject.GetComponent<BuildingMenuView>();
            if (_view != null)
            {
                _view.Init();
            }
        }

        foreach (GameObject go in BuildingList)
        {
            if (go.GetComponent<TweenPosition>() != null)
            {
                go.GetComponent<TweenPosition>().Play(false);
            }
        }

        // Runs once per list, so one OffAllBuildingMenu call reaches it for each of its menu
        // lists.
        TownMaster.Instance.OffFishingGameMenu();
    }

    /// <summary>
    /// Deactivates a menu whose tween ended at or below y = -40, the hidden end; a menu that ended
    /// above that, such as at y = 0, stays active.
    /// </summary>
    public void FinishMenuAction( TweenPosition menu )
    {
        if ( menu.GetComponent<Transform>().localPosition.y <= -40.0f )
        {
            menu.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Sizes the rings for SelectBuilding. The scale is the original ring scale times twice the
    /// building size plus its range, and y keeps its original value. For example, an original scale
    /// of (0.1, 1, 0.1) with size 2 and range 8 gives (2 + 8) * 2 = 20, so the scale becomes (2, 1,
    /// 2).
    /// </summary>
    public void OnTowerAttackArea()
    {
        if (SelectBuilding == null) return;
        if (SelectTowerAttackArea == null) return;

        DefaultBuilding Building = SelectBuilding.GetComponent<DefaultBuilding>();
        if (Building is DefenceBuilding || Building is GimmickBuilding)
        {
            // Mortar towers also size the inner ring from their minimum distance. It uses the same
            // formula with fMotarTowerMinDistance in place of the range.
            if( Building.Type == WD_Define.BUILDING_TYPE.BT_MOTARTOWER )
            {
                float fDistance = Building.Size + ((DefenceBuilding)Building).fMotarTowerMinDistance;
                Vector3 TargetScale = SelectTowerOriginScale * fDistance * 2;
                TargetScale.y = SelectTowerOriginScale.y;

                if ( _AttackAreaMin != null )
                {
                    _AttackAreaMin.Show( TargetScale );
                }
            }

            // The rings are positioned only when the range is positive, at the building's x and z
            // and a height of 0.2, so both rings sit just above the ground under the building.
            if (Building.GetAttackDistance() > 0.0f)
            {
                float fDistance = Building.Size + Building.GetAttackDistance();
                Vector3 TargetScale = SelectTowerOriginScale * fDistance * 2;
                TargetScale.y = SelectTowerOriginScale.y;

                if (_AttackArea != null)
                {
                    _AttackArea.Show(TargetScale);
                }

                SelectTowerAttackArea.transform.localPosition = new Vector3(SelectBuilding.transform.position.x, 0.2f, SelectBuilding.transform.position.z);
                SelectTowerAttackAreaMin.transform.localPosition = new Vector3(SelectBuilding.transform.position.x, 0.2f, SelectBuilding.transform.position.z);
            }
        }
        else
        {
            OffTowerAttackArea();
        }
    }

    /// <summary>
    /// Same sizing as the parameterless overload, applied to kBuilding. A null building, or one
    /// that is neither a defence nor a gimmick building, hides both rings.
    /// </summary>
    public void OnTowerAttackArea(DefaultBuilding kBuilding)
    {       
        if (SelectTowerAttackArea == null) return;

        if (kBuilding != null)
        {
            if (kBuilding is DefenceBuilding || kBuilding is GimmickBuilding)
            {
                if (kBuilding.Type == WD_Define.BUILDING_TYPE.BT_MOTARTOWER)
                {
                    float fDistance = kBuilding.Size + ((DefenceBuilding)kBuilding).fMotarTowerMinDistance;
                    Vector3 TargetScale = SelectTowerOriginScale * fDistance * 2;
                    TargetScale.y = SelectTowerOriginScale.y;

                    if (_AttackAreaMin != null)
                    {
                        _AttackAreaMin.Show(TargetScale);
                    }
                }

                if (kBuilding.GetAttackDistance() > 0.0f)
                {
                    float fDistance = kBuilding.Size + kBuilding.GetAttackDistance();
                    Vector3 TargetScale = SelectTowerOriginScale * fDistance * 2;
                    TargetScale.y = SelectTowerOriginScale.y;

                    if (_AttackArea != null)
                    {
                        _AttackArea.Show(TargetScale);
                    }

                    SelectTowerAttackArea.transform.localPosition = new Vector3(kBuilding.transform.position.x, 0.2f, kBuilding.transform.position.z);
                    SelectTowerAttackAreaMin.transform.localPosition = new Vector3(kBuilding.transform.position.x, 0.2f, kBuilding.transform.position.z);
                }
            }
            else
            {
                OffTowerAttackArea();
            }
        }
        else
        {
            OffTowerAttackArea();
        }
    }

    /// <summary>
    /// Bunkers use their own scale of 1 + range * 0.1 on x and z: a range of 20 gives (3, 1, 3).
    /// Only the outer ring moves here, and it is placed at the bunker's world position.
    /// SelectBuilding must be set.
    /// </summary>
    public void OnBunkerTowerAttackArea()
    {
        if (SelectBuilding.GetComponent<BunkerBuilding>() != null)
        {
            Vector3 TargetScale = new Vector3(1.0f + SelectBuilding.GetComponent<BunkerBuilding>().GetAttackDistance() * 0.1f, 1, 
                                              1.0f + SelectBuilding.GetComponent<BunkerBuilding>().GetAttackDistance() * 0.1f);

            if (_AttackArea != null)
            {
                _AttackArea.Show(TargetScale);
            }

            SelectTowerAttackArea.transform.position = SelectBuilding.transform.position;
        }
    }

    /// <summary>
    /// Both ring objects must be assigned, because they are deactivated without null checks.
    /// </summary>
    public void OffTowerAttackArea()
    {
        SelectTowerAttackArea.SetActive(false);
        SelectTowerAttackAreaMin.SetActive(false);
    }

    public void OpenTargetAttackWindow()
    {
        if (Obj_TargetAttack != null)
        {
            Obj_TargetAttack.SetActive(true);
        }
    }

    public void CloseTargetAttackWindow()
    {
        if (Obj_TargetAttack != null)
        {
            Obj_TargetAttack.SetActive(false);
        }
    }

    /// <summary>
    /// An empty nickname sends nothing. Otherwise the search view is hidden before the invasion
    /// request starts, and the attack window closes.
    /// </summary>
    public void SendAttackMessage()
    {   
        string NickName = Input_TargetUser.label.text;
        if( NickName.Length == 0 ) return;

        //Map과 화면이동
        _searchViewController.gameObject.SetActive(false);
        _searchViewController.ReqInvasion(NickName);

        if (Obj_TargetAttack != null)
        {
            Obj_TargetAttack.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the current info icon if one exists; Unity treats a destroyed object as null, so a
    /// second call does nothing.
    /// </summary>
    public void OffBuildingInfoIcon()
    {
        if (BuildingInfoIcon_Inst != null)
        {
            Destroy(BuildingInfoIcon_Inst);
        }
    }

    /// <summary>
    /// Sends a console command to the server. Only Message is put into the request; UserDBKey is
    /// not used.
    /// </summary>
    public void ReqConsoleMessage(long UserDBKey, string Message)
    {
        AsyncSocketBase.Send_Process send_proc = null;

        AsyncSocketBase.Recv_Process recv_proc = null;

        AsyncSocketBase.Error_Process error_proc = null;

        // The socket layer calls this with the receive callback, which Send attaches to the
        // outgoing request.
        send_proc = delegate(AsyncSocketBase.Recv_Process recvProc)
        {
            WD_ProtocolSystem.CTS_PROMPT_MSG_REQ request = WD_ProtocolSystem.CTS_PROMPT_MSG_REQ.CreateInstance();
            request.m_szCommad = Message;

            AsyncSocket.Instance.Send(request, recvProc);
        };


        // Replies are matched by their repository id string. An acknowledgement closes the
        // console, and any other reply leaves it open.
        recv_proc = delegate(object protocol)
            {
                ReaL.Protocol instant_protocol = (ReaL.Protocol)protocol;

                if (instant_protocol.repository_id() == "WD_ProtocolSystem.STC_PROMPT_MSG_ACK")
                {
                    WD_ProtocolSystem.STC_PROMPT_MSG_ACK msg = (ReaL.Protocol)(protocol) as WD_ProtocolSystem.STC_PROMPT_MSG_ACK;
                    OffConsoleWindow();

                }
            };

        // Errors are dropped: the console stays open and nothing is reported.
        error_proc = delegate(Exception error)
        {
           
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);

    }

    // 쿠폰 입력 콘솔
    public void ReqConsoleMessageCoupon(long UserDBKey, string szCoupon)
    {
        // Redeems a coupon code. On acknowledgement, each returned gift is added to the user's
        // gift list and the console closes; UserDBKey is not used.
        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process recv_proc = null;
        AsyncSocketBase.Error_Process error_proc = null;

        send_proc = delegate(AsyncSocketBase.Recv_Process recvProc)
        {
            WD_ProtocolCommunity.CGS_USE_COUPON_REQ request = WD_ProtocolCommunity.CGS_USE_COUPON_REQ.CreateInstance();

            request.m_szCouponCode = szCoupon;
            AsyncSocket.Instance.Send(request, recvProc);
        };


        recv_proc = delegate(object protocol)
        {
            ReaL.Protocol instant_protocol = (ReaL.Protocol)protocol;
            if (instant_protocol.repository_id() == "WD_ProtocolCommunity.GSC_USE_COUPON_ACK")
            {
                WD_ProtocolCommunity.GSC_USE_COUPON_ACK msg = (ReaL.Protocol)(protocol) as WD_ProtocolCommunity.GSC_USE_COUPON_ACK;

                // Gifts are added in the order the server lists them.
                for( int itr = 0; itr < msg.m_GiftList.elementVector.Count; ++itr )
                {
                    UserDataManager.Instance.AddMyGiftList( msg.m_GiftList.elementVector[ itr ] );
                }
                OffConsoleWindow();
            }
            // A rejection is matched, but no action follows, so the console stays open with the
            // code still in it.
            if (instant_protocol.repository_id() == "WD_ProtocolCommunity.GSC_USE_COUPON_NAK")
            {
                WD_ProtocolCommunity.GSC_USE_COUPON_NAK msg = (ReaL.Protocol)(protocol) as WD_ProtocolCommunity.GSC_USE_COUPON_NAK;
                 
            }
        };

        error_proc = delegate(Exception error)
        {

        };

        // The error callback is empty, so a failed coupon request leaves no trace in the UI.
        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    public void ReqBoobooMessage()
    {
        // Shop requests are refused while the town is in remodeling mode.
        if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.REMODELING)
        { // 커스터마이징 일때 안되도록
            return;
        }

        AsyncSocketBase.Send_Process send_proc = null;

        AsyncSocketBase.Recv_Process recv_proc = null;

        AsyncSocketBase.Error_Process error_proc = null;

        send_proc = delegate(AsyncSocketBase.Recv_Process recvProc)
        {
            WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ request = WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ.CreateInstance();
            AsyncSocket.Instance.Send(request, recvProc);
        };


        // On acknowledgement, this stores the NPC-shop state on UserDataManager and then may
        // switch to the shop view.
        recv_proc = delegate(object protocol)
        {
            ReaL.Protocol instant_protocol = (ReaL.Protocol)protocol;
           
            if (instant_protocol.repository_id() == "WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK")
            {
                WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK msg = (ReaL.Protocol)(protocol) as WD_ProtocolShop.GSC_OPEN_NPC_SHOP_ACK;
                if (UserDataManager.Instance != null)
                {
                    UserDataManager.Instance.m_byOpenEventShop = msg.m_byOpenEventShop;
                    UserDataManager.Instance.MyNpcShopList = msg.m_NpcShopList;
                    // The close time arrives split into fields. Remaining seconds are the close
                    // time minus GlobalData's current time: a close at 12:00:00 with the time now
                    // 11:58:30 stores 90. A close time already in the past gives a negative count.
                    DateTime closeTime = new DateTime(
                        (int)msg.m_kNPCShopCloseTime.m_Year,
                        (int)msg.m_kNPCShopCloseTime.m_nMonth,
                        (int)msg.m_kNPCShopCloseTime.m_Day,
                        (int)msg.m_kNPCShopCloseTime.m_Hour,
                        (int)msg.m_kNPCShopCloseTime.m_Minute,
                        (int)msg.m_kNPCShopCloseTime.m_Second);
                    TimeSpan diffTime = closeTime - GlobalData.Instance.GetNowTime();
                    UserDataManager.Instance.m_nRemainEventShopTime = (int)diffTime.TotalSeconds;
                    UserDataManager.Instance.m_kNPCShopOpenTime = msg.m_kNPCShopOpenTime;
                    UserDataManager.Instance.m_kNPCShopCloseTime = msg.m_kNPCShopCloseTime;
                    //Syncron Server
                    GlobalData.Instance.BoobooStarTime = Time.realtimeSinceStartup;

                    // The mode is checked again, because it may have changed while the request was
                    // in flight; during the tutorial the data is stored but the shop view stays
                    // closed.
                    if (TownMaster.Instance.Mode != TownMaster.TOWN_MODE.REMODELING &&
                        GlobalData.Instance.IsTutorialPlaying == false )
                    {
                        TownMainViewController.ChangeView(TownMainViewController.ViewType.BoobooShop, false);
                    }
                }
            }
        };

        error_proc = delegate(Exception error)
        {

        };

        // All three delegates are handed over together; the send delegate runs first, and the
        // reply then reaches recv_proc or error_proc.
        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);

    }

}
