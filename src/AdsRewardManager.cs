/*
 * Keeps one persistent Unity Ads component that plays the "rewardedVideo" placement and reports
 * its outcome to a caller's delegate. Instance finds or builds the object, and Awake initializes
 * the ads SDK. ShowRewardsUnityAds stores the callback and marks the SDK manager as processing.
 * HandleShowResult later clears that mark, logs the end of the view and hands the ShowResult back.
 * One callback is held at a time, and it is cleared after each result.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsRewardManager : MonoBehaviour
{
	public delegate void OnCompleteShowUnityAds(ShowResult eResult);
	private ShowOptions mShowOption = new ShowOptions ();
	public OnCompleteShowUnityAds mCallback = null;

	// IOS 와 구글이 다르니..일단 정의
	public string UnityAdsGameID_Google = string.Empty;
	public string UnityAdsGameID_Apple = string.Empty;

	static private AdsRewardManager mInstance = null;
	void Awake()
	{
		// This is also true when the Instance getter already found this object, so that object
		// still initializes the SDK; any other copy destroys its own GameObject.
		if( mInstance == null || mInstance == this )
		{
			mInstance = this;
			GameObject.DontDestroyOnLoad( gameObject );
			Advertisement.Initialize(UnityAdsGameID_Google, SolriTroSDKManager.Instance.Conf.unityads_test_yn);
		}
		else
		{
			GameObject.Destroy( gameObject );
		}
	}

	static public AdsRewardManager Instance
	{
		get
		{
			if( mInstance == null )
			{
				mInstance = FindObjectOfType( typeof(AdsRewardManager) ) as AdsRewardManager;
				if( mInstance == null )
				{
					GameObject kObj = GameObject.Instantiate( Resources.Load( "Prefab/Global/AdsRewardManager" ) ) as GameObject;
					kObj.name = "AdsRewardManager";
					mInstance = kObj.GetComponent< AdsRewardManager >();
					GameObject.DontDestroyOnLoad( kObj );
				}
			}

			return mInstance;
		}
	}

	/// <summary>
	/// The SDK processing flag is set before the ready check. When the ad is not ready, the
	/// callback gets Failed at once and the flag is cleared again first.
	/// </summary>
	public void ShowRewardsUnityAds(OnCompleteShowUnityAds callback)
	{
		mCallback = callback;
		SolriTroSDKManager.Instance.SetProcessingFlag(true);
		if( Advertisement.IsReady("rewardedVideo") == false)
		{
			SolriTroSDKManager.Instance.SetProcessingFlag(false);
			mCallback.Invoke(ShowResult.Failed);
			mCallback = null;
			PjwdLogUtility.UnityAds_ViewStart(false);
		}
		else
		{
			ShowOptions kShowOption = new ShowOptions ();
			kShowOption.resultCallback = HandleShowResult;
			Advertisement.Show ("rewardedVideo", kShowOption);
			PjwdLogUtility.UnityAds_ViewStart(true);

		}
	}

	public bool IsReadyRewardMovie()
	{
		return Advertisement.IsReady ("rewardedVideo");
	}

	void HandleShowResult(ShowResult kResult) {
		SolriTroSDKManager.Instance.SetProcessingFlag(false);
		PjwdLogUtility.UnityAds_ViewEnd(kResult == ShowResult.Finished ? true : false);	
		// Finished is logged as a completed view, and Skipped or Failed as not completed; the
		// callback must be non-null here.
		mCallback.Invoke(kResult);
		mCallback = null;
	}
}
