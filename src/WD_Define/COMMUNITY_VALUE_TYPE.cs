namespace WD_Define
{
    /// <summary>
    /// Keys for tunable community settings; each value indexes a setting, so members must not be
    /// reordered.
    /// </summary>
    [System.Serializable]
    public enum COMMUNITY_VALUE_TYPE
	{
		GT_GUILDMEMBER_LIMIT = 0,		// 길드원 수
		GT_GUILDNAME_MIN_LENGTH,		// 길드명칭 최소자수
		GT_GUILDNAME_MAX_LENGTH,		// 길드명칭 최대자수
		GT_GUILDBOARDMSG_LIMIT,			// 길드보드 자수제한
		/// <summary>
		/// The value is in seconds; the same holds for every member below whose comment says 초.
		/// </summary>
		GT_GUILDBOARDMSG_LIFETIME,		// 길드보드 유지시간(초)
		GT_MAKEGUILD_NEED_PLAYERLEVEL,	// 길드개설 필요레벨
		GT_MAKEGUILD_NEED_GOLD,			// 길드개설 필요골드
		GT_CHANGE_EMBLEM_NEED_GOLD,		// 길드 엠블럼 변경에 필요한 골드
		GT_JOINGUILD_NEED_LEVEL,		// 길드가입 가능한 레벨
		GT_FRIEND_LIMIT,				// 친구 최대 수
		GT_FRIEND_SOULGIFT,				// 서로가 보내줄수 있는 영령의가루 개수
		GT_FRIEND_REQUEST,				// 친구신청 최대 수
		GT_FRIEND_RECEIVE,				// 친구신청 수락(거부) 최대 수
		GT_FRIEND_REFRESHTIME,			// 새로고침 시간(초)
		GT_FRIEND_SUGGEST_REFRESHTIME,	// 친구추천 새로고침 시간(초)
		GT_HERORENTAL_REWARDSOUL,		// 빌린 영웅 보상 영령의 가루pp 
		GT_GUILD_REQUESTTIME,			// 길드 전투 추천지원 시간(초)
		GT_ELDER_LIMIT,					// 길드원 0레벨 수
		GT_GUILD_MEMBERS_REFRESHTIME,	// 길드원 새로고침 시간
		GT_GUILD_SUGGEST_REFRESHTIME,	// 길드원 추천지원 새로고침 시간
		GT_GUILDBOARD_REFRESHTIME,		// 길드 게시물 새로고침 시간
		GT_GUILDBOARD_LIMIT,			// 길드 게시물 최대 개수
		GT_GUILDBOARD_WORDLIMIT,		// 길드 게시물 글자제한
		/// <summary>
		/// These two keys hold message text rather than a number.
		/// </summary>
		GT_FRIEND_FACEBOOK_1,			// 페이스북 메세지에 들어갈 글자
		GT_FRIEND_FACEBOOK_2,			// 페이스북 메세지에 들어갈 글자
		GT_FRIEND_INVITE_MAX,			// 친구초대 최대 횟수
		GT_HONORPOINT_SOLDIER,			// 병사당 획득 명예포인트
		/// <summary>
		/// Number of community settings; use it to size the lookup table.
		/// </summary>
		GT_COMMUNITY_MAX
	};
}
