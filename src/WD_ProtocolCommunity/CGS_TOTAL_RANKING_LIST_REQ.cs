/*
 * Declares a request message with no fields of its own, plus a nested Factory that registers it
 * with ReaL.ProtocolBroker under the ProtocolCommunity group. Its packet body is just the
 * ReaL.Protocol base part written by WritePacket. Compare, CopyFrom and Read therefore have
 * nothing to act on. CreateInstance and factoryObject both depend on Factory.Init having stored
 * selfInstance first.
 */
using System;

namespace WD_ProtocolCommunity
{
	[System.SerializableAttribute]
	public class CGS_TOTAL_RANKING_LIST_REQ : ReaL.Protocol
	{
		
		public CGS_TOTAL_RANKING_LIST_REQ()
		{
		}
		
		public static CGS_TOTAL_RANKING_LIST_REQ CreateInstance()
		{
			// The cast throws InvalidCastException if getProtocol yields an object of another
			// type, and the call throws if Factory.Init has not set selfInstance.
			return (CGS_TOTAL_RANKING_LIST_REQ)Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			// Unlike Factory.Create, this instance-level Create writes "ProtocolCreate" to
			// standard output on every call before returning a fresh object.
			Console.Write("ProtocolCreate");
			return new CGS_TOTAL_RANKING_LIST_REQ();
		}

		public override string repository_id()
		{
			return "WD_ProtocolCommunity.CGS_TOTAL_RANKING_LIST_REQ";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(CGS_TOTAL_RANKING_LIST_REQ self)
		{
		}

		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		
		public void CopyFrom( CGS_TOTAL_RANKING_LIST_REQ arg )
		{
		}

		public bool Compare( CGS_TOTAL_RANKING_LIST_REQ arg )
		{
			// Always true. There are no fields to compare, so even a null argument gives true.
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
			CGS_TOTAL_RANKING_LIST_REQ self = this;
			Read( packet, ref self );
		}
		
		public static void Write(ReaL.Packet packet, CGS_TOTAL_RANKING_LIST_REQ arg)
		{
		}
		
		public static void Read(ReaL.Packet packet, ref CGS_TOTAL_RANKING_LIST_REQ arg)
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
			    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 
			        51, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.CGS_TOTAL_RANKING_LIST_REQ";
			}

            public override ReaL.Protocol Create()
            {
                return new CGS_TOTAL_RANKING_LIST_REQ();
            }
		}
	}
}
