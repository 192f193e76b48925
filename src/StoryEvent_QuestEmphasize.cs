using UnityEngine;

/// <summary>
/// Points out the quest button, then ends itself after DELAY_TIME seconds through a delayed call;
/// the player does not need to click.
/// </summary>
public class StoryEvent_QuestEmphasize : MainTutorialBase
{
	private enum SubEvent
	{
		Start = 0,
		End,
	}

	readonly private float DELAY_TIME = 2.5f;

	private TBL.WD_TutorialStory.Story.Values mStory;

	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		mStory = kStory;

		Parent.ConfigureTownButtons(true);
		DoSubEvent(SubEvent.Start);
		UIButtonMessage.ListEnableBtn = Parent.gameObject;
		Parent.IsEnableToSelectBuilding = false;
		// Like the other emphasis steps, it finishes later through the delayed call.
		return false;
	}

	public override void EndTutorial(bool bSendStep)
	{
		UIButtonMessage.ListEnableBtn = null;
		Parent.IsEnableToSelectBuilding = true;

		Parent.Hide2DIndicator();
		Parent.OnFinishedSubEvent(mStory.Index);
	}

	public override void OnFinishedDelayCall(int iElement)
	{
		if (iElement == (int)SubEvent.End)
		{
			EndTutorial(true);
		}
	}

	private void DoSubEvent(SubEvent eType)
	{
		UIButtonMessage.ListEnableBtn = null;
		Parent.DeleteButtonMessage();

		if (eType == SubEvent.Start)
		{
			Parent.Hide2DIndicator();

			if (TownMaster.Instance != null)
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}

			GameObject kQuest = Parent.BtnList.BtnQuest != null ? Parent.BtnList.BtnQuest : Parent.BtnList.BtnMainQuest;
			if (kQuest != null)
				Parent.Show2DIndicator(kQuest.transform, new Vector3(0f, 10f, 0f));

			Parent.OnDelayedCall((int)SubEvent.End, DELAY_TIME);

			UIButtonMessage.ListEnableBtn = Parent.gameObject;
		}
	}
}
