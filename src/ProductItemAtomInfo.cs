using System;

/// <summary>
/// One entry of a building's production queue: Count items of Index, each taking
/// ProductTimeSecond seconds.
/// </summary>
[Serializable]
public class ProductItemAtomInfo
{
    public int Index;
    public string Name = string.Empty;
    public string ImageName = string.Empty;
    public int BuildingIndex;
    public int BuildingSubIndex;
    public float ProductTimeSecond;
    public int Count;
}
