using System;
using ReaL;
using WD_Struct;
using WD_ProtocolCommunity;

namespace WD_ProtocolCommunity
{
	// Desc:  ħ    
	[Serializable]
	public class CSC_FACEBOOK_FRIEND_LIST_NAK : ReaL.Protocol
	{
		/// <summary>
		/// Holds the error code for a failed friend-list request. The value is 0 after Init.
		/// </summary>
		public short m_wErrorCode;	// Ŭ̾Ʈ  ڵ 

		public CSC_FACEBOOK_FRIEND_LIST_NAK ()
		{
			// ʱȭ  
		}

		#region     ü
		// Desc:  
		///<summary>  Ŀ    </summary>
		///<returns>  Ŀ    スƼ </returns>
		static public CSC_FACEBOOK_FRIEND_LIST_NAK CreateInstance ()
		{
			// Throws if Factory.Init has not registered the factory yet.
			return (CSC_FACEBOOK_FRIEND_LIST_NAK)CSC_FACEBOOK_FRIEND_LIST_NAK.Factory.Instance().getProtocol();
		}
		
		// Desc: ü   
		///<summary>ü   </summary>
		///<returns>ü   </returns>
		public override ReaL.Protocol Create ()
		{
			Console.Write("ProtocolCreate");

			return new CSC_FACEBOOK_FRIEND_LIST_NAK();
		}
		
		// Desc:    ID 
		///<summary>    ID 
		///</summary>
		///<returns>   ID</returns>
		public override string repository_id ()
		{
			// Kept identical to the string returned by Factory.repository_id.
			return "WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK";
		}

		// Desc: ʱȭ 
		///<summary>ʱȭ 
		///</summary>
		public override void Init ()
		{
			Init(this);
		}

		///<summary>ʱȭ 
		///</summary>
		///<param name="self">ʱȭ  信    </param>
		public static void Init (CSC_FACEBOOK_FRIEND_LIST_NAK self)
		{
			// Zero is the reset value when the instance is reused.
			self.m_wErrorCode = 0;
		}

		// Desc:  丮  ü   
		///<summary> 丮  ü   </summary>
		///<returns> 丮  ü   </returns>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return CSC_FACEBOOK_FRIEND_LIST_NAK.Factory.Instance();
		}

		#endregion

		#region     翬
		public void CopyFrom (CSC_FACEBOOK_FRIEND_LIST_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare (CSC_FACEBOOK_FRIEND_LIST_NAK arg)
		{
			bool bRet = true;
			// Equality depends only on the error code.
			bRet &= m_wErrorCode == arg.m_wErrorCode;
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
			// The base protocol part goes first, then the code; ReadPacket reads only the code.
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д´  吡  </param>
		public override void ReadPacket (ReaL.Packet packet)
		{
			// "this" cannot be passed by ref, so a local reference is used instead.
			CSC_FACEBOOK_FRIEND_LIST_NAK data = this;
			Read(packet, ref data);
		}
		
		// Desc:     з
		///<summary>     з
		///</summary>
		///<param name="packet">     з  吡  </param>
		///<param name="arg">     з  </param>
		public static void Write (ReaL.Packet packet, CSC_FACEBOOK_FRIEND_LIST_NAK arg)
		{
			// The body is a single short; Read must match its type.
			ReaL.Protocol.Write(packet, arg.m_wErrorCode);
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д  吡  </param>
		///<param name="arg">     д  </param>
		public static void Read (ReaL.Packet packet, ref CSC_FACEBOOK_FRIEND_LIST_NAK arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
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

			public static CSC_FACEBOOK_FRIEND_LIST_NAK.Factory selfInstance = null;

			// Desc:  丮   ʱȭ
			///<summary> 丮   ʱȭ
			///</summary>
			public static void Init ()
			{
				// Registers id 44 in "ProtocolCommunity"; the id must be unique within that group.
				selfInstance = (CSC_FACEBOOK_FRIEND_LIST_NAK.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 44, new CSC_FACEBOOK_FRIEND_LIST_NAK.Factory());
			}

			// Desc:  丮    ޱ
			///<summary> 丮    ޱ
			///</summary>
			public static CSC_FACEBOOK_FRIEND_LIST_NAK.Factory Instance ()
			{
				// Null until Init has run.
				return selfInstance;
			}

			// Desc:    ID 
			///<summary>    ID 
			///</summary>
			///<returns>   ID</returns>
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_NAK";
			}

			// Desc: ü   
			///<summary>ü   </summary>
			///<returns>ü   </returns>
			public override ReaL.Protocol Create()
			{
				return new CSC_FACEBOOK_FRIEND_LIST_NAK();
			}
		}
		#endregion
	};

}
