/*
 * Carries three values, one byte level and two Int32 totals, and moves them between object and
 * packet in a fixed order. WritePacket writes the base Protocol part, then the static Write puts
 * the byte first and the two Int32 values after it. The static Read takes them back in the same
 * order onto the same object. Factory.Init registers the Factory with ProtocolBroker and keeps the
 * returned object in selfInstance, which CreateInstance and factoryObject use. Init, CopyFrom and
 * Compare each handle all three fields.
 */
using System;
using ReaL;

namespace WD_ProtocolHero
{
    [System.Serializable]
    public class GSC_HERO_TRANSCENDENCE_ACK : Protocol 
    {
        /// <summary>
        /// Range 0..255. An unchecked cast of a larger int into it wraps, so 256 becomes 0.
        /// </summary>
        public byte	m_byTranscendenceLevel;
        /// <summary>
        /// Signed 32-bit, so a total above 2147483647 cannot be held in this field or its
        /// neighbour.
        /// </summary>
        public Int32	m_nTotalGold;
        public Int32	m_nTotalManaStone;

        public GSC_HERO_TRANSCENDENCE_ACK()
        {
        }

        public static GSC_HERO_TRANSCENDENCE_ACK CreateInstance()
        {
            // Requires Factory.Init to have stored selfInstance, or this throws
            // NullReferenceException.
            return (GSC_HERO_TRANSCENDENCE_ACK)GSC_HERO_TRANSCENDENCE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_HERO_TRANSCENDENCE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK";
        }

        public override void Init()
        {
            GSC_HERO_TRANSCENDENCE_ACK.Init(this);
        }

        public static void Init(GSC_HERO_TRANSCENDENCE_ACK self)
        {
            self.m_byTranscendenceLevel = 0;
            self.m_nTotalGold = 0;
            self.m_nTotalManaStone = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_HERO_TRANSCENDENCE_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_HERO_TRANSCENDENCE_ACK arg)
        {
            // Copies the fields one by one. A null arg throws on the first line.
            this.m_byTranscendenceLevel = arg.m_byTranscendenceLevel;
            this.m_nTotalGold = arg.m_nTotalGold;
            this.m_nTotalManaStone = arg.m_nTotalManaStone;
        }

        public Boolean Compare(GSC_HERO_TRANSCENDENCE_ACK arg)
        {
            Boolean bResult = true;
            // All three fields are checked. For example, equal levels with gold 100 against 150
            // give false.
            bResult &= this.m_byTranscendenceLevel == arg.m_byTranscendenceLevel;
            bResult &= this.m_nTotalGold == arg.m_nTotalGold;
            bResult &= this.m_nTotalManaStone == arg.m_nTotalManaStone;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_HERO_TRANSCENDENCE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_HERO_TRANSCENDENCE_ACK obj = this;
            // Fills the three fields of this object through a ref alias. The base part is not read
            // here.
            GSC_HERO_TRANSCENDENCE_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_HERO_TRANSCENDENCE_ACK arg)
        {
            // The wire order is level, gold, mana stone. If the two Int32 lines were swapped on
            // one side only, the two totals would trade values with no error raised.
            Protocol.Write(packet, arg.m_byTranscendenceLevel);
            Protocol.Write(packet, arg.m_nTotalGold);
            Protocol.Write(packet, arg.m_nTotalManaStone);
        }

        public static void Read(Packet packet, ref GSC_HERO_TRANSCENDENCE_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_byTranscendenceLevel);
            Protocol.Read(packet, ref arg.m_nTotalGold);
            Protocol.Read(packet, ref arg.m_nTotalManaStone);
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
                // Id 13 in "ProtocolHero".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (int)13, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_HERO_TRANSCENDENCE_ACK();
            }
        }
    }
}
