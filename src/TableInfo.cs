using System;

/// <summary>
/// A table file with its hash and size, from the local Table folder or from TableHashData.txt.
/// </summary>
[Serializable]
public class TableInfo
{
    public string szFileName = string.Empty;
    public string szHashCode = string.Empty;
    public int iSize;
}
