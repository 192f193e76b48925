/*
 * Confirmation popup for sending a friend request to a user picked from the ranking list.
 * OpenAddFriendPopup shows the popup, registers the back button handler, and remembers the user
 * and the row's friend button. RequestAddFriend sends the request with those values and closes the
 * popup at once, without waiting for the reply. On success, the new friend info is appended to the
 * local friend list and the remembered button is hidden.
 */
using System;
using UnityEngine;
using WD_ProtocolCommunity;

public class RankingPopupView : MonoBehaviour {
    /// <summary>
    /// Blocks a second ReqAddFriend send until the server answers or the socket reports an error.
    /// </summary>
    bool IsServerRequest = false;

    /// <summary>
    /// Set only by OpenAddFriendPopup and read by RequestAddFriend, so a request must follow an
    /// open.
    /// </summary>
    WD_Struct.TotalRankingUserInfo SelectUserInfo;
    GameObject SelectButton;

    public UIImageButton Btn_OK;
    public UIImageButton Btn_Cancel;

    public UILabel Label_UserLevel;
    public UILabel Label_UserName;

    public void SettingUserInfo(WD_Struct.TotalRankingUserInfo _SelectUserInfo)
    {
        Label_UserName.text = _SelectUserInfo.m_szUserNick;
        Label_UserLevel.text = _SelectUserInfo.m_nLevel.ToString();
    }

    public void OpenAddFriendPopup(WD_Struct.TotalRankingUserInfo _SelectUserInfo, GameObject button)
    {
        gameObject.SetActive(true);

        // The string matches the CloseAddFriendPopup method name; keep the two in step if either
        // is renamed.
        BackButtonManager.Instance.AddBackMessage(gameObject, "CloseAddFriendPopup");

        SelectUserInfo = _SelectUserInfo;
        SelectButton = button;

        SettingUserInfo(_SelectUserInfo);
    }

    public void CloseAddFriendPopup()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The popup closes right after the request is queued. The outcome appears later through the
    /// reply handler, as a notice or an error.
    /// </summary>
    public void RequestAddFriend()
    {
        ReqAddFriend(UserDataManager.Instance.GetUserDBKey(), SelectUserInfo.m_szUserNick, SelectUserInfo.m_nIdentity, SelectUserInfo.m_byDBIndex, SelectButton);
        CloseAddFriendPopup();
    }

    /// <summary>
    /// The request carries only the friend identity and DB index. The in-flight flag is set inside
    /// the sender and cleared by the ACK, the NAK or a socket error.
    /// </summary>
    public void ReqAddFriend(long UserDBKey, string NickName, long FriendSeq, byte FriendServerSeq, GameObject Button)
    {
        if (IsServerRequest)
            return;

        AsyncSocketBase.Send_Process AsyncSend = delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                if (Debug.isDebugBuild)
                    Debug.LogWarning("CCS_REGISTER_FRIEND_REQ");

                CCS_REGISTER_FRIEND_REQ proto = CCS_REGISTER_FRIEND_REQ.CreateInstance();

                proto.m_nFriendIdentity = (int)FriendSeq;
                proto.m_byDBIndex = FriendServerSeq;

                IsServerRequest = true;

                AsyncSocket.Instance.Send(proto, recv_proc);
            };

        AsyncSocketBase.Recv_Process AsyncRecv = delegate(System.Object protocol)
            {
                ReaL.Protocol recv_protocol = (ReaL.Protocol)protocol;

                if (recv_protocol.repository_id() == "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK")
                {
                    CSC_REGISTER_FRIEND_ACK recv_proto = (CSC_REGISTER_FRIEND_ACK)recv_protocol as CSC_REGISTER_FRIEND_ACK;
                    if (Debug.isDebugBuild)
                        Debug.LogWarning("CSC_REGISTER_FRIEND_ACK");

                    // The new friend is appended locally. RankingMyLeagueListItemView.AddFriend
                    // reads this list when it counts requester entries.
                    UserDataManager.Instance.MyFriendList.elementVector.Add(recv_proto.m_FriendInfo);
                    TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001245)); //350001245

                    // The button is hidden only on success, so the row keeps its button after a
                    // refusal.
                    if (Button != null)
                    {
                        Button.SetActive(false);
                    }

                    IsServerRequest = false;
                    PjwdLogUtility.Friend_Invite(recv_proto.m_FriendInfo.m_UserNick);
                }
                else if (recv_protocol.repository_id() == "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK")
                {
                    CSC_REGISTER_FRIEND_NAK recv_proto = (CSC_REGISTER_FRIEND_NAK)recv_protocol as CSC_REGISTER_FRIEND_NAK;
                    if (Debug.isDebugBuild)
                        Debug.LogWarning("CSC_REGISTER_FRIEND_NAK : " + recv_proto.m_wErrorCode);

                    // NAK codes go to TownMaster's error handler when an instance exists, and then
                    // the flag is cleared.
                    if (TownMaster.Instance != null)
                    {
                        TownMaster.Instance.DetectTownError(recv_proto.m_wErrorCode, "WD_ProtocolCommunity");
                    }

                    IsServerRequest = false;
                }
            };

        // A socket error only clears the flag; no message is shown.
        AsyncSocketBase.Error_Process AsyncError = delegate(System.Exception error)
            {
                IsServerRequest = false;
            };

        AsyncSocket.Instance.AsyncProcess(AsyncSend, AsyncRecv, AsyncError);
    }
}
