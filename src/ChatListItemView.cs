/*
 * Data holder for one chat row: message kind, sender name, chat record, label and select button.
 */
using UnityEngine;
using TBL;

public class ChatListItemView : MonoBehaviour {

	public bool IsGuildMsg = false;
    public string UserName = string.Empty;
	public GuildChatData _GuildChatData;
	public GlobalChatData _GlobalChatData;
	public UILabel Label_Msg;
	public UIButtonMessage Msg_Select;
}
