/// <summary>
/// Trace output of the menu views; written to the log in debug builds only (through MyLog).
/// </summary>
public static class LogSystem
{
    public static void Log(string szMessage)
    {
        MyLog.Log(szMessage);
    }
}
