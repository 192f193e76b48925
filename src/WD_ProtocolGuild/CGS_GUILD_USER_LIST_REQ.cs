/*
 * Defines a guild request with no payload fields, so WritePacket writes only the base Protocol
 * part and Read and Write are empty. Factory.Init must register the nested Factory before
 * CreateInstance or factoryObject can return anything but null. Without it, CreateInstance throws.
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
	public class CGS_GUILD_USER_LIST_REQ : Protocol 
	{
	public static CGS_GUILD_USER_LIST_REQ CreateInstance()
		{
		return (CGS_GUILD_USER_LIST_REQ)CGS_GUILD_USER_LIST_REQ.Factory.Instance().getProtocol();
		}

	public override Protocol Create()
		{
		System.Console.Write("ProtocolCreate");
		return new CGS_GUILD_USER_LIST_REQ(); 
		}
	 
	 

	public override string repository_id()
		{
		return "WD_ProtocolGuild.CGS_GUILD_USER_LIST_REQ";
		}

	public override void Init()
		{
		CGS_GUILD_USER_LIST_REQ.Init(this);
		}

	/// <summary>
	/// Nothing to reset, as the message has no fields.
	/// </summary>
	static public void Init(CGS_GUILD_USER_LIST_REQ self)
		{
		}

	public override   ProtocolFactory factoryObject()
		{
		return CGS_GUILD_USER_LIST_REQ.Factory.Instance();
		}

		public void CopyFrom(CGS_GUILD_USER_LIST_REQ arg)
		{
		}


		public bool Compare(CGS_GUILD_USER_LIST_REQ arg)
		{
			// ret starts true and nothing clears it, so any two instances compare equal.
			bool ret = true;
			return ret;
		}

		public override void WritePacket(Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			CGS_GUILD_USER_LIST_REQ.Write(packet, this);
		}

		public override void ReadPacket(Packet packet)
		{
			CGS_GUILD_USER_LIST_REQ self = this;
			CGS_GUILD_USER_LIST_REQ.Read(packet, ref self);
		}


		public static void Write(Packet packet, CGS_GUILD_USER_LIST_REQ arg)
		{
		}

		public static void Read(Packet packet, ref CGS_GUILD_USER_LIST_REQ arg)
		{
		}


		public class Factory : ProtocolFactory
		{
			public static Factory selfInstance = null;

			public static long count = 0;

			public static void Init()
			{
				// Registration number 67 under "ProtocolGuild"; the value kept in selfInstance is
				// whatever registProtocolFactory returns, cast to Factory.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (ushort)67, new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolGuild.CGS_GUILD_USER_LIST_REQ";
			}

			public override Protocol Create()
			{
				return new CGS_GUILD_USER_LIST_REQ();
			}
		}
	}
}
