/// <summary>
/// A hero set up for a test or tutorial battle: its DB key in that battle and what it is.
/// </summary>
[System.Serializable]
public class DebugBattleHero
{
    public long HeroDBKey;
    public int HeroIndex;
    public int HeroGrade = 1;
    public int HeroLevel = 1;
    public int HeroTranscendenceLV = 0;
}
