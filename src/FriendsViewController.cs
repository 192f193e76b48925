/*
 * Drives the friends screen: it builds NGUI grid rows for made friends, sent and received
 * requests, suggestions, a search result, blocked users and Facebook friends from UserDataManager
 * data, and switches tabs by moving scroll views between the GUI and Hide layers. Row and tab
 * buttons send their clicks here through UIButtonMessage targets set to this object. Row actions
 * open one shared confirmation popup that stores the chosen row in SelectMyFriendListItemView, and
 * the popup's execute button calls a Link* method that issues the server request. Each Req* method
 * hands send, receive and error callbacks to AsyncSocket.AsyncProcess, and an ACK updates
 * UserDataManager lists and rebuilds the affected grids through the Setting* methods.
 * IsServerRequest lets the guarded requests run one at a time, and sending souls to all friends
 * runs as a chain that sends each request only after the previous ACK.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FriendsViewController : GameViewController
{
    /// <summary>
    /// GetUICamera returns this camera's GameObject, or null when no camera is assigned.
    /// </summary>
    public UICamera MenuCamera;
    public GameObject TopParent;
    public GameObject MyReceiveMsgMenu;
    /// <summary>
    /// Guard shared by ReqAddFriend, ReqAcceptRefuseFriend, ReqVisitUser, ReqSendSoulToUser and
    /// ReqVisitFacebookFriendTown. Each of them returns at once while it is true, sets it when its
    /// packet is actually sent, and clears it in its ACK, NAK and error handlers. UIOn and
    /// InitGameView also reset it. Other requests, such as ReqDeleteFriend and the send-all soul
    /// chain, neither check nor set it.
    /// </summary>
    private bool IsServerRequest = false;
    protected WD_Struct.FindUserList SearchFindList = new WD_Struct.FindUserList();
    protected WD_Struct.FindUserInfo SearchFindUser = new WD_Struct.FindUserInfo();
    /// <summary>
    /// Last suggestion list received in ReqSuggestList's ACK, which replaces it whole;
    /// SettingSuggestList filters it through IsSuggestOK. It starts empty, so suggestion grids
    /// built before the first refresh show the empty marker.
    /// </summary>
    protected WD_Struct.FindUserList SuggestList = new WD_Struct.FindUserList();
    /// <summary>
    /// Row picked by the last Open*Window call, except OpenNowRequestFriendWindow, which leaves it
    /// alone. The Link* handlers run by the popup's execute button read its name, seq and server
    /// seq. ReqSendSoulToUser's ACK reads it again for logging, so it must still refer to the same
    /// row when that reply arrives.
    /// </summary>
    protected MyFriendListItemView SelectMyFriendListItemView;
    /// <summary>
    /// Message rows created by AddMyReceiveList, kept so InitNewMsg can switch off the new-message
    /// mark on each of them.
    /// </summary>
    protected    List<MyReceiveMsgListItemView> MyReceiveMsgListItemViewList = new  List<MyReceiveMsgListItemView>();

    public GameObject  EmptyObj;
    public UILabel     EmptyLabel;
    public GameObject  Empty_MyFriend;
    public GameObject  Empty_Suggest;
    public GameObject  Empty_Block;
    public GameObject  Empty_Request;
    public GameObject  Empty_Accept;

    /// <summary>
    /// ScrollViews, Taps and TapControllerViews are parallel arrays indexed by tab: 0 my friends, 1
    /// suggestions and search results, 2 pending requests and 3 Facebook friends, going by how
    /// CheckEmptyList and ForceSelectCategory treat each index. The tab loops index Taps and
    /// TapControllerViews with ScrollViews' positions, so both must be at least as long as
    /// ScrollViews.
    /// </summary>
    public GameObject[] ScrollViews;
    public UICheckbox[] Taps;
    public TapObjectView[] TapControllerViews;

    public FriendListView _MyFriendListView;
    public FriendListView _SearchFindListView;
    public FriendListView _RequestFriendListView;
    public FriendListView _AcceptFriendListView;
    public FriendListView _BlockListtView;
    public FriendListView _MyReceiveMessageListtView;
    public FriendListView _MyFacebookFriendListView;

    public UIInput SearchInput;

    public GameObject PopUpWindow;
    /// <summary>
    /// Shared confirmation popup used by the Open*Window methods. Its execute button's target and
    /// function name are rewritten on each opening, so only the most recent popup's action can run.
    /// </summary>
    public FriendPopupView _FriendPopupView;
    public SendMsgWindowView _SendMsgWindowView;

    /// <summary>
    /// Received friend requests plus unread messages, recomputed from zero by
    /// SettingTotalNewMsgCount each time it runs.
    /// </summary>
    protected int FriendMsgTotalCount;

    public GameObject NewMsgMainObj;
    public UILabel    NewMsgMainCountLabel;
    public GameObject NewRequestFriendObj;
    public UILabel    NewRequestFriendLabel;


    /// <summary>
    /// Parts of the send-all soul button, which CheckActiveAllSendSoulBtn enables or disables
    /// together. AllSendSoulProcessing is shown from the start of the send-all chain until
    /// OnCompleteSendSoulToAll hides it.
    /// </summary>
    public UIImageButton Btn_AllSendSoulBtn;     

    public GameObject AllSendSoulBtn_Active;     
    public UISprite AllSendSoulBtn_Background;
    public UISprite AllSendSoulBtn_Sprite;

    public GameObject AllSendSoulProcessing;

    /// <summary>
    /// Number of ACKs received in the current send-all soul chain; SendSoulAllUser zeroes it and
    /// each ReqSendSoul ACK adds one.
    /// </summary>
    private int                         mSentUserCount;
    
    /// <summary>
    /// True when SettingMyFriendList found at least one made friend whose soul timer is at or below
    /// zero; CheckActiveAllSendSoulBtn turns it into the send-all button's enabled state.
    /// </summary>
    private bool ActiveAllSendSoulBtn = false;

    public GameObject Search_Btn;
    public GameObject Refresh_Btn;

    /// <summary>
    /// Sub-tabs inside tab 2, parallel like ScrollViews. Index 0 shows received requests waiting
    /// for this user's answer, and any other index shows the requests this user sent, as
    /// SettingWaitFriendCount and CheckWaitEmptyList read them.
    /// </summary>
    public GameObject[] WaitScrollViews;
    public UICheckbox[] WaitTabs;
    public TapObjectView[] WaitTapControllerViews;

    /// <summary>
    /// Counts rebuilt together with their lists: MyFriendListCnt and CurrentRequestCnt by
    /// SettingMyFriendList, CurrentRequestCnt again by SettingRequestList, and CurrentAcceptCnt by
    /// SettingAcceptList. LinkReqAddFriend compares CurrentRequestCnt with the request limit, so it
    /// is only as current as the last of those rebuilds.
    /// </summary>
    private int MyFriendListCnt = 0;
    private int CurrentRequestCnt = 0;
    private int CurrentAcceptCnt = 0;

    public UILabel CurrentWaitCountLabel;
    public UILabel MaxWaitCountLabel;
    public GameObject AcceptFriendRefresh_Btn;
    public GameObject RequestFriendRefresh_Btn;

    /// <summary>
    /// Queue for the send-all soul chain. SendSoulAllUser fills it, the head element is the one
    /// sent, an ACK removes that element before the next head is sent, and the chain ends when the
    /// queue is empty or a send fails.
    /// </summary>
    List<WD_Struct.FriendInfo> mNeedToSendSoulList = new List<WD_Struct.FriendInfo>();

    //페이스북 친구 리스트 변수
    public GameObject MyFacebookFriendListItemPrefab;
    /// <summary>
    /// Facebook tab objects. NotFacebookLoginObj takes the list's place when there is no
    /// connection; FacebookTabCheck and FacebookTabBackground are switched so that the check sprite
    /// is on for tab 3 and the background sprite for every other tab.
    /// </summary>
    public GameObject NotFacebookLoginObj;
    public GameObject Obj_FacebookInviteFriend;
    public GameObject Obj_Processing;
    public UIDraggablePanel FacebookFriendDraggablePanel;
    public UIGrid FacebookFriendGrid;
    public UISprite FacebookTabCheck;
    public UISprite FacebookTabBackground;

    List<NFreeFacebookProfile> MyfacebookFriendList = new List<NFreeFacebookProfile>();
    /// <summary>
    /// PlayerIDs of inviters gathered by OnRequestInviters, at most five per callback, and passed
    /// to ReqFaceInviteReward, which fits up to five of them into the packet's PID slots.
    /// </summary>
    List<string> InvitersPIDList = new List<string>();
    
    //페이스북 로그인 처리 관련 변수들
    private bool isConnectedFacebook = false;
    
    /// <summary>
    /// Channel popups that Start hides; the Facebook auth flow below shows its choices through
    /// AuthPopupView.
    /// </summary>
    public GameObject NEW_CHANNEL_Popup;
    public UILabel NEW_CHANNEL_PopupNameLabel;
    public UILabel NEW_CHANNEL_PopupDescriptionLabel;

    public GameObject USED_CHANNEL_Popup;
    public UILabel USED_CHANNEL_PopupNameLabel;
    public UILabel USED_CHANNEL_PopupDescriptionLabel01;
    public UILabel USED_CHANNEL_PopupDescriptionLabel02;
    public UILabel USED_CHANNEL_PopupDescriptionLabel03;

    //페이스북 친구 카운트 변수들
    public GameObject FacebookCountObj;
    public UILabel FacebookCountLabel;

    /// <summary>
    /// Time of the last delete-friend click, compared with the login time to decide whether the
    /// daily delete counter resets.
    /// </summary>
    protected System.DateTime SendDate;

    /// <summary>
    /// Threshold in seconds for the login-time text on rows. With the default of 60, an elapsed
    /// time of 60 shows the fixed table string, while 61 shows the other string with
    /// SecondToViewTime's text in its %1 slot.
    /// </summary>
    public int RightNowTime = 60;

    // 페이스북 도움말
    public GameObject Obj_FaceHelp;
    public UISprite Spr_ScrollBack;

    // 로그인시간 정렬
    private bool isSortLoginTimeDes = false;
    public UICheckbox Tap_SortLoginTime;
    public UISprite SortLoginTimeArrow;
    /// <summary>
    /// Together with isSortLoginTimeDes, which is true for SortByLoginTime order (shortest elapsed
    /// time first), this drives SortLoginTime: when true the direction flips before sorting, and
    /// SortLoginTime sets it back to true at its end.
    /// </summary>
    private bool isButtonLoginTime = true;

    /// <summary>
    /// Rows of made friends in the order AddMyFriendList created them, until SortLoginTime sorts
    /// and renames them. SettingMyFriendList clears it before each rebuild.
    /// </summary>
    public List<MyFriendListItemView> List_MyFriendListView = new List<MyFriendListItemView>();

    /// <summary>
    /// Builds the friend, sent-request and received-request grids once from UserDataManager before
    /// the screen is shown. It then registers PostFacebookFriendReq so the SDK's friend-list reply
    /// rebuilds the Facebook grid, and hides both channel popups.
    /// </summary>
    void Start()
    {
        ListInit();

        NFreeSDKManager.Instance.onPostFacebookFriendReq = PostFacebookFriendReq;

        //페이스북 점검 작업
        NEW_CHANNEL_Popup.SetActive(false);
        USED_CHANNEL_Popup.SetActive(false);
    }

    /// <summary>
    /// Prepares the screen each time it is shown. The guard is cleared first so a request left
    /// pending while the screen was closed does not block new ones. InitTab selects tab 0 before
    /// the lists are rebuilt, so its empty check sees the grids as they were left.
    /// SelectMyFriendMenu runs after the friend and suggestion grids are rebuilt, so its empty
    /// marker matches the new friend grid.
    /// </summary>
    public override void UIOn()
    {
        if (TopParent != null)
            TopParent.SetActive(true);

        IsServerRequest = false;
        BaseInitUSerDataSetting();

        SetBaseMenuBuildingName(TableManager.GetETCString(350001250));
        OnBaseMenu(true);

        InitTab();
        ClosePopup();

        CloseSendMsgWindow();

        SettingMyFriendList();
        SettingSuggestList();


        SelectMyFriendMenu();
        IsViewing = true;
        // Re-applies the state SettingMyFriendList just computed.
        CheckActiveAllSendSoulBtn(ActiveAllSendSoulBtn);
        SettingFindFriendButton();

        SettingWaitFriendInit();

        SetCameraActive(true);

        // Taps[3] is the Facebook tab, the index ForceSelectCategory and OnSelectShopCategory
        // handle as Facebook.
        if (GlobalData.Instance.mBuildType == BuildType.Iran)
        {
            Taps[3].gameObject.SetActive(false);
        }

        Spr_ScrollBack.enabled = true;

        // 구글플레이 / 게임센터 로그인이 되어 있으면 페이스북 탭을 보여주지 않는다
        if (NFreeSDKManager.Instance.IsConnectGooglePlay() || NFreeSDKManager.Instance.IsConnectGameCenter())
        {
            Taps[3].gameObject.SetActive(false);
        }
        else
        {
            Taps[3].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the menu camera's GameObject, or null when MenuCamera is unassigned, rather than
    /// reading .gameObject from a missing camera.
    /// </summary>
    protected override GameObject GetUICamera()
    {
        if (MenuCamera == null)
            return null;
        return MenuCamera.gameObject;
    }

    /// <summary>
    /// Hides the screen; clearing IsViewing also stops LateUpdate's per-frame grid repositioning.
    /// </summary>
    public override void UIOff()
    {
        if (TopParent != null)
            TopParent.SetActive(false);

        IsViewing = false;

        SetCameraActive(false);
    }

    /// <summary>
    /// Only resets the request guard, so any guarded request can be sent again.
    /// </summary>
    public override void InitGameView()
    {
        IsServerRequest = false;
    }

    /// <summary>
    /// Repositions the list grids every frame while the screen is visible, so rows added or
    /// destroyed since the last frame are laid out again even when the code that changed them did
    /// not call Reposition. Each grid is checked for null before use.
    /// </summary>
    void LateUpdate()
    {
        if (IsViewing == false)
            return;

        if (_SearchFindListView.FriendListGrid != null)
            _SearchFindListView.FriendListGrid.Reposition();

        if (_MyFriendListView.FriendListGrid != null)
            _MyFriendListView.FriendListGrid.Reposition();

        if (_RequestFriendListView.FriendListGrid != null)
            _RequestFriendListView.FriendListGrid.Reposition();

        if (_RequestFriendListView.FriendListGrid != null)
            _RequestFriendListView.FriendListGrid.Reposition();

        if (_AcceptFriendListView.FriendListGrid != null)
            _AcceptFriendListView.FriendListGrid.Reposition();

        if (_MyReceiveMessageListtView.FriendListGrid != null)
            _MyReceiveMessageListtView.FriendListGrid.Reposition();
    }

    /// <summary>
    /// Builds the my-friends grid and both pending grids; SettingRequestList and SettingAcceptList
    /// also refresh the new-message badge through SettingTotalNewMsgCount.
    /// </summary>
    void ListInit()
    {
        SettingMyFriendList();
        SettingRequestList();
        SettingAcceptList();
    }

    // 친구생성후 접속 처음 Tap
    void InitTab()
    {
        // Points every tab checkbox's UIButtonMessage at this object so a tab click reaches its
        // handler here, then opens tab 0.
        for (int i = 0; i < Taps.Length; ++i)
        {
            Taps[i].gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
        }

        ForceSelectCategory(0);
    }

    // Tap 버튼 누르면 Category 선택
    public void ForceSelectCategory(int Number)
    {
        // Shows tab Number and hides the rest. The chosen scroll view moves to the "GUI" layer and
        // is activated, every other one moves to "Hide" and is deactivated, and the checkbox and
        // tab view states follow. For Number 1, ScrollViews[1] becomes visible while indices 0, 2
        // and 3 are hidden. A Number outside the array leaves every tab hidden.
        for (int i = 0; i < ScrollViews.Length; ++i)
        {
            GameObject ScrollView = ScrollViews[i];
            GameObject Tap = Taps[i].gameObject;
            NGUITools.SetLayer(ScrollView, LayerMask.NameToLayer(i == Number ? "GUI" : "Hide"));
            if (i == Number)
            {
                Tap.GetComponent<UICheckbox>().isChecked = true;
                ScrollView.gameObject.SetActive(true);
                TapControllerViews[i].Checked();
                TapControllerViews[i].OnNew();
            }
            else
            {
                Tap.GetComponent<UICheckbox>().isChecked = false;
                ScrollView.gameObject.SetActive(false);
                TapControllerViews[i].DisCheck();
                TapControllerViews[i].OffNew();
            }
        }

        // The Facebook friend count is hidden on every tab switch. For tab 3 it comes back only
        // when SettingMyFacebookFriendList runs.
        FacebookCountObj.SetActive(false);

        if (Number == 3)
        {
            FacebookTabCheck.enabled = true;
            FacebookTabBackground.enabled = false;

            // Facebook login is handled only on iPhone and Android builds; other platforms show
            // the not-logged-in panel instead of a list.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if (NFreeSDKManager.Instance.IsConnectFaceBook() == false)
                {
                    _MyFacebookFriendListView.gameObject.SetActive(false);
                    NotFacebookLoginObj.SetActive(true);
                }
                else
                {
                    CreateFacebookFriendWindow();
                }
            }
            else
            {
                NotFacebookLoginObj.SetActive(true);
            }
        }
        else
        {
            NotFacebookLoginObj.SetActive(false);
            FacebookTabCheck.enabled = false;
            FacebookTabBackground.enabled = true;
        }

        // Categories other than 0, 1 and 2 leave every empty marker hidden.
        CheckEmptyList(Number);
    }

    // 친구신청 및 수락 대기 선택
    public void OnSelectShopCategory(GameObject go)
    {
        // Tab click handler called by UIButtonMessage with the clicked button's GameObject. Its
        // ButtonObjectController.BtnIndex plays the role of Number in ForceSelectCategory, but the
        // checkboxes' isChecked is left alone. A GameObject without that component changes
        // nothing.
        ButtonObjectController bo = go.GetComponent<ButtonObjectController>();

        if (bo != null)
        {
            Spr_ScrollBack.enabled = true;

            for (int i = 0; i < ScrollViews.Length; ++i)
            {
                GameObject ScrollView = ScrollViews[i];
                NGUITools.SetLayer(ScrollView, LayerMask.NameToLayer(i == bo.BtnIndex ? "GUI" : "Hide"));

                if (i == bo.BtnIndex)
                {
                    ScrollView.gameObject.SetActive(true);
                    TapControllerViews[i].Checked();
                    TapControllerViews[i].OnNew();
                }
                else
                {
                    ScrollView.gameObject.SetActive(false);
                    TapControllerViews[i].DisCheck();
                    TapControllerViews[i].OffNew();
                }
            }

            // Leaving tab 2 deactivates both sub-tab scroll views. Entering it always opens
            // sub-tab 0, the received requests, which also rebuilds that list.
            if (bo.BtnIndex != 2)
            {
                for (int i = 0; i < WaitScrollViews.Length; i++)
                {
                    WaitScrollViews[i].SetActive(false);
                }
            }
            else
            {
                ForceSelectCategoryToWait(0);
            }

            FacebookCountObj.SetActive(false);
            Obj_FacebookInviteFriend.SetActive(false);

            // 페이스북 친구 선택했으면..
            if (bo.BtnIndex == 3)
            {
                // The scroll background sprite is turned off only for the Facebook tab; the start
                // of this method turns it back on for every other tab.
                Spr_ScrollBack.enabled = false;
                FacebookTabCheck.enabled = true;
                FacebookTabBackground.enabled = false;

                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                {
                    if (NFreeSDKManager.Instance.IsConnectFaceBook() == false)
                    {
                        _MyFacebookFriendListView.gameObject.SetActive(false);
                        NotFacebookLoginObj.SetActive(true);
                    }
                    else
                    {
                        CreateFacebookFriendWindow();
                    }
                }
                else
                {
                    NotFacebookLoginObj.SetActive(true);
                }
            }
            else
            {
                NotFacebookLoginObj.SetActive(false);
                FacebookTabCheck.enabled = false;
                FacebookTabBackground.enabled = true;
            }

            // 비어있는 리스트가 있을때
            CheckEmptyList(bo.BtnIndex);
        }
    }

    // 비어있는 리스트 체크
    void CheckEmptyList(int category)
    {
        // Clears all five empty markers, then shows the one for category 0 (my friends), 1
        // (suggestions) or 2 (received requests) when that grid has no children. Rows passed to
        // Destroy earlier in the same frame are still counted until Unity removes them at the end
        // of the frame.
        Empty_MyFriend.SetActive(false);
        Empty_Suggest.SetActive(false);
        Empty_Block.SetActive(false);
        Empty_Request.SetActive(false);
        Empty_Accept.SetActive(false);

        if(category == 0)
        {
            if(_MyFriendListView.FriendListGrid.transform.childCount<=0)
            {
                Empty_MyFriend.SetActive(true);
            }
            else
            {
                Empty_MyFriend.SetActive(false);
            }
        }
        else if(category == 1)
        {
            if (_SearchFindListView.FriendListGrid.transform.childCount <= 0)
            {
                Empty_Suggest.SetActive(true);
            }
            else
            {
                Empty_Suggest.SetActive(false);
            }
        }
        else if (category == 2)
        {
            if (_AcceptFriendListView.FriendListGrid.transform.childCount <= 0)
            {
                Empty_Accept.SetActive(true);
            }
            else
            {
                Empty_Accept.SetActive(false);
            }
        }
    }

    // 비어있는 리스트 체크
    void CheckWaitEmptyList(int category)
    {
        // Same pattern for the sub-tabs of tab 2: category 0 checks the received-request grid and
        // category 1 the sent-request grid.
        Empty_MyFriend.SetActive(false);
        Empty_Suggest.SetActive(false);
        Empty_Block.SetActive(false);
        Empty_Request.SetActive(false);
        Empty_Accept.SetActive(false);

        if (category == 0)
        {
            if (_AcceptFriendListView.FriendListGrid.transform.childCount <= 0)
            {
                Empty_Accept.SetActive(true);
            }
            else
            {
                Empty_Accept.SetActive(false);
            }
        }
        else if (category == 1)
        {
            if (_RequestFriendListView.FriendListGrid.transform.childCount <= 0)
            {
                Empty_Request.SetActive(true);
            }
            else
            {
                Empty_Request.SetActive(false);
            }
        }
    }

    //친구신청 및 수락 대기 후접속 초기 Tap
    public void ForceSelectCategoryToWait(int Number)
    {
        // Selects sub-tab Number the way ForceSelectCategory selects main tabs. It then rebuilds
        // that sub-tab's list and count labels before the empty check, so the empty marker
        // reflects the freshly built grid.
        for (int i = 0; i < WaitScrollViews.Length; ++i)
        {
            GameObject ScrollView = WaitScrollViews[i];
            GameObject Tap = WaitTabs[i].gameObject;
            NGUITools.SetLayer(ScrollView, LayerMask.NameToLayer(i == Number ? "GUI" : "Hide"));
            if (i == Number)
            {
                Tap.GetComponent<UICheckbox>().isChecked = true;
                ScrollView.gameObject.SetActive(true);
                WaitTapControllerViews[i].Checked();
                WaitTapControllerViews[i].OnNew();
            }
            else
            {
                Tap.GetComponent<UICheckbox>().isChecked = false;
                ScrollView.gameObject.SetActive(false);
                WaitTapControllerViews[i].DisCheck();
                WaitTapControllerViews[i].OffNew();
            }
        }

        SettingWaitFriendCount(Number);
        CheckWaitEmptyList(Number);
    }

    /// <summary>
    /// Sub-tab click handler. It matches ForceSelectCategoryToWait except that the checkboxes are
    /// not touched, because the clicked checkbox handles its own state.
    /// </summary>
    public void OnSelectShopCategoryToWait(GameObject go)
    {
        ButtonObjectController bo = go.GetComponent<ButtonObjectController>();

        if (bo != null)
        {
            for (int i = 0; i < WaitScrollViews.Length; ++i)
            {
                GameObject ScrollView = WaitScrollViews[i];
                NGUITools.SetLayer(ScrollView, LayerMask.NameToLayer(i == bo.BtnIndex ? "GUI" : "Hide"));

                if (i == bo.BtnIndex)
                {
                    ScrollView.gameObject.SetActive(true);
                    WaitTapControllerViews[i].Checked();
                    WaitTapControllerViews[i].OnNew();
                }
                else
                {
                    ScrollView.gameObject.SetActive(false);
                    WaitTapControllerViews[i].DisCheck();
                    WaitTapControllerViews[i].OffNew();
                }
            }

            SettingWaitFriendCount(bo.BtnIndex);
        }
        CheckWaitEmptyList(bo.BtnIndex);
    }

    /// <summary>
    /// Rebuilds one pending list and shows its count against its table limit. Index 0 uses the
    /// received-request list and GT_FRIEND_RECEIVE; any other index uses the sent-request list and
    /// GT_FRIEND_REQUEST. For example, 3 received requests with a receive limit of 30 make the
    /// labels read 3 and 30.
    /// </summary>
    private void SettingWaitFriendCount(int btnIndex)
    {
        if (btnIndex == 0)
        {
            SettingAcceptList();
            CurrentWaitCountLabel.text = CurrentAcceptCnt.ToString();
            MaxWaitCountLabel.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_FRIEND_RECEIVE).GlobalTypeValue.ToString();
        }
        else
        {
            SettingRequestList();
            CurrentWaitCountLabel.text = CurrentRequestCnt.ToString();
            MaxWaitCountLabel.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_FRIEND_REQUEST).GlobalTypeValue.ToString();
        }
    }

    /// <summary>  
    ///  새 메시지 표시를 모두 끈다
    /// </summary> 
    void InitNewMsg()
    {
        // Turns off the new mark on every message row, the main badge, the town folder alarm and
        // the new-request badge. GlobalData's FriendMenuNewObject is cleared only when
        // TownMaster.Instance exists, together with the folder alarm.
        foreach (MyReceiveMsgListItemView bMsg in MyReceiveMsgListItemViewList)
        {
            bMsg.OffNewMsg();
        }

        if(NewMsgMainObj != null)
            NewMsgMainObj.SetActive(false);

        if(TownMaster.Instance != null)
        {
            TownMaster.Instance.OffFolderBtnNewAlram();
            GlobalData.Instance.FriendMenuNewObject = false;
        }

        if(NewRequestFriendObj != null)
            NewRequestFriendObj.SetActive(false);
    }

    /// <summary>
    /// Hides the shared popup; SelectMyFriendListItemView keeps its last row.
    /// </summary>
    protected void ClosePopup()
    {
        if (PopUpWindow != null)
            PopUpWindow.SetActive(false);
    }

    /// <summary>  
    ///  내 친구 리스트를 설정한다
    /// </summary> 
    public void SettingMyFriendList()
    {
        // Rebuilds the my-friends grid from MyFriendList. Only FRIEND_MADE entries get rows,
        // FRIEND_REQUESTER entries are only counted, and the send-all button is enabled when any
        // made friend's soul timer is at or below zero. For example, entries made/0 s, made/3600 s
        // and requester give MyFriendListCnt 2, CurrentRequestCnt 1 and an enabled button. Old
        // rows are removed through TownMaster only when both the grid and its drag panel are set,
        // while List_MyFriendListView is cleared regardless.
        if (_MyFriendListView.FriendListGrid != null && _MyFriendListView.DPanel_FriendList != null)
        {
            TownMaster.Instance.InitDragPanel(ref _MyFriendListView.DPanel_FriendList);
            TownMaster.Instance.DeleteGridList(_MyFriendListView.FriendListGrid);
        }
        if (List_MyFriendListView != null)
        {
            List_MyFriendListView.Clear();
        }

        // The flag and both counters restart at zero before the loop recounts them.
        ActiveAllSendSoulBtn = false;

        MyFriendListCnt = 0;
        CurrentRequestCnt = 0;


        if (UserDataManager.Instance.MyFriendList.elementVector.Count > 0)
        {

            if(EmptyObj != null)
                EmptyObj.SetActive(false);
            foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
            {
                if (Friend.m_eState == WD_Define.FRIEND_STATE.FRIEND_MADE)
                {
                    AddMyFriendList(Friend, _MyFriendListView.FriendListGrid);
                    MyFriendListCnt++;
                }

                if (Friend.m_eState == WD_Define.FRIEND_STATE.FRIEND_REQUESTER)
                {
                    CurrentRequestCnt++;
                }
                
                // This is the same test SendSoulAllUser uses to queue friends, so the button is
                // enabled exactly when that queue would be non-empty for the current data.
                if (Friend.m_eState == WD_Define.FRIEND_STATE.FRIEND_MADE && Friend.m_nSoulRemainSec <= 0)
                {
                    ActiveAllSendSoulBtn = true;
                }
            }
        }
        else
        {
            // EmptyObj appears only when MyFriendList is entirely empty; a list holding only
            // pending entries hides it even though the grid gets no rows.
            if(EmptyObj != null)
                EmptyObj.SetActive(true);
        }

        CheckActiveAllSendSoulBtn(ActiveAllSendSoulBtn);

        _MyFriendListView.FriendListNowCount.text = MyFriendListCnt.ToString();
        _MyFriendListView.FriendListMaxCount.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_FRIEND_LIMIT).GlobalTypeValue.ToString();

        // The count labels are set before this layout, and SortLoginTime runs last to order and
        // rename the new rows.
        _MyFriendListView.FriendListGrid.repositionNow = true;
        _MyFriendListView.FriendListGrid.Reposition();

        SortLoginTime();
    }

    /// <summary>  
    ///  검색한 친구 정보를 표기한다
    /// </summary> 
    public void SettingSerchFindFriendList(WD_Struct.FindUserInfo User)
    {
        // Shows one search result in the grid shared with suggestions, so a search replaces the
        // suggestion rows. A found user scrolls the drag panel back to its start so the single row
        // is visible. A null user shows EmptyObj with its own table string.
        if (_SearchFindListView.FriendListGrid != null && _SearchFindListView.DPanel_FriendList != null)
        {
            TownMaster.Instance.InitDragPanel(ref _SearchFindListView.DPanel_FriendList);
            TownMaster.Instance.DeleteGridList(_SearchFindListView.FriendListGrid);
        }

        if (User != null)
        {
            AddSearchFindList(User, _SearchFindListView.FriendListGrid);
            _SearchFindListView.FriendListGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();

            EmptyObj.SetActive(false);
            
        }
        else
        {
            EmptyLabel.text = TableManager.GetETCString(350001253);
            EmptyObj.SetActive(true);
        }

        _SearchFindListView.FriendListGrid.repositionNow = true;
        _SearchFindListView.FriendListGrid.Reposition();
    }

    /// <summary>  
    ///  블랙리스트를 설정한다
    /// </summary> 
    public void SettingBlockList()
    {
        // Rebuilds the block grid with one row per MyBlockList entry and shows the count against
        // GT_FRIEND_LIMIT, the same limit the friend tab displays. An empty list shows EmptyObj
        // with its own table string.
        if (_BlockListtView.FriendListGrid != null && _BlockListtView.DPanel_FriendList != null)
        {
            TownMaster.Instance.InitDragPanel(ref _BlockListtView.DPanel_FriendList);
            TownMaster.Instance.DeleteGridList(_BlockListtView.FriendListGrid);
        }

        int BlockListCnt = 0;

        if (UserDataManager.Instance.MyBlockList.elementVector.Count > 0)
        {
            foreach (WD_Struct.BanUserInfo BanUser in UserDataManager.Instance.MyBlockList.elementVector)
            {
                AddBlockList(BanUser, _BlockListtView.FriendListGrid);
                BlockListCnt++;
            }
            EmptyObj.SetActive(false);
        }
        else
        {
            EmptyLabel.text = TableManager.GetETCString(350001254);
            EmptyObj.SetActive(true);
        }

        _BlockListtView.FriendListNowCount.text = BlockListCnt.ToString();
        _BlockListtView.FriendListMaxCount.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_FRIEND_LIMIT).GlobalTypeValue.ToString();

        _BlockListtView.FriendListGrid.repositionNow = true;
        _BlockListtView.FriendListGrid.Reposition();
    }

    /// <summary>  
    ///  소셜 하단바 아래에 표시되는 새로운 메시지 개수를 표기한다.
    /// </summary> 
    public void SettingTotalNewMsgCount()
    {
        // Counts received requests (FRIEND_REQUESTEE) plus unread messages and shows the sum on
        // the main badge; two requests and three unread messages show 5. A sum above zero also
        // raises the town folder alarm and GlobalData's flag, and zero lowers both, each only when
        // TownMaster.Instance exists.
        FriendMsgTotalCount = 0;

        foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if (Friend.m_eState == WD_Define.FRIEND_STATE.FRIEND_REQUESTEE)
            {
                ++FriendMsgTotalCount;
            }
        }

        foreach (WD_Struct.MessageInfo Msg in UserDataManager.Instance.MyReceiveMessageList.elementVector)
        {
            if (Msg.m_eReadType == WD_Define.MSG_READ_TYPE.MRT_NOT_READ)
                FriendMsgTotalCount++;
        }

        if (FriendMsgTotalCount > 0)
        {
            NewMsgMainCountLabel.text = FriendMsgTotalCount.ToString();
            NewMsgMainObj.SetActive(true);

            if(TownMaster.Instance != null)
            {
                TownMaster.Instance.OnFolderBtnNewAlram();
                GlobalData.Instance.FriendMenuNewObject = true;
            }
        }
        else
        {
            NewMsgMainObj.SetActive(false);

            if (TownMaster.Instance != null)
            {
                TownMaster.Instance.OffFolderBtnNewAlram();
                GlobalData.Instance.FriendMenuNewObject = false;
            }

        } 
    }

    /// <summary>
    /// Locks both pending-list refresh buttons for the cooldown, with the coroutine started by
    /// name. It then asks the server for the friend list with Type 1, so the reply rebuilds the
    /// sent-request sub-tab.
    /// </summary>
    public void RefreshRequestList()
    {
        StartCoroutine("RefreshRequestFriendBtnControll");
        ReqMyFriendList(UserDataManager.Instance.GetUserDBKey(), 1);
    }
    
    /// <summary>  
    ///  요청 대기 리스트
    /// </summary> 
    public void SettingRequestList()
    {
        // Rebuilds the sent-request grid from FRIEND_REQUESTER entries and recounts
        // CurrentRequestCnt. An empty MyFriendList shows EmptyObj and hides the new-request badge.
        // In every case the new-message badge is recomputed before the grid is laid out.
        if (_RequestFriendListView.FriendListGrid != null && _RequestFriendListView.DPanel_FriendList != null)
        {
            TownMaster.Instance.InitDragPanel(ref _RequestFriendListView.DPanel_FriendList);
            TownMaster.Instance.DeleteGridList(_RequestFriendListView.FriendListGrid);
        }

        CurrentRequestCnt = 0;
        if (UserDataManager.Instance.MyFriendList.elementVector.Count > 0)
        {
            foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
            {
                if (Friend.m_eState == WD_Define.FRIEND_STATE.FRIEND_REQUESTER)
                {
                    AddRequestFriendList(Friend, _RequestFriendListView.FriendListGrid);
                    CurrentRequestCnt++;
                }
            }
        }
        else
        {
            EmptyObj.SetActive(true);
            NewRequestFriendObj.SetActive(false);
        }

        SettingTotalNewMsgCount();
        _RequestFriendListView.FriendListGrid.repositionNow = true;
        _RequestFriendListView.FriendListGrid.Reposition();
    }

    /// <summary>
    /// Same as RefreshRequestList but with Type 0, so the reply rebuilds the received-request
    /// sub-tab.
    /// </summary>
    public void RefreshAcceptList()
    {
        StartCoroutine("RefreshRequestFriendBtnControll");
        ReqMyFriendList(UserDataManager.Instance.GetUserDBKey(), 0);
    }

    /// <summary>  
    ///  수락대기 리스트 
    /// </summary> 
    public void SettingAcceptList()
    {
        // Rebuilds the received-request grid from FRIEND_REQUESTEE entries. A non-zero
        // CurrentAcceptCnt shows the new-request badge with that number and hides Empty_Accept,
        // and zero or an empty MyFriendList does the reverse.
        if (_AcceptFriendListView.FriendListGrid != null && _AcceptFriendListView.DPanel_FriendList != null)
        {
            TownMaster.Instance.InitDragPanel(ref _AcceptFriendListView.DPanel_FriendList);
            TownMaster.Instance.DeleteGridList(_AcceptFriendListView.FriendListGrid);
        }

        CurrentAcceptCnt = 0;
        if (UserDataManager.Instance.MyFriendList.elementVector.Count > 0)
        {
            foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
            {
                if (Friend.m_eState == WD_Define.FRIEND_STATE.FRIEND_REQUESTEE)
                {
                    AddAcceptFriendList(Friend, _AcceptFriendListView.FriendListGrid);
                    CurrentAcceptCnt++;
                }
            }

            if (CurrentAcceptCnt > 0)
            {
                NewRequestFriendLabel.text = CurrentAcceptCnt.ToString();
                NewRequestFriendObj.SetActive(true);
                Empty_Accept.SetActive(false);
            }
            else
            {
                NewRequestFriendObj.SetActive(false);
                Empty_Accept.SetActive(true);
            }
        }
        else
        {
            NewRequestFriendObj.SetActive(false);
            Empty_Accept.SetActive(true);
        }

        SettingTotalNewMsgCount();
        _AcceptFriendListView.FriendListGrid.repositionNow = true;
        _AcceptFriendListView.FriendListGrid.Reposition();
    }

    /// <summary>  
    ///  친구 추천 리스트
    /// </summary> 
    public void SettingSuggestList()
    {

        // Rebuilds the suggestion grid from SuggestList, skipping users IsSuggestOK rejects.
        // Empty_Suggest shows when the list is empty or every entry was rejected. For example,
        // four suggestions of which one is this user and one is already in the friend list produce
        // two rows and a hidden marker.
        if (_SearchFindListView.FriendListGrid != null && _SearchFindListView.DPanel_FriendList != null)
        {
            TownMaster.Instance.InitDragPanel(ref _SearchFindListView.DPanel_FriendList);
            TownMaster.Instance.DeleteGridList(_SearchFindListView.FriendListGrid);
        }

        if (SuggestList.elementVector.Count > 0)
        {
            bool CheckEmpty = true;

            foreach (WD_Struct.FindUserInfo SuggestUser in SuggestList.elementVector)
            {
                if (IsSuggestOK(SuggestUser))
                {
                    AddSearchFindList(SuggestUser, _SearchFindListView.FriendListGrid);
                    CheckEmpty = false;
                }
            }
            Empty_Suggest.SetActive(CheckEmpty);
        }
        else
        {
            EmptyLabel.text = TableManager.GetETCString(350001256);
            Empty_Suggest.SetActive(true);
        }

        _SearchFindListView.FriendListGrid.repositionNow = true;
        _SearchFindListView.FriendListGrid.Reposition();
    }

    /// <summary>
    /// Enabling sets the button message's function to SendSoulAllUser, turns on the scale effect
    /// and uses the Button16 sprite. Disabling clears the function name so a click no longer
    /// reaches SendSoulAllUser, turns the scale effect off and switches to Button03.
    /// </summary>
    private void CheckActiveAllSendSoulBtn(bool bActive)
    {
        if (bActive)
        {
            AllSendSoulBtn_Active.GetComponent<UIButtonMessage>().functionName = "SendSoulAllUser";
            AllSendSoulBtn_Active.GetComponent<UIButtonScale>().enabled = true;
            Btn_AllSendSoulBtn.isEnabled = true;
            AllSendSoulBtn_Background.spriteName = "Button16";
        }
        else
        {
            AllSendSoulBtn_Active.GetComponent<UIButtonMessage>().functionName = string.Empty;
            AllSendSoulBtn_Active.GetComponent<UIButtonScale>().enabled = false;
            Btn_AllSendSoulBtn.isEnabled = false;
            AllSendSoulBtn_Background.spriteName = "Button03";
        }
    }
    
    // 친구 찾기 버튼
    private void SettingFindFriendButton()
    {
        // Routes the search and suggestion-refresh buttons' messages to this object.
        Search_Btn.GetComponent<UIButtonMessage>().target = this.gameObject;
        Refresh_Btn.GetComponent<UIButtonMessage>().target = this.gameObject;
    }

    /// <summary>
    /// Routes every sub-tab checkbox's message to this object, as InitTab does for the main tabs.
    /// </summary>
    private void SettingWaitFriendInit()
    {
        for (int i = 0; i < WaitTabs.Length; ++i)
        {
            WaitTabs[i].gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
        }
    }


    /// <summary> 
    ///  추천 리스트가 유효한지 체크한다
    /// </summary> 
    /// <param name="User"></param> 
    protected bool IsSuggestOK(WD_Struct.FindUserInfo User)
    {
        // A suggestion passes only if its nick differs from this user's nick, from every
        // MyFriendList entry in any state, and from every blocked user. These comparisons are
        // exact and case-sensitive, unlike the ToLower checks SearchFriend uses.
        if (UserDataManager.Instance.GetMyNick() == User.m_UserNick)
            return false;

        foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if (Friend.m_UserNick == User.m_UserNick)
                return false;
        }

        foreach (WD_Struct.BanUserInfo Ban in UserDataManager.Instance.MyBlockList.elementVector)
        {
            if (Ban.m_UserNick == User.m_UserNick)
                return false;
        }

        return true;
    }

    /// <summary>  
    ///  검색리스트, 블랙리스트를 자식들을 확인하고 모두 삭제한다.
    /// </summary> 
    /// <param name="Grid"></param>    
    public void InitListGrid(UIGrid Grid)
    {
        // Destroys every child of Grid and then detaches them all. Destroy takes effect only at
        // the end of the frame, so detaching is what makes childCount read zero straight away. A
        // null grid is ignored.
        if (Grid != null)
        {
            Transform[] DeleteChild = new Transform[Grid.transform.childCount];
            for (int idx = 0; idx < Grid.transform.childCount; idx++)
            {
                DeleteChild[idx] = Grid.transform.GetChild(idx);
                Destroy(DeleteChild[idx].gameObject);
            }
            Grid.transform.DetachChildren();

            Grid.repositionNow = true;
            Grid.Reposition();
        }
    }

    /// <summary> 
    ///  내 패널에 다이렉트 메니지를 추가한다
    /// </summary> 
    public void AddMyReceiveList(WD_Struct.MessageInfo _Msg, UIGrid Grid)
    {
        // Adds one received-message row. The sender's level and identifiers are copied from the
        // MyFriendList entry with the same nick, so a sender missing from that list keeps the
        // prefab's values. Read messages show no new mark, while any other read type shows it. The
        // row is also kept in MyReceiveMsgListItemViewList.
        GameObject D_Item = (GameObject)Instantiate(_MyReceiveMessageListtView.FriendListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        MyReceiveMsgListItemView DMsg = D_Item.GetComponent<MyReceiveMsgListItemView>();

        DMsg.User_Name.text = _Msg.m_szSenderNick;

        if (_Msg.m_eReadType == WD_Define.MSG_READ_TYPE.MRT_READ)
            DMsg.OffNewMsg();
        else
            DMsg.OnNewMsg();

        foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if (_Msg.m_szSenderNick == Friend.m_UserNick)
            {
                DMsg.User_Level.text = Friend.m_nLevel.ToString();
                DMsg.FriendSeq = Friend.m_nIdentity;
                DMsg.byServerSeq = Friend.m_byDBIndex;
            }
        }

        DMsg.RemainTime.text = TownMaster.Instance.SecondToViewTime(_Msg.m_nElaspedSec);
        DMsg.Msg.text = _Msg.m_szMessage;

        DMsg.SendMsgMsg.target = this.gameObject;
        DMsg.VisitUserMsg.target = this.gameObject;

        //Name
        D_Item.name = (99999999 - _Msg.m_nMessageKey).ToString();
        // The name set just above is 99999999 minus the message key, so in name order a larger key
        // comes first: key 10 gives 99999989, which sorts before key 5's 99999994.
        D_Item.transform.parent = Grid.transform;
        D_Item.transform.localPosition = new Vector3(0, 0, 0);
        D_Item.transform.localScale = new Vector3(1, 1, 1);

        // The row's own UIPanel is removed so the row is drawn by the grid's panel rather than as
        // a separate panel.
        if (D_Item.GetComponent<UIPanel>() != null)
            Destroy(D_Item.GetComponent<UIPanel>());

        MyReceiveMsgListItemViewList.Add(DMsg);
    }

    /// <summary> 
    ///  내 친구 리스트에 아이템을 추가한다
    /// </summary> 
    public void AddMyFriendList(WD_Struct.FriendInfo Friend, UIGrid Grid)
    {
        // Builds a my-friends row and stores the FriendInfo on it as MyFriendInfo, which the sort
        // comparers and soul logging read later. The hero picture and hero info are set only when
        // the leader hero index has a table resource.
        GameObject D_Item = (GameObject)Instantiate(_MyFriendListView.FriendListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        MyFriendListItemView MyFriend = D_Item.GetComponent<MyFriendListItemView>();

        if (MyFriend.MyFriend_Img != null && TableManager.GetHeroResource(Friend.kLeaderHeroInfo.m_nLeaderHeroIndex) != null)
        {
            TownMaster.Instance.SetSpriteImage(ref MyFriend.MyFriend_Img,  TableManager.GetHeroResource(Friend.kLeaderHeroInfo.m_nLeaderHeroIndex).SpriteName1,  TableManager.GetHeroResource(Friend.kLeaderHeroInfo.m_nLeaderHeroIndex).AtlasName);
            MyFriend.SettingFriendHeroInfo(Friend.kLeaderHeroInfo);
        }

        MyFriend.MyFriendInfo = Friend;

        MyFriend.MyFriend_Name.text = Friend.m_UserNick;
        MyFriend.MyFriend_BP.text = Friend.m_nBattlePoint.ToString();

        MyFriend.MyFriendServerSeq = Friend.m_byDBIndex;
        MyFriend.MyFriendSeq = Friend.m_nIdentity;
        MyFriend.MyFriend_Level.text = Friend.m_nLevel.ToString();

        // A login elapsed time at or below RightNowTime shows a fixed string; a longer time is
        // formatted by SecondToViewTime into the %1 slot of another string.
        if (Friend.m_nLoginElapsedSec <= RightNowTime)
        {
            MyFriend.MyFriend_LoginTime.text = TableManager.GetETCString(350001292);
        }
        else
        {
            string SetTime = TableManager.GetETCString(350001293);
            SetTime = SetTime.Replace("%1", TownMaster.Instance.SecondToViewTime(Friend.m_nLoginElapsedSec));
            MyFriend.MyFriend_LoginTime.text = SetTime;
        }
        
        MyFriend.MyFriend_GuildData.SetActive(false);

        MyFriend.MyFriend_VisitBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_SendMsgBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_DeleteBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_WaitingBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_AddBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_SendSoulBtnMsg.target = this.gameObject;

        MyFriend.MyFriend_LoginTime.gameObject.SetActive(true);

        if (Friend.m_eState == WD_Define.FRIEND_STATE.FRIEND_MADE)
            MyFriend.SettingNowFriend();
        else
            MyFriend.SettingWaitingFriend();

        // This soul check runs after the state check and calls a setting method in both branches,
        // so it decides the row's final look. A positive remaining time shows the already-sent
        // state with that time.
        if (Friend.m_nSoulRemainSec > 0)
            MyFriend.SettingNowFriendAlreadySendSoul(Friend.m_nSoulRemainSec);
        else
            MyFriend.SettingNowFriend();

        //Name
        D_Item.name = Friend.m_UserNick;
        // The row is named after the nick here, but SortLoginTime later renames each row by its
        // sorted position.
        D_Item.transform.parent = Grid.transform;
        D_Item.transform.localPosition = new Vector3(0, 0, 0);
        D_Item.transform.localScale = new Vector3(1, 1, 1);
        // Registered for SortLoginTime, which sorts and renames only the rows in this list.
        List_MyFriendListView.Add(MyFriend);
        if (D_Item.GetComponent<UIPanel>() != null)
            Destroy(D_Item.GetComponent<UIPanel>());
    }

    /// <summary> 
    ///  내 친구 리스트 대기중인 아이템 추가
    /// </summary> 
    public void AddRequestFriendList(WD_Struct.FriendInfo Friend, UIGrid Grid)
    {
        // Builds a sent-request row. The hero picture is set when the leader hero index is
        // positive, and SettingRequestFriend picks the visible buttons after all button targets,
        // including accept, refuse and request-cancel, point at this object.
        GameObject D_Item = (GameObject)Instantiate(_MyFriendListView.FriendListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        MyFriendListItemView MyFriend = D_Item.GetComponent<MyFriendListItemView>();

        if (MyFriend.MyFriend_Img != null && Friend.kLeaderHeroInfo.m_nLeaderHeroIndex > 0)
        {
            TownMaster.Instance.SetSpriteImage(ref MyFriend.MyFriend_Img, TableManager.GetHeroResource(Friend.kLeaderHeroInfo.m_nLeaderHeroIndex).SpriteName1, TableManager.GetHeroResource(Friend.kLeaderHeroInfo.m_nLeaderHeroIndex).AtlasName);
            MyFriend.SettingFriendHeroInfo(Friend.kLeaderHeroInfo);
        }

        MyFriend.MyFriend_Name.text = Friend.m_UserNick;
        MyFriend.MyFriend_BP.text = Friend.m_nBattlePoint.ToString();
        MyFriend.MyFriend_Level.text = Friend.m_nLevel.ToString();

        MyFriend.MyFriendSeq = Friend.m_nIdentity;
        MyFriend.MyFriendServerSeq = Friend.m_byDBIndex;
        if (Friend.m_nLoginElapsedSec <= RightNowTime)
        {
            MyFriend.MyFriend_LoginTime.text = TableManager.GetETCString(350001292);
        }
        else
        {
            string SetTime = TableManager.GetETCString(350001293);
            SetTime = SetTime.Replace("%1", TownMaster.Instance.SecondToViewTime(Friend.m_nLoginElapsedSec));
            MyFriend.MyFriend_LoginTime.text = SetTime;

        }
        
        MyFriend.MyFriend_GuildData.SetActive(false);

        MyFriend.MyFriend_VisitBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_SendMsgBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_DeleteBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_WaitingBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_AddBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_AcceptBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_RefuseBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_RequestCancelBtnMsg.target = this.gameObject;
        
        MyFriend.SettingRequestFriend();

        //Name
        D_Item.name = Friend.m_UserNick;
        D_Item.transform.parent = Grid.transform;
        D_Item.transform.localPosition = new Vector3(0, 0, 0);
        D_Item.transform.localScale = new Vector3(1, 1, 1);

        if (D_Item.GetComponent<UIPanel>() != null)
            Destroy(D_Item.GetComponent<UIPanel>());
    }

    /// <summary> 
    ///  내 친구 리스트 수락 대기중인 아이템 추가
    /// </summary> 
    public void AddAcceptFriendList(WD_Struct.FriendInfo Friend, UIGrid Grid)
    {
        // Builds a received-request row. The hero picture is set whenever the image exists,
        // without checking the hero index, and SettingAcceptFriend picks the visible buttons.
        GameObject D_Item = (GameObject)Instantiate(_MyFriendListView.FriendListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        MyFriendListItemView MyFriend = D_Item.GetComponent<MyFriendListItemView>();

        if (MyFriend.MyFriend_Img != null)
        {
            TownMaster.Instance.SetSpriteImage(ref MyFriend.MyFriend_Img, TableManager.GetHeroResource(Friend.kLeaderHeroInfo.m_nLeaderHeroIndex).SpriteName1, TableManager.GetHeroResource(Friend.kLeaderHeroInfo.m_nLeaderHeroIndex).AtlasName);
            MyFriend.SettingFriendHeroInfo(Friend.kLeaderHeroInfo);
        }

        MyFriend.MyFriend_Name.text = Friend.m_UserNick;
        MyFriend.MyFriend_BP.text = Friend.m_nBattlePoint.ToString();
        MyFriend.MyFriend_Level.text = Friend.m_nLevel.ToString();
        MyFriend.MyFriendSeq = Friend.m_nIdentity;
        MyFriend.MyFriendServerSeq = Friend.m_byDBIndex;

        if (Friend.m_nLoginElapsedSec <= RightNowTime)
        {
            MyFriend.MyFriend_LoginTime.text = TableManager.GetETCString(350001292);
        }
        else
        {
            string SetTime = TableManager.GetETCString(350001293);
            SetTime = SetTime.Replace("%1", TownMaster.Instance.SecondToViewTime(Friend.m_nLoginElapsedSec));
            MyFriend.MyFriend_LoginTime.text = SetTime;
        }
        
        MyFriend.MyFriend_GuildData.SetActive(false);

        MyFriend.MyFriend_VisitBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_SendMsgBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_DeleteBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_WaitingBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_AddBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_AcceptBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_RefuseBtnMsg.target = this.gameObject;

        MyFriend.SettingAcceptFriend();

        //Name
        D_Item.name = Friend.m_UserNick;
        D_Item.transform.parent = Grid.transform;
        D_Item.transform.localPosition = new Vector3(0, 0, 0);
        D_Item.transform.localScale = new Vector3(1, 1, 1);

        if (D_Item.GetComponent<UIPanel>() != null)
            Destroy(D_Item.GetComponent<UIPanel>());
    }

    /// <summary> 
    ///  추발리스트 및 검색시 친구 리스트에 아이템을 추가한다
    /// </summary> 
    public void AddSearchFindList(WD_Struct.FindUserInfo FindUser, UIGrid Grid)
    {
        // Builds a suggestion or search row from a FindUserInfo. Only the leader hero info is
        // copied into the row's MyFriendInfo, and ReqAddFriend's ACK later moves it into the new
        // friend entry. The send-message button is hidden on these rows.
        GameObject D_Item = (GameObject)Instantiate(_MyFriendListView.FriendListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        MyFriendListItemView MyFriend = D_Item.GetComponent<MyFriendListItemView>();

        if (MyFriend.MyFriend_Img != null)
        {
            TownMaster.Instance.SetSpriteImage(ref MyFriend.MyFriend_Img, TableManager.GetHeroResource(FindUser.kLeaderHeroInfo.m_nLeaderHeroIndex).SpriteName1, TableManager.GetHeroResource(FindUser.kLeaderHeroInfo.m_nLeaderHeroIndex).AtlasName);
            MyFriend.SettingFriendHeroInfo(FindUser.kLeaderHeroInfo);
        }
        MyFriend.MyFriendInfo.kLeaderHeroInfo = FindUser.kLeaderHeroInfo;

        MyFriend.MyFriend_Name.text = FindUser.m_UserNick;
        MyFriend.MyFriend_BP.text = FindUser.m_nBattlePoint.ToString();
        MyFriend.MyFriend_Level.text = FindUser.m_wLevel.ToString();
        MyFriend.MyFriendSeq = FindUser.m_dwIdentity;
        MyFriend.MyFriendServerSeq = FindUser.m_byDBIndex;
        if (FindUser.m_nLoginElapsedSec <= RightNowTime)
        {
            MyFriend.MyFriend_LoginTime.text = TableManager.GetETCString(350001292);
        }
        else
        {
            string SetTime = TableManager.GetETCString(350001293);
            SetTime = SetTime.Replace("%1", TownMaster.Instance.SecondToViewTime(FindUser.m_nLoginElapsedSec));
            MyFriend.MyFriend_LoginTime.text = SetTime;
        }
        
        MyFriend.MyFriend_GuildData.SetActive(false);

        MyFriend.MyFriend_VisitBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_SendMsgBtnMsg.gameObject.SetActive(false);
        MyFriend.MyFriend_DeleteBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_WaitingBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_AddBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_BlockBtnMsg.target = this.gameObject;

        MyFriend.SettingAddFriend();

        // A made friend loses the add and delete buttons. A blocked user also loses the block
        // button and gets the block-release button instead. Both tests compare the nick exactly.
        if(IsMyFriend(MyFriend.MyFriend_Name.text))
        {
            MyFriend.MyFriend_AddBtn.gameObject.SetActive(false);
            MyFriend.MyFriend_DeleteBtn.gameObject.SetActive(false);
        }

        if(IsBanUser(MyFriend.MyFriend_Name.text))
        {
            MyFriend.MyFriend_AddBtn.gameObject.SetActive(false);
            MyFriend.MyFriend_DeleteBtn.gameObject.SetActive(false);
            MyFriend.MyFriend_BlockBtn.gameObject.SetActive(false);

            MyFriend.MyFriend_BlockReleaseBtnMsg.target = this.gameObject;
            MyFriend.MyFriend_BlockReleaseBtn.gameObject.SetActive(true);
        }

        //Name
        D_Item.name = FindUser.m_UserNick;
        D_Item.transform.parent = Grid.transform;
        D_Item.transform.localPosition = new Vector3(0, 0, 0);
        D_Item.transform.localScale = new Vector3(1, 1, 1);

        if (D_Item.GetComponent<UIPanel>() != null)
            Destroy(D_Item.GetComponent<UIPanel>());
    }

    /// <summary> 
    ///  블락리스트 추가
    /// </summary> 
    public void AddBlockList(WD_Struct.BanUserInfo _BanUser, UIGrid Grid)
    {
        // Builds a block-list row holding only nick and level; SettingBlockUser picks its buttons,
        // and the release button's message is routed here.
        GameObject D_Item = (GameObject)Instantiate(_MyFriendListView.FriendListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        MyFriendListItemView MyFriend = D_Item.GetComponent<MyFriendListItemView>();

        MyFriend.MyFriend_Name.text = _BanUser.m_UserNick;
        MyFriend.MyFriend_Level.text = _BanUser.m_wLevel.ToString();
        MyFriend.MyFriend_GuildData.SetActive(false);

        MyFriend.MyFriend_VisitBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_SendMsgBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_DeleteBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_WaitingBtnMsg.target = this.gameObject;
        MyFriend.MyFriend_AddBtnMsg.target = this.gameObject;

        MyFriend.MyFriend_BlockReleaseBtnMsg.target = this.gameObject;

        MyFriend.SettingBlockUser();

        //Name
        D_Item.name = _BanUser.m_UserNick;
        D_Item.transform.parent = Grid.transform;
        D_Item.transform.localPosition = new Vector3(0, 0, 0);
        D_Item.transform.localScale = new Vector3(1, 1, 1);

        if (D_Item.GetComponent<UIPanel>() != null)
            Destroy(D_Item.GetComponent<UIPanel>());
    }


    /// <summary> 
    ///  내 친구인지 확인한다
    /// </summary> 
    /// <param name="UserNick"></param> 
    public bool IsMyFriend(string UserNick)
    {
        // True only for a FRIEND_MADE entry whose nick matches exactly, so pending entries return
        // false.
        foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if (UserNick == Friend.m_UserNick && Friend.m_eState == WD_Define.FRIEND_STATE.FRIEND_MADE)
                return true;
        }
        return false;
    }


    /// <summary> 
    ///  유저리스트에서 Ban을 찾아낸다
    /// </summary> 
    /// <param name="UserNick"></param> 
    public bool IsBanUser(string UserNick)
    {
        // Exact nick match against every blocked user, whatever else is known about them.
        foreach (WD_Struct.BanUserInfo Ban in UserDataManager.Instance.MyBlockList.elementVector)
        {
            if (UserNick == Ban.m_UserNick)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Shows the my-friends header and hides the other headers and the message menu, then shows
    /// EmptyObj when the friend grid has no rows.
    /// </summary>
    public void SelectMyFriendMenu()
    {
        _MyFriendListView.FriendListTopObj.SetActive(true);
        _SearchFindListView.FriendListTopObj.SetActive(false);
        _RequestFriendListView.FriendListTopObj.SetActive(false);
        MyReceiveMsgMenu.SetActive(false);
        _BlockListtView.FriendListTopObj.SetActive(false);

        if (_MyFriendListView.FriendListGrid.transform.childCount <= 0)
        {
            EmptyObj.SetActive(true);
        }
        else
        {
            EmptyObj.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the suggestion header and clears the search box.
    /// </summary>
    public void SelectRecommandFriendMenu()
    {
        _MyFriendListView.FriendListTopObj.SetActive(false);
        _SearchFindListView.FriendListTopObj.SetActive(true);
        _RequestFriendListView.FriendListTopObj.SetActive(false);
        MyReceiveMsgMenu.SetActive(false);
        _BlockListtView.FriendListTopObj.SetActive(false);

        SearchInput.text = string.Empty;
    }

    /// <summary>
    /// Shows the sent-request header; an empty grid shows EmptyObj with its own table string.
    /// </summary>
    public void SelectRequestFriendMenu()
    {
        _MyFriendListView.FriendListTopObj.SetActive(false);
        _SearchFindListView.FriendListTopObj.SetActive(false);
        _RequestFriendListView.FriendListTopObj.SetActive(true);
        MyReceiveMsgMenu.SetActive(false);
        _BlockListtView.FriendListTopObj.SetActive(false);

        if (_RequestFriendListView.FriendListGrid.transform.childCount <= 0)
        {
            EmptyLabel.text = TableManager.GetETCString(350001255);
            EmptyObj.SetActive(true);
        }
        else
        {
            EmptyObj.SetActive(false);
        }
    }

    /// <summary>
    /// The message menu's empty test reads the received-message data itself rather than a grid's
    /// child count.
    /// </summary>
    public void SelectMyReceiveMsgMenu()
    {
        _MyFriendListView.FriendListTopObj.SetActive(false);
        _SearchFindListView.FriendListTopObj.SetActive(false);
        _RequestFriendListView.FriendListTopObj.SetActive(false);
        MyReceiveMsgMenu.SetActive(true);
        _BlockListtView.FriendListTopObj.SetActive(false);

        if (UserDataManager.Instance.MyReceiveMessageList.elementVector.Count <= 0)
        {
            EmptyLabel.text = TableManager.GetETCString(350001252);
            EmptyObj.SetActive(true);
        }
        else
        {
            EmptyObj.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the block header; an empty block grid shows EmptyObj with the same table string
    /// SettingBlockList uses.
    /// </summary>
    public void SelectBlockMenu()
    {
        _MyFriendListView.FriendListTopObj.SetActive(false);
        _SearchFindListView.FriendListTopObj.SetActive(false);
        _RequestFriendListView.FriendListTopObj.SetActive(false);
        MyReceiveMsgMenu.SetActive(false);
        _BlockListtView.FriendListTopObj.SetActive(true);

        if (_BlockListtView.FriendListGrid.transform.childCount <= 0)
        {
            EmptyLabel.text = TableManager.GetETCString(350001254);
            EmptyObj.SetActive(true);
        }
        else
        {
            EmptyObj.SetActive(false);
        }
    }

    public void LeftMoveMyFriendList()
    {

    }

    public void RightMoveMyFriendList()
    {

    }

    /// <summary> 
    ///  친구 검색 버튼을 눌렀을때 체크하는 조건
    /// </summary>      
    public void SearchFriend()
    {
        // Checks the typed nick in order and stops at the first problem: fewer than two
        // characters, this user's own nick ignoring case, a made friend, someone this user sent a
        // request to, or someone who sent one to this user. Only a nick passing every test goes to
        // ReqSearchFriendList. For example "a" fails the length test, and "Ab" against own nick
        // "ab" fails the second test.
        if (SearchInput.text.Length < 2)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001257));
        }
        else if (SearchInput.text.ToLower() == UserDataManager.Instance.GetMyNick().ToLower())
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001258));
        }
        else if (SearchInput.text == UserDataManager.Instance.GetMyNick())
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001258));
        }
        else if (CheckMyFriend(SearchInput.text))
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001259));
        }
        else if (CheckMyRequestFriend(SearchInput.text))
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002522));
        }
        else if (CheckMyReceiveFriend(SearchInput.text))
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002523));
        }
        else
        {
            ReqSearchFriendList(SearchInput.text);
        }
    }

    /// <summary> 
    ///  수락 대기중인 친구인지 확인
    /// </summary> 
    public bool CheckMyReceiveFriend(string TargetName)
    {
        // Case-insensitive nick match restricted to FRIEND_REQUESTEE entries, the requests this
        // user has received.
        foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if (Friend.m_eState != WD_Define.FRIEND_STATE.FRIEND_REQUESTEE)
                continue;

            if (Friend.m_UserNick.ToLower() == TargetName.ToLower())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary> 
    ///  요청대기중인 친구인지 확인한다
    /// </summary> 
    public bool CheckMyRequestFriend(string TargetName)
    {
        // Case-insensitive nick match restricted to FRIEND_REQUESTER entries, the requests this
        // user has sent.
        foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if (Friend.m_eState != WD_Define.FRIEND_STATE.FRIEND_REQUESTER)
                continue;

            if (Friend.m_UserNick.ToLower() == TargetName.ToLower())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary> 
    ///  한번 더 친구인지 확인한다
    /// </summary> 
    public bool CheckMyFriend(string TargetName)
    {
        // Case-insensitive nick match restricted to FRIEND_MADE entries, unlike IsMyFriend, which
        // compares exactly.
        foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if (Friend.m_eState != WD_Define.FRIEND_STATE.FRIEND_MADE)
                continue;

            if (Friend.m_UserNick.ToLower() == TargetName.ToLower())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary> 
    ///  친구 마을로 가기
    /// </summary> 
    public void VisitTown(GameObject Btn)
    {
        // Button handler shared by friend rows and message rows. The button's parent is tried as a
        // MyFriendListItemView first, then as a MyReceiveMsgListItemView, and the first match
        // sends ReqVisitUser; a parent with neither does nothing.
        MyFriendListItemView MyFriend = Btn.transform.parent.GetComponent<MyFriendListItemView>();
        
        if (MyFriend != null)
        {
            // Friend rows hold the server index as an int, so it is cast to byte here; message
            // rows already store a byte.
            ReqVisitUser(GlobalData.Instance.m_MyDBKey, MyFriend.MyFriend_Name.text, MyFriend.MyFriendSeq, (byte)MyFriend.MyFriendServerSeq);
            return;
        }

        MyReceiveMsgListItemView MyReceiveMsg = Btn.transform.parent.GetComponent<MyReceiveMsgListItemView>();
        if (MyReceiveMsg != null)
        {
            ReqVisitUser(GlobalData.Instance.m_MyDBKey, MyReceiveMsg.User_Name.text, MyReceiveMsg.FriendSeq, MyReceiveMsg.byServerSeq);
            return;
        }
    }    
    
    /// <summary> 
    ///  친구에게 메세지 보내기
    /// </summary> 
    public void SendMsgToUser(GameObject Btn)
    {
        // Same parent lookup as VisitTown, opening the message window for the row's nick.
        MyFriendListItemView MyFriend = Btn.transform.parent.GetComponent<MyFriendListItemView>();
        
        if (MyFriend != null)
        {
            OpenSendMsgWindow(MyFriend.MyFriend_Name.text);
            return;
        }

        MyReceiveMsgListItemView MyReceiveMsg = Btn.transform.parent.GetComponent<MyReceiveMsgListItemView>();
        if (MyReceiveMsg != null)
        {
            OpenSendMsgWindow(MyReceiveMsg.User_Name.text);
            return;
        }
    }

    /// <summary> 
    ///  메세지 보내기창 Open
    /// </summary> 
    public void OpenSendMsgWindow(string TargetUserName)
    {
        // Fills in the target nick, empties the input, and shows the window.
        _SendMsgWindowView.ReceiveUserName.text = TargetUserName;
        _SendMsgWindowView.InputMsg.text = string.Empty;
        _SendMsgWindowView.TopParent.SetActive(true);
    }

    /// <summary> 
    ///  메세지 보내기창 Close
    /// </summary> 
    public void CloseSendMsgWindow()
    {
        _SendMsgWindowView.TopParent.SetActive(false);
    }

    /// <summary> 
    ///  메세지보내버튼을 누르면 글자 수를 체크한다
    /// </summary> 
    public void InvokeSendMessage(GameObject Btn)
    {
        // Checks the typed length against MIN_MESSAGE_LEN and MAX_MESSAGE_LEN. Below the minimum,
        // a warning appears with %1 replaced by the minimum, and above the maximum a different
        // warning appears. A length within the range produces no message from this method.
        SendMsgWindowView SendMsgWindow = Btn.transform.parent.GetComponent<SendMsgWindowView>();

        if (SendMsgWindow.InputMsg.text.Length < WD_Define.MIN_MESSAGE_LEN.value)
        {
            string ErrorMsg = TableManager.GetETCString(350001260) + "\n";
            ErrorMsg = ErrorMsg.Replace("%1", WD_Define.MIN_MESSAGE_LEN.value.ToString());
            TownMaster.Instance.OnWarnningMessage(ErrorMsg);
        }
        else if (SendMsgWindow.InputMsg.text.Length > WD_Define.MAX_MESSAGE_LEN.value)
        {
            TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350001261));
        }
    }

    /// <summary> 
    ///  친구에게 소울을 보내면 해당 친구의 남은 시간을 하루로 설정한다
    /// </summary> 
    public void ChangeFlagSendSoulUser(long friendDBKey)
    {
        // Sets the soul timer to 86400 seconds (60 * 60 * 24) on every MyFriendList entry with
        // this identity, so the send-all logic no longer counts that friend. The server index is
        // not compared.
        for (int idx = 0; idx < UserDataManager.Instance.MyFriendList.elementVector.Count; idx++)
        {
            if (UserDataManager.Instance.MyFriendList.elementVector[idx].m_nIdentity == friendDBKey)
            {
                UserDataManager.Instance.MyFriendList.elementVector[idx].m_nSoulRemainSec = 60 * 60 * 24;
            }
        }
    }

    /// <summary> 
    ///  친구 상태를 요청 대기중으로 바꾼다
    /// </summary> 
    public void ChangeStateRequestFriend(long friendDBKey)
    {
        // Marks entries with this identity as FRIEND_REQUESTER, which moves them into the
        // sent-request list on the next rebuild.
        for (int idx = 0; idx < UserDataManager.Instance.MyFriendList.elementVector.Count; idx++)
        {
            if (UserDataManager.Instance.MyFriendList.elementVector[idx].m_nIdentity == friendDBKey)
            {
                UserDataManager.Instance.MyFriendList.elementVector[idx].m_eState = WD_Define.FRIEND_STATE.FRIEND_REQUESTER;
            }
        }
    }

    /// <summary> 
    ///  추천리스트에서 보면 요청 대기중이라는 팝업창이 나온다
    /// </summary> 
    public void OpenNowRequestFriendWindow(MyFriendListItemView Friend)
    {
        // Shows an OK-only notice for a row. SelectMyFriendListItemView is not changed, and no
        // execute handler is set. The popup's image field is set to the row's own sprite
        // reference.
        _FriendPopupView.PopUp_UserImg = Friend.MyFriend_Img;
        _FriendPopupView.PopUp_UserName.text = Friend.MyFriend_Name.text;
        _FriendPopupView.PopUp_UserLevel.text = Friend.MyFriend_Level.text;

        _FriendPopupView.OnOKOnlylObj();

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001262);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001263);

        if (PopUpWindow != null)
            PopUpWindow.SetActive(true);
    }

    /// <summary> 
    ///  친구신청을 수락할때 OPEN
    /// </summary> 
    public void OpenRequestAcceptWindow(MyFriendListItemView Friend)
    {
        // Confirmation popups share one pattern: they remember the row, copy its picture, name and
        // level into the popup, switch to OK/cancel buttons and set the execute button to call a
        // Link* method by name on this object. Here the execute button calls LinkReqAcceptFriend.
        SelectMyFriendListItemView = Friend;

        _FriendPopupView.PopUp_Title.text = TableManager.GetETCString(350001758);
        _FriendPopupView.PopUp_UserImg = Friend.MyFriend_Img;
        _FriendPopupView.PopUp_UserName.text = Friend.MyFriend_Name.text;
        _FriendPopupView.PopUp_UserLevel.text = Friend.MyFriend_Level.text;

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqAcceptFriend";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001264);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001265);

        if (PopUpWindow != null)
            PopUpWindow.SetActive(true);
    }

    /// <summary> 
    ///  거절 선택
    /// </summary> 
    public void OpenRequestRefuseWindow(MyFriendListItemView Friend)
    {
        // Same pattern; the execute button calls LinkReqRefuseFriend.
        SelectMyFriendListItemView = Friend;

        _FriendPopupView.PopUp_Title.text = TableManager.GetETCString(350001759);
        _FriendPopupView.PopUp_UserImg = Friend.MyFriend_Img;
        _FriendPopupView.PopUp_UserName.text = Friend.MyFriend_Name.text;
        _FriendPopupView.PopUp_UserLevel.text = Friend.MyFriend_Level.text;

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqRefuseFriend";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001760);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001765);

        if (PopUpWindow != null)
            PopUpWindow.SetActive(true);
    }

    /// <summary> 
    /// 내 맘대로 친구신청 넣을 때 OPEN 
    /// </summary> 
    public void OpenRequestFriendWindow(MyFriendListItemView Friend)
    {
        // Same pattern; the execute button calls LinkReqAddFriend, which checks the request limit
        // before anything is sent.
        SelectMyFriendListItemView = Friend;

        _FriendPopupView.PopUp_Title.text = TableManager.GetETCString(350001757);
        _FriendPopupView.PopUp_UserImg = Friend.MyFriend_Img;
        _FriendPopupView.PopUp_UserName.text = Friend.MyFriend_Name.text;
        _FriendPopupView.PopUp_UserLevel.text = Friend.MyFriend_Level.text;

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqAddFriend";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001243);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001244);

        if (PopUpWindow != null)
            PopUpWindow.SetActive(true);
    }

    /// <summary> 
    ///  차단하기
    /// </summary> 
    public void OpenBloackUserWindow(MyFriendListItemView Friend)
    {
        // Same pattern without a title; the execute button calls LinkReqBlock.
        SelectMyFriendListItemView = Friend;

        _FriendPopupView.PopUp_UserImg = Friend.MyFriend_Img;
        _FriendPopupView.PopUp_UserName.text = Friend.MyFriend_Name.text;
        _FriendPopupView.PopUp_UserLevel.text = Friend.MyFriend_Level.text;

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqBlock";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001268);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001269);

        if (PopUpWindow != null)
            PopUpWindow.SetActive(true);
    }

    /// <summary> 
    ///  차단 하기중 해제
    /// </summary> 
    public void OpenReleaseUserWindow(MyFriendListItemView Friend)
    {
        // Same pattern without a title; the execute button calls LinkReqRelease.
        SelectMyFriendListItemView = Friend;

        _FriendPopupView.PopUp_UserImg = Friend.MyFriend_Img;
        _FriendPopupView.PopUp_UserName.text = Friend.MyFriend_Name.text;
        _FriendPopupView.PopUp_UserLevel.text = Friend.MyFriend_Level.text;

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqRelease";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001270);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001271);

        if (PopUpWindow != null)
            PopUpWindow.SetActive(true);
    }

    /// <summary> 
    ///  내 친구중에서 삭제
    /// </summary> 
    public void OpenDeleteFriendWindow(MyFriendListItemView Friend)
    {
        // Same pattern; the execute button calls LinkReqDeleteFriend. DeleteFriend applies the
        // daily limit before this opens.
        SelectMyFriendListItemView = Friend;

        _FriendPopupView.PopUp_Title.text = TableManager.GetETCString(350001755);
        _FriendPopupView.PopUp_UserImg = Friend.MyFriend_Img;
        _FriendPopupView.PopUp_UserName.text = Friend.MyFriend_Name.text;
        _FriendPopupView.PopUp_UserLevel.text = Friend.MyFriend_Level.text;

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqDeleteFriend";
        
        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001235);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001236);

        if (PopUpWindow != null)
            PopUpWindow.SetActive(true);
    }

    /// <summary> 
    ///  내 친구 리퀘스트 리스트에서 삭제
    /// </summary> 
    public void OpenRequestDeleteFriendWindow(MyFriendListItemView Friend)
    {
        // Uses the same execute handler as OpenDeleteFriendWindow, so cancelling a sent request
        // goes through ReqDeleteFriend and only the title and texts differ.
        SelectMyFriendListItemView = Friend;

        _FriendPopupView.PopUp_Title.text = TableManager.GetETCString(350001761);
        _FriendPopupView.PopUp_UserImg = Friend.MyFriend_Img;
        _FriendPopupView.PopUp_UserName.text = Friend.MyFriend_Name.text;
        _FriendPopupView.PopUp_UserLevel.text = Friend.MyFriend_Level.text;

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqDeleteFriend";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001762);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001766);

        if (PopUpWindow != null)
            PopUpWindow.SetActive(true);
    }

    /// <summary> 
    /// Open Send Soul Window
    /// </summary> 
    public void OpenSendSoulWindow(MyFriendListItemView Friend)
    {
        // The name label is left empty and the nick is placed into the message's %1 slot instead.
        // The execute button calls LinkReqSendSoulToUser.
        SelectMyFriendListItemView = Friend;

        _FriendPopupView.PopUp_Title.text = TableManager.GetETCString(350001756);
        _FriendPopupView.PopUp_UserImg = Friend.MyFriend_Img;
        _FriendPopupView.PopUp_UserName.text = string.Empty;
        _FriendPopupView.PopUp_UserLevel.text = Friend.MyFriend_Level.text;

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqSendSoulToUser";

        _FriendPopupView.PopUp_Desc.text = string.Empty;
        string SetText = TableManager.GetETCString(350001272);
        SetText = SetText.Replace("%1", Friend.MyFriend_Name.text);
        _FriendPopupView.PopUp_Msg.text = SetText;

        if (PopUpWindow != null)
            PopUpWindow.SetActive(true);
    }

    /// <summary> 
    ///  친구요청 수락하기
    /// </summary> 
    public void LinkReqAcceptFriend()
    {
        // State 1 accepts; LinkReqRefuseFriend sends the same request with 0. A null row makes the
        // click do nothing.
        if (SelectMyFriendListItemView != null)
        {
            ReqAcceptRefuseFriend(GlobalData.Instance.m_MyDBKey, SelectMyFriendListItemView.MyFriend_Name.text, SelectMyFriendListItemView.MyFriendSeq, SelectMyFriendListItemView.MyFriendServerSeq, 1);
        }
    }

    /// <summary> 
    ///  친구요청 거부하기
    /// </summary> 
    public void LinkReqRefuseFriend()
    {
        if (SelectMyFriendListItemView != null)
        {
            ReqAcceptRefuseFriend(GlobalData.Instance.m_MyDBKey, SelectMyFriendListItemView.MyFriend_Name.text, SelectMyFriendListItemView.MyFriendSeq, SelectMyFriendListItemView.MyFriendServerSeq, 0);
        }
    }

    /// <summary> 
    ///  내 친구로 바로 넣기
    /// </summary> 
    public void LinkReqAddFriend()
    {
        // Stops before sending when this user's sent requests already reach GT_FRIEND_REQUEST.
        // With a limit of 20 and CurrentRequestCnt 20, the notice appears and the popup closes
        // without a request.
        if (SelectMyFriendListItemView != null)
        {
            if (CurrentRequestCnt >= TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_FRIEND_REQUEST).GlobalTypeValue)
            {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001273));

                ClosePopup();
                return;
            }
            ReqAddFriend(GlobalData.Instance.m_MyDBKey, SelectMyFriendListItemView.MyFriendSeq, SelectMyFriendListItemView.MyFriendServerSeq, SelectMyFriendListItemView);
        }
    }

    /// <summary> 
    ///  내 친구 삭제
    /// </summary> 
    public void LinkReqDeleteFriend()
    {
        // Serves both the delete-friend and the cancel-request popups.
        if (SelectMyFriendListItemView != null)
        {
            ReqDeleteFriend(GlobalData.Instance.m_MyDBKey, SelectMyFriendListItemView.MyFriend_Name.text, SelectMyFriendListItemView.MyFriendSeq, SelectMyFriendListItemView.MyFriendServerSeq);
        }
    }

    /// <summary>  
    ///  차단하기
    /// </summary> 
    public void LinkReqBlock()
    {
        // Passes State 1 to ReqBlockUser; LinkReqRelease passes 0.
        if (SelectMyFriendListItemView != null)
        {
            ReqBlockUser(GlobalData.Instance.m_MyDBKey, SelectMyFriendListItemView.MyFriend_Name.text, 1);
        }
    }

    /// <summary> 
    ///  차단 해제
    /// </summary> 
    public void LinkReqRelease()
    {
        if (SelectMyFriendListItemView != null)
        {
            ReqBlockUser(GlobalData.Instance.m_MyDBKey, SelectMyFriendListItemView.MyFriend_Name.text, 0);
        }
    }

    /// <summary>
    /// Sends one soul to the remembered row's friend; ReqSendSoulToUser's guard drops it while
    /// another guarded request is pending.
    /// </summary>
    public void LinkReqSendSoulToUser()
    {
        if(SelectMyFriendListItemView != null)
        {
            ReqSendSoulToUser(SelectMyFriendListItemView.MyFriendSeq, SelectMyFriendListItemView.MyFriendServerSeq);
        }
    }


    // Button List
    public void NowRequestFriend(GameObject btn)
    {
        // Row button handlers: each receives the clicked button, whose parent carries the
        // MyFriendListItemView, and opens the matching popup.
        OpenNowRequestFriendWindow(btn.transform.parent.GetComponent<MyFriendListItemView>());
    }

    /// <summary>
    /// Limits deletions to 10 a day. The day test uses whole days between now and TownMaster's
    /// login time: 23 hours gives Days 0 and keeps the counter, while 25 hours gives 1 and zeroes
    /// it. The reset is judged against the login time, not the time of the last deletion.
    /// ReqDeleteFriend's ACK adds one per successful deletion.
    /// </summary>
    public void DeleteFriend(GameObject btn)
    {
        SendDate = System.DateTime.Now;

        System.TimeSpan diffDate = SendDate - TownMaster.Instance.LoginDate;

        int changeDate = diffDate.Days;
        
        if (changeDate > 0)
        {
            UserDataManager.Instance.MyCommunityInfo.m_nDeleteFriendCount = 0;
        }

        // At 10 or more deletions, a warning replaces the popup, so no delete request can start.
        if (UserDataManager.Instance.MyCommunityInfo.m_nDeleteFriendCount >= 10)
        {
            TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350002494));
        }
        else
        {
            OpenDeleteFriendWindow(btn.transform.parent.GetComponent<MyFriendListItemView>());
        }
    }

    public void DeleteRequestFriend(GameObject btn)
    {
        OpenRequestDeleteFriendWindow(btn.transform.parent.GetComponent<MyFriendListItemView>());
    }

    public void AddFriend(GameObject btn)
    {
        OpenRequestFriendWindow(btn.transform.parent.GetComponent<MyFriendListItemView>());
    }

    public void AcceptFriend(GameObject btn)
    {
        OpenRequestAcceptWindow(btn.transform.parent.GetComponent<MyFriendListItemView>());
    }

    public void RefuseFriend(GameObject btn)
    {
        OpenRequestRefuseWindow(btn.transform.parent.GetComponent<MyFriendListItemView>());
    }

    public void BlockUser(GameObject btn)
    {
        OpenBloackUserWindow(btn.transform.parent.GetComponent<MyFriendListItemView>());
    }

    public void BlockReleaseUser(GameObject btn)
    {
        OpenReleaseUserWindow(btn.transform.parent.GetComponent<MyFriendListItemView>());
    }

    public void SendSoulUser(GameObject btn)
    {
        OpenSendSoulWindow(btn.transform.parent.GetComponent<MyFriendListItemView>());
    }

    /// <summary>
    /// Starts the send-all chain: shows the processing marker, resets the queue and count, queues
    /// every FRIEND_MADE friend whose soul timer is at or below zero, and sends the first.
    /// </summary>
    public void SendSoulAllUser(GameObject btn)
    {
        ShowAllSoulSendProcessing(true);
        mNeedToSendSoulList.Clear();
        mSentUserCount = 0;


        for (int idx = 0; idx < UserDataManager.Instance.MyFriendList.elementVector.Count; idx++)
        {
            if (UserDataManager.Instance.MyFriendList.elementVector[idx].m_nSoulRemainSec <= 0)
            {
                if (UserDataManager.Instance.MyFriendList.elementVector[idx].m_eState == WD_Define.FRIEND_STATE.FRIEND_MADE)
                {
                    mNeedToSendSoulList.Add(UserDataManager.Instance.MyFriendList.elementVector[idx]);
                }
            }
        }
        SendSoulToAll(mNeedToSendSoulList);
    }

    /// <summary>
    /// End of the chain after the last ACK, a NAK or a socket error. It hides the marker and
    /// rebuilds the friend list so rows and the send-all button reflect the updated timers.
    /// </summary>
    private void OnCompleteSendSoulToAll(short iErrorCode, int iSentCount)
    {
        ShowAllSoulSendProcessing(false);
        
        SettingMyFriendList();
    }

    /// <summary>
    /// Reads mNeedToSendSoulList, the same list SendSoulAllUser passes as kList. An empty queue
    /// finishes at once with zero sent, which still hides the marker and rebuilds the list.
    /// </summary>
    private void SendSoulToAll(List<WD_Struct.FriendInfo> kList)
    {
        if (mNeedToSendSoulList.Count == 0)
        {
            OnCompleteSendSoulToAll(0, 0);
        }
        else
        {
            ReqSendSoul(mNeedToSendSoulList[0]);
        }
    }

    /// <summary>
    /// Starts the suggestion refresh with its cooldown; the coroutine is started by name.
    /// </summary>
    public void RecommandFriendRefresh()
    {
        StartCoroutine("RefreshBtnControll");
    }

    /// <summary>
    /// Sends the suggestion request, then blocks the refresh button for GT_FRIEND_REFRESHTIME
    /// seconds by clearing its message function and dimming its sprite to 30 percent, and
    /// afterwards restores both. With a value of 5, the button works again after 5 seconds.
    /// Components missing from the button are skipped on both sides of the wait.
    /// </summary>
    IEnumerator RefreshBtnControll()
    {
        ReqSuggestList(GlobalData.Instance.m_MyDBKey);

        UIButtonMessage kMessage = Refresh_Btn.GetComponent<UIButtonMessage>();
        UISprite kSprite = Refresh_Btn.GetComponentInChildren<UISprite>();

        if (kMessage != null)
        {
            kMessage.functionName = string.Empty;
        }
        if (kSprite != null)
        {
            kSprite.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
        }

        yield return new WaitForSeconds((float)TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_FRIEND_REFRESHTIME).GlobalTypeValue);

        if (kMessage != null)
        {
            kMessage.functionName = "RecommandFriendRefresh";
        }

        if (kSprite != null)
        {
            kSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
    }

    /// <summary>
    /// Cooldown shared by both pending-list refresh buttons: a refresh from either locks both for
    /// GT_FRIEND_REFRESHTIME seconds, then restores RefreshAcceptList and RefreshRequestList as
    /// their functions.
    /// </summary>
    IEnumerator RefreshRequestFriendBtnControll()
    {

        UIButtonMessage kMessage_Accept = AcceptFriendRefresh_Btn.GetComponent<UIButtonMessage>();
        UISprite kSprite_Accept = AcceptFriendRefresh_Btn.GetComponentInChildren<UISprite>();

        if (kMessage_Accept != null)
        {
            kMessage_Accept.functionName = string.Empty;
        }
        if (kSprite_Accept != null)
        {
            kSprite_Accept.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
        }
        
        UIButtonMessage kMessage_Request = RequestFriendRefresh_Btn.GetComponent<UIButtonMessage>();
        UISprite kSprite_Request = RequestFriendRefresh_Btn.GetComponentInChildren<UISprite>();

        if (kMessage_Request != null)
        {
            kMessage_Request.functionName = string.Empty;
        }
        if (kSprite_Request != null)
        {
            kSprite_Request.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
        }

        yield return new WaitForSeconds((float)TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_FRIEND_REFRESHTIME).GlobalTypeValue);

        if (kMessage_Accept != null)
        {
            kMessage_Accept.functionName = "RefreshAcceptList";
        }

        if (kSprite_Accept != null)
        {
            kSprite_Accept.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        if (kMessage_Request != null)
        {
            kMessage_Request.functionName = "RefreshRequestList";
        }

        if (kSprite_Request != null)
        {
            kSprite_Request.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
    }

    /// <summary>
    /// Shows or hides the send-all processing marker.
    /// </summary>
    private void ShowAllSoulSendProcessing(bool bFlag)
    {
        AllSendSoulProcessing.SetActive(bFlag);
    }

    // 로그인시간 정렬
    public void SortLoginTime()
    {
        // Sorts the made-friend rows by login time and renames them by position. Because
        // isButtonLoginTime is set to true at the end of every call, every call flips the
        // direction, including the call made by each SettingMyFriendList rebuild. The arrow turns
        // to 270 degrees for shortest-elapsed-first order and to 90 degrees for the reverse.
        if(isButtonLoginTime)
            isSortLoginTimeDes = isSortLoginTimeDes ? false : true;

        if(isSortLoginTimeDes)
        {
            SortLoginTimeArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
        }
        else
        {
            SortLoginTimeArrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
        }
        
        isButtonLoginTime = true;

        if(isSortLoginTimeDes)
        {
            List_MyFriendListView.Sort(SortByLoginTime);
        }
        else
        {
            List_MyFriendListView.Sort(SortByLoginTime2);
        }

        // Names count down from 999 in list order, so index 0 is "999" and index 2 is "997". A
        // grid that orders rows by name therefore lays them out in reverse list order.
        for (int i = 0; i < List_MyFriendListView.Count; i++)
        {
            List_MyFriendListView[i].transform.name = string.Empty;
            int intLocation = 0;
            intLocation = 999 - i;
            List_MyFriendListView[i].transform.name += intLocation;
        }
        _MyFriendListView.FriendListGrid.Reposition();

    }

    // 로그인시간 정렬 많이접속한 시간 위로.
    public static int SortByLoginTime(MyFriendListItemView a, MyFriendListItemView b)
    {
        // Shorter login elapsed time comes first, and ties are broken by nick with string.Compare;
        // 30 seconds against 500 returns -1.
        if (a.MyFriendInfo.m_nLoginElapsedSec < b.MyFriendInfo.m_nLoginElapsedSec)
        {
            return -1;
        }

        if (a.MyFriendInfo.m_nLoginElapsedSec > b.MyFriendInfo.m_nLoginElapsedSec)
        {
            return 1;
        }

        return string.Compare(a.MyFriendInfo.m_UserNick, b.MyFriendInfo.m_UserNick);
    }

    // 로그인시간 정렬 적게접속한 시간 위로.
    public static int SortByLoginTime2(MyFriendListItemView a, MyFriendListItemView b)
    {
        // Reverses SortByLoginTime on elapsed time but keeps the same nick tie-break, so rows with
        // equal times keep one order in both directions.
        if (a.MyFriendInfo.m_nLoginElapsedSec > b.MyFriendInfo.m_nLoginElapsedSec)
        {
            return -1;
        }

        if (a.MyFriendInfo.m_nLoginElapsedSec < b.MyFriendInfo.m_nLoginElapsedSec)
        {
            return 1;
        }

        return string.Compare(a.MyFriendInfo.m_UserNick, b.MyFriendInfo.m_UserNick);
    }

    #region 페이스북 친구 리스트 함수들
    //페이스북 로그인 버튼 누르면
    public void ClickFacebookLogin()
    {
        // On iPhone and Android only, this registers the three SDK callbacks before asking the SDK
        // to connect Facebook. When Facebook is already connected, the callbacks are set but no
        // connection starts.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            NFreeSDKManager.Instance.onPostAuthProcessDelegate = PostAuthProcessDelegate;
            NFreeSDKManager.Instance.onSelectCancelConnectOptionDelegate = PostSelectCancelConnectOptionDelegate;
            NFreeSDKManager.Instance.onSelectChannelConnectOptionDelegate = PostSelectChannelConnectOptionDelegate;
            
            if (NFreeSDKManager.Instance.IsConnectFaceBook() == false)
                NFreeSDKManager.Instance.ConnectFaceBook();
        }
    }

    // 페이스북 인증 처리
    private void PostAuthProcessDelegate(NFreeResult result, AccountKind kind)
    {
        // Handles the SDK's auth result, and only Facebook results act. Success builds the friend
        // window. A new channel ID shows a popup whose OK updates the channel connect option and
        // whose close cancels it. A used channel ID fetches the previous account and lets
        // AuthFacebookUsedChannelDelegate show the choice, with OK loading that account. Modified
        // information offers to create a new option, user cancel and timeout cancel the option,
        // and other results do nothing.
        switch (kind)
        {
            case AccountKind.Google:
                {
                    break;
                }
            case AccountKind.GameCenter:
                {
                    break;
                }
            case AccountKind.Facebook:
                {
                    if (result == NFreeResult.SUCCESS)
                    {
                        CreateFacebookFriendWindow();
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_NEW_CHANNELID)
                    {
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.UpdateChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        AuthPopupView.Instance.ShowAuthPopupWindow( TableManager.GetETCString(350002817),
                                                                    TableManager.GetETCString(350002830),
                                                                    0, string.Empty,
                                                                    350002831, "Button00",
                                                                    350002832, "Button02", true);
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_USED_CHANNELID)
                    {
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.LoadChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;

                        NFreeSDKManager.Instance.onAuthUsedChannelDelegate = AuthFacebookUsedChannelDelegate;
                        NFreeSDKManager.Instance.ReqPreviousAccountInfo();
                    }
                    else if (result == NFreeResult.CONNECT_CHANNEL_INFORMATION_MODIFIED)
                    {
                        AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.CreateChannelConnectOption;
                        AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                        AuthPopupView.Instance.ShowAuthPopupWindow( TableManager.GetETCString(350002817),
                                                                    TableManager.GetETCString(350002934),
                                                                    0, string.Empty,
                                                                    350002935, "Button00",
                                                                    350002832, "Button02", true);
                    }
                    else if (result == NFreeResult.USER_CANCELED || result == NFreeResult.TIMEOUT)
                    {
                        NFreeSDKManager.Instance.CancleChannelConnectOption();
                    }
                    else
                    {
                        // 페이스북 로그인 과정에서 오류 발생 ---------------
                    }

                    break;
                }
            default:
                {
                    break;
                }

        }
    }

    /// <summary>
    /// Builds the used-channel popup text. The previous-account line replaces %1 and %2 with the
    /// nick and level the SDK returned. The current-account line does the same with this user's
    /// nick and level and is wrapped in NGUI's [ff0000]...[-] color tags so it shows in red.
    /// </summary>
    private void AuthFacebookUsedChannelDelegate(string szNick, int iLevel)
    {
        string strTitle = TableManager.GetETCString(350002835);
        string strPreviousUserInfo = TableManager.GetETCString(350002836);
        strPreviousUserInfo = "\n" + strPreviousUserInfo;
        strPreviousUserInfo = strPreviousUserInfo.Replace("%1", szNick);
        strPreviousUserInfo = strPreviousUserInfo.Replace("%2", iLevel.ToString());
        string strCurrentUserInfo = TableManager.GetETCString(350002837);
        strCurrentUserInfo = "\n[ff0000]" + strCurrentUserInfo + "[-]";
        strCurrentUserInfo = strCurrentUserInfo.Replace("%1", UserDataManager.Instance.GetMyNick());
        strCurrentUserInfo = strCurrentUserInfo.Replace("%2", UserDataManager.Instance.GetLevel().ToString());
        string strMessage = strTitle + strPreviousUserInfo + strCurrentUserInfo;
        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002819), strMessage, 0, string.Empty, 350002838, "Button00", 350002839, "Button02", true);
    }

    /// <summary>
    /// After the connect option is cancelled, the window is rebuilt for whatever connection state
    /// remains.
    /// </summary>
    private void PostSelectCancelConnectOptionDelegate(NFreeResult result, NFreeChannel channelType)
    {
        CreateFacebookFriendWindow();
    }

    /// <summary>
    /// After an option is chosen, the window is rebuilt. For the Facebook channel, while
    /// m_PlayerPrefs_ReceiveFaceBookInvite is 0, inviters are requested to claim the invite reward,
    /// and ReqFaceInviteReward's ACK sets it to 1 so this is not repeated.
    /// </summary>
    private void PostSelectChannelConnectOptionDelegate(NFreeResult result, NFreeChannel channelType)
    {
        CreateFacebookFriendWindow();

        if(channelType == NFreeChannel.Facebook && GlobalData.Instance.m_PlayerPrefs_ReceiveFaceBookInvite == 0)
        {
            NFreeFacebook.RequestInviters(OnRequestInviters);
        }
    }

    // 페이스북 아이콘 버튼을 누르면
    private void CreateFacebookFriendWindow()
    {
        // Without a Facebook connection, this shows the not-logged-in panel and hides the list,
        // count and invite objects. With one, it builds from the cached MyFacebookFriendList, or
        // asks the SDK for the list when the cache is empty and lets PostFacebookFriendReq build
        // it on arrival.
        if (NFreeSDKManager.Instance.IsConnectFaceBook() == false)
        {
            if (_MyFacebookFriendListView != null)
                _MyFacebookFriendListView.gameObject.SetActive(false);

            if (NotFacebookLoginObj != null)
                NotFacebookLoginObj.SetActive(true);

            if (FacebookCountObj != null)
                FacebookCountObj.SetActive(false);

            if (Obj_FacebookInviteFriend != null)
                Obj_FacebookInviteFriend.SetActive(false);
        }
        else
        {
            if (UserDataManager.Instance.MyFacebookFriendList.Count > 0)
            {
                SettingMyFacebookFriendList();
            }
            else
            {
                NFreeSDKManager.Instance.ReqMyFacebookFriendList();
            }
        }
    }

    // 페이스북 친구리스트 개선 처리
    public void PostFacebookFriendReq()
    {
        // SDK callback registered in Start; it rebuilds the Facebook grid from the freshly cached
        // list.
        SettingMyFacebookFriendList();
    }

    /// <summary>
    /// Clears the Facebook grid, shows the list, count and invite objects, sets the count to the
    /// cached list size, and creates one row per profile.
    /// </summary>
    public void SettingMyFacebookFriendList()
    {
        DeleteList(FacebookFriendGrid);

        if (_MyFacebookFriendListView != null)
            _MyFacebookFriendListView.gameObject.SetActive(true);

        if (NotFacebookLoginObj != null)
            NotFacebookLoginObj.SetActive(false);

        if (FacebookCountObj != null)
            FacebookCountObj.SetActive(true);

        if (Obj_FacebookInviteFriend != null)
            Obj_FacebookInviteFriend.SetActive(true);

        if (FacebookCountLabel != null)
            FacebookCountLabel.text = UserDataManager.Instance.MyFacebookFriendList.Count.ToString();

        CreateFacebookFriendList(UserDataManager.Instance.MyFacebookFriendList);
    }

    // 페이스북 친구리스트 생성
    private void CreateFacebookFriendList(List<NFreeFacebookProfile> facebookProfileList)
    {
        // After adding the rows, it resets the drag panel and lays out the grid; the processing
        // marker is hidden here on the success path.
        for (int i = 0; i < facebookProfileList.Count; i++)
        {
            CreateFacebookListItem(facebookProfileList[i].PlayerID, facebookProfileList[i].FacebookID, facebookProfileList[i].Name, facebookProfileList[i].ProfileImageURL, facebookProfileList[i].ProfileThumbnailImageURL);
        }

        FacebookFriendDraggablePanel.ResetPosition();
        FacebookFriendGrid.repositionNow = true;
        FacebookFriendGrid.Reposition();

        Obj_Processing.SetActive(false);
    }

    // 페이스북 친구 리스트 생성
    private void CreateFacebookListItem(string playerID, string facebookID, string name, string imageURL, string thumbnailImageURL)
    {
        // Rows are named by PlayerID, and the visit button's message calls
        // ClickVisitFacebookFriendTown on this object, which reads the ID back through
        // GetPlayerID.
        GameObject kItem = (GameObject)GameObject.Instantiate(MyFacebookFriendListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        MyFacebookListItemView fAlram = kItem.GetComponent<MyFacebookListItemView>();
        if (fAlram != null)
        {
            fAlram.SettingFacebookFriendInfo(playerID, facebookID, name, imageURL, thumbnailImageURL, true);

            fAlram.VisitTownButtonMessage.target = this.gameObject;
            fAlram.VisitTownButtonMessage.functionName = "ClickVisitFacebookFriendTown";
        }

        kItem.name = playerID.ToString();
        kItem.transform.parent = FacebookFriendGrid.gameObject.transform;
        kItem.transform.localPosition = new Vector3(0, 0, 0);
        kItem.transform.localScale = new Vector3(1, 1, 1);
        if (kItem.GetComponent<UIPanel>() != null)
            Destroy(kItem.GetComponent<UIPanel>());
    }

    /// <summary>
    /// Destroys Grid's children without detaching them. Until Unity destroys them at the end of the
    /// frame they stay under the grid, so the Reposition call here still sees them.
    /// </summary>
    public void DeleteList(UIGrid Grid)
    {
        if (Grid != null)
        {
            Transform[] DeleteChild = new Transform[Grid.transform.childCount];
            for (int idx = 0; idx < Grid.transform.childCount; idx++)
            {
                DeleteChild[idx] = Grid.transform.GetChild(idx);
                Destroy(DeleteChild[idx].gameObject);
            }

            Grid.repositionNow = true;
            Grid.Reposition();
        }
    }
    #endregion




   /// <summary>
   /// 새 게임 준비하기
   /// </summary>
    public void ClickNewGameStartButton()
    {
        // These buttons map directly onto the SDK's channel connect options: new game creates one,
        // save and keep update the current one, load restores the previous account, and close
        // cancels.
        NFreeSDKManager.Instance.CreateChannelConnectOption();
    }

    /// <summary>
    /// 현재 상태 저장
    /// </summary>
    public void ClickNowGameSaveButton()
    {
        NFreeSDKManager.Instance.UpdateChannelConnectOption();
    }


    /// <summary>
    /// 이전 게임 불러오기
    /// </summary>
    public void ClickPreviousGameLoadButton()
    {
        NFreeSDKManager.Instance.LoadChannelConnectOption();
    }

    /// <summary>
    /// 현재 게임 유지
    /// </summary>
    public void ClickCurrentGameKeepButton()
    {
        NFreeSDKManager.Instance.UpdateChannelConnectOption();
    }

    /// <summary>
    /// 닫기 버튼
    /// </summary>
    public void ClickCloseButton()
    {
        NFreeSDKManager.Instance.CancleChannelConnectOption();
    }

    public void ClickInviteFacebookFriendList()
    {
        NFreeSDKManager.Instance.InviteFacebookFriendList();
    }

    /// <summary>
    /// 페이스북 친구 마을로 이동하기
    /// </summary>
    /// <param name="btn"></param>
    public void ClickVisitFacebookFriendTown(GameObject btn)
    {
        // Reads the PlayerID from the row and requests the visit; ReqVisitFacebookFriendTown drops
        // it while another guarded request is pending.
        string friendPlayerID = btn.transform.parent.GetComponent<MyFacebookListItemView>().GetPlayerID();

        ReqVisitFacebookFriendTown(friendPlayerID);
    }

    /// <summary>
    /// The button is passed along so the ACK can mark that same row as sent.
    /// </summary>
    public void ClickSendSoulFacebookFriend(GameObject btn)
    {
        string friendPlayerID = btn.transform.parent.GetComponent<MyFacebookListItemView>().GetPlayerID();
        
        ReqFacebookFriendSendSoul(friendPlayerID, btn);
    }

    // 현재 요청 대기중(신청중)이면 클릭 막기
    public void ClickFriendFind()
    {
        // Refreshes suggestions only when the suggestion grid is empty. With any row present,
        // including a search result, the click is ignored.
        if (_SearchFindListView.FriendListGrid.transform.childCount > 0)
        {
            return;
        }
        RecommandFriendRefresh();       
    }

    // 이미 게임 친구일경우 true
    public bool IsCheckAlreadyGameFriend(string playerID)
    {
        // Matches by PlayerID rather than nick and counts only FRIEND_MADE entries.
        for (int idx = 0; idx < UserDataManager.Instance.MyFriendList.elementVector.Count; idx++)
        {
            if (playerID == UserDataManager.Instance.MyFriendList.elementVector[idx].m_UserPID && UserDataManager.Instance.MyFriendList.elementVector[idx].m_eState == WD_Define.FRIEND_STATE.FRIEND_MADE)
            {
                return true;
            }
        }
        return false;
    }

    // 페이스북 도움말
    public void OnFacebookHelp()
    {
        // Shows the help panel and registers OffFacebookHelp with BackButtonManager so the back
        // key closes it.
        if(Obj_FaceHelp != null)
        {
            Obj_FaceHelp.SetActive(true);
            BackButtonManager.Instance.AddBackMessage(gameObject, "OffFacebookHelp");
        }
    }

    public void OffFacebookHelp()
    {
        if (Obj_FaceHelp != null)
        {
            Obj_FaceHelp.SetActive(false);
        }
    }

    #region 네트워크 관련 함수들
    /// <summary>
    /// Network calls share one shape. Send_Process builds a packet and sends it with the receive
    /// callback, Recv_Process compares repository_id() with the ACK and NAK names and handles the
    /// matching one, and Error_Process receives the socket exception; AsyncSocket.AsyncProcess runs
    /// the three. Here the ACK replaces UserDataManager's whole friend list, then Type 0 rebuilds
    /// the received-request sub-tab and Type 1 the sent-request sub-tab. Any other Type value only
    /// replaces the data.
    /// </summary>
    public void ReqMyFriendList(long UserDBKey, int Type = 0)
    {
        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ Packet = WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ.CreateInstance();
            AsyncSocket.Instance.Send(Packet, recv_proc);
        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK")
            {
                WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK;


                UserDataManager.Instance.MyFriendList = recvPacket.m_FriendList;

                if (Type == 0)
                {
                    // 수락대기중
                    SettingAcceptList();
                    SettingWaitFriendCount(Type);
                }
                else if (Type == 1)
                {
                    // 요청대기중
                    SettingRequestList();
                    SettingWaitFriendCount(Type);
                }

            }

            // A NAK reports its error code through TownMaster when one exists.
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK")
            {
                WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(recvPacket.m_wErrorCode, "WD_ProtocolCommunity");
            }
        };

        // A socket error only captures the exception, so the list and screen stay as they were.
        Error_Process = (error) =>
        {
            System.Exception e = error;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }

    /// <summary> 
    ///  친구 검색 요청
    /// </summary> 
    public void ReqSearchFriendList(string NickName)
    {
        // Sends the nick to the server, and the ACK shows the returned user through
        // SettingSerchFindFriendList. A NAK's code goes to DetectTownNotice rather than the
        // DetectTownError the other requests use.
        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            if (Debug.isDebugBuild)
                Debug.Log("Req Search Friend List");

            WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ Packet = WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ.CreateInstance();
            Packet.m_szNickName = NickName;
            AsyncSocket.Instance.Send(Packet, recv_proc);

        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK")
            {
                WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK;
                if (Debug.isDebugBuild)
                    Debug.Log("Recv Search Friend List" + NickName);

                SettingSerchFindFriendList(recvPacket.m_kFindUserInfo);
            }

            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK")
            {
                WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK;

                TownMaster.Instance.DetectTownNotice(recvPacket.m_wErrorCode, "WD_ProtocolCommunity");
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }

    /// <summary>  
    ///  친구 신청 요청
    /// </summary> 
    public void ReqAddFriend(long UserDBKey, long FriendDBKey, int FriendServerSeq, MyFriendListItemView MyFriendInfo)
    {
        // Sends a friend request under IsServerRequest. The guard is set inside Send_Process, when
        // the packet is actually sent. FriendDBKey is narrowed to int and FriendServerSeq to byte
        // for the packet.
        if (IsServerRequest == true)
            return;

        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ Packet = WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ.CreateInstance();
            Packet.m_nFriendIdentity = (int)FriendDBKey;
            Packet.m_byDBIndex = (byte)FriendServerSeq;
            IsServerRequest = true;

            AsyncSocket.Instance.Send(Packet, recv_proc);
        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK")
            {
                WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK;
                // The ACK first marks any existing entry with that identity as FRIEND_REQUESTER,
                // then appends the server's FriendInfo carrying the clicked row's leader hero
                // info. It rebuilds the friend, suggestion and sent-request grids, so the user
                // drops out of the suggestions, because IsSuggestOK rejects anyone in
                // MyFriendList.
                ChangeStateRequestFriend(FriendDBKey);

                if (MyFriendInfo != null)
                {
                    recvPacket.m_FriendInfo.kLeaderHeroInfo = MyFriendInfo.MyFriendInfo.kLeaderHeroInfo;
                }

                UserDataManager.Instance.MyFriendList.elementVector.Add(recvPacket.m_FriendInfo);
                SettingMyFriendList();
                SettingSuggestList();

                SettingRequestList();
                
                ClosePopup();
                // Pops the top BackButtonManager entry after closing the popup, then shows the
                // success notice.
                BackButtonManager.Instance.DeleteBackMessage();

                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001245));
                

                IsServerRequest = false;

                PjwdLogUtility.Friend_Invite(recvPacket.m_FriendInfo.m_UserNick);
            }
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK")
            {
                WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(recvPacket.m_wErrorCode, "WD_ProtocolCommunity");

                IsServerRequest = false;
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }

    /// <summary> 
    ///  친구 삭제
    /// </summary> 
    public void ReqDeleteFriend(long UserDBKey, string NickName, long FriendDBKey, int FriendServerSeq)
    {
        // Deletes a friend or cancels a sent request. On ACK every MyFriendList entry with that
        // identity is removed, walking backwards so a removal does not shift entries still to be
        // checked. Then the friend and sent-request grids and labels are rebuilt, and the daily
        // delete counter checked by DeleteFriend grows by one.
        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ Packet = WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ.CreateInstance();
            Packet.m_nDeleteIdentity = (int)FriendDBKey;
            Packet.m_byDBIndex = (byte)FriendServerSeq;

            AsyncSocket.Instance.Send(Packet, recv_proc);
        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK")
            {
                WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK;

                int LastElement = UserDataManager.Instance.MyFriendList.elementVector.Count;

                for (int i = LastElement -1; 0 <= i ; i--)
                {
                    if( UserDataManager.Instance.MyFriendList.elementVector[i].m_nIdentity == FriendDBKey)
                    {
                        UserDataManager.Instance.MyFriendList.elementVector.Remove(UserDataManager.Instance.MyFriendList.elementVector[i]);
                    }
                }


                SettingMyFriendList();
                SettingRequestList();

                SettingWaitFriendCount(1);
                ClosePopup();

                UserDataManager.Instance.MyCommunityInfo.m_nDeleteFriendCount += 1;
            }
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK")
            {
                WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK;

                if(TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(recvPacket.m_wErrorCode, "WD_ProtocolCommunity");
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }

    public void ReqBlockUser(long UserDBKey, string NickName, byte State)
    {   
    }

    public void ReqBlockFriendList(long UserDBKey)
    {
    }

    /// <summary> 
    ///  추천 리스트 요청하기.
    /// </summary> 
    public void ReqSuggestList(long UserDBKey)
    {
        // The ACK replaces SuggestList and rebuilds the suggestion grid, with filtering against
        // the current friend and block lists. A NAK is logged in debug builds and reported.
        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ Packet = WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ.CreateInstance();

            AsyncSocket.Instance.Send(Packet, recv_proc);
        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK")
            {
                WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK;

                SuggestList = recvPacket.m_SuggestUserList;

                SettingSuggestList();
            }
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_NAK")
            {
                WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_NAK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_NAK;

                if (Debug.isDebugBuild)
                    Debug.Log("CSC_SUGGEST_FRIEND_NAK:" + recvPacket.m_wErrorCode.ToString());

                if(TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(recvPacket.m_wErrorCode, "WD_ProtocolCommunity");
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }


    /// <summary> 
    ///  친구 요청 수락하기
    /// </summary> 
    public void ReqAcceptRefuseFriend(long UserDBKey, string NickName, long FriendDBKey, int FriendServerSeq, byte State)
    {
        // Answers a received request, State 1 to accept and 0 to refuse, under the IsServerRequest
        // guard. The reply's state decides the local change: FRIEND_MADE updates the matching
        // entry and stores the server's ID string as its PID, and any other state removes matching
        // entries, walking backwards. All three friend grids and the badge are then rebuilt.
        if (IsServerRequest == true)
            return;

        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ Packet = WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ.CreateInstance();
            Packet.m_nFriendIdentity = (int)FriendDBKey;
            Packet.m_byDBIndex = (byte)FriendServerSeq;

            Packet.m_nResult = State;
            IsServerRequest = true;
            AsyncSocket.Instance.Send(Packet, recv_proc);
        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK")
            {
                WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK;

                if (recvPacket.m_eState == WD_Define.FRIEND_STATE.FRIEND_MADE)
                {
                    foreach (WD_Struct.FriendInfo Friend in UserDataManager.Instance.MyFriendList.elementVector)
                    {
                        // Both identity and server index must match here, while ReqDeleteFriend
                        // compares identity only.
                        if (Friend.m_nIdentity == FriendDBKey && Friend.m_byDBIndex == FriendServerSeq)
                        {
                            Friend.m_eState = WD_Define.FRIEND_STATE.FRIEND_MADE;
                            Friend.m_UserPID = recvPacket.m_szID;
                        }
                    }
                }
                else
                {
                    int LastElement = UserDataManager.Instance.MyFriendList.elementVector.Count;

                    for (int i = LastElement - 1; 0 <= i; i--)
                    {
                        if (UserDataManager.Instance.MyFriendList.elementVector[i].m_nIdentity == FriendDBKey && UserDataManager.Instance.MyFriendList.elementVector[i].m_byDBIndex == FriendServerSeq)
                        {
                            UserDataManager.Instance.MyFriendList.elementVector.Remove(UserDataManager.Instance.MyFriendList.elementVector[i]);
                        }
                    }
                }

                SettingMyFriendList();

                SettingRequestList();
                SettingAcceptList();
                SettingTotalNewMsgCount();

                ClosePopup();
                IsServerRequest = false;
            }
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK")
            {
                WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(recvPacket.m_wErrorCode, "WD_ProtocolCommunity");

                IsServerRequest = false;
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }

    /// <summary> 
    ///  해당 유저 타운방문 요청
    /// </summary> 
    public void ReqVisitUser(long UserDBKey, string NickName, long FriendSeq, byte byServerSeq)
    {
        // Requests another user's town under the guard. The ACK copies the nick and identifiers,
        // plus the returned level, battle point, hero and building lists, into
        // UserDataManager.VisitUser, then loads the FriendTown scene.
        if (IsServerRequest == true)
            return;

        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CCS_VISIT_USER_REQ Packet = WD_ProtocolCommunity.CCS_VISIT_USER_REQ.CreateInstance();
            Packet.m_nVisiterIdentity = (int)FriendSeq;
            Packet.m_byDBIndex = byServerSeq;
            IsServerRequest = true;
            AsyncSocket.Instance.Send(Packet, recv_proc);

        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_ACK")
            {
                WD_ProtocolCommunity.CSC_VISIT_USER_ACK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_VISIT_USER_ACK;

                IsServerRequest = false;
                UserDataManager.Instance.VisitUser.VisitUserNickName = NickName;
                UserDataManager.Instance.VisitUser.VisitUserSeq = FriendSeq;
                UserDataManager.Instance.VisitUser.VisitServerSeq = byServerSeq;

                UserDataManager.Instance.VisitUser.VisitUserLevel = recvPacket.m_wLevel;
                UserDataManager.Instance.VisitUser.VisitUserBattlePoint = recvPacket.m_nBattlePoint;
                UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo = recvPacket.m_kLeaderHeroInfo;
                UserDataManager.Instance.VisitUser.VisitUserHeroList = recvPacket.m_VisitHeroList;
                UserDataManager.Instance.VisitUser.VisitUserBuildingList = recvPacket.m_VisitBuildingList;

                // This user's friend state with the visited user is looked up from the friend data
                // before the scene changes.
                UserDataManager.Instance.VisitUser.VisitUserFriendState = UserDataManager.Instance.FindStateToFriendDBKey(FriendSeq);

                LevelLoadManager.LoadLevel("FriendTown");
            }
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_NAK")
            {
                WD_ProtocolCommunity.CSC_VISIT_USER_NAK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_VISIT_USER_NAK;

                IsServerRequest = false;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(recvPacket.m_wErrorCode, "WD_ProtocolCommunity");
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }

    public void ReqMyReceiveMessageList(long UserDBKey)
    {
        
    }

    public void ReqSendMessage(long UserDBKey, string UserNick, string Msg)
    {
        
    }

    public void ReqAllRead(long UserDBKey)
    {
        
    }

    /// <summary> 
    ///  친구에게 하트 전송하기
    /// </summary> 
    public void ReqSendSoulToUser(long FriendDBKey, int FriendServerSeq)
    {
        // Sends one soul under the guard. The ACK sets that friend's timer to a day, rebuilds the
        // friend list, advances QT_SOULSEND_AMOUNT by one and logs with
        // SelectMyFriendListItemView, the row chosen in OpenSendSoulWindow.
        if (IsServerRequest == true)
            return;

        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ Packet = WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ.CreateInstance();
            Packet.m_nFriendIdentity = (int)FriendDBKey;
            Packet.m_byDBIndex = (byte)FriendServerSeq;
            IsServerRequest = true;
            AsyncSocket.Instance.Send(Packet, recv_proc);

        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK")
            {
                WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK recvPacket = response_protocol as WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK;

                ChangeFlagSendSoulUser(FriendDBKey);
                SettingMyFriendList();
                ClosePopup();
                QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_SOULSEND_AMOUNT, 0, 1);
                IsServerRequest = false;

                PjwdLogUtility.Send_Soul(SelectMyFriendListItemView.MyFriend_Name.text, SelectMyFriendListItemView.MyFriendInfo.m_UserPID);
            }
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK")
            {
                IsServerRequest = false;
                WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK recvPacket = response_protocol as WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(recvPacket.m_wErrorCode, "WD_ProtocolCommunity");
            }
        };

        Error_Process = (error) =>
        {
            IsServerRequest = false;
            System.Exception e = error;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }

    /// <summary>
    /// One link of the send-all chain, sent without the IsServerRequest guard. Each ACK counts the
    /// send, sets the friend's timer to 86400 seconds, removes the friend from the queue and sends
    /// the next head. FriendInfo fields are assigned through foreach variables in this class, so it
    /// is a reference type and the timer change also reaches the MyFriendList entry. With three
    /// queued friends and a NAK on the second, one send is counted, the third is not sent, and
    /// OnCompleteSendSoulToAll gets the NAK code and 1.
    /// </summary>
    private void ReqSendSoul(WD_Struct.FriendInfo kFriend)
    {
        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ Packet = WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ.CreateInstance();
            Packet.m_nFriendIdentity = kFriend.m_nIdentity;
            Packet.m_byDBIndex = kFriend.m_byDBIndex;
            AsyncSocket.Instance.Send(Packet, recv_proc);

        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK")
            {
                WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK recvPacket = response_protocol as WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK;
                mSentUserCount++;

                kFriend.m_nSoulRemainSec = 60 * 60 * 24;

                mNeedToSendSoulList.Remove(kFriend);
                QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_SOULSEND_AMOUNT, 0, 1);

                PjwdLogUtility.Send_Soul(kFriend.m_UserNick, kFriend.m_UserPID);

                if (mNeedToSendSoulList.Count == 0)
                {
                    OnCompleteSendSoulToAll(0, mSentUserCount);
                }
                else
                {
                    ReqSendSoul(mNeedToSendSoulList[0]);
                }
            }
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK")
            {
                WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK recvPacket = response_protocol as WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_NAK;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(recvPacket.m_wErrorCode, "WD_ProtocolCommunity");

                // A NAK ends the chain; friends still queued stay in mNeedToSendSoulList until the
                // next SendSoulAllUser clears it.
                OnCompleteSendSoulToAll(recvPacket.m_wErrorCode, mSentUserCount);
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
            // A socket error ends the chain with code -1 and the count reached so far.
            OnCompleteSendSoulToAll(-1, mSentUserCount);
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }
    #endregion



    #region 페이스북 네트워크 관련 함수들
    // 페이스북 타운 방문 요청
    private void ReqVisitFacebookFriendTown(string friendPlayerID)
    {
        // Visits a Facebook friend's town by PlayerID under the guard. The ACK sets
        // GlobalData.IsFacebookFriend, fills VisitUser from the reply without the identifiers
        // ReqVisitUser stores, and loads FriendTown. A NAK only clears the guard and shows
        // nothing.
        if (IsServerRequest == true)
            return;

        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CCS_VISIT_FACEBOOK_USER_REQ Packet = WD_ProtocolCommunity.CCS_VISIT_FACEBOOK_USER_REQ.CreateInstance();
            Packet.m_szPID = friendPlayerID;
            IsServerRequest = true;
            AsyncSocket.Instance.Send(Packet, recv_proc);

        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK")
            {
                WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK;
                
                GlobalData.Instance.IsFacebookFriend = true;
                UserDataManager.Instance.VisitUser.VisitUserNickName = recvPacket.m_szNick;
                UserDataManager.Instance.VisitUser.VisitUserLevel = recvPacket.m_nLevel;
                UserDataManager.Instance.VisitUser.VisitUserBattlePoint = recvPacket.m_nBattlePoint;
                UserDataManager.Instance.VisitUser.VisitUserHeroList = recvPacket.m_VisitHeroList;
                UserDataManager.Instance.VisitUser.VisitUserBuildingList = recvPacket.m_VisitBuildingList;
                UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo = recvPacket.m_kLeaderHeroInfo;
                LevelLoadManager.LoadLevel("FriendTown");

                IsServerRequest = false;
            }
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK")
            {
                WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK;

                IsServerRequest = false;
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
			IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }

    //페이스북 친구 한명에게 소울 보내기
    private void ReqFacebookFriendSendSoul(string friendPlayerID, GameObject btn)
    {
        // Sends a soul to a Facebook friend by PlayerID without the guard. The ACK marks the
        // clicked row as sent, advances the soul quest and logs with an empty nick. NAK and socket
        // errors leave the row unchanged.
        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CGS_FACEBOOK_SEND_SOUL_REQ Packet = WD_ProtocolCommunity.CGS_FACEBOOK_SEND_SOUL_REQ.CreateInstance();
            Packet.m_szPID = friendPlayerID;

            AsyncSocket.Instance.Send(Packet, recv_proc);
        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK")
            {
                WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK recvPacket = response_protocol as WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK;

                btn.transform.parent.GetComponent<MyFacebookListItemView>().SetSendSoul(true);

                QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_SOULSEND_AMOUNT, 0 , 1);

                PjwdLogUtility.Send_Soul(string.Empty, friendPlayerID);
            }
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK")
            {
                WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK recvPacket = response_protocol as WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK;
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }

    /// <summary>
    /// Fetches the server's Facebook send-soul list into GlobalData and sets
    /// IsRequestFacebookFriendList. Obj_Processing is hidden here only on NAK or socket error.
    /// </summary>
    private void ReqFacebookFriendSendSoulList(List<NFreeFacebookProfile> facebookProfileList)
    {
        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CCS_FACEBOOK_FRIEND_LIST_REQ Packet = WD_ProtocolCommunity.CCS_FACEBOOK_FRIEND_LIST_REQ.CreateInstance();
            AsyncSocket.Instance.Send(Packet, recv_proc);
        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK")
            {
                WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK;

                GlobalData.Instance.IsRequestFacebookFriendList = true;
                GlobalData.Instance.sendSoulFacebookFriendList = recvPacket.kList;
            }
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK")
            {
                WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK recvPacket = response_protocol as WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK;
                Obj_Processing.SetActive(false);
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
            Obj_Processing.SetActive(false);
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }


    // 페이스북 친구 초대 관련
    public void ReqFaceInviteReward(string FaceBookID, List<string> PIDList)
    {
        // Claims the invite reward. The packet has five PID slots, all set to empty first and then
        // filled from PIDList in order, and entries past the fifth match no case and are dropped.
        // With three PIDs, slots 1 to 3 hold them and slots 4 and 5 stay empty.
        AsyncSocketBase.Send_Process Send_Process = null;
        AsyncSocketBase.Recv_Process Recv_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Send_Process = (recv_proc) =>
        {
            WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ Packet = WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ.CreateInstance();
            if (Debug.isDebugBuild)
            {
                Debug.Log("Req Facebook Invite Reward Count" + PIDList.Count);
            }
            Packet.m_szFacebookID = FaceBookID;
            Packet.m_szPID_1 = string.Empty;
            Packet.m_szPID_2 = string.Empty;
            Packet.m_szPID_3 = string.Empty;
            Packet.m_szPID_4 = string.Empty;
            Packet.m_szPID_5 = string.Empty;

            for (int i = 0; i < PIDList.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        Packet.m_szPID_1 = PIDList[i];
                        break;
                    case 1:
                        Packet.m_szPID_2 = PIDList[i];
                        break;
                    case 2:
                        Packet.m_szPID_3 = PIDList[i];
                        break;
                    case 3:
                        Packet.m_szPID_4 = PIDList[i];
                        break;
                    case 4:
                        Packet.m_szPID_5 = PIDList[i];
                        break;
                }
            }
            AsyncSocket.Instance.Send(Packet, recv_proc);

        };

        Recv_Process = (protocol) =>
        {
            ReaL.Protocol response_protocol = (ReaL.Protocol)protocol;
            // The ACK adds each gift to the user's gift list, lets the present box check for new
            // items, sets the invite flag to 1 and shows a confirmation popup whose OK hides it.
            if (response_protocol.repository_id() == "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK")
            {
                WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK recvPacket = response_protocol as WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK;
                if (Debug.isDebugBuild)
                {
                    Debug.Log("Rewards Length :" + recvPacket.m_GiftList.elementVector.Count);
                }

                for (int idx = 0; idx < recvPacket.m_GiftList.elementVector.Count; idx++)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("Rewards Index" + idx);
                    }

                    UserDataManager.Instance.AddMyGiftList(recvPacket.m_GiftList.elementVector[idx]);
                }

                if (TownMaster.Instance != null)
                    TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();


                GlobalData.Instance.m_PlayerPrefs_ReceiveFaceBookInvite = 1;
                CommonPopupView.Instance.onOKMethod = CommonPopupView.Instance.HideWindow;
                CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350002920), TableManager.GetETCString(350002921), false);
            }

            if (response_protocol.repository_id() == "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK")
            {
                WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK recvPacket = response_protocol as WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK;


                // Error code 35 is not passed to DetectTownError; every other NAK code is
                // reported.
                if(recvPacket.m_wErrorCode != 35)
                { 
                    if(TownMaster.Instance != null)
                        TownMaster.Instance.DetectTownError(recvPacket.m_wErrorCode, "WD_ProtocolCommunity");
                }
            }
        };

        Error_Process = (error) =>
        {
            System.Exception e = error;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Process, Recv_Process, Error_Process);
    }


    // 페이스북 친구 초대 보상
    private void OnRequestInviters(NFreeResult result, List<NFreeFacebookProfile> kFriendsList)
    {
        // Collects PlayerIDs from the SDK's inviter list, stopping after index 4 so at most five
        // are added per call. It then asks for this user's own profile so its FacebookID can go
        // into the reward request. A failed result or a null list stops here.
        if (result == NFreeResult.SUCCESS)
        {
            if (kFriendsList == null)
                return;

            for (int i = 0; i < kFriendsList.Count; i++)
            {
                if (i > 4)
                    break;

                InvitersPIDList.Add(kFriendsList[i].PlayerID);
            }
            for (int i = 0; i < InvitersPIDList.Count; i++)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("[InvitersPIDList]" + i + " : : " + InvitersPIDList[i]);
                }
            }

            NFreeFacebook.RequestMyProfile(OnReqMyFaceProfile);
        }
    }
    /// <summary>
    /// Sends the reward request only on success and only when at least one inviter PID was
    /// collected.
    /// </summary>
    private void OnReqMyFaceProfile(NFreeResult result, NFreeFacebookProfile kProfile)
    {
        if (result == NFreeResult.SUCCESS)
        {
            if (InvitersPIDList.Count > 0)
            {
                ReqFaceInviteReward(kProfile.FacebookID, InvitersPIDList);
            }
        }
    }
    #endregion
}
