using UnityEngine;

/// <summary>
/// Asks the guild master to confirm kicking a member; its OK button sends Guild_MyMenuView.DoKickOut.
/// </summary>
public class GuildMemberKickOutWindowView : MonoBehaviour
{
    public UILabel Label_UserNick;

    public void SettingView(string UserNick)
    {
        if (Label_UserNick != null)
            Label_UserNick.text = UserNick;
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
