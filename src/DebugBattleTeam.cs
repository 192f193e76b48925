/// <summary>
/// A hero team set up for a test or tutorial battle: the leader and two supporters.
/// </summary>
[System.Serializable]
public class DebugBattleTeam
{
    public DebugBattleHero LeaderHero = new DebugBattleHero();
    public DebugBattleHero SupportHero1 = new DebugBattleHero();
    public DebugBattleHero SupportHero2 = new DebugBattleHero();
}
