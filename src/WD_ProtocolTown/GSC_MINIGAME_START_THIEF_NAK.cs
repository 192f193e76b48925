/*
 * Defines a ProtocolTown message registered under id 173 whose only payload is the short
 * m_wErrorCode. It has the same shape as the other classes here. A nested Factory handles
 * registration, and Init zeroes the field. CopyFrom and Compare work field by field, and a static
 * Write and Read pair fixes the payload order.
 */
using System;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_MINIGAME_START_THIEF_NAK : ReaL.Protocol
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
				Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", 173, new Factory());
			}

			public static Factory Instance()
			{
				return Factory.selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_MINIGAME_START_THIEF_NAK";
			}

			public override ReaL.Protocol Create()
			{
				return new GSC_MINIGAME_START_THIEF_NAK();
			}
		}

		public short m_wErrorCode;

		public static GSC_MINIGAME_START_THIEF_NAK CreateInstance()
		{
			// Throws NullReferenceException if Factory.Init has not run, and InvalidCastException
			// if getProtocol yields an object of another type.
			return (GSC_MINIGAME_START_THIEF_NAK)GSC_MINIGAME_START_THIEF_NAK.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");

			GSC_MINIGAME_START_THIEF_NAK packet = new GSC_MINIGAME_START_THIEF_NAK();

			return packet;
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_MINIGAME_START_THIEF_NAK";
		}

		public override void Init()
		{
			GSC_MINIGAME_START_THIEF_NAK.Init(this);
		}

		public static void Init(GSC_MINIGAME_START_THIEF_NAK self)
		{
			self.m_wErrorCode = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_MINIGAME_START_THIEF_NAK.Factory.Instance();
		}

		public void CopyFrom(GSC_MINIGAME_START_THIEF_NAK arg)
		{
			// A plain value copy; a null arg makes this throw NullReferenceException.
			this.m_wErrorCode = arg.m_wErrorCode;
		}

		public bool Compare(GSC_MINIGAME_START_THIEF_NAK arg)
		{
			bool ret = true;

			ret &= this.m_wErrorCode.Equals(arg.m_wErrorCode);

			return ret;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			// The cast on the line above routes to the base Protocol writer, so the code is
			// written after that base part.
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_MINIGAME_START_THIEF_NAK arg = this;
			Read(packet, ref arg);
		}

		public static void Write(ReaL.Packet packet, GSC_MINIGAME_START_THIEF_NAK arg)
		{
			Write(packet, arg.m_wErrorCode);
		}

		public static void Read(ReaL.Packet packet, ref GSC_MINIGAME_START_THIEF_NAK arg)
		{
			Read(packet, ref arg.m_wErrorCode);
		}
	}
}
