using System;
using ReaL;
using WD_Struct;
using WD_ProtocolCommunity;

namespace WD_ProtocolCommunity
{
	// Desc:  ģ       
	[Serializable]
	public class CSC_VISIT_FACEBOOK_USER_NAK : ReaL.Protocol
	{
		/// <summary>
		/// Holds the error code sent back when the visit is refused. The value is 0 after Init.
		/// </summary>
		public short m_wErrorCode;	// Ŭ̾Ʈ  ڵ 

		public CSC_VISIT_FACEBOOK_USER_NAK ()
		{
			// ʱȭ  
		}

		#region     ü
		// Desc:  
		///<summary>  Ŀ    </summary>
		///<returns>  Ŀ    スƼ </returns>
		static public CSC_VISIT_FACEBOOK_USER_NAK CreateInstance ()
		{
			// Needs Factory.Init to have run first; otherwise Instance() is null and this call
			// throws.
			return (CSC_VISIT_FACEBOOK_USER_NAK)CSC_VISIT_FACEBOOK_USER_NAK.Factory.Instance().getProtocol();
		}
		
		// Desc: ü   
		///<summary>ü   </summary>
		///<returns>ü   </returns>
		public override ReaL.Protocol Create ()
		{
			Console.Write("ProtocolCreate");

			return new CSC_VISIT_FACEBOOK_USER_NAK();
		}
		
		// Desc:    ID 
		///<summary>    ID 
		///</summary>
		///<returns>   ID</returns>
		public override string repository_id ()
		{
			// Kept identical to the string returned by Factory.repository_id.
			return "WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK";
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
		public static void Init (CSC_VISIT_FACEBOOK_USER_NAK self)
		{
			// Zero is the reset value for a reused instance.
			self.m_wErrorCode = 0;
		}

		// Desc:  丮  ü   
		///<summary> 丮  ü   </summary>
		///<returns> 丮  ü   </returns>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return CSC_VISIT_FACEBOOK_USER_NAK.Factory.Instance();
		}

		#endregion

		#region     翬
		public void CopyFrom (CSC_VISIT_FACEBOOK_USER_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare (CSC_VISIT_FACEBOOK_USER_NAK arg)
		{
			bool bRet = true;
			// Only one field, so equality reduces to comparing the error codes.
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
			// The base protocol part is written before the error code. ReadPacket expects that
			// part to be consumed already and reads only the code.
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
			CSC_VISIT_FACEBOOK_USER_NAK data = this;
			Read(packet, ref data);
		}
		
		// Desc:     з
		///<summary>     з
		///</summary>
		///<param name="packet">     з  吡  </param>
		///<param name="arg">     з  </param>
		public static void Write (ReaL.Packet packet, CSC_VISIT_FACEBOOK_USER_NAK arg)
		{
			// The wire body is only this short; Read must take the same type.
			ReaL.Protocol.Write(packet, arg.m_wErrorCode);
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д  吡  </param>
		///<param name="arg">     д  </param>
		public static void Read (ReaL.Packet packet, ref CSC_VISIT_FACEBOOK_USER_NAK arg)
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

			public static CSC_VISIT_FACEBOOK_USER_NAK.Factory selfInstance = null;

			// Desc:  丮   ʱȭ
			///<summary> 丮   ʱȭ
			///</summary>
			public static void Init ()
			{
				// Registers id 41 in "ProtocolCommunity", the id right after the matching ACK. Ids
				// must not collide within the group.
				selfInstance = (CSC_VISIT_FACEBOOK_USER_NAK.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 41, new CSC_VISIT_FACEBOOK_USER_NAK.Factory());
			}

			// Desc:  丮    ޱ
			///<summary> 丮    ޱ
			///</summary>
			public static CSC_VISIT_FACEBOOK_USER_NAK.Factory Instance ()
			{
				// Null until Init registers the factory.
				return selfInstance;
			}

			// Desc:    ID 
			///<summary>    ID 
			///</summary>
			///<returns>   ID</returns>
			public override string repository_id()
			{
				return "WD_ProtocolCommunity.CSC_VISIT_FACEBOOK_USER_NAK";
			}

			// Desc: ü   
			///<summary>ü   </summary>
			///<returns>ü   </returns>
			public override ReaL.Protocol Create()
			{
				return new CSC_VISIT_FACEBOOK_USER_NAK();
			}
		}
		#endregion
	};

}
