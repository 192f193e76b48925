/*
 * Defines five network payloads, each a ReaL.Protocol subclass with public fields: a user's keys
 * and names, account progress and currencies, a win/loss record, a timestamp split into parts, and
 * community counters and timers. Each payload writes the base protocol part and then its own
 * fields in a fixed order, and reads the same fields back in that order, so both ends must agree
 * on field order and field types. Each class has a nested Factory that registers with
 * ReaL.ProtocolBroker under the group "WD_Struct" with its own number, 0 to 4, and stores the
 * result in a static field. Factory.Init must run before CreateInstance or factoryObject, because
 * both go through that stored factory.
 */
using System;

using ReaL;

namespace WD_Struct
{
	#region[User UID]
	/// <summary>
	/// Identity payload with a long DB key and two strings. Both the field initializers and Init
	/// set the strings to string.Empty, so they only become null if a caller assigns null.
	/// </summary>
	[System.SerializableAttribute()]
	public class UserBaseInfo : ReaL.Protocol
	{
		public UserBaseInfo() {}
		/// <summary>
		/// Gets the object from the stored factory's getProtocol instead of using new. selfInstance
		/// stays null until Factory.Init has run, and in that case this call throws
		/// NullReferenceException. The cast assumes getProtocol returns a UserBaseInfo.
		/// </summary>
		public static WD_Struct.UserBaseInfo CreateInstance()
		{
		return (WD_Struct.UserBaseInfo)WD_Struct.UserBaseInfo.Factory.Instance().getProtocol();
		}
		/// <summary>
		/// Writes "ProtocolCreate" to the console and then returns a new object with default field
		/// values. Factory.Create builds the same type without the console output.
		/// </summary>
		public override ReaL.Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new WD_Struct.UserBaseInfo();
		}
		/// <summary>
		/// Returns the same string as Factory.repository_id, so the payload and its factory name
		/// the type the same way.
		/// </summary>
		public override String repository_id()
		{
		return "WD_Struct.UserBaseInfo";
		}
		/// <summary>
		/// Forwards to the static overload, so code that holds only a Protocol reference can reset
		/// the fields through this override.
		/// </summary>
		public override void Init()
		{
		Init( this );
		}
		/// <summary>
		/// Resets the DB key to 0 and both strings to string.Empty, not null.
		/// </summary>
		public static void Init( WD_Struct.UserBaseInfo self )
		{
			self.m_nUserDBKey = 0;
			self.m_szUserID = string.Empty;
			self.m_szUserNick = string.Empty;
		}
		#region MemberVariables
	/// <summary>
    ///  가입시 생성되는 DB 테이블 참조용 키
    /// </summary>
		public long m_nUserDBKey;
	/// <summary>
    ///  UID
    /// </summary>
		public string m_szUserID = string.Empty;
	/// <summary>
    ///  닉네임
    /// </summary>
		public string m_szUserNick = string.Empty;
		#endregion
		/// <summary>
		/// Returns the factory stored by Factory.Init. Before that call it returns null.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
		return WD_Struct.UserBaseInfo.Factory.Instance();
		}
		/// <summary>
		/// Copies field by field. Strings are immutable, so sharing the references with arg still
		/// gives an independent copy. A null arg throws on the first field read.
		/// </summary>
		public void CopyFrom(WD_Struct.UserBaseInfo arg)
		{
			m_nUserDBKey = arg.m_nUserDBKey;
			m_szUserID = arg.m_szUserID;
			m_szUserNick = arg.m_szUserNick;
		}
		/// <summary>
		/// Uses &amp;= rather than &amp;&amp;, so every field is compared even after a mismatch.
		/// The string == operator compares text, not references: two separate objects with the same
		/// text count as the same, and null matches only null.
		/// </summary>
		public bool Compare(WD_Struct.UserBaseInfo arg)
		{
			bool bSAME = true;
			bSAME &= m_nUserDBKey == arg.m_nUserDBKey;
			bSAME &= m_szUserID == arg.m_szUserID;
			bSAME &= m_szUserNick == arg.m_szUserNick;
			return bSAME;
		}

		/// <summary>
		/// Writes the base Protocol part first and this type's fields second. That order fixes
		/// where each value sits in the packet.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		/// <summary>
		/// Inside a class, this cannot be passed by ref, so a local copy of the reference is passed
		/// instead. Read fills the fields of this same object through it.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			WD_Struct.UserBaseInfo d = this;
			Read(packet, ref d);
		}
		/// <summary>
		/// Each Write call picks its overload by the field's C# type: long, string, string.
		/// Changing a field's type therefore changes what goes into the packet, and Read must
		/// change with it.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.UserBaseInfo arg)
		{
			Write(packet, arg.m_nUserDBKey);
			Write(packet, arg.m_szUserID);
			Write(packet, arg.m_szUserNick);
		}
		/// <summary>
		/// Reads in exactly the order Write wrote: key, ID, nickname. Adding or moving a field on
		/// only one side shifts every value after it.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref WD_Struct.UserBaseInfo arg) 
		{
			Read(packet, ref arg.m_nUserDBKey);
			Read(packet, ref arg.m_szUserID);
			Read(packet, ref arg.m_szUserNick);
		}

		/// <summary>
		/// Factory for UserBaseInfo. Create builds new objects, and Init registers one instance
		/// with the broker and keeps it for Instance.
		/// </summary>
		public class Factory : ReaL.ProtocolFactory
		{
		public static long count = 0;
		public Factory()
		{
		}
		public static WD_Struct.UserBaseInfo.Factory selfInstance = null;
		public static void Init() 
		{
		// Stores whatever registProtocolFactory returns, cast to this Factory type. The number 0
		// differs from the numbers 1 to 4 that the other types here use in the same "WD_Struct"
		// group.
		WD_Struct.UserBaseInfo.Factory.selfInstance = (WD_Struct.UserBaseInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory(
	"WD_Struct", 0, new WD_Struct.UserBaseInfo.Factory()
	);
		}
		public static WD_Struct.UserBaseInfo.Factory Instance()
		{
		return WD_Struct.UserBaseInfo.Factory.selfInstance;
		}
		public override String repository_id()
		{
		return "WD_Struct.UserBaseInfo";
		}
		/// <summary>
		/// Builds a new UserBaseInfo with default field values. Unlike UserBaseInfo.Create, it
		/// writes nothing to the console.
		/// </summary>
		public override ReaL.Protocol Create()
		{
		return new UserBaseInfo();
		}
		}
	}

	#endregion

	#region[User Data Info]
	/// <summary>
	/// Account progress payload: level, currencies, stage progress for each difficulty, two buff
	/// slots with remaining seconds, PvP counts, tutorial step and the active building deck. The
	/// fields mix short, int, Byte, long and an enum, and each type decides which Write and Read
	/// overload handles that field.
	/// </summary>
	[System.SerializableAttribute()]
	public class UserDataInfo : ReaL.Protocol
	{
		public UserDataInfo() {}
		/// <summary>
		/// Same rule as the other payloads: Factory.Init must run first, or Instance() returns null
		/// and this call throws.
		/// </summary>
		public static WD_Struct.UserDataInfo CreateInstance()
		{
		return (WD_Struct.UserDataInfo)WD_Struct.UserDataInfo.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new WD_Struct.UserDataInfo();
		}
		public override String repository_id()
		{
		return "WD_Struct.UserDataInfo";
		}
		public override void Init()
		{
		Init( this );
		}
		/// <summary>
		/// Sets all 24 numeric fields to 0. The deck type is set explicitly to BD_DECK_1 rather
		/// than left to the enum's default.
		/// </summary>
		public static void Init( WD_Struct.UserDataInfo self )
		{
			self.m_wLevel = 0;
			self.m_nExp = 0;
			self.m_nGold = 0;
			self.m_nCrystal = 0;
			self.m_nZen = 0;
			self.m_nBattlePoint = 0;
			self.m_nHeroAcquireExp = 0;
			self.m_byTerrainTheme = 0;
			self.m_nLeaderHeroIdentity = 0;
			self.m_byStoreLevel = 0;
			self.m_nEasyStageIndex = 0;
			self.m_nNormalStageIndex = 0;
			self.m_nHardStageIndex = 0;
			self.m_nDefenseStageIndex = 0;
			self.m_nBuffIndex_1 = 0;
			self.m_nBuffRemainSec_1 = 0;
			self.m_nBuffIndex_2 = 0;
			self.m_nBuffRemainSec_2 = 0;
			self.m_nWinCount = 0;
			self.m_nDefeatCount = 0;
			self.m_byTutorialStep = 0;
			self.m_nMiniGamePoint = 0;
			self.m_nHonorPoint = 0;
			self.m_nShieldAttackCount = 0;
			self.m_eBDDeckType = WD_Define.BUILDING_DECK_TYPE.BD_DECK_1;
		}
		#region MemberVariables
	/// <summary>
    ///  유저 레벨
    /// </summary>
		public short m_wLevel;
	/// <summary>
    ///  유저 경험치
    /// </summary>
		public int m_nExp;
	/// <summary>
    ///  골드
    /// </summary>
		public int m_nGold;
	/// <summary>
    ///  크리스탈
    /// </summary>
		public int m_nCrystal;
	/// <summary>
    ///  젠
    /// </summary>
		public int m_nZen;
	/// <summary>
    ///  전투력
    /// </summary>
		public int m_nBattlePoint;
	/// <summary>
    ///  잔여 경험치
    /// </summary>
		public int m_nHeroAcquireExp;
	/// <summary>
    ///  건물 테마
    /// </summary>
		public Byte m_byTerrainTheme;
	/// <summary>
    ///  유저 대표 영웅
    /// </summary>
		public long m_nLeaderHeroIdentity;
	/// <summary>
    ///  상점 레벨
    /// </summary>
		public Byte m_byStoreLevel;
	/// <summary>
    ///  쉬움 난이도 진행 스테이지
    /// </summary>
		public short m_nEasyStageIndex;
	/// <summary>
    ///  보통 난이도 진행 스테이지
    /// </summary>
		public short m_nNormalStageIndex;
	/// <summary>
    ///  어려움 난이도 진행 스테이지
    /// </summary>
		public short m_nHardStageIndex;
	/// <summary>
    ///  방어전 진행상황
    /// </summary>
		public short m_nDefenseStageIndex;
	/// <summary>
    ///  버프 버튼 목록 - 건설 타입
    /// </summary>
		public int m_nBuffIndex_1;
	/// <summary>
    ///  버프 버튼 남은 시간 - 건설 타입
    /// </summary>
		public int m_nBuffRemainSec_1;
	/// <summary>
    ///  버프 버튼 목록 - 생산 타입
    /// </summary>
		public int m_nBuffIndex_2;
	/// <summary>
    ///  버프 버튼 남은 시간 - 생산 타입
    /// </summary>
		public int m_nBuffRemainSec_2;
	/// <summary>
    ///  PVP 승리 횟수
    /// </summary>
		public int m_nWinCount;
	/// <summary>
    ///  PVP 패배 횟수
    /// </summary>
		public int m_nDefeatCount;
	/// <summary>
    ///  튜토리얼 진행 상황
    /// </summary>
		public Byte m_byTutorialStep;
	/// <summary>
    ///  미니게임 획득 포인트
    /// </summary>
		public short m_nMiniGamePoint;
	/// <summary>
    ///  명예 포인트
    /// </summary>
		public int m_nHonorPoint;
	/// <summary>
    ///  쉴드 공격 횟수
    /// </summary>
		public int m_nShieldAttackCount;
	/// <summary>
    ///  사용중인 진영
    /// </summary>
		public WD_Define.BUILDING_DECK_TYPE m_eBDDeckType;
		#endregion
		/// <summary>
		/// Returns the factory stored by Factory.Init, or null if that has not run.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
		return WD_Struct.UserDataInfo.Factory.Instance();
		}
		/// <summary>
		/// Copies all 25 fields. A new field has to be added here and in Init, Compare, Write and
		/// Read together, or copies and packets will silently drop it.
		/// </summary>
		public void CopyFrom(WD_Struct.UserDataInfo arg)
		{
			m_wLevel = arg.m_wLevel;
			m_nExp = arg.m_nExp;
			m_nGold = arg.m_nGold;
			m_nCrystal = arg.m_nCrystal;
			m_nZen = arg.m_nZen;
			m_nBattlePoint = arg.m_nBattlePoint;
			m_nHeroAcquireExp = arg.m_nHeroAcquireExp;
			m_byTerrainTheme = arg.m_byTerrainTheme;
			m_nLeaderHeroIdentity = arg.m_nLeaderHeroIdentity;
			m_byStoreLevel = arg.m_byStoreLevel;
			m_nEasyStageIndex = arg.m_nEasyStageIndex;
			m_nNormalStageIndex = arg.m_nNormalStageIndex;
			m_nHardStageIndex = arg.m_nHardStageIndex;
			m_nDefenseStageIndex = arg.m_nDefenseStageIndex;
			m_nBuffIndex_1 = arg.m_nBuffIndex_1;
			m_nBuffRemainSec_1 = arg.m_nBuffRemainSec_1;
			m_nBuffIndex_2 = arg.m_nBuffIndex_2;
			m_nBuffRemainSec_2 = arg.m_nBuffRemainSec_2;
			m_nWinCount = arg.m_nWinCount;
			m_nDefeatCount = arg.m_nDefeatCount;
			m_byTutorialStep = arg.m_byTutorialStep;
			m_nMiniGamePoint = arg.m_nMiniGamePoint;
			m_nHonorPoint = arg.m_nHonorPoint;
			m_nShieldAttackCount = arg.m_nShieldAttackCount;
			m_eBDDeckType = arg.m_eBDDeckType;
		}
		/// <summary>
		/// Compares all 25 fields, including the enum, and evaluates every one even after a
		/// mismatch.
		/// </summary>
		public bool Compare(WD_Struct.UserDataInfo arg)
		{
			bool bSAME = true;
			bSAME &= m_wLevel == arg.m_wLevel;
			bSAME &= m_nExp == arg.m_nExp;
			bSAME &= m_nGold == arg.m_nGold;
			bSAME &= m_nCrystal == arg.m_nCrystal;
			bSAME &= m_nZen == arg.m_nZen;
			bSAME &= m_nBattlePoint == arg.m_nBattlePoint;
			bSAME &= m_nHeroAcquireExp == arg.m_nHeroAcquireExp;
			bSAME &= m_byTerrainTheme == arg.m_byTerrainTheme;
			bSAME &= m_nLeaderHeroIdentity == arg.m_nLeaderHeroIdentity;
			bSAME &= m_byStoreLevel == arg.m_byStoreLevel;
			bSAME &= m_nEasyStageIndex == arg.m_nEasyStageIndex;
			bSAME &= m_nNormalStageIndex == arg.m_nNormalStageIndex;
			bSAME &= m_nHardStageIndex == arg.m_nHardStageIndex;
			bSAME &= m_nDefenseStageIndex == arg.m_nDefenseStageIndex;
			bSAME &= m_nBuffIndex_1 == arg.m_nBuffIndex_1;
			bSAME &= m_nBuffRemainSec_1 == arg.m_nBuffRemainSec_1;
			bSAME &= m_nBuffIndex_2 == arg.m_nBuffIndex_2;
			bSAME &= m_nBuffRemainSec_2 == arg.m_nBuffRemainSec_2;
			bSAME &= m_nWinCount == arg.m_nWinCount;
			bSAME &= m_nDefeatCount == arg.m_nDefeatCount;
			bSAME &= m_byTutorialStep == arg.m_byTutorialStep;
			bSAME &= m_nMiniGamePoint == arg.m_nMiniGamePoint;
			bSAME &= m_nHonorPoint == arg.m_nHonorPoint;
			bSAME &= m_nShieldAttackCount == arg.m_nShieldAttackCount;
			bSAME &= m_eBDDeckType == arg.m_eBDDeckType;
			return bSAME;
		}

		/// <summary>
		/// Base part first, then the 25 fields through the static Write below.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		/// <summary>
		/// Passes a local copy of this by ref, because this itself cannot be passed by ref inside a
		/// class.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			WD_Struct.UserDataInfo d = this;
			Read(packet, ref d);
		}
		/// <summary>
		/// Writes in declaration order. Byte fields such as m_byTerrainTheme, m_byStoreLevel and
		/// m_byTutorialStep can only hold 0 to 255, so in unchecked arithmetic a value of 255 plus
		/// 1 becomes 0 before it reaches this method.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.UserDataInfo arg)
		{
			Write(packet, arg.m_wLevel);
			Write(packet, arg.m_nExp);
			Write(packet, arg.m_nGold);
			Write(packet, arg.m_nCrystal);
			Write(packet, arg.m_nZen);
			Write(packet, arg.m_nBattlePoint);
			Write(packet, arg.m_nHeroAcquireExp);
			Write(packet, arg.m_byTerrainTheme);
			Write(packet, arg.m_nLeaderHeroIdentity);
			Write(packet, arg.m_byStoreLevel);
			Write(packet, arg.m_nEasyStageIndex);
			Write(packet, arg.m_nNormalStageIndex);
			Write(packet, arg.m_nHardStageIndex);
			Write(packet, arg.m_nDefenseStageIndex);
			Write(packet, arg.m_nBuffIndex_1);
			Write(packet, arg.m_nBuffRemainSec_1);
			Write(packet, arg.m_nBuffIndex_2);
			Write(packet, arg.m_nBuffRemainSec_2);
			Write(packet, arg.m_nWinCount);
			Write(packet, arg.m_nDefeatCount);
			Write(packet, arg.m_byTutorialStep);
			Write(packet, arg.m_nMiniGamePoint);
			Write(packet, arg.m_nHonorPoint);
			Write(packet, arg.m_nShieldAttackCount);
			// Sends the enum as a char, so the char overload of Write is used. The cast keeps only
			// values from 0 to 65535.
			Write(packet, (char)arg.m_eBDDeckType);
		}
		/// <summary>
		/// Reads the fields in the same order Write sent them. The short, int, Byte and long
		/// overloads are chosen by each field's type, as on the write side.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref WD_Struct.UserDataInfo arg) 
		{
			Read(packet, ref arg.m_wLevel);
			Read(packet, ref arg.m_nExp);
			Read(packet, ref arg.m_nGold);
			Read(packet, ref arg.m_nCrystal);
			Read(packet, ref arg.m_nZen);
			Read(packet, ref arg.m_nBattlePoint);
			Read(packet, ref arg.m_nHeroAcquireExp);
			Read(packet, ref arg.m_byTerrainTheme);
			Read(packet, ref arg.m_nLeaderHeroIdentity);
			Read(packet, ref arg.m_byStoreLevel);
			Read(packet, ref arg.m_nEasyStageIndex);
			Read(packet, ref arg.m_nNormalStageIndex);
			Read(packet, ref arg.m_nHardStageIndex);
			Read(packet, ref arg.m_nDefenseStageIndex);
			Read(packet, ref arg.m_nBuffIndex_1);
			Read(packet, ref arg.m_nBuffRemainSec_1);
			Read(packet, ref arg.m_nBuffIndex_2);
			Read(packet, ref arg.m_nBuffRemainSec_2);
			Read(packet, ref arg.m_nWinCount);
			Read(packet, ref arg.m_nDefeatCount);
			Read(packet, ref arg.m_byTutorialStep);
			Read(packet, ref arg.m_nMiniGamePoint);
			Read(packet, ref arg.m_nHonorPoint);
			Read(packet, ref arg.m_nShieldAttackCount);
			// The enum field cannot be passed by ref to a char overload, so the value is read into
			// a char local and then cast. A number that matches no named member still converts and
			// yields an unnamed enum value.
			char a = '\0';
			Read(packet, ref a);
			arg.m_eBDDeckType = (WD_Define.BUILDING_DECK_TYPE)a;
		}

		public class Factory : ReaL.ProtocolFactory
		{
		public static long count = 0;
		public Factory()
		{
		}
		public static WD_Struct.UserDataInfo.Factory selfInstance = null;
		public static void Init() 
		{
		// Registers as number 1 in the "WD_Struct" group.
		WD_Struct.UserDataInfo.Factory.selfInstance = (WD_Struct.UserDataInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory(
	"WD_Struct", 1, new WD_Struct.UserDataInfo.Factory()
	);
		}
		public static WD_Struct.UserDataInfo.Factory Instance()
		{
		return WD_Struct.UserDataInfo.Factory.selfInstance;
		}
		public override String repository_id()
		{
		return "WD_Struct.UserDataInfo";
		}
		/// <summary>
		/// Builds a new UserDataInfo without the console output that UserDataInfo.Create produces.
		/// </summary>
		public override ReaL.Protocol Create()
		{
		return new UserDataInfo();
		}
		}
	}

	#endregion

	#region[User Record Info]
	/// <summary>
	/// Win/loss record payload with four int counters: PvP wins, PvP losses, PvE wins and PvE
	/// losses.
	/// </summary>
	[System.SerializableAttribute()]
	public class UserRecordInfo : ReaL.Protocol
	{
		public UserRecordInfo() {}
		/// <summary>
		/// Returns the stored factory's object cast to UserRecordInfo. This depends on Factory.Init
		/// having run.
		/// </summary>
		public static WD_Struct.UserRecordInfo CreateInstance()
		{
		return (WD_Struct.UserRecordInfo)WD_Struct.UserRecordInfo.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new WD_Struct.UserRecordInfo();
		}
		public override String repository_id()
		{
		return "WD_Struct.UserRecordInfo";
		}
		public override void Init()
		{
		Init( this );
		}
		/// <summary>
		/// Resets all four counters to 0.
		/// </summary>
		public static void Init( WD_Struct.UserRecordInfo self )
		{
			self.m_nPVPWin = 0;
			self.m_nPVPLose = 0;
			self.m_nPVEWin = 0;
			self.m_nPVELose = 0;
		}
		#region MemberVariables
	/// <summary>
    ///  PVP 승리
    /// </summary>
		public int m_nPVPWin;
	/// <summary>
    ///  PVP 패배
    /// </summary>
		public int m_nPVPLose;
	/// <summary>
    ///  PVE 승리
    /// </summary>
		public int m_nPVEWin;
	/// <summary>
    ///  PVE 패배
    /// </summary>
		public int m_nPVELose;
		#endregion
		public override ReaL.ProtocolFactory factoryObject()
		{
		return WD_Struct.UserRecordInfo.Factory.Instance();
		}
		/// <summary>
		/// Plain copy of four value fields, so afterwards the two objects share nothing.
		/// </summary>
		public void CopyFrom(WD_Struct.UserRecordInfo arg)
		{
			m_nPVPWin = arg.m_nPVPWin;
			m_nPVPLose = arg.m_nPVPLose;
			m_nPVEWin = arg.m_nPVEWin;
			m_nPVELose = arg.m_nPVELose;
		}
		/// <summary>
		/// Example: {3,1,0,0} against {3,2,0,0} becomes false at the second field, and the last two
		/// fields are still evaluated.
		/// </summary>
		public bool Compare(WD_Struct.UserRecordInfo arg)
		{
			bool bSAME = true;
			bSAME &= m_nPVPWin == arg.m_nPVPWin;
			bSAME &= m_nPVPLose == arg.m_nPVPLose;
			bSAME &= m_nPVEWin == arg.m_nPVEWin;
			bSAME &= m_nPVELose == arg.m_nPVELose;
			return bSAME;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			WD_Struct.UserRecordInfo d = this;
			Read(packet, ref d);
		}
		/// <summary>
		/// Writes four ints in the order PvP win, PvP lose, PvE win, PvE lose. Read expects the
		/// same order.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.UserRecordInfo arg)
		{
			Write(packet, arg.m_nPVPWin);
			Write(packet, arg.m_nPVPLose);
			Write(packet, arg.m_nPVEWin);
			Write(packet, arg.m_nPVELose);
		}
		/// <summary>
		/// Mirrors Write. Swapping two lines on one side would swap wins and losses on arrival
		/// without any error.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref WD_Struct.UserRecordInfo arg) 
		{
			Read(packet, ref arg.m_nPVPWin);
			Read(packet, ref arg.m_nPVPLose);
			Read(packet, ref arg.m_nPVEWin);
			Read(packet, ref arg.m_nPVELose);
		}

		public class Factory : ReaL.ProtocolFactory
		{
		public static long count = 0;
		public Factory()
		{
		}
		public static WD_Struct.UserRecordInfo.Factory selfInstance = null;
		public static void Init() 
		{
		// Registers as number 2 in the "WD_Struct" group.
		WD_Struct.UserRecordInfo.Factory.selfInstance = (WD_Struct.UserRecordInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory(
	"WD_Struct", 2, new WD_Struct.UserRecordInfo.Factory()
	);
		}
		public static WD_Struct.UserRecordInfo.Factory Instance()
		{
		return WD_Struct.UserRecordInfo.Factory.selfInstance;
		}
		public override String repository_id()
		{
		return "WD_Struct.UserRecordInfo";
		}
		public override ReaL.Protocol Create()
		{
		return new UserRecordInfo();
		}
		}
	}

	#endregion

	#region[Time]
	/// <summary>
	/// A date and time split into parts: the year as a short and month, day, hour, minute and
	/// second as one Byte each, in that order. Nothing here checks ranges, so any value from 0 to
	/// 255 in a Byte field is stored and sent as is.
	/// </summary>
	[System.SerializableAttribute()]
	public class TimeData : ReaL.Protocol
	{
		public TimeData() {}
		public static WD_Struct.TimeData CreateInstance()
		{
		return (WD_Struct.TimeData)WD_Struct.TimeData.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new WD_Struct.TimeData();
		}
		public override String repository_id()
		{
		return "WD_Struct.TimeData";
		}
		public override void Init()
		{
		Init( this );
		}
		/// <summary>
		/// Sets every part to 0, including month and day, so a reset TimeData is not a valid
		/// calendar date until it is filled. For example, passing month 0 to a System.DateTime
		/// constructor throws.
		/// </summary>
		public static void Init( WD_Struct.TimeData self )
		{
			self.m_Year = 0;
			self.m_nMonth = 0;
			self.m_Day = 0;
			self.m_Hour = 0;
			self.m_Minute = 0;
			self.m_Second = 0;
		}
		#region MemberVariables
	/// <summary>
    ///  O년
    /// </summary>
		public short m_Year;
	/// <summary>
    ///  O월
    /// </summary>
		public Byte m_nMonth;
	/// <summary>
    ///  O일
    /// </summary>
		public Byte m_Day;
	/// <summary>
    ///  O시
    /// </summary>
		public Byte m_Hour;
	/// <summary>
    ///  O분
    /// </summary>
		public Byte m_Minute;
	/// <summary>
    ///  O초
    /// </summary>
		public Byte m_Second;
		#endregion
		public override ReaL.ProtocolFactory factoryObject()
		{
		return WD_Struct.TimeData.Factory.Instance();
		}
		/// <summary>
		/// Copies the six parts. They are value types, so the copy is independent.
		/// </summary>
		public void CopyFrom(WD_Struct.TimeData arg)
		{
			m_Year = arg.m_Year;
			m_nMonth = arg.m_nMonth;
			m_Day = arg.m_Day;
			m_Hour = arg.m_Hour;
			m_Minute = arg.m_Minute;
			m_Second = arg.m_Second;
		}
		/// <summary>
		/// Compares the stored parts with no normalization. For example, 12:60:00 and 13:00:00
		/// compare as different even though they name the same moment.
		/// </summary>
		public bool Compare(WD_Struct.TimeData arg)
		{
			bool bSAME = true;
			bSAME &= m_Year == arg.m_Year;
			bSAME &= m_nMonth == arg.m_nMonth;
			bSAME &= m_Day == arg.m_Day;
			bSAME &= m_Hour == arg.m_Hour;
			bSAME &= m_Minute == arg.m_Minute;
			bSAME &= m_Second == arg.m_Second;
			return bSAME;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			WD_Struct.TimeData d = this;
			Read(packet, ref d);
		}
		/// <summary>
		/// The year goes first as a short, then the five Byte parts. Read depends on this exact
		/// layout.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.TimeData arg)
		{
			Write(packet, arg.m_Year);
			Write(packet, arg.m_nMonth);
			Write(packet, arg.m_Day);
			Write(packet, arg.m_Hour);
			Write(packet, arg.m_Minute);
			Write(packet, arg.m_Second);
		}
		/// <summary>
		/// Reads year, month, day, hour, minute and second, the same order Write used.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref WD_Struct.TimeData arg) 
		{
			Read(packet, ref arg.m_Year);
			Read(packet, ref arg.m_nMonth);
			Read(packet, ref arg.m_Day);
			Read(packet, ref arg.m_Hour);
			Read(packet, ref arg.m_Minute);
			Read(packet, ref arg.m_Second);
		}

		public class Factory : ReaL.ProtocolFactory
		{
		public static long count = 0;
		public Factory()
		{
		}
		public static WD_Struct.TimeData.Factory selfInstance = null;
		public static void Init() 
		{
		// Registers as number 3 in the "WD_Struct" group.
		WD_Struct.TimeData.Factory.selfInstance = (WD_Struct.TimeData.Factory)ReaL.ProtocolBroker.registProtocolFactory(
	"WD_Struct", 3, new WD_Struct.TimeData.Factory()
	);
		}
		public static WD_Struct.TimeData.Factory Instance()
		{
		return WD_Struct.TimeData.Factory.selfInstance;
		}
		public override String repository_id()
		{
		return "WD_Struct.TimeData";
		}
		public override ReaL.Protocol Create()
		{
		return new TimeData();
		}
		}
	}

	#endregion

	#region[User Community Info]
	/// <summary>
	/// Community and timer payload with 21 fields: attendance state, three hero-rent slots, daily
	/// counters, several countdowns in seconds and a chat key string.
	/// </summary>
	[System.SerializableAttribute()]
	public class UserCommunityInfo : ReaL.Protocol
	{
		public UserCommunityInfo() {}
		/// <summary>
		/// Like the other payloads, this needs Factory.Init to have run, or Instance() is null.
		/// </summary>
		public static WD_Struct.UserCommunityInfo CreateInstance()
		{
		return (WD_Struct.UserCommunityInfo)WD_Struct.UserCommunityInfo.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new WD_Struct.UserCommunityInfo();
		}
		public override String repository_id()
		{
		return "WD_Struct.UserCommunityInfo";
		}
		public override void Init()
		{
		Init( this );
		}
		/// <summary>
		/// Resets every counter and countdown to 0 and the chat key to string.Empty, matching its
		/// field initializer.
		/// </summary>
		public static void Init( WD_Struct.UserCommunityInfo self )
		{
			self.m_byAttendanceType = 0;
			self.m_byAttendanceCount = 0;
			self.m_byAttendanceView = 0;
			self.m_byHeroRent_1 = 0;
			self.m_byHeroRent_2 = 0;
			self.m_byHeroRent_3 = 0;
			self.m_byBuyEventShopCount = 0;
			self.m_nStageKeyCount = 0;
			self.m_nStageKeyRemainSec = 0;
			self.m_nDeleteFriendCount = 0;
			self.m_nRentFriendHeroCount = 0;
			self.m_nDefenceStageKeyCount = 0;
			self.m_nMatchingCount = 0;
			self.m_nDayRemainSec = 0;
			self.m_nMineRemainSec = 0;
			self.m_nThiefRemainSec = 0;
			self.m_kChatKey = string.Empty;
			self.m_nBattleCloseRemainSec = 0;
			self.m_nBattleOpenRemainSec = 0;
			self.m_nBattleRankRemainSec = 0;
			self.m_nVideoRemainSec = 0;
		}
		#region MemberVariables
	/// <summary>
    ///  출석 타입
    /// </summary>
		public Byte m_byAttendanceType;
	/// <summary>
    ///  출석 횟수 - 특정 보상으로 초기화된다.
    /// </summary>
		public Byte m_byAttendanceCount;
	/// <summary>
    ///  출석 현재 확인 달력(0), 이전 달력(1)
    /// </summary>
		public Byte m_byAttendanceView;
	/// <summary>
    ///  대여 영웅 - 대여 가능(0), 요청대기(1), 아이템 수령(2)
    /// </summary>
		public Byte m_byHeroRent_1;
		/// <summary>
		/// Second and third rent slots. Init, CopyFrom, Compare, Write and Read handle them exactly
		/// as they handle m_byHeroRent_1.
		/// </summary>
		public Byte m_byHeroRent_2;
		public Byte m_byHeroRent_3;
	/// <summary>
    ///  이벤트 상점 구입 횟수
    /// </summary>
		public Byte m_byBuyEventShopCount;
	/// <summary>
    ///  쉬움, 보통, 어려움 통합 입장권 수
    /// </summary>
		public short m_nStageKeyCount;
	/// <summary>
    ///  입장권 자동 생성 타이머
    /// </summary>
		public int m_nStageKeyRemainSec;
	/// <summary>
    ///  친구 추가 삭제 횟수
    /// </summary>
		public Byte m_nDeleteFriendCount;
	/// <summary>
    ///  친구 영웅 대여 횟수
    /// </summary>
		public Byte m_nRentFriendHeroCount;
	/// <summary>
    ///  방어전 진입권 수
    /// </summary>
		public short m_nDefenceStageKeyCount;
	/// <summary>
    ///  매칭 횟수
    /// </summary>
		public short m_nMatchingCount;
	/// <summary>
    ///  일일 초기화 후 누적 플레이 시간
    /// </summary>
		public int m_nDayRemainSec;
	/// <summary>
    ///  광산 훔치기 갱신될 시간
    /// </summary>
		public int m_nMineRemainSec;
	/// <summary>
    ///  도둑맞은 광산 갯수 초기화 시간
    /// </summary>
		public int m_nThiefRemainSec;
	/// <summary>
    ///  채팅 – 암호화된 유저 정보
    /// </summary>
		public string m_kChatKey = string.Empty;
	/// <summary>
    ///  클로즈 베타 열심히 플레이 이벤트
    /// </summary>
		public int m_nBattleCloseRemainSec;
	/// <summary>
    ///  오픈 베타 1위 달성 이벤트
    /// </summary>
		public int m_nBattleOpenRemainSec;
	/// <summary>
    ///  오픈 베타 순위 이벤트
    /// </summary>
		public int m_nBattleRankRemainSec;
	/// <summary>
    ///  광고 연동
    /// </summary>
		public int m_nVideoRemainSec;
		#endregion
		/// <summary>
		/// Returns the factory stored by Factory.Init, or null before that.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
		return WD_Struct.UserCommunityInfo.Factory.Instance();
		}
		/// <summary>
		/// m_kChatKey is copied by reference, which is enough because strings cannot change once
		/// created.
		/// </summary>
		public void CopyFrom(WD_Struct.UserCommunityInfo arg)
		{
			m_byAttendanceType = arg.m_byAttendanceType;
			m_byAttendanceCount = arg.m_byAttendanceCount;
			m_byAttendanceView = arg.m_byAttendanceView;
			m_byHeroRent_1 = arg.m_byHeroRent_1;
			m_byHeroRent_2 = arg.m_byHeroRent_2;
			m_byHeroRent_3 = arg.m_byHeroRent_3;
			m_byBuyEventShopCount = arg.m_byBuyEventShopCount;
			m_nStageKeyCount = arg.m_nStageKeyCount;
			m_nStageKeyRemainSec = arg.m_nStageKeyRemainSec;
			m_nDeleteFriendCount = arg.m_nDeleteFriendCount;
			m_nRentFriendHeroCount = arg.m_nRentFriendHeroCount;
			m_nDefenceStageKeyCount = arg.m_nDefenceStageKeyCount;
			m_nMatchingCount = arg.m_nMatchingCount;
			m_nDayRemainSec = arg.m_nDayRemainSec;
			m_nMineRemainSec = arg.m_nMineRemainSec;
			m_nThiefRemainSec = arg.m_nThiefRemainSec;
			m_kChatKey = arg.m_kChatKey;
			m_nBattleCloseRemainSec = arg.m_nBattleCloseRemainSec;
			m_nBattleOpenRemainSec = arg.m_nBattleOpenRemainSec;
			m_nBattleRankRemainSec = arg.m_nBattleRankRemainSec;
			m_nVideoRemainSec = arg.m_nVideoRemainSec;
		}
		/// <summary>
		/// The chat key is compared by text, so equal strings match even when they are different
		/// objects.
		/// </summary>
		public bool Compare(WD_Struct.UserCommunityInfo arg)
		{
			bool bSAME = true;
			bSAME &= m_byAttendanceType == arg.m_byAttendanceType;
			bSAME &= m_byAttendanceCount == arg.m_byAttendanceCount;
			bSAME &= m_byAttendanceView == arg.m_byAttendanceView;
			bSAME &= m_byHeroRent_1 == arg.m_byHeroRent_1;
			bSAME &= m_byHeroRent_2 == arg.m_byHeroRent_2;
			bSAME &= m_byHeroRent_3 == arg.m_byHeroRent_3;
			bSAME &= m_byBuyEventShopCount == arg.m_byBuyEventShopCount;
			bSAME &= m_nStageKeyCount == arg.m_nStageKeyCount;
			bSAME &= m_nStageKeyRemainSec == arg.m_nStageKeyRemainSec;
			bSAME &= m_nDeleteFriendCount == arg.m_nDeleteFriendCount;
			bSAME &= m_nRentFriendHeroCount == arg.m_nRentFriendHeroCount;
			bSAME &= m_nDefenceStageKeyCount == arg.m_nDefenceStageKeyCount;
			bSAME &= m_nMatchingCount == arg.m_nMatchingCount;
			bSAME &= m_nDayRemainSec == arg.m_nDayRemainSec;
			bSAME &= m_nMineRemainSec == arg.m_nMineRemainSec;
			bSAME &= m_nThiefRemainSec == arg.m_nThiefRemainSec;
			bSAME &= m_kChatKey == arg.m_kChatKey;
			bSAME &= m_nBattleCloseRemainSec == arg.m_nBattleCloseRemainSec;
			bSAME &= m_nBattleOpenRemainSec == arg.m_nBattleOpenRemainSec;
			bSAME &= m_nBattleRankRemainSec == arg.m_nBattleRankRemainSec;
			bSAME &= m_nVideoRemainSec == arg.m_nVideoRemainSec;
			return bSAME;
		}

		/// <summary>
		/// Base part first, then the 21 fields.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		/// <summary>
		/// Passes a local copy of this by ref, because this cannot be passed by ref inside a class.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			WD_Struct.UserCommunityInfo d = this;
			Read(packet, ref d);
		}
		/// <summary>
		/// The string m_kChatKey is 17th of the 21 values, between two int fields, so Read must
		/// read it at that same position.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.UserCommunityInfo arg)
		{
			Write(packet, arg.m_byAttendanceType);
			Write(packet, arg.m_byAttendanceCount);
			Write(packet, arg.m_byAttendanceView);
			Write(packet, arg.m_byHeroRent_1);
			Write(packet, arg.m_byHeroRent_2);
			Write(packet, arg.m_byHeroRent_3);
			Write(packet, arg.m_byBuyEventShopCount);
			Write(packet, arg.m_nStageKeyCount);
			Write(packet, arg.m_nStageKeyRemainSec);
			Write(packet, arg.m_nDeleteFriendCount);
			Write(packet, arg.m_nRentFriendHeroCount);
			Write(packet, arg.m_nDefenceStageKeyCount);
			Write(packet, arg.m_nMatchingCount);
			Write(packet, arg.m_nDayRemainSec);
			Write(packet, arg.m_nMineRemainSec);
			Write(packet, arg.m_nThiefRemainSec);
			Write(packet, arg.m_kChatKey);
			Write(packet, arg.m_nBattleCloseRemainSec);
			Write(packet, arg.m_nBattleOpenRemainSec);
			Write(packet, arg.m_nBattleRankRemainSec);
			Write(packet, arg.m_nVideoRemainSec);
		}
		/// <summary>
		/// m_nDeleteFriendCount and m_nRentFriendHeroCount are declared as Byte despite the n
		/// prefix. Their Read overload follows the Byte type, not the name, so they hold only 0 to
		/// 255.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref WD_Struct.UserCommunityInfo arg) 
		{
			Read(packet, ref arg.m_byAttendanceType);
			Read(packet, ref arg.m_byAttendanceCount);
			Read(packet, ref arg.m_byAttendanceView);
			Read(packet, ref arg.m_byHeroRent_1);
			Read(packet, ref arg.m_byHeroRent_2);
			Read(packet, ref arg.m_byHeroRent_3);
			Read(packet, ref arg.m_byBuyEventShopCount);
			Read(packet, ref arg.m_nStageKeyCount);
			Read(packet, ref arg.m_nStageKeyRemainSec);
			Read(packet, ref arg.m_nDeleteFriendCount);
			Read(packet, ref arg.m_nRentFriendHeroCount);
			Read(packet, ref arg.m_nDefenceStageKeyCount);
			Read(packet, ref arg.m_nMatchingCount);
			Read(packet, ref arg.m_nDayRemainSec);
			Read(packet, ref arg.m_nMineRemainSec);
			Read(packet, ref arg.m_nThiefRemainSec);
			Read(packet, ref arg.m_kChatKey);
			Read(packet, ref arg.m_nBattleCloseRemainSec);
			Read(packet, ref arg.m_nBattleOpenRemainSec);
			Read(packet, ref arg.m_nBattleRankRemainSec);
			Read(packet, ref arg.m_nVideoRemainSec);
		}

		public class Factory : ReaL.ProtocolFactory
		{
		public static long count = 0;
		public Factory()
		{
		}
		public static WD_Struct.UserCommunityInfo.Factory selfInstance = null;
		public static void Init() 
		{
		// Registers as number 4 in the "WD_Struct" group.
		WD_Struct.UserCommunityInfo.Factory.selfInstance = (WD_Struct.UserCommunityInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory(
	"WD_Struct", 4, new WD_Struct.UserCommunityInfo.Factory()
	);
		}
		public static WD_Struct.UserCommunityInfo.Factory Instance()
		{
		return WD_Struct.UserCommunityInfo.Factory.selfInstance;
		}
		public override String repository_id()
		{
		return "WD_Struct.UserCommunityInfo";
		}
		/// <summary>
		/// Builds a new UserCommunityInfo without the console output that UserCommunityInfo.Create
		/// produces.
		/// </summary>
		public override ReaL.Protocol Create()
		{
		return new UserCommunityInfo();
		}
		}
	}

	#endregion

}
