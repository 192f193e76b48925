/*
 * Represents a request with an empty body: serialization adds nothing beyond the common Protocol
 * part, copying does nothing, and comparing reports equality. The nested Factory registers it as
 * id 105 of "ProtocolTown", and every path to an instance through the factory needs Factory.Init
 * to have run first.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CSR_USER_FIELD_VIEW_REQ : Protocol 
    {
        public CSR_USER_FIELD_VIEW_REQ()
        {
        }

        public static CSR_USER_FIELD_VIEW_REQ CreateInstance()
        {
            // Relies on Factory.Init having set selfInstance; otherwise this call throws
            // NullReferenceException.
            return (CSR_USER_FIELD_VIEW_REQ)CSR_USER_FIELD_VIEW_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints "ProtocolCreate" before each new instance; Factory.Create skips the print.
            Console.Write("ProtocolCreate");
            return new CSR_USER_FIELD_VIEW_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CSR_USER_FIELD_VIEW_REQ";
        }

        public override void Init()
        {
            CSR_USER_FIELD_VIEW_REQ.Init(this);
        }

        public static void Init(CSR_USER_FIELD_VIEW_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CSR_USER_FIELD_VIEW_REQ.Factory.Instance();
        }

        public void CopyFrom(CSR_USER_FIELD_VIEW_REQ arg)
        {
        }

        public Boolean Compare(CSR_USER_FIELD_VIEW_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Common part first; the static Write that follows adds nothing.
            Protocol.Write(packet, this);
            CSR_USER_FIELD_VIEW_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CSR_USER_FIELD_VIEW_REQ obj = this;
            // ReadPacket reads only through the static Read, which is empty, so nothing is taken
            // from the packet here.
            CSR_USER_FIELD_VIEW_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CSR_USER_FIELD_VIEW_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CSR_USER_FIELD_VIEW_REQ arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            /// <summary>
            /// Null until Factory.Init; factoryObject returns this value as is.
            /// </summary>
            public static Factory selfInstance = null;

            /// <summary>
            /// Casts the broker's return value to Factory, so a non-null result of another type
            /// throws InvalidCastException.
            /// </summary>
            public static void Init()
            {
                // Id 105 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)105, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CSR_USER_FIELD_VIEW_REQ";
            }

            public override Protocol Create()
            {
                return new CSR_USER_FIELD_VIEW_REQ();
            }
        }
    }
}
