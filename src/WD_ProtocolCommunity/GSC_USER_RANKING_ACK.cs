/*
 * Carries a single TotalRankingUserInfo and passes each operation on it to that type's own Init,
 * CopyFrom, Compare, Write and Read. Sending writes the ReaL.Protocol base part and then that
 * entry. Receiving reads the entry back into m_UserRanking. The nested Factory registers the type
 * with ReaL.ProtocolBroker and must be initialised before CreateInstance or factoryObject.
 */
using System;
using WD_Struct;

namespace WD_ProtocolCommunity
{
	[System.SerializableAttribute]
	public class GSC_USER_RANKING_ACK : ReaL.Protocol
	{
		/// <summary>
		/// Created with the message so that Init and CopyFrom never touch null. Read receives it by
		/// ref and may replace the instance.
		/// </summary>
		public	TotalRankingUserInfo	m_UserRanking = new TotalRankingUserInfo();
		
		public GSC_USER_RANKING_ACK()
		{
		}
		
		public static GSC_USER_RANKING_ACK CreateInstance()
		{
			return (GSC_USER_RANKING_ACK)Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new GSC_USER_RANKING_ACK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolCommunity.GSC_USER_RANKING_ACK";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(GSC_USER_RANKING_ACK self)
		{
			self.m_UserRanking.Init();
		}

		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		
		public void CopyFrom( GSC_USER_RANKING_ACK arg )
		{
			// Fills the existing entry from arg rather than sharing arg's object.
			m_UserRanking.CopyFrom( arg.m_UserRanking );
		}

		public bool Compare( GSC_USER_RANKING_ACK arg )
		{
			bool ret_var = true;
			// Result depends entirely on TotalRankingUserInfo.Compare. A null arg throws here.
			ret_var &= m_UserRanking.Compare( arg.m_UserRanking );
			return ret_var;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, this );
			Write( packet, this );
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_USER_RANKING_ACK self = this;
			Read( packet, ref self );
		}
		
		public static void Write(ReaL.Packet packet, GSC_USER_RANKING_ACK arg)
		{
			// Write and Read each handle exactly this one entry, so their call pairs must stay
			// matched.
			WD_Struct.TotalRankingUserInfo.Write(packet, arg.m_UserRanking );
		}
		
		public static void Read(ReaL.Packet packet, ref GSC_USER_RANKING_ACK arg)
		{
			WD_Struct.TotalRankingUserInfo.Read(packet, ref arg.m_UserRanking );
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
			        58, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.GSC_USER_RANKING_ACK";
			}

            public override ReaL.Protocol Create()
            {
                return new GSC_USER_RANKING_ACK();
            }
		}
	}
}
