/*
 * Holds game-wide numeric limits, each as a public static int field named value on its own class,
 * read as for example MAX_NICK_LEN.value. None of the fields is const or readonly, so any code can
 * reassign one at run time, and every later reader then sees the new number.
 */
namespace WD_Define
{
	public class WD_GAME_CODE
    {
		public static int value = 1001;
    }
	
	public class MAX_LEVEL
    {
		public static int value = 99;
	}

	public class MAX_ID_LEN
    {
		public static int value = 33;
	}

	public class MIN_ID_LEN
    {
		public static int value = 4;
	}

	public class MAX_PW_LEN
    {
		public static int value = 16;
	}

	public class MIN_PW_LEN
    {
		public static int value = 4;
	}
	
	/// <summary>
	/// Each MIN_/MAX_ pair bounds the length of one kind of text, but nothing here says whether a
	/// bound is inclusive or counted in characters or bytes.
	/// </summary>
	public class MIN_NICK_LEN
    {
		public static int value = 2;
	}

	public class MAX_NICK_LEN
    {
		public static int value = 12;
	}

	public class MIN_MESSAGE_LEN
    {
		public static int value = 2;
	}

	public class MAX_MESSAGE_LEN
    {
		public static int value = 20;
	}

	public class MIN_GUILD_NAME_LEN
    {
		public static int value = 2;
	}

	public class MAX_GUILD_NAME_LEN
    {
		public static int value = 12;
	}

	public class MAX_GUILD_INTRODUCE_LEN
    {
		public static int value = 128;
	}

	public class MIN_GUILD_INTRODUCE_LEN
    {
		public static int value = 4;
	}
	
	public class MAX_GUILD_NOTICE_LEN
    {
		public static int value = 256;
	}

	public class MIN_GUILD_NOTICE_LEN
    {
		public static int value = 4;
	}
	
	public class MAX_COUPON_LEN
    {
		public static int value = 16;
	}
}
