/*
 * Carries a PvP battle result made of three nested blocks — a PVPAttackerResultInfo, a
 * UserPointInfo and a BattleHistoryInfo — followed by the total battle point, a defender PID
 * string, defender point values, a mini-game total and win/defeat counts. Each nested block
 * handles its own Init, CopyFrom, Compare, Write and Read, and this class calls them in a fixed
 * order before handling its own scalars. The registered Factory supplies instances, and
 * Factory.Init must run before CreateInstance or factoryObject.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_PVP_BATTLE_RESULT_ACK : Protocol 
    {
        /// <summary>
        /// The nested blocks are created by field initialisers, so Init, CopyFrom, Compare and
        /// Write can call into them without a null check; setting one of them to null would break
        /// all of these calls.
        /// </summary>
        public PVPAttackerResultInfo	kBattleResultInfo = new PVPAttackerResultInfo();
        public UserPointInfo	kPointInfo = new UserPointInfo();
        public BattleHistoryInfo	m_kBattleHistory = new BattleHistoryInfo();
        public Int32	m_nTotalBattlePoint;
        /// <summary>
        /// Starts as string.Empty and is reset to string.Empty, not null.
        /// </summary>
        public String	m_szDefenderPID = string.Empty;
        public Int32	m_nDefenderTotalBPPoint;
        public Int32	m_nDefenderChangedBPPoint;
        /// <summary>
        /// This is the only Int16 among the scalars, so it goes through a different Write/Read
        /// overload from the Int32 counts next to it.
        /// </summary>
        public Int16	m_nTotMiniGamePoint;
        public Int32	m_nTotalWinCount;
        public Int32	m_nTotalDefeatCount;

        public SBC_PVP_BATTLE_RESULT_ACK()
        {
        }

        public static SBC_PVP_BATTLE_RESULT_ACK CreateInstance()
        {
            return (SBC_PVP_BATTLE_RESULT_ACK)SBC_PVP_BATTLE_RESULT_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_PVP_BATTLE_RESULT_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK";
        }

        public override void Init()
        {
            SBC_PVP_BATTLE_RESULT_ACK.Init(this);
        }

        public static void Init(SBC_PVP_BATTLE_RESULT_ACK self)
        {
            // The nested blocks reset through their own Init before the scalars return to zero and
            // the PID returns to empty.
            self.kBattleResultInfo.Init();
            self.kPointInfo.Init();
            self.m_kBattleHistory.Init();
            self.m_nTotalBattlePoint = 0;
            self.m_szDefenderPID = string.Empty;
            self.m_nDefenderTotalBPPoint = 0;
            self.m_nDefenderChangedBPPoint = 0;
            self.m_nTotMiniGamePoint = 0;
            self.m_nTotalWinCount = 0;
            self.m_nTotalDefeatCount = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_PVP_BATTLE_RESULT_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_PVP_BATTLE_RESULT_ACK arg)
        {
            // Each nested block is copied through its own CopyFrom into this object's existing
            // instance, so the field references themselves are not replaced; arg must be non-null.
            this.kBattleResultInfo.CopyFrom((PVPAttackerResultInfo)arg.kBattleResultInfo);
            this.kPointInfo.CopyFrom((UserPointInfo)arg.kPointInfo);
            this.m_kBattleHistory.CopyFrom((BattleHistoryInfo)arg.m_kBattleHistory);
            this.m_nTotalBattlePoint = arg.m_nTotalBattlePoint;
            // Strings are immutable, so sharing the reference means a later change made through
            // one message cannot show up in the other.
            this.m_szDefenderPID = arg.m_szDefenderPID;
            this.m_nDefenderTotalBPPoint = arg.m_nDefenderTotalBPPoint;
            this.m_nDefenderChangedBPPoint = arg.m_nDefenderChangedBPPoint;
            this.m_nTotMiniGamePoint = arg.m_nTotMiniGamePoint;
            this.m_nTotalWinCount = arg.m_nTotalWinCount;
            this.m_nTotalDefeatCount = arg.m_nTotalDefeatCount;
        }

        public Boolean Compare(SBC_PVP_BATTLE_RESULT_ACK arg)
        {
            Boolean bResult = true;
            // The nested blocks' Compare results are combined with &= like the scalars, so a
            // difference inside any block makes the whole comparison false.
            bResult &= this.kBattleResultInfo.Compare((PVPAttackerResultInfo)arg.kBattleResultInfo);
            bResult &= this.kPointInfo.Compare((UserPointInfo)arg.kPointInfo);
            bResult &= this.m_kBattleHistory.Compare((BattleHistoryInfo)arg.m_kBattleHistory);
            bResult &= this.m_nTotalBattlePoint == arg.m_nTotalBattlePoint;
            // String == compares contents, so two distinct strings holding the same characters
            // count as equal.
            bResult &= this.m_szDefenderPID == arg.m_szDefenderPID;
            bResult &= this.m_nDefenderTotalBPPoint == arg.m_nDefenderTotalBPPoint;
            bResult &= this.m_nDefenderChangedBPPoint == arg.m_nDefenderChangedBPPoint;
            bResult &= this.m_nTotMiniGamePoint == arg.m_nTotMiniGamePoint;
            bResult &= this.m_nTotalWinCount == arg.m_nTotalWinCount;
            bResult &= this.m_nTotalDefeatCount == arg.m_nTotalDefeatCount;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_PVP_BATTLE_RESULT_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_PVP_BATTLE_RESULT_ACK obj = this;
            SBC_PVP_BATTLE_RESULT_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_PVP_BATTLE_RESULT_ACK arg)
        {
            // Wire order is the three nested blocks first, then the scalars in declaration order
            // with the PID string after the total battle point; Read must follow exactly this
            // sequence.
            PVPAttackerResultInfo.Write(packet, (PVPAttackerResultInfo)arg.kBattleResultInfo);
            UserPointInfo.Write(packet, (UserPointInfo)arg.kPointInfo);
            BattleHistoryInfo.Write(packet, (BattleHistoryInfo)arg.m_kBattleHistory);
            Protocol.Write(packet, arg.m_nTotalBattlePoint);
            Protocol.Write(packet, arg.m_szDefenderPID);
            Protocol.Write(packet, arg.m_nDefenderTotalBPPoint);
            Protocol.Write(packet, arg.m_nDefenderChangedBPPoint);
            // The field's Int16 type selects the Int16 overload here; changing the type changes
            // what is written and must be mirrored in Read.
            Protocol.Write(packet, arg.m_nTotMiniGamePoint);
            Protocol.Write(packet, arg.m_nTotalWinCount);
            Protocol.Write(packet, arg.m_nTotalDefeatCount);
        }

        public static void Read(Packet packet, ref SBC_PVP_BATTLE_RESULT_ACK arg)
        {
            // Each nested block is read by ref in the same order Write used, so the block's own
            // Read may fill the existing instance or replace the field.
            PVPAttackerResultInfo.Read(packet, ref arg.kBattleResultInfo);
            UserPointInfo.Read(packet, ref arg.kPointInfo);
            BattleHistoryInfo.Read(packet, ref arg.m_kBattleHistory);
            Protocol.Read(packet, ref arg.m_nTotalBattlePoint);
            // The string is read at the same position Write put it, between the total battle point
            // and the defender totals.
            Protocol.Read(packet, ref arg.m_szDefenderPID);
            Protocol.Read(packet, ref arg.m_nDefenderTotalBPPoint);
            Protocol.Read(packet, ref arg.m_nDefenderChangedBPPoint);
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
            /// Stores the broker's returned factory, cast to this type; Instance() returns null
            /// until this runs.
            /// </summary>
            public static void Init()
            {
                // Id 19 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)19, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_PVP_BATTLE_RESULT_ACK();
            }
        }
    }
}
