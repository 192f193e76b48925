namespace WD_Define
{
    /// <summary>
    /// Friendship states with explicit values, so they stay stable when stored or sent; 1 and 2 are
    /// the two sides of one pending request.
    /// </summary>
    [System.Serializable]
    public enum FRIEND_STATE
    {
        FRIEND_MADE = 0,            // 친구
        FRIEND_REQUESTER = 1,       // 친구요청을 한상태
        FRIEND_REQUESTEE = 2,       // 친구요청을 받은상태
        FRIEND_DELETED = 3,         // 친구삭제
    }
}
