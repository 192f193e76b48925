/*
 * Groups a player's level, nickname, BP labels and thumbnail so SetActive shows or hides them
 * together, skipping any reference that is unassigned.
 */
using UnityEngine;

[System.Serializable]
public class BattleUserInfo 
{
	public UILabel UserLv;
	public UILabel UserNick;
	public UILabel UserBP;
	public UISprite UserThumbnail;

	public void SetActive(bool bFlag)
	{
		if(UserLv != null)
			UserLv.gameObject.SetActive(bFlag);
		if(UserNick != null)
			UserNick.gameObject.SetActive(bFlag);
		if(UserBP != null)
			UserBP.gameObject.SetActive(bFlag);
		if(UserThumbnail != null)
			UserThumbnail.gameObject.SetActive(bFlag);
	} 
}
