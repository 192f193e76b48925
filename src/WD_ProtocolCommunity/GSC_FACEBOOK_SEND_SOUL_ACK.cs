using System;
using ReaL;
using WD_Struct;
using WD_ProtocolCommunity;

namespace WD_ProtocolCommunity
{
	// Desc:   ȥ   
	[Serializable]
	public class GSC_FACEBOOK_SEND_SOUL_ACK : ReaL.Protocol
	{
		/// <summary>
		/// Carries no fields; receiving it is the whole reply.
		/// </summary>
		public GSC_FACEBOOK_SEND_SOUL_ACK ()
		{
			// ʱȭ  
		}

		#region     ü
		// Desc:  
		///<summary>  Ŀ    </summary>
		///<returns>  Ŀ    スƼ </returns>
		static public GSC_FACEBOOK_SEND_SOUL_ACK CreateInstance ()
		{
			// Throws if Factory.Init has not registered the factory yet.
			return (GSC_FACEBOOK_SEND_SOUL_ACK)GSC_FACEBOOK_SEND_SOUL_ACK.Factory.Instance().getProtocol();
		}
		
		// Desc: ü   
		///<summary>ü   </summary>
		///<returns>ü   </returns>
		public override ReaL.Protocol Create ()
		{
			Console.Write("ProtocolCreate");

			return new GSC_FACEBOOK_SEND_SOUL_ACK();
		}
		
		// Desc:    ID 
		///<summary>    ID 
		///</summary>
		///<returns>   ID</returns>
		public override string repository_id ()
		{
			// Kept identical to the string returned by Factory.repository_id.
			return "WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK";
		}

		// Desc: ʱȭ 
		///<summary>ʱȭ 
		///</summary>
		public override void Init ()
		{
			// The static overload is empty, since there is nothing to reset.
			Init(this);
		}

		///<summary>ʱȭ 
		///</summary>
		///<param name="self">ʱȭ  信    </param>
		public static void Init (GSC_FACEBOOK_SEND_SOUL_ACK self)
		{
		}

		// Desc:  丮  ü   
		///<summary> 丮  ü   </summary>
		///<returns> 丮  ü   </returns>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return GSC_FACEBOOK_SEND_SOUL_ACK.Factory.Instance();
		}

		#endregion

		#region     翬
		public void CopyFrom (GSC_FACEBOOK_SEND_SOUL_ACK arg)
		{
		}
		
		public bool Compare (GSC_FACEBOOK_SEND_SOUL_ACK arg)
		{
			// With no fields, any two instances always compare equal.
			bool bRet = true;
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
			// Only the base protocol part is sent, because the static Write adds nothing.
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
			GSC_FACEBOOK_SEND_SOUL_ACK data = this;
			Read(packet, ref data);
		}
		
		// Desc:     з
		///<summary>     з
		///</summary>
		///<param name="packet">     з  吡  </param>
		///<param name="arg">     з  </param>
		public static void Write (ReaL.Packet packet, GSC_FACEBOOK_SEND_SOUL_ACK arg)
		{
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д  吡  </param>
		///<param name="arg">     д  </param>
		public static void Read (ReaL.Packet packet, ref GSC_FACEBOOK_SEND_SOUL_ACK arg)
		{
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

			public static GSC_FACEBOOK_SEND_SOUL_ACK.Factory selfInstance = null;

			// Desc:  丮   ʱȭ
			///<summary> 丮   ʱȭ
			///</summary>
			public static void Init ()
			{
				// Registers id 46 in "ProtocolCommunity"; the id must be unique within that group.
				selfInstance = (GSC_FACEBOOK_SEND_SOUL_ACK.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 46, new GSC_FACEBOOK_SEND_SOUL_ACK.Factory());
			}

			// Desc:  丮    ޱ
			///<summary> 丮    ޱ
			///</summary>
			public static GSC_FACEBOOK_SEND_SOUL_ACK.Factory Instance ()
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
				return "WD_ProtocolCommunity.GSC_FACEBOOK_SEND_SOUL_ACK";
			}

			// Desc: ü   
			///<summary>ü   </summary>
			///<returns>ü   </returns>
			public override ReaL.Protocol Create()
			{
				return new GSC_FACEBOOK_SEND_SOUL_ACK();
			}
		}
		#endregion
	};

}
