using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CGS_RECV_GIFT_REQ : Protocol 
    {
        public CGS_RECV_GIFT_REQ()
        {
        }

        public static CGS_RECV_GIFT_REQ CreateInstance()
        {
            return (CGS_RECV_GIFT_REQ)CGS_RECV_GIFT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_RECV_GIFT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CGS_RECV_GIFT_REQ";
        }

        public override void Init()
        {
            CGS_RECV_GIFT_REQ.Init(this);
        }

        public static void Init(CGS_RECV_GIFT_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_RECV_GIFT_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_RECV_GIFT_REQ arg)
        {
        }

        public Boolean Compare(CGS_RECV_GIFT_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_RECV_GIFT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_RECV_GIFT_REQ obj = this;
            CGS_RECV_GIFT_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_RECV_GIFT_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_RECV_GIFT_REQ arg)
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
                // Id 26 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)26, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CGS_RECV_GIFT_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_RECV_GIFT_REQ();
            }
        }
    }
}
