using UnityEngine;

/// <summary>
/// Trace output of the town views; written to the log in debug builds only. LogSystem (menu views)
/// and ReaLDebug (network requests) write through here.
/// </summary>
public static class MyLog
{
    public static void Log(object kMessage)
    {
        if (Debug.isDebugBuild)
            Debug.Log(kMessage);
    }
}
