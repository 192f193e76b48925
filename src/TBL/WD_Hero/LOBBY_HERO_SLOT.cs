namespace TBL.WD_Hero
{
	/// <summary>
	/// Lobby hero slot of a visited town (VisitHeroInfo.m_nHeroSlotIndex): three teams of a
	/// leader (A) and a left (L) and right (R) supporter. Team 1 is slots 1-3, the slots the
	/// visited lobby shows as leader, supporter 1 and supporter 2 (HeroLobbyViewController).
	/// </summary>
	public enum LOBBY_HERO_SLOT
	{
		LHS_G1_A = 1,
		LHS_G1_L,
		LHS_G1_R,
		LHS_G2_A,
		LHS_G2_L,
		LHS_G2_R,
		LHS_G3_A,
		LHS_G3_L,
		LHS_G3_R,
	}
}
