/*
 * Defines a request that names a base hero and a material, both as 64-bit identities. The nested
 * Factory must be registered with ProtocolBroker through Factory.Init before CreateInstance or
 * factoryObject can return anything other than null. Serialization writes the base Protocol part
 * and then the two identities in a fixed order. Reading fills the two identities back into this
 * instance in that same order.
 */
using System;
using System.Xml.Serialization;
using ReaL;

namespace WD_ProtocolHero
{
	[Serializable]
	public class CGS_HERO_STRENGTH_REQ : Protocol
	{
		public System.Int64 m_nBaseHeroIdentity;
		public System.Int64 m_nMaterialIdentity;

		public CGS_HERO_STRENGTH_REQ(){}
		public static CGS_HERO_STRENGTH_REQ CreateInstance()
		{
			return (CGS_HERO_STRENGTH_REQ)Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			// Create on the message prints "ProtocolCreate" before it allocates. Factory.Create
			// allocates without printing anything.
			Console.Write("ProtocolCreate");
			return new CGS_HERO_STRENGTH_REQ();
		}

		public override string repository_id()
		{
			return "WD_ProtocolHero.CGS_HERO_STRENGTH_REQ";
		}

		public override void Init()
		{
			Init(this);
		}
		public static void Init(CGS_HERO_STRENGTH_REQ self)
		{
			self.m_nBaseHeroIdentity = 0;
			// Both identities return to 0. This type has no nested structure to reset.
			self.m_nMaterialIdentity = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return CGS_HERO_STRENGTH_REQ.Factory.Instance();
		}
		
		public void CopyFrom(CGS_HERO_STRENGTH_REQ arg)
		{
			m_nBaseHeroIdentity = arg.m_nBaseHeroIdentity;
			m_nMaterialIdentity = arg.m_nMaterialIdentity;
		}
		
		public bool Compare(CGS_HERO_STRENGTH_REQ arg)
		{
			bool same = true;
			// Both fields are always checked. For example, base 5 against 5 and material 7 against
			// 8 gives true & false = false.
			same &= m_nBaseHeroIdentity == arg.m_nBaseHeroIdentity;
			same &= m_nMaterialIdentity == arg.m_nMaterialIdentity;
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
			CGS_HERO_STRENGTH_REQ value = this;
			Read(packet, ref value);
		}
		
		/// 패킷 쓰기
		public static void Write(Packet packet, CGS_HERO_STRENGTH_REQ arg)
		{
			// The base identity goes first and the material second. If Read at 308 used a
			// different order, the two values would arrive swapped.
			Protocol.Write(packet, arg.m_nBaseHeroIdentity);
			Protocol.Write(packet, arg.m_nMaterialIdentity);
		}
		
		/// 패킷 읽기
		public static void Read(Packet packet, ref CGS_HERO_STRENGTH_REQ arg)
		{
			Protocol.Read(packet, ref arg.m_nBaseHeroIdentity);
			Protocol.Read(packet, ref arg.m_nMaterialIdentity);
		}
		
		//////////////////// factory
		public class Factory : ProtocolFactory
		{
			public static System.Int64 count;
		public Factory(){}
			public static new CGS_HERO_STRENGTH_REQ.Factory selfInstance = null;
			public static new void Init()
			{
				// The key is the group name together with this message's enum value cast to
				// UInt32.
				selfInstance = (WD_ProtocolHero.CGS_HERO_STRENGTH_REQ.Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (System.UInt32)eProtocolHeroType.CGS_HERO_STRENGTH_REQ, new WD_ProtocolHero.CGS_HERO_STRENGTH_REQ.Factory());
			}

       		public static new CGS_HERO_STRENGTH_REQ.Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolHero.CGS_HERO_STRENGTH_REQ";
			}
			
			public override Protocol Create()
			{
				return new CGS_HERO_STRENGTH_REQ();
			}
		};
	};
};
