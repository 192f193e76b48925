/*
 * Lists four entity kinds, numbered 0 to 3, before ET_MAX.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum ENTITY_TYPE
    {
        ET_HERO = 0,        // 영웅
        ET_BUILDING,        // 건물
        ET_SOLDIER,         // 병사
		ET_RESIDENT,		// 주민
        ET_MAX,
    }
}
