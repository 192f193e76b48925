using UnityEngine;

/// <summary>
/// Trace output of the town views; written to the log in debug builds only.
/// </summary>
public static class MyLog
{
    public static void Log(string szMessage)
    {
        if (Debug.isDebugBuild)
            Debug.Log(szMessage);
    }
}
