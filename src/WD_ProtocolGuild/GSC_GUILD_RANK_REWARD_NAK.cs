/*
 * Defines a guild reply holding one error code as Int16. WritePacket writes the base Protocol
 * data, then the code; ReadPacket reads the code only. Init sets the code to 0, CopyFrom copies
 * it, and Compare checks it for equality. Instances come through the nested Factory once
 * Factory.Init has registered it.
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
	public class GSC_GUILD_RANK_REWARD_NAK : Protocol 
	{
		/// <summary>
		/// Signed 16-bit, so -32768 to 32767; 0 after Init.
		/// </summary>
		public Int16 m_wErrorCode;

	public static GSC_GUILD_RANK_REWARD_NAK CreateInstance()
		{
		return (GSC_GUILD_RANK_REWARD_NAK)GSC_GUILD_RANK_REWARD_NAK.Factory.Instance().getProtocol();
		}

	public override Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new GSC_GUILD_RANK_REWARD_NAK(); 
		}
	 
	 

	public override string repository_id()
		{
		return "WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_NAK";
		}

	public override void Init()
		{
		GSC_GUILD_RANK_REWARD_NAK.Init(this);
		}

	static public void Init(GSC_GUILD_RANK_REWARD_NAK self)
		{
		self.m_wErrorCode = 0;
		}

	public override   ProtocolFactory factoryObject()
		{
		return GSC_GUILD_RANK_REWARD_NAK.Factory.Instance();
		}

		public void CopyFrom(GSC_GUILD_RANK_REWARD_NAK arg)
		{
			this.m_wErrorCode = arg.m_wErrorCode;
		}


		public bool Compare(GSC_GUILD_RANK_REWARD_NAK arg)
		{
			bool ret = true;
			// Same codes, such as -1 and -1, give true; any difference gives false.
			ret &= m_wErrorCode == arg.m_wErrorCode;
			return ret;
		}

		public override void WritePacket(Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			GSC_GUILD_RANK_REWARD_NAK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet)
		{
			// A local reference stands in for this, which cannot be passed by ref.
			GSC_GUILD_RANK_REWARD_NAK self = this;
			GSC_GUILD_RANK_REWARD_NAK.Read(packet, ref self);
		}


		public static void Write(Packet packet, GSC_GUILD_RANK_REWARD_NAK arg)
		{
		Protocol.Write(packet, arg.m_wErrorCode);
		}

		public static void Read(Packet packet, ref GSC_GUILD_RANK_REWARD_NAK arg)
		{
		Protocol.Read(packet, ref arg.m_wErrorCode);
		}


		public class Factory : ProtocolFactory
		{
			public static Factory selfInstance = null;

			public static long count = 0;

			public static void Init()
			{
				// Number 66 under "ProtocolGuild"; selfInstance is null until this runs.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (ushort)66, new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_NAK";
			}

			public override Protocol Create()
			{
				return new GSC_GUILD_RANK_REWARD_NAK();
			}
		}
	}
}
