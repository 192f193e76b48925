using UnityEngine;

public class SecurityManager : MonoBehaviour
{
    public AndroidJavaObject activity;
	
	private void Awake()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		} 
	}

    private static SecurityManager _instance = null;

    public static SecurityManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(SecurityManager)) as SecurityManager;

                if (_instance == null)
                {
                    _instance = new GameObject("SecurityManager").AddComponent<SecurityManager>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }
            return _instance;
        }
    }

	void OnApplicationPause(bool isPause)
	{
		if(isPause == false)
		{
			if (mIsOnSocialUI) {
				NFreeSDKManager.Instance.SetProcessingFlag (false);
			}
			mIsOnSocialUI = false;
		}
	}

	private bool mIsOnSocialUI;
	private void SetUISocialOn()
	{
		mIsOnSocialUI = true;
		NFreeSDKManager.Instance.SetProcessingFlag (true);
	}


	public void SavePIDToClipboard(string szData)
	{
		NFreeUtils.CopyToClipBoard (szData, TableManager.GetETCString (350002097));
	}
    
	// google play
	public void DoDisconnectGooglePlay( string szValue )
	{
		NFreeGooglePlus.SignOut ();
	}

	public string GetGPGSID()
	{
		return NFreeSession.GetInstance().GetChannelID( NFreeChannel.GooglePlus );
	}

	public bool IsGPGSSignIn()
	{
		string szId = GetGPGSID ();
		if (szId == null || szId.Length <= 0) {
			return false;
		}
		return true;
	}

	public string GetAppleGameCenterID()
	{
		return NFreeSession.GetInstance().GetChannelID( NFreeChannel.AppleGameCenter );
	}

	public bool IsAppleGameCenterSignIn()
	{
		string szId = GetAppleGameCenterID ();
		if (szId == null || szId.Length <= 0) {
			return false;
		}
		return true;
	}

	public void SignInGPGS()
	{
	}

	public void SignOutGPGS()
	{
		NFreeGooglePlus.SignOut ();
	}

	public void ShowAchievementUI()
	{
		#if UNITY_ANDROID
		if( Application.platform == RuntimePlatform.Android )
		{
			NFreeGooglePlus.ShowAchievementUI();
			SetUISocialOn();
		}
		#endif
	}
	
	public void ShowLeaderBoardUI( string szLeaderBoardID )
	{
		#if UNITY_ANDROID
		if( Application.platform == RuntimePlatform.Android && IsGPGSSignIn())
		{
			NFreeGooglePlus.ShowLeaderBoardUI(szLeaderBoardID);
			SetUISocialOn();
		}
		#endif
	}

	public void ReportScore( string szLeaderBoardID , int iScore )
	{
		#if UNITY_ANDROID
		if (Application.platform == RuntimePlatform.Android && IsGPGSSignIn())
		{
			NFreeGooglePlus.ReportScore( szLeaderBoardID , iScore );
		}
		#endif
	}

	


	public void ReportAchievement(string szAchievementID, int iPercentage)
	{
		#if UNITY_ANDROID
		if( Application.platform == RuntimePlatform.Android)
		{
			NFreeGooglePlus.SetAchievement( szAchievementID, iPercentage );
		}
		#endif
	}


	public void ShowToastMessage( string szMessage )
	{
		NFreeUtils.ShowToastMessage(szMessage, 0);
	}

	public void OnConnectedGPGS( string szResult )
	{
		if (NewLoginViewController.Instance == null) {
			return;
		}		
		NewLoginViewController.Instance.OnConnectedGPGS();
	}

	public void OnFailureGPGS( string szResult )
	{
		if (NewLoginViewController.Instance == null) {
			return;
		}		
		NewLoginViewController.Instance.OnDisconnectedGPGS();
	}
}
