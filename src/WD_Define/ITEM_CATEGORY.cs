namespace WD_Define
{
    /// <summary>
    /// Item categories; IC_HEROEVOLUTION is 0, so there is no none value.
    /// </summary>
    [System.Serializable]
    public enum ITEM_CATEGORY
	{
		IC_HEROEVOLUTION = 0,   // 진화증표
		IC_HEROEVOLUTION_SUMMON,// 진화증표제조권
		IC_GEM,					// 보석
		IC_GEM_SUMMON,			// 보석제조권
		IC_HERO,				// 영웅
		IC_HERO_SUMMON,         // 소환권
        IC_GOLD,                // 골드
        IC_MANASTONE,           // 마나석
        IC_SOUL,                // 영령의 가루
        IC_CRYSTAL,             // 수정
		/// <summary>
		/// There are two ticket kinds: expedition tickets and defence tickets.
		/// </summary>
		IC_TICKET,				// 원정 스테이지 티켓
		IC_DEFENCE_TICKET,		// 디펜스 스테이지 티켓
		IC_MINIGAME_COIN,		// 미니게임 코인
		IC_SHIELD,				// 방패
		IC_RESOURCE_PRODUCTION_BOOSTER,	// 생산 버프
		IC_RECOVERY,			// 회복
		IC_MAX
	}
}
