namespace WD_Define
{
    /// <summary>
    /// Actions that can be finished at once, with explicit values 0 to 5.
    /// </summary>
    [System.Serializable]
    public enum IMMEDIATE_TYPE
    {
        IT_BUILD = 0,           // 건물 건설
        IT_UPGRADE = 1,         // 건물 업그레이드
		IT_PRODUCT = 2,			// 수확
        IT_RECRUIT = 3,         // 고용
        IT_QUEST = 4,           // 보상 퀘스트
        IT_SOLDIERLEVEL = 5,     // 병사레벨
        IT_MAX
    }
}
