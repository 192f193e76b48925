/*
 * A request message carrying a 64-bit building key, a 32-bit soldier index and a
 * REGISTER_GUARDIAN_TYPE value, which it moves to and from a Packet. Factory.Init registers the
 * Factory as id 86 in "ProtocolTown" and stores it in selfInstance, which CreateInstance and
 * factoryObject need. WritePacket sends the base part, then the two numbers, then the enum as a
 * char. ReadPacket reads them back in that order and casts the char to the enum. Init resets the
 * numbers to 0 and the type to RGT_NORMAL.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_CANCEL_GUARDIAN_REQ : Protocol 
    {
        public Int64	m_nBuildingDBKey;
        public Int32	m_nSoldierIndex;
        /// <summary>
        /// Goes over the wire as a char, so only values from 0 to 65535 survive the round trip
        /// unchanged.
        /// </summary>
        public WD_Define.REGISTER_GUARDIAN_TYPE	eType;

        public CGS_CANCEL_GUARDIAN_REQ()
        {
        }

        public static CGS_CANCEL_GUARDIAN_REQ CreateInstance()
        {
            // Fails with NullReferenceException if Factory.Init has not registered the factory
            // yet.
            return (CGS_CANCEL_GUARDIAN_REQ)CGS_CANCEL_GUARDIAN_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Logs a marker to the console on each call, unlike Factory.Create.
            Console.Write("ProtocolCreate");
            return new CGS_CANCEL_GUARDIAN_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ";
        }

        public override void Init()
        {
            CGS_CANCEL_GUARDIAN_REQ.Init(this);
        }

        public static void Init(CGS_CANCEL_GUARDIAN_REQ self)
        {
            self.m_nBuildingDBKey = 0;
            self.m_nSoldierIndex = 0;
            self.eType = WD_Define.REGISTER_GUARDIAN_TYPE.RGT_NORMAL;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CANCEL_GUARDIAN_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CANCEL_GUARDIAN_REQ arg)
        {
            this.m_nBuildingDBKey = arg.m_nBuildingDBKey;
            this.m_nSoldierIndex = arg.m_nSoldierIndex;
            this.eType = arg.eType;
        }

        public Boolean Compare(CGS_CANCEL_GUARDIAN_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nBuildingDBKey == arg.m_nBuildingDBKey;
            bResult &= this.m_nSoldierIndex == arg.m_nSoldierIndex;
            // Compares all three fields without short-circuiting. A null arg throws.
            bResult &= this.eType == arg.eType;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base part is written first, and ReadPacket does not read it, so it must already
            // be consumed.
            Protocol.Write(packet, this);
            CGS_CANCEL_GUARDIAN_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_CANCEL_GUARDIAN_REQ obj = this;
            CGS_CANCEL_GUARDIAN_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CANCEL_GUARDIAN_REQ arg)
        {
            Protocol.Write(packet, arg.m_nBuildingDBKey);
            Protocol.Write(packet, arg.m_nSoldierIndex);
            // The enum is cast to char, which in an unchecked context keeps only the low 16 bits.
            // For example, 65537 becomes 1, and -1 becomes 65535, which then reads back as 65535
            // rather than -1.
            Protocol.Write(packet, (char)arg.eType);
        }

        public static void Read(Packet packet, ref CGS_CANCEL_GUARDIAN_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nBuildingDBKey);
            Protocol.Read(packet, ref arg.m_nSoldierIndex);
            char tempValue1 = '\0';
            // The char is cast straight to the enum without a range check, so an undefined value
            // is kept as it is.
            Protocol.Read(packet, ref tempValue1); arg.eType = (WD_Define.REGISTER_GUARDIAN_TYPE)tempValue1;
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
                // Id 86 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)86, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CANCEL_GUARDIAN_REQ();
            }
        }
    }
}
