/*
 * Defines a battle-group message made of a DefenceStageResultInfo, kResultInfo, followed by an
 * Int16, m_nTotMiniGamePoint. A nested Factory registers it with ProtocolBroker as
 * "ProtocolBattle" id 77. Init, CopyFrom, Compare, Write and Read each hand the nested object to
 * DefenceStageResultInfo's own method of the same name, then handle the Int16, always in that
 * order. Factory.Init must run before CreateInstance or factoryObject, which both use
 * Factory.selfInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_DEFENCE_STAGE_RESULT_ACK : Protocol 
    {
        /// <summary>
        /// Created together with the message, so Init and CopyFrom can call into it without
        /// checking for null.
        /// </summary>
        public DefenceStageResultInfo	kResultInfo = new DefenceStageResultInfo();
        public Int16	m_nTotMiniGamePoint;

        public SBC_DEFENCE_STAGE_RESULT_ACK()
        {
        }

        public static SBC_DEFENCE_STAGE_RESULT_ACK CreateInstance()
        {
            return (SBC_DEFENCE_STAGE_RESULT_ACK)SBC_DEFENCE_STAGE_RESULT_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_DEFENCE_STAGE_RESULT_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK";
        }

        public override void Init()
        {
            SBC_DEFENCE_STAGE_RESULT_ACK.Init(this);
        }

        public static void Init(SBC_DEFENCE_STAGE_RESULT_ACK self)
        {
            self.kResultInfo.Init();
            self.m_nTotMiniGamePoint = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_DEFENCE_STAGE_RESULT_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_DEFENCE_STAGE_RESULT_ACK arg)
        {
            // Copies into the existing kResultInfo through its own CopyFrom rather than taking
            // arg's reference, so the two messages keep separate result objects.
            this.kResultInfo.CopyFrom((DefenceStageResultInfo)arg.kResultInfo);
            this.m_nTotMiniGamePoint = arg.m_nTotMiniGamePoint;
        }

        public Boolean Compare(SBC_DEFENCE_STAGE_RESULT_ACK arg)
        {
            Boolean bResult = true;
            // Both parts must match. If the result info differs but the points agree, bResult is
            // still false.
            bResult &= this.kResultInfo.Compare((DefenceStageResultInfo)arg.kResultInfo);
            bResult &= this.m_nTotMiniGamePoint == arg.m_nTotMiniGamePoint;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // After the part written by the shared Protocol.Write(packet, this), the nested result
            // comes first and the points come last.
            SBC_DEFENCE_STAGE_RESULT_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_DEFENCE_STAGE_RESULT_ACK obj = this;
            SBC_DEFENCE_STAGE_RESULT_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_DEFENCE_STAGE_RESULT_ACK arg)
        {
            // Read must take these two in the same order. Where the points sit depends on how many
            // bytes the nested write used.
            DefenceStageResultInfo.Write(packet, (DefenceStageResultInfo)arg.kResultInfo);
            Protocol.Write(packet, arg.m_nTotMiniGamePoint);
        }

        public static void Read(Packet packet, ref SBC_DEFENCE_STAGE_RESULT_ACK arg)
        {
            // kResultInfo is passed by ref, so DefenceStageResultInfo.Read may replace the field's
            // object as well as fill it.
            DefenceStageResultInfo.Read(packet, ref arg.kResultInfo);
            Protocol.Read(packet, ref arg.m_nTotMiniGamePoint);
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
                // Id 77 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)77, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_DEFENCE_STAGE_RESULT_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_DEFENCE_STAGE_RESULT_ACK();
            }
        }
    }
}
