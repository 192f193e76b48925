using System;

/// <summary>
/// One entry of PatchManager's inspector list: the patch server URL of a PatchURLType.
/// </summary>
[Serializable]
public class PatchURLInfo
{
    public PatchURLType eType;
    public string URL = string.Empty;
}
