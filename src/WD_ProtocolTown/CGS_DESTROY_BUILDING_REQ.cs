/*
 * Holds a request naming one building by its 64-bit database key. Init zeroes the key, and
 * CopyFrom and Compare handle that single field. WritePacket sends the shared Protocol part
 * followed by the key, which Read takes back in the same position. Its Factory registers with
 * ProtocolBroker under id 20 in ProtocolTown and caches the result in selfInstance, which
 * CreateInstance and factoryObject both depend on.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_DESTROY_BUILDING_REQ : Protocol 
    {
        public Int64	m_nBuildingDBKey;

        public CGS_DESTROY_BUILDING_REQ()
        {
        }

        public static CGS_DESTROY_BUILDING_REQ CreateInstance()
        {
            return (CGS_DESTROY_BUILDING_REQ)CGS_DESTROY_BUILDING_REQ.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Prints a console marker before building the object, which Factory.Create does not.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_DESTROY_BUILDING_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ";
        }

        public override void Init()
        {
            CGS_DESTROY_BUILDING_REQ.Init(this);
        }

        public static void Init(CGS_DESTROY_BUILDING_REQ self)
        {
            // Zero is also what a new object holds before Init, since Int64 fields start at 0.
            self.m_nBuildingDBKey = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_DESTROY_BUILDING_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_DESTROY_BUILDING_REQ arg)
        {
            // Dereferences arg, so a null argument raises NullReferenceException.
            this.m_nBuildingDBKey = arg.m_nBuildingDBKey;
        }

        public Boolean Compare(CGS_DESTROY_BUILDING_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nBuildingDBKey == arg.m_nBuildingDBKey;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_DESTROY_BUILDING_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // obj is a local alias of this, needed because this is read-only in a class and cannot
            // be passed by ref.
            CGS_DESTROY_BUILDING_REQ obj = this;
            CGS_DESTROY_BUILDING_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_DESTROY_BUILDING_REQ arg)
        {
            // The key is written as a full Int64, matching the Int64 that Read fills on the other
            // side.
            Protocol.Write(packet, arg.m_nBuildingDBKey);
        }

        public static void Read(Packet packet, ref CGS_DESTROY_BUILDING_REQ arg)
        {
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
                // Id 20 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)20, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_DESTROY_BUILDING_REQ();
            }
        }
    }
}
