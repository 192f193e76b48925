/*
 * Defines the reply to an evolution request. It carries updated hero information and the mana
 * stone total. Factory.Init must register the factory with ProtocolBroker before CreateInstance or
 * factoryObject can find it. On the wire, the hero information comes first and the total follows.
 * This is the reverse of the order in which the fields are declared.
 */
using System;
using System.Xml.Serialization;
using ReaL;

namespace WD_ProtocolHero
{
	[Serializable]
	public class GSC_HERO_EVOLUTION_ACK : Protocol
	{
		public System.Int32 m_nTotalManaStone;
		/// <summary>
		/// This structure is owned by the message. Init, CopyFrom and Read change it in place
		/// instead of replacing it.
		/// </summary>
		public WD_Struct.HeroInfo m_kHeroInfo = new WD_Struct.HeroInfo(); 

		public GSC_HERO_EVOLUTION_ACK(){}
		public static GSC_HERO_EVOLUTION_ACK CreateInstance()
		{
			return (GSC_HERO_EVOLUTION_ACK)Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new GSC_HERO_EVOLUTION_ACK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK";
		}

		public override void Init()
		{
			Init(this);
		}
		public static void Init(GSC_HERO_EVOLUTION_ACK self)
		{
			// The nested hero information is reset through its own Init, and the total returns to
			// 0.
			self.m_kHeroInfo.Init();
			self.m_nTotalManaStone = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return GSC_HERO_EVOLUTION_ACK.Factory.Instance();
		}
		
		public void CopyFrom(GSC_HERO_EVOLUTION_ACK arg)
		{
			m_kHeroInfo.CopyFrom(arg.m_kHeroInfo);
			m_nTotalManaStone = arg.m_nTotalManaStone;
		}
		
		public bool Compare(GSC_HERO_EVOLUTION_ACK arg)
		{
			bool same = true;
			// The hero information is compared with its own Compare method. Both checks always run
			// because the code uses &=.
			same &= m_kHeroInfo.Compare(arg.m_kHeroInfo);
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
			GSC_HERO_EVOLUTION_ACK value = this;
			Read(packet, ref value);
		}
		
		/// 패킷 쓰기
		public static void Write(Packet packet, GSC_HERO_EVOLUTION_ACK arg)
		{
			// The hero information comes before the total. Read at 774 mirrors this order.
			WD_Struct.HeroInfo.Write(packet, arg.m_kHeroInfo);
			Protocol.Write(packet, arg.m_nTotalManaStone);
		}
		
		/// 패킷 읽기
		public static void Read(Packet packet, ref GSC_HERO_EVOLUTION_ACK arg)
		{
			WD_Struct.HeroInfo.Read(packet, ref arg.m_kHeroInfo);
			Protocol.Read(packet, ref arg.m_nTotalManaStone);
		}
		
		//////////////////// factory
		public class Factory : ProtocolFactory
		{
			public static System.Int64 count;
		public Factory(){}
			public static new GSC_HERO_EVOLUTION_ACK.Factory selfInstance = null;
			public static new void Init()
			{
				// The registration key is this message's enum value in the "ProtocolHero" group.
				selfInstance = (WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK.Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (System.UInt32)eProtocolHeroType.GSC_HERO_EVOLUTION_ACK, new WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK.Factory());
			}

       		public static new GSC_HERO_EVOLUTION_ACK.Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK";
			}
			
			public override Protocol Create()
			{
				return new GSC_HERO_EVOLUTION_ACK();
			}
		};
	};
};
