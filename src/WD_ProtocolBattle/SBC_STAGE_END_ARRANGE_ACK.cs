/*
 * Defines a battle-group reply with two numbers, an Int16 key count and an Int32 m_RemainKeySec,
 * plus the factory that registers it in ProtocolBroker. WritePacket writes the Protocol part and
 * then the count before the seconds, and ReadPacket reads them in that same order. Init zeroes
 * both fields, CopyFrom copies both, and Compare requires both to match.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_STAGE_END_ARRANGE_ACK : Protocol 
    {
        /// <summary>
        /// Declared Int16 while m_RemainKeySec is Int32, so the two fields go through different
        /// Protocol.Write and Protocol.Read overloads.
        /// </summary>
        public Int16	m_nKeyCount;
        public Int32	m_RemainKeySec;

        public SBC_STAGE_END_ARRANGE_ACK()
        {
        }

        public static SBC_STAGE_END_ARRANGE_ACK CreateInstance()
        {
            return (SBC_STAGE_END_ARRANGE_ACK)SBC_STAGE_END_ARRANGE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_STAGE_END_ARRANGE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK";
        }

        public override void Init()
        {
            SBC_STAGE_END_ARRANGE_ACK.Init(this);
        }

        public static void Init(SBC_STAGE_END_ARRANGE_ACK self)
        {
            self.m_nKeyCount = 0;
            self.m_RemainKeySec = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_STAGE_END_ARRANGE_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_STAGE_END_ARRANGE_ACK arg)
        {
            this.m_nKeyCount = arg.m_nKeyCount;
            this.m_RemainKeySec = arg.m_RemainKeySec;
        }

        public Boolean Compare(SBC_STAGE_END_ARRANGE_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nKeyCount == arg.m_nKeyCount;
            // A mismatch in either field makes Compare false; for example, equal counts with 30
            // against 45 for m_RemainKeySec gives false.
            bResult &= this.m_RemainKeySec == arg.m_RemainKeySec;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_STAGE_END_ARRANGE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_STAGE_END_ARRANGE_ACK obj = this;
            SBC_STAGE_END_ARRANGE_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_STAGE_END_ARRANGE_ACK arg)
        {
            // The count is written first and the seconds second; swapping these without also
            // swapping Read would misalign both fields on the reading side.
            Protocol.Write(packet, arg.m_nKeyCount);
            Protocol.Write(packet, arg.m_RemainKeySec);
        }

        public static void Read(Packet packet, ref SBC_STAGE_END_ARRANGE_ACK arg)
        {
            // Reads in the order Write wrote them: count, then seconds.
            Protocol.Read(packet, ref arg.m_nKeyCount);
            Protocol.Read(packet, ref arg.m_RemainKeySec);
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
                // Id 59 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)59, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_STAGE_END_ARRANGE_ACK();
            }
        }
    }
}
