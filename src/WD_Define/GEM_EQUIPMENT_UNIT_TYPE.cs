/*
 * Distinguishes hero (0) from building (1) as the gem equipment target; GU_MAX is 2.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum GEM_EQUIPMENT_UNIT_TYPE
    {
        GU_HERO = 0,
        GU_BUILDING,
        GU_MAX
    }
}
