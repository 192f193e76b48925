namespace WD_Define
{
    /// <summary>
    /// Point table keys; MPT_POINT_NONE is 0.
    /// </summary>
    [System.Serializable]
    public enum MINIGAME_POINT_TYPE
    {
        MPT_POINT_NONE = 0,     // none
        MPT_POINT_EASY,         // 쉬움
        MPT_POINT_NORMAL,       // 보통
        MPT_POINT_HARD,         // 어려움
        MPT_POINT_EASY_LOSE,    // 쉬움 패배
        MPT_POINT_NORMAL_LOSE,  // 보통 패배
        MPT_POINT_HARD_LOSE,    // 어려움 패배
        MPT_POINT_DEFENCE,      // 방어형 포인트
        /// <summary>
        /// Defence-loss key; its comment matches the win key, but the value differs.
        /// </summary>
        MPT_POINT_DEFENCE_LOSE, // 방어형 포인트 
        MPT_POINT_PVP50,        // 칭호 점수  : 점령전 승리 50% 달성 보상
        MPT_POINT_PVP75,        // 칭호 점수  : 점령전 승리 75% 달성 보상
        MPT_POINT_PVP100,       // 칭호 점수  : 점령전 승리 100% 달성 보상
        MPT_POINT_PVP_LOSE,     // 칭호 점수  : 점령전 승리 패배
        MPT_POINT_PVP_DEFENCE_WIN,      // 칭호 점수  : 점령전 방어 승리
        MPT_POINT_PVP_DEFENCE_LOSE,     // 칭호 점수  : 점령전 방어 패배
        MPT_POINT_TIME,         // 미니게임-정령의 반지 게임 시간
        MPT_POINT_MAXGAUGE,     // 미니게임-정령의 반지 최대치 
        /// <summary>
        /// This key is a reward cap, not a point value.
        /// </summary>
        MPT_MINIGAMETHIEF_REWARD_MAX,   // 미니게임 - 도둑잡기 보상 한계치

        MPT_POINT_MAX,
    }
}
