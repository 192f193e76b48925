/*
 * Carries a BattleHistoryList together with a byte battle count and four Int32 totals for gold,
 * mana stone, soul and plunder item count. Every method handles the members in one order: list,
 * count, then the four totals. Write and Read rely on that order as the wire layout. WritePacket
 * emits the base Protocol part first, and ReadPacket reads only these six members into this
 * instance. Init resets the list through its own Init and sets the five numbers to 0.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class SCA_BATTLE_HISTORY_NTF : Protocol 
    {
        /// <summary>
        /// Created with the message, so Init and CopyFrom always have this instance's own list to
        /// act on.
        /// </summary>
        public BattleHistoryList	m_kBattleHistoryList = new BattleHistoryList();
        /// <summary>
        /// A byte, so it holds 0 to 255. Neither Write nor Read derives it from the list; it
        /// travels as its own value.
        /// </summary>
        public byte	m_byBattleCount;
        /// <summary>
        /// Each of the four totals is an independent Int32, up to 2147483647, and none is computed
        /// here.
        /// </summary>
        public Int32	m_nPlunderableGold;
        public Int32	m_nPlunderableManaStone;
        public Int32	m_nPlunderableSoul;
        public Int32	m_nPlunderItemCount;

        public SCA_BATTLE_HISTORY_NTF()
        {
        }

        public static SCA_BATTLE_HISTORY_NTF CreateInstance()
        {
            // Throws NullReferenceException while Factory.selfInstance is still null.
            return (SCA_BATTLE_HISTORY_NTF)SCA_BATTLE_HISTORY_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes "ProtocolCreate" to the console on each call; Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new SCA_BATTLE_HISTORY_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.SCA_BATTLE_HISTORY_NTF";
        }

        public override void Init()
        {
            SCA_BATTLE_HISTORY_NTF.Init(this);
        }

        public static void Init(SCA_BATTLE_HISTORY_NTF self)
        {
            self.m_kBattleHistoryList.Init();
            self.m_byBattleCount = 0;
            self.m_nPlunderableGold = 0;
            self.m_nPlunderableManaStone = 0;
            self.m_nPlunderableSoul = 0;
            self.m_nPlunderItemCount = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SCA_BATTLE_HISTORY_NTF.Factory.Instance();
        }

        public void CopyFrom(SCA_BATTLE_HISTORY_NTF arg)
        {
            // Copies into the list this message already owns instead of taking arg's reference.
            // The five numbers are then copied by value.
            this.m_kBattleHistoryList.CopyFrom((BattleHistoryList)arg.m_kBattleHistoryList);
            this.m_byBattleCount = arg.m_byBattleCount;
            this.m_nPlunderableGold = arg.m_nPlunderableGold;
            this.m_nPlunderableManaStone = arg.m_nPlunderableManaStone;
            this.m_nPlunderableSoul = arg.m_nPlunderableSoul;
            this.m_nPlunderItemCount = arg.m_nPlunderItemCount;
        }

        public Boolean Compare(SCA_BATTLE_HISTORY_NTF arg)
        {
            // &= evaluates all six checks even after one fails, and the result is true only when
            // the list and all five numbers match.
            Boolean bResult = true;
            bResult &= this.m_kBattleHistoryList.Compare((BattleHistoryList)arg.m_kBattleHistoryList);
            bResult &= this.m_byBattleCount == arg.m_byBattleCount;
            bResult &= this.m_nPlunderableGold == arg.m_nPlunderableGold;
            bResult &= this.m_nPlunderableManaStone == arg.m_nPlunderableManaStone;
            bResult &= this.m_nPlunderableSoul == arg.m_nPlunderableSoul;
            bResult &= this.m_nPlunderItemCount == arg.m_nPlunderItemCount;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Base Protocol part first, then the six members; ReadPacket starts at the list.
            Protocol.Write(packet, this);
            SCA_BATTLE_HISTORY_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // this cannot be passed by ref in a class, so a local reference is handed to Read.
            SCA_BATTLE_HISTORY_NTF obj = this;
            SCA_BATTLE_HISTORY_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SCA_BATTLE_HISTORY_NTF arg)
        {
            // Wire order: list, byte, then four Int32s. If Read took the count before the list,
            // every later value would come from the wrong position.
            BattleHistoryList.Write(packet, (BattleHistoryList)arg.m_kBattleHistoryList);
            Protocol.Write(packet, arg.m_byBattleCount);
            Protocol.Write(packet, arg.m_nPlunderableGold);
            Protocol.Write(packet, arg.m_nPlunderableManaStone);
            Protocol.Write(packet, arg.m_nPlunderableSoul);
            Protocol.Write(packet, arg.m_nPlunderItemCount);
        }

        public static void Read(Packet packet, ref SCA_BATTLE_HISTORY_NTF arg)
        {
            // The list is passed by ref, so BattleHistoryList.Read may fill it in place or store a
            // different object in the field.
            BattleHistoryList.Read(packet, ref arg.m_kBattleHistoryList);
            Protocol.Read(packet, ref arg.m_byBattleCount);
            Protocol.Read(packet, ref arg.m_nPlunderableGold);
            Protocol.Read(packet, ref arg.m_nPlunderableManaStone);
            Protocol.Read(packet, ref arg.m_nPlunderableSoul);
            Protocol.Read(packet, ref arg.m_nPlunderItemCount);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Has to run before CreateInstance; it records the factory the broker returns.
            /// </summary>
            public static void Init()
            {
                // Id 101 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)101, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.SCA_BATTLE_HISTORY_NTF";
            }

            public override Protocol Create()
            {
                return new SCA_BATTLE_HISTORY_NTF();
            }
        }
    }
}
