/*
 * Runs the end-of-battle result screen for stage (PvE), defence stage, PvP and guild war battles
 * as a single scene object. A SettingResultFor call stores the server's result record, the content
 * type and the attacker flag; ShowResult then credits add-reward items and heroes to local user
 * data and raises a flag that Update polls. Once the in-battle hero death effect has finished,
 * _ShowResult hides the battle UI, decides the win and star count, saves statistics and starts a
 * chain of delayed Invoke callbacks: win/lose effect, stars, reward panel, add reward, and finally
 * OnFinishResult with the exit buttons. A 30-second real-time countdown then lets Update press the
 * exit on its own. Skip methods jump the panels to their end state, the navigation buttons share
 * one double-tap guard, and HideResult returns every flag and widget to the idle state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GameCore;

public class NewBattleUI_Result : MonoBehaviour
{
	private const	int		MAX_MISSION 					= 3;
	private const	int		MAX_PLUNDER_ITEM				= 8;
	/// <summary>
	/// Number of hero slots ShowHeroDeathInfo fills, one for each of ResultHero1 to ResultHero3.
	/// </summary>
	private const	int		MAX_HERO 						= 3;	
	/// <summary>
	/// Seconds of real time, counted from mFinishedTime, before Update presses OnClickTouchToNext
	/// itself while the add-reward prompt is waiting.
	/// </summary>
	private const	float	AUTO_GOTOADDITIONALREWARD_TIME 	= 30.0f;
	/// <summary>
	/// Seconds of real time after the exit buttons appear before Update calls OnClickGoToTown on
	/// its own; UpdateTimerText counts the label down from this value.
	/// </summary>
	private const	float	AUTO_GOTOTOWN_TIME 				= 30.0f;
	/// <summary>
	/// Fade length for every TweenAlpha built by MakeTweens and MakeTweensPvEResult, and also the
	/// delay OnClickTouchToNext waits before swapping panels, so the swap lands when the reverse
	/// fade has finished.
	/// </summary>
	private const	float	TWEEN_ALPHA_TIME				= 0.8f;
	private const	float	TEMP_GOTOTOWN_GUILDWAR			= 3.0f;

	#region Variables.
	/// <summary>
	/// Cached singleton. Awake sets it for the first copy and destroys any later copy, and the
	/// Instance getter fills it lazily when no copy is present in the scene.
	/// </summary>
	static private NewBattleUI_Result _Instance;
	
	
	/// <summary>
	/// When ticked in the inspector, Start calls TestResult so the screen can be opened without a
	/// real battle.
	/// </summary>
	public 			bool		TestWhenStart;
	public 			GameObject	Obj_BG;
	public 			GameObject	Obj_TouchToNext;
	public 			GameObject	Obj_PvPResultSkip;
	public 			GameObject	Obj_PvEResultSkip;
	public 			GameObject	Obj_DefencePvEResultSkip;

	public			GameObject	Obj_Heroes;
	
	/// <summary>
	/// Countdown labels rewritten every frame by UpdateTimerTextAddReward and UpdateTimerText while
	/// their countdown runs; HideResult switches both off.
	/// </summary>
	public 			UILabel		Label_TimerGoToAddReward;
	public 			UILabel		Label_TimerGoToTown;
	public 			NewBattle_ResultHero	ResultHero1;
	public 			NewBattle_ResultHero	ResultHero2;
	public 			NewBattle_ResultHero	ResultHero3;

	public 			GameObject	Obj_EffWin;
	public 			GameObject	Obj_EffLose;
	public 			GameObject	Obj_StarEffect;
	public 			GameObject	Obj_Star1;
	public 			GameObject	Obj_Star2;
	public 			GameObject	Obj_Star3;
	public 			GameObject	Prefab_StarEffect;
	
	public 			GameObject	Obj_PvEResult;
	public 			UILabel		Label_PvEGold;
	public 			GameObject	Obj_PvEGold_White;
	public 			UILabel		Label_PvEGold_White;
	public 			UILabel		Label_PvEMana;
	public 			GameObject	Obj_PvEMana_White;
	public 			UILabel		Label_PvEMana_White;
	public 			UILabel		Label_PvESoul;
	public 			GameObject	Obj_PvESoul_White;
	public 			UILabel		Label_PvESoul_White;
	public 			UILabel		Label_PvEBasicGold;
	public 			UILabel		Label_PvEBasicMana;
	public 			UILabel		Label_PvEBasicSoul;
	public 			UILabel		Label_PvEFirstClearGold;
	public 			UILabel		Label_PvEFirstClearMana;
	public 			UILabel		Label_PvEFirstClearSoul;
	public 			UILabel		Label_PvEMinigamePoint;
	public 			GameObject	Obj_PvEAddResource;
	public 			UISprite	Spr_PvEAddResourceImage;
	public 			UILabel		Label_PvEAddResourceCount;
	public 			GameObject	Obj_PvEAddHero;
	public 			UISprite	Spr_PvEAddHeroImage;
	public 			UILabel		Label_PvEAddHeroName;
	public 			UILabel		Label_PvEAddHeroClass;
	public 			GameObject	Obj_PvEAddItem;
	public 			UISprite	Spr_PvEAddItemImage;
	public 			UILabel		Label_PvEAddItemName;
	public 			GameObject	Obj_PvEAddNoBonus;
	
	public 			GameObject	Obj_DefencePvEResult;
	public 			GameObject	Obj_DefencePvEPoint;
	public 			GameObject	Obj_DefencePvEReward;
	public 			UILabel		Label_DefencePvEDestroyRate;
	public 			GameObject	Obj_DefencePvE_DR_White;
	public 			UILabel		Label_DefencePvE_DR_White;
	public 			UILabel		Label_DefencePvEPlayTime;
	public 			GameObject	Obj_DefencePvE_PT_White;
	public 			UILabel		Label_DefencePvE_PT_White;
	/// <summary>
	/// Set from NetBattleData.BattlePlayingTime in _ShowResult and formatted with
	/// Utility.SecondTimeToString on the defence stage panel.
	/// </summary>
	public 			float		fDefencePvEPlayTime;
	public 			UILabel		Label_DefencePvEMinigamePointWin;
	public			UILabel		Label_DefencePvEMinigamePointLose;
	public 			GameObject	Obj_WinObject;
	public 			GameObject	Obj_LoseObject;
	public 			GameObject	Obj_ItemReward;
	public 			UISprite	Spr_RewardItemImage;
	public 			UILabel		Label_ItemName;
	
	public 			GameObject	Obj_PvPResult;
	public 			UILabel		Label_PlunderItemCount;
	public 			GameObject	Obj_BonusView;
	public 			GameObject	Obj_MissionView;
	public 			UILabel		Label_PvPBP;
	public			GameObject	Obj_PvPBP_White;
	public 			UILabel		Label_PvPBP_White;
	public 			UILabel		Label_PvPGold;
	public 			GameObject	Obj_PvPGold_White;
	public 			UILabel		Label_PvPGold_White;
	public 			UILabel		Label_PvPMana;
	public 			GameObject	Obj_PvPMana_White;
	public 			UILabel		Label_PvPMana_White;
	public 			UILabel		Label_PvPSoul;
	public 			GameObject	Obj_PvPSoul_White;
	public 			UILabel		Label_PvPSoul_White;
	public 			UILabel		Label_PvPPlunderGold;
	public 			UILabel		Label_PvPPlunderMana;
	public 			UILabel		Label_PvPPlunderSoul;
	public 			UILabel		Label_PvPDestroyGold;
	public 			UILabel		Label_PvPDestroyMana;
	public 			UILabel		Label_PvPDestroySoul;
	public 			UILabel		Label_PvPMinigameCoin;
	public 			GameObject	Obj_PvPAddResource;
	public 			UISprite	Spr_PvPAddResourceImage;
	public 			UILabel		Label_PvPAddResourceCount;
	public 			GameObject	Obj_PvPAddHero;
	public 			UISprite	Spr_PvPAddHeroImage;
	public 			UILabel		Label_PvPAddHeroName;
	public 			UILabel		Label_PvPAddHeroClass;
	public 			GameObject	Obj_PvPAddItem;
	public 			UISprite	Spr_PvPAddItemImage;
	public 			UILabel		Label_PvPAddItemName;

	/// <summary>
	/// Elapsed game time captured when a PvP result is set for the defending side; shown on the
	/// defender panel next to the destroy rate.
	/// </summary>
	public 			float		fDefenderPvPPlayTime;
	public 			UILabel		Label_DefenderPvPPlayTime;
	public 			UILabel		Label_DefenderPvPDestroyRate;
	public 			UILabel		Label_DefenderPvPMinigameCount;
	public 			GameObject	Obj_DefencePvPCrystal;
	public 			UISprite	Spr_DefenderPvPRewardImage;
	public 			UILabel		Label_DefenderPvPCrystalCount;

	public			GameObject	Obj_GuildWarResult;
	public			UILabel		Label_GuildWarGPInfo;
	public			UILabel		Label_GuildWarTotalHonorPoint;
	public			UILabel		Label_GuildWarTotalGold;
	public			UILabel		Label_GuildWarTotalMana;
	public			UILabel		Label_GuildWarTotalSoul;
	public 			UILabel		Label_GuildWarBasicHonorPoint;
	public 			UILabel		Label_GuildWarBasicGold;
	public 			UILabel		Label_GuildWarBasicMana;
	public 			UILabel		Label_GuildWarBasicSoul;
	public 			UILabel		Label_GuildWarDestroyHonorPoint;
	public 			UILabel		Label_GuildWarDestroyGold;
	public 			UILabel		Label_GuildWarDestroyMana;
	public 			UILabel		Label_GuildWarDestroySoul;

	/// <summary>
	/// Guild war values kept by SettingResultForGuildWar until StartShowGuildWarReward formats them
	/// one second after _ShowResult. Neither hide method clears them; each new guild war result
	/// overwrites them.
	/// </summary>
	private			WD_Struct.UserPointInfo		GuildWar_RewardInfo;
	private			WD_Struct.RecoveryHeroList 	GuildWar_RecoveryHeroList;
	private 		float						GuildWar_MyDestroyRate;
	private 		float						GuildWar_StageDestroyRate;
	private 		long						GuildWar_AddHonorPoint;
	private			int							GuildWar_GuildTotalPoint;
	private			int							GuildWar_GuildMyPoint;
	private			string						GuildWar_RankString;

	public 			Animator	PvEResultAni;
	/// <summary>
	/// Two controllers for the one PvPResultAni animator; StartShowPvPRewardEffect assigns the
	/// attacker or defender controller before enabling the animator, so both sides share one panel.
	/// </summary>
	public 			RuntimeAnimatorController	PvPAttackerController;
	public 			RuntimeAnimatorController	PvPDefenderController;
	public 			Animator	PvPResultAni;
	public 			Animator	DefencePvEResultAni;
	
	public 			GameObject	Obj_ResultEnd;
	public 			GameObject	Btn_GoToTown;
	public 			GameObject	Btn_VisitEnemy;
	public 			GameObject	Btn_ShareFB;
	public 			GameObject	Btn_GoToWorldmap;
	public 			GameObject	Btn_PlayAgain;
	public 			GameObject	Btn_TestAgain;
	public 			GameObject	Btn_GetNormalReward;
	public 			GameObject	Btn_GetNormalRewardDefence;
	public 			GameObject	Btn_PlayAgainDefence;
	public 			GameObject	Btn_GoToStageDefence;
	public 			GameObject	Btn_GoToGuildWar;
	/// <summary>
	/// Opened by OnClickPlayAgain when stage keys run short, and closed by TweenPlayWithActive
	/// whenever a tracked panel fades in.
	/// </summary>
	public 			StageKeyBuyView	_StageKeyBuyView;

	public 			BattleResultBonusView	View_ResultBonus;
	public 			GameObject	Obj_TutorialReward;
	public 			UILabel		Label_TutorialRewardText;
	public 			GameObject	Obj_Indicator;
	

	/// <summary>
	/// Panels that MakeTweens gives a fade-in TweenAlpha. TweenPlayWithActive replays the fade only
	/// for objects that appear in this list; other objects are only switched on.
	/// </summary>
	public 			List<GameObject>	kTweenParents = new List<GameObject>();

	public 			List<GameObject>	kTweenParentsPvEResult = new List<GameObject>();
	/// <summary>
	/// Read by position in PvEEffectSkip: each index gets a fixed active state or scale, so the
	/// order in the inspector must match the index checks there. Missing (null) entries are
	/// skipped.
	/// </summary>
	public 			List<GameObject>	kPvEResultSkipObject = new List<GameObject>();
	public 			float				PvEResourceSmoothlyTime = 0.3f;

	/// <summary>
	/// Read by position in PvPEffectSkip for the attacker panel and the defender panel
	/// respectively; the inspector order must match the index checks there.
	/// </summary>
	public 			List<GameObject>	kPvPResultSkipObject = new List<GameObject>();
	public 			List<GameObject>	kPvPDefenderResultSkipObject = new List<GameObject>();
	public 			float				PvPResourceSmoothlyTime = 0.3f;

	/// <summary>
	/// Read by position in DefencePvEEffectSkip, indices 0 to 10; order must match that method.
	/// </summary>
	public 			List<GameObject>	kDefencePvEResultSkipObject = new List<GameObject>();

	/// <summary>
	/// Anchors whose camera is pointed at the battle UI camera when the Instance getter builds the
	/// panel from the prefab.
	/// </summary>
	public 			List<UIAnchor>		kAnchors = new List<UIAnchor>();




	public enum DefencePvEResultState : int {

		ResourceReward = 0,
		FirstReward,
		AddReward,
	};

	/// <summary>
	/// Server result records. Only the one that matches mContentsType and mIsAttacker is filled for
	/// a given result (the tutorial reuses the PvP attacker record), and HideResult sets all four
	/// back to null.
	/// </summary>
	WD_Struct.PVPAttackerResultInfo mBattleEndDataPvPAttavker;
	WD_Struct.PVPDefenderResultInfo mBattleEndDataPvPDefender;
	WD_Struct.StageResultInfo mBattleEndDataStageResult;
	WD_Struct.DefenceStageResultInfo mBattleEndDataDSResultInfo;

	/// <summary>
	/// True from _ShowResult until HideResult or HideResultForGetNext, so other classes can tell
	/// that the result sequence has begun.
	/// </summary>
	[HideInInspector][NonSerialized]
	public bool IsBattleEnded = false;
	
	/// <summary>
	/// Side the local player fought on. It picks the PvP record, the win rule in _ShowResult,
	/// whether stars are shown, and which skip list and controller the PvP panel uses.
	/// </summary>
	bool mIsAttacker = true;
	/// <summary>
	/// Decided in _ShowResult from the destroy rate for PvP and PvE, taken from the server flag in
	/// SettingResultForDefencePvE, and left false for guild war.
	/// </summary>
	bool mIsWin = false;
	bool mPvEFirstClear = false;
	bool mIsTutorial = false;
	/// <summary>
	/// Set by ShowResult and polled in Update; the visible sequence waits until the in-battle hero
	/// death effect has nothing left to play, then this is cleared so _ShowResult runs once.
	/// </summary>
	bool mCheckShowResult = false;
	
	/// <summary>
	/// Selects which panel, win rule, reward chain and exit buttons a result uses; HideResult
	/// resets it to PvP.
	/// </summary>
	enum ResultContentsType : int {
		
		PvE = 0, 
		DefencePvE, 
		PvP,
		GuildWar,
	};
	
	ResultContentsType mContentsType = ResultContentsType.PvP;

	/// <summary>
	/// Stars earned (1 to 3) and the star the effect chain has reached; OnFinishedStarEffect1 and
	/// OnFinishedStarEffect2 compare the two to decide whether another star follows.
	/// </summary>
	byte mStarCount = 1;
	byte mCurStar = 1;
	/// <summary>
	/// Real-time second at which the current countdown began. Zero means no countdown, which is
	/// what keeps Update's auto-exit idle during tutorials and between results.
	/// </summary>
	float mFinishedTime = 0;

	/// <summary>
	/// Defence stage index captured by SettingResultForDefencePvE and read later by
	/// StartShowDefencePvEPoint, so a change in NetBattleData afterwards does not affect it.
	/// </summary>
	int mDefenceStageIndex = 0;

	/// <summary>
	/// Allows one Facebook post per result; HideResult clears it.
	/// </summary>
	bool mDidClickShareFB = false;

	/// <summary>
	/// Guard shared by every navigation button and the auto-exit. It is set before a request,
	/// cleared again on each early return, NAK or error so the player can retry, and reset by both
	/// hide methods.
	/// </summary>
	[HideInInspector][NonSerialized]
	public bool mDidClickEndButton = false;

	//다음 라운드 이동 버튼 클릭 시.
	bool mDidClickTouchToNext = false;
	
	/// <summary>
	/// When true, SaveResultInfo skips the server and statistics updates and OnFinishResult shows
	/// the test-again button; both hide methods clear it.
	/// </summary>
	bool mIsTest = false;
	
	/// <summary>
	/// Heroes placed for the battle and unique keys of heroes that died, filled during the battle
	/// by SettingPlacementHero and AddDeathHeroInfo and read by ShowHeroDeathInfo; both hide
	/// methods empty them.
	/// </summary>
	WD_Struct.HeroPlacementList mPlacedHeroList = new WD_Struct.HeroPlacementList();
	List<long> mDeathHeroList = new List<long>();

	public AudioClip Clip_Insignia;
	public AudioClip Clip_RewardBox;
	public AudioClip Clip_RewardHero;

	/// <summary>
	/// Star effect instances; _ShowResult destroys the previous ones and instantiates fresh copies
	/// under Obj_Star1 to Obj_Star3 for every result.
	/// </summary>
	GameObject Inst_Star1;
	GameObject Inst_Star2;
	GameObject Inst_Star3;
	
	/// <summary>
	/// Toggled by OnFinishBonusEffect and read by OnFinishResult to choose between the defence
	/// normal-reward button and the usual exit buttons; neither hide method resets it.
	/// </summary>
	bool bDefencePvEFirstClear = false;
	
	/// <summary>
	/// Soul reward widgets that Awake hides on every build type other than Thailand.
	/// </summary>
	public List<GameObject> List_SoulResult = new List<GameObject>();
	#endregion
	
	#region Implementation.
	/// <summary>
	/// Returns the scene copy when one exists. Otherwise it instantiates the result prefab under
	/// the battle UI camera, points its anchors and background stretch at that camera, and hides it
	/// with all state reset, so callers get a ready, hidden panel.
	/// </summary>
	public static NewBattleUI_Result Instance {
		
		get {
			
			if ( _Instance == null ) {
				
				_Instance = FindObjectOfType(typeof( NewBattleUI_Result )) as NewBattleUI_Result;
				
				if ( _Instance == null ) {
					
					GameObject obj = Instantiate(BundleResources.Load( "Prefab/Panel/NewBattleResult") ) as GameObject;
					obj.name = "11.NewBattleResult";
					obj.transform.parent = NewBattleMaster.Instance.kUICamera.transform;
					obj.transform.localPosition = new Vector3( 0.0f, 0.0f, -5.0f );
					obj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
					_Instance = obj.GetComponent<NewBattleUI_Result> ();

					for ( int i = 0; i < _Instance.kAnchors.Count; ++i ) {
						_Instance.kAnchors[i].uiCamera = NewBattleMaster.Instance.kUICamera;
					}
					
					_Instance.Obj_BG.GetComponent<UIStretch>().uiCamera = NewBattleMaster.Instance.kUICamera;
					
					// HideResult(true) both deactivates the new object and resets every flag and
					// widget, so the first ShowResult starts from a clean state.
					_Instance.HideResult(true);
				}
			}
			
			return _Instance;
		}
	}

	/// <summary>
	/// Loads the tables before any result code reads TableManager strings and rows, and turns on
	/// UICamera updates for the result buttons.
	/// </summary>
	void Awake() {

		UICamera.doUpdate = true;
		TableManager.LoadTable();
		
		// The first copy becomes the singleton and builds its fade tweens; a later copy destroys
		// its own GameObject, so only one result screen exists at a time.
		if ( _Instance == null ) {
			_Instance = this;
			MakeTweens();
			
			if ( GlobalData.Instance.mBuildType != BuildType.Thailand ) {
				for ( int i = 0; i < List_SoulResult.Count; ++i ) {
					List_SoulResult[i].SetActive( false );
				}
			}
			
			// Starts hidden with state reset; only ShowResult activates the object again.
			HideResult(true);
		}
		else {
			Destroy( gameObject );
		}
	}
	
	/// <summary>
	/// Gets a TweenAlpha on each listed panel through UITweener.Begin and sets it to fade from 0 to
	/// 1 over TWEEN_ALPHA_TIME. ResetWhenEnabled restarts the fade whenever the panel is switched
	/// on, and null list entries are skipped.
	/// </summary>
	void MakeTweens() {
		for ( int i = 0; i < kTweenParents.Count; ++i ) {
			if ( kTweenParents[i] == null ) {
				continue;
			}
			
			TweenAlpha alpha = UITweener.Begin<TweenAlpha>(kTweenParents[i], 1.0f );
			alpha.ResetWhenEnabled = true;
			alpha.from = 0.0f;
			alpha.to = 1.0f;
			alpha.duration = TWEEN_ALPHA_TIME;
		}
	}

	/// <summary>
	/// Switches the object on first, so untracked objects still appear. Only objects in
	/// kTweenParents get their fade reset and replayed from alpha 0, and only for those is the
	/// stage key purchase view closed.
	/// </summary>
	void TweenPlayWithActive( GameObject kObject ) {
		
		kObject.SetActive( true );
		
		if ( kTweenParents.Contains( kObject ) == false ) { 
			return;
		}
		
		TweenAlpha tween = kObject.GetComponent<TweenAlpha>();
		if ( tween != null ) {
			tween.Reset();
			tween.Play( true );
		}
		
		_StageKeyBuyView.Close();
	}
	/// <summary>
	/// Same fade set-up as MakeTweens, applied to kTweenParentsPvEResult instead.
	/// </summary>
	void MakeTweensPvEResult() {
		for ( int i = 0; i < kTweenParentsPvEResult.Count; ++i ) {
			if ( kTweenParentsPvEResult[i] == null ) {
				continue;
			}

			TweenAlpha alpha = UITweener.Begin<TweenAlpha>(kTweenParentsPvEResult[i], 1.0f );
			alpha.ResetWhenEnabled = true;
			alpha.from = 0.0f;
			alpha.to = 1.0f;
			alpha.duration = TWEEN_ALPHA_TIME;
		}
	}
	
	/// <summary>
	/// Same as TweenPlayWithActive but checks membership in kTweenParentsPvEResult.
	/// </summary>
	void TweenPlayWithActivePvEResult( GameObject kObject ) {
		
		kObject.SetActive( true );
		
		if ( kTweenParentsPvEResult.Contains( kObject ) == false ) { 

			return;
		}

		TweenAlpha tween = kObject.GetComponent<TweenAlpha>();
		if ( tween != null ) {
			tween.Reset();
			tween.Play( true );
		}
		
		_StageKeyBuyView.Close();
	}

	public void TestResult(bool bTutorial = false, bool bShow = false, bool bPlaceInfo = true)
	{

	}

	void Start() {
		
		if ( TestWhenStart == true ) {
			
			TestResult(true, true, true);
		}
	}

	/// <summary>
	/// Two jobs each frame: start the visible result once the death effect finishes, and run the
	/// auto-exit countdown while mFinishedTime is positive. Time.realtimeSinceStartup is used, so
	/// the countdown ignores Time.timeScale.
	/// </summary>
	void Update() {
		
		if ( mCheckShowResult == true ) {
			// Waits here, possibly many frames, so the result does not cover hero death effects
			// still playing. The back button is locked until OnFinishedRewardEffect or
			// ShowDefencePvETouchToNext unlocks it at the end of the reward chain.
			if ( NewBattleUI_InBattle.Instance.Ctrl_HeroDeathEffect.IsRemain() == false ) {
				GlobalData.Instance.BackButtonLock = true;
				
				_ShowResult();
				mCheckShowResult = false;
			}
		}
		
		// Example: a countdown started at 100.0 s; at 130.1 s the elapsed 30.1 exceeds
		// AUTO_GOTOTOWN_TIME and OnClickGoToTown runs. Defence stage and guild war results only
		// ever count down to town.
		if ( mFinishedTime > 0 ) {

			if ( mContentsType == ResultContentsType.DefencePvE ) {
				UpdateTimerText( false );
				if ( (Time.realtimeSinceStartup - mFinishedTime) > AUTO_GOTOTOWN_TIME ) {
					Label_TimerGoToTown.gameObject.SetActive( false );
					// Zeroing mFinishedTime after the call stops this block from calling
					// OnClickGoToTown again on the next frame.
					OnClickGoToTown();
					mFinishedTime = 0;
				}
			}
			else if ( mContentsType == ResultContentsType.GuildWar ) {
				UpdateTimerText( false );
				if ( (Time.realtimeSinceStartup - mFinishedTime) > AUTO_GOTOTOWN_TIME ) {
					Label_TimerGoToTown.gameObject.SetActive( false );
					OnClickGoToTown();
					mFinishedTime = 0;
				}
			}
			else {
				// For other content types the countdown first targets the add-reward step
				// (OnClickTouchToNext) and, once that step is taken, the return to town.
				if ( IsExistAddReward() == true ) {
					
					if ( mDidClickTouchToNext == false ) {
						UpdateTimerTextAddReward( false );

						if ( (Time.realtimeSinceStartup - mFinishedTime) > AUTO_GOTOADDITIONALREWARD_TIME ) {
							Label_TimerGoToAddReward.gameObject.SetActive( false );
							OnClickTouchToNext();
							// Restarting from now rather than zero gives a fresh 30-second town
							// countdown in the same block on later frames, because
							// OnClickTouchToNext has set mDidClickTouchToNext.
							mFinishedTime = Time.realtimeSinceStartup;
						}
					}
					else {
						UpdateTimerText( false );
						
						if ( (Time.realtimeSinceStartup - mFinishedTime) > AUTO_GOTOTOWN_TIME ) {
							Label_TimerGoToTown.gameObject.SetActive( false );
							OnClickGoToTown();
							mFinishedTime = 0;
						}
					}
				}
				else {

					UpdateTimerText( false );

					if ( (Time.realtimeSinceStartup - mFinishedTime) > AUTO_GOTOTOWN_TIME ) {
						Label_TimerGoToTown.gameObject.SetActive( false );
						OnClickGoToTown();
						mFinishedTime = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// With bInit the countdown clock starts, unless a tutorial is running, and the label is shown;
	/// every call then writes the whole seconds left, rounded up. Example: started at 200.0, now
	/// 212.4 → 17.6 left → (int)17 + 1 = 18. After time runs out fRemain is clamped to 0 and the
	/// label shows 1.
	/// </summary>
	void UpdateTimerTextAddReward( bool bInit ) {
		
		if ( bInit == true && mIsTutorial == false && GlobalData.Instance.IsTutorialPlaying == false ) {
			mFinishedTime = Time.realtimeSinceStartup;
			Label_TimerGoToAddReward.gameObject.SetActive( true );
		}

		float fRemain = AUTO_GOTOADDITIONALREWARD_TIME;

		fRemain -= Time.realtimeSinceStartup - mFinishedTime;
		if ( fRemain < 0 ) {
			fRemain = 0;
		}
		
		int iSec = (int)(fRemain) + 1;
		
		// The localized template's %1 token is replaced with the seconds count.
		string szTime = TableManager.GetETCString( 350002525 );
		szTime = szTime.Replace("%1", iSec.ToString());
		
		Label_TimerGoToAddReward.text = szTime;
	}
	
	/// <summary>
	/// Same countdown as UpdateTimerTextAddReward, aimed at the town exit. In a tutorial
	/// mFinishedTime stays 0, so the label stays hidden and Update never exits on its own.
	/// </summary>
	void UpdateTimerText( bool bInit ) {
		
		if ( bInit == true && mIsTutorial == false && GlobalData.Instance.IsTutorialPlaying == false ) {
			mFinishedTime = Time.realtimeSinceStartup;
			Label_TimerGoToTown.gameObject.SetActive( true );
		}
		
		float fRemain = AUTO_GOTOTOWN_TIME;
		
		fRemain -= Time.realtimeSinceStartup - mFinishedTime;
		if ( fRemain < 0 ) {
			fRemain = 0;
		}
		
		int iSec = (int)(fRemain) + 1;
		
		string szTime = TableManager.GetETCString( 350002118 );
		szTime = szTime.Replace("%1", iSec.ToString());
		
		Label_TimerGoToTown.text = szTime;
	}


	/// <summary>
	/// Replaces the stored list's contents with kList's elements, so the stored list is not the
	/// caller's list object and is safe to clear in HideResult.
	/// </summary>
	public void SettingPlacementHero( WD_Struct.HeroPlacementList kList ) {
		
		mPlacedHeroList.elementVector.Clear();
		mPlacedHeroList.elementVector.AddRange( kList.elementVector );
	}
	
	/// <summary>
	/// The int key is widened to long for mDeathHeroList. ShowHeroDeathInfo marks a placed hero
	/// dead when its m_nHeroUniqueKey is in the list; since only Contains is used, duplicates
	/// change nothing.
	/// </summary>
	public void AddDeathHeroInfo( int UniqueKey ) {
		mDeathHeroList.Add( UniqueKey );
	}
	
	/// <summary>
	/// Any nonzero byResult counts as a win; for this type _ShowResult keeps mIsWin as set here
	/// instead of deriving it from a destroy rate. The stage index is captured now because
	/// StartShowDefencePvEPoint reads it later.
	/// </summary>
	public void SettingResultForDefencePvE( byte byResult, WD_Struct.DefenceStageResultInfo kInfo, bool bIsAttacker, bool bShow ) {
		
		mContentsType = ResultContentsType.DefencePvE;
		mBattleEndDataDSResultInfo = kInfo;
		mIsAttacker = bIsAttacker;

		mDefenceStageIndex = NetBattleData.Instance.CurrentDefenceStage;

		if ( byResult != 0 ) {
			mIsWin = true;
		}
		else {
			mIsWin = false;
		}
		
		if ( bShow == true ) {
			ShowResult();
		}
	}

	/// <summary>
	/// mIsWin is not set here; _ShowResult derives it from the record's destroy rate.
	/// </summary>
	public void SettingResultForPvE( WD_Struct.StageResultInfo kInfo, bool bIsAttacker, bool bShow ) {
		
		mContentsType = ResultContentsType.PvE;
		
		mBattleEndDataStageResult = kInfo;
		mIsAttacker = bIsAttacker;
		
		if ( bShow == true ) {
			ShowResult();
		}
	}

	/// <summary>
	/// The PvP setters may be called with bIsAttacker false; then the elapsed game time is captured
	/// now as the defender's play time.
	/// </summary>
	public void SettingResultForPvPAttacker( WD_Struct.PVPAttackerResultInfo kInfo, bool bIsAttacker, bool bShow ) {
		
		mContentsType = ResultContentsType.PvP;
		
		mBattleEndDataPvPAttavker = kInfo;
		mIsAttacker = bIsAttacker;
		
		if ( mIsAttacker == false ) {
			fDefenderPvPPlayTime = EntityMaster.Instance.GetElapsedTimeAfterGameStart();
		}
		
		if ( bShow == true ) {
			ShowResult();
		}
	}

	/// <summary>
	/// _ShowResult reads the defender record only when mIsAttacker is false, and the attacker
	/// record otherwise, so bIsAttacker must match the kind of record passed in.
	/// </summary>
	public void SettingResultForPvPDefender( WD_Struct.PVPDefenderResultInfo kInfo, bool bIsAttacker, bool bShow ) {
		
		mContentsType = ResultContentsType.PvP;
		
		mBattleEndDataPvPDefender = kInfo;
		mIsAttacker = bIsAttacker;
		
		if ( mIsAttacker == false ) {
			fDefenderPvPPlayTime = EntityMaster.Instance.GetElapsedTimeAfterGameStart();
		}
		
		if ( bShow == true ) {
			ShowResult();
		}
	}

	/// <summary>
	/// Values are only stored; StartShowGuildWarReward formats them a second after _ShowResult.
	/// mIsWin is not set here or in _ShowResult for guild war.
	/// </summary>
	public void SettingResultForGuildWar( WD_Struct.UserPointInfo rewardInfo, WD_Struct.RecoveryHeroList recoveryHeroList, float fMyDestroyRate, float fStageDestroyRate, long nAddHonorPoint, int nGuildTotalPoint, int nGuildMyPoint, string szRankString, bool bIsAttacker, bool bShow ) {
		
		mContentsType = ResultContentsType.GuildWar;
		mIsAttacker = bIsAttacker;
		
		GuildWar_RewardInfo = rewardInfo;
		GuildWar_RecoveryHeroList = recoveryHeroList;
		GuildWar_MyDestroyRate = fMyDestroyRate;
		GuildWar_StageDestroyRate = fStageDestroyRate;
		GuildWar_AddHonorPoint = nAddHonorPoint;
		GuildWar_GuildTotalPoint = nGuildTotalPoint;
		GuildWar_GuildMyPoint = nGuildMyPoint;
		GuildWar_RankString = szRankString;
		
		if ( bShow == true ) {
			ShowResult();
		}
	}

	/// <summary>
	/// Leaves mContentsType as it is (PvP after HideResult) and only marks the tutorial; the
	/// attacker record is reused for the reward display.
	/// </summary>
	public void SettingResultForTutorial( WD_Struct.PVPAttackerResultInfo kInfo, bool bIsAttacker, bool bShow ) {
		
		mIsTutorial = true;
		
		mBattleEndDataPvPAttavker = kInfo;
		mIsAttacker = bIsAttacker;
		
		if ( bShow == true ) {
			ShowResult();
		}
	}

	/// <summary>
	/// Switches off the widgets of the base, battle setting, plunder and in-battle panels plus the
	/// destroy-rate view, notice and emoticons, so only the result remains on screen. The soldier
	/// grid is touched only when GlobalData.ShowAllSoldier is set.
	/// </summary>
	void HideOtherUI() {

		NewBattleUI_Base.Instance.MyUserInfo.gameObject.SetActive( false );
		NewBattleUI_Base.Instance.Btn_TutorialSkip.gameObject.SetActive( false );
		NewBattleUI_Base.Instance.Btn_Stop.gameObject.SetActive( false );
		NewBattleUI_Base.Instance.Btn_Speed.gameObject.SetActive( false );
		NewBattleUI_Base.Instance.Obj_StopMenu.gameObject.SetActive( false );
		NewBattleUI_Base.Instance.Obj_RealtimePvP.gameObject.SetActive( false );
		NewBattleUI_Base.Instance.EnemyUserInfo.gameObject.SetActive( false );
		NewBattleUI_Base.Instance.Btn_Exit.gameObject.SetActive( false );
		NewBattleUI_Base.Instance.Slider_Timer.gameObject.SetActive( false );
		NewBattleUI_Base.Instance.Btn_FindAnother.gameObject.SetActive( false );
		NewBattleUI_Base.Instance.Obj_CurrentGold.SetActive( false );
		NewBattleUI_Base.Instance.ShowBattleLoadingUI( false );

		NewBattleUI_BattleSetting.Instance.Grid_SoldierList.gameObject.SetActive( false );
		NewBattleUI_BattleSetting.Instance.Obj_GuildWarCount.SetActive( false );
		if (GlobalData.Instance.ShowAllSoldier) {
			NewBattleUI_BattleSetting.Instance.Obj_SoldierGrid.SetActive(false);
		}
		NewBattleUI_BattleSetting.Instance.View_BattleTeam.gameObject.SetActive( false );
		NewBattleUI_BattleSetting.Instance.Inst_RuntimeSoldierParentSetting.gameObject.SetActive( false );
		NewBattleUI_BattleSetting.Instance.Btn_UndoPlacement.gameObject.SetActive( false );
		NewBattleUI_BattleSetting.Instance.Btn_DoBattle.gameObject.SetActive( false );
		NewBattleUI_BattleSetting.Instance.Btn_BattleStart.gameObject.SetActive( false );
		NewBattleUI_BattleSetting.Instance.ShowAttackerHeroMoveType( false );
		
		NewBattleUI_Plunder.Instance.ShowPlundableResources( false );
		NewBattleUI_Plunder.Instance.Ctrl_PvPGain.ShowPanel( false );
		NewBattleUI_Plunder.Instance.Obj_ShowLeft.SetActive( false );
		NewBattleUI_Plunder.Instance.Obj_ShowRight.SetActive( false );

		NewBattleUI_InBattle.Instance.DefenderUI.gameObject.SetActive( false );
		NewBattleUI_InBattle.Instance.DefenderUI_SP.gameObject.SetActive( false );
		NewBattleUI_InBattle.Instance.AttackerUI.gameObject.SetActive( false );
		NewBattleUI_InBattle.Instance.Check_RentHeroInfo.gameObject.SetActive( false );
		NewBattleUI_InBattle.Instance.Check_DefenderAuto.gameObject.SetActive( false );;
		NewBattleUI_InBattle.Instance.Check_AttackerAuto.gameObject.SetActive( false );
		NewBattleUI_InBattle.Instance.Panel_PvEDestroyRate.SetActive( false );
		NewBattleUI_InBattle.Instance.Panel_PvEDestroyRate.SetActive( false );
		NewBattleUI_InBattle.Instance.Ctrl_HeroDeathEffect.gameObject.SetActive( false );
		NewBattleUI_InBattle.Instance.Slider_KillUnitRate.gameObject.SetActive( false );
		NewBattleUI_InBattle.Instance.Slider_DestroyRateDefencePvE.gameObject.SetActive( false );;
		NewBattleUI_InBattle.Instance.Slider_DestroyRateGuildWar.gameObject.SetActive( false );
		NewBattleUI_InBattle.Instance.Slider_DestroyRateDefencePvEHide.gameObject.SetActive( false );
		NewBattleUI_InBattle.Instance.Label_KillUnitRate.text = string.Empty;
		NewBattleUI_InBattle.Instance.Inst_RuntimeSoldierParent.gameObject.SetActive( false );
		
		NewBattle_DestroyRate.Instance.gameObject.SetActive( false );
		
		NewBattleUI_Base.Instance.Panel_Notice.gameObject.SetActive( false );
		
		BattleEmoticonUIViewController.Instance.Show( false );
	}
	
	/// <summary>
	/// Public entry point: closes any open common popup, sets the time scale to 1.0, stops entity
	/// behaviour and activates the panel, but leaves the visible sequence to Update. Add-reward
	/// items and heroes are written to local user data here, before any animation, so they are
	/// credited even if the player skips or leaves early.
	/// </summary>
	public void ShowResult() {
		
		// 강제로 다이얼로그 창을 닫는다.
		CommonPopupView.Instance.HideWindow();
		
		EntityMaster.Instance.ChangeTimeScale( 1.0f );
		EntityMaster.Instance.StopBehavior();

		gameObject.SetActive( true );
		mCheckShowResult = true;
		
		if ( mContentsType == ResultContentsType.PvP ) {
			if ( mIsAttacker == true ) {
				// Items are stored only with a positive count; a hero is added with count 1 when
				// its index is positive, and never in single-test or tutorial battles.
				if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nCount > 0 ) {
					UserDataManager.Instance.AddStorehouseItem( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex, mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nCount );
				}
				
				if ( NetBattleData.Instance.IsSingleTest() == false && NetBattleData.Instance.IsTutorial() == false ) {
					if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex > 0 ) {
						UserDataManager.Instance.AddHeroList( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_llAddRewardHeroIdentity, mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex, ( short )1 );
					}
				}
			}
		}
		else if ( mContentsType == ResultContentsType.PvE ) {
			if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nCount > 0 ) {
				UserDataManager.Instance.AddStorehouseItem( mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex, mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nCount );
			}
			
			if ( NetBattleData.Instance.IsSingleTest() == false && NetBattleData.Instance.IsTutorial() == false ) {
				if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex > 0 ) {
					UserDataManager.Instance.AddHeroList( mBattleEndDataStageResult.m_kAddRewardInfo.m_llAddRewardHeroIdentity, mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex, ( short)1 );
				}
			}
		}
		else if ( mContentsType == ResultContentsType.DefencePvE ) {
			// Defence stage point and reward panels start hidden and are revealed by the defence
			// reward chain.
			Obj_DefencePvEPoint.SetActive( false );
			Obj_DefencePvEReward.SetActive( false );
		}
	}

	/// <summary>
	/// Runs once, from Update. Guild war shows the background and schedules StartShowGuildWarReward
	/// after 1 s, then returns before stars, statistics and music. Other types get their win,
	/// stars, win/lose effect, a 1.5 s OnFinishedWinLoseEffect, saved statistics and result music.
	/// </summary>
	void _ShowResult() {

		EntityMaster.Instance.ChangeTimeScale( 1.0f );

		HideOtherUI();

		IsBattleEnded = true;

		if ( mContentsType == ResultContentsType.PvP ) {
			
			if ( mIsAttacker == true ) {
				// Win rule from destroy rate: an attacker wins at 50 or more, a defender wins
				// below 50. Example: rate 49 is an attacker loss and a defender win; rate 50 is
				// the reverse.
				mIsWin = (mBattleEndDataPvPAttavker.m_nDestroyRate >= 50 ) ? true : false;
			}
			else {
				mIsWin = (mBattleEndDataPvPDefender.m_nDestroyRate < 50 ) ? true : false;
			}
		}
		else if ( mContentsType == ResultContentsType.PvE ) {
			
			mIsWin = ( (mIsAttacker == true && mBattleEndDataStageResult.m_nDestroyRate >= 50) || 
					   (mIsAttacker == false && mBattleEndDataStageResult.m_nDestroyRate < 50) ) ? true : false;
		}
		else if ( mContentsType == ResultContentsType.DefencePvE ) {
		}
		else if ( mContentsType == ResultContentsType.GuildWar ) {
			
			Obj_BG.SetActive( true );
			Invoke("StartShowGuildWarReward",1.0f);
			
			return;
		}
		
		// Every result starts at one star; only a winning attacker can earn more below.
		mStarCount = 1;
		
		// DestroyImmediate removes the previous result's star instances this frame, before the new
		// copies are parented to the same star objects.
		if(null != Inst_Star1)
			DestroyImmediate(Inst_Star1);
		if(null != Inst_Star2)
			DestroyImmediate(Inst_Star2);
		if(null != Inst_Star3)
			DestroyImmediate(Inst_Star3);
		
		Inst_Star1 = Instantiate( Prefab_StarEffect ) as GameObject;
		Inst_Star1.transform.parent = Obj_Star1.transform;
		Inst_Star1.transform.localScale = Vector3.one;
		Inst_Star1.transform.localPosition = new Vector3( 0, 0, -10 );
		Inst_Star2 = Instantiate( Prefab_StarEffect ) as GameObject;
		Inst_Star2.transform.parent = Obj_Star2.transform;
		Inst_Star2.transform.localScale = Vector3.one;
		Inst_Star2.transform.localPosition = new Vector3( 0, 0, -10 );
		Inst_Star3 = Instantiate( Prefab_StarEffect ) as GameObject;
		Inst_Star3.transform.parent = Obj_Star3.transform;
		Inst_Star3.transform.localScale = Vector3.one;
		Inst_Star3.transform.localPosition = new Vector3( 0, 0, -10 );
		
		Obj_EffWin.SetActive( mIsWin );
		Obj_EffLose.SetActive( !mIsWin );
		Obj_BG.SetActive( true );
		
		// Star thresholds for a winning attacker: rate 60 → 1 star, 80 → 2 stars, 100 → 3 stars.
		// Defence stage results only record the play time here.
		if ( mContentsType == ResultContentsType.DefencePvE ) {
			fDefencePvEPlayTime = NetBattleData.Instance.BattlePlayingTime;
		}
		else if ( mContentsType == ResultContentsType.PvP ) {
			
			if ( mIsWin == true && mIsAttacker == true ) {
				
				if ( mBattleEndDataPvPAttavker.m_nDestroyRate >= 75 ) {
					mStarCount = 2;
				}
				
				if ( mBattleEndDataPvPAttavker.m_nDestroyRate >= 100 ) {
					mStarCount = 3;
				}
			}
		}
		else if ( mContentsType == ResultContentsType.PvE ) {
			
			if ( mIsWin == true && mIsAttacker == true ) {
				
				if ( mBattleEndDataStageResult.m_nDestroyRate >= 75 ) {
					mStarCount = 2;
				}
				
				if ( mBattleEndDataStageResult.m_nDestroyRate >= 100 ) {
					mStarCount = 3;
				}
			}
		}

		// Invoke finds its target by name string, so renaming OnFinishedWinLoseEffect, or any
		// other Invoke target in this class, breaks the chain without a compile error.
		Invoke( "OnFinishedWinLoseEffect", 1.5f );

		// Statistics are saved after the effect chain is scheduled; SaveResultInfo does not wait
		// for any animation.
		SaveResultInfo();
		
		// Replays keep their current music; live battles switch to victory or defeat music from
		// mIsWin.
		if ( NetBattleData.Instance.IsReplayMode == false ) {

			if ( mIsWin == true ) {
				BGMManager.ChangeBGM( BGMType.BattleVictroy, false );
			}
			else {
				BGMManager.ChangeBGM( BGMType.BattleDefeat, false );
			}
		}
	}
	
	public bool IsShowing() {
		
		return gameObject.activeSelf;
	}
	
	public bool IsWin() {
		
		return mIsWin;
	}
	
	/// <summary>
	/// Resets every flag, counter, list, timer and panel to the idle state and drops the four
	/// result records, so late callbacks that check for null records or activeSelf stop. Pass true
	/// to also deactivate the object; the button handlers pass false because they then leave the
	/// scene or start the next battle themselves.
	/// </summary>
	public void HideResult( bool bHideGameObject = false ) {
		
		if ( bHideGameObject == true ) {
			gameObject.SetActive( false );
		}
		
		mCheckShowResult = false;
		
		IsBattleEnded = false;
		
		mIsTest = false;
		
		mIsAttacker = true;
		
		mIsTutorial = false;
		
		mIsWin = false;
		
		mContentsType = ResultContentsType.PvP;
		
		mPvEFirstClear = false;
		
		mStarCount = 1;
		mCurStar = 1;
		
		mFinishedTime = 0;
		
		mPlacedHeroList.elementVector.Clear();
		mDeathHeroList.Clear();
		
		Label_TimerGoToTown.gameObject.SetActive( false );
		Label_TimerGoToAddReward.gameObject.SetActive( false );
		
		Obj_BG.SetActive( false );
		Obj_TouchToNext.SetActive( false );
		Obj_PvPResultSkip.SetActive( false );
		Obj_PvEResultSkip.SetActive( false );
		Obj_DefencePvEResultSkip.SetActive( false );
		Obj_Heroes.SetActive( false );
		Obj_EffWin.SetActive( false );
		Obj_EffLose.SetActive( false );
		Obj_StarEffect.SetActive( false );
		Obj_Star1.SetActive( false );
		Obj_Star2.SetActive( false );
		Obj_Star3.SetActive( false );
		Obj_PvEResult.SetActive( false );
		Obj_DefencePvEResult.SetActive( false );
		Obj_DefencePvEPoint.SetActive( false );
		Obj_PvPResult.SetActive( false );
		Obj_ResultEnd.SetActive( false );
		Obj_GuildWarResult.SetActive( false );
		Btn_GoToTown.SetActive( false );
		Btn_VisitEnemy.SetActive( false );
		Btn_ShareFB.SetActive( false );
		Btn_GoToWorldmap.SetActive( false );
		Btn_PlayAgain.SetActive( false );
		Btn_TestAgain.SetActive( false );
		Btn_PlayAgainDefence.SetActive( false );
		Btn_GoToStageDefence.SetActive( false );
		Btn_GoToGuildWar.SetActive( false );
		Obj_TutorialReward.SetActive( false );
		Obj_Indicator.SetActive( false );
		Obj_BonusView.SetActive( false );
		Obj_MissionView.SetActive( false );
		
		mDidClickShareFB = false;
		mDidClickEndButton = false;
		mDidClickTouchToNext = false;
		
		View_ResultBonus.Clear();
		View_ResultBonus.gameObject.SetActive( false );
		
		mBattleEndDataPvPAttavker = null;
		mBattleEndDataPvPDefender = null;
		mBattleEndDataStageResult = null;
		mBattleEndDataDSResultInfo = null;
	}
	
	/// <summary>
	/// Used when moving from the first-clear bonus to the normal reward: the same resets, but the
	/// background stays on, the content type becomes PvE or DefencePvE, Obj_GuildWarResult is left
	/// alone, and the result records and bDefencePvEFirstClear are kept for the screens that
	/// follow.
	/// </summary>
	public void HideResultForGetNext( bool bHideGameObject = false, bool bDefencePvE = false) {
		
		if ( bHideGameObject == true ) {
			gameObject.SetActive( false );
		}
		
		mCheckShowResult = false;
		
		IsBattleEnded = false;
		
		mIsTest = false;
		
		mIsAttacker = true;
		
		mIsTutorial = false;
		
		mIsWin = false;
		
		if ( bDefencePvE == true ){
			mContentsType = ResultContentsType.DefencePvE;
		}
		else {
			mContentsType = ResultContentsType.PvE;
		}
		
		mPvEFirstClear = false;
		
		mStarCount = 1;
		mCurStar = 1;
		
		mFinishedTime = 0;
		
		mPlacedHeroList.elementVector.Clear();
		mDeathHeroList.Clear();
		
		Label_TimerGoToTown.gameObject.SetActive( false );
		Label_TimerGoToAddReward.gameObject.SetActive( false );
		
		Obj_BG.SetActive( true );
		Obj_TouchToNext.SetActive( false );
		Obj_PvPResultSkip.SetActive( false );
		Obj_PvEResultSkip.SetActive( false );
		Obj_DefencePvEResultSkip.SetActive( false );
		Obj_Heroes.SetActive( false );
		Obj_EffWin.SetActive( false );
		Obj_EffLose.SetActive( false );
		Obj_StarEffect.SetActive( false );
		Obj_Star1.SetActive( false );
		Obj_Star2.SetActive( false );
		Obj_Star3.SetActive( false );
		Obj_PvEResult.SetActive( false );
		Obj_DefencePvEResult.SetActive( false );
		Obj_DefencePvEPoint.SetActive( false );
		Obj_PvPResult.SetActive( false );
		Obj_ResultEnd.SetActive( false );
		Btn_GoToTown.SetActive( false );
		Btn_VisitEnemy.SetActive( false );
		Btn_ShareFB.SetActive( false );
		Btn_GoToWorldmap.SetActive( false );
		Btn_PlayAgain.SetActive( false );
		Btn_TestAgain.SetActive( false );
		Btn_PlayAgainDefence.SetActive( false );
		Btn_GoToStageDefence.SetActive( false );
		Btn_GoToGuildWar.SetActive( false );
		Obj_TutorialReward.SetActive( false );
		Obj_Indicator.SetActive( false );
		Obj_BonusView.SetActive( false );
		Obj_MissionView.SetActive( false );
		
		mDidClickShareFB = false;
		mDidClickEndButton = false;
		mDidClickTouchToNext = false;
		
		View_ResultBonus.Clear();
		View_ResultBonus.gameObject.SetActive( false );
	}

	/// <summary>
	/// Skipped in test mode. Otherwise tells NetBattleData the battle ended and turns off entity
	/// behaviours so nothing keeps changing under the result screen. Only live network PvP outside
	/// single tests and tutorials updates the local battle point and win or defeat count.
	/// </summary>
	void SaveResultInfo() {
		
		if ( mIsTest == true ) {
			return;
		}
		
		NetBattleData.Instance.BattleEnd();

		//배틀 플레이중 변경될수 있는 무언가의 기능을 전부 제거함
		EntityMaster.Instance.SetActiveBehavior( false, false, false );
		
		if ( mContentsType == ResultContentsType.PvP ) {

			if( NetBattleData.Instance.IsNetPvPType() && NetBattleData.Instance.IsSingleTest() == false && NetBattleData.Instance.IsTutorial() == false && NewBattleMaster.Instance.IsTutorialMode == false ) {
				if ( mIsAttacker == true ) {
					UserDataManager.Instance.GetUserData().m_nBattlePoint += mBattleEndDataPvPAttavker.m_nAddBattlePoint;
				}
				else {
					UserDataManager.Instance.GetUserData().m_nBattlePoint += mBattleEndDataPvPDefender.m_nAddBattlePoint;
				}
				
				// The battle point floors at zero: 120 plus an award of -150 gives -30, which is
				// stored as 0.
				if ( UserDataManager.Instance.GetUserData().m_nBattlePoint < 0 ) {
					UserDataManager.Instance.GetUserData().m_nBattlePoint = 0;
				}

				// The count follows mIsWin from _ShowResult, so for a defender a win means the
				// attacker's destroy rate stayed under 50.
				if ( mIsWin == true ) {
					++UserDataManager.Instance.GetUserData().m_nWinCount;
				}
				else {
					++UserDataManager.Instance.GetUserData().m_nDefeatCount;
				}
			}
		}
	}

	/// <summary>
	/// Only the attacking player sees the hero panel. Exactly three slots are filled: slot i gets
	/// placed hero i with level, grade and a dead flag, and slots past the end of the placement
	/// list get zeros. Example: two heroes placed and the second in mDeathHeroList → slot 1 alive,
	/// slot 2 dead, slot 3 empty.
	/// </summary>
	private void ShowHeroDeathInfo()
	{

		if (!NetBattleData.Instance.IsAttacker)
			return;

		NewBattle_ResultHero kResultHero = null;

		for ( int i = 0; i < MAX_HERO; ++i ) {

			if ( i == 0 ) kResultHero = ResultHero1;
			else if ( i == 1 ) kResultHero = ResultHero2;
			else if ( i == 2 ) kResultHero = ResultHero3;
			
			if ( mPlacedHeroList.elementVector.Count <= i ) { kResultHero.SettingInfo( 0, 0, 0, false );

			}
			else {

				WD_Struct.HeroPlacementInfo kPlaceInfo = mPlacedHeroList.elementVector[i];

				kResultHero.SettingInfo( kPlaceInfo.m_nHeroIndex, kPlaceInfo.m_nHeroLevel, kPlaceInfo.m_nHeroGrade, mDeathHeroList.Contains( kPlaceInfo.m_nHeroUniqueKey ) );
			}
		}
		
		// Fades the hero panel in once all three slots are set.
		TweenPlayWithActive( Obj_Heroes );
	}
	
	/// <summary>
	/// Called 1.5 s after _ShowResult. A winning attacker first goes through the star chain; any
	/// other outcome goes straight to the reward panel for its content type. Guild war never
	/// arrives here because _ShowResult returns before scheduling it.
	/// </summary>
	void OnFinishedWinLoseEffect() {
		
		if ( gameObject.activeSelf == false ) {
			
			return;
		}
		
		if ( mIsWin == true ) {
			if ( mIsAttacker == true ) {
				StartShowStarEffect();
			}
			else {
				if ( mContentsType == ResultContentsType.PvP ) {
					StartShowPvPRewardEffect();
				}
				else if ( mContentsType == ResultContentsType.PvE ) {
					StartShowPvERewardEffect();
				}
				else if ( mContentsType == ResultContentsType.DefencePvE ) {
					StartShowDefencePvERewardEffect();
				}
			}
		}
		else {
			if ( mContentsType == ResultContentsType.PvP ) {
				StartShowPvPRewardEffect();
			}
			else if ( mContentsType == ResultContentsType.PvE ) {
				StartShowPvERewardEffect();
			}
			else if ( mContentsType == ResultContentsType.DefencePvE ) {
				StartShowDefencePvERewardEffect();
			}
		}
	}
	
	/// <summary>
	/// Shows the first star and schedules the check for more stars 0.5 s later; mCurStar records
	/// that one star is out.
	/// </summary>
	void StartShowStarEffect() {
		
		Obj_StarEffect.SetActive( true );
		Obj_Star1.SetActive( true );
		Invoke("OnFinishedStarEffect1", 0.5f );
		mCurStar = 1;
	}
	
	/// <summary>
	/// If all earned stars are out (one-star case) the reward panel starts now; otherwise the
	/// second star appears and the chain continues. The reward panel therefore starts 0.5 s after
	/// the first star for one star, 1.0 s for two, 1.5 s for three.
	/// </summary>
	void OnFinishedStarEffect1() {
		
		if ( gameObject.activeSelf == false ) {
			return;
		}
		
		if ( mCurStar == mStarCount ) {
			
			if ( mContentsType == ResultContentsType.PvP ) {
				StartShowPvPRewardEffect();
			}
			else if ( mContentsType == ResultContentsType.PvE ) {
				StartShowPvERewardEffect();
			}
			else if ( mContentsType == ResultContentsType.DefencePvE ) {
				StartShowDefencePvERewardEffect();
			}
		}
		else {
			mCurStar = 2;
			Obj_Star2.SetActive( true );
			Invoke("OnFinishedStarEffect2", 0.5f );
		}
	}
	
	/// <summary>
	/// After the third star the reward panel is delayed another 0.5 s via Invoke rather than
	/// started at once, so the last star stays on screen as long as the others.
	/// </summary>
	void OnFinishedStarEffect2() {
		
		if ( gameObject.activeSelf == false ) {
			return;
		}
		
		if ( mCurStar == mStarCount ) {
			
			if ( mContentsType == ResultContentsType.PvP ) {
				StartShowPvPRewardEffect();
			}
			else if ( mContentsType == ResultContentsType.PvE ) {
				StartShowPvERewardEffect();
			}
			else if ( mContentsType == ResultContentsType.DefencePvE ) {
				StartShowDefencePvERewardEffect();
			}
		}
		else {
			mCurStar = 3;
			
			Obj_Star3.SetActive( true );
			
			if ( mContentsType == ResultContentsType.PvP ) {
				Invoke("StartShowPvPRewardEffect", 0.5f );
			}
			else if ( mContentsType == ResultContentsType.PvE ) {
				Invoke("StartShowPvERewardEffect", 0.5f );
			}
			else if ( mContentsType == ResultContentsType.DefencePvE ) {
				Invoke("StartShowDefencePvERewardEffect", 0.5f );
			}
		}
	}

	/// <summary>
	/// Setters for the first-clear flag; HideResult and HideResultForGetNext clear it again.
	/// </summary>
	public void OnFirstClearBonus()
	{

		mPvEFirstClear = true;
	}

	public void OffFirstClearBonus()
	{

		mPvEFirstClear = false;
	}

	/// <summary>
	/// Fills the defence stage panel with destroy rate, play time and minigame points in both the
	/// normal and white label copies, hides the win, lose and item objects, and 1.5 s later
	/// StartShowDefencePvEReward reveals the outcome. The skip button comes on before the
	/// activeSelf check, so it is set even for a hidden panel.
	/// </summary>
	public void StartShowDefencePvERewardEffect() {
		
		Obj_DefencePvEResultSkip.SetActive( true );
		Obj_TouchToNext.gameObject.SetActive(false);
		
		if ( gameObject.activeSelf == false ) {
			return;
		}
		
		TweenPlayWithActive( Obj_DefencePvEResult );
		
		byte DestroyRate = ( byte )NetBattleData.Instance.BattleDestroyRate.get();
			
		Label_DefencePvEDestroyRate.text = DestroyRate + "%";
		Label_DefencePvE_DR_White.text = DestroyRate + "%";
		Label_DefencePvEPlayTime.text = Utility.SecondTimeToString( fDefencePvEPlayTime );
		Label_DefencePvE_PT_White.text = Utility.SecondTimeToString( fDefencePvEPlayTime );
		Label_DefencePvEMinigamePointWin.text = "X " + mBattleEndDataDSResultInfo.m_byAddMiniGamePoint.ToString();
		Label_DefencePvEMinigamePointLose.text = "X " + mBattleEndDataDSResultInfo.m_byAddMiniGamePoint.ToString();
		
		TweenPlayWithActive( Obj_DefencePvEReward );
		Obj_WinObject.SetActive( false );
		Obj_LoseObject.SetActive( false );
		Obj_ItemReward.SetActive( false );
		Invoke( "StartShowDefencePvEReward", 1.5f );
	}

	/// <summary>
	/// On a win, shows the reward from the defence stage's mail box row: the item's atlas and
	/// sprite, and a label built from the item name plus the amount for its gift category. A loss
	/// shows only the lose object. Either way the exit buttons follow 1 s later.
	/// </summary>
	public void StartShowDefencePvEReward()
	{
		
		if ( mIsWin == true ) {
			Obj_WinObject.SetActive( true );
			TBL.WD_DefenceStage.Base.Values kDSBase = TableManager.GetDefencestage( NetBattleData.Instance.CurrentDefenceStage );
			if ( kDSBase != null ) {
				int nItemIndex = TableManager.GetMailBox( kDSBase.MailBoxIndex ).ItemIndex;
				Obj_ItemReward.SetActive( true );
				TBL.WD_Item.ItemInfo.Values itemInfo = TableManager.GetItemInfoByIndex( nItemIndex );
				if ( itemInfo != null ) {
					Spr_RewardItemImage.atlas = BundleResources.Load( "Atlases/" + itemInfo.AtlasName, typeof(UIAtlas) ) as UIAtlas;
					Spr_RewardItemImage.spriteName = itemInfo.SpriteName;
					
					// Enum.Parse turns the table's GiftCategory text into the enum by member name;
					// text that names no member throws an exception.
					WD_Define.GIFT_CATEGORY eType = ( WD_Define.GIFT_CATEGORY )System.Enum.Parse(typeof(WD_Define.GIFT_CATEGORY), TableManager.GetMailBox( kDSBase.MailBoxIndex ).GiftCategory);
					
					string szItemCount = TableManager.GetItemName( nItemIndex );
					
					// Examples: gold 500 → "name 500"; stage key count 3 → "name x3"; cash
					// replaces %1 inside the item name rather than appending. Categories not
					// listed leave only the item name.
					switch ( eType ) {
					case WD_Define.GIFT_CATEGORY.GC_GOLD :
						szItemCount = szItemCount + " " + TableManager.GetMailBox( kDSBase.MailBoxIndex ).Gold.ToString();
						break;
					case WD_Define.GIFT_CATEGORY.GC_MANASTONE :
						szItemCount = szItemCount + " " + TableManager.GetMailBox( kDSBase.MailBoxIndex ).Manastone.ToString();
						break;
					case WD_Define.GIFT_CATEGORY.GC_SOUL :
						szItemCount = szItemCount + " " + TableManager.GetMailBox( kDSBase.MailBoxIndex ).Soul.ToString();
						break;
					case WD_Define.GIFT_CATEGORY.GC_CASHPOINT :
						szItemCount = szItemCount.Replace( "%1", TableManager.GetMailBox( kDSBase.MailBoxIndex ).Cash.ToString() );
						break;
					case WD_Define.GIFT_CATEGORY.GC_STAGEKEY :
						szItemCount = szItemCount + " x" + TableManager.GetMailBox( kDSBase.MailBoxIndex ).Count.ToString();
						break;
					case WD_Define.GIFT_CATEGORY.GC_ITEM :
					case WD_Define.GIFT_CATEGORY.GC_HERO :
					case WD_Define.GIFT_CATEGORY.GC_HERO_SUMMON :
					case WD_Define.GIFT_CATEGORY.GC_GEM_SUMMON :
					case WD_Define.GIFT_CATEGORY.GC_BUFF :
						szItemCount = szItemCount + " x" + TableManager.GetMailBox( kDSBase.MailBoxIndex ).Count.ToString();
						break;
					default:
						break;
					}
					
					Label_ItemName.text = szItemCount;
				}
			}
		}
		else {
			Obj_LoseObject.SetActive( true );
		}
		
		Invoke( "ShowDefencePvETouchToNext", 1.0f );
	}

	/// <summary>
	/// Point-panel step: fades the point panel in, refreshes the rate and time labels only when
	/// mDefenceStageIndex has a table row, and moves on to StartShowDefencePvEReward after 1.5 s.
	/// </summary>
	public void StartShowDefencePvEPoint()
	{
		TweenPlayWithActive( Obj_DefencePvEPoint );
		
		TBL.WD_DefenceStage.Base.Values kDSBase = TableManager.GetDefenceStage( mDefenceStageIndex );
		if ( kDSBase != null ) {
			byte DestroyRate = ( byte )NetBattleData.Instance.BattleDestroyRate.get();
			
			Label_DefencePvEDestroyRate.text = DestroyRate + "%";
			Label_DefencePvE_DR_White.text = DestroyRate + "%";
			Label_DefencePvEPlayTime.text = Utility.SecondTimeToString( fDefencePvEPlayTime );
			Label_DefencePvE_PT_White.text = Utility.SecondTimeToString( fDefencePvEPlayTime );
		}
		
		Invoke( "StartShowDefencePvEReward", 1.5f );
	}
	
	/// <summary>
	/// Last step of the defence chain. The back button is unlocked even when the panel is hidden;
	/// then the town button and play-again (as CheckDefenceStageEnterable decides) come up, the 30
	/// s countdown starts, and a running main tutorial is notified.
	/// </summary>
	void ShowDefencePvETouchToNext() {
		
		GlobalData.Instance.BackButtonLock = false;
		
		if ( gameObject.activeSelf == false ) {
			return;
		}
		
		Obj_DefencePvEResultSkip.SetActive( false );
		Obj_ResultEnd.gameObject.SetActive( true );
		Btn_GoToTown.gameObject.SetActive( true );
		Btn_PlayAgainDefence.SetActive( CheckDefenceStageEnterable() );
		Btn_GoToStageDefence.SetActive( false );
		
		UpdateTimerText( true );

		if( GlobalData.Instance.IsTutorialPlaying == true ){
			MainTutorial.Instance.OnFinishedBattleEndEffect();
		}
	}
	
	/// <summary>
	/// Guild war has no animated steps: result panel, exit buttons and countdown come up together,
	/// then the labels are filled, hero death info is shown and recovering heroes are handed to
	/// HeroTiredController.
	/// </summary>
	public void StartShowGuildWarReward() {
		
		Obj_GuildWarResult.SetActive( true );
		
		Obj_ResultEnd.SetActive( true );
		Btn_GoToTown.gameObject.SetActive( true );
		Btn_GoToGuildWar.SetActive( true );
		
		UpdateTimerText( true );

		string DestroyRate = string.Empty;
		
		// Subtracting 0.005 before "N2" makes the two-decimal display drop the third decimal
		// instead of rounding it up: 45.678 → 45.673 → "45.67", where plain N2 would give "45.68".
		// Rates of 100 or more are pinned to "100.00".
		if ( GuildWar_MyDestroyRate >= 0.005f )	DestroyRate = ( GuildWar_MyDestroyRate - 0.005f ).ToString( "N2" );
		else									DestroyRate = GuildWar_MyDestroyRate.ToString( "N2" );
		
		if ( GuildWar_MyDestroyRate >= 100.0f )	DestroyRate = "100.00";
		
		// Label reads: formatted guild point, then the adjusted rate and a localized suffix in
		// parentheses.
		Label_GuildWarGPInfo.text = NewBattleUI_Base.Instance.NumberFormatConverter( GuildWar_GuildMyPoint ) + " (" + DestroyRate + "% " + TableManager.GetETCString( 350002992 ) + ")";
		
		Label_GuildWarTotalHonorPoint.text = NewBattleUI_Base.Instance.NumberFormatConverter( GuildWar_AddHonorPoint );
		Label_GuildWarTotalGold.text = NewBattleUI_Base.Instance.NumberFormatConverter( GuildWar_RewardInfo.m_nTotalGold );
		Label_GuildWarTotalMana.text = NewBattleUI_Base.Instance.NumberFormatConverter( GuildWar_RewardInfo.m_nTotalMana );
		Label_GuildWarTotalSoul.text = NewBattleUI_Base.Instance.NumberFormatConverter( GuildWar_RewardInfo.m_nTotalSoul );
		
		TBL.WD_GuildBattle.GuildStage.Values GuildWarStageInfo = TableManager.GetGuildWarStageInfo( NetBattleData.Instance.GuildWarStageIndex );
		
		// Basic amounts come from the guild stage table, and the destroy bonus is total minus
		// basic: 1500 total gold with 1000 basic shows 1000 and 500. Without a table row the basic
		// and bonus labels keep their previous text.
		if ( GuildWarStageInfo != null ) {
			
			int nBasicGold, nBasicMana;
			int nBasicSoul = 0;
			long nBasicHonorPoint = 0;
			nBasicHonorPoint = GuildWarStageInfo.Drop_Honor;
			nBasicGold = GuildWarStageInfo.Drop_Gold;
			nBasicMana = GuildWarStageInfo.Drop_Manastone;
			nBasicSoul = GuildWarStageInfo.Drop_Soul;
			
			Label_GuildWarBasicHonorPoint.text = NewBattleUI_Base.Instance.NumberFormatConverter( nBasicHonorPoint );
			Label_GuildWarBasicGold.text = NewBattleUI_Base.Instance.NumberFormatConverter( nBasicGold );
			Label_GuildWarBasicMana.text = NewBattleUI_Base.Instance.NumberFormatConverter( nBasicMana );
			Label_GuildWarBasicSoul.text = NewBattleUI_Base.Instance.NumberFormatConverter( nBasicSoul );
			
			int nDestroyBonusGold, nDestroyBonusMana;
			int nDestroyBonusSoul = 0;
			long nDestroyBonusHonorPoint = 0;
			
			nDestroyBonusHonorPoint = GuildWar_AddHonorPoint - nBasicHonorPoint;
			nDestroyBonusGold = GuildWar_RewardInfo.m_nTotalGold - nBasicGold;
			nDestroyBonusMana = GuildWar_RewardInfo.m_nTotalMana - nBasicMana;
			nDestroyBonusSoul = GuildWar_RewardInfo.m_nTotalSoul - nBasicSoul;
			
			Label_GuildWarDestroyHonorPoint.text = NewBattleUI_Base.Instance.NumberFormatConverter( nDestroyBonusHonorPoint );
			Label_GuildWarDestroyGold.text = NewBattleUI_Base.Instance.NumberFormatConverter( nDestroyBonusGold );
			Label_GuildWarDestroyMana.text = NewBattleUI_Base.Instance.NumberFormatConverter( nDestroyBonusMana );
			Label_GuildWarDestroySoul.text = NewBattleUI_Base.Instance.NumberFormatConverter( nDestroyBonusSoul );
		}
		
		ShowHeroDeathInfo();
		
		if ( HeroTiredController.Instance != null ) {
			
			// Each recovering hero is registered with its remaining seconds.
			for ( int i = 0; i < GuildWar_RecoveryHeroList.elementVector.Count; ++i ) {
				
				HeroTiredController.Instance.AddTiredHero( GuildWar_RecoveryHeroList.elementVector[i].m_llHeroIdentity, GuildWar_RecoveryHeroList.elementVector[i].m_nRemainSec );
			}
		}
	}

	bool IsExistFirstRewardDefencePvE() {
		return false;
	}
	
	bool IsExistAddRewardDefencePvE() {
		return false;
	}

	bool IsResourceAddRewardDefencePvE() {
		return false;
	}

	bool IsItemAddRewardDefencePvE() {
		return false;
	}

	bool IsHeroAddRewardDefencePvE() {
		return false;
	}
	
	/// <summary>
	/// Fills the stage result panel: acquired totals in both label copies, basic and first-clear
	/// amounts with red text for negatives, and minigame points. It then hides every add-reward
	/// slot, shows hero deaths, registers recovering heroes and schedules PvEProcessAddReward 1.5 s
	/// later.
	/// </summary>
	public void StartShowPvERewardEffect() {

		if ( gameObject.activeSelf == false ) {
			return;
		}
		
		Obj_PvEResultSkip.SetActive( true );
		
		TweenPlayWithActive( Obj_PvEResult );
		
		PvEResultAni.enabled = true;
		
		// Gold-tinted colour (246, 191, 40) marks amounts of zero or more; negative amounts use
		// red.
		Color32 color = new Color32( 246, 191, 40, 255 );
		Color myColor = (Color)( color );
		
		Label_PvEGold.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kAcquireInfo.m_nAcquireGold, false );
		Label_PvEMana.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kAcquireInfo.m_nAcquireManaStone, false );
		Label_PvESoul.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kAcquireInfo.m_nAcquireSoul, false );
		
		Label_PvEGold_White.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kAcquireInfo.m_nAcquireGold, false );
		Label_PvEMana_White.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kAcquireInfo.m_nAcquireManaStone, false );
		Label_PvESoul_White.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kAcquireInfo.m_nAcquireSoul, false );
		
		Label_PvEBasicGold.color = ( mBattleEndDataStageResult.m_kDefaultInfo.m_nDestroyGold >= 0 ) ? myColor: Color.red;
		Label_PvEBasicMana.color = ( mBattleEndDataStageResult.m_kDefaultInfo.m_nDestroyManaStone >= 0 ) ? myColor: Color.red;
		Label_PvEBasicSoul.color = ( mBattleEndDataStageResult.m_kDefaultInfo.m_nDestroySoul >= 0 ) ? myColor: Color.red;
		
		Label_PvEBasicGold.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kDefaultInfo.m_nDestroyGold, true );
		Label_PvEBasicMana.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kDefaultInfo.m_nDestroyManaStone, true );
		Label_PvEBasicSoul.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kDefaultInfo.m_nDestroySoul, true );
		
		Label_PvEFirstClearGold.color = ( mBattleEndDataStageResult.m_kFirstClearInfo.m_nDestroyGold >= 0 ) ? myColor: Color.red;
		Label_PvEFirstClearMana.color = ( mBattleEndDataStageResult.m_kFirstClearInfo.m_nDestroyManaStone >= 0 ) ? myColor: Color.red;
		Label_PvEFirstClearSoul.color = ( mBattleEndDataStageResult.m_kFirstClearInfo.m_nDestroySoul >= 0 ) ? myColor: Color.red;
		
		Label_PvEFirstClearGold.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kFirstClearInfo.m_nDestroyGold, true );
		Label_PvEFirstClearMana.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kFirstClearInfo.m_nDestroyManaStone, true );
		Label_PvEFirstClearSoul.text = Utility.ConvertToMoneyString( mBattleEndDataStageResult.m_kFirstClearInfo.m_nDestroySoul, true );
		
		Label_PvEMinigamePoint.text = "X " + mBattleEndDataStageResult.m_byAddMiniGamePoint.ToString();

		Obj_PvEAddResource.SetActive( false );
		Obj_PvEAddHero.SetActive( false );
		Obj_PvEAddItem.SetActive( false );
		Obj_PvEAddNoBonus.SetActive( false );
		
		ShowHeroDeathInfo();
		
		if ( HeroTiredController.Instance != null ) {
			
			for ( int i = 0; i < mBattleEndDataStageResult.m_kRecoveryHeroList.elementVector.Count; ++i ) {
				
				HeroTiredController.Instance.AddTiredHero( mBattleEndDataStageResult.m_kRecoveryHeroList.elementVector[i].m_llHeroIdentity, mBattleEndDataStageResult.m_kRecoveryHeroList.elementVector[i].m_nRemainSec );
			}
		}
		
		Invoke("PvEProcessAddReward", 1.5f );
	}
	
	/// <summary>
	/// `this == null` uses Unity's overloaded comparison, which is true once the component has been
	/// destroyed, so a late Invoke after destruction does nothing.
	/// </summary>
	void PvEProcessAddReward() {

		if ( this == null ) {
			return;
		}

		if ( gameObject == null ) {
			return;
		}

		// Stays true until some add reward is found; true at the end switches on the no-bonus
		// object. Gold, mana stone, soul and cash share one resource slot, so when several are
		// positive the last one checked wins: gold 100 plus soul 5 shows the soul icon with 5.
		bool bAddReward = true;

		{
			if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardGold > 0 ) {
				bAddReward = false;
				Obj_PvEAddResource.SetActive( true );
				Spr_PvEAddResourceImage.spriteName = "IconGold00";
				Label_PvEAddResourceCount.text = mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardGold.ToString();
			}

			if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardManaStone > 0 ) {
				bAddReward = false;
				Obj_PvEAddResource.SetActive( true );
				Spr_PvEAddResourceImage.spriteName = "IconManaStone00";
				Label_PvEAddResourceCount.text = mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardManaStone.ToString();
			}

			if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewrdSoul > 0 ) {
				bAddReward = false;
				Obj_PvEAddResource.SetActive( true );
				Spr_PvEAddResourceImage.spriteName = "IconSoul00";
				Label_PvEAddResourceCount.text = mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewrdSoul.ToString();
			}

			if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewrdCashPoint > 0 ) {
				bAddReward = false;
				Obj_PvEAddResource.SetActive( true );
				Spr_PvEAddResourceImage.spriteName = "IconCrystal00";
				Label_PvEAddResourceCount.text = mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewrdCashPoint.ToString();
			}
			
			// A positive item index means an item reward; atlas and sprite come from the item base
			// row, and the label is the name plus " X count".
			if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex > 0 ) {
				bAddReward = false;
				Obj_PvEAddItem.SetActive( true );
				Spr_PvEAddItemImage.atlas = BundleResources.Load( "Atlases/" + TableManager.GetItemBase( mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex ).AtlasName, typeof(UIAtlas) ) as UIAtlas;
				Spr_PvEAddItemImage.spriteName = TableManager.GetItemBase( mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex ).SpriteName;
				Label_PvEAddItemName.text = TableManager.GetItemName( mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex );
				Label_PvEAddItemName.text += " X " + mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nCount.ToString();
			}
			
			if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex > 0 ) {
				bAddReward = false;
				Obj_PvEAddHero.SetActive( true );
				Spr_PvEAddHeroImage.atlas = BundleResources.Load( "Atlases/" + TableManager.GetHeroResource( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex ).AtlasName, typeof(UIAtlas) ) as UIAtlas;
				Spr_PvEAddHeroImage.spriteName = TableManager.GetHeroResource( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex ).SpriteName1;
				Label_PvEAddHeroName.text = TableManager.GetHeroName( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex );
				// The class line is a run of '&' characters, one per grade, built by
				// ChangeGradeToStarNoBlank.
				Label_PvEAddHeroClass.text = ChangeGradeToStarNoBlank(  TableManager.GetHeroBase( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex ).Class, 
				                                                        TableManager.GetHeroBase( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex ).MaxClass );
			}
			
			if ( bAddReward == true ) {
				Obj_PvEAddNoBonus.SetActive( true );
			}
		}

		// The reward chain ends in OnFinishedRewardEffect 1.5 s after the add reward appears.
		Invoke("OnFinishedRewardEffect", 1.5f );
	}
	
	/// <summary>
	/// Ignored while a tutorial plays. Disables the animator so it stops driving the panel, then
	/// forces each skip object into its end state by list index, using fixed scales such as
	/// 844x280. The add-reward display is rebuilt from cleared slots, and OnFinishedRewardEffect is
	/// invoked with zero delay.
	/// </summary>
	public void PvEEffectSkip() {

		if ( GlobalData.Instance != null && GlobalData.Instance.IsTutorialPlaying ) {
			return;
		}

		PvEResultAni.enabled = false;
		
		for (int i = 0; i < kPvEResultSkipObject.Count; ++i)
		{
			
			if ( kPvEResultSkipObject[i] == null ) {
				continue;
			}
			
			if( i == 0 ) kPvEResultSkipObject[i].SetActive( true );
			
			if( i == 1 ) kPvEResultSkipObject[i].transform.localScale = new Vector3(844.0f,280.0f,1.0f);
			if( i == 2 ) kPvEResultSkipObject[i].transform.localScale = new Vector3(844.0f,280.0f,1.0f);
			if( i == 3 ) kPvEResultSkipObject[i].transform.localScale = new Vector3(600.0f,2.0f,1.0f);
			
			if( i == 4 ) kPvEResultSkipObject[i].SetActive( true );
			if( i == 5 ) kPvEResultSkipObject[i].SetActive( false );
			
			if( i == 6 )
			{
				kPvEResultSkipObject[i].SetActive( true );
			}
			if( i == 7 )
			{
				kPvEResultSkipObject[i].SetActive( true );
				kPvEResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
			}
			
			if( i == 8 )
			{
				kPvEResultSkipObject[i].SetActive( false );
				kPvEResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
			}
			
			if( i == 9 )
			{
				kPvEResultSkipObject[i].SetActive( true );
				kPvEResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
			}
			
			if( i == 10 )
			{
				kPvEResultSkipObject[i].SetActive( false );
				kPvEResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
			}
			
			if( i == 11 )
			{
				kPvEResultSkipObject[i].SetActive( true );
				kPvEResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
			}
			if( i == 12 )
			{
				kPvEResultSkipObject[i].SetActive( false );
				kPvEResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
			}
			
			if( i == 13 ) kPvEResultSkipObject[i].SetActive( true );
			if( i == 14 ) kPvEResultSkipObject[i].SetActive( true );
			if( i == 15 ) kPvEResultSkipObject[i].SetActive( true );
		}
		
		{
			Obj_PvEAddResource.SetActive( false );
			Obj_PvEAddHero.SetActive( false );
			Obj_PvEAddItem.SetActive( false );
			Obj_PvEAddNoBonus.SetActive( false );
			bool bAddReward = true;

			{
				if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardGold > 0 ) {
					bAddReward = false;
					Obj_PvEAddResource.SetActive( true );
					Spr_PvEAddResourceImage.spriteName = "IconGold00";
					Label_PvEAddResourceCount.text = mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardGold.ToString();
				}

				if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardManaStone > 0 ) {
					bAddReward = false;
					Obj_PvEAddResource.SetActive( true );
					Spr_PvEAddResourceImage.spriteName = "IconManaStone00";
					Label_PvEAddResourceCount.text = mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardManaStone.ToString();
				}

				if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewrdSoul > 0 ) {
					bAddReward = false;
					Obj_PvEAddResource.SetActive( true );
					Spr_PvEAddResourceImage.spriteName = "IconSoul00";
					Label_PvEAddResourceCount.text = mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewrdSoul.ToString();
				}

				if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewrdCashPoint > 0 ) {
					bAddReward = false;
					Obj_PvEAddResource.SetActive( true );
					Spr_PvEAddResourceImage.spriteName = "IconCrystal00";
					Label_PvEAddResourceCount.text = mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewrdCashPoint.ToString();
				}

				if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex > 0 ) {
					bAddReward = false;
					Obj_PvEAddItem.SetActive( true );
					Spr_PvEAddItemImage.atlas = BundleResources.Load( "Atlases/" + TableManager.GetItemBase( mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex ).AtlasName, typeof(UIAtlas) ) as UIAtlas;
					Spr_PvEAddItemImage.spriteName = TableManager.GetItemBase( mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex ).SpriteName;
					Label_PvEAddItemName.text = TableManager.GetItemName( mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex );
					Label_PvEAddItemName.text += " X " + mBattleEndDataStageResult.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nCount.ToString();
				}

				if ( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex > 0 ) {
					bAddReward = false;
					Obj_PvEAddHero.SetActive( true );
					Spr_PvEAddHeroImage.atlas = BundleResources.Load( "Atlases/" + TableManager.GetHeroResource( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex ).AtlasName, typeof(UIAtlas) ) as UIAtlas;
					Spr_PvEAddHeroImage.spriteName = TableManager.GetHeroResource( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex ).SpriteName1;
					Label_PvEAddHeroName.text = TableManager.GetHeroName( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex );
					Label_PvEAddHeroClass.text = ChangeGradeToStarNoBlank(  TableManager.GetHeroBase( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex ).Class, 
					                                                        TableManager.GetHeroBase( mBattleEndDataStageResult.m_kAddRewardInfo.m_nAddRewardHeroIndex ).MaxClass );
				}

				if ( bAddReward == true ) {
					Obj_PvEAddNoBonus.SetActive( true );
				}
			}
		}

		Invoke("OnFinishedRewardEffect", 0f );
	}
	
	/// <summary>
	/// Defence stage version of the skip: ignored during a tutorial, disables the animator, sets
	/// kDefencePvEResultSkipObject by index, rebuilds the win/lose and item display as
	/// StartShowDefencePvEReward does, and jumps straight to ShowDefencePvETouchToNext.
	/// </summary>
	public void DefencePvEEffectSkip() {

		if ( GlobalData.Instance != null && GlobalData.Instance.IsTutorialPlaying ) {
			return;
		}

		DefencePvEResultAni.enabled = false;
		
		for ( int i = 0; i < kDefencePvEResultSkipObject.Count; ++i ) {
			
			if ( kDefencePvEResultSkipObject[i] == null ) {
				continue;
			}
			
			if ( i == 0 )	kDefencePvEResultSkipObject[i].SetActive( true );
			
			if ( i == 1 )	kDefencePvEResultSkipObject[i].SetActive( true );
			if ( i == 2 )	{
				kDefencePvEResultSkipObject[i].SetActive( true );
				kDefencePvEResultSkipObject[ i ].transform.localScale = new Vector3(420.0f,100.0f,1.0f);
			}
			if ( i == 3 )	{
				kDefencePvEResultSkipObject[i].SetActive( true );
				kDefencePvEResultSkipObject[ i ].transform.localScale = new Vector3(420.0f,100.0f,1.0f);
			}
			
			if ( i == 4 )	kDefencePvEResultSkipObject[i].SetActive( false );
			
			if ( i == 5 )	kDefencePvEResultSkipObject[i].SetActive( true );
			if ( i == 6 )	{
				kDefencePvEResultSkipObject[i].SetActive( true );
			}
			
			if ( i == 7 ) {
				kDefencePvEResultSkipObject[i].SetActive( true );
				kDefencePvEResultSkipObject[ i ].transform.localScale = new Vector3(1,1,1);
			}
			
			if ( i == 8 )	{
				kDefencePvEResultSkipObject[i].SetActive( false );
			}
			
			if ( i == 9 ) {
				kDefencePvEResultSkipObject[i].SetActive( true );
				kDefencePvEResultSkipObject[ i ].transform.localScale = new Vector3(1,1,1);
			}
			
			if ( i == 10 ) {
				kDefencePvEResultSkipObject[i].SetActive( false );
			}
		}
		
		// Both outcome objects are cleared first, so only the current outcome remains switched on.
		Obj_WinObject.SetActive( false );
		Obj_LoseObject.SetActive( false );
		
		if ( mIsWin == true )
		{
			Obj_WinObject.SetActive( true );
			TBL.WD_DefenceStage.Base.Values kDSBase = TableManager.GetDefencestage( NetBattleData.Instance.CurrentDefenceStage );
			if ( kDSBase != null )
			{
				int nItemIndex = TableManager.GetMailBox( kDSBase.MailBoxIndex ).ItemIndex;
				Obj_ItemReward.SetActive( true );
				TBL.WD_Item.ItemInfo.Values itemInfo = TableManager.GetItemInfoByIndex( nItemIndex );
				if ( itemInfo != null )
				{
					Spr_RewardItemImage.atlas = BundleResources.Load( "Atlases/" + itemInfo.AtlasName, typeof(UIAtlas) ) as UIAtlas;
					Spr_RewardItemImage.spriteName = itemInfo.SpriteName;
					
					WD_Define.GIFT_CATEGORY eType = ( WD_Define.GIFT_CATEGORY )System.Enum.Parse(typeof(WD_Define.GIFT_CATEGORY), TableManager.GetMailBox( kDSBase.MailBoxIndex ).GiftCategory);
					
					string szItemCount = TableManager.GetItemName( nItemIndex );
					
					switch ( eType )
					{
					case WD_Define.GIFT_CATEGORY.GC_GOLD :
						szItemCount = szItemCount + " " + TableManager.GetMailBox( kDSBase.MailBoxIndex ).Gold.ToString();
						break;
					case WD_Define.GIFT_CATEGORY.GC_MANASTONE :
						szItemCount = szItemCount + " " + TableManager.GetMailBox( kDSBase.MailBoxIndex ).Manastone.ToString();
						break;
					case WD_Define.GIFT_CATEGORY.GC_SOUL :
						szItemCount = szItemCount + " " + TableManager.GetMailBox( kDSBase.MailBoxIndex ).Soul.ToString();
						break;
					case WD_Define.GIFT_CATEGORY.GC_CASHPOINT :
						szItemCount = szItemCount.Replace( "%1", TableManager.GetMailBox( kDSBase.MailBoxIndex ).Cash.ToString() );
						break;
					case WD_Define.GIFT_CATEGORY.GC_STAGEKEY :
						szItemCount = szItemCount + " x" + TableManager.GetMailBox( kDSBase.MailBoxIndex ).Count.ToString();
						break;
					case WD_Define.GIFT_CATEGORY.GC_ITEM :
					case WD_Define.GIFT_CATEGORY.GC_HERO :
					case WD_Define.GIFT_CATEGORY.GC_HERO_SUMMON :
					case WD_Define.GIFT_CATEGORY.GC_GEM_SUMMON :
					case WD_Define.GIFT_CATEGORY.GC_BUFF :
						szItemCount = szItemCount + " x" + TableManager.GetMailBox( kDSBase.MailBoxIndex ).Count.ToString();
						break;
					default:
						break;
					}
					
					Label_ItemName.text = szItemCount;
				}
			}
		}
		else
		{
			Obj_LoseObject.SetActive( true );
		}

		Invoke( "ShowDefencePvETouchToNext", 0 );
	}
		
	/// <summary>
	/// Returns early when the record for the local side is missing, for example after HideResult
	/// cleared it. The attacker panel shows battle point, acquired, plunderable and destroyed
	/// resources, minigame coins, tired heroes and hero deaths; the defender panel shows destroy
	/// rate, play time, minigame count and a build-dependent reward. Both schedule
	/// PvPProcessAddReward 2 s later.
	/// </summary>
	public void StartShowPvPRewardEffect() {
		
		if ( mIsAttacker == true ) {
			if ( mBattleEndDataPvPAttavker == null ) {
				
				return;
			}
		}
		else {
			if ( mBattleEndDataPvPDefender == null ) {
				
				return;
			}
		}
		
		// The skip button comes on before the activeSelf check, so it is set even while the panel
		// is hidden.
		Obj_PvPResultSkip.SetActive( true );
		
		Color32 color = new Color32( 246, 191, 40, 255 );
		Color myColor = (Color)( color );
		
		if ( gameObject.activeSelf == false ) {
			return;
		}
		
		TweenPlayWithActive( Obj_PvPResult );
		
		if ( mIsAttacker == true ) {
			PvPResultAni.runtimeAnimatorController = PvPAttackerController;
			PvPResultAni.enabled = true;

			Label_PvPBP.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_nAddBattlePoint, false );
			Label_PvPBP_White.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_nAddBattlePoint, false );
			Label_PvPGold.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kAcquireResourceInfo.m_nAcquireGold, false );
			Label_PvPMana.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kAcquireResourceInfo.m_nAcquireManaStone, false );
			Label_PvPSoul.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kAcquireResourceInfo.m_nAcquireSoul, false );
			
			Label_PvPGold_White.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kAcquireResourceInfo.m_nAcquireGold, false );
			Label_PvPMana_White.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kAcquireResourceInfo.m_nAcquireManaStone, false );
			Label_PvPSoul_White.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kAcquireResourceInfo.m_nAcquireSoul, false );

			// Plunderable and destroyed amounts use the gold tint when zero or more and red when
			// negative, as on the PvE panel.
			Label_PvPPlunderGold.color = ( mBattleEndDataPvPAttavker.m_kPlunderInfo.m_nPlunderableGold >= 0 ) ? myColor: Color.red;
			Label_PvPPlunderMana.color = ( mBattleEndDataPvPAttavker.m_kPlunderInfo.m_nPlunderableManaStone >= 0 ) ? myColor: Color.red;
			Label_PvPPlunderSoul.color = ( mBattleEndDataPvPAttavker.m_kPlunderInfo.m_nPlunderableSoul >= 0 ) ? myColor: Color.red;
			
			Label_PvPPlunderGold.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kPlunderInfo.m_nPlunderableGold, true );
			Label_PvPPlunderMana.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kPlunderInfo.m_nPlunderableManaStone, true );
			Label_PvPPlunderSoul.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kPlunderInfo.m_nPlunderableSoul, true );
			
			Label_PvPDestroyGold.color = ( mBattleEndDataPvPAttavker.m_kDestroyInfo.m_nDestroyGold >= 0 ) ? myColor: Color.red;
			Label_PvPDestroyMana.color = ( mBattleEndDataPvPAttavker.m_kDestroyInfo.m_nDestroyManaStone >= 0 ) ? myColor: Color.red;
			Label_PvPDestroySoul.color = ( mBattleEndDataPvPAttavker.m_kDestroyInfo.m_nDestroySoul >= 0 ) ? myColor: Color.red;

			Label_PvPDestroyGold.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kDestroyInfo.m_nDestroyGold, true );
			Label_PvPDestroyMana.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kDestroyInfo.m_nDestroyManaStone, true );
			Label_PvPDestroySoul.text = Utility.ConvertToMoneyString( mBattleEndDataPvPAttavker.m_kDestroyInfo.m_nDestroySoul, true );
			
			Label_PvPMinigameCoin.text = "X " + mBattleEndDataPvPAttavker.m_byAddMiniGamePoint.ToString();

			Obj_PvPAddResource.SetActive( false );
			Obj_PvPAddHero.SetActive( false );
			Obj_PvPAddItem.SetActive( false );
			
			if ( HeroTiredController.Instance != null ) {
				
				for ( int i = 0; i < mBattleEndDataPvPAttavker.m_kRecoveryHeroList.elementVector.Count; ++i ) {
					
					HeroTiredController.Instance.AddTiredHero( mBattleEndDataPvPAttavker.m_kRecoveryHeroList.elementVector[i].m_llHeroIdentity, mBattleEndDataPvPAttavker.m_kRecoveryHeroList.elementVector[i].m_nRemainSec );
				}
			}
			
			ShowHeroDeathInfo();
			
			Invoke("PvPProcessAddReward", 2.0f );
		}
		else {

			PvPResultAni.runtimeAnimatorController = PvPDefenderController;
			PvPResultAni.enabled = true;
			
			Label_PvPBP.text = Utility.ConvertToMoneyString( mBattleEndDataPvPDefender.m_nAddBattlePoint, false );
			Label_PvPBP_White.text = Utility.ConvertToMoneyString( mBattleEndDataPvPDefender.m_nAddBattlePoint, false );
			Label_PvPGold.text = Utility.ConvertToMoneyString( mBattleEndDataPvPDefender.m_kAcquireResourceInfo.m_nAcquireGold, false );
			Label_PvPMana.text = Utility.ConvertToMoneyString( mBattleEndDataPvPDefender.m_kAcquireResourceInfo.m_nAcquireManaStone, false );
			Label_PvPSoul.text = Utility.ConvertToMoneyString( mBattleEndDataPvPDefender.m_kAcquireResourceInfo.m_nAcquireSoul, false );
			
			Label_PvPGold_White.text = Utility.ConvertToMoneyString( mBattleEndDataPvPDefender.m_kAcquireResourceInfo.m_nAcquireGold, false );
			Label_PvPMana_White.text = Utility.ConvertToMoneyString( mBattleEndDataPvPDefender.m_kAcquireResourceInfo.m_nAcquireManaStone, false );
			Label_PvPSoul_White.text = Utility.ConvertToMoneyString( mBattleEndDataPvPDefender.m_kAcquireResourceInfo.m_nAcquireSoul, false );
			
			byte DestroyRate = ( byte )NetBattleData.Instance.BattleDestroyRate.get();
			
			Label_DefenderPvPDestroyRate.text = DestroyRate + "%";
			Label_DefenderPvPPlayTime.text = Utility.SecondTimeToString( fDefenderPvPPlayTime );
			
			Obj_DefencePvPCrystal.SetActive( false );
			Label_DefenderPvPMinigameCount.text = "X " + mBattleEndDataPvPDefender.m_byAddMiniGamePoint.ToString();
			
			// Builds other than Thailand show the soul reward from m_nRealEnterSoulReward;
			// Thailand builds show the acquired cash point with the crystal icon.
			if ( GlobalData.Instance.mBuildType != BuildType.Thailand ) {
				Spr_DefenderPvPRewardImage.spriteName = "IconSoul00";
				Label_DefenderPvPCrystalCount.text = mBattleEndDataPvPDefender.m_nRealEnterSoulReward.ToString();
			}
			else {
				Spr_DefenderPvPRewardImage.spriteName = "IconCrystal00";
				Label_DefenderPvPCrystalCount.text = mBattleEndDataPvPDefender.m_kAcquireResourceInfo.m_nAcquireCashPoint.ToString();
			}
			
			Label_PvPMinigameCoin.text = "X " + mBattleEndDataPvPDefender.m_byAddMiniGamePoint.ToString();
			
			Invoke("PvPProcessAddReward", 2.0f );
		}
	}
	
	/// <summary>
	/// Attacker: same slot rules as the PvE add reward, with the last positive resource shown in
	/// the single resource slot, but without a no-bonus object. Defender: only reveals the crystal
	/// or soul reward object. Both end in OnFinishedRewardEffect after 1.5 s.
	/// </summary>
	void PvPProcessAddReward() {
		
		if ( mIsAttacker == true ) {
			{
				if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardGold > 0 ) {
					Obj_PvPAddResource.SetActive( true );
					Spr_PvPAddResourceImage.spriteName = "IconGold00";
					Label_PvPAddResourceCount.text = mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardGold.ToString();
				}
				
				if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardManaStone > 0 ) {
					Obj_PvPAddResource.SetActive( true );
					Spr_PvPAddResourceImage.spriteName = "IconManaStone00";
					Label_PvPAddResourceCount.text = mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardManaStone.ToString();
				}
				
				if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewrdSoul > 0 ) {
					Obj_PvPAddResource.SetActive( true );
					Spr_PvPAddResourceImage.spriteName = "IconSoul00";
					Label_PvPAddResourceCount.text = mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewrdSoul.ToString();
				}
				
				if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewrdCashPoint > 0 ) {
					Obj_PvPAddResource.SetActive( true );
					Spr_PvPAddResourceImage.spriteName = "IconCrystal00";
					Label_PvPAddResourceCount.text = mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewrdCashPoint.ToString();
				}
				
				// 추가 보상에 아이템이 포함 되어 있으면 추가 아이템 이미지와 이름.
				if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex > 0 ) {
					Obj_PvPAddItem.SetActive( true );
					Spr_PvPAddItemImage.atlas = BundleResources.Load( "Atlases/" + TableManager.GetItemBase( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex ).AtlasName, typeof(UIAtlas) ) as UIAtlas;
					Spr_PvPAddItemImage.spriteName = TableManager.GetItemBase( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex ).SpriteName;
					Label_PvPAddItemName.text = TableManager.GetItemName( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex );
					Label_PvPAddItemName.text += " X " + mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nCount.ToString();
				}
				
				// 추가 보상에 영웅 캐릭터가 포함 되어 있으면 해당 캐릭터 이미지와 클래스 이름.
				if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex > 0 ) {
					Obj_PvPAddHero.SetActive( true );
					Spr_PvPAddHeroImage.atlas = BundleResources.Load( "Atlases/" + TableManager.GetHeroResource( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex ).AtlasName, typeof(UIAtlas) ) as UIAtlas;
					Spr_PvPAddHeroImage.spriteName = TableManager.GetHeroResource( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex ).SpriteName1;
					Label_PvPAddHeroName.text = TableManager.GetHeroName( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex );
					Label_PvPAddHeroClass.text = ChangeGradeToStarNoBlank( TableManager.GetHeroBase( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex ).Class,
																			TableManager.GetHeroBase( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex ).MaxClass );
				}
			}

			Invoke("OnFinishedRewardEffect", 1.5f );
		}
		else {
			
			Obj_DefencePvPCrystal.SetActive( true );
			Invoke("OnFinishedRewardEffect", 1.5f );
		}
	}
	
	/// <summary>
	/// Returns one '&amp;' per grade after clamping to UnitManager's MaxHeroGrade: grade 3 →
	/// "&amp;&amp;&amp;", a grade above the maximum gives the maximum count, and zero or a negative
	/// grade gives an empty string.
	/// </summary>
	string ChangeGradeToStarNoBlank( int Grade, int MaxGrade ) {
		
		string szGrad = string.Empty;
		
		if(Grade >= UnitManager.Instance.MaxHeroGrade)
			Grade = UnitManager.Instance.MaxHeroGrade;
		if(MaxGrade >= UnitManager.Instance.MaxHeroGrade)
			MaxGrade = UnitManager.Instance.MaxHeroGrade;
		
		// 빈공간 없이 별이 채워진 상태로 만든다.
		for ( int i = 0; i < Grade; ++i ) {
			szGrad = szGrad + "&";
		}
		
		return szGrad;
	}
	
	/// <summary>
	/// Ignored during a tutorial. For the attacker it stops the animator, sets kPvPResultSkipObject
	/// by index, repeats the add-reward display and calls OnFinishedRewardEffect with zero delay.
	/// For the defender it does the same with kPvPDefenderResultSkipObject, indices 0 to 26, and no
	/// add-reward step.
	/// </summary>
	public void PvPEffectSkip() {

		if ( GlobalData.Instance != null && GlobalData.Instance.IsTutorialPlaying ) {
			return;
		}

		if ( mIsAttacker == true ) {
			
			PvPResultAni.enabled = false;
			
			for ( int i = 0; i < kPvPResultSkipObject.Count; ++i )
			{
				
				if ( kPvPResultSkipObject[i] == null ) {
					continue;
				}
				
				if ( i == 0 ) 	kPvPResultSkipObject[i].SetActive( true );
				
				if ( i == 1 ) 	kPvPResultSkipObject[i].transform.localScale = new Vector3(844.0f,280.0f,1.0f);
				if ( i == 2 ) 	kPvPResultSkipObject[i].transform.localScale = new Vector3(844.0f,280.0f,1.0f);
				if ( i == 3 ) 	kPvPResultSkipObject[i].transform.localScale = new Vector3(600.0f,2.0f,1.0f);
				
				if ( i == 4 ) 	kPvPResultSkipObject[i].SetActive( true );
				if ( i == 5 ) 	kPvPResultSkipObject[i].SetActive( false );

				if ( i == 6 ) {
					kPvPResultSkipObject[i].SetActive( true );
				}
				
				if ( i == 7 ) 	kPvPResultSkipObject[i].SetActive( false );
				
				if ( i == 8 )
				{
					kPvPResultSkipObject[i].SetActive( true );
					kPvPResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
				}
				if ( i == 9 )
				{
					kPvPResultSkipObject[i].SetActive( false );
					kPvPResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
				}
				
				if ( i == 10 )
				{
					kPvPResultSkipObject[i].SetActive( true );
					kPvPResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
				}
				if ( i == 11 )
				{
					kPvPResultSkipObject[i].SetActive( false );
					kPvPResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
				}
				
				if ( i == 12 )
				{
					kPvPResultSkipObject[i].SetActive( true );
					kPvPResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
				}
				if ( i == 13 )
				{
					kPvPResultSkipObject[i].SetActive( false );
					kPvPResultSkipObject[i].transform.localScale = new Vector3(1,1,1);
				}
				
				if ( i == 14 ) 	kPvPResultSkipObject[i].SetActive( true );
				if ( i == 15 ) 	kPvPResultSkipObject[i].SetActive( true );
				if ( i == 16 ) 	kPvPResultSkipObject[i].SetActive( true );
				
				if ( i == 17 ) {
					kPvPResultSkipObject[i].SetActive( true );
					kPvPResultSkipObject[i].transform.localScale = new Vector3(1.2f,1.2f,1.2f);
				}
				
				if ( i == 18 ) {
					kPvPResultSkipObject[i].SetActive( true );
					kPvPResultSkipObject[i].transform.localScale = new Vector3(30,30,1);
				}
				
				if ( i == 19 ) 	kPvPResultSkipObject[i].SetActive( true );
				
				if ( i == 20 )	{
					kPvPResultSkipObject[i].SetActive( false );
					kPvPResultSkipObject[i].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				}
			}
			
			// Add-reward slots are not cleared here first; StartShowPvPRewardEffect already hid
			// them when the panel opened.
			if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardGold > 0 ) {
				Obj_PvPAddResource.SetActive( true );
				Spr_PvPAddResourceImage.spriteName = "IconGold00";
				Label_PvPAddResourceCount.text = mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardGold.ToString();
			}
			
			if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardManaStone > 0 ) {
				Obj_PvPAddResource.SetActive( true );
				Spr_PvPAddResourceImage.spriteName = "IconManaStone00";
				Label_PvPAddResourceCount.text = mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardManaStone.ToString();
			}
			
			if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewrdSoul > 0 ) {
				Obj_PvPAddResource.SetActive( true );
				Spr_PvPAddResourceImage.spriteName = "IconSoul00";
				Label_PvPAddResourceCount.text = mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewrdSoul.ToString();
			}
			
			if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewrdCashPoint > 0 ) {
				Obj_PvPAddResource.SetActive( true );
				Spr_PvPAddResourceImage.spriteName = "IconCrystal00";
				Label_PvPAddResourceCount.text = mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewrdCashPoint.ToString();
			}
			
			// 추가 보상에 아이템이 포함 되어 있으면 추가 아이템 이미지와 이름.
			if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex > 0 ) {
				Obj_PvPAddItem.SetActive( true );
				Spr_PvPAddItemImage.atlas = BundleResources.Load( "Atlases/" + TableManager.GetItemBase( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex ).AtlasName, typeof(UIAtlas) ) as UIAtlas;
				Spr_PvPAddItemImage.spriteName = TableManager.GetItemBase( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex ).SpriteName;
				Label_PvPAddItemName.text = TableManager.GetItemName( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nIndex );
				Label_PvPAddItemName.text += " X " + mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_kAddRewardItemInfo.m_nCount.ToString();
			}
			
			// 추가 보상에 영웅 캐릭터가 포함 되어 있으면 해당 캐릭터 이미지와 클래스 이름.
			if ( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex > 0 ) {
				Obj_PvPAddHero.SetActive( true );
				Spr_PvPAddHeroImage.atlas = BundleResources.Load( "Atlases/" + TableManager.GetHeroResource( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex ).AtlasName, typeof(UIAtlas) ) as UIAtlas;
				Spr_PvPAddHeroImage.spriteName = TableManager.GetHeroResource( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex ).SpriteName1;
				Label_PvPAddHeroName.text = TableManager.GetHeroName( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex );
				Label_PvPAddHeroClass.text = ChangeGradeToStarNoBlank( TableManager.GetHeroBase( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex ).Class,
																	  TableManager.GetHeroBase( mBattleEndDataPvPAttavker.m_kAddRewardInfo.m_nAddRewardHeroIndex ).MaxClass );
			}
			
			Invoke("OnFinishedRewardEffect", 0f);
		}
		else {
			
			PvPResultAni.enabled = false;
			
			for ( int i = 0; i < kPvPDefenderResultSkipObject.Count; ++i )
			{
				
				if ( kPvPDefenderResultSkipObject[i] == null ) {
					continue;
				}
				
				if ( i == 0 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
				
				if ( i == 1 ) 	kPvPDefenderResultSkipObject[i].transform.localScale = new Vector3(844.0f,280.0f,1.0f);
				if ( i == 2 ) 	kPvPDefenderResultSkipObject[i].transform.localScale = new Vector3(844.0f,280.0f,1.0f);
				if ( i == 3 ) 	kPvPDefenderResultSkipObject[i].transform.localScale = new Vector3(600.0f,2.0f,1.0f);
				
				if ( i == 4 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
				if ( i == 5 ) 	kPvPDefenderResultSkipObject[i].SetActive( false );
				if ( i == 6 ) 	kPvPDefenderResultSkipObject[i].SetActive( false );
				if ( i == 7 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
				if ( i == 8 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
				if ( i == 9 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
				if ( i == 10 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );

				if ( i == 11 ) {
					kPvPDefenderResultSkipObject[ i ].SetActive( true );
					kPvPDefenderResultSkipObject[ i ].transform.localScale = new Vector3(1,1,1);
				}

				if ( i == 12 ) {
					kPvPDefenderResultSkipObject[i].SetActive( false );
					kPvPDefenderResultSkipObject[ i ].transform.localScale = new Vector3(1,1,1);
				}

				if ( i == 13 ) {
					kPvPDefenderResultSkipObject[ i ].SetActive( true );
					kPvPDefenderResultSkipObject[ i ].transform.localScale = new Vector3(1,1,1);
				}

				if ( i == 14 ) {
					kPvPDefenderResultSkipObject[ i ].SetActive( false );
					kPvPDefenderResultSkipObject[ i ].transform.localScale = new Vector3(1,1,1);
				}

				if ( i == 15 ) {
					kPvPDefenderResultSkipObject[ i ].SetActive( true );
					kPvPDefenderResultSkipObject[ i ].transform.localScale = new Vector3(1,1,1);
				}

				if ( i == 16 ) {
					kPvPDefenderResultSkipObject[ i ].SetActive( false );
					kPvPDefenderResultSkipObject[ i ].transform.localScale = new Vector3(1,1,1);
				}
				
				if ( i == 17 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
				if ( i == 18 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
				if ( i == 19 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );

				if ( i == 20 ) {
					kPvPDefenderResultSkipObject[i].SetActive( true );
					kPvPDefenderResultSkipObject[i].transform.localScale = new Vector3(1.2f,1.2f,1.2f);
				}
				
				if ( i == 21 ) {
					kPvPDefenderResultSkipObject[i].SetActive( true );
					kPvPDefenderResultSkipObject[i].transform.localScale = new Vector3(30,30,1);
				}
				
				if ( i == 22 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
				
				if ( i == 23 )	{
					kPvPDefenderResultSkipObject[i].SetActive( false );
					kPvPDefenderResultSkipObject[i].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				}

				if ( i == 24 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
				if ( i == 25 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
				if ( i == 26 ) 	kPvPDefenderResultSkipObject[i].SetActive( true );
			}

			Invoke("OnFinishedRewardEffect", 0f);
		}
	}
	
	public bool IsExistAddReward() {
		
		return false;
	}
	
	bool IsRealtimePvP() {
		
		if ( mContentsType != ResultContentsType.PvP ) {
			return false;
		}
		
		return false;
	}
	
	/// <summary>
	/// End point of every reward chain and of the skips. The back button is unlocked before the
	/// visibility check. With an add reward, tutorials show the reward text and other results show
	/// the touch-to-next prompt with its own countdown; without one, the exit buttons come from
	/// OnFinishResult.
	/// </summary>
	public void OnFinishedRewardEffect() {

		GlobalData.Instance.BackButtonLock = false;
		
		if ( gameObject.activeSelf == false ) {
			return;
		}
		if ( IsExistAddReward() == true ) {
			
			if ( mIsTutorial == true ) {

				Obj_PvPResultSkip.SetActive( false );
				Obj_PvEResultSkip.SetActive( false );
				Obj_DefencePvEResultSkip.SetActive( false );
				Obj_GuildWarResult.SetActive( false );
				Obj_ResultEnd.gameObject.SetActive( true );

				if ( mIsAttacker == true ) {
					StartCoroutine( ShowTutorialResultText( 1.0f, false ) );
				}
				else {
					StartCoroutine( ShowTutorialResultTextForDefender( 1.0f, false ) );
				}
			}
			else {
				Obj_TouchToNext.SetActive( true );
				Obj_PvPResultSkip.SetActive( false );
				Obj_PvEResultSkip.SetActive( false );
				Obj_DefencePvEResultSkip.SetActive( false );
				Obj_GuildWarResult.SetActive( false );
				UpdateTimerTextAddReward( true );
			}
		}
		else {
			// A defender tutorial result while no tutorial is playing hides the town button again
			// and shows the defender tutorial text after 1 s; every other result hides the skip
			// buttons and starts the town countdown.
			if ( mIsAttacker == false && mIsTutorial == true && GlobalData.Instance.IsTutorialPlaying == false ) {
				OnFinishResult();
				Btn_GoToTown.SetActive( false );
				StartCoroutine( ShowTutorialResultTextForDefender( 1.0f, false ) );
			}
			else {
				OnFinishResult();
				Obj_PvPResultSkip.SetActive( false );
				Obj_PvEResultSkip.SetActive( false );
				Obj_DefencePvEResultSkip.SetActive( false );
				UpdateTimerText( true );
			}
		}
	}
	
	/// <summary>
	/// Builds the final button set. Defence stage: bDefencePvEFirstClear chooses between the
	/// normal-reward button with the add-reward countdown and the town and play-again buttons.
	/// Other types start the countdown unless in a tutorial, then either show only the
	/// normal-reward button when a first-clear bonus hero is pending, or the regular exit buttons.
	/// </summary>
	void OnFinishResult() {

		if ( gameObject.activeSelf == false ) {
			return;
		}

		if ( mContentsType == ResultContentsType.DefencePvE ) {
			
			if ( bDefencePvEFirstClear == true ) {
				
				if ( Btn_GetNormalRewardDefence != null ) {
					Btn_GetNormalRewardDefence.SetActive( true );
				}

				Obj_ResultEnd.gameObject.SetActive( true );

				UpdateTimerTextAddReward( true );
			}
			else {

				if ( Btn_GetNormalRewardDefence != null ) {
					Btn_GetNormalRewardDefence.SetActive( false );
				}

				Obj_ResultEnd.gameObject.SetActive( true );
				Btn_GoToTown.gameObject.SetActive( true );
				Btn_PlayAgainDefence.SetActive( CheckDefenceStageEnterable() );
				Btn_GoToStageDefence.SetActive( false );

				UpdateTimerText( true );

				if( GlobalData.Instance.IsTutorialPlaying == true ){
					MainTutorial.Instance.OnFinishedBattleEndEffect();
				}
			}
		}
		else {
			if ( mIsTutorial == false && GlobalData.Instance.IsTutorialPlaying == false ) {
				UpdateTimerText( true );
			}
			
			if ( NewBattleUI_InBattle.Instance != null ) {
				
				if ( NewBattleUI_InBattle.Instance.FirstStageClearBonusHeroIndex > 0 ) {
					
					Btn_GoToTown.SetActive( false );
					Btn_VisitEnemy.SetActive( false );
					Btn_PlayAgain.SetActive( false );
					Btn_GoToWorldmap.SetActive( false );
					Btn_ShareFB.SetActive( false );
					Btn_TestAgain.SetActive( false );
					Btn_PlayAgainDefence.SetActive( false );
					Btn_GoToStageDefence.SetActive( false );
					
					if ( Btn_GetNormalReward != null ) {
						Btn_GetNormalReward.SetActive( true );
					}

					Obj_ResultEnd.SetActive( true );
				}
				else {

					Btn_GoToTown.SetActive( true );
					// Visit enemy only for PvP outside tutorials; play again and world map only
					// for other types with no tutorial playing, play again also needing enough
					// stage keys; Facebook share only for a PvP defender win with Facebook
					// connected.
					Btn_VisitEnemy.SetActive( ( mContentsType == ResultContentsType.PvP && mIsTutorial == false && GlobalData.Instance.IsTutorialPlaying == false ) );
					Btn_PlayAgain.SetActive( ( GlobalData.Instance.IsTutorialPlaying == false && mContentsType != ResultContentsType.PvP && CheckStageEnterable() ) );
					Btn_GoToWorldmap.SetActive( ( mContentsType != ResultContentsType.PvP && GlobalData.Instance.IsTutorialPlaying == false ) );
					Btn_ShareFB.SetActive( ( GlobalData.Instance.IsTutorialPlaying == false && mContentsType == ResultContentsType.PvP && mIsTutorial == false && mIsWin == true && mIsAttacker == false && NFreeSDKManager.Instance.IsConnectFaceBook() == true ) ? true : false );
					// The remote config can switch the share button off even when all the
					// conditions above allow it.
					if ( NFreeSDKManager.Instance.Conf.facebookpost_yn == false )
					{
						Btn_ShareFB.SetActive( false );
					}

					Btn_TestAgain.SetActive( mIsTest );
					Btn_PlayAgainDefence.SetActive( false );
					Btn_GoToStageDefence.SetActive( false );

					if ( Btn_GetNormalReward != null ) {
						Btn_GetNormalReward.SetActive( false );
					}

					Obj_ResultEnd.SetActive( true );

					if( GlobalData.Instance.IsTutorialPlaying == true ){
						MainTutorial.Instance.OnFinishedBattleEndEffect();
					}
				}
			}
		}
	}
	
	public bool IsClickTouchToNext() {
		
		return mDidClickTouchToNext;
	}

	/// <summary>
	/// Runs once per result, from the tap or from Update after 30 s. Plays each panel's tweener
	/// backward to fade it out, hides the add-reward timer, and after TWEEN_ALPHA_TIME swaps to the
	/// bonus view in OnFinishedTouchToNextEffect.
	/// </summary>
	public void OnClickTouchToNext() {
		
		if ( mDidClickTouchToNext == true ) { return; }

		mDidClickTouchToNext = true;
		
		Obj_MissionView.SetActive( false );
		Obj_TouchToNext.SetActive( false );
		
		UITweener tweener;
		
		tweener = Obj_PvEResult.GetComponent<UITweener>();
		if ( tweener != null ) {
			tweener.Reset();
			tweener.Play( false );
		}
		
		tweener = Obj_PvPResult.GetComponent<UITweener>();
		if ( tweener != null ) {
			tweener.Reset();
			tweener.Play( false );
		}
		
		tweener = Obj_DefencePvEResult.GetComponent<UITweener>();
		if ( tweener != null ) {
			tweener.Reset();
			tweener.Play( false );
		}
		
		tweener = Obj_BonusView.GetComponent<UITweener>();
		if ( tweener != null ) {
			tweener.Reset();
			tweener.Play( false );
		}
		
		tweener = Obj_Heroes.GetComponent<UITweener>();
		if ( tweener != null ) {
			tweener.Reset();
			tweener.Play( false );
		}
		
		Label_TimerGoToAddReward.gameObject.SetActive( false );
		
		Invoke( "OnFinishedTouchToNextEffect", TWEEN_ALPHA_TIME );
	}

	/// <summary>
	/// Plays the insignia sound, hides every result panel including guild war, and shows the bonus
	/// view with its scale tween enabled and its effect animation rewound and replayed from the
	/// start.
	/// </summary>
	void OnFinishedTouchToNextEffect() {

		SoundEffectModule.PlayEffect( Clip_Insignia, 0, 3 );

		Obj_EffWin.SetActive( false );
		Obj_EffLose.SetActive( false );
		Obj_StarEffect.SetActive( false );

		Obj_PvEResult.SetActive( false );
		Obj_DefencePvEResult.SetActive( false );
		Obj_PvPResult.SetActive( false );
		Obj_BonusView.SetActive( false );
		Obj_Heroes.SetActive( false );
		Obj_GuildWarResult.SetActive( false );

		View_ResultBonus.gameObject.SetActive( true );
		View_ResultBonus.Effect.gameObject.SetActive( true );
		View_ResultBonus.Effect.GetComponent<TweenScale>().enabled = true;
		
		if ( View_ResultBonus.EffectEffectAni != null ) {
			View_ResultBonus.EffectEffectAni.gameObject.SetActive( true );
			View_ResultBonus.EffectEffectAni.Rewind();
			View_ResultBonus.EffectEffectAni.Play();
		}
	}
	
	/// <summary>
	/// Defence stage: sets bDefencePvEFirstClear only when a first reward exists and the flag was
	/// off, otherwise clears it. Other types: when a first-clear bonus hero is pending, the bonus
	/// view shows that hero.
	/// </summary>
	void OnFinishBonusEffect() {
		
		if ( mContentsType == ResultContentsType.DefencePvE ) {
			
			if ( IsExistFirstRewardDefencePvE() == true && bDefencePvEFirstClear == false ) {
				
				//처음 보상 획득
				bDefencePvEFirstClear = true;
			}
			else {

				bDefencePvEFirstClear = false;
			}
		}
		else {
			
			if ( NewBattleUI_InBattle.Instance != null ) {
				
				if ( NewBattleUI_InBattle.Instance.FirstStageClearBonusHeroIndex > 0 ) {
					
					View_ResultBonus.ShowStageFirstClearBonus( NewBattleUI_InBattle.Instance.FirstStageClearBonusHeroIndex, NewBattleUI_InBattle.Instance.FirstStageClearBonusHeroIdentity );
					
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the pending first-clear hero so the next OnFinishResult takes the normal button
	/// branch, resets the screen while keeping the records, marks touch-to-next as done so any
	/// countdown goes to town, and reopens the bonus view.
	/// </summary>
	public void GetNormalReward() {
		
		if ( Btn_GetNormalReward != null ) {
			Btn_GetNormalReward.SetActive( false );
		}
		
		NewBattleUI_InBattle.Instance.FirstStageClearBonusHeroIndex = 0;
		NewBattleUI_InBattle.Instance.FirstStageClearBonusHeroIdentity = 0;
		
		HideResultForGetNext( false );
		
		mDidClickTouchToNext = true;
		OnFinishedTouchToNextEffect();
	}
	
	/// <summary>
	/// Defence stage counterpart of GetNormalReward: keeps the type as DefencePvE and goes on to
	/// the bonus view.
	/// </summary>
	public void GetNormalRewardDefence() {
		
		if ( Btn_GetNormalRewardDefence != null ) {
			Btn_GetNormalRewardDefence.SetActive( false );
		}
		
		HideResultForGetNext( false, true );
		
		mDidClickTouchToNext = true;
		OnFinishedTouchToNextEffect();
	}
	
	/// <summary>
	/// Resets without hiding the object and replays the test result with the same tutorial flag.
	/// </summary>
	void OnClickTestAgain() {
		
		HideResult( false );
		TestResult( mIsTutorial, true, true);
	}
	
	void OnClickGoToShop() {
		
		NewBattleUI_Base.Instance.GotoShop();
	}
	
	void GoToTown( int iIndex ) {
		
		NewBattleUI_Base.Instance.GotoTown();
	}
	
	/// <summary>
	/// The first tap sets mDidClickEndButton so repeated taps and the auto-exit do nothing; each
	/// path that cannot leave (socket down, not logged in) clears it so the button works again.
	/// Routes are tried in order: tutorial mode, network PvP, PvE, defence PvE, replay, tutorial
	/// battle, single test, guild war.
	/// </summary>
	public void OnClickGoToTown() {
		
		if ( mDidClickEndButton == true ) {return;}

		mDidClickEndButton = true;
		
		if ( AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		// Matching type is reset to Max before any route is chosen.
		GlobalData.Instance.mBattleMatchingType = BattleMatchingType.Max;
		
		// Tutorial mode records the rebuild start time, clears the battle tutorial flag, marks the
		// town scene, drops the PvP terrain and loads the Town level directly.
		if ( NewBattleMaster.Instance.IsTutorialMode ) {
			LevelLoadManager.SceneType = LoadingSceneType.Loading_Normal;

			if(null != RebuildUIViewController.Instance)
				RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
			HideResult( false );
			GlobalData.Instance.IsBattleTutorial = false;
			GlobalData.Instance.IsTownScene = true;
			TerrainManager.Instance.SetTerrainToPvP( null );
			LevelLoadManager.LoadLevel( "Town" );
		}
		else if ( NetBattleData.Instance.IsNetPvPType() ) {
			
			if ( GlobalData.Instance.IsLogin == false || AsyncSocket.Instance.IsConnected() == false ) {
				mDidClickEndButton = false;
				return;
			}

			GlobalData.Instance.mBattleMatchingType = BattleMatchingType.Max;
			// Network PvP leaves the battle field through the base UI instead of loading the town
			// here.
			NewBattleUI_Base.Instance.ReqLeaveFromField( true, false );
		}
		else if ( NetBattleData.Instance.IsNetPvEType() ) {
			
			if ( GlobalData.Instance.IsLogin == false || AsyncSocket.Instance.IsConnected() == false ) {
				mDidClickEndButton = false;
				return;
			}
			
			GlobalData.Instance.mBattleMatchingType = BattleMatchingType.Max;
			GoToTown( 0 );
		}
		else if ( NetBattleData.Instance.IsNetDefencePvEType() ) {
			
			if ( GlobalData.Instance.IsLogin == false || AsyncSocket.Instance.IsConnected() == false ) {
				mDidClickEndButton = false;
				return;
			}
			
			GlobalData.Instance.mBattleMatchingType = BattleMatchingType.Max;
			GoToTown( 0 );
		}
		else if ( NetBattleData.Instance.IsReplayMode ) {

			GlobalData.Instance.mBattleMatchingType = BattleMatchingType.Max;
			NewBattleUI_Base.Instance.GotoTown();
		}
		else if ( NetBattleData.Instance.IsTutorial() ) {
			
			GlobalData.Instance.mBattleMatchingType = BattleMatchingType.Max;
			NewBattleUI_Base.Instance.GotoTown();
		}
		else if ( NetBattleData.Instance.IsSingleTest() ) {
			GlobalData.Instance.mBattleMatchingType = BattleMatchingType.Max;
			// Single test only hides the result; HideResult also clears mDidClickEndButton, so the
			// screen can be used again.
			HideResult( false );
		}
		else if ( NetBattleData.Instance.IsNetGuildWarType() ) {
			
			if ( GlobalData.Instance.IsLogin == false || AsyncSocket.Instance.IsConnected() == false ) {
				mDidClickEndButton = false;
				return;
			}
			
			GlobalData.Instance.mBattleMatchingType = BattleMatchingType.Max;
			
			GoToTown( 0 );
		}
	}
	
	/// <summary>
	/// Compares the player's stage key count with the cost of the current stage at its difficulty:
	/// 2 keys against a cost of 3 returns false. Difficulties other than easy, normal and hard
	/// always pass.
	/// </summary>
	bool CheckStageEnterable() {
		if(NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
		{
			if ( UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount < TableManager.GetStageKeyCountEasy(NetBattleData.Instance.CurrentStage) ) {
				return false;
			}
		}
		else if(NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
		{
			if(UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount < TableManager.GetStageKeyCountNormal(NetBattleData.Instance.CurrentStage))
				return false;
		}
		else if(NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
		{
			if(UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount < TableManager.GetStageKeyCountHard(NetBattleData.Instance.CurrentStage))
				return false;
		}
		
		return true;
	}
	bool CheckDefenceStageEnterable() {

		return false;
	}
	
	void OnClickPlayAgainDefencePvE() {

		if ( CheckDefenceStageEnterable() == false ) {
			return;
		}

		if ( mDidClickEndButton == true ) {
			return;
		}
		
		mDidClickEndButton = true;
		
		if ( AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		if ( GlobalData.Instance.IsLogin == false || AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		
		send_proc = delegate(AsyncSocketBase.Recv_Process recv_process)
		{
			WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ kProtocol = WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ.CreateInstance();
			kProtocol.m_nDefenceStageIndex = (short)NetBattleData.Instance.CurrentDefenceStage;
			AsyncSocket.Instance.Send( kProtocol, recv_process );
		};
		
		recv_proc = delegate(object protocol)
		{
			ReaL.Protocol message = (ReaL.Protocol)protocol;
			
			if ( message.repository_id() == "WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK" )
			{
				WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK kProtocol = ( protocol as WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK );
				UserDataManager.Instance.UpdateDefenceStageKey( kProtocol.m_nKeyTotCount );
				NetBattleData.Instance.CurrentDefenceStage = NetBattleData.Instance.CurrentDefenceStage;
				TerrainManager.Instance.LoadDefenceStage(  NetBattleData.Instance.CurrentDefenceStage );
			}
			else if (message.repository_id() == "WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK" )
			{
				WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK kProtocol = ( protocol as WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK );
			}
		};
		
		error_proc = delegate(Exception error)
		{
			Exception e = error;
		};
		
		AsyncSocket.Instance.AsyncProcess( send_proc, recv_proc, error_proc );
	}
	
	/// <summary>
	/// Checks run in order: Facebook link notice, key check, double-tap guard, connection and
	/// login, then a per-difficulty key check that opens the key purchase view instead of failing
	/// silently. Only then is the join request sent.
	/// </summary>
	void OnClickPlayAgain() {
		
		// 페이스북 연동 필요 - 자동 연동 처리 에외 케이스
		if ( UserDataManager.Instance.Existed == 1 ) {
			// When UserDataManager.Existed is 1 a Facebook notice opens and nothing else happens.
			NewBattleUI_Base.Instance.OpenFacebookNoticeWindow( TableManager.GetETCString( 350001939 ) );
			return;
		}
		
		if ( CheckStageEnterable() == false ) {
			return;
		}
		
		if ( mDidClickEndButton == true ) {
			return;
		}
		
		mDidClickEndButton = true;

		if ( AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		if ( GlobalData.Instance.IsLogin == false || AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		if(NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
		{
			if ( UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount < TableManager.GetStageKeyCountEasy(NetBattleData.Instance.PvEStageIndex) ) {
				_StageKeyBuyView.Open();
				mDidClickEndButton = false;
				return;
			}
		}
		else if(NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
		{
			if(UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount < TableManager.GetStageKeyCountNormal(NetBattleData.Instance.PvEStageIndex))
			{
				_StageKeyBuyView.Open();
				mDidClickEndButton = false;
				return;
			}
		}
		else if(NetBattleData.Instance.CurrentStageLeve == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
		{
			if(UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount < TableManager.GetStageKeyCountHard(NetBattleData.Instance.PvEStageIndex))
			{
				_StageKeyBuyView.Open();
				mDidClickEndButton = false;
				return;
			}
		}
		
		
		// AsyncProcess takes three callbacks: send builds the request and sends it with the
		// receive callback, receive dispatches on the reply's repository_id, and error handles a
		// failed exchange.
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		
		// Sends the stage index and difficulty, refreshes the town population limit when a town
		// exists, and sets the matching type to StageBattle.
		send_proc = delegate(AsyncSocketBase.Recv_Process recv_process)
		{
			WD_ProtocolBattle.CBS_STAGE_JOIN_REQ kProtocol = WD_ProtocolBattle.CBS_STAGE_JOIN_REQ.CreateInstance();
			kProtocol.m_nStageIndex = (short)NetBattleData.Instance.PvEStageIndex;
			kProtocol.eLevelType = NetBattleData.Instance.CurrentStageLeve;
			AsyncSocket.Instance.Send( kProtocol, recv_process );
			
			if ( TownMaster.Instance != null ) {
				TownMaster.Instance.GetNowLimitPopulationDefaultBuilding();
			}
			
			GlobalData.Instance.mBattleMatchingType = BattleMatchingType.StageBattle;
		};
		
		recv_proc = delegate(object protocol)
		{
			ReaL.Protocol message = (ReaL.Protocol)protocol;
			
			// On ACK the result is reset, the building list cleared, a rental hero chosen, the
			// stage terrain loaded and NetBattleData set up for a PvE attack, then the battle
			// scene loads or, in the merged scene, the terrain closes.
			if ( message.repository_id() == "WD_ProtocolBattle.SBC_STAGE_JOIN_ACK" )
			{
				WD_ProtocolBattle.SBC_STAGE_JOIN_ACK kProtocol = ( protocol as WD_ProtocolBattle.SBC_STAGE_JOIN_ACK );
				
				HideResult( false );
				
				if ( NetBattleData.Instance.BattleBuildingList != null ) {
					NetBattleData.Instance.BattleBuildingList.Clear();
				}

				// The current rental is kept only when it exists and its m_bHeroRent is not 1;
				// otherwise it is dropped and a new one is picked below.
				bool bFalse = false;
				if(UserDataManager.Instance.RentHeroFriendInfo != null)
				{
					if(UserDataManager.Instance.RentHeroFriendInfo.m_bHeroRent != 1)
					{
						bFalse = true;
					}
				}

				if(bFalse == false)
				{
					UserDataManager.Instance.RentHeroFriendInfo = null;
				
					bool bFirstRentHero = false;
					int i = 0;
					// The first three table rows are matched to m_byHeroRent_1 to 3. Once a zero
					// flag is found, the row's hero becomes a FriendInfo with level 1, identity 0
					// and a table nickname, and the loop stops as soon as that hero exists in the
					// hero table.
					foreach ( TBL.WD_HeroFriend.HeroFriend_Base.Values kInfo in TBL.WD_HeroFriend.HeroFriend_Base.list ) {
						if ( i == 0 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_1 == 0 ) {
							bFirstRentHero = true;
						}
						else if ( i == 1 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_2 == 0 ) {
							bFirstRentHero = true;
						}
						else if ( i == 2 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_3 == 0 ) {
							bFirstRentHero = true;
						}
						
						if ( bFirstRentHero == true ) {
							TBL.WD_Hero.HeroBase.Values kInfo1 = TableManager.GetHeroBase( kInfo.HeroIndex );
							if ( kInfo1 != null ) {
								WD_Struct.FriendInfo kFriendInfo = new WD_Struct.FriendInfo();
								
								kFriendInfo.kLeaderHeroInfo.m_nLeaderHeroIndex = kInfo.HeroIndex;
								kFriendInfo.kLeaderHeroInfo.m_nLeaderHeroLevel = (byte)kInfo.HeroLevel;
								kFriendInfo.kLeaderHeroInfo.m_nLeaderHeroGrade = (byte)kInfo.HeroGrade;
								kFriendInfo.m_UserNick = TableManager.GetETCString( kInfo.HeroFriendName_Index );
								kFriendInfo.m_nLevel = 1;
								kFriendInfo.m_nIdentity = 0;
								
								UserDataManager.Instance.RentHeroFriendInfo = kFriendInfo;
								
								break;
							}
						}
						
						++i;
					}
					
					// With no table rental picked, the first made friend whose m_bHeroRent is 0 is
					// used; when none qualifies the rental stays null.
					if ( bFirstRentHero == false && UserDataManager.Instance.RentHeroFriendInfo == null ) {
						for ( int k = 0; k < UserDataManager.Instance.MyFriendList.elementVector.Count; ++k ) {
							if ( UserDataManager.Instance.MyFriendList.elementVector[k].m_eState != WD_Define.FRIEND_STATE.FRIEND_MADE ) {
								continue;
							}

							if ( UserDataManager.Instance.MyFriendList.elementVector[k].m_bHeroRent == 0 ) {
								UserDataManager.Instance.RentHeroFriendInfo = UserDataManager.Instance.MyFriendList.elementVector[k];
								break;
							}
						}
					}
				}
				
				short wMapIndex, wStageIndexWithinMap;
				string szMaType, szMapResource, szMaPlacement;
				// The stage base lookup supplies the map resource and placement names used to load
				// the terrain.
				TableManager.GetStageBase( NetBattleData.Instance.PvEStageIndex, out wMapIndex, out wStageIndexWithinMap, out szMaType, out szMapResource, out szMaPlacement );
				
				TerrainManager.Instance.LoadStage( szMapResource, szMaPlacement );
				// Arrange frames are reset so the new battle's placement starts from zero.
				EntityMaster.Instance.ArrangeStartedFrame = 0;
				EntityMaster.Instance.WaitArrangeStartFrame = 0;
				
				NetBattleData.Instance.mBattleType = eBattleType.eBattle_PvE;
				NetBattleData.Instance.IsAttacker = true;
				NetBattleData.Instance.IsPlaying = false;
				NetBattleData.Instance.CurrentStage = NetBattleData.Instance.PvEStageIndex;
				
				NetBattleData.Instance.m_AttackerInfo.m_szUserNick = UserDataManager.Instance.GetMyNick();
				NetBattleData.Instance.m_AttackerInfo.m_wLevel = ( short )UserDataManager.Instance.GetLevel();
				NetBattleData.Instance.m_AttackerInfo.m_nBattlePoint = UserDataManager.Instance.GetBP();
				
				// The defender side is shown as the stage itself: its name, level 1 and 0 battle
				// points.
				NetBattleData.Instance.m_DefenderInfo.m_szUserNick = TableManager.GetStageName( NetBattleData.Instance.CurrentStage );
				NetBattleData.Instance.m_DefenderInfo.m_wLevel = 1;
				NetBattleData.Instance.m_DefenderInfo.m_nBattlePoint = 0;
				
				LevelLoadManager.SceneType = LoadingSceneType.Loading_BattleStage;
				
				if ( GlobalData.Instance.IsUseMergeTownBattleScene == true ) {
					TerrainManager.Instance.OnPlayTerrainClose( false, false );
				}
				else {
					LevelLoadManager.LoadLevel("NewBattle");
				}
			}
			else if (message.repository_id() == "WD_ProtocolBattle.SBC_STAGE_JOIN_NAK" )
			{
				WD_ProtocolBattle.SBC_STAGE_JOIN_NAK kProtocol = ( protocol as WD_ProtocolBattle.SBC_STAGE_JOIN_NAK );
				// NAK and error both clear the guard so the player can tap again.
				mDidClickEndButton = false;
			}
		};
		
		error_proc = delegate(Exception error)
		{
			Exception e = error;
			mDidClickEndButton = false;
		};
		
		AsyncSocket.Instance.AsyncProcess( send_proc, recv_proc, error_proc );
	}
	
	/// <summary>
	/// After the guard, connection and login checks, resets the result, clears the cached building
	/// list and battle tutorial flag, marks the town scene and closes the battle terrain; outside
	/// the merged town/battle scene it also sets IsWantPVEDefenceMode.
	/// </summary>
	public void OnClickGoToDefenceStage() {

		if ( mDidClickEndButton == true ) {
			return;
		}
		
		mDidClickEndButton = true;

		if ( AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		if ( GlobalData.Instance.IsLogin == false || AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		if(null != RebuildUIViewController.Instance)
			RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
		HideResult( false );
		UserDataManager.Instance.MyBuildingList = null;
		GlobalData.Instance.IsBattleTutorial = false;
		GlobalData.Instance.IsTownScene = true;
		TerrainManager.Instance.OnPlayTerrainClose( true, false );
		
		if ( GlobalData.Instance.IsUseMergeTownBattleScene == false ) {
			GlobalData.Instance.IsWantPVEDefenceMode = true;
		}
	}
	
	/// <summary>
	/// Same sequence as OnClickGoToDefenceStage, with StageBattle matching and IsWantPVEMode set
	/// outside the merged scene.
	/// </summary>
	public void OnClickGoToWorldmap() {
		
		if ( mDidClickEndButton == true ) {
			return;
		}
		
		mDidClickEndButton = true;
		
		if ( AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		if ( GlobalData.Instance.IsLogin == false || AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		if(null != RebuildUIViewController.Instance)
			RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
		HideResult( false );
		
		GlobalData.Instance.mBattleMatchingType = BattleMatchingType.StageBattle;
		UserDataManager.Instance.MyBuildingList = null;
		GlobalData.Instance.IsBattleTutorial = false;
		GlobalData.Instance.IsTownScene = true;
		TerrainManager.Instance.OnPlayTerrainClose( true, false );
		
		if ( GlobalData.Instance.IsUseMergeTownBattleScene == false ) {
			GlobalData.Instance.IsWantPVEMode = true;
		}
	}
	
	/// <summary>
	/// Same sequence again, with Max matching and IsWantGuildWarMode set outside the merged scene.
	/// </summary>
	public void OnClickGoToGuildWar() {
		
		if ( mDidClickEndButton == true ) {
			return;
		}
		
		mDidClickEndButton = true;
		
		if ( AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		if ( GlobalData.Instance.IsLogin == false || AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		if(null != RebuildUIViewController.Instance)
			RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
		HideResult( false );
		GlobalData.Instance.mBattleMatchingType = BattleMatchingType.Max;
		UserDataManager.Instance.MyBuildingList = null;
		GlobalData.Instance.IsBattleTutorial = false;
		GlobalData.Instance.IsTownScene = true;
		TerrainManager.Instance.OnPlayTerrainClose( true, false );
		
		if ( GlobalData.Instance.IsUseMergeTownBattleScene == false ) {
			GlobalData.Instance.IsWantGuildWarMode = true;
		}
	}
	
	/// <summary>
	/// One post per result, and none once any navigation has started.
	/// </summary>
	void OnClickShareFacebook() {

		if ( mDidClickShareFB == true || mDidClickEndButton == true ) {
			return;
		}

		mDidClickShareFB = true;
		
		NFreeSDKManager.Instance.PostStatusUpdateToFacebook( FacebookUpdate.DefenceBattle );
	}
	
	/// <summary>
	/// The enemy is whichever side the local player did not take; nick, key and server index are
	/// captured first so the callbacks use them. The PvP battle is left first, and both ACK and NAK
	/// go on to request the visit, NAK also releasing the battle data.
	/// </summary>
	void OnClickVisitEnemy() {
		
		if ( mDidClickEndButton == true ) {
			return;
		}
		
		mDidClickEndButton = true;
		
		if ( AsyncSocket.Instance.IsConnected() == false ) {
			mDidClickEndButton = false;
			return;
		}
		
		string szEnemyNick = ( NetBattleData.Instance.IsAttacker ) ? NetBattleData.Instance.m_DefenderInfo.m_szUserNick : NetBattleData.Instance.m_AttackerInfo.m_szUserNick;
		long EnemyDBKey = ( NetBattleData.Instance.IsAttacker ) ? NetBattleData.Instance.m_DefenderInfo.m_nIdentity : NetBattleData.Instance.m_AttackerInfo.m_nIdentity;
		byte byEnemyDBSeq = ( NetBattleData.Instance.IsAttacker ) ? NetBattleData.Instance.m_DefenderInfo.m_byDBIndex : NetBattleData.Instance.m_AttackerInfo.m_byDBIndex;
		
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		{
			send_proc = delegate(AsyncSocketBase.Recv_Process recv_process)
			{
				WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ kProtocol = WD_ProtocolBattle.CBS_PVP_BATTLE_LEAVE_REQ.CreateInstance();
				AsyncSocket.Instance.Send( kProtocol, recv_process );
			};
			
			recv_proc = delegate(object protocol)
			{
				ReaL.Protocol message = (ReaL.Protocol)protocol;
				
				if ( message.repository_id() == "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_ACK" )
				{
					ReqVisitUser( szEnemyNick, EnemyDBKey, byEnemyDBSeq );
				}
				else if ( message.repository_id() == "WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK" )
				{
					WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK kProtocol = ( protocol as WD_ProtocolBattle.SBC_PVP_BATTLE_LEAVE_NAK );
					ReqVisitUser( szEnemyNick, EnemyDBKey, byEnemyDBSeq );
					
					NetBattleData.Instance.Release();
				}
			};
			
			error_proc = delegate(Exception error)
			{
				Exception e = error;
				mDidClickEndButton = false;
			};
			
			AsyncSocket.Instance.AsyncProcess( send_proc, recv_proc, error_proc );
		}
	}
	
	/// <summary>
	/// Sends the visit request with the user key cast to int. ACK stores the nick, key, server
	/// index and the reply's level, battle point, leader hero, heroes, buildings and friend state
	/// in VisitUser, then opens the friend's town; NAK clears the guard and shows a login popup.
	/// </summary>
	void ReqVisitUser( string szNick, long UserDBKey, byte byDBSeq ) {
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		{
			send_proc = delegate(AsyncSocketBase.Recv_Process recv_process)
			{
				WD_ProtocolCommunity.CCS_VISIT_USER_REQ kProtocol = WD_ProtocolCommunity.CCS_VISIT_USER_REQ.CreateInstance();
				kProtocol.m_nVisiterIdentity = ( int )UserDBKey;
				kProtocol.m_byDBIndex = byDBSeq;
				AsyncSocket.Instance.Send( kProtocol, recv_process);
			};
			
			recv_proc = delegate(object protocol)
			{
				ReaL.Protocol message = (ReaL.Protocol)protocol;
				
				if ( message.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_ACK" )
				{
					WD_ProtocolCommunity.CSC_VISIT_USER_ACK kProtocol = ( protocol as WD_ProtocolCommunity.CSC_VISIT_USER_ACK );
					
					UserDataManager.Instance.VisitUser.VisitUserNickName = szNick;
					UserDataManager.Instance.VisitUser.VisitUserSeq = UserDBKey;
					UserDataManager.Instance.VisitUser.VisitServerSeq = byDBSeq;
					
					UserDataManager.Instance.VisitUser.VisitUserLevel = kProtocol.m_wLevel;
					UserDataManager.Instance.VisitUser.VisitUserBattlePoint = kProtocol.m_nBattlePoint;
					UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo = kProtocol.m_kLeaderHeroInfo;
					UserDataManager.Instance.VisitUser.VisitUserHeroList = kProtocol.m_VisitHeroList;
					UserDataManager.Instance.VisitUser.VisitUserBuildingList = kProtocol.m_VisitBuildingList;

					UserDataManager.Instance.VisitUser.VisitUserFriendState = UserDataManager.Instance.FindStateToFriendDBKey( UserDBKey );
					
					// In the merged scene the battle data is released and the terrain closed;
					// otherwise the FriendTown level is loaded.
					if ( GlobalData.Instance.IsUseMergeTownBattleScene == true ) {
						NetBattleData.Instance.Release();
						TerrainManager.Instance.OnPlayTerrainClose( false, true );
					}
					else {
						LevelLoadManager.LoadLevel("FriendTown");
					}
					
					return;
				}
				else if ( message.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_NAK" )
				{
					WD_ProtocolCommunity.CSC_VISIT_USER_NAK kProtocol = ( protocol as WD_ProtocolCommunity.CSC_VISIT_USER_NAK );
					
					mDidClickEndButton = false;
					
					ObjectManager.Instance.ShowPopupGoToLogin( TableManager.GetETCString( 350002498 ),
															   TableManager.GetETCString( 350002499 ),
                                                               false);
				}
			};
			
			error_proc = delegate(Exception error)
			{
				mDidClickEndButton = false;
				Exception e = error;
			};
			
			AsyncSocket.Instance.AsyncProcess( send_proc, recv_proc, error_proc );
		}
	}
	
	/// <summary>
	/// Tutorial reward text was tapped. The attacker continues to the touch-to-next step; the
	/// defender hides the text and skip button, restores the town button and indicator, and
	/// notifies a running main tutorial.
	/// </summary>
	void OnClickSetChangeRewardText() {

		if ( mIsAttacker == true ) {
			OnClickTouchToNext();
			Obj_TutorialReward.SetActive( false );
		}
		else {
			Obj_TutorialReward.SetActive( false );
			Obj_PvPResultSkip.SetActive( false );
			Obj_PvPResultSkip.SetActive( false );
			if ( Btn_GoToTown != null ) {
				Btn_GoToTown.SetActive( true );
			}
			Obj_Indicator.SetActive( true );
			Obj_TouchToNext.SetActive( false );

			if( GlobalData.Instance.IsTutorialPlaying == true ){
				MainTutorial.Instance.OnFinishedBattleEndEffect();
			}
		}
	}
	
	/// <summary>
	/// false shows the attacker tutorial reward text; true hides it, restores the town button and
	/// notifies a running main tutorial.
	/// </summary>
	public void SetChangeRewardText( bool bFinish ) {
		if ( bFinish == false ) {
			Obj_TutorialReward.SetActive( true );
			Label_TutorialRewardText.text = TableManager.GetTutorialString( 450000003 );
		}
		else {
			Obj_TutorialReward.SetActive( false );
			if ( Btn_GoToTown != null ) {
				Btn_GoToTown.SetActive( true );
			}

			if( GlobalData.Instance.IsTutorialPlaying == true ){
				MainTutorial.Instance.OnFinishedBattleEndEffect();
			}
		}
	}
	
	/// <summary>
	/// Defender version of SetChangeRewardText; on finish it also hides the touch-to-next prompt.
	/// </summary>
	public void SetChangeRewardTextForDefender( bool bFinish ) {
		
		if ( bFinish == false ) {
			Obj_TutorialReward.SetActive( true );
			Label_TutorialRewardText.text = TableManager.GetTutorialString( 450000282 );
		}
		else {
			Obj_TutorialReward.SetActive( false );
			if ( Btn_GoToTown != null ) {
				Btn_GoToTown.SetActive( true );
			}
			Obj_TouchToNext.SetActive( false );

			if( GlobalData.Instance.IsTutorialPlaying == true ){
				MainTutorial.Instance.OnFinishedBattleEndEffect();
			}
		}
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled game time, so the delay follows Time.timeScale; the text object
	/// is switched on before its content is set.
	/// </summary>
	IEnumerator ShowTutorialResultText( float delayTime, bool bFinish ) {

		yield return new WaitForSeconds( delayTime );

		Obj_TutorialReward.SetActive( true );
		SetChangeRewardText(bFinish);
	}
	
	IEnumerator ShowTutorialResultTextForDefender( float delayTime, bool bFinish ) {
		
		yield return new WaitForSeconds( delayTime );
		
		Obj_TutorialReward.SetActive( true );
		SetChangeRewardTextForDefender(bFinish);
	}
	
	#endregion
}
