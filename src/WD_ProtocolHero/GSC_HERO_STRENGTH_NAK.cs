/*
 * Defines a failure reply for strengthening. It carries a 16-bit error code, and Init sets that
 * code to 0. CreateInstance and factoryObject go through Factory.Instance(), which returns null
 * until Factory.Init has registered the factory with ProtocolBroker. WritePacket writes the base
 * Protocol part first, and then the code.
 */
using System;
using System.Xml.Serialization;
using ReaL;

namespace WD_ProtocolHero
{
	[Serializable]
	public class GSC_HERO_STRENGTH_NAK : Protocol
	{
		/// <summary>
		/// The field is a signed 16-bit value, from -32768 to 32767.
		/// </summary>
		public System.Int16 m_wErrorCode;

		public GSC_HERO_STRENGTH_NAK(){}
		public static GSC_HERO_STRENGTH_NAK CreateInstance()
		{
			return (GSC_HERO_STRENGTH_NAK)Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new GSC_HERO_STRENGTH_NAK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolHero.GSC_HERO_STRENGTH_NAK";
		}

		public override void Init()
		{
			Init(this);
		}
		public static void Init(GSC_HERO_STRENGTH_NAK self)
		{
			self.m_wErrorCode = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return GSC_HERO_STRENGTH_NAK.Factory.Instance();
		}
		
		public void CopyFrom(GSC_HERO_STRENGTH_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare(GSC_HERO_STRENGTH_NAK arg)
		{
			bool same = true;
			// The result reflects only whether the two error codes are equal.
			same &= m_wErrorCode == arg.m_wErrorCode;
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
			GSC_HERO_STRENGTH_NAK value = this;
			// The local refers to this same object, so Read fills this instance.
			Read(packet, ref value);
		}
		
		/// 패킷 쓰기
		public static void Write(Packet packet, GSC_HERO_STRENGTH_NAK arg)
		{
			// This is the only field in the payload. Read at 1114 must use the matching Int16
			// type.
			Protocol.Write(packet, arg.m_wErrorCode);
		}
		
		/// 패킷 읽기
		public static void Read(Packet packet, ref GSC_HERO_STRENGTH_NAK arg)
		{
			Protocol.Read(packet, ref arg.m_wErrorCode);
		}
		
		//////////////////// factory
		public class Factory : ProtocolFactory
		{
			public static System.Int64 count;
		public Factory(){}
			public static new GSC_HERO_STRENGTH_NAK.Factory selfInstance = null;
			public static new void Init()
			{
				// The factory is kept only if the broker's return value casts to this Factory
				// type.
				selfInstance = (WD_ProtocolHero.GSC_HERO_STRENGTH_NAK.Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (System.UInt32)eProtocolHeroType.GSC_HERO_STRENGTH_NAK, new WD_ProtocolHero.GSC_HERO_STRENGTH_NAK.Factory());
			}

       		public static new GSC_HERO_STRENGTH_NAK.Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolHero.GSC_HERO_STRENGTH_NAK";
			}
			
			public override Protocol Create()
			{
				return new GSC_HERO_STRENGTH_NAK();
			}
		};
	};
};
