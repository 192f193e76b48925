using UnityEngine;

/// <summary>
/// A menu's first-visit guide. PageType is the stored guide state: Page01 until the guide has been
/// shown once, Complete after.
/// </summary>
public class MenuGuideViewController : MonoBehaviour
{
    public enum PageType
    {
        Page01 = 0,
        Complete,
    }
}
