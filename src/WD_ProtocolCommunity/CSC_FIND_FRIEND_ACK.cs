/*
 * Reply message that wraps a single FindUserInfo structure. Init, CopyFrom, Compare, Write and
 * Read each hand the work to the matching member of that structure, so the message adds nothing
 * beyond the base Protocol part that WritePacket writes first. As with the other messages,
 * Factory.Init has to run before CreateInstance or factoryObject can return a usable factory.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolCommunity
{
	[System.Serializable]
	public class CSC_FIND_FRIEND_ACK : Protocol
	{
		/// <summary>
		/// Created together with the message, so Init, CopyFrom and Compare can call into it
		/// without a null check.
		/// </summary>
		public	WD_Struct.FindUserInfo m_kFindUserInfo = new WD_Struct.FindUserInfo();

		//Constructor
		public	CSC_FIND_FRIEND_ACK(

		)
		{}

		//Static Instance Method
		public	static	CSC_FIND_FRIEND_ACK CreateInstance()
		{
			return (CSC_FIND_FRIEND_ACK)Factory.Instance().getProtocol();
		}

		//Create CSC_FIND_FRIEND_ACK Instance
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new	CSC_FIND_FRIEND_ACK();
		}

		public override	string	repository_id()
		{
			return "WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK";
		}

		//초기화
		public override	void Init()
		{
			Init(this);
		}
		//static
		public static void Init(CSC_FIND_FRIEND_ACK self)
		{
			// Resets the existing structure in place rather than replacing it.
			self.m_kFindUserInfo.Init();
		}

		//Get Factory
		public override ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		//Method
		public	void CopyFrom(CSC_FIND_FRIEND_ACK arg)
		{
			// Delegates to FindUserInfo.CopyFrom, so how deep the copy goes depends on that type.
			this.m_kFindUserInfo.CopyFrom(arg.m_kFindUserInfo);
		}

		public	bool Compare(CSC_FIND_FRIEND_ACK arg)
		{
			bool isEqual = true;
			isEqual &= this.m_kFindUserInfo.Compare(arg.m_kFindUserInfo);
			return isEqual;
		}

		// Serialize
		public override	void WritePacket(Packet packet)
		{
			Protocol.Write(packet, this);
			// The base Protocol part goes out before the structure's bytes.
			Write(packet, this);
		}

		// Deserialize
		public override	void ReadPacket(Packet packet)
		{
			CSC_FIND_FRIEND_ACK arg = this;
			Read(packet, ref arg);
		}
		public static void Write(Packet packet, CSC_FIND_FRIEND_ACK arg)
		{
			WD_Struct.FindUserInfo.Write(packet, arg.m_kFindUserInfo);
		}
		public static void Read(Packet packet, ref CSC_FIND_FRIEND_ACK arg)
		{
			// Passes the field by ref, so if FindUserInfo.Read assigns a new object, that object
			// replaces the field directly.
			WD_Struct.FindUserInfo.Read(packet, ref arg.m_kFindUserInfo);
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
				// Registers the factory with the broker and keeps the returned value as the static
				// instance used by CreateInstance and factoryObject.
				selfInstance = ProtocolBroker.registProtocolFactory("ProtocolCommunity", 4, new Factory()) as Factory;
			}
			public	static Factory Instance()
			{
				return selfInstance;
			}

			public	override string	repository_id()
			{
				return "WD_ProtocolCommunity.CSC_FIND_FRIEND_ACK";
			}

			public override Protocol Create()
			{
				return new CSC_FIND_FRIEND_ACK();
			}
		} // Class Factory
	} // Class CSC_FIND_FRIEND_ACK
} // Namespace WD_ProtocolCommunity
