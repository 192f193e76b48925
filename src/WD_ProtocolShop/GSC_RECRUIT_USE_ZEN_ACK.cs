/*
 * Holds a 32-bit cash point total, a soldier list and a recruit list, and moves them to and from a
 * Packet as message id 22 of the "ProtocolShop" group. Both list fields are created with the
 * object, so Init, CopyFrom, Compare, Write and Read can call into them without null checks. The
 * static Write and Read handle the fields in the same order: total first, then soldiers, then
 * recruits. That order is the wire layout both sides must share. Factory.Init must run before
 * CreateInstance or factoryObject return anything but null.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_RECRUIT_USE_ZEN_ACK : Protocol 
    {
        public Int32	m_nTotalCashPoint;
        public SoldierInfoList	m_SList = new SoldierInfoList();
        public RecruitInfoList	m_RList = new RecruitInfoList();

        public GSC_RECRUIT_USE_ZEN_ACK()
        {
        }

        public static GSC_RECRUIT_USE_ZEN_ACK CreateInstance()
        {
            return (GSC_RECRUIT_USE_ZEN_ACK)GSC_RECRUIT_USE_ZEN_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_RECRUIT_USE_ZEN_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK";
        }

        public override void Init()
        {
            GSC_RECRUIT_USE_ZEN_ACK.Init(this);
        }

        public static void Init(GSC_RECRUIT_USE_ZEN_ACK self)
        {
            self.m_nTotalCashPoint = 0;
            // The lists are reset through their own Init rather than replaced, so the fields keep
            // referring to the same list objects.
            self.m_SList.Init();
            self.m_RList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_RECRUIT_USE_ZEN_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_RECRUIT_USE_ZEN_ACK arg)
        {
            this.m_nTotalCashPoint = arg.m_nTotalCashPoint;
            // Copying goes through each list's CopyFrom into the existing list objects; the casts
            // are to the fields' own declared types.
            this.m_SList.CopyFrom((SoldierInfoList)arg.m_SList);
            this.m_RList.CopyFrom((RecruitInfoList)arg.m_RList);
        }

        public Boolean Compare(GSC_RECRUIT_USE_ZEN_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nTotalCashPoint == arg.m_nTotalCashPoint;
            // A mismatch in the total does not stop the list comparisons; every part is checked,
            // and any false makes the result false.
            bResult &= this.m_SList.Compare((SoldierInfoList)arg.m_SList);
            bResult &= this.m_RList.Compare((RecruitInfoList)arg.m_RList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_RECRUIT_USE_ZEN_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_RECRUIT_USE_ZEN_ACK obj = this;
            GSC_RECRUIT_USE_ZEN_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_RECRUIT_USE_ZEN_ACK arg)
        {
            Protocol.Write(packet, arg.m_nTotalCashPoint);
            // Reordering these three writes changes the byte layout. Read below must change in
            // step, or the lists would be parsed from the wrong positions.
            SoldierInfoList.Write(packet, (SoldierInfoList)arg.m_SList);
            RecruitInfoList.Write(packet, (RecruitInfoList)arg.m_RList);
        }

        public static void Read(Packet packet, ref GSC_RECRUIT_USE_ZEN_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_nTotalCashPoint);
            // The lists are passed by ref, so their Read methods may fill the existing objects or
            // assign new ones into these fields.
            SoldierInfoList.Read(packet, ref arg.m_SList);
            RecruitInfoList.Read(packet, ref arg.m_RList);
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
                // Id 22 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)22, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_RECRUIT_USE_ZEN_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_RECRUIT_USE_ZEN_ACK();
            }
        }
    }
}
