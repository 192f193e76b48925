/*
 * Defines a request message in the ProtocolCommunity group that has no fields of its own, plus a
 * nested Factory that registers it with ReaL.ProtocolBroker. Factory.Init must run before
 * CreateInstance or factoryObject are used, because both read the static selfInstance that only
 * Init sets. When sending, only the ReaL.Protocol base part reaches the packet, since Write and
 * Read are empty.
 */
using System;

namespace WD_ProtocolCommunity
{
	[System.SerializableAttribute]
	public class CGS_RANKING_REWARD_REQ : ReaL.Protocol
	{
		
		public CGS_RANKING_REWARD_REQ()
		{
		}
		
		public static CGS_RANKING_REWARD_REQ CreateInstance()
		{
			// Throws NullReferenceException if Factory.Init has not run, because Instance then
			// returns null.
			return (CGS_RANKING_REWARD_REQ)Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new CGS_RANKING_REWARD_REQ();
		}

		public override string repository_id()
		{
			return "WD_ProtocolCommunity.CGS_RANKING_REWARD_REQ";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(CGS_RANKING_REWARD_REQ self)
		{
		}

		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		
		public void CopyFrom( CGS_RANKING_REWARD_REQ arg )
		{
		}

		public bool Compare( CGS_RANKING_REWARD_REQ arg )
		{
			bool ret_var = true;
			return ret_var;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, this );
			Write( packet, this );
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			CGS_RANKING_REWARD_REQ self = this;
			Read( packet, ref self );
		}
		
		public static void Write(ReaL.Packet packet, CGS_RANKING_REWARD_REQ arg)
		{
		}
		
		public static void Read(ReaL.Packet packet, ref CGS_RANKING_REWARD_REQ arg)
		{
		}
		
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count=0;
			
			public Factory()
			{
			}
			
			public static Factory selfInstance = null;
			public static void Init()
			{
			    // Keeps whatever the broker returns for this registration. The explicit cast
			    // throws if that object is of another type, and a null result leaves Instance
			    // returning null.
			    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 
			        54, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.CGS_RANKING_REWARD_REQ";
			}

            public override ReaL.Protocol Create()
            {
                return new CGS_RANKING_REWARD_REQ();
            }
		}
	}
}
