/*
 * Holds the three friend requests the popups trigger: add, delete and accept/refuse. Each builds
 * send, receive and error delegates and hands them to AsyncSocket.AsyncProcess. The send delegate
 * fills a community protocol with the friend's identity and DB index. The receive delegate
 * branches on the reply's repository_id. An ACK updates UserDataManager's friend list and
 * FriendState, then closes the popup, refreshes SettingFriendUI and shows a notice. A NAK passes
 * the error code to _FriendTownMaster, closes the popup and hides all four state panels. Only
 * ReqAddFriend keeps the IsServerRequest guard.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ReaL;


public partial class FriendTownView : MonoBehaviour{

    public void ReqAddFriend(long UserDBKey, long FriendDBKey, int FriendServerSeq)
    {
        // While an add request is waiting for its reply, further calls return without sending.
        if (IsServerRequest == true)
            return;

        // 정의
        AsyncSocketBase.Send_Process _SendProcess = null;		// Send 함수 델리게이트
        AsyncSocketBase.Recv_Process _RecvProcess = null;		// Recv 함수 델리게이트
        AsyncSocketBase.Error_Process _ErrorProcess = null;		// Error 함수 델리게이트

        // Send 함수 정의
        _SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            // 보낼 Protocol 인스턴스 생성
            WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ _Request = WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ.CreateInstance();

            // Client 생성 멤버 변수 초기화

            _Request.m_nFriendIdentity = (int)FriendDBKey;
            _Request.m_byDBIndex = (Byte)FriendServerSeq;

            // The flag is set inside the send delegate, just before the send, so it only blocks
            // once the socket layer runs this step.
            IsServerRequest = true;
            // 서버로 전송
            AsyncSocket.Instance.Send(_Request, recv_proc);
        };

        // Recv 함수 정의
        _RecvProcess = delegate(System.Object protocol)
        {
            Protocol recvProtocol = (Protocol)protocol;

            // 응답이 왔을 때, 방금 보낸 protocol과 쌍에 맞는지 확인 후 처리
            if (recvProtocol.repository_id() == "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK")
            {
                WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK RecvProtocol = recvProtocol as WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK;

                // The state of existing entries is updated first, and then the server's FriendInfo
                // for the new request is appended to the list.
                ChangeStateRequestFriend(FriendDBKey);

                UserDataManager.Instance.MyFriendList.elementVector.Add(RecvProtocol.m_FriendInfo);

                ClosePopup();
                // FriendState is set before SettingFriendUI so the refresh shows the requester
                // panel.
                FriendState = WD_Define.FRIEND_STATE.FRIEND_REQUESTER;
                SettingFriendUI();

                OnNoticeMessage(TableManager.GetETCString(350001245));

                IsServerRequest = false;
                
                PjwdLogUtility.Friend_Invite(RecvProtocol.m_FriendInfo.m_UserNick);
            }

            if (recvProtocol.repository_id() == "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK")
            {
                WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK Nak = recvProtocol as WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK;
                // The guard is cleared before error handling, so the player can try again after a
                // refusal.
                IsServerRequest = false;

                if (_FriendTownMaster != null)
                    _FriendTownMaster.DetectTownWarnning(Nak.m_wErrorCode, "WD_ProtocolCommunity");
				
				ClosePopup();
				
				// After a NAK the real relation is unknown, so no state panel stays visible.
				StateRequester.SetActive(false);
				StateRecommand.SetActive(false);
				StateMyFriend.SetActive(false);
				StateRequestee.SetActive(false);
            }
        };

        // Exception(Error) 함수 정의
        _ErrorProcess = delegate(Exception error)
        {
            Exception exceptionMsg = error;

            // A socket error clears the guard; no popup or message changes.
            IsServerRequest = false;
        };

        // 서버와 통신 시작
        AsyncSocket.Instance.AsyncProcess(_SendProcess, _RecvProcess, _ErrorProcess);
    }

    /// <summary>
    /// Unlike ReqAddFriend, this has no in-flight guard, so each call sends a request.
    /// </summary>
    public void ReqDeleteFriend(long UserDBKey, string NickName, long FriendDBKey, int FriendServerSeq)
    {
        // 정의
        AsyncSocketBase.Send_Process _SendProcess = null;		// Send 함수 델리게이트
        AsyncSocketBase.Recv_Process _RecvProcess = null;		// Recv 함수 델리게이트
        AsyncSocketBase.Error_Process _ErrorProcess = null;		// Error 함수 델리게이트

        // Send 함수 정의
        _SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            // 보낼 Protocol 인스턴스 생성
            WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ _Request = WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ.CreateInstance();

            // Client 생성 멤버 변수 초기화
            _Request.m_nDeleteIdentity = (int)FriendDBKey;
            _Request.m_byDBIndex = (Byte)FriendServerSeq;

            // 서버로 전송
            AsyncSocket.Instance.Send(_Request, recv_proc);
        };

        // Recv 함수 정의
        _RecvProcess = delegate(System.Object protocol)
        {
            Protocol recvProtocol = (Protocol)protocol;

            // 응답이 왔을 때, 방금 보낸 protocol과 쌍에 맞는지 확인 후 처리
            if (recvProtocol.repository_id() == "WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK")
            {
                WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK RecvProtocol = recvProtocol as WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK;

                int n_nCount = UserDataManager.Instance.MyFriendList.elementVector.Count;

                // Walks the list backward so that removing an entry does not shift entries the
                // loop has not checked yet. Entries are matched on identity alone.
                for (int i = n_nCount - 1; i >= 0; i--)
                {
                    if (UserDataManager.Instance.MyFriendList.elementVector[i].m_nIdentity == FriendDBKey)
                        UserDataManager.Instance.MyFriendList.elementVector.Remove(UserDataManager.Instance.MyFriendList.elementVector[i]);
                }

                ClosePopup();
                FriendState = WD_Define.FRIEND_STATE.FRIEND_DELETED;
                SettingFriendUI();

                OnNoticeMessage(TableManager.GetETCString(350001246));
                // Each successful delete counts toward the daily limit of 10 that
                // OpenDeleteFriendWindow checks.
                UserDataManager.Instance.MyCommunityInfo.m_nDeleteFriendCount++;
            }

            if (recvProtocol.repository_id() == "WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK")
            {
                WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK Nak = recvProtocol as WD_ProtocolCommunity.CSC_DELETE_FRIEND_NAK;

                if (_FriendTownMaster != null)
                    _FriendTownMaster.DetectTownWarnning(Nak.m_wErrorCode, "WD_ProtocolCommunity");
				
				ClosePopup();
				
				StateRequester.SetActive(false);
				StateRecommand.SetActive(false);
				StateMyFriend.SetActive(false);
				StateRequestee.SetActive(false);
            }
        };

        // Exception(Error) 함수 정의
        _ErrorProcess = delegate(Exception error)
        {
            Exception exceptionMsg = error;
        };

        // 서버와 통신 시작
        AsyncSocket.Instance.AsyncProcess(_SendProcess, _RecvProcess, _ErrorProcess);
    }

    /// <summary>
    /// State is the result byte sent to the server: LinkReqAcceptFriend passes 1 and
    /// LinkReqRefuseFriend passes 0.
    /// </summary>
    public void ReqAcceptRefuseFriend(long UserDBKey, string NickName, long FriendDBKey, int FriendServerSeq, byte State)
    {
        // 정의
        AsyncSocketBase.Send_Process _SendProcess = null;		// Send 함수 델리게이트
        AsyncSocketBase.Recv_Process _RecvProcess = null;		// Recv 함수 델리게이트
        AsyncSocketBase.Error_Process _ErrorProcess = null;		// Error 함수 델리게이트

        // Send 함수 정의
        _SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            // 보낼 Protocol 인스턴스 생성
            WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ _Request = WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ.CreateInstance();

            // Client 생성 멤버 변수 초기화
            _Request.m_nFriendIdentity = (int)FriendDBKey;
            _Request.m_byDBIndex = (Byte)FriendServerSeq;

            _Request.m_nResult = State;
            // 서버로 전송
            AsyncSocket.Instance.Send(_Request, recv_proc);
        };

        // Recv 함수 정의
        _RecvProcess = delegate(System.Object protocol)
        {
            Protocol recvProtocol = (Protocol)protocol;

            // 응답이 왔을 때, 방금 보낸 protocol과 쌍에 맞는지 확인 후 처리
            if (recvProtocol.repository_id() == "WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK")
            {
                WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK RecvProtocol = recvProtocol as WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK;

                // A reply state of 0 marks entries whose identity and DB index both match as
                // FRIEND_MADE. Any other value removes them.
                if (RecvProtocol.m_eState == 0)// 리스트에서 업데이트하기.
                {
                    foreach (WD_Struct.FriendInfo friend in UserDataManager.Instance.MyFriendList.elementVector)
                    {
                        if (friend.m_nIdentity == FriendDBKey && friend.m_byDBIndex == FriendServerSeq)
                        {
                            friend.m_eState = WD_Define.FRIEND_STATE.FRIEND_MADE;
                        }

                    }
                    FriendState = WD_Define.FRIEND_STATE.FRIEND_MADE;

                    OnNoticeMessage(TableManager.GetETCString(350001247));
                }
                else// 목록에서 제거하기.
                {
                    // Backward removal again, matching both identity and DB index, so that every
                    // matching entry is removed without skipping.
                    int n_nCount = UserDataManager.Instance.MyFriendList.elementVector.Count;

                    for (int i = n_nCount - 1; i >= 0; i--)
                    {
                        if (UserDataManager.Instance.MyFriendList.elementVector[i].m_nIdentity == FriendDBKey
                            && UserDataManager.Instance.MyFriendList.elementVector[i].m_byDBIndex == FriendServerSeq)
                            UserDataManager.Instance.MyFriendList.elementVector.Remove(UserDataManager.Instance.MyFriendList.elementVector[i]);
                    }

                    FriendState = WD_Define.FRIEND_STATE.FRIEND_DELETED;

                    OnNoticeMessage(TableManager.GetETCString(350001248));
                }
                // Both branches set FriendState before this refresh, so the panel shows friend
                // after an accept and recommend after a refuse.
                ClosePopup();
                SettingFriendUI();

            }

            if (recvProtocol.repository_id() == "WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK")
            {
                WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK Nak = recvProtocol as WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_NAK;

                if (_FriendTownMaster != null)
                    _FriendTownMaster.DetectTownWarnning(Nak.m_wErrorCode, "WD_ProtocolCommunity");
				
				ClosePopup();
				
				StateRequester.SetActive(false);
				StateRecommand.SetActive(false);
				StateMyFriend.SetActive(false);
				StateRequestee.SetActive(false);
            }
        };

        // Exception(Error) 함수 정의
        _ErrorProcess = delegate(Exception error)
        {
            Exception exceptionMsg = error;
        };

        // 서버와 통신 시작
        AsyncSocket.Instance.AsyncProcess(_SendProcess, _RecvProcess, _ErrorProcess);
    }
}
