namespace WD_Define
{
    /// <summary>
    /// What a cash price is paid against; CV_NONE is 0, CV_MAX is the count.
    /// </summary>
    [System.Serializable]
	public enum CASH_VALUE_TYPE
	{
		CV_NONE = 0,			// none
		CV_TIME,				// 시간
		CV_GOLD,				// 골드
		CV_MANASTONE,			// 마나석
		CV_MAX,
	}
}
