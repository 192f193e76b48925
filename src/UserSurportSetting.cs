/*
 * Drives the support and account-management popup of the settings screen. Start wires the account
 * SDK's result callbacks to this component. Tapping the account button shows either a per-platform
 * list of linkable accounts (guest) or the linked-account popup. List taps call the SDK's connect
 * or disconnect, or, off-device, flip saved flags. The asynchronous SDK results then hide the busy
 * indicator, reopen the account view and refresh the town account controller. The same component
 * runs the withdrawal confirmations and their server round trip, and a Facebook invite-reward
 * chain: fetch inviters, fetch own profile, send the reward request, store the returned gifts.
 * Popups are registered with BackButtonManager by method name, so renaming a close method breaks
 * the back key.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserSurportSetting : MonoBehaviour
{

    /// <summary>
    /// Receives ChangeOption after every account-list tap, so the settings view redraws with the
    /// new link state.
    /// </summary>
    public SettingViewController settingViewController;

    public UILabel AccountManageLabel;
    public UILabel CommunityLabel;

    private bool bDomestic;

    //게임 토큰 정보
    string gameToken;
    string gameCode;
    string playerID;
    string cafeID;
    string languageCd;

    //support

    public UILabel AskLabel; // 문의하기
    public UILabel GameGuideLabel; // 게임가이드
    public UILabel HelpLabel; // 고객센터

    /// <summary>
    /// Hidden in release builds when the SDK config turns coupons off; the withdrawal button is
    /// then moved into the freed spot.
    /// </summary>
    public GameObject Obj_CouponBtn;

    public GameObject PopupUserSurport;
    public UILabel PopupNameLabel;

    public GameObject Obj_WitjDrawalBtn;
    public GameObject Obj_WithDrawal_Account;
    public GameObject WithDrawalPopupObj;
    public GameObject OkCancelObj;
    public GameObject OkOnlyObj;
    public GameObject Obj_WithDrawalTwice;
    public GameObject Obj_WithDrawalNotice;

    /// <summary>
    /// Busy indicator shown while a connect or disconnect request is in flight. Every SDK result
    /// callback here hides it again, and it stays up until one of them arrives.
    /// </summary>
    public GameObject AccountManageProcessingObj;

    public GameObject AccountManageScrollListObj;
    /// <summary>
    /// Instantiated once per account row. For a row to be clickable and show its state, the prefab
    /// needs a UIButtonMessage and an OptionAccountManageListItemView.
    /// </summary>
    public GameObject AccountManageScrollListPrefab;
    public UIDraggablePanel AccountManageScrollListDraggablePanel;
    public UIGrid AccountManageScrollListGrid;

    bool isGuestMode;

    /// <summary>
    /// Shown instead of the account list when the player is not in guest mode; its buttons lead to
    /// the disconnect and new-game warnings below.
    /// </summary>
    public AlreadyAccountPopup _AlreadyAccountPopup;

    public GameObject _NewGameWarningPopup;
    public GameObject _DisconnectWarningPopup;

    // Use this for initialization
    void Start()
    {
        //팝업 관련 label
        AccountManageLabel.text = TableManager.GetOptionMessageString(450000015, eRegionCode.NONE);
        // All five labels read the option message table with eRegionCode.NONE, once, at Start, so
        // they do not change while this object lives.
        CommunityLabel.text = TableManager.GetOptionMessageString(450000016, eRegionCode.NONE);
        AskLabel.text = TableManager.GetOptionMessageString(450000019, eRegionCode.NONE);
        GameGuideLabel.text = TableManager.GetOptionMessageString(450000017, eRegionCode.NONE);
        HelpLabel.text = TableManager.GetOptionMessageString(450000018, eRegionCode.NONE);

        // These use plain assignment, not +=, so each one replaces whatever handler was on the SDK
        // singleton before. From now on, every connect, disconnect and option result lands in this
        // component, whoever started the request.
        NFreeSDKManager.Instance.onPostAuthProcessDelegate = new NFreeSDKManager.OnPostAuthProcessDelegate(PostAuthProcessDelegate);
        NFreeSDKManager.Instance.onDisconnectChannelDelegate = new NFreeSDKManager.OnDisconnectChannelDelegate(PostDisconnectChannelDelegate);
        NFreeSDKManager.Instance.onSelectCancelConnectOptionDelegate = new NFreeSDKManager.OnSelectCancelConnectOptionDelegate(PostSelectCancelConnectOptionDelegate);
        NFreeSDKManager.Instance.onSelectChannelConnectOptionDelegate = new NFreeSDKManager.OnSelectChannelConnectOptionDelegate(PostSelectChannelConnectOptionDelegate);

        NFreeSDKManager.Instance.onWithDrawalAccountDelegate = new NFreeSDKManager.OnWithDrawalAccount(WithDrawalAccount);

        // The coupon button only disappears when the config flag is off and this is not a debug
        // build; debug builds always keep it. When it is hidden, the withdrawal button takes the
        // fixed local position given here.
        if (NFreeSDKManager.Instance.Conf.coupon_yn)
        {
            //쿠폰 버튼 노출
        }
        else
        {
            if (!Debug.isDebugBuild)
            {
                Obj_CouponBtn.SetActive(false);

                Obj_WitjDrawalBtn.transform.localPosition = new Vector3(205, -130, -10);
            }
        }
    }

    //settingView 에서 '고객지원'버튼을 눌렀을 때 동작
    public void InitSettingOption()
    {

    }

    #region pop up off 
    /// <summary>
    /// Null-guarded because the popup root is an optional inspector reference; the scroll list is
    /// not touched here, the callers enable it.
    /// </summary>
    public void PopupOn()
    {
        if(PopupUserSurport != null)
            PopupUserSurport.SetActive(true);

    }

    /// <summary>
    /// Registered by name with BackButtonManager in CreateAccountListForGuest. It also hides the
    /// scroll list, so the next open starts from a closed list.
    /// </summary>
    public void PopupOff()
    {
        if(PopupUserSurport != null)
            PopupUserSurport.SetActive(false);
        AllScrollListOff();
    }

    /// <summary>
    /// Back-key target registered by OnAccountManage when the linked-account popup opens.
    /// </summary>
    public void PopupOffAlreadyAccount()
    {
        _AlreadyAccountPopup.CloseAlreadyAccountPopup();
    }

    /// <summary>
    /// Back-key target registered when the new-game warning opens; it hides the warning without
    /// resetting anything.
    /// </summary>
    public void PopupOffNewGameWarningPopup()
    {
        _NewGameWarningPopup.SetActive(false);
    }

    /// <summary>
    /// Back-key target registered when the disconnect warning opens; it hides the warning without
    /// disconnecting.
    /// </summary>
    public void PopupOffDisconnectWarningPopup()
    {
        _DisconnectWarningPopup.SetActive(false);
    }
    #endregion
    #region create scroll list & only 1 scroll list turn on
    /// <summary>
    /// 계장관리 스크롤리스트
    /// </summary>
    private void AllScrollListOff()
    {
        // The account list is the only scroll list, so turning it off is all there is to "all
        // lists off".
        AccountManageScrollListObj.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the account rows from scratch each time the guest list opens, so each row's state
    /// matches the SDK at that moment. It returns silently if either the panel or the grid
    /// reference is missing.
    /// </summary>
    private void CreateAccountManageScrollList()
    {
        if (AccountManageScrollListDraggablePanel == null || AccountManageScrollListGrid == null)
            return;

        // reset grid
        DeleteGridList(AccountManageScrollListGrid);

        // 모두 스크롤 버튼 추가
        for (int i = 0; i < 3; ++i)
        {
            // The loop index is cast straight to AccountManageKind, so indices 0 to 2 must match
            // the enum's values. Android drops index 1 and iPhone drops index 0. Other platforms,
            // such as the editor, keep all three, except that an Iran build also drops the
            // Facebook index. For example, Android on a non-Iran build makes rows 0 and 2.
            if (Application.platform == RuntimePlatform.Android && i == 1)
                continue;

            if (Application.platform == RuntimePlatform.IPhonePlayer && i == 0)
                continue;

            if (GlobalData.Instance.mBuildType == BuildType.Iran && (int)AccountManageKind.AccountFacebook == i)
            {
                continue;
            }

            // Created at the world origin and moved under the grid below; the position passed here
            // has no lasting effect.
            GameObject obj_List = Instantiate(AccountManageScrollListPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            if (obj_List != null)
            {
                UIButtonMessage btnObj = obj_List.GetComponent<UIButtonMessage>();

                if (btnObj != null)
                {
                    // UIButtonMessage sends functionName to target by name, so this string must
                    // keep matching ClickAccountManageListItem or taps do nothing.
                    btnObj.target = gameObject;
                    btnObj.functionName = "ClickAccountManageListItem";
                }

                OptionAccountManageListItemView item = obj_List.GetComponent<OptionAccountManageListItemView>();
                if (item != null)
                {
                    item.accountManageKind = (AccountManageKind)i;
                    // The row's on/off look comes from the current link state for that account
                    // kind, read as the row is created.
                    item.isApplyState = GetAccountManageListItemApplyState((AccountManageKind)i);
                }

                // The GameObject is named after the index, so the rows carry their kind's number
                // in the hierarchy.
                obj_List.gameObject.name = i.ToString();

                // Setting transform.parent keeps the world position, so local position and scale
                // are reset afterwards to sit the row in the grid's space at unit scale.
                obj_List.transform.parent = AccountManageScrollListGrid.transform;
                obj_List.transform.localPosition = new Vector3(0, 0, 0);
                obj_List.transform.localScale = new Vector3(1, 1, 1);

                // Removes any UIPanel the prefab brings, so the row is not its own panel inside
                // the scroll view.
                if (obj_List.GetComponent<UIPanel>() != null)
                    Destroy(obj_List.GetComponent<UIPanel>());

            }
        }

        // Scroll offset is reset and the grid is flagged to lay out the new rows on its next
        // update.
        AccountManageScrollListDraggablePanel.ResetPosition();
        AccountManageScrollListGrid.repositionNow = true;
    }

    /// <summary>
    /// On a device it asks the SDK for the live link state. Elsewhere it converts a saved int flag
    /// with Convert.ToBoolean, where any nonzero value is true: 1 gives true, 0 gives false. Kinds
    /// not listed return false.
    /// </summary>
    private bool GetAccountManageListItemApplyState(AccountManageKind kind)
    {
        switch (kind)
        {
            case AccountManageKind.AccountGoogle:
                if (Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // Google is queried through the SDK on iPhone as well as Android, even though
                    // CreateAccountManageScrollList hides one index per platform.
                    return NFreeSDKManager.Instance.IsConnectGooglePlay();
                }
                else
                {
                    // Off-device this flag is the only state; ClickAccountManageListItem toggles
                    // it in the editor branches.
                    return System.Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_AccountManage_Google);
                }
            case AccountManageKind.AccountIOS:
                if (Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return NFreeSDKManager.Instance.IsConnectGameCenter();
                }
                else
                {
                    return System.Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_AccountManage_IOS);
                }
            case AccountManageKind.AccountFacebook:
                if (Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return NFreeSDKManager.Instance.IsConnectFaceBook();
                }
                else
                {
                    return System.Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_AccountManage_Facebook);
                }
            default:
                return false;
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount does not shrink inside the loop
    /// and indexing by n reaches every child. The array only holds the references while they are
    /// destroyed.
    /// </summary>
    public void DeleteGridList(UIGrid Grid)
    {
        if (Grid != null)
        {
            Transform[] allChildren = new Transform[Grid.transform.childCount];

            for (int n = 0; n < Grid.transform.childCount; n++)
            {
                allChildren[n] = Grid.transform.GetChild(n);
                Destroy(allChildren[n].gameObject);
            }

            Grid.repositionNow = true;
            Grid.Reposition();
        }
    }
    #endregion

    /// <summary>
    /// game setting에서 '계정관리' 버튼 눌렀을 때
    /// </summary>
    public void CreateAccountListForGuest()
    {
        // Opens the popup, titles it with the same string as the account-management label, builds
        // fresh rows and shows the list. It then registers PopupOff so the back key closes it.
        PopupOn();
        PopupNameLabel.text = TableManager.GetOptionMessageString(450000015, eRegionCode.NONE);

        CreateAccountManageScrollList();
        AccountManageScrollListObj.SetActive(true);

        BackButtonManager.Instance.AddBackMessage(gameObject, "PopupOff");
    }

    /// <summary>
    /// Chooses the view by guest mode. The SDK success callbacks also call this, so after a link or
    /// unlink succeeds the player sees the view for the new state: list while still a guest,
    /// linked-account popup once linked.
    /// </summary>
    public void OnAccountManage()
    {
        if (NFreeSDKManager.Instance.IsGuestMode())
        {
            CreateAccountListForGuest();
        }
        else
        {
            // Account info is set before opening, so the popup shows current data on its first
            // frame.
            _AlreadyAccountPopup.SettingAccountInfo();
            _AlreadyAccountPopup.OpenAlreadyAccountPopup();

            BackButtonManager.Instance.AddBackMessage(gameObject, "PopupOffAlreadyAccount");
        }
    }


    /// <summary>
    /// Swaps the linked-account popup for the disconnect warning. The warning's close method is
    /// registered with the back key; the closed popup's is not.
    /// </summary>
    public void ClickAlreadyAccountPopupDisconnectBtn()
    {
        _AlreadyAccountPopup.CloseAlreadyAccountPopup();
        _DisconnectWarningPopup.SetActive(true);

        BackButtonManager.Instance.AddBackMessage(gameObject, "PopupOffDisconnectWarningPopup");
    }

    /// <summary>
    /// Same swap as above, but to the new-game warning, whose confirm path resets the session.
    /// </summary>
    public void ClickAlreadyAccountPopupNewGameStartBtn()
    {
        _AlreadyAccountPopup.CloseAlreadyAccountPopup();
        _NewGameWarningPopup.SetActive(true);

        BackButtonManager.Instance.AddBackMessage(gameObject, "PopupOffNewGameWarningPopup");
    }

    public void ClickAlreadyAccountPopupCloseBtn()
    {
        _AlreadyAccountPopup.CloseAlreadyAccountPopup();
    }

    public void ClickNewGameWarningPopupCancelBtn()
    {
        _NewGameWarningPopup.SetActive(false);
    }

    /// <summary>
    /// The reset happens in OnFinishedResetSession, which runs once the SDK finishes resigning the
    /// session.
    /// </summary>
    public void ClickNewGameWarningPopupNewGameStartBtn()
    {
        NFreeSDKManager.Instance.ResignSession(OnFinishedResetSession);
    }

    /// <summary>
    /// Runs the same teardown whatever bResult is. The sign-in flag goes first, then scene, quest,
    /// nickname, user, guild and push state, then both sockets. Last come the packet flags and the
    /// load of the login level with the quick loading image. Singletons that may be absent are
    /// null-checked; AsyncSocket, GuildSocket and GlobalData are used directly, so they must exist
    /// here.
    /// </summary>
    public void OnFinishedResetSession(bool bResult)
    {
        NFreeSDKManager.Instance.mSignIn = false;

        if (SceneChangeMaster.Instance != null)
            SceneChangeMaster.Instance.InitTownScene();

        if (QuestManager.Instance != null)
            QuestManager.Instance.ClearAll();

        if (GameData.Instance != null)
            GameData.Instance.IsCreatedNickName = false;

        if (UserDataManager.Instance != null)
            UserDataManager.Instance.ClearData();

        if (GuildManager.Instance != null)
            GuildManager.Instance.GuildOut();

        // 로컬 푸쉬 초기화
        NFreeSDKManager.Instance.ClearLocalPush();

        // Both game and guild socket connections are cleared before the level load, so the login
        // scene starts without the old session's connections.
        AsyncSocket.Instance.ClearConnections();
        GuildSocket.Instance.ClearConnections();

        GlobalData.Instance.IsReceiveCommunityPacket = false;
        GlobalData.Instance.IsBoobooCalculateStart = false;

        GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK);
        LevelLoadManager.LoadLevel("NewLogin");
    }

    public void ClickNewGameWarningPopupCloseBtn()
    {
        _NewGameWarningPopup.SetActive(false);
    }

    /// <summary>
    /// Disconnects only the first linked account in the order Facebook, Google Play, Game Center.
    /// With both Facebook and Google linked, only Facebook is unlinked. The result comes back
    /// through PostDisconnectChannelDelegate, which refreshes the views.
    /// </summary>
    public void ClickDisconnectWarningPopupDisconnectBtn()
    {
        if (NFreeSDKManager.Instance.IsConnectFaceBook())
        {
            NFreeSDKManager.Instance.DisConnectFaceBook();
        }
        else if (NFreeSDKManager.Instance.IsConnectGooglePlay())
        {
            NFreeSDKManager.Instance.DisConnectGooglePlay();
        }
        else if (NFreeSDKManager.Instance.IsConnectGameCenter())
        {
            NFreeSDKManager.Instance.DisConnectGameCenter();
        }

        // The warning closes right away, without waiting for the disconnect result.
        _DisconnectWarningPopup.SetActive(false);
    }

    public void ClickDisconnectWarningPopupCancelBtn()
    {
        _DisconnectWarningPopup.SetActive(false);
    }

    public void ClickDisconnectWarningPopupCloseBtn()
    {
        _DisconnectWarningPopup.SetActive(false);
    }

    /// <summary>
    /// Handles the SDK's connect result for each account kind. SUCCESS reopens the account view. A
    /// new channel id shows a popup whose OK updates the connect option. An id already in use first
    /// fetches the previous account's nick and level, then shows a comparison popup. Modified info
    /// shows a popup whose OK creates the option. In every popup, Close cancels the option.
    /// </summary>
    public void PostAuthProcessDelegate(NFreeResult result, AccountKind kind)
    {
        // Hidden first, so the busy indicator goes away on every result, including ones with no
        // branch below.
        if (AccountManageProcessingObj != null)
            AccountManageProcessingObj.SetActive(false);

        switch(kind)
        {
            case AccountKind.Google:
                {
                    if (result == NFreeResult.SUCCESS)
                    {
                        OnAccountManage();
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_NEW_CHANNELID)    // 연결 옵션 스타트
                    {
                        // OK and close handlers are set on the shared popup singleton before it is
                        // shown, so its buttons run this flow's option calls and not ones left by
                        // an earlier popup.
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.UpdateChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002818, eRegionCode.NONE),
                                                                    TableManager.GetETCString(350002828, eRegionCode.NONE),
                                                                    0, string.Empty, 350002831, "Button00", 350002832, "Button02", true);
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_USED_CHANNELID)
                    {
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.LoadChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        // Must be assigned before ReqPreviousAccountInfo, because the SDK reports
                        // the previous nick and level through this delegate, which then builds the
                        // popup.
                        NFreeSDKManager.Instance.onAuthUsedChannelDelegate = AuthGoogleUsedChannelDelegate;
                        NFreeSDKManager.Instance.ReqPreviousAccountInfo();
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_INFORMATION_MODIFIED)    // 연결 변경
                    {
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.CreateChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002818, eRegionCode.NONE),
                                                                    TableManager.GetETCString(350002934, eRegionCode.NONE),
                                                                    0, string.Empty, 350002935, "Button00", 350002832, "Button02", true);
                    }
                    else if (result == NFreeResult.PERMISSION)
                    {
                        NFreeDialog.SetLabel(TableManager.GetETCString(350002926, eRegionCode.NONE),
                            TableManager.GetETCString(350002927, eRegionCode.NONE), string.Empty);

                        // A permission result shows a two-choice dialog; accepting starts
                        // ConnectGooglePlay again, which ends up back in this callback, and
                        // declining does nothing.
                        NFreeDialog.ShowSelectDialog(GlobalData.Instance.ProjectName, TableManager.GetETCString(350002495, eRegionCode.NONE), true, delegate (bool bResult)
                        {
                            if (bResult)
                                NFreeSDKManager.Instance.ConnectGooglePlay();
                            else
                            {
                            }
                        });
                    }
                    else
                    {

                    }
                }
                break;
            case AccountKind.GameCenter:
                {
                    if (result == NFreeResult.SUCCESS)
                    {
                        // Game Center clears the saved user-cancel count on success, new id and
                        // used id, but not on modified info, cancel or timeout.
                        GlobalData.Instance.m_PlayerPrefs_IOS_UserCancel_count = 0;
                        OnAccountManage();
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_NEW_CHANNELID)    // 연결 옵션 스타트
                    {
                        GlobalData.Instance.m_PlayerPrefs_IOS_UserCancel_count = 0;
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.UpdateChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002819, eRegionCode.NONE),
                                                                    TableManager.GetETCString(350002829, eRegionCode.NONE),
                                                                    0, string.Empty, 350002831, "Button00", 350002832, "Button02", true);
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_USED_CHANNELID)
                    {
                        GlobalData.Instance.m_PlayerPrefs_IOS_UserCancel_count = 0;
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.LoadChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        NFreeSDKManager.Instance.onAuthUsedChannelDelegate = AuthGameCenterUsedChannelDelegate;
                        NFreeSDKManager.Instance.ReqPreviousAccountInfo();
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_INFORMATION_MODIFIED)    // 연결 변경
                    {
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.CreateChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002819, eRegionCode.NONE),
                                                                    TableManager.GetETCString(350002934, eRegionCode.NONE),
                                                                    0, string.Empty, 350002935, "Button00", 350002832, "Button02", true);
                    }
                    else if (result == NFreeResult.USER_CANCELED)
                    {
                        // no pop up
                    }
                    else if (result == NFreeResult.TIMEOUT)
                    {
                        // On timeout the OS is handed a Game Center URL scheme, which opens the
                        // system app; a user cancel shows nothing.
                        Application.OpenURL("gamecenter:");
                    }
                    else
                    {
                    }
                }
                break;
            // Facebook handles the same results as Game Center minus the permission and URL steps;
            // cancel and timeout are silent.
            case AccountKind.Facebook:
                {
                    if (result == NFreeResult.SUCCESS)
                    {
                        OnAccountManage();
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_NEW_CHANNELID)    // 연결 옵션 스타트
                    {
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.UpdateChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002817, eRegionCode.NONE),
                                                                    TableManager.GetETCString(350002830, eRegionCode.NONE),
                                                                    0, string.Empty, 350002831, "Button00", 350002832, "Button02", true);
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_USED_CHANNELID)
                    {
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.LoadChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        NFreeSDKManager.Instance.onAuthUsedChannelDelegate = AuthFacebookUsedChannelDelegate;
                        NFreeSDKManager.Instance.ReqPreviousAccountInfo();
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_INFORMATION_MODIFIED)    // 연결 변경
                    {
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.CreateChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002817, eRegionCode.NONE),
                                                                    TableManager.GetETCString(350002934, eRegionCode.NONE),
                                                                    0, string.Empty, 350002935, "Button00", 350002832, "Button02", true);
                    }
                    else if (result == NFreeResult.USER_CANCELED)
                    {
                        // no pop up
                    }
                    else if (result == NFreeResult.TIMEOUT)
                    {
                        // no pop up
                    }
                }
                break;
        }
    }

    private void AuthGoogleUsedChannelDelegate(string szNick, int iLevel)
    {
        // The popup body is three pieces joined in order: a header for the account kind, a newline
        // plus the previous account line, and a newline plus the current player's line tinted with
        // an NGUI color tag.
        string szContext = TableManager.GetETCString(350002833, eRegionCode.NONE);

        string str_Context = TableManager.GetETCString(350002836, eRegionCode.NONE);

        str_Context = "\n" + str_Context;
        // %1 and %2 are replaced as plain text. With a template like "%1 Lv.%2", nick "Alpha" and
        // level 12, the line becomes "\nAlpha Lv.12".
        str_Context = str_Context.Replace("%1", szNick);
        str_Context = str_Context.Replace("%2", iLevel.ToString());

        string str_userContext = TableManager.GetETCString(350002837, eRegionCode.NONE);
        str_userContext = "\n[ff0000]" + str_userContext + "[-]";      // red color
        str_userContext = str_userContext.Replace("%1", UserDataManager.Instance.GetMyNick());
        // The current player's nick and level fill the same placeholders, so both accounts can be
        // compared in one popup.
        str_userContext = str_userContext.Replace("%2", UserDataManager.Instance.GetLevel().ToString());

        szContext = szContext + str_Context + str_userContext;

        // The OK and close handlers were set in PostAuthProcessDelegate before the
        // previous-account request, so OK here loads that previous account's channel option.
        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002818, eRegionCode.NONE),
                                                    szContext,
                                                    0, string.Empty, 350002838, "Button00", 350002839, "Button02", true);
    }

    private void AuthGameCenterUsedChannelDelegate(string szNick, int iLevel)
    {
        // Same layout as the Google version; only the header string and the popup title differ.
        string szContext = TableManager.GetETCString(350002834, eRegionCode.NONE);

        string str_Context = TableManager.GetETCString(350002836, eRegionCode.NONE);

        str_Context = "\n" + str_Context;
        str_Context = str_Context.Replace("%1", szNick);
        str_Context = str_Context.Replace("%2", iLevel.ToString());

        string str_userContext = TableManager.GetETCString(350002837, eRegionCode.NONE);
        str_userContext = "\n[ff0000]" + str_userContext + "[-]";      // red color
        str_userContext = str_userContext.Replace("%1", UserDataManager.Instance.GetMyNick());
        str_userContext = str_userContext.Replace("%2", UserDataManager.Instance.GetLevel().ToString());

        szContext = szContext + str_Context + str_userContext;

        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002819, eRegionCode.NONE),
                                                    szContext,
                                                    0, string.Empty, 350002838, "Button00", 350002839, "Button02", true);
    }

    private void AuthFacebookUsedChannelDelegate(string szNick, int iLevel)
    {
        // Same layout again, with the Facebook header and title.
        string szContext = TableManager.GetETCString(350002835, eRegionCode.NONE);

        string str_Context = TableManager.GetETCString(350002836, eRegionCode.NONE);

        str_Context = "\n" + str_Context;
        str_Context = str_Context.Replace("%1", szNick);   //닉네임
        str_Context = str_Context.Replace("%2", iLevel.ToString());

        string str_userContext = TableManager.GetETCString(350002837, eRegionCode.NONE);
        str_userContext = "\n[ff0000]" + str_userContext + "[-]";      // red color
        str_userContext = str_userContext.Replace("%1", UserDataManager.Instance.GetMyNick());
        str_userContext = str_userContext.Replace("%2", UserDataManager.Instance.GetLevel().ToString());

        szContext = szContext + str_Context + str_userContext;

        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002817, eRegionCode.NONE),
                                                    szContext,
                                                    0, string.Empty, 350002838, "Button00", 350002839, "Button02", true);
    }


    /// <summary>
    /// 작업 종료 시, 설정 창을 새로고침한다.
    /// </summary>
    void PostDisconnectChannelDelegate(NFreeResult result, AccountKind kind)
    {
        // Runs after a disconnect. The account view reopens only on success, but
        // TownAccountControl runs either way, so the town controller always follows the SDK's real
        // link state.
        if (AccountManageProcessingObj != null)
            AccountManageProcessingObj.SetActive(false);

        if (result == NFreeResult.SUCCESS)
        {
            OnAccountManage();
        }
        TownAccountControl();
    }

    /// <summary>
    /// 선택한 채널 연결을 취소했을 때 호출되는 대리자 입니다.
    /// </summary>
    void PostSelectCancelConnectOptionDelegate(NFreeResult result, NFreeChannel channelType)
    {
        // Runs when the player cancels a connect option chosen from the auth popup; it refreshes
        // the same way as a disconnect.
        Debug.LogWarning("PostSelectCancelConnectOptionDelegate");
        
        if (AccountManageProcessingObj != null)
            AccountManageProcessingObj.SetActive(false);

        if (result == NFreeResult.SUCCESS)
        {
            OnAccountManage();
        }
        TownAccountControl();
    }

    void PostSelectChannelConnectOptionDelegate(NFreeResult result, NFreeChannel channelType)
    {
        Debug.LogWarning("PostSelectChannelConnectOptionDelegate");

        // Runs after a connect option is applied, with the same hide, reopen and town refresh
        // steps as the other result callbacks.
        if (AccountManageProcessingObj != null)
            AccountManageProcessingObj.SetActive(false);

        if (result == NFreeResult.SUCCESS)
        {
            OnAccountManage();
        }
        TownAccountControl();

        //페이스북 계정 관리 시, 초대 알림을 받은 적이 없으면 초대 리스트를 요청한다
        if (channelType == NFreeChannel.Facebook)
        {
            // The flag stays 0 until a reward acknowledgement sets it to 1. Until then, each
            // Facebook option result starts the chain again: inviter list, then own profile, then
            // reward request.
            if (GlobalData.Instance.m_PlayerPrefs_ReceiveFaceBookInvite == 0)
            {
                NFreeFacebook.RequestInviters(OnRequestInviters);
            }
        }
    }

    /// <summary>
    /// Sets the town account controller from the live link state. Android prefers Google Play over
    /// Facebook, and iPhone prefers Game Center over Facebook. With neither linked, the platform
    /// controller is set to false. Other platforms change nothing, and every call is skipped when
    /// TownMaster or its controller is missing.
    /// </summary>
    private void TownAccountControl()
    {
        // 계정연동에 따른 컨트롤러 처리
        if (Application.platform == RuntimePlatform.Android)
        {
            if (NFreeSDKManager.Instance.IsConnectGooglePlay())
            {
                if (TownMaster.Instance != null && TownMaster.Instance._TownAccountController != null)
                    TownMaster.Instance._TownAccountController.SetGoogleController(true);
            }
            else if (NFreeSDKManager.Instance.IsConnectFaceBook())
            {
                if (TownMaster.Instance != null && TownMaster.Instance._TownAccountController != null)
                    TownMaster.Instance._TownAccountController.SetFacebookController();
            }
            else
            {
                if (TownMaster.Instance != null && TownMaster.Instance._TownAccountController != null)
                    TownMaster.Instance._TownAccountController.SetGoogleController(false);
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (NFreeSDKManager.Instance.IsConnectGameCenter())
            {
                if (TownMaster.Instance != null && TownMaster.Instance._TownAccountController != null)
                    TownMaster.Instance._TownAccountController.SetIPhoneController(true);
            }
            else if (NFreeSDKManager.Instance.IsConnectFaceBook())
            {
                if (TownMaster.Instance != null && TownMaster.Instance._TownAccountController != null)
                    TownMaster.Instance._TownAccountController.SetFacebookController();
            }
            else
            {
                if (TownMaster.Instance != null && TownMaster.Instance._TownAccountController != null)
                    TownMaster.Instance._TownAccountController.SetIPhoneController(false);
            }
        }
        else
        {

        }
    }

    public void OnCommunity()
    {
        // The community web view opens only on Android and iPhone; elsewhere the button does
        // nothing.
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            NFreeUIView.ShowBaseView("COMMUNITY", CDNString.Instance.GetCommunityURL(), true, true, OnShowCommunityView);
        }
    }

    public void OnAsk()
    {
        // The inquiry title comes from CDNString. View state changes go to
        // OnShowCustomerSupportView, which takes no action in any state.
        NFreeUIView.ShowCSInquiryView(CDNString.Instance.GetInquiryTitle(), OnShowCustomerSupportView);
    }

    void OnShowCommunityView(NFreeUIView.NFreeUIViewState viewState)
    {
        switch (viewState)
        {
            case NFreeUIView.NFreeUIViewState.DISPLAYED:
                break;
            case NFreeUIView.NFreeUIViewState.FAILED:
            case NFreeUIView.NFreeUIViewState.CLOSED:
            case NFreeUIView.NFreeUIViewState.REWARDED:
                break;
        }
    }

    void OnShowCustomerSupportView(NFreeUIView.NFreeUIViewState viewState)
    {
        switch (viewState)
        {
            case NFreeUIView.NFreeUIViewState.DISPLAYED:
                break;
            case NFreeUIView.NFreeUIViewState.FAILED:
            case NFreeUIView.NFreeUIViewState.CLOSED:
            case NFreeUIView.NFreeUIViewState.REWARDED:
                break;
        }
    }

    public void OnGameGuide()
    {
        //조각 게임 가이드
        NFreeUIView.ShowBaseView(CDNString.Instance.GetHelpTitle(), CDNString.Instance.GetHelpURL(), true, true, OnShowHelpView);
    }

    void OnShowHelpView(NFreeUIView.NFreeUIViewState viewState)
    {

    }

    /// <summary>
    /// First step of withdrawal: shows the popup in its OK/Cancel layout with the OK-only layout
    /// hidden, and registers OffGameWithdrawal with the back key.
    /// </summary>
    public void OnGameWithdrawal()
    {
        if (WithDrawalPopupObj != null)
            WithDrawalPopupObj.SetActive(true);

        if (OkCancelObj != null)
            OkCancelObj.SetActive(true);

        if (OkOnlyObj != null)
            OkOnlyObj.SetActive(false);

        BackButtonManager.Instance.AddBackMessage(gameObject, "OffGameWithdrawal");
    }

    /// <summary>
    /// Hides the popup and both button layouts, so the next OnGameWithdrawal starts from a known
    /// state.
    /// </summary>
    public void OffGameWithdrawal()
    {
        if (WithDrawalPopupObj != null)
            WithDrawalPopupObj.SetActive(false);

        if (OkCancelObj != null)
            OkCancelObj.SetActive(false);

        if (OkOnlyObj != null)
            OkOnlyObj.SetActive(false);
    }

    /// <summary>
    /// Second confirmation: closes the first popup before showing this one, so the two never show
    /// together, and registers its close with the back key.
    /// </summary>
    public void OnWithDrawalTwice()
    {
        OffGameWithdrawal();

        if (Obj_WithDrawalTwice != null)
            Obj_WithDrawalTwice.SetActive(true);

        BackButtonManager.Instance.AddBackMessage(gameObject, "OffWithDrawalTwice");
    }

    public void OffWithDrawalTwice()
    {
        if (Obj_WithDrawalTwice != null)
            Obj_WithDrawalTwice.SetActive(false);
    }

    public void DoWithDrawal()
    {
        // Sends the unregister request; the result is handled inside ReqWithDrawal's receive
        // delegate.
        ReqWithDrawal(UserDataManager.Instance.GetUserDBKey());
    }

    public void OnWithDrawalNotice()
    {
        // Shown by the withdrawal acknowledgement once the server confirms the unregister.
        if (Obj_WithDrawalNotice != null)
            Obj_WithDrawalNotice.SetActive(true);
    }

    public void OffWithDrawalNotice()
    {
        if (Obj_WithDrawalNotice != null)
            Obj_WithDrawalNotice.SetActive(false);
    }

    /// <summary>
    /// Returns to the login level with a lighter reset than OnFinishedResetSession. It drops the
    /// building list, sets the server warning, resets the town scene, clears both sockets and the
    /// packet flags, and leaves quest, guild and user data alone.
    /// </summary>
    public void GoToLogin()
    {
        UserDataManager.Instance.MyBuildingList = null;

        if (ObjectManager.Instance != null)
            ObjectManager.Instance.SetServerWarnning(true);

        if (SceneChangeMaster.Instance != null)
            SceneChangeMaster.Instance.InitTownScene();


        AsyncSocket.Instance.ClearConnections();
        GuildSocket.Instance.ClearConnections();
        GlobalData.Instance.IsReceiveCommunityPacket = false;
        GlobalData.Instance.IsBoobooCalculateStart = false;

        GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK);
        LevelLoadManager.LoadLevel("NewLogin");
    }

    public void OnHelp()
    {
        // Opens the SDK notice view, with OnShowNoticeView receiving its state changes.
        NFreeUIView.ShowNoticeView(true, CDNString.Instance.GetNoticeTitle(), OnShowNoticeView);
    }

    void OnShowNoticeView(NFreeUIView.NFreeUIViewState viewState)
    {
        switch (viewState)
        {
            case NFreeUIView.NFreeUIViewState.DISPLAYED:
                break;

            case NFreeUIView.NFreeUIViewState.FAILED:
            case NFreeUIView.NFreeUIViewState.CLOSED:
            case NFreeUIView.NFreeUIViewState.REWARDED:
                break;
        }
    }

    public void OnCoupon()
    {
        // Opens the SDK coupon view; the button exists only when Start leaves it active.
        NFreeSDKManager.Instance.ShowCouponView();
    }

    bool IsGeustModeFunction()
    {
        // Returns true only when neither Google Play nor Facebook is linked; the iOS variant below
        // checks Game Center alone.
        if (NFreeSDKManager.Instance.IsConnectGooglePlay())
            return false;
        else if (NFreeSDKManager.Instance.IsConnectFaceBook())
            return false;
        else
            return true;
    }

    bool IsGeustModeFunctionIOS()
    {
        if (NFreeSDKManager.Instance.IsConnectGameCenter())
            return false;
        else
            return true;
    }


    #region AccountManage

    /// <summary>
    /// Called by UIButtonMessage with the tapped row's GameObject. On a device, Google and Facebook
    /// rows connect or disconnect through the SDK, show the busy indicator, and close the popup
    /// right away without waiting for the result. In the editor they flip a saved flag. A Game
    /// Center row only connects, after an authentication check.
    /// </summary>
    public void ClickAccountManageListItem(GameObject btn)
    {

        // Every row built by CreateAccountManageScrollList carries this component; the kind it
        // stores selects the branch below.
        OptionAccountManageListItemView item = btn.GetComponent<OptionAccountManageListItemView>();

        if (item.accountManageKind == AccountManageKind.AccountGoogle)
        {
            if (Application.platform == RuntimePlatform.Android ||
                   Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // device
                if (NFreeSDKManager.Instance.IsConnectGooglePlay())
                {
                    // 계정연결 취소 요청
                    AccountManageProcessingObj.SetActive(true);
                    // The disconnect result arrives through PostDisconnectChannelDelegate; the
                    // connect below reports through PostAuthProcessDelegate.
                    NFreeSDKManager.Instance.DisConnectGooglePlay();
                }
                else
                {
                    // 계정연결 요청
                    AccountManageProcessingObj.SetActive(true);
                    NFreeSDKManager.Instance.ConnectGooglePlay();
                }
            }
            else
            {
                // editor
                GlobalData.Instance.m_PlayerPrefs_AccountManage_Google =
                    (GlobalData.Instance.m_PlayerPrefs_AccountManage_Google == 1) ? 0 : 1;
                // The toggle maps 1 to 0 and any other value to 1: a saved 0 becomes 1, and a
                // stray 2 also becomes 1. The row's look is then reread from the new value.
                item.isApplyState = System.Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_AccountManage_Google);
            }

            // Runs for both device and editor, right after the request, so the settings view
            // redraws before the SDK result arrives.
            settingViewController.ChangeOption();     // Option에서 사용
            PopupOff();
        }
        else if (item.accountManageKind == AccountManageKind.AccountIOS)
        {
            if (Application.platform == RuntimePlatform.Android ||
                   Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // device
                if (NFreeSDKManager.Instance.IsConnectGameCenter())
                {
                    //팝업창 여는 과정 없이 계정창을 닫는다.
                    settingViewController.ChangeOption();     // Option에서 사용
                    // An already linked Game Center row has no disconnect path here; tapping it
                    // only refreshes and closes.
                    PopupOff();
                }
                else
                {
                    // 계정연결 요청
                    AccountManageProcessingObj.SetActive(true);

                    // The authentication check decides the next step. SUCCESS connects and closes,
                    // leaving the busy indicator for PostAuthProcessDelegate to hide. TIMEOUT
                    // hides the indicator, shows a message and closes. Any other result only hides
                    // the indicator and leaves the list open.
                    NFreeSDKManager.Instance.CheckGameCenterAuthenticated(delegate(NFreeResult eResult)
                    {
                        if (eResult == NFreeResult.SUCCESS)
                        {
                            NFreeSDKManager.Instance.ConnectGameCenter();

                            settingViewController.ChangeOption();     // Option에서 사용
                            PopupOff();
                        }
                        else if(eResult == NFreeResult.TIMEOUT)
                        {
                            // 게임센터에 로그인이 안되어 있을 경우 
                            AccountManageProcessingObj.SetActive(false);
                            // The shared popup's OK handler is cleared first, so a handler left by
                            // an earlier popup does not run when this message is dismissed.
                            CommonPopupView.Instance.onOKMethod = null;
                            CommonPopupView.Instance.ShowWindow(string.Empty, TableManager.GetETCString(350003468, eRegionCode.NONE), false);
                                
                            //팝업창 여는 과정 없이 계정창을 닫는다.
                            settingViewController.ChangeOption();     // Option에서 사용
                            PopupOff();
                        }
                        else
                        {
                            AccountManageProcessingObj.SetActive(false);
                        }
                    });
                }
            }
            else
            {
                // editor
                GlobalData.Instance.m_PlayerPrefs_AccountManage_IOS =
                    (GlobalData.Instance.m_PlayerPrefs_AccountManage_IOS == 1) ? 0 : 1;
                // In the editor the Game Center flag toggles like the others, and the popup closes
                // in this same branch.
                item.isApplyState = System.Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_AccountManage_IOS);

                settingViewController.ChangeOption();     // Option에서 사용
                PopupOff();
            }
        }
        else if (item.accountManageKind == AccountManageKind.AccountFacebook)
        {
            if (Application.platform == RuntimePlatform.Android ||
                   Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // device
                if (NFreeSDKManager.Instance.IsConnectFaceBook())
                {
                    // 계정연결 취소 요청
                    AccountManageProcessingObj.SetActive(true);
                    NFreeSDKManager.Instance.DisConnectFaceBook();
                }
                else
                {
                    // 계정연결 요청
                    AccountManageProcessingObj.SetActive(true);
                    NFreeSDKManager.Instance.ConnectFaceBook();
                }
            }
            else
            {
                // editor
                GlobalData.Instance.m_PlayerPrefs_AccountManage_Facebook =
                    (GlobalData.Instance.m_PlayerPrefs_AccountManage_Facebook == 1) ? 0 : 1;
                item.isApplyState = System.Convert.ToBoolean(GlobalData.Instance.m_PlayerPrefs_AccountManage_Facebook);
            }

            // Facebook rows refresh and close the same way as Google rows, whatever the platform.
            settingViewController.ChangeOption();     // Option에서 사용
            PopupOff();
        }
        else
        {
            // A kind outside the three known ones just refreshes and closes.
            settingViewController.ChangeOption();     // Option에서 사용
            PopupOff();
        }
    }

    #endregion

    /// <summary>
    /// SDK callback wired in Start: shows the withdrawal account object and hides the busy
    /// indicator.
    /// </summary>
    void WithDrawalAccount()
    {
        if (Obj_WithDrawal_Account != null)
            Obj_WithDrawal_Account.SetActive(true);

        if (AccountManageProcessingObj != null)
            AccountManageProcessingObj.SetActive(false);
    }

    /// <summary>
    /// Builds the send, receive and error delegates and hands them to AsyncSocket.AsyncProcess. The
    /// socket supplies the receive callback to send_proc, which forwards it with the request.
    /// Replies are told apart by the repository_id string.
    /// </summary>
    public void ReqWithDrawal(long UserDBKey)
    {
        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process recv_proc = null;
        AsyncSocketBase.Error_Process error_proc = null;

        send_proc = delegate(AsyncSocketBase.Recv_Process process)
        {
            WD_ProtocolAuth.CGS_USER_UNREGISTER_REQ req = WD_ProtocolAuth.CGS_USER_UNREGISTER_REQ.CreateInstance();

            AsyncSocket.Instance.Send(req, process);
        };

        recv_proc = delegate(object protocol)
        {
            ReaL.Protocol prot = protocol as ReaL.Protocol;

            // receive message
            if (prot.repository_id() == "WD_ProtocolAuth.GSC_USER_UNREGISTER_ACK")
            {
                WD_ProtocolAuth.GSC_USER_UNREGISTER_ACK ack = prot as WD_ProtocolAuth.GSC_USER_UNREGISTER_ACK;

                OffWithDrawalTwice();
                OnWithDrawalNotice();
                BackButtonManager.Instance.CleanArrayList();

                #region 로그기록
                PjwdLogUtility.Withdrawal();
                #endregion
            }

            // NAK passes its error code to the town error handler; without a TownMaster nothing
            // happens.
            if (prot.repository_id() == "WD_ProtocolAuth.GSC_USER_UNREGISTER_NAK")
            {
                WD_ProtocolAuth.GSC_USER_UNREGISTER_NAK nak = prot as WD_ProtocolAuth.GSC_USER_UNREGISTER_NAK;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(nak.m_wErrorCode, "WD_ProtocolAuth");
            }
        };

        error_proc = delegate(System.Exception error)
        {
            System.Exception ex = error;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    //   나를 초대한 친구 페이스북 ID 리스트 전송
    public void ReqFaceInviteReward(string FaceBookID, List<string> PIDList)
    {
        // Sends the player's Facebook id and up to five inviter PIDs with the same three-delegate
        // pattern as ReqWithDrawal.
        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process recv_proc = null;
        AsyncSocketBase.Error_Process error_proc = null;

        send_proc = delegate(AsyncSocketBase.Recv_Process process)
        {
            WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ req = WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ.CreateInstance();

            // The id is logged only in debug builds; release builds just send it.
            if (Debug.isDebugBuild)
            {
                // 소환인 ID
                string _szFace_ID = FaceBookID;
                Debug.LogError("페북 나어카운트 아이디 :" + _szFace_ID);
            }


            // 소환인 ID
            req.m_szFacebookID = FaceBookID;

            // All five slots start empty, so unused ones go out as empty strings. The switch fills
            // the slots by index and ignores indices past 4. With three PIDs, slots 1 to 3 get
            // values and slots 4 and 5 stay empty.
            req.m_szPID_1 = string.Empty;
            req.m_szPID_2 = string.Empty;
            req.m_szPID_3 = string.Empty;
            req.m_szPID_4 = string.Empty;
            req.m_szPID_5 = string.Empty;

            for (int i = 0; i < PIDList.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        req.m_szPID_1 = PIDList[i];
                        break;
                    case 1:
                        req.m_szPID_2 = PIDList[i];
                        break;
                    case 2:
                        req.m_szPID_3 = PIDList[i];
                        break;
                    case 3:
                        req.m_szPID_4 = PIDList[i];
                        break;
                    case 4:
                        req.m_szPID_5 = PIDList[i];
                        break;
                }
            }

            AsyncSocket.Instance.Send(req, process);
        };

        recv_proc = delegate(object protocol)
        {
            ReaL.Protocol prot = protocol as ReaL.Protocol;

            // receive message
            if (prot.repository_id() == "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK")
            {
                WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK ack = prot as WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK;

                if (Debug.isDebugBuild)
                    Debug.LogWarning("선물함 등록이 들어오는 곳 : WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK");


                // Each gift from the acknowledgement goes into the player's gift list, and the
                // present box then checks for new items when TownMaster exists.
                for (int i = 0; i < ack.m_GiftList.elementVector.Count; i++)
                {
                    if (Debug.isDebugBuild)
                        Debug.LogWarning("KindID : " + ack.m_GiftList.elementVector[i].m_nValueIndex + " Kind : " + ack.m_GiftList.elementVector[i].m_eGiftCategory);

                    UserDataManager.Instance.AddMyGiftList(ack.m_GiftList.elementVector[i]);             //선물함 등록        보상지급관련  포워딩 처리 요청
                }

                //보상지급관련  포워딩 처리 요청, 선물함 갱신
                if (TownMaster.Instance != null)
                    TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();


                // Marks the invite reward as received, so PostSelectChannelConnectOptionDelegate
                // stops starting the inviter chain.
                GlobalData.Instance.m_PlayerPrefs_ReceiveFaceBookInvite = 1;

                // OK only hides the window, replacing any handler left on the shared popup.
                CommonPopupView.Instance.onOKMethod = CommonPopupView.Instance.HideWindow;
                CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350002920, eRegionCode.NONE),
                                                    TableManager.GetETCString(350002921, eRegionCode.NONE), false);
            }

            if (prot.repository_id() == "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK")
            {
                WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK nak = prot as WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK;

                if (Debug.isDebugBuild)
                {
                    Debug.LogWarning("WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK::ErrorCode=" + nak.m_wErrorCode);
                }

                // Error code 35 is only logged in debug builds; every other code goes to the town
                // error handler when TownMaster exists.
                if (TownMaster.Instance != null && nak.m_wErrorCode != 35)
                    TownMaster.Instance.DetectTownError(nak.m_wErrorCode, "WD_ProtocolCommunity");
            }
        };

        error_proc = delegate(System.Exception error)
        {
            System.Exception ex = error;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    // 페이스북 친구 초대 리스트 받아서 리스트에 추가 최대 5명 리스트 전송
    void OnRequestInviters(NFreeResult result, List<NFreeFacebookProfile> kFriendsList)
    {
        // On success the saved inviter list is cleared and refilled with at most the first five
        // PlayerIDs. From seven inviters, indices 0 to 4 are kept and 5 and 6 skipped. A null list
        // returns before clearing, and a failed result changes nothing.
        if (result == NFreeResult.SUCCESS)
        {
            if (kFriendsList == null) // 리스트
                return;

            UserDataManager.Instance.InvitersPIDList.Clear();

            for (int i = 0; i < kFriendsList.Count; i++)
            {
                //5명까지 리스트
                if (i > 4)
                    continue;
                UserDataManager.Instance.InvitersPIDList.Add(kFriendsList[i].PlayerID);
            }

            // 초대받은사람들과는 별개로 자신 정보 조회.
            NFreeFacebook.RequestMyProfile(OnReqMyFaceProfile);
        }
        else
        {
        }
    }

    // 페이스북 본인 Player ID 조회               , FBPlayerID를 위한 조회 패킷
    void OnReqMyFaceProfile(NFreeResult result, NFreeFacebookProfile kProfile)
    {
        if (result == NFreeResult.SUCCESS)
        {
            // The reward request goes out only with at least one inviter. With none, the received
            // flag stays 0 and the chain runs again on the next Facebook option result.
            if (UserDataManager.Instance.InvitersPIDList.Count > 0)
            {
                string FaceBookPIDString = kProfile.FacebookID;
                ReqFaceInviteReward(FaceBookPIDString, UserDataManager.Instance.InvitersPIDList);
            }
        }
        else
        {
        }
    }
}
