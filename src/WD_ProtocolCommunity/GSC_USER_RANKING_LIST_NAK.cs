/*
 * Defines a message holding only a short error code, with a nested Factory that registers it with
 * ReaL.ProtocolBroker and keeps the registered instance in a static field. WritePacket sends the
 * ReaL.Protocol base part followed by m_wErrorCode, and ReadPacket reads m_wErrorCode back through
 * Read. Init resets the code to 0.
 */
using System;

namespace WD_ProtocolCommunity
{
	[System.SerializableAttribute]
	public class GSC_USER_RANKING_LIST_NAK : ReaL.Protocol
	{
		/// <summary>
		/// The sole payload field. Init, CopyFrom, Compare, Write and Read each touch only this
		/// value.
		/// </summary>
		public	short		m_wErrorCode;
		
		public GSC_USER_RANKING_LIST_NAK()
		{
		}
		
		public static GSC_USER_RANKING_LIST_NAK CreateInstance()
		{
			return (GSC_USER_RANKING_LIST_NAK)Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			// Logs "ProtocolCreate" to the console before building the object, unlike
			// Factory.Create.
			Console.Write("ProtocolCreate");
			return new GSC_USER_RANKING_LIST_NAK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(GSC_USER_RANKING_LIST_NAK self)
		{
			self.m_wErrorCode	= 0;
		}

		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		
		public void CopyFrom( GSC_USER_RANKING_LIST_NAK arg )
		{
			m_wErrorCode	=	arg.m_wErrorCode;
		}

		public bool Compare( GSC_USER_RANKING_LIST_NAK arg )
		{
			bool ret_var = true;
			// Equality rests on the error code alone. A null arg throws NullReferenceException.
			ret_var &= m_wErrorCode	==	arg.m_wErrorCode	;
			return ret_var;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, this );
			Write( packet, this );
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_USER_RANKING_LIST_NAK self = this;
			Read( packet, ref self );
		}
		
		public static void Write(ReaL.Packet packet, GSC_USER_RANKING_LIST_NAK arg)
		{
			ReaL.Protocol.Write( packet, arg.m_wErrorCode );
		}
		
		public static void Read(ReaL.Packet packet, ref GSC_USER_RANKING_LIST_NAK arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_wErrorCode );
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
			    // Must run before CreateInstance or factoryObject are used, since both read
			    // selfInstance, which stays null until this assignment.
			    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 
			        50, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.GSC_USER_RANKING_LIST_NAK";
			}

            public override ReaL.Protocol Create()
            {
                return new GSC_USER_RANKING_LIST_NAK();
            }
		}
	}
}
