/*
 * Wraps a friend state and an ID string as a ProtocolCommunity message registered under id 20. The
 * state enum goes over the wire as a char: Write casts it to char, and Read reads a char and casts
 * it back. WritePacket emits the base Protocol part, then the state, then the string, and Read
 * consumes the state and string in that same order. Factory.Init must run before CreateInstance or
 * factoryObject.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CSC_ACCEPT_FRIEND_ACK : Protocol 
    {
        public WD_Define.FRIEND_STATE	m_eState;
        /// <summary>
        /// Starts as the empty string, and Init resets it to the same, so it is only null if a
        /// caller assigns null.
        /// </summary>
        public String	m_szID = string.Empty;

        public CSC_ACCEPT_FRIEND_ACK()
        {
        }

        public static CSC_ACCEPT_FRIEND_ACK CreateInstance()
        {
            // Returns the factory's getProtocol object cast to this type; this throws
            // NullReferenceException if Factory.Init has not yet set selfInstance.
            return (CSC_ACCEPT_FRIEND_ACK)CSC_ACCEPT_FRIEND_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CSC_ACCEPT_FRIEND_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK";
        }

        public override void Init()
        {
            CSC_ACCEPT_FRIEND_ACK.Init(this);
        }

        public static void Init(CSC_ACCEPT_FRIEND_ACK self)
        {
            // Only Init sets FRIEND_MADE. A newly constructed object holds the enum's zero value
            // until Init runs.
            self.m_eState = WD_Define.FRIEND_STATE.FRIEND_MADE;
            self.m_szID = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CSC_ACCEPT_FRIEND_ACK.Factory.Instance();
        }

        public void CopyFrom(CSC_ACCEPT_FRIEND_ACK arg)
        {
            this.m_eState = arg.m_eState;
            // Strings are immutable, so sharing the reference still leaves each message with its
            // own value.
            this.m_szID = arg.m_szID;
        }

        public Boolean Compare(CSC_ACCEPT_FRIEND_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_eState == arg.m_eState;
            // == on strings compares their contents, so two different string objects holding the
            // same ID compare equal.
            bResult &= this.m_szID == arg.m_szID;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CSC_ACCEPT_FRIEND_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CSC_ACCEPT_FRIEND_ACK obj = this;
            CSC_ACCEPT_FRIEND_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CSC_ACCEPT_FRIEND_ACK arg)
        {
            Protocol.Write(packet, (char)arg.m_eState);
            Protocol.Write(packet, arg.m_szID);
        }

        public static void Read(Packet packet, ref CSC_ACCEPT_FRIEND_ACK arg)
        {
            char tempValue1 = '\0';
            // Reads into a char and then converts it to the enum. A state stored as 2 goes out as
            // (char)2 and comes back as 2.
            Protocol.Read(packet, ref tempValue1); arg.m_eState = (WD_Define.FRIEND_STATE)tempValue1;
            Protocol.Read(packet, ref arg.m_szID);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 20 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)20, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CSC_ACCEPT_FRIEND_ACK";
            }

            public override Protocol Create()
            {
                return new CSC_ACCEPT_FRIEND_ACK();
            }
        }
    }
}
