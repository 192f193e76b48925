/*
 * Drives the hero management menu and holds references to its list, sort tabs and popup windows,
 * but its code mainly runs the tired-hero recovery window. SettingTiredHeroRecoveryWindow stores
 * the chosen hero and fills the window's portrait, type, grade, level, class and price.
 * OpenTiredHeroRecoveryWindow sets a flag that makes Update recompute the price each frame from
 * the hero's remaining tired time and close the window once the price reaches zero. Instance is
 * set in Awake and cleared in OnDestroy, so other code reaches the menu only while it exists.
 */
using UnityEngine;

public class MenuHeroManageView : MonoBehaviour {

	public GameObject	Obj_MyHeroListMenu;

	protected			WD_Struct.HeroInfo	SelectHeroHeroInfo;


	public UISprite	Spr_HeroCountIcon;
	public UILabel	Label_NowHeroCount;
	public UILabel	Label_Slash;
	public UILabel	Label_MaxHeroCount;

	public UIDraggablePanel		DPanel_HeroList;

	public UIGrid		Grid_HeroList;

	public UICheckbox	Tap_SortClass;
	public UICheckbox	Tap_SortLevel;

	public 	GameObject				HeroListItemPrefab;

	public	HeroManageSelectView		_HeroManageSelectView;

	public	GameObject					Obj_EffectBlock;

	// 영웅 합성 준비될 때
	public	HeroMixReadyView			_HeroMixReadyView;

	public	GetActionResultView			_GetActionResultView;

	public	GameObject	Obj_TeamOutNoticeWindow;

	public	UISprite	SortClassArrow;
	public	UISprite	SortLevelArrow;

	public	HeroPositionWindowView		_HeroPositionWindowView;

	public	GameObject	Obj_AllOutWindow;

	public	GameObject	Obj_NoHeroNoticeWindow;

	// 인스턴스
	public static MenuHeroManageView Instance							= null;

	private float		HeroRecoveryTime									= 1f;

	public int		CashValue;

	public	GameObject	Obj_TiredHeroRecovery_Window;

	public	UILabel		Label_TiredHeroRecovery_Price;


	public UIButtonMessage		Msg_TiredHeroRecovery_Cancel;
	public UIButtonMessage		Msg_TiredHeroRecovery_OK;
	public UIButtonMessage		Msg_TiredHeroRecovery_Open;

	public	GameObject	Obj_TiredHeroRecovery;

	public	UISprite	Sprite_TiredHeroRecovery_Img;
	public	UISprite	Sprite_TiredHeroRecovery_TypeImg;

	public	UILabel		Label_TiredHeroRecovery_Grade;
	public	UILabel		Label_TiredHeroRecovery_Lv;
	public	UILabel		Label_TiredHeroRecovery_Class;
	
	// 지쳐있는 영웅 날리는 창 부르는 여부
	private bool		IsOpenTiredHeroRecoveryWindow					= false;
	private bool		IsOpenTiredHeroPosiotionRecoveryWindow			= false;

	public GameObject	Obj_TiredHeroPosiotionRecovery_Window;
	public	UILabel		Label_TiredHeroPosiotionRecovery_Price;						// 회복에 필요한 캐시 가격

	public	HeroMixView	_HeroMixView;

	void Awake()
	{
		Instance	= this;

		// Read once here, so later changes to the balance table do not reach Update's price
		// calculation.
		HeroRecoveryTime	= TableManager.GetBalanceHeroEtcCalcTable( WD_Define.HERO_DISMANTLE_CALC_TYPE.HDC_TIME).Value;
	}

	void OnDestroy()
	{
		Instance	= null;
	}

	void Update()
	{
		// 지친 영웅 날리는 창 봤다면
		if( IsOpenTiredHeroRecoveryWindow)
		{
			// 일단 영웅 정보가 없다면 리턴
			if( SelectHeroHeroInfo == null)
				return;

			// 컨트롤러가 있다면
			if( HeroTiredController.Instance != null)
			{
				// Worked example: remaining time 10.2 with HeroRecoveryTime 2 gives 20.4, rounded
				// up to 21, so any positive product costs at least 1.
				CashValue	= ( int)Mathf.Ceil( HeroTiredController.Instance.GetHeroRemainTiredTime( SelectHeroHeroInfo.m_nUnitDBKey) * HeroRecoveryTime);

				// 다 날렸으면 창 닫기
				if( CashValue <= 0)
					CloseTiredHeroRecoveryWindow();

				// 보유한 캐시보다 빨강색
				if( CashValue > UserDataManager.Instance.GetGold( false))
					Label_TiredHeroRecovery_Price.color	= Color.red;
				else
					Label_TiredHeroRecovery_Price.color	= new Color32( 246, 191, 40, 255);

				// This runs every frame while the flag is set, so the shown price follows the
				// falling tired time.
				Label_TiredHeroRecovery_Price.text	= TownMaster.Instance.NumberFormatConverter( CashValue);
			}

		}

	}
	
	// 인덱스와 레벨을 받아서 해당 영웅 리턴
	// 레밸은 0보다 크면 레벨 체크
	public HallOfHeroListItemView GetGridHeroInfo( int iIndex, int iLevel)
	{
		// Children are scanned in hierarchy order and the first match wins; an item without
		// HallOfHeroListItemView is skipped.
		Transform kHallOfHeroChild	= Grid_HeroList.transform;

		for( int i = 0 ; i < kHallOfHeroChild.childCount ; i++)
		{
			// This reads the grid through the static Instance, not through this object.
			HallOfHeroListItemView	kHallOfHeroListItemView	= Instance.Grid_HeroList.transform.GetChild( i).gameObject.GetComponent< HallOfHeroListItemView>();

			if( kHallOfHeroListItemView == null)
				continue;

			// 인덱스와 일치하지 않으면 넘어가기
			if( kHallOfHeroListItemView.HeroInfo.m_nUnitIndex != iIndex)
				continue;

			// 레벨이 0보다 크고 일치하지 않으면 넘어가기
			if( iLevel > 0 && kHallOfHeroListItemView.HeroInfo.m_byLevel != iLevel)
				continue;

			// Example: iIndex 5 with iLevel 0 returns the first item with unit index 5 at any
			// level, while iLevel 3 also requires level 3.
			return kHallOfHeroListItemView;
		}

		// Null when the grid is empty or no child matches.
		return null;
	}

	// 지친 영웅 키면서 세팅하기
	public void SettingTiredHeroRecoveryWindow( WD_Struct.HeroInfo _HeroInfo)
	{
		// 창에서 쓰는 영웅 정보 기록해두기
		if( _HeroInfo != null)
			SelectHeroHeroInfo	= _HeroInfo;
		else
			return;

		// 회복에 필요한 캐쉬
		if( HeroTiredController.Instance != null)
		{
			// This price is compared with cash; once the window is open, Update overwrites the
			// text and color with its own per-frame calculation.
			int	iCash	= ( int)Mathf.Ceil( HeroTiredController.Instance.GetHeroRemainTiredTime( _HeroInfo.m_nUnitDBKey) / GlobalData.Instance.CashPerTime);
			Label_TiredHeroRecovery_Price.text	= TownMaster.Instance.NumberFormatConverter( iCash);

			// 보유한 캐시보다 빨강색
			if( iCash > UserDataManager.Instance.GetCash())
				Label_TiredHeroRecovery_Price.color	= Color.red;
			else
				Label_TiredHeroRecovery_Price.color	= new Color32( 246, 191, 40, 255);
		}

		// 초상화, 타입, 학년, 레벨, 계급 세팅
		if( TableManager.GetHeroResource( _HeroInfo.m_nUnitIndex) != null)
			TownMaster.Instance.SetSpriteImage( ref Sprite_TiredHeroRecovery_Img, TableManager.GetHeroResource( _HeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource( _HeroInfo.m_nUnitIndex).AtlasName);

		TownMaster.Instance.SetHeroTypeImg( ref Sprite_TiredHeroRecovery_TypeImg, _HeroInfo);

		// The grade is shown with a leading plus sign, so grade 3 reads +3.
		Label_TiredHeroRecovery_Grade.text	= "+" + _HeroInfo.m_byGrade.ToString();
		Label_TiredHeroRecovery_Lv.text		= _HeroInfo.m_byLevel.ToString();
		Label_TiredHeroRecovery_Class.text	= TownMaster.Instance.ChangeGradeToStarNoBlank( TableManager.GetHeroBase( _HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase( _HeroInfo.m_nUnitIndex).MaxClass);
	}

	// 지친 영웅 회복 창 열기
	public void OpenTiredHeroRecoveryWindow()
	{
		if( Obj_TiredHeroRecovery_Window != null)
		{
			Obj_TiredHeroRecovery_Window.SetActive( true);
			// Setting this flag starts Update's per-frame price refresh; if the window object is
			// unassigned, nothing opens and the flag stays false.
			IsOpenTiredHeroRecoveryWindow	= true;
		}
	}

	// 지친 영웅 회복 창 닫기
	public void CloseTiredHeroRecoveryWindow()
	{
		if( Obj_TiredHeroRecovery_Window != null)
		{
			Obj_TiredHeroRecovery_Window.SetActive( false);
			// Clearing the flag stops Update's refresh; Update itself calls this when the price
			// reaches zero.
			IsOpenTiredHeroRecoveryWindow	= false;
		}
	}

	// 지친 영웅 회복 키기 ( Enable)
	public void OnHeroTiredRecoveryButton()
	{
		if( Obj_TiredHeroRecovery != null)
		{
			Obj_TiredHeroRecovery.SetActive( true);
		}
	}

	// 지친 영웅 회복 끄기
	public void OffHeroTiredRecoveryButton()
	{
		if( Obj_TiredHeroRecovery != null)
		{
			Obj_TiredHeroRecovery.SetActive( false);
		}
	}

	// 영웅으로 가기
	public void GoGetHeroToSearch()
	{
		TownMaster.Instance.ChangeToTownView();
		// Switches to the town view first, then to its Search view.
		TownMaster.Instance.TownMainView.ChangeView( TownMainViewController.ViewType.Search, false);
	}

	// 스테미나 회복 창 켜기
	public void OpenStaminadRecoveryWindow()
	{
		if( TownMaster.Instance != null)
		{
			// Uses the select view's base hero, not SelectHeroHeroInfo; skipped when no TownMaster
			// exists.
			TownMaster.Instance._PopupViewController._StaminaRecoverWindowView.SettingView( _HeroManageSelectView.BaseHeroInfo, false);
			TownMaster.Instance._PopupViewController._StaminaRecoverWindowView.OpenUI();
		}
	}

	/// <summary>
	/// Only closes the tired-hero window.
	/// </summary>
	public void CloseStaminaRecoveryWindow()
	{
		// 지친 영웅 날리는 창 닫기로
		CloseTiredHeroRecoveryWindow();
	}



}
