namespace WD_Define
{
	/// <summary>
	/// Hero roles; HT_NONE is 0.
	/// </summary>
	[System.Serializable]
	public enum HERO_TYPE
	{
		HT_NONE = 0,		//	NONE
		HT_ATTACK,			//	공격
		HT_DEFENCE,			//	방어
		HT_SUPPORT,			//	지원
		HT_MAX
	}
}
