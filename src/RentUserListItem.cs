/*
 * Fills one user row from friend info: the nick and level labels, and a sale sprite shown only on
 * friend-type rows. The info is kept in RentUserInfo for selection handlers.
 */
using UnityEngine;

public class RentUserListItem : MonoBehaviour
{
    public UISprite Sprite_UserThumbnail = null;
    public UILabel Label_UserNick = null;
    public UILabel Label_UserLv = null;
    public UILabel Label_GuildName = null;
    public UILabel Label_GuildLv = null;
	public UISprite Sprite_Sale = null;
    [ HideInInspector ] public bool IsFriendType = false;
    [HideInInspector]
    public WD_Struct.FriendInfo RentUserInfo = null;

    public void SettingData( WD_Struct.FriendInfo kInfo, bool bFriendType )
    {
        IsFriendType = bFriendType;
        RentUserInfo = kInfo;

        Label_UserNick.text = kInfo.m_UserNick;
        Label_UserLv.text = kInfo.m_nLevel.ToString();

		Sprite_Sale.gameObject.SetActive( IsFriendType );
    }
}
