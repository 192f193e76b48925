/*
 * Switches a single Unity scene between town, battle and friend-town modes. It does this by
 * toggling root objects, camera lists and UI lists, clearing entities, town buildings and building
 * icons, and setting GlobalData's IsTownScene and IsFriendTownScene flags. The battle and
 * friend-town roots are created from prefabs the first time they are loaded. The private
 * IsRealSceneLoad flag links the loaders: battle and friend-town loads clear it, so the next
 * LoadTownScene plays the terrain-open effect and then sets it again. ExeTownSceneFunc rebuilds
 * town state after a load, and RelaodTown combines it with InitTownScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneChangeMaster : MonoBehaviour
{
	public GameObject			Obj_TownScene;
	public GameObject			Obj_BattleScene;
	public GameObject			Obj_FrinedTownScene;

	public LandCamera			_LandCamera;

	public GameObject			Obj_TownUI;
	public List<GameObject>		List_Obj_TownUI;
	// FriendTown.UI
	public RebuildUIViewController	_RebuildUIViewController;

	//EntityMaster용
	public GameObject			Obj_TownBuildings;
	public GameObject			Obj_BuildingIcons;

	public GuildViewController	_GuildViewController;


	public BattleScene			battleScene;
	public FriendTownScene		friendTownScene;

	public List<Camera>			List_TownSceneCamera = new List<Camera>();
	
    /// <summary>
    /// Starts true, so the first town load skips the terrain-open effect. LoadBattleScene and
    /// LoadFriendTownScene clear it, and LoadTownScene sets it back.
    /// </summary>
    private bool IsRealSceneLoad = true;

	public static SceneChangeMaster Instance = null;	// 전역선언

	/////////////////////////////////////////////////////////////////////////////////////
	private void Awake()
	{
		// Unlike FriendTownMaster, every Awake overwrites Instance, so the most recently awakened
		// copy wins.
		Instance = this;

		// The battle root starts hidden; only LoadBattleScene turns it on.
		if( Obj_BattleScene != null )
			Obj_BattleScene.SetActive( false );
	}

	void Start()
	{
	}

	public void InitTownScene( )
	{
		// Only the list reference is dropped here. The building GameObjects themselves are removed
		// further down.
		UserDataManager.Instance.MyBuildingList = null;
		if( TownMaster.Instance != null )
		{
			TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Clear();
			TownMaster.Instance.TownMainView.ClearNewObstacle();
		}
		if( Obj_FrinedTownScene != null )
		{
			friendTownScene.DestroyBuilding();
		}
		// Destroy is deferred to the end of the frame, so childCount and the child indices stay
		// stable while this loop walks them.
		for( int i=0; i<Obj_BuildingIcons.transform.childCount; i++ )
		{
			Destroy( Obj_BuildingIcons.transform.GetChild(i).gameObject );
		}

		if( TownMaster.Instance != null )
		{
			TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu( true, true );
			TownMaster.Instance.TownMainView.ChangeView( TownMainViewController.ViewType.TownMenu );
			TownMaster.Instance.TownMainView.ClearResident( true );
		}

		if( Obj_TownBuildings != null )
		{
			// Each child is unparented before Destroy. Because Destroy is deferred, childCount
			// would otherwise never drop and this while loop would not end.
			while( Obj_TownBuildings.transform.childCount > 0 )
			{
				GameObject building = Obj_TownBuildings.transform.GetChild(0).gameObject;
				if( building != null )
				{
					// The DefaultBuilding script is disabled first so it stops updating during the
					// rest of the frame, before the deferred Destroy takes effect.
					DefaultBuilding script = building.GetComponent<DefaultBuilding>();
					if( script != null )
						script.enabled = false;
				}
				Obj_TownBuildings.transform.GetChild(0).parent = null;
				Destroy( building );
			}
		}

		if( TownMaster.Instance != null &&
			TownMaster.Instance._BuildController != null && 
			TownMaster.Instance._BuildController._BuildGuidePanel != null )
		{
			TownMaster.Instance._BuildController._BuildGuidePanel.SetActive( false );
		}
	}
	
	public void LoadTownScene( )
	{
		Debug.Log("LoadTownScene()[SceneChangeMaster]");

		EntityMaster.Instance.ChangeTimeScale( 1.0f );
		EntityMaster.Instance.ClearEntity();

		//전투 관련 데이타 클리어
		NetBattleData.Instance.Initialize();
		if( RebuildUIViewController.Instance != null )
		{
			RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup * 1;
		}
		if( NetBattleData.Instance.BattleBuildingList != null )
			NetBattleData.Instance.BattleBuildingList.Clear();

		TerrainManager.Instance.SetTerrainToPvP( _LandCamera );

		// DestroyImmediate removes the PvE terrain at once, so it is gone before the PvP terrain
		// setup and the rest of this frame run.
		if( TerrainManager.Instance.mPvETerrain != null )
		{
			DestroyImmediate( TerrainManager.Instance.mPvETerrain.gameObject );
			TerrainManager.Instance.mPvETerrain = null;
		}

		if( RebuildUIViewController.Instance != null )
		{
			RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup * 1;
		}

		// These flags tell other code which mode is active. RelaodTown reads IsTownScene to decide
		// whether a full reinit is needed.
		GlobalData.Instance.IsTownScene = true;
		GlobalData.Instance.IsFriendTownScene = false;

		if( _LandCamera != null )
		{
			_LandCamera.enabled = true;
			_LandCamera.ResetCamera( );   // Pinch카메라 초기화
		}

		if( _RebuildUIViewController != null )
		{
			_RebuildUIViewController.IsMoveLock = false;
		}

		//UI
		if( List_Obj_TownUI != null ){
			for( int i=0; i<List_Obj_TownUI.Count;i++ ){
	                List_Obj_TownUI[i].SetActive(true);
			}
		}

		//friendTown UI 연결
		if( Obj_BattleScene != null )
			battleScene.DestroyBuilding();

		if( Obj_FrinedTownScene != null )
			friendTownScene.DestroyBuilding();
		
		for( int i=0; i<Obj_BuildingIcons.transform.childCount; i++ )
		{
			Destroy( Obj_BuildingIcons.transform.GetChild(i).gameObject );
		}
		// Icons are cleared and their parent re-shown before ExeTownSceneFunc rebuilds town state.
		// Town cameras are enabled only after that rebuild.
		if( Obj_BuildingIcons != null )
			Obj_BuildingIcons.SetActive( true );

		//마을 Setting함수
		ExeTownSceneFunc();


		//Camera
		for( int i=0; i<List_TownSceneCamera.Count; i++ ){
            List_TownSceneCamera[i].enabled = true;
		}
		
		if( Obj_BattleScene != null )
			Obj_BattleScene.SetActive( false );
			
		if( Obj_BattleScene != null )
		{
			battleScene.CameraEnable( false );
		}
		if( Obj_FrinedTownScene != null )
		{
			Obj_FrinedTownScene.SetActive( false );
			friendTownScene.CameraEnable( false );
		}

		if( TownMaster.Instance != null )
		{
			TownMaster.Instance.TownMainView.ChangeView( TownMainViewController.ViewType.TownMenu );
			TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu( true, true );
		}

		//HP바 초기화
		if( NewBattleUI_Base.Instance != null )
		{
			NewBattleUI_Base.Instance.HideNotice();
		}

		// 새로운 신 리로드시에는 불리지 않음..
		if( !IsRealSceneLoad )
		{
			// The open effect runs only when the previous load was a battle or friend-town switch
			// inside this scene, not on a fresh scene load.
			TerrainManager.Instance.OnPlayTerrainOpen();
		}
        IsRealSceneLoad = true;

        if (BackButtonManager.Instance != null)
        {
            // 시작은 갈곳이 마을밖에 없구요~~
            BackButtonManager.Instance.CleanArrayList();
        }

		if( TownMaster.Instance != null )
		{
			TownMaster.Instance.TownMainView.InitViewFromGlobalData();
		}
	}

	public void LoadBattleScene( bool bOpenEffect = true )
	{
        if (Obj_BattleScene == null)
        {
            GameObject lobbyObj = Resources.Load("Prefab/Panel/BattleScene") as GameObject;
            // Deactivating the prefab before cloning makes the clone start inactive, so its Awake
            // and OnEnable wait until it is activated further down.
            lobbyObj.SetActive(false);
            Obj_BattleScene = Instantiate(lobbyObj) as GameObject;
            battleScene = Obj_BattleScene.GetComponent<BattleScene>();
        }

        Debug.Log("LoadBattleScene()[SceneChangeMaster]");

        // Entities, shadows and pathfinding nodes are cleared before the PvP terrain is set, so
        // nothing from the town carries into the battle grid.
        EntityMaster.Instance.ClearEntity();

        if (ShadowRenderer.Instance != null)
        {
			ShadowRenderer.Instance.ClearShadow( true );
		}
        Pathfinder.Instance.ClearNodes();

		TerrainManager.Instance.SetTerrainToPvP( _LandCamera );
		TownMaster.Instance.TownMainView._GamePlayViewController.OffTowerAttackArea();

		TownMaster.Instance.ShowMoveBuldingArrows( false );        

		TownMaster.Instance.CloseHeroLobby ();
		TownMaster.Instance.OffErrorMessageBox();
		if( TownMaster.Instance != null &&
			TownMaster.Instance._BuildController != null && 
			TownMaster.Instance._BuildController._BuildGuidePanel != null )
		{
			TownMaster.Instance._BuildController._BuildGuidePanel.SetActive( false );
		}

		if( TerrainManager.Instance.mPvETerrain != null )
		{
			DestroyImmediate( TerrainManager.Instance.mPvETerrain.gameObject );
			TerrainManager.Instance.mPvETerrain = null;
		}
        
        TownMaster.Instance.ShowMoveBuldingArrows(false);

        if ( TownMaster.Instance != null) {
            if ( TownMaster.Instance.TownMainView != null) {
                TownMaster.Instance.TownMainView.ClearBuildingEffects();
                if ( TownMaster.Instance.TownMainView._GamePlayViewController != null) {
                    TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true);

                    if ( TownMaster.Instance.TownMainView._GamePlayViewController._searchViewController != null)
                        TownMaster.Instance.TownMainView._GamePlayViewController._searchViewController.CloseShieldWarnning();

                }
            }
			TownMaster.Instance.ChangeToTownView();
		}
		if( TownMaster.Instance != null &&
			TownMaster.Instance._BuildController != null && 
			TownMaster.Instance._BuildController._BuildGuidePanel != null )
		{
			TownMaster.Instance._BuildController._BuildGuidePanel.SetActive( false );
		}

		// Both flags are false in battle mode; only the three loaders set them.
		GlobalData.Instance.IsTownScene = false;
		GlobalData.Instance.IsFriendTownScene = false;

		if( _LandCamera != null )
		{
			_LandCamera.enabled = true;
			_LandCamera.ResetCamera( );   // Pinch카메라 초기화
		}
		

		// This relies on Destroy being deferred: children are destroyed in place by index without
		// detaching, unlike the while loop in InitTownScene.
		for( int i=0; i<Obj_TownBuildings.transform.childCount; i++ )
		{
			Destroy( Obj_TownBuildings.transform.GetChild(i).gameObject );
		}
		
		if( Obj_FrinedTownScene != null )
			friendTownScene.DestroyBuilding();
		
		for( int i=0; i<Obj_BuildingIcons.transform.childCount; i++ )
		{
			Destroy( Obj_BuildingIcons.transform.GetChild(i).gameObject );
		}

		// The battle root is activated here, which also triggers the first Awake and OnEnable of a
		// freshly created clone.
		if( Obj_BattleScene != null )
		{
			Obj_BattleScene.SetActive( true );
		}
		if( Obj_BattleScene != null )
		{
			battleScene.CameraEnable( true );
		}
		for( int i=0; i<List_TownSceneCamera.Count; i++ )
		{
			List_TownSceneCamera[i].enabled = false;
		}
		if( Obj_FrinedTownScene != null )
			friendTownScene.CameraEnable( false );
		//UI
		if( List_Obj_TownUI != null ){
			for( int i=0; i<List_Obj_TownUI.Count;i++ ){
				List_Obj_TownUI[i].SetActive(false);
			}
		}
		//friendTown UI 연결
		if( Obj_FrinedTownScene != null )
		{
			friendTownScene.Obj_FriendTownUI.SetActive( false );
		}

		TownMaster.Instance.TownMainView.ClearResident( true );

		if( _LandCamera != null )
		{
			_LandCamera.IsControllable = true;
		}

		if( NewBattleUI_Base.Instance != null )
		{
			NewBattleUI_Base.Instance.HideNotice();
		}

		// BattleNotice창이 오르내리는 오픈연출 위해 포조건으로
		if( bOpenEffect )
		{
			// Skipping the effect here leaves the terrain closed. Clearing IsRealSceneLoad still
			// makes the next town load play it.
			TerrainManager.Instance.OnPlayTerrainOpen();
		}
        IsRealSceneLoad = false;

        if (BackButtonManager.Instance != null)
        {
            // 시작은 갈곳이 마을밖에 없구요~~
            BackButtonManager.Instance.CleanArrayList();
        }
    }

	public void LoadFriendTownScene()
	{
		//처음은 ReSourceLoad
		if( Obj_FrinedTownScene == null )
		{
			//FriendTown.Camera부터
			Obj_FrinedTownScene = Instantiate(BundleResources.Load("Prefab/Panel/FriendTownScene")) as GameObject;
			friendTownScene = Obj_FrinedTownScene.GetComponent<FriendTownScene>();
			// The coroutine is started by name and waits half a second before filling the new
			// friend town, so the fresh clone has time to initialise its own components first.
			StartCoroutine("IESettingFriendTownBuilding");
		}

        Debug.Log("LoadFriendTownScene()[SceneChangeMaster]");

		EntityMaster.Instance.ChangeTimeScale( 1.0f );
		EntityMaster.Instance.ClearEntity();

		if( TerrainManager.Instance.mPvETerrain != null )
		{
			DestroyImmediate( TerrainManager.Instance.mPvETerrain.gameObject );
			TerrainManager.Instance.mPvETerrain = null;
		}

		// Friend-town mode is the only state where IsFriendTownScene is true.
		GlobalData.Instance.IsTownScene = false;
		GlobalData.Instance.IsFriendTownScene = true;

		if( TownMaster.Instance != null )
		{
			TownMaster.Instance.ChangeToTownView();

			TownMaster.Instance.TownMainView.ClearBuildingEffects();

			TownMaster.Instance.TownMainView.ChangeView( TownMainViewController.ViewType.TownMenu );
            TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(true, true);
		}
		// TownMaster 초기화 	
		if( TownMaster.Instance != null &&
			TownMaster.Instance._BuildController != null && 
			TownMaster.Instance._BuildController._BuildGuidePanel != null )
		{
			TownMaster.Instance._BuildController._BuildGuidePanel.SetActive( false );
		}
		//Camera On
		if( _LandCamera != null )
		{
			_LandCamera.enabled = true;
			_LandCamera.IsControllable = true;
            _LandCamera.Panable = true;
			_LandCamera.ResetCamera( );   // Pinch카메라 초기화
		}

		if( NewBattleUI_Base.Instance != null )
		{
			NewBattleUI_Base.Instance.HideNotice();
		}

		//Town BattleScene Off
		if( Obj_BattleScene != null )
		{
			Obj_BattleScene.SetActive( false );		
		}

		TownMaster.Instance.TownMainView.ClearResident(true);

		//건물들 지우기
		for( int i=0; i<Obj_TownBuildings.transform.childCount; i++ )
		{
			Destroy( Obj_TownBuildings.transform.GetChild(i).gameObject );
		}
		if( Obj_FrinedTownScene != null )
			friendTownScene.DestroyBuilding();
		
		for( int i=0; i<Obj_BuildingIcons.transform.childCount; i++ )
		{
			Destroy( Obj_BuildingIcons.transform.GetChild(i).gameObject );
		}

		// The town's building icons are hidden in friend-town mode and shown again by
		// LoadTownScene.
		if( Obj_BuildingIcons != null )
			Obj_BuildingIcons.SetActive( false );

		//RebuildMaster 막기
		if( _RebuildUIViewController != null )
		{
			// Building moves stay locked until LoadTownScene clears IsMoveLock.
			_RebuildUIViewController.IsMoveLock = true;
		}

		//FriendTown Camera On
		if( Obj_FrinedTownScene != null )
		{
			// The friend camera is turned on before the town and battle cameras are turned off,
			// and the root is activated after that.
			friendTownScene.CameraEnable ( true );
		}

		//Town
		for( int i=0; i<List_TownSceneCamera.Count; i++ )
		{	
			List_TownSceneCamera[i].enabled = false;
		}
		//BattleScene
		if( Obj_BattleScene != null )
		{
			battleScene.CameraEnable( false );
		}

		//FriendTown On
		if( Obj_FrinedTownScene != null )
		{
			Obj_FrinedTownScene.SetActive( true );
		}
		//Town UI
		if( List_Obj_TownUI != null ){
			foreach( GameObject _gameObject in List_Obj_TownUI )
			{
				_gameObject.SetActive( false );
			}
		}

		//friendTown UI 연결
		//Town UI On
		if( Obj_FrinedTownScene != null )
		{
			friendTownScene.Obj_FriendTownUI.SetActive( true );
		}
	
		if( _LandCamera != null )
		{
			_LandCamera.IsControllable = true;
		}

        // Clearing the flag here makes the following town load play the terrain-open effect. The
        // effect also runs right away on the next line.
        IsRealSceneLoad = false;

		TerrainManager.Instance.OnPlayTerrainOpen();

        EntityMaster.Instance.ChangeTimeScale( 1.0f );
	}


	//EntityMaster과 밀접해서 여따 놓고 별짓시킴.
	public void ExeTownSceneFunc()
	{
		// ExeTownSceneFunc expects TownMaster.Instance to be set, since several of its calls are
		// not null-checked.
		if( TownMaster.Instance._BuildController.MyDefaultBuildingScripts != null )
			TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Clear();

		if( TownMaster.Instance.TownMainView != null )
			TownMaster.Instance.TownMainView.ReBuildModeEnd( null );

		// 메시지박스
		if( TownMaster.Instance.TownMenuView._MessageBoxViewController != null ){
			// Start is called by hand to rerun these controllers' setup each time the town is
			// rebuilt, not only when the objects first start.
			TownMaster.Instance.TownMenuView._MessageBoxViewController.Start();
		}

		// Tooltip btn 팝업위한 종류
		if( TownMaster.Instance.TownMainView.Ctrl_Tooltip != null ){
			TownMaster.Instance.TownMainView.Ctrl_Tooltip.Start();
		}

		// 방패창 - 왼쪽 하단 작은 방패애니메이션 처리
		if( TownMaster.Instance.TownMainView._SearchViewController != null ){
			TownMaster.Instance.TownMainView._SearchViewController.gameObject.SetActive(true);
        }

		if( TownMaster.Instance.TownMainView != null )
			TownMaster.Instance.TownMainView.ClearBuildingEffects();

		// 원래 StartBuildingTile.OpenOk 에 있었는데, 마무리를 나누고 부터 여기에 쓰여짐..
		// 이유는 마무리 3개가 건물이 배치되는 타이밍이랑 같이 묶이게 됨.
		TownMaster.Instance.CheckNowActiveShield();
		// The shield check, user data setup and view change run in this order together at
		// building-placement time, as the comment above explains.
		if( TownMaster.Instance.TownMainView != null )
			TownMaster.Instance.TownMainView.UserDataSetting();
		TownMaster.Instance.ChangeToTownView();

		// 랭킹변경에 대해 New처리. (TimeReward와 같이 하는게 직관적이지만 후미에로서 애매한다.nnn
		TownMaster.Instance.CheckRankingChangeNewObjectTown();

		TownMaster.Instance.CheckForTownAccount();

		// 뒤로가기 버튼 잠김을 항상 체크할필요다.
		GlobalData.Instance.BackButtonLock = false;

        if (TownMaster.Instance.TownMainView.UserNowPopulation != null)
			TownMaster.Instance.TownMainView.UserNowPopulation.text = TownMaster.Instance.GetNowPopulation().ToString();

		if( NFreeSDKManager.Instance != null )
		{
			// The extra TownMaster request is made only when the SDK manager exists and its
			// configuration flag is on.
			if( NFreeSDKManager.Instance.Conf.booboo_yn )
			{
				TownMaster.Instance.ReqBoobooMessageTownMaster();
			}
		}

		// The playing-field check is requested for the current user's DB key each time town state
		// is rebuilt.
		TownMaster.Instance.RequestCheckPlayingField(UserDataManager.Instance.GetUserDBKey(), true, false);

		if( CommonPopupView.Instance != null )
		{
			// The common popup stays open while a server warning is active; otherwise it is
			// hidden.
			if( !ObjectManager.Instance.IsServerWarnning() )
				CommonPopupView.Instance.HideWindow( );
		}
	}

	/// <summary>
	/// A call with no argument binds to this overload, because C# prefers a candidate that needs no
	/// default argument. This version always reinitialises the town before opening the menu view.
	/// </summary>
	public void RelaodTown()
	{
		InitTownScene();
		ExeTownSceneFunc();
		TownMaster.Instance.TownMainView.InvokeOpenView( TownMainViewController.ViewType.TownMenu );
	}
	public void RelaodTown( TownMainViewController.ViewType Type = TownMainViewController.ViewType.TownMenu )
	{
		// When the town is already active, only the requested view is opened, skipping the
		// teardown and rebuild done by InitTownScene and ExeTownSceneFunc.
		if( GlobalData.Instance.IsTownScene )
		{
			TownMaster.Instance.TownMainView.InvokeOpenView( Type );
			return;
		}
		InitTownScene();
		ExeTownSceneFunc();
		TownMaster.Instance.TownMainView.InvokeOpenView( Type );
	}

	// FriendTown
	IEnumerator IESettingFriendTownBuilding()
	{
		// The half-second delay lets the newly instantiated friend-town scene finish its setup.
		// Both references are null-checked before SettingFriendBuildings is called.
		yield return new WaitForSeconds(0.5f);

		if( friendTownScene != null && friendTownScene._FriendTownMaster != null )
		{
			friendTownScene._FriendTownMaster.SettingFriendBuildings();
		}
	}
}
