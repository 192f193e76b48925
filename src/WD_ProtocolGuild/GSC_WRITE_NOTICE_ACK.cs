/*
 * Declares an empty-bodied message registered with ProtocolBroker as id 47 of group
 * "ProtocolGuild" via the nested Factory. Serialising it writes only the base Protocol part, and
 * deserialising reads nothing. Factory.Init must store selfInstance before CreateInstance or
 * factoryObject is called, or they meet a null factory.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_WRITE_NOTICE_ACK : Protocol 
    {
        public GSC_WRITE_NOTICE_ACK()
        {
        }

        public static GSC_WRITE_NOTICE_ACK CreateInstance()
        {
            // Before Factory.Init runs, Instance() is null and calling getProtocol on it throws
            // NullReferenceException.
            return (GSC_WRITE_NOTICE_ACK)GSC_WRITE_NOTICE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Logs on each call. Factory.Create returns the same kind of object without logging.
            Console.Write("ProtocolCreate");
            return new GSC_WRITE_NOTICE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_WRITE_NOTICE_ACK";
        }

        public override void Init()
        {
            GSC_WRITE_NOTICE_ACK.Init(this);
        }

        public static void Init(GSC_WRITE_NOTICE_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_WRITE_NOTICE_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_WRITE_NOTICE_ACK arg)
        {
        }

        public Boolean Compare(GSC_WRITE_NOTICE_ACK arg)
        {
            Boolean bResult = true;
            // Always true, since the class has no fields.
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The type-specific Write after this is empty, so this base call produces the whole
            // payload.
            Protocol.Write(packet, this);
            GSC_WRITE_NOTICE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_WRITE_NOTICE_ACK obj = this;
            // Read is empty, so nothing is consumed from the packet.
            GSC_WRITE_NOTICE_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_WRITE_NOTICE_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_WRITE_NOTICE_ACK arg)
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
            /// Stores the object the broker returns for id 47. Until then Instance() returns null.
            /// </summary>
            public static void Init()
            {
                // Id 47 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)47, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_WRITE_NOTICE_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_WRITE_NOTICE_ACK();
            }
        }
    }
}
