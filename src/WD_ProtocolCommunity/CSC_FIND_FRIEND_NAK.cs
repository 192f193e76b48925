/*
 * Negative reply message that carries only a 16-bit error code. Init zeroes the code, CopyFrom and
 * Compare work on that one field, and WritePacket writes the base Protocol part followed by the
 * code. ReadPacket reads just the code back into this object. The nested Factory must be set up
 * with Factory.Init before CreateInstance is used.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
	[System.Serializable]
	public class CSC_FIND_FRIEND_NAK : Protocol
	{
		/// <summary>
		/// Signed 16-bit, so codes range from -32768 to 32767. A fresh or reset instance holds 0.
		/// </summary>
		public	System.Int16 m_wErrorCode;

		//Constructor
		public	CSC_FIND_FRIEND_NAK(

		)
		{}

		//Static Instance Method
		public	static	CSC_FIND_FRIEND_NAK CreateInstance()
		{
			return (CSC_FIND_FRIEND_NAK)Factory.Instance().getProtocol();
		}

		//Create CSC_FIND_FRIEND_NAK Instance
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			// Each call prints to the console before building the object.
			return new	CSC_FIND_FRIEND_NAK();
		}

		public override	string	repository_id()
		{
			return "WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK";
		}

		//초기화
		public override	void Init()
		{
			Init(this);
		}
		//static
		public static void Init(CSC_FIND_FRIEND_NAK self)
		{
			self.m_wErrorCode = 0;
		}

		//Get Factory
		public override ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		//Method
		public	void CopyFrom(CSC_FIND_FRIEND_NAK arg)
		{
			this.m_wErrorCode = arg.m_wErrorCode;
		}

		public	bool Compare(CSC_FIND_FRIEND_NAK arg)
		{
			bool isEqual = true;
			// True only when both codes match exactly. For example, 3 against 3 gives true and 3
			// against -3 gives false.
			isEqual &= this.m_wErrorCode == arg.m_wErrorCode;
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
			CSC_FIND_FRIEND_NAK arg = this;
			// Uses a local reference because this cannot be passed as a ref argument.
			Read(packet, ref arg);
		}
		public static void Write(Packet packet, CSC_FIND_FRIEND_NAK arg)
		{
			ReaL.Protocol.Write(packet, arg.m_wErrorCode);
		}
		public static void Read(Packet packet, ref CSC_FIND_FRIEND_NAK arg)
		{
			// Must read exactly the one Int16 that Write emits, or any fields added later would
			// read misaligned data.
			ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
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
				// The number given here differs from every other message's number in this group.
				selfInstance = ProtocolBroker.registProtocolFactory("ProtocolCommunity", 5, new Factory()) as Factory;
			}
			public	static Factory Instance()
			{
				return selfInstance;
			}

			public	override string	repository_id()
			{
				return "WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK";
			}

			public override Protocol Create()
			{
				return new CSC_FIND_FRIEND_NAK();
			}
		} // Class Factory
	} // Class CSC_FIND_FRIEND_NAK
} // Namespace WD_ProtocolCommunity
