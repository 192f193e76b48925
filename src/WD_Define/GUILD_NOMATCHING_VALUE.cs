namespace WD_Define
{
    /// <summary>
    /// Reward keys for a guild not matched to a battle, numbered 0 to 3.
    /// </summary>
    [System.Serializable]
    public enum GUILD_NOMATCHING_VALUE
    {
        NOMATCHING_REWARD_GOLD = 0,         // 불참 보상 골드
        NOMATCHING_REWARD_MANASTONE = 1,    // 불참 보상 마나석
        NOMATCHING_REWARD_SOUL = 2,         // 불참 보상 영령의가루
        NOMATCHING_REWARD_HONOR = 3,		// 불참 보상 명예포인트
    }
}
