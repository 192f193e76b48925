/*
 * Groups an AckVerifyCashItemInfo, an Int32 cash point total, a GiftInfoList and an ItemInfoList
 * into message id 34 of the "ProtocolShop" group. Every method walks the four fields in the same
 * order: info, total, gifts, items. Each one delegates to the structures' own Init, CopyFrom,
 * Compare, Write and Read. The static Write and Read fix that order on the wire, after the base
 * Protocol part that WritePacket writes first. Factory.Init must run before CreateInstance or
 * factoryObject can reach the stored factory.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_VERIFY_CASHITEM_ACK : Protocol 
    {
        /// <summary>
        /// The three structure fields are created with the object, so the methods below can call
        /// into them without creating them first.
        /// </summary>
        public AckVerifyCashItemInfo	m_kInfo = new AckVerifyCashItemInfo();
        public Int32	m_nTotalCashPoint;
        public GiftInfoList	m_kGiftList = new GiftInfoList();
        public ItemInfoList	m_kItemList = new ItemInfoList();

        public GSC_VERIFY_CASHITEM_ACK()
        {
        }

        public static GSC_VERIFY_CASHITEM_ACK CreateInstance()
        {
            return (GSC_VERIFY_CASHITEM_ACK)GSC_VERIFY_CASHITEM_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_VERIFY_CASHITEM_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK";
        }

        public override void Init()
        {
            GSC_VERIFY_CASHITEM_ACK.Init(this);
        }

        public static void Init(GSC_VERIFY_CASHITEM_ACK self)
        {
            // The nested objects are reset in place instead of being replaced with new ones.
            self.m_kInfo.Init();
            self.m_nTotalCashPoint = 0;
            self.m_kGiftList.Init();
            self.m_kItemList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_VERIFY_CASHITEM_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_VERIFY_CASHITEM_ACK arg)
        {
            this.m_kInfo.CopyFrom((AckVerifyCashItemInfo)arg.m_kInfo);
            this.m_nTotalCashPoint = arg.m_nTotalCashPoint;
            this.m_kGiftList.CopyFrom((GiftInfoList)arg.m_kGiftList);
            this.m_kItemList.CopyFrom((ItemInfoList)arg.m_kItemList);
        }

        public Boolean Compare(GSC_VERIFY_CASHITEM_ACK arg)
        {
            Boolean bResult = true;
            // All four checks always run; any single mismatch, such as equal structures but totals
            // 100 and 90, makes the result false.
            bResult &= this.m_kInfo.Compare((AckVerifyCashItemInfo)arg.m_kInfo);
            bResult &= this.m_nTotalCashPoint == arg.m_nTotalCashPoint;
            bResult &= this.m_kGiftList.Compare((GiftInfoList)arg.m_kGiftList);
            bResult &= this.m_kItemList.Compare((ItemInfoList)arg.m_kItemList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_VERIFY_CASHITEM_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_VERIFY_CASHITEM_ACK obj = this;
            GSC_VERIFY_CASHITEM_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_VERIFY_CASHITEM_ACK arg)
        {
            // The info structure comes first on the wire, ahead of the total; Read below has to
            // follow exactly this order.
            AckVerifyCashItemInfo.Write(packet, (AckVerifyCashItemInfo)arg.m_kInfo);
            Protocol.Write(packet, arg.m_nTotalCashPoint);
            GiftInfoList.Write(packet, (GiftInfoList)arg.m_kGiftList);
            ItemInfoList.Write(packet, (ItemInfoList)arg.m_kItemList);
        }

        public static void Read(Packet packet, ref GSC_VERIFY_CASHITEM_ACK arg)
        {
            AckVerifyCashItemInfo.Read(packet, ref arg.m_kInfo);
            Protocol.Read(packet, ref arg.m_nTotalCashPoint);
            // The gift and item lists are passed by ref, so their Read methods may fill the
            // current objects or assign replacements into these fields.
            GiftInfoList.Read(packet, ref arg.m_kGiftList);
            ItemInfoList.Read(packet, ref arg.m_kItemList);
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
                // Id 34 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)34, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_VERIFY_CASHITEM_ACK();
            }
        }
    }
}
