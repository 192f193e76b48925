using UnityEngine;

/// <summary>
/// Guides the first mini game (the mine's chest game): the mini game view is opened, the player
/// starts the chest game and plays it; the step ends when its window is closed after the game.
/// </summary>
public class StoryEvent_MiniGame_1 : MainTutorialBase
{
	private enum SubEvent
	{
		StartGame,
		PlayGame,
		CloseGame,
	}

	private SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;

	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		mStory = kStory;
		mEvent = SubEvent.StartGame;

		Parent.ConfigureTownButtons(true);
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.MiniGame);
		}

		DoSubEvent(mEvent);
		return true;
	}

	public override void EndTutorial(bool bSendStep = true)
	{
		Parent.HideTalkBox();
		Parent.HideIndicator();
		UIButtonMessage.ListEnableBtn = null;

		Parent.OnFinishedSubEvent(mStory.Index);
	}

	public override void ResumeTutorial()
	{
		IsPause = false;
		DoSubEvent(mEvent);
	}

	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);

		if (mEvent == SubEvent.StartGame)
		{
			mEvent = SubEvent.PlayGame;
			DoSubEvent(mEvent);
		}
	}

	public override void OnEndMiniGame1()
	{
		base.OnEndMiniGame1();

		mEvent = SubEvent.CloseGame;
		DoSubEvent(mEvent);
	}

	public override void OnCloseMiniGame1Window()
	{
		base.OnCloseMiniGame1Window();

		if (mEvent != SubEvent.StartGame)
		{
			EndTutorial(true);
		}
	}

	private void DoSubEvent(SubEvent eEvent)
	{
		UIButtonMessage.ListEnableBtn = null;
		Parent.Obj_Background.gameObject.SetActive(false);
		Parent.HideTalkBox();

		if (eEvent == SubEvent.StartGame)
		{
			GameObject kBtn = FindButton("StartGetCard");
			if (kBtn != null)
			{
				Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f), 0f, false, true);
				UIButtonMessage.ListEnableBtn = kBtn;
			}
		}
		else
		{
			// The game and its result window are played freely.
			Parent.HideIndicator();
		}
	}
}
