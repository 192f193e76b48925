/*
 * Shows one hero from the table data on a detail screen: a rotatable 3D model, name, class stars,
 * base stats, attack and move speed ratings, and buttons to step to the next or previous class
 * form. SettingHero is the entry point. It stores the record, fills the static info through
 * SettingHeroInfo, hands skills to the HeroManageSkillView, then redraws the stat panel through
 * UpdateHero. The level, grade and type controls also call UpdateHero after they change NowLevel,
 * NowGrade or SelectHeroType. The help windows hide the model's particle objects through
 * OffHeroObj and restore them through OnHeroObj, using the shared tempParticleSystem list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

using TBL;


public class MemoryBookHeroSelectView : MonoBehaviour
{
	/// <summary>
	/// Record currently shown. It stays null until SettingHero runs, which is why BeforeHero and
	/// the help openers return early on null.
	/// </summary>
	TBL.WD_Hero.HeroBase.Values SelectHeroBaseData = null;
	
	public Transform HeroPrefab_Parent	= null;
	GameObject HeroPrefab_Inst	= null;
	public UILabel Label_HeroName	= null;
	public UILabel Label_HeroSubName	= null;
	public UILabel Label_HeroClass	= null;
	public UISprite Spr_HeroType	= null;
	public GameObject Obj_EventBtn = null;
	public UIButtonMessage Msg_HeroType;
	public ToolTipDataView ToolTipDataView_HeroType;
	public LongTouchDelegator LongTouchDelegator_HeroType;
	public UILabel Label_HeroHP	= null;
	public UILabel Label_HeroAP	= null;
	public UILabel Label_HeroDP	= null;
	public UILabel Label_HeroRange	= null;
	public UILabel Label_HeroASpeed	= null;
	public UILabel Label_HeroMSpeed	= null;
	/// <summary>
	/// Colours for the speed rating labels, chosen in UpdateHero from rating 1 (VerySlow) up to 5
	/// (VeryFast).
	/// </summary>
	public Color32 Color_VeryFast;
	public Color32 Color_Fast;
	public Color32 Color_Normal;
	public Color32 Color_Slow;
	public Color32 Color_VerySlow;
	/// <summary>
	/// SettingHeroInfo sets NowLevel and NowGrade to the table maxima. LevelUp and LevelDown keep
	/// NowLevel within 1..MaxLevel, and GradeUp and GradeDown keep NowGrade within 0..MaxGrade.
	/// </summary>
	public int NowLevel = 1;
	public int MaxLevel = 1;
	public int NowGrade = 0;
	public int MaxGrade = 0;
	public UILabel Label_Type = null;
	public UIGrid Grid_HeroSkill	= null;
	public GameObject Prefab_HeroSkillListItem	= null;
	public HeroManageSkillView _HeroManageSkillView	= null;
	public GameObject Obj_HelpWindow	= null;
	public UILabel Label_HelpDesc	= null;
	public GameObject Obj_SkillInfoWindow	= null;
	public GameObject Obj_HeroInfo	= null;
	public GameObject Obj_HeroSkill	= null;
	public UIImageButton Btn_NextHero	= null;
	public UIImageButton Btn_BeforeHero	= null;
	/// <summary>
	/// Hero type passed to the stat calculations. SettingHeroInfo parses it from the table, and the
	/// SelectType_ handlers override it.
	/// </summary>
	protected WD_Define.HERO_TYPE SelectHeroType	= WD_Define.HERO_TYPE.HT_ATTACK;
	/// <summary>
	/// Particle systems deactivated by OffHeroObj, kept so that OnHeroObj can switch the same
	/// objects back on.
	/// </summary>
	List<ParticleSystem> tempParticleSystem = new List<ParticleSystem>();
	
	/// <summary>
	/// Local rotation applied to each new hero model; its parent is separately turned 180 degrees
	/// about Y.
	/// </summary>
	public Vector3 HeroAngles = new Vector3(5f, 12f, 0f);
	
	/// <summary>
	/// Hides the help window when the component first starts.
	/// </summary>
	void Start()  
	{
		CloseHelp();
	}
	
	/// <summary>
	/// Closes any skill selection left open in the skill view before this screen is shown.
	/// </summary>
	public void Open()
	{
		if (_HeroManageSkillView != null)
		{
			_HeroManageSkillView.CloseSelectSkill();
		}
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Destroys every spawned model under HeroPrefab_Parent and hides the screen. Destroy takes
	/// effect at frame end, so childCount does not shrink while the loop runs.
	/// </summary>
	public void Close()
	{
		if (HeroPrefab_Parent != null)
		{
			for (int i = 0; i < HeroPrefab_Parent.childCount; i++)
			{
				Destroy(HeroPrefab_Parent.GetChild(i).gameObject);
			}
		}
		gameObject.SetActive(false);
	}
	
	public void SettingHero(TBL.WD_Hero.HeroBase.Values HeroBaseData, bool bAnimation = true)
	{
		// The previous model is replaced below, so the particle references taken from it are
		// dropped first.
		tempParticleSystem.Clear();
		SelectHeroBaseData = HeroBaseData;
		
		SettingHeroInfo(HeroBaseData, bAnimation);
		if (_HeroManageSkillView != null)
		{
			_HeroManageSkillView.SettingHeroSkill(HeroBaseData);
		}
		
		// Uses the level, grade and type that SettingHeroInfo has just reset, then always returns
		// to the info tab.
		UpdateHero(SelectHeroBaseData, SelectHeroType, NowLevel, NowGrade);
		SelectHeroInfoTap();
	}
	
	public void SettingHeroInfo(TBL.WD_Hero.HeroBase.Values HeroBaseData, bool bAnimation = true)
	{
		// Enum.Parse throws if TypeClass is not the exact name of a HERO_TYPE member.
		SelectHeroType = (WD_Define.HERO_TYPE)System.Enum.Parse(typeof(WD_Define.HERO_TYPE), TableManager.GetHeroBase(HeroBaseData.HeroIndex).TypeClass);
		// By default the hero is shown at its maximum level and grade.
		NowLevel = TableManager.GetHeroBase(HeroBaseData.HeroIndex).MaxLevel;
		MaxGrade = TableManager.GetHeroBase(HeroBaseData.HeroIndex).MaxGrade;
		NowGrade = TableManager.GetHeroBase(HeroBaseData.HeroIndex).MaxGrade;
		
		// Set3DHeroObjForUI replaces HeroPrefab_Inst through the ref parameter, so the lines below
		// act on the new model.
		TownMaster.Instance.Set3DHeroObjForUI(ref HeroPrefab_Inst, HeroPrefab_Parent, HeroBaseData.HeroIndex);
		ObjTouchRotate ot = HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
		HeroPrefab_Inst.transform.localEulerAngles = HeroAngles;		//set angles for each hero
		HeroPrefab_Parent.transform.localEulerAngles = new Vector3(0f, 180f, 0f);	//set angle for all hero
		if (ot != null)
		{
			// The rotate component must target the new model before its intro animation runs.
			// NextHero and BeforeHero pass bAnimation false to skip the animation.
			ot.target = HeroPrefab_Inst.transform;;
			if (bAnimation)
			{
				ot.FirstSettingAnimation();
			}
		}
		
		Label_HeroSubName.text = TableManager.GetHeroTypeName(HeroBaseData.HeroIndex);
		Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(HeroBaseData.HeroIndex).Class, TableManager.GetHeroBase(HeroBaseData.HeroIndex).MaxClass);
		Label_Type.text = TableManager.GetHeroInfoDesc(HeroBaseData, false);
		
		// 마지막 기본 진화체까지는 진화 버튼 보여주어야
		if( HeroBaseData.Class >= HeroBaseData.MaxClass )
		{
			if( Btn_NextHero != null )
			{
				Btn_NextHero.gameObject.SetActive(false);
			}		
		}
		else if( Btn_NextHero != null )
		{
			Btn_NextHero.gameObject.SetActive(true);
		}
		
		
		// 기본 진화체는 시작 진화체까지 도달할 수 있어야
		if( HeroBaseData.Class <= 1 )
		{
			if( Btn_BeforeHero != null )
			Btn_BeforeHero.gameObject.SetActive(false);
		}
		else if( Btn_BeforeHero != null )
		{
			Btn_BeforeHero.gameObject.SetActive(true);	
		}
	}
	
	public void MakeHeroSkillList(TBL.WD_Hero.HeroBase.Values HeroBaseData)
	{
		// The grid is cleared first so that repeated calls do not stack entries.
		TownMaster.Instance.DeleteGridList(Grid_HeroSkill);
		// A value of -1 marks an empty slot. Each filled slot gets a fixed prefix from 1_ to 6_,
		// so ActiveSkill_1 with index 1203 becomes an entry named 1_1203.
		if (TableManager.GetHeroSkill(HeroBaseData.HeroIndex).ActiveSkill_1 != -1)
		{
			int SkillIndex = TableManager.GetHeroSkill(HeroBaseData.HeroIndex).ActiveSkill_1;
			MakeHeroSkill(SkillIndex, "1_");
		}
		if (TableManager.GetHeroSkill(HeroBaseData.HeroIndex).ActiveSkill_2 != -1)
		{
			MakeHeroSkill(TableManager.GetHeroSkill(HeroBaseData.HeroIndex).ActiveSkill_2, "2_");
		}
		if (TableManager.GetHeroSkill(HeroBaseData.HeroIndex).PassiveSkill_1 != -1)
		{
			MakeHeroSkill(TableManager.GetHeroSkill(HeroBaseData.HeroIndex).PassiveSkill_1, "3_");
		}
		if (TableManager.GetHeroSkill(HeroBaseData.HeroIndex).PassiveSkill_2 != -1)
		{
			MakeHeroSkill(TableManager.GetHeroSkill(HeroBaseData.HeroIndex).PassiveSkill_2, "4_");
		}
		if (TableManager.GetHeroSkill(HeroBaseData.HeroIndex).DefenceSkill_1 != -1)
		{
			MakeHeroSkill(TableManager.GetHeroSkill(HeroBaseData.HeroIndex).DefenceSkill_1, "5_");
		}
		if (TableManager.GetHeroSkill(HeroBaseData.HeroIndex).KeeperBuff != -1)
		{
			// KeeperBuff is a buff index rather than a skill index, so it goes through the buff
			// variant, which uses a different tooltip and click handler.
			MakeHeroBuffSkill(TableManager.GetHeroSkill(HeroBaseData.HeroIndex).KeeperBuff, "6_");
		}
		// Lays out the entries just added under the grid.
		Grid_HeroSkill.repositionNow = true;
		Grid_HeroSkill.Reposition();
	}
	
	/// <summary>
	/// Spawns one skill entry in the grid. The icon comes from the skill table and the tooltip is
	/// set by skill index. Long touch and click go to the town main view, where the click calls its
	/// SelectSkill method by name.
	/// </summary>
	void MakeHeroSkill(int SkillIndex, string Naming)
	{
		if (Prefab_HeroSkillListItem == null)
		{
			return;
		}
		
		GameObject Inst = Instantiate (Prefab_HeroSkillListItem, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		MemoryBookHeroSkillListView Inst_View = Inst.GetComponent<MemoryBookHeroSkillListView>();
		TownMaster.Instance.SetSpriteImage(ref Inst_View.Spr_SkillImg, TableManager.GetSkillBase(SkillIndex).SpriteName, TableManager.GetSkillBase(SkillIndex).AtlasName);
		Inst_View.View_ToolTipData.SettingSkillIndex(SkillIndex);
		Inst_View.Msg_LongTouchDelegator.EventReceiver = TownMaster.Instance.TownMainView.gameObject;
		Inst_View.Msg_SelectBtn.target = TownMaster.Instance.TownMainView.gameObject;
		Inst_View.Msg_SelectBtn.functionName = "SelectSkill";
		
		
		// Reparenting keeps the world transform, so local position and scale are reset afterwards
		// to put the entry at the grid's origin at unit scale.
		Inst.transform.parent = Grid_HeroSkill.transform;
		Inst.transform.name = Naming + SkillIndex.ToString();
		Inst.transform.localPosition = new Vector3(0,0,0);
		Inst.transform.localScale = new Vector3(1,1,1);
		// An entry that carries its own UIPanel is not drawn by the grid's panel, so that
		// component is removed.
		if (Inst.GetComponent<UIPanel>() != null)
		{
			Destroy(Inst.GetComponent<UIPanel>());
		}
	}

	/// <summary>
	/// Works like MakeHeroSkill, but reads the buff table and sends clicks to SelectBuff.
	/// </summary>
	void MakeHeroBuffSkill(int BuffIndex, string Naming)
	{
		if (Prefab_HeroSkillListItem == null)
		{
			return;
		}
		
		GameObject Inst = Instantiate (Prefab_HeroSkillListItem, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		MemoryBookHeroSkillListView Inst_View = Inst.GetComponent<MemoryBookHeroSkillListView>();
		TownMaster.Instance.SetSpriteImage(ref Inst_View.Spr_SkillImg, TableManager.GetBuffBase(BuffIndex).SpriteName, TableManager.GetBuffBase(BuffIndex).AtlasName);
		Inst_View.View_ToolTipData.SettingBuffIndex(BuffIndex);
		Inst_View.Msg_LongTouchDelegator.EventReceiver = TownMaster.Instance.TownMainView.gameObject;
		Inst_View.Msg_SelectBtn.target = TownMaster.Instance.TownMainView.gameObject;
		Inst_View.Msg_SelectBtn.functionName = "SelectBuff";
		
		
		Inst.transform.parent = Grid_HeroSkill.transform;
		Inst.transform.name = Naming + BuffIndex.ToString();
		Inst.transform.localPosition = new Vector3(0,0,0);
		Inst.transform.localScale = new Vector3(1,1,1);
		if (Inst.GetComponent<UIPanel>() != null)
		{
			Destroy(Inst.GetComponent<UIPanel>());
		}
	}
	
	/// <summary>
	/// Redraws the name, type icon, event button and stat panel. Stats are computed from the field
	/// NowLevel with a grade argument of 0.
	/// </summary>
	public void UpdateHero(TBL.WD_Hero.HeroBase.Values HeroBaseData, WD_Define.HERO_TYPE HeroType, int Level, int Grade)
	{
		Label_HeroName.text = TableManager.GetHeroName(HeroBaseData.HeroIndex);
		TownMaster.Instance.SetHeroTypeImg(ref Spr_HeroType, HeroType);
		// Taps, tooltips and long touches on the type icon all report to the town main view.
		Msg_HeroType.target = TownMaster.Instance.TownMainView.gameObject;
		ToolTipDataView_HeroType.SettingHeroTypeIndex(HeroBaseData.HeroIndex);
		LongTouchDelegator_HeroType.EventReceiver = TownMaster.Instance.TownMainView.gameObject;
		
		if (Obj_EventBtn != null)
		{
			// HeroEventClass 0 hides the event button; any other value shows it.
			if (HeroBaseData.HeroEventClass == 0)
			{
				Obj_EventBtn.SetActive(false);
			}
			else
			{
				Obj_EventBtn.SetActive(true);
			}
		}
		// The user's leader bonus is subtracted so that the base stat is shown. For example, 1500
		// HP with Add_HitPoint 300 displays 1200.
		int HP = UnitManager.Instance.GetHeroMaxHP_V2(HeroType, HeroBaseData.HeroIndex, NowLevel, 0, true) - UserDataManager.Instance.GetAddLeaderHeroStatus().Add_HitPoint;
		float AP = UnitManager.Instance.GetHeroAtkPoint_V2(HeroType, HeroBaseData.HeroIndex, NowLevel, 0, true) - UserDataManager.Instance.GetAddLeaderHeroStatus().Add_AtkPoint;
		float DP = UnitManager.Instance.GetHeroDefPoint_V2(HeroType, HeroBaseData.HeroIndex, NowLevel, 0, true) - UserDataManager.Instance.GetAddLeaderHeroStatus().Add_DefPoint;
		
		Label_HeroHP.text = HP.ToString("f0");
		// f0 rounds to a whole number, so 152.6 shows as 153.
		Label_HeroAP.text = AP.ToString("f0");
		Label_HeroDP.text = DP.ToString("f0");
		
		Label_HeroRange.text = TableManager.GetHeroARange(HeroBaseData.HeroIndex).ToString("f0");
		
		// UIAtkSpeed 1..5 maps to a rating text and colour from very slow to very fast. Any other
		// value shows "-" and leaves the previous colour on the label.
		short Speed = TableManager.GetHeroStat(HeroBaseData.HeroIndex).UIAtkSpeed;
		switch (Speed)
		{
		case 1:
			Label_HeroASpeed.text = TableManager.GetETCString(350002679);
			Label_HeroASpeed.color = Color_VerySlow;
			break;
		case 2:
			Label_HeroASpeed.text = TableManager.GetETCString(350002680);
			Label_HeroASpeed.color = Color_Slow;
			break;
		case 3:
			Label_HeroASpeed.text = TableManager.GetETCString(350002681);
			Label_HeroASpeed.color = Color_Normal;
			break;
		case 4:
			Label_HeroASpeed.text = TableManager.GetETCString(350002682);
			Label_HeroASpeed.color = Color_Fast;
			break;
		case 5:
			Label_HeroASpeed.text = TableManager.GetETCString(350002683);
			Label_HeroASpeed.color = Color_VeryFast;
			break;
		default:
			Label_HeroASpeed.text = "-";
			break;
		}
		
		// Move speed uses the same 1..5 scale, texts and colours.
		Speed = TableManager.GetHeroStat(HeroBaseData.HeroIndex).UIMoveSpeed;
		switch (Speed)
		{
		case 1:
			Label_HeroMSpeed.text = TableManager.GetETCString(350002679);
			Label_HeroMSpeed.color = Color_VerySlow;
			break;
		case 2:
			Label_HeroMSpeed.text = TableManager.GetETCString(350002680);
			Label_HeroMSpeed.color = Color_Slow;
			break;
		case 3:
			Label_HeroMSpeed.text = TableManager.GetETCString(350002681);
			Label_HeroMSpeed.color = Color_Normal;
			break;
		case 4:
			Label_HeroMSpeed.text = TableManager.GetETCString(350002682);
			Label_HeroMSpeed.color = Color_Fast;
			break;
		case 5:
			Label_HeroMSpeed.text = TableManager.GetETCString(350002683);
			Label_HeroMSpeed.color = Color_VeryFast;
			break;
		default:
			Label_HeroMSpeed.text = "-";
			break;
		}
	
		Label_Type.text = TableManager.GetHeroInfoDesc(HeroBaseData, false);
		
		// Repeats the next and previous button rules from SettingHeroInfo, so they also apply when
		// the call comes from a level, grade or type change.
		if( HeroBaseData.Class >= HeroBaseData.MaxClass )
		{
			if( Btn_NextHero != null )
			{
				Btn_NextHero.gameObject.SetActive(false);
			}		
		}
		else if( Btn_NextHero != null )
		{
			Btn_NextHero.gameObject.SetActive(true);
		}
		
		if( HeroBaseData.Class <= 1 )
		{
			if( Btn_BeforeHero != null )
				Btn_BeforeHero.gameObject.SetActive(false);
		}
		else if( Btn_BeforeHero != null )
		{
			Btn_BeforeHero.gameObject.SetActive(true);	
		}
	}
	
	/// <summary>
	/// Moves to the record TableManager returns as the next class and rebuilds the screen without
	/// the intro animation. When there is no such record, only a debug-build warning is logged.
	/// </summary>
	public void NextHero()
	{
		if (TableManager.GetNextClassHero(SelectHeroBaseData) != null)
		{
			SelectHeroBaseData = TableManager.GetNextClassHero(SelectHeroBaseData);
			
			SettingHero(SelectHeroBaseData, false);
		}
		else
		{
			if (Debug.isDebugBuild)
			{
				Debug.LogWarning("Not Find MaxClassHero");
			}
		}
	}	
	
	/// <summary>
	/// Mirrors NextHero for the previous class, and returns early when no hero is set.
	/// </summary>
	public void BeforeHero()
	{
		if (SelectHeroBaseData == null)
		{
			return;
		}
		if (TableManager.GetBeforeClassHero(SelectHeroBaseData) != null)
		{
			SelectHeroBaseData = TableManager.GetBeforeClassHero(SelectHeroBaseData);
			SettingHero(SelectHeroBaseData, false);
		}
		else
		{
			if (Debug.isDebugBuild)
			{
				Debug.LogWarning("Not Find MaxClassHero");
			}
		}
	}
	
	/// <summary>
	/// Each of these level and grade steps is bounded, and each redraws only the stat panel.
	/// </summary>
	public void LevelUp()
	{
		if (NowLevel < MaxLevel)
		{
			NowLevel++;
			UpdateHero(SelectHeroBaseData, SelectHeroType, NowLevel, NowGrade);
		}
	}
	
	public void LevelDown()
	{
		if (NowLevel > 1)
		{
			NowLevel--;
			UpdateHero(SelectHeroBaseData, SelectHeroType, NowLevel, NowGrade);
		}
	}	
	
	public void GradeUp()
	{
		if (NowGrade < MaxGrade)
		{
			NowGrade++;
			UpdateHero(SelectHeroBaseData, SelectHeroType, NowLevel, NowGrade);
		}
	}
	
	public void GradeDown()
	{
		if (NowGrade > 0)
		{
			NowGrade--;
			UpdateHero(SelectHeroBaseData, SelectHeroType, NowLevel, NowGrade);
		}
	}
	
	/// <summary>
	/// The type handlers set SelectHeroType and redraw the stats with it: Rage sets attack, Life
	/// sets support and Guard sets defence.
	/// </summary>
	public void SelectType_Rage()
	{
		SelectHeroType = WD_Define.HERO_TYPE.HT_ATTACK;
		UpdateHero(SelectHeroBaseData, SelectHeroType, NowLevel, NowGrade);
	}
	public void SelectType_Life()
	{
		SelectHeroType = WD_Define.HERO_TYPE.HT_SUPPORT;
		UpdateHero(SelectHeroBaseData, SelectHeroType, NowLevel, NowGrade);
	}
	public void SelectType_Brave()
	{
	}
	public void SelectType_Order()
	{
	}
	public void SelectType_Guard()
	{
		SelectHeroType = WD_Define.HERO_TYPE.HT_DEFENCE;
		UpdateHero(SelectHeroBaseData, SelectHeroType, NowLevel, NowGrade);
	}
	
	/// <summary>
	/// The info and skill tabs are exclusive: one is shown and the other is hidden.
	/// </summary>
	public void SelectHeroInfoTap()
	{
		if (Obj_HeroInfo != null)
		{
			Obj_HeroInfo.SetActive(true);
		}
		if (Obj_HeroSkill != null)
		{
			Obj_HeroSkill.SetActive(false);
		}
	}
	public void SelectHeroSkillTap()
	{
		if (Obj_HeroInfo != null)
		{
			Obj_HeroInfo.SetActive(false);
		}
		if (Obj_HeroSkill != null)
		{
			Obj_HeroSkill.SetActive(true);
		}
	}
	
	/// <summary>
	/// Reactivates the objects recorded by the last OffHeroObj call; an empty list does nothing.
	/// </summary>
	public void OnHeroObj()
	{
		foreach (ParticleSystem PS in tempParticleSystem)
		{
			PS.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Collects every particle system in the active hero model hierarchy and deactivates its
	/// object. GetComponentsInChildren skips inactive objects by default, so a second call while
	/// they are hidden would find none and empty the list. The help openers avoid this by returning
	/// when the help window is already active.
	/// </summary>
	public void OffHeroObj()
	{
		tempParticleSystem.Clear();
		Transform[] childObjList = HeroPrefab_Parent.GetComponentsInChildren<Transform>();
		foreach (Transform childObj in childObjList)
		{
			ParticleSystem[] PSList = childObj.GetComponents<ParticleSystem>();
			foreach (ParticleSystem PS in PSList)
			{
				tempParticleSystem.Add(PS);
				PS.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows the event help text. If a skill info window is open, the press closes that window
	/// instead, removes its back-button entry and restores the particles.
	/// </summary>
	public void OpenEventHelp()
	{
		if (SelectHeroBaseData == null)
		{
			return;
		}

		if (Debug.isDebugBuild)
		{
			Debug.Log("OpenHelp");
		}
		if (Obj_HelpWindow != null && Obj_HelpWindow.activeInHierarchy == true)
		{
			return;
		}
		if (Obj_SkillInfoWindow.activeInHierarchy == true)
		{
			Obj_SkillInfoWindow.SetActive(false);
			BackButtonManager.Instance.DeleteBackMessage();
			OnHeroObj();
			return;
		}
	
		Label_HelpDesc.text = TableManager.GetETCString(350003082);
		if (Obj_HelpWindow != null)
		{
			OffHeroObj();
			Obj_HelpWindow.SetActive(true);
			// Registers CloseHelp so that the back button closes this window.
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHelp", null);
		}
	}

	/// <summary>
	/// Follows the same flow as OpenEventHelp, but the text is the hero's own description.
	/// </summary>
	public void OpenHelp()
	{
		if (SelectHeroBaseData == null)
		{
			return;
		}

		if (Debug.isDebugBuild)
		{
			Debug.Log("OpenHelp");
		}
		if (Obj_HelpWindow != null && Obj_HelpWindow.activeInHierarchy == true)
		{
			return;
		}
		if (Obj_SkillInfoWindow.activeInHierarchy == true)
		{
			Obj_SkillInfoWindow.SetActive(false);
			BackButtonManager.Instance.DeleteBackMessage();
			OnHeroObj();
			return;
		}
		
		Label_HelpDesc.text = TableManager.GetHeroDesc(SelectHeroBaseData.HeroIndex);
		if (Obj_HelpWindow != null)
		{
			OffHeroObj();
			Obj_HelpWindow.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHelp", null);
		}
	}
		
	/// <summary>
	/// Re-enables the particles before hiding the window, undoing OffHeroObj.
	/// </summary>
	public void CloseHelp()
	{
		if (Obj_HelpWindow != null)
		{
			OnHeroObj();
			Obj_HelpWindow.SetActive(false);
		}
	}
}
