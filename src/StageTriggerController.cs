/*
 * Holds stage triggers and fires each one once: when its countdown runs out, when the battle
 * destroy rate reaches its threshold, or when the building it names is destroyed. Update polls the
 * time and rate triggers only while NewBattleMaster reports the Battle state. Firing can spawn an
 * environment object with its theme effect, spawn soldiers and show a table message, each only
 * when the trigger sets it. The fired trigger is then removed from the list, and a single instance
 * is found or created on demand through Instance.
 */
using System.Collections.Generic;
using EffectSystem;
using EntitySystem;
using GameDefine;
using GameCore;
using UnityEngine;


/// <summary>
/// 스테이지 진행 정보( Time or DestroyRate )에 의한 트리거 이벤트를 처리하는 관리자
/// </summary>
public class StageTriggerController : MonoBehaviour
{
	public static StageTriggerController mInstance = null;

    /// <summary>
    /// Cycles through 0, 1 and 2 as MakeBalloon hands it out; Release resets it to 0.
    /// </summary>
    int mBalloonNumber = 0;

    /// <summary>
    /// 스테이지에 설정되어 있는 트리거 정보( 시간 or 파괴 진행도 )
    /// </summary>
    public List<StageTriggerInfo> List_Triggers = new List<StageTriggerInfo>();

	/// <summary>
	/// Drops every pending trigger and resets the balloon counter. Triggers must be added again
	/// with AddTriggerInfo before any can fire.
	/// </summary>
	public void Release()
	{
        mBalloonNumber = 0;
		List_Triggers.Clear();
	}

    public void AddTriggerInfo( StageTriggerInfo kInfo )
    {
        List_Triggers.Add( kInfo );
    }

	/// <summary>
	/// Returns at once outside the Battle state or when no NewBattleMaster exists, so timed
	/// countdowns also pause then.
	/// </summary>
	void Update()
	{
        if (NewBattleMaster.Instance == null || NewBattleMaster.Instance.GetBattleState() != NewBattleMaster.BattleState.Battle)
        {
            return;
        }

        // 경과 시간 또는 destroy rate에 의한 트리거 호출
        for ( int i = List_Triggers.Count - 1; i >= 0; --i )
        {
            // The loop runs from the end, so RemoveAt(i) never shifts a trigger that is still to
            // be checked this frame.
            StageTriggerInfo kTriggerInfo = List_Triggers[i];

            if ( CheckDoTriggerEvent( kTriggerInfo ) == true )
            {
                List_Triggers.RemoveAt( i );
            }
        }
	}

    /// <summary>
    /// 건물이 파괴되었을때 체크해 준다.
    /// </summary>
    public void CheckTrigger_BuildingDestroy( long iUniqueKey )
    {
        // Every trigger with this building key fires and is removed, whatever its time or rate.
        // Duplicate keys all fire, and an unmatched key does nothing.
        for ( int i = List_Triggers.Count - 1; i >= 0; --i )
        {
            StageTriggerInfo kTriggerInfo = List_Triggers[i];

            if ( kTriggerInfo.m_DestroyBDUniqueKey == iUniqueKey )
            {
                DoTriggerEvent( kTriggerInfo );
                List_Triggers.RemoveAt( i );
            }
        }
    }

    /// <summary>
    /// Returns true only when the trigger fired, which tells Update to remove it. Time takes
    /// precedence: a trigger with a positive m_Time never checks its rate, and one with neither
    /// value positive never fires here.
    /// </summary>
    private bool CheckDoTriggerEvent( StageTriggerInfo kInfo )
    {
        // 경과 시간 체크
        if ( kInfo.m_Time > 0.0f )
        {
            // Example: with m_Time 0.5 at 60 fps, each frame subtracts about 0.0167, so roughly 30
            // frames pass before the value drops below zero and the trigger fires.
            kInfo.m_Time -= Time.deltaTime;

            if ( kInfo.m_Time < 0.0f )
            {
                return DoTriggerEvent( kInfo );
            }
        }
        // destroy rate 체크
        else if ( kInfo.m_DestroyRate > 0.0f )
        {
            // Fires once the current destroy rate reaches or exceeds m_DestroyRate.
            if ( NetBattleData.Instance.BattleDestroyRate.get() >= kInfo.m_DestroyRate )
            {
                return DoTriggerEvent( kInfo );
            }           
        }

        return false;
    }

    /// <summary>
    /// Always returns true. The environment object is placed at the trigger position after
    /// WorldNormalize, and MakeSoldiers is called for every trigger, though it returns early when
    /// no soldiers are set.
    /// </summary>
    private bool DoTriggerEvent( StageTriggerInfo kInfo )
    {
        if ( kInfo.m_EnvObjIndex > 0 )
        {
            Vector3 vSummonPos = TileLayerHelper.Instance.WorldNormalize( kInfo.m_Position );
            NewBattleUI_InBattle.Instance.OnGenerationEnvObject( kInfo.m_EnvObjIndex, vSummonPos );

            MakeStageEventObjEffect();
        }

        MakeSoldiers( kInfo );

        if ( kInfo.m_nMessageIndex > 0 )
        {
            // The alert text is looked up in the table by message index and shown in white; an
            // index of 0 or less shows no message.
            NewBattleUI_Base.Instance.ShowAlertMessage( TableManager.GetETCString( kInfo.m_nMessageIndex ), Color.white, -1, true );
        }

        return true;
    }

    /// <summary>
    /// First hides every stage event effect, then activates only the set for the current stage
    /// theme. Any theme other than 2, 3 or 4 leaves all of them hidden.
    /// </summary>
    void MakeStageEventObjEffect()
    {
        for ( int i = 0; i < NewBattleUI_InBattle.Instance.Stage02_EventObj_Effect.Count; i++ )
        {
            NewBattleUI_InBattle.Instance.Stage02_EventObj_Effect[i].SetActive( false );
            NewBattleUI_InBattle.Instance.Stage03_EventObj_Effect[i].SetActive( false );
            NewBattleUI_InBattle.Instance.Stage04_EventObj_Effect[i].SetActive( false );
        }

        short nThemaIndex = TableManager.GetStageThema( NetBattleData.Instance.CurrentStage );
        switch ( nThemaIndex )
        {
            case 2:
                for ( int i = 0; i < NewBattleUI_InBattle.Instance.Stage02_EventObj_Effect.Count; i++ )
                {
                    NewBattleUI_InBattle.Instance.Stage02_EventObj_Effect[i].SetActive( true );
                }
                break;

            case 3:
                for ( int i = 0; i < NewBattleUI_InBattle.Instance.Stage03_EventObj_Effect.Count; i++ )
                {
                    NewBattleUI_InBattle.Instance.Stage03_EventObj_Effect[i].SetActive( true );
                }
                break;

            case 4:
                for ( int i = 0; i < NewBattleUI_InBattle.Instance.Stage04_EventObj_Effect.Count; i++ )
                {
                    NewBattleUI_InBattle.Instance.Stage04_EventObj_Effect[i].SetActive( true );
                }
                break;
        }
    }

    void MakeSoldiers( StageTriggerInfo kInfo )
    {
        if ( kInfo.m_MakeSoldierCount <= 0 || kInfo.m_MakeSoldierIndex <= 0 )
            return;

        List<SoldierPlaceInfo> vecPlaceInfo = new List<SoldierPlaceInfo>();
        List<Vector3> vecArrangePos = new List<Vector3>();

        Vector3 vBalloonSummonPos = Vector3.zero;
        for ( int i = 0; i < kInfo.m_MakeSoldierCount; i++ )
        {
            SoldierPlaceInfo kPlaceInfo = new SoldierPlaceInfo();
            // Each soldier gets a fresh unique key plus the trigger's level and index, and its
            // position comes from GetNearEmptyPos around the trigger position.
            kPlaceInfo.m_nSoldierUniqueKey = NetBattleData.Instance.IncrementedUniqueKey( false );
            kPlaceInfo.m_nSoldierLevel = ( byte )kInfo.m_MakeSoldierLevel;
            kPlaceInfo.m_nSoldierIndex = kInfo.m_MakeSoldierIndex;

            Vector3 vSummonPos = kInfo.m_Position;
            vSummonPos = TileLayerHelper.Instance.GetNearEmptyPos( vSummonPos, 1.0f );
            TileLayerHelper.Instance.MakeNetPos( vSummonPos, ref kPlaceInfo.m_kPos, true );

            if ( i == 0 )
            {
                vBalloonSummonPos = vSummonPos;
            }
            // Positions for which SetArrangable(pos, false) returns true are remembered, and the
            // loop after spawning sets them back with true. The change lasts only while this group
            // is being placed.
            if ( Pathfinder.Instance.SetArrangable( vSummonPos, false ) == true )
            {
                vecArrangePos.Add( vSummonPos );
            }
                        

            NewBattleUI_BattleSetting.Instance.OnSoldierGeneration( kPlaceInfo, true, kInfo.m_eTeamType == TeamType.Attacker ? true : false, false, false, 0 );
            vecPlaceInfo.Add( kPlaceInfo );
        }

        for ( int i = 0; i < vecArrangePos.Count; i++ )
        {
            Pathfinder.Instance.SetArrangable( vecArrangePos[i], true );
        }
    }

    /// <summary>
    /// Builds the same placement list as MakeSoldiers, but hands the whole group to
    /// OnSummonRuntimeSoldier at the first soldier's position, with y set to 0.02.
    /// </summary>
    void MakeBalloon( StageTriggerInfo kInfo )
    {
        if ( kInfo.m_MakeSoldierCount <= 0 || kInfo.m_MakeSoldierIndex <= 0 )
            return;

        List<SoldierPlaceInfo> vecPlaceInfo = new List<SoldierPlaceInfo>();
        List<Vector3> vecArrangePos = new List<Vector3>();

        Vector3 vBalloonSummonPos = Vector3.zero;
        for ( int i = 0; i < kInfo.m_MakeSoldierCount; i++ )
        {
            SoldierPlaceInfo kPlaceInfo = new SoldierPlaceInfo();
            kPlaceInfo.m_nSoldierUniqueKey = NetBattleData.Instance.IncrementedUniqueKey( false );
            kPlaceInfo.m_nSoldierLevel = ( byte )kInfo.m_MakeSoldierLevel;
            kPlaceInfo.m_nSoldierIndex = kInfo.m_MakeSoldierIndex;

            Vector3 vSummonPos = kInfo.m_Position;
            vSummonPos = TileLayerHelper.Instance.GetNearEmptyPos( vSummonPos, 1.0f );
            TileLayerHelper.Instance.MakeNetPos( vSummonPos, ref kPlaceInfo.m_kPos, true );

            if ( i == 0 )
            {
                vBalloonSummonPos = vSummonPos;
            }
            if ( Pathfinder.Instance.SetArrangable( vSummonPos, false ) == true )
            {
                vecArrangePos.Add( vSummonPos );
            }

            vecPlaceInfo.Add( kPlaceInfo );
        }

        for ( int i = 0; i < vecArrangePos.Count; i++ )
        {
            Pathfinder.Instance.SetArrangable( vecArrangePos[i], true );
        }

        vBalloonSummonPos.y = 0.02f;
        // The post-increment passes the current number and then advances it, wrapping to 0 at 3,
        // so summons use 0, 1, 2, 0 and so on.
        NewBattleUI_InBattle.Instance.OnSummonRuntimeSoldier( mBalloonNumber++, vecPlaceInfo, vBalloonSummonPos, kInfo.m_eTeamType );

        if ( mBalloonNumber >= 3 ) { mBalloonNumber = 0; }
    }

    /// <summary>
    /// Manager Instance 로드
    /// </summary>
	public static StageTriggerController Instance
	{
		get
		{
			if (mInstance == null)
			{
				// Uses an existing component in the scene first. Only when none exists is the
				// prefab loaded from Resources, instantiated, named and kept across scene loads.
				mInstance = FindObjectOfType(typeof(StageTriggerController)) as StageTriggerController;

				if (mInstance == null)
				{
                    GameObject kObj = Instantiate(Resources.Load("Prefab/Global/StageTriggerController")) as GameObject;
					kObj.name = "StageTriggerController";
		
					DontDestroyOnLoad(kObj);
					mInstance = kObj.GetComponent<StageTriggerController>();
				}
			}

			return mInstance;
		}
	}
}
