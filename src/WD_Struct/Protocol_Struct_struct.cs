using System;
using ReaL;

namespace WD_Struct
{
	/// <summary>
	/// Reward message. The wire layout is the field order used in Write and Read, not the
	/// declaration order. m_kPointInfo goes first on the wire even though it is declared last.
	/// </summary>
	[System.Serializable]
	public class QuestReward : ReaL.Protocol
	{
		public int m_dwRewardItemIndex;
		public int m_dwRewardItemCount;
		public UserPointInfo m_kPointInfo = new UserPointInfo();

		public QuestReward() {}

		/// <summary>
		/// Create protocol instance.
		/// </summary>
		static public QuestReward CreateInstance()
		{
			// Factory.Init must run before this. Until then Instance() returns null, and
			// getProtocol throws a NullReferenceException. The instance comes from the factory's
			// getProtocol, so callers should not assume a fresh constructor call.
			return (QuestReward)(QuestReward.Factory.Instance().getProtocol());
		}

		/// <summary>
		/// Create instance.
		///   for override base method ReaL.Protocol.Create.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new QuestReward();
		} // Create

		/// <summary>
		/// Return protocol repository id.
		///   for override base method ReaL.Protocol.repository_id.
		/// </summary>
		public override string repository_id()
		{
			// Must stay identical to Factory.repository_id, because both name the same registered
			// protocol.
			return "WD_Struct.QuestReward";
		} // repository_id

		public override void Init()
		{
			// Resets the object through the static overload, so pooled or reused instances start
			// from the same defaults as new ones.
			Init(this);
		} // Init

		/// <summary>
		/// Initialize WD_Struct.QuestReward to default value.
		/// </summary>
		static public void Init(QuestReward self)
		{
			((WD_Struct.UserPointInfo)self.m_kPointInfo).Init();
			// Nested members are reset in place rather than replaced, so references held to
			// m_kPointInfo stay valid.
			self.m_dwRewardItemIndex = 0;
			self.m_dwRewardItemCount = 0;
		} // Init

		/// <summary>
		/// Return protocol factory object.
		///   for override base method ReaL.Protocol.factoryObject.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return QuestReward.Factory.Instance();
		} // factoryObject

		/// <summary>
		/// Copy arg's values to this.
		/// </summary>
		public void CopyFrom(QuestReward arg)
		{
			// Copies into the existing nested object instead of taking arg's reference, so the two
			// messages never share a UserPointInfo. A null arg throws before any field is copied.
			m_kPointInfo.CopyFrom((WD_Struct.UserPointInfo) arg.m_kPointInfo);
			m_dwRewardItemIndex = arg.m_dwRewardItemIndex;
			m_dwRewardItemCount = arg.m_dwRewardItemCount;
		} // CopyFrom

		/// <summary>
		/// Compare arg's values and this's values
		///   if it is same return true(1).
		/// </summary>
		public bool Compare(QuestReward arg)
		{
			// Uses &= rather than &&, so every field is compared even after a mismatch. The result
			// is true only if all fields match. A null arg throws.
			bool bCompare = true;
			bCompare &= m_kPointInfo.Compare((WD_Struct.UserPointInfo) arg.m_kPointInfo);
			bCompare &= m_dwRewardItemIndex == arg.m_dwRewardItemIndex;
			bCompare &= m_dwRewardItemCount == arg.m_dwRewardItemCount;
			return bCompare;
		} // Compare

		/// <summary>
		/// Write all member variable to packet.
		///   for override base method ReaL.Protocol.WritePacket.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			// The base protocol data is written ahead of this type's fields. The static Write
			// below appends only the fields.
			ReaL.Protocol.Write(packet, (ReaL.Protocol) this);
			Write(packet, this);
		} // WritePacket

		/// <summary>
		/// Read all member variable from packet.
		///   for override base method ReaL.Protocol.ReadPacket.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			// A local copy is needed because `this` cannot be passed by ref in a class. Read fills
			// the same object, since it only assigns through arg's fields.
			QuestReward self = this;
			Read(packet, ref self);
		} // ReadPacket

		/// <summary>
		/// Write arg to packet's stream from last position.
		/// </summary>
		static public void Write(ReaL.Packet packet, QuestReward arg)
		{
			// Read must consume fields in exactly this order with the same types. Reordering one
			// side shifts every later value.
			WD_Struct.UserPointInfo.Write(packet, arg.m_kPointInfo);
			ReaL.Protocol.Write(packet, arg.m_dwRewardItemIndex);
			ReaL.Protocol.Write(packet, arg.m_dwRewardItemCount);
		} // Write

		/// <summary>
		/// Read arg from packet's stream from last read position.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref QuestReward arg)
		{
			// Mirrors Write field for field. Adding a field means adding it to Init, CopyFrom,
			// Compare, Write and Read together.
			WD_Struct.UserPointInfo.Read(packet, ref arg.m_kPointInfo);
			ReaL.Protocol.Read(packet, ref arg.m_dwRewardItemIndex);
			ReaL.Protocol.Read(packet, ref arg.m_dwRewardItemCount);
		} // Read

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
		
			public Factory() {}

			static public QuestReward.Factory selfInstance = null;
			static public void Init()
			{
				// Registers under the "WD_Struct" group with id 41. The id must be unique within
				// the group and agree with the peer that decodes it. Calling Init again replaces
				// selfInstance with whatever the broker returns.
				QuestReward.Factory.selfInstance = (QuestReward.Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)41/*QuestReward*/, new QuestReward.Factory()));
			} // Init

			static public QuestReward.Factory Instance()
			{
				// Null until Init has run.
				return QuestReward.Factory.selfInstance;
			} // Instance

			public override string repository_id()
			{
				return "WD_Struct.QuestReward";
			} // repository_id

			public override ReaL.Protocol Create()
			{
				return new QuestReward();
			} // Create
		}; // Factory
	}; // class QuestReward


	/// <summary>
	/// Placement of an owned hero. The hero is identified by a 64-bit unique key, unlike the rented
	/// hero, which carries no key.
	/// </summary>
	[System.Serializable]
	public class HeroPlacementInfo : ReaL.Protocol
	{
		public int m_nBuildingIdentity;
		public long m_nHeroUniqueKey;
		public int m_nHeroIndex;
		/// <summary>
		/// Level, grade and transcendence are bytes, so each holds 0 to 255 and is written as a
		/// single byte. A wider value assigned by a cast wraps, for example 300 becomes 44.
		/// </summary>
		public byte m_nHeroLevel;
		public byte m_nHeroGrade;
		public byte m_nTranscendenceLevel;
		public NetFloatPos m_kPos = new NetFloatPos();
		/// <summary>
		/// Gem slots here are a LongList, while RentHeroPlacementInfo uses GemSlotList, so the two
		/// messages encode their slots differently.
		/// </summary>
		public LongList m_kGemSlotList = new LongList();

		public HeroPlacementInfo() {}

		/// <summary>
		/// Create protocol instance.
		/// </summary>
		static public HeroPlacementInfo CreateInstance()
		{
			return (HeroPlacementInfo)(HeroPlacementInfo.Factory.Instance().getProtocol());
		}

		/// <summary>
		/// Create instance.
		///   for override base method ReaL.Protocol.Create.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new HeroPlacementInfo();
		} // Create

		/// <summary>
		/// Return protocol repository id.
		///   for override base method ReaL.Protocol.repository_id.
		/// </summary>
		public override string repository_id()
		{
			return "WD_Struct.HeroPlacementInfo";
		} // repository_id

		public override void Init()
		{
			Init(this);
		} // Init

		/// <summary>
		/// Initialize WD_Struct.HeroPlacementInfo to default value.
		/// </summary>
		static public void Init(HeroPlacementInfo self)
		{
			self.m_nBuildingIdentity = 0;
			self.m_nHeroUniqueKey = 0L;
			self.m_nHeroIndex = 0;
			self.m_nHeroLevel = 0;
			self.m_nHeroGrade = 0;
			self.m_nTranscendenceLevel = 0;
			((WD_Struct.NetFloatPos)self.m_kPos).Init();
			((WD_Struct.LongList)self.m_kGemSlotList).Init();
		} // Init

		/// <summary>
		/// Return protocol factory object.
		///   for override base method ReaL.Protocol.factoryObject.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return HeroPlacementInfo.Factory.Instance();
		} // factoryObject

		/// <summary>
		/// Copy arg's values to this.
		/// </summary>
		public void CopyFrom(HeroPlacementInfo arg)
		{
			m_nBuildingIdentity = arg.m_nBuildingIdentity;
			m_nHeroUniqueKey = arg.m_nHeroUniqueKey;
			m_nHeroIndex = arg.m_nHeroIndex;
			m_nHeroLevel = arg.m_nHeroLevel;
			m_nHeroGrade = arg.m_nHeroGrade;
			m_nTranscendenceLevel = arg.m_nTranscendenceLevel;
			// Nested objects are copied by value into this instance's own members. Afterwards,
			// changing arg's position or list does not affect this.
			m_kPos.CopyFrom((WD_Struct.NetFloatPos) arg.m_kPos);
			m_kGemSlotList.CopyFrom((WD_Struct.LongList) arg.m_kGemSlotList);
		} // CopyFrom

		/// <summary>
		/// Compare arg's values and this's values
		///   if it is same return true(1).
		/// </summary>
		public bool Compare(HeroPlacementInfo arg)
		{
			bool bCompare = true;
			bCompare &= m_nBuildingIdentity == arg.m_nBuildingIdentity;
			bCompare &= m_nHeroUniqueKey == arg.m_nHeroUniqueKey;
			bCompare &= m_nHeroIndex == arg.m_nHeroIndex;
			bCompare &= m_nHeroLevel == arg.m_nHeroLevel;
			bCompare &= m_nHeroGrade == arg.m_nHeroGrade;
			bCompare &= m_nTranscendenceLevel == arg.m_nTranscendenceLevel;
			bCompare &= m_kPos.Compare((WD_Struct.NetFloatPos) arg.m_kPos);
			// The gem list comparison depends on LongList.Compare, including how it treats
			// differing lengths.
			bCompare &= m_kGemSlotList.Compare((WD_Struct.LongList) arg.m_kGemSlotList);
			return bCompare;
		} // Compare

		/// <summary>
		/// Write all member variable to packet.
		///   for override base method ReaL.Protocol.WritePacket.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol) this);
			Write(packet, this);
		} // WritePacket

		/// <summary>
		/// Read all member variable from packet.
		///   for override base method ReaL.Protocol.ReadPacket.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			HeroPlacementInfo self = this;
			Read(packet, ref self);
		} // ReadPacket

		/// <summary>
		/// Write arg to packet's stream from last position.
		/// </summary>
		static public void Write(ReaL.Packet packet, HeroPlacementInfo arg)
		{
			// The order written is building id, unique key, index, level, grade, transcendence,
			// position, gem slots. Read must follow the same sequence.
			ReaL.Protocol.Write(packet, arg.m_nBuildingIdentity);
			ReaL.Protocol.Write(packet, arg.m_nHeroUniqueKey);
			ReaL.Protocol.Write(packet, arg.m_nHeroIndex);
			ReaL.Protocol.Write(packet, arg.m_nHeroLevel);
			ReaL.Protocol.Write(packet, arg.m_nHeroGrade);
			ReaL.Protocol.Write(packet, arg.m_nTranscendenceLevel);
			WD_Struct.NetFloatPos.Write(packet, arg.m_kPos);
			WD_Struct.LongList.Write(packet, arg.m_kGemSlotList);
		} // Write

		/// <summary>
		/// Read arg from packet's stream from last read position.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref HeroPlacementInfo arg)
		{
			// The int, long and byte reads must match the widths used in Write, or every later
			// field is misaligned.
			ReaL.Protocol.Read(packet, ref arg.m_nBuildingIdentity);
			ReaL.Protocol.Read(packet, ref arg.m_nHeroUniqueKey);
			ReaL.Protocol.Read(packet, ref arg.m_nHeroIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nHeroLevel);
			ReaL.Protocol.Read(packet, ref arg.m_nHeroGrade);
			ReaL.Protocol.Read(packet, ref arg.m_nTranscendenceLevel);
			WD_Struct.NetFloatPos.Read(packet, ref arg.m_kPos);
			WD_Struct.LongList.Read(packet, ref arg.m_kGemSlotList);
		} // Read

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
		
			public Factory() {}

			static public HeroPlacementInfo.Factory selfInstance = null;
			static public void Init()
			{
				// Registration id 42 in the "WD_Struct" group.
				HeroPlacementInfo.Factory.selfInstance = (HeroPlacementInfo.Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)42/*HeroPlacementInfo*/, new HeroPlacementInfo.Factory()));
			} // Init

			static public HeroPlacementInfo.Factory Instance()
			{
				return HeroPlacementInfo.Factory.selfInstance;
			} // Instance

			public override string repository_id()
			{
				return "WD_Struct.HeroPlacementInfo";
			} // repository_id

			public override ReaL.Protocol Create()
			{
				return new HeroPlacementInfo();
			} // Create
		}; // Factory
	}; // class HeroPlacementInfo


	/// <summary>
	/// Soldier placement. Every field is one byte, so the message body is three bytes and each
	/// coordinate ranges from 0 to 255.
	/// </summary>
	[System.Serializable]
	public class SoldierPlacementInfo : ReaL.Protocol
	{
		public byte m_nSoldierAutoIndex;
		/// <summary>
		/// Despite the k prefix these are plain bytes, not nested objects. They are copied and
		/// compared by value.
		/// </summary>
		public byte m_kPosX;
		public byte m_kPosY;

		public SoldierPlacementInfo() {}

		/// <summary>
		/// Create protocol instance.
		/// </summary>
		static public SoldierPlacementInfo CreateInstance()
		{
			return (SoldierPlacementInfo)(SoldierPlacementInfo.Factory.Instance().getProtocol());
		}

		/// <summary>
		/// Create instance.
		///   for override base method ReaL.Protocol.Create.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new SoldierPlacementInfo();
		} // Create

		/// <summary>
		/// Return protocol repository id.
		///   for override base method ReaL.Protocol.repository_id.
		/// </summary>
		public override string repository_id()
		{
			return "WD_Struct.SoldierPlacementInfo";
		} // repository_id

		public override void Init()
		{
			Init(this);
		} // Init

		/// <summary>
		/// Initialize WD_Struct.SoldierPlacementInfo to default value.
		/// </summary>
		static public void Init(SoldierPlacementInfo self)
		{
			self.m_nSoldierAutoIndex = 0;
			self.m_kPosX = 0;
			self.m_kPosY = 0;
		} // Init

		/// <summary>
		/// Return protocol factory object.
		///   for override base method ReaL.Protocol.factoryObject.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return SoldierPlacementInfo.Factory.Instance();
		} // factoryObject

		/// <summary>
		/// Copy arg's values to this.
		/// </summary>
		public void CopyFrom(SoldierPlacementInfo arg)
		{
			m_nSoldierAutoIndex = arg.m_nSoldierAutoIndex;
			m_kPosX = arg.m_kPosX;
			m_kPosY = arg.m_kPosY;
		} // CopyFrom

		/// <summary>
		/// Compare arg's values and this's values
		///   if it is same return true(1).
		/// </summary>
		public bool Compare(SoldierPlacementInfo arg)
		{
			bool bCompare = true;
			bCompare &= m_nSoldierAutoIndex == arg.m_nSoldierAutoIndex;
			bCompare &= m_kPosX == arg.m_kPosX;
			bCompare &= m_kPosY == arg.m_kPosY;
			return bCompare;
		} // Compare

		/// <summary>
		/// Write all member variable to packet.
		///   for override base method ReaL.Protocol.WritePacket.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol) this);
			Write(packet, this);
		} // WritePacket

		/// <summary>
		/// Read all member variable from packet.
		///   for override base method ReaL.Protocol.ReadPacket.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			SoldierPlacementInfo self = this;
			Read(packet, ref self);
		} // ReadPacket

		/// <summary>
		/// Write arg to packet's stream from last position.
		/// </summary>
		static public void Write(ReaL.Packet packet, SoldierPlacementInfo arg)
		{
			// The order is auto index, then X, then Y. Swapping X and Y on one side only would
			// silently transpose positions.
			ReaL.Protocol.Write(packet, arg.m_nSoldierAutoIndex);
			ReaL.Protocol.Write(packet, arg.m_kPosX);
			ReaL.Protocol.Write(packet, arg.m_kPosY);
		} // Write

		/// <summary>
		/// Read arg from packet's stream from last read position.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref SoldierPlacementInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nSoldierAutoIndex);
			ReaL.Protocol.Read(packet, ref arg.m_kPosX);
			ReaL.Protocol.Read(packet, ref arg.m_kPosY);
		} // Read

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
		
			public Factory() {}

			static public SoldierPlacementInfo.Factory selfInstance = null;
			static public void Init()
			{
				// Registration id 43 in the "WD_Struct" group.
				SoldierPlacementInfo.Factory.selfInstance = (SoldierPlacementInfo.Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)43/*SoldierPlacementInfo*/, new SoldierPlacementInfo.Factory()));
			} // Init

			static public SoldierPlacementInfo.Factory Instance()
			{
				return SoldierPlacementInfo.Factory.selfInstance;
			} // Instance

			public override string repository_id()
			{
				return "WD_Struct.SoldierPlacementInfo";
			} // repository_id

			public override ReaL.Protocol Create()
			{
				return new SoldierPlacementInfo();
			} // Create
		}; // Factory
	}; // class SoldierPlacementInfo


	/// <summary>
	/// Placement of a rented hero. Unlike HeroPlacementInfo it has no building identity and no
	/// unique key, so its layout is shorter and not interchangeable with that message.
	/// </summary>
	[System.Serializable]
	public class RentHeroPlacementInfo : ReaL.Protocol
	{
		public int m_nHeroIndex;
		public byte m_nHeroLevel;
		public byte m_nHeroGrade;
		/// <summary>
		/// A byte, so 0 to 255, matching HeroPlacementInfo's transcendence width.
		/// </summary>
		public byte m_byTranscendenceLevel;
		public NetFloatPos m_kPos = new NetFloatPos();
		/// <summary>
		/// GemSlotList, a different type from HeroPlacementInfo's LongList gem slots.
		/// </summary>
		public GemSlotList m_kGemSlotList = new GemSlotList();

		public RentHeroPlacementInfo() {}

		/// <summary>
		/// Create protocol instance.
		/// </summary>
		static public RentHeroPlacementInfo CreateInstance()
		{
			return (RentHeroPlacementInfo)(RentHeroPlacementInfo.Factory.Instance().getProtocol());
		}

		/// <summary>
		/// Create instance.
		///   for override base method ReaL.Protocol.Create.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new RentHeroPlacementInfo();
		} // Create

		/// <summary>
		/// Return protocol repository id.
		///   for override base method ReaL.Protocol.repository_id.
		/// </summary>
		public override string repository_id()
		{
			return "WD_Struct.RentHeroPlacementInfo";
		} // repository_id

		public override void Init()
		{
			Init(this);
		} // Init

		/// <summary>
		/// Initialize WD_Struct.RentHeroPlacementInfo to default value.
		/// </summary>
		static public void Init(RentHeroPlacementInfo self)
		{
			self.m_nHeroIndex = 0;
			self.m_nHeroLevel = 0;
			self.m_nHeroGrade = 0;
			self.m_byTranscendenceLevel = 0;
			((WD_Struct.NetFloatPos)self.m_kPos).Init();
			((WD_Struct.GemSlotList)self.m_kGemSlotList).Init();
		} // Init

		/// <summary>
		/// Return protocol factory object.
		///   for override base method ReaL.Protocol.factoryObject.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return RentHeroPlacementInfo.Factory.Instance();
		} // factoryObject

		/// <summary>
		/// Copy arg's values to this.
		/// </summary>
		public void CopyFrom(RentHeroPlacementInfo arg)
		{
			m_nHeroIndex = arg.m_nHeroIndex;
			m_nHeroLevel = arg.m_nHeroLevel;
			m_nHeroGrade = arg.m_nHeroGrade;
			m_byTranscendenceLevel = arg.m_byTranscendenceLevel;
			m_kPos.CopyFrom((WD_Struct.NetFloatPos) arg.m_kPos);
			m_kGemSlotList.CopyFrom((WD_Struct.GemSlotList) arg.m_kGemSlotList);
		} // CopyFrom

		/// <summary>
		/// Compare arg's values and this's values
		///   if it is same return true(1).
		/// </summary>
		public bool Compare(RentHeroPlacementInfo arg)
		{
			bool bCompare = true;
			bCompare &= m_nHeroIndex == arg.m_nHeroIndex;
			bCompare &= m_nHeroLevel == arg.m_nHeroLevel;
			bCompare &= m_nHeroGrade == arg.m_nHeroGrade;
			bCompare &= m_byTranscendenceLevel == arg.m_byTranscendenceLevel;
			bCompare &= m_kPos.Compare((WD_Struct.NetFloatPos) arg.m_kPos);
			bCompare &= m_kGemSlotList.Compare((WD_Struct.GemSlotList) arg.m_kGemSlotList);
			return bCompare;
		} // Compare

		/// <summary>
		/// Write all member variable to packet.
		///   for override base method ReaL.Protocol.WritePacket.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol) this);
			Write(packet, this);
		} // WritePacket

		/// <summary>
		/// Read all member variable from packet.
		///   for override base method ReaL.Protocol.ReadPacket.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			RentHeroPlacementInfo self = this;
			Read(packet, ref self);
		} // ReadPacket

		/// <summary>
		/// Write arg to packet's stream from last position.
		/// </summary>
		static public void Write(ReaL.Packet packet, RentHeroPlacementInfo arg)
		{
			// The order is index, level, grade, transcendence, position, gem slots. The three
			// bytes sit between the int index and the nested position.
			ReaL.Protocol.Write(packet, arg.m_nHeroIndex);
			ReaL.Protocol.Write(packet, arg.m_nHeroLevel);
			ReaL.Protocol.Write(packet, arg.m_nHeroGrade);
			ReaL.Protocol.Write(packet, arg.m_byTranscendenceLevel);
			WD_Struct.NetFloatPos.Write(packet, arg.m_kPos);
			WD_Struct.GemSlotList.Write(packet, arg.m_kGemSlotList);
		} // Write

		/// <summary>
		/// Read arg from packet's stream from last read position.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref RentHeroPlacementInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nHeroIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nHeroLevel);
			ReaL.Protocol.Read(packet, ref arg.m_nHeroGrade);
			ReaL.Protocol.Read(packet, ref arg.m_byTranscendenceLevel);
			WD_Struct.NetFloatPos.Read(packet, ref arg.m_kPos);
			WD_Struct.GemSlotList.Read(packet, ref arg.m_kGemSlotList);
		} // Read

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
		
			public Factory() {}

			static public RentHeroPlacementInfo.Factory selfInstance = null;
			static public void Init()
			{
				// Registration id 44 in the "WD_Struct" group.
				RentHeroPlacementInfo.Factory.selfInstance = (RentHeroPlacementInfo.Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)44/*RentHeroPlacementInfo*/, new RentHeroPlacementInfo.Factory()));
			} // Init

			static public RentHeroPlacementInfo.Factory Instance()
			{
				return RentHeroPlacementInfo.Factory.selfInstance;
			} // Instance

			public override string repository_id()
			{
				return "WD_Struct.RentHeroPlacementInfo";
			} // repository_id

			public override ReaL.Protocol Create()
			{
				return new RentHeroPlacementInfo();
			} // Create
		}; // Factory
	}; // class RentHeroPlacementInfo


	/// <summary>
	/// Stage result: the stage index plus a list with one byte per mission entry.
	/// </summary>
	[System.Serializable]
	public class StageBattleInfo : ReaL.Protocol
	{
		public int m_nStageIndex;
		/// <summary>
		/// A nested list reset, copied and compared through ByteList. An empty list is still
		/// written and read through ByteList's own encoding.
		/// </summary>
		public ByteList m_MissionClears = new ByteList();

		public StageBattleInfo() {}

		/// <summary>
		/// Create protocol instance.
		/// </summary>
		static public StageBattleInfo CreateInstance()
		{
			return (StageBattleInfo)(StageBattleInfo.Factory.Instance().getProtocol());
		}

		/// <summary>
		/// Create instance.
		///   for override base method ReaL.Protocol.Create.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new StageBattleInfo();
		} // Create

		/// <summary>
		/// Return protocol repository id.
		///   for override base method ReaL.Protocol.repository_id.
		/// </summary>
		public override string repository_id()
		{
			return "WD_Struct.StageBattleInfo";
		} // repository_id

		public override void Init()
		{
			Init(this);
		} // Init

		/// <summary>
		/// Initialize WD_Struct.StageBattleInfo to default value.
		/// </summary>
		static public void Init(StageBattleInfo self)
		{
			// The list is cleared in place rather than replaced, so the reference stays the same
			// across Init.
			self.m_nStageIndex = 0;
			((WD_Struct.ByteList)self.m_MissionClears).Init();
		} // Init

		/// <summary>
		/// Return protocol factory object.
		///   for override base method ReaL.Protocol.factoryObject.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return StageBattleInfo.Factory.Instance();
		} // factoryObject

		/// <summary>
		/// Copy arg's values to this.
		/// </summary>
		public void CopyFrom(StageBattleInfo arg)
		{
			m_nStageIndex = arg.m_nStageIndex;
			m_MissionClears.CopyFrom((WD_Struct.ByteList) arg.m_MissionClears);
		} // CopyFrom

		/// <summary>
		/// Compare arg's values and this's values
		///   if it is same return true(1).
		/// </summary>
		public bool Compare(StageBattleInfo arg)
		{
			bool bCompare = true;
			bCompare &= m_nStageIndex == arg.m_nStageIndex;
			bCompare &= m_MissionClears.Compare((WD_Struct.ByteList) arg.m_MissionClears);
			return bCompare;
		} // Compare

		/// <summary>
		/// Write all member variable to packet.
		///   for override base method ReaL.Protocol.WritePacket.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol) this);
			Write(packet, this);
		} // WritePacket

		/// <summary>
		/// Read all member variable from packet.
		///   for override base method ReaL.Protocol.ReadPacket.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			StageBattleInfo self = this;
			Read(packet, ref self);
		} // ReadPacket

		/// <summary>
		/// Write arg to packet's stream from last position.
		/// </summary>
		static public void Write(ReaL.Packet packet, StageBattleInfo arg)
		{
			// The stage index precedes the mission list. ByteList.Read relies on its own encoding
			// to know where the list ends.
			ReaL.Protocol.Write(packet, arg.m_nStageIndex);
			WD_Struct.ByteList.Write(packet, arg.m_MissionClears);
		} // Write

		/// <summary>
		/// Read arg from packet's stream from last read position.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref StageBattleInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nStageIndex);
			WD_Struct.ByteList.Read(packet, ref arg.m_MissionClears);
		} // Read

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
		
			public Factory() {}

			static public StageBattleInfo.Factory selfInstance = null;
			static public void Init()
			{
				// Registration id 45 in the "WD_Struct" group.
				StageBattleInfo.Factory.selfInstance = (StageBattleInfo.Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)45/*StageBattleInfo*/, new StageBattleInfo.Factory()));
			} // Init

			static public StageBattleInfo.Factory Instance()
			{
				return StageBattleInfo.Factory.selfInstance;
			} // Instance

			public override string repository_id()
			{
				return "WD_Struct.StageBattleInfo";
			} // repository_id

			public override ReaL.Protocol Create()
			{
				return new StageBattleInfo();
			} // Create
		}; // Factory
	}; // class StageBattleInfo


	/// <summary>
	/// Gem equipment for one unit. eType says what kind of unit m_nUnitIndex refers to.
	/// </summary>
	[System.Serializable]
	public class GemEquipInfo : ReaL.Protocol
	{
		public int m_nUnitIndex;
		public WD_Define.GEM_EQUIPMENT_UNIT_TYPE eType;
		public GemSlotList m_kGemSlotList = new GemSlotList();

		public GemEquipInfo() {}

		/// <summary>
		/// Create protocol instance.
		/// </summary>
		static public GemEquipInfo CreateInstance()
		{
			return (GemEquipInfo)(GemEquipInfo.Factory.Instance().getProtocol());
		}

		/// <summary>
		/// Create instance.
		///   for override base method ReaL.Protocol.Create.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GemEquipInfo();
		} // Create

		/// <summary>
		/// Return protocol repository id.
		///   for override base method ReaL.Protocol.repository_id.
		/// </summary>
		public override string repository_id()
		{
			return "WD_Struct.GemEquipInfo";
		} // repository_id

		public override void Init()
		{
			Init(this);
		} // Init

		/// <summary>
		/// Initialize WD_Struct.GemEquipInfo to default value.
		/// </summary>
		static public void Init(GemEquipInfo self)
		{
			self.m_nUnitIndex = 0;
			// The default unit type after Init is GU_HERO.
			self.eType = WD_Define.GEM_EQUIPMENT_UNIT_TYPE.GU_HERO;
			((WD_Struct.GemSlotList)self.m_kGemSlotList).Init();
		} // Init

		/// <summary>
		/// Return protocol factory object.
		///   for override base method ReaL.Protocol.factoryObject.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return GemEquipInfo.Factory.Instance();
		} // factoryObject

		/// <summary>
		/// Copy arg's values to this.
		/// </summary>
		public void CopyFrom(GemEquipInfo arg)
		{
			m_nUnitIndex = arg.m_nUnitIndex;
			eType = arg.eType;
			m_kGemSlotList.CopyFrom((WD_Struct.GemSlotList) arg.m_kGemSlotList);
		} // CopyFrom

		/// <summary>
		/// Compare arg's values and this's values
		///   if it is same return true(1).
		/// </summary>
		public bool Compare(GemEquipInfo arg)
		{
			bool bCompare = true;
			bCompare &= m_nUnitIndex == arg.m_nUnitIndex;
			bCompare &= eType == arg.eType;
			bCompare &= m_kGemSlotList.Compare((WD_Struct.GemSlotList) arg.m_kGemSlotList);
			return bCompare;
		} // Compare

		/// <summary>
		/// Write all member variable to packet.
		///   for override base method ReaL.Protocol.WritePacket.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol) this);
			Write(packet, this);
		} // WritePacket

		/// <summary>
		/// Read all member variable from packet.
		///   for override base method ReaL.Protocol.ReadPacket.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			GemEquipInfo self = this;
			Read(packet, ref self);
		} // ReadPacket

		/// <summary>
		/// Write arg to packet's stream from last position.
		/// </summary>
		static public void Write(ReaL.Packet packet, GemEquipInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nUnitIndex);
			// The enum goes on the wire as a char, not as its underlying int. Any enum value
			// outside char's range would be truncated by this cast.
			ReaL.Protocol.Write(packet, (char) arg.eType);
			WD_Struct.GemSlotList.Write(packet, arg.m_kGemSlotList);
		} // Write

		/// <summary>
		/// Read arg from packet's stream from last read position.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref GemEquipInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nUnitIndex);
			// The value is read into a char first because a ref argument must be a variable of the
			// exact type. It is then cast back to the enum. An unknown numeric value still
			// produces an enum value with no matching name rather than an error.
			char eTypeTemp = '\0';
			ReaL.Protocol.Read(packet, ref eTypeTemp);
			arg.eType = (WD_Define.GEM_EQUIPMENT_UNIT_TYPE) eTypeTemp;
			WD_Struct.GemSlotList.Read(packet, ref arg.m_kGemSlotList);
		} // Read

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
		
			public Factory() {}

			static public GemEquipInfo.Factory selfInstance = null;
			static public void Init()
			{
				// Registration id 46 in the "WD_Struct" group.
				GemEquipInfo.Factory.selfInstance = (GemEquipInfo.Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)46/*GemEquipInfo*/, new GemEquipInfo.Factory()));
			} // Init

			static public GemEquipInfo.Factory Instance()
			{
				return GemEquipInfo.Factory.selfInstance;
			} // Instance

			public override string repository_id()
			{
				return "WD_Struct.GemEquipInfo";
			} // repository_id

			public override ReaL.Protocol Create()
			{
				return new GemEquipInfo();
			} // Create
		}; // Factory
	}; // class GemEquipInfo


	/// <summary>
	/// Leader hero summary: an int index followed by three single-byte values, each ranging from 0
	/// to 255.
	/// </summary>
	[System.Serializable]
	public class LeaderHeroInfo : ReaL.Protocol
	{
		public int m_nLeaderHeroIndex;
		public byte m_nLeaderHeroLevel;
		public byte m_nLeaderHeroGrade;
		public byte m_byTranscendenceLevel;

		public LeaderHeroInfo() {}

		/// <summary>
		/// Create protocol instance.
		/// </summary>
		static public LeaderHeroInfo CreateInstance()
		{
			return (LeaderHeroInfo)(LeaderHeroInfo.Factory.Instance().getProtocol());
		}

		/// <summary>
		/// Create instance.
		///   for override base method ReaL.Protocol.Create.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new LeaderHeroInfo();
		} // Create

		/// <summary>
		/// Return protocol repository id.
		///   for override base method ReaL.Protocol.repository_id.
		/// </summary>
		public override string repository_id()
		{
			return "WD_Struct.LeaderHeroInfo";
		} // repository_id

		public override void Init()
		{
			Init(this);
		} // Init

		/// <summary>
		/// Initialize WD_Struct.LeaderHeroInfo to default value.
		/// </summary>
		static public void Init(LeaderHeroInfo self)
		{
			self.m_nLeaderHeroIndex = 0;
			self.m_nLeaderHeroLevel = 0;
			self.m_nLeaderHeroGrade = 0;
			self.m_byTranscendenceLevel = 0;
		} // Init

		/// <summary>
		/// Return protocol factory object.
		///   for override base method ReaL.Protocol.factoryObject.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return LeaderHeroInfo.Factory.Instance();
		} // factoryObject

		/// <summary>
		/// Copy arg's values to this.
		/// </summary>
		public void CopyFrom(LeaderHeroInfo arg)
		{
			m_nLeaderHeroIndex = arg.m_nLeaderHeroIndex;
			m_nLeaderHeroLevel = arg.m_nLeaderHeroLevel;
			m_nLeaderHeroGrade = arg.m_nLeaderHeroGrade;
			m_byTranscendenceLevel = arg.m_byTranscendenceLevel;
		} // CopyFrom

		/// <summary>
		/// Compare arg's values and this's values
		///   if it is same return true(1).
		/// </summary>
		public bool Compare(LeaderHeroInfo arg)
		{
			bool bCompare = true;
			bCompare &= m_nLeaderHeroIndex == arg.m_nLeaderHeroIndex;
			bCompare &= m_nLeaderHeroLevel == arg.m_nLeaderHeroLevel;
			bCompare &= m_nLeaderHeroGrade == arg.m_nLeaderHeroGrade;
			bCompare &= m_byTranscendenceLevel == arg.m_byTranscendenceLevel;
			return bCompare;
		} // Compare

		/// <summary>
		/// Write all member variable to packet.
		///   for override base method ReaL.Protocol.WritePacket.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol) this);
			Write(packet, this);
		} // WritePacket

		/// <summary>
		/// Read all member variable from packet.
		///   for override base method ReaL.Protocol.ReadPacket.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			LeaderHeroInfo self = this;
			Read(packet, ref self);
		} // ReadPacket

		/// <summary>
		/// Write arg to packet's stream from last position.
		/// </summary>
		static public void Write(ReaL.Packet packet, LeaderHeroInfo arg)
		{
			// The order is index, level, grade, transcendence, which is 4 + 1 + 1 + 1 bytes if
			// ints are four bytes and bytes one.
			ReaL.Protocol.Write(packet, arg.m_nLeaderHeroIndex);
			ReaL.Protocol.Write(packet, arg.m_nLeaderHeroLevel);
			ReaL.Protocol.Write(packet, arg.m_nLeaderHeroGrade);
			ReaL.Protocol.Write(packet, arg.m_byTranscendenceLevel);
		} // Write

		/// <summary>
		/// Read arg from packet's stream from last read position.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref LeaderHeroInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nLeaderHeroIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nLeaderHeroLevel);
			ReaL.Protocol.Read(packet, ref arg.m_nLeaderHeroGrade);
			ReaL.Protocol.Read(packet, ref arg.m_byTranscendenceLevel);
		} // Read

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
		
			public Factory() {}

			static public LeaderHeroInfo.Factory selfInstance = null;
			static public void Init()
			{
				// Registration id 47 in the "WD_Struct" group.
				LeaderHeroInfo.Factory.selfInstance = (LeaderHeroInfo.Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)47/*LeaderHeroInfo*/, new LeaderHeroInfo.Factory()));
			} // Init

			static public LeaderHeroInfo.Factory Instance()
			{
				return LeaderHeroInfo.Factory.selfInstance;
			} // Instance

			public override string repository_id()
			{
				return "WD_Struct.LeaderHeroInfo";
			} // repository_id

			public override ReaL.Protocol Create()
			{
				return new LeaderHeroInfo();
			} // Create
		}; // Factory
	}; // class LeaderHeroInfo


	/// <summary>
	/// Altar hero. Unlike the other hero messages, level and grade are ints here, so they are
	/// written at int width and are not interchangeable with the byte fields elsewhere.
	/// </summary>
	[System.Serializable]
	public class AltarHeroInfo : ReaL.Protocol
	{
		public int m_nBDIdentity;
		public int m_nHeroIndex;
		public int m_nHeroLevel;
		public int m_nHeroGrade;

		public AltarHeroInfo() {}

		/// <summary>
		/// Create protocol instance.
		/// </summary>
		static public AltarHeroInfo CreateInstance()
		{
			return (AltarHeroInfo)(AltarHeroInfo.Factory.Instance().getProtocol());
		}

		/// <summary>
		/// Create instance.
		///   for override base method ReaL.Protocol.Create.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new AltarHeroInfo();
		} // Create

		/// <summary>
		/// Return protocol repository id.
		///   for override base method ReaL.Protocol.repository_id.
		/// </summary>
		public override string repository_id()
		{
			return "WD_Struct.AltarHeroInfo";
		} // repository_id

		public override void Init()
		{
			Init(this);
		} // Init

		/// <summary>
		/// Initialize WD_Struct.AltarHeroInfo to default value.
		/// </summary>
		static public void Init(AltarHeroInfo self)
		{
			self.m_nBDIdentity = 0;
			self.m_nHeroIndex = 0;
			self.m_nHeroLevel = 0;
			self.m_nHeroGrade = 0;
		} // Init

		/// <summary>
		/// Return protocol factory object.
		///   for override base method ReaL.Protocol.factoryObject.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return AltarHeroInfo.Factory.Instance();
		} // factoryObject

		/// <summary>
		/// Copy arg's values to this.
		/// </summary>
		public void CopyFrom(AltarHeroInfo arg)
		{
			m_nBDIdentity = arg.m_nBDIdentity;
			m_nHeroIndex = arg.m_nHeroIndex;
			m_nHeroLevel = arg.m_nHeroLevel;
			m_nHeroGrade = arg.m_nHeroGrade;
		} // CopyFrom

		/// <summary>
		/// Compare arg's values and this's values
		///   if it is same return true(1).
		/// </summary>
		public bool Compare(AltarHeroInfo arg)
		{
			bool bCompare = true;
			bCompare &= m_nBDIdentity == arg.m_nBDIdentity;
			bCompare &= m_nHeroIndex == arg.m_nHeroIndex;
			bCompare &= m_nHeroLevel == arg.m_nHeroLevel;
			bCompare &= m_nHeroGrade == arg.m_nHeroGrade;
			return bCompare;
		} // Compare

		/// <summary>
		/// Write all member variable to packet.
		///   for override base method ReaL.Protocol.WritePacket.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol) this);
			Write(packet, this);
		} // WritePacket

		/// <summary>
		/// Read all member variable from packet.
		///   for override base method ReaL.Protocol.ReadPacket.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			AltarHeroInfo self = this;
			Read(packet, ref self);
		} // ReadPacket

		/// <summary>
		/// Write arg to packet's stream from last position.
		/// </summary>
		static public void Write(ReaL.Packet packet, AltarHeroInfo arg)
		{
			// The order is building identity, index, level, grade, all int. Read must keep the
			// same order.
			ReaL.Protocol.Write(packet, arg.m_nBDIdentity);
			ReaL.Protocol.Write(packet, arg.m_nHeroIndex);
			ReaL.Protocol.Write(packet, arg.m_nHeroLevel);
			ReaL.Protocol.Write(packet, arg.m_nHeroGrade);
		} // Write

		/// <summary>
		/// Read arg from packet's stream from last read position.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref AltarHeroInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nBDIdentity);
			ReaL.Protocol.Read(packet, ref arg.m_nHeroIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nHeroLevel);
			ReaL.Protocol.Read(packet, ref arg.m_nHeroGrade);
		} // Read

		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;
		
			public Factory() {}

			static public AltarHeroInfo.Factory selfInstance = null;
			static public void Init()
			{
				// Registration id 48 in the "WD_Struct" group. Ids 41 to 48 are used by the types
				// in this file, one per type.
				AltarHeroInfo.Factory.selfInstance = (AltarHeroInfo.Factory)(ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", (int)48/*AltarHeroInfo*/, new AltarHeroInfo.Factory()));
			} // Init

			static public AltarHeroInfo.Factory Instance()
			{
				// Null until Init has run. CreateInstance and factoryObject depend on this.
				return AltarHeroInfo.Factory.selfInstance;
			} // Instance

			public override string repository_id()
			{
				return "WD_Struct.AltarHeroInfo";
			} // repository_id

			public override ReaL.Protocol Create()
			{
				return new AltarHeroInfo();
			} // Create
		}; // Factory
	}; // class AltarHeroInfo

} // WD_Struct
