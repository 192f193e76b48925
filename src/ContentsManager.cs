/*
 * Runs a persistent free-gacha countdown and notifies the town menu and cash shop when it reaches
 * zero or restarts. A start call records a base duration and a start time, and Update recomputes
 * the remaining seconds each frame from realtime, which time scale does not affect.
 * IsFreeGachaAlramOn records which notice was sent last, so each transition calls the views only
 * once.
 */
using UnityEngine;

public class ContentsManager : MonoBehaviour 
{
	public enum ContentsType
	{
		EVENTMENU = 0,
		Max
	}

	private static ContentsManager mInstance = null; // ContentsManager instance
	
	/// <summary>
	/// Reuses an existing scene instance if there is one; otherwise it instantiates the prefab and
	/// keeps it across scene loads.
	/// </summary>
	public static ContentsManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(ContentsManager)) as ContentsManager;
				if (mInstance == null)
				{
					GameObject singletoneObject = Instantiate(BundleResources.Load("Prefab/Global/ContentsManager")) as GameObject;
					singletoneObject.name = "ContentsManager";
					
					mInstance = singletoneObject.GetComponent<ContentsManager>();
					
					DontDestroyOnLoad(mInstance.gameObject);
				}
			}
			
			return mInstance;
		}
	}
	
	float FreeGacha_BaseRemainTime = 0;
	float FreeGacha_StartTime = 0;
	bool FreeGacha_IsStart = false;
	public float FreeGacha_NowRemainTime = 0;
	string FreeGacha_FreeStateString = "Free";
	bool IsFreeGachaAlramOn = false;

	void Awake()
	{
		if (mInstance == null || mInstance == this)
		{
			mInstance = this;
			
			DontDestroyOnLoad(gameObject);			
		}
		else	Destroy(gameObject);		
		
		SettingFreeGachaData();
	}

	/// <summary>
	/// Starts the countdown from the server's remaining seconds. A positive value sets the alarm
	/// flag, so the first Update sends the off notice.
	/// </summary>
	public void SettingFreeGachaData()
	{
		FreeGacha_FreeStateString = TableManager.GetETCString(350003150,eRegionCode.NONE);
		FreeGacha_BaseRemainTime = UserDataManager.Instance.MyCommunityInfo.m_nVideoRemainSec;
		FreeGacha_StartTime = Time.realtimeSinceStartup;
		if(FreeGacha_BaseRemainTime>0)
			IsFreeGachaAlramOn = true;
		else
			IsFreeGachaAlramOn = false;
		FreeGacha_IsStart = true;
	}

	/// <summary>
	/// Works like SettingFreeGachaData but starts from the full duration in the global table.
	/// </summary>
	public void InitFreeGacha()
	{
		FreeGacha_BaseRemainTime= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_MOVIE_REWARD_SECOND).GlobalTypeValue;
		FreeGacha_StartTime = Time.realtimeSinceStartup;
		if(FreeGacha_BaseRemainTime>0)
			IsFreeGachaAlramOn = true;
		else
			IsFreeGachaAlramOn = false;
		FreeGacha_IsStart = true;
	}

	public float GetFreeGachaRemainTime()
	{
		return FreeGacha_NowRemainTime;
	}

	public string GetFreeGachaState()
	{
		if(FreeGacha_NowRemainTime>0)
			return TownMaster.Instance.SecondToViewTime(FreeGacha_NowRemainTime);
		else
			return FreeGacha_FreeStateString;
	}

	/// <summary>
	/// Also returns true before any countdown has started, because FreeGacha_NowRemainTime starts
	/// at 0.
	/// </summary>
	public bool IsNowFreeGacha()
	{
		if(FreeGacha_NowRemainTime>0)
			return false;
		else
			return true;
	}

    void Update()
    {
		if(FreeGacha_IsStart)
		{
			// For example, with a 300 s base started at realtime 100, the remaining time at 250 is
			// 150. A remaining time of exactly 0 takes the else branch, so the on notice fires
			// only once the value goes negative.
			FreeGacha_NowRemainTime = FreeGacha_BaseRemainTime - (Time.realtimeSinceStartup - FreeGacha_StartTime);
			if(FreeGacha_NowRemainTime<0)
			{
				FreeGacha_NowRemainTime = 0;
				if(IsFreeGachaAlramOn==false)
				{
					if(TownMaster.Instance != null && TownMaster.Instance.TownMenuView != null)
						TownMaster.Instance.TownMenuView.OnFreeGachaOK();
					if(CashShopViewController.Instance != null)
						CashShopViewController.Instance.OnFreeGachaOK();
					IsFreeGachaAlramOn = true;
				}
			}
			else
			{
				if(IsFreeGachaAlramOn==true)
				{
					if(TownMaster.Instance != null && TownMaster.Instance.TownMenuView != null)
						TownMaster.Instance.TownMenuView.OffFreeGachaOK();
					if(CashShopViewController.Instance != null)
						CashShopViewController.Instance.OffFreeGachaOK();
					IsFreeGachaAlramOn = false;
				}
			}
		}		

    }

	public void CheckContents( ContentsType _ContentsType )
	{
		switch(_ContentsType)
		{
			case ContentsType.EVENTMENU:
				break;
		}

	}
}
