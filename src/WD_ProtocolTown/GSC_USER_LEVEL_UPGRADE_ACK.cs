/*
 * Carries two values in a "ProtocolTown" message: a Single m_fNeedExp and an Int16
 * m_nUpgradeLevel. Write sends them float first and level second, and Read takes them back in that
 * same order into this instance. The reader must first consume the base Protocol part that
 * WritePacket writes ahead of them. Init zeroes both fields, CopyFrom copies both, and Compare
 * requires both to match exactly.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_USER_LEVEL_UPGRADE_ACK : Protocol 
    {
        /// <summary>
        /// 32-bit float compared with exact ==. Values that differ only by rounding compare
        /// unequal, and NaN never equals anything, including itself.
        /// </summary>
        public Single	m_fNeedExp;
        /// <summary>
        /// Int16, so at most 32767 can be carried.
        /// </summary>
        public Int16	m_nUpgradeLevel;

        public GSC_USER_LEVEL_UPGRADE_ACK()
        {
        }

        public static GSC_USER_LEVEL_UPGRADE_ACK CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has registered the factory.
            return (GSC_USER_LEVEL_UPGRADE_ACK)GSC_USER_LEVEL_UPGRADE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes "ProtocolCreate" to the console on each call, unlike Factory.Create.
            Console.Write("ProtocolCreate");
            return new GSC_USER_LEVEL_UPGRADE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_ACK";
        }

        public override void Init()
        {
            GSC_USER_LEVEL_UPGRADE_ACK.Init(this);
        }

        public static void Init(GSC_USER_LEVEL_UPGRADE_ACK self)
        {
            self.m_fNeedExp = (float)0.0;
            self.m_nUpgradeLevel = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_USER_LEVEL_UPGRADE_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_USER_LEVEL_UPGRADE_ACK arg)
        {
            this.m_fNeedExp = arg.m_fNeedExp;
            this.m_nUpgradeLevel = arg.m_nUpgradeLevel;
        }

        public Boolean Compare(GSC_USER_LEVEL_UPGRADE_ACK arg)
        {
            Boolean bResult = true;
            // &= keeps evaluating the level check even when the float check has already failed,
            // and the result is true only when both match.
            bResult &= this.m_fNeedExp == arg.m_fNeedExp;
            bResult &= this.m_nUpgradeLevel == arg.m_nUpgradeLevel;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_USER_LEVEL_UPGRADE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A local stands in for this, because this cannot be passed by ref in a class.
            GSC_USER_LEVEL_UPGRADE_ACK obj = this;
            GSC_USER_LEVEL_UPGRADE_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_USER_LEVEL_UPGRADE_ACK arg)
        {
            // Single then Int16 is the wire order. Swapping the order in Write or Read but not in
            // both would misread both values.
            Protocol.Write(packet, arg.m_fNeedExp);
            Protocol.Write(packet, arg.m_nUpgradeLevel);
        }

        public static void Read(Packet packet, ref GSC_USER_LEVEL_UPGRADE_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_fNeedExp);
            Protocol.Read(packet, ref arg.m_nUpgradeLevel);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Must run before CreateInstance; it keeps the factory returned by the broker.
            /// </summary>
            public static void Init()
            {
                // Id 109 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)109, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_USER_LEVEL_UPGRADE_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_USER_LEVEL_UPGRADE_ACK();
            }
        }
    }
}
