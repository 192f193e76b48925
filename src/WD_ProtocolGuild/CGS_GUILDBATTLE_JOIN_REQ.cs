/*
 * Serializable request carrying one Int16 stage index, written to and read from a Packet.
 * WritePacket emits the base Protocol part followed by the index, and ReadPacket reads only the
 * index into this instance. CreateInstance and factoryObject get instances from the nested
 * Factory, which its Init registers with ProtocolBroker.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_GUILDBATTLE_JOIN_REQ : Protocol 
    {
        /// <summary>
        /// A signed 16-bit value ranging from -32768 to 32767; nothing here checks it against any
        /// stage count.
        /// </summary>
        public Int16	m_nStageIndex;

        public CGS_GUILDBATTLE_JOIN_REQ()
        {
        }

        public static CGS_GUILDBATTLE_JOIN_REQ CreateInstance()
        {
            return (CGS_GUILDBATTLE_JOIN_REQ)CGS_GUILDBATTLE_JOIN_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_GUILDBATTLE_JOIN_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_GUILDBATTLE_JOIN_REQ";
        }

        public override void Init()
        {
            CGS_GUILDBATTLE_JOIN_REQ.Init(this);
        }

        public static void Init(CGS_GUILDBATTLE_JOIN_REQ self)
        {
            // Resets to stage 0, the same value a new instance gets from default initialization.
            self.m_nStageIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_GUILDBATTLE_JOIN_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_GUILDBATTLE_JOIN_REQ arg)
        {
            this.m_nStageIndex = arg.m_nStageIndex;
        }

        public Boolean Compare(CGS_GUILDBATTLE_JOIN_REQ arg)
        {
            Boolean bResult = true;
            // Only the stage index decides equality, compared as an exact integer.
            bResult &= this.m_nStageIndex == arg.m_nStageIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_GUILDBATTLE_JOIN_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_GUILDBATTLE_JOIN_REQ obj = this;
            CGS_GUILDBATTLE_JOIN_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_GUILDBATTLE_JOIN_REQ arg)
        {
            // Written as an Int16, so Read must read an Int16 at this point. Reading a wider type
            // would also consume bytes that lie beyond this field.
            Protocol.Write(packet, arg.m_nStageIndex);
        }

        public static void Read(Packet packet, ref CGS_GUILDBATTLE_JOIN_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nStageIndex);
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
                // Id 76 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)76, new Factory());
            }

            /// <summary>
            /// Returns whatever Init stored, which is null before registration.
            /// </summary>
            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_GUILDBATTLE_JOIN_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_GUILDBATTLE_JOIN_REQ();
            }
        }
    }
}
