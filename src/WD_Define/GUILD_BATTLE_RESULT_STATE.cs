/*
 * Lists guild battle outcomes, from GBRS_NONE at zero through GBRS_DEFAULTWIN at four.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum GUILD_BATTLE_RESULT_STATE
    {
        GBRS_NONE = 0,
        GBRS_WIN,
        GBRS_DEFEAT,
        GBRS_DRAW,          // 무승부
        GBRS_DEFAULTWIN,    // 기본승리(무승부에서 승리)
    }
}
