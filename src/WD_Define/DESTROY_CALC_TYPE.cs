namespace WD_Define
{
    /// <summary>
    /// Keys for destruction and loot rates; the percentages in the comments are the rates tied to
    /// each stage.
    /// </summary>
    [System.Serializable]
    public enum DESTROY_CALC_TYPE
        {
		    DC_NONE = 0,            // 기본값
		    /// <summary>
		    /// Stages 1 to 5 are consecutive, so stage n is DC_WAREHOUSE_DESTROY_LV1 + n - 1; the
		    /// same holds for the DROP stages.
		    /// </summary>
		    DC_WAREHOUSE_DESTROY_LV1,       // 창고 파괴 1단계 - 자원 50 %
		    DC_WAREHOUSE_DESTROY_LV2,       // 창고 파괴 2단계 - 자원 75 %
		    DC_WAREHOUSE_DESTROY_LV3,       // 창고 파괴 3단계 - 자원 100 %
		    DC_WAREHOUSE_DESTROY_LV4,       // 창고 파괴 4단계 - 자원 75% / 50% 
		    DC_WAREHOUSE_DESTROY_LV5,       // 창고 파괴 5단계 - 자원 50% / 75% 
		    /// <summary>
		    /// For example, at stage 2, 10000 gold stored gives 375 gold looted at 3.75 percent.
		    /// </summary>
		    DC_WAREHOUSE_DESTROYDROP_LV1,   // 창고 파괴 강탈 1단계 - Gold 2.5%, Mana 0.5%, Soul 0.5% 
		    DC_WAREHOUSE_DESTROYDROP_LV2,   // 창고 파괴 강탈 2단계 - Gold 3.75%, Mana 0.75%, Soul 0.75% 
		    DC_WAREHOUSE_DESTROYDROP_LV3,   // 창고 파괴 강탈 3단계 - Gold 2.5%, Mana 0.5%, Soul 0.5% 
		    DC_WAREHOUSE_DESTROYDROP_LV4,   // 창고 파괴 강탈 4단계 - Gold 2.5%, Mana 0.5%, Soul 0.5% 
		    DC_WAREHOUSE_DESTROYDROP_LV5,   // 창고 파괴 강탈 5단계 - Gold 1.25%, Mana 0.25%, Soul 0.25% 

		    DC_GOLDMINE,    // 골드광산
		    DC_MANASTOENMINE,   // 마나석광산
		    DC_CITYHALL_TG, // 본성(골드)
		    DC_CITYHALL_TC, // 본성(수정)
		    DC_SOULMINE,	// 영령의 채석장
		    DC_MAX,
        }
}
