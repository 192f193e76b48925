/*
 * Carries a result byte, a GiftInfoList and two int battle-point values, and moves them between a
 * ReaL.Packet and the object. WritePacket sends the ReaL.Protocol base part and then the four
 * fields through Write. ReadPacket fills them back through Read, which must visit the same fields
 * in the same order with the same types. Init, CopyFrom and Compare each cover all four fields and
 * hand the list to its own methods. The nested Factory must be initialised before CreateInstance
 * is used.
 */
using System;
using WD_Struct;

namespace WD_ProtocolCommunity
{
	[System.SerializableAttribute]
	public class GSC_RANKING_REWARD_ACK : ReaL.Protocol
	{
		public	byte		m_nResult;
		public	int		m_nPreBattlePoint;
		public	int		m_nCurBattlePoint;
		/// <summary>
		/// Allocated with the message so that Init, CopyFrom and Compare can call into it directly.
		/// Read passes the field by ref, so it may replace the instance.
		/// </summary>
		public	GiftInfoList	m_GiftList = new GiftInfoList();
		
		public GSC_RANKING_REWARD_ACK()
		{
		}
		
		public static GSC_RANKING_REWARD_ACK CreateInstance()
		{
			return (GSC_RANKING_REWARD_ACK)Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new GSC_RANKING_REWARD_ACK();
		}

		public override string repository_id()
		{
			return "WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK";
		}

		public override void Init()
		{
			Init(this);
		}

		public static void Init(GSC_RANKING_REWARD_ACK self)
		{
			self.m_nResult	= 0;
			// Resets the existing list object in place instead of allocating a new one.
			self.m_GiftList.Init();
			self.m_nPreBattlePoint	= 0;
			self.m_nCurBattlePoint	= 0;
		}

		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		
		public void CopyFrom( GSC_RANKING_REWARD_ACK arg )
		{
			m_nResult	=	arg.m_nResult;
			// Copies into this message's own list instance. The field keeps pointing at that
			// instance rather than at arg's list.
			m_GiftList.CopyFrom( arg.m_GiftList );
			m_nPreBattlePoint	=	arg.m_nPreBattlePoint;
			m_nCurBattlePoint	=	arg.m_nCurBattlePoint;
		}

		public bool Compare( GSC_RANKING_REWARD_ACK arg )
		{
			// The non-short-circuit &= runs every comparison even after a mismatch. A null arg
			// throws on the first field.
			bool ret_var = true;
			ret_var &= m_nResult	==	arg.m_nResult	;
			ret_var &= m_GiftList.Compare( arg.m_GiftList );
			ret_var &= m_nPreBattlePoint	==	arg.m_nPreBattlePoint	;
			ret_var &= m_nCurBattlePoint	==	arg.m_nCurBattlePoint	;
			return ret_var;
		}

		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, this );
			Write( packet, this );
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			GSC_RANKING_REWARD_ACK self = this;
			Read( packet, ref self );
		}
		
		public static void Write(ReaL.Packet packet, GSC_RANKING_REWARD_ACK arg)
		{
			// The wire order is m_nResult, gift list, m_nPreBattlePoint, m_nCurBattlePoint. Read
			// below must follow it exactly, or every later value is decoded from the wrong
			// position.
			ReaL.Protocol.Write( packet, arg.m_nResult );
			WD_Struct.GiftInfoList.Write(packet, arg.m_GiftList );
			ReaL.Protocol.Write( packet, arg.m_nPreBattlePoint );
			ReaL.Protocol.Write( packet, arg.m_nCurBattlePoint );
		}
		
		public static void Read(ReaL.Packet packet, ref GSC_RANKING_REWARD_ACK arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nResult );
			WD_Struct.GiftInfoList.Read(packet, ref arg.m_GiftList );
			ReaL.Protocol.Read (packet, ref arg.m_nPreBattlePoint );
			ReaL.Protocol.Read (packet, ref arg.m_nCurBattlePoint );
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
			        55, new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK";
			}

            public override ReaL.Protocol Create()
            {
                return new GSC_RANKING_REWARD_ACK();
            }
		}
	}
}
