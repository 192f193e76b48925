/*
 * Runs the battle HUD panel that shows how much gold, mana stone and soul the enemy still has to
 * plunder, the destroy bonus for the player's city hall level, and plunder pickup effects.
 * OnEnable2 or Start2 resets the widgets and loads three threshold/value tiers from the balance
 * table. ShowPlundableResources picks the source of the starting totals by battle mode and stores
 * them in the mPlundable fields. UpdateData then subtracts the amounts read from Ctrl_PvPGain to
 * show what remains. Two toggle buttons collapse or expand the left and right sections through
 * tweens, and bShowLeft/bShowRight are shared with the tween-finished callbacks and
 * HideDestroyBonus.
 */
using UnityEngine;

public class NewBattleUI_Plunder : MonoBehaviour 
{
	public PvPGainResourceController	Ctrl_PvPGain;
	public GameObject					Obj_ShowLeft;
	public GameObject					Obj_Plunderable;
	public GameObject					Obj_ShowRight;

	public GameObject					Prefab_PlunderItemEffect;
	public GameObject					Inst_PlunderItem;
	public UISprite						Sprite_PlundableGold;
	public UISprite						Sprite_PlundableManastone;
	public UISprite						Sprite_PlundableSoul;
	public UILabel						Label_PlundableGold;
	public UILabel						Label_PlundableManastone;
	public UILabel						Label_PlundableSoul;
	public UILabel						Label_PlunderItemMessage;
	public UILabel						Label_PlunderTitle;
	public UILabel						Label_PlunderableRate;
	public UISprite						Sprite_DestroyBonusGold;
	public UISprite						Sprite_DestroyBonusManastone;
	public UISprite						Sprite_DestroyBonusSoul;
	public UILabel						Label_DestroyBonusGold;
	public UILabel						Label_DestroyBonusManastone;
	public UILabel						Label_DestroyBonusSoul;
	public UILabel						Label_DestroyBonusTitle;

	public string						Color_PlunderRate1 = "[FF0000]";
	public string						Color_PlunderRate2 = "[FFFFFF]";
	public string						Color_PlunderRate3 = "[F6BF28]";

	/// <summary>
	/// Starting totals for the battle. UpdateData subtracts gained amounts from these, so
	/// ShowPlundableResources must have filled them first; otherwise the remaining amounts show as
	/// zero.
	/// </summary>
	int									mPlundableGold = 0;
	int									mPlundableMana = 0;
	int									mPlundableSoul = 0;

	/// <summary>
	/// Three tiers for GetPlundableRateByDestroyRate, each a threshold (compared as a 0..1
	/// fraction) and the value returned when it is met. They stay zero until OnEnable2 or Start2
	/// loads them, and with all zeros any non-negative rate returns mPlunderRewardValue_1, which is
	/// 0.
	/// </summary>
	float								mPlunderRewardRate_1 = 0.0f;
	float								mPlunderRewardValue_1 = 0.0f;
	float								mPlunderRewardRate_2 = 0.0f;
	float								mPlunderRewardValue_2 = 0.0f;
	float								mPlunderRewardRate_3 = 0.0f;
	float								mPlunderRewardValue_3 = 0.0f;

	public UITweener[]					Tween_ShowInfos;
	public UISprite						Spr_ShowLeft;
	public UISprite						Spr_ShowRight;
	public UISprite						Spr_LeftGold;
	public UISprite						Spr_RightGold;
	public GameObject					Obj_InfoBG;
	public GameObject					Obj_OnOffBtn;
	/// <summary>
	/// True means the section is expanded. Only the click handlers flip these; LeftTweenFinished,
	/// RightTweenFinished and HideDestroyBonus read them.
	/// </summary>
	bool								bShowLeft = true;
	bool								bShowRight = true;

	public static NewBattleUI_Plunder Instance
	{
		get
		{
			// Resolved through NewBattleMaster on each access rather than cached, so
			// NewBattleMaster.Instance must be set or this throws a NullReferenceException.
			return NewBattleMaster.Instance.Inst_Plunder;
		}
	}

	public void Awake2()
	{
	}

	//--------------------------------------------------------------------------------
	public void OnEnable2()
	{
		// Merged town-battle scene outside the battle tutorial: Start2 returns early in this case,
		// so this is the only setup path, and it zeroes totals and labels on every enable.
		if( GlobalData.Instance.IsUseMergeTownBattleScene &&
			!GlobalData.Instance.IsBattleTutorial )
		{
			mPlundableGold = 0;
			mPlundableMana = 0;
			mPlundableSoul = 0;
			Label_PlundableGold.text = "0";
			
			Label_PlunderTitle.gameObject.SetActive(false);
			Label_PlundableManastone.text = "0";
			Label_PlundableSoul.text = "0";
			Label_DestroyBonusGold.text = "+0";
			Label_DestroyBonusManastone.text = "+0";
			Label_DestroyBonusSoul.text = "+0";
			
			// The gain panel starts hidden; LeftTweenFinished is what shows it again.
			Ctrl_PvPGain.gameObject.SetActive(false);
			Obj_ShowLeft.SetActive(false);
			Ctrl_PvPGain.Clear();

			// Replay and network PvP show the plunder block and the right section; every other
			// mode hides both.
			if( NetBattleData.Instance.IsReplayMode || NetBattleData.Instance.IsNetPvPType() )
			{
				ShowPlundableResources(true);
				Obj_ShowRight.SetActive(true);
			}
			else
			{
				ShowPlundableResources(false);
				Obj_ShowRight.SetActive(false);
			}
			
			mPlunderRewardRate_1 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER1).Value;
			mPlunderRewardValue_1 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER1_VALUE).Value;
			mPlunderRewardRate_2 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER2).Value;
			mPlunderRewardValue_2 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER2_VALUE).Value;
			mPlunderRewardRate_3 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER3).Value;
			mPlunderRewardValue_3 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER3_VALUE).Value;
		
			// These run after ShowPlundableResources above, so they replace whatever bonus text it
			// wrote with the unformatted table value for the player's city hall level.
			Label_DestroyBonusGold.text = "+" + TableManager.GetBalancePvPAttackCalcTable( UserDataManager.Instance.GetMyCityhallLevel(false) ).Gold;
			Label_DestroyBonusManastone.text = "+" + TableManager.GetBalancePvPAttackCalcTable( UserDataManager.Instance.GetMyCityhallLevel(false) ).Manastone;
			Label_DestroyBonusSoul.text = "+" + TableManager.GetBalancePvPAttackCalcTable( UserDataManager.Instance.GetMyCityhallLevel(false) ).Soul;
		}
	}

	//--------------------------------------------------------------------------------
	public void Start2()
	{
		// Mirrors OnEnable2 for scenes outside the merged case. It does not reset mPlundable
		// fields or the labels.
		if( GlobalData.Instance.IsUseMergeTownBattleScene &&
			!GlobalData.Instance.IsBattleTutorial )
			return;

		if( NetBattleData.Instance.IsReplayMode || NetBattleData.Instance.IsNetPvPType() )
		{
			ShowPlundableResources(true);
			Obj_ShowRight.SetActive(true);
		}
		else
		{
			ShowPlundableResources(false);
			Obj_ShowRight.SetActive(false);
		}

		Ctrl_PvPGain.gameObject.SetActive(false);
		Obj_ShowLeft.SetActive(false);
		mPlunderRewardRate_1 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER1).Value;
		mPlunderRewardValue_1 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER1_VALUE).Value;
		mPlunderRewardRate_2 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER2).Value;
		mPlunderRewardValue_2 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER2_VALUE).Value;
		mPlunderRewardRate_3 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER3).Value;
		mPlunderRewardValue_3 = TableManager.GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_PVP_PLUNDER3_VALUE).Value;
	}

	/// <summary>
	/// Visibility follows bShow, but the mode-specific filling below runs whether bShow is true or
	/// false.
	/// </summary>
	public void ShowPlundableResources(bool bShow)
	{	
		Sprite_PlundableGold.gameObject.SetActive(bShow);
		Sprite_PlundableManastone.gameObject.SetActive(bShow);
		Sprite_PlundableSoul.gameObject.SetActive(bShow);
		Label_PlundableGold.gameObject.SetActive(bShow);
		Label_PlundableManastone.gameObject.SetActive(bShow);
		Label_PlundableSoul.gameObject.SetActive(bShow);
		Label_PlunderTitle.gameObject.SetActive(bShow);
		
		Sprite_DestroyBonusGold.gameObject.SetActive(bShow);
		Sprite_DestroyBonusManastone.gameObject.SetActive(bShow);
		Sprite_DestroyBonusSoul.gameObject.SetActive(bShow);
		Label_DestroyBonusGold.gameObject.SetActive(bShow);
		Label_DestroyBonusManastone.gameObject.SetActive(bShow);
		Label_DestroyBonusSoul.gameObject.SetActive(bShow);
		Label_DestroyBonusTitle.gameObject.SetActive(bShow);
		Label_PlunderableRate.gameObject.SetActive(bShow);
		// The rate label is forced hidden outside network PvP, even when bShow is true.
		if( !NetBattleData.Instance.IsNetPvPType() )
		{
			Label_PlunderableRate.gameObject.SetActive(false);
		}

		if( NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsTutorialAttack() )
		{
			// Single test and attack tutorial show zeros everywhere; the mPlundable fields are
			// left as they were.
			Label_PlundableGold.text = "0";
			Label_PlundableManastone.text = "0";
			Label_PlundableSoul.text = "0";
			Label_PlunderableRate.text = string.Empty;

			Label_DestroyBonusGold.text = "+0";
			Label_DestroyBonusManastone.text = "+0";
			Label_DestroyBonusSoul.text = "+0";

			// 영혼석 숨기기
			if( TableManager.GetPlunderInfoFromEnemyCityHallLevel(1).Storage_Soul < 0 )
			{
				// Uses enabled rather than SetActive, so the soul widgets' own switch is separate
				// from the gameObject visibility set by bShow. The else branch turns them back on,
				// so an earlier hide does not carry over.
				Sprite_PlundableSoul.enabled = false;
				Label_PlundableSoul.enabled = false;
				Ctrl_PvPGain.Obj_SoulEffect.SetActive(false);
				Ctrl_PvPGain.Label_SoulAmount.enabled = false;
			}
			else
			{
				Sprite_PlundableSoul.enabled = true;
				Label_PlundableSoul.enabled = true;
				Ctrl_PvPGain.Obj_SoulEffect.SetActive(true);
				Ctrl_PvPGain.Label_SoulAmount.enabled = true;
			}
		}
		else if( NetBattleData.Instance.IsTutorialDefence() )
		{
			// Defence tutorial: start from the tutorial city hall amounts, then add every battle
			// building's amounts. These labels are not set here, so UpdateData must run before the
			// panel shows these totals.
			mPlundableGold = MainTutorial.Instance.TutorialResource.Gold_Cityhall;
			mPlundableMana = MainTutorial.Instance.TutorialResource.Mana_Cityhall;
			mPlundableSoul = MainTutorial.Instance.TutorialResource.Soul_Cityhall;
			
			// Gold mines, crystal mines and statues get their amount from the tutorial resource,
			// and every building of any type then adds its three values. Example: city hall gold
			// 500 and two gold mines at 200 each gives 900 gold, plus any gold other buildings
			// already hold.
			for( int i = 0; i < NetBattleData.Instance.BattleBuildingList.Count; ++i )
			{
				BattleBuildingInfo iBattleBuildingInfo = NetBattleData.Instance.BattleBuildingList[ i ];

				TBL.WD_Building.BuildingBase.Values BuildingData = TableManager.GetBuildingBaseByTableIndex( iBattleBuildingInfo.m_nBuildingIdx );

				if( BuildingData.BuildingType.CompareTo( "BT_GOLDMINE" ) == 0 )
				{
					iBattleBuildingInfo.m_nPlunderableGold = MainTutorial.Instance.TutorialResource.Gold_ResourceBD;
				}
				else if( BuildingData.BuildingType.CompareTo( "BT_CRYSTALMINE" ) == 0 )
				{
					iBattleBuildingInfo.m_nPlunderableManaStone = MainTutorial.Instance.TutorialResource.Mana_ResourceBD;
				}
				else if( BuildingData.BuildingType.CompareTo( "BT_STATUEOFEARTHGODDESS" ) == 0 )
				{
					iBattleBuildingInfo.m_nPlunderableSoul = MainTutorial.Instance.TutorialResource.Soul_ResourceBD;
				}
				
				mPlundableGold += iBattleBuildingInfo.m_nPlunderableGold;
				mPlundableMana += iBattleBuildingInfo.m_nPlunderableManaStone;
				mPlundableSoul += iBattleBuildingInfo.m_nPlunderableSoul;
			}

			// 약탈 확률
			Label_PlunderableRate.text = string.Empty;
			
			// 영혼석 숨기기
			if( TableManager.GetPlunderInfoFromEnemyCityHallLevel(1).Storage_Soul < 0 )
			{
				Sprite_PlundableSoul.enabled = false;
				Label_PlundableSoul.enabled = false;
				Ctrl_PvPGain.Obj_SoulEffect.SetActive(false);
				Ctrl_PvPGain.Label_SoulAmount.enabled = false;
			}
			else
			{
				Sprite_PlundableSoul.enabled = true;
				Label_PlundableSoul.enabled = true;
				Ctrl_PvPGain.Obj_SoulEffect.SetActive(true);
				Ctrl_PvPGain.Label_SoulAmount.enabled = true;
			}
		}
		else
		{
			// Other modes read the PvP totals from UserDataManager, show them formatted and keep
			// them as the baseline for UpdateData.
			int PlunderableGold = UserDataManager.Instance.PvPPlunderableGold;
			int PlunderableMana = UserDataManager.Instance.PvPPlunderableManaStone;
			int PlunderableSoul = UserDataManager.Instance.PvPPlunderableSoul;
			
			Label_PlundableGold.text = GameCore.Utility.ConvertToMoneyString(PlunderableGold, false);
			Label_PlundableManastone.text = GameCore.Utility.ConvertToMoneyString(PlunderableMana, false);
			Label_PlundableSoul.text = GameCore.Utility.ConvertToMoneyString(PlunderableSoul, false);
			
			mPlundableGold = PlunderableGold;
			mPlundableMana = PlunderableMana;
			mPlundableSoul = PlunderableSoul;
			
			Label_DestroyBonusGold.text = "+" + GameCore.Utility.ConvertToMoneyString( TableManager.GetBalancePvPAttackCalcTable(UserDataManager.Instance.GetMyCityhallLevel(false)).Gold, false );
			Label_DestroyBonusManastone.text = "+" + GameCore.Utility.ConvertToMoneyString( TableManager.GetBalancePvPAttackCalcTable(UserDataManager.Instance.GetMyCityhallLevel(false)).Manastone, false );
			Label_DestroyBonusSoul.text = "+" + GameCore.Utility.ConvertToMoneyString( TableManager.GetBalancePvPAttackCalcTable(UserDataManager.Instance.GetMyCityhallLevel(false)).Soul, false );
			
			// Only network PvP uses the defender's city hall level to decide soul visibility;
			// other modes here leave the soul widgets as they were.
			if( NetBattleData.Instance.IsNetPvPType() )
			{
				// 영혼석 숨기기
				if( TableManager.GetPlunderInfoFromEnemyCityHallLevel(NetBattleData.Instance.m_DefenderCityHallLevel).Storage_Soul < 0 )
				{
					Sprite_PlundableSoul.enabled = false;
					Label_PlundableSoul.enabled = false;
					Ctrl_PvPGain.Obj_SoulEffect.SetActive(false);
					Ctrl_PvPGain.Label_SoulAmount.enabled = false;
				}
				else
				{
					Sprite_PlundableSoul.enabled = true;
					Label_PlundableSoul.enabled = true;
					Ctrl_PvPGain.Obj_SoulEffect.SetActive(true);
					Ctrl_PvPGain.Label_SoulAmount.enabled = true;
				}
			}
		}
	}

	//--------------------------------------------------------------------------------
	public void OnChangeDestroyRate( float fRate )
	{
		// fRate is not used; this only clears the rate label.
		Label_PlunderableRate.text = string.Empty;
	}

	//--------------------------------------------------------------------------------
	public void UpdateData()
	{
		// Remaining equals the baseline minus the amount gained so far, clamped at zero. Example:
		// baseline 1000 gold with 1200 gained shows 0, not -200.
		int PlunderableGold = mPlundableGold - Ctrl_PvPGain.GainGold.get();
		if( PlunderableGold <= 0 )
			PlunderableGold = 0;

		int PlunderableMana = mPlundableMana - Ctrl_PvPGain.GainCrystal.get();
		if( PlunderableMana <= 0 )
			PlunderableMana = 0;

		int PlunderableSoul = mPlundableSoul - Ctrl_PvPGain.GainSoul.get();
		if( PlunderableSoul <= 0 )
			PlunderableSoul = 0;

		Label_PlundableGold.text = GameCore.Utility.ConvertToMoneyString(PlunderableGold, false);
		Label_PlundableManastone.text = GameCore.Utility.ConvertToMoneyString(PlunderableMana, false);
		Label_PlundableSoul.text      = GameCore.Utility.ConvertToMoneyString(PlunderableSoul, false);
	}

	//--------------------------------------------------------------------------------
	public void OnPlunderItem( Vector3 kPos )
	{
		// The pickup indicator appears only for the attacker and only if assigned. Resetting the
		// TweenAlpha before Play restarts the fade on each call.
		if( Inst_PlunderItem != null &&
			NetBattleData.Instance.IsAttacker )
		{
			Inst_PlunderItem.SetActive( true );

			TweenAlpha kTween = Inst_PlunderItem.GetComponent<TweenAlpha>();
			if( kTween != null )
			{
				kTween.Reset();
				kTween.Play(true);
			}
		}

		if( Prefab_PlunderItemEffect != null )
		{
			// A new effect instance is placed at the world position kPos. Nothing here parents or
			// destroys it.
			GameObject Inst_PlunderItemEffect       = Instantiate( Prefab_PlunderItemEffect ) as GameObject;
			Inst_PlunderItemEffect.transform.position = kPos;
		}
	}

	//--------------------------------------------------------------------------------
	public void ShowPlunderableRate()
	{
		// Tooltip text comes from the ETC string table and is shown at the current touch position,
		// anchored at the top.
		string strToolTip = TableManager.GetETCString( 350002171, eRegionCode.NONE );

		BattleTooltipController.ShowTooltip( strToolTip, GameCore.TouchDispatcher.GetTouchPosition(), BattleTooltipController.Anchor.Top, 0f );
	}

	//--------------------------------------------------------------------------------
	public void HidePlunderableRate()
	{
		BattleTooltipController.HideTooltip();
	}

	//--------------------------------------------------------------------------------
	public float GetPlundableRateByDestroyRate( float fRate )
	{
		// fRate is a percentage and is scaled to a fraction. Tiers are tested from 1 down, and the
		// first threshold at or below the fraction wins. Example: thresholds 0.7 and 0.4 with
		// fRate 50 give 0.5, which fails tier 1 and passes tier 2, returning
		// mPlunderRewardValue_2. With fRate 30, both fail and mPlunderRewardValue_3 is returned.
		if( mPlunderRewardRate_1 <= fRate*0.01f )
		{
			return mPlunderRewardValue_1;
		}
		else if( mPlunderRewardRate_2 <= fRate*0.01f )
		{
			return mPlunderRewardValue_2;
		}

		return mPlunderRewardValue_3;
	}

	//--------------------------------------------------------------------------------
	public void ClickOnOffButtonLeft()
	{	
		// Collapsing hides the gain panel at once and plays tweens 0 and 1 forward. Expanding
		// plays them in reverse and leaves the panel hidden until LeftTweenFinished runs.
		// Tween_ShowInfos needs at least four entries: 0–1 for the left section and 2–3 for the
		// right.
		if( bShowLeft == true )
		{
			Ctrl_PvPGain.gameObject.SetActive(false);
			Spr_LeftGold.enabled = true;
			Tween_ShowInfos[0].Play(true);
			Tween_ShowInfos[1].Play(true);
			Spr_ShowLeft.spriteName = "Button27";
			bShowLeft = false;
		}
		else
		{
			Spr_LeftGold.enabled = false;
			Tween_ShowInfos[0].Play(false);
			Tween_ShowInfos[1].Play(false);
			Spr_ShowLeft.spriteName = "Button28";
			bShowLeft = true;
		}
	}

	//--------------------------------------------------------------------------------
	public void ClickOnOffButtonRight()
	{
		if( bShowRight == true )
		{
			// Same scheme for the right section, using Obj_Plunderable and tweens 2 and 3.
			Obj_Plunderable.SetActive(false);
			Spr_RightGold.enabled = true;
			Tween_ShowInfos[2].Play(true);
			Tween_ShowInfos[3].Play(true);
			Spr_ShowRight.spriteName = "Button27";
			bShowRight = false;
		}
		else
		{
			Spr_RightGold.enabled = false;
			Tween_ShowInfos[2].Play(false);
			Tween_ShowInfos[3].Play(false);
			Spr_ShowRight.spriteName = "Button28";
			bShowRight = true;
		}
	}

	//--------------------------------------------------------------------------------
	public void LeftTweenFinished()
	{
		// Called when the left tween finishes in either direction. The panel reappears only after
		// an expand, so finishing a collapse leaves it hidden.
		if( bShowLeft == true )
		{
			Ctrl_PvPGain.gameObject.SetActive(true);
		}
	}

	//--------------------------------------------------------------------------------
	public void RightTweenFinished()
	{
		// Right-side counterpart of LeftTweenFinished, restoring Obj_Plunderable only when
		// expanded.
		if( bShowRight == true )
		{
			Obj_Plunderable.gameObject.SetActive(true);
		}
	}

	//--------------------------------------------------------------------------------
	public void HideDestroyBonus()
	{
		// Hides every destroy-bonus widget and then resizes the info background and moves the
		// toggle button to fit the smaller content.
		Sprite_DestroyBonusGold.gameObject.SetActive(false);
		Sprite_DestroyBonusManastone.gameObject.SetActive(false);
		Sprite_DestroyBonusSoul.gameObject.SetActive(false);
		Label_DestroyBonusGold.gameObject.SetActive(false);
		Label_DestroyBonusManastone.gameObject.SetActive(false);
		Label_DestroyBonusSoul.gameObject.SetActive(false);
		Label_DestroyBonusTitle.gameObject.SetActive(false);

		// Expanded: background 160x110, button at y -263. Collapsed: background 100x50, button at
		// y -203. In both branches the tweens' from values are set to the expanded layout.
		if( bShowRight == true )
		{
			Obj_InfoBG.transform.localScale = new Vector3(160, 110, 1);
			Obj_InfoBG.GetComponent<TweenScale>().from = new Vector3(160, 110, 1);
			
			Obj_OnOffBtn.transform.localPosition= new Vector3(-50, -263, 0);
			Obj_OnOffBtn.GetComponent<TweenPosition>().from = new Vector3(-50, -263, 0);
		}
		else
		{
			Obj_InfoBG.transform.localScale = new Vector3(100, 50, 1);
			Obj_InfoBG.GetComponent<TweenScale>().from = new Vector3(160, 110, 1);
			
			Obj_OnOffBtn.transform.localPosition= new Vector3(-50, -203, 0);
			Obj_OnOffBtn.GetComponent<TweenPosition>().from = new Vector3(-50, -263, 0);
		}
	}
}
