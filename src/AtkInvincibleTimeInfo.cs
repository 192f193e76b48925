/// <summary>
/// Pairs a prefab and clip name with an invincibility time window.
/// </summary>
public class AtkInvincibleTimeInfo
{
    public string szPrefabName;
    public string szClipName;

    public float fStartTime;
    public float fEndTime;
}
