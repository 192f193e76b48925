/*
 * Entry points for leaderboard, achievement and account screens. Each click handler first checks a
 * game flag and the Google Play connection reported by NFreeSDKManager; when not connected it
 * opens the no-sign-in popup. When connected, it asks SecurityManager whether the GPGS session is
 * signed in before reporting data and opening the platform UI. Popups register a back-button
 * message so the back key calls the matching close method on this GameObject. On iOS, account
 * registration first waits for an asynchronous Game Center check.
 */
using UnityEngine;
using NFreeSDKDefines;

public class GPGS : MonoBehaviour
{
	public enum ShowType
	{
		NONE,			// 로그인만 시키기
		LEADER_BOARD,	// 리더보드 보여줌
		ACHIEVEMENT,	// 업적목록 보여줌
	};
	
	public GameObject NoSignIn_Obj;

	static NFreeSDKManager.DelegateGameCenterAuthenticated showAppleGameCenterDelegate;

	/// <summary>
	/// Picks the Android or iOS code from the leaderboard table row; any other platform, or a
	/// missing row, gives an empty string.
	/// </summary>
	public static string GetLeaderBoardID()
	{
		TBL.WD_Publish.Leaderboard.Values value = TableManager.GetLeaderboardCode();
		if (value == null)
		{
			return string.Empty;
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			return value.AOS_Code;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return value.IOS_Code;
		}
		
		return string.Empty;
	}
	void Start () 
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			GPGSActivate();
		}
		
	}
	public void GPGSActivate()
	{
        
	}
	/// <summary>
	/// ShowLeaderBoard and ShowAchievements call this when SecurityManager reports no GPGS sign-in.
	/// </summary>
	public void LogIn(ShowType showType)
	{
		return;
	}
	
	public void SignOut()
	{
		SecurityManager.Instance.SignOutGPGS();
	}

	// NoSignIn Popup Set
	public void OpenNoSignInPopup()
	{
		if(NoSignIn_Obj != null)
		{
			NoSignIn_Obj.SetActive(true);
		}
		// Registered even when NoSignIn_Obj is null, so the back key still reaches
		// OffNoSignInPopup.
		BackButtonManager.Instance.AddBackMessage(this.gameObject , "OffNoSignInPopup");
	}
	public void OffNoSignInPopup()
	{
		if(NoSignIn_Obj != null)
		{
			NoSignIn_Obj.SetActive(false);
		}
	}
	/// <summary>
	/// Hides the popup, then runs the same Setting view, account category and account-manage
	/// sequence that GoRegistAccount uses.
	/// </summary>
	public void GoToAccountManage()
	{
		OffNoSignInPopup();
		TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Setting, false);
		TownMaster.Instance._SettingViewController.ForceSelectCategory(SettingViewController.eSetting.ACCOUTN);
		TownMaster.Instance._SettingViewController.ClickAccountManage();	
	}
	
	public void OpenAccountMenu()
	{
		if (NFreeSDKManager.Instance.IsConnectGooglePlay())
		{
			
			// Without a TownMaster the menu is not opened and no back message is registered.
			if( TownMaster.Instance != null )
			{
				TownMaster.Instance._TownAccountController.OpenAccountMenuWindow();
				BackButtonManager.Instance.AddBackMessage(this.gameObject , "CloseAccountMenu");
			}
		}
		else
		{
			OpenNoSignInPopup();
		}
	}
	
	public void CloseAccountMenu()
	{
		if( TownMaster.Instance != null )
		{
			TownMaster.Instance._TownAccountController.CloseAccountMenuWindow();
        }
	}
	
	public void ClickShowLeaderBoard()
	{
		// Leaderboard clicks are ignored while the tutorial is running.
		if(GlobalData.Instance.IsTutorialPlaying)
		{
			return;
		}
		
		if(NFreeSDKManager.Instance.IsConnectGooglePlay())
		{
			ShowLeaderBoard(ShowType.LEADER_BOARD);
		}
		else
		{
			OpenNoSignInPopup();
		}	
	}
	
	public void ShowLeaderBoard(ShowType showType)
	{
		if(SecurityManager.Instance.IsGPGSSignIn())
		{
			SendBoardScore();
		}
		else
		{
			LogIn(showType);
		}
	}
	
	
	// Score Write
	public void SendBoardScore()
	{
		// Submits the player's current BP as the score, then opens the UI for the same leaderboard
		// ID.
		SecurityManager.Instance.ReportScore(GetLeaderBoardID(), UserDataManager.Instance.GetBP());
		SecurityManager.Instance.ShowLeaderBoardUI(GetLeaderBoardID());
	}
	
	// Achievement
	public void ClickShowAchievement()
	{
		// Achievement clicks are ignored unless phone auto-login is set.
		if(GlobalData.Instance.PhoneAutoLogin == false)
			return;
		if(NFreeSDKManager.Instance.IsConnectGooglePlay())
		{
			ShowAchievements(ShowType.ACHIEVEMENT);
		}
		else
		{
			OpenNoSignInPopup();
		}
	}
	public void ShowAchievements(ShowType showType)
	{
		if(SecurityManager.Instance.IsGPGSSignIn())
		{
			ReportAchievement();
		}
		else
		{
			LogIn(showType);
		}
	}
	
	/// <summary>
	/// Opens the achievement UI only for a GPGS session; a Game Center-only session sees nothing
	/// here.
	/// </summary>
	void LoadAchievement()
	{
		if(SecurityManager.Instance.IsGPGSSignIn())
		{
			SecurityManager.Instance.ShowAchievementUI();
		}
	}
	
	/// <summary>
	/// Re-reports every owned achievement as 100 percent, then shows the list; an empty list goes
	/// straight to the UI.
	/// </summary>
	void ReportAchievement()
	{
		int questCount = QuestManager.Instance.MyAchievementList.Count;
		
		if(questCount == 0)
		{
			LoadAchievement();
		}
		else
		{
			foreach(string id in QuestManager.Instance.MyAchievementList)
			{
				if(NFreeSDKManager.IsMobilePlatform())
				{
					if(SecurityManager.Instance.IsGPGSSignIn() || SecurityManager.Instance.IsAppleGameCenterSignIn())
					{
						SecurityManager.Instance.ReportAchievement(id, 100);
					}
				}
			}
			
			LoadAchievement();
		}
	}

	public static void ReportAchievement(string szID, float fPercent)
	{
		// Only completions are sent: 99.9 is dropped, while 100.0 becomes 100 and 150.5 becomes
		// 150 through the int cast.
		if(fPercent < 100.0f) return;

		if(NFreeSDKManager.IsMobilePlatform())
		{
			if(SecurityManager.Instance.IsGPGSSignIn() || SecurityManager.Instance.IsAppleGameCenterSignIn())
			{
				SecurityManager.Instance.ReportAchievement(szID, (int)fPercent);
			}
		}
	}
	
	public void GoRegistAccount()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The overlay is hidden in every callback branch: success, timeout or any other
			// result.
			CommonProcessingViewWithBG.Instance.ShowProcessingView(true);
			
			NFreeSDKManager.Instance.CheckGameCenterAuthenticated(
			(NFreeResult eResult) =>
			{
				if(eResult == NFreeResult.SUCCESS)
				{
					CommonProcessingViewWithBG.Instance.ShowProcessingView(false);
					
					TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Setting, false);
					TownMaster.Instance._SettingViewController.ForceSelectCategory(SettingViewController.eSetting.ACCOUTN);
					TownMaster.Instance._SettingViewController.ClickAccountManage();
				}
				else if(eResult == NFreeResult.TIMEOUT)
				{
					CommonProcessingViewWithBG.Instance.ShowProcessingView(false);
					
					// Clearing onOKMethod stops a callback left by an earlier popup from running
					// when this one is confirmed.
					CommonPopupView.Instance.onOKMethod = null;
					CommonPopupView.Instance.ShowWindow(string.Empty, 
                        TableManager.GetETCString(350003468),
                        false);
				}
				else
				{
					CommonProcessingViewWithBG.Instance.ShowProcessingView(false);
				}
			}
			);
			
		}
		else
		{
			TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Setting, false);
			TownMaster.Instance._SettingViewController.ForceSelectCategory(SettingViewController.eSetting.ACCOUTN);
			TownMaster.Instance._SettingViewController.ClickAccountManage();
		}
	}
}
