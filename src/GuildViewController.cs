/*
 * Runs the guild screen. On first display it instantiates the guild menu prefab if none is
 * assigned, copies the MenuGuild sub-view references into its own fields, and then sends the
 * player to the joined-guild menu or the no-guild search menu based on GuildManager's join state.
 * LateUpdate drives two countdowns measured from one shared start time and, while the screen is
 * visible and the player is in a guild, asks the my-guild view to refresh messages whenever
 * IsMsgRefreshOk allows. Coroutines grey out refresh buttons for a table-defined wait plus a
 * client delay. Each server call pairs a send delegate with a receive delegate that matches the
 * reply's repository id against ACK and NAK names, and AsyncSocket.AsyncProcess runs the pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ReaL;
using WD_ProtocolGuild;
using WD_ProtocolCommunity;

public class GuildViewController : GameViewController
{
    /// <summary>
    /// Set inside the send delegates of ReqAddFriend and ReqGuildInfo and cleared on their ACK, NAK
    /// or error, so while either request is pending both methods return at once.
    /// </summary>
    private bool IsServerRequest;

    public UICamera Camera;
    
    /// <summary>
    /// Root of the guild menu. InitFirstLoading instantiates the MenuGuild prefab when this is
    /// unassigned, UIOn and UIOff toggle it, and AllViewClose does nothing while it is null.
    /// </summary>
    public GameObject TopParent;

    /// <summary>
    /// These sub-view fields are overwritten from the MenuGuild component on first load, so values
    /// assigned in the inspector are replaced by the prefab's own references.
    /// </summary>
    public Guild_AnotherGuildInfoView _Guild_AnotherGuildInfoView;
    public Guild_ClassListView        _Guild_ClassListView;
    public Guild_MakeMenuView         _Guild_MakeMenuView;
    public Guild_MemberMenuView       _Guild_MemberMenuView;
    public Guild_MenuHelpView         _Guild_MenuHelpView;
    public Guild_MyMenuView           _Guild_MyMenuView;
    public Guild_NoGuildMenuView      _Guild_NoGuildMenuView;
    public Guild_SendSoldierView      _Guild_SendSoldierView;
    public Guild_SkillInfoView        _Guild_SkillInfoView;
    public Guild_EmblemEditView       _Guild_EmblemEditView;

    public GameObject                 Obj_GuildGuide;        
    
    /// <summary>
    /// Gate for automatic message refresh. CheckRefreshTime clears it when it triggers a refresh,
    /// and only RefreshBtnControll_Msg sets it back after the board refresh wait, which spaces
    /// automatic refreshes at least that far apart.
    /// </summary>
    public bool IsMsgRefreshOk = true;
    public bool IsAutoMsgRefresh = true;

    public int BoardCount = 0;

    /// <summary>
    /// Each successful other-guild lookup in ReqGuildInfo appends its guild info and user list
    /// here; UIOff clears the list.
    /// </summary>
    protected List<GuildInfoDataPackage> GuildInfoDataPackageList = new List<GuildInfoDataPackage>();

    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy.
    /// </summary>
    public static GuildViewController Instance = null;

    //--------------------------------------- 

    public LeagueGradeWindowView _LeagueGradeWindowView;

    /// <summary>
    /// Becomes true once UIOn has shown the league grade window and is never reset here, so that
    /// window opens at most once per controller instance.
    /// </summary>
    public bool IsGradeChangeEffect = false;

    /// <summary>
    /// Enables the ranking countdown in LateUpdate; OnRankingRefreshRemainTime sets it and the
    /// countdown clears it on reaching zero.
    /// </summary>
    public bool IsRankingRefreshRemainTimeStart = false;
    /// <summary>
    /// The Set values are the remaining seconds as of _startTime, and the Now values are recomputed
    /// every frame by subtracting the real time elapsed since then. For example, Set 120 with 30
    /// seconds elapsed gives Now 90.
    /// </summary>
    public float SetRankingRefreshRemainTime = 0f;
    public float NowRankingRefreshRemainTime = 0f;
    public float SetRewardRefreshRemainTime = 0f;
    public float NowRewardRefreshRemainTime = 0f;
    /// <summary>
    /// Shared start point for both countdowns, in Time.realtimeSinceStartup seconds, so the
    /// countdowns ignore Time.timeScale.
    /// </summary>
    public float _startTime = 0f;

    public UILabel                    Label_RankingRefreshTime_HaveGuild;
    public UILabel                    Label_RankingRefreshTime_NoGuild;
    //--------------------------------------- 

    private bool FirstLoading = false;

    /// <summary>
    /// Parent for the instantiated prefab. It must be set whenever TopParent is not, because
    /// InitFirstLoading reads its transform.
    /// </summary>
    public GameObject menuRootObject = null;
    /// <summary>
    /// Taken from TopParent in InitFirstLoading and null until then, which is why the guide and
    /// honor point helpers check it first.
    /// </summary>
    private MenuGuild menuGuild = null;

    /// <summary>
    /// Runs its body once per instance because of the FirstLoading guard. It prepares the menu
    /// root, copies the sub-view and label references, and ends with GuildStart, which closes all
    /// views, connects to the guild server when the player is joined, and registers the
    /// GuildManager callbacks.
    /// </summary>
    private void InitFirstLoading()
    {
        if (FirstLoading == true)
        {
            return;
        }

        if (TopParent == null)
        {
            // Setting transform.parent keeps the world position, so local position and scale are
            // reset afterwards to place the menu at the root's origin with unit scale.
            TopParent = UnityEngine.Object.Instantiate(BundleResources.Load("Prefab/Panel/MenuGuild")) as GameObject;
            TopParent.transform.parent = menuRootObject.transform;
            TopParent.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
            TopParent.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
            TopParent.SetActive(true);
            BoardCount = 0;
        }

        menuGuild = TopParent.GetComponent<MenuGuild>();

        _Guild_AnotherGuildInfoView = menuGuild._Guild_AnotherGuildInfoView;
        _Guild_ClassListView = menuGuild._Guild_ClassListView;
        _Guild_MakeMenuView = menuGuild._Guild_MakeMenuView;
        _Guild_MemberMenuView = menuGuild._Guild_MemberMenuView;
        _Guild_MenuHelpView = menuGuild._Guild_MenuHelpView;
        _Guild_MyMenuView = menuGuild._Guild_MyMenuView;
        _Guild_NoGuildMenuView = menuGuild._Guild_NoGuildMenuView;
        _Guild_SendSoldierView = menuGuild._Guild_SendSoldierView;
        _Guild_SkillInfoView = menuGuild._Guild_SkillInfoView;
        _Guild_EmblemEditView = menuGuild._Guild_EmblemEditView;

        Label_RankingRefreshTime_HaveGuild = menuGuild.Label_RankingRefreshTime_HaveGuild;
        Label_RankingRefreshTime_NoGuild = menuGuild.Label_RankingRefreshTime_NoGuild;

        Obj_GuildGuide = menuGuild.Obj_GuildGuide;

        // Set after all references are copied and before GuildStart, so the later calls from Awake
        // and UIOn return at the top.
        FirstLoading = true;

        GuildStart();
    }

    /// <summary>
    /// Checks mInstance first and only then goes through Instance to clear the three purchase
    /// callbacks, and it also drops the static Instance so no stale controller is reachable.
    /// </summary>
    void OnDestroy()
    {
        if (SolriTroSDKManager.mInstance != null)
        {
            SolriTroSDKManager.Instance.onBuyCloseProcessing = null;
            SolriTroSDKManager.Instance.onBuyResult = null;
            SolriTroSDKManager.Instance.showNoAdmitPopup = null;			
        }

        Instance = null;
    }

    /// <summary>
    /// Registers Instance. When GlobalData requests guild war mode, it loads and shows the screen
    /// and then forces the guild war tab and the enemy camp open.
    /// </summary>
    void Awake()
    {
        Instance = this;

        if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
        {
            CheckGuildBuffActive(GuildManager.Instance.GetMyGuildDetailInfo());
        }

        if (GlobalData.Instance.IsWantGuildWarMode == true)
        {
            InitFirstLoading();
            // UIOn runs StartView while IsWantGuildWarMode is still true, so for a joined player
            // StartView already clears the flag and selects the war tab. The lines below then open
            // the war menu and enemy camp and set the tabs, whatever the join state.
            UIOn();
            _Guild_MyMenuView.gameObject.SetActive(true);
            _Guild_MyMenuView.OpenGuildWarMenuDirect();
            _Guild_MyMenuView._Guild_GuildWar.gameObject.SetActive(true);
            _Guild_MyMenuView._Guild_GuildWar.OpenEnemyGuildCamp();
            _Guild_MyMenuView.DefaultTap.GetComponent<UICheckbox>().isChecked = false;
            _Guild_MyMenuView.RankingGuildTap.GetComponent<UICheckbox>().isChecked = false;
            _Guild_MyMenuView.HonorShopGuildTap.GetComponent<UICheckbox>().isChecked = false;
            _Guild_MyMenuView.SettingGuildTap.GetComponent<UICheckbox>().isChecked = false;
            _Guild_MyMenuView.GuildWarTap.GetComponent<UICheckbox>().isChecked = true;
            // Both global flags are cleared here so later UIOn calls open the default tab and skip
            // this path.
            GlobalData.Instance.IsWantGuildWarMode = false;
            GlobalData.Instance.CheckPopupLogic = false;

            // Marks the town main view as showing the guild screen, but only when TownMaster and
            // its main view exist.
            if (TownMaster.Instance != null)
            {
                if (TownMaster.Instance.TownMainView != null)
                {
                    TownMaster.Instance.TownMainView.NowViewType = TownMainViewController.ViewType.BT_Guild;
                }
            }
        }
    }

    /// <summary>
    /// Closes every view through ViewInit. If the player is joined, it connects GuildSocket with
    /// the stored IP, with the port narrowed to short, with the user DB key and with the guild
    /// identity.
    /// </summary>
    public void GuildStart()
    {
        ViewInit();

        if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
        {
            if (GuildSocket.Instance != null)
            {
                GuildSocket.Instance.ConnectToGuildServer(GuildSocket.Instance.mServerIP, (short)GuildSocket.Instance.mServerPort, UserDataManager.Instance.GetUserDBKey(), GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);
            }
        }

        // These are plain assignments rather than +=, so any handler registered earlier on these
        // GuildManager delegates is replaced.
        GuildManager.Instance.onAddRequestJoin = new GuildManager.OnDelegateAddRequestJoin(OnAddRequestUser);
        GuildManager.Instance.onAddJoinUser = new GuildManager.OnDelegateAddJoinUser(OnAddJoinUser);
        GuildManager.Instance.onOutUser = new GuildManager.OnDelegateOutUser(OnRemoveUser);
    }
    
    /// <summary>
    /// The reward countdown runs before the IsViewing check, so it keeps updating while the screen
    /// is hidden. The ranking countdown runs only while it is started, and automatic message
    /// refresh needs the screen visible, auto refresh on and a joined guild.
    /// </summary>
    private void LateUpdate()
    {
        if (IsRankingRefreshRemainTimeStart == true)
        {
            RankingRefreshRemainTimeProcess();
        }

        RewardRefreshRemainTimeProcess();

        if (IsViewing == false)
        {
            return;
        }

        if (IsAutoMsgRefresh == true)
        {
            if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
            {
                CheckRefreshTime();
            }
        }            
    }


    /// <summary>
    /// InitFirstLoading must run first because every later step uses menuGuild or the sub-views.
    /// The method then sets up the base menu, chooses the starting view, marks the screen as
    /// visible, shows honor points, requests the ranking list and turns the camera on.
    /// </summary>
    public override void UIOn()
    {
        InitFirstLoading();
        
        if (TopParent != null)
        {
            TopParent.SetActive(true);
        }
        
        BaseInitUSerDataSetting();
        SetBaseMenuBuildingName(string.Empty);
        OnBaseMenu(true);

        StartView();
        IsViewing = true;

        // The grade window opens only once per instance, and only for a joined player whose guild
        // details exist with a current grade that differs from the previous grade, and only when
        // the window is assigned.
        if (IsGradeChangeEffect == false &&
            GuildManager.Instance.MyGuildDetailInfo != null &&
            GuildManager.Instance.MyGuildDetailInfo.m_nCurrentGrade != GuildManager.Instance.MyGuildDetailInfo.m_nPreGrade &&
            _LeagueGradeWindowView != null &&
            GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
        {
            _LeagueGradeWindowView.SettingGuildGradeChange(GuildManager.Instance.MyGuildDetailInfo);
            _LeagueGradeWindowView.OpenLeagueGradeWindow();
            IsGradeChangeEffect = true;
        }
		
		menuGuild.Obj_GuildHonorPoint.SetActive(true);
		menuGuild.Label_GuildHonorPoint.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetHonor());

        // The ranking list is requested on every UIOn, whatever the join state.
        _Guild_MyMenuView.ReqGuildRankingList(UserDataManager.Instance.GetUserDBKey());

        SetCameraActive(true);

        // When guild war is disabled in the SDK configuration, the ranking, guild war and honor
        // shop tabs of the joined layout and the ranking and honor shop tabs of the no-guild
        // layout get their checkbox and button components disabled. Their two sprites turn grey
        // (110) and their two labels a darker grey (50), at full alpha.
        if (SolriTroSDKManager.Instance.Conf.guildwar_yn == true)
        {

        }
        else
        {
            menuGuild.Box_GuildRanking.gameObject.GetComponent<UICheckbox>().enabled = false;
            menuGuild.Box_GuildRanking.gameObject.GetComponent<UIButton>().enabled = false;
            menuGuild.Spr_GuildRanking[0].color = new UnityEngine.Color32(110, 110, 110, 255);
            menuGuild.Spr_GuildRanking[1].color = new UnityEngine.Color32(110, 110, 110, 255);
            menuGuild.Label_GuildRanking[0].color = new UnityEngine.Color32(50, 50, 50, 255);
            menuGuild.Label_GuildRanking[1].color = new UnityEngine.Color32(50, 50, 50, 255);

            menuGuild.Box_GuildWar.gameObject.GetComponent<UICheckbox>().enabled = false;
            menuGuild.Box_GuildWar.gameObject.GetComponent<UIButton>().enabled = false;
            menuGuild.Spr_GuildWar[0].color = new UnityEngine.Color32(110, 110, 110, 255);
            menuGuild.Spr_GuildWar[1].color = new UnityEngine.Color32(110, 110, 110, 255);
            menuGuild.Label_GuildWar[0].color = new UnityEngine.Color32(50, 50, 50, 255);
            menuGuild.Label_GuildWar[1].color = new UnityEngine.Color32(50, 50, 50, 255);

            menuGuild.Box_HonorShop.gameObject.GetComponent<UICheckbox>().enabled = false;
            menuGuild.Box_HonorShop.gameObject.GetComponent<UIButton>().enabled = false;
            menuGuild.Spr_HornorShop[0].color = new UnityEngine.Color32(110, 110, 110, 255);
            menuGuild.Spr_HornorShop[1].color = new UnityEngine.Color32(110, 110, 110, 255);
            menuGuild.Label_HonorShop[0].color = new UnityEngine.Color32(50, 50, 50, 255);
            menuGuild.Label_HonorShop[1].color = new UnityEngine.Color32(50, 50, 50, 255);


            menuGuild.Box_NoGuildRanking.gameObject.GetComponent<UICheckbox>().enabled = false;
            menuGuild.Box_NoGuildRanking.gameObject.GetComponent<UIButton>().enabled = false;
            menuGuild.Spr_NoGuildRanking[0].color = new UnityEngine.Color32(110, 110, 110, 255);
            menuGuild.Spr_NoGuildRanking[1].color = new UnityEngine.Color32(110, 110, 110, 255);
            menuGuild.Label_NoGuildRanking[0].color = new UnityEngine.Color32(50, 50, 50, 255);
            menuGuild.Label_NoGuildRanking[1].color = new UnityEngine.Color32(50, 50, 50, 255);

            menuGuild.Box_NoGuildHonorShop.gameObject.GetComponent<UICheckbox>().enabled = false;
            menuGuild.Box_NoGuildHonorShop.gameObject.GetComponent<UIButton>().enabled = false;
            menuGuild.Spr_NoGuildHornorShop[0].color = new UnityEngine.Color32(110, 110, 110, 255);
            menuGuild.Spr_NoGuildHornorShop[1].color = new UnityEngine.Color32(110, 110, 110, 255);
            menuGuild.Label_NoGuildHonorShop[0].color = new UnityEngine.Color32(50, 50, 50, 255);
            menuGuild.Label_NoGuildHonorShop[1].color = new UnityEngine.Color32(50, 50, 50, 255);
        }
    }

    /// <summary>
    /// Returns the assigned NGUI camera's GameObject, or null when none is assigned.
    /// </summary>
    protected override UnityEngine.GameObject GetUICamera()
    {
        if (Camera == null)
        {
            return null;
        }

        return Camera.gameObject;
    }

    /// <summary>
    /// Hides the root and clears IsViewing so LateUpdate stops auto refreshing. It then closes all
    /// sub-views, drops the cached other-guild packages and turns the camera off; the countdown
    /// fields are left as they are.
    /// </summary>
    public override void UIOff()
    {
        if (TopParent != null)
        {
            TopParent.SetActive(false);
        }

        IsViewing = false;

        AllViewClose();

        GuildInfoDataPackageList.Clear();

        SetCameraActive(false);
    }

    /// <summary>
    /// Only starts the countdown, which reads SetRankingRefreshRemainTime and _startTime as they
    /// currently stand, so SettingRankingRefreshRemainTime supplies those values.
    /// </summary>
    public void OnRankingRefreshRemainTime()
    {
        IsRankingRefreshRemainTimeStart = true;
    }

    /// <summary>
    /// Computes the remaining time and writes it, formatted by SecondToViewTime, into the %1
    /// placeholder of the same table string for both ranking labels. For example, Set 60 with
    /// _startTime at 100 and a current time of 161 gives -1, so the countdown stops and the cached
    /// guild ranking list in GuildManager is cleared.
    /// </summary>
    public void RankingRefreshRemainTimeProcess()
    {
        NowRankingRefreshRemainTime = SetRankingRefreshRemainTime - (UnityEngine.Time.realtimeSinceStartup - _startTime);

        if (Label_RankingRefreshTime_HaveGuild != null)
        {
            string str = TableManager.GetETCString(350002146);
            str = str.Replace("%1", TownMaster.Instance.SecondToViewTime(NowRankingRefreshRemainTime));
            Label_RankingRefreshTime_HaveGuild.text = str;
        }

        if (Label_RankingRefreshTime_NoGuild != null)
        {
            string str = TableManager.GetETCString(350002146);
            str = str.Replace("%1", TownMaster.Instance.SecondToViewTime(NowRankingRefreshRemainTime));
            Label_RankingRefreshTime_NoGuild.text = str;
        }

        if (NowRankingRefreshRemainTime <= 0f)
        {
            IsRankingRefreshRemainTimeStart = false;
            GuildManager.Instance.MyGuildRankInfoList.elementVector.Clear();
        }
    }

    /// <summary>
    /// Uses the same formula with the reward value. It updates the label only when the my-guild
    /// view and its label exist, shows "-" instead of a time when guild war is disabled, and never
    /// stops, so the value keeps falling below zero.
    /// </summary>
    public void RewardRefreshRemainTimeProcess()
    {
        NowRewardRefreshRemainTime = SetRewardRefreshRemainTime - (UnityEngine.Time.realtimeSinceStartup - _startTime);

        if (_Guild_MyMenuView != null && _Guild_MyMenuView.Label_RewardRemainTime != null)
        {
            string str = TableManager.GetETCString(350002971);

            if (SolriTroSDKManager.Instance.Conf.guildwar_yn == true)
            {
                str = str.Replace("%1", TownMaster.Instance.SecondToViewTime(NowRewardRefreshRemainTime));
            }
            else
            {
                str = str.Replace("%1", "-");
            }

            _Guild_MyMenuView.Label_RewardRemainTime.text = str;
        }
    }

    /// <summary>
    /// Stores both remaining times and restarts the shared clock, so both countdowns count from
    /// this call and calling it again resets both.
    /// </summary>
    public void SettingRankingRefreshRemainTime(float RemainRankingTime, float RemainRewardTime)
    {
        SetRankingRefreshRemainTime = RemainRankingTime;
        SetRewardRefreshRemainTime = RemainRewardTime;

        _startTime = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Does nothing during the tutorial or outside the town and friend town scenes. Otherwise it
    /// triggers at most one message refresh per IsMsgRefreshOk cycle by clearing the flag before
    /// asking the view to refresh.
    /// </summary>
    public void CheckRefreshTime()
    {
        if (GlobalData.Instance.IsTutorialPlaying == true)
        {
            return;
        }

        if (GlobalData.Instance.IsTownScene == false &&
            GlobalData.Instance.IsFriendTownScene == false)
        {
            return;
        }
        
        if (_Guild_MyMenuView != null && IsMsgRefreshOk == true)
        {
            IsMsgRefreshOk = false;
            _Guild_MyMenuView.RefreshGuildMsgList();
        }
    }
    
    /// <summary>
    /// Returns early while TopParent is null, so it is harmless before the menu exists. Otherwise
    /// it closes the other-guild info view through its Close method, deactivates the nine other
    /// sub-views and closes the guide.
    /// </summary>
    private void AllViewClose()
    {
        if (TopParent == null)
        {
            return;
        }

        _Guild_AnotherGuildInfoView.Close();
        _Guild_ClassListView.gameObject.SetActive(false);
        _Guild_MakeMenuView.gameObject.SetActive(false);
        _Guild_MemberMenuView.gameObject.SetActive(false);
        _Guild_MenuHelpView.gameObject.SetActive(false);
        _Guild_MyMenuView.gameObject.SetActive(false);
        _Guild_NoGuildMenuView.gameObject.SetActive(false);
        _Guild_SendSoldierView.gameObject.SetActive(false);
        _Guild_SkillInfoView.gameObject.SetActive(false);
        _Guild_EmblemEditView.gameObject.SetActive(false);
        
        CloseGuildGuide();
    }
    
    /// <summary>길드관리</summary>
    private void ViewInit()
    {
        AllViewClose();
    }
    
    /// <summary>길드관리</summary>
    public void StartView()
    {
        //GUILD

        if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED) //길드 있음.
        {
            if (_Guild_MyMenuView != null)
            {
                _Guild_MyMenuView.gameObject.SetActive(true);
                _Guild_MyMenuView.SettingGuildInfoData();
                _Guild_MyMenuView.SelectGuildBoardMenu();
                _Guild_MyMenuView.SettingGuildDesc();
                
                if (GlobalData.Instance.IsWantGuildWarMode == true)
                {
                    GlobalData.Instance.IsWantGuildWarMode = false;
                    _Guild_MyMenuView.DefaultTap.GetComponent<UICheckbox>().isChecked = false;
                    _Guild_MyMenuView.RankingGuildTap.GetComponent<UICheckbox>().isChecked = false;
                    _Guild_MyMenuView.HonorShopGuildTap.GetComponent<UICheckbox>().isChecked = false;
                    _Guild_MyMenuView.SettingGuildTap.GetComponent<UICheckbox>().isChecked = false;
                    _Guild_MyMenuView.GuildWarTap.GetComponent<UICheckbox>().isChecked = true;

                    // When the request came from battle, that flag is cleared and OpenGuildWarMenu
                    // is used; otherwise OpenGuildWarMenuDirect opens the war menu.
                    if (GlobalData.Instance.IsClickGuildWarOnBattle == true)
                    {
                        GlobalData.Instance.IsClickGuildWarOnBattle = false;
                        _Guild_MyMenuView.OpenGuildWarMenu();
                    }
                    else
                    {
                        _Guild_MyMenuView.OpenGuildWarMenuDirect();
                    }
                }
                else
                {
                    _Guild_MyMenuView.DefaultTap.GetComponent<UICheckbox>().isChecked = true;
                    _Guild_MyMenuView.RankingGuildTap.GetComponent<UICheckbox>().isChecked = false;
                    _Guild_MyMenuView.HonorShopGuildTap.GetComponent<UICheckbox>().isChecked = false;
                    _Guild_MyMenuView.SettingGuildTap.GetComponent<UICheckbox>().isChecked = false;
                    _Guild_MyMenuView.GuildWarTap.GetComponent<UICheckbox>().isChecked = false;
                }

                menuGuild.Obj_GuildHonorPoint.SetActive(true);
            }
        }
        else //길드 없음.
        {
            OpenNoGuildSearchMenu();
        }
    }

    //길드 멤버 ADD
    private void OnAddRequestUser(WD_GuildStruct.GuildJoinRequsterInfo kUser)
    {
    }

    private void OnAddJoinUser(WD_GuildStruct.GuildUserInfo kInfo)
    {
    }

    private void OnRemoveUser(WD_GuildStruct.GuildUserInfo kInfo)
    {
    }
    
    //설정.
    private void OpenViewHelp()
    {
        OpenGuildGuide();
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseViewHelp");
    }

    private void CloseViewHelp()
    {
        CloseGuildGuide();
    }

    public void CheckGuildBuffActive(WD_GuildStruct.GuildDetailInfo _GuildInfo)
    {
    }

    /// <summary>길드원</summary>
    public void OpenGuildMemberMenu()
    {
        int nElderCnt = 0;
        foreach (WD_GuildStruct.GuildUserInfo kUser in GuildManager.Instance.MyGuildUserList.elementVector)
        {
            if (kUser.m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER)
            {
                nElderCnt++;
            }
        }

        if (nElderCnt >= TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_ELDER_LIMIT).GlobalTypeValue)
        {
            _Guild_MemberMenuView.OnElderLimit();
        }
        else
        {
            _Guild_MemberMenuView.OffElderLimit();
        }

        _Guild_MemberMenuView.gameObject.SetActive(true);
    }

    public void CloseGuildMemberMenu()
    {
        if (_Guild_MemberMenuView != null)
        {
            _Guild_MemberMenuView.gameObject.SetActive(false);
        }
    }

    /// <summary>등급별 혜택</summary>
    public void OpenGuildClassList()
    {
        // The class list is filled before it is shown, and nothing happens when the view is
        // unassigned.
        if (_Guild_ClassListView != null)
        {
            _Guild_ClassListView.SettingGuildClassList();
            _Guild_ClassListView.gameObject.SetActive(true);
        }
    }

    public void CloseGuildClassList()
    {
        if (_Guild_ClassListView != null)
        {
            _Guild_ClassListView.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Calls DeleteBackMessage on BackButtonManager before opening the emblem editor. It then
    /// prepares and shows the editor and closes the emblem warning in the my-guild view.
    /// </summary>
    public void OpenEditEmblem()
    {
		BackButtonManager.Instance.DeleteBackMessage();
        _Guild_EmblemEditView.SettingEmblemWindow();
        _Guild_EmblemEditView.gameObject.SetActive(true);
        _Guild_MyMenuView.CloseEditEmblemWarning();
    }

    public void CloseEditEmblem()
    {
        _Guild_EmblemEditView.gameObject.SetActive(false);
    }

    //--------------------------------------- 길드 보드 측   
    //--------------------------------------- NO GUILD MENU----------------------------------------------------------- 

    /// <summary>길드 없는 메뉴 창에서 이동.</summary>
    private void OpenMakeGuildMenu()
    {
        _Guild_NoGuildMenuView.gameObject.SetActive(false);

        _Guild_MakeMenuView.gameObject.SetActive(true);
        _Guild_MakeMenuView.OpenSettingGuildName();

        BackButtonManager.Instance.DeleteBackMessage();
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "OpenNoGuildSearchMenu");
    }

    //--------------------------------------- 길드 없는 측정. ---------------------------------------------------

    /// <summary>길드 없음(마이메뉴) 길드랭킹.</summary>
    public void OpenNoGuildRankingMenu()
    {
        AllViewClose();
        _Guild_NoGuildMenuView.gameObject.SetActive(true);
        _Guild_NoGuildMenuView.OpenGuildRankingMenu();
    }

    /// <summary>길드 없음(마이메뉴) 길드이름으로 검색.(초기화면)</summary>
    private void OpenNoGuildSearchMenu()
    {
        AllViewClose();
        _Guild_NoGuildMenuView.gameObject.SetActive(true);
        _Guild_NoGuildMenuView.OpenSearchGuildMenu();
    }

    /// <summary>마이 길드에서 게시판으로 돌아가기.</summary>
    public void OpenMyGuildBoardMenu()
    {
        AllViewClose();
        _Guild_MyMenuView.gameObject.SetActive(true);
    }

    /// <summary>
    /// Refuses with a table warning while a join registration is pending. Otherwise it expects the
    /// button's parent to hold a Guild_NoGuildRankListItemView and does nothing when that component
    /// is missing.
    /// </summary>
    public void OpenGuildRequestWindow(GameObject Btn)
    {
        if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING)
        {
            TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350001490));
            return;
        }

        Guild_NoGuildRankListItemView RankListItemView = Btn.transform.parent.GetComponent<Guild_NoGuildRankListItemView>();
        
        if (RankListItemView != null)
        {
            _Guild_NoGuildMenuView.SettingRequestGuildMenu(RankListItemView);
            _Guild_NoGuildMenuView.OpenRequestGuildMenu();
        }
    }

    /// <summary>
    /// The member-limit check runs only when the join window and its rank info exist. For example,
    /// with a limit of 30, a guild with 30 current users shows a notice and stops; when the chain
    /// is incomplete, ReqJoinGuild is called directly.
    /// </summary>
    public void SendRequestJoinGuild()
    {
        if (_Guild_NoGuildMenuView != null &&
            _Guild_NoGuildMenuView._Guild_JoinWindowView != null &&
            _Guild_NoGuildMenuView._Guild_JoinWindowView._GuildRankInfo != null &&
            _Guild_NoGuildMenuView._Guild_JoinWindowView._GuildRankInfo.m_nCurUserCnt >= TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002949));
            return;
        }

        ReqJoinGuild(UserDataManager.Instance.GetUserDBKey(), _Guild_NoGuildMenuView);
    }

    /// <summary>
    /// The other guild is looked up by the text of the list item's name label, so the label must
    /// hold the exact guild name.
    /// </summary>
    public void OpenGuildInfoWindow(GameObject Btn)
    {
        Guild_NoGuildRankListItemView RankListItemView = Btn.transform.parent.GetComponent<Guild_NoGuildRankListItemView>();
       
        if (RankListItemView != null)
        {
            ReqGuildInfo(UserDataManager.Instance.GetUserDBKey(), RankListItemView.Label_Name.text);
        }
    }

    public void CloseGuildInfoWindow()
    {
        _Guild_AnotherGuildInfoView.Close();
    }


    //--------------------------------------- 길드 없음 측정. ---------------------------------------------------
    //--------------------------------------- MY GUILD MENU ----------------------------------------------------------- 

    /// <summary>길드원 설정. 스킬설정.</summary>
    public void OpenGuildSkillWindow(GameObject Btn)
    {
        int nSkillNum = Btn.transform.parent.GetComponent<Guild_SkillListItemView>().SkillIndex;
        SettingGuildSkillWindow(nSkillNum);
        _Guild_SkillInfoView.gameObject.SetActive(true);
    }

    private void SettingGuildSkillWindow(int SkillIndex)
    {
        if (SkillIndex == 0 || SkillIndex == -1)
        {
            return;
        }

        // Sprite, atlas, name and description all come from buff table lookups keyed by the skill
        // index.
        TownMaster.Instance.SetSpriteImage(ref _Guild_SkillInfoView.Spr_SkillImg, TableManager.GetBuffBase(SkillIndex).SpriteName, TableManager.GetBuffBase(SkillIndex).AtlasName);
        _Guild_SkillInfoView.Label_SkillName.text = TableManager.GetBuffName(SkillIndex);
        _Guild_SkillInfoView.Label_SkillDesc.text = TableManager.GetBuffDesc(SkillIndex);
    }

    /// <summary>길드원 설정. 스킬설정닫기.</summary>
    public void CloseGuildSkillWindow()
    {
        _Guild_SkillInfoView.gameObject.SetActive(false);
    }

    /// <summary>길드원의 마을로 이동.</summary>
    public void VisitUser(GameObject Btn)
    {
        Guild_MemberListItemView MemberListItemView = Btn.transform.parent.GetComponent<Guild_MemberListItemView>();
       
        if (MemberListItemView != null)
        {
            ReqVisitUser(UserDataManager.Instance.GetUserDBKey(), MemberListItemView.Label_MemberName.text, MemberListItemView.FriendSeq, MemberListItemView.FriendServerSeq);
        }
    }

    /// <summary>길드 신청한 유저 마을로 이동.</summary>
    public void VisitRequestUser(GameObject Btn)
    {
        Guild_RequestListItemView MemberListItemView = Btn.transform.parent.GetComponent<Guild_RequestListItemView>();

        if (MemberListItemView != null)
        {
            ReqVisitUser(UserDataManager.Instance.GetUserDBKey(), MemberListItemView.Label_MemberName.text, MemberListItemView.UserSeq, MemberListItemView.byServerSeq);
        }
    }
    
    /// <summary>길드원 프랜드 요청.</summary>
    public void AddFriend(GameObject Btn)
    {
        GuildConfirmPopupView ConfirmView = Btn.transform.parent.GetComponent<GuildConfirmPopupView>();

        if (ConfirmView != null)
        {
            ReqAddFriend(UserDataManager.Instance.GetUserDBKey(), ConfirmView.Label_Name.text, ConfirmView.FriendSeq, ConfirmView.FriendServerSeq, ConfirmView.Btn_AddFriend, ConfirmView);
        }
    }
    //--------------------------------------- 서버전송측정. ---------------------------------------------------  


    public void EnableRefreshButton(ref UIImageButton Btn, string FuncName)
    {
        Btn.enabled = true;
        Btn.isEnabled = true;
        UIButtonMessage kButtonMessage = Btn.GetComponent<UIButtonMessage>();
        UISprite kSprite = Btn.target;

        if (kButtonMessage != null)
        {
            kButtonMessage.functionName = FuncName;
        }
        
        if (kSprite != null)
        {
            kSprite.color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
    }

    /// <summary>
    /// Clears the UIButtonMessage function name so a click sends no message, dims the sprite to 0.3
    /// grey and then disables the button.
    /// </summary>
    public void DisableRefreshButton(ref UIImageButton Btn)
    {
        UIButtonMessage kButtonMessage = Btn.GetComponent<UIButtonMessage>();
        UISprite kSprite = Btn.target;

        if (kButtonMessage != null)
        {
            kButtonMessage.functionName = string.Empty;
        }

        if (kSprite != null)
        {
            kSprite.color = new UnityEngine.Color(0.3f, 0.3f, 0.3f, 1.0f);
        }

        Btn.isEnabled = false;
        Btn.enabled = false;
    }

    /// <summary>
    /// Stops and restarts by string name so a second call restarts the wait instead of running two
    /// overlapping coroutines. StopCoroutine with a string only stops coroutines started by that
    /// same string.
    /// </summary>
    public void StartRefreshMsgList()
    {
        StopCoroutine("RefreshBtnControll_Msg");
        StartCoroutine("RefreshBtnControll_Msg");
    }

    public void StartRefreshMemberList()
    {
        StopCoroutine("RefreshBtnControll_Member");
        StartCoroutine("RefreshBtnControll_Member");
    }

    /// <summary>
    /// Each call starts a new lock coroutine without stopping any earlier one.
    /// </summary>
    public void StartGuildBoardMsgLock()
    {
        StartCoroutine("StartLockMsgBtn");
    }

    /// <summary>
    /// Locks the message button, waits GuildMsgBtnLockTime seconds and unlocks it again if the view
    /// is still there.
    /// </summary>
    IEnumerator StartLockMsgBtn()
    {
        if (_Guild_MyMenuView != null)
        {
            _Guild_MyMenuView.LockMsgBtn();
        }
        
        if (_Guild_MyMenuView == null)
        {
            yield return new WaitForSeconds((float)1);
        }

        yield return new WaitForSeconds((float)_Guild_MyMenuView.GuildMsgBtnLockTime);

        if (_Guild_MyMenuView != null)
        {
            _Guild_MyMenuView.UnLockMsgBtn();
        }
    }

    /// <summary>
    /// When all three my-guild buttons exist, it clears IsMsgRefreshOk, greys out the refresh
    /// button and the other-guild reload button, and waits the board refresh time plus
    /// ClientDelayTime. For example, 10 plus 0.5 gives 10.5 seconds. It then restores the flag and
    /// both buttons with their handler names; the other branch only waits and leaves the flag
    /// alone.
    /// </summary>
    IEnumerator RefreshBtnControll_Msg()
    {
        if (_Guild_MyMenuView.Btn_GuildMsgReflesh != null && 
            _Guild_MyMenuView.Btn_GuildWantSoldier != null && 
            _Guild_MyMenuView.Btn_GuildWriteMsg != null)
        {
            IsMsgRefreshOk = false;
            DisableRefreshButton(ref _Guild_MyMenuView.Btn_GuildMsgReflesh);
			DisableRefreshButton(ref _Guild_AnotherGuildInfoView.Btn_Reload);			
            yield return new WaitForSeconds(TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDBOARD_REFRESHTIME).GlobalTypeValue + _Guild_MyMenuView.ClientDelayTime);
            IsMsgRefreshOk = true;
            EnableRefreshButton(ref _Guild_MyMenuView.Btn_GuildMsgReflesh, "RefreshGuildMsgList");
			EnableRefreshButton(ref _Guild_AnotherGuildInfoView.Btn_Reload, "ReloadMsgList");
        }
        else
        {
            yield return new WaitForSeconds(TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDBOARD_REFRESHTIME).GlobalTypeValue + _Guild_MyMenuView.ClientDelayTime);
        }
    }

    /// <summary>
    /// Same pattern as the message version for the member and apply refresh buttons. Both are
    /// restored to call RefreshGuildMemberList after the member refresh time plus ClientDelayTime.
    /// </summary>
    IEnumerator RefreshBtnControll_Member()
    {
        if (_Guild_MyMenuView.Btn_GuildMemberReflesh != null && _Guild_MyMenuView.Btn_GuildApplyReflesh != null)
        {
            DisableRefreshButton(ref _Guild_MyMenuView.Btn_GuildMemberReflesh);
            DisableRefreshButton(ref _Guild_MyMenuView.Btn_GuildApplyReflesh);
            yield return new WaitForSeconds(TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILD_MEMBERS_REFRESHTIME).GlobalTypeValue + _Guild_MyMenuView.ClientDelayTime);
            EnableRefreshButton(ref _Guild_MyMenuView.Btn_GuildMemberReflesh, "RefreshGuildMemberList");
            EnableRefreshButton(ref _Guild_MyMenuView.Btn_GuildApplyReflesh, "RefreshGuildMemberList");
        }
        else
        {
            yield return new WaitForSeconds(TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILD_MEMBERS_REFRESHTIME).GlobalTypeValue + _Guild_MyMenuView.ClientDelayTime);
        }
    }

    /// <summary>
    /// Uses the stop-then-start pattern by name, so a repeated call restarts the suggest-list wait.
    /// </summary>
    public void StartRefreshuggestGuildList()
    {
        StopCoroutine("RefreshBtnControll_SuggestGuild");
        StartCoroutine("RefreshBtnControll_SuggestGuild");
    }

    /// <summary>
    /// Keeps the no-guild view's RefreshLock set for the whole wait.
    /// </summary>
    IEnumerator RefreshBtnControll_SuggestGuild()
    {
        _Guild_NoGuildMenuView.RefreshLock = true;
        
        if (_Guild_NoGuildMenuView.Obj_SuggestGuildRefreshBtn == null)
        {
            yield return new WaitForSeconds(TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILD_SUGGEST_REFRESHTIME).GlobalTypeValue + _Guild_NoGuildMenuView.ClientDelayTime);
            _Guild_NoGuildMenuView.RefreshLock = false;
        }

        // Greys out the suggest refresh button for the suggest refresh time plus ClientDelayTime.
        // It then releases RefreshLock before re-enabling the button with RefreshGuildSuggestList.
        DisableRefreshButton(ref _Guild_NoGuildMenuView.Obj_SuggestGuildRefreshBtn);
        yield return new WaitForSeconds(TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILD_SUGGEST_REFRESHTIME).GlobalTypeValue + _Guild_NoGuildMenuView.ClientDelayTime);
        _Guild_NoGuildMenuView.RefreshLock = false;
        EnableRefreshButton(ref _Guild_NoGuildMenuView.Obj_SuggestGuildRefreshBtn, "RefreshGuildSuggestList");
    }

    /// <summary>
    /// These guide and honor point helpers check menuGuild because it is only set once the menu has
    /// loaded.
    /// </summary>
    public void OpenGuildGuide()
    {
        if (menuGuild != null)
        {
            menuGuild.OpenGuide();
        }
    }

    public void CloseGuildGuide()
    {
        if (menuGuild != null)
        {
            menuGuild.CloseGuide();
        }
    }
	
    public void OnHonorPointObj()
    {
        if (menuGuild != null)
        {
            menuGuild.Obj_GuildHonorPoint.SetActive(true);
        }
    }

    public void OffHonorPointObj()
    {
        if (menuGuild != null)
        {
            menuGuild.Obj_GuildHonorPoint.SetActive(false);
        }
    }

    //--------------------------------------- 정보 요구.. 
    /// <summary>길드원의 마을로 이동.</summary>
    public void ReqVisitUser(long UserDBKey, string NickName, long FriendSeq, byte byServerSeq)
    {
        if (NickName == UserDataManager.Instance.GetMyNick())
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002133));
            return;
        }

        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Recv_Process recv = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc) {

            CCS_VISIT_USER_REQ kCsPacket = CCS_VISIT_USER_REQ.CreateInstance();

            // The long sequence is narrowed to the packet's int identity field, and the server
            // sequence becomes the DB index.
            kCsPacket.m_nVisiterIdentity = (int)FriendSeq;
            kCsPacket.m_byDBIndex = byServerSeq;

            AsyncSocket.Instance.Send(kCsPacket, recv_proc);
        };

        recv = delegate(object protocol) {

            ReaL.Protocol kProtocol = protocol as ReaL.Protocol;

            // The reply type is chosen by comparing repository_id strings, and a reply that
            // matches neither the ACK nor the NAK name is ignored.
            if (kProtocol.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_ACK")
            {
                CSC_VISIT_USER_ACK kScPacket = protocol as CSC_VISIT_USER_ACK;

                // Name and sequences come from the arguments, while level, battle power, leader
                // hero, heroes and buildings come from the packet. Friend state is looked up
                // locally, and all of these are filled before LoadLevel switches scenes.
                UserDataManager.Instance.VisitUser.VisitUserNickName = NickName;
                UserDataManager.Instance.VisitUser.VisitUserSeq = FriendSeq;
                UserDataManager.Instance.VisitUser.VisitServerSeq = byServerSeq;
                UserDataManager.Instance.VisitUser.VisitUserLevel = kScPacket.m_wLevel;
                UserDataManager.Instance.VisitUser.VisitUserBattlePoint = kScPacket.m_nBattlePoint;
                UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo = kScPacket.m_kLeaderHeroInfo;
                UserDataManager.Instance.VisitUser.VisitUserHeroList = kScPacket.m_VisitHeroList;
                UserDataManager.Instance.VisitUser.VisitUserBuildingList = kScPacket.m_VisitBuildingList;
                UserDataManager.Instance.VisitUser.VisitUserFriendState = UserDataManager.Instance.FindStateToFriendDBKey(FriendSeq);
                
                LevelLoadManager.LoadLevel("FriendTown");
            }

            if (kProtocol.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_NAK")
            {
                CSC_VISIT_USER_NAK kScPacket = protocol as CSC_VISIT_USER_NAK;

                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(kScPacket.m_wErrorCode, "WD_ProtocolCommunity");
                }                
            }
        };

        // Transport errors are swallowed here, and no state needs resetting because this request
        // sets no flag.
        error = delegate(Exception error) {

        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);
    }

    /// <summary>길드 길드 설립. 길드 추천. 길드 검색. 길드 랭킹 가입요청 </summary>
    public void ReqJoinGuild(long UserDBKey, Guild_NoGuildMenuView MenuView)
    {
        if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING)
        {
            TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350001490));
            return;
        }

        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Recv_Process recv = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc) {

            CGS_JOIN_GUILD_REQ kCsPacket = CGS_JOIN_GUILD_REQ.CreateInstance();

            kCsPacket.m_szGuildName = MenuView._Guild_JoinWindowView._GuildRankInfo.m_szGuildName;

            AsyncSocket.Instance.Send(kCsPacket, recv_proc);
        };

        recv = delegate(object protocol) {

            ReaL.Protocol kProtocol = protocol as ReaL.Protocol;

            if (kProtocol.repository_id() == "WD_ProtocolGuild.GSC_JOIN_GUILD_ACK")
            {
                // The join state is checked again at reply time; only when it is not registering
                // does the client record the request and refresh the no-guild lists.
                if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING)
                {
                    TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350001490));
                }
                else
                {
                    TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001491));
                    GuildManager.Instance.RequestGuildJoinState();

                    // Builds a partial guild detail record from the rank entry; only name, emblem,
                    // guild points, rank and grade are copied, and other fields keep their
                    // defaults until the server sends full details.
                    WD_GuildStruct.GuildDetailInfo kGuildInfo = new WD_GuildStruct.GuildDetailInfo();
                    kGuildInfo.m_szName = MenuView._Guild_JoinWindowView._GuildRankInfo.m_szGuildName;
                    kGuildInfo.m_nEmblem = MenuView._Guild_JoinWindowView._GuildRankInfo.m_nEmblem;
                    kGuildInfo.m_nGuildPoint = MenuView._Guild_JoinWindowView._GuildRankInfo.m_nGuildPoint;
                    kGuildInfo.m_nRank = MenuView._Guild_JoinWindowView._GuildRankInfo.m_nRank;
                    kGuildInfo.m_nCurrentGrade = MenuView._Guild_JoinWindowView._GuildRankInfo.m_nGrade;

                    GuildManager.Instance.MyGuildDetailInfo = kGuildInfo;
                    _Guild_NoGuildMenuView.SettingRequestGuild(kGuildInfo);
                    _Guild_NoGuildMenuView.UpdateSearchGuildList();
                    _Guild_NoGuildMenuView.UpdateGuildRankingList();
                    _Guild_NoGuildMenuView.OnRequestGuild();
                }
                // Runs on every ACK, whichever branch was taken, closing the request menu and
                // logging the join attempt with the guild name.
                _Guild_NoGuildMenuView.CloseRequestGuildMenu();

                PjwdLogUtility.Guild_Join(MenuView._Guild_JoinWindowView._GuildRankInfo.m_szGuildName);
            }

            if (kProtocol.repository_id() == "WD_ProtocolGuild.GSC_JOIN_GUILD_NAK")
            {
                GSC_JOIN_GUILD_NAK kScPacket = protocol as GSC_JOIN_GUILD_NAK;

                TownMaster.Instance.DetectTownWarnning(kScPacket.m_wErrorCode, "WD_ProtocolGuild");
            }    
        };

        error = delegate(Exception error) {

        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);
    }

    /// <summary>길드원 프랜드 요청.</summary>
    public void ReqAddFriend(long UserDBKey, string NickName, long FriendSeq, byte FriendServerSeq, GameObject addButton, GuildConfirmPopupView view)
    {
        if (IsServerRequest == true)
        {
            return;
        }

        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Recv_Process recv = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc) {

            CCS_REGISTER_FRIEND_REQ kCsPacket = CCS_REGISTER_FRIEND_REQ.CreateInstance();

            kCsPacket.m_nFriendIdentity = (int)FriendSeq;
            kCsPacket.m_byDBIndex = FriendServerSeq;

            // The flag is set inside the send delegate just before sending, so it covers only the
            // span from dispatch until a reply or error.
            IsServerRequest = true;
            AsyncSocket.Instance.Send(kCsPacket, recv_proc);
        };

        recv = delegate(object protocol) {

            ReaL.Protocol kProtocol = protocol as ReaL.Protocol;

            if (kProtocol.repository_id() == "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK")
            {
                CSC_REGISTER_FRIEND_ACK kScPacket = protocol as CSC_REGISTER_FRIEND_ACK;

                UserDataManager.Instance.MyFriendList.elementVector.Add(kScPacket.m_FriendInfo);

                if (addButton != null)
                {
                    addButton.SetActive(false);
                }

                if (view != null)
                {
                    view.OffGuildConfirmView();
                }
                BackButtonManager.Instance.DeleteBackMessage();
                IsServerRequest = false;

                PjwdLogUtility.Friend_Invite(kScPacket.m_FriendInfo.m_UserNick);
            }

            if (kProtocol.repository_id() == "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK")
            {
                CSC_REGISTER_FRIEND_NAK kScPacket = protocol as CSC_REGISTER_FRIEND_NAK;

                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(kScPacket.m_wErrorCode, "WD_ProtocolCommunity");
                }

                IsServerRequest = false;
            }
        };

        error = delegate(Exception error) {
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);
    }

    /// <summary>다른 길드 정보 요청.</summary>
    public void ReqGuildInfo(long UserDBKey, string GuildName)
    {
        if (IsServerRequest == true)
        {
            return;
        }

        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Recv_Process recv = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc) {
            CGS_OTHER_GUILD_DETAIL_INFO_REQ kCsPacket = CGS_OTHER_GUILD_DETAIL_INFO_REQ.CreateInstance();

            kCsPacket.m_szGuildName = GuildName;

            IsServerRequest = true;
            AsyncSocket.Instance.Send(kCsPacket, recv_proc);
        };

        recv = delegate(object protocol) {

            ReaL.Protocol kProtocol = protocol as ReaL.Protocol;

            if (kProtocol.repository_id() == "WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK")
            {
                GSC_OTHER_GUILD_DETAIL_INFO_ACK kScPacket = protocol as GSC_OTHER_GUILD_DETAIL_INFO_ACK;
                // The flag is cleared first, before any view work in this branch.
                IsServerRequest = false;

                if (_Guild_AnotherGuildInfoView != null)
                {
                    _Guild_AnotherGuildInfoView.SettingGuildInfoWindow(kScPacket.m_GuildInfo, kScPacket.m_kUserList, null, null);
                    
                    GuildInfoDataPackage DataPackage = new GuildInfoDataPackage();   
                    DataPackage.m_GuildInfo = kScPacket.m_GuildInfo;
                    DataPackage.m_kUserList = kScPacket.m_kUserList;
                    GuildInfoDataPackageList.Add(DataPackage);
                }

                _Guild_AnotherGuildInfoView.Open();
                _Guild_AnotherGuildInfoView.SelectGuildMemberTap();
            }

            if (kProtocol.repository_id() == "WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_NAK")
            {
                GSC_OTHER_GUILD_DETAIL_INFO_NAK kScPacket = protocol as GSC_OTHER_GUILD_DETAIL_INFO_NAK;
                IsServerRequest = false;

                TownMaster.Instance.DetectTownWarnning(kScPacket.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        error = delegate(Exception error) {
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);
    }


    /// <summary>
    /// Has no IsServerRequest guard. ACK copies the user list into GuildManager with CopyFrom and
    /// rebuilds the member and request lists, with counts taken from GuildManager. Guild points
    /// show only when guild war is enabled and "-" otherwise.
    /// </summary>
    public void ReqGuildUserList()
    {
        AsyncSocketBase.Send_Process send = null;
        AsyncSocketBase.Recv_Process recv = null;
        AsyncSocketBase.Error_Process error = null;

        send = delegate(AsyncSocketBase.Recv_Process recv_proc) {

            CGS_GUILD_USER_LIST_REQ kCsPacket = CGS_GUILD_USER_LIST_REQ.CreateInstance();

            AsyncSocket.Instance.Send(kCsPacket, recv_proc);
        };

        recv = delegate(object protocol) {

            ReaL.Protocol kProtocol = protocol as ReaL.Protocol;

            if (kProtocol.repository_id() == "WD_ProtocolGuild.GSC_GUILD_USER_LIST_ACK")
            {
                GSC_GUILD_USER_LIST_ACK kScPacket = protocol as GSC_GUILD_USER_LIST_ACK;
                
                GuildManager.Instance.MyGuildUserList.CopyFrom(kScPacket.m_kUserList);

                if (_Guild_MyMenuView != null)
                {
                    _Guild_MyMenuView.SettingGuildMemberList();
                    _Guild_MyMenuView.SettingRequestGuildList();
                    _Guild_MyMenuView._Guild_InfoDataView.Label_NowMember.text = GuildManager.Instance.GetGuildNowMemberCount().ToString();
                    _Guild_MyMenuView._Guild_InfoDataView.Label_MaxMember.text = GuildManager.Instance.GetGuildMaxMemberCount().ToString();

                    if (SolriTroSDKManager.Instance.Conf.guildwar_yn == true)
                    {
                        _Guild_MyMenuView._Guild_InfoDataView.Label_NowGP.text = GuildManager.Instance.MyGuildDetailInfo.m_nGuildPoint.ToString();
                    }
                    else
                    {
                        _Guild_MyMenuView._Guild_InfoDataView.Label_NowGP.text = "-";
                    }
                    
                }
            }
            
            if (kProtocol.repository_id() == "WD_ProtocolGuild.GSC_GUILD_USER_LIST_NAK")
            {
                GSC_GUILD_USER_LIST_NAK kScPacket = protocol as GSC_GUILD_USER_LIST_NAK;

                TownMaster.Instance.DetectTownWarnning(kScPacket.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        error = delegate(Exception error) {

        };

        AsyncSocket.Instance.AsyncProcess(send, recv, error);
    }

    //일단보류
    public void ReqGuildMsgList(long UserDBKey, string GuildName, byte TypeValue)
    {
    }
}
