/*
 * Defines packet-serializable records for heroes, user level, currency, soldiers, building
 * production buffs, quests and opponent users, plus two count-prefixed lists of bytes and shorts.
 * Each record type resets its fields in Init, copies them one by one in CopyFrom and checks them
 * for equality in Compare. Its static Write and Read must visit the same fields in the same order
 * with the same wire types. Each nested Factory registers itself with ReaL.ProtocolBroker under
 * "WD_Struct" with its own number, from 18 to 25, and keeps the returned factory in a static
 * field. Factory.Init must run before CreateInstance or factoryObject, because both read that
 * field and it starts as null.
 */
using System;
using System.Collections.Generic;

namespace WD_Struct
{
	// 유닛 정보
	[System.SerializableAttribute]
	public class HeroInfo : ReaL.Protocol
	{
		public Int64		m_nUnitDBKey					;	// 유닛 고유 넘버
		public Int32		m_nUnitIndex					;	// 유닛 인덱스
		public Int32		m_nHeroSoul						;	// 유닛의 소울 횟수
		public Byte			m_byLevel						;	// 레벨
		public Byte			m_byGrade						;	// 등급
		public Byte			m_byTranscendenceLevel			;	// 승급레벨		
		public Byte			m_bAddStrengthValue				;	// 60  방어선 체력을 회복할 수 있는 전투 참여횟수
		public Int32		m_nRecoveryRemainSec			;	// 61 나머지 영웅회복 시간 초
		/// <summary>
		/// Created together with the object, so Init, CopyFrom, Compare and Write can call into it
		/// without a null check. CopyFrom fills this list in place rather than assigning arg's
		/// list, so a copy does not share the list object with its source.
		/// </summary>
		public GemSlotList	m_kGemSlotList = new GemSlotList()	;	// 유닛에 장착된 젬

		public HeroInfo ()
		{
		}

		/// <summary>
		/// Takes an instance from the registered factory's getProtocol instead of using new. If
		/// HeroInfo.Factory.Init has not run, Instance returns null and this call throws
		/// NullReferenceException.
		/// </summary>
		public static new HeroInfo CreateInstance ()
		{
			return (HeroInfo)Factory.Instance ().getProtocol ();
		}

		/// <summary>
		/// Unlike Factory.Create, this override writes "ProtocolCreate" to the console before it
		/// returns a new instance.
		/// </summary>
		public override ReaL.Protocol Create ()
		{
			System.Console.Write ("ProtocolCreate");
			return new HeroInfo ();
		}

		/// <summary>
		/// Returns the same identifier string as HeroInfo.Factory.repository_id.
		/// </summary>
		public override string repository_id ()
		{
			return "WD_Struct.HeroInfo";
		}

		public override void Init ()
		{
			Init (this);
		}

		/// <summary>
		/// Zeroes each scalar field and clears the gem list through its own Init rather than
		/// allocating a new list.
		/// </summary>
		public static void Init (HeroInfo self)
		{
			self.m_nUnitDBKey 					= 0;
			self.m_nUnitIndex 					= 0;
			self.m_nHeroSoul 					= 0;
			self.m_byLevel 						= 0;
			self.m_byGrade 						= 0;
			self.m_byTranscendenceLevel			= 0;
			self.m_bAddStrengthValue			= 0;
			self.m_nRecoveryRemainSec			= 0;
			self.m_kGemSlotList.Init ();
		}

		/// <summary>
		/// Returns the static factory instance, which is null until HeroInfo.Factory.Init has run.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return Factory.Instance ();
		}

		/// <summary>
		/// The gem list is filled through GemSlotList.CopyFrom, so this object keeps its own list
		/// instance. A null arg throws NullReferenceException on the first field access.
		/// </summary>
		public void CopyFrom (HeroInfo arg)
		{
			m_nUnitDBKey 					= arg.m_nUnitDBKey;
			m_nUnitIndex 					= arg.m_nUnitIndex;
			m_nHeroSoul 					= arg.m_nHeroSoul;
			m_byLevel 						= arg.m_byLevel;
			m_byGrade 						= arg.m_byGrade;
			m_byTranscendenceLevel			= arg.m_byTranscendenceLevel;
			m_bAddStrengthValue				= arg.m_bAddStrengthValue;
			m_nRecoveryRemainSec			= arg.m_nRecoveryRemainSec;
			m_kGemSlotList.CopyFrom (arg.m_kGemSlotList);
		}

		/// <summary>
		/// Uses &amp;= rather than &amp;&amp; so every check runs, including the gem list
		/// comparison, even after an earlier mismatch. The result is true only when all nine checks
		/// hold.
		/// </summary>
		public bool Compare (HeroInfo arg)
		{
			bool comp = true;
			comp &= m_nUnitDBKey 					== arg.m_nUnitDBKey;
			comp &= m_nUnitIndex 					== arg.m_nUnitIndex;
			comp &= m_nHeroSoul 					== arg.m_nHeroSoul;
			comp &= m_byLevel 						== arg.m_byLevel;
			comp &= m_byGrade 						== arg.m_byGrade;
			comp &= m_byTranscendenceLevel			== arg.m_byTranscendenceLevel;
			comp &= m_bAddStrengthValue				== arg.m_bAddStrengthValue;
			comp &= m_nRecoveryRemainSec			== arg.m_nRecoveryRemainSec;
			comp &= m_kGemSlotList.Compare (arg.m_kGemSlotList);
			return comp;
		}

		/// <summary>
		/// Passes the whole object to the base ReaL.Protocol.Write overload first, then appends the
		/// field data through the static Write.
		/// </summary>
		public override void WritePacket (ReaL.Packet packet)
		{
			ReaL.Protocol.Write (packet, this);
			Write (packet, this);
		}

		/// <summary>
		/// A class's this cannot be passed by ref, so it is copied to a local that points to the
		/// same object, and Read fills this instance's fields through it. No base-class read runs
		/// before the fields, unlike the base write in WritePacket.
		/// </summary>
		public override void ReadPacket (ReaL.Packet packet)
		{
			HeroInfo tmp = this;
			Read (packet, ref tmp);
		}

		/// <summary>
		/// The wire order is the Int64 key, the Int32 index, the Int32 soul count, four single
		/// bytes, the Int32 remaining seconds, and then the gem list. Read consumes exactly this
		/// sequence, so adding or reordering a field means changing both methods the same way.
		/// </summary>
		public static void Write (ReaL.Packet packet, HeroInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_nUnitDBKey);
			ReaL.Protocol.Write (packet, arg.m_nUnitIndex);
			ReaL.Protocol.Write (packet, arg.m_nHeroSoul);
			ReaL.Protocol.Write (packet, arg.m_byLevel);
			ReaL.Protocol.Write (packet, arg.m_byGrade);
			ReaL.Protocol.Write (packet, arg.m_byTranscendenceLevel);
			ReaL.Protocol.Write (packet, arg.m_bAddStrengthValue);
			ReaL.Protocol.Write (packet, arg.m_nRecoveryRemainSec);
			GemSlotList.Write (packet, arg.m_kGemSlotList);
		}

		/// <summary>
		/// Reads into the existing arg object in the order Write produced. The gem list is passed
		/// by ref, so the field ends up holding whatever instance GemSlotList.Read leaves there.
		/// </summary>
		public static void Read (ReaL.Packet packet, ref HeroInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nUnitDBKey);
			ReaL.Protocol.Read (packet, ref arg.m_nUnitIndex);
			ReaL.Protocol.Read (packet, ref arg.m_nHeroSoul);
			ReaL.Protocol.Read (packet, ref arg.m_byLevel);
			ReaL.Protocol.Read (packet, ref arg.m_byGrade);
			ReaL.Protocol.Read (packet, ref arg.m_byTranscendenceLevel);
			ReaL.Protocol.Read (packet, ref arg.m_bAddStrengthValue);
			ReaL.Protocol.Read (packet, ref arg.m_nRecoveryRemainSec);
			GemSlotList.Read (packet, ref arg.m_kGemSlotList);
		}

		/// <summary>
		/// The registered factory for HeroInfo. Its Create returns a plain new instance without the
		/// console output of HeroInfo.Create.
		/// </summary>
		public new class Factory : ReaL.ProtocolFactory
		{
			public static Int64 count = 0;

			public Factory ()
			{
			}

			/// <summary>
			/// Set from the return value of registProtocolFactory in Init. Both Instance and
			/// HeroInfo.CreateInstance read it.
			/// </summary>
			public static HeroInfo.Factory selfInstance = null;

			public new static void Init ()
			{
				// Registers under "WD_Struct" with number 18. The eight protocol types in this
				// file use 18 to 25, one number each.
				selfInstance = (HeroInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory ("WD_Struct", 18, new HeroInfo.Factory ());
			}

			public static new HeroInfo.Factory Instance ()
			{
				return selfInstance;
			}

			public override string repository_id ()
			{
				return "WD_Struct.HeroInfo";
			}

			public override ReaL.Protocol Create ()
			{
				return new HeroInfo ();
			}
		}
	}
	// 유저 레벨 정보
	[System.SerializableAttribute]
	public class UserLevelInfo : ReaL.Protocol
	{
		public Int16		m_wLevel						;	//  레벨
		public Int32		m_nExp							;	//  경험치

		public UserLevelInfo ()
		{
		}

		/// <summary>
		/// Same pattern as HeroInfo.CreateInstance: it depends on UserLevelInfo.Factory.Init having
		/// set the static instance.
		/// </summary>
		public static new UserLevelInfo CreateInstance ()
		{
			return (UserLevelInfo)Factory.Instance ().getProtocol ();
		}

		public override ReaL.Protocol Create ()
		{
			// Writes to the console on every call, which the factory's own Create does not do.
			System.Console.Write ("ProtocolCreate");
			return new UserLevelInfo ();
		}

		public override string repository_id ()
		{
			return "WD_Struct.UserLevelInfo";
		}

		public override void Init ()
		{
			Init (this);
		}

		/// <summary>
		/// Resets both the level and the experience to zero.
		/// </summary>
		public static void Init (UserLevelInfo self)
		{
			self.m_wLevel 						= 0;
			self.m_nExp 						= 0;
		}

		public override ReaL.ProtocolFactory factoryObject ()
		{
			// Returns null until UserLevelInfo.Factory.Init has run.
			return Factory.Instance ();
		}

		public void CopyFrom (UserLevelInfo arg)
		{
			m_wLevel 						= arg.m_wLevel;
			m_nExp 							= arg.m_nExp;
		}

		/// <summary>
		/// Both fields are always compared, and the result is true only when both match.
		/// </summary>
		public bool Compare (UserLevelInfo arg)
		{
			bool comp = true;
			comp &= m_wLevel 						== arg.m_wLevel;
			comp &= m_nExp 							== arg.m_nExp;
			return comp;
		}

		public override void WritePacket (ReaL.Packet packet)
		{
			ReaL.Protocol.Write (packet, this);
			Write (packet, this);
		}

		public override void ReadPacket (ReaL.Packet packet)
		{
			// The local refers to this same object, so Read writes straight into its fields.
			UserLevelInfo tmp = this;
			Read (packet, ref tmp);
		}

		/// <summary>
		/// Sends the level in its Int16 form, then the Int32 experience. Read must take them back
		/// as Int16 then Int32 in that order.
		/// </summary>
		public static void Write (ReaL.Packet packet, UserLevelInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_wLevel);
			ReaL.Protocol.Write (packet, arg.m_nExp);
		}

		public static void Read (ReaL.Packet packet, ref UserLevelInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_wLevel);
			ReaL.Protocol.Read (packet, ref arg.m_nExp);
		}

		public new class Factory : ReaL.ProtocolFactory
		{
			public static Int64 count = 0;

			public Factory ()
			{
			}

			public static UserLevelInfo.Factory selfInstance = null;

			public new static void Init ()
			{
				// Registered with number 19.
				selfInstance = (UserLevelInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory ("WD_Struct", 19, new UserLevelInfo.Factory ());
			}

			public static new UserLevelInfo.Factory Instance ()
			{
				return selfInstance;
			}

			public override string repository_id ()
			{
				return "WD_Struct.UserLevelInfo";
			}

			public override ReaL.Protocol Create ()
			{
				return new UserLevelInfo ();
			}
		}
	}
	// old 재화 정보
	[System.SerializableAttribute]
	public class UserPoint : ReaL.Protocol
	{
		public Int32		m_nTotalGold					;	// 보유 골드량
		public Int32		m_nTotalManaStone				;	// 보유 마나

		public UserPoint ()
		{
		}

		public static new UserPoint CreateInstance ()
		{
			// Same factory lookup as the other CreateInstance methods, so it fails with
			// NullReferenceException before Factory.Init.
			return (UserPoint)Factory.Instance ().getProtocol ();
		}

		public override ReaL.Protocol Create ()
		{
			System.Console.Write ("ProtocolCreate");
			return new UserPoint ();
		}

		public override string repository_id ()
		{
			return "WD_Struct.UserPoint";
		}

		public override void Init ()
		{
			Init (this);
		}

		/// <summary>
		/// Resets gold and mana stone to zero.
		/// </summary>
		public static void Init (UserPoint self)
		{
			self.m_nTotalGold 					= 0;
			self.m_nTotalManaStone				= 0;
		}

		public override ReaL.ProtocolFactory factoryObject ()
		{
			return Factory.Instance ();
		}

		/// <summary>
		/// Copies both balances from arg. A null arg throws NullReferenceException.
		/// </summary>
		public void CopyFrom (UserPoint arg)
		{
			m_nTotalGold 					= arg.m_nTotalGold;
			m_nTotalManaStone				= arg.m_nTotalManaStone;
		}

		public bool Compare (UserPoint arg)
		{
			bool comp = true;
			comp &= m_nTotalGold 					== arg.m_nTotalGold;
			comp &= m_nTotalManaStone				== arg.m_nTotalManaStone;
			return comp;
		}

		public override void WritePacket (ReaL.Packet packet)
		{
			ReaL.Protocol.Write (packet, this);
			Write (packet, this);
		}

		public override void ReadPacket (ReaL.Packet packet)
		{
			UserPoint tmp = this;
			Read (packet, ref tmp);
		}

		/// <summary>
		/// Two Int32 values, gold then mana stone. UserPointInfo begins with the same two Int32
		/// fields and adds two more, but it is registered under its own number.
		/// </summary>
		public static void Write (ReaL.Packet packet, UserPoint arg)
		{
			ReaL.Protocol.Write (packet, arg.m_nTotalGold);
			ReaL.Protocol.Write (packet, arg.m_nTotalManaStone);
		}

		/// <summary>
		/// Reads gold and then mana stone back into arg in the order Write used.
		/// </summary>
		public static void Read (ReaL.Packet packet, ref UserPoint arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nTotalGold);
			ReaL.Protocol.Read (packet, ref arg.m_nTotalManaStone);
		}

		public new class Factory : ReaL.ProtocolFactory
		{
			public static Int64 count = 0;

			public Factory ()
			{
			}

			public static UserPoint.Factory selfInstance = null;

			public new static void Init ()
			{
				// Registered with number 20.
				selfInstance = (UserPoint.Factory)ReaL.ProtocolBroker.registProtocolFactory ("WD_Struct", 20, new UserPoint.Factory ());
			}

			public static new UserPoint.Factory Instance ()
			{
				return selfInstance;
			}

			public override string repository_id ()
			{
				return "WD_Struct.UserPoint";
			}

			public override ReaL.Protocol Create ()
			{
				return new UserPoint ();
			}
		}
	}
	// new 재화 정보
	[System.SerializableAttribute]
	public class UserPointInfo : ReaL.Protocol
	{
		public Int32		m_nTotalGold					;	// 유저의 보유 골드
		public Int32		m_nTotalMana					;	// 유저의 보유 마나
		public Int32		m_nTotalCashPoint				;	//, 유저가 보유중인 캐시 포인트
		public Int32		m_nTotalSoul					;	//유저가 보유중인 소울

		public UserPointInfo ()
		{
		}

		public static new UserPointInfo CreateInstance ()
		{
			// Depends on UserPointInfo.Factory.Init having stored the factory instance.
			return (UserPointInfo)Factory.Instance ().getProtocol ();
		}

		public override ReaL.Protocol Create ()
		{
			System.Console.Write ("ProtocolCreate");
			return new UserPointInfo ();
		}

		public override string repository_id ()
		{
			return "WD_Struct.UserPointInfo";
		}

		public override void Init ()
		{
			Init (this);
		}

		/// <summary>
		/// Resets all four balances to zero.
		/// </summary>
		public static void Init (UserPointInfo self)
		{
			self.m_nTotalGold 					= 0;
			self.m_nTotalMana 					= 0;
			self.m_nTotalCashPoint 				= 0;
			self.m_nTotalSoul 					= 0;
		}

		public override ReaL.ProtocolFactory factoryObject ()
		{
			return Factory.Instance ();
		}

		public void CopyFrom (UserPointInfo arg)
		{
			m_nTotalGold 					= arg.m_nTotalGold;
			m_nTotalMana 					= arg.m_nTotalMana;
			m_nTotalCashPoint 				= arg.m_nTotalCashPoint;
			m_nTotalSoul 					= arg.m_nTotalSoul;
		}

		/// <summary>
		/// Every balance is compared even after a mismatch, and the result is true only if all four
		/// are equal.
		/// </summary>
		public bool Compare (UserPointInfo arg)
		{
			bool comp = true;
			comp &= m_nTotalGold 					== arg.m_nTotalGold;
			comp &= m_nTotalMana 					== arg.m_nTotalMana;
			comp &= m_nTotalCashPoint 				== arg.m_nTotalCashPoint;
			comp &= m_nTotalSoul 					== arg.m_nTotalSoul;
			return comp;
		}

		public override void WritePacket (ReaL.Packet packet)
		{
			ReaL.Protocol.Write (packet, this);
			Write (packet, this);
		}

		public override void ReadPacket (ReaL.Packet packet)
		{
			UserPointInfo tmp = this;
			Read (packet, ref tmp);
		}

		/// <summary>
		/// Four Int32 values in the order gold, mana, cash points, soul. The first two have the
		/// same position and type as in UserPoint.
		/// </summary>
		public static void Write (ReaL.Packet packet, UserPointInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_nTotalGold);
			ReaL.Protocol.Write (packet, arg.m_nTotalMana);
			ReaL.Protocol.Write (packet, arg.m_nTotalCashPoint);
			ReaL.Protocol.Write (packet, arg.m_nTotalSoul);
		}

		/// <summary>
		/// Must read the four Int32 values in exactly the order Write produced them.
		/// </summary>
		public static void Read (ReaL.Packet packet, ref UserPointInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nTotalGold);
			ReaL.Protocol.Read (packet, ref arg.m_nTotalMana);
			ReaL.Protocol.Read (packet, ref arg.m_nTotalCashPoint);
			ReaL.Protocol.Read (packet, ref arg.m_nTotalSoul);
		}

		public new class Factory : ReaL.ProtocolFactory
		{
			public static Int64 count = 0;

			public Factory ()
			{
			}

			public static UserPointInfo.Factory selfInstance = null;

			public new static void Init ()
			{
				// Registered with number 21.
				selfInstance = (UserPointInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory ("WD_Struct", 21, new UserPointInfo.Factory ());
			}

			public static new UserPointInfo.Factory Instance ()
			{
				return selfInstance;
			}

			public override string repository_id ()
			{
				return "WD_Struct.UserPointInfo";
			}

			public override ReaL.Protocol Create ()
			{
				return new UserPointInfo ();
			}
		}
	}
	// 사용자 정의 데이터 구조 정보
	[System.SerializableAttribute]
	public class SoldierInfo : ReaL.Protocol
	{
		public Int32		m_nUnitIndex					;	// 소유중인 유닛 인덱스
		public Int16		m_nCount						;	// 병사의 숫자
		public Byte			m_byLevel						;

		public SoldierInfo ()
		{
		}

		public static new SoldierInfo CreateInstance ()
		{
			// Depends on SoldierInfo.Factory.Init having run first.
			return (SoldierInfo)Factory.Instance ().getProtocol ();
		}

		public override ReaL.Protocol Create ()
		{
			System.Console.Write ("ProtocolCreate");
			return new SoldierInfo ();
		}

		public override string repository_id ()
		{
			return "WD_Struct.SoldierInfo";
		}

		public override void Init ()
		{
			Init (this);
		}

		/// <summary>
		/// Resets the unit index, the count and the level to zero.
		/// </summary>
		public static void Init (SoldierInfo self)
		{
			self.m_nUnitIndex 					= 0;
			self.m_nCount 						= 0;
			self.m_byLevel 						= 0;
		}

		public override ReaL.ProtocolFactory factoryObject ()
		{
			return Factory.Instance ();
		}

		public void CopyFrom (SoldierInfo arg)
		{
			m_nUnitIndex 					= arg.m_nUnitIndex;
			m_nCount 						= arg.m_nCount;
			m_byLevel 						= arg.m_byLevel;
		}

		/// <summary>
		/// Compares the index, count and level, and every comparison runs.
		/// </summary>
		public bool Compare (SoldierInfo arg)
		{
			bool comp = true;
			comp &= m_nUnitIndex 					== arg.m_nUnitIndex;
			comp &= m_nCount 						== arg.m_nCount;
			comp &= m_byLevel 						== arg.m_byLevel;
			return comp;
		}

		public override void WritePacket (ReaL.Packet packet)
		{
			ReaL.Protocol.Write (packet, this);
			Write (packet, this);
		}

		public override void ReadPacket (ReaL.Packet packet)
		{
			SoldierInfo tmp = this;
			Read (packet, ref tmp);
		}

		/// <summary>
		/// The order is the Int32 unit index, the Int16 count, then the single level byte. The
		/// mixed widths make the order matter for Read.
		/// </summary>
		public static void Write (ReaL.Packet packet, SoldierInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_nUnitIndex);
			ReaL.Protocol.Write (packet, arg.m_nCount);
			ReaL.Protocol.Write (packet, arg.m_byLevel);
		}

		/// <summary>
		/// Reads the Int32, Int16 and Byte back in the same sequence as Write.
		/// </summary>
		public static void Read (ReaL.Packet packet, ref SoldierInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nUnitIndex);
			ReaL.Protocol.Read (packet, ref arg.m_nCount);
			ReaL.Protocol.Read (packet, ref arg.m_byLevel);
		}

		public new class Factory : ReaL.ProtocolFactory
		{
			public static Int64 count = 0;

			public Factory ()
			{
			}

			public static SoldierInfo.Factory selfInstance = null;

			public new static void Init ()
			{
				// Registered with number 22.
				selfInstance = (SoldierInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory ("WD_Struct", 22, new SoldierInfo.Factory ());
			}

			public static new SoldierInfo.Factory Instance ()
			{
				return selfInstance;
			}

			public override string repository_id ()
			{
				return "WD_Struct.SoldierInfo";
			}

			public override ReaL.Protocol Create ()
			{
				return new SoldierInfo ();
			}
		}
	}
	// 건물 타류별 생산량을 감소시켜주는 UI용 버프 정보
	[System.SerializableAttribute]
	public class ProductResourceInfo : ReaL.Protocol
	{
		public Int64		m_nBuildingDBKey				;	// 대상 건물 DBKey
		public WD_Define.BUILDING_TYPE		m_eBuildingType					;	// 대상 건물의 종류
		public Int32		m_nResource						;	// 대상 건물의 리소스 수치, 몇 퍼센트 감소되었다인지

		public ProductResourceInfo ()
		{
		}

		public static new ProductResourceInfo CreateInstance ()
		{
			// Depends on ProductResourceInfo.Factory.Init having stored the factory instance.
			return (ProductResourceInfo)Factory.Instance ().getProtocol ();
		}

		public override ReaL.Protocol Create ()
		{
			System.Console.Write ("ProtocolCreate");
			return new ProductResourceInfo ();
		}

		public override string repository_id ()
		{
			return "WD_Struct.ProductResourceInfo";
		}

		public override void Init ()
		{
			Init (this);
		}

		/// <summary>
		/// The building type resets to BT_NONE rather than to a numeric zero.
		/// </summary>
		public static void Init (ProductResourceInfo self)
		{
			self.m_nBuildingDBKey 				= 0;
			self.m_eBuildingType 				= WD_Define.BUILDING_TYPE.BT_NONE;
			self.m_nResource 					= 0;
		}

		public override ReaL.ProtocolFactory factoryObject ()
		{
			return Factory.Instance ();
		}

		public void CopyFrom (ProductResourceInfo arg)
		{
			m_nBuildingDBKey 				= arg.m_nBuildingDBKey;
			m_eBuildingType 				= arg.m_eBuildingType;
			m_nResource 					= arg.m_nResource;
		}

		/// <summary>
		/// The enum comparison checks the stored values directly, with no Char conversion.
		/// </summary>
		public bool Compare (ProductResourceInfo arg)
		{
			bool comp = true;
			comp &= m_nBuildingDBKey 				== arg.m_nBuildingDBKey;
			comp &= m_eBuildingType 				== arg.m_eBuildingType;
			comp &= m_nResource 					== arg.m_nResource;
			return comp;
		}

		public override void WritePacket (ReaL.Packet packet)
		{
			ReaL.Protocol.Write (packet, this);
			Write (packet, this);
		}

		public override void ReadPacket (ReaL.Packet packet)
		{
			ProductResourceInfo tmp = this;
			Read (packet, ref tmp);
		}

		/// <summary>
		/// The building type is cast to Char and written through the Char overload, so it crosses
		/// the wire as a Char value. Only values within Char's range of 0 to 65535 come back
		/// unchanged.
		/// </summary>
		public static void Write (ReaL.Packet packet, ProductResourceInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_nBuildingDBKey);
			ReaL.Protocol.Write (packet, (Char)arg.m_eBuildingType);
			ReaL.Protocol.Write (packet, arg.m_nResource);
		}

		/// <summary>
		/// The enum field cannot be passed by ref to the Char overload, so the Char is read into a
		/// local and then cast back. For example, a type written as (Char)3 is restored as
		/// (BUILDING_TYPE)3.
		/// </summary>
		public static void Read (ReaL.Packet packet, ref ProductResourceInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nBuildingDBKey);
			Char buf_m_eBuildingType = (Char)0;
			ReaL.Protocol.Read (packet, ref buf_m_eBuildingType);
			arg.m_eBuildingType = (WD_Define.BUILDING_TYPE)buf_m_eBuildingType;
			ReaL.Protocol.Read (packet, ref arg.m_nResource);
		}

		public new class Factory : ReaL.ProtocolFactory
		{
			public static Int64 count = 0;

			public Factory ()
			{
			}

			public static ProductResourceInfo.Factory selfInstance = null;

			public new static void Init ()
			{
				// Registered with number 23.
				selfInstance = (ProductResourceInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory ("WD_Struct", 23, new ProductResourceInfo.Factory ());
			}

			public static new ProductResourceInfo.Factory Instance ()
			{
				return selfInstance;
			}

			public override string repository_id ()
			{
				return "WD_Struct.ProductResourceInfo";
			}

			public override ReaL.Protocol Create ()
			{
				return new ProductResourceInfo ();
			}
		}
	}
	// 행렬구조체들
	[System.SerializableAttribute]
	public class ByteList
	{
		/// <summary>
		/// This List object is created once and then only cleared and refilled by Init, CopyFrom
		/// and Read, never replaced.
		/// </summary>
		public List<Byte >	elementVector		= new List<Byte >();

		/// <summary>
		/// Calls Init, which clears the list the field initializer just created, so a new ByteList
		/// starts empty.
		/// </summary>
		public ByteList ()
		{
			Init ();
		}

		public void Init ()
		{
			elementVector.Clear ();
		}

		/// <summary>
		/// Clears first so that earlier contents are not kept, then appends arg's bytes in arg's
		/// order. Byte is a value type, so each element is copied by value.
		/// </summary>
		public void CopyFrom (ByteList  arg)
		{
			Init ();
			foreach (Byte  it in arg.elementVector)
			{
				Byte  tmp = new Byte ();
				tmp = it;
				elementVector.Add (tmp);
			}
		}

		/// <summary>
		/// Returns false at once when the lengths differ, so arg[i] in the loop stays in range.
		/// Otherwise it compares position by position, so {1,2} and {2,1} are unequal and two empty
		/// lists are equal.
		/// </summary>
		public bool Compare (ByteList  arg)
		{
			if (elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			bool comp = true;
			for (int i=0; i<elementVector.Count; i++)
			{
				Byte  w1 = elementVector[i];
				Byte  w2 = arg.elementVector[i];
				comp &= w1 == w2;
			}
			return comp;
		}

		/// <summary>
		/// Writes the element count as an int, then each byte. For example, {5, 9} goes out as 2,
		/// 5, 9, and an empty list writes only the count 0.
		/// </summary>
		public static void Write (ReaL.Packet packet, ByteList arg)
		{
			ReaL.Protocol.Write (packet, arg.elementVector.Count);
			for (int i=0; i<arg.elementVector.Count; i++)
			{
				Byte  w = arg.elementVector[i];
				ReaL.Protocol.Write (packet, w);
			}
		}

		/// <summary>
		/// Clears arg's old contents so the list ends up holding exactly the elements read. A count
		/// of zero or less leaves it empty because the loop body never runs. The existing List is
		/// refilled, so the ref argument is never reassigned.
		/// </summary>
		public static void Read (ReaL.Packet packet, ref ByteList  arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear ();
			ReaL.Protocol.Read (packet, ref count);
			for (i=0; i<count; i++)
			{
				Byte  id = new Byte ();
				ReaL.Protocol.Read (packet, ref id);
				arg.elementVector.Add (id);
			}
		}
	}

	/// <summary>
	/// Same layout and rules as ByteList, with Int16 elements.
	/// </summary>
	[System.SerializableAttribute]
	public class ShortList
	{
		public List<Int16 >	elementVector		= new List<Int16 >();

		/// <summary>
		/// Init clears the list at construction, so a new ShortList starts empty.
		/// </summary>
		public ShortList ()
		{
			Init ();
		}

		public void Init ()
		{
			elementVector.Clear ();
		}

		/// <summary>
		/// Clears this list, then appends arg's values in order. Int16 is a value type, so each
		/// element is copied.
		/// </summary>
		public void CopyFrom (ShortList  arg)
		{
			Init ();
			foreach (Int16  it in arg.elementVector)
			{
				Int16  tmp = new Int16 ();
				tmp = it;
				elementVector.Add (tmp);
			}
		}

		/// <summary>
		/// The length check runs first, so indexing arg in the loop cannot go past its end. Order
		/// matters, so {1,2} differs from {2,1}.
		/// </summary>
		public bool Compare (ShortList  arg)
		{
			if (elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			bool comp = true;
			for (int i=0; i<elementVector.Count; i++)
			{
				Int16  w1 = elementVector[i];
				Int16  w2 = arg.elementVector[i];
				comp &= w1 == w2;
			}
			return comp;
		}

		/// <summary>
		/// Writes an int count followed by each Int16. For example, {7, -1} is written as 2, 7, -1.
		/// </summary>
		public static void Write (ReaL.Packet packet, ShortList arg)
		{
			ReaL.Protocol.Write (packet, arg.elementVector.Count);
			for (int i=0; i<arg.elementVector.Count; i++)
			{
				Int16  w = arg.elementVector[i];
				ReaL.Protocol.Write (packet, w);
			}
		}

		/// <summary>
		/// Clears the list before filling it, so no stale entries remain. A non-positive count
		/// yields an empty list.
		/// </summary>
		public static void Read (ReaL.Packet packet, ref ShortList  arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear ();
			ReaL.Protocol.Read (packet, ref count);
			for (i=0; i<count; i++)
			{
				Int16  id = new Int16 ();
				ReaL.Protocol.Read (packet, ref id);
				arg.elementVector.Add (id);
			}
		}
	}
	// 퀘스트 정보 구조체
	[System.SerializableAttribute]
	public class QuestInfo : ReaL.Protocol
	{
		public Int32		m_QuestIndex					;	//  퀘스트 인덱스
		public WD_Define.QUEST_STATE	eState							;	//  퀘스트 상태
		public Int32		m_ValueCount					;	//  퀘스트의 수행 카운트

		public QuestInfo ()
		{
		}

		public static new QuestInfo CreateInstance ()
		{
			// Depends on QuestInfo.Factory.Init having stored the factory instance.
			return (QuestInfo)Factory.Instance ().getProtocol ();
		}

		public override ReaL.Protocol Create ()
		{
			System.Console.Write ("ProtocolCreate");
			return new QuestInfo ();
		}

		public override string repository_id ()
		{
			return "WD_Struct.QuestInfo";
		}

		public override void Init ()
		{
			Init (this);
		}

		/// <summary>
		/// The state resets to eQUESTSTATE_DOING rather than to a numeric zero.
		/// </summary>
		public static void Init (QuestInfo self)
		{
			self.m_QuestIndex 					= 0;
			self.eState 						= WD_Define.QUEST_STATE.eQUESTSTATE_DOING;
			self.m_ValueCount 					= 0;
		}

		public override ReaL.ProtocolFactory factoryObject ()
		{
			return Factory.Instance ();
		}

		public void CopyFrom (QuestInfo arg)
		{
			m_QuestIndex 					= arg.m_QuestIndex;
			eState 							= arg.eState;
			m_ValueCount 					= arg.m_ValueCount;
		}

		/// <summary>
		/// Every field is compared, including the enum state.
		/// </summary>
		public bool Compare (QuestInfo arg)
		{
			bool comp = true;
			comp &= m_QuestIndex 					== arg.m_QuestIndex;
			comp &= eState 							== arg.eState;
			comp &= m_ValueCount 					== arg.m_ValueCount;
			return comp;
		}

		public override void WritePacket (ReaL.Packet packet)
		{
			ReaL.Protocol.Write (packet, this);
			Write (packet, this);
		}

		public override void ReadPacket (ReaL.Packet packet)
		{
			QuestInfo tmp = this;
			Read (packet, ref tmp);
		}

		/// <summary>
		/// The state is written as a Char between two Int32 values, with the same 0 to 65535
		/// round-trip range as other enums sent as Char.
		/// </summary>
		public static void Write (ReaL.Packet packet, QuestInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_QuestIndex);
			ReaL.Protocol.Write (packet, (Char)arg.eState);
			ReaL.Protocol.Write (packet, arg.m_ValueCount);
		}

		/// <summary>
		/// The state goes through a Char local because the enum field cannot be passed by ref to
		/// the Char overload.
		/// </summary>
		public static void Read (ReaL.Packet packet, ref QuestInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_QuestIndex);
			Char buf_eState = (Char)0;
			ReaL.Protocol.Read (packet, ref buf_eState);
			arg.eState = (WD_Define.QUEST_STATE)buf_eState;
			ReaL.Protocol.Read (packet, ref arg.m_ValueCount);
		}

		public new class Factory : ReaL.ProtocolFactory
		{
			public static Int64 count = 0;

			public Factory ()
			{
			}

			public static QuestInfo.Factory selfInstance = null;

			public new static void Init ()
			{
				// Registered with number 24.
				selfInstance = (QuestInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory ("WD_Struct", 24, new QuestInfo.Factory ());
			}

			public static new QuestInfo.Factory Instance ()
			{
				return selfInstance;
			}

			public override string repository_id ()
			{
				return "WD_Struct.QuestInfo";
			}

			public override ReaL.Protocol Create ()
			{
				return new QuestInfo ();
			}
		}
	}
	// 상대유저 정보(조사 및 대전상대 정보 공용)
	[System.SerializableAttribute]
	public class BattleUserData : ReaL.Protocol
	{
		public Int32		m_nIdentity						;	//, 유저 식별자(DB Index로 대체)
		/// <summary>
		/// Starts as string.Empty and Init resets it to string.Empty, so Write gets a non-null
		/// string unless a caller assigns null.
		/// </summary>
		public String		m_szUserNick = string.Empty		;	//, 유저 닉네임
		public Int16		m_wLevel						;	//, 유저 레벨
		public Int32		m_nBattlePoint					;						//2014.04.02 무한대전에서는 보유포인트가 전국구이므로 대상서버로 가서 조회해 보아야 한다.
		public Int32		m_nUserGold						;					//2014.04.21 gold, mana, soul 추가
		public Int32		m_nUserManaStone				;
		public Int32		m_nUserSoul						;
		public Int32		m_nMiniGamePoint				;			// 2014.08.20 미니게임 포인트 패치
		public Int32		m_nLeaderHeroIndex				;	// 전투에 내보낼 리더 영웅 인덱스
		public Byte			m_byDBIndex						;	// 소속된 DB 인덱스

		public BattleUserData ()
		{
		}

		public static new BattleUserData CreateInstance ()
		{
			// Depends on BattleUserData.Factory.Init having run first.
			return (BattleUserData)Factory.Instance ().getProtocol ();
		}

		public override ReaL.Protocol Create ()
		{
			System.Console.Write ("ProtocolCreate");
			return new BattleUserData ();
		}

		public override string repository_id ()
		{
			return "WD_Struct.BattleUserData";
		}

		public override void Init ()
		{
			Init (this);
		}

		/// <summary>
		/// Resets all ten fields, and the nickname goes back to string.Empty rather than null.
		/// </summary>
		public static void Init (BattleUserData self)
		{
			self.m_nIdentity 					= 0;
			self.m_szUserNick 					= string.Empty;
			self.m_wLevel 						= 0;
			self.m_nBattlePoint 				= 0;
			self.m_nUserGold					= 0;
			self.m_nUserManaStone				= 0;
			self.m_nUserSoul					= 0;
			self.m_nMiniGamePoint				= 0;
			self.m_nLeaderHeroIndex				= 0;
			self.m_byDBIndex					= 0;
		}

		public override ReaL.ProtocolFactory factoryObject ()
		{
			return Factory.Instance ();
		}

		/// <summary>
		/// The nickname copy shares the string reference. .NET strings are immutable, so the two
		/// objects cannot change each other's nickname through it.
		/// </summary>
		public void CopyFrom (BattleUserData arg)
		{
			m_nIdentity 					= arg.m_nIdentity;
			m_szUserNick 					= arg.m_szUserNick;
			m_wLevel 						= arg.m_wLevel;
			m_nBattlePoint 					= arg.m_nBattlePoint;
			m_nUserGold						= arg.m_nUserGold;
			m_nUserManaStone				= arg.m_nUserManaStone;
			m_nUserSoul						= arg.m_nUserSoul;
			m_nMiniGamePoint				= arg.m_nMiniGamePoint;
			m_nLeaderHeroIndex				= arg.m_nLeaderHeroIndex;
			m_byDBIndex						= arg.m_byDBIndex;
		}

		/// <summary>
		/// String == compares by value, so two string objects with the same characters count as
		/// equal. Every field is checked even after a mismatch.
		/// </summary>
		public bool Compare (BattleUserData arg)
		{
			bool comp = true;
			comp &= m_nIdentity 					== arg.m_nIdentity;
			comp &= m_szUserNick 					== arg.m_szUserNick;
			comp &= m_wLevel 						== arg.m_wLevel;
			comp &= m_nBattlePoint 					== arg.m_nBattlePoint;
			comp &= m_nUserGold						== arg.m_nUserGold;
			comp &= m_nUserManaStone				== arg.m_nUserManaStone;
			comp &= m_nUserSoul						== arg.m_nUserSoul;
			comp &= m_nMiniGamePoint				== arg.m_nMiniGamePoint;
			comp &= m_nLeaderHeroIndex				== arg.m_nLeaderHeroIndex;
			comp &= m_byDBIndex						== arg.m_byDBIndex;
			return comp;
		}

		public override void WritePacket (ReaL.Packet packet)
		{
			ReaL.Protocol.Write (packet, this);
			Write (packet, this);
		}

		public override void ReadPacket (ReaL.Packet packet)
		{
			BattleUserData tmp = this;
			Read (packet, ref tmp);
		}

		/// <summary>
		/// The order is identity, nickname, level, battle point, gold, mana stone, soul, mini-game
		/// point, leader hero index, then the DB index byte. The nickname is second, so the
		/// position of every later field depends on how the string overload encodes it.
		/// </summary>
		public static void Write (ReaL.Packet packet, BattleUserData arg)
		{
			ReaL.Protocol.Write (packet, arg.m_nIdentity);
			ReaL.Protocol.Write (packet, arg.m_szUserNick);
			ReaL.Protocol.Write (packet, arg.m_wLevel);
			ReaL.Protocol.Write (packet, arg.m_nBattlePoint);
			ReaL.Protocol.Write (packet, arg.m_nUserGold);
			ReaL.Protocol.Write (packet, arg.m_nUserManaStone);
			ReaL.Protocol.Write (packet, arg.m_nUserSoul);
			ReaL.Protocol.Write (packet, arg.m_nMiniGamePoint);
			ReaL.Protocol.Write (packet, arg.m_nLeaderHeroIndex);
			ReaL.Protocol.Write (packet, arg.m_byDBIndex);
		}

		/// <summary>
		/// Reads back in the same order as Write, and the nickname is read by ref straight into the
		/// field, replacing the earlier string.
		/// </summary>
		public static void Read (ReaL.Packet packet, ref BattleUserData arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nIdentity);
			ReaL.Protocol.Read (packet, ref arg.m_szUserNick);
			ReaL.Protocol.Read (packet, ref arg.m_wLevel);
			ReaL.Protocol.Read (packet, ref arg.m_nBattlePoint);
			ReaL.Protocol.Read (packet, ref arg.m_nUserGold);
			ReaL.Protocol.Read (packet, ref arg.m_nUserManaStone);
			ReaL.Protocol.Read (packet, ref arg.m_nUserSoul);
			ReaL.Protocol.Read (packet, ref arg.m_nMiniGamePoint);
			ReaL.Protocol.Read (packet, ref arg.m_nLeaderHeroIndex);
			ReaL.Protocol.Read (packet, ref arg.m_byDBIndex);
		}

		public new class Factory : ReaL.ProtocolFactory
		{
			public static Int64 count = 0;

			public Factory ()
			{
			}

			public static BattleUserData.Factory selfInstance = null;

			public new static void Init ()
			{
				// Registered with number 25, the last of the numbers used in this file.
				selfInstance = (BattleUserData.Factory)ReaL.ProtocolBroker.registProtocolFactory ("WD_Struct", 25, new BattleUserData.Factory ());
			}

			public static new BattleUserData.Factory Instance ()
			{
				return selfInstance;
			}

			public override string repository_id ()
			{
				return "WD_Struct.BattleUserData";
			}

			public override ReaL.Protocol Create ()
			{
				return new BattleUserData ();
			}
		}
	}
}
