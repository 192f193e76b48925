using ReaL;

namespace WD_Struct
{
[System.Serializable]
public class UnitMoveData : ReaL.Protocol
{
	public int m_nUniqueKey;
	public NetFloatPos m_Pos = new NetFloatPos();						// 현재 유닛 위치
	/// <summary>
	/// Takes an instance from the registered factory's getProtocol rather than calling new. It
	/// needs Factory.Init to have run first.
	/// </summary>
	public static UnitMoveData CreateInstance()
	{
		// The cast assumes the factory registered for this type hands back a UnitMoveData.
		return (UnitMoveData)UnitMoveData.Factory.Instance().getProtocol();
	}
	public override ReaL.Protocol Create() {
		System.Console.Write("ProtocolCreate");
		return new UnitMoveData();
	}
	
	public override string repository_id()
	{
	    // Must stay identical to Factory.repository_id below, because both name the same type.
	    return "WD_Struct.UnitMoveData";
	}
	
	public override void Init()
	{
		Init(this);
	}
	
	/// <summary>
	/// m_Pos is reset in place rather than replaced, so the instance created by the field
	/// initializer is reused.
	/// </summary>
	public static void Init(UnitMoveData self)
	{
		self.m_nUniqueKey = 0;
		self.m_Pos.Init();
	}
	
		/// <summary>
		/// Returns the shared factory singleton, so it is null until Factory.Init has run.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
	{
	    return UnitMoveData.Factory.Instance();
	}
	
	public class Factory : ReaL.ProtocolFactory
	{
	    /// <summary>
	    /// The count field is never touched in the code shown here.
	    /// </summary>
	    public static long count = 0;
	    public static Factory selfInstance = null;
	    
		    public static void Init()
	    {
	        // Registers this factory under namespace "WD_Struct" with id 34 and keeps the returned
	        // instance. Until this runs, Instance() returns null, and CreateInstance and
	        // factoryObject fail with a NullReferenceException.
	        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 34, new Factory() );
	    }
	
	    public static Factory Instance()
	    {
	        return selfInstance;
	    }
	    
	    
	    public override string repository_id()
	    {
	        return "WD_Struct.UnitMoveData";
	    }
	    
	    /// <summary>
	    /// The factory creates a bare instance. Field initializers create the nested objects, so
	    /// they are not null.
	    /// </summary>
	    public override ReaL.Protocol Create() 
	    {
			return new UnitMoveData();
	    }
	}
	
	/// <summary>
	/// Copies the position into the existing m_Pos instead of sharing arg's object, so later
	/// changes to arg.m_Pos do not show up here.
	/// </summary>
	public void CopyFrom(UnitMoveData arg) {
		this.m_nUniqueKey = arg.m_nUniqueKey;		// 유닛 UID
		this.m_Pos.CopyFrom(arg.m_Pos);						// 현재 유닛 위치
	}
	
	/// <summary>
	/// The result is true only when every field matches. Evaluation stops at the first mismatch
	/// because of the &amp;&amp; operator.
	/// </summary>
	public bool Compare(UnitMoveData arg) {
		bool result = true;
		result = result && m_nUniqueKey == arg.m_nUniqueKey;	// 유닛 UID
		result = result && m_Pos.Compare(arg.m_Pos);									// 현재 유닛 위치
		return result;
	}

	/// <summary>
	/// Calls the base Protocol writer with this object first, then the field body. The order must
	/// match what the receiving side expects.
	/// </summary>
	public override void WritePacket(ReaL.Packet packet)
	{	
		ReaL.Protocol.Write(packet, this);
		Write(packet, this);
	}
	
	/// <summary>
	/// The ref parameter of Read cannot take this directly, so a local alias is passed. Fields are
	/// filled in place on this object.
	/// </summary>
	public override void ReadPacket(ReaL.Packet packet)
	{
		// arg refers to this same object, so every field Read sets lands on this instance.
		UnitMoveData arg = this;
		Read(packet, ref arg);
	}
	
	/// <summary>
	/// Wire layout is the int key, then the position. The width of each value comes from the
	/// declared C# type, so changing a field type changes the packet size.
	/// </summary>
	public static void Write(ReaL.Packet packet, UnitMoveData arg)
	{
		ReaL.Protocol.Write(packet, arg.m_nUniqueKey);	// 유닛 UID
		NetFloatPos.Write(packet, arg.m_Pos);									// 현재 유닛 위치
	}
	
	public static void Read(ReaL.Packet packet, ref UnitMoveData arg)
	{
		ReaL.Protocol.Read(packet, ref arg.m_nUniqueKey);	// 유닛 UID
		NetFloatPos.Read(packet, ref arg.m_Pos);									// 현재 유닛 위치
	}
};
[System.Serializable]
public class BattleResultBuildingInfo : ReaL.Protocol
{
	public long m_nBuildingDBKey;
	/// <summary>
	/// A short, so the value cannot go above 32767. The wire carries it as a 16-bit value.
	/// </summary>
	public short m_nBuildingHPRate;					// 건물 체력 퍼센트
	public static BattleResultBuildingInfo CreateInstance()
	{
		return (BattleResultBuildingInfo)BattleResultBuildingInfo.Factory.Instance().getProtocol();
	}
	public override ReaL.Protocol Create() {
		System.Console.Write("ProtocolCreate");
		return new BattleResultBuildingInfo();
	}
	
	public override string repository_id()
	{
	    return "WD_Struct.BattleResultBuildingInfo";
	}
	
	public override void Init()
	{
		Init(this);
	}
	
	public static void Init(BattleResultBuildingInfo self)
	{
		self.m_nBuildingDBKey = 0;
		self.m_nBuildingHPRate = 0;
	}
	
		public override ReaL.ProtocolFactory factoryObject()
	{
	    return BattleResultBuildingInfo.Factory.Instance();
	}
	
	public class Factory : ReaL.ProtocolFactory
	{
	    public static long count = 0;
	    public static Factory selfInstance = null;
	    
		    public static void Init()
	    {
	        // The id 35 must not collide with the ids of the other factories in "WD_Struct".
	        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 35, new Factory() );
	    }
	
	    public static Factory Instance()
	    {
	        return selfInstance;
	    }
	    
	    
	    public override string repository_id()
	    {
	        return "WD_Struct.BattleResultBuildingInfo";
	    }
	    
	    public override ReaL.Protocol Create() 
	    {
			return new BattleResultBuildingInfo();
	    }
	}
	
	public void CopyFrom(BattleResultBuildingInfo arg) {
		this.m_nBuildingDBKey = arg.m_nBuildingDBKey;		// 건물 DBKey
		this.m_nBuildingHPRate = arg.m_nBuildingHPRate;					// 건물 체력 퍼센트
	}
	
	public bool Compare(BattleResultBuildingInfo arg) {
		bool result = true;
		result = result && m_nBuildingDBKey == arg.m_nBuildingDBKey;	// 건물 DBKey
		result = result && m_nBuildingHPRate == arg.m_nBuildingHPRate;									// 건물 체력 퍼센트
		return result;
	}

	public override void WritePacket(ReaL.Packet packet)
	{	
		ReaL.Protocol.Write(packet, this);
		Write(packet, this);
	}
	
	public override void ReadPacket(ReaL.Packet packet)
	{
		BattleResultBuildingInfo arg = this;
		Read(packet, ref arg);
	}
	
	public static void Write(ReaL.Packet packet, BattleResultBuildingInfo arg)
	{
		ReaL.Protocol.Write(packet, arg.m_nBuildingDBKey);	// 건물 DBKey
		// Written as a short, the DB key's 64 bits followed by 16 bits make a 10-byte body before
		// any framing from ReaL.
		ReaL.Protocol.Write(packet, arg.m_nBuildingHPRate);					// 건물 체력 퍼센트
	}
	
	public static void Read(ReaL.Packet packet, ref BattleResultBuildingInfo arg)
	{
		ReaL.Protocol.Read(packet, ref arg.m_nBuildingDBKey);	// 건물 DBKey
		ReaL.Protocol.Read(packet, ref arg.m_nBuildingHPRate);					// 건물 체력 퍼센트
	}
};
[System.Serializable]
public class BattleResultUnitInfo : ReaL.Protocol
{
	public int m_nUnitIndex;
	/// <summary>
	/// A short count, so values above 32767 cannot be represented.
	/// </summary>
	public short m_nUnitCount;						// 유닛 수
	public static BattleResultUnitInfo CreateInstance()
	{
		return (BattleResultUnitInfo)BattleResultUnitInfo.Factory.Instance().getProtocol();
	}
	public override ReaL.Protocol Create() {
		System.Console.Write("ProtocolCreate");
		return new BattleResultUnitInfo();
	}
	
	public override string repository_id()
	{
	    return "WD_Struct.BattleResultUnitInfo";
	}
	
	public override void Init()
	{
		Init(this);
	}
	
	public static void Init(BattleResultUnitInfo self)
	{
		self.m_nUnitIndex = 0;
		self.m_nUnitCount = 0;
	}
	
		public override ReaL.ProtocolFactory factoryObject()
	{
	    return BattleResultUnitInfo.Factory.Instance();
	}
	
	public class Factory : ReaL.ProtocolFactory
	{
	    public static long count = 0;
	    public static Factory selfInstance = null;
	    
		    public static void Init()
	    {
	        // The id 36 is reserved for this type under "WD_Struct".
	        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 36, new Factory() );
	    }
	
	    public static Factory Instance()
	    {
	        return selfInstance;
	    }
	    
	    
	    public override string repository_id()
	    {
	        return "WD_Struct.BattleResultUnitInfo";
	    }
	    
	    public override ReaL.Protocol Create() 
	    {
			return new BattleResultUnitInfo();
	    }
	}
	
	public void CopyFrom(BattleResultUnitInfo arg) {
		this.m_nUnitIndex = arg.m_nUnitIndex;			// 유닛 인덱스
		this.m_nUnitCount = arg.m_nUnitCount;						// 유닛 수
	}
	
	public bool Compare(BattleResultUnitInfo arg) {
		bool result = true;
		result = result && m_nUnitIndex == arg.m_nUnitIndex;	// 유닛 인덱스
		result = result && m_nUnitCount == arg.m_nUnitCount;									// 유닛 수
		return result;
	}

	public override void WritePacket(ReaL.Packet packet)
	{	
		ReaL.Protocol.Write(packet, this);
		Write(packet, this);
	}
	
	public override void ReadPacket(ReaL.Packet packet)
	{
		BattleResultUnitInfo arg = this;
		Read(packet, ref arg);
	}
	
	public static void Write(ReaL.Packet packet, BattleResultUnitInfo arg)
	{
		ReaL.Protocol.Write(packet, arg.m_nUnitIndex);		// 유닛 인덱스
		ReaL.Protocol.Write(packet, arg.m_nUnitCount);						// 유닛 수
	}
	
	public static void Read(ReaL.Packet packet, ref BattleResultUnitInfo arg)
	{
		ReaL.Protocol.Read(packet, ref arg.m_nUnitIndex);		// 유닛 인덱스
		ReaL.Protocol.Read(packet, ref arg.m_nUnitCount);						// 유닛 수
	}
};
/// <summary>
/// This type holds one battle history entry. The two nested lists are owned by this object and are
/// reset, copied and compared in place.
/// </summary>
[System.Serializable]
public class BattleHistoryInfo : ReaL.Protocol
{
	public long m_nBattleNumber;					// 전투번호
	public int m_nAttackerIdentity;					// 공격자 아이덴티티
	public int m_nDefenderIdentity;					// 방어자 아이덴티티
	public byte m_nAttackerDBNo;					// 공격자 DB 번호
	public byte m_nDefenderDBNo;					// 방어자 DB 번호
	/// <summary>
	/// Strings start as string.Empty rather than null, and Init resets them to string.Empty as
	/// well.
	/// </summary>
	public string m_szAttackerNick = string.Empty;					// 공격자 닉네임
	public string m_szDefenderNick = string.Empty;					// 방어자 닉네임
	public short m_nMatchLevel;						// 전투 레벨
	/// <summary>
	/// Flags such as this one are stored as bytes rather than bool. Compare checks the exact byte
	/// value, so 1 and 2 count as different.
	/// </summary>
	public byte m_bIsRevenge;						// 복수전 여부
	public string m_szURL = string.Empty;							// 리플레이 URL
	public UnitInfoList m_HeroList = new UnitInfoList();							// 영웅 리스트
	public UnitInfoList m_SoldierList = new UnitInfoList();						// 유닛 리스트
	public int m_nElapsedSec;						// 전투 소비시간
	public int m_nAcquireGold;						// 획득한 골드
	public int m_nAcquireManaStone;					// 획득한 마나스톤
	public int m_nAcquireSoul;						// 획득한 소울
	public short m_nAcquireBattlePoint;				// 획득한 배틀포인트
	public int m_nRewardGold;						// 보상 골드
	public int m_nRewardManaStone;					// 보상 마나스톤
	public int m_nRewardHeroIndex;					// 보상 영웅
	public int m_nRewardItemIndex;					// 보상 아이템
	/// <summary>
	/// A byte, so this value is limited to 0 through 255.
	/// </summary>
	public byte m_byDestroyRate;					// 파괴율
	public byte m_byBattleResult;					// 전투 결과
	public string m_szGuildNick = string.Empty;					// 공격자 길드명
	public short m_nGuildLevel;						// 길드 레벨
	public int m_nGuildEmblem;						// 길드 엠블럼
	public byte m_bIsReplay;						// Replay파일 유무
	public byte m_bIsBot;							// 상대가 Bot인가?
	public static BattleHistoryInfo CreateInstance()
	{
		return (BattleHistoryInfo)BattleHistoryInfo.Factory.Instance().getProtocol();
	}
	public override ReaL.Protocol Create() {
		System.Console.Write("ProtocolCreate");
		return new BattleHistoryInfo();
	}
	
	public override string repository_id()
	{
	    return "WD_Struct.BattleHistoryInfo";
	}
	
	public override void Init()
	{
		Init(this);
	}
	
	/// <summary>
	/// Scalars and strings are reset first, and then the lists are cleared in place through their
	/// own Init. The list objects themselves are never replaced.
	/// </summary>
	public static void Init(BattleHistoryInfo self)
	{
		self.m_nBattleNumber = 0;
		self.m_nAttackerIdentity = 0;
		self.m_nDefenderIdentity = 0;
		self.m_nAttackerDBNo = 0;
		self.m_nDefenderDBNo = 0;
		self.m_szAttackerNick = string.Empty;
		self.m_szDefenderNick = string.Empty;
		self.m_nMatchLevel = 0;
		self.m_bIsRevenge = 0;
		self.m_szURL = string.Empty;
		self.m_nElapsedSec = 0;
		self.m_nAcquireGold = 0;
		self.m_nAcquireManaStone = 0;
		self.m_nAcquireSoul = 0;
		self.m_nAcquireBattlePoint = 0;
		self.m_nRewardGold = 0;
		self.m_nRewardManaStone = 0;
		self.m_nRewardHeroIndex = 0;
		self.m_nRewardItemIndex = 0;
		self.m_byDestroyRate = 0;
		self.m_byBattleResult = 0;
		self.m_szGuildNick = string.Empty;
		self.m_nGuildLevel = 0;
		self.m_nGuildEmblem = 0;
		self.m_bIsReplay = 0;
		self.m_bIsBot = 0;
		self.m_HeroList.Init();
		self.m_SoldierList.Init();
	}
	
		public override ReaL.ProtocolFactory factoryObject()
	{
	    return BattleHistoryInfo.Factory.Instance();
	}
	
	public class Factory : ReaL.ProtocolFactory
	{
	    public static long count = 0;
	    public static Factory selfInstance = null;
	    
		    public static void Init()
	    {
	        // The id 37 under "WD_Struct" must stay unique among the registered factories in this
	        // namespace and equal on client and server. The types here use 34 to 40 in order.
	        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 37, new Factory() );
	    }
	
	    public static Factory Instance()
	    {
	        return selfInstance;
	    }
	    
	    
	    public override string repository_id()
	    {
	        return "WD_Struct.BattleHistoryInfo";
	    }
	    
	    public override ReaL.Protocol Create() 
	    {
			return new BattleHistoryInfo();
	    }
	}
	
	/// <summary>
	/// Strings are copied by reference, which is harmless because strings are immutable. The lists
	/// are copied element-wise through CopyFrom, so the two objects never share a list.
	/// </summary>
	public void CopyFrom(BattleHistoryInfo arg) {
		this.m_nBattleNumber = arg.m_nBattleNumber;					// 전투번호
		this.m_nAttackerIdentity = arg.m_nAttackerIdentity;					// 공격자 아이덴티티
		this.m_nDefenderIdentity = arg.m_nDefenderIdentity;					// 방어자 아이덴티티
		this.m_nAttackerDBNo = arg.m_nAttackerDBNo;					// 공격자 DB 번호
		this.m_nDefenderDBNo = arg.m_nDefenderDBNo;					// 방어자 DB 번호
		this.m_szAttackerNick = arg.m_szAttackerNick;					// 공격자 닉네임
		this.m_szDefenderNick = arg.m_szDefenderNick;					// 방어자 닉네임
		this.m_nMatchLevel = arg.m_nMatchLevel;						// 전투 레벨
		this.m_bIsRevenge = arg.m_bIsRevenge;						// 복수전 여부
		this.m_szURL = arg.m_szURL;							// 리플레이 URL
		this.m_HeroList.CopyFrom(arg.m_HeroList);							// 영웅 리스트
		this.m_SoldierList.CopyFrom(arg.m_SoldierList);						// 유닛 리스트
		this.m_nElapsedSec = arg.m_nElapsedSec;						// 전투 소비시간
		this.m_nAcquireGold = arg.m_nAcquireGold;						// 획득한 골드
		this.m_nAcquireManaStone = arg.m_nAcquireManaStone;					// 획득한 마나스톤
		this.m_nAcquireSoul = arg.m_nAcquireSoul;						// 획득한 소울
		this.m_nAcquireBattlePoint = arg.m_nAcquireBattlePoint;				// 획득한 배틀포인트
		this.m_nRewardGold = arg.m_nRewardGold;						// 보상 골드
		this.m_nRewardManaStone = arg.m_nRewardManaStone;					// 보상 마나스톤
		this.m_nRewardHeroIndex = arg.m_nRewardHeroIndex;					// 보상 영웅
		this.m_nRewardItemIndex = arg.m_nRewardItemIndex;					// 보상 아이템
		this.m_byDestroyRate = arg.m_byDestroyRate;					// 파괴율
		this.m_byBattleResult = arg.m_byBattleResult;					// 전투 결과
		this.m_szGuildNick = arg.m_szGuildNick;					// 공격자 길드명
		this.m_nGuildLevel = arg.m_nGuildLevel;						// 길드 레벨
		this.m_nGuildEmblem = arg.m_nGuildEmblem;						// 길드 엠블럼
		this.m_bIsReplay = arg.m_bIsReplay;						// Replay파일 유무
		this.m_bIsBot = arg.m_bIsBot;							// 상대가 Bot인가?
	}
	
	public bool Compare(BattleHistoryInfo arg) {
		bool result = true;
		result = result && m_nBattleNumber == arg.m_nBattleNumber;	// 전투번호
		result = result && m_nAttackerIdentity == arg.m_nAttackerIdentity;	// 공격자 아이덴티티
		result = result && m_nDefenderIdentity == arg.m_nDefenderIdentity;	// 방어자 아이덴티티
		result = result && m_nAttackerDBNo == arg.m_nAttackerDBNo;	// 공격자 DB 번호
		result = result && m_nDefenderDBNo == arg.m_nDefenderDBNo;	// 방어자 DB 번호
		// The == operator on strings compares their contents, not their references.
		result = result && m_szAttackerNick == arg.m_szAttackerNick;	// 공격자 닉네임
		result = result && m_szDefenderNick == arg.m_szDefenderNick;	// 방어자 닉네임
		result = result && m_nMatchLevel == arg.m_nMatchLevel;	// 전투 레벨
		result = result && m_bIsRevenge == arg.m_bIsRevenge;	// 복수전 여부
		result = result && m_szURL == arg.m_szURL;	// 리플레이 URL
		// Lists are compared through UnitInfoList.Compare. The lists are checked in their
		// declaration position here, even though on the wire they come last.
		result = result && m_HeroList.Compare( arg.m_HeroList );							// 영웅 리스트
		result = result && m_SoldierList.Compare( arg.m_SoldierList );						// 유닛 리스트
		result = result && m_nElapsedSec == arg.m_nElapsedSec;	// 전투 소비시간
		result = result && m_nAcquireGold == arg.m_nAcquireGold;	// 획득한 골드
		result = result && m_nAcquireManaStone == arg.m_nAcquireManaStone;	// 획득한 마나스톤
		result = result && m_nAcquireSoul == arg.m_nAcquireSoul;	// 획득한 소울
		result = result && m_nAcquireBattlePoint == arg.m_nAcquireBattlePoint;	// 획득한 배틀포인트
		result = result && m_nRewardGold == arg.m_nRewardGold;	// 보상 골드
		result = result && m_nRewardManaStone == arg.m_nRewardManaStone;	// 보상 마나스톤
		result = result && m_nRewardHeroIndex == arg.m_nRewardHeroIndex;	// 보상 영웅
		result = result && m_nRewardItemIndex == arg.m_nRewardItemIndex;	// 보상 아이템
		result = result && m_byDestroyRate == arg.m_byDestroyRate;	// 파괴율
		result = result && m_byBattleResult == arg.m_byBattleResult;	// 전투 결과
		result = result && m_szGuildNick == arg.m_szGuildNick;	// 공격자 길드명
		result = result && m_nGuildLevel == arg.m_nGuildLevel;	// 길드 레벨
		result = result && m_nGuildEmblem == arg.m_nGuildEmblem;	// 길드 엠블럼
		result = result && m_bIsReplay == arg.m_bIsReplay;	// Replay파일 유무
		result = result && m_bIsBot == arg.m_bIsBot;									// 상대가 Bot인가?
		return result;
	}

	public override void WritePacket(ReaL.Packet packet)
	{	
		ReaL.Protocol.Write(packet, this);
		Write(packet, this);
	}
	
	public override void ReadPacket(ReaL.Packet packet)
	{
		BattleHistoryInfo arg = this;
		Read(packet, ref arg);
	}
	
	/// <summary>
	/// Fields are written in this exact order, which is not the declaration order: both unit lists
	/// go last, after m_bIsBot. Read below must consume them in the same order, and the peer must
	/// too. Moving a list up to match the field list would shift every later field on the wire.
	/// </summary>
	public static void Write(ReaL.Packet packet, BattleHistoryInfo arg)
	{
		ReaL.Protocol.Write(packet, arg.m_nBattleNumber);	// 전투번호
		ReaL.Protocol.Write(packet, arg.m_nAttackerIdentity);				// 공격자 아이덴티티
		ReaL.Protocol.Write(packet, arg.m_nDefenderIdentity);				// 방어자 아이덴티티
		ReaL.Protocol.Write(packet, arg.m_nAttackerDBNo);		// 공격자 DB 번호
		ReaL.Protocol.Write(packet, arg.m_nDefenderDBNo);		// 방어자 DB 번호
		ReaL.Protocol.Write(packet, arg.m_szAttackerNick);		// 공격자 닉네임
		ReaL.Protocol.Write(packet, arg.m_szDefenderNick);		// 방어자 닉네임
		ReaL.Protocol.Write(packet, arg.m_nMatchLevel);	// 전투 레벨
		ReaL.Protocol.Write(packet, arg.m_bIsRevenge);		// 복수전 여부
		ReaL.Protocol.Write(packet, arg.m_szURL);				// 리플레이 URL
		ReaL.Protocol.Write(packet, arg.m_nElapsedSec);			// 전투 소비시간
		ReaL.Protocol.Write(packet, arg.m_nAcquireGold);		// 획득한 골드
		ReaL.Protocol.Write(packet, arg.m_nAcquireManaStone);				// 획득한 마나스톤
		ReaL.Protocol.Write(packet, arg.m_nAcquireSoul);		// 획득한 소울
		ReaL.Protocol.Write(packet, arg.m_nAcquireBattlePoint);				// 획득한 배틀포인트
		ReaL.Protocol.Write(packet, arg.m_nRewardGold);			// 보상 골드
		ReaL.Protocol.Write(packet, arg.m_nRewardManaStone);				// 보상 마나스톤
		ReaL.Protocol.Write(packet, arg.m_nRewardHeroIndex);				// 보상 영웅
		ReaL.Protocol.Write(packet, arg.m_nRewardItemIndex);				// 보상 아이템
		ReaL.Protocol.Write(packet, arg.m_byDestroyRate);		// 파괴율
		ReaL.Protocol.Write(packet, arg.m_byBattleResult);				// 전투 결과
		ReaL.Protocol.Write(packet, arg.m_szGuildNick);		// 공격자 길드명
		ReaL.Protocol.Write(packet, arg.m_nGuildLevel);	// 길드 레벨
		ReaL.Protocol.Write(packet, arg.m_nGuildEmblem);	// 길드 엠블럼
		ReaL.Protocol.Write(packet, arg.m_bIsReplay);		// Replay파일 유무
		ReaL.Protocol.Write(packet, arg.m_bIsBot);				// 상대가 Bot인가?
		// The hero list goes before the soldier list. Both have the same type, so swapping them
		// would still parse but would exchange heroes and soldiers without any error.
		UnitInfoList.Write(packet, arg.m_HeroList);			// 영웅 리스트
		UnitInfoList.Write(packet, arg.m_SoldierList);			// 유닛 리스트
	}
	
	/// <summary>
	/// Mirrors Write field by field, with the two lists last. Any field added, removed or retyped
	/// must change both methods and the peer's layout together, or every later value is read from
	/// the wrong offset.
	/// </summary>
	public static void Read(ReaL.Packet packet, ref BattleHistoryInfo arg)
	{
		ReaL.Protocol.Read(packet, ref arg.m_nBattleNumber);	// 전투번호
		ReaL.Protocol.Read(packet, ref arg.m_nAttackerIdentity);				// 공격자 아이덴티티
		ReaL.Protocol.Read(packet, ref arg.m_nDefenderIdentity);				// 방어자 아이덴티티
		ReaL.Protocol.Read(packet, ref arg.m_nAttackerDBNo);		// 공격자 DB 번호
		ReaL.Protocol.Read(packet, ref arg.m_nDefenderDBNo);		// 방어자 DB 번호
		ReaL.Protocol.Read(packet, ref arg.m_szAttackerNick);		// 공격자 닉네임
		ReaL.Protocol.Read(packet, ref arg.m_szDefenderNick);		// 방어자 닉네임
		ReaL.Protocol.Read(packet, ref arg.m_nMatchLevel);	// 전투 레벨
		ReaL.Protocol.Read(packet, ref arg.m_bIsRevenge);		// 복수전 여부
		ReaL.Protocol.Read(packet, ref arg.m_szURL);				// 리플레이 URL
		ReaL.Protocol.Read(packet, ref arg.m_nElapsedSec);			// 전투 소비시간
		ReaL.Protocol.Read(packet, ref arg.m_nAcquireGold);		// 획득한 골드
		ReaL.Protocol.Read(packet, ref arg.m_nAcquireManaStone);				// 획득한 마나스톤
		ReaL.Protocol.Read(packet, ref arg.m_nAcquireSoul);		// 획득한 소울
		ReaL.Protocol.Read(packet, ref arg.m_nAcquireBattlePoint);				// 획득한 배틀포인트
		ReaL.Protocol.Read(packet, ref arg.m_nRewardGold);			// 보상 골드
		ReaL.Protocol.Read(packet, ref arg.m_nRewardManaStone);				// 보상 마나스톤
		ReaL.Protocol.Read(packet, ref arg.m_nRewardHeroIndex);				// 보상 영웅
		ReaL.Protocol.Read(packet, ref arg.m_nRewardItemIndex);				// 보상 아이템
		ReaL.Protocol.Read(packet, ref arg.m_byDestroyRate);		// 파괴율
		ReaL.Protocol.Read(packet, ref arg.m_byBattleResult);				// 전투 결과
		ReaL.Protocol.Read(packet, ref arg.m_szGuildNick);		// 공격자 길드명
		ReaL.Protocol.Read(packet, ref arg.m_nGuildLevel);	// 길드 레벨
		ReaL.Protocol.Read(packet, ref arg.m_nGuildEmblem);	// 길드 엠블럼
		ReaL.Protocol.Read(packet, ref arg.m_bIsReplay);		// Replay파일 유무
		ReaL.Protocol.Read(packet, ref arg.m_bIsBot);				// 상대가 Bot인가?
		// The lists are read into the instances this object already holds, which are passed by
		// ref. A reader can therefore swap in a different instance, so keep no outside reference
		// to m_HeroList or m_SoldierList across a read.
		UnitInfoList.Read(packet, ref arg.m_HeroList);			// 영웅 리스트
		UnitInfoList.Read(packet, ref arg.m_SoldierList);			// 유닛 리스트
	}
};
/// <summary>
/// This type carries the loot and win rewards from one battle, as plain integer totals.
/// </summary>
[System.Serializable]
public class BattleResultDataInfo : ReaL.Protocol
{
	public int m_nAcquireGold;						// 획득한 골드
	public int m_nAcquireCrystal;					// 획득한 크리스탈
	/// <summary>
	/// A short, unlike the int gold and crystal fields beside it, so it must be written and read as
	/// a 16-bit value.
	/// </summary>
	public short m_nAcquireBattlePoint;				// 획득한 배틀포인트
	public int m_nBattleWInGold;					// 전투승리 보상 골드
	public int m_nBattleWInCrystal;					// 전투승리 보상 크리스탈
	public static BattleResultDataInfo CreateInstance()
	{
		return (BattleResultDataInfo)BattleResultDataInfo.Factory.Instance().getProtocol();
	}
	public override ReaL.Protocol Create() {
		System.Console.Write("ProtocolCreate");
		return new BattleResultDataInfo();
	}
	
	public override string repository_id()
	{
	    return "WD_Struct.BattleResultDataInfo";
	}
	
	public override void Init()
	{
		Init(this);
	}
	
	public static void Init(BattleResultDataInfo self)
	{
		self.m_nAcquireGold = 0;
		self.m_nAcquireCrystal = 0;
		self.m_nAcquireBattlePoint = 0;
		self.m_nBattleWInGold = 0;
		self.m_nBattleWInCrystal = 0;
	}
	
		public override ReaL.ProtocolFactory factoryObject()
	{
	    return BattleResultDataInfo.Factory.Instance();
	}
	
	public class Factory : ReaL.ProtocolFactory
	{
	    public static long count = 0;
	    public static Factory selfInstance = null;
	    
		    public static void Init()
	    {
	        // The id 38 is reserved for this type under "WD_Struct".
	        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 38, new Factory() );
	    }
	
	    public static Factory Instance()
	    {
	        return selfInstance;
	    }
	    
	    
	    public override string repository_id()
	    {
	        return "WD_Struct.BattleResultDataInfo";
	    }
	    
	    public override ReaL.Protocol Create() 
	    {
			return new BattleResultDataInfo();
	    }
	}
	
	public void CopyFrom(BattleResultDataInfo arg) {
		this.m_nAcquireGold = arg.m_nAcquireGold;						// 획득한 골드
		this.m_nAcquireCrystal = arg.m_nAcquireCrystal;					// 획득한 크리스탈
		this.m_nAcquireBattlePoint = arg.m_nAcquireBattlePoint;				// 획득한 배틀포인트
		this.m_nBattleWInGold = arg.m_nBattleWInGold;					// 전투승리 보상 골드
		this.m_nBattleWInCrystal = arg.m_nBattleWInCrystal;					// 전투승리 보상 크리스탈
	}
	
	public bool Compare(BattleResultDataInfo arg) {
		bool result = true;
		result = result && m_nAcquireGold == arg.m_nAcquireGold;	// 획득한 골드
		result = result && m_nAcquireCrystal == arg.m_nAcquireCrystal;	// 획득한 크리스탈
		result = result && m_nAcquireBattlePoint == arg.m_nAcquireBattlePoint;	// 획득한 배틀포인트
		result = result && m_nBattleWInGold == arg.m_nBattleWInGold;	// 전투승리 보상 골드
		result = result && m_nBattleWInCrystal == arg.m_nBattleWInCrystal;									// 전투승리 보상 크리스탈
		return result;
	}

	public override void WritePacket(ReaL.Packet packet)
	{	
		ReaL.Protocol.Write(packet, this);
		Write(packet, this);
	}
	
	public override void ReadPacket(ReaL.Packet packet)
	{
		BattleResultDataInfo arg = this;
		Read(packet, ref arg);
	}
	
	/// <summary>
	/// Wire layout is int, int, short, int, int. In example, that is 4 + 4 + 2 + 4 + 4 = 18 bytes
	/// of fields.
	/// </summary>
	public static void Write(ReaL.Packet packet, BattleResultDataInfo arg)
	{
		ReaL.Protocol.Write(packet, arg.m_nAcquireGold);		// 획득한 골드
		ReaL.Protocol.Write(packet, arg.m_nAcquireCrystal);		// 획득한 크리스탈
		ReaL.Protocol.Write(packet, arg.m_nAcquireBattlePoint);				// 획득한 배틀포인트
		ReaL.Protocol.Write(packet, arg.m_nBattleWInGold);		// 전투승리 보상 골드
		ReaL.Protocol.Write(packet, arg.m_nBattleWInCrystal);	// 전투승리 보상 크리스탈
	}
	
	public static void Read(ReaL.Packet packet, ref BattleResultDataInfo arg)
	{
		ReaL.Protocol.Read(packet, ref arg.m_nAcquireGold);		// 획득한 골드
		ReaL.Protocol.Read(packet, ref arg.m_nAcquireCrystal);		// 획득한 크리스탈
		ReaL.Protocol.Read(packet, ref arg.m_nAcquireBattlePoint);				// 획득한 배틀포인트
		ReaL.Protocol.Read(packet, ref arg.m_nBattleWInGold);		// 전투승리 보상 골드
		ReaL.Protocol.Read(packet, ref arg.m_nBattleWInCrystal);		// 전투승리 보상 크리스탈
	}
};
/// <summary>
/// This type carries five material drop counts. Fields are matched by position on the wire, so the
/// numbering _1 to _5 must keep the same order on both ends.
/// </summary>
[System.Serializable]
public class AcquireItemInfo : ReaL.Protocol
{
	/// <summary>
	/// Despite the name, each of these fields is a per-material count, stored as a short with a
	/// maximum of 32767.
	/// </summary>
	public short m_nDestroyRate_1;					// 재료 아이템(린디움) 획득 수
	public short m_nDestroyRate_2;					// 재료 아이템(리비도와인) 획득 수
	public short m_nDestroyRate_3;					// 재료 아이템(프로텐네페리안) 획득 수
	public short m_nDestroyRate_4;					// 재료 아이템(네온크롬) 획득 수
	public short m_nDestroyRate_5;					// 재료 아이템(프로듀서) 획득 수	
	public static AcquireItemInfo CreateInstance()
	{
		return (AcquireItemInfo)AcquireItemInfo.Factory.Instance().getProtocol();
	}
	public override ReaL.Protocol Create() {
		System.Console.Write("ProtocolCreate");
		return new AcquireItemInfo();
	}
	
	public override string repository_id()
	{
	    return "WD_Struct.AcquireItemInfo";
	}
	
	public override void Init()
	{
		Init(this);
	}
	
	public static void Init(AcquireItemInfo self)
	{
		self.m_nDestroyRate_1 = 0;
		self.m_nDestroyRate_2 = 0;
		self.m_nDestroyRate_3 = 0;
		self.m_nDestroyRate_4 = 0;
		self.m_nDestroyRate_5 = 0;
	}
	
		public override ReaL.ProtocolFactory factoryObject()
	{
	    return AcquireItemInfo.Factory.Instance();
	}
	
	public class Factory : ReaL.ProtocolFactory
	{
	    public static long count = 0;
	    public static Factory selfInstance = null;
	    
		    public static void Init()
	    {
	        // The id 39 is reserved for this type under "WD_Struct".
	        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 39, new Factory() );
	    }
	
	    public static Factory Instance()
	    {
	        return selfInstance;
	    }
	    
	    
	    public override string repository_id()
	    {
	        return "WD_Struct.AcquireItemInfo";
	    }
	    
	    public override ReaL.Protocol Create() 
	    {
			return new AcquireItemInfo();
	    }
	}
	
	public void CopyFrom(AcquireItemInfo arg) {
		this.m_nDestroyRate_1 = arg.m_nDestroyRate_1;		// 재료 아이템(린디움) 획득 수
		this.m_nDestroyRate_2 = arg.m_nDestroyRate_2;		// 재료 아이템(리비도와인) 획득 수
		this.m_nDestroyRate_3 = arg.m_nDestroyRate_3;		// 재료 아이템(프로텐네페리안) 획득 수
		this.m_nDestroyRate_4 = arg.m_nDestroyRate_4;		// 재료 아이템(네온크롬) 획득 수
		this.m_nDestroyRate_5 = arg.m_nDestroyRate_5;					// 재료 아이템(프로듀서) 획득 수
	}
	
	public bool Compare(AcquireItemInfo arg) {
		bool result = true;
		result = result && m_nDestroyRate_1 == arg.m_nDestroyRate_1;	// 재료 아이템(린디움) 획득 수
		result = result && m_nDestroyRate_2 == arg.m_nDestroyRate_2;	// 재료 아이템(리비도와인) 획득 수
		result = result && m_nDestroyRate_3 == arg.m_nDestroyRate_3;	// 재료 아이템(프로텐네페리안) 획득 수
		result = result && m_nDestroyRate_4 == arg.m_nDestroyRate_4;	// 재료 아이템(네온크롬) 획득 수
		result = result && m_nDestroyRate_5 == arg.m_nDestroyRate_5;									// 재료 아이템(프로듀서) 획득 수
		return result;
	}

	public override void WritePacket(ReaL.Packet packet)
	{	
		ReaL.Protocol.Write(packet, this);
		Write(packet, this);
	}
	
	public override void ReadPacket(ReaL.Packet packet)
	{
		AcquireItemInfo arg = this;
		Read(packet, ref arg);
	}
	
	/// <summary>
	/// The five shorts are written in numeric order, giving a 10-byte body.
	/// </summary>
	public static void Write(ReaL.Packet packet, AcquireItemInfo arg)
	{
		ReaL.Protocol.Write(packet, arg.m_nDestroyRate_1);	// 재료 아이템(린디움) 획득 수
		ReaL.Protocol.Write(packet, arg.m_nDestroyRate_2);	// 재료 아이템(리비도와인) 획득 수
		ReaL.Protocol.Write(packet, arg.m_nDestroyRate_3);	// 재료 아이템(프로텐네페리안) 획득 수
		ReaL.Protocol.Write(packet, arg.m_nDestroyRate_4);	// 재료 아이템(네온크롬) 획득 수
		ReaL.Protocol.Write(packet, arg.m_nDestroyRate_5);					// 재료 아이템(프로듀서) 획득 수
	}
	
	public static void Read(ReaL.Packet packet, ref AcquireItemInfo arg)
	{
		ReaL.Protocol.Read(packet, ref arg.m_nDestroyRate_1);	// 재료 아이템(린디움) 획득 수
		ReaL.Protocol.Read(packet, ref arg.m_nDestroyRate_2);	// 재료 아이템(리비도와인) 획득 수
		ReaL.Protocol.Read(packet, ref arg.m_nDestroyRate_3);	// 재료 아이템(프로텐네페리안) 획득 수
		ReaL.Protocol.Read(packet, ref arg.m_nDestroyRate_4);	// 재료 아이템(네온크롬) 획득 수
		ReaL.Protocol.Read(packet, ref arg.m_nDestroyRate_5);			// 재료 아이템(프로듀서) 획득 수
	}
};
/// <summary>
/// This type carries the reward given for completing a mission, along with a success flag.
/// </summary>
[System.Serializable]
public class CompleteMissionReward : ReaL.Protocol
{
	/// <summary>
	/// A byte flag, where 0 is the value that Init sets.
	/// </summary>
	public byte m_bSuccess;							// 성공 여부
	public int m_nGold;								// 보상 골드
	public int m_nManaStone;						// 보상 마나스톤
	public int m_nSoul;								// 보상 소울
	public static CompleteMissionReward CreateInstance()
	{
		return (CompleteMissionReward)CompleteMissionReward.Factory.Instance().getProtocol();
	}
	public override ReaL.Protocol Create() {
		System.Console.Write("ProtocolCreate");
		return new CompleteMissionReward();
	}
	
	public override string repository_id()
	{
	    return "WD_Struct.CompleteMissionReward";
	}
	
	public override void Init()
	{
		Init(this);
	}
	
	public static void Init(CompleteMissionReward self)
	{
		self.m_bSuccess = 0;
		self.m_nGold = 0;
		self.m_nManaStone = 0;
		self.m_nSoul = 0;
	}
	
		public override ReaL.ProtocolFactory factoryObject()
	{
	    return CompleteMissionReward.Factory.Instance();
	}
	
	public class Factory : ReaL.ProtocolFactory
	{
	    public static long count = 0;
	    public static Factory selfInstance = null;
	    
		    public static void Init()
	    {
	        // The id 40 is reserved for this type under "WD_Struct". It is the last id used in
	        // this file.
	        selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 40, new Factory() );
	    }
	
	    public static Factory Instance()
	    {
	        return selfInstance;
	    }
	    
	    
	    public override string repository_id()
	    {
	        return "WD_Struct.CompleteMissionReward";
	    }
	    
	    public override ReaL.Protocol Create() 
	    {
			return new CompleteMissionReward();
	    }
	}
	
	public void CopyFrom(CompleteMissionReward arg) {
		this.m_bSuccess = arg.m_bSuccess;				// 성공 여부
		this.m_nGold = arg.m_nGold;						// 보상 골드
		this.m_nManaStone = arg.m_nManaStone;						// 보상 마나스톤
		this.m_nSoul = arg.m_nSoul;						// 보상 소울
	}
	
	public bool Compare(CompleteMissionReward arg) {
		bool result = true;
		result = result && m_bSuccess == arg.m_bSuccess;	// 성공 여부
		result = result && m_nGold == arg.m_nGold;	// 보상 골드
		result = result && m_nManaStone == arg.m_nManaStone;	// 보상 마나스톤
		result = result && m_nSoul == arg.m_nSoul;									// 보상 소울
		return result;
	}

	public override void WritePacket(ReaL.Packet packet)
	{	
		ReaL.Protocol.Write(packet, this);
		Write(packet, this);
	}
	
	public override void ReadPacket(ReaL.Packet packet)
	{
		CompleteMissionReward arg = this;
		Read(packet, ref arg);
	}
	
	/// <summary>
	/// Wire layout is a 1-byte flag followed by three ints, which comes to 13 bytes of fields.
	/// </summary>
	public static void Write(ReaL.Packet packet, CompleteMissionReward arg)
	{
		ReaL.Protocol.Write(packet, arg.m_bSuccess);	// 성공 여부
		ReaL.Protocol.Write(packet, arg.m_nGold);		// 보상 골드
		ReaL.Protocol.Write(packet, arg.m_nManaStone);				// 보상 마나스톤
		ReaL.Protocol.Write(packet, arg.m_nSoul);		// 보상 소울
	}
	
	public static void Read(ReaL.Packet packet, ref CompleteMissionReward arg)
	{
		ReaL.Protocol.Read(packet, ref arg.m_bSuccess);	// 성공 여부
		ReaL.Protocol.Read(packet, ref arg.m_nGold);		// 보상 골드
		ReaL.Protocol.Read(packet, ref arg.m_nManaStone);				// 보상 마나스톤
		ReaL.Protocol.Read(packet, ref arg.m_nSoul);		// 보상 소울
	}
};
}
