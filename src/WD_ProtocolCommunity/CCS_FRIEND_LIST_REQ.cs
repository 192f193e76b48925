/*
 * Defines a request message with no fields of its own. WritePacket emits only the base Protocol
 * part, ReadPacket reads nothing, Init and CopyFrom do nothing, and Compare always returns true.
 * The nested Factory must be registered through Factory.Init before CreateInstance or
 * factoryObject are used.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
	[System.Serializable]
	public class CCS_FRIEND_LIST_REQ : Protocol
	{
		//Constructor
		public	CCS_FRIEND_LIST_REQ(

		)
		{}

		//Static Instance Method
		public	static	CCS_FRIEND_LIST_REQ CreateInstance()
		{
			return (CCS_FRIEND_LIST_REQ)Factory.Instance().getProtocol();
		}

		//Create CCS_FRIEND_LIST_REQ Instance
		public override Protocol Create()
		{
			// Prints to the console on each call. Factory.Create builds the same object without
			// printing.
			System.Console.Write("ProtocolCreate");
			return new	CCS_FRIEND_LIST_REQ();
		}

		public override	string	repository_id()
		{
			return "WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ";
		}

		//초기화
		public override	void Init()
		{
			Init(this);
		}
		//static
		public static void Init(CCS_FRIEND_LIST_REQ self)
		{
		}

		//Get Factory
		public override ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		//Method
		public	void CopyFrom(CCS_FRIEND_LIST_REQ arg)
		{
		}

		public	bool Compare(CCS_FRIEND_LIST_REQ arg)
		{
			bool isEqual = true;
			// With no fields to check, any two instances count as equal.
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
			CCS_FRIEND_LIST_REQ arg = this;
			// A local copy of this is used because Read takes a ref parameter. Here Read has no
			// fields to fill.
			Read(packet, ref arg);
		}
		public static void Write(Packet packet, CCS_FRIEND_LIST_REQ arg)
		{
		}
		public static void Read(Packet packet, ref CCS_FRIEND_LIST_REQ arg)
		{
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
				// Registers under the same group name as the other messages here but with its own
				// number. Across these classes the numbers run 0 to 10 with none repeated.
				selfInstance = ProtocolBroker.registProtocolFactory("ProtocolCommunity", 9, new Factory()) as Factory;
			}
			public	static Factory Instance()
			{
				return selfInstance;
			}

			public	override string	repository_id()
			{
				return "WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ";
			}

			public override Protocol Create()
			{
				return new CCS_FRIEND_LIST_REQ();
			}
		} // Class Factory
	} // Class CCS_FRIEND_LIST_REQ
} // Namespace WD_ProtocolCommunity
