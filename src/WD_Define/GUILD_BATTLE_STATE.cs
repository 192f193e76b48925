/*
 * Lists guild battle phases: matching at zero, then begin, completed and default win.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum GUILD_BATTLE_STATE
    {
        GBS_MATCHING = 0,
        GBS_BEGIN,
        GBS_COMPLETED,
        GBS_DEFAULTWIN, // 기본승리(무승부에서 승리)
    }
}
