namespace WD_Define
{
	/// <summary>
	/// Keys for global tunables; each value indexes a setting, so members must not be reordered.
	/// </summary>
	[System.Serializable]
    public enum GLOBALVALUE_TYPE
	{
		GT_GOLD_LIMIT = 0,      // 골드제한 값
		GT_CRYSTAL_LIMIT,       // 크리스탈 제한값
		GT_CASH_LIMIT,          // 캐쉬(=MANASTONE) 제한값
		GT_USE_BUILDING_CASH,   // 건물구매시 사용되는 캐쉬
		GT_USE_SOLDIER_CASH,    // 병사구매시 사용되는 캐쉬
		/// <summary>
		/// This setting is a percentage.
		/// </summary>
		GT_USEEXP,              // 영웅 강제 은퇴할때, 은퇴경험치 소모비율(%)
		GT_TRANSCE_ADD_LEVEL,   // 영웅 업그레이드시 증가되는 증가 레벨
		GT_TRANSCE_ADD_MAXLEVEL,    // 영웅 업그레이드시 증가되는 최대 레벨
		GT_TRANSCE_APPLY_GRADE, // 영웅 업그레이드 적용되는 등급
		GT_HEROGET_MAXCOUNT,    // 영웅 최대 보유 개수
		GT_BATTLERESULT1_REWARDBOX, // 원정 결과창 아이템 수(별1개)
		GT_BATTLERESULT2_REWARDBOX, // 원정 결과창 아이템 수(별2개)
		GT_BATTLERESULT3_REWARDBOX, // 원정 결과창 아이템 수(별3개)
		/// <summary>
		/// Several keys below hold lists or dictionaries rather than a single number.
		/// </summary>
		GT_HOUSE_NUMBER,        // 점령 일수(년)
        GT_BUILD_RETRUN_RESOURCE, // 건물 파괴시 돌려받는 리소스 비율
		GT_REGISTERSHIELD_BUFFINDEX,	// 방패 등록시 지급 버프 인덱스
        GT_BUILDING_MAXCOUNT,   // 건물 최대 건설 갯수
		/// <summary>
		/// These first-clear reward keys hold lists.
		/// </summary>
		GT_STAGE_FIRSTREWARD, // 원정 스테이지 최초 클리어시 보상 아이템 리스트
		GT_STAGE_DESTROY_50, // 원정 스테이지 최초 클리어시 보상 보석 리스트
		GT_STAGE_DESTROY_75, // 원정 스테이지 최초 클리어시 보상 영웅 리스트
		GT_STAGE_DESTROY_100, // 원정 스테이지 최초 클리어시 보상 영웅 진화석
		GT_TIP_HEROLEVEL, // 팁 기능 제한 레벨(초보자 가이드)
		GT_DEFFENCEBATTLE_REWARD_WIN, // 점령전 승리시 보상 딕셔너리
		GT_DEFFENCEBATTLE_REWARD_LOSE, // 점령전 패배시 보상 딕셔너리
		GT_NPCSHOP_OPENDELAY,		// 상인 오픈 딜레이
		GT_NPCSHOP_OPENTIME,		// 상인 열린 시간
		GT_NPCSHOP_BUYCOUNT,		// 상인 구매 가능 횟수
		GT_SHIELD_BATTLE, // 방어형 쉴드
		GT_BOOKREWARD_SECOND, // 대천사 보상 주기
		GT_BOOKREWARD_FIRST, // 요일별 보상 리스트
		/// <summary>
		/// Slot numbers 01 to 03 are consecutive members, so slot n is GT_HEROGEMSLOT01_GEMTYPE + n
		/// - 1.
		/// </summary>
		GT_HEROGEMSLOT01_GEMTYPE, // 영웅 보석장착 01번 슬롯 개방 조건 보석타입
		GT_HEROGEMSLOT02_GEMTYPE, // 영웅 보석장착 02번 슬롯 개방 조건 보석타입
		GT_HEROGEMSLOT03_GEMTYPE, // 영웅 보석장착 03번 슬롯 개방 조건 보석타입
		GT_STAGEKEY_COUNT, // 스테이지 열쇠 최대 보유 개수
		/// <summary>
		/// The value is in seconds.
		/// </summary>
		GT_CREATKEY_TIME, // 열쇠 충전 주기(초)
		GT_AUTOCREATKEY_COUNT, // 오전9시, 오후9시 시 이벤트로 지급받는 열쇠 개수
		GT_USERKEY_EASYCOUNT, // 쉬움 난이도 소모열쇠 개수
		GT_USERKEY_NORMALCOUNT, // 보통 난이도 소모열쇠 개수
		GT_USERKEY_HARDCOUNT, // 어려움 난이도 소모열쇠 개수
		GT_HERORECOVER_UNUSETIME, // 영웅 회복 비활성 시간(0단계)
		GT_BATTLE_MISSION1REWARD, // 원정 스테이지 결과 임무 1 클리어 보상 보석 종류
		GT_BATTLE_MISSION2REWARD, // 원정 스테이지 결과 임무 2 클리어 보상 보석 종류
		GT_BATTLE_MISSION3REWARD, // 원정 스테이지 결과 임무 3 클리어 보상 보석 종류
		GT_HERORECOVER_DESTROYRATE50, // 영웅 회복 비활성 조건: 본성 파괴율 50% 이상
		GT_HERORECOVER_DESTROYRATE75, // 영웅 회복 비활성 조건: 본성 파괴율 75% 이상
		GT_HOUSE_CASH_1, // 마을 배치 비용 1단계
		GT_HOUSE_CASH_2, // 마을 배치 비용 2단계
		GT_HOUSE_CASH_3, // 마을 배치 비용 3단계
		GT_DEFAULT_DEFENCESTAGE_TICKET, // 디펜스 스테이지 티켓 개수 초기값(5만 배송)
		GT_DEFENCESTAGE_TICKET_LIMIT, // 디펜스 스테이지 티켓 제한(5만 배송제한량 100,000)
		GT_MINIGAME_REWARD_LOW_LIMIT, // 미니게임 광산캐기 혜택 보상
		GT_MOVIE_REWARD_SECOND, // 광고 영상 보상 주기(72시간)
		GT_STAMINAFULL_LIMIT_SECOND, // 스테미너 풀 기한(72시간)
		/// <summary>
		/// Number of global settings; use it to size the lookup table.
		/// </summary>
		GT_MAX
	}
}
