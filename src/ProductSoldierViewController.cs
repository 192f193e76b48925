using UnityEngine;
using Attr = WD_Define;

/// <summary>
/// Soldier production screen. It switches between up to three barracks by tab and keeps the
/// population display and the full-population buttons in step.
/// </summary>
public class ProductSoldierViewController : ProductViewController 
{
	public HeroInfoWindowView _HeroInfoWindowView;
	public GameObject SoldierInfo_Window;
	public GameObject Obj_SoldierFull;
	
	public UICheckbox[] Taps; 
	public TapObjectView[] TapControllerViews;  //	TapObject 가 붙은 3 개 컨트롤러의 수신 메소드를 호출한다.
	public UILabel Tab1CheckmarkLabel;
	public UILabel Tab1BackgroundLabel;
	public UILabel Tab2CheckmarkLabel;
	public UILabel Tab2BackgroundLabel;
	public UILabel Tab3CheckmarkLabel;
	public UILabel Tab3BackgroundLabel;
	
	private int BarrackCount=0;
	private int SelectBarrack=0;
	
	public GameObject Obj_HouseAddBtn;
	public GameObject Obj_HouseUpgradeBtn;

	void Start()
	{	
		OffFullSoldier();
		OffAddHouseBtn();
		OffUpgradeHouse();
	}
	
	public override void UIOn()
	{
		base.UIOn();
		
		// SelectedObstacle must be set before the DBKey lookup below, or GetComponent would run on
		// a null object.
		if( TownMaster.Instance._BuildController.SelectedObstacle==null)
		{
			//TownMain의 다른 Btn을 누른 경우 선택된 건물이 없어지므로, TownHomeButtonController에 기록된 마지막 선택된 건물을 가져와서 다시 선택 하도록 한다.
			TownMaster.Instance.SelectBuildingRecover();
		}
		// The house buttons are hidden before the population check, so only
		// TotalPopulationSpaceSetting can show them again for the current barrack.
		OffAddHouseBtn();
		OffUpgradeHouse();
		CheckBarrackCount();
		SettingBarrackTabs();
		
		// Barrack indices start at 1, which is why ForceSelectCategory subtracts one to reach the
		// tab element.
		SelectBarrack = TownMaster.Instance.GetBarrackIndexForDBKey(TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<DefaultBuilding>().DBKey);

		ForceSelectCategory(SelectBarrack);  //Taps는 1~3이고(Element 각각 0,1,2), Barrack Index도 1~3이므로, Tap Index는 Barrack Index 먼저 돌리고 Element 위치에 맞도록 보정 한 값이 나온다.
		TotalPopulationSpaceSetting();

	}
	
	protected override void UpdateItemInfo(ProductItemParameter Item) 
	{				
		if( Item == null ) return;
	}		
	
	/// <summary>
	/// AddPop counts population that is about to be added. SoldierPop is a unit that has been
	/// requested. If both are zero, only the display is refreshed.
	/// </summary>
	public void TotalPopulationSpaceSetting( int AddPop = 0 , int SoldierPop = 0 )
	{
		if( SelectBuildingScript == null && TotalPopulationSpace != null )	//	SelectBuildingScript 이 null 이고 TotalPopulationSpace UILabel 이 셋팅되었다는 것은 게임 로딩 시에 이미 인구수 셋팅이 된 상태라는 의미.
		{				
			return;																							//	고로 바로 리턴
		}
		
		// Example: 10 units in production, 40 living, AddPop 5 and a limit of 60 give CurPop 55.
		// With SoldierPop 6, 55 + 6 exceeds 60, so production is cancelled.
		int CurPop = TownMaster.Instance.GetNowProductingSoldierPop() + TownMaster.Instance.GetNowPopulation() + AddPop;		//	새로 생산하는 전투력을 반영한 인구수 셋팅( 최초로딩 시에는 0 이 셋팅됨 인자값이 없음 )
		int MaxPop = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding();																				//	이건 최대인구와 현재인구
		
		TotalPopulationSpace.text = CurPop.ToString();
		TotalLimitPopulationSpace.text = MaxPop.ToString();

		// 생산할 인구를 더하면 최대치를 넘을 경우
		if(SoldierPop > 0 && ( CurPop + SoldierPop > MaxPop )) 
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log("Product _ OnEndUI");
				Debug.Log("InvokeEndProductSoldier // 인구 초과로 인한 산출 취소");
			}
			
			// Returning here leaves the full and house buttons as they were, because the request
			// is rejected before any of them is updated.
			InvokeEndProductSoldier ();
			return;
		}
		
		
		if( CurPop >= MaxPop )	//	기존 인구수 셋팅과 동일
		{				
			OnFullSoldier();
			if(UserDataManager.Instance.IsAddHouse())
			{
				if(!GlobalData.Instance.IsTutorialPlaying)
					OnAddHouseBtn();
			}
			else
			{
				OffAddHouseBtn();
			}
			if(UserDataManager.Instance.IsUpgradeHouse())
			{
				if(!GlobalData.Instance.IsTutorialPlaying)
					OnUpgradeHouse();
			}
			else
			{
				OffUpgradeHouse();
			}
		}			 
		else
		{			
			OffFullSoldier();	//	인자만 없을 뿐 기존과 동일
		}
		
		// At exactly the limit the cash button stays enabled; it is disabled only when the count
		// is over the limit.
		if(CurPop > MaxPop) //인구수가 초과시 캐쉬 버튼 Disable
		{
			if (Btn_UseCash != null)
			{
				Btn_UseCash.isEnabled=false;	
			}
		}
		else if (Btn_UseCash != null)
		{
			Btn_UseCash.isEnabled=true;		
		}
		
		// An idle barrack has nothing to speed up, so this overrides the population result above.
		if(SelectBuildingScript.BuildingState == Attr.BUILDING_STATE.BS_IDLE && Btn_UseCash != null)
		{
			Btn_UseCash.isEnabled=false;
		}
	}	
	
	void CheckBarrackCount()
	{
		// Tabs beyond the number of owned barracks are hidden. With 2 barracks, Taps[2] is
		// switched off.
		BarrackCount = TownMaster.Instance._BuildController.MyBarrackBuildingScripts.Count;
		for( int i = 0 ; i<Taps.Length ; ++i)
		{
			if( i<BarrackCount )
			{
				Taps[i].gameObject.SetActive(true);
			}
			else
				Taps[i].gameObject.SetActive(false);
		 }	
	}
	
	/// <summary>
	/// A missing barrack counts as available; only one that is being built or upgraded is refused.
	/// </summary>
	bool CheckAvailableBarrack(int barrackIndex)
	{
		if( TownMaster.Instance.GetBarrackBuildingScriptForIndex( barrackIndex ) != null )
		{
			if( TownMaster.Instance.GetBarrackBuildingScriptForIndex( barrackIndex ).BuildingState == Attr.BUILDING_STATE.BS_BUILD ||
				TownMaster.Instance.GetBarrackBuildingScriptForIndex( barrackIndex ).BuildingState == Attr.BUILDING_STATE.BS_UPGRADE )
			{
				return false;
			}
		}
		return true;
		
	}
	
	// 병영 텝 설정: RollTab 대신 CheckbackTab을 사용한다.
	void SettingBarrackTabs()
	{
		//병영 텝 레이블 설정
		if( TownMaster.Instance.GetBarrackBuildingScriptForIndex( 1 ) != null )
		{
			// The two labels carry the same text with different colour tags, so the selected and
			// unselected tab states each show their own colour.
			int barrack1level = TableManager.GetBuildingInfo( TownMaster.Instance.GetBarrackBuildingScriptForIndex( 1 ).TableIndex ).BuildingLevel;
			Tab1CheckmarkLabel.text = TableManager.GetETCString( 350001898 ) + " [951D3C]Lv " + barrack1level.ToString();
			Tab1BackgroundLabel.text = TableManager.GetETCString( 350001898 ) + " [644545]Lv " + barrack1level.ToString();
		}
		
		if( TownMaster.Instance.GetBarrackBuildingScriptForIndex( 2 ) != null )
		{
			int barrack2level = TableManager.GetBuildingInfo( TownMaster.Instance.GetBarrackBuildingScriptForIndex( 2 ).TableIndex ).BuildingLevel;
			Tab2CheckmarkLabel.text = TableManager.GetETCString( 350001898 ) + " [951D3C]Lv " + barrack2level.ToString();
			Tab2BackgroundLabel.text = TableManager.GetETCString( 350001898 ) + " [644545]Lv " + barrack2level.ToString();
		}
		
		if( TownMaster.Instance.GetBarrackBuildingScriptForIndex( 3 ) != null )
		{
			int barrack3level = TableManager.GetBuildingInfo( TownMaster.Instance.GetBarrackBuildingScriptForIndex( 3 ).TableIndex ).BuildingLevel;
			Tab3CheckmarkLabel.text = TableManager.GetETCString( 350001898 ) + " [951D3C]Lv " + barrack3level.ToString();
			Tab3BackgroundLabel.text = TableManager.GetETCString( 350001898 ) + " [644545]Lv " + barrack3level.ToString();
		}
	}
	
	
	#region Soldier Full
	public void OnFullSoldier()
	{				
		if( Obj_SoldierFull != null )			//	extern 에 대한 예외 처리
		{
			Obj_SoldierFull.SetActive( true );
		}
	}
	
	public void OffFullSoldier()
	{
		if( Obj_SoldierFull != null )			//	extern 에 대한 예외 처리
		{
			Obj_SoldierFull.SetActive( false );
		}
		
		// Leaving the full state also hides both house buttons, because they only make sense when
		// population is capped.
		OffAddHouseBtn();
		OffUpgradeHouse();
	}
	public void OnAddHouseBtn()
	{
		if( Obj_HouseAddBtn != null )			//	extern 에 대한 예외 처리
		{
			Obj_HouseAddBtn.SetActive( true );
		}
	}
	public void OffAddHouseBtn()
	{
		if( Obj_HouseAddBtn != null )			//	extern 에 대한 예외 처리
		{
			Obj_HouseAddBtn.SetActive( false );
		}
	}
	public void OnUpgradeHouse()
	{
	}
	public void OffUpgradeHouse()
	{
		if( Obj_HouseUpgradeBtn != null )			//	extern 에 대한 예외 처리
		{
			Obj_HouseUpgradeBtn.SetActive( false );
		}
	}
	#endregion
	
	public void OpenItemInfoWindow( GameObject btn )
	{		
		// The button is expected to sit two levels below the object holding ProductItemParameter.
		ProductItemParameter Item = btn.transform.parent.transform.parent.GetComponent<ProductItemParameter>();
		
		if( Item != null )
		{
			if( Item.ItemType == "UT_SOLDIER" )			
			{
				int itemIndex = Item.ItemIndex;
				int UnitLevel = Item.UnitLevel;
				
				// The window is opened through the shared soldier view, but it is filled through
				// this class's own reference.
				TownMaster.Instance._SoldierViewController._HeroInfoWindowView.Open();
				_HeroInfoWindowView.SettingSoldierInfoWindow( itemIndex , UnitLevel );				
			}
			else
			{
				// 병사가 아니면 기본 도움말을 보여준다.
				TownMaster.Instance._MenuHelpView.OnMenuHelp( TableManager.GetSoldierName( Item.ItemIndex ,  1) ,  TableManager.GetSoldierDesc( Item.ItemIndex ,  1) );
			}
		}
		
		if( GlobalData.Instance.IsTutorialPlaying )
			MainTutorial.Instance.PauseTutorial();	
		
		// The talk box is disabled while the info window is open. When a tutorial is running, it
		// is paused first.
		TalkBoxManager.Instance.SetEnable ( false );
	}
	
	public void ForceSelectCategory( int Number )		//	각 버튼의 인덱스 번호는 왼쪽부터 1, 2, 3 번 이므로 0 번째 부터 적용 시키기 위해 1을 더 빼준다.
	{
		// The loop length comes from TapControllerViews but indexes Taps, so both arrays must be
		// at least that long.
		for( int i = 0 ; i<TapControllerViews.Length; ++i )
		{
			GameObject Tap = Taps[i].gameObject;	//	함수 셋팅( 선택 & 선택 해제 )
			
			if( i == Number -1 )
			{								
				Tap.GetComponent<UICheckbox>().isChecked = true;						//	물리적 선택( Active )
				Tap.GetComponent<TapObjectView>().Checked();					//	선택 시 마다 들어가야 하는 처리( Icon 컬러링 )				
			}
			else
			{
				Tap.GetComponent<UICheckbox>().isChecked = false;						//	몬스터 Category 의 버튼이 3 개 이므로, 
				Tap.GetComponent<TapObjectView>().DisCheck();					//	선택되지 않은 나머지 버튼 비활성화
			}			
		}
	}
	
	public void OnSelectCategory( GameObject go )
	{
		if( GlobalData.Instance.IsTutorialPlaying ) return;
		
		ButtonObjectController TempScript =	go.GetComponent< ButtonObjectController >();
		
		if( TempScript != null ) 
		{		
			if(!CheckAvailableBarrack(TempScript.BtnIndex))
			{
				// The tab is unticked again because NGUI has already checked it on click before
				// this handler refuses it.
				Taps[TempScript.BtnIndex-1].GetComponent<UICheckbox>().isChecked = false;
				TownMaster.Instance.OnWarnningMessage( TableManager.GetETCString( 350001899 ) );
				return;
			}
			
			for( int i = 0 ; i<TapControllerViews.Length; ++i )
			{
				GameObject Tap = Taps[i].gameObject;	//	함수 셋팅( 선택 & 선택 해제 )
				
				if( i == TempScript.BtnIndex -1 )
				{								
					Tap.GetComponent<UICheckbox>().isChecked = true;						//	물리적 선택( Active )
					Tap.GetComponent<TapObjectView>().Checked();					//	선택 시 마다 들어가야 하는 처리( Icon 컬러링 )				
				}
				else
				{
					Tap.GetComponent<UICheckbox>().isChecked = false;						//	몬스터 Category 의 버튼이 3 개 이므로, 
					Tap.GetComponent<TapObjectView>().DisCheck();					//	선택되지 않은 나머지 버튼 비활성화
				}			
			}
			
			MoveBarrack( TempScript.BtnIndex );
		}
	}
	
	public void MoveBarrack(int barrackIndex)
	{
		TownMaster.Instance._BuildController.SelectedObstacle =
			TownMaster.Instance.GetBarrackBuildingScriptForIndex(barrackIndex).gameObject;
		
		// Running UIOn again rebuilds tabs, selection and population for the newly selected
		// barrack.
		UIOn();
	}       
}
