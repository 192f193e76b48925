/*
 * Runs the barracks recruiting tutorial. It points the player at the barracks, then the troops
 * button, then the story soldier in the production list, then the cash button and the Use Cash
 * button, and finally the menu base close button. mEvent holds the current step. Parent callbacks
 * (indicator clicks, building selection, back button, and unit generation request, complete and
 * cancel) move it forward or back, and DoSubEvent then shows that step's indicator and the one
 * button allowed. Each check compares the owned count of mStory.Event_Soldier with
 * Event_SoldierCount, so StartStoryEvent must set mStory before any callback runs.
 */
using UnityEngine;

public class StoryEvent_Recruit : MainTutorialBase
{
	#region ENUM
	/// <summary>
	/// Steps of the recruiting flow; each value is used only as a state to compare and switch on.
	/// </summary>
	public enum SubEvent
	{
		Start = 0,
		ClickSoldier,
		GenerateSoldier,			
		CompleteGenerateSoldier,	
		ClickUseCash,				
		CloseCashPopup,				
	}
	#endregion

	#region CONSTANT
	/// <summary>
	/// Zoom target and duration passed to LandCamera.ChangeZoomSmooth when the Start step focuses
	/// on the barracks.
	/// </summary>
	readonly private float BUILDING_SELECT_ZOOM_VALUE = 15.0f;
	readonly private float BUILDING_SELECT_ZOOM_TIME = 1.0f;
	#endregion
	
	#region MEMBER
	/// <summary>
	/// mEvent is the current step; mStory is assigned in StartStoryEvent and supplies the soldier
	/// id, target count and story index to every other method.
	/// </summary>
	private StoryEvent_Recruit.SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;
	#endregion

	#region MAIN
	public StoryEvent_Recruit() {}

	// start storyEvent
	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		mStory = kStory;
		mEvent = StoryEvent_Recruit.SubEvent.Start;

		// check recruit overlap
		int iNum = UserDataManager.Instance.GetSoldierCount(kStory.Event_Soldier, true);

		// If the player already owns enough of the story soldier, the tutorial ends at once and
		// false is returned; for example, a target of 3 with 3 owned ends here.
		if(kStory.Event_SoldierCount <= iNum)
		{
			EndTutorial(true);
			return false;
		}

		// The background stays on until the Start step finds the barracks, or until EndTutorial
		// hides it.
		Parent.Obj_Background.gameObject.SetActive(true);
		
		// 생산 가능 병사 index를 stroy_data의 id값으로 변경
		Parent.GeneratableUnitIndex = kStory.Event_Soldier;

		// Building selection stays blocked until DoSubEvent(Start) re-enables it after locating
		// the barracks.
		Parent.IsEnableToSelectBuilding = false;			// 건설터에 접근금지

		// The quick-tutorial branch ends immediately but still returns true; false is returned
		// only by the early exit above.
		if(GlobalData.Instance.UseQuickTutorial == false)
		{
			mEvent = StoryEvent_Recruit.SubEvent.Start;
			DoSubEvent(mEvent);
		}
		else
		{
			// 바로 완료하기
			EndTutorial(true);
		}

		return true;
	}

	// 현재 생산 위해 필요한 숫자 반환
	public int GetNeedMakeCount()
	{
		// The remaining count is the target minus the population in production and the current
		// population, floored at 0; a target of 5 with 1 in production and 2 present gives 2, and
		// 3 + 4 gives 0.
		int iNum = mStory.Event_SoldierCount - (TownMaster.Instance.GetNowProductingSoldierPop() + TownMaster.Instance.GetNowPopulation());
		
		if(iNum <= 0)
			iNum = 0;
		
		return iNum;
	}
	
	// Tutorial생산시 무조건 완료하도록 설정
	public override int GetMaxGeneratorableUnitCount(int iCount)
	{
		// Returns the story's target count whatever iCount is passed.
		return mStory.Event_SoldierCount;
	}

	// end tutorial
	public override void EndTutorial(bool bSendStep)
	{
		if(TownMaster.Instance != null)
		{
			TownMaster.Instance.OffAllBuildingMenu(false);
		}

		// 건설터 접근금지 해제
		Parent.IsEnableToSelectBuilding = true;

		Parent.Obj_Background.gameObject.SetActive(false);

		Parent.HideIndicator();
		Parent.HideTalkBox();

		GameObject go;

		// Hides the barracks cash button, which the CompleteGenerateSoldier step turns on.
		go = Parent.FindWithHierarchy("Menu (Barracks)", "Image Button (Cash)", true);
		if(go != null) go.SetActive(false);

		// 생산 가능 병사 index를  0으로 되돌림
		Parent.GeneratableUnitIndex = 0;

		// Reports completion with the story index as the last step.
		Parent.OnFinishedSubEvent(mStory.Index);
	}

	public override void ResumeTutorial()
	{
		// On resume, a met target closes the building menus, clears the selection and ends;
		// otherwise the flow restarts from Start.
		if(UserDataManager.Instance.GetSoldierCount(mStory.Event_Soldier, true) >= mStory.Event_SoldierCount)
		{
			RebuildUIViewController.Instance.SelectedBuilding = null;
			TownMaster.Instance.TownMainView._GamePlayViewController.OffAllBuildingMenu(true , true , false , false );
			TownMaster.Instance.TownMainView._GamePlayViewController.ResetSelectBuilding();
			EndTutorial(true);
			return;
		}

		IsPause = false;
		mEvent = StoryEvent_Recruit.SubEvent.Start;
		DoSubEvent(mEvent, false);
	}
	#endregion

	#region IndicatorEvent
	// 버튼 누르고 다음 스탭으로
	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);
		
		// 용사에게 대고 생성 팝업창에서 생산 시작 버튼 클릭
		if(mEvent == StoryEvent_Recruit.SubEvent.GenerateSoldier)
		{
			// The next step depends on progress: if the target is owned, close the cash popup; if
			// the soldiers ordered already cover it, go to the Use Cash button; otherwise point at
			// the cash button.
			if(UserDataManager.Instance.GetSoldierCount(mStory.Event_Soldier, true) >= mStory.Event_SoldierCount)
			{
				mEvent = StoryEvent_Recruit.SubEvent.CloseCashPopup;
			}
			else if(GetNeedMakeCount() <= 0)
			{
				mEvent = StoryEvent_Recruit.SubEvent.ClickUseCash;
			}
			else 
			{
				mEvent = StoryEvent_Recruit.SubEvent.CompleteGenerateSoldier;
			}

			DoSubEvent(mEvent);
		}
		// 용사 클릭해서 생산팝업창 열기
		else if(mEvent == StoryEvent_Recruit.SubEvent.ClickSoldier)
		{
			mEvent = StoryEvent_Recruit.SubEvent.GenerateSoldier;
			DoSubEvent(mEvent);
		}
		// 생산완료 및 화폐로 제작으로 스킵하기 누를때
		else if(mEvent == StoryEvent_Recruit.SubEvent.CompleteGenerateSoldier)
		{
			mEvent = StoryEvent_Recruit.SubEvent.ClickUseCash;
			DoSubEvent(mEvent);
		}
		// 캐시 팝업창을 닫으면 튜토리얼 종료
		else if(mEvent == StoryEvent_Recruit.SubEvent.CloseCashPopup)
		{
			EndTutorial(true);
		}
		// 목표 유닛 갯수를 채우면 튜토리얼을 종료
		else if(UserDataManager.Instance.GetSoldierCount(mStory.Event_Soldier, true) >= mStory.Event_SoldierCount)
		{
			EndTutorial(true);
		}
	}
	
	public override void OnClickOtherButton(GameObject kObject)
	{
		// 화폐 사용 누름
		if(mEvent == StoryEvent_Recruit.SubEvent.ClickUseCash)
		{
			// Re-running ClickUseCash puts the indicator back on the Use Cash button.
			mEvent = StoryEvent_Recruit.SubEvent.ClickUseCash;
			DoSubEvent(mEvent);
		}
	}
	#endregion

	#region OverrideEvent
	public override void OnClickBackButton(GameObject kObject)
	{
		// The back button rewinds one step: CompleteGenerateSoldier goes to Start, ClickUseCash to
		// CompleteGenerateSoldier, CloseCashPopup to ClickUseCash, and any other step to Start.
		base.OnClickBackButton(kObject);
		
		// 생산 완료시 눌렀을때 돌아오는거면 진행중화면으로 돌려보냄
		if(mEvent == StoryEvent_Recruit.SubEvent.CompleteGenerateSoldier)
		{
			mEvent = StoryEvent_Recruit.SubEvent.Start;
		}
		else if(mEvent == StoryEvent_Recruit.SubEvent.ClickUseCash)
		{
			mEvent = StoryEvent_Recruit.SubEvent.CompleteGenerateSoldier;
		}		
		else if(mEvent == StoryEvent_Recruit.SubEvent.CloseCashPopup)
		{
			mEvent = StoryEvent_Recruit.SubEvent.ClickUseCash;
		}
		else
		{
			mEvent = StoryEvent_Recruit.SubEvent.Start;
		}

		// If the target is met after rewinding, the cash steps become CloseCashPopup and any other
		// step ends. Otherwise the step is redrawn with bResume true, which turns off the alarm on
		// the cash button indicator.
		if(UserDataManager.Instance.GetSoldierCount(mStory.Event_Soldier, true) >= mStory.Event_SoldierCount)
		{
			if(mEvent == StoryEvent_Recruit.SubEvent.ClickUseCash || mEvent == StoryEvent_Recruit.SubEvent.CompleteGenerateSoldier )
			{
				mEvent = StoryEvent_Recruit.SubEvent.CloseCashPopup;
				DoSubEvent(mEvent);
			}
			else
			{
				EndTutorial(true);
			}
		}
		else
		{
			Parent.HideIndicator();
			DoSubEvent(mEvent, true);
		}
	}
	
	// 용사건물을 선택함
	public override void OnClickSelectBuilding(DefaultBuilding kBuilding)
	{
		base.OnClickSelectBuilding(kBuilding);

		// 이미 목표 수를 채웠으면 바로 처리
		if(UserDataManager.Instance.GetSoldierCount(mStory.Event_Soldier, true) >= mStory.Event_SoldierCount)
		{
			EndTutorial(true);
			return;
		}

		// 용사건물이 null이라는것은 취소하였거나 겹치는 경우임
		if(kBuilding == null)
		{
			if(mEvent != StoryEvent_Recruit.SubEvent.Start)
			{
				mEvent = StoryEvent_Recruit.SubEvent.Start;
				DoSubEvent(mEvent);
			}
		}
		else
		{
			// 병영건물이 아닌 경우
			if(kBuilding.GetBase().BuildingType.CompareTo(WD_Define.BUILDING_TYPE.BT_BARRACKS.ToString()) != 0)
			{
				mEvent = StoryEvent_Recruit.SubEvent.Start;
				DoSubEvent(mEvent);
			}
			else
			{
				// 상호 작용 진행함
				if(mEvent == StoryEvent_Recruit.SubEvent.Start)
				{
					// 건물 메뉴 표시
					if(Parent.BtnList.Panel_BuildingMenu != null)
						Parent.BtnList.Panel_BuildingMenu.SetActive(true);
				
					// Only the Start step advances on selecting the barracks, and later steps keep
					// their state.
					mEvent = StoryEvent_Recruit.SubEvent.ClickSoldier;
					DoSubEvent(mEvent);
				}
			}
		}	
	}
	
	// 병사 생산 요청 버튼 누름
	public override void OnRequestUnitGeneration(int iUnitIndex, int iCount)
	{
		base.OnRequestUnitGeneration(iUnitIndex, iCount);

		// If the orders now cover the target, the flow moves on to the cash button. Inside
		// GenerateSoldier it only refreshes the remaining count on the label, for example " *2".
		// From any other step it jumps to GenerateSoldier.
		if(GetNeedMakeCount() <= 0)
		{
			mEvent = StoryEvent_Recruit.SubEvent.CompleteGenerateSoldier;
			DoSubEvent(mEvent);
		}
		else if(mEvent == StoryEvent_Recruit.SubEvent.GenerateSoldier)
		{
			Parent.Indicator_RightToLeft.Label_Text.text = " *" + GetNeedMakeCount().ToString();
		}
		else
		{
			mEvent = StoryEvent_Recruit.SubEvent.GenerateSoldier;
			DoSubEvent(mEvent);
		}
	}
	
	// 병사 생산 완료
	public override void OnCompleteGenerateUnit(int iUnitIndex, int iCount)
	{
		base.OnCompleteGenerateUnit(iUnitIndex, iCount);

		// This only acts once the target is owned: Start or ClickUseCash move to CloseCashPopup,
		// and every other step ends directly.
		if(UserDataManager.Instance.GetSoldierCount(mStory.Event_Soldier, true) >= mStory.Event_SoldierCount)
		{
			if(mEvent == StoryEvent_Recruit.SubEvent.Start)
			{
				mEvent = StoryEvent_Recruit.SubEvent.CloseCashPopup;
				DoSubEvent(mEvent);
			}
			else if(mEvent == StoryEvent_Recruit.SubEvent.ClickUseCash)
			{
				mEvent = StoryEvent_Recruit.SubEvent.CloseCashPopup;
				DoSubEvent(mEvent);
			}
			else
			{
				EndTutorial(true);
			}
		}
	}
	
	// 병사 생산 중지
	public override void OnCancelGenerateUnit(int iUnitIndex)
	{
		base.OnCancelGenerateUnit(iUnitIndex);
		
		// 현재 병사가 스토리 용이 안니면 무시함
		if(iUnitIndex != mStory.Event_Soldier)
			return;

		// 강제 생성 세팅
		ProductionBuilding building = EntityMaster.Instance.GetBuildingByType(WD_Define.BUILDING_TYPE.BT_BARRACKS) as ProductionBuilding;
		// Cancelling the story soldier raises the remaining count, so the tutorial unit list is
		// shown again and the ordering step is resumed or its label refreshed.
		if(building != null && building._ProductViewController != null)
		{
			building._ProductViewController.ShowTutorialUnit();
		}
			
		// 인디케이터 띄우기
		if(mEvent != StoryEvent_Recruit.SubEvent.GenerateSoldier)
		{
			mEvent = StoryEvent_Recruit.SubEvent.GenerateSoldier;
			DoSubEvent(mEvent);	
		}
		else
		{
			// - 레이블 재조정
			Parent.Indicator_RightToLeft.Label_Text.text = " *" + GetNeedMakeCount().ToString();
		}
	}


	public override void	OnClickTownMenuButton(GameObject kObject)
	{
		base.OnClickTownMenuButton(kObject);

		// A town menu click ends the tutorial only in the CloseCashPopup step, whose indicator
		// targets the menu base close button.
		if(mEvent == StoryEvent_Recruit.SubEvent.CloseCashPopup)
		{
			EndTutorial(true);
		}
	}
	#endregion


	#region EventHandler
	// Sub Event 처리기
	private void DoSubEvent(StoryEvent_Recruit.SubEvent eEvent, bool bResume = false)
	{
		// The allowed button is cleared first so that each branch sets the one object it points
		// at; if that object isn't found, it stays null.
		UIButtonMessage.ListEnableBtn = null;

		if(eEvent == StoryEvent_Recruit.SubEvent.Start)
		{
			// 마을 메뉴를 튜토리얼용으로 변경
			if(TownMaster.Instance!= null)
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}

			// 병영으로 포커스 이동
			DefaultBuilding building = EntityMaster.Instance.GetBuildingByType(WD_Define.BUILDING_TYPE.BT_BARRACKS);

			if(building != null)
			{
				Parent.Obj_Background.gameObject.SetActive(false);

				// 건설팝업이 있다면 삭제
				if(Parent.BtnList.Panel_BuildingMenu != null)
					Parent.BtnList.Panel_BuildingMenu.SetActive(false);
				
				Parent.IsEnableToSelectBuilding = true;			// 건설터 접근허용

				// The land camera scrolls to the barracks and zooms to 15 over 1 second, and the
				// world camera scrolls over 0.5 seconds.
				LandCamera.Instance.ScrollSmooth(building.GetPosition());
				LandCamera.Instance.ChangeZoomSmooth(BUILDING_SELECT_ZOOM_VALUE, BUILDING_SELECT_ZOOM_TIME);
				
				Parent.HideTalkBox();

				Parent.WorldCamera.ScrollSmooth(building.GetPosition(), 0.5f);
				
				Parent.ShowIndicator(building.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 50f, 0f));
				
				// 변경가능하도록 세팅
				UIButtonMessage.ListEnableBtn = Parent.gameObject;	
			}
		}
		// 용사 클릭
		else if(eEvent == StoryEvent_Recruit.SubEvent.ClickSoldier)
		{
			// Points at the troops button in the town menu.
			GameObject tProductMenuObject = Parent.FindWithHierarchy("UI Root (_Town Menu)", "2_Troops Button", true);
			
			if(tProductMenuObject != null)
			{
				Parent.ShowIndicator(tProductMenuObject.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f));
				
				// 변경가능하도록 세팅
				UIButtonMessage.ListEnableBtn = tProductMenuObject;
			}
		}
		// 병사 생산시작
		else if(eEvent == StoryEvent_Recruit.SubEvent.GenerateSoldier)
		{
			Parent.HideTalkBox();
			Parent.HideIndicator();

			ProductionBuilding building = EntityMaster.Instance.GetBuildingByType(WD_Define.BUILDING_TYPE.BT_BARRACKS) as ProductionBuilding;
				
			if(building != null && (bool)building._ProductViewController == true)
			{
				// If nothing remains to order, the handler calls itself for
				// CompleteGenerateSoldier and returns, skipping the soldier list.
				int iNeedCount = GetNeedMakeCount();
				// 생산 수량이 이미 채워져 있음.
				if(iNeedCount == 0)
				{
					mEvent = StoryEvent_Recruit.SubEvent.CompleteGenerateSoldier;
					DoSubEvent(mEvent);
					return;
				}

				// 캐시 버튼 끄기
				GameObject tObject = Parent.FindWithHierarchy("Menu (Barracks)", "Image Button (Cash)", true);
				if(tObject != null) tObject.SetActive(false);
	
				building._ProductViewController.ShowTutorialUnit();

				ProductItemParameter component = building._ProductViewController.GetProductSoldierByIndex(mStory.Event_Soldier);
				
				if(component != null)
				{
					// The remaining count is passed to the indicator so it can show how many more
					// to order.
					Parent.ShowIndicatorForSoldierItem(component, MainTutorial.IndicatorType.RightToLeft, new Vector3(120f, 0f, 0f), 0f, false, false, iNeedCount);
				}
			}
		}
		// 생산완료 및 승낙 버튼 누를때
		else if(eEvent == StoryEvent_Recruit.SubEvent.CompleteGenerateSoldier)
		{
			ProductionBuilding building = EntityMaster.Instance.GetBuildingByType(WD_Define.BUILDING_TYPE.BT_BARRACKS) as ProductionBuilding;
			if(building != null && building._ProductViewController != null)
			{
				building._ProductViewController.HideAll();
			}

			GameObject tObject = Parent.FindWithHierarchy("Menu (Barracks)", "Image Button (Cash)", true);
			if(tObject != null)
			{
				tObject.SetActive(true);
				bool bAlarm = true;
				// The alarm is turned off when the step is redrawn from the back button.
				if(bResume) bAlarm = false;
				Parent.ShowIndicator(tObject.transform, MainTutorial.IndicatorType.RightToLeft, new Vector3(80f, -10f, 0f), 0f, bAlarm);
				
				// 변경가능하도록 세팅
				UIButtonMessage.ListEnableBtn = tObject;
			}		
		}
		// 화폐로 제작 버튼 누를때
		else if(eEvent == StoryEvent_Recruit.SubEvent.ClickUseCash)
		{
			Parent.HideTalkBox();

			// The Use Cash button inside the cash-use panel.
			GameObject button = Parent.FindWithHierarchy("Panel (Cash Use)", "Image Button (Use Cash)", true);
			if(button != null)
			{
				Parent.ShowIndicator(button.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(5f, 50f, 0f));
				
				// 변경가능하도록 세팅
				UIButtonMessage.ListEnableBtn = button;
			}
		}
		// 이미 원하는 수치만큼 채웠을때 캐시 사용 팝업창 닫기
		else if(eEvent == StoryEvent_Recruit.SubEvent.CloseCashPopup)
		{
			ProductionBuilding building = EntityMaster.Instance.GetBuildingByType(WD_Define.BUILDING_TYPE.BT_BARRACKS) as ProductionBuilding;			
			// Closes the use-cash view if the barracks production view has one.
			if(building != null && (bool)building._ProductViewController == true && building._ProductViewController._UseCashView != null)
			{ 
				building._ProductViewController._UseCashView.Close();
			}

			Parent.HideTalkBox();

			// 캐시 버튼 끄기
			GameObject go = Parent.FindWithHierarchy("Menu (Barracks)", "Image Button (Cash)", true);
			if(go != null) go.SetActive(false);

			// 하단 메뉴 이동
			go = Parent.FindWithHierarchy("Panel (Menu Base)", "Image Button (Menu Base Close)", false);
			
			if(go != null)
			{
				// Clicking this target or a town menu button in this step ends the tutorial.
				Parent.ShowIndicator(go.transform, MainTutorial.IndicatorType.LeftToRight, new Vector3(-20f, 0f, 0f), 0f, false);
				
				// 변경가능하도록 세팅
				UIButtonMessage.ListEnableBtn = go;
			}
		}
	}
	#endregion
}
