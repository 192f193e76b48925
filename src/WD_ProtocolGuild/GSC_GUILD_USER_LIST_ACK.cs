/*
 * Defines a guild reply whose payload is a GuildUserList in m_kUserList. WritePacket writes the
 * base Protocol data and then the list via GuildUserList.Write, and ReadPacket passes the field to
 * GuildUserList.Read. Init, CopyFrom and Compare forward to the list, so two messages compare
 * equal exactly when their lists do. The nested Factory, set up by Factory.Init, supplies
 * CreateInstance.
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
	public class GSC_GUILD_USER_LIST_ACK : Protocol 
	{
		public GuildUserList m_kUserList = new GuildUserList();

	public static GSC_GUILD_USER_LIST_ACK CreateInstance()
		{
		return (GSC_GUILD_USER_LIST_ACK)GSC_GUILD_USER_LIST_ACK.Factory.Instance().getProtocol();
		}

	public override Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new GSC_GUILD_USER_LIST_ACK(); 
		}
	 
	 

	public override string repository_id()
		{
		return "WD_ProtocolGuild.GSC_GUILD_USER_LIST_ACK";
		}

	public override void Init()
		{
		GSC_GUILD_USER_LIST_ACK.Init(this);
		}

	static public void Init(GSC_GUILD_USER_LIST_ACK self)
		{
		// Clears the existing list rather than swapping in a new one.
		self.m_kUserList.Init();
		}

	public override   ProtocolFactory factoryObject()
		{
		return GSC_GUILD_USER_LIST_ACK.Factory.Instance();
		}

		public void CopyFrom(GSC_GUILD_USER_LIST_ACK arg)
		{
			// Copies into this message's own list; the reference is left unchanged.
			this.m_kUserList.CopyFrom(arg.m_kUserList);
		}


		public bool Compare(GSC_GUILD_USER_LIST_ACK arg)
		{
			bool ret = true;
			ret &= m_kUserList.Compare(arg.m_kUserList);
			return ret;
		}

		public override void WritePacket(Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			GSC_GUILD_USER_LIST_ACK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet)
		{
			GSC_GUILD_USER_LIST_ACK self = this;
			GSC_GUILD_USER_LIST_ACK.Read(packet, ref self);
		}


		public static void Write(Packet packet, GSC_GUILD_USER_LIST_ACK arg)
		{
			GuildUserList.Write(packet, arg.m_kUserList);
		}

		public static void Read(Packet packet, ref GSC_GUILD_USER_LIST_ACK arg)
		{
			// The field is passed by ref, so any object Read places there replaces the current
			// one.
			GuildUserList.Read(packet, ref arg.m_kUserList);
		}


		public class Factory : ProtocolFactory
		{
			public static Factory selfInstance = null;

			public static long count = 0;

			public static void Init()
			{
				// Number 68 under "ProtocolGuild"; the returned factory becomes selfInstance.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (ushort)68, new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolGuild.GSC_GUILD_USER_LIST_ACK";
			}

			public override Protocol Create()
			{
				return new GSC_GUILD_USER_LIST_ACK();
			}
		}
	}
}
