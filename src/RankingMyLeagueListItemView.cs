/*
 * Fills one row of a league ranking list from a TotalRankingUserInfo and handles the row's visit
 * and add-friend buttons. SettingView stores the info, turns admiral-level grades into a
 * rank-based admiral grade, and sets the class sprites, labels and guild emblem. It also hides
 * buttons that do not apply to friends or to the player's own row. VisitUser sends a request
 * through ReqVisitUser; on success, the visited user's data goes into UserDataManager and the
 * FriendTown level loads. AddFriend checks the pending request count against a table limit, then
 * hands the row to RankingPopupView, which sends the friend request.
 */
using System;
using UnityEngine;
using ReaL;
using WD_ProtocolCommunity;

public class RankingMyLeagueListItemView : MonoBehaviour {
    public WD_Struct.TotalRankingUserInfo _TotalRankingUserInfo;

    public UILabel Label_LV;
    public UISprite Spr_Background;
    public UISprite Spr_Class1;
    public UISprite Spr_Class2;
    public UISprite Spr_Class3;
    public UILabel Label_Rank;
    public UISprite Spr_Rank;
    public UILabel Label_UserName;
    public UILabel Label_BP;
    public UILabel Label_GuildName;
    public UILabel Label_AttSuccess;
    public UILabel Label_DefSuccess;

    public UIButtonMessage Msg_UserVisit;
    public UIButtonMessage Msg_RequestFriend;
    public RankingView _RankingView;
    public RankingPopupView _RankingPopupView;
    public UISprite Spr_Emblem_BG;
    public UISprite Spr_Emblem_Mark;
    public UISprite Spr_Emblem_Frame;
    public UISprite Spr_Emblem_Nation;

    public Color MyListColor;

    /// <summary>
    /// Set when a visit request is sent and cleared by the ACK, the NAK or a socket error. While it
    /// is true, ReqVisitUser ignores further calls.
    /// </summary>
    bool IsServerRequest = false;

    /// <summary>
    /// Clears the request flag once, when Unity starts this component.
    /// </summary>
    void Start() {
        IsServerRequest = false;
    }

    /// <summary>
    /// A positive league grade shows class and class-name sprites taken from the league table. A
    /// grade of zero or less shows the GuildMark00 sprite and hides the other two class sprites.
    /// </summary>
    public void SettingView(WD_Struct.TotalRankingUserInfo Info) {
        _TotalRankingUserInfo = Info;

        if (Label_LV != null)
            Label_LV.text = Info.m_nLevel.ToString();

        if (Info.m_nLeagueGrade > 0)
        {
            // Grades at or above ADMIRAL3 are replaced on Info by an admiral grade based on
            // ranking: 1 gives ALPHA, 2 BRAVO, 3 CHARLIE, 4 to 10 DELTA, and 11 to 100 ECHO. For
            // example, rank 7 becomes DELTA, while rank 150 keeps its original grade.
            if (Info.m_nLeagueGrade >= (int)WD_Define.LEAGUE_CLASS_TYPE.eLEAGUE_CLASS_ADMIRAL3)
            {
                if (Info.m_nRanking == 1)
                {
                    Info.m_nLeagueGrade = (int)WD_Define.LEAGUE_ADMIRAL_TYPE.eLEAGUE_ADMIRAL_ALPHA;
                }
                else if (Info.m_nRanking == 2)
                {
                    Info.m_nLeagueGrade = (int)WD_Define.LEAGUE_ADMIRAL_TYPE.eLEAGUE_ADMIRAL_BRAVO;
                }
                else if (Info.m_nRanking == 3)
                {
                    Info.m_nLeagueGrade = (int)WD_Define.LEAGUE_ADMIRAL_TYPE.eLEAGUE_ADMIRAL_CHARLIE;
                }
                else if (Info.m_nRanking >= 4 && Info.m_nRanking <= 10)
                {
                    Info.m_nLeagueGrade = (int)WD_Define.LEAGUE_ADMIRAL_TYPE.eLEAGUE_ADMIRAL_DELTA;
                }
                else if (Info.m_nRanking >= 11 && Info.m_nRanking <= 100)
                {
                    Info.m_nLeagueGrade = (int)WD_Define.LEAGUE_ADMIRAL_TYPE.eLEAGUE_ADMIRAL_ECHO;
                }
            }

            // The map is keyed by Int16, so the grade is cast before the lookup. If the grade is
            // not a key, nothing in this block runs, and the row's labels and sprites keep their
            // previous values.
            if (TBL.WD_SingleRanking.SingleRankingInfo.map.ContainsKey((Int16)Info.m_nLeagueGrade) == true)
            {
                // These sprites are re-enabled explicitly so they show even if an earlier call for
                // a row with no grade disabled them.
                Spr_Class2.enabled = true;
                Spr_Class3.enabled = true;

                TownMaster.Instance.SetSingleRankClassImage(ref Spr_Class1, ref Spr_Class2, Info.m_nLeagueGrade);
                TownMaster.Instance.SetSingleRankClassNameImage(ref Spr_Class3, Info.m_nLeagueGrade);

                Label_Rank.text = Info.m_nRanking.ToString();
                // The [FEDB00] and [-] pair is an NGUI colour tag, so only the level prefix is
                // tinted.
                Label_UserName.text = "[FEDB00]Lv." + Info.m_nLevel.ToString() + "[-] " + Info.m_szUserNick;
                Label_BP.text = Info.m_nBattlePoint.ToString();

                // An empty guild name hides all four emblem sprites and clears the guild label.
                // Each emblem sprite is optional and is skipped when unassigned.
                if (Info.m_szGuildName == string.Empty)
                {
                    if (Spr_Emblem_BG != null)
                    {
                        Spr_Emblem_BG.gameObject.SetActive(false);
                    }
                    if (Spr_Emblem_Mark != null)
                    {
                        Spr_Emblem_Mark.gameObject.SetActive(false);
                    }
                    if (Spr_Emblem_Frame != null)
                    {
                        Spr_Emblem_Frame.gameObject.SetActive(false);
                    }
                    if (Spr_Emblem_Nation != null)
                    {
                        Spr_Emblem_Nation.gameObject.SetActive(false);
                    }

                    Label_GuildName.text = string.Empty;
                }
                else
                {
                    Label_GuildName.text = Info.m_szGuildName;

                    if (Spr_Emblem_BG != null)
                    {
                        Spr_Emblem_BG.gameObject.SetActive(true);
                    }
                    if (Spr_Emblem_Mark != null)
                    {
                        Spr_Emblem_Mark.gameObject.SetActive(true);
                    }
                    if (Spr_Emblem_Frame != null)
                    {
                        Spr_Emblem_Frame.gameObject.SetActive(true);
                    }
                    if (Spr_Emblem_Nation != null)
                    {
                        Spr_Emblem_Nation.gameObject.SetActive(true);
                    }

                    // Emblem values below 10000000 are overwritten on Info with the fixed value
                    // 16843008 before the emblem sprites are set.
                    if (Info.m_nGuildEmblem < 10000000)
                        Info.m_nGuildEmblem = 16843008;

                    TownMaster.Instance.SetGuildEmblemImage(
                        ref Spr_Emblem_BG,
                        ref Spr_Emblem_Mark,
                        ref Spr_Emblem_Frame,
                        ref Spr_Emblem_Nation,
                        Info.m_nGuildEmblem
                        );
                }

                Label_AttSuccess.text = Info.m_nWinCount.ToString();
                Label_DefSuccess.text = Info.m_nDefenceCount.ToString();
            }
        }
        else
        {
            // With no league grade, the labels and guild handling match the graded branch; only
            // the class sprites differ.
            Spr_Class1.spriteName = "GuildMark00";
            Spr_Class2.enabled = false;
            Spr_Class3.enabled = false;

            Label_Rank.text = Info.m_nRanking.ToString();
            Label_UserName.text = "[FEDB00]Lv." + Info.m_nLevel.ToString() + "[-] " + Info.m_szUserNick;
            Label_BP.text = Info.m_nBattlePoint.ToString();

            if (Info.m_szGuildName == string.Empty)
            {
                if (Spr_Emblem_BG != null)
                {
                    Spr_Emblem_BG.gameObject.SetActive(false);
                }
                if (Spr_Emblem_Mark != null)
                {
                    Spr_Emblem_Mark.gameObject.SetActive(false);
                }
                if (Spr_Emblem_Frame != null)
                {
                    Spr_Emblem_Frame.gameObject.SetActive(false);
                }
                if (Spr_Emblem_Nation != null)
                {
                    Spr_Emblem_Nation.gameObject.SetActive(false);
                }

                Label_GuildName.text = string.Empty;
            }
            else
            {
                Label_GuildName.text = Info.m_szGuildName;

                if (Spr_Emblem_BG != null)
                {
                    Spr_Emblem_BG.gameObject.SetActive(true);
                }
                if (Spr_Emblem_Mark != null)
                {
                    Spr_Emblem_Mark.gameObject.SetActive(true);
                }
                if (Spr_Emblem_Frame != null)
                {
                    Spr_Emblem_Frame.gameObject.SetActive(true);
                }
                if (Spr_Emblem_Nation != null)
                {
                    Spr_Emblem_Nation.gameObject.SetActive(true);
                }

                // Same emblem fallback as in the graded branch.
                if (Info.m_nGuildEmblem < 10000000)
                    Info.m_nGuildEmblem = 16843008;

                TownMaster.Instance.SetGuildEmblemImage(
                    ref Spr_Emblem_BG,
                    ref Spr_Emblem_Mark,
                    ref Spr_Emblem_Frame,
                    ref Spr_Emblem_Nation,
                    Info.m_nGuildEmblem
                    );
            }

            Label_AttSuccess.text = Info.m_nWinCount.ToString();
            Label_DefSuccess.text = Info.m_nDefenceCount.ToString();
        }

        // The add-friend button shows only when the nickname has no entry in the user's friend
        // info.
        if (UserDataManager.Instance.GetFriendInfo(Info.m_szUserNick) != null)
            Msg_RequestFriend.gameObject.SetActive(false);
        else
            Msg_RequestFriend.gameObject.SetActive(true);

        // This runs after the friend check, so the player's own row ends with both buttons hidden
        // whatever that check decided.
        if (Info.m_szUserNick == UserDataManager.Instance.GetMyNick())
        {
            Spr_Background.color = MyListColor;
            Msg_UserVisit.gameObject.SetActive(false);
            Msg_RequestFriend.gameObject.SetActive(false);
        }

        // Ranks 1 to 3 get their own icons; every other value, including 0, uses IconRank03.
        if (Info.m_nRanking == 1)
            Spr_Rank.spriteName = "IconRank00";
        else if (Info.m_nRanking == 2)
            Spr_Rank.spriteName = "IconRank01";
        else if (Info.m_nRanking == 3)
            Spr_Rank.spriteName = "IconRank02";
        else
            Spr_Rank.spriteName = "IconRank03";
    }

    /// <summary>
    /// Does nothing until SettingView has stored a row, then passes that row's identity and DB
    /// index to ReqVisitUser.
    /// </summary>
    public void VisitUser()
    {
        if (_TotalRankingUserInfo != null)
        {
            ReqVisitUser(UserDataManager.Instance.GetUserDBKey(), _TotalRankingUserInfo.m_szUserNick, _TotalRankingUserInfo.m_nIdentity, _TotalRankingUserInfo.m_byDBIndex);
        }
    }

    /// <summary>
    /// Counts friend list entries in the FRIEND_REQUESTER state. When the count reaches the
    /// GT_FRIEND_REQUEST table value, a notice is shown and no popup opens. For example, with a
    /// limit of 20, twenty requester entries block the request.
    /// </summary>
    public void AddFriend()
    {
        if (_TotalRankingUserInfo != null)
        {
            int FriendRequestCount = 0;
            foreach (WD_Struct.FriendInfo FriendInfo in UserDataManager.Instance.MyFriendList.elementVector)
            {
                if (FriendInfo.m_eState == WD_Define.FRIEND_STATE.FRIEND_REQUESTER)
                    FriendRequestCount++;
            }

            if (FriendRequestCount >= TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_FRIEND_REQUEST).GlobalTypeValue)
            {
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001273));
                return;
            }

            // The friend button's GameObject is passed along so RankingPopupView can hide it once
            // the server accepts the request.
            _RankingPopupView.OpenAddFriendPopup(_TotalRankingUserInfo, Msg_RequestFriend.gameObject);
        }
    }

    /// <summary>
    /// Builds the three callbacks that AsyncSocket.AsyncProcess takes: a sender, a reply handler
    /// and an error handler. The in-flight flag is set inside the sender, right before the request
    /// goes out.
    /// </summary>
    public void ReqVisitUser(long UserDBKey, string NickName, long FriendSeq, byte byServerSeq)
    {
        if (IsServerRequest)
            return;

        AsyncSocketBase.Send_Process AsyncSend = delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                if (Debug.isDebugBuild)
                    Debug.LogWarning("CCS_VISIT_USER_REQ");

                CCS_VISIT_USER_REQ proto = CCS_VISIT_USER_REQ.CreateInstance();

                proto.m_nVisiterIdentity = (int)FriendSeq;
                proto.m_byDBIndex = byServerSeq;

                IsServerRequest = true;

                AsyncSocket.Instance.Send(proto, recv_proc);
            };

        AsyncSocketBase.Recv_Process AsyncRecv = delegate(System.Object protocol)
            {
                ReaL.Protocol recv_protocol = (ReaL.Protocol)protocol;

                // Replies are matched by their repository id string, and both the ACK and the NAK
                // clear the in-flight flag.
                if (recv_protocol.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_ACK")
                {
                    CSC_VISIT_USER_ACK recv_proto = (CSC_VISIT_USER_ACK)recv_protocol as CSC_VISIT_USER_ACK;

                    if (Debug.isDebugBuild)
                        Debug.LogWarning("CSC_VISIT_USER_ACK");

                    IsServerRequest = false;
                    // The visited user's nickname, sequence, server, level, battle point, heroes,
                    // buildings and friend state are all written to VisitUser before LoadLevel
                    // runs.
                    UserDataManager.Instance.VisitUser.VisitUserNickName = NickName;
                    UserDataManager.Instance.VisitUser.VisitUserSeq = FriendSeq;
                    UserDataManager.Instance.VisitUser.VisitServerSeq = byServerSeq;
                    UserDataManager.Instance.VisitUser.VisitUserLevel = recv_proto.m_wLevel;
                    UserDataManager.Instance.VisitUser.VisitUserBattlePoint = recv_proto.m_nBattlePoint;
                    UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo = recv_proto.m_kLeaderHeroInfo;
                    UserDataManager.Instance.VisitUser.VisitUserHeroList = recv_proto.m_VisitHeroList;
                    UserDataManager.Instance.VisitUser.VisitUserBuildingList = recv_proto.m_VisitBuildingList;
                    UserDataManager.Instance.VisitUser.VisitUserFriendState = UserDataManager.Instance.FindStateToFriendDBKey(FriendSeq);
                    LevelLoadManager.LoadLevel("FriendTown");
                }
                else if (recv_protocol.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_NAK")
                {
                    CSC_VISIT_USER_NAK recv_proto = (CSC_VISIT_USER_NAK)recv_protocol as CSC_VISIT_USER_NAK;
                    if (Debug.isDebugBuild)
                        Debug.LogWarning("CSC_VISIT_USER_NAK : " + recv_proto.m_wErrorCode);

                    IsServerRequest = false;

                    // Error codes go to TownMaster's handler only when a TownMaster instance
                    // exists.
                    if (TownMaster.Instance != null)
                    {
                        TownMaster.Instance.DetectTownError(recv_proto.m_wErrorCode, "WD_ProtocolCommunity");
                    }
                }
            };

        // A socket error clears the flag so the row can send again.
        AsyncSocketBase.Error_Process AsyncError = delegate(System.Exception error)
            {
                IsServerRequest = false;
            };

        AsyncSocket.Instance.AsyncProcess(AsyncSend, AsyncRecv, AsyncError);
    }
}
