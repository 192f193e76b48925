/// <summary>
/// The language the interface is shown in (set with the region), and whether its script runs
/// right to left (Persian, Arabic), which flips pivots and text origins in the views.
/// </summary>
public static class UILanguage
{
	public static eRegionCode Language = eRegionCode.NONE;

	public static bool IsPersian()
	{
		return Language == eRegionCode.PER;
	}

	public static bool IsRTL()
	{
		return Language == eRegionCode.PER || Language == eRegionCode.ARB;
	}
}
