namespace WD_Define
{
    /// <summary>
    /// Content features that unlock separately; CT_NONE is 0, CT_MAX is the count.
    /// </summary>
    [System.Serializable]
    public enum CONTENTS_TYPE
	{
		CT_NONE = 0,			// 없음
		CT_HERO_GRADEUP,		// 승급
		CT_HERO_EVOLVE,			// 진화
		CT_HERO_EQUIPGEM,		// 보석
		CT_LIVE_PVP,			// 라이브PVP
		CT_BATTLE_PVE,			// 원정
		CT_DEPENCE_PVE,			// 점령전쟁
		CT_HERO_LEVEL,			// 영웅 레벨업
		CT_HERO_SOUL,			// 영령의 가루
		CT_HERO_SLOT1,			// 점령#1
		CT_HERO_SLOT2,			// 점령#2
		CT_HERO_SLOT3,			// 점령#3
		CT_HERO_LIMIT,			// 영웅 추가.삭제
		CT_HERO_COSTOM,			// 영웅별 전문분야.이색
		CT_MINIGAME_GOBLIN,		// 미니게임 고블린
		CT_MINIGAME_PURERING,	// 미니게임 정령의 반지
		CT_GUILD,				// 길드 기능
		CT_BUBU_SHOP,			// 부부의 상점
		/// <summary>
		/// The three special-team unlocks are consecutive, so team n is
		/// CT_SPECIALTEAM_1_LOCKOFF_LEVEL + n - 1.
		/// </summary>
		CT_SPECIALTEAM_1_LOCKOFF_LEVEL,	// 특수부대1 잠금해제
		CT_SPECIALTEAM_2_LOCKOFF_LEVEL,	// 특수부대2 잠금해제
		CT_SPECIALTEAM_3_LOCKOFF_LEVEL,	// 특수부대3 잠금해제
		CT_MAX
    };
}
