using System;
using ReaL;
using WD_Struct;
using WD_ProtocolCommunity;

namespace WD_ProtocolCommunity
{
	// Desc:  ģ   
	[Serializable]
	public class CSC_VISIT_FACEBOOK_USER_ACK : ReaL.Protocol
	{
		/// <summary>
		/// Serialized in Write/Read after m_szNick, not in the order the fields are declared here.
		/// </summary>
		public short m_nLevel;	//      Ƽָε  
		public int m_nBattlePoint;	//     ֽ   2048
		public string m_szNick = string.Empty;	//    
		/// <summary>
		/// Nested members are created once with the message; Init and CopyFrom reset or fill them
		/// in place and never replace the instances.
		/// </summary>
		public WD_Struct.LeaderHeroInfo m_kLeaderHeroInfo = new WD_Struct.LeaderHeroInfo();	// ؿ    
		public WD_Struct.VisitHeroList m_VisitHeroList = new WD_Struct.VisitHeroList();	//    ֽ   
		public WD_Struct.VisitBuildingList m_VisitBuildingList = new WD_Struct.VisitBuildingList();	//    ǹ ִ   

		public CSC_VISIT_FACEBOOK_USER_ACK ()
		{
			// ʱȭ  
		}

		#region     ü
		// Desc:  
		///<summary>  Ŀ    </summary>
		///<returns>  Ŀ    スƼ </returns>
		static public CSC_VISIT_FACEBOOK_USER_ACK CreateInstance ()
		{
			// Goes through the factory registered by Factory.Init; before that Init runs,
			// Instance() returns null and this call throws.
			return (CSC_VISIT_FACEBOOK_USER_ACK)CSC_VISIT_FACEBOOK_USER_ACK.Factory.Instance().getProtocol();
		}
		
		// Desc: ü   
		///<summary>ü   </summary>
		///<returns>ü   </returns>
		public override ReaL.Protocol Create ()
		{
			Console.Write("ProtocolCreate");

			return new CSC_VISIT_FACEBOOK_USER_ACK();
		}
		
		// Desc:    ID 
		///<summary>    ID 
		///</summary>
		///<returns>   ID</returns>
		public override string repository_id ()
		{
			// Must equal the string returned by Factory.repository_id so the message and its
			// factory report the same identity.
			return "WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK";
		}

		// Desc: ʱȭ 
		///<summary>ʱȭ 
		///</summary>
		public override void Init ()
		{
			// Routes to the static overload so that both reset paths share one body.
			Init(this);
		}

		///<summary>ʱȭ 
		///</summary>
		///<param name="self">ʱȭ  信    </param>
		public static void Init (CSC_VISIT_FACEBOOK_USER_ACK self)
		{
			// Resets every serialized field; a field added to Write/Read must also be reset here,
			// or a reused instance keeps stale data.
			self.m_szNick = string.Empty;
			self.m_nLevel = 0;
			self.m_nBattlePoint = 0;
			self.m_kLeaderHeroInfo.Init();
			self.m_VisitHeroList.Init();
			self.m_VisitBuildingList.Init();
		}

		// Desc:  丮  ü   
		///<summary> 丮  ü   </summary>
		///<returns> 丮  ü   </returns>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return CSC_VISIT_FACEBOOK_USER_ACK.Factory.Instance();
		}

		#endregion

		#region     翬
		public void CopyFrom (CSC_VISIT_FACEBOOK_USER_ACK arg)
		{
			m_szNick = arg.m_szNick;
			m_nLevel = arg.m_nLevel;
			m_nBattlePoint = arg.m_nBattlePoint;
			// Nested structures are filled through their own CopyFrom, so this instance keeps its
			// own objects and shares none with arg.
			m_kLeaderHeroInfo.CopyFrom(arg.m_kLeaderHeroInfo);
			m_VisitHeroList.CopyFrom(arg.m_VisitHeroList);
			m_VisitBuildingList.CopyFrom(arg.m_VisitBuildingList);
		}
		
		public bool Compare (CSC_VISIT_FACEBOOK_USER_ACK arg)
		{
			bool bRet = true;
			// Uses &= rather than && so every member comparison runs even after a mismatch; the
			// result is true only if all match.
			bRet &= m_szNick == arg.m_szNick;
			bRet &= m_nLevel == arg.m_nLevel;
			bRet &= m_nBattlePoint == arg.m_nBattlePoint;
			bRet &= m_kLeaderHeroInfo.Compare(arg.m_kLeaderHeroInfo);
			bRet &= m_VisitHeroList.Compare(arg.m_VisitHeroList);
			bRet &= m_VisitBuildingList.Compare(arg.m_VisitBuildingList);
			return bRet;
		}
		
		#endregion

		#region     о 
		// Desc:     з
		///<summary>     з
		///</summary>
		///<param name="packet">     з  吡  </param>
		public override void WritePacket (ReaL.Packet packet)
		{
			// The base protocol part goes first, then this message's fields. ReadPacket reads only
			// the fields, so the base part has already been consumed before it is called.
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д´  吡  </param>
		public override void ReadPacket (ReaL.Packet packet)
		{
			// A local copy is needed because "this" cannot be passed by ref in a class.
			CSC_VISIT_FACEBOOK_USER_ACK data = this;
			Read(packet, ref data);
		}
		
		// Desc:     з
		///<summary>     з
		///</summary>
		///<param name="packet">     з  吡  </param>
		///<param name="arg">     з  </param>
		public static void Write (ReaL.Packet packet, CSC_VISIT_FACEBOOK_USER_ACK arg)
		{
			// The field order here is the wire format: nick, level, battle point, leader hero,
			// hero list, building list. Read must follow exactly the same order.
			ReaL.Protocol.Write(packet, arg.m_szNick);
			ReaL.Protocol.Write(packet, arg.m_nLevel);
			ReaL.Protocol.Write(packet, arg.m_nBattlePoint);
			WD_Struct.LeaderHeroInfo.Write(packet, arg.m_kLeaderHeroInfo);
			WD_Struct.VisitHeroList.Write(packet, arg.m_VisitHeroList);
			WD_Struct.VisitBuildingList.Write(packet, arg.m_VisitBuildingList);
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д  吡  </param>
		///<param name="arg">     д  </param>
		public static void Read (ReaL.Packet packet, ref CSC_VISIT_FACEBOOK_USER_ACK arg)
		{
			// Must mirror Write field for field; any mismatch shifts every later field.
			ReaL.Protocol.Read(packet, ref arg.m_szNick);
			ReaL.Protocol.Read(packet, ref arg.m_nLevel);
			ReaL.Protocol.Read(packet, ref arg.m_nBattlePoint);
			WD_Struct.LeaderHeroInfo.Read(packet, ref arg.m_kLeaderHeroInfo);
			WD_Struct.VisitHeroList.Read(packet, ref arg.m_VisitHeroList);
			WD_Struct.VisitBuildingList.Read(packet, ref arg.m_VisitBuildingList);
		}
		
		#endregion
		
		#region 丮 
		// Desc: 丮  
		///<summary> 丮  
		///</summary>
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;	//      ڰ  Ե Ƚ

			// Desc: 丮 Ŀ 
			///<summary> 丮 Ŀ 
			///</summary>
			public Factory()
			{
			}

			public static CSC_VISIT_FACEBOOK_USER_ACK.Factory selfInstance = null;

			// Desc:  丮   ʱȭ
			///<summary> 丮   ʱȭ
			///</summary>
			public static void Init ()
			{
				// Registers under group "ProtocolCommunity" with id 40. That id must be unique in
				// the group and must be the same on both ends of the connection.
				selfInstance = (CSC_VISIT_FACEBOOK_USER_ACK.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 40, new CSC_VISIT_FACEBOOK_USER_ACK.Factory());
			}

			// Desc:  丮    ޱ
			///<summary> 丮    ޱ
			///</summary>
			public static CSC_VISIT_FACEBOOK_USER_ACK.Factory Instance ()
			{
				// Returns null until Init has been called.
				return selfInstance;
			}

			// Desc:    ID 
			///<summary>    ID 
			///</summary>
			///<returns>   ID</returns>
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_ACK";
			}

			// Desc: ü   
			///<summary>ü   </summary>
			///<returns>ü   </returns>
			public override ReaL.Protocol Create()
			{
				return new CSC_VISIT_FACEBOOK_USER_ACK();
			}
		}
		#endregion
	};

}
