/*
 * Carries one nickname string as a request message. CreateInstance gets an object through the
 * nested Factory, and Init clears the nickname to empty. WritePacket writes the base Protocol part
 * first and then the nickname, while ReadPacket reads only the nickname back into this object.
 * Factory.Init must run before CreateInstance or factoryObject, because both go through the static
 * selfInstance that Init sets.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
	[System.Serializable]
	public class CCS_FIND_FRIEND_REQ : Protocol
	{
		/// <summary>
		/// Starts as an empty string rather than null, so Write and Compare have a value to use
		/// before anything is assigned.
		/// </summary>
		public	System.String m_szNickName = System.String.Empty;

		//Constructor
		public	CCS_FIND_FRIEND_REQ(

		)
		{}

		//Static Instance Method
		public	static	CCS_FIND_FRIEND_REQ CreateInstance()
		{
			// The cast assumes the factory returns this type. If Factory.Init has not run,
			// selfInstance is still null and this call throws.
			return (CCS_FIND_FRIEND_REQ)Factory.Instance().getProtocol();
		}

		//Create CCS_FIND_FRIEND_REQ Instance
		public override Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new	CCS_FIND_FRIEND_REQ();
		}

		public override	string	repository_id()
		{
			return "WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ";
		}

		//초기화
		public override	void Init()
		{
			Init(this);
		}
		//static
		public static void Init(CCS_FIND_FRIEND_REQ self)
		{
			self.m_szNickName = System.String.Empty;
		}

		//Get Factory
		public override ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}

		//Method
		public	void CopyFrom(CCS_FIND_FRIEND_REQ arg)
		{
			this.m_szNickName = arg.m_szNickName;
		}

		public	bool Compare(CCS_FIND_FRIEND_REQ arg)
		{
			bool isEqual = true;
			// String == compares text, not references, so two separately built strings with the
			// same nickname compare equal.
			isEqual &= this.m_szNickName == arg.m_szNickName;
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
			CCS_FIND_FRIEND_REQ arg = this;
			// Read takes a ref parameter and this cannot be passed by ref, so a local copy of the
			// reference is used instead. Fields set through it land on this object.
			Read(packet, ref arg);
		}
		public static void Write(Packet packet, CCS_FIND_FRIEND_REQ arg)
		{
			ReaL.Protocol.Write(packet, arg.m_szNickName);
		}
		public static void Read(Packet packet, ref CCS_FIND_FRIEND_REQ arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_szNickName);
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
				// The as cast leaves selfInstance null if the broker returns something that is not
				// a Factory.
				selfInstance = ProtocolBroker.registProtocolFactory("ProtocolCommunity", 3, new Factory()) as Factory;
			}
			public	static Factory Instance()
			{
				return selfInstance;
			}

			public	override string	repository_id()
			{
				return "WD_ProtocolCommunity.CCS_FIND_FRIEND_REQ";
			}

			public override Protocol Create()
			{
				return new CCS_FIND_FRIEND_REQ();
			}
		} // Class Factory
	} // Class CCS_FIND_FRIEND_REQ
} // Namespace WD_ProtocolCommunity
