namespace WD_Define
{
	/// <summary>
	/// Hero groups; HC_MAX is the count.
	/// </summary>
	[System.Serializable]
	public enum HERO_CATEGORY
	{
		HC_SPIRIT = 0,          // 정령
		HC_CORN = 1,                // 콘
		HC_MONSTER = 2,         // 몬스터
		HC_HUMAN = 3,           // 인간
		HC_MAX
	}
}
