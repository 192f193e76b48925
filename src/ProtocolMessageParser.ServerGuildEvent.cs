/*
 * Reacts to guild event broadcasts from the guild socket. Join, register, leave, kick and chat
 * events first raise the new-message markers on the chat UI. Each then builds a GuildChatData line
 * for the guild chat, and join and chat lines are also stored in GuildManager's chat history.
 * Leave and kick find the member's nickname in the local roster by identity and remove them from
 * the member view, while join adds them in a way that depends on the local player's grade. Support
 * write and reply events update or create entries in GuildManager's message list, and battle start
 * and end are passed on to GuildManager.
 */
using System;
using GameBaseNet;
using UnityEngine;
using PACKETSENDER = ReaL.Send;

/// <summary>
/// 길드 이벤트(GuildEvent)에 관한 서버로부터 받은 프로토콜을 파싱하는 클래스입니다.
/// </summary>
public class WD_ProtocolServerGuildEventParser : ProtocolServerGuildEvent_Parser<GuildSocket>
{
    #region Static Fucntions.

    #endregion

    /// <summary>
    /// Join broadcast: marks unread guild messages, logs a join line under the new member's
    /// nickname, and refreshes the guild board and member list.
    /// </summary>
    public override void ParseGESC_USER_GUILD_ACCEPT_BRC(WD_ProtocolGuildEvent.GESC_USER_GUILD_ACCEPT_BRC protocol, GuildSocket arg)
    {
        //==============================
        // [추가 1.0.8] 길드 채팅창의 새로운 메세지 유무 표시 패치 -1

        // 만약 현재 채팅 중인 창이
        if (ChatController.Instance != null)
        {
            // 만약 현재 마을 메인 채팅 창인 경우
            // [수정]
            // 길드 채팅창이 아닌 경우에만 표시하도록 한다. <- 길드 채팅창에서는 굳이 알림을 빨갛게 표시해줄 필요가 없다.
            if(ChatController.Instance.ChatState == ChatController.CHATSTATE.CT_MAINCHAT)
            {
                // In the main chat state only the current-channel notice is lit, and only when the
                // guild channel is not the one being viewed; the chat icon notice is left as it
                // is.
                if (!ChatController.Instance.IsGuildChat)
                {
                    ChatController.Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(true);
					// The unread flag on GuildManager is set together with the visible notice; if
					// GuildManager is missing, only the flag is skipped.
					if (GuildManager.Instance != null)
						GuildManager.Instance.IsNewGuildMsg = true;
                }
            }
            // 만약 그 외의 창인 경우
            else
            {
                // In any other chat state the chat icon notice is always lit, while the channel
                // notice and IsNewGuildMsg still follow the same guild-channel rule as in the main
                // chat branch.
                ChatController.Instance._ChatSystemUI.Obj_ChatIconNewNotice.SetActive(true);
                if (!ChatController.Instance.IsGuildChat)
                {
                    ChatController.Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(true);
					if (GuildManager.Instance != null)
						GuildManager.Instance.IsNewGuildMsg = true;
                }
            }
        }
        //==============================

        GuildChatData guildChatData = new GuildChatData();
        // Only the type, nickname and write time are set for a join line; Msg is left unset.
        guildChatData.MsgType = WD_Define.GUILD_MESSAGE_TYPE.GMT_JOIN_MESSAGE;
        guildChatData.UserNickName = protocol.m_szUserNick;
        // WriteTime is the local clock at the moment of receipt, formatted by the current culture,
        // not a time sent by the server.
        guildChatData.WriteTime = DateTime.Now.ToString();
        // The join line is kept in GuildManager's history, so it is stored whether or not a chat
        // controller shows it now.
        GuildManager.Instance.List_GuildChatData.Add(guildChatData);
        if (ChatController.Instance != null)
            ChatController.Instance.AddGuildChatList(guildChatData);

        // The board and member list are refreshed only while the whole TownMaster → guild view →
        // my-menu view chain exists.
        if (TownMaster.Instance != null && TownMaster.Instance._GuildViewController != null && TownMaster.Instance._GuildViewController._Guild_MyMenuView != null)
        {
            TownMaster.Instance._GuildViewController._Guild_MyMenuView.SettingGuildBoard();
            //==================================================
            // 길드원 관련 정보 갱신 부분을 추가합니다.
            switch (GuildManager.Instance.GetMyGuilderGrade())
            {
                // Master and elder both call GuildMemberAddUpdate with just the nickname, while a
                // plain guilder calls GuildMemberAdd with level, DB index and accept identity; any
                // other grade updates nothing beyond the board.
                case WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER:    // 길드장
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView.GuildMemberAddUpdate(protocol.m_szUserNick);
                    break;

                case WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER:     // 길드 부 길드장(서브)
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView.GuildMemberAddUpdate(protocol.m_szUserNick);
                    break;

                case WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER:   // 일반 길드원
                    TownMaster.Instance._GuildViewController._Guild_MyMenuView.GuildMemberAdd(protocol.m_szUserNick, protocol.m_nLevel, protocol.m_byDBIndex, protocol.m_nAcceptIdentity);
                    break;
            }
            //==================================================
        }
    }

    /// <summary>
    /// Register broadcast: after the same notice step as the join handler, it builds a
    /// GMT_REGISTER_MESSAGE line for the nickname.
    /// </summary>
    public override void ParseGESC_USER_REGISTER_BRC(WD_ProtocolGuildEvent.GESC_USER_REGISTER_BRC protocol, GuildSocket arg)
    {
        //==============================
        // [추가 1.0.8] 길드 채팅창의 새로운 메세지 유무 표시 패치 -2

        // 만약 현재 채팅 중인 창이
        if (ChatController.Instance != null)
        {
            // 만약 현재 마을 메인 채팅 창인 경우
            // [수정]
            // 길드 채팅창이 아닌 경우에만 표시하도록 한다. <- 길드 채팅창에서는 굳이 알림을 빨갛게 표시해줄 필요가 없다.
            if(ChatController.Instance.ChatState == ChatController.CHATSTATE.CT_MAINCHAT)
            {
                if (!ChatController.Instance.IsGuildChat)
                {
                    ChatController.Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(true);
					if (GuildManager.Instance != null)
						GuildManager.Instance.IsNewGuildMsg = true;
                }
            }
            // 만약 그 외의 창인 경우
            else
            {
                ChatController.Instance._ChatSystemUI.Obj_ChatIconNewNotice.SetActive(true);
                if (!ChatController.Instance.IsGuildChat)
                {
                    ChatController.Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(true);
					if (GuildManager.Instance != null)
						GuildManager.Instance.IsNewGuildMsg = true;
                }
            }
        }
        //==============================

        GuildChatData guildChatData = new GuildChatData();
        guildChatData.MsgType = WD_Define.GUILD_MESSAGE_TYPE.GMT_REGISTER_MESSAGE;
        guildChatData.UserNickName = protocol.m_szUserNick;
        guildChatData.WriteTime = DateTime.Now.ToString();

        // Unlike the join and chat lines, the register line is not added to
        // GuildManager.List_GuildChatData; it only reaches AddGuildChatList, so nothing keeps it
        // if no chat controller exists.
        if (ChatController.Instance != null)
            ChatController.Instance.AddGuildChatList(guildChatData);
    }

    /// <summary>
    /// Leave broadcast: the packet carries only the leaving member's identity, so the nickname has
    /// to be looked up in the local roster.
    /// </summary>
    public override void ParseGESC_USER_GUILD_OUT_BRC(WD_ProtocolGuildEvent.GESC_USER_GUILD_OUT_BRC protocol, GuildSocket arg)
    {
        //==============================
        // [추가 1.0.8] 길드 채팅창의 새로운 메세지 유무 표시 패치 -3

        // 만약 현재 채팅 중인 창이
        if (ChatController.Instance != null)
        {
            // 만약 현재 마을 메인 채팅 창인 경우
            // [수정]
            // 길드 채팅창이 아닌 경우에만 표시하도록 한다. <- 길드 채팅창에서는 굳이 알림을 빨갛게 표시해줄 필요가 없다.
            if(ChatController.Instance.ChatState == ChatController.CHATSTATE.CT_MAINCHAT)
            {
                if (!ChatController.Instance.IsGuildChat)
                {
                    ChatController.Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(true);
					if (GuildManager.Instance != null)
						GuildManager.Instance.IsNewGuildMsg = true;
                }
            }
            // 만약 그 외의 창인 경우
            else
            {
                ChatController.Instance._ChatSystemUI.Obj_ChatIconNewNotice.SetActive(true);
                if (!ChatController.Instance.IsGuildChat)
                {
                    ChatController.Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(true);
					if (GuildManager.Instance != null)
						GuildManager.Instance.IsNewGuildMsg = true;
                }
            }
        }
        //==============================

        string guildMemberName = "Member";
        // The nickname falls back to the literal "Member" when GuildManager is missing or no
        // roster entry matches; in that case no member is removed from the view.
        if (GuildManager.Instance != null)
        {
            // The loop does not stop at the first match, so if identities repeat, the last
            // nickname wins and RemoveGuildMember runs once for each match.
            for (int i = 0; i < GuildManager.Instance.MyGuildUserList.elementVector.Count; i++)
            {
                if (protocol.m_nOutIdentity == GuildManager.Instance.MyGuildUserList.elementVector[i].m_nIdentity)
                {
                    //==================================================
                    // 길드원 관련 정보 갱신 부분을 추가합니다.
                    guildMemberName = GuildManager.Instance.MyGuildUserList.elementVector[i].m_szUserNick;

                    // Only the member view is updated here; the MyGuildUserList roster entry
                    // itself is not removed.
                    if (TownMaster.Instance != null && TownMaster.Instance._GuildViewController != null && TownMaster.Instance._GuildViewController._Guild_MyMenuView != null)
                        TownMaster.Instance._GuildViewController._Guild_MyMenuView.RemoveGuildMember(guildMemberName);
                    //==================================================
                }
            }
        }

        GuildChatData guildChatData = new GuildChatData();
        // Leave lines use GMT_OUT_MESSAGE and, like register lines, are only passed to the chat
        // controller and not stored in GuildManager's history.
        guildChatData.MsgType = WD_Define.GUILD_MESSAGE_TYPE.GMT_OUT_MESSAGE;
        guildChatData.UserNickName = guildMemberName;
        guildChatData.WriteTime = DateTime.Now.ToString();

        if (ChatController.Instance != null)
            ChatController.Instance.AddGuildChatList(guildChatData);

        // The board is refreshed after the chat line is added, whether or not a roster match was
        // found.
        if (TownMaster.Instance != null && TownMaster.Instance._GuildViewController != null && TownMaster.Instance._GuildViewController._Guild_MyMenuView != null)
            TownMaster.Instance._GuildViewController._Guild_MyMenuView.SettingGuildBoard();
    }

    /// <summary>
    /// Kick broadcast: mirrors the leave handler but matches on m_nKickIdentity.
    /// </summary>
    public override void ParseGESC_USER_GUILD_KICK_BRC(WD_ProtocolGuildEvent.GESC_USER_GUILD_KICK_BRC protocol, GuildSocket arg)
    {
        //==============================
        // [추가 1.0.8] 길드 채팅창의 새로운 메세지 유무 표시 패치 -4

        // 만약 현재 채팅 중인 창이
        if (ChatController.Instance != null)
        {
            // 만약 현재 마을 메인 채팅 창인 경우
            // [수정]
            // 길드 채팅창이 아닌 경우에만 표시하도록 한다. <- 길드 채팅창에서는 굳이 알림을 빨갛게 표시해줄 필요가 없다.
            if(ChatController.Instance.ChatState == ChatController.CHATSTATE.CT_MAINCHAT)
            {
                if (!ChatController.Instance.IsGuildChat)
                {
                    ChatController.Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(true);
					if (GuildManager.Instance != null)
						GuildManager.Instance.IsNewGuildMsg = true;
                }
            }
            // 만약 그 외의 창인 경우
            else
            {
                ChatController.Instance._ChatSystemUI.Obj_ChatIconNewNotice.SetActive(true);
                if (!ChatController.Instance.IsGuildChat)
                {
                    ChatController.Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(true);
					if (GuildManager.Instance != null)
						GuildManager.Instance.IsNewGuildMsg = true;
                }
            }
        }
        //==============================

        string guildMemberName = "Member";
        if (GuildManager.Instance != null)
        {
            for (int i = 0; i < GuildManager.Instance.MyGuildUserList.elementVector.Count; i++)
            {
                // The matched member is removed from the view by nickname, the same way as on
                // leave.
                if (protocol.m_nKickIdentity == GuildManager.Instance.MyGuildUserList.elementVector[i].m_nIdentity)
                {
                    //==================================================
                    // 길드원 관련 정보 갱신 부분을 추가합니다.
                    guildMemberName = GuildManager.Instance.MyGuildUserList.elementVector[i].m_szUserNick;

                    if (TownMaster.Instance != null && TownMaster.Instance._GuildViewController != null && TownMaster.Instance._GuildViewController._Guild_MyMenuView != null)
                        TownMaster.Instance._GuildViewController._Guild_MyMenuView.RemoveGuildMember(guildMemberName);
                    //==================================================
                }
            }
        }

        GuildChatData guildChatData = new GuildChatData();
        // A kick produces the same GMT_OUT_MESSAGE line as a voluntary leave, so the two look
        // identical in the guild chat list.
        guildChatData.MsgType = WD_Define.GUILD_MESSAGE_TYPE.GMT_OUT_MESSAGE;
        guildChatData.UserNickName = guildMemberName;
        guildChatData.WriteTime = DateTime.Now.ToString();

        if (ChatController.Instance != null)
            ChatController.Instance.AddGuildChatList(guildChatData);

        if (TownMaster.Instance != null && TownMaster.Instance._GuildViewController != null && TownMaster.Instance._GuildViewController._Guild_MyMenuView != null)
            TownMaster.Instance._GuildViewController._Guild_MyMenuView.SettingGuildBoard();
    }

    /// <summary>
    /// Chat broadcast: after the notice step, the sender's nickname is resolved from the roster and
    /// the message is stored and shown.
    /// </summary>
    public override void ParseGESC_USER_GUILD_CHAT_BRC(WD_ProtocolGuildEvent.GESC_USER_GUILD_CHAT_BRC protocol, GuildSocket arg)
    {
        //==============================
        // [추가 1.0.8] 길드 채팅창의 새로운 메세지 유무 표시 패치 -5

        // 만약 현재 채팅 중인 창이
        if (ChatController.Instance != null)
        {
            // 만약 현재 마을 메인 채팅 창인 경우
            if (ChatController.Instance.ChatState == ChatController.CHATSTATE.CT_MAINCHAT)
            {
                // 길드 채팅창이 아닌 경우에만 표시하도록 한다. <- 길드 채팅창에서는 굳이 알림을 빨갛게 표시해줄 필요가 없다.
                if (!ChatController.Instance.IsGuildChat)
                {
                    ChatController.Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(true);
                    if (GuildManager.Instance != null)
                        GuildManager.Instance.IsNewGuildMsg = true;
                }
            }
            // 만약 그 외의 창인 경우
            else
            {
                ChatController.Instance._ChatSystemUI.Obj_ChatIconNewNotice.SetActive(true);
                if (!ChatController.Instance.IsGuildChat)
                {
                    ChatController.Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(true);
					if (GuildManager.Instance != null)
						GuildManager.Instance.IsNewGuildMsg = true;
                }
            }
        }
        //==============================

        string guildMemberName = UserDataManager.Instance.GetMyNick();
        // The sender name starts as the local player's own nickname and is replaced by the roster
        // nickname whose identity matches m_nChatIdentity; with no match, the message appears
        // under the local player's name.
        if (GuildManager.Instance != null)
        {
            for (int i = 0; i < GuildManager.Instance.MyGuildUserList.elementVector.Count; i++)
            {
                if (protocol.m_nChatIdentity == GuildManager.Instance.MyGuildUserList.elementVector[i].m_nIdentity)
                    guildMemberName = GuildManager.Instance.MyGuildUserList.elementVector[i].m_szUserNick;
            }
        }

        GuildChatData guildChatData = new GuildChatData();
        guildChatData.MsgType = WD_Define.GUILD_MESSAGE_TYPE.GMT_NORMAL_MESSAGE;
        guildChatData.UserNickName = guildMemberName;
        // Normal chat lines take their text from m_szChatMsg in the packet.
        guildChatData.Msg = protocol.m_szChatMsg;
        guildChatData.WriteTime = DateTime.Now.ToString();
        // Like join lines, chat lines are stored in GuildManager's history before being handed to
        // the chat controller.
        GuildManager.Instance.List_GuildChatData.Add(guildChatData);

        if (ChatController.Instance != null)
        {
            ChatController.Instance.AddGuildChatList(guildChatData);
            // AutoScroll_Guild is called only for normal chat messages, not for join, register,
            // leave or kick lines.
            ChatController.Instance.AutoScroll_Guild();
        }
    }
    /// <summary>
    /// Adds a line to the guild history under the player's own nickname, with text looked up from
    /// the ETC string table and type GMT_MAX; it does not touch the chat controller or the
    /// new-message notices.
    /// </summary>
    public void AddGuildChatJoinMsg()
    {
        GuildChatData guildChatData = new GuildChatData();
        guildChatData.MsgType = WD_Define.GUILD_MESSAGE_TYPE.GMT_MAX;
        guildChatData.UserNickName = UserDataManager.Instance.GetMyNick();
        guildChatData.Msg = TableManager.GetETCString(350002953, eRegionCode.NONE);
        guildChatData.WriteTime = DateTime.Now.ToString();
        GuildManager.Instance.List_GuildChatData.Add(guildChatData);
    }

    /// <summary>
    /// Support write broadcast: every entry whose m_nMsgSeq equals the packet's message identity
    /// gets the new current count, and if none matches, a new GuildMsg is appended with the count,
    /// max, author and zero elapsed seconds.
    /// </summary>
    public override void ParseGESC_USER_WRITE_UNIT_BRC(WD_ProtocolGuildEvent.GESC_USER_WRITE_UNIT_BRC protocol, GuildSocket arg)
    {
        // localCheck records whether any existing entry matched, so that only requests not yet in
        // the list are appended.
        bool localCheck = false;
        
        // 서버에서 여러유저가 한명의 유저에게 병력을 지원받을 수 있음으로 병력지원을 받는사람이 다수 이기 때문에
        // 기존 데이터를 리스트를 검색하며 해당 인덱스와 일치하는 리스트를 갱신하고.
        // 없는 리스트는 새로 추가해 준다.

        for (int i = 0; i < GuildManager.Instance.MyGuildMsgList.elementVector.Count; i++)
        {
            if (GuildManager.Instance.MyGuildMsgList.elementVector[i].m_nMsgSeq == protocol.m_nMsgIdentity)
            {
                localCheck = true;
                GuildManager.Instance.MyGuildMsgList.elementVector[i].m_nCurrent = protocol.m_nCurrent;
            }
        }
        if (!localCheck)
        {
            WD_GuildStruct.GuildMsg guildMsg = new WD_GuildStruct.GuildMsg();

            guildMsg.m_nMsgSeq = protocol.m_nMsgIdentity;
            guildMsg.m_nCurrent = protocol.m_nCurrent;
            guildMsg.m_nMax = protocol.m_nMaxCount;
            guildMsg.m_szAuthor = protocol.m_szAuthor;
            guildMsg.m_nElapsedSec = 0;

            // New entries go at the end of MyGuildMsgList.elementVector, after all existing
            // requests.
            GuildManager.Instance.MyGuildMsgList.elementVector.Add(guildMsg);
        }

        // The support list view is redrawn after the list changes, whether an entry was updated or
        // added.
        if (TownMaster.Instance != null && TownMaster.Instance._GuildViewController != null && TownMaster.Instance._GuildViewController._Guild_MyMenuView != null)
            TownMaster.Instance._GuildViewController._Guild_MyMenuView.SettingGuildSurport();
    }

    /// <summary>
    /// Support reply broadcast: only existing entries are updated, so unlike the write handler, an
    /// unknown message identity adds nothing.
    /// </summary>
    public override void ParseGESC_USER_GUILD_REPLY_BRC(WD_ProtocolGuildEvent.GESC_USER_GUILD_REPLY_BRC protocol, GuildSocket arg)
    {
        bool reqCheck = false;
        bool userCheck = false;
        for (int i = 0; i < GuildManager.Instance.MyGuildMsgList.elementVector.Count; i++)
        {
            if (GuildManager.Instance.MyGuildMsgList.elementVector[i].m_nMsgSeq == protocol.m_nMsgIdentity)
            {
                reqCheck = true;
                GuildManager.Instance.MyGuildMsgList.elementVector[i].m_nCurrent = protocol.m_nCurCount;
                // When the updated request's author equals the local player's nickname,
                // ReqGuildSurportSoldierList is called, once per matching entry.
                if (GuildManager.Instance.MyGuildMsgList.elementVector[i].m_szAuthor == UserDataManager.Instance.GetMyNick())
                {
                    GuildManager.Instance.ReqGuildSurportSoldierList();
                }
            }
        }



        if (TownMaster.Instance != null && TownMaster.Instance._GuildViewController != null && TownMaster.Instance._GuildViewController._Guild_MyMenuView != null)
        {
            // The guild point label shows MyGuildDetailInfo.m_nGuildPoint from GuildManager's
            // cached info only when the SDK config's guildwar_yn is true, and "-" otherwise; this
            // packet does not supply the value.
            if (SolriTroSDKManager.Instance.Conf.guildwar_yn == true)
            {
                TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Label_NowGP.text = GuildManager.Instance.MyGuildDetailInfo.m_nGuildPoint.ToString();
            }
            else
            {
                TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Label_NowGP.text = "-";
            }
            // The support list is redrawn after the label in both cases, and only while the guild
            // menu view chain exists.
            TownMaster.Instance._GuildViewController._Guild_MyMenuView.SettingGuildSurport();
        }
    }

    public override void ParseGESC_GUILD_BATTLE_START_BRC(WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_START_BRC protocol, GuildSocket arg)
    {
        // Battle start passes only the stage index to GuildManager.
        if (GuildManager.Instance != null)
            GuildManager.Instance.UpdateGuildBattleStart(protocol.m_nStageIndex);
    }

    public override void ParseGESC_GUILD_BATTLE_END_BRC(WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_END_BRC protocol, GuildSocket arg)
    {
        // Battle end passes the stage index, destroy rate, rank string and total guild battle
        // point to GuildManager unchanged.
        if (GuildManager.Instance != null)
            GuildManager.Instance.UpdateGuildBattleEnd(protocol.m_nStageIndex, protocol.m_fDestroyRate, protocol.m_szRankString, protocol.m_nGuildTotalBattlePoint);
    }
}
