using UnityEngine;

/// <summary>
/// Guides a hero level up: open the hero lobby, pick the story's hero (Event_Hero), open its level
/// up window, put in all the soul it can take and press level up; the step ends when the level up
/// is done. Skipped when the player has no such hero, or one already at Event_Level.
/// The grade up and evolution steps take the same path to their own window.
/// </summary>
public class StoryEvent_HeroLevelUp : MainTutorialBase
{
	protected enum SubEvent
	{
		ClickHeroLobby,
		SelectHero,
		ClickWindowMenu,
		InWindow,
	}

	private SubEvent mEvent;
	protected TBL.WD_TutorialStory.Story.Values mStory;

	// The hero menu's button that opens the step's window.
	protected virtual string WindowFunction { get { return "OpenHeroLevelUpWindow"; } }

	// True when the level up ends the step; otherwise the window's result effect ends it.
	protected virtual bool EndsOnLevelUp { get { return true; } }

	// Whether the player's hero of the story already has what the step gives.
	protected virtual bool IsReached(WD_Struct.HeroInfo kHero)
	{
		return mStory.Event_Level > 0 && kHero.m_byLevel >= mStory.Event_Level;
	}

	protected virtual void OnTargetHeroSet() { }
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
		OnTargetHeroSet();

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

		foreach (WD_Struct.HeroInfo kHero in UserDataManager.Instance.MyHeroList.elementVector)
		{
			if (kHero.m_nUnitIndex == mStory.Event_Hero && IsReached(kHero))
				return true;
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
		else if (mEvent == SubEvent.ClickWindowMenu)
		{
			mEvent = SubEvent.InWindow;
			DoSubEvent(mEvent);
		}
	}

	public override void OnSelectLobbyHero(WD_Struct.HeroInfo kInfo)
	{
		base.OnSelectLobbyHero(kInfo);

		if (mEvent == SubEvent.SelectHero && kInfo != null && kInfo.m_nUnitIndex == mStory.Event_Hero)
		{
			mEvent = SubEvent.ClickWindowMenu;
			DoSubEvent(mEvent);
		}
	}

	public override void OnCompleteHeroLevelUp(bool MaxLevel)
	{
		base.OnCompleteHeroLevelUp(MaxLevel);

		if (mEvent == SubEvent.InWindow && EndsOnLevelUp)
		{
			EndTutorial(true);
		}
	}

	public override void OnCompleteEffect()
	{
		base.OnCompleteEffect();

		if (mEvent == SubEvent.InWindow && !EndsOnLevelUp)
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
		else if (eEvent == SubEvent.ClickWindowMenu)
		{
			ShowButton(FindButton(WindowFunction));
		}
		else if (eEvent == SubEvent.InWindow)
		{
			Parent.HideIndicator();
			ShowInWindow();
		}
	}

	// Points at what the player presses in the open window.
	protected virtual void ShowInWindow()
	{
		HeroManageLevelUpView kView = HeroManageLevelUpView.Instance;
		if (kView != null && kView.Btn_LevelUp != null)
		{
			kView.MaxInputSoul();
			Parent.ShowIndicator(kView.Btn_LevelUp.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f), 0f, false, false);
			UIButtonMessage.ListEnableBtn = kView.Btn_LevelUp.gameObject;
		}
	}

	private void ShowButton(GameObject kBtn)
	{
		if (kBtn == null)
			return;

		Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 20f, 0f), 0f, false, true);
		UIButtonMessage.ListEnableBtn = kBtn;
	}
}
