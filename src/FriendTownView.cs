/*
 * Shows another player's town, either a friend or a bot, and lets the local player add, delete,
 * accept, refuse or cancel friendship with them. Start fills the header from
 * UserDataManager.Instance.VisitUser and shows one of four state panels based on FriendState. Each
 * Open*Window method fills the shared confirm popup and binds its OK button, by method name, to a
 * Link* handler. That handler checks local limits and then calls one of the network requests in
 * the other half of this partial class. Taps that reach the world without passing through NGUI
 * raycast against buildings and slide a title banner into one of two alternating slots.
 */
using UnityEngine;
using System;

public partial class FriendTownView : MonoBehaviour {

    /// <summary>
    /// Guards ReqAddFriend against sending twice: its send step sets it to true and its ACK, NAK
    /// and error handlers set it back to false.
    /// </summary>
    private bool IsServerRequest = false;
    [HideInInspector]
    public WD_Define.FRIEND_STATE FriendState;

    //카메라
    public LandCamera MainCamera;
    public Camera _UICamera;

    //상태UI
    public GameObject StateMyFriend;	// 친구
    public GameObject StateRequestee;	// 수령자
    public GameObject StateRequester;	// 요청자
    public GameObject StateRecommand;	// 추천친구

    //친구 정보
    public UISprite FriendHeroImage;
    public UILabel FriendName;
    public UILabel FriendLevel;

    //팝업
    public GameObject PopUpWindow;
    public FriendTownPopupView _FriendPopupView;
    public GameObject NoticeMessageBox;
    public UILabel NoticeMessage;

    //건물 정보 UI
    public GameObject[] TitleInfo;
    public GameObject[] InfoButton;
    public UILabel[] TitleName;

    /// <summary>
    /// Index of the banner slot (0 or 1) that the next building tap fills; OnTouchEnded flips it
    /// after each hit.
    /// </summary>
    private int BuildingInfoUINum = 0;
    public FriendBuildingInfoView _FriendBuildingInfoView;
    public MenuHelpView _MenuHelpView;

    //건물 정보
    private DefaultBuilding CurrentSelectedDefaultBuilding = null;
    public GameObject BuildingInfoPanelObj;

    //우대짱(친구)
    public FriendLobbyView _FriendLobbyView;
    public GameObject[] Obj_OnOffMenuList;

    //System
    public FriendTownMaster _FriendTownMaster;

    //터치 디스패처
    private GameCore.TouchDispatcher _touchDispatcher = new GameCore.TouchDispatcher();
    /// <summary>
    /// Time the delete popup was last opened; it is compared with GlobalData's login date to decide
    /// whether the daily delete counter resets.
    /// </summary>
    protected DateTime SendDate;

    /// <summary>
    /// Touch handlers read MainCamera.TargetCamera, so an unassigned camera falls back to the
    /// LandCamera singleton before Start runs.
    /// </summary>
    private void OnEnable()
    {
        if (MainCamera == null)
            MainCamera = LandCamera.Instance;
    }

    void Start()
    {
        // Empties the back-button stack left by the previous scene, so the first Back press here
        // does not run stale handlers.
        if (BackButtonManager.Instance != null)
            BackButtonManager.Instance.CleanArrayList();

        IsServerRequest = false;

        // SettingFriendInfo must run before SettingFriendUI because it copies the visited user's
        // FriendState, which the UI step uses to pick a panel.
        SettingFriendInfo();
        SettingFriendUI();

        ClosePopup();
        OffNoticeMessageBox();

        OffBuildingInfoUI();
        _MenuHelpView.OffMenuHelp();
        _FriendLobbyView.OffFriendLobbyMenu();

        // The dispatcher only calls these handlers after LateUpdate starts driving it each frame.
        _touchDispatcher.BeganDelegate = OnTouchBegan;
        _touchDispatcher.MovedDelegate = OnTouchMoved;
        _touchDispatcher.EndedDelegate = OnTouchEnded;

    }

    /// <summary>
    /// Copies the visited user's relation, nickname and level into the header, and sets the leader
    /// hero portrait only when leader hero info exists; otherwise the sprite keeps its scene value.
    /// </summary>
    private void SettingFriendInfo()
    {
        FriendState = UserDataManager.Instance.VisitUser.VisitUserFriendState;

        if (UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo != null)
            SetSpriteImage(ref FriendHeroImage, TableManager.GetHeroResource(UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo.m_nLeaderHeroIndex).SpriteName1, TableManager.GetHeroResource(UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo.m_nLeaderHeroIndex).AtlasName);

        FriendName.text = UserDataManager.Instance.VisitUser.VisitUserNickName;
        FriendLevel.text = UserDataManager.Instance.VisitUser.VisitUserLevel.ToString();
    }

    /// <summary>
    /// Activates exactly one of the four state panels. Bots, whether flagged on the visited user or
    /// as a PvP bot, always get the recommend panel and skip the Facebook check.
    /// </summary>
    private void SettingFriendUI()
    {
        if (UserDataManager.Instance.VisitUser.IsBot > 0 || NetBattleData.Instance.m_IsPvPBot.get() > 0)
        {
            StateRecommand.SetActive(true);
            StateMyFriend.SetActive(false);
            StateRequestee.SetActive(false);
            StateRequester.SetActive(false);
        }
        else
        {
            // A FriendState matching none of these four values leaves all panels as they were.
            if (FriendState == WD_Define.FRIEND_STATE.FRIEND_DELETED)		// 추천 친구
            {
                StateRecommand.SetActive(true);
                StateMyFriend.SetActive(false);
                StateRequestee.SetActive(false);
                StateRequester.SetActive(false);
            }
            else if (FriendState == WD_Define.FRIEND_STATE.FRIEND_MADE)	// 요청했음.
            {
                StateMyFriend.SetActive(true);
                StateRecommand.SetActive(false);
                StateRequestee.SetActive(false);
                StateRequester.SetActive(false);
            }
            else if (FriendState == WD_Define.FRIEND_STATE.FRIEND_REQUESTEE)	// 요청 받은 상태.
            {
                StateRequestee.SetActive(true);
                StateRecommand.SetActive(false);
                StateMyFriend.SetActive(false);
                StateRequester.SetActive(false);
            }
            else if (FriendState == WD_Define.FRIEND_STATE.FRIEND_REQUESTER)	// 내가 요청한 상태.
            {
                StateRequester.SetActive(true);
                StateRecommand.SetActive(false);
                StateMyFriend.SetActive(false);
                StateRequestee.SetActive(false);
            }

            //Facebook 귀환 허락
            if (GlobalData.Instance.IsFacebookFriend)
            {
                StateRequester.SetActive(false);
                StateRecommand.SetActive(false);
                StateMyFriend.SetActive(false);
                StateRequestee.SetActive(false);
            }

            // The Facebook flag is cleared after one use, so it hides the panels only on the first
            // refresh after it was set, not on later ones.
            GlobalData.Instance.IsFacebookFriend = false;
        }

        
    }

    /// <summary>
    /// Drives the touch dispatcher once per frame, after all Updates, so its Began, Moved and Ended
    /// callbacks come from LateUpdate.
    /// </summary>
    void LateUpdate()
    {
        _touchDispatcher.Update();
        _touchDispatcher.LateUpdate();
    }

    //*--------------------------------------------------------------*// 팝업창 On/Off

    //친구 삭제.
    public void OpenDeleteFriendWindow()
    {
        // The delete counter resets once a full day has passed since the recorded login: 23 hours
        // gives Days = 0 and keeps the count, while 25 hours gives Days = 1 and zeroes it.
        SendDate = DateTime.Now;

        TimeSpan _span = SendDate - GlobalData.Instance.ForFriendTownLoginDate;
        int n_day = _span.Days;

        if (n_day > 0)
        {
            UserDataManager.Instance.MyCommunityInfo.m_nDeleteFriendCount = 0;
        }

        // With the counter at 10 or more, a warning is shown and no popup opens. The counter is
        // incremented in the delete ACK handler.
        if (UserDataManager.Instance.MyCommunityInfo.m_nDeleteFriendCount >= 10)
        {
            _FriendTownMaster.OnWarnningMessage(TableManager.GetETCString(350002494));
            return;
        }
        _FriendPopupView.Popup_Title.text = TableManager.GetETCString(350001755);
        _FriendPopupView.Popup_Title.color = Color.red;

        _FriendPopupView.PopUp_UserName.text = UserDataManager.Instance.VisitUser.VisitUserNickName;
        _FriendPopupView.PopUp_UserLevel.text = UserDataManager.Instance.VisitUser.VisitUserLevel.ToString();

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        // UIButtonMessage invokes the method by this string name on the target, so the string has
        // to match a public method on this component exactly.
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqDeleteFriend";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001235);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001236);

        if (PopUpWindow != null)
        {
            // ClosePopup is registered for Back only when the window exists, so a missing window
            // adds no back entry.
            PopUpWindow.SetActive(true);

            // Back 버튼
            BackButtonManager.Instance.AddBackMessage(gameObject, "ClosePopup", null);
        }
    }

    //요청 수락.
    public void OpenRequestAcceptWindow()
    {
        _FriendPopupView.Popup_Title.text = TableManager.GetETCString(350001758);
        _FriendPopupView.Popup_Title.color = Color.white;

        _FriendPopupView.PopUp_UserName.text = UserDataManager.Instance.VisitUser.VisitUserNickName;
        _FriendPopupView.PopUp_UserLevel.text = UserDataManager.Instance.VisitUser.VisitUserLevel.ToString();

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        // Accept and refuse share one request method; the Link handler decides which by passing
        // the result byte.
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqAcceptFriend";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001237);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001238);

        if (PopUpWindow != null)
        {
            PopUpWindow.SetActive(true);

            // Back 버튼
            BackButtonManager.Instance.AddBackMessage(gameObject, "ClosePopup", null);
        }
    }

    //요청 거절.
    public void OpenRequestRefuseWindow()
    {
        _FriendPopupView.Popup_Title.text = TableManager.GetETCString(350001759);
        _FriendPopupView.Popup_Title.color = Color.white;

        _FriendPopupView.PopUp_UserName.text = UserDataManager.Instance.VisitUser.VisitUserNickName;
        _FriendPopupView.PopUp_UserLevel.text = UserDataManager.Instance.VisitUser.VisitUserLevel.ToString();

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqRefuseFriend";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001239);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001240);

        if (PopUpWindow != null)
        {
            PopUpWindow.SetActive(true);

            // Back 버튼
            BackButtonManager.Instance.AddBackMessage(gameObject, "ClosePopup", null);
        }
    }

    //요청 취소.
    public void OpenRequestCancelWindow()
    {
        _FriendPopupView.Popup_Title.text = TableManager.GetETCString(350002197);
        _FriendPopupView.Popup_Title.color = Color.red;

        _FriendPopupView.PopUp_UserName.text = UserDataManager.Instance.VisitUser.VisitUserNickName;
        _FriendPopupView.PopUp_UserLevel.text = UserDataManager.Instance.VisitUser.VisitUserLevel.ToString();

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        // Canceling a pending request is carried out by the delete request, through
        // LinkReqCancelFriend.
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqCancelFriend";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001241);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001242);

        if (PopUpWindow != null)
        {
            PopUpWindow.SetActive(true);

            // Back 버튼
            BackButtonManager.Instance.AddBackMessage(gameObject, "ClosePopup", null);
        }
    }

    //친구 신청.
    public void OpenRequestFriendWindow()
    {
        _FriendPopupView.Popup_Title.text = TableManager.GetETCString(350001757);
        _FriendPopupView.Popup_Title.color = Color.white;

        _FriendPopupView.PopUp_UserName.text = UserDataManager.Instance.VisitUser.VisitUserNickName;
        _FriendPopupView.PopUp_UserLevel.text = UserDataManager.Instance.VisitUser.VisitUserLevel.ToString();

        _FriendPopupView.OnOKorCancelObj();
        _FriendPopupView.ExeBtnMsg.target = this.gameObject;
        _FriendPopupView.ExeBtnMsg.functionName = "LinkReqAddFriend";

        _FriendPopupView.PopUp_Msg.text = TableManager.GetETCString(350001243);
        _FriendPopupView.PopUp_Desc.text = TableManager.GetETCString(350001244);

        if (PopUpWindow != null)
        {
            PopUpWindow.SetActive(true);

            // Back 버튼
            BackButtonManager.Instance.AddBackMessage(gameObject, "ClosePopup", null);
        }
    }


    //Message UI
    public void OnNoticeMessage(string Message)
    {
        // The tweens are reset before the box is activated and replayed, so a second message shown
        // mid-animation starts its fade and slide from the beginning.
        if (NoticeMessageBox != null)
        {
            NoticeMessage.color = Color.white;
            NoticeMessage.text = Message;

            NoticeMessageBox.GetComponent<TweenAlpha>().Reset();
            NoticeMessageBox.GetComponent<TweenPosition>().Reset();
            NoticeMessageBox.SetActive(true);
            NoticeMessageBox.GetComponent<TweenAlpha>().Play(true);
            NoticeMessageBox.GetComponent<TweenPosition>().Play(true);
        }
    }

    /// <summary>
    /// Called from Start so the notice box starts hidden.
    /// </summary>
    public void OffNoticeMessageBox()
    {
        NoticeMessageBox.SetActive(false);
    }

    //팝업창 닫기
    protected void ClosePopup()
    {
        if (PopUpWindow != null)
            PopUpWindow.SetActive(false);
    }

    
    //팝업 버튼
    //친구삭제(요청).
    public void LinkReqDeleteFriend()
    {
        // Delete and cancel both send the visited user's sequence and server sequence to
        // ReqDeleteFriend.
        ReqDeleteFriend(GlobalData.Instance.m_MyDBKey, UserDataManager.Instance.VisitUser.VisitUserNickName, UserDataManager.Instance.VisitUser.VisitUserSeq, UserDataManager.Instance.VisitUser.VisitServerSeq);
    }

    //요청수락(요청).
    public void LinkReqAcceptFriend()
    {
        // Passes 1 as the result byte; LinkReqRefuseFriend passes 0 for the same request.
        ReqAcceptRefuseFriend(GlobalData.Instance.m_MyDBKey, UserDataManager.Instance.VisitUser.VisitUserNickName, UserDataManager.Instance.VisitUser.VisitUserSeq, UserDataManager.Instance.VisitUser.VisitServerSeq, 1);
    }

    //요청거절(요청).
    public void LinkReqRefuseFriend()
    {
        ReqAcceptRefuseFriend(GlobalData.Instance.m_MyDBKey, UserDataManager.Instance.VisitUser.VisitUserNickName, UserDataManager.Instance.VisitUser.VisitUserSeq, UserDataManager.Instance.VisitUser.VisitServerSeq, 0);
    }

    //요청취소(요청).
    public void LinkReqCancelFriend()
    {
        ReqDeleteFriend(GlobalData.Instance.m_MyDBKey, UserDataManager.Instance.VisitUser.VisitUserNickName, UserDataManager.Instance.VisitUser.VisitUserSeq, UserDataManager.Instance.VisitUser.VisitServerSeq);
    }

    //친구신청(요청).
    public void LinkReqAddFriend()
    {
        // Counts outgoing requests still pending, meaning entries in the REQUESTER state, to
        // compare against the community table limit.
        int n_Value = 0; 

        foreach(WD_Struct.FriendInfo info in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if(info.m_eState == WD_Define.FRIEND_STATE.FRIEND_REQUESTER)
                ++n_Value;
        }

        // With a limit of 20 and 20 pending entries, 20 >= 20 blocks the request, shows a warning
        // and closes the popup.
        if(n_Value >= TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_FRIEND_REQUEST).GlobalTypeValue)
        {
            if(_FriendTownMaster != null)
                _FriendTownMaster.OnWarnningMessage(TableManager.GetETCString(350001273));

            ClosePopup();
            // Removes the back entry that opening the popup registered, since the popup is closed
            // here directly instead of through Back.
            BackButtonManager.Instance.DeleteBackMessage();
            return;
        }

        // Bots, either the visited user or a PvP bot, cannot be added; the same warning string is
        // used for both cases.
        if(UserDataManager.Instance.VisitUser.IsBot > 0)
        {
            _FriendTownMaster.OnWarnningMessage(TableManager.GetETCString(350001927));

            ClosePopup();
            BackButtonManager.Instance.DeleteBackMessage();

            return;
        }

        if(NetBattleData.Instance.m_IsPvPBot.get() > 0)
        {
            _FriendTownMaster.OnWarnningMessage(TableManager.GetETCString(350001927));

            ClosePopup();
            BackButtonManager.Instance.DeleteBackMessage();
            return;
        }

        ReqAddFriend(GlobalData.Instance.m_MyDBKey, UserDataManager.Instance.VisitUser.VisitUserSeq, UserDataManager.Instance.VisitUser.VisitServerSeq);
    }

    //친구 요청시 리스트에서 바로 반영.
    public void ChangeStateRequestFriend(long friendDBKey)
    {
        // Marks every list entry with this identity as REQUESTER right away, before any refreshed
        // list is loaded.
        for (int i = 0; i < UserDataManager.Instance.MyFriendList.elementVector.Count; i++)
        {
            if (UserDataManager.Instance.MyFriendList.elementVector[i].m_nIdentity == friendDBKey)
                UserDataManager.Instance.MyFriendList.elementVector[i].m_eState = WD_Define.FRIEND_STATE.FRIEND_REQUESTER;
        }
    }

    //메뉴 Off
    public void FinishMenuAction(TweenPosition menu)
    {
        // Used as a tween-finished callback: the menu is hidden only when it ended at or below y =
        // -40, so tweening back up leaves it active.
        if (menu.GetComponent<Transform>().localPosition.y <= -40)
            menu.gameObject.SetActive(false);
    }

    //건물 정보UI 모두 Off
    public void OffAllBuildingUI()
    {
        // Plays every banner and info-button tween backward. InfoButton is indexed with
        // TitleInfo's bounds, so it must be at least as long.
        for (int i = 0; i < TitleInfo.Length; i++)
        {
            TitleInfo[i].GetComponent<TweenPosition>().Play(false);
            InfoButton[i].GetComponent<TweenPosition>().Play(false);
        }
    }

    //건물정보 켜기 버튼
    public void OnBuildingInfoUI()
    {
        // Does nothing until a building has been tapped. The info panel is filled from the
        // building OnTouchEnded last stored.
        if (CurrentSelectedDefaultBuilding != null)
        {
            BuildingInfoPanelObj.SetActive(true);
            _FriendBuildingInfoView.CloseInfoCategoryUI();
            _FriendBuildingInfoView.SettingBuildingInfo(CurrentSelectedDefaultBuilding);

            // Back 버튼
            BackButtonManager.Instance.AddBackMessage(gameObject, "OffBuildingInfoUI", null);
        }
    }

    //건물정보 끄기
    public void OffBuildingInfoUI()
    {
        BuildingInfoPanelObj.SetActive(false);
    }

    //나가기.
    public void ExitFriendTown()
    {
        // Clears the cached building list and flags the town scene before loading "Town", so the
        // player's own town loads its own data.
        SoundEffectModule.StopBGM();

        _FriendBuildingInfoView.CloseInfoCategoryUI();

        UserDataManager.Instance.MyBuildingList = null;
        if (RebuildUIViewController.Instance != null)
            RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
        GlobalData.Instance.IsTownScene = true;
        LevelLoadManager.LoadLevel("Town");



        // Clears the friend hero grid so its entries are not kept over to the next visit.
        DeleteGridList(_FriendLobbyView.Grid_FriendHeroList as UIGrid);
    }

    //리스트 Grid 지우기
    private void DeleteGridList(UIGrid Grid)
    {
        if (Grid != null)
        {
            Transform[] child = new Transform[Grid.transform.childCount];

            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // this loop and every child is reached.
            for (int i = 0; i < Grid.transform.childCount; i++)
            {
                child[i] = Grid.transform.GetChild(i);
                Destroy(child[i].gameObject);
            }

            // Makes the grid lay out again right away instead of waiting for its next update.
            Grid.repositionNow = true;
            Grid.Reposition();
        }
    }


    //*--------------------------------------------------------------*// 우대짱
    public void ClickFriendHero()
    {
        _FriendLobbyView.OnFriendLobbyMenu();
    }


    /// <summary>
    /// This method and OffFriendTownMainMenu show or hide every object in Obj_OnOffMenuList
    /// together.
    /// </summary>
    public void OnFriendTownMainMenu()
    {
        for (int i = 0; i < Obj_OnOffMenuList.Length; i++)
            Obj_OnOffMenuList[i].SetActive(true);
    }

    public void OffFriendTownMainMenu()
    {
        for (int i = 0; i < Obj_OnOffMenuList.Length; i++)
            Obj_OnOffMenuList[i].SetActive(false);
    }

    //*--------------------------------------------------------------*// Touch

    private void OnTouchBegan(Vector3 pos)
    {
        RaycastHit hit;
        //Finger에서 Ray 발생
        Ray mRay = MainCamera.TargetCamera.ScreenPointToRay(Input.mousePosition);
    }

    private void OnTouchMoved(Vector3 pos)
    {
    }

    private void OnTouchEnded(Vector3 pos)
    {
        // A release over an NGUI widget belongs to the UI, so the world raycast is skipped.
        if (UICamera.hoveredObject != null)
            return;

        RaycastHit hit;
        Ray mRay = MainCamera.TargetCamera.ScreenPointToRay(Input.mousePosition);

        // Only colliders on the "Building" layer, up to 5000 units away, can be selected.
        int BuildingLayerMask = 1 << LayerMask.NameToLayer("Building");
        if (Physics.Raycast(mRay, out hit, 5000, BuildingLayerMask))
        {
            DefaultBuilding _DefaultBuilding = hit.transform.gameObject.GetComponent<DefaultBuilding>();
            if (_DefaultBuilding != null)
            {
                CurrentSelectedDefaultBuilding = _DefaultBuilding;

                if (CurrentSelectedDefaultBuilding.AudioClip_SelectSound != null)
                    SoundEffectModule.PlayEffect(CurrentSelectedDefaultBuilding.AudioClip_SelectSound, 0, 3);

                // Levels above 0 get an "Lv" suffix that NGUI's [F6BF28] color tag tints. Level 0
                // buildings show only their name.
                if (TableManager.GetBuildingInfo(_DefaultBuilding.TableIndex).BuildingLevel > 0)
                    TitleName[BuildingInfoUINum].text = TableManager.GetBuildingNameForTableIndex(_DefaultBuilding.TableIndex, GlobalData.Instance.mRegionCode) + " [F6BF28]Lv" + TableManager.GetBuildingInfo(_DefaultBuilding.TableIndex).BuildingLevel.ToString();
                else
                    TitleName[BuildingInfoUINum].text = TableManager.GetBuildingNameForTableIndex(_DefaultBuilding.TableIndex, GlobalData.Instance.mRegionCode);

                // The info button sends its message to this component, which handles it with
                // OnBuildingInfoUI.
                InfoButton[BuildingInfoUINum].GetComponent<UIButtonMessage>().target = this.gameObject;

                //Building UI 시작
                TitleInfo[BuildingInfoUINum].GetComponent<TweenPosition>().Play(true);

                // Buildings in the elimination category get only a title; their info button slides
                // back out.
                if (TableManager.GetBuildingBaseByTableIndex(_DefaultBuilding.TableIndex).BuildingCategory == WD_Define.BUILDING_CATEGORY.BC_ELIMINATION.ToString())
                    InfoButton[BuildingInfoUINum].GetComponent<TweenPosition>().Play(false);
                else
                    InfoButton[BuildingInfoUINum].GetComponent<TweenPosition>().Play(true);

                // Alternates slots. If the slot was 0, slot 0 is shown, the index becomes 1 and
                // slot 1 is hidden; the next tap then shows 1 and hides 0.
                BuildingInfoUINum = BuildingInfoUINum == 0 ? 1 : 0;
                //Stop
                TitleInfo[BuildingInfoUINum].GetComponent<TweenPosition>().Play(false);
                InfoButton[BuildingInfoUINum].GetComponent<TweenPosition>().Play(false);
            }
        }
        else
        {
            // A tap that hits no building clears the selection and hides both banner slots, so
            // OnBuildingInfoUI then does nothing.
            CurrentSelectedDefaultBuilding = null;
            OffAllBuildingUI();
        }
    }

    public void SetSpriteImage(ref UISprite Image, string SpriteName, string AtlasName)
    {
        // A null image, null name or empty name sets the sprite to "Empty" when an image is given,
        // and returns without loading an atlas.
        if (Image == null || SpriteName == null || AtlasName == null || SpriteName.Length <= 0 || AtlasName.Length <= 0)
        {
            if (Image != null)
                Image.spriteName = "Empty";
            return;
        }

        // The atlas is loaded from bundles only when none is set or its name differs, so repeated
        // calls with the same atlas skip the load.
        if (Image.atlas == null || Image.atlas.name != AtlasName)
            Image.atlas = BundleResources.Load("Atlases/" + AtlasName, typeof(UIAtlas)) as UIAtlas;

        Image.spriteName = SpriteName;
    }
}
