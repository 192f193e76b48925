using UnityEngine;

/// <summary>
/// Guides a hero grade up (strengthening): open the hero lobby, pick the story's hero
/// (Event_Hero), open its grade up window and grade it up there; the step ends when the result
/// effect is over. Skipped when the player has no such hero, or one already at Event_Grade.
/// </summary>
public class StoryEvent_HeroStrength : MainTutorialBase
{
	private enum SubEvent
	{
		ClickHeroLobby,
		SelectHero,
		ClickGradeUpMenu,
		DoGradeUp,
	}

	private SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;
	private bool bReserveEnd = false;

	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		bReserveEnd = false;
		mStory = kStory;
		mEvent = SubEvent.ClickHeroLobby;

		if (IsCompleted())
		{
			bReserveEnd = true;
			return false;
		}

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
		if (bReserveEnd)
		{
			bReserveEnd = false;
			EndTutorial(true);
		}
	}

	public override void EndTutorial(bool bSendStep = true)
	{
		Parent.mTutorialTargetHero = null;
		Parent.mTutorialTargetHeroName = string.Empty;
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

	private bool IsCompleted()
	{
		if (UserDataManager.Instance.GetHeroCount(mStory.Event_Hero) == 0)
			return true;

		if (mStory.Event_Grade > 0)
		{
			foreach (WD_Struct.HeroInfo kHero in UserDataManager.Instance.MyHeroList.elementVector)
			{
				if (kHero.m_nUnitIndex == mStory.Event_Hero && kHero.m_byGrade >= mStory.Event_Grade)
					return true;
			}
		}
		return false;
	}

	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);

		if (mEvent == SubEvent.ClickHeroLobby)
		{
			mEvent = SubEvent.SelectHero;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.ClickGradeUpMenu)
		{
			mEvent = SubEvent.DoGradeUp;
			DoSubEvent(mEvent);
		}
	}

	public override void OnSelectLobbyHero(WD_Struct.HeroInfo kInfo)
	{
		base.OnSelectLobbyHero(kInfo);

		if (mEvent == SubEvent.SelectHero && kInfo != null && kInfo.m_nUnitIndex == mStory.Event_Hero)
		{
			mEvent = SubEvent.ClickGradeUpMenu;
			DoSubEvent(mEvent);
		}
	}

	public override void OnCompleteEffect()
	{
		base.OnCompleteEffect();

		if (mEvent == SubEvent.DoGradeUp)
		{
			EndTutorial(true);
		}
	}

	private void DoSubEvent(SubEvent eEvent)
	{
		UIButtonMessage.ListEnableBtn = null;
		Parent.Obj_Background.gameObject.SetActive(false);
		Parent.HideTalkBox();

		if (eEvent == SubEvent.ClickHeroLobby)
		{
			ShowButton(Parent.BtnList.BtnHeroLobby);
		}
		else if (eEvent == SubEvent.SelectHero)
		{
			// The hero is picked in the lobby and comes back through OnSelectLobbyHero.
			Parent.HideIndicator();
			Parent.IsEnableToSelectLobbyHero = true;
			UIButtonMessage.ListEnableBtn = Parent.gameObject;
		}
		else if (eEvent == SubEvent.ClickGradeUpMenu)
		{
			ShowButton(FindButton("OpenHeroGradeUpWindow"));
		}
		else if (eEvent == SubEvent.DoGradeUp)
		{
			// The player does it in the window; the result effect ends the step.
			Parent.HideIndicator();
		}
	}

	private void ShowButton(GameObject kBtn)
	{
		if (kBtn == null)
			return;

		Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 20f, 0f), 0f, false, true);
		UIButtonMessage.ListEnableBtn = kBtn;
	}

	// The shown button that sends szFunction.
	private static GameObject FindButton(string szFunction)
	{
		foreach (UIButtonMessage kMsg in Object.FindObjectsOfType<UIButtonMessage>())
		{
			if (kMsg.functionName == szFunction && kMsg.gameObject.activeInHierarchy)
				return kMsg.gameObject;
		}
		return null;
	}
}
