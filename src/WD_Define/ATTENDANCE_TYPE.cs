namespace WD_Define
{
	/// <summary>
	/// Attendance kinds of the user community data (a byte): 0 normal, 1 returning user, 2 new
	/// user, 3 VIP, as the attendance view reads them.
	/// </summary>
	public static class ATTENDANCE_TYPE
	{
		public const byte NONE = 0;        // 일반 출석
		public const byte PAYBACK = 1;     // 복귀 유저
		public const byte NEWUSER = 2;     // 신규 유저
	}
}
