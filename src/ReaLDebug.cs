/// <summary>
/// Trace output of the network requests; written to the log in debug builds only (through MyLog).
/// </summary>
public static class ReaLDebug
{
    public static void Log(object kMessage)
    {
        MyLog.Log(kMessage);
    }
}
