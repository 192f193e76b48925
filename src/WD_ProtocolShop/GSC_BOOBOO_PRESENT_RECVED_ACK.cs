/*
 * Defines a wire message type with no payload of its own, plus a nested factory that registers the
 * type with ProtocolBroker. Factory.Init must run before CreateInstance or factoryObject, because
 * both read the static selfInstance, which only Init sets. WritePacket emits the base Protocol
 * data and then this type's Write, which adds nothing. ReadPacket runs only the empty Read, so it
 * takes nothing from the packet.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_BOOBOO_PRESENT_RECVED_ACK : Protocol 
    {
        public GSC_BOOBOO_PRESENT_RECVED_ACK()
        {
        }

        public static GSC_BOOBOO_PRESENT_RECVED_ACK CreateInstance()
        {
            // Throws NullReferenceException when Factory.Init has not run yet, because Instance
            // then returns null.
            return (GSC_BOOBOO_PRESENT_RECVED_ACK)GSC_BOOBOO_PRESENT_RECVED_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Unlike Factory.Create, this path prints "ProtocolCreate" to the console every time
            // it builds an instance.
            Console.Write("ProtocolCreate");
            return new GSC_BOOBOO_PRESENT_RECVED_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_ACK";
        }

        public override void Init()
        {
            GSC_BOOBOO_PRESENT_RECVED_ACK.Init(this);
        }

        public static void Init(GSC_BOOBOO_PRESENT_RECVED_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_BOOBOO_PRESENT_RECVED_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_BOOBOO_PRESENT_RECVED_ACK arg)
        {
        }

        public Boolean Compare(GSC_BOOBOO_PRESENT_RECVED_ACK arg)
        {
            // There are no fields to check, so this always returns true. That holds even for a
            // null arg, because arg is never dereferenced.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol data is written first, ahead of anything this type adds.
            Protocol.Write(packet, this);
            GSC_BOOBOO_PRESENT_RECVED_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_BOOBOO_PRESENT_RECVED_ACK obj = this;
            GSC_BOOBOO_PRESENT_RECVED_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_BOOBOO_PRESENT_RECVED_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_BOOBOO_PRESENT_RECVED_ACK arg)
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
            /// Registers a new Factory under the id above and keeps whatever the broker returns.
            /// The cast throws InvalidCastException if that object is not a Factory, and a second
            /// call overwrites selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 49 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)49, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_ACK";
            }

            public override Protocol Create()
            {
                // Builds a fresh instance without the console output of the message's own Create.
                return new GSC_BOOBOO_PRESENT_RECVED_ACK();
            }
        }
    }
}
