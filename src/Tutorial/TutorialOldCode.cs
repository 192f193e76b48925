/*
 * Holds the inspector-filled groups of scene references that the tutorial uses: town and battle
 * buttons, NPC dialogue parts, defence placement, tooltip, resource amounts and soldier counts. It
 * also holds TutorialStory, which drives story steps from the tutorial tables, and AnimationFlow,
 * which plays a list of clips one after another. TutorialStory turns a tutorial row into a story
 * row and may change the music. It then either hands the talk box its step and finish callbacks,
 * or unlocks UI, switches to town view and starts the matching MainTutorial sub-event.
 * AnimationFlow starts over on every enable and deactivates its own GameObject once the last clip
 * has timed out.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL;

#region Button List
namespace Tutorial
{
	[System.Serializable]
	public class ButtonList
	{
		public GameObject BtnMission;
		public GameObject BtnMainQuest;
		public GameObject BtnMainMission;
		public GameObject BtnMainRanking;
		public GameObject BtnMainGuild;
		public GameObject BtnTeamList;
		public GameObject BtnBattleSearch;
		public GameObject BtnHeroLobby;
		public GameObject BtnSoldierMenu;
		public GameObject BtnQuest;
		public GameObject BtnMessageBox;
		public GameObject BtnAttendance;
		public GameObject BtnBuild;
		public GameObject BtnCashshop;
		public GameObject BtnKeeper;
		public GameObject BtnRebuild;
		public GameObject BtnInvation;
		public GameObject Panel_Shield;
		public GameObject Panel_Builder;
		public GameObject Btn_PeriodItem;
		public GameObject BtnMailAndSystem;
		public GameObject BtnMailAndSystem2;
		public GameObject BtnMainFriend;
		public GameObject Panel_BuildingMenu;
		public GameObject Btn_MainGold;
		public GameObject Btn_MainMana;
		public GameObject Btn_MainSoul;
		public GameObject Btn_MainCash;
		public GameObject Btn_MyInfo;
		public GameObject Btn_MainGold2;
		public GameObject Btn_MainMana2;
		public GameObject Btn_MainSoul2;
		public GameObject Btn_MainCash2;
		public GameObject Btn_MyInfo2;
		public GameObject Btn_PvP;
		public GameObject Btn_PvE;
		public GameObject Btn_BuildingLevelUp;
		public GameObject Btn_Folder;
		public GameObject Btn_FolderBG;
		public GameObject Btn_Archievement;
		public GameObject Btn_MemoryBook_Town;
		public GameObject Btn_MemoryBook_HeroLobby;
		public GameObject Btn_BalloonManager;
		public GameObject Btn_MainGold3;
		public GameObject Btn_MainMana3;
		public GameObject Btn_MainSoul3;
		public GameObject Btn_MainCash3;
		public GameObject Obj_TeamSelect;
	
		public List<GameObject> []Btn_Triggers;

		/// <summary>
		/// Each reference is null-checked, so slots left empty in the Inspector are skipped. Most
		/// objects are activated or deactivated together. BtnInvation is turned off whatever
		/// bIsShow is. BtnTeamList, Btn_MainGold, Btn_PvE, Obj_TeamSelect and Btn_Triggers are not
		/// touched here.
		/// </summary>
		public void ShowAll (bool bIsShow)
		{
			if (BtnMission != null)
				BtnMission.SetActive (bIsShow);
			if (BtnMainQuest != null)
				BtnMainQuest.SetActive (bIsShow);
			if (BtnMainMission != null)
				BtnMainMission.SetActive (bIsShow);
			if (BtnMainRanking != null)
				BtnMainRanking.SetActive (bIsShow);
			if (BtnMainGuild != null)
				BtnMainGuild.SetActive (bIsShow);
			if (BtnAttendance != null)
				BtnAttendance.SetActive (bIsShow);
			if (BtnBattleSearch != null)
				BtnBattleSearch.SetActive (bIsShow);
			if (BtnHeroLobby != null)
				BtnHeroLobby.SetActive (bIsShow);
			if (BtnSoldierMenu != null)
				BtnSoldierMenu.SetActive (bIsShow);
			if (BtnQuest != null)
				BtnQuest.SetActive (bIsShow);
			if (BtnMessageBox != null)
				BtnMessageBox.SetActive (bIsShow);
			if (BtnAttendance != null)
				BtnAttendance.SetActive (bIsShow);
			if (BtnBuild != null)
				BtnBuild.SetActive (bIsShow);
			if (BtnCashshop != null)
				BtnCashshop.SetActive (bIsShow);
			if (BtnKeeper != null)
				BtnKeeper.SetActive (bIsShow);
			if (BtnRebuild != null)
				BtnRebuild.SetActive (bIsShow);
			if (BtnInvation != null)
				BtnInvation.SetActive (false); // 침공 생긴 이후로 항상 꺼준다
			if (Panel_Shield != null)
				Panel_Shield.SetActive (bIsShow);
			if (Panel_Builder != null)
				Panel_Builder.SetActive (bIsShow);
			if (Btn_PeriodItem != null)
				Btn_PeriodItem.SetActive (bIsShow);
			if (BtnMailAndSystem != null)
				BtnMailAndSystem.SetActive (bIsShow);
			if (BtnMailAndSystem2 != null)
				BtnMailAndSystem2.SetActive (bIsShow);
			if (BtnMainFriend != null)
				BtnMainFriend.SetActive (bIsShow);
			if (Panel_BuildingMenu != null)
				Panel_BuildingMenu.SetActive (bIsShow);
			if (Btn_PvP != null)
				Btn_PvP.SetActive (bIsShow);
			if (Btn_BuildingLevelUp != null)
				Btn_BuildingLevelUp.SetActive (bIsShow);
			if (Btn_Folder != null)
				Btn_Folder.SetActive (bIsShow);
			if (Btn_FolderBG != null)
				Btn_FolderBG.SetActive (bIsShow);
			if (Btn_Archievement != null)
				Btn_Archievement.SetActive (bIsShow);
			if (Btn_MemoryBook_Town != null)
				Btn_MemoryBook_Town.SetActive (bIsShow);
			if (Btn_MemoryBook_HeroLobby != null)
				Btn_MemoryBook_HeroLobby.SetActive (bIsShow);
			if (Btn_BalloonManager != null)
				Btn_BalloonManager.SetActive (bIsShow);
			
			// The "3" currency buttons stay active; only their Collider is switched, so when
			// bIsShow is false they remain visible but stop taking clicks. GetComponent is not
			// null-checked, so each of these objects must carry a Collider.
			if (Btn_MainGold3 != null)
				Btn_MainGold3.GetComponent<Collider> ().enabled = bIsShow;
			if (Btn_MainMana3 != null)
				Btn_MainMana3.GetComponent<Collider> ().enabled = bIsShow;
			if (Btn_MainSoul3 != null)
				Btn_MainSoul3.GetComponent<Collider> ().enabled = bIsShow;
			if (Btn_MainCash3 != null)
				Btn_MainCash3.GetComponent<Collider> ().enabled = bIsShow;

			// Panel_Builder gets both SetActive above and this UIButtonMessage toggle. It must
			// carry that component or this line throws.
			if (Panel_Builder != null)
				Panel_Builder.GetComponent<UIButtonMessage>().enabled = bIsShow;
		}
	}

	[System.Serializable]
	public class BattleButtonList
	{
		public GameObject Btn_ExitTop;
		public GameObject Btn_BattleStart;
		public GameObject Btn_DoBattle;
		public GameObject Btn_TeamList;
		public GameObject Panel_SoldierGrid;
		public GameObject Panel_DefenceSkill1;
		public GameObject Panel_AttackerAuto;
		public GameObject Panel_DefenderAuto;
		public GameObject Panel_DefenderHero1;
		public GameObject Panel_DefenderHero2;
		public GameObject Panel_DefenderHero3;
	}
}
#endregion

#region TutorialDefenceInfo
namespace Tutorial
{
	/// <summary>
	/// Data for the defence tutorial: where units are placed, effect prefabs for opening and
	/// closing, a title label and two shaders, a default one and a focus one.
	/// </summary>
	[System.Serializable]
	public class TutorialDefenceInfo
	{
		public List<DefenceBattleUnitPlaceInfo> Info_Place = new List<DefenceBattleUnitPlaceInfo> ();
		public GameObject Prefab_EffOpen;
		public GameObject Prefab_EffClose;
		public UILabel Label_Title;
		public Shader Shader_Default;
		public Shader Shader_Focus;
	}
	
	[System.Serializable]
	public class DefenceBattleUnitPlaceInfo
	{
		public int Index;
		public int Level;
		/// <summary>
		/// Placement starts at (0, 0.02, 0), a small lift on the y axis, unless the Inspector sets
		/// another value.
		/// </summary>
		public Vector3 Pos = new Vector3 (0.0f, 0.02f, 0.0f);
	}

}
#endregion

#region Npc Info
/// <summary>
/// References for the NPC dialogue box, with separate touch and button objects for the Arab and
/// Global layouts.
/// </summary>
[System.Serializable]
public class NPCInfo
{
	public GameObject Parent;
	public UISprite Sprite_NPCFace;
	public UILabel Label_NPCText;
	public GameObject Obj_Touch;

	public UILabel Label_NextText;
	public UILabel Label_Name;

	public GameObject Obj_TouchForArab;
	public GameObject Obj_TouchForGlobal;
	
	public GameObject Obj_BtnForArab;
	public GameObject Obj_BtnForGlobal;

	/// <summary>
	/// These fields are runtime-only. They are not saved with the scene or shown in the Inspector,
	/// so they start null on each run.
	/// </summary>
	[System.NonSerialized][HideInInspector]
	public TweenAlpha mTweenNPC_Left;
	[System.NonSerialized][HideInInspector]
	public Transform mTweenNPC_LeftTrans;

	[System.NonSerialized][HideInInspector]
	public TweenAlpha mTweenTalk;
	[System.NonSerialized][HideInInspector]
	public TweenAlpha mTweenName;

	/// <summary>
	/// Starts as an empty string rather than null, so callers can read it before anything is
	/// stored.
	/// </summary>
	[System.NonSerialized][HideInInspector]
	public string szOriginalText = string.Empty;
}
#endregion
#region QuestionEvent
[System.Serializable]
public class QuestionEventTutorial
{	
	public UISprite Sprite_Contents;
	public UILabel Label_Title;
	public UILabel Label_Contents;
	public GameObject Btn_Ok;
	public GameObject Btn_Skip;
}
#endregion
#region DefenceResource
/// <summary>
/// Gold, mana and soul amounts, split between the city hall and the resource building.
/// </summary>
[System.Serializable]
public class DefenceBattleResource
{
	public int Gold_Cityhall;
	public int Mana_Cityhall;
	public int Soul_Cityhall;
	public int Gold_ResourceBD;
	public int Mana_ResourceBD;
	public int Soul_ResourceBD;
}
#endregion
#region MiniTooltip
[System.Serializable]
public class MiniTooltip
{
	public GameObject Parent;
	public UISprite Sprite_BG;
	public UILabel Label_NPCText;
}
#endregion
#region Soldier Info
[System.Serializable]
public class TutorialSoldierInfo
{
	public int UnitIndex;
	public int UnitCount;
}
#endregion

#region TutorialStory
public class TutorialStory
{
	
	public TutorialStory ()
	{

	}

	/// <summary>
	/// The story that runs comes from the tutorial row's StoryIndex, not from iIndex itself. The
	/// row is used without a null check.
	/// </summary>
	public void StartStory (int iIndex)
	{
		TBL.WD_Tutorial.Tutorial.Values data = TableManager.GetTutorialReward (iIndex);
		
		int iSavePoint = LoadSavePoint (iIndex, data.StoryIndex);
		DoStartStory (data.StoryIndex);
		
	}
	
	/// <summary>
	/// Returns iStoryIndex unchanged; iIndex is not read.
	/// </summary>
	private int LoadSavePoint (int iIndex, int iStoryIndex)
	{
		return iStoryIndex;
	}
	
	/// <summary>
	/// Loads the story row, may switch the music, then branches on EventType. An event type that
	/// names no branch below only runs OnStartStoryStep.
	/// </summary>
	public void DoStartStory (int iIndex)
	{
		TBL.WD_TutorialStory.Story.Values StoryInfo = TableManager.GetTutorialStory (iIndex);
		
		// BGM 변경
		if (StoryInfo.BGM != "-") {
			// A BGM column of "-" means keep the current music. Any other value is mapped through
			// GetBGMType to a BGMType.
			BGMManager.ChangeBGM ((BGMType)TableManager.GetBGMType (StoryInfo.BGM), false);
		}
		
		TutorialEventType eEventType = GetEventType (StoryInfo.EventType);
		
		// A plain dialogue step: TalkBoxManager.ShowStory receives OnStartStoryStep and
		// OnFinishedStory as its two callbacks, so UI unlocking and finishing happen through the
		// talk box.
		if (eEventType == TutorialEventType.NONE) {
			TalkBoxManager.Instance.
				ShowStory (iIndex, 
						new TalkBoxManager.OnFinishedTalkBox (OnStartStoryStep), 
						new TalkBoxManager.OnFinishedTalkBox (OnFinishedStory));
		}
		else {
			
			// For event steps, the UI unlocks happen at once, before the sub-event starts.
			OnStartStoryStep (iIndex);
			
			// Each branch first switches to town view when a TownMaster exists, then starts the
			// MainTutorial sub-event with the same story row.
			if (eEventType == TutorialEventType.BUILD) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_Build (StoryInfo);
				// The BUILD step also unlocks the MailBox button besides the table's OpenUI
				// values.
				MainTutorial.Instance.SetEnableTutorialButton (TownButtonType.MailBox, true);
			}
			else if (eEventType == TutorialEventType.BUILDING_UPGRADE) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_BDUpgrade (StoryInfo);
			}
			else if (eEventType == TutorialEventType.RECRUIT) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_Recruit (StoryInfo);
			}
			else if (eEventType == TutorialEventType.HERO_PLACE) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_HeroPlace (StoryInfo);
			}
			else if (eEventType == TutorialEventType.HERO_LEVELUP) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_HeroLevelUp (StoryInfo);
			}
			else if (eEventType == TutorialEventType.HERO_STRENGTH) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_HeroStrength (StoryInfo);
			}
			else if (eEventType == TutorialEventType.HERO_EVOLUTION) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_HeroEvolve (StoryInfo);
			}
			else if (eEventType == TutorialEventType.HERO_ALTAR) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_HeroAltar (StoryInfo);
			}
			else if (eEventType == TutorialEventType.TOWN_NAME) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_MakeNick (StoryInfo);
			}
			else if (eEventType == TutorialEventType.DROP_SHIP) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_DropShip (StoryInfo);
			}
			else if (eEventType == TutorialEventType.SOLDIER_LEVELUP) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_SoldierUpgrade (StoryInfo);
			}
			else if (eEventType == TutorialEventType.HERO_EQUIP_GEM) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_HeroEquipGem (StoryInfo);
			}
			else if (eEventType == TutorialEventType.WAR_1) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_War1 (StoryInfo);
			}
			else if (eEventType == TutorialEventType.WAR_2) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_War2 (StoryInfo);
			}
			else if (eEventType == TutorialEventType.WAR_3) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_War3 (StoryInfo);
			}
			else if (eEventType == TutorialEventType.BUILDING_EMPHASIZE) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_BuildingEmphasize (StoryInfo);
			}
			else if (eEventType == TutorialEventType.RESOURCE_EMPHASIZE) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_ResourceEmphasize (StoryInfo);
			}
			else if (eEventType == TutorialEventType.QUEST_EMPHASIZE) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_QuestEmphasize (StoryInfo);
			}
			else if (eEventType == TutorialEventType.HERO_SUMMON) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_HeroSummon (StoryInfo);
			}
			else if (eEventType == TutorialEventType.MINIGAME) {
				if (TownMaster.Instance != null)
					TownMaster.Instance.ChangeToTownView ();
				
				MainTutorial.Instance.StartSubEvent_MiniGame1 (StoryInfo);
			}
		}

	}


	/// <summary>
	/// OpenUI_1 and OpenUI_2 hold TownButtonType values; zero or below means nothing to unlock.
	/// Example: OpenUI_1 = 3 and OpenUI_2 = 0 enables only button type 3.
	/// </summary>
	public void OnStartStoryStep (int iCurrentIndex)
	{
		TBL.WD_TutorialStory.Story.Values StoryInfo = TableManager.GetTutorialStory (iCurrentIndex);
		
		if (StoryInfo.OpenUI_1 > 0) {
			MainTutorial.Instance.SetEnableTutorialButton ((TownButtonType)StoryInfo.OpenUI_1, true);
		}
		if (StoryInfo.OpenUI_2 > 0) {
			MainTutorial.Instance.SetEnableTutorialButton ((TownButtonType)StoryInfo.OpenUI_2, true);
		}
	}
	
	/// <summary>
	/// Reports the step to MainTutorial, then sets the Town BGM whatever music the story had
	/// chosen.
	/// </summary>
	public void OnFinishedStory (int iStep)
	{
		MainTutorial.Instance.OnFinishedSubEvent (iStep);
		BGMManager.ChangeBGM (BGMType.Town, false);
	}

	/// <summary>
	/// When the table has no story after iIndex, the current story's Chapter goes to
	/// OnFinishedTutorial. Otherwise the next story starts through DoStartStory with its own Index.
	/// </summary>
	public void DoNextStory (int iIndex)
	{
		TBL.WD_TutorialStory.Story.Values NextStory = TableManager.GetNextTutorialStory (iIndex);
		if (NextStory == null) {
			TBL.WD_TutorialStory.Story.Values CurrentStory = TableManager.GetTutorialStory (iIndex);
			MainTutorial.Instance.OnFinishedTutorial (CurrentStory.Chapter);
		}
		else {
			DoStartStory (NextStory.Index);
		}
	}

	/// <summary>
	/// Strings shorter than four characters, such as "-" or "", mean NONE. Any longer string must
	/// match an enum member name exactly, because Enum.Parse here is case-sensitive and throws
	/// ArgumentException when nothing matches. A null string throws at the Length check.
	/// </summary>
	TutorialEventType GetEventType (string szEventType)
	{
		if (szEventType.Length < 4) {
			return TutorialEventType.NONE;
		}		
		
		return (TutorialEventType)System.Enum.Parse (typeof(TutorialEventType), szEventType);
	}
	
}
#endregion

namespace AnimationFlow
{
	/// <summary>
	/// One step of a flow. waitTime is the number of seconds before the next clip. When
	/// waitAnimationEnd is set, waitTime is replaced by the clip length. Play marks clips started
	/// by Update.
	/// </summary>
	[System.Serializable]
	public class AnimationFlowData
	{
		public AnimationClip clip;
		public float waitTime;
		public bool waitAnimationEnd;
		[HideInInspector]
		public bool Play;
	}
	
	public class AnimationFlow : MonoBehaviour
	{
	
		public Animator Anim;
		public List<AnimationFlowData> AnimList;
		private float _currTime;
		
		private int _currentAnim;
		
		bool isFinished = false;
		/// <summary>
		/// Reset runs on every enable, so reactivating the object replays the flow from the first
		/// clip. Unity also calls a method named Reset in the editor when the component is added or
		/// reset.
		/// </summary>
		void OnEnable ()
		{
			Reset ();
		}
		// Use this for initialization
		void Start ()
		{
			// Start runs after the first OnEnable. It overwrites Anim with the Animator on this
			// object, even if another one was assigned in the Inspector.
			Anim = GetComponent<Animator> ();
		}
	
		void Reset ()
		{
			if (Anim == null) {
				Anim = GetComponent<Animator> ();
			}
			foreach (var animData in AnimList) {
				animData.Play = false;
			}
			isFinished = false;
			_currTime = 0;
			_currentAnim = 0;
			if (AnimList.Count > 0)
				Anim.Play (AnimList [_currentAnim].clip.name);
			
		}
		void Update ()
		{
			if (isFinished)
				return;
			if (AnimList.Count == 0)
				return;
			
			// An index equal to the count means every clip has run. The object deactivates, and
			// isFinished blocks further work until OnEnable resets it.
			if (AnimList.Count == _currentAnim) {
				gameObject.SetActive (false);
				
				isFinished = true;
				return;
			}
			
			
			_currTime += Time.deltaTime;
			
			if (AnimList [_currentAnim].waitAnimationEnd) {
				// This is rewritten every frame while the clip is current, so an Inspector
				// waitTime is lost for as long as the component lives.
				AnimList [_currentAnim].waitTime = AnimList [_currentAnim].clip.length;
			}
			// The test is strict. Example: with waitTime 1.5 and 0.5-second frames, _currTime
			// reaches 1.5 on the third frame without advancing, and the step moves on at 2.0.
			// Resetting to 0 drops any overshoot.
			if (AnimList [_currentAnim].waitTime < _currTime) {
				// play next
				
				_currTime = 0;
				_currentAnim ++;
				if (AnimList.Count == _currentAnim) {
					// After the last clip this returns early. The next Update sees the index equal
					// to the count and deactivates the object, so shutdown happens one frame
					// later.
					return;
				}
				Anim.Play (AnimList [_currentAnim].clip.name);
				AnimList [_currentAnim].Play = true;
				
			}
		}
	
	}
}
