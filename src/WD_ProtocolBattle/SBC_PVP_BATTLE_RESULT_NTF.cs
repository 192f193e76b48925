/*
 * Carries a PvP battle result built around a PVPDefenderResultInfo block, plus a protect-buff
 * index, a remaining-seconds count, a UserPointInfo block, a BattleHistoryInfo block, the total
 * battle point, a mini-game total and win/defeat counts. Nested blocks handle their own Init,
 * CopyFrom, Compare, Write and Read, and the two scalars sit between the first and second blocks
 * on the wire. Factory.Init must register the factory before CreateInstance or factoryObject is
 * used.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_PVP_BATTLE_RESULT_NTF : Protocol 
    {
        /// <summary>
        /// The nested blocks are created by field initialisers, so every method here can call into
        /// them directly; none of the methods checks for null.
        /// </summary>
        public PVPDefenderResultInfo	kBattleResultInfo = new PVPDefenderResultInfo();
        /// <summary>
        /// Init sets this and m_nRemainSec to zero; both are written straight after the result
        /// block and before the point block.
        /// </summary>
        public Int32	m_nProtectBuffIndex;
        public Int32	m_nRemainSec;
        public UserPointInfo	kPointInfo = new UserPointInfo();
        public BattleHistoryInfo	m_kBattleHistory = new BattleHistoryInfo();
        public Int32	m_nTotalBattlePoint;
        /// <summary>
        /// This is the only Int16 scalar, so its Write and Read use the Int16 overload, unlike the
        /// Int32 counts around it.
        /// </summary>
        public Int16	m_nTotMiniGamePoint;
        public Int32	m_nTotalWinCount;
        public Int32	m_nTotalDefeatCount;

        public SBC_PVP_BATTLE_RESULT_NTF()
        {
        }

        public static SBC_PVP_BATTLE_RESULT_NTF CreateInstance()
        {
            return (SBC_PVP_BATTLE_RESULT_NTF)SBC_PVP_BATTLE_RESULT_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_PVP_BATTLE_RESULT_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF";
        }

        public override void Init()
        {
            SBC_PVP_BATTLE_RESULT_NTF.Init(this);
        }

        public static void Init(SBC_PVP_BATTLE_RESULT_NTF self)
        {
            // Resets follow the field order: the result block, the two scalars, the point and
            // history blocks, then the remaining counts.
            self.kBattleResultInfo.Init();
            self.m_nProtectBuffIndex = 0;
            self.m_nRemainSec = 0;
            self.kPointInfo.Init();
            self.m_kBattleHistory.Init();
            self.m_nTotalBattlePoint = 0;
            self.m_nTotMiniGamePoint = 0;
            self.m_nTotalWinCount = 0;
            self.m_nTotalDefeatCount = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_PVP_BATTLE_RESULT_NTF.Factory.Instance();
        }

        public void CopyFrom(SBC_PVP_BATTLE_RESULT_NTF arg)
        {
            // Copies go into this object's existing nested instances through their own CopyFrom,
            // so the field references stay the same; arg must not be null.
            this.kBattleResultInfo.CopyFrom((PVPDefenderResultInfo)arg.kBattleResultInfo);
            this.m_nProtectBuffIndex = arg.m_nProtectBuffIndex;
            this.m_nRemainSec = arg.m_nRemainSec;
            this.kPointInfo.CopyFrom((UserPointInfo)arg.kPointInfo);
            this.m_kBattleHistory.CopyFrom((BattleHistoryInfo)arg.m_kBattleHistory);
            this.m_nTotalBattlePoint = arg.m_nTotalBattlePoint;
            this.m_nTotMiniGamePoint = arg.m_nTotMiniGamePoint;
            this.m_nTotalWinCount = arg.m_nTotalWinCount;
            this.m_nTotalDefeatCount = arg.m_nTotalDefeatCount;
        }

        public Boolean Compare(SBC_PVP_BATTLE_RESULT_NTF arg)
        {
            Boolean bResult = true;
            // Every nested block and scalar is folded in with &=, so all of them are compared, and
            // any single difference, such as m_nRemainSec 30 against 29, gives false.
            bResult &= this.kBattleResultInfo.Compare((PVPDefenderResultInfo)arg.kBattleResultInfo);
            bResult &= this.m_nProtectBuffIndex == arg.m_nProtectBuffIndex;
            bResult &= this.m_nRemainSec == arg.m_nRemainSec;
            bResult &= this.kPointInfo.Compare((UserPointInfo)arg.kPointInfo);
            bResult &= this.m_kBattleHistory.Compare((BattleHistoryInfo)arg.m_kBattleHistory);
            bResult &= this.m_nTotalBattlePoint == arg.m_nTotalBattlePoint;
            bResult &= this.m_nTotMiniGamePoint == arg.m_nTotMiniGamePoint;
            bResult &= this.m_nTotalWinCount == arg.m_nTotalWinCount;
            bResult &= this.m_nTotalDefeatCount == arg.m_nTotalDefeatCount;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol output comes first, then the fields in the order the static Write
            // lays them out.
            Protocol.Write(packet, this);
            SBC_PVP_BATTLE_RESULT_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_PVP_BATTLE_RESULT_NTF obj = this;
            SBC_PVP_BATTLE_RESULT_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_PVP_BATTLE_RESULT_NTF arg)
        {
            // Wire order mixes blocks and scalars: the result block, the protect-buff index and
            // remaining seconds, the point block, the history block, then the four counts; Read
            // must keep this exact sequence.
            PVPDefenderResultInfo.Write(packet, (PVPDefenderResultInfo)arg.kBattleResultInfo);
            Protocol.Write(packet, arg.m_nProtectBuffIndex);
            Protocol.Write(packet, arg.m_nRemainSec);
            UserPointInfo.Write(packet, (UserPointInfo)arg.kPointInfo);
            BattleHistoryInfo.Write(packet, (BattleHistoryInfo)arg.m_kBattleHistory);
            Protocol.Write(packet, arg.m_nTotalBattlePoint);
            // The Int16 field selects the Int16 overload; widening it would change the write and
            // must be matched in Read.
            Protocol.Write(packet, arg.m_nTotMiniGamePoint);
            Protocol.Write(packet, arg.m_nTotalWinCount);
            Protocol.Write(packet, arg.m_nTotalDefeatCount);
        }

        public static void Read(Packet packet, ref SBC_PVP_BATTLE_RESULT_NTF arg)
        {
            // Blocks are read by ref in the same positions Write used them, so the block's Read
            // may fill the existing instance or replace the field.
            PVPDefenderResultInfo.Read(packet, ref arg.kBattleResultInfo);
            Protocol.Read(packet, ref arg.m_nProtectBuffIndex);
            Protocol.Read(packet, ref arg.m_nRemainSec);
            // The point block is read only after the two Int32 scalars; reading it earlier would
            // take those scalars' bytes as block data.
            UserPointInfo.Read(packet, ref arg.kPointInfo);
            BattleHistoryInfo.Read(packet, ref arg.m_kBattleHistory);
            Protocol.Read(packet, ref arg.m_nTotalBattlePoint);
            Protocol.Read(packet, ref arg.m_nTotMiniGamePoint);
            Protocol.Read(packet, ref arg.m_nTotalWinCount);
            Protocol.Read(packet, ref arg.m_nTotalDefeatCount);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the broker's returned factory, cast to this type; until this runs, Instance()
            /// and CreateInstance have nothing to return.
            /// </summary>
            public static void Init()
            {
                // Id 21 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)21, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_PVP_BATTLE_RESULT_NTF();
            }
        }
    }
}
