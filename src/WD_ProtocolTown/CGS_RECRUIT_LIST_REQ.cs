/*
 * Carries a request with a single 64-bit building key, using the same body layout as
 * CGS_RECRUIT_COMPLETE_REQ. The two types register different ids with the broker: 46 here and 55
 * there. CreateInstance returns the protocol held by the Factory that Init registers under id 46
 * in the "ProtocolTown" group. Init resets the key to zero, and WritePacket writes the base
 * Protocol data before the key, which ReadPacket reads back.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_RECRUIT_LIST_REQ : Protocol 
    {
        public Int64	m_nBuildingDBKey;

        public CGS_RECRUIT_LIST_REQ()
        {
        }

        public static CGS_RECRUIT_LIST_REQ CreateInstance()
        {
            // If Factory.Init has not set selfInstance, this dereferences null and throws.
            return (CGS_RECRUIT_LIST_REQ)CGS_RECRUIT_LIST_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // This writes "ProtocolCreate" to the console each time. The factory's own Create does
            // not.
            Console.Write("ProtocolCreate");
            return new CGS_RECRUIT_LIST_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_RECRUIT_LIST_REQ";
        }

        public override void Init()
        {
            CGS_RECRUIT_LIST_REQ.Init(this);
        }

        public static void Init(CGS_RECRUIT_LIST_REQ self)
        {
            self.m_nBuildingDBKey = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_RECRUIT_LIST_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_RECRUIT_LIST_REQ arg)
        {
            // This copies a value type, so the two instances share no state afterwards.
            this.m_nBuildingDBKey = arg.m_nBuildingDBKey;
        }

        public Boolean Compare(CGS_RECRUIT_LIST_REQ arg)
        {
            Boolean bResult = true;
            // This is true only when both building keys are equal.
            bResult &= this.m_nBuildingDBKey == arg.m_nBuildingDBKey;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol data comes first, then the building key.
            Protocol.Write(packet, this);
            CGS_RECRUIT_LIST_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_RECRUIT_LIST_REQ obj = this;
            // Because obj is this, the key read from the packet is stored on this instance.
            CGS_RECRUIT_LIST_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_RECRUIT_LIST_REQ arg)
        {
            Protocol.Write(packet, arg.m_nBuildingDBKey);
        }

        public static void Read(Packet packet, ref CGS_RECRUIT_LIST_REQ arg)
        {
            // This must read the same Int64 that Write emits and nothing more.
            Protocol.Read(packet, ref arg.m_nBuildingDBKey);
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
                // Id 46 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)46, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_RECRUIT_LIST_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_RECRUIT_LIST_REQ();
            }
        }
    }
}
