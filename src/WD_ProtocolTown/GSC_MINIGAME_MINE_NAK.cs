/*
 * Defines a ProtocolTown message registered under id 170 whose payload is the single short
 * m_wErrorCode. The nested Factory holds the registered factory object, and CreateInstance and
 * factoryObject reach it through Instance. WritePacket sends the base Protocol part and then the
 * code. ReadPacket restores the code into the instance it is called on.
 */
using System;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_MINIGAME_MINE_NAK : ReaL.Protocol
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
				// Id 170 is this type's key in the ProtocolTown group; the sibling message classes
				// here use the other ids from 169 to 178, one each.
				Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", 170, new Factory());
			}

			public static Factory Instance()
			{
				return Factory.selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_MINIGAME_MINE_NAK";
			}

			public override ReaL.Protocol Create()
			{
				return new GSC_MINIGAME_MINE_NAK();
			}
		}

		public short m_wErrorCode;

		public static GSC_MINIGAME_MINE_NAK CreateInstance()
		{
			return (GSC_MINIGAME_MINE_NAK)GSC_MINIGAME_MINE_NAK.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");

			GSC_MINIGAME_MINE_NAK packet = new GSC_MINIGAME_MINE_NAK();

			return packet;
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_MINIGAME_MINE_NAK";
		}

		public override void Init()
		{
			GSC_MINIGAME_MINE_NAK.Init(this);
		}

		public static void Init(GSC_MINIGAME_MINE_NAK self)
		{
			self.m_wErrorCode = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_MINIGAME_MINE_NAK.Factory.Instance();
		}

		public void CopyFrom(GSC_MINIGAME_MINE_NAK arg)
		{
			this.m_wErrorCode = arg.m_wErrorCode;
		}

		public bool Compare(GSC_MINIGAME_MINE_NAK arg)
		{
			bool ret = true;

			ret &= this.m_wErrorCode.Equals(arg.m_wErrorCode);

			return ret;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_MINIGAME_MINE_NAK arg = this;
			Read(packet, ref arg);
		}

		public static void Write(ReaL.Packet packet, GSC_MINIGAME_MINE_NAK arg)
		{
			Write(packet, arg.m_wErrorCode);
		}

		public static void Read(ReaL.Packet packet, ref GSC_MINIGAME_MINE_NAK arg)
		{
			// Reads into the field by ref; it must keep the same position and type as the Write
			// above.
			Read(packet, ref arg.m_wErrorCode);
		}
	}
}
