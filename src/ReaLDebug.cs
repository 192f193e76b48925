using UnityEngine;

/// <summary>
/// Trace output of the network requests; written to the log in debug builds only.
/// </summary>
public static class ReaLDebug
{
    public static void Log(object kMessage)
    {
        if (Debug.isDebugBuild)
            Debug.Log(kMessage);
    }
}
