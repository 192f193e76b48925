/*
 * Carries the reply for a successful gem equip: a 32-bit gold total and the state of one gem slot.
 * The nested Factory registers the type under "ProtocolTown" id 121 and keeps the factory it gets
 * back, which CreateInstance and factoryObject return, so Factory.Init has to run before either.
 * WritePacket sends the base Protocol part, then the gold, then the slot. ReadPacket reads only
 * the gold and the slot, in that order.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_HERO_EQUIP_GEM_ACK : Protocol 
    {
        public Int32	m_nTotalGold;
        /// <summary>
        /// Created with the object; Read may replace it through its ref parameter.
        /// </summary>
        public GemSlotInfo	m_kGemSlotInfo = new GemSlotInfo();

        public GSC_HERO_EQUIP_GEM_ACK()
        {
        }

        public static GSC_HERO_EQUIP_GEM_ACK CreateInstance()
        {
            // Throws a NullReferenceException before Factory.Init has set selfInstance.
            return (GSC_HERO_EQUIP_GEM_ACK)GSC_HERO_EQUIP_GEM_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Console output on every call; Factory.Create omits it.
            Console.Write("ProtocolCreate");
            return new GSC_HERO_EQUIP_GEM_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK";
        }

        public override void Init()
        {
            GSC_HERO_EQUIP_GEM_ACK.Init(this);
        }

        public static void Init(GSC_HERO_EQUIP_GEM_ACK self)
        {
            self.m_nTotalGold = 0;
            // Gold goes to 0 and the slot resets through its own Init.
            self.m_kGemSlotInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_HERO_EQUIP_GEM_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_HERO_EQUIP_GEM_ACK arg)
        {
            this.m_nTotalGold = arg.m_nTotalGold;
            // Copies into this object's existing slot instead of sharing arg's.
            this.m_kGemSlotInfo.CopyFrom((GemSlotInfo)arg.m_kGemSlotInfo);
        }

        public Boolean Compare(GSC_HERO_EQUIP_GEM_ACK arg)
        {
            Boolean bResult = true;
            // Both checks always run because &= does not short-circuit; differing gold alone makes
            // the result false.
            bResult &= this.m_nTotalGold == arg.m_nTotalGold;
            bResult &= this.m_kGemSlotInfo.Compare((GemSlotInfo)arg.m_kGemSlotInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_HERO_EQUIP_GEM_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_HERO_EQUIP_GEM_ACK obj = this;
            // A local stands in for this, which cannot be a ref argument in a class.
            GSC_HERO_EQUIP_GEM_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_HERO_EQUIP_GEM_ACK arg)
        {
            // The gold goes first and the slot second. Read follows the same order, so a new field
            // must be placed identically in both methods.
            Protocol.Write(packet, arg.m_nTotalGold);
            GemSlotInfo.Write(packet, (GemSlotInfo)arg.m_kGemSlotInfo);
        }

        public static void Read(Packet packet, ref GSC_HERO_EQUIP_GEM_ACK arg)
        {
            // Gold is read as Int32 before the slot, matching Write.
            Protocol.Read(packet, ref arg.m_nTotalGold);
            GemSlotInfo.Read(packet, ref arg.m_kGemSlotInfo);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers id 121 in "ProtocolTown"; the matching NAK uses 122.
            /// </summary>
            public static void Init()
            {
                // Id 121 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)121, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                // Must equal the message's repository_id.
                return "WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_HERO_EQUIP_GEM_ACK();
            }
        }
    }
}
