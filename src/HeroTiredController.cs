/*
 * Tracks heroes whose stamina is recovering and answers stamina queries about them. For each hero
 * it stores the remaining seconds it was given and the real-time clock value at that moment, so
 * the current remaining time is the stored seconds minus the elapsed real seconds, rounded up. It
 * is a singleton kept across scene loads. Start fills the list from the user's hero list and
 * schedules a stamina-full push, and LateUpdate then removes heroes whose time has run out. It
 * also tracks the longest recovery above LimitStaminaTime and schedules a stamina-full push for
 * that hero.
 */
using UnityEngine;
using DataTable;
using System.Collections.Generic;

public class HeroTiredController : MonoBehaviour
{
// Singleton
	private static HeroTiredController mInstance = null;
	/// <summary>
	/// Uses an existing component in the scene if there is one; otherwise it instantiates the
	/// prefab from Resources, renames it and keeps it alive across scene loads.
	/// </summary>
	public static HeroTiredController Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(HeroTiredController)) as HeroTiredController;
				if (mInstance == null)
				{
					GameObject Prefab = Instantiate( Resources.Load( "Prefab/Global/HeroTiredController" ) ) as GameObject;
					Prefab.name = "HeroTiredController";
					mInstance = Prefab.GetComponent<HeroTiredController>();
					DontDestroyOnLoad(mInstance.gameObject);
				}
			}
			return mInstance;
		}
	}
	
	/// <summary>
	/// AddTiredHero updates a hero that is already in the list instead of adding it a second time.
	/// </summary>
	public List<TiredHeroSet> TiredHeroList = new List<TiredHeroSet>();
	
	private bool IsStart;
	/// <summary>
	/// In seconds. A recovery time at or below this never schedules a push. The default of 60 is
	/// replaced from the global table unless running a single test.
	/// </summary>
	public int LimitStaminaTime = 60;
	/// <summary>
	/// The longest remaining time that scheduled a push, together with its hero. The values 0 and
	/// -1 mean no hero holds it.
	/// </summary>
	private int LongestStaminaRecoverTime = 0;
	private long LongestStaminaRecoverHeroDBKey = -1;

	private string PushMsg = "Stamina is Full";

	void Awake ()
	{
		// The first instance is kept; any later duplicate destroys its own GameObject.
		if (mInstance == null || mInstance == this)
		{
			mInstance = this;
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			Destroy(gameObject);
		}

		// In single-test mode the default limit and push message stay in place.
		if ( !NetBattleData.Instance.IsSingleTest() )
		{
			LimitStaminaTime = TableManager.GetGlobalBaseByType( WD_Define.GLOBALVALUE_TYPE.GT_STAMINAFULL_LIMIT_SECOND ).GlobalTypeValue;
			PushMsg = TableManager.GetETCString( 350002965, eRegionCode.NONE );
		}
	}
	
// Use this for initialization
	void Start ()
	{
		// The list must be filled before InitStaminaFullPush reads it. IsStart is set last, so
		// LateUpdate starts checking only once setup is done.
		SettingTiredHeroList( UserDataManager.Instance.MyHeroList );
		InitStaminaFullPush();
		IsStart = true;
	}

    /// <summary>
    /// 피로시간.
    /// </summary>
	public int GetHeroRemainTiredTime( long HeroDBKey )
	{
		for( int i = 0; i < TiredHeroList.Count; ++i )
		{
			if ( TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity == ((int)HeroDBKey) )
			{
				// Example: with 300 s stored 10.2 real seconds ago, CeilToInt gives 11 and the
				// result is 289. The result can go negative once the time has passed, and it is 0
				// for a hero that is not tracked.
				return TiredHeroList[i].RecoveryHeroInfo.m_nRemainSec - Mathf.CeilToInt( (float)( Time.realtimeSinceStartup - TiredHeroList[i].StartTime ));
			}
		}
		return 0;
	}

	public bool IsHeroStaminaOK( long HeroDBKey,int NeedStamina )
	{
		WD_Struct.HeroInfo HeroInfo = UserDataManager.Instance.GetHeroInfoByDBKey( HeroDBKey );
		
		if ( HeroInfo == null )
		{
			return false;
		}

		// Stamina limits are looked up by the hero's class from the hero base table.
		TBL.WD_Stamina.Stamina.Values BaseHeroStamina = TableManager.GetStaminaInfo( TableManager.GetHeroBase( HeroInfo.m_nUnitIndex ).Class );
		
		if ( BaseHeroStamina == null )
		{
			return false;
		}
		
		int HeroTiredTimeValue = 0;
		
		for( int i = 0; i < TiredHeroList.Count; ++i )
		{
			if ( TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity == ((int)HeroDBKey) )
			{
				HeroTiredTimeValue = TiredHeroList[i].RecoveryHeroInfo.m_nRemainSec - Mathf.CeilToInt( (float)( Time.realtimeSinceStartup - TiredHeroList[i].StartTime ));
			}
		}

		// Returns true when the current stamina covers NeedStamina. It returns false when the hero
		// or its stamina row is missing.
		int HeroStamina = Instance.GetHeroNowStamina( HeroInfo, BaseHeroStamina );
		if( HeroStamina >= NeedStamina )
			return true;

		return false;
	}

    public int GetHeroNowStamina( WD_Struct.HeroInfo Heroinfo, TBL.WD_Stamina.Stamina.Values BaseHeroStamina )
    {
        for( int i = 0; i < TiredHeroList.Count; ++i )
        {
            if ( TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity == ((int)Heroinfo.m_nUnitDBKey) )
            {
                // Example: MaxcCount 5 and Time 600 give 3000 s for a full bar. With 1000 s
                // remaining, 2000 s are charged, and floor(2000/600) gives 3 stamina. A hero that
                // is not tracked has full stamina.
                int TotalSec = (int)(BaseHeroStamina.MaxcCount *  BaseHeroStamina.Time);

                int TChargeSec = TotalSec - GetHeroRemainTiredTime( Heroinfo.m_nUnitDBKey );

                int HeroStamina = (int)Mathf.Floor( (float)TChargeSec / (float)BaseHeroStamina.Time );

                return HeroStamina;
            }
        }

        return BaseHeroStamina.MaxcCount;
    }

    public bool IsNotEnoughStaminaHero( long HeroDBKey )
    {
        WD_Struct.HeroInfo HeroInfo = UserDataManager.Instance.GetHeroInfoByDBKey( HeroDBKey );

        if( HeroInfo == null )
        {
            return false;
        }

        TBL.WD_Stamina.Stamina.Values BaseHeroStamina = TableManager.GetStaminaInfo( TableManager.GetHeroBase( HeroInfo.m_nUnitIndex ).Class );

        if( BaseHeroStamina == null )
        {
            return false;
        }

        int HeroTiredTimeValue = 0;

        for( int i = 0; i < TiredHeroList.Count; ++i )
        {
            if( TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity == ((int)HeroDBKey) )
            {
                HeroTiredTimeValue = TiredHeroList[i].RecoveryHeroInfo.m_nRemainSec - Mathf.CeilToInt( (float)(Time.realtimeSinceStartup - TiredHeroList[i].StartTime) );
            }
        }

        int HeroStamina = Instance.GetHeroNowStamina( HeroInfo, BaseHeroStamina );
        // Returns true when stamina is below the table's MinStamina. A missing hero or stamina row
        // counts as having enough.
        if( HeroStamina >= BaseHeroStamina.MinStamina )
            return false;

        return true;
    }
	
	public bool IsTiredHero( long HeroDBKey )
	{
		// Only a positive remaining time counts as tired. Heroes that are expired or not tracked
		// count as not tired.
		if ( GetHeroRemainTiredTime( HeroDBKey ) > 0 )
		{
			return true;
		}
		else
		{
			return false;
		}
	}	
	
	/////////////////////////////////////////////////////////
	// 유저 히어로 리스트 갱신 타이밍.
	/////////////////////////////////////////////////////////
	public void SettingTiredHeroList ( WD_Struct.UserHeroList _UserHeroList )
	{
		// The list is rebuilt from scratch, and only heroes with positive recovery seconds are
		// added. Each add may schedule a push.
		TiredHeroList.Clear();
		
		for (int i_0 = 0; i_0 < _UserHeroList.elementVector.Count; ++i_0)
		{
			if( _UserHeroList.elementVector[i_0].m_nRecoveryRemainSec > 0 )
			{
				AddTiredHero( _UserHeroList.elementVector[i_0].m_nUnitDBKey, _UserHeroList.elementVector[i_0].m_nRecoveryRemainSec );
			}
		}
	}
	
	/////////////////////////////////////////////////////////
	// 매 프레임 리스트중에 시간이 지난 놈은 없나 체크.
	/////////////////////////////////////////////////////////
	void LateUpdate()
	{
		if ( IsStart )
		{
			CheckHeroTiredTime();
		}
	}
	
	public void CheckHeroTiredTime()
	{
		for( int i = 0; i < TiredHeroList.Count; ++i )
		{
			// Uses the same elapsed-time formula as GetHeroRemainTiredTime. An entry with zero or
			// negative time goes through RemoveTiredHero, so the push bookkeeping is updated as
			// well.
			int HeroTiredTimeValue = TiredHeroList[i].RecoveryHeroInfo.m_nRemainSec - Mathf.CeilToInt( (float)( Time.realtimeSinceStartup - TiredHeroList[i].StartTime ));
			
			if ( HeroTiredTimeValue <= 0 )
			{
				RemoveTiredHero( TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity );
			}
		}
	}
	
	public void AddTiredHero( long HeroDBKey, float RemainTime )
	{
		bool IsAlreadyOn = false;
		
		for( int i = 0; i < TiredHeroList.Count; ++i )
		{
			if ( HeroDBKey == TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity )
			{
				IsAlreadyOn = true;
				// The timer base is reset to now, so the new seconds are counted from this call.
				TiredHeroList[i].RecoveryHeroInfo.m_nRemainSec = (int)RemainTime;
				TiredHeroList[i].StartTime = Time.realtimeSinceStartup;
				
				// The push is rescheduled only when the new time is above both the limit and the
				// current longest. Canceling first stops this hero from getting a second
				// notification.
				if ( (int)RemainTime > LimitStaminaTime && (int)RemainTime > LongestStaminaRecoverTime )
				{
					LongestStaminaRecoverTime = (int)RemainTime;
					LongestStaminaRecoverHeroDBKey = HeroDBKey;
					NFreeSDKManager.Instance.CancelPNSOfMine( PushManager.PushType.StaminaFull, HeroDBKey );
					NFreeSDKManager.Instance.SendPNSToMine( PushManager.PushType.StaminaFull, PushMsg, HeroDBKey, (int)RemainTime );
				}
			}
		}
		
		if ( !IsAlreadyOn )
		{
			TiredHeroSet NewHero = new TiredHeroSet();
			NewHero.RecoveryHeroInfo.m_llHeroIdentity = (int)HeroDBKey;
			NewHero.RecoveryHeroInfo.m_nRemainSec = (int)RemainTime;
			NewHero.StartTime = Time.realtimeSinceStartup;
			
			TiredHeroList.Add( NewHero );
			
			if ( (int)RemainTime > LimitStaminaTime && (int)RemainTime > LongestStaminaRecoverTime )
			{
				LongestStaminaRecoverTime = (int)RemainTime;
				LongestStaminaRecoverHeroDBKey = HeroDBKey;
				NFreeSDKManager.Instance.CancelPNSOfMine( PushManager.PushType.StaminaFull, HeroDBKey );
                NFreeSDKManager.Instance.SendPNSToMine( PushManager.PushType.StaminaFull, PushMsg, HeroDBKey, (int)RemainTime );
			}
		}
		
		// Turns on per-frame expiry checks even if this runs before Start.
		IsStart = true;
	}
	
	public void RemoveTiredHero( long HeroDBKey )
	{
		int Count = TiredHeroList.Count;
		bool IsStaminaFullTiming = false;
		if ( Count <= 0 )
		{
			return;
		}
		
		// Iterating backwards means a removal never shifts an index that has not been visited yet.
		for( int i = Count - 1; i >= 0; --i )
		{
			if ( TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity == HeroDBKey )
			{
				// If this hero held the push, its push is canceled and the longest tracking is
				// cleared. The next longest is then chosen after the loop.
				if ( HeroDBKey == LongestStaminaRecoverHeroDBKey )
				{
					NFreeSDKManager.Instance.CancelPNSOfMine( PushManager.PushType.StaminaFull, HeroDBKey );
					LongestStaminaRecoverTime = 0;
					LongestStaminaRecoverHeroDBKey = -1;
					IsStaminaFullTiming = true;
				}
				
				TiredHeroList.Remove( TiredHeroList[i] );
			}
		}
		
		if ( IsStaminaFullTiming )
		{
			InitStaminaFullPush();
		}
	}
	
	public void InitStaminaFullPush()
	{
		for( int i = 0; i < TiredHeroList.Count; ++i )
		{
			// Any hero whose remaining time beats the running maximum has its push canceled and
			// sent again with its own remaining seconds.
			int RemainTime = GetHeroRemainTiredTime( TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity );
			
			if ( RemainTime > LimitStaminaTime && RemainTime > LongestStaminaRecoverTime )
			{
				LongestStaminaRecoverTime = RemainTime;
				LongestStaminaRecoverHeroDBKey = TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity;
				NFreeSDKManager.Instance.CancelPNSOfMine( PushManager.PushType.StaminaFull, TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity );
                NFreeSDKManager.Instance.SendPNSToMine( PushManager.PushType.StaminaFull, PushMsg, TiredHeroList[i].RecoveryHeroInfo.m_llHeroIdentity, RemainTime );
			}
		}
	}
}
