/*
 * Carries one Int32, m_nMsgSeq, and registers the type with ProtocolBroker as id 53 of group
 * "ProtocolGuild" through the nested Factory. WritePacket emits the base Protocol part and then
 * m_nMsgSeq. ReadPacket assigns only m_nMsgSeq on the current instance. CreateInstance and
 * factoryObject read selfInstance, so Factory.Init must run before either of them.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_WRITE_UNIT_BOARD_ACK : Protocol 
    {
        /// <summary>
        /// Init sets it to 0. It is the single field that is written, read, copied and compared.
        /// </summary>
        public Int32	m_nMsgSeq;

        public GSC_WRITE_UNIT_BOARD_ACK()
        {
        }

        public static GSC_WRITE_UNIT_BOARD_ACK CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not stored selfInstance yet.
            return (GSC_WRITE_UNIT_BOARD_ACK)GSC_WRITE_UNIT_BOARD_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_WRITE_UNIT_BOARD_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_ACK";
        }

        public override void Init()
        {
            GSC_WRITE_UNIT_BOARD_ACK.Init(this);
        }

        public static void Init(GSC_WRITE_UNIT_BOARD_ACK self)
        {
            self.m_nMsgSeq = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_WRITE_UNIT_BOARD_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_WRITE_UNIT_BOARD_ACK arg)
        {
            this.m_nMsgSeq = arg.m_nMsgSeq;
        }

        public Boolean Compare(GSC_WRITE_UNIT_BOARD_ACK arg)
        {
            Boolean bResult = true;
            // For example, 10 against 10 returns true and 10 against 11 returns false. A null arg
            // throws NullReferenceException.
            bResult &= this.m_nMsgSeq == arg.m_nMsgSeq;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // m_nMsgSeq goes after the base part, so the write order is base, then Int32.
            Protocol.Write(packet, this);
            GSC_WRITE_UNIT_BOARD_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_WRITE_UNIT_BOARD_ACK obj = this;
            // Assigns through a local holding the same reference as this, so this is updated.
            GSC_WRITE_UNIT_BOARD_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_WRITE_UNIT_BOARD_ACK arg)
        {
            // Written as an Int32 and read back as an Int32, so the types on both ends must stay
            // equal.
            Protocol.Write(packet, arg.m_nMsgSeq);
        }

        public static void Read(Packet packet, ref GSC_WRITE_UNIT_BOARD_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_nMsgSeq);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers under id 53. Until this runs, Instance() returns null.
            /// </summary>
            public static void Init()
            {
                // Id 53 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)53, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_WRITE_UNIT_BOARD_ACK();
            }
        }
    }
}
