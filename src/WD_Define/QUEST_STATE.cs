namespace WD_Define
{
	/// <summary>
	/// Quest progress states in order: doing, done, rewarded.
	/// </summary>
	[System.Serializable]
	public enum QUEST_STATE
	{
		eQUESTSTATE_DOING = 0,  // 미니퀘스트 진행 중
		eQUESTSTATE_COMPLETED,  // 미니퀘스트 완료
		eQUESTSTATE_REWARDED,   // 미니퀘스트 보상 받음
		eQUESTSTATE_MAX,
	};
}
