namespace WD_Define
{
	/// <summary>
	/// Result codes of a cash purchase that the result view explains itself; 0 is success.
	/// </summary>
	[System.Serializable]
	public enum RESULT_CODE
	{
		SUCCESS = 0,
		REWARD_NOT_ENOUGH_SPACE,
	}
}
