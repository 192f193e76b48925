/*
 * Describes an invasion setup as one battle-group message registered under index 5. It holds
 * attacker and defender user data, the defender's hero placements, three building lists, battle
 * points for a win and a defeat, plunderable amounts of three resources, the attacker's city hall
 * level, two byte flags and a battle tick. The six nested objects are created with the message and
 * are reset, copied and compared in place through their own Init, CopyFrom and Compare, while
 * scalars are assigned directly. Write and Read walk the fields in the same fixed order, nested
 * structures first and then scalars, so adding or moving a field means changing both methods
 * together. Factory.Init must run before CreateInstance or factoryObject.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_INVASION_NTF : Protocol 
    {
        /// <summary>
        /// Allocated at construction so that Init, CopyFrom, Compare and Write can call members on
        /// it directly. Setting it to null would make those calls throw.
        /// </summary>
        public BattleUserData	m_AttackerInfo = new BattleUserData();
        public BattleUserData	m_DefenderInfo = new BattleUserData();
        public HeroPlacementList	m_kDefenderHeroList = new HeroPlacementList();
        public BattleBuildingList	m_kBuildingList = new BattleBuildingList();
        public BattleBunkerBuildingList	m_kBunkerBDList = new BattleBunkerBuildingList();
        public BattleResouceBuildingList	m_kResourceBDList = new BattleResouceBuildingList();
        /// <summary>
        /// The win and defeat battle points are Int16, so each ranges over -32768..32767.
        /// </summary>
        public Int16	m_nWinBattlePoint;
        public Int16	m_nDefeatBattlePoint;
        /// <summary>
        /// The three plunderable amounts are Int32 and are written in the order gold, mana stone,
        /// soul.
        /// </summary>
        public Int32	m_nPlunderableGold;
        public Int32	m_nPlunderableManaStone;
        public Int32	m_nPlunderableSoul;
        public byte	m_byAttackerCityHallLevel;
        /// <summary>
        /// m_IsBot and m_IsRealtimeBattle are bytes that are 0 after Init. Compare matches their
        /// exact values, so 1 and 2 differ.
        /// </summary>
        public byte	m_IsBot;
        public byte	m_IsRealtimeBattle;
        /// <summary>
        /// A Single. Compare uses ==, so a NaN tick never equals anything, itself included.
        /// </summary>
        public Single	m_fBattleTick;

        public SBC_INVASION_NTF()
        {
        }

        public static SBC_INVASION_NTF CreateInstance()
        {
            return (SBC_INVASION_NTF)SBC_INVASION_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_INVASION_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_INVASION_NTF";
        }

        public override void Init()
        {
            SBC_INVASION_NTF.Init(this);
        }

        public static void Init(SBC_INVASION_NTF self)
        {
            // Resets the nested objects through their own Init rather than allocating new ones, so
            // this message keeps referencing the same instances.
            self.m_AttackerInfo.Init();
            self.m_DefenderInfo.Init();
            self.m_kDefenderHeroList.Init();
            self.m_kBuildingList.Init();
            self.m_kBunkerBDList.Init();
            self.m_kResourceBDList.Init();
            self.m_nWinBattlePoint = 0;
            self.m_nDefeatBattlePoint = 0;
            self.m_nPlunderableGold = 0;
            self.m_nPlunderableManaStone = 0;
            self.m_nPlunderableSoul = 0;
            self.m_byAttackerCityHallLevel = 0;
            self.m_IsBot = 0;
            self.m_IsRealtimeBattle = 0;
            self.m_fBattleTick = (float)0.0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_INVASION_NTF.Factory.Instance();
        }

        public void CopyFrom(SBC_INVASION_NTF arg)
        {
            // Calls CopyFrom on this message's own nested objects rather than assigning arg's
            // references, so each message keeps its own nested instances.
            this.m_AttackerInfo.CopyFrom((BattleUserData)arg.m_AttackerInfo);
            this.m_DefenderInfo.CopyFrom((BattleUserData)arg.m_DefenderInfo);
            this.m_kDefenderHeroList.CopyFrom((HeroPlacementList)arg.m_kDefenderHeroList);
            this.m_kBuildingList.CopyFrom((BattleBuildingList)arg.m_kBuildingList);
            this.m_kBunkerBDList.CopyFrom((BattleBunkerBuildingList)arg.m_kBunkerBDList);
            this.m_kResourceBDList.CopyFrom((BattleResouceBuildingList)arg.m_kResourceBDList);
            this.m_nWinBattlePoint = arg.m_nWinBattlePoint;
            this.m_nDefeatBattlePoint = arg.m_nDefeatBattlePoint;
            this.m_nPlunderableGold = arg.m_nPlunderableGold;
            this.m_nPlunderableManaStone = arg.m_nPlunderableManaStone;
            this.m_nPlunderableSoul = arg.m_nPlunderableSoul;
            this.m_byAttackerCityHallLevel = arg.m_byAttackerCityHallLevel;
            this.m_IsBot = arg.m_IsBot;
            this.m_IsRealtimeBattle = arg.m_IsRealtimeBattle;
            this.m_fBattleTick = arg.m_fBattleTick;
        }

        public Boolean Compare(SBC_INVASION_NTF arg)
        {
            Boolean bResult = true;
            // Every check runs even after a mismatch, because &= does not short-circuit. The
            // result is true only if all fifteen checks pass.
            bResult &= this.m_AttackerInfo.Compare((BattleUserData)arg.m_AttackerInfo);
            bResult &= this.m_DefenderInfo.Compare((BattleUserData)arg.m_DefenderInfo);
            bResult &= this.m_kDefenderHeroList.Compare((HeroPlacementList)arg.m_kDefenderHeroList);
            bResult &= this.m_kBuildingList.Compare((BattleBuildingList)arg.m_kBuildingList);
            bResult &= this.m_kBunkerBDList.Compare((BattleBunkerBuildingList)arg.m_kBunkerBDList);
            bResult &= this.m_kResourceBDList.Compare((BattleResouceBuildingList)arg.m_kResourceBDList);
            bResult &= this.m_nWinBattlePoint == arg.m_nWinBattlePoint;
            bResult &= this.m_nDefeatBattlePoint == arg.m_nDefeatBattlePoint;
            bResult &= this.m_nPlunderableGold == arg.m_nPlunderableGold;
            bResult &= this.m_nPlunderableManaStone == arg.m_nPlunderableManaStone;
            bResult &= this.m_nPlunderableSoul == arg.m_nPlunderableSoul;
            bResult &= this.m_byAttackerCityHallLevel == arg.m_byAttackerCityHallLevel;
            bResult &= this.m_IsBot == arg.m_IsBot;
            bResult &= this.m_IsRealtimeBattle == arg.m_IsRealtimeBattle;
            bResult &= this.m_fBattleTick == arg.m_fBattleTick;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Base Protocol data goes first, then this type's fields through Write.
            Protocol.Write(packet, this);
            SBC_INVASION_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_INVASION_NTF obj = this;
            SBC_INVASION_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_INVASION_NTF arg)
        {
            // The nested structures go first, in this exact order, which Read mirrors. Each
            // structure's static Write handles its own layout.
            BattleUserData.Write(packet, (BattleUserData)arg.m_AttackerInfo);
            BattleUserData.Write(packet, (BattleUserData)arg.m_DefenderInfo);
            HeroPlacementList.Write(packet, (HeroPlacementList)arg.m_kDefenderHeroList);
            BattleBuildingList.Write(packet, (BattleBuildingList)arg.m_kBuildingList);
            BattleBunkerBuildingList.Write(packet, (BattleBunkerBuildingList)arg.m_kBunkerBDList);
            BattleResouceBuildingList.Write(packet, (BattleResouceBuildingList)arg.m_kResourceBDList);
            // Scalars follow in declaration order: two Int16, three Int32, three bytes and one
            // Single.
            Protocol.Write(packet, arg.m_nWinBattlePoint);
            Protocol.Write(packet, arg.m_nDefeatBattlePoint);
            Protocol.Write(packet, arg.m_nPlunderableGold);
            Protocol.Write(packet, arg.m_nPlunderableManaStone);
            Protocol.Write(packet, arg.m_nPlunderableSoul);
            Protocol.Write(packet, arg.m_byAttackerCityHallLevel);
            Protocol.Write(packet, arg.m_IsBot);
            Protocol.Write(packet, arg.m_IsRealtimeBattle);
            Protocol.Write(packet, arg.m_fBattleTick);
        }

        public static void Read(Packet packet, ref SBC_INVASION_NTF arg)
        {
            // Passing the nested fields by ref lets each Read fill or replace them. The order must
            // match Write exactly, or every later field is read from the wrong bytes.
            BattleUserData.Read(packet, ref arg.m_AttackerInfo);
            BattleUserData.Read(packet, ref arg.m_DefenderInfo);
            HeroPlacementList.Read(packet, ref arg.m_kDefenderHeroList);
            BattleBuildingList.Read(packet, ref arg.m_kBuildingList);
            BattleBunkerBuildingList.Read(packet, ref arg.m_kBunkerBDList);
            BattleResouceBuildingList.Read(packet, ref arg.m_kResourceBDList);
            Protocol.Read(packet, ref arg.m_nWinBattlePoint);
            Protocol.Read(packet, ref arg.m_nDefeatBattlePoint);
            Protocol.Read(packet, ref arg.m_nPlunderableGold);
            Protocol.Read(packet, ref arg.m_nPlunderableManaStone);
            Protocol.Read(packet, ref arg.m_nPlunderableSoul);
            Protocol.Read(packet, ref arg.m_byAttackerCityHallLevel);
            Protocol.Read(packet, ref arg.m_IsBot);
            Protocol.Read(packet, ref arg.m_IsRealtimeBattle);
            Protocol.Read(packet, ref arg.m_fBattleTick);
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
                // Index 5 in the "ProtocolBattle" group.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)5, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_INVASION_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_INVASION_NTF();
            }
        }
    }
}
