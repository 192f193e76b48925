/// <summary>
/// Lists hit times for a named prefab's animation clip.
/// </summary>
public class HitTimeInfo
{
    public string		szPrefabName;
    public string		szClipName;

    public float[]		HitTimes;
}
