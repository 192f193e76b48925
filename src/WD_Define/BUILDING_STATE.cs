namespace WD_Define
{
    /// <summary>
    /// Building lifecycle states shared by client and server; BS_NONE is 0 for an unset state.
    /// </summary>
    [System.Serializable]
    public enum BUILDING_STATE
    {
        BS_NONE = 0,    // none
        BS_BUILD,       // 건축
        BS_IDLE,        // 대기
        BS_UPGRADE,     // 업그레이드
        BS_FARMING,     // 수확
        BS_RECRUITING,  // 모집
        BS_DEVELOP,     // 연구
        BS_DELETE,      // 건물제거
        BS_DESTROY,		// 파괴(점령전쟁)
        /// <summary>
        /// Repair is followed by Idle; no separate finished-repair state exists.
        /// </summary>
        BS_REPAIR,		// 수리(점령전쟁, 수리가 끝나면 Idle이다)
        BS_MAX
    }
}
