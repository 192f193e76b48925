/*
 * Backs one battle unit button that shows a unit's count, level and stamina and enforces a
 * placement cooldown. Start copies Index and Count into the NFreeSV wrappers RealIndex and
 * RealCount, which the other methods read instead, and takes the cooldown length from the battle
 * settings. Update drains the remaining cooldown and fills the lock sprite in proportion, and
 * DoProcessCooltime restarts it. SettingStamina stores the stamina table entry that
 * SettingTiredTime and CheckHeroTiredTime divide by, so it has to run first. SettingTiredTime can
 * start a real-time recovery countdown that LateUpdate advances until it ends in
 * SettingStaminaFull.
 */
using UnityEngine;
using System;

/// <summary>
/// 신규 or 리뉴얼 유닛으로 자동 배치하는 버튼.
/// </summary>
public class BattleSoldierButtonController : MonoBehaviour
{
	// UI 위치 index
	[HideInInspector]
	public int Sequence;

	// 유닛 index
	// 실제 인덱스랑 달라질 수 있다. (유닛이 없거나 휴식중일 경우)
	public int Index;

	// 실제 유닛갯수와 달라질수 있다.
	public int Count;

	public int Space;
	public int Level;
	[HideInInspector]
	public int DBKey;
	public string UnitImageName;
	public UISprite UnitImageSprite;
	public UISprite BtnImageSprite;
	public UISprite Sprite_Lock;
	public UILabel UnitCountLabel;
	public UILabel Label_Arranged;
	public UnityEngine.GameObject SelectEffect;
    public UISprite SpriteLevel;
    public UILabel Label_Level;

	public UILabel Label_Grade;
	public UILabel Label_Transcendence;
	public UILabel Label_Class;

	public UISprite UnSelectSprite;
	public GameObject EffectButtonAdd;
	public GameObject EffectButtonParent;

	//전투시 휴식 표시
	public GameObject Obj_Tired;
	public UILabel Label_RemainTiredTime;
	public UISlider Slider_Stamina;
	public UISprite Spr_SliderBar;
	public UILabel Label_NeedStamina;
	public UISlider Slider_BattleAfter;

	/// <summary>
	/// The values the other methods read; Start seeds them from Index and Count.
	/// </summary>
	public NFreeSV.NFreeSVInt RealIndex = new NFreeSV.NFreeSVInt();
	public NFreeSV.NFreeSVInt RealCount = new NFreeSV.NFreeSVInt();
	private TBL.WD_Stamina.Stamina.Values BaseHeroStamina = new TBL.WD_Stamina.Stamina.Values();
	int NeedStamina;
	public bool IsTiredRecoveryStart = false;
	/// <summary>
	/// Remaining recovery seconds as of _startTime.
	/// </summary>
	int TiredRemainTime;

	private WD_Struct.HeroInfo BaseHeroInfo = new WD_Struct.HeroInfo();
	public float _startTime = 0.0f;

	// 유매에서 리뉴얼 다 했으면 true & 신규 유닛들 만들때 마다 false
	[NonSerialized]
	[HideInInspector]
	public bool IsMade = false;

	/// <summary>
	/// Total and remaining placement cooldown in seconds; Start sets the total.
	/// </summary>
	public NFreeSV.NFreeSVFloat mTotalCooltime = new NFreeSV.NFreeSVFloat();
	public NFreeSV.NFreeSVFloat mRemainCooltime = new NFreeSV.NFreeSVFloat();

	public UISprite Spr_natHave;
	public bool bRuntimeSoldierLock = true;

	void Start()
	{
		if (EffectButtonAdd == null && EffectButtonParent != null)
		{
		        // With no highlight assigned, one is cloned from the shared selected-sprite
		        // template and scaled to 90 by 90 under the parent.
		        EffectButtonAdd = Instantiate(NewBattleUI_InBattle.Instance.SelectedSprite) as GameObject;
				EffectButtonAdd.transform.parent = EffectButtonParent.transform;
				EffectButtonAdd.transform.localPosition = new Vector3(1, 0, -2);
				EffectButtonAdd.transform.localScale = new Vector3(90, 90, 1);
				EffectButtonAdd.GetComponent<UISprite>().spriteName = "HeroBox01";
				EffectButtonAdd.SetActive(true);
		}

		mTotalCooltime.set(NewBattleUI_BattleSetting.Instance.SettingData.BattleUnitPlaceInterval);
		RealIndex.set(Index);
		RealCount.set(Count);
		IsMade = false;
		// Starts with no cooldown, so the first placement is allowed and the lock fill is empty.
		mRemainCooltime.set(0);

		if (Sprite_Lock != null)
		{
			Sprite_Lock.fillAmount = 0;
		}
	}

	/// <summary>
	/// UnSelectSprite and SelectEffect always show opposite states.
	/// </summary>
	public void Select(bool IsSelect)
	{
		// UnSelectSprite에 대한 on/off만 가능토록 한다.
		if (UnSelectSprite != null)
		{
			UnSelectSprite.gameObject.SetActive(!IsSelect);
		}

		if ( SelectEffect != null )
		{
			SelectEffect.gameObject.SetActive(IsSelect);
		}

	}

	/// <summary>
	/// Selectability is stored as UnSelectSprite's active state; without that sprite the button
	/// always counts as selectable.
	/// </summary>
	public bool IsSelectable()
	{
		if (UnSelectSprite != null)
		{
			return !UnSelectSprite.gameObject.activeSelf;
		}

		return true;
	}

	public bool IsSelectableSoldier()
	{
		// A zero or negative count makes the button unselectable whatever the sprite state.
		if (RealCount.get() <= 0)
			return false;
		
		if (UnSelectSprite != null)
		{
			return !UnSelectSprite.gameObject.activeSelf;
		}

		return true;
	}

	public void ReleaseUnSelectSprite()
	{
		if (UnSelectSprite != null)
		{
			UnSelectSprite.gameObject.SetActive(false);
		}
	}

	public void UpdateCount()
	{
		// Shown as, for example, "*3".
		UnitCountLabel.text = "*" + RealCount.get().ToString();
	}

	public void SetEnable(bool bFlag)
	{
		// Turning off the collider stops clicks; when disabling, the checkbox is also cleared so
		// the button is not left checked.
		collider.enabled = bFlag;

		if (!bFlag)
			GetComponent<UICheckbox2>().Set(false);

		if (UnitImageSprite != null)
		{
			UnitImageSprite.gameObject.SetActive(bFlag);
		}
		if (BtnImageSprite != null)
		{
			BtnImageSprite.gameObject.SetActive(bFlag);
		}
		if (UnitCountLabel != null)
		{
			UnitCountLabel.gameObject.SetActive(bFlag);
		}
		
		if (SpriteLevel != null)
		{
			SpriteLevel.gameObject.SetActive(bFlag);
		}

		if (Label_Level != null)
		{
			Label_Level.gameObject.SetActive(bFlag);
		}

		if (Label_Transcendence != null)
		{
			Label_Transcendence.gameObject.SetActive(bFlag);
		}

		if (Label_Grade != null)
		{
			Label_Grade.gameObject.SetActive(bFlag);
		}

		if (EffectButtonAdd != null)
		{
			EffectButtonAdd.SetActive(bFlag);
		}
	}

	public void OnTired()
	{
		if(Obj_Tired != null)
			Obj_Tired.SetActive(true);
	}

	public void OffTired()
	{
		if (Obj_Tired != null)
			Obj_Tired.SetActive(false);
		// Ending the tired state also marks the button selectable.
		Select(true);
	}

	public void DoProcessCooltime()
	{
		mRemainCooltime.set(mTotalCooltime.get());
	}

	public bool IsCooltime()
	{
		return mRemainCooltime.get() > 0 ? true : false;
	}

	public void UpdateCooltime()
	{
		if (Sprite_Lock == null)
			return;
		
		if (mRemainCooltime.get() < 0)
		{
			return;
		}

		// Example: total 2 s with 1.5 s remaining and a 0.5 s frame leaves 1.0, and the lock fill
		// becomes 0.5; the value clamps at 0 and the fill stays empty.
		float fTemp = mRemainCooltime.get();

		fTemp -= Time.deltaTime;
		if (fTemp < 0)
		{
			fTemp = 0;
		}

		mRemainCooltime.set(fTemp);

		float percent = mRemainCooltime.get() / mTotalCooltime.get();

		Sprite_Lock.fillAmount = percent;
	}

	void Update()
	{
		UpdateCooltime();
	}

	void LateUpdate()
	{
		if (IsTiredRecoveryStart == true)
		{
			CheckHeroTiredTime();
		}
	}

	public void CheckHeroTiredTime()
	{
		// Elapsed time is rounded up: with 60 s remaining and 0.2 s elapsed, 59 is shown at once.
		int iRemainTime = TiredRemainTime - (int)Mathf.Ceil(Time.realtimeSinceStartup - _startTime);
		int iNowStamina = HeroTiredController.Instance.GetHeroNowStamina(BaseHeroInfo, BaseHeroStamina);

		if (Label_RemainTiredTime != null && NewBattleMaster.Instance != null)
		{
			Label_RemainTiredTime.text = NewBattleMaster.Instance.SecondToViewTime(iRemainTime);
		}
		
		if (Slider_Stamina != null)
		{
			Slider_Stamina.sliderValue = (float)iNowStamina / BaseHeroStamina.MaxcCount;
		}

		// Falling short of the needed stamina only recolours the bar and label; reaching it also
		// re-enables the button's message and checkbox.
		if (iNowStamina < NeedStamina)
		{
			Spr_SliderBar.spriteName = "StaminaGuage01";
			Label_NeedStamina.color = Color.red;
		}
		else
		{
			Spr_SliderBar.spriteName = "StaminaGuage02";
			Label_NeedStamina.color = Color.white;
			GetComponent<UIButtonMessage>().enabled = true;
			GetComponent<UICheckbox>().enabled = true;
		}

		// When the countdown ends, the inputs are enabled, the full-stamina display is applied,
		// and LateUpdate stops calling this.
		if (iRemainTime <= 0)
		{
			GetComponent<UIButtonMessage>().enabled = true;
			GetComponent<UICheckbox>().enabled = true;
			SettingStaminaFull(NeedStamina);
			IsTiredRecoveryStart = false;
		}

		if (Slider_BattleAfter != null)
		{
			if (iNowStamina - NeedStamina > 0)
			{
				// Stamina left after a battle: with max 100, current 70 and a need of 30, the bar
				// reads 0.4.
				Slider_BattleAfter.sliderValue = (float)(iNowStamina - NeedStamina) / BaseHeroStamina.MaxcCount;
			}
			else
			{
				Slider_BattleAfter.sliderValue = 0;
			}
		}
	}

	/// <summary>
	/// Displays stamina as full: the main bar goes to 1 and the after-battle bar to (max - need) /
	/// max, so 100 and 30 give 0.7; the tired overlay is hidden.
	/// </summary>
	public void SettingStaminaFull(int _NeedStamina)
	{
		if(GlobalData.Instance.IsTutorialPlaying == true)
		{
			Label_NeedStamina.text = TableManager.GetETCString(350003024);//무료
		}
		else
		{
			Label_NeedStamina.text = "-" + _NeedStamina.ToString();
		}
		if (Slider_Stamina != null)
		{
			Slider_Stamina.sliderValue = 1;
		}
		if (Slider_BattleAfter != null)
		{
			if (BaseHeroStamina.MaxcCount - _NeedStamina > 0)
			{
				Slider_BattleAfter.sliderValue = (float)(BaseHeroStamina.MaxcCount - _NeedStamina) / BaseHeroStamina.MaxcCount;
			}
			else
			{
				Slider_BattleAfter.sliderValue = 0;
			}
		}
		Spr_SliderBar.spriteName = "StaminaGuage02";
		Label_NeedStamina.color = Color.white;
		if (Obj_Tired != null)
		{
			Obj_Tired.SetActive(false);
		}
	}

	public void SettingStamina(WD_Struct.HeroInfo HeroInfo, int _NeedStamina)
	{
		if(GlobalData.Instance.IsTutorialPlaying == true)
		{
			Label_NeedStamina.text = TableManager.GetETCString(350003024);//무료
			// During the tutorial the cost is treated as 0.
			_NeedStamina = 0;
		}
		else
		{
			Label_NeedStamina.text = "-" + _NeedStamina.ToString();
		}
		NeedStamina = _NeedStamina;
		BaseHeroStamina = TableManager.GetStaminaInfo(TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).Class); // 스테미너 최대값이 직업별로 틀려서 수정!
		BaseHeroInfo = HeroInfo;
	}
	public void SettingTiredTime(WD_Struct.HeroInfo HeroInfo, int iRemainTime, int _NeedStamina)
	{
		if (HeroTiredController.Instance == null)
			return;
		
		// A DB key of -1 leaves the button unchanged.
		if (HeroInfo.m_nUnitDBKey != -1L)
		{
			int iNowStamina = HeroTiredController.Instance.GetHeroNowStamina(HeroInfo, BaseHeroStamina);
			if (Slider_Stamina != null)
			{
				Slider_Stamina.sliderValue = (float)iNowStamina / BaseHeroStamina.MaxcCount;
			}


			if (iNowStamina < _NeedStamina)
			{
				Spr_SliderBar.spriteName = "StaminaGuage01";
				Label_NeedStamina.color = Color.red;
				OnTired();
				Select(false);
			}
			else
			{
				Spr_SliderBar.spriteName = "StaminaGuage02";
				Label_NeedStamina.color = Color.white;
				if (Obj_Tired != null)
				{
					Obj_Tired.SetActive(false);
				}
			}

			// A positive remaining time starts the recovery countdown; otherwise the full-stamina
			// display is applied at once.
			if (iRemainTime > 0)
			{
				IsTiredRecoveryStart = true;
				_startTime = Time.realtimeSinceStartup;
				TiredRemainTime = iRemainTime;
				if (Label_RemainTiredTime != null && NewBattleMaster.Instance != null)
				{
					Label_RemainTiredTime.text = NewBattleMaster.Instance.SecondToViewTime(TiredRemainTime);
				}
			}
			else
			{
				SettingStaminaFull(_NeedStamina);
			}

			if (Slider_BattleAfter != null)
			{
				if (iNowStamina - NeedStamina > 0)
				{
					Slider_BattleAfter.sliderValue = (float)(iNowStamina - NeedStamina) / BaseHeroStamina.MaxcCount;
				}
				else
				{
					Slider_BattleAfter.sliderValue = 0;
				}
			}
		}
	}

	/// <summary>
	/// The lock sprite follows bLock only in net PvP and is cleared in other modes; an empty count
	/// then forces it on, so in PvP an unlocked button with count 0 still shows as locked.
	/// </summary>
	public void RuntimeSoldierSettingLock(bool bLock)
	{
		bRuntimeSoldierLock = bLock;

		if (NetBattleData.Instance != null && NetBattleData.Instance.IsNetPvPType())
		{
			// 유닛 잠겨있는 스프라이트
			if (UnSelectSprite != null)
			{
				UnSelectSprite.gameObject.SetActive(bRuntimeSoldierLock);
			}
		}
		else
		{
			if (UnSelectSprite != null)
			{
				UnSelectSprite.gameObject.SetActive(false);
			}
		}

		if (RealCount.get() <= 0 && UnSelectSprite != null) // 유닛 꺼져있는 스프라이트
		{
			UnSelectSprite.gameObject.SetActive(true);
		}
	}

}
