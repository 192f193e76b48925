/*
 * Lists hero book categories with explicit values 0 to 4; HBC_MAX follows at 5.
 */
namespace WD_Define
{
	[System.Serializable]
	public enum HEROBOOK_CATEGORY
	{
		HBC_JINN = 0,                   // 진
		HBC_CORN = 1,                   // 곤 
		HBC_PROTECTOR = 2,              // 수호자
		HBC_ADVENTURER = 3,             // 모험가
		HBC_LEGEND = 4,                 // 전설
		HBC_MAX,
	}
}
