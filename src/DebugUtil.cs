using System.Collections.Generic;

/// <summary>
/// Debug lines gathered during a battle turn; the battle clears them at each synchronised turn.
/// </summary>
public static class DebugUtil
{
    public static List<string> LogList = new List<string>();
}
