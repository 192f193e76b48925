namespace WD_Define
{
    /// <summary>
    /// Cash-purchase kinds; 0 means none, BCT_SHOP_MAX is the count.
    /// </summary>
    [System.Serializable]
    public enum BUYCASH_TYPE
    {
        BCT_SHOP_NONE = 0,      // none
        BCT_SHOP_CRYSTAL,       // 수정 구매
        BCT_SHOP_EVENT,         // 이벤트
        BCT_SHOP_BUILDER,       // 빌더 고용
		BCT_SHOP_GACHASHOP,     // 뽑기 상점
        BCT_SHOP_MAX,
    }
}
