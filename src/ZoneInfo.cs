using System;

/// <summary>
/// One entry of zone.conf: the game server and client version range of a market and zone.
/// </summary>
[Serializable]
public class ZoneInfo
{
    public PatchManager.MarketType Market;
    public PatchManager.ZoneType Zone;
    public int ServerMinMajorVersion;
    public int ServerMinMinorVersion;
    public int ServerMaxMajorVersion;
    public int ServerMaxMinorVersion;
    public string IPAddress = string.Empty;
    public int Port;
    public bool IsServerChecking;
    public string MarketURL = string.Empty;
    public string SDKURL = string.Empty;
}
