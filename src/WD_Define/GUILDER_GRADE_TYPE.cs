namespace WD_Define
{    
    /// <summary>
    /// Guild ranks with explicit values; a higher value is a higher rank, and GGT_NONE is 0.
    /// </summary>
    [System.Serializable]
    public enum GUILDER_GRADE_TYPE
    {
        GGT_NONE = 0,           // 일반 길드원 - none
        GGT_GUILDER = 1,        // 일반 길드원
        GGT_ELDER = 2,          // 장로 길드원
        GGT_MASTER = 3,         // 일기 길드원
		MAX,
    }
}
