/*
 * Defines a message whose only payload is a short error code, together with its nested Factory
 * registered with ReaL.ProtocolBroker. WritePacket adds m_wErrorCode after the ReaL.Protocol base
 * part, and ReadPacket restores it through Read. Factory.Init must be called before CreateInstance
 * or factoryObject can return a usable factory.
 */
using System;

namespace WD_ProtocolCommunity
{
	[System.SerializableAttribute]
	public class GSC_TOTAL_RANKING_LIST_NAK : ReaL.Protocol
	{
		/// <summary>
		/// Zeroed by Init and copied, compared, written and read as a plain short with no range
		/// checks.
		/// </summary>
		public	short		m_wErrorCode;
		
		public GSC_TOTAL_RANKING_LIST_NAK()
		{
		}
		
		public static GSC_TOTAL_RANKING_LIST_NAK CreateInstance()
		{
			return (GSC_TOTAL_RANKING_LIST_NAK)Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			// Writes "ProtocolCreate" to standard output on each call, which Factory.Create does
			// not do.
			Console.Write("ProtocolCreate");
			return new GSC_TOTAL_RANKING_LIST_NAK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(GSC_TOTAL_RANKING_LIST_NAK self)
		{
			self.m_wErrorCode	= 0;
		}

		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		
		public void CopyFrom( GSC_TOTAL_RANKING_LIST_NAK arg )
		{
			m_wErrorCode	=	arg.m_wErrorCode;
		}

		public bool Compare( GSC_TOTAL_RANKING_LIST_NAK arg )
		{
			bool ret_var = true;
			// Compares only the error code. A null arg throws NullReferenceException.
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
			GSC_TOTAL_RANKING_LIST_NAK self = this;
			Read( packet, ref self );
		}
		
		public static void Write(ReaL.Packet packet, GSC_TOTAL_RANKING_LIST_NAK arg)
		{
			ReaL.Protocol.Write( packet, arg.m_wErrorCode );
		}
		
		public static void Read(ReaL.Packet packet, ref GSC_TOTAL_RANKING_LIST_NAK arg)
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
			    // The broker's return value becomes selfInstance. A result of another type makes
			    // the cast throw, and null leaves Instance returning null.
			    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 
			        53, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_NAK";
			}

            public override ReaL.Protocol Create()
            {
                return new GSC_TOTAL_RANKING_LIST_NAK();
            }
		}
	}
}
