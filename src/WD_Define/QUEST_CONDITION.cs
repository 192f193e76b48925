namespace WD_Define
{
	/// <summary>
	/// Quest condition codes; QT_GOLD_GETMINE_AMOUNT is 0.
	/// </summary>
	[System.Serializable]
	public enum QUEST_CONDITION
	{
	    /// <summary>
	    /// Values are implicit, so inserting a member shifts every later condition; add new ones
	    /// before QT_MAX.
	    /// </summary>
	    QT_GOLD_GETMINE_AMOUNT = 0,     // 골드 채취 수량
	    QT_MANASTONE_GETMINE_AMOUNT,    // 마나석 채취수량
	    QT_SOUL_GETMINE_AMOUNT,         // 영령의 가루 채취수량
	    QT_ITEM_SALES_AMOUNT,           // 아이템 판매
	    QT_ITEM_MAKE_AMOUNT,            // 아이템 제작
	    QT_HERO_GET_AMOUNT,             // 영웅 고용
	    QT_HERO_COMBINATION_AMOUNT,     // 영웅 협회에서 합성
	    QT_HERO_EVOLUTION_AMOUNT,       // 영웅 협회에서 진화
	    QT_HERO_DISMANTLE_AMOUNT,       // 영웅제련술
	    QT_HERO_TRANSCENDENCE_AMOUNT,   // 영웅은퇴술
	    QT_HERO_STRENGTH_AMOUNT,        // 강하게 성장 > 영웅 학습 레벨업
	    QT_HEROMASTER_AMOUNT,           // 영웅 마스터
	    QT_GEM_EQUIPMENT_HERO_AMOUNT,   // 보석 장착(영웅에게)
	    QT_GEM_EQUIPMENT_BUILDING_AMOUNT,   // 보석 장착(건물에게)
	    QT_COMMUNITY_FRIEND_AMOUNT,     // 커뮤니티-친구
	    QT_SOULSEND_AMOUNT,             // 영령의가루를 주고 받음
	    QT_BUILDING_LEVEL_AMOUNT,       // 원하는 건물을 지정 레벨로 > 건물 강화
	    QT_ALLBUILDINGLEVEL,            // 모든 건물 지정 레벨 만들기
	    QT_OBSTACLEREMOVE_AMOUNT,       // 장애물 제거
	    QT_PVP_OFFENSIVEPLAY_AMOUNT,    // PVP오펜시브 수행 > 점령전쟁 플레이
	    QT_PVP_OFFENSIVEWIN_AMOUNT,     // PVP오펜시브 승리
	    QT_GOLD_GETLOOT_AMOUNT,         // 상대방에게 골드 획득
	    QT_MANASTONE_GETLOOT_AMOUNT,    // 상대방에게 마나스톤 획득
	    QT_SOUL_GETLOOT_AMOUNT,         // 상대방에게 영을령의가루 획득
	    QT_STAGE_AMOUNT,                // 원정 스테이지 수행
	    QT_STAGE_CLEAR,                 // 원정 특정 스테이지 클리어 >  스테이지 클리어
	    QT_STAGE_WIN_AMOUNT,            // 원정 지정된 목표 건물 파괴
	    QT_GEM_COMBINATION_AMOUNT,      // 보석 제작
	    QT_BUFF_AMOUNT,                 // 버프 제작       
	    QT_SOLDIER_MAKE_AMOUNT,         // 병사 생산
	    QT_SOLDIER_LEVEL_SKILL,         // 병사 특수능력 레벨업
	    QT_SOLDIER_LEVEL_AMOUNT,        // 병사 레벨업
	    QT_USER_LEVEL_AMOUNT,           // 유저 레벨
	    /// <summary>
	    /// These five entries are achievement conditions, not counts.
	    /// </summary>
	    QT_DM_ACHIEVEMENT,              // 일일 도전
	    QT_MW_ACHIEVEMENT,              // 주간 도전
	    QT_DBONUS_ACHIEVEMENT,          // 일일 보너스
	    QT_WBONUS_ACHIEVEMENT,          // 주간 보너스
	    QT_MBONUS_ACHIEVEMENT,          // 월간 보너스
	    QT_PVP_DFENCEHEROKILL_AMOUNT,   // 방어전쟁 디펜스 영웅 처치 > 점령전쟁 플레이어 영웅 처치
	    QT_PVP_CITYHALLDESTROY_AMOUNT,  // 방어전쟁 수도 파괴 > 점령전쟁 본성 파괴
	    QT_PVP_STORAGEDESTROY_AMOUNT,   // 방어전쟁 창고 파괴 > 점령전쟁 창고 파괴
	    QT_DROPSHIP_AMOUNT,             // 드랍쉽 잠입
	    QT_CRYSTALENERGY_AMOUNT,        // 수정 기운 방출
	    QT_HEROTRIGER_AMOUNT,           // 영웅 공격력
	    QT_LUCKYCOIN_GET_AMOUNT,        // 행운의코인 소유 갯수
	    QT_MINIGAME_AMOUNT,             // 미니게임 일일 플레이 횟수
	    QT_MAX
	};
}
