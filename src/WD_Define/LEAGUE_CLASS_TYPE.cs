namespace WD_Define
{
	/// <summary>
	/// League grades of the single ranking (rows of its info table). From the third admiral
	/// grade up, the ranking view shows a grade by rank instead (LEAGUE_ADMIRAL_TYPE).
	/// </summary>
	[System.Serializable]
	public enum LEAGUE_CLASS_TYPE
	{
		eLEAGUE_CLASS_ADMIRAL3 = 16,
	}

	/// <summary>
	/// The admiral grades given by rank: ALPHA first, BRAVO second, CHARLIE third, DELTA to 10th,
	/// ECHO to 100th. They follow the league grades.
	/// </summary>
	[System.Serializable]
	public enum LEAGUE_ADMIRAL_TYPE
	{
		eLEAGUE_ADMIRAL_ECHO = (int)LEAGUE_CLASS_TYPE.eLEAGUE_CLASS_ADMIRAL3 + 1,
		eLEAGUE_ADMIRAL_DELTA,
		eLEAGUE_ADMIRAL_CHARLIE,
		eLEAGUE_ADMIRAL_BRAVO,
		eLEAGUE_ADMIRAL_ALPHA,
	}
}
