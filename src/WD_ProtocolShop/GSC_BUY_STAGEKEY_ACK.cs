/*
 * Holds two 32-bit totals as message 46 of "ProtocolShop", cash points and stage key count, and
 * moves them between this object and a Packet. Factory.Init registers the factory with the broker
 * and keeps it in selfInstance, which CreateInstance and factoryObject depend on. WritePacket
 * writes the base Protocol part, then both totals in declaration order. ReadPacket reads the
 * totals back in that same order. Compare and CopyFrom cover both fields.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_BUY_STAGEKEY_ACK : Protocol 
    {
        public Int32	m_nTotalCashPoint;
        public Int32	m_nTotalStageKeyCount;

        public GSC_BUY_STAGEKEY_ACK()
        {
        }

        /// <summary>
        /// Fails with NullReferenceException when called before Factory.Init, since Instance()
        /// still returns null.
        /// </summary>
        public static GSC_BUY_STAGEKEY_ACK CreateInstance()
        {
            return (GSC_BUY_STAGEKEY_ACK)GSC_BUY_STAGEKEY_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes "ProtocolCreate" to the console each time. The nested Factory.Create does
            // not.
            Console.Write("ProtocolCreate");
            return new GSC_BUY_STAGEKEY_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_BUY_STAGEKEY_ACK";
        }

        public override void Init()
        {
            GSC_BUY_STAGEKEY_ACK.Init(this);
        }

        public static void Init(GSC_BUY_STAGEKEY_ACK self)
        {
            // Both totals go back to 0.
            self.m_nTotalCashPoint = 0;
            self.m_nTotalStageKeyCount = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_BUY_STAGEKEY_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_BUY_STAGEKEY_ACK arg)
        {
            this.m_nTotalCashPoint = arg.m_nTotalCashPoint;
            this.m_nTotalStageKeyCount = arg.m_nTotalStageKeyCount;
        }

        public Boolean Compare(GSC_BUY_STAGEKEY_ACK arg)
        {
            Boolean bResult = true;
            // `&=` on Boolean does not short-circuit, so both fields are always compared.
            // Comparing (100, 3) with (100, 4) leaves true after the first line and false after
            // the second, and that false is returned.
            bResult &= this.m_nTotalCashPoint == arg.m_nTotalCashPoint;
            bResult &= this.m_nTotalStageKeyCount == arg.m_nTotalStageKeyCount;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part goes into the packet before this class's own fields.
            Protocol.Write(packet, this);
            GSC_BUY_STAGEKEY_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_BUY_STAGEKEY_ACK obj = this;
            // Read takes a ref, and `this` cannot be passed by ref in a class, so a local copy of
            // the reference is passed.
            GSC_BUY_STAGEKEY_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_BUY_STAGEKEY_ACK arg)
        {
            // Write and Read must keep this order. Swapping the two lines in only one of them
            // would land the cash total in the stage key count on the reading side.
            Protocol.Write(packet, arg.m_nTotalCashPoint);
            Protocol.Write(packet, arg.m_nTotalStageKeyCount);
        }

        public static void Read(Packet packet, ref GSC_BUY_STAGEKEY_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_nTotalCashPoint);
            Protocol.Read(packet, ref arg.m_nTotalStageKeyCount);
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
                // Id 46 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)46, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_BUY_STAGEKEY_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_BUY_STAGEKEY_ACK();
            }
        }
    }
}
