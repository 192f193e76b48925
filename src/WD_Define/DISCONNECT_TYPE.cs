namespace WD_Define
{
    /// <summary>
    /// Reasons the server drops a connection; DCT_OVERLAPID is 0 and there is no none value.
    /// </summary>
    [System.Serializable]
    public enum DISCONNECT_TYPE
    {
        DCT_OVERLAPID = 0,  // 아이디 중복접속
        DCT_CHECKTIME,      // 서버, 로컬 시간 오차 & 서버,로컬 시간 정확성 체크
        DCT_ABNORMALDATA,   // 데이터 오류(클라) 데이터 오류(서버)
		DCT_BACKGROUND,     // 백그라운드 상태
        DCT_INSPECT,        // 점검
        DCT_MAX
    }
}
