namespace WD_Define
{
	/// <summary>
	/// Battle states sent to the battle server in the state updates of a PvP battle; the same
	/// numbers the server sends back as eBattleState (WaitArrange 0, Arrange 1, Playing 2).
	/// </summary>
	[System.Serializable]
	public enum BATTLE_STATE
	{
		BTS_WAIT = 0,       // 준비 대기
		BTS_ARRANGE,        // 배치
		BTS_BATTLE,         // 전투
	}
}
