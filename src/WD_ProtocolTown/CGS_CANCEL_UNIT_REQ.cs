/*
 * A request message that carries a 32-bit unit index, a 64-bit building key and a 32-bit unit
 * count, and moves them to and from a Packet. Factory.Init registers the Factory as id 52 in
 * "ProtocolTown" and stores it in selfInstance, on which CreateInstance and factoryObject depend.
 * WritePacket sends the base part followed by the three fields. ReadPacket decodes them in the
 * same order into this instance. CopyFrom, Compare and Init each cover exactly these three fields.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_CANCEL_UNIT_REQ : Protocol 
    {
        public Int32	m_nUnitIndex;
        public Int64	m_nBuildingDBKey;
        /// <summary>
        /// A signed 32-bit value, sent just as it is with no range check here.
        /// </summary>
        public Int32	m_nUnitCount;

        public CGS_CANCEL_UNIT_REQ()
        {
        }

        public static CGS_CANCEL_UNIT_REQ CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not registered the factory.
            return (CGS_CANCEL_UNIT_REQ)CGS_CANCEL_UNIT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes a marker to the console every time, which Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new CGS_CANCEL_UNIT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_CANCEL_UNIT_REQ";
        }

        public override void Init()
        {
            CGS_CANCEL_UNIT_REQ.Init(this);
        }

        public static void Init(CGS_CANCEL_UNIT_REQ self)
        {
            self.m_nUnitIndex = 0;
            self.m_nBuildingDBKey = 0;
            self.m_nUnitCount = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CANCEL_UNIT_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CANCEL_UNIT_REQ arg)
        {
            this.m_nUnitIndex = arg.m_nUnitIndex;
            this.m_nBuildingDBKey = arg.m_nBuildingDBKey;
            this.m_nUnitCount = arg.m_nUnitCount;
        }

        public Boolean Compare(CGS_CANCEL_UNIT_REQ arg)
        {
            Boolean bResult = true;
            // &= keeps going after a mismatch, so all three fields are always compared. A null arg
            // throws.
            bResult &= this.m_nUnitIndex == arg.m_nUnitIndex;
            bResult &= this.m_nBuildingDBKey == arg.m_nBuildingDBKey;
            bResult &= this.m_nUnitCount == arg.m_nUnitCount;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base part goes first, and ReadPacket leaves it unread, so it must be consumed
            // beforehand.
            Protocol.Write(packet, this);
            CGS_CANCEL_UNIT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A local reference stands in for this, which cannot be passed by ref. The fields are
            // written onto this.
            CGS_CANCEL_UNIT_REQ obj = this;
            CGS_CANCEL_UNIT_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CANCEL_UNIT_REQ arg)
        {
            // The wire order is Int32, then Int64, then Int32, which is not the order of the field
            // types in the other messages. Read must mirror it exactly, or the key would be read
            // from the wrong bytes.
            Protocol.Write(packet, arg.m_nUnitIndex);
            Protocol.Write(packet, arg.m_nBuildingDBKey);
            Protocol.Write(packet, arg.m_nUnitCount);
        }

        public static void Read(Packet packet, ref CGS_CANCEL_UNIT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nUnitIndex);
            Protocol.Read(packet, ref arg.m_nBuildingDBKey);
            Protocol.Read(packet, ref arg.m_nUnitCount);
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
                // Id 52 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)52, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_CANCEL_UNIT_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CANCEL_UNIT_REQ();
            }
        }
    }
}
