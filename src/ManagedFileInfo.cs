using System;

/// <summary>
/// One file the patcher manages: a bundle from patchlist.txt, a table from TableHashData.txt or a
/// stage. Local entries (patchlist_v2.txt) start as removed until the server's patch list names
/// them again, so files the server no longer lists are deleted after the patch.
/// </summary>
[Serializable]
public class ManagedFileInfo
{
    public string szFileName = string.Empty;
    public string szPath = string.Empty;
    public string szHash = string.Empty;
    public int iSize;
    public bool IsRemoved = true;
    public bool IsTableType;
    public bool IsStageType;
    public string szPatchDirectory = string.Empty;
    public string szJsonData = string.Empty;
}
