namespace WD_Define 
{
	/// <summary>
	/// Gift sources with explicit values, so stored gifts keep their meaning; add new sources
	/// before GIFT_MAX with the next number.
	/// </summary>
	[System.Serializable]
	public enum GIFT_TYPE
	{
		GIFT_NORMAL = 0,        // 통상 선물
		GIFT_LEVELUP = 1,       // 레벨업 보상
		GIFT_EVENT = 2,         // 이벤트 보상
		GIFT_TUTORIAL = 3,      // 튜토리얼 보상
		GIFT_GUILD_RANKING = 4, // 길드전 순위 보상
		GIFT_RENTHERO_REWARD = 5,   // 빌린 영웅 활동비 보상
		GIFT_REWARD_EVENT = 6,      // 보상 이벤트 보상  
		GIFT_HERO_LEVELUP = 7,      // 영웅 레벨 레벨업
		GIFT_SINGLE_RANKING = 8,        // 개인전 순위 보상
		GIFT_ROLLBOOK = 9,      // 일일 보상
		GIFT_CHECKTIME_REWARD = 10, // 시간 체크 보상
		GIFT_CASHSHOP_BONUS = 11,   // 캐시샾 이용 보너스
		GIFT_PACKAGE_MONTHLY = 12,  // 한달 패키지
		GIFT_PACKAGE_BEGIN = 13,    // 초보자용 패키지
		GIFT_PACKAGE_SURPRISE = 14, // 놀람 패키지
		GIFT_DEFENCE_STAGE = 15,    // 디펜스 스테이지 보상
		GIFT_GACHA_FISHING = 16,    // 가차-낚시로부터 전리품
		GIFT_MINIGAME_MINE = 17,    // 미니게임-광산캐기 보상
		GIFT_USE_COUPON = 18,       // 쿠폰 보상
		GIFT_REQ_FACEBOOK = 19,     // facebook 요청 보상
		GIFT_RESPONSE_FACEBOOK = 20,    // facebook 응답 보상
		GIFT_MINIGAME_THIEF = 21,   // mini game 도둑
		GIFT_WEBPAYMENT = 22,       // 웹결제
		GIFT_CASH_GEM = 23,			// 보석제작적 구매
		GIFT_CASH_EVOLUTION_STONE = 24, // 진화석 구매
		GIFT_EVENT_ROLLBOOK_NEW = 25, // 신규 접속 이벤트
		GIFT_EVENT_ROLLBOOK_RETURN = 26, // 복귀유저 접속 이벤트
		GIFT_GACHABOX_SILVER = 27,  // 실버 상자 
		GIFT_GACHABOX_GOLD = 28,    // 그라 상자
		GIFT_GACHABOX_CRYSTAL = 29, // 수정 상자
		GIFT_STAGE_CLEAR_REWARD = 30, // 웨이브 완료 보상
		GIFT_GACHABOX_FREE = 31,    // 무료 상자
		GIFT_NEWUSERS_EVENT = 32,   // 신규 유저 이벤트
        /// <summary>
        /// Follows 32, so it is 33.
        /// </summary>
        GIFT_MAX
	}
}
