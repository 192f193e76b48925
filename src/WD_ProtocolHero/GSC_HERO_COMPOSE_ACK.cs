/*
 * Defines the reply to a compose request. It carries the resulting hero information, item
 * information, and the gold and mana stone totals. Like the other messages, it depends on
 * Factory.Init to register its factory before CreateInstance or factoryObject is used. Write and
 * Read set the wire order, and that order differs from the order in which the fields are declared.
 */
using System;
using System.Xml.Serialization;
using ReaL;

namespace WD_ProtocolHero
{
	[Serializable]
	public class GSC_HERO_COMPOSE_ACK : Protocol
	{
		/// <summary>
		/// Declaration order does not set the wire layout. Write sends the hero information, then
		/// the item information, then gold, then mana stone.
		/// </summary>
		public System.Int32 m_nTotalGold;
		public System.Int32 m_nTotalManaStone;
		public WD_Struct.HeroInfo m_kHeroInfo = new WD_Struct.HeroInfo();
		public WD_Struct.ItemInfo m_kItemInfo = new WD_Struct.ItemInfo(); 

		public GSC_HERO_COMPOSE_ACK(){}
		public static GSC_HERO_COMPOSE_ACK CreateInstance()
		{
			return (GSC_HERO_COMPOSE_ACK)Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new GSC_HERO_COMPOSE_ACK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolHero.GSC_HERO_COMPOSE_ACK";
		}

		public override void Init()
		{
			Init(this);
		}
		public static void Init(GSC_HERO_COMPOSE_ACK self)
		{
			// The nested structures are reset through their own Init, and the two totals are set
			// to 0.
			self.m_kHeroInfo.Init();
			self.m_kItemInfo.Init();
			self.m_nTotalGold = 0;
			self.m_nTotalManaStone = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return GSC_HERO_COMPOSE_ACK.Factory.Instance();
		}
		
		public void CopyFrom(GSC_HERO_COMPOSE_ACK arg)
		{
			// The nested structures copy their contents and the totals are assigned. This instance
			// keeps its own nested objects.
			m_kHeroInfo.CopyFrom(arg.m_kHeroInfo);
			m_kItemInfo.CopyFrom(arg.m_kItemInfo);
			m_nTotalGold = arg.m_nTotalGold;
			m_nTotalManaStone = arg.m_nTotalManaStone;
		}
		
		public bool Compare(GSC_HERO_COMPOSE_ACK arg)
		{
			bool same = true;
			// All four comparisons are evaluated. If only the mana stone total differs, for
			// example 10 against 12, the result is false.
			same &= m_kHeroInfo.Compare(arg.m_kHeroInfo);
			same &= m_kItemInfo.Compare(arg.m_kItemInfo);
			same &= m_nTotalGold == arg.m_nTotalGold;
			same &= m_nTotalManaStone == arg.m_nTotalManaStone;
			return same;
		}
			
		/// 패킷 쓰기
		public override void WritePacket(Packet packet)
		{
			Protocol.Write(packet, (Protocol) this);
			Write(packet, this);
		}
		
		/// 패킷 읽기
		public override void ReadPacket(Packet packet)
		{
			GSC_HERO_COMPOSE_ACK value = this;
			Read(packet, ref value);
		}
		
		/// 패킷 쓰기
		public static void Write(Packet packet, GSC_HERO_COMPOSE_ACK arg)
		{
			// This order must match Read at 548. Reordering only one of the two would read the
			// totals from bytes that belong to other fields.
			WD_Struct.HeroInfo.Write(packet, arg.m_kHeroInfo);
			WD_Struct.ItemInfo.Write(packet, arg.m_kItemInfo);
			Protocol.Write(packet, arg.m_nTotalGold);
			Protocol.Write(packet, arg.m_nTotalManaStone);
		}
		
		/// 패킷 읽기
		public static void Read(Packet packet, ref GSC_HERO_COMPOSE_ACK arg)
		{
			WD_Struct.HeroInfo.Read(packet, ref arg.m_kHeroInfo);
			WD_Struct.ItemInfo.Read(packet, ref arg.m_kItemInfo);
			Protocol.Read(packet, ref arg.m_nTotalGold);
			Protocol.Read(packet, ref arg.m_nTotalManaStone);
		}
		
		//////////////////// factory
		public class Factory : ProtocolFactory
		{
			public static System.Int64 count;
		public Factory(){}
			public static new GSC_HERO_COMPOSE_ACK.Factory selfInstance = null;
			public static new void Init()
			{
				// Registration uses this message's enum value in the "ProtocolHero" group.
				selfInstance = (WD_ProtocolHero.GSC_HERO_COMPOSE_ACK.Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (System.UInt32)eProtocolHeroType.GSC_HERO_COMPOSE_ACK, new WD_ProtocolHero.GSC_HERO_COMPOSE_ACK.Factory());
			}

       		public static new GSC_HERO_COMPOSE_ACK.Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolHero.GSC_HERO_COMPOSE_ACK";
			}
			
			public override Protocol Create()
			{
				return new GSC_HERO_COMPOSE_ACK();
			}
		};
	};
};
