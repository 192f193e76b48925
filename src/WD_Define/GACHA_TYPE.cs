/*
 * Lists gacha kinds numbered 0 to 4, with GACHA_NONE as zero and GACHA_MAX as 5.
 */
using System;

namespace WD_Define
{
	[Serializable]
	public enum GACHA_TYPE
	{
		GACHA_NONE  = 0,            // 없음
		GACHA_NORMAL ,              // 영웅소환
		GACHA_HIGH ,                // 고급소환
		GACHA_VERYHIGH ,            // 최고급소환
		GACHA_FREE ,                // 이벤트소환
		GACHA_MAX,
	};
}
