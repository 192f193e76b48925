/*
 * Carries a request with one 32-bit buff index, written after the base Protocol data.
 * CreateInstance gets the instance from the Factory that Init registers under id 89 in the
 * "ProtocolTown" group, so that registration must happen first. Init resets the index to zero,
 * CopyFrom copies it, and Compare checks only this field. The static Write and Read handle exactly
 * this one Int32.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_REGISTER_BUFF_REQ : Protocol 
    {
        /// <summary>
        /// A signed 32-bit value. Zero is the value after a reset.
        /// </summary>
        public Int32	m_nBuffIndex;

        public CGS_REGISTER_BUFF_REQ()
        {
        }

        public static CGS_REGISTER_BUFF_REQ CreateInstance()
        {
            // This throws NullReferenceException if called before Factory.Init has set
            // selfInstance.
            return (CGS_REGISTER_BUFF_REQ)CGS_REGISTER_BUFF_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // This prints "ProtocolCreate" to the console. Factory.Create builds the same type
            // without printing.
            Console.Write("ProtocolCreate");
            return new CGS_REGISTER_BUFF_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_REGISTER_BUFF_REQ";
        }

        public override void Init()
        {
            CGS_REGISTER_BUFF_REQ.Init(this);
        }

        public static void Init(CGS_REGISTER_BUFF_REQ self)
        {
            self.m_nBuffIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_REGISTER_BUFF_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_REGISTER_BUFF_REQ arg)
        {
            this.m_nBuffIndex = arg.m_nBuffIndex;
        }

        public Boolean Compare(CGS_REGISTER_BUFF_REQ arg)
        {
            Boolean bResult = true;
            // For example, indexes 12 and 12 give true, while 12 and 13 give false.
            bResult &= this.m_nBuffIndex == arg.m_nBuffIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol data first, then the buff index.
            Protocol.Write(packet, this);
            CGS_REGISTER_BUFF_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_REGISTER_BUFF_REQ obj = this;
            // obj is this instance, so the index read from the packet is stored here.
            CGS_REGISTER_BUFF_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_REGISTER_BUFF_REQ arg)
        {
            Protocol.Write(packet, arg.m_nBuffIndex);
        }

        public static void Read(Packet packet, ref CGS_REGISTER_BUFF_REQ arg)
        {
            // This reads the single Int32 that Write emits.
            Protocol.Read(packet, ref arg.m_nBuffIndex);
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
                // Id 89 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)89, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_REGISTER_BUFF_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_REGISTER_BUFF_REQ();
            }
        }
    }
}
