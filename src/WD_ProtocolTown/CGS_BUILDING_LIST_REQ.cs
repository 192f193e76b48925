/*
 * A request message whose only data is a single byte, m_byContinue, which it moves to and from a
 * Packet. Factory.Init registers the Factory as id 4 in "ProtocolTown" and stores it in
 * selfInstance. CreateInstance and factoryObject read that static, so registration must happen
 * first. WritePacket sends the base part followed by the byte, and ReadPacket reads just the byte
 * back into this instance.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_BUILDING_LIST_REQ : Protocol 
    {
        /// <summary>
        /// One unsigned byte, so it holds values 0 to 255. Init sets it to 0.
        /// </summary>
        public byte	m_byContinue;

        public CGS_BUILDING_LIST_REQ()
        {
        }

        public static CGS_BUILDING_LIST_REQ CreateInstance()
        {
            // Throws NullReferenceException when selfInstance has not been set by Factory.Init.
            return (CGS_BUILDING_LIST_REQ)CGS_BUILDING_LIST_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Logs a marker to the console each time, which Factory.Create does not do.
            Console.Write("ProtocolCreate");
            return new CGS_BUILDING_LIST_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_BUILDING_LIST_REQ";
        }

        public override void Init()
        {
            CGS_BUILDING_LIST_REQ.Init(this);
        }

        public static void Init(CGS_BUILDING_LIST_REQ self)
        {
            self.m_byContinue = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_BUILDING_LIST_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_BUILDING_LIST_REQ arg)
        {
            this.m_byContinue = arg.m_byContinue;
        }

        public Boolean Compare(CGS_BUILDING_LIST_REQ arg)
        {
            Boolean bResult = true;
            // With a single field, the result is just whether the two bytes are equal. A null arg
            // throws.
            bResult &= this.m_byContinue == arg.m_byContinue;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Protocol.Write(packet, this) runs before the byte, so whoever reads must consume
            // that base part before ReadPacket.
            Protocol.Write(packet, this);
            CGS_BUILDING_LIST_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The ref parameter cannot take this directly, so a local reference stands in. Read
            // only assigns the field, leaving this filled.
            CGS_BUILDING_LIST_REQ obj = this;
            CGS_BUILDING_LIST_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_BUILDING_LIST_REQ arg)
        {
            Protocol.Write(packet, arg.m_byContinue);
        }

        public static void Read(Packet packet, ref CGS_BUILDING_LIST_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_byContinue);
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
                // Id 4 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)4, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_BUILDING_LIST_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_BUILDING_LIST_REQ();
            }
        }
    }
}
