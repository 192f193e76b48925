/*
 * Request message that carries a 32-bit identity value and a one-byte index. Init zeroes both,
 * CopyFrom copies both, and Compare checks both. WritePacket sends the base Protocol part and then
 * the two fields in a fixed order, which Read follows. The nested Factory must be registered with
 * Factory.Init before CreateInstance or factoryObject are called.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
	[System.Serializable]
	public class CCS_VISIT_USER_REQ : Protocol
	{
		/// <summary>
		/// Has no initializer; C# starts it at 0, and Init sets it to 0 again on reset.
		/// </summary>
		public	System.Int32 m_nVisiterIdentity;
		/// <summary>
		/// A byte, so it holds only 0 to 255.
		/// </summary>
		public	System.Byte m_byDBIndex;

		//Constructor
		public	CCS_VISIT_USER_REQ(

		)
		{}

		//Static Instance Method
		public	static	CCS_VISIT_USER_REQ CreateInstance()
		{
			return (CCS_VISIT_USER_REQ)Factory.Instance().getProtocol();
		}

		//Create CCS_VISIT_USER_REQ Instance
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new	CCS_VISIT_USER_REQ();
		}

		public override	string	repository_id()
		{
			return "WD_ProtocolCommunity.CCS_VISIT_USER_REQ";
		}

		//초기화
		public override	void Init()
		{
			Init(this);
		}
		//static
		public static void Init(CCS_VISIT_USER_REQ self)
		{
			self.m_nVisiterIdentity = 0;
			self.m_byDBIndex = 0;
		}

		//Get Factory
		public override ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		//Method
		public	void CopyFrom(CCS_VISIT_USER_REQ arg)
		{
			this.m_nVisiterIdentity = arg.m_nVisiterIdentity;
			this.m_byDBIndex = arg.m_byDBIndex;
		}

		public	bool Compare(CCS_VISIT_USER_REQ arg)
		{
			bool isEqual = true;
			isEqual &= this.m_nVisiterIdentity == arg.m_nVisiterIdentity;
			// &= evaluates every comparison, so both fields are checked even after the first
			// mismatch.
			isEqual &= this.m_byDBIndex == arg.m_byDBIndex;
			return isEqual;
		}

		// Serialize
		public override	void WritePacket(Packet packet)
		{
			Protocol.Write(packet, this);
			Write(packet, this);
		}

		// Deserialize
		public override	void ReadPacket(Packet packet)
		{
			CCS_VISIT_USER_REQ arg = this;
			// The local copy exists only because this cannot be passed by ref; Read writes through
			// it into this object's fields.
			Read(packet, ref arg);
		}
		public static void Write(Packet packet, CCS_VISIT_USER_REQ arg)
		{
			// The identity is written before the index. Read takes them in the same order, and
			// swapping either side would put the bytes into the wrong fields.
			ReaL.Protocol.Write(packet, arg.m_nVisiterIdentity);
			ReaL.Protocol.Write(packet, arg.m_byDBIndex);
		}
		public static void Read(Packet packet, ref CCS_VISIT_USER_REQ arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nVisiterIdentity);
			ReaL.Protocol.Read(packet, ref arg.m_byDBIndex);
		}

		public	class Factory : ProtocolFactory
		{
			public static long count = 0;
			public	Factory(
			)
			{
			}

			public	static Factory selfInstance = null;
			public	static void Init()
			{
				// If this returns something that is not a Factory, selfInstance becomes null and
				// later CreateInstance calls throw.
				selfInstance = ProtocolBroker.registProtocolFactory("ProtocolCommunity", 6, new Factory()) as Factory;
			}
			public	static Factory Instance()
			{
				return selfInstance;
			}

			public	override string	repository_id()
			{
				return "WD_ProtocolCommunity.CCS_VISIT_USER_REQ";
			}

			public override Protocol Create()
			{
				return new CCS_VISIT_USER_REQ();
			}
		} // Class Factory
	} // Class CCS_VISIT_USER_REQ
} // Namespace WD_ProtocolCommunity
