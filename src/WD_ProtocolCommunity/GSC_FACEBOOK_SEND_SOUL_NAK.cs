using System;
using ReaL;
using WD_Struct;
using WD_ProtocolCommunity;

namespace WD_ProtocolCommunity
{
	// Desc:   ȥ    
	[Serializable]
	public class GSC_FACEBOOK_SEND_SOUL_NAK : ReaL.Protocol
	{
		/// <summary>
		/// Holds the error code for a failed send. The value is 0 after Init.
		/// </summary>
		public short m_wErrorCode;	// Ŭ̾Ʈ  ڵ 

		public GSC_FACEBOOK_SEND_SOUL_NAK ()
		{
			// ʱȭ  
		}

		#region     ü
		// Desc:  
		///<summary>  Ŀ    </summary>
		///<returns>  Ŀ    スƼ </returns>
		static public GSC_FACEBOOK_SEND_SOUL_NAK CreateInstance ()
		{
			// Requires Factory.Init to have run first; otherwise Instance() is null and this call
			// throws.
			return (GSC_FACEBOOK_SEND_SOUL_NAK)GSC_FACEBOOK_SEND_SOUL_NAK.Factory.Instance().getProtocol();
		}
		
		// Desc: ü   
		///<summary>ü   </summary>
		///<returns>ü   </returns>
		public override ReaL.Protocol Create ()
		{
			Console.Write("ProtocolCreate");

			return new GSC_FACEBOOK_SEND_SOUL_NAK();
		}
		
		// Desc:    ID 
		///<summary>    ID 
		///</summary>
		///<returns>   ID</returns>
		public override string repository_id ()
		{
			// Must equal the string returned by Factory.repository_id.
			return "WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK";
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
		public static void Init (GSC_FACEBOOK_SEND_SOUL_NAK self)
		{
			// Zero is the reset value for a reused instance.
			self.m_wErrorCode = 0;
		}

		// Desc:  丮  ü   
		///<summary> 丮  ü   </summary>
		///<returns> 丮  ü   </returns>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return GSC_FACEBOOK_SEND_SOUL_NAK.Factory.Instance();
		}

		#endregion

		#region     翬
		public void CopyFrom (GSC_FACEBOOK_SEND_SOUL_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare (GSC_FACEBOOK_SEND_SOUL_NAK arg)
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
			GSC_FACEBOOK_SEND_SOUL_NAK data = this;
			Read(packet, ref data);
		}
		
		// Desc:     з
		///<summary>     з
		///</summary>
		///<param name="packet">     з  吡  </param>
		///<param name="arg">     з  </param>
		public static void Write (ReaL.Packet packet, GSC_FACEBOOK_SEND_SOUL_NAK arg)
		{
			// The body is a single short; Read must use the same type.
			ReaL.Protocol.Write(packet, arg.m_wErrorCode);
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д  吡  </param>
		///<param name="arg">     д  </param>
		public static void Read (ReaL.Packet packet, ref GSC_FACEBOOK_SEND_SOUL_NAK arg)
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

			public static GSC_FACEBOOK_SEND_SOUL_NAK.Factory selfInstance = null;

			// Desc:  丮   ʱȭ
			///<summary> 丮   ʱȭ
			///</summary>
			public static void Init ()
			{
				// Registers id 47 in "ProtocolCommunity"; the id must be unique within that group.
				selfInstance = (GSC_FACEBOOK_SEND_SOUL_NAK.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 47, new GSC_FACEBOOK_SEND_SOUL_NAK.Factory());
			}

			// Desc:  丮    ޱ
			///<summary> 丮    ޱ
			///</summary>
			public static GSC_FACEBOOK_SEND_SOUL_NAK.Factory Instance ()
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
				return "WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_NAK";
			}

			// Desc: ü   
			///<summary>ü   </summary>
			///<returns>ü   </returns>
			public override ReaL.Protocol Create()
			{
				return new GSC_FACEBOOK_SEND_SOUL_NAK();
			}
		}
		#endregion
	};

}
