/*
 * Runs the town chat panel. It asks the game server for the list of chat servers, points the chat
 * socket at the channel the server assigns or the one the user picks, and registers the user on
 * that channel. Start or OpenChatSystem reads the panel sizes, requests the channel list and sets
 * up guild chat. The list reply sets SelectChannelIndex and then either drops the current chat
 * connection or sends the register request straight away. A dropped connection hands control to
 * NetReconnector, whose try callback sends the register request again while MaxRetryCount lasts.
 * Each message becomes one colored NGUI markup line, added both to this instance's text list and
 * to a static list that the next controller's Start copies back in.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Security.Cryptography;

using LitJson;
using WD_Struct;
using WD_Protocol;
using ReaL;

public class ChatController : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the latest instance. Several methods call through Instance rather than
    /// this, so they act on whichever controller woke last.
    /// </summary>
    public static ChatController Instance = null;

    /// <summary>
    /// Remaining reconnect attempts. OnTryReconnect lowers it by one per try and stops sending
    /// register requests once it reaches 0. Only ResetMaxRetryCount sets it back to 10; a
    /// successful join does not.
    /// </summary>
    public int MaxRetryCount = 10;

    public ChatSystemUI _ChatSystemUI;

    /// <summary>
    /// Server list from the latest GSC_CHATSERVER_LIST_ACK, replaced whole on each reply.
    /// MakeChannelList and OnSelectionChange read it to turn a channel name into an IP, a port and
    /// a server index.
    /// </summary>
    private WD_Struct.ChatServerInfoList ChatServerInfoList = new WD_Struct.ChatServerInfoList();
    /// <summary>
    /// Item views built by the last MakeChannelList, cleared at the start of each rebuild.
    /// UpdateChannelListBtn walks them to set each one's selected or unselected look.
    /// </summary>
    private List<ChannelListItemView> List_ChannelList = new List<ChannelListItemView>();

    /// <summary>
    /// True while a friend request is in flight. ReqAddFriend returns at once while it is set, and
    /// the ACK, NAK and error callbacks each clear it.
    /// </summary>
    private bool IsServerRequest;

    /// <summary>
    /// Send cooldown. StartLockWriteBtn holds it true for SendMsgDealy seconds after each accepted
    /// send, and SendMsg ignores input while it is set.
    /// </summary>
    public bool IsChatLock;
    /// <summary>
    /// Chooses where SendMsg routes text (guild socket when true, chat socket when false) and which
    /// channel item UpdateChannelListBtn highlights. SelectGlobalChat and SelectGuildChat set it.
    /// </summary>
    public bool IsGuildChat;

    /// <summary>
    /// m_nServerIndex of the chat server last chosen. Both the list reply and OnSelectionChange
    /// compare a new choice against it, so choosing the current channel again reconnects nothing
    /// and clears nothing.
    /// </summary>
    public short SelectChannelIndex;

    public int GlobalListCount = 0;
    public int GuildListCount = 0;

    public float SendMsgDealy = 5.0f;

    public ChatListItemView SelectedChatListItemView;

    public int MaxListCount = 100;

    /// <summary>
    /// Clip height of the main chat panel and cell height of its grid, read in Start or
    /// OpenChatSystem. AutoScroll_Guild uses both of them to work out where the guild panel should
    /// scroll.
    /// </summary>
    private float MainChatPanelSizeY;
    private float MainChatCellHeight;

    /// <summary>
    /// ClickChatMenu toggles between CT_CLOSE and CT_MAINCHAT. Any other value makes that toggle do
    /// nothing.
    /// </summary>
    public CHATSTATE ChatState = CHATSTATE.CT_CLOSE;

    public enum CHATSTATE
    {
        CT_CLOSE,
        CT_MAINCHAT,
        CT_MAX,
    }

    private void Awake()
    {
        // Registers this object as the shared instance before its own Start runs.
        Instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        IsServerRequest = false;

        // Hooks the chat socket's disconnect callback before the early returns below, so any drop
        // starts the reconnect cycle even when chat stays hidden.
        ChatSocket.Instance.disconnected = new AsyncSocketBase.Disconnected(OnDisconnected);

		// Chat is hidden and closed when the SDK config turns it off or when the tutorial step is
		// below 6. In both cases no channel list is requested and no guild chat is set up.
		if( !SolriTroSDKManager.Instance.Conf.chatsystem_yn )
		{
			_ChatSystemUI.Obj_ChatBtn.SetActive(false);
			
			CloseChat();
			return;
		}

        if (UserDataManager.Instance.GetUserData().m_byTutorialStep < 6)
        {
            _ChatSystemUI.Obj_ChatBtn.SetActive(false);

            CloseChat();
            return;
        }

        //메인 채팅
        for (int i = 0; i < ChatSystemUI.GlobalTextList.Count; i++)
        {
            // Copies the static history into this instance's list, so lines added under an earlier
            // controller show again after the object is rebuilt.
            _ChatSystemUI.GlobalChat_Text.Add(ChatSystemUI.GlobalTextList[i]);
        }

        //길드 채팅
        for (int i = 0; i < ChatSystemUI.GuildTextList.Count; i++)
        {
            _ChatSystemUI.GuildChat_Text.Add(ChatSystemUI.GuildTextList[i]);
        }

        _ChatSystemUI.Obj_ChatBtn.SetActive(true);

        // Same setup as OpenChatSystem. If the panel has no UIPanel, MainChatPanelSizeY keeps its
        // previous value, which is 0 on a first run, and every guild auto-scroll check then
        // passes.
        UIPanel MainPanel = _ChatSystemUI.DraggablePanel_MainChat.gameObject.GetComponent<UIPanel>();
        if (MainPanel != null)
        {
            MainChatPanelSizeY = MainPanel.clipRange.w;//패널의 y축크기
        }

        MainChatCellHeight = _ChatSystemUI.Grid_MainChat.cellHeight;

        // The reply arrives asynchronously. It fills the channel popup and may disconnect the chat
        // socket or register on a new channel.
        ReqChatChannelList();

        // The flag stays 0 until ClickChatMenu or OpenMainChat stores 1 in PlayerPrefs. Until then
        // the first guide is shown instead of the main panel.
        if (GlobalData.Instance.m_PlayerPrefs_GlobalChat_First == 0)
        {
            OpenFirstGuide();
        }

        // Guild chat is prepared only for a joined guild; otherwise the guild grid and its saved
        // messages are left untouched.
        if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
        {
            //길드 채팅
            SettingGuildChat();
        }
    }

    public void ResetMaxRetryCount()
    {
        // Gives the reconnect cycle a fresh budget of 10 attempts; call it before an expected
        // reconnect.
        MaxRetryCount = 10;
    }

    public void OpenChatSystem()
    {
        // Runs the tail of Start without the SDK and tutorial checks and without copying the
        // static history, for turning chat on after Start returned early.
        _ChatSystemUI.Obj_ChatBtn.SetActive(true);

        UIPanel MainPanel = _ChatSystemUI.DraggablePanel_MainChat.gameObject.GetComponent<UIPanel>();
        if (MainPanel != null)
        {
            MainChatPanelSizeY = MainPanel.clipRange.w;//패널의 y축크기
        }

        MainChatCellHeight = _ChatSystemUI.Grid_MainChat.cellHeight;

        ReqChatChannelList();

        if (GlobalData.Instance.m_PlayerPrefs_GlobalChat_First == 0)
        {
            OpenFirstGuide();
        }

        if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
        {
            //길드 채팅
            SettingGuildChat();
        }
    }

    /// <summary>
    /// Menu button handler. The very first press always opens the main chat; after that each press
    /// toggles between open and closed.
    /// </summary>
    public void ClickChatMenu()
    {
        //메뉴 정위치
        TownMaster.Instance.Obj_GuildWarChat.transform.localPosition = Vector3.zero;

        if (GlobalData.Instance.m_PlayerPrefs_GlobalChat_First == 0)
        {
            OpenMainChat();

            GlobalData.Instance.m_PlayerPrefs_GlobalChat_First = 1;
            // Saved so later launches skip the first guide. OpenMainChat writes the same value, so
            // both paths leave the flag at 1.
            PlayerPrefs.SetInt("m_PlayerPrefs_GlobalChat_First", GlobalData.Instance.m_PlayerPrefs_GlobalChat_First);
        }
        else
        {
            switch (ChatState)
            {
                case CHATSTATE.CT_MAINCHAT:
                    CloseChat();
                    break;
                case CHATSTATE.CT_CLOSE:
                    OpenMainChat();
                    break;
            }
        }
    }

    public void CloseChat()
    {
        // Hides the first guide together with the main panel, so closing from either view leaves
        // nothing open.
        ChatState = CHATSTATE.CT_CLOSE;
        _ChatSystemUI.Obj_FirstGuide.SetActive(false);
        _ChatSystemUI.Obj_MainChat.SetActive(false);
    }

    private void OpenFirstGuide()
    {
        // Shows the guide on its own; ChatState is left as it was.
        _ChatSystemUI.Obj_FirstGuide.SetActive(true);
        _ChatSystemUI.Obj_MainChat.SetActive(false);
    }

    private void OpenMainChat()
    {
        // Covers paths that open chat without going through ClickChatMenu, so the guide is never
        // shown again after the panel has opened once.
        if (GlobalData.Instance.m_PlayerPrefs_GlobalChat_First == 0)
        {
            GlobalData.Instance.m_PlayerPrefs_GlobalChat_First = 1;
            PlayerPrefs.SetInt("m_PlayerPrefs_GlobalChat_First", GlobalData.Instance.m_PlayerPrefs_GlobalChat_First);
        }

        if (Instance != null)
        {
            // Opening the panel clears the new-message icon on the chat button.
            Instance._ChatSystemUI.Obj_ChatIconNewNotice.SetActive(false);
        }

        ChatState = CHATSTATE.CT_MAINCHAT;
        _ChatSystemUI.Obj_FirstGuide.SetActive(false);
        _ChatSystemUI.Obj_MainChat.SetActive(true);

        // The back button gets this object and a method name passed as a string, so that string
        // must match CloseChat's name.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseChat");

        // A joined guild member lands on the guild tab; everyone else lands on the global tab.
        if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
        {
            //길드 채팅으로 바로 보여주기
            SelectGuildChat();
        }
        else
        {
            //메인 채팅
            SelectGlobalChat();
        }
    }

    public void SendMsg()
    {
        // While the cooldown runs, presses are ignored silently and the input text stays in place.
        if (IsChatLock)
        {
            return;
        }

        // Length is string.Length, which counts UTF-16 characters. Too short or too long input
        // shows a notice with %1 replaced by the limit, and the cooldown does not start. Example:
        // with a limit of 2, "a" has length 1 < 2, so only the notice appears.
        if (_ChatSystemUI.Input_ChatMsg.text.Length < TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDNAME_MIN_LENGTH).GlobalTypeValue)
        {
            string szMSgText = TableManager.GetETCString(350002134);
            szMSgText = szMSgText.Replace("%1", TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDNAME_MIN_LENGTH).GlobalTypeValue.ToString());

            TownMaster.Instance.OnNoticeMessage(szMSgText);
            return;
        }

        if (_ChatSystemUI.Input_ChatMsg.text.Length > TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDBOARD_WORDLIMIT).GlobalTypeValue)
        {
            string szMSgText = TableManager.GetETCString(350002135);
            szMSgText = szMSgText.Replace("%1", TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDBOARD_WORDLIMIT).GlobalTypeValue.ToString());

            TownMaster.Instance.OnNoticeMessage(szMSgText);
            return;
        }

        // Filtering happens after the length checks, so the checks apply to the raw input and not
        // to the filtered text.
        string SendMessage = ConvertChatMessage(_ChatSystemUI.Input_ChatMsg.text);

        // The cooldown starts before routing. The coroutine is started by its name, so that string
        // must match StartLockWriteBtn.
        StartCoroutine("StartLockWriteBtn");

        // Guild text goes over the guild socket; global text goes over the chat socket through
        // ReqWriteChatList.
        if (IsGuildChat)
        {
            if (GuildSocket.Instance != null)
            {
                if (GuildSocket.Instance.IsConnected())
                {
                    GuildSocket.Instance.SendChatToServer(SendMessage);
                }
                else
                {
                    // When the guild socket is down, this text is not sent; only a connection to
                    // the guild server is started, and the input is still cleared below.
                    GuildSocket.Instance.ConnectToGuildServer();
                }
            }
        }
        else
        {
            ReqWriteChatList(SendMessage);
        }

        // Clears the input on every routed path. The global path already cleared it inside
        // ReqWriteChatList.
        _ChatSystemUI.Input_ChatMsg.text = string.Empty; ;
    }

    public void OpenChannelList()
    {
        if (Instance != null)
        {
            // Opening the list clears the new-message mark on the current-channel button.
            Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(false);
        }

        // The list is rebuilt on each open and then given its selected look from IsGuildChat and
        // SelectChannelIndex.
        MakeChannelList();
        UpdateChannelListBtn();

        if (_ChatSystemUI.Obj_ChannelList != null)
        {
            _ChatSystemUI.Obj_ChannelList.SetActive(true);
        }

        // Registered so the back button closes the channel list, by method name as a string.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseChannelList");
    }

    // 리스트 만들기
    public void MakeChannelList()
    {
        // Rebuilds only when the grid exists. The guild entry is added first when the user has a
        // joined guild, then one entry per known chat server.
        if (_ChatSystemUI.Grid_ChannelList != null)
        {
            List_ChannelList.Clear();

            TownMaster.Instance.DeleteGridList(_ChatSystemUI.Grid_ChannelList);
            TownMaster.Instance.InitDragPanel(ref _ChatSystemUI.DraggablePanel_MainChat);

            if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
            {
                AddChannelList(null, true);
            }

            if (ChatServerInfoList.elementVector.Count > 0)
            {
                for (int i = 0; i < ChatServerInfoList.elementVector.Count; i++)
                {
                    AddChannelList(ChatServerInfoList.elementVector[i]);
                }
            }

            // Repositioning after all items are added lays out the new children at once.
            _ChatSystemUI.Grid_ChannelList.repositionNow = true;
            _ChatSystemUI.Grid_ChannelList.Reposition();
        }
    }

    public void AddChannelList(WD_Struct.ChatServerInfo _ChatServerInfo, bool IsGuildChannel = false)
    {
        // One instance of the item prefab per channel, parented under the channel grid further
        // down.
        GameObject ServerObj = (GameObject)Instantiate(_ChatSystemUI.Obj_ChannelListItem, new Vector3(0, 0, 0), Quaternion.identity);
        if (ServerObj == null)
        {
            return;
        }

        ChannelListItemView _ChannelListItemView = ServerObj.GetComponent<ChannelListItemView>();
        if (_ChannelListItemView == null)
        {
            return;
        }

        // Item clicks are sent to this controller's object.
        _ChannelListItemView._Msg.target = this.gameObject;
        _ChannelListItemView.IsGuildChannel = IsGuildChannel;

        if (_ChannelListItemView.IsGuildChannel == true)
        {
            _ChannelListItemView.Label_ChannelName.text = TableManager.GetETCString(350001468);
            // The guild entry is named "00_" and each server entry "01_" plus its server name.
            ServerObj.name = "00_";

            if (GuildManager.Instance != null && GuildManager.Instance.IsNewGuildMsg == true)
            {
                _ChannelListItemView.Obj_New.SetActive(true);
                // The guild's new-message flag is used up here: shown on this item and cleared on
                // the manager, so the next rebuild shows no mark.
                GuildManager.Instance.IsNewGuildMsg = false;
            }

            List_ChannelList.Add(_ChannelListItemView);
        }
        else
        {
            // A non-guild call with null info still parents the object but never adds it to
            // List_ChannelList, so UpdateChannelListBtn never touches it.
            if (_ChatServerInfo != null)
            {
                _ChannelListItemView.ChatServerInfo = _ChatServerInfo;

                _ChannelListItemView.Label_ChannelName.text = _ChatServerInfo.m_szServerName;
                ServerObj.name = "01_" + _ChatServerInfo.m_szServerName;

                List_ChannelList.Add(_ChannelListItemView);
            }
        }

        // Resets local position and scale after parenting so the grid controls the layout.
        ServerObj.transform.parent = _ChatSystemUI.Grid_ChannelList.transform;
        ServerObj.transform.localPosition = new Vector3(0, 0, 0);
        ServerObj.transform.localScale = new Vector3(1, 1, 1);

        // Removes any UIPanel from the instance so its widgets belong to the list's own panel.
        if (ServerObj.GetComponent<UIPanel>() != null)
        {
            Destroy(ServerObj.GetComponent<UIPanel>());
        }
    }

    public void OnSelectionChange()
    {
        // Looks up the popup's selected name among the known servers. The first server with that
        // name wins, and a name with no match does nothing.
        for (int i = 0; i < ChatServerInfoList.elementVector.Count; i++)
        {
            if (ChatServerInfoList.elementVector[i].m_szServerName == _ChatSystemUI.PopList_Channel.selection)
            {
                // Choosing the already joined channel returns before any history is cleared or the
                // socket is touched.
                if (SelectChannelIndex == ChatServerInfoList.elementVector[i].m_nServerIndex)
                {
                    return;
                }

                SelectChannelIndex = ChatServerInfoList.elementVector[i].m_nServerIndex;
                // Drops stored global messages from the channel being left.
                UserDataManager.Instance.List_GlobalChatData.Clear();

                if (ChatSocket.Instance != null)
                {
                    // The new address is set before disconnecting. When connected, the drop runs
                    // OnDisconnected, then the reconnector, then OnTryReconnect, which registers
                    // against the new server. When not connected, it registers directly.
                    ChatSocket.Instance.SettingChatServer(ChatServerInfoList.elementVector[i].m_szServerIP, ChatServerInfoList.elementVector[i].m_nServerPort, UserDataManager.Instance.GetUserDBKey());
                    if (ChatSocket.Instance.IsConnected())
                    {
                        // A cleared disconnect callback is put back before disconnecting, so the
                        // switch still goes through the reconnect path. Both branches then
                        // disconnect.
                        if (ChatSocket.Instance.disconnected == null)
                        {
                            ChatSocket.Instance.disconnected = new AsyncSocketBase.Disconnected(OnDisconnected);

                            ChatSocket.Instance.DoDisconnect();
                        }
                        else
                        {
                            ChatSocket.Instance.DoDisconnect();
                        }
                    }
                    else
                    {
                        ReqChatChannelJoin();
                    }
                }

                //채팅창 새로고침
                SettingGlobalChat();

                return;
            }
        }
    }

    public void UpdateChannelListBtn()
    {
        if (List_ChannelList != null)
        {
            for (int i = 0; i < List_ChannelList.Count; i++)
            {
                // In guild mode only the guild item is highlighted. Otherwise the item whose
                // server index equals SelectChannelIndex is highlighted, and the guild item is
                // not, since it has no ChatServerInfo.
                if (IsGuildChat == true)
                {
                    if (List_ChannelList[i].IsGuildChannel == true)
                    {
                        List_ChannelList[i].OnSelect();
                    }
                    else
                    {
                        List_ChannelList[i].OffSelect();
                    }
                }
                else
                {
                    if (List_ChannelList[i].ChatServerInfo != null && SelectChannelIndex == List_ChannelList[i].ChatServerInfo.m_nServerIndex)
                    {
                        List_ChannelList[i].OnSelect();
                    }
                    else
                    {
                        List_ChannelList[i].OffSelect();
                    }
                }
            }
        }
    }

    public void InitChatList()
    {
        // Clears the main grid and scrolls it back to the top.
        GuildListCount = 0;

        if (_ChatSystemUI.Grid_MainChat != null)
        {
            TownMaster.Instance.DeleteGridList(_ChatSystemUI.Grid_MainChat);
            TownMaster.Instance.InitDragPanel(ref _ChatSystemUI.DraggablePanel_MainChat);
        }

        SpringPanel StopSpringPanel = _ChatSystemUI.DraggablePanel_MainChat.GetComponent<SpringPanel>();
        if (StopSpringPanel != null)
        {
            // Disabling before setting the target and enabling again restarts the spring toward y
            // 0, even if it had stopped.
            StopSpringPanel.enabled = false;
            StopSpringPanel.target.y = 0;
            StopSpringPanel.enabled = true;
        }
        else
        {
            // A panel without a SpringPanel gets one here, so later scroll calls find it.
            _ChatSystemUI.DraggablePanel_MainChat.gameObject.AddComponent<SpringPanel>();

            SpringPanel MainSpringPanel = _ChatSystemUI.DraggablePanel_MainChat.gameObject.GetComponent<SpringPanel>();
            if (MainSpringPanel != null)
            {
                MainSpringPanel.enabled = false;
                MainSpringPanel.target.y = 0;
                MainSpringPanel.enabled = true;
            }            
        }
    }

    //길드 채팅 창 셋팅
    public void SettingGuildChat()
    {
        // Clears the guild grid. The stored server messages are appended only once per
        // GuildSocket, tracked by IsLoadSaveGuildMsg.
        GuildListCount = 0;

        if (_ChatSystemUI.Grid_MainChat != null)
        {
            TownMaster.Instance.DeleteGridList(_ChatSystemUI.Grid_GuildChat);
            TownMaster.Instance.InitDragPanel(ref _ChatSystemUI.DraggablePanel_GuildChat);
        }

        // 서버로 부터 가져온 저장되어 있는 길드메세지 넣기
        if (GuildSocket.Instance != null && GuildSocket.Instance.IsLoadSaveGuildMsg == false)
        {
            LoadServerSaveGuildMsg();
            // The "entered guild channel" line comes after the saved history, so it sits at the
            // bottom of the list.
            AddGuildChatList_EnterChannel();

            // Set on the socket, so reopening chat or starting a new controller does not append
            // the saved messages again.
            GuildSocket.Instance.IsLoadSaveGuildMsg = true;
        }
    }

    // 서버로 부터 가져온 저장되어 있는 길드메세지 셋팅
    public void LoadServerSaveGuildMsg()
    {
        // Both shared objects must exist; otherwise nothing is added and no scroll happens.
        if (GuildSocket.Instance == null)
        {
            return;
        }

        if (Instance == null)
        {
            return;
        }

        for (int i = 0; i < GuildSocket.Instance.List_SaveGuildMsg.Count; i++)
        {
            char[] tokens = new char[] { ',' };
            // Each saved entry is split at its first comma into nickname and message; an entry
            // with no comma gives an empty message.
            string[] values = GuildSocket.Instance.List_SaveGuildMsg[i].Split(tokens, 2);

            // Example: the entry "abc,hi, there" gives the nickname "abc" and the message "hi,
            // there".
            GuildChatData _GuildChatData = new GuildChatData();

            _GuildChatData.UserNickName = values[0];
            _GuildChatData.Msg = values.Length > 1 ? values[1] : string.Empty;
            // Saved entries are treated as normal chat, so they get the "[ nick ] text" layout and
            // are green when the nickname is the user's own.
            _GuildChatData.MsgType = WD_Define.GUILD_MESSAGE_TYPE.GMT_NORMAL_MESSAGE;

            Instance.AddGuildChatList(_GuildChatData);
        }

        // Scrolls once, after all lines are in, instead of once per message.
        Instance.AutoScroll_Guild();
    }

    public void AutoScroll_Guild()
    {
        // One row is added on top of the stored message count. Example: 9 messages with cells 30
        // high give 10 × 30 = 300; on a panel 250 high that exceeds it, so the panel scrolls.
        int AutoScroll = GuildManager.Instance.List_GuildChatData.Count + 1;
        float f = (float)AutoScroll * MainChatCellHeight;

        if (f > MainChatPanelSizeY)  
        {
            SpringPanel StopSpringPanel = _ChatSystemUI.DraggablePanel_GuildChat.GetComponent<SpringPanel>();
            if (StopSpringPanel != null)
            {
                StopSpringPanel.enabled = false;
                // The target is the overflow, so the last row meets the panel's bottom edge. With
                // the numbers above it is 300 − 250 = 50. When the content fits, no scroll is set.
                StopSpringPanel.target.y = (float)AutoScroll * MainChatCellHeight - MainChatPanelSizeY;
                StopSpringPanel.enabled = true;
            }
            else
            {
                _ChatSystemUI.DraggablePanel_GuildChat.gameObject.AddComponent<SpringPanel>();

                SpringPanel MainSpringPanel = _ChatSystemUI.DraggablePanel_GuildChat.gameObject.GetComponent<SpringPanel>();
                if (MainSpringPanel != null)
                {
                    MainSpringPanel.enabled = false;
                    MainSpringPanel.target.y = (float)AutoScroll * MainChatCellHeight - MainChatPanelSizeY;
                    MainSpringPanel.enabled = true;
                }
            }
        }
    }

    // 길드 채널 들어가기 리스트 셋팅
    public void AddGuildChatList_EnterChannel()
    {
        Color color = Color.yellow;
        string szMessage = TableManager.GetETCString(350002953);
        // The system line is yellow and goes to both lists. It does not pass through
        // ConvertChatMessage, so its markup is kept.
        string _szMessage = "[" + GameCore.Utility.ColorToHex(color) + "]" + szMessage + "[-]";

        _ChatSystemUI.GuildChat_Text.Add(_szMessage);
        ChatSystemUI.GuildTextList.Add(_szMessage);
    }

    //변형된 채팅 메시지
    string ConvertChatMessage(string szMsg)
    {
        string strSend_CovertSlagn;

        // Order matters: slang filtering first, then removal of the two-character sequence
        // backslash-n (the literal "\\n" is not a newline), then NGUITools.StripSymbols. The last
        // step takes out NGUI bracket codes, so user text cannot change the color markup wrapped
        // around it.
        strSend_CovertSlagn = TableManager.TestSlangSmart(szMsg);
        strSend_CovertSlagn = strSend_CovertSlagn.Replace("\\n", string.Empty);
        strSend_CovertSlagn = NGUITools.StripSymbols(strSend_CovertSlagn);

        return strSend_CovertSlagn;
    }

    void GetGuildColorAndText(GuildChatData kData, ref Color kColor, ref string kText)
    {
        // Defaults cover any message type not listed below: white color and empty text.
        kColor = Color.white;
        kText = string.Empty;

        switch (kData.MsgType)
        {
            case WD_Define.GUILD_MESSAGE_TYPE.GMT_NORMAL_MESSAGE:
                {
                    // Only normal messages are filtered; the system types show the nickname
                    // unfiltered.
                    string szMsg = ConvertChatMessage(kData.Msg);

                    if (kData.UserNickName == UserDataManager.Instance.GetMyNick())
                    {
                        // Own messages are green and others white; both use the same "[ nick ]
                        // text" layout.
                        kColor = Color.green;
                        kText = "[ " + kData.UserNickName + " ] " + szMsg;
                    }
                    else
                    {
                        kColor = Color.white;
                        kText = "[ " + kData.UserNickName + " ] " + szMsg;
                    }
                }
                break;
            case WD_Define.GUILD_MESSAGE_TYPE.GMT_REGISTER_MESSAGE:
                {
                    // All four system types share one fixed color (RGB 100, 166, 50). Register
                    // messages fill the %1 slot of the string-table text with a space plus the
                    // nickname.
                    kColor = new Color32((byte)100, (byte)166, (byte)50, (byte)255);

                    string szSystem = TableManager.GetETCString(350002957);

                    kText = szSystem.Replace("%1", " " + kData.UserNickName);
                }
                break;
            case WD_Define.GUILD_MESSAGE_TYPE.GMT_JOIN_MESSAGE:
                {
                    kColor = new Color32((byte)100, (byte)166, (byte)50, (byte)255);
                    kText = kData.UserNickName + " " + TableManager.GetETCString(350000103);
                }
                break;
            case WD_Define.GUILD_MESSAGE_TYPE.GMT_OUT_MESSAGE:
                {
                    kColor = new Color32((byte)100, (byte)166, (byte)50, (byte)255);
                    kText = kData.UserNickName + " " + TableManager.GetETCString(350000104);
                }
                break;
            case WD_Define.GUILD_MESSAGE_TYPE.GMT_MAX:
                {
                    kColor = new Color32((byte)100, (byte)166, (byte)50, (byte)255);
                    kText = TableManager.GetETCString(350002953);
                }
                break;
        }
    }

    public void AddGuildChatListForTextList(GuildChatData _GuildChatData)
    {
        Color Cl32 = Color.white;
        string szText = string.Empty;

        GetGuildColorAndText(_GuildChatData, ref Cl32, ref szText);

        // Wraps the text in an NGUI color tag and its closing [-]. Each line goes both to the
        // instance list, which is shown now, and to the static list, which Start copies into the
        // next controller.
        string _szMessage = "[" + GameCore.Utility.ColorToHex(Cl32) + "]" + szText + "[-]";
        _ChatSystemUI.GuildChat_Text.Add(_szMessage);
        ChatSystemUI.GuildTextList.Add(_szMessage);
    }

    public void AddGuildChatList(GuildChatData _GuildChatData)
    {
        AddGuildChatListForTextList(_GuildChatData);
    }

    public void SettingGlobalChat()
    {
        // Resets the global count, clears the grid, then writes the channel-entry line. Earlier UI
        // lines are not removed from GlobalChat_Text.
        GlobalListCount = 0;

        if (_ChatSystemUI.Grid_MainChat != null)
        {
            TownMaster.Instance.DeleteGridList(_ChatSystemUI.Grid_MainChat);
            TownMaster.Instance.InitDragPanel(ref _ChatSystemUI.DraggablePanel_MainChat);
        }

        AddGlobalChatList_EnterChannel();
    }

    public void AutoScroll_Main()
    {
    }

    // 채널 들어가기 리스트 셋팅
    public void AddGlobalChatList_EnterChannel()
    {
        string szMessage = TableManager.GetETCString(350002952);
        // %1 becomes the popup's current selection, so the popup must already show the new channel
        // when this runs.
        szMessage = szMessage.Replace("%1", _ChatSystemUI.PopList_Channel.selection);
        
        AddSystemMessage(szMessage, Color.yellow);
    }

    private void AddSystemMessage(string szMessage, Color kColor)
    {
        // Fills the sender fields with the user's own data. AddGlobalChatList reads only
        // IsSystemMessage, zMessage and kColor for system lines.
        GlobalChatData _GlobalChatData = new GlobalChatData();

        _GlobalChatData.IsSystemMessage = true;
        _GlobalChatData.szUserNick = UserDataManager.Instance.GetMyNick();
        _GlobalChatData.UserIdentity = UserDataManager.Instance.GetUserDBKey();
        _GlobalChatData.UserLevel = (short)UserDataManager.Instance.GetLevel();
        _GlobalChatData.LeaderHeroIndex = UserDataManager.Instance.GetLeaderHeroIndex();
        _GlobalChatData.BattlePoint = UserDataManager.Instance.GetBP();
        _GlobalChatData.zMessage = szMessage;
        _GlobalChatData.kColor = kColor;
        
       
        AddGlobalChatList(_GlobalChatData);
    }

    public void AddGlobalChatList(GlobalChatData _GlobalChatData)
    {
        string szAddMessage = string.Empty;

        // System lines use their own color and show no nickname. User lines are green for the
        // user's own nickname and white for everyone else.
        if (_GlobalChatData.IsSystemMessage == true)
        {
            szAddMessage = "[" + GameCore.Utility.ColorToHex(_GlobalChatData.kColor) + "]" + _GlobalChatData.zMessage + "[-]";
        }
        else
        {
            // szUserNick must not be null for non-system entries, since CompareTo is called on it.
            if (_GlobalChatData.szUserNick.CompareTo(UserDataManager.Instance.GetMyNick()) == 0)
            {
                szAddMessage = "[" + GameCore.Utility.ColorToHex(Color.green) + "][ " + _GlobalChatData.szUserNick + " ] " + _GlobalChatData.zMessage + "[-]";
            }
            else
            {
                szAddMessage = "[" + GameCore.Utility.ColorToHex(Color.white) + "][ " + _GlobalChatData.szUserNick + " ] " + _GlobalChatData.zMessage + "[-]";
            }
        }

        _ChatSystemUI.GlobalChat_Text.Add(szAddMessage);
        ChatSystemUI.GlobalTextList.Add(szAddMessage);
    }

    public void CloseChannelList()
    {
        if (_ChatSystemUI.Obj_ChannelList != null)
        {
            _ChatSystemUI.Obj_ChannelList.SetActive(false);
        }
    }

    public void SelectGlobalChat()
    {
        // The global tab shows the channel popup and the main grid and text, and hides the guild
        // grid, the guild text and the no-guild notice.
        IsGuildChat = false;
        _ChatSystemUI.CheckBok_Global.isChecked = true;

        _ChatSystemUI.PopList_Channel.gameObject.SetActive(true);
        _ChatSystemUI.Obj_GuildChannel.SetActive(false);

        _ChatSystemUI.Grid_MainChat.gameObject.SetActive(true);
        _ChatSystemUI.Grid_GuildChat.gameObject.SetActive(false);

        _ChatSystemUI.Obj_NoHaveGuild.gameObject.SetActive(false);

        if (_ChatSystemUI.GlobalChat_Text != null)
        {
            _ChatSystemUI.GlobalChat_Text.gameObject.SetActive(true);
        }
        if (_ChatSystemUI.GuildChat_Text != null)
        {
            _ChatSystemUI.GuildChat_Text.gameObject.SetActive(false);
        }

        AutoScroll_Main();
    }

    public void SelectGuildChat()
    {
        // The guild tab hides the channel popup and the main grid and shows the guild ones.
        IsGuildChat = true;
        _ChatSystemUI.CheckBok_Guild.isChecked = true;

        _ChatSystemUI.PopList_Channel.gameObject.SetActive(false);
        _ChatSystemUI.Obj_GuildChannel.SetActive(true);

        _ChatSystemUI.Grid_MainChat.gameObject.SetActive(false);
        _ChatSystemUI.Grid_GuildChat.gameObject.SetActive(true);

        if (Instance != null)
        {
            Instance._ChatSystemUI.Obj_NowChannelNewNotice.SetActive(false);
        }

        // Members get an auto-scroll to the newest line. Non-members see the no-guild notice and
        // an emptied guild text.
        if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
        {
            _ChatSystemUI.Obj_NoHaveGuild.gameObject.SetActive(false);
            AutoScroll_Guild();
        }
        else
        {
            _ChatSystemUI.Obj_NoHaveGuild.gameObject.SetActive(true);
            // Clears only the instance list. The static GuildTextList keeps its lines, and the
            // next Start copies them back.
            _ChatSystemUI.GuildChat_Text.Clear();
        }

        if (_ChatSystemUI.GlobalChat_Text != null)
        {
            _ChatSystemUI.GlobalChat_Text.gameObject.SetActive(false);
        }
        if (_ChatSystemUI.GuildChat_Text != null)
        {
            _ChatSystemUI.GuildChat_Text.gameObject.SetActive(true);
        }
    }


    public void SelectChatUser(GameObject Btn)
    {
        // Opens the user popup for a tapped chat line. The user's own lines and guild system lines
        // are ignored.
        ChatListItemView _View = Btn.GetComponent<ChatListItemView>();

        if (_View.UserName == UserDataManager.Instance.GetMyNick())
            return;

        if (_View != null)
        {

            if (_View.IsGuildMsg == true)
            {
                // Only normal guild messages have a real sender to open.
                if (_View._GuildChatData.MsgType != WD_Define.GUILD_MESSAGE_TYPE.GMT_NORMAL_MESSAGE)
                {
                    return;
                }
            }

            // Kept so AddFriend and VisitUser know whom to act on after the popup opens.
            SelectedChatListItemView = _View;
            SettingUserInfo(_View);

            OpenUserInfo();
        }
    }

    public void SettingUserInfo(ChatListItemView _ChatListItemView)
    {
        // Both buttons are enabled first, then Add Friend is turned off when the name shown is
        // already a friend.
        _ChatSystemUI.Btn_AddFriend.isEnabled = true;
        _ChatSystemUI.Btn_VisitUser.isEnabled = true;

        if (_ChatListItemView.IsGuildMsg == true)
        {
            _ChatSystemUI.Label_UserName.text = _ChatListItemView._GuildChatData.UserNickName;

            // The level comes from the guild member list by nickname. Each miss before a match
            // writes "1". Example: a match at index 2 ends with its level, and no match ends at
            // "1". An empty list leaves the previous label text.
            for (int i = 0; i < GuildManager.Instance.MyGuildUserList.elementVector.Count; ++i)
            {
                if (GuildManager.Instance.MyGuildUserList.elementVector[i].m_szUserNick == _ChatListItemView._GuildChatData.UserNickName)
                {
                    _ChatSystemUI.Label_UserLV.text = GuildManager.Instance.MyGuildUserList.elementVector[i].m_nLevel.ToString();
                    break;
                }
                else
                {
                    _ChatSystemUI.Label_UserLV.text = "1";
                }
            }
        }
        else
        {
            _ChatSystemUI.Label_UserName.text = _ChatListItemView._GlobalChatData.szUserNick;
            // Global lines carry the sender's level inside the chat data itself.
            _ChatSystemUI.Label_UserLV.text = _ChatListItemView._GlobalChatData.UserLevel.ToString();
        }

        //친구가 이미 되어있으면 추가할 수 없도록
        if (TownMaster.Instance.IsMyFriend(_ChatSystemUI.Label_UserName.text) == true)
        {
            _ChatSystemUI.Btn_AddFriend.isEnabled = false;
        }
    }

    public void OpenUserInfo()
    {
        if (_ChatSystemUI.Obj_UserInfo != null)
        {
            _ChatSystemUI.Obj_UserInfo.SetActive(true);
        }

        // Registered so the back button closes this popup.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseUserInfo");
    }

    public void CloseUserInfo()
    {
        if (_ChatSystemUI.Obj_UserInfo != null)
        {
            _ChatSystemUI.Obj_UserInfo.SetActive(false);
        }
    }

    public void AddFriend()
    {
        // Counts entries in the friend list whose state is FRIEND_REQUESTER. When the count
        // reaches the community limit, a notice is shown and no request is sent.
        int Count = 0; //받은 친구 신청인원 수
        foreach (WD_Struct.FriendInfo _FriendInfo in UserDataManager.Instance.MyFriendList.elementVector)
        {
            if (_FriendInfo.m_eState == WD_Define.FRIEND_STATE.FRIEND_REQUESTER)
            {
                Count += 1;
            }
        }

        if (Count >= TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_FRIEND_REQUEST).GlobalTypeValue)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001273));
            return;
        }

        if (SelectedChatListItemView != null)
        {
            // A guild line is resolved to an identity and DB index through the member list by
            // nickname. With no match, the code falls through to the global data check.
            if (SelectedChatListItemView._GuildChatData != null)
            {
                foreach (WD_GuildStruct.GuildUserInfo _GuildUserInfo in GuildManager.Instance.MyGuildUserList.elementVector)
                {
                    if (SelectedChatListItemView._GuildChatData.UserNickName == _GuildUserInfo.m_szUserNick)
                    {
                        ReqAddFriend(_GuildUserInfo.m_nIdentity, _GuildUserInfo.m_byDBIndex);
                        return;
                    }
                }
            }

            if (SelectedChatListItemView._GlobalChatData != null)
            {
                // Global lines carry no DB index, so 1 is passed.
                ReqAddFriend(SelectedChatListItemView._GlobalChatData.UserIdentity, 1);
            }  
        }
    }

    public void VisitUser()
    {
        if (SelectedChatListItemView != null)
        {
            //길드 방문
            if (SelectedChatListItemView._GuildChatData != null)
            {
                // Same lookup as AddFriend; a guild member is visited with their own DB index.
                foreach (WD_GuildStruct.GuildUserInfo _GuildUserInfo in GuildManager.Instance.MyGuildUserList.elementVector)
                {
                    if (SelectedChatListItemView._GuildChatData.UserNickName == _GuildUserInfo.m_szUserNick)
                    {
                        ReqVisitUser(_GuildUserInfo.m_szUserNick, _GuildUserInfo.m_nIdentity, _GuildUserInfo.m_byDBIndex);
                        return;
                    }
                }
            }

            if (SelectedChatListItemView._GlobalChatData != null)
            {
                // Global senders are visited with DB index 1, just as they are befriended.
                ReqVisitUser(SelectedChatListItemView._GlobalChatData.szUserNick, SelectedChatListItemView._GlobalChatData.UserIdentity, 1);
            }
        }
    }

    public void ReqChatChannelList()
    {
        // The three delegates go to AsyncSocket.AsyncProcess. The send delegate gets the receive
        // handler and passes it to Send, so the reply reaches recv_processor.
        AsyncSocketBase.Send_Process send_processor = null;
        AsyncSocketBase.Recv_Process recv_processor = null;
        AsyncSocketBase.Error_Process error_processor = null;

        send_processor = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ kProtocol = WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ.CreateInstance();

            if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ =========");

            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        recv_processor = delegate(object protocol)
        {
            ReaL.Protocol kPacket = (ReaL.Protocol)protocol;

            // Replies are told apart by their repository_id string; any other id is ignored.
            if (kPacket.repository_id() == "WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK")
            {
                WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK kProtocol = kPacket as WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK;

                if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK =========");

                // Empties the old list object, then swaps in the reply's list.
                ChatServerInfoList.elementVector.Clear();

                ChatServerInfoList = kProtocol.kList;

                if (_ChatSystemUI.PopList_Channel != null)
                {
                    _ChatSystemUI.PopList_Channel.items.Clear();
                }

                for (int i = 0; i < kProtocol.kList.elementVector.Count; i++)
                {
                    if (_ChatSystemUI.PopList_Channel != null)
                    {
                        _ChatSystemUI.PopList_Channel.items.Add(kProtocol.kList.elementVector[i].m_szServerName);

                        // The popup's selection moves to the server whose index equals the reply's
                        // m_nServerIndex. With no such server, the selection stays as it was and
                        // no join follows.
                        if (kProtocol.kList.elementVector[i].m_nServerIndex == kProtocol.m_nServerIndex)
                        {
                            _ChatSystemUI.PopList_Channel.selection = kProtocol.kList.elementVector[i].m_szServerName;
                        }
                    }
                }

                if (_ChatSystemUI.PopList_Channel != null)
                {
                    // The dropdown is raised 20 units for each item after the first. Example: 3
                    // items give −405 + 2 × 20 = −365.
                    int SetY = -405 + ((_ChatSystemUI.PopList_Channel.items.Count - 1) * 20);

                    _ChatSystemUI.PopList_Channel.DropdownPos_Y = SetY;
                }

                for (int i = 0; i < kProtocol.kList.elementVector.Count; i++)
                {
                    // Same switch as OnSelectionChange. When connected, the disconnect leads to a
                    // rejoin through the reconnect path. Unlike OnSelectionChange, it does not put
                    // back a cleared disconnect callback.
                    if (kProtocol.kList.elementVector[i].m_nServerIndex == kProtocol.m_nServerIndex)//자기가 속해있는 채널
                    {
                        if (SelectChannelIndex != kProtocol.m_nServerIndex)
                        {
                            SelectChannelIndex = kProtocol.m_nServerIndex;
                            UserDataManager.Instance.List_GlobalChatData.Clear();

                            if (ChatSocket.Instance != null)
                            {
                                ChatSocket.Instance.SettingChatServer(kProtocol.kList.elementVector[i].m_szServerIP, kProtocol.kList.elementVector[i].m_nServerPort, UserDataManager.Instance.GetUserDBKey());
                                if (ChatSocket.Instance.IsConnected())
                                {
                                    ChatSocket.Instance.DoDisconnect();
                                }
                                else
                                {
                                    ReqChatChannelJoin();
                                }
                            }
                        }

                        break;
                    }
                }
            }

            if (kPacket.repository_id() == "WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK")
            {
                WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK kProtocol = kPacket as WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK;

                if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK =========");

                // A list failure is reported as a town warning with the error code.
                TownMaster.Instance.DetectTownWarnning(kProtocol.m_wErrorCode, "WD_ProtocolCommunity");
            }
        };

        error_processor = delegate(Exception error)
        {
            Exception e = error;
        };

        AsyncSocket.Instance.AsyncProcess(send_processor, recv_processor, error_processor);
    }

    public void ReqWriteChatList(string Message)
    {
        // With no chat socket, nothing is sent and the input is left alone here.
        if (ChatSocket.Instance != null)
        {
            ChatSocket.Instance.SendChatToServer(Message);
            _ChatSystemUI.Input_ChatMsg.text = string.Empty;
        }
    }

    IEnumerator StartLockWriteBtn()
    {
        // Locks sending, waits SendMsgDealy seconds of scaled time, then unlocks. Stopping this
        // coroutine early would leave IsChatLock true.
        IsChatLock = true;

        yield return new WaitForSeconds(SendMsgDealy);

        IsChatLock = false;
    }

    //하위 유저 정보 요청
    public void ReqVisitUser(string NickName, Int64 FriendSeq, byte byServerSeq)
    {
        // Asks the game server for the target's town data. On ACK the data is saved to
        // UserDataManager.VisitUser and the game moves to the visit view.
        AsyncSocketBase.Send_Process send_processor = null;
        AsyncSocketBase.Recv_Process recv_processor = null;
        AsyncSocketBase.Error_Process error_processor = null;

        send_processor = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolCommunity.CCS_VISIT_USER_REQ kProtocol = WD_ProtocolCommunity.CCS_VISIT_USER_REQ.CreateInstance();

            if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolCommunity.CCS_VISIT_USER_REQ =========");

            // The Int64 identity is cast to Int32. C# casts are unchecked by default, so values
            // outside the Int32 range wrap.
            kProtocol.m_nVisiterIdentity = (Int32)FriendSeq;
            kProtocol.m_byDBIndex = byServerSeq;

            if( Debug.isDebugBuild )Debug.Log("CCS_VISIT_USER_REQ.m_byDBIndex: " + kProtocol.m_byDBIndex);
            if( Debug.isDebugBuild )Debug.Log("CCS_VISIT_USER_REQ.m_nUserIdentity: " + kProtocol.m_nVisiterIdentity);

            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        recv_processor = delegate(object protocol)
        {
            ReaL.Protocol kPacket = (ReaL.Protocol)protocol;

            if (kPacket.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_ACK")
            {
                WD_ProtocolCommunity.CSC_VISIT_USER_ACK kProtocol = kPacket as WD_ProtocolCommunity.CSC_VISIT_USER_ACK;

                if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolCommunity.CSC_VISIT_USER_ACK =========");

                // Nickname, identity and DB index come from the captured call arguments; level,
                // battle points, heroes and buildings come from the reply.
                UserDataManager.Instance.VisitUser.VisitUserNickName = NickName;
                UserDataManager.Instance.VisitUser.VisitUserSeq = FriendSeq;
                UserDataManager.Instance.VisitUser.VisitServerSeq = byServerSeq;
                UserDataManager.Instance.VisitUser.VisitUserLevel = kProtocol.m_wLevel;
                UserDataManager.Instance.VisitUser.VisitUserBattlePoint = kProtocol.m_nBattlePoint;
                UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo = kProtocol.m_kLeaderHeroInfo;
                UserDataManager.Instance.VisitUser.VisitUserHeroList = kProtocol.m_VisitHeroList;
                UserDataManager.Instance.VisitUser.VisitUserBuildingList = kProtocol.m_VisitBuildingList;
                UserDataManager.Instance.VisitUser.VisitUserFriendState = UserDataManager.Instance.FindStateToFriendDBKey(FriendSeq);

                // When the merged town-battle scene is in use, the terrain is closed in place;
                // otherwise the "FriendTown" scene is loaded by name.
                if (GlobalData.Instance.IsUseMergeTownBattleScene == true)
                {
                    TerrainManager.Instance.OnPlayTerrainClose(false, true);
                }
                else
                {
                    LevelLoadManager.LoadLevel("FriendTown");
                }
            }

            if (kPacket.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_NAK")
            {
                WD_ProtocolCommunity.CSC_VISIT_USER_NAK kProtocol = kPacket as WD_ProtocolCommunity.CSC_VISIT_USER_NAK;

                if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolCommunity.CSC_VISIT_USER_NAK =========");

                if (TownMaster.Instance != null)
                {
                    // Visit failures go to DetectTownError only when TownMaster exists.
                    TownMaster.Instance.DetectTownError(kProtocol.m_wErrorCode, "WD_ProtocolCommunity");
                }
            }
        };
        error_processor = delegate(Exception error)
        {
            Exception e = error;
        };

        AsyncSocket.Instance.AsyncProcess(send_processor, recv_processor, error_processor);
    }

    //친구 신청[대상]
    public void ReqAddFriend(Int64 FriendSeq, byte FriendServerSeq)
    {
        // Only one friend request may be in flight; presses made meanwhile are dropped.
        if (IsServerRequest == true)
            return;

        AsyncSocketBase.Send_Process send_processor = null;
        AsyncSocketBase.Recv_Process recv_processor = null;
        AsyncSocketBase.Error_Process error_processor = null;

        send_processor = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ =========");

            WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ kProtocol = WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ.CreateInstance();
            // The same Int32 cast as in ReqVisitUser applies to the friend identity.
            kProtocol.m_nFriendIdentity = (Int32)FriendSeq;
            kProtocol.m_byDBIndex = FriendServerSeq;

            if( Debug.isDebugBuild )Debug.Log("m_byDBIndex(서버) : " + kProtocol.m_byDBIndex);
            if( Debug.isDebugBuild )Debug.Log("m_nFriendIdentity(대상) : " + kProtocol.m_nFriendIdentity);

            // Set inside the send delegate, just before sending. Each outcome (ACK, NAK, error)
            // clears it.
            IsServerRequest = true;
            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        recv_processor = delegate(object protocol)
        {
            ReaL.Protocol kPacket = (ReaL.Protocol)protocol;

            if (kPacket.repository_id() == "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK")
            {
                WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK kProtocol = kPacket as WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK;

                if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK =========");

                // On success the button is disabled, the returned friend info is added to the
                // local list, which AddFriend's count reads, a notice is shown and the popup
                // closes.
                _ChatSystemUI.Btn_AddFriend.isEnabled = false;
                UserDataManager.Instance.MyFriendList.elementVector.Add(kProtocol.m_FriendInfo);
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001245));

                CloseUserInfo();
                IsServerRequest = false;

                PjwdLogUtility.Friend_Invite(kProtocol.m_FriendInfo.m_UserNick);
            }

            if (kPacket.repository_id() == "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK")
            {
                WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK kProtocol = kPacket as WD_ProtocolCommunity.CSC_REGISTER_FRIEND_NAK;

                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(kProtocol.m_wErrorCode, "WD_ProtocolCommunity");
                }

                IsServerRequest = false;
            }
        };

        error_processor = delegate(Exception error)
        {
            Exception e = error;

            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send_processor, recv_processor, error_processor);
    }

    #region PRIVATE CHAT_SERVER

    /// <summary>
    /// Reconnector created by OnDisconnected and destroyed by OnCompleteReconnect.
    /// </summary>
    private NetReconnector mReconnector = null;

    private void OnDisconnected(AsyncNetwork.DisconnectReason eReason)
    {
        // Ignores drops that arrive after this controller is gone.
        if (Instance == null || gameObject == null)
            return;

        // The address and port given here are empty and 0; each attempt calls OnTryReconnect,
        // which registers again through ChatSocket, whose target SettingChatServer already set.
        mReconnector = NetReconnector.Reconnect(
                            gameObject,
                            string.Empty,
                            0,  // default retry value
                            0f,  // 연결 실패시 재시도 까지의 시간. (즉시 재시도)
                            new NetReconnector.OnTryReconnect(this.OnTryReconnect),
                            new NetReconnector.OnCompleteReconnect(this.OnCompleteReconnect),
                            new NetReconnector.OnFailedReconnect(this.OnFailedReconnect));
    }

    private void OnTryReconnect()
    {
        // Once the budget is spent, tries return without touching the socket.
        if (MaxRetryCount <= 0)
            return;

        MaxRetryCount--;

        // Pending events and old connections are cleared before the register request goes out on
        // the chat socket.
        ChatSocket.Instance.ClearNetEventList();
        ChatSocket.Instance.ClearConnections(false);

        ReqChatChannelJoin();
    }

    private void OnCompleteReconnect()
    {
        // Also called by the register ACK. On a first join with no reconnector running, it does
        // nothing.
        if (mReconnector != null)
        {
            Destroy(mReconnector);
            mReconnector = null;
        }
    }

    private void OnFailedReconnect()
    {
    }

    //채팅 채널 정보 요청[가입]	
    public void ReqChatChannelJoin()
    {
        // Registers the user on the chat server the socket points at, sending the user's identity,
        // nickname, level, leader hero, battle points and the chat key from community data.
        AsyncSocketBase.Send_Process send_processor = null;
        AsyncSocketBase.Recv_Process recv_processor = null;
        AsyncSocketBase.Error_Process error_processor = null;

        send_processor = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolChat.CCTS_USER_REGISTER_REQ kProtocol = WD_ProtocolChat.CCTS_USER_REGISTER_REQ.CreateInstance();

            if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolChat.CCTS_USER_REGISTER_REQ =========");

            // Same Int32 narrowing of the user DB key as in the other requests.
            kProtocol.m_nUserIdentity = (Int32)UserDataManager.Instance.GetUserDBKey();
            kProtocol.m_szUserNick = UserDataManager.Instance.GetMyNick();
            kProtocol.m_nUserLevel = (short)UserDataManager.Instance.GetLevel();
            kProtocol.m_nLeaderHeroIndex = UserDataManager.Instance.GetLeaderHeroIndex();
            kProtocol.m_nBattlePoint = UserDataManager.Instance.GetBP();

            kProtocol.m_szKey = UserDataManager.Instance.GetUserCommunity().m_kChatKey;

            ChatSocket.Instance.Send(kProtocol, recv_proc);
        };

        recv_processor = delegate(object protocol)
        {
            ReaL.Protocol kPacket = (ReaL.Protocol)protocol;

            if (kPacket.repository_id() == "WD_ProtocolChat.CTSC_USER_REGISTER_ACK")
            {
                WD_ProtocolChat.CTSC_USER_REGISTER_ACK kProtocol = kPacket as WD_ProtocolChat.CTSC_USER_REGISTER_ACK;

                if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolChat.CTSC_USER_REGISTER_ACK =========");

                // A successful register ends any running reconnect cycle.
                OnCompleteReconnect();
            }

            if (kPacket.repository_id() == "WD_ProtocolChat.CTSC_USER_REGISTER_NAK")
            {
                WD_ProtocolChat.CTSC_USER_REGISTER_NAK kProtocol = kPacket as WD_ProtocolChat.CTSC_USER_REGISTER_NAK;

                if( Debug.isDebugBuild )Debug.Log("========= WD_ProtocolChat.CTSC_USER_REGISTER_NAK =========");

                // Register failures show a town warning. The reconnector, if one exists, is left
                // running.
                TownMaster.Instance.DetectTownWarnning(kProtocol.m_wErrorCode, "WD_ProtocolChat");
            }
        };

        error_processor = delegate(Exception error)
        {
            Exception e = error;
        };

        ChatSocket.Instance.AsyncProcess(send_processor, recv_processor, error_processor);
    }

    #endregion
}
