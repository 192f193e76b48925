/*
 * Names three decomposition grades numbered 0 to 2; DG_SUCCESS_MAX equals 3.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum DECOMPOSITION_GRADE
    {
        DG_SUCCESS_LOW = 0,		// 최우수
        DG_SUCCESS_MID,			// 우수
        DG_SUCCESS_HIGT,		// 성공
        DG_SUCCESS_MAX,
    };
}
