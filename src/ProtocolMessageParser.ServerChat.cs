/*
 * Turns each global chat broadcast into a GlobalChatData record. The record is stored in the
 * user's global chat list and, when a chat controller exists, added to its global list.
 */
using GameBaseNet;
using UnityEngine;
using PACKETSENDER = ReaL.Send;

/// <summary>
/// 서버 채팅(ServerChat)에 관해 서버로부터 받은 프로토콜을 파싱하는 클래스입니다.
/// </summary>
public class WD_ProtocolServerChatParser : ProtocolServerChat_Parser<ChatSocket>
{
    #region Static Fucntions.

    #endregion

    /// <summary>
    /// 글로벌 채팅 알림.
    /// </summary>
    /// <param name="protocol"></param>
    public override void ParseCTSC_USER_CHATTING_BRC(WD_ProtocolChat.CTSC_USER_CHATTING_BRC protocol, ChatSocket arg)
    {
        GlobalChatData globalChatData = new GlobalChatData();
        globalChatData.UserIdentity = protocol.m_nUserIdentity;
        globalChatData.szUserNick = protocol.m_szUserNick;
        globalChatData.UserLevel = protocol.m_nUserLevel;
        globalChatData.LeaderHeroIndex = protocol.m_nLeaderHeroIndex;
        globalChatData.BattlePoint = protocol.m_nBattlePoint;
        globalChatData.zMessage = protocol.m_szMessage;
        // The record is stored before the controller check, so the history keeps messages that
        // arrive while no chat controller exists.
        UserDataManager.Instance.List_GlobalChatData.Add(globalChatData);

        if (ChatController.Instance != null)
            ChatController.Instance.AddGlobalChatList(globalChatData);
    }
}
