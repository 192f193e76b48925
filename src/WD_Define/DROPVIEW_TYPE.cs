/*
 * Lists drop view kinds numbered from zero in declaration order, with DVT_MAX ending the list.
 */
namespace WD_Define
{
    [System.Serializable]
    public enum DROPVIEW_TYPE
    {
        DVT_BOX = 0,
        DVT_GOLD,
        DVT_MANASTONE,
        DVT_SOUL,
        DVT_CRYSTAL,
        DVT_HERO,
        DVT_GEM,
        DVT_ITEM,                           // 가차 이동권 등
        DVT_STAGEKEY,                       // 스테이지 열쇠
        /// <summary>
        /// Package kinds follow the single kinds, so this one is 9 and DVT_MAX is 14.
        /// </summary>
        DVT_PACKAGE_BUFF,
        DVT_PACKAGE_CRYSTAL,
        DVT_PACKAGE_SOUL,
        DVT_PACKAGE_HERO,
        DVT_PACKAGE_GEM,
        DVT_MAX,
    }
}
