/*
 * Lists three gem stats from zero; an unset field therefore reads as GAT_HP.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum GEM_ABILITY_TYPE
    {
        GAT_HP,   // hp      
        GAT_AP,   // 공격력    
        GAT_DP,   // 방어력      
        GAT_MAX,
    }
}
