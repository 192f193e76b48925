/// <summary>
/// Guides a hero evolution: open the hero lobby, pick the story's hero (Event_Hero), open its
/// evolution window and evolve it there (in the tutorial the evolution is played locally with
/// MainTutorial.EvolveHeroIndex); the step ends when the result effect is over. Skipped when the
/// player has no such hero.
/// </summary>
public class StoryEvent_HeroEvolution : StoryEvent_HeroLevelUp
{
	protected override string WindowFunction { get { return "OpenHeroEvolveWindow"; } }

	protected override bool EndsOnLevelUp { get { return false; } }

	protected override bool IsReached(WD_Struct.HeroInfo kHero)
	{
		return false;
	}

	// The local tutorial evolution starts from the story's hero unless one is set already.
	protected override void OnTargetHeroSet()
	{
		if (Parent.EvolveHeroIndex <= 0)
			Parent.EvolveHeroIndex = mStory.Event_Hero;
	}

	// The player does it in the window; the result effect ends the step.
	protected override void ShowInWindow() { }
}
