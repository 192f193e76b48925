/*
 * Defines a ProtocolTown message with no fields, registered under id 175. Its packet body is only
 * what the base Protocol writer emits. Init, CopyFrom, Write and Read do nothing, and Compare
 * always returns true.
 */
using System;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_MINIGAME_END_THIEF_ACK : ReaL.Protocol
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
				// Assigns selfInstance, which Instance, CreateInstance and factoryObject all read;
				// they see null until this runs.
				Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", 175, new Factory());
			}

			public static Factory Instance()
			{
				return Factory.selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_MINIGAME_END_THIEF_ACK";
			}

			public override ReaL.Protocol Create()
			{
				return new GSC_MINIGAME_END_THIEF_ACK();
			}
		}

		public static GSC_MINIGAME_END_THIEF_ACK CreateInstance()
		{
			return (GSC_MINIGAME_END_THIEF_ACK)GSC_MINIGAME_END_THIEF_ACK.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			// Writes to the console before building the instance; the factory's Create does not.
			Console.Write("ProtocolCreate");

			GSC_MINIGAME_END_THIEF_ACK packet = new GSC_MINIGAME_END_THIEF_ACK();

			return packet;
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_MINIGAME_END_THIEF_ACK";
		}

		public override void Init()
		{
			GSC_MINIGAME_END_THIEF_ACK.Init(this);
		}

		public static void Init(GSC_MINIGAME_END_THIEF_ACK self)
		{
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_MINIGAME_END_THIEF_ACK.Factory.Instance();
		}

		public void CopyFrom(GSC_MINIGAME_END_THIEF_ACK arg)
		{
		}

		public bool Compare(GSC_MINIGAME_END_THIEF_ACK arg)
		{
			bool ret = true;


			return ret;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			// Copies this into a local because a ref argument cannot be this inside a class.
			GSC_MINIGAME_END_THIEF_ACK arg = this;
			Read(packet, ref arg);
		}

		public static void Write(ReaL.Packet packet, GSC_MINIGAME_END_THIEF_ACK arg)
		{
		}

		public static void Read(ReaL.Packet packet, ref GSC_MINIGAME_END_THIEF_ACK arg)
		{
		}
	}
}
