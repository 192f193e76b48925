using ReaL;
using GameBaseNet;
using PACKETSENDER = ReaL.Send;

/// <summary>
/// 길드(Guild)에 관해 서버로부터 받은 프로토콜을 파싱하는 클래스입니다.
/// </summary>
public class WD_ProtocolGuildParser : ProtocolGuild_Parser<AsyncSocket>
{
	#region Static Fucntions.

    #endregion

    /// <summary>
    /// 자신이 속한 길드 정보 알림
    /// </summary>
    /// <param name="protocol"></param>
    public override void ParseGSC_MY_GUILD_DETAIL_INFO_NTF(WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF protocol, AsyncSocket arg)
    {
        // Guild details are handed over only during login; later notices of this type are ignored
        // here.
        if (GlobalData.Instance.LoginType == LoginArea.Login) // 로그인
        {
            if (NewLoginViewController.Instance != null)
                NewLoginViewController.Instance.GSC_MY_GUILD_DETAIL_INFO_NTF(protocol);
        }
    }
}
