/*
 * Lists guild join states: none (0), registering (1) and joined (2).
 */
namespace WD_Define
{
    [System.Serializable]
    public enum GUILD_JOIN_STATE
    {
        GJS_NONE = 0,
        GJS_REGISTERING,
        GJS_JOINED,
    }
}
