/*
 * A hero row in the altar view. It shows level, transcendence, grade stars, portrait, name,
 * defence skill and a placement button. SettingData fills the row from HeroInfo and the tables,
 * then sets the button from IsPlacedHeroInAltar and the team marker from IsTeamMember.
 * RecheckPlaced reapplies both checks using the stored key. SettingTiredTime and
 * SettingTiredTimeAndAttackTeam read the remaining tired seconds from HeroTiredController, record
 * a start time and raise a flag. LateUpdate then runs the matching check each frame until it
 * reaches zero and restores the row.
 */
using TBL;
using UnityEngine;
using WD_Struct;

public class AltarHeroListItemView : MonoBehaviour
{
	public HeroInfo HeroInfo;

	public UILabel Label_Level;

	public UILabel Label_Refinement;

	public UILabel Label_Grade;

	public UISprite Spr_HeroImg;

	public UILabel Label_Prefix;

	public UILabel Label_Name;

	public UISprite Spr_SkillImg;

	public UILabel Label_BtnText;

	public GameObject Btn_Setting;

	public UISprite Spr_BG;

	public UISprite Spr_SettingBtnImg;

	public UILabel Label_Set;

	public UIImageButton Btn_Set;

	public UIButtonMessage Msg_SelectSkillBtn;

	public LongTouchDelegator Msg_SkillHelpBtn;

	public ToolTipDataView View_SkillData;

	[System.NonSerialized]
	[HideInInspector]
	public AltarViewController ParentViewController;

	/// <summary>
	/// The unit DB key cast to int by SettingData; RecheckPlaced and OnClickPlacement use this
	/// stored value.
	/// </summary>
	private int iSetHeroDBKey;

	[System.NonSerialized]
	[HideInInspector]
	public string szHeroName = string.Empty;

	[System.NonSerialized]
	[HideInInspector]
	public int iHeroGrade;

	public GameObject Obj_Team;

	public bool IsAttackTeam;

	public GameObject Obj_Tired;

	public UILabel Label_RemainTiredTime;

	public bool IsTiredRecoveryStart;

	public bool IsTiredAndAttackTeam;

	/// <summary>
	/// Seconds of tiredness left at the moment recorded in _startTime.
	/// </summary>
	private int TiredRemainTime;

	private string AttackTeamNoticeStr = string.Empty;

	private string RestoreHeroStr = string.Empty;

	public float _startTime;

	private void Start()
	{
		// The texts use NGUI colour markup: the attack-team notice is white, and the restore
		// prefix is red and ends in " : " so the countdown follows it. Both stay empty until Start
		// runs.
		AttackTeamNoticeStr = "[ffffff]" + TableManager.GetETCString(350002395) + "[-]";
		RestoreHeroStr = "[E81D1D]" + TableManager.GetETCString(350002293) + " : ";
	}

	private void LateUpdate()
	{
		// Each flag drives its own countdown. If both are set, both checks write the same label,
		// and the second one's text is what remains for the frame.
		if (IsTiredRecoveryStart)
		{
			CheckHeroTiredTime();
		}
		if (IsTiredAndAttackTeam)
		{
			CheckHeroTiredTimeAndAttack();
		}
	}

	public void CheckHeroTiredTime()
	{
		// Elapsed time is rounded up. Example: 120 s left and 30.2 s elapsed gives 120 − 31 = 89.
		int num = TiredRemainTime - (int)Mathf.Ceil(Time.realtimeSinceStartup - _startTime);
		if (Label_RemainTiredTime != null)
		{
			Label_RemainTiredTime.text = RestoreHeroStr + TownMaster.Instance.SecondToViewTime(num);
		}
		// At zero or below, the untired look comes back and the countdown flag is cleared so this
		// stops running.
		if (num <= 0)
		{
			OffTired(HeroInfo.m_nUnitDBKey);
			IsTiredRecoveryStart = false;
		}
	}

	public void CheckHeroTiredTimeAndAttack()
	{
		int num = TiredRemainTime - (int)Mathf.Ceil(Time.realtimeSinceStartup - _startTime);
		if (Label_RemainTiredTime != null)
		{
			// A two-line label: the attack-team notice, then the restore countdown.
			Label_RemainTiredTime.text = AttackTeamNoticeStr + "\n" + RestoreHeroStr + TownMaster.Instance.SecondToViewTime(num);
		}
		if (num <= 0)
		{
			// Ending this countdown still keeps the tired look; only the label changes to the
			// notice alone.
			OffTiredAndAttackTeam(HeroInfo.m_nUnitDBKey);
			IsTiredAndAttackTeam = false;
		}
	}

	/// <summary>
	/// Shows the tired overlay, hides the type prefix, greys the Set label and gives the button the
	/// Button03 sprite.
	/// </summary>
	public void OnTired()
	{
		if (Obj_Tired != null)
		{
			Obj_Tired.SetActive(value: true);
		}
		if (Label_Prefix != null)
		{
			Label_Prefix.gameObject.SetActive(value: false);
		}
		if (Label_Set != null)
		{
			Label_Set.color = Color.gray;
		}
		ChangeBtn("Button03");
	}

	public void OffTired(long HeroDBKey)
	{
		if (Obj_Tired != null)
		{
			Obj_Tired.SetActive(value: false);
		}
		if (Label_Set != null)
		{
			Label_Set.color = Color.white;
		}
		if (Label_Prefix != null)
		{
			Label_Prefix.gameObject.SetActive(value: true);
		}
		// After recovery, a hero already placed in the altar keeps the Button03 sprite; any other
		// hero gets Button00.
		if (UserDataManager.Instance.IsPlacedHeroInAltar(HeroDBKey))
		{
			ChangeBtn("Button03");
		}
		else
		{
			ChangeBtn("Button00");
		}
	}

	/// <summary>
	/// Keeps the tired overlay, grey label and Button03 sprite, and replaces the countdown text
	/// with the attack-team notice only.
	/// </summary>
	public void OffTiredAndAttackTeam(long HeroDBKey)
	{
		if (Obj_Tired != null)
		{
			Obj_Tired.SetActive(value: true);
		}
		if (Label_Prefix != null)
		{
			Label_Prefix.gameObject.SetActive(value: false);
		}
		if (Label_Set != null)
		{
			Label_Set.color = Color.gray;
		}
		ChangeBtn("Button03");
		if (Label_RemainTiredTime != null)
		{
			Label_RemainTiredTime.text = AttackTeamNoticeStr;
		}
	}

	/// <summary>
	/// A team member shows the team marker instead of the tired overlay, and the Set button is
	/// disabled.
	/// </summary>
	public void OnTeam()
	{
		IsAttackTeam = true;
		if (Obj_Tired != null)
		{
			Obj_Tired.SetActive(value: false);
		}
		if (Obj_Team != null)
		{
			Obj_Team.SetActive(value: true);
		}
		if (Label_Prefix != null)
		{
			Label_Prefix.gameObject.SetActive(value: false);
		}
		if (Label_Set != null)
		{
			Label_Set.color = Color.gray;
		}
		if (Btn_Set != null)
		{
			Btn_Set.isEnabled = false;
		}
	}

	public void OffTeam()
	{
		IsAttackTeam = false;
		if (Obj_Team != null)
		{
			Obj_Team.SetActive(value: false);
		}
		if (Label_Prefix != null)
		{
			Label_Prefix.gameObject.SetActive(value: true);
		}
		if (Label_Set != null)
		{
			Label_Set.color = Color.white;
		}
		if (Btn_Set != null)
		{
			Btn_Set.isEnabled = true;
		}
	}

	/// <summary>
	/// Nothing changes when the controller is missing, the key is -1, or no tired time is left.
	/// Only a positive remainder starts the countdown.
	/// </summary>
	public void SettingTiredTime(long HeroDBKey)
	{
		if (HeroTiredController.Instance == null)
		{
			return;
		}
		if (HeroDBKey != -1)
		{
			int heroRemainTiredTime = HeroTiredController.Instance.GetHeroRemainTiredTime(HeroDBKey);
			if (heroRemainTiredTime > 0)
			{
				_startTime = Time.realtimeSinceStartup;
				TiredRemainTime = heroRemainTiredTime;
				if (Label_RemainTiredTime != null)
				{
					Label_RemainTiredTime.text = RestoreHeroStr + TownMaster.Instance.SecondToViewTime(TiredRemainTime);
				}
				OnTired();
				IsTiredRecoveryStart = true;
			}
		}
	}

	public void SettingTiredTimeAndAttackTeam(long HeroDBKey)
	{
		if (HeroTiredController.Instance == null)
		{
			return;
		}
		if (HeroDBKey != -1)
		{
			int heroRemainTiredTime = HeroTiredController.Instance.GetHeroRemainTiredTime(HeroDBKey);
			if (heroRemainTiredTime > 0)
			{
				_startTime = Time.realtimeSinceStartup;
				TiredRemainTime = heroRemainTiredTime;
				if (Label_RemainTiredTime != null)
				{
					Label_RemainTiredTime.text = RestoreHeroStr + TownMaster.Instance.SecondToViewTime(TiredRemainTime);
				}
				// This variant also disables the Set button, and nothing in this class enables it
				// again when its countdown ends.
				if (Btn_Set != null)
				{
					Btn_Set.isEnabled = false;
				}
				OnTired();
				IsTiredAndAttackTeam = true;
			}
		}
	}

	/// <summary>
	/// The same sprite is used for the normal, hover and pressed states, so the button does not
	/// change look when touched. Does nothing if Btn_Setting or its UIImageButton is missing.
	/// </summary>
	public void ChangeBtn(string SpriteName)
	{
		if (!(Btn_Setting != null))
		{
			return;
		}
		UIImageButton component = Btn_Setting.GetComponent<UIImageButton>();
		if (component != null)
		{
			component.normalSprite = SpriteName;
			component.hoverSprite = SpriteName;
			component.pressedSprite = SpriteName;
			Spr_SettingBtnImg.spriteName = SpriteName;
		}
	}

	public void SettingData(AltarViewController kView, HeroInfo kHeroInfo)
	{
		HeroInfo = kHeroInfo;
		// If the hero has no resource entry, only HeroInfo is assigned and the rest of the row
		// keeps its old contents.
		if (TableManager.GetHeroResource(kHeroInfo.m_nUnitIndex) != null)
		{
			ParentViewController = kView;
			iSetHeroDBKey = (int)kHeroInfo.m_nUnitDBKey;
			Label_Level.text = kHeroInfo.m_byLevel.ToString();
			// Example: transcendence 3 shows "+3"; 0 leaves the label blank.
			if (kHeroInfo.m_byTranscendenceLevel > 0)
			{
				Label_Refinement.text = "+" + kHeroInfo.m_byTranscendenceLevel;
			}
			else
			{
				Label_Refinement.text = string.Empty;
			}
			TBL.WD_Hero.HeroBase.Values heroBase = TableManager.GetHeroBase(kHeroInfo.m_nUnitIndex);
			if (heroBase != null)
			{
				Label_Grade.text = TownMaster.Instance.ChangeGradeToStarNoBlank(heroBase.Class, heroBase.MaxClass);
				iHeroGrade = heroBase.Class;
			}
			TownMaster.Instance.SetSpriteImage(ref Spr_HeroImg, TableManager.GetHeroResource(kHeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(kHeroInfo.m_nUnitIndex).AtlasName);
			Label_Prefix.text = TableManager.GetHeroTypeName(kHeroInfo.m_nUnitIndex);
			Label_Name.text = TableManager.GetHeroName(kHeroInfo.m_nUnitIndex);
			szHeroName = Label_Name.text;
			TBL.WD_Hero.HeroSkill.Values heroSkill = TableManager.GetHeroSkill(kHeroInfo.m_nUnitIndex);
			// The skill icon appears only when a skill row exists with a positive DefenceSkill_1.
			// Its tooltip and its help and select messages go to TownMainView.
			if (heroSkill != null && heroSkill.DefenceSkill_1 > 0)
			{
				Spr_SkillImg.gameObject.SetActive(value: true);
				TownMaster.Instance.SetSpriteImage(ref Spr_SkillImg, TableManager.GetSkillBase(heroSkill.DefenceSkill_1).SpriteName, TableManager.GetSkillBase(heroSkill.DefenceSkill_1).AtlasName);
				View_SkillData.SettingSkillIndex(heroSkill.DefenceSkill_1);
				Msg_SkillHelpBtn.EventReceiver = TownMaster.Instance.TownMainView.gameObject;
				Msg_SelectSkillBtn.target = TownMaster.Instance.TownMainView.gameObject;
			}
			else
			{
				Spr_SkillImg.gameObject.SetActive(value: false);
			}
			if (Btn_Setting != null)
			{
				// For a hero already placed, the collider is turned off so the button cannot be
				// pressed again, and the label shows ETC string 350001524. Otherwise the collider
				// is on, the label shows 350001523, and the sprite is Button00.
				if (UserDataManager.Instance.IsPlacedHeroInAltar(kHeroInfo.m_nUnitDBKey))
				{
					Btn_Setting.collider.enabled = false;
					Label_BtnText.text = TableManager.GetETCString(350001524);
					ChangeBtn("Button03");
				}
				else
				{
					Btn_Setting.collider.enabled = true;
					Label_BtnText.text = TableManager.GetETCString(350001523);
					ChangeBtn("Button00");
				}
			}
			// Team state is applied after the button, so OnTeam's disabling of Btn_Set is the last
			// word for team members.
			if (UserDataManager.Instance.IsTeamMember(kHeroInfo.m_nUnitDBKey))
			{
				OnTeam();
			}
			else
			{
				OffTeam();
			}
		}
	}

	public void RecheckPlaced()
	{
		// When Btn_Setting is unassigned, nothing is rechecked, including the team marker.
		if (Btn_Setting != null)
		{
			if (UserDataManager.Instance.IsPlacedHeroInAltar(iSetHeroDBKey))
			{
				Btn_Setting.collider.enabled = false;
				Label_BtnText.text = TableManager.GetETCString(350001524);
				ChangeBtn("Button03");
			}
			else
			{
				Btn_Setting.collider.enabled = true;
				Label_BtnText.text = TableManager.GetETCString(350001523);
				ChangeBtn("Button00");
			}
			if (UserDataManager.Instance.IsTeamMember(iSetHeroDBKey))
			{
				OnTeam();
			}
			else
			{
				OffTeam();
			}
		}
	}

	private void OnClickPlacement(GameObject kObject)
	{
		// Forwards the key stored by SettingData to the parent view, whatever object was clicked.
		ParentViewController.DoSetAltar(iSetHeroDBKey);
	}

	public void SelectAltarHero()
	{
		// Navigation to the hero lobby is blocked while either tutorial flag is active.
		if (!GlobalData.Instance.IsTutorialPlaying && !NetBattleData.Instance.IsTutorial())
		{
			if (HeroInfo != null && TownMaster.Instance != null)
			{
				TownMaster.Instance.ChangeToLobbyView();
				TownMaster.Instance.HeroLobby._HeroManageViewController.SelectHero(HeroInfo);
			}
		}
	}
}
