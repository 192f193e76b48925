namespace WD_Define
{
	/// <summary>
	/// Quest groups; the three mission entries match the daily, weekly and monthly periods.
	/// </summary>
	[System.Serializable]
	public enum QUEST_CATEGORY
	{
	    eQUEST_NORMAL,      // 일반퀘스트
	    eQUEST_CHALLENGE,   // 도전퀘스트
	    eMISSION_DAILY,     // 일일퀘스트
	    eMISSION_WEEK,      // 주간퀘스트
	    eMISSION_MONTH,     // 월간퀘스트
	    eQUEST_MAX
	};
}
