namespace WD_Define
{
    /// <summary>
    /// News kinds for friend activity.
    /// </summary>
    [System.Serializable]
    public enum NEWS_TYPE
    {
        NT_FRIEND_REQUEST = 0,  // 친구 신청
        NT_FRIEND_ACCEPT,       // 친구 수락
        NT_FRIEND_CANCEL,       // 친구 삭제
        NT_MAX
    }
}
