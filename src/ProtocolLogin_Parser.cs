//! ƒvƒƒgƒRƒ‹InitƒNƒ‰ƒX
public class ProtocolLogin_Init
{
	//! Š„‚è“–‚Ä
	static System.Collections.Generic.Dictionary<string, int> index_map;

	//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
	public ProtocolLogin_Init() {}

	//! ‰Šú‰»ŠÖ”
	public static void Init()
	{
		// Registers both login factories; until this runs, Factory.Instance() on either type
		// returns null.
		WD_ProtocolLogin.TEST_PACKET_REQ.Factory.Init();
		WD_ProtocolLogin.TEST_PACKET_REP.Factory.Init();
	}

	//! ‚Un—ž‘œ‚Ìproto–¼‚ÅƒvƒƒgƒRƒ‹‚Ì¬ŒÊ‚ð‹Nk
	public static global::System.Type GetType(string type_name)
	{
		global::System.Type rt = null;
		// The match is exact and case-sensitive on the full name; any other string prints a
		// message and returns null, so callers must check the result.
		switch( type_name )
		{
		case "WD_ProtocolLogin.TEST_PACKET_REQ":
			rt = typeof( WD_ProtocolLogin.TEST_PACKET_REQ );
			break;
		case "WD_ProtocolLogin.TEST_PACKET_REP":
			rt = typeof( WD_ProtocolLogin.TEST_PACKET_REP );
			break;
		default:
			global::System.Console.WriteLine( "no type " + type_name);
			break;
		}
		return rt;
	}
}

//! ƒvƒƒgƒRƒ‹ParserƒNƒ‰ƒX
public class ProtocolLogin_Parser<T>
{
	//! Š„‚è“–‚Ä
	static System.Collections.Generic.Dictionary<string, int> index_map;
	
	//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
	public ProtocolLogin_Parser()
	{
	}
	
	public bool ProtocolParse( ReaL.Protocol protocol, T arg )
	{
		bool bResult = true;
		// Each cast relies on only that class returning the matched id, and another class with the
		// same id would throw InvalidCastException. An unmatched id is logged and gives false.
		switch (protocol.repository_id())
		{
		case "WD_ProtocolLogin.TEST_PACKET_REQ":
			ParseTEST_PACKET_REQ((WD_ProtocolLogin.TEST_PACKET_REQ)protocol, arg);
			break;
		case "WD_ProtocolLogin.TEST_PACKET_REP":
			ParseTEST_PACKET_REP((WD_ProtocolLogin.TEST_PACKET_REP)protocol, arg);
			break;
		default:
			global::System.Console.WriteLine( "no parser " + protocol.repository_id());
			bResult = false;
			break;
		}
		// True means a handler was called, even a base one that only logs.
		return bResult;
	}

	//! ƒpƒbƒVƒ“ƒO‚ª•K—v‚È‚¢ê‡A‚±‚ê‚ðŒp‘±‚³‚¹‚Äparser‚ðì‚é‚Æ‚æ‚¢
	public virtual void ParseTEST_PACKET_REQ( WD_ProtocolLogin.TEST_PACKET_REQ protocol , T arg )
	{
		// Only logs; a subclass overrides the handlers it needs.
		global::System.Console.WriteLine( "no parser " + protocol.repository_id());
	}
	//! ƒpƒbƒVƒ“ƒO‚ª•K—v‚È‚¢ê‡A‚±‚ê‚ðŒp‘±‚³‚¹‚Äparser‚ðì‚é‚Æ‚æ‚¢
	public virtual void ParseTEST_PACKET_REP( WD_ProtocolLogin.TEST_PACKET_REP protocol , T arg )
	{
		global::System.Console.WriteLine( "no parser " + protocol.repository_id());
	}

}
