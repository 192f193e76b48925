namespace WD_Define
{
    /// <summary>
    /// Hero subgroups; the groups overlap, for instance male and female alongside beast.
    /// </summary>
    [System.Serializable]
    public enum HERO_SUBCATEGORY
    {
        HSC_SPIRIT = 0,     // 정령
        HSC_CORN = 1,       // 콘
        HSC_BEAST = 2,      // 몬스터
        HSC_NOTBEAST = 3,   // 사람
        HSC_MALE = 4,       // 남성
        HSC_FEMALE = 5,     // 여성    
        HSC_MAX
    }
}
