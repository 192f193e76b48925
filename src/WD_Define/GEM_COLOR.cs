namespace WD_Define
{
	/// <summary>
	/// Gem kinds (Gem_Kind of the gem table) that the gem list orders specially.
	/// </summary>
	[System.Serializable]
	public enum GEM_COLOR
	{
		GEM_MINE,
		GEM_CYCLE,
	}
}
