/*
 * Runs one tutorial step as a small state machine over SubEvent. StartStoryEvent either defers an
 * end, or marks the target hero and shows the first pointer. After that, OnClickIndicator and
 * OnOpenTeamPosMyHeroList advance mEvent, and DoSubEvent redraws the pointer and the one clickable
 * button for the new state. Update2 ends the step through EndTutorial once any copy of the hero
 * sits in a team, whichever button was pressed last.
 */
using UnityEngine;

/// <summary>
/// Guides putting the story's hero (Event_Hero) into a hero team: open the hero lobby, open the
/// team slot's hero list, pick the hero there; the step ends once the hero is a team member.
/// Skipped when the player has no such hero or it is in a team already.
/// </summary>
public class StoryEvent_HeroPlace : MainTutorialBase
{
	private enum SubEvent
	{
		ClickHeroLobby,
		OpenHeroList,
		SelectHero,
		WaitPlace,
	}

	/// <summary>
	/// Current sub-step; ClickHeroLobby is also the idle state after EndTutorial, and Update2 skips
	/// the placement check while it holds.
	/// </summary>
	private SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;
	/// <summary>
	/// Set when StartStoryEvent skips the step, so the end runs on the next Update2 instead of
	/// inside the start call.
	/// </summary>
	private bool bReserveEnd = false;

	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		bReserveEnd = false;
		mStory = kStory;
		mEvent = SubEvent.ClickHeroLobby;

		// Skips when the player owns no copy (count 0) or a copy is already placed; returning
		// false tells the caller nothing was shown.
		if (UserDataManager.Instance.GetHeroCount(mStory.Event_Hero) == 0 || IsPlaced())
		{
			bReserveEnd = true;
			return false;
		}

		// Only the unit index is filled in; the other HeroInfo fields keep their defaults.
		Parent.mTutorialTargetHero = new WD_Struct.HeroInfo();
		Parent.mTutorialTargetHero.m_nUnitIndex = mStory.Event_Hero;

		Parent.ConfigureTownButtons(true);
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.CloseTeamBuffGuide();
			TownMaster.Instance.ChangeTownMenuForTutorial();
		}

		DoSubEvent(mEvent);
		return true;
	}

	public override void Update2(float fDeltaTime)
	{
		base.Update2(fDeltaTime);

		// A deferred skip is handled first; otherwise placement is polled every frame while not
		// paused and past the lobby click.
		if (bReserveEnd)
		{
			bReserveEnd = false;
			EndTutorial(true);
		}
		else if (!IsPause && mEvent != SubEvent.ClickHeroLobby && IsPlaced())
		{
			EndTutorial(true);
		}
	}

	public override void EndTutorial(bool bSendStep = true)
	{
		// Update2 stops checking once the step is over.
		mEvent = SubEvent.ClickHeroLobby;

		Parent.mTutorialTargetHero = null;
		Parent.mTutorialTargetHeroName = string.Empty;
		Parent.HideTalkBox();
		Parent.HideIndicator();
		UIButtonMessage.ListEnableBtn = null;

		Parent.OnFinishedSubEvent(mStory.Index);
	}

	public override void ResumeTutorial()
	{
		// Re-runs DoSubEvent for the saved state, so the pointer and the enabled button come back
		// after a pause.
		IsPause = false;
		DoSubEvent(mEvent);
	}

	private bool IsPlaced()
	{
		// True if any owned copy with the story's unit index is a team member; with two copies,
		// one placed copy is enough.
		foreach (WD_Struct.HeroInfo kHero in UserDataManager.Instance.MyHeroList.elementVector)
		{
			if (kHero.m_nUnitIndex == mStory.Event_Hero && UserDataManager.Instance.IsTeamMember(kHero.m_nUnitDBKey))
				return true;
		}
		return false;
	}

	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);

		if (mEvent == SubEvent.ClickHeroLobby)
		{
			mEvent = SubEvent.OpenHeroList;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.SelectHero)
		{
			mEvent = SubEvent.WaitPlace;
			DoSubEvent(mEvent);
		}
	}

	public override void OnOpenTeamPosMyHeroList()
	{
		base.OnOpenTeamPosMyHeroList();

		if (mEvent == SubEvent.OpenHeroList)
		{
			mEvent = SubEvent.SelectHero;
			DoSubEvent(mEvent);
		}
	}

	private void DoSubEvent(SubEvent eEvent)
	{
		// Each state starts from a blank slate (no enabled button, background or talk box), and a
		// branch below re-enables one target.
		UIButtonMessage.ListEnableBtn = null;
		Parent.Obj_Background.gameObject.SetActive(false);
		Parent.HideTalkBox();

		if (eEvent == SubEvent.ClickHeroLobby)
		{
			GameObject kBtn = Parent.BtnList.BtnHeroLobby;
			if (kBtn != null)
			{
				Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 20f, 0f), 0f, false, true);
				UIButtonMessage.ListEnableBtn = kBtn;
			}
		}
		else if (eEvent == SubEvent.OpenHeroList)
		{
			// An empty team slot of the lobby opens the hero list (OnOpenTeamPosMyHeroList).
			Parent.HideIndicator();
			Parent.IsEnableToSelectLobbyHero = true;
			UIButtonMessage.ListEnableBtn = Parent.gameObject;
		}
		else if (eEvent == SubEvent.SelectHero)
		{
			Parent.HideIndicator();

			HallOfHeroListItemView kItem = null;
			if (TownMaster.Instance != null && TownMaster.Instance._HeroManageViewController != null)
			{
				// Takes the first non-null list entry whose hero has the story's unit index; if
				// none matches, no pointer is shown and ListEnableBtn stays null.
				kItem = TownMaster.Instance._HeroManageViewController.List_HallOfHeroView.Find(x => x != null && x.HeroInfo.m_nUnitIndex == mStory.Event_Hero);
			}

			if (kItem != null && kItem.Msg_SelectHero != null)
			{
				Parent.ShowIndicator(kItem.Msg_SelectHero.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 20f, 0f), 0f, false, true);
				UIButtonMessage.ListEnableBtn = kItem.Msg_SelectHero.gameObject;
			}
		}
		else if (eEvent == SubEvent.WaitPlace)
		{
			Parent.HideIndicator();
		}
	}
}
