/*
 * Defines a request that carries a single 64-bit base hero identity. It has the same create,
 * reset, copy, compare and serialize members as the other hero messages. An instance is obtained
 * through Factory.Instance().getProtocol(), so Factory.Init must first register the factory with
 * ProtocolBroker. WritePacket sends the base Protocol part and then the identity. ReadPacket fills
 * only this message's field.
 */
using System;
using System.Xml.Serialization;
using ReaL;

namespace WD_ProtocolHero
{
	[Serializable]
	public class CGS_HERO_EVOLUTION_REQ : Protocol
	{
		public System.Int64 m_nBaseHeroIdentity;

		public CGS_HERO_EVOLUTION_REQ(){}
		public static CGS_HERO_EVOLUTION_REQ CreateInstance()
		{
			return (CGS_HERO_EVOLUTION_REQ)Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new CGS_HERO_EVOLUTION_REQ();
		}

		public override string repository_id()
		{
			return "WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ";
		}

		public override void Init()
		{
			Init(this);
		}
		/// <summary>
		/// This resets the identity to 0. A freshly reset request is therefore written exactly like
		/// one that names identity 0.
		/// </summary>
		public static void Init(CGS_HERO_EVOLUTION_REQ self)
		{
			self.m_nBaseHeroIdentity = 0;
		}

		public override ProtocolFactory factoryObject()
		{
			return CGS_HERO_EVOLUTION_REQ.Factory.Instance();
		}
		
		public void CopyFrom(CGS_HERO_EVOLUTION_REQ arg)
		{
			m_nBaseHeroIdentity = arg.m_nBaseHeroIdentity;
		}
		
		public bool Compare(CGS_HERO_EVOLUTION_REQ arg)
		{
			bool same = true;
			same &= m_nBaseHeroIdentity == arg.m_nBaseHeroIdentity;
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
			// The code copies this into a local because this cannot be passed by ref inside a
			// class. Read fills the object that the local refers to, which is this same instance.
			CGS_HERO_EVOLUTION_REQ value = this;
			Read(packet, ref value);
		}
		
		/// 패킷 쓰기
		public static void Write(Packet packet, CGS_HERO_EVOLUTION_REQ arg)
		{
			// Which Protocol.Write overload runs is decided by the field's Int64 type. Changing
			// the field's type changes what gets written.
			Protocol.Write(packet, arg.m_nBaseHeroIdentity);
		}
		
		/// 패킷 읽기
		public static void Read(Packet packet, ref CGS_HERO_EVOLUTION_REQ arg)
		{
			Protocol.Read(packet, ref arg.m_nBaseHeroIdentity);
		}
		
		//////////////////// factory
		public class Factory : ProtocolFactory
		{
			public static System.Int64 count;
		public Factory(){}
			public static new CGS_HERO_EVOLUTION_REQ.Factory selfInstance = null;
			public static new void Init()
			{
				// Registration uses the "ProtocolHero" group and this message's enum value. The
				// result is kept as selfInstance for Instance() to return.
				selfInstance = (WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ.Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (System.UInt32)eProtocolHeroType.CGS_HERO_EVOLUTION_REQ, new WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ.Factory());
			}

       		public static new CGS_HERO_EVOLUTION_REQ.Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ";
			}
			
			public override Protocol Create()
			{
				return new CGS_HERO_EVOLUTION_REQ();
			}
		};
	};
};
