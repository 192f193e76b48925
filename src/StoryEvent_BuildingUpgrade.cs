/*
 * Runs one story tutorial step as a small state machine over SubEvent. It moves forward on
 * building clicks, indicator clicks, and the upgrade start and finish callbacks. DoSubEvent sets
 * up each state, pointing the indicator at the next button and limiting input to it through
 * UIButtonMessage.ListEnableBtn. A building already under upgrade starts at WaitUpgrade,
 * cancelling goes back to SelectBuilding, and EndTutorial clears the menus, talk box, indicator
 * and input limit before reporting the story index to Parent.
 */
using UnityEngine;

/// <summary>
/// Guides the upgrade of the story's building (Event_Building, a table index): select it, press
/// the upgrade button of its menu, confirm in the upgrade window, then wait until the upgrade is
/// finished. It is skipped when no building of that table index is left (already upgraded).
/// </summary>
public class StoryEvent_BuildingUpgrade : MainTutorialBase
{
	private enum SubEvent
	{
		SelectBuilding,
		ClickUpgrade,
		ClickUpgradeOK,
		WaitUpgrade,
	}

	readonly private float BUILDING_SELECT_ZOOM_VALUE = 15.0f;
	readonly private float BUILDING_SELECT_ZOOM_TIME = 1.0f;

	private SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;
	/// <summary>
	/// Set when the step must end without being shown; it is checked and cleared in Update2.
	/// </summary>
	private bool bReserveEnd = false;

	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		bReserveEnd = false;
		mStory = kStory;

		DefaultBuilding kBuilding = GetTargetBuilding();
		if (kBuilding == null)
		{
			// Ended on the next Update2, as the other steps do.
			bReserveEnd = true;
			return false;
		}

		Parent.ConfigureTownButtons(true);

		// An upgrade already under way skips straight to waiting for it to finish.
		mEvent = kBuilding.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE ? SubEvent.WaitUpgrade : SubEvent.SelectBuilding;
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
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.OffAllBuildingMenu(false);
		}

		Parent.HideTalkBox();
		Parent.HideIndicator();
		UIButtonMessage.ListEnableBtn = null;

		// Parent is told which story step finished through its index.
		Parent.OnFinishedSubEvent(mStory.Index);
	}

	public override void ResumeTutorial()
	{
		IsPause = false;

		// On resume the building is looked up again, since its state is read fresh rather than
		// taken from before the pause.
		DefaultBuilding kBuilding = GetTargetBuilding();
		if (kBuilding == null)
		{
			EndTutorial(true);
			return;
		}

		mEvent = kBuilding.BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE ? SubEvent.WaitUpgrade : SubEvent.SelectBuilding;
		DoSubEvent(mEvent);
	}

	private DefaultBuilding GetTargetBuilding()
	{
		return EntityMaster.Instance.GetBuildingByIndex(mStory.Event_Building);
	}

	public override void OnClickSelectBuilding(DefaultBuilding kBuilding)
	{
		base.OnClickSelectBuilding(kBuilding);

		// While waiting, building clicks change nothing.
		if (mEvent == SubEvent.WaitUpgrade)
			return;

		// Only the story's building, matched by table index, moves SelectBuilding on to
		// ClickUpgrade; another click on it in later states does nothing.
		if (kBuilding != null && kBuilding.TableIndex == mStory.Event_Building)
		{
			if (mEvent == SubEvent.SelectBuilding)
			{
				if (Parent.BtnList.Panel_BuildingMenu != null)
					Parent.BtnList.Panel_BuildingMenu.SetActive(true);

				mEvent = SubEvent.ClickUpgrade;
				DoSubEvent(mEvent);
			}
		}
		else if (mEvent != SubEvent.SelectBuilding)
		{
			// Cancelled, or another building was picked: start over.
			mEvent = SubEvent.SelectBuilding;
			DoSubEvent(mEvent);
		}
	}

	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);

		// Indicator clicks move ClickUpgrade to ClickUpgradeOK and ClickUpgradeOK to WaitUpgrade;
		// other states ignore them.
		if (mEvent == SubEvent.ClickUpgrade)
		{
			mEvent = SubEvent.ClickUpgradeOK;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.ClickUpgradeOK)
		{
			mEvent = SubEvent.WaitUpgrade;
			DoSubEvent(mEvent);
		}
	}

	public override void OnCloseBuildUpgradeWindow(bool bFromNetwork)
	{
		base.OnCloseBuildUpgradeWindow(bFromNetwork);

		// The player closed the window instead of confirming.
		if (!bFromNetwork && mEvent == SubEvent.ClickUpgradeOK)
		{
			mEvent = SubEvent.SelectBuilding;
			DoSubEvent(mEvent);
		}
	}

	public override void OnBuildingUpgradeStart(DefaultBuilding kBuilding)
	{
		base.OnBuildingUpgradeStart(kBuilding);

		// An upgrade start moves to waiting from any state, so it also covers a start that skipped
		// the indicator steps.
		if (mEvent != SubEvent.WaitUpgrade)
		{
			mEvent = SubEvent.WaitUpgrade;
			DoSubEvent(mEvent);
		}
	}

	public override void OnBuildingUpgradeFinished(DefaultBuilding kBuilding)
	{
		base.OnBuildingUpgradeFinished(kBuilding);

		// Only a finish seen while waiting ends the step.
		if (mEvent == SubEvent.WaitUpgrade)
		{
			EndTutorial(true);
		}
	}

	private void DoSubEvent(SubEvent eEvent)
	{
		// Each state starts with no input limit, so a state that finds no button leaves every
		// button enabled.
		UIButtonMessage.ListEnableBtn = null;

		if (eEvent == SubEvent.SelectBuilding)
		{
			if (TownMaster.Instance != null)
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}

			if (Parent.BtnList.Panel_BuildingMenu != null)
				Parent.BtnList.Panel_BuildingMenu.SetActive(false);

			Parent.Obj_Background.gameObject.SetActive(false);
			Parent.HideTalkBox();

			DefaultBuilding kBuilding = GetTargetBuilding();
			if (kBuilding != null)
			{
				LandCamera.Instance.ScrollSmooth(kBuilding.GetPosition());
				// The camera scrolls to the building and zooms to 15 over one second.
				LandCamera.Instance.ChangeZoomSmooth(BUILDING_SELECT_ZOOM_VALUE, BUILDING_SELECT_ZOOM_TIME);
				Parent.ShowIndicator(kBuilding.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 50f, 0f));
			}

			// Building selection comes through OnClickSelectBuilding.
			UIButtonMessage.ListEnableBtn = Parent.gameObject;
		}
		else if (eEvent == SubEvent.ClickUpgrade)
		{
			// The upgrade button is found by the name of the method it invokes; if it is not
			// found, no indicator is shown.
			GameObject kBtn = FindButton("InvokeOpenBuildUpgradeWindow");
			if (kBtn != null)
			{
				Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f), 0f, true, true);
				UIButtonMessage.ListEnableBtn = kBtn;
			}
		}
		else if (eEvent == SubEvent.ClickUpgradeOK)
		{
			GameObject kBtn = Parent.BtnList.Btn_BuildingLevelUp;
			if (kBtn != null)
			{
				Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f), 0f, true, true);
				UIButtonMessage.ListEnableBtn = kBtn;
			}
		}
		else if (eEvent == SubEvent.WaitUpgrade)
		{
			Parent.HideIndicator();
			// Input is limited to the tutorial object while the upgrade runs.
			UIButtonMessage.ListEnableBtn = Parent.gameObject;
		}
	}
}
