/*
 * Defines a request message with no payload of its own: only the base Protocol part is written,
 * and nothing is read back. Init, CopyFrom, Read and Write are empty, and Compare reports any two
 * instances as equal. Both CreateInstance and factoryObject depend on the static selfInstance that
 * Factory.Init fills, so registration has to come first.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
	[System.Serializable]
	public class CCS_SUGGEST_FRIEND_REQ : Protocol
	{
		//Constructor
		public	CCS_SUGGEST_FRIEND_REQ(

		)
		{}

		//Static Instance Method
		public	static	CCS_SUGGEST_FRIEND_REQ CreateInstance()
		{
			// Throws if Factory.Init has not run yet, and the cast fails if the factory returns a
			// different type.
			return (CCS_SUGGEST_FRIEND_REQ)Factory.Instance().getProtocol();
		}

		//Create CCS_SUGGEST_FRIEND_REQ Instance
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new	CCS_SUGGEST_FRIEND_REQ();
		}

		public override	string	repository_id()
		{
			return "WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ";
		}

		//초기화
		public override	void Init()
		{
			Init(this);
		}
		//static
		public static void Init(CCS_SUGGEST_FRIEND_REQ self)
		{
		}

		//Get Factory
		public override ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		//Method
		public	void CopyFrom(CCS_SUGGEST_FRIEND_REQ arg)
		{
		}

		public	bool Compare(CCS_SUGGEST_FRIEND_REQ arg)
		{
			bool isEqual = true;
			// No fields exist, so the result is always true.
			return isEqual;
		}

		// Serialize
		public override	void WritePacket(Packet packet)
		{
			Protocol.Write(packet, this);
			// The base Protocol part is the only thing written, since the Write below is empty.
			Write(packet, this);
		}

		// Deserialize
		public override	void ReadPacket(Packet packet)
		{
			CCS_SUGGEST_FRIEND_REQ arg = this;
			Read(packet, ref arg);
		}
		/// <summary>
		/// Empty because the message has no fields. Any field added later must be written here and
		/// read in Read in the same order.
		/// </summary>
		public static void Write(Packet packet, CCS_SUGGEST_FRIEND_REQ arg)
		{
		}
		public static void Read(Packet packet, ref CCS_SUGGEST_FRIEND_REQ arg)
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
				// The as cast yields null rather than throwing if the broker returns another type,
				// which leaves Instance returning null.
				selfInstance = ProtocolBroker.registProtocolFactory("ProtocolCommunity", 0, new Factory()) as Factory;
			}
			public	static Factory Instance()
			{
				return selfInstance;
			}

			public	override string	repository_id()
			{
				return "WD_ProtocolCommunity.CCS_SUGGEST_FRIEND_REQ";
			}

			public override Protocol Create()
			{
				return new CCS_SUGGEST_FRIEND_REQ();
			}
		} // Class Factory
	} // Class CCS_SUGGEST_FRIEND_REQ
} // Namespace WD_ProtocolCommunity
