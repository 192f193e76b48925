using UnityEngine;

/// <summary>
/// Asks the player for a nickname: the tutorial's nick panel stays up until the nickname is made
/// (its OK button sends MainTutorial.OnClickMakeNick; OnCreatedNick follows the server's yes).
/// Skipped when the nickname exists already.
/// </summary>
public class StoryEvent_MakeNick : MainTutorialBase
{
	private TBL.WD_TutorialStory.Story.Values mStory;
	private bool bReserveEnd = false;

	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		bReserveEnd = false;
		mStory = kStory;

		if (GameData.Instance.IsCreatedNickName)
		{
			bReserveEnd = true;
			return false;
		}

		ShowNickPanel();
		return true;
	}

	public override void Update2(float fDeltaTime)
	{
		base.Update2(fDeltaTime);
		if (bReserveEnd)
		{
			bReserveEnd = false;
			EndTutorial(true);
		}
	}

	public override void EndTutorial(bool bSendStep = true)
	{
		Parent.ShowNickPanel(false);
		Parent.HideTalkBox();
		Parent.HideIndicator();
		UIButtonMessage.ListEnableBtn = null;
		Parent.IsEnableToSelectBuilding = true;

		Parent.OnFinishedSubEvent(mStory.Index);
	}

	public override void ResumeTutorial()
	{
		IsPause = false;

		if (GameData.Instance.IsCreatedNickName)
		{
			EndTutorial(true);
			return;
		}
		ShowNickPanel();
	}

	// The panel's own buttons and input are the only way on.
	public override void OnClickOtherButton(GameObject kObject)
	{
	}

	public override void OnCreatedNick()
	{
		base.OnCreatedNick();
		EndTutorial(true);
	}

	private void ShowNickPanel()
	{
		Parent.HideIndicator();
		Parent.HideTalkBox();
		Parent.IsEnableToSelectBuilding = false;
		if (Parent.Label_ErrorForMakeNick != null)
			Parent.Label_ErrorForMakeNick.text = string.Empty;
		Parent.ShowNickPanel(true);
	}
}
