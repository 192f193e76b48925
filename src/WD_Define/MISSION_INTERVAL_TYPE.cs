/*
 * Lists mission intervals, daily, weekly and monthly, as 0 to 2, then MIT_MAX.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum MISSION_INTERVAL_TYPE
    {
        MIT_DAILY = 0,      // 일일
        MIT_WEEK,       // 주간
        MIT_MONTH,      // 월간
        MIT_MAX
    }
}
