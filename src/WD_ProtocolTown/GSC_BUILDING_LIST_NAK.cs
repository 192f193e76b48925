/*
 * Carries one Int16 error code as a "ProtocolTown" message. WritePacket sends the base Protocol
 * data and then the code, and ReadPacket reads the code back into this object. The nested Factory
 * registers the type with ProtocolBroker under its own id, and Instance(), CreateInstance and
 * factoryObject depend on that registration.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_BUILDING_LIST_NAK : Protocol 
    {
        /// <summary>
        /// This holds the same string as both repository_id methods return, but those methods use
        /// their own literals, so a rename must update all three.
        /// </summary>
        public const string repositoryID = "WD_ProtocolTown.GSC_BUILDING_LIST_NAK";
        /// <summary>
        /// Reset to 0 by Init, and serialized as a two-byte Int16 by Write and Read.
        /// </summary>
        public Int16	m_wErrorCode;

        public GSC_BUILDING_LIST_NAK()
        {
        }

        /// <summary>
        /// Goes through the registered factory's getProtocol and downcasts. This throws if
        /// Factory.Init has not been called.
        /// </summary>
        public static GSC_BUILDING_LIST_NAK CreateInstance()
        {
            return (GSC_BUILDING_LIST_NAK)GSC_BUILDING_LIST_NAK.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Writes "ProtocolCreate" to the console before it constructs. The nested Factory's Create
        /// returns an instance without writing.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_BUILDING_LIST_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_BUILDING_LIST_NAK";
        }

        public override void Init()
        {
            GSC_BUILDING_LIST_NAK.Init(this);
        }

        public static void Init(GSC_BUILDING_LIST_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_BUILDING_LIST_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_BUILDING_LIST_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        /// <summary>
        /// True only when both error codes are equal. A null arg throws NullReferenceException.
        /// </summary>
        public Boolean Compare(GSC_BUILDING_LIST_NAK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        /// <summary>
        /// The base Protocol data is written before the error code, and the receiving side has to
        /// read them in that order.
        /// </summary>
        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_BUILDING_LIST_NAK.Write(packet, this);
        }

        /// <summary>
        /// The ref parameter of Read forces the detour through a local. Because Read only assigns a
        /// field, the value ends up on this instance.
        /// </summary>
        public override void ReadPacket(Packet packet)
        {
            GSC_BUILDING_LIST_NAK obj = this;
            GSC_BUILDING_LIST_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_BUILDING_LIST_NAK arg)
        {
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GSC_BUILDING_LIST_NAK arg)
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
            /// Creates the Factory and registers it. The object the broker returns is cast back to
            /// Factory and stored for Instance().
            /// </summary>
            public static void Init()
            {
                // Id 6 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)6, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_BUILDING_LIST_NAK";
            }

            public override Protocol Create()
            {
                return new GSC_BUILDING_LIST_NAK();
            }
        }
    }
}
