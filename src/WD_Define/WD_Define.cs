/*
 * Declares account kinds and experience-gain kinds. Each is numbered from 0 and ends with a max
 * entry equal to its member count: AT_MAX is 5 and AET_MAX is 7.
 */
namespace WD_Define {
	using System;
	using ReaL;

	//계정 타입
	[System.Serializable]
	public enum ACCOUNT_TYPE
	{
		AT_STANDALONE,
		AT_GUEST,
		AT_FACEBOOK,
		AT_GOOGLE,
		AT_IOS,
		AT_MAX,
	}
	;

	//경험치 획득 타입
	[System.Serializable]
	public enum ACQUIREEXP_TYPE
	{
		AET_HERO_ACQUIRE,
		AET_HERO_UPGRADE,
		AET_SOLDIER_UPGRADE,
		AET_BUILDING_BUILD,
		AET_BUILDING_UPGRADE,
		AET_QUEST_COMPLETED,
		AET_CHALLENGE_COMPLETED,
		AET_MAX,
	}
	;

} // WD_Define


namespace soundassetIndex {

	using System;
	using ReaL;

} // soundassetIndex
