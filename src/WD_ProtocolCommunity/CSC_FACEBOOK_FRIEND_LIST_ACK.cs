using System;
using ReaL;
using WD_Struct;
using WD_ProtocolCommunity;

namespace WD_ProtocolCommunity
{
	// Desc:  ħ   
	[Serializable]
	public class CSC_FACEBOOK_FRIEND_LIST_ACK : ReaL.Protocol
	{
		/// <summary>
		/// Created with the message and reset or filled in place by Init and CopyFrom, never
		/// replaced.
		/// </summary>
		public WD_Struct.FacebookFriendList kList = new WD_Struct.FacebookFriendList();	// 佩  ħ  

		public CSC_FACEBOOK_FRIEND_LIST_ACK ()
		{
			// ʱȭ  
		}

		#region     ü
		// Desc:  
		///<summary>  Ŀ    </summary>
		///<returns>  Ŀ    スƼ </returns>
		static public CSC_FACEBOOK_FRIEND_LIST_ACK CreateInstance ()
		{
			// Requires Factory.Init to have run first, or Instance() is null and this call throws.
			return (CSC_FACEBOOK_FRIEND_LIST_ACK)CSC_FACEBOOK_FRIEND_LIST_ACK.Factory.Instance().getProtocol();
		}
		
		// Desc: ü   
		///<summary>ü   </summary>
		///<returns>ü   </returns>
		public override ReaL.Protocol Create ()
		{
			Console.Write("ProtocolCreate");

			return new CSC_FACEBOOK_FRIEND_LIST_ACK();
		}
		
		// Desc:    ID 
		///<summary>    ID 
		///</summary>
		///<returns>   ID</returns>
		public override string repository_id ()
		{
			// Matches the string returned by Factory.repository_id.
			return "WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK";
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
		public static void Init (CSC_FACEBOOK_FRIEND_LIST_ACK self)
		{
			// Clears the existing list object instead of allocating a new one.
			self.kList.Init();
		}

		// Desc:  丮  ü   
		///<summary> 丮  ü   </summary>
		///<returns> 丮  ü   </returns>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return CSC_FACEBOOK_FRIEND_LIST_ACK.Factory.Instance();
		}

		#endregion

		#region     翬
		public void CopyFrom (CSC_FACEBOOK_FRIEND_LIST_ACK arg)
		{
			// Copies the contents through the list's own CopyFrom, so the two messages never share
			// one list instance.
			kList.CopyFrom(arg.kList);
		}
		
		public bool Compare (CSC_FACEBOOK_FRIEND_LIST_ACK arg)
		{
			bool bRet = true;
			// The result depends only on the list's own Compare.
			bRet &= kList.Compare(arg.kList);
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
			// The base protocol part is written first, then the list. ReadPacket reads only the
			// list.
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
			CSC_FACEBOOK_FRIEND_LIST_ACK data = this;
			Read(packet, ref data);
		}
		
		// Desc:     з
		///<summary>     з
		///</summary>
		///<param name="packet">     з  吡  </param>
		///<param name="arg">     з  </param>
		public static void Write (ReaL.Packet packet, CSC_FACEBOOK_FRIEND_LIST_ACK arg)
		{
			// The list's own Write defines the layout of the whole body.
			WD_Struct.FacebookFriendList.Write(packet, arg.kList);
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д  吡  </param>
		///<param name="arg">     д  </param>
		public static void Read (ReaL.Packet packet, ref CSC_FACEBOOK_FRIEND_LIST_ACK arg)
		{
			WD_Struct.FacebookFriendList.Read(packet, ref arg.kList);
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

			public static CSC_FACEBOOK_FRIEND_LIST_ACK.Factory selfInstance = null;

			// Desc:  丮   ʱȭ
			///<summary> 丮   ʱȭ
			///</summary>
			public static void Init ()
			{
				// Registers id 43 in "ProtocolCommunity"; the id must be unique within that group.
				selfInstance = (CSC_FACEBOOK_FRIEND_LIST_ACK.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 43, new CSC_FACEBOOK_FRIEND_LIST_ACK.Factory());
			}

			// Desc:  丮    ޱ
			///<summary> 丮    ޱ
			///</summary>
			public static CSC_FACEBOOK_FRIEND_LIST_ACK.Factory Instance ()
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
				return "WD_ProtocolCommunity.CSC_FACEBOOK_FRIEND_LIST_ACK";
			}

			// Desc: ü   
			///<summary>ü   </summary>
			///<returns>ü   </returns>
			public override ReaL.Protocol Create()
			{
				return new CSC_FACEBOOK_FRIEND_LIST_ACK();
			}
		}
		#endregion
	};

}
