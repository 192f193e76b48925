/*
 * Defines a ProtocolTown message carrying one byte, m_byUseType, and a nested Factory that
 * registers it under id 171 when Factory.Init runs. The static Write and Read pair fixes the
 * payload layout. WritePacket puts the base Protocol part before that payload. ReadPacket hands
 * the static Read a reference to this object, so the field is filled in place.
 */
using System;

namespace WD_ProtocolTown
{
	[Serializable]
	public class CGS_MINIGAME_START_THIEF_REQ : ReaL.Protocol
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
				Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", 171, new Factory());
			}

			public static Factory Instance()
			{
				return Factory.selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ";
			}

			public override ReaL.Protocol Create()
			{
				return new CGS_MINIGAME_START_THIEF_REQ();
			}
		}

		/// <summary>
		/// Its byte type selects the byte overloads of Write and Read, so changing the type changes
		/// the encoding on both sides.
		/// </summary>
		public byte m_byUseType;

		public static CGS_MINIGAME_START_THIEF_REQ CreateInstance()
		{
			return (CGS_MINIGAME_START_THIEF_REQ)CGS_MINIGAME_START_THIEF_REQ.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			// Only this instance-level Create logs to the console; Factory.Create builds the
			// object without output.
			Console.Write("ProtocolCreate");

			CGS_MINIGAME_START_THIEF_REQ packet = new CGS_MINIGAME_START_THIEF_REQ();

			return packet;
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.CGS_MINIGAME_START_THIEF_REQ";
		}

		public override void Init()
		{
			CGS_MINIGAME_START_THIEF_REQ.Init(this);
		}

		public static void Init(CGS_MINIGAME_START_THIEF_REQ self)
		{
			self.m_byUseType = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return CGS_MINIGAME_START_THIEF_REQ.Factory.Instance();
		}

		public void CopyFrom(CGS_MINIGAME_START_THIEF_REQ arg)
		{
			this.m_byUseType = arg.m_byUseType;
		}

		public bool Compare(CGS_MINIGAME_START_THIEF_REQ arg)
		{
			bool ret = true;

			// &= evaluates the comparison without short-circuiting, and the result is true only
			// when the bytes match.
			ret &= this.m_byUseType.Equals(arg.m_byUseType);

			return ret;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			CGS_MINIGAME_START_THIEF_REQ arg = this;
			Read(packet, ref arg);
		}

		public static void Write(ReaL.Packet packet, CGS_MINIGAME_START_THIEF_REQ arg)
		{
			Write(packet, arg.m_byUseType);
		}

		public static void Read(ReaL.Packet packet, ref CGS_MINIGAME_START_THIEF_REQ arg)
		{
			Read(packet, ref arg.m_byUseType);
		}
	}
}
