/*
 * Marks a message unread (0, the value unset fields take) or read (1).
 */
namespace WD_Define
{
    [System.Serializable]
    public enum MSG_READ_TYPE
    {
        MRT_NOT_READ = 0,   //  읽지않음
        MRT_READ,           //  읽음
        MRT_MAX,
    }
}
