/*
 * Defines an empty "ProtocolAuth" message. It declares no fields, so its packet content is only
 * the base Protocol part, and Init, CopyFrom, Write and Read do nothing. Instances come from the
 * nested Factory, which is registered with ProtocolBroker. CreateInstance depends on Factory.Init
 * having stored that registration.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class LSC_CURRENT_VERSION_ACK : Protocol 
    {
        public LSC_CURRENT_VERSION_ACK()
        {
        }

        /// <summary>
        /// Casts whatever getProtocol returns; while selfInstance is still null, before
        /// Factory.Init, this throws a NullReferenceException.
        /// </summary>
        public static LSC_CURRENT_VERSION_ACK CreateInstance()
        {
            return (LSC_CURRENT_VERSION_ACK)LSC_CURRENT_VERSION_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new LSC_CURRENT_VERSION_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.LSC_CURRENT_VERSION_ACK";
        }

        public override void Init()
        {
            LSC_CURRENT_VERSION_ACK.Init(this);
        }

        public static void Init(LSC_CURRENT_VERSION_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return LSC_CURRENT_VERSION_ACK.Factory.Instance();
        }

        public void CopyFrom(LSC_CURRENT_VERSION_ACK arg)
        {
        }

        /// <summary>
        /// Returns true for any argument, including null, because no field of arg is read.
        /// </summary>
        public Boolean Compare(LSC_CURRENT_VERSION_ACK arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            LSC_CURRENT_VERSION_ACK.Write(packet, this);
        }

        /// <summary>
        /// Read reads nothing, so this consumes no bytes from the packet. The local exists because
        /// this cannot be passed by ref.
        /// </summary>
        public override void ReadPacket(Packet packet)
        {
            LSC_CURRENT_VERSION_ACK obj = this;
            LSC_CURRENT_VERSION_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, LSC_CURRENT_VERSION_ACK arg)
        {
        }

        public static void Read(Packet packet, ref LSC_CURRENT_VERSION_ACK arg)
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
            /// The return value of registProtocolFactory, not the new Factory argument, becomes
            /// selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 1 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)1, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.LSC_CURRENT_VERSION_ACK";
            }

            /// <summary>
            /// Builds the instance without the console write that the outer Create adds.
            /// </summary>
            public override Protocol Create()
            {
                return new LSC_CURRENT_VERSION_ACK();
            }
        }
    }
}
