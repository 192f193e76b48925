/*
 * Defines a "ProtocolTown" message with no fields of its own, so its packet holds only what
 * Protocol.Write puts there for the base class. Init, CopyFrom, Write and Read are empty, and
 * Compare always returns true, so the message's type is its only content. Instances come from
 * Factory, which has to be registered through Factory.Init before CreateInstance is used.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_TRADE_RESOURCE_ACK : Protocol 
    {
        public GSC_TRADE_RESOURCE_ACK()
        {
        }

        public static GSC_TRADE_RESOURCE_ACK CreateInstance()
        {
            // Throws NullReferenceException while Factory.selfInstance is still null, that is,
            // before Factory.Init has run.
            return (GSC_TRADE_RESOURCE_ACK)GSC_TRADE_RESOURCE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes "ProtocolCreate" to the console on each call, which Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new GSC_TRADE_RESOURCE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_TRADE_RESOURCE_ACK";
        }

        public override void Init()
        {
            GSC_TRADE_RESOURCE_ACK.Init(this);
        }

        public static void Init(GSC_TRADE_RESOURCE_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_TRADE_RESOURCE_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_TRADE_RESOURCE_ACK arg)
        {
        }

        public Boolean Compare(GSC_TRADE_RESOURCE_ACK arg)
        {
            Boolean bResult = true;
            // With no fields to check, any two instances compare equal.
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Only the base Protocol part reaches the packet, because the static Write below adds
            // nothing.
            Protocol.Write(packet, this);
            GSC_TRADE_RESOURCE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // this cannot be passed by ref in a class, hence the local. Read consumes nothing, so
            // the packet's position is left where it was.
            GSC_TRADE_RESOURCE_ACK obj = this;
            GSC_TRADE_RESOURCE_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_TRADE_RESOURCE_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_TRADE_RESOURCE_ACK arg)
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
            /// Stores the object returned by the broker registration, which Instance and
            /// CreateInstance depend on.
            /// </summary>
            public static void Init()
            {
                // Id 68 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)68, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_TRADE_RESOURCE_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_TRADE_RESOURCE_ACK();
            }
        }
    }
}
