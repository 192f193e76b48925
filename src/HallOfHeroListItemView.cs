/*
 * A list entry that shows one hero and switches overlay objects (team, altar, commander,
 * selection, lock, not-use) on and off. SettingTiredTime starts the rest display. It records the
 * remaining rest seconds and a start timestamp, loads the stamina row for the hero's class, paints
 * the gauge and sets IsTiredRecoveryStart. While that flag is set, LateUpdate calls
 * CheckHeroTiredTime every frame to recompute the countdown and stamina. When the countdown
 * reaches zero or below, that method clears the flag.
 */
using UnityEngine;
using TBL;

public class HallOfHeroListItemView : MonoBehaviour
{

	/// <summary>
	/// CheckHeroTiredTime reads this field when it recomputes stamina every frame.
	/// </summary>
	public WD_Struct.HeroInfo HeroInfo = new WD_Struct.HeroInfo();

	
	public bool IsTeamMember = false;				//팀멤버인지.
	public bool IsAltarHero = false;				//제단용인지(이것 때문에 칸을 제한을 둔다.)
	public bool IsSelect = false;					//미리보기용

	public UILabel Label_TypeName = null;			//직업이름
	public UILabel Label_Name = null;				//영웅이름
	public UILabel Label_LV = null;					//Lv.1
	public UILabel Label_Class = null;				//근거리,중거리

	public UILabel Label_Grade = null;				//C

	public UISprite Spr_HeroImg = null;				//Face Sprite
	public UISprite Spr_TypeImg = null;
	public UIButtonMessage Msg_SelectHero = null;	//영웅선택


	public GameObject Obj_Team = null;
	public UILabel Label_TeamNumber = null;			//1,2,3

	public GameObject Obj_Altar = null;
	public UILabel Label_AltarNumber = null;
	public UISprite Spr_AltarBG = null;

	public GameObject Obj_CommanderIcon = null;

	public GameObject Obj_Select = null;            //미리보기용 선택
	public GameObject Obj_NotUse = null;            //기본 임무전

	public GameObject Obj_Tired = null;				// 피로중.
	public UILabel Label_RemainTiredTime = null;	// 회복 남은 시간
	public UIButtonMessage Msg_SelectTiredHero = null;	//영웅선택

	public bool IsTiredRecoveryStart = false; //회복 시작 여부

	public GameObject Obj_Exist = null;
	public GameObject Obj_NotExist = null;

	public GameObject Obj_Lock = null;

	public UISlider Slider_TiredHero = null;		// Stamina.
	public UISprite Spr_SliderBar = null;			// Slider.
	public UILabel Label_TiredHero = null;			// 스태미나 수치.

	/// <summary>
	/// Seconds of rest left at the moment _startTime was taken; the live countdown is this value
	/// minus the seconds elapsed since then.
	/// </summary>
	private int TiredRemainTime = 0;				
	/// <summary>
	/// Taken from Time.realtimeSinceStartup, so the countdown ignores Time.timeScale.
	/// </summary>
	public float _startTime = 0;

	/// <summary>
	/// Holds a default row until SettingTiredTime loads the hero's class row; MaxcCount scales the
	/// gauge and MinStamina picks the low-stamina sprite.
	/// </summary>
	private TBL.WD_Stamina.Stamina.Values BaseHeroStamina = new TBL.WD_Stamina.Stamina.Values();

	public UILabel Label_LeaderHeroBuff = null;
	public GameObject Obj_CurrentLeaderHero = null;

	/// <summary>
	/// Polls only while a recovery is running, so idle entries do no per-frame work.
	/// </summary>
	void LateUpdate()
	{
		if( IsTiredRecoveryStart )
		{
			CheckHeroTiredTime();
		}
	}

	public void OnTired()
	{
		if( Obj_Tired != null )
			Obj_Tired.SetActive( true );
	}

	public void OffTired()
	{

	}

	public void CheckHeroTiredTime()
	{
		//흐르는 시간은 체크함.
		int FlowTime = (int)( Mathf.Ceil( Time.realtimeSinceStartup - _startTime ) );

		// Elapsed time is rounded up, so a started second already counts. For example, 600 stored
		// seconds and 12.3 s elapsed give ceil 13 and 587 remaining.
		int RemainTime = TiredRemainTime - FlowTime;

		if(  Label_RemainTiredTime != null )
			Label_RemainTiredTime.text = TownMaster.Instance.SecondToViewTime( RemainTime );

		int NowStamina = HeroTiredController.Instance.GetHeroNowStamina( HeroInfo , BaseHeroStamina );

		if( Slider_TiredHero != null )
			Slider_TiredHero.sliderValue = (float)NowStamina / (float)BaseHeroStamina.MaxcCount;

		if( Label_TiredHero != null )
			Label_TiredHero.text = NowStamina.ToString() + "/[52D100]" + BaseHeroStamina.MaxcCount.ToString() + "[-]";


		//현재 스테미나가 최하기준 이하라면 마춰줌.
		if (NowStamina <= BaseHeroStamina.MinStamina)
		{
			SetLackStaminaBar();
		}
		else
		{
			SetNormalStaminaBar();
		}

		// Uses <= because a slow frame can step past zero. The gauge is then forced full and
		// polling stops.
		if (RemainTime <= 0 )
		{

			OffTired();

			if( Slider_TiredHero != null )
				Slider_TiredHero.sliderValue = 1.0f;
			IsTiredRecoveryStart = false;
		}
	}

	//힐링 몇시간 남았는지 셋팅.
	public void SettingTiredTime( WD_Struct.HeroInfo HeroInfo , GameObject Obj_MsgTarget )
	{
		if(HeroTiredController.Instance == null)
		{
			return;
		}
		// A key of -1 is skipped before any lookup.
		if (HeroInfo.m_nUnitDBKey == -1) return;
		int HeroRemainTiredTime = HeroTiredController.Instance.GetHeroRemainTiredTime( HeroInfo.m_nUnitDBKey );

		// When the hero has no rest time left, nothing on the entry changes and the recovery flag
		// keeps its previous value.
		if( HeroRemainTiredTime > 0 )
		{
			if(Msg_SelectTiredHero != null && Obj_MsgTarget != null)
			Msg_SelectTiredHero.target = Obj_MsgTarget;
		
			//피로한 시간 기록.
			_startTime = Time.realtimeSinceStartup;
			// Timestamp and remaining seconds are stored together, because CheckHeroTiredTime
			// measures elapsed time from this exact moment.
			TiredRemainTime = HeroRemainTiredTime;

			if( Label_RemainTiredTime != null )
				Label_RemainTiredTime.text = TownMaster.Instance.SecondToViewTime( TiredRemainTime ); //Ex => 1시간 30분 남음.

			//이 영웅의 스태미나 정보를 얻음.
			BaseHeroStamina = TableManager.GetStaminaInfo(TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).Class);

			//현재 영웅이 가지고 있는 스태미나(시간에 따라 다름.)
			int NowStamina = HeroTiredController.Instance.GetHeroNowStamina( HeroInfo , BaseHeroStamina );

			//현재 스테미나가 최하기준 이하라면 마춰줌.
			if (NowStamina <= BaseHeroStamina.MinStamina)
			{
				SetLackStaminaBar();
			}
			else
			{
				SetNormalStaminaBar();
			}

			if( Slider_TiredHero != null )
				Slider_TiredHero.sliderValue = (float)NowStamina / (float)BaseHeroStamina.MaxcCount;

			if( Label_TiredHero != null )
				Label_TiredHero.text = NowStamina.ToString() + "/[52D100]" + BaseHeroStamina.MaxcCount.ToString() + "[-]";

			// Set only after BaseHeroStamina is loaded, so the first LateUpdate check already uses
			// the right class row.
			IsTiredRecoveryStart = true; //회복 시작.
		}
	}

	public void OnNotUse()
	{
		if( Obj_NotUse != null )
			Obj_NotUse.SetActive( true );
	}

	public void OffNotUse()
	{
		if( Obj_NotUse != null )
			Obj_NotUse.SetActive( false );
	}

	public void OnSelect()
	{
		IsSelect = true;
		if( Obj_Select != null )
			Obj_Select.SetActive( true );
	}

	public void OffSelect()
	{
		IsSelect = false;
		if( Obj_Select != null )
			Obj_Select.SetActive( false );
	}

	public void SetCommander()
	{
		if(Obj_CommanderIcon != null)
			Obj_CommanderIcon.SetActive(true);
	}
	public void SetNotCommander()
	{
		if( Obj_CommanderIcon != null)
			Obj_CommanderIcon.SetActive( false );
	}

	public void SetNotTeam()
	{
		if( Obj_Team != null )
		{
			Obj_Team.SetActive( false );
			IsTeamMember = false;
		}
	}

	public void SetTeam( long UnitDBKey )
	{
		if( Obj_Team != null )
		{
			Obj_Team.SetActive( true );
			// Assumes Label_TeamNumber is assigned whenever Obj_Team is; only Obj_Team is
			// null-checked.
			Label_TeamNumber.text = UserDataManager.Instance.FindHeroTeam( UnitDBKey ).ToString();
			IsTeamMember = true;
		}
	}

	public void SetNotAltar()
	{
		if( Obj_Altar != null )
		{
			Obj_Altar.SetActive( false );
			IsAltarHero = false;
		}
	}

	public void SetAltar( long UnitDBKey )
	{
		if( Obj_Altar != null )
		{
			Obj_Altar.SetActive( true );
			int AltarNumber = UserDataManager.Instance.GetAltarNumberByHeroDBKey( UnitDBKey );
			// As in SetTeam, only Obj_Altar is null-checked before the label is written.
			Label_AltarNumber.text = AltarNumber.ToString();
			IsAltarHero = true;
		}
	}

	public void OnLock()
	{
		if( Obj_Lock != null )
			Obj_Lock.SetActive( true );
	}

	public void OffLock()
	{
		if( Obj_Lock != null )
			Obj_Lock.SetActive( false );
	}

	public void SetNormalStaminaBar()
	{
		if (Spr_SliderBar != null)
		{
			Spr_SliderBar.spriteName = "StaminaGuage00";
		}
	}
	public void SetLackStaminaBar()
	{
		if( Spr_SliderBar != null )
		{
			Spr_SliderBar.spriteName = "StaminaGuage01";
		}
	}

	public void SetCommanderUserMenu()
	{
		if (Obj_CommanderIcon != null)
			Obj_CommanderIcon.SetActive(true);

		if (Obj_CurrentLeaderHero != null)
			Obj_CurrentLeaderHero.SetActive(true);
	}
	public void SetNotCommanderUserMenu()
	{
		if (Obj_CommanderIcon != null)
			Obj_CommanderIcon.SetActive(false);

		if (Obj_CurrentLeaderHero != null)
			Obj_CurrentLeaderHero.SetActive(false);
	}

	/// <summary>
	/// Builds up to three coloured lines (hit points, attack, defence), each shown only when its
	/// bonus is positive. A line break goes before attack if hit points were written, and before
	/// defence if either earlier line was. For example, HP 0, ATK 5, DEF 3 gives an attack line, a
	/// break, then a defence line.
	/// </summary>
	public void SetLeaderHeroBuffUserMenu(int HeroIndex)
	{
		if (Label_LeaderHeroBuff != null)
		{
			//리더버프 HeroCombination에서 가져옴.
			WD_HeroCombination.HeroTypeClass.Values TempHeroTypeClass = TableManager.GetHeroTypeClass(TableManager.GetHeroBase(HeroIndex).TypeClass, TableManager.GetHeroBase(HeroIndex).Class);

			// Cleared first because every bonus is appended with +=; otherwise text from the
			// previous hero would remain.
			Label_LeaderHeroBuff.text = string.Empty;

			if (TempHeroTypeClass.Add_HitPoint > 0)
			{
				Label_LeaderHeroBuff.text += "[28AA32]" + TableManager.GetETCString(350000001, eRegionCode.NONE) + " +" + TempHeroTypeClass.Add_HitPoint.ToString() + "[-]";
			}

			if (TempHeroTypeClass.Add_AtkPoint > 0)
			{
				if (TempHeroTypeClass.Add_HitPoint > 0 )
				{
					Label_LeaderHeroBuff.text += "\n";
				}
				Label_LeaderHeroBuff.text += "[FA281E]" + TableManager.GetETCString(350000006, eRegionCode.NONE) + " +" + TempHeroTypeClass.Add_AtkPoint.ToString() + "[-]";
			}

			if (TempHeroTypeClass.Add_DefPoint > 0)
			{
				if (TempHeroTypeClass.Add_HitPoint > 0)
				{
					Label_LeaderHeroBuff.text += "\n";
				}
				else if (TempHeroTypeClass.Add_AtkPoint > 0)
				{
					Label_LeaderHeroBuff.text += "\n";
				}

				Label_LeaderHeroBuff.text += "[1496FA]" + TableManager.GetETCString(350000007, eRegionCode.NONE) + " +" + TempHeroTypeClass.Add_DefPoint.ToString() + "[-]";
			}
		}
	}
}
