/// <summary>
/// A unit set up for a test or tutorial battle (MainTutorial.kTutorialDefenceHeroes).
/// </summary>
[System.Serializable]
public class DebugBattleSoldier
{
}
