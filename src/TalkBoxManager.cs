/*
 * Shows NPC dialogue boxes in three ways: chained tutorial stories, chained scripts, and a single
 * event-tutorial or quest quick-move panel with do and cancel buttons. The public ShowStory and
 * ShowScript first call Release to clear earlier state, then load the first table row and keep the
 * completion callback. A story is drawn on the next Update, while a script is drawn at once.
 * OnClickNextStep follows each row's next index until the chain ends, then CallOnComplete runs
 * Release(true), which reports completion. The cameras are swapped while a box is up: the town
 * menu camera goes off and the main view camera comes on, and completion or a tutorial button
 * swaps them back.
 */
using UnityEngine;
using System;

public class TalkBoxManager : MonoBehaviour {
	/// <summary>
	/// Root object that SetEnable turns on and off; no other method here touches it.
	/// </summary>
	public GameObject Obj_Parent = null;
	/// <summary>
	/// Small panel for the LEFT_TOP type. Like Info_RightSmall, it hides Obj_BG while it is shown.
	/// </summary>
	public NPCInfo Info_LeftSmall;
	/// <summary>
	/// Small panel for every type that is not LEFT, RIGHT or LEFT_TOP.
	/// </summary>
	public NPCInfo Info_RightSmall;
	/// <summary>
	/// Large panel used for both LEFT and RIGHT types, with the illustration atlas.
	/// </summary>
	public NPCInfo Info_Left;
	/// <summary>
	/// Panel opened by DoOpenEventTutorial and DoOpenQuestQuickMove. While it is active,
	/// OnClickNextStep ignores taps.
	/// </summary>
	public NPCInfo Info_EventTutorial;
	/// <summary>
	/// Background shown behind the large panels and hidden behind the small ones.
	/// </summary>
	public GameObject Obj_BG = null;
	
	/// <summary>
	/// Story-only hook, called with each story row's Index just before that row is drawn.
	/// </summary>
	private OnFinishedTalkBox onStartStep = null;
	/// <summary>
	/// Completion callback for scripts. For stories, Release routes completion to MainTutorial
	/// instead and ignores this field.
	/// </summary>
	private OnFinishedTalkBox onComplete = null;
	/// <summary>
	/// Set by the DoOpen methods and cleared by whichever button handler runs.
	/// </summary>
	private OnClickTutorial onDoTutorial = null;
	private OnClickTutorial onCancelTutorial = null;
	
	public static TalkBoxManager mInstance = null;
	/// <summary>
	/// Panel drawn by the previous step. It is used to hide that panel when the next step switches
	/// to a different one.
	/// </summary>
	private NPCInfo mCurrentNPC = null;
	/// <summary>
	/// Chooses which chain OnClickNextStep follows: script rows when true, story rows when false.
	/// </summary>
	private bool mIsScriptType = false;
	private TBL.WD_Script.Script.Values mCurrentScript = null;
	private TBL.WD_TutorialStory.Story.Values mCurrentStory = null;
	[System.NonSerialized]
	[HideInInspector]
	public bool IsPlaying = false;
	/// <summary>
	/// Set by the public ShowStory or ShowScript before Release runs. Release never resets it, so
	/// the last entry point decides where Release(true) sends completion.
	/// </summary>
	private bool IsStoryType = false;
	/// <summary>
	/// True only for the quest quick-move panel. Its cancel button then skips the confirmation
	/// popup.
	/// </summary>
	private bool mQuestQuickMove = false;
	/// <summary>
	/// Set by the public ShowStory so that drawing happens on the next Update, not inside the
	/// caller.
	/// </summary>
	private bool mReserveShowStory = false;

	public delegate void OnFinishedTalkBox(int iIndex);
	public delegate void OnClickTutorial();

	/// <summary>
	/// The first instance claims the singleton and hides every panel through Release. Any later
	/// instance destroys its own GameObject.
	/// </summary>
	private void Awake() {
		if(mInstance == null || mInstance == this) {
			mInstance = this;
			Release();
		}
		else GameObject.Destroy(gameObject);
	}

	// Use this for initialization
	private void Start() {
		// Caches the fade tweens by tweenGroup: 1 is the face, 3 is the talk text and 4 is the
		// name. Only Info_Left and Info_EventTutorial are scanned, so the small panels keep
		// whatever tween fields their NPCInfo already holds, and every use below is null-checked.
		UITweener[] tweenArray = Info_Left.Parent.GetComponentsInChildren<UITweener>(true);
		foreach(UITweener kTween in tweenArray) {
			if(kTween.tweenGroup == 1) {
				Info_Left.mTweenNPC_Left = kTween as TweenAlpha;
				Info_Left.mTweenNPC_LeftTrans = Info_Left.mTweenNPC_Left.transform;
			} else if(kTween.tweenGroup == 3) {
				Info_Left.mTweenTalk = kTween as TweenAlpha;
			} else if(kTween.tweenGroup == 4) {
				Info_Left.mTweenName = kTween as TweenAlpha;
			}
		}
		
		tweenArray = Info_EventTutorial.Parent.GetComponentsInChildren<UITweener>(true);
		foreach(UITweener kTween in tweenArray) {
			if(kTween.tweenGroup == 1) {
				Info_EventTutorial.mTweenNPC_Left = kTween as TweenAlpha;
				Info_EventTutorial.mTweenNPC_LeftTrans = Info_EventTutorial.mTweenNPC_Left.transform;
			} else if(kTween.tweenGroup == 3) {
				Info_EventTutorial.mTweenTalk = kTween as TweenAlpha;
			} else if(kTween.tweenGroup == 4) {
				Info_EventTutorial.mTweenName = kTween as TweenAlpha;
			}
		}
	}
	
	// Update is called once per frame
	private void Update() {
		// The flag is cleared before drawing, so one request draws the story exactly once.
		if(mReserveShowStory) {
			mReserveShowStory = false;
			ShowStory();
		}
	}

	public void SetEnable(bool bFlag) {
		if(Obj_Parent != null) Obj_Parent.SetActive(bFlag);
	}

	/// <summary>
	/// Fills the event panel with the NPC face, name and Start_Ment text. The look index is cast to
	/// byte to match MakeAtlasAndSprite. This does not set mCurrentNPC or onComplete, because the
	/// result comes back only through the do and cancel callbacks.
	/// </summary>
	public void DoOpenEventTutorial(TBL.WD_Tutorial.Tutorial.Values kTutorial, TBL.WD_Tutorial.ToturialEvent.Values kTutorialEvent, OnClickTutorial _onDoTutorial, OnClickTutorial _onCancelTutorial) {
		onDoTutorial = _onDoTutorial;
		onCancelTutorial = _onCancelTutorial;

		// False means the cancel button asks for confirmation before closing.
		mQuestQuickMove = false;
		if(TownMaster.Instance != null) {
			TownMaster.Instance.ChangeTownMenuForTutorial();
			if(TownMaster.Instance.TownMenuView != null) TownMaster.Instance.TownMenuView.SetCameraActive(false);
			if(TownMaster.Instance.TownMainView != null) TownMaster.Instance.TownMainView.SetCameraActive(true);
		}

		IsPlaying = true;
		string szAtlasName = string.Empty, szSpriteName = string.Empty, szName = string.Empty;
		// Always passes "LEFT", so the illustration atlas is used no matter what the event row
		// holds.
		MakeAtlasAndSprite("LEFT", kTutorialEvent.NPCIndex, (byte)kTutorialEvent.NPCLookIndex, out szAtlasName, out szSpriteName, out szName);
		
		if(Obj_BG != null) Obj_BG.SetActive(true);
		
		if(Info_EventTutorial.Sprite_NPCFace.gameObject.activeSelf == false) Info_EventTutorial.Sprite_NPCFace.gameObject.SetActive(true);
		// The face and name fades restart only when the sprite changes. The talk fade further down
		// always replays, so a new line is faded in even for the same NPC.
		if(Info_EventTutorial.Sprite_NPCFace.spriteName != szSpriteName) {
			if(Info_EventTutorial.mTweenNPC_Left != null) {
				Info_EventTutorial.mTweenNPC_Left.Reset();
				Info_EventTutorial.mTweenNPC_Left.Play(true);
			}
			
			if(Info_EventTutorial.mTweenName != null) {
				Info_EventTutorial.mTweenName.Reset();
				Info_EventTutorial.mTweenName.Play(true);
			}
		}
		Info_EventTutorial.Sprite_NPCFace.atlas = BundleResources.Load("Atlases/" + szAtlasName, typeof(UIAtlas)) as UIAtlas;
		Info_EventTutorial.Sprite_NPCFace.spriteName = szSpriteName;
		
		if(Info_EventTutorial.Label_Name != null) Info_EventTutorial.Label_Name.text = TableManager.GetNPCNameString(kTutorialEvent.NPCIndex);
		
		if(Info_EventTutorial.mTweenTalk != null) {
			Info_EventTutorial.mTweenTalk.Reset();
			Info_EventTutorial.mTweenTalk.Play(true);
		}
		Info_EventTutorial.Label_NPCText.text = ConvertString(TableManager.GetScriptString(kTutorialEvent.Start_Ment));
		// Right-to-left languages get right-side pivots and the Arab button set. The else branch
		// restores the left pivots, because the same panel is reused across language changes.
		if(UILanguage.IsRTL() == true) {
			if(Info_EventTutorial.Label_Name.pivot == UIWidget.Pivot.Left) Info_EventTutorial.Label_Name.pivot = UIWidget.Pivot.Right;
			if(Info_EventTutorial.Label_NPCText.pivot == UIWidget.Pivot.TopLeft) Info_EventTutorial.Label_NPCText.pivot = UIWidget.Pivot.TopRight;

			if(Info_EventTutorial.Obj_BtnForArab != null) Info_EventTutorial.Obj_BtnForArab.SetActive(true);
			if(Info_EventTutorial.Obj_BtnForGlobal != null) Info_EventTutorial.Obj_BtnForGlobal.SetActive(false);
		} else {
			if(Info_EventTutorial.Label_Name.pivot != UIWidget.Pivot.Left) Info_EventTutorial.Label_Name.pivot = UIWidget.Pivot.Left;
			if(Info_EventTutorial.Label_NPCText.pivot != UIWidget.Pivot.TopLeft) Info_EventTutorial.Label_NPCText.pivot = UIWidget.Pivot.TopLeft;

			if(Info_EventTutorial.Obj_BtnForArab != null) Info_EventTutorial.Obj_BtnForArab.SetActive(false);
			if(Info_EventTutorial.Obj_BtnForGlobal != null) Info_EventTutorial.Obj_BtnForGlobal.SetActive(true);
		}
		
		if(Info_EventTutorial.Parent != null) Info_EventTutorial.Parent.SetActive(true);
	}

	/// <summary>
	/// Same steps as DoOpenEventTutorial, but it reads the quest script row's Ment text. Setting
	/// mQuestQuickMove makes cancel close at once.
	/// </summary>
	public void DoOpenQuestQuickMove(TBL.WD_Quest.QuestScript.Values kQuestScript, OnClickTutorial _onDoTutorial, OnClickTutorial _onCancelTutorial) {
		onDoTutorial = _onDoTutorial;
		onCancelTutorial = _onCancelTutorial;

		mQuestQuickMove = true;
		if(TownMaster.Instance != null) {
			TownMaster.Instance.ChangeTownMenuForTutorial();
			if(TownMaster.Instance.TownMenuView != null) TownMaster.Instance.TownMenuView.SetCameraActive(false);
			if(TownMaster.Instance.TownMainView != null) TownMaster.Instance.TownMainView.SetCameraActive(true);
		}
		
		IsPlaying = true;
		string szAtlasName = string.Empty, szSpriteName = string.Empty, szName = string.Empty;
		MakeAtlasAndSprite("LEFT", kQuestScript.NPCIndex, kQuestScript.NPCLookIndex, out szAtlasName, out szSpriteName, out szName);
		
		if(Obj_BG != null) Obj_BG.SetActive(true);
		
		if(Info_EventTutorial.Sprite_NPCFace.gameObject.activeSelf == false) Info_EventTutorial.Sprite_NPCFace.gameObject.SetActive(true);
		if(Info_EventTutorial.Sprite_NPCFace.spriteName != szSpriteName) {
			if(Info_EventTutorial.mTweenNPC_Left != null) {
				Info_EventTutorial.mTweenNPC_Left.Reset();
				Info_EventTutorial.mTweenNPC_Left.Play(true);
			}
			
			if(Info_EventTutorial.mTweenName != null) {
				Info_EventTutorial.mTweenName.Reset();
				Info_EventTutorial.mTweenName.Play(true);
			}
		}
		Info_EventTutorial.Sprite_NPCFace.atlas = BundleResources.Load("Atlases/" + szAtlasName, typeof(UIAtlas)) as UIAtlas;
		Info_EventTutorial.Sprite_NPCFace.spriteName = szSpriteName;
		
		if(Info_EventTutorial.Label_Name != null) Info_EventTutorial.Label_Name.text = TableManager.GetNPCNameString(kQuestScript.NPCIndex);
		
		if(Info_EventTutorial.mTweenTalk != null) {
			Info_EventTutorial.mTweenTalk.Reset();
			Info_EventTutorial.mTweenTalk.Play(true);
		}
		Info_EventTutorial.Label_NPCText.text = ConvertString(TableManager.GetScriptString(kQuestScript.Ment));
		if(UILanguage.IsRTL() == true) {
			if(Info_EventTutorial.Label_Name.pivot == UIWidget.Pivot.Left) Info_EventTutorial.Label_Name.pivot = UIWidget.Pivot.Right;
			if(Info_EventTutorial.Label_NPCText.pivot == UIWidget.Pivot.TopLeft) Info_EventTutorial.Label_NPCText.pivot = UIWidget.Pivot.TopRight;

			if(Info_EventTutorial.Obj_BtnForArab != null) Info_EventTutorial.Obj_BtnForArab.SetActive(true);
			if(Info_EventTutorial.Obj_BtnForGlobal != null) Info_EventTutorial.Obj_BtnForGlobal.SetActive(false);
		} else {
			if(Info_EventTutorial.Label_Name.pivot != UIWidget.Pivot.Left) Info_EventTutorial.Label_Name.pivot = UIWidget.Pivot.Left;
			if(Info_EventTutorial.Label_NPCText.pivot != UIWidget.Pivot.TopLeft) Info_EventTutorial.Label_NPCText.pivot = UIWidget.Pivot.TopLeft;

			if(Info_EventTutorial.Obj_BtnForArab != null) Info_EventTutorial.Obj_BtnForArab.SetActive(false);
			if(Info_EventTutorial.Obj_BtnForGlobal != null) Info_EventTutorial.Obj_BtnForGlobal.SetActive(true);
		}
		
		if(Info_EventTutorial.Parent != null) Info_EventTutorial.Parent.SetActive(true);
	}

	/// <summary>
	/// Release runs before the callback, so onDoTutorial can open a new talk box without it being
	/// hidden again. Both callbacks are cleared before the chosen one runs, so a second click
	/// cannot fire them and callbacks a new panel sets there are kept.
	/// </summary>
	private void OnClickDoTutorial() {
		Release();

		// Puts the town menu camera back in front, undoing the swap made when the panel opened.
		if(TownMaster.Instance != null) {
			if(TownMaster.Instance.TownMainView != null) TownMaster.Instance.TownMainView.SetCameraActive(false);
			if(TownMaster.Instance.TownMenuView != null) TownMaster.Instance.TownMenuView.SetCameraActive(true);
		}
		OnClickTutorial kDo = onDoTutorial;
		onCancelTutorial = null;
		onDoTutorial = null;
		if(kDo != null) kDo();
	}

	/// <summary>
	/// Does the same as OnClickDoTutorial, but runs the cancel callback. It is reached directly for
	/// quick-move, or from the popup's OK button.
	/// </summary>
	private void _OnClickCancelTutorial() {
		Release();

		if(TownMaster.Instance != null) {
			if(TownMaster.Instance.TownMainView != null) TownMaster.Instance.TownMainView.SetCameraActive(false);
			if(TownMaster.Instance.TownMenuView != null) TownMaster.Instance.TownMenuView.SetCameraActive(true);
		}
		OnClickTutorial kCancel = onCancelTutorial;
		onCancelTutorial = null;
		onDoTutorial = null;
		if(kCancel != null) kCancel();
	}

	/// <summary>
	/// For an event tutorial, shows a confirmation popup built from three ETC table strings. OK
	/// runs _OnClickCancelTutorial, and onCloseMethod is null, so closing the popup leaves the
	/// panel open.
	/// </summary>
	private void OnClickCancelTutorial() {
		if(mQuestQuickMove == false) {
			CommonPopupView.Instance.onOKMethod = new CommonPopupView.OnPopupMethod(_OnClickCancelTutorial);
			CommonPopupView.Instance.onCloseMethod = null;
			CommonPopupView.Instance.ShowWindow(string.Empty, TableManager.GetETCString(350003020, eRegionCode.NONE), TableManager.GetETCString(350003022, eRegionCode.NONE), TableManager.GetETCString(350000009, eRegionCode.NONE), true);
		} else {
			_OnClickCancelTutorial();
		}
	}

	private void OnClickNextStep(GameObject kObject) {
		// Taps are ignored while the event panel is up; that panel ends only through its own
		// buttons.
		if(Info_EventTutorial.Parent.activeSelf == true) return;
		
		if(mIsScriptType == true) {
			// A NextIndex of zero or less ends the chain and reports the current row. For example,
			// a row with Index 12 and NextIndex 0 gives CallOnComplete(12). If the next row is
			// missing, the index saved before the overwrite is reported instead.
			if(mCurrentScript.NextIndex <= 0) {
				CallOnComplete(mCurrentScript.Index);
			} else {
				int iTempIndex = mCurrentScript.Index;
				mCurrentScript = TableManager.GetScriptInfo(mCurrentScript.NextIndex);
				if(mCurrentScript == null) CallOnComplete(iTempIndex);
				else ShowScript();
			}
		} else {
			// Stories end the same way, and also when the next row's Type has fewer than 4
			// characters. A later step is drawn right away here, not through Update.
			if(mCurrentStory.NextStoryIndex <= 0) {
				CallOnComplete(mCurrentStory.Index);
			} else {
				int iTempIndex = mCurrentStory.Index;
				mCurrentStory = TableManager.GetTutorialStory(mCurrentStory.NextStoryIndex);
				if(mCurrentStory == null || mCurrentStory.Type.Length < 4) CallOnComplete(iTempIndex);
				else ShowStory();
			}
		}
	}
	
	private void CallOnComplete(int iIndex) {
		Release(true, iIndex);
	}
	/// <summary>
	/// With no arguments, Release only clears state and hides the panels. The mIsScriptType,
	/// IsStoryType and mQuestQuickMove flags are left unchanged.
	/// </summary>
	public void Release(bool bCallComplte = false, int iIndex = 0) {
		mCurrentNPC = null;

		HideAllTalkBox();
		
		onStartStep = null;
		mCurrentScript = null;
		mCurrentStory = null;
		IsPlaying = false;
		
		// The callback is captured before the field is cleared, so it can still be called at the
		// end.
		OnFinishedTalkBox kComplete = onComplete;
		// The cameras are swapped back only on completion. The tutorial button handlers do their
		// own swap after a plain Release.
		if(bCallComplte == true) {
			if(TownMaster.Instance != null) {
				if(TownMaster.Instance.TownMainView != null) TownMaster.Instance.TownMainView.SetCameraActive(false);
				if(TownMaster.Instance.TownMenuView != null) TownMaster.Instance.TownMenuView.SetCameraActive(true);
			}
		}
		// Emptying the face sprite name makes the next show see a different name, so the face and
		// name fades replay. This is skipped when the panel has no face tween.
		if(Info_Left.mTweenNPC_Left != null) {
			Info_Left.mTweenNPC_Left.enabled = false;
			Info_Left.Sprite_NPCFace.spriteName = string.Empty;
		}
		if(Info_Left.mTweenTalk != null) Info_Left.mTweenTalk.enabled = false;
		if(Info_Left.mTweenName != null) Info_Left.mTweenName.enabled = false;
		
		// onComplete is cleared before it is called, so a single Release(true) reports
		// completion at most once. A plain Release() drops the callback without calling it.
		onComplete = null;

		if(bCallComplte == true) {
			// Story completion goes to MainTutorial.OnFinishedSubEvent. The onFinished passed to
			// ShowStory is called only when the first row is missing.
			if(IsStoryType == true) MainTutorial.Instance.OnFinishedSubEvent(iIndex);
			else if(kComplete != null) kComplete(iIndex);
		}
	}

	/// <summary>
	/// If the first row is missing, onFinished(0) is called and nothing is shown. Otherwise the row
	/// and callbacks are stored, and drawing is left to the next Update.
	/// </summary>
	public void ShowStory(int iBeginStoryIndex, OnFinishedTalkBox onClear = null, OnFinishedTalkBox onFinished = null) {
		IsStoryType = true;
		Release();
		
		TBL.WD_TutorialStory.Story.Values beginStory = (TBL.WD_TutorialStory.Story.Values)TableManager.GetTutorialStory(iBeginStoryIndex);
		if(beginStory == null) {
			if(onFinished != null) onFinished(0);
			return;
		}
		
		mCurrentStory = beginStory;
		onComplete = onFinished;

		onStartStep = onClear;
		mIsScriptType = false;
		mReserveShowStory = true;
	}
	
	/// <summary>
	/// LEFT and RIGHT both use Info_Left, LEFT_TOP uses Info_LeftSmall, and any other Type falls to
	/// Info_RightSmall.
	/// </summary>
	private void ShowStory() {
		if(mCurrentStory.Type.CompareTo("LEFT") == 0) {
			ShowStory(Info_Left);
		} else if(mCurrentStory.Type.CompareTo("RIGHT") == 0) {
			ShowStory(Info_Left);
		} else if(mCurrentStory.Type.CompareTo("LEFT_TOP") == 0) {
			ShowStory(Info_LeftSmall);
		} else {
			ShowStory(Info_RightSmall);
		}
	}
		
	private void ShowStory(NPCInfo kInfo) {
		// Runs for every story step, including the first, before the cameras are swapped or
		// anything is drawn.
		if(onStartStep != null) onStartStep(mCurrentStory.Index);
	
		if(TownMaster.Instance != null) {
			TownMaster.Instance.ChangeTownMenuForTutorial();
			if(TownMaster.Instance.TownMenuView != null) TownMaster.Instance.TownMenuView.SetCameraActive(false);
			if(TownMaster.Instance.TownMainView != null) TownMaster.Instance.TownMainView.SetCameraActive(true);
		}
		
		IsPlaying = true;
		string szAtlasName = string.Empty, szSpriteName = string.Empty, szName = string.Empty;
		MakeAtlasAndSprite(mCurrentStory.Type, mCurrentStory.NPCIndex, mCurrentStory.NPCLookIndex, out szAtlasName, out szSpriteName, out szName);
		
		// A different panel from the previous step is hidden. The same panel is refilled in place
		// so it does not flicker.
		if((mCurrentNPC != null) && (mCurrentNPC != kInfo) && (mCurrentNPC.Parent != null)) mCurrentNPC.Parent.SetActive(false);
		
		if(kInfo == Info_LeftSmall || kInfo == Info_RightSmall) {
			if(Obj_BG != null) Obj_BG.SetActive(false);
		} else {
			if(Obj_BG != null) Obj_BG.SetActive(true);
		}
		
		// The face fade also replays when the face object was inactive, even if the sprite name
		// did not change.
		bool bActiveFirst = false;
		if(kInfo.Sprite_NPCFace.gameObject.activeSelf == false) {
			kInfo.Sprite_NPCFace.gameObject.SetActive(true);
			bActiveFirst = true;
		}
		
		if(bActiveFirst || kInfo.Sprite_NPCFace.spriteName != szSpriteName) {
			if(kInfo.mTweenNPC_Left != null) {
				kInfo.mTweenNPC_Left.Reset();
				kInfo.mTweenNPC_Left.Play(true);
			}

			if(kInfo.mTweenName != null) {
				kInfo.mTweenName.Reset();
				kInfo.mTweenName.Play(true);
			}
		}
		kInfo.Sprite_NPCFace.atlas = BundleResources.Load("Atlases/" + szAtlasName, typeof(UIAtlas)) as UIAtlas;
		kInfo.Sprite_NPCFace.spriteName = szSpriteName;
		
		if(kInfo.Label_Name != null) kInfo.Label_Name.text = TableManager.GetNPCNameString(mCurrentStory.NPCIndex);
		
		if(kInfo.mTweenTalk != null) {
			kInfo.mTweenTalk.Reset();
			kInfo.mTweenTalk.Play(true);
		}
		kInfo.Label_NPCText.text = ConvertString(TableManager.GetScriptString(mCurrentStory.TextIndex));
		if(UILanguage.IsRTL() == true) {
			if(kInfo.Label_Name.pivot == UIWidget.Pivot.Left) kInfo.Label_Name.pivot = UIWidget.Pivot.Right;
			if(kInfo.Label_NPCText.pivot == UIWidget.Pivot.TopLeft) kInfo.Label_NPCText.pivot = UIWidget.Pivot.TopRight;

			if(kInfo.Obj_TouchForArab != null) kInfo.Obj_TouchForArab.SetActive(true);
			if(kInfo.Obj_TouchForGlobal != null) kInfo.Obj_TouchForGlobal.SetActive(false);
		} else {
			if(kInfo.Label_Name.pivot != UIWidget.Pivot.Left) kInfo.Label_Name.pivot = UIWidget.Pivot.Left;
			if(kInfo.Label_NPCText.pivot != UIWidget.Pivot.TopLeft) kInfo.Label_NPCText.pivot = UIWidget.Pivot.TopLeft;

			if(kInfo.Obj_TouchForArab != null) kInfo.Obj_TouchForArab.SetActive(false);
			if(kInfo.Obj_TouchForGlobal != null) kInfo.Obj_TouchForGlobal.SetActive(true);
		}
		
		// An empty SoundClip plays nothing. A clip that cannot be loaded is skipped quietly.
		if(mCurrentStory.SoundClip.Length > 0) {
			AudioClip kClip = BundleResources.Load(mCurrentStory.SoundClip, typeof(AudioClip)) as AudioClip;
			if(kClip != null) {
				SoundEffectModule.PlayEffect(kClip, 0f, 5);
			}
		}
		
		if(kInfo.Parent != null) kInfo.Parent.SetActive(true);
		
		// Recorded last, so the next step can hide this panel if it uses a different one.
		mCurrentNPC = kInfo;
	}
	
	/// <summary>
	/// Unlike stories, the first script row is drawn right away, and onFinished gets completion
	/// through Release. Script steps do not fire onStartStep, set IsPlaying, swap cameras or adjust
	/// right-to-left layout.
	/// </summary>
	public void ShowScript(int iBeginScriptIdx, OnFinishedTalkBox onFinished = null) {
		IsStoryType = false;
		Release();
		
		TBL.WD_Script.Script.Values Data = (TBL.WD_Script.Script.Values)TableManager.GetScriptInfo(iBeginScriptIdx);
		if(Data == null) {
			if(onFinished != null) onFinished(0);
			return;
		}

		mCurrentScript = Data;
        onComplete = onFinished;
        // Makes OnClickNextStep follow script rows through NextIndex.
        mIsScriptType = true;
		ShowScript();
	}
	
	/// <summary>
	/// Routes on DialogType using the same mapping as the story router.
	/// </summary>
	private void ShowScript() {
		if(mCurrentScript.DialogType.CompareTo("LEFT") == 0) {
			ShowScript(Info_Left);
		} else if(mCurrentScript.DialogType.CompareTo("RIGHT") == 0) {
			ShowScript(Info_Left);
		} else if(mCurrentScript.DialogType.CompareTo("LEFT_TOP") == 0) {
			ShowScript(Info_LeftSmall);
		} else {
			ShowScript(Info_RightSmall);
		}
	}
	private void ShowScript(NPCInfo kInfo) {
		string szAtlasName = string.Empty, szSpriteName = string.Empty, szName = string.Empty;
		MakeAtlasAndSprite(mCurrentScript.DialogType, mCurrentScript.NPCIndex, mCurrentScript.NPCLookIndex, out szAtlasName, out szSpriteName, out szName);
		
		// Hides the previous panel when the dialog type moves to another panel, as story steps do.
		if((mCurrentNPC != null) && (mCurrentNPC != kInfo) && (mCurrentNPC.Parent != null)) mCurrentNPC.Parent.SetActive(false);
		
		if(kInfo == Info_LeftSmall || kInfo == Info_RightSmall) {
			if(Obj_BG != null) Obj_BG.SetActive(false);
		} else {
			if(Obj_BG != null) Obj_BG.SetActive(true);
		}
		
		if(kInfo.Sprite_NPCFace.gameObject.activeSelf == false) kInfo.Sprite_NPCFace.gameObject.SetActive(true);
		if(kInfo.Sprite_NPCFace.spriteName != szSpriteName) {
			if(kInfo.mTweenNPC_Left != null) {
				kInfo.mTweenNPC_Left.Reset();
				kInfo.mTweenNPC_Left.Play(true);
			}

			if(kInfo.mTweenName != null) {
				kInfo.mTweenName.Reset();
				kInfo.mTweenName.Play(true);
			}
		}
		kInfo.Sprite_NPCFace.atlas = BundleResources.Load("Atlases/" + szAtlasName, typeof(UIAtlas)) as UIAtlas;
		kInfo.Sprite_NPCFace.spriteName = szSpriteName;
		
		kInfo.Sprite_NPCFace.atlas = BundleResources.Load("Atlases/" + szAtlasName, typeof(UIAtlas)) as UIAtlas;
		kInfo.Sprite_NPCFace.spriteName = szSpriteName;
		
		if(kInfo.Label_Name != null) kInfo.Label_Name.text = TableManager.GetNPCNameString(mCurrentScript.NPCIndex);
		
		if(kInfo.mTweenTalk != null) {
			kInfo.mTweenTalk.Reset();
			kInfo.mTweenTalk.Play(true);
		}
		kInfo.Label_NPCText.text = ConvertString(TableManager.GetScriptString(mCurrentScript.TextIndex));
		
		// Same sound rule as stories: an empty name plays nothing and a missing clip is skipped.
		if(mCurrentScript.SoundClip.Length > 0) {
			AudioClip kClip = BundleResources.Load(mCurrentScript.SoundClip, typeof(AudioClip)) as AudioClip;
			if(kClip != null) {
				SoundEffectModule.PlayEffect(kClip, 0f, 5);
			}
		}
		
		if(kInfo.Parent != null) kInfo.Parent.SetActive(true);
		
		mCurrentNPC = kInfo;
	}
	
	/// <summary>
	/// LEFT and RIGHT use the NPC's illustration atlas, and every other type uses its portrait
	/// atlas; for example, LEFT_TOP gives PortrateAtlasName. An unknown NPC index leaves all three
	/// outputs empty, so callers load the path "Atlases/" with an empty sprite name.
	/// </summary>
	private void MakeAtlasAndSprite(string szDlgType, int iNPCIndex, byte byLookIndex, out string szAtlasName, out string szSpriteName, out string szName) {
		szAtlasName = string.Empty;
		szSpriteName = string.Empty;
		szName = string.Empty;
		
		bool bIllust = false;
		if(szDlgType.CompareTo("LEFT") == 0 || szDlgType.CompareTo("RIGHT") == 0) bIllust = true;
		
		TBL.WD_NPC.NPCInfo.Values kNpc = (TBL.WD_NPC.NPCInfo.Values)TableManager.GetNPCInfo(iNPCIndex);
		if(kNpc == null) return;
		
		szAtlasName = bIllust ? kNpc.IllustAtlasName : kNpc.PortrateAtlasName;
		szSpriteName = GlobalFunctions.MakeNPCSprite(iNPCIndex, byLookIndex, bIllust);
		szName = TableManager.GetNPCNameString(iNPCIndex);
	}
	
	/// <summary>
	/// Empties the labels before deactivating each panel, so a panel shown again never shows old
	/// text. A panel whose Parent is null is skipped entirely.
	/// </summary>
	private void HideAllTalkBox() {
		if(Obj_BG != null) Obj_BG.SetActive(false);
		if(Info_LeftSmall.Parent != null) {
			if(Info_LeftSmall.Label_Name != null) Info_LeftSmall.Label_Name.text = string.Empty;
			if(Info_LeftSmall.Label_NPCText != null) Info_LeftSmall.Label_NPCText.text = string.Empty;
			
			Info_LeftSmall.Parent.SetActive(false);
		}
		if(Info_RightSmall.Parent != null) {
			if(Info_RightSmall.Label_Name != null) Info_RightSmall.Label_Name.text = string.Empty;
			if(Info_RightSmall.Label_NPCText != null) Info_RightSmall.Label_NPCText.text = string.Empty;
			
			Info_RightSmall.Parent.SetActive(false);
		}
		if(Info_Left.Parent != null) {
			if(Info_Left.Label_Name != null) Info_Left.Label_Name.text = string.Empty;
			if(Info_Left.Label_NPCText != null) Info_Left.Label_NPCText.text = string.Empty;
			
			Info_Left.Parent.SetActive(false);
		}
		if(Info_EventTutorial.Parent != null) {
			if(Info_EventTutorial.Label_Name != null) Info_EventTutorial.Label_Name.text = string.Empty;
			if(Info_EventTutorial.Label_NPCText != null) Info_EventTutorial.Label_NPCText.text = string.Empty;
			
			Info_EventTutorial.Parent.SetActive(false);
		}
	}
	
	/// <summary>
	/// Replaces every [#NICKNAME] placeholder in the table text with the local player's nickname.
	/// </summary>
	private string ConvertString(string szBuf) {
		szBuf = szBuf.Replace("[#NICKNAME]", UserDataManager.Instance.GetMyNick());
		return szBuf;
	}

	/// <summary>
	/// Lazy lookup: the cached instance first, then a search of the scene, then a fresh copy of the
	/// TalkBoxManager prefab.
	/// </summary>
	public static TalkBoxManager Instance {
		get {
			if(mInstance == null) {
				mInstance = (TalkBoxManager)GameObject.FindObjectOfType(typeof(TalkBoxManager));
				if(mInstance == null) {
					GameObject go = GameObject.Instantiate(BundleResources.Load("Prefab/Global/TalkBoxManager")) as GameObject;
					go.name = "TalkBoxManager";
					mInstance = go.GetComponent<TalkBoxManager>();
				}
			}
			return mInstance;
		}
	}
}
