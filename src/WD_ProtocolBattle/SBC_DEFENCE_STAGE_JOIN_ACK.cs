/*
 * Defines a battle-group reply holding one Int16 count, m_nKeyTotCount, with a nested Factory
 * registered with ProtocolBroker as "ProtocolBattle" id 74. CreateInstance and factoryObject both
 * go through Factory.selfInstance, so Factory.Init has to run first. WritePacket sends the part
 * written by the shared Protocol.Write(packet, this), followed by the count. ReadPacket reads just
 * the count into this instance.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_DEFENCE_STAGE_JOIN_ACK : Protocol 
    {
        /// <summary>
        /// Being an Int16, it cannot carry values above 32767. Init sets it to 0.
        /// </summary>
        public Int16	m_nKeyTotCount;

        public SBC_DEFENCE_STAGE_JOIN_ACK()
        {
        }

        public static SBC_DEFENCE_STAGE_JOIN_ACK CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not yet set selfInstance.
            return (SBC_DEFENCE_STAGE_JOIN_ACK)SBC_DEFENCE_STAGE_JOIN_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Also writes "ProtocolCreate" to the console, unlike Factory.Create.
            Console.Write("ProtocolCreate");
            return new SBC_DEFENCE_STAGE_JOIN_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK";
        }

        public override void Init()
        {
            SBC_DEFENCE_STAGE_JOIN_ACK.Init(this);
        }

        public static void Init(SBC_DEFENCE_STAGE_JOIN_ACK self)
        {
            self.m_nKeyTotCount = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_DEFENCE_STAGE_JOIN_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_DEFENCE_STAGE_JOIN_ACK arg)
        {
            // A plain value copy, so the two messages share nothing afterwards.
            this.m_nKeyTotCount = arg.m_nKeyTotCount;
        }

        public Boolean Compare(SBC_DEFENCE_STAGE_JOIN_ACK arg)
        {
            Boolean bResult = true;
            // Counts 12 and 12 give true, while 12 and 0 give false.
            bResult &= this.m_nKeyTotCount == arg.m_nKeyTotCount;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_DEFENCE_STAGE_JOIN_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_DEFENCE_STAGE_JOIN_ACK obj = this;
            // Read takes the object by ref, so a local copy of the this reference is passed.
            SBC_DEFENCE_STAGE_JOIN_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_DEFENCE_STAGE_JOIN_ACK arg)
        {
            // The only payload field. Read must mirror this single Int16.
            Protocol.Write(packet, arg.m_nKeyTotCount);
        }

        public static void Read(Packet packet, ref SBC_DEFENCE_STAGE_JOIN_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_nKeyTotCount);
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
                // Id 74 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)74, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_DEFENCE_STAGE_JOIN_ACK();
            }
        }
    }
}
