/*
 * Represents a success reply with no payload. WritePacket sends only the base Protocol part,
 * because the static Write and Read handle no fields. Factory.Init must still run first, since
 * CreateInstance and factoryObject read selfInstance, which is null until registration. Init,
 * CopyFrom and Compare have no fields to touch, so any two instances compare equal.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_SEND_FRIENDSOUL_ACK : Protocol 
    {
        public GSC_SEND_FRIENDSOUL_ACK()
        {
        }

        public static GSC_SEND_FRIENDSOUL_ACK CreateInstance()
        {
            return (GSC_SEND_FRIENDSOUL_ACK)GSC_SEND_FRIENDSOUL_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SEND_FRIENDSOUL_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK";
        }

        public override void Init()
        {
            GSC_SEND_FRIENDSOUL_ACK.Init(this);
        }

        /// <summary>
        /// Nothing to reset. The instance Init override still routes here.
        /// </summary>
        public static void Init(GSC_SEND_FRIENDSOUL_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SEND_FRIENDSOUL_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_SEND_FRIENDSOUL_ACK arg)
        {
        }

        public Boolean Compare(GSC_SEND_FRIENDSOUL_ACK arg)
        {
            Boolean bResult = true;
            // Always true: with no fields, two instances cannot differ.
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Here the base part is the entire message, because the type-specific Write adds
            // nothing.
            Protocol.Write(packet, this);
            GSC_SEND_FRIENDSOUL_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_SEND_FRIENDSOUL_ACK obj = this;
            GSC_SEND_FRIENDSOUL_ACK.Read(packet, ref obj);
        }

        /// <summary>
        /// Writes nothing. A field added later must be added here and in Read at the same position.
        /// </summary>
        public static void Write(Packet packet, GSC_SEND_FRIENDSOUL_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_SEND_FRIENDSOUL_ACK arg)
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
            /// Until this registration runs, CreateInstance throws a NullReferenceException.
            /// </summary>
            public static void Init()
            {
                // Id 31 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)31, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_SEND_FRIENDSOUL_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_SEND_FRIENDSOUL_ACK();
            }
        }
    }
}
