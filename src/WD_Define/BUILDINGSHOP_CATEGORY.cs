/*
 * Lists the building shop categories, numbered consecutively from zero.
 */
using UnityEngine;

namespace WD_Define
{
    [System.Serializable]
    public enum BUILDINGSHOP_CATEGORY
    {
        BSC_NORMAL = 0,     // 일반
        BSC_BATTLE,         // 전투
        BSC_DECO,           // 장식
        BSC_EVENT,          // 이벤트
        BSC_STATUE,         // 석상
        BSC_GIMMICK,		// 기믹
        /// <summary>
        /// Equals 6, the count of categories above it.
        /// </summary>
        BSC_MAX,
    }
}
