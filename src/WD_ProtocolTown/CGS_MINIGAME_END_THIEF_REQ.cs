/*
 * Defines a ProtocolTown message carrying one short, m_nRewardPoint, plus a nested Factory that
 * registers the type with the broker under id 174. Factory.Init must run before CreateInstance or
 * factoryObject, because both read Factory.selfInstance, which is null until then. WritePacket
 * emits the base Protocol part and then the field, and ReadPacket fills the field of this same
 * object.
 */
using System;

namespace WD_ProtocolTown
{
	[Serializable]
	public class CGS_MINIGAME_END_THIEF_REQ : ReaL.Protocol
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
				Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", 174, new Factory());
			}

			public static Factory Instance()
			{
				return Factory.selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ";
			}

			public override ReaL.Protocol Create()
			{
				return new CGS_MINIGAME_END_THIEF_REQ();
			}
		}

		public short m_nRewardPoint;

		public static CGS_MINIGAME_END_THIEF_REQ CreateInstance()
		{
			// Calling this before Factory.Init dereferences a null selfInstance and throws
			// NullReferenceException.
			return (CGS_MINIGAME_END_THIEF_REQ)CGS_MINIGAME_END_THIEF_REQ.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");

			CGS_MINIGAME_END_THIEF_REQ packet = new CGS_MINIGAME_END_THIEF_REQ();

			return packet;
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.CGS_MINIGAME_END_THIEF_REQ";
		}

		public override void Init()
		{
			CGS_MINIGAME_END_THIEF_REQ.Init(this);
		}

		public static void Init(CGS_MINIGAME_END_THIEF_REQ self)
		{
			self.m_nRewardPoint = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return CGS_MINIGAME_END_THIEF_REQ.Factory.Instance();
		}

		public void CopyFrom(CGS_MINIGAME_END_THIEF_REQ arg)
		{
			this.m_nRewardPoint = arg.m_nRewardPoint;
		}

		public bool Compare(CGS_MINIGAME_END_THIEF_REQ arg)
		{
			bool ret = true;

			ret &= this.m_nRewardPoint.Equals(arg.m_nRewardPoint);

			return ret;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			// The cast on the line above makes overload resolution pick the base Protocol writer,
			// and this call picks the static Write below, so the field follows the base part.
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			// C# does not allow passing this by ref inside a class, so a local copy of the
			// reference is used; Read still fills this object's field.
			CGS_MINIGAME_END_THIEF_REQ arg = this;
			Read(packet, ref arg);
		}

		public static void Write(ReaL.Packet packet, CGS_MINIGAME_END_THIEF_REQ arg)
		{
			Write(packet, arg.m_nRewardPoint);
		}

		public static void Read(ReaL.Packet packet, ref CGS_MINIGAME_END_THIEF_REQ arg)
		{
			Read(packet, ref arg.m_nRewardPoint);
		}
	}
}
