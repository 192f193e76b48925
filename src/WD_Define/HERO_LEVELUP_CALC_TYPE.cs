namespace WD_Define
{
	/// <summary>
	/// Level-up keys laid out the same way as the grade-up keys; HLCT_ATK_A is 17.
	/// </summary>
	[System.Serializable]
	public enum HERO_LEVELUP_CALC_TYPE
	{
		HLCT_NONE = 0,  // none
		HLCT_HP_A,      // hp A 단계
		HLCT_HP_B,      // hp B 단계
		HLCT_HP_C,      // hp C 단계
		HLCT_HP_D,      // hp D 단계
		HLCT_HP_E,      // hp E 단계
		HLCT_HP_F,      // hp F 단계
		HLCT_HP_G,      // hp G 단계
		HLCT_HP_H,      // hp H 단계

		HLCT_DEF_A, // def A 단계
		HLCT_DEF_B, // def B 단계
		HLCT_DEF_C, // def C 단계
		HLCT_DEF_D, // def D 단계
		HLCT_DEF_E, // def E 단계
		HLCT_DEF_F, // def F 단계
		HLCT_DEF_G, // def G 단계
		HLCT_DEF_H, // def H 단계

		HLCT_ATK_A, // atk A 단계
		HLCT_ATK_B, // atk B 단계
		HLCT_ATK_C, // atk C 단계
		HLCT_ATK_D, // atk D 단계
		HLCT_ATK_E, // atk E 단계
		HLCT_ATK_F, // atk F 단계
		HLCT_ATK_G, // atk G 단계
		HLCT_ATK_H, // atk H 단계
		HLCT_MAX,
	}
}
