/*
 * Defines three guild-battle messages (GuildBattleInfo, GuildBattleStageInfo, GuildStageBDData)
 * and eight list wrappers that move them, and other guild records, in and out of ReaL.Packet
 * buffers. Each message has one nested Factory that registers with ReaL.ProtocolBroker.
 * CreateInstance then asks that factory for an object, and Init resets every field to its default.
 * Serialization runs through static Write and Read pairs that must handle fields in exactly the
 * same order. Each list writes an int count followed by its elements, and on reading it clears
 * itself and rebuilds from that count.
 */
namespace WD_GuildStruct
{

/// <summary>
/// Battle summary for one guild and its target guild. The fields below are serialized in
/// declaration order, and the two enum fields travel as a char.
/// </summary>
[System.Serializable] public class GuildBattleInfo : ReaL.Protocol 
{
	public      int  m_nTotPoint;
	public      int  m_nTotalGP;
	public      int  m_nAddGP;
	public string    m_szTargetGuildName = string.Empty;
	public      int  m_nTargetEmblem;
	public      int  m_nTargetTotPoint;
	public      int  m_nTargetTotalGP;
	/// <summary>
	/// Kept as an enum in memory but narrowed to char by Write and widened back by Read, so only
	/// values that survive the char round trip are preserved.
	/// </summary>
	public      WD_Define.GUILD_BATTLE_RESULT_STATE  m_eBattleResult;
	public      int  m_nElapsedSec;
	public      int  m_nRemainSec;
	public      WD_Define.GUILD_BATTLE_STATE  m_eGuildBattleState;
	/// <summary>
	/// Runs only the field initializers, so the enum fields hold their zero value here; the named
	/// defaults come from Init.
	/// </summary>
	public GuildBattleInfo()
	{
	}
	public new static
			GuildBattleInfo
			CreateInstance()
	{
		// Needs Factory.Init to have run first: before that, Factory.Instance() returns null and
		// this line throws a NullReferenceException.
		return (GuildBattleInfo)(WD_GuildStruct.GuildBattleInfo.Factory.Instance()).getProtocol();
	}
	//----------------------------------------------------------------
	public override ReaL.Protocol Create()
	{
		// Writes a marker to the console and then builds a new object on each call, unlike
		// Factory.Create below, which writes nothing.
		global::System.Console.Write("ProtocolCreate");
		return new GuildBattleInfo();  // NO CACHE
	}
	public override string repository_id()
	{
		return "WD_GuildStruct.GuildBattleInfo";
	}
	public override void Init()
	{
	// Delegates to the static overload so that callers holding only a reference can also reset an
	// object.
	Init(this);
	}
	public static void Init(GuildBattleInfo self)
	{
		// Resets every field: numbers to 0, the name to empty, the result to GBRS_NONE and the
		// battle state to GBS_MATCHING.
		self.m_nTotPoint = 0;
		self.m_nTotalGP = 0;
		self.m_nAddGP = 0;
		self.m_szTargetGuildName = string.Empty;
		self.m_nTargetEmblem = 0;
		self.m_nTargetTotPoint = 0;
		self.m_nTargetTotalGP = 0;
		self.m_eBattleResult = WD_Define.GUILD_BATTLE_RESULT_STATE.GBRS_NONE;
		self.m_nElapsedSec = 0;
		self.m_nRemainSec = 0;
		self.m_eGuildBattleState = WD_Define.GUILD_BATTLE_STATE.GBS_MATCHING;
	}
	public override ReaL.ProtocolFactory factoryObject()
	{
		return GuildBattleInfo.Factory.Instance();
	}
	//----------------------------------------------------------------
	public void CopyFrom(GuildBattleInfo arg)
	{
		// Plain field-by-field assignment; the string is shared, which is harmless because .NET
		// strings are immutable.
		m_nTotPoint = arg.m_nTotPoint;
		m_nTotalGP = arg.m_nTotalGP;
		m_nAddGP = arg.m_nAddGP;
		m_szTargetGuildName = arg.m_szTargetGuildName;
		m_nTargetEmblem = arg.m_nTargetEmblem;
		m_nTargetTotPoint = arg.m_nTargetTotPoint;
		m_nTargetTotalGP = arg.m_nTargetTotalGP;
		m_eBattleResult = arg.m_eBattleResult;
		m_nElapsedSec = arg.m_nElapsedSec;
		m_nRemainSec = arg.m_nRemainSec;
		m_eGuildBattleState = arg.m_eGuildBattleState;
	}
	public bool Compare(GuildBattleInfo arg)
	{
		// Uses non-short-circuit &= so every field is checked, and any single mismatch makes the
		// result false. Because string == compares by value, two distinct name objects with the
		// same text count as equal. A null arg throws.
		bool _ret = true;
		_ret &= (m_nTotPoint == arg.m_nTotPoint );
		_ret &= (m_nTotalGP == arg.m_nTotalGP );
		_ret &= (m_nAddGP == arg.m_nAddGP );
		_ret &= (m_szTargetGuildName == arg.m_szTargetGuildName );
		_ret &= (m_nTargetEmblem == arg.m_nTargetEmblem );
		_ret &= (m_nTargetTotPoint == arg.m_nTargetTotPoint );
		_ret &= (m_nTargetTotalGP == arg.m_nTargetTotalGP );
		_ret &= (m_eBattleResult == arg.m_eBattleResult );
		_ret &= (m_nElapsedSec == arg.m_nElapsedSec );
		_ret &= (m_nRemainSec == arg.m_nRemainSec );
		_ret &= (m_eGuildBattleState == arg.m_eGuildBattleState );
		return _ret;
	}
	//----------------------------------------------------------------------------
	public override void WritePacket(ReaL.Packet packet)
	{
		// First hands the whole object to the base Protocol.Write and then appends the fields
		// through the static Write; ReadPacket below reads only the fields.
		ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
		Write(packet, this);
	}
	public override void ReadPacket(ReaL.Packet packet)
	{
		// Copies this into a local because a ref parameter cannot be bound to this; Read only
		// fills fields and never reassigns arg.
		GuildBattleInfo arg = this;
		Read(packet, ref arg);
	}
	// static functions for efficiency
	public static void Write(ReaL.Packet packet, GuildBattleInfo arg)
	{
		// This order defines the wire layout: three ints, the name, three ints, the result, two
		// ints and then the state. Read must mirror it exactly.
		ReaL.Protocol.Write(packet, arg.m_nTotPoint);
		ReaL.Protocol.Write(packet, arg.m_nTotalGP);
		ReaL.Protocol.Write(packet, arg.m_nAddGP);
		ReaL.Protocol.Write(packet, arg.m_szTargetGuildName);
		ReaL.Protocol.Write(packet, arg.m_nTargetEmblem);
		ReaL.Protocol.Write(packet, arg.m_nTargetTotPoint);
		ReaL.Protocol.Write(packet, arg.m_nTargetTotalGP);
		// Casts the enum to char so that it is written through the char overload.
		ReaL.Protocol.Write(packet, (char)arg.m_eBattleResult);
		ReaL.Protocol.Write(packet, arg.m_nElapsedSec);
		ReaL.Protocol.Write(packet, arg.m_nRemainSec);
		ReaL.Protocol.Write(packet, (char)arg.m_eGuildBattleState);
	}
	public static void Read(ReaL.Packet packet, ref GuildBattleInfo arg)
	{
		// Reads fields in the same sequence as Write; any change to one without the other shifts
		// every later field.
		ReaL.Protocol.Read(packet, ref arg.m_nTotPoint);
		ReaL.Protocol.Read(packet, ref arg.m_nTotalGP);
		ReaL.Protocol.Read(packet, ref arg.m_nAddGP);
		ReaL.Protocol.Read(packet, ref arg.m_szTargetGuildName);
		ReaL.Protocol.Read(packet, ref arg.m_nTargetEmblem);
		ReaL.Protocol.Read(packet, ref arg.m_nTargetTotPoint);
		ReaL.Protocol.Read(packet, ref arg.m_nTargetTotalGP);
		// The char is read into a temporary because an enum field cannot be passed by ref where a
		// char is expected. The cast back does not check that the value is a defined member.
		char   enum_value_m_eBattleResult = '\0'; 
		ReaL.Protocol.Read(packet, ref enum_value_m_eBattleResult); 
		arg.m_eBattleResult = (WD_Define.GUILD_BATTLE_RESULT_STATE)enum_value_m_eBattleResult; 
		ReaL.Protocol.Read(packet, ref arg.m_nElapsedSec);
		ReaL.Protocol.Read(packet, ref arg.m_nRemainSec);
		char   enum_value_m_eGuildBattleState = '\0'; 
		ReaL.Protocol.Read(packet, ref enum_value_m_eGuildBattleState); 
		arg.m_eGuildBattleState = (WD_Define.GUILD_BATTLE_STATE)enum_value_m_eGuildBattleState; 
	}
	public class Factory : ReaL.ProtocolFactory
	{
		public static long count = 0;
		public Factory()
		{
		}
		/// <summary>
		/// Stays null until Init stores the factory returned by the broker; Instance,
		/// CreateInstance and factoryObject all depend on it.
		/// </summary>
		public static Factory selfInstance = null;
		public static new void Init()
		{
				// Registers under "WD_GuildStruct" with number 9; the sibling factories in this
				// namespace use 10 and 11. The cast requires the broker to return a Factory.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildStruct", 9, new Factory());
		}
		public static new Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_GuildStruct.GuildBattleInfo";
		}
		public override ReaL.Protocol Create()
		{
			// Builds a bare object with no console output and no call to Init.
			return new GuildBattleInfo();
		}
}
}
/// <summary>
/// Per-stage record: stage index, a float rate, a text field and a byte flag, written in that
/// order.
/// </summary>
[System.Serializable] public class GuildBattleStageInfo : ReaL.Protocol 
{
	public      short  m_nStageIndex;
	public      float  m_fDestroyRate;
	public string    m_szRankString = string.Empty;
	/// <summary>
	/// Stored as a byte, not a bool, so Compare treats any two different non-zero values as
	/// unequal.
	/// </summary>
	public      byte  m_bIsBattle;
	public GuildBattleStageInfo()
	{
	}
	public new static
			GuildBattleStageInfo
			CreateInstance()
	{
		// Same precondition as the other CreateInstance methods: Factory.Init must have registered
		// the factory first.
		return (GuildBattleStageInfo)(WD_GuildStruct.GuildBattleStageInfo.Factory.Instance()).getProtocol();
	}
	//----------------------------------------------------------------
	public override ReaL.Protocol Create()
	{
		global::System.Console.Write("ProtocolCreate");
		return new GuildBattleStageInfo();  // NO CACHE
	}
	public override string repository_id()
	{
		return "WD_GuildStruct.GuildBattleStageInfo";
	}
	public override void Init()
	{
	Init(this);
	}
	public static void Init(GuildBattleStageInfo self)
	{
		// Resets to 0, 0.0f, empty and 0.
		self.m_nStageIndex = 0;
		self.m_fDestroyRate = 0.0f;
		self.m_szRankString = string.Empty;
		self.m_bIsBattle = 0;
	}
	public override ReaL.ProtocolFactory factoryObject()
	{
		return GuildBattleStageInfo.Factory.Instance();
	}
	//----------------------------------------------------------------
	public void CopyFrom(GuildBattleStageInfo arg)
	{
		m_nStageIndex = arg.m_nStageIndex;
		m_fDestroyRate = arg.m_fDestroyRate;
		m_szRankString = arg.m_szRankString;
		m_bIsBattle = arg.m_bIsBattle;
	}
	public bool Compare(GuildBattleStageInfo arg)
	{
		bool _ret = true;
		_ret &= (m_nStageIndex == arg.m_nStageIndex );
		// Exact float equality: 0.1f and a computed value that differs only in the last bit
		// compare unequal. A NaN rate makes Compare false even against itself.
		_ret &= (m_fDestroyRate == arg.m_fDestroyRate );
		_ret &= (m_szRankString == arg.m_szRankString );
		_ret &= (m_bIsBattle == arg.m_bIsBattle );
		return _ret;
	}
	//----------------------------------------------------------------------------
	public override void WritePacket(ReaL.Packet packet)
	{
		// Follows the same base-then-fields pattern as GuildBattleInfo.WritePacket.
		ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
		Write(packet, this);
	}
	public override void ReadPacket(ReaL.Packet packet)
	{
		GuildBattleStageInfo arg = this;
		Read(packet, ref arg);
	}
	// static functions for efficiency
	public static void Write(ReaL.Packet packet, GuildBattleStageInfo arg)
	{
		// Wire order is short, float, string, byte; Read below follows the same order.
		ReaL.Protocol.Write(packet, arg.m_nStageIndex);
		ReaL.Protocol.Write(packet, arg.m_fDestroyRate);
		ReaL.Protocol.Write(packet, arg.m_szRankString);
		ReaL.Protocol.Write(packet, arg.m_bIsBattle);
	}
	public static void Read(ReaL.Packet packet, ref GuildBattleStageInfo arg)
	{
		// Must stay in step with Write above.
		ReaL.Protocol.Read(packet, ref arg.m_nStageIndex);
		ReaL.Protocol.Read(packet, ref arg.m_fDestroyRate);
		ReaL.Protocol.Read(packet, ref arg.m_szRankString);
		ReaL.Protocol.Read(packet, ref arg.m_bIsBattle);
	}
	public class Factory : ReaL.ProtocolFactory
	{
		public static long count = 0;
		public Factory()
		{
		}
		public static Factory selfInstance = null;
		public static new void Init()
		{
				// Registration number 10 for this type.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildStruct", 10, new Factory());
		}
		public static new Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_GuildStruct.GuildBattleStageInfo";
		}
		public override ReaL.Protocol Create()
		{
			return new GuildBattleStageInfo();
		}
}
}
/// <summary>
/// Two-int record, a key and a remaining HP value, serialized key first.
/// </summary>
[System.Serializable] public class GuildStageBDData : ReaL.Protocol 
{
	public      int  m_nUniqueKey;
	public      int  m_nRemainHP;
	public GuildStageBDData()
	{
	}
	public new static
			GuildStageBDData
			CreateInstance()
	{
		// Returns null-dereference errors until Factory.Init has run.
		return (GuildStageBDData)(WD_GuildStruct.GuildStageBDData.Factory.Instance()).getProtocol();
	}
	//----------------------------------------------------------------
	public override ReaL.Protocol Create()
	{
		global::System.Console.Write("ProtocolCreate");
		return new GuildStageBDData();  // NO CACHE
	}
	public override string repository_id()
	{
		return "WD_GuildStruct.GuildStageBDData";
	}
	public override void Init()
	{
	Init(this);
	}
	public static void Init(GuildStageBDData self)
	{
		// Both fields reset to 0.
		self.m_nUniqueKey = 0;
		self.m_nRemainHP = 0;
	}
	public override ReaL.ProtocolFactory factoryObject()
	{
		return GuildStageBDData.Factory.Instance();
	}
	//----------------------------------------------------------------
	public void CopyFrom(GuildStageBDData arg)
	{
		m_nUniqueKey = arg.m_nUniqueKey;
		m_nRemainHP = arg.m_nRemainHP;
	}
	public bool Compare(GuildStageBDData arg)
	{
		bool _ret = true;
		// Equal only when both the key and the HP match.
		_ret &= (m_nUniqueKey == arg.m_nUniqueKey );
		_ret &= (m_nRemainHP == arg.m_nRemainHP );
		return _ret;
	}
	//----------------------------------------------------------------------------
	public override void WritePacket(ReaL.Packet packet)
	{
		ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
		Write(packet, this);
	}
	public override void ReadPacket(ReaL.Packet packet)
	{
		GuildStageBDData arg = this;
		Read(packet, ref arg);
	}
	// static functions for efficiency
	public static void Write(ReaL.Packet packet, GuildStageBDData arg)
	{
		// Key is written before HP; Read relies on this order.
		ReaL.Protocol.Write(packet, arg.m_nUniqueKey);
		ReaL.Protocol.Write(packet, arg.m_nRemainHP);
	}
	public static void Read(ReaL.Packet packet, ref GuildStageBDData arg)
	{
		ReaL.Protocol.Read(packet, ref arg.m_nUniqueKey);
		ReaL.Protocol.Read(packet, ref arg.m_nRemainHP);
	}
	public class Factory : ReaL.ProtocolFactory
	{
		public static long count = 0;
		public Factory()
		{
		}
		public static Factory selfInstance = null;
		public static new void Init()
		{
				// Registration number 11 for this type.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildStruct", 11, new Factory());
		}
		public static new Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_GuildStruct.GuildStageBDData";
		}
		public override ReaL.Protocol Create()
		{
			return new GuildStageBDData();
		}
}
}
/// <summary>
/// Ordered list of GuildMsg_Normal values serialized as a count prefix plus elements. The other
/// list classes below follow exactly this pattern.
/// </summary>
[System.Serializable] public class GuildNormalMsgList
{
	public System.Collections.Generic.List<GuildMsg_Normal> elementVector = new System.Collections.Generic.List<GuildMsg_Normal>();
	public GuildNormalMsgList()
	{
		// The list is already empty from its initializer, so this call only keeps construction and
		// reset on the same path.
		Init();
	}
	public 
		void
		Init()
	{
		elementVector.Clear();
	}
	public 
		void
		CopyFrom(GuildNormalMsgList arg)
	{
		// Clears first, then deep-copies each source element into a new object, so the two lists
		// share no elements. If arg is this same list, the clear empties the source and the result
		// is empty.
		Init();
		foreach(GuildMsg_Normal proto in arg.elementVector)
		{
			GuildMsg_Normal t = new GuildMsg_Normal();
			t.CopyFrom(proto);
			elementVector.Add(t);
		}
}
	public 
		bool
		Compare(GuildNormalMsgList arg)
	{
		// Different lengths fail fast. Otherwise elements are compared pairwise by index, so the
		// same items in a different order compare unequal.
		if (elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}
		bool _ret = true;
		int i = 0;
	
		for (i = 0; i < elementVector.Count; i++)
		{
			GuildMsg_Normal t1 = elementVector[i];
			GuildMsg_Normal t2 = arg.elementVector[i];
			_ret &= t1.Compare(t2);
		}
		return _ret;
	}
	public
	static 
		void
		Write(ReaL.Packet packet, GuildNormalMsgList arg)
{
		// Writes the element count as an int before the elements; Read uses it to know how many to
		// parse.
		ReaL.Protocol.Write(packet, arg.elementVector.Count);
		int i = 0;
		for (i = 0; i < arg.elementVector.Count; i++)
		{
			GuildMsg_Normal t = arg.elementVector[i];
			// Uses the element's static Write, not WritePacket, so each element is written by that
			// static method alone.
			GuildMsg_Normal.Write(packet, t);
		}
}
	public
	static 
		void
		Read(ReaL.Packet packet,ref GuildNormalMsgList arg)
{
		int i = 0;
		int count = 0;
		// Clears the existing content, so a read replaces the list rather than appending to it.
		arg.elementVector.Clear();
		ReaL.Protocol.Read(packet, ref count);
		// A count of 2 yields two new elements appended in wire order. A count of zero or a
		// negative count leaves the list empty.
		for (i = 0; i < count; i++)
		{
			GuildMsg_Normal t = new GuildMsg_Normal();
			GuildMsg_Normal.Read(packet, ref t);
			arg.elementVector.Add(t);
		}
	}
}
/// <summary>
/// Same count-prefixed list layout, holding GuildMsg_Unit elements.
/// </summary>
[System.Serializable] public class GuildUnitMsgList
{
	public System.Collections.Generic.List<GuildMsg_Unit> elementVector = new System.Collections.Generic.List<GuildMsg_Unit>();
	public GuildUnitMsgList()
	{
		Init();
	}
	public 
		void
		Init()
	{
		elementVector.Clear();
	}
	public 
		void
		CopyFrom(GuildUnitMsgList arg)
	{
		// Deep copy: every element is rebuilt with new and CopyFrom.
		Init();
		foreach(GuildMsg_Unit proto in arg.elementVector)
		{
			GuildMsg_Unit t = new GuildMsg_Unit();
			t.CopyFrom(proto);
			elementVector.Add(t);
		}
}
	public 
		bool
		Compare(GuildUnitMsgList arg)
	{
		if (elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}
		bool _ret = true;
		int i = 0;
	
		for (i = 0; i < elementVector.Count; i++)
		{
			GuildMsg_Unit t1 = elementVector[i];
			GuildMsg_Unit t2 = arg.elementVector[i];
			_ret &= t1.Compare(t2);
		}
		return _ret;
	}
	public
	static 
		void
		Write(ReaL.Packet packet, GuildUnitMsgList arg)
{
		ReaL.Protocol.Write(packet, arg.elementVector.Count);
		int i = 0;
		for (i = 0; i < arg.elementVector.Count; i++)
		{
			GuildMsg_Unit t = arg.elementVector[i];
			GuildMsg_Unit.Write(packet, t);
		}
}
	public
	static 
		void
		Read(ReaL.Packet packet,ref GuildUnitMsgList arg)
{
		int i = 0;
		int count = 0;
		arg.elementVector.Clear();
		// The count is read first and bounds the loop below.
		ReaL.Protocol.Read(packet, ref count);
		for (i = 0; i < count; i++)
		{
			GuildMsg_Unit t = new GuildMsg_Unit();
			GuildMsg_Unit.Read(packet, ref t);
			arg.elementVector.Add(t);
		}
	}
}
/// <summary>
/// Same count-prefixed list layout, holding GuildMsg elements.
/// </summary>
[System.Serializable] public class GuildMsgList
{
	public System.Collections.Generic.List<GuildMsg> elementVector = new System.Collections.Generic.List<GuildMsg>();
	public GuildMsgList()
	{
		Init();
	}
	public 
		void
		Init()
	{
		elementVector.Clear();
	}
	public 
		void
		CopyFrom(GuildMsgList arg)
	{
		Init();
		foreach(GuildMsg proto in arg.elementVector)
		{
			GuildMsg t = new GuildMsg();
			t.CopyFrom(proto);
			elementVector.Add(t);
		}
}
	public 
		bool
		Compare(GuildMsgList arg)
	{
		if (elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}
		bool _ret = true;
		int i = 0;
	
		for (i = 0; i < elementVector.Count; i++)
		{
			GuildMsg t1 = elementVector[i];
			GuildMsg t2 = arg.elementVector[i];
			_ret &= t1.Compare(t2);
		}
		return _ret;
	}
	public
	static 
		void
		Write(ReaL.Packet packet, GuildMsgList arg)
{
		ReaL.Protocol.Write(packet, arg.elementVector.Count);
		int i = 0;
		for (i = 0; i < arg.elementVector.Count; i++)
		{
			GuildMsg t = arg.elementVector[i];
			GuildMsg.Write(packet, t);
		}
}
	public
	static 
		void
		Read(ReaL.Packet packet,ref GuildMsgList arg)
{
		int i = 0;
		int count = 0;
		arg.elementVector.Clear();
		// Each element is read into a fresh object, so no earlier element is reused.
		ReaL.Protocol.Read(packet, ref count);
		for (i = 0; i < count; i++)
		{
			GuildMsg t = new GuildMsg();
			GuildMsg.Read(packet, ref t);
			arg.elementVector.Add(t);
		}
	}
}
/// <summary>
/// Same count-prefixed list layout, holding GuildRankInfo elements.
/// </summary>
[System.Serializable] public class GuildRankInfoList
{
	public System.Collections.Generic.List<GuildRankInfo> elementVector = new System.Collections.Generic.List<GuildRankInfo>();
	public GuildRankInfoList()
	{
		Init();
	}
	public 
		void
		Init()
	{
		elementVector.Clear();
	}
	public 
		void
		CopyFrom(GuildRankInfoList arg)
	{
		Init();
		foreach(GuildRankInfo proto in arg.elementVector)
		{
			GuildRankInfo t = new GuildRankInfo();
			t.CopyFrom(proto);
			elementVector.Add(t);
		}
}
	public 
		bool
		Compare(GuildRankInfoList arg)
	{
		if (elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}
		bool _ret = true;
		int i = 0;
	
		for (i = 0; i < elementVector.Count; i++)
		{
			GuildRankInfo t1 = elementVector[i];
			GuildRankInfo t2 = arg.elementVector[i];
			// Every pair is compared even after a mismatch, because &= does not short-circuit.
			_ret &= t1.Compare(t2);
		}
		return _ret;
	}
	public
	static 
		void
		Write(ReaL.Packet packet, GuildRankInfoList arg)
{
		ReaL.Protocol.Write(packet, arg.elementVector.Count);
		int i = 0;
		for (i = 0; i < arg.elementVector.Count; i++)
		{
			GuildRankInfo t = arg.elementVector[i];
			GuildRankInfo.Write(packet, t);
		}
}
	public
	static 
		void
		Read(ReaL.Packet packet,ref GuildRankInfoList arg)
{
		int i = 0;
		int count = 0;
		arg.elementVector.Clear();
		ReaL.Protocol.Read(packet, ref count);
		for (i = 0; i < count; i++)
		{
			GuildRankInfo t = new GuildRankInfo();
			GuildRankInfo.Read(packet, ref t);
			arg.elementVector.Add(t);
		}
	}
}
/// <summary>
/// Same count-prefixed list layout; the element type is GuildJoinRequsterInfo, spelled as declared.
/// </summary>
[System.Serializable] public class GuildJoinRequesterList
{
	public System.Collections.Generic.List<GuildJoinRequsterInfo> elementVector = new System.Collections.Generic.List<GuildJoinRequsterInfo>();
	public GuildJoinRequesterList()
	{
		Init();
	}
	public 
		void
		Init()
	{
		elementVector.Clear();
	}
	public 
		void
		CopyFrom(GuildJoinRequesterList arg)
	{
		Init();
		foreach(GuildJoinRequsterInfo proto in arg.elementVector)
		{
			GuildJoinRequsterInfo t = new GuildJoinRequsterInfo();
			t.CopyFrom(proto);
			elementVector.Add(t);
		}
}
	public 
		bool
		Compare(GuildJoinRequesterList arg)
	{
		if (elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}
		bool _ret = true;
		int i = 0;
	
		for (i = 0; i < elementVector.Count; i++)
		{
			GuildJoinRequsterInfo t1 = elementVector[i];
			GuildJoinRequsterInfo t2 = arg.elementVector[i];
			_ret &= t1.Compare(t2);
		}
		return _ret;
	}
	public
	static 
		void
		Write(ReaL.Packet packet, GuildJoinRequesterList arg)
{
		ReaL.Protocol.Write(packet, arg.elementVector.Count);
		int i = 0;
		for (i = 0; i < arg.elementVector.Count; i++)
		{
			GuildJoinRequsterInfo t = arg.elementVector[i];
			GuildJoinRequsterInfo.Write(packet, t);
		}
}
	public
	static 
		void
		Read(ReaL.Packet packet,ref GuildJoinRequesterList arg)
{
		int i = 0;
		int count = 0;
		// Clears the list before reading, so any earlier requesters are discarded.
		arg.elementVector.Clear();
		ReaL.Protocol.Read(packet, ref count);
		for (i = 0; i < count; i++)
		{
			GuildJoinRequsterInfo t = new GuildJoinRequsterInfo();
			GuildJoinRequsterInfo.Read(packet, ref t);
			arg.elementVector.Add(t);
		}
	}
}
/// <summary>
/// Same count-prefixed list layout, holding GuildSupportUnitInfo elements.
/// </summary>
[System.Serializable] public class GuildSupportUnitList
{
	public System.Collections.Generic.List<GuildSupportUnitInfo> elementVector = new System.Collections.Generic.List<GuildSupportUnitInfo>();
	public GuildSupportUnitList()
	{
		Init();
	}
	public 
		void
		Init()
	{
		elementVector.Clear();
	}
	public 
		void
		CopyFrom(GuildSupportUnitList arg)
	{
		Init();
		foreach(GuildSupportUnitInfo proto in arg.elementVector)
		{
			GuildSupportUnitInfo t = new GuildSupportUnitInfo();
			t.CopyFrom(proto);
			elementVector.Add(t);
		}
}
	public 
		bool
		Compare(GuildSupportUnitList arg)
	{
		if (elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}
		bool _ret = true;
		int i = 0;
	
		for (i = 0; i < elementVector.Count; i++)
		{
			GuildSupportUnitInfo t1 = elementVector[i];
			GuildSupportUnitInfo t2 = arg.elementVector[i];
			_ret &= t1.Compare(t2);
		}
		return _ret;
	}
	public
	static 
		void
		Write(ReaL.Packet packet, GuildSupportUnitList arg)
{
		// Count first, then elements; this pairs with the Read below.
		ReaL.Protocol.Write(packet, arg.elementVector.Count);
		int i = 0;
		for (i = 0; i < arg.elementVector.Count; i++)
		{
			GuildSupportUnitInfo t = arg.elementVector[i];
			GuildSupportUnitInfo.Write(packet, t);
		}
}
	public
	static 
		void
		Read(ReaL.Packet packet,ref GuildSupportUnitList arg)
{
		int i = 0;
		int count = 0;
		arg.elementVector.Clear();
		ReaL.Protocol.Read(packet, ref count);
		for (i = 0; i < count; i++)
		{
			GuildSupportUnitInfo t = new GuildSupportUnitInfo();
			GuildSupportUnitInfo.Read(packet, ref t);
			arg.elementVector.Add(t);
		}
	}
}
/// <summary>
/// List of the GuildBattleInfo records defined at the top of this namespace.
/// </summary>
[System.Serializable] public class GuildBattleInfoList
{
	public System.Collections.Generic.List<GuildBattleInfo> elementVector = new System.Collections.Generic.List<GuildBattleInfo>();
	public GuildBattleInfoList()
	{
		Init();
	}
	public 
		void
		Init()
	{
		elementVector.Clear();
	}
	public 
		void
		CopyFrom(GuildBattleInfoList arg)
	{
		Init();
		foreach(GuildBattleInfo proto in arg.elementVector)
		{
			GuildBattleInfo t = new GuildBattleInfo();
			t.CopyFrom(proto);
			elementVector.Add(t);
		}
}
	public 
		bool
		Compare(GuildBattleInfoList arg)
	{
		if (elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}
		bool _ret = true;
		int i = 0;
	
		for (i = 0; i < elementVector.Count; i++)
		{
			GuildBattleInfo t1 = elementVector[i];
			GuildBattleInfo t2 = arg.elementVector[i];
			_ret &= t1.Compare(t2);
		}
		return _ret;
	}
	public
	static 
		void
		Write(ReaL.Packet packet, GuildBattleInfoList arg)
{
		ReaL.Protocol.Write(packet, arg.elementVector.Count);
		int i = 0;
		for (i = 0; i < arg.elementVector.Count; i++)
		{
			GuildBattleInfo t = arg.elementVector[i];
			// The static GuildBattleInfo.Write emits only the eleven fields, without the base
			// Protocol.Write step that WritePacket adds.
			GuildBattleInfo.Write(packet, t);
		}
}
	public
	static 
		void
		Read(ReaL.Packet packet,ref GuildBattleInfoList arg)
{
		int i = 0;
		int count = 0;
		arg.elementVector.Clear();
		ReaL.Protocol.Read(packet, ref count);
		for (i = 0; i < count; i++)
		{
			GuildBattleInfo t = new GuildBattleInfo();
			// Mirrors the static Write: the fields are read in order into a freshly constructed
			// object whose constructor did not call Init.
			GuildBattleInfo.Read(packet, ref t);
			arg.elementVector.Add(t);
		}
	}
}
/// <summary>
/// List of GuildBattleStageInfo records, one per stage, kept in wire order.
/// </summary>
[System.Serializable] public class GuildBattleStageInfoList
{
	public System.Collections.Generic.List<GuildBattleStageInfo> elementVector = new System.Collections.Generic.List<GuildBattleStageInfo>();
	public GuildBattleStageInfoList()
	{
		Init();
	}
	public 
		void
		Init()
	{
		elementVector.Clear();
	}
	public 
		void
		CopyFrom(GuildBattleStageInfoList arg)
	{
		Init();
		foreach(GuildBattleStageInfo proto in arg.elementVector)
		{
			GuildBattleStageInfo t = new GuildBattleStageInfo();
			t.CopyFrom(proto);
			elementVector.Add(t);
		}
}
	public 
		bool
		Compare(GuildBattleStageInfoList arg)
	{
		if (elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}
		bool _ret = true;
		int i = 0;
	
		for (i = 0; i < elementVector.Count; i++)
		{
			GuildBattleStageInfo t1 = elementVector[i];
			GuildBattleStageInfo t2 = arg.elementVector[i];
			// Element equality depends on GuildBattleStageInfo.Compare, including its exact float
			// check.
			_ret &= t1.Compare(t2);
		}
		return _ret;
	}
	public
	static 
		void
		Write(ReaL.Packet packet, GuildBattleStageInfoList arg)
{
		ReaL.Protocol.Write(packet, arg.elementVector.Count);
		int i = 0;
		for (i = 0; i < arg.elementVector.Count; i++)
		{
			GuildBattleStageInfo t = arg.elementVector[i];
			GuildBattleStageInfo.Write(packet, t);
		}
}
	public
	static 
		void
		Read(ReaL.Packet packet,ref GuildBattleStageInfoList arg)
{
		int i = 0;
		int count = 0;
		arg.elementVector.Clear();
		ReaL.Protocol.Read(packet, ref count);
		for (i = 0; i < count; i++)
		{
			GuildBattleStageInfo t = new GuildBattleStageInfo();
			GuildBattleStageInfo.Read(packet, ref t);
			arg.elementVector.Add(t);
		}
	}
}
/// <summary>
/// List of GuildStageBDData key and HP pairs.
/// </summary>
[System.Serializable] public class GuildStageBDDataList
{
	public System.Collections.Generic.List<GuildStageBDData> elementVector = new System.Collections.Generic.List<GuildStageBDData>();
	public GuildStageBDDataList()
	{
		Init();
	}
	public 
		void
		Init()
	{
		elementVector.Clear();
	}
	public 
		void
		CopyFrom(GuildStageBDDataList arg)
	{
		Init();
		foreach(GuildStageBDData proto in arg.elementVector)
		{
			GuildStageBDData t = new GuildStageBDData();
			t.CopyFrom(proto);
			elementVector.Add(t);
		}
}
	public 
		bool
		Compare(GuildStageBDDataList arg)
	{
		if (elementVector.Count != arg.elementVector.Count)
		{
			return false;
		}
		bool _ret = true;
		int i = 0;
	
		for (i = 0; i < elementVector.Count; i++)
		{
			GuildStageBDData t1 = elementVector[i];
			GuildStageBDData t2 = arg.elementVector[i];
			_ret &= t1.Compare(t2);
		}
		return _ret;
	}
	public
	static 
		void
		Write(ReaL.Packet packet, GuildStageBDDataList arg)
{
		// Each element takes two ints after the count, so a list of n elements adds n*2 ints after
		// the count.
		ReaL.Protocol.Write(packet, arg.elementVector.Count);
		int i = 0;
		for (i = 0; i < arg.elementVector.Count; i++)
		{
			GuildStageBDData t = arg.elementVector[i];
			GuildStageBDData.Write(packet, t);
		}
}
	public
	static 
		void
		Read(ReaL.Packet packet,ref GuildStageBDDataList arg)
{
		int i = 0;
		int count = 0;
		arg.elementVector.Clear();
		// A count larger than the data remaining in the packet would make the element reads run
		// past the data; how that fails depends on ReaL.Protocol.Read.
		ReaL.Protocol.Read(packet, ref count);
		for (i = 0; i < count; i++)
		{
			GuildStageBDData t = new GuildStageBDData();
			GuildStageBDData.Read(packet, ref t);
			arg.elementVector.Add(t);
		}
	}
}
}
