/*
 * Defines a request with no fields of its own, registered in "ProtocolShop" through the nested
 * Factory. Its wire content is only what Protocol.Write(packet, this) adds in WritePacket. The
 * static Write and Read are empty, so Init, CopyFrom and Compare have nothing to act on. Instances
 * are obtained through the Factory after Factory.Init.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class CGS_SELL_ITEM_REQ : Protocol 
    {
        public CGS_SELL_ITEM_REQ()
        {
        }

        public static CGS_SELL_ITEM_REQ CreateInstance()
        {
            return (CGS_SELL_ITEM_REQ)CGS_SELL_ITEM_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_SELL_ITEM_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.CGS_SELL_ITEM_REQ";
        }

        public override void Init()
        {
            CGS_SELL_ITEM_REQ.Init(this);
        }

        public static void Init(CGS_SELL_ITEM_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_SELL_ITEM_REQ.Factory.Instance();
        }

        /// <summary>
        /// Does nothing and never touches arg, so null is accepted.
        /// </summary>
        public void CopyFrom(CGS_SELL_ITEM_REQ arg)
        {
        }

        public Boolean Compare(CGS_SELL_ITEM_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_SELL_ITEM_REQ.Write(packet, this);
        }

        /// <summary>
        /// The static Read is empty, so this method makes no calls on packet.
        /// </summary>
        public override void ReadPacket(Packet packet)
        {
            CGS_SELL_ITEM_REQ obj = this;
            CGS_SELL_ITEM_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_SELL_ITEM_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_SELL_ITEM_REQ arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            /// <summary>
            /// Null until Init runs; Instance and factoryObject both return this field.
            /// </summary>
            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 3 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)3, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.CGS_SELL_ITEM_REQ";
            }

            /// <summary>
            /// Returns a fresh instance without the console write done by the message's own Create.
            /// </summary>
            public override Protocol Create()
            {
                return new CGS_SELL_ITEM_REQ();
            }
        }
    }
}
