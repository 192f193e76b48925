/*
 * Runs the game's scripted tutorial as a single persistent MonoBehaviour. It picks a tutorial
 * number, starts it through TutorialStory, and keeps one active step object in CurrentTutorial.
 * Dozens of short OnXxx methods forward game, battle and UI events to that step, and do nothing
 * when no step is active. Each StartSubEvent_* method installs one of the preallocated StoryEvent
 * objects, which Initialize linked back to this instance. OnFinishedSubEvent clears the step, may
 * report completion to the server, and then asks the story for the next step. The class also owns
 * the shared tutorial UI (arrow indicators, talk boxes, tooltips, town comments, nickname panel),
 * public permission flags and index fields reset when a tutorial ends, and name-based lookups of
 * town and battle buttons that are cached until a level load.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using TBL;
using WD;
using ReaL;
using UnityEngine;

public class MainTutorial : MonoBehaviour {

	//===================================================
	//	Field
	//===================================================
	#region Field

	#region Properties

	public static WD_Define.BUILDINGSHOP_CATEGORY TUTORIAL_BD_CATEGORY = WD_Define.BUILDINGSHOP_CATEGORY.BSC_BATTLE;

	/// <summary>
	/// Reads the LandCamera singleton on every access, so this can be null when no land camera
	/// exists; OnTouchEnded checks for that before using it.
	/// </summary>
	public LandCamera WorldCamera
	{
		get
		{			
			return LandCamera.Instance;
		}
	}

	/// <summary>
	/// Lazy singleton accessor. It first looks for an instance already in the scene, and only if
	/// none exists does it instantiate the prefab, name it and keep it across scene loads. Awake on
	/// the new object also claims mInstance, so the GetComponent assignment below writes the same
	/// reference again.
	/// </summary>
	public static MainTutorial Instance
	{
		get
		{
			if( mInstance == null )
			{
				mInstance = GameObject.FindObjectOfType(typeof(MainTutorial)) as MainTutorial;

				if( mInstance == null )
				{
					// Instantiating runs Awake, and therefore Initialize, before the next line
					// executes, so every serialized reference on the prefab must already be
					// assigned.
					GameObject kObject = GameObject.Instantiate(BundleResources.Load("Prefab/Global/MainTutorial")) as GameObject;
					kObject.name = "MainTutorial";
					MonoBehaviour.DontDestroyOnLoad(kObject);
					mInstance = kObject.GetComponent<MainTutorial>();
				}
			}

			return mInstance;
		}
	}

	/// <summary>
	/// Initialize loads a texture into this shared material only when the material exists and has
	/// no main texture.
	/// </summary>
	public Material Material_UIAtlas;

	public Animator Ani_UnitPlacement;

	public GameObject BattleGameObject;

	public int DebugIndex;
	public Camera MyCamera;
	/// <summary>
	/// Number of the tutorial last started by DoTutorial. EndTutorial and DoForceResumeTutorial
	/// start CurTutorialNum + 1, and a successful step save overwrites it with the saved step.
	/// </summary>
	public int CurTutorialNum;
	#endregion

	#region Public

	public List<GameObject> ChildLists = new List<UnityEngine.GameObject>();	

	//==========================================================================
	//	Indicator
	//==========================================================================
	public IndicatorFollower Indicator_TopToDown;
	public IndicatorFollower Indicator_LeftToRight;
	public IndicatorFollower Indicator_RightToLeft;
	public IndicatorFollower Indicator_DownToTop;
	/// <summary>
	/// Kept apart from the four directional arrows: GetIndicator and HideIndicator never touch it,
	/// and it is shown and hidden only through Show2DIndicator and Hide2DIndicator.
	/// </summary>
	public IndicatorFollower Indicator_2D;			

	//==========================================================================
	//	Nick 관련 팝업들.
	//==========================================================================
	public GameObject Obj_MakeNick;
	/// <summary>
	/// OnTouchEnded compares raycast hits on the AlwaysTop layer against this object's transform to
	/// detect taps on the 3D indicator.
	/// </summary>
	public GameObject Obj_3DIndicator;
	public GameObject Obj_3DIndicatorThumb;
	public GameObject Obj_3DEmphasis;
	public UILabel Label_MakeNick;
	/// <summary>
	/// Besides nickname errors, this label also receives server error text from the event-tutorial
	/// and step-save NAK handlers.
	/// </summary>
	public UILabel Label_ErrorForMakeNick;

	public GameObject Obj_PopupRememberance;
	public GameObject Obj_PopupRememberanceEnd;

	/// <summary>
	/// The five town comments are mutually exclusive: each ShowTownCommentN call sets its own
	/// object and switches the other four off.
	/// </summary>
	public GameObject Obj_TownComment1;
	public GameObject Obj_TownComment2;
	public GameObject Obj_TownComment3;
	public GameObject Obj_TownComment4;
	public GameObject Obj_TownComment5;

	public GameObject Obj_Dragon;
	public GameObject Obj_ResourceEmphasize;
	public GameObject Obj_SoulEmphasize;
	public GameObject Obj_PvPLiveEmphasize;
	public GameObject Obj_DestroyRateEmphasize;
	public GameObject Obj_PlunderableEmphasize;
	public GameObject Obj_PlunderedEmphasize;
	public GameObject Obj_DefenceBattleBorder;

	/// <summary>
	/// Follows a target transform at an offset set by ShowMessageBox. Its text is the same
	/// Label_MessageBox that ShowUnitPlacement overwrites.
	/// </summary>
	public NGUIFollower Obj_MessageBox;
	public UILabel Label_MessageBox;
	public UILabel Label_TouchToNext;
	public float HeroTalkBoxFadeTime = 2.5f;

	/// <summary>
	/// Pool for ShowMiniTooltip, which takes the first entry whose Parent is inactive and falls
	/// back to the first entry when all are in use.
	/// </summary>
	public List<MiniTooltip> List_Tooltips = new List<MiniTooltip>();

	/// <summary>
	/// Four talk-box layouts. At most one sits on this object's layer at a time; _ShowTalkBox and
	/// HideTalkBox move the others to the "Hide" layer instead of deactivating them.
	/// </summary>
	public NPCInfo Info_Mini;
	public NPCInfo Info_MiniRight;
	public NPCInfo Info_Left;
	public NPCInfo Info_Right;
	public Transform Obj_Background;

	public GameObject Obj_HeroGradeUpComment;
	public GameObject Obj_HeroEvolveComment;

	public DefenceBattleResource TutorialResource;
	public GameObject Popup_EventTutorial;
	public QuestionEventTutorial Info_PopupEventTutorial;

	/// <summary>
	/// Filled by name lookups in ConfigureTownButtons; FinishTutorial re-enables the colliders of
	/// its resource and info buttons.
	/// </summary>
	public Tutorial.ButtonList BtnList = new Tutorial.ButtonList();
	/// <summary>
	/// Filled by ConfigureBattleButtons; FinishTutorial reactivates every non-null entry here
	/// except Panel_DefenderHero1.
	/// </summary>
	public Tutorial.BattleButtonList BattleBtnList = new Tutorial.BattleButtonList();

	/// <summary>
	/// Sequencer for the story rows. DoStartTutorial and DoStartEventTutorial start it, and
	/// OnSavedTutorailStep advances it after a sub event finishes.
	/// </summary>
	public TutorialStory mStory = new TutorialStory();
	/// <summary>
	/// One preallocated handler per sub-event kind. Initialize sets each handler's Parent and a
	/// matching StartSubEvent_* installs it as CurrentTutorial, so a new kind needs both.
	/// </summary>
	public StoryEvent_Build mEventBuild = new StoryEvent_Build();
	public StoryEvent_BuildingUpgrade mEventBDUpgrade = new StoryEvent_BuildingUpgrade();
	public StoryEvent_Recruit mEventRecruit = new StoryEvent_Recruit();
	public StoryEvent_HeroPlace mEventHeroPlace = new StoryEvent_HeroPlace();
	public StoryEvent_HeroLevelUp mEventHeroLevelUp = new StoryEvent_HeroLevelUp();
	public StoryEvent_HeroStrength mEventHeroStrength = new StoryEvent_HeroStrength();
	public StoryEvent_HeroAltar mEventHeroAltar = new StoryEvent_HeroAltar();
	public StoryEvent_HeroEquipGem mEventHeroEquipGem = new StoryEvent_HeroEquipGem();
	public StoryEvent_HeroEvolution mEventHeroEvolve = new StoryEvent_HeroEvolution();
	public StoryEvent_MakeNick mEventMakeNick = new StoryEvent_MakeNick();
	public StoryEvent_DropShip mEventDropShip = new StoryEvent_DropShip();
	public StoryEvent_SoldierUpgrade mEventSoldierUpgrade = new StoryEvent_SoldierUpgrade();
	public StoryEvent_War1 mEventWar1 = new StoryEvent_War1();
	public StoryEvent_War2 mEventWar2 = new StoryEvent_War2();
	public StoryEvent_War3 mEventWar3 = new StoryEvent_War3();
	public StoryEvent_BuildingEmphasize mEventBDEmphasize = new StoryEvent_BuildingEmphasize();
	public StoryEvent_ResourceEmphasize mEventResourceEmphasize = new StoryEvent_ResourceEmphasize();
	public StoryEvent_QuestEmphasize mEventQuestEmphasize = new StoryEvent_QuestEmphasize();
	public StoryEvent_HeroSummon mEventHeroSummon = new StoryEvent_HeroSummon();
	public StoryEvent_MiniGame_1 mEventMiniGame1 = new StoryEvent_MiniGame_1();

	/// <summary>
	/// Permission flags default to true, and NonSerialized keeps a scene value from overriding
	/// that. The reset paths differ: FinishTutorial restores the building-menu, move, lobby-hero
	/// and stage-end flags but not hero control. OnFinishedSubEvent and ForceCancelTutorialSubEvent
	/// also restore hero control and building selection. Only Initialize sets the dragon flag.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public bool IsEnableToDragonControl = true;

	[System.NonSerialized]
	[HideInInspector]
	public bool IsEnableToHeroControl = true;

	[System.NonSerialized]
	[HideInInspector]
	public bool IsEnableToUserBuildingMenu = true;

	[System.NonSerialized]
	[HideInInspector]
	public bool IsEnableToMoveBuilding = true;

	[System.NonSerialized]
	[HideInInspector]
	public bool IsEnableToSelectBuilding = true;

	[System.NonSerialized]
	[HideInInspector]
	public bool IsEnableToSelectLobbyHero = true;

	[System.NonSerialized]
	[HideInInspector]
	public bool IsEnableToTutorialStageEnd = true;

	/// <summary>
	/// Initialize gives its leader and two support heroes DB keys 1, 2 and 3, and
	/// GetTutorialAttackHero looks them up by those keys.
	/// </summary>
	public DebugBattleTeam kTutorialAttackTeam;
	public List<DebugBattleSoldier> kTutorialDefenceHeroes = new List<DebugBattleSoldier>();
	public List<DebugBattleHero> kHeroLevelUpFoodList = new List<DebugBattleHero>();
	public DebugBattleHero kBuyHeroInfo = new DebugBattleHero();
	public List<TutorialSoldierInfo> TutorialAtkSoldiers = new List<TutorialSoldierInfo>();
	public Vector3 BuildingMakePos = Vector3.zero;
	public Vector3 RentHeroSummonPos = Vector3.zero;

	public int EvolveHeroIndex;

	[System.NonSerialized]
	[HideInInspector]
	public WD_Struct.HeroInfo mTutorialTargetHero;

	[System.NonSerialized]
	[HideInInspector]
	public string mTutorialTargetHeroName = string.Empty;
	#endregion

	#region Private
	/// <summary>
	/// Backing field for Instance. Awake uses it to let only the first instance live.
	/// </summary>
	private static MainTutorial mInstance;

	/// <summary>
	/// Touch source for world taps. Initialize points its EndedDelegate at OnTouchEnded, and
	/// LateUpdate pumps it every frame.
	/// </summary>
	private GameCore.TouchDispatcher Dispatcher = new GameCore.TouchDispatcher();
	/// <summary>
	/// The running tutorial step, or null when none is running. IsTutorialPlaying treats non-null
	/// as playing, and nearly every forwarder returns early on null.
	/// </summary>
	private MainTutorialBase CurrentTutorial;

	/// <summary>
	/// Cached "already looked up" markers. OnLevelWasLoaded clears both so the next Configure call
	/// searches the newly loaded scene.
	/// </summary>
	private bool IsConfigureTownButtons;
	private bool IsConfigureBattleButtons;

	/// <summary>
	/// The one UIButtonMessage this class has attached to a UI target. Attaching a new one destroys
	/// the previous one first, and OnClickIndicator, DeleteButtonMessage and FinishTutorial remove
	/// it.
	/// </summary>
	private UIButtonMessage mButtonMessage;

	/// <summary>
	/// Base local y of the two small talk boxes, set to -180 in Initialize. _ShowTalkBox adds
	/// fAddYPos to it, and HideTalkBox puts the box back on it.
	/// </summary>
	private float MiniTalkBoxOriginYPos;
	private float MiniRightTalkBoxOriginYPos;
	/// <summary>
	/// Seconds left before the talk box hides itself; 0 means no countdown. Update counts it down,
	/// and EndTutorial and ForceCancelTutorialSubEvent zero it.
	/// </summary>
	private float mAutoHideTime;

	[HideInInspector]
	public bool IsDefencePlay;

	/// <summary>
	/// Tutorial-restricted choices, which the end, finish and cancel paths set back to 0.
	/// </summary>
	[System.NonSerialized]
	[HideInInspector]
	public int ConstructableBuildingBaseIndex;

	[System.NonSerialized]
	[HideInInspector]
	public int BuyableShopIndex;

	[System.NonSerialized]
	[HideInInspector]
	public int GeneratableUnitIndex;

	[System.NonSerialized]
	[HideInInspector]
	public bool StableGuiIndicator;

	[System.NonSerialized]
	[HideInInspector]
	public int AltarHeroIndex;

	/// <summary>
	/// When true, Update, LateUpdate, EndTutorial and DoTutorial do nothing.
	/// </summary>
	bool IsDeleted;

	bool mNeedToCheckNextTutorial;

	private OnUpdateTutorialSavePoint onUpdateTutorialSavePoint;
	/// <summary>
	/// IsTutorialPlaying reports a tutorial as playing while this is true, even with no active
	/// step.
	/// </summary>
	private bool mRequesting;
	/// <summary>
	/// Table row of the event tutorial started by DoStartEventTutorial; OnFinishedSubEvent clears
	/// it as its last step.
	/// </summary>
	private WD_Tutorial.Tutorial.Values mCurEventTutorial;
	/// <summary>
	/// Blocks a second nickname request while one is in flight. The send delegate sets it, and the
	/// ACK, NAK and error handlers clear it.
	/// </summary>
	private bool IsServerRequest;
	/// <summary>
	/// TutorialAutoIndex of the event tutorial in progress, or 0. DoForceResumeTutorial uses it to
	/// restart that tutorial, and FinishEventTutorial resets it.
	/// </summary>
	private int mCurEventTutorialNumber;
	#endregion
	#endregion

	//===================================================
	//	Public Method
	//===================================================
	#region Public Method

	public bool IsClick;

	/// <summary>
	/// Values double as tutorial numbers: OnClickRealSkip casts the reserved value to int. Max is
	/// the "nothing reserved" marker for mReserveEventTutorial.
	/// </summary>
	public enum EventTutorialType { 
		HeroGradeUp = 101, 
		HeroEvolve = 102, 
		HeroEquipGem = 103, 
		GetRewardAttendent = 104,
		DefencePvPBattle = 105,
		Max = 10000,
	};

	/// <summary>
	/// Selects one of the four directional arrows. GetIndicator maps any value other than the first
	/// three to RightToLeft.
	/// </summary>
	public enum IndicatorType {
		TopToDown = 0,
		LeftToRight = 1,
		RightToLeft = 2,
		DownToTop = 3,
	};

	/// <summary>
	/// Singleton guard. The first instance, or the current one seen again, claims mInstance,
	/// persists across scene loads and initializes; any other copy destroys its own GameObject.
	/// </summary>
	private void Awake()
	{
		if(mInstance == null || mInstance == this)
		{
			mInstance = this;

			MonoBehaviour.DontDestroyOnLoad(this.gameObject);

			// Loaded before Initialize; _ShowTalkBox plays this clip only for the two small
			// talk-box types.
			Clip_InfoBox = BundleResources.Load(SndPath_Clip_InfoBox) as AudioClip;

			Initialize();
		}
		else
		{
			MonoBehaviour.Destroy(this.gameObject);
		}
	}

	private AudioClip Clip_InfoBox;
	public string SndPath_Clip_InfoBox = "Sound/Common/UI/SE_UI_MessageBox_Open";

	/// <summary>
	/// Links child handlers and indicators back to this instance, loads indicator tweens, hooks
	/// touch input and puts every overlay in its hidden state. Serialized references are used
	/// without null checks in most places, so a missing one throws here.
	/// </summary>
	void Initialize()
	{
		IsServerRequest = false;

		mEventBuild.Parent = this;
		mEventBDUpgrade.Parent = this;
		mEventRecruit.Parent = this;
		mEventHeroPlace.Parent = this;
		mEventHeroLevelUp.Parent = this;
		mEventHeroStrength.Parent = this;
		mEventHeroAltar.Parent = this;
		mEventHeroEquipGem.Parent = this;
		mEventHeroEvolve.Parent = this;
		mEventMakeNick.Parent = this;
		mEventDropShip.Parent = this;
		mEventSoldierUpgrade.Parent = this;
		mEventWar1.Parent = this;
		mEventWar2.Parent = this;
		mEventWar3.Parent = this;
		mEventBDEmphasize.Parent = this;
		mEventResourceEmphasize.Parent = this;
		mEventQuestEmphasize.Parent = this;
		mEventHeroSummon.Parent = this;
		mEventMiniGame1.Parent = this;

		Indicator_TopToDown.Parent = this;
		Indicator_DownToTop.Parent = this;
		Indicator_LeftToRight.Parent = this;
		Indicator_RightToLeft.Parent = this;
		Indicator_2D.Parent = this;

		Indicator_TopToDown.LoadTweens();
		Indicator_DownToTop.LoadTweens();
		Indicator_LeftToRight.LoadTweens();
		Indicator_RightToLeft.LoadTweens();
		Indicator_2D.LoadTweens();

		// World taps reach OnTouchEnded only through this delegate, and only while LateUpdate
		// keeps pumping the dispatcher.
		Dispatcher.EndedDelegate = OnTouchEnded;

		// Gives the three tutorial attack heroes distinct keys, so GetTutorialAttackHero(2)
		// returns SupportHero1.
		kTutorialAttackTeam.LeaderHero.HeroDBKey = 1;
		kTutorialAttackTeam.SupportHero1.HeroDBKey = 2;
		kTutorialAttackTeam.SupportHero2.HeroDBKey = 3;

		// Max means no popup event tutorial is reserved, so OnClickRealSkip sends nothing.
		mReserveEventTutorial = EventTutorialType.Max;

		MiniTalkBoxOriginYPos = -180.0f;
		MiniRightTalkBoxOriginYPos = -180.0f;

		// Only fills the texture when it is missing, so a texture assigned in the scene is kept.
		if( Material_UIAtlas != null && Material_UIAtlas.mainTexture == null )
		{
			Material_UIAtlas.mainTexture = Resources.Load("Atlases/NewTutorial_01", typeof(Texture2D)) as Texture2D;
		}

		IsEnableToDragonControl = true;
		IsEnableToHeroControl = true;
		IsEnableToSelectLobbyHero = true;
		Obj_SoulEmphasize.gameObject.SetActive(false);
		Obj_MessageBox.gameObject.SetActive(false);
		Indicator_2D.gameObject.SetActive(false);
		Obj_3DIndicator.gameObject.SetActive(false);
		Obj_PopupRememberance.gameObject.SetActive(false);
		Obj_PopupRememberanceEnd.gameObject.SetActive(false);
		Label_TouchToNext.gameObject.SetActive(false);
		Obj_DefenceBattleBorder.gameObject.SetActive(false);
		IsDefencePlay = false;
		mAutoHideTime = 0.0f;
		HideTalkBox();
		HideIndicator();
		HideMiniTooltip();
		ShowNickPanel(false);
		HideTownCommentAll();
		Obj_Background.gameObject.SetActive(false);
		Obj_3DEmphasis.SetActive(false);
	}

	/// <summary>
	/// Button references found by name belong to the old scene, so both flags are cleared to force
	/// new lookups. ConfigureTownButtons still checks Btn_MainGold3, which compares equal to null
	/// once its object is destroyed by the scene change.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		IsConfigureTownButtons = false;
		IsConfigureBattleButtons = false;
	}

	/// <summary>
	/// Ticks the active step with the frame time and runs the talk-box auto-hide countdown.
	/// </summary>
	void Update()
	{
		if(IsDeleted)			
			return;

		if( CurrentTutorial != null ) {CurrentTutorial.Update2(Time.deltaTime);}

		// Example: an auto-hide time of 2.0 drops by each frame's delta; the frame it goes below
		// zero hides the talk box and sets the countdown back to 0, which turns it off.
		if( mAutoHideTime > 0.0f )
		{
			mAutoHideTime -= Time.deltaTime;
			if( mAutoHideTime < 0.0f )
			{
				HideTalkBox();
				mAutoHideTime = 0.0f;
			}
		}

		if( mNeedToCheckNextTutorial )
		{

		}
	}

	/// <summary>
	/// Aborts tutorial presentation. It clears the global playing flag, releases talk boxes,
	/// switches from the town main camera to the menu camera, then drops the step through
	/// ForceCancelTutorialSubEvent without saving progress or advancing the story.
	/// </summary>
	public void CloseTutorial()
	{
		GlobalData.Instance.IsTutorialPlaying = false;
		TalkBoxManager.Instance.Release(false);

		if( TownMaster.Instance != null )
		{
			if( TownMaster.Instance.TownMainView != null )
			{
				TownMaster.Instance.TownMainView.SetCameraActive(false);
			}
			if( TownMaster.Instance.TownMenuView != null )
			{
				TownMaster.Instance.TownMenuView.SetCameraActive(true);
			}
		}

		ForceCancelTutorialSubEvent();
	}

	/// <summary>
	/// Touch handling runs here, after every Update of the frame, so the active step has already
	/// ticked when a tap is delivered.
	/// </summary>
	void LateUpdate()
	{
		if(IsDeleted)			
			return;

		Dispatcher.Update();
		Dispatcher.LateUpdate();
	}

	/// <summary>
	/// Returns the team member whose HeroDBKey matches, checking leader first, or null. With
	/// Initialize's keys, 3 yields SupportHero2 and 4 yields null.
	/// </summary>
	public DebugBattleHero GetTutorialAttackHero(int iDBKey)
	{
		if( kTutorialAttackTeam.LeaderHero.HeroDBKey == iDBKey )
		{
			return kTutorialAttackTeam.LeaderHero;
		}
		else if( kTutorialAttackTeam.SupportHero1.HeroDBKey == iDBKey )
		{
			return kTutorialAttackTeam.SupportHero1;
		}
		else if( kTutorialAttackTeam.SupportHero2.HeroDBKey == iDBKey )
		{
			return kTutorialAttackTeam.SupportHero2;
		}

		return null;
	}

	/// <summary>
	/// Taps are ignored with no main camera or when the land camera reports a pan, so a drag does
	/// not count as a tap.
	/// </summary>
	void OnTouchEnded(Vector3 kPos)
	{
		if( Camera.main == null ) {return;}

		if( WorldCamera == null || WorldCamera.PanMoved ) {return;}

		Vector3 kHitPoint = Vector3.zero;

		RaycastHit kHit;

		// The mask is 1 << layer index for the single AlwaysTop layer. Any hit on that layer stops
		// the Field test below, even when the hit object is not the 3D indicator.
		if( TileLayerHelper.Instance.ScreenPointToRay((1 << LayerMask.NameToLayer("AlwaysTop")), kPos, out kHit ) )
		{
			if( kHit.transform == Obj_3DIndicator.transform )
			{
				OnClick3DIndicator(kPos);
			}
		}
		else if( TileLayerHelper.Instance.ScreenPointToRay((1 << LayerMask.NameToLayer("Field")), kPos, ref kHitPoint ) )
		{
			OnClickWorldPosition(kHitPoint);
		}
	}

	/// <summary>
	/// Resets tutorial UI and state, clears the step and by default starts the next number: with
	/// CurTutorialNum 3 it calls DoTutorial(4). The step must be cleared first because DoTutorial
	/// refuses to start while IsTutorialPlaying is true.
	/// </summary>
	public void EndTutorial(bool bDoNextTutorial = true)
	{
		if(IsDeleted)			
			return;

		AltarHeroIndex = 0;

		ConstructableBuildingBaseIndex = 0;
		BuyableShopIndex = 0;
		GeneratableUnitIndex = 0;
		
		Obj_DefenceBattleBorder.gameObject.SetActive(false);
		Obj_3DIndicator.gameObject.SetActive(false);
		IsEnableToHeroControl = true;
		IsEnableToSelectLobbyHero = true;
		IsDefencePlay = false;
		HideIndicator();
		mAutoHideTime = 0.0f;
		HideTalkBox();
		HideMiniTooltip();
		ShowNickPanel(false);
		Obj_3DEmphasis.SetActive(false);
		Obj_Background.gameObject.SetActive(false);
		CurrentTutorial = null;

		if( bDoNextTutorial )
		{
			DoTutorial(CurTutorialNum + 1, true); 
		}
	}

	public MainTutorialBase GetCurrentTutorial()
	{
		return CurrentTutorial;
	}

	/// <summary>
	/// Pauses only a running, unpaused step; ResumeTutorial calls resume whatever the pause state.
	/// </summary>
	public void PauseTutorial()
	{
		if( CurrentTutorial == null) {return;}

		if( !CurrentTutorial.IsPause ) {CurrentTutorial.PauseTutorial();}
	}

	public void ResumeTutorial()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.ResumeTutorial();
	}

	/// <summary>
	/// Shows or hides the box, attaches it to kTarget at offset kAddPos and sets its text in one
	/// call.
	/// </summary>
	public void ShowMessageBox(bool bShow, Transform kTarget, Vector3 kAddPos, string szMessage)
	{
		Obj_MessageBox.gameObject.SetActive(bShow);
		Obj_MessageBox.SetTransform(kTarget, kAddPos);
		Label_MessageBox.text = szMessage;
	}

	public void HideMessageBox()
	{
		Obj_MessageBox.gameObject.SetActive(false);
	}

	/// <summary>
	/// Always activates the animator object, then plays "Begin" or "End". OnFinishedUnitPlacement
	/// is what deactivates it again.
	/// </summary>
	public void ShowUnitPlacement(bool bShow, string szMessage)
	{
		Ani_UnitPlacement.gameObject.SetActive(true);

		if( bShow )
		{
			Ani_UnitPlacement.Play("Begin");
		}
		else
		{
			Ani_UnitPlacement.Play("End");
		}

		Label_MessageBox.text = szMessage;
	}

	public void OnFinishedUnitPlacement()
	{
		Ani_UnitPlacement.gameObject.SetActive(false);
	}

	public void OnChangeViewToTownMenu()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnChangeViewToTownMenu();
	}

	public void OnChangeViewToDragonShip()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnChangeViewToDragonShip();
	}

	public void OnCloseBuildUpgradeWindow(bool bFromNetwork)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnCloseBuildUpgradeWindow(bFromNetwork);
	}

	public GameObject GetBtnMsgTarget()
	{
		if( mButtonMessage == null ) {return null;}

		return mButtonMessage.gameObject;
	}

	/// <summary>
	/// Hides all four directional arrows before returning one, so only the arrow the caller then
	/// activates is visible.
	/// </summary>
	IndicatorFollower GetIndicator(IndicatorType eType)
	{
		if( Indicator_TopToDown != null ) {Indicator_TopToDown.gameObject.SetActive(false);}
		if( Indicator_DownToTop != null ) {Indicator_DownToTop.gameObject.SetActive(false);}
		if( Indicator_LeftToRight != null ) {Indicator_LeftToRight.gameObject.SetActive(false);}
		if( Indicator_RightToLeft != null ) {Indicator_RightToLeft.gameObject.SetActive(false);}

		if( eType == IndicatorType.TopToDown )
		{
			return Indicator_TopToDown;
		}
		else if( eType == IndicatorType.DownToTop )
		{
			return Indicator_DownToTop;
		}
		else if( eType == IndicatorType.LeftToRight  )
		{
			return Indicator_LeftToRight;
		}
		else
		{
			return Indicator_RightToLeft;
		}
	}

	/// <summary>
	/// Removes the click callback attached by the ShowIndicator family or AddCallback, immediately,
	/// so it cannot fire later in this frame.
	/// </summary>
	public void DeleteButtonMessage()
	{
		if( mButtonMessage != null )
		{
			GameObject.DestroyImmediate (mButtonMessage);
			mButtonMessage = null;
		}
	}

	public void OnBattleFinished()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnBattleFinished();
	}

	/// <summary>
	/// The offset goes into AddedPosition while SetTransform gets a zero offset and no move
	/// animation, so the arrow snaps to kTrans plus kAddPos.
	/// </summary>
	public void Show2DIndicator(Transform kTrans, Vector3 kAddPos)
	{
		// 트랜스 폼만 수정함.
		Indicator_2D.AddedPosition = kAddPos;
		Indicator_2D.SetTransform(kTrans, Vector3.zero, false);
		
		Indicator_2D.gameObject.SetActive(true);
	}

	public void Hide2DIndicator()
	{
		Indicator_2D.AddedPosition = Vector3.zero;
		Indicator_2D.transform.localPosition = Vector3.zero;
		
		Indicator_2D.gameObject.SetActive(false);
	}


	/// <summary>
	/// With fDelay &lt;= 0 the arrow is set up now; otherwise a coroutine repeats the same setup
	/// after fDelay seconds. With bAddCallback and a non-null kTrans, it adds a UIButtonMessage so
	/// a click on the target calls OnClickIndicator on this object.
	/// </summary>
	public void ShowIndicator(Transform kTrans, IndicatorType eType, Vector3 kPos, float fDelay = 0.0f, bool bUseMoveTo = true, bool bAddCallback = false)
	{
		if( fDelay <= 0.0f )
		{
			IndicatorFollower kIndicator = GetIndicator(eType);

			if( kIndicator != null )
			{
				// 트랜스 폼만 수정함.
				kIndicator.AddedPosition = kPos;
				kIndicator.SetTransform(kTrans, Vector3.zero, bUseMoveTo);

				kIndicator.Label_Text.gameObject.SetActive(true);
				kIndicator.gameObject.SetActive(true);

				if( kTrans != null && bAddCallback )
				{
					if( mButtonMessage != null )
					{
						// This path uses deferred Destroy, so the old component lives until the
						// end of the frame; the other variants use DestroyImmediate.
						GameObject.Destroy(mButtonMessage);
						mButtonMessage = null;
					}

					mButtonMessage = kTrans.gameObject.AddComponent<UIButtonMessage>();
					mButtonMessage.target = gameObject;
					mButtonMessage.functionName = "OnClickIndicator";
				}
			}
		}
		else
		{
			StartCoroutine(_ShowIndicator(kTrans, eType, kPos, fDelay, bUseMoveTo, bAddCallback));
		}
	}

	/// <summary>
	/// Attaches the OnClickIndicator callback to kObject without showing an arrow. Any previous
	/// callback is removed first, because mButtonMessage tracks only one.
	/// </summary>
	public void AddCallback(GameObject kObject)
	{

		if( mButtonMessage != null )
		{
			GameObject.DestroyImmediate (mButtonMessage);
			mButtonMessage = null;
		}

		mButtonMessage = kObject.AddComponent<UIButtonMessage>();
		mButtonMessage.target = gameObject;
		mButtonMessage.functionName = "OnClickIndicator";				
	}

	/// <summary>
	/// Same flow as ShowIndicator, but it follows a BuildShopBtnView through its SetTransform
	/// overload and does not check the view for null before adding the callback.
	/// </summary>
	public void ShowIndicatorForBuildShopBtnView(BuildShopBtnView kView, IndicatorType eType, Vector3 kPos, float fDelay = 0.0f, bool bUseMoveTo = true, bool bAddCallback = false)
	{
		if( fDelay <= 0.0f )
		{
			IndicatorFollower kIndicator = GetIndicator(eType);
			
			if( kIndicator != null )
			{
				// 트랜스 폼만 수정함.
				kIndicator.AddedPosition = kPos;
				kIndicator.SetTransform(kView, Vector3.zero, bUseMoveTo);
				
				kIndicator.Label_Text.gameObject.SetActive(true);
				kIndicator.gameObject.SetActive(true);
				
				if( bAddCallback )
				{
					if( mButtonMessage != null )
					{
						GameObject.DestroyImmediate (mButtonMessage);
						mButtonMessage = null;
					}
					
					mButtonMessage = kView.gameObject.AddComponent<UIButtonMessage>();
					mButtonMessage.target = gameObject;
					mButtonMessage.functionName = "OnClickIndicator";
				}
			}
		}
		else
		{
			StartCoroutine(_ShowIndicatorForBuildShopBtnView(kView, eType, kPos, fDelay, bUseMoveTo, bAddCallback));
		}
	}

	/// <summary>
	/// Also writes a red " *N" count into the arrow's label; iNeedCount 5 gives " *5". The other
	/// indicator methods leave label text and color as they are, so these values stay until
	/// something else changes them.
	/// </summary>
	public void ShowIndicatorForSoldierItem(ProductItemParameter kView, IndicatorType eType, Vector3 kPos, float fDelay = 0.0f, bool bUseMoveTo = true, bool bAddCallback = false, int iNeedCount = 0)
	{
		if( fDelay <= 0.0f )
		{
			IndicatorFollower kIndicator = GetIndicator(eType);
			
			if( kIndicator != null )
			{
				// 트랜스 폼만 수정함.
				kIndicator.AddedPosition = kPos;
				kIndicator.SetTransform(kView, Vector3.zero, bUseMoveTo);
				kIndicator.gameObject.SetActive(true);

				kIndicator.Label_Text.gameObject.SetActive(true);
				kIndicator.Label_Text.color = Color.red;
				kIndicator.Label_Text.text = " *" + iNeedCount.ToString();

				if( bAddCallback )
				{
					if( mButtonMessage != null )
					{
						GameObject.DestroyImmediate (mButtonMessage);
						mButtonMessage = null;
					}
					
					mButtonMessage = kView.gameObject.AddComponent<UIButtonMessage>();
					mButtonMessage.target = gameObject;
					mButtonMessage.functionName = "OnClickIndicator";
				}
			}
		}
		else
		{
			StartCoroutine(_ShowIndicatorForSoldierItem(kView, eType, kPos, fDelay, bUseMoveTo, bAddCallback, iNeedCount));
		}
	}

	/// <summary>
	/// Delayed counterpart of ShowIndicator. The arrow is chosen when the wait ends, so a
	/// HideIndicator call during the wait does not prevent it from appearing.
	/// </summary>
	IEnumerator _ShowIndicator(Transform kTrans, IndicatorType eType, Vector3 kPos, float fDelay, bool bUseMoveTo, bool bAddCallback)
	{
		yield return new WaitForSeconds(fDelay);

		IndicatorFollower kIndicator = GetIndicator(eType);

		if( kIndicator != null )
		{
			// 트랜스 폼만 수정함.
			kIndicator.AddedPosition = kPos;
			kIndicator.SetTransform(kTrans, Vector3.zero, bUseMoveTo);
			
			kIndicator.gameObject.SetActive(true);
			kIndicator.Label_Text.gameObject.SetActive(true);

			if( bAddCallback )
			{
				if( mButtonMessage != null )
				{
					GameObject.DestroyImmediate (mButtonMessage);
					mButtonMessage = null;
				}

				mButtonMessage = kTrans.gameObject.AddComponent<UIButtonMessage>();
				mButtonMessage.target = gameObject;
				mButtonMessage.functionName = "OnClickIndicator";
			}
		}
	}

	IEnumerator _ShowIndicatorForBuildShopBtnView(BuildShopBtnView kView, IndicatorType eType, Vector3 kPos, float fDelay, bool bUseMoveTo, bool bAddCallback)
	{
		yield return new WaitForSeconds(fDelay);

		IndicatorFollower kIndicator = GetIndicator(eType);

		if( kIndicator != null )
		{
			// 트랜스 폼만 수정함.
			kIndicator.AddedPosition = kPos;
			kIndicator.SetTransform(kView, Vector3.zero, bUseMoveTo);
			
			kIndicator.gameObject.SetActive(true);
			kIndicator.Label_Text.gameObject.SetActive(true);

			if( bAddCallback )
			{
				if( mButtonMessage != null )
				{
					GameObject.DestroyImmediate (mButtonMessage);
					mButtonMessage = null;
				}
				
				mButtonMessage = kView.gameObject.AddComponent<UIButtonMessage>();
				mButtonMessage.target = gameObject;
				mButtonMessage.functionName = "OnClickIndicator";
			}
		}
	}

	IEnumerator _ShowIndicatorForSoldierItem(ProductItemParameter kView, IndicatorType eType, Vector3 kPos, float fDelay, bool bUseMoveTo, bool bAddCallback, int iNeedCount = 0)
	{
		yield return new WaitForSeconds(fDelay);
		
		IndicatorFollower kIndicator = GetIndicator(eType);
		
		if( kIndicator != null )
		{
			// 트랜스 폼만 수정함.
			kIndicator.AddedPosition = kPos;
			kIndicator.SetTransform(kView, Vector3.zero, bUseMoveTo);

			kIndicator.Label_Text.color = Color.red;
			kIndicator.Label_Text.text = " *" + iNeedCount.ToString();

			kIndicator.gameObject.SetActive(true);
			kIndicator.Label_Text.gameObject.SetActive(true);

			if( bAddCallback )
			{
				if( mButtonMessage != null )
				{
					GameObject.DestroyImmediate (mButtonMessage);
					mButtonMessage = null;
				}
				
				mButtonMessage = kView.gameObject.AddComponent<UIButtonMessage>();
				mButtonMessage.target = gameObject;
				mButtonMessage.functionName = "OnClickIndicator";
			}
		}
	}

	/// <summary>
	/// Hides each directional arrow and its label and resets its local position, so the next
	/// SetTransform starts from zero. The 2D indicator is left alone.
	/// </summary>
	public void HideIndicator()
	{
		StopCoroutine("_ShowIndicator");
		
		if( Indicator_TopToDown != null ) 
		{
			Indicator_TopToDown.transform.localPosition = Vector3.zero;

			Indicator_TopToDown.gameObject.SetActive(false);
			Indicator_TopToDown.Label_Text.gameObject.SetActive(false);
		}
		if( Indicator_DownToTop != null ) 
		{
			Indicator_DownToTop.transform.localPosition = Vector3.zero;

			Indicator_DownToTop.gameObject.SetActive(false);
			Indicator_DownToTop.Label_Text.gameObject.SetActive(false);
		}
		if( Indicator_LeftToRight != null ) 
		{
			Indicator_LeftToRight.transform.localPosition = Vector3.zero;

			Indicator_LeftToRight.gameObject.SetActive(false);
			Indicator_LeftToRight.Label_Text.gameObject.SetActive(false);
		}
		if( Indicator_RightToLeft != null ) 
		{
			Indicator_RightToLeft.transform.localPosition = Vector3.zero;

			Indicator_RightToLeft.gameObject.SetActive(false);
			Indicator_RightToLeft.Label_Text.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reuses the first inactive pooled tooltip; when all are active it overwrites the first one's
	/// text.
	/// </summary>
	public void ShowMiniTooltip(Vector3 kPos, bool IsLeftType, string szText)
	{
		MiniTooltip kToolTip = List_Tooltips.Find(x => x.Parent.activeSelf == false);

		if( kToolTip == null )
		{
			kToolTip = List_Tooltips[0];
		}

		if( kToolTip == null ) {return;}

		kToolTip.Parent.SetActive(true);
		kToolTip.Label_NPCText.text = szText;
	}

	public void HideMiniTooltip()
	{
		// Deactivates every pooled tooltip, whichever one ShowMiniTooltip chose.
		List_Tooltips.ForEach(x=> {x.Parent.SetActive(false);});
	}

	/// <summary>
	/// A positive delay defers generation to a coroutine; zero or less generates the soldier
	/// immediately through the battle-setting UI.
	/// </summary>
	public void SummonSoldier(SoldierPlaceInfo kInfo, float fDelay, bool bUseSummonEffect = true)
	{
		if( fDelay > 0.0f )
		{
			StartCoroutine(_SummonSoldier(kInfo, fDelay, bUseSummonEffect));
		}
		else
		{
			NewBattleUI_BattleSetting.Instance.OnSoldierGeneration(kInfo, bUseSummonEffect);
		}
	}

	IEnumerator _SummonSoldier(SoldierPlaceInfo kInfo, float fDelay, bool bUseSummonEffect)
	{
		yield return new WaitForSeconds(fDelay);
		
		NewBattleUI_BattleSetting.Instance.OnSoldierGeneration(kInfo, bUseSummonEffect);
	}

	/// <summary>
	/// Always goes through the coroutine, so even a zero delay yields before the hero is generated.
	/// </summary>
	public void SummonHero(WD_Struct.HeroPlacementInfo kInfo, float fDelay, bool bSpawnEffect)
	{
		StartCoroutine(_SummonHero(kInfo, fDelay, bSpawnEffect));
	}

	IEnumerator _SummonHero(WD_Struct.HeroPlacementInfo kInfo, float fDelay, bool bSpawnEffect)
	{
		yield return new WaitForSeconds(fDelay);

		NewBattleUI_BattleSetting.Instance.OnHeroGeneration(kInfo, 0, bSpawnEffect);
	}

	/// <summary>
	/// Looks up the message row; an unknown index returns silently without showing anything. The
	/// row gives the face atlas and sprite, and its string index is resolved into the message text.
	/// </summary>
	public void ShowTalkBox(Tutorial.TalkType eType, int iMsgIdx, bool bTweenSprite, bool bTweenText, float fDelay = 0.0f, float fAddYPos = 0.0f, float fAutoHideTime = 0.0f, bool bShowArrow = true, string szOKBtnText = "")
	{
		WD_TutorialString.TutorialStringBase.Values kData = TableManager.GetTutorialBase(iMsgIdx);

		if( kData == null ) {return;}

		ShowTalkBox(eType, kData.AtlasName, kData.SpriteName, TableManager.GetTutorialString(kData.TutorialStringIndex, eRegionCode.NONE), bTweenSprite, bTweenText, fDelay, fAddYPos, fAutoHideTime, bShowArrow, szOKBtnText);
	}

	/// <summary>
	/// Always starts the coroutine, so the box appears no earlier than the next frame even with
	/// fDelay 0.
	/// </summary>
	public void ShowTalkBox(Tutorial.TalkType eType, string szAtlasName, string szSpriteName, string szMessage, bool bTweenSprite, bool bTweenText, float fDelay = 0.0f, float fAddYPos = 0.0f, float fautoHideTime = 0.0f, bool bShowArrow = true, string szOKBtnText = "")
	{
		StartCoroutine(_ShowTalkBox(eType, szAtlasName, szSpriteName, szMessage, bTweenSprite, bTweenText, fDelay, fAddYPos, fautoHideTime, bShowArrow, szOKBtnText));
	}

	/// <summary>
	/// After the delay, picks the layout and puts only that box on this object's layer. The small
	/// boxes are placed at their base y plus fAddYPos (for example -180 + 40 = -140) and play the
	/// open sound. A non-positive fAutoHideTime leaves any running countdown as it is.
	/// </summary>
	IEnumerator _ShowTalkBox(Tutorial.TalkType eType, string szAtlasName, string szSpriteName, string szMessage, bool bTweenSprite, bool bTweenText, float fDelay = 0.0f, float fAddYPos = 0.0f, float fAutoHideTime = 0.0f, bool bShowArrow = true, string szOKBtnText = "")
	{
		yield return new WaitForSeconds(fDelay);

		if( fAutoHideTime > 0.0f ) {mAutoHideTime = fAutoHideTime;}

		NPCInfo kInfo = null;

		if( eType == Tutorial.TalkType.Right )
		{
			NGUITools.SetLayer(Info_Left.Parent, LayerMask.NameToLayer("Hide"));
			NGUITools.SetLayer(Info_Right.Parent, gameObject.layer);
			NGUITools.SetLayer(Info_Mini.Parent, LayerMask.NameToLayer("Hide"));
			NGUITools.SetLayer(Info_MiniRight.Parent, LayerMask.NameToLayer("Hide"));
			kInfo = Info_Right;
		}
		else if( eType == Tutorial.TalkType.Left )
		{
			NGUITools.SetLayer(Info_Left.Parent, gameObject.layer);
			NGUITools.SetLayer(Info_Right.Parent, LayerMask.NameToLayer("Hide"));
			NGUITools.SetLayer(Info_Mini.Parent, LayerMask.NameToLayer("Hide"));
			NGUITools.SetLayer(Info_MiniRight.Parent, LayerMask.NameToLayer("Hide"));
			kInfo = Info_Left;
		}
		else if( eType == Tutorial.TalkType.SmallRight )
		{
			NGUITools.SetLayer(Info_Left.Parent, LayerMask.NameToLayer("Hide"));
			NGUITools.SetLayer(Info_Right.Parent, LayerMask.NameToLayer("Hide"));
			NGUITools.SetLayer(Info_Mini.Parent, LayerMask.NameToLayer("Hide"));
			NGUITools.SetLayer(Info_MiniRight.Parent, gameObject.layer);
			kInfo = Info_MiniRight;

			Vector3 kPos = kInfo.Parent.transform.localPosition;
			kPos.y = MiniRightTalkBoxOriginYPos + fAddYPos;
			kInfo.Parent.transform.localPosition = kPos;

			SoundEffectModule.PlayEffect(Clip_InfoBox, 0, 3);
		}
		else
		{
			NGUITools.SetLayer(Info_Left.Parent, LayerMask.NameToLayer("Hide"));
			NGUITools.SetLayer(Info_Right.Parent, LayerMask.NameToLayer("Hide"));
			NGUITools.SetLayer(Info_Mini.Parent, gameObject.layer);
			NGUITools.SetLayer(Info_MiniRight.Parent, LayerMask.NameToLayer("Hide"));
			kInfo = Info_Mini;

			Vector3 kPos = kInfo.Parent.transform.localPosition;
			kPos.y = MiniTalkBoxOriginYPos + fAddYPos;
			kInfo.Parent.transform.localPosition = kPos;

			SoundEffectModule.PlayEffect( Clip_InfoBox, 0, 3 );
		}

		if( kInfo != null )
		{
			// HideTalkBox disables these tweens, so each show re-enables, resets and replays them
			// from the start.
			UITweener[] kTweeners = kInfo.Parent.GetComponentsInChildren<UITweener>(true);

			foreach( UITweener kTween in kTweeners )
			{
				if( kTween.gameObject == kInfo.Sprite_NPCFace.gameObject )
				{
					kTween.enabled = true;
					kTween.Reset();
					kTween.Play(true);
				}
				else
				{
					kTween.enabled = true;
					kTween.Reset();
					kTween.Play(true);
				}
			}


			// The face atlas is loaded by name from the Atlases folder on every show.
			kInfo.Sprite_NPCFace.atlas = BundleResources.Load("Atlases/" + szAtlasName, typeof(UIAtlas)) as UIAtlas;
			kInfo.Sprite_NPCFace.spriteName = szSpriteName;
			kInfo.Label_NPCText.text = szMessage;

			if( kInfo.Obj_Touch != null ) {kInfo.Obj_Touch.SetActive(true);}
			// The first text of the next-label is saved only while szOriginalText is empty, so
			// later shows do not overwrite it with the table string set on the next line.
			if( kInfo.szOriginalText.Length <= 0 && kInfo.Label_NextText != null ) {kInfo.szOriginalText = kInfo.Label_NextText.text;}
			if( kInfo.Label_NextText != null ) {kInfo.Label_NextText.text = TableManager.GetETCString(350002390, eRegionCode.NONE);}
		}
	}

	/// <summary>
	/// Hides boxes by moving them to the "Hide" layer rather than deactivating them. It also
	/// disables their tweens and puts both small boxes back at their base y, because a tween that
	/// has run leaves its position applied.
	/// </summary>
	public void HideTalkBox()
	{
		NGUITools.SetLayer(Info_Left.Parent, LayerMask.NameToLayer("Hide"));
		NGUITools.SetLayer(Info_Right.Parent, LayerMask.NameToLayer("Hide"));
		NGUITools.SetLayer(Info_Mini.Parent, LayerMask.NameToLayer("Hide"));
		NGUITools.SetLayer(Info_MiniRight.Parent, LayerMask.NameToLayer("Hide"));

		// Tween 된 위치가 그대로 적용되서 무조건 항상 원래 위치로 되돌렸다.
		if( Info_Left != null )
		{
			UITweener[] kTweeners = Info_Left.Parent.GetComponentsInChildren<UITweener>(true);
			
			foreach( UITweener kTween in kTweeners )
			{
				kTween.enabled = false;
			}
		}
		if( Info_Right != null )
		{
			UITweener[] kTweeners = Info_Right.Parent.GetComponentsInChildren<UITweener>(true);
			
			foreach( UITweener kTween in kTweeners )
			{
				kTween.enabled = false;
			}
		}
		if( Info_Mini != null )
		{
			UITweener[] kTweeners = Info_Mini.Parent.GetComponentsInChildren<UITweener>(true);
			
			foreach( UITweener kTween in kTweeners )
			{
				kTween.enabled = false;
			}
		}
		if( Info_MiniRight != null )
		{
			UITweener[] kTweeners = Info_MiniRight.Parent.GetComponentsInChildren<UITweener>(true);
			
			foreach( UITweener kTween in kTweeners )
			{
				kTween.enabled = false;
			}
		}


		Vector3 kPos = Info_Mini.Parent.transform.localPosition;
		kPos.y = MiniTalkBoxOriginYPos;
		Info_Mini.Parent.transform.localPosition = kPos;
		
		kPos = Info_MiniRight.Parent.transform.localPosition;
		kPos.y = MiniRightTalkBoxOriginYPos;
		Info_MiniRight.Parent.transform.localPosition = kPos;
	}
	
	#region 스킵. 교육 완료.

	// 교육 끝.
	public void FinishEventTutorial(int nTutorialNum, bool bIsSkip)
	{
		// Local teardown happens first and always. The server is told only when
		// ResidentShilia.ClearTutorialList does not already contain this number.
		FinishTutorial();
		mCurEventTutorialNumber = 0;

		if( ResidentShilia.ClearTutorialList.Contains(nTutorialNum) )
			return;

		AsyncSocketBase.Send_Process kSenderEvent = null;
		AsyncSocketBase.Recv_Process kReceiverEvent = null;
		AsyncSocketBase.Error_Process kErrorEvent = null;

		// The number is added through ResidentShilia before the request is sent and again on ACK;
		// a NAK removes it.
		kSenderEvent = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ kSend = WD_ProtocolTown.CGS_EVENT_TUTORIAL_REQ.CreateInstance();
			kSend.m_nTutorialIndex = (short)nTutorialNum;
			kSend.m_bySkip = bIsSkip ? (byte)1 : (byte)0;
			ResidentShilia.AddEventTutorial(nTutorialNum);
			AsyncSocket.Instance.Send(kSend, recv_proc);
		};

		kReceiverEvent = delegate(object protocol)
		{
			ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
			

			if(kProtocol.repository_id() == "WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK")
			{
				var kRecv = kProtocol as WD_ProtocolTown.GSC_EVENT_TUTORIAL_ACK;

				//보상 넣어주기.
				WD_Struct.UserDataInfo kPrevAssetInfo = UserDataManager.Instance.GetUserData();

				// The user data is read before these setters run, for the log below. The server
				// sends totals, which replace the local amounts rather than being added to them.
				UserDataManager.Instance.SetGold(kRecv.m_kPointInfo.m_nTotalGold, false);
				UserDataManager.Instance.SetManaStone(kRecv.m_kPointInfo.m_nTotalMana, false);
				UserDataManager.Instance.SetCash(kRecv.m_kPointInfo.m_nTotalCashPoint, false);
				UserDataManager.Instance.SetSoul(kRecv.m_kPointInfo.m_nTotalSoul, false);

				ResidentShilia.AddEventTutorial(nTutorialNum);

				string AssetVarianceString = "TutorialIndex[" + nTutorialNum.ToString() + "]";
				PjwdLogUtility.AssetVariance(kPrevAssetInfo, NFreeLogAsset.AssetVarianceType.EventTutorial_Reward, AssetVarianceString);

				if(TownMaster.Instance != null)
				{
					if(TownMaster.Instance.TownMainView != null)
					{
						TownMaster.Instance.TownMainView.UserDataSetting();
					}
					if(TownMaster.Instance.TownMenuView != null)
					{
						TownMaster.Instance.TownMenuView.UserDataSetting();
					}
				}
				
				// A DB key above 0 means a reward hero came back; it is added to the list and,
				// when the hero view exists, to that view.
				if( kRecv.m_kHeroInfo.m_nUnitDBKey > 0 )
				{
					UserDataManager.Instance.AddHyHeroList(kRecv.m_kHeroInfo);

					if(TownMaster.Instance != null && TownMaster.Instance._HeroManageViewController != null)
					{
						TownMaster.Instance._HeroManageViewController.MakeHeroItem(kRecv.m_kHeroInfo);
					}
				}
				
				// A reward item is stored only when both its index and its count are positive.
				if( kRecv.m_kItemInfo.m_nIndex > 0 && kRecv.m_kItemInfo.m_nCount > 0 )
				{
					
					UserDataManager.Instance.AddMyStoreHouseItemList((int)kRecv.m_kItemInfo.m_nIndex, (int)kRecv.m_kItemInfo.m_nCount);
				}
			}
			
			if(kProtocol.repository_id() == "WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK")
			{
				var kRecv = kProtocol as WD_ProtocolTown.GSC_EVENT_TUTORIAL_NAK;
				// The NAK error text is shown in the nickname error label.
				Label_ErrorForMakeNick.text = TableManager.GetErrorMessage(kRecv.m_wErrorCode, "WD_ProtocolTown", GlobalData.Instance.mRegionCode);
				ResidentShilia.RemoveEventTutorial(nTutorialNum);
			}
			

		};

		kErrorEvent = delegate(Exception error)
		{
		};

		AsyncSocket.Instance.AsyncProcess(kSenderEvent, kReceiverEvent, kErrorEvent);
	}

	// 튜토리얼 연출 마무리 짓기
	public void FinishTutorial(bool bCheckAttend = true)
	{
		// The previous playing state is captured before clearing it, so TutorialEnd is logged only
		// for a real transition out of a tutorial.
		bool IsPlayingBefore = GlobalData.Instance.IsTutorialPlaying;

		GlobalData.Instance.IsTutorialPlaying = false;

		CurrentTutorial = null;
		IsEnableToTutorialStageEnd = true;
		IsEnableToSelectLobbyHero = true;
		IsEnableToUserBuildingMenu = true;
		IsEnableToMoveBuilding = true;
		ConstructableBuildingBaseIndex = 0;
		BuyableShopIndex = 0;
		GeneratableUnitIndex = 0;


		// 시청가 설정 풀어주기
		CityHallBuilding kCityhall = EntityMaster.Instance.GetCityhall();
		// With a city hall present, its challenge-clear effect is shown when the tutorial ends.
		if( kCityhall != null )
		{
			kCityhall.ShowChallengeClearEffect(true);
		}

		// Re-enables the resource and info button colliders of both resolved sets; null buttons or
		// colliders are skipped.
		if( BtnList.Btn_MainGold != null && BtnList.Btn_MainGold.collider != null ) {BtnList.Btn_MainGold.collider.enabled = true;}
		if( BtnList.Btn_MainMana != null && BtnList.Btn_MainMana.collider != null ) {BtnList.Btn_MainMana.collider.enabled = true;}
		if( BtnList.Btn_MainSoul != null && BtnList.Btn_MainSoul.collider != null ) {BtnList.Btn_MainSoul.collider.enabled = true;}
		if( BtnList.Btn_MainCash != null && BtnList.Btn_MainCash.collider != null ) {BtnList.Btn_MainCash.collider.enabled = true;}
		if( BtnList.Btn_MyInfo != null && BtnList.Btn_MyInfo.collider != null ) {BtnList.Btn_MyInfo.collider.enabled = true;}

		if( BtnList.Btn_MainGold2 != null && BtnList.Btn_MainGold2.collider != null ) {BtnList.Btn_MainGold2.collider.enabled = true;}
		if( BtnList.Btn_MainMana2 != null && BtnList.Btn_MainMana2.collider != null ) {BtnList.Btn_MainMana2.collider.enabled = true;}
		if( BtnList.Btn_MainSoul2 != null && BtnList.Btn_MainSoul2.collider != null ) {BtnList.Btn_MainSoul2.collider.enabled = true;}
		if( BtnList.Btn_MainCash2 != null && BtnList.Btn_MainCash2.collider != null ) {BtnList.Btn_MainCash2.collider.enabled = true;}
		if( BtnList.Btn_MyInfo2 != null && BtnList.Btn_MyInfo2.collider != null ) {BtnList.Btn_MyInfo2.collider.enabled = true;}


		// Reactivates the battle UI elements that a step may have hidden.
		if( BattleBtnList.Btn_ExitTop != null ) {BattleBtnList.Btn_ExitTop.SetActive(true);}
		if( BattleBtnList.Btn_BattleStart != null ) {BattleBtnList.Btn_BattleStart.SetActive(true);}
		if( BattleBtnList.Btn_DoBattle != null ) {BattleBtnList.Btn_DoBattle.SetActive(true);}
		if( BattleBtnList.Panel_SoldierGrid != null ) {BattleBtnList.Panel_SoldierGrid.SetActive(true);}
		if( BattleBtnList.Panel_DefenceSkill1 != null ) {BattleBtnList.Panel_DefenceSkill1.SetActive(true);}
		if( BattleBtnList.Panel_AttackerAuto != null ) {BattleBtnList.Panel_AttackerAuto.SetActive(true);}
		if( BattleBtnList.Panel_DefenderAuto != null ) {BattleBtnList.Panel_DefenderAuto.SetActive(true);}
		if( BattleBtnList.Panel_DefenderHero2 != null ) {BattleBtnList.Panel_DefenderHero2.SetActive(true);}
		if( BattleBtnList.Panel_DefenderHero3 != null ) {BattleBtnList.Panel_DefenderHero3.SetActive(true);}

		HideIndicator();
		HideTalkBox();
		HideMiniTooltip();
		ShowNickPanel(false);
		Obj_Background.gameObject.SetActive(false);

		// Removes any pending indicator click callback, so a late click cannot reach the next
		// step.
		if( mButtonMessage != null )
		{
			GameObject.DestroyImmediate(mButtonMessage);
			mButtonMessage = null;
		}

		if( IsPlayingBefore )
		{
			PjwdLogUtility.TutorialEnd();
		}

		GlobalData.Instance.IsTutorialPlaying = false;

		if( TownMaster.Instance != null )
		{
			TownMaster.Instance.CheckForTownAccount();
			GlobalData.Instance.BackButtonLock = false;
			TownMaster.Instance.CheckNowActiveShield();

			// Callers that pass false, such as the event-tutorial path and the missing-row case in
			// IsEnableToStartTutorial, skip the attendance check.
			if( bCheckAttend )
				TownMaster.Instance.CheckAttend();
		}

		if( QuestManager.Instance != null)
		{
			QuestManager.Instance.CheckQuest();
		}
	}

	/// <summary>
	/// With no active step these queries return neutral defaults: true here, the input count in
	/// GetSoldierCount, 0 for the tutorial soldier index and count.
	/// </summary>
	public bool IsEnableToClickDefenceBattleEnter()
	{
		if( CurrentTutorial == null )
		{
			return true;
		}
		else
		{
			return CurrentTutorial.IsEnableToClickDefenceBattleEnter();
		}
	}

	public int GetSoldierCount(int iUnitIndex, int iUnitCount)
	{
		if( CurrentTutorial == null )
		{
			return iUnitCount; 
		}
		else
		{
			return CurrentTutorial.GetSoldierCount(iUnitIndex, iUnitCount);
		}
	}

	public int GetTutorialSoldierIndex()
	{
		if( CurrentTutorial == null )
		{
			return 0;
		}
		else
		{
			return CurrentTutorial.GetTutorialSoldierIndex();
		}
	}

	public int GetTutorialSoldierCount()
	{
		if( CurrentTutorial == null )
		{
			return 0;
		}
		else
		{
			return CurrentTutorial.GetTutorialSoldierCount();
		}
	}
	
	public void RemoveRemainSoldierCount(int iCount)
	{
		if( CurrentTutorial == null ) {return;}

		CurrentTutorial.RemoveRemainSoldierCount(iCount);
	}
	#endregion


	#region 튜토리얼 팝업을 띄울 수 없는 조건일 때.
	/// <summary>
	/// A missing reward row ends the tutorial and returns false; a number past the end of the table
	/// stops the chain this way. A positive city-hall condition is a minimum: with condition 5 and
	/// city hall level 3 nothing starts, and condition 0 skips the check.
	/// </summary>
	public bool IsEnableToStartTutorial(int iTutorialNumber = 0, bool bCloseAllPopup = true)
	{		
		var kReward = TableManager.GetTutorialReward(iTutorialNumber);
		if (kReward == null)
		{
			FinishTutorial(false);
			return false;
		}
		if (kReward.Condition_CityhallLevel > 0 && UserDataManager.Instance.GetMyCityhallLevel(true) < kReward.Condition_CityhallLevel)
		{
			return false;
		}

		#region 예외처리


		if( !CheckUIStateForStartTutorial(bCloseAllPopup) )
		{
			return false;
		}

		#endregion

		return true;
	}

	/// <summary>
	/// Refuses only while the user level-up view is open or the world map is entered. Otherwise it
	/// closes popups and guides, switches a lobby view back to the town and returns true. Past the
	/// first two checks TownMaster.Instance is used without a null check.
	/// </summary>
	public bool CheckUIStateForStartTutorial(bool bCloseAllPopup = true)
	{
		if( TownMaster.Instance != null && TownMaster.Instance._UserLevelUpView != null && TownMaster.Instance._UserLevelUpView.IsOpen ) {return false;}
		if( SearchViewController.Instance != null && SearchViewController.Instance.IsEnterWorldMap ) {return false;}

		if( bCloseAllPopup ) {TownMaster.Instance._PopupViewController.CloseAllPopup();}
		TownMaster.Instance.CloseTeamBuffGuide();
		if( QuestViewController.Instance != null ) {QuestViewController.Instance.OffQuestGuide();}
		if( MissionViewController.Instance != null ) {MissionViewController.Instance.OffNoticeWindow();}
		if( ChallengeViewController.Instance != null ) {ChallengeViewController.Instance.OffChallengeGuide();}
		TownMaster.Instance.CloseLevelUpRewardWindow_Simple();

		if( TownMaster.Instance.IsLobbyViewing )
		{
			TownMaster.Instance.ChangeToTownView2(false);
		}

		return true;
	}

	#endregion

	

	/// <summary>
	/// With no step, it restarts by priority: saved step 0 starts from the beginning (DoTutorial(0)
	/// resolves to 1), then a recorded event tutorial restarts at its story index, and otherwise
	/// the tutorial after CurTutorialNum starts. With a step, it just resumes it.
	/// </summary>
	public void DoForceResumeTutorial()
	{
		if( CurrentTutorial == null )
		{
			if( UserDataManager.Instance.GetUserData().m_byTutorialStep == 0 )
			{
				DoTutorial(0, true);
			}
			else if( mCurEventTutorialNumber > 0 )
			{
				WD_Tutorial.Tutorial.Values kTutorial = TableManager.GetTutorialReward(mCurEventTutorialNumber);
				DoStartEventTutorial(kTutorial, kTutorial.StoryIndex);
			}
			else
			{
				DoTutorial(CurTutorialNum + 1, true);
			}
		}
		else
		{
			CurrentTutorial.ResumeTutorial();
		}
	}

	public bool DoTutorial(int iTutorialNumber = 0, bool bIgnoreUIState = true, bool bCloseAllPopup = true)
	{
		if(IsDeleted)			
			return false;

		// Starting is refused while a step is active or mRequesting is set, so callers must clear
		// the current step first.
		if( IsTutorialPlaying() ) {return false;}

		// 0 means "next after the saved step": saved step 4 gives tutorial 5.
		if( iTutorialNumber == 0 ) {iTutorialNumber = UserDataManager.Instance.GetUserData().m_byTutorialStep + 1;}

		if( !IsEnableToStartTutorial(iTutorialNumber, bCloseAllPopup) )
		{
			// The back button is unlocked on failure, because DoStartTutorial, which locks it,
			// never runs.
			GlobalData.Instance.BackButtonLock = false;
			return false;
		}

		CurTutorialNum = iTutorialNumber;

		DoStartTutorial();

		return true;
	}

	public delegate void OnUpdateTutorialSavePoint(int iIndex);

	/// <summary>
	/// Reports a completed step to the server. On ACK it applies totals and rewards, saves the step
	/// locally and then calls onUpdate(iIndex). OnFinishedSubEvent passes OnSavedTutorailStep, so
	/// the story advances only after the server confirms; a NAK or a network error never calls
	/// onUpdate, and the story does not move on.
	/// </summary>
	public void DoSaveTutorialStep(byte byCurStep, OnUpdateTutorialSavePoint onUpdate, int iIndex)
	{
		AsyncSocketBase.Send_Process kSenderEvent = null;
		AsyncSocketBase.Recv_Process kReceiverEvent = null;
		AsyncSocketBase.Error_Process kErrorEvent = null;
		
		kSenderEvent = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ kSend = WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ.CreateInstance();
			
			kSend.m_byStep = byCurStep;
			
			AsyncSocket.Instance.Send(kSend, recv_proc);
			
		};
		
		kReceiverEvent = delegate(object protocol)
		{
			ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
			
			if(kProtocol.repository_id() == "WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_ACK")
			{
				var kRecv = kProtocol as WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_ACK;

				WD_Struct.UserDataInfo kPrevAssetInfo = UserDataManager.Instance.GetUserData();

				UserDataManager.Instance.SetGold(kRecv.kPointInfo.m_nTotalGold, false);
				UserDataManager.Instance.SetManaStone(kRecv.kPointInfo.m_nTotalMana, false);
				UserDataManager.Instance.SetCash(kRecv.kPointInfo.m_nTotalCashPoint, false);
				UserDataManager.Instance.SetSoul(kRecv.kPointInfo.m_nTotalSoul, false);

				string AssetVarianceString = "TutorialIndex[" + iIndex.ToString() + "]";
				PjwdLogUtility.AssetVariance(kPrevAssetInfo, NFreeLogAsset.AssetVarianceType.TutorialStepSave, AssetVarianceString);

				// DoTutorial(0) reads this saved value, so after an ACK for chapter 4 the next
				// automatic start is tutorial 5.
				UserDataManager.Instance.GetUserData().m_byTutorialStep = byCurStep;

				//	서버에서 받아오지도 않는 값이지만,
				//	인 게임 중에는 서버로 보낼 때 CurTutorialNum 이 필요한데,
				//	여기 아닌 다른 곳에서는 계속 UserData 로부터 참조된다.
				//	서버로부터 진짜 CurTutorialNum 을 받아오는지는 알 수 없지만,
				//	일단 이 값을 Sync 시켜주니 문제는 없어졌다.
				//	이러나 저러나 튜토리얼 번호가 찍힌 자료는 기존에 없으니...^^;
				CurTutorialNum = UserDataManager.Instance.GetUserData().m_byTutorialStep;

				if(TownMaster.Instance != null)
				{
					if(TownMaster.Instance.TownMainView != null)
					{
						TownMaster.Instance.TownMainView.UserDataSetting();
					}
					if(TownMaster.Instance.TownMenuView != null)
					{
						TownMaster.Instance.TownMenuView.UserDataSetting();
					}
				}
				
				if( kRecv.m_kHeroInfo.m_nUnitDBKey > 0 )
				{
					//각성 정보 업데이트.
					{
						UserDataManager.Instance.AddHyHeroList(kRecv.m_kHeroInfo);
					}
					if(TownMaster.Instance != null && TownMaster.Instance._HeroManageViewController != null)
					{
						TownMaster.Instance._HeroManageViewController.MakeHeroItem(kRecv.m_kHeroInfo);
					}
				}
				
				if( kRecv.m_kItemInfo.m_nIndex > 0 && kRecv.m_kItemInfo.m_nCount > 0 )
				{
					
					UserDataManager.Instance.AddMyStoreHouseItemList((int)kRecv.m_kItemInfo.m_nIndex, (int)kRecv.m_kItemInfo.m_nCount);
				}

				// The callback runs last, after the rewards are applied, so the next story step
				// sees updated user data.
				if(onUpdate != null)
				{
					onUpdate(iIndex);
				}
			}
			
			if(kProtocol.repository_id() == "WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_NAK")
			{
				var kRecv = kProtocol as WD_ProtocolTown.GSC_TUTORIAL_COMPLETE_NAK;
				Label_ErrorForMakeNick.text = TableManager.GetErrorMessage(kRecv.m_wErrorCode, "WD_ProtocolTown", GlobalData.Instance.mRegionCode);
			}
		};

		kErrorEvent = delegate(Exception error)
		{
		};

		AsyncSocket.Instance.AsyncProcess(kSenderEvent, kReceiverEvent, kErrorEvent);
	}

	/// <summary>
	/// Starts an event tutorial at a given story index. Unlike DoTutorial, it checks neither
	/// IsTutorialPlaying nor the start conditions. It records the number for DoForceResumeTutorial,
	/// starts the story, then closes out-game UI and switches to the town view.
	/// </summary>
	public void DoStartEventTutorial(WD_Tutorial.Tutorial.Values kEventTutorial, int nStoryIndex)
	{
		GlobalData.Instance.IsTutorialPlaying = true;
		GlobalData.Instance.BackButtonLock = true;
		mCurEventTutorialNumber = kEventTutorial.TutorialAutoIndex;
		
		mCurEventTutorial = kEventTutorial;
		mStory.DoStartStory(nStoryIndex);


		// 진행중인 OutGame 이벤트 정리
		if(TownMaster.Instance != null && TownMaster.Instance._SolidTimeAlretView != null)
		{
			TownMaster.Instance._SolidTimeAlretView.CloseUI();
		}
		
		if(TownMaster.Instance != null)
		{
			TownMaster.Instance.CloseLevelUpRewardWindow_Simple();	
		}
		if(TownMaster.Instance != null && TownMaster.Instance.battleInfoView != null)
		{
			TownMaster.Instance.battleInfoView.OffUI();	
		}
		
		// 빌딩 메뉴 닫기
		if(TownMaster.Instance != null)
		{
			TownMaster.Instance.OffAllBuildingMenu(false);
		}
		
		if(TownMaster.Instance != null)
		{
			if(TownMaster.Instance.IsLobbyViewing == true)
			{
				TownMaster.Instance.ChangeToTownView();
			}
			else
			{
				TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.TownMenu);
			}
		}
	}

	/// <summary>
	/// Starts the story from CurTutorialNum, so DoTutorial must assign that number first. It then
	/// clears pending town UI (alert view, building menus, build bar, battle info, level-up reward,
	/// package popup, resident event) and moves to the town view.
	/// </summary>
	void DoStartTutorial()
	{
		GlobalData.Instance.IsTutorialPlaying = true;
		GlobalData.Instance.BackButtonLock = true;

		mStory.StartStory(CurTutorialNum);


		// 진행중인 OutGame 이벤트 정리
		if(TownMaster.Instance != null && TownMaster.Instance._SolidTimeAlretView != null)
		{
			TownMaster.Instance._SolidTimeAlretView.CloseUI();
		}

		// 빌딩 메뉴 닫기
		if(TownMaster.Instance != null)
		{
			TownMaster.Instance.OffAllBuildingMenu(false);
		}

		// 빌드바 초기화( 빌드바 초기화를 위해 옮김 )
		if(TownMaster.Instance != null && TownMaster.Instance.TownMainView != null)
		{
			TownMaster.Instance.TownMainView.InvokeBuildBarCancelButton(null);
		}
		if(TownMaster.Instance != null && TownMaster.Instance.battleInfoView != null)
		{
			TownMaster.Instance.battleInfoView.OffUI();	
		}
		if(TownMaster.Instance != null)
		{
			TownMaster.Instance.CloseLevelUpRewardWindow_Simple();
		}
		if( PackagePopupView.Instance != null )
		{
			PackagePopupView.Instance.DoForceClose();
		}

		// 마을 위치 이동
		if(TownMaster.Instance != null)
		{
			if(TownMaster.Instance.IsLobbyViewing == true)
			{
				TownMaster.Instance.ChangeToTownView();
			}
			else
			{
				TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.TownMenu);
			}
		}
		
		if( ResidentShilia.Instance != null )
		{
			ResidentShilia.Instance.CloseEvent();
		}
	}

	// 튜토리얼 진행 연출 마무리 짓기
	public void OnFinishedTutorial(int nTutorialNum)
	{
		// 이벤트 튜토리얼일 경우 처리가 조금 다르다.
		WD_Tutorial.Tutorial.Values kTutorial = TableManager.GetTutorialReward(nTutorialNum);
		// Event tutorials notify ResidentShilia and finish without the attendance check. A
		// city-hall level-up window reserved for after the tutorial is shown instead of chaining.
		// Normal tutorials finish with the check and drop that reservation. Both paths then try
		// the next tutorial from the saved step, and only when none can start do they show the
		// next-tutorial hint for CurTutorialNum.
		if(kTutorial.TutorialType.CompareTo("TT_EVENT") == 0)
		{
			if(ResidentShilia.Instance != null)
			{
				ResidentShilia.Instance.OnClearEventTutorial();	
			}
			FinishTutorial(false);
			
			if(CityHallLevelUpView.Instance != null &&
			   CityHallLevelUpView.ReserveShowAfterTutorial == true)
			{
				CityHallLevelUpView.Instance.OpenUIAfterTutorial();	
			}
			else
			{
				if(false == DoTutorial(0, false))
					NextTutorialDescCheck(CurTutorialNum);
			}
		}
		else
		{
			FinishTutorial(true);
			CityHallLevelUpView.ReserveShowAfterTutorial = false;
			
			if(false == DoTutorial(0, false))
				NextTutorialDescCheck(CurTutorialNum);
		}
	}

	/// <summary>
	/// A NextTutorialDescIndex of -1 means there is no hint, so the alert view is closed; any other
	/// value is shown as a tutorial string. A missing row does nothing.
	/// </summary>
	public void NextTutorialDescCheck(int EndTutorial)
	{
		if( TableManager.GetTutorialReward(EndTutorial) == null )
		{
			return;
		}

		if( TableManager.GetTutorialReward(EndTutorial).NextTutorialDescIndex != -1 )
		{
			if( TownMaster.Instance != null && TownMaster.Instance._SolidTimeAlretView != null )
			{
				TownMaster.Instance._SolidTimeAlretView.SettingView(TableManager.GetTutorialString(TableManager.GetTutorialReward(EndTutorial).NextTutorialDescIndex, eRegionCode.NONE));
				TownMaster.Instance._SolidTimeAlretView.OpenUI();
				
			}
		}
		else
		{
			if( TownMaster.Instance != null && TownMaster.Instance._SolidTimeAlretView != null )
			{
				TownMaster.Instance._SolidTimeAlretView.CloseUI();
			}
		}
	}

	//=========================================================================
	//	튜토리얼 분기점.
	//=========================================================================
	#region 튜토리얼 분기점.

	/// 이벤트 튜토리얼일 경우 FinishEventTutorial 을 실행해야 서버에 완료 신호를 보낸다.

	#region StartSubEvent
	public void StartSubEvent_Build(WD_TutorialStory.Story.Values kStory)
	{
		// Each StartSubEvent_* method sets CurrentTutorial before calling StartStoryEvent, so
		// events raised while the step starts already reach it. Build is the only one that passes
		// true as the second argument.
		CurrentTutorial = mEventBuild;
		mEventBuild.StartStoryEvent(kStory, true);
	}

	public void StartSubEvent_BDUpgrade(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventBDUpgrade;
		mEventBDUpgrade.StartStoryEvent(kStory, false);
	}
	
	public void StartSubEvent_Recruit(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventRecruit;
		mEventRecruit.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_HeroPlace(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventHeroPlace;
		mEventHeroPlace.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_HeroLevelUp(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventHeroLevelUp;
		mEventHeroLevelUp.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_HeroStrength(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventHeroStrength;
		mEventHeroStrength.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_HeroAltar(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventHeroAltar;
		mEventHeroAltar.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_HeroEquipGem(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventHeroEquipGem;
		mEventHeroEquipGem.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_HeroEvolve(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventHeroEvolve;
		mEventHeroEvolve.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_MakeNick(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventMakeNick;
		mEventMakeNick.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_DropShip(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventDropShip;
		mEventDropShip.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_SoldierUpgrade(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventSoldierUpgrade;
		mEventSoldierUpgrade.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_War1(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventWar1;
		mEventWar1.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_War2(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventWar2;
		mEventWar2.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_War3(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventWar3;
		mEventWar3.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_BuildingEmphasize(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventBDEmphasize;
		mEventBDEmphasize.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_ResourceEmphasize(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventResourceEmphasize;
		mEventResourceEmphasize.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_QuestEmphasize(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventQuestEmphasize;
		mEventQuestEmphasize.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_HeroSummon(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventHeroSummon;
		mEventHeroSummon.StartStoryEvent(kStory, false);
	}

	public void StartSubEvent_MiniGame1(WD_TutorialStory.Story.Values kStory)
	{
		CurrentTutorial = mEventMiniGame1;
		mEventMiniGame1.StartStoryEvent(kStory, false);
	}
	#endregion

	/// <summary>
	/// Drops the active step without saving progress or advancing the story. It restores all
	/// permission flags and indices, clears the static UIButtonMessage.ListEnableBtn and hides
	/// every tutorial overlay, including the 2D indicator and town comments.
	/// </summary>
	void ForceCancelTutorialSubEvent()
	{
		IsEnableToHeroControl = true;
		IsEnableToUserBuildingMenu = true;
		IsEnableToMoveBuilding = true;
		IsEnableToSelectBuilding = true;

		ConstructableBuildingBaseIndex = 0;
		BuyableShopIndex = 0;
		IsEnableToSelectLobbyHero = true;
		IsEnableToTutorialStageEnd = true;

		UIButtonMessage.ListEnableBtn = null;

		AltarHeroIndex = 0;
		ConstructableBuildingBaseIndex = 0;
		GeneratableUnitIndex = 0;
		
		Obj_DefenceBattleBorder.gameObject.SetActive(false);
		Obj_3DIndicator.gameObject.SetActive(false);
		IsEnableToHeroControl = true;
		IsEnableToSelectLobbyHero = true;
		IsDefencePlay = false;
		HideIndicator();
		mAutoHideTime = 0.0f;
		HideTalkBox();
		HideMiniTooltip();
		ShowNickPanel(false);
		Obj_3DEmphasis.SetActive(false);
		Obj_Background.gameObject.SetActive(false);


		CurrentTutorial = null;

		HideTalkBox();
		HideIndicator();
		Hide2DIndicator();

		HideTownCommentAll();
		HideMiniTooltip();
	}

	// 이벤트 튜토리얼의 하위 이벤트 종료.
	public void OnFinishedSubEvent(int iStoryIndex)
	{
		// Restores the permission flags and clears the step before deciding what follows, so
		// anything started below begins from a clean state.
		IsEnableToHeroControl = true;
		IsEnableToUserBuildingMenu = true;
		IsEnableToMoveBuilding = true;
		IsEnableToSelectBuilding = true;

		ConstructableBuildingBaseIndex = 0;
		BuyableShopIndex = 0;

		IsEnableToSelectLobbyHero = true;
		IsEnableToTutorialStageEnd = true;

		UIButtonMessage.ListEnableBtn = null;

		CurrentTutorial = null;

		//=================================================================//

		
		WD_TutorialStory.Story.Values kData = TableManager.GetTutorialStory(iStoryIndex);
		
		// FinishEventTutorial runs FinishTutorial, which clears the global playing flag, while the
		// story may still be advanced below.
		if( kData.IsEndOfEventTutorial > 0 )
		{
			FinishEventTutorial(kData.Chapter, false);
		}
		
		// At the end of a non-event chapter, the story advances only from the save ACK; event
		// chapters, and rows that do not end a chapter, advance at once.
		if( kData.IsEndOfChapter > 0 )
		{
			WD_Tutorial.Tutorial.Values kTutorial = TableManager.GetTutorialReward(kData.Chapter);

			if(kTutorial.TutorialType.CompareTo("TT_EVENT") != 0)
			{
				// The chapter is cast to byte without a check, so a value above 255 wraps (300
				// becomes 44).
				DoSaveTutorialStep((byte)kData.Chapter, OnSavedTutorailStep, iStoryIndex);
			}
			else
			{
				OnSavedTutorailStep(iStoryIndex);
			}
		}
		else
		{
			OnSavedTutorailStep(iStoryIndex);		
		}

		//=================================================================//

		mCurEventTutorial = null;
	}

	// 다음 스토리를 실행한다.
	void OnSavedTutorailStep(int iStoryIndex)
	{
		mStory.DoNextStory(iStoryIndex);
	}
	#endregion


	#region Configure Buttons

	/// <summary>
	/// Btn_MainGold3 marks that lookups are still valid: while it refers to a live object, nothing
	/// runs, even with bCheckAlready false. All lookups go by GameObject names in the loaded UI, so
	/// renaming a prefab object silently leaves a null here.
	/// </summary>
	public void ConfigureTownButtons(bool bCheckAlready = true)
	{
		if( BtnList.Btn_MainGold3 != null ) {return;}
		if( bCheckAlready && IsConfigureTownButtons ) {return;}

		IsConfigureTownButtons = true;

		BtnList.Btn_MainGold3 = FindWithHierarchy("UI Root (_UI Menu)", "Anchor (Top)", "Gold");
		BtnList.Btn_MainMana3 = FindWithHierarchy("UI Root (_UI Menu)", "Anchor (Top)", "ManaStone");
		BtnList.Btn_MainSoul3 = FindWithHierarchy("UI Root (_UI Menu)", "Anchor (Top)", "Soul");
		BtnList.Btn_MainCash3 = FindWithHierarchy("UI Root (_UI Menu)", "Anchor (Top)", "Cash");

		BtnList.Obj_TeamSelect = FindWithHierarchy("UI Root (_Town Menu)", "Anchor (TopLeft)", "Panel (Team Select)");
		BtnList.Btn_BuildingLevelUp = FindWithHierarchy("UI Root (_UI Menu)", "Panel (Building LevelUp)", "Image Button (OK)", true);

		BtnList.BtnMission = FindWithHierarchy("UI Root (_Town Menu)", "Panel (Main Mission)", "Image Button (Mission Btn)");
		BtnList.BtnMainQuest = FindWithHierarchy("UI Root (_Town Menu)", "Panel (Main Quest)");
		BtnList.BtnMainMission = FindWithHierarchy("UI Root (_Town Menu)", "Panel (Main Mission)");
		BtnList.BtnMainRanking = FindWithHierarchy("UI Root (_Town Menu)", "Ranking Button");
		BtnList.BtnMainGuild = FindWithHierarchy("UI Root (_Town Menu)", "Panel (Main Guild)");

		BtnList.BtnTeamList = FindWithHierarchy("UI Root (_Town Menu)", "Image Button (Team List Btn)");
		BtnList.BtnBattleSearch = FindWithHierarchy("UI Root (_Town Menu)", "Search Button");
		BtnList.BtnHeroLobby = FindWithHierarchy("UI Root (_Town Menu)", "5_Hero Button");
		BtnList.BtnSoldierMenu = FindWithHierarchy("UI Root (_Town Menu)", "1_SoldeirMenu Button");
		BtnList.BtnQuest = FindWithHierarchy("UI Root (_Town Menu)", "Panel (Main Quest)", "Image Button (Quest Btn)");
		BtnList.BtnMessageBox = FindWithHierarchy("UI Root (_Town Menu)", "Panel (Main MessageBox Call)");
		BtnList.BtnAttendance = FindWithHierarchy("UI Root (_Town Menu)", "Panel (Main Attendance)");
		BtnList.BtnBuild = FindWithHierarchy("UI Root (_Town Menu)", "Build Button");
		BtnList.BtnCashshop = FindWithHierarchy("UI Root (_Town Menu)", "CashShop Button");
		BtnList.BtnKeeper = FindWithHierarchy("UI Root (_Town Menu)", "Keeper Button");
		BtnList.BtnRebuild = FindWithHierarchy("UI Root (_Town Menu)", "Move Button");
		BtnList.BtnInvation = FindWithHierarchy("UI Root (_Town Menu)", "Target Attack Button");
		BtnList.Panel_Shield = FindWithHierarchy("UI Root (_Town Menu)", "Shield");
		BtnList.Panel_Builder = FindWithHierarchy("UI Root (_Town Menu)", "Builder");
		BtnList.Btn_PeriodItem = FindWithHierarchy("UI Root (_Town Menu)", "Panel (Period Present Alram)");
		BtnList.BtnMailAndSystem = FindWithHierarchy("UI Root (_Town Menu)", "Panel (System)");
		BtnList.BtnMailAndSystem2 = FindWithHierarchy("UI Root (_UI Menu)", "Panel (System)");
		BtnList.BtnMainFriend = FindWithHierarchy("UI Root (_Town Menu)", "Panel (Main Friend)", "Image Button (Friend Btn)");
		BtnList.Panel_BuildingMenu = FindWithHierarchy("UI Root (_Town Menu)", "Anchor (Bottom)");



		BtnList.Btn_MainGold = FindWithHierarchy("Panel (Money)", "Gold");
		BtnList.Btn_MainMana = FindWithHierarchy("Panel (Money)", "ManaStone");
		BtnList.Btn_MainSoul = FindWithHierarchy("Panel (Money)", "Soul");
		BtnList.Btn_MainCash = FindWithHierarchy("Panel (Money)", "Cash");
		// The trailing false selects the two-name overload with inactive objects excluded, so a
		// hidden level logo resolves to null.
		BtnList.Btn_MyInfo = FindWithHierarchy("UI Root (_Town Menu)", "Sprite (LV Logo)", false);

		BtnList.Btn_MainGold2 = FindWithHierarchy("UI Root (_UI Menu)", "Anchor (Top)", "Gold");
		BtnList.Btn_MainMana2 = FindWithHierarchy("UI Root (_UI Menu)", "Anchor (Top)", "ManaStone");
		BtnList.Btn_MainSoul2 = FindWithHierarchy("UI Root (_UI Menu)", "Anchor (Top)", "Soul");
		BtnList.Btn_MainCash2 = FindWithHierarchy("UI Root (_UI Menu)", "Anchor (Top)", "Cash");
		BtnList.Btn_MyInfo2 = FindWithHierarchy("UI Root (_UI Menu)", "Sprite (LV Logo)", false);
		

		BtnList.Btn_PvP = FindWithHierarchy("UI Root (_UI Menu)", "Image Button (PVP)");

		BtnList.Btn_PvE = FindWithHierarchy("UI Root (_UI Menu)", "Image Button (PVE)");

		BtnList.Btn_Folder = FindWithHierarchy("MainPanelLeft", "Folder Button");
		BtnList.Btn_FolderBG = FindWithHierarchy("MainPanelLeft", "Sprite(AlphaBackground)");
		
		BtnList.Btn_Archievement = FindWithHierarchy("UI Root (_UI Menu)", "Image Button (Achievement)");
		BtnList.Btn_MemoryBook_Town = FindWithHierarchy("UI Root (_Town Menu)", "MainPanelRight", "MemoryBook Button");
		BtnList.Btn_MemoryBook_HeroLobby = FindWithHierarchy("UI Root (_Town Menu)", "HeroLobbyRightUI", "MemoryBook Button");

		BtnList.Btn_BalloonManager = FindWithHierarchy("UI Root (_Town Menu)", "MainPanelRight", "Special Team Button");

		// Triggers
		BtnList.Btn_Triggers = new List<GameObject>[(int)TownButtonType.Max];
		for( int i=0; i<(int)TownButtonType.Max; i++ ) {BtnList.Btn_Triggers[i] = new List<GameObject>();}

		BtnList.Btn_Triggers[(int)TownButtonType.Mission].Add(BtnList.BtnMission);
		BtnList.Btn_Triggers[(int)TownButtonType.Quest].Add(BtnList.BtnQuest);
		BtnList.Btn_Triggers[(int)TownButtonType.Battle].Add(BtnList.BtnBattleSearch);
		BtnList.Btn_Triggers[(int)TownButtonType.Hero].Add(BtnList.BtnHeroLobby);
		BtnList.Btn_Triggers[(int)TownButtonType.Soldier].Add(FindWithHierarchy("Panel (Main Display)", "Soldier", false));
		BtnList.Btn_Triggers[(int)TownButtonType.HeroBook].Add(FindWithHierarchy("Panel (Memorybook)", "MemoryBook Button", false));
		BtnList.Btn_Triggers[(int)TownButtonType.CashShop].Add(FindWithHierarchy("UI Root (_Town Menu)", "MainPanelLeft", "CashShop Button"));
		BtnList.Btn_Triggers[(int)TownButtonType.Balloon].Add(BtnList.Btn_BalloonManager);
		BtnList.Btn_Triggers[(int)TownButtonType.Build].Add(BtnList.BtnBuild);
		BtnList.Btn_Triggers[(int)TownButtonType.MailBox].Add(FindWithHierarchy("UI Root (_Town Menu)", "Anchor (BottonRight)", "Panel (Main MessageBox Call)"));
		BtnList.Btn_Triggers[(int)TownButtonType.Ranking].Add(BtnList.BtnMainRanking);
		BtnList.Btn_Triggers[(int)TownButtonType.Resource].Add(FindWithHierarchy("UI Root (_Town Menu)", "Panel (Money)", "Gold"));
		BtnList.Btn_Triggers[(int)TownButtonType.Resource].Add(FindWithHierarchy("UI Root (_Town Menu)", "Panel (Money)", "ManaStone"));
		BtnList.Btn_Triggers[(int)TownButtonType.Resource].Add(FindWithHierarchy("UI Root (_Town Menu)", "Panel (Money)", "Soul"));
		BtnList.Btn_Triggers[(int)TownButtonType.Resource].Add(FindWithHierarchy("UI Root (_UI Menu)", "Panel (Money)", "Gold"));
		BtnList.Btn_Triggers[(int)TownButtonType.Resource].Add(FindWithHierarchy("UI Root (_UI Menu)", "Panel (Money)", "ManaStone"));
		BtnList.Btn_Triggers[(int)TownButtonType.Resource].Add(FindWithHierarchy("UI Root (_UI Menu)", "Panel (Money)", "Soul"));
		BtnList.Btn_Triggers[(int)TownButtonType.Shield].Add(FindWithHierarchy("UI Root (_Town Menu)", "Panel (Main Display)", "Shield"));
		BtnList.Btn_Triggers[(int)TownButtonType.Builder].Add(FindWithHierarchy("UI Root (_Town Menu)", "Panel (Main Display)", "Builder"));
	}

	/// <summary>
	/// With button control on, every trigger type is disabled first. It then walks the story list
	/// in order until a row's Index passes the tutorial's StoryIndex, enabling each row's OpenUI_1
	/// and OpenUI_2 types. With StoryIndex 30, rows up to index 30 open their buttons; this relies
	/// on the list being sorted by Index.
	/// </summary>
	public void SetEnableBtnFromNow(int iCurStep)
	{
		if( GameData.Instance.TutorialBtnControl )
		{
			for( int i=0; i<(int)TownButtonType.Max; i++ )
			{
				SetEnableTutorialButton((TownButtonType)i, false);
			}
		}

		
		WD_Tutorial.Tutorial.Values kTutorial = TableManager.GetTutorialReward(iCurStep);
		
		if( kTutorial == null ) {return;}
		
		int iStoryIndex = kTutorial.StoryIndex;
		
		for( int i=0; i<WD_TutorialStory.Story.list.Count; i++ )
		{
			WD_TutorialStory.Story.Values kStory = WD_TutorialStory.Story.list[i];
			
			if( kStory.Index > iStoryIndex ) {break;}

			if( kStory.OpenUI_1 > 0 ) {SetEnableTutorialButton((TownButtonType)kStory.OpenUI_1, true);}
			if( kStory.OpenUI_2 > 0 ) {SetEnableTutorialButton((TownButtonType)kStory.OpenUI_2, true);}
		}
	}

	/// <summary>
	/// Objects with a UIImageButton are greyed out through isEnabled; any other object is
	/// deactivated instead. It does nothing before ConfigureTownButtons has built the lists.
	/// </summary>
	public void SetEnableTutorialButton(TownButtonType eType, bool bEnable)
	{
		if( BtnList.Btn_Triggers != null )
		{
			foreach( GameObject kObject in BtnList.Btn_Triggers[(int)eType] )
			{
				if( kObject != null )
				{
					UIImageButton kImageBtn = kObject.GetComponent<UIImageButton>();

					if( kImageBtn != null )
					{
						kImageBtn.isEnabled = bEnable;
					}
					else
					{
						kObject.SetActive(bEnable);
					}
				}
			}
		}
	}

	/// <summary>
	/// Searches only under the "BattleScene(Clone)" root. Btn_BattleStart and Btn_DoBattle use the
	/// same lookup and get the same object. The defender hero panels are read from the in-battle UI
	/// by indices 0 to 2, so that array needs at least three entries.
	/// </summary>
	public void ConfigureBattleButtons()
	{
		if( IsConfigureBattleButtons ) {return;}

		IsConfigureBattleButtons = true;

		BattleGameObject = GameObject.Find("BattleScene(Clone)");

		BattleBtnList.Btn_ExitTop = FindWithHierarchyBattleScene("0.Base", "Button (Exit)");
		BattleBtnList.Btn_BattleStart = FindWithHierarchyBattleScene("Panel (BattleStartBtns)", "Image Button (Battle Start)");
		BattleBtnList.Btn_DoBattle = FindWithHierarchyBattleScene("Panel (BattleStartBtns)", "Image Button (Battle Start)");
		BattleBtnList.Panel_SoldierGrid = FindWithHierarchyBattleScene("2.BattleSetting", "Soldier Grid");
		BattleBtnList.Panel_DefenceSkill1 = NewBattleUI_InBattle.Instance.DefenderHeros[0].Ctrl_Skill_1.gameObject;
		BattleBtnList.Panel_AttackerAuto = FindWithHierarchyBattleScene("5.In-Battle", "Panel(AttackerAuto)");
		BattleBtnList.Panel_DefenderAuto = FindWithHierarchyBattleScene("5.In-Battle", "Panel(DefenderAuto)");
		BattleBtnList.Panel_DefenderHero1 = NewBattleUI_InBattle.Instance.DefenderHeros[0].gameObject;
		BattleBtnList.Panel_DefenderHero2 = NewBattleUI_InBattle.Instance.DefenderHeros[1].gameObject;
		BattleBtnList.Panel_DefenderHero3 = NewBattleUI_InBattle.Instance.DefenderHeros[2].gameObject;
	}

	/// <summary>
	/// GameObject.Find returns only an active root. The first descendant whose name contains szName
	/// wins, in GetComponentsInChildren order, which includes the root itself. Searching "Cash" can
	/// therefore return "CashShop Button" if it comes first.
	/// </summary>
	public GameObject FindWithHierarchy(string szParent, string szName, bool bIncludeInactive = true)
	{
		GameObject kObject = GameObject.Find(szParent);

		if( kObject != null )
		{
			Transform[] kTransforms = kObject.GetComponentsInChildren<Transform>(bIncludeInactive);

			foreach( Transform kTransform in kTransforms )
			{
				if( kTransform.name.Contains(szName) ) {return kTransform.gameObject;	}
			}
		}

		return null;
	}

	/// <summary>
	/// Only the step and the request flag count; GlobalData.Instance.IsTutorialPlaying is not
	/// consulted.
	/// </summary>
	public bool IsTutorialPlaying(bool bIncludeCityhallTutorial = false)
	{
		if( CurrentTutorial != null ) {return true;}

		if( mRequesting ) {return true;}

		return false;
	}

	/// <summary>
	/// Every object named exactly szName is tried in order, and the first descendant of one of them
	/// whose name contains szName2 is returned.
	/// </summary>
	public GameObject FindWithHierarchy(string szParent, string szName, string szName2, bool bIncludeInactive = true)
	{
		GameObject kObject = GameObject.Find(szParent);
		
		if( kObject != null )
		{
			Transform[] kTransforms = kObject.GetComponentsInChildren<Transform>(bIncludeInactive);
			
			foreach( Transform kTransform in kTransforms )
			{
				if( kTransform.name.CompareTo(szName) == 0 ) 
				{
					Transform[] kTransforms2 = kTransform.gameObject.GetComponentsInChildren<Transform>(bIncludeInactive);

					foreach( Transform kTransform2 in kTransforms2 )
					{
						if( kTransform2.name.Contains(szName2) ) { return kTransform2.gameObject;}
					}
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Same as the two-name FindWithHierarchy, but the child name must match exactly, which avoids
	/// prefix collisions such as "Gold" and "Gold2".
	/// </summary>
	public GameObject FindWithHierarchyMatch(string szParent, string szName, bool bIncludeInactive = true)
	{
		GameObject kObject = GameObject.Find(szParent);
		
		if( kObject != null )
		{
			Transform[] kTransforms = kObject.GetComponentsInChildren<Transform>(bIncludeInactive);
			
			foreach( Transform kTransform in kTransforms )
			{
				if( kTransform.name.CompareTo(szName) == 0 ) {return kTransform.gameObject;}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Same substring search, starting from a given object instead of a name, so it also works
	/// under inactive roots.
	/// </summary>
	public GameObject FindWithHierarchy(GameObject kObject, string szName, bool bIncludeInactive = true)
	{

		if( kObject != null )
		{
			Transform[] kTransforms = kObject.GetComponentsInChildren<Transform>(bIncludeInactive);
			
			foreach( Transform kTransform in kTransforms )
			{
				if( kTransform.name.Contains(szName)) {return kTransform.gameObject;}
			}
		}
		
		return null;
	}

	/// <summary>
	/// The parent is matched exactly and searched with inactive objects included; bIncludeInactive
	/// applies only to the child search below it.
	/// </summary>
	public GameObject FindWithHierarchyBattleScene(string szParent, string szName, bool bIncludeInactive = true)
	{
		if( BattleGameObject == null ) {return null;}

		GameObject kObject = null;
		Transform[] kTransforms = BattleGameObject.GetComponentsInChildren<Transform>(true);

		foreach( Transform kTransform in kTransforms )
		{
			if( kTransform.name.CompareTo(szParent) == 0 ) {kObject = kTransform.gameObject;break;}
		}
		
		if( kObject != null )
		{
			Transform[] kTransforms2 = kObject.GetComponentsInChildren<Transform>(bIncludeInactive);
			
			foreach( Transform kTransform in kTransforms2 )
			{
				if( kTransform.name.Contains(szName) ) {return kTransform.gameObject;}
			}
		}
		
		return null;
	}
	#endregion

	

	
	#region OnClick
	public void OnClickEnterPvP()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnClickEnterPvP();
	}

	/// <summary>
	/// Forwarders that also test IsPause drop input while the step is paused. Those that test only
	/// for null, such as OnClickEnterPvP and the scene and battle notifications, deliver the event
	/// regardless.
	/// </summary>
	public void OnClick3DIndicator(Vector3 kMousePos)
	{
		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClick3DIndicator(kMousePos);
	}

	public void OnClickWorldPosition(Vector3 kMousePos)
	{
		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClickWorldPosition(kMousePos);
	}

	public void OnClickNextStep(GameObject kObject)
	{
		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClickNextStep(kObject);
	}

	/// <summary>
	/// The popup is hidden before the step checks, so it closes even when no step is active or the
	/// step is paused.
	/// </summary>
	public void OnClickGoToRememberance(GameObject kObject)
	{
		Obj_PopupRememberance.gameObject.SetActive(false);

		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClickGoToRememberance(kObject);
	}

	public void OnClickEndRememberance(GameObject kObject)
	{
		Obj_PopupRememberanceEnd.gameObject.SetActive(false);

		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClickEndRememberance(kObject);
	}

	public void OnHarvestResource(DefaultBuilding kBuilding)
	{
		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnHarvestResource(kBuilding);
	}

	/// <summary>
	/// The callback is removed before forwarding so one click is delivered only once. Each
	/// ShowTownCommentN(false) call switches off all five comments, so every town comment is hidden
	/// here.
	/// </summary>
	public void OnClickIndicator(GameObject kTarget)
	{
		if( mButtonMessage != null )
		{
			GameObject.DestroyImmediate (mButtonMessage);
			mButtonMessage = null;
		}
		
		ShowTownComment1(false);
		ShowTownComment2(false);
		ShowTownComment3(false);

		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClickIndicator(kTarget);
	}

	public void OnClickBackButton(GameObject kTarget)
	{
		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClickBackButton(kTarget);
	}

	public void OnClickUseSkill(SkillController kController)
	{
		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClickUseSkill(kController);
	}

	public void OnClickStartBuild(GameObject kTarget)
	{
		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClickStartBuild(kTarget);
	}

	public void OnClickAcceptBuild(GameObject kTarget)
	{
		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClickAcceptBuild(kTarget);
	}

	public void OnClickCancelBuild(GameObject kTarget)
	{
		if( CurrentTutorial == null || CurrentTutorial.IsPause) {return;}

		CurrentTutorial.OnClickCancelBuild(kTarget);
	}

	/// <summary>
	/// A paused step with a null building is resumed instead of called; a paused step given a real
	/// building still receives the call.
	/// </summary>
	public void OnClickSelectBuilding(DefaultBuilding kBuilding)
	{
		if( CurrentTutorial == null ) {return;}

		// kBuilding 이 null 이면 취소였군....
		if( CurrentTutorial.IsPause && kBuilding == null ) {CurrentTutorial.ResumeTutorial();return;}

		CurrentTutorial.OnClickSelectBuilding(kBuilding);
	}

	public void OnRequestUnitGeneration(int iUnitIndex, int iCount)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnRequestUnitGeneration(iUnitIndex, iCount);
	}

	public void OnCompleteGenerateUnit(int iUnitIndex, int iCount)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnCompleteGenerateUnit(iUnitIndex, iCount);
	}

	public void OnCancelGenerateUnit(int iUnitIndex)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnCancelGenerateUnit(iUnitIndex);
	}

	public void OnLoadCompleteTownScene()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnLoadCompleteTownScene();
	}

	public void OnLoadCompleteBattleScene()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnLoadCompleteBattleScene();
	}

	public void OnLoadCompleteFriendScene()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnLoadCompleteFriendScene();
	}

	/// <summary>
	/// Clicks on the event-tutorial popup buttons, the background and the talk-box touch areas are
	/// filtered out, so steps see only other UI. The popup check runs before the step check and
	/// needs Info_PopupEventTutorial assigned.
	/// </summary>
	public void OnClickOtherButton(GameObject kObject)
	{
		if( kObject == Info_PopupEventTutorial.Btn_Ok || kObject == Info_PopupEventTutorial.Btn_Skip ) {return;}
		if( Obj_Background.gameObject == kObject ) {return;}
		if( CurrentTutorial == null) {return;}

		if( kObject == Info_Left.Obj_Touch ||
		   kObject == Info_Right.Obj_Touch ||
		   kObject == Info_Mini.Obj_Touch ||
		   kObject == Info_MiniRight.Obj_Touch)
		{
			return;
		}

		CurrentTutorial.OnClickOtherButton(kObject);
	}

	public void OnGenerationUnit(SoldierUnit kUnit)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnGenerationUnit(kUnit);
	}

	public void OnGenerationBunkerUnit(BunkerBuilding kBuilding)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnGenerationBunkerUnit(kBuilding);
	}

	public void OnDefenceBattleEnd()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnDefenceBattleEnd();
	}

	public void OnAttackBattleEnd()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnAttackBattleEnd();
	}

	/// <summary>
	/// Without a step the requested count passes through unchanged; a step may lower or raise it.
	/// </summary>
	public int GetMaxGeneratorableUnitCount(int iCount)
	{
		if( CurrentTutorial == null ) {return iCount;}

		return CurrentTutorial.GetMaxGeneratorableUnitCount(iCount);
	}

	public void OnGenerationRentUnit(SoldierUnit kUnit)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnGenerationRentUnit(kUnit);
	}

	public void OnFinishedTerrainClose()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnFinishedTerrainClose();
	}

	public void OnFinishedBattleEndEffect()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnFinishedBattleEndEffect();
	}

	public void OnChangeBuildingState(DefaultBuilding kBuilding)
	{
		if( CurrentTutorial == null) {return;}
		
		CurrentTutorial.OnChangeBuildingState(kBuilding);
	}

	public void OnBuildingUpgradeStart(DefaultBuilding kBuilding)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnBuildingUpgradeStart(kBuilding);
	}

	public void OnBuildingUpgradeFinished(DefaultBuilding kBuilding)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnBuildingUpgradeFinished(kBuilding);
	}

	public void OnSetAltarHero()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnSetAltarHero();
	}

	public void OnResetAltarHero()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnResetAltarHero();
	}

	public void OnEntityEnterDeath(EntitySystem.Entity kEntity)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnEntityEnterDeath(kEntity);
	}

	/// <summary>
	/// Without a step the position is returned as given; a step can redirect it.
	/// </summary>
	public Vector3 GetSecurityAreaPos(Vector3 kPos)
	{
		if( CurrentTutorial == null) {return kPos;}
		
		return CurrentTutorial.GetSecurityAreaPos(kPos);
	}

	public void OnSetSecurityArea(Vector3 kPos, DefaultBuilding kBuilding)
	{
		if( CurrentTutorial == null) {return;}
		
		CurrentTutorial.OnSetSecurityArea(kPos, kBuilding);
	}

	public void OnEntityDeath(EntitySystem.Entity kEntity)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnEntityDeath(kEntity);
	}

	public void OnEntityDamage(EntitySystem.Entity kAttacker, EntitySystem.Entity kEntity, float fHPRate)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnEntityDamage(kAttacker, kEntity, fHPRate);
	}

	public void OnUsedGimmickSkill(int iSkillIndex)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnUsedGimmickSkill(iSkillIndex);
	}

	public void OnUsedAttackSkill(SoldierUnit kOwner, int iSkillIndex)
	{
		if( CurrentTutorial == null) {return;}
		
		CurrentTutorial.OnUsedAttackSkill(kOwner, iSkillIndex);
	}

	public void OnStartDefenceSkillAttack(EntitySystem.Entity kAttacker)
	{
		if( CurrentTutorial == null) {return;}
		
		CurrentTutorial.OnStartDefenceSkillAttack(kAttacker);
	}

	public void OnEndDefenceSkillAttack(EntitySystem.Entity kAttacker)
	{
		if( CurrentTutorial == null) {return;}
		
		CurrentTutorial.OnEndDefenceSkillAttack(kAttacker);
	}

	public void OnUsedDefenceSkill(int iSkillIndex)
	{
		if( CurrentTutorial == null) {return;}
		
		CurrentTutorial.OnUsedDefenceSkill(iSkillIndex);
	}

	public void OnDestoryDefenceSkill(int iSkillIndex)
	{
		if( CurrentTutorial == null) {return;}
		
		CurrentTutorial.OnDestoryDefenceSkill(iSkillIndex);
	}
	
	public void OnClickSkipTutorial()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnClickSkipTutorial();
	}

	public void OnClickTownMenuButton(GameObject kObject)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnClickTownMenuButton(kObject);
	}

	public void OnChangeBattleState(NewBattleMaster.BattleState eState)
	{
		if( CurrentTutorial == null ) {return;}
		
		CurrentTutorial.OnChangeBattleState(eState);
	}

	public void OnRealStartBattle()
	{
		if( CurrentTutorial == null ) {return;}
		
		CurrentTutorial.OnRealStartBattle();
	}

	public void OnUserCtrlMove(EntitySystem.Entity kEntity)
	{
		if( CurrentTutorial == null ) {return;}
		
		CurrentTutorial.OnUserCtrlMove(kEntity);
	}

	public void OnUserCtrlAttack(EntitySystem.Entity kEntity)
	{
		if( CurrentTutorial == null ) {return;}
		
		CurrentTutorial.OnUserCtrlAttack(kEntity);
	}

	public void OnDefenceSkillFinished(EntitySystem.Entity kAttacker)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnDefenceSkillFinished(kAttacker);
	}

	public void OnCompleteHeroLevelUp(bool maxLevel)
	{
		if( CurrentTutorial == null) {return;}
		
		CurrentTutorial.OnCompleteHeroLevelUp( maxLevel );
	}

	public void OnCompleteEffect()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnCompleteEffect();
	}

	/// <summary>
	/// With no step, heroes and defence skills are allowed; with a step, it decides.
	/// </summary>
	public bool CheckHeroIndex(int index)
	{
		if( CurrentTutorial == null) {return true;}
		
		return CurrentTutorial.CheckHeroIndex(index);
	}

	public void OnSelectLobbyHero(WD_Struct.HeroInfo kInfo)
	{
		if( CurrentTutorial == null ) {return;}
		
		CurrentTutorial.OnSelectLobbyHero(kInfo);
	}

	public bool CheckUsableDefenceSkill(EntitySystem.Entity kTarget, Vector3 kPos)
	{
		if( CurrentTutorial == null ) {return true;}
		
		return CurrentTutorial.CheckUsableDefenceSkill(kTarget, kPos);
	}
	#endregion

	
	#region 마을 이색 스킬 멘트 띄우기

	/// <summary>
	/// Each comment object is checked for null before it is hidden.
	/// </summary>
	public void HideTownCommentAll()
	{
		if( Obj_TownComment1 != null ) {Obj_TownComment1.SetActive(false);}
		if( Obj_TownComment2 != null ) {Obj_TownComment2.SetActive(false);}
		if( Obj_TownComment3 != null ) {Obj_TownComment3.SetActive(false);}
		if( Obj_TownComment4 != null ) {Obj_TownComment4.SetActive(false);}
		if( Obj_TownComment5 != null ) {Obj_TownComment5.SetActive(false);}
	}

	/// <summary>
	/// Shows or hides comment 1 and always hides the rest, so false hides all five.
	/// </summary>
	public void ShowTownComment1(bool bShow)
	{
		if( Obj_TownComment1 != null ) {Obj_TownComment1.SetActive(bShow);}
		if( Obj_TownComment2 != null ) {Obj_TownComment2.SetActive(false);}
		if( Obj_TownComment3 != null ) {Obj_TownComment3.SetActive(false);}
		if( Obj_TownComment4 != null ) {Obj_TownComment4.SetActive(false);}
		if( Obj_TownComment5 != null ) {Obj_TownComment5.SetActive(false);}
	}

	public void ShowTownComment2(bool bShow)
	{
		if( Obj_TownComment1 != null ) {Obj_TownComment1.SetActive(false);}
		if( Obj_TownComment2 != null ) {Obj_TownComment2.SetActive(bShow);}
		if( Obj_TownComment3 != null ) {Obj_TownComment3.SetActive(false);}
		if( Obj_TownComment4 != null ) {Obj_TownComment4.SetActive(false);}
		if( Obj_TownComment5 != null ) {Obj_TownComment5.SetActive(false);}
	}

	public void ShowTownComment3(bool bShow)
	{
		if( Obj_TownComment1 != null ) {Obj_TownComment1.SetActive(false);}
		if( Obj_TownComment2 != null ) {Obj_TownComment2.SetActive(false);}
		if( Obj_TownComment3 != null ) {Obj_TownComment3.SetActive(bShow);}
		if( Obj_TownComment4 != null ) {Obj_TownComment4.SetActive(false);}
		if( Obj_TownComment5 != null ) {Obj_TownComment5.SetActive(false);}
	}

	public void ShowTownComment4(bool bShow)
	{
		if( Obj_TownComment1 != null ) {Obj_TownComment1.SetActive(false);}
		if( Obj_TownComment2 != null ) {Obj_TownComment2.SetActive(false);}
		if( Obj_TownComment3 != null ) {Obj_TownComment3.SetActive(false);}
		if( Obj_TownComment4 != null ) {Obj_TownComment4.SetActive(bShow);}
		if( Obj_TownComment5 != null ) {Obj_TownComment5.SetActive(false);}
	}

	public void ShowTownComment5(bool bShow)
	{
		if( Obj_TownComment1 != null ) {Obj_TownComment1.SetActive(false);}
		if( Obj_TownComment2 != null ) {Obj_TownComment2.SetActive(false);}
		if( Obj_TownComment3 != null ) {Obj_TownComment3.SetActive(false);}
		if( Obj_TownComment4 != null ) {Obj_TownComment4.SetActive(false);}
		if( Obj_TownComment5 != null ) {Obj_TownComment5.SetActive(bShow);}
	}

	#endregion

	/// <summary>
	/// The panel is optional; a missing reference is skipped.
	/// </summary>
	public void ShowNickPanel(bool bFlag)
	{
		if( Obj_MakeNick != null ) {Obj_MakeNick.SetActive(bFlag);}
	}

	/// <summary>
	/// Event tutorial waiting behind the popup; Max means none. OnClickRealSkip reads it and resets
	/// it.
	/// </summary>
	private EventTutorialType mReserveEventTutorial = EventTutorialType.Max;

	/// <summary>
	/// For hero grade-up, evolve, gem equip and defence PvP, it records the reservation and fills
	/// the popup with fixed strings from the ETC table. Any other type, including
	/// GetRewardAttendent, does nothing and keeps the previous reservation.
	/// </summary>
	public void DoRequestEventTutorial(EventTutorialType eType)
	{
		if( eType == EventTutorialType.HeroGradeUp )
		{
			mReserveEventTutorial = eType;
			Info_PopupEventTutorial.Label_Title.text = TableManager.GetETCString(350002417, eRegionCode.NONE);
			Info_PopupEventTutorial.Label_Contents.text = TableManager.GetETCString(350002419, eRegionCode.NONE);	
			Popup_EventTutorial.SetActive(true);
		}
		else if( eType == EventTutorialType.HeroEvolve )
		{
			mReserveEventTutorial = eType;
			Info_PopupEventTutorial.Label_Title.text = TableManager.GetETCString(350002420, eRegionCode.NONE);
			Info_PopupEventTutorial.Label_Contents.text = TableManager.GetETCString(350002422, eRegionCode.NONE);
			Popup_EventTutorial.SetActive(true);
		}
		else if( eType == EventTutorialType.HeroEquipGem )
		{
			mReserveEventTutorial = eType;
			Info_PopupEventTutorial.Label_Title.text = TableManager.GetETCString(350001068, eRegionCode.NONE);
			Info_PopupEventTutorial.Label_Contents.text = TableManager.GetETCString(350001713, eRegionCode.NONE);
			Popup_EventTutorial.SetActive(true);
		}
		else if( eType == EventTutorialType.DefencePvPBattle )
		{
			mReserveEventTutorial = eType;
			Info_PopupEventTutorial.Label_Title.text = TableManager.GetETCString(350002553, eRegionCode.NONE);
			Info_PopupEventTutorial.Label_Contents.text = TableManager.GetETCString(350002551, eRegionCode.NONE);
			Popup_EventTutorial.SetActive(true);
		}
	}

	public bool IsEnableToDefenceTowerControl()
	{
		if( CurrentTutorial == null) {return true;}

		return CurrentTutorial.IsEnableToDefenceTowerControl();
	}

	public void OnOpenTeamPosMyHeroList()
	{
		if( CurrentTutorial == null) {return;}
		
		CurrentTutorial.OnOpenTeamPosMyHeroList();
	}

	public void ShowDragonSystemMessage(bool bShow)
	{
		if( Obj_Dragon != null ) {Obj_Dragon.SetActive(bShow);}
	}

	public void OnCreatedNick()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnCreatedNick();
	}

	public void OnHeroEquipGem(long HeroDBKey, byte SlotIndex, int ItemIndex)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnHeroEquipGem(HeroDBKey, SlotIndex, ItemIndex);
	}

	public void OnUpdateDestroyRate(float fRate)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnUpdateDestroyRate(fRate);
	}

	public void OnDisconnectedNetwork()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnDisconnectedNetwork();
	}

	/// <summary>
	/// After fTime seconds the element id goes to whichever step is active then. A step that ended
	/// meanwhile gets nothing, but a newer step started meanwhile receives it.
	/// </summary>
	public void OnDelayedCall(int iElement, float fTime)
	{
		StartCoroutine(_OnDelayedCall(iElement, fTime));
	}

	IEnumerator _OnDelayedCall(int iElement, float fTime)
	{
		yield return new WaitForSeconds(fTime);

		if( CurrentTutorial != null )
		{
			CurrentTutorial.OnFinishedDelayCall(iElement);
		}
	}

	public void OnCloseCityhallLevelUpWindow()
	{
		if( CurrentTutorial == null ) {return;}
		
		CurrentTutorial.OnCloseCityhallLevelUpWindow();
	}

	public void OnUpdateDragonShipUnitCount(byte byDragonNumber, int iUnitIndex, byte byUnitCount)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnUpdateDragonShipUnitCount(byDragonNumber, iUnitIndex, byUnitCount);
	}

	public void OnGainCrystalEnergy(float fAmount)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnGainCrystalEnergy(fAmount);
	}

	public void OnSelectSoldierForGenerate(int iUnitIndex)
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnSelectSoldierForGenerate(iUnitIndex);
	}

	public void OnEndMiniGame1()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnEndMiniGame1();
	}

	public void OnCloseMiniGame1Window()
	{
		if( CurrentTutorial == null) {return;}

		CurrentTutorial.OnCloseMiniGame1Window();
	}


	/// <summary>
	/// Empty input fails at once. The pattern is anchored only at the end, so a name passes when it
	/// ends in 1 to 12 ASCII letters or digits: "abc!" fails, while "!abc" and a 20-letter name
	/// pass.
	/// </summary>
	public bool CheckNickNameMake(string WantNickName)
	{
		if( WantNickName.Length <= 0 ) { return false; }

		Regex kRegExEng = new Regex(@"[a-zA-Z]");   //영어확인
		Regex kRegExNum = new Regex(@"[0-9]");      //숫자확인

		//결과값 리턴
		bool bResult = Regex.IsMatch(WantNickName, @"[0-9a-zA-Z]{1,12}$"); //숫자,영어만 맞음
		if( !bResult )
		{
			return false;
		}

		return true;
	}

	#region 이 튜토리얼 교육신청 팝업 내부 버튼 처리 메소드.
	/// <summary>
	/// Sends the typed name for creation unless a request is in flight, the label is empty or the
	/// local bad-name test fails, which shows an auth-table error for a fixed code. The ACK stores
	/// the name, refreshes the town, opens chat and forwards OnCreatedNick to the step.
	/// m_PlayerPrefs_NewUserReward is set to 1 before sending and set back to 0 only on ACK.
	/// </summary>
	void OnClickMakeNick(GameObject kObject)
	{
		if( IsServerRequest )
			return;

		if( Label_MakeNick.text.Length <= 0 ) { return; }
		if( TableManager.IsTestMakeBadNickName(Label_MakeNick.text) )
		{
			Label_ErrorForMakeNick.text = TableManager.GetErrorMessage(19, "WD_ProtocolAuth", GlobalData.Instance.mRegionCode);
			return;
		}

		AsyncSocketBase.Send_Process kSenderNick = null;
		AsyncSocketBase.Recv_Process kReceiverNick = null;
		AsyncSocketBase.Error_Process kErrorNick = null;
		
		kSenderNick = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			// The in-flight flag is raised inside the send delegate rather than before
			// AsyncProcess is called.
			IsServerRequest = true;
			
			WD_ProtocolAuth.CGS_CREATE_USERNICK_REQ kSend = WD_ProtocolAuth.CGS_CREATE_USERNICK_REQ.CreateInstance();
			
			kSend.m_szCreateNick = Label_MakeNick.text;
			
			GlobalData.Instance.m_PlayerPrefs_NewUserReward = 1;
			
			AsyncSocket.Instance.Send(kSend, recv_proc);
		};
		kReceiverNick = delegate(object protocol)
		{
			ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
			
			if(kProtocol.repository_id() == "WD_ProtocolAuth.GSC_CREATE_USERNICK_ACK")
			{
				var kRecv = kProtocol as WD_ProtocolAuth.GSC_CREATE_USERNICK_ACK;
				IsServerRequest = false;
				
				UserDataManager.Instance.MyBaseInfo.m_szUserNick = Label_MakeNick.text;
				
				//닉네임 셋팅
				GameData.Instance.IsCreatedNickName = true;
				TownMaster.Instance.ReflashGoldAndManaStone();

				if( ChatController.Instance != null ) { ChatController.Instance.OpenChatSystem(); }
				
				GlobalData.Instance.m_PlayerPrefs_NewUserReward = 0;

				OnCreatedNick();
			}
			
			if(kProtocol.repository_id() == "WD_ProtocolAuth.GSC_CREATE_USERNICK_NAK")
			{
				var kRecv = kProtocol as WD_ProtocolAuth.GSC_CREATE_USERNICK_NAK;
				IsServerRequest = false;
				Label_ErrorForMakeNick.text = TableManager.GetErrorMessage(kRecv.m_wErrorCode, "WD_ProtocolAuth", GlobalData.Instance.mRegionCode);
			}
			
		};
		kErrorNick = delegate(Exception error)
		{
			IsServerRequest = false;
		};

		AsyncSocket.Instance.AsyncProcess(kSenderNick, kReceiverNick, kErrorNick);
	}

	/// <summary>
	/// Opens a confirmation window; only its OK button reaches OnClickRealSkip.
	/// </summary>
	public void OnClickSkipEventTutorial(GameObject kObject)
	{
		CommonPopupView.Instance.onOKMethod = OnClickRealSkip;
		CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350002554, eRegionCode.NONE), TableManager.GetETCString(350002555, eRegionCode.NONE), true);
	}

	/// <summary>
	/// Closes the popup and ends the reserved event tutorial by its enum value, for example
	/// HeroEvolve as 102, then clears the reservation so a second confirm sends nothing.
	/// </summary>
	void OnClickRealSkip()
	{
		Popup_EventTutorial.SetActive(false);

		if( mReserveEventTutorial != EventTutorialType.Max )
		{
			ReqEndEventTutorial((int)mReserveEventTutorial);
			mReserveEventTutorial = EventTutorialType.Max;
		}
	}
	
	/// <summary>
	/// Both calls use the method name, so stopping works and repeated calls restart the timer;
	/// IsClick is cleared 1 second after the last call.
	/// </summary>
	public void ClickActionDelay()
	{
		StopCoroutine("OnClickDelay");
		StartCoroutine("OnClickDelay");
	}
	
	IEnumerator OnClickDelay()
	{
		yield return new WaitForSeconds(1.0f);
		IsClick = false;
	}
	#endregion

	public void ReqEndEventTutorial(int iTutorialNum)
	{	

	}
	#endregion
}
