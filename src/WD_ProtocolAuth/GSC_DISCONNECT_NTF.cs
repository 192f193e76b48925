/*
 * Carries a disconnect reason as a message registered under "ProtocolAuth" with id 15. On the
 * wire, the enum value is narrowed to a char on write and cast back to the enum on read. Only
 * values that fit in a char round-trip unchanged. Init sets the reason to DCT_OVERLAPID, and
 * CopyFrom and Compare handle that one field. Factory.Init must run before CreateInstance, because
 * Instance returns null until then.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class GSC_DISCONNECT_NTF : Protocol 
    {
        /// <summary>
        /// Init sets this to DCT_OVERLAPID; before Init, it holds the enum's zero value.
        /// </summary>
        public WD_Define.DISCONNECT_TYPE	m_eDisconnectType;

        public GSC_DISCONNECT_NTF()
        {
        }

        public static GSC_DISCONNECT_NTF CreateInstance()
        {
            // Throws NullReferenceException if the factory has not been registered.
            return (GSC_DISCONNECT_NTF)GSC_DISCONNECT_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints to the console. Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new GSC_DISCONNECT_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.GSC_DISCONNECT_NTF";
        }

        public override void Init()
        {
            GSC_DISCONNECT_NTF.Init(this);
        }

        public static void Init(GSC_DISCONNECT_NTF self)
        {
            self.m_eDisconnectType = WD_Define.DISCONNECT_TYPE.DCT_OVERLAPID;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_DISCONNECT_NTF.Factory.Instance();
        }

        public void CopyFrom(GSC_DISCONNECT_NTF arg)
        {
            this.m_eDisconnectType = arg.m_eDisconnectType;
        }

        public Boolean Compare(GSC_DISCONNECT_NTF arg)
        {
            Boolean bResult = true;
            // Compares the enum values directly, so two messages are equal only when the reasons
            // match.
            bResult &= this.m_eDisconnectType == arg.m_eDisconnectType;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_DISCONNECT_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The reference is copied to a local because this cannot be passed by ref.
            GSC_DISCONNECT_NTF obj = this;
            GSC_DISCONNECT_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_DISCONNECT_NTF arg)
        {
            // The cast to char fixes the wire width. Read below must read a char in the same
            // position.
            Protocol.Write(packet, (char)arg.m_eDisconnectType);
        }

        public static void Read(Packet packet, ref GSC_DISCONNECT_NTF arg)
        {
            // The variable starts at '\0' so it is definitely assigned before being passed by ref.
            // The value read then overwrites it and is cast back to the enum.
            char tempValue1 = '\0';
            Protocol.Read(packet, ref tempValue1); arg.m_eDisconnectType = (WD_Define.DISCONNECT_TYPE)tempValue1;
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers under "ProtocolAuth" with id 15 and keeps the broker's returned factory as
            /// the singleton.
            /// </summary>
            public static void Init()
            {
                // Id 15 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)15, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.GSC_DISCONNECT_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_DISCONNECT_NTF();
            }
        }
    }
}
