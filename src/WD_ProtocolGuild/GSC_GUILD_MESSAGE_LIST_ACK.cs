/*
 * Defines a guild reply holding a GuildMsgList in m_kList. Sending writes the base Protocol data
 * and then the list through GuildMsgList.Write; receiving hands the list field to
 * GuildMsgList.Read. Resetting, copying and comparing are each passed to the list, so the
 * message's equality is exactly the list's. The nested Factory ties the type to ProtocolBroker and
 * is set up by Factory.Init.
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
	public class GSC_GUILD_MESSAGE_LIST_ACK : Protocol 
	{
		public GuildMsgList m_kList = new GuildMsgList();

	public static GSC_GUILD_MESSAGE_LIST_ACK CreateInstance()
		{
		return (GSC_GUILD_MESSAGE_LIST_ACK)GSC_GUILD_MESSAGE_LIST_ACK.Factory.Instance().getProtocol();
		}

	public override Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new GSC_GUILD_MESSAGE_LIST_ACK(); 
		}
	 
	 

	public override string repository_id()
		{
		return "WD_ProtocolGuild.GSC_GUILD_MESSAGE_LIST_ACK";
		}

	public override void Init()
		{
		GSC_GUILD_MESSAGE_LIST_ACK.Init(this);
		}

	static public void Init(GSC_GUILD_MESSAGE_LIST_ACK self)
		{
		// Resets the list in place; the object assigned at construction is kept.
		self.m_kList.Init();
		}

	public override   ProtocolFactory factoryObject()
		{
		return GSC_GUILD_MESSAGE_LIST_ACK.Factory.Instance();
		}

		public void CopyFrom(GSC_GUILD_MESSAGE_LIST_ACK arg)
		{
			this.m_kList.CopyFrom(arg.m_kList);
		}


		public bool Compare(GSC_GUILD_MESSAGE_LIST_ACK arg)
		{
			bool ret = true;
			// The result is whatever m_kList.Compare returns, since ret starts true.
			ret &= m_kList.Compare(arg.m_kList);
			return ret;
		}

		public override void WritePacket(Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			GSC_GUILD_MESSAGE_LIST_ACK.Write(packet, this);
		}

		public override void ReadPacket(Packet packet)
		{
			// A local reference replaces this, which cannot be passed by ref.
			GSC_GUILD_MESSAGE_LIST_ACK self = this;
			GSC_GUILD_MESSAGE_LIST_ACK.Read(packet, ref self);
		}


		public static void Write(Packet packet, GSC_GUILD_MESSAGE_LIST_ACK arg)
		{
			GuildMsgList.Write(packet, arg.m_kList);
		}

		public static void Read(Packet packet, ref GSC_GUILD_MESSAGE_LIST_ACK arg)
		{
			GuildMsgList.Read(packet, ref arg.m_kList);
		}


		public class Factory : ProtocolFactory
		{
			public static Factory selfInstance = null;

			public static long count = 0;

			public static void Init()
			{
				// Number 62 under "ProtocolGuild"; before this runs, Instance() and factoryObject
				// return null.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (ushort)62, new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolGuild.GSC_GUILD_MESSAGE_LIST_ACK";
			}

			public override Protocol Create()
			{
				return new GSC_GUILD_MESSAGE_LIST_ACK();
			}
		}
	}
}
