using System;

/// <summary>
/// Bit tests on [Flags] enums.
/// </summary>
public static class FlagsHelper
{
    /// <summary>
    /// True when any bit of flag is set in flags; an empty flag is never set.
    /// </summary>
    public static bool IsSet<T>(T flags, T flag) where T : struct
    {
        long lFlags = Convert.ToInt64(flags);
        long lFlag = Convert.ToInt64(flag);
        return (lFlags & lFlag) != 0;
    }
}
