/*
 * Highlights resource buttons for a fixed time. Starting configures the town buttons and runs the
 * Start step, which puts a 2D indicator on the gold button and schedules a delayed call carrying
 * the End value after DELAY_TIME seconds. OnFinishedDelayCall then ends the tutorial when it
 * receives End; any other value is cast back to a step and run, and Start2 points at the mana
 * button. While a step is shown, only the parent object accepts button messages and building
 * selection is blocked.
 */
using UnityEngine;

public class StoryEvent_ResourceEmphasize : MainTutorialBase
{
	#region ENUM
	public enum SubEvent
	{
		Start = 0,
		Start2,
		End,
	}
	#endregion

	#region CONSTANT
	/// <summary>
	/// Seconds each highlight stays up before End fires.
	/// </summary>
	readonly private float DELAY_TIME = 2.5f;
	#endregion
	
	#region MEMBER
	private StoryEvent_ResourceEmphasize.SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;
	#endregion

	#region MAIN
	public StoryEvent_ResourceEmphasize() {}

	// start storyEvent
	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		mStory = kStory;
		mEvent = StoryEvent_ResourceEmphasize.SubEvent.Start;
		
		// 마을 버튼 설정
		Parent.ConfigureTownButtons(true);

		DoSubEvent(mEvent);
		UIButtonMessage.ListEnableBtn = Parent.gameObject;
		Parent.IsEnableToSelectBuilding = false;
		// Returns false in every case.
		return false;
	}
		
	// end tutorial
	public override void EndTutorial(bool bSendStep)
	{
		UIButtonMessage.ListEnableBtn = null;
		Parent.IsEnableToSelectBuilding = true;
		
		// Hides the resource emphasis object, reports the story index and removes the 2D
		// indicator.
		Parent.Obj_ResourceEmphasize.SetActive(false);
				
		Parent.OnFinishedSubEvent(mStory.Index);
		Parent.Hide2DIndicator();
	}
	#endregion
	
	#region OverrideEvent
	public override void OnFinishedDelayCall(int iElement)
	{
		// End is 2, so a delayed call carrying 2 finishes the tutorial.
		if(iElement == (int)StoryEvent_ResourceEmphasize.SubEvent.End)
		{
			EndTutorial(true);
		}
		else
		{
			// Other values map to steps; for example, 1 runs Start2.
			mEvent = (StoryEvent_ResourceEmphasize.SubEvent)iElement;
			DoSubEvent(mEvent);
		}
	}
	#endregion

	#region EventHandler
	// Sub Event 처리기
	private void DoSubEvent(StoryEvent_ResourceEmphasize.SubEvent eType)
	{
		UIButtonMessage.ListEnableBtn = null;
		// Clears the allowed button and pending button messages before drawing a new step.
		Parent.DeleteButtonMessage();

		if(eType == StoryEvent_ResourceEmphasize.SubEvent.Start)
		{
			// 이전 지시자 모두 삭제
			Parent.Hide2DIndicator();
				
			// 마을 버튼 설정
			if(TownMaster.Instance!= null)
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}
			
		
			// 지시자 표시
			if(Parent.BtnList.Btn_MainGold != null)		Parent.Show2DIndicator(Parent.BtnList.Btn_MainGold.transform, new Vector3(120f, -20f, 0f));
		
			// 특정 시간대 후 End subEvent 실행
			Parent.OnDelayedCall((int)StoryEvent_ResourceEmphasize.SubEvent.End, DELAY_TIME);
			
			// 변경가능하도록 세팅
			UIButtonMessage.ListEnableBtn = Parent.gameObject;	
		}
		else if(eType == StoryEvent_ResourceEmphasize.SubEvent.Start2)
		{
			// 이전 지시자 모두 삭제
			Parent.Hide2DIndicator();
				
			// 마을 버튼 설정
			if(TownMaster.Instance!= null)
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}
					
			// 지시자 표시
			if(Parent.BtnList.Btn_MainMana != null)		Parent.Show2DIndicator(Parent.BtnList.Btn_MainMana.transform, new Vector3(0f, 10f, 0f));
		
			// 특정 시간대 후 End subEvent 실행
			Parent.OnDelayedCall((int)StoryEvent_ResourceEmphasize.SubEvent.End, DELAY_TIME);
			
			// 변경가능하도록 세팅
			UIButtonMessage.ListEnableBtn = Parent.gameObject;	
		}
	}
	#endregion
}
