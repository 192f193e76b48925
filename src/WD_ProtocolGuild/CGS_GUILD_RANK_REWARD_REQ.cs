/*
 * Defines a guild request with no fields: its body adds nothing after the base Protocol data, and
 * reading it consumes nothing further. The type is reached at run time through its nested Factory.
 * Factory.Init registers that factory with ProtocolBroker and keeps it in selfInstance for
 * CreateInstance and factoryObject.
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
	public class CGS_GUILD_RANK_REWARD_REQ : Protocol 
	{
	public static CGS_GUILD_RANK_REWARD_REQ CreateInstance()
		{
		return (CGS_GUILD_RANK_REWARD_REQ)CGS_GUILD_RANK_REWARD_REQ.Factory.Instance().getProtocol();
		}

	public override Protocol Create()
		{
		// Only this instance-level Create writes the "ProtocolCreate" console marker;
		// Factory.Create builds the object without it.
		System.Console.Write("ProtocolCreate");
		return new CGS_GUILD_RANK_REWARD_REQ(); 
		}
	 
	 

	public override string repository_id()
		{
		return "WD_ProtocolGuild.CGS_GUILD_RANK_REWARD_REQ";
		}

	public override void Init()
		{
		CGS_GUILD_RANK_REWARD_REQ.Init(this);
		}

	static public void Init(CGS_GUILD_RANK_REWARD_REQ self)
		{
		}

	public override   ProtocolFactory factoryObject()
		{
		return CGS_GUILD_RANK_REWARD_REQ.Factory.Instance();
		}

		public void CopyFrom(CGS_GUILD_RANK_REWARD_REQ arg)
		{
		}


		public bool Compare(CGS_GUILD_RANK_REWARD_REQ arg)
		{
			bool ret = true;
			return ret;
		}

		public override void WritePacket(Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			CGS_GUILD_RANK_REWARD_REQ.Write(packet, this);
		}

		public override void ReadPacket(Packet packet)
		{
			// The local copy exists because C# does not allow this to be passed by ref inside a
			// class.
			CGS_GUILD_RANK_REWARD_REQ self = this;
			CGS_GUILD_RANK_REWARD_REQ.Read(packet, ref self);
		}


		public static void Write(Packet packet, CGS_GUILD_RANK_REWARD_REQ arg)
		{
		}

		public static void Read(Packet packet, ref CGS_GUILD_RANK_REWARD_REQ arg)
		{
		}


		public class Factory : ProtocolFactory
		{
			public static Factory selfInstance = null;

			public static long count = 0;

			public static void Init()
			{
				// Registers with number 64 under "ProtocolGuild"; until this runs, selfInstance
				// stays null.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (ushort)64, new Factory());
			}

			public static Factory Instance()
			{
				return selfInstance;
			}

			public override string repository_id()
			{
				return "WD_ProtocolGuild.CGS_GUILD_RANK_REWARD_REQ";
			}

			public override Protocol Create()
			{
				return new CGS_GUILD_RANK_REWARD_REQ();
			}
		}
	}
}
