/*
 * Defines a request that carries one 64-bit base hero identity and a list of material hero
 * identities. Factory.Init registers the factory with ProtocolBroker and stores it in
 * selfInstance; CreateInstance and factoryObject both depend on that having happened. WritePacket
 * adds the base Protocol part before the fields. ReadPacket restores the identity and then the
 * list into this object.
 */
using System;
using System.Xml.Serialization;
using ReaL;

namespace WD_ProtocolHero
{
	[Serializable]
	public class CGS_HERO_TRANSCENDENCE_REQ : Protocol
	{
		public System.Int64 m_nBaseHeroIdentity;
		/// <summary>
		/// The list is allocated once per message. Init, CopyFrom and Read work on this field
		/// instead of assigning a list from elsewhere.
		/// </summary>
		public WD_Struct.LongLongList m_kMaterialHeros = new WD_Struct.LongLongList();

		public CGS_HERO_TRANSCENDENCE_REQ(){}
		public static CGS_HERO_TRANSCENDENCE_REQ CreateInstance()
		{
			return (CGS_HERO_TRANSCENDENCE_REQ)Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new CGS_HERO_TRANSCENDENCE_REQ();
		}

		public override string repository_id()
		{
			return "WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ";
		}

		public override void Init()
		{
			Init(this);
		}
		public static void Init(CGS_HERO_TRANSCENDENCE_REQ self)
		{
			self.m_nBaseHeroIdentity = 0;
			// Clearing the list goes through its own Init, so the list object stays the same one
			// after a reset.
			self.m_kMaterialHeros.Init();
		}

		public override ProtocolFactory factoryObject()
		{
			return CGS_HERO_TRANSCENDENCE_REQ.Factory.Instance();
		}
		
		public void CopyFrom(CGS_HERO_TRANSCENDENCE_REQ arg)
		{
			m_nBaseHeroIdentity = arg.m_nBaseHeroIdentity;
			// The scalar identity is assigned directly, while the list copies its contents. The
			// two messages do not end up sharing one list reference through this code.
			m_kMaterialHeros.CopyFrom(arg.m_kMaterialHeros);
		}
		
		public bool Compare(CGS_HERO_TRANSCENDENCE_REQ arg)
		{
			bool same = true;
			same &= m_nBaseHeroIdentity == arg.m_nBaseHeroIdentity;
			// The list is compared with its own Compare method. Two messages are equal only when
			// the identity and the list both match.
			same &= m_kMaterialHeros.Compare(arg.m_kMaterialHeros);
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
			CGS_HERO_TRANSCENDENCE_REQ value = this;
			Read(packet, ref value);
		}
		
		/// 패킷 쓰기
		public static void Write(Packet packet, CGS_HERO_TRANSCENDENCE_REQ arg)
		{
			// The scalar comes first and the list second. Read must consume them in this order for
			// the list to start at the right place.
			Protocol.Write(packet, arg.m_nBaseHeroIdentity);
			WD_Struct.LongLongList.Write(packet, arg.m_kMaterialHeros);
		}
		
		/// 패킷 읽기
		public static void Read(Packet packet, ref CGS_HERO_TRANSCENDENCE_REQ arg)
		{
			Protocol.Read(packet, ref arg.m_nBaseHeroIdentity);
			WD_Struct.LongLongList.Read(packet, ref arg.m_kMaterialHeros);
		}
		
		//////////////////// factory
		public class Factory : ProtocolFactory
		{
			public static System.Int64 count;
		public Factory(){}
			public static new CGS_HERO_TRANSCENDENCE_REQ.Factory selfInstance = null;
			public static new void Init()
			{
				// The broker's result is cast to this Factory type. The cast throws if the broker
				// returns a different factory type.
				selfInstance = (WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ.Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (System.UInt32)eProtocolHeroType.CGS_HERO_TRANSCENDENCE_REQ, new WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ.Factory());
			}

       		public static new CGS_HERO_TRANSCENDENCE_REQ.Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ";
			}
			
			public override Protocol Create()
			{
				return new CGS_HERO_TRANSCENDENCE_REQ();
			}
		};
	};
};
