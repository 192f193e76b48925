/*
 * Runs the town's building-relocation editor. It pulls placed buildings off the map into a
 * scrollable inventory list, lets the player drag or tap them back onto the ground or move placed
 * ones by touch, and refuses spots that overlap another building. UIOn enters the editor by
 * picking the active deck, clearing the recorded origins and rebuilding the list; UIOff returns
 * the normal town GUI. Touches reach OnTouchBegan, OnTouchMoved, OnTouchPressed and OnTouchEnded
 * through a TouchDispatcher, and all four share SelectedBuilding, BeganBuilding, the pressed and
 * clicked list views and several flags. Edits to a deck other than the active one are kept as a
 * per-user, per-deck draft file, while edits to the active deck are sent to the server as a move
 * list. The same component also opens the idle-timeout, background and abnormal-data popups that
 * disconnect the client.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using ClientCommon;
using ZNet.Data;

using DataQuery;
using ReaL;
using ReaL.Client;
using WV.Const;

using UnityEngine;
using Random = UnityEngine.Random;

using GameCore;
using NUIGame;
using WD_Struct;

/// <summary>
/// Concept: 기념일 기획의 일부였던 건물 재배치는 NGUI로 넘어오면서 Scene이 전환되는 구조로 바뀌면서 합쳐지는 방식으로 변해버렸다. 후에, 
/// 재배치 관리일은 이 Class, Scene의 종료는 TownSceneGUIViewController.cs로 나뉘어 사용되었다.
/// </summary>

public class RebuildUIViewController : MonoBehaviour
{
    // Drag&Drop 건물배치 기능 On/Off
    public enum RebuildType
    {
        /// <summary>
        /// Individual is the normal town state set by UIOff: MovedObstacle2 sends each finished
        /// move to the server straight away. Total is set by UIOn for the whole-town editor: moves
        /// only refresh the changed indicator, UpdateBuildingCount and ShowBuildingButton do their
        /// work, and the overlap tests ignore buildings that are inactive because they sit in the
        /// inventory.
        /// </summary>
        Individual,
        Total,
    }

    // 건물 탭 종류(전체, 일반, 전투, 장애물, 데코(추후) )
    public enum TabType
    {
        /// <summary>
        /// ChangeTab tests the first four values explicitly, and any other value, Tab_Deco
        /// included, falls through to its deco branch.
        /// </summary>
        Tab_All = 0,
        Tab_Normal = 1,
        Tab_Battle = 2,
        Tab_Gimmick = 3,
        Tab_Deco = 4,
    }
    /// <summary>
    /// SetRebuildModeOn shows this bar over the selected building by pointing its FollowTarget at
    /// the building. It stays hidden during tutorials and for elimination buildings.
    /// </summary>
    public GameObject RebuildCommandBar;
    public GameObject RebuildMoveBtn;
    public GameObject RebuildRotateBtn;

    // 건물 타입에 따른 탭 CheckBox
    public UICheckbox CheckBox_All;
    
    // 되돌리기 CheckBox
    public UICheckbox CheckBox_Redo;

    // 건물 선택 방식 선택 CheckBox
    public UICheckbox CheckBox_SelectTarget;

    // 건물 리스트의 Prefab UI
    public GameObject Prefab_BuildingItem;

    /// <summary>
    /// Hidden by UIOn while the editor is open and shown again by UIOff.
    /// </summary>
    public GameObject BuildModeBtnGroup;

    // 건물 타입별의 건물 리스트를 출력 담당하는 Grid객체
    public Transform Grid_Parent;

    // 건물 리스트가 출력되지 않는 Transform (이 Transform는 출력되지 않는다)
    public Transform NotUsed_Parent;

    // 건물 리스트를 스크롤해서 출력 시키는 Panel에 붙는 객체
    public UIDraggableCamera DragCamera;

    /// <summary>
    /// SetChangedDate keeps exactly one of this pair active, so the pair always mirrors
    /// IsDeckChanged.
    /// </summary>
    public GameObject Obj_RebuildChanged;
    public GameObject Obj_RebuildNotChanged;

    // "건물 배치 완료시 변경사항을 저장합니다" 출력해 줄 Label
    public UILabel Label_InventoryGuide;
    /// <summary>
    /// Each count sprite and label is shown only while its count in UpdateBuildingCount is nonzero,
    /// and Start and UIOff hide them all.
    /// </summary>
    public UISprite Sprite_CountAll;
    public UISprite Sprite_CountNormal;
    public UISprite Sprite_CountBattle;
    public UISprite Sprite_CountGimmick;
    public UILabel Label_CountAll;
    public UILabel Label_CountNormal;
    public UILabel Label_CountBattle;
    public UILabel Label_CountGimmick;
    public UILabel Label_Title;
    public GameObject Obj_Title;

    // 건물 리스트 아이템 추가
    public GameObject Obj_BtnAddBuilding;

    // 건물 삭제
    public GameObject Obj_BtnDelete;

    // 장애물 건물 제거
    public GameObject Obj_BtnRemoveElimination;
    /// <summary>
    /// Cost badges for removing an elimination building. OnTouchEnded shows either the gold badge
    /// or the mana-stone badge, picked from the building table.
    /// </summary>
    public GameObject Obj_RemoveElimination_NeedGold;
    public GameObject Obj_RemoveElimination_NeedMana;
    public UILabel Label_RemoveElimination_NeedGold;

    public UILabel Label_RemoveElimination_NeedMana;
    /// <summary>
    /// UIOn deactivates these objects and UIOff reactivates them; null entries are skipped both
    /// times.
    /// </summary>
    public Transform[] HideObjectsWhenEditTotal;

    /// <summary>
    /// The tab currently shown in the list. UIOn and AddBuilding reapply it after rebuilding the
    /// list.
    /// </summary>
    [HideInInspector]
    public TabType m_eType;

    [HideInInspector]
    public RebuildType m_eRebuildType;

    /// <summary>
    /// Toggled by OnClick_SelectTarget. While true, tapping or long-pressing a placed building
    /// sends it into the inventory through AddBuilding instead of selecting it. Starting a drag or
    /// clicking a list item turns it off again together with its checkbox.
    /// </summary>
    [HideInInspector]
    public bool IsSelectTarget = false;

    /// <summary>
    /// Decides what OnClick_ClearAll does next. False means every building is pulled into the
    /// inventory; true means RestoreToOrigin puts them back. It also becomes true as soon as no
    /// non-elimination building remains active on the map.
    /// </summary>
    [HideInInspector]
    public bool IsRedo = false;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so other code can reach the live controller only
    /// while this object exists.
    /// </summary>
    [HideInInspector]
    public static RebuildUIViewController Instance = null;

    // rebuild mode 아래서 건물 터치시 표시되는 이펙트
    public GameObject SelectedEffect;
    #region 다중 건물 리스트
    // 현재 활성화된 exhibitView
    [HideInInspector]
    public List<RebuildBuildingListItemView> ShowingItemList = new List<RebuildBuildingListItemView>();
    // 현재 맵에 없는 exhibitView
    [HideInInspector]
    public List<RebuildBuildingListItemView> HidingItemList = new List<RebuildBuildingListItemView>();

    // 실제 내가 가지고 있는 exhibitView
    [HideInInspector]
    public List<RebuildBuildingListItemView> AllItemList = new List<RebuildBuildingListItemView>();
    #endregion

    #region 다중 건물 선택
    /// <summary>
    /// The list item currently pressed as a drag source. OnPressBuildingItem sets it, and the first
    /// qualifying move in OnTouchMoved consumes it by dropping that item's building onto the map.
    /// </summary>
    private RebuildBuildingListItemView kSelectedView = null;

    /// <summary>
    /// Mostly changed through SetSelectedBuilding, which checks where the previous selection was
    /// left before switching. RestoreBuilding and the elimination branch of OnTouchEnded assign it
    /// directly.
    /// </summary>
    public DefaultBuilding SelectedBuilding = null;
    #endregion

    #region 건물 원본 좌표값
    /// <summary>
    /// Maps each building seen in this edit session to the spot it returns to when a move is
    /// refused. Entries are added once per building and later overwritten with each new valid
    /// resting place; Restore and RestoreBuilding read them.
    /// </summary>
    [HideInInspector]
    public Dictionary<DefaultBuilding, Vector3> BuildingOriginPos = new Dictionary<DefaultBuilding, Vector3>();
    /// <summary>
    /// Buildings currently taken off the map and held in the inventory. Configure groups them into
    /// list items by TableIndex, UpdateBuildingCount counts them, and a nonempty list counts as a
    /// change in IsExistMovedBuilding.
    /// </summary>
    private List<DefaultBuilding> RemodelBuildings = new List<DefaultBuilding>();
    #endregion
    #region 터치 관련 이벤트

    // 터치 이벤트 Start
    private GameCore.TouchDispatcher Dispatcher = new GameCore.TouchDispatcher();
    /// <summary>
    /// Set once during a drag from the list, when the dragged building first lands on the map, so
    /// later moves of the same touch do not take another building out of the item. OnTouchBegan
    /// resets it, and OnTouchEnded copies it and resets it.
    /// </summary>
    private bool bMadeBuildingFromView = false;
    #endregion


    /// <summary>
    /// The list item tapped without dragging, and its first building. The next ground tap handled
    /// by OnTouchEnded places ClickedBuilding there and then advances to the item's next building.
    /// </summary>
    private RebuildBuildingListItemView kClickedView = null;
    private DefaultBuilding ClickedBuilding = null;

    /// <summary>
    /// Marks that this gesture already moved or picked a building, so OnTouchEnded does not also
    /// treat the release as a list-click placement. It is cleared at the end of every OnTouchEnded
    /// that gets that far.
    /// </summary>
    private bool IsExistRebuildEvent = false;

    /// <summary>
    /// The building under the finger when the touch began, or the building taken from a pressed
    /// list item. OnTouchMoved drags the selection only while it equals this field.
    /// </summary>
    [HideInInspector]
    public DefaultBuilding BeganBuilding = null;
    /// <summary>
    /// Time.time when the touch began. OnTouchPressed treats a hold longer than 0.5 seconds as a
    /// long press; panning and touch end set it back to 0, which disables that test.
    /// </summary>
    private float TouchBeganTime = 0f;

    private bool BeganAtUI = false;
    /// <summary>
    /// Once true, CheckFirstMoveBuilding stops overwriting the building's origin for the rest of
    /// this touch. OnTouchBegan clears it.
    /// </summary>
    private bool IsFirstMoved = false;
    private UIViewport kViewPort;
    private UIGrid Grid;
    /// <summary>
    /// Position of the selected building before a button-driven move or a change of selection.
    /// MovedObstacle2 passes it to RecheckObstacle and then sets it back to zero.
    /// </summary>
    private Vector3 kStartPos = Vector3.zero;
    private LandCamera CameraController = null;

    /// <summary>
    /// True when the current touch began over an NGUI object. IsOnGUI reads it, so the whole
    /// gesture counts as GUI input even after the finger leaves the widget.
    /// </summary>
    private bool beginPhaseUI = false;

    /// <summary>
    /// Seconds without a touch before CheckUserInputTime opens the idle popup. For example, with a
    /// limit of 20 and the last touch at realtime 100, NowRemainTime reaches 0 at realtime 120.
    /// </summary>
    public float UserInputWaitLimitSecond = 20f;
    /// <summary>
    /// Set by SetStartClickMoveButton when a move starts from a command button. While it is true,
    /// list press and release handlers do nothing and OnTouchMoved raycasts against the
    /// BuildingMovable layer; the next OnTouchEnded clears it and returns early.
    /// </summary>
    private bool mStartClickBuildingMove = false;

    public bool IsCallUser = false;
    public float NowInputWaitSecond = 0f;
    public float NowRemainTime;
    /// <summary>
    /// Realtime of the last touch start, first set in Start. CheckUserInputTime measures idle time
    /// from here.
    /// </summary>
    public float _startTime;
    public GameObject Obj_UserCallWindow;
    public UserCallWindowView _UserCallWindowView;
    /// <summary>
    /// While true, LateUpdate stops pumping the dispatcher, so none of the touch handlers run.
    /// </summary>
    public bool IsMoveLock = false;
    private bool mIsFirstMoved = false;
    public GameObject Obj_BackgroundTimeWindow;

    /// <summary>
    /// One-shot flag: the next OnTouchEnded clears it and ignores that release entirely.
    /// </summary>
    public bool IsTouchEndCancel = false;
    /// <summary>
    /// Set when OnTouchMoved actually shifts the selected building during this touch. OnTouchEnded
    /// reads it to play the drop sound, restore the building icons and hold back the building menu.
    /// </summary>
    public bool bBuildingMove = false;

    public AudioClip AudioClip_BuildingMoveEnd;
    public AudioClip AudioClip_BuildingMoveEndDisable;
    public int TouchPressMaxTime = 200;
    public int TouchPressTime = 0;

    /// <summary>
    /// The deck being edited, which can differ from the player's active deck in m_eBDDeckType.
    /// BD_DECK_MAX stands until CheckNowActiveTown sets a real deck. Save, restore and change
    /// detection all branch on whether the two decks match.
    /// </summary>
    public WD_Define.BUILDING_DECK_TYPE TownDeckType = WD_Define.BUILDING_DECK_TYPE.BD_DECK_MAX;
    public UICheckbox Check_Town_1;
    public UICheckbox Check_Town_2;
    public UICheckbox Check_Town_3;
    /// <summary>
    /// One marker per deck, indexed 0 to 2. CheckNowActiveTown activates only the active deck's
    /// marker.
    /// </summary>
    public List<GameObject> List_ActiveTown = new List<GameObject>();
    /// <summary>
    /// Per-deck badges indexed 0 to 2, with matching labels in List_NotYetBuilding_UILabel. They
    /// show how many buildings of the edited deck are still in the inventory.
    /// </summary>
    public List<GameObject> List_NotYetBuilding = new List<GameObject>();
    public List<UILabel> List_NotYetBuilding_UILabel = new List<UILabel>();

    public bool NowExistBadPosBuilding = false;
    /// <summary>
    /// Copy of the changed indicator kept by SetChangedDate. While it is true, switching deck or
    /// finishing the editor first asks for confirmation.
    /// </summary>
    public bool IsDeckChanged = false;
    /// <summary>
    /// Shown only while the edited deck is not the active one; the SetTown methods toggle it.
    /// </summary>
    public GameObject Obj_BtnActive;

    /// <summary>
    /// When true, LoadFromTempData places every saved building without testing it against
    /// elimination buildings.
    /// </summary>
    public bool IsEliminationCheckTest = false;

    void Awake()
    {
        // Setting Instance in Awake lets other components use it from their own Start.
        Instance = this;

        // The idle popup starts closed.
        CloseCallUserWindow();
    }

    void Start()
    {
        // Cached here and used by SetSelectedBuilding to re-enable camera panning, so LandCamera
        // must exist before this Start runs.
        CameraController = LandCamera.Instance;

        // TouchDispatcher calls these four handlers from its Update and LateUpdate, which this
        // component drives itself in LateUpdate.
        Dispatcher.BeganDelegate = OnTouchBegan;
        Dispatcher.MovedDelegate = OnTouchMoved;
        Dispatcher.PressedDelegate = OnTouchPressed;
        Dispatcher.EndedDelegate = OnTouchEnded;

        // Every counter and button starts hidden; UpdateBuildingCount and ShowBuildingButton turn
        // them on when needed.
        Sprite_CountAll.gameObject.SetActive(false);
        for (int i = 0; i < List_NotYetBuilding.Count; ++i)
            List_NotYetBuilding[i].SetActive(false);

        Sprite_CountNormal.gameObject.SetActive(false);
        Sprite_CountBattle.gameObject.SetActive(false);
        Sprite_CountGimmick.gameObject.SetActive(false);

        Obj_RebuildChanged.SetActive(false);
        Obj_RebuildNotChanged.SetActive(false);

        Label_InventoryGuide.gameObject.SetActive(false);
        Label_CountAll.gameObject.SetActive(false);
        Label_CountNormal.gameObject.SetActive(false);
        Label_CountBattle.gameObject.SetActive(false);
        Label_CountGimmick.gameObject.SetActive(false);
        Label_Title.gameObject.SetActive(false);
        Obj_Title.gameObject.SetActive(false);
        Obj_BtnRemoveElimination.SetActive(false);

        Obj_BtnAddBuilding.gameObject.SetActive(false);
        Obj_BtnDelete.gameObject.SetActive(false);

        kViewPort = DragCamera.GetComponent<UIViewport>();
        Grid = Grid_Parent.GetComponent<UIGrid>();

        // Starts the idle clock for CheckUserInputTime.
        _startTime = Time.realtimeSinceStartup;
    }

    void LateUpdate()
    {
        // Touch handling and the selection visuals work only in the player's own town scene.
        if (!GlobalData.Instance.IsTownScene)
            return;

        if (!IsMoveLock)
        {
            Dispatcher.Update();
            Dispatcher.LateUpdate();
        }

        // Each frame the selection effect and both attack-area rings are kept under the selected
        // building. Their x and z follow the building, while the rings keep their own height.
        if (SelectedEffect != null && SelectedBuilding != null)
        {
            SelectedEffect.transform.position = SelectedBuilding.GetPosition();
            Vector3 v3 = TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.transform.position;
            TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.transform.position
                = new Vector3(SelectedBuilding.GetPosition().x, v3.y, SelectedBuilding.GetPosition().z);

            TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackAreaMin.transform.position
                = new Vector3(SelectedBuilding.GetPosition().x, v3.y, SelectedBuilding.GetPosition().z);
        }

    }


    public void CheckUserInputTime()
    {
        // No timeout is counted during the tutorial, outside the own or friend town scenes, or
        // while the fishing unit is not idle.
        if (GlobalData.Instance.IsTutorialPlaying)
            return;

        if (!GlobalData.Instance.IsTownScene && !GlobalData.Instance.IsFriendTownScene)
            return;

        if (ObjectManager.Instance.fishingUnitController.CurrentState != FishingUnitController.eState.FISHING_UNIT_IDLE)
            return;

        // Remaining time is the limit minus the realtime passed since the last touch. With a limit
        // of 20 and 25 seconds passed, it is -5 and the popup opens; OpenCallUserWindow runs its
        // work only once because of the server-warning flag it sets.
        NowRemainTime = UserInputWaitLimitSecond - (Time.realtimeSinceStartup - _startTime);
        if (NowRemainTime <= 0)
        {
            OpenCallUserWindow();
            IsCallUser = true;
        }
    }

    public void SetStartClickMoveButton(bool bFlag)
    {
        // A move started from a button: the next touch release is swallowed by OnTouchEnded, and
        // the list handlers ignore presses until then.
        mStartClickBuildingMove = bFlag;

        mIsFirstMoved = true;

        // Keeps the starting spot so MovedObstacle2 can recheck the obstacle grid against it when
        // the move is finished.
        if (SelectedBuilding != null)
            kStartPos = SelectedBuilding.GetPosition();
    }

    public void OpenUserKickWindow()
    {
        // The kick popup's back button calls GoodBye, so backing out quits the application.
        if (_UserCallWindowView != null)
        {
            _UserCallWindowView.SetUserKick();
            _UserCallWindowView.Open();

            // 종료팝업의 BackButton 강제 등록해준다.
            BackButtonManager.Instance.AddBackMessage(gameObject, "GoodBye", null);
        }
    }

    public void OpenCallUserWindow()
    {
        // Runs only once per warning: the server-warning flag is checked and then set, so a second
        // timeout or error popup cannot stack on top of this one.
        if (_UserCallWindowView != null
            && ObjectManager.Instance != null
            && !ObjectManager.Instance.IsServerWarnning())
        {
            ObjectManager.Instance.SetServerWarnning(true);
            // The disconnected callback is cleared before Shutdown, so this deliberate client-side
            // disconnect does not run whatever handler was registered for a lost connection.
            AsyncSocket.Instance.disconnected = null;
            AsyncSocket.Instance.mUseInternetAccessable = false;
            AsyncSocket.Instance.Shutdown(true, AsyncNetwork.DisconnectReason.Client_Disconnect);

            // Only one popup is shown at a time, so the background-time window is closed before
            // the timeout popup opens.
            CloseBackgroundTimeWindow();
            _UserCallWindowView.SetWaitTimeout();
            _UserCallWindowView.Open();
            if (GlobalData.Instance.IsTutorialPlaying)
                MainTutorial.Instance.PauseTutorial();

            TalkBoxManager.Instance.SetEnable(false);

            // GUI & Tutorial Popup 을 없앱니다.
            if (DefenceBattleBoard.Instance != null)
            {
                DefenceBattleBoard.Instance.Show(false);
                DefenceBattleBoard.Instance.CloseBattleResult();
            }

            // All building menus are closed and the town view returns to TownMenu behind the
            // popup.
            TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu();
            TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu);

            // 종료팝업의 BackButton 강제 등록해준다.
            BackButtonManager.Instance.AddBackMessage(gameObject, "IamHere", null);
        }
    }

    public void OpenAbnomaldataWindow()
    {
        // Same sequence as OpenCallUserWindow, but shows the abnormal-data message, and its back
        // button quits through GoodBye instead of reconnecting.
        if (_UserCallWindowView != null
            && ObjectManager.Instance != null
            && !ObjectManager.Instance.IsServerWarnning())
        {
            ObjectManager.Instance.SetServerWarnning(true);
            AsyncSocket.Instance.disconnected = null;
            AsyncSocket.Instance.mUseInternetAccessable = false;
            AsyncSocket.Instance.Shutdown(true, AsyncNetwork.DisconnectReason.Client_Disconnect);

            CloseBackgroundTimeWindow();
            _UserCallWindowView.SetAbnormalDataOut();
            _UserCallWindowView.Open();
            if (GlobalData.Instance.IsTutorialPlaying)
                MainTutorial.Instance.PauseTutorial();

            TalkBoxManager.Instance.SetEnable(false);

            // GUI & Tutorial Popup 을 없앱니다.
            if (DefenceBattleBoard.Instance != null)
            {
                DefenceBattleBoard.Instance.Show(false);
                DefenceBattleBoard.Instance.CloseBattleResult();
            }

            TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu();
            TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu);

            // 종료팝업의 BackButton 강제 등록해준다.
            BackButtonManager.Instance.AddBackMessage(gameObject, "GoodBye", null);
        }
    }

    public void CloseCallUserWindow()
    {
        if (_UserCallWindowView != null)
        {
            _UserCallWindowView.Close();
        }
    }

    public void OpenBackgroundTimeWindow()
    {
        // Opens only if no other server warning is already showing, then sets the flag, turns off
        // the internet-access check and shuts down the socket before showing its window.
        if (Obj_BackgroundTimeWindow != null
            && !ObjectManager.Instance.IsServerWarnning())
        {
            ObjectManager.Instance.SetServerWarnning(true);
            AsyncSocket.Instance.mUseInternetAccessable = false;
            AsyncSocket.Instance.Shutdown(true, AsyncNetwork.DisconnectReason.Client_Disconnect);

            // Closes the idle popup so the two windows never overlap.
            CloseCallUserWindow();
            Obj_BackgroundTimeWindow.SetActive(true);

            if (GlobalData.Instance.IsTutorialPlaying)
                MainTutorial.Instance.PauseTutorial();

            TalkBoxManager.Instance.SetEnable(false);
        }
    }

    public void CloseBackgroundTimeWindow()
    {
        if (Obj_BackgroundTimeWindow != null)
        {
            Obj_BackgroundTimeWindow.SetActive(false);
        }
    }

    public void GoodBye()
    {
        GlobalData.Instance.ScreenLog("GoodBye Call!!");
        SolriTroUtils.QuitApp();
    }

    public void IamHere()
    {
        // Keeps the server-warning flag set while the client tears down and reloads.
        if (ObjectManager.Instance != null)
        {
            ObjectManager.Instance.SetServerWarnning(true);
        }

        GlobalData.Instance.ScreenLog("IamHere Call!!");
        if (SolriTroSDKManager.Instance.IsEnableNFreeSession())
        {
        }

        // Resets the community and calculation flags, town scene state, residents and both socket
        // connections before loading the NewLogin level, so the player logs in again from a clean
        // state.
        GlobalData.Instance.IsReceiveCommunityPacket = false;
        GlobalData.Instance.IsBoobooCalculateStart = false;

        if (SceneChangeMaster.Instance != null)
        {
            SceneChangeMaster.Instance.InitTownScene();
        }

        if (TownMaster.Instance != null && TownMaster.Instance.TownMainView != null)
        {
            TownMaster.Instance.TownMainView.ClearResident();
        }

        if (TalkBoxManager.Instance != null)
        {
            TalkBoxManager.Instance.SetEnable(false);
        }

        AsyncSocket.Instance.ClearConnections();
        GuildSocket.Instance.ClearConnections();

        GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK);
        LevelLoadManager.LoadLevel("NewLogin");
    }

    public void UIOn()
    {
        // CheckNowActiveTown sets TownDeckType to the active deck first, so the SelectTown call
        // inside it returns at its first line. Entering the editor therefore always starts on the
        // active deck's live layout.
        CheckNowActiveTown();                                       // MyTown 덱 상태 체크
        SetRebuildModeOn(null);
        ShadowRenderer.Instance.ShowShadow(false);
        TownMaster.Instance.TownMainView.SetActiveResidents(false);
        // Total must be set before RestoreBuilding and Configure run, because the overlap tests
        // and counters behave differently in Individual mode.
        m_eRebuildType = RebuildType.Total;

        // A building left selected from normal town mode goes back to its recorded spot, or into
        // the inventory if that spot is blocked.
        if (SelectedBuilding != null)
            RestoreBuilding(SelectedBuilding);

        // 재배치 모드 시작시 GUI ON/OFF 체크
        if (HideObjectsWhenEditTotal != null)
        {
            for (int i = 0; i < HideObjectsWhenEditTotal.Length; ++i)
            {
                if (HideObjectsWhenEditTotal[i] != null)
                    HideObjectsWhenEditTotal[i].gameObject.SetActive(false);
            }
        }

        CloseOKCancelBtnMessageBox();

        #region 원본 좌표값 갱신
        // The edit session starts with no recorded origins and an empty inventory; origins are
        // recorded again as buildings are touched or pulled off the map.
        BuildingOriginPos.Clear();

        RemodelBuildings.Clear();
        #endregion

        SetSelectedBuilding(null);
        SelectedEffect.SetActive(false);

        // When editing the active deck, a draft of the current layout is written once if none
        // exists yet. TestTownMovingBuilding and LoadFromTempData later read this baseline.
        if (TownDeckType == UserDataManager.Instance.GetUserData().m_eBDDeckType)
        {
            string sTempFile = GetTempFile();
            if (!File.Exists(sTempFile) == true)
            {
                SaveToTempData(true);
            }
        }

        SetChangedDate(false);
        // With RemodelBuildings just cleared, Configure only destroys any old list items, and
        // ChangeTab then shows the empty list on the remembered tab.
        Configure();
        ChangeTab(m_eType);

        BuildModeBtnGroup.SetActive(false);
    }

    public void SetChangedDate(bool bChange)
    {
        Obj_RebuildChanged.SetActive(bChange);
        Obj_RebuildNotChanged.SetActive(!bChange);

        IsDeckChanged = bChange;
    }

    public void UIOff(bool IsRestore = true)
    {
        // Leaving the editor restores shadows and residents and sets Individual mode, so later
        // moves go straight to the server through MovedObstacle2.
        ShadowRenderer.Instance.ShowShadow(true);
        TownMaster.Instance.TownMainView.SetActiveResidents(true);
        m_eRebuildType = RebuildType.Individual;

        BuildModeBtnGroup.SetActive(true);

        kClickedView = null;

        kSelectedView = null;
        // The guide under the selected building is reset before SetSelectedBuilding(null). That
        // call still checks whether the previous selection sits on a free spot and may send it
        // back or into the inventory.
        if (SelectedBuilding != null)
            SelectedBuilding.ChangeBottomType(BuildingBottom.BottomType.Normal);

        SetSelectedBuilding(null);
        SelectedEffect.SetActive(false);

        BuildingOriginPos.Clear();

        RemodelBuildings.Clear();

        // Checkbox defaults for the next session: All tab checked, Redo checked (the next
        // clear-all pulls buildings off the map), select-target off.
        CheckBox_All.GetComponent<UICheckbox>().Set(true);
        CheckBox_Redo.GetComponent<UICheckbox>().Set(true);
        CheckBox_SelectTarget.GetComponent<UICheckbox>().Set(false);

        IsSelectTarget = false;
        IsRedo = false;

        // 재배치 모드 종료시 GUI ON/OFF 체크
        if (HideObjectsWhenEditTotal != null)
        {
            for (int i = 0; i < HideObjectsWhenEditTotal.Length; ++i)
            {
                if (HideObjectsWhenEditTotal[i] != null)
                    HideObjectsWhenEditTotal[i].gameObject.SetActive(true);
            }
        }

        Sprite_CountAll.gameObject.SetActive(false);
        for (int i=0; i < List_NotYetBuilding.Count; ++i)
            List_NotYetBuilding[i].SetActive(false);

        Sprite_CountNormal.gameObject.SetActive(false);
        Sprite_CountBattle.gameObject.SetActive(false);
        Sprite_CountGimmick.gameObject.SetActive(false);

        Label_CountAll.gameObject.SetActive(false);
        Label_CountNormal.gameObject.SetActive(false);
        Label_CountBattle.gameObject.SetActive(false);
        Label_CountGimmick.gameObject.SetActive(false);
        Label_Title.gameObject.SetActive(false);
        Obj_Title.gameObject.SetActive(false);

        Obj_BtnRemoveElimination.SetActive(false);

        Obj_BtnAddBuilding.gameObject.SetActive(false);
        Obj_BtnDelete.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        Instance = null;
    }

    // 현재 추가된 Total 건물 리스트에 대한 재설정
    void Configure(bool bIncludeInMap = true)
    {
        // Rebuilds the inventory list from scratch. Existing items are detached before Destroy
        // because Unity destroys objects only at the end of the frame, and the grid must not keep
        // laying them out until then.
        for (int i = 0; i < AllItemList.Count; ++i)
        {
            AllItemList[i].gameObject.transform.parent = null;
            GameObject.Destroy(AllItemList[i].gameObject);
        }

        ShowingItemList.Clear();
        HidingItemList.Clear();
        AllItemList.Clear();

        // One list item per TableIndex. For example, three buildings sharing a TableIndex and one
        // other building give two items labelled "*3" and "*1". Every building handled here is
        // deactivated, because a building in the inventory is not on the map. With bIncludeInMap
        // false, buildings still active on the map are skipped.
        for (int i = 0; i < RemodelBuildings.Count; ++i)
        {
            DefaultBuilding kBuilding = RemodelBuildings[i];
            if (kBuilding.gameObject.activeSelf && !bIncludeInMap)
                continue;
            RebuildBuildingListItemView kItem = (AllItemList.Find(x => ((RebuildBuildingListItemView)x).TableIndex == kBuilding.TableIndex));

            if (kItem == null)
            {
                // A new item gets a copy of the building model on the GUI layer, turned to the
                // shared list angle and kept at its own scale.
                var obj = Instantiate(Prefab_BuildingItem) as GameObject;
                kItem = obj.GetComponent<RebuildBuildingListItemView>();

                // 상점에 표현되어질 3D Game Object Instantiate
                var Object3D = BuildingManager.Instance.InstantiateBuildingForUI(kBuilding.TableIndex);
                Vector3 kScale = Object3D.transform.localScale;

                NGUITools.SetLayer(Object3D, LayerMask.NameToLayer("GUI"));
                Object3D.transform.parent = kItem.Object3D_Parent;
                Object3D.transform.localPosition = new Vector3(0f, 0f, 0f);
                Object3D.transform.localEulerAngles = TownMaster.Instance.BuildingUIAngleTypeB; // 각도 변경
                Object3D.transform.localScale = kScale;

                kBuilding.SetActive(false);
                kItem.TableIndex = kBuilding.TableIndex;
                kItem.DragCamera.draggableCamera = DragCamera;

                #region UIEventListener 제거
                // Each UIButtonMessage on the item now targets this controller, so the item's
                // press, release and click messages arrive at this controller's handlers.
                UIButtonMessage[] meslist = kItem.GetComponents<UIButtonMessage>();

                if (meslist != null)
                {
                    for (int j = 0; j < meslist.Length; ++j)
                    {
                        meslist[j].target = gameObject;
                    }
                }
                #endregion

                kItem.Obj_Building.Add(kBuilding);
                // The level badge shows only for a level above 0; otherwise it is hidden and its
                // label emptied.
                if (kBuilding.GetBuildingInfo().BuildingLevel > 0)
                {
                    kItem.Spr_Lv.gameObject.SetActive(true);
                    kItem.Label_Level.text = kBuilding.GetBuildingInfo().BuildingLevel.ToString();
                }
                else
                {
                    kItem.Spr_Lv.gameObject.SetActive(false);
                    kItem.Label_Level.text = string.Empty;
                }

                kItem.Label_Name.text = TableManager.GetBuildingNameForTableIndex(kBuilding.TableIndex);
                kItem.Label_Count.text = "*" + kItem.Obj_Building.Count.ToString();
                kItem.gameObject.SetActive(false);
                // Sharing Grid_Parent as the NGUI radio root lets only one list item be checked at
                // a time. Items start inactive under NotUsed_Parent until ChangeTab moves them
                // into the grid.
                kItem.GetComponent<UICheckbox>().radioButtonRoot = Grid_Parent;
                obj.name = kBuilding.TableIndex.ToString();
                obj.transform.parent = NotUsed_Parent;

                // 이후 연출에 의해 갱신되는 나의 Grid에 묻어있을 수 있는 Panel 삭제
                if (obj.GetComponent<UIPanel>() != null)
                {
                    GameObject.Destroy(obj.GetComponent<UIPanel>());
                }

                AllItemList.Add(kItem);
            }
            else
            {
                // An existing item just gains the building once, so a duplicate entry in
                // RemodelBuildings does not raise the count.
                kBuilding.SetActive(false);
                if (!kItem.Obj_Building.Contains(kBuilding))
                    kItem.Obj_Building.Add(kBuilding);
                kItem.Label_Count.text = "*" + kItem.Obj_Building.Count.ToString();
            }
        }
    }

    void ChangeTab(TabType eType)
    {
        m_eType = eType;

        // The drag camera is reset, then the grid is laid out before and after the items are
        // reparented.
        TownMaster.Instance.InitDragCamera(ref DragCamera);

        Grid_Parent.GetComponent<UIGrid>().repositionNow = true;
        Grid_Parent.GetComponent<UIGrid>().Reposition();

        // Items whose buildings have all been placed are destroyed. Looping backwards keeps
        // RemoveAt from skipping the item after a removed one.
        for (int i = AllItemList.Count - 1; i >= 0; --i)
        {
            if (AllItemList[i].Obj_Building.Count <= 0)
            {
                Destroy(AllItemList[i].gameObject);
                AllItemList.RemoveAt(i);
            }
        }

        // Each tab sorts items by the category of their first building; all buildings in one item
        // share a TableIndex. Matching items go under Grid_Parent at unit scale and are shown, the
        // rest go under NotUsed_Parent and are hidden. The category groups are the same ones
        // UpdateBuildingCount uses.
        if (eType == TabType.Tab_All)
        {
            for (int i = AllItemList.Count - 1; i >= 0; --i)
            {
                AllItemList[i].gameObject.transform.parent = Grid_Parent;
                AllItemList[i].gameObject.transform.localScale = Vector3.one;
                AllItemList[i].gameObject.SetActive(true);
            }
        }
        else if (eType == TabType.Tab_Normal)
        {
            for (int i = AllItemList.Count - 1; i >= 0; --i)
            {
                if (AllItemList[i].Obj_Building[0].Category == WD_Define.BUILDING_CATEGORY.BC_MAIN ||
                    AllItemList[i].Obj_Building[0].Category == WD_Define.BUILDING_CATEGORY.BC_RESOURCE ||
                    AllItemList[i].Obj_Building[0].Category == WD_Define.BUILDING_CATEGORY.BC_NORMAL ||
                    AllItemList[i].Obj_Building[0].Category == WD_Define.BUILDING_CATEGORY.BC_SHOP ||
                    AllItemList[i].Obj_Building[0].Category == WD_Define.BUILDING_CATEGORY.BC_PRODUCT ||
                    AllItemList[i].Obj_Building[0].Category == WD_Define.BUILDING_CATEGORY.BC_TRAINING)
                {
                    AllItemList[i].gameObject.transform.parent = Grid_Parent;
                    AllItemList[i].gameObject.transform.localScale = Vector3.one;
                    AllItemList[i].gameObject.SetActive(true);
                }
                else
                {
                    AllItemList[i].gameObject.transform.parent = NotUsed_Parent;
                    AllItemList[i].gameObject.SetActive(false);
                }
            }
        }
        else if (eType == TabType.Tab_Battle)
        {
            for (int i = AllItemList.Count - 1; i >= 0; --i)
            {
                if (AllItemList[i].Obj_Building[0].Category != WD_Define.BUILDING_CATEGORY.BC_BATTLE)
                {
                    AllItemList[i].gameObject.transform.parent = NotUsed_Parent;
                    AllItemList[i].gameObject.SetActive(false);
                }
                else
                {
                    AllItemList[i].gameObject.transform.parent = Grid_Parent;
                    AllItemList[i].gameObject.transform.localScale = Vector3.one;
                    AllItemList[i].gameObject.SetActive(true);
                }
            }
        }
        else if (eType == TabType.Tab_Gimmick)
        {
            for (int i = AllItemList.Count - 1; i >= 0; --i)
            {
                if (AllItemList[i].Obj_Building[0].Category != WD_Define.BUILDING_CATEGORY.BC_DURABILITY &&
                    AllItemList[i].Obj_Building[0].Category != WD_Define.BUILDING_CATEGORY.BC_ONEOFF &&
                    AllItemList[i].Obj_Building[0].Category != WD_Define.BUILDING_CATEGORY.BC_SPIKE)
                {
                    AllItemList[i].gameObject.transform.parent = NotUsed_Parent;
                    AllItemList[i].gameObject.SetActive(false);
                }
                else
                {
                    AllItemList[i].gameObject.transform.parent = Grid_Parent;
                    AllItemList[i].gameObject.transform.localScale = Vector3.one;
                    AllItemList[i].gameObject.SetActive(true);
                }
            }
        }
        else
        {
            for (int i = AllItemList.Count - 1; i >= 0; --i)
            {
                if (AllItemList[i].Obj_Building[0].Category != WD_Define.BUILDING_CATEGORY.BC_DECO)
                {
                    AllItemList[i].gameObject.transform.parent = NotUsed_Parent;
                    AllItemList[i].gameObject.SetActive(false);
                }
                else
                {
                    AllItemList[i].gameObject.transform.parent = Grid_Parent;
                    AllItemList[i].gameObject.transform.localScale = Vector3.one;
                    AllItemList[i].gameObject.SetActive(true);
                }
            }
        }

        Grid_Parent.GetComponent<UIGrid>().repositionNow = true;
        Grid_Parent.GetComponent<UIGrid>().Reposition();
    }

    #region 건물 건설 모드: 되돌리기 버튼 클릭시 호출
    void OnClick_Restore(GameObject kObject)
    {
        // Puts the layout back as it was (server positions for the active deck, the draft for
        // another deck) and then leaves the editor.
        RestoreToOrigin();

        TownMaster.Instance.TownMainView.ReBuildModeEnd();
        UIOff(false);
    }

    void OnCallbackSaveCancel()
    {
        // Discards all edits: the layout is restored, then the active deck's stored positions are
        // applied again to every obstacle-group child. A deck value outside the three decks leaves
        // the restored positions as they are.
        ClearTempData();  // 임시 파일 삭제
        RestoreToOrigin();

        switch (UserDataManager.Instance.GetUserData().m_eBDDeckType)
        {
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_1:
                ChangeBuildingPosByType(WD_Define.BUILDING_DECK_TYPE.BD_DECK_1);
                break;
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_2:
                ChangeBuildingPosByType(WD_Define.BUILDING_DECK_TYPE.BD_DECK_2);
                break;
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_3:
                ChangeBuildingPosByType(WD_Define.BUILDING_DECK_TYPE.BD_DECK_3);
                break;
        }

        // The obstacle grid is rebuilt before leaving so it matches the restored positions.
        TileLayerHelper.Instance.ReloadObstacles(true, true);
        TownMaster.Instance.TownMainView.ReBuildModeEnd();
        UIOff(false);
    }
    #endregion

    void OnClick_RebuildEnd(GameObject kObject)
    {
        // With unsaved changes, ExitNow is the OK callback and CloseOKCancelBtnMessageBox the
        // cancel callback. The back button is registered to cancel the box.
        if (IsDeckChanged)  // 재배치 완료를 클릭하여 건물모드를 종료하려 할 때, 수정된 데이터가 있다면 물어본다.
        {
            TownMaster.Instance.OnOKCancelBtnMessageBox(TableManager.GetETCString(350003130), TableManager.GetETCString(350003129), ExitNow, CloseOKCancelBtnMessageBox);
            BackButtonManager.Instance.AddBackMessage(TownMaster.Instance.Obj_This, "CloseOKCancelBtnMessageBox");
            return;
        }

        // With no changes the edit is discarded; OnCallbackSaveCancel already ends the mode before
        // the ending call with the clicked object below.
        OnCallbackSaveCancel();

        TownMaster.Instance.TownMainView.ReBuildModeEnd(kObject);
        BackButtonManager.Instance.CleanArrayList();
    }

    public void ExitNow()
    {
        // Confirmed exit from the unsaved-changes box: discards edits the same way as a click on
        // finish with no changes.
        OnCallbackSaveCancel();

        TownMaster.Instance.TownMainView.ReBuildModeEnd(TownMaster.Instance.Obj_This);
        BackButtonManager.Instance.CleanArrayList();
    }

    public void CloseOKCancelBtnMessageBox()
    {
        TownMaster.Instance.OffOKCancelBtnMessageBox();

        // After a refused deck switch, the checkbox goes back to the deck still being edited.
        DeckSlotSelect(TownDeckType);
    }

    void OnClickTempSave()
    {
        // The draft must be written before RestoreToOrigin, because SaveToTempData reads the live
        // building positions that the restore overwrites.
        SaveToTempData();
        RestoreToOrigin();

        TileLayerHelper.Instance.ReloadObstacles(true, true);
        TownMaster.Instance.TownMainView.ReBuildModeEnd();
        UIOff(false);

        // After leaving, the active deck's stored layout is shown again in the town.
        switch (UserDataManager.Instance.GetUserData().m_eBDDeckType)
        {
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_1:
                ChangeBuildingPosByType(WD_Define.BUILDING_DECK_TYPE.BD_DECK_1);
                break;
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_2:
                ChangeBuildingPosByType(WD_Define.BUILDING_DECK_TYPE.BD_DECK_2);
                break;
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_3:
                ChangeBuildingPosByType(WD_Define.BUILDING_DECK_TYPE.BD_DECK_3);
                break;
        }
    }

    void OnClickTempQuit()
    {
        TownMaster.Instance.TownMainView.ReBuildModeEnd();
    }

    #region 건물 배치 수정중 나가기 버튼 선택 처리   
    void ClearTempData()
    {
    }

    string GetTempFile()
    {
        // One draft file per user DB key and per deck name under the temporary cache path, so each
        // deck keeps its own draft.
        return Application.temporaryCachePath + "/RebuildTemp_"
            + UserDataManager.Instance.GetUserDBKey() + "_"
            + TownDeckType.ToString() + ".txt";
    }

    void SaveToTempData(bool IsNoNotice = false)
    {
        // Unless called silently, a draft is written only while the town is in REMODELING mode.
        if (IsNoNotice == false && TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.REMODELING)
            return;

        // A building being dragged is first put back or sent to the inventory, so an invalid spot
        // is never saved.
        if (SelectedBuilding != null)
            RestoreBuilding(SelectedBuilding);

        string sTempFile = GetTempFile();

        // One line per active, non-elimination building as DBKey,IsMirror,x,z. For example
        // 1024,False,12.5,-3 holds key 1024, not mirrored, at x 12.5 and z -3. Buildings in the
        // inventory are inactive and left out, so a later load puts them back into the inventory.
        List<string> kList = new List<string>();
        for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
        {
            DefaultBuilding building = EntityMaster.Instance.UpdateBuildings[i];

            if (building == null)
                continue;

            if (building.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
                continue;

            if (building.gameObject.activeSelf == false)
                continue;

            Vector3 kPos = building.GetPosition();
            // Invariant culture keeps the decimal point a dot; a comma from another locale would
            // break the comma split in the readers.
            kList.Add(building.DBKey + "," + building.IsMirror + "," + kPos.x.ToString(CultureInfo.InvariantCulture) + "," + kPos.z.ToString(CultureInfo.InvariantCulture));
        }

        // WriteAllLines replaces the whole file each time.
        File.WriteAllLines(sTempFile, kList.ToArray());

        if (IsNoNotice == false)
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350003133));

        // After saving, the draft counts as unchanged, and Redo is reset so the next clear-all
        // pulls buildings off the map again.
        SetChangedDate(false);

        CheckBox_Redo.Set(true);
        IsRedo = false;
    }

    bool LoadFromTempData()
    {
        bool IsMirrored = false;

        // Origins are rebuilt from this load, so RestoreBuilding returns buildings to the loaded
        // draft positions.
        BuildingOriginPos.Clear();

        string sTempFile = GetTempFile();
        // With no draft, every non-elimination building starts in the inventory at its current
        // position, and the method returns false.
        if (File.Exists(sTempFile) == false)
        {
            for (int j = 0; j < EntityMaster.Instance.UpdateEntities.size; ++j)
            {
                DefaultBuilding building = EntityMaster.Instance.UpdateEntities[j] as DefaultBuilding;

                if (building == null)
                    continue;
                if (building.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
                    continue;

                if (BuildingOriginPos.ContainsKey(building) == true)
                    continue;

                building.SetActive(false);
                RemodelBuildings.Add(building);
                BuildingOriginPos.Add(building, building.GetPosition());
            }

            Configure();
            CheckBox_All.Set(true);
            ChangeTab(TabType.Tab_All);

            ShowBuildingButton(null);

            UpdateBuildingCount();

            SetChangedDate(false);
            return false;
        }
        // Each line needs the four comma-separated fields written by SaveToTempData; Convert
        // throws on a missing or malformed field.
        string[] kLine = File.ReadAllLines(sTempFile);
        if (kLine == null) return false;

        for (int i = 0; i < kLine.Length; ++i)
        {
            string[] kData = kLine[i].Split(',');

            // Only x and z come from the file; the height is always the fixed 0.02 set here.
            Vector3 kPos = new Vector3(0f, 0.02f, 0f);
            long nKey = Convert.ToInt64(kData[0]);
            bool bMirror = Convert.ToBoolean(kData[1]);
            kPos.x = (float)Convert.ToDouble(kData[2], CultureInfo.InvariantCulture);
            kPos.z = (float)Convert.ToDouble(kData[3], CultureInfo.InvariantCulture);

            // Lines whose key matches no current building are skipped.
            DefaultBuilding kCurrent = EntityMaster.Instance.GetEntityByDBKey(nKey) as DefaultBuilding;

            if (kCurrent == null)
                continue;

            // The mirror is applied before the position, so CheckMirrorRotate turns the building
            // first.
            kCurrent.IsMirror = bMirror;
            kCurrent.CheckMirrorRotate();
            kCurrent.SetPosition(kPos);

            if (IsEliminationCheckTest)
            {
                kCurrent.SetActive(true);
                kCurrent.FromRebuildView = false;
                BuildingOriginPos.Add(kCurrent, kCurrent.GetPosition());
            }
            else
            {
                // A saved spot that now overlaps an elimination building is refused, and that
                // building goes into the inventory instead.
                if (IsEnableToPlaceBuildingOnlyElimination(kCurrent))
                {
                    kCurrent.SetActive(true);
                    kCurrent.FromRebuildView = false;
                    BuildingOriginPos.Add(kCurrent, kCurrent.GetPosition());
                }
                else
                {
                    kCurrent.SetActive(false);

                    if (RemodelBuildings.Contains(kCurrent) == false)
                        RemodelBuildings.Add(kCurrent);
                }
            }
        }

        // Any building missing from the draft also goes into the inventory, so a building added
        // after the draft was written is not left on the map unchecked.
        for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; ++i)
        {
            DefaultBuilding building = EntityMaster.Instance.UpdateEntities[i] as DefaultBuilding;

            if (building == null)
                continue;
            if (building.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
                continue;

            if (BuildingOriginPos.ContainsKey(building) == true)
                continue;

            building.SetActive(false);

            if (RemodelBuildings.Contains(building) == false)
                RemodelBuildings.Add(building);

            BuildingOriginPos.Add(building, building.GetPosition());
        }

        // The list, tab, buttons and counters are rebuilt from the new inventory, then the
        // obstacle grid is reloaded for the loaded layout.
        Configure();

        CheckBox_All.Set(true);
        ChangeTab(TabType.Tab_All);
        ShowBuildingButton(null);
        UpdateBuildingCount();

        if (IsMirrored)
            SetChangedDate(true);
        else
            SetChangedDate(false);

        TileLayerHelper.Instance.ReloadObstacles(false, true);

        return true;
    }

    bool IsExistMovedBuilding()
    {
        // For the active deck, a change means any non-elimination building whose x or z differs
        // exactly from its stored server position, or any building still in the inventory. This
        // branch also updates the changed indicator itself.
        if (TownDeckType == UserDataManager.Instance.GetUserData().m_eBDDeckType)
        {
            WD_Struct.BuildingMoveList movelist = new WD_Struct.BuildingMoveList();

            for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; ++i)
            {
                DefaultBuilding building = EntityMaster.Instance.UpdateEntities[i] as DefaultBuilding;

                if (building == null)
                    continue;
                if (building.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
                    continue;

                BuildingInfo kInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(building.DBKey);
                if (kInfo == null)
                    continue;

                // Both coordinates must match exactly for the building to count as unmoved; the
                // server's y field holds the world z.
                if (kInfo.m_stPos.m_fPosX == building.GetPosition().x)
                    if (kInfo.m_stPos.m_fPosY == building.GetPosition().z)
                        continue;

                WD_Struct.BuildingMoveData info = new WD_Struct.BuildingMoveData();
                info.m_nBDIdentity = building.DBKey;
                TileLayerHelper.Instance.MakeNetPos(building.GetPosition(), ref info.m_kPos);

                SetChangedDate(true);
                return true;
            }

            if (RemodelBuildings.Count > 0)
            {
                SetChangedDate(true);
                return true;
            }

            SetChangedDate(false);
            return false;
        }
        else
            return TestTownMovingBuilding();
    }

    bool TestTownMovingBuilding()
    {
        string sTempFile = GetTempFile();

        // With no draft or no lines to compare, every layout counts as changed.
        if (File.Exists(sTempFile) == false)
        {
            return true;
        }

        string[] kLine = File.ReadAllLines(sTempFile);

        if (kLine == null)
        {
            return true;
        }

        // Buildings are matched to the draft by DBKey. A building absent from the draft is never
        // compared, while the first listed building that sits anywhere but its drafted x and z
        // returns true.
        List<BuildingInfo> TempBuildings = new List<BuildingInfo>();

        for (int i = 0; i < kLine.Length; ++i)
        {
            string[] kData = kLine[i].Split(',');

            Vector3 kPos = new Vector3(0f, 0.02f, 0f);
            long nKey = Convert.ToInt64(kData[0]);
            bool bMirror = Convert.ToBoolean(kData[1]);
            kPos.x = (float)Convert.ToDouble(kData[2], CultureInfo.InvariantCulture);
            kPos.z = (float)Convert.ToDouble(kData[3], CultureInfo.InvariantCulture);

            BuildingInfo kBuilding = new BuildingInfo();
            kBuilding.m_nBuildingDBKey = nKey;
            kBuilding.m_stPos.m_fPosX = kPos.x;
            kBuilding.m_stPos.m_fPosY = kPos.z;

            TempBuildings.Add(kBuilding);
        }

        for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; ++i)
        {
            DefaultBuilding building = EntityMaster.Instance.UpdateEntities[i] as DefaultBuilding;

            if (building == null)
                continue;
            if (building.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
                continue;

            for (int z=0; z < TempBuildings.Count; ++z)
            {
                if (building.DBKey == TempBuildings[z].m_nBuildingDBKey)
                {
                    if (building.GetPosition().x == TempBuildings[z].m_stPos.m_fPosX)
                    {
                        if (building.GetPosition().z == TempBuildings[z].m_stPos.m_fPosY)
                        {
                            continue;
                        }
                    }

                    return true;
                }
            }
        }

        // A nonempty inventory also counts as a change and turns the indicator on; the false
        // result leaves the indicator to the caller.
        if (RemodelBuildings.Count > 0)
        {
            SetChangedDate(true);
            return true;
        }

        return false;
    }
    #endregion

    #region Listeners
    void OnClick_SelectTarget(GameObject kObject)
    {
        //Success: 자동 건물 획득모드
        IsSelectTarget = !IsSelectTarget;
    }
    #endregion

    public bool IsActive()
    {
        return this.gameObject.activeSelf;
    }

    void OnClick_ClearAll(GameObject kObject)
    {
        // The first press pulls every non-elimination building into the inventory, recording each
        // origin only if none exists; Configure then deactivates them all. The next press puts the
        // layout back with RestoreToOrigin and rebuilds the now empty list.
        if (IsRedo == false)
        {
            // 전체리스트 저장
            RemodelBuildings.Clear();
            for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; ++i)
            {
                DefaultBuilding building = EntityMaster.Instance.UpdateEntities[i] as DefaultBuilding;

                if (building == null)
                    continue;
                if (building.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
                    continue;

                building.FromRebuildView = false;
                if (RemodelBuildings.Contains(building) == false)
                    RemodelBuildings.Add(building);

                if (BuildingOriginPos.ContainsKey(building) == false)
                {
                    BuildingOriginPos.Add(building, building.GetPosition());
                }
            }

            Configure();
            CheckBox_All.Set(true);
            ChangeTab(TabType.Tab_All);

            ShowBuildingButton(null);
            IsRedo = true;
        }
        else
        {
            RestoreToOrigin();

            Configure();
            ChangeTab(TabType.Tab_All);

            IsRedo = false;
        }

        // Clearing the selection after either branch keeps a building that was just deactivated
        // from staying selected.
        SelectedEffect.SetActive(false);
        SetSelectedBuilding(null);

        TileLayerHelper.Instance.ReloadObstacles(false, true);
        TownMaster.Instance.TownMainView._GamePlayViewController.OffTowerAttackArea();
        UpdateBuildingCount();
    }

    public void Restore()
    {
        // Unlike RestoreToOrigin, this puts buildings back at their recorded edit-session
        // positions rather than the server data, then forgets all records.
        foreach (KeyValuePair<DefaultBuilding, Vector3> item in BuildingOriginPos)
        {
            item.Key.SetPosition(item.Value);
            item.Key.SetActive(true);
        }

        BuildingOriginPos.Clear();
        RemodelBuildings.Clear();
        SelectedEffect.SetActive(false);
        TownMaster.Instance.TownMainView._GamePlayViewController.OffTowerAttackArea();
    }

    public void RestoreToOrigin()
    {
        // Only buildings with a recorded origin are reset, each to its stored server position and
        // mirror with its current height kept. Another deck reloads its draft after clearing the
        // inventory.
        if (TownDeckType == UserDataManager.Instance.GetUserData().m_eBDDeckType)
        {
            foreach (KeyValuePair<DefaultBuilding, Vector3> item in BuildingOriginPos)
            {
                if (item.Key == null)
                    continue;

                Vector3 v3 = item.Key.GetPosition();
                BuildingInfo kInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(item.Key.DBKey);
                if (kInfo == null)
                    continue;

                item.Key.SetPosition(new Vector3(kInfo.m_stPos.m_fPosX, item.Key.transform.position.y, kInfo.m_stPos.m_fPosY));
                item.Key.MirrorType = kInfo.m_eMirror;
                item.Key.CheckMirrorRotate();
                item.Key.SetActive(true);
            }

            RemodelBuildings.Clear();
        }
        else
        {
            InitDeckState();
            LoadFromTempData();

            IsRedo = false;
        }
    }

    public void RestoreBuilding(DefaultBuilding kBuilding)
    {
        // Returns one building to its recorded origin. If that spot is now blocked by another
        // active building, the building goes into the inventory instead, while the current
        // selection is kept. A building with no recorded origin stays where it is.
        NowExistBadPosBuilding = false;

        if (kBuilding == null || TileLayerHelper.Instance == null || TownMaster.Instance == null)
            return;

        // The position before restoring is kept, so the obstacle grid can be rechecked at the spot
        // the building is leaving.
        Vector3 v3 = kBuilding.GetPosition();

        // 이전의 건물위치를 가져와서 그 위치로 셋팅해준다.
        Vector3 kOriginPos = Vector3.zero;
        foreach (KeyValuePair<DefaultBuilding, Vector3> item in BuildingOriginPos)
        {
            if (item.Key == kBuilding)
            {
                kOriginPos = item.Value;

                if (!IsEnableToPlaceBuildingPos(kBuilding, kOriginPos))
                {
                    AddBuilding(kBuilding, true);
                    return;
                }
                else
                    kBuilding.SetPosition(kOriginPos);
            }
        }

        kBuilding.FromRebuildView = false;
        if (SelectedEffect != null)
        {
            SelectedEffect.gameObject.SetActive(false);
        }

        if (TownMaster.Instance.TownMainView._GamePlayViewController != null)
        {
            TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu();
        }

        // 장애물에 다시 체크
        if (TileLayerHelper.Instance != null)
        {
            TileLayerHelper.Instance.Recheck(null, v3, kBuilding.Size);
            TileLayerHelper.Instance.ReloadObstacle(kBuilding, Vector3.zero);
        }

        if (kBuilding != null)
            kBuilding.IsEnableToPlace = true;

        // The guide under the building shows Normal on a free spot and Disable otherwise.
        bool bShowGuideArrow = IsEnableToPlaceBuilding(kBuilding);

        // 그 변경된 장애물에 건물이 배치가 되어 있을 수 있으므로.. 장애물은 배치하는 것보다 건물을 먼저 배치해서는 안된다.
        if (kBuilding != null)
            kBuilding.ChangeBottomType(bShowGuideArrow ? BuildingBottom.BottomType.Normal : BuildingBottom.BottomType.Disable);

        // Cleared directly rather than through SetSelectedBuilding, which itself calls this method
        // for an invalid previous selection.
        if (SelectedBuilding == kBuilding)
            SelectedBuilding = null;

        if (TownMaster.Instance != null)
            TownMaster.Instance.OnBuildingIcons();
    }

    public void UpdateBuildingCount()
    {
        // Counters exist only in the Total editor.
        if (m_eRebuildType == RebuildType.Individual)
            return;

        // Inventory counts by the same category groups as the tabs; deco buildings count only
        // toward all. For example, two battle buildings and one shop give all 3, battle 2, normal
        // 1, gimmick 0, so the gimmick badge hides. The deck badge for the edited deck shows 3.
        int all = RemodelBuildings.Count;
        int battle = 0;
        int normal = 0;
        int gimmiek = 0;

        for (int i = 0; i < RemodelBuildings.Count; ++i)
        {
            DefaultBuilding kBuilding = RemodelBuildings[i];

            if (kBuilding == null) continue;

            if (kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_MAIN ||
                kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_RESOURCE ||
                kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_NORMAL ||
                kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_SHOP ||
                kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_PRODUCT ||
                kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_TRAINING)
                normal++;
            else if (kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_DURABILITY ||
                kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_SPIKE ||
                kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_ONEOFF)
                gimmiek++;
            else if (kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_BATTLE)
                battle++;
        }

        // A badge is shown only for a nonzero count. When the inventory is empty, every deck badge
        // is hidden.
        Sprite_CountAll.gameObject.SetActive((all != 0) ? true : false);
        if (all > 0)
        {
            if (TownDeckType == WD_Define.BUILDING_DECK_TYPE.BD_DECK_1)
            {
                List_NotYetBuilding[0].SetActive(true);
                List_NotYetBuilding_UILabel[0].text = all.ToString();
            }
            else if (TownDeckType == WD_Define.BUILDING_DECK_TYPE.BD_DECK_2)
            {
                List_NotYetBuilding[1].SetActive(true);
                List_NotYetBuilding_UILabel[1].text = all.ToString();
            }
            else if (TownDeckType == WD_Define.BUILDING_DECK_TYPE.BD_DECK_3)
            {
                List_NotYetBuilding[2].SetActive(true);
                List_NotYetBuilding_UILabel[2].text = all.ToString();
            }
        }
        else
        {
            for (int i = 0; i < List_NotYetBuilding.Count; ++i)
                List_NotYetBuilding[i].SetActive(false);
        }


        Label_CountAll.gameObject.SetActive((all != 0) ? true : false);
        Label_CountAll.text = all.ToString();

        Sprite_CountNormal.gameObject.SetActive((normal != 0) ? true : false);
        Label_CountNormal.gameObject.SetActive((normal != 0) ? true : false);
        Label_CountNormal.text = normal.ToString();

        Sprite_CountBattle.gameObject.SetActive((battle != 0) ? true : false);
        Label_CountBattle.gameObject.SetActive((battle != 0) ? true : false);
        Label_CountBattle.text = battle.ToString();

        Sprite_CountGimmick.gameObject.SetActive((gimmiek != 0) ? true : false);
        Label_CountGimmick.gameObject.SetActive((gimmiek != 0) ? true : false);
        Label_CountGimmick.text = gimmiek.ToString();

        // The save guide text shows only while buildings are still in the inventory.
        Label_InventoryGuide.gameObject.SetActive((all > 0) ? true : false);

        // The counters change whenever the inventory changes, so the changed indicator is
        // recomputed as well.
        SetChangedDate(IsExistMovedBuilding());
    }

    private bool IsExistRemainBuildingInMap(DefaultBuilding kSelBuilding = null)
    {
        // True if any active non-elimination building other than the one given is still on the
        // map. Callers use this to switch the Redo checkbox.
        for (int i = 0; i < EntityMaster.Instance.UpdateBuildings.size; ++i)
        {
            DefaultBuilding building = EntityMaster.Instance.UpdateBuildings[i];
            if (building != null && building != kSelBuilding && building.gameObject.activeSelf == true &&
                building.Category != WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
            {
                return true;
            }
        }

        return false;
    }

    #region 건물 다시 배치 리스트에 첨가
    public void AddBuilding(DefaultBuilding kBuilding, bool bIgnoreSelectBuilding = false)
    {
        // Sends a building into the inventory. A building already there is ignored. Its origin is
        // recorded only if missing, so the first known spot is kept.
        if (RemodelBuildings.Contains(kBuilding) == true)
            return;

        // A bIgnoreSelectBuilding value of true is passed from RestoreBuilding, which is itself
        // called while the selection is being changed.
        if (bIgnoreSelectBuilding == false)
            SetSelectedBuilding(null);

        SelectedEffect.SetActive(false);
        TownMaster.Instance.TownMainView._GamePlayViewController.OffTowerAttackArea();

        if (RemodelBuildings.Contains(kBuilding) == false)
            RemodelBuildings.Add(kBuilding);

        if (BuildingOriginPos.ContainsKey(kBuilding) == false)
            BuildingOriginPos.Add(kBuilding, kBuilding.GetPosition());

        // Configure deactivates the building and adds it to its item, and ChangeTab keeps the
        // current tab.
        Configure();
        ChangeTab(m_eType);

        // Once no other building remains on the map, Redo flips so the next clear-all restores
        // instead of clearing.
        if (IsExistRemainBuildingInMap(kBuilding) == false)
        {
            CheckBox_Redo.Set(false);
            IsRedo = true;
        }

        UpdateBuildingCount();
    }
    #endregion

    void OnClick_All(GameObject kObject)
    {
        ChangeTab(TabType.Tab_All);
    }
    void OnClick_Battle(GameObject kObject)
    {
        ChangeTab(TabType.Tab_Battle);
    }
    void OnClick_Normal(GameObject kObject)
    {
        ChangeTab(TabType.Tab_Normal);
    }
    void OnClick_Gimmcik(GameObject kObject)
    {
        ChangeTab(TabType.Tab_Gimmick);
    }
    void OnClick_RemoveElimination(GameObject kObject)
    {
        // Removal acts on the selected building, which OnTouchEnded sets when an idle elimination
        // building is tapped.
        if (SelectedBuilding == null)
            return;

        TownMaster.Instance.TownMainView.DoDestroyBuilding(SelectedBuilding);
        Obj_BtnRemoveElimination.SetActive(false);
    }

    void OnClick_AddBuilding(GameObject kObject)
    {
        if (SelectedBuilding == null)
            return;

        if (SelectedBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
            return;

        AddBuilding(SelectedBuilding);
    }

    void OnClick_Delete(GameObject kObject)
    {
        if (SelectedBuilding == null)
            return;

        // A building already being deleted is not destroyed a second time, but the selection is
        // cleared either way.
        if (SelectedBuilding.BuildingState != WD_Define.BUILDING_STATE.BS_DELETE)
            TownMaster.Instance.TownMainView.DoDestroyBuilding(SelectedBuilding);

        SetSelectedBuilding(null);
    }

    #region Press(Drag&Drop) 이벤트
    void OnPressBuildingItem(GameObject kObject)
    {
        // Ignored while a button-driven move is in progress.
        if (mStartClickBuildingMove)
            return;

        SelectedEffect.SetActive(false);
        TownMaster.Instance.TownMainView._GamePlayViewController.OffTowerAttackArea();

        // Before a new drag starts, a current selection left on a blocked spot goes into the
        // inventory.
        if (SelectedBuilding != null)
            if (!IsEnableToPlaceBuilding(SelectedBuilding))
            {
                AddBuilding(SelectedBuilding);
                SelectedBuilding = null;
            }

        // Panning is turned off so the drag moves the building instead of the map.
        LandCamera.Instance.Panable = false;

        if (SelectedBuilding != null)
            SelectedBuilding.ChangeBottomType(BuildingBottom.BottomType.Normal);

        // The item's first building becomes both BeganBuilding and the selection, without effect
        // or menu. It is still inactive and reaches the map only in OnTouchMoved.
        kSelectedView = kObject.GetComponent<RebuildBuildingListItemView>();
        BeganBuilding = kSelectedView.Obj_Building[0];
        SetSelectedBuilding(kSelectedView.Obj_Building[0], false, false);
    }
    void OnReleaseBuildingItem(GameObject kObject)
    {
        if (mStartClickBuildingMove)
            return;

        // A release on the same item that was pressed keeps the pressed item, so the drag from the
        // list can continue. Any other release clears the pressed item and the began building.
        if (SelectedBuilding != null)
        {
            SelectedBuilding.ChangeBottomType(BuildingBottom.BottomType.Normal);

            if (kSelectedView != null && kSelectedView.gameObject == kObject)
                return;
        }
        else
            SetSelectedBuilding(null);

        kSelectedView = null;
        BeganBuilding = null;
    }
    #endregion 

    void OnClickBuildingItem(GameObject kObject)
    {
        // A tap without drag only remembers the item. OnTouchEnded places its building at the next
        // ground tap.
        IsExistRebuildEvent = false;

        kClickedView = kObject.GetComponent<RebuildBuildingListItemView>();
        ClickedBuilding = kClickedView.Obj_Building[0];
        SetSelectedBuilding(null, false, false);

        if (IsSelectTarget)
        {
            CheckBox_SelectTarget.Set(false);
            IsSelectTarget = false;
        }
    }
    //Success: 배치된 건물 잡기
    private bool GetTouchBuilding(Vector3 kPos, ref DefaultBuilding kBuilding)
    {
        // Hits are ranked: the selected building first, then the building under the touch start,
        // then any other. When several other buildings are hit, the last one in the hit array
        // wins. The chosen building's position is stored as the build controller's BeginPos.
        if (IsOnGUI())
            return false;

        Ray cameraRay = TownMaster.Instance.TownMainView._GamePlayViewController.MainCamera.TargetCamera.ScreenPointToRay(kPos);

        int mask = ~(1 << LayerMask.NameToLayer("Camera") |
            LayerMask.NameToLayer("CameraMovable"));
        var hits = Physics.RaycastAll(cameraRay, 5000.0f, mask);

        if (hits == null)
            return false;

        DefaultBuilding SelectedBuilding1 = null;
        DefaultBuilding BeganBuilding1 = null;
        DefaultBuilding Found1 = null;

        for (int i = 0; i < hits.Length; ++i)
        {
            if (hits[i].transform.tag == "Building")
            {
                DefaultBuilding other = hits[i].transform.GetComponent<DefaultBuilding>();

                if (other != null)
                {
                    if (SelectedBuilding != null &&
                        SelectedBuilding == other)
                    {
                        SelectedBuilding1 = other;
                    }
                    else if (BeganBuilding != null && BeganBuilding == other)
                    {
                        BeganBuilding1 = other;
                    }
                    else
                    {
                        Found1 = other;
                    }
                }
            }
        }

        if (SelectedBuilding1 != null) kBuilding = SelectedBuilding1;
        else if (BeganBuilding1 != null) kBuilding = BeganBuilding1;
        else kBuilding = Found1;

        if (kBuilding != null)
            TownMaster.Instance._BuildController.BeginPos = kBuilding.GetPosition();

        return (kBuilding != null);
    }

    public void OffSelectBuildingCircle()
    {
        if (Instance != null)
            Instance.RebuildCommandBar.SetActive(false);
    }

    #region 터치 이벤트
    private bool IsOnGUI()
    {
        // Counts as GUI input if the touch began over NGUI or a widget is hovered now.
        if ((beginPhaseUI == true) || (UICamera.hoveredObject != null))
            return true;

        return false;
    }

    void OnTouchBegan(Vector3 pos)
    {
        // Gestures with two or more fingers are left to the camera.
        if (GameCore.TouchDispatcher.GetMaxTouchCount() >= 2)
            return;

        bBuildingMove = false;

        // Each new touch restarts the idle clock.
        _startTime = Time.realtimeSinceStartup;

        if (UICamera.hoveredObject != null)
            beginPhaseUI = true;
        else
            beginPhaseUI = false;


        // 툴팁이 켜있으면 끕니다.
        if(TownMaster.Instance.TownMainView.Ctrl_Tooltip.background.alpha > 0.0f)
        {
            NewSkillTooltipController.HideTooltip();

            if( BackButtonManager.Instance != null )
            {
                BackButtonManager.Instance.DeleteTargetMessage("OffTooltipItem");
                BackButtonManager.Instance.DeleteTargetMessage("OnEventLongTouch_Off");
            }
        }

        if (TownMaster.Instance.IsLobbyViewing)
            return;

        if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
            return;

        if (!GlobalData.Instance.IsTownScene)
            return;

        if (UICamera.hoveredObject != null)
            return;

        UnityEngine.RaycastHit hit;
        Ray cameraRay;

        int hitLayer = ~(1 << (LayerMask.NameToLayer("Camera") | LayerMask.NameToLayer("CameraMovable")));

        cameraRay = TownMaster.Instance.TownMainView._GamePlayViewController.MainCamera.TargetCamera.ScreenPointToRay(Input.mousePosition);
        if (!Physics.Raycast(cameraRay, out hit, 5000.0f, hitLayer))
            return;

        // Tapping a resource icon only closes the building menus.
        if (hit.transform.tag == "ResourceIcon")
        {
            TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu();

            return;
        }

        if (null != UICamera.hoveredObject)
        {
            BeganAtUI = true;
            return;
        }
        else
            BeganAtUI = false;

        // A new gesture: origin updates, the list-drag flag and the building under the finger all
        // start over.
        IsFirstMoved = false;
        bMadeBuildingFromView = false; // 이미 만들어졌는지 확인
        GetTouchBuilding(pos, ref BeganBuilding);

        // Touching a map building unchecks any pressed list item, so the gesture acts on the map
        // building and not on the list.
        if (BeganBuilding != null)
        {
            if (kSelectedView != null)
            {
                UICheckbox kCheck = kSelectedView.GetComponent<UICheckbox>();
                if (kCheck != null)
                    kCheck.Set(false);
            }
            kClickedView = null;
            kSelectedView = null;
        }

        if (!LandCamera.Instance.IsControllable)
        {
            BeganBuilding = null;
            return;
        }

        // Panning is off only when the touch starts on the already selected building. Dragging it
        // moves it, while dragging anywhere else pans.
        if ((BeganBuilding == SelectedBuilding) && (SelectedBuilding != null))
            LandCamera.Instance.Panable = false;
        else
            LandCamera.Instance.Panable = true;

        if (BeganBuilding != null)
            if (BeganBuilding.AudioClip_SelectSound != null)
                if (!bBuildingMove)
                    SoundEffectModule.PlayEffect(BeganBuilding.AudioClip_SelectSound, 0f);

        // Starts the long-press timer used by OnTouchPressed.
        TouchBeganTime = Time.time;

        if (Time.timeScale > 1.0f)
            EntityMaster.Instance.ChangeTimeScale(1.0f);
    }

    // 첨사용 Reset용
    public void OnTouchMoved(Vector3 pos)
    {
        // Blocked in the lobby, when the camera is not controllable, in tutorial steps that forbid
        // moving, and for multi-touch.
        if (TownMaster.Instance.IsLobbyViewing)
            return;

        if (!LandCamera.Instance.IsControllable)
            return;

        if (GlobalData.Instance.IsTutorialPlaying)
            if (!MainTutorial.Instance.IsEnableToMoveBuilding)
                return;

        if (GameCore.TouchDispatcher.GetMaxTouchCount() >= 2)
            return;

        // A button-driven move raycasts against BuildingMovable; a normal drag raycasts against
        // the Buildable ground and ignores hovered NGUI widgets.
        LayerMask hitLayer = LayerMask.NameToLayer("BuildingMovable");

        if (mStartClickBuildingMove)
        {
            if (IsOnGUI())
                return;
        }
        else
        {
            // GUI조작중이면 넘엊다.
            if (null != UICamera.hoveredObject)
                return;

            hitLayer = LayerMask.NameToLayer("Buildable");
        }


        // 건물 등록 & 기술 탐색 & 정복전 전투 등은 건물 강제 이동 금함.
        if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
            return;

        if (Camera.main == null)
            return;

        if (!GlobalData.Instance.IsTownScene)
            return;

        UnityEngine.RaycastHit hit;
        UnityEngine.Ray ray;

        LayerMask mask = (1 << (int)hitLayer);

        ray = TownMaster.Instance.TownMainView._GamePlayViewController.MainCamera.TargetCamera.ScreenPointToRay(pos);

        // Only ground points inside the main camera's pixel area are used.
        if (Physics.Raycast(ray, out hit, 10000.0f, mask))
        {
            if (!Camera.main.pixelRect.Contains(pos))
                return;

            // Panning is held off while dragging the selection or a list item.
            if ((SelectedBuilding == BeganBuilding && SelectedBuilding != null)
                || (kSelectedView != null || kClickedView != null))
            {
                LandCamera.Instance.Panable = false;
            }

            Vector3 v3 = hit.point;

            // The hit point is snapped to the grid, and GetBuildablePos adjusts it to a position
            // valid for the building's size.
            v3 = TileLayerHelper.Instance.WorldNormalize(v3);
            // Moves happen only when the selected building is also the one the touch started on.
            // Elimination buildings never move.
            if (SelectedBuilding != null && SelectedBuilding == BeganBuilding
                && SelectedBuilding.Category != WD_Define.BUILDING_CATEGORY.BC_ELIMINATION
            )
            {
                v3 = TileLayerHelper.Instance.GetBuildablePos(v3, SelectedBuilding.Size);
                IsExistRebuildEvent = true;
                if (IsSelectTarget)
                {
                    CheckBox_SelectTarget.Set(false);
                    IsSelectTarget = false;
                }

                // 건물위치 갱신
                // 1. 건물의 맨처음 위치
                Vector3 v3Origin = SelectedBuilding.transform.position;

                // The attack-area rings follow the new spot and keep their own height.
                Vector3 v3AT = TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.transform.position;
                TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.transform.position
                    = new Vector3(v3.x, v3AT.y, v3.z);

                TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackAreaMin.transform.position
                    = new Vector3(v3.x, v3AT.y, v3.z);

                // 가이드에 현재 건물이 내려오는 위치를 보여준다.
                // 가이드 라인을 보여준다.
                bool IsMoved = false;
                // Only a change in x or z counts as a move; it hides the building icons and marks
                // bBuildingMove for OnTouchEnded.
                if (SelectedBuilding.transform.position.x != v3.x ||
                    SelectedBuilding.transform.position.z != v3.z)
                {
                    IsMoved = true;
                    bBuildingMove = true;

                    if (TownMaster.Instance != null)
                        TownMaster.Instance.OffBuildingIcons();
                }

                TileLayerHelper.Instance.ShowDisableArea(true, -1f);

                // 건물 이동
                SelectedBuilding.SetPosition(new Vector3(v3.x, SelectedBuilding.transform.position.y, v3.z));

                SelectedEffect.GetComponent<BuildGuidePanelController>().SettingPanelSize(SelectedBuilding.Size, SelectedBuilding.Size);
                SelectedEffect.transform.position = new Vector3(SelectedBuilding.transform.position.x, SelectedEffect.transform.position.y, SelectedBuilding.transform.position.z);

                // Placement is tested after the move. A blocked spot shows the Disable guide,
                // closes menus and draws the building on top so it stays visible.
                bool bEnableToPlace = IsEnableToPlaceBuilding(SelectedBuilding);

                // Only on the first real move of a touch can the origin be updated.
                if (IsMoved == true)
                    CheckFirstMoveBuilding(SelectedBuilding, v3Origin, bEnableToPlace);

                if (SelectedBuilding.gameObject.activeSelf == false)
                {
                    SelectedBuilding.SetActive(true);
                }

                if (bEnableToPlace == true)
                {
                    SelectedBuilding.ChangeBottomType(BuildingBottom.BottomType.Enable);
                    SelectedBuilding.ChangeLayerToNormal();
                }
                else
                {
                    SelectedBuilding.ChangeBottomType(BuildingBottom.BottomType.Disable);
                    TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(false, false, false, false);
                    SelectedBuilding.ChangeLayerToAlwaysTop();
                }

                SelectedBuilding.IsEnableToPlace = bEnableToPlace;

                // 목록에서 건물을 생성한 경우 건물 게임 오브젝트를 생성(리스트에는 이미 있으니까 그냥 넘어간다)
                if (kSelectedView != null && bMadeBuildingFromView == false)
                {
                    // 건물 생성
                    BeganBuilding = SelectedBuilding;
                    // First move of a building dragged from the list. FromRebuildView marks it, so
                    // if it is dropped on a blocked spot SetSelectedBuilding sends it back into
                    // the inventory instead of restoring it.
                    SelectedBuilding.FromRebuildView = true;
                    bMadeBuildingFromView = true;
                    SelectedEffect.GetComponent<BuildGuidePanelController>().SettingPanelSize(SelectedBuilding.Size, SelectedBuilding.Size);
                    SelectedEffect.transform.position = new Vector3(SelectedBuilding.transform.position.x, SelectedEffect.transform.position.y, SelectedBuilding.transform.position.z);
                    SetSelectedBuilding(SelectedBuilding);

                    BeganBuilding = SelectedBuilding;

                    v3AT = TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.transform.position;
                    TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.transform.position
                        = new Vector3(SelectedBuilding.GetPosition().x, v3AT.y, SelectedBuilding.GetPosition().z);

                    TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackAreaMin.transform.position
                        = new Vector3(SelectedBuilding.GetPosition().x, v3AT.y, SelectedBuilding.GetPosition().z);

                    SelectedEffect.SetActive(true);

                    // 건물 리스트 갱신
                    DefaultBuilding kTemp = kSelectedView.Obj_Building[0];
                    // The building leaves its list item and the inventory.
                    kSelectedView.Obj_Building.RemoveAt(0);

                    if (RemodelBuildings.Contains(kTemp))
                    {
                        RemodelBuildings.Remove(kTemp);

                        TownMaster.Instance.InitDragCamera(ref DragCamera);
                    }

                    // Redo follows whether other buildings remain on the map.
                    if (IsExistRemainBuildingInMap() == true)
                    {
                        CheckBox_Redo.Set(true);
                        IsRedo = false;
                    }
                    else
                    {
                        CheckBox_Redo.Set(false);
                        IsRedo = true;
                    }

                    // An item that runs out of buildings is destroyed and the grid laid out again;
                    // otherwise only its count label changes.
                    if (kSelectedView.Obj_Building.Count == 0)
                    {
                        AllItemList.Remove(kSelectedView);
                        GameObject.Destroy(kSelectedView.gameObject);

                        Grid_Parent.GetComponent<UIGrid>().repositionNow = true;
                        Grid_Parent.GetComponent<UIGrid>().Reposition();

                        if (RemodelBuildings.Contains(SelectedBuilding))
                            RemodelBuildings.Remove(SelectedBuilding);
                    }
                    else
                        kSelectedView.Label_Count.text = "*" + kSelectedView.Obj_Building.Count.ToString();

                    // Counters and the changed indicator are refreshed before the selection is
                    // confirmed.
                    UpdateBuildingCount();

                    SetSelectedBuilding(kTemp);     // 예외처리 제외
                    kSelectedView = null;
                }
            }
        }
    }

    public void MovedObstacle2(Vector3 pos, bool bNormalize = false)
    {
        // 건물 등록 & 기술 탐색 & 정복전 전투 등은 건물 강제 이동 금함.
        if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
            return;

        // Moves the selection by an offset, for button-driven moves. For example, a building at
        // (10,0,4) with offset (2,0,0) targets (12,0,4) before GetBuildablePos adjusts it. With
        // bNormalize the target is also snapped to the grid.
        if (SelectedBuilding == null)
            return;

        if (SelectedBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
            return;

        bool bEnableToPlace = false;
        Vector3 v3 = SelectedBuilding.GetPosition() + pos;

        if (bNormalize == true)
            v3 = TileLayerHelper.Instance.WorldNormalize(v3);

        // Nothing is moved or retested when the target equals the current position.
        if (SelectedBuilding.GetPosition() != v3)
        {
            v3 = TileLayerHelper.Instance.GetBuildablePos(v3, SelectedBuilding.Size);
            SelectedBuilding.SetPosition(v3);
            SelectedEffect.transform.position = SelectedBuilding.GetPosition();
            SelectedEffect.SetActive(true);

            Vector3 v3AT = TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.transform.position;
            TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.transform.position
                = SelectedBuilding.GetPosition();

            TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackAreaMin.transform.position
                = SelectedBuilding.GetPosition();

            bEnableToPlace = IsEnableToPlaceBuilding(SelectedBuilding);

            // A normalized (finished) move shows Normal on a free spot, while a move in progress
            // shows Enable.
            if (bNormalize == true)
                SelectedBuilding.ChangeBottomType(bEnableToPlace ? BuildingBottom.BottomType.Normal : BuildingBottom.BottomType.Disable);
            else
                SelectedBuilding.ChangeBottomType(bEnableToPlace ? BuildingBottom.BottomType.Enable : BuildingBottom.BottomType.Disable);

            SelectedBuilding.IsEnableToPlace = bEnableToPlace;

            if (!bEnableToPlace)
            {
                TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(false, false, false, false);
                SelectedBuilding.ChangeLayerToAlwaysTop();
            }
            else
                SelectedBuilding.ChangeLayerToNormal();

            TileLayerHelper.Instance.ShowDisableArea(true, -1f);
        }

        // A finished move rechecks the obstacle grid against kStartPos. A free spot is then sent
        // to the server in Individual mode, or only refreshes the changed indicator in the editor.
        if (SelectedBuilding != null && bNormalize == true)
        {
            TileLayerHelper.Instance.RecheckObstacle(SelectedBuilding, kStartPos);
            if (bNormalize == true && bEnableToPlace == true && BuildController.Instance != null)
            {
                //------ 배치용...
                if (m_eRebuildType == RebuildType.Individual)
                    BuildController.Instance.ReqSendMoveBuilding(SelectedBuilding);

                //------ 재배치용...
                else
                    SetChangedDate(IsExistMovedBuilding());
            }

            // Cleared so the next button-driven move records a fresh start.
            kStartPos = Vector3.zero;
        }
    }

    void OnTouchPressed(Vector3 pos)
    {
        if (TownMaster.Instance.IsLobbyViewing)
            return;

        if (!LandCamera.Instance.IsControllable)
            return;

        if (IsOnGUI())
            return;

        if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
            return;

        if (!GlobalData.Instance.IsTownScene)
            return;

        if (GameCore.TouchDispatcher.GetMaxTouchCount() >= 2)
            return;
        // Panning cancels the long press.
        if (TownMaster.Instance.TownMainView._GamePlayViewController.MainCamera.IsPanMoved())
        {
            TouchBeganTime = 0f;
            return;
        }

        // A hold over 0.5 seconds while an elimination building is selected counts as a long
        // press. For example, began at 3.0 and pressed at 3.6 gives 0.6. In select-target mode,
        // the building now under the finger is sent into the inventory.
        if ((TouchBeganTime > 0.0f) && (Time.time - TouchBeganTime > 0.5f) && SelectedBuilding != null && SelectedBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
        {
            DefaultBuilding kBuilding = null;
            GetTouchBuilding(pos, ref kBuilding);
            if (kBuilding != null)
            {
                IsExistRebuildEvent = true;
                if (IsSelectTarget)
                {
                    AddBuilding(kBuilding);

                    BeganBuilding = null;
                }
            }
        }
    }
    #endregion

    #region SelectedEffect.Mirror 처리 (90도끼리 뒤집어져 놓여졌을때의 처리)

    void SetRebuildModeOn(DefaultBuilding kBuilding)
    {
        // The command bar follows the given building, but not for elimination buildings or during
        // tutorials.
        bool bActive = (kBuilding != null ? true : false);
        if (kBuilding != null && kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
            bActive = false;

        if (GlobalData.Instance.IsTutorialPlaying == false)
            RebuildCommandBar.SetActive(bActive);
        else
            RebuildCommandBar.SetActive(false);

        if (bActive)
        {
            FollowTarget kFollow = RebuildCommandBar.GetComponent<FollowTarget>();

            kFollow.TargetTransform = kBuilding.transform;
        }
    }

    private void CheckFirstMoveBuilding(DefaultBuilding kBuilding, Vector3 kPos, bool bEnableToPlace)
    {
        // On the first real move of a touch, a building now off its server spot and on a free spot
        // gets its origin replaced by kPos, the spot it had before this move. Buildings without a
        // recorded origin are skipped.
        if (kBuilding == null)
            return;

        if (IsFirstMoved)
            return;

        BuildingInfo kInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(kBuilding.DBKey);
        if (kInfo != null)
        {
            if (kInfo.m_stPos.m_fPosX != kBuilding.GetPosition().x ||
                kInfo.m_stPos.m_fPosY != kBuilding.GetPosition().z)
            {
                if (bEnableToPlace == true)
                {
                    if (BuildingOriginPos.ContainsKey(kBuilding))
                        BuildingOriginPos[kBuilding] = kPos;
                }
                IsFirstMoved = true;
            }
        }
    }

    private void ShowPlacementArea(DefaultBuilding kBuilding)
    {
        if (kBuilding == null)
            return;

        // If the building differs from its server data in x, z or mirror, its obstacle is reloaded
        // from its recorded origin, or from zero when none exists.
        BuildingInfo kInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(kBuilding.DBKey);
        if (kInfo != null)
        {
            if (kInfo.m_stPos.m_fPosX != kBuilding.GetPosition().x ||
                kInfo.m_stPos.m_fPosY != kBuilding.GetPosition().z ||
                kInfo.m_eMirror != kBuilding.MirrorType)
            {
                Vector3 v3 = Vector3.zero;
                if (BuildingOriginPos.ContainsKey(kBuilding))
                    v3 = BuildingOriginPos[kBuilding];

                TileLayerHelper.Instance.ReloadObstacle(kBuilding, v3);
            }
        }
    }
    #endregion

    public void PlayBuildingMoveEndSound()
    {
        if (AudioClip_BuildingMoveEnd != null)
        {
            SoundEffectModule.PlayEffect(AudioClip_BuildingMoveEnd, 0f);
        }
    }

    public void PlayBuildingMoveEndSoundDisable()
    {
        if (TownMaster.Instance == null)
            return;
        // The refused-drop sound plays only in the TownMenu view.
        if (TownMaster.Instance.TownMainView.NowViewType != TownMainViewController.ViewType.TownMenu)
            return;

        if (AudioClip_BuildingMoveEndDisable != null)
        {
            SoundEffectModule.PlayEffect(AudioClip_BuildingMoveEndDisable, 0f);
        }
    }

    void OnTouchEnded(Vector3 pos)
    {
        // Consumes the one-shot cancel and ignores this release.
        if (IsTouchEndCancel == true)
        {
            IsTouchEndCancel = false;
            return;
        }

        // Ends a button-driven move; that release does nothing else.
        if (mStartClickBuildingMove)
        {
            mStartClickBuildingMove = false;
            return;
        }

        if (TownMaster.Instance.IsLobbyViewing)
            return;

        if (!GlobalData.Instance.IsTownScene)
            return;

        if (GameCore.TouchDispatcher.GetMaxTouchCount() >= 2)
            return;

        if (GlobalData.Instance.IsTutorialPlaying)
            if (!MainTutorial.Instance.IsEnableToSelectBuilding)
                return;

        // Releasing over GUI puts a building left on a blocked spot back at its origin.
        if (IsOnGUI())
        {
            Instance.RestoreMovingBuilding();
        }

        TouchBeganTime = 0f;

        // The list-drag flag is copied for this release and reset for the next touch.
        bool bFromRebuildView = bMadeBuildingFromView;
        bMadeBuildingFromView = false;

        // 건물 등록 & 기술 탐색 & 정복전 전투 등은 건물 강제 이동 금함.
        if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD)
            return;

        LandCamera.Instance.Panable = true;

        // Placement of the selection is tested once and reused below.
        bool bEnableToPlaceBuilding = false;
        if (SelectedBuilding != null)
            bEnableToPlaceBuilding = IsEnableToPlaceBuilding(SelectedBuilding);

        // With no list item clicked, a release over GUI finishes the selection: menu outside
        // REMODELING, changed indicator, and the drop sound matching the guide. With a clicked
        // item and a hovered widget, the menu may open and the release ends.
        if (null == kClickedView)
        {
            if (IsOnGUI())
            {
                if (SelectedBuilding != null)
                {
                    if (bEnableToPlaceBuilding && TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.REMODELING)
                        TownMaster.Instance.TownMainView._GamePlayViewController.OnMenuBuildingType(SelectedBuilding.transform);

                    SetChangedDate(IsExistMovedBuilding());

                    if (SelectedBuilding.GetBottomType() == BuildingBottom.BottomType.Enable)
                        PlayBuildingMoveEndSound();
                    else
                        PlayBuildingMoveEndSoundDisable();
                }

                if (TownMaster.Instance != null)
                    TownMaster.Instance.OnBuildingIcons();

                return;
            }
        }
        else if (null != UICamera.hoveredObject)
        {
            if (bEnableToPlaceBuilding && SelectedBuilding != null && TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.REMODELING)
                TownMaster.Instance.TownMainView._GamePlayViewController.OnMenuBuildingType(SelectedBuilding.transform);
            return;
        }

        DefaultBuilding kTouchBuilding = null;
        bool bFound = GetTouchBuilding(pos, ref kTouchBuilding);
        if (bFound == true && BeganBuilding != kTouchBuilding)          // TouchEnded의 첫번째 건물이 TouchBegan에 갱신된 건물이랑 다를경우 리턴
            return;


        if (!LandCamera.Instance.IsControllable)            
            return;

        // Tapping empty ground outside the editor, without panning, hides the blocked-area
        // overlay.
        if (kTouchBuilding == null && TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.REMODELING && LandCamera.Instance.PanMoved == false)
        {
            TileLayerHelper.Instance.ShowDisableArea(false, 0f);
        }

        if (kTouchBuilding == null && SelectedBuilding == null)
            TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(false, false, false, false);

        // Releasing on the building the touch started on takes the map-building path below.
        if (kTouchBuilding == BeganBuilding && BeganBuilding != null)
            bFromRebuildView = true;

        // A plain tap that neither began on a building nor dragged from the list clears the
        // selection and its rings.
        if (null == kClickedView && !LandCamera.Instance.IsPanMoved() && (bFromRebuildView == false))
        {
            // NGUI 아닌 곳 터치 처리
            SelectedEffect.SetActive(false);
            SetSelectedBuilding(null);          // 선택한 건물 없으므로 null.

            TownMaster.Instance.TownMainView._GamePlayViewController.OffTowerAttackArea();
            TownMaster.Instance.TownMainView._GamePlayViewController.OffBuildingInfoIcon();

            LandCamera.Instance.Panable = true;

            if (GlobalData.Instance.IsTutorialPlaying)
                MainTutorial.Instance.OnClickSelectBuilding(null);

            return;
        }

        UnityEngine.LayerMask hitLayer;
        UnityEngine.RaycastHit hit;
        UnityEngine.Ray ray;

        hitLayer = (1 << UnityEngine.LayerMask.NameToLayer("Buildable"));

        ray = TownMaster.Instance.TownMainView._GamePlayViewController.MainCamera.TargetCamera.ScreenPointToRay(pos);

        // If the release misses the ground but a building was touched at the start, that building
        // is used, so a drag ending off the ground still ends on it.
        if (!Physics.Raycast(ray, out hit, 10000.0f, hitLayer)
            && BeganBuilding != null)
        {
            bFromRebuildView = true;
            kTouchBuilding = BeganBuilding;
        }

        bool bBuildingMoveCheck = bBuildingMove;

        // Map-building path: the drag and drop sound are finished first, then the building is
        // selected, sent to the inventory, or treated as an elimination building.
        if (kTouchBuilding != null && bFromRebuildView == true)
        {
            if (bBuildingMove == true)
            {
                bBuildingMove = false;
                bBuildingMoveCheck = true;

                // 건설창
                if (TownMaster.Instance != null)
                    TownMaster.Instance.OnBuildingIcons();

                if (bEnableToPlaceBuilding)
                    PlayBuildingMoveEndSound();
                else
                    PlayBuildingMoveEndSoundDisable();
            }

            IsExistRebuildEvent = true;
            if (kClickedView != null)
            {
                kClickedView.GetComponent<UICheckbox>().Set(false);
                kTouchBuilding.FromRebuildView = true;
            }

            kClickedView = null;
            ClickedBuilding = null;

            bool bEliminationSkip = false;
            // In the editor an elimination building is not selected; if idle, it shows its removal
            // button and cost instead.
            if (kTouchBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION && m_eRebuildType == RebuildType.Total)
                bEliminationSkip = true;

            if (bEliminationSkip == false)
            {
                if (IsSelectTarget)   // 자동모드일 경우
                {
                    AddBuilding(kTouchBuilding);
                }
                else
                {
                    // A pan during the gesture cancels the selection.
                    if (TownMaster.Instance._BuildController.CameraController.IsPanMoved())
                        return;

                    if (m_eRebuildType == RebuildType.Total)
                        kTouchBuilding.OnSelectedBuilding();

                    bool bShowBuildMenu = true;
                    if (kTouchBuilding.Category != WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
                    {
                        // On a free spot, the current position becomes the building's new origin.
                        // If an origin already existed, ShowPlacementArea first reloads the
                        // obstacle from the old origin. On a blocked spot the building shows the
                        // Disable guide and menus close.
                        if (IsEnableToPlaceBuilding(kTouchBuilding) == true)
                        {
                            if (BuildingOriginPos.ContainsKey(kTouchBuilding) == false)
                            {
                                BuildingOriginPos.Add(kTouchBuilding, kTouchBuilding.GetPosition());
                            }
                            else
                            {
                                ShowPlacementArea(kTouchBuilding);
                                BuildingOriginPos[kTouchBuilding] = kTouchBuilding.GetPosition();
                            }

                            kTouchBuilding.ChangeBottomType(BuildingBottom.BottomType.Normal);
                            kTouchBuilding.FromRebuildView = false;
                            // The building menu is held back in REMODELING and after a drag.
                            if (TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.REMODELING && bBuildingMoveCheck == false)
                                TownMaster.Instance.TownMainView._GamePlayViewController.OnMenuBuildingType(kTouchBuilding.transform);

                            SetChangedDate(IsExistMovedBuilding());
                        }
                        else
                        {
                            kTouchBuilding.ChangeBottomType(BuildingBottom.BottomType.Disable);
                            TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(false, false, false, false);
                        }
                    }
                    else
                        bShowBuildMenu = false;

                    // Elimination buildings are selected without the building menu.
                    SetSelectedBuilding(kTouchBuilding, bShowBuildMenu);
                    TownMaster.Instance.TownMainView._GamePlayViewController.DetectBuilding(kTouchBuilding.gameObject);
                    TownMaster.Instance.TownMainView.MainBuilder.SetSelectBuilding(kTouchBuilding.gameObject, pos);
                }
            }
            else if (kTouchBuilding != null && kTouchBuilding.BuildingState == WD_Define.BUILDING_STATE.BS_IDLE)
            {
                Obj_BtnAddBuilding.gameObject.SetActive(false);
                Obj_BtnDelete.gameObject.SetActive(false);
                Obj_BtnRemoveElimination.SetActive(true);

                // Assigned directly so the removal buttons act on this building without the
                // selection checks.
                SelectedBuilding = kTouchBuilding;

                if (Obj_RemoveElimination_NeedGold != null && Obj_RemoveElimination_NeedMana != null)
                {
                    // The gold cost is shown unless the table gives -1 for it; otherwise the
                    // mana-stone cost is shown if that is not -1. A zero cost shows "0". The label
                    // turns red when the player holds less than the cost, for example 300 gold
                    // against a 500 cost.
                    if (TableManager.GetBuildingInfo(kTouchBuilding.TableIndex).Elimination_Gold != -1)
                    {
                        Obj_RemoveElimination_NeedGold.SetActive(true);
                        Obj_RemoveElimination_NeedMana.SetActive(false);
                        if (TableManager.GetBuildingInfo(kTouchBuilding.TableIndex).Elimination_Gold > 0)
                        {
                            Label_RemoveElimination_NeedGold.text = "-" + TownMaster.Instance.NumberFormatConverter(TableManager.GetBuildingInfo(kTouchBuilding.TableIndex).Elimination_Gold);
                        }
                        else
                        {
                            Label_RemoveElimination_NeedGold.text = "0";
                        }

                        if (UserDataManager.Instance.GetGold() >= (TableManager.GetBuildingInfo(kTouchBuilding.TableIndex).Elimination_Gold))
                        {
                            Label_RemoveElimination_NeedGold.color = new Color32(246, 191, 40, 255);
                        }
                        else
                        {
                            Label_RemoveElimination_NeedGold.color = Color.red;
                        }
                    }
                    else if (TableManager.GetBuildingInfo(kTouchBuilding.TableIndex).Elimination_ManaStone != -1)
                    {
                        Obj_RemoveElimination_NeedMana.SetActive(true);
                        Obj_RemoveElimination_NeedGold.SetActive(false);
                        if (TableManager.GetBuildingInfo(kTouchBuilding.TableIndex).Elimination_ManaStone > 0)
                        {
                            Label_RemoveElimination_NeedMana.text = "-" + TownMaster.Instance.NumberFormatConverter(TableManager.GetBuildingInfo(kTouchBuilding.TableIndex).Elimination_ManaStone);
                        }
                        else
                        {
                            Label_RemoveElimination_NeedMana.text = "0";
                        }

                        if (UserDataManager.Instance.GetManaStone() >= (TableManager.GetBuildingInfo(kTouchBuilding.TableIndex).Elimination_ManaStone))
                        {
                            Label_RemoveElimination_NeedMana.color = new Color32(246, 191, 40, 255);
                        }
                        else
                        {
                            Label_RemoveElimination_NeedMana.color = Color.red;
                        }
                    }
                }
            }
        }
        else if (false == IsExistRebuildEvent && null != kClickedView && !TownMaster.Instance.TownMainView._GamePlayViewController.MainCamera.IsPanMoved()) // 리스트 클릭(선택)시 건물 생성
        {
            //Success: Building Drag
            if (IsSelectTarget)
            {
                // Placing a clicked list item's building: select-target mode is switched off
                // first.
                CheckBox_SelectTarget.Set(false);
                IsSelectTarget = false;
            }
            hitLayer = (1 << UnityEngine.LayerMask.NameToLayer("Buildable"));

            ray = TownMaster.Instance.TownMainView._GamePlayViewController.MainCamera.TargetCamera.ScreenPointToRay(pos);

            if (Physics.Raycast(ray, out hit, 10000.0f, hitLayer))
            {
                // 건물 생성
                Vector3 v3 = hit.point;
                v3 = TileLayerHelper.Instance.WorldNormalize(v3);
                DefaultBuilding Found = null;
                // Placement happens only when no building is found at the tapped spot; otherwise
                // the click is dropped and the item unchecked.
                if (GetTouchBuilding(v3, ref Found) == false)
                {
                    // The building is moved to the adjusted spot while still inactive and is
                    // activated only if that spot is free. A blocked spot plays the refused sound
                    // and leaves the building in the inventory.
                    v3 = TileLayerHelper.Instance.GetBuildablePos(v3, ClickedBuilding.Size);

                    ClickedBuilding.SetPosition(new Vector3(v3.x, ClickedBuilding.GetPosition().y, v3.z));
                    if (IsEnableToPlaceBuilding(ClickedBuilding))
                    {
                        ClickedBuilding.SetActive(true);

                        SelectedEffect.GetComponent<BuildGuidePanelController>().SettingPanelSize(ClickedBuilding.Size, ClickedBuilding.Size);
                        SelectedEffect.transform.position = new Vector3(ClickedBuilding.transform.position.x, SelectedEffect.transform.position.y, ClickedBuilding.transform.position.z);
                        SelectedEffect.SetActive(true);

                        Vector3 v3AT = TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.transform.position;
                        TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackArea.transform.position
                            = new Vector3(v3.x, v3AT.y, v3.z);

                        TownMaster.Instance.TownMainView._GamePlayViewController.SelectTowerAttackAreaMin.transform.position
                            = new Vector3(v3.x, v3AT.y, v3.z);

                        SetSelectedBuilding(ClickedBuilding);

                        // 생성 효과에 의해서 바텀 건물이 2번 발생하므로.. 건물 생성후 ChangeBottom 한번 호출해 준다.
                        ClickedBuilding.ChangeBottomType(BuildingBottom.BottomType.Enable);

                        // Once active, the building leaves the inventory, and the indicator and
                        // Redo follow the new layout.
                        SetChangedDate(IsExistMovedBuilding());

                        #region 건물 배치 리스트에서 제거
                        if (RemodelBuildings.Contains(ClickedBuilding))
                        {
                            RemodelBuildings.Remove(ClickedBuilding);
                        }
                        #endregion

                        if (IsExistRemainBuildingInMap() == true)
                        {
                            CheckBox_Redo.Set(true);
                            IsRedo = false;
                        }
                        else
                        {
                            CheckBox_Redo.Set(false);
                            IsRedo = true;
                        }

                        {
                            // The item gives up its first building. The next tap places the item's
                            // next building, until the emptied item is destroyed.
                            kClickedView.Obj_Building.RemoveAt(0);

                            if (kClickedView.Obj_Building.Count == 0)
                            {
                                AllItemList.Remove(kClickedView);
                                GameObject.Destroy(kClickedView.gameObject);

                                Grid_Parent.GetComponent<UIGrid>().repositionNow = true;
                                Grid_Parent.GetComponent<UIGrid>().Reposition();

                                kClickedView = null;
                                ClickedBuilding = null;
                            }
                            else
                            {
                                kClickedView.Label_Count.text = "*" + kClickedView.Obj_Building.Count.ToString();
                                ClickedBuilding = kClickedView.Obj_Building[0];
                            }

                            UpdateBuildingCount();
                        }

                        PlayBuildingMoveEndSound();
                    }
                    else
                    {
                        PlayBuildingMoveEndSoundDisable();
                    }
                }
                else
                {
                    if (kClickedView != null)
                        kClickedView.GetComponent<UICheckbox>().Set(false);

                    kClickedView = null;
                    ClickedBuilding = null;

                    SetSelectedBuilding(null);
                }
            }
        }

        // Every release that reaches here starts the next gesture with no recorded rebuild event.
        IsExistRebuildEvent = false;
    }

    public void RestoreMovingBuilding()
    {
        // A building selected by the build controller and left on a blocked spot goes back to its
        // origin with a Normal guide.
        if (TownMaster.Instance != null && TownMaster.Instance._BuildController != null &&
            TownMaster.Instance._BuildController._selectedObstacle != null)
        {
            DefaultBuilding kBuilding = TownMaster.Instance._BuildController._selectedObstacle.GetComponent<DefaultBuilding>();

            if (kBuilding != null)
                if (kBuilding.GetBottomType() == BuildingBottom.BottomType.Disable)
                {
                    RestoreBuilding(kBuilding);
                    kBuilding.ChangeBottomType(BuildingBottom.BottomType.Normal);
                }

            TownMaster.Instance.TownMainView._GamePlayViewController.OffTowerAttackArea();
        }
    }

    public void SetSelectedBuilding(DefaultBuilding kBuilding,
        bool bShowSelectEffect = true, bool bShowMenu = true, bool bOffMenu = true)
    {
        // The command bar follows the new building only when the effect is shown.
        if (bShowSelectEffect == true)
            SetRebuildModeOn(kBuilding);
        else
            SetRebuildModeOn(null);

        // A shown menu also makes the new building the build controller's selected obstacle.
        if (kBuilding != null && bShowMenu == true)
        {
            if (TownMaster.Instance != null && TownMaster.Instance.TownMainView != null
                && TownMaster.Instance.TownMainView._GamePlayViewController != null)
            {
                TownMaster.Instance.TownMainView._GamePlayViewController.DetectBuilding(kBuilding.gameObject);
            }
            if (BuildController.Instance != null)
            {
                BuildController.Instance.SelectedObstacle = kBuilding.gameObject;
            }
        }

        // The previous selection returns to the normal layer, and the new one is drawn on top.
        if (SelectedBuilding != null && kBuilding != SelectedBuilding)
        {
            SelectedBuilding.ChangeLayerToNormal();
        }

        if (kBuilding != null)
        {
            kBuilding.ChangeLayerToAlwaysTop();
        }

        if (kBuilding == null && bOffMenu == true)
        {
            TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true, true, false);
        }

        // Checks the previous selection as it is replaced, and records its spot first in
        // kStartPos.
        if (SelectedBuilding != null && kBuilding != SelectedBuilding)
        {
            kStartPos = SelectedBuilding.GetPosition();

            if (IsEnableToPlaceBuilding(SelectedBuilding) == false)
            {
                // FromRebuildView is cleared before AddBuilding because AddBuilding calls this
                // method again with null; that nested call then takes the RestoreBuilding branch
                // instead of repeating this one.
                if (SelectedBuilding.FromRebuildView)
                {
                    SelectedBuilding.FromRebuildView = false;
                    AddBuilding(SelectedBuilding);
                }
                else
                {
                    RestoreBuilding(SelectedBuilding);
                }
            }
            else
            {
                // A previous selection on a free spot makes that spot its new origin.
                if (BuildingOriginPos.ContainsKey(SelectedBuilding))
                    BuildingOriginPos[SelectedBuilding] = SelectedBuilding.GetPosition();
            }

            // RestoreBuilding can set SelectedBuilding to null, hence the second check.
            if (SelectedBuilding != null)
                SelectedBuilding.ChangeBottomType(BuildingBottom.BottomType.Normal);
        }

        // In normal town mode, a tap that began on this building, without panning and not on a
        // blocked spot, opens its menu unless the tutorial forbids it or the town is in
        // REMODELING.
        if (m_eRebuildType == RebuildType.Individual &&
            kBuilding != null && BeganBuilding == kBuilding &&
            !TownMaster.Instance.TownMainView._GamePlayViewController.MainCamera.IsPanMoved() && // 3D 맵을 드래그 하지 않았을 때
            kBuilding.GetBottomType() != BuildingBottom.BottomType.Disable)
        {
            bool bShowBuildingMenu = true;
            if (GlobalData.Instance.IsTutorialPlaying == true)
            {
                if (!MainTutorial.Instance.IsEnableToUserBuildingMenu)
                    bShowBuildingMenu = false;
            }

            if (bShowBuildingMenu == true && TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.REMODELING)
            {
                TownMaster.Instance.TownMainView._GamePlayViewController.OnMenuBuildingType(kBuilding.gameObject.transform);
            }
        }

        SelectedBuilding = kBuilding;
        if (SelectedBuilding != null)
        {
            // 선택된 건물 효과값 갱신

            if (SelectedBuilding.gameObject.activeSelf == true)
            {
                // The effect and attack area are shown only for a building active on the map; an
                // inventory building stays hidden. With no selection and no pressed item, panning
                // is turned back on.
                SelectedEffect.SetActive(bShowSelectEffect);
                SelectedEffect.GetComponent<BuildGuidePanelController>().SettingPanelSize(SelectedBuilding.Size, SelectedBuilding.Size);
                SelectedEffect.transform.position = new Vector3(SelectedBuilding.transform.position.x, SelectedEffect.transform.position.y, SelectedBuilding.transform.position.z);
                TownMaster.Instance.TownMainView._GamePlayViewController.OnTowerAttackArea(SelectedBuilding);
            }
        }
        else if (kSelectedView == null)
        {
            CameraController.Panable = true;
        }

        if (bShowMenu == true)
            ShowBuildingButton(SelectedBuilding);
    }

    void ShowBuildingButton(DefaultBuilding kBuilding)
    {
        // In the editor an elimination building gets the delete button while idle, and any other
        // building gets the send-to-inventory button. With no building, all buttons and the title
        // are hidden.
        if (m_eRebuildType == RebuildType.Individual)
            return;

        if (kBuilding == null)
        {
            Obj_Title.gameObject.SetActive(false);
            Obj_BtnDelete.gameObject.SetActive(false);
            Obj_BtnAddBuilding.gameObject.SetActive(false);
            Obj_BtnRemoveElimination.SetActive(false);
        }
        else
        {
            if (kBuilding.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
            {
                if (kBuilding.BuildingState == WD_Define.BUILDING_STATE.BS_IDLE)
                    Obj_BtnDelete.gameObject.SetActive(true);
                else
                    Obj_BtnDelete.gameObject.SetActive(false);

                Obj_BtnAddBuilding.gameObject.SetActive(false);
                Obj_BtnRemoveElimination.SetActive(false);
            }
            else
            {
                Obj_BtnDelete.gameObject.SetActive(false);
                Obj_BtnAddBuilding.gameObject.SetActive(true);
                Obj_BtnRemoveElimination.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Tests whether kBuilding would fit at kPos. Each footprint is a square of side Size*2, and
    /// two squares overlap when the centre distance on both axes is below half the sum of their
    /// sides. For example, sizes 2 and 1 give sides 4 and 2 and a limit of 3: a distance of 2.5
    /// collides, while exactly 3 (touching edges) is allowed. In the editor, inactive inventory
    /// buildings are ignored.
    /// </summary>
    bool IsEnableToPlaceBuildingPos(DefaultBuilding kBuilding, Vector3 kPos)
    {
        if (kBuilding == null || BuildController.Instance == null || BuildController.Instance.MyDefaultBuildingScripts == null)
            return false;

        float fPosX = kPos.x;
        float fPosZ = kPos.z;
        float fSize1 = kBuilding.Size * 2.0f;
        float fSize2 = kBuilding.Size * 2.0f;

        for (int i = 0; i < BuildController.Instance.MyDefaultBuildingScripts.Count; i++)
        {
            DefaultBuilding other = BuildController.Instance.MyDefaultBuildingScripts[i];

            if (other == null || other == kBuilding)
                continue;

            if (m_eRebuildType == RebuildType.Total)
                if (!other.gameObject.activeSelf)
                    continue;

            var otherPosX = other.OwnerTransform.position.x;
            var otherPosZ = other.OwnerTransform.position.z;
            var otherSize1 = other.Size * 2.0f;
            var otherSize2 = other.Size * 2.0f;

            if (Mathf.Abs(otherPosX - fPosX) < (fSize1 + otherSize1) / 2.0f &&
                Mathf.Abs(fPosZ - otherPosZ) < (fSize2 + otherSize2) / 2.0f)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Same square-overlap test as IsEnableToPlaceBuildingPos, at the building's current position
    /// and against every other building, elimination buildings included.
    /// </summary>
    bool IsEnableToPlaceBuilding(DefaultBuilding kBuilding)
    {
        if (kBuilding == null || BuildController.Instance == null || BuildController.Instance.MyDefaultBuildingScripts == null)
            return false;

        float fPosX = kBuilding.GetPosition().x;
        float fPosZ = kBuilding.GetPosition().z;
        float fSize1 = kBuilding.Size * 2.0f;
        float fSize2 = kBuilding.Size * 2.0f;

        for (int i = 0; i < BuildController.Instance.MyDefaultBuildingScripts.Count; i++)
        {
            DefaultBuilding other = BuildController.Instance.MyDefaultBuildingScripts[i];

            if (other == null || other == kBuilding)
                continue;

            if (m_eRebuildType == RebuildType.Total)
                if (!other.gameObject.activeSelf)
                    continue;

            var otherPosX = other.OwnerTransform.position.x;
            var otherPosZ = other.OwnerTransform.position.z;
            var otherSize1 = other.Size * 2.0f;
            var otherSize2 = other.Size * 2.0f;

            if (Mathf.Abs(otherPosX - fPosX) < (fSize1 + otherSize1) / 2.0f &&
                Mathf.Abs(fPosZ - otherPosZ) < (fSize2 + otherSize2) / 2.0f)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Same square-overlap test, but only against elimination buildings; LoadFromTempData uses it
    /// to decide which drafted buildings may stay on the map.
    /// </summary>
    bool IsEnableToPlaceBuildingOnlyElimination(DefaultBuilding kBuilding)
    {
        if (kBuilding == null || BuildController.Instance == null || BuildController.Instance.MyDefaultBuildingScripts == null)
            return false;

        float fPosX = kBuilding.GetPosition().x;
        float fPosZ = kBuilding.GetPosition().z;
        float fSize1 = kBuilding.Size * 2.0f;
        float fSize2 = kBuilding.Size * 2.0f;

        for (int i = 0; i < BuildController.Instance.MyDefaultBuildingScripts.Count; i++)
        {
            DefaultBuilding other = BuildController.Instance.MyDefaultBuildingScripts[i];

            if (other == null || other == kBuilding)
                continue;

            if (other.Category != WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
                continue;

            if (m_eRebuildType == RebuildType.Total)
                if (!other.gameObject.activeSelf)
                    continue;

            var otherPosX = other.OwnerTransform.position.x;
            var otherPosZ = other.OwnerTransform.position.z;
            var otherSize1 = other.Size * 2.0f;
            var otherSize2 = other.Size * 2.0f;

            if (Mathf.Abs(otherPosX - fPosX) < (fSize1 + otherSize1) / 2.0f &&
                Mathf.Abs(fPosZ - otherPosZ) < (fSize2 + otherSize2) / 2.0f)
            {
                return false;
            }
        }

        return true;
    }

    void ShowBuildingMoveGuide(DefaultBuilding kBuilding, bool bShow)
    {
        if (kBuilding == null)
            bShow = false;

        if (bShow == true)
        {
            // Shows the guide and command bar on the building, and its menu unless the town is in
            // REMODELING.
            SelectedEffect.GetComponent<BuildGuidePanelController>().SettingPanelSize(kBuilding.Size, kBuilding.Size);
            SelectedEffect.transform.position = kBuilding.GetPosition();
            SelectedEffect.SetActive(true);

            SetRebuildModeOn(kBuilding);

            if (TownMaster.Instance.GetMode() != TownMaster.TOWN_MODE.REMODELING)
                TownMaster.Instance.TownMainView._GamePlayViewController.OnMenuBuildingType(kBuilding.gameObject.transform);
        }
    }

    void DeckSlotSelect(WD_Define.BUILDING_DECK_TYPE DeckType)
    {
        // Only checks the checkbox of the given deck; any other deck value changes nothing.
        switch (DeckType)
        {
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_1:
                if (Check_Town_1 != null)
                    Check_Town_1.isChecked = true;
                break;
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_2:
                if (Check_Town_2 != null)
                    Check_Town_2.isChecked = true;
                break;
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_3:
                if (Check_Town_3 != null)
                    Check_Town_3.isChecked = true;
                break;
        }
    }

    void SelectTown_1()
    {
        // Choosing the deck already being edited does nothing, and unsaved changes first ask for
        // confirmation, with SetTown_1 as the OK callback.
        if (TownDeckType == WD_Define.BUILDING_DECK_TYPE.BD_DECK_1) return;

        if (IsDeckChanged)  // 현재 바꿀 마을의 데이터를 불러오려 할 때, 수정된 데이터가 있다면 물어본다.
        {
            TownMaster.Instance.OnOKCancelBtnMessageBox(TableManager.GetETCString(350003130), TableManager.GetETCString(350003129), SetTown_1, CloseOKCancelBtnMessageBox);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseOKCancelBtnMessageBox");
            return;
        }

        SetTown_1();
    }

    void SetTown_1()
    {
        // The active deck shows its stored layout and hides the activate button. Any other deck
        // shows the button and loads its draft. InitDeckState must run before LoadFromTempData so
        // the old inventory is cleared first.
        TownDeckType = WD_Define.BUILDING_DECK_TYPE.BD_DECK_1;
        DeckSlotSelect(TownDeckType);

        if (UserDataManager.Instance.GetUserData().m_eBDDeckType == TownDeckType)
        {
            if (Obj_BtnActive != null)
                Obj_BtnActive.SetActive(false);

            ChangeBuildingPosByType(TownDeckType);

            InitDeckState();

            SetChangedDate(false);
            TileLayerHelper.Instance.ReloadObstacles(false, true);
        }
        else
        {
            if (Obj_BtnActive != null)
                Obj_BtnActive.SetActive(true);

            InitDeckState();
            LoadFromTempData();
        }
    }

    void SelectTown_2()
    {
        // Same flow as SelectTown_1 for the second deck.
        if (TownDeckType == WD_Define.BUILDING_DECK_TYPE.BD_DECK_2) return;

        if (IsDeckChanged)  // 현재 바꿀 마을의 데이터를 불러오려 할 때, 수정된 데이터가 있다면 물어본다.
        {
            TownMaster.Instance.OnOKCancelBtnMessageBox(TableManager.GetETCString(350003130), TableManager.GetETCString(350003129), SetTown_2, CloseOKCancelBtnMessageBox);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseOKCancelBtnMessageBox");
            return;
        }

        SetTown_2();
    }

    void SetTown_2()
    {
        // Same flow as SetTown_1 for the second deck.
        TownDeckType = WD_Define.BUILDING_DECK_TYPE.BD_DECK_2;
        DeckSlotSelect(TownDeckType);

        if (UserDataManager.Instance.GetUserData().m_eBDDeckType == TownDeckType)
        {
            if (Obj_BtnActive != null)
                Obj_BtnActive.SetActive(false);

            ChangeBuildingPosByType(TownDeckType);

            InitDeckState();

            SetChangedDate(false);
            TileLayerHelper.Instance.ReloadObstacles(false, true);
        }
        else
        {
            if (Obj_BtnActive != null)
                Obj_BtnActive.SetActive(true);

            InitDeckState();
            LoadFromTempData();
        }
    }

    void SelectTown_3()
    {
        // Same flow as SelectTown_1 for the third deck.
        if (TownDeckType == WD_Define.BUILDING_DECK_TYPE.BD_DECK_3) return;

        if (IsDeckChanged)  // 현재 바꿀 마을의 데이터를 불러오려 할 때, 수정된 데이터가 있다면 물어본다.
        {
            TownMaster.Instance.OnOKCancelBtnMessageBox(TableManager.GetETCString(350003130), TableManager.GetETCString(350003129), SetTown_3, CloseOKCancelBtnMessageBox);
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseOKCancelBtnMessageBox");
            return;
        }

        SetTown_3();
    }

    void SetTown_3()
    {
        // Same flow as SetTown_1 for the third deck.
        TownDeckType = WD_Define.BUILDING_DECK_TYPE.BD_DECK_3;
        DeckSlotSelect(TownDeckType);

        if (UserDataManager.Instance.GetUserData().m_eBDDeckType == TownDeckType)
        {
            if (Obj_BtnActive != null)
                Obj_BtnActive.SetActive(false);

            ChangeBuildingPosByType(TownDeckType);

            InitDeckState();

            SetChangedDate(false);
            TileLayerHelper.Instance.ReloadObstacles(false, true);
        }
        else
        {
            if (Obj_BtnActive != null)
                Obj_BtnActive.SetActive(true);

            InitDeckState();
            LoadFromTempData();
        }

    }

    void InitDeckState()
    {
        // Clears the selection and the inventory, rebuilds the empty list and counters, and resets
        // Redo, ready for a new layout to be applied.
        SetSelectedBuilding(null);
        RemodelBuildings.Clear();

        Configure();
        UpdateBuildingCount();

        CheckBox_Redo.Set(true);
        IsRedo = false;
    }

    void OnClick_Save(GameObject kObject)
    {
        bool bExistEliminateBuilding = false;

        // The active deck cannot be saved while buildings remain in the inventory.
        if (AllItemList.Count > 0 && TownDeckType == UserDataManager.Instance.GetUserData().m_eBDDeckType)
        {
            TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350003129), TableManager.GetETCString(350003459));
            return;
        }

        // Collects every non-elimination building whose x, z or mirror differs from its stored
        // server data. Any building showing the Disable guide marks a blocked spot.
        WD_Struct.BuildingMoveList movelist = new WD_Struct.BuildingMoveList();

        for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; ++i)
        {
            DefaultBuilding building = EntityMaster.Instance.UpdateEntities[i] as DefaultBuilding;

            if (building == null)
                continue;
            if (building.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
                continue;

            if (building.GetBottomType() == BuildingBottom.BottomType.Disable)
                bExistEliminateBuilding = true;

            BuildingInfo kInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(building.DBKey);
            if (kInfo == null)
                continue;

            if (kInfo.m_stPos.m_fPosX == building.GetPosition().x)
                if (kInfo.m_stPos.m_fPosY == building.GetPosition().z)
                    if (kInfo.m_eMirror == building.MirrorType)
                        continue;

            WD_Struct.BuildingMoveData info = new WD_Struct.BuildingMoveData();
            info.m_nBDIdentity = building.DBKey;
            TileLayerHelper.Instance.MakeNetPos(building.GetPosition(), ref info.m_kPos);

            movelist.elementVector.Add(info);
        }

        // For the active deck, a blocked spot stops the save. Moves go to the server, and ending
        // the editor waits for the reply. With no moves the editor simply closes.
        if (TownDeckType == UserDataManager.Instance.GetUserData().m_eBDDeckType)
        {
            if (bExistEliminateBuilding == true)
            {
                TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350003129), TableManager.GetETCString(350003459));
                return;
            }

            if (movelist.elementVector.Count != 0)
            {
                // 임시 파일 삭제
                ClearTempData();

                ReqSaveMoveBuildings(movelist, TownDeckType);
                TileLayerHelper.Instance.ReloadObstacles(true, true);
            }
            else
            {
                ClearTempData();
                TownMaster.Instance.TownMainView.ReBuildModeEnd();
                UIOff(false);
            }
        }
        else
        {
            // For another deck only the draft file is written.
            SaveToTempData();
        }

        SetSelectedBuilding(null);

        BackButtonManager.Instance.DeleteBackMessage();
    }

    void OnClick_Active()
    {
        bool bExistEliminateBuilding = false;

        // Making the edited deck active requires an empty inventory and no blocked building.
        if (AllItemList.Count > 0)
        {
            TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350003129), TableManager.GetETCString(350003132));
            return;
        }

        WD_Struct.BuildingMoveList movelist = new WD_Struct.BuildingMoveList();

        for (int i = 0; i < EntityMaster.Instance.UpdateEntities.size; ++i)
        {
            DefaultBuilding building = EntityMaster.Instance.UpdateEntities[i] as DefaultBuilding;

            if (building == null)
                continue;
            if (building.Category == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION)
                continue;

            if (building.GetBottomType() == BuildingBottom.BottomType.Disable)
                bExistEliminateBuilding = true;

            BuildingInfo kInfo = UserDataManager.Instance.GetBuildingInfoByDBKey(building.DBKey);
            if (kInfo == null)
                continue;

            if (kInfo.m_stPos.m_fPosX == building.GetPosition().x)
                if (kInfo.m_stPos.m_fPosY == building.GetPosition().z)
                    if (kInfo.m_eMirror == building.MirrorType)
                        continue;

            WD_Struct.BuildingMoveData info = new WD_Struct.BuildingMoveData();
            info.m_nBDIdentity = building.DBKey;
            TileLayerHelper.Instance.MakeNetPos(building.GetPosition(), ref info.m_kPos);

            movelist.elementVector.Add(info);
        }

        if (bExistEliminateBuilding == true)
        {
            TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350003129), TableManager.GetETCString(350003132));
            return;
        }

        // The draft is written before sending, and the local active deck is switched right away
        // rather than on the reply. With no moves the editor closes and the active deck stays
        // unchanged.
        if (movelist.elementVector.Count != 0)
        {
            SaveToTempData();
            ReqSaveMoveBuildings(movelist, TownDeckType);
            UserDataManager.Instance.GetUserData().m_eBDDeckType = TownDeckType;
            TileLayerHelper.Instance.ReloadObstacles(true, true);
        }
        else
        {
            ClearTempData();
            TownMaster.Instance.TownMainView.ReBuildModeEnd();
            UIOff(false);
        }

        SetSelectedBuilding(null);

        BackButtonManager.Instance.DeleteBackMessage();
    }

    void ChangeBuildingPosByType(WD_Define.BUILDING_DECK_TYPE Type)
    {
        switch (Type)
        {
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_1:
                {
                    // Every child of the obstacle group except trees and rocks gets x and z from
                    // this deck's stored positions, keeps its height and is activated. The other
                    // two cases do the same with their own deck's positions, and other deck values
                    // change nothing.
                    Transform[] buildings = new Transform[TownMaster.Instance._BuildController._obstacleGroup.transform.childCount];

                    for (int i = 0; i < TownMaster.Instance._BuildController._obstacleGroup.transform.childCount; ++i)
                    {
                        buildings[i] = TownMaster.Instance._BuildController._obstacleGroup.transform.GetChild(i);
                        DefaultBuilding other = buildings[i].GetComponent<DefaultBuilding>();
                        if (other.Type == WD_Define.BUILDING_TYPE.BT_TREE || other.Type == WD_Define.BUILDING_TYPE.BT_ROCK)
                            continue;

                        buildings[i].transform.position = new Vector3(UserDataManager.Instance.GetMyTown_1_BuildingPos(other.DBKey).m_fPosX, buildings[i].transform.position.y, UserDataManager.Instance.GetMyTown_1_BuildingPos(other.DBKey).m_fPosY);
                        buildings[i].gameObject.SetActive(true);
                    }
                    break;
                }
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_2:
                {
                    Transform[] buildings = new Transform[TownMaster.Instance._BuildController._obstacleGroup.transform.childCount];

                    for (int i = 0; i < TownMaster.Instance._BuildController._obstacleGroup.transform.childCount; ++i)
                    {
                        buildings[i] = TownMaster.Instance._BuildController._obstacleGroup.transform.GetChild(i);
                        DefaultBuilding other = buildings[i].GetComponent<DefaultBuilding>();
                        if (other.Type == WD_Define.BUILDING_TYPE.BT_TREE || other.Type == WD_Define.BUILDING_TYPE.BT_ROCK)
                            continue;

                        buildings[i].transform.position = new Vector3(UserDataManager.Instance.GetMyTown_2_BuildingPos(other.DBKey).m_fPosX, buildings[i].transform.position.y, UserDataManager.Instance.GetMyTown_2_BuildingPos(other.DBKey).m_fPosY);
                        buildings[i].gameObject.SetActive(true);
                    }
                    break;
                }
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_3:
                {
                    Transform[] buildings = new Transform[TownMaster.Instance._BuildController._obstacleGroup.transform.childCount];

                    for (int i = 0; i < TownMaster.Instance._BuildController._obstacleGroup.transform.childCount; ++i)
                    {
                        buildings[i] = TownMaster.Instance._BuildController._obstacleGroup.transform.GetChild(i);
                        DefaultBuilding other = buildings[i].GetComponent<DefaultBuilding>();
                        if (other.Type == WD_Define.BUILDING_TYPE.BT_TREE || other.Type == WD_Define.BUILDING_TYPE.BT_ROCK)
                            continue;

                        buildings[i].transform.position = new Vector3(UserDataManager.Instance.GetMyTown_3_BuildingPos(other.DBKey).m_fPosX, buildings[i].transform.position.y, UserDataManager.Instance.GetMyTown_3_BuildingPos(other.DBKey).m_fPosY);
                        buildings[i].gameObject.SetActive(true);
                    }
                    break;
                }
        }
    }

    public void CheckNowActiveTown()
    {
        // 플레이어의 활성화 된 마을 타입 가져오기
        TownDeckType = UserDataManager.Instance.MyDataInfo.m_eBDDeckType;
        // Checks the active deck's box and shows only its marker. The SelectTown call returns at
        // once, since TownDeckType already equals that deck.
        DeckSlotSelect(TownDeckType);

        switch (UserDataManager.Instance.MyDataInfo.m_eBDDeckType)
        {
            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_1:
                for (int i = 0; i < List_ActiveTown.Count; ++i)
                {
                    if (i == 0) List_ActiveTown[i].SetActive(true);
                    else List_ActiveTown[i].SetActive(false);
                }
                SelectTown_1();
                break;

            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_2:
                for (int i = 0; i < List_ActiveTown.Count; ++i)
                {
                    if (i == 1) List_ActiveTown[i].SetActive(true);
                    else List_ActiveTown[i].SetActive(false);
                }
                SelectTown_2();
                break;

            case WD_Define.BUILDING_DECK_TYPE.BD_DECK_3:
                for (int i = 0; i < List_ActiveTown.Count; ++i)
                {
                    if (i == 2) List_ActiveTown[i].SetActive(true);
                    else List_ActiveTown[i].SetActive(false);
                }
                SelectTown_3();
                break;
        }
    }

    #region Send()
    public void ReqSaveMoveBuildings(WD_Struct.BuildingMoveList kList, WD_Define.BUILDING_DECK_TYPE TownType = WD_Define.BUILDING_DECK_TYPE.BD_DECK_1)
    {
        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process recv_proc = null;
        AsyncSocketBase.Error_Process error_proc = null;

        //------------------------------------------------------------------------
        send_proc = (recvCallback) =>
        {
            // The request carries every non-null move and the deck type.
            WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ send = WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ.CreateInstance();

            for (int i = 0; i < kList.elementVector.Count; ++i)
            {
                WD_Struct.BuildingMoveData kTemp = kList.elementVector[i];
                if (kTemp == null)
                    continue;

                send.eDeckType = TownType;

                send.m_kList.elementVector.Add(kTemp);
            }
            AsyncSocket.Instance.Send(send, recvCallback);
        };
        //------------------------------------------------------------------------
        recv_proc = (protocol) =>
        {
            // Replies are told apart by their repository id string.
            ReaL.Protocol recv = (ReaL.Protocol)protocol;

            //--------------------------------------------------------------------
            if (recv.repository_id() == "WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_ACK")
            {
                WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_ACK dump = recv as WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_ACK;

                // On ACK the local building data takes the sent positions, so later change checks
                // compare against the saved layout. The mode then ends, obstacles reload and the
                // deck's layout is applied.
                for (int i = 0; i < kList.elementVector.Count; ++i)
                {
                    WD_Struct.BuildingMoveData kTemp = kList.elementVector[i];
                    if (kTemp == null)
                        continue;

                    BuildingInfo kBuilding = UserDataManager.Instance.GetBuildingInfoByDBKey(kTemp.m_nBDIdentity);
                    if (kBuilding == null)
                        continue;

                    kBuilding.m_stPos = kTemp.m_kPos;
                }

                if (TownMaster.Instance != null && TownMaster.Instance.TownMainView != null)
                    TownMaster.Instance.TownMainView.ReBuildModeEnd();

                UIOff(false);

                if (TileLayerHelper.Instance != null)
                    TileLayerHelper.Instance.ReloadObstacles(false, true);

                switch (TownType)
                {
                    case WD_Define.BUILDING_DECK_TYPE.BD_DECK_1:
                        ChangeBuildingPosByType(WD_Define.BUILDING_DECK_TYPE.BD_DECK_1);
                        break;
                    case WD_Define.BUILDING_DECK_TYPE.BD_DECK_2:
                        ChangeBuildingPosByType(WD_Define.BUILDING_DECK_TYPE.BD_DECK_2);
                        break;
                    case WD_Define.BUILDING_DECK_TYPE.BD_DECK_3:
                        ChangeBuildingPosByType(WD_Define.BUILDING_DECK_TYPE.BD_DECK_3);
                        break;
                }

                // A baseline draft is written only if none exists, and the changed indicator is
                // cleared.
                string sTempFile = GetTempFile();
                if (File.Exists(sTempFile) == false)
                {
                    SaveToTempData(true);
                }

                SetChangedDate(false);
            }
            //--------------------------------------------------------------------
            if (recv.repository_id() == "WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_NAK")
            {
                WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_NAK dump = recv as WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_NAK;

                // A NAK's error code is passed to the town error handler.
                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(dump.m_wErrorCode, "WD_ProtocolTown");
            }
            //---------------------------------------------------------
        };
        //------------------------------------------------------------------------
        error_proc = (error) =>
        {
        };
        //------------------------------------------------------------------------
        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }
    #endregion
}
