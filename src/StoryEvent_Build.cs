/*
 * Runs a build-a-building tutorial step as a small state machine over SubEvent. StartStoryEvent
 * turns the story's building into a base index, then either queues an immediate end (when overlap
 * checking is on and the player already owns one) or enters ClickBuild. Parent tutorial callbacks
 * move mEvent forward or back and call DoSubEvent, which sets the button whitelist in
 * UIButtonMessage.ListEnableBtn and places indicators. The step ends when a building with the
 * story's table index changes state, or on resume if such a building already exists; EndTutorial
 * then re-enables building selection and reports the story index to Parent.
 */
using UnityEngine;
using TBL;

public class StoryEvent_Build : MainTutorialBase
{
	public enum SubEvent
	{
		ClickBuild,
		SelectBuilding,
		BuildMakeMode,
		WaitBuildComplete,
		BuildComplete,

		TutorialEnd //Not Used
	}

	private SubEvent mEvent;
	private WD_TutorialStory.Story.Values mStory;

	/// <summary>
	/// Base index of the story's building, used for the ownership check, the resume lookup and as
	/// the only constructible building offered in the build shop.
	/// </summary>
	private int mBaseBuildingIndex = 0;

	/// <summary>
	/// Set when the building is already owned, so the end runs from Update2 on the next update
	/// rather than during the start call.
	/// </summary>
	private bool bReserveEnd = false;

	public bool StartStoryEvent(WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		bReserveEnd = false;
		
		mStory = kStory;
		mEvent = SubEvent.ClickBuild;

		WD_Building.BuildingBase.Values kBase = TableManager.GetBuildingBaseByTableIndex (kStory.Event_Building);
		mBaseBuildingIndex = kBase.BaseBuildingIndex;

		// Returning false here leaves Parent untouched; true means the step started or was
		// finished at once by the quick tutorial.
		if (bCheckOverlapped && UserDataManager.Instance.IsBuildingHave (mBaseBuildingIndex)) {
			bReserveEnd = true;
			return false;
		}

		Parent.ConfigureTownButtons (true);

		Parent.Obj_Background.gameObject.SetActive (true);
		Parent.IsEnableToSelectBuilding = false;

		if (!GlobalData.Instance.UseQuickTutorial) 
		{
			DoSubEvent (mEvent);
		}
		else 
		{
			EndTutorial(true);
		}
		return true;
	}

	public override void Update2(float fDeltaTime)
	{
		base.Update2(fDeltaTime);

		// Cleared after ending so EndTutorial is reported only once.
		if (bReserveEnd) {
			EndTutorial(true);
			bReserveEnd = false;
		}
	}

	public override void EndTutorial(bool bSendStep = true)
	{
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.OffAllBuildingMenu(false);
		}

		Parent.IsEnableToSelectBuilding = true;
		Parent.BuildingMakePos = Vector3.zero;

		UIButtonMessage.ListEnableBtn = null;
		
		Parent.OnFinishedSubEvent(mStory.Index);
	}

	public override void ResumeTutorial()
	{
		IsPause = false;

		// If a building of this base index already exists the step is done; otherwise the flow
		// restarts from ClickBuild.
		DefaultBuilding building = EntityMaster.Instance.GetBuildingByBaseIndex (mBaseBuildingIndex);
		if (building != null) {
			EndTutorial(true);
			return;
		}

		mEvent = SubEvent.ClickBuild;
		DoSubEvent (mEvent);
	}

	public override void OnClickNextStep(GameObject kObject)
	{
		base.OnClickNextStep(kObject);

		// At BuildComplete the next-step click ends the step; at any other stage it replays that
		// stage's setup.
		if (mEvent == SubEvent.BuildComplete)
			EndTutorial(true);
		else
			DoSubEvent(mEvent);
	}

	public override void OnClickIndicator(GameObject kObject)
	{
		if (mEvent == SubEvent.ClickBuild)
		{
			mEvent = SubEvent.SelectBuilding;
			DoSubEvent(mEvent);
		}
	}
	
	public override void OnClickBackButton(GameObject kObject)
	{
		base.OnClickBackButton(kObject);

		// Relies on enum order: every stage after ClickBuild goes back to it, while ClickBuild
		// itself ignores the back button.
		if (mEvent > SubEvent.ClickBuild )
		{
			mEvent = SubEvent.ClickBuild;
			DoSubEvent(mEvent);
		}
	}

	public override void OnClickOtherButton(GameObject kObject)
	{
	}

	public override void OnClickStartBuild(GameObject kObject)
	{
		base.OnClickStartBuild(kObject);

		mEvent = SubEvent.BuildMakeMode;
		DoSubEvent(mEvent);
	}
	
	public override void OnClickAcceptBuild(GameObject kObject)
	{
		base.OnClickAcceptBuild(kObject);

		mEvent = SubEvent.WaitBuildComplete;
		DoSubEvent(mEvent);
	}

	public override void OnClickCancelBuild(GameObject kObject)
	{
		base.OnClickCancelBuild(kObject);
		
		mEvent = SubEvent.ClickBuild;
		DoSubEvent(mEvent);
	}

	public override void OnChangeBuildingState(DefaultBuilding kBuilding)
	{
		base.OnChangeBuildingState(kBuilding);

		// Only the exact table index from the story counts, not the base index, so state changes
		// of other buildings are ignored.
		if (kBuilding.TableIndex != mStory.Event_Building)
			return;

		mEvent = SubEvent.BuildComplete;
		DoSubEvent(mEvent);		
	}
	
	private void DoSubEvent(SubEvent eType)
	{
		// Cleared first so no whitelist carries over; BuildMakeMode sets none and leaves it null.
		UIButtonMessage.ListEnableBtn = null;

		if (eType == SubEvent.ClickBuild)
		{
			if (TownMaster.Instance != null)
			{
				TownMaster.Instance.ChangeTownMenuForTutorial();
			}

			Parent.Obj_Background.gameObject.SetActive(false);
			Parent.BtnList.BtnBuild.SetActive(true);

			Parent.ShowIndicator(Parent.BtnList.BtnBuild.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 50f, 0f), 0f);

			UIButtonMessage.ListEnableBtn = Parent.BtnList.BtnBuild;

			Parent.ConstructableBuildingBaseIndex = mBaseBuildingIndex;

			// The position is used only when both coordinates are nonzero, e.g. (5, 0) falls back
			// to Vector3.zero; story Y becomes world z, height fixed at 0.02.
			if (mStory.Event_BuildingPosX != 0 && mStory.Event_BuildingPosY != 0)
				Parent.BuildingMakePos = new Vector3(mStory.Event_BuildingPosX, 0.02f, mStory.Event_BuildingPosY);
			else
				Parent.BuildingMakePos = Vector3.zero;
		}
		else if (eType == SubEvent.SelectBuilding)
		{
			// If the shop button is not found, no indicator is shown and the whitelist stays null.
			BuildShopBtnView view = TownMaster.Instance._BuildController._BuildViewController.GetBuildShopwBtnByBaseIndex(Parent.ConstructableBuildingBaseIndex);
			if (view != null)
			{
				Parent.ShowIndicatorForBuildShopBtnView(view, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 100f, 0f));
				UIButtonMessage.ListEnableBtn = view.SelectButton;
			}
		}
		else if (eType == SubEvent.BuildMakeMode)
		{
			GameObject obj = Parent.FindWithHierarchy("UI Root (_Game Play)", "AcceptButton");
			if (obj != null)
			{
				Parent.ShowIndicator(obj.transform, MainTutorial.IndicatorType.RightToLeft, new Vector3(0f, 30f, 0f));
			}
		}
		else if (eType == SubEvent.WaitBuildComplete)
		{
			Parent.HideIndicator();

			// Only Parent's own object stays clickable while the build completes.
			UIButtonMessage.ListEnableBtn = Parent.gameObject;
		}
		else if (eType == SubEvent.BuildComplete)
		{
			Parent.HideIndicator();

			EndTutorial();
		}
	}
}
