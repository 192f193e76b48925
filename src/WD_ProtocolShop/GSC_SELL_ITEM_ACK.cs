/*
 * Defines a reply with no payload fields of its own, registered as id 4 of the "ProtocolShop"
 * group. Its Init, CopyFrom, static Write and static Read have empty bodies. As a result,
 * WritePacket writes only the base Protocol part and ReadPacket takes nothing from the packet.
 * Factory.Init must run before CreateInstance, because Instance returns null until then.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_SELL_ITEM_ACK : Protocol 
    {
        public GSC_SELL_ITEM_ACK()
        {
        }

        public static GSC_SELL_ITEM_ACK CreateInstance()
        {
            return (GSC_SELL_ITEM_ACK)GSC_SELL_ITEM_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SELL_ITEM_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_SELL_ITEM_ACK";
        }

        public override void Init()
        {
            GSC_SELL_ITEM_ACK.Init(this);
        }

        public static void Init(GSC_SELL_ITEM_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SELL_ITEM_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_SELL_ITEM_ACK arg)
        {
        }

        public Boolean Compare(GSC_SELL_ITEM_ACK arg)
        {
            // With nothing to compare, any two instances are equal and this always returns true.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_SELL_ITEM_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Read is empty, so this leaves the instance as it was and does not touch the packet.
            GSC_SELL_ITEM_ACK obj = this;
            GSC_SELL_ITEM_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_SELL_ITEM_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_SELL_ITEM_ACK arg)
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
            /// Casting the broker's return value to Factory throws InvalidCastException if it hands
            /// back a factory of another type; the stored value is what Instance returns from then
            /// on.
            /// </summary>
            public static void Init()
            {
                // Id 4 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)4, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_SELL_ITEM_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_SELL_ITEM_ACK();
            }
        }
    }
}
