namespace WD_Define
{
    /// <summary>
    /// Whether the architect is helping with construction.
    /// </summary>
    [System.Serializable]
    public enum KEEPER_STATE
    {
        KEEPER_NONE = 0,        // none
        KEEPER_REQUESTED,       //건축가에게 요청중인 상태
        KEEPER_ING,             //건축가의도움으로 건설중인 상태
    }
}
