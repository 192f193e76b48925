/*
 * Carries a single GiftInfoList as message id 55 of the "ProtocolShop" group. All per-field work
 * (resetting, copying, comparing, writing and reading) is handed to the GiftInfoList methods.
 * WritePacket places the list after the base Protocol part. The list field is created with the
 * object, so it is present for every one of those calls. Factory.Init has to run before
 * CreateInstance or factoryObject, since both use the factory it stores.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_VERIFY_COUPON_ACK : Protocol 
    {
        public GiftInfoList	m_GiftList = new GiftInfoList();

        public GSC_VERIFY_COUPON_ACK()
        {
        }

        public static GSC_VERIFY_COUPON_ACK CreateInstance()
        {
            return (GSC_VERIFY_COUPON_ACK)GSC_VERIFY_COUPON_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_VERIFY_COUPON_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_VERIFY_COUPON_ACK";
        }

        public override void Init()
        {
            GSC_VERIFY_COUPON_ACK.Init(this);
        }

        public static void Init(GSC_VERIFY_COUPON_ACK self)
        {
            self.m_GiftList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_VERIFY_COUPON_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_VERIFY_COUPON_ACK arg)
        {
            // The list is copied into through its own CopyFrom, so this field keeps referring to
            // the same list object.
            this.m_GiftList.CopyFrom((GiftInfoList)arg.m_GiftList);
        }

        public Boolean Compare(GSC_VERIFY_COUPON_ACK arg)
        {
            Boolean bResult = true;
            // The result equals the list comparison alone, since the result starts as true and is
            // combined with only this one check.
            bResult &= this.m_GiftList.Compare((GiftInfoList)arg.m_GiftList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_VERIFY_COUPON_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_VERIFY_COUPON_ACK obj = this;
            GSC_VERIFY_COUPON_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_VERIFY_COUPON_ACK arg)
        {
            GiftInfoList.Write(packet, (GiftInfoList)arg.m_GiftList);
        }

        public static void Read(Packet packet, ref GSC_VERIFY_COUPON_ACK arg)
        {
            // Passed by ref, so GiftInfoList.Read may fill the existing list or put a new one in
            // the field.
            GiftInfoList.Read(packet, ref arg.m_GiftList);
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
                // Id 55 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)55, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_VERIFY_COUPON_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_VERIFY_COUPON_ACK();
            }
        }
    }
}
