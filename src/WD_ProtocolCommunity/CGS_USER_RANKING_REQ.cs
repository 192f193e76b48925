/*
 * Declares a field-less request message and its nested Factory, which registers the type with
 * ReaL.ProtocolBroker and keeps the registered instance in a static field. Sending writes the
 * ReaL.Protocol base part through WritePacket and adds nothing else. Receiving calls an empty
 * Read. Factory.Init has to be called before CreateInstance or factoryObject, or both see a null
 * factory.
 */
using System;

namespace WD_ProtocolCommunity
{
	[System.SerializableAttribute]
	public class CGS_USER_RANKING_REQ : ReaL.Protocol
	{
		
		public CGS_USER_RANKING_REQ()
		{
		}
		
		public static CGS_USER_RANKING_REQ CreateInstance()
		{
			// Depends on Factory.Init having run earlier. Otherwise Instance returns null and this
			// line throws.
			return (CGS_USER_RANKING_REQ)Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new CGS_USER_RANKING_REQ();
		}

		public override string repository_id()
		{
			return "WD_ProtocolCommunity.CGS_USER_RANKING_REQ";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(CGS_USER_RANKING_REQ self)
		{
		}

		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		
		public void CopyFrom( CGS_USER_RANKING_REQ arg )
		{
		}

		public bool Compare( CGS_USER_RANKING_REQ arg )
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
			// The local is needed because a class cannot pass this by ref. Read is empty, so
			// nothing is taken from the packet.
			CGS_USER_RANKING_REQ self = this;
			Read( packet, ref self );
		}
		
		public static void Write(ReaL.Packet packet, CGS_USER_RANKING_REQ arg)
		{
		}
		
		public static void Read(ReaL.Packet packet, ref CGS_USER_RANKING_REQ arg)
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
			    // The cast throws if the broker returns an object that is not this Factory. A null
			    // return leaves Instance returning null.
			    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 
			        57, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.CGS_USER_RANKING_REQ";
			}

            public override ReaL.Protocol Create()
            {
                return new CGS_USER_RANKING_REQ();
            }
		}
	}
}
