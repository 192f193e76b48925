using UnityEngine;

/// <summary>
/// One emoticon button of the battle emoticon popup: the emoticon it sends.
/// </summary>
public class EmoticonTabInfo : MonoBehaviour
{
    public int EmoticonIndex;
}
