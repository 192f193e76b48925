/*
 * Serves as the shared base for in-game view controllers: it writes the player's currencies,
 * storage limits, population, level and experience into UI labels and sliders, both on this view
 * and on an optional base menu view. The values come from the UserDataManager and TownMaster
 * singletons. Subclasses hand over their camera through GetUICamera and override the empty UI
 * hooks, while SetCameraActive switches that camera's Camera and UICamera components.
 * CheckUpdatePvPDepositResource swaps the max-resource and deposit panels every three seconds,
 * keeping its timer and flags across calls. The DataSetting methods animate each count from the
 * number its label currently shows, so those labels must already hold integer text.
 */
using UnityEngine;
using TBL;

////////////////////////////////////////////////////////////////////////////////////////////////////
// 게임 내의 뷰의 베이스가 되는 클래스.

public class GameViewController : MonoBehaviour
{
	////  유저가  사용 하는 재화
	public UILabel		UserName;				// 사용자 이름.
	public UILabel		UserLevel;				// 사용자 레벨.
	public UILabel		UserExp;				// 사용자 경험치.
	public UISprite		Spr_UserLeaderHero;		// 사용자 대표 영웅 이미지.
	public UISlider		UserLevelSlider;		// 사용자 우물 양.
	public UILabel		UserGold;				// 사용자 골드.
	public UILabel		UserCrystal;			// 사용자 마나석.
	public UILabel		UserSoul;				// 사용자 소울.
	public UILabel		UserZen;				// 사용자 캐쉬.
	
	public UILabel		UserMaxGold;			// 사용자 최대 골드.
	public UILabel		UserMaxCrystal;			// 사용자 최대 마나석.
	public UILabel		UserMaxSoul;			// 사용자 최대 소울.
	
	public UILabel		UserDepositGold;		// 사용자 공성의 만병통치약 골드.
	public UILabel		UserDepositCrystal;		// 사용자 공성의 만병통치약 마나석.
	public UILabel		UserDepositSoul;		// 사용자 공성의 만병통치약 소울.
	public UISprite 	Spr_UserDepositSoul;	// 사용자 공성의 만병통치약 소울 아이콘.
	
	/// <summary>
	/// Swapped with Obj_DepositResource by CheckUpdatePvPDepositResource; each switch there
	/// activates one of the two and deactivates the other.
	/// </summary>
	public GameObject	Obj_MaxResource;		// 보유량 표시 오브젝트.
	public GameObject	Obj_DepositResource;	// 공성의 만병통치약 표시 오브젝트.
	
	public UISlider		Slider_UserGold;		// 사용하는 골드 슬라이더
	public UISlider		Slider_UserManaStone;	// 사용하는 마나석 슬라이더
	public UISlider		Slider_UserSoul;		// 사용하는 소울 슬라이더

	////  인구수
	public UILabel		UserNowPopulation;		// 사용자 인구수.
	public UILabel		UserMaxPopulation;		// 사용자 최대 인구수.
	
	//현재 건물의 이름
	public UILabel		Building_Name;
	public bool IsViewing;
	
	//베이스 메뉴 보여지기용 
	public GameViewMenuBaseView _GameViewMenuBaseView;
	
	// 현재 보유량을 보여주어야 하는지?
	private bool IsShowMaxResource;
	// 처음에 한 번 공만을 보여줬는지
	private bool DidFirstShowDeposit = false;
	// 처음에 한 번 디펜스 배틀 인포를 보였는지.
	private bool DidFirstShowDefenceBattle = false;
	// 보여지기 까지 남은 시간.
	private float ChangeShowResourceTime;
	// 현재 리소스를 표시하고 있는 상태.		
	private bool DidChangeToOriginal = true;
	
	// 프레스트 입력을 막기위해 카메라 끄는것 추가
	private Camera		mUIMenuCamera;
	/// <summary>
	/// Cached, together with mUIMenuCamera, on the first SetCameraActive call that finds them;
	/// later calls reuse the cached components even if GetUICamera returns another object.
	/// </summary>
	private UICamera	mUIMenuUICamera;
	
	
	////////////////////
	// public 함수		//
	////////////////////
	
	public virtual void UIOff()
	{
		// The base behaviour hides the skill tooltip when the view is turned off; an override that
		// does not call base.UIOff leaves the tooltip as it is.
		NewSkillTooltipController.HideTooltip();
	}
	
	public virtual void UIOn()
	{
		
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////
	// 해당 뷰의 카메라 오브젝트를 가져온다
	//@param :
	//@return GameObject 카메라 오브젝트. 없으면 null 리턴.
	protected virtual GameObject GetUICamera()
	{
		// Returning null makes SetCameraActive return at once; subclasses override this to supply
		// their camera object.
		return null;
	}
	
	// 게임 뷰 초기화.
	public virtual void InitGameView()
	{
		
	}
	
	// 프레스트 입력을 막기위해 카메라를 끄는 함수
	public void SetCameraActive(bool bActive)
	{
		// Both the Camera and the UICamera component are switched, so a disabled view neither
		// renders nor handles UI input through this camera.
		GameObject uiCameraObj = GetUICamera();
		
		if(uiCameraObj == null)
			return;
		
		// 튜토리얼 중에는 비활성화 금지
		if(bActive == false)
		{
			// Only a disable request is dropped while the talk box plays; enabling always goes
			// through.
			if(TalkBoxManager.Instance.IsPlaying == true)
			{
				return;
			}
		}
		
		// 체크해서 캐쉬 먼저 하고.
		if(uiCameraObj != null)
		{
			// GetComponent runs only while the cached reference is null, so each lookup happens
			// once per instance.
			if(mUIMenuCamera == null)
				mUIMenuCamera = uiCameraObj.GetComponent<Camera>();
			
			if(mUIMenuUICamera == null)
				mUIMenuUICamera = uiCameraObj.GetComponent<UICamera>();
		}
		
		// The enabled comparison skips writing a state the component already has; passing true
		// twice leaves it unchanged.
		if(mUIMenuCamera != null && mUIMenuCamera.enabled != bActive)
		{
			mUIMenuCamera.enabled = bActive;
		}
		
		if(mUIMenuUICamera != null && mUIMenuUICamera.enabled != bActive)
		{
			mUIMenuUICamera.enabled = bActive;
		}
	}
	
	/// <summary>
	/// Shows the base menu with its description blink on. When IsBackButtonClear is true and a
	/// BackButtonManager exists, it also registers the close button's UIButtonMessage target with
	/// the method name InvokeOpenView.
	/// </summary>
	public void OnBaseMenu( bool IsBackButtonClear = true )
	{
		if(_GameViewMenuBaseView != null)
		{
			if(_GameViewMenuBaseView.Obj_DescBlink != null)
			{
				_GameViewMenuBaseView.Obj_DescBlink.SetActive(true);
			}
			
			_GameViewMenuBaseView.gameObject.SetActive(true);
			
			if(BackButtonManager.Instance != null && IsBackButtonClear == true)			
				BackButtonManager.Instance.AddBackMessage(
					_GameViewMenuBaseView.CloseButton.GetComponent<UIButtonMessage>().target,
					"InvokeOpenView",
					_GameViewMenuBaseView.CloseButton
				);
			
		}
	}
	
	/// <summary>
	/// Same as OnBaseMenu, but the description blink is turned off and the back message is always
	/// registered, so BackButtonManager.Instance must exist.
	/// </summary>
	public void OnBaseMenu_NotDesc()
	{
		if(_GameViewMenuBaseView != null)
		{
			if(_GameViewMenuBaseView.Obj_DescBlink != null)
			{
				_GameViewMenuBaseView.Obj_DescBlink.SetActive(false);
			}
			
			_GameViewMenuBaseView.gameObject.SetActive(true);
			
			BackButtonManager.Instance.AddBackMessage(
				_GameViewMenuBaseView.CloseButton.GetComponent<UIButtonMessage>().target,
				"InvokeOpenView",
				_GameViewMenuBaseView.CloseButton
			);
			
		}
	}
	
	/// <summary>
	/// Hides the base menu and turns its description blink back on for the next opening. The
	/// back-button list is cleared only when IsBackButtonClear is true and the town view is in
	/// neither UserMenu nor Setting mode. That test reads TownMaster.Instance.TownMainView, so it
	/// must exist.
	/// </summary>
	public void OffBaseMenu( bool IsBackButtonClear = true )
	{
		if(_GameViewMenuBaseView != null)
		{
			_GameViewMenuBaseView.gameObject.SetActive(false);
			
			if(_GameViewMenuBaseView.Obj_DescBlink != null)
			{
				_GameViewMenuBaseView.Obj_DescBlink.SetActive(true);
			
			}
			
			if(IsBackButtonClear == true)
			{
				// 화살표 누른 경우는 일단 빼줌..
				if(TownMaster.Instance.TownMainView.NowViewType != TownMainViewController.ViewType.UserMenu &&
					TownMaster.Instance.TownMainView.NowViewType != TownMainViewController.ViewType.Setting)
				{
					BackButtonManager.Instance.CleanArrayList();
				}
			}

		}
	}
	
	// UI 리스트 갱신.
	public virtual void UpdateViewList()
	{
	}
	
	// 만병통치약 표시를 체크하는 함수.
	protected void CheckUpdatePvPDepositResource()
	{
		// Both panels must be assigned; otherwise nothing is switched and the timer does not run.
		if(Obj_MaxResource == null || Obj_DepositResource == null)
			return;
		
		
		// When Existed equals OK or the player is the attacker, the normal max panel is restored
		// once, tracked by DidChangeToOriginal. The method then returns before the timer, so no
		// alternation happens in this state.
		if(UserDataManager.Instance.Existed == (int)UserDataManager.eExisted.OK || NetBattleData.Instance.IsAttacker == true)
		{
			if(DidChangeToOriginal == false)
			{
				Obj_MaxResource.gameObject.SetActive(true);
				Obj_DepositResource.gameObject.SetActive(false);
				UpdateResource();
				DidChangeToOriginal = true;
			}
			return;
		}
		
		// For every build type except BuildType.Thailand, the deposit soul label and icon are
		// hidden on each call, leaving the gold and mana stone deposit labels.
		if(GlobalData.Instance.mBuildType != BuildType.Thailand)
		{
			Spr_UserDepositSoul.gameObject.SetActive(false);
			UserDepositSoul.gameObject.SetActive(false);
		}
		
		// Runs only when Existed equals NO and the player is not the attacker. If Existed holds
		// any other value, this block is skipped but the countdown below still runs.
		if(UserDataManager.Instance.Existed == (int)UserDataManager.eExisted.NO && NetBattleData.Instance.IsAttacker == false)
		{
			// On the first such call the deposit panel appears at once and the timer starts at 3
			// seconds. IsShowMaxResource being true means the next toggle switches to the max
			// panel.
			if(DidFirstShowDeposit == false)
			{
				Obj_MaxResource.gameObject.SetActive(false);
				Obj_DepositResource.gameObject.SetActive(true);
				IsShowMaxResource = true;
				UpdateResource();
				ChangeShowResourceTime = 3.0f;
				DidChangeToOriginal = false;
				
				DidFirstShowDeposit = true;
			}
			
			// Done once per instance: if the defence board is waiting for arrangement, TownMaster
			// is told about that state. The flag is set even when no board exists, so the check is
			// not retried.
			if(DidFirstShowDefenceBattle == false)
			{
				if(DefenceBattleBoard.Instance != null)
				{
					if(DefenceBattleBoard.Instance.mBattleState == eBattleState.eState_WaitArrange)
					{
						TownMaster.Instance.OnDefenceBattleStateChange(eBattleState.eState_WaitArrange);
					}
				}
				
				DidFirstShowDefenceBattle = true;
			}
			
		}
		
		// The countdown drops by Time.deltaTime on each call, so it measures seconds only when
		// called once per frame. For example, at 60 frames per second about 180 calls pass before
		// the panels swap.
		ChangeShowResourceTime -= Time.deltaTime;
		if(ChangeShowResourceTime < 0)
		{
			// Toggles the two panels and resets the timer to 3 seconds, so each panel stays up
			// about 3 seconds. DidChangeToOriginal turns false when the deposits are shown and is
			// not set back to true here; only the branch at the top sets it again.
			if(IsShowMaxResource)
			{
				Obj_MaxResource.gameObject.SetActive(true);
				Obj_DepositResource.gameObject.SetActive(false);
				IsShowMaxResource = false;
				UpdateResource();
				ChangeShowResourceTime = 3.0f;
			}
			else
			{
				Obj_MaxResource.gameObject.SetActive(false);
				Obj_DepositResource.gameObject.SetActive(true);
				IsShowMaxResource = true;
				UpdateResource();
				ChangeShowResourceTime = 3.0f;
				DidChangeToOriginal = false;
			}
		}
		
	}
	
	////////////////////
	// private 함수		//
	////////////////////
	
	
	private void UpdateResource()
	{
		//보유한 골드
		if(UserGold != null && TownMaster.Instance != null && UserDataManager.Instance != null )
		{
			// Each label or slider is written only when it, TownMaster.Instance and
			// UserDataManager.Instance all exist. A negative amount is displayed as "0" instead of
			// being formatted.
			if(UserDataManager.Instance.GetGold(false) >= 0)
				UserGold.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetGold(false));
			else
				UserGold.text = "0";
		}
		
		//보유할 수 있는 골드 최대량
		if(UserMaxGold != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			UserMaxGold.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetMaxGold());
		}
		
		//사용량 슬라이드바
		if(Slider_UserGold != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			// The slider is set only when the maximum is above zero; otherwise it keeps its
			// previous value, which avoids a division by zero. For example, 1,500 gold with a
			// 3,000 maximum gives 0.5.
			if(UserDataManager.Instance.GetMaxGold () > 0)
			{
				Slider_UserGold.sliderValue = (float)UserDataManager.Instance.GetGold(false) / (float)UserDataManager.Instance.GetMaxGold ();
			}
		}

		//보유한 마나석
		if(UserCrystal != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			if(UserDataManager.Instance.GetManaStone(false) >= 0)
				UserCrystal.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetManaStone(false));
			else
				UserCrystal.text = "0";
		}
		
		//보유할 수 있는 마나석 최대량
		if(UserMaxCrystal != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			UserMaxCrystal.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetMaxManaStone());
		}
		
		//마나석 사용량 슬라이드 바
		if(Slider_UserManaStone != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			if(UserDataManager.Instance.GetMaxManaStone () > 0)
			{
				Slider_UserManaStone.sliderValue = (float)UserDataManager.Instance.GetManaStone (false) / (float)UserDataManager.Instance.GetMaxManaStone ();
			}
		}
		
		//보유한 신성력
		if(UserSoul != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			if(UserDataManager.Instance.GetSoul(false) >= 0)
				UserSoul.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetSoul(false));
			else
				UserSoul.text = "0";
		}
		
		//보유할 수 있는 신성력 최대량
		if(UserMaxSoul != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			UserMaxSoul.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetMaxSoul());
		}
		
		//신성력 사용량 슬라이드 바
		if(Slider_UserSoul != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			if(UserDataManager.Instance.GetMaxSoul () > 0)
			{
				Slider_UserSoul.sliderValue = (float)UserDataManager.Instance.GetSoul (false) / (float)UserDataManager.Instance.GetMaxSoul ();
			}
		}

		//캐시 표시
		if(UserZen != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			// Cash is formatted as is, without the negative check used for the other three
			// currencies.
			UserZen.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetCash());
		}
		
		// 공성의 만병 통치약 - USD
		if(UserDepositGold != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			// The deposit labels show the PvPUnusable amounts, which CheckUpdatePvPDepositResource
			// alternates with the max labels.
			UserDepositGold.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.PvPUnusableGold);
		}
		
		// 공성의 만병 통치약 - USM
		if(UserDepositCrystal != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			UserDepositCrystal.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.PvPUnusableMana);
		}
		
		// 공성의 만병 통치약 - USS
		if(UserDepositSoul != null && TownMaster.Instance != null && UserDataManager.Instance != null)
		{
			UserDepositSoul.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.PvPUnusableSoul);
		}
		
	}
	
	
	
	//건물 이름 세팅
	public void SetBuildingName()
	{
		// The selected obstacle must not be null here, whereas SetBaseBuildingName returns early
		// in that case. The name is looked up in the building table by TableIndex and the region
		// code; anything that is not a DefaultBuilding gets an empty name.
		if(TownMaster.Instance._BuildController._selectedObstacle.GetComponent<DefaultBuilding>() != null)
		{
			string Building_NameSetting  = TableManager.GetBuildingNameForTableIndex(TownMaster.Instance._BuildController._selectedObstacle.GetComponent<DefaultBuilding>().TableIndex,GlobalData.Instance.mRegionCode);
			Building_Name.text = Building_NameSetting;
		}
		else
		{
			Building_Name.text = string.Empty;
		}
	}
	
	
	/// <summary>
	/// Writes the table name into the base menu's label. When the selection is not a
	/// DefaultBuilding, it clears this view's own Building_Name instead.
	/// </summary>
	public void SetBaseBuildingName()
	{	if(_GameViewMenuBaseView == null || TownMaster.Instance._BuildController._selectedObstacle == null)
			return;
		
		if(TownMaster.Instance._BuildController._selectedObstacle.GetComponent<DefaultBuilding>() != null)
		{
			string Building_NameSetting  = TableManager.GetBuildingNameForTableIndex(TownMaster.Instance._BuildController._selectedObstacle.GetComponent<DefaultBuilding>().TableIndex,GlobalData.Instance.mRegionCode);
			_GameViewMenuBaseView.Building_Name.text = Building_NameSetting;
		}
		else
		{
			if(Building_Name != null)
				Building_Name.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Sets this view's label directly, skipping the table lookup; a missing label is ignored.
	/// </summary>
	public void SetBuildingName(string Name)
	{
		if(Building_Name != null)
			Building_Name.text = Name;
	}
	
	public void SetBaseMenuBuildingName(string Name)
	{
		if(_GameViewMenuBaseView == null)
			return;
		
		_GameViewMenuBaseView.Building_Name.text = Name;
	}
	
	// 유저 데이터 설정.
	public void InitUSerDataSetting()
	{
		// Writes the resource values first, then the population labels, then lets TownMaster
		// recheck the population. No counting animation is used here.
		UpdateResource();
	
	
		if(UserNowPopulation != null)
		{
			UserNowPopulation.text = TownMaster.Instance.GetNowPopulation().ToString();
		}
		
		if(UserMaxPopulation != null)
		{
			UserMaxPopulation.text = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding().ToString();
		}
		
		
		//버튼 비활성화를 위해 호출
		
		TownMaster.Instance.CheckSoldierPopulation();
	}
	
	//베이스 정보 갱신
	public void BaseInitUSerDataSetting()
	{
		// Copies the resource, population and profile values into the base menu view. Unlike
		// UpdateResource, each slider here is reset to 0 when the amount or the maximum is zero or
		// less.
		if(_GameViewMenuBaseView == null )
			return;
		
		if(_GameViewMenuBaseView.UserGold != null)
		{
			_GameViewMenuBaseView.UserGold.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetGold(false));
		}
		
		if(_GameViewMenuBaseView.UserMaxGold != null)
		{
			_GameViewMenuBaseView.UserMaxGold.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetMaxGold());
		}
		
		if(_GameViewMenuBaseView.Slider_UserGold != null)
		{
			if(UserDataManager.Instance.GetGold(false) > 0 && UserDataManager.Instance.GetMaxGold() > 0)
			{
				// For example, 0 gold with a 3,000 maximum resets the slider to 0.0, while 1,200
				// gold with 3,000 gives 0.4.
				_GameViewMenuBaseView.Slider_UserGold.sliderValue = (float)UserDataManager.Instance.GetGold(false) / (float)UserDataManager.Instance.GetMaxGold();
			}
			else
			{
				_GameViewMenuBaseView.Slider_UserGold.sliderValue = 0.0f;
			}
		}
		
		if(_GameViewMenuBaseView.UserManaStone != null)
		{
			_GameViewMenuBaseView.UserManaStone.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetManaStone(false));
		}
		
		if(_GameViewMenuBaseView.UserMaxManaStone != null)
		{
			_GameViewMenuBaseView.UserMaxManaStone.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetMaxManaStone());
		}
		
		if(_GameViewMenuBaseView.Slider_UserManaStone != null)
		{
			if(UserDataManager.Instance.GetManaStone(false) > 0 && UserDataManager.Instance.GetMaxManaStone() > 0)
			{
				_GameViewMenuBaseView.Slider_UserManaStone.sliderValue = (float)UserDataManager.Instance.GetManaStone(false) / (float)UserDataManager.Instance.GetMaxManaStone();
			}
			else
			{
				_GameViewMenuBaseView.Slider_UserManaStone.sliderValue = 0.0f;
			}
		}
		
		if(_GameViewMenuBaseView.UserSoul != null)
		{
			_GameViewMenuBaseView.UserSoul.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetSoul(false));
		}
		
		if(_GameViewMenuBaseView.UserMaxSoul != null)
		{
			_GameViewMenuBaseView.UserMaxSoul.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetMaxSoul());
		}
		
		if(_GameViewMenuBaseView.Slider_UserSoul != null)
		{
			if(UserDataManager.Instance.GetSoul(false) > 0 && UserDataManager.Instance.GetMaxSoul() > 0)
			{
				_GameViewMenuBaseView.Slider_UserSoul.sliderValue = (float)UserDataManager.Instance.GetSoul(false) / (float)UserDataManager.Instance.GetMaxSoul();
			}
			else
			{
				_GameViewMenuBaseView.Slider_UserSoul.sliderValue = 0.0f;
			}
		}
		
		if(_GameViewMenuBaseView.UserCashPoint != null)
		{
			_GameViewMenuBaseView.UserCashPoint.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetCash());
		}
		
		
		
		
		// This view's population labels and the base menu's soldier counts get the same values
		// from TownMaster.
		if(UserNowPopulation != null)
		{
			UserNowPopulation.text = TownMaster.Instance.GetNowPopulation().ToString();
		}
		
		if(_GameViewMenuBaseView.NowSoldierCount != null)
		{
			_GameViewMenuBaseView.NowSoldierCount.text = TownMaster.Instance.GetNowPopulation().ToString();
		}
		
		
		//버튼 비활성화를 위해 호출
		
		TownMaster.Instance.CheckSoldierPopulation();
		
		if(UserMaxPopulation != null)
		{
			UserMaxPopulation.text = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding().ToString();
		}
		
		if(_GameViewMenuBaseView.MaxSoldierCount != null)
		{
			_GameViewMenuBaseView.MaxSoldierCount.text = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding().ToString();
		}
		
		
		if(_GameViewMenuBaseView.UserName != null)
		{
			_GameViewMenuBaseView.UserName.text = UserDataManager.Instance.GetMyNick().ToString();
		}
		
		// The level is narrowed to short before one is added for the next level's table lookup.
		short nowUserLevel = (short)UserDataManager.Instance.GetLevel();
		short nextUserLevel = (short)(nowUserLevel + 1);
		
		_GameViewMenuBaseView.UserLevel.text = nowUserLevel.ToString();
		
		// At level 0 only the level text is set; the experience bar and text keep what they showed
		// before.
		if(nowUserLevel == 0)
		{
			return;
		}
		
		int userExp = UserDataManager.Instance.GetExp();
		
		// A missing table row for the next level is treated as the top level: a full bar and
		// "100%".
		if(TableManager.GetUserLevel(nextUserLevel) == null)
		{
			_GameViewMenuBaseView.UserLevelSlider.sliderValue = 1.0f;
			_GameViewMenuBaseView.UserExp.text = "100%";
		}
		else
		{
			int playerNowLevelLowLevelLimitValue = TableManager.GetUserLevel(nowUserLevel).LowerLimit;
			int playerNextLevelLowLevelLimitValue = TableManager.GetUserLevel(nextUserLevel).LowerLimit;
			
			// Progress is measured within the current level. For example, lower limits of 1,000
			// and 1,500 with 1,250 experience give a span of 500 and progress of 250, so the
			// slider is 0.5 and the text "50%".
			int playerNowLevelNextLevelLimitValue = playerNextLevelLowLevelLimitValue - playerNowLevelLowLevelLimitValue;
			int playerNowLevelPlayerExpValue = userExp - playerNowLevelLowLevelLimitValue;
			
			float playerNowLevelPlayerExpPercent = 0.0f;
			if(playerNowLevelNextLevelLimitValue > 0)
			{
				playerNowLevelPlayerExpPercent = Mathf.Floor((float)playerNowLevelPlayerExpValue / (float)playerNowLevelNextLevelLimitValue * 100.0f);
				// The text is floored and capped at 99 while a next level exists, so 100 appears
				// only at the top level. In the example, 1,500 or more experience shows "99%"
				// while the slider value reaches 1.0 or more.
				if(playerNowLevelPlayerExpPercent >= 100.0f)
				{
					playerNowLevelPlayerExpPercent = 99.0f;
				}
				_GameViewMenuBaseView.UserLevelSlider.sliderValue = (float)playerNowLevelPlayerExpValue / (float)playerNowLevelNextLevelLimitValue;
			}
			else
			{
				// A span of zero or less would divide by zero or give a negative ratio, so the bar
				// and text fall back to 0.
				playerNowLevelPlayerExpPercent = 0.0f;
				_GameViewMenuBaseView.UserLevelSlider.sliderValue = 0.0f;
			}
			
			_GameViewMenuBaseView.UserExp.text = playerNowLevelPlayerExpPercent.ToString () + "%";
		}
		
	}
	
	
	// 골드, 마나석만
	public void UserDataSettingGoldAndManaStone()
	{
		// Refreshes only gold and mana stone with counting animations and plays the scale tween of
		// each one that changed.
		bool IsGoldTween = false;
		bool IsManaStoneTween = false;
		
		//보유한 골드
		if(UserGold != null)
		{
			// The animation starts from the number the label shows with commas removed, so the
			// text must then be an integer or int.Parse throws. The same parsed text is compared
			// with the stored amount to decide whether the currency changed.
			UILabelChanger.ChangeSmoothly(UserGold, int.Parse( UserGold.text.Replace(",", string.Empty) ), UserDataManager.Instance.GetGold(false), 1.0f);
			if(	int.Parse( UserGold.text.Replace(",", string.Empty) ) != UserDataManager.Instance.GetGold(false) )
				IsGoldTween = true;
			
			//사용량 슬라이드바
			if(Slider_UserGold != null)
			{
				if(UserDataManager.Instance.GetGold (false) > 0 && UserDataManager.Instance.GetMaxGold () > 0)
				{
					Slider_UserGold.sliderValue = (float)UserDataManager.Instance.GetGold (false) / (float)UserDataManager.Instance.GetMaxGold ();
				}
				else
				{
					Slider_UserGold.sliderValue = 0.0f;
				}
			}
		}
		
		//보유한 마나석
		if(UserCrystal != null)
		{
			UILabelChanger.ChangeSmoothly(UserCrystal, int.Parse( UserCrystal.text.Replace(",", string.Empty) ), UserDataManager.Instance.GetManaStone(false), 1.0f);
			if(	int.Parse( UserCrystal.text.Replace(",", string.Empty) ) != UserDataManager.Instance.GetManaStone(false) )
				IsManaStoneTween = true;
			
			//마나석 사용량 슬라이드 바
			if(Slider_UserManaStone != null)
			{
				if(UserDataManager.Instance.GetManaStone (false) > 0 && UserDataManager.Instance.GetMaxManaStone() > 0)
				{
					Slider_UserManaStone.sliderValue = (float)UserDataManager.Instance.GetManaStone (false) / (float)UserDataManager.Instance.GetMaxManaStone ();
				}
				else
				{
					Slider_UserManaStone.sliderValue = 0.0f;
				}
			}
		}
		
		if(IsGoldTween ||  IsManaStoneTween)
		{
			////// 재화 획득/소비 연출. TweenScale를 이용, Play의 인자를 "true"로!!!
			TweenScale[] tweenScaleComponents = UserZen.gameObject.transform.parent.parent.GetComponentsInChildren<TweenScale>();
			if(tweenScaleComponents != null)
			{
				for(int i = 0; i < tweenScaleComponents.Length; i++)
				{ 
					//골드
					if( tweenScaleComponents[i].tweenGroup == 1 )
					{
						if(IsGoldTween)
						{
							tweenScaleComponents[i].enabled = true;
							tweenScaleComponents[i].Play(true);
							continue;
						}
					}
					//마나석
					else if( tweenScaleComponents[i].tweenGroup == 2 )
					{
						if(IsManaStoneTween )
						{
							tweenScaleComponents[i].enabled = true;
							tweenScaleComponents[i].Play(true);
							continue;
						}
					}
					
				}
			}
			
		}
		
	}
	
	// 특정 UI만 갱신하기 위해 별도로 뺌
	public void UserDataSetting()
	{
		// Refreshes all four currencies with counting animations, along with the population
		// labels, the maximum labels and the production buildings; no scale tween is played here.
		bool IsGoldTween = false;
		bool IsManaStoneTween = false;
		bool IsSoulTween = false;
		bool IsZenTween = false;
		
		// The store-level row only gates the slider updates below; when the table has no row for
		// m_byStoreLevel, the sliders keep their old values.
		TBL.WD_StoreLevel.StoreLevelInfo.Values userStoreLevel = TableManager.GetStoreLevel( UserDataManager.Instance.GetUserData().m_byStoreLevel );
		
		//보유한 골드
		if(UserGold != null)
		{
			UILabelChanger.ChangeSmoothly(UserGold, int.Parse( UserGold.text.Replace(",", string.Empty) ), UserDataManager.Instance.GetGold(false), 1.0f);
			if(	int.Parse( UserGold.text.Replace(",", string.Empty) ) != UserDataManager.Instance.GetGold(false) )
				IsGoldTween = true;
			
			//사용량 슬라이드바
			if(Slider_UserGold != null && UserDataManager.Instance != null && UserDataManager.Instance.GetUserData() != null && userStoreLevel != null )
			{
				if(UserDataManager.Instance.GetMaxGold () > 0 && UserDataManager.Instance.GetGold (false) > 0)
				{
					Slider_UserGold.sliderValue = (float)UserDataManager.Instance.GetGold (false) / (float)UserDataManager.Instance.GetMaxGold ();
				}
				else
				{
					Slider_UserGold.sliderValue = 0.0f;
				}
			}
		}
		
		//보유한 마나석
		if(UserCrystal != null)
		{
			UILabelChanger.ChangeSmoothly(UserCrystal, int.Parse( UserCrystal.text.Replace(",", string.Empty) ), UserDataManager.Instance.GetManaStone(false), 1.0f);
			if(	int.Parse( UserCrystal.text.Replace(",", string.Empty) ) != UserDataManager.Instance.GetManaStone(false) )
				IsManaStoneTween = true;
			
			//마나석 사용량 슬라이드 바
			if(Slider_UserManaStone != null && UserDataManager.Instance != null && UserDataManager.Instance.GetUserData() != null && userStoreLevel != null)
			{
				if(UserDataManager.Instance.GetMaxManaStone () > 0 && UserDataManager.Instance.GetManaStone (false) > 0 )
				{
					Slider_UserManaStone.sliderValue = (float)UserDataManager.Instance.GetManaStone (false) / (float)UserDataManager.Instance.GetMaxManaStone ();
				}
				else
				{
					Slider_UserManaStone.sliderValue = 0.0f;;
				}
			}
		}
		
		//보유한 신성력
		if(UserSoul != null)
		{
			UILabelChanger.ChangeSmoothly(UserSoul, int.Parse( UserSoul.text.Replace(",", string.Empty) ), UserDataManager.Instance.GetSoul(false), 1.0f);
			if(	int.Parse( UserSoul.text.Replace(",", string.Empty) ) != UserDataManager.Instance.GetSoul(false) )
				IsSoulTween = true;
			
			
			//신성력 사용량 슬라이드 바
			if(Slider_UserSoul != null && UserDataManager.Instance != null && UserDataManager.Instance.GetUserData() != null && userStoreLevel != null)
			{
				if(UserDataManager.Instance.GetMaxSoul () > 0 && UserDataManager.Instance.GetSoul (false) > 0)
				{
					Slider_UserSoul.sliderValue = (float)UserDataManager.Instance.GetSoul (false) / (float)UserDataManager.Instance.GetMaxSoul ();
				}
				else
				{
					Slider_UserSoul.sliderValue = 0.0f;
				}
			}
			
		}
		
		// 캐시 재화 
		if(UserZen != null)
		{
			// Cash has no slider; only its label is animated.
			UILabelChanger.ChangeSmoothly(UserZen, int.Parse( UserZen.text.Replace(",", string.Empty) ), UserDataManager.Instance.GetCash(), 1.0f);
			if(	int.Parse( UserZen.text.Replace(",", string.Empty) ) != UserDataManager.Instance.GetCash() )
				IsZenTween = true;
		}
		
		
		if(UserNowPopulation != null && TownMaster.Instance != null)
		{
			UserNowPopulation.text = TownMaster.Instance.GetNowPopulation().ToString();
		}
		
		if(UserMaxPopulation != null && TownMaster.Instance != null )
		{
			UserMaxPopulation.text = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding().ToString();
		}
		
		
		//버튼 비활성화를 위해 호출
		TownMaster.Instance.CheckSoldierPopulation();		
		
		
		//////// 최대치 상승..
		//보유할 수 있는 골드 최대량
		if(UserMaxGold != null && TownMaster.Instance != null)
		{
			UserMaxGold.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetMaxGold());
		}
		
		//보유할 수 있는 마나석 최대량
		if(UserMaxCrystal != null && TownMaster.Instance != null )
		{
			UserMaxCrystal.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetMaxManaStone());
		}
		
		//보유할 수 있는 신성력 최대량
		if(UserMaxSoul != null && TownMaster.Instance != null)
		{
			UserMaxSoul.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetMaxSoul());
		}
		
		//////////// 재화 생산 상태 갱신
		if( TownMaster.Instance != null )
		{
			// 재화 생산중인 건물들은 실시간으로 보유량이 변경 되므로, 배율만 적용.
			TownMaster.Instance.UpdateProductBuilding();
		}
	}
	
	// 특정 UI만 갱신하기 위해 별도로 뺌 베이스에
	public void BaseUserDataSetting()
	{
		// Requires the base menu view and does nothing without it.
		if(_GameViewMenuBaseView == null)
			return;
		
		bool IsGoldTween = false;
		bool IsManaStoneTween = false;
		bool IsSoulTween = false;
		bool IsZenTween = false;
		//보유한 골드
		if(UserGold != null)
		{
			// Each currency is gated by this view's label, and the change test parses this view's
			// label, while the animation starts from and writes to the base menu's label.
			UILabelChanger.ChangeSmoothly(_GameViewMenuBaseView.UserGold, int.Parse( _GameViewMenuBaseView.UserGold.text.Replace(",", string.Empty) ), UserDataManager.Instance.GetGold(false), 1.0f);
			if(	int.Parse( UserGold.text.Replace(",", string.Empty) ) != UserDataManager.Instance.GetGold(false) )
				IsGoldTween = true;
		}
		//보유한 마나석
		if(UserCrystal != null)
		{
			UILabelChanger.ChangeSmoothly(_GameViewMenuBaseView.UserManaStone, int.Parse( _GameViewMenuBaseView.UserManaStone.text.Replace(",", string.Empty) ), UserDataManager.Instance.GetManaStone(false), 1.0f);
			if(	int.Parse( UserCrystal.text.Replace(",", string.Empty) ) != UserDataManager.Instance.GetManaStone(false) )
				IsManaStoneTween = true;
		}
		//보유한 신성력
		if(UserSoul != null)
		{
			UILabelChanger.ChangeSmoothly(_GameViewMenuBaseView.UserSoul, int.Parse( _GameViewMenuBaseView.UserSoul.text.Replace(",", string.Empty) ), UserDataManager.Instance.GetSoul(false), 1.0f);
			if(	int.Parse( UserSoul.text.Replace(",", string.Empty) ) != UserDataManager.Instance.GetSoul(false) )
				IsSoulTween = true;
		}
		
		// 캐시 재화
		if(UserZen != null)
		{
			UILabelChanger.ChangeSmoothly(_GameViewMenuBaseView.UserCashPoint, int.Parse( _GameViewMenuBaseView.UserCashPoint.text.Replace(",", string.Empty) ), UserDataManager.Instance.GetCash(), 1.0f);
			if(	int.Parse( UserZen.text.Replace(",", string.Empty) ) != UserDataManager.Instance.GetCash() )
				IsZenTween = true;
		}
		
		if(IsGoldTween ||  IsManaStoneTween || IsSoulTween || IsZenTween)
		{
			////// 재화 획득/소비 연출. TweenScale를 이용, Play의 인자를 "true"로!!!
			TweenScale[] tweenScaleComponents = _GameViewMenuBaseView.UserCashPoint.gameObject.transform.parent.parent.GetComponentsInChildren<TweenScale>();
			if(tweenScaleComponents != null)
			{
				for(int i = 0; i < tweenScaleComponents.Length; i++)
				{ 
					//골드
					if( tweenScaleComponents[i].tweenGroup == 1 )
					{
						if(IsGoldTween)
						{
							tweenScaleComponents[i].enabled = true;
							tweenScaleComponents[i].Play(true);
							continue;
						}
					}
					
					//마나석
					else if( tweenScaleComponents[i].tweenGroup == 2 )
					{
						if(IsManaStoneTween )
						{
							tweenScaleComponents[i].enabled = true;
							tweenScaleComponents[i].Play(true);
							continue;
						}
					}
					
					//캐시
					else if( tweenScaleComponents[i].tweenGroup == 3 )
					{
						if(IsZenTween )
						{
							tweenScaleComponents[i].enabled = true;
							tweenScaleComponents[i].Play(true);
							continue;
						}
					}
					
					//신성력
					else if( tweenScaleComponents[i].tweenGroup == 4 )
					{
						if(IsSoulTween )
						{
							tweenScaleComponents[i].enabled = true;
							tweenScaleComponents[i].Play(true);
							continue;
						}
					}
					
				}
			}

		}
		
		
	       
		
		// The population values go to this view's labels, not to the base menu's soldier counts.
		if(UserNowPopulation != null)
		{
			UserNowPopulation.text = TownMaster.Instance.GetNowPopulation().ToString();
		}
		
		if(UserMaxPopulation != null)
		{
			UserMaxPopulation.text = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding().ToString();
		}
		
		
		//버튼 비활성화를 위해 호출
		TownMaster.Instance.CheckSoldierPopulation();
		
		
		//////////// 재화 생산 상태 갱신
		if( TownMaster.Instance != null )
		{
			// 재화 생산중인 건물들은 실시간으로 보유량이 변경 되므로, 배율만 적용.
			TownMaster.Instance.UpdateProductBuilding();
		}
	}
	
	public void EndMoneyEffect()
	{
		
	}
	
	/// <summary>
	/// Virtual with an empty body, so calling it on a view that does not override it has no effect.
	/// </summary>
	public virtual void CloseInfoWindow()
	{
		
	}
}
