/*
 * Lists hero dismantle calculation kinds with explicit values 0 to 5; HDC_MAX is 6.
 */
namespace WD_Define
{
	[System.Serializable]
	public enum HERO_DISMANTLE_CALC_TYPE
		{
		HDC_NONE = 0,
		HDC_LEVEL_MAX = 1,
		HDC_GRADE_MAX =2,
		HDC_RATE = 3,
		HDC_GOLD_CHANGE = 4,
		HDC_TIME = 5,
		HDC_MAX,
		};
}
