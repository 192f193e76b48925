namespace WD_Define
{
    /// <summary>
    /// Battle event codes sent over the network; the values are shared by both sides.
    /// </summary>
    [System.Serializable]
    public enum NET_EVENT_TYPE
    {
        /// <summary>
        /// Values are implicit, so a new event must go at the end.
        /// </summary>
        EVENT_NONE = 0,             // none
        EVENT_GENERATION,           // 유닛 생성
        EVENT_DEFECNE_GENERATION,   // 방어 유닛 생성
        EVENT_MOVE,                 // 이동
        EVENT_ATTACK,               // 공격
        EVENT_USE_SKILL,            // 스킬 사용
        EVENT_HERO_AUTO_MODE,       // 영웅 자동 모드
        EVENT_UNIT_DIE,             // 유닛 사망
        EVENT_BUILDING_DESTROY,     // 건물 파괴
        EVENT_EMOTICON,             // 이모티콘
        EVENT_USER_CONTROL,         // 유저 조작
        EVENT_SECURITY_AREA,        // 보안 구역
    }
}
