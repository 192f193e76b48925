/*
 * Handles community notifications from the server. Friend and gift lists go to the login view, and
 * only while the login type is Login. Pushed gifts are appended one by one to the user's gift
 * list, and then the town's present box is asked to check for new items.
 */
using GameBaseNet;
using UnityEngine;
using PACKETSENDER = ReaL.Send;

/// <summary>
/// 커뮤니티(Community)에 관해 서버로부터 받은 프로토콜을 파싱하는 클래스입니다.
/// </summary>
public class WD_ProtocolCommunityParser : ProtocolCommunity_Parser<AsyncSocket>
{
	#region Static Fucntions.

    #endregion

    /// <summary>
    /// 친구 리스트 알림
    /// </summary>
    /// <param name="protocol"></param>
    public override void ParseCSC_FRIEND_LIST_NTF(WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF protocol, AsyncSocket arg)
    {
        // In any state other than Login, or when the login view no longer exists, the friend list
        // notification is dropped.
        if (GlobalData.Instance.LoginType == LoginArea.Login) // 로그인
        {
            if (NewLoginViewController.Instance != null)
                NewLoginViewController.Instance.CSC_FRIEND_LIST_NTF(protocol);
        }
    }

    public override void ParseGSC_GIFT_LIST_NTF(WD_ProtocolCommunity.GSC_GIFT_LIST_NTF protocol, AsyncSocket arg)
    {
        if (GlobalData.Instance.LoginType == LoginArea.Login) // 로그인
        {
            if (NewLoginViewController.Instance != null)
                NewLoginViewController.Instance.GSC_GIFT_LIST_NTF(protocol);
        }
    }

    public override void ParseSBC_GIFT_NTF(WD_ProtocolCommunity.SBC_GIFT_NTF protocol, AsyncSocket arg)
    {
        // A null gift list skips straight to the present box check.
        if (protocol.m_GiftList != null)
        {
            for (int i = 0; i < protocol.m_GiftList.elementVector.Count; i++)
            {
                UserDataManager.Instance.AddMyGiftList(protocol.m_GiftList.elementVector[i]);
            }
        }

        // The present box check runs even when no gifts were added, as long as TownMaster exists.
        if (TownMaster.Instance != null)
            TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();
    }
}
