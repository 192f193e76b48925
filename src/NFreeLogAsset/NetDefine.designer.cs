global using SolriTroLogAsset = NFreeLogAsset; // the SDK's newer name
namespace NFreeLogAsset {

	using ReaL;

	public enum AssetVarianceType {
		Register, //0
		Harvest_GoldMine, //1
		Harvest_ManaStoneMine, //2
		Harvest_SoulMine, //3
		BattleResult_PvPAttacker, //4
		BattleResult_PvPDefender, //5
		BattleResult_PvE, //6
		BattleResult_DefencePvE, //7
		BuildingStageChange_Build_Start, //8
		BuildingStageChange_Build_Cancel, //9
		BuildingStageChange_Upgrade_Start, //10
		BuildingStageChange_Upgrade_Cancel, //11
		RepairGimmick_One_Start, //12
		RepairGimmick_All_Start, //13
		WareHouse_StoreUpgrade, //14
		BlackSmith_SoldierLevelUp_Start, //15
		BlackSmith_SoldierLevelUp_Cancel, //16
		CashShop_BuyHero, //17
		CashShop_BuyJewel, //18
		CashShop_BuyGold, //19
		CashShop_BuyManaStone, //20
		CashShop_BuyCrystal, //21
		CashShop_BuyShield, //22
		CashShop_BuyStageKey, //23
		Event_BuyPackageItem, //24
		DestoryElimination, //25
		Batle_RegisterPvPMatch, //26
		Battle_FindAnother, //27
		CrystalTempleBuff_Start, //28
		CrystalTempleBuff_Cancel, //29
		Barrack_RecuitUnit_Start, //30
		Barrack_RecuitUnit_Cancel, //31
		TutorialStepSave, //32
		Guild_MakeGuild, //33
		Guild_ChangeGuildEmblem, //34
		HeroManage_LevelUp, //35
		HeroManage_HeroMix, //36
		HeroManage_HeroEvolve, //37
		HeroManage_HeroLimitBreak, //38
		Hero_Decomposiotion, //39
		Hero_TiredHeroRecovery, //40
		Hero_EquipGem, //41
		Hero_UnEquipGem, //42
		Item_SellItem, //43
		Item_BuyBoobooItem, //44
		Jewel_MixGem, //45
		Reward_Quest, //46
		Reward_Challenge, //47
		PresentBox_Gold, //48
		PresentBox_ManaStone, //49
		PresentBox_Soul, //50
		PresentBox_Crystal, //51
		Mission_Reward, //52
		Mission_Bonus_Reward, //53
		PresentBox_Item, //54
		Buy_Item, //55
		Hero_GradeUp, //56
		User_Login, //57
		User_Quick_Login, //58
		WebPayment_Crystal, //59
		CashShop_BuyEvolutionStone, //60
		GuildWar_BattleResult, //61
		GuildWar_NotMatchingDefaultWin, //62
		EventTutorial_Reward, //63
		CashShop_Soul, //64
		CashShop_GachaBox, //65
		Buy_Builder, //66
		Upgrade_SoldierUseCash, //67
		MAX
	}

	public enum UserBehaviourType {
		Withdrawal, //* 탈퇴
		CancelWithdrawal,//* 탈퇴 철회
		GameStart,//* 게임 시작
		LoadingFinish, //* 로딩 종
		Attend,//* 출석 체크
		HarvestGoldMine, //수확_골드 광산에서
		HarvestManastoneMine, //수확_마나스톤 채굴소에서
		HarvestSoulMine, //수확_소울 제단에서
		ConstructBuilding, //건설_건물신축
		CompleteConstructBuilding,//건설_건물신축완
		UpgradeBuilding, //건설_건물기간
		CancelUpgradeBuilding, //건물강화(광산)에서 강화 중지
		CompleteUpgradeBuilding, //건설_건물기간완(광산)
		UseCashUpgradeBuilding,//건설_건물기간당장만(광산)
		RemoveObstacle,//* 장애물(모래산) 제거
		MakeSoldier,//군인(전사) 주둔지,추가로 군인강화에서는 인덱스로만 한다,CSV
		CancelMakeSoldier,//* 주둔지에서 강화 중지,CSV
		CompleteMakeSoldier, //* 주둔지에서 강화 완료,CSV
		UpgradeSoldier, //* 군인강화에서 강화 시작,CSV
		CancelUpgradeSoldier,//* 군인강화에서 강화 중지,CSV
		CompleteUpgradeSoldier, //* 군인강화에서 강화 완료,CSV
		MailBoxGetResource, //보상룰 받았을때
		MailBoxGetHero,//* 우편함에서 영웅보상을 획득
		MailBoxGetGem,//* 우편함에서 보주보상을 획득
		MailBoxGetItem,//* 우편함에서 아이템보상을 획득
		MailBoxGetKey,//* 우편함에서 열쇠보상을 획득
		MailBoxGetDefenceTicket,//* 문제불명
		MailBoxGetMiniGameCoin, //* 문제불명
		MailBoxGetSoulFromFriend,//* ㄱㅓ으로ㅜ넘김(보상은받을수있어야함) //간헐적재로그인시기록
		RewardQuest, //퀘스트 보상을 획득
		RewardMission, //도전과제 보상을 획득 
		TutorialStart, //* 튜토리얼 시작
		TutorialEnd,//* 튜토리얼 수료
		SearchPvPUser,//* PvP 상대를 다시 검색
		StartPvP, //PvP 참가 	전투 시작정보
		ResultPvP,//* PvP 결과 정산 	배틀정보
		ResultPvE,//* Pve 결과 정산	배틀정보
		ResultDefencePvE,//* Pve 수비 결과 정산	방어정보
		HeroTrancendence,//* 영웅 초월 CSV
		HeroEvolve,//* 영웅 진화 CSV
		HeroEquipGem,//* 보주 장착 CSV	영웅 4종류 						
		HeroRemoveGem,//* 보주 해제 CSV	영웅 4종류
		HeroRefinement,//* 영웅 정련 CSV	영웅 4종류
		HeroLevelUp,//* 영웅 레벨 업 CSV	영웅 4종류
		HeroDismentle,//* 영웅 결혼식 CSV	체력이 0 일때만
		HeroRecovery, //	* 영웅 회복 CSV 	체력이 0일때만

		GemMix,//* 보주합성  CSV 					
								
		UserRankingReward,//* 유저랭킹 보상 획득
		GuildRankingReward,//* 길드랭킹 보상 획득
		GuildMake,//* 길드 신설
		GuildDestoy,//* 길드 해체
		GuildMemberGrade,//* 길드원 등급 변경
		GuildSupportUnit,//* 길드 지원유닛 변경
		GuildJoinRequest,//* 길드 참가 신청
		GuildJoinAccept,//* 길드 참가 허가
		GuildLeave,//* 길드 탈퇴
		GuildChangeEmblem,//* 길드 엠블렘 변경

		GuildKickOut,//* 길드 추방
		UserLevelUp,//* 유저 랭크 업
		FacebookPosting,//* 페이스북 포스팅
		RequestMakeFriend,//* 친구추가 ㄱㅓ으로ㅜ넘김
		SendSoulToFriend,//* 소울 보내기 ㄱㅓ으로ㅜ넘김

		Cashshop_BuyHero,//* 캐쉬샵-영웅구매 CSV
		Cashshop_BuyResource,//* 캐쉬샵-자원구매 CSV
		Cashshop_BuyShield,//* 캐쉬샵-쉴드구매 CSV
		Cashshop_BuyGem,//* 캐쉬샵-보석구매 CSV
		Cashshop_BuyCampaignKey,	/* 캐쉬샵-마을캠페인열쇠구매 */ 	//CSV
						
		Buy_InAppItem,//* 인앱상품 구입 완료 CSV
		Use_Coupon,//* 쿠폰 사용 CSV
		Item_Sell,		//* 캐쉬샵-주머니 CSV						
		PlayMinigame,//* 미니게임 참가 CSV						
		MailBoxGetEvolveStone,	//* 진화석 획득
		WebPayment_Crystal, //* 크리스털 충전

		Patch_Start,//* 패치 다운로드 시작 CSV
		Patch_End, //* 패치 다운로드 끝 CSV
						
		Cashshop_BuyEvolutionStone, // 캐쉬샵 진화석 구입
		MyResultGuildWar,				//길드전 내 결과
		TotalResultGuildWar,			//길드전 전체 결과

		GetHonorPoint,//명예 포인트 획득

		Cashshop_BuyGachaBox,

        // 테마 클리어 보상
        ThemeClear_Rewarded,

		ResultPvP_Defence,

		Register_DefencePost,
		Cancel_DefencePost,

		Buy_InAppBuilder,

        RewardChallenge,
        Buy_BuilderCrystal,       
        HeroMix,

        Buy_BoobooShopItem,

        WareHouseUpgrade,

		// UnityAds 뷰 관련
		UnityAds_ViewStart,
		UnityAds_ViewEnd,

		All
	}

} // NFreeLogAsset
