namespace WD_Define
{
    /// <summary>
    /// Building categories; BC_NONE is 0 so an unset value reads as no category, and BC_MAX stays
    /// last as the count.
    /// </summary>
    [System.Serializable]
    public enum BUILDING_CATEGORY
    {
        BC_NONE = 0,    // none
        BC_MAIN,        // 본성
        BC_NORMAL,      // 기본
        BC_PRODUCT,     // 생산
        BC_RESOURCE,    // 자원
        BC_TRAINING,    // 수련
        BC_BATTLE,      // 전투
        BC_SHOP,        // 상점
        BC_DECO,        // 장식
        BC_STATUE,      // 석상
        BC_ELIMINATION, // 제거
		/// <summary>
		/// Values are implicit, so inserting a member here renumbers every later category that
		/// client and server share.
		/// </summary>
		BC_DURABILITY,  // 랜드
        BC_ONEOFF,      // 일회성 건물
        BC_SPIKE,       // 함정
        BC_MAX
    }
}
