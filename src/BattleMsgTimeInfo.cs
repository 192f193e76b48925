using System;

/// <summary>
/// When a battle ended, kept per battle number for the battle message list.
/// </summary>
public class BattleMsgTimeInfo
{
    public long BattleNumber;
    public TimeSpan EndBattleTime;
}
