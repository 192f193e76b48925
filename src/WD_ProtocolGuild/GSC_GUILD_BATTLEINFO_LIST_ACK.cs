/*
 * Defines a guild reply whose only payload is a GuildBattleInfoList held in kList. WritePacket
 * writes the base Protocol data and then the list, while ReadPacket fills only the list. Init,
 * CopyFrom and Compare all delegate to the list's own methods. The nested Factory, registered by
 * Factory.Init, supplies instances to CreateInstance.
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
	public class GSC_GUILD_BATTLEINFO_LIST_ACK : Protocol 
	{
		/// <summary>
		/// Created along with the message, so it is non-null unless something assigns over it;
		/// Init, CopyFrom and Compare all dereference it.
		/// </summary>
		public GuildBattleInfoList kList = new GuildBattleInfoList();

	public static GSC_GUILD_BATTLEINFO_LIST_ACK CreateInstance()
		{
		return (GSC_GUILD_BATTLEINFO_LIST_ACK)GSC_GUILD_BATTLEINFO_LIST_ACK.Factory.Instance().getProtocol();
		}

	public override Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new GSC_GUILD_BATTLEINFO_LIST_ACK(); 
		}
	 
	 

	public override string repository_id()
		{
		return "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK";
		}

	public override void Init()
		{
		GSC_GUILD_BATTLEINFO_LIST_ACK.Init(this);
		}

	static public void Init(GSC_GUILD_BATTLEINFO_LIST_ACK self)
		{
		self.kList.Init();
		}

	public override   ProtocolFactory factoryObject()
		{
		return GSC_GUILD_BATTLEINFO_LIST_ACK.Factory.Instance();
		}

		public void CopyFrom(GSC_GUILD_BATTLEINFO_LIST_ACK arg)
		{
			// Copies into the existing list object rather than replacing the reference.
			this.kList.CopyFrom(arg.kList);
		}


		public bool Compare(GSC_GUILD_BATTLEINFO_LIST_ACK arg)
		{
			bool ret = true;
			ret &= kList.Compare(arg.kList);
			return ret;
		}

		public override void WritePacket(Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			GSC_GUILD_BATTLEINFO_LIST_ACK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet)
		{
			GSC_GUILD_BATTLEINFO_LIST_ACK self = this;
			GSC_GUILD_BATTLEINFO_LIST_ACK.Read(packet, ref self);
		}


		public static void Write(Packet packet, GSC_GUILD_BATTLEINFO_LIST_ACK arg)
		{
			GuildBattleInfoList.Write(packet, arg.kList);
		}

		public static void Read(Packet packet, ref GSC_GUILD_BATTLEINFO_LIST_ACK arg)
		{
			// The field goes by ref, so if Read puts a different object there, kList becomes that
			// object.
			GuildBattleInfoList.Read(packet, ref arg.kList);
		}


		public class Factory : ProtocolFactory
		{
			public static Factory selfInstance = null;

			public static long count = 0;

			public static void Init()
			{
				// Registers with number 71 under "ProtocolGuild"; CreateInstance depends on this
				// having run.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (ushort)71, new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK";
			}

			public override Protocol Create()
			{
				return new GSC_GUILD_BATTLEINFO_LIST_ACK();
			}
		}
	}
}
