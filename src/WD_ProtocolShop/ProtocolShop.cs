/*
 * Defines the shop messages passed between client and server: requests named CGS_ and replies
 * named GSC_, split into ACK and NAK. Every message class follows one pattern. A nested Factory
 * registers itself with ProtocolBroker under the group "ProtocolShop" and its own number, and
 * CreateInstance and factoryObject depend on that registered singleton. Sending goes through
 * WritePacket, which writes the base Protocol part and then the class fields through the static
 * Write. Receiving goes through ReadPacket, which fills the fields through the static Read in the
 * same order. Init, CopyFrom and Compare each touch every field, so a new field must be added to
 * all five methods.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
	/// 프로토콜 : WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_ACK
	/// 거래소 자원 거래 ACK
	/// 방향 :	Server->Client
	[System.Serializable]
	public class GSC_BUY_TRADE_RESOURCE_ACK : Protocol
	{
		/// <summary>
		/// Factory builds instances of this message; a single instance of it is kept in
		/// selfInstance once Init registers it with the broker.
		/// </summary>
		public class Factory : ProtocolFactory 
		{
			static public long	count = 0;
			public Factory()
			{
			}
			/// <summary>
			/// Stays null until Init runs, so Instance, CreateInstance and factoryObject all need
			/// Factory.Init to have been called first.
			/// </summary>
			static public Factory selfInstance = null;

			/// <summary>
			/// Registers a new Factory under group "ProtocolShop" with number 10 and keeps what the
			/// broker returns, cast back to Factory. The ten message classes here use 10 through
			/// 19, one number each.
			/// </summary>
			static public void Init ()
			{
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", 10, new Factory());
			}
			
			static public Factory Instance ()
			{
				return selfInstance;
			}
			
			/// <summary>
			/// Must match the message class's own repository_id string below, since both name the
			/// same message.
			/// </summary>
			public override string repository_id()
			{
				return "WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_ACK";
			}

			/// <summary>
			/// Returns a fresh message with only its field initializers applied; Init is not called
			/// here.
			/// </summary>
			public override Protocol Create ()
			{
				return new GSC_BUY_TRADE_RESOURCE_ACK();
			}
			
			
		}
		
		/// <summary>
		/// Asks the registered factory for a message through getProtocol and casts it to this type.
		/// If Factory.Init has not run, Instance() returns null and this call throws
		/// NullReferenceException.
		/// </summary>
		static public GSC_BUY_TRADE_RESOURCE_ACK CreateInstance ()
		{
			return (GSC_BUY_TRADE_RESOURCE_ACK)GSC_BUY_TRADE_RESOURCE_ACK.Factory.Instance().getProtocol();
		}
		
		/// <summary>
		/// Builds a new message like Factory.Create, but also writes "ProtocolCreate" to the
		/// console on each call.
		/// </summary>
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUY_TRADE_RESOURCE_ACK();
		}
		
		public override string repository_id()
		{
			return "WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_ACK";
		}
		
		/// <summary>
		/// Delegates to the static Init so the same reset works on any instance passed in.
		/// </summary>
		public override void Init ()
		{
			Init(this);
		}
		
		/// <summary>
		/// Resets in place: the nested point info is cleared through its own Init rather than
		/// replaced, and the total cash becomes 0.
		/// </summary>
		static public void Init(GSC_BUY_TRADE_RESOURCE_ACK self)
		{
			self.m_kUserPoint.Init();
			self.m_nTotalCashPoint = (int)0;
		}
		/// <summary>
		/// Returns the shared registered factory, which is null before Factory.Init.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return GSC_BUY_TRADE_RESOURCE_ACK.Factory.Instance();
		}
		/// <summary>
		/// Copies the nested point info through its CopyFrom, so this message keeps its own nested
		/// object instead of sharing arg's. A null arg throws NullReferenceException.
		/// </summary>
		public void CopyFrom(GSC_BUY_TRADE_RESOURCE_ACK arg)
		{
			m_kUserPoint.CopyFrom(arg.m_kUserPoint);
			m_nTotalCashPoint = arg.m_nTotalCashPoint;
		}
		
		/// <summary>
		/// Uses non-short-circuit &amp;=, so every field is compared even after a mismatch. For
		/// example, with point info different and cash equal: true &amp; false = false, then false
		/// &amp; true = false.
		/// </summary>
		public bool Compare(GSC_BUY_TRADE_RESOURCE_ACK arg)
		{
			Boolean res = true;
			res &= m_kUserPoint.Compare(arg.m_kUserPoint);
			res &= m_nTotalCashPoint == arg.m_nTotalCashPoint;
			return res;
		}
		
		/// <summary>
		/// The cast to Protocol selects the base overload, so the common Protocol part goes out
		/// before this message's fields.
		/// </summary>
		public override void WritePacket (Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			Write( packet, this );
		}
		public override void ReadPacket (Packet packet)
		{
			// `this` cannot be passed by ref inside a class, so a local copy of the reference is
			// passed instead. Read only assigns through its fields, so this object is the one
			// filled.
			GSC_BUY_TRADE_RESOURCE_ACK _inst = this;
			Read ( packet, ref _inst );
		}
		/// <summary>
		/// Field order on the wire is point info, then total cash. Read must consume them in
		/// exactly this order.
		/// </summary>
		static public void Write(Packet packet, GSC_BUY_TRADE_RESOURCE_ACK arg )
		{
			WD_Struct.UserPointInfo.Write(packet, arg.m_kUserPoint);
			Protocol.Write(packet, arg.m_nTotalCashPoint);
		}
		/// <summary>
		/// Mirrors Write. The nested point info is read through ref into the field this message
		/// already holds.
		/// </summary>
		static public void Read(Packet packet, ref GSC_BUY_TRADE_RESOURCE_ACK arg )
		{
			WD_Struct.UserPointInfo.Read(packet, ref arg.m_kUserPoint);
			Protocol.Read(packet, ref arg.m_nTotalCashPoint);
		}
		//넘겨 받는 자원 정보
		public WD_Struct.UserPointInfo m_kUserPoint = new WD_Struct.UserPointInfo();
		//총 캐쉬 포인트
		public int m_nTotalCashPoint;
		
	}
	/// 프로토콜 : WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_NAK
	/// 거래소 자원 거래 NAK
	/// 방향 :	Server->Client
	[System.Serializable]
	public class GSC_BUY_TRADE_RESOURCE_NAK : Protocol
	{
		/// <summary>
		/// Same factory pattern as the ACK above, registered with number 11.
		/// </summary>
		public class Factory : ProtocolFactory 
		{
			static public long	count = 0;
			public Factory()
			{
			}
			static public Factory selfInstance = null;

			static public void Init ()
			{
				// Registers under "ProtocolShop" with number 11, the reply slot next to the ACK's
				// 10.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", 11, new Factory());
			}
			
			static public Factory Instance ()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_NAK";
			}

			public override Protocol Create ()
			{
				return new GSC_BUY_TRADE_RESOURCE_NAK();
			}
			
			
		}
		
		static public GSC_BUY_TRADE_RESOURCE_NAK CreateInstance ()
		{
			// Throws NullReferenceException if Factory.Init has not been called, because
			// Instance() is still null.
			return (GSC_BUY_TRADE_RESOURCE_NAK)GSC_BUY_TRADE_RESOURCE_NAK.Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUY_TRADE_RESOURCE_NAK();
		}
		
		public override string repository_id()
		{
			return "WD_ProtocolShop.GSC_BUY_TRADE_RESOURCE_NAK";
		}
		
		public override void Init ()
		{
			Init(this);
		}
		
		/// <summary>
		/// Resets the error code to 0, its value after Init.
		/// </summary>
		static public void Init(GSC_BUY_TRADE_RESOURCE_NAK self)
		{
			self.m_wErrorCode = (short)0;
		}
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return GSC_BUY_TRADE_RESOURCE_NAK.Factory.Instance();
		}
		public void CopyFrom(GSC_BUY_TRADE_RESOURCE_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
		}
		
		/// <summary>
		/// Only one field, so the result is just the error code equality.
		/// </summary>
		public bool Compare(GSC_BUY_TRADE_RESOURCE_NAK arg)
		{
			Boolean res = true;
			res &= m_wErrorCode == arg.m_wErrorCode;
			return res;
		}
		
		public override void WritePacket (Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			Write( packet, this );
		}
		public override void ReadPacket (Packet packet)
		{
			GSC_BUY_TRADE_RESOURCE_NAK _inst = this;
			Read ( packet, ref _inst );
		}
		/// <summary>
		/// The field is a short, so the short overload of Protocol.Write is chosen. Read must also
		/// read a short, or every later read is misaligned.
		/// </summary>
		static public void Write(Packet packet, GSC_BUY_TRADE_RESOURCE_NAK arg )
		{
			Protocol.Write(packet, arg.m_wErrorCode);
		}
		static public void Read(Packet packet, ref GSC_BUY_TRADE_RESOURCE_NAK arg )
		{
			Protocol.Read(packet, ref arg.m_wErrorCode);
		}
		//error code
		public short m_wErrorCode;
		
	}
	/// 프로토콜 : WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ
	/// 아이템 구매 및 사용 REQ
	/// 방향 :	Client->Server
	[System.Serializable]
	public class CGS_BUY_USE_ITEM_REQ : Protocol
	{
		/// <summary>
		/// Factory for the item buy-and-use request, registered with number 12.
		/// </summary>
		public class Factory : ProtocolFactory 
		{
			static public long	count = 0;
			public Factory()
			{
			}
			static public Factory selfInstance = null;

			static public void Init ()
			{
				// Registers under "ProtocolShop" with number 12.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", 12, new Factory());
			}
			
			static public Factory Instance ()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ";
			}

			public override Protocol Create ()
			{
				return new CGS_BUY_USE_ITEM_REQ();
			}
			
			
		}
		
		static public CGS_BUY_USE_ITEM_REQ CreateInstance ()
		{
			// Depends on Factory.Init having run; otherwise Instance() is null and this throws.
			return (CGS_BUY_USE_ITEM_REQ)CGS_BUY_USE_ITEM_REQ.Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new CGS_BUY_USE_ITEM_REQ();
		}
		
		public override string repository_id()
		{
			return "WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ";
		}
		
		public override void Init ()
		{
			Init(this);
		}
		
		/// <summary>
		/// The shop index resets to 0 and must be set before sending.
		/// </summary>
		static public void Init(CGS_BUY_USE_ITEM_REQ self)
		{
			self.m_nShopIndex = (int)0;
		}
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return CGS_BUY_USE_ITEM_REQ.Factory.Instance();
		}
		public void CopyFrom(CGS_BUY_USE_ITEM_REQ arg)
		{
			m_nShopIndex = arg.m_nShopIndex;
		}
		
		public bool Compare(CGS_BUY_USE_ITEM_REQ arg)
		{
			Boolean res = true;
			// Equal only when both requests carry the same shop index.
			res &= m_nShopIndex == arg.m_nShopIndex;
			return res;
		}
		
		public override void WritePacket (Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			Write( packet, this );
		}
		public override void ReadPacket (Packet packet)
		{
			CGS_BUY_USE_ITEM_REQ _inst = this;
			Read ( packet, ref _inst );
		}
		/// <summary>
		/// The payload is a single int shop index after the base part written by WritePacket.
		/// </summary>
		static public void Write(Packet packet, CGS_BUY_USE_ITEM_REQ arg )
		{
			Protocol.Write(packet, arg.m_nShopIndex);
		}
		static public void Read(Packet packet, ref CGS_BUY_USE_ITEM_REQ arg )
		{
			Protocol.Read(packet, ref arg.m_nShopIndex);
		}
		//Server TABLE Index
		public int m_nShopIndex;
		
	}
	/// 프로토콜 : WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK
	/// 아이템 구매 및 사용 ACK
	/// 방향 :	Server->Client
	[System.Serializable]
	public class GSC_BUY_USE_ITEM_ACK : Protocol
	{
		/// <summary>
		/// Factory for the item buy-and-use ACK, registered with number 13.
		/// </summary>
		public class Factory : ProtocolFactory 
		{
			static public long	count = 0;
			public Factory()
			{
			}
			static public Factory selfInstance = null;

			static public void Init ()
			{
				// Registers under "ProtocolShop" with number 13.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", 13, new Factory());
			}
			
			static public Factory Instance ()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK";
			}

			public override Protocol Create ()
			{
				return new GSC_BUY_USE_ITEM_ACK();
			}
			
			
		}
		
		static public GSC_BUY_USE_ITEM_ACK CreateInstance ()
		{
			return (GSC_BUY_USE_ITEM_ACK)GSC_BUY_USE_ITEM_ACK.Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUY_USE_ITEM_ACK();
		}
		
		public override string repository_id()
		{
			return "WD_ProtocolShop.GSC_BUY_USE_ITEM_ACK";
		}
		
		public override void Init ()
		{
			Init(this);
		}
		
		/// <summary>
		/// All three ints reset to 0: remaining cash, buff index and remaining seconds.
		/// </summary>
		static public void Init(GSC_BUY_USE_ITEM_ACK self)
		{
			self.m_nTotalCashPoint = (int)0;
			self.m_nBuffIndex = (int)0;
			self.m_nBuffRemainSec = (int)0;
		}
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return GSC_BUY_USE_ITEM_ACK.Factory.Instance();
		}
		public void CopyFrom(GSC_BUY_USE_ITEM_ACK arg)
		{
			m_nTotalCashPoint = arg.m_nTotalCashPoint;
			m_nBuffIndex = arg.m_nBuffIndex;
			m_nBuffRemainSec = arg.m_nBuffRemainSec;
		}
		
		/// <summary>
		/// All three fields are compared with non-short-circuit &amp;=. A difference in any one of
		/// them gives false.
		/// </summary>
		public bool Compare(GSC_BUY_USE_ITEM_ACK arg)
		{
			Boolean res = true;
			res &= m_nTotalCashPoint == arg.m_nTotalCashPoint;
			res &= m_nBuffIndex == arg.m_nBuffIndex;
			res &= m_nBuffRemainSec == arg.m_nBuffRemainSec;
			return res;
		}
		
		public override void WritePacket (Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			Write( packet, this );
		}
		public override void ReadPacket (Packet packet)
		{
			GSC_BUY_USE_ITEM_ACK _inst = this;
			Read ( packet, ref _inst );
		}
		/// <summary>
		/// Written as cash, buff index, remaining seconds. All three are ints, so swapping two
		/// lines here or in Read would still parse but would put values into the wrong fields.
		/// </summary>
		static public void Write(Packet packet, GSC_BUY_USE_ITEM_ACK arg )
		{
			Protocol.Write(packet, arg.m_nTotalCashPoint);
			Protocol.Write(packet, arg.m_nBuffIndex);
			Protocol.Write(packet, arg.m_nBuffRemainSec);
		}
		/// <summary>
		/// Must read in the same cash, buff, seconds order that Write uses.
		/// </summary>
		static public void Read(Packet packet, ref GSC_BUY_USE_ITEM_ACK arg )
		{
			Protocol.Read(packet, ref arg.m_nTotalCashPoint);
			Protocol.Read(packet, ref arg.m_nBuffIndex);
			Protocol.Read(packet, ref arg.m_nBuffRemainSec);
		}
		//사용 후 남은 캐쉬
		public int m_nTotalCashPoint;
		//버프 ID
		public int m_nBuffIndex;
		//남은 시간
		public int m_nBuffRemainSec;
		
	}
	/// 프로토콜 : WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK
	/// 아이템 구매 및 사용 NAK
	/// 방향 :	Server->Client
	[System.Serializable]
	public class GSC_BUY_USE_ITEM_NAK : Protocol
	{
		/// <summary>
		/// Factory for the item buy-and-use NAK, registered with number 14.
		/// </summary>
		public class Factory : ProtocolFactory 
		{
			static public long	count = 0;
			public Factory()
			{
			}
			static public Factory selfInstance = null;

			static public void Init ()
			{
				// Registers under "ProtocolShop" with number 14.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", 14, new Factory());
			}
			
			static public Factory Instance ()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK";
			}

			public override Protocol Create ()
			{
				return new GSC_BUY_USE_ITEM_NAK();
			}
			
			
		}
		
		static public GSC_BUY_USE_ITEM_NAK CreateInstance ()
		{
			return (GSC_BUY_USE_ITEM_NAK)GSC_BUY_USE_ITEM_NAK.Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUY_USE_ITEM_NAK();
		}
		
		public override string repository_id()
		{
			return "WD_ProtocolShop.GSC_BUY_USE_ITEM_NAK";
		}
		
		public override void Init ()
		{
			Init(this);
		}
		
		/// <summary>
		/// The error code resets to 0.
		/// </summary>
		static public void Init(GSC_BUY_USE_ITEM_NAK self)
		{
			self.m_wErrorCode = (short)0;
		}
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return GSC_BUY_USE_ITEM_NAK.Factory.Instance();
		}
		public void CopyFrom(GSC_BUY_USE_ITEM_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare(GSC_BUY_USE_ITEM_NAK arg)
		{
			Boolean res = true;
			res &= m_wErrorCode == arg.m_wErrorCode;
			return res;
		}
		
		public override void WritePacket (Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			Write( packet, this );
		}
		public override void ReadPacket (Packet packet)
		{
			GSC_BUY_USE_ITEM_NAK _inst = this;
			Read ( packet, ref _inst );
		}
		/// <summary>
		/// A single short error code follows the base part; Read below reads the same short.
		/// </summary>
		static public void Write(Packet packet, GSC_BUY_USE_ITEM_NAK arg )
		{
			Protocol.Write(packet, arg.m_wErrorCode);
		}
		static public void Read(Packet packet, ref GSC_BUY_USE_ITEM_NAK arg )
		{
			Protocol.Read(packet, ref arg.m_wErrorCode);
		}
		//error code
		public short m_wErrorCode;
		
	}
	/// 프로토콜 : WD_ProtocolShop.CGS_BUY_GEM_ITEM_REQ
	/// 아이템을 보석으로 구매 REQ
	/// 방향 :	Client->Server
	[System.Serializable]
	public class CGS_BUY_GEM_ITEM_REQ : Protocol
	{
		/// <summary>
		/// Factory for the gem purchase request, registered with number 15.
		/// </summary>
		public class Factory : ProtocolFactory 
		{
			static public long	count = 0;
			public Factory()
			{
			}
			static public Factory selfInstance = null;

			static public void Init ()
			{
				// Registers under "ProtocolShop" with number 15.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", 15, new Factory());
			}
			
			static public Factory Instance ()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_ProtocolShop.CGS_BUY_GEM_ITEM_REQ";
			}

			public override Protocol Create ()
			{
				return new CGS_BUY_GEM_ITEM_REQ();
			}
			
			
		}
		
		static public CGS_BUY_GEM_ITEM_REQ CreateInstance ()
		{
			return (CGS_BUY_GEM_ITEM_REQ)CGS_BUY_GEM_ITEM_REQ.Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new CGS_BUY_GEM_ITEM_REQ();
		}
		
		public override string repository_id()
		{
			return "WD_ProtocolShop.CGS_BUY_GEM_ITEM_REQ";
		}
		
		public override void Init ()
		{
			Init(this);
		}
		
		/// <summary>
		/// The shop index resets to 0 and must be filled before sending.
		/// </summary>
		static public void Init(CGS_BUY_GEM_ITEM_REQ self)
		{
			self.m_nShopIndex = (int)0;
		}
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return CGS_BUY_GEM_ITEM_REQ.Factory.Instance();
		}
		public void CopyFrom(CGS_BUY_GEM_ITEM_REQ arg)
		{
			m_nShopIndex = arg.m_nShopIndex;
		}
		
		public bool Compare(CGS_BUY_GEM_ITEM_REQ arg)
		{
			Boolean res = true;
			res &= m_nShopIndex == arg.m_nShopIndex;
			return res;
		}
		
		public override void WritePacket (Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			Write( packet, this );
		}
		public override void ReadPacket (Packet packet)
		{
			CGS_BUY_GEM_ITEM_REQ _inst = this;
			Read ( packet, ref _inst );
		}
		/// <summary>
		/// Same wire layout as CGS_BUY_USE_ITEM_REQ: a single int shop index. Only the registered
		/// number tells the two messages apart.
		/// </summary>
		static public void Write(Packet packet, CGS_BUY_GEM_ITEM_REQ arg )
		{
			Protocol.Write(packet, arg.m_nShopIndex);
		}
		static public void Read(Packet packet, ref CGS_BUY_GEM_ITEM_REQ arg )
		{
			Protocol.Read(packet, ref arg.m_nShopIndex);
		}
		//Server TABLE Index
		public int m_nShopIndex;
		
	}
	/// 프로토콜 : WD_ProtocolShop.GSC_BUY_GEM_ITEM_ACK
	/// 아이템 보석구매 ACK
	/// 방향 :	Server->Client
	[System.Serializable]
	public class GSC_BUY_GEM_ITEM_ACK : Protocol
	{
		/// <summary>
		/// Factory for the gem purchase ACK, registered with number 16.
		/// </summary>
		public class Factory : ProtocolFactory 
		{
			static public long	count = 0;
			public Factory()
			{
			}
			static public Factory selfInstance = null;

			static public void Init ()
			{
				// Registers under "ProtocolShop" with number 16.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", 16, new Factory());
			}
			
			static public Factory Instance ()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_ProtocolShop.GSC_BUY_GEM_ITEM_ACK";
			}

			public override Protocol Create ()
			{
				return new GSC_BUY_GEM_ITEM_ACK();
			}
			
			
		}
		
		static public GSC_BUY_GEM_ITEM_ACK CreateInstance ()
		{
			return (GSC_BUY_GEM_ITEM_ACK)GSC_BUY_GEM_ITEM_ACK.Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUY_GEM_ITEM_ACK();
		}
		
		public override string repository_id()
		{
			return "WD_ProtocolShop.GSC_BUY_GEM_ITEM_ACK";
		}
		
		public override void Init ()
		{
			Init(this);
		}
		
		/// <summary>
		/// Both nested objects are reset through their own Init and are not replaced, so references
		/// held to them stay valid.
		/// </summary>
		static public void Init(GSC_BUY_GEM_ITEM_ACK self)
		{
			self.m_kUserPoint.Init();
			self.m_kAddList.Init();
		}
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return GSC_BUY_GEM_ITEM_ACK.Factory.Instance();
		}
		/// <summary>
		/// Copies each nested object through its own CopyFrom, so this message and arg do not share
		/// the point info or the item list.
		/// </summary>
		public void CopyFrom(GSC_BUY_GEM_ITEM_ACK arg)
		{
			m_kUserPoint.CopyFrom(arg.m_kUserPoint);
			m_kAddList.CopyFrom(arg.m_kAddList);
		}
		
		/// <summary>
		/// True only when the point info and the item list both compare equal by their own Compare
		/// methods.
		/// </summary>
		public bool Compare(GSC_BUY_GEM_ITEM_ACK arg)
		{
			Boolean res = true;
			res &= m_kUserPoint.Compare(arg.m_kUserPoint);
			res &= m_kAddList.Compare(arg.m_kAddList);
			return res;
		}
		
		public override void WritePacket (Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			Write( packet, this );
		}
		public override void ReadPacket (Packet packet)
		{
			GSC_BUY_GEM_ITEM_ACK _inst = this;
			Read ( packet, ref _inst );
		}
		/// <summary>
		/// Point info goes first, then the purchased item list; Read follows the same order.
		/// </summary>
		static public void Write(Packet packet, GSC_BUY_GEM_ITEM_ACK arg )
		{
			WD_Struct.UserPointInfo.Write(packet, arg.m_kUserPoint);
			WD_Struct.ItemInfoList.Write(packet, arg.m_kAddList);
		}
		/// <summary>
		/// Both nested objects are read through ref into the fields this message already holds.
		/// </summary>
		static public void Read(Packet packet, ref GSC_BUY_GEM_ITEM_ACK arg )
		{
			WD_Struct.UserPointInfo.Read(packet, ref arg.m_kUserPoint);
			WD_Struct.ItemInfoList.Read(packet, ref arg.m_kAddList);
		}
		//유저 정보
		public WD_Struct.UserPointInfo m_kUserPoint = new WD_Struct.UserPointInfo();
		//구매 아이템
		public WD_Struct.ItemInfoList m_kAddList = new WD_Struct.ItemInfoList();
		
	}
	/// 프로토콜 : WD_ProtocolShop.GSC_BUY_GEM_ITEM_NAK
	/// 아이템 보석구매 NAK
	/// 방향 :	Server->Client
	[System.Serializable]
	public class GSC_BUY_GEM_ITEM_NAK : Protocol
	{
		/// <summary>
		/// Factory for the gem purchase NAK, registered with number 17.
		/// </summary>
		public class Factory : ProtocolFactory 
		{
			static public long	count = 0;
			public Factory()
			{
			}
			static public Factory selfInstance = null;

			static public void Init ()
			{
				// Registers under "ProtocolShop" with number 17.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", 17, new Factory());
			}
			
			static public Factory Instance ()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_ProtocolShop.GSC_BUY_GEM_ITEM_NAK";
			}

			public override Protocol Create ()
			{
				return new GSC_BUY_GEM_ITEM_NAK();
			}
			
			
		}
		
		static public GSC_BUY_GEM_ITEM_NAK CreateInstance ()
		{
			return (GSC_BUY_GEM_ITEM_NAK)GSC_BUY_GEM_ITEM_NAK.Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUY_GEM_ITEM_NAK();
		}
		
		public override string repository_id()
		{
			return "WD_ProtocolShop.GSC_BUY_GEM_ITEM_NAK";
		}
		
		public override void Init ()
		{
			Init(this);
		}
		
		/// <summary>
		/// The error code resets to 0.
		/// </summary>
		static public void Init(GSC_BUY_GEM_ITEM_NAK self)
		{
			self.m_wErrorCode = (short)0;
		}
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return GSC_BUY_GEM_ITEM_NAK.Factory.Instance();
		}
		public void CopyFrom(GSC_BUY_GEM_ITEM_NAK arg)
		{
			m_wErrorCode = arg.m_wErrorCode;
		}
		
		public bool Compare(GSC_BUY_GEM_ITEM_NAK arg)
		{
			Boolean res = true;
			res &= m_wErrorCode == arg.m_wErrorCode;
			return res;
		}
		
		public override void WritePacket (Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			Write( packet, this );
		}
		public override void ReadPacket (Packet packet)
		{
			GSC_BUY_GEM_ITEM_NAK _inst = this;
			Read ( packet, ref _inst );
		}
		/// <summary>
		/// A single short error code, matched by the short read in Read.
		/// </summary>
		static public void Write(Packet packet, GSC_BUY_GEM_ITEM_NAK arg )
		{
			Protocol.Write(packet, arg.m_wErrorCode);
		}
		static public void Read(Packet packet, ref GSC_BUY_GEM_ITEM_NAK arg )
		{
			Protocol.Read(packet, ref arg.m_wErrorCode);
		}
		//error code
		public short m_wErrorCode;
		
	}
	/// 프로토콜 : WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ
	/// 건물 완료 시간 캐쉬로 구매 REQ
	/// 방향 :	Client->Server
	[System.Serializable]
	public class CGS_BUILDING_USE_ZEN_REQ : Protocol
	{
		/// <summary>
		/// Factory for the request to buy building completion time with cash, registered with
		/// number 18.
		/// </summary>
		public class Factory : ProtocolFactory 
		{
			static public long	count = 0;
			public Factory()
			{
			}
			static public Factory selfInstance = null;

			static public void Init ()
			{
				// Registers under "ProtocolShop" with number 18.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", 18, new Factory());
			}
			
			static public Factory Instance ()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ";
			}

			public override Protocol Create ()
			{
				return new CGS_BUILDING_USE_ZEN_REQ();
			}
			
			
		}
		
		static public CGS_BUILDING_USE_ZEN_REQ CreateInstance ()
		{
			return (CGS_BUILDING_USE_ZEN_REQ)CGS_BUILDING_USE_ZEN_REQ.Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new CGS_BUILDING_USE_ZEN_REQ();
		}
		
		public override string repository_id()
		{
			return "WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ";
		}
		
		public override void Init ()
		{
			Init(this);
		}
		
		/// <summary>
		/// Resets the building key (long), cash to spend (int) and tutorial flag (byte) to 0. A
		/// byte of 0 is used as the not-tutorial state.
		/// </summary>
		static public void Init(CGS_BUILDING_USE_ZEN_REQ self)
		{
			self.m_nBuildingDBKey = (long)0;
			self.m_nUseCashPoint = (int)0;
			self.m_bIsTutorial = (byte)0;
		}
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return CGS_BUILDING_USE_ZEN_REQ.Factory.Instance();
		}
		public void CopyFrom(CGS_BUILDING_USE_ZEN_REQ arg)
		{
			m_nBuildingDBKey = arg.m_nBuildingDBKey;
			m_nUseCashPoint = arg.m_nUseCashPoint;
			m_bIsTutorial = arg.m_bIsTutorial;
		}
		
		/// <summary>
		/// Compares key, cash and tutorial flag. A difference in any one of them gives false.
		/// </summary>
		public bool Compare(CGS_BUILDING_USE_ZEN_REQ arg)
		{
			Boolean res = true;
			res &= m_nBuildingDBKey == arg.m_nBuildingDBKey;
			res &= m_nUseCashPoint == arg.m_nUseCashPoint;
			res &= m_bIsTutorial == arg.m_bIsTutorial;
			return res;
		}
		
		public override void WritePacket (Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			Write( packet, this );
		}
		public override void ReadPacket (Packet packet)
		{
			CGS_BUILDING_USE_ZEN_REQ _inst = this;
			Read ( packet, ref _inst );
		}
		/// <summary>
		/// The field types pick the long, int and byte overloads of Protocol.Write, so changing a
		/// field's type changes its size on the wire. Read must be changed to match.
		/// </summary>
		static public void Write(Packet packet, CGS_BUILDING_USE_ZEN_REQ arg )
		{
			Protocol.Write(packet, arg.m_nBuildingDBKey);
			Protocol.Write(packet, arg.m_nUseCashPoint);
			Protocol.Write(packet, arg.m_bIsTutorial);
		}
		/// <summary>
		/// Reads key, cash and flag in the same order and with the same types as Write.
		/// </summary>
		static public void Read(Packet packet, ref CGS_BUILDING_USE_ZEN_REQ arg )
		{
			Protocol.Read(packet, ref arg.m_nBuildingDBKey);
			Protocol.Read(packet, ref arg.m_nUseCashPoint);
			Protocol.Read(packet, ref arg.m_bIsTutorial);
		}
		//건물 아이템 서버 DB KEY
		public long m_nBuildingDBKey;
		//사용할 캐쉬포인트
		public int m_nUseCashPoint;
		//튜툐리얼인가?
		public byte m_bIsTutorial;
		
	}
	/// 프로토콜 : WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK
	/// 건물 완료 시간 캐쉬로 구매 ACK
	/// 방향 :	Server->Client
	[System.Serializable]
	public class GSC_BUILDING_USE_ZEN_ACK : Protocol
	{
		/// <summary>
		/// Factory for the ACK that answers the building completion purchase, registered with
		/// number 19.
		/// </summary>
		public class Factory : ProtocolFactory 
		{
			static public long	count = 0;
			public Factory()
			{
			}
			static public Factory selfInstance = null;

			static public void Init ()
			{
				// Registers under "ProtocolShop" with number 19, the last number used here.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", 19, new Factory());
			}
			
			static public Factory Instance ()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK";
			}

			public override Protocol Create ()
			{
				return new GSC_BUILDING_USE_ZEN_ACK();
			}
			
			
		}
		
		static public GSC_BUILDING_USE_ZEN_ACK CreateInstance ()
		{
			return (GSC_BUILDING_USE_ZEN_ACK)GSC_BUILDING_USE_ZEN_ACK.Factory.Instance().getProtocol();
		}
		
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new GSC_BUILDING_USE_ZEN_ACK();
		}
		
		public override string repository_id()
		{
			return "WD_ProtocolShop.GSC_BUILDING_USE_ZEN_ACK";
		}
		
		public override void Init ()
		{
			Init(this);
		}
		
		/// <summary>
		/// The building key and remaining cash reset to 0.
		/// </summary>
		static public void Init(GSC_BUILDING_USE_ZEN_ACK self)
		{
			self.m_nBuildingDBKey = (long)0;
			self.m_nTotalCashPoint = (int)0;
		}
		public override ReaL.ProtocolFactory factoryObject ()
		{
			return GSC_BUILDING_USE_ZEN_ACK.Factory.Instance();
		}
		public void CopyFrom(GSC_BUILDING_USE_ZEN_ACK arg)
		{
			m_nBuildingDBKey = arg.m_nBuildingDBKey;
			m_nTotalCashPoint = arg.m_nTotalCashPoint;
		}
		
		/// <summary>
		/// Compares the building key and the remaining cash; both must match.
		/// </summary>
		public bool Compare(GSC_BUILDING_USE_ZEN_ACK arg)
		{
			Boolean res = true;
			res &= m_nBuildingDBKey == arg.m_nBuildingDBKey;
			res &= m_nTotalCashPoint == arg.m_nTotalCashPoint;
			return res;
		}
		
		public override void WritePacket (Packet packet)
		{
			Protocol.Write(packet, (Protocol)this);
			Write( packet, this );
		}
		public override void ReadPacket (Packet packet)
		{
			GSC_BUILDING_USE_ZEN_ACK _inst = this;
			Read ( packet, ref _inst );
		}
		/// <summary>
		/// The long building key comes first, then the int remaining cash. The request also puts
		/// its key first.
		/// </summary>
		static public void Write(Packet packet, GSC_BUILDING_USE_ZEN_ACK arg )
		{
			Protocol.Write(packet, arg.m_nBuildingDBKey);
			Protocol.Write(packet, arg.m_nTotalCashPoint);
		}
		/// <summary>
		/// Must read the long key before the int cash, in the same order that Write uses.
		/// </summary>
		static public void Read(Packet packet, ref GSC_BUILDING_USE_ZEN_ACK arg )
		{
			Protocol.Read(packet, ref arg.m_nBuildingDBKey);
			Protocol.Read(packet, ref arg.m_nTotalCashPoint);
		}
		//건물 아이템 서버 DB KEY
		public long m_nBuildingDBKey;
		//사용 후 남은 캐쉬
		public int m_nTotalCashPoint;
		
	}
}
