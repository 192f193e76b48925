/*
 * Runs the battle clock and keeps the registry of live entities, as a single persistent object.
 * Each Update or FixedUpdate, whichever mUpdateType selects, first tries to advance one logic
 * frame and then runs as many fast steps as the accumulated time allows. A logic frame needs
 * FastUpdateCountPerFrame finished fast steps and, in networked modes, turn data for the next
 * frame; GetFixedUpdateTime caps the fast steps at that count per logic frame. AddEntity and
 * RemoveEntity keep four collections in step, and the query methods filter them by team, class,
 * hittability and distance. List-returning queries hand back one of two shared scratch lists, so a
 * result is only valid until the next such query.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL;
using System.Xml;
using ReaL;

public class EntityMaster : MonoBehaviour
{
	private const	string STR_ST_DISPLAY = "ST_DISPLAY";
	private const	string STR_PHYSICAL = "Physical";

	/// <summary>
	/// Logic frame counter. It is advanced only by LogicUpdate2 or set by InitializeFrame, and it
	/// drives the elapsed-time helpers and the frame-based RandomRange results.
	/// </summary>
	public	int CurrentFrame = 0;
	/// <summary>
	/// Highest frame reported for the server, read through GetMaxServerFrame. LogicUpdate2 compares
	/// it with CurrentFrame to tell when a sped-up client has caught up.
	/// </summary>
	public	int MaxServerFrame = 0;
	[System.NonSerialized]
	[HideInInspector]
	public	int CurrentFastUpdateCnt = 0;

	[HideInInspector]
	public	int GameStartedFrame = 0;			//경기당 최초 프레임
	[HideInInspector]
	public	int WaitArrangeStartFrame = 0;		//배치시간타이머 시작 프레임
	[HideInInspector]
	public	int ArrangeStartedFrame = 0;		//배치 끝나고 경기 시작 프레임

	[HideInInspector]
	private static 	bool 			isShuttingDown = false;
	public	Protocol			mEventPacket ;						// delta frame 패킷.

	public	bool				UseFastScale = true;
	public	float				MaxTimeScaleForSync = 2f;
	public	float				MaxTimeScaleForGameReEnter = 20f;
	/// <summary>
	/// Number of fast steps that must run before LogicUpdate2 may advance CurrentFrame;
	/// GetFixedUpdateTime never hands out more than this per logic frame.
	/// </summary>
	public	int					FastUpdateCountPerFrame = 14;

	[HideInInspector]
	public	float				FrameIncrementedTime = 0;

	[HideInInspector]
	public	float				SpeedFactor = 0;
	/// <summary>
	/// Seconds of accumulated frame time per fast step. With 0.02, an accumulated 0.05 s yields 2
	/// steps and leaves 0.01 s for the next call.
	/// </summary>
	public	float				FastFrameInterval = 0.02f;
	/// <summary>
	/// Seconds one logic frame stands for in the elapsed-time helpers and the delta passed to
	/// Update2. With 0.05, 200 frames count as 10 s.
	/// </summary>
	public	float				FrameInterval = 0.05f;
	/// <summary>
	/// Wall-clock time of the last logic frame, set in Start and at the end of every Update2;
	/// GetRealElaspedTime measures from it.
	/// </summary>
	private System.DateTime 	kPrevDateTime;


	public delegate void OnUpdate2(float fDeltaTime);
	/// <summary>
	/// Called once per unpaused logic frame from Update2 with the real seconds since the previous
	/// logic frame, not with FrameInterval.
	/// </summary>
	public OnUpdate2 onUpdate2 = null;

	/// <summary>
	/// Master list of every registered entity. Logic and fast updates and most queries walk it in
	/// insertion order, so that order decides which entity acts first and which match a first-match
	/// query returns.
	/// </summary>
	public BetterList<EntityBase> UpdateEntities = new BetterList<EntityBase>();

	/// <summary>
	/// Subset of entities that were hittable when AddEntity ran; FindOneTarget scans only this
	/// list. A later change of IsHittable does not move an entity in or out of it.
	/// </summary>
	public BetterList<EntitySystem.Entity> UpdateHittableEntities = new BetterList<EntitySystem.Entity>();
	/// <summary>
	/// Entities keyed by UniqueKey for GetEntityByDBKey. Only keys above 0 are stored, and the
	/// first entity added under a key keeps it.
	/// </summary>
	public Dictionary<long, EntityBase> UpdateEntities_Dic = new Dictionary<long, EntityBase>();
	/// <summary>
	/// Buildings only; building queries scan this instead of the whole entity list.
	/// </summary>
	public BetterList<DefaultBuilding> UpdateBuildings = new BetterList<DefaultBuilding>();

	[System.NonSerialized]
	[HideInInspector]
	public	bool 				IsPause = false;
	[System.NonSerialized]
	[HideInInspector]
	private bool 				IsBattlePause = false;

	/// <summary>
	/// Shared scratch list. Many queries clear it, fill it and return it, so holding a returned
	/// list across another query sees its contents replaced.
	/// </summary>
	BetterList<EntitySystem.Entity> kEntities = new BetterList<EntitySystem.Entity>();
	/// <summary>
	/// Second shared scratch list, filled and returned by the range queries.
	/// </summary>
	BetterList<EntitySystem.Entity> kFoundEntities = new BetterList<EntitySystem.Entity>();
	/// <summary>
	/// Path searches started in the current logic frame. It is reset by LogicUpdate2 and
	/// InitializeTime, and compared with UnitManager's per-frame limit in IsPathfindable.
	/// </summary>
	private int					PathFindCount = 0;					//AstarPath Count

	/// <summary>
	/// Selects which Unity callback drives the battle loop. Update and FixedUpdate each return at
	/// once unless this matches their own kind.
	/// </summary>
	public	enum UpdateType
	{
		/// <summary>
		/// FixedUpdate drives the loop and fast steps accumulate Time.fixedDeltaTime.
		/// </summary>
		Fixed = 0,
		/// <summary>
		/// Update drives the loop and fast steps accumulate Time.deltaTime.
		/// </summary>
		Normal,
		None,		// neither update runs: the battle is frozen (loading)
	}

	[System.NonSerialized]
	[HideInInspector]
	public	UpdateType			mUpdateType = UpdateType.Normal;

	/// <summary>
	/// Cached singleton. Unity's overloaded == makes a destroyed instance compare equal to null, so
	/// the getter then looks up or creates a new one.
	/// </summary>
	private static EntityMaster mInstance = null;

	/// <summary>
	/// Lazy accessor: it reuses an EntityMaster already in the scene, otherwise it instantiates the
	/// Prefab/Global/EntityMaster resource and keeps it across scene loads.
	/// </summary>
	public static EntityMaster Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(EntityMaster)) as EntityMaster;
				if(mInstance == null)
				{
					GameObject kObj = Instantiate(Resources.Load("Prefab/Global/EntityMaster")) as GameObject;
					kObj.name = "EntityMaster";
					mInstance = kObj.GetComponent<EntityMaster>();
					DontDestroyOnLoad(kObj);
				}
			}

			return mInstance;
		}
	}

	/// <summary>
	/// Resets the stage start frames and the path-search budget. A start frame of 0 makes its
	/// elapsed-time helper report 0 until the frame is set again.
	/// </summary>
	public void InitializeTime()
	{
		PathFindCount = 0;
		GameStartedFrame = 0;
		WaitArrangeStartFrame = 0;
		ArrangeStartedFrame = 0;
	}

	public void SetBattlePause(bool bPause)
	{
		IsBattlePause = bPause;
	}

	/// <summary>
	/// Outside tutorials this always reports false, whatever SetBattlePause stored.
	/// </summary>
	public bool IsPauseBattle()
	{
		if(false == NetBattleData.Instance.IsTutorial()) return false;

		return IsBattlePause;
	}

	//게임 시작 후의 경과 시간
	public float GetElapsedTimeAfterGameStart()
	{
		// 0 marks the game start as not yet recorded, so no negative or bogus time is produced
		// before that.
		if(GameStartedFrame == 0) return 0;

		// With GameStartedFrame 20 and CurrentFrame 220 this is 0.05 × 200 = 10 s at the default
		// FrameInterval.
		float fElapsedTime = FrameInterval*(CurrentFrame-GameStartedFrame);

		return fElapsedTime;
	}

	//배치시간이 시작된 후의 경과 시간
	public float GetElapsedTimeAfterWaitArrange()
	{
		if(WaitArrangeStartFrame == 0) return 0;

		float fElapsedTime = FrameInterval*(CurrentFrame-WaitArrangeStartFrame);

		return fElapsedTime;
	}

	//배치가 끝난 후의 경과 시간
	public float GetElapsedTimeAfterArrange()
	{
		if(ArrangeStartedFrame == 0) return 0;

		float fElapsedTime = FrameInterval*(CurrentFrame-ArrangeStartedFrame);

		return fElapsedTime;
	}

	/// <summary>
	/// Returns a value in the inclusive range iMin..iMax. A reversed range collapses to iMax.
	/// </summary>
	public int RandomRange(int iMin, int iMax)
	{
		if(iMin > iMax) iMin = iMax;
		if(iMin == iMax) return iMin;
		
		// Only local non-PvP, non-replay play uses the real random generator; networked PvP and
		// replays need every client to get the same number.
		if(false == NetBattleData.Instance.IsNetPvPType() && false == NetBattleData.Instance.IsReplayMode)
		{
			return GameCore.Utility.RandomRange(iMin, iMax);	
		}
		
		// Deterministic choice from the frame number: CurrentFrame 103 with 5..9 gives 103 % 5 =
		// 3, plus 5 = 8. Every call within the same frame and range yields the same value.
		int iValue = CurrentFrame%(iMax-iMin+1) + iMin;
		
		return iValue;
	}

	/// <summary>
	/// Works in thousandths: 0.5..1.5 becomes 500..1500, so the result has a resolution of 0.001
	/// and fractions below that are truncated toward zero.
	/// </summary>
	public float RandomRange(float fMin, float fMax)
	{
		int iMin = (int)(fMin*1000);
		int iMax = (int)(fMax*1000);
		int iRandom = RandomRange(iMin, iMax);
		return (float)iRandom*0.001f;
	}

	/// <summary>
	/// Same thousandths scaling as the two-argument float overload, but always goes through the
	/// seeded, frame-based integer overload, even offline.
	/// </summary>
	public float RandomRange(int iSeed, float fMin, float fMax)
	{
		int iMin = (int)(fMin*1000);
		int iMax = (int)(fMax*1000);
		int iRandom = RandomRange(iSeed, iMin, iMax);

		return (float)(iRandom*0.001f);
	}

	/// <summary>
	/// Always deterministic. The seed shifts the frame so that different callers in one frame can
	/// get different values: frame 103, seed 2, range 5..9 gives 105 % 5 + 5 = 5.
	/// </summary>
	public int RandomRange(int iSeed, int iMin, int iMax)
	{
		if(iMin > iMax) iMin = iMax;
		if(iMin == iMax) return iMin;
		
		int iValue = (CurrentFrame + iSeed)%(iMax-iMin+1) + iMin;
		return iValue;
	}

	/// <summary>
	/// Same accumulate-and-divide scheme as GetFixedUpdateTime, but on a caller-owned accumulator
	/// and with no per-frame cap. fCheckForTime 0.045 at 0.02 per step yields 2 and leaves 0.005.
	/// </summary>
	public bool GetUpdateCount(out int iUpdateCount, ref float fCheckForTime)
	{
		iUpdateCount = 0;

		fCheckForTime += Time.deltaTime;
		if(fCheckForTime < FastFrameInterval)
		{
			return false;
		}

		iUpdateCount = (int)(fCheckForTime/FastFrameInterval);
		fCheckForTime -= FastFrameInterval*iUpdateCount;

		return true;
	}

	/// <summary>
	/// A second EntityMaster destroys itself, so only the first one registered survives scene
	/// loads.
	/// </summary>
	void Awake()
	{
		if( mInstance == null || mInstance == this )
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);

			SpeedFactor = 1 / 0.8333334f;  //1.2 Frame이 얼마나 바뀌었는지 표시하는값
		}
		else 
		{
			Destroy(gameObject);
		}
	}
	
	void Start() 
	{
		kPrevDateTime = System.DateTime.Now;
	}

	public void ChangeUpdateType(UpdateType eType)
	{
		mUpdateType = eType;
	}
	
	void OnApplicationQuit()
	{
		isShuttingDown = true;
		GlobalData.Instance.SaveIDPassPlayerPrefs();
	}

	/// <summary>
	/// Reads through Instance rather than this, so a call on a stray copy still hits the
	/// singleton's value.
	/// </summary>
	public int	GetMaxServerFrame()
	{
		return EntityMaster.Instance.MaxServerFrame;
	}
	
	public void SetMaxServerFrame(int nFrame)
	{
		EntityMaster.Instance.MaxServerFrame = nFrame;
	}

	/// <summary>
	/// Decides whether LogicUpdate2 may advance to the next frame. Town scenes and the listed PvE,
	/// defence, guild-war, single-test and tutorial modes never wait.
	/// </summary>
	bool ReceivedAllPlayerFramePacket()
	{
		if(GlobalData.Instance.IsTownScene || GlobalData.Instance.IsFriendTownScene)
			return true;

		if(NetBattleData.Instance.IsNetPvEType() 
			|| NetBattleData.Instance.IsNetDefencePvEType()
			|| NetBattleData.Instance.IsNetGuildWarType()
			|| NetBattleData.Instance.IsSingleTest()
			|| NetBattleData.Instance.IsTutorial())
			return true;

		// Live PvP in net single mode waits as long as the game server login is not done.
		if(NetBattleData.Instance.IsNetLivePvP() && AdvancePvPData.Instance.IsNetSingleMode() && false == GlobalData.Instance.IsGameServerLogin())
			return false;

		// AdvancePvPData turn data for the next frame lets the frame advance even while the
		// loading tip is playing.
		if(AdvancePvPData.Instance.IsExistTurnData(CurrentFrame+1)) return true;

		// While the loading tip plays, NetBattleData turn data is not consulted, so the frame
		// waits.
		if(null != BattleLoadingTipViewController.Instance && BattleLoadingTipViewController.Instance.IsPlaying)
			return false;

		if(NetBattleData.Instance.IsExistTurnData(CurrentFrame+1)) return true;
		
		return false;	//다음프레임 유저명령패킷 처리하기 전까지는 게임진행 하지말자.
	}

	/// <summary>
	/// Tick stamp for outgoing data: 0 outside net single mode, else the next frame. The cast to
	/// short wraps, so frame 32767 yields −32768.
	/// </summary>
	public short GetNextTickTime()
	{
		if(!AdvancePvPData.Instance.IsNetSingleMode()) return 0;
		return (short)(CurrentFrame+1);
	}
	
	public short GetNextCtrlTickTime()
	{
		if(!AdvancePvPData.Instance.IsNetSingleMode()) return 0;
		return (short)(CurrentFrame+1);
	}
	
	/// <summary>
	/// Advances one logic frame when the gate allows. It must run before the fast steps of the same
	/// call, because it resets CurrentFastUpdateCnt and mRemainTime that GetFixedUpdateTime reads
	/// next.
	/// </summary>
	void LogicUpdate2()
	{
		if(false == ReceivedAllPlayerFramePacket()) return;
		// A logic frame needs a full set of fast steps first, which keeps fast and logic updates
		// in a fixed ratio.
		if(CurrentFastUpdateCnt < FastUpdateCountPerFrame)
		{
			return;
		}

		// Ends a PvP catch-up: once time was sped up, the server has passed frame 5 and the local
		// frame is within 1 of it, normal speed returns and the loading UI is hidden.
		if(NetBattleData.Instance.IsNetPvPType() && Time.timeScale > 1f 
			&& GetMaxServerFrame() > 5 
			&& Mathf.Abs(GetMaxServerFrame()-CurrentFrame) < 2
			&& null != NewBattleUI_Base.Instance 
			&& GlobalData.Instance.IsLogin)
		{
			ChangeTimeScale(1f);
			NewBattleUI_Base.Instance.ShowBattleLoadingUI(false);
			NewBattleMaster.Instance.DoProcessCheckReserveLeave();
		}

		CurrentFrame++;
		CurrentFastUpdateCnt = 0;
		// Leftover fast-step time is dropped, so the new frame's fast steps start from a zero
		// accumulator.
		mRemainTime = 0;
		PathFindCount = 0;
		
		// Sends the queued control packets before entities run this frame's logic.
		AdvancePvPData.Instance.SendAllUserControlPackets();
		
		Update2(CurrentFrame, FrameInterval);
		
		// Runs after the entity logic, so it sees the state this frame produced.
		NetBattleData.Instance.Update2(this);
	}

	/// <summary>
	/// Per-logic-frame pathfinding budget: callers are expected to check this and then call
	/// IncrementPathfindCount, so only PathfindableCntPerFrame searches start in one frame.
	/// </summary>
	public bool IsPathfindable()
	{
		if(UnitManager.Instance.PathfindableCntPerFrame <= PathFindCount) return false;

		return true;
	}
	public void			IncrementPathfindCount()
	{
		PathFindCount++;
	}
	
	/// <summary>
	/// Writes Time.timeScale only when the value actually changes.
	/// </summary>
	public void ChangeTimeScale(float fTime)
	{
		if(Time.timeScale != fTime)
		{
			Time.timeScale = fTime;
		}
	}
	
	void FixedUpdate()
	{
		if(mUpdateType != UpdateType.Fixed) return;
		if(IsPause) return;

		LogicUpdate2();
		
		int iSkipCount = 0;
		// The true argument makes the accumulator use Time.fixedDeltaTime.
		GetFixedUpdateTime(out iSkipCount, true);
		for(int n = 0; n < iSkipCount; ++n)
		{
			// Every fast step of one call runs with the same frame number and the fixed
			// FastFrameInterval, not the real delta.
			FastUpdate2(CurrentFrame, FastFrameInterval);
		}
	}
	
	void Update()
	{
		if(mUpdateType != UpdateType.Normal) return;
		if(IsPause) return;

		LogicUpdate2();
	
		int iSkipCount = 0;
		// The false argument makes the accumulator use Time.deltaTime, which already includes
		// Time.timeScale, so a raised time scale yields more fast steps per call.
		GetFixedUpdateTime(out iSkipCount, false);
		for(int n = 0; n < iSkipCount; ++n)
		{
			FastUpdate2(CurrentFrame, FastFrameInterval);
		}
	}

	/// <summary>
	/// Wall-clock seconds since kPrevDateTime, truncated to whole milliseconds before dividing:
	/// 1234.9 ms gives 1.234 s. It is independent of Time.timeScale.
	/// </summary>
	public float GetRealElaspedTime()
	{
		System.DateTime kCurDateTime = System.DateTime.Now;
		System.TimeSpan kTime = kCurDateTime - kPrevDateTime;
		int iMilli = (int)kTime.TotalMilliseconds;
		float fElaspedTimeInSec = (float)iMilli/1000f;
		return fElaspedTimeInSec;
	}

	/// <summary>
	/// Disabling the component destroys its whole GameObject; the Instance getter then finds or
	/// creates a replacement on next use.
	/// </summary>
	public void OnDisable()
	{
		if(gameObject != null)
		{
			Destroy(gameObject);
		}
	}

	
	/// <summary>
	/// Network events are stamped for the frame after the current one, matching the CurrentFrame+1
	/// turn data checked in ReceivedAllPlayerFramePacket.
	/// </summary>
	public int GetNetEventFrame()
	{
		return CurrentFrame + 1;
	}
	
	/// <summary>
	/// Clearing the fast-step count makes the next logic frame wait for a full set of fast steps
	/// from the new frame.
	/// </summary>
	public void InitializeFrame(int iFrame)
	{
		CurrentFrame = iFrame;
		CurrentFastUpdateCnt = 0;
	}

	/// <summary>
	/// Registers an entity in every collection it belongs to; null is ignored.
	/// </summary>
	public void AddEntity(EntityBase kBase)
	{
		if (kBase == null) return;

		EntitySystem.Entity kEnt = kBase as EntitySystem.Entity;
		// An entity whose DBKey is already a key of UpdateEntities_Dic is not added anywhere, so
		// it is neither updated twice nor listed twice.
		if (kEnt != null && kEnt.DBKey > 0
			&& UpdateEntities_Dic.ContainsKey(kEnt.DBKey))
			return;

		// Buildings get their master buff effects built here, before they join any update list.
		if (kBase is DefaultBuilding)
		{
			(kBase as DefaultBuilding).BuffEffectList
				= BuffEffectManager.Instance.MakeMasterBuffEffects(kBase as DefaultBuilding).ToArray();

			UpdateBuildings.Add((kBase as DefaultBuilding));
		}

		UpdateEntities.Add(kBase);

		// Hittability is sampled only at this moment for UpdateHittableEntities.
		if (kEnt != null && kEnt.IsHittable)
		{
			UpdateHittableEntities.Add(kEnt);
		}

		// A UniqueKey already in use keeps its first entity; the new one is still listed and
		// updated but cannot be found through the dictionary lookup.
		if (kEnt != null && kEnt.UniqueKey > 0
			&& !UpdateEntities_Dic.ContainsKey(kEnt.UniqueKey))
		{
			UpdateEntities_Dic.Add(kEnt.UniqueKey, kBase);
		}
	}
	
	public void RemoveAllBuildings()
	{
		// Walks backwards because RemoveEntity deletes each building from UpdateBuildings while
		// the loop runs.
		for(int i=UpdateBuildings.Count-1; i>=0; i--)
		{
			RemoveEntity(UpdateBuildings[i], true);
		}
		
		UpdateBuildings.Clear();
	}
	
	/// <summary>
	/// Only empties the collections; entities are neither released nor destroyed, and their objects
	/// stay in the scene.
	/// </summary>
	public void RemoveAllBuildingsForStageMaker()
	{		
		UpdateBuildings.Clear();
		UpdateEntities.Clear();
		UpdateEntities_Dic.Clear();
		UpdateHittableEntities.Clear();
	}
	
	/// <summary>
	/// Takes the entity out of every collection. Only with bDestroy is it also released and its
	/// GameObject destroyed immediately, in that order.
	/// </summary>
	public void RemoveEntity(EntityBase kBase, bool bDestroy = false)
	{
		if(kBase == null) return;
		
		UpdateEntities.Remove(kBase);		
		if(kBase is DefaultBuilding)
		{
			UpdateBuildings.Remove(kBase as DefaultBuilding);
		}

		int iUniqueKey = 0;
		EntitySystem.Entity kEnt = kBase as EntitySystem.Entity;
		if (kEnt != null)
		{
			iUniqueKey = (int)kEnt.UniqueKey;
			if (kEnt.UniqueKey > 0
				&& UpdateEntities_Dic.ContainsKey(kEnt.UniqueKey))
			{
				UpdateEntities_Dic.Remove(kEnt.UniqueKey);
			}

			UpdateHittableEntities.Remove(kEnt);

		}
		
		if(bDestroy)
		{
			kBase.Release();

			DestroyImmediate(kBase.gameObject);
			kBase = null;
		}
	}

	/// <summary>
	/// Tries the UniqueKey dictionary first and checks that the stored entity still carries that
	/// key; otherwise it scans all entities in order, so unregistered or unkeyed entries are still
	/// found.
	/// </summary>
	public EntitySystem.Entity GetEntityByDBKey(long iDBKey)
	{
		if (UpdateEntities_Dic.ContainsKey(iDBKey))
		{
			EntitySystem.Entity kEnt = UpdateEntities_Dic[iDBKey] as EntitySystem.Entity;
			if (kEnt != null
				&& kEnt.UniqueKey == iDBKey)
				return kEnt;
		}

		for (int n = 0; n < UpdateEntities.size; ++n)
		{
			EntitySystem.Entity kEntity = UpdateEntities[n] as EntitySystem.Entity;
			if (kEntity == null)
				continue;

			if (kEntity.UniqueKey == iDBKey)
			{
				return kEntity;
			}
		}	

		return null;
	}
	
	/// <summary>
	/// First entity in update order with that table index, regardless of team; null if none.
	/// </summary>
	public EntitySystem.Entity GetEntityByIndex(int iIndex)
	{ 
		for(int n = 0; n < UpdateEntities.size; ++n)
		{
			EntitySystem.Entity kEntity = UpdateEntities[n] as EntitySystem.Entity;
			if(kEntity == null) continue;

			if(kEntity.TableIndex == iIndex)
			{
				return kEntity;
			}
		}	
		
		return null;
	}

	public EntitySystem.Entity GetEntityByTeamAndIndex(TeamType eTeam, int iIndex)
	{ 
		for(int n = 0; n < UpdateEntities.size; ++n)
		{
			EntitySystem.Entity kEntity = UpdateEntities[n] as EntitySystem.Entity;
			if(kEntity == null) continue;
			if(kEntity.TableIndex != iIndex) continue;
			
			if(eTeam == kEntity.Team)
			{
				return kEntity;
			}
		}	
		
		return null;
	}
	
	public CityHallBuilding GetCityhall()
	{
		for(int n = 0; n < EntityMaster.Instance.UpdateEntities.size; ++n)
		{
			CityHallBuilding kBuilding = EntityMaster.Instance.UpdateEntities[n] as CityHallBuilding;
			if(kBuilding != null) 
			{
				return kBuilding;
			}
		}	
		
		return null;
	}
	
	/// <summary>
	/// First building of that type in update order; dead or unhittable buildings are not skipped.
	/// </summary>
	public DefaultBuilding GetBuildingByType(WD_Define.BUILDING_TYPE eType)
	{
		for(int n = 0; n < EntityMaster.Instance.UpdateEntities.size; ++n)
		{
			DefaultBuilding kBuilding = EntityMaster.Instance.UpdateEntities[n] as DefaultBuilding;
			if(kBuilding != null && kBuilding.Type == eType) 
			{
				return kBuilding;
			}
		}	
		
		return null;
	}
	
	/// <summary>
	/// The caller's list is cleared first, so it ends up holding only this call's matches, in
	/// update order.
	/// </summary>
	public void GetBuildingsByType(WD_Define.BUILDING_TYPE eType, ref List<DefaultBuilding> kList)
	{
		kList.Clear();
		for(int n = 0; n < EntityMaster.Instance.UpdateEntities.size; ++n)
		{
			DefaultBuilding kBuilding = EntityMaster.Instance.UpdateEntities[n] as DefaultBuilding;
			if(kBuilding != null && kBuilding.Type == eType) 
			{
				kList.Add(kBuilding);
			}
		}	
	}

	/// <summary>
	/// Only buildings of the requested type lower the distance limit and can be returned, so the
	/// nearest building of that type is the result.
	/// </summary>
	public DefaultBuilding GetBuildingByTypeNearBy(WD_Define.BUILDING_TYPE eType, EntitySystem.Entity kOwner)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateBuildings.size; i++)
		{
			EntitySystem.Entity kDestructable = UpdateBuildings[i];
			if(null == kDestructable) continue;
			if(kDestructable.IsHittable == false) continue;

			kEntities.Add(kDestructable);
		}

		// Buildings farther than 1000 from kOwner are never returned.
		float distance = 1000f;
		DefaultBuilding findBuilding = null;
		for(int i=0; i<kEntities.size; i++)
		{
			float fDistance = kOwner.GetDistance(kEntities[i]);
			if (fDistance < distance && (kEntities[i] as DefaultBuilding).Type == eType)
			{
				findBuilding = kEntities[i] as DefaultBuilding;
				if (findBuilding.Type == eType)
				{
					distance = fDistance;
				}
			}

		}

		return findBuilding;
	}
	
	/// <summary>
	/// Matches on GetBase().BaseBuildingIndex, so it returns a building of any level built on that
	/// base.
	/// </summary>
	public DefaultBuilding GetBuildingByBaseIndex(int iBaseIndex)
	{
		for(int n = 0; n < EntityMaster.Instance.UpdateEntities.size; ++n)
		{
			DefaultBuilding kBuilding = EntityMaster.Instance.UpdateEntities[n] as DefaultBuilding;
			if(kBuilding != null && kBuilding.GetBase().BaseBuildingIndex == iBaseIndex) 
			{
				return kBuilding;
			}
		}	
		
		return null;
	}
	
	//연합국도서관(120078), 제국국회의사당(121080) 때문에
	public int GetBuildingCountByBaseIndex(int iBaseIndex)
	{
		int nCount = 0;
		
		for(int n = 0; n < EntityMaster.Instance.UpdateEntities.size; ++n)
		{
			DefaultBuilding kBuilding = EntityMaster.Instance.UpdateEntities[n] as DefaultBuilding;
			if(kBuilding != null && kBuilding.GetBase().BaseBuildingIndex == iBaseIndex) 
			{
				nCount++;
			}
		}	
		
		return nCount;
	}

	/// <summary>
	/// byLevel 0 accepts any level; otherwise the first building with that table index whose level
	/// is at least byLevel. With byLevel 3, levels 3, 4 and up match and level 2 does not.
	/// </summary>
	public DefaultBuilding GetBuildingByIndex(int iTableIndex, byte byLevel = 0)
	{
		int nCount = 0;
		
		for(int n = 0; n < EntityMaster.Instance.UpdateEntities.size; ++n)
		{
			DefaultBuilding kBuilding = EntityMaster.Instance.UpdateEntities[n] as DefaultBuilding;
			if(kBuilding != null && kBuilding.TableIndex == iTableIndex) 
			{
				if(byLevel <= 0 || byLevel <= kBuilding.GetBuildingInfo().BuildingLevel)
				{
					return kBuilding;
				}
			}
		}	

		return null;
	}

	/// <summary>
	/// Releases and destroys every registered entity, then empties all four collections.
	/// </summary>
	public void ClearEntity()
	{
		for (int i = 0; i < UpdateEntities.size; ++i)
		{
			if (UpdateEntities[i] != null)
			{
				UpdateEntities[i].Release();
				Destroy(UpdateEntities[i].gameObject);
			}
			
		}

		UpdateEntities.Clear();
		UpdateHittableEntities.Clear();
		UpdateEntities_Dic.Clear();
		UpdateBuildings.Clear();
	}

	public void DebugLogicUpdateSequence()
	{
		if(GlobalData.Instance.mDebugInfo.IsDebugging)
		{
			for(int n=0; n<UpdateEntities.size; ++n)
			{
				EntitySystem.Entity kEnt = UpdateEntities[n] as EntitySystem.Entity;
				if(kEnt != null)
				{
				}
			}
		}
	}

	private float			mRemainTime = 0;
	/// <summary>
	/// Converts accumulated frame time into a number of fast steps to run now. With
	/// FastFrameInterval 0.02 and 0.05 s accumulated it yields 2 and keeps 0.01 s; returns false
	/// with 0 while less than one step is owed.
	/// </summary>
	public bool GetFixedUpdateTime(out int iSkipCount, bool bIsFixed)
	{
		iSkipCount = 0;
		if(bIsFixed)
		{
			mRemainTime += Time.fixedDeltaTime;
		}
		else
		{
			mRemainTime += Time.deltaTime;
		}
		
		if(mRemainTime < FastFrameInterval) 
		{
			return false;
		}
		
		iSkipCount = (int)(mRemainTime/FastFrameInterval);
		
		// Caps the steps so the logic frame never gets more than FastUpdateCountPerFrame: with 13
		// already run and 2 owed, only 1 is granted.
		if(iSkipCount + CurrentFastUpdateCnt > FastUpdateCountPerFrame) 
		{
			iSkipCount = FastUpdateCountPerFrame - CurrentFastUpdateCnt;
		}
		
		// Only the granted steps are subtracted, so time beyond the cap stays in mRemainTime until
		// LogicUpdate2 resets it.
		mRemainTime -= FastFrameInterval*iSkipCount;
		return true;
	}

	/// <summary>
	/// Gives the aura's buff to every other living, hittable, non-illusion, non-invincible entity
	/// inside the skill's buff area; which team is buffed is decided by IsInsideSkillBuffArea.
	/// </summary>
	public void CheckAuraSkillBuff(EntitySystem.Entity kEntity, SkillBuffActive kActive)
	{
		for(int n=0; n<UpdateEntities.size; ++n)
		{
			EntitySystem.Entity kTarget = UpdateEntities[n] as EntitySystem.Entity;
			if(kTarget == null) continue;
			if(kEntity == kTarget) continue;
			if(kTarget.IsAlive() == false) continue;
			if(kTarget.IsHittable == false) continue;
			if(kTarget.IsEntityIllusion()) continue;
			if(kTarget.IsAtkInvincible) continue;

			// This depends only on the aura, not on the target, so an expired aura buffs nobody.
			if(kActive.OwnerInfo.ActionTime <= 0) continue; //버프 시전시간 종료 되지않는 것만 계속 체크한다

			if(kEntity.IsInsideSkillBuffArea(kActive, kTarget))
			{
				kTarget.BuffList.AddSkillBuff(kEntity.UniqueKey, kActive.Index.get(), kActive.Index.get(), null, false);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds all battle buffs from scratch. Every passive skill is registered before any entity
	/// applies buffs, so each entity sees the buffs of all others.
	/// </summary>
	public void CalculatePassiveBuff()
	{
		GlobalBuffManager.Instance.ClearBattleBuffs();
		GlobalBuffManager.Instance.SetAttackerDefenderBuff();
		for(int n=0; n<UpdateEntities.size; ++n)
		{
			EntitySystem.Entity kEnt = UpdateEntities[n] as EntitySystem.Entity;
			if(kEnt == null) continue;

			GimmickBuilding kGimmickBuilding = kEnt as GimmickBuilding;
			// A destroyed gimmick building contributes no passive skill but still applies buffs in
			// the second loop.
			if (kGimmickBuilding != null && kGimmickBuilding.IsDestroy())
				continue;

			GlobalBuffManager.Instance.SetEntityPassiveSkill(kEnt, true);
		}
			
		for(int n=0; n<UpdateEntities.size; ++n)
		{
			EntitySystem.Entity kEnt = UpdateEntities[n] as EntitySystem.Entity;
			if(kEnt == null) continue;
			kEnt.ApplyBuffs();

			// Attackers also get every buff listed in UnitManager.AttackerBuffIndexes; indexes
			// without a table entry are skipped.
			if(kEnt.Team == TeamType.Attacker)
			{
				for(int k=0; k<UnitManager.Instance.AttackerBuffIndexes.Count; k++)
				{
					TBL.WD_Buff.BuffBase.Values buff = TableManager.GetBuffBase(UnitManager.Instance.AttackerBuffIndexes[k]);
					if(buff == null)
						continue;
					
					kEnt.BuffList.AddBuff(0, buff.BuffIndex, (int)buff.BuffTime, 0);
				}
			}
		}
	}
	
	public void SetPauseGame(bool bPause)
	{
		if(bPause)
		{
			IsPause = true;
		}
		else
		{
			IsPause = false;

		}
	}

	/// <summary>
	/// Toggles entity behaviour and pauses the loop together: false stops behaviour and freezes the
	/// frame counter.
	/// </summary>
	public void SetActiveBehaviorWithTimeStop(bool bActive)
	{
		SetActiveBehavior(bActive);
		SetPauseGame(!bActive);
	}

	/// <summary>
	/// Applies one behaviour state to every entity, gimmick and defence building attack behaviour
	/// included. bHideHP hides HP bars of all but heroes.
	/// </summary>
	public void SetActiveBehavior(bool bActive, bool bResetHP = false, bool bHideHP = false)
	{
		for(int n=0; n<UpdateEntities.size; ++n)
		{
			EntitySystem.Entity kEnt = UpdateEntities[n] as EntitySystem.Entity;
			if(kEnt == null) continue;

			kEnt.SetActiveBehavior(bActive);
			GimmickBuilding kBuilding = kEnt as GimmickBuilding;
			if (kBuilding != null)
			{
				kBuilding.SetActiveAttackBehavior(bActive);
			}

			DefenceBuilding kDBuilding = kEnt as DefenceBuilding;
			if (kDBuilding != null)
			{
				kDBuilding.SetActiveAttackBehavior(bActive);
			}

			if(bResetHP) kEnt.ResetHP();
			if(bHideHP && !(kEnt is HeroUnit)) kEnt.OffHPBar();
			
			// In guild war, soldiers have their HP reset on every call, whatever bResetHP says.
			if(null != NetBattleData.Instance && NetBattleData.Instance.IsNetGuildWarType() && kEnt as SoldierUnit)
			{
				kEnt.ResetHP();
			}
		}
	}
	
	/// <summary>
	/// Shows or hides HP bars on every entity and hero control UI on heroes; hero selection marks
	/// are cleared in both cases.
	/// </summary>
	public void ShowCommonUIAndHPBar(bool bFlag)
	{
		for(int n=0; n<UpdateEntities.size; ++n)
		{
			EntitySystem.Entity kEnt = UpdateEntities[n] as EntitySystem.Entity;
			if(kEnt == null) continue;

			if(bFlag == false)
			{
				kEnt.OffHPBar();
			}
			else
			{
				kEnt.OnHPBar();
			}

			HeroUnit kUnit = kEnt as HeroUnit;
			if(kUnit != null)
			{
				kUnit.ShowControlUI(bFlag);
				kUnit.OffSelectMark();
			}
		}
	}
	
	public void StopBehavior()
	{
		for(int n=0; n<UpdateEntities.size; ++n)
		{
			EntitySystem.Entity kEnt = UpdateEntities[n] as EntitySystem.Entity;
			if(kEnt == null) continue;
			
			kEnt.StopBehavior();
		}
	}
	 
	/// <summary>
	/// Checks team first, then class. An ATTACK_TARGET with no branch below, such as ATT_ALL,
	/// accepts any target.
	/// </summary>
	public bool IsValidAtkTarget(TeamType eOwnerTeam, ATTACK_TARGET eTarget, EntitySystem.Entity kTarget)
	{
		if(eTarget == ATTACK_TARGET.ATT_ENEMY_ALL)
		{
			if(kTarget.Team == eOwnerTeam) return false;
			else return true;
		}
		else if(eTarget == ATTACK_TARGET.ATT_ENEMY_UNIT)
		{
			if(kTarget.Team == eOwnerTeam) return false;
			
			// Any DefaultUnit counts except a DefenceUnit.
			if((kTarget as DefaultUnit) == null) return false;
			
			if((kTarget as DefenceUnit) != null) return false;
			
			return true;
		}
		else if(eTarget == ATTACK_TARGET.ATT_ENEMY_HERO)
		{
			if(kTarget.Team == eOwnerTeam) return false;
			
			if((kTarget as HeroUnit) == null) return false;

			return true;
		}
		else if(eTarget == ATTACK_TARGET.ATT_ENEMY_SOLDIER)
		{
			if(kTarget.Team == eOwnerTeam) return false;

			if((kTarget as SoldierUnit) == null) return false;

			if((kTarget as HeroUnit) != null) return false;
			
			return true;
		}		
		else if(eTarget == ATTACK_TARGET.ATT_ENEMY_BUILDING)
		{
			if(kTarget.Team == eOwnerTeam) return false;
			
			if((kTarget as DefaultBuilding) == null) return false;
			
			return true;
		}
		else if(eTarget == ATTACK_TARGET.ATT_ENEMY_DEFENCE_BUILDING)
		{
			if(kTarget.Team == eOwnerTeam) return false;
			
			if((kTarget as DefenceBuilding) == null) return false;
			
			return true;
		}
		else if(eTarget == ATTACK_TARGET.ATT_OUR_ALL)
		{
			if(kTarget.Team != eOwnerTeam) return false;

			return true;
		}
		else if(eTarget == ATTACK_TARGET.ATT_OUR_UNIT)
		{
			if(kTarget.Team != eOwnerTeam) return false;
			
			if((kTarget as DefaultUnit) == null) return false;
			
			if((kTarget as DefenceUnit) != null) return false;
			
			return true;
		}
		
		else if(eTarget == ATTACK_TARGET.ATT_OUR_SOLDIER)
		{
			if(kTarget.Team != eOwnerTeam) return false;

			if((kTarget as DefaultUnit) == null) return false;

			if((kTarget as HeroUnit) != null) return false;

			return true;
		}
		else if(eTarget == ATTACK_TARGET.ATT_OUR_HERO)
		{
			if (kTarget.Team != eOwnerTeam) return false;

			if ((kTarget as DefaultUnit) == null) return false;

			if ((kTarget as HeroUnit) == null) return false;

			return true;
		}		
		else if(eTarget == ATTACK_TARGET.ATT_OUR_DEFENCE_BUILDING)
		{
			if(kTarget.Team != eOwnerTeam) return false;
			
			if((kTarget as DefenceBuilding) == null) return false;

			// Statues are excluded even though they pass the DefenceBuilding check.
			if((kTarget as StatueBuilding) != null) return false;
			
			return true;
		}
		else if(eTarget == ATTACK_TARGET.ATT_OUR_BUILDING)
		{					
			if(kTarget.Team != eOwnerTeam) return false;
			
			if((kTarget as DefaultBuilding) == null) return false;
			
			return true;
		}
		else if (eTarget == ATTACK_TARGET.ATT_OUR_BUILDING_EXCEPT_GIMMICK)
		{
			if (kTarget.Team != eOwnerTeam) return false;

			if((kTarget as GimmickBuilding) != null) return false;
			
			if ((kTarget as DefaultBuilding) == null) return false;

			return true;
		}

		return true;
	}

	/// <summary>
	/// Picks a single target among UpdateHittableEntities within fSkillArea plus the target's size.
	/// The preferred kTarget wins as soon as it is found in range; otherwise the nearest valid
	/// entity is returned.
	/// </summary>
	public EntitySystem.Entity FindOneTarget(TeamType eOwnerTeam, Vector3 kPosition, ATTACK_TARGET eAtkTarget, float fSkillArea, EntitySystem.Entity kTarget)
	{
		kEntities.Clear();
		
		EntitySystem.Entity kFoundEntity = null;
		float distance = 10000000f;

		for (int i = 0; i < UpdateHittableEntities.Count; i++)
		{
			EntitySystem.Entity kEntity = UpdateHittableEntities[i];
			if (kEntity == null || kEntity.IsAlive() == false || kEntity.IsDestroy())
			{
				continue;
			}

			if (!IsValidAtkTarget(eOwnerTeam, eAtkTarget, kEntity))
			{
				continue;
			}

			float fZeroDistance = fSkillArea + kEntity.Size;
			// Both squared distances are rounded up before comparing: area 2 and size 0.5 give
			// 6.25 → 7, and an entity at squared distance 6.5 → 7 is still in range.
			fZeroDistance = Mathf.Ceil(fZeroDistance * fZeroDistance);
			float fTargetDistance = Mathf.Ceil((kEntity.GetPosition() - kPosition).sqrMagnitude);
			if(fZeroDistance < fTargetDistance)
			{
				continue;
			}

			// The preferred target returns at once, even if an entity nearer than it was already
			// seen.
			if (kTarget == kEntity)
			{
				return kTarget;
			}

			if (fTargetDistance < distance)
			{
				kFoundEntity = kEntity;
				distance = fTargetDistance;
			}
		}

		return kFoundEntity;
	}

	/// <summary>
	/// Returns the first hero in the group if there is one; otherwise the last matching unit in
	/// update order.
	/// </summary>
	public DefaultUnit GetEntityByGroupIndex(int iGroup)
	{
		DefaultUnit find = null;

		for (int n = 0; n < UpdateEntities.Count; ++n)
		{
			if (UpdateEntities[n] == null)
				continue;

			DefaultUnit kEntity = UpdateEntities[n] as DefaultUnit;
			if (kEntity == null)
				continue;

			if (kEntity.Group == iGroup)
			{
				find = kEntity;

				if( find is HeroUnit )
					return find;
			}
		}

		return find;
	}

	/// <summary>
	/// Appends to the caller's list without clearing it. The candidate list comes from the matching
	/// team query, then dead, invincible and unhittable entities are dropped.
	/// </summary>
	public void GetEntitiesByAttackTarget(EntitySystem.Entity kOwner, TeamType type, ATTACK_TARGET _target, bool bIncludeSelf, ref BetterList<EntitySystem.Entity> kFoundEntities)
	{
		kEntities.Clear();
		if(_target == ATTACK_TARGET.ATT_ENEMY_ALL)
		{
			kEntities = GetEnemyTroops(kOwner, bIncludeSelf, type);
		}
		else if(_target == ATTACK_TARGET.ATT_ENEMY_UNIT)
		{
			kEntities = GetEnemyUnits(kOwner, bIncludeSelf, type);
		}
		else if(_target == ATTACK_TARGET.ATT_ENEMY_HERO)
		{
			kEntities = GetEnemyHeros(kOwner, bIncludeSelf, type);
		}
		else if(_target == ATTACK_TARGET.ATT_ENEMY_SOLDIER)
		{
			kEntities = GetEnemySoldiers(kOwner, bIncludeSelf, type);
		}		
		else if(_target == ATTACK_TARGET.ATT_ENEMY_BUILDING)
		{
			kEntities = GetEnemyBuildings(kOwner, bIncludeSelf, type);
		}	
		else if(_target == ATTACK_TARGET.ATT_ENEMY_DEFENCE_BUILDING)
		{
			kEntities = GetEnemyDefenceBuildings(kOwner, bIncludeSelf, type);
		}	
		else if(_target == ATTACK_TARGET.ATT_OUR_UNIT || _target == ATTACK_TARGET.ATT_OUR_ALL)
		{
			// ATT_OUR_ALL is served by the unit query, so friendly buildings are not included.
			kEntities = GetOurUnits(kOwner, bIncludeSelf, type, true, true);
		}
		else if(_target == ATTACK_TARGET.ATT_OUR_BUILDING)
		{
			kEntities = GetOurBuildings(kOwner, bIncludeSelf, type, true, true);
		}
		else if(_target == ATTACK_TARGET.ATT_OUR_BUILDING_EXCEPT_GIMMICK)
		{
			kEntities = GetOurBuildingsExceptGimmick(kOwner, bIncludeSelf, type, true, true);
		}
		else if(_target == ATTACK_TARGET.ATT_ALL)
		{
			kEntities = GetAllTroops(kOwner, bIncludeSelf);
		}
		else if(_target == ATTACK_TARGET.ATT_OUR_SOLDIER)
		{
			kEntities = GetOurUnits(kOwner, bIncludeSelf, type, true, false);
		}		
		else if(_target == ATTACK_TARGET.ATT_OUR_HERO)
		{
			kEntities = GetOurUnits(kOwner, bIncludeSelf, type, false, true);
		}			
		else if(_target == ATTACK_TARGET.ATT_OUR_DEFENCE_BUILDING)
		{
			kEntities = GetOurBuildings(kOwner, bIncludeSelf, type, false, true);
		}
		
		if(null != kEntities)
		{
			int iFoundEntities = 0;
			for(int i=0; i<kEntities.size; i++)
			{
				EntitySystem.Entity kEntity = kEntities[i];
				if(kEntity == null || kEntity.IsAlive() == false) 
				{
					continue;
				}
				
				if(kEntity.IsAtkInvincible) continue;
				
				if(!kEntity.IsHittable) continue;

				kFoundEntities.Add(kEntity);
			}
		}
	}

	/// <summary>
	/// Like GetEntitiesByAttackTarget, but keeps at most iTargetCount entities within range of
	/// position, measured to each entity's edge.
	/// </summary>
	public void FindBattleableEntityInRange(EntitySystem.Entity kOwner, TeamType type, ATTACK_TARGET _target, bool bIncludeSelf, int iTargetCount, Vector3 position, float range, ref BetterList<EntitySystem.Entity> kFoundEntities)
	{
		kEntities.Clear();
		if(_target == ATTACK_TARGET.ATT_ENEMY_ALL)
		{
			kEntities = GetEnemyTroops(kOwner, bIncludeSelf, type);
		}
		else if(_target == ATTACK_TARGET.ATT_ENEMY_UNIT)
		{
			kEntities = GetEnemyUnits(kOwner, bIncludeSelf, type);
		}
		else if(_target == ATTACK_TARGET.ATT_ENEMY_HERO)
		{
			kEntities = GetEnemyHeros(kOwner, bIncludeSelf, type);
		}
		else if(_target == ATTACK_TARGET.ATT_ENEMY_SOLDIER)
		{
			kEntities = GetEnemySoldiers(kOwner, bIncludeSelf, type);
		}		
		else if(_target == ATTACK_TARGET.ATT_ENEMY_BUILDING)
		{
			kEntities = GetEnemyBuildings(kOwner, bIncludeSelf, type);
		}	
		else if(_target == ATTACK_TARGET.ATT_ENEMY_DEFENCE_BUILDING)
		{
			kEntities = GetEnemyDefenceBuildings(kOwner, bIncludeSelf, type);
		}	
		else if(_target == ATTACK_TARGET.ATT_OUR_UNIT || _target == ATTACK_TARGET.ATT_OUR_ALL)
		{
			kEntities = GetOurUnits(kOwner, bIncludeSelf, type, true, true);
		}
		else if(_target == ATTACK_TARGET.ATT_OUR_BUILDING)
		{
			kEntities = GetOurBuildings(kOwner, bIncludeSelf, type, true, true);
		}
		else if(_target == ATTACK_TARGET.ATT_OUR_BUILDING_EXCEPT_GIMMICK)
		{
			kEntities = GetOurBuildingsExceptGimmick(kOwner, bIncludeSelf, type, true, true);
		}
		else if(_target == ATTACK_TARGET.ATT_ALL)
		{
			kEntities = GetAllTroops(kOwner, bIncludeSelf);
		}
		else if(_target == ATTACK_TARGET.ATT_OUR_SOLDIER)
		{
			kEntities = GetOurUnits(kOwner, bIncludeSelf, type, true, false);
		}		
		else if(_target == ATTACK_TARGET.ATT_OUR_HERO)
		{
			kEntities = GetOurUnits(kOwner, bIncludeSelf, type, false, true);
		}			
		else if(_target == ATTACK_TARGET.ATT_OUR_DEFENCE_BUILDING)
		{
			kEntities = GetOurBuildings(kOwner, bIncludeSelf, type, false, true);
		}
		
		if(null != kEntities)
		{
			int iFoundEntities = 0;
			for(int i=0; i<kEntities.size; i++)
			{
				EntitySystem.Entity kEntity = kEntities[i];
				if(kEntity == null || kEntity.IsAlive() == false) 
				{
					continue;
				}
				
				// Checked before the other filters, so the count only includes entities that were
				// actually added.
				if(iFoundEntities >= iTargetCount) break;
				
				// Invincibility only shields entities of another team than type; allies still
				// qualify.
				if(type != kEntity.Team && kEntity.IsAtkInvincible) continue;
				
				if(!kEntity.IsHittable || kEntity.IsEntityIllusion()) continue;

				//타겟팅 수가 1일 경우 피격 조건(예:슬럼프) 체크
				if( iTargetCount == 1
					 && kOwner.GetAttackTarget() != null
					 && kOwner.GetAttackTarget() != kEntity )
					continue;

				// Center distance minus size: at range 3, an entity 4 away with size 1.5 sits at
				// 2.5 and is taken.
				float fDistance = (kEntity.OwnerTransform.position - position).magnitude - kEntity.Size;
				if(fDistance >= range) continue;
				
				kFoundEntities.Add(kEntity);
				iFoundEntities++;
			}
		}
	}

	/// <summary>
	/// BT_MAX acts as "any type". Returns the first building in list order within fDistance, not
	/// the nearest one.
	/// </summary>
	public DefaultBuilding FindBuildingByGamePos(Vector3 pos, float fDistance, WD_Define.BUILDING_TYPE eType = WD_Define.BUILDING_TYPE.BT_MAX)
	{
		for(int n = 0; n < UpdateBuildings.size; ++n)
		{
			DefaultBuilding kEntity = UpdateBuildings[n];

			if(kEntity == null) continue;
			if(kEntity.IsAlive() == false) continue;
			if(kEntity.IsHittable == false) continue;
			if(kEntity.IsEntityIllusion()) continue;
			
			float magnitude = (kEntity.OwnerTransform.position - pos).magnitude;
			if(magnitude < fDistance)
			{
				if(eType == WD_Define.BUILDING_TYPE.BT_MAX || eType == kEntity.Type)
				{
					return kEntity;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Switches the colliders of buildings near pos, kExcepter itself excluded, between obstacle
	/// size and original size. Size 2 plus excepter size 1 gives radius 3, so buildings closer than
	/// 6 are changed.
	/// </summary>
	public void ChangeBuildingObstacle(Vector3 pos, DefaultBuilding kExcepter, bool bToObstacle)
	{
		for(int n = 0; n < UpdateBuildings.size; ++n)
		{
			DefaultBuilding kEntity = UpdateBuildings[n];
			if(kEntity == null) continue;

			if (kExcepter == kEntity)
				continue;

			float fRadius = kEntity.Size;

			if (kExcepter != null)
				fRadius += kExcepter.Size;

			float magnitude = (kEntity.GetPosition() - pos).magnitude;
			if (magnitude < fRadius * 2.0f)
			{
				if(bToObstacle)	kEntity.ChangeColliderToObsSize(true);
				else	kEntity.ChangeColliderToOriginSize();
			}
			
		}
	}

	/// <summary>
	/// Two passes: a screen raycast against the Building layer picks a building under kTouchPos;
	/// failing that, the nearest entity whose doubled size (plain size for buildings) covers
	/// kWorldPos is returned.
	/// </summary>
	public EntitySystem.Entity FindUnitByGamePos(EntitySystem.Entity kUnit, Vector3 kTouchPos, Vector3 kWorldPos, bool bFindEmemy, bool bIncludeBuilding = true, bool bIncludeSelf = true)
	{
		//1. 대상이 건물이면 먼저 찾음
		if (kTouchPos != Vector3.zero)
		{
			RaycastHit hit;
			if (TileLayerHelper.Instance.ScreenPointToRay((1 << LayerMask.NameToLayer("Building")), kTouchPos, out hit))
			{
				DefaultBuilding kBuilding = hit.transform.GetComponent<DefaultBuilding>();
				if (kBuilding != null && kBuilding.IsHittable )
				{
					bool bIgnore = false;

					GimmickBuilding kGB = kBuilding as GimmickBuilding;
					if (kGB != null && kGB.IsDestroy())
						bIgnore = true;
					
					if (!bIgnore)
					{
						// With no reference unit any hit building is accepted; otherwise
						// bFindEmemy decides whether the building must be on the other team or on
						// the same team.
						if (kUnit == null) return kBuilding;
						if (bFindEmemy && kBuilding.Team != kUnit.Team) return kBuilding;
						if (!bFindEmemy && kBuilding.Team == kUnit.Team) return kBuilding;
					}
				}
			}
		}
		
		//2. 월드상의 대상을 찾음
		EntitySystem.Entity kFindEntity = null;
		float minDistance = 1000.0f;
		
		for(int n=0; n<UpdateEntities.size; ++n)
		{
			EntitySystem.Entity kEntity = UpdateEntities[n] as EntitySystem.Entity;
			if(kEntity == null) continue;
			if(kEntity.IsAlive() == false) continue;
			if(kEntity.IsHittable == false) continue;
			if(kEntity.IsEntityIllusion()) continue;
			
			// The reference unit itself is never returned from the world search.
			if(kUnit == kEntity) continue;
			
			if(kUnit != null && bFindEmemy && kUnit.Team == kEntity.Team) continue;
			if(kUnit == kEntity && bIncludeSelf == false) continue; 
			if(kEntity.EntityType == EntityBase.EntityType.ENT_BUILDING && bIncludeBuilding == false) continue;

			GimmickBuilding kGB = kEntity as GimmickBuilding;
			if (kGB != null && kGB.IsDestroy())
				continue;
						
			float size = kEntity.GetSize();
			// Units get a doubled pick radius; buildings use their plain size.
			if(!kEntity.IsBuilding()) size*=2;
			
			float magnitude = (kEntity.OwnerTransform.position - kWorldPos).magnitude;
			if(magnitude < size )
			{
				if(magnitude < minDistance)
				{
					minDistance = magnitude;
					kFindEntity = kEntity;
				}
			}
		}
		
		return kFindEntity;
	}

	public StoreHouseBuilding GetStorehouseBuilding()
	{
		for(int n = 0; n < UpdateBuildings.size; ++n)
		{
			StoreHouseBuilding kSHB = UpdateBuildings[n] as StoreHouseBuilding;
			if(kSHB != null) 
			{
				return kSHB;
			}
		}	
		
		return null;
	}

	/// <summary>
	/// Living, hittable entities of every team.
	/// </summary>
	public BetterList<EntitySystem.Entity> GetAllTroops(EntitySystem.Entity kOwner, bool bIncludeSelf)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateEntities.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateEntities[i] as EntitySystem.Entity;
			if(kEntity == null || kEntity.IsAlive() == false) continue;
			if(kEntity.IsHittable == false) continue;
			
			if(bIncludeSelf == true && kOwner == kEntity) continue;
			
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}
	
	public BetterList<EntitySystem.Entity> GetTeamHeros(TeamType eTeam)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateEntities.size; i++)
		{
			HeroUnit kUnit = UpdateEntities[i] as HeroUnit;
			if(kUnit == null || eTeam != kUnit.Team) continue;
			
			kEntities.Add(kUnit);
		}
		
		return kEntities;
	}	
	
	public int GetTeamHeroCount(TeamType eTeam)
	{
		int iCount = 0;
		for(int i=0; i<UpdateEntities.size; i++)
		{
			HeroUnit kUnit = UpdateEntities[i] as HeroUnit;
			if(kUnit == null || eTeam != kUnit.Team) continue;
			
			if(kUnit.IsAlive() == false) continue;
			if(kUnit.IsHittable == false) continue;
			if(kUnit.IsRentedUnit) continue;
			
			iCount++;
		}
		
		return iCount;
	}	

	/// <summary>
	/// A positive iIndex leaves out entities with that table index; dead and unhittable entities
	/// are kept.
	/// </summary>
	public BetterList<EntitySystem.Entity> GetTeamEntities(TeamType eTeam, int iIndex = 0)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateEntities.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateEntities[i] as EntitySystem.Entity;
			
			if(kEntity == null || eTeam != kEntity.Team) continue;
			if(iIndex > 0 && kEntity.TableIndex == iIndex) continue;
			
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}	
	
	public BetterList<EntitySystem.Entity> GetTeamSoldiers(TeamType eTeam)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateEntities.size; i++)
		{
			SoldierUnit kEntity = UpdateEntities[i] as SoldierUnit;
			
			if(kEntity == null || eTeam != kEntity.Team) continue;
			if(kEntity.IsHero == true) continue;
			
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}

	public void SetTeamEntitiesHP(TeamType eTeam, int iHP)
	{
		for(int i=0; i<UpdateEntities.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateEntities[i] as EntitySystem.Entity;
			if(kEntity == null) continue;
			
			// Only entities on eTeam are changed; TeamType.MAX changes every entity.
			if(TeamType.MAX != eTeam &&  kEntity.Team != eTeam) continue;
			
			kEntity.SetCurHP(iHP);
		}
	}

	public void SetTutorialEntityDownHp(TeamType eTeam, float fHPRate = 0.25f)
	{
		for(int i=0; i<UpdateEntities.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateEntities[i] as EntitySystem.Entity;
			if(kEntity == null || kEntity.Team != eTeam) continue;
			if (!kEntity.IsHittable)
				continue;

			// A max HP of 1000 at the default rate sets HP to 250; the fraction is truncated when
			// cast.
			float iPercentHp = kEntity.GetMaxHP() * fHPRate;

			kEntity.SetCurHP((int)iPercentHp);
		}		
	}
	
	/// <summary>
	/// Living, hittable entities not on Team, leaving out buildings of the elimination category.
	/// </summary>
	public BetterList<EntitySystem.Entity> GetEnemyTroops(EntitySystem.Entity kOwner, bool bIncludeSelf, TeamType Team)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateEntities.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateEntities[i] as EntitySystem.Entity;
			if(kEntity == null || kEntity.IsAlive() == false) continue;
			if(kEntity.IsHittable == false) continue;
			
			if(bIncludeSelf == true && kOwner == kEntity) continue;
			if(kEntity.Team == Team) continue;
			
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}

	/// <summary>
	/// Counts living entities of the team, without elimination-category and gimmick buildings.
	/// </summary>
	public int GetTeamUnitCount(TeamType eType)
	{
		int iCount = 0;
		for(int i=0; i<UpdateEntities.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateEntities[i] as EntitySystem.Entity;
			
			if(kEntity == null || kEntity.IsAlive() == false) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;

			if (kEntity.CheckBuildingType(WD_Define.BUILDING_TYPE.BT_GIMMICK))
				continue;

			if(kEntity.Team == eType) iCount++;
		}
		
		return iCount;
	}

	public int GetTeamSoldierCount(TeamType eType)
	{
		int iCount = 0;
		for(int i=0; i<UpdateEntities.size; i++)
		{
			SoldierUnit kEntity = UpdateEntities[i] as SoldierUnit;
			
			if(kEntity == null ) continue;
			if (kEntity.IsHero) continue;

			// TeamType.MAX counts soldiers of every team; heroes are never counted.
			if(eType == TeamType.MAX || kEntity.Team == eType) iCount++;
		}
		
		return iCount;
	}
	
	/// <summary>
	/// Counts what still has to fall for the game to end: gimmick buildings only count while
	/// hittable and not destroyed, and illusions never count.
	/// </summary>
	public int GetTeamUnitCountForGameEnd(TeamType eType)
	{
		int iCount = 0;
		for(int i=0; i<UpdateEntities.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateEntities[i] as EntitySystem.Entity;
			
			if(kEntity == null || kEntity.IsEntityDie()) continue;			
			if(kEntity.IsEntityIllusion()) continue;	
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;

			GimmickBuilding kGB = kEntity as GimmickBuilding;
			if(kGB != null)
			{
				if(false == kGB.IsHittable || kGB.IsDestroy())
					continue;
			}
			
			if(kEntity.Team == eType) iCount++;
		}
		
		return iCount;
	}
	
	public void GetTeamCurMaxHP(TeamType eTeam, out int CurHP, out int MaxHP)
	{
		CurHP = MaxHP = 0;
		for(int i=0; i<UpdateEntities.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateEntities[i] as EntitySystem.Entity;
			
			if(kEntity == null || kEntity.IsAlive() == false) continue;
			if(kEntity.Team != eTeam) continue;

			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			CurHP += kEntity.GetCurHP();
			MaxHP += kEntity.GetMaxHP();
		}		
	}
	
	/// <summary>
	/// Sums only living, hittable buildings. Every team other than Attacker is added to the
	/// defender totals.
	/// </summary>
	public void GetTotalCurMaxHP(out int AttackerCurHP, out int AttackerMaxHP, out int DefenderCurHP, out int DefenderMaxHP)
	{
		AttackerCurHP = AttackerMaxHP = DefenderCurHP = DefenderMaxHP = 0;
		for(int i=0; i<UpdateEntities.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateEntities[i] as EntitySystem.Entity;
			
			if(kEntity == null) continue;
			if(kEntity.IsAlive() == false) continue;
			if(kEntity.IsHittable == false) continue;
			if(kEntity.EntityType != EntityBase.EntityType.ENT_BUILDING) continue;

			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			if(kEntity.Team == TeamType.Attacker)
			{
				AttackerCurHP += kEntity.GetCurHP();
				AttackerMaxHP += kEntity.GetMaxHP();
			}
			else
			{
				DefenderCurHP += kEntity.GetCurHP();
				DefenderMaxHP += kEntity.GetMaxHP();
			}
		}		
	}
	
	/// <summary>
	/// Sums every HP value in the guild building HP list; live entities are not consulted.
	/// </summary>
	public int GetTotalCurMaxHPForGuildWar()
	{
		int MaxHP = 0;
		
		foreach(System.Collections.Generic.KeyValuePair<long, int> kBuildingHp in NetBattleData.Instance.mBattleGuildBuildingHpList)
		{
			MaxHP += kBuildingHp.Value;
		}
		
		return MaxHP;
	}
	
	public void StopBuildingAnimations()
	{
	}


	/// <summary>
	/// Returns the first entity in update order within fRange of kPos's edge distance, not the
	/// nearest one.
	/// </summary>
	public EntitySystem.Entity GetEnemyByRange(Vector3 kPos, TeamType Team, float fRange, ref BetterList<EntitySystem.Entity> kExcepted)
	{
		kEntities = GetEnemyTroops(null, false, Team);
		
		kFoundEntities.Clear();
		for(int n=0; n<kEntities.size; ++n)
		{
			EntitySystem.Entity kEntity = kEntities[n];
			
			if(kEntity == null) continue;
			if(kExcepted.Contains(kEntity)) continue; 
			if(kEntity.IsAlive() == false) continue;
			if(kEntity.IsAtkInvincible) continue;
			if(!kEntity.IsHittable) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;

			float fDistance = Vector3.Distance(kPos, kEntity.GetPosition()) - kEntity.Size;
			
			if(fRange >= fDistance)
			{
				kFoundEntities.Add(kEntity);
			}
		}
		
		if(kFoundEntities.size == 0) return null;

		return kFoundEntities[0];
	}

	/// <summary>
	/// Returns the shared kFoundEntities list, or null rather than an empty list when nothing is in
	/// range.
	/// </summary>
	public BetterList<EntitySystem.Entity> GetEnemysByRange(Vector3 kPos, TeamType Team, float fRange, ref BetterList<EntitySystem.Entity> kExcepted)
	{
		kEntities = GetEnemyTroops(null, false, Team);
		
		kFoundEntities.Clear();
		for(int n=0; n<kEntities.size; ++n)
		{
			EntitySystem.Entity kEntity = kEntities[n];
			
			if(kEntity == null) continue;
			if(kExcepted.Contains(kEntity)) continue; 
			if(kEntity.IsAlive() == false) continue;
			if(kEntity.IsAtkInvincible) continue;
			if(!kEntity.IsHittable) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			float fDistance = Vector3.Distance(kPos, kEntity.GetPosition()) - kEntity.Size;
			
			if(fRange >= fDistance)
			{
				kFoundEntities.Add(kEntity);
			}			
		}
		
		if(kFoundEntities.size == 0) return null;
		
		return kFoundEntities;
	}
	
	public BetterList<EntitySystem.Entity> GetEnemysByRange(Vector3 kPos, TeamType Team, float fRange)
	{
		kEntities = GetEnemyTroops(null, false, Team);
		
		kFoundEntities.Clear();
		for(int n=0; n<kEntities.size; ++n)
		{
			EntitySystem.Entity kEntity = kEntities[n];
			
			if(kEntity == null) continue;
			if(kEntity.IsAlive() == false) continue;
			if(kEntity.IsAtkInvincible) continue;
			if(!kEntity.IsHittable) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			float fDistance = Vector3.Distance(kPos, kEntity.GetPosition()) - kEntity.Size;
			
			if(fRange >= fDistance)
			{
				kFoundEntities.Add(kEntity);
			}			
		}
		
		if(kFoundEntities.size == 0) return null;
		
		return kFoundEntities;
	}
	
	/// <summary>
	/// Entities of Team only, including dead ones, as long as they are hittable and not in the
	/// elimination category.
	/// </summary>
	public BetterList<EntitySystem.Entity> GetOurTroops(EntitySystem.Entity kOwner, bool bIncludeSelf, TeamType Team)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateEntities.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateEntities[i] as EntitySystem.Entity;
			if(kEntity == null) continue;
			
			if(bIncludeSelf == true && kOwner == kEntity) continue;
			if(!kEntity.IsHittable) continue;
			if(kEntity.Team != Team) continue;
			
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;

			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}
	
	public BetterList<EntitySystem.Entity> GetEnemyDefenceBuildings(EntitySystem.Entity kOwner, bool bIncludeSelf, TeamType Team)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateBuildings.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateBuildings[i];
			if(kEntity == null) continue;
			
			if(bIncludeSelf == true && kOwner == kEntity) continue;
			if(!kEntity.IsHittable) continue;
			if(kEntity.Team == Team) continue;
			if(kEntity as DefenceBuilding == null) continue;
			
			// Bunkers are excluded even though they pass the DefenceBuilding check.
			if((kEntity as BunkerBuilding) != null) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}
	
	public BetterList<EntitySystem.Entity> GetEnemyBuildings(EntitySystem.Entity kOwner, bool bIncludeSelf, TeamType Team)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateBuildings.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateBuildings[i];
			if(kEntity == null) continue;
			
			if(!kEntity.IsHittable) continue;
			if(bIncludeSelf == false && kOwner == kEntity) continue;
			if(kEntity.Team == Team) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}
	
	/// <summary>
	/// Bunkers and statues are counted as normal buildings here. bIncludeNormal and bIncludeDefence
	/// choose which of the two groups is kept.
	/// </summary>
	public BetterList<EntitySystem.Entity> GetOurBuildings(EntitySystem.Entity kOwner, bool bIncludeSelf, TeamType Team, bool bIncludeNormal, bool bIncludeDefence)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateBuildings.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateBuildings[i];
			if(kEntity == null) continue;
			
			if(!kEntity.IsHittable) continue;
			if(bIncludeSelf == false && kOwner == kEntity) continue;
			if(kEntity.Team != Team) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			bool bDefence = false;
			if(kEntity as DefenceBuilding != null) bDefence = true;
			if((kEntity as BunkerBuilding) != null) bDefence = false;
			if((kEntity as StatueBuilding) != null) bDefence = false;
			
			if(bIncludeNormal == false && bDefence == false) continue;
			if(bIncludeDefence == false && bDefence == true) continue;
			
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}
	
	/// <summary>
	/// Only bIncludeDefence filters in this variant; normal buildings are always kept and gimmick
	/// buildings never are.
	/// </summary>
	public BetterList<EntitySystem.Entity> GetOurBuildingsExceptGimmick(EntitySystem.Entity kOwner, bool bIncludeSelf, TeamType Team, bool bIncludeNormal, bool bIncludeDefence)
	{
		kEntities.Clear();
		
		for(int i=0; i<UpdateBuildings.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateBuildings[i];
			if(kEntity == null) continue;
			if(!kEntity.IsHittable) continue;
			if(bIncludeSelf == false && kOwner == kEntity) continue;
			if(kEntity.Team != Team) continue;
			if(kEntity as GimmickBuilding != null) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			bool bDefence = false;
			if(kEntity as DefenceBuilding != null) bDefence = true;
			if((kEntity as BunkerBuilding) != null) bDefence = false;
			if((kEntity as StatueBuilding) != null) bDefence = false;
			
			if(bIncludeDefence == false && bDefence == true) continue;
			
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}

	public BetterList<EntitySystem.Entity> GetEnemyUnits(EntitySystem.Entity kOwner, bool bIncludeSelf, TeamType Team)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateEntities.size; i++)
		{
			SoldierUnit kEntity = UpdateEntities[i] as SoldierUnit;
			if(kEntity == null) continue;
			if(!kEntity.IsHittable) continue;
			
			if(bIncludeSelf == false && kOwner == kEntity) continue;
			if(kEntity.Team == Team) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}
	
	public BetterList<EntitySystem.Entity> GetEnemyHeros(EntitySystem.Entity kOwner, bool bIncludeSelf, TeamType Team)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateEntities.size; i++)
		{
			HeroUnit kEntity = UpdateEntities[i] as HeroUnit;
			if(kEntity == null) continue;
			if(!kEntity.IsHittable) continue;
			
			if(bIncludeSelf == false && kOwner == kEntity) continue;
			if(kEntity.Team == Team) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;
			
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}
	
	public BetterList<EntitySystem.Entity> GetEnemySoldiers(EntitySystem.Entity kOwner, bool bIncludeSelf, TeamType Team)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateEntities.size; i++)
		{
			SoldierUnit kEntity = UpdateEntities[i] as SoldierUnit;
			if(kEntity == null) continue;
			if(!kEntity.IsHittable) continue;
			
			if(bIncludeSelf == false && kOwner == kEntity) continue;
			if(kEntity.Team == Team) continue;
			if(kEntity as HeroUnit != null) continue;
			if (kEntity.CheckBuildingCategory(WD_Define.BUILDING_CATEGORY.BC_ELIMINATION))
				continue;

			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}
	
	/// <summary>
	/// IsHero splits soldiers from heroes: bIncludeSoldier keeps non-heroes, bIncludeHero keeps
	/// heroes.
	/// </summary>
	public BetterList<EntitySystem.Entity> GetOurUnits(EntitySystem.Entity kOwner, bool bIncludeSelf, TeamType Team, bool bIncludeSoldier, bool bIncludeHero)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateEntities.size; i++)
		{
			SoldierUnit kEntity = UpdateEntities[i] as SoldierUnit;
			if(kEntity == null) continue;
			if(!kEntity.IsHittable) continue;
			
			if(bIncludeSelf == false && kOwner == kEntity) continue;
			if(kEntity.Team != Team) continue;
			if(bIncludeHero == false && kEntity.IsHero) continue;
			if(bIncludeSoldier == false && !kEntity.IsHero) continue;
			kEntities.Add(kEntity);
		}
		
		return kEntities;
	}

	public void CheckChangeEnemy(TeamType eTeam)
	{
	}
	
	/// <summary>
	/// One logic frame: entity LogicUpdate in list order, then the onUpdate2 listeners, then the
	/// battle master, all skipped during a tutorial battle pause.
	/// </summary>
	void Update2(int CurFrame, float DeltaTime)
	{
		if(false == IsPauseBattle())
		{
			for(int n = 0; n < UpdateEntities.size; ++n)
			{
				EntityBase kEnt = UpdateEntities[n];
				if(kEnt != null) kEnt.LogicUpdate(CurFrame, DeltaTime);
			}
			
			if (null != onUpdate2)
				onUpdate2(GetRealElaspedTime());

			if (null != NewBattleMaster.Instance)
				NewBattleMaster.Instance.NetUpdate(CurrentFrame, DeltaTime);
		}
		
		// Reset even while paused, so the next onUpdate2 call measures from this frame, not from
		// the pause start.
		kPrevDateTime = System.DateTime.Now;
	}
	
	/// <summary>
	/// One fast step for every entity, then the battle master's logic step. In PvP an extra step
	/// past the per-frame count is refused, so the counter cannot overshoot.
	/// </summary>
	void FastUpdate2(int CurFrame, float DeltaTime, int iUpdateSkipCount = 1)
	{
		if(NetBattleData.Instance.IsNetPvPType() && CurrentFastUpdateCnt >= FastUpdateCountPerFrame) return;
		
		CurrentFastUpdateCnt += iUpdateSkipCount;
		for(int n = 0; n < UpdateEntities.size; ++n)
		{
			EntityBase kEnt = UpdateEntities[n];
			if(kEnt != null) kEnt.FastUpdate(CurFrame, DeltaTime);
		}

		if (null != NewBattleMaster.Instance)
			NewBattleMaster.Instance.LogicUpdate(CurFrame, DeltaTime);
	}

	/// <summary>
	/// Fills kSkill from the skill tables. It returns false and leaves kSkill unchanged for an
	/// index of 0 or less, a missing table row or a display-only skill.
	/// </summary>
	public static bool SetEntitySkill(int iSkillIndex, string szName, ref Skill kSkill)
	{
		if(iSkillIndex <= 0) return false;
		
		TBL.WD_Skill.SkillBase.Values kSkillBase = TableManager.GetSkillBase(iSkillIndex);
		if(kSkillBase == null || kSkillBase.SkillType.CompareTo(EntityMaster.STR_ST_DISPLAY) == 0) return false;

		kSkill.ClipName = null == kSkill.Clip ? string.Empty : kSkill.Clip.name;
		kSkill.SkillIndex = iSkillIndex;
		kSkill.SkillBase = kSkillBase;
		kSkill.SkillNeed = TableManager.GetSkillNeed(iSkillIndex);
		kSkill.SkillDamage = WD_Skill.SkillDamage.map[iSkillIndex];
		kSkill.SkillRange = WD_Skill.SkillRange.map[iSkillIndex];
		kSkill.SkillOwnerBuff = WD_Skill.SkillOwnerBuff.map[iSkillIndex];
		kSkill.SkilLTargetBuff = WD_Skill.SkillTargetBuff.map[iSkillIndex];
		
		// Enum.Parse throws for a name that is not a member of the enum, so the table strings must
		// match the enum names exactly.
		kSkill.SkillAtkTarget = (ATTACK_TARGET)System.Enum.Parse(typeof(ATTACK_TARGET), kSkill.SkillRange.TargetType);
		kSkill.SkillType = (WD_Define.SKILL_TYPE)System.Enum.Parse(typeof(WD_Define.SKILL_TYPE), kSkill.SkillBase.SkillType);

		// "-1" in the table means the skill has no area type, stored as SA_MAX.
		if (kSkill.SkillRange.SkillAreaType.CompareTo("-1") == 0)
			kSkill.SkillAreaType = SKILL_AREA_TYPE.SA_MAX;
		else
			kSkill.SkillAreaType = (SKILL_AREA_TYPE)System.Enum.Parse(typeof(SKILL_AREA_TYPE), kSkill.SkillRange.SkillAreaType);
		kSkill.Attribute = (kSkill.SkillBase.AttributeType.CompareTo(EntityMaster.STR_PHYSICAL) == 0) ? AttackAttrType.ATK_ATTR_PHYSICAL : AttackAttrType.ATK_ATTR_MAGICAL;
		// Trigger strings of two characters or fewer are treated as no trigger.
		if (kSkill.SkillNeed.TriggerType.Length > 2)
			kSkill.SkillTrigger = (SKILL_TRIGGER)System.Enum.Parse(typeof(SKILL_TRIGGER), kSkill.SkillNeed.TriggerType);
		else
			kSkill.SkillTrigger = SKILL_TRIGGER.ST_NONE;
		
		// Skills aimed at our own side are marked as not targeting the enemy; every other target,
		// ATT_ALL included, counts as enemy-directed.
		if(kSkill.SkillAtkTarget == ATTACK_TARGET.ATT_OUR_BUILDING || kSkill.SkillAtkTarget == ATTACK_TARGET.ATT_OUR_UNIT || kSkill.SkillAtkTarget == ATTACK_TARGET.ATT_OUR_ALL || kSkill.SkillAtkTarget == ATTACK_TARGET.ATT_OUR_SOLDIER || kSkill.SkillAtkTarget == ATTACK_TARGET.ATT_OUR_HERO || kSkill.SkillAtkTarget == ATTACK_TARGET.ATT_OUR_DEFENCE_BUILDING)
		{
			kSkill.IsAtkTargetToEnemy = false;
		}
		else kSkill.IsAtkTargetToEnemy = true;
		
		// Comma-separated table indexes, "-1" meaning none. Entries of 0 or less are skipped and
		// the rest are appended to the existing list.
		if(kSkill.SkillRange.TargetEntityIndexes.Length>0 && kSkill.SkillRange.TargetEntityIndexes != "-1")
		{
			string[] vt = kSkill.SkillRange.TargetEntityIndexes.Split(',');
			for(int k=0; k<vt.Length; k++)
			{
				int iIndex = System.Convert.ToInt32(vt[k]);
				if(iIndex <= 0) continue;
				
				kSkill.TargetEntityIndexes.Add(iIndex);
			}
		}
		
		// Hit timing and invincibility windows come from the animation clip data, so a skill
		// without a clip keeps its defaults.
		if(null != kSkill.Clip)
		{
			kSkill.HitTimes = BattleDataManager.Instance.GetAtkHitTime(szName, kSkill.Clip.name);
			BattleDataManager.Instance.GetAtkInvincibleTime(szName, kSkill.Clip.name, ref kSkill.AtkInvincibleStartTime, ref kSkill.AtkInvincibleEndTime);
		}
		
		return true;
	}
	
	/// <summary>
	/// Nearest hittable building to kOwner, of any team; buildings 1000 or farther away are never
	/// returned.
	/// </summary>
	public DefaultBuilding GetNearBuilding(EntitySystem.Entity kOwner)
	{
		kEntities.Clear();
		for(int i=0; i<UpdateBuildings.size; i++)
		{
			EntitySystem.Entity kEntity = UpdateBuildings[i];
			if(kEntity == null) continue;
			
			if(!kEntity.IsHittable) continue;
			
			kEntities.Add(kEntity);
		}
		
		float distance = 1000f;
		DefaultBuilding findAttacker = null;
		for(int i=0; i<kEntities.size; i++)
		{
			float fDistance = kOwner.GetDistance(kEntities[i]);
			if (fDistance < distance)
			{
				findAttacker = kEntities[i] as DefaultBuilding;
				distance = fDistance;
			}

		}
		
		return findAttacker;
	}
	
	/// <summary>
	/// Builds defender entities from stage XML. An XML document has a single root, so one call
	/// creates either buildings (/Buildings) or heroes and soldiers (/Units).
	/// </summary>
	public void CreateEntitiesByXML(byte[] bytes)
	{
		GameObject Buildings = GameObject.Find("Buildings");
		GameObject Units = GameObject.Find("Units");
		
		System.IO.MemoryStream str = new System.IO.MemoryStream (bytes);
		XmlDocument xmlDoc = new XmlDocument ();
		// With no resolver, references to external resources in the XML are not resolved.
		xmlDoc.XmlResolver = null;
		xmlDoc.Load (str);
		XmlElement root = xmlDoc.DocumentElement;
		// Fallback key counter starting at 1. It is used for buildings without UniqueIndex and for
		// every hero and soldier, and being a short it wraps past 32767.
		short iUniqueKey = 1;
		XmlNodeList nodelistBuilding = xmlDoc.SelectNodes("/Buildings/Building");
		foreach(XmlNode node in nodelistBuilding)
		{
			BattleBuildingInfo add_BattleBuildingInfo = new BattleBuildingInfo();
			
			XmlNode findUniqueIndex = node.SelectSingleNode("UniqueIndex");
			if(findUniqueIndex != null)
			{
				add_BattleBuildingInfo.m_nUniqueKey = System.Convert.ToInt32(node["UniqueIndex"].InnerText);
			}
			else
			{
				add_BattleBuildingInfo.m_nUniqueKey = iUniqueKey++;
			}
			add_BattleBuildingInfo.m_nBuildingIdx = System.Convert.ToInt32(node["Index"].InnerText);
			add_BattleBuildingInfo.m_Pos.m_fPosX = (float)System.Convert.ToDouble(node["PositionX"].InnerText);
			// The file's PositionZ becomes the Y of the 2D position that WorldNormalize later
			// turns into a world position.
			add_BattleBuildingInfo.m_Pos.m_fPosY = (float)System.Convert.ToDouble(node["PositionZ"].InnerText);
			
			DefaultBuilding pDB = BuildingManager.Instance.InstantiateBuilding(add_BattleBuildingInfo.m_nBuildingIdx, add_BattleBuildingInfo.m_nUniqueKey, true);

			if(pDB == null)
			{
				continue;
			}

			// Triggers are bound by the building's key, so this must run with the same key that is
			// assigned to UniqueKey below.
			AddBuildingTrigger(pDB.gameObject, add_BattleBuildingInfo.m_nUniqueKey);
			
			StatueBuilding pSB = pDB as StatueBuilding;
			BunkerBuilding pBB = pDB as BunkerBuilding;
			XmlNodeList nodelistBunkerUnit = node.SelectNodes("BunkerUnit");
			
			if( pBB != null)
			{
				// Cleared before the BunkerUnit entries are read, so the list reflects only this
				// XML.
				pBB.InsideUnitList.Clear();
			}

			foreach(XmlNode node2 in nodelistBunkerUnit)
			{
				// A statue keeps a single unit, so only its last BunkerUnit entry remains; every
				// other building collects its entries into the bunker's unit list.
				if ( pSB == null )
				{
					WD_Struct.BunkerUnitInfo stBunkerUnitInfo = new WD_Struct.BunkerUnitInfo();
					
					stBunkerUnitInfo.m_nUnitIndex = System.Convert.ToInt32(node2["Index"].InnerText);
					stBunkerUnitInfo.m_byGrade = (byte)System.Convert.ToInt32(node2["Grade"].InnerText);
					stBunkerUnitInfo.m_byLevel = (byte)System.Convert.ToInt32(node2["Level"].InnerText);
					add_BattleBuildingInfo.m_BunkerUnits.elementVector.Add(stBunkerUnitInfo);
					
					GameObject tempInsideUnit = UnitManager.Instance.GetUnitPrefabByIndex(stBunkerUnitInfo.m_nUnitIndex);
					SoldierUnit tempSoldierUnit = tempInsideUnit.GetComponent<SoldierUnit>();
					if( tempSoldierUnit != null)
					{
						// Level is written on the object returned by GetUnitPrefabByIndex, not on
						// a fresh copy.
						tempSoldierUnit.Level = (byte)System.Convert.ToInt32(node2["Level"].InnerText);
					}
					if ( tempInsideUnit != null )
					{
						pBB.InsideUnitList.Add(tempInsideUnit);
					}
				}
				else
				{
					pSB.StatueUnitIndex = System.Convert.ToInt32(node2["Index"].InnerText);
					pSB.StatueUnitGrade = (byte)System.Convert.ToInt32(node2["Grade"].InnerText);
					pSB.StatueUnitLevel = (byte)System.Convert.ToInt32(node2["Level"].InnerText);
				}
			}
			
			pDB.UniqueKey = add_BattleBuildingInfo.m_nUniqueKey;
			// Behaviour is disabled before Birth, so placed entities stay idle until
			// SetActiveBehavior turns them on.
			pDB.SetActiveBehavior(false);
			pDB.Team = TeamType.Defender;
			
			pDB.Birth();
			pDB.transform.position = TileLayerHelper.Instance.WorldNormalize(add_BattleBuildingInfo.m_Pos);
			
			//캐릭터 회전 처리 초기에 마우스 드래그로는 이상하게 회전되지는 않음
			pDB.CheckMirrorRotate();
			
			if(Buildings != null)
			{
				pDB.transform.parent = Buildings.transform;
			}
		}
		
		nodelistBuilding = xmlDoc.SelectNodes("/Units/Hero");
		foreach(XmlNode node in nodelistBuilding)
		{
			WD_Struct.HeroPlacementInfo add_BattleHeroInfo = new WD_Struct.HeroPlacementInfo();
			
			add_BattleHeroInfo.m_nHeroUniqueKey = iUniqueKey++;
			add_BattleHeroInfo.m_nHeroIndex = System.Convert.ToInt32(node["Index"].InnerText);
			add_BattleHeroInfo.m_nHeroGrade = (byte)System.Convert.ToInt32(node["Grade"].InnerText);
			add_BattleHeroInfo.m_nHeroLevel = (byte)System.Convert.ToInt32(node["Level"].InnerText);
			add_BattleHeroInfo.m_kPos.m_fPosX = (float)System.Convert.ToDouble(node["PositionX"].InnerText);
			add_BattleHeroInfo.m_kPos.m_fPosY = (float)System.Convert.ToDouble(node["PositionZ"].InnerText);
			
			// Units are only created when a Units object exists in the scene, but they are not
			// parented to it.
			if(Units != null)
			{
				DefaultUnit pUnit = UnitManager.Instance.InstantiateUnit(add_BattleHeroInfo.m_nHeroIndex);
				pUnit.UniqueKey = add_BattleHeroInfo.m_nHeroUniqueKey;
				// The placement info never reads a transcendence level from the XML, so this
				// copies the struct's default.
				pUnit.Transcendence = add_BattleHeroInfo.m_nTranscendenceLevel;
				pUnit.Grade = add_BattleHeroInfo.m_nHeroGrade;
				pUnit.Level = add_BattleHeroInfo.m_nHeroLevel;
				pUnit.SetActiveBehavior(false);
				pUnit.Team = TeamType.Defender;
				
				pUnit.Birth();
				pUnit.transform.position = TileLayerHelper.Instance.WorldNormalize(add_BattleHeroInfo.m_kPos);
				
			}
		}
		
		nodelistBuilding = xmlDoc.SelectNodes("/Units/Soldier");
		foreach(XmlNode node in nodelistBuilding)
		{
			SoldierPlaceInfo add_BattleSoldierInfo = new SoldierPlaceInfo();
			
			add_BattleSoldierInfo.m_nSoldierUniqueKey = iUniqueKey++;
			add_BattleSoldierInfo.m_nSoldierIndex = System.Convert.ToInt32(node["Index"].InnerText);
			add_BattleSoldierInfo.m_nSoldierLevel = (byte)System.Convert.ToInt32(node["Level"].InnerText);
			add_BattleSoldierInfo.m_kPos.m_fPosX = (float)System.Convert.ToDouble(node["PositionX"].InnerText);
			add_BattleSoldierInfo.m_kPos.m_fPosY = (float)System.Convert.ToDouble(node["PositionZ"].InnerText);
			
			if(Units != null)
			{
				DefaultUnit pUnit = UnitManager.Instance.InstantiateUnit(add_BattleSoldierInfo.m_nSoldierIndex, (int)add_BattleSoldierInfo.m_nSoldierLevel);
				pUnit.UniqueKey = add_BattleSoldierInfo.m_nSoldierUniqueKey;
				pUnit.Level = add_BattleSoldierInfo.m_nSoldierLevel;
				pUnit.SetActiveBehavior(false);
				pUnit.Team = TeamType.Defender;
				
				pUnit.Birth();
				pUnit.transform.position = TileLayerHelper.Instance.WorldNormalize(add_BattleSoldierInfo.m_kPos);
			}
		}
	}
	
	/// <summary>
	/// Attaches a configured StageMakerBuildingTrigger to the building for each stage trigger whose
	/// destroy key equals BuildingKey. Any team other than Defender sets TeamAttacker.
	/// </summary>
	private void AddBuildingTrigger(GameObject BuildingObj, int BuildingKey)
	{
		if(null != StageTriggerController.Instance)
		{
			foreach(StageTriggerInfo kTriggerInfo in StageTriggerController.Instance.List_Triggers)
			{
				if(kTriggerInfo.m_DestroyBDUniqueKey == BuildingKey)
				{
					if(null != BuildingObj)
					{
						BuildingObj.AddComponent<StageMakerBuildingTrigger>();
						StageMakerBuildingTrigger pTrigger = BuildingObj.GetComponent<StageMakerBuildingTrigger>();
						if(null != pTrigger)
						{
							pTrigger.Time 					= kTriggerInfo.m_Time;
							pTrigger.DestroyRate 			= kTriggerInfo.m_DestroyRate;
							pTrigger.DestroyBD 				= kTriggerInfo.m_DestroyBDUniqueKey;
							pTrigger.MakeSoldierIndex 		= kTriggerInfo.m_MakeSoldierIndex;
							pTrigger.MakeSoldierLevel 		= kTriggerInfo.m_MakeSoldierLevel;
							pTrigger.MakeSoldierCount 		= kTriggerInfo.m_MakeSoldierCount;
							

							pTrigger.PositionX				= kTriggerInfo.m_Position.x;
							pTrigger.PositionZ				= kTriggerInfo.m_Position.z;
							
							if (kTriggerInfo.m_eTeamType == TeamType.Defender)
								pTrigger.TeamAttacker = false;
							else
								pTrigger.TeamAttacker = true;

							pTrigger.MessageIndex			= kTriggerInfo.m_nMessageIndex;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Records the bullet start offset from the target while the target is temporarily unrotated,
	/// then restores its rotation. When BulletStartPos moves with kTargetTrans, the offset is thus
	/// measured in its unrotated frame.
	/// </summary>
	public void CalculateBulletHeight(ref Skill kSkill, Transform kTargetTrans)
	{
		if(kSkill == null)		return;
		if(kTargetTrans == null)	return;
		if(kSkill.BulletStartPos == null) return;
		
		Quaternion temp = kTargetTrans.rotation;
		kTargetTrans.rotation = Quaternion.identity;
		
		kSkill.BulletStartAddPos = kSkill.BulletStartPos.transform.position - kTargetTrans.position;
		
		kTargetTrans.rotation = temp;
	}

	/// <summary>
	/// Offsets the origin horizontally along the flight direction and vertically by the raw height.
	/// Origin (0,0,0), end (10,0,0) and add (2,3,2) give (2,3,0).
	/// </summary>
	public GameCore.FixedVector3 GetBulletPosition(Vector3 kOriginPos, Vector3 kAddPos, Vector3 kEndPos)
	{
		Vector3 kDir = (kEndPos - kOriginPos).normalized;

		Vector3 kNewPos = kOriginPos;
		kNewPos.x += kDir.x * kAddPos.x;
		kNewPos.y += kAddPos.y;
		kNewPos.z += kDir.z * kAddPos.z;

		return GameCore.FixedVector3.Create(kNewPos);
	}
}
