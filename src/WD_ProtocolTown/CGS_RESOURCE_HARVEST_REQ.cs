/*
 * Defines a request message carrying one Int64, m_nBuildingIdentity, and a nested factory that
 * registers the type with ProtocolBroker. The Factory.Init call sets the static selfInstance, and
 * CreateInstance and factoryObject depend on that having happened. Sending goes through
 * WritePacket, which writes the base Protocol part before the identity. ReadPacket passes this to
 * the static Read, which puts the identity back into the object.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_RESOURCE_HARVEST_REQ : Protocol 
    {
        /// <summary>
        /// The Protocol.Write and Protocol.Read overloads are picked by this field's static type.
        /// Changing it from Int64 changes what both sides write and expect.
        /// </summary>
        public Int64	m_nBuildingIdentity;

        public CGS_RESOURCE_HARVEST_REQ()
        {
        }

        public static CGS_RESOURCE_HARVEST_REQ CreateInstance()
        {
            return (CGS_RESOURCE_HARVEST_REQ)CGS_RESOURCE_HARVEST_REQ.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Writes "ProtocolCreate" to the console with no newline on every call, then returns a new
        /// object without calling Init. Factory.Create builds the same object without the console
        /// output.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_RESOURCE_HARVEST_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ";
        }

        public override void Init()
        {
            CGS_RESOURCE_HARVEST_REQ.Init(this);
        }

        public static void Init(CGS_RESOURCE_HARVEST_REQ self)
        {
            self.m_nBuildingIdentity = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_RESOURCE_HARVEST_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_RESOURCE_HARVEST_REQ arg)
        {
            this.m_nBuildingIdentity = arg.m_nBuildingIdentity;
        }

        public Boolean Compare(CGS_RESOURCE_HARVEST_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nBuildingIdentity == arg.m_nBuildingIdentity;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_RESOURCE_HARVEST_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_RESOURCE_HARVEST_REQ obj = this;
            CGS_RESOURCE_HARVEST_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_RESOURCE_HARVEST_REQ arg)
        {
            Protocol.Write(packet, arg.m_nBuildingIdentity);
        }

        public static void Read(Packet packet, ref CGS_RESOURCE_HARVEST_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nBuildingIdentity);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Each call builds and registers a new Factory, and selfInstance keeps only the latest
            /// value the broker returns.
            /// </summary>
            public static void Init()
            {
                // Id 26 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)26, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_RESOURCE_HARVEST_REQ();
            }
        }
    }
}
