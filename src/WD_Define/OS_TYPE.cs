/*
 * Identifies the platform: Windows desktop is 0, Android is 1 and iOS is 2.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum OS_TYPE
    {
        OS_WINDOW_DESKTOP = 0,
        OS_ANDROID,
        OS_IOS
    }
}
