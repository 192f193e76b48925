/*
 * A story tutorial step with three states: point at the special team button, wait while the player
 * loads soldiers, then point at the close button. It moves on from indicator clicks, from the
 * change to the dragon ship view and from each unit count update. IsLoaded decides both whether
 * the step starts at all and when loading is done.
 */
using UnityEngine;

/// <summary>
/// Guides loading the first dragon ship (special team 0) with the story's soldier: open the
/// special team view, load at least Event_SoldierCount (at least one) of Event_Soldier, then close
/// the view. Skipped when the ship already carries them.
/// </summary>
public class StoryEvent_DropShip : MainTutorialBase
{
	private enum SubEvent
	{
		ClickSpecialTeam,
		LoadSoldier,
		ClickClose,
	}

	private SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;
	private bool bReserveEnd = false;

	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		bReserveEnd = false;
		mStory = kStory;
		mEvent = SubEvent.ClickSpecialTeam;

		if (IsLoaded())
		{
			// An already loaded ship ends the step on the next Update2.
			bReserveEnd = true;
			return false;
		}

		Parent.ConfigureTownButtons(true);
		DoSubEvent(mEvent);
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
		Parent.HideTalkBox();
		Parent.HideIndicator();
		UIButtonMessage.ListEnableBtn = null;

		Parent.OnFinishedSubEvent(mStory.Index);
	}

	public override void ResumeTutorial()
	{
		IsPause = false;

		if (IsLoaded())
		{
			EndTutorial(true);
			return;
		}

		// Resuming always restarts from the special team button unless the ship is already loaded.
		mEvent = SubEvent.ClickSpecialTeam;
		DoSubEvent(mEvent);
	}

	private bool IsLoaded()
	{
		RuntimeSoldierInfo kTeam = UserDataManager.Instance.GetTeamSoldierByIndex(0);
		// At least one soldier is always needed, so a table count of 0 still asks for one; e.g.
		// Event_SoldierCount 3 needs team 0 to hold 3 or more of Event_Soldier.
		return kTeam != null && kTeam.UnitIndex == mStory.Event_Soldier && kTeam.UnitCount >= Mathf.Max(1, mStory.Event_SoldierCount);
	}

	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);

		if (mEvent == SubEvent.ClickSpecialTeam)
		{
			mEvent = SubEvent.LoadSoldier;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.ClickClose)
		{
			EndTutorial(true);
		}
	}

	public override void OnChangeViewToDragonShip()
	{
		base.OnChangeViewToDragonShip();

		// Opening the dragon ship view by other means also moves past the first state, so the
		// indicator click is not required.
		if (mEvent == SubEvent.ClickSpecialTeam)
		{
			mEvent = SubEvent.LoadSoldier;
			DoSubEvent(mEvent);
		}
	}

	public override void OnUpdateDragonShipUnitCount(byte byDragonNumber, int iUnitIndex, byte byUnitCount)
	{
		base.OnUpdateDragonShipUnitCount(byDragonNumber, iUnitIndex, byUnitCount);

		// Each update is checked against team 0's stored data, not against the arguments passed
		// in.
		if (mEvent == SubEvent.LoadSoldier && IsLoaded())
		{
			mEvent = SubEvent.ClickClose;
			DoSubEvent(mEvent);
		}
	}

	private void DoSubEvent(SubEvent eEvent)
	{
		UIButtonMessage.ListEnableBtn = null;

		if (eEvent == SubEvent.ClickSpecialTeam)
		{
			if (TownMaster.Instance != null)
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}

			Parent.Obj_Background.gameObject.SetActive(false);
			Parent.HideTalkBox();

			GameObject kBtn = Parent.BtnList.Btn_BalloonManager;
			if (kBtn != null)
			{
				Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f), 0f, false, true);
				UIButtonMessage.ListEnableBtn = kBtn;
			}
		}
		else if (eEvent == SubEvent.LoadSoldier)
		{
			// The special team view is used freely until the ship carries the soldiers.
			Parent.HideIndicator();
		}
		else if (eEvent == SubEvent.ClickClose)
		{
			GameObject kBtn = Parent.FindWithHierarchy("Panel (Menu Base)", "Image Button (Menu Base Close)", false);
			// If the close button is not found, the step ends at once instead of waiting on it.
			if (kBtn == null)
			{
				EndTutorial(true);
				return;
			}

			Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.LeftToRight, new Vector3(-20f, 0f, 0f), 0f, false, true);
			UIButtonMessage.ListEnableBtn = kBtn;
		}
	}
}
