/*
 * Shows the three heroes of one team (a leader and two supporters) as 3D models in a lobby scene,
 * each with a name, class stars, level, type icon and stamina gauge. SettingTeamHero destroys the
 * previous models and resets every slot. It then reads the chosen team from UserDataManager,
 * places one model per filled slot under that slot's anchor, and stores per-slot hero info,
 * stamina table rows and remaining recovery seconds. LateUpdate then counts those seconds down
 * against the shared _startTime. CheckClickTownHero turns screen taps into raycasts and sends hits
 * on hero, arrow or recovery colliders to HeroManageViewController or the stamina recovery popup,
 * while SettingTeamHeroFriendLobby fills the same slots from a visited user's hero list without
 * any stamina data.
 */
using GameCore;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroLobbyViewController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it holds the live lobby only while this component
	/// exists.
	/// </summary>
	public static HeroLobbyViewController Instance = null;

	/// <summary>
	/// Tap positions are turned into rays through this camera in CheckClickTownHero.
	/// </summary>
	public Camera Camera_Lobby;

	/// <summary>
	/// Slot anchor: each hero model or placeholder for the leader slot is parented here, then given
	/// zero local position and HeroAngles rotation.
	/// </summary>
	public Transform Parent_Leader;

	public Transform Parent_Supporter_1;

	public Transform Parent_Supporter_2;

	public LayerMask LobbyMask;

	[NonSerialized]
	[HideInInspector]
	public LayerMask OriginalMask;

	/// <summary>
	/// Model currently standing in the leader slot; the countdown reapplies the untired look to it
	/// while stamina is at or above MinStamina.
	/// </summary>
	public GameObject Obj_LeaderHeroInst;

	public UILabel Label_LeaderName;

	public UILabel Label_LeaderClass;

	public UILabel Label_LeaderLevel;

	public UISprite Spr_LeaderType;

	/// <summary>
	/// Recovery panel that the friend lobby hides, since visited heroes carry no stamina data.
	/// </summary>
	public GameObject Obj_LeaderTiredRecovery;

	public UILabel Label_LeaderTiredRecoveryTime;

	/// <summary>
	/// Polled by LateUpdate. SettingTeamHero sets it when the remaining recovery time is above
	/// zero, and CheckHero1TiredTime clears it once the countdown reaches zero.
	/// </summary>
	public bool IsLeaderTiredRecoveryStart;

	/// <summary>
	/// Remaining recovery seconds as read from HeroTiredController at the moment _startTime was
	/// sampled; the countdown subtracts elapsed time from this fixed value.
	/// </summary>
	public int LeaderTiredRecoveryTime;

	/// <summary>
	/// Filled with current stamina divided by the stamina row's MaxcCount.
	/// </summary>
	public UISlider Slider_LeaderTired;

	public UILabel Label_LeaderTiredSlider;

	public UISprite Spr_LeaderTiredSlider;

	/// <summary>
	/// Shown while the countdown is positive and hidden when it ends or none is running.
	/// </summary>
	public GameObject Obj_LeaderRecoverBtn;

	/// <summary>
	/// Idle clip taken from the model's Animation component; CheckClickTownHero reads its name when
	/// the leader is tapped.
	/// </summary>
	private AnimationClip kLeaderIdleAnimation;

	public GameObject Obj_Supporter1HeroInst;

	public UILabel Label_Supporter1Name;

	public UILabel Label_Supporter1Class;

	public UILabel Label_Supporter1Level;

	public UISprite Spr_Supporter1Type;

	public GameObject Obj_Supporter1TiredRecovery;

	public UILabel Label_Supporter1TiredRecoveryTime;

	public bool IsSupporter1TiredRecoveryStart;

	public int Supporter1TiredRecoveryTime;

	/// <summary>
	/// Overlay that CheckContentsLock shows with unlock text while the second hero slot is locked.
	/// </summary>
	public GameObject Obj_Supporter1ContentsLock;

	public UILabel Label_Supporter1ContentsLock;

	public UISlider Slider_Supporter1Tired;

	public UILabel Label_Supporter1TiredSlider;

	public UISprite Spr_Supporter1TiredSlider;

	public GameObject Obj_Supporter1RecoverBtn;

	private AnimationClip kSupporter1IdleAnimation;

	public GameObject Obj_Supporter2HeroInst;

	public UILabel Label_Supporter2Name;

	public UILabel Label_Supporter2Class;

	public UILabel Label_Supporter2Level;

	public UISprite Spr_Supporter2Type;

	public GameObject Obj_Supporter2TiredRecovery;

	public UILabel Label_Supporter2TiredRecoveryTime;

	public bool IsSupporter2TiredRecoveryStart;

	public int Supporter2TiredRecoveryTime;

	public GameObject Obj_Supporter2ContentsLock;

	public UILabel Label_Supporter2ContentsLock;

	public UISlider Slider_Supporter2Tired;

	public UILabel Label_Supporter2TiredSlider;

	public UISprite Spr_Supporter2TiredSlider;

	public GameObject Obj_Supporter2RecoverBtn;

	private AnimationClip kSupporter2IdleAnimation;

	/// <summary>
	/// Tapping this collider selects the leader hero; it is active only while the leader slot holds
	/// a hero.
	/// </summary>
	public BoxCollider Collider_Leader;

	public BoxCollider Collider_Suppoter1;

	public BoxCollider Collider_Suppoter2;

	/// <summary>
	/// Per-slot arrows that CheckContentsLock shows or hides from each slot's unlock state.
	/// </summary>
	public GameObject Obj_HeroArrow_1;

	public GameObject Obj_HeroArrow_2;

	public GameObject Obj_HeroArrow_3;

	/// <summary>
	/// Every object made for the current lobby, in slot order; the next rebuild destroys them all,
	/// and CheckClickTownHero indexes 0 to 2 as the slot objects.
	/// </summary>
	[NonSerialized]
	[HideInInspector]
	public List<GameObject> MadeHeroList = new List<GameObject>();

	/// <summary>
	/// One-based team number; team data is read at elementVector[SelectTeamNumber - 1].
	/// </summary>
	public int SelectTeamNumber = 1;

	/// <summary>
	/// Slot being acted on: 0 leader, 1 first supporter, 2 second supporter, -1 before any tap. It
	/// is set just before control passes to HeroManageViewController.
	/// </summary>
	public int SelectPosNumber = -1;

	/// <summary>
	/// Info panels for each slot; hidden on every rebuild and shown again only for slots that get a
	/// hero.
	/// </summary>
	public GameObject Obj_Leader_Data;

	public GameObject Obj_Supporter_1_Data;

	public GameObject Obj_Supporter_2_Data;

	/// <summary>
	/// Hero record behind each slot. A slot's record is replaced only when a hero is placed there,
	/// so an emptied slot keeps the last hero it held.
	/// </summary>
	private WD_Struct.HeroInfo HeroInfo_Leader = new WD_Struct.HeroInfo();

	private WD_Struct.HeroInfo HeroInfo_Suppoter1 = new WD_Struct.HeroInfo();

	private WD_Struct.HeroInfo HeroInfo_Suppoter2 = new WD_Struct.HeroInfo();

	public HeroManageViewController _HeroManageViewController;

	/// <summary>
	/// "Pick a hero" arrows, shown for empty slots and hidden once a hero fills the slot.
	/// </summary>
	public GameObject Obj_SelectArrow_Leader;

	public GameObject Obj_SelectArrow_Suppoter1;

	public GameObject Obj_SelectArrow_Suppoter2;

	/// <summary>
	/// Tapping one of these opens the hero list for that slot.
	/// </summary>
	public BoxCollider Collider_ArrowLeader;

	public BoxCollider Collider_ArrowSuppoter1;

	public BoxCollider Collider_ArrowSuppoter2;

	/// <summary>
	/// Local Euler angles given to every model after it is parented to its slot.
	/// </summary>
	public Vector3 HeroAngles = new Vector3(5f, 12f, 0f);

	/// <summary>
	/// Lights that are switched on while the shown team has at least one team buff.
	/// </summary>
	public GameObject Obj_Light1;

	public GameObject Obj_Light2;

	public GameObject Obj_Light3;

	/// <summary>
	/// SetTiredShader and SetUnTiredShader swap renderers between these two shaders; renderers
	/// using either special-effect shader keep their shader.
	/// </summary>
	public Shader UnTiredUnitShader;

	public Shader TiredUnitShader;

	public Shader SpecialEffectShader1;

	public Shader SpecialEffectShader2;

	/// <summary>
	/// One-shot flag: when set, CheckTeamBuff posts a notice naming the first buff and clears it.
	/// UpdateTeamBuff sets it.
	/// </summary>
	public bool IsChangeBuff;

	[HideInInspector]
	private TBL.WD_Stamina.Stamina.Values LeaderHeroStamina;

	private TBL.WD_Stamina.Stamina.Values Suppoter1HeroStamina;

	private TBL.WD_Stamina.Stamina.Values Suppoter2HeroStamina;

	/// <summary>
	/// realtimeSinceStartup sampled once in SettingTeamHero. All three countdowns subtract the time
	/// elapsed since then from their own stored remaining seconds.
	/// </summary>
	public float _startTime;

	/// <summary>
	/// Recovery buttons: tapping one opens the stamina recovery popup for that slot's hero.
	/// </summary>
	public BoxCollider Collider_RecoverStamina_1;

	public BoxCollider Collider_RecoverStamina_2;

	public BoxCollider Collider_RecoverStamina_3;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	/// LateUpdate runs after every Update in a frame, and each slot's countdown is ticked only
	/// while its flag is set.
	/// </summary>
	private void LateUpdate()
	{
		if (IsLeaderTiredRecoveryStart)
		{
			CheckHero1TiredTime();
		}
		if (IsSupporter1TiredRecoveryStart)
		{
			CheckHero2TiredTime();
		}
		if (IsSupporter2TiredRecoveryStart)
		{
			CheckHero3TiredTime();
		}
	}

	/// <summary>
	/// Remaining seconds are derived from the stored total and the shared start time. For example,
	/// with 300 stored and 12.3 s elapsed, Ceil gives 13 and num becomes 287, so a partly elapsed
	/// second already counts. Stamina is fetched fresh from HeroTiredController on every call.
	/// </summary>
	public void CheckHero1TiredTime()
	{
		int num = LeaderTiredRecoveryTime - (int)Mathf.Ceil(Time.realtimeSinceStartup - _startTime);
		int heroNowStamina = HeroTiredController.Instance.GetHeroNowStamina(HeroInfo_Leader, LeaderHeroStamina);
		if (Slider_LeaderTired != null)
		{
			// The fill uses the raw stamina value, before the clamp to zero further down.
			Slider_LeaderTired.sliderValue = (float)heroNowStamina / (float)LeaderHeroStamina.MaxcCount;
		}
		// Below MinStamina the timer turns red and the gauge uses the 01 sprite. Otherwise it
		// turns white, uses the 00 sprite and restores the untired look.
		if (heroNowStamina < LeaderHeroStamina.MinStamina)
		{
			Label_LeaderTiredRecoveryTime.color = Color.red;
			// The clamp only affects the text below, so a negative stamina reads as 0.
			if (heroNowStamina < 0)
			{
				heroNowStamina = 0;
			}
			if (Spr_LeaderTiredSlider != null)
			{
				Spr_LeaderTiredSlider.spriteName = "StaminaGuage01";
			}
			if (Label_LeaderTiredSlider != null)
			{
				// NGUI colour markup: [RRGGBB] starts a colour and [-] ends it, so current stamina
				// shows red and the maximum green.
				Label_LeaderTiredSlider.text = "[FF0000]" + heroNowStamina.ToString() + "[-]/[52D100]" + LeaderHeroStamina.MaxcCount.ToString() + "[-]";
			}
		}
		else
		{
			Label_LeaderTiredRecoveryTime.color = Color.white;
			if (Spr_LeaderTiredSlider != null)
			{
				Spr_LeaderTiredSlider.spriteName = "StaminaGuage00";
			}
			if (Label_LeaderTiredSlider != null)
			{
				Label_LeaderTiredSlider.text = "[FFFFFF]" + heroNowStamina.ToString() + "[-]/[52D100]" + LeaderHeroStamina.MaxcCount.ToString() + "[-]";
			}
			// This runs on every frame the countdown is active and stamina is at or above
			// MinStamina, so the model's shader, tint and idle animation are reapplied each time.
			SetUnTiredShader(Obj_LeaderHeroInst);
		}
		// When time runs out, the gauge text is set to max/max whatever stamina was computed
		// above. The button is hidden and the flag cleared, so LateUpdate stops calling this
		// method.
		if (num <= 0)
		{
			if (Label_LeaderTiredRecoveryTime != null)
			{
				Label_LeaderTiredRecoveryTime.text = string.Empty;
			}
			if (Label_LeaderTiredSlider != null)
			{
				Label_LeaderTiredSlider.text = "[FFFFFF]" + LeaderHeroStamina.MaxcCount.ToString() + "[-]/[52D100]" + LeaderHeroStamina.MaxcCount.ToString() + "[-]";
			}
			if (Obj_LeaderRecoverBtn != null)
			{
				Obj_LeaderRecoverBtn.SetActive(false);
			}
			IsLeaderTiredRecoveryStart = false;
		}
		else
		{
			if (Label_LeaderTiredRecoveryTime != null)
			{
				// The remaining seconds and the stamina row's Time value are handed to TownMaster,
				// which formats the timer text.
				Label_LeaderTiredRecoveryTime.text = TownMaster.Instance.SecondToViewTimePerStamina(num, LeaderHeroStamina.Time);
			}
			if (Obj_LeaderRecoverBtn != null)
			{
				Obj_LeaderRecoverBtn.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Same countdown as CheckHero1TiredTime, applied to the first supporter slot's fields and
	/// shared _startTime.
	/// </summary>
	public void CheckHero2TiredTime()
	{
		int num = Supporter1TiredRecoveryTime - (int)Mathf.Ceil(Time.realtimeSinceStartup - _startTime);
		int heroNowStamina = HeroTiredController.Instance.GetHeroNowStamina(HeroInfo_Suppoter1, Suppoter1HeroStamina);
		if (Slider_Supporter1Tired != null)
		{
			Slider_Supporter1Tired.sliderValue = (float)heroNowStamina / (float)Suppoter1HeroStamina.MaxcCount;
		}
		if (heroNowStamina < Suppoter1HeroStamina.MinStamina)
		{
			Label_Supporter1TiredRecoveryTime.color = Color.red;
			if (heroNowStamina < 0)
			{
				heroNowStamina = 0;
			}
			if (Spr_Supporter1TiredSlider != null)
			{
				Spr_Supporter1TiredSlider.spriteName = "StaminaGuage01";
			}
			if (Label_Supporter1TiredSlider != null)
			{
				Label_Supporter1TiredSlider.text = "[FF0000]" + heroNowStamina.ToString() + "[-]/[52D100]" + Suppoter1HeroStamina.MaxcCount.ToString() + "[-]";
			}
		}
		else
		{
			Label_Supporter1TiredRecoveryTime.color = Color.white;
			if (Spr_Supporter1TiredSlider != null)
			{
				Spr_Supporter1TiredSlider.spriteName = "StaminaGuage00";
			}
			if (Label_Supporter1TiredSlider != null)
			{
				Label_Supporter1TiredSlider.text = "[FFFFFF]" + heroNowStamina.ToString() + "[-]/[52D100]" + Suppoter1HeroStamina.MaxcCount.ToString() + "[-]";
			}
			SetUnTiredShader(Obj_Supporter1HeroInst);
		}
		if (num <= 0)
		{
			if (Label_Supporter1TiredRecoveryTime != null)
			{
				Label_Supporter1TiredRecoveryTime.text = string.Empty;
			}
			if (Label_Supporter1TiredSlider != null)
			{
				Label_Supporter1TiredSlider.text = "[FFFFFF]" + Suppoter1HeroStamina.MaxcCount.ToString() + "[-]/[52D100]" + Suppoter1HeroStamina.MaxcCount.ToString() + "[-]";
			}
			if (Obj_Supporter1RecoverBtn != null)
			{
				Obj_Supporter1RecoverBtn.SetActive(false);
			}
			IsSupporter1TiredRecoveryStart = false;
		}
		else
		{
			if (Label_Supporter1TiredRecoveryTime != null)
			{
				Label_Supporter1TiredRecoveryTime.text = TownMaster.Instance.SecondToViewTimePerStamina(num, Suppoter1HeroStamina.Time);
			}
			if (Obj_Supporter1RecoverBtn != null)
			{
				Obj_Supporter1RecoverBtn.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Same countdown as CheckHero1TiredTime, applied to the second supporter slot's fields and
	/// shared _startTime.
	/// </summary>
	public void CheckHero3TiredTime()
	{
		int num = Supporter2TiredRecoveryTime - (int)Mathf.Ceil(Time.realtimeSinceStartup - _startTime);
		int heroNowStamina = HeroTiredController.Instance.GetHeroNowStamina(HeroInfo_Suppoter2, Suppoter2HeroStamina);
		if (Slider_Supporter2Tired != null)
		{
			Slider_Supporter2Tired.sliderValue = (float)heroNowStamina / (float)Suppoter2HeroStamina.MaxcCount;
		}
		if (heroNowStamina < Suppoter2HeroStamina.MinStamina)
		{
			Label_Supporter2TiredRecoveryTime.color = Color.red;
			if (heroNowStamina < 0)
			{
				heroNowStamina = 0;
			}
			if (Spr_Supporter2TiredSlider != null)
			{
				Spr_Supporter2TiredSlider.spriteName = "StaminaGuage01";
			}
			if (Label_Supporter2TiredSlider != null)
			{
				Label_Supporter2TiredSlider.text = "[FF0000]" + heroNowStamina.ToString() + "[-]/[52D100]" + Suppoter2HeroStamina.MaxcCount.ToString() + "[-]";
			}
		}
		else
		{
			Label_Supporter2TiredRecoveryTime.color = Color.white;
			if (Spr_Supporter2TiredSlider != null)
			{
				Spr_Supporter2TiredSlider.spriteName = "StaminaGuage00";
			}
			if (Label_Supporter2TiredSlider != null)
			{
				Label_Supporter2TiredSlider.text = "[FFFFFF]" + heroNowStamina.ToString() + "[-]/[52D100]" + Suppoter2HeroStamina.MaxcCount.ToString() + "[-]";
			}
			SetUnTiredShader(Obj_Supporter2HeroInst);
		}
		if (num <= 0)
		{
			if (Label_Supporter2TiredRecoveryTime != null)
			{
				Label_Supporter2TiredRecoveryTime.text = string.Empty;
			}
			if (Label_Supporter2TiredSlider != null)
			{
				Label_Supporter2TiredSlider.text = "[FFFFFF]" + Suppoter2HeroStamina.MaxcCount.ToString() + "[-]/[52D100]" + Suppoter2HeroStamina.MaxcCount.ToString() + "[-]";
			}
			if (Obj_Supporter2RecoverBtn != null)
			{
				Obj_Supporter2RecoverBtn.SetActive(false);
			}
			IsSupporter2TiredRecoveryStart = false;
		}
		else
		{
			if (Label_Supporter2TiredRecoveryTime != null)
			{
				Label_Supporter2TiredRecoveryTime.text = TownMaster.Instance.SecondToViewTimePerStamina(num, Suppoter2HeroStamina.Time);
			}
			if (Obj_Supporter2RecoverBtn != null)
			{
				Obj_Supporter2RecoverBtn.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Resets the hero management view and hides any skill tooltip, then shows or hides the name
	/// and class labels.
	/// </summary>
	public void ShowLobby(bool bFlag)
	{
		if (_HeroManageViewController != null)
		{
			_HeroManageViewController.InitView();
		}
		NewSkillTooltipController.HideTooltip();
		Label_LeaderName.gameObject.SetActive(bFlag);
		Label_LeaderClass.gameObject.SetActive(bFlag);
		Label_Supporter1Name.gameObject.SetActive(bFlag);
		Label_Supporter1Class.gameObject.SetActive(bFlag);
		Label_Supporter2Name.gameObject.SetActive(bFlag);
		Label_Supporter2Class.gameObject.SetActive(bFlag);
		// Colliders are only switched off here. Showing the lobby leaves them as SettingTeamHero
		// last set them, so empty slots stay untappable.
		if (!bFlag)
		{
			Collider_Leader.gameObject.SetActive(bFlag);
			Collider_Suppoter1.gameObject.SetActive(bFlag);
			Collider_Suppoter2.gameObject.SetActive(bFlag);
			Collider_ArrowLeader.gameObject.SetActive(bFlag);
			Collider_ArrowSuppoter1.gameObject.SetActive(bFlag);
			Collider_ArrowSuppoter2.gameObject.SetActive(bFlag);
		}
		// Reapplied on every show or hide, so arrows and lock overlays match the current unlock
		// state.
		CheckContentsLock();
	}

	/// <summary>
	/// For each slot, the arrow is hidden while the slot's content is locked and shown once it
	/// opens. The two supporter slots also toggle a lock overlay; the leader slot has none.
	/// </summary>
	public void CheckContentsLock()
	{
		if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_SLOT1))
		{
			if (Obj_HeroArrow_1 != null)
			{
				Obj_HeroArrow_1.SetActive(false);
			}
		}
		else if (Obj_HeroArrow_1 != null)
		{
			Obj_HeroArrow_1.SetActive(true);
		}
		if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_SLOT2))
		{
			if (Obj_HeroArrow_2 != null)
			{
				Obj_HeroArrow_2.SetActive(false);
			}
			if (Obj_Supporter1ContentsLock != null)
			{
				Obj_Supporter1ContentsLock.SetActive(true);
				// Lock text comes from ETC string 350002626 with %1 replaced by the city hall
				// level from that slot's lock entry. It is only written when the overlay object
				// exists.
				string eTCString = TableManager.GetETCString(350002626);
				eTCString = eTCString.Replace("%1", TableManager.GetContentsLock(WD_Define.CONTENTS_TYPE.CT_HERO_SLOT2).CityHallLevel.ToString());
				Label_Supporter1ContentsLock.text = eTCString;
			}
		}
		else
		{
			if (Obj_HeroArrow_2 != null)
			{
				Obj_HeroArrow_2.SetActive(true);
			}
			if (Obj_Supporter1ContentsLock != null)
			{
				Obj_Supporter1ContentsLock.SetActive(false);
			}
		}
		if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_SLOT3))
		{
			if (Obj_HeroArrow_3 != null)
			{
				Obj_HeroArrow_3.SetActive(false);
			}
			if (Obj_Supporter2ContentsLock != null)
			{
				Obj_Supporter2ContentsLock.SetActive(true);
				string eTCString2 = TableManager.GetETCString(350002626);
				eTCString2 = eTCString2.Replace("%1", TableManager.GetContentsLock(WD_Define.CONTENTS_TYPE.CT_HERO_SLOT3).CityHallLevel.ToString());
				Label_Supporter2ContentsLock.text = eTCString2;
			}
		}
		else
		{
			if (Obj_HeroArrow_3 != null)
			{
				Obj_HeroArrow_3.SetActive(true);
			}
			if (Obj_Supporter2ContentsLock != null)
			{
				Obj_Supporter2ContentsLock.SetActive(false);
			}
		}
	}

	/// <summary>
	/// During the tutorial, taps are ignored unless MainTutorial allows lobby hero selection.
	/// Otherwise one ray is cast, and the first collider in the chain below that matches the hit
	/// transform decides the action.
	/// </summary>
	public void CheckClickTownHero(Vector3 kPos)
	{
		if (GlobalData.Instance.IsTutorialPlaying && !MainTutorial.Instance.IsEnableToSelectLobbyHero)
		{
			return;
		}
		string layerName = "TownHero";
		// Bit mask holding only the TownHero layer, so the 10000-unit ray ignores every other
		// layer; for example, layer index 9 gives mask 512.
		LayerMask mask = 1 << LayerMask.NameToLayer(layerName);
		if (!Physics.Raycast(Camera_Lobby.ScreenPointToRay(kPos), out var hitInfo, 10000f, mask))
		{
			return;
		}
		GameObject gameObject = null;
		string animationName = string.Empty;
		if (hitInfo.transform == Collider_Leader.transform)
		{
			// Slot objects are fetched by index, relying on MadeHeroList order matching slot order
			// 0, 1, 2.
			gameObject = MadeHeroList[0];
			// In the tutorial, a slot whose hero has a unit index of zero or less cannot be
			// selected.
			if (GlobalData.Instance.IsTutorialPlaying && HeroInfo_Leader.m_nUnitIndex <= 0)
			{
				return;
			}
			if (kLeaderIdleAnimation != null)
			{
				animationName = kLeaderIdleAnimation.name;
			}
			if (HeroInfo_Leader != null && _HeroManageViewController != null)
			{
				// The slot is recorded before the hero is handed over. The back-button
				// registration makes the back key send "ReturnMyHeroList" to the management view.
				SelectPosNumber = 0;
				_HeroManageViewController.SelectHero(HeroInfo_Leader);
				BackButtonManager.Instance.AddBackMessage(_HeroManageViewController.gameObject, "ReturnMyHeroList");
			}
		}
		else if (hitInfo.transform == Collider_Suppoter1.transform)
		{
			if (GlobalData.Instance.IsTutorialPlaying && HeroInfo_Suppoter1.m_nUnitIndex <= 0)
			{
				return;
			}
			gameObject = MadeHeroList[1];
			if (kSupporter1IdleAnimation != null)
			{
				animationName = kSupporter1IdleAnimation.name;
			}
			if (HeroInfo_Suppoter1 != null && _HeroManageViewController != null)
			{
				SelectPosNumber = 1;
				_HeroManageViewController.SelectHero(HeroInfo_Suppoter1);
				BackButtonManager.Instance.AddBackMessage(_HeroManageViewController.gameObject, "ReturnMyHeroList");
			}
		}
		else if (hitInfo.transform == Collider_Suppoter2.transform)
		{
			if (GlobalData.Instance.IsTutorialPlaying && HeroInfo_Suppoter2.m_nUnitIndex <= 0)
			{
				return;
			}
			gameObject = MadeHeroList[2];
			if (kSupporter2IdleAnimation != null)
			{
				animationName = kSupporter2IdleAnimation.name;
			}
			if (HeroInfo_Suppoter2 != null && _HeroManageViewController != null)
			{
				SelectPosNumber = 2;
				_HeroManageViewController.SelectHero(HeroInfo_Suppoter2);
				BackButtonManager.Instance.AddBackMessage(_HeroManageViewController.gameObject, "ReturnMyHeroList");
			}
		}
		else if (hitInfo.transform == Collider_ArrowLeader.transform)
		{
			// The leader arrow checks only the slot unlock. The supporter arrows below are also
			// blocked for the whole tutorial.
			if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_SLOT1))
			{
				return;
			}
			SelectPosNumber = 0;
			if (_HeroManageViewController != null)
			{
				_HeroManageViewController.OpenTeamPosMyHeroList();
			}
		}
		else if (hitInfo.transform == Collider_ArrowSuppoter1.transform)
		{
			if (GlobalData.Instance.IsTutorialPlaying)
			{
				return;
			}
			if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_SLOT2))
			{
				return;
			}
			SelectPosNumber = 1;
			if (_HeroManageViewController != null)
			{
				_HeroManageViewController.OpenTeamPosMyHeroList();
			}
		}
		else if (hitInfo.transform == Collider_ArrowSuppoter2.transform)
		{
			if (GlobalData.Instance.IsTutorialPlaying)
			{
				return;
			}
			if (!TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_SLOT3))
			{
				return;
			}
			SelectPosNumber = 2;
			if (_HeroManageViewController != null)
			{
				_HeroManageViewController.OpenTeamPosMyHeroList();
			}
		}
		else if (hitInfo.transform == Collider_RecoverStamina_1.transform)
		{
			// The recovery popup is configured with this slot's HeroInfo and then opened; it is
			// blocked during the tutorial.
			if (GlobalData.Instance.IsTutorialPlaying)
			{
				return;
			}
			TownMaster.Instance._PopupViewController._StaminaRecoverWindowView.SettingView(HeroInfo_Leader, true);
			TownMaster.Instance._PopupViewController._StaminaRecoverWindowView.OpenUI();
		}
		else if (hitInfo.transform == Collider_RecoverStamina_2.transform)
		{
			if (GlobalData.Instance.IsTutorialPlaying)
			{
				return;
			}
			TownMaster.Instance._PopupViewController._StaminaRecoverWindowView.SettingView(HeroInfo_Suppoter1, true);
			TownMaster.Instance._PopupViewController._StaminaRecoverWindowView.OpenUI();
		}
		else if (hitInfo.transform == Collider_RecoverStamina_3.transform)
		{
			if (GlobalData.Instance.IsTutorialPlaying)
			{
				return;
			}
			TownMaster.Instance._PopupViewController._StaminaRecoverWindowView.SettingView(HeroInfo_Suppoter2, true);
			TownMaster.Instance._PopupViewController._StaminaRecoverWindowView.OpenUI();
		}
	}

	/// <summary>
	/// Parameterless entry points that rebuild the lobby for teams 1, 2 and 3.
	/// </summary>
	public void SelectRobbyTeam1()
	{
		SettingTeamHero(1);
	}

	public void SelectRobbyTeam2()
	{
		SettingTeamHero(2);
	}

	public void SelectRobbyTeam3()
	{
		SettingTeamHero(3);
	}

	/// <summary>
	/// Hides every team buff view held by TownMaster, whichever team it belongs to.
	/// </summary>
	public void CloseAllTeamBuff()
	{
		foreach (HeroTeamBuffView item in TownMaster.Instance.List_HeroTeamBuff)
		{
			item.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Resolves the team's first three heroes to unit indices and asks TeamManager for their
	/// combined buff list. A non-empty list shows the buff view for this team, with an optional
	/// notice, and turns the lights on; an empty list hides that view and turns the lights off.
	/// TeamNumber is one-based, and the hero list must hold at least three entries.
	/// </summary>
	public void CheckTeamBuff(int TeamNumber, WD_Struct.HeroTeamInfo kTeamInfo)
	{
		if (kTeamInfo == null)
		{
			return;
		}
		CloseAllTeamBuff();
		TownMaster.Instance.OffTeamBuffTiredHeroNotice();
		// -1 stands for an empty slot or a hero not found in user data when the indices are passed
		// to GetTeamEffectBuffList.
		int num = -1;
		int num2 = -1;
		int num3 = -1;
		WD_Struct.HeroInfo heroInfoByDBKey = UserDataManager.Instance.GetHeroInfoByDBKey((int)kTeamInfo.m_kHeroList.elementVector[0]);
		WD_Struct.HeroInfo heroInfoByDBKey2 = UserDataManager.Instance.GetHeroInfoByDBKey((int)kTeamInfo.m_kHeroList.elementVector[1]);
		WD_Struct.HeroInfo heroInfoByDBKey3 = UserDataManager.Instance.GetHeroInfoByDBKey((int)kTeamInfo.m_kHeroList.elementVector[2]);
		if (heroInfoByDBKey != null)
		{
			num = heroInfoByDBKey.m_nUnitIndex;
		}
		if (heroInfoByDBKey2 != null)
		{
			num2 = heroInfoByDBKey2.m_nUnitIndex;
		}
		if (heroInfoByDBKey3 != null)
		{
			num3 = heroInfoByDBKey3.m_nUnitIndex;
		}
		List<int> list = new List<int>();
		TeamManager.GetTeamEffectBuffList(num, num2, num3, ref list);
		if (list.Count > 0)
		{
			// The one-based team number indexes TownMaster's zero-based buff view list, so team 1
			// uses entry 0.
			if (TownMaster.Instance.List_HeroTeamBuff[TeamNumber - 1] != null)
			{
				TownMaster.Instance.List_HeroTeamBuff[TeamNumber - 1].gameObject.SetActive(value: true);
				TownMaster.Instance.List_HeroTeamBuff[TeamNumber - 1].SettingView(list);
				if (IsChangeBuff)
				{
					IsChangeBuff = false;
					// The notice names only the first buff in the list, substituted for %1 in ETC
					// string 350002513.
					string buffName = TableManager.GetBuffName(list[0]);
					string eTCString = TableManager.GetETCString(350002513);
					eTCString = eTCString.Replace("%1", buffName);
					TownMaster.Instance.OnNoticeMessage(eTCString);
				}
			}
			OnTeamBuffEffect();
			TownMaster.Instance.OffTeamBuffTiredHeroNotice();
		}
		else
		{
			if (TownMaster.Instance.List_HeroTeamBuff[TeamNumber - 1] != null)
			{
				TownMaster.Instance.List_HeroTeamBuff[TeamNumber - 1].gameObject.SetActive(value: false);
			}
			OffTeamBuffEffect();
		}
	}

	/// <summary>
	/// Walks every Transform under Target, including Target itself, and every Renderer on each one.
	/// The tired shader is applied unless a special-effect or tired shader is already in use, and
	/// all renderers are tinted gray at 125 of 255 (about 49%). Renderer.material yields a
	/// per-renderer material instance, so shared material assets are left unchanged.
	/// </summary>
	public void SetTiredShader(GameObject Target)
	{
		if (Target != null)
		{
			Transform[] componentsInChildren = Target.GetComponentsInChildren<Transform>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				Renderer[] components = componentsInChildren[i].GetComponents<Renderer>();
				foreach (Renderer renderer in components)
				{
					if (renderer.material.shader != SpecialEffectShader1 && renderer.material.shader != SpecialEffectShader2 && renderer.material.shader != TiredUnitShader)
					{
						renderer.material.shader = TiredUnitShader;
					}
					renderer.material.color = new Color32(125, 125, 125, byte.MaxValue);
				}
			}
		}
	}

	/// <summary>
	/// Mirror of SetTiredShader: swaps to the untired shader under the same exceptions, resets the
	/// tint to full white, then plays the Idle animation event if the model has a
	/// HeroEventController.
	/// </summary>
	public void SetUnTiredShader(GameObject Target)
	{
		if (Target != null)
		{
			Transform[] componentsInChildren = Target.GetComponentsInChildren<Transform>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				Renderer[] components = componentsInChildren[i].GetComponents<Renderer>();
				foreach (Renderer renderer in components)
				{
					if (renderer.material.shader != SpecialEffectShader1 && renderer.material.shader != SpecialEffectShader2 && renderer.material.shader != UnTiredUnitShader)
					{
						renderer.material.shader = UnTiredUnitShader;
					}
					renderer.material.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				}
			}
			HeroEventController component = Target.GetComponent<HeroEventController>();
			if (component != null)
			{
				component.PlayAniEvent(HeroEventController.AniEventType.Idle);
			}
		}
	}

	/// <summary>
	/// Waits one second of scaled game time and then re-evaluates the current team's buff.
	/// IsChangeBuff is set first so that CheckTeamBuff posts the buff notice.
	/// </summary>
	private IEnumerator UpdateTeamBuff()
	{
		yield return new WaitForSeconds(1f);
		if (SelectTeamNumber > 0)
		{
			WD_Struct.HeroTeamInfo heroTeamInfo = UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[SelectTeamNumber - 1];
			if (heroTeamInfo != null)
			{
				IsChangeBuff = true;
				CheckTeamBuff(SelectTeamNumber, heroTeamInfo);
			}
		}
	}

	/// <summary>
	/// Re-evaluates the current team's buff at once, without the delay and without forcing a
	/// notice.
	/// </summary>
	public void UpdateTeamBuffBase()
	{
		if (SelectTeamNumber > 0)
		{
			WD_Struct.HeroTeamInfo heroTeamInfo = UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[SelectTeamNumber - 1];
			if (heroTeamInfo != null)
			{
				CheckTeamBuff(SelectTeamNumber, heroTeamInfo);
			}
		}
	}

	/// <summary>
	/// Rebuilds the lobby for a one-based team number. Every slot is reset to empty, and then, slot
	/// by slot, a model is built and its info panel, gauges and countdown are filled. The buff
	/// check runs before any model exists. The team checkboxes are synced at the end.
	/// </summary>
	public void SettingTeamHero(int TeamNumber)
	{
		SelectTeamNumber = TeamNumber;
		// Object.Destroy is deferred to the end of the frame, but clearing the list right away
		// means the old models can no longer be reached through it.
		for (int i = 0; i < MadeHeroList.Count; i++)
		{
			UnityEngine.Object.Destroy(MadeHeroList[i]);
		}
		MadeHeroList.Clear();
		Label_LeaderName.text = string.Empty;
		Label_LeaderClass.text = string.Empty;
		Label_Supporter1Name.text = string.Empty;
		Label_Supporter1Class.text = string.Empty;
		Label_Supporter2Name.text = string.Empty;
		Label_Supporter2Class.text = string.Empty;
		// Baseline for every slot: hero colliders and info panels off, pick arrows and arrow
		// colliders on. Filling a slot below flips these for that slot only.
		Collider_Leader.gameObject.SetActive(value: false);
		Collider_Suppoter1.gameObject.SetActive(value: false);
		Collider_Suppoter2.gameObject.SetActive(value: false);
		Obj_Leader_Data.SetActive(value: false);
		Obj_Supporter_1_Data.SetActive(value: false);
		Obj_Supporter_2_Data.SetActive(value: false);
		Obj_SelectArrow_Leader.gameObject.SetActive(value: true);
		Obj_SelectArrow_Suppoter1.gameObject.SetActive(value: true);
		Obj_SelectArrow_Suppoter2.gameObject.SetActive(value: true);
		Collider_ArrowLeader.gameObject.SetActive(value: true);
		Collider_ArrowSuppoter1.gameObject.SetActive(value: true);
		Collider_ArrowSuppoter2.gameObject.SetActive(value: true);
		OffTeamBuffEffect();
		// For a team number out of range, the view is left empty, but SelectTeamNumber still holds
		// the requested number.
		if (TeamNumber <= 0 || TeamNumber > UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector.Count)
		{
			return;
		}
		WD_Struct.HeroTeamInfo heroTeamInfo = UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[TeamNumber - 1];
		if (heroTeamInfo == null)
		{
			return;
		}
		CheckTeamBuff(TeamNumber, heroTeamInfo);
		int num = 0;
		// All three countdowns share this single start time, so they stay aligned with each other.
		_startTime = Time.realtimeSinceStartup;
		for (int j = 0; j < heroTeamInfo.m_kHeroList.elementVector.Count; j++)
		{
			// A DB key of zero or less marks an empty slot. An empty GameObject is still parented
			// to the slot and added to the list, so later heroes keep their slot index.
			if (heroTeamInfo.m_kHeroList.elementVector[j] <= 0)
			{
				num++;
				GameObject gameObject = new GameObject();
				MadeHeroList.Add(gameObject);
				if (j == 0)
				{
					gameObject.transform.parent = Parent_Leader;
				}
				else if (j == 1)
				{
					gameObject.transform.parent = Parent_Supporter_1;
				}
				else
				{
					gameObject.transform.parent = Parent_Supporter_2;
				}
				continue;
			}
			WD_Struct.HeroInfo heroInfoByDBKey = UserDataManager.Instance.GetHeroInfoByDBKey((int)heroTeamInfo.m_kHeroList.elementVector[j]);
			// A hero missing from user data also gets a placeholder, so later entries still
			// match their slot index.
			if (heroInfoByDBKey == null)
			{
				MadeHeroList.Add(new GameObject());
				continue;
			}
			GameObject gameObject2 = UnitManager.Instance.InstantiateUnitForUI(heroInfoByDBKey.m_nUnitIndex, -1f, true, false, false, true, 1);
			if (gameObject2 == null)
			{
				continue;
			}
			PassCallbackAtkHitTime passCallbackAtkHitTime = gameObject2.AddComponent<PassCallbackAtkHitTime>();
			passCallbackAtkHitTime.IsIgnore = true;
			// The model's own colliders are disabled so that it takes no part in physics queries
			// alongside the slot colliders.
			SphereCollider component = gameObject2.GetComponent<SphereCollider>();
			if (component != null)
			{
				component.enabled = false;
			}
			BoxCollider component2 = gameObject2.GetComponent<BoxCollider>();
			if (component2 != null)
			{
				component2.enabled = false;
			}
			if (gameObject2 != null)
			{
				HeroEventController component3 = gameObject2.GetComponent<HeroEventController>();
				if (component3 != null)
				{
					// Initial look: below MinStamina the model plays the Tired event and turns
					// gray; otherwise it plays Idle and keeps the normal shader.
					TBL.WD_Stamina.Stamina.Values staminaInfo = TableManager.GetStaminaInfo(TableManager.GetHeroBase(heroInfoByDBKey.m_nUnitIndex).Class);
					int heroNowStamina = HeroTiredController.Instance.GetHeroNowStamina(heroInfoByDBKey, staminaInfo);
					if (heroNowStamina < staminaInfo.MinStamina)
					{
						component3.PlayAniEvent(HeroEventController.AniEventType.Tired);
						SetTiredShader(gameObject2);
					}
					else
					{
						component3.PlayAniEvent(HeroEventController.AniEventType.Idle);
						SetUnTiredShader(gameObject2);
					}
				}
			}
			// The loop index picks the slot: 0 leader, 1 first supporter, and any other index the
			// second supporter.
			switch (j)
			{
			case 0:
				HeroInfo_Leader = heroInfoByDBKey;
				LeaderHeroStamina = TableManager.GetStaminaInfo(TableManager.GetHeroBase(heroInfoByDBKey.m_nUnitIndex).Class);
				Obj_LeaderHeroInst = gameObject2;
				Obj_Leader_Data.SetActive(value: true);
				Obj_SelectArrow_Leader.gameObject.SetActive(value: false);
				Collider_ArrowLeader.gameObject.SetActive(value: false);
				// A transcendence level above zero is appended after a plus sign; for example,
				// level 2 gives "Name+2".
				if (heroInfoByDBKey.m_byTranscendenceLevel > 0)
				{
					Label_LeaderName.text = TableManager.GetHeroName(heroInfoByDBKey.m_nUnitIndex) + "+" + heroInfoByDBKey.m_byTranscendenceLevel.ToString();
				}
				else
				{
					Label_LeaderName.text = TableManager.GetHeroName(heroInfoByDBKey.m_nUnitIndex);
				}
				Label_LeaderLevel.text = heroInfoByDBKey.m_byLevel.ToString();
				TownMaster.Instance.SetHeroTypeImg(ref Spr_LeaderType, heroInfoByDBKey);
				TBL.WD_Hero.HeroBase.Values heroBase = TableManager.GetHeroBase(heroInfoByDBKey.m_nUnitIndex);
				Label_LeaderClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(heroBase.Class, heroBase.MaxClass);
				kLeaderIdleAnimation = gameObject2.GetComponent<Animation>().clip;
				// Remaining recovery seconds. A value above zero shows the timer and button and
				// starts the per-frame countdown.
				LeaderTiredRecoveryTime = HeroTiredController.Instance.GetHeroRemainTiredTime(heroInfoByDBKey.m_nUnitDBKey);
				TBL.WD_Stamina.Stamina.Values staminaInfo2 = TableManager.GetStaminaInfo(TableManager.GetHeroBase(heroInfoByDBKey.m_nUnitIndex).Class);
				int heroNowStamina2 = HeroTiredController.Instance.GetHeroNowStamina(heroInfoByDBKey, staminaInfo2);
				if (heroNowStamina2 < 0)
				{
					heroNowStamina2 = 0;
				}
				if (Slider_LeaderTired != null)
				{
					Slider_LeaderTired.sliderValue = (float)heroNowStamina2 / (float)staminaInfo2.MaxcCount;
				}
				if (Label_LeaderTiredSlider != null)
				{
					// The first gauge text puts no colour on the current value; the countdown
					// recolours it on its first tick.
					Label_LeaderTiredSlider.text = heroNowStamina2.ToString() + "/[52D100]" + staminaInfo2.MaxcCount.ToString() + "[-]";
				}
				if (LeaderTiredRecoveryTime > 0)
				{
					if (Label_LeaderTiredRecoveryTime != null)
					{
						Label_LeaderTiredRecoveryTime.text = TownMaster.Instance.SecondToViewTimePerStamina(LeaderTiredRecoveryTime, staminaInfo2.Time);
					}
					if (Obj_LeaderRecoverBtn != null)
					{
						Obj_LeaderRecoverBtn.SetActive(value: true);
					}
					IsLeaderTiredRecoveryStart = true;
				}
				else
				{
					if (Obj_LeaderRecoverBtn != null)
					{
						Obj_LeaderRecoverBtn.SetActive(value: false);
					}
					if (Label_LeaderTiredRecoveryTime != null)
					{
						Label_LeaderTiredRecoveryTime.text = string.Empty;
					}
				}
				Collider_Leader.gameObject.SetActive(value: true);
				break;
			case 1:
				HeroInfo_Suppoter1 = heroInfoByDBKey;
				Suppoter1HeroStamina = TableManager.GetStaminaInfo(TableManager.GetHeroBase(heroInfoByDBKey.m_nUnitIndex).Class);
				Obj_Supporter1HeroInst = gameObject2;
				Obj_Supporter_1_Data.SetActive(value: true);
				Obj_SelectArrow_Suppoter1.gameObject.SetActive(value: false);
				Collider_ArrowSuppoter1.gameObject.SetActive(value: false);
				if (heroInfoByDBKey.m_byTranscendenceLevel > 0)
				{
					Label_Supporter1Name.text = TableManager.GetHeroName(heroInfoByDBKey.m_nUnitIndex) + "+" + heroInfoByDBKey.m_byTranscendenceLevel.ToString();
				}
				else
				{
					Label_Supporter1Name.text = TableManager.GetHeroName(heroInfoByDBKey.m_nUnitIndex);
				}
				Label_Supporter1Level.text = heroInfoByDBKey.m_byLevel.ToString();
				TownMaster.Instance.SetHeroTypeImg(ref Spr_Supporter1Type, heroInfoByDBKey);
				TBL.WD_Hero.HeroBase.Values heroBase2 = TableManager.GetHeroBase(heroInfoByDBKey.m_nUnitIndex);
				Label_Supporter1Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(heroBase2.Class, heroBase2.MaxClass);
				kSupporter1IdleAnimation = gameObject2.GetComponent<Animation>().clip;
				Supporter1TiredRecoveryTime = HeroTiredController.Instance.GetHeroRemainTiredTime(heroInfoByDBKey.m_nUnitDBKey);
				TBL.WD_Stamina.Stamina.Values staminaInfo3 = TableManager.GetStaminaInfo(TableManager.GetHeroBase(heroInfoByDBKey.m_nUnitIndex).Class);
				int heroNowStamina3 = HeroTiredController.Instance.GetHeroNowStamina(heroInfoByDBKey, staminaInfo3);
				if (heroNowStamina3 < 0)
				{
					heroNowStamina3 = 0;
				}
				if (Slider_Supporter1Tired != null)
				{
					Slider_Supporter1Tired.sliderValue = (float)heroNowStamina3 / (float)staminaInfo3.MaxcCount;
				}
				if (Label_Supporter1TiredSlider != null)
				{
					Label_Supporter1TiredSlider.text = heroNowStamina3.ToString() + "/[52D100]" + staminaInfo3.MaxcCount.ToString() + "[-]";
				}
				if (Supporter1TiredRecoveryTime > 0)
				{
					if (Label_Supporter1TiredRecoveryTime != null)
					{
						Label_Supporter1TiredRecoveryTime.text = TownMaster.Instance.SecondToViewTimePerStamina(Supporter1TiredRecoveryTime, staminaInfo3.Time);
					}
					if (Obj_Supporter1RecoverBtn != null)
					{
						Obj_Supporter1RecoverBtn.SetActive(value: true);
					}
					IsSupporter1TiredRecoveryStart = true;
				}
				else
				{
					if (Obj_Supporter1RecoverBtn != null)
					{
						Obj_Supporter1RecoverBtn.SetActive(value: false);
					}
					if (Label_Supporter1TiredRecoveryTime != null)
					{
						Label_Supporter1TiredRecoveryTime.text = string.Empty;
					}
				}
				Collider_Suppoter1.gameObject.SetActive(value: true);
				break;
			default:
				HeroInfo_Suppoter2 = heroInfoByDBKey;
				Suppoter2HeroStamina = TableManager.GetStaminaInfo(TableManager.GetHeroBase(heroInfoByDBKey.m_nUnitIndex).Class);
				Obj_Supporter2HeroInst = gameObject2;
				Obj_Supporter_2_Data.SetActive(value: true);
				Obj_SelectArrow_Suppoter2.gameObject.SetActive(value: false);
				Collider_ArrowSuppoter2.gameObject.SetActive(value: false);
				if (heroInfoByDBKey.m_byTranscendenceLevel > 0)
				{
					Label_Supporter2Name.text = TableManager.GetHeroName(heroInfoByDBKey.m_nUnitIndex) + "+" + heroInfoByDBKey.m_byTranscendenceLevel.ToString();
				}
				else
				{
					Label_Supporter2Name.text = TableManager.GetHeroName(heroInfoByDBKey.m_nUnitIndex);
				}
				Label_Supporter2Level.text = heroInfoByDBKey.m_byLevel.ToString();
				TownMaster.Instance.SetHeroTypeImg(ref Spr_Supporter2Type, heroInfoByDBKey);
				TBL.WD_Hero.HeroBase.Values heroBase3 = TableManager.GetHeroBase(heroInfoByDBKey.m_nUnitIndex);
				Label_Supporter2Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(heroBase3.Class, heroBase3.MaxClass);
				kSupporter2IdleAnimation = gameObject2.GetComponent<Animation>().clip;
				Supporter2TiredRecoveryTime = HeroTiredController.Instance.GetHeroRemainTiredTime(heroInfoByDBKey.m_nUnitDBKey);
				TBL.WD_Stamina.Stamina.Values staminaInfo4 = TableManager.GetStaminaInfo(TableManager.GetHeroBase(heroInfoByDBKey.m_nUnitIndex).Class);
				int heroNowStamina4 = HeroTiredController.Instance.GetHeroNowStamina(heroInfoByDBKey, staminaInfo4);
				if (heroNowStamina4 < 0)
				{
					heroNowStamina4 = 0;
				}
				if (Slider_Supporter2Tired != null)
				{
					Slider_Supporter2Tired.sliderValue = (float)heroNowStamina4 / (float)staminaInfo4.MaxcCount;
				}
				if (Label_Supporter2TiredSlider != null)
				{
					Label_Supporter2TiredSlider.text = heroNowStamina4.ToString() + "/[52D100]" + staminaInfo4.MaxcCount.ToString() + "[-]";
				}
				if (Supporter2TiredRecoveryTime > 0)
				{
					if (Label_Supporter2TiredRecoveryTime != null)
					{
						Label_Supporter2TiredRecoveryTime.text = TownMaster.Instance.SecondToViewTimePerStamina(Supporter2TiredRecoveryTime, staminaInfo4.Time);
					}
					if (Obj_Supporter2RecoverBtn != null)
					{
						Obj_Supporter2RecoverBtn.SetActive(value: true);
					}
					IsSupporter2TiredRecoveryStart = true;
				}
				else
				{
					if (Obj_Supporter2RecoverBtn != null)
					{
						Obj_Supporter2RecoverBtn.SetActive(value: false);
					}
					if (Label_Supporter2TiredRecoveryTime != null)
					{
						Label_Supporter2TiredRecoveryTime.text = string.Empty;
					}
				}
				Collider_Suppoter2.gameObject.SetActive(value: true);
				break;
			}
			// A shadow is attached at the model's origin, and its scale is multiplied by the unit
			// size; for example, a size of 1.5 scales it by 1.5.
			GameObject gameObject3 = UnityEngine.Object.Instantiate(UnitManager.Instance.Prefab_Shadow) as GameObject;
			gameObject3.transform.parent = gameObject2.transform;
			gameObject3.transform.localPosition = Vector3.zero;
			gameObject3.transform.localScale *= UnitManager.Instance.GetUnitSize(heroInfoByDBKey.m_nUnitIndex);
			NGUITools.SetLayer(gameObject2, gameObject2.layer);
			// Assigning transform.parent keeps the world transform by default, which would change
			// localScale under a scaled anchor. The scale is saved here and restored after
			// reparenting.
			Vector3 localScale = gameObject2.transform.localScale;
			if (j == 0)
			{
				gameObject2.transform.parent = Parent_Leader;
			}
			else if (j == 1)
			{
				gameObject2.transform.parent = Parent_Supporter_1;
			}
			else
			{
				gameObject2.transform.parent = Parent_Supporter_2;
			}
			gameObject2.transform.localScale = localScale;
			gameObject2.transform.localEulerAngles = HeroAngles;
			gameObject2.transform.localPosition = Vector3.zero;
			// Moves the model and all its children onto this controller's layer.
			GameCore.Utility.ChangeLayerRecursively(ref gameObject2, base.gameObject.layer);
			MadeHeroList.Add(gameObject2);
		}
		// Checkboxes are numbered from 1, so only the one at position TeamNumber ends up checked.
		int num2 = 1;
		List<UICheckbox> list_HeroTeamCheckBox = TownMaster.Instance.List_HeroTeamCheckBox;
		foreach (UICheckbox uICheckbox in list_HeroTeamCheckBox)
		{
			if (num2 == TeamNumber)
			{
				uICheckbox.isChecked = true;
			}
			else
			{
				uICheckbox.isChecked = false;
			}
			num2++;
		}
	}

	/// <summary>
	/// Fills the slots from the visited user's hero list. Arrows and arrow colliders stay hidden,
	/// and no stamina, countdown or HeroInfo fields are touched. SelectTeamNumber is not changed,
	/// no team buff is evaluated, and the buff lights stay off.
	/// </summary>
	public void SettingTeamHeroFriendLobby()
	{
		for (int i = 0; i < MadeHeroList.Count; i++)
		{
			UnityEngine.Object.Destroy(MadeHeroList[i]);
		}
		MadeHeroList.Clear();
		Label_LeaderName.text = string.Empty;
		Label_LeaderClass.text = string.Empty;
		Label_Supporter1Name.text = string.Empty;
		Label_Supporter1Class.text = string.Empty;
		Label_Supporter2Name.text = string.Empty;
		Label_Supporter2Class.text = string.Empty;
		Collider_Leader.gameObject.SetActive(value: false);
		Collider_Suppoter1.gameObject.SetActive(value: false);
		Collider_Suppoter2.gameObject.SetActive(value: false);
		Obj_Leader_Data.SetActive(value: false);
		Obj_Supporter_1_Data.SetActive(value: false);
		Obj_Supporter_2_Data.SetActive(value: false);
		Obj_SelectArrow_Leader.gameObject.SetActive(value: false);
		Obj_SelectArrow_Suppoter1.gameObject.SetActive(value: false);
		Obj_SelectArrow_Suppoter2.gameObject.SetActive(value: false);
		Collider_ArrowLeader.gameObject.SetActive(value: false);
		Collider_ArrowSuppoter1.gameObject.SetActive(value: false);
		Collider_ArrowSuppoter2.gameObject.SetActive(value: false);
		OffTeamBuffEffect();
		for (int j = 0; j < UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector.Count; j++)
		{
			// Only entries with slot index 1, 2 or 3 are shown; 1 is the leader and 2 and 3 are
			// the supporters.
			if (UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroSlotIndex != 1 && UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroSlotIndex != 2 && UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroSlotIndex != 3)
			{
				continue;
			}
			GameObject gameObject = UnitManager.Instance.InstantiateUnitForUI(UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex, -1f, true, false, false, true, 1);
			if (gameObject == null)
			{
				continue;
			}
			HeroEventController component = gameObject.GetComponent<HeroEventController>();
			if (component != null)
			{
				component.PlayAniEvent(HeroEventController.AniEventType.Idle);
			}
			if (UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroSlotIndex == 1)
			{
				Obj_Leader_Data.SetActive(value: true);
				Obj_SelectArrow_Leader.gameObject.SetActive(value: false);
				Collider_ArrowLeader.gameObject.SetActive(value: false);
				Label_LeaderName.text = TableManager.GetHeroName(UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex);
				Label_LeaderLevel.text = UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroLevel.ToString();
				// The private helpers here take a hero index rather than a HeroInfo, because
				// visited heroes are described only by index and level.
				SetHeroTypeImg(ref Spr_LeaderType, UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex);
				TBL.WD_Hero.HeroBase.Values heroBase = TableManager.GetHeroBase(UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex);
				Label_LeaderClass.text = ChangeGradeToStarNoBlank(heroBase.Class, heroBase.MaxClass);
				kLeaderIdleAnimation = gameObject.GetComponent<Animation>().clip;
				if (Obj_LeaderTiredRecovery != null)
				{
					Obj_LeaderTiredRecovery.SetActive(value: false);
				}
				Collider_Leader.gameObject.SetActive(value: true);
			}
			else if (UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroSlotIndex == 2)
			{
				Obj_Supporter_1_Data.SetActive(value: true);
				Obj_SelectArrow_Suppoter1.gameObject.SetActive(value: false);
				Collider_ArrowSuppoter1.gameObject.SetActive(value: false);
				Label_Supporter1Name.text = TableManager.GetHeroName(UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex);
				Label_Supporter1Level.text = UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroLevel.ToString();
				SetHeroTypeImg(ref Spr_Supporter1Type, UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex);
				TBL.WD_Hero.HeroBase.Values heroBase2 = TableManager.GetHeroBase(UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex);
				Label_Supporter1Class.text = ChangeGradeToStarNoBlank(heroBase2.Class, heroBase2.MaxClass);
				kSupporter1IdleAnimation = gameObject.GetComponent<Animation>().clip;
				if (Obj_Supporter1TiredRecovery != null)
				{
					Obj_Supporter1TiredRecovery.SetActive(value: false);
				}
				Collider_Suppoter1.gameObject.SetActive(value: true);
			}
			else
			{
				Obj_Supporter_2_Data.SetActive(value: true);
				Obj_SelectArrow_Suppoter2.gameObject.SetActive(value: false);
				Collider_ArrowSuppoter2.gameObject.SetActive(value: false);
				Label_Supporter2Name.text = TableManager.GetHeroName(UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex);
				Label_Supporter2Level.text = UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroLevel.ToString();
				SetHeroTypeImg(ref Spr_Supporter2Type, UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex);
				TBL.WD_Hero.HeroBase.Values heroBase3 = TableManager.GetHeroBase(UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex);
				Label_Supporter2Class.text = ChangeGradeToStarNoBlank(heroBase3.Class, heroBase3.MaxClass);
				kSupporter2IdleAnimation = gameObject.GetComponent<Animation>().clip;
				if (Obj_Supporter2TiredRecovery != null)
				{
					Obj_Supporter2TiredRecovery.SetActive(value: false);
				}
				Collider_Suppoter2.gameObject.SetActive(value: true);
			}
			GameObject gameObject2 = UnityEngine.Object.Instantiate(UnitManager.Instance.Prefab_Shadow) as GameObject;
			gameObject2.transform.parent = gameObject.transform;
			gameObject2.transform.localPosition = Vector3.zero;
			gameObject2.transform.localScale *= UnitManager.Instance.GetUnitSize(UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroIndex);
			NGUITools.SetLayer(gameObject, gameObject.layer);
			Vector3 localScale = gameObject.transform.localScale;
			if (UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroSlotIndex == 1)
			{
				gameObject.transform.parent = Parent_Leader;
			}
			else if (UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector[j].m_nHeroSlotIndex == 2)
			{
				gameObject.transform.parent = Parent_Supporter_1;
			}
			else
			{
				gameObject.transform.parent = Parent_Supporter_2;
			}
			gameObject.transform.localScale = localScale;
			gameObject.transform.localEulerAngles = HeroAngles;
			gameObject.transform.localPosition = Vector3.zero;
			GameCore.Utility.ChangeLayerRecursively(ref gameObject, base.gameObject.layer);
			MadeHeroList.Add(gameObject);
		}
	}

	/// <summary>
	/// Parses the hero table's TypeClass string into HERO_TYPE by member name; Enum.Parse throws if
	/// the string matches no member. Attack, defence and support get sprites 00, 01 and 02, and any
	/// other type gets an empty sprite name. A null sprite or index -1 returns early.
	/// </summary>
	private void SetHeroTypeImg(ref UISprite Image, int HeroIndex)
	{
		if (Image == null || HeroIndex == -1)
		{
			return;
		}
		string spriteName = string.Empty;
		WD_Define.HERO_TYPE hERO_TYPE = (WD_Define.HERO_TYPE)Enum.Parse(typeof(WD_Define.HERO_TYPE), TableManager.GetHeroBase(HeroIndex).TypeClass);
		switch (hERO_TYPE)
		{
		case WD_Define.HERO_TYPE.HT_ATTACK:
			spriteName = "HeroType00";
			break;
		case WD_Define.HERO_TYPE.HT_DEFENCE:
			spriteName = "HeroType01";
			break;
		case WD_Define.HERO_TYPE.HT_SUPPORT:
			spriteName = "HeroType02";
			break;
		}
		Image.spriteName = spriteName;
	}

	/// <summary>
	/// Builds one "&amp;" per grade, capped at MaxHeroGrade; for example, Grade 4 gives
	/// "&amp;&amp;&amp;&amp;", and a grade of zero or less gives an empty string. The result
	/// depends only on Grade.
	/// </summary>
	private string ChangeGradeToStarNoBlank(int Grade, int MaxGrade)
	{
		string text = string.Empty;
		if (Grade >= UnitManager.Instance.MaxHeroGrade)
		{
			Grade = UnitManager.Instance.MaxHeroGrade;
		}
		if (MaxGrade >= UnitManager.Instance.MaxHeroGrade)
		{
			MaxGrade = UnitManager.Instance.MaxHeroGrade;
		}
		for (int i = 0; i < Grade; i++)
		{
			text += "&";
		}
		return text;
	}

	/// <summary>
	/// Switches on each of the three lights that is assigned; unassigned ones are skipped.
	/// </summary>
	public void OnTeamBuffEffect()
	{
		if (Obj_Light1 != null)
		{
			Obj_Light1.SetActive(value: true);
		}
		if (Obj_Light2 != null)
		{
			Obj_Light2.SetActive(value: true);
		}
		if (Obj_Light3 != null)
		{
			Obj_Light3.SetActive(value: true);
		}
	}

	public void OffTeamBuffEffect()
	{
		if (Obj_Light1 != null)
		{
			Obj_Light1.SetActive(value: false);
		}
		if (Obj_Light2 != null)
		{
			Obj_Light2.SetActive(value: false);
		}
		if (Obj_Light3 != null)
		{
			Obj_Light3.SetActive(value: false);
		}
	}

	public void RecoverStamina()
	{
	}
}
