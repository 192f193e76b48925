/*
 * Holds a single message kind, MSG_NORMAL at zero, followed by MSG_MAX at one.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum MSG_TYPE
    {
        MSG_NORMAL = 0,     // 노멀 메시지
        MSG_MAX
    }
}
