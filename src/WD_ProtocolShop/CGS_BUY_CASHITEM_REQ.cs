/*
 * Defines the ProtocolShop request whose whole payload is one ReqInitCashItemInfo, kInfo. Init,
 * CopyFrom, Compare, Write and Read each forward to the matching ReqInitCashItemInfo member. The
 * wire layout is therefore the base Protocol part followed by kInfo's own encoding. The nested
 * Factory registers under id 30, and it must be initialised before CreateInstance or factoryObject
 * return anything but null.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class CGS_BUY_CASHITEM_REQ : Protocol 
    {
        /// <summary>
        /// Allocated at construction, so kInfo is non-null on a fresh instance and Init can reset
        /// it in place rather than replacing it.
        /// </summary>
        public ReqInitCashItemInfo	kInfo = new ReqInitCashItemInfo();

        public CGS_BUY_CASHITEM_REQ()
        {
        }

        public static CGS_BUY_CASHITEM_REQ CreateInstance()
        {
            return (CGS_BUY_CASHITEM_REQ)CGS_BUY_CASHITEM_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_BUY_CASHITEM_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.CGS_BUY_CASHITEM_REQ";
        }

        public override void Init()
        {
            CGS_BUY_CASHITEM_REQ.Init(this);
        }

        public static void Init(CGS_BUY_CASHITEM_REQ self)
        {
            self.kInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_BUY_CASHITEM_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_BUY_CASHITEM_REQ arg)
        {
            // this keeps its own kInfo reference; the copying itself is done by
            // ReqInitCashItemInfo.CopyFrom.
            this.kInfo.CopyFrom((ReqInitCashItemInfo)arg.kInfo);
        }

        public Boolean Compare(CGS_BUY_CASHITEM_REQ arg)
        {
            Boolean bResult = true;
            // The result is exactly kInfo's comparison, since bResult starts true.
            bResult &= this.kInfo.Compare((ReqInitCashItemInfo)arg.kInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_BUY_CASHITEM_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_BUY_CASHITEM_REQ obj = this;
            CGS_BUY_CASHITEM_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_BUY_CASHITEM_REQ arg)
        {
            ReqInitCashItemInfo.Write(packet, (ReqInitCashItemInfo)arg.kInfo);
        }

        public static void Read(Packet packet, ref CGS_BUY_CASHITEM_REQ arg)
        {
            // kInfo is passed by ref, so ReqInitCashItemInfo.Read may fill the existing object or
            // assign a new one to the field.
            ReqInitCashItemInfo.Read(packet, ref arg.kInfo);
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
                // Id 30 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)30, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.CGS_BUY_CASHITEM_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_BUY_CASHITEM_REQ();
            }
        }
    }
}
