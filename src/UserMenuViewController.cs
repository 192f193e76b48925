/*
 * Opens and closes the user profile menu. `UIOn` shows the panel, refreshes base user data, fills
 * the info view with the player's base, data and guild details, requests the player's ranking,
 * enables the camera and registers the close button for back-button handling. The ranking request
 * passes send, receive and error delegates to `AsyncSocket`. An ACK reply fills the ranking
 * display, and a NAK reply passes its error code to `TownMaster`.
 */
using System;
using UnityEngine;
using static AsyncSocketBase;
using ReaL;

using TBL;
using WD_Struct;
using WD_Protocol;
using WD_Define;
using WD_ProtocolCommunity;

public class UserMenuViewController : GameViewController 
{
	public UICamera ViewCamera;
	public GameObject TopParent;
	public UserInfomationView _UserInfomationView;

    public GameObject CloseButton;
    

	/// <summary>
	/// `UIOff` reverses `UIOn` in the same order, panel and then camera, and also calls
	/// `OffBaseMenu(true)`.
	/// </summary>
	public override void UIOff()
	{
        UIState(false);
		CameraState(false);
        OffBaseMenu(true);
	}

	public override void UIOn()
	{
        UIState(true);
		BaseInitUSerDataSetting();
		if( ( _UserInfomationView != null ) )
		{
			_UserInfomationView.SettingUserInfo(
				UserDataManager.Instance.MyBaseInfo, 
				UserDataManager.Instance.MyDataInfo );

            _UserInfomationView.SettingGuildInfo(GuildManager.Instance.MyGuildDetailInfo);
		}
        
        ReqUserRanking();
		
        CameraState(true);

        // `CloseButton` must carry a `UIButtonMessage`. Its target is registered to receive
        // "InvokeOpenView" when back is pressed.
        BackButtonManager.Instance.AddBackMessage(CloseButton.GetComponent<UIButtonMessage>().target, "InvokeOpenView", CloseButton);

        //최초실행시 BP강화 설명 노출
        if (GlobalData.Instance.m_PlayerPrefs_BPGuide == 0)
        {
            // The guide opens only while the stored flag is 0, and setting it to 1 stops it from
            // opening again. This path uses `_UserInfomationView` without the null check above, so
            // the view must be assigned.
            _UserInfomationView.OpenBPGuide();
            GlobalData.Instance.m_PlayerPrefs_BPGuide = 1;
        }
	}

    /// <summary>
    /// ui상태 변경에 필요한 영역
	/// <para>UI State Setting</para>
    /// </summary>
    /// <param name="IsOn"></param>
    private void UIState(bool IsOn)
    {
        if (TopParent != null) TopParent.SetActive(IsOn);
    }

    /// <summary>
    /// 카메라 켜고 끄기 등 상태 변화에 쓰일곳은 마무리
    /// <para>Camera State Setting</para>
    /// </summary>
    /// <param name="IsOn"></param>
    private void CameraState(bool IsOn)
    {
        SetCameraActive(IsOn);
    }
	
	protected override GameObject GetUICamera()
	{
		if(ViewCamera == null) return null;
		return ViewCamera.gameObject;
	}

    public void ReqUserRanking()
    {
        // 유저 랭킹 요청
        AsyncSocketBase.Send_Process _asp_func = null;
        AsyncSocketBase.Recv_Process _arp_func = null;
        AsyncSocketBase.Error_Process _aep_func = null;


        // The send delegate builds the request and hands the receive delegate to `Send` as the
        // callback for the reply.
        _asp_func = (Send_Process)delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolCommunity.CGS_USER_RANKING_REQ msg = WD_ProtocolCommunity.CGS_USER_RANKING_REQ.CreateInstance();

            if (Debug.isDebugBuild)
            {
            }

            AsyncSocket.Instance.Send(msg, recv_proc);
        };

        _arp_func = (Recv_Process)delegate(object protocol)
        {
            ReaL.Protocol rp;

            rp = (ReaL.Protocol)protocol;

            // The reply type is chosen by comparing `repository_id` strings. A protocol matching
            // neither ACK nor NAK is ignored.
            if ( rp.repository_id() == "WD_ProtocolCommunity.GSC_USER_RANKING_ACK" )
            {
                WD_ProtocolCommunity.GSC_USER_RANKING_ACK _protocol = (WD_ProtocolCommunity.GSC_USER_RANKING_ACK)((object)rp);
                if (Debug.isDebugBuild)
                {
                }
                _UserInfomationView.SettingSingleRankingInfo(_protocol.m_UserRanking);
            }
            if ( rp.repository_id() == "WD_ProtocolCommunity.GSC_USER_RANKING_NAK" )
            {
                WD_ProtocolCommunity.GSC_USER_RANKING_NAK _protocol = (WD_ProtocolCommunity.GSC_USER_RANKING_NAK)((object)rp);
                if (Debug.isDebugBuild)
                {
                }

                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(_protocol.m_wErrorCode, "WD_ProtocolCommunity");
                }
            }
        };

        _aep_func = (Error_Process)delegate(Exception error)
        {
            Exception error_ = error;
        };

        AsyncSocket.Instance.AsyncProcess(_asp_func, _arp_func, _aep_func);
    }
}
