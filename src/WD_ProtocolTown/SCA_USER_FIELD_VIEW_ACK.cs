/*
 * An empty server-to-client message of the "ProtocolTown" group: it has no fields of its own, so
 * writing it puts only the base Protocol part on the packet, and reading it takes nothing. Its
 * nested Factory registers with ProtocolBroker under id 106 and then hands out instances.
 * Factory.Init must run before CreateInstance or factoryObject, because Instance returns the
 * stored selfInstance, which is null until Init sets it.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class SCA_USER_FIELD_VIEW_ACK : Protocol 
    {
        public SCA_USER_FIELD_VIEW_ACK()
        {
        }

        public static SCA_USER_FIELD_VIEW_ACK CreateInstance()
        {
            // Goes through the registered factory, so before Factory.Init this dereferences null
            // and throws.
            return (SCA_USER_FIELD_VIEW_ACK)SCA_USER_FIELD_VIEW_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Unlike Factory.Create, this path writes a marker to the console before it builds the
            // instance.
            Console.Write("ProtocolCreate");
            return new SCA_USER_FIELD_VIEW_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.SCA_USER_FIELD_VIEW_ACK";
        }

        public override void Init()
        {
            SCA_USER_FIELD_VIEW_ACK.Init(this);
        }

        public static void Init(SCA_USER_FIELD_VIEW_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return SCA_USER_FIELD_VIEW_ACK.Factory.Instance();
        }

        public void CopyFrom(SCA_USER_FIELD_VIEW_ACK arg)
        {
        }

        public Boolean Compare(SCA_USER_FIELD_VIEW_ACK arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part is written first, and this type adds nothing after it.
            Protocol.Write(packet, this);
            SCA_USER_FIELD_VIEW_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SCA_USER_FIELD_VIEW_ACK obj = this;
            SCA_USER_FIELD_VIEW_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SCA_USER_FIELD_VIEW_ACK arg)
        {
        }

        public static void Read(Packet packet, ref SCA_USER_FIELD_VIEW_ACK arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// The cast keeps what registProtocolFactory returns as this type's single shared
            /// factory, which Instance then gives out.
            /// </summary>
            public static void Init()
            {
                // Id 106 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)106, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.SCA_USER_FIELD_VIEW_ACK";
            }

            public override Protocol Create()
            {
                return new SCA_USER_FIELD_VIEW_ACK();
            }
        }
    }
}
