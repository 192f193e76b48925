/// <summary>
/// The language the interface shows (GlobalData.SetRegionCode sets it) and whether its text runs
/// right to left: Persian and Arabic do.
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
