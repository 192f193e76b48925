using UnityEngine;
using WD_ProtocolAuth;
using WD_ProtocolBattle;
using WD_ProtocolChat;
using WD_ProtocolCommunity;
using WD_ProtocolGuild;
using WD_ProtocolGuildEvent;
using WD_ProtocolHero;
using WD_ProtocolLogin;
using WD_ProtocolShop;
using WD_ProtocolSystem;
using WD_ProtocolTown;
using WD_ProtocolUDPServer;

namespace WD_Define
{
    #region ENUM

    #region Common

    //! 유닛 타입 - 보류
    [System.Serializable]
    public enum UNIT_CATEGORY
    {
        /// <summary>
        /// Values are implicit, so each member's number is its position. Unity stores serialized
        /// enum fields as that integer, so inserting or reordering members here changes what
        /// previously saved data reads back as.
        /// </summary>
        UT_HERO = 0,
        UT_SOLDIER,
        UT_DEFENCE,
        UT_ENSOLDIER,
    }

    //! 스폰 포지션!
    [System.Serializable]
    public enum TEAM_SLOT_TYPE
    {
        /// <summary>
        /// The three slots are 0 to 2, so TST_MAX equals 3, the slot count, and can size per-slot
        /// arrays or bound loops.
        /// </summary>
        TST_LEADER = 0,
        TST_LEFT,
        TST_RIGHT,
        /// <summary>
        /// Sentinel, not a real slot. Keep it last so it stays equal to the number of slots before
        /// it.
        /// </summary>
        TST_MAX,
    }

    [System.Serializable]
    public enum RANDOM_MATCH_TYPE
    {
        /// <summary>
        /// EASY, NORMAL and HARD are 0 to 2, so RANDOM_MAX equals 3, the number of match types.
        /// </summary>
        RANDOM_EASY = 0,
        RANDOM_NORMAL,
        RANDOM_HARD,

        RANDOM_MAX
    }

    [System.Serializable]
    public enum REGISTER_GUARDIAN_TYPE
    {
        /// <summary>
        /// Only these two values exist. Any new guardian kind should be appended so NORMAL keeps 0
        /// and GUILD keeps 1.
        /// </summary>
        RGT_NORMAL = 0,
        RGT_GUILD,
    }

    [System.Serializable]
    public enum STAGE_LEVEL_TYPE
    {
        /// <summary>
        /// SLT_NONE takes 0, so the real levels run 1 to 3 and SLT_MAX is 4, one more than the
        /// level count. A value cast from an uninitialized int lands on NONE rather than EASY.
        /// </summary>
        SLT_NONE = 0,
        SLT_EASY,
        SLT_NORMAL,
        SLT_HARD,
        SLT_MAX
    }

    [System.Serializable]
    public enum STAGE_COMPLETED_CLASS_TYPE
    {
        /// <summary>
        /// SCCT_NONE takes 0, so a default value means no completion grade. Grades rise in order,
        /// so NORMAL is 1, EXCELLENT 2 and PERFECT 3, and an ordered comparison works only while
        /// this order holds.
        /// </summary>
        SCCT_NONE = 0,
        SCCT_NORMAL,        // 노멀
        SCCT_EXCELLENT,     // 우수 
        SCCT_PERFECT,       // 퍼펙트
    }

    [System.Serializable]
    public enum TUTORIAL_TYPE
    {
        /// <summary>
        /// TT_NONE is 0 and TT_END and TT_MAX follow the real steps. Steps added later belong
        /// before TT_END so that END and MAX stay after every step.
        /// </summary>
        TT_NONE = 0,
        TT_PVE,
        TT_NICK,
        TT_DEFENCE_PVE,
        TT_END,
        TT_MAX
    }

    [System.Serializable]
    public enum SKILL_TYPE
    {
        /// <summary>
        /// ST_MAX equals 5, the number of skill kinds before it. Attack and defence come first,
        /// then display, then the two passive kinds.
        /// </summary>
        ST_ATTACK = 0,     //! 공격 스킬
        ST_DEFENCE,        //! 방어 스킬
        ST_DISPLAY,        //! 전시 스킬
        ST_TOWN_PASSIVE,   //! 마을 패시브
        ST_BATTLE_PASSIVE, //! 전투 패시브
        ST_MAX,
    }

    [System.Serializable]
    public enum TIME_EVENT_TYPE
    {
        //! 1. 보상관련
        TET_NONE = 0,
        /// <summary>
        /// The DB column's format depends on the member. The reward kinds store a date followed by
        /// accumulated hours, as in the comment's example of a date plus 12 hours.
        /// </summary>
        TET_PUSHREWARD_EVERYDAY_ONCE,           // 매일 1회 기간내에 접속하면 보상           DB: (날짜표현구문 + 누적시간)       Ex: (20160426 + 12시간)     
        TET_PUSHREWARD_ONLY_ONCE,               // 기간내에 계속 접속하면 1회 보상         DB: (날짜표현구문 + 누적시간)       Ex: (20160426 + 12시간)     

        //! 2. 공지관련
        TET_NORMAL_NOTICE,                      // 반복적인 공지                        DB: 초                              Ex: ( 10 = 10초마다 )
        /// <summary>
        /// Unlike TET_NORMAL_NOTICE, which stores a repeat period in seconds (10 means every 10
        /// seconds), this stores only a date and fires once.
        /// </summary>
        TET_IMMEDIATE_NOTICE,                   // 시간 되었을 시 1회 공지                 DB: (날짜표현구문)                  Ex: ( 20160426 )

        //! 3. 서버점검관련
        TET_SERVERINSPECT_USERKICK,             // 10분전 공지와 함께 유저강제 종료시키기       DB: (날짜표현구문 + HHmm초)       Ex: ( 20160426 + 2345 )

        /// <summary>
        /// From here to TET_MAX, every member stores a single increase amount in the DB. The member
        /// name gives what it raises, or for the DOWN members, what it cuts.
        /// </summary>
        TET_PVE_RESOURCE_AMOUNT_ALL,                // PVE에서 획득하는 모든 쌓을 수있는 재화량 다 만큼 증가.      DB: (증가량)
        TET_PVE_HERO_CHANCEUP,                      // PVE의 영웅조각 획득 확율 증가.       DB: (증가량)
        TET_PVE_STONE_CHANCEUP,                      // PVE의 진화석(마법돌) 획특 확율 증가.       DB: (증가량)

        /// <summary>
        /// These PVP members sit after the PVE block. Their numbers depend on everything above,
        /// including the notice and inspection members.
        /// </summary>
        TET_PVP_HERO_CHANCEUP,                      // PVP의 승을 했을 때, 영웅조각 획득 확율 증가.       DB: (증가량)
        TET_PVP_DESTROY_BONUS,                     // PVP의 직접 파괴시 보상 증가.       DB: (증가량)
        TET_PVP_GEM_CHANCEUP,                      // PVP의 보석 획득 확율 증가.       DB: (증가량)
        TET_PVP_PLUNDER_UP,                     // PVP의 (전체)약탈 최대량 증가.       DB: (증가량)

        /// <summary>
        /// For the TIMEDOWN and PRICEDOWN kinds, the stored amount is a reduction even though the
        /// column is labelled as an increase.
        /// </summary>
        TET_BUILDINGUPGRADE_TIMEDOWN,               // 모든 건물의 업그레이드 시간 삭감.       DB: (증가량)
        TET_BUILDINGUPGRADE_PRICEDOWN,               // 모든 건물의 업그레이드 가격 삭감.       DB: (증가량)

        TET_SOLDIER_RECRUIT_TIMEDOWN,               // 부대 모집 시간 삭감.       DB: (증가량)
        TET_SOLDIER_RECRUIT_PRICEDOWN,               // 부대 모집 가격 삭감.       DB: (증가량)
        TET_SOLDIER_LEVELUP_TIMEDOWN,               // 부대 레벨업 시간 삭감.       DB: (증가량)
        TET_SOLDIER_LEVELUP_PRICEDOWN,               // 부대 레벨업 가격 삭감.       DB: (증가량)

        /// <summary>
        /// Sentinel equal to the number of event kinds, TET_NONE included. New event kinds go
        /// before it.
        /// </summary>
        TET_MAX
    }

    [System.Serializable]
    public enum TIME_EVENT_INTERVAL_TYPE
    {
        /// <summary>
        /// Only TEIT_TIME_LOOP uses a seconds value. For the once-per-day and only-once kinds, the
        /// stored value is a boolean flag.
        /// </summary>
        TEIT_NONE = 0,
        TEIT_EVERYDAY_ONCE,                     // 하루에 한번                         DB: 복용불값
        TEIT_ONLY_ONCE,                         // 최초 1회만                          DB: 복용불값
        TEIT_TIME_LOOP,                         // 시간경과의 반복                     DB: (초)

        TEIT_MAX
    }



    [System.Serializable]
    public enum USEITEM_CATEGORY
    {
        /// <summary>
        /// SHIELD applies to PVP only, while BUFF and ZEN apply to both PVP and PVE. UC_MAX equals
        /// 3.
        /// </summary>
        UC_SHIELD = 0,            // 방어막 (PVP)   
        UC_BUFF,                  // 버프   (PVP/PVE)
        UC_ZEN,                   // 젠     (PVP/PVE)

        UC_MAX,
    }

    [System.Serializable]
    public enum TRADEITEM_CATEGORY
    {
        /// <summary>
        /// GOLD is 0 and CRYSTAL is 1. TC_MAX equals 2, the number of tradable currencies.
        /// </summary>
        TC_GOLD = 0,            // 골드    
        TC_CRYSTAL,             // 크리스탈

        TC_MAX,
    }

    [System.Serializable]
    public enum TRADE_USE_TYPE
    {
        /// <summary>
        /// No explicit values are given, so GETMANA is 0 and GETGOLD is 1.
        /// </summary>
        TR_GETMANA,
        TR_GETGOLD,
    }

    [System.Serializable]
    public enum SUPRISEPACKAGE_TYPE
    {
        /// <summary>
        /// SPT_NONE is 0, so each package value times ten gives its level. For example, SPT_30LEVEL
        /// is 3, which is level 30. Any insertion breaks that mapping.
        /// </summary>
        SPT_NONE = 0,
        SPT_10LEVEL,
        SPT_20LEVEL,
        SPT_30LEVEL,
        SPT_40LEVEL,
        SPT_50LEVEL,
        SPT_60LEVEL,
        SPT_70LEVEL,
        SPT_80LEVEL,
        SPT_90LEVEL,
    }

    [System.Serializable]
    public enum ZONE_TYPE
    {
        /// <summary>
        /// ZT_MAX equals 3, the number of zone kinds: field, battlefield and replay.
        /// </summary>
        ZT_FIELD = 0,     //! 필드
        ZT_BATTLEFIELD,   //! 전장
        ZT_REPLAY,        //! 리플레이
        ZT_MAX,
    }

    #endregion //! Common

    #endregion
}




#region NET_DEFINE

#region WD_ProtocolAuth

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public enum eNetResultLogin
    {
        /// <summary>
        /// Every server result enum puts success first, so success is 0 and every non-zero code is
        /// a failure. Checking against 0 relies on this.
        /// </summary>
        eNetSuccess_Login,          //! 로그인 성공 :: 추가 50 Byte

        //! Failure 280
        eFailure_DBError,                       //! DB Error           :: NetResult
        /// <summary>
        /// The failure codes are matched by number with the server, so their order must stay the
        /// same on both sides. New codes belong at the end.
        /// </summary>
        eFailure_DBRequest,                     //! Session Socket Empty :: Network Stack
        eFailure_ServerBusy,                    //! Server Working :: 추가 30 Byte
        eFailure_AuthAbnormalData,              //! 패킷 이상, 서버 로직상 에 문제가 있는 패킷에 에러처리
        eFailure_NowAllowedIP,                  //! 접속통신이 불량이거나 서버측에 치명적 오류 발생.
        eFailure_NotExistID,                    //! 로그인시 계정이 없을때 
        eFailure_AlreadyExistID,                //! 이미 존재하는 계정으로 계정 생성시.
        eFailure_OverlapID,                     //! 겹치는ID 즉.유저가 이미 접속중.
        eFailure_BlockedIP,                     //! 차단 IP
        eFailure_BlockedID,                     //! 차단 ID
        eFailure_Maintenance,                   //! 점검중
        eFailure_WrongPassword,                 //! 틀린 패스워드
        eFailure_WrongPlatform,                 //! 틀린 플랫폼
        eFailure_IDLength,                      //! ID 길이 오류!
        eFailure_NickLength,                    //! 닉네임 길이 오류!
        eFailure_PWLength,                      //! 패스워드 길이 오류!
        eFailure_NotNickCreate,                 //! 닉네임 생성 전에 로그인 시도
        eFailure_AlreadyExistNick,              //! 이미 존재하는 닉네임입니다.
        eFailure_Slang,                         //! 비속어 포함
        /// <summary>
        /// The name is kept as it stands because the server reports this code by its value, not its
        /// spelling.
        /// </summary>
        eFailure_FailFenretoAuth,             //! 플랫폼 인증 실패!
        eFailure_AlreadyTutorial,               //! 이미 튜토리얼을 진행 했지만 튜토리얼 완료 패킷을 못받음!
        eFailure_AlreadyCreateNick,             //! 이미 닉네임을 생성 했지만 생성 확인을 못받음!
        eFailure_SecessionUser,                 //! 탈퇴유저!
        eFailure_RequetSecessionUser,           //! 탈퇴신청     
        eFailure_BlockedUser,                   //! 차단 유저
        eFailure_FailCreateTempToken,           //! 임시 토큰 생성 실패
        /// <summary>
        /// This is the last code, so a server-side addition is expected to append after it.
        /// </summary>
        eFailure_FailMaxUserCount,              //! 최대 유저수 초과 : 접속 불가
    }
}

#endregion //! WD_ProtocolAuth

#region WD_ProtocolBattle

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public enum eNetResultBattle
    {
        /// <summary>
        /// Success is 0. The first four failure codes line up with the other result enums, but each
        /// enum is its own type and needs its own cast.
        /// </summary>
        eNetSuccess_Battle,                      //! 성공패킷

        eNetFailed_DBError,                      //! Code Error, Can't find SQL Syntax
        eNetFailed_DBRequest,                    //! Session Socket Error, Empty Buffer, Not Castring Error
        eNetFailed_ServerBusy,                   //! Session Socket Quere Full, Writting Error
        eNetFailed_BattleAbnormalData,              //! 패킷 이상, 서버 로직상 에 문제가 있는 패킷에 에러처리
        eNetFailed_OverlapLogin,                 //! 유저 중복 로그인

        /// <summary>
        /// The NotEnough and Full blocks list the same resources in parallel order: gold, mana
        /// stone, cash point, soul, item and unit, then gold, mana stone, soul, cash point, item
        /// and hero. In the Full block, soul and cash point are swapped.
        /// </summary>
        eNetFailed_NotEnoughGold,  
        eNetFailed_NotEnoughManaStone,
        eNetFailed_NotEnoughCashPoint,
        eNetFailed_NotEnoughSoul,
        eNetFailed_NotEnoughItem,
        eNetFailed_NotEnoughUnit,

        eNetFailed_FullGold,  
        eNetFailed_FullManaStone,
        eNetFailed_FullSoul,
        eNetFailed_FullCashPoint,
        eNetFailed_FullItem,
        eNetFailed_FullHero,

        /// <summary>
        /// The name is kept exactly as it is spelled in the code.
        /// </summary>
        eNetFailed_AlreayInBattleField,
        eNetFailed_JoinStage_NotEnough_UserLevel, //! 레벨 제한으로 들어갈 수 없음
        eNetFailed_JoinStage_NotPreStageClear,    //! 이전 단계 클리어 여부 체크

        eNetFailed_ResultStage_NotStartBattle,//! 스테이지 전투 시작을 서버에서 받은 적이 없는 서버 메모리에 저장 이상

        eNetFailed_MatchUserNotExisted,     //! 매칭된 상대가 없음
        eNetFailed_SummonFriend_NotFriend,  //! 친구가 아닌 유저 도우미로 지정함
        eNetFailed_SummonFriend_Datetime,   //! 도우미 일정 시간

        eNetFailed_MatchUserOnline,
        eNetFailed_NotBattleServer,

        eNetFailed_ErrorBattleResult,       //! 전투 종료 DB Error
        eNetFailed_StartStage_NotEnoughKey, //! 열쇠 수량 부족

        eNetFailed_Solder_Error,

        eNetFailed_JoinDefenceStage_Error,  //! 수비 스테이지 층 확인 오류!
        eNetFailed_ResultDefenceStage_Error,//! 층이동 전투 시작 없이 진행 오류

        eNetFailed_Soldier_Transport_Error, //! 수송부대 에러!
        eNetFailed_SummonFriend_MaxCount,   //! 일일 도우미 사용가능 횟수 초과
        eNetFailed_BattleClose,             //! 전투 서버 점검중
        /// <summary>
        /// Sentinel equal to the number of battle result codes. Real codes go before it.
        /// </summary>
        eNetFailed_Max,
    }
}

#endregion //! WD_ProtocolBattle

#region WD_ProtocolChat

namespace WD_ProtocolChat
{
    [System.Serializable]
    public enum eServerResultChat
    {
        //! Success
        eNetSuccess_Chat,                       //! 발송 성공 패킷

        eFailure_FailMaxUserCount,
        eFailure_NotExist,
        eFailure_MAX,

    }
}

#endregion //! WD_ProtocolChat

#region WD_ProtocolCommunity

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public enum eNetResultCommunity
    {
        /// <summary>
        /// This enum repeats the shared prefix (DB, request, busy) but inserts AbnormalData before
        /// OverlapLogin. As a result, OverlapLogin is 5 here but 4 in the hero, shop and town
        /// enums.
        /// </summary>
        eNetSuccess_Community,      //! 성공패킷                                             

        //! Failure 280
        eFailure_DBError,                       //! DB Error           :: NetResult
        eFailure_DBRequest,                     //! Session Socket Empty :: Network Stack
        eFailure_ServerBusy,                    //! Server Working :: 추가 30 Byte
        eFailure_AbnormalData,                  //! 패킷 이상, 서버 로직상 에 문제가 있는 패킷에 에러처리
        eFailure_OverlapLogin,                  //! 유저 중복 로그인

        eFailure_NotEnoughGold,  
        eFailure_NotEnoughManaStone,
        eFailure_NotEnoughCashPoint,
        eFailure_NotEnoughSoul,
        eFailure_NotEnoughItem,
        eFailure_NotEnoughUnit,

        eFailure_FullGold,  
        eFailure_FullManaStone,
        eFailure_FullSoul,
        eFailure_FullCashPoint,
        eFailure_FullItem,
        eFailure_FullHero,

        /// <summary>
        /// The community-specific codes start at 18, after the shared resource blocks.
        /// </summary>
        eFailure_NickSize,
        eFailure_NotExistUser,

        eFailure_Friend_Max,
        eFailure_Friend_TargetMax,
        eFailure_Friend_Already,
        eFailure_FindFriend_NotExist,
        eFailure_RecvGift_AbnormalData,
        eFailure_VisitUser_AbnormalData,

        eFailure_SendSoul_Time,
        eFailure_SuggestFriendTime,
        eFailure_NotAddReward,
        eFailure_RefreshFriendTime,
        eFailure_NotFriend,
        eFailure_FullStageKey,
        eFailure_Friend_AcceptError,
        eFailure_Maintenance,
        eFailure_DeleteFriend_Max,
        eFailure_Already_Recv,
        eFailure_Temp_AbnormalData,
    }
}

#endregion //! WD_ProtocolCommunity

#region WD_ProtocolGuild

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public enum eNetResultGuild
    {
        /// <summary>
        /// Guild has only NotEnoughGold, NotEnoughManaStone and NotEnoughLevel after the shared
        /// prefix, so its codes diverge from the other enums from value 4 onward.
        /// </summary>
        eNetSuccess_Guild,   //! 전달 성공 패킷

        //! Failure 280
        eFailure_DBError,                       //! DB Error           :: NetResult
        eFailure_DBRequest,                     //! Session Socket Empty :: Network Stack
        eFailure_ServerBusy,                    //! Server Working :: 추가 30 Byte

        eFailure_NotEnoughGold,  
        eFailure_NotEnoughManaStone,
        eFailure_NotEnoughLevel,

        eFailure_GuildNameLengthError,          // 길드이름에 Byte유효성 체크 Failure
        eFailure_AlreadyGuilder,                // 이미 길드에 가입 된 유저
        eFailure_RequesteringJoinGuild,         // 길드 가입 요청중
        eFailure_OverlappedName,                // 길드 이름 중복
        eFailure_NotExistedGuild,               // 길드 없음
        eFailure_GuilderLimitOver,              // 가입 길드원 수 초과
        eFailure_NotEnoughGrade,                // 길드원 퇴출, 권한 변경 시 길드 권한 
        eFailure_NotExistedUser,                // 유저 없음
        eFailure_StateError,                    // 길드 가입 이미 가입 된 유저 or 길드 가입 요청 상태 X
        eFailure_NotEmptyGuild,                 // 길드 탈퇴 시 자신이 유일한 길드원 X
        eFailure_IntroduceLengthError,          // 길드 소개글에 Byte유효성 체크 Failure
        eFailure_NoticeLengthError,             // 길드 공지사항 Byte유효성 체크 Failure

        eFailure_MakeGuild_AbnormalData,        //! 길드 생성 패킷 이상
        eFailure_JoinGuild_AbnormalData,        //! 길드 가입 신청 패킷 이상
        eFailure_AcceptGuild_AbnormalData,      //! 길드 가입 승인 패킷 이상
        eFailure_KickOutGuilder_AbnormalData,   //! 길드원 퇴출 패킷 이상
        eFailure_ChangeGuilderGrade_AbnormalData,   //! 길드원 권한 설정 패킷 이상
        eFailure_NotJoinedGuild,                //! 길드에 가입되지 않음

        eFailure_NotExistedUnit,                //! 군단 미배치
        eFailure_OverlappedWriteUnitBoard,      //! 유저당 1부대만 배치가능
        eFailure_NotExistedUnitBoard,           //! 군단 배치
        eFailure_OverflowPopulation,            //! 군단 배치, 최대 인구 수 초과

        eFailure_NotAddReward,                  //! 보상 갯수 부족 
        eFailure_SuggestGuildTime,              //! 길드 추천 인터벌 시간 초과
        eFailure_RefreshGuildUserListTime,      //! 길드목록 리프레시 인터벌 시간 초과
        /// <summary>
        /// The general AbnormalData code sits here at the end of a block, not near the top as in
        /// the community enum, so its value differs between the two.
        /// </summary>
        eFailure_AbnormalData,                  //! 패킷 이상, 서버 로직상 에 문제가 있는 패킷에 에러처리

        eFailure_MakeGuild_Slang,               //! 길드 생성 비속어 체크
        eFailure_RefreshGuildMessageTime,       //! 길드 갱신메세지 인터벌 시간 초과
        /// <summary>
        /// Per the source comment, this is the 24-hour cooldown after leaving a guild.
        /// </summary>
        eFailure_GuilderOutTime,                //! 길드에서 나온지 24시간이 지나지 않음
        eFailure__NormalMessageLengthError,     //! 일반 채팅
        eFailure_OutGuild_AlreadyGuilder,       //! 자진 탈퇴 요청자랑 같은 길드가 아님
        eFailure_GuildBattle_AbnormalData,      //! 길드전 입장 패킷 오류
        eFailure_GuildBattle_NotPeriod,         //! 길드전 기간 아님
        eFailure_GuildBattle_AlreayInBattle,    //! 이미 전투 중
        eFailure_GuildBattle_NotEnoughJoinCount,//! 도전 횟수 부족
        eFailure_GuildBattle_EndStage,          //! 모든 길드원이 전투가능한 국가를 소유
        eFailure_GuildBattle_NotGuild,          //! 길드 없음
        /// <summary>
        /// Sentinel equal to the count of guild result codes.
        /// </summary>
        eFailure_Max,
    }
}

#endregion //! WD_ProtocolGuild

#region WD_ProtocolGuildEvent

namespace WD_ProtocolGuildEvent
{
    [System.Serializable]
    public enum eServerResultGuildEvent         //! 길드 이벤트 전송결과값
    {
        /// <summary>
        /// Success is 0 and NotExist is 1. There are no other codes.
        /// </summary>
        eNetSuccess_GuildEvent,                 //! 전송 성공
        eFailure_NotExist,                      //! 길드 이벤트 정보 없음
    }
}

#endregion //! WD_ProtocolGuildEvent

#region WD_ProtocolHero

namespace WD_ProtocolHero
{
    [System.Serializable]
    public enum eNetResultHero
    {
        /// <summary>
        /// Hero results have no Full block. The hero-specific codes follow the NotEnough block
        /// directly, starting at 11.
        /// </summary>
        eNetSuccess_Hero,            //! 성공패킷

        //! Failure
        eFailure_DBError,                       //! DB Error           :: NetResult
        eFailure_DBRequest,                     //! Session Socket Empty :: Network Stack
        eFailure_ServerBusy,                    //! Server Working :: 추가 30 Byte
        eFailure_OverlapLogin,                  //! 유저 중복 로그인

        eFailure_NotEnoughGold,  
        eFailure_NotEnoughManaStone,
        eFailure_NotEnoughCashPoint,
        eFailure_NotEnoughSoul,
        eFailure_NotEnoughItem,
        eFailure_NotEnoughUnit,

        eFailure_Hero_ExpLevel_AbnormalData,      //! 영웅 경험치 에러 패킷이상
        eFailure_HeroCompose_AbnormalData,        //! 영웅 조각 합성 패킷이상
        eFailure_HeroStrength_AbnormalData,       //! 영웅 강화 패킷이상
        eFailure_HeroEvolution_AbnormalData,      //! 영웅 진화 패킷이상
        eFailure_HeroTranscendence_AbnormalData,  //! 영웅 초월 패킷이상
        eFailure_HeroDecomposition_AbnormalData,  //! 영웅 분해 패킷이상
        eFailure_RegisterTeamSlot_AbnormalData,   //! 팀 슬롯 등록 패킷이상
        eFailure_ClearTeamSlot_AbnormalData,      //! 팀 슬롯 해제 패킷이상
        eFailure_RegisterAltarHero_AbnormalData,  //! 재단 등록 패킷이상
        eFailure_ChangeLeaderHero_AbnormalData,   //! 리더 교체 패킷이상
        eFailure_RegisterKeeper_AbnormalData,     //! 수비대 장 등록 패킷이상
        eFailure_CancelKeeper_AbnormalData,       //! 수비대 장 해제 패킷이상
        eFailure_RecoveryHero_AbnormalData,       //! 버림진영웅 회수
        eFailure_RecoveryHero_Time,               //! 버림진영웅 회수 만료시간
    }
}

#endregion //! WD_ProtocolHero

#region WD_ProtocolLogin

namespace WD_ProtocolLogin
{
    [System.Serializable]
    public enum eNetResultLg
    {
        /// <summary>
        /// Both members are test replies by their own comments: 0 is a forced success and 1 a
        /// forced failure.
        /// </summary>
        eNetSuccess_Test_success,          //! 강제 성공 패킷
        eNetSuccess_Test_fail,             //! 강제 실패 패킷
    }
}

#endregion //! WD_ProtocolLogin

#region WD_ProtocolShop

namespace WD_ProtocolShop
{
    [System.Serializable]
    public enum eNetResultShop
    {
        /// <summary>
        /// The shop enum keeps the full shared prefix, so its values match the town enum's up to
        /// eFailure_FullHero, which is 16.
        /// </summary>
        eNetSuccess_Shop,                 //! 상점 성공 패킷

        //! Failure
        eFailure_DBError,                       //! DB Error           :: NetResult
        eFailure_DBRequest,                     //! Session Socket Empty :: Network Stack
        eFailure_ServerBusy,                    //! Server Working :: 추가 30 Byte
        eFailure_OverlapLogin,                  //! 유저 중복 로그인

        eFailure_NotEnoughGold,  
        eFailure_NotEnoughManaStone,
        eFailure_NotEnoughCashPoint,
        eFailure_NotEnoughSoul,
        eFailure_NotEnoughItem,
        eFailure_NotEnoughUnit,

        eFailure_FullGold,  
        eFailure_FullManaStone,
        eFailure_FullSoul,
        eFailure_FullCashPoint,
        eFailure_FullItem,
        eFailure_FullHero,

        eFailure_BuyItem_AbnormalData,          //! 상점 아이템 구매 패킷 이상
        eFailure_SellItem_AbnormalData,         //! 상점 아이템 판매 패킷 이상
        eFailure_BuyHero_AbnormalData,          //! 상점 영웅 구매 패킷 이상
        eFailure_BuyTradeItem_AbnormalData,     //! 자원석 구매 패킷 이상
        eFailure_BuyUseItem_AbnormalData,       //! 방어막/버프/젠 구매
        eFailure_BuyGemItem_AbnormalData,       //! 보석 구매

        eFailure_ImmediateBuilding_AbnormalData,    //! 건물 시간 단축
        eFailure_ImmediateProduct_AbnormalData,     //! 생산 시간 단축
        eFailure_ImmediateSoldier_AbnormalData,     //! 부대훈련 시간 단축
        eFailure_ImmediateQuest_AbnormalData,       //! 의뢰 시간 단축

        /// <summary>
        /// These codes cover in-app purchase steps: listing, receipt verification and timeout.
        /// </summary>
        eFailure_CashItem_AbnormalData,             //! 상품결제 리스트 확인 실패
        eFailure_VerifyItem_AbnormalData,           //! 상품결제 영수증 인증 실패
        eFailure_CashItem_Timeout,                  //! 상품결제 시간초과

        eFailure_NPCItem_AbnormalData,              //! NPC 상품 구매 패킷이상
        eFailure_NPCItem_Timeout,                   //! NPC 상품 구매 시간초과
        eFailure_NPCItem_Count,                     //! NPC 상품 재화 구매수량 부족

        /// <summary>
        /// These NotUse and Population codes come after the NPC block, not next to the matching
        /// AbnormalData codes, so related codes do not share adjacent values.
        /// </summary>
        eFailure_ImmediateBuilding_NotUse,          //! 건물 시간 단축
        eFailure_ImmediateSoldier_Population,       //! 부대훈련 시간 단축
        eFailure_ImmediateSoldier_NotUse,           //! 부대훈련 시간 단축
        eFailure_ImmediateProduct_NotUse,           //! 생산 시간 단축

        eFailure_BuyStageKey_AbnormalData,           //! 스테이지 열쇠 구입 패킷이상 

        eFailure_BuyBasic_PackageItem_AbnormalData, //! 기본 상점 패키지 구매 패킷이상
        eFailure_Buy_PackageItem_AbnormalData,      //! 상점 패키지 구매 패킷이상

        eFailure_Coupon_Timeout,                    //! 쿠폰 사용 시간 초과
        eFailure_Coupon_Verify_AbnormalData,        //! 쿠폰 사용 패킷이상

        eFailure_BuyEvolutionStone_AbnormalData,    //! 진화 재료 구매 패킷이상
        eFailure_NotEnoughHonorPoint,           //! 보유한 고급 크리스탈이 부족
        eFailure_BuyHonorPoint_AbnormalData,    //! 고급 크리스탈을 문샷으로 구매하는 패킷이상

        /// <summary>
        /// The source comment describes this as a purchase confirmation already registered on the
        /// store web server, that is, a payment already consumed.
        /// </summary>
        eFailure_CashItem_AlreadConsumed,       //! 이미 상점 웹서버에 등록되어 있는 구매확정 지불 오류. DB 데이터 이상.
        eFailure_CashItem_UserCanceled,         //! 상점 웹서버에 올린 데이터의 구입확인 인증오류

        eFailure_BuyBuilder_AbnormalData,       //! 인부 상점구매 패킷이상
        eFailure_BuyGachaShop_AbnormalData,     //! 복권 상점 구매 패킷이상

        /// <summary>
        /// Sentinel equal to the count of shop result codes.
        /// </summary>
        eFailure_Max,
    }
}

#endregion //! WD_ProtocolShop

#region WD_ProtocolSystem

namespace WD_ProtocolSystem
{
    [System.Serializable]
    public enum eNetResultSystem
    {
        /// <summary>
        /// The system enum holds only success and the three shared failures, which are 0 to 3.
        /// </summary>
        eNetSuccess_System,            //! 성공패킷
        //! Failure
        eFailure_DBError,                       //! DB Error           :: NetResult
        eFailure_DBRequest,                     //! Session Socket Empty :: Network Stack
        eFailure_ServerBusy,                    //! Server Working :: 추가 30 Byte
    }
}

#endregion //! WD_ProtocolSystem

#region WD_ProtocolTown

namespace WD_ProtocolTown
{
    [System.Serializable]
    public enum eNetResultGame
    {
        /// <summary>
        /// The town result enum is named eNetResultGame. It shares the shop enum's values through
        /// eFailure_FullHero, which is 16.
        /// </summary>
        eNetSuccess_Game,   //! 전달 성공 패킷

        //! Failure
        eFailure_DBError,                       //! DB Error           :: NetResult
        eFailure_DBRequest,                     //! Session Socket Empty :: Network Stack
        eFailure_ServerBusy,                    //! Server Working :: 추가 30 Byte
        eFailure_OverlapLogin,                  //! 유저 중복 로그인

        eFailure_NotEnoughGold,  
        eFailure_NotEnoughManaStone,
        eFailure_NotEnoughCashPoint,
        eFailure_NotEnoughSoul,
        eFailure_NotEnoughItem,
        eFailure_NotEnoughUnit,

        eFailure_FullGold,  
        eFailure_FullManaStone,
        eFailure_FullSoul,
        eFailure_FullCashPoint,
        eFailure_FullItem,
        eFailure_FullHero,

        eFailure_CreateBuilding_AbnormalData,       //! 건물 신규 건설!
        eFailure_UpgradeBuilding_AbnormalData,      //! 건물 업그레이드!
        eFailure_ChangeBuilding_AbnormalData,       //! 건물 업그레이드 완료!
        eFailure_ChangeBuilding_BuildNotTime,       //! 건물 업그레이드 미완료!
        eFailure_MoveBuilding_AbnormalData,         //! 건물 이동
        eFailure_DelBuilding_AbnormalData,          //! 건물 요청값 이상!
        eFailure_Harvest_Resource_AbnormalData,     //! 자원 채취하기
        eFailure_StoreHouseItemList_AbnormalData,   //! 창고 자원 리스트

        eFailure_RegisterItem_AbnormalData,         //! 생산 등록
        eFailure_CancelItem_AbnormalData,           //! 생산 취소
        eFailure_CompleteItem_AbnormalData,         //! 생산 완료
        eFailure_CompleteItem_NotTime,              //! 생산 완료

        /// <summary>
        /// This block uses the eNetFailure_ prefix while its neighbours use eFailure_. Only the
        /// numbers matter on the wire.
        /// </summary>
        eNetFailure_RegisterUnitList_AbnormalData,  //! 군단 정보 전송실패
        eNetFailure_RecruitUnit_AbnormalData,       //! 군단 모집 전송실패
        eNetFailure_CancelUnit_AbnormalData,        //! 군단 취소 전송실패
        eNetFailure_CompleteUnit_AbnormalData,      //! 군단 완료 전송실패
        eNetFailure_CompleteUnit_Unit_Zero,         //! 군단 완료, 군단원 0
        eNetFailure_CompleteUnit_PopulationExcess,  //! 군단 완료, 인구 수 초과

        eFailure_Soldier_UpgradeLevel_AbnormalData,  //! 부대 레벨업!
        eFailure_Soldier_UpgradeLevel_OtherUpgrade,  //! 부대 레벨업!
        eFailure_Soldier_CancelLevel_AbnormalData,   //! 부대 레벨업 취소!
        eFailure_Soldier_CompleteLevel_AbnormalData, //! 부대 레벨업 완료!
        eFailure_Soldier_CompleteLevel_Not_Time,     //! 부대 레벨업 미완료!

        eFailure_TradeNPC_AbnormalData,         //! 거래상 구매/판매

        eFailure_CompleteQuest_AbnormalData,    //! 의뢰 완료
        eFailure_RewardQuest_AbnormalData,      //! 의뢰 보상

        eFailure_GuardianList_AbnormalData,     //! 신수 리스트 전송실패
        eFailure_RegisterGuardian_AbnormalData,         //! 신수 등록하기
        eFailure_RegisterGuildGuardian_AbnormalData,    //! 길드 신수 등록하기

        eFailure_RegisterBuff_AbnormalData,     //! 버프 등록하기
        eFailure_CancelBuff_AbnormalData,       //! 버프 등록취소
        eFailure_CompleteBuff_AbnormalData,     //! 버프 완료하기
        eFailure_CompleteBuff_Zero,             //! 버프가 없을때

        eFailure_LevelUp_AbnormalData,          //! 레벨업하기

        eFailure_UpgradeSkill_AbnormalData,     //! 스킬업그레이드하기

        eFailure_UnlockHeroGemSlot_AbnormalData,        //! 영웅 보석슬롯 개방하기
        eFailure_UnlockBuildingGemSlot_AbnormalData,    //! 건물 보석슬롯 개방하기
        
        eFailure_GemCombination_AbnormalData,   //! 보석 조합 하기

        eFailure_HeroEquipGem_AbnormalData,     //! 영웅 보석 장착하기
        eFailure_BuildingEquipGem_AbnormalData, //! 마을 보석 장착하기

        eFailure_LevelUpStore_AbnormalData,     //! 창고 레벨업 하기

        eFailure_MoveBuildingList_AbnormalData,  //! 건물 이동 리스트

        eFailure_RepairGimmick_AbnormalData,     //! 기믹 오브젝트 복구

        eFailure_BattleRevenge_NotExisted,          //! 복수전 설정 범위 벗어남
        eFailure_BattleRevenge_NotOffline,          //! 복수전 설정 대상이 온라인 상태임
        eFailure_BattleRevenge_Protect,             //! 복수전 설정 대상이 보호중

        eFailure_CancelBuilding_AbnormalData,   //! 건물 이동 취소 패킷이상

        eFailure_RewardMission_AbnormalData,    //! 미션보상 받기
        eFailure_RewardMission_NotCompleted,    //! 아직 미션클리스 되지 않았음
        eFailure_RewardMission_NotUpdateDate,   //! 날짜 동기화 되지 않음

        eFailure_CancelGuardian_AbnormalData,   //! 신수 돌려주기

        eFailure_CompleteTutorial_AbnormalData, //! 튜토리얼 완료

        eFailure_RegisterQuest_AbnormalData,    //! 의뢰 등록

        /// <summary>
        /// This is a temporary catch-all code according to its comment, but it holds a fixed
        /// position. Removing it would shift every later code.
        /// </summary>
        eFailure_Temp_AbnormalData,             //! 임시로 만든 패킷이상

        eFailure_OverlapMissionReward,          //! 미션리워드 중복 체크
        eFailure_UnHeroEquipGem_AbnormalData,   //! 영웅 보석 탈착
        eFailure_CreateKey_AbnormalData,        //! 스태미나 생성
        eFailure_CreateKey_Time,                //! 스태미나 생성

        eFailure_EventTutorial_AbnormalData,    // 이벤트 튜토리얼 에러

        eFailure_MiniGame_NotEnoughPoint,       //! 미니게임 등업

        eFailure_MiniGame_AbnormalData,         //! 미니게임 승률 패킷이상

        eFailure_StageClear_AbnormalData,       //! 스테이지 클리어 패킷이상
        eFailure_StageClear_Already_Reward,     //! 이미 정산이 됨

        eFailure_ChangeBDDeck_AbnormalData,     //! 배치 덱 변경

        /// <summary>
        /// Sentinel equal to the count of town result codes.
        /// </summary>
        eFailure_Max,
    }
}

#endregion //! WD_ProtocolTown

#region WD_ProtocolUDPServer

namespace WD_ProtocolUDPServer
{
    [System.Serializable]
    public enum eNetResultUDPServer
    {
        /// <summary>
        /// Same layout as the login test enum: 0 is a forced success and 1 a forced failure.
        /// </summary>
        eNetSuccess_Test_success,           //! 강제 성공 패킷
        eNetSuccess_Test_fail,              //! 강제 실패 패킷
    }
}

#endregion //! WD_ProtocolUDPServer


#endregion //! NET_DEFINE
