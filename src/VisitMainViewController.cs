/*
 * Runs the screen shown while visiting another user's town. On Start it asks the server for the
 * player's hero list, closes the side windows and keeper mode, fills in the visited user's name
 * and level, and picks which contact buttons to show. Each frame, Update counts keeper timers down
 * once per gathered second, and LateUpdate redraws their labels and sliders from the same
 * RemainTime values. Building info opens one InfoUI panel chosen by the selected building's type.
 * Server calls pass send, receive and error delegates to AsyncSocket.Instance.AsyncProcess; the
 * friend request is gated by IsServerRequest, and going home pages through the building list
 * before the Town scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using WD_Struct;

public class VisitMainViewController : MonoBehaviour
{    
    //서버 요청
    bool IsServerRequest = false;

    public  UserInfoWindowView _UserInfoWindowView;         //유저 정보창
    public  UserGuildInfoWindowView _UserGuildInfoWindowView;         //유저 길드정보창

    public  GameObject BuildingInfoWindow;       //건물 정보창
    public  VisitGameViewController _VisitGameViewController;
	public	VisitTownHeroViewController _VisitTownHeroViewController;

    public  FriendsViewController _FriendsViewController;

    //건물키퍼 
    public  GameObject KeeperUI;   
    public  UIGrid MyKeeperHeroListGrid;         //내 유저 영웅 리스트  
    public  GameObject MyKeeperHeroListItemPrefab;

    /// <summary>
    /// Set by SelectKeeper or SelectNormalKeeper to the item that owns the pressed button.
    /// RequestKeeper does nothing while it is null. It is assigned before the BtnMsg check, so it
    /// stays set even when that check makes the select method return early.
    /// </summary>
    protected KeeperHeroListItemView _SelectKeeperHeroListItemView;

    //우편함
    public  UIImageButton SendMsgBtn;          //쪽지보내기
    public  UIImageButton RequestFriendBtn;          //친구 요청
    public  SendMsgWindowView _SendMsgWindowView;


    //정보창
    public  InfoUI_Decor _InfoUI_Decor = new InfoUI_Decor();
    /// <summary>
    /// These panels, and _InfoUI_Decor above, are made with new as plain objects.
    /// SettingBuildingInfo opens one of them per call, and CloseInfoCategoryUI closes all ten.
    /// </summary>
    public  InfoUI_Defence _InfoUI_Defence = new InfoUI_Defence();
    public  InfoUI_CityHall _InfoUI_CityHall = new InfoUI_CityHall();
    public  InfoUI_GoldMine _InfoUI_GoldMine = new InfoUI_GoldMine();
    public  InfoUI_CrystalMine _InfoUI_CrystalMine = new InfoUI_CrystalMine();
    public  InfoUI_ProductItem _InfoUI_ProductItem = new InfoUI_ProductItem();
    public  InfoUI_ProductSoldier _InfoUI_ProductSoldier = new InfoUI_ProductSoldier();
    public  InfoUI_Guardian _InfoUI_Guardian = new InfoUI_Guardian();
    /// <summary>
    /// Declared as InfoUI_GemMix, and SettingBuildingInfo uses it for BT_HERO_SHOP buildings.
    /// </summary>
    public  InfoUI_GemMix _InfoUI_HeroBar = new InfoUI_GemMix();
    public  InfoUI_House _InfoUI_House = new InfoUI_House();
    
    /// <summary>
    /// CloseKeeperSetting switches every object here on and every object in KeeperUIs off, but only
    /// when KeeperUI is assigned.
    /// </summary>
    public List<GameObject> MainUIs = new List<GameObject>();                   //비지트 기본 UI들
    public List<GameObject> KeeperUIs = new List<GameObject>();                 //키퍼 모드 UI들

    /// <summary>
    /// Read by the one-second countdown, by the label redraw and by both select methods. Each
    /// item's RemainTime is the value those methods share.
    /// </summary>
    protected List < KeeperHeroListItemView > KeeperHeroListItemViewList = new List < KeeperHeroListItemView >();

    /// <summary>
    /// Destroys whatever item objects already sit under the keeper grid, so the list starts empty
    /// before Start runs.
    /// </summary>
    void Awake()
    {         
        DeleteList(MyKeeperHeroListGrid);        
    }

    /// <summary>
    /// The close calls run before anything is shown. CloseMyFriendList and CloseUserHeroList turn
    /// both cameras on, and InvokeCloseBuildingInfoWindow turns the game camera on, so after Start
    /// both cameras are active. CloseKeeperSetting also puts VisitTownMaster in LOOKMODE.
    /// </summary>
    void Start()
    {
        // The reply arrives later through the receive delegate, so MyHeroList is not filled yet
        // when the rest of Start runs.
        ReqUserHero(GlobalData.Instance.m_MyDBKey);  
        
        InvokeCloseBuildingInfoWindow();
        CloseSendMsgWindow();
        CloseUserHeroList();
        CloseMyFriendList();
        CloseKeeperSetting();              
        
        // Both of these calls read UserDataManager.Instance.VisitUser, which must already hold the
        // visited user when this scene starts.
        SettingUserInfo();
        SettingUserGuildInfo();

        SettinginitUI();
    }
    
    void Update()
    {                
        HeroKeeperInfoProcess();        
    }

    /// <summary>
    /// Runs after every Update, so the labels drawn here already show any second taken off in this
    /// frame's HeroKeeperInfoProcess.
    /// </summary>
    void LateUpdate()
    {
        if(MyKeeperHeroListGrid != null)
        {
            MyKeeperHeroListGrid.Reposition();
        }

        HeroKeeperInfoDisplay();        
    }

    /// <summary>
    /// Seconds gathered since the last countdown tick. HeroKeeperInfoProcess sets it back to zero
    /// after each tick.
    /// </summary>
    float TermTime = 0.0f;
    /// <summary>
    /// At about 60 fps, TermTime passes 1.0 after roughly 60 frames. Then every RemainTime above
    /// zero drops by one, for example from 5 to 4. An item that drops from 1 to 0 gets EndTimer
    /// once, and items already at 0 are skipped, so EndTimer is never called again for them. Only
    /// one second is taken off per tick however long the frame was, and any extra time past 1.0 is
    /// thrown away by the reset (a frame ending at 1.016 leaves 0, not 0.016).
    /// </summary>
    void HeroKeeperInfoProcess()
    {
        TermTime += Time.deltaTime;

        if (TermTime >= 1.0f)
        {
            {
                foreach (KeeperHeroListItemView Tmp in KeeperHeroListItemViewList)
                {
                    if (Tmp.RemainTime > 0)
                    {
                        Tmp.RemainTime--;

                        if (Tmp.RemainTime <= 0)
                        {
                            Tmp.EndTimer();
                        }
                    }
                }

                // The normal keeper button on _VisitGameViewController counts down by the same
                // rule. It is used without a null check, so that controller must be assigned
                // before the first Update.
                if (_VisitGameViewController.NormalKeeperBtnView.RemainTime > 0)
                {
                    _VisitGameViewController.NormalKeeperBtnView.RemainTime--;

                    if (_VisitGameViewController.NormalKeeperBtnView.RemainTime <= 0)
                    {
                        _VisitGameViewController.NormalKeeperBtnView.EndTimer();
                    }
                }

            }

            TermTime = 0.0f;
        }
    }

    /// <summary>
    /// Only timers still running are redrawn; items at zero are skipped. The slider shows the
    /// fraction of time left. Both values are cast to float so the division does not truncate: a
    /// RemainTime of 30 out of a MaxRemainTime of 120 gives 0.25, where integer division would give
    /// 0.
    /// </summary>
    void HeroKeeperInfoDisplay()
    {
        foreach (KeeperHeroListItemView Tmp in KeeperHeroListItemViewList)
        {
            if (Tmp.RemainTime > 0)
            {
                Tmp.RemainTimeLabel.text = TownMaster.Instance.SecondToViewTime(Tmp.RemainTime);
                Tmp.RemainTimeSlider.sliderValue = (float)Tmp.RemainTime / (float)Tmp.MaxRemainTime;
            }
        }

        if (_VisitGameViewController.NormalKeeperBtnView.RemainTime > 0)
        {
            _VisitGameViewController.NormalKeeperBtnView.RemainTimeLabel.text = TownMaster.Instance.SecondToViewTime(_VisitGameViewController.NormalKeeperBtnView.RemainTime);
            _VisitGameViewController.NormalKeeperBtnView.RemainTimeSlider.sliderValue = (float)_VisitGameViewController.NormalKeeperBtnView.RemainTime / (float)_VisitGameViewController.NormalKeeperBtnView.MaxRemainTime;
        }
    }
    
    /// <summary>
    /// Opens the message window with the visited user's nickname as the receiver.
    /// </summary>
    public void InvokeSendMsg()
    {
        OpenSendMsgWindow(UserDataManager.Instance.VisitUser.VisitUserNickName);
    }
    

    /// <summary>
    /// Passes the visited user's nickname, user seq and server seq. The request ReqAddFriend builds
    /// carries only the seq and the server seq.
    /// </summary>
    public void InvokeRequestFriend()
    {
        ReqAddFriend(GlobalData.Instance.m_MyDBKey, 
                     UserDataManager.Instance.VisitUser.VisitUserNickName, 
                     UserDataManager.Instance.VisitUser.VisitUserSeq, 
                     UserDataManager.Instance.VisitUser.VisitServerSeq);
    }

    /// <summary>
    /// The checks run in order and stop at the first match. In your own town, or if the visited
    /// user is blocked, both buttons are hidden, even if that user is also a friend. If the visited
    /// user is a friend, only the message button shows. If a request is pending in either
    /// direction, both buttons are hidden. Otherwise only the friend request button shows.
    /// </summary>
    void SettinginitUI()
    {
        if (UserDataManager.Instance.VisitUser.VisitUserNickName == UserDataManager.Instance.GetMyNick())
        {
            RequestFriendBtn.gameObject.SetActive(false);
            SendMsgBtn.gameObject.SetActive(false);

            return;
        }

        if (IsBanUser(UserDataManager.Instance.VisitUser.VisitUserNickName) == true)
        {
            RequestFriendBtn.gameObject.SetActive(false);
            SendMsgBtn.gameObject.SetActive(false);

            return;
        }

        if (IsMyFriend(UserDataManager.Instance.VisitUser.VisitUserNickName) == true)
        {
            RequestFriendBtn.gameObject.SetActive(false);
            SendMsgBtn.gameObject.SetActive(true);
        }
        else if(IsRequstFriend(UserDataManager.Instance.VisitUser.VisitUserNickName) == true)
        {
            RequestFriendBtn.gameObject.SetActive(false);
            SendMsgBtn.gameObject.SetActive(false);
        }        
        else
        {
            RequestFriendBtn.gameObject.SetActive(true);
            SendMsgBtn.gameObject.SetActive(false);
        }
    }
    
    //유저 닉네임 비교 친구일 경우
    public bool IsMyFriend(string UserNick)
    {
        // A linear scan that returns at the first entry whose nickname matches exactly (string ==
        // is ordinal and case-sensitive) and whose state is FRIEND_MADE. An entry with the same
        // nickname in another state does not stop the scan.
        foreach (FriendInfo Tmp in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if (UserNick == Tmp.m_UserNick && Tmp.m_eState == WD_Define.FRIEND_STATE.FRIEND_MADE)
            {
                return true;
            }
        }

        return false;
    }


    //유저 닉네임 비교 차단상태 인경우
    public bool IsBanUser(string UserNick)
    {
        // Any entry in the block list with the same nickname counts, whatever its other fields
        // hold.
        foreach (BanUserInfo Tmp in UserDataManager.Instance.MyBlockList.elementVector)
        {
            if (UserNick == Tmp.m_UserNick)
            {
                return true;
            }
        }

        return false;
    }


    //유저 닉네임 비교 요청상태 인경우
    public bool IsRequstFriend(string UserNick)
    {
        // Both REQUESTEE and REQUESTER count, so a request sent by either side hides the friend
        // request button in SettinginitUI.
        foreach (FriendInfo Tmp in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if (UserNick == Tmp.m_UserNick)
            {
                if (Tmp.m_eState == WD_Define.FRIEND_STATE.FRIEND_REQUESTEE || 
                    Tmp.m_eState == WD_Define.FRIEND_STATE.FRIEND_REQUESTER)
                {
                    return true;
                }
            }
        }

        return false;
    }


    void SettingUserInfo()
    {
        // Does nothing when the window is not assigned. Otherwise it writes the visited user's
        // nickname and their level as text.
        if (_UserInfoWindowView == null)
        {
            return;
        }

        _UserInfoWindowView.User_Name.text = UserDataManager.Instance.VisitUser.VisitUserNickName;
        _UserInfoWindowView.User_Level.text = UserDataManager.Instance.VisitUser.VisitUserLevel.ToString();
    }

    void SettingUserGuildInfo()
    {
        if (_UserGuildInfoWindowView == null)
        {
            return;
        }
    }
  
    
    /// <summary>
    /// Starts the paged building list request from its first page. The switch to the Town scene
    /// happens only in that request's receive delegate, once the last page has arrived.
    /// </summary>
    public void ReturnMyTown()
    {
        ReqBuildingList(GlobalData.Instance.m_MyDBKey);
    }

    //나의 친구 목록 리스트 열기.
    public void OpenMyFriendList()
    {
        // Does nothing when no friends controller is assigned.
        if (_FriendsViewController == null)
        {
            return;
        }

        _FriendsViewController.UIOn();

        // Both the town view camera and the UI camera are turned off while the friend list is
        // open. CloseMyFriendList turns them back on.
        _VisitGameViewController._GamePlayViewCamera.gameObject.SetActive(false);
        _VisitGameViewController._UICamera.gameObject.SetActive(false);
    }
    
    public void CloseMyFriendList()
    {
        // Unlike OpenMyFriendList, this has no null check, and Start calls it, so
        // _FriendsViewController must be assigned in the scene.
        _FriendsViewController.UIOff();

        _VisitGameViewController._GamePlayViewCamera.gameObject.SetActive(true);
        _VisitGameViewController._UICamera.gameObject.SetActive(true);
    }


    //키퍼 설정 열기.
    public void OpenKeeperSetting(GameObject Btn)
    {
        if (Debug.isDebugBuild == true)
        {
        }
    }
    
    public void CloseKeeperSetting()
    {
        // The mode is reset on every call. The UI swap below runs only when KeeperUI is assigned,
        // but the two keeper icon calls at the end always run.
        VisitTownMaster.Instance.NowMode = VisitTownMaster.VisitTOWN_MODE.LOOKMODE;

        if(KeeperUI != null)
        {
            KeeperUI.SetActive(false);

            // The building info prefab is shown again only when a building is still selected.
            if(_VisitGameViewController._SelectBuildingScript != null)
            {
                _VisitGameViewController.VisitBuildingInfoPrefab.SetActive(true);
            }                   

            foreach (GameObject Tmp in MainUIs)
            {
                Tmp.gameObject.SetActive(true);
            }

            foreach (GameObject Tmp in KeeperUIs)
            {
                Tmp.gameObject.SetActive(false);
            }            
        }
        

        _VisitGameViewController._VisitBuildingKeeperIconView.AcceptNotReady();

        _VisitGameViewController._VisitBuildingKeeperIconView.NoHaveUnitSet();
    }


    //키퍼 요청
    public void RequestKeeper()
    {
        // Does nothing until a keeper item has been selected.
        if (_SelectKeeperHeroListItemView == null)
        {
            return;
        }

        // Sends the selected item's HeroIndex along with the DBKey and TableIndex of the selected
        // building. _SelectBuildingScript is used without a check, so a building must be selected.
        ReqSetKeeper(GlobalData.Instance.m_MyDBKey, UserDataManager.Instance.VisitUser.VisitUserNickName, _SelectKeeperHeroListItemView.HeroIndex, _VisitGameViewController._SelectBuildingScript.DBKey, _VisitGameViewController._SelectBuildingScript.TableIndex);
    }

    /// <summary>
    /// Remembers the pressed button's parent item. If that item has a BtnMsg, every hero item in
    /// the list is deselected, so the normal keeper choice and a hero choice are not marked at the
    /// same time.
    /// </summary>
    public void SelectNormalKeeper(GameObject Btn)
    {        
        _SelectKeeperHeroListItemView = Btn.transform.parent.GetComponent<KeeperHeroListItemView>();
        
        if (_SelectKeeperHeroListItemView.BtnMsg == null)
        {
            return;
        }

        foreach (KeeperHeroListItemView Tmp in KeeperHeroListItemViewList)
        {
            Tmp.OffSelect();
        }        
    }

    /// <summary>
    /// Marks each list item whose HeroIndex equals that of the pressed button's parent item and
    /// unmarks all others. Two items with the same HeroIndex would both be marked. Nothing changes
    /// when the pressed item has no BtnMsg.
    /// </summary>
    public void SelectKeeper(GameObject Btn)
    {
        _SelectKeeperHeroListItemView = Btn.transform.parent.GetComponent<KeeperHeroListItemView>();

        if (_SelectKeeperHeroListItemView.BtnMsg == null)
        {
            return;
        }

        foreach (KeeperHeroListItemView Tmp in KeeperHeroListItemViewList)
        {
            if (Tmp.HeroIndex == Btn.transform.parent.GetComponent<KeeperHeroListItemView>().HeroIndex)
            {
                Tmp.OnSelect();
            }
            else
            {
                Tmp.OffSelect();
            }
        }
    }

    /// <summary>
    /// Unity's Destroy removes objects only at the end of the frame, so childCount stays the same
    /// during the loop and every child index is visited. A null grid is ignored.
    /// </summary>
    public void DeleteList(UIGrid ListGrid)
    {
        if (ListGrid != null)
        {
            Transform[] Tmp = new Transform[ListGrid.transform.childCount];

            for (int i = 0; i < ListGrid.transform.childCount; i++)
            {
                Tmp[i] = ListGrid.transform.GetChild(i);
                Destroy(Tmp[i].gameObject);
            }
        }
    }

    
    public void AllKeeperWaiting()
    {
    }

    /// <summary>
    /// Does the same as the friend list: it opens the hero view and hides both cameras. Here both
    /// open and close do nothing when the controller is not assigned.
    /// </summary>
    public void OpenUserHeroList()
    {
        if (_VisitTownHeroViewController != null)
        {
            _VisitTownHeroViewController.UIOn();

            _VisitGameViewController._GamePlayViewCamera.gameObject.SetActive(false);
            _VisitGameViewController._UICamera.gameObject.SetActive(false);
        }
    }

    public void CloseUserHeroList()
    {
        if (_VisitTownHeroViewController != null)
        {
            _VisitTownHeroViewController.UIOff();

            _VisitGameViewController._GamePlayViewCamera.gameObject.SetActive(true);
            _VisitGameViewController._UICamera.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The panel is filled before the window is shown. Only the game camera is hidden; the UI
    /// camera stays on to draw the window. The building menu is then closed.
    /// </summary>
    void InvokeOpenBuildingInfoWindow(GameObject Btn)
    {
        SettingBuildingInfo();

        _VisitGameViewController._GamePlayViewCamera.gameObject.SetActive(false);
        BuildingInfoWindow.SetActive(true);
        _VisitGameViewController.OffBuildingMenu();
    }

    void InvokeCloseBuildingInfoWindow()
    {
        // Every category panel is closed first, so the next time the window opens it shows only
        // the panel SettingBuildingInfo picks.
        CloseInfoCategoryUI();        

        _VisitGameViewController._GamePlayViewCamera.gameObject.SetActive(true);        
        BuildingInfoWindow.SetActive(false);
    }

    void CloseInfoCategoryUI()
    {
        _InfoUI_CityHall.CloseUI();
        _InfoUI_GoldMine.CloseUI();
        _InfoUI_CrystalMine.CloseUI();
        _InfoUI_Decor.CloseUI();
        _InfoUI_Defence.CloseUI();
        _InfoUI_ProductItem.CloseUI();
        _InfoUI_ProductSoldier.CloseUI();
        _InfoUI_Guardian.CloseUI();
        _InfoUI_HeroBar.CloseUI();
        _InfoUI_House.CloseUI();
    }
        
    /// <summary>
    /// The input is cleared on every open, so text from an earlier message is not carried over.
    /// </summary>
    public void OpenSendMsgWindow(string TargetUserName)
    {        
        _SendMsgWindowView.ReceiveUserName.text = TargetUserName;
        _SendMsgWindowView.InputMsg.text = string.Empty;
        _SendMsgWindowView.TopParent.SetActive(true);
    }

    public void CloseSendMsgWindow()
    {
        _SendMsgWindowView.TopParent.SetActive(false);
    }

    public void InvokeSendMessage(GameObject Btn)
    {
        // Reads the window from the pressed button's parent, not from _SendMsgWindowView.
        SendMsgWindowView _SelectSendMsgWindowView = Btn.transform.parent.GetComponent<SendMsgWindowView>();

        // A text shorter than MIN_MESSAGE_LEN.value shows a warning naming that minimum. A text
        // longer than MAX_MESSAGE_LEN.value shows the limit warning. A length equal to either
        // bound passes both checks.
        if (_SelectSendMsgWindowView.InputMsg.text.Length < WD_Define.MIN_MESSAGE_LEN.value)
        {
            TownMaster.Instance.OnWarnningMessage("최소 " + WD_Define.MIN_MESSAGE_LEN.value.ToString() + "글자 이상을 입력해주세요.");
            return;
        }

        if (_SelectSendMsgWindowView.InputMsg.text.Length > WD_Define.MAX_MESSAGE_LEN.value)
        {
            TownMaster.Instance.OnWarnningMessage("쪽지 제한 글자수를 초과했습니다.");
            return;
        }
    }

    void SettingBuildingInfo()
    {
        // Does nothing when no building is selected. Several types share a panel, for example
        // every tower type uses the defence panel.
        if (_VisitGameViewController._SelectBuildingScript != null)
        {
            switch (_VisitGameViewController._SelectBuildingScript.Type)
            {
                //장식
                case WD_Define.BUILDING_TYPE.BT_DECO:
                    {
                        _InfoUI_Decor.SettingUI(_VisitGameViewController._SelectBuildingScript);
                        _InfoUI_Decor.OpenUI();
                    }
                    break;
                //방어시설
                case WD_Define.BUILDING_TYPE.BT_DEFENCE:
                case WD_Define.BUILDING_TYPE.BT_BOWTOWER:
                case WD_Define.BUILDING_TYPE.BT_CANONTOWER:
                case WD_Define.BUILDING_TYPE.BT_LIGHTNINGTOWER:
                case WD_Define.BUILDING_TYPE.BT_MAGICCORE:
                case WD_Define.BUILDING_TYPE.BT_MOTARTOWER:
                    {
                        _InfoUI_Defence.SettingUI(_VisitGameViewController._SelectBuildingScript);
                        _InfoUI_Defence.OpenUI();
                    }
                    break;
                // 1.기본 광장
                case WD_Define.BUILDING_TYPE.BT_CITYHALL:
                // 2.도서관
                case WD_Define.BUILDING_TYPE.BT_LIBRARY:                    
                // 4도매상
                case WD_Define.BUILDING_TYPE.BT_WHOLESALE_SHOP:
                // 5보관소
                case WD_Define.BUILDING_TYPE.BT_STOREHOUSE:
                // 8 대장간 
                case WD_Define.BUILDING_TYPE.BT_BLACKSMITH:
                // 9 슈퍼친구OO 영웅도감
                case WD_Define.BUILDING_TYPE.BT_HEROTRAININGSCHOOL:
                // 10 거래소
                case WD_Define.BUILDING_TYPE.BT_EXCHANGE:
                // 11 추기경 or 그랜드 일능인
                case WD_Define.BUILDING_TYPE.BT_CRYSTALASSOCIATION:
                // 12 그랜드 수호기사
                case WD_Define.BUILDING_TYPE.BT_HEROASSOCAATION:
                // 22 동상
                case WD_Define.BUILDING_TYPE.BT_STATUE:
                {
                    _InfoUI_CityHall.SettingUI(_VisitGameViewController._SelectBuildingScript);
                    _InfoUI_CityHall.OpenUI();
                }
                break;
                //크리스탈 채굴기
                case WD_Define.BUILDING_TYPE.BT_CRYSTALMINE:
                {
                    _InfoUI_CrystalMine.SettingUI(_VisitGameViewController._SelectBuildingScript);
                    _InfoUI_CrystalMine.OpenUI();
                }
                break;
                //골드 채굴기
                case WD_Define.BUILDING_TYPE.BT_GOLDMINE:
                {
                    _InfoUI_GoldMine.SettingUI(_VisitGameViewController._SelectBuildingScript);
                    _InfoUI_GoldMine.OpenUI();
                }
                break;
                // 마력공급기, 치료기, 강령
                case WD_Define.BUILDING_TYPE.BT_LANTERN:
                case WD_Define.BUILDING_TYPE.BT_TREEOFLIFE:
                case WD_Define.BUILDING_TYPE.BT_PUDDLESOUND:
                {
                    _InfoUI_ProductItem.SettingUI(_VisitGameViewController._SelectBuildingScript);
                    _InfoUI_ProductItem.OpenUI();
                }
                break;
                //병영
                case WD_Define.BUILDING_TYPE.BT_BARRACKS:
                {
                    _InfoUI_ProductSoldier.SettingUI(_VisitGameViewController._SelectBuildingScript);
                    _InfoUI_ProductSoldier.OpenUI();
                }
                break;
                //용맹의 동상
                case WD_Define.BUILDING_TYPE.BT_GUARDIAN:
                {
                    _InfoUI_Guardian.SettingUI(_VisitGameViewController._SelectBuildingScript);
                    _InfoUI_Guardian.OpenUI();
                }
                break;
                //영웅의 막사
                case WD_Define.BUILDING_TYPE.BT_HERO_SHOP:
                {
                    _InfoUI_HeroBar.SettingUI(_VisitGameViewController._SelectBuildingScript);
                    _InfoUI_HeroBar.OpenUI();
                }
                break;
                //집
                case WD_Define.BUILDING_TYPE.BT_HOUSE:
                {
                    _InfoUI_House.SettingUI(_VisitGameViewController._SelectBuildingScript);
                    _InfoUI_House.OpenUI();
                }
                break;
                // Any type not listed above opens the decor panel, so a selected building always
                // gets some panel.
                default:
                {
                    _InfoUI_Decor.SettingUI(_VisitGameViewController._SelectBuildingScript);
                    _InfoUI_Decor.OpenUI();
                }
                break;
            }
        }
    }

    #region HTTP Request

    //유저 캐릭터 리스트 요청
    public void ReqUserHero(long UserDBKey) 
    {
        // Each request is built from three delegates. The send delegate creates the protocol and
        // hands recv_proc to Send. The receive delegate compares repository_id with the ACK and
        // NAK ids. The error delegate handles failures, and here it ignores them.
        AsyncSocketBase.Send_Process function_send_proc    = null;
        AsyncSocketBase.Recv_Process function_recv_proc    = null;
        AsyncSocketBase.Error_Process function_error_proc  = null;

        function_send_proc = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolTown.CGS_HERO_LIST_REQ proc = WD_ProtocolTown.CGS_HERO_LIST_REQ.CreateInstance();
            
            AsyncSocket.Instance.Send(proc, recv_proc);
        };

        function_recv_proc = delegate (object protocol)
        {             
            ReaL.Protocol proc = (ReaL.Protocol)protocol;

            if (proc.repository_id() == WD_ProtocolTown.GSC_HERO_LIST_ACK.repositoryID)
            {
                WD_ProtocolTown.GSC_HERO_LIST_ACK recvProtocol = proc as WD_ProtocolTown.GSC_HERO_LIST_ACK;

               
                // Replaces the whole local hero list with the one received; nothing is merged.
                UserDataManager.Instance.MyHeroList = recvProtocol.m_UserHeroList;
            }

            if (proc.repository_id() == WD_ProtocolTown.GSC_HERO_LIST_NAK.repositoryID)
            {
                WD_ProtocolTown.GSC_HERO_LIST_NAK recvProtocol = proc as WD_ProtocolTown.GSC_HERO_LIST_NAK;             

                // The NAK error code is reported only when a TownMaster instance exists.
                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(recvProtocol.m_wErrorCode, "WD_ProtocolTown");
                }
            }
        };

        function_error_proc = delegate(System.Exception error)       {            };

        AsyncSocket.Instance.AsyncProcess(function_send_proc, function_recv_proc, function_error_proc);
    } // ReqUserHero
    

    //유저 캐릭터 키퍼 요청
    public void ReqSetKeeper(long UserDBKey, string FriendNick, int UnitIndex, long BuildingDBKey, int BuildingIndex)
    {
    } // ReqSetKeeper
    

    //친구 초대 관련
    public void ReqAddFriend(long UserDBKey, string NickName, long UserSeq, byte byServerSeq) 
    {
        // Returns at once while an earlier friend request is still waiting for its reply.
        if(IsServerRequest == true)
        {
            return;
        }

        AsyncSocketBase.Send_Process function_send_proc    = null;
        AsyncSocketBase.Recv_Process function_recv_proc    = null;
        AsyncSocketBase.Error_Process function_error_proc  = null;
        
        function_send_proc = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ proc = WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ.CreateInstance();

            // The 64-bit UserSeq is cast to int. Under C#'s default unchecked conversion, a value
            // outside the int range keeps only its low 32 bits.
            proc.m_nFriendIdentity = (int)UserSeq;
            proc.m_byDBIndex = byServerSeq;
            
            // The flag is raised here in the send delegate, right before Send, and not when
            // ReqAddFriend is called.
            IsServerRequest = true;
            
            AsyncSocket.Instance.Send(proc, recv_proc);
        };

        function_recv_proc = delegate (object protocol)
        {
            ReaL.Protocol proc = (ReaL.Protocol)protocol;

            if (proc.repository_id() == WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK.repositoryID)
            {
                WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK recvProtocol = proc as WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK;

                // Appending the returned FriendInfo to the local list means later IsMyFriend and
                // IsRequstFriend checks see the new entry without a new download.
                UserDataManager.Instance.MyFriendList.elementVector.Add(recvProtocol.m_FriendInfo);

                RequestFriendBtn.gameObject.SetActive(false);
                VisitTownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001245, eRegionCode.NONE));

                IsServerRequest = false;

                PjwdLogUtility.Friend_Invite(recvProtocol.m_FriendInfo.m_UserNick);
            }

            if (proc.repository_id() == WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK.repositoryID)
            {
                WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK recvProtocol = proc as WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK;

                // A refusal is reported as a warning, and the flag is cleared so the player can
                // try again.
                TownMaster.Instance.DetectTownWarnning(recvProtocol.m_wErrorCode, "WD_ProtocolCommunity");
                IsServerRequest = false;
            }
        };
        
        function_error_proc = delegate(System.Exception error)
        {
            // Clears the flag on a send or receive error, so a later request is not blocked
            // forever.
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(function_send_proc, function_recv_proc, function_error_proc);
    }
    

    public void ReqSendMessage(long UserDBKey, string UserNick, string Msg)
    {
    }

    /// <summary>
    /// ReRequest is false on the first call and true on every follow-up page; it fills m_byContinue
    /// in the request with 1 or 0. If the first reply already carries m_byContinue 0, the list is
    /// replaced by that single page and the scene loads at once.
    /// </summary>
    public void ReqBuildingList(long UserDBKey, bool ReRequest = false)
    {
        AsyncSocketBase.Send_Process function_send_proc = null;
        AsyncSocketBase.Recv_Process function_recv_proc = null;
        AsyncSocketBase.Error_Process function_error_proc = null;
        
        function_send_proc = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolTown.CGS_BUILDING_LIST_REQ proc = WD_ProtocolTown.CGS_BUILDING_LIST_REQ.CreateInstance();

            if(ReRequest == true)
            {
                proc.m_byContinue = 1;
            }
            else
            {
                proc.m_byContinue = 0;
            }

            AsyncSocket.Instance.Send(proc, recv_proc);
        };

        function_recv_proc = delegate (object protocol)
        {
            ReaL.Protocol proc = (ReaL.Protocol)protocol;

            if (proc.repository_id() == WD_ProtocolTown.GSC_BUILDING_LIST_ACK.repositoryID)
            {
                WD_ProtocolTown.GSC_BUILDING_LIST_ACK recvProtocol = proc as WD_ProtocolTown.GSC_BUILDING_LIST_ACK;

                if (recvProtocol != null)
                {
                    // A reply with m_byContinue 1 means more pages follow. It stores the first page
                    // as the list, appends later pages to it, and at once asks for the next page
                    // with ReRequest true. The scene is not loaded until a page arrives with
                    // m_byContinue 0.
                    if (recvProtocol.m_byContinue == 1)
                    {
                        if (ReRequest == true)
                        {
                            foreach (BuildingInfo Tmp in recvProtocol.m_UserBuildingList.elementVector)
                            {
                                UserDataManager.Instance.MyBuildingList.elementVector.Add(Tmp);
                            }
                        }
                        else
                        {
                            UserDataManager.Instance.MyBuildingList = null;
                            UserDataManager.Instance.MyBuildingList = recvProtocol.m_UserBuildingList;
                        }

                        // Each follow-up call builds a new set of delegates that capture ReRequest
                        // true. With three pages, the first reply replaces the list, the second
                        // appends, and the third appends and then loads the scene.
                        ReqBuildingList(UserDBKey, true);
                    }
                    else
                    {
                        if (ReRequest == true)
                        {
                            foreach (BuildingInfo Tmp in recvProtocol.m_UserBuildingList.elementVector)
                            {
                                UserDataManager.Instance.MyBuildingList.elementVector.Add(Tmp);
                            }
                        }
                        else
                        {
                            UserDataManager.Instance.MyBuildingList = null;
                            UserDataManager.Instance.MyBuildingList = recvProtocol.m_UserBuildingList;
                        }

                        if(RebuildUIViewController.Instance != null)
                        {
                            // Records the real time since startup on RebuildUIViewController, but
                            // only if an instance exists.
                            RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
                        }

                        // The flags are set before LoadLevel so the Town scene reads them as a
                        // normal town entry.
                        GlobalData.Instance.IsTownScene = true;
                        GlobalData.Instance.IsBattleTutorial = false;

                        LevelLoadManager.LoadLevel("Town");
                    }
                }
            }

            if (proc.repository_id() == WD_ProtocolTown.GSC_BUILDING_LIST_NAK.repositoryID)
            {
                WD_ProtocolTown.GSC_BUILDING_LIST_NAK recvProtocol = proc as WD_ProtocolTown.GSC_BUILDING_LIST_NAK;

                if (TownMaster.Instance != null)
                {
                    // Reported only when a TownMaster instance exists. A NAK stops the paging, and
                    // the scene is not loaded.
                    TownMaster.Instance.DetectTownError(recvProtocol.m_wErrorCode, "WD_ProtocolTown");
                }
            }
        };

        function_error_proc = delegate (System.Exception error)       {            };

        AsyncSocket.Instance.AsyncProcess(function_send_proc, function_recv_proc, function_error_proc);
    } // ReqBuildingList
    #endregion    
} // class VisitMainViewController
