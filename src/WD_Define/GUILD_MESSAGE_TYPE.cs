namespace WD_Define
{
    /// <summary>
    /// Guild board message kinds with explicit values; GMT_MAX is 5.
    /// </summary>
    [System.Serializable]
    public enum GUILD_MESSAGE_TYPE
    {
        GMT_REQUEST_SUPPORT_UNIT = 0,   // 공격유닛 요청, 방어유닛 지원
        GMT_NORMAL_MESSAGE = 1,         // 노멀 메시지
        GMT_JOIN_MESSAGE = 2,           // 멤버가 입장함
        GMT_OUT_MESSAGE = 3,            // 멤버가 퇴장함
        GMT_REGISTER_MESSAGE = 4,       // 길드전 참여 신청
        GMT_MAX,
    }
}
