/*
 * Defines a ProtocolTown message with no fields of its own, registered under id 177 when
 * Factory.Init runs. Write, Read, Init and CopyFrom have empty bodies, so WritePacket puts only
 * the base Protocol part on the packet, and ReadPacket reads nothing through this class's Read.
 */
using System;

namespace WD_ProtocolTown
{
	[Serializable]
	public class CGS_PROTECT_BUFF_TIME_REQ : ReaL.Protocol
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
				Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", 177, new Factory());
			}

			public static Factory Instance()
			{
				return Factory.selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolTown.CGS_PROTECT_BUFF_TIME_REQ";
			}

			public override ReaL.Protocol Create()
			{
				return new CGS_PROTECT_BUFF_TIME_REQ();
			}
		}

		/// <summary>
		/// Requires Factory.Init to have run; otherwise Instance() returns null and this throws
		/// NullReferenceException.
		/// </summary>
		public static CGS_PROTECT_BUFF_TIME_REQ CreateInstance()
		{
			return (CGS_PROTECT_BUFF_TIME_REQ)CGS_PROTECT_BUFF_TIME_REQ.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");

			CGS_PROTECT_BUFF_TIME_REQ packet = new CGS_PROTECT_BUFF_TIME_REQ();

			return packet;
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.CGS_PROTECT_BUFF_TIME_REQ";
		}

		public override void Init()
		{
			CGS_PROTECT_BUFF_TIME_REQ.Init(this);
		}

		public static void Init(CGS_PROTECT_BUFF_TIME_REQ self)
		{
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return CGS_PROTECT_BUFF_TIME_REQ.Factory.Instance();
		}

		public void CopyFrom(CGS_PROTECT_BUFF_TIME_REQ arg)
		{
		}

		/// <summary>
		/// With no fields to compare, this returns true for any argument, even null, because arg is
		/// never read.
		/// </summary>
		public bool Compare(CGS_PROTECT_BUFF_TIME_REQ arg)
		{
			bool ret = true;


			return ret;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			// Writes the inherited Protocol part; the cast is what selects that overload instead
			// of the empty static Write below.
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			CGS_PROTECT_BUFF_TIME_REQ arg = this;
			Read(packet, ref arg);
		}

		public static void Write(ReaL.Packet packet, CGS_PROTECT_BUFF_TIME_REQ arg)
		{
		}

		public static void Read(ReaL.Packet packet, ref CGS_PROTECT_BUFF_TIME_REQ arg)
		{
		}
	}
}
