/*
 * Carries a single UserPointInfo total as a reply and moves it to and from a Packet. The whole
 * body is delegated to UserPointInfo's own Write, Read, Init, CopyFrom and Compare, so this
 * message's layout is whatever that structure defines. Factory.Init must store selfInstance before
 * CreateInstance or factoryObject is used. WritePacket adds the base Protocol part ahead of the
 * point data, and ReadPacket reads only the point data.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_RECV_GIFT_ACK : Protocol 
    {
        /// <summary>
        /// The full namespace is written out because this file has no using for WD_Struct. The
        /// object is built up front so Init, CopyFrom and Compare can call it directly.
        /// </summary>
        public WD_Struct.UserPointInfo m_kTotalPoint = new WD_Struct.UserPointInfo();

        public GSC_RECV_GIFT_ACK()
        {
        }

        public static GSC_RECV_GIFT_ACK CreateInstance()
        {
            return (GSC_RECV_GIFT_ACK)GSC_RECV_GIFT_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_RECV_GIFT_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_RECV_GIFT_ACK";
        }

        public override void Init()
        {
            GSC_RECV_GIFT_ACK.Init(this);
        }

        public static void Init(GSC_RECV_GIFT_ACK self)
        {
            // Resets the existing point object in place instead of creating a new one.
            self.m_kTotalPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_RECV_GIFT_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_RECV_GIFT_ACK arg)
        {
            // Copies into this instance's point object rather than taking arg's reference.
            this.m_kTotalPoint.CopyFrom(arg.m_kTotalPoint);
        }

        public Boolean Compare(GSC_RECV_GIFT_ACK arg)
        {
            Boolean bResult = true;
            // With one field, the result is just UserPointInfo.Compare's answer.
            bResult &= this.m_kTotalPoint.Compare(arg.m_kTotalPoint);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_RECV_GIFT_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_RECV_GIFT_ACK obj = this;
            // A ref to this is not allowed in a class, so a local is passed. Read can replace
            // m_kTotalPoint through it.
            GSC_RECV_GIFT_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_RECV_GIFT_ACK arg)
        {
            // The body is only the point structure. Any field added to this message must be
            // written and read at the same position on both sides.
            WD_Struct.UserPointInfo.Write(packet, arg.m_kTotalPoint);
        }

        public static void Read(Packet packet, ref GSC_RECV_GIFT_ACK arg)
        {
            WD_Struct.UserPointInfo.Read(packet, ref arg.m_kTotalPoint);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory and keeps the returned object as the shared instance.
            /// </summary>
            public static void Init()
            {
                // Id 27 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)27, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_RECV_GIFT_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_RECV_GIFT_ACK();
            }
        }
    }
}
