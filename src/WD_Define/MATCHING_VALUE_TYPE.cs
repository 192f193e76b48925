namespace WD_Define
{
    /// <summary>
    /// Matching tunables; the none entry is 0.
    /// </summary>
    [System.Serializable]
    public enum MATCHING_VALUE_TYPE
    {
        MTV_NONE_TPYE,
        MTV_BOTBP_MAX,                  // 봇 BP 최대치
        MTV_ALWAYSBOT_USER_MIN_CHLEVEL, // 항상 봇만 잡히는 유저의 클래스 레벨 조건
        MTV_ALWAYSBOT_USER_MAX_BP,      // 항상 봇만 잡히는 유저의 최대 BP 조건
        MTV_PVP_COST,                   // PVP 생산 비용
        MTV_MATCHING_INCREASE_VALUE,    // 매칭 요구영/전/도 레벨 증가 값
        /// <summary>
        /// The number of entries in this array sets the number of increase steps.
        /// </summary>
        MTV_MATCHING_INCREASE_COUNT,    // 매칭 요구영/전/도 레벨 증가 번수(초) - 배열 갯수로 증가단계 성립
        MTV_MAX_TYPE
    }
}
