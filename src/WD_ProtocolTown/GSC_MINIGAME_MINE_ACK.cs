/*
 * Defines a ProtocolTown message registered under id 169 that carries a nested
 * WD_Struct.MiniGameRewardInfo, a short m_nTotMiniGamePoint and an int m_nRewardIndex. The nested
 * object is created with the message. Init and CopyFrom do not replace it; they call its own Init
 * and CopyFrom. The static Write and Read hand the nested part to MiniGameRewardInfo's own static
 * Write and Read first and then handle the two scalars, in one shared order.
 */
using System;

namespace WD_ProtocolTown
{
	[Serializable]
	public class GSC_MINIGAME_MINE_ACK : ReaL.Protocol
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
				Factory.selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolTown", 169, new Factory());
			}

			public static Factory Instance()
			{
				return Factory.selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolTown.GSC_MINIGAME_MINE_ACK";
			}

			public override ReaL.Protocol Create()
			{
				return new GSC_MINIGAME_MINE_ACK();
			}
		}

		/// <summary>
		/// Created with the instance, so Init, CopyFrom and Compare can call into it without a null
		/// check.
		/// </summary>
		public WD_Struct.MiniGameRewardInfo kRewardInfo = new WD_Struct.MiniGameRewardInfo();

		public short m_nTotMiniGamePoint;

		public int m_nRewardIndex;

		public static GSC_MINIGAME_MINE_ACK CreateInstance()
		{
			return (GSC_MINIGAME_MINE_ACK)GSC_MINIGAME_MINE_ACK.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");

			GSC_MINIGAME_MINE_ACK packet = new GSC_MINIGAME_MINE_ACK();

			return packet;
		}

		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_MINIGAME_MINE_ACK";
		}

		public override void Init()
		{
			GSC_MINIGAME_MINE_ACK.Init(this);
		}

		public static void Init(GSC_MINIGAME_MINE_ACK self)
		{
			self.kRewardInfo.Init();
			self.m_nTotMiniGamePoint = 0;
			self.m_nRewardIndex = 0;
		}

		public override ReaL.ProtocolFactory factoryObject()
		{
			return GSC_MINIGAME_MINE_ACK.Factory.Instance();
		}

		public void CopyFrom(GSC_MINIGAME_MINE_ACK arg)
		{
			// Copies through the nested object's CopyFrom rather than taking arg's reference, so
			// the two messages keep separate reward objects.
			this.kRewardInfo.CopyFrom(arg.kRewardInfo);
			this.m_nTotMiniGamePoint = arg.m_nTotMiniGamePoint;
			this.m_nRewardIndex = arg.m_nRewardIndex;
		}

		public bool Compare(GSC_MINIGAME_MINE_ACK arg)
		{
			bool ret = true;

			ret &= this.kRewardInfo.Compare(arg.kRewardInfo);
			ret &= this.m_nTotMiniGamePoint.Equals(arg.m_nTotMiniGamePoint);
			ret &= this.m_nRewardIndex.Equals(arg.m_nRewardIndex);

			return ret;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_MINIGAME_MINE_ACK arg = this;
			Read(packet, ref arg);
		}

		public static void Write(ReaL.Packet packet, GSC_MINIGAME_MINE_ACK arg)
		{
			WD_Struct.MiniGameRewardInfo.Write(packet, arg.kRewardInfo);
			Write(packet, arg.m_nTotMiniGamePoint);
			Write(packet, arg.m_nRewardIndex);
		}

		public static void Read(ReaL.Packet packet, ref GSC_MINIGAME_MINE_ACK arg)
		{
			// Passed by ref, so MiniGameRewardInfo.Read may fill or replace the nested object; it
			// comes first because Write emits it first.
			WD_Struct.MiniGameRewardInfo.Read(packet, ref arg.kRewardInfo);
			Read(packet, ref arg.m_nTotMiniGamePoint);
			Read(packet, ref arg.m_nRewardIndex);
		}
	}
}
