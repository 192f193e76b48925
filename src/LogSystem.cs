using UnityEngine;

/// <summary>
/// Trace output of the menu views; written to the log in debug builds only.
/// </summary>
public static class LogSystem
{
    public static void Log(string szMessage)
    {
        if (Debug.isDebugBuild)
            Debug.Log(szMessage);
    }
}
