/*
 * Reply message that holds one FriendList structure. Init, CopyFrom, Compare, Write and Read all
 * pass through to that structure's own methods, so its contents and wire layout are set there.
 * WritePacket adds the base Protocol part in front of it, and ReadPacket fills only the structure.
 * CreateInstance and factoryObject both need Factory.Init to have stored the registered factory
 * first.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolCommunity
{
	[System.Serializable]
	public class CSC_FRIEND_LIST_ACK : Protocol
	{
		/// <summary>
		/// Allocated when the message is built, so the delegating methods below can reach it
		/// without checking for null.
		/// </summary>
		public	WD_Struct.FriendList m_FriendList = new WD_Struct.FriendList();

		//Constructor
		public	CSC_FRIEND_LIST_ACK(

		)
		{}

		//Static Instance Method
		public	static	CSC_FRIEND_LIST_ACK CreateInstance()
		{
			return (CSC_FRIEND_LIST_ACK)Factory.Instance().getProtocol();
		}

		//Create CSC_FRIEND_LIST_ACK Instance
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new	CSC_FRIEND_LIST_ACK();
		}

		public override	string	repository_id()
		{
			return "WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK";
		}

		//초기화
		public override	void Init()
		{
			Init(this);
		}
		//static
		public static void Init(CSC_FRIEND_LIST_ACK self)
		{
			// Clears the list through its own Init instead of assigning a new object, so the same
			// instance is kept.
			self.m_FriendList.Init();
		}

		//Get Factory
		public override ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		//Method
		public	void CopyFrom(CSC_FRIEND_LIST_ACK arg)
		{
			// Whether the source's items are shared or duplicated depends on FriendList.CopyFrom.
			this.m_FriendList.CopyFrom(arg.m_FriendList);
		}

		public	bool Compare(CSC_FRIEND_LIST_ACK arg)
		{
			bool isEqual = true;
			// The result is exactly what FriendList.Compare returns, since there is no other
			// field.
			isEqual &= this.m_FriendList.Compare(arg.m_FriendList);
			return isEqual;
		}

		// Serialize
		public override	void WritePacket(Packet packet)
		{
			Protocol.Write(packet, this);
			// The base part is written first and the list second; ReadPacket reads only the list.
			Write(packet, this);
		}

		// Deserialize
		public override	void ReadPacket(Packet packet)
		{
			CSC_FRIEND_LIST_ACK arg = this;
			Read(packet, ref arg);
		}
		public static void Write(Packet packet, CSC_FRIEND_LIST_ACK arg)
		{
			WD_Struct.FriendList.Write(packet, arg.m_FriendList);
		}
		public static void Read(Packet packet, ref CSC_FRIEND_LIST_ACK arg)
		{
			// The field is passed by ref, so FriendList.Read may either fill the existing list or
			// replace it.
			WD_Struct.FriendList.Read(packet, ref arg.m_FriendList);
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
				// Stores the registered factory, or null if the returned object is not a Factory.
				selfInstance = ProtocolBroker.registProtocolFactory("ProtocolCommunity", 10, new Factory()) as Factory;
			}
			public	static Factory Instance()
			{
				return selfInstance;
			}

			public	override string	repository_id()
			{
				return "WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK";
			}

			public override Protocol Create()
			{
				return new CSC_FRIEND_LIST_ACK();
			}
		} // Class Factory
	} // Class CSC_FRIEND_LIST_ACK
} // Namespace WD_ProtocolCommunity
