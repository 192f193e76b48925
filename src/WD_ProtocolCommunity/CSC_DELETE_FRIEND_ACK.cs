/*
 * Represents a message with no payload, registered in ProtocolCommunity under id 17. The static
 * Write and Read are empty, so WritePacket emits only the base Protocol part and ReadPacket
 * consumes nothing. As a result, CopyFrom does nothing and Compare is always true. CreateInstance
 * and factoryObject depend on Factory.Init having stored the factory in selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CSC_DELETE_FRIEND_ACK : Protocol 
    {
        public CSC_DELETE_FRIEND_ACK()
        {
        }

        public static CSC_DELETE_FRIEND_ACK CreateInstance()
        {
            // Throws NullReferenceException if called before Factory.Init has set selfInstance.
            return (CSC_DELETE_FRIEND_ACK)CSC_DELETE_FRIEND_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes console text on every call, unlike the nested Factory.Create.
            Console.Write("ProtocolCreate");
            return new CSC_DELETE_FRIEND_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK";
        }

        public override void Init()
        {
            CSC_DELETE_FRIEND_ACK.Init(this);
        }

        public static void Init(CSC_DELETE_FRIEND_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CSC_DELETE_FRIEND_ACK.Factory.Instance();
        }

        public void CopyFrom(CSC_DELETE_FRIEND_ACK arg)
        {
        }

        public Boolean Compare(CSC_DELETE_FRIEND_ACK arg)
        {
            // There are no fields to compare, so any two instances are reported as equal.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Only the base Protocol part carries data, because the static Write below adds
            // nothing.
            Protocol.Write(packet, this);
            CSC_DELETE_FRIEND_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CSC_DELETE_FRIEND_ACK obj = this;
            // ref needs a variable, and this cannot be passed as one in a class, so a local is
            // used.
            CSC_DELETE_FRIEND_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CSC_DELETE_FRIEND_ACK arg)
        {
        }

        public static void Read(Packet packet, ref CSC_DELETE_FRIEND_ACK arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 17 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)17, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CSC_DELETE_FRIEND_ACK";
            }

            public override Protocol Create()
            {
                return new CSC_DELETE_FRIEND_ACK();
            }
        }
    }
}
