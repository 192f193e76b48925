using System;

namespace WD_Define
{
    /// <summary>
    /// One deck per hero group; BD_DECK_MAX equals the deck count, 3.
    /// </summary>
    [Serializable]
    public enum BUILDING_DECK_TYPE
    {
        /// <summary>
        /// The bracketed bit patterns in these comments do not match the values, which run 0, 1, 2.
        /// </summary>
        BD_DECK_1 = 0,      // 영엔정령 덱               (0000) 
        BD_DECK_2,       // 도트정령 덱               (0001)
        BD_DECK_3,       // 몬스터 덱                 (0010)
		BD_DECK_MAX,
    }; 
}
