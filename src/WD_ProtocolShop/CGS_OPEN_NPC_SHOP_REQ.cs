/*
 * Defines a message with no fields of its own, registered in "ProtocolShop" through the nested
 * Factory. Everything it puts on the wire comes from the Protocol.Write(packet, this) call in
 * WritePacket. Its static Write and Read are empty, so ReadPacket consumes nothing. Factory.Init
 * must run before CreateInstance or factoryObject can return a usable object.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class CGS_OPEN_NPC_SHOP_REQ : Protocol 
    {
        public CGS_OPEN_NPC_SHOP_REQ()
        {
        }

        public static CGS_OPEN_NPC_SHOP_REQ CreateInstance()
        {
            return (CGS_OPEN_NPC_SHOP_REQ)CGS_OPEN_NPC_SHOP_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_OPEN_NPC_SHOP_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ";
        }

        public override void Init()
        {
            CGS_OPEN_NPC_SHOP_REQ.Init(this);
        }

        /// <summary>
        /// No fields, so resetting an instance does nothing.
        /// </summary>
        public static void Init(CGS_OPEN_NPC_SHOP_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_OPEN_NPC_SHOP_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_OPEN_NPC_SHOP_REQ arg)
        {
        }

        /// <summary>
        /// Returns true for every argument, null included, since arg is never dereferenced.
        /// </summary>
        public Boolean Compare(CGS_OPEN_NPC_SHOP_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_OPEN_NPC_SHOP_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_OPEN_NPC_SHOP_REQ obj = this;
            CGS_OPEN_NPC_SHOP_REQ.Read(packet, ref obj);
        }

        /// <summary>
        /// Empty; a field added to the class has to be written here and read in Read in the same
        /// order.
        /// </summary>
        public static void Write(Packet packet, CGS_OPEN_NPC_SHOP_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_OPEN_NPC_SHOP_REQ arg)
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
            /// Stores the registered factory; before this call Instance returns null, and
            /// CreateInstance throws NullReferenceException.
            /// </summary>
            public static void Init()
            {
                // Id 42 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)42, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.CGS_OPEN_NPC_SHOP_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_OPEN_NPC_SHOP_REQ();
            }
        }
    }
}
