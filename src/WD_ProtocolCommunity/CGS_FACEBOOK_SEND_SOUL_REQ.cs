using System;
using ReaL;
using WD_Struct;
using WD_ProtocolCommunity;

namespace WD_ProtocolCommunity
{
	// Desc:   ȥ  û
	[Serializable]
	public class CGS_FACEBOOK_SEND_SOUL_REQ : ReaL.Protocol
	{
		/// <summary>
		/// An empty string after construction or Init, never null from these paths. CopyFrom and
		/// Read may still assign other values.
		/// </summary>
		public string m_szPID = string.Empty;	//  PID

		public CGS_FACEBOOK_SEND_SOUL_REQ ()
		{
			// ʱȭ  
		}

		#region     ü
		// Desc:  
		///<summary>  Ŀ    </summary>
		///<returns>  Ŀ    スƼ </returns>
		static public CGS_FACEBOOK_SEND_SOUL_REQ CreateInstance ()
		{
			// Requires Factory.Init to have run first; otherwise Instance() is null and this call
			// throws.
			return (CGS_FACEBOOK_SEND_SOUL_REQ)CGS_FACEBOOK_SEND_SOUL_REQ.Factory.Instance().getProtocol();
		}
		
		// Desc: ü   
		///<summary>ü   </summary>
		///<returns>ü   </returns>
		public override ReaL.Protocol Create ()
		{
			Console.Write("ProtocolCreate");

			return new CGS_FACEBOOK_SEND_SOUL_REQ();
		}
		
		// Desc:    ID 
		///<summary>    ID 
		///</summary>
		///<returns>   ID</returns>
		public override string repository_id ()
		{
			// Must equal the string returned by Factory.repository_id.
			return "WD_ProtocolCommunity.CGS_FACEBOOK_SEND_SOUL_REQ";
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
		public static void Init (CGS_FACEBOOK_SEND_SOUL_REQ self)
		{
			// Resets the value to empty rather than null, so a reused instance starts from the
			// same state as a new one.
			self.m_szPID = string.Empty;
		}

		// Desc:  丮  ü   
		///<summary> 丮  ü   </summary>
		///<returns> 丮  ü   </returns>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return CGS_FACEBOOK_SEND_SOUL_REQ.Factory.Instance();
		}

		#endregion

		#region     翬
		public void CopyFrom (CGS_FACEBOOK_SEND_SOUL_REQ arg)
		{
			// Assigning the string shares the reference, which is harmless because strings are
			// immutable.
			m_szPID = arg.m_szPID;
		}
		
		public bool Compare (CGS_FACEBOOK_SEND_SOUL_REQ arg)
		{
			bool bRet = true;
			// String == compares contents, not references.
			bRet &= m_szPID == arg.m_szPID;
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
			// The base protocol part goes first, then the PID; ReadPacket reads only the PID.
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
			CGS_FACEBOOK_SEND_SOUL_REQ data = this;
			Read(packet, ref data);
		}
		
		// Desc:     з
		///<summary>     з
		///</summary>
		///<param name="packet">     з  吡  </param>
		///<param name="arg">     з  </param>
		public static void Write (ReaL.Packet packet, CGS_FACEBOOK_SEND_SOUL_REQ arg)
		{
			// The PID is the only field in the body.
			ReaL.Protocol.Write(packet, arg.m_szPID);
		}
		
		// Desc:     д´
		///<summary>     д´
		///</summary>
		///<param name="packet">     д  吡  </param>
		///<param name="arg">     д  </param>
		public static void Read (ReaL.Packet packet, ref CGS_FACEBOOK_SEND_SOUL_REQ arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_szPID);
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

			public static CGS_FACEBOOK_SEND_SOUL_REQ.Factory selfInstance = null;

			// Desc:  丮   ʱȭ
			///<summary> 丮   ʱȭ
			///</summary>
			public static void Init ()
			{
				// Registers id 45 in "ProtocolCommunity"; the id must be unique within that group.
				selfInstance = (CGS_FACEBOOK_SEND_SOUL_REQ.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolCommunity", 45, new CGS_FACEBOOK_SEND_SOUL_REQ.Factory());
			}

			// Desc:  丮    ޱ
			///<summary> 丮    ޱ
			///</summary>
			public static CGS_FACEBOOK_SEND_SOUL_REQ.Factory Instance ()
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
				return "WD_ProtocolCommunity.CGS_FACEBOOK_SEND_SOUL_REQ";
			}

			// Desc: ü   
			///<summary>ü   </summary>
			///<returns>ü   </returns>
			public override ReaL.Protocol Create()
			{
				return new CGS_FACEBOOK_SEND_SOUL_REQ();
			}
		}
		#endregion
	};

}
