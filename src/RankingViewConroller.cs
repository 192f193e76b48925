/*
 * Runs the town ranking screen. On first show it loads the ranking panel under the menu root. It
 * then asks the server for the player's league ranking and puts the reply into the RankingView.
 * UIOn must call InitFirstLoading before anything reads _RankingView, and InitView then goes to
 * SelectMyLeague. SelectMyLeague sends the request only while TownMaster.Instance.bRankingViewOpen
 * is false; UIOff clears that flag and the cached lists. The top-user ranking is fetched only when
 * its list is empty. For guild members, a league reply is compared with the grade stored in
 * GlobalData and may open an entry, promotion or demotion window.
 */
using UnityEngine;
using System;
using ReaL;
using WD_Protocol;
using WD_ProtocolTown;
using WD_ProtocolCommunity;

public class RankingViewConroller : GameViewController
{
    public UICamera ViewCamera;
    public GameObject TopParent;
    public RankingView _RankingView = null;
    public LeagueGradeWindowView _LeagueGradeWindowView;
    public GameObject Obj_RankingNewObject;

    /// <summary>
    /// Set once the panel has been loaded and nothing resets it, so the prefab is instantiated and
    /// _RankingView looked up only once per controller.
    /// </summary>
    bool FirstLoading = false;
    public GameObject menuRootObject;

    private void InitFirstLoading()
    {
        if (FirstLoading)
            return;

        // If TopParent was already assigned, no prefab is loaded and that object is used as is.
        // Either way it must carry a RankingView component.
        if (TopParent == null)
        {
            TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuRanking")) as GameObject;
            // menuRootObject must be assigned for this to work. Zero position and unit scale are
            // applied after parenting, so the panel sits at the menu root's origin.
            TopParent.transform.parent = menuRootObject.transform;
            TopParent.transform.localPosition = new Vector3(0, 0, 0);
            TopParent.transform.localScale = new Vector3(1, 1, 1);
            TopParent.SetActive(true);
        }

        _RankingView = TopParent.GetComponent<RankingView>();

        FirstLoading = true;
    }

    public override void UIOff()
    {
        // With the flag cleared, the next SelectMyLeague sends a fresh user ranking request
        // instead of reusing the view's data.
        TownMaster.Instance.bRankingViewOpen = false;

        if (_RankingView != null)
        {
            _RankingView._UserRankingUserInfoList.elementVector.Clear();
            // Emptying the total list makes SelectTopUserRanking request it again after the screen
            // is reopened.
            _RankingView._TotalRankingUserInfoList.elementVector.Clear();
        }



        UIState(false);
        IsViewing = false;
        SetCameraActive(false);
        OffBaseMenu(true);
    }

    protected override GameObject GetUICamera()
    {
        if (ViewCamera == null)
            return null;
        return ViewCamera.gameObject;
    }


    public override void UIOn()
    {
        // Loading comes first because UIState and InitView both act on TopParent and _RankingView.
        InitFirstLoading();

        UIState(true);

        BaseInitUSerDataSetting();

        SetBaseMenuBuildingName(TableManager.GetETCString(350002019, eRegionCode.NONE));

        OnBaseMenu(true);

        SetCameraActive(true);
        InitView();
        IsViewing = true;

    }

    public void InitView()
    {
        SelectMyLeague();
    }

    void UIState(bool IsOn)
    {
        if (TopParent != null)
        {
            TopParent.SetActive(IsOn);
        }
    }

    public void SelectMyLeague()
    {
        // The flag is set right after the request is started, not when the reply arrives. A second
        // call before the reply therefore takes the else branch and works with whatever data the
        // view already holds.
        if (!TownMaster.Instance.bRankingViewOpen)
        {
            IsViewing = true;
            SetCameraActive(true);
            ReqUserRanking();

            TownMaster.Instance.bRankingViewOpen = true;
        }
        else
        {
            // The data is already loaded, so category 0 is shown again and reward info is rebuilt
            // from the cached league grade without a network call.
            _RankingView.ForceSelectCategory(0);
            _RankingView.SettingRewardInfo(_RankingView._UserRankingUserInfo.m_nLeagueGrade);
        }
    }

    public void SelectTopUserRanking()
    {
        // Only an empty list triggers a request; a filled list is reused until UIOff clears it.
        if (_RankingView._TotalRankingUserInfoList.elementVector.Count <= 0)
            ReqTotalRanking();
    }

    public void SelectGuildRanking()
    {
    }

    public void ShowPromotionUI(int grade)
    {
        // Players whose guild join state is not joined get no window and return silently. The
        // second argument to SettingGradeInfo is 1 here, 2 for demotion and 0 for entry.
        if (GuildManager.Instance.GetMyGuildJoinState() != WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
            return;

        _LeagueGradeWindowView.SettingGradeInfo(grade, 1);
        _LeagueGradeWindowView.OpenLeagueGradeWindow();
    }

    public void ShowDegradationUI(int grade)
    {
        if (GuildManager.Instance.GetMyGuildJoinState() != WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
            return;

        _LeagueGradeWindowView.SettingGradeInfo(grade, 2);
        _LeagueGradeWindowView.OpenLeagueGradeWindow();
    }



    public void ShowEntryUI(int grade)
    {
        if (GuildManager.Instance.GetMyGuildJoinState() != WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
            return;

        _LeagueGradeWindowView.SettingGradeInfo(grade, 0);
        _LeagueGradeWindowView.OpenLeagueGradeWindow();
    }

    public void CheckRankingChangeNewObject()
    {


    }




    /// <summary>
    /// Builds send, receive and error callbacks and gives them to AsyncSocket.AsyncProcess. The
    /// send callback creates the request and passes it on together with the callback it was given.
    /// The receive callback picks a branch by comparing repository_id with fixed type names.
    /// </summary>
    public void ReqUserRanking()
    {
        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process recv_proc = null;
        AsyncSocketBase.Error_Process error_proc = null;

        send_proc = (Send_Protocol_Proccess) =>
        {
            WD_ProtocolCommunity.CGS_USER_RANKING_LIST_REQ Proto = WD_ProtocolCommunity.CGS_USER_RANKING_LIST_REQ.CreateInstance();

            AsyncSocket.Instance.Send(Proto, Send_Protocol_Proccess);
        };

        recv_proc = (object protocol) =>
        {
            Protocol recv_protocol = (Protocol)protocol; //object -> Protocol로 형변환
                                                         //repository_class_id를 받아서 -> protocol class_id와 일치시켜준다
            if (recv_protocol.repository_id() == "WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK")
            {
                WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK Proto = recv_protocol as WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK;

                // The reward remaining time is stored together with the current
                // realtimeSinceStartup, which records when that value was received.
                UserDataManager.Instance.RankingRemainTime = Proto.m_dwNextRewardRemainTime;
                GlobalData.Instance.RankingStartTime = Time.realtimeSinceStartup;

                _RankingView._UserRankingUserInfo = Proto.m_UserRanking;
                _RankingView._UserRankingUserInfoList = Proto.m_RankingList;
                _RankingView.ForceSelectCategory(0);

                // A server grade of 0 skips every window. Example: stored 0 and server 3 gives the
                // entry window for 3; stored 2 and server 3 gives promotion; stored 4 and server 3
                // gives demotion; stored 3 and server 3 opens nothing. Before each window, the
                // stored grade is copied into the previous-grade field.
                if (Proto.m_UserRanking.m_nLeagueGrade != 0)
                {
                    if (GlobalData.Instance.m_PlayerPrefs_MyLeagueGrade == 0)
                    {
                        if (GlobalData.Instance.m_PlayerPrefs_MyLeagueGrade != Proto.m_UserRanking.m_nLeagueGrade)
                        {
                            GlobalData.Instance.m_PlayerPrefs_PreviousLeagueGrade = GlobalData.Instance.m_PlayerPrefs_MyLeagueGrade;
                            ShowEntryUI(Proto.m_UserRanking.m_nLeagueGrade);
                        }

                    }
                    else
                    {

                        if (GlobalData.Instance.m_PlayerPrefs_MyLeagueGrade < Proto.m_UserRanking.m_nLeagueGrade)
                        {
                            GlobalData.Instance.m_PlayerPrefs_PreviousLeagueGrade = GlobalData.Instance.m_PlayerPrefs_MyLeagueGrade;
                            ShowPromotionUI(Proto.m_UserRanking.m_nLeagueGrade);
                        }
                        else if (GlobalData.Instance.m_PlayerPrefs_MyLeagueGrade > Proto.m_UserRanking.m_nLeagueGrade)
                        {
                            GlobalData.Instance.m_PlayerPrefs_PreviousLeagueGrade = GlobalData.Instance.m_PlayerPrefs_MyLeagueGrade;
                            ShowDegradationUI(Proto.m_UserRanking.m_nLeagueGrade);
                        }
                    }
                }

                // After the league list is filled, the change flag is cleared and category 0 is
                // selected again, with reward info taken from the grade that just arrived.
                _RankingView.SettingMyLeagueList();
                GlobalData.Instance.IsMyLeagueGradeChange = false;
                CheckRankingChangeNewObject();

                IsViewing = true;
                SetCameraActive(true);
                _RankingView.ForceSelectCategory(0);
                _RankingView.SettingRewardInfo(_RankingView._UserRankingUserInfo.m_nLeagueGrade);

            }

            if (recv_protocol.repository_id() == "WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK")
            {
                WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK Proto = recv_protocol as WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK;
                // Category 0 is selected even on failure, and the error code goes to the town
                // warning handler only when a TownMaster instance exists.
                _RankingView.ForceSelectCategory(0);
                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownWarnning(Proto.m_wErrorCode, "WD_ProtocolCommunity");
                }
            }
        };

        // Socket errors are ignored, so a failed request leaves the view as it was.
        error_proc = (error) =>
        {
        };
        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    /// <summary>
    /// Uses the same callback pattern as ReqUserRanking. An ACK replaces the total ranking entry
    /// and list, then rebuilds the top-user list. A NAK only reports the error code and leaves the
    /// view untouched.
    /// </summary>
    public void ReqTotalRanking()
    {
        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process recv_proc = null;
        AsyncSocketBase.Error_Process error_proc = null;

        send_proc = (Send_Protocol_Proccess) =>
        {
            WD_ProtocolCommunity.CGS_TOTAL_RANKING_LIST_REQ Proto = WD_ProtocolCommunity.CGS_TOTAL_RANKING_LIST_REQ.CreateInstance();

            AsyncSocket.Instance.Send(Proto, Send_Protocol_Proccess);
        };

        recv_proc = (object protocol) =>
        {
            Protocol recv_protocol = (Protocol)protocol; //object -> Protocol로 형변환
                                                         //repository_class_id를 받아서 -> protocol class_id와 일치시켜준다
            if (recv_protocol.repository_id() == "WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK")
            {
                WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK Proto = recv_protocol as WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK;

                _RankingView._TotalRankingUserInfo = Proto.m_UserRanking;
                _RankingView._TotalRankingUserInfoList = Proto.m_RankingList;
                _RankingView.SettingtopUserList();
            }

            if (recv_protocol.repository_id() == "WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK")
            {
                WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK Proto = recv_protocol as WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK;
                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownWarnning(Proto.m_wErrorCode, "WD_ProtocolCommunity");
                }
            }
        };

        error_proc = (error) =>
        {
        };
        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }


}
