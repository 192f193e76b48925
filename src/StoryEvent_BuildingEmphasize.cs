/*
 * Points out one building: on start it moves the 3D emphasis marker to the story's building,
 * scrolls the camera there and schedules delayed call id 1 after DELAY_TIME seconds. When Parent
 * reports that call finished, EndTutorial hides the marker and reports the story index.
 * StartStoryEvent returns false in every case.
 */
using UnityEngine;
using TBL;

public class StoryEvent_BuildingEmphasize : MainTutorialBase
{
	public enum SubEvent
	{
		Start,
		End,
	}

	private SubEvent mEvent;
	private WD_TutorialStory.Story.Values mStory;

	private const float DELAY_TIME = 2.0f;

	public bool StartStoryEvent(WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		mStory = kStory;
		mEvent = SubEvent.Start;

		Parent.IsEnableToSelectBuilding = false;
		// DoSubEvent clears this whitelist and sets it again after its setup.
		UIButtonMessage.ListEnableBtn = Parent.gameObject;

		DoSubEvent (mEvent);
		return false;
	}
	
	public override void EndTutorial(bool bSendStep)
	{
		Parent.Obj_3DEmphasis.SetActive(false);

		Parent.IsEnableToSelectBuilding = true;
		UIButtonMessage.ListEnableBtn = null;
		
		Parent.OnFinishedSubEvent(mStory.Index);
	}

	public override void OnFinishedDelayCall(int iElement)
	{
		// Id 1 matches the call scheduled in DoSubEvent; other ids are ignored.
		if (iElement == 1)
		{
			EndTutorial(true);
		}
	}
		
	private void DoSubEvent(SubEvent eType)
	{
		UIButtonMessage.ListEnableBtn = null;
		Parent.DeleteButtonMessage ();
		
		if (eType == SubEvent.Start)
		{
			if (TownMaster.Instance != null)
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}

			Parent.Obj_Background.gameObject.SetActive(false);

			
			DefaultBuilding building = EntityMaster.Instance.GetBuildingByIndex(mStory.Event_Building);
			// With no building at that index, marker and scroll are skipped but the delay still
			// ends the step.
			if (building != null) {
				
				Parent.Obj_3DEmphasis.transform.position = building.GetPosition ();
				Parent.Obj_3DEmphasis.SetActive(true);
				
				Parent.WorldCamera.ScrollSmooth(building.GetPosition (), 0.5f);
			}
			
			Parent.OnDelayedCall (1, DELAY_TIME);

			UIButtonMessage.ListEnableBtn = Parent.gameObject;
		}
	}
}
