/*
 * Defines a guild reply whose payload is a WD_Struct.GiftInfoList held in m_kGiftList. WritePacket
 * emits the base Protocol data and then the gift list; ReadPacket reads only the list back into
 * the field. Init, CopyFrom and Compare each forward to the list's method of the same name. The
 * nested Factory is registered by Factory.Init and serves CreateInstance.
 */
using UnityEngine;

using System;
using ReaL;
using WD_Struct;
using WD_GuildStruct;
using WD_ProtocolGuild;

namespace WD_ProtocolGuild
{
	[System.SerializableAttribute()]
	public class GSC_GUILD_RANK_REWARD_ACK : Protocol 
	{
		/// <summary>
		/// Built with the message, so Init can reset it without creating a new list.
		/// </summary>
		public WD_Struct.GiftInfoList m_kGiftList = new WD_Struct.GiftInfoList();

	public static GSC_GUILD_RANK_REWARD_ACK CreateInstance()
		{
		return (GSC_GUILD_RANK_REWARD_ACK)GSC_GUILD_RANK_REWARD_ACK.Factory.Instance().getProtocol();
		}

	public override Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new GSC_GUILD_RANK_REWARD_ACK(); 
		}
	 
	 

	public override string repository_id()
		{
		return "WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_ACK";
		}

	public override void Init()
		{
		GSC_GUILD_RANK_REWARD_ACK.Init(this);
		}

	static public void Init(GSC_GUILD_RANK_REWARD_ACK self)
		{
		self.m_kGiftList.Init();
		}

	public override   ProtocolFactory factoryObject()
		{
		return GSC_GUILD_RANK_REWARD_ACK.Factory.Instance();
		}

		public void CopyFrom(GSC_GUILD_RANK_REWARD_ACK arg)
		{
			// Copies into the existing gift list; the field keeps pointing at the same object.
			this.m_kGiftList.CopyFrom(arg.m_kGiftList);
		}


		public bool Compare(GSC_GUILD_RANK_REWARD_ACK arg)
		{
			bool ret = true;
			ret &= m_kGiftList.Compare(arg.m_kGiftList);
			return ret;
		}

		public override void WritePacket(Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			GSC_GUILD_RANK_REWARD_ACK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet)
		{
			GSC_GUILD_RANK_REWARD_ACK self = this;
			GSC_GUILD_RANK_REWARD_ACK.Read(packet, ref self);
		}


		public static void Write(Packet packet, GSC_GUILD_RANK_REWARD_ACK arg)
		{
			WD_Struct.GiftInfoList.Write(packet, arg.m_kGiftList);
		}

		public static void Read(Packet packet, ref GSC_GUILD_RANK_REWARD_ACK arg)
		{
			// Passed by ref, so Read may leave a different list object in the field.
			WD_Struct.GiftInfoList.Read(packet, ref arg.m_kGiftList);
		}


		public class Factory : ProtocolFactory
		{
			public static Factory selfInstance = null;

			public static long count = 0;

			public static void Init()
			{
				// Number 65 under "ProtocolGuild"; factoryObject and CreateInstance rely on it.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (ushort)65, new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_ACK";
			}

			public override Protocol Create()
			{
				return new GSC_GUILD_RANK_REWARD_ACK();
			}
		}
	}
}
