/*
 * Guides the player through upgrading the story soldier at the blacksmith: focus on the building,
 * then the work button, the level-up OK button, the acceptance OK button and the menu base close
 * button. Each indicator click advances one step, and selecting no building or another building
 * rewinds to Start. IsRequestedSoldierRefinement decides the skip: a refinement level of at least
 * 2, or a refinement in progress, ends the flow. When that holds at start, bReserveEnd defers
 * EndTutorial to the next Update2 rather than ending inside StartStoryEvent.
 */
using UnityEngine;

public class StoryEvent_SoldierUpgrade : MainTutorialBase
{
	#region ENUM
	public enum SubEvent
	{
		Start = 0,
		ClickSoldierLevelUp,
		ClickLevelUp,
		ClickConfirmLevelUp,
		ClickClose,
	}
	#endregion

	#region CONSTANT
	readonly private float BUILDING_SELECT_ZOOM_VALUE = 15.0f;
	readonly private float BUILDING_SELECT_ZOOM_TIME = 1.0f;
	/// <summary>
	/// Refinement level at which the upgrade counts as done; a soldier already at level 2 skips the
	/// tutorial.
	/// </summary>
	readonly private int TARGET_SOLDIER_LEVEL = 2;
	#endregion
	
	#region MEMBER
	private StoryEvent_SoldierUpgrade.SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;
	/// <summary>
	/// Set when the start finds the upgrade already done, and consumed by Update2.
	/// </summary>
	private bool bReserveEnd;
	#endregion

	#region MAIN
	public StoryEvent_SoldierUpgrade() {}
	
	// start storyEvent
	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		bReserveEnd = false;
		mStory = kStory;
		mEvent = StoryEvent_SoldierUpgrade.SubEvent.Start;

		// 병사 강화중이면 무시됨
		if(IsRequestedSoldierRefinement())
		{
			// Returns false without drawing a step; the end happens on the next update.
			bReserveEnd = true;
			return false;
		}
				
		DoSubEvent(mEvent, false);
		return true;
	}
		
	public override void Update2(float fDeltaTime)
	{
		base.Update2(fDeltaTime);
		if(bReserveEnd)
		{
			EndTutorial(true);
			// Cleared after ending so EndTutorial runs only once.
			bReserveEnd = false;
		}
	}

	// end tutorial
	public override void EndTutorial(bool bSendStep = true)
	{
		if(TownMaster.Instance != null)
		{
			TownMaster.Instance.OffAllBuildingMenu(false);
		}

		Parent.HideTalkBox();
		Parent.HideIndicator();
			
		// Releases the button restriction so no button stays blocked after the tutorial.
		UIButtonMessage.ListEnableBtn = null;

		Parent.OnFinishedSubEvent(mStory.Index);
	}
	
	public override void ResumeTutorial()
	{
		// 병사 강화중이면 무시됨
		if(IsRequestedSoldierRefinement())
		{
			// 강제 종료 없이 다음으로 넘어가기
			TownMaster.Instance.OffAllBuildingMenu(false);
			// Ends without restarting any step when the upgrade is already requested.
			EndTutorial(true);
			return;
		}

		IsPause = false;
		mEvent = StoryEvent_SoldierUpgrade.SubEvent.Start;
		DoSubEvent(mEvent, false);
	}

	#endregion

	#region Check
	
	// 병사 강화가 튜토리얼 이상으로 요청한 상태인지 검사
	private bool IsRequestedSoldierRefinement()
	{
		// Either condition counts: the target level is reached, or a refinement of that soldier is
		// running.
		if(UserDataManager.Instance.GetSoldierRefinementLevel(mStory.Event_Soldier) >= TARGET_SOLDIER_LEVEL)
			return true;
			
		if(UserDataManager.Instance.IsDoingSoldierRefinement(mStory.Event_Soldier))
			return true;
		
		return false;
	}
	#endregion
	
	#region IndicatorEvent
	// 버튼 누르고 다음 스탭으로
	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);
		
		// 병사 아이템을 클릭
		if(mEvent == StoryEvent_SoldierUpgrade.SubEvent.ClickSoldierLevelUp)
		{
			mEvent = StoryEvent_SoldierUpgrade.SubEvent.ClickLevelUp;
		}
		// 레벨 업 버튼 클릭
		else if(mEvent == StoryEvent_SoldierUpgrade.SubEvent.ClickLevelUp)
		{
			mEvent = StoryEvent_SoldierUpgrade.SubEvent.ClickConfirmLevelUp;
		}
	
		// 레벨업 확인 버튼 클릭
		else if(mEvent == StoryEvent_SoldierUpgrade.SubEvent.ClickConfirmLevelUp)
		{
			mEvent = StoryEvent_SoldierUpgrade.SubEvent.ClickClose;
		}
		// 팝업창 닫기
		else if(mEvent == StoryEvent_SoldierUpgrade.SubEvent.ClickClose)
		{
			EndTutorial(true);
			return;
		}

		// Redraws the new step. A click during Start leaves mEvent unchanged and re-runs the
		// blacksmith focus.
		DoSubEvent(mEvent);			
	}
	#endregion
	
	#region OverrideEvent
	// 건물을 선택함
	public override void OnClickSelectBuilding(DefaultBuilding kBuilding)
	{
		base.OnClickSelectBuilding(kBuilding);
		
		// 이미 강화중이면 바로 처리
		if(IsRequestedSoldierRefinement())
		{
			// Selecting any building once the upgrade is requested ends the tutorial.
			EndTutorial(true);
		}
		// 건물이 null이라는것은 취소하였거나 겹치는 경우임
		else if(kBuilding == null)
		{
			if(mEvent != StoryEvent_SoldierUpgrade.SubEvent.Start)
			{
				mEvent = StoryEvent_SoldierUpgrade.SubEvent.Start;
				DoSubEvent(mEvent);
			}
		}
		else
		{
			// 대장간이 아닌 경우
			if(kBuilding.GetBase().BuildingType.CompareTo(WD_Define.BUILDING_TYPE.BT_BLACKSMITH.ToString()) != 0)
			{
				mEvent = StoryEvent_SoldierUpgrade.SubEvent.Start;
				DoSubEvent(mEvent);
			}
			else
			{
				// 상호 작용 진행함
				if(mEvent == StoryEvent_SoldierUpgrade.SubEvent.Start)
				{
					// 건물 메뉴 표시
					if(Parent.BtnList.Panel_BuildingMenu != null)
						Parent.BtnList.Panel_BuildingMenu.SetActive(true);
				
					// Only the Start step advances on selecting the blacksmith, and later steps
					// keep their state.
					mEvent = StoryEvent_SoldierUpgrade.SubEvent.ClickSoldierLevelUp;
					DoSubEvent(mEvent);
				}
			}
		}	
	}
	#endregion


	#region EventHandler
	// Sub Event 처리기
	private void DoSubEvent(StoryEvent_SoldierUpgrade.SubEvent eEvent, bool bResume = false)
	{
		// The allowed button is cleared first, and each branch sets the single object it points
		// at.
		UIButtonMessage.ListEnableBtn = null;

		if(eEvent == StoryEvent_SoldierUpgrade.SubEvent.Start)
		{
			// 마을 메뉴를 튜토리얼용으로 변경
			if(TownMaster.Instance!= null)
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}

			// 대장간으로 포커스 이동
			DefaultBuilding building = EntityMaster.Instance.GetBuildingByType(WD_Define.BUILDING_TYPE.BT_BLACKSMITH);

			if(building != null)
			{
				Parent.Obj_Background.gameObject.SetActive(false);

				// 건설팝업이 있다면 삭제
				if(Parent.BtnList.Panel_BuildingMenu != null)
					Parent.BtnList.Panel_BuildingMenu.SetActive(false);
				LandCamera.Instance.ScrollSmooth(building.GetPosition());
				// Zooms to 15 over 1 second while both cameras scroll to the blacksmith.
				LandCamera.Instance.ChangeZoomSmooth(BUILDING_SELECT_ZOOM_VALUE, BUILDING_SELECT_ZOOM_TIME);
				Parent.HideTalkBox();

				Parent.WorldCamera.ScrollSmooth(building.GetPosition(), 0.5f);
				Parent.ShowIndicator(building.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 50f, 0f));
				
				// 변경가능하도록 세팅
				UIButtonMessage.ListEnableBtn = Parent.gameObject;	
			}
		}
		// 작업 버튼 클릭
		else if(eEvent == StoryEvent_SoldierUpgrade.SubEvent.ClickSoldierLevelUp)
		{
			// Work button, looked up through the blacksmith building menu panel.
			GameObject tProductMenuObject = Parent.FindWithHierarchy("UI Root (_Town Menu)", "Panel (BuildingMenu_BlackSmith)", "2_Work Button", true);
			
			if(tProductMenuObject != null)
			{
				Parent.ShowIndicator(tProductMenuObject.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f));
				
				// 변경가능하도록 세팅
				UIButtonMessage.ListEnableBtn = tProductMenuObject;
			}
		}
		// 레벨업 버튼 누를때
		else if(eEvent == StoryEvent_SoldierUpgrade.SubEvent.ClickLevelUp)
		{
			// OK button in the normal level-up data view.
			GameObject tObject = Parent.FindWithHierarchy("LevelUp Data", "Normal Data", "Image Button (OK)", true); 	
			if(tObject != null)
			{
				Parent.ShowIndicator(tObject.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f));
				
				// 변경가능하도록 세팅
				UIButtonMessage.ListEnableBtn = tObject;
			}
		}
		// 강화 승인 버튼 누를때
		else if(eEvent == StoryEvent_SoldierUpgrade.SubEvent.ClickConfirmLevelUp)
		{
			// OK button of the soldier level-up acceptance panel.
			GameObject tObject = Parent.FindWithHierarchy("UI Root (_UI Menu)", "Panel (Soldier LevelUp Accept)", "Image Button (OK)", true); 	
			if(tObject != null)
			{
				Parent.ShowIndicator(tObject.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f));
				
				// 변경가능하도록 세팅
				UIButtonMessage.ListEnableBtn = tObject;
			}
		}
		// 닫기 버튼 누를때
		else if(eEvent == StoryEvent_SoldierUpgrade.SubEvent.ClickClose)
		{
			// 지시자 이동
			Parent.HideTalkBox();

			// Clicking this indicator in the ClickClose step ends the tutorial.
			GameObject go = Parent.FindWithHierarchy("Panel (Menu Base)", "Image Button (Menu Base Close)", false);
			
			if(go != null)
			{
				Parent.ShowIndicator(go.transform, MainTutorial.IndicatorType.LeftToRight, new Vector3(-20f, 0f, 0f), 0f, false);
				
				// 변경가능하도록 세팅
				UIButtonMessage.ListEnableBtn = go;
			}
		}
	}
	#endregion
}
