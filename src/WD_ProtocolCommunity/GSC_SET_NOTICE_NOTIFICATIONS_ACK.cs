/*
 * Represents a success reply with no payload for setting notice notifications. WritePacket sends
 * only the base Protocol part, because the static Write and Read leave the packet untouched.
 * CreateInstance and factoryObject depend on selfInstance, which Factory.Init sets through
 * ProtocolBroker, so Init must run first. Init and CopyFrom do nothing, and Compare always returns
 * true.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_SET_NOTICE_NOTIFICATIONS_ACK : Protocol 
    {
        public GSC_SET_NOTICE_NOTIFICATIONS_ACK()
        {
        }

        public static GSC_SET_NOTICE_NOTIFICATIONS_ACK CreateInstance()
        {
            return (GSC_SET_NOTICE_NOTIFICATIONS_ACK)GSC_SET_NOTICE_NOTIFICATIONS_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SET_NOTICE_NOTIFICATIONS_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK";
        }

        public override void Init()
        {
            GSC_SET_NOTICE_NOTIFICATIONS_ACK.Init(this);
        }

        /// <summary>
        /// No fields exist to reset. The instance Init override still calls this.
        /// </summary>
        public static void Init(GSC_SET_NOTICE_NOTIFICATIONS_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SET_NOTICE_NOTIFICATIONS_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_SET_NOTICE_NOTIFICATIONS_ACK arg)
        {
        }

        public Boolean Compare(GSC_SET_NOTICE_NOTIFICATIONS_ACK arg)
        {
            Boolean bResult = true;
            // Always true, because two field-less instances cannot differ.
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // Nothing follows the base part. The static Write below is empty.
            GSC_SET_NOTICE_NOTIFICATIONS_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_SET_NOTICE_NOTIFICATIONS_ACK obj = this;
            // The local only satisfies the ref parameter, because this cannot be passed by ref.
            GSC_SET_NOTICE_NOTIFICATIONS_ACK.Read(packet, ref obj);
        }

        /// <summary>
        /// Writes nothing. Adding a field means adding it here and in Read at the same position.
        /// </summary>
        public static void Write(Packet packet, GSC_SET_NOTICE_NOTIFICATIONS_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_SET_NOTICE_NOTIFICATIONS_ACK arg)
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
            /// Stores the broker's returned Factory in selfInstance. Before this, factoryObject
            /// returns null.
            /// </summary>
            public static void Init()
            {
                // Id 34 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)34, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_SET_NOTICE_NOTIFICATIONS_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_SET_NOTICE_NOTIFICATIONS_ACK();
            }
        }
    }
}
