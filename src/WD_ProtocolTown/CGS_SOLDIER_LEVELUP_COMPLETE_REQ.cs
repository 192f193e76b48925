/*
 * Defines a request message with an Int64 m_nBuildingDBKey and an Int32 m_nSoldierIndex, and a
 * nested factory registered with ProtocolBroker. CreateInstance and factoryObject read the static
 * selfInstance, which only Factory.Init sets, so Init must be called beforehand. WritePacket
 * writes the base Protocol part and then key and index. ReadPacket restores key and index into
 * this object in the same order.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_SOLDIER_LEVELUP_COMPLETE_REQ : Protocol 
    {
        public Int64	m_nBuildingDBKey;
        public Int32	m_nSoldierIndex;

        public CGS_SOLDIER_LEVELUP_COMPLETE_REQ()
        {
        }

        public static CGS_SOLDIER_LEVELUP_COMPLETE_REQ CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run, and InvalidCastException
            // if getProtocol returns another type.
            return (CGS_SOLDIER_LEVELUP_COMPLETE_REQ)CGS_SOLDIER_LEVELUP_COMPLETE_REQ.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Writes "ProtocolCreate" to the console on every call, with no newline, and returns a new
        /// object without running Init. Factory.Create below does the same without the output.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_SOLDIER_LEVELUP_COMPLETE_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ";
        }

        public override void Init()
        {
            CGS_SOLDIER_LEVELUP_COMPLETE_REQ.Init(this);
        }

        public static void Init(CGS_SOLDIER_LEVELUP_COMPLETE_REQ self)
        {
            self.m_nBuildingDBKey = 0;
            self.m_nSoldierIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_SOLDIER_LEVELUP_COMPLETE_REQ.Factory.Instance();
        }

        /// <summary>
        /// Copies both fields. A null arg throws NullReferenceException on the first assignment.
        /// </summary>
        public void CopyFrom(CGS_SOLDIER_LEVELUP_COMPLETE_REQ arg)
        {
            this.m_nBuildingDBKey = arg.m_nBuildingDBKey;
            this.m_nSoldierIndex = arg.m_nSoldierIndex;
        }

        /// <summary>
        /// All fields must match for true. Key 50 with index 1 against key 51 with index 1 fails on
        /// the key and returns false.
        /// </summary>
        public Boolean Compare(CGS_SOLDIER_LEVELUP_COMPLETE_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nBuildingDBKey == arg.m_nBuildingDBKey;
            bResult &= this.m_nSoldierIndex == arg.m_nSoldierIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_SOLDIER_LEVELUP_COMPLETE_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_SOLDIER_LEVELUP_COMPLETE_REQ obj = this;
            CGS_SOLDIER_LEVELUP_COMPLETE_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_SOLDIER_LEVELUP_COMPLETE_REQ arg)
        {
            Protocol.Write(packet, arg.m_nBuildingDBKey);
            Protocol.Write(packet, arg.m_nSoldierIndex);
        }

        /// <summary>
        /// Reads the Int64 key and then the Int32 index, the order Write uses. Swapping them would
        /// read bytes meant for one field into the other.
        /// </summary>
        public static void Read(Packet packet, ref CGS_SOLDIER_LEVELUP_COMPLETE_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nBuildingDBKey);
            Protocol.Read(packet, ref arg.m_nSoldierIndex);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// A new Factory is registered on every call. Only the most recent broker result stays
            /// in selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 64 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)64, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_SOLDIER_LEVELUP_COMPLETE_REQ();
            }
        }
    }
}
