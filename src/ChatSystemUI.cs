using UnityEngine;
using System.Collections.Generic;
using TBL;

/// <summary>
/// Chat window fields; the two static text lists are shared across all instances and outlive scene
/// reloads.
/// </summary>
public class ChatSystemUI : MonoBehaviour {

	public static List<string> GlobalTextList = new List<string>();
	public static List<string> GuildTextList = new List<string>();
    public GameObject Obj_ChatBtn;
    public GameObject Obj_FirstGuide;
    public GameObject Obj_MainChat;

    public UIGrid Grid_MainChat;//월드채팅 내역
    public UIGrid Grid_GuildChat;//길드채팅 내역
    public UIInput Input_ChatMsg;//메세지 인풋박스

    public GameObject Obj_GuildChannel;
    public GameObject Obj_ChatListItem;

    public GameObject Obj_ChannelList;
    public UIGrid Grid_ChannelList;//채널 리스트 Box 
    public GameObject Obj_ChannelListItem;//채널 리스트 아이템

    public GameObject Obj_UserInfo;
    public UILabel Label_UserLV;//상대방 LV 표시
    public UILabel Label_UserName;//상대방 이름 표시
    public UIImageButton Btn_SendMsg;//메세지 전송 버튼
    public UIImageButton Btn_SendMsg_Disable;//메세지 전송 버튼
    public UIImageButton Btn_AddFriend;//친구 신청 버튼
    public UIImageButton Btn_VisitUser;//상대 마을 가기 버튼

    public GameObject Obj_ChatIconNewNotice;
    public GameObject Obj_NowChannelNewNotice;

    public UIDraggablePanel DraggablePanel_MainChat;
    public UIDraggablePanel DraggablePanel_GuildChat;

    public UICheckbox CheckBok_Global;
    public UICheckbox CheckBok_Guild;

    /// <summary>
    /// Channel selection popup for world chat.
    /// </summary>
    public UIPopupList PopList_Channel;

    //길드 없을때
    public GameObject Obj_NoHaveGuild;

    /// <summary>
    /// Text lists that render the world and guild chat histories.
    /// </summary>
    public UITextList GlobalChat_Text;
    public UITextList GuildChat_Text;
}
