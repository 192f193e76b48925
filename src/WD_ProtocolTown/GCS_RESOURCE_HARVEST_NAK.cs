/*
 * Carries a single 16-bit error code as a message registered in the "ProtocolTown" group.
 * WritePacket emits the base Protocol data and then the code, and ReadPacket fills the code back
 * into the same instance. The nested Factory registers the type with ProtocolBroker and supplies
 * instances. Factory.Init has to run before CreateInstance or factoryObject can return anything
 * but null.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GCS_RESOURCE_HARVEST_NAK : Protocol 
    {
        /// <summary>
        /// Init sets this to zero. It goes on the wire as an Int16, so changing its type changes
        /// the bytes that Write and Read handle.
        /// </summary>
        public Int16	m_wErrorCode;

        public GCS_RESOURCE_HARVEST_NAK()
        {
        }

        /// <summary>
        /// Gets the object from the registered factory's getProtocol and downcasts it. If
        /// Factory.Init has not run, Instance() returns null and this call throws
        /// NullReferenceException.
        /// </summary>
        public static GCS_RESOURCE_HARVEST_NAK CreateInstance()
        {
            return (GCS_RESOURCE_HARVEST_NAK)GCS_RESOURCE_HARVEST_NAK.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Unlike Factory.Create, this override writes "ProtocolCreate" to the console before it
        /// returns a new instance.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GCS_RESOURCE_HARVEST_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GCS_RESOURCE_HARVEST_NAK";
        }

        public override void Init()
        {
            GCS_RESOURCE_HARVEST_NAK.Init(this);
        }

        public static void Init(GCS_RESOURCE_HARVEST_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GCS_RESOURCE_HARVEST_NAK.Factory.Instance();
        }

        /// <summary>
        /// Overwrites only the error code. A null arg throws NullReferenceException.
        /// </summary>
        public void CopyFrom(GCS_RESOURCE_HARVEST_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(GCS_RESOURCE_HARVEST_NAK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        /// <summary>
        /// The base Protocol data is written first and this class's field after it, so a reader has
        /// to consume them in that order.
        /// </summary>
        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GCS_RESOURCE_HARVEST_NAK.Write(packet, this);
        }

        /// <summary>
        /// Read takes its target by ref, so this is passed through a local. Read only assigns a
        /// field of that target, so the decoded code lands in this instance.
        /// </summary>
        public override void ReadPacket(Packet packet)
        {
            GCS_RESOURCE_HARVEST_NAK obj = this;
            GCS_RESOURCE_HARVEST_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GCS_RESOURCE_HARVEST_NAK arg)
        {
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GCS_RESOURCE_HARVEST_NAK arg)
        {
            Protocol.Read(packet, ref arg.m_wErrorCode);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Builds a Factory, registers it with ProtocolBroker and stores the returned object,
            /// cast back to Factory, in selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 28 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)28, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GCS_RESOURCE_HARVEST_NAK";
            }

            public override Protocol Create()
            {
                return new GCS_RESOURCE_HARVEST_NAK();
            }
        }
    }
}
