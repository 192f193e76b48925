namespace WD_Define 
{
	/// <summary>
	/// Reward payload kinds; GC_NORMAL is 0 and GC_MAX is the count.
	/// </summary>
	[System.Serializable]
	public enum GIFT_CATEGORY
	{
		GC_NORMAL = 0,
		GC_GOLD,        //골드
		GC_MANASTONE,   //마나석
		GC_SOUL,        //영령의 가루      
		GC_CASHPOINT,   //캐시포인트      
		GC_ITEM,        //아이템           
		GC_HERO,        //영웅             
		GC_HERO_SUMMON, //영웅소환권       
		GC_GEM_SUMMON,  //보석제작권      
		GC_HEROEVOLUTION_SUMMON, //진화의증표
		GC_STAGEKEY,    // 범용 스테이지 열쇠
        GC_CASHPACKAGE, // 캐쉬 패키지
		GC_BUFF,		// 버프
        GC_MAX
	}
}
