/// <summary>
/// Guides a hero grade up (strengthening): open the hero lobby, pick the story's hero
/// (Event_Hero), open its grade up window and grade it up there; the step ends when the result
/// effect is over. Skipped when the player has no such hero, or one already at Event_Grade.
/// </summary>
public class StoryEvent_HeroStrength : StoryEvent_HeroLevelUp
{
	protected override string WindowFunction { get { return "OpenHeroGradeUpWindow"; } }

	protected override bool EndsOnLevelUp { get { return false; } }

	protected override bool IsReached(WD_Struct.HeroInfo kHero)
	{
		return mStory.Event_Grade > 0 && kHero.m_byGrade >= mStory.Event_Grade;
	}

	// The player does it in the window; the result effect ends the step.
	protected override void ShowInWindow() { }
}
