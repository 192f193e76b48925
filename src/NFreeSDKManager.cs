/*
 * Wraps the NFree SDK session for a Unity game as one persistent singleton. It covers sign-in,
 * linking Facebook, Google Play and Game Center channels, local and remote push notifications,
 * Facebook posts and invites, coupon redemption and Game Center authentication. Most operations
 * call an SDK or socket method with a private callback, and that callback forwards the result to a
 * public delegate field that UI code assigns beforehand. Connect callbacks store the SDK's channel
 * option list, and the option-selection methods and ReqPreviousAccountInfo read it later, so they
 * must run after a connect. The mIsProcessing flag is shared by channel, Facebook and coupon work
 * to mark an operation in flight.
 */
global using SolriTroSDKManager = NFreeSDKManager; // the newer name
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ReaL;
using Tapjoy;

public class NFreeSDKManager : MonoBehaviour {

	public delegate void OnPostAuthProcessDelegate(NFreeResult result, AccountKind kind);
	public delegate void OnAuthUsedChannelDelegate(string szNick, int iLevel);
	public delegate void OnDisconnectChannelDelegate(NFreeResult result, AccountKind kind);
	public delegate void OnSelectCancelConnectOptionDelegate(NFreeResult result, NFreeChannel channelType);
	public delegate void OnSelectChannelConnectOptionDelegate(NFreeResult result, NFreeChannel channelType);
	public delegate void OnPostFacebookFriendReq();
	public delegate void OnBuyCloseProcessingDelegate();
	public delegate void OnBuyResultDelegate(int iErrorCode);
	public delegate void OnSignFinished(bool bResult);
	public delegate void OnWithDrawalAccount();
	public delegate void ShowNoAdmitPopup();
	public delegate void ShowFenretoManagerWarnning(string szMessage, NewLoginViewController.WarningState eWarningState);
    public delegate void DelegateCompleteRemainTransaction(int nCount, int nAmount);
    public delegate void DelegateCompleteCouponRemainTransaction(int nCount);
    public delegate void DelegateProcessCoupon();
	public delegate void DelegateGameCenterAuthenticated(NFreeResult eResult);

    /// <summary>
    /// Timeout in seconds that CheckGameCenterAuthenticated hands to the CheckTimer coroutine.
    /// </summary>
    private const float GAMECENTER_TIMEOUT_TIME = 15f;

	/// <summary>
	/// Set only by SetSDKURL and returned as is by GetSDKURL; it stays empty when SetZone is used
	/// instead.
	/// </summary>
	public string mSDKURL = string.Empty;
	public ServerConfigure Conf;
	/// <summary>
	/// Filled by the connect callbacks for Facebook, Game Center and Google Play.
	/// CancleChannelConnectOption, CreateChannelConnectOption and UpdateChannelConnectOption index
	/// it without a null check, so they need a connect callback to have run first;
	/// LoadChannelConnectOption returns early while it is null.
	/// </summary>
	private List<NFreeChannelOption> mChannelConnectOptionList;

	/// <summary>
	/// Receives the outcome of each channel connect, tagged with the AccountKind that was
	/// attempted. It also receives failed new or reload option selections, tagged AccountKind.NONE.
	/// </summary>
	public OnPostAuthProcessDelegate onPostAuthProcessDelegate;
	public OnAuthUsedChannelDelegate onAuthUsedChannelDelegate;
	public OnDisconnectChannelDelegate onDisconnectChannelDelegate;
	public OnSelectCancelConnectOptionDelegate onSelectCancelConnectOptionDelegate;
	public OnSelectChannelConnectOptionDelegate onSelectChannelConnectOptionDelegate;
	public OnPostFacebookFriendReq onPostFacebookFriendReq;
	public OnBuyCloseProcessingDelegate onBuyCloseProcessing;
	public OnBuyResultDelegate onBuyResult;
	/// <summary>
	/// Overwritten on every StartLogin call, so only the latest caller's callback is invoked when
	/// sign-in finishes.
	/// </summary>
	public OnSignFinished onSignFinished;
	public OnWithDrawalAccount onWithDrawalAccountDelegate;
	public ShowNoAdmitPopup showNoAdmitPopup;
	/// <summary>
	/// Receives each sign-in failure message along with the warning state the login view should
	/// show.
	/// </summary>
	public ShowFenretoManagerWarnning showFenretoManagerWarnning;
	[NonSerializedAttribute]
	[HideInInspectorAttribute]
	public bool isClickedGamecenter = false;

	public PushManager mPushManager = new PushManager();

	/// <summary>
	/// Remembers which post PostStatusUpdateToFacebook sent, so OnPostStatusUpdate can pick the
	/// matching notice and log entry. It stays Max until a supported kind is posted.
	/// </summary>
	private FacebookUpdate facebookUpdateKind = FacebookUpdate.Max;

	[NonSerializedAttribute]
	[HideInInspectorAttribute]
	public string szPayment = string.Empty;

	[NonSerializedAttribute]
	[HideInInspectorAttribute]
	public bool mSignIn = false;

	bool mIsShowReview = false;
	bool mIsInGCLogin = false;
	bool mIsSignIn = false;
    bool mInitMATSDK = false;
	bool mInitSignIn = false;
    bool mInitIAP = false;
	bool IsCreateSession = false;
	/// <summary>
	/// Keeps OnSignIn from opening the Game Center URL more than once during this object's
	/// lifetime.
	/// </summary>
	bool bCallFromFullscreen = false;

    /// <summary>
    /// Shared singleton reference. Awake sets it to the first instance and destroys any later
    /// copies.
    /// </summary>
    public static NFreeSDKManager mInstance;

	[NonSerializedAttribute]
	[HideInInspectorAttribute]
	public bool _isStarted = false;

	// Public Function
    public static NFreeSDKManager Instance
    {
        get
        {
            // Looks for an existing component in the loaded scenes first. Only when none exists
            // does it instantiate the "Manager/NFreeSDKManager" prefab from Resources and keep it
            // across scene loads.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(NFreeSDKManager)) as NFreeSDKManager;
                if (mInstance == null)
                {
                    GameObject gameObject = (GameObject)Instantiate(Resources.Load("Manager/NFreeSDKManager"));
                    gameObject.name = "NFreeSDKManager";

                    mInstance = gameObject.GetComponent<NFreeSDKManager>();
                    DontDestroyOnLoad(gameObject);
                }
            }
            return mInstance;
        }
    }

	void OnApplicationQuit()
	{
		// Quitting the app writes the logout log entry; nothing else is torn down here.
		DoProcessLogout();
	}

    /// <summary>
    /// Set while an SDK or coupon operation is in flight. ShowCouponView and
    /// DoProcessCouponRemainTransactions refuse to start while it is true.
    /// </summary>
    bool mIsProcessing = false;
    /// <summary>
    /// Counts coupons the server acknowledged during one remain-transaction run. It is reset to
    /// zero at the start of each run.
    /// </summary>
    int mProcessedCoupontCount = 0;
    /// <summary>
    /// Position in mProcessCouponList of the coupon being verified. Coupons are handled one at a
    /// time, in list order.
    /// </summary>
    int mRemainTransactionIndexer = 0;
    List<NFreeCouponInfo> mProcessCouponList = new List<NFreeCouponInfo>();

	public bool IsProcessing()
	{
        return mIsProcessing;
	}

	public void SetProcessingFlag(bool bFlag)
	{
        mIsProcessing = bFlag;
		// Each SDK callback that ends an operation clears the flag through here, so the socket's
		// ping receive timeout is also reset at that point.
		if (bFlag == false)
		{
			AsyncSocket.Instance.SetPingReceiveTimeOut();
		}
	}

	public void DoProcessLogout()
	{
        PjwdLogUtility.LogOut();
	}

    void Awake()
    {
        // The first instance to wake claims the singleton and survives scene loads. Any other
        // copy, for example from a scene that also contains the prefab, destroys its own
        // GameObject.
        if (mInstance == null || mInstance == this)
        {
            mInstance = this;
            DontDestroyOnLoad(this.gameObject);
        } 
        else
            Destroy(this.gameObject);
    }

	public void SetZone(string szZone)
	{
		// Both SetZone and SetSDKURL create the session before configuring it, so the zone or URL
		// is applied to the new session.
		IsCreateSession = true;
		NFreeSession.CreateSession();
		NFreeConfig.SetZone(szZone);
	}

	public void SetSDKURL(string szURL)
    {
		IsCreateSession = true;		
		NFreeSession.CreateSession();
		NFreeConfig.SetCustomURL(szURL);
		mSDKURL = szURL;
	}

	public string GetSDKURL()
	{
		return mSDKURL;
	}
	
	public void ResignSession(OnSignFinished onFinished = null)
	{
		// Resets the SDK session, cancels scheduled local pushes and closes socket connections,
		// then clears mSignIn. Clearing mSignIn makes StartLogin issue a fresh LoginSession
		// instead of reporting success straight away.
		NFreeSession.GetInstance().ResetSession();
		ClearLocalPush();
		AsyncSocket.Instance.ClearConnections(true);	
		mSignIn = false;
		StartLogin( onFinished, false );
	}

	public bool StartLogin(OnSignFinished onFinished = null, bool bForceResign = false)
	{
		// Stores the callback before RequestSignIn runs, because an already signed-in state
		// invokes it synchronously inside that call.
		onSignFinished = onFinished;

		if( bForceResign )
			mSignIn = false;

		RequestSignIn();
		_isStarted = true;		
		
		// Always returns true; the real outcome arrives later through onSignFinished.
		return true;
	}

	public void RequestSignIn()
	{
        // When a sign-in was already requested or completed, success is reported at once without
        // contacting the SDK. A second request made while the first is still pending therefore
        // also reports true immediately.
        if( mSignIn)
        {
            if( onSignFinished != null)
            {
                onSignFinished(true);
            }
			return ;
        }else
		{
			mSignIn = true;
			NFreeSession.GetInstance().LoginSession(new NFreeSession.DelegateLoginSession(OnSignIn));
		}
	}
	
	public void DoSignIn()
	{
		// Calls LoginSession directly, without the mSignIn guard or updating it.
		NFreeSession.GetInstance().LoginSession(new NFreeSession.DelegateLoginSession(OnSignIn));
	}
	
	public void OnPopup()
	{
	}

	/// <summary>
	/// SDK login callback. On SUCCESS the in-app purchase module is initialized once per manager
	/// (mInitIAP) before onSignFinished(true) runs. Failure results show a warning and clear
	/// mSignIn so a retry can start.
	/// </summary>
	void OnSignIn(NFreeResult kResult, List<NFreeChannelInfo> kChannelInfoList)
	{
		mIsSignIn = true;
		if(kResult == NFreeResult.SUCCESS)
		{
			// On the first success, onSignFinished fires only from the IAP initialize callback; on
			// later successes it fires at once.
			if (!mInitIAP)
			{
				NFreeIAPImplement.GetInstance().Initialize(()=>{
					mInitIAP = true;
					if (onSignFinished != null)
						onSignFinished(true);
				});
			}
			else
			{
				if (onSignFinished != null)
					onSignFinished(true);
			}
		}
		else if (kResult == NFreeResult.CONNECT_CHANNEL_INFORMATION_MODIFIED)
		{
		}
		else if (kResult == NFreeResult.UNKNOWN)
		{
			if(showFenretoManagerWarnning != null)
				showFenretoManagerWarnning(TableManager.GetLoginString(100000010), NewLoginViewController.WarningState.FromSDKLogin);

			mSignIn = false;
		}
		else if (kResult == NFreeResult.API_NOT_REGISTERED)
		{
			if(showFenretoManagerWarnning != null)
				showFenretoManagerWarnning(TableManager.GetLoginString(100000010), NewLoginViewController.WarningState.FromSDKLogin);

			// Unlike the other failures, this result also resets the SDK session before the next
			// attempt.
			NFreeSession.GetInstance().ResetSession();
			mSignIn = false;
		}
		else if (kResult == NFreeResult.API_SERVICE_ERROR || kResult == NFreeResult.HTTP_ERROR || kResult == NFreeResult.NETWORK_UNAVAILABLE)
		{
			if(showFenretoManagerWarnning != null)
				showFenretoManagerWarnning(TableManager.GetLoginString(100000010), NewLoginViewController.WarningState.FromSDKLogin);

			mSignIn = false;
		}
		else if (kResult == NFreeResult.TIMEOUT)
		{
			if(showFenretoManagerWarnning != null)
				showFenretoManagerWarnning(TableManager.GetLoginString(100000010), NewLoginViewController.WarningState.FromSDKLogin);
			
			mSignIn = false;
		}
		else if (kResult == NFreeResult.USER_CANCELED)
		{
			if(GlobalData.Instance != null)
			{
				// The cancel count lives in GlobalData and only grows here. On the third cancel
				// and after it, the Game Center URL is opened, but bCallFromFullscreen limits that
				// to one time.
				GlobalData.Instance.m_PlayerPrefs_IOS_UserCancel_count++;
				if (GlobalData.Instance.m_PlayerPrefs_IOS_UserCancel_count >= 3 && ! bCallFromFullscreen)
				{
					Application.OpenURL("gamecenter:");
					bCallFromFullscreen = true;
				}
			}


			// A user cancel still reports true and keeps mSignIn set, so the login flow continues
			// as signed in.
			if(onSignFinished != null)
				onSignFinished(true);
		}
		else if (kResult == NFreeResult.NOT_REGISTERED)
		{
			if(showFenretoManagerWarnning != null)
				showFenretoManagerWarnning("NOT_REGISTERED", NewLoginViewController.WarningState.FromSDKLogin);

			mSignIn = false;	
		}
		else if (kResult == NFreeResult.JSON_PARSING_FAIL)
		{
			if(showFenretoManagerWarnning != null)
				showFenretoManagerWarnning("JSON_PARSING_FAIL", NewLoginViewController.WarningState.FromSDKLogin);

			mSignIn = false;	
		}
		else if (kResult == NFreeResult.CONNECT_CHANNEL_USED_CHANNELID)
		{
			if(showFenretoManagerWarnning != null)
				showFenretoManagerWarnning("CONNECT_CHANNEL_USED_CHANNELID", NewLoginViewController.WarningState.Max);

			mSignIn = false;	
		}
		else if (kResult == NFreeResult.CONNECT_CHANNEL_NEW_CHANNELID)
		{
			if(showFenretoManagerWarnning != null)
				showFenretoManagerWarnning("CONNECT_CHANNEL_NEW_CHANNELID", NewLoginViewController.WarningState.Max);

			mSignIn = false;	
		}
	}
	
	public void SendPNSToMine(PushManager.PushType eType, string szMessage, long iLocalKey, int iReserveSec)
	{
        // A Notice_Town setting of 0 turns off every local push scheduled through here.
        if( GlobalData.Instance.m_PlayerPrefs_Notice_Town == 0)
        {
            return;
        }
        if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) )
		{		
			string HowToSound = "fenreto.mp3";
			Dictionary <string, object> pushMessageDictionary = new Dictionary <string, object>();
			string formattedDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:FFF");
			pushMessageDictionary.Add("date", formattedDateTime);
			pushMessageDictionary.Add("extras.1.key", "extras.1.value");	
			// Schedules the notification iReserveSec seconds ahead and keeps the ID it returns,
			// both under a per-type key and in a comma list.
			int iNotificationID = NFreePush.SetLocalNotification(iReserveSec, 0, NFreeConfigSetting.Instance.GameTitle, szMessage, HowToSound, true);
			// The key joins the push type name and the local key. For example, ReconnectPush with
			// key 0 becomes "ReconnectPush0", so scheduling the same pair again overwrites the
			// stored ID.
			PlayerPrefs.SetInt(eType.ToString() + iLocalKey.ToString(), iNotificationID);
			string pushList =  PlayerPrefs.GetString("LocalPushList" ,string.Empty);
            // Each ID is appended with a trailing comma. For example, IDs 12 and 15 give "12,15,",
            // which ClearLocalPush later splits and cancels.
            PlayerPrefs.SetString("LocalPushList" ,  pushList + iNotificationID + ",");
		}
	}
	
	public void CancelPNSOfMine(PushManager.PushType eType, long iLocalKey = 0)
	{
		if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) )
		{
			// -1 is the "not stored" default, so only IDs previously saved by SendPNSToMine for
			// this type and key are cancelled. The ID also remains in LocalPushList.
			int iNotificationID = PlayerPrefs.GetInt(eType.ToString() + iLocalKey.ToString(), -1);
			if (iNotificationID >= 0) {
				bool bResult = NFreePush.CancelLocalNotification(iNotificationID);
			}
		}
	}
	
	public void ClearLocalPush()
	{
        // Cancels every ID recorded by SendPNSToMine, then empties the list so those IDs are not
        // cancelled again.
        string pushList =  PlayerPrefs.GetString("LocalPushList" ,string.Empty);

        string[] arrpushList = pushList.Split(new Char [] {','});
        foreach (string szValue in arrpushList)
        {
            // Splitting "12,15," gives "12", "15" and a trailing empty entry; the empty entries
            // are skipped rather than passed to Convert.ToInt32.
            if( szValue == string.Empty || arrpushList.Length == 0  )
            {
                continue;
            }
            NFreePush.CancelLocalNotification(Convert.ToInt32(szValue));
        }

        PlayerPrefs.SetString("LocalPushList" ,  string.Empty);
	}

	private void OnSendPNS( NFreeResult kResult)
	{
		if (kResult != NFreeResult.SUCCESS) {
		}
	}
	
	public void SendPNSToOther(string szPID, string szMessage)
	{
		// An empty player ID sends nothing; only Android and iPhone players send at all.
		if( szPID.Length <= 0 )
			return;
		
		if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) )
		{		
			NFreePush.SendPushNotification(szPID, NFreeConfigSetting.Instance.GameTitle, szMessage, string.Empty, true, new NFreePush.DelegateSendPushNotification(OnSendPNS));
		}
	}
	
	/// <summary>
	/// Mirrors the success handling of OnSignIn, initializing IAP once before reporting finished. A
	/// failure shows the login warning but leaves mSignIn unchanged.
	/// </summary>
	void OnLoginSelectChannelConnectOption(NFreeResult kResult)
	{
		if(kResult == NFreeResult.SUCCESS)
		{
			if (!mInitIAP)
            {
				NFreeIAPImplement.GetInstance().Initialize(()=>{
					mInitIAP = true;
					if (onSignFinished != null)
						onSignFinished(true);
				});
			}
			else
			{
				if (onSignFinished != null)
					onSignFinished(true);
			}
		}
		else
		{
			if(showFenretoManagerWarnning != null)
				showFenretoManagerWarnning(TableManager.GetLoginString(100000010), NewLoginViewController.WarningState.FromSDKLogin);
		}
	}
	
	private void OnSelectCancelConnectOption(NFreeResult result, NFreeChannelOption kOption)
	{
		if(onSelectCancelConnectOptionDelegate != null)
			onSelectCancelConnectOptionDelegate(result, kOption.Channel);
	}
	
	/// <summary>
	/// On success the account has switched to a newly created channel account, so all local game
	/// state is cleared and the login scene reloads. The loading image type is set before LoadLevel
	/// so the reload uses the quick loading image.
	/// </summary>
	private void OnSelectNewChannelConnectOption(NFreeResult result, NFreeChannelOption kOption)
	{
		if(result == NFreeResult.SUCCESS)
		{
            // 데이타 매니저 리셋해주시고,
            if (SceneChangeMaster.Instance != null)
                SceneChangeMaster.Instance.InitTownScene();

            if (QuestManager.Instance != null)
                QuestManager.Instance.ClearAll();

            if (GameData.Instance != null)
                GameData.Instance.IsCreatedNickName = false;

            if (UserDataManager.Instance != null)
                UserDataManager.Instance.ClearData();

            if (GuildManager.Instance != null)
                GuildManager.Instance.GuildOut();

            Instance.ClearLocalPush();

            // Both the game socket and the guild socket are closed so the next login opens fresh
            // connections for the new account.
            AsyncSocket.Instance.ClearConnections(true);
            GuildSocket.Instance.ClearConnections(true);

            GlobalData.Instance.IsReceiveCommunityPacket = false;
            GlobalData.Instance.IsBoobooCalculateStart = false;

            GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK);
			LevelLoadManager.LoadLevel("NewLogin");
		}
		else
		{
			if(onPostAuthProcessDelegate != null)
				onPostAuthProcessDelegate(result, AccountKind.NONE);
		}
	}
	
	private void OnSelectChannelConnectOption(NFreeResult result, NFreeChannelOption kOption)
	{
		if(onSelectChannelConnectOptionDelegate != null)
			onSelectChannelConnectOptionDelegate(result, kOption.Channel);
	}
	
	/// <summary>
	/// Same reset sequence as OnSelectNewChannelConnectOption, used after the SDK loads an existing
	/// account linked to the channel.
	/// </summary>
	private void ReloadChannelConnectOption(NFreeResult result, NFreeChannelOption kOption)
	{
		if(result == NFreeResult.SUCCESS)
		{
			// 데이타 매니저 리셋해주시고,
            if (SceneChangeMaster.Instance != null)
                SceneChangeMaster.Instance.InitTownScene();

            if (QuestManager.Instance != null)
                QuestManager.Instance.ClearAll();

            if (GameData.Instance != null)
                GameData.Instance.IsCreatedNickName = false;

            if(UserDataManager.Instance != null)
                UserDataManager.Instance.ClearData();

            if(GuildManager.Instance != null)
                GuildManager.Instance.GuildOut();
			
			Instance.ClearLocalPush();
			
			AsyncSocket.Instance.ClearConnections(true);	
			GuildSocket.Instance.ClearConnections(true);
							
			GlobalData.Instance.IsReceiveCommunityPacket = false;
			GlobalData.Instance.IsBoobooCalculateStart = false;
			GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK );
			LevelLoadManager.LoadLevel("NewLogin");
		}
		else
		{
			if(onPostAuthProcessDelegate != null)
				onPostAuthProcessDelegate(result, AccountKind.NONE);
		}		
	}
	
	/// <summary>
	/// Same reset and reload as the option-selection callbacks, except that it leaves scheduled
	/// local pushes in place.
	/// </summary>
	void PostProcessConnectChannel()
	{
        if (SceneChangeMaster.Instance != null)
            SceneChangeMaster.Instance.InitTownScene();


        if (QuestManager.Instance != null)
            QuestManager.Instance.ClearAll();

        if (GameData.Instance != null)
            GameData.Instance.IsCreatedNickName = false;

        if (UserDataManager.Instance != null)
            UserDataManager.Instance.ClearData();

        if (GuildManager.Instance != null)
            GuildManager.Instance.GuildOut();
		
		AsyncSocket.Instance.ClearConnections(true);
        GuildSocket.Instance.ClearConnections(true);
		
        GlobalData.Instance.IsReceiveCommunityPacket = false;
        GlobalData.Instance.IsBoobooCalculateStart = false;
        GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK);
		LevelLoadManager.LoadLevel("NewLogin");
	}
	
	private void OnConnectFaceBook(NFreeResult result, List<NFreeChannelOption> ChannelConnectOptionList)
	{
		SetProcessingFlag(false);
		// Keeps the options returned with the connect result; the UI then picks one through the
		// Cancle/Create/Update/LoadChannelConnectOption methods.
		mChannelConnectOptionList = ChannelConnectOptionList;
		
		if(onPostAuthProcessDelegate != null)
			onPostAuthProcessDelegate(result, AccountKind.Facebook);		
    }
	
	private void OnDisConnectFaceBook(NFreeResult result, NFreeChannelOption kOption)
	{
		if(onDisconnectChannelDelegate != null)
			onDisconnectChannelDelegate(result, AccountKind.Facebook);

        // Friends fetched for the disconnected Facebook account are dropped so they are not shown
        // for the remaining account.
        if( UserDataManager.Instance.MyFacebookFriendList.Count > 0 )
        {            
            UserDataManager.Instance.MyFacebookFriendList.Clear();
        }
	}
	
	/// <summary>
	/// Returns true only when the first entry of the list is a Game Center option.
	/// </summary>
	bool IsFromGameCenter( List<NFreeChannelOption> ChannelConnectOptionList)
	{
		if(ChannelConnectOptionList == null)
			return false;
		
		for(int i = 0; i < ChannelConnectOptionList.Count; ++i)
		{
			NFreeChannelOption kOption = ChannelConnectOptionList[i];
			
			if(NFreeChannel.AppleGameCenter == kOption.Channel)
			{
				return true;
			}
			
			return false;
			
		}
		
		return false;
	}
	
	private void OnConnectGameCenter(NFreeResult result, List<NFreeChannelOption> ChannelConnectOptionList)
	{
		GlobalData.Instance.ScreenLog("OnConnectGameCenter : result " + result);
		
		SetProcessingFlag(false);
		mChannelConnectOptionList = ChannelConnectOptionList;
		
		if(onPostAuthProcessDelegate != null)
			onPostAuthProcessDelegate(result, AccountKind.GameCenter);
    }
	
	private void OnDisConnectGameCenter(NFreeResult result, NFreeChannelOption kOption)
	{
        // The Game Center and Google Play disconnect callbacks both record a connect-cancel flag
        // in GlobalData before notifying the UI.
        GlobalData.Instance.m_PlayerPrefs_ConnectCancel = 1;
		if(onDisconnectChannelDelegate != null)
			onDisconnectChannelDelegate(result, AccountKind.GameCenter);
	}
	
	public void DoConnectGooglePlayForPermission()
	{
		NFreeSession.GetInstance().ConnectChannel(NFreeChannel.GooglePlus, new NFreeSession.DelegateConnectChannel(OnConnectGooglePlay));
	}
	
	public void CannotConnectGooglePlayForPermission()
	{
	}
	
	private void OnConnectGooglePlay(NFreeResult result, List<NFreeChannelOption> ChannelConnectOptionList)
	{
		SetProcessingFlag(false);
		mChannelConnectOptionList = ChannelConnectOptionList;
		if(onPostAuthProcessDelegate != null)
			onPostAuthProcessDelegate(result, AccountKind.Google);
	}	
	
	public void CancleChannelConnectOption()
	{
		// Sends a selection for each Cancel-type option in the stored list. The SDK result goes
		// back through onSelectCancelConnectOptionDelegate.
		for(int i = 0 ; i < mChannelConnectOptionList.Count ; i++)
		{
			if(mChannelConnectOptionList[i].Type == NFreeChannelOptionType.Cancel)
			{
				NFreeSession.GetInstance().SelectChannelOption( mChannelConnectOptionList[i], new NFreeSession.DelegateSelectChannelOption(OnSelectCancelConnectOption));
			}
		}
	}
	
	public void CreateChannelConnectOption()
	{
		for(int i = 0 ; i < mChannelConnectOptionList.Count ; i++)
		{
			if(mChannelConnectOptionList[i].Type == NFreeChannelOptionType.NewChannelConnection)
			{
                // Event tutorial data is cleared before the new-account option is sent. On success
                // the callback then resets the rest of the local state.
                UserDataManager.Instance.ClearEventTutorial();
                NFreeSession.GetInstance().SelectChannelOption(mChannelConnectOptionList[i], new NFreeSession.DelegateSelectChannelOption(OnSelectNewChannelConnectOption));
			}
		}
	}
	
	public void UpdateChannelConnectOption()
	{
		for(int i = 0 ; i < mChannelConnectOptionList.Count ; i++)
		{
			if(mChannelConnectOptionList[i].Type == NFreeChannelOptionType.UpdateChannelConnection)
			{
                // Each update option's result is forwarded by OnSelectChannelConnectOption to
                // onSelectChannelConnectOptionDelegate without any local reset.
                NFreeSession.GetInstance().SelectChannelOption( mChannelConnectOptionList[i], new NFreeSession.DelegateSelectChannelOption(OnSelectChannelConnectOption));
			}
		}
	}
	
	public void LoadChannelConnectOption()
	{
		if( mChannelConnectOptionList == null )
			return ;
	
		for(int i = 0 ; i < mChannelConnectOptionList.Count ; i++)
		{
			// Unlike the other option methods, this one also skips null entries in the list.
			if(mChannelConnectOptionList[i] != null && mChannelConnectOptionList[i].Type == NFreeChannelOptionType.LoadChannelConnection)
			{	
				NFreeSession.GetInstance().SelectChannelOption( mChannelConnectOptionList[i], new NFreeSession.DelegateSelectChannelOption(ReloadChannelConnectOption));
			}
		}
	}
	
	void OnDisConnectGooglePlay(NFreeResult result, NFreeChannelOption kOption)
	{
        GlobalData.Instance.m_PlayerPrefs_ConnectCancel = 1;
		if(onDisconnectChannelDelegate != null)
			onDisconnectChannelDelegate(result, AccountKind.Google);
	}

	public bool IsConnectGooglePlay()
    {
		// Requires both a Google Play Games sign-in reported by SecurityManager and a non-empty
		// Google channel ID from the session.
		if (SecurityManager.Instance.IsGPGSSignIn())
		{
			string googleId = NFreeSession.GetInstance().GetChannelID(NFreeChannel.GooglePlus);
			if (googleId != null && googleId.Length > 0)
				return true;
		}

		return false;
	}

	public bool IsConnectFaceBook()
    {
		// Iran builds always report Facebook as not connected.
		if(GlobalData.Instance.mBuildType == BuildType.Iran)
			return false;

		string szFacebookID = NFreeSession.GetInstance().GetChannelID(NFreeChannel.Facebook);
		if(szFacebookID != null && szFacebookID.Length > 0)
			return true;
		return false;
	}

	public bool IsConnectGameCenter()
    {
		string szChannelID = NFreeSession.GetInstance().GetChannelID(NFreeChannel.AppleGameCenter);
		if(szChannelID != null && szChannelID.Length > 0)
			return true;
		return false;
	}

	public bool IsEnableNFreeSession()
	{	
		return true;
	}

	/// <summary>
	/// Builds a comma list that always starts with "0" and adds 1, 2 and 3 for Facebook, Google and
	/// Game Center. A channel counts when its ID is non-null, even if empty; for example, Facebook
	/// and Game Center IDs give "0,1,3".
	/// </summary>
	public string GetChannelType()
	{	
		if(_isStarted == false)
			return string.Empty;
		
		string szChannelType = "0";
      
		string szFacebookID = NFreeSession.GetInstance().GetChannelID(NFreeChannel.Facebook);
      
        if( szFacebookID != null )
            szChannelType += ",1";
        
        string szGooglePlusID = NFreeSession.GetInstance().GetChannelID(NFreeChannel.GooglePlus);
        if( szGooglePlusID != null )
            szChannelType += ",2";	
        
        string szGameCenterID = NFreeSession.GetInstance().GetChannelID(NFreeChannel.AppleGameCenter);
        if( szGameCenterID != null )
            szChannelType += ",3";
		return szChannelType;
	}

	public void ConnectGooglePlay()
	{
		// The flag stays set until OnConnectGooglePlay runs, or until the permission request is
		// refused.
		SetProcessingFlag(true);
		// Asks for account permission first, with a table string as the prompt. Only a granted
		// permission reaches the actual Google channel connect.
		NFreeUtils.RequestPermissionGetAccount(TableManager.GetETCString(350002495),new NFreeUtils.DelegatePermissionAccount(OnAccountPermissionGrantResult));
	}
	
	void OnAccountPermissionGrantResult(bool bGranted)
	{
		if(bGranted)
		{
			DoConnectGooglePlayForPermission();
		}
		else
		{
			SetProcessingFlag(false);
			CannotConnectGooglePlayForPermission();
		}
	}

	public void DisConnectGooglePlay()
	{
		NFreeSession.GetInstance().DisconnectChannel(NFreeChannel.GooglePlus, new NFreeSession.DelegateDisconnectChannel(OnDisConnectGooglePlay));
	}
	
	public void ConnectFaceBook()
	{
		SetProcessingFlag(true);
		NFreeSession.GetInstance().ConnectChannel(NFreeChannel.Facebook, new NFreeSession.DelegateConnectChannel(OnConnectFaceBook));
	}
	
	public void DisConnectFaceBook()
	{
		NFreeSession.GetInstance().DisconnectChannel(NFreeChannel.Facebook, new NFreeSession.DelegateDisconnectChannel(OnDisConnectFaceBook));
	}

	public void ConnectGameCenter()
	{
		SetProcessingFlag(true);
		GlobalData.Instance.ScreenLog("ConnectGameCenter => " + Social.localUser.authenticated);
		NFreeSession.GetInstance().ConnectChannel(NFreeChannel.AppleGameCenter, new NFreeSession.DelegateConnectChannel(OnConnectGameCenter));
	}
	
	public void DisConnectGameCenter()
	{
		NFreeSession.GetInstance().DisconnectChannel(NFreeChannel.AppleGameCenter, new NFreeSession.DelegateDisconnectChannel(OnDisConnectGameCenter));
	}
    /// <summary>
    /// The flag set here is cleared in OnRequestFriends whatever the result.
    /// </summary>
    public void ReqMyFacebookFriendList()
    {
		SetProcessingFlag(true);
        NFreeFacebook.RequestGameFriends( new NFreeFacebook.DelegateRequestGameFriends(OnRequestFriends) );
    }
	
	void OnRequestFriends(NFreeResult result, List<NFreeFacebookProfile> facebookProfileList)
	{
		if(result == NFreeResult.SUCCESS)
		{
			// Replaces the whole friend list only on success; a failed request keeps the previous
			// list.
			UserDataManager.Instance.MyFacebookFriendList = facebookProfileList;
			if(onPostFacebookFriendReq != null)
				onPostFacebookFriendReq();
		}
		else
		{
		}
		SetProcessingFlag(false);
	}
	
	public void InviteFacebookFriendList()
	{
		// Row 4 of the Facebook link table supplies both the invite image and the link.
		string szImageURL = TableManager.GetFacebookURLBase(eRegionCode.MAX) + TableManager.GetSnsLinkFacebook(4).ImageName;
		string szLinkURL = TableManager.GetSnsLinkFacebook(4).LinkTypePath;

		
		Instance.SetProcessingFlag(true);
		NFreeFacebook.RequestInviteFriends( szImageURL , szLinkURL, new NFreeFacebook.DelegateRequestInviteFriends(OnInviteFriends));
	}
	
	void OnInviteFriends( NFreeResult result, List<string> kInvitedIDList )
	{
		Instance.SetProcessingFlag(false);
		
		if(result == NFreeResult.SUCCESS)
		{
		}
		else
		{
		}
	}

	public void ShowGameReview()
    {
        return;
	}

	void OnShowGameReviewView(NFreeUIView.NFreeUIViewState eViewState)
	{	
		if (NFreeUIView.NFreeUIViewState.Showed == eViewState) 
		{
			mIsShowReview = true;
		}
	}
	
	public void SetLocalPushEnable(bool bEnable)
	{
		// Turns SDK push notifications on or off; the result callback OnUsePush ignores the
		// outcome.
		NFreePush.SetUsePushNotification(bEnable, new NFreePush.DeleteUsePushNotification(OnUsePush));	
	}
	
	public void OnUsePush(NFreeResult result)
	{
	}

	public void PostStatusUpdateToFacebook(FacebookUpdate facebookKind)
	{
		// Only level-up, hero and defence-battle posts are sent; any other kind returns without
		// touching the processing flag.
		if (facebookKind == FacebookUpdate.LevelUp || facebookKind == FacebookUpdate.HeroGet || facebookKind == FacebookUpdate.DefenceBattle)
		{
			facebookUpdateKind = facebookKind;
			// The enum value doubles as the row index in the Facebook link table, so the table
			// rows have to line up with these enum values.
			string szImageURL = TableManager.GetFacebookURLBase(eRegionCode.MAX) + TableManager.GetSnsLinkFacebook((int)facebookKind).ImageName;
			string szTitle = TableManager.GetETCString(TableManager.GetSnsLinkFacebook((int)facebookKind).ImageTitleIndex);
			string szDesc = TableManager.GetETCString(TableManager.GetSnsLinkFacebook((int)facebookKind).ImageDescIndex);
			string szLinkURL = TableManager.GetSnsLinkFacebook((int)facebookKind).LinkTypePath;

			SetProcessingFlag(true);
			NFreeFacebook.PostStatusUpdate(szTitle, szDesc, szImageURL, szLinkURL, new NFreeFacebook.DelegatePostStatusUpdate(OnPostStatusUpdate));
		}
		else
		{
		}
	}

	void OnPostStatusUpdate(NFreeResult result)
	{
		if(result == NFreeResult.SUCCESS)
		{
			if(facebookUpdateKind == FacebookUpdate.LevelUp)
			{
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002206));
				PjwdLogUtility.Share_Facebook(PjwdLogUtility.FBShareType.PlayerLevelUp);
			}
			else if(facebookUpdateKind == FacebookUpdate.HeroGet)
			{
				// A hero post made during a running net battle shows its notice in the battle UI,
				// and one made in town shows it in TownMaster.
				if(NetBattleData.Instance != null && NetBattleData.Instance.IsPlaying)
					NewBattleUI_Base.Instance.OpenFacebookNoticeWindow(TableManager.GetETCString(350002206));
				else
					TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002206));

				PjwdLogUtility.Share_Facebook(PjwdLogUtility.FBShareType.Hero);
			}
			else if(facebookUpdateKind == FacebookUpdate.DefenceBattle)
			{
				NewBattleUI_Base.Instance.OpenFacebookNoticeWindow(TableManager.GetETCString(350002206));
				PjwdLogUtility.Share_Facebook(PjwdLogUtility.FBShareType.Win_PvPDefence);
			}
			else
			{
			}
		}
		else
		{
		}
		// Cleared after every outcome, including failures and unhandled kinds.
		SetProcessingFlag(false);
	}
	
    /// <summary>
    /// Asks the game server which character owns the account about to be loaded. An ACK passes its
    /// nickname and level to onAuthUsedChannelDelegate, and a NAK sends the update option to the
    /// SDK instead.
    /// </summary>
    public void ReqPreviousAccountInfo()
    {
		AsyncSocketBase.Send_Process Send = null;
		AsyncSocketBase.Recv_Process Recv = null;
		AsyncSocketBase.Error_Process Error = null;
		NFreeChannel eChannel = NFreeChannel.Quavovo;

		Send = delegate(AsyncSocketBase.Recv_Process recv_proc) {
			WD_ProtocolAuth.CGS_CHANGE_ACCOUNT_REQ packet = WD_ProtocolAuth.CGS_CHANGE_ACCOUNT_REQ.CreateInstance();
            

            // Uses the player ID of the account offered by a load option, falling back to the
            // current session's player ID. mChannelConnectOptionList must already be set by a
            // connect callback.
            NFreeChannelOption option = mChannelConnectOptionList.Find(x => x.Type == NFreeChannelOptionType.LoadChannelConnection);
            if( option != null )
            {
                packet.m_szPID = option.PlayerID;
                eChannel = option.Channel;
            }
            else
            {
                packet.m_szPID = NFreeSession.GetInstance().GetPlayerID();
            }
			AsyncSocket.Instance.Send(packet, recv_proc);
		};

		Recv = delegate(object protocol) {
			ReaL.Protocol pProtocol = (ReaL.Protocol) protocol;
		
			if(pProtocol.repository_id() == "WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_ACK")
			{
				WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_ACK pResultData = pProtocol as WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_ACK;
				
				if(onAuthUsedChannelDelegate != null)
					onAuthUsedChannelDelegate(pResultData.m_szNick, pResultData.m_nLevel);
				
			}
			else if(pProtocol.repository_id() == "WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_NAK")
			{
				WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_NAK pResultData = pProtocol as WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_NAK;

                UpdateChannelConnectOption();

            }
		};

		Error = delegate(Exception error) {
			Exception exc = error;
		};
		AsyncSocket.Instance.AsyncProcess(Send, Recv, Error);
    }
	
	public void DoLogout(bool bApplicationQuit)
	{
        string szStayOutMessage = TableManager.GetETCString(350002562);
        
        if(IsEnableNFreeSession())
		{
            // 172800 seconds is 48 hours. The reconnect notice is scheduled under key 0, so each
            // logout replaces the stored ID for the previous one.
            Instance.SendPNSToMine(PushManager.PushType.ReconnectPush, szStayOutMessage, 0, 172800);
		}
			
		if(bApplicationQuit)
		{
			DoProcessLogout();
			if (Application.platform == RuntimePlatform.Android) 
			{		
				// On Android the SDK's quit runs 0.5 seconds later through Invoke, which finds the
				// method by name, so AndroidQuit must keep that name.
				Invoke("AndroidQuit", 0.5f);
			}
			else 
			{
				Application.Quit();	
			}
		}
	}
	
	void AndroidQuit()
	{
		NFreeUtils.QuitApp();
	}
	
	public bool IsGuestMode()
	{
        // An account counts as a guest when none of Google Play, Facebook or Game Center is linked
        // by the checks above.
        if ( IsConnectGooglePlay() || IsConnectFaceBook() || IsConnectGameCenter() )
			return false;
		
		return true;
	}
	
	public string IsLocalGameCenterID()
	{
        return null;
	}
	
	public bool IsLocalGameCenterLogin()
	{
		string szLocalGC = IsLocalGameCenterID();
        // Returns false whenever IsLocalGameCenterID yields null or an empty string.
        if( szLocalGC == null || szLocalGC.Length == 0 )
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Polls every 0.4 seconds until Game Center reports authenticated or the time runs out. With
	/// 15 seconds, the loop stops after about 38 waits, near 15.2 seconds. It then reports SUCCESS
	/// or TIMEOUT to any pending callback and clears it, so the Authenticate callback cannot report
	/// as well.
	/// </summary>
	private System.Collections.IEnumerator CheckTimer( float fTime)
	{
		float fElapsedTime = 0;
		
		while (true) 
		{
			yield return new WaitForSeconds( 0.4f );
			fElapsedTime += 0.4f;

			if( fElapsedTime >= fTime || Social.localUser.authenticated)
			{
				break;
			}
		}

		if( onDelegateGameCenterAuthenticated != null )
		{
			onDelegateGameCenterAuthenticated( (Social.localUser.authenticated)? NFreeResult.SUCCESS : NFreeResult.TIMEOUT );
			onDelegateGameCenterAuthenticated = null;
		}
		
		yield break;
	}

	public void ShowCouponView()
	{
		// The flag set here is cleared by OnShowCouponView, including when the view returns no
		// coupons.
		if(mIsProcessing)
			return;
		
		mIsProcessing = true;
        NFreeCoupon.ShowCouponView(CDNString.Instance.GetCouponTitle(), false,new NFreeCoupon.DelegateCouponList(OnShowCouponView));
	}

    public static bool IsMobilePlatform()
    {
        if( Application.platform == RuntimePlatform.Android )
            return true;

        if( Application.platform == RuntimePlatform.IPhonePlayer )
            return true;

        return false;
    }

	public void DoProcessCouponRemainTransactions( DelegateCompleteCouponRemainTransaction callback  )
	{
        // Off mobile platforms no coupons are fetched, and the callback immediately receives 0.
        if( IsMobilePlatform() == false)
        {
            if( callback != null)
            {
                callback(0);
            }
            mIsProcessing = false;
            return;
        }

		// A run that is already busy returns without invoking the callback.
		if (mIsProcessing)
		{
			return;
		}		
		if(CommonProcessingView.Instance != null)
			CommonProcessingView.Instance.ShowProcessingView(true);
		
		mProcessedCoupontCount = 0;
        
        // On success the SDK's list replaces mProcessCouponList and verification starts at index
        // 0. On failure the processing view is hidden and the callback gets the count, which is 0
        // here.
        NFreeCoupon.GetRemainTransaction(false, new NFreeCoupon.DelegateCouponList((NFreeResult result, List<NFreeCouponInfo> kCouponList) =>
        {
            if (result == NFreeResult.SUCCESS)
            {
                mRemainTransactionIndexer = 0;
                mProcessCouponList.Clear();
                mProcessCouponList.AddRange(kCouponList);
                DoProcessTransactions(callback);
            }
            else
            {
                if(CommonProcessingView.Instance != null)
                    CommonProcessingView.Instance.ShowProcessingView(false);
                
                mIsProcessing = false;

                if (callback != null)
                    callback(mProcessedCoupontCount);
            }
        }));
	}

    private void OnShowCouponView(NFreeResult eResult, List<NFreeCouponInfo> kCouponList)
    {
        
        // An empty list ends the coupon flow and frees the processing flag for the next request.
        if (kCouponList.Count == 0)
        {
            
            mIsProcessing = false;
            return;
        }
        
        if (CommonProcessingView.Instance != null)
            CommonProcessingView.Instance.ShowProcessingView(true);
        
        
        // The flag must be cleared before DoProcessCouponRemainTransactions, which would otherwise
        // return at once because it sees an operation in progress. When that method's fetch
        // succeeds, its own result replaces the list copied here.
        mIsProcessing = false;
        mRemainTransactionIndexer = 0;
        mProcessCouponList.Clear();
        mProcessCouponList.AddRange(kCouponList);
        
        DoProcessCouponRemainTransactions(new DelegateCompleteCouponRemainTransaction((int nCount) =>
        {
            
            if (CommonProcessingView.Instance != null)
                CommonProcessingView.Instance.ShowProcessingView(false);
            
            mIsProcessing = false;
            
            if (CommonPopupView.Instance != null)
            {
                CommonPopupView.Instance.onOKMethod = null;
                CommonPopupView.Instance.ShowWindow("Coupon", "Coupon rewarded", false);
            }
        }));
    }

    /// <summary>
    /// Walks mProcessCouponList one coupon at a time. Each CheckVerifyCoupon callback advances the
    /// index and calls this method again, so only one verify request is in flight. For example,
    /// three coupons where two get an ACK and one a NAK end with callback(2).
    /// </summary>
    void DoProcessTransactions(DelegateCompleteCouponRemainTransaction callback)
    {
        if (mRemainTransactionIndexer >= mProcessCouponList.Count)
        {
            if (CommonProcessingView.Instance != null)
                CommonProcessingView.Instance.ShowProcessingView(false);
            
            mIsProcessing = false;

            if (callback != null)
                callback(mProcessedCoupontCount);
            
            return;
        }
        
        // The server reply or socket error decides when the next coupon starts; an ACK, a NAK and
        // an error all advance.
        CheckVerifyCoupon(mProcessCouponList[mRemainTransactionIndexer], true, () =>
        {
            mRemainTransactionIndexer++;
            DoProcessTransactions(callback);
        });
    }

    private void CheckVerifyCoupon(NFreeCouponInfo kCoupon, bool bIsRemainTransaction, DelegateProcessCoupon callback)
    {
        AsyncSocketBase.Send_Process Send = null;
        AsyncSocketBase.Recv_Process Recv = null;
        AsyncSocketBase.Error_Process Error = null;
        
        Send = delegate(AsyncSocketBase.Recv_Process recv_proc) 
        {
            WD_ProtocolShop.CGS_VERIFY_COUPON_REQ packet = WD_ProtocolShop.CGS_VERIFY_COUPON_REQ.CreateInstance();
            packet.m_llCouponSeq = kCoupon.GetKey();
            AsyncSocket.Instance.Send(packet, recv_proc);
        };
        
        Recv = delegate(object protocol) 
        {
            ReaL.Protocol pProtocol = (ReaL.Protocol) protocol;
            // The disconnect handler is cleared on every reply, before the message type is
            // checked.
            AsyncSocket.Instance.disconnected = null;
            if(pProtocol.repository_id() == "WD_ProtocolShop.GSC_VERIFY_COUPON_ACK")
            {
                WD_ProtocolShop.GSC_VERIFY_COUPON_ACK pResultData = pProtocol as WD_ProtocolShop.GSC_VERIFY_COUPON_ACK;
                
                // 지급 처리
                for (int i = 0; i < pResultData.m_GiftList.elementVector.Count; ++i)
                {
                    // Each gift in the ACK is added to the local gift list, then the count rises
                    // and the town view and present box are refreshed.
                    UserDataManager.Instance.AddMyGiftList( pResultData.m_GiftList.elementVector[i]);
                }
                
                mProcessedCoupontCount++;

                if(TownMaster.Instance != null)
                {
                    TownMaster.Instance.ReflashUserDataView();
                    
                    if (TownMaster.Instance._PresentBoxViewController != null)
                        TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();
                }
                
                PjwdLogUtility.UseCoupon(kCoupon.GetKey(), pResultData.m_GiftList);
                
                if (callback != null)
                    callback();
            }
            if(pProtocol.repository_id() == "WD_ProtocolShop.GSC_VERIFY_COUPON_NAK")
            {
                WD_ProtocolShop.GSC_VERIFY_COUPON_NAK pResultData = pProtocol as WD_ProtocolShop.GSC_VERIFY_COUPON_NAK;
                
                if (callback != null)
                    callback();
            }
        };
        
        Error = delegate(Exception error) {
            Exception exc = error;
            
            // A socket error hides the processing view and still calls the callback, so the
            // remaining coupons are attempted.
            if (CommonProcessingView.Instance != null)
                CommonProcessingView.Instance.ShowProcessingView(false);
            
            if (callback != null)
                callback();
        };
        AsyncSocket.Instance.AsyncProcess(Send, Recv, Error);
    }
	
	public void CheckGameCenterAuthenticated(DelegateGameCenterAuthenticated kCallback)
	{	
		// Android skips Game Center entirely, and an already authenticated user succeeds without
		// prompting.
		if( Application.platform == RuntimePlatform.Android || Social.localUser.authenticated)
		{
			if(kCallback != null)
				kCallback(NFreeResult.SUCCESS);
			
			return ;
		}

		// Stopping by string name only affects coroutines started by name, which is why CheckTimer
		// is started with StartCoroutine("CheckTimer", ...). A second call therefore restarts the
		// timeout rather than running two timers.
		StopCoroutine("CheckTimer");		
		StartCoroutine("CheckTimer", GAMECENTER_TIMEOUT_TIME);
			
		onDelegateGameCenterAuthenticated = kCallback;
        // Whichever comes first, this callback or CheckTimer, reports the result; both null the
        // pending delegate after reporting.
        Social.localUser.Authenticate((bool success) =>
		{
			if( success )
			{
				if( onDelegateGameCenterAuthenticated != null )
				{
					onDelegateGameCenterAuthenticated(NFreeResult.SUCCESS);
					onDelegateGameCenterAuthenticated = null;
				}
			}
			else
			{
				if( onDelegateGameCenterAuthenticated != null )
					onDelegateGameCenterAuthenticated(NFreeResult.USER_CANCELED);
				onDelegateGameCenterAuthenticated = null;
			}

			StopCoroutine("CheckTimer");
		});
	}
	
	/// <summary>
	/// Drops the pending Game Center callback and stops the timeout, so neither path reports a
	/// result.
	/// </summary>
	public void ClearGameCenterMethod()
	{
		StopCoroutine("CheckTimer");
        onDelegateGameCenterAuthenticated = null;
	}	

	/// <summary>
	/// Holds at most one pending Game Center result callback. Null means that no request is waiting
	/// or its result has already been delivered.
	/// </summary>
	private DelegateGameCenterAuthenticated onDelegateGameCenterAuthenticated;
}
