/*
 * Represents one message entry as a ReaL.Protocol object with a key, two enum states, sender and
 * text strings, and an elapsed-seconds count. The static Write and Read define one fixed field
 * order, and WritePacket and ReadPacket pass the object through them, with the enums carried as
 * char. The nested Factory registers itself with ProtocolBroker in Factory.Init, which
 * CreateInstance and factoryObject depend on.
 */
using ReaL;

using WD_Define;

namespace WD_Struct
{
	[System.Serializable]
	public class MessageInfo : ReaL.Protocol
	{
		public MessageInfo()
		{
		}
        public new static MessageInfo CreateInstance()
        {
            // Only usable after Factory.Init, since Instance() returns selfInstance and that
            // starts out null.
            return (MessageInfo)MessageInfo.Factory.Instance().getProtocol();
        }
        public override Protocol Create()
        {
            // Prints "ProtocolCreate" to the console on each call and returns a new object without
            // running Init, so its fields hold their initializer or default values.
            System.Console.Write("ProtocolCreate");
            return new MessageInfo();
        }
        public override string repository_id()
        {
            return "WD_Struct.MessageInfo";
        }
        public override void Init()
        {
            Init(this);
        }
        public static void Init(MessageInfo self)
        {
            self.m_nMessageKey = 0;
            self.m_eMsgType = WD_Define.MSG_TYPE.MSG_NORMAL;
            self.m_eReadType = WD_Define.MSG_READ_TYPE.MRT_NOT_READ;
            self.m_szSenderNick = string.Empty;
            self.m_szMessage = string.Empty;
            self.m_nElaspedSec = 0;
        }
        public override ReaL.ProtocolFactory factoryObject()
        {
            return MessageInfo.Factory.Instance();
        }

		public int m_nMessageKey;
		public WD_Define.MSG_TYPE m_eMsgType;
		public WD_Define.MSG_READ_TYPE m_eReadType;
		public string m_szSenderNick = string.Empty;
		public string m_szMessage = string.Empty;
		public int m_nElaspedSec;
		

		public void CopyFrom(MessageInfo arg)
		{
			m_nMessageKey = arg.m_nMessageKey;
			m_eMsgType = arg.m_eMsgType;
			m_eReadType = arg.m_eReadType;
			m_szSenderNick = arg.m_szSenderNick;
			m_szMessage = arg.m_szMessage;
			m_nElaspedSec = arg.m_nElaspedSec;
		}

		/// <summary>
		/// Checks all six fields, comparing strings by value through ==.
		/// </summary>
		public bool Compare(MessageInfo arg)
		{
			bool result = true;
			result &= (m_nMessageKey == arg.m_nMessageKey);
			result &= (m_eMsgType == arg.m_eMsgType);
			result &= (m_eReadType == arg.m_eReadType);
			result &= (m_szSenderNick == arg.m_szSenderNick);
			result &= (m_szMessage == arg.m_szMessage);
			result &= (m_nElaspedSec == arg.m_nElaspedSec);
			return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			MessageInfo.Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			MessageInfo arg = this;
			MessageInfo.Read(packet, ref arg);
		}
		
		/// <summary>
		/// This order is the wire layout; Read reads the same six values in the same order, so
		/// moving or adding a field means changing both.
		/// </summary>
		public static void Write(ReaL.Packet packet, MessageInfo arg)
		{
			ReaL.Protocol.Write (packet, arg.m_nMessageKey);
			ReaL.Protocol.Write(packet, (char)arg.m_eMsgType);
			ReaL.Protocol.Write(packet, (char)arg.m_eReadType);
			ReaL.Protocol.Write (packet, arg.m_szSenderNick);
			ReaL.Protocol.Write (packet, arg.m_szMessage);
			ReaL.Protocol.Write (packet, arg.m_nElaspedSec);
		}
		
		public static void Read(ReaL.Packet packet, ref MessageInfo arg)
		{
			ReaL.Protocol.Read (packet, ref arg.m_nMessageKey);
            // Each enum comes in as a char temporary and is cast back to its enum type.
            char m_eMsgType = '\0';
			ReaL.Protocol.Read(packet, ref m_eMsgType);
			arg.m_eMsgType = (WD_Define.MSG_TYPE)m_eMsgType;
			char m_eReadType = '\0';
			ReaL.Protocol.Read(packet, ref m_eReadType);
			arg.m_eReadType = (WD_Define.MSG_READ_TYPE)m_eReadType;
			ReaL.Protocol.Read (packet, ref arg.m_szSenderNick);
			ReaL.Protocol.Read (packet, ref arg.m_szMessage);
			ReaL.Protocol.Read (packet, ref arg.m_nElaspedSec);
		}
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public static Factory selfInstance = null;
			
			public static void Init()
			{
                // Registration under "WD_Struct" and 56 gives the object that Instance() returns
                // from then on.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Struct",56,new Factory());
			}
			
			public static Factory Instance()
			{
				return selfInstance;
			}
			
			public override string repository_id()
			{
				return "WD_Struct.MessageInfo";
            }

            public override Protocol Create()
            {
                return new MessageInfo();
            }

		}
	}

}
