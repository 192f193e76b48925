namespace WD_Define
{
	/// <summary>
	/// Item kinds; the first five have explicit values, and the rest continue from 5.
	/// </summary>
	[System.Serializable]
	public enum ITEM_TYPE
	{
        IDT_PRODUCE = 0,        // 재료템
        IDT_SHOP = 1,           // 장비템
        IDT_GEM = 2,            // 보석템
        IDT_DROPBOX = 3,        // 드랍박스
        IDT_CASHSHOP = 4,       // 캐쉬템
        IDT_HEROEVOLUTION_1,    // 영웅 진화 재료@1
        IDT_HEROEVOLUTION_2,    // 영웅 진화 재료@2
        IDT_HEROEVOLUTION_3,    // 영웅 진화 재료@3
        IDT_HEROEVOLUTION_4,    // 영웅 진화 재료@4
        /// <summary>
        /// Marks items that are not used in play.
        /// </summary>
        IDT_DISPLAY,           // 게임에서 사용되지 않는 아이템

        /// <summary>
        /// The stage-reward kinds run from here up to IDT_MAX.
        /// </summary>
        IDT_STAGEHERO,          // 스테이지 보상으로 영웅 가차만 줄경우
        IDT_STAGEGEM,           // 스테이지 보상으로 보석 가차만 줄경우
        IDT_STAGEGOLD,          // 스테이지 보상으로 골드를 줄경우
        IDT_STAGEMANASTONE,     // 스테이지 보상으로 마나스톤을 줄경우
        IDT_STAGEKEY,			// 스테이지 보상으로 키트템만 줄경우
		IDT_MAX
	}
}
