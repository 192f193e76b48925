/*
 * Defines a battle-group reply that carries a UserPointInfo, a StageResultInfo and an Int16 point
 * total, with the factory that registers it in ProtocolBroker. WritePacket writes the Protocol
 * part and then the three members in declaration order, and ReadPacket reads them back into this
 * object in the same order. Init, CopyFrom and Compare each walk the same three members and hand
 * the two nested objects to their own methods. A new member therefore has to be added to all five
 * of these methods together.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_STAGE_BATTLE_RESULT_ACK : Protocol 
    {
        /// <summary>
        /// Both nested objects are allocated here so Init and CopyFrom can call into them right
        /// after construction.
        /// </summary>
        public UserPointInfo	kPointInfo = new UserPointInfo();
        public StageResultInfo	kResultInfo = new StageResultInfo();
        public Int16	m_nTotMiniGamePoint;

        public SBC_STAGE_BATTLE_RESULT_ACK()
        {
        }

        public static SBC_STAGE_BATTLE_RESULT_ACK CreateInstance()
        {
            return (SBC_STAGE_BATTLE_RESULT_ACK)SBC_STAGE_BATTLE_RESULT_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_STAGE_BATTLE_RESULT_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK";
        }

        public override void Init()
        {
            SBC_STAGE_BATTLE_RESULT_ACK.Init(this);
        }

        public static void Init(SBC_STAGE_BATTLE_RESULT_ACK self)
        {
            self.kPointInfo.Init();
            self.kResultInfo.Init();
            self.m_nTotMiniGamePoint = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_STAGE_BATTLE_RESULT_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_STAGE_BATTLE_RESULT_ACK arg)
        {
            // Fills the existing nested objects rather than assigning arg's references to these
            // fields.
            this.kPointInfo.CopyFrom((UserPointInfo)arg.kPointInfo);
            this.kResultInfo.CopyFrom((StageResultInfo)arg.kResultInfo);
            this.m_nTotMiniGamePoint = arg.m_nTotMiniGamePoint;
        }

        public Boolean Compare(SBC_STAGE_BATTLE_RESULT_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.kPointInfo.Compare((UserPointInfo)arg.kPointInfo);
            bResult &= this.kResultInfo.Compare((StageResultInfo)arg.kResultInfo);
            // Uses &= rather than an early return, so all three members are compared even after
            // one differs; the result is true only if every one matches.
            bResult &= this.m_nTotMiniGamePoint == arg.m_nTotMiniGamePoint;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_STAGE_BATTLE_RESULT_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_STAGE_BATTLE_RESULT_ACK obj = this;
            SBC_STAGE_BATTLE_RESULT_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_STAGE_BATTLE_RESULT_ACK arg)
        {
            // This order is the wire order (point info, then result info, then the total), and
            // Read below follows it exactly.
            UserPointInfo.Write(packet, (UserPointInfo)arg.kPointInfo);
            StageResultInfo.Write(packet, (StageResultInfo)arg.kResultInfo);
            Protocol.Write(packet, arg.m_nTotMiniGamePoint);
        }

        public static void Read(Packet packet, ref SBC_STAGE_BATTLE_RESULT_ACK arg)
        {
            // Each nested Read gets a ref to the field, so it can fill or replace that object on
            // this instance.
            UserPointInfo.Read(packet, ref arg.kPointInfo);
            StageResultInfo.Read(packet, ref arg.kResultInfo);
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
                // Id 65 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)65, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_STAGE_BATTLE_RESULT_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_STAGE_BATTLE_RESULT_ACK();
            }
        }
    }
}
