/*
 * Defines a ProtocolTown message registered under id 178 that carries a short m_nBuffIndex, an int
 * m_nBuffRemainSec, a short m_nShieldAttackCount and a nested WD_Struct.UserBuilderInfoList. Init,
 * CopyFrom, Compare, Write and Read all handle the three scalars first and the list last. That
 * wire order differs from the order in which the fields are declared. The list object is created
 * with the message and is updated through its own methods rather than reassigned by this class's
 * code.
 */
using System;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_PROTECT_BUFF_TIME_ACK : ReaL.Protocol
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
				Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", 178, new Factory());
			}

			public static Factory Instance()
			{
				return Factory.selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK";
			}

			public override ReaL.Protocol Create()
			{
				return new GSC_PROTECT_BUFF_TIME_ACK();
			}
		}

		/// <summary>
		/// Declared first but serialized last, because the wire order comes from Write and Read,
		/// not from field declaration order.
		/// </summary>
		public WD_Struct.UserBuilderInfoList kBuilderList = new WD_Struct.UserBuilderInfoList();

		public short m_nBuffIndex;

		public int m_nBuffRemainSec;

		public short m_nShieldAttackCount;

		public static GSC_PROTECT_BUFF_TIME_ACK CreateInstance()
		{
			return (GSC_PROTECT_BUFF_TIME_ACK)GSC_PROTECT_BUFF_TIME_ACK.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");

			GSC_PROTECT_BUFF_TIME_ACK packet = new GSC_PROTECT_BUFF_TIME_ACK();

			return packet;
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_PROTECT_BUFF_TIME_ACK";
		}

		public override void Init()
		{
			GSC_PROTECT_BUFF_TIME_ACK.Init(this);
		}

		public static void Init(GSC_PROTECT_BUFF_TIME_ACK self)
		{
			self.m_nBuffIndex = 0;
			// Zeroed like the other scalars; a new instance already holds 0, so this changes
			// values only on an instance whose fields were set earlier.
			self.m_nBuffRemainSec = 0;
			self.m_nShieldAttackCount = 0;
			self.kBuilderList.Init();
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_PROTECT_BUFF_TIME_ACK.Factory.Instance();
		}

		public void CopyFrom(GSC_PROTECT_BUFF_TIME_ACK arg)
		{
			this.m_nBuffIndex = arg.m_nBuffIndex;
			this.m_nBuffRemainSec = arg.m_nBuffRemainSec;
			this.m_nShieldAttackCount = arg.m_nShieldAttackCount;
			this.kBuilderList.CopyFrom(arg.kBuilderList);
		}

		public bool Compare(GSC_PROTECT_BUFF_TIME_ACK arg)
		{
			bool ret = true;

			ret &= this.m_nBuffIndex.Equals(arg.m_nBuffIndex);
			ret &= this.m_nBuffRemainSec.Equals(arg.m_nBuffRemainSec);
			ret &= this.m_nShieldAttackCount.Equals(arg.m_nShieldAttackCount);
			// Leaves list equality to UserBuilderInfoList.Compare; because &= does not
			// short-circuit, it runs even when a scalar already differs.
			ret &= this.kBuilderList.Compare(arg.kBuilderList);

			return ret;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_PROTECT_BUFF_TIME_ACK arg = this;
			Read(packet, ref arg);
		}

		public static void Write(ReaL.Packet packet, GSC_PROTECT_BUFF_TIME_ACK arg)
		{
			Write(packet, arg.m_nBuffIndex);
			Write(packet, arg.m_nBuffRemainSec);
			Write(packet, arg.m_nShieldAttackCount);
			WD_Struct.UserBuilderInfoList.Write(packet, arg.kBuilderList);
		}

		public static void Read(ReaL.Packet packet, ref GSC_PROTECT_BUFF_TIME_ACK arg)
		{
			Read(packet, ref arg.m_nBuffIndex);
			Read(packet, ref arg.m_nBuffRemainSec);
			Read(packet, ref arg.m_nShieldAttackCount);
			// Read last to match Write; moving it ahead of the scalars on only one side would
			// misalign every value read after it.
			WD_Struct.UserBuilderInfoList.Read(packet, ref arg.kBuilderList);
		}
	}
}
