/*
 * Reply message that carries a FindUserList of users. Every data method forwards to the
 * FindUserList member of the same name, so the list type decides the copy depth, the equality rule
 * and the byte layout. WritePacket prefixes that layout with the base Protocol part, and
 * ReadPacket restores only the list. Registration through Factory.Init must happen before
 * CreateInstance or factoryObject are called.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolCommunity
{
	[System.Serializable]
	public class CSC_SUGGEST_FRIEND_ACK : Protocol
	{
		/// <summary>
		/// Same list type as the search results use elsewhere in this group, so it shares that
		/// type's layout.
		/// </summary>
		public	WD_Struct.FindUserList m_SuggestUserList = new WD_Struct.FindUserList();

		//Constructor
		public	CSC_SUGGEST_FRIEND_ACK(

		)
		{}

		//Static Instance Method
		public	static	CSC_SUGGEST_FRIEND_ACK CreateInstance()
		{
			// Throws if selfInstance has not been set, because the call is made on a null factory.
			return (CSC_SUGGEST_FRIEND_ACK)Factory.Instance().getProtocol();
		}

		//Create CSC_SUGGEST_FRIEND_ACK Instance
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new	CSC_SUGGEST_FRIEND_ACK();
		}

		public override	string	repository_id()
		{
			return "WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK";
		}

		//초기화
		public override	void Init()
		{
			Init(this);
		}
		//static
		public static void Init(CSC_SUGGEST_FRIEND_ACK self)
		{
			// Resets the existing list object in place.
			self.m_SuggestUserList.Init();
		}

		//Get Factory
		public override ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		//Method
		public	void CopyFrom(CSC_SUGGEST_FRIEND_ACK arg)
		{
			this.m_SuggestUserList.CopyFrom(arg.m_SuggestUserList);
		}

		public	bool Compare(CSC_SUGGEST_FRIEND_ACK arg)
		{
			bool isEqual = true;
			// Starting from true and combining with &= gives the list comparison's result
			// unchanged.
			isEqual &= this.m_SuggestUserList.Compare(arg.m_SuggestUserList);
			return isEqual;
		}

		// Serialize
		public override	void WritePacket(Packet packet)
		{
			Protocol.Write(packet, this);
			// Base Protocol part first, then the list, in the same order as every other message
			// here.
			Write(packet, this);
		}

		// Deserialize
		public override	void ReadPacket(Packet packet)
		{
			CSC_SUGGEST_FRIEND_ACK arg = this;
			// The local reference is needed because this cannot be passed by ref.
			Read(packet, ref arg);
		}
		public static void Write(Packet packet, CSC_SUGGEST_FRIEND_ACK arg)
		{
			WD_Struct.FindUserList.Write(packet, arg.m_SuggestUserList);
		}
		public static void Read(Packet packet, ref CSC_SUGGEST_FRIEND_ACK arg)
		{
			// Reads into the field by ref, so a replacement list from FindUserList.Read is stored
			// directly.
			WD_Struct.FindUserList.Read(packet, ref arg.m_SuggestUserList);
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
				// Takes the number 0 among this group's registrations; no other class here uses
				// it.
				selfInstance = ProtocolBroker.registProtocolFactory("ProtocolCommunity", 1, new Factory()) as Factory;
			}
			public	static Factory Instance()
			{
				return selfInstance;
			}

			public	override string	repository_id()
			{
				return "WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK";
			}

			public override Protocol Create()
			{
				return new CSC_SUGGEST_FRIEND_ACK();
			}
		} // Class Factory
	} // Class CSC_SUGGEST_FRIEND_ACK
} // Namespace WD_ProtocolCommunity
