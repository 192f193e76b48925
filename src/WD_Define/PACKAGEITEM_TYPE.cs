namespace WD_Define
{
    /// <summary>
    /// 패키지 모델
    /// 각각 어떤 패키지인지 타입을 만들어준다.
    /// TableData_Package의 fIndex와 동일하다.
    /// </summary>
    [System.Serializable]
    public enum PACKAGEITEM_TYPE
    {
        /// <summary>
        /// Explicit values must equal the package table index.
        /// </summary>
        PIT_PACKAGE_MONTHLY = 0,  // 월간패키지
        PIT_BEGINNER = 1,         // 초보자패키지
        PIT_BASIC_SURPRISE = 2,   // 초보자용 놀라운 패키지
        PIT_PREMIUM_SURPRISE = 3, // 프리미엄 놀라운 패키지
    }
}
