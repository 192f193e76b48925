using System;
using ReaL;
using WD_Struct;
using WD_ProtocolCommunity;

namespace WD_ProtocolCommunity
{
	// Desc:  ħ û
	[Serializable]
	public class CCS_FACEBOOK_FRIEND_LIST_REQ : ReaL.Protocol
	{
		/// <summary>
		/// Carries no fields; the request itself is the whole message.
		/// </summary>
		public CCS_FACEBOOK_FRIEND_LIST_REQ ()
		{
			// ʱȭ  
		}

		#region     ü
		// Desc:  
		///<summary>  Ŀ    </summary>
		///<returns>  Ŀ    スƼ </returns>
		static public CCS_FACEBOOK_FRIEND_LIST_REQ CreateInstance ()
		{
			// Fails with a null reference if Factory.Init has not registered the factory yet.
			return (CCS_FACEBOOK_FRIEND_LIST_REQ)CCS_FACEBOOK_FRIEND_LIST_REQ.Factory.Instance().getProtocol();
		}
		
		// Desc: ü   
		///<summary>ü   </summary>
		///<returns>ü   </returns>
		public override ReaL.Protocol Create ()
		{
			Console.Write("ProtocolCreate");

			return new CCS_FACEBOOK_FRIEND_LIST_REQ();
		}
		
		// Desc:    ID 
		///<summary>    ID 
		///</summary>
		///<returns>   ID</returns>
		public override string repository_id ()
		{
			// Must stay equal to the string returned by Factory.repository_id.
			return "WD_ProtocolCommunity.CCS_FACEBOOK_FRIEND_LIST_REQ";
		}

		// Desc: ʱȭ 
		///<summary>ʱȭ 
		///</summary>
		public override void Init ()
		{
			// The static overload has an empty body, since there is no state to reset.
			Init(this);
		}

		///<summary>ʱȭ 
		///</summary>
		///<param name="self">ʱȭ  信    </param>
		public static void Init (CCS_FACEBOOK_FRIEND_LIST_REQ self)
		{
		}

		// Desc:  丮  ü   
		///<summary> 丮  ü   </summary>
		///<returns> 丮  ü   </returns>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return CCS_FACEBOOK_FRIEND_LIST_REQ.Factory.Instance();
		}

		#endregion

		#region     翬
		public void CopyFrom (CCS_FACEBOOK_FRIEND_LIST_REQ arg)
		{
		}
		
		/// <summary>
		/// With no fields, any two instances always compare equal.
		/// </summary>
		public bool Compare (CCS_FACEBOOK_FRIEND_LIST_REQ arg)
		{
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
			// Only the base protocol part goes on the wire, because the static Write adds nothing.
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
			CCS_FACEBOOK_FRIEND_LIST_REQ data = this;
			Read(packet, ref data);
		}
		
		// Desc:     з
		///<summary>     з
		///</summary>
		///<param name="packet">     з  吡  </param>
		///<param name="arg">     з  </param>
		public static void Write (ReaL.Packet packet, CCS_FACEBOOK_FRIEND_LIST_REQ arg)
		{
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д  吡  </param>
		///<param name="arg">     д  </param>
		public static void Read (ReaL.Packet packet, ref CCS_FACEBOOK_FRIEND_LIST_REQ arg)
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

			public static CCS_FACEBOOK_FRIEND_LIST_REQ.Factory selfInstance = null;

			// Desc:  丮   ʱȭ
			///<summary> 丮   ʱȭ
			///</summary>
			public static void Init ()
			{
				// Registers id 42 in "ProtocolCommunity"; the id must be unique within that group.
				selfInstance = (CCS_FACEBOOK_FRIEND_LIST_REQ.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 42, new CCS_FACEBOOK_FRIEND_LIST_REQ.Factory());
			}

			// Desc:  丮    ޱ
			///<summary> 丮    ޱ
			///</summary>
			public static CCS_FACEBOOK_FRIEND_LIST_REQ.Factory Instance ()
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
				return "WD_ProtocolCommunity.CCS_FACEBOOK_FRIEND_LIST_REQ";
			}

			// Desc: ü   
			///<summary>ü   </summary>
			///<returns>ü   </returns>
			public override ReaL.Protocol Create()
			{
				return new CCS_FACEBOOK_FRIEND_LIST_REQ();
			}
		}
		#endregion
	};

}
