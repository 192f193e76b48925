/*
 * Carries an int remaining-time value, one TotalRankingUserInfo and a TotalRankingUserInfoList. It
 * moves them between a ReaL.Packet and the object in a fixed order: the int first, then the entry,
 * then the list. WritePacket puts the ReaL.Protocol base part before them, and Read must mirror
 * Write field for field. Init, CopyFrom and Compare each cover all three fields, delegating the
 * two nested objects to their own methods. Factory.Init must run before CreateInstance or
 * factoryObject.
 */
using System;
using WD_Struct;

namespace WD_ProtocolCommunity
{
	[System.SerializableAttribute]
	public class GSC_USER_RANKING_LIST_ACK : ReaL.Protocol
	{
		/// <summary>
		/// A plain int, set to 0 by Init. No unit or range is enforced in this class.
		/// </summary>
		public	int		m_dwNextRewardRemainTime;
		/// <summary>
		/// Both nested objects exist from construction, so Init resets them in place. Read passes
		/// them by ref and may replace them.
		/// </summary>
		public	TotalRankingUserInfo	m_UserRanking = new TotalRankingUserInfo();
		public	TotalRankingUserInfoList	m_RankingList = new TotalRankingUserInfoList();
		
		public GSC_USER_RANKING_LIST_ACK()
		{
		}
		
		public static GSC_USER_RANKING_LIST_ACK CreateInstance()
		{
			return (GSC_USER_RANKING_LIST_ACK)Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new GSC_USER_RANKING_LIST_ACK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(GSC_USER_RANKING_LIST_ACK self)
		{
			self.m_dwNextRewardRemainTime	= 0;
			self.m_UserRanking.Init();
			self.m_RankingList.Init();
		}

		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		
		public void CopyFrom( GSC_USER_RANKING_LIST_ACK arg )
		{
			// The int is copied by value, and the two nested objects are filled in place, so this
			// message keeps its own instances.
			m_dwNextRewardRemainTime	=	arg.m_dwNextRewardRemainTime;
			m_UserRanking.CopyFrom( arg.m_UserRanking );
			m_RankingList.CopyFrom( arg.m_RankingList );
		}

		public bool Compare( GSC_USER_RANKING_LIST_ACK arg )
		{
			bool ret_var = true;
			// All three checks run even after a mismatch because &= does not short-circuit. A null
			// arg throws on the first.
			ret_var &= m_dwNextRewardRemainTime	==	arg.m_dwNextRewardRemainTime	;
			ret_var &= m_UserRanking.Compare( arg.m_UserRanking );
			ret_var &= m_RankingList.Compare( arg.m_RankingList );
			return ret_var;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, this );
			Write( packet, this );
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_USER_RANKING_LIST_ACK self = this;
			Read( packet, ref self );
		}
		
		public static void Write(ReaL.Packet packet, GSC_USER_RANKING_LIST_ACK arg)
		{
			// The wire order is the int, then the single entry, then the list. Read below must
			// follow the same order, or each later value is decoded from the wrong position.
			ReaL.Protocol.Write( packet, arg.m_dwNextRewardRemainTime );
			WD_Struct.TotalRankingUserInfo.Write(packet, arg.m_UserRanking );
			WD_Struct.TotalRankingUserInfoList.Write(packet, arg.m_RankingList );
		}
		
		public static void Read(ReaL.Packet packet, ref GSC_USER_RANKING_LIST_ACK arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_dwNextRewardRemainTime );
			WD_Struct.TotalRankingUserInfo.Read(packet, ref arg.m_UserRanking );
			WD_Struct.TotalRankingUserInfoList.Read(packet, ref arg.m_RankingList );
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
			    // Until this runs, selfInstance is null and CreateInstance throws. A broker result
			    // of another type makes the cast throw here.
			    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 
			        49, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.GSC_USER_RANKING_LIST_ACK";
			}

            public override ReaL.Protocol Create()
            {
                return new GSC_USER_RANKING_LIST_ACK();
            }
		}
	}
}
