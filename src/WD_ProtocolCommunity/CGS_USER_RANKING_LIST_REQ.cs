using System;
using ReaL;
using WD_Struct;
using WD_ProtocolCommunity;

namespace WD_ProtocolCommunity
{
	// Desc:  ī   Ʈ û
	[Serializable]
	public class CGS_USER_RANKING_LIST_REQ : ReaL.Protocol
	{
		/// <summary>
		/// Carries no fields; the request itself is the whole message.
		/// </summary>
		public CGS_USER_RANKING_LIST_REQ ()
		{
			// ʱȭ  
		}

		#region     ü
		// Desc:  
		///<summary>  Ŀ    </summary>
		///<returns>  Ŀ    スƼ </returns>
		static public CGS_USER_RANKING_LIST_REQ CreateInstance ()
		{
			// Throws if Factory.Init has not registered the factory yet.
			return (CGS_USER_RANKING_LIST_REQ)CGS_USER_RANKING_LIST_REQ.Factory.Instance().getProtocol();
		}
		
		// Desc: ü   
		///<summary>ü   </summary>
		///<returns>ü   </returns>
		public override ReaL.Protocol Create ()
		{
			Console.Write("ProtocolCreate");

			return new CGS_USER_RANKING_LIST_REQ();
		}
		
		// Desc:    ID 
		///<summary>    ID 
		///</summary>
		///<returns>   ID</returns>
		public override string repository_id ()
		{
			// Kept identical to the string returned by Factory.repository_id.
			return "WD_ProtocolCommunity.CGS_USER_RANKING_LIST_REQ";
		}

		// Desc: ʱȭ 
		///<summary>ʱȭ 
		///</summary>
		public override void Init ()
		{
			// The static overload is empty, since there is no state to reset.
			Init(this);
		}

		///<summary>ʱȭ 
		///</summary>
		///<param name="self">ʱȭ  信    </param>
		public static void Init (CGS_USER_RANKING_LIST_REQ self)
		{
		}

		// Desc:  丮  ü   
		///<summary> 丮  ü   </summary>
		///<returns> 丮  ü   </returns>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return CGS_USER_RANKING_LIST_REQ.Factory.Instance();
		}

		#endregion

		#region     翬
		public void CopyFrom (CGS_USER_RANKING_LIST_REQ arg)
		{
		}
		
		public bool Compare (CGS_USER_RANKING_LIST_REQ arg)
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
			// Only the base protocol part goes on the wire, because the static Write is empty.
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
			CGS_USER_RANKING_LIST_REQ data = this;
			Read(packet, ref data);
		}
		
		// Desc:     з
		///<summary>     з
		///</summary>
		///<param name="packet">     з  吡  </param>
		///<param name="arg">     з  </param>
		public static void Write (ReaL.Packet packet, CGS_USER_RANKING_LIST_REQ arg)
		{
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д  吡  </param>
		///<param name="arg">     д  </param>
		public static void Read (ReaL.Packet packet, ref CGS_USER_RANKING_LIST_REQ arg)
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

			public static CGS_USER_RANKING_LIST_REQ.Factory selfInstance = null;

			// Desc:  丮   ʱȭ
			///<summary> 丮   ʱȭ
			///</summary>
			public static void Init ()
			{
				// Registers id 48 in "ProtocolCommunity"; the id must be unique within that group.
				selfInstance = (CGS_USER_RANKING_LIST_REQ.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 48, new CGS_USER_RANKING_LIST_REQ.Factory());
			}

			// Desc:  丮    ޱ
			///<summary> 丮    ޱ
			///</summary>
			public static CGS_USER_RANKING_LIST_REQ.Factory Instance ()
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
				return "WD_ProtocolCommunity.CGS_USER_RANKING_LIST_REQ";
			}

			// Desc: ü   
			///<summary>ü   </summary>
			///<returns>ü   </returns>
			public override ReaL.Protocol Create()
			{
				return new CGS_USER_RANKING_LIST_REQ();
			}
		}
		#endregion
	};

}
