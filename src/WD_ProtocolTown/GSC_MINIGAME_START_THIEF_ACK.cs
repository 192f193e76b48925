/*
 * Defines a ProtocolTown message registered under id 172 that carries the short
 * m_nTotMiniGamePoint. Factory.Init registers a new Factory and keeps the broker's result in
 * selfInstance. CreateInstance then casts whatever the factory's getProtocol returns to this type.
 * Serialization writes the base Protocol part followed by the one short, and reading fills that
 * short in place.
 */
using System;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_MINIGAME_START_THIEF_ACK : ReaL.Protocol
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count;

			public static Factory selfInstance = null;

			public Factory()
			{
			}

			public static void Init()
			{
				// The broker's return value is what gets cast and stored, not necessarily the
				// Factory passed in; a non-Factory result throws InvalidCastException.
				Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", 172, new Factory());
			}

			public static Factory Instance()
			{
				return Factory.selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_MINIGAME_START_THIEF_ACK";
			}

			public override ReaL.Protocol Create()
			{
				return new GSC_MINIGAME_START_THIEF_ACK();
			}
		}

		public short m_nTotMiniGamePoint;

		public static GSC_MINIGAME_START_THIEF_ACK CreateInstance()
		{
			return (GSC_MINIGAME_START_THIEF_ACK)GSC_MINIGAME_START_THIEF_ACK.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			// Logs and then returns a new object on which Init has not been called; its field
			// holds the default, which equals what Init sets.
			Console.Write("ProtocolCreate");

			GSC_MINIGAME_START_THIEF_ACK packet = new GSC_MINIGAME_START_THIEF_ACK();

			return packet;
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_MINIGAME_START_THIEF_ACK";
		}

		public override void Init()
		{
			GSC_MINIGAME_START_THIEF_ACK.Init(this);
		}

		public static void Init(GSC_MINIGAME_START_THIEF_ACK self)
		{
			self.m_nTotMiniGamePoint = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_MINIGAME_START_THIEF_ACK.Factory.Instance();
		}

		public void CopyFrom(GSC_MINIGAME_START_THIEF_ACK arg)
		{
			this.m_nTotMiniGamePoint = arg.m_nTotMiniGamePoint;
		}

		public bool Compare(GSC_MINIGAME_START_THIEF_ACK arg)
		{
			bool ret = true;

			ret &= this.m_nTotMiniGamePoint.Equals(arg.m_nTotMiniGamePoint);

			return ret;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			// arg refers to this object, so Read writes straight into this object's field.
			GSC_MINIGAME_START_THIEF_ACK arg = this;
			Read(packet, ref arg);
		}

		public static void Write(ReaL.Packet packet, GSC_MINIGAME_START_THIEF_ACK arg)
		{
			Write(packet, arg.m_nTotMiniGamePoint);
		}

		public static void Read(ReaL.Packet packet, ref GSC_MINIGAME_START_THIEF_ACK arg)
		{
			Read(packet, ref arg.m_nTotMiniGamePoint);
		}
	}
}
