/*
 * Two values: M_180 is zero, which unset fields take, and M_360 is one.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum MIRROR_TYPE
    {
        M_180 = 0,      // 반사없음
        M_360           // 반사있음
    }
}
