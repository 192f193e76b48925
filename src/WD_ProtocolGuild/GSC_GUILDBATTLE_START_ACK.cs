/*
 * Defines a message with a one-byte count field and a nested factory registered through
 * ProtocolBroker. WritePacket emits the base part and then the byte. ReadPacket reads the byte
 * back into the current instance. Factory.Init must run before CreateInstance or factoryObject, or
 * both dereference a null selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_GUILDBATTLE_START_ACK : Protocol 
    {
        /// <summary>
        /// Unsigned byte, range 0 to 255. Casting a larger int here wraps under default unchecked
        /// arithmetic; for example, (byte)256 stores 0 and (byte)300 stores 44.
        /// </summary>
        public byte	m_byJoinCount;

        public GSC_GUILDBATTLE_START_ACK()
        {
        }

        public static GSC_GUILDBATTLE_START_ACK CreateInstance()
        {
            // Throws if Factory.Init has not stored selfInstance yet. The cast throws if
            // getProtocol returns a different type.
            return (GSC_GUILDBATTLE_START_ACK)GSC_GUILDBATTLE_START_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Logs "ProtocolCreate" to the console on each call, unlike the factory's Create.
            Console.Write("ProtocolCreate");
            return new GSC_GUILDBATTLE_START_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_GUILDBATTLE_START_ACK";
        }

        public override void Init()
        {
            GSC_GUILDBATTLE_START_ACK.Init(this);
        }

        public static void Init(GSC_GUILDBATTLE_START_ACK self)
        {
            self.m_byJoinCount = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUILDBATTLE_START_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_GUILDBATTLE_START_ACK arg)
        {
            this.m_byJoinCount = arg.m_byJoinCount;
        }

        public Boolean Compare(GSC_GUILDBATTLE_START_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_byJoinCount == arg.m_byJoinCount;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Emits the base part first and then the single count byte.
            Protocol.Write(packet, this);
            GSC_GUILDBATTLE_START_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Reads no base part, so the packet must already be past whatever
            // Protocol.Write(packet, this) produced.
            GSC_GUILDBATTLE_START_ACK obj = this;
            GSC_GUILDBATTLE_START_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUILDBATTLE_START_ACK arg)
        {
            Protocol.Write(packet, arg.m_byJoinCount);
        }

        public static void Read(Packet packet, ref GSC_GUILDBATTLE_START_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_byJoinCount);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Calling Init a second time replaces selfInstance with the new return value from the
            /// broker.
            /// </summary>
            public static void Init()
            {
                // Id 80 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)80, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_GUILDBATTLE_START_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_GUILDBATTLE_START_ACK();
            }
        }
    }
}
