/*
 * Declares the hammer minigame's sound codes, mole animations and mole types, game states and hit
 * results. It also declares two small value structs: one for an index and count pair, one for
 * camera shake settings.
 */
namespace HammerHunt
{
	public enum SoundCode
	{
		TOUCH_ATK_SCSS = 0,
		TOUCH_ATK_MISS,
		TOUCH_ATK_BOOM,
		GET_CRYSTAL,
		COUNT_DOWN,
		HAMMER_START01,
		HAMMER_START02,
		HAMMER_ESCAPE01,
		HAMMER_ESCAPE02,
		GAGE_DOWN,
		TIME_OVER,
		GO,
		HAMMER_READY01,
		BGM_MINIGAME,
		BGM_TOWN,
	}

	public struct HammerManagerStruct
	{
		public int index;
		public int count;
	}

	[System.Serializable]
	public struct HammerHuntCameraShakeInfo
	{
		public float power;
		public float shakeTime;
	}
}

namespace HammerHunt.GameManager
{
	public enum MoleAnimation
	{
		Ready = 0,
		Start = 1,
		Idle = 2,
		Idle_Angry = 3,
		Escape_01 = 4,
		Escape_02 = 5,
		Hit01 = 6,
	}

	public enum MoleType
	{
		Normal = 0,
		Dia = 1,
		Boomber = 2,

		MISS = 3,
	}

	public enum HammerGame_STATUS
	{
		STOP,
		START,
		PLAYING,
		END,
		PAUSE,
		MAX,
	}

	/// <summary>
	/// Here MISS is 0, while MoleType.MISS is 3, so casting one enum to the other does not carry
	/// MISS across.
	/// </summary>
	public enum HammerGame_HIT_MESSAGE
	{
		MISS = 0,
		BOOM = 1,
		SUSCCESS = 2,
		DIA = 3,
		UNKNOWN_FAILED = 4,
	}
}
