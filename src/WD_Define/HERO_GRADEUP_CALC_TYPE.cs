namespace WD_Define
{
	/// <summary>
	/// Grade-up keys, grouped HP, then DEF, then ATK, with eight stages A to H in each group.
	/// </summary>
	[System.Serializable]
	public enum HERO_GRADEUP_CALC_TYPE
	{
		HGCT_NONE = 0,  // none
		HGCT_HP_A,      // hp A 단계
		HGCT_HP_B,      // hp B 단계
		HGCT_HP_C,      // hp C 단계
		HGCT_HP_D,      // hp D 단계
		HGCT_HP_E,      // hp E 단계
		HGCT_HP_F,      // hp F 단계
		HGCT_HP_G,      // hp G 단계
		HGCT_HP_H,      // hp H 단계

		/// <summary>
		/// Stage index for a stat is the group's A member plus the stage offset; for example
		/// HGCT_DEF_C is 9 + 2 = 11.
		/// </summary>
		HGCT_DEF_A, // def A 단계
		HGCT_DEF_B, // def B 단계
		HGCT_DEF_C, // def C 단계
		HGCT_DEF_D, // def D 단계
		HGCT_DEF_E, // def E 단계
		HGCT_DEF_F, // def F 단계
		HGCT_DEF_G, // def G 단계
		HGCT_DEF_H, // def H 단계

		HGCT_ATK_A, // atk A 단계
		HGCT_ATK_B, // atk B 단계
		HGCT_ATK_C, // atk C 단계
		HGCT_ATK_D, // atk D 단계
		HGCT_ATK_E, // atk E 단계
		HGCT_ATK_F, // atk F 단계
		HGCT_ATK_G, // atk G 단계
		HGCT_ATK_H, // atk H 단계
		HGCT_MAX,
	}
}
