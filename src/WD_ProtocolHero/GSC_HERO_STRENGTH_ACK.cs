/*
 * Defines the reply to a strength request. It carries two byte values and a 32-bit mana stone
 * total. As with the other messages, Factory.Init must register the factory first. Write sends the
 * fields in declaration order: the add value, then the grade, then the total. Read takes them back
 * in that same order.
 */
using System;
using System.Xml.Serialization;
using ReaL;

namespace WD_ProtocolHero
{
	[Serializable]
	public class GSC_HERO_STRENGTH_ACK : Protocol
	{
		/// <summary>
		/// Both this field and m_nGrade are System.Byte despite their n prefix. Each holds values
		/// from 0 to 255.
		/// </summary>
		public System.Byte m_nAddValue;
		public System.Byte m_nGrade;
		public System.Int32 m_nTotalManaStone;

		public GSC_HERO_STRENGTH_ACK(){}
		public static GSC_HERO_STRENGTH_ACK CreateInstance()
		{
			return (GSC_HERO_STRENGTH_ACK)Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new GSC_HERO_STRENGTH_ACK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolHero.GSC_HERO_STRENGTH_ACK";
		}

		public override void Init()
		{
			Init(this);
		}
		public static void Init(GSC_HERO_STRENGTH_ACK self)
		{
			// All three fields return to 0.
			self.m_nAddValue = 0;
			self.m_nGrade = 0;
			self.m_nTotalManaStone = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return GSC_HERO_STRENGTH_ACK.Factory.Instance();
		}
		
		public void CopyFrom(GSC_HERO_STRENGTH_ACK arg)
		{
			m_nAddValue = arg.m_nAddValue;
			m_nGrade = arg.m_nGrade;
			m_nTotalManaStone = arg.m_nTotalManaStone;
		}
		
		public bool Compare(GSC_HERO_STRENGTH_ACK arg)
		{
			bool same = true;
			// All three comparisons are evaluated. For example, the same grade and total with add
			// values 3 and 4 gives false.
			same &= m_nAddValue == arg.m_nAddValue;
			same &= m_nGrade == arg.m_nGrade;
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
			GSC_HERO_STRENGTH_ACK value = this;
			Read(packet, ref value);
		}
		
		/// 패킷 쓰기
		public static void Write(Packet packet, GSC_HERO_STRENGTH_ACK arg)
		{
			// The byte overloads are used for the first two writes and the Int32 overload for the
			// total. Changing any field's type changes what is written.
			Protocol.Write(packet, arg.m_nAddValue);
			Protocol.Write(packet, arg.m_nGrade);
			Protocol.Write(packet, arg.m_nTotalManaStone);
		}
		
		/// 패킷 읽기
		public static void Read(Packet packet, ref GSC_HERO_STRENGTH_ACK arg)
		{
			Protocol.Read(packet, ref arg.m_nAddValue);
			Protocol.Read(packet, ref arg.m_nGrade);
			Protocol.Read(packet, ref arg.m_nTotalManaStone);
		}
		
		//////////////////// factory
		public class Factory : ProtocolFactory
		{
			public static System.Int64 count;
		public Factory(){}
			public static new GSC_HERO_STRENGTH_ACK.Factory selfInstance = null;
			public static new void Init()
			{
				// Registration uses this message's enum value cast to UInt32.
				selfInstance = (WD_ProtocolHero.GSC_HERO_STRENGTH_ACK.Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (System.UInt32)eProtocolHeroType.GSC_HERO_STRENGTH_ACK, new WD_ProtocolHero.GSC_HERO_STRENGTH_ACK.Factory());
			}

       		public static new GSC_HERO_STRENGTH_ACK.Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolHero.GSC_HERO_STRENGTH_ACK";
			}
			
			public override Protocol Create()
			{
				return new GSC_HERO_STRENGTH_ACK();
			}
		};
	};
};
