/*
 * Carries three Int32 values as message id 37 of the "ProtocolShop" group: a cash point total, a
 * soldier index and a soldier level. The static Write and Read handle them in that same order,
 * which fixes their order in the packet after the base Protocol part that WritePacket writes. Init
 * zeroes all three, CopyFrom copies them and Compare checks all three for equality. Factory.Init
 * must run before CreateInstance or factoryObject, since both go through selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_SOLDIER_LEVELUP_USE_ZEN_ACK : Protocol 
    {
        public Int32	m_nTotalCashPoint;
        public Int32	m_nSoldierIndex;
        public Int32	m_nSoldierLevel;

        public GSC_SOLDIER_LEVELUP_USE_ZEN_ACK()
        {
        }

        public static GSC_SOLDIER_LEVELUP_USE_ZEN_ACK CreateInstance()
        {
            return (GSC_SOLDIER_LEVELUP_USE_ZEN_ACK)GSC_SOLDIER_LEVELUP_USE_ZEN_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SOLDIER_LEVELUP_USE_ZEN_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK";
        }

        public override void Init()
        {
            GSC_SOLDIER_LEVELUP_USE_ZEN_ACK.Init(this);
        }

        public static void Init(GSC_SOLDIER_LEVELUP_USE_ZEN_ACK self)
        {
            // All three fields become 0; for example, a message holding total 500, index 2 and
            // level 3 reads 0, 0, 0 after Init.
            self.m_nTotalCashPoint = 0;
            self.m_nSoldierIndex = 0;
            self.m_nSoldierLevel = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SOLDIER_LEVELUP_USE_ZEN_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_SOLDIER_LEVELUP_USE_ZEN_ACK arg)
        {
            this.m_nTotalCashPoint = arg.m_nTotalCashPoint;
            this.m_nSoldierIndex = arg.m_nSoldierIndex;
            this.m_nSoldierLevel = arg.m_nSoldierLevel;
        }

        public Boolean Compare(GSC_SOLDIER_LEVELUP_USE_ZEN_ACK arg)
        {
            // Because &= does not stop early, a mismatch in the total still leads to the index and
            // level being compared; totals 500 and 400 with equal index and level give false.
            Boolean bResult = true;
            bResult &= this.m_nTotalCashPoint == arg.m_nTotalCashPoint;
            bResult &= this.m_nSoldierIndex == arg.m_nSoldierIndex;
            bResult &= this.m_nSoldierLevel == arg.m_nSoldierLevel;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_SOLDIER_LEVELUP_USE_ZEN_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_SOLDIER_LEVELUP_USE_ZEN_ACK obj = this;
            GSC_SOLDIER_LEVELUP_USE_ZEN_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_SOLDIER_LEVELUP_USE_ZEN_ACK arg)
        {
            // Each Int32 is written in field order. Swapping two of these without changing Read
            // the same way would land the index in the total, and so on.
            Protocol.Write(packet, arg.m_nTotalCashPoint);
            Protocol.Write(packet, arg.m_nSoldierIndex);
            Protocol.Write(packet, arg.m_nSoldierLevel);
        }

        public static void Read(Packet packet, ref GSC_SOLDIER_LEVELUP_USE_ZEN_ACK arg)
        {
            // Reads in exactly the order Write wrote: total, then index, then level.
            Protocol.Read(packet, ref arg.m_nTotalCashPoint);
            Protocol.Read(packet, ref arg.m_nSoldierIndex);
            Protocol.Read(packet, ref arg.m_nSoldierLevel);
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
                // Id 37 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)37, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_SOLDIER_LEVELUP_USE_ZEN_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_SOLDIER_LEVELUP_USE_ZEN_ACK();
            }
        }
    }
}
