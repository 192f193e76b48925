/*
 * A request message that carries a 64-bit building identity, a byte slot index and a 32-bit item
 * index, and moves them to and from a Packet. Factory.Init registers the Factory as id 123 in
 * "ProtocolTown" and keeps it in selfInstance, and CreateInstance and factoryObject rely on it
 * being set. WritePacket sends the base part and then the three fields through the static Write.
 * ReadPacket decodes the same three fields in the same order into this instance. CopyFrom and
 * Compare walk the same three fields.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_BUILDING_EQUIP_GEM_REQ : Protocol 
    {
        public Int64	m_nBDIdentity;
        public byte	m_bySlotIndex;
        public Int32	m_nItemIndex;

        public CGS_BUILDING_EQUIP_GEM_REQ()
        {
        }

        public static CGS_BUILDING_EQUIP_GEM_REQ CreateInstance()
        {
            // Needs Factory.Init to have run first, otherwise Instance() returns null and this
            // call throws NullReferenceException.
            return (CGS_BUILDING_EQUIP_GEM_REQ)CGS_BUILDING_EQUIP_GEM_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints a marker to the console on every call, while Factory.Create returns the
            // object without printing.
            Console.Write("ProtocolCreate");
            return new CGS_BUILDING_EQUIP_GEM_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ";
        }

        public override void Init()
        {
            CGS_BUILDING_EQUIP_GEM_REQ.Init(this);
        }

        public static void Init(CGS_BUILDING_EQUIP_GEM_REQ self)
        {
            // All three fields go back to 0, which is the same state a fresh object has.
            self.m_nBDIdentity = 0;
            self.m_bySlotIndex = 0;
            self.m_nItemIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_BUILDING_EQUIP_GEM_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_BUILDING_EQUIP_GEM_REQ arg)
        {
            this.m_nBDIdentity = arg.m_nBDIdentity;
            this.m_bySlotIndex = arg.m_bySlotIndex;
            this.m_nItemIndex = arg.m_nItemIndex;
        }

        public Boolean Compare(CGS_BUILDING_EQUIP_GEM_REQ arg)
        {
            Boolean bResult = true;
            // &= does not short-circuit, so every field is compared even after a mismatch. A null
            // arg throws NullReferenceException.
            bResult &= this.m_nBDIdentity == arg.m_nBDIdentity;
            bResult &= this.m_bySlotIndex == arg.m_bySlotIndex;
            bResult &= this.m_nItemIndex == arg.m_nItemIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Base part first, then the fields. ReadPacket does not read the base part, so the
            // packet must already be past it.
            Protocol.Write(packet, this);
            CGS_BUILDING_EQUIP_GEM_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // this cannot be passed by ref, so a local reference is used. Read never replaces it,
            // so the fields land on this.
            CGS_BUILDING_EQUIP_GEM_REQ obj = this;
            CGS_BUILDING_EQUIP_GEM_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_BUILDING_EQUIP_GEM_REQ arg)
        {
            // The order Int64, byte, Int32 is the wire layout, and Read must keep the same order.
            // Swapping two lines would shift every later value for the receiver.
            Protocol.Write(packet, arg.m_nBDIdentity);
            Protocol.Write(packet, arg.m_bySlotIndex);
            Protocol.Write(packet, arg.m_nItemIndex);
        }

        public static void Read(Packet packet, ref CGS_BUILDING_EQUIP_GEM_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nBDIdentity);
            Protocol.Read(packet, ref arg.m_bySlotIndex);
            Protocol.Read(packet, ref arg.m_nItemIndex);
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
                // Id 123 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)123, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_BUILDING_EQUIP_GEM_REQ();
            }
        }
    }
}
