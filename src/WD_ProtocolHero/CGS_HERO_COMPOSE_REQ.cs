/*
 * Defines a request that carries one class byte and a list of hero identities, sent with the
 * message group name "ProtocolHero". Factory.Init has to run before CreateInstance or
 * factoryObject is used, because both read the static selfInstance and only Init assigns it. On
 * sending, WritePacket emits the base Protocol part and then the static Write. On receiving,
 * ReadPacket fills the fields through the static Read, which must take them in the same order
 * Write puts them.
 */
using System;
using System.Xml.Serialization;
using ReaL;

namespace WD_ProtocolHero
{
	[Serializable]
	public class CGS_HERO_COMPOSE_REQ : Protocol
	{
		public System.Byte m_byClass;
		/// <summary>
		/// The list is created together with the message and is never replaced afterwards; Init and
		/// CopyFrom both change this same list object in place.
		/// </summary>
		public WD_Struct.LongLongList m_kHeros = new WD_Struct.LongLongList();

		public CGS_HERO_COMPOSE_REQ(){}
		public static CGS_HERO_COMPOSE_REQ CreateInstance()
		{
			// Whatever the registered factory's getProtocol returns is cast to this class. If
			// selfInstance is still null because Factory.Init has not run, this line throws.
			return (CGS_HERO_COMPOSE_REQ)Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new CGS_HERO_COMPOSE_REQ();
		}

		public override string repository_id()
		{
			return "WD_ProtocolHero.CGS_HERO_COMPOSE_REQ";
		}

		public override void Init()
		{
			Init(this);
		}
		public static void Init(CGS_HERO_COMPOSE_REQ self)
		{
			self.m_byClass = 0;
			self.m_kHeros.Init();
		}

		public override ProtocolFactory factoryObject()
		{
			return CGS_HERO_COMPOSE_REQ.Factory.Instance();
		}
		
		public void CopyFrom(CGS_HERO_COMPOSE_REQ arg)
		{
			m_byClass = arg.m_byClass;
			m_kHeros.CopyFrom(arg.m_kHeros);
		}
		
		public bool Compare(CGS_HERO_COMPOSE_REQ arg)
		{
			bool same = true;
			same &= m_byClass == arg.m_byClass;
			// The &= operator evaluates both comparisons every time. For example, equal class
			// bytes with different hero lists gives true & false = false.
			same &= m_kHeros.Compare(arg.m_kHeros);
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
			CGS_HERO_COMPOSE_REQ value = this;
			Read(packet, ref value);
		}
		
		/// 패킷 쓰기
		public static void Write(Packet packet, CGS_HERO_COMPOSE_REQ arg)
		{
			// These two calls set the wire layout: the class byte first, then the list. The Read
			// below must keep the same order.
			Protocol.Write(packet, arg.m_byClass);
			WD_Struct.LongLongList.Write(packet, arg.m_kHeros);
		}
		
		/// 패킷 읽기
		public static void Read(Packet packet, ref CGS_HERO_COMPOSE_REQ arg)
		{
			Protocol.Read(packet, ref arg.m_byClass);
			WD_Struct.LongLongList.Read(packet, ref arg.m_kHeros);
		}
		
		//////////////////// factory
		public class Factory : ProtocolFactory
		{
			public static System.Int64 count;
		public Factory(){}
			public static new CGS_HERO_COMPOSE_REQ.Factory selfInstance = null;
			public static new void Init()
			{
				// The factory is registered under the group name and the enum value cast to
				// UInt32. The broker's return value is cast back to this Factory type and stored.
				selfInstance = (WD_ProtocolHero.CGS_HERO_COMPOSE_REQ.Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (System.UInt32)eProtocolHeroType.CGS_HERO_COMPOSE_REQ, new WD_ProtocolHero.CGS_HERO_COMPOSE_REQ.Factory());
			}

       		public static new CGS_HERO_COMPOSE_REQ.Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolHero.CGS_HERO_COMPOSE_REQ";
			}
			
			public override Protocol Create()
			{
				return new CGS_HERO_COMPOSE_REQ();
			}
		};
	};
};
