/*
 * Lists miscellaneous calculation kinds: explicit values 0 to 3, then implicit ones continuing to
 * 6.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum ETC_CALC_TYPE
		{
		ECT_NONE = 0, // none
		ECT_HOUSE_PRICE = 1,
		ECT_GIMMICK_PRICE = 2,
		ECT_GIMMICK_TIME = 3,
		ECT_HERORECOVER_LEVEL,
		ECT_HERORECOVER_GRADE,
		ECT_SPECIALTEAM_MAX_POP,
		ECT_MAX
		};
}
