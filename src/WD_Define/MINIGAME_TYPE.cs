namespace WD_Define
{
    /// <summary>
    /// Mini-game kinds; MT_MINE is 0.
    /// </summary>
    [System.Serializable]
    public enum MINIGAME_TYPE
    {
        MT_MINE = 0,            // 광산캐기
        MT_THIEF,               // 도둑잡기
        MT_PURERING_1,          // 정령의 반지1
        MT_PURERING_2,          // 정령의 반지2
        MT_FISHING_LUXURY,      // 특별 낚시 횟수
        MT_FISHING_NORMAL,      // 보통 낚시 횟수
        MT_MAX
    }
}
