namespace WD_Define
{
	/// <summary>
	/// Gem colours; GCT_NONE is 0, so the first real colour is 1.
	/// </summary>
	[System.Serializable]
	public enum GEM_COLOR_TYPE
	{
		GCT_NONE,       // none
		/// <summary>
		/// The trailing numbers in these comments do not equal the enum values, which run 1 to 5.
		/// </summary>
		GCT_RED,        // 빨강색 **************  1
		GCT_BLUE,       // 파랑색 **************  3
		GCT_YELLOW,     // 노랑색 **************  2
		GCT_BLACK,      // 검은색 **************  6
		GCT_VIOLET,     // 보라색 **************  5
		GCT_MAX,
	}
}
