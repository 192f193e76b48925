/*
 * Holds one guild chat line: message type, author nickname, text and write time; the type starts
 * at GMT_MAX until set.
 */
using UnityEngine;

using WD_Define;
using WD_Struct;
using WD_ProtocolGuild;

public class GuildChatData
{	
	public WD_Define.GUILD_MESSAGE_TYPE		MsgType						= WD_Define.GUILD_MESSAGE_TYPE.GMT_MAX;// NetWork
	public string							UserNickName				= string.Empty;
	public string							Msg							= string.Empty;
	public string							WriteTime					= string.Empty;
}
