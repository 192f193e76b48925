/*
 * Carries a nickname and a level as a message registered under "ProtocolAuth" with id 20.
 * WritePacket emits the base Protocol part, and then the static Write emits m_szNick followed by
 * m_nLevel. The static Read consumes those two fields in the same order, so the two methods must
 * always change together. Init resets both fields to their defaults, and CopyFrom and Compare work
 * on them one field at a time.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class GSC_CHANGE_ACCOUNT_ACK : Protocol 
    {
        /// <summary>
        /// Starts as an empty string rather than null, both here and after Init.
        /// </summary>
        public String	m_szNick = string.Empty;
        public Int32	m_nLevel;

        public GSC_CHANGE_ACCOUNT_ACK()
        {
        }

        public static GSC_CHANGE_ACCOUNT_ACK CreateInstance()
        {
            // Returns null-cast failure only if getProtocol yields another type; it throws
            // NullReferenceException if Factory.Init never stored the factory.
            return (GSC_CHANGE_ACCOUNT_ACK)GSC_CHANGE_ACCOUNT_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_CHANGE_ACCOUNT_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_ACK";
        }

        public override void Init()
        {
            GSC_CHANGE_ACCOUNT_ACK.Init(this);
        }

        public static void Init(GSC_CHANGE_ACCOUNT_ACK self)
        {
            self.m_szNick = string.Empty;
            self.m_nLevel = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_CHANGE_ACCOUNT_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_CHANGE_ACCOUNT_ACK arg)
        {
            // Strings are immutable, so sharing the reference leaves the two messages independent
            // in practice.
            this.m_szNick = arg.m_szNick;
            this.m_nLevel = arg.m_nLevel;
        }

        public Boolean Compare(GSC_CHANGE_ACCOUNT_ACK arg)
        {
            // Every field is checked because &= does not short-circuit. For example, nick "a" with
            // level 3 against nick "a" with level 4 gives true & false, which is false. String ==
            // compares by value, not by reference.
            Boolean bResult = true;
            bResult &= this.m_szNick == arg.m_szNick;
            bResult &= this.m_nLevel == arg.m_nLevel;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_CHANGE_ACCOUNT_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_CHANGE_ACCOUNT_ACK obj = this;
            GSC_CHANGE_ACCOUNT_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_CHANGE_ACCOUNT_ACK arg)
        {
            // This field order is the wire order, and Read below must consume the fields in
            // exactly the same order.
            Protocol.Write(packet, arg.m_szNick);
            Protocol.Write(packet, arg.m_nLevel);
        }

        public static void Read(Packet packet, ref GSC_CHANGE_ACCOUNT_ACK arg)
        {
            // Both fields are filled in place through ref, so after the call the message holds the
            // nick and level that were read.
            Protocol.Read(packet, ref arg.m_szNick);
            Protocol.Read(packet, ref arg.m_nLevel);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers under "ProtocolAuth" with id 20 and keeps the factory the broker returns
            /// as the singleton for Instance.
            /// </summary>
            public static void Init()
            {
                // Id 20 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)20, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_CHANGE_ACCOUNT_ACK();
            }
        }
    }
}
