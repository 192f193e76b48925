/*
 * Fills a battle user panel with level, nickname, leader hero thumbnail, realtime icon and BP
 * labels. The battle overload picks the thumbnail, and for the defending side it shows or hides
 * the thumbnail and hide-info object by NetBattleData battle type. The string overload only sets
 * level and name and turns off the realtime icon. Every widget reference is null-checked, so any
 * of them can be left unassigned.
 */
using UnityEngine;

public class UserInfoView : MonoBehaviour 
{
	#region IDE

	public UISprite Thumbnail;
	public UILabel Level;
	public UILabel Name;
	public GameObject Obj_BPParent;
	public UILabel WinBP;
	public UILabel LoseBP;

	public UILabel			RealWinBP;
	public UILabel			ConsecutiveWinBP;
	public UILabel			RealLoseBP;

	public UISprite IconAttacker;
	public UISprite IconDefender;

	public GameObject Obj_Realtime;

	public GameObject Obj_HideInfo;

	#endregion

	#region Func.

	//! 유저의 데이터를 셋팅함
	public void SettingData(WD_Struct.BattleUserData kData, bool bAttacker)
	{
		if(null != Level)
        {
            Level.text = kData.m_wLevel.ToString();
        }

        if(null != Name)
        {
            Name.text = kData.m_szUserNick.ToString();
        }

   		// 리얼타임 아이콘은 켜줄수 없음..
		if( null != Obj_Realtime ) Obj_Realtime.SetActive(false);
		
		// BP표시는 끔
		if( null !=	Obj_BPParent) Obj_BPParent.SetActive(false);

		if( null != NetBattleData.Instance )
		{
			if( NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.IsNetGuildWarType() )
			{
				// In net PvE and guild war the thumbnail shows the local user's leader hero rather
				// than the one in kData.
				if( null != Thumbnail ) Thumbnail.spriteName = TableManager.GetHeroResource((int)UserDataManager.Instance.GetLeaderHeroIndex()).SpriteName1;
			}
			else
			{
				if( null != Thumbnail ) Thumbnail.spriteName = TableManager.GetHeroResource((int)kData.m_nLeaderHeroIndex).SpriteName1;
			}
		}
		else
		{
			if( null != Thumbnail ) Thumbnail.spriteName = TableManager.GetHeroResource((int)kData.m_nLeaderHeroIndex).SpriteName1;
		}
		
		// 방어팀일 경우 썸네일과 정보 숨김 표시를 처리함
		if ( !bAttacker )
		{
			if( null != NetBattleData.Instance )
			{
				// Defenders in net PvE or guild war have both the thumbnail and the hide-info
				// object hidden. In every other case, including when there is no NetBattleData,
				// both are shown.
				if ( NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.IsNetGuildWarType() )
				{
					if( null != Thumbnail ) Thumbnail.gameObject.SetActive(false);

					if( null != Obj_HideInfo ) Obj_HideInfo.gameObject.SetActive(false);
				}
				else
				{
					if( null != Thumbnail ) Thumbnail.gameObject.SetActive(true);

					if( null != Obj_HideInfo ) Obj_HideInfo.gameObject.SetActive(true);
				}
			}
			else
			{
				if( null != Thumbnail ) Thumbnail.gameObject.SetActive(true);

				if( null != Obj_HideInfo ) Obj_HideInfo.gameObject.SetActive(true);
			}
		}
    }

	//! 유저의 데이터를 셋팅함
	public void SettingData(string szNick , int iLevel , int iBP)
	{
		if(null != Level)
		{
			Level.text = iLevel.ToString();
		}
		
		if(null != Name)
		{
			Name.text = szNick.ToString();
		}
		
		// 리얼타임 아이콘은 켜줄수 없음..
		if( null != Obj_Realtime ) Obj_Realtime.SetActive(false);
	}

	//! 리얼타임 아이콘을 표시 할건지에 대한 여부
	public void ShowRealtimeIcon(bool bFlag)
	{
		if( null != Obj_Realtime ) Obj_Realtime.SetActive(bFlag);
	}

	//! 공격팀의 BP를 표시함
	public void ShowPvPBPForAttacker(bool bShow, int iBP = 0, int iWinBP = 0, int iLoseBP = 0, int iRealWinBP = 0, int iConsecutiveWinBP = 0, int iRealLoseBP = 0)
	{
		// Obj_BPParent visibility follows bShow, but the labels below are written whether or not
		// it is shown.
		if( null != Obj_BPParent ) Obj_BPParent.SetActive(bShow);

		if( null != WinBP )
		{
			// Positive values get a plus sign, negatives keep the minus from ToString and zero
			// shows "0": 15 gives "+15" and -7 gives "-7". The other four labels follow the same
			// rule.
			if( 0 < iWinBP )
			{
				WinBP.text = "+" + iWinBP.ToString();
			}
			else if( iWinBP < 0 )
			{
				WinBP.text = iWinBP.ToString();
			}
			else
			{
				WinBP.text = "0";
			}
		}

		if( null != LoseBP )
		{
			if( 0 < iLoseBP )
			{
				LoseBP.text = "+" + iLoseBP.ToString();
			}
			else if( iLoseBP < 0 )
			{
				LoseBP.text = iLoseBP.ToString();
			}
			else
			{
				LoseBP.text = "0";
			}
		}

		if( null != RealWinBP )
		{
			if( 0 < iRealWinBP )
			{
				RealWinBP.text = "+" + iRealWinBP.ToString();
			}
			else if( iRealWinBP < 0 )
			{
				RealWinBP.text = iRealWinBP.ToString();
			}
			else
			{
				RealWinBP.text = "0";
			}
		}

		if( null != ConsecutiveWinBP )
		{
			if( 0 < iConsecutiveWinBP )
			{
				ConsecutiveWinBP.text = "+" + iConsecutiveWinBP.ToString();
			}
			else if( iConsecutiveWinBP < 0 )
			{
				ConsecutiveWinBP.text = iConsecutiveWinBP.ToString();
			}
			else
			{
				ConsecutiveWinBP.text = "0";
			}
		}

		if( null != RealLoseBP )
		{
			if( 0 < iRealLoseBP )
			{
				RealLoseBP.text = "+" + iRealLoseBP.ToString();
			}
			else if( iRealLoseBP < 0 )
			{
				RealLoseBP.text = iRealLoseBP.ToString();
			}
			else
			{
				RealLoseBP.text = "0";
			}
		}
	}

	//! 방어팀의 BP를 표시함
	public void ShowPvPBPForDefender(bool bShow, int iBP = 0)
	{
		// Outside the Windows and macOS editors the defender's BP stays hidden whatever bShow
		// says.
		if ( Application.platform != RuntimePlatform.WindowsEditor && 
			 Application.platform != RuntimePlatform.OSXEditor )
		{
			bShow = false;
		}
		
		// Also hidden outside PvP, including when NetBattleData.Instance is null, as in
		// SettingData.
		if ( null == NetBattleData.Instance || NetBattleData.Instance.IsNetPvPType() == false )
		{
			bShow = false;
		}

		if( null != Obj_BPParent ) Obj_BPParent.SetActive(bShow);

		// WinBP gets the raw iBP with no sign formatting, unlike the attacker labels; 15 shows as
		// "15".
		if( null != WinBP ) WinBP.text = iBP.ToString();
	}

	#endregion
}
