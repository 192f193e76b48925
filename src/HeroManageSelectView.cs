/*
 * Drives the hero management screen for one selected hero. It fills the header (name, type, class
 * stars), places a 3D model of the hero, and shows a stamina gauge with a countdown that
 * LateUpdate refreshes while a recovery is running. It also opens and closes the grade-up,
 * level-up, evolve, limit-break, gem and leader-change sub-views, each behind content and state
 * gates. Sub-views are hidden by moving them to the "Hide" layer, not by deactivating them. Each
 * opened window registers its close method with BackButtonManager. BaseHeroInfo and
 * BaseHeroStamina must be set by SettingHeroManageWindow or UpdateHeroManageWindow before the
 * stamina and sub-view methods run, since those methods read both.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroManageSelectView : MonoBehaviour
{
	/// <summary>
	/// Last shader state applied to mTarget. None is only the starting value, so the first call to
	/// either shader method always does its work.
	/// </summary>
	private enum TiredType : int
	{
		None = 0,
		Tired,
		UnTired
	}

	/// <summary>
	/// Hero currently shown. Every sub-view Open call receives this instance.
	/// </summary>
	public WD_Struct.HeroInfo BaseHeroInfo;
	/// <summary>
	/// Stamina table row picked by the hero's class. It supplies Time, MinStamina and MaxcCount for
	/// the gauge and the countdown.
	/// </summary>
	private TBL.WD_Stamina.Stamina.Values BaseHeroStamina;

	public UILabel Label_HeroName;
	public UILabel Label_HeroSubName;
	public UILabel Label_HeroLV;
	public UILabel Label_HeroClass;
	public int MaxClass = 5;

	public UILabel Label_LimitBreak;
	
	public UISprite Spr_HeroType; 
	public UIButtonMessage Msg_HeroType;
	public ToolTipDataView ToolTipDataView_HeroType; 
	public LongTouchDelegator LongTouchDelegator_HeroType;

	public Transform HeroPrefab_Parent;
	private GameObject HeroPrefab_Inst;
	public Transform HeroPrefab_Bottom;


	public GameObject Obj_TopParent;
	public GameObject Obj_Taps;

	public UICheckbox Tap_HeroInfo;
	public HeroManageInfoView _HeroManageInfoView;

	public UICheckbox Tap_HeroSkill;
	public HeroManageSkillView _HeroManageSkillView;

	public HeroManageGradeUpView _HeroManageGradeUpView;
	public HeroManageLevelUpView _HeroManageLevelUpView;
	public HeroManageEvolveView _HeroManageEvolveView;
	public HeroManageLimitBreakView _HeroManageLimitBreakView;
	public HeroManageGemSettingView _HeroManageGemSettingView;
	public HeroManageLeaderChangeView _HeroManageLeaderChangeView;
	public TipGuideView _TipGuideView;


	public GameObject Obj_HelpWindow;
	public UILabel Label_HelpDesc;
	public UILabel Label_HelpEtcDesc;
	public GameObject Obj_NoticeWindow;
	public GameObject Obj_HeroGuideWindow;
	public HeroGuideViewController _HeroGuideViewController;

	/// <summary>
	/// Particle systems switched off by OffHeroObj_Effect, kept so OnHeroObj_Effect can switch the
	/// same ones back on.
	/// </summary>
	private List<ParticleSystem> tempParticleSystem = new List<ParticleSystem>();

	#region Tired Ui

	/// <summary>
	/// Set once the hero guide panel has been found or created, so InitFirstLoading runs its body
	/// only once.
	/// </summary>
	private bool FirstLoading = false;
	
	public UILabel Label_RemainTiredTime;
	public UISlider Slider_TiredHero;
	public UILabel Label_TiredHeroSlider;
	public UISprite Spr_TiredHeroSlider;
	public GameObject Obj_RecoverBtn;

	/// <summary>
	/// While true, LateUpdate calls CheckHeroTiredTime every frame. CheckHeroTiredTime clears it
	/// when the countdown reaches zero.
	/// </summary>
	public bool IsTiredRecoveryStart = false;
	/// <summary>
	/// Seconds of recovery left at the moment _startTime was taken.
	/// </summary>
	private int TiredRemainTime = 0;
	/// <summary>
	/// Time.realtimeSinceStartup when the countdown began. Time.timeScale does not affect it, so
	/// the countdown keeps running while the game is paused.
	/// </summary>
	public float _startTime;

	public Shader UnTiredUnitShader;
	public Shader TiredUnitShader;

	public Shader SpecialEffectShader1;
	public Shader SpecialEffectShader2;

	/// <summary>
	/// mTarget and mTiredType together let SetTiredShader and SetUnTiredShader skip walking the
	/// renderers again when the same object already has the requested look.
	/// </summary>
	private TiredType mTiredType = TiredType.None;
	private GameObject mTarget = null;

	/// <summary>
	/// Lazily builds the guide panel. When no panel is assigned in the inspector, it instantiates
	/// the prefab from BundleResources, parents it here and resets its local scale. Either way it
	/// caches the HeroGuideViewController. Every OpenHeroGuide method calls this first.
	/// </summary>
	private void InitFirstLoading()
	{
		if ( FirstLoading ){ return; }
		
		if( Obj_HeroGuideWindow == null )
		{
			Obj_HeroGuideWindow = Instantiate( BundleResources.Load("Prefab/Panel/Panel(HeroGuide)") ) as GameObject;
			Obj_HeroGuideWindow.transform.parent = transform;
			// The panel is placed at z -2500 in this object's local space.
			Obj_HeroGuideWindow.transform.localPosition = new Vector3(0f, 0f, -2500f);
			Obj_HeroGuideWindow.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		
		_HeroGuideViewController = Obj_HeroGuideWindow.GetComponent<HeroGuideViewController>();
		
		FirstLoading = true;
	}

	#endregion

	/// <summary>
	/// Starts with help, notice, guide and tip windows closed. Init calls this directly so a
	/// re-init resets the same windows. CloseHelp re-enables stored particles, which does nothing
	/// while the list is empty.
	/// </summary>
	void Start()
	{
		CloseHelp();
		CloseNoticeWindow();
		CloseHeroGuide();

		if ( _TipGuideView != null )
		{
			_TipGuideView.CloseUI();
		}
	}

	/// <summary>
	/// Polls the countdown only while a recovery is active, so idle frames cost nothing.
	/// </summary>
	void LateUpdate()
	{
		if ( IsTiredRecoveryStart )
		{
			CheckHeroTiredTime();
		}
	}

	/// <summary>
	/// Recomputes remaining time and current stamina, then updates the label, the slider and the
	/// gauge sprite. The gauge text is written up to three times and the last write wins. When the
	/// time runs out, it shows a full gauge, hides the recover button and stops polling.
	/// </summary>
	public void CheckHeroTiredTime()
	{
		// Elapsed seconds are rounded up. For example, with _startTime 100.2 and now 130.5, the
		// elapsed 30.3 becomes 31. With TiredRemainTime 600, viewTime is 569.
		int totalTime = (int)Mathf.Ceil(Time.realtimeSinceStartup - _startTime);
		int viewTime = TiredRemainTime - totalTime;
		if ( Label_RemainTiredTime != null )
		{
			Label_RemainTiredTime.text = TownMaster.Instance.SecondToViewTimePerStamina(viewTime, BaseHeroStamina.Time);
		}
		int nowStamina = HeroTiredController.Instance.GetHeroNowStamina(BaseHeroInfo, BaseHeroStamina);
		if ( Slider_TiredHero != null )
		{
			// The float casts avoid integer division. Stamina 3 of 5 gives 0.6, where int math
			// would give 0.
			Slider_TiredHero.sliderValue = (float)nowStamina / (float)BaseHeroStamina.MaxcCount;
		}
		if ( Label_TiredHeroSlider != null )
		{
			Label_TiredHeroSlider.text = nowStamina + "/[52D100]" + BaseHeroStamina.MaxcCount + "[-]";
		}
		// At or above MinStamina the hero counts as rested: white label, normal shader and gauge
		// sprite "StaminaGuage00". Below it the label turns red and the sprite becomes
		// "StaminaGuage01". The model's shader is not changed in the below branch.
		if ( nowStamina >= BaseHeroStamina.MinStamina )
		{
			if( TownMaster.Instance != null )
			{
				Label_RemainTiredTime.color = Color.white;
				if ( HeroPrefab_Inst != null )
				{
					SetUnTiredShader(HeroPrefab_Inst);
				}
				if ( Spr_TiredHeroSlider != null )
				{
					Spr_TiredHeroSlider.spriteName = "StaminaGuage00";
				}
				if ( Label_TiredHeroSlider != null )
				{
					Label_TiredHeroSlider.text = "[FFFFFF]" + nowStamina + "[-]/[52D100]" + BaseHeroStamina.MaxcCount + "[-]";
				}
			}
		}
		else
		{
			Label_RemainTiredTime.color = Color.red;

			if ( Spr_TiredHeroSlider != null )
			{
				Spr_TiredHeroSlider.spriteName = "StaminaGuage01";
			}
			if ( Label_TiredHeroSlider != null )
			{
				Label_TiredHeroSlider.text = "[FF0000]" + nowStamina + "[-]/[52D100]" + BaseHeroStamina.MaxcCount + "[-]";
			}
		}
		
		// Once viewTime reaches zero or less, the text is forced to MaxcCount/MaxcCount and the
		// slider to 1, whatever nowStamina returned.
		if ( viewTime <= 0 )
		{
			if ( Label_TiredHeroSlider != null )
			{
				Label_TiredHeroSlider.text = "[FFFFFF]" + BaseHeroStamina.MaxcCount + "[-]/[52D100]" + BaseHeroStamina.MaxcCount + "[-]";
			}

			if ( Obj_RecoverBtn != null )
			{
				Obj_RecoverBtn.SetActive(false);
			}
			if ( Label_RemainTiredTime != null )
			{
				Label_RemainTiredTime.text = string.Empty;
			}
			if ( Slider_TiredHero != null )
			{
				Slider_TiredHero.sliderValue = 1.0f;
			}
			IsTiredRecoveryStart = false;
		}
		else
		{
			if ( Obj_RecoverBtn != null )
			{
				Obj_RecoverBtn.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Starts the countdown for a hero key. It does nothing if HeroTiredController is absent, if
	/// the key is -1, or if no time remains. In that last case the existing countdown state is left
	/// as it was.
	/// </summary>
	public void SettingTiredTime( long HeroDBKey )
	{
		if ( HeroTiredController.Instance == null )
		{
			return;
		}
		
		if ( HeroDBKey != -1 )
		{
			int HeroRemainTime = HeroTiredController.Instance.GetHeroRemainTiredTime(HeroDBKey);
			if ( HeroRemainTime > 0 )
			{
				// Snapshotting the clock and the remaining seconds together gives
				// CheckHeroTiredTime its zero point.
				_startTime = Time.realtimeSinceStartup;
				TiredRemainTime = HeroRemainTime;
				if ( Label_RemainTiredTime != null )
				{
					Label_RemainTiredTime.text = TownMaster.Instance.SecondToViewTimePerStamina(TiredRemainTime, BaseHeroStamina.Time);
				}

				if ( TownMaster.Instance != null )
				{
					// Notifies the manage view controller that a recovery is in progress before
					// polling is turned on.
					TownMaster.Instance._HeroManageViewController.OnHeroTiredRecoveryBtn();
				}
				IsTiredRecoveryStart = true;
			}
		}
	}

	/// <summary>
	/// Returns the screen to its base state. It shows the tabs, hides every action sub-view by
	/// layer and closes the leader-change view. It then reapplies the tired or rested shader to the
	/// existing model from current stamina.
	/// </summary>
	public void Open()
	{
		if ( Obj_Taps != null && !Obj_Taps.activeInHierarchy )
		{
			Obj_Taps.SetActive(true);
		}
		
		if ( _HeroManageGradeUpView != null )
		{
			_HeroManageGradeUpView.CloseFoodHeroList();
			// NGUITools.SetLayer changes the layer of the view and all its children. The objects
			// stay active, so their state survives between openings.
			NGUITools.SetLayer(_HeroManageGradeUpView.gameObject, LayerMask.NameToLayer("Hide"));
		}
		
		if ( _HeroManageLevelUpView != null )
		{
			NGUITools.SetLayer(_HeroManageLevelUpView.gameObject, LayerMask.NameToLayer("Hide"));
		}
		
		if ( _HeroManageEvolveView != null )
		{
			NGUITools.SetLayer(_HeroManageEvolveView.gameObject, LayerMask.NameToLayer("Hide"));
		}
		
		if ( _HeroManageLimitBreakView != null )
		{
			NGUITools.SetLayer(_HeroManageLimitBreakView.gameObject, LayerMask.NameToLayer("Hide"));
		}

		if ( _HeroManageGemSettingView != null )
		{
			NGUITools.SetLayer(_HeroManageGemSettingView.gameObject, LayerMask.NameToLayer("Hide"));
		}

		CloseHeroLeaderChangeWindow();

		if ( Obj_TopParent != null )
		{
			Obj_TopParent.SetActive(true);
		}

		// Shader choice uses the same MinStamina threshold as CheckHeroTiredTime, so the model and
		// the gauge agree.
		if( HeroPrefab_Inst != null )
		{
			int HeroNowStamina = HeroTiredController.Instance.GetHeroNowStamina(BaseHeroInfo, BaseHeroStamina);
			if ( HeroNowStamina >= BaseHeroStamina.MinStamina )
			{
				SetUnTiredShader(HeroPrefab_Inst);
			}
			else
			{
				SetTiredShader(HeroPrefab_Inst);
			}
		}
	}

	/// <summary>
	/// Resets the sub-views through ViewInit and hides them by layer. The grade-up food list is
	/// closed before that view is re-initialised.
	/// </summary>
	public void Init()
	{
		Start();

		if ( _HeroManageEvolveView != null )
		{
			_HeroManageEvolveView.ViewInit();
			NGUITools.SetLayer(_HeroManageEvolveView.gameObject, LayerMask.NameToLayer("Hide"));
		}
		
		if ( _HeroManageLimitBreakView != null )
		{
			_HeroManageLimitBreakView.ViewInit();
			NGUITools.SetLayer(_HeroManageLimitBreakView.gameObject, LayerMask.NameToLayer("Hide"));
		}
		
		if ( _HeroManageGradeUpView != null )
		{
			_HeroManageGradeUpView.CloseFoodHeroList();
			_HeroManageGradeUpView.ViewInit();
			NGUITools.SetLayer(_HeroManageGradeUpView.gameObject, LayerMask.NameToLayer("Hide"));
		}
		
		if ( _HeroManageLevelUpView != null )
		{
			_HeroManageLevelUpView.ViewInit();
			NGUITools.SetLayer(_HeroManageLevelUpView.gameObject, LayerMask.NameToLayer("Hide"));
		}
	}

	/// <summary>
	/// Hides the top UI and hands control back to the hero lobby. The lobby call is made only when
	/// Obj_TopParent exists.
	/// </summary>
	public void Close()
	{
		if ( Obj_TopParent != null )
		{
			Obj_TopParent.SetActive(false);
			TownMaster.Instance.OnHeroLobbyUI();
		}
	}

	public void OpenBaseTaps()
	{
		if ( Obj_Taps != null && !Obj_Taps.activeInHierarchy )
		{
			Obj_Taps.SetActive(true);
		}
	}
	
	public void CloseBaseTaps()
	{
		if ( Obj_Taps != null )
		{
			Obj_Taps.SetActive(false);
		}
	}

	public void OpenHeroInfoWindow()
	{
		OpenBaseTaps();

		if ( _HeroManageInfoView != null && _HeroManageInfoView.Obj_LeaderChange != null )
		{		
			_HeroManageInfoView.Obj_LeaderChange.SetActive(true);
		}
		
		if ( _HeroManageInfoView != null )
		{
			NGUITools.SetLayer(_HeroManageInfoView.gameObject, LayerMask.NameToLayer("GUI"));
		}
	}

	public void CloseHeroInfoWindow()
	{
		if ( _HeroManageInfoView != null )
		{
			NGUITools.SetLayer(_HeroManageInfoView.gameObject, LayerMask.NameToLayer("Hide"));
		}
	}
	
	public void OpenHeroSkillWindow()
	{
		OpenBaseTaps();

		if ( _HeroManageSkillView != null )
		{
			NGUITools.SetLayer(_HeroManageSkillView.gameObject, LayerMask.NameToLayer("GUI"));
		}
	}
	
	public void CloseHeroSkillWindow()
	{
		if ( _HeroManageSkillView != null )
		{
			NGUITools.SetLayer(_HeroManageSkillView.gameObject, LayerMask.NameToLayer("Hide"));
		}
	}

	/// <summary>
	/// Checking the tab and swapping the windows keeps exactly one of the info and skill windows on
	/// the "GUI" layer.
	/// </summary>
	public void SelectHeroInfoTap()
	{
		Tap_HeroInfo.isChecked = true;
		OpenHeroInfoWindow();
		CloseHeroSkillWindow();
	}

	public void SelectHeroSkillTap()
	{
		Tap_HeroSkill.isChecked = true;
		OpenHeroSkillWindow();
		CloseHeroInfoWindow();
	}

	/// <summary>
	/// Light refresh for an already shown hero. It updates the header, the stamina row and the info
	/// view, but does not rebuild the 3D model, check the tables for nulls or touch the stamina
	/// gauge. Unlike SettingHeroManageWindow, it has no unit-index guard.
	/// </summary>
	public void UpdateHeroManageWindow( WD_Struct.HeroInfo _Hero)
	{
		BaseHeroInfo = _Hero;
		BaseHeroStamina = TableManager.GetStaminaInfo(TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).Class);
		if ( _Hero.m_byTranscendenceLevel > 0 )
		{
			Label_HeroName.text = TableManager.GetHeroName(_Hero.m_nUnitIndex) + " +" + _Hero.m_byTranscendenceLevel;
		}
		else
		{
			Label_HeroName.text = TableManager.GetHeroName(_Hero.m_nUnitIndex);
		}
		Label_HeroSubName.text = TableManager.GetHeroTypeName(_Hero.m_nUnitIndex);
		TownMaster.Instance.SetHeroTypeImg(ref Spr_HeroType, _Hero);
		Msg_HeroType.target = TownMaster.Instance.TownMainView.gameObject;
		ToolTipDataView_HeroType.SettingHeroTypeIndex(_Hero.m_nUnitIndex);
		LongTouchDelegator_HeroType.EventReceiver = TownMaster.Instance.TownMainView.gameObject;

		Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(_Hero.m_nUnitIndex).MaxClass);

		if ( _HeroManageInfoView != null )
		{
			_HeroManageInfoView.SettingHeroState( _Hero );
		}
		
		if ( _HeroManageInfoView != null )
		{
			_HeroManageInfoView.SelectMenuSet( _Hero );
		}
	}

	/// <summary>
	/// Full setup when a hero is selected. It fills the header, fills the info and skill views,
	/// builds and positions the 3D model, then sets up the stamina gauge and the countdown. An
	/// index of zero or less leaves everything untouched.
	/// </summary>
	public void SettingHeroManageWindow( WD_Struct.HeroInfo _Hero)
	{
		if ( _Hero.m_nUnitIndex <= 0 )
		{
			return;
		}

		BaseHeroInfo = _Hero;
		BaseHeroStamina = TableManager.GetStaminaInfo(TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).Class);
		if ( _Hero.m_byTranscendenceLevel > 0 )
		{
			Label_HeroName.text = TableManager.GetHeroName(_Hero.m_nUnitIndex) + " +" + _Hero.m_byTranscendenceLevel;
		}
		else
		{
			Label_HeroName.text = TableManager.GetHeroName(_Hero.m_nUnitIndex);
		}
		Label_HeroSubName.text = TableManager.GetHeroTypeName(_Hero.m_nUnitIndex);
		TownMaster.Instance.SetHeroTypeImg(ref Spr_HeroType, _Hero);
		Msg_HeroType.target = TownMaster.Instance.TownMainView.gameObject;
		ToolTipDataView_HeroType.SettingHeroTypeIndex(_Hero.m_nUnitIndex);
		LongTouchDelegator_HeroType.EventReceiver = TownMaster.Instance.TownMainView.gameObject;
		Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(_Hero.m_nUnitIndex).MaxClass);

		if ( _HeroManageInfoView != null )
		{
			_HeroManageInfoView.SelectMenuSet( _Hero );
		}		
		
		// These checks come after the header has been filled. A hero missing from the base or stat
		// tables therefore still gets its name and stars, but no model or stats.
		if ( TableManager.GetHeroBase(_Hero.m_nUnitIndex) == null)
		{
			return;
		}
		
		if ( TableManager.GetHeroStat(_Hero.m_nUnitIndex) == null)
		{
			return;
		}
		
		if ( _HeroManageInfoView != null )
		{
			_HeroManageInfoView.SettingHeroPosition( _Hero );
		}
		
		if ( _HeroManageInfoView != null )
		{
			_HeroManageInfoView.SettingHeroState( _Hero );
		}
		
		if ( _HeroManageInfoView != null )
		{
			_HeroManageInfoView.SettingHeroGemState( _Hero );
		}

		if ( _HeroManageSkillView != null )
		{
			_HeroManageSkillView.SettingHeroSkill( _Hero );
		}
		
		// Passed by ref, so the helper may replace HeroPrefab_Inst with a new model object.
		TownMaster.Instance.Set3DHeroObjForUI(ref HeroPrefab_Inst, HeroPrefab_Parent, _Hero.m_nUnitIndex);

		// HeroPosition raises the model above the default. For example, HeroPosition 40 puts both
		// the parent and the bottom marker at y -500 instead of -540. Values of zero or less use
		// -540.
		if ( TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).HeroPosition > 0)
		{
			HeroPrefab_Parent.localPosition = new Vector3(-225f, -540 + TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).HeroPosition, 1000f);
			HeroPrefab_Bottom.localPosition = new Vector3(-229, -540 + TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).HeroPosition, 1000f);
		}
		else
		{
			HeroPrefab_Parent.localPosition = new Vector3(-225f, -540, 1000f);
			HeroPrefab_Bottom.localPosition = new Vector3(-229, -540, 1000f);
		}

		// Model colliders are disabled, so touches are not taken by the model's own colliders.
		if ( HeroPrefab_Inst != null )
		{
			if ( HeroPrefab_Inst.GetComponent<SphereCollider>() != null )
			{
				HeroPrefab_Inst.GetComponent<SphereCollider>().enabled = false;
			}
			
			if ( HeroPrefab_Inst.GetComponent<BoxCollider>() != null )
			{
				HeroPrefab_Inst.GetComponent<BoxCollider>().enabled = false;
			}
		}
		ObjTouchRotate tempObjTouchRotate = HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
		if ( tempObjTouchRotate != null )
		{
			tempObjTouchRotate.target = HeroPrefab_Inst.transform;
		}
		// Fixed tilt on the model plus a 180-degree turn of the parent, so the hero faces the
		// camera. ObjTouchRotate, if present, rotates the model from there.
		HeroPrefab_Inst.transform.localEulerAngles = new Vector3(5f, 12f, 0f);
		HeroPrefab_Parent.transform.localEulerAngles = new Vector3(0f, 180f, 0f);

		// Stamina below MinStamina plays the looping Tired animation and the tired sprite. This is
		// the only place in this class that plays Tired. The gauge text is the same in both
		// branches.
		if ( HeroTiredController.Instance != null )
		{
			HeroEventController _HeroEventController = HeroPrefab_Inst.GetComponent<HeroEventController>();
			int HeroRemainTime = HeroTiredController.Instance.GetHeroRemainTiredTime(_Hero.m_nUnitDBKey);
			int HeroNowStamina = HeroTiredController.Instance.GetHeroNowStamina(_Hero, BaseHeroStamina);

			if ( Slider_TiredHero != null )
			{
				Slider_TiredHero.sliderValue = (float)HeroNowStamina / (float)BaseHeroStamina.MaxcCount;
			}

			if ( HeroNowStamina < BaseHeroStamina.MinStamina )
			{
				if ( _HeroEventController != null )
				{
					_HeroEventController.PlayAniEvent(HeroEventController.AniEventType.Tired, true);
				}
				if ( Label_TiredHeroSlider != null )
				{
					Label_TiredHeroSlider.text = HeroNowStamina + "/[52D100]" + BaseHeroStamina.MaxcCount + "[-]";
				}
				if ( Spr_TiredHeroSlider != null )
				{
					Spr_TiredHeroSlider.spriteName = "StaminaGuage01";
				}
			}
			else
			{
				if ( _HeroEventController != null )
				{
					_HeroEventController.PlayAniEvent(HeroEventController.AniEventType.Idle, true);
				}
				if ( Label_TiredHeroSlider != null )
				{
					Label_TiredHeroSlider.text = HeroNowStamina + "/[52D100]" + BaseHeroStamina.MaxcCount + "[-]";
				}
				if ( Spr_TiredHeroSlider != null )
				{
					Spr_TiredHeroSlider.spriteName = "StaminaGuage00";
				}
			}
			// A positive remaining time starts the LateUpdate countdown. Otherwise polling stops
			// and the gauge is shown full with no timer text.
			if ( HeroRemainTime > 0 )
			{
				SettingTiredTime(_Hero.m_nUnitDBKey);

				if ( Obj_RecoverBtn != null )
				{
					Obj_RecoverBtn.SetActive(true);
				}
			}
			else
			{
				IsTiredRecoveryStart = false;
				if ( Obj_RecoverBtn != null )
				{
					Obj_RecoverBtn.SetActive(false);
				}
				if ( Label_RemainTiredTime != null )
				{
					Label_RemainTiredTime.text = string.Empty;
				}
				if ( Slider_TiredHero != null )
				{
					Slider_TiredHero.sliderValue = 1.0f;
				}
				
			}
		}
	}
	
	/*강화*/
	public void OpenHeroGradeUpWindow()
	{
		// The gates run in order: content open check, then an unlock-or-tutorial check, then a
		// remaining tired time check, then a max-grade check. The first one that fails shows its
		// message and stops.
		if( TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_GRADEUP, true) == false )
		{
			return;
		}

		if( TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_HERO_GRADEUP) == false && UserDataManager.Instance.IsClearEventTutorial(101) == false )
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002561));
			return;
		}

		// Any remaining recovery time blocks grade-up and shows a notice window instead.
		if ( HeroTiredController.Instance.GetHeroRemainTiredTime(BaseHeroInfo.m_nUnitDBKey) > 0)
		{
			TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002293), TableManager.GetETCString(350002294));
			return;
		}

		//강화 최대치일때는 강화창 못열게 처리
		if ( _HeroManageGradeUpView != null && BaseHeroInfo != null )
		{
			if( BaseHeroInfo.m_byGrade >= TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).MaxGrade )
			{
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001640));
				return;
			}

			CloseHeroInfoWindow();
			CloseBaseTaps();
			_HeroManageGradeUpView.Open( BaseHeroInfo );
			// Registers the close method by name, so the back button can close this window.
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroGradeUpWindow");
		}
	}
	
	public void CloseHeroGradeUpWindow()
	{
		// Ignored while multi-touch is blocked, so this close cannot run at that time.
		if ( GlobalData.Instance.IsMultiTouchBlock == true ) { return; }
		
		if ( _HeroManageGradeUpView != null )
		{
			_HeroManageGradeUpView.Close();
		}
		OpenHeroInfoWindow();
	}
	
	/*성장(레벨업)*/
	public void OpenHeroLevelUpWindow()
	{
		// Unlike grade-up, level-up has only the content-open gate.
		if( TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_LEVEL, true) == false )
		{
			return;
		}

		CloseHeroInfoWindow();
		CloseBaseTaps();
		if ( _HeroManageLevelUpView != null )
		{
			_HeroManageLevelUpView.Open(BaseHeroInfo);
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroLevelUpWindow");
		}
	}
	
	public void CloseHeroLevelUpWindow()
	{
		if ( _HeroManageLevelUpView != null )
		{
			_HeroManageLevelUpView.Close();
		}
		OpenHeroInfoWindow();
	}
	
	/*진화*/
	public void OpenHeroEvolveWindow()
	{
		if( TableManager.IsOpenableContentsForEvolve( WD_Define.CONTENTS_TYPE.CT_HERO_EVOLVE, true) == false )
		{
			return;
		}

		if( TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_HERO_EVOLVE) == false && UserDataManager.Instance.IsClearEventTutorial(102) == false )
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002560));
			return;
		}

		// A hero whose class already equals or exceeds MaxClass cannot evolve.
		if ( TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).Class >= TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).MaxClass )
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001677));
			return;
		}

		CloseHeroInfoWindow();
		CloseBaseTaps();
		if ( _HeroManageEvolveView != null )
		{
			_HeroManageEvolveView.Open(BaseHeroInfo);
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroEvolveWindow");
		}

		// Runs after the gates pass, even if the evolve view is not assigned.
		ResidentShilia.CheckDeleteEventTutorial(ResidentShilia.RemoveTrigger.CLICK_HEROEVOLUTION, 0, 0);
	}
	
	public void CloseHeroEvolveWindow()
	{
		if ( _HeroManageEvolveView != null )
		{
			_HeroManageEvolveView.Close();
		}
		OpenHeroInfoWindow();
	}
	
	/*돌파*/
	public void OpenHeroLimitBreakWindow()
	{
		if( TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_LIMIT, true) == false )
		{
			return;
		}
		if ( _HeroManageLimitBreakView != null && BaseHeroInfo != null )
		{
			// Looks up the next transcendence level. A null row means no further level exists, so
			// the window stays closed.
			TBL.WD_HeroCombination.HeroTranscendence.Values tranInfo = TableManager.GetHeroTranscendence(BaseHeroInfo.m_byTranscendenceLevel + 1);
			if (tranInfo == null)
			{
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002887));
				return;
			}
			CloseHeroInfoWindow();
			CloseBaseTaps();
			_HeroManageLimitBreakView.Open( BaseHeroInfo );
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroLimitBreakWindow");
		}
	}
	
	public void CloseHeroLimitBreakWindow()
	{
		if ( _HeroManageLimitBreakView != null )
		{
			// Re-shows the model parent before the view closes.
			OnHeroObj();
			_HeroManageLimitBreakView.Close();
		}
		OpenHeroInfoWindow();
	}
	
	/*보석*/
	public void OpenHeroGemSettingWindow()
	{
		if( TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_HERO_EQUIPGEM, true) == false )
		{
			return;
		}
		if ( _HeroManageGemSettingView != null && BaseHeroInfo != null )
		{
			CloseHeroInfoWindow();
			CloseBaseTaps();
			_HeroManageGemSettingView.Open( BaseHeroInfo );
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroGemSettingWindow");
		}
	}
	
	public void CloseHeroGemSettingWindow()
	{
		if ( _HeroManageGemSettingView != null )
		{
			_HeroManageGemSettingView.Close();
		}
		OpenHeroInfoWindow();
	}
	
	/*리더*/
	public void OpenHeroLeaderChangeWindow()
	{
		if ( _HeroManageLeaderChangeView != null && BaseHeroInfo != null )
		{
			// The current leader cannot be chosen again. Otherwise the view receives both the
			// current leader's info and the selected hero for comparison.
			if ( BaseHeroInfo.m_nUnitDBKey == UserDataManager.Instance.GetLeaderHeroDBKey() )
			{
				TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350002147));
				return;
			}
			WD_Struct.HeroInfo tHeroInfo = UserDataManager.Instance.GetHeroInfoByDBKey(UserDataManager.Instance.GetLeaderHeroDBKey());
			_HeroManageLeaderChangeView.SettingView(tHeroInfo, BaseHeroInfo);
			_HeroManageLeaderChangeView.Open();
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroLeaderChangeWindow");
		}
	}
	
	public void CloseHeroLeaderChangeWindow()
	{
		if ( _HeroManageLeaderChangeView != null )
		{
			_HeroManageLeaderChangeView.Close();
		}
	}
	
	public void CallChangeLeader()
	{
		if ( _HeroManageLeaderChangeView != null && BaseHeroInfo != null )
		{
			_HeroManageLeaderChangeView.ReqChangeLeader(BaseHeroInfo.m_nUnitDBKey);
		}
	}

	public void OnHeroObj()
	{
		if ( HeroPrefab_Parent != null )
		{
			HeroPrefab_Parent.gameObject.SetActive(true);
		}
	}
	
	public void OffHeroObj()
	{
		if ( HeroPrefab_Parent != null )
		{
			HeroPrefab_Parent.gameObject.SetActive(false);
		}
	}

	public void OpenNoticeWindow()
	{
		if ( Obj_NoticeWindow != null )
		{
			Obj_NoticeWindow.SetActive(true);
		}
	}
	
	public void CloseNoticeWindow()
	{
		if ( Obj_NoticeWindow != null )
		{
			Obj_NoticeWindow.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the help text for the selected hero and hides model particles while the window is
	/// open. It does nothing before any hero has been set.
	/// </summary>
	public void OpenHelp()
	{
		if( BaseHeroInfo == null )
		{
			return;
		}
		
		Label_HelpDesc.text = TableManager.GetHeroDesc(BaseHeroInfo.m_nUnitIndex);

		// Must be paired with CloseHelp. GetComponentsInChildren skips inactive objects, so a
		// second call before the restore finds nothing and empties the list.
		OffHeroObj_Effect();

		
		if ( Obj_HelpWindow != null )
		{
			Obj_HelpWindow.SetActive(true);
			
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHelp");
		}
	}
	
	/// <summary>
	/// Re-enables the particles saved by OffHeroObj_Effect before hiding the window.
	/// </summary>
	public void CloseHelp()
	{
		OnHeroObj_Effect();

		if ( Obj_HelpWindow != null )
		{
			Obj_HelpWindow.SetActive(false);
		}
	}



	/// <summary>
	/// Each guide opener shares the same steps: build the panel once, show it, pick a page, then
	/// register CloseHeroGuide for the back button.
	/// </summary>
	public void OpenHeroGuide()
	{
		InitFirstLoading();
		
		if ( Obj_HeroGuideWindow != null )
		{
			Obj_HeroGuideWindow.SetActive(true);
			
			_HeroGuideViewController.ViewLevelUpGuide();
			
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroGuide");
		}
	}

	public void OpenHeroGuideEvolve()
	{
		InitFirstLoading();
		
		if ( Obj_HeroGuideWindow != null )
		{
			Obj_HeroGuideWindow.SetActive(true);
			_HeroGuideViewController.ViewEvolveGuide();
			
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroGuide");
		}
	}

	public void OpenHeroGuideGradeUp()
	{
		InitFirstLoading();
		
		if ( Obj_HeroGuideWindow != null )
		{
			Obj_HeroGuideWindow.SetActive(true);
			
			_HeroGuideViewController.ViewGradeUpGuide();
			
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroGuide");
		}
	}
	
	public void OpenHeroGuideMix()
	{
		InitFirstLoading();
		
		if ( Obj_HeroGuideWindow != null )
		{
			Obj_HeroGuideWindow.SetActive(true);
			
			_HeroGuideViewController.ViewMixGuide();
			
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroGuide");
		}
	}

	public void OpenHeroGuideLimitBreak()
	{
		InitFirstLoading();
		
		if ( Obj_HeroGuideWindow != null )
		{
			Obj_HeroGuideWindow.SetActive(true);
			
			_HeroGuideViewController.ViewLimitBreakGuide();
			
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroGuide");
		}
	}
	
	public void OpenHeroGuideGemSetting()
	{
		InitFirstLoading();
		
		if ( Obj_HeroGuideWindow != null )
		{
			Obj_HeroGuideWindow.SetActive(true);
			
			_HeroGuideViewController.ViewGemGuide();
			
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHeroGuide");
		}
	}
	
	public void CloseHeroGuide()
	{
		if ( Obj_HeroGuideWindow != null )
		{
			Obj_HeroGuideWindow.SetActive(false);
		}
	}

	public void OnHeroObj_Effect()
	{
		// Null checks cover particles that were destroyed after being stored, for example when the
		// model was replaced.
		foreach ( ParticleSystem tempParticle in tempParticleSystem)
		{
			if( tempParticle != null && tempParticle.gameObject != null )
			{
				tempParticle.gameObject.SetActive(true);
			}
		}
	}
	
	public void OffHeroObj_Effect()
	{
		// The list is rebuilt on every call, so it holds only what this call turned off.
		tempParticleSystem.Clear();
		var objList = HeroPrefab_Parent.GetComponentsInChildren<Transform>();
		foreach( Transform obj in objList )
		{
			var ps = obj.GetComponents<ParticleSystem>();
			foreach( var p in ps )
			{
				tempParticleSystem.Add(p);
				p.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Greys out every renderer under Target, using a 125 colour tint. The walk is skipped when
	/// Target is already cached as tired. The shader is swapped only when the material uses neither
	/// of the two special effect shaders nor the tired shader already. The tint is applied to every
	/// material, special effect ones included.
	/// </summary>
	public void SetTiredShader(GameObject Target)
	{
		if (mTarget == Target
		    && mTiredType == TiredType.Tired) { return; }
		mTarget = Target;
		mTiredType = TiredType.Tired;
		
		if( Target != null )
		{
			var objList = Target.GetComponentsInChildren<Transform>();
			foreach( var obj in objList )
			{
				var render = obj.GetComponents<Renderer>();
				foreach( var mtrl in render )
				{
					// Renderer.material gives each renderer its own material instance, so the
					// shader change does not alter the shared materials of other objects.
					if ( mtrl.material.shader != SpecialEffectShader1 
					    && mtrl.material.shader != SpecialEffectShader2 
					    && mtrl.material.shader != TiredUnitShader )
					{
						mtrl.material.shader = TiredUnitShader;
					}
					mtrl.material.color = new Color32(125, 125, 125, 255);
				}
			}
		}
	}

	/// <summary>
	/// Reverses SetTiredShader. It sets the untired shader and a white tint under the same skip
	/// rules, then restarts the looping Idle animation if the model has a HeroEventController.
	/// </summary>
	public void SetUnTiredShader(GameObject Target)
	{
		if (mTarget == Target
		    && mTiredType == TiredType.UnTired) { return; }
		mTarget = Target;
		mTiredType = TiredType.UnTired;
		
		if( Target != null )
		{
			var objList = Target.GetComponentsInChildren<Transform>();
			foreach( var obj in objList )
			{
				var render = obj.GetComponents<Renderer>();
				foreach( var mtrl in render )
				{
					if ( mtrl.material.shader != SpecialEffectShader1 
					    && mtrl.material.shader != SpecialEffectShader2 
					    && mtrl.material.shader != UnTiredUnitShader )
					{
						mtrl.material.shader = UnTiredUnitShader;
					}
					mtrl.material.color = new Color32(255, 255, 255, 255);
				}
			}


			HeroEventController _HeroEventController = Target.GetComponent<HeroEventController>();
			if ( _HeroEventController != null )
			{
				_HeroEventController.PlayAniEvent(HeroEventController.AniEventType.Idle, true);
			}
		}
	}
}
