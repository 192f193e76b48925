/*
 * Defines a field-less request whose payload is only what Protocol.Write(packet, this) writes from
 * WritePacket. ReadPacket reads nothing further. Creation goes through the nested Factory, whose
 * selfInstance is set only by Factory.Init, and the class and Factory report the same
 * repository_id.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class CGS_PRODUCT_USE_ZEN_REQ : Protocol 
    {
        public CGS_PRODUCT_USE_ZEN_REQ()
        {
        }

        public static CGS_PRODUCT_USE_ZEN_REQ CreateInstance()
        {
            return (CGS_PRODUCT_USE_ZEN_REQ)CGS_PRODUCT_USE_ZEN_REQ.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Writes "ProtocolCreate" to standard output on each call; the Factory's Create returns
        /// the same type without writing anything.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_PRODUCT_USE_ZEN_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.CGS_PRODUCT_USE_ZEN_REQ";
        }

        public override void Init()
        {
            CGS_PRODUCT_USE_ZEN_REQ.Init(this);
        }

        public static void Init(CGS_PRODUCT_USE_ZEN_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_PRODUCT_USE_ZEN_REQ.Factory.Instance();
        }

        /// <summary>
        /// Nothing to copy; arg is never used, so a null argument is accepted.
        /// </summary>
        public void CopyFrom(CGS_PRODUCT_USE_ZEN_REQ arg)
        {
        }

        public Boolean Compare(CGS_PRODUCT_USE_ZEN_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        /// <summary>
        /// The base Protocol data is the only content written, since the static Write below adds
        /// nothing.
        /// </summary>
        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_PRODUCT_USE_ZEN_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_PRODUCT_USE_ZEN_REQ obj = this;
            CGS_PRODUCT_USE_ZEN_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_PRODUCT_USE_ZEN_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_PRODUCT_USE_ZEN_REQ arg)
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
            /// Registers a new Factory under the "ProtocolShop" group and keeps the returned
            /// object, cast to Factory, as the shared instance.
            /// </summary>
            public static void Init()
            {
                // Id 24 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)24, new Factory());
            }

            /// <summary>
            /// Returns the cached registration, or null if Init has not run.
            /// </summary>
            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.CGS_PRODUCT_USE_ZEN_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_PRODUCT_USE_ZEN_REQ();
            }
        }
    }
}
