/*
 * Wraps one ReqVerifyCashItemInfo structure from WD_Struct as a message registered in
 * "ProtocolShop" by the nested Factory. Every operation hands off to that structure. Init,
 * CopyFrom and Compare call its own members. Write and Read call its static Write and Read, after
 * WritePacket has written the base Protocol data. The field is created with the object, so those
 * calls have an instance to work on unless null is assigned to it.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class CGS_VERIFY_CASHITEM_REQ : Protocol 
    {
        /// <summary>
        /// Created at construction; Init and CopyFrom act on it in place rather than replacing the
        /// reference.
        /// </summary>
        public ReqVerifyCashItemInfo	m_kInfo = new ReqVerifyCashItemInfo();

        public CGS_VERIFY_CASHITEM_REQ()
        {
        }

        public static CGS_VERIFY_CASHITEM_REQ CreateInstance()
        {
            return (CGS_VERIFY_CASHITEM_REQ)CGS_VERIFY_CASHITEM_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_VERIFY_CASHITEM_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.CGS_VERIFY_CASHITEM_REQ";
        }

        public override void Init()
        {
            CGS_VERIFY_CASHITEM_REQ.Init(this);
        }

        public static void Init(CGS_VERIFY_CASHITEM_REQ self)
        {
            self.m_kInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_VERIFY_CASHITEM_REQ.Factory.Instance();
        }

        /// <summary>
        /// The reference in this.m_kInfo stays the same object; only ReqVerifyCashItemInfo.CopyFrom
        /// changes its contents from arg's structure.
        /// </summary>
        public void CopyFrom(CGS_VERIFY_CASHITEM_REQ arg)
        {
            this.m_kInfo.CopyFrom((ReqVerifyCashItemInfo)arg.m_kInfo);
        }

        /// <summary>
        /// The result is whatever m_kInfo.Compare reports, since true &amp;= x leaves x.
        /// </summary>
        public Boolean Compare(CGS_VERIFY_CASHITEM_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kInfo.Compare((ReqVerifyCashItemInfo)arg.m_kInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_VERIFY_CASHITEM_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_VERIFY_CASHITEM_REQ obj = this;
            CGS_VERIFY_CASHITEM_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_VERIFY_CASHITEM_REQ arg)
        {
            ReqVerifyCashItemInfo.Write(packet, (ReqVerifyCashItemInfo)arg.m_kInfo);
        }

        /// <summary>
        /// The field is passed by ref, so ReqVerifyCashItemInfo.Read may fill the existing object
        /// or put a different one in its place.
        /// </summary>
        public static void Read(Packet packet, ref CGS_VERIFY_CASHITEM_REQ arg)
        {
            ReqVerifyCashItemInfo.Read(packet, ref arg.m_kInfo);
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
                // Id 33 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)33, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.CGS_VERIFY_CASHITEM_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_VERIFY_CASHITEM_REQ();
            }
        }
    }
}
