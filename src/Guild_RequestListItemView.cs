/// <summary>
/// A request to join the guild: a member row with the requester's account and an accept button.
/// </summary>
public class Guild_RequestListItemView : Guild_MemberListItemView
{
    public long UserSeq;
    public byte byServerSeq;
    public UIButtonMessage Msg_Accept;
}
