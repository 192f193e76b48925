using GameBaseNet;
using PACKETSENDER = ReaL.Send;

/// <summary>
/// 게임 기본 시스템(시스템)에 관해 서버로부터 받은 프로토콜을 파싱하는 클래스입니다.
/// </summary>
public class WD_ProtocolSystemParser : ProtocolSystem_Parser<AsyncSocket>
{
	#region Static Fucntions.

    #endregion

    /// <summary>
    /// Packet buffer kept on the parser instance; it is not used by the handlers shown.
    /// </summary>
    public ReaL.PacketBuffer m_PacketBuffer = new ReaL.PacketBuffer();

    /// <summary>
    /// 연결 해제 알림
    /// </summary>
    /// <param name="protocol"></param>
    public override void ParseGSC_DISCONNECT_NTF(WD_ProtocolSystem.GSC_DISCONNECT_NTF protocol, AsyncSocket arg)
    {
        // The disconnect type enum is passed on as an int.
        ObjectManager.Instance.OnDisconnectedFromServer((int)protocol.m_eDisconnectType);
    }

    /// <summary>
    /// 랭킹 정보 알림
    /// </summary>
    /// <param name="protocol"></param>
    public override void ParseGSC_RANKING_INFO_NTF(WD_ProtocolSystem.GSC_RANKING_INFO_NTF protocol, AsyncSocket arg)
    {
        if (UserDataManager.Instance != null)
            UserDataManager.Instance.SetUserRanking(protocol.m_kRankingInfo);
    }

    /// <summary>
    /// 즉시 공지 알림
    /// </summary>
    /// <param name="protocol"></param>
    public override void ParseGSC_IMMEDIATE_NOTICE_NTF(WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_NTF protocol, AsyncSocket arg)
    {
        // The notice is shown right away if a notice controller exists; otherwise it is dropped.
        if (NoticeController.Instance != null)
            NoticeController.Instance.OnNoticeMessageImmediatly(protocol.m_szNotice);
    }
}
