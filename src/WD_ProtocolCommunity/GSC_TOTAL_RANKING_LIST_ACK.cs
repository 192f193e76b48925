/*
 * Carries one TotalRankingUserInfo plus a TotalRankingUserInfoList, and hands every operation on
 * them to those types' own Init, CopyFrom, Compare, Write and Read. WritePacket sends the
 * ReaL.Protocol base part, then the single entry, then the list, and Read takes them back in that
 * same order. The nested Factory registers the type with ReaL.ProtocolBroker and holds the
 * instance that CreateInstance and factoryObject depend on.
 */
using System;
using WD_Struct;

namespace WD_ProtocolCommunity
{
	[System.SerializableAttribute]
	public class GSC_TOTAL_RANKING_LIST_ACK : ReaL.Protocol
	{
		/// <summary>
		/// Both nested objects are created with the message, so Init and CopyFrom always work on
		/// existing instances. Read passes them by ref and may swap them.
		/// </summary>
		public	TotalRankingUserInfo	m_UserRanking = new TotalRankingUserInfo();
		public	TotalRankingUserInfoList	m_RankingList = new TotalRankingUserInfoList();
		
		public GSC_TOTAL_RANKING_LIST_ACK()
		{
		}
		
		public static GSC_TOTAL_RANKING_LIST_ACK CreateInstance()
		{
			return (GSC_TOTAL_RANKING_LIST_ACK)Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new GSC_TOTAL_RANKING_LIST_ACK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(GSC_TOTAL_RANKING_LIST_ACK self)
		{
			self.m_UserRanking.Init();
			self.m_RankingList.Init();
		}

		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		
		public void CopyFrom( GSC_TOTAL_RANKING_LIST_ACK arg )
		{
			// Copies contents into the existing m_UserRanking and m_RankingList instead of taking
			// arg's references.
			m_UserRanking.CopyFrom( arg.m_UserRanking );
			m_RankingList.CopyFrom( arg.m_RankingList );
		}

		public bool Compare( GSC_TOTAL_RANKING_LIST_ACK arg )
		{
			bool ret_var = true;
			// Both comparisons always run because &= does not short-circuit. A null arg throws.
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
			GSC_TOTAL_RANKING_LIST_ACK self = this;
			Read( packet, ref self );
		}
		
		public static void Write(ReaL.Packet packet, GSC_TOTAL_RANKING_LIST_ACK arg)
		{
			// The single entry comes before the list on the wire. Reordering these two lines
			// without reordering Read would misalign decoding.
			WD_Struct.TotalRankingUserInfo.Write(packet, arg.m_UserRanking );
			WD_Struct.TotalRankingUserInfoList.Write(packet, arg.m_RankingList );
		}
		
		public static void Read(ReaL.Packet packet, ref GSC_TOTAL_RANKING_LIST_ACK arg)
		{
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
			    selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 
			        52, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.GSC_TOTAL_RANKING_LIST_ACK";
			}

            public override ReaL.Protocol Create()
            {
                return new GSC_TOTAL_RANKING_LIST_ACK();
            }
		}
	}
}
