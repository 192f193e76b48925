/*
 * Reply message describing a visited user: a 16-bit level, a 32-bit battle point value, and three
 * structures for a leader hero, a hero list and a building list. Every method walks the five
 * fields in one fixed order: level, battle point, leader hero, hero list, then building list.
 * Init, CopyFrom, Compare, Write and Read keep to this order, and the primitive fields are handled
 * directly while the structures handle themselves. WritePacket writes the base Protocol part
 * before the fields, and ReadPacket restores only the fields. Factory.Init must run before
 * CreateInstance or factoryObject.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolCommunity
{
	[System.Serializable]
	public class CSC_VISIT_USER_ACK : Protocol
	{
		/// <summary>
		/// Signed 16-bit, so it holds -32768 to 32767.
		/// </summary>
		public	System.Int16 m_wLevel;
		/// <summary>
		/// Signed 32-bit, written right after the level.
		/// </summary>
		public	System.Int32 m_nBattlePoint;
		/// <summary>
		/// The three structure fields are created with the message, so the delegating methods can
		/// use them without null checks.
		/// </summary>
		public	WD_Struct.LeaderHeroInfo m_kLeaderHeroInfo = new WD_Struct.LeaderHeroInfo();
		public	WD_Struct.VisitHeroList m_VisitHeroList = new WD_Struct.VisitHeroList();
		public	WD_Struct.VisitBuildingList m_VisitBuildingList = new WD_Struct.VisitBuildingList();

		//Constructor
		public	CSC_VISIT_USER_ACK(

		)
		{}

		//Static Instance Method
		public	static	CSC_VISIT_USER_ACK CreateInstance()
		{
			return (CSC_VISIT_USER_ACK)Factory.Instance().getProtocol();
		}

		//Create CSC_VISIT_USER_ACK Instance
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new	CSC_VISIT_USER_ACK();
		}

		public override	string	repository_id()
		{
			return "WD_ProtocolCommunity.CSC_VISIT_USER_ACK";
		}

		//초기화
		public override	void Init()
		{
			Init(this);
		}
		//static
		public static void Init(CSC_VISIT_USER_ACK self)
		{
			// Primitive fields are zeroed directly, while the structures are reset through their
			// own Init calls on the existing objects.
			self.m_wLevel = 0;
			self.m_nBattlePoint = 0;
			self.m_kLeaderHeroInfo.Init();
			self.m_VisitHeroList.Init();
			self.m_VisitBuildingList.Init();
		}

		//Get Factory
		public override ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		//Method
		public	void CopyFrom(CSC_VISIT_USER_ACK arg)
		{
			this.m_wLevel = arg.m_wLevel;
			this.m_nBattlePoint = arg.m_nBattlePoint;
			// The structures are copied through their own CopyFrom methods, so whether their
			// contents are shared depends on those types.
			this.m_kLeaderHeroInfo.CopyFrom(arg.m_kLeaderHeroInfo);
			this.m_VisitHeroList.CopyFrom(arg.m_VisitHeroList);
			this.m_VisitBuildingList.CopyFrom(arg.m_VisitBuildingList);
		}

		public	bool Compare(CSC_VISIT_USER_ACK arg)
		{
			bool isEqual = true;
			isEqual &= this.m_wLevel == arg.m_wLevel;
			isEqual &= this.m_nBattlePoint == arg.m_nBattlePoint;
			isEqual &= this.m_kLeaderHeroInfo.Compare(arg.m_kLeaderHeroInfo);
			isEqual &= this.m_VisitHeroList.Compare(arg.m_VisitHeroList);
			isEqual &= this.m_VisitBuildingList.Compare(arg.m_VisitBuildingList);
			// &= keeps evaluating after a mismatch, so all five checks always run; any single
			// false makes the result false.
			return isEqual;
		}

		// Serialize
		public override	void WritePacket(Packet packet)
		{
			Protocol.Write(packet, this);
			Write(packet, this);
		}

		// Deserialize
		public override	void ReadPacket(Packet packet)
		{
			CSC_VISIT_USER_ACK arg = this;
			// A local reference stands in for this, because this cannot be passed by ref.
			Read(packet, ref arg);
		}
		public static void Write(Packet packet, CSC_VISIT_USER_ACK arg)
		{
			// For example, level 12 then battle point 4500 are written as an Int16 and then an
			// Int32, before the structures. Read below must use the same order.
			ReaL.Protocol.Write(packet, arg.m_wLevel);
			ReaL.Protocol.Write(packet, arg.m_nBattlePoint);
			WD_Struct.LeaderHeroInfo.Write(packet, arg.m_kLeaderHeroInfo);
			WD_Struct.VisitHeroList.Write(packet, arg.m_VisitHeroList);
			WD_Struct.VisitBuildingList.Write(packet, arg.m_VisitBuildingList);
		}
		public static void Read(Packet packet, ref CSC_VISIT_USER_ACK arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_wLevel);
			ReaL.Protocol.Read(packet, ref arg.m_nBattlePoint);
			// Each structure field goes by ref, so a structure Read may replace the object held in
			// the field.
			WD_Struct.LeaderHeroInfo.Read(packet, ref arg.m_kLeaderHeroInfo);
			WD_Struct.VisitHeroList.Read(packet, ref arg.m_VisitHeroList);
			WD_Struct.VisitBuildingList.Read(packet, ref arg.m_VisitBuildingList);
		}

		public	class Factory : ProtocolFactory
		{
			public static long count = 0;
			public	Factory(
			)
			{
			}

			public	static Factory selfInstance = null;
			public	static void Init()
			{
				// Registers with number 7, which no other message in this group uses.
				selfInstance = ProtocolBroker.registProtocolFactory("ProtocolCommunity", 7, new Factory()) as Factory;
			}
			public	static Factory Instance()
			{
				return selfInstance;
			}

			public	override string	repository_id()
			{
				return "WD_ProtocolCommunity.CSC_VISIT_USER_ACK";
			}

			public override Protocol Create()
			{
				return new CSC_VISIT_USER_ACK();
			}
		} // Class Factory
	} // Class CSC_VISIT_USER_ACK
} // Namespace WD_ProtocolCommunity
