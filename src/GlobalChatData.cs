using UnityEngine;

/// <summary>
/// One line of the global chat: a player's message as broadcast by the chat server, or a system
/// line (IsSystemMessage) shown in kColor.
/// </summary>
public class GlobalChatData
{
    public long UserIdentity;
    public string szUserNick = string.Empty;
    public short UserLevel;
    public int LeaderHeroIndex;
    public int BattlePoint;
    public string zMessage = string.Empty;
    public bool IsSystemMessage;
    public Color kColor = Color.white;
}
